/*
 * Holds the general display settings as bindable properties: sixteen on/off flags for quick-access
 * toolbar buttons, the chosen display language with its list, and the toolbar's starting side with
 * its entries. Every setter stores the value through ViewModelBase.SetProperty and then raises
 * SettingChanged, so a single listener on that event learns of any edit in the panel. The toolbar
 * entries are built in the constructor from application resources, while LanguageList is left for
 * the caller to fill.
 */
using Dorlaren.xSyncSettingLib.Enum;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class GeneralSettingViewControlViewModel : Dorlaren.xSyncUILib.UI.ViewModelBase
    {
        // クイックアクセスツールバーの設定に関するプロパティ
        public event EventHandler SettingChanged;

        /// <summary>
        /// Every button flag starts true, so a new view model shows all sixteen buttons until a
        /// caller sets them. A flag changes only through its property, which also raises
        /// SettingChanged.
        /// </summary>
        private bool _IsFigureRecogPenButtonVisible = true;
        private bool _IsCharRecogPenButtonVisible = true;
        private bool _IsFigurePenButtonVisible = true;
        private bool _IsScreenSnippingButtonVisible = true;
        private bool _IsScreenShotButtonVisible = true;
        private bool _IsTaskViewButtonVisible = true;
        private bool _IsStopProjectionButtonVisible = true;
        private bool _IsMirrorProjectionButtonVisible = true;
        private bool _IsInvertButtonVisible = true;
        private bool _IsLiveBroadcastButtonVisible = true;
        private bool _IsConnectButtonVisible = true;
        private bool _IsTermLockButtonVisible = true;
        private bool _IsPermitPresentationButtonVisible = true;
        private bool _IsConvenientButtonVisible = true;
        private bool _IsMessageButtonVisible = true;
        private bool _IsQuestionnaireButtonVisible = true;

        // 表示言語の設定に関連するプロパティ
        public List<string> LanguageList { get; set; }
        /// <summary>
        /// Starts null and accepts any string; it is not compared against LanguageList here.
        /// </summary>
        private string _SelectedLanguage;
        public string SelectedLanguage
        {
            get { return _SelectedLanguage; }
            set
            {
                // SetProperty runs first, so SettingChanged listeners already see the new value.
                // The event is raised on every assignment, even one that repeats the current
                // value, because raising it does not depend on SetProperty's result.
                this.SetProperty(ref this._SelectedLanguage, value, "SelectedLanguage");
                // Handlers run synchronously inside the setter, so a handler that sets another
                // property raises SettingChanged again before this setter returns.
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        // ツールバーの初期表示位置に関するプロパティ
        public List<SettingComboBoxItem> ToolbarLocationList { get; set; }
        /// <summary>
        /// Holds the enum's default value until assigned; ToolbarLocationList provides the entries
        /// offered for it.
        /// </summary>
        private ToolbarLocationEnum _ToolbarInitialLocation;
        public ToolbarLocationEnum ToolbarInitialLocation
        {
            get { return _ToolbarInitialLocation; }
            set
            {
                // Follows the same order as the language setter: store and notify first, then
                // SettingChanged with this view model as sender and EventArgs.Empty.
                this.SetProperty(ref this._ToolbarInitialLocation, value, "ToolbarInitialLocation");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Every button flag below follows this pattern: SetProperty with the property's own name
        /// as the change key, then SettingChanged. Renaming a property means updating its string
        /// too, or the change notification goes out under the old name.
        /// </summary>
        public bool IsFigureRecogPenButtonVisible
        {
            get { return _IsFigureRecogPenButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsFigureRecogPenButtonVisible, value, "IsFigureRecogPenButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsCharRecogPenButtonVisible
        {
            get { return _IsCharRecogPenButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsCharRecogPenButtonVisible, value, "IsCharRecogPenButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsFigurePenButtonVisible
        {
            get { return _IsFigurePenButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsFigurePenButtonVisible, value, "IsFigurePenButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsScreenSnippingButtonVisible
        {
            get { return _IsScreenSnippingButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsScreenSnippingButtonVisible, value, "IsScreenSnippingButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsScreenShotButtonVisible
        {
            get { return _IsScreenShotButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsScreenShotButtonVisible, value, "IsScreenShotButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsTaskViewButtonVisible
        {
            get { return _IsTaskViewButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsTaskViewButtonVisible, value, "IsTaskViewButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsStopProjectionButtonVisible
        {
            get { return _IsStopProjectionButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsStopProjectionButtonVisible, value, "IsStopProjectionButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsMirrorProjectionButtonVisible
        {
            get { return _IsMirrorProjectionButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsMirrorProjectionButtonVisible, value, "IsMirrorProjectionButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsInvertButtonVisible
        {
            get { return _IsInvertButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsInvertButtonVisible, value, "IsInvertButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsLiveBroadcastButtonVisible
        {
            get { return _IsLiveBroadcastButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsLiveBroadcastButtonVisible, value, "IsLiveBroadcastButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsConnectButtonVisible
        {
            get { return _IsConnectButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsConnectButtonVisible, value, "IsConnectButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsTermLockButtonVisible
        {
            get { return _IsTermLockButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsTermLockButtonVisible, value, "IsTermLockButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsPermitPresentationButtonVisible
        {
            get { return _IsPermitPresentationButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsPermitPresentationButtonVisible, value, "IsPermitPresentationButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsConvenientButtonVisible
        {
            get { return _IsConvenientButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsConvenientButtonVisible, value, "IsConvenientButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsMessageButtonVisible
        {
            get { return _IsMessageButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsMessageButtonVisible, value, "IsMessageButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        public bool IsQuestionnaireButtonVisible
        {
            get { return _IsQuestionnaireButtonVisible; }
            set
            {
                this.SetProperty(ref this._IsQuestionnaireButtonVisible, value, "IsQuestionnaireButtonVisible");
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GeneralSettingViewControlViewModel()
        {
            // Because the list is built here, Application.Current must exist when the view model
            // is created, since the labels come from its resources.
            this.ToolbarLocationList = this.CreateToolbarInitialLocationItems();

        }

        /// <summary>
        /// ツールバーの初期表示位置
        /// </summary>
        /// <returns></returns>
        List<SettingComboBoxItem> CreateToolbarInitialLocationItems()
        {
            // Right is listed before Left, so index 0 is Right. Each label is read with as string,
            // which gives null when the resource key is missing or not a string, while the enum
            // value is still set.
            return new List<SettingComboBoxItem>()
            {
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Toolbar_InitialPosition_Right"] as string, ToolbarLocationEnum.Right),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Toolbar_InitialPosition_Left"] as string, ToolbarLocationEnum.Left),
            };
        }
    }
}
