/*
 * Keeps a list of watched folders in step with its view model. SetViewModel creates one
 * SettingControlDirectoryWatchItem in pnlFolders for each entry in WatchItems. Each later add or
 * remove updates both the panel and WatchItems. Selection is single: tapping an item selects only
 * that one, and a mouse press anywhere in the window outside the panel clears every selection.
 * Leave events from the items are passed on as this control's Leave. SetViewModel must run before
 * any click, because the handlers read ViewModel without a null check.
 */
using Dorlaren.xSyncUILib;
using Dorlaren.xSyncUILib.UI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

using System.IO;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// SettingControlDirectoryWatch.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingControlDirectoryWatch : SettingControlBase
    {
        SettingControlDirectoryWatchViewModel ViewModel;

        /// <summary>
        /// The window is stored on Loaded so that Unloaded can detach the same PreviewMouseDown
        /// handler from it.
        /// </summary>
        Window window;
        /// <summary>
        /// Guards against Loaded firing more than once, which would attach a second
        /// PreviewMouseDown handler to the window.
        /// </summary>
        bool _internalLoaded = false;

        public event EventHandler<MouseEventArgs> Leave;

        public SettingControlDirectoryWatch()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SettingControlDirectoryWatch_Loaded);
            this.Unloaded += new RoutedEventHandler(SettingControlDirectoryWatch_Unloaded);
        }

        void SettingControlDirectoryWatch_Loaded(object sender, RoutedEventArgs e)
        {
            if (_internalLoaded == true)
            {
                return;
            }
            _internalLoaded = true;
            window = Window.GetWindow(this);
            if (window != null)
            {
                window.PreviewMouseDown += new MouseButtonEventHandler(Window_PreviewMouseDown);
            }
        }

        void SettingControlDirectoryWatch_Unloaded(object sender, RoutedEventArgs e)
        {
            // Returns early unless the helper confirms the unload. Otherwise it clears the Leave
            // subscribers, detaches its own Loaded and Unloaded handlers, and unhooks the window
            // handler, so a later reload does not hook the window again.
            if(QualaTo.xSyncClassroom.Common.Utility.WPFHelper.CheckControlUnloaded(sender) == false)
            {
                return;
            }
            _internalLoaded = false;
            Leave = null;
            this.Loaded -= new RoutedEventHandler(SettingControlDirectoryWatch_Loaded);
            this.Unloaded -= new RoutedEventHandler(SettingControlDirectoryWatch_Unloaded);
            if (window != null)
            {
                window.PreviewMouseDown -= new MouseButtonEventHandler(Window_PreviewMouseDown);
            }
        }

        void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The position is relative to the panel, so any point outside 0..ActualWidth by
            // 0..ActualHeight counts as outside; for example, a press at (-3, 40) clears
            // IsSelected on every item. Because this is a preview event, it runs even when a child
            // control handles the press.
            Point point = e.GetPosition(pnlFolders);
            if (point.X < 0 || point.Y < 0 || point.X > pnlFolders.ActualWidth || point.Y > pnlFolders.ActualHeight)
            {
                foreach (var item in ViewModel.WatchItems)
                {
                    item.IsSelected = false;
                }
            }
        }

        public void SetViewModel(SettingControlDirectoryWatchViewModel viewModel)
        {
            ViewModel = viewModel;
            base.DataContext = ViewModel;
            // The panel is not cleared here, so each call appends one control for every item
            // already in WatchItems.
            foreach (var item in ViewModel.WatchItems)
            {
                AddItem(item);
            }
        }

        private void AddItem(SettingControlDirectoryWatchItemViewModel itemViewModel)
        {
            var item = new SettingControlDirectoryWatchItem();
            item.SetViewModel(itemViewModel);
            // RemoveItem detaches these three handlers again.
            item.RemoveClick += item_RemoveClick;
            item.Tapped += item_Tapped;
            item.Leave += item_Leave;
            pnlFolders.Children.Add(item);
        }

        void item_Leave(object sender, MouseEventArgs e)
        {
            if (Leave != null)
            {
                Leave(this, e);
            }
        }

        void item_Tapped(object sender, MouseButtonEventArgs e)
        {
            var item = sender as SettingControlDirectoryWatchItem;
            // Compares by reference with the tapped control's view model, so at most that one item
            // ends up selected.
            foreach (var it in ViewModel.WatchItems)
            {
                if (it == item.ViewModel)
                {
                    it.IsSelected = true;
                }
                else
                {
                    it.IsSelected = false;
                }
            }
        }

        void item_RemoveClick(object sender, EventArgs e)
        {
            var item = sender as SettingControlDirectoryWatchItem;
            RemoveItem(item.ViewModel);
        }

        private void RemoveItem(SettingControlDirectoryWatchItemViewModel itemViewModel)
        {
            SettingControlDirectoryWatchItem removeItem = null;
            // Finds the control by its DataContext, which
            // SettingControlDirectoryWatchItem.SetViewModel sets to the item view model; the first
            // match wins. If nothing matches, WatchItems is left unchanged.
            foreach (var item in pnlFolders.Children)
            {
                var it = item as SettingControlDirectoryWatchItem;
                if (it != null)
                {
                    if (it.DataContext == itemViewModel)
                    {
                        removeItem = it;
                        break;
                    }
                }
            }

            if (removeItem != null)
            {
                // The handlers are detached before removal so the removed control no longer calls
                // back into this one.
                removeItem.RemoveClick -= item_RemoveClick;
                removeItem.Tapped -= item_Tapped;
                removeItem.Leave -= item_Leave;
                if (pnlFolders.Children.Contains(removeItem))
                {
                    pnlFolders.Children.Remove(removeItem);
                }
                if (ViewModel.WatchItems.Contains(itemViewModel))
                {
                    ViewModel.WatchItems.Remove(itemViewModel);
                }
            }

        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new FolderSelectDialog();
            dlg.Title = Application.Current.Resources["str_SelectDialog_FolderWatch_Title"] as string;
            var result = dlg.ShowDialog(QualaTo.xSyncClassroom.Common.Utility.WPFHelper.GetHWND(Window.GetWindow(this)));
            if (result == true)
            {
                // Giving both sides exactly one trailing backslash makes the prefix test match
                // whole folders: "C:\App" and "C:\App\" both become "C:\App\", and a sibling
                // "C:\AppX\" does not start with "C:\App\". Folders under the application data or
                // program data directory are refused, compared case-insensitively.
                string selectedPath = dlg.SelectedPath.TrimEnd('\\') + "\\";
                if (selectedPath.StartsWith(SettingUIStatus.ApplicationDataDirectory.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase) ||
                    selectedPath.StartsWith(SettingUIStatus.ProgramDataDirectory.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
                {
                    var str_Title = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                    var str_Text = Application.Current.Resources["str_SettingDialog_DirectoryWatch_AddError"] as string;
                    CustomCommonDialog.ShowDialog(Window.GetWindow(this), str_Title, str_Text, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);
                    return;
                }

                // The name dialog is prefilled with the last segment of the chosen path. The item
                // is created, added to WatchItems and shown only when the user confirms. Its Path
                // is the raw selection, not the backslash-normalised string.
                var dlgname = DirectoryWatchNameDialog.CreateNewDialog(Window.GetWindow(this), System.IO.Path.GetFileName(dlg.SelectedPath));
                dlgname.OkClick += (s, ev) =>
                {
                    var item = new SettingControlDirectoryWatchItemViewModel()
                    {
                        Path = dlg.SelectedPath,
                        ViewName = dlgname.GetText(),
                        ID = CreateID()
                        ,
                        GUID = Guid.NewGuid().ToString()
                    };
                    ViewModel.WatchItems.Add(item);
                    AddItem(item);
                };
                dlgname.ShowDialog();
            }
        }

        /// <summary>
        /// Shared by all instances and never reset, so IDs created within the same second still
        /// differ.
        /// </summary>
        private static int _createIdCounter = 0;

        /// <summary>
        /// Builds the local time to the second, then "_" and the next counter value; the third call
        /// in the process ends in "_3".
        /// </summary>
        internal static string CreateID()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + (_createIdCounter = _createIdCounter + 1);
        }
    }
}
