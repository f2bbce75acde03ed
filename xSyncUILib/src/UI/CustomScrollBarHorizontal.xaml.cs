/*
 * Horizontal scroll bar dragged with the mouse over the pnlMouseEvent panel. A press records where
 * inside the scrollBar element the pointer landed and captures the mouse. Each move turns the
 * pointer's X, minus that grab offset, into a fraction of the free track width and passes it to
 * SetScroll and then OnMove. Release ends the drag. isScrollPressed, offsetPoint and isVertical
 * are inherited state shared with the base class.
 */
using System.Windows;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomScrollBarHorizontal.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CustomScrollBarHorizontal : CustomScrollBarBase
    {
        public CustomScrollBarHorizontal()
        {
            // 수평스크롤을 세팅
            isVertical = false;
            
            InitializeComponent();
        }

        // 마우스 이벤트 관련: 기존 정보에서 계산/처리해 주는 동작
        #region mouse event
        private void pnlMouseEvent_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The guard keeps a second press during a drag from resetting the grab offset.
            if (isScrollPressed == false)
            {
                isScrollPressed = true;
                // The offset is measured relative to scrollBar, so the element keeps the same grab
                // point under the pointer as it moves.
                offsetPoint = e.GetPosition(scrollBar);

                // mouse event - keep the control
                (sender as FrameworkElement).CaptureMouse();
                e.Handled = true;
            }
        }

        private void pnlMouseEvent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void pnlMouseEvent_MouseMove(object sender, MouseEventArgs e)
        {
            if (isScrollPressed)
            {
                Point position = e.GetPosition(this);

                double x = position.X - offsetPoint.X;

                // Free width is the panel width minus the scrollBar width. For example, a 300-wide
                // panel and a 50-wide bar leave 250, and pointer X 160 with offset 10 gives 150 /
                // 250 = 0.6. No clamping is done, so a pointer past either end gives a value below
                // 0 or above 1.
                x = x / (pnlMouseEvent.ActualWidth - scrollBar.ActualWidth);

                SetScroll(x);
                OnMove();

                e.Handled = true;
            }
        }

        private void pnlMouseEvent_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isScrollPressed)
            {
                // Capture keeps Move and Up events arriving even after the pointer leaves the
                // panel, so releasing the capture here must pair with the press.
                isScrollPressed = false;

                (sender as FrameworkElement).ReleaseMouseCapture();
                e.Handled = true;
            }
        }
        #endregion
    }
}
