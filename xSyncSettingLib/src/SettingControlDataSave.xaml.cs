/*
 * Code-behind for a settings page that chooses where sent and received history data is saved.
 * SetViewModel must be called before any button is used: it stores the view model that every click
 * handler reads and makes it the binding context. Each folder button opens a FolderSelectDialog at
 * the current history path when that folder exists, then stores the chosen folder as a PathKind
 * plus path text. Each restore button puts back MyDocuments with
 * CommonDefine.DocumentRelativeFolderPath. The send and receive handlers mirror each other and
 * work on separate properties.
 */
namespace Dorlaren.xSyncSettingLib.UI
{
    using System.Windows.Controls;
    using Dorlaren.xSyncUILib.Utility;
    using Dorlaren.xSyncSettingLib.Utility;
    using Dorlaren.xSyncUILib.UI;
    using System.IO;
    using QualaTo.xSyncClassroom.Common.Utility;
    using Dorlaren.xSyncSettingLib.Enum;
    using System.Windows;
    using System;

    /// <summary>
    /// SettingControlDataSave.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingControlDataSave : SettingControlBase
    {
        /// <summary>
        /// Null until SetViewModel runs; every click handler uses it without a null check.
        /// </summary>
        private SettingControlDataSaveViewModel ViewModel;

        /// <summary>
        /// Both default-directory helpers return the same CommonDefine.GetDocumentDirectory()
        /// value, so sent and received history share one default location.
        /// </summary>
        public static string GetDefaultDeliveryHistoryDirectory()
        {
            return CommonDefine.GetDocumentDirectory();
        }
        public static string GetDefaultReceiveHistoryDirectory()
        {
            return CommonDefine.GetDocumentDirectory();
        }
        #region コンストラクタ
        public SettingControlDataSave()
        {
            this.InitializeComponent();
        }
        #endregion コンストラクタ
        #region 変更を反映する
        public void SetViewModel(SettingControlDataSaveViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }
        #endregion 変更を反映する


        #region ホーム送信設定、フォルダを開く等のアクションエリア

        #region Click:フォルダ選択ボタンクリック
        private void btnSendFolderSelect_Click(object sender, System.Windows.RoutedEventArgs e)
        { 
            FolderSelectDialog folderSelectDialog = new FolderSelectDialog();

            // Falls back to the user's Personal folder when the saved path does not exist, so the
            // dialog does not open on a missing directory.
            folderSelectDialog.InitialDirectory = Directory.Exists(ViewModel.SendDataHistorySavePath) ? ViewModel.SendDataHistorySavePath : System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // SelectedPath is preset only for an existing folder; otherwise the dialog keeps its
            // own default selection.
            if (Directory.Exists(ViewModel.SendDataHistorySavePath))
            {
                folderSelectDialog.SelectedPath = ViewModel.SendDataHistorySavePath;
            }
            // The owner handle comes from the hosting window. The view model changes only when
            // ShowDialog returns true, so cancelling leaves the setting as it was.
            if (folderSelectDialog.ShowDialog(QualaTo.xSyncClassroom.Common.Utility.WPFHelper.GetHWND(System.Windows.Window.GetWindow(this))))
            {
                // The chosen folder is first matched to a PathKind. Only PathKind.Absolute keeps
                // the full selected path; any other kind stores the text that
                // GetDifferenceFromSpecialFolder returns for that kind. Kind and text are
                // therefore always written together.
                ViewModel.SendDataPathKind = SettingUtility.SelectMatchSpecialFolder(folderSelectDialog.SelectedPath);
                if(ViewModel.SendDataPathKind == PathKind.Absolute)
                {
                    ViewModel.SendDataPathText = folderSelectDialog.SelectedPath;
                }
                else
                {
                    ViewModel.SendDataPathText = SettingUtility.GetDifferenceFromSpecialFolder(ViewModel.SendDataPathKind, folderSelectDialog.SelectedPath);
                }
            }
        }
        #endregion Click:フォルダ選択ボタンクリック

        #region Click:保存先を標準にもどす
        private void btnSendFolderPathRestore_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Kind is set before text, in the same order the select handler uses.
            ViewModel.SendDataPathKind = PathKind.MyDocuments;
            ViewModel.SendDataPathText = CommonDefine.DocumentRelativeFolderPath;
        }
        #endregion Click:保存先を標準にもどす

        #region Click:受信フォルダ選択ボタンクリック
        private void btnReceiveFolderSelect_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderSelectDialog folderSelectDialog = new FolderSelectDialog();

            // Same fallback and preset as the send handler, but driven by
            // ReceiveDataHistorySavePath and writing only the Receive* properties.
            folderSelectDialog.InitialDirectory = Directory.Exists(ViewModel.ReceiveDataHistorySavePath) ? ViewModel.ReceiveDataHistorySavePath : System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            if (Directory.Exists(ViewModel.ReceiveDataHistorySavePath))
            {
                folderSelectDialog.SelectedPath = ViewModel.ReceiveDataHistorySavePath;
            }
            if (folderSelectDialog.ShowDialog(QualaTo.xSyncClassroom.Common.Utility.WPFHelper.GetHWND(System.Windows.Window.GetWindow(this))))
            {
                ViewModel.ReceiveDataPathKind = SettingUtility.SelectMatchSpecialFolder(folderSelectDialog.SelectedPath);
                if (ViewModel.ReceiveDataPathKind == PathKind.Absolute)
                {
                    ViewModel.ReceiveDataPathText = folderSelectDialog.SelectedPath;
                }
                else
                {
                    ViewModel.ReceiveDataPathText = SettingUtility.GetDifferenceFromSpecialFolder(ViewModel.ReceiveDataPathKind, folderSelectDialog.SelectedPath);
                }
            }
        }
        #endregion Click:受信フォルダ選択ボタンクリック


        #region Click:保存先を標準にもどす
        private void btnReceiveFolderPathRestore_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.ReceiveDataPathKind = PathKind.MyDocuments;
            ViewModel.ReceiveDataPathText = CommonDefine.DocumentRelativeFolderPath;
        }
        #endregion Click:保存先を標準にもどす

        #endregion ホーム送信設定、フォルダを開く等のアクションエリア
    }
}
