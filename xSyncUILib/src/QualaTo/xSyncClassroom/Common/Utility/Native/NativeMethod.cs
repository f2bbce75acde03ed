using System;
using System.Runtime.InteropServices;

namespace QualaTo.xSyncClassroom.Common.Utility.Native
{
    /// <summary>
    /// user32 の関数とウィンドウメッセージ
    /// </summary>
    public static class NativeMethod
    {
        /// <summary>
        /// Window messages handled by the touch windows.
        /// </summary>
        public enum WM
        {
            MOUSEMOVE = 0x0200,
            LBUTTONDOWN = 0x0201,
            LBUTTONUP = 0x0202,
            LBUTTONDBLCLK = 0x0203,
            RBUTTONDOWN = 0x0204,
            RBUTTONUP = 0x0205,
            RBUTTONDBLCLK = 0x0206,
            MBUTTONDOWN = 0x0207,
            MBUTTONUP = 0x0208,
            MBUTTONDBLCLK = 0x0209,
            MOUSEWHEEL = 0x020A,
            TOUCH = 0x0240,
        }

        /// <summary>
        /// Mouse messages that Windows promotes from pen or touch input carry this signature in the
        /// upper 24 bits of their extra info (MI_WP_SIGNATURE).
        /// </summary>
        private const uint MI_WP_SIGNATURE = 0xFF515700;
        private const uint SIGNATURE_MASK = 0xFFFFFF00;

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern IntPtr GetMessageExtraInfo();

        /// <summary>
        /// ウィンドウプロシージャで処理中のマウスメッセージがタッチ/ペンから生成されたものか判定
        /// </summary>
        public static bool IsTouchMessage()
        {
            return IsPenOrTouchExtraInfo(GetMessageExtraInfo());
        }

        /// <summary>
        /// True when the message extra info carries the pen/touch signature; only the lower 32
        /// bits are significant, also in a 64-bit process.
        /// </summary>
        internal static bool IsPenOrTouchExtraInfo(IntPtr extraInfo)
        {
            var value = unchecked((uint)extraInfo.ToInt64());
            return (value & SIGNATURE_MASK) == MI_WP_SIGNATURE;
        }
    }
}
