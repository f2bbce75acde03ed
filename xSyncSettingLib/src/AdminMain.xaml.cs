/*
 * User control for the admin settings screen: a side menu swaps a License, Network or Update page
 * into pnlSettingContent, and the footer offers OK, Cancel and a Default button. Each page gets
 * one of three view models that are created once in the constructor and reused, while the page
 * controls are rebuilt on every switch. The owner must call Initialize after construction; it sets
 * the DataContext, shows the License page and attaches the scroll transforms. Loaded subscribes to
 * per-frame rendering, which redraws the custom scroll bar, and to static SettingUIStatus events,
 * and Unloaded removes them. Mouse handling raises Leave when a press ends, and drag or wheel
 * input scrolls the page.
 */
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;
using QualaTo.xSyncClassroom.Common.Utility;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// AdminMain.xaml の相互作用ロジック
    /// </summary>
    public partial class AdminMain : UserControl
    {
        /// <summary>
        /// Raised once per press: on button up, on leaving the control, or as soon as the pointer
        /// drifts more than tappedRange from where it went down.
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
        /// Raised only by the OK button, just before the control hides itself.
        /// </summary>
        public event EventHandler SettingChange;

        protected void OnSettingChange()
        {
            if (SettingChange != null)
            {
                SettingChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Relays license changes from SettingUIStatus after the license page data has been
        /// refreshed.
        /// </summary>
        public event EventHandler LicenseChanged;

        protected void OnLicenseChanged(object s, EventArgs e)
        {
            if (LicenseChanged != null)
            {
                LicenseChanged(s, e);
            }
        }

        /// <summary>
        /// Relays the activation request string from SettingUIStatus; the owner answers through
        /// ReceiveActivationCheck.
        /// </summary>
        public event EventHandler<String> ActivationCheck;

        protected void OnActivationCheck(object s, String e)
        {
            if (ActivationCheck != null)
            {
                ActivationCheck(s, e);
            }
        }

        #region Properties

        /// <summary>
        /// Only its Completed event is hooked here, and that handler does nothing.
        /// </summary>
        InertialManager inertialManager = new InertialManager(0, 3);
        /// <summary>
        /// These first instances are replaced in InitializeScroll; until then they are attached to
        /// no element, so scroll values have no visible effect.
        /// </summary>
        TranslateTransform scrollBarTranslateTransform = new TranslateTransform();
        TranslateTransform scrollContentTranslateTransform = new TranslateTransform();
        /// <summary>
        /// The page now shown; null before the first ShowMenu, which is how ShowMenu knows there is
        /// nothing to replace.
        /// </summary>
        SettingControlBase settingControlBase;

        public AdminMainViewModel SettingMainViewModel
        {
            get;
            set;
        }

        public AdminLicenseViewModel AdminLicenseViewModel
        {
            get;
            set;
        }

        public AdminNetworkViewModel AdminNetworkViewModel
        {
            get;
            set;
        }

        public AdminUpdateViewModel AdminUpdateViewModel
        {
            get;
            set;
        }

        #endregion Properties

        #region public method
        public AdminMain()
        {
            InitializeComponent();

            // Created once and kept, so values entered on a page survive switching away and back,
            // because ShowMenu builds a new control but hands it the same view model.
            SettingMainViewModel = new AdminMainViewModel();
            AdminLicenseViewModel = new AdminLicenseViewModel();
            AdminNetworkViewModel = new AdminNetworkViewModel();
            AdminUpdateViewModel = new AdminUpdateViewModel();

            #region Component Event

            this.Loaded += new RoutedEventHandler(AdminMain_Loaded);
            this.Unloaded += new RoutedEventHandler(AdminMain_Unloaded);
            // All four mouse handlers mark their events handled, whether or not a press is in
            // progress.
            this.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(AdminMain_MouseLeftButtonDown);
            this.MouseMove += new MouseEventHandler(AdminMain_MouseMove);
            this.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(AdminMain_MouseLeftButtonUp);
            this.MouseLeave += new MouseEventHandler(AdminMain_MouseLeave);
            #endregion Component Event
        }

        #region データのタップ判定処理

        /// <summary>
        /// Press position in this control's coordinates; isTouchDown stays true from press until
        /// Leave is raised.
        /// </summary>
        Point downPoint;
        bool isTouchDown = false;

        private void AdminMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // TOUCHDOWN
            if (isTouchDown == false)
            {
                // A second down while already pressed keeps the first point.
                downPoint = e.GetPosition(this);
                isTouchDown = true;
            }

            e.Handled = true;
        }

        private void AdminMain_MouseMove(object sender, MouseEventArgs e)
        {
            // TOUCHMOVING
            if (isTouchDown == true)
            {
                Point nowPoint = e.GetPosition(this);
                // With a press at (0, 0), a move to (12, 16) is exactly 20 away and still counts
                // as a tap; (15, 16) is about 21.9 away and ends the press.
                if (IsTappedRange(downPoint, nowPoint) == false)
                {
                    // Clearing the flag first means the later button up or mouse leave raises no
                    // second Leave.
                    isTouchDown = false;
                    OnLeave();
                }
            }

            e.Handled = true;
        }

        private void AdminMain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // TOUCHUP
            if (isTouchDown == true)
            {
                isTouchDown = false;
                OnLeave();
            }

            e.Handled = true;
        }

        private void AdminMain_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isTouchDown == true)
            {
                // Leaving the control while pressed ends the press as a button up would.
                isTouchDown = false;
                OnLeave();
            }

            e.Handled = true;
        }

        #endregion データのタップ判定処理
        #endregion public method

        #region private method

        #region Component Event

        /// <summary>
        /// Loaded can fire more than once; this flag keeps the static and per-frame subscriptions
        /// single.
        /// </summary>
        private bool _internalLoaded = false;

        private void AdminMain_Loaded(object sender, RoutedEventArgs e)
        {
            if (_internalLoaded)
                return;
            _internalLoaded = true;

            // Rendering fires every frame, so the scroll bar follows content height and offset
            // without explicit calls; the static events keep a reference to this control until
            // Unloaded removes the handlers.
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            SettingUIStatus.LicenseChanged += SettingStatus_LicenseChanged;
            SettingUIStatus.ActivationCheck += SettingStatus_ActivationCheck;
        }

        private void AdminMain_Unloaded(object sender, RoutedEventArgs e)
        {
            // Teardown happens only when WPFHelper.CheckControlUnloaded(sender) returns true;
            // otherwise all subscriptions stay in place.
            if (WPFHelper.CheckControlUnloaded(sender) == false)
                return;

            // Reset so the next Loaded subscribes again.
            _internalLoaded = false;

            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            SettingUIStatus.LicenseChanged -= SettingStatus_LicenseChanged;
            SettingUIStatus.ActivationCheck -= SettingStatus_ActivationCheck;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            DrawScroll();
        }

        #endregion Component Event

        #region public method

        /// <summary>
        /// Must be called by the owner after construction; the License page is shown before the
        /// transforms are attached, and ShowMenu's ScrollTop writes to the field instance that
        /// InitializeScroll then replaces.
        /// </summary>
        public void Initialize()
        {
            this.DataContext = SettingMainViewModel;
            ShowMenu(AdminViewEnum.License);

            InitializeInertialManager();
            InitializeScroll();
        }

        /// <summary>
        /// Only the three page view models hold translated texts; the main view model is not
        /// refreshed.
        /// </summary>
        public void UpdateLanguageResource()
        {
            this.AdminLicenseViewModel.UpdateLanguageResource();
            this.AdminNetworkViewModel.UpdateLanguageResource();
            this.AdminUpdateViewModel.UpdateLanguageResource();
        }

        /// <summary>
        /// Cancel leads here directly, so no event is raised; the DataContext is cleared before the
        /// control leaves its parent.
        /// </summary>
        public void Hide()
        {
            this.DataContext = null;

            if (Parent != null)
            {
                (Parent as Panel).Children.Remove(this);
            }
        }

        #endregion public method

        #region private method
        /// <summary>
        /// Swaps the page shown in pnlSettingContent, sets the Default button visibility for it,
        /// scrolls to the top and records the new selection.
        /// </summary>
        protected void ShowMenu(AdminViewEnum viewEnum)
        {
            if (settingControlBase != null)
            {
                // Reselecting the shown page only re-raises the SelectedSettingView change and
                // keeps the page and its scroll offset.
                if (this.SettingMainViewModel.SelectedSettingView == viewEnum)
                {
                    this.SettingMainViewModel.UpdateSelectedSettingView();
                    return;
                }

                pnlSettingContent.Children.Clear();
                settingControlBase = null;
            }

            // Assigned only in the License case, so for Network and Update the Default button
            // checks below see null.
            AdminControlViewModel viewModel = null;

            switch (viewEnum)
            {
                case AdminViewEnum.License:
                    // Refreshes the license fields before the new page binds to them.
                    SetLicense();

                    var licenseControl = new AdminLicenseControl();

                    licenseControl.SetViewModel(AdminLicenseViewModel);

                    settingControlBase = licenseControl;
                    viewModel = AdminLicenseViewModel;

                    break;

                case AdminViewEnum.Network:

                    var networkControl = new AdminNetworkControl();

                    networkControl.SetViewModel(AdminNetworkViewModel);

                    settingControlBase = networkControl;

                    break;

                case AdminViewEnum.Update:

                    var updateControl = new AdminUpdateControl();

                    updateControl.SetViewModel(AdminUpdateViewModel);

                    settingControlBase = updateControl;

                    break;
            }

            // Footer Left button setting
            // Defaultボタンは各SettingControl内で設定する仕様変更
            bool defaultIsVisible = false;
            if (viewModel != null && viewModel.DefaultButtonIsVisible == true)
            {
                defaultIsVisible = true;
            }

            // The same decision is written both to the view model and directly to pnlFooterLeft;
            // for Network and Update both end up collapsed.
            this.SettingMainViewModel.DefaultButtonVisibility = (viewModel != null && viewModel.DefaultButtonIsVisible) ? Visibility.Visible : Visibility.Collapsed;

            pnlFooterLeft.Visibility = (defaultIsVisible == true) ? Visibility.Visible : Visibility.Collapsed;

            if (settingControlBase != null)
                pnlSettingContent.Children.Add(settingControlBase);

            // Every newly built page starts scrolled to the top.
            ScrollTop();

            // Set last, after the page is built, so the next call compares against the page
            // actually shown.
            this.SettingMainViewModel.SelectedSettingView = viewEnum;
        }

        #endregion

        #endregion private method

        #region Main Event

        private void sleLicense_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(AdminViewEnum.License);
        }

        private void sleNetwork_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(AdminViewEnum.Network);
        }

        private void sleUpdate_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(AdminViewEnum.Update);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Raised before Hide so handlers run while the control still has its DataContext and
            // parent.
            OnSettingChange();
            Hide();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            // Only the Network page has defaults to restore; on License and Update the button does
            // nothing.
            switch (this.SettingMainViewModel.SelectedSettingView)
            {
                case AdminViewEnum.License:
                    break;
                case AdminViewEnum.Network:
                    this.AdminNetworkViewModel.SetDefault();
                    break;
                case AdminViewEnum.Update:
                    break;
            }
        }

        #endregion Main Event

        #region Scroll
        #region Scroll Main
        protected void InitializeInertialManager()
        {
            inertialManager.Completed += new EventHandler<EventArgs>(inertialManager_Completed);
        }

        void inertialManager_Completed(object sender, EventArgs e)
        {
            // 強制スクロールは使用しない
        }

        #endregion Scroll Main
        #region Scroll V


        protected void InitializeScroll()
        {
            // ScrollY, ScrollTop and DrawScroll write through these fields, so they must stay the
            // instances attached to the scroll bar and the content.
            scrollBarTranslateTransform = new TranslateTransform();
            scrollContentTranslateTransform = new TranslateTransform();

            scrollBarY.RenderTransform = scrollBarTranslateTransform;
            pnlSettingContent.RenderTransform = scrollContentTranslateTransform;
        }

        /// <summary>
        /// 一番上にスクロールを移動する
        /// </summary>
        protected void ScrollTop()
        {
            // Y = 0 is the top; more negative values move the content further up.
            scrollContentTranslateTransform.Y = 0;
        }

        /// <summary>
        /// 指定の距離だけスクロールする
        /// </summary>
        /// <param name="moveY"></param>
        protected void ScrollY(double moveY)
        {
            // Clamps the content offset between 0 and -(contentH - panelH); with panel 200 and
            // content 500 the range is 0..-300, so an offset of -280 moved by -50 stops at -300.
            // Content shorter than the panel is pinned at 0.
            double panelH = pnlScroll.ActualHeight;
            double contentH = pnlSettingContent.ActualHeight;

            if (panelH > contentH)
            {
                this.scrollContentTranslateTransform.Y = 0;
                return;
            }

            double topPos = 0;
            double bottomPos = -(contentH - panelH);

            double y = this.scrollContentTranslateTransform.Y + moveY;

            if (y > topPos)
            {
                y = topPos;
            }

            if (y < bottomPos)
            {
                y = bottomPos;
            }

            scrollContentTranslateTransform.Y = y;
        }

        /// <summary>
        /// Sizes and places the bar in proportion to the view: with panel 200 and content 800,
        /// barMaxPos is 600 and barH is 200/800 × 200 = 50, and an offset of -300 puts the bar at
        /// (300/600) × (200 - 50) = 75.
        /// </summary>
        protected void DrawScroll()
        {
            double panelH = pnlScroll.ActualHeight;
            double contentH = pnlSettingContent.ActualHeight;

            if (panelH > contentH)
            {
                scrollBarY.Visibility = Visibility.Collapsed;
                return;
            }

            double barMaxPos = contentH - panelH;
            double barH = panelH / contentH * panelH;

            double barY = -((scrollContentTranslateTransform.Y / barMaxPos) * (panelH - barH));

            scrollBarY.Height = barH;
            scrollBarY.Visibility = Visibility.Visible;
            scrollBarTranslateTransform.Y = barY;
        }

        #endregion Scroll V
        #region Mouse Event
        Point lastMousePoint;
        bool isScrollDrag = false;

        private void pnlScroll_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing keeps move and up events coming while the pointer is outside the panel.
            pnlScroll.CaptureMouse();
            lastMousePoint = e.GetPosition(pnlScroll);
            isScrollDrag = true;
            e.Handled = true;
        }

        /// <summary>
        /// Starts a drag just as a press on the panel does, but leaves the event unhandled.
        /// </summary>
        private void controlDirectoryWatch_Leave(object sender, MouseEventArgs e)
        {
            pnlScroll.CaptureMouse();
            lastMousePoint = e.GetPosition(pnlScroll);
            isScrollDrag = true;
        }

        private void pnlScroll_MouseMove(object sender, MouseEventArgs e)
        {
            if (isScrollDrag)
            {
                Point movedPoint = e.GetPosition(pnlScroll);
                // Positive when the pointer moves down, so the content follows the pointer.
                double dif = movedPoint.Y - lastMousePoint.Y;

                ScrollY(dif);
                lastMousePoint = movedPoint;
                e.Handled = true;
            }
        }

        private void pnlScroll_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isScrollDrag)
            {
                // Releasing capture raises LostMouseCapture, which is where the drag flag is
                // cleared.
                pnlScroll.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        private void pnlScroll_LostMouseCapture(object sender, MouseEventArgs e)
        {
            // Also ends the drag when capture is lost for any other reason.
            isScrollDrag = false;
        }

        private void pnlScroll_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel delta is used directly as pixels, so one standard notch of 120 moves 120
            // units, with wheel-up scrolling toward the top.
            ScrollY(e.Delta);
        }

        #endregion Mouse Event
        #endregion Scroll

        #region Tap check
        /// <summary>
        /// Distance limit for a tap, in the control's coordinate units.
        /// </summary>
        const double tappedRange = 20;

        private bool IsTappedRange(Point touchDownPoint, Point nowPoint)
        {
            return IsTappedRange(touchDownPoint, nowPoint, tappedRange);
        }

        private bool IsTappedRange(Point touchDownPoint, Point nowPoint, double tappedRange)
        {
            // Exactly tappedRange away still counts as a tap; only a larger distance does not.
            if (CalculateHelper.CalculateDistance(touchDownPoint, nowPoint) > tappedRange)
            {
                return false;
            }

            return true;
        }
        #endregion Tap check

        #region Setting UI changed

        private void SettingStatus_LicenseChanged(object sender, EventArgs e)
        {
            // The license page data is refreshed first, then the event is raised with this control
            // as sender.
            SetLicense();
            OnLicenseChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the registered key for SettingUIStatus.LicenseProduct and fills the license page
        /// fields; if no key is found, every field is set to an empty string.
        /// </summary>
        private void SetLicense()
        {
            var info = new dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseKeyInfo();
            string key = "";
            string limit = "";
            string SessionMax = "";
            string edition = "";

            bool trialFlg = false;

            if (dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.GetLicneseKey(out info, SettingUIStatus.LicenseProduct) == true)
            {
                key = info.Key;
                // Keys with this prefix are shown with the unlimited-use text instead of a limit
                // date.
                if (key.Substring(0, 3) == "YZZ")
                {
                    trialFlg = true;
                }
                // Assumes a key of at least 25 characters, shown as five groups of five:
                // AAAAABBBBBCCCCCDDDDDEEEEE becomes "AAAAA - BBBBB - CCCCC - DDDDD - EEEEE".
                key = key.Substring(0, 5) + " - " + key.Substring(5, 5) + " - " + key.Substring(10, 5) + " - " + key.Substring(15, 5) + " - " + key.Substring(20, 5);

                limit = info.KeyLimit.ToString("yyyy /MM /dd");
                // Comparing yyyyMMdd as numbers compares whole days only, so the key still counts
                // as in date on its limit day.
                if (double.Parse(DateTime.Now.ToString("yyyyMMdd")) > double.Parse(info.KeyLimit.ToString("yyyyMMdd")))
                {
                    // The resource is used as a format string with the formatted date as its
                    // argument.
                    limit = string.Format(Application.Current.Resources["str_License_Limit_Over"] as String, limit);
                }

                SessionMax = info.KeySessionMax.ToString();

                // An edition value matching none of the three cases leaves the edition empty.
                switch (info.KeyEdition)
                {
                    case (int)dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.KeyEdition.Standard:
                        edition = Application.Current.Resources["str_License_Edition_Standard"] as String;
                        break;

                    case (int)dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.KeyEdition.Professional:
                        edition = Application.Current.Resources["str_License_Edition_Professional"] as String;
                        break;

                    case (int)dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.KeyEdition.ProfessionalOffice:
                        edition = Application.Current.Resources["str_License_Edition_ProOffice"] as String;
                        break;
                }
            }

            AdminLicenseViewModel.ProductKey = key;
            AdminLicenseViewModel.Edition = edition;
            if (trialFlg == true)
            {
                AdminLicenseViewModel.LimitDate = Application.Current.Resources["str_License_Unlimited_Use"] as String;
            }
            else
            {
                AdminLicenseViewModel.LimitDate = limit;
            }
            AdminLicenseViewModel.MaxSession = SessionMax;
        }

        private void SettingStatus_ActivationCheck(object sender, string e)
        {
            // Passed on with the original sender, unlike the license relay, which sends this
            // control.
            OnActivationCheck(sender, e);
        }

        public void ReceiveActivationCheck(bool result)
        {
            // Hands the owner's answer back to SettingUIStatus, closing the round trip started by
            // ActivationCheck.
            SettingUIStatus.OnReceiveActivationCheck(this, result);
        }

        #endregion Setting UI changed

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            //ソフトウェアキーボードの表示
            KeyboardHelper.ShowSoftwareKeyboard();
        }
    }
}
