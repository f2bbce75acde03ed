/*
 * Holds the operation-log retention term for the history settings page, together with the
 * resource-string list of choices its combo box binds to. The list is built once in the
 * constructor, so a running WPF Application with its resources loaded is required. Each assignment
 * to OperationLogTerm raises SettingChanged, even when the value is unchanged.
 */
using System.Collections.Generic;
using System.Windows;
using Dorlaren.xSyncSettingLib.Enum;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class GeneralSettingHistoryControlViewModel : ViewModelBase
    {

        public event System.EventHandler SettingChanged;

        public List<SettingComboBoxItem> OperationLogTermList { get; set; }

        /// <summary>
        /// Starts at ThreeMonth, which is one of the eight listed choices, so the default always
        /// matches an existing entry.
        /// </summary>
        private TermEnum _OperationLogTerm = TermEnum.ThreeMonth;

        public TermEnum OperationLogTerm
        {
            get
            {
                return _OperationLogTerm;
            }
            set
            {
                SetProperty(ref _OperationLogTerm, value);
                // Fires unconditionally after SetProperty, with this view model as sender and
                // empty args.
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public GeneralSettingHistoryControlViewModel()
        {
            OperationLogTermList = CreateOperationLogTermItems();
        }

        /// <summary>
        /// Entries run in ascending length from None (no saving) to TwoYear, and this order is the
        /// order the combo box offers. Each display string is null if its resource is not a string.
        /// </summary>
        private List<SettingComboBoxItem> CreateOperationLogTermItems()
        {
            return new List<SettingComboBoxItem>
            {
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_NoneSave"]                as string, TermEnum.None),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneDay"] as string      , TermEnum.OneDay),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneWeek"]as string     , TermEnum.OneWeek),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneMonth"]as string    , TermEnum.OneMonth),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_ThreeMonth"] as string , TermEnum.ThreeMonth),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_SixMonth"]as string     , TermEnum.SixMonth),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneYear"] as string     , TermEnum.OneYear),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_TwoYear"]as string     , TermEnum.TwoYear)
            };

        }

    }
}
