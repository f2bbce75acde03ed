/*
 * List box that generates CustomListBoxItem containers and registers itself with its hosting
 * TouchWindowBase when loaded, unregistering when unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomListBox : ListBox
    {
        /// <summary>
        /// Cached host window; it stays null when the list is not inside a TouchWindowBase, and
        /// then no registration happens.
        /// </summary>
        private TouchWindowBase window = null;

        public CustomListBox() : base()
        {
            Stylus.SetIsPressAndHoldEnabled(this, false);
            this.Loaded += CustomListBox_Loaded;
            this.Unloaded += CustomListBox_Unloaded;
        }

        void CustomListBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.window == null)
            {
                this.window = Window.GetWindow(this) as TouchWindowBase;

                if (this.window != null)
                { 
                    this.window.AddTouchEnableControl(this);
                }
            }
        }

        void CustomListBox_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.window != null)
            {
                this.window.RemoveTouchEnableControl(this);
                this.window = null;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every generated container is a CustomListBoxItem, so items get tap-to-toggle
            // selection.
            return new CustomListBoxItem();
        }
    }
}
