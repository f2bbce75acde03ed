using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.Utility
{
    public class KeyboardHelper
    {
        /// <summary>
        /// Window class of the touch keyboard (TabTip.exe) main window.
        /// </summary>
        private const string TABTIP_WINDOW_CLASS = "IPTip_Main_Window";
        private const int GWL_STYLE = -16;
        private const uint WS_VISIBLE = 0x10000000;
        private const uint WS_DISABLED = 0x08000000;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Writes TabletTip settings under the current user, then starts TabTip.exe from the fixed
        /// Common Files path.
        /// </summary>
        public static void ShowSoftwareKeyboard()
        {
            //
            // Only for Windows10 or later.
            //

            //
            // SOFTWEAR\Microsoft\TabletTip\1.7 配下のレジストリを書き換え
            //

            // 既存のキーを先に開いて閉じるのは、すでに書き込み禁止されている場合、CreateSubKeyをすると、管理者権限じゃないと動かないため、回避緩和のための策。
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\TabletTip\1.7", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
            // CreateSubKey runs only when the open fails, so an existing key never goes through
            // create.
            if (regkey == null)
                regkey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\TabletTip\1.7", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (regkey != null)
            {
                // キーに値を設定
                string Key = "EdgeTargetDockedState";
                // Both values are written as DWORDs before the process starts, so the keyboard
                // reads them when it launches.
                regkey.SetValue(Key, 0, RegistryValueKind.DWord);

                Key = "EnableDesktopModeAutoInvoke";
                regkey.SetValue(Key, 1, RegistryValueKind.DWord);

                // キーを閉じる
                regkey.Close();

                // キー情報をnullにして破棄
                regkey = null;
            }

            System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\microsoft shared\ink\TabTip.exe")?.Dispose();

            return;
        }

        /// <summary>
        /// ソフトウェアキーボードが表示されているか
        /// The keyboard window exists while TabTip runs; it is shown while it has WS_VISIBLE and
        /// lacks WS_DISABLED (hidden, TabTip disables it instead of destroying it).
        /// </summary>
        public static bool IsVisibleSoftwareKeyboard()
        {
            IntPtr hwnd = FindWindow(TABTIP_WINDOW_CLASS, null);
            if (hwnd == IntPtr.Zero)
            {
                return false;
            }

            uint style = unchecked((uint)GetWindowLong(hwnd, GWL_STYLE));
            return (style & WS_VISIBLE) != 0 && (style & WS_DISABLED) == 0;
        }

        /// <summary>
        /// ソフトウェアキーボードの入力先としてコントロールにフォーカスを設定
        /// Activates the control's window and gives the control keyboard focus, so the keys typed
        /// on the software keyboard go into it.
        /// </summary>
        public static void SetDefaultKeyboardFocus(Control control)
        {
            if (control == null)
            {
                return;
            }

            Window window = Window.GetWindow(control);
            if (window != null && !window.IsActive)
            {
                window.Activate();
            }

            control.Focus();
            Keyboard.Focus(control);
        }
    }
}
