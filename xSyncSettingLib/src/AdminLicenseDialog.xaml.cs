/*
 * Runs a modal product-key entry dialog. Each edit is reformatted into upper-case groups of five
 * separated by hyphens. Once exactly 25 key characters are present, the key is checked and the
 * result is written to the view model's EnableActivate, LicenseCheckStatus and LicenseError. OK
 * sends the key through SettingUIStatus.OnActivationCheck and waits for the reply on
 * ReceiveActivationCheck; a positive reply announces the license change and hides the dialog,
 * while a negative one shows an error message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// AdminLicenseDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class AdminLicenseDialog : DialogWindowBase
    {
        protected override void UpdateScale()
        {
        }

        // プロダクトキー区切り文字
#pragma warning disable
        private const string LicenseSep = "-";
#pragma warning restore

        /// <summary>
        /// ShowSettingDialog replaces this with the caller's view model; this default instance is
        /// only the target until then.
        /// </summary>
        public AdminLicenseDialogViewModel ViewModel = new AdminLicenseDialogViewModel();

        public AdminLicenseDialog()
        {
            InitializeComponent();
            Initialize();
            // Focus moves to the key box each time the window is activated, not only when it first
            // opens.
            this.Activated += AdminLicenseDialog_Activated;
        }

        private void AdminLicenseDialog_Activated(object sender, EventArgs e)
        {
            this.txtInput1.Focus();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // イベントの登録
            this.txtInput1.TextChanged += this.ClearableTextBox_TextChanged;
        }

        public static void ShowSettingDialog(Window window, AdminLicenseDialogViewModel viewModel)
        {
            AdminLicenseDialog wnd = new AdminLicenseDialog()
            {
                ViewModel = viewModel,
                DataContext = viewModel,
            };

            // Assigned after the initializer has put in the caller's view model, so the
            // TextChanged handler wired in Initialize formats any preset key and writes its check
            // result to that view model.
            wnd.txtInput1.Text = viewModel.ProductKey;

            wnd.Owner = window;
            wnd.ShowDialog();
        }

        /// <summary>
        /// プロダクトキーのフォーマット
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearableTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChangedイベントを一時的に解除する
            this.txtInput1.TextChanged -= this.ClearableTextBox_TextChanged;

            // The handler is detached while TextChange rewrites the text; otherwise that
            // assignment would raise TextChanged again and re-enter this handler.
            TextChange(this.txtInput1);

            this.txtInput1.TextChanged += this.ClearableTextBox_TextChanged;
        }

        /// <summary>
        /// テキスト校正
        /// </summary>
        /// <param name="textBox"></param>
        private void TextChange(TextBox textBox)
        {
            string str2 = "";
            string str = "";
            // Example: typing "abcde12345f" gives str2 "ABCDE12345F" and str "ABCDE-12345-F", with
            // a hyphen placed before each index that is a positive multiple of five.
            str2 = textBox.Text.Replace(LicenseSep, "").ToUpper(); // ハイフンを除く
            for (int i = 0; i < str2.Length; i++)
            {
                if (i % 5 == 0 && i > 0)
                {
                    str = str + LicenseSep + str2.Substring(i, 1);
                }
                else
                {
                    str += str2.Substring(i, 1);
                }
            }
            textBox.Text = str.ToUpper();
            // Replacing Text moves the caret, so it is put back at the end to let typing continue.
            textBox.Select(textBox.Text.Length, 0);

            // The check runs only at exactly 25 key characters. Shorter or longer input resets the
            // status to 0, disables activation and clears the message.
            if (str2.Replace(LicenseSep, "").Length == 25)
            {
                dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl.ENM_CheckResult res = dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl.ENM_CheckResult.NG;
                dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseKeyInfo keyInfo = new dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.LicenseKeyInfo();
                dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.GetLicenseInfoInputkey(textBox.Text, out keyInfo);
                // A key that decodes to a different product is reported as a format error without
                // calling CheckInputLicenseKey.
                if (keyInfo.Product != SettingUIStatus.LicenseProduct)
                {
                    res = dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl.ENM_CheckResult.NG_LicenseKeyFormatInvalid; // エラー：プロダクトキーフォーマット不正
                }
                else
                {
                    res = dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.CheckInputLicenseKey(textBox.Text, SettingUIStatus.LicenseProduct);
                }
                // LicenseCheckStatus is 0 for an incomplete key, 1 after a passing check and 2
                // after a failed one.
                if (res != dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl.ENM_CheckResult.OK)
                {
                    ViewModel.EnableActivate = false;
                    ViewModel.LicenseCheckStatus = 2;
                    ViewModel.LicenseError = GetErrorMessage(res);
                }
                else
                {
                    ViewModel.EnableActivate = true;
                    ViewModel.LicenseCheckStatus = 1;
                    // The success text depends on IsStartUpRegist.
                    if (ViewModel.IsStartUpRegist)
                    {
                        ViewModel.LicenseError = (string)Application.Current.Resources["str_License_OK1"];
                    }
                    else
                    {
                        ViewModel.LicenseError = (string)Application.Current.Resources["str_License_OK2"];
                    }
                }
            }
            else
            {
                ViewModel.EnableActivate = false;
                ViewModel.LicenseCheckStatus = 0;
                ViewModel.LicenseError = string.Empty;
            }
        }

        private string GetErrorMessage(dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl.ENM_CheckResult result)
        {
            string errMsg = string.Empty;
            // Only NG_ProductNoInvalid gets the E00006 text; every other result, including the
            // format error set above, gets E00001.
            if (result == dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl.ENM_CheckResult.NG_ProductNoInvalid)
            {
                errMsg = (string)Application.Current.Resources["str_License_Error_E00006"];
            }
            else
            {
                errMsg = (string)Application.Current.Resources["str_License_Error_E00001"];
            }
            return errMsg;
        }

        /// <summary>
        /// OkButtonClickイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Subscribes before raising the request so that a reply raised during
            // OnActivationCheck is still received. The handler detaches itself on its first reply.
            SettingUIStatus.ReceiveActivationCheck += SettingStatus_ReceiveActivationCheck;
            SettingUIStatus.OnActivationCheck(this, txtInput1.Text);
        }

        private void SettingStatus_ReceiveActivationCheck(object sender, bool e)
        {
            SettingUIStatus.ReceiveActivationCheck -= SettingStatus_ReceiveActivationCheck;
            // On success, the license-change notice is raised before the dialog hides. On failure,
            // the dialog stays open and the message follows ErrCode: "00006" maps to E00006 and
            // anything else to E00001, the same split as GetErrorMessage.
            if (e)
            {
                SettingUIStatus.OnLicenseChaned(this, EventArgs.Empty);
                this.HideProc();
            }
            else
            {
                if (dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl.GetErrInfo().ErrCode == "00006")
                {
                    ViewModel.LicenseError = (string)Application.Current.Resources["str_License_Error_E00006"];
                }
                else
                {
                    ViewModel.LicenseError = (string)Application.Current.Resources["str_License_Error_E00001"];
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.HideProc();
        }

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            KeyboardHelper.ShowSoftwareKeyboard();
            // Focus moves to the key box only if the keyboard actually became visible.
            if (KeyboardHelper.IsVisibleSoftwareKeyboard())
            {
                KeyboardHelper.SetDefaultKeyboardFocus(this.txtInput1);
            }
        }

        private void txtInput1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like OK only while the OK button is enabled; btnOk_Click ignores its
            // arguments, so nulls are passed.
            if (e.Key == Key.Return && this.btnOk.IsEnabled)
            {
                btnOk_Click(null, null);
            }
        }

        private void ContentRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the background moves focus to ContentRoot, away from the key box.
            this.ContentRoot.Focus();
        }
    }
}
