/*
 * Dialog for entering a preset name, either for a new preset or to rename one. The two factory
 * methods set the owner and choose which title is visible, and the rename factory also pre-fills
 * the current name. OK rejects an empty name with an error message. Otherwise it raises OkClick
 * and then hides the dialog, and Enter in the text box does the same.
 */
using System;
using System.Windows;
using System.Windows.Input;

using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;
using System.Windows.Controls;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// PresetNameDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class PresetNameDialog : DialogWindowBase
    {
        /// <summary>
        /// Left empty, so this dialog makes no scale adjustment of its own.
        /// </summary>
        protected override void UpdateScale()
        {
        }

        public event EventHandler OkClick;

        protected void OnOkClick()
        {
            if (this.OkClick != null)
            {
                this.OkClick(this, EventArgs.Empty);
            }
        }

        public PresetNameDialog()
        {
            this.InitializeComponent();
            // Gives the name box keyboard focus as soon as the dialog is built.
            this.txtInput1.Focus();
        }

        /// <summary>
        /// Create New Title mode dialog
        /// </summary>
        /// <returns></returns>
        public static PresetNameDialog CreateNewDialog(Window window)
        {
            PresetNameDialog dlg = new PresetNameDialog();

            dlg.txtNewTitle.Visibility = Visibility.Visible;
            dlg.txtRenameTitle.Visibility = Visibility.Collapsed;

            dlg.Owner = window;

            return dlg;
        }

        /// <summary>
        /// Rename Title mode dialog
        /// </summary>
        /// <returns></returns>
        public static PresetNameDialog CreateRenameDialog(Window window, string currentName)
        {
            PresetNameDialog dlg = new PresetNameDialog();

            dlg.txtNewTitle.Visibility = Visibility.Collapsed;
            dlg.txtRenameTitle.Visibility = Visibility.Visible;
            // The rename mode starts from the existing name; the new mode leaves the box as the
            // XAML defines it.
            dlg.txtInput1.Text = currentName;

            dlg.Owner = window;
            return dlg;
        }

        #region EVENT

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {



            // Only the exact empty string is rejected, so a name of only spaces, such as " ",
            // passes.
            if (txtInput1.Text == "")
            {
                string caption = System.Windows.Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
                string message = System.Windows.Application.Current.Resources["str_SettingDialog_PresetAdd_name_empty_error_msg"] as string;
                CustomCommonDialog.ShowDialog(Window.GetWindow(this), caption, message, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error  );

                return;
            }
            // OkClick runs before HideProc, so subscribers run while the dialog and its text are
            // still available.
            this.OnOkClick();
            this.HideProc();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.HideProc();
        }

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            KeyboardHelper.ShowSoftwareKeyboard();
            // Focus moves to the name box only if the software keyboard actually became visible.
            if (KeyboardHelper.IsVisibleSoftwareKeyboard())
            {
                KeyboardHelper.SetDefaultKeyboardFocus(this.txtInput1);
            }
        }

        private void txtInput1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Passes null arguments, which btnOk_Click never reads.
                btnOk_Click(null, null);
            }
        }
        #endregion
    }
}
