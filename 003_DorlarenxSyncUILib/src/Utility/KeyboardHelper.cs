using Microsoft.Win32;
using System.Windows;

namespace Dorlaren.xSyncUILib.Utility
{
    public class KeyboardHelper
    {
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
            RegistryKey regkey = null;

            // 既存のキーを先に開いて閉じるのは、すでに書き込み禁止されている場合、CreateSubKeyをすると、管理者権限じゃないと動かないため、回避緩和のための策。
            regkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\TabletTip\1.7", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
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

            System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\microsoft shared\ink\TabTip.exe");

            return;
        }
    }
}
