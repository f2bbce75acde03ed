/*
 * Hosts the general settings page, where a selector switches among five categories. For each
 * choice the panel builds a fresh control, binds it to a view model the panel keeps for its whole
 * lifetime, and places it in pnlSettingContent. Drag, wheel and the custom scrollBar all scroll by
 * moving a TranslateTransform on the content panel, clamped to the excess of content height over
 * viewport height. SettingChanged from any category view model is re-raised as the panel's own
 * SettingChanged. A press on the panel that ends, leaves or drifts too far raises Leave.
 */
namespace Dorlaren.xSyncSettingLib.UI {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Dorlaren.xSyncSettingLib.Enum;
    using Dorlaren.xSyncUILib.UI;

    /// <summary>
    /// SettingGeneralPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingGeneralPanel : SettingPanelBase
    {
        /// <summary>
        /// Kept apart from settingControlBase so that the SizeChanged handler of the previous Basic
        /// instance can be detached when a new one is built; controlMonitoringFolder plays the same
        /// role for the monitoring-folder control.
        /// </summary>
        private GeneralSettingControlBasic controlBasic;
        private CommonSettingMonitoringFolder controlMonitoringFolder;
        /// <summary>
        /// Guards SettingGeneralPanel_Loaded so that Basic is shown only on the first Loaded after
        /// construction or after a confirmed unload.
        /// </summary>
        private bool _internalLoaded = false;

        #region Vew Handling Member
        private SettingGeneralPanelViewModel _viewModelInstance;
        public SettingGeneralPanelViewModel SettingGeneralPanelViewModel
        {
            get { return _viewModelInstance; }
            set { _viewModelInstance = value; }
        }
        #endregion Vew Handling Member

        #region Private member

        private InertialManager inertialManager = new InertialManager(0, 3);

        /// <summary>
        /// The five category view models are created once in the constructor and reused by every
        /// control ShowMenu builds, so edits survive switching categories.
        /// </summary>
        private GeneralSettingControlBasicViewModel _settingControlBasicViewModelInstance;
        public GeneralSettingControlBasicViewModel GeneralSettingControlBasicViewModel
        {
            get { return _settingControlBasicViewModelInstance; }
            set { _settingControlBasicViewModelInstance = value; }
        }
        private GeneralSettingViewControlViewModel _settingViewControlViewModelInstance;
        public GeneralSettingViewControlViewModel GeneralSettingViewControlViewModel
        {
            get { return _settingViewControlViewModelInstance; }
            set { _settingViewControlViewModelInstance = value; }
        }
        private GeneralSettingNotifyControlViewModel _settingNotifyControlViewModelInstance;
        public GeneralSettingNotifyControlViewModel GeneralSettingNotifyControlViewModel
        {
            get { return _settingNotifyControlViewModelInstance; }
            set { _settingNotifyControlViewModelInstance = value; }
        }
        private GeneralSettingHistoryControlViewModel _settingHistoryControlViewModelInstance;
        public GeneralSettingHistoryControlViewModel GeneralSettingHistoryControlViewModel
        {
            get { return _settingHistoryControlViewModelInstance; }
            set { _settingHistoryControlViewModelInstance = value; }
        }
        private SettingControlDirectoryWatchViewModel _controlDirectoryWatchViewModelInstance;
        public SettingControlDirectoryWatchViewModel GeneralSettingMonitoringFolderControlViewModel
        {
            get { return _controlDirectoryWatchViewModelInstance; }
            set { _controlDirectoryWatchViewModelInstance = value; }
        }

        /// <summary>
        /// Both transforms are replaced in InitializeScroll before use.
        /// </summary>
        private TranslateTransform scrollBarTranslateTransform = new TranslateTransform();
        private TranslateTransform scrollContentTranslateTransform = new TranslateTransform();
        #endregion Private member

        public event EventHandler Leave;

        protected void OnLeave()
        {
            if (this.Leave != null)
            {
                this.Leave(this, EventArgs.Empty);
            }
        }
        public event EventHandler SettingChanged;

        /// <summary>
        /// The sender is always the panel, so subscribers cannot tell which category raised the
        /// change.
        /// </summary>
        protected void OnSettingChange()
        {
            if (this.SettingChanged != null)
            {
                this.SettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The type is passed by ref so a subscriber can replace it, and the new value flows back
        /// through the relay to the view model that raised the click.
        /// </summary>
        public delegate void WhiteboardTemplateChangeButtonClickEventHandler(ref PVC.Ink.Core.BackgroundGuideType type);

        public event WhiteboardTemplateChangeButtonClickEventHandler WhiteboardTemplateChangeButtonClicked;

        protected void OnWhiteboardTemplateChangeButtonClicked(ref PVC.Ink.Core.BackgroundGuideType type)
        {
                if (this.WhiteboardTemplateChangeButtonClicked != null)
                {
                    WhiteboardTemplateChangeButtonClicked(ref type);
                }
        }
        #region 設定変更がされているか
        /// <summary>
        /// These five handlers funnel each category view model's SettingChanged into
        /// OnSettingChange. They are subscribed in the constructor and are not removed anywhere in
        /// this class.
        /// </summary>
        private void GeneralSettingViewControlViewModel_SettingChanged(object sender, EventArgs e)
        {
            this.OnSettingChange();
        }
        private void GeneralSettingControlBasicViewModel_SettingChanged(object sender, EventArgs e)
        {
            this.OnSettingChange();
        }

        private void GeneralSettingNotifyControlViewModel_SettingChanged(object sender, EventArgs e)
        {
            this.OnSettingChange();
        }

        private void GeneralSettingHistoryControlViewModel_SettingChanged(object sender, EventArgs e)
        {
            this.OnSettingChange();
        }

        private void GeneralSettingMonitoringFolderControlViewModel_SettingChanged(object sender, EventArgs e)
        {
            this.OnSettingChange();
        }
        #endregion 

        /// <summary>
        /// IsTabletLearningEnabled reaches only the Basic view model; later changes go through
        /// SetTabletStudyEnable.
        /// </summary>
        public SettingGeneralPanel(bool IsTabletLearningEnabled)
        {
            // InitializeComponent must come first, because Initialize wires scrollBar and
            // pnlSettingContent, which exist only after the XAML is loaded.
            this.InitializeComponent();
            this.Initialize();

            this.SettingGeneralPanelViewModel = new SettingGeneralPanelViewModel();
            // The panel's own view model is the DataContext, so bindings on the panel see
            // CategoryType and not the category view models.
            this.DataContext = this.SettingGeneralPanelViewModel;

            this.GeneralSettingControlBasicViewModel = new GeneralSettingControlBasicViewModel(IsTabletLearningEnabled);
            this.GeneralSettingControlBasicViewModel.SettingChanged += GeneralSettingControlBasicViewModel_SettingChanged;
            this.GeneralSettingControlBasicViewModel.WhiteboardTemplateChangeButtonClicked += GeneralSettingControlBasicViewModel_WhiteboardTemplateChangeButtonClicked;

            this.GeneralSettingViewControlViewModel = new GeneralSettingViewControlViewModel();
            this.GeneralSettingViewControlViewModel.SettingChanged += GeneralSettingViewControlViewModel_SettingChanged;

            this.GeneralSettingNotifyControlViewModel = new GeneralSettingNotifyControlViewModel();
            this.GeneralSettingNotifyControlViewModel.SettingChanged += GeneralSettingNotifyControlViewModel_SettingChanged;

            this.GeneralSettingHistoryControlViewModel = new GeneralSettingHistoryControlViewModel();
            this.GeneralSettingHistoryControlViewModel.SettingChanged += GeneralSettingHistoryControlViewModel_SettingChanged;

            this.GeneralSettingMonitoringFolderControlViewModel = new SettingControlDirectoryWatchViewModel();
            this.GeneralSettingMonitoringFolderControlViewModel.SettingChanged += GeneralSettingMonitoringFolderControlViewModel_SettingChanged;

            // Loaded shows the Basic category; Unloaded resets the guard so that a later load
            // shows it again.
            this.Loaded += this.SettingGeneralPanel_Loaded;
            this.Unloaded += this.SettingGeneralPanel_Unloaded;

            // These four handlers form the press tracker that raises Leave.
            this.MouseLeftButtonDown += SettingGeneralPanel_MouseLeftButtonDown;
            this.MouseLeftButtonUp += SettingGeneralPanel_MouseLeftButtonUp;
            this.MouseMove += SettingGeneralPanel_MouseMove;
            this.MouseLeave += SettingGeneralPanel_MouseLeave;
        }

        private void GeneralSettingControlBasicViewModel_WhiteboardTemplateChangeButtonClicked(ref PVC.Ink.Core.BackgroundGuideType type)
        {
            OnWhiteboardTemplateChangeButtonClicked(ref type);
        }

        #region SettingGeneralPanelに関する処理
        /// <summary>
        /// Press position, relative to this panel, of the gesture being tracked; it is meaningful
        /// only while isTouchDown is true.
        /// </summary>
        private Point downPoint;
        private bool isTouchDown = false;
        /// <summary>
        /// Largest distance, in the units GetPosition returns, that the pointer may move from
        /// downPoint before the press stops counting as in place.
        /// </summary>
        private const double tappedRange = 20;
        /// <summary>
        /// Leaving the panel during a press ends it and raises Leave; without a press nothing is
        /// raised.
        /// </summary>
        private void SettingGeneralPanel_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.isTouchDown)
            {
                this.isTouchDown = false;
                this.OnLeave();
            }
            e.Handled = true;
        }
        /// <summary>
        /// A release after a press raises Leave whether or not the pointer moved, so an ordinary
        /// tap also raises Leave.
        /// </summary>
        private void SettingGeneralPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isTouchDown)
            {
                this.isTouchDown = false;
                this.OnLeave();
            }
            e.Handled = true;
        }
        /// <summary>
        /// Moving beyond tappedRange ends the press early and raises Leave once. Later moves and
        /// the release then do nothing, because isTouchDown is already false.
        /// </summary>
        private void SettingGeneralPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isTouchDown)
            {
                Point p = e.GetPosition(this);
                if (!this.IsTappedRange(this.downPoint, p))
                {
                    this.isTouchDown = false;
                    this.OnLeave();
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// A second press while one is tracked keeps the first downPoint. All four handlers mark
        /// the event handled, so it does not bubble further.
        /// </summary>
        private void SettingGeneralPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.isTouchDown)
            {
                this.downPoint = e.GetPosition(this);
                this.isTouchDown = true;
            }
            e.Handled = true;
        }
        #endregion

        #region TappedRangeに入っているかどうか
        private bool IsTappedRange(Point touchDownPoint, Point nowPoint)
        {
            return IsTappedRange(touchDownPoint, nowPoint, tappedRange);
        }
        /// <summary>
        /// In range means the distance returned is at most tappedRange. With the default of 20, a
        /// distance of exactly 20 still counts as in range, while 20.1 does not.
        /// </summary>
        private bool IsTappedRange(Point touchDownPoint, Point nowPoint, double tappedRange)
        {
            double distance = Dorlaren.xSyncUILib.Utility.CalculateHelper.CalculateDistance(touchDownPoint, nowPoint);
            if (distance > tappedRange)
            {
                return false;
            }
            return true;
        }
        #endregion

        private void SettingGeneralPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the panel is removed from and re-added to the tree;
            // the flag keeps the current category from being reset to Basic each time.
            if (this._internalLoaded)
            {
                return;
            }
            this._internalLoaded = true;

            // 内容を設定する.
            ShowMenu(SettingGeneralEnum.Basic);
        }
        private void SettingGeneralPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // The flag is cleared only when WPFHelper.CheckControlUnloaded returns true for this
            // sender; otherwise the next Loaded is still ignored.
            if (!QualaTo.xSyncClassroom.Common.Utility.WPFHelper.CheckControlUnloaded(sender))
            {
                return;
            }
            this._internalLoaded = false;
        }

        #region 初期化
        public void Initialize()
        {
            this.InitializeInertialManager();
            this.InitializeScroll();
        }

        protected void InitializeInertialManager()
        {
            this.inertialManager.Completed += new EventHandler<EventArgs>(this.inertialManager_Completed);
        }
        private void inertialManager_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fresh transforms are created here, and the content one becomes
        /// pnlSettingContent.RenderTransform; from then on the scroll offset lives in its Y value.
        /// </summary>
        protected void InitializeScroll()
        {
            scrollBarTranslateTransform = new TranslateTransform();
            scrollContentTranslateTransform = new TranslateTransform();

            pnlSettingContent.RenderTransform = scrollContentTranslateTransform;
            // The scroll bar reports its new offset through ScrollChanged, which keeps the content
            // in step when the bar itself is moved.
            scrollBar.ScrollChanged += ScrollBar_ScrollChanged;
        }

        /// <summary>
        /// e is the scroll offset, and the content moves the opposite way: an offset of 150 sets Y
        /// to -150, showing the content from 150 down.
        /// </summary>
        private void ScrollBar_ScrollChanged(object sender, double e)
        {
            //スクロールコンテンツを移動する.
            scrollContentTranslateTransform.Y = -e;
        }

        /// <summary>
        /// Called after every category switch so that a new control starts at its top.
        /// </summary>
        protected void ScrollTop()
        {
            //スクロールを一番上にする.
            scrollContentTranslateTransform.Y = 0;
            scrollBar.SetScroll(0);
        }

        /// <summary>
        /// moveY is a delta added to the scroll bar's current offset, and the sum is clamped to the
        /// range 0 to (content height minus viewport height). Example: a viewport of 400 and
        /// content of 1000 give an upper bound of 600, so an offset of 580 plus a moveY of 50 gives
        /// 630, which is clamped to 600.
        /// </summary>
        protected void ScrollY(double moveY)
        {
            //スクロールエリアの長さが、実際のコンテンツの長さより大きい場合は、処理を行わない.
            double viewHeight = pnlScroll.ActualHeight;
            double contentHeight = pnlSettingContent.ActualHeight;

            double lower = 0;
            double upper = contentHeight - viewHeight;

            if (upper <= 0)
            {
                //dragListの下端には満たないことになるので、処理を行わない.
                return;
            }

            moveY += scrollBar.GetScroll();

            //スクロールの境界範囲の設定を行う.
            if (moveY < lower)
            {
                moveY = lower;
            }
            else if (moveY > upper)
            {
                moveY = upper;
            }

            //スクロール値を更新する.
            scrollBar.SetScroll(moveY);

            //スクロールコンテンツを移動する.
            scrollContentTranslateTransform.Y = -moveY;
        }

        /// <summary>
        /// Places the thumb in proportion. With a viewport of 400, content of 1000 and content Y of
        /// -300, yMove is 600 and the thumb height is 400/1000*400 = 160. The top is then
        /// 300/600*(400-160) = 120, which is written to scrollBarTranslateTransform.Y.
        /// </summary>
        protected void DrawScroll()
        {
            double viewHeight = pnlScroll.ActualHeight;
            double contentHeight = pnlSettingContent.ActualHeight;

            if (viewHeight <= contentHeight)
            {
                double yMove = contentHeight - viewHeight;
                double height = viewHeight / contentHeight * viewHeight;
                double top = -scrollContentTranslateTransform.Y / yMove * (viewHeight - height);

                scrollBarTranslateTransform.Y = top;
            }
            else
            {
                //スクロールの表示を行わない.
            }
        }
        #endregion 初期化

        #region 内部処理

        private bool isScrollDrag;
        private Point lastMousePoint;

        /// <summary>
        /// Focusing Base first moves focus off any editing control. Capturing the mouse on
        /// pnlScroll keeps MouseMove and MouseUp arriving even when the pointer leaves the panel
        /// during a drag.
        /// </summary>
        private void pnlScroll_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Base.Focus();

            this.pnlScroll.CaptureMouse();

            this.lastMousePoint = e.GetPosition(this.pnlScroll);
            this.isScrollDrag = true;

            e.Handled = true;
        }

        /// <summary>
        /// Starts a drag from the pointer's current position when this Leave handler fires, so the
        /// pointer movement that follows is handled as a scroll drag with capture on pnlScroll.
        /// </summary>
        private void controlDirectoryWatch_Leave(object sender, MouseEventArgs e)
        {
            this.pnlScroll.CaptureMouse();

            this.lastMousePoint = e.GetPosition(this.pnlScroll);
            this.isScrollDrag = true;
        }

        private void pnlScroll_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.isScrollDrag)
            {
                Point nowPoint = e.GetPosition(this.pnlScroll);
                // Positive when the pointer moves up. Going from Y 200 to Y 170 gives 30, which
                // advances the offset by 30 so the content follows the pointer.
                double yMove = lastMousePoint.Y - nowPoint.Y;

                this.ScrollY(yMove);

                this.lastMousePoint = nowPoint;

                e.Handled = true;
            }
        }

        /// <summary>
        /// Releasing capture raises LostMouseCapture, and that handler clears isScrollDrag.
        /// </summary>
        private void pnlScroll_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.isScrollDrag)
            {
                this.pnlScroll.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clearing the flag here also ends the drag when capture is lost for any other reason.
        /// </summary>
        private void pnlScroll_LostMouseCapture(object sender, MouseEventArgs e)
        {
            this.isScrollDrag = false;
        }

        /// <summary>
        /// Delta is positive when the wheel turns away from the user, so a notch of 120 becomes
        /// ScrollY(-120) and moves toward the top.
        /// </summary>
        private void pnlScroll_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            this.ScrollY(-e.Delta);
        }

        #endregion

        #region セレクターエリア
        private void sleBasic_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(SettingGeneralEnum.Basic);
        }

        private void sleView_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(SettingGeneralEnum.View);
        }

        private void sleNotify_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(SettingGeneralEnum.Notify);
        }

        private void sleHistory_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(SettingGeneralEnum.History);
        }
        private void sleWatchedFolder_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(SettingGeneralEnum.MonitoringFolder);
        }

        #endregion

        #region セレクタークリック時の処理
        /// <summary>
        /// The control currently in pnlSettingContent. It is null before the first ShowMenu, or
        /// after a value that matches no case.
        /// </summary>
        SettingControlBase settingControlBase;

        /// <summary>
        /// Each call discards the shown control and builds a new one, so choosing the category
        /// already shown also rebuilds it.
        /// </summary>
        protected void ShowMenu(SettingGeneralEnum viewEnum)
        {
            if (this.settingControlBase != null)
            {
                this.pnlSettingContent.Children.Clear();
                this.settingControlBase = null;
            }

            switch (viewEnum)
            {
                case SettingGeneralEnum.Basic:
                    // The old instance's SizeChanged handler is removed first. A new delegate for
                    // the same method on the same target compares equal, so -= removes the one
                    // added earlier.
                    if (this.controlBasic != null)
                    {
                        this.controlBasic.SizeChanged -= new SizeChangedEventHandler(ControlBasic_SizeChanged);
                        this.controlBasic = null;
                    }
                    this.controlBasic = new GeneralSettingControlBasic();
                    this.controlBasic.SetViewModel(this.GeneralSettingControlBasicViewModel);
                    this.controlBasic.SizeChanged += new SizeChangedEventHandler(ControlBasic_SizeChanged);
                    this.settingControlBase = this.controlBasic;


                    break;
                // The View, Notify and History controls get no SizeChanged handler, so their
                // scroll range is set only when they load.
                case SettingGeneralEnum.View:
                    //Viewのセレクト処理
                    GeneralSettingViewControl viewControl = new GeneralSettingViewControl();
                    viewControl.SetViewModel(this.GeneralSettingViewControlViewModel);
                    this.settingControlBase = viewControl;
                    break;
                case SettingGeneralEnum.Notify:
                    //Notifyのセレクト処理
                    GeneralSettingNotifyControl notifyControl = new GeneralSettingNotifyControl();
                    notifyControl.SetViewModel(this.GeneralSettingNotifyControlViewModel);
                    this.settingControlBase = notifyControl;
                    break;
                case SettingGeneralEnum.History:
                    //Historyのセレクト処理
                    GeneralSettingHistoryControl historyControl = new GeneralSettingHistoryControl();
                    historyControl.SetViewModel(this.GeneralSettingHistoryControlViewModel);
                    this.settingControlBase = historyControl;
                    break;
                case SettingGeneralEnum.MonitoringFolder:
                    //監視フォルダのセレクト処理
                    if (this.controlMonitoringFolder != null)
                    {
                        this.controlMonitoringFolder.SizeChanged -= new SizeChangedEventHandler(ControlMonitoringFolder_SizeChanged);
                        this.controlMonitoringFolder = null;
                    }
                    this.controlMonitoringFolder = new CommonSettingMonitoringFolder();
                    this.controlMonitoringFolder.SetViewModel(this.GeneralSettingMonitoringFolderControlViewModel);
                    this.controlMonitoringFolder.SizeChanged += new SizeChangedEventHandler(ControlMonitoringFolder_SizeChanged);
                    this.settingControlBase = this.controlMonitoringFolder;
                    break;
                default:
                    break;
            }

            // The Loaded handler sets the scroll range once layout has given both panels real
            // heights. pnlSettingContent.Height copies the control's declared Height.
            if (this.settingControlBase != null)
            {
                this.settingControlBase.Loaded += (s, e) =>
                {
                    double actualHeight = pnlScroll.ActualHeight;
                    double controlHeight = pnlSettingContent.ActualHeight;
                    this.scrollBar.SetScrollAreaSize(controlHeight, actualHeight);
                };
                this.pnlSettingContent.Children.Add(this.settingControlBase);
                this.pnlSettingContent.Height = this.settingControlBase.Height;
            }
            // Runs even when no control was built, so the offset is reset to 0 on every call.
            this.ScrollTop();

            // 表示Categoryを変更する
            this.SettingGeneralPanelViewModel.CategoryType = viewEnum;
        }

        /// <summary>
        /// Updates the scroll range to the Basic control's new height, then re-reads the bar's
        /// offset so that the content transform matches whatever value the bar now holds.
        /// </summary>
        private void ControlBasic_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double actualHeight = pnlScroll.ActualHeight;
            double controlHeight = e.NewSize.Height;
            this.scrollBar.SetScrollAreaSize(controlHeight, actualHeight);
            this.pnlSettingContent.Height = this.controlBasic.Height;
            this.scrollContentTranslateTransform.Y = -this.scrollBar.GetScroll();
        }

        /// <summary>
        /// Same steps as ControlBasic_SizeChanged, for the monitoring-folder control.
        /// </summary>
        private void ControlMonitoringFolder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double actualHeight = pnlScroll.ActualHeight;
            double controlHeight = e.NewSize.Height;
            this.scrollBar.SetScrollAreaSize(controlHeight, actualHeight);
            this.pnlSettingContent.Height = this.controlMonitoringFolder.Height;
            this.scrollContentTranslateTransform.Y = -this.scrollBar.GetScroll();
        }

        private void Base_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Base.Focus();
        }

        /// <summary>
        /// Acts only while the Basic category is shown; otherwise neither the control nor the view
        /// model is touched. The flag is pushed into the view model before the new control binds to
        /// it. The Basic control is then rebuilt with the same steps as ShowMenu, except that
        /// CategoryType is left unchanged.
        /// </summary>
        public void SetTabletStudyEnable(bool canUseTabletStudy)
        {
            if(settingControlBase?.GetType() == typeof(GeneralSettingControlBasic))
            {
                if (this.settingControlBase != null)
                {
                    this.pnlSettingContent.Children.Clear();
                    this.settingControlBase = null;
                }
                GeneralSettingControlBasic basicControl = new GeneralSettingControlBasic();
                this.GeneralSettingControlBasicViewModel.SetTabletStudyEnable(canUseTabletStudy);
                basicControl.SetViewModel(this.GeneralSettingControlBasicViewModel);
                if (this.controlBasic != null)
                {
                    this.controlBasic.SizeChanged -= new SizeChangedEventHandler(ControlBasic_SizeChanged);
                }
                this.controlBasic = basicControl;
                this.controlBasic.SizeChanged += new SizeChangedEventHandler(ControlBasic_SizeChanged);
                this.settingControlBase = basicControl;
                
                if (this.settingControlBase != null)
                {
                    this.settingControlBase.Loaded += (s, e) =>
                    {
                        double actualHeight = pnlScroll.ActualHeight;
                        double controlHeight = pnlSettingContent.ActualHeight;
                        this.scrollBar.SetScrollAreaSize(controlHeight, actualHeight);
                    };
                    this.pnlSettingContent.Children.Add(this.settingControlBase);
                    this.pnlSettingContent.Height = this.settingControlBase.Height;
                }
                this.ScrollTop();
            }
        }
        #endregion セレクタークリック時の処理
    }

    /// <summary>
    /// Holds the category the panel shows, for bindings on the panel's DataContext.
    /// </summary>
    public class SettingGeneralPanelViewModel : Dorlaren.xSyncUILib.UI.ViewModelBase
    {

        private SettingGeneralEnum _CategoryType;
        public SettingGeneralEnum CategoryType
        {
            get { return _CategoryType; }
            // OnPropertyChanged is raised after SetProperty whatever SetProperty does, so
            // listeners are notified even when the same category is set again.
            set { SetProperty(ref _CategoryType, value, "CategoryType"); OnPropertyChanged("CategoryType"); }
        }

        public SettingGeneralPanelViewModel()
        {
            this.CategoryType = SettingGeneralEnum.Basic;
        }

        /// <summary>
        /// Raises the notification without changing the value, so bindings re-read CategoryType.
        /// </summary>
        public void UpdateSelectedSettingView()
        {
            OnPropertyChanged("CategoryType");
        }
    }


}
