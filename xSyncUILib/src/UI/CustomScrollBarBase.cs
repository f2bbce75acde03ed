/*
 * Base for a user-drawn scroll bar that keeps its thumb position as a rate from 0 to 1. A derived
 * control supplies the markup and sets isVertical. A press on the event panel captures the mouse,
 * each move turns the pointer into a rate, SetScroll clamps that rate and shifts the bar's
 * translate transform, and OnMove reports the rate through ScrollMoved. SetScrollAreaSize sizes
 * the bar from the content and view sizes, and hides it when there is nothing to scroll.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// MyScrollBar結合のベースコントロール。
    /// </summary>    
    public class CustomScrollBarBase : UserControl
    {
        /// <summary>縦軸か？</summary>
        protected bool isVertical;
        /// <summary>スクロールをプレスしているか？</summary>
        protected bool isScrollPressed;
        /// <summary>クリック位置のオフセット</summary>
        protected Point offsetPoint;
        /// <summary>現在レート</summary>
        protected double currentRate;
        
        /// <summary>
        /// Raised after each drag step with the clamped rate, so listeners can scroll their own
        /// content to match.
        /// </summary>
        public event System.EventHandler<CustomScrollMovedEventArgs> ScrollMoved;
        
        public void OnMove()
        {
            if (this.ScrollMoved != null)
            {
                CustomScrollMovedEventArgs eventArgs = new CustomScrollMovedEventArgs(this.currentRate);
                this.ScrollMoved(this, eventArgs);
            }
        }

        /// <summary>
        /// 扱っているコンテンツのスクロールバーの位置を0～1で指定
        /// </summary>
        /// <param name="rate">右や下が1で左や上が0。</param>
        public void SetScroll(double rate)
        {
            // Clamps so the bar never leaves the track, e.g. 1.3 becomes 1 and -0.2 becomes 0; NaN
            // (a drag on a bar that fills the track) becomes 0.
            if (rate < 0 || double.IsNaN(rate)) rate = 0;
            if (1 < rate) rate = 1;
            this.currentRate = rate;

            this.UpdateScroll();
        }

        /// <summary>
        /// スクロールバーを現在レートまで移動する。
        /// </summary>
        private void UpdateScroll()
        {
            FrameworkElement mousePanel = this.GetMousePanel();
            FrameworkElement scrollBar = this.GetScrollBar();

            // Measures the panel's rendered size against the bar's set size, so this must run
            // after layout and after SetScrollAreaSize has sized the bar.
            if (this.isVertical)
            {
                this.GetScrollBarTranslate().Y = this.CalcPosition(mousePanel.ActualHeight, scrollBar.Height);                
            }
            else
            {
                this.GetScrollBarTranslate().X = this.CalcPosition(mousePanel.ActualWidth, scrollBar.Width);
            }
        }

        public double CalcPosition(double contentSize, double viewSize)
        {
            // Free travel of the bar times the rate, e.g. a 400 track with a 100 bar at rate 0.25
            // gives an offset of 75.
            return (contentSize - viewSize) * this.currentRate;
        }

        /// <summary>
        /// スクロールを行う場合はContent全体のサイズやView領域をしていします。
        /// </summary>
        /// <param name="contentSize">Content全体のサイズ。コンテンツ全体のサイズ（縦に長いコンテンツの場合は高さ、横に長いコンテンツの場合は幅）.</param>
        /// <param name="viewSize">ビュー領域のサイズ（コンテンツを表示している領域の高さ又は幅）.</param>
        public void SetScrollAreaSize(double contentSize, double viewSize)
        {
            // Equal sizes still count as scrollable, so the bar stays visible and fills the whole
            // control.
            if (contentSize < viewSize)
            {
                this.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Visibility = Visibility.Visible;
            }

            if (this.Visibility == Visibility.Visible)
            {
                // With a 300 high control, a 200 view and 800 of content, the bar becomes 300 ×
                // 200 / 800 = 75 high.
                if (this.isVertical)
                {
                    //全体のサイズに対してView領域内に占める割合をスクロールバーのサイズにしている。
                    this.GetScrollBar().Height = (this.ActualHeight * viewSize) / contentSize;
                }
                else
                {
                    this.GetScrollBar().Width = (this.ActualWidth * viewSize) / contentSize;
                }
            }
        }

        /// <summary>
        /// The derived control's markup must define elements named scrollBar, ScrollTranslate and
        /// pnlMouseEvent, because these lookups return null when a name is absent.
        /// </summary>
        protected FrameworkElement GetScrollBar()
        {
            return this.FindName("scrollBar") as FrameworkElement;
        }

        protected TranslateTransform GetScrollBarTranslate()
        {
            return this.FindName("ScrollTranslate") as TranslateTransform;
        }

        protected FrameworkElement GetMousePanel()
        {
            return this.FindName("pnlMouseEvent") as FrameworkElement;
        }

        protected void pnlMouseEvent_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //隠しパネルには二重に反応しないように対応する
            if (!this.isScrollPressed)
            {
                this.isScrollPressed = true;
                // The offset is taken inside the bar, so later moves keep the grab point under the
                // pointer instead of snapping the bar's edge to it.
                this.offsetPoint = e.GetPosition(this.GetScrollBar());
                (sender as FrameworkElement).CaptureMouse();
                // Capture on the sender keeps moves and the release arriving while the pointer is
                // outside the panel, and marking the preview handled also stops the bubbling
                // MouseLeftButtonDown.
                e.Handled = true;
            }
        }

        protected void pnlMouseEvent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        protected void pnlMouseEvent_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isScrollPressed)
            {//クリックしていた時にスクロール
                Point mPos = e.GetPosition(this);
                double mouseX = mPos.X - this.offsetPoint.X;
                double mouseY = mPos.Y - this.offsetPoint.Y;

                FrameworkElement scrollBar = this.GetScrollBar();
                FrameworkElement mousePanel = this.GetMousePanel();

                // Pointer minus grab offset, divided by the travel range, gives the rate, e.g.
                // track 400, bar 100, pointer at 175 with offset 25 gives 150 / 300 = 0.5.
                mouseX = mouseX / (mousePanel.ActualWidth - scrollBar.Width);
                mouseY = mouseY / (mousePanel.ActualHeight - scrollBar.Height);
                if (this.isVertical)
                {
                    this.SetScroll(mouseY);
                }
                else
                {
                    this.SetScroll(mouseX);
                }

                // Raised on every move while pressed, even when clamping left the rate unchanged,
                // such as while dragging past an end.
                this.OnMove();
                e.Handled = true;
            }
        }

        protected void pnlMouseEvent_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isScrollPressed)
            {
                // Clearing the flag ends the drag, and releasing capture hands pointer input back
                // to other elements.
                this.isScrollPressed = false;
                (sender as FrameworkElement).ReleaseMouseCapture();
                e.Handled = true;
            }
        }
    }
}
