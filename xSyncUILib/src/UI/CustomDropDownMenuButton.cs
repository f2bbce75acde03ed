/*
 * A toggle button that opens and closes its DropDownContextMenu, placing the menu below itself or,
 * if that does not fit, above it. IsChecked is bound to the menu's IsOpen, so the button shows as
 * checked exactly while the menu is open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomDropDownMenuButton : ToggleButton
    {
        public CustomDropDownMenuButton()
        {
            // The path goes through this control's own property, so the binding also follows a
            // menu that is assigned later.
            Binding bind = new Binding("DropDownContextMenu.IsOpen");
            bind.Source = this;
            SetBinding(IsCheckedProperty, bind);
        }
        public ContextMenu DropDownContextMenu
        {
            get { return GetValue(DropDownContextMenuProperty) as ContextMenu; }
            set { SetValue(DropDownContextMenuProperty, value); }
        }

        public static readonly DependencyProperty DropDownContextMenuProperty = DependencyProperty.Register
            ("DropDownContextMenu", typeof(ContextMenu), typeof(CustomDropDownMenuButton),
            new UIPropertyMetadata(null));

        protected override void OnClick()
        {
            // With no menu a click does nothing. Base is not called, so ToggleButton never flips
            // IsChecked itself; it changes only through the binding.
            if (DropDownContextMenu == null)
            {
                return;
            }

            if (DropDownContextMenu.IsOpen)
            {
                DropDownContextMenu.IsOpen = false;
            }
            else
            {
                DropDownContextMenu.PlacementTarget = this;
                DropDownContextMenu.Placement = PlacementMode.Custom;
                DropDownContextMenu.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(PlacePopup);
                DropDownContextMenu.IsOpen = true;
            }
        }

        public CustomPopupPlacement[] PlacePopup(Size popupSize, Size targetSize, Point offset)
        {

            // Uses ActualHeight, so the offset is also right when layout sizes the button.
            CustomPopupPlacement placement1 =
                new CustomPopupPlacement(new Point(0, this.ActualHeight), PopupPrimaryAxis.Vertical);

            // Second placement, used when the first does not fit: the menu's bottom edge sits at
            // the button's top, so a menu 200 high goes to y = -200.
            CustomPopupPlacement placement2 =
                new CustomPopupPlacement(new Point(0, -DropDownContextMenu.RenderSize.Height), PopupPrimaryAxis.Vertical);
            return new CustomPopupPlacement[] { placement1, placement2 };
        }
    }
}
