using System;
using System.IO;
using System.Windows.Forms;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// フォルダー選択ダイアログ (OS のフォルダー参照ダイアログ)
    /// Shows the Windows folder picker modal to the given owner window.
    /// </summary>
    public class FolderSelectDialog
    {
        /// <summary>
        /// Text shown above the folder tree.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Folder opened when SelectedPath names none.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Folder selected when the dialog opens, and the chosen folder after ShowDialog returned
        /// true.
        /// </summary>
        public string SelectedPath { get; set; }

        /// <summary>
        /// Shows the picker modal to <paramref name="owner"/>. True when the user chose a folder.
        /// </summary>
        public bool ShowDialog(IntPtr owner)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = this.Title ?? string.Empty;
                dialog.ShowNewFolderButton = true;
                dialog.SelectedPath = !string.IsNullOrEmpty(this.SelectedPath) && Directory.Exists(this.SelectedPath)
                    ? this.SelectedPath
                    : (this.InitialDirectory ?? string.Empty);

                var result = owner == IntPtr.Zero
                    ? dialog.ShowDialog()
                    : dialog.ShowDialog(new OwnerWindow(owner));
                if (result != DialogResult.OK)
                {
                    return false;
                }

                this.SelectedPath = dialog.SelectedPath;
                return true;
            }
        }

        /// <summary>
        /// Hands a native window handle to Windows Forms as the dialog's owner.
        /// </summary>
        private class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle)
            {
                this.Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
