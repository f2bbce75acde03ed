using System;

namespace Dorlaren.xSyncUILib.Utility
{
    /// <summary>
    /// Compares Environment.OSVersion, which can report a lower version than the real system unless
    /// the app manifest declares newer Windows.
    /// </summary>
    public class WindowsHelper
    {
        /// <summary>
        /// Windows Vista以降か
        /// </summary>
        public static bool IsWindowsVistaOrLater
        {
            get { return IsOrLater(6, 0); }
        }

        /// <summary>
        /// Windows 7以降か
        /// </summary>
        public static bool IsWindows7OrLater
        {
            get { return IsOrLater(6, 1); }
        }

        /// <summary>
        /// Windows 8以降か
        /// </summary>
        public static bool IsWindows8OrLater
        {
            get { return IsOrLater(6, 2); }
        }

        /// <summary>
        /// Windows 8.1以降か
        /// </summary>
        public static bool IsWindows81OrLater
        {
            get { return IsOrLater(6, 3); }
        }

        /// <summary>
        /// Windows10以降か
        /// </summary>
        public static bool IsWindows10OrLater
        {
            get { return IsOrLater(10, 0); }
        }

        /// <summary>
        /// Windows10 Novemberアップデート以降か
        /// </summary>
        public static bool IsWindows10NovemberUpdateOrLater
        {
            // Build 10586 makes this check more exact than the major and minor version pair.
            get { return IsOrLater(new Version(10, 0, 10586)); }
        }

        /// <summary>
        /// 指定したバージョン以降か
        /// </summary>
        /// <param name="version"></param>
        /// <returns>指定したバージョンと等しいかそれ以降のとき、true</returns>
        public static bool IsOrLater(System.Version version)
        {
            // Version comparison treats an unset build or revision as lower, so 10.0 counts as at
            // least 10.0.
            if (System.Environment.OSVersion.Version >= version)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 指定したバージョン以降か
        /// </summary>
        /// <param name="major">比較するメジャーバージョン</param>
        /// <param name="minor">比較するマイナーバージョン</param>
        /// <returns>指定したバージョンと等しいかそれ以降のとき、true</returns>
        private static bool IsOrLater(int major, int minor)
        {
            return IsOrLater(new System.Version(major, minor));
        }

    }
}
