/*
 * Manages the list of watched folders in the settings panel, with one
 * SettingControlDirectoryWatchItem row for each entry of the view model's WatchItems. SetViewModel
 * builds rows for the entries already present. The add button runs a folder picker, refuses
 * folders under the application or program data directories and asks for a display name before the
 * entry goes into WatchItems and its row into the panel. Row events drive exclusive selection,
 * removal and the control's own Leave event, and every add, remove or item change calls the view
 * model's OnSettingChanged. A hook on the host window's PreviewMouseDown clears selection when a
 * click lands outside the list.
 */
using Dorlaren.xSyncUILib.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// CommonSettingMonitoringFolder.xaml の相互作用ロジック
    /// </summary>
    public partial class CommonSettingMonitoringFolder : SettingControlBase
    {
        /// <summary>
        /// Set by SetViewModel. The add, remove, tap and setting-change paths all dereference it,
        /// so it must be set before the user works with the rows; only the outside-click handler
        /// checks it for null.
        /// </summary>
        private SettingControlDirectoryWatchViewModel ViewModel;
        /// <summary>
        /// Raised with this control as sender whenever any row raises its own Leave; its
        /// subscribers are dropped on unload.
        /// </summary>
        public event EventHandler<MouseEventArgs> Leave;


        /// <summary>
        /// The window found at first load, kept so that the same window's PreviewMouseDown handler
        /// can be detached on unload.
        /// </summary>
        private Window window;
        /// <summary>
        /// Keeps the window hook from being attached twice if Loaded fires again for this instance;
        /// reset on unload.
        /// </summary>
        private bool _internalLoaded = false;
        /// <summary>
        /// Shared by all instances and never reset, so IDs from CreateID differ within one process
        /// even when two are made in the same second.
        /// </summary>
        private static int _createIdCounter = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonSettingMonitoringFolder()
        {
            InitializeComponent();

            this.Loaded += CommonSettingMonitoringFolder_Loaded;
            this.Unloaded += CommonSettingMonitoringFolder_Unloaded;

        }
        #region << コントロールロードハンドラー >>

        /// <summary>
        /// UserControlロードハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommonSettingMonitoringFolder_Loaded(object sender, RoutedEventArgs e)
        {
            if (_internalLoaded) return;

            _internalLoaded = true;

            // Window.GetWindow returns null when the control is not inside a window; in that case
            // no outside-click hook is set.
            window = Window.GetWindow(this);
            if (window != null)
            {
                window.PreviewMouseDown += Window_PreviewMouseDown;

            }
        }

        /// <summary>
        /// UserControlアンロードハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommonSettingMonitoringFolder_Unloaded(object sender, RoutedEventArgs e)
        {
            // Everything stays attached when the helper's check on the sender does not pass.
            if (!QualaTo.xSyncClassroom.Common.Utility.WPFHelper.CheckControlUnloaded(sender)) return;

            _internalLoaded = false;


            Leave = null;

            // After this, later Loaded and Unloaded events of this instance run neither handler.
            this.Loaded -= CommonSettingMonitoringFolder_Loaded;
            this.Unloaded -= CommonSettingMonitoringFolder_Unloaded;

            if (window != null)
            {
                // Detaching lets the window stop holding a reference to this control through its
                // event.
                window.PreviewMouseDown -= Window_PreviewMouseDown;

            }

        }
        #endregion

        /// <summary>
        /// ウィンドウのマウスダウンハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The position is measured relative to the folder list, so anything outside
            // 0..ActualWidth by 0..ActualHeight counts as off the list. For a list 300 wide, a
            // click at X = 320 or X = -4 clears every selection, while a click at X = 150 within
            // the height leaves the selection to the row handlers.
            var pos = e.GetPosition(this.pnlFolders);

            if (pos.X < 0 || pos.Y < 0 || pos.X > this.pnlFolders.ActualWidth || pos.Y > this.pnlFolders.ActualHeight)
            {
                if (ViewModel != null)
                {
                    foreach (var item in ViewModel.WatchItems)
                    {
                        item.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// データソースの設定
        /// </summary>
        /// <param name="viewModel"></param>
        public void SetViewModel(SettingControlDirectoryWatchViewModel viewModel)
        {
            // Each existing entry gets a row. Because AddItem calls OnSettingChanged, a model with
            // three entries raises it three times here and an empty model raises it not at all.
            ViewModel = viewModel;

            this.DataContext = ViewModel;

            foreach (var item in ViewModel.WatchItems)
            {
                this.AddItem(item);
            }
        }

        /// <summary>
        /// 監視フォルダの追加
        /// </summary>
        /// <param name="itemViewModel"></param>
        private void AddItem(SettingControlDirectoryWatchItemViewModel itemViewModel)
        {
            // The entry is expected to be in WatchItems already; this only builds the row and
            // wires its events and never adds to the collection.
            SettingControlDirectoryWatchItem item = new SettingControlDirectoryWatchItem();
            item.SetViewModel(itemViewModel);
            item.RemoveClick += new EventHandler(item_RemoveClick);
            item.Tapped += new EventHandler<MouseButtonEventArgs>(item_Tapped);
            item.Leave += new EventHandler<MouseEventArgs>(item_Leave);
            this.pnlFolders.Children.Add(item);

            // Raised after the row is in the panel and before the entry's own change event is
            // hooked.
            ViewModel.OnSettingChanged();

            // From here on, a change inside the entry is forwarded to the panel's view model
            // through ItemViewModel_SettingChanged.
            itemViewModel.SettingChanged += ItemViewModel_SettingChanged;
        }

        /// <summary>
        /// 設定値変更ハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemViewModel_SettingChanged(object sender, EventArgs e)
        {
            ViewModel.OnSettingChanged();
        }

        /// <summary>
        /// Passes a row's Leave on to this control's listeners with this control as sender and the
        /// same mouse arguments.
        /// </summary>
        private void item_Leave(object sender, MouseEventArgs e)
        {
            if (this.Leave != null)
            {
                this.Leave(this, e);
            }
        }

        /// <summary>
        /// item クリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_Tapped(object sender, MouseButtonEventArgs e)
        {
            // Selection is exclusive: the entry that is the same reference as the tapped row's
            // ViewModel is selected and every other entry is cleared, so tapping the second of
            // three rows leaves exactly that one selected.
            SettingControlDirectoryWatchItem item = sender as SettingControlDirectoryWatchItem;

            foreach (var _item in ViewModel.WatchItems)
            {
                if (_item == item.ViewModel)
                    _item.IsSelected = true;
                else
                    _item.IsSelected = false;
            }
        }

        /// <summary>
        /// remove クリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_RemoveClick(object sender, EventArgs e)
        {
            SettingControlDirectoryWatchItem item = sender as SettingControlDirectoryWatchItem;

            RemoveItem(item.ViewModel);
        }

        /// <summary>
        /// 監視フォルダの削除
        /// </summary>
        /// <param name="itemViewModel"></param>
        private void RemoveItem(SettingControlDirectoryWatchItemViewModel itemViewModel)
        {
            // The row is found by comparing each child's DataContext with the entry by reference,
            // and children that are not rows are skipped. When nothing matches, the panel and
            // WatchItems stay unchanged and no change is raised.
            SettingControlDirectoryWatchItem item = null;

            foreach (var _item in this.pnlFolders.Children)
            {
                var _itemView = _item as SettingControlDirectoryWatchItem;
                if (_itemView != null)
                {
                    if (_itemView.DataContext == itemViewModel)
                    {
                        item = _itemView;
                        break;
                    }
                }
            }

            if (item != null)
            {
                // New delegate instances still remove the handlers, because delegates compare
                // equal by target and method.
                item.RemoveClick -= new EventHandler(item_RemoveClick);
                item.Tapped -= new EventHandler<MouseButtonEventArgs>(item_Tapped);
                item.Leave -= new EventHandler<MouseEventArgs>(item_Leave);
                item.ViewModel.SettingChanged -= ItemViewModel_SettingChanged;

                if (this.pnlFolders.Children.Contains(item))
                {
                    this.pnlFolders.Children.Remove(item);
                }


                // The entry leaves WatchItems here, so callers pass only the entry. The Contains
                // checks make removal a no-op for any list that no longer holds it.
                if (ViewModel.WatchItems.Contains(itemViewModel))
                {
                    ViewModel.WatchItems.Remove(itemViewModel);
                }


                ViewModel.OnSettingChanged();

            }
        }

        /// <summary>
        /// 監視フォルダ追加ボタンクリックハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            FolderSelectDialog dlg = new FolderSelectDialog();

            dlg.Title = Application.Current.Resources["str_SelectDialog_FolderWatch_Title"] as string;
            // The picker is owned by the host window's handle, and only a result of true
            // continues; false or null ends the click with nothing added.
            if (dlg.ShowDialog((QualaTo.xSyncClassroom.Common.Utility.WPFHelper.GetHWND(Window.GetWindow(this)))) == true)
            {
                // A prefix match on whole folder names, in any letter case, so a folder inside
                // either data directory is refused as well as the directory itself; an error
                // dialog is shown and nothing is added.
                string selectedPath = dlg.SelectedPath.TrimEnd('\\') + "\\";
                if (selectedPath.StartsWith(SettingUIStatus.ApplicationDataDirectory.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase) ||
                    selectedPath.StartsWith(SettingUIStatus.ProgramDataDirectory.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
                {
                    string title = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                    string msg = Application.Current.Resources["str_SettingDialog_DirectoryWatch_AddError"] as string;
                    CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, msg, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);
                    return;
                }

                // The name dialog is prefilled with the last segment of the chosen path, for
                // example Class1 for a path ending in \Class1.
                DirectoryWatchNameDialog dlgname = DirectoryWatchNameDialog.CreateNewDialog(Window.GetWindow(this), Path.GetFileName(dlg.SelectedPath));
                // ユニークIDの生成

                dlgname.OkClick += (se, ev) =>
                    {
                        // Each entry gets an ID from SettingControlDirectoryWatch.CreateID and a
                        // new GUID string. It is added to WatchItems before AddItem because
                        // AddItem only builds the row.
                        SettingControlDirectoryWatchItemViewModel itemViewModel = new SettingControlDirectoryWatchItemViewModel()
                        {
                            Path = dlg.SelectedPath,
                            ViewName = dlgname.GetText(),
                            ID = SettingControlDirectoryWatch.CreateID(),
                            GUID = Guid.NewGuid().ToString(),
                        };

                        // ModelViewに追加
                        ViewModel.WatchItems.Add(itemViewModel);

                        // Viewに追加
                        AddItem(itemViewModel);
                    };

                // OkClick is attached before the dialog is shown, so confirming the name adds the
                // entry.
                dlgname.ShowDialog();
            }
        }

        /// <summary>
        /// IDを生成して返す
        /// </summary>
        /// <returns></returns>
        internal static string CreateID()
        {
            // IDs take the form yyyyMMddHHmmss_N, from local time plus the pre-incremented
            // counter. The first ID of the process therefore ends in _1, and two IDs made in the
            // same second differ only in N.
            return DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + (++_createIdCounter);
        }
    }
}
