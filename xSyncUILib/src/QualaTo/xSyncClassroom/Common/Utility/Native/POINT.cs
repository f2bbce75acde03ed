/*
 * Integer X and Y coordinates kept in declaration order, so the struct can be passed to native
 * calls.
 */
using System.Runtime.InteropServices;

namespace QualaTo.xSyncClassroom.Common.Utility.Native
{
    /// <summary>
    /// Win32 の POINT 構造体
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
