/*
 * A WPF user control around the Windows API Code Pack ExplorerBrowser. Navigation buttons and an
 * editable address box drive the browser, and every navigation forces thumbnail view while keeping
 * the last icon size. Selected and checked items are resolved through shortcuts and filtered by
 * ExtArray into SelectionFiles, and FileSelectionChanged is raised after each change. An open
 * request on a file raises FileOpenRequest asynchronously. The browser's events are attached on
 * Loaded and detached on Unloaded. The static LastPath lets the next instance reopen the folder of
 * the previous one, and the browser is disposed when its window closes.
 */
using Microsoft.WindowsAPICodePack.Controls;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using Dorlaren.xSyncUILib.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Explorer = Microsoft.WindowsAPICodePack.Controls.WindowsPresentationFoundation;
using Microsoft.WindowsAPICodePack.Controls.WindowsPresentationFoundation;

namespace Dorlaren.xSyncUILib.UI.Explorer
{
    /// <summary>
    /// CustomExplorerBrowser.xaml 的互動邏輯
    /// </summary>
    public partial class CustomExplorerBrowser : UserControl
    {
        /// <summary>
        /// Set from each completed navigation and copied into LastPath when the control unloads.
        /// </summary>
        public string CurrentParsingName = null;
        private string CurrentName = null;
        /// <summary>
        /// Static, so it is shared by all instances; it is null until an instance has been
        /// unloaded.
        /// </summary>
        private static string LastPath = null;

        /// <summary>
        /// Plain items give their own parsing name, and shortcuts give their target path. The
        /// result is null for a null object or a shortcut whose target property is absent, and
        /// callers drop those.
        /// </summary>
        private static string LinkToFilePath(ShellObject obj)
        {
            if (obj == null)
            {
                return null;
            }
            if (obj.IsLink == false)
            {
                return obj.ParsingName;
            }

            return obj.Properties.System.Link?.TargetParsingPath?.Value;
        }

        /// <summary>
        /// Suffixes compared case-insensitively against whole paths (".jpg" matches "A.JPG"); with
        /// an empty list no item passes the filter, so SelectionFiles stays empty.
        /// </summary>
        public List<string> ExtArray { get; set; }
        /// <summary>
        /// Cleared and refilled in place on every change, so a caller holding this list instance
        /// sees each update.
        /// </summary>
        public List<string> SelectionFiles { get; set; }

        /// <summary>
        /// The change callback runs only when the value differs from the previous one, so the
        /// default of true is not pushed to the browser by it.
        /// </summary>
        public static readonly DependencyProperty IsTreeViewEnabledProperty =
            DependencyProperty.Register(
            "IsTreeViewEnabled",
            typeof(bool),
            typeof(CustomExplorerBrowser),
            new PropertyMetadata(true, OnIsTreeViewEnabledChanged));

        public bool IsTreeViewEnabled
        {
            get { return (bool)GetValue(IsTreeViewEnabledProperty); }
            set { SetValue(IsTreeViewEnabledProperty, value); }
        }


