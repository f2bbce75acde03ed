/*
 * Raises Released when a touch or left-button press on a button drifts farther than ReleaseRange
 * from where it started, so a drag off the press point counts as letting go. OnAttached subscribes
 * preview touch and mouse handlers. The down handlers record a start point relative to the
 * button's parent, the move handlers measure distance from it, and the up and leave handlers stop
 * tracking without raising anything. Touch and mouse keep separate flags, so each is tracked
 * independently.
 */
using System;
using System.Windows.Interactivity;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.Behaviors
{
    public class ButtonReleasedBehavior : Behavior<ButtonBase>
    {
        /// <summary>
        /// While this is true, only the device whose Id is saved in touchDeviceId is followed;
        /// other fingers are ignored.
        /// </summary>
        private bool isTouched = false; // タッチ状態の有無
        private int touchDeviceId; // タッチを開始したタッチデバイスのID
        private Vector touchDownVector; // タッチが開始された際のAssociatedObject.Parentを基準とした相対座標

        private bool isMouseDown = false; // マウスクリック状態の有無
        private Vector mouseDownVector; // マウスのクリックが開始された際のAssociatedObject.Parentを基準とした相対座標

        // マウスカーソル、タッチカーソルが指定座標から移動した際に、Releaseとみなすための手ブレ処理
        public double ReleaseRange { get; set; }

        // Releasedイベント
        public event EventHandler Released;
        /// <summary>
        /// The caller's TouchEventArgs or MouseEventArgs is passed through as e, so handlers can
        /// cast it back to read the pointer position.
        /// </summary>
        protected virtual void OnReleased(EventArgs e)
        {
            if (Released != null)
            {
                Released(this, e);
            }
        }


        public ButtonReleasedBehavior()
        {
            // 距離がデフォルトで10ドットより大きく動いたときにReleaseとみなす
            this.ReleaseRange = 10;
        }

        /// <summary>
        /// Preview events are used so the handlers see the input before the button handles it.
        /// </summary>
        protected override void OnAttached()
        {
            this.AssociatedObject.PreviewTouchDown += TouchDownEventHandler;
            this.AssociatedObject.PreviewTouchMove += TouchMoveEventHandler;
            this.AssociatedObject.PreviewTouchUp += TouchUpEventHandler;
            this.AssociatedObject.TouchLeave += TouchLeaveEventHandler;

            this.AssociatedObject.PreviewMouseLeftButtonDown += AssociatedObject_PreviewMouseDown;
            this.AssociatedObject.PreviewMouseMove += AssociatedObject_PreviewMouseMove;
            this.AssociatedObject.PreviewMouseLeftButtonUp += AssociatedObject_PreviewMouseUp;
            this.AssociatedObject.MouseLeave += AssociatedObject_MouseLeave;

            base.OnAttached();
        }

        /// <summary>
        /// Removes exactly the handlers that OnAttached added, so the button keeps no reference to
        /// this behavior.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();

            this.AssociatedObject.PreviewTouchDown -= TouchDownEventHandler;
            this.AssociatedObject.PreviewTouchMove -= TouchMoveEventHandler;
            this.AssociatedObject.PreviewTouchUp -= TouchUpEventHandler;
            this.AssociatedObject.TouchLeave -= TouchLeaveEventHandler;

            this.AssociatedObject.PreviewMouseLeftButtonDown -= AssociatedObject_PreviewMouseDown;
            this.AssociatedObject.PreviewMouseMove -= AssociatedObject_PreviewMouseMove;
            this.AssociatedObject.PreviewMouseLeftButtonUp -= AssociatedObject_PreviewMouseUp;
            this.AssociatedObject.MouseLeave -= AssociatedObject_MouseLeave;
        }

        private void TouchDownEventHandler(object sender, TouchEventArgs e)
        {
            if (!this.isTouched)
            {
                // タッチされた時のみ検知する
                this.isTouched = true;
                this.touchDeviceId = e.TouchDevice.Id;

                FrameworkElement parent = this.AssociatedObject.Parent as FrameworkElement;
                // If the parent is not a FrameworkElement, no start point is stored, and the move
                // handler also skips it, so Released cannot fire.
                if (parent != null)
                {
                    this.touchDownVector = new Vector(e.TouchDevice.GetTouchPoint(parent).Position.X, e.TouchDevice.GetTouchPoint(parent).Position.Y);
                }
            }
        }

        private void TouchMoveEventHandler(object sender, TouchEventArgs e)
        {
            if (this.isTouched && this.touchDeviceId == e.TouchDevice.Id)
            {
                // タッチを開始したタッチデバイスのみを検知する
                FrameworkElement parent = this.AssociatedObject.Parent as FrameworkElement;
                if (parent != null)
                {
                    // This point is measured against the same parent as the start point, so the
                    // difference is the distance the finger has travelled.
                    Vector p = new Vector(e.GetTouchPoint(parent).Position.X, e.TouchDevice.GetTouchPoint(parent).Position.Y);
                    p = p - touchDownVector;
                    // The test is strictly greater than. With the default of 10, a move of (6, 8)
                    // has length exactly 10 and does not fire, while (9, 9) has length about 12.7
                    // and fires.
                    if (p.Length > this.ReleaseRange)
                    {
                        // Released is raised before tracking is cleared, so it fires once per
                        // press; later moves find isTouched false.
                        OnReleased(e);
                        this.ReleaseTouch();
                    }
                }
            }
        }

        /// <summary>
        /// Lifting the finger inside the range only ends tracking; Released is not raised.
        /// </summary>
        private void TouchUpEventHandler(object sender, TouchEventArgs e)
        {
            if (this.isTouched && this.touchDeviceId == e.TouchDevice.Id)
            {
                // 指定座標からボタンがリリースされた時に解除
                this.ReleaseTouch();
            }
        }

        private void TouchLeaveEventHandler(object sender, TouchEventArgs e)
        {
            if (this.isTouched && this.touchDeviceId == e.TouchDevice.Id)
            {
                // タッチがAssociatedObjectから離れたら解除する
                this.ReleaseTouch();
            }
        }

        private void ReleaseTouch()
        {
            this.isTouched = false;
            this.touchDeviceId = 0;
        }

        private void AssociatedObject_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A second down while already pressed keeps the first start point.
            if (!this.isMouseDown)
            {
                this.isMouseDown = true;
                FrameworkElement parent = this.AssociatedObject.Parent as FrameworkElement;
                if (parent != null)
                {
                    this.mouseDownVector = new Vector(e.GetPosition(parent).X, e.GetPosition(parent).Y);
                }

            }
        }

        private void AssociatedObject_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                FrameworkElement parent = this.AssociatedObject.Parent as FrameworkElement;
                if (parent != null)
                {
                    Vector p = new Vector(e.GetPosition(parent).X, e.GetPosition(parent).Y);
                    p = p - mouseDownVector;
                    // Uses the same distance rule as the touch path, against mouseDownVector.
                    if (p.Length > this.ReleaseRange)
                    {
                        OnReleased(e);
                        this.ReleaseMouse();
                    }
                }
            }
        }

        private void AssociatedObject_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isMouseDown)
            {
                // 指定座標からボタンがリリースされた時に解除
                this.ReleaseMouse();
            }
        }

        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // マウスカーソルがAssociatedObjectから離れたら解除する
                this.ReleaseMouse();
            }
        }

        private void ReleaseMouse()
        {
            isMouseDown = false;
        }

    }
}
