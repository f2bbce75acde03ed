/*
 * Hooks the window's own native message procedure after the first Loaded. The hook marks
 * WM_SYSKEYDOWN for F4 (the Alt+F4 key) as handled. While a lock rectangle is set, it also
 * rewrites each WM_WINDOWPOSCHANGING request so the window keeps that position and size.
 * LockWindow(true) captures the window's current screen rectangle, and LockWindow(false) clears
 * it. A static list holds windows that have a TopmostLevel, sorted highest first; setting the
 * level to null, as closing does, removes the window.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Native;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Dorlaren.xSyncUILib.UI
{
    public class MessageHookWindow : Window
    {
        private const int WM_WINDOWPOSCHANGED = 0x0047;
        private const int WM_WINDOWPOSCHANGING = 0x0046;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int VK_F4 = 0x73;

        /// <summary>
        /// Laid out sequentially to match the native WINDOWPOS that lParam points to, so Marshal
        /// can read it and write it back in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        /// <summary>
        /// Only SWP_NOMOVE is tested; some names share a bit, such as SWP_DRAWFRAME and
        /// SWP_FRAMECHANGED at 0x0020.
        /// </summary>
        [Flags]
        private enum SetWindowPosFlags : uint
        {
            SWP_ASYNCWINDOWPOS = 0x4000,
            SWP_DEFERERASE = 0x2000,
            SWP_DRAWFRAME = 0x0020,
            SWP_FRAMECHANGED = 0x0020,
            SWP_HIDEWINDOW = 0x0080,
            SWP_NOACTIVATE = 0x0010,
            SWP_NOCOPYBITS = 0x0100,
            SWP_NOMOVE = 0x0002,
            SWP_NOOWNERZORDER = 0x0200,
            SWP_NOREDRAW = 0x0008,
            SWP_NOREPOSITION = 0x0200,
            SWP_NOSENDCHANGING = 0x0400,
            SWP_NOSIZE = 0x0001,
            SWP_NOZORDER = 0x0004,
            SWP_SHOWWINDOW = 0x0040,
        }

        public static List<MessageHookWindow> TopmostWindows
        {
            get { return topmostWindows; }
            set { topmostWindows = value; }
        }
        static List<MessageHookWindow> topmostWindows = new List<MessageHookWindow>();

        IntPtr hwnd;
        /// <summary>
        /// The handle is fetched on first read and cached once non-zero; a zero result is fetched
        /// again on the next read.
        /// </summary>
        public IntPtr Hwnd
        {
            get
            {
                if (hwnd == IntPtr.Zero)
                {
                    hwnd = this.GetHWND();
                }
                return hwnd;
            }
        }

        int? topmostLevel = null;
        public int? TopmostLevel
        {
            get
            {
                return topmostLevel;
            }
            set
            {
                topmostLevel = value;

                // A window appears in the list at most once, and the list is re-sorted after every
                // set, including a clear.
                if (topmostLevel != null)
                {
                    if (TopmostWindows.Contains(this) == false)
                        TopmostWindows.Add(this);
                }
                else
                {
                    if (TopmostWindows.Contains(this))
                        TopmostWindows.Remove(this);
                }
                SortTopmostLevelWindows();
            }
        }

        private static void SortTopmostLevelWindows()
        {
            TopmostWindows.Sort((w1, w2) =>
            {
                // Subtracting w1 from w2 puts the highest level first: levels 1 and 3 give 3 - 1 =
                // 2, so the level-3 window comes first. Value relies on each window the setter
                // adds having a level.
                return w2.TopmostLevel.Value - w1.TopmostLevel.Value;
            });
        }

        /// <summary>
        /// Rect.Empty means unlocked; any other value is the position and size WndProc enforces.
        /// </summary>
        private Rect LockWindowRect = Rect.Empty;

        public MessageHookWindow()
        {
            this.Loaded += new RoutedEventHandler(MessageHookWindow_FirstLoaded);
        }

        void MessageHookWindow_FirstLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching itself means the hook is added once, even if Loaded is raised again; the
            // HwndSource exists by the time Loaded fires.
            this.Loaded -= new RoutedEventHandler(MessageHookWindow_FirstLoaded);
            var source = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            source.AddHook(WndProc);
        }

        protected override void OnClosed(EventArgs e)
        {
            this.TopmostLevel = null;
            base.OnClosed(e);
        }

        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // A message that an earlier hook already handled is left alone; zero is returned in
            // every path.
            if (handled)
                return IntPtr.Zero;
            if (msg == WM_SYSKEYDOWN)
            {
                if (wParam.ToInt32() == VK_F4)
                    handled = true;
            }
            if (msg == WM_WINDOWPOSCHANGING)
            {
                if (LockWindowRect.IsEmpty == false)
                {
                    var pos = (WINDOWPOS)Marshal.PtrToStructure(lParam, typeof(WINDOWPOS));
                    // Requests that carry SWP_NOMOVE, such as pure size or z-order changes, pass
                    // through untouched.
                    if ((pos.flags & (int)SetWindowPosFlags.SWP_NOMOVE) != 0)
                    {
                        return IntPtr.Zero;
                    }

                    Trace.WriteLine("WM_WINDOWPOSCHANGING" + LockWindowRect.ToString());
                    // Example: locked at (100, 50) with size 800 by 600, a drag to (300, 200) is
                    // written back as (100, 50, 800, 600), so the window stays put.
                    pos.x = (int)LockWindowRect.X;
                    pos.y = (int)LockWindowRect.Y;
                    pos.cx = (int)LockWindowRect.Width;
                    pos.cy = (int)LockWindowRect.Height;

                    // Writing the changed struct back to lParam is what makes the system use the
                    // locked values.
                    Marshal.StructureToPtr(pos, lParam, true);
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }

        protected void LockWindow(bool isLock)
        {
            if (isLock)
            {
                RECT rect;
                // The lock rectangle comes from the native window in screen pixels, not from WPF's
                // Left and Top.
                NativeMethod.GetWindowRect(this.Hwnd, out rect);

                Trace.WriteLine("LockWindow" + rect.ToRect());

                Dorlaren.xSyncUILib.Utility.MonitorHelper.FindMonitor(this);
                LockWindowRect = rect.ToRect();
            }
            else
            {
                LockWindowRect = Rect.Empty;
            }
        }
    }
}
