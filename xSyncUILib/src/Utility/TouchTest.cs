/*
 * Serves as a debug aid that logs, through Trace, each touch, mouse and load event an element
 * receives, naming the handler that fired. AddTestControl first gives panels and controls a
 * transparent background when they have none, because a null background is not hit-tested and
 * empty areas would receive no pointer input. It then attaches static handlers that all pass into
 * DebugWrite.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;

namespace Dorlaren.xSyncUILib.Utility
{
    public class TouchTest
    {
        public static void AddTestControl(FrameworkElement element)
        {
            if(element is Panel)
            {
                var panel = element as Panel;
                if (panel.Background == null)
                    panel.Background = Brushes.Transparent;
            }
            if(element is Control)
            {
                var ctr = element as Control;
                if (ctr.Background == null)
                    ctr.Background = Brushes.Transparent;
            }

            // Handlers are never detached, and a second call on the same element attaches them
            // again, which doubles every log line.
            element.Loaded += CheckPanel_Loaded;
            element.Unloaded += CheckPanel_Unloaded;
            // Preview handlers run during tunnelling, before the bubbling ones, so the log shows
            // both phases for each press and release.
            element.PreviewTouchDown += CheckPanel_PreviewTouchDown;
            element.TouchDown += CheckPanel_TouchDown;
            element.PreviewMouseDown += CheckPanel_PreviewMouseDown;
            element.MouseDown += CheckPanel_MouseDown;
            element.PreviewTouchUp += CheckPanel_PreviewTouchUp;
            element.TouchUp += CheckPanel_TouchUp;
            element.PreviewMouseUp += CheckPanel_PreviewMouseUp;
            element.MouseUp += CheckPanel_MouseUp;
        }

        private static void CheckPanel_Loaded(object sender, RoutedEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_TouchUp(object sender, TouchEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_TouchDown(object sender, TouchEventArgs e)
        {
            DebugWrite();
        }

        private static void CheckPanel_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            DebugWrite();
        }

        private static void DebugWrite([CallerMemberName]string methodName = null)
        {
            // CallerMemberName fills in the calling handler's name at the call site, e.g. "EVENT
            // TRACE : CheckPanel_TouchDown".
            Trace.WriteLine("EVENT TRACE : " + methodName);
        }
    }
}