        private static void OnIsTreeViewEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomExplorerBrowser).SetTreeView((bool)e.NewValue);
        }


        public static readonly DependencyProperty IsAddressBarEnabledProperty =
            DependencyProperty.Register(
            "IsAddressBarEnabled",
            typeof(bool),
            typeof(CustomExplorerBrowser),
            new PropertyMetadata(true, OnIsAddressBarEnabled));

        public bool IsAddressBarEnabled
        {
            get { return (bool)GetValue(IsAddressBarEnabledProperty); }
            set { SetValue(IsAddressBarEnabledProperty, value); }
        }

        private static void OnIsAddressBarEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomExplorerBrowser).SetAddressBar((bool)e.NewValue);
        }


        public static readonly DependencyProperty SingleSelectionProperty =
            DependencyProperty.Register(
            "SingleSelection",
            typeof(bool),
            typeof(CustomExplorerBrowser),
            new PropertyMetadata(true, OnSingleSelectionChanged));

        public bool SingleSelection
        {
            get { return (bool)GetValue(SingleSelectionProperty); }
            set { SetValue(SingleSelectionProperty, value); }
        }

        private static void OnSingleSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomExplorerBrowser).SetSingleSelection((bool)e.NewValue);
        }

        public event EventHandler FileSelectionChanged;
        public event EventHandler<FileOpenRequestEventArgs> FileOpenRequest;

        /// <summary>
        /// Thumbnail size reapplied after each navigation; Navigate(string) refreshes it from the
        /// browser before navigating.
        /// </summary>
        private int previousIconSize = 96;

        public CustomExplorerBrowser()
        {
            InitializeComponent();

            ExtArray = new List<string>();
            SelectionFiles = new List<string>();

            // Panes are fixed here; CheckSelect turns on item checkboxes, whose state feeds
            // CheckedItems in the selection logic.
            SetCommandsView(true);
            SetDetailView(false);
            SetAdQueryView(false);
            SetQueryView(false);
            SetPreviewView(false);
            explorer.AutoArrange = true;
            explorer.NoColumnHeader = true;
            // Enable Multi Checkbox
            explorer.CheckSelect = true;

            // Called before any navigation so back, forward and up start out reflecting an empty
            // navigation log.
            SetNavigateUI();

            this.Loaded += CustomExplorerBrowser_Loaded;
            this.Unloaded += CustomExplorerBrowser_Unloaded;
        }

        private void CustomExplorerBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed on every Loaded and removed on every Unloaded, so repeated load/unload
            // cycles never stack handlers.
            explorer.ExplorerBrowserControl.SelectionChanged += ExplorerBrowserControl_SelectionChanged;
            // check
            explorer.ExplorerBrowserControl.CheckedChanged += ExplorerBrowserControl_CheckedChanged;

            explorer.ExplorerBrowserControl.NavigationPending += ExplorerBrowserControl_NavigationPending;
            explorer.ExplorerBrowserControl.ViewEnumerationComplete += ExplorerBrowserControl_ViewEnumerationComplete;
            explorer.ExplorerBrowserControl.NavigationComplete += ExplorerBrowserControl_NavigationComplete;
            explorer.ExplorerBrowserControl.NavigationFailed += ExplorerBrowserControl_NavigationFailed;
            explorer.ExplorerBrowserControl.OpenRequest += ExplorerBrowserControl_OpenRequest;

            // Directory.Exists returns false for null, so the first instance, or one whose last
            // folder has gone, opens Documents.
            if (Directory.Exists(LastPath))
            {
                ShellObject obj = ShellObject.FromParsingName(LastPath);
                Navigate(obj);
            }
            else
            {
                Navigate((ShellObject)KnownFolders.Documents);
            }

            // ActualWidth is only measured once layout has run, which is why this is set on Loaded
            // rather than in the constructor.
            txtPath.Width = AddressArea.ActualWidth;

            // The browser is disposed when the window closes, not on Unloaded, so a control that is
            // unloaded and loaded again (a tab switched away and back) still has a live browser.
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                // Removing before adding keeps exactly one Closed handler however many times the
                // control is loaded in the same window.
                window.Closed -= Window_Closed;
                window.Closed += Window_Closed;
            }
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            explorer.Dispose();
        }
        private void CustomExplorerBrowser_Unloaded(object sender, RoutedEventArgs e)
        {
            explorer.ExplorerBrowserControl.SelectionChanged -= ExplorerBrowserControl_SelectionChanged;
            explorer.ExplorerBrowserControl.CheckedChanged -= ExplorerBrowserControl_CheckedChanged;
            explorer.ExplorerBrowserControl.NavigationPending -= ExplorerBrowserControl_NavigationPending;
            explorer.ExplorerBrowserControl.ViewEnumerationComplete -= ExplorerBrowserControl_ViewEnumerationComplete;
            explorer.ExplorerBrowserControl.NavigationComplete -= ExplorerBrowserControl_NavigationComplete;
            explorer.ExplorerBrowserControl.NavigationFailed -= ExplorerBrowserControl_NavigationFailed;
            explorer.ExplorerBrowserControl.OpenRequest -= ExplorerBrowserControl_OpenRequest;

            // The location is saved for the next instance; the browser is disposed only when the
            // window closes (Window_Closed), since this control may be loaded again.
            LastPath = CurrentParsingName;
        }
        /// <summary>
        /// Entry point for typed paths. Any exception, such as an unparsable path, is logged, and
        /// the buttons are reset so the Update button reappears.
        /// </summary>
        public void Navigate(string path)
        {
            try
            {
                Trace.WriteLine("Navigate " + explorer.ViewMode + " " + explorer.ThumbnailSize);
                // Saves the current size so NavigationComplete can restore it after the browser
                // switches to the new folder.
                previousIconSize = explorer.ThumbnailSize;
                ShellObject shellObj = ShellObject.FromParsingName(path);
                Navigate(shellObj);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Navigate Error \n" + e.ToString());
                SetNavigateUI();
            }
        }

        private void Navigate(ShellObject shellObj)
        {
            explorer.ExplorerBrowserControl.Navigate(shellObj);
        }

        /// <summary>
        /// Does nothing when CanNavigateUpper is false, so it is safe to call at a root or before
        /// the first navigation.
        /// </summary>
        private void NavigateUpper()
        {
            if (CanNavigateUpper() == true)
            {
                ShellObject shellObj = explorer.ExplorerBrowserControl.NavigationLog.CurrentLocation.Parent;
                Navigate(shellObj);
            }
        }

        /// <summary>
        /// False when there is no current location yet or the current location has no parent.
        /// </summary>
        private bool CanNavigateUpper()
        {
            ShellObject curLocate = explorer.ExplorerBrowserControl.NavigationLog.CurrentLocation;
            if (curLocate == null)
            {
                return false;
            }
            if (curLocate.Parent == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Also switches the address box back to showing Update instead of Navigate, undoing what
        /// txtPath_TextChanged does.
        /// </summary>
        private void SetNavigateUI()
        {
            btnBackward.IsEnabled = explorer.ExplorerBrowserControl.NavigationLog.CanNavigateBackward;
            btnForward.IsEnabled = explorer.ExplorerBrowserControl.NavigationLog.CanNavigateForward;
            btnUpper.IsEnabled = CanNavigateUpper();
            btnNavigate.Visibility = Visibility.Collapsed;
            btnUpdate.Visibility = Visibility.Visible;
        }

        private void ExplorerBrowserControl_NavigationPending(object sender, NavigationPendingEventArgs e)
        {
        }

        private void ExplorerBrowserControl_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            SetNavigateUI();
        }

        private void ExplorerBrowserControl_NavigationComplete(object sender, NavigationCompleteEventArgs e)
        {
            Trace.WriteLine("ExplorerBrowserControl_NavigationComplete " + explorer.ViewMode + " " + explorer.ThumbnailSize);

            // View mode is forced to thumbnails after every navigation; a non-positive saved size
            // leaves the browser's size unchanged.
            explorer.ExplorerBrowserControl.ContentOptions.ViewMode = ExplorerBrowserViewMode.Thumbnail;
            if (previousIconSize > 0)
            {
                explorer.ExplorerBrowserControl.ContentOptions.ThumbnailSize = previousIconSize;
            }
            // Must run before SetNavigateUI. Setting txtPath.Text fires TextChanged, which shows
            // the Navigate button, and SetNavigateUI then restores Update.
            SetCurrentPath(e.NewLocation);
            SetNavigateUI();
        }

        private void ExplorerBrowserControl_ViewEnumerationComplete(object sender, EventArgs e)
        {
        }

        private void ExplorerBrowserControl_SelectionChanged(object sender, EventArgs e)
        {
            OnSelectionChangedProc();
        }

        private void ExplorerBrowserControl_CheckedChanged(object sender, EventArgs e)
        {
            OnSelectionChangedProc();
        }

        /// <summary>
        /// Flattens the collections in order, resolving shortcuts and dropping nulls and
        /// duplicates. An item that is both selected and checked appears once, at its first
        /// position.
        /// </summary>
        private List<string> GetSelectionAndCheckedFiles(List<ShellObjectCollection> collectionList)
        {
            List<string> fileList = new List<string>();
            foreach (ShellObjectCollection collect in collectionList)
            {
                var enumobj = collect.GetEnumerator();
                while (enumobj.MoveNext())
                {
                    var obj = enumobj.Current;
                    ShellObject shellObj = obj as ShellObject;

                    var selectPath = LinkToFilePath(shellObj);

                    if (selectPath != null && fileList.Contains(selectPath) == false)
                    {
                        fileList.Add(selectPath);
                    }
                }
            }

            return fileList;
        }

        // selection or checked
        private void OnSelectionChangedProc()
        {
            List<ShellObjectCollection> collectionList = new List<ShellObjectCollection>();

            ShellObjectCollection selectedCollect = explorer.ExplorerBrowserControl.SelectedItems;
            if (selectedCollect != null)
            {
                collectionList.Add(selectedCollect);
            }
            ShellObjectCollection checkedCollect = explorer.ExplorerBrowserControl.CheckedItems;
            if (checkedCollect != null)
            {
                collectionList.Add(checkedCollect);
            }

            List<string> fileList = new List<string>();
            foreach (var item in GetSelectionAndCheckedFiles(collectionList))
            {
                foreach (var ext in ExtArray)
                {
                    // Example: "C:\a\B.PNG" with ext ".png" matches after lowercasing. File.Exists
                    // then drops folders and broken shortcut targets. The break stops one file
                    // from being added twice when several extensions match.
                    if (item.ToLower().EndsWith(ext.ToLower()) && System.IO.File.Exists(item))
                    {
                        fileList.Add(item);
                        break;
                    }
                }
            }

            SelectionFiles.Clear();
            SelectionFiles.AddRange(fileList);

            if (this.FileSelectionChanged != null)
            {
                FileSelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Directories are navigated into only in one narrow case. Exactly one item must be
        /// selected, check-select mode must be on, and the directory must be that selected item.
        /// Every other directory is skipped. Each file marks the request handled and produces its
        /// own FileOpenRequest.
        /// </summary>
        private void ExplorerBrowserControl_OpenRequest(object sender, OpenRequestEventArgs e)
        {
            List<ShellObjectCollection> collectionList = new List<ShellObjectCollection>();

            ShellObjectCollection selectedCollect = explorer.ExplorerBrowserControl.SelectedItems;
            if (selectedCollect != null)
            {
                collectionList.Add(selectedCollect);
            }
            ShellObjectCollection checkedCollect = explorer.ExplorerBrowserControl.CheckedItems;
            if (checkedCollect != null)
            {
                collectionList.Add(checkedCollect);
            }

            foreach (var item in GetSelectionAndCheckedFiles(collectionList))
            {
                if (Directory.Exists(item))
                {
                    // Checked folders that are not the single selected item are skipped here, so
                    // checking several folders never navigates.
                    if (selectedCollect.Count != 1 || explorer.CheckSelect == false)
                    {
                        continue;
                    }
                    // Resolved through LinkToFilePath like item, so a shortcut to a folder
                    // compares by its target path.
                    string curDirPath = LinkToFilePath(selectedCollect.First());
                    if (item != curDirPath)
                    {
                        continue;
                    }
                    Navigate(item);
                    return;
                }
                // Set for each file even when no FileOpenRequest subscriber exists.
                e.Handled = true;
                if (string.IsNullOrEmpty(item) == false && FileOpenRequest != null)
                {
                    // BeginInvoke posts the event to the dispatcher, so subscribers run after this
                    // open request has returned.
                    Dispatcher.BeginInvoke(FileOpenRequest, this, new FileOpenRequestEventArgs(item));
                }
            }
        }


        private void SetCurrentPath(ShellObject shellObj)
        {
            CurrentParsingName = shellObj.ParsingName;
            CurrentName = shellObj.Name;
            txtPath.Text = GetPath(CurrentName, CurrentParsingName);
        }

        /// <summary>
        /// Shows the full path when the display name equals its last segment. Example:
        /// "C:\Data\Photos" named "Photos" gives "C:\Data\Photos", while the same folder shown as
        /// "Pictures" gives just "Pictures".
        /// </summary>
        private string GetPath(string viewName, string parsingName)
        {
            string fileName = System.IO.Path.GetFileName(parsingName);
            if (viewName == fileName)
            {
                return parsingName;
            }
            else
            {
                return viewName;
            }
        }

        private void SetTreeView(bool val)
        {
            explorer.NavigationPane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }

        /// <summary>
        /// The organize, commands and view panes are always shown or hidden together.
        /// </summary>
        private void SetCommandsView(bool val)
        {
            explorer.CommandsOrganizePane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
            explorer.CommandsPane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
            explorer.CommandsViewPane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }

        private void SetDetailView(bool val)
        {
            explorer.DetailsPane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }

        private void SetAdQueryView(bool val)
        {
            explorer.AdvancedQueryPane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }

        private void SetQueryView(bool val)
        {
            explorer.QueryPane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }

        private void SetPreviewView(bool val)
        {
            explorer.PreviewPane = (val == true) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }

        private void SetAddressBar(bool val)
        {
            addressbar.Visibility = (val == true) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SetSingleSelection(bool val)
        {
            explorer.SingleSelection = val;
        }

        private void btnBackward_Click(object sender, RoutedEventArgs e)
        {
            // The navigation log moves the browser, and the buttons and path are refreshed later
            // in NavigationComplete.
            explorer.ExplorerBrowserControl.NavigateLogLocation(NavigationLogDirection.Backward);
        }

        private void btnForward_Click(object sender, RoutedEventArgs e)
        {
            explorer.ExplorerBrowserControl.NavigateLogLocation(NavigationLogDirection.Forward);
        }

        private void btnUpper_Click(object sender, RoutedEventArgs e)
        {
            NavigateUpper();
        }

        private void btnNavigate_Click(object sender, RoutedEventArgs e)
        {
            Navigate(txtPath.Text);
        }
        /// <summary>
        /// Same call as btnNavigate; with unchanged text it re-navigates to the current folder,
        /// which reloads its contents.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Navigate(txtPath.Text);
        }

        private void txtPath_KeyDown(object sender, KeyEventArgs e)
        {
            // Empty text is ignored. Moving focus afterwards takes the caret out of the box once
            // the path is submitted.
            if (txtPath.Text != "" && e.Key == Key.Return)
            {
                Navigate(txtPath.Text);
                txtPath.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Any edit, including the one made by SetCurrentPath, swaps Update for Navigate until
        /// SetNavigateUI runs again.
        /// </summary>
        private void txtPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnNavigate.Visibility = Visibility.Visible;
            btnUpdate.Visibility = Visibility.Collapsed;
        }

        private void btnOSK_Click(object sender, RoutedEventArgs e)
        {
            KeyboardHelper.ShowSoftwareKeyboard();
        }


    }

    
}
