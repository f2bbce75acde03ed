/*
 * Turns left-button mouse input on a user control into press, tap, double-tap, hold and leave
 * events. A press records its point, raises Down and starts a 200 ms hold timer; a release while
 * the press is still in progress raises Tapped and, when it lies within 20 pixels of the press,
 * opens a double-tap window in which a nearby press raises DoubleTapped instead of starting a new
 * press. Moving more than 20 pixels while pressed cancels both timers and raises Hold if the move
 * runs along DragOrientation, else Leave. The isTouchDown and isDoubleTouch flags carry this state
 * between the handlers and the timer ticks.
 */
using Dorlaren.xSyncUILib.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// WPF専用アイテムグリッドコントロール
    /// </summary>
    public class ItemBase : UserControl
    {
        /// <summary>
        /// 長押し時間
        /// </summary>
        public static TimeSpan HoldTime = TimeSpan.FromMilliseconds(200);

        /// <summary>
        /// ダブルタップ判定距離(Pixel)
        /// </summary>
        public static double DoubleTappedRange = 20;

        /// <summary>
        /// ダブルタップ確定時間
        /// </summary>
        public static TimeSpan DoubleTappedTime = TimeSpan.FromMilliseconds(200);

        /// <summary>
        /// 長押し判定タイマー
        /// </summary>
        private DispatcherTimer holdTimer;

        /// <summary>
        /// Runs for DoubleTappedTime after a tap released near its press point; while isDoubleTouch
        /// stays true, the next nearby press counts as the second tap.
        /// </summary>
        private DispatcherTimer doubleTappedTimer;

        /// <summary>タップフラグ</summary>
        private bool isTouchDown;

        /// <summary>
        /// タップ移動量の最大判定距離(Pixel)
        /// </summary>
        private const double tappedRange = 20;

        /// <summary>
        /// Set only by a press that starts a new tap, so a double tap is measured against the first
        /// press's point, not its release.
        /// </summary>
        private Point touchDownPoint;

        /// <summary>ダブルタップ処理フラグ</summary>
        private bool isDoubleTouch;

        protected TextBox editText;

        /// <summary>ドラッグ方向</summary>
        public DRAG_ORIENTATION DragOrientation { get; set; }

        /// <summary>方向</summary>
        public enum DRAG_ORIENTATION
        {
            /// <summary>方向なし</summary>
            None,

            /// <summary>横方向</summary>
            Horizontal,

            /// <summary>縦方向</summary>
            Vertical,

            /// <summary>全方向</summary>
            All,
        }

        public event EventHandler<MouseButtonEventArgs> Tapped;

        protected virtual void OnTapped(MouseButtonEventArgs e)
        {
            if (Tapped != null)
            {
                Tapped(this, e);
            }
        }

        public event EventHandler<MouseButtonEventArgs> DoubleTapped;

        protected virtual void OnDoubleTapped(MouseButtonEventArgs e)
        {
            if (DoubleTapped != null)
            {
                DoubleTapped(this, e);
            }
        }

        public event EventHandler<MouseButtonEventArgs> Down;

        protected virtual void OnDown(MouseButtonEventArgs e)
        {
            if (Down != null)
            {
                Down(this, e);
            }
        }

        public event EventHandler<MouseEventArgs> Leave;

        protected virtual void OnLeave(MouseEventArgs e)
        {
            if (Leave != null)
            {
                Leave(this, e);
            }
        }

        /// <summary>
        /// Raised by the hold timer with EventArgs.Empty and by a drag along DragOrientation with
        /// the move's MouseEventArgs, so handlers can tell the two apart by the argument type.
        /// </summary>
        public event EventHandler<EventArgs> Hold;

        protected virtual void OnHold(EventArgs e)
        {
            if (Hold != null)
            {
                Hold(this, e);
            }
        }

        public ItemBase()
        {
            // Centres render transforms such as scaling on the middle of the control.
            this.RenderTransformOrigin = new Point(0.5, 0.5);
            this.Loaded += ItemBase_Loaded;
            this.Unloaded += ItemBase_Unloaded;

            // With Vertical as the default, only a move at least half as tall as it is wide counts
            // as a drag unless this is changed.
            this.DragOrientation = DRAG_ORIENTATION.Vertical;
            this.MouseLeftButtonDown += ItemBase_MouseLeftButtonDown;
            this.MouseMove += ItemBase_MouseMove;
            this.MouseLeftButtonUp += ItemBase_MouseLeftButtonUp;
            this.MouseLeave += ItemBase_MouseLeave;

            holdTimer = new DispatcherTimer();
            // Interval starts at zero, so += sets it to HoldTime; the static value is read here,
            // so changing HoldTime later affects only controls built afterwards.
            holdTimer.Interval += ItemBase.HoldTime;
            holdTimer.Tick += holdTimer_Tick;

            doubleTappedTimer = new DispatcherTimer();
            // Takes DoubleTappedTime the same way, read once at construction.
            doubleTappedTimer.Interval += ItemBase.DoubleTappedTime;
            doubleTappedTimer.Tick += doubleTappedTimer_Tick;
        }

        /// <summary>
        /// Attaches the input handlers again after an unload; removing them first keeps each one
        /// attached once.
        /// </summary>
        private void ItemBase_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown -= ItemBase_MouseLeftButtonDown;
            this.MouseMove -= ItemBase_MouseMove;
            this.MouseLeftButtonUp -= ItemBase_MouseLeftButtonUp;
            this.MouseLeave -= ItemBase_MouseLeave;

            this.MouseLeftButtonDown += ItemBase_MouseLeftButtonDown;
            this.MouseMove += ItemBase_MouseMove;
            this.MouseLeftButtonUp += ItemBase_MouseLeftButtonUp;
            this.MouseLeave += ItemBase_MouseLeave;
        }

        /// <summary>
        /// Unloading stops the timers, removes the input handlers, which Loaded attaches again, and
        /// removes all event subscribers.
        /// </summary>
        protected virtual void ItemBase_Unloaded(object sender, RoutedEventArgs e)
        {
            holdTimer.Stop();
            doubleTappedTimer.Stop();

            this.MouseLeftButtonDown -= ItemBase_MouseLeftButtonDown;
            this.MouseMove -= ItemBase_MouseMove;
            this.MouseLeftButtonUp -= ItemBase_MouseLeftButtonUp;
            this.MouseLeave -= ItemBase_MouseLeave;

            // Loaded does not restore these subscribers, so after an unload and a reload the
            // events reach only handlers added again.
            this.Tapped = null;
            this.DoubleTapped = null;
            this.Down = null;
            this.Leave = null;
            this.Hold = null;
        }

        /// <summary>
        /// 長押し認識イベント
        /// </summary>
        /// <param name="sender">派生元コントロール</param>
        /// <param name="e">イベント補足データ</param>
        private void holdTimer_Tick(object sender, EventArgs e)
        {
            holdTimer.Stop();
            this.isTouchDown = false;
            // The press that held was no double tap, and its down already stopped that wait.
            this.isDoubleTouch = false;

            // Raised after isTouchDown is cleared, so the release that follows this hold raises no
            // Tapped.
            this.OnHold(EventArgs.Empty);
        }

        /// <summary>
        /// ダブルタップ待機時間経過イベント
        /// </summary>
        /// <param name="sender">派生元コントロール</param>
        /// <param name="e">追加イベントデータ</param>
        private void doubleTappedTimer_Tick(object sender, EventArgs e)
        {
            doubleTappedTimer.Stop();
            // Once the window ends, the next press starts a fresh tap.
            isDoubleTouch = false;
        }

        private void ItemBase_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press arriving while one is still in progress is only marked handled.
            if (this.isTouchDown == false)
            {
                // Any press ends the double-tap window; whether it counts as the second tap
                // depends only on the flag and the distance.
                doubleTappedTimer.Stop();

                Vector nowVector = new Vector(e.GetPosition(this).X, e.GetPosition(this).Y);
                Vector downVector = new Vector(this.touchDownPoint.X, this.touchDownPoint.Y);

                // Example: first press at (100,100), released in place; a second press at
                // (112,100) lies 12 pixels away, within 20, so it raises DoubleTapped and leaves
                // isTouchDown false, and its release raises no Tapped.
                if ((isDoubleTouch == true) && IsTappedRange(downVector, nowVector, DoubleTappedRange))
                {
                    isDoubleTouch = false;
                    this.OnDoubleTapped(e);
                    return;
                }
                else
                {
                    this.isTouchDown = true;
                    this.touchDownPoint = e.GetPosition(this);
                    // The hold timer starts before Down is raised, so a handler of Down already
                    // sees a hold pending.
                    holdTimer.Start();

                    this.OnDown(e);
                }
            }

            // Marking the press handled keeps it from reaching parent elements' handlers that skip
            // handled events.
            e.Handled = true;
        }

        private void ItemBase_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isTouchDown == true)
            {
                Vector downVector = new Vector(this.touchDownPoint.X, this.touchDownPoint.Y);
                Vector nowVector = new Vector(
                                         e.GetPosition(this).X,
                                         e.GetPosition(this).Y
                                         );

                // Movement uses the fixed tappedRange of 20, not the settable DoubleTappedRange.
                if (IsTappedRange(downVector, nowVector) == false)
                {
                    holdTimer.Stop();
                    doubleTappedTimer.Stop();

                    // The press ends either way, so a later release raises no Tapped.
                    this.isTouchDown = false;
                    this.isDoubleTouch = false;

                    bool isDrag = false;
                    Vector vector = nowVector - downVector;

                    switch (this.DragOrientation)
                    {
                        case DRAG_ORIENTATION.Horizontal:
                            // Horizontal drags when |x| is more than half of |y|: a move of
                            // (30,50) gives 0.6 and drags, (20,50) gives 0.4 and leaves; a purely
                            // horizontal move divides by zero, which in double arithmetic gives
                            // infinity and still drags.
                            isDrag = ((Math.Abs(vector.X) / Math.Abs(vector.Y)) > 0.5);

                            break;

                        case DRAG_ORIENTATION.Vertical:
                            // Vertical mirrors this: (50,30) gives 0.6 and drags, (50,20) gives
                            // 0.4 and leaves, so only moves more than twice as wide as tall end in
                            // Leave.
                            isDrag = ((Math.Abs(vector.Y) / Math.Abs(vector.X)) > 0.5);

                            break;

                        case DRAG_ORIENTATION.All:
                            isDrag = true;

                            break;

                        case DRAG_ORIENTATION.None:
                            isDrag = false;

                            break;

                        default:
                            isDrag = false;

                            break;
                    }

                    if (isDrag == true)
                    {
                        this.OnHold(e);
                    }
                    else
                    {
                        this.OnLeave(e);
                    }
                }
            }

            e.Handled = true;
        }

        private void ItemBase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isTouchDown == true)
            {
                holdTimer.Stop();
                doubleTappedTimer.Stop();

                this.isTouchDown = false;

                Vector downVector = new Vector(this.touchDownPoint.X, this.touchDownPoint.Y);
                Vector nowVector = new Vector(
                                         e.GetPosition(this).X,
                                         e.GetPosition(this).Y
                                         );

                // If a press landed more than 20 pixels away during the window, isDoubleTouch is
                // still true at its release, so that tap clears the flag instead of opening a new
                // window.
                if (this.isDoubleTouch == false && IsTappedRange(downVector, nowVector, DoubleTappedRange))
                {
                    doubleTappedTimer.Start();
                    isDoubleTouch = true;
                }
                else
                {
                    this.isDoubleTouch = false;
                }

                // Raised for every release that ends a press still in progress, so a double tap
                // gives Down, Tapped, then DoubleTapped, with no second Tapped.
                this.OnTapped(e);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Leaving the control stops the hold timer but not the double-tap timer; a press that
        /// leaves was no double tap, and its down already stopped that wait.
        /// </summary>
        private void ItemBase_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.isTouchDown == true)
            {
                holdTimer.Stop();
                this.isTouchDown = false;
                this.isDoubleTouch = false;

                // Leave gets the MouseEventArgs of the leave itself, the same type a cross-axis
                // move passes.
                this.OnLeave(e);
            }

            e.Handled = true;
        }

        /// <summary>
        /// 入力移動量がタップの閾値内であるかどうか判定
        /// </summary>
        /// <param name="touchDownPoint">タッチ下押し位置</param>
        /// <param name="nowPoint">現在位置</param>
        /// <returns>タップした状況と認めるならばtrue,さもなくばfalse</returns>
        private bool IsTappedRange(Vector touchDownPoint, Vector nowPoint)
        {
            return this.IsTappedRange(touchDownPoint, nowPoint, tappedRange);
        }

        /// <summary>
        /// 入力移動量がタップの閾値内であるかどうか判定
        /// </summary>
        /// <param name="touchDownPoint">タッチ下押し位置</param>
        /// <param name="nowPoint">現在位置</param>
        /// <param name="tappedRange">タップ移動量の最大判定距離(Pixel)</param>
        /// <returns>タップした状況と認めるならばtrue,さもなくばfalse</returns>
        private bool IsTappedRange(Vector touchDownPoint, Vector nowPoint, double tappedRange)
        {
            // Only a distance strictly greater than the range fails, so a move of exactly 20
            // pixels still counts as a tap.
            if (CalculateHelper.CalculateDistance(touchDownPoint, nowPoint) > tappedRange)
            {
                return false;
            }
            return true;
        }
    }
}
