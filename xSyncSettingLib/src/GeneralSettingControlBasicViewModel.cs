/*
 * Backs the basic general-settings page: it holds the selected home-button side, long-press
 * action, startup screen, launch-at-startup flag, home address, PDF image quality and whiteboard
 * template values. It also holds the resource-string choice lists the combo boxes bind to. Each
 * editable setter stores its value through SetProperty and then raises SettingChanged, so one
 * subscriber can follow any edit. The choice lists are built once in the constructor, and only the
 * long-press list is rebuilt later, by SetTabletStudyEnable. Two setters also derive display
 * state: the template type drives the sample's visibility and the guide type picks the sample
 * image. Clone makes a separate instance carrying the same selections.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Dorlaren.xSyncSettingLib.Enum;
using Dorlaren.xSyncUILib.UI;
using PVC.Ink.Core;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class GeneralSettingControlBasicViewModel : ViewModelBase
    {
        /// <summary>
        /// A new instance starts with launch-at-startup enabled. The other value fields start at
        /// their type's default, except _HomeAddress, which starts as an empty string rather than
        /// null.
        /// </summary>
        private bool _IsStartupLaunch = true;

        private HomeButtonHoldDownActionEnum _HomeButtonHoldDownAction;

        private string _HomeAddress = string.Empty;

        private HomeButtonDirectionEnum _HomeButtonDirection;

        /// <summary>
        /// Assigned in the constructor or by Clone's initializer only; unlike
        /// HomeButtonHoldDownActionList it has a plain auto-property with no change notification.
        /// </summary>
        public List<SettingComboBoxItem> HomeButtonDirectionList { get; set; }

        private List<SettingComboBoxItem> _HomeButtonHoldDownActionList;

        /// <summary>
        /// This is the only choice list with a notifying setter, because SetTabletStudyEnable can
        /// replace it after construction.
        /// </summary>
        public List<SettingComboBoxItem> HomeButtonHoldDownActionList
        {
            get { return _HomeButtonHoldDownActionList; }
            set { SetProperty(ref _HomeButtonHoldDownActionList, value); }
        }

        public HomeButtonHoldDownActionEnum HomeButtonHoldDownAction
        {
            get { return _HomeButtonHoldDownAction; }
            set
            {
                SetProperty(ref _HomeButtonHoldDownAction, value);
                // SettingChanged is invoked unconditionally after SetProperty, so it fires on
                // every assignment, even when the new value equals the old one; every other
                // setting setter in this class does the same.
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public HomeButtonDirectionEnum HomeButtonDirection
        {
            get
            {
                return _HomeButtonDirection;
            }
            set
            {
                SetProperty(ref _HomeButtonDirection, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Remembered so Clone can build the long-press list with the same option set, and so
        /// SetTabletStudyEnable can skip work when the flag does not change.
        /// </summary>
        private bool _IsTabletStudyEnable;

        private ImageSource _TemplateSmapleImageSource;

        /// <summary>
        /// Derived sample image for the current guide type, assigned here only by the
        /// WhiteboardBackgroundGuideType setter; setting it does not raise SettingChanged.
        /// </summary>
        public ImageSource TemplateSmapleImageSource
        {
            get { return _TemplateSmapleImageSource; }
            set { SetProperty(ref _TemplateSmapleImageSource, value); }
        }

        private StartupScreenEnum _StartupScreen;

        public List<SettingComboBoxItem> StartupScreenList { get; set; }

        public StartupScreenEnum StartupScreen
        {
            get { return _StartupScreen; }
            set
            {
                SetProperty(ref _StartupScreen, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public bool IsStartupLaunch
        {
            get
            {
                return _IsStartupLaunch;
            }
            set
            {
                SetProperty(ref _IsStartupLaunch, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public string HomeAddress
        {
            get
            {
                return _HomeAddress;
            }
            set
            {
                SetProperty(ref _HomeAddress, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public List<SettingComboBoxItem> PDFImageQualityList { get; set; }

        private PDFImageQualityEnum _PDFImageQuality;

        public PDFImageQualityEnum PDFImageQuality
        {
            get { return _PDFImageQuality; }
            set
            {
                SetProperty(ref _PDFImageQuality, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised by each setting setter after the new value is stored, with this view model as
        /// sender and empty event args.
        /// </summary>
        public event System.EventHandler SettingChanged;

        /// <summary>
        /// Needs a running WPF Application, because every list is filled from
        /// Application.Current.Resources. The tablet flag decides whether the long-press list gets
        /// its TabletLerning entry.
        /// </summary>
        public GeneralSettingControlBasicViewModel(bool IsTabletStudyEnable)
        {
            this._IsTabletStudyEnable = IsTabletStudyEnable;
            HomeButtonDirectionList = CreateHomeButtonDirectionItems();
            HomeButtonHoldDownActionList = CreateHomeButtonHoldDownActionItems(IsTabletStudyEnable);
            StartupScreenList = CreateStartupActionItems();
            PDFImageQualityList = CreatePDFImageQualityItems();
            WhiteboardTempleteTypeList = CreateWhiteboardTempleteTypeItems();
        }

        /// <summary>
        /// The entry order here is the order the combo box offers. Each item pairs a resource
        /// string with its enum value, and the 'as string' cast leaves DisplayName null if that
        /// resource is not a string.
        /// </summary>
        private List<SettingComboBoxItem> CreateHomeButtonDirectionItems()
        {
            return new List<SettingComboBoxItem>
            {
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_BothSide"] as string,HomeButtonDirectionEnum.Both),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_RightSide"] as string,HomeButtonDirectionEnum.Right),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_LeftSide"] as string,HomeButtonDirectionEnum.Left),
            };

        }

        /// <summary>
        /// Camera is always the first entry, and TabletLerning is appended only when the flag is
        /// true. The list therefore holds one or two items: false gives [Camera], and true gives
        /// [Camera, TabletLerning].
        /// </summary>
        private List<SettingComboBoxItem> CreateHomeButtonHoldDownActionItems(bool IsTabletStudyEnable)
        {
            List<SettingComboBoxItem> items = new List<SettingComboBoxItem>();


            items.Add(new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_HomeButton_LongPush_Setting_Camera"] as string, HomeButtonHoldDownActionEnum.Camera));
            if (IsTabletStudyEnable)
            {
                items.Add(new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_HomeButton_LongPush_Setting_TabletLerning"] as string, HomeButtonHoldDownActionEnum.TabletLerning));
            }
            return items;

        }

        private List<SettingComboBoxItem> CreateStartupActionItems()
        {
            return new List<SettingComboBoxItem>
            {
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_HomeScreen"] as string,StartupScreenEnum.Home),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_Desktop"] as string,StartupScreenEnum.Desktop),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_Whiteboard"] as string,StartupScreenEnum.Whiteboard),
            };
        }

        private List<SettingComboBoxItem> CreatePDFImageQualityItems()
        {
            return new List<SettingComboBoxItem>
            {
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_Low"] as string,PDFImageQualityEnum.Low),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_Normal"] as string,PDFImageQualityEnum.Normal),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_High"] as string,PDFImageQualityEnum.High),
            };

        }

        /// <summary>
        /// Has no initializer, so it starts at the enum's default value, while the sample
        /// visibility field below starts Collapsed on its own.
        /// </summary>
        private WhiteboardTempleteTypeEnum _WhiteboardTempleteType;

        /// <summary>
        /// Only assignments through WhiteboardBackgroundGuideType update the sample image; writing
        /// this field directly would leave TemplateSmapleImageSource stale.
        /// </summary>
        private BackgroundGuideType _whiteboardBackgroundGuideType;

        public event WhiteboardTemplateChangeButtonClickEventHandler WhiteboardTemplateChangeButtonClicked;
        /// <summary>
        /// Handlers get the guide type by reference and can overwrite it to hand a chosen type back
        /// to OnWhiteboardTemplateChangeButtonClicked.
        /// </summary>
        public delegate void WhiteboardTemplateChangeButtonClickEventHandler(ref BackgroundGuideType type);
        /// <summary>
        /// Copies currentType into a local, passes that local by reference to the handlers and
        /// returns whatever it holds afterwards. With no handler attached, the input comes back
        /// unchanged. With several handlers, each sees the value the previous one wrote, so the
        /// last write wins. It does not assign WhiteboardBackgroundGuideType; the caller decides
        /// what to do with the result.
        /// </summary>
        public BackgroundGuideType OnWhiteboardTemplateChangeButtonClicked(BackgroundGuideType currentType)
        {
            BackgroundGuideType resultType = currentType;
            WhiteboardTemplateChangeButtonClicked?.Invoke(ref resultType);
            return resultType;
        }

        public List<SettingComboBoxItem> WhiteboardTempleteTypeList { get; set; }

        public WhiteboardTempleteTypeEnum WhiteboardTempleteType
        {
            get { return _WhiteboardTempleteType; }
            set
            {
                SetProperty(ref _WhiteboardTempleteType, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
                // SettingChanged has already fired at this point, so a SettingChanged handler
                // still reads the old WhiteboardTemplateSampleVisible. Only Fixed shows the
                // sample; Solid, Select and any other value collapse it.
                if (value == WhiteboardTempleteTypeEnum.Fixed)
                {
                    WhiteboardTemplateSampleVisible = Visibility.Visible;
                }
                else
                {
                    WhiteboardTemplateSampleVisible = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Starts Collapsed and is otherwise written only by the WhiteboardTempleteType setter; as
        /// view state it never raises SettingChanged.
        /// </summary>
        private Visibility _whiteboardTemplateSampleVisible = Visibility.Collapsed;

        public Visibility WhiteboardTemplateSampleVisible
        {
            get
            {
                return _whiteboardTemplateSampleVisible;
            }
            set
            {
                SetProperty(ref _whiteboardTemplateSampleVisible, value);
            }
        }

        public BackgroundGuideType WhiteboardBackgroundGuideType
        {
            get { return _whiteboardBackgroundGuideType; }
            set
            {
                SetProperty(ref _whiteboardBackgroundGuideType, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
                // Looks up the sample image resource for the new guide type. A value with no case
                // here leaves TemplateSmapleImageSource on its previous image. A resource that is
                // not an ImageSource sets it to null through the 'as' cast.
                switch (value)
                {
                    case BackgroundGuideType.Plain:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_plain"] as ImageSource;
                        break;
                    case BackgroundGuideType.Grid:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_grid"] as ImageSource;
                        break;
                    case BackgroundGuideType.Split2:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_split2"] as ImageSource;
                        break;
                    case BackgroundGuideType.Split4:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_split4"] as ImageSource;
                        break;
                    case BackgroundGuideType.Split9:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_split9"] as ImageSource;
                        break;
                    case BackgroundGuideType.Split16:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_split16"] as ImageSource;
                        break;
                    case BackgroundGuideType.Dot:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_dot"] as ImageSource;
                        break;
                    case BackgroundGuideType.HorizontalLine:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_horizontal_line"] as ImageSource;
                        break;
                    case BackgroundGuideType.VerticalLine:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_vertical_line"] as ImageSource;
                        break;
                    case BackgroundGuideType.English:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_english"] as ImageSource;
                        break;
                    case BackgroundGuideType.JapanseGrid:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_japanese_grid"] as ImageSource;
                        break;
                    case BackgroundGuideType.Kanji:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_kanji"] as ImageSource;
                        break;
                    case BackgroundGuideType.RuleNote:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_rule_note"] as ImageSource;
                        break;
                    case BackgroundGuideType.JapaneseRule:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_japanese_rule"] as ImageSource;
                        break;
                    case BackgroundGuideType.Pyramid:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_pyramid"] as ImageSource;
                        break;
                    case BackgroundGuideType.Cross:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_cross"] as ImageSource;
                        break;
                    case BackgroundGuideType.Pmi:
                        TemplateSmapleImageSource = Application.Current.Resources["btn_setting_wbtemplate_pmi"] as ImageSource;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a fresh instance with the same tablet flag, and the object initializer then
        /// replaces the constructor-built lists with new List copies that share the same item
        /// objects. The initializer runs before any code can subscribe to the new instance, so its
        /// SettingChanged invocations do nothing here. WhiteboardTempleteType and
        /// WhiteboardBackgroundGuideType go through their setters, so the clone recomputes sample
        /// visibility and sample image instead of copying them.
        /// </summary>
        internal GeneralSettingControlBasicViewModel Clone()
        {
            return new GeneralSettingControlBasicViewModel(_IsTabletStudyEnable)
            {
                HomeButtonDirectionList = new List<SettingComboBoxItem>(HomeButtonDirectionList),
                HomeButtonDirection = HomeButtonDirection,
                HomeButtonHoldDownActionList = new List<SettingComboBoxItem>(HomeButtonHoldDownActionList),
                HomeButtonHoldDownAction = HomeButtonHoldDownAction,
                StartupScreenList = new List<SettingComboBoxItem>(StartupScreenList),
                StartupScreen = StartupScreen,
                IsStartupLaunch = IsStartupLaunch,
                HomeAddress = HomeAddress,
                PDFImageQualityList = new List<SettingComboBoxItem>(PDFImageQualityList),
                PDFImageQuality = PDFImageQuality,
                WhiteboardTempleteTypeList = new List<SettingComboBoxItem>(WhiteboardTempleteTypeList),
                WhiteboardTempleteType = WhiteboardTempleteType,
                WhiteboardBackgroundGuideType = WhiteboardBackgroundGuideType
            };
        }

        /// <summary>
        /// Does nothing when the flag already matches. Otherwise the list property is assigned
        /// twice, first null and then a list rebuilt for the new flag. HomeButtonHoldDownAction
        /// keeps its current value.
        /// </summary>
        internal void SetTabletStudyEnable(bool value)
        {
            if (this._IsTabletStudyEnable != value)
            {
                this._IsTabletStudyEnable = value;
                this.HomeButtonHoldDownActionList = null;
                this.HomeButtonHoldDownActionList = CreateHomeButtonHoldDownActionItems(this._IsTabletStudyEnable);
            }
        }

        /// <summary>
        /// Fixed is the choice that makes the template sample visible, through the
        /// WhiteboardTempleteType setter.
        /// </summary>
        private List<SettingComboBoxItem> CreateWhiteboardTempleteTypeItems()
        {
            return new List<SettingComboBoxItem>
            {
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Solid"] as string,WhiteboardTempleteTypeEnum.Solid),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Select"] as string,WhiteboardTempleteTypeEnum.Select),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Fixed"] as string,WhiteboardTempleteTypeEnum.Fixed),
            };

        }
    }

}
