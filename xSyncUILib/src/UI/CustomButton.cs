/*
 * Makes a button usable inside scrolling containers on touch screens. On Loaded it finds an
 * ancestor scroll host. Touch and mouse presses are measured from their start point, and once a
 * drag passes the threshold the press is dropped and capture goes to that host, so the drag
 * scrolls instead of clicking. A release that is still pressed calls OnClick, which lets one click
 * through and then blocks more until the timer re-enables them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Dorlaren.xSyncUILib.Utility;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomButton : Button
    {
        /// <summary>
        /// Length of the click block in milliseconds: after a click at 0 ms, a click at 50 ms is
        /// dropped and one at about 150 ms passes.
        /// </summary>
        private const int CLICK_INTERVAL = 100;

        DispatcherTimer clickTimer;
        private bool enableClick;
        /// <summary>
        /// Down point for each touch device id, added on touch down and removed on touch up, touch
        /// leave or loss of capture.
        /// </summary>
        private Dictionary<int, Point> _TouchStartPoint = new Dictionary<int, Point>();
        private Point _MouseStartPoint;
        private bool _isLoaded;
        /// <summary>
        /// Host that takes capture when a drag starts: a ScrollViewer, or else a Panel from the
        /// helper lookup. When it is null, drags are never handed off.
        /// </summary>
        private FrameworkElement _scroll;

        public CustomButton()
        {
            // 解决長按在tablet上解應用崩溃的問題
            Stylus.SetIsPressAndHoldEnabled(this, false);

            // The timer is created stopped. OnClick attaches Tick only while clicks are enabled
            // and the tick handler detaches it, so at most one subscription exists at a time.
            clickTimer = new DispatcherTimer();
            clickTimer.Interval = TimeSpan.FromMilliseconds(CLICK_INTERVAL);

            this.enableClick = true;
            this.FocusVisualStyle = null;
            this.Loaded += CustomButton_Loaded;
            this.Unloaded += CustomButton_Unloaded;
        }

        private void CustomButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once. The flag limits the ancestor search to once per
            // load, and Unloaded resets it so a re-parented button searches again.
            if (!_isLoaded)
            {
                _isLoaded = true;
                _scroll = WPFHelper.FindVisualParent<ScrollViewer>(this);
                _scroll = _scroll ?? WPFHelper.FindVisualParent<Panel>(this, CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL);

                if (_scroll != null)
                {
                    Trace.WriteLine(String.Format("CustomButton, Loaded(), ScrollViewer={0} ", _scroll.Name));
                }
            }
        }

        private void CustomButton_Unloaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = false;
            _scroll = null;
        }

        /// <summary>
        /// 防止Button click高頻率處理的情況發生，
        /// 讓初始化與GetDataSet同時發生、產生exception。
        /// </summary>
        private void clickTimer_Tick(object sender, EventArgs e)
        {
            clickTimer.Tick -= clickTimer_Tick;
            clickTimer.Stop();

            this.enableClick = true;
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            // While the host holds touch or mouse capture a scroll is under way, so the event is
            // ignored without calling base.
            if (_scroll != null && (_scroll.AreAnyTouchesCaptured || _scroll.IsMouseCaptured))
            {
                return;
            }

            Trace.WriteLine("CustomButton, OnTouchDown()");
            e.Handled = true;
            // Capture keeps touch move and touch up events coming here after the finger leaves the
            // button's bounds.
            this.CaptureTouch(e.TouchDevice);
            TouchStart(e.TouchDevice.Id, e.TouchDevice.GetTouchPoint(this).Position);
            if (!this.IsPressed)
            {
                this.IsPressed = true;
            }
            base.OnTouchDown(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            if (_scroll != null && (_scroll.AreAnyTouchesCaptured || _scroll.IsMouseCaptured))
            {
                return;
            }

            Point position = e.TouchDevice.GetTouchPoint(this).Position;
            int id = e.TouchDevice.Id;

            if (_TouchStartPoint.ContainsKey(id))
            {
                Point downPoint = _TouchStartPoint[id];
                // Movement within the threshold of the down point keeps the press; anything
                // farther counts as a drag.
                if (CalculateHelper.CalculateDistance(downPoint, position) > CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL_THRESHOLD)
                {
                    Trace.WriteLine(String.Format("CustomButton, OnTouchMove(), {0} {1}, {2}", downPoint, position, _scroll));
                    // Releasing raises LostTouchCapture, which clears IsPressed and the start
                    // point, so the later touch up gives no click. A ScrollViewer host takes the
                    // touch itself, while a Panel host takes mouse capture.
                    this.ReleaseAllTouchCaptures();
                    if (_scroll != null)
                    {
                        if (_scroll is ScrollViewer)
                        {
                            _scroll.CaptureTouch(e.TouchDevice);
                        }
                        else
                        {
                            _scroll.CaptureMouse();
                        }
                    }
                }
            }

            base.OnTouchMove(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            if (_scroll != null && (_scroll.AreAnyTouchesCaptured || _scroll.IsMouseCaptured))
            {
                return;
            }

            Trace.WriteLine("CustomButton, OnTouchUp()");
            if (this.IsPressed)
            {
                OnClick();
                this.IsPressed = false;
                TouchEnd(e.TouchDevice.Id);
            }
            this.ReleaseTouchCapture(e.TouchDevice);
            base.OnTouchUp(e);
        }

        protected override void OnTouchLeave(TouchEventArgs e)
        {
            if (_scroll != null && (_scroll.AreAnyTouchesCaptured || _scroll.IsMouseCaptured))
            {
                return;
            }

            Trace.WriteLine("CustomButton, OnTouchLeave()");
            this.IsPressed = false;
            TouchEnd(e.TouchDevice.Id);
            this.ReleaseTouchCapture(e.TouchDevice);
            base.OnTouchLeave(e);
        }

        protected override void OnLostTouchCapture(TouchEventArgs e)
        {
            // There is no host check here, so the press state is always reset when capture is
            // lost.
            Trace.WriteLine("CustomButton, OnLostTouchCapture()");
            this.IsPressed = false;
            TouchEnd(e.TouchDevice.Id);
            base.OnLostTouchCapture(e);
        }

        private void TouchStart(int id, Point downPoint)
        {
            _TouchStartPoint[id] = downPoint;
        }

        private void TouchEnd(int id)
        {
            if (_TouchStartPoint.ContainsKey(id))
            {
                _TouchStartPoint.Remove(id);
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Right and middle presses are marked handled in the tunnelling phase, so only the
            // left button reaches the press logic.
            if (e.ChangedButton != MouseButton.Left)
            {
                e.Handled = true;
            }
            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Touch is also promoted to mouse events. While a touch is captured here or in a
            // child, those events are skipped, which leaves the press to the touch overrides.
            if (this.AreAnyTouchesCapturedWithin)
            {
                return;
            }
            if (!this.IsPressed)
            {
                _MouseStartPoint = e.GetPosition(this);
                this.IsPressed = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.AreAnyTouchesCapturedWithin)
            {
                return;
            }
            // Past the threshold the press is dropped, so the mouse up gives no click, and the
            // host captures the mouse. Without a host, mouse drags never cancel a press.
            if (this.IsPressed && _scroll != null)
            {
                Point position = e.GetPosition(this);
                Point downPoint = _MouseStartPoint;
                if (CalculateHelper.CalculateDistance(downPoint, position) > CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL_THRESHOLD)
                {
                    Trace.WriteLine(String.Format("CustomButton, OnMouseMove(), {0} {1}, {2}", downPoint, position, _scroll));
                    this.IsPressed = false;
                    _scroll.CaptureMouse();
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (this.IsPressed)
            {
                OnClick();
                this.IsPressed = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            this.IsPressed = false;
            base.OnMouseLeave(e);
        }

        protected override void OnClick()
        {
            Trace.WriteLine("CustomButton, OnClick()");
            // While clicks are disabled the call is dropped entirely, so base.OnClick and the
            // Click event run at most once per interval.
            if (this.enableClick)
            {
                this.enableClick = false;
                clickTimer.Tick += clickTimer_Tick;
                clickTimer.Start();
                base.OnClick();
            }
        }
    }
}
