/*
 * Dialog for entering or editing a Wivia terminal's IP address and password. CreateNewDialog and
 * CreateEditDialog build it, choose which title text is visible and set the owner; the edit
 * variant also fills in the current values. OK validates the IP address, raises OkClick and then
 * hides the dialog, so a caller subscribes to OkClick and reads the entries with GetIPAddressText
 * and GetPasswordText inside that handler. Input is filtered as it arrives: the IP box takes only
 * digits and dots and refuses paste, and the password is cut down to at most four digits.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Linq;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// WiviaTerminalAddDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class WiviaTerminalAddDialog : DialogWindowBase
    {
        /// <summary>
        /// UpdateScale（コンストラクタ以外で呼ばれる前提）
        /// </summary>
        protected override void UpdateScale()
        { /* Do nothing */ }

        /// <summary>
        /// Okクリック ハンドラ
        /// </summary>
        public event EventHandler OkClick = null;

        /// <summary>
        /// Okクリック処理
        /// </summary>
        protected void OnOkClick()
        {
            // Raised only after the IP address has passed the checks in btnOk_Click.
            if (OkClick != null)
            {
                OkClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WiviaTerminalAddDialog()
        {
            InitializeComponent();

            // 起動直後からキーボード操作できるように設定
            this.txtIPAddress.Focus();
        }

        /// <summary>
        /// IPアドレス取得
        /// </summary>
        /// <returns>IPアドレス</returns>
        public string GetIPAddressText()
        {
            // Returns the box text without validation; it is known to be a valid address only when
            // read inside an OkClick handler.
            return this.txtIPAddress.Text;
        }

        /// <summary>
        /// パスワード取得
        /// </summary>
        /// <returns>パスワード</returns>
        public string GetPasswordText()
        {
            // Returns the password box text, which txtPassword_TextChanged trims to at most four
            // digits.
            return this.txtPassword.Text;
        }

        /// <summary>
        /// ダイアログ初期化(新規)処理
        /// </summary>
        /// <param name="owner"></param>
        static public WiviaTerminalAddDialog CreateNewDialog(Window owner)
        {
            WiviaTerminalAddDialog dlg = new WiviaTerminalAddDialog();
            dlg.txtNewTitle.Visibility = System.Windows.Visibility.Visible;
            dlg.txtRenameTitle.Visibility = System.Windows.Visibility.Collapsed;
            dlg.Owner = owner;
            return dlg;
        }

        /// <summary>
        /// ダイアログ初期化(編集)処理
        /// </summary>
        /// <param name="owner">オーナーウィンドウ</param>
        /// <param name="currentIP">現在のIPアドレス</param>
        /// <param name="currentPassword">現在のパスワード</param>
        static public WiviaTerminalAddDialog CreateEditDialog(Window owner, string currentIP, string currentPassword)
        {
            // Works like CreateNewDialog but shows the rename title and preloads the current
            // values.
            WiviaTerminalAddDialog dlg = new WiviaTerminalAddDialog();
            dlg.txtNewTitle.Visibility = System.Windows.Visibility.Collapsed;
            dlg.txtRenameTitle.Visibility = System.Windows.Visibility.Visible;
            dlg.txtIPAddress.Text = currentIP;
            dlg.txtPassword.Text = currentPassword;
            dlg.Owner = owner;
            return dlg;
        }

        /// <summary>
        /// OKボタン（のイベント）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty box gets its own message before the format check; a non-empty invalid
            // address gets the invalid-address message, and in both cases the dialog stays open
            // for correction.
            if (this.txtIPAddress.Text != "")
            {
                if (this.CheckIPAddress(this.txtIPAddress.Text))
                {
                    // OkClick is raised before HideProc, so subscribers read the text boxes while
                    // the dialog is still showing.
                    this.OnOkClick();
                    HideProc();
                }
                else
                {
                    string title = System.Windows.Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                    string message = System.Windows.Application.Current.Resources["str_SettingDialog_IPAddress_Invalid_Error"] as string;
                    CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, message, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Warning);
                }
            }
            else
            {
                string title = System.Windows.Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                string message = System.Windows.Application.Current.Resources["str_SettingDialog_DirectoryWatch_IPAddressEmptyError"] as string;
                CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, message, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Warning);
            }
        }

        /// <summary>
        /// キャンセルボタン（のイベント）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel hides the dialog without raising OkClick, so the caller's values stay as they
            // were.
            HideProc();
        }

        /// <summary>
        /// ソフトウェアキーボードボタン（のイベント）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // キーボード表示
            KeyboardHelper.ShowSoftwareKeyboard();
            if (KeyboardHelper.IsVisibleSoftwareKeyboard())
            {
                // マウスが他のウィンドウに移らない場合にキーボードの文字をフォーカスされたコントロールに入力できるように
                // フォーカスを設定
                KeyboardHelper.SetDefaultKeyboardFocus(this.txtIPAddress);
            }
        }

        /// <summary>
        /// IPアドレスのキーダウンハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtIPAddress_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter submits as if OK were clicked; btnOk_Click does not use its arguments, so null
            // is passed for both.
            if (e.Key == Key.Return)
            {
                // Enterが押されたら
                btnOk_Click(null, null);
            }
        }

        /// <summary>
        /// パスワードのキーダウンハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enterが押されたら
                btnOk_Click(null, null);
            }
        }

        /// <summary>
        /// IPアドレスのプレビュー（テキスト入力）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtIPAddress_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // IsMatch succeeds if the typed text contains any digit, so a single typed character
            // passes only when it is a digit or a dot; setting e.Handled to true drops the input.
            Regex r = new Regex("[0-9]");
            if (r.IsMatch(e.Text) || e.Text == ".")
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// IPアドレスのプレビュー（実行可）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtIPAddress_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Marking Paste as handled while CanExecute stays false disables pasting, which would
            // otherwise bypass the per-character filter above.
            if (e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// パスワードの変更ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Writing the formatted text back raises TextChanged again, but then formatted equals
            // text and the recursion stops.
            string text = this.txtPassword.Text;
            string formatted = PassFormat(text);
            // The caret moves back by the number of removed characters: typing 'a' between 2 and 3
            // in "123" gives "12a3" with caret 3, which formats to "123" with caret 3 - 1 = 2,
            // right after the 2.
            if (formatted != text)
            {
                // Writing the text back puts the caret at the start; keep it where the user typed.
                int caret = Math.Max(0, this.txtPassword.CaretIndex - (text.Length - formatted.Length));
                this.txtPassword.Text = formatted;
                this.txtPassword.CaretIndex = Math.Min(caret, formatted.Length);
            }
        }

        /// <summary>
        /// パスワードの整形
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string PassFormat(string input)
        {
            // Null or empty input yields an empty string, so the box can be cleared.
            if (input == null || input == string.Empty)
            {
                return string.Empty;
            }
            string Result = "";
            bool isMaxLength = false;
            try
            {
                // Digit runs are joined in order, everything else is dropped, and the result is
                // cut at four digits: "a12b345" gives the runs "12" and "345" and the result
                // "1234".
                System.Text.RegularExpressions.MatchCollection Matches = System.Text.RegularExpressions.Regex.Matches(input, "[0-9]+");
                foreach (System.Text.RegularExpressions.Match NumValue in Matches)
                {
                    foreach (char SingleChr in NumValue.Value.AsEnumerable())
                    {
                        Result += SingleChr;
                        // Once four digits are collected, the inner break and the isMaxLength
                        // check below end both loops.
                        if (4 <= Result.Length)
                        {
                            Result = Result.Substring(0, 4);
                            isMaxLength = true;
                            break;
                        }
                    }
                    if (isMaxLength)
                        break;
                }
            }
            catch (Exception EX)
            {
                throw EX;
            }
            return Result;
        }

        /// <summary>
        /// IPアドレスのチェック用メソッド
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <returns>結果（該当：true, 非該当：false）</returns>
        public bool CheckIPAddress(string ip)
        {
            // .の数が3以外の場合
            if ((ip.Length - ip.Replace(".", "").Length) != 3)
            {
                return false;
            }
            // Exactly three dots guarantee four parts, though a part may be empty, as in "1..2.3",
            // which int.Parse rejects below.
            string[] ipArr = ip.Split('.');
            foreach (string strNum in ipArr)
            {
                // 数値に変換出来なかった場合
                try
                {
                    // int.Parse throws on empty parts, non-numeric parts or parts beyond the int
                    // range such as "99999999999", and any of these makes the address invalid.
                    int.Parse(strNum);
                }
                catch
                {
                    return false;
                }
                // 0～255の値ではない場合
                if (int.Parse(strNum) < 0 || int.Parse(strNum) > 255)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
