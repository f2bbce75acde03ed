/*
 * Runs the download-and-install flow for an update installer through a per-dialog UpdateCtrl. The
 * dialog opens on a message panel with start and cancel buttons. OnUpdate switches to a progress
 * panel and asks the controller to download, and the progress, completion and error events are
 * then marshalled onto the dialog's dispatcher. A finished, uncancelled download runs the
 * installer; if that returns true, the whole application shuts down. The isUpdate flag blocks a
 * second start while a download runs, and the Closed handler unhooks the events before disposing
 * the controller.
 */
using Dorlaren.xSyncUILib.UI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// AdminInstallDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class AdminInstallDialog : DialogWindowBase
    {
        private bool isCanceled;
        /// <summary>
        /// Set by OnUpdate and cleared on a failed start, on a download error or on a cancel; while
        /// it is true, OnUpdate returns at once, so repeated clicks cannot start parallel
        /// downloads.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// Created in the constructor, with its three events hooked there and unhooked in
        /// AdminInstallDialog_Closed just before Dispose.
        /// </summary>
        dorlaren.CBS.xSyncStandard.Util.Update.UpdateCtrl updateControl;

        /// <summary>
        /// Becomes the DataContext in Initialize; the download handlers change its
        /// DownloadingMassage text to drive the status line.
        /// </summary>
        public AdminInstallDialogViewModel ViewModel = new AdminInstallDialogViewModel();

        protected override void UpdateScale()
        {
            //// スケール変更なし
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AdminInstallDialog()
        {
            // Initialize sets named panels from the XAML, so it must run after InitializeComponent
            // has created them.
            this.InitializeComponent();
            this.Initialize();

            updateControl = new dorlaren.CBS.xSyncStandard.Util.Update.UpdateCtrl();
            // The handlers are attached before any download can start, so no progress or
            // completion event is missed.
            updateControl.DownloadProgressChanged += updateControl_DownloadProgressChanged;
            updateControl.DownloadFileCompletead += updateControl_DownloadFileCompletead;
            updateControl.DownloadError += UpdateControl_DownloadError;
            this.Closed += AdminInstallDialog_Closed;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            this.pnlMessage.Visibility = Visibility.Visible;
            this.pnlDownload.Visibility = Visibility.Collapsed;
            this.pnlBtnPre.Visibility = Visibility.Visible;
            this.pnlBtnDoing.Visibility = Visibility.Collapsed;
            this.DataContext = this.ViewModel;
        }


        /// <summary>
        /// 設定画面の表示処理
        /// </summary>
        /// <param name="window">親ウィンドウ</param>
        public static void ShowSettingDialog(Window window)
        {
            var dialog = new AdminInstallDialog() { Owner = window };
            dialog.ShowDialog();
        }

        /// <summary>
        /// アップデート実行
        /// </summary>
        private void OnUpdate()
        {
            // Guards against a second start while a download is already running.
            if (isUpdate)
            {
                return;
            }
            isUpdate = true;
            isCanceled = false;

            this.pnlMessage.Visibility = Visibility.Collapsed;
            this.pnlDownload.Visibility = Visibility.Visible;
            this.pnlBtnPre.Visibility = Visibility.Collapsed;
            this.pnlBtnDoing.Visibility = Visibility.Visible;

            // The 0–100 range matches the ProgressPercentage values that the progress handler
            // copies straight into Value.
            this.prgDownLoad.Value = 0;
            this.prgDownLoad.Minimum = 0;
            this.prgDownLoad.Maximum = 100;
            ViewModel.DownloadingMassage = System.Windows.Application.Current.Resources["str_UpdateDialog_Download"] as string;

            // A false result means the download did not start. The error path is queued with
            // BeginInvoke, so it runs only after this click handler returns.
            if (!updateControl.DownloadInstallerFile())
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                               {
                                   var title = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                                   var message = Application.Current.Resources["str_UpdateDialog_DownloadFailed"] as string;
                                   CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, message, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);
                                   ViewModel.DownloadingMassage = string.Empty;
                                   // Clearing the flag lets a later OnUpdate call proceed.
                                   isUpdate = false;
                                   HideProc();
                               }));
            }
        }


        /// <summary>
        /// ダウンロードエラーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UpdateControl_DownloadError(object sender, EventArgs e)
        {
            // Reset and HideProc run before the message appears. The message box is owned by this
            // dialog's owner window rather than by this dialog.
            this.Dispatcher.BeginInvoke(new Action(() =>
                           {
                               ViewModel.DownloadingMassage = string.Empty;
                               isUpdate = false;
                               HideProc();
                               var title = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                               var message = Application.Current.Resources["str_UpdateDialog_DownloadFailed"] as string;
                               CustomCommonDialog.ShowDialog(Window.GetWindow(this.Owner), title, message, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);

                           }));
        }

        /// <summary>
        /// ダウンロード終了処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateControl_DownloadFileCompletead(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // There are three outcomes: success runs the installer, a clean cancel only sets the
            // flag, and a completion carrying an Error does nothing in this handler.
            if ((null == e.Error) && !e.Cancelled)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The "installing" text is queued to the UI thread, while RunInstaller below
                    // runs on whatever thread raised this event.
                    ViewModel.DownloadingMassage = Application.Current.Resources["str_UpdateDialog_Install"] as string;
                }));

                // On false, the status text is cleared and the dialog hidden. On true, the
                // application shuts down with exit code 0 through the dispatcher.
                if (!updateControl.RunInstaller())
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ViewModel.DownloadingMassage = string.Empty;
                        HideProc();
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        System.Windows.Application.Current.Shutdown(0);
                    }));
                }
            }
            else if ((null == e.Error) && e.Cancelled)
            {
                isCanceled = true;
            }
        }


        /// <summary>
        /// ダウンロード進捗処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateControl_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // ProgressPercentage is an integer percentage, for example 42 for 42%, which fits
                // the 0–100 bar set in OnUpdate.
                this.prgDownLoad.Value = e.ProgressPercentage;
            }));
        }

        /// <summary>
        /// アップデートボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            this.OnUpdate();
        }

        /// <summary>
        /// キャンセルボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Used before any download starts, so there is nothing to stop and the dialog is only
            // hidden.
            this.HideProc();
        }

        /// <summary>
        /// キャンセルボタン(ダウンロード中)押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownloadCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only a running download is cancelled; if the controller later reports a cancelled
            // completion, that handler sets isCanceled again.
            if (isUpdate)
            {
                updateControl.DownloadCancel();
                isCanceled = true;
                isUpdate = false;
            }
            this.HideProc();
        }

        /// <summary>
        /// ダイアログが閉じた時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdminInstallDialog_Closed(object sender, EventArgs e)
        {
            // The handlers are removed before Dispose, so no late download event can reach this
            // closed window.
            updateControl.DownloadProgressChanged -= updateControl_DownloadProgressChanged;
            updateControl.DownloadFileCompletead -= updateControl_DownloadFileCompletead;
            updateControl.DownloadError -= UpdateControl_DownloadError;
            updateControl.Dispose();
        }
    }
}
