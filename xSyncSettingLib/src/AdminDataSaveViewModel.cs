/*
 * Keeps three linked combo-box selections (top, middle, low) that set the order of
 * SettingDirectoryType levels, one level from each family: Class/CommonClass,
 * Subject/CommonSubject and Date. Changing a higher selection clears the one below it, enables or
 * disables the lower box, and rebuilds the lower item list so that a family already chosen above
 * cannot be picked again. Every selection change, and every write to an enable flag, raises
 * SettingChanged. SetRollBackParam takes a snapshot of the three selections, IsChangeOrderList
 * compares the current state with it, and RollBack restores it through the setters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class AdminDataSaveViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised on every real selection change and on every write to IsEnableMid or IsEnableLow,
        /// even when the flag keeps the same value.
        /// </summary>
        public event EventHandler SettingChanged;

        // Cancel用
        private SettingDirectoryType? RollBackSelectedTop;
        private SettingDirectoryType? RollBackSelectedMid;
        private SettingDirectoryType? RollBackSelectedLow;

        private SettingDirectoryType? _SelectedTop;
        private SettingDirectoryType? _SelectedMid;
        private bool _IsEnableMid;
        private SettingDirectoryType? _SelectedLow;
        private bool _IsEnableLow;

        /// <summary>
        /// Only the top list is filled by the constructor. The middle list stays null until
        /// SelectedTop first changes, and the low list stays null until SelectedMid first changes.
        /// </summary>
        public List<SettingComboBoxItem> DataOrderListTopList { get; set; }
        public List<SettingComboBoxItem> DataOrderListMidList { get; set; }
        public List<SettingComboBoxItem> DataOrderListLowList { get; set; }

        /// <summary>
        /// 上位選択中アイテム
        /// </summary>
        public SettingDirectoryType? SelectedTop
        {
            get
            {
                return _SelectedTop;
            }
            // IsEnableMid is written before the change check, so assigning the current value again
            // still raises SettingChanged through that setter. A null top disables the middle box.
            set
            {
                // 初期値か場合は、下二つのコンボボックスの操作可能を無しに
                if (value == null)
                {
                    IsEnableMid = false;
                }
                else
                {
                    IsEnableMid = true;
                }

                if (_SelectedTop != value)
                {
                    SetProperty(ref _SelectedTop, value, "SelectedTop");
                    this.OnPropertyChanged("SelectedTop");

                    // Admin専用のイベント
                    SettingChanged?.Invoke(this, EventArgs.Empty);

                    // 真中コンボボックスを真ん中が初期値に再設定
                    this.SelectedMid = null;
                    // SelectedMid is cleared before the middle list is rebuilt. That setter also
                    // disables the low box and, if a middle value was set, empties the low list.
                    // Example: a top of Subject gives Class, CommonClass, Date; a null top matches
                    // no case and gives an empty list.
                    DataOrderListMidList = ReSetCmbItemsMid(this.SelectedTop);
                    OnPropertyChanged("DataOrderListMidList");
                }
            }
        }

        /// <summary>
        /// 中位選択中アイテム
        /// </summary>
        public SettingDirectoryType? SelectedMid
        {
            get
            {
                return _SelectedMid;
            }
            // As with the top box, IsEnableLow is written first, so the low box's enabled state
            // follows the middle value even when the selection itself does not change.
            set
            {
                // 初期値か場合は、下のコンボボックスの操作可能を無しに
                if (value == null)
                {
                    IsEnableLow = false;
                }
                else
                {
                    IsEnableLow = true;
                }

                if (_SelectedMid != value)
                {
                    SetProperty(ref _SelectedMid, value, "SelectedMid");
                    this.OnPropertyChanged("SelectedMid");

                    // Admin専用のイベント
                    SettingChanged?.Invoke(this, EventArgs.Empty);

                    // 下の一個、コンボボックスを初期選考値の未選択に設定
                    this.SelectedLow = null;

                    // 下の一個を選択不可ものに絞る
                    DataOrderListLowList = ReSetCmbItemsLow(this.SelectedTop, this.SelectedMid);
                    OnPropertyChanged("DataOrderListLowList");
                    // When only one item is left, it is selected automatically. Example: top Class
                    // and middle Subject leave only Date, so SelectedLow becomes Date. Top Class
                    // and middle Date leave Subject and CommonSubject, so nothing is chosen.
                    if (DataOrderListLowList.Count == 1)
                    {
                        SelectedLow = (SettingDirectoryType?)(DataOrderListLowList[0]).Setting;
                    }

                }
            }
        }
        public bool IsEnableMid
        {
            get
            {
                return _IsEnableMid;
            }
            // SettingChanged is raised whether or not SetProperty found a new value.
            set
            {
                SetProperty(ref _IsEnableMid, value, "IsEnableMid");
                OnPropertyChanged("IsEnableMid");

                // Admin専用のイベント
                SettingChanged?.Invoke(this, EventArgs.Empty);

            }
        }

        public SettingDirectoryType? SelectedLow
        {
            get
            {
                return _SelectedLow;
            }
            set
            {
                // Only a different value is stored and reported; selecting the current item again
                // raises nothing.
                if (_SelectedLow != value)
                {
                    SetProperty(ref _SelectedLow, value, "SelectedLow");
                    this.OnPropertyChanged("SelectedLow");

                    // Admin専用のイベント
                    SettingChanged?.Invoke(this, EventArgs.Empty);

                }
            }
        }

        public bool IsEnableLow
        {
            get
            {
                return _IsEnableLow;
            }
            set
            {
                SetProperty(ref _IsEnableLow, value, "IsEnableLow");
                OnPropertyChanged("IsEnableLow");

                // Admin専用のイベント
                SettingChanged?.Invoke(this, EventArgs.Empty);

            }
        }


        /// <summary>
        /// ReSetCmbItemsLow tells the families apart by the substrings Class, Subject and Date
        /// inside these member names, so renaming a member changes which items are filtered out.
        /// </summary>
        public enum SettingDirectoryType
        {
            Class,
            Subject,
            Date,
            CommonClass,
            CommonSubject
        }


        /// <summary>
        /// No selection is made here, so all three selections start null and both lower boxes start
        /// disabled, because the flags default to false.
        /// </summary>
        public AdminDataSaveViewModel()
        {
            DataOrderListTopList = ReSetCmbItemsTop();
       }

        internal AdminDataSaveViewModel Clone()
        {
            return new AdminDataSaveViewModel()
            {

            };
        }


        /// <summary>
        /// Takes a snapshot of the selections that RollBack restores and IsChangeOrderList compares
        /// against. Until this is first called, the snapshot is all null.
        /// </summary>
        public void SetRollBackParam()
        {
            RollBackSelectedTop = this.SelectedTop;
            RollBackSelectedMid = this.SelectedMid;
            RollBackSelectedLow = this.SelectedLow;
        }

        /// <summary>
        /// 上位コンボボックス
        /// </summary>
        /// <returns></returns>
        private List<SettingComboBoxItem> ReSetCmbItemsTop()
        {
            // Labels come from application resources; "as string" leaves a label null if its key
            // is missing or holds a non-string value. Items are listed in the order Class,
            // CommonClass, Subject, CommonSubject, Date.
            return new List<SettingComboBoxItem>()
            {
                new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Class"] as string), SettingDirectoryType.Class),
                new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonClass"] as string), SettingDirectoryType.CommonClass),
                new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Subject"] as string), SettingDirectoryType.Subject),
                new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonSubject"] as string), SettingDirectoryType.CommonSubject),
                new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Date"] as string), SettingDirectoryType.Date),
            };
        }

        /// <summary>
        /// 上位コンボボックスの指定で、真ん中のコンボボックスの使用可能　項目を絞る
        /// </summary>
        /// <param name="removeType"></param>
        private List<SettingComboBoxItem> ReSetCmbItemsMid(SettingDirectoryType? removeType)
        {
            // Removes the whole family of the top choice, so picking CommonClass on top also
            // removes Class from the middle list.
            List<SettingComboBoxItem> targetList = new List<SettingComboBoxItem>();
            switch (removeType)
            {
                case SettingDirectoryType.Class:
                case SettingDirectoryType.CommonClass:
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Subject"] as string), SettingDirectoryType.Subject));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonSubject"] as string), SettingDirectoryType.CommonSubject));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Date"] as string), SettingDirectoryType.Date));
                    break;
                case SettingDirectoryType.Subject:
                case SettingDirectoryType.CommonSubject:
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Class"] as string), SettingDirectoryType.Class));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonClass"] as string), SettingDirectoryType.CommonClass));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Date"] as string), SettingDirectoryType.Date));
                    break;
                case SettingDirectoryType.Date:
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Class"] as string), SettingDirectoryType.Class));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonClass"] as string), SettingDirectoryType.CommonClass));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Subject"] as string), SettingDirectoryType.Subject));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonSubject"] as string), SettingDirectoryType.CommonSubject));
                    break;
            }
            return targetList;
        }

        /// <summary>
        /// 上位　＋　真ん中のコンボボックスの指定で、下位コンボボックスの使用可能　項目を絞る
        /// </summary>
        /// <param name="removeTypeTop"></param>
        /// <param name="removeTypeMid"></param>
        private List<SettingComboBoxItem> ReSetCmbItemsLow(SettingDirectoryType? removeTypeTop, SettingDirectoryType? removeTypeMid)
        {
            List<SettingComboBoxItem> targetList = new List<SettingComboBoxItem>();

            // If either level is unset, the list stays empty and the low box has nothing to offer.
            if (removeTypeTop != null && removeTypeMid != null)
            {
                // Joins the two enum names; for example, Date plus CommonClass gives
                // "DateCommonClass". The substring tests below then drop every family already
                // used, because "CommonClass" contains "Class" and "CommonSubject" contains
                // "Subject".
                string text = removeTypeTop.ToString() + removeTypeMid.ToString();

                if (!text.Contains("Class"))
                {
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Class"] as string), SettingDirectoryType.Class));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonClass"] as string), SettingDirectoryType.CommonClass));

                }
                if (!text.Contains("Subject"))
                {
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Subject"] as string), SettingDirectoryType.Subject));
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CommonSubject"] as string), SettingDirectoryType.CommonSubject));
                }

                if (!text.Contains("Date"))
                {
                    targetList.Add(new SettingComboBoxItem((Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Date"] as string), SettingDirectoryType.Date));
                }
            }
            return targetList;
        }


        /// <summary>
        /// それぞれのコンボボックス選択項目が変更されたかチェック
        /// </summary>
        /// <returns></returns>
        public bool IsChangeOrderList()
        {
            // 変更がなければ一応終わり
            if (RollBackSelectedTop == this.SelectedTop &&
                RollBackSelectedMid == this.SelectedMid &&
                RollBackSelectedLow == this.SelectedLow)
            {
                return false;
            }

            // Reached when any of the three selections differs from the snapshot, including when
            // only one side is null.
            return true;
        }




        /// <summary>
        /// Restores in top, middle, low order because each upper setter clears the levels below it;
        /// restoring low first would be wiped out by the later assignments. Setting SelectedMid
        /// also rebuilds the low list, and may pick its only item, before SelectedLow is assigned.
        /// </summary>
        internal void RollBack()
        {
            this.SelectedTop = RollBackSelectedTop;
            this.SelectedMid = RollBackSelectedMid;
            this.SelectedLow = RollBackSelectedLow;
        }

        /// <summary>
        /// それぞれのコンボボックス選択項目を格納するリストにNullがないかチェック
        /// </summary>
        /// <returns></returns>
        internal bool OrderListNullCheck()
        {
            // True only when all three levels are selected; a null at any level gives false.
            if (SelectedTop != null)
            {
                if (SelectedMid != null)
                {
                    if (SelectedLow != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
