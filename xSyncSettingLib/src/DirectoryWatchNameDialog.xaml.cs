/*
 * Asks for a directory watch name, either as a new name or as a rename; the two variants differ
 * only in the visible title and the prefilled text. The owner reads the entry through GetText,
 * from an OkClick handler or after the dialog closes. OK is refused with a warning while the box
 * is empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
	/// <summary>
	/// DirectoryWatchNameDialog.xaml の相互作用ロジック
	/// </summary>
	public partial class DirectoryWatchNameDialog : DialogWindowBase
	{
		protected override void UpdateScale()
		{
		}

		public event System.EventHandler OkClick;
		protected void OnOkClick()
		{
			OkClick?.Invoke(this, System.EventArgs.Empty);
		}

		public DirectoryWatchNameDialog()
		{
			InitializeComponent();

			// Focus returns to the input box on every activation, not only the first.
			this.Activated += DirectoryWatchNameDialog_Activated;
		}

		private void DirectoryWatchNameDialog_Activated(object sender, System.EventArgs e)
		{
			txtInput1.Focus();
		}

		public string GetText()
		{
			return txtInput1.Text;
		}

		public static DirectoryWatchNameDialog CreateNewDialog(Window owner, string newName)
		{
			var dialog = new DirectoryWatchNameDialog
			{
				txtNewTitle = { Visibility = Visibility.Visible },
				txtRenameTitle = { Visibility = Visibility.Hidden }
			};
			dialog.txtInput1.Text = newName;
			dialog.Owner = owner;
			return dialog;
		}

		public static DirectoryWatchNameDialog CreateRenameDialog(Window owner, string currentName)
		{
			var dialog = new DirectoryWatchNameDialog
			{
				txtNewTitle = { Visibility = Visibility.Hidden },
				txtRenameTitle = { Visibility = Visibility.Visible }
			};
			dialog.txtInput1.Text = currentName;
			dialog.Owner = owner;
			return dialog;
		}

		private void ClearableTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The handler is detached while TextChange runs, so edits it makes to the box do not
			// raise this event again.
			txtInput1.TextChanged -= ClearableTextBox_TextChanged;
			TextChange(txtInput1);
			txtInput1.TextChanged += ClearableTextBox_TextChanged;
		}

		private void TextChange(TextBox textBox)
		{
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			// Only an exactly empty string is refused, so a name made of spaces passes. The dialog
			// stays open after the warning.
			if(txtInput1.Text == "")
			{
				string title = System.Windows.Application.Current.Resources["str_SettingDialog_ErrorMsg_Title"] as string;
				string msg = System.Windows.Application.Current.Resources["str_SettingDialog_DirectoryWatch_NameEmptyError"] as string;
				CustomCommonDialog.ShowDialog(Window.GetWindow(this), title, msg, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Warning);
			}
			else
			{
				// OkClick fires before DialogResult and HideProc, so handlers run while the dialog
				// is still shown and can read GetText.
				OnOkClick();
				this.DialogResult = true;
				HideProc();
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			HideProc();
		}

		private void btnKeyboard_Click(object sender, RoutedEventArgs e)
		{
			KeyboardHelper.ShowSoftwareKeyboard();

			if (KeyboardHelper.IsVisibleSoftwareKeyboard() == true)
			{
				KeyboardHelper.SetDefaultKeyboardFocus(txtInput1);
			}
		}

		private void txtInput1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				// Enter reuses the OK logic, including the empty check; btnOk_Click never reads
				// its null arguments.
				btnOk_Click(null, null);
			}
		}
	}
}
