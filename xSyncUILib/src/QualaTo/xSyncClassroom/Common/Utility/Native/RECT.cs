using System.Runtime.InteropServices;
using System.Windows;

namespace QualaTo.xSyncClassroom.Common.Utility.Native
{
    /// <summary>
    /// Win32 の RECT 構造体 (左上と右下の座標)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        /// <summary>
        /// Converts to a WPF Rect in the same (native pixel) units; the right and bottom edges are
        /// exclusive, so the width is Right - Left.
        /// </summary>
        public Rect ToRect()
        {
            return new Rect(this.Left, this.Top, this.Right - this.Left, this.Bottom - this.Top);
        }
    }
}
