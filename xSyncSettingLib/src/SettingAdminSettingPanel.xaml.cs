/*
 * Hosts the administrator settings screen. It builds one of three section controls (network, data
 * save, update) into pnlSettingContent and hands each the view model the panel keeps for its whole
 * life, so switching sections rebuilds the control but keeps edited values. Content is scrolled by
 * hand: dragging on pnlScroll, the mouse wheel and the scrollBar control all move one
 * TranslateTransform, and ScrollY clamps the offset to the content's overflow. A separate
 * left-button tracker raises Leave once a press ends, leaves the panel or drifts beyond
 * tappedRange. The OK button checks the data-save folder order, may ask to rename data directories
 * through PleaseRenameDataDirectory, and then raises SettingChanged or rolls the data-save model
 * back.
 */
using Dorlaren.xSyncUILib;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// SettingAdminSettingPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingAdminSettingPanel : SettingPanelBase
    {
        /// <summary>
        /// Raised when settings should be applied: from the OK button, and at once whenever
        /// AdminUpdateViewModel reports a change.
        /// </summary>
        public event EventHandler SettingChanged;
        /// <summary>
        /// The null check means raising with no subscribers does nothing.
        /// </summary>
        protected void OnSettingChange()
        {
            if (SettingChanged != null)
            {
                SettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised from btnOk_Click after the user confirms a changed folder order. Handlers run
        /// synchronously, before btnOk_Click reads CanSave, so CanSave's value after they return
        /// decides whether saving goes on.
        /// </summary>
        public event EventHandler PleaseRenameDataDirectory;
        protected void OnRenameDirectory()
        {
            if(PleaseRenameDataDirectory != null)
            {
                PleaseRenameDataDirectory(this, EventArgs.Empty);
            }
        }
        #region ビューモデル
        /// <summary>
        /// ビューモデル
        /// </summary>
        public SettingAdminSettingPanelViewModel SettingAdminSettingPanelViewModel { get; set; }
        /// <summary>
        /// The section view models outlive the section controls: ShowMenu creates a new control
        /// each time but passes it the same model, so values edited in one section survive
        /// switching to another. Replacing a property later affects only controls built afterwards.
        /// </summary>
        public AdminNetworkViewModel AdminNetworkViewModel { get; set; }
        public AdminUpdateViewModel AdminUpdateViewModel { get; set; }
        public AdminDataSaveViewModel AdminDataSaveViewModel { get; set; }
        #endregion

        #region　スクロールバー
        /// <summary>
        /// Both transforms are replaced in InitializeScroll, which the constructor calls, so these
        /// first instances are never attached to anything.
        /// </summary>
        TranslateTransform scrollBarTranslateTransform = new TranslateTransform();
        TranslateTransform scrollContentTranslateTransform = new TranslateTransform();
        #endregion

        /// <summary>
        /// Its Completed event is subscribed in InitializeInertialManager.
        /// </summary>
        private InertialManager inertialManager = new InertialManager(0, 3);

        /// <summary>
        /// The section control currently shown. It is null until the first ShowMenu, and after a
        /// ShowMenu call whose enum value has no case.
        /// </summary>
        private SettingControlBase settingControlBase;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingAdminSettingPanel()
        {
            // InitializeComponent must come first because Initialize wires the named XAML elements
            // pnlSettingContent and scrollBar.
            InitializeComponent();
            Initialize();

            // ビューモデルを初期化
            this.SettingAdminSettingPanelViewModel = new SettingAdminSettingPanelViewModel();
            // The panel's DataContext is only the panel-level model; section controls get their
            // own models through SetViewModel.
            this.DataContext = SettingAdminSettingPanelViewModel;

            this.AdminNetworkViewModel = new AdminNetworkViewModel();
            this.AdminDataSaveViewModel = new AdminDataSaveViewModel();
            this.AdminUpdateViewModel = new AdminUpdateViewModel();
            // Only the update model is forwarded immediately; network and data-save edits reach
            // listeners through the OK button.
            this.AdminUpdateViewModel.SettingChanged += AdminUpdateViewModel_SettingChanged;

            this.Loaded += new RoutedEventHandler(SettingAdminSettingPanel_Loaded);
            this.Unloaded += new RoutedEventHandler(SettingAdminSettingPanel_Unloaded);

            // These four handlers track one left-button press over the whole panel for the Leave
            // event, and each marks its event handled so parent elements don't receive it.
            this.MouseLeftButtonDown += SettingAdminSettingPanel_MouseLeftButtonDown;
            this.MouseLeftButtonUp += SettingAdminSettingPanel_MouseLeftButtonUp;
            this.MouseMove += SettingAdminSettingPanel_MouseMove;
            this.MouseLeave += SettingAdminSettingPanel_MouseLeave;

            // Runs last because it needs the view models created above and the scroll wiring from
            // Initialize; the network section is the starting page.
            ShowMenu(AdminViewEnum.Network);
        }

        /// <summary>
        /// 更新設定変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdminUpdateViewModel_SettingChanged(object sender, EventArgs e)
        {
            // Forwards with no checks, so listeners hear about update-section changes without the
            // OK button being pressed.
            OnSettingChange();
        }

        /// <summary>
        /// ロード完了した時行う処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SettingAdminSettingPanel_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// ページ遷移完了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SettingAdminSettingPanel_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Raised at most once per press: when it ends by button release, by the pointer leaving
        /// the panel, or by moving beyond tappedRange. isTouchDown is cleared before raising, so
        /// the same press can't raise it twice.
        /// </summary>
        public event EventHandler Leave;
        protected void OnLeave()
        {
            if (Leave != null)
            {
                Leave(this, EventArgs.Empty);
            }
        }

        void SettingAdminSettingPanel_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving with no tracked press only marks the event handled.
            if (isTouchDown == true)
            {
                isTouchDown = false;
                OnLeave();
            }
            e.Handled = true;
        }

        void SettingAdminSettingPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTouchDown == true)
            {
                isTouchDown = false;
                OnLeave();
            }
            e.Handled = true;
        }

        /// <summary>
        /// マウス座標取得イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SettingAdminSettingPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (isTouchDown == true)
            {
                // Each move is compared with the fixed start point, not the previous position, so
                // slow drifting still ends the press once the total distance passes tappedRange.
                Point nowPoint = e.GetPosition(this);
                if (!IsTappedRange(downPoint, nowPoint))
                {
                    isTouchDown = false;
                    OnLeave();
                }
            }
            e.Handled = true;
        }


        /// <summary>
        /// マウス座標取得イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SettingAdminSettingPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A second down while a press is already tracked keeps the original start point.
            if (isTouchDown == false)
            {
                //※GetPosition(IInputElement)は(だいたんにも)パフォーマンスの影響が大きい。
                //操作遅延を改善するにはマウスイベントで座標を取らないようにするべき。
                downPoint = e.GetPosition(this);
                isTouchDown = true;
            }
            e.Handled = true;
        }



        /// <summary>
        /// Start of the tracked press in this panel's coordinates; meaningful only while
        /// isTouchDown is true.
        /// </summary>
        private Point downPoint;
        private bool isTouchDown;

        /// <summary>
        /// Movement tolerance, in device-independent units, within which a press still counts as a
        /// tap.
        /// </summary>
        private const double tappedRange = 20;      // dp

        /// <summary>
        /// タップ判定
        /// </summary>
        /// <param name="touchDownPoint"></param>
        /// <param name="nowPoint"></param>
        /// <returns></returns>
        private bool IsTappedRange(Point touchDownPoint, Point nowPoint)
        {
            return IsTappedRange(touchDownPoint, nowPoint, tappedRange);
        }


        /// <summary>
        /// タップ判定
        /// </summary>
        /// <param name="touchDownPoint"></param>
        /// <param name="nowPoint"></param>
        /// <param name="tappedRange"></param>
        /// <returns></returns>
        private bool IsTappedRange(Point touchDownPoint, Point nowPoint, double tappedRange)
        {
            // The comparison is strictly greater, so a distance of exactly tappedRange still
            // counts as within the tap.
            if (CalculateHelper.CalculateDistance(touchDownPoint, nowPoint) > tappedRange)
            {
                // タップでないので終了
                return false;
            }
            return true;
        }


        protected void InitializeScroll()
        {
            scrollBarTranslateTransform = new TranslateTransform();
            scrollContentTranslateTransform = new TranslateTransform();

            // Attaching the content transform as a RenderTransform makes every later change to its
            // Y shift the drawn content without triggering a new layout.
            pnlSettingContent.RenderTransform = scrollContentTranslateTransform;

            // The scroll bar reports its offset as a positive distance. The handler negates it
            // because showing content further down means shifting it up.
            scrollBar.ScrollChanged += ScrollBar_ScrollChanged;
        }

        private void ScrollBar_ScrollChanged(object sender, double e)
        {
            scrollContentTranslateTransform.Y = -e;
        }

        /// <summary>
        /// スクロールを原点に戻す
        /// </summary>
        protected void ScrollTop()
        {
            // Resets content and bar together so they never disagree; ShowMenu calls this after
            // swapping sections.
            scrollContentTranslateTransform.Y = 0;
            scrollBar.SetScroll(0);
        }

        /// <summary>
        /// Yスクロール
        /// </summary>
        /// <param name="moveY"></param>
        protected void ScrollY(double moveY)
        {
            // Example: a 400-high viewport over 1000-high content gives scrollMax 600.
            double scrollHeight = pnlScroll.ActualHeight;
            double absoluteContentHeight = pnlSettingContent.ActualHeight;

            double scroll = 0;                                                                  //スクロール距離
            double scrollMax = absoluteContentHeight - scrollHeight;                            //スクロール余白
            // When the content fits, nothing moves and any existing offset is left as it is.
            if (scrollMax <= 0)                                     //スクロール必要が無い
            {
                return;
            }


            //現在のスクロール位置を足して制限を超えていないなら動かす
            moveY += scrollBar.GetScroll();
            if(moveY < scroll)
            {
                moveY = scroll;
            }
            else if(moveY > scrollMax)
            {
                moveY = scrollMax;
            }

            // The bar and the content transform are set to the same clamped value, which keeps
            // them in step.
            scrollBar.SetScroll(moveY);
            scrollContentTranslateTransform.Y = -moveY;
        }

        /// <summary>
        /// スクロールバーを描画
        /// </summary>
        protected void DrawScroll()
        {
            double scrollHeight = pnlScroll.ActualHeight;
            double absoluteContentHeight = pnlSettingContent.ActualHeight;
            // Example: viewport 400, content 1000 gives a bar length of 400/1000*400 = 160, so the
            // bar has 240 of travel. A content Y of -300 over a scrollable 600 then places the bar
            // 300/600*240 = 120 down.
            if (scrollHeight <= absoluteContentHeight)
            {
                double ableScrollDistance = absoluteContentHeight - scrollHeight;
                //スクロールバーの長さ
                double drawScrollbarSize = scrollHeight / absoluteContentHeight * scrollHeight;

                //Yも決めておく
                double scrollbarTranslateLengthY = -(scrollContentTranslateTransform.Y / ableScrollDistance * (scrollHeight - drawScrollbarSize));
                scrollBarTranslateTransform.Y = scrollbarTranslateLengthY;
            }
        }

        /// <summary>
        /// Set by pnlScroll_MouseDown and controlDirectoryWatch_Leave; cleared only in
        /// pnlScroll_LostMouseCapture.
        /// </summary>
        bool isScrollDrag = false;              //スクロールのドラッグを開始しているかどうか

        /// <summary>
        /// Last pointer position in pnlScroll coordinates. Each move scrolls by the difference from
        /// it and then replaces it, so scrolling follows incremental movement.
        /// </summary>
        private Point lastMousePoint;

        /// <summary>
        /// スクロールのドラッグを開始する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlDirectoryWatch_Leave(object sender, MouseEventArgs e)
        {
            // Capture keeps MouseMove and MouseUp coming to pnlScroll even when the pointer leaves
            // it during the drag.
            pnlScroll.CaptureMouse();

            lastMousePoint = e.GetPosition(pnlScroll);
            isScrollDrag = true;
        }
         
        /// <summary>
        /// スクロールマウスダウン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pnlScroll_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Moving focus to Base first takes keyboard focus away from any field being edited
            // before the drag starts.
            Base.Focus();
            pnlScroll.CaptureMouse();

            lastMousePoint = e.GetPosition(pnlScroll);
            isScrollDrag = true;
            e.Handled = true;
        }

        /// <summary>
        /// スクロールマウスムーブ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pnlScroll_MouseMove(object sender, MouseEventArgs e)
        {
            if (isScrollDrag == true)
            {
                Point mousePoint = e.GetPosition(pnlScroll);
                // Previous minus current: dragging upward gives a positive step, which moves
                // content up. Example: last Y 200, now 180 gives a step of 20.
                double moveY = lastMousePoint.Y - mousePoint.Y;

                ScrollY(moveY);
                lastMousePoint = mousePoint;
                e.Handled = true;
            }

        }

        /// <summary>
        /// スクロールマウスアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pnlScroll_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isScrollDrag == true)
            {
                // Releasing capture raises LostMouseCapture, which clears isScrollDrag. A capture
                // lost for any other reason ends the drag the same way.
                pnlScroll.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// lostマウスキャプチャ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pnlScroll_LostMouseCapture(object sender, MouseEventArgs e)
        {
            isScrollDrag = false;
        }

        /// <summary>
        /// マウスホイール
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pnlScroll_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel's Delta is positive when rolled away from the user (usually 120 per
            // notch). Negating it makes that roll scroll toward the top by 120 units.
            ScrollY(-e.Delta);
        }


        /// <summary>
        /// ベースエリアマウスダウン　マウスダウンしてフォーカスを移動させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Base_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the empty area moves keyboard focus to Base.
            Base.Focus();
        }

        public void Initialize()
        {
            // Called from the constructor after InitializeComponent, because InitializeScroll
            // touches named XAML elements.
            InitializeInertialManager();
            InitializeScroll();
        }

        /// <summary>
        /// 慣性移動の初期化
        /// </summary>
        protected void InitializeInertialManager()
        {
            inertialManager.Completed += inertialManager_Completed;
        }

        private void inertialManager_Completed(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// メニュー表示
        /// </summary>
        /// <param name="viewEnum"></param>
        protected void ShowMenu(AdminViewEnum viewEnum)
        {
            //表示用コントロールをクリアして作り直す
            if (this.settingControlBase != null)
            {
                // The first call skips the clearing because nothing is shown yet; afterwards the
                // old control is removed before its replacement is built.
                pnlSettingContent.Children.Clear();
                this.settingControlBase = null;
            }

            // An enum value without a case leaves settingControlBase null. The area stays empty
            // and ContentBottomArea keeps its previous visibility, but the scroll reset and the
            // CategoryType update still run.
            switch (viewEnum)
            {
                //ネットワーク
                case AdminViewEnum.Network:
                    {
                        var control = new AdminNetworkControl();
                        control.SetViewModel(this.AdminNetworkViewModel);
                        this.settingControlBase = control;
                        ContentBottomArea.Visibility = Visibility.Visible;
                        break;
                    }

                case AdminViewEnum.DataSave:
                    {
                        var control = new AdminDataSaveControl();
                        control.SetViewModel(this.AdminDataSaveViewModel);
                        this.settingControlBase = control;
                        ContentBottomArea.Visibility = Visibility.Visible;
                        break;
                    }

                case AdminViewEnum.Update:
                    {
                        var control = new AdminUpdateControl();
                        control.SetViewModel(this.AdminUpdateViewModel);
                        this.settingControlBase = control;
                        // The update section collapses ContentBottomArea; the network and
                        // data-save sections show it.
                        ContentBottomArea.Visibility = Visibility.Collapsed;
                        break;
                    }
            }

            //位置のリセット
            if (this.settingControlBase != null)
            {
                // The scroll area size is set in Loaded because ActualHeight is only known after
                // layout. Each new control gets its own handler, and the old control is detached
                // by Clear.
                this.settingControlBase.Loaded += (s,e) =>
                {
                    //スクロール初期化
                    double scrollHeight = pnlScroll.ActualHeight;
                    double absoluteContentHeight = pnlSettingContent.ActualHeight;
                    scrollBar.SetScrollAreaSize(absoluteContentHeight, scrollHeight);
                };

                pnlSettingContent.Children.Add(this.settingControlBase);
                // Copies the section control's Height onto the host panel, giving it a fixed
                // height for ScrollY and DrawScroll to measure against.
                pnlSettingContent.Height = this.settingControlBase.Height;
            }

            //位置リセット
            ScrollTop();

            // 表示Categoryを変更する
            this.SettingAdminSettingPanelViewModel.CategoryType = viewEnum;
        }

        /// <summary>
        /// ネットワークメニューへ移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sleNetwork_Click(object sender, RoutedEventArgs e)
        {
            // Each menu button rebuilds its section through ShowMenu, even when that section is
            // already shown.
            ShowMenu(AdminViewEnum.Network);
        }

        /// <summary>
        /// データ保存メニューへ移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sleDataSave_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(AdminViewEnum.DataSave);
        }


        /// <summary>
        /// 更新メニューへ移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sleUpdate_Click(object sender, RoutedEventArgs e)
        {
            ShowMenu(AdminViewEnum.Update);
        }

        /// <summary>
        /// 決定ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Flow: an empty folder order stops with an error. A changed order asks Yes/No, then
            // raises the rename event and saves only if CanSave is set. An unchanged order saves
            // directly. Only successful paths reach the completion dialog.
            string dialogTitle;
            string message;

            //フォルダ名作成先のヌルチェック
            if(this.AdminDataSaveViewModel.OrderListNullCheck() == false)
            {
                //フォルダ名作成先が空である。
                dialogTitle = Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Title"] as string;

                // An empty destination stops here: an error dialog, then ShowMenu rebuilds the
                // data-save section (switching to it from any other section), and no
                // SettingChanged is raised.
                message = Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_WatchOut"] as string;
                CustomCommonDialog.ShowDialog(Window.GetWindow(this)
                    , dialogTitle
                    , message
                    , CustomCommonDialog.DIALOG_BUTTON.Ok
                    , CustomCommonDialog.DIALOG_ICON.Error);

                //表示し直す
                ShowMenu(AdminViewEnum.DataSave);

                return;
            }

            //フォルダ名作成元が変更されているか
            if (this.AdminDataSaveViewModel.IsChangeOrderList())
            {
                string title = Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Title"] as string;
                string caution = Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_Caution"] as string;
                string ask = Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_AskChange"] as string;
                // The caution text and the question are shown together in one message, on two
                // lines.
                message = caution + "\n" + ask;
                CustomCommonDialog.DIALOG_RESULT result = CustomCommonDialog.ShowDialog(Window.GetWindow(this)
                    , title
                    , message
                    , CustomCommonDialog.DIALOG_BUTTON.YesNo
                    , CustomCommonDialog.DIALOG_ICON.Warning);
                //はい
                if(result == CustomCommonDialog.DIALOG_RESULT.Yes)
                {
                    // Rename handlers run synchronously here, so CanSave below reflects whatever
                    // they left.
                    OnRenameDirectory();

                    if (this.SettingAdminSettingPanelViewModel.CanSave)
                    {
                        // CanSave is cleared before SettingChanged is raised, so a later save
                        // through this path needs it set again.
                        this.SettingAdminSettingPanelViewModel.CanSave = false;
                        OnSettingChange();
                    }
                    //できなかった
                    else
                    {
                        //表示に使っているデータを更新後のデータに書き換えたときに
                        //フォルダ名は書き換えに失敗した場合
                        //更新に失敗したので、元に戻す処理を行う。
                        this.AdminDataSaveViewModel.RollBack();

                        // Failure path: the data-save model has already been rolled back, an error
                        // is shown, and the method returns without SettingChanged or the
                        // completion dialog.
                        caution = Application.Current.Resources["str_AdminDialog_DataSave_DirectoryOrder_CannotRename"] as string;
                        CustomCommonDialog.ShowDialog(Window.GetWindow(this)
                       , title
                       , caution
                       , CustomCommonDialog.DIALOG_BUTTON.Ok
                       , CustomCommonDialog.DIALOG_ICON.Error);

                        return;
                    }
                }
                //いいえ
                else
                {
                    // Answering No leaves the edits in place, saves nothing and shows no
                    // completion dialog.
                    return;
                }
            }
            //要求肢を変えていない時はだだ保存するだけ
            else
            {
                // With the order unchanged, SettingChanged is raised without consulting CanSave.
                OnSettingChange();
            }

                        
            // Reached after a Yes answer with CanSave set, or after a save with an unchanged
            // order.
            dialogTitle = Application.Current.Resources["str_AdminDialog_Common_Title"] as string;

            message = Application.Current.Resources["str_AdminDialog_Done"] as string;
            CustomCommonDialog.ShowDialog(Window.GetWindow(this)
                , dialogTitle
                , message
                , CustomCommonDialog.DIALOG_BUTTON.Ok
                , CustomCommonDialog.DIALOG_ICON.Information);
        }

        /// <summary>
        /// キーボード起動ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // Opens the on-screen keyboard through KeyboardHelper, for input without a physical
            // keyboard.
            KeyboardHelper.ShowSoftwareKeyboard();
        }
    }
}
