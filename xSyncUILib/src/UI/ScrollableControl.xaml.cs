/*
 * Scrolls a vertical stack of items by moving ItemArea with a TranslateTransform and keeping a
 * scroll bar in step. A left-button drag on pnlScroll scrolls by each move's delta. On release,
 * the last move's delta becomes a velocity handed to InertialManager, and every rendered frame
 * applies the manager's velocity through ScrollY. ScrollY clamps the offset to between 0 and
 * content height minus viewport height, and stops inertia when it hits either end. The scroll
 * bar's own ScrollChanged moves the content directly, and layout size changes push heights into
 * the scroll bar after layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// ScrollableControl.xaml の相互作用ロジック
    /// </summary>
    public partial class ScrollableControl : UserControl
    {
        /// <summary>
        /// Decay factor given to InertialManager; the threshold is compared with the length of one
        /// mouse-move step, in device-independent units.
        /// </summary>
        private const double INERTIA_DECAY_FACTOR = 0.2;
        private const double INERTIA_THRESHOLD = 5;

        private bool isScrollDrag;
        private TranslateTransform scrollBarTranslateTransform = new TranslateTransform();
        /// <summary>
        /// This transform is set as ItemArea's RenderTransform; its Y is always the negated scroll
        /// offset.
        /// </summary>
        private TranslateTransform scrollContentTranslateTransform = new TranslateTransform();
        /// <summary>
        /// Created in Loaded, so the per-frame and mouse handlers that use it rely on Loaded having
        /// run.
        /// </summary>
        private InertialManager inertialManager;
        private Point currentPoint;
        /// <summary>
        /// The two most recent pointer positions; their difference is both the drag step and the
        /// release velocity.
        /// </summary>
        private Point lastPoint;

        public ScrollableControl()
        {
            this.InitializeComponent();
            this.InitializeScroll();

            this.Loaded += ScrollableControl_Loaded;
            this.Unloaded += ScrollableControl_Unloaded;
            this.ItemArea.SizeChanged += ItemArea_SizeChanged;
        }

        private void ScrollableControl_Loaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering += CompositionTarget_Rendering;

            // A new manager is made on each Loaded; Unloaded detaches the Completed handler from
            // the old one.
            this.inertialManager = new InertialManager(INERTIA_DECAY_FACTOR);
            this.inertialManager.Completed += InertialManager_Completed;

            SetScrollAreaSize();
        }

        private void ScrollableControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering -= CompositionTarget_Rendering;

            this.inertialManager.Completed -= InertialManager_Completed;
        }

        private void ItemArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetScrollAreaSize();
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (this.inertialManager.IsActive)
            {
                this.inertialManager.Update();
            }

            // Velocity is current minus last pointer position, so it is negated to match the drag
            // sign: a downward fling lowers the offset, as a downward drag does.
            this.ScrollY(-this.inertialManager.Velocity.Y);
        }

        /// <summary>
        /// コンテンツアイテムを追加します。
        /// </summary>
        public void AddItem(FrameworkElement fe)
        {
            // Adding or removing items changes ItemArea's size, which raises SizeChanged and
            // refreshes the scroll bar's range.
            this.ItemArea.Children.Add(fe);
        }

        /// <summary>
        /// コンテンツアイテムを削除します。
        /// </summary>
        public void RemoveItem(FrameworkElement fe)
        {
            this.ItemArea.Children.Remove(fe);
        }

        /// <summary>
        /// コンテンツアイテムを全て削除します。
        /// </summary>
        public void RemoveItemAll()
        {
            this.ItemArea.Children.Clear();
        }

        /// <summary>
        /// コンテンツアイテムを挿入します。
        /// </summary>
        public void InsertItem(int index, FrameworkElement fe)
        {
            this.ItemArea.Children.Insert(index, fe);
        }

        /// <summary>
        /// 指定したコンテンツアイテムが含まれているか判定します。
        /// </summary>
        public bool ContainsItem(FrameworkElement fe)
        {
            return this.ItemArea.Children.Contains(fe);
        }

        /// <summary>
        /// 指定したコンテンツアイテムのインデックスを取得します。
        /// </summary>
        public int IndexOfItem(FrameworkElement fe)
        {
            return this.ItemArea.Children.IndexOf(fe);
        }

        /// <summary>
        /// スクロール領域のマウスキャプチャを行います。
        /// </summary>
        public void ScrollCaptureMouse()
        {
            // After this capture, GotMouseCapture starts the drag state if a mouse-down has not
            // already done so.
            this.pnlScroll.CaptureMouse();
        }

        /// <summary>
        /// スクロール領域のタッチキャプチャを行います。
        /// </summary>
        public void ScrollCaptureTouch(TouchDevice device)
        {
            this.pnlScroll.CaptureTouch(device);
        }

        #region Private Method
        /// <summary>
        /// スクロール初期化処理を行います。
        /// </summary>
        private void InitializeScroll()
        {
            this.scrollBarTranslateTransform = new TranslateTransform();
            this.scrollContentTranslateTransform = new TranslateTransform();

            // Only ItemArea moves; pnlScroll stays fixed and acts as the viewport.
            this.ItemArea.RenderTransform = this.scrollContentTranslateTransform;

            // A scroll-bar move shifts the content by the negated offset, the same way ScrollY
            // does.
            this.scrollBar.ScrollChanged += ScrollBar_ScrollChanged;
        }

        /// <summary>
        /// スクロール領域のサイズを調整します。
        /// </summary>
        private void SetScrollAreaSize()
        {
            // Dispatcher.BeginInvoke() は、完了できる保証がないらしく処理されない事があります。
            // そのため完了を保証させるためDispatcherPriority.Backgroundを指定してもらいます。
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var actualHeight = this.pnlScroll.ActualHeight;
                var height = this.ItemArea.ActualHeight;

                // Content height and viewport height are read inside the deferred call so both
                // reflect finished layout.
                this.scrollBar.SetScrollAreaSize(height, actualHeight);

                if (this.scrollBar.Visibility == Visibility.Hidden)
                {
                    // When the scroll bar ends up Hidden, the content and scroll bar are reset to
                    // offset 0.
                    this.ScrollTop();
                }
            }), System.Windows.Threading.DispatcherPriority.Background);//spinnerにエフェクトをかけていたら処理が抜けた
        }

        private void ScrollBar_ScrollChanged(object sender, double e)
        {
            scrollContentTranslateTransform.Y = -e;
        }

        /// <summary>
        /// ちょっとした先頭までのスクロールです。
        /// </summary>
        private void ScrollTop()
        {
            this.scrollContentTranslateTransform.Y = 0;
            this.scrollBar.SetScroll(0);
        }

        /// <summary>
        /// Y軸でスクロールを行う場合はコレを呼び出します。
        /// </summary>
        private void ScrollY(double moveY)
        {
            // moveY is a change in offset. Example: viewport 300 and content 800 give maxY 500;
            // from offset 480, a change of +40 gives 520, which is clamped to 500 and ends any
            // inertia.
            var actualHeight = this.pnlScroll.ActualHeight;
            var height = this.ItemArea.ActualHeight;
            double minY = 0;
            double maxY = height - actualHeight;

            // When the content fits within the viewport, nothing moves and the offset is left as
            // it is.
            if (maxY <= 0)
            {
                return;
            }

            moveY = this.scrollBar.GetScroll() + moveY;

            var cutDown = false;
            if (moveY < minY)
            {
                moveY = minY;
                cutDown = true;
            }
            else if (moveY > maxY)
            {
                moveY = maxY;
                cutDown = true;
            }

            // Stopping inertia at a bound keeps the per-frame loop from pushing against the limit
            // frame after frame.
            if (cutDown && this.inertialManager.IsActive)
            {
                this.inertialManager.End();
            }

            scrollBar.SetScroll(moveY);
            scrollContentTranslateTransform.Y = -moveY;
        }
        #endregion

        private void InertialManager_Completed(object sender, EventArgs e)
        {

        }

        private void pnlScroll_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // Pressing during a fling stops the fling, so the content is caught where it is.
            if (this.inertialManager.IsActive)
            {
                this.inertialManager.End();
            }

            this.currentPoint = e.GetPosition(this.pnlScroll);
            // Both points start equal, so the first move measures its step from the press
            // position.
            this.lastPoint = e.GetPosition(this.pnlScroll);
            this.isScrollDrag = true;

            // With the capture, moves outside the panel keep dragging; losing the capture ends the
            // drag.
            this.pnlScroll.CaptureMouse();

            e.Handled = true;
        }

        /// <summary>
        /// スクロール領域のGotMouseCaptureイベントです。
        /// M9などで(Downだけではスクロールとして機能してなかった)
        /// コレを必要としてる気がする。
        /// </summary>
        private void pnlScroll_GotMouseCapture(object sender, MouseEventArgs e)
        {
            // The capture may come from ScrollCaptureMouse instead of a mouse-down; when no drag
            // has begun yet, the drag state is set up the same way here.
            if (!this.pnlScroll.IsMouseCaptured)
            {
                return;
            }

            if (!this.isScrollDrag)
            {
                if (this.inertialManager.IsActive)
                {
                    this.inertialManager.End();
                }

                this.currentPoint = e.GetPosition(this.pnlScroll);
                this.lastPoint = e.GetPosition(this.pnlScroll);
                this.isScrollDrag = true;
            }
        }

        private void pnlScroll_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isScrollDrag)
            {
                this.lastPoint = this.currentPoint;
                this.currentPoint = e.GetPosition(this.pnlScroll);

                // Example: from Y 200 to Y 180, the pointer moved up 20, so the offset grows by 20
                // and the content moves up with the pointer.
                var moveY = this.lastPoint.Y - this.currentPoint.Y;
                this.ScrollY(moveY);

                e.Handled = true;
            }
        }

        private void pnlScroll_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isScrollDrag)
            {
                // The velocity is just the final move step, not a measure over time; a step
                // shorter than INERTIA_THRESHOLD gives a zero vector, so no fling happens.
                var velocity = new Vector(this.currentPoint.X - this.lastPoint.X, this.currentPoint.Y - this.lastPoint.Y);

                if (velocity.Length < INERTIA_THRESHOLD)
                {
                    // 慣性スクロールが発生するほど速度がない場合は慣性スクロールを行わない。
                    velocity = new Vector(0, 0);
                }

                this.inertialManager.Begin(velocity);
                // Releasing the capture raises LostMouseCapture, which clears isScrollDrag.
                this.pnlScroll.ReleaseMouseCapture();

                e.Handled = true;
            }
        }

        /// <summary>
        /// スクロール領域のLostMouseCaptureイベントです。
        /// このイベントが通知されるとスクロールは終了します。
        /// </summary>
        private void pnlScroll_LostMouseCapture(object sender, MouseEventArgs e)
        {
            this.isScrollDrag = false;
        }

        /// <summary>
        /// MouseWheelイベントハンドラです。
        /// マウスホイールを操作した時に呼ばれます。
        /// </summary>
        private void pnlScroll_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A positive Delta (wheel turned away from the user) lowers the offset by the same
            // number of units and scrolls toward the top.
            this.ScrollY(-e.Delta);
        }
    }
}
