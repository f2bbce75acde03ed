/*
 * A check box that turns off stylus press-and-hold and handles its own mouse press. The press
 * starts on mouse down, and the box toggles on mouse up only if the pointer has not left it in
 * between.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomCheckBox : CheckBox
    {
        public CustomCheckBox()
        {
            Stylus.SetIsPressAndHoldEnabled(this, false);
            this.FocusVisualStyle = null;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Right and middle presses are marked handled in the preview phase, so they never
            // start a press.
            if (e.ChangedButton != MouseButton.Left)
            {
                e.Handled = true;
            }
            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (!this.IsPressed)
            {
                this.IsPressed = true;
            }
            base.OnMouseDown(e);

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (this.IsPressed)
            {
                this.OnClick();
                this.IsPressed = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            this.IsPressed = false;
            base.OnMouseLeave(e);
        }
    }
}
