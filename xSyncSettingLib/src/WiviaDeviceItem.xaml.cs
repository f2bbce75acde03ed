/*
 * Visual item for one Wivia device entry, bound to a WiviaDeviceItemViewModel through
 * SetViewModel. The remove button only raises RemoveClick, leaving the actual removal to whoever
 * subscribes. The edit button opens an edit dialog preset with the current IP address and
 * password, and copies the entered values back into the view model on OK.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// WiviaDeviceItem.xaml の相互作用ロジック
    /// </summary>
    public partial class WiviaDeviceItem : ItemBase
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        public WiviaDeviceItemViewModel ViewModel;

        /// <summary>
        /// 削除クリックハンドラ
        /// </summary>
        public event EventHandler RemoveClick = null;

        /// <summary>
        /// 削除クリック処理
        /// </summary>
        protected void OnRemoveClick()
        {
            if (RemoveClick != null)
            {
                RemoveClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WiviaDeviceItem()
        {
            InitializeComponent();
            this.DragOrientation = DRAG_ORIENTATION.All;
        }

        /// <summary>
        /// ViewModelの設定
        /// </summary>
        /// <param name="viewModel">ViewModel</param>
        public void SetViewModel(WiviaDeviceItemViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// 削除ボタン（のイベント）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            OnRemoveClick();
        }

        /// <summary>
        /// 編集ボタン（のイベント）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Wiviaの編集ダイアログの表示
            WiviaTerminalAddDialog dlg = WiviaTerminalAddDialog.CreateEditDialog(Window.GetWindow(this), this.ViewModel.IPAddress, this.ViewModel.Password);
            // The handler is attached before ShowDialog, which blocks until the dialog closes; the
            // dialog raises OkClick before hiding itself, so the text boxes are still readable
            // here.
            dlg.OkClick += (se, ev) =>
            {
                // ChangeIPAddress and ChangePassword each raise SettingChanged, so one OK raises
                // it twice, even when neither value changed.
                this.ViewModel.ChangeIPAddress(dlg.GetIPAddressText());
                this.ViewModel.ChangePassword(dlg.GetPasswordText());
            };
            dlg.ShowDialog();
        }
    }
}
