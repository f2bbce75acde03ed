/*
 * Adapts the WPF repeat button the same way as the custom radio button: press-and-hold and the
 * focus rectangle are turned off, only left presses reach handlers that skip handled events, a
 * left press sets IsPressed, leaving clears it, and a release while pressed clicks only in Release
 * mode.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomRepeatButton : RepeatButton
    {
        public CustomRepeatButton()
        {
            Stylus.SetIsPressAndHoldEnabled(this, false);
            this.FocusVisualStyle = null;
        }

        /// <summary>
        /// マウス左以外のクリックを無効にする
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                e.Handled = true;

            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (!IsPressed)
            {
                IsPressed = true;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsPressed)
            {
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (IsPressed)
            {
                // The release clicks only in ClickMode.Release; in the default Press mode the base
                // class has already clicked on the press and repeats while the button is held.
                if (ClickMode == System.Windows.Controls.ClickMode.Release)
                    OnClick();
                // Cleared after the optional click so a later release does not click again.
                IsPressed = false;
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Leaving ends the press, so in Release mode a release after the pointer has left does
            // not click.
            IsPressed = false;

            base.OnMouseLeave(e);
        }
    }
}
