/*
 * Extends the WPF radio button with image, title and brush dependency properties for normal,
 * mouse-over, pressed, checked and disabled looks, and drives clicking from raw mouse and touch
 * input. Nothing in the class reads those properties, and each defaults to null. Mouse input works
 * as a press and release pair: a left press sets IsPressed, leaving the control clears it, and a
 * release while it is still set calls OnClick. Touch input captures the device on touch down and
 * clicks on touch up only when the lift point lies inside the control.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomRadioButton : RadioButton
    {
        /// <summary>
        /// Registered with a null default, so this and the other image and brush properties below
        /// read null until code, a style or a binding sets them.
        /// </summary>
        public static DependencyProperty ImageSourceProperty
            = DependencyProperty.Register("ImageSource", typeof(BitmapSource), typeof(CustomRadioButton), new PropertyMetadata(null));
        public BitmapSource ImageSource
        {
            // The as cast yields null for an unset value instead of throwing; Register already
            // limits stored values to BitmapSource, so a value of another type is rejected when it
            // is set.
            get { return GetValue(ImageSourceProperty) as BitmapSource; }
            set { SetValue(ImageSourceProperty, value); }
        }

        public static DependencyProperty DisableImageSourceProperty
            = DependencyProperty.Register("DisableImageSource", typeof(BitmapSource), typeof(CustomRadioButton), new PropertyMetadata(null));
        public BitmapSource DisableImageSource
        {
            get { return GetValue(DisableImageSourceProperty) as BitmapSource; }
            set { SetValue(DisableImageSourceProperty, value); }
        }

        public static DependencyProperty ActiveImageSourceProperty
            = DependencyProperty.Register("ActiveImageSource", typeof(BitmapSource), typeof(CustomRadioButton), new PropertyMetadata(null));
        public BitmapSource ActiveImageSource
        {
            get { return GetValue(ActiveImageSourceProperty) as BitmapSource; }
            set { SetValue(ActiveImageSourceProperty, value); }
        }

        public static DependencyProperty TitleProperty
            = DependencyProperty.Register("Title", typeof(string), typeof(CustomRadioButton), new PropertyMetadata(null));
        public string Title
        {
            get { return GetValue(TitleProperty) as string; }
            set { SetValue(TitleProperty, value); }
        }

        public static DependencyProperty NormalBackgroundColorProperty
            = DependencyProperty.Register("NormalBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));
        public Brush NormalBackgroundColor
        {
            get { return GetValue(NormalBackgroundColorProperty) as Brush; }
            set { SetValue(NormalBackgroundColorProperty, value); }
        }

        public static DependencyProperty MouseOverBackgroundColorProperty
            = DependencyProperty.Register("MouseOverBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));
        public Brush MouseOverBackgroundColor
        {
            get { return GetValue(MouseOverBackgroundColorProperty) as Brush; }
            set { SetValue(MouseOverBackgroundColorProperty, value); }
        }

        public static DependencyProperty PressedBackgroundColorProperty
            = DependencyProperty.Register("PressedBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));
        public Brush PressedBackgroundColor
        {
            get { return GetValue(PressedBackgroundColorProperty) as Brush; }
            set { SetValue(PressedBackgroundColorProperty, value); }
        }

        #region IsChecked状態の色
        /// <summary>
        /// Each checked brush pairs by name with an unchecked brush above; the class itself never
        /// chooses between them.
        /// </summary>
        public static DependencyProperty CheckedNormalBackgroundColorProperty
            = DependencyProperty.Register("CheckedNormalBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));
        public Brush CheckedNormalBackgroundColor
        {
            get { return GetValue(CheckedNormalBackgroundColorProperty) as Brush; }
            set { SetValue(CheckedNormalBackgroundColorProperty, value); }
        }

        public static DependencyProperty CheckedMouseOverBackgroundColorProperty
            = DependencyProperty.Register("CheckedMouseOverBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));
        public Brush CheckedMouseOverBackgroundColor
        {
            get { return GetValue(CheckedMouseOverBackgroundColorProperty) as Brush; }
            set { SetValue(CheckedMouseOverBackgroundColorProperty, value); }
        }

        public static DependencyProperty CheckedPressedBackgroundColorProperty
            = DependencyProperty.Register("CheckedPressedBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));
        public Brush CheckedPressedBackgroundColor
        {
            get { return GetValue(CheckedPressedBackgroundColorProperty) as Brush; }
            set { SetValue(CheckedPressedBackgroundColorProperty, value); }
        }
        #endregion

        public static DependencyProperty DisabledBackgroundColorProperty
            = DependencyProperty.Register("DisabledBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));
        public Brush DisabledBackgroundColor
        {
            get { return GetValue(DisabledBackgroundColorProperty) as Brush; }
            set { SetValue(DisabledBackgroundColorProperty, value); }
        }

        public CustomRadioButton()
        {
            // Turns off the stylus press-and-hold gesture, which can turn a long touch into a
            // right-click, so a long touch stays a plain press.
            Stylus.SetIsPressAndHoldEnabled(this, false);
            // A null FocusVisualStyle removes the dotted focus rectangle drawn when the button
            // gets keyboard focus.
            this.FocusVisualStyle = null;
        }

        /// <summary>
        /// マウス左以外のクリックを無効にする
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Marking a right or middle press handled at the preview stage means handlers that
            // skip handled events never act on it.
            if (e.ChangedButton != MouseButton.Left)
                e.Handled = true;

            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Setting IsPressed before the base handling lets OnMouseUp tell a press that began on
            // this control from a release that only arrives over it.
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
            // Only a press that began here and was not ended by leaving clicks; clearing IsPressed
            // after OnClick keeps a further release from clicking again.
            if (IsPressed)
            {
                OnClick();
                IsPressed = false;
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Cleared whether or not a press is pending, so dragging off and back before releasing
            // does not click.
            IsPressed = false;

            base.OnMouseLeave(e);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            // Capturing the device routes its TouchUp here even when the finger lifts outside the
            // control; marking the event handled keeps WPF from promoting the touch to mouse
            // events, so the mouse path above does not click a second time.
            this.CaptureTouch(e.TouchDevice);
            e.Handled = true;

            base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            // Clickイベント処理を振り替え
            TouchPoint clickPos = e.GetTouchPoint(this);
            Rect rect = new Rect(new Point(0, 0), this.RenderSize);
            // The bounds run from (0,0) to RenderSize in the control's own coordinates: on a
            // 100×40 button a lift at (50,20) clicks and one at (120,20) does not.
            if (rect.Contains(clickPos.Position))
            {
                OnClick();
            }

            // Released whether or not a click happened, so the capture taken in OnTouchDown ends
            // with the touch.
            this.ReleaseTouchCapture(e.TouchDevice);
            e.Handled = true;

            base.OnTouchUp(e);
        }
    }
}
