/*
 * A window base that filters mouse messages Windows synthesizes from touch. When a touch-derived
 * mouse message arrives, it is marked handled if any registered control holds a touch capture or
 * if the point lies inside a registered control's screen rectangle, so WPF does not also treat it
 * as mouse input. WM_TOUCH messages go to a WMTouchEventHelper created on Loaded. Controls are
 * registered and removed without duplicates and cleared on close, and every message still reaches
 * the base window procedure.
 */
using Dorlaren.xSyncUILib.Utility;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace Dorlaren.xSyncUILib.UI
{
    public class TouchWindowBase : WindowBase
    {
        protected List<UIElement> TouchEnableConrols;
        protected WMTouchEventHelper WMTouchEventHelper;

        public TouchWindowBase()
        {
            // Turns off the press-and-hold gesture, which otherwise turns a held finger into a
            // right-click.
            System.Windows.Input.Stylus.SetIsPressAndHoldEnabled(this, false);

            this.TouchEnableConrols = new List<UIElement>();

            // The helper is built once the window has loaded, and WM_TOUCH handling needs it to
            // exist.
            this.Loaded += (sender, e) =>
            {
                this.WMTouchEventHelper = new WMTouchEventHelper(this);
            };
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch ((NativeMethod.WM)msg)
            {
                #region Touch event
                case NativeMethod.WM.MOUSEMOVE:
                case NativeMethod.WM.LBUTTONDOWN:
                case NativeMethod.WM.LBUTTONUP:
                case NativeMethod.WM.LBUTTONDBLCLK:
                case NativeMethod.WM.RBUTTONDOWN:
                case NativeMethod.WM.RBUTTONUP:
                case NativeMethod.WM.RBUTTONDBLCLK:
                case NativeMethod.WM.MBUTTONDOWN:
                case NativeMethod.WM.MBUTTONUP:
                case NativeMethod.WM.MBUTTONDBLCLK:
                case NativeMethod.WM.MOUSEWHEEL:
                    {
                        // Only messages that IsTouchMessage reports as coming from touch are
                        // filtered; real mouse input passes through.
                        if (NativeMethod.IsTouchMessage() == false)
                            break;
                        // With no registered controls, nothing is filtered.
                        if (this.TouchEnableConrols.Count <= 0)
                            break;

                        // While any registered control holds a touch capture, every touch-derived
                        // mouse message is dropped, wherever it lands.
                        if (this.TouchEnableConrols.Exists(control => control.AreAnyTouchesCapturedWithin))
                        {
                            handled = true;
                        }
                        else
                        {
                            // lParam packs X in the low word and Y in the high word as signed
                            // values, e.g. 0x00C80064 gives x = 100, y = 200; it is read as a long,
                            // which a 64-bit lParam never overflows.
                            var x = unchecked((short)lParam.ToInt64());
                            var y = unchecked((short)(lParam.ToInt64() >> 16));

                            // The wheel message carries screen coordinates; the others carry client
                            // coordinates and are moved by the client area's screen origin.
                            var screenPos = (NativeMethod.WM)msg == NativeMethod.WM.MOUSEWHEEL ? new Point(x, y) : this.PointToScreen(new Point(0, 0)) + new Vector(x, y);

                            // The screen point is converted with the primary monitor's transform
                            // before it is compared with each control's screen rectangle.
                            var wpfPos = MonitorHelper.Primary.WPF.TransformToPoint(MonitorHelper.Primary.Native, screenPos);

                            // Only touches inside a registered control are suppressed; one outside
                            // all of them still reaches WPF as a mouse message.
                            if (this.TouchEnableConrols.Exists(control => control.RectToScreen().Contains(wpfPos)))
                            {
                                handled = true;
                            }
                        }
                    }
                    break;
                #endregion
                #region Multi touch event
                // handled is not changed here, so WM_TOUCH also goes on to the base procedure.
                case NativeMethod.WM.TOUCH:
                    {
                        this.WMTouchEventHelper.WMTouchProc(wParam, lParam, this);
                    }
                    break;
                    #endregion
            }
            // Handled messages still reach the base, whose WndProc returns at once for them.
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            this.TouchEnableConrols.Clear();
        }

        public void AddTouchEnableControl(UIElement control)
        {
            // Registering a control twice has no effect, and removing an unregistered control does
            // nothing.
            if (this.TouchEnableConrols.Contains(control) == false)
                this.TouchEnableConrols.Add(control);
        }
        public void RemoveTouchEnableControl(UIElement control)
        {
            if (this.TouchEnableConrols.Contains(control))
                this.TouchEnableConrols.Remove(control);
        }
    }
}
