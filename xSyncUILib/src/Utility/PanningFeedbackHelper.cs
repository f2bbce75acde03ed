/*
 * Wraps the UxTheme panning-feedback calls that shift a whole window when a pan runs past the end
 * of its content, and slide it back when the pan ends.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Dorlaren.xSyncUILib.Utility
{
    public class PanningFeedbackHelper
    {
        [DllImport("UxTheme.dll")]
        static extern bool BeginPanningFeedback(IntPtr hWnd);
        [DllImport("UxTheme.dll")]
        static extern bool EndPanningFeedback(IntPtr hWnd, bool fAnimateBack);
        [DllImport("UxTheme.dll")]
        static extern bool UpdatePanningFeedback(IntPtr hWnd, int lTotalOverpanOffsetX, int lTotalOverpanOffsetY, bool fInInertia);

        public static void BeginPanning(Window window)
        {
            WindowInteropHelper nativeWindow = new WindowInteropHelper(window);
            // EnsureHandle creates the native window if needed, so these methods work before the
            // window is shown; the bool results are discarded.
            BeginPanningFeedback(nativeWindow.EnsureHandle());
        }

        public static void EndPanning(Window window)
        {
            WindowInteropHelper nativeWindow = new WindowInteropHelper(window);
            EndPanningFeedback(nativeWindow.EnsureHandle(), /*fAnimateBack*/ true);
        }

        public static void UpdatePanning(Window window, int x, int y)
        {
            WindowInteropHelper nativeWindow = new WindowInteropHelper(window);
            // x and y are the total overpan so far in pixels, not a per-move delta; this call
            // reports that no inertia is running.
            UpdatePanningFeedback(nativeWindow.EnsureHandle(), x, y, /*fInInertia*/ false);
        }
    }
}
