/*
 * Shows a list of external display devices and lets the user add, select and remove them.
 * SetViewModel builds one WiviaDeviceItem control per entry in the view model's Devices
 * collection, and AddItem wires each control's events back into this class. A click anywhere in
 * the owning window outside the device panel clears the selection, and tapping an item makes it
 * the only selected one. Every add, remove or item setting change calls the view model's
 * OnSettingChanged. Leave events from items are forwarded through this control's own Leave event.
 */
using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Common.Utility;
using System;
using System.Windows;
using System.Windows.Input;

namespace Dorlaren.xSyncSettingLib.UI
{
    public partial class ExternalDeviceSettingControlExternalDisplay : SettingControlBase
    {
        /// <summary>
        /// Set only by SetViewModel; the mouse, tap, add and remove handlers read its Devices, so
        /// SetViewModel is expected to run before the user interacts.
        /// </summary>
        private ExternalDeviceSettingControlExternalDisplayViewModel ViewModel;
        public event EventHandler<MouseEventArgs> Leave;

        public ExternalDeviceSettingControlExternalDisplay()
        {
            this.InitializeComponent();
            this.Loaded += ExternalDeviceSettingControlExternalDisplay_Loaded;
            this.Unloaded += ExternalDeviceSettingControlExternalDisplay_Unloaded;
        }
        private Window window;
        /// <summary>
        /// Guards against subscribing to the window's mouse event twice when Loaded fires more than
        /// once.
        /// </summary>
        bool _internalLoaded = false;


        private void ExternalDeviceSettingControlExternalDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            if (_internalLoaded) return;
            _internalLoaded = true;

            // The window is kept so the Unloaded handler can detach from the same instance it
            // attached to.
            window = Window.GetWindow(this);
            if (window != null)
            {
                window.PreviewMouseDown += Window_PreviewMouseDown;
            }
        }

