/*
 * Settings panel that checks for an update and opens the install dialog or the release-note
 * dialog. OnUpdateCheck, reached from the confirm button or ForcedUpdateCheck, first tests server
 * reachability on the calling thread. It then runs the version check asynchronously through a
 * delegate and posts the result back through the Dispatcher. The result chooses which of three
 * panels show and which ViewModel messages appear. SetViewModel must be called before any check,
 * because OnUpdateCheck writes to ViewModel without a null test.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// アップデートコントロール UIの相互作用ロジック
    /// </summary>
    public partial class AdminUpdateControl : SettingControlBase
    {
        /// <summary>
        /// Stays null until SetViewModel is called.
        /// </summary>
        private AdminUpdateViewModel ViewModel = null;
        /// <summary>
        /// Decides whether ConfirmStatusPanel stays visible once a result arrives: true keeps it,
        /// false collapses it.
        /// </summary>
        private bool isProgressDebug = false;
        /// <summary>
        /// Set on the UI thread just before the background check starts and cleared in the
        /// dispatched result callback, so overlapping checks are refused until a result is shown.
        /// </summary>
        private bool isUpdateChecking = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AdminUpdateControl()
        {
            this.InitializeComponent();
            this.SetControlVisible();
            return;
        }


        /// <summary>
        /// コントロールの表示設定
        /// <summary>
        /// <remarks>
        /// </remarks>
        private void SetControlVisible()
        {
            return;
        }

        public void SetViewModel(AdminUpdateViewModel viewModel)
        {
            this.ViewModel = viewModel;
            // Also becoming the DataContext lets the XAML bindings read Version and the two
            // message properties.
            this.DataContext = viewModel;
        }



        /// <summary>
        /// 確認ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            this.OnUpdateCheck();
        }

        /// <summary>
        /// アップデート確認処理
        /// <summary>
        /// <remarks>
        /// </remarks>
        private void OnUpdateCheck()
        {
            // Ignores the request while an earlier check is still waiting for its result.
            if (isUpdateChecking)
            {
                return;
            }

            //サーバーにアクセスできるかチェック
            bool canConnect = dorlaren.CBS.xSyncStandard.Util.Update.UpdateCtrl.IsUpdateServerAccess();
            // The reachability test runs synchronously, before any panel changes.
            if (canConnect)
            {
                // Shows the "checking" state: the status panel is visible, and the result and
                // install panels are hidden until the callback runs.
                this.ViewModel.Version = string.Empty;
                this.ViewModel.ConfirmStatusMessage = Application.Current.Resources["str_AdminDialog_Update_Update_Confirm_Msg"] as string;
                this.ConfirmStatusPanel.Visibility = System.Windows.Visibility.Visible;
                this.ConfirmResultMessagePanel.Visibility = System.Windows.Visibility.Collapsed;
                this.pnlInstall.Visibility = System.Windows.Visibility.Collapsed;

                // The flag is set only in this branch; the unreachable-server branch below leaves
                // it false.
                isUpdateChecking = true;
                System.Action action = () =>
                {
                    bool checkOK = false;
                    string version = string.Empty;
                    dorlaren.CBS.xSyncStandard.Util.Update.UpdateCtrl.ProductType ptType = dorlaren.CBS.xSyncStandard.Util.Update.UpdateCtrl.ProductType.xSyncClassroom;
                    // CheckUpdate fills version through ref. True shows the install panel and a
                    // label followed by that version, for example the label text plus "3.2.0";
                    // false shows the latest-version message.
                    if (dorlaren.CBS.xSyncStandard.Util.Update.UpdateCtrl.CheckUpdate(ref version, ptType))
                    {
                        checkOK = true;
                    }
                    else
                    {
                        checkOK = false;
                    }

                    // Control properties may only be touched on the UI thread, so the result is
                    // applied through the dispatcher.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        isUpdateChecking = false;

                        if (checkOK)
                        {
                            this.ConfirmStatusPanel.Visibility = (this.isProgressDebug) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                            this.pnlInstall.Visibility = System.Windows.Visibility.Visible;
                            this.ConfirmResultMessagePanel.Visibility = System.Windows.Visibility.Visible;
                            var message = Application.Current.Resources["str_AdminDialog_Update_Update_Confirm_Comp"] as string;
                            var versionLabel = Application.Current.Resources["str_AdminDialog_Update_Update_Confirm_Version"] as string;
                            this.ViewModel.ConfirmStatusMessage = string.Empty;
                            this.ViewModel.ConfirmResultMessage = message;
                            this.ViewModel.Version = versionLabel + version;
                        }
                        else
                        {
                            this.ConfirmStatusPanel.Visibility = (this.isProgressDebug) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                            this.pnlInstall.Visibility = System.Windows.Visibility.Collapsed;
                            this.ConfirmResultMessagePanel.Visibility = System.Windows.Visibility.Visible;
                            this.ViewModel.ConfirmStatusMessage = string.Empty;
                            this.ViewModel.ConfirmResultMessage = Application.Current.Resources["str_AdminDialog_Update_Update_LatestVersion_Msg"] as string;
                            this.ViewModel.Version = string.Empty;
                        }
                    }));

                };
                // Starts the delegate asynchronously, so the version check does not block this
                // click handler.
                action.BeginInvoke(null, null);
            }
            else
            {
                // When the server cannot be reached, the failure message is still applied through
                // a background delegate and the dispatcher, so it appears after this method
                // returns.
                System.Action action = () =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.ConfirmStatusPanel.Visibility = (this.isProgressDebug) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        this.pnlInstall.Visibility = System.Windows.Visibility.Collapsed;
                        this.ConfirmResultMessagePanel.Visibility = System.Windows.Visibility.Visible;
                        this.ViewModel.ConfirmStatusMessage = string.Empty;
                        this.ViewModel.ConfirmResultMessage = Application.Current.Resources["str_AdminDialog_Update_Update_ServerAccessFailed_Msg"] as string;
                        this.ViewModel.Version = string.Empty;
                    }));
                };
                action.BeginInvoke(null, null);
            }
        }

        /// <summary>
        /// インストールボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            // Opens the install dialog modally, owned by the window that hosts this control, and
            // blocks until it closes.
            AdminInstallDialog.ShowSettingDialog(Window.GetWindow(this));
        }

        private void showDetailLink_Click(object sender, RoutedEventArgs e)
        {
            UpdateDetailDialog.ShowDialog(Window.GetWindow(this));
        }

        /// <summary>
        /// Public entry point to the same check, subject to the same in-progress guard.
        /// </summary>
        public void ForcedUpdateCheck()
        {
            this.OnUpdateCheck();
        }
    }
}
