using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// 토글 버튼만 공유하지 않고 클릭 후 텀(CLICK_INTERVAL)을 두도록 하며,
    /// 포커스가 생기지 않도록하기 위해 ToggleButton 을 상속받아 새로 만든 커스텀 버튼
    /// </summary>
    public class CustomToggleButton : ToggleButton
    {        
        private const int CLICK_INTERVAL = 100; // 쓰로틀 설정한 클릭 인터벌

        private DispatcherTimer clickTimer;
        private bool enableClick; // 클릭 이벤트를 발생시킬지에 대한 여부

        public CustomToggleButton()
        {
            //Adding stylus support.
            Stylus.SetIsPressAndHoldEnabled(this, false);
            // 타이머 초기화
            clickTimer = new DispatcherTimer();
            clickTimer.Interval = TimeSpan.FromMilliseconds(CLICK_INTERVAL);
            enableClick = true; // 처음에는 활성화 시켜두고 이벤트 시 비활성화 한 후 타임이 지나면 다음을 위해 활성화시킴
            FocusVisualStyle = null;
        }

        // clickTimer 타이머 tick event
        void clickTimer_Tick(object sender, EventArgs e)
        {
            // Detaching and stopping here makes the timer fire only once per accepted click.
            clickTimer.Tick -= new EventHandler(clickTimer_Tick);
            clickTimer.Stop();
            enableClick = true;
        }

        #region touch event processing
        // touch event
        protected override void OnTouchDown(TouchEventArgs e)
        {  
            // Marked handled so the touch is not promoted to mouse events, which would fire a
            // second click.
            e.Handled = true;           
            if (IsPressed == false)
            {
                IsPressed = true;
            }
            //Re-raising the event.
            base.OnTouchDown(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            //Re-raising the event.
            base.OnTouchMove(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {  
            if (IsPressed == true)
            {
                // The click fires on release only if the press was not cancelled by leaving the
                // control.
                OnClick();
                IsPressed = false;
            }

            //Re-raising the event.
            base.OnTouchUp(e);
        }

        protected override void OnTouchLeave(TouchEventArgs e)
        {
            // Leaving cancels the press, so releasing outside does not toggle.
            IsPressed = false;

            //Re-raising the event.
            base.OnTouchLeave(e);
        }
        #endregion

        #region mouse event processing
        // mouse event
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Non-left buttons are swallowed so only the left button can press or toggle.
            if (e.ChangedButton != MouseButton.Left)
            {
                e.Handled = true;
            }
            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (IsPressed == false)
            {
                IsPressed = true;
            }    
                       
            //Re-raising the event.
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            //Re-raising the event.
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (IsPressed == true)
            {
                OnClick();
                IsPressed = false;
            }

            //Re-raising the event.
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            IsPressed = false;

            //Re-raising the event.
            base.OnMouseLeave(e);
        }
        #endregion

        // onclick override
        protected override void OnClick()
        {
            // Throttle: after a click, further clicks are ignored for CLICK_INTERVAL (100 ms)
            // until the timer tick sets enableClick back to true.
            if (enableClick)
            {
                enableClick = false;
                //Start the timer.
                clickTimer.Tick += new EventHandler(clickTimer_Tick);
                clickTimer.Start();
                base.OnClick();
            }
        }
    }
}
