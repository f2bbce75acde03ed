/*
 * Base for borderless dialogs that scale their content to the primary monitor, size themselves to
 * a wrapper element, place themselves at a preset screen position and can be dragged by the user.
 * OnInitialized subscribes input handlers and Loaded. Base_Loaded measures the wrapper, sets Width
 * and windowHeight with Height 0, then calls SetLocation and ShowProc, which either animates the
 * height or sets it directly. For dragging, a down handler caches the start point and its offset
 * from the window corner. Move handlers begin a drag once the pointer passes a threshold and then
 * move Left and Top, and up, leave and closing end it. isMouseDown and isTouchDown keep mouse and
 * touch drags apart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Dorlaren.xSyncUILib.Animation;
using Dorlaren.xSyncUILib.Utility;

using System.Collections.Generic;
using System.Linq;

using ScrollBar = Dorlaren.xSyncUILib.UI.CustomScrollBar;
using WPFHelper = QualaTo.xSyncClassroom.Common.Utility.WPFHelper;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// Subclasses must set canMove before Loaded fires, and Location after base.OnInitialized,
    /// which resets it to Center.
    /// </summary>
    public class DialogWindowBase : MessageHookWindow
    {
        #region enum
        /// <summary>
        /// Read by SetLocation; LocationMargin applies only to the two bottom positions.
        /// </summary>
        protected enum WindowPos
        {
            Center,//中心
            BottomRight,//画面右下
            BottomCenter,//画面下部中央
        }

        #endregion

        #region Member

        /// <summary>
        /// adjust scale.用于高分屏适应。
        /// </summary>
        protected ScaleTransform ContentRootScale = new ScaleTransform();

        protected const string NAME_CONTENTROOT = "ContentRoot";
        /// <summary>
        /// Both names are resolved with FindName; if an element is missing, the related scaling or
        /// sizing step is skipped.
        /// </summary>
        protected const string NAME_WRAPPER = "wrapper";

        /// <summary>
        /// ウィンドウの高さ（アニメーション用）
        /// </summary>
        protected double windowHeight = 0.0;

        /// <summary>
        /// 破棄中はtrue
        /// </summary>
        protected bool isHide = false;

        /// <summary>
        /// ダイアログ移動許可
        /// </summary>
        protected bool canMove = true;

        #endregion

        #region Properties

        /// <summary>
        /// Static, so it applies to every dialog derived from this class.
        /// </summary>
        public static bool IsUseAnimation
        {
            get;
            set;
        }

        protected WindowPos Location { get; set; }

        /// <summary>
        /// Only Right and Bottom are used by SetLocation.
        /// </summary>
        protected Thickness LocationMargin { get; set; }

        #endregion

        #region Constructor

        public DialogWindowBase()
        {
            // Borderless: Base_Loaded sizes the window to its content, so a frame would cut off the bottom row.
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
        }

        #endregion

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Location is forced to Center here, so a subclass choosing another position must set
            // it after calling base.OnInitialized.
            this.isHide = false;
            this.Location = WindowPos.Center;

            // The scale is set early so ScaleX is valid before the first layout.
            UpdateScale();

            // windowの移動用
            this.PreviewMouseLeftButtonDown += Base_PreviewMouseLeftButtonDown;

            this.PreviewTouchDown += Base_PreviewTouchDown;

            this.PreviewMouseMove += Base_PreviewMouseMove;

            this.TouchMove += Base_TouchMove;

            this.PreviewMouseLeftButtonUp += DialogWindowBase_PreviewMouseLeftButtonUp;

            this.PreviewTouchUp += DialogWindowBase_PreviewTouchUp;

            this.TouchLeave += DialogWindowBase_TouchLeave;
            this.MouseLeave += DialogWindowBase_MouseLeave;


            this.Loaded += Base_Loaded;

            //
            // 高DPI対応
            //
            var frameworkElement = FindName(NAME_CONTENTROOT) as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.RenderTransform = ContentRootScale;
            }
        }

        private void Base_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.canMove)
            {
                // All eight drag handlers are removed, so with canMove false no input starts a
                // drag.
                this.PreviewMouseLeftButtonDown -= Base_PreviewMouseLeftButtonDown;
                this.PreviewTouchDown -= Base_PreviewTouchDown;
                this.PreviewMouseMove -= Base_PreviewMouseMove;
                this.TouchMove -= Base_TouchMove;
                this.PreviewMouseLeftButtonUp -= DialogWindowBase_PreviewMouseLeftButtonUp;
                this.PreviewTouchUp -= DialogWindowBase_PreviewTouchUp;
                this.TouchLeave -= DialogWindowBase_TouchLeave;
                this.MouseLeave -= DialogWindowBase_MouseLeave;
            }

            var wrapper = FindName(NAME_WRAPPER) as FrameworkElement;

            if (wrapper != null)
            {
                // UpdateLayout forces a measure so ActualWidth and ActualHeight are valid before
                // they are read.
                wrapper.UpdateLayout();
                UpdateScale();
                double scale = this.ContentRootScale.ScaleX;

                this.Height = 0.0; // Windowの表示高さは展開アニメーションで制御する

                // For example, a 400x300 wrapper at scale 1.5 gives Width 600 and windowHeight
                // 450.
                this.windowHeight = wrapper.ActualHeight * scale;
                this.Width = wrapper.ActualWidth * scale;

                // Only Width follows later wrapper size changes; windowHeight and Height keep
                // their loaded values.
                wrapper.SizeChanged += Wrapper_SizeChanged;
            }

            //位置設定
            SetLocation();

            ShowProc();
        }

        private void Wrapper_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var wrapper = FindName(NAME_WRAPPER) as FrameworkElement;
            if (wrapper != null)
            {
                double scale = this.ContentRootScale.ScaleX;
                this.Width = wrapper.ActualWidth * scale;
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Drag and button state are cleared so no handler keeps moving a closing window.
            DragMoveEnd();
            isMouseDown = false;
            isTouchDown = false;
            base.OnClosing(e);
        }

        /// <summary>
        /// 倍率を更新
        /// </summary>
        protected virtual void UpdateScale()
        {
            // A non-positive factor is ignored, keeping the previous scale (1 for a fresh
            // ScaleTransform).
            double adjustmentScale = MonitorHelper.Primary.GetAdjustmentScale();
            if (adjustmentScale <= 0)
            {
                return;
            }
            this.ContentRootScale.ScaleX = adjustmentScale;
            this.ContentRootScale.ScaleY = adjustmentScale;
        }

        /// <summary>
        /// 表示位置の設定
        /// </summary>
        protected virtual void SetLocation()
        {
            switch (Location)
            {
                case WindowPos.Center:
                    // On a 1920x1080 screen, Width 600 and windowHeight 450 give Left 660 and Top
                    // 315.
                    Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
                    Top = (SystemParameters.PrimaryScreenHeight - this.windowHeight) / 2;
                    break;
                case WindowPos.BottomRight:
                    // With margin Right 20 and Bottom 40, the same window goes to Left 1300 and
                    // Top 590.
                    Left = SystemParameters.PrimaryScreenWidth - this.Width - LocationMargin.Right;
                    Top = SystemParameters.PrimaryScreenHeight - this.windowHeight - LocationMargin.Bottom;
                    break;
                case WindowPos.BottomCenter:
                    Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
                    Top = SystemParameters.PrimaryScreenHeight - this.windowHeight - LocationMargin.Bottom;
                    break;
            }
        }

        /// <summary>
        /// 表示できたときに実行される。
        /// </summary>
        protected void ShowProc()
        {
            // Without animation the window shows at full height at once, and OnShowCompleted is
            // not called on this path.
            if (IsUseAnimation)
            {
                ShowAnimation();
            }
            else
            {
                this.Opacity = 1;
                this.Height = this.windowHeight;
            }
        }

        /// <summary>
        /// 閉じる前に実行される。
        /// </summary>
        protected void HideProc()
        {
            if (this.isHide)
            {
                return;
            }

            this.isHide = true;

            // Input is disabled so clicks during closing reach nothing.
            this.IsHitTestVisible = false;
            DragMoveEnd();

            // Setting DialogResult on a modal window already closes it, so Close is called only
            // when no result was set.
            if (!DialogResult.HasValue)
            {
                base.Close();
            }
        }

        #region Animation

        private void ShowAnimation()
        {
            // Without an element named Base, the final state is applied at once and
            // OnShowCompleted still runs.
            var windowBase = this.FindName("Base") as FrameworkElement;
            if (windowBase == null)
            {
                this.Height = this.windowHeight;
                this.IsHitTestVisible = true;
                OnShowCompleted();
                return;
            }

            // アニメーション完了まで入力は受け付けない
            this.IsHitTestVisible = false;

            Storyboard sb = CommonDialogAnimation.GetShowDialogHeightAnimation(windowHeight);
            // FillBehavior.Stop drops the animated value when the storyboard ends, so Completed
            // writes windowHeight to keep the window from collapsing back to 0.
            sb.FillBehavior = FillBehavior.Stop;
            sb.Completed += (object s, EventArgs e) =>
            {
                this.Height = windowHeight;
                this.IsHitTestVisible = true;
                OnShowCompleted();
            };

            // The storyboard from GetShowDialogHeightAnimation is started with this window as its
            // target scope.
            sb.Begin(this);
        }

        /// <summary>
        /// Runs only after ShowAnimation has set the final height and re-enabled hit testing.
        /// </summary>
        protected virtual void OnShowCompleted()
        {

        }

        #endregion

        #region DragMove

        /// <summary>
        /// Both stay NaN until the first DragMoveInit.
        /// </summary>
        private Point startDownPoint = new Point(double.NaN, double.NaN);
        private Point startDownOffset = new Point(double.NaN, double.NaN);

        /// <summary>
        /// Elements are matched against the event Source by reference, not against their children.
        /// </summary>
        private List<UIElement> ExclusionControlDragList = new List<UIElement>();


        /// <summary>
        /// ドラッグ不許可の要素を追加する。
        /// </summary>
        protected void AddExclusionControlDrag(UIElement uielement)
        {
            ExclusionControlDragList.Add(uielement);
        }

        /// <summary>
        /// ドラッグ禁止コントロールかどうか
        /// </summary>
        private bool IsNoDragControl(object source, object originalSource)
        {
            // キャレット位置がずれるので。
            if (source is TextBox)
            {
                return true;
            }

            // ドラッグ不許可リストに登録されている。
            if (ExclusionControlDragList.Contains(source))
            {
                return true;
            }

            if (source is PasswordBox)
            {
                return true;
            }

            if (source is ScrollBar)
            {
                return true;
            }

            // The match uses a type name string because TextBoxView cannot be tested with is from
            // here.
            if (originalSource?.GetType().Name == "TextBoxView")
            {
                return true;
            }

            // Buttons inside a ComboBoxItem are excluded so choosing an item does not start a
            // drag.
            if (source is ButtonBase)
            {
                if (WPFHelper.FindVisualParent<ComboBoxItem>(originalSource as DependencyObject) != null)
                {
                    return true;
                }
            }

            var scrollViewer = source as ScrollViewer;
            if (scrollViewer == null)
            {
                scrollViewer = WPFHelper.FindVisualParent<ScrollViewer>(source as DependencyObject);
            }
            // Any scroll viewer showing a scrollbar blocks dragging, so scrolling its content
            // works.
            if (scrollViewer != null)
            {
                if (scrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible
                    || scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    return true;
                }
            }

            if (source is ComboBox)
            {
                if (WPFHelper.FindVisualParent<ComboBoxItem>(originalSource as DependencyObject) != null)
                {
                    return true;
                }

                // A ComboBox source whose original source is not under any ComboBox is also
                // excluded.
                if (WPFHelper.FindVisualParent<ComboBox>(originalSource as DependencyObject) == null)
                {
                    return true;
                }
            }

            return false;
        }

        private void Base_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsNoDragControl(e.Source, e.OriginalSource))
            {
                return;
            }

            // Mouse down is ignored while a touch is down, so mouse events raised by the touch do
            // not start a second drag.
            if (isTouchDown)
            {
                return;
            }

            Point pos = MonitorHelper.GetCursorPointForWpfWindow(this);
            isMouseDown = true;
            DragMoveInit(pos);
        }

        private void Base_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            if (IsNoDragControl(e.Source, e.OriginalSource))
            {
                return;
            }

            // A new touch ends any drag in progress and restarts the anchor from this finger.
            DragMoveEnd();
            Point downpos = MonitorHelper.PointFromWin32(this.PointToScreen(e.TouchDevice.GetTouchPoint(this).Position));
            isTouchDown = true;
            DragMoveInit(downpos);
        }

        private bool isDragMove = false;
        private bool isMouseDown = false;
        private bool isTouchDown = false;

        private void Base_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMoveDrag(e, false);
        }

        private void DialogWindowBase_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving clears the mouse state even without a drag, so a later move cannot start
            // one.
            isMouseDown = false;
            ReleaseMouseCapture();
            if (this.isDragMove)
            {
                DragMoveEnd();
            }
        }

        private void Base_TouchMove(object sender, TouchEventArgs e)
        {
            OnTouchMoveDrag(e, false);
        }

        private void DialogWindowBase_TouchLeave(object sender, TouchEventArgs e)
        {
            // forcedDrag skips the distance threshold, so a finger leaving the window starts or
            // continues a drag and the window keeps following it.
            if (!isTouchDown)
            {
                return;
            }
            OnTouchMoveDrag(e, true);
        }

        private void OnMouseMoveDrag(MouseEventArgs e, bool forcedDrag)
        {
            // ドラッグ中にMouseに値が入るので、そのケアをしておく。
            if (!isMouseDown)
            {
                return;
            }

            Point pos = MonitorHelper.GetCursorPointForWpfWindow(this);

            // 起動距離を満たしてない場合はドラッグしない。
            if (!this.isDragMove)
            {
                // The mouse threshold is 4, smaller than the 10 used for touch.
                DragMoveStart(pos, 4.0, forcedDrag);
            }

            if (this.isDragMove)
            {
                DragMoveUpdate(pos);
                // Capture keeps moves arriving when the pointer gets ahead of the window.
                if (!IsMouseCaptured)
                {
                    CaptureMouse();
                }
                e.Handled = true;
            }
        }

        private void OnTouchMoveDrag(TouchEventArgs e, bool forcedDrag)
        {
            if (!isTouchDown)
            {
                return;
            }

            // Before a drag the touch point is used; once dragging, the cursor position from
            // MonitorHelper is used.
            Point pos = MonitorHelper.GetCursorPointForWpfWindow(this);
            if (!isDragMove)
            {
                pos = MonitorHelper.PointFromWin32(this.PointToScreen(e.TouchDevice.GetTouchPoint(this).Position));
            }

            // ドラッグ開始距離を満たした
            if (!this.isDragMove && DragMoveStart(pos, 10.0, forcedDrag))
            {
                // Touch captures held by child controls are dropped when the drag starts; the
                // window then captures the finger below.
                ReleaseAllTouchCaptures();
            }

            if (this.isDragMove)
            {
                DragMoveUpdate(pos);
                if (!AreAnyTouchesCaptured)
                {
                    CaptureTouch(e.TouchDevice);
                }
                e.Handled = true;
            }
        }

        private void DialogWindowBase_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ドラッグ中にMouseに値が入るので、そのケアをしておく。
            if (!isMouseDown)
            {
                return;
            }
            // Only a release after a mouse down handled by this class is processed here.
            isMouseDown = false;

            ReleaseMouseCapture();

            if (isDragMove)
            {
                DragMoveEnd();
                e.Handled = true;
            }
        }

        private void DialogWindowBase_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            if (!isTouchDown)
            {
                return;
            }
            isTouchDown = false;
            this.ReleaseTouchCapture(e.TouchDevice);

            if (isDragMove)
            {
                DragMoveEnd();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 移動の準備をする
        /// </summary>
        private bool DragMoveInit(Point screenPoint)
        {
            bool ret = false;

            // ドラッグ中は入力不可
            if (this.isDragMove)
            {
                // A down during a drag is ignored so the cached offset cannot change mid-drag; the
                // method always returns false.
                return ret;
            }

            // ドラッグ開始点をキャッシュ
            startDownPoint = screenPoint;

            // 画面左上からのドラッグ開始点までのオフセットをキャッシュ
            startDownOffset = new Point(screenPoint.X - base.Left, screenPoint.Y - base.Top);
            return ret;
        }

        private bool DragMoveStart(Point screenPoint, double dragLength, bool forcedDrag)
        {
            bool ret = false;
            if (!this.isDragMove)
            {
                // forcedDrag bypasses the distance check; otherwise the pointer must be at least
                // dragLength from startDownPoint.
                if (!forcedDrag && CalculateHelper.CalculateDistance(screenPoint, startDownPoint) < dragLength)
                {
                    return ret;
                }
                this.isDragMove = true;
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 移動プロセス
        /// マウスが動いたときに動かす
        /// </summary>
        private bool DragMoveUpdate(Point screenPoint)
        {
            bool ret = false;
            if (this.isDragMove)
            {
                // offset部を考慮して移動する。
                base.Left = screenPoint.X - startDownOffset.X;
                // The window moves so the cached offset stays under the pointer.
                base.Top = screenPoint.Y - startDownOffset.Y;
                ret = true;
            }
            return ret;
        }

        private bool DragMoveEnd()
        {
            bool ret = false;
            // ドラッグしてないのならば、状態変更しない。
            if (this.isDragMove)
            {
                // Returns true only when a drag was actually stopped; calls with no drag active
                // change nothing.
                this.isDragMove = false;
                ret = true;
            }
            return ret;
        }

        #endregion

    }
}
