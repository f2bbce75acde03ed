/*
 * List box item that toggles its own selection on a touch tap rather than on press. A touch down
 * counts as a tap only when no other touch is recorded. A move of more than 20 units from the down
 * point, measured in the enclosing ScrollViewer, cancels the tap, and a touch up that is still a
 * tap flips IsSelected. Down points are kept per touch device id and dropped when that touch
 * leaves.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomListBoxItem : ListBoxItem
    {
        //TouchUp時に移動していないか確認するためのフラグ
        private bool isTap;

        /// <summary>
        /// Down point of each touch, keyed by device id, in the coordinates of the nearest logical
        /// ScrollViewer parent.
        /// </summary>
        Dictionary<int, Point> downPoint = new Dictionary<int, Point>();

        public CustomListBoxItem()
        {
            // Press-and-hold is turned off so that holding a finger does not become a right-click
            // gesture.
            Stylus.SetIsPressAndHoldEnabled(this, false);
            this.IsManipulationEnabled = true;
            this.FocusVisualStyle = null;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }

        
        private Point GetTouchPoint(TouchDevice device)
        {
            // Measuring against the ScrollViewer rather than the item means a finger that drags
            // the list along counts as moving, even though it stays still relative to the item.
            return device.GetTouchPoint(WPFHelper.FindLogicalParent<ScrollViewer>(this)).Position;
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            if (this.downPoint.Count == 0)
            {
                isTap = true;
            }
            else
            {
                isTap = false;
            }

            this.downPoint[e.TouchDevice.Id] = this.GetTouchPoint(e.TouchDevice);

            base.OnTouchDown(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            //上下にスライドされていた場合は選択を解除する
            if (isTap && downPoint.ContainsKey(e.TouchDevice.Id) == true)
            {
                Point startPoint = downPoint[e.TouchDevice.Id];
                Point currentPoint = GetTouchPoint(e.TouchDevice);

                if (CalculateHelper.CalculateDistance(startPoint, currentPoint) > 20)
                {
                    isTap = false;
                }

            }

            base.OnTouchMove(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            if (isTap)
            {
                isTap = false;
                // A tap toggles, so tapping an item that is already selected deselects it.
                this.IsSelected = !this.IsSelected;
                e.Handled = true;
            }
            
            base.OnTouchUp(e);
        }

        protected override void OnTouchLeave(TouchEventArgs e)
        {
            if (downPoint.ContainsKey(e.TouchDevice.Id))
            {
                downPoint.Remove(e.TouchDevice.Id);
            }
            isTap = false;
            base.OnTouchLeave(e);
        }
  
    }
}
