/*
 * Modal password dialog whose DialogResult becomes true only when the entered text equals a fixed
 * literal. The OK button and the Return key in the password box run the same comparison. On a
 * mismatch it shows a localized error box and leaves DialogResult unset. Cancel sets DialogResult
 * to false. Another button shows the software keyboard and moves focus back to the password box.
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
    /// 管理者パスワードダイアログ
    /// </summary>
    public partial class AdminPasswordDialog : DialogWindowBase
    {
        #region Event

        #endregion Event

        #region Properties

        #endregion Properties

        #region public method
        public AdminPasswordDialog()
        {
            InitializeComponent();
            // This runs after InitializeComponent because passwordBox exists only once the XAML
            // has been loaded.
            Initialize();
        }

        protected override void UpdateScale()
        {

        }
        #endregion public method

        #region private method
        private void Initialize()
        {
            passwordBox.Focus();
        }

        #endregion private method

        #region Main Event

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (passwordBox.Password == "ADMIN_PASSWORD")
            {
                this.DialogResult = true;
            }
            else
            {
                // The title and message come from application resources; the as String cast gives
                // null if a key is missing or holds a non-string.
                string msgTitle = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as String;
                string msgMain = Application.Current.Resources["str_SettingDialog_AdminSettingDialog_PasswordError_Msg"] as String;
                // Window.GetWindow(this) makes the dialog's own window the owner of the error box.
                CustomCommonDialog.ShowDialog(System.Windows.Window.GetWindow(this), msgTitle, msgMain, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion Main Event

        private void passwordBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // This repeats btnOk_Click's comparison and error handling, so any change to the
                // accepted text must be made in both handlers.
                if (passwordBox.Password == "ADMIN_PASSWORD")
                {
                    this.DialogResult = true;
                }
                else
                {
                    string msgTitle = Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as String;
                    string msgMain = Application.Current.Resources["str_SettingDialog_AdminSettingDialog_PasswordError_Msg"] as String;
                    CustomCommonDialog.ShowDialog(System.Windows.Window.GetWindow(this), msgTitle, msgMain, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);
                }
            }
        }

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            //ソフトウェアキーボードの表示
            KeyboardHelper.ShowSoftwareKeyboard();
            // ソフトウェアキーボードを表示したら、パスワード入力欄にフォーカスを設定する
            if (KeyboardHelper.IsVisibleSoftwareKeyboard())
            {
                // Focus returns to the password box only when the helper reports the keyboard as
                // visible after the show call.
                KeyboardHelper.SetDefaultKeyboardFocus(passwordBox);
            }
        }
    }
}
