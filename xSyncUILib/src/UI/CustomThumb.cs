/*
 * Thumb that runs a drag from touch the way the base Thumb does from the mouse. A touch down
 * captures that device and raises DragStarted. Moves from the same device raise DragDelta with the
 * offset from the down point, and the matching touch up or CancelTouchDrag releases capture and
 * raises DragCompleted. Points are also mapped through CalculateHelper.CalculateMoveInRect against
 * the parent's rect, and those mapped points decide when a move counts and what the completed
 * change is.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomThumb : Thumb
    {
        /// <summary>
        /// Only the device that started the drag drives it, and other fingers are ignored until it
        /// ends.
        /// </summary>
        private TouchDevice currentDevice;
        private Point touchDownPoint;
        private Point touchDownInRectPoint;
        private Point preTouchInrectPoint;

        protected override void OnTouchDown(TouchEventArgs e)
        {
            if (!this.IsDragging && e.TouchDevice != null)
            {
                e.Handled = true;

                //  マウスが動いてもキャンセルされないよう、一応フォーカスをとっておく
                this.Focus();

                this.currentDevice = e.TouchDevice;

                // タッチをキャプチャする
                this.CaptureTouch(e.TouchDevice);

                this.touchDownPoint = e.TouchDevice.GetTouchPoint(this).Position;
                // Both mapped points start equal, so the first move raises DragDelta only if its
                // mapped position differs from the down point.
                this.touchDownInRectPoint = this.GetCoordinatePoint(touchDownPoint);
                this.preTouchInrectPoint = this.GetCoordinatePoint(touchDownPoint);

                // Drag開始
                this.IsDragging = true;

                try
                {
                    // 現時点の位置情報と共にDragStartedをイベント送出
                    this.RaiseEvent(new DragStartedEventArgs(this.touchDownPoint.X, this.touchDownPoint.Y));
                }
                catch (Exception)
                {
                    this.CancelTouchDrag();
                    // Capture and dragging state are undone before the exception is rethrown, so a
                    // failing DragStarted handler does not leave a drag running.
                    throw;
                }

            }

            base.OnTouchDown(e);
        }

        // マウス移動
        protected override void OnTouchMove(TouchEventArgs e)
        {
            // ドラッグ中のみマウス移動
            // マウスがキャプチャされている時のみマウス移動
            if (this.IsDragging && this.AreAnyTouchesCaptured && e.TouchDevice != null
                && currentDevice != null && e.TouchDevice != null && e.TouchDevice.Id == currentDevice.Id)
            {
                // 現行のマウスの位置を取得
                Point currentTouchPoint = e.TouchDevice.GetTouchPoint(this).Position;

                // この部品の座標系における現行のマウス位置を取得
                Point currentInRectPoint = this.GetCoordinatePoint(currentTouchPoint);

                // Whether a move counts is judged on mapped points, but the delta reports raw
                // offsets in the thumb's own coordinates, e.g. down at (10,10) and now at (40,25)
                // gives (30,15).
                if (currentInRectPoint != this.preTouchInrectPoint)
                {
                    this.preTouchInrectPoint = currentInRectPoint;
                    e.Handled = true;

                    //  マウスの居る位置の差分情報と共ににDragDeltaをイベント送出
                    this.RaiseEvent(new DragDeltaEventArgs(currentTouchPoint.X - this.touchDownPoint.X, currentTouchPoint.Y - this.touchDownPoint.Y));
                }
            }

            base.OnTouchMove(e);
        }

        // マウスリリース
        protected override void OnTouchUp(TouchEventArgs e)
        {
            // The base runs first, and then the drag ends only for the tracked device.
            base.OnTouchUp(e);

            // ドラッグ中のみマウスアップ
            if (this.IsDragging && this.AreAnyTouchesCaptured
                && currentDevice != null && e.TouchDevice != null && e.TouchDevice.Id == currentDevice.Id)
            {
                e.Handled = true;

                // マウスキャプチャ開放
                IsDragging = false;

                // Releasing capture raises OnLostTouchCapture, which clears currentDevice.
                this.ReleaseAllTouchCaptures();

                // DragCompleted reports the change between mapped points, unlike DragDelta, with
                // Canceled false.
                Point currentTouchPoint = e.TouchDevice.GetTouchPoint(this).Position;

                // この部品の座標系における現行のマウス位置を取得
                Point currentInRectPoint = this.GetCoordinatePoint(currentTouchPoint);

                // 開始時とマウスの位置と今のマウスの位置情報の差分と共にDragCompletedをイベント送出
                this.RaiseEvent(new DragCompletedEventArgs(currentInRectPoint.X - this.touchDownInRectPoint.X, currentInRectPoint.Y - this.touchDownInRectPoint.Y, false));
            }
        }

        protected override void OnLostTouchCapture(TouchEventArgs e)
        {
            if (currentDevice != null && e.TouchDevice != null && e.TouchDevice.Id == currentDevice.Id)
            {
                this.currentDevice = null;

                // Capture lost before the touch up (touch up and CancelTouchDrag clear IsDragging
                // first) cancels the drag, as Thumb does for the mouse.
                if (this.IsDragging)
                {
                    IsDragging = false;
                    this.RaiseEvent(new DragCompletedEventArgs(this.preTouchInrectPoint.X - this.touchDownInRectPoint.X, this.preTouchInrectPoint.Y - this.touchDownInRectPoint.Y, true));
                }
            }

            base.OnLostTouchCapture(e);
        }


        /// <summary>
        /// Ends a drag in progress without a touch up, reporting the last mapped point seen with
        /// Canceled true; it does nothing when no drag or capture is active.
        /// </summary>
        public void CancelTouchDrag()
        {
            if (this.IsDragging && this.AreAnyTouchesCaptured)
            {
                //マウスキャプチャ開放
                IsDragging = false;
                this.ReleaseAllTouchCaptures();

                // 開始時とマウスの位置と今のマウスの位置情報の差分と共にDragCompletedをイベント送出
                this.RaiseEvent(new DragCompletedEventArgs(this.preTouchInrectPoint.X - this.touchDownInRectPoint.X, this.preTouchInrectPoint.Y - this.touchDownInRectPoint.Y, true));
            }
        }

        private Point GetCoordinatePoint(Point point)
        {
            // Tries the logical parent first, then the templated parent, then the visual parent,
            // so the mapping works both for thumbs placed directly and for thumbs inside a
            // template.
            UIElement parent = this.Parent as UIElement ?? this.TemplatedParent as UIElement;
            if (parent == null )
            {
                parent = this.VisualParent as UIElement;
            }
            return CalculateHelper.CalculateMoveInRect(WPFHelper.GetRect(parent), point);
        }
    }
}
