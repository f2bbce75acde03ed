using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;
using Dorlaren.xSyncSettingLib.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定ダイアログのメイン画面クラス
    /// </summary>
    public partial class SettingMain : SettingPanelBase
    {
        /// <summary>LOAD済かどうか</summary>
        private bool _internalLoaded = false;

        /// <summary>前回保存時のエラー項目を保持する変数。</summary>
        private SettingErrorEnum error = SettingErrorEnum.E0000;

        /// <summary>ハードウェア検索後Update画面生成直後かどうか。</summary>
        private bool isForcedUpdateCheck = false;

        /// <summary>現在表示している設定画面</summary>
        private SettingControlBase settingControlBase;

        /// <summary>プリセットコンボボックスのインポート項目</summary>
        private const string CMB_PRESET_ITEM_IMPORT = "cmbItemImport";
        /// <summary>プリセットコンボボックスのエクスポート項目</summary>
        private const string CMB_PRESET_ITEM_EXPORT = "cmbItemExport";
        /// <summary>プリセットコンボボックスの新規作成項目</summary>
        private const string CMB_PRESET_ITEM_NEW = "cmbItemNew";
        /// <summary>プリセットコンボボックスの区切り項目</summary>
        private const string CMB_PRESET_ITEM_SEP = "cmbItemSep";

        /// <summary>
        /// Signature of the GetClientCount event, which the control raises to ask its owner how
        /// many clients are connected.
        /// </summary>
        public delegate int GetClientCountDelegate();

        /// <summary>
        /// Raised when a tracked pointer press ends: on release, on leaving the control, or on a
        /// move that strays more than tappedRange from the press point.
        /// </summary>
        public event EventHandler Leave;
        protected void OnLeave()
        {
            if (Leave != null)
            {
                Leave(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised after a successful save from the OK or Save button, once an empty host name or
        /// class name has been filled in.
        /// </summary>
        public event EventHandler SettingChange;
        protected void OnSettingChange()
        {
            if(SettingChange != null)
            {
                SettingChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised only by the OK button, when the send history save path differs from its previous
        /// value, ignoring case.
        /// </summary>
        public event EventHandler SendRootDirectoryChange;
        protected void OnSendRootDirectoryChange()
        {
            if (SendRootDirectoryChange != null)
            {
                SendRootDirectoryChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Counterpart of SendRootDirectoryChange for the receive history save path; when both
        /// paths changed, it is raised after the send event.
        /// </summary>
        public event EventHandler ReceiveRootDirectoryChange;
        protected void OnReceiveRootDirectoryChange()
        {
            if (ReceiveRootDirectoryChange != null)
            {
                ReceiveRootDirectoryChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handlers receive the chosen target file and a clone of CurrentPreset; they do the
        /// writing.
        /// </summary>
        public event EventHandler<SettingExportEventArgs> SettingExport;
        protected void OnSettingExport(SettingExportEventArgs args)
        {
            if(SettingExport != null)
            {
                SettingExport(this, args);
            }
        }

        /// <summary>
        /// Handlers receive the selected source file and a freshly generated preset file path from
        /// SettingUtility.CreateNewPresetFilePath.
        /// </summary>
        public event EventHandler<SettingImportEventArgs> SettingImport;
        protected void OnSettingImport(SettingImportEventArgs args)
        {
            if(SettingImport != null)
            {
                SettingImport(this, args);
            }
        }
        public event EventHandler LicenseChanged;
        /// <summary>
        /// Passes on whatever sender it is given; SettingStatus_LicenseChanged passes this control.
        /// </summary>
        protected void OnLicenseChanged(object s, EventArgs e)
        {
            if (LicenseChanged != null)
            {
                LicenseChanged(s, e);
            }
        }
        /// <summary>
        /// Relays SettingUIStatus.ActivationCheck to this control's subscribers and keeps the
        /// original sender and string.
        /// </summary>
        public event EventHandler<string> ActivationCheck;
        protected void OnActivationCheck(object s, string e)
        {
            if (ActivationCheck != null)
            {
                ActivationCheck(s, e);
            }
        }

        public event GetClientCountDelegate GetClientCount;
        /// <summary>
        /// Returns 0 when nobody handles GetClientCount, and the OK button reads that as no
        /// connected clients and skips its confirmation. With several handlers, invoking the
        /// multicast delegate returns the last handler's result.
        /// </summary>
        protected int OnGetClientCount()
        {
            int ret = 0;
            if(GetClientCount != null)
            {
                ret = GetClientCount();
            }
            return ret;
        }

        /// <summary>
        /// The DataContext of the whole control, set in the constructor; ShowMenu reads and writes
        /// SelectedSettingView on it.
        /// </summary>
        public SettingMainViewModel SettingMainViewModel { get; set; }
        /// <summary>
        /// The preset whose view models the current page is bound to. SelectPreset sets it, and
        /// save, export, new-preset and rename read it.
        /// </summary>
        public PresetItemViewModel CurrentPreset { get; set; }
        public PresetItemViewModel DefaultPreset { get; set; }
        /// <summary>
        /// The same List instance is kept for the life of the control; SetPresets and AddPreset
        /// refill it in place instead of replacing it.
        /// </summary>
        public List<PresetItemViewModel> Presets { get; set; }
        /// <summary>
        /// Paths of deleted presets. Every SelectPreset call removes matching entries from Presets,
        /// so a deleted preset stays out even when the list is loaded again. Entries are only ever
        /// added here.
        /// </summary>
        public List<string> RemovePresetFileList { get; set; }
        public AdminLicenseViewModel AdminLicenseViewModel { get; set; }

        /// <summary>
        /// Only its Completed event is wired, in InitializeInertialManager.
        /// </summary>
        private InertialManager inertialManager = new InertialManager(0, 3);
        /// <summary>
        /// InitializeScroll replaces both transforms with new instances and attaches the content
        /// transform to pnlSettingContent.RenderTransform.
        /// </summary>
        private TranslateTransform scrollBarTranslateTransform = new TranslateTransform();
        private TranslateTransform scrollContentTranslateTransform = new TranslateTransform();

        public SettingMain()
        {
            InitializeComponent();

            Presets = new List<PresetItemViewModel>();
            RemovePresetFileList = new List<string>();
            this.SettingMainViewModel = new SettingMainViewModel();
            this.AdminLicenseViewModel = new AdminLicenseViewModel();

            isForcedUpdateCheck = false;

            //※ Loadedイベントは、クライアントスレッドいずれかで表示を行った時にサーバー、クライアントスレッド双方で発行される。それにより２回発生する事になる。
            //   制御に失敗した。
            this.Loaded += new RoutedEventHandler(SettingMain_Loaded);
            // Unloaded clears _internalLoaded and detaches the SettingUIStatus license handlers
            // that Loaded attached, so a control that loads again registers them once more instead
            // of twice.
            this.Unloaded += new RoutedEventHandler(SettingMain_Unloaded);

            // The press, move, release and leave handlers together implement tap tracking for the
            // Leave event. Each sets Handled, so the routed mouse event is not handled further up
            // the tree.
            this.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SettingMain_MouseLeftButtonDown);
            this.MouseMove += new System.Windows.Input.MouseEventHandler(this.SettingMain_MouseMove);
            this.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.SettingMain_MouseLeftButtonUp);
            this.MouseLeave += new System.Windows.Input.MouseEventHandler(this.SettingMain_MouseLeave);

            // Bindings resolve against SettingMainViewModel; Hide sets the DataContext back to
            // null.
            this.DataContext = this.SettingMainViewModel;

        }

        /// <summary>
        /// Press position and whether a press is being tracked; a second press while one is tracked
        /// keeps the first point.
        /// </summary>
        private Point downPoint;
        private bool isTouchDown = false;

        void SettingMain_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isTouchDown == false)
            {
                downPoint = e.GetPosition(this);
                isTouchDown = true;
            }
            e.Handled = true;
        }

        void SettingMain_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {

            // Once the pointer moves more than tappedRange from the press point, the press ends
            // and Leave is raised. A later release then finds isTouchDown false and raises nothing
            // more, so Leave fires at most once per press.
            if (isTouchDown == true)
            {
                //離したときの判定を行う位置
                Point nowPoint = e.GetPosition(this);
                //判定を行う距離かチェックして判定する。
                if (IsTappedRange(downPoint, nowPoint) == false)
                {
                    isTouchDown = false;
                    this.OnLeave();
                }
            }
            e.Handled = true;
        }

        void SettingMain_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isTouchDown == true)
            {
                isTouchDown = false;
                this.OnLeave();
            }
            e.Handled = true;
        }

        void SettingMain_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (isTouchDown == true)
            {
                isTouchDown = false;
                this.OnLeave();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Distance limit used by IsTappedRange, in the units CalculateDistance returns for two
        /// points relative to this control; a distance of exactly 20 still counts as in range.
        /// </summary>
        const double tappedRange = 20;

        private bool IsTappedRange(Point touchDownPoint, Point nowPoint)
        {
            return IsTappedRange(touchDownPoint, nowPoint, tappedRange);
        }

        private bool IsTappedRange(Point touchDownPoint, Point nowPoint, double tappedRange)
        {
            // Example: a distance of 25 exceeds 20 and returns false, which makes
            // SettingMain_MouseMove end the press and raise Leave.
            if (Dorlaren.xSyncUILib.Utility.CalculateHelper.CalculateDistance(touchDownPoint, nowPoint) > tappedRange)
            {
                return false;
            }
            return true;
        }
        #region contromEvent

        private void SettingMain_Loaded(object sender, RoutedEventArgs e)
        {
            //Initializeで初期化してください

            if (_internalLoaded)
            {
                return;
            }

            // Setting the guard here means the license handlers are attached at most once per load
            // cycle; Unloaded resets it.
            _internalLoaded = true;

            // Subscribing only under this flag matches Unloaded, which unsubscribes under the same
            // flag. The events are reached through the SettingUIStatus type, so a handler left
            // attached keeps this control reachable.
            if (SettingUIStatus.UseDetailLicensePanel)
            {
                //ライセンス画面の制御
                SettingUIStatus.LicenseChanged += new EventHandler(SettingStatus_LicenseChanged);
                SettingUIStatus.ActivationCheck += new EventHandler<string>(SettingStatus_ActivationCheck);
            }
        }

        private void SettingMain_Unloaded(object sender, RoutedEventArgs e)
        {
            // When WPFHelper.CheckControlUnloaded returns false, the unload is ignored and the
            // license handlers stay attached.
            if (!QualaTo.xSyncClassroom.Common.Utility.WPFHelper.CheckControlUnloaded(sender)) return;

            _internalLoaded = false;

            if (SettingUIStatus.UseDetailLicensePanel)
            {
                //ライセンス画面の制御
                SettingUIStatus.LicenseChanged -= new EventHandler(SettingStatus_LicenseChanged);
                // Removing through a new delegate instance works because delegate equality
                // compares target and method, so this detaches the handlers added in Loaded.
                SettingUIStatus.ActivationCheck -= new EventHandler<string>(SettingStatus_ActivationCheck);
            }

        }

        #endregion

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
        }

        #region Method

        /// <summary>
        /// コントロールの初期化処理を行います
        /// </summary>
        public void Initialize()
        {
            //初期化処理
            InitializeInertialManager();
            // The scroll wiring comes before any page is shown: ScrollBar_ScrollChanged and
            // ScrollTop move scrollContentTranslateTransform, and that transform affects the panel
            // only after InitializeScroll attaches it.
            InitializeScroll();
            // Each Initialize call adds another subscription. The combo handler and the delete
            // button detach and reattach this handler once around their work, so that pattern
            // relies on exactly one subscription being present.
            cmbPreset.SelectionChanged += new SelectionChangedEventHandler(cmbPreset_SelectionChanged);

            SetControlVisible();
        }

        /// <summary>
        /// 表示制御
        /// </summary>
        private void SetControlVisible()
        {
            //プリセット表示制御
            PresetArea.Visibility = (SettingUIStatus.UsePresetSetting) ? Visibility.Visible : Visibility.Collapsed;

            //画面切り替えボタンの表示制御
            if (!SettingUIStatus.UseDetailControlPanel)
                this.SelectorArea.Children.Remove(sleControl);

            // Each disabled feature's selector button is taken out of SelectorArea for the life of
            // this instance; removing a button that is already gone does nothing. sleStandard is
            // not checked, so the Standard selector always stays.
            if (!SettingUIStatus.UseDetailImageQualityPanel)
                this.SelectorArea.Children.Remove(sleImage);

            if (!SettingUIStatus.UseDetailDataSavePanel)
                this.SelectorArea.Children.Remove(sleDataSave);

            if (!SettingUIStatus.UseDetailStartUpPanel)
                this.SelectorArea.Children.Remove(sleStartup);

            if (!SettingUIStatus.UseDetailDirectoryWatchPanel)
                this.SelectorArea.Children.Remove(sleDirectory);

            if (!SettingUIStatus.UseDetailClientPatrolPanel)
                this.SelectorArea.Children.Remove(slePatrol);

            if (!SettingUIStatus.UseDetailNetworkPanel)
                this.SelectorArea.Children.Remove(sleNetwork);

            if (!SettingUIStatus.UseDetailMaintenancePanel)
                this.SelectorArea.Children.Remove(sleMaintenance);

            if (!SettingUIStatus.UseDetailLicensePanel)
                this.SelectorArea.Children.Remove(sleLicense);

        }

        /// <summary>
        /// 各プリセットの言語リソースを更新します
        /// </summary>
        public void UpdateLanguageResource()
        {
            // Every preset in Presets is refreshed, not only CurrentPreset, so pages bound to a
            // preset that is selected later already show the updated text.
            foreach (PresetItemViewModel preset in Presets)
            {
                preset.SettingControlStandardViewModel.UpdateLanguageResource();
                preset.SettingControlAccessControlViewModel.UpdateLanguageResource();
                preset.SettingControlImageQualityViewModel.UpdateLanguageResource();
                preset.SettingControlNicknameListViewModel.UpdateLanguageResource();
                preset.SettingControlDataSaveViewModel.UpdateLanguageResource();
                preset.SettingControlStartupViewModel.UpdateLanguageResource();
                preset.SettingControlDirectoryWatchViewModel.UpdateLanguageResource();
                preset.SettingControlPatrolViewModel.UpdateLanguageResource();
                preset.SettingControlUpdateViewModel.UpdateLanguageResource();
            }
        }

        /// <summary>
        /// 設定画面を閉じます
        /// </summary>
        public void Hide()
        {
            // Clearing the DataContext first detaches the bindings from SettingMainViewModel
            // before the window closes.
            this.DataContext = null;

            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }

            // Removal requires the parent to be a Panel, because the result of the as-cast is used
            // without a null check.
            if (this.Parent != null)
            {
                (this.Parent as Panel).Children.Remove(this);
            }
        }

        /// <summary>
        /// アップデート確認を強制的に行うメンテナンス画面を表示します
        /// </summary>
        public void ForcedUpdateCheck()
        {
            // ShowMenu's Maintenance case reads and clears this flag and then calls
            // AdminUpdateControl.ForcedUpdateCheck on the new page. If Maintenance is already the
            // shown page, ShowMenu returns early (forcedUpdate is false), and the flag stays set
            // until a Maintenance page is next built.
            isForcedUpdateCheck = true;
            this.ShowMenu(SettingViewEnum.Maintenance, CurrentPreset, false);
        }

        /// <summary>
        /// 指定された設定画面を表示します
        /// </summary>
        /// <param name="viewEnum">表示する設定画面</param>
        /// <param name="preset">表示するプリセット</param>
        /// <param name="forcedUpdate">同じ画面でも再生成するかどうか</param>
        protected void ShowMenu(SettingViewEnum viewEnum, PresetItemViewModel preset, bool forcedUpdate)
        {
            // On the first call settingControlBase is null, so the same-view shortcut is skipped
            // and a page is always built.
            if (settingControlBase != null)
            {
                //同じ画面が選択された場合は選択状態のみ更新する
                if (!forcedUpdate && this.SettingMainViewModel.SelectedSettingView == viewEnum)
                {
                    // Selecting the page already shown keeps the existing control and its scroll
                    // position; only the selection state is refreshed.
                    this.SettingMainViewModel.UpdateSelectedSettingView();
                    return;
                }

                // The old page is removed before the new one is created, so the panel holds only
                // one page.
                pnlSettingContent.Children.Clear();
                settingControlBase = null;
            }

            // Stays false for every page but Network; after the switch it decides
            // DefaultButtonVisibility.
            bool isDefaultButtonVisible = false;

            // Each case creates a new page control and binds it to the matching view model of the
            // given preset. License is the exception and binds to the control-wide
            // AdminLicenseViewModel. A value that no case lists leaves settingControlBase null, so
            // the panel stays empty while the selection still moves to that value.
            switch (viewEnum)
            {
                case SettingViewEnum.Standard:
                    SettingControlStandard controlStandard = new SettingControlStandard();
                    controlStandard.SetViewModel(preset.SettingControlStandardViewModel);
                    settingControlBase = controlStandard;
                    break;
                case SettingViewEnum.AccessControl:
                    SettingControlAccessControl controlAccessControl = new SettingControlAccessControl();
                    controlAccessControl.SetViewModel(preset.SettingControlAccessControlViewModel);
                    settingControlBase = controlAccessControl;
                    break;
                case SettingViewEnum.ImageQuality:
                    SettingControlImageQuality controlImageQuality = new SettingControlImageQuality();
                    controlImageQuality.SetViewModel(preset.SettingControlImageQualityViewModel);
                    settingControlBase = controlImageQuality;
                    break;
                case SettingViewEnum.NicknameList:
                    SettingControlNicknameList controlNicknameList = new SettingControlNicknameList();
                    controlNicknameList.SetViewModel(preset.SettingControlNicknameListViewModel);
                    settingControlBase = controlNicknameList;
                    break;
                case SettingViewEnum.DataSave:
                    SettingControlDataSave controlDataSave = new SettingControlDataSave();
                    controlDataSave.SetViewModel(preset.SettingControlDataSaveViewModel);
                    settingControlBase = controlDataSave;
                    break;
                case SettingViewEnum.Startup:
                    SettingControlStartup controlStartup = new SettingControlStartup();
                    controlStartup.SetViewModel(preset.SettingControlStartupViewModel);
                    settingControlBase = controlStartup;
                    break;
                case SettingViewEnum.DirectoryWatch:
                    SettingControlDirectoryWatch controlDirectoryWatch = new SettingControlDirectoryWatch();
                    // DirectoryWatch is the only page whose Leave event is handled here;
                    // controlDirectoryWatch_Leave turns it into a scroll drag.
                    controlDirectoryWatch.Leave += new EventHandler<MouseEventArgs>(controlDirectoryWatch_Leave);
                    controlDirectoryWatch.SetViewModel(preset.SettingControlDirectoryWatchViewModel);
                    settingControlBase = controlDirectoryWatch;
                    break;
                case SettingViewEnum.Patrol:
                    SettingControlPatrol controlPatrol = new SettingControlPatrol();
                    controlPatrol.SetViewModel(preset.SettingControlPatrolViewModel);
                    settingControlBase = controlPatrol;
                    break;
                case SettingViewEnum.Network:
                    AdminNetworkControl controlNetwork = new AdminNetworkControl();
                    controlNetwork.SetViewModel(preset.SettingControlNetworkViewModel);
                    settingControlBase = controlNetwork;
                    isDefaultButtonVisible = true;
                    break;
                case SettingViewEnum.Maintenance:
                    AdminUpdateControl controlUpdate = new AdminUpdateControl();
                    controlUpdate.SetViewModel(preset.SettingControlUpdateViewModel);
                    settingControlBase = controlUpdate;
                    if (isForcedUpdateCheck)
                    {
                        controlUpdate.ForcedUpdateCheck();
                        // Cleared right after use, so later visits to Maintenance do not start
                        // another forced check.
                        isForcedUpdateCheck = false;
                    }
                    break;
                case SettingViewEnum.License:
                    // SetLicense refreshes AdminLicenseViewModel from the stored license key
                    // before the page binds to it, so each visit shows the current key data.
                    SetLicense();
                    AdminLicenseControl controlLicense = new AdminLicenseControl();
                    controlLicense.SetViewModel(this.AdminLicenseViewModel);
                    settingControlBase = controlLicense;
                    break;
            }

            //デフォルトボタンはネットワーク設定のみ表示する
            this.SettingMainViewModel.DefaultButtonVisibility = isDefaultButtonVisible ? Visibility.Visible : Visibility.Collapsed;

            if (settingControlBase != null)
            {
                // Sizing the scroll bar needs ActualHeight values, which hold real sizes only
                // after layout; that is why the Loaded and SizeChanged hooks are used.
                // SetScrollAreaSize takes the content height first and the viewport height second.
                settingControlBase.Loaded += new RoutedEventHandler((s, e) =>
                {
                    double scrollAreaHeight = pnlScroll.ActualHeight;
                    double scrollContentAreaHeight = pnlSettingContent.ActualHeight;
                    scrollBar.SetScrollAreaSize(scrollContentAreaHeight, scrollAreaHeight);
                });
                settingControlBase.SizeChanged += new SizeChangedEventHandler((s, e) =>
                {
                    try
                    {
                        double scrollAreaHeight = pnlScroll.ActualHeight;
                        double scrollContentAreaHeight = pnlSettingContent.ActualHeight;
                        scrollBar.SetScrollAreaSize(scrollContentAreaHeight, scrollAreaHeight);
                    }
                    catch (Exception)
                    {
                    }
                });

                pnlSettingContent.Children.Add(settingControlBase);
                // The panel takes the page's declared Height. A page without an explicit Height
                // gives NaN, which WPF treats as automatic sizing.
                pnlSettingContent.Height = settingControlBase.Height;
            }

            // ScrollTop puts the content offset and the bar back to 0 for every newly built page.
            // SelectedSettingView is assigned last, so the next same-view check compares against
            // this page.
            ScrollTop();
            this.SettingMainViewModel.SelectedSettingView = viewEnum;
        }
        
        /// <summary>
        /// デフォルトのプリセットを設定します
        /// </summary>
        /// <param name="defaultPreset">デフォルトのプリセット</param>
        public void SetDefaultPreset(PresetItemViewModel defaultPreset)
        {
            this.DefaultPreset = defaultPreset;
        }

        /// <summary>
        /// プリセット一覧を設定します
        /// </summary>
        /// <param name="presets">プリセット一覧</param>
        public void SetPresets(List<PresetItemViewModel> presets)
        {
            // Clear runs before AddRange, so passing this.Presets itself would leave it empty;
            // btnPresetDelete_Click passes a copy.
            this.Presets.Clear();
            this.Presets.AddRange(presets);
        }

        /// <summary>
        /// プリセットを追加します
        /// </summary>
        /// <param name="newPreset">追加するプリセット</param>
        public void AddPreset(PresetItemViewModel newPreset)
        {
            // Copying, adding and then refilling keeps the same Presets instance; the result is
            // the same as appending newPreset to the end.
            List<PresetItemViewModel> list = new List<PresetItemViewModel>(this.Presets);
            list.Add(newPreset);
            this.Presets.Clear();
            this.Presets.AddRange(list);
        }

        /// <summary>
        /// プリセットを選択します
        /// </summary>
        /// <param name="presetFilePath">プリセットのファイルパス</param>
        /// <param name="presetType">プリセットの種類</param>
        public void SelectPreset(string presetFilePath, PresetType presetType)
        {
            //データが空になっている場合はデフォルト値を設定する
            SetEmptyDataSetting();

            // For the Default type, a clone of DefaultPreset replaces every entry with the same
            // file path (compared ignoring case) and goes to index 0. Edits made on the displayed
            // default therefore change the clone, not DefaultPreset, and rename and delete are
            // disabled for it.
            if (presetType == PresetType.Default)
            {
                //Default選択時は、Presetsの内のFilePathを比較してデフォルトを挿入する。
                PresetItemViewModel defaultpreset = this.DefaultPreset.Clone();
                this.SettingMainViewModel.PresetRenameEnabled = false;
                this.SettingMainViewModel.PresetDeleteEnabled = false;

                // Entries are removed from a copy, because removing from Presets while the foreach
                // enumerates it would throw InvalidOperationException.
                List<PresetItemViewModel> presetNewList = new List<PresetItemViewModel>(Presets);
                foreach (PresetItemViewModel preset in Presets)
                {
                    if (string.Compare(preset.FilePath, defaultpreset.FilePath, true) == 0)
                    {
                        presetNewList.Remove(preset);
                    }
                }
                presetNewList.Insert(0, defaultpreset);

                Presets.Clear();
                Presets.AddRange(presetNewList);
                this.CurrentPreset = defaultpreset;
            }
            else
            {
                //初めにDefaultを選択した時に、処理をしないと
                //あとでカスタム選択時に保存した値が引かれてしまうため。
                //保存ボタンを押しても、現在画面に設定している値が適用して保存される。
                //IsDefaultを制限しているのは、保存しているデータと保存しているステータスを、変更させないようにするため。

                foreach (PresetItemViewModel preset in Presets)
                {
                    // Other types are matched by file path ignoring case. The first match becomes
                    // CurrentPreset with rename and delete enabled; when nothing matches,
                    // CurrentPreset keeps its previous value.
                    if (string.Compare(preset.FilePath, presetFilePath, true) == 0)
                    {
                        if (presetType == PresetType.Preset)
                        {
                            this.CurrentPreset = preset;
                            this.SettingMainViewModel.PresetRenameEnabled = true;
                            this.SettingMainViewModel.PresetDeleteEnabled = true;
                            break;
                        }
                        else
                        {
                            this.CurrentPreset = preset;
                            this.SettingMainViewModel.PresetRenameEnabled = true;
                            this.SettingMainViewModel.PresetDeleteEnabled = true;
                            break;
                        }
                    }
                }

            }

            //保存クリック時にPresetsを書き換えできないためここでPresetから削除する。
            foreach (string removeFile in RemovePresetFileList)
            {
                // Deleted paths are compared with ==, an exact case-sensitive match, and only the
                // first matching entry per path is removed.
                for (int i = 0; i < Presets.Count; i++)
                {
                    if (Presets[i].FilePath == removeFile)
                    {
                        Presets.RemoveAt(i);
                        break;
                    }
                }
            }

            //現在表示している画面にPresetを指定する
            this.ShowMenu(this.SettingMainViewModel.SelectedSettingView, CurrentPreset, true);


            // The page was rebuilt just above with forcedUpdate true, so it is bound to the new
            // CurrentPreset even though the view did not change. From here, presets refers to the
            // same list as this.Presets.
            List<PresetItemViewModel> presets = this.Presets;

            //コンボボックスに表示する一覧を再作成
            List<ComboBoxItem> removeCmbBoxList = new List<ComboBoxItem>();
            foreach (object item in cmbPreset.Items)
            {
                ComboBoxItem cmbItem = item as ComboBoxItem;
                // Combo items with a null Tag are the preset entries created below; tagged items,
                // such as the command entries, stay in place.
                if (cmbItem != null && cmbItem.Tag == null)
                {
                    removeCmbBoxList.Add(cmbItem);
                }
            }
            //先に削除のみを行う
            foreach (ComboBoxItem removeItem in removeCmbBoxList)
            {
                // The items are collected first and removed after the foreach, because changing
                // Items during enumeration throws.
                cmbPreset.Items.Remove(removeItem);
            }
            
            for (int i = 0; i < presets.Count; i++)
            {
                PresetItemViewModel p = presets[i];
                ComboBoxItem cbItem = new ComboBoxItem();
                cbItem.DataContext = p;
                switch (p.PresetType){
                    case PresetType.Default:
                        cbItem.Content = Application.Current.Resources["str_SettingDialog_Preset_Default"] as string;
                        break;
                    case PresetType.Custom:
                        cbItem.Content = Application.Current.Resources["str_SettingDialog_Preset_Custom"] as string;
                        break;
                    case PresetType.Preset:
                        cbItem.Content = p.ViewName;
                        break;
                    default:
                        cbItem.Content = p.ViewName;
                        break;
                }

                // Inserting at i puts the presets in list order ahead of the tagged items that
                // were kept. Example: Presets [Default, A, B] gives Default, A, B, followed by the
                // command items.
                cmbPreset.Items.Insert(i, cbItem);

                //選択時
                if (string.Compare(p.FilePath, CurrentPreset.FilePath, true) == 0)
                {
                    // CurrentPreset must be non-null at this point; the item whose path matches
                    // it, ignoring case, becomes selected.
                    cmbPreset.SelectedItem = cbItem;
                }
            }

        }

        /// <summary>
        /// Rebuilds the preset entries in a fixed order instead of list order: Default first, then
        /// Custom, then the Preset-type and other entries in reverse, then the tagged items.
        /// Example: Presets [Default, Custom, A, B] gives Default, Custom, B, A, then the command
        /// items. If several entries have the Default or Custom type, only the last of each is
        /// added. Unlike SelectPreset, it changes neither Presets nor the shown page.
        /// </summary>
        public void cmbPreset_Reset()
        {
            //コンボボックスに表示する一覧を再作成
            //先に削除のみを行う
            List<ComboBoxItem> removeCmbBoxList = new List<ComboBoxItem>();
            foreach (object item in cmbPreset.Items)
            {
                ComboBoxItem cmbItem = item as ComboBoxItem;
                if (cmbItem != null && cmbItem.Tag == null)
                {
                    removeCmbBoxList.Add(cmbItem);
                }
            }
            foreach (ComboBoxItem removeItem in removeCmbBoxList)
            {
                cmbPreset.Items.Remove(removeItem);
            }

            //表示をそろえる為にデフォルトとカスタムを並びをめちゃくちゃにして表示する。
            ComboBoxItem DefaultCbi = null;
            ComboBoxItem CustomCbi = null;
            ComboBoxItem SelectCbi = null;
            
            for (int i = 0; i < Presets.Count; i++)
            {
                PresetItemViewModel p = Presets[i];
                ComboBoxItem cbItem = new ComboBoxItem();
                cbItem.DataContext = p;
                switch (p.PresetType)
                {
                    case PresetType.Default:
                        cbItem.Content = Application.Current.Resources["str_SettingDialog_Preset_Default"] as string;
                        DefaultCbi = cbItem;
                        break;
                    case PresetType.Custom:
                        cbItem.Content = Application.Current.Resources["str_SettingDialog_Preset_Custom"] as string;
                        CustomCbi = cbItem;
                        break;
                    case PresetType.Preset:
                        cbItem.Content = p.ViewName;
                        // Each of these items goes to index 0, which reverses their order.
                        cmbPreset.Items.Insert(0, cbItem);
                        break;
                    default:
                        cbItem.Content = p.ViewName;
                        cmbPreset.Items.Insert(0, cbItem);
                        break;
                }
                if (string.Compare(p.FilePath, CurrentPreset.FilePath, true) == 0)
                {
                    SelectCbi = cbItem;
                }
            }

            // Custom is inserted before Default, so Default ends up on top.
            if (CustomCbi != null)
            {
                cmbPreset.Items.Insert(0, CustomCbi);
            }

            if (DefaultCbi != null)
            {
                cmbPreset.Items.Insert(0, DefaultCbi);
            }

            // SelectCbi is null when no path matches CurrentPreset, and then nothing is selected.
            cmbPreset.UpdateLayout();
            cmbPreset.SelectedItem = SelectCbi;
        }

        #endregion

        #region UI Event

        /// <summary>
        /// プリセットコンボボックスの値が変更された時のイベントハンドラです
        /// </summary>
        private void cmbPreset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            //Selectionを変更するのでいったんイベントをトラップから削除する
            cmbPreset.SelectionChanged -= cmbPreset_SelectionChanged;

            // The handler is detached for the length of its own work (see finally), so setting
            // SelectedItem to revert, or the combo rebuild inside SelectPreset, does not call it
            // again.
            ComboBoxItem lastSelectedItem = null;
            ComboBoxItem newSelectedItem = null;

            // Only the first removed item and the first added item are used. With no previous
            // selection, lastSelectedItem stays null, and reverting to it clears the selection.
            if(e.RemovedItems.Count > 0)
            {
                lastSelectedItem = e.RemovedItems[0] as ComboBoxItem;
            }
            if(e.AddedItems.Count > 0)
            {
                newSelectedItem = e.AddedItems[0] as ComboBoxItem;
            }

            try
            {
                //最後に選択したプリセットを元にエラーチェックを行う
                SettingErrorEnum status = SettingUtility.CheckError(CurrentPreset, null);
                // CheckError validates CurrentPreset, the preset being left, with a null owner
                // window; any result other than E0000 blocks the switch.
                if (status != SettingErrorEnum.E0000)
                {
                    //エラーがある場合は選択されたプリセットを元に戻す
                    cmbPreset.SelectedItem = lastSelectedItem;

                    //エラーダイアログを表示
                    string errortitle = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                    string errormsg = SettingUtility.GetErrorMessage(status);

                    CustomCommonDialog.ShowDialog(Window.GetWindow(this), errortitle, errormsg, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);

                    //エラー時に保存済みの画面表示を切り換える場合、保存クリック時に更新を行っても表示が切り替わっていないなどのおかしな動作になる。
                    //そのため、エラー時は値を戻す動作だけにする。
                    return;
                }

                // Command items are identified by their Tag string. Appending string.Empty turns a
                // null Tag into an empty string, so the comparisons below cannot throw.
                if (newSelectedItem != null)
                {
                    bool isReturn = false;

                    string tag = newSelectedItem.Tag + string.Empty;
                    if (tag == CMB_PRESET_ITEM_IMPORT)
                    {
                        // Each command runs later through Dispatcher.BeginInvoke, after this
                        // handler has put back the previous selection and reattached itself, so
                        // its dialogs open with the combo box showing a preset again.
                        this.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            //インポート実行
                            this.PresetImport();
                        }));
                        isReturn = true;
                    }

                    if (tag == CMB_PRESET_ITEM_EXPORT)
                    {
                        this.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            //エクスポート実行
                            this.PresetExport();
                        }));
                        isReturn = true;
                    }

                    if (tag == CMB_PRESET_ITEM_NEW)
                    {
                        this.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            //新規プリセット作成
                            this.PresetNew();
                        }));
                        isReturn = true;
                    }

                    if(isReturn)
                    {
                        //空白の都合で、一つ前の選択をファイルを変更した時の項目にする
                        cmbPreset.SelectedItem = lastSelectedItem;
                        return;
                    }

                    // A plain preset item carries its PresetItemViewModel as DataContext;
                    // SelectPreset rebuilds the combo items, which is why the handler is detached
                    // at this point.
                    PresetItemViewModel viewModel = newSelectedItem.DataContext as PresetItemViewModel;
                    if (viewModel != null)
                    {
                        //プリセット選択時の処理
                        SelectPreset(viewModel.FilePath, viewModel.PresetType);
                    }
                }
            }
            finally
            {
                //イベントのトラップを戻す
                cmbPreset.SelectionChanged += cmbPreset_SelectionChanged;
            }
        }

        /// <summary>
        /// プリセットのインポート処理を行います
        /// </summary>
        private void PresetImport()
        {
            //プリセットファイル保存先取得
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            string filterExt = SettingUtility.PresetExt;
            // The filter has the form label(*ext)|*ext, so the dialog lists only files with
            // SettingUtility.PresetExt.
            string filter = (Application.Current.Resources["str_SettingDialog_ImportDlg_FilterPreset"] as string) + "(*" + filterExt + ")|*" + filterExt;
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.InitialDirectory = documentsPath;
            dlg.Filter = filter;
            dlg.Title = Application.Current.Resources["str_SettingDialog_ImportDlg_Title"] as string;
            // ShowDialog returns bool?; Value is false on cancel, and then nothing is raised.
            if (dlg.ShowDialog().Value)
            {
                // Each import gets a newly generated preset file path, which handlers receive
                // together with the source file.
                SettingImportEventArgs args = new SettingImportEventArgs(
                                                        dlg.FileName,
                                                        SettingUtility.CreateNewPresetFilePath());
                this.OnSettingImport(args);
            }
        }

        /// <summary>
        /// プリセットのエクスポート処理を行います
        /// </summary>
        private void PresetExport()
        {
            //現在のデータからプリセットデータ作成
            PresetItemViewModel preset = this.CurrentPreset.Clone();

            //プリセットファイル保存先取得
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            //ファイル名のデフォルト値
            //ファイル名の制限はそのエリアのみにかけておく。
            string filterExt = SettingUtility.PresetExt;
            // A blank ViewName falls back to a fixed default name. StorageHelper.ValidFileName is
            // applied to the name plus extension before it becomes the dialog's suggested file
            // name.
            string title = preset.ViewName; 
            if (string.IsNullOrWhiteSpace(title))
            {
                title = "xSync setting preset";
            } 
            string fileStr = QualaTo.xSyncClassroom.Common.Utility.StorageHelper.ValidFileName(title + filterExt);

            //保存時ダイアログ
            string filter = (Application.Current.Resources["str_SettingDialog_ExportDlg_FilterPreset"] as string) + "(*" + filterExt + ")|*" + filterExt;
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = documentsPath;
            dlg.FileName = fileStr;
            dlg.Filter = filter;
            dlg.Title = Application.Current.Resources["str_SettingDialog_ExportDlg_Title"] as string;
            // SettingExport is raised only when the dialog is confirmed, and it carries the clone
            // taken before the dialog opened.
            if (dlg.ShowDialog().Value)
            {
                //エクスポートイベントを発行
                SettingExportEventArgs args = new SettingExportEventArgs(
                                                        dlg.FileName,
                                                        preset);
                this.OnSettingExport(args);
            }
        }

        /// <summary>
        /// プリセットの新規登録を行います
        /// </summary>
        private void PresetNew()
        {
            // The OkClick handler is attached before the modal ShowDialog. A confirmed name
            // produces a clone of CurrentPreset, typed Preset and given a new file path, which is
            // appended and then selected; cancelling adds nothing.
            PresetNameDialog dlg = PresetNameDialog.CreateNewDialog(Window.GetWindow(this));

            //OKボタンが押下された時の処理
            dlg.OkClick += (se, ev) =>
            {
                PresetItemViewModel preset = this.CurrentPreset.Clone();
                preset.ViewName = dlg.txtInput1.Text;
                preset.PresetType = PresetType.Preset;
                preset.FilePath = SettingUtility.CreateNewPresetFilePath();

                this.AddPreset(preset);
                this.SelectPreset(preset.FilePath, preset.PresetType);
            };
            dlg.ShowDialog();

        }

        /// <summary>
        /// プリセットの名前変更ボタンのイベントハンドラです
        /// </summary>
        private void btnPresetRename_Click(object sender, RoutedEventArgs e)
        {
            //フォーマットダイアログを生成
            PresetNameDialog dlg = PresetNameDialog.CreateRenameDialog(Window.GetWindow(this), CurrentPreset.ViewName);

            //OKボタンが押下された時の処理
            dlg.OkClick += (se, ev) =>
            {
                // Renaming first runs the save validation; when CurrentPreset has errors nothing
                // is renamed, and any error dialog comes from OnSaveSetting.
                if (this.OnSaveSetting())
                {
                    // A Custom preset is not renamed in place: a named Preset copy is created and
                    // selected, and the Custom entry stays as it was.
                    if (CurrentPreset.PresetType == PresetType.Custom)
                    {
                        //新規保存
                        PresetItemViewModel preset = this.CurrentPreset.Clone();
                        preset.ViewName = dlg.txtInput1.Text;
                        preset.PresetType = PresetType.Preset;
                        preset.FilePath = SettingUtility.CreateNewPresetFilePath();

                        this.AddPreset(preset);
                        this.SelectPreset(preset.FilePath, preset.PresetType);

                    }
                    else
                    {
                        //連動した名前の変更
                        ComboBoxItem cbItem = cmbPreset.SelectedItem as ComboBoxItem;
                        // Otherwise the view model of the selected combo item and its displayed
                        // text are both updated, without rebuilding the combo box.
                        PresetItemViewModel preset = cbItem.DataContext as PresetItemViewModel;
                        preset.ViewName = dlg.txtInput1.Text;
                        cbItem.Content = dlg.txtInput1.Text;
                    }
                }
            };
            dlg.ShowDialog();

        }

        /// <summary>
        /// プリセットの削除ボタンのイベントハンドラです
        /// </summary>
        private void btnPresetDelete_Click(object sender, RoutedEventArgs e)
        {
            //SelectionChangedをTapするようにしているため、ダイアログを挟む処理はすべて、回避する必要がある。
            cmbPreset.SelectionChanged -= cmbPreset_SelectionChanged;

            //削除確認メッセージダイアログを表示
            if (CustomCommonDialog.ShowDialog(Window.GetWindow(this),
                             Application.Current.Resources["str_SettingDialog_PresetRemoveDlg_Title"] as string,
                             Application.Current.Resources["str_SettingDialog_PresetRemoveDlg_Msg"] as string,
                             CustomCommonDialog.DIALOG_BUTTON.YesNo,
                             CustomCommonDialog.DIALOG_ICON.Question) == CustomCommonDialog.DIALOG_RESULT.Yes)
            {
                // Both branches run only after a Yes answer. Deleting a Custom preset only records
                // its path, and the SelectPreset call that follows removes it from Presets through
                // RemovePresetFileList.
                if (CurrentPreset.PresetType == PresetType.Custom)
                {
                    //カスタム削除
                    PresetItemViewModel preset = (cmbPreset.SelectedItem as ComboBoxItem).DataContext as PresetItemViewModel;
                    this.RemovePresetFileList.Add(preset.FilePath);

                    this.SelectPreset(this.DefaultPreset.FilePath, PresetType.Default);
                }
                else
                {
                    //プリセット削除
                    PresetItemViewModel preset = (cmbPreset.SelectedItem as ComboBoxItem).DataContext as PresetItemViewModel;
                    // For other presets the entry is also removed from a copy of Presets, which
                    // SetPresets loads back, and the default preset is then selected.
                    this.RemovePresetFileList.Add(preset.FilePath);

                    //Presetから構成情報を削除して再設定する
                    List<PresetItemViewModel> presets = new List<PresetItemViewModel>(this.Presets);
                    presets.Remove(preset);

                    this.SetPresets(presets);

                    //全く選択しない状態になるとおかしなことになるので・・・
                    this.SelectPreset(this.DefaultPreset.FilePath, PresetType.Default);
                }
            }
            //イベントのトラップを戻す
            cmbPreset.SelectionChanged += cmbPreset_SelectionChanged;
        }

        /// <summary>
        /// 「アップデートファイルを通知する」メニューが押下された時のイベントハンドラです
        /// </summary>
        private void menuUpdate_Click(object sender, RoutedEventArgs e)
        {
            //今の表示値の逆に設定
            this.SettingMainViewModel.MenuUpdateNotification = !this.SettingMainViewModel.MenuUpdateNotification;
        }

        /// <summary>
        /// 「自動起動」メニューが押下された時のイベントハンドラです
        /// </summary>
        private void menuStartUp_Click(object sender, RoutedEventArgs e)
        {
            //今の表示値の逆に設定
            this.SettingMainViewModel.MenuStartUp = !this.SettingMainViewModel.MenuStartUp;
        }

        /// <summary>
        /// 「キーボードの表示切換」ボタンが押下された時のイベントハンドラです
        /// </summary>
        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            KeyboardHelper.ShowSoftwareKeyboard();
        }

        /// <summary>
        /// 「閉じる」ボタンが押下された時のイベントハンドラです
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// 「キャンセルボタン」が押下された時のイベントハンドラです。
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Close and Cancel both call Hide without saving anything.
            Hide();
        }

        /// <summary>
        /// 「インポートボタン」が押下された時のイベントハンドラです。
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            //コンボボックスにインポート処理が追加されたので、ここでは何もしない。
        }

        /// <summary>
        /// 「OKボタン」が押下された時のイベントハンドラです。
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled until the finally block below enables it again, so another
            // click cannot start a second save while the dialogs are open.
            this.btnOk.IsEnabled = false;

            //UIスレッドにdispatch
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                try
                {
                    // OnSaveSetting validates CurrentPreset and stores the result in error. On
                    // failure it has already shown the detailed error dialog, except for E0007 and
                    // E0008.
                    if (OnSaveSetting())
                    {
                        //設定アップデートに成功時は接続しているクライアント接続台数を確認
                        string title = Application.Current.Resources["str_SettingDialog_Common_Commit_Title"] as string;
                        string msg = string.Empty;



                        // With one or more connected clients the user must answer Yes. Any other
                        // answer returns before any event is raised, and the finally block still
                        // enables the button again.
                        int count = OnGetClientCount();
                        if (count > 0)
                        {
                            //既にクライアントに接続されている場合は、設定変更前確認メッセージダイアログを表示
                            msg = Application.Current.Resources["str_SettingDialog_Common_ConfirmMsg"] as string;

                            if (CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, msg, 
                                                              CustomCommonDialog.DIALOG_BUTTON.YesNo,
                                                              CustomCommonDialog.DIALOG_ICON.Warning) != CustomCommonDialog.DIALOG_RESULT.Yes)
                            {
                                //「はい」以外が選択された場合は、Okボタンの動作を中止
                                return;
                            }
                        }

                        // The previous and current history paths are compared ignoring case, and
                        // only a real change raises the directory events: send first, then
                        // receive, both before SettingChange.
                        if (string.Compare(this.CurrentPreset.SettingControlDataSaveViewModel.PreviousSendDataHistorySavePath,
                                           this.CurrentPreset.SettingControlDataSaveViewModel.SendDataHistorySavePath, true) != 0)
                        {
                            OnSendRootDirectoryChange();
                        }

                        if (string.Compare(this.CurrentPreset.SettingControlDataSaveViewModel.PreviousReceiveDataHistorySavePath,
                                   this.CurrentPreset.SettingControlDataSaveViewModel.ReceiveDataHistorySavePath, true) != 0)
                        {
                            OnReceiveRootDirectoryChange();
                        }


                        //データが空になっている場合はデフォルト値を設定する
                        SetEmptyDataSetting();
                        OnSettingChange();


                        //設定成功メッセージダイアログを表示
                        msg = Application.Current.Resources["str_SettingDialog_Common_ChangedMsg"] as string;

                        CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, msg, 
                                                        CustomCommonDialog.DIALOG_BUTTON.Ok,
                                                        CustomCommonDialog.DIALOG_ICON.None);
                    }
                    else if (error != SettingErrorEnum.E0007)
                    {
                        //エラーがある場合は、設定失敗メッセージダイアログを表示
                        string title = Application.Current.Resources["str_SettingDialog_Common_Commit_Title"] as string;
                        // E0007 gets no failure dialog at all, E0008 gets only this generic one,
                        // and other errors get it after the detailed dialog from OnSaveSetting.
                        string msg = Application.Current.Resources["str_SettingDialog_Common_ChangErrorMsg"] as string;

                        CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, msg, 
                                                        CustomCommonDialog.DIALOG_BUTTON.Ok,
                                                        CustomCommonDialog.DIALOG_ICON.Warning);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // Invoke on the button's dispatcher enables the button again whether the save
                    // succeeded, failed, was declined or threw.
                    this.btnOk.Dispatcher.Invoke(new System.Action(() =>
                    {
                        this.btnOk.IsEnabled = true;
                    }));
                }
            }));
        }

        /// <summary>
        /// 「保存ボタン」が押下された時のイベントハンドラです。
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            //エラーが存在しない場合は設定内容を保存する
            if (OnSaveSetting())
            {
                //データが空になっている場合はデフォルト値を設定する
                SetEmptyDataSetting();
                // Save skips the client-count confirmation, the directory-change events and the
                // success dialog that the OK button shows.
                OnSettingChange();
            }
        }

        /// <summary>
        /// 設定値を保存を行います。
        /// </summary>
        /// <returns>true:設定保存成功/false:設定保存失敗</returns>
        private bool OnSaveSetting()
        {
            // The window is passed as the owner here, whereas the check in
            // cmbPreset_SelectionChanged passes null. The result stays in error for btnOk_Click to
            // read.
            error = SettingUtility.CheckError(CurrentPreset, Window.GetWindow(this));

            if (error == SettingErrorEnum.E0000)
            {
                return true;
            }

            // E0007 and E0008 return false without a dialog; btnOk_Click still shows a generic
            // failure message for E0008.
            if (error == SettingErrorEnum.E0007 || error == SettingErrorEnum.E0008)
            {
                //E0007、E0008の場合は、エラーメッセージを表示しない。
                return false;
            }

            //エラーがある場合は、エラーダイアログを表示
            string errortitle = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
            string errormsg = SettingUtility.GetErrorMessage(error);
            CustomCommonDialog.ShowDialog(Window.GetWindow(this), errortitle, errormsg, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);

            return false;
        }

        /// <summary>
        /// 指定されたデータが存在しない場合はデフォルト値を設定します。
        /// </summary>
        private void SetEmptyDataSetting()
        {
            // Only HostName and SimpleModeClassName are filled in, each with
            // Environment.MachineName when it is null or empty.
            if (this.CurrentPreset == null) return;

            //データが存在しない場合は、デフォルト値を設定する
            if (string.IsNullOrEmpty(this.CurrentPreset.SettingControlStandardViewModel.HostName))
            {
                this.CurrentPreset.SettingControlStandardViewModel.HostName = System.Environment.MachineName;
            }
            if (string.IsNullOrEmpty(this.CurrentPreset.SettingControlStandardViewModel.SimpleModeClassName))
            {
                this.CurrentPreset.SettingControlStandardViewModel.SimpleModeClassName = System.Environment.MachineName;
            }

        }

        #endregion

        #region ScrollConttrol

        /// <summary>
        /// スクロール処理を初期化します
        /// </summary>
        protected void InitializeInertialManager()
        {
            inertialManager.Completed += new EventHandler<EventArgs>(inertialManager_Completed);
        }

        void inertialManager_Completed(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// スクロール処理を行います
        /// </summary>
        protected void InitializeScroll()
        {
            this.scrollBarTranslateTransform = new TranslateTransform();
            this.scrollContentTranslateTransform = new TranslateTransform();

            pnlSettingContent.RenderTransform = scrollContentTranslateTransform;

            // ScrollChanged passes the new offset, and the content moves up by that amount; for
            // example, an offset of 120 sets Y to -120.
            scrollBar.ScrollChanged += new EventHandler<double>(ScrollBar_ScrollChanged);
        }

        void ScrollBar_ScrollChanged(object sender, double e)
        {
            this.scrollContentTranslateTransform.Y = -e;
        }

        /// <summary>
        /// 一番上までスクロールの位置を戻です
        /// </summary>
        protected void ScrollTop()
        {
            // The content offset and the scroll bar are reset together, so they keep agreeing.
            this.scrollContentTranslateTransform.Y = 0;
            this.scrollBar.SetScroll(0);
        }
        
        /// <summary>
        /// スクロールの位置を移動します
        /// </summary>
        /// <param name="moveY">移動するY位置</param>
        protected void ScrollY(double moveY)
        {
            // Offsets run from 0 at the top to the content height minus the viewport height at the
            // bottom. Example: a viewport of 400 and content of 1000 give maxY 600; with a current
            // offset of 550 and moveY 100, the sum 650 is clamped to 600 and the content transform
            // becomes -600.
            double scrollAreaHeight = pnlScroll.ActualHeight;
            double scrollContentAreaHeight = pnlSettingContent.ActualHeight;

            double minY = 0;
            double maxY = scrollContentAreaHeight - scrollAreaHeight;
            // Content no taller than the viewport cannot scroll, so nothing changes.
            if (maxY <= 0) return;

            // moveY is relative; GetScroll supplies the current absolute offset it is added to.
            moveY += scrollBar.GetScroll();

            if (moveY < minY)
            {
                moveY = minY;
            }
            else if (moveY > maxY)
            {
                moveY = maxY;
            }

            scrollBar.SetScroll(moveY);
            this.scrollContentTranslateTransform.Y = -moveY;
        }

        /// <summary>
        /// スクロールバーの移動処理を行います
        /// </summary>
        protected void DrawScroll()
        {
            // Maps the content offset onto the thumb's travel. Example: a viewport of 400 and
            // content of 1000 give a scrollable height of 600 and a thumb of 0.4 × 400 = 160; a
            // content Y of -300 then gives 300 / 600 × 240 = 120.
            double scrollAreaHeight = pnlScroll.ActualHeight;
            double scrollContentAreaHeight = pnlSettingContent.ActualHeight;

            // When the viewport is taller than the content there is nothing to scroll, and the
            // transform is left as it is.
            if (scrollAreaHeight > scrollContentAreaHeight) return;

            double scrollableHeight = scrollContentAreaHeight - scrollAreaHeight;
            double thumbHeight = (scrollAreaHeight / scrollContentAreaHeight) * scrollAreaHeight;
            double moveY = -(scrollContentTranslateTransform.Y / scrollableHeight * (scrollAreaHeight - thumbHeight));

            this.scrollBarTranslateTransform.Y = moveY;
        }

        /// <summary>
        /// スクロールエリアでマウスのボタンが押下された時の処理を行います
        /// </summary>
        private void pnlScroll_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing the mouse keeps move and up events coming to pnlScroll even when the
            // pointer leaves it during a drag.
            this.Base.Focus();
            pnlScroll.CaptureMouse();
            lastMousePoint = e.GetPosition(pnlScroll);
            isScrollDrag = true;
            e.Handled = true;
        }

        /// <summary>
        /// Lets a press that the DirectoryWatch page gives up continue as a scroll drag, starting
        /// from the current pointer position.
        /// </summary>
        void controlDirectoryWatch_Leave(object sender, MouseEventArgs e)
        {
            pnlScroll.CaptureMouse();
            lastMousePoint = e.GetPosition(pnlScroll);
            isScrollDrag = true;
        }
        
        /// <summary>
        /// スクロールエリアでマウスが移動した時の処理を行います
        /// </summary>
        private void pnlScroll_MouseMove(object sender, MouseEventArgs e)
        {
            if (isScrollDrag)
            {
                Point nowPoint = e.GetPosition(pnlScroll);
                // Moving the pointer up gives a positive delta, which scrolls further down; for
                // example, going from Y 200 to Y 170 gives moveY 30.
                double moveY = lastMousePoint.Y - nowPoint.Y;

                this.ScrollY(moveY);

                // Updating lastMousePoint makes each move event apply only the distance since the
                // previous event.
                lastMousePoint = nowPoint;

                e.Handled = true;
            }
        }

        /// <summary>
        /// スクロールエリアでボタンが離された時の処理を行います
        /// </summary>
        private void pnlScroll_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isScrollDrag)
            {
                // isScrollDrag is cleared in pnlScroll_LostMouseCapture, which releasing the
                // capture triggers; that handler also ends the drag when capture is lost in any
                // other way.
                pnlScroll.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// スクロールエリアでのメインボタンのキャプチャが失われた時の処理を行います
        /// </summary>
        private void pnlScroll_LostMouseCapture(object sender, MouseEventArgs e)
        {
            isScrollDrag = false;
        }

        /// <summary>
        /// スクロールエリアでマウスホイールを使用した時の処理を行います
        /// </summary>
        private void pnlScroll_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Delta is positive when the wheel turns away from the user, so the negation scrolls
            // toward the top; one standard notch of 120 moves the content by 120 units.
            this.ScrollY(-e.Delta);
        }

        /// <summary>ドラッグ中かどうか</summary>
        bool isScrollDrag = false;

        /// <summary>最後にドラッグを行った位置</summary>
        Point lastMousePoint = new Point();

        #endregion

        #region VIEW Event

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleStandard_Click(object sender, RoutedEventArgs e)
        {
            // Every selector passes forcedUpdate false, so clicking the selector of the page
            // already shown only refreshes the selection state.
            this.ShowMenu(SettingViewEnum.Standard, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleControl_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.AccessControl, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleImage_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.ImageQuality, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleDataSave_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.DataSave, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleStartup_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.Startup, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleDirectory_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.DirectoryWatch, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void slePatrol_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.Patrol, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleNetwork_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.Network, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleMaintenance_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.Maintenance, this.CurrentPreset, false);
        }

        /// <summary>
        /// 各機能選択ボタン押下時のイベントハンドラです。設定はコントロールバインド型です
        /// </summary>
        private void sleLicense_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu(SettingViewEnum.License, this.CurrentPreset, false);
        }

        /// <summary>
        /// デフォルトボタンが押下された時の処理です。
        /// </summary>
        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            // Defaults are restored only on the Network page, through SetDefault on the page's
            // AdminNetworkViewModel. On other pages, or when the page's DataContext is not that
            // type, nothing happens.
            if (settingControlBase == null)
            {
                return;
            }

            SettingViewEnum currentSettingViewEnum = this.SettingMainViewModel.SelectedSettingView;
            if (currentSettingViewEnum == SettingViewEnum.Network)
            {
                //ネットワーク設定
                AdminNetworkViewModel viewModel = settingControlBase.DataContext as AdminNetworkViewModel;
                if (viewModel != null)
                {
                    viewModel.SetDefault();
                }
            }

        }
        #endregion

        #region "LicenseControl"

        private void SettingStatus_LicenseChanged(object sender, EventArgs e)
        {
            // SetLicense refreshes the license view model before the owner is told, so handlers
            // see the updated values.
            SetLicense();
            OnLicenseChanged(this, EventArgs.Empty);
        }

        private void SetLicense()
        {
            // Reads the license key for SettingUIStatus.LicenseProduct. When no key is found, the
            // product key, limit, session count and edition all stay empty strings.
            dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseKeyInfo key = new dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseKeyInfo();
            string proudctkey = "";
            string limit = "";
            string session = "";
            string edition = "";

            bool is_ubiquitous = false;

            if (dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.GetLicneseKey(out key, SettingUIStatus.LicenseProduct))
            {
                //製品キー
                proudctkey = key.Key;
                // A key beginning with YZZ sets is_ubiquitous, and that later replaces the limit
                // date with the unlimited-use resource text.
                if (proudctkey.Substring(0, 3) == "YZZ") {
                    is_ubiquitous = true;
                }
                // Splits the key into five groups of five characters joined by " - ", so
                // AAAAABBBBBCCCCCDDDDDEEEEE becomes AAAAA - BBBBB - CCCCC - DDDDD - EEEEE. The key
                // must hold at least 25 characters, or Substring throws
                // ArgumentOutOfRangeException; characters after the 25th are not shown.
                proudctkey = proudctkey.Substring(0, 5) + " - " + proudctkey.Substring(5, 5) + " - " + proudctkey.Substring(10, 5) + " - " + proudctkey.Substring(15, 5) + " - " + proudctkey.Substring(20, 5);

                //有効期限
                limit = key.KeyLimit.ToString("yyyy /MM /dd");

                // Both dates are compared as eight-digit yyyyMMdd numbers, which orders them by
                // calendar day and ignores the time of day, so a key counts as expired only from
                // the day after KeyLimit, judged by local time.
                if (double.Parse(DateTime.Now.ToString("yyyyMMdd")) > double.Parse(key.KeyLimit.ToString("yyyyMMdd")))
                {
                    //期限切れの場合は切れている旨を表示
                    limit = string.Format(Application.Current.Resources["str_License_Limit_Over"] as string, limit);
                }

                //接続台数
                session = key.KeySessionMax.ToString();

                //製品エディション
                switch (key.KeyEdition)
                {
                    // The edition number is compared with the integer values of
                    // LicenseEditionInfo; an unknown edition leaves the text empty.
                    case (int)dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseEditionInfo.Standard:
                        edition = Application.Current.Resources["str_License_Edition_Standard"] as string;
                        break;
                    case (int)dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseEditionInfo.Pro:
                        edition = Application.Current.Resources["str_License_Edition_Pro"] as string;
                        break;
                    case (int)dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseEditionInfo.ProOffice:
                        edition = Application.Current.Resources["str_License_Edition_ProOffice"] as string;
                        break;
                    case (int)dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseEditionInfo.Professional:
                        edition = Application.Current.Resources["str_License_Edition_Professional"] as string;
                        break;
                    default:
                        break;
                }
            }

            this.AdminLicenseViewModel.ProductKey = proudctkey;
            this.AdminLicenseViewModel.Edition = edition;
            // is_ubiquitous overrides the limit text, including an expired-limit message.
            if (is_ubiquitous) {
                this.AdminLicenseViewModel.LimitDate = Application.Current.Resources["str_License_Unlimited_Use"] as string;
            } else {
                this.AdminLicenseViewModel.LimitDate = limit;
            }
            this.AdminLicenseViewModel.MaxSession = session;     
        }

        private void SettingStatus_ActivationCheck(object sender, string e)
        {
            OnActivationCheck(sender, e);
        }

        public void ReceiveActivationCheck(bool result)
        {
            //OKボタン押下時にEHでOnReceiveActivationCheckが呼ばれるのでここで呼ぶ
            SettingUIStatus.OnReceiveActivationCheck(this, result);
        }
        #endregion

        private void Base_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the background requests keyboard focus for Base, which moves focus away
            // from input fields inside the page.
            this.Base.Focus();
        }
    }
}
