/*
 * Shows one watched folder as a vertically draggable item bound to its view model. The remove
 * button only raises RemoveClick, so the parent list does the actual removal. The edit button
 * renames the folder in place through a dialog and ChangeViewName, which also raises the item's
 * SettingChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// SettingControlDirectoryWatchItem.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingControlDirectoryWatchItem : ItemBase
    {
        /// <summary>
        /// Must be set through SetViewModel before the edit button is used; the parent list also
        /// reads it in its tap and remove handlers.
        /// </summary>
        public SettingControlDirectoryWatchItemViewModel ViewModel;


        public event EventHandler RemoveClick;

        protected void OnRemoveClick()
        {
            if (RemoveClick != null)
            {
                RemoveClick(this, EventArgs.Empty);
            }
        }

        public SettingControlDirectoryWatchItem()
        {
            InitializeComponent();
            DragOrientation = DRAG_ORIENTATION.Vertical;
        }

        public void SetViewModel(SettingControlDirectoryWatchItemViewModel viewModel)
        {
            this.ViewModel = viewModel;
            base.DataContext = viewModel;
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            OnRemoveClick();
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            DirectoryWatchNameDialog dlgname = DirectoryWatchNameDialog.CreateRenameDialog(Window.GetWindow(this), ViewModel.ViewName);
            dlgname.OkClick += (s, ev) =>
            {
                ViewModel.ChangeViewName(dlgname.GetText());
            };
            dlgname.ShowDialog();
        }
    }
}