        private void ExternalDeviceSettingControlExternalDisplay_Unloaded(object sender, RoutedEventArgs e)
        {
            // Teardown proceeds only when WPFHelper.CheckControlUnloaded(sender) returns true.
            if (!WPFHelper.CheckControlUnloaded(sender)) return;
            _internalLoaded = false;

            // Drops all external subscribers to Leave.
            Leave = null;

            this.Loaded -= ExternalDeviceSettingControlExternalDisplay_Loaded;
            this.Unloaded -= ExternalDeviceSettingControlExternalDisplay_Unloaded;
            if (window != null)
            {
                window.PreviewMouseDown -= Window_PreviewMouseDown;
            }
        }
        
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Position relative to pnlDevices, so anything outside 0..ActualWidth by
            // 0..ActualHeight is a click elsewhere; for example X = -5 clears every item's
            // selection.
            var hitPoint = e.GetPosition(pnlDevices);
            if (hitPoint.X < 0 || hitPoint.Y < 0 || hitPoint.X > pnlDevices.ActualWidth || hitPoint.Y > pnlDevices.ActualHeight)
            {
                foreach (WiviaDeviceItemViewModel item in this.ViewModel.Devices)
                {
                    item.IsSelected = false;
                }
            }
        }

        public void SetViewModel(ExternalDeviceSettingControlExternalDisplayViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;

            // Items already in Devices get controls here without being added to the collection
            // again.
            foreach (WiviaDeviceItemViewModel itemViewModel in this.ViewModel.Devices)
            {
                AddItem(itemViewModel);
            }
        }

        /// <summary>
        /// Creates the control only; the caller decides whether the view model still needs adding
        /// to Devices, as btnAdd_Click does first. OnSettingChanged is raised once per item, so the
        /// initial load raises it once per device.
        /// </summary>
        private void AddItem(WiviaDeviceItemViewModel itemViewModel)
        {
            WiviaDeviceItem item = new WiviaDeviceItem();
            item.SetViewModel(itemViewModel);
            item.RemoveClick += item_RemoveClick;
            item.Tapped += item_Tapped;
            item.Leave += item_Leave;
            pnlDevices.Children.Add(item);

            this.ViewModel.OnSettingChanged();

            itemViewModel.SettingChanged += ItemViewModel_SettingChanged;
        }
        private void ItemViewModel_SettingChanged(object sender, EventArgs e)
        {
            this.ViewModel.OnSettingChanged();
        }

        private void item_Leave(object sender, MouseEventArgs e)
        {
            if (this.Leave != null)
                this.Leave(this, e);
        }

        /// <summary>
        /// Single selection: the tapped item's view model, matched by reference, becomes selected
        /// and all others are cleared.
        /// </summary>
        private void item_Tapped(object sender, MouseButtonEventArgs e)
        {
            WiviaDeviceItem item = sender as WiviaDeviceItem;


            foreach (WiviaDeviceItemViewModel itemVM in this.ViewModel.Devices)
            {
                if (itemVM == item.ViewModel)
                {
                    itemVM.IsSelected = true;
                }
                else
                {
                    itemVM.IsSelected = false;
                }
            }
        }

        private void item_RemoveClick(object sender, EventArgs e)
        {
            WiviaDeviceItem item = sender as WiviaDeviceItem;

            RemoveItem(item.ViewModel);
        }

        /// <summary>
        /// The control is found by matching its DataContext to the view model. If no child matches,
        /// nothing changes, and the view model also stays in Devices.
        /// </summary>
        private void RemoveItem(WiviaDeviceItemViewModel itemViewModel)
        {
            WiviaDeviceItem toRemoveItem = null;
            foreach (var c in this.pnlDevices.Children)
            {
                WiviaDeviceItem item = c as WiviaDeviceItem;
                if (item == null) continue;

                if (item.DataContext == itemViewModel)
                {
                    toRemoveItem = item;
                    break;
                }
            }

            if (toRemoveItem != null)
            {
                // Handlers are detached before removal so the removed control and its view model
                // no longer call back into this control.
                toRemoveItem.RemoveClick -= item_RemoveClick;
                toRemoveItem.Tapped -= item_Tapped;
                toRemoveItem.Leave -= item_Leave;
                toRemoveItem.ViewModel.SettingChanged -= ItemViewModel_SettingChanged;

                if (this.pnlDevices.Children.Contains(toRemoveItem))
                {
                    this.pnlDevices.Children.Remove(toRemoveItem);
                }
                if (this.ViewModel.Devices.Contains(itemViewModel))
                {
                    this.ViewModel.Devices.Remove(itemViewModel);
                }

                this.ViewModel.OnSettingChanged();
            }
        }
        #region EVENT

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            var dlg = WiviaTerminalAddDialog.CreateNewDialog(Window.GetWindow(this));
            // The device is created only when the dialog reports OK. It is added to Devices before
            // AddItem because AddItem only builds the control.
            dlg.OkClick += (object se, EventArgs ev) =>
            {
                WiviaDeviceItemViewModel itemViewModel = new WiviaDeviceItemViewModel();
                itemViewModel.IPAddress = dlg.GetIPAddressText();

                string pass = string.Empty;
                // A null or empty password is stored as an empty string, so Password is never null
                // here.
                if (dlg.GetPasswordText() == null || dlg.GetPasswordText().Equals(string.Empty))
                {
                    pass = "";
                }
                else
                {
                    pass = dlg.GetPasswordText();
                }
                itemViewModel.Password = pass;

                this.ViewModel.Devices.Add(itemViewModel);

                AddItem(itemViewModel);
            };
            dlg.ShowDialog();


        }



        #endregion

        private static int _createIdCounter = 0;
        internal static string CreateID()
        {
            // Built from the local time to the second plus a process-wide counter that is
            // incremented before use. The third call in a given second yields the form
            // yyyyMMddHHmmss_3, so IDs created in the same second still differ.
            return DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + (++_createIdCounter);
        }
    }
}
