/*
 * A window base that scales itself to the primary monitor and can be dragged from anywhere on its
 * surface. On load it puts a shared ScaleTransform on a child named ScalePanel and takes the
 * unscaled size from a child named ContentRoot, or from its own Width and Height. It then resizes
 * to that size times the scale and centers on the primary screen. With UseDragMove, a left-button
 * press records the cursor and window origin, moves follow the cursor offset, and releasing the
 * button ends the drag and mouse capture.
 */
using Dorlaren.xSyncUILib.Utility;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public class WindowBase : MessageHookWindow
    {
        protected const string SCALEPANEL_NAME = "ScalePanel";
        protected const string CONTENTROOT_NAME = "ContentRoot";

        /// <summary>
        /// UseScaling is read only in the Loaded handler, so it must be set before the window loads
        /// to have an effect.
        /// </summary>
        public bool UseScaling = true;
        protected ScaleTransform ScaleTransform = new ScaleTransform();
        public bool UseDragMove = false;
        /// <summary>
        /// isDrag tracks the mouse capture taken in OnMouseLeftButtonDown; isDragMove tracks the
        /// state of the DragMove helpers.
        /// </summary>
        bool isDrag;
        private Point startPoint = new Point(double.NaN, double.NaN);
        private Point startOffset = new Point(double.NaN, double.NaN);
        /// <summary>
        /// These start at 0, so on first load without ContentRoot the fallback to Width and Height
        /// applies.
        /// </summary>
        private double DefaultWidth;
        private double DefaultHeight;

        private bool isDragMove;

        public WindowBase()
        {
            // UpdateScale is virtual, so an override runs here before the derived constructor body
            // has run.
            UpdateScale();
            this.Loaded += WindowBase_Loaded;
        }

        void WindowBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (UseScaling)
            {
                FrameworkElement scalePanel = this.FindName(SCALEPANEL_NAME) as FrameworkElement;
                if (scalePanel != null)
                {
                    scalePanel.RenderTransform = this.ScaleTransform;
                }
                FrameworkElement contentRoot = this.FindName(CONTENTROOT_NAME) as FrameworkElement;
                if (contentRoot != null)
                {
                    // ContentRoot's ActualWidth and ActualHeight at Loaded are treated as the
                    // unscaled base size.
                    this.DefaultWidth = contentRoot.ActualWidth;
                    this.DefaultHeight = contentRoot.ActualHeight;
                }
                else
                {
                    if (double.IsNaN(this.DefaultWidth) || this.DefaultWidth == 0)
                    {
                        this.DefaultWidth = this.Width;
                    }
                    if (double.IsNaN(this.DefaultHeight) || this.DefaultHeight == 0)
                    {
                        this.DefaultHeight = this.Height;
                    }
                }
                UpdateScale();
                // Example: ContentRoot 800 by 600 at scale 1.25 gives a 1000 by 750 window.
                this.Width = (this.DefaultWidth * this.ScaleTransform.ScaleX);
                this.Height = (this.DefaultHeight * this.ScaleTransform.ScaleY);
            }
            // Centering happens even when scaling is off.
            this.SetLocationCenter();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A press during a running drag does nothing; capturing the mouse keeps moves coming
            // after the cursor leaves the window.
            if (this.isDrag == false && this.UseDragMove)
            {
                this.isDrag = true;
                this.DragMoveInit();
                this.DragMoveStart();

                this.CaptureMouse();
            }

            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.isDrag && this.UseDragMove)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMoveUpdate();
                }
                else
                {
                    // If the button was released without an up message reaching the window, the
                    // next move ends the drag.
                    this.DragMoveEnd();
                    this.ReleaseMouseCapture();
                    this.isDrag = false;
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (this.isDrag && this.UseDragMove)
            {
                this.DragMoveEnd();

                this.ReleaseMouseCapture();
                this.isDrag = false;
            }

            base.OnMouseLeftButtonUp(e);
        }

        protected virtual void UpdateScale()
        {
            double scale = MonitorHelper.Primary.GetAdjustmentScale();

            // A non-positive scale leaves the previous values in place, which are 1 for a new
            // ScaleTransform.
            if (scale <= 0)
                return;

            this.ScaleTransform.ScaleX = scale;
            this.ScaleTransform.ScaleY = scale;
        }

        private void SetLocationCenter()
        {
            // Uses the primary screen size in device-independent units: a 1920-wide screen and a
            // 1000-wide window give Left = 460.
            this.Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
            this.Top = (SystemParameters.PrimaryScreenHeight - this.Height) / 2;
        }

        /// <summary>
        /// 드래그 Move 준비함수. 루틴상 1번 호출
        /// </summary>
        protected bool DragMoveInit()
        {
            bool result = false;
            // Records the cursor and the window's top-left corner only while no drag is running,
            // so a second call mid-drag does not move the reference point.
            if (this.isDragMove == false)
            {
                this.startPoint = MonitorHelper.GetCursorPointForWpfWindow(this);
                this.startOffset = new Point(this.Left, this.Top);
            }
            return result;
        }

        /// <summary>
        /// 드래그 Move 시작함수. 루틴상 1번 호출
        /// </summary>
        protected bool DragMoveStart()
        {
            bool result = false;
            // Returns true only on the change from idle to dragging.
            if (this.isDragMove == false)
            {
                var currPoint = MonitorHelper.GetCursorPointForWpfWindow(this);
                this.isDragMove = true;
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 드래그 Move 업데이트함수. 마우스 Move 핸들 중에 마우스 키버튼 눌려있을 시에만 호출
        /// </summary>
        protected bool DragMoveUpdate()
        {
            bool result = false;
            if (this.isDragMove)
            {
                var currPoint = MonitorHelper.GetCursorPointForWpfWindow(this);

                // Example: the drag started with the cursor at (500, 300) and the window at (100,
                // 100); with the cursor now at (520, 310), the window moves to (120, 110).
                Left = this.startOffset.X + (currPoint.X - this.startPoint.X);
                Top = this.startOffset.Y + (currPoint.Y - this.startPoint.Y);

                result = true;
            }
            return result;
        }

        /// <summary>
        /// 드래그 Move 종료함수. 마우스 키버튼 뗀 경우 호출
        /// </summary>
        protected bool DragMoveEnd()
        {
            bool result = false;
            // Returns true only if a drag was running.
            if (this.isDragMove)
            {
                this.isDragMove = false;
                result = true;
            }
            return result;
        }
    }
}
