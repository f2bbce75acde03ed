/*
 * Measures each attached display and keeps, per display, its DPI and three coordinate spaces:
 * physical pixels, WPF units, and an adjusted space whose long side is scaled to the 1920-pixel
 * reference. The static constructor creates the private singleton, fills the monitor list with the
 * primary first and subscribes to display-setting changes. Each change rebuilds the data, then
 * raises DisplaySettingsChanged, and the subscription is removed when the application exits.
 * Primary and Secondary are replaced and Monitors is refilled on each rebuild, so values read
 * earlier may be stale. Helpers find the monitor for a rect or window and convert cursor
 * positions.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.Utility
{
    public class MonitorHelper
    {
        /// <summary>
        /// This is the DPI at which DPIScale is 1, and the fallback when a DPI query fails.
        /// </summary>
        private const double DEFAULT_DPI = 96;
        /// <summary>
        /// This is the reference resolution for the adjusted space; a portrait display compares
        /// against it with the sides swapped.
        /// </summary>
        private static Size BASE_SIZE = new Size(1920, 1080);
        /// <summary>
        /// This holds the system-wide DPI, re-read on each rebuild; the GetDpi overloads return it
        /// before Windows 8.1, where no per-monitor value is asked for.
        /// </summary>
        private static double currentDPI = DEFAULT_DPI;

        public enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll", SetLastError=true)]
        private static extern IntPtr MonitorFromPoint(POINT point, MonitorOptions dwFlags);
        [DllImport("user32.dll", CharSet=CharSet.Unicode, SetLastError=true)]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorOptions dwFlags);
        [DllImport("Shcore.dll", CharSet=CharSet.Unicode, PreserveSig=false)]
        private static extern void GetDpiForMonitor(IntPtr hmonitor, MonitorDpiType dpiType, ref uint dpiX, ref uint dpiY);

        public static MonitorScaleInfo Primary { get; private set; }
        public static MonitorScaleInfo Secondary{ get; private set; }
        /// <summary>
        /// This is the same list object as _MonitorInfos, which each rebuild clears and refills in
        /// place.
        /// </summary>
        public static List<MonitorScaleInfo> Monitors { get; private set; }

        /// <summary>
        /// This is raised after the monitor data has been rebuilt, with the private singleton as
        /// sender.
        /// </summary>
        public static event EventHandler DisplaySettingsChanged;

        private static MonitorHelper Instance { get; set; }

        /// <summary>
        /// This runs on first use of the class and reaches Application.Current through Init, so
        /// that first use must happen while a WPF Application exists.
        /// </summary>
        static MonitorHelper()
        {
            Instance = new MonitorHelper();
            Instance.Init();
        }

        private List<MonitorScaleInfo> _MonitorInfos = new List<MonitorScaleInfo>();

        private MonitorHelper()
        {
        }

        private void Init()
        {
            InitMonitorInfo();
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            Application.Current.Exit += Current_Exit;
        }

        private void Dispose()
        {
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            Application.Current.Exit -= Current_Exit;
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            InitMonitorInfo();
            DisplaySettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            Dispose();
        }

        private void InitMonitorInfo()
        {
            // A Graphics from IntPtr.Zero gives a device context for the whole screen; its HDC is
            // released before the Graphics is disposed.
            var dc = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            var hdc = dc.GetHdc();
            currentDPI = GetDeviceCaps(hdc, (int)DeviceCap.LOGPIXELSX);
            if (currentDPI <= 0) { currentDPI = DEFAULT_DPI; }
            dc.ReleaseHdc(hdc);
            dc.Dispose();

            _MonitorInfos.Clear();
            foreach (var rect in GetAllScreensRectWIN32())
            {
                _MonitorInfos.Add(new MonitorScaleInfo(rect, BASE_SIZE));
            }
            // First() cannot fail because the primary's bounds are always added first. With one
            // display, Secondary is a placeholder with an empty rect whose IsEnebled is false.
            Primary = _MonitorInfos.First();
            Secondary = (_MonitorInfos.Count > 1) ? _MonitorInfos[1] : new MonitorScaleInfo(Rect.Empty, BASE_SIZE);
            Monitors = _MonitorInfos;
        }

        private static Rect ConvertRect(System.Drawing.Rectangle formRect)
        {
            return new Rect(new Point(formRect.Left, formRect.Top), new Point(formRect.Right, formRect.Bottom));
        }

        private List<Rect> GetAllScreensRectWIN32()
        {
            List<Rect> returnValue = new List<Rect>();

            var primary = System.Windows.Forms.Screen.PrimaryScreen;
            var screens = System.Windows.Forms.Screen.AllScreens;

            // The primary goes first whatever its place in AllScreens, which Primary depends on.
            returnValue.Add(ConvertRect(primary.Bounds));

            foreach (var screen in screens)
            {
                if (screen.Primary == false)
                {
                    var rect = screen.Bounds;
                    // A non-primary screen with exactly the primary's bounds is skipped, so that
                    // rect is listed once.
                    if (rect == primary.Bounds) continue;

                    returnValue.Add(ConvertRect(rect));
                }
            }

            return returnValue;
        }

        public static MonitorScaleInfo FindMonitor(Rect nativeRect)
        {
            foreach (var info in Monitors)
            {
                // A match needs exact equality with the stored physical-pixel rect; null is
                // returned when no monitor has those bounds.
                if (info.Native.GetRect() == nativeRect)
                {
                    return info;
                }
            }

            return null;
        }

        public static MonitorScaleInfo FindMonitor(Window window)
        {
            // Screen.FromHandle picks the screen holding the largest part of the window, or the
            // nearest one, and its bounds are then matched against the stored rects.
            var formsScreen = System.Windows.Forms.Screen.FromHandle(WPFHelper.GetHWND(window));
            return FindMonitor(ConvertRect(formsScreen.Bounds));
        }

        private enum MonitorOptions : uint
        {
            MONITOR_DEFAULTTONULL = 0,
            MONITOR_DEFAULTTOPRIMARY = 1,
            MONITOR_DEFAULTTONEAREST = 2
        }

        private enum MonitorDpiType : uint
        {
            MDT_EFFECTIVE_DPI = 0,
            MDT_ANGULAR_DPI = 1,
            MDT_RAW_DPI = 2,
            MDT_DEFAULT = 0
        }

        private static double GetDpi(System.Windows.Point win32Point)
        {
            // From Windows 8.1 the effective DPI of the monitor nearest the point is asked for;
            // earlier versions use the one system DPI for every monitor.
            if (WindowsHelper.IsWindows81OrLater)
            {
                var dpi = DEFAULT_DPI;

                try
                {
                    // The coordinates are truncated to int for the native POINT.
                    var hMonitor = MonitorFromPoint(new POINT((int)win32Point.X, (int)win32Point.Y), MonitorOptions.MONITOR_DEFAULTTONEAREST);
                    uint dpiX = 0; uint dpiY = 0;
                    // With PreserveSig=false a failing HRESULT becomes an exception, which is
                    // caught so dpi stays 96; only the X value is kept.
                    GetDpiForMonitor(hMonitor, MonitorDpiType.MDT_EFFECTIVE_DPI, ref dpiX, ref dpiY);
                    dpi = dpiX;
                }
                catch (Exception)
                {
                }

                return dpi;
            }
            else
            {
                return currentDPI;
            }
        }

        private static double GetDpi(IntPtr hmonitor)
        {
            if (!(WindowsHelper.IsWindows81OrLater))
            {
                return currentDPI;
            }

            var dpi = DEFAULT_DPI;
            try
            {
                uint dpiX = 0;
                uint dpiY = 0;
                GetDpiForMonitor(hmonitor, MonitorDpiType.MDT_EFFECTIVE_DPI, ref dpiX, ref dpiY);
                dpi = dpiX;
            }
            catch (Exception)
            {
            }

            return dpi;
        }

        public static bool IsUseHighDpiImage()
        {
            var size = Primary.Native.GetRect().Size;

            // The two tests together mean the primary exceeds 1920x1080 on one axis and is not
            // smaller on the other: 2560x1440 and 2560x1080 qualify, 1920x1080 and 3000x1000 do
            // not.
            if ((size.Width > BASE_SIZE.Width) && (size.Height >= BASE_SIZE.Height))
            {
                return true;
            }

            if ((size.Width >= BASE_SIZE.Width) && (size.Height > BASE_SIZE.Height))
            {
                return true;
            }

            return false;
        }

        public static Point GetCursorPointForAdjust()
        {
            // Cursor.Position is in physical pixels, and the primary display's adjustment scale is
            // applied whichever monitor holds the cursor.
            var cursorPoint = System.Windows.Forms.Cursor.Position;
            return PointFromWin32(new Point(cursorPoint.X, cursorPoint.Y));
        }

        public static Point GetCursorPointForWpfWindow(Visual window)
        {
            var cursorPoint = System.Windows.Forms.Cursor.Position;
            // PresentationSource.FromVisual is null for a visual that is not shown, so the window
            // must be displayed; TransformFromDevice turns device pixels into that window's WPF
            // units.
            return PresentationSource.FromVisual(window).CompositionTarget.TransformFromDevice.Transform(new Point(cursorPoint.X, cursorPoint.Y));
        }

        public static Point PointFromWin32(Point win32Point)
        {
            var scale = Primary.GetAdjustmentScale();
            return CalculateHelper.Scaling(win32Point, scale);
        }

        /// <summary>
        /// Pairs one named coordinate space's scale factor with the screen rect measured in that
        /// space; nothing changes after construction.
        /// </summary>
        public class ScalingInfo
        {
            public string Name { get; private set; }

            private double _scale;
            private Rect _rect;

            public ScalingInfo(string name, double scale, Rect rect)
            {
                Name = name;
                _scale = scale;
                _rect = rect;
            }

            public double GetScale()
            {
                return _scale;
            }

            public Rect GetRect()
            {
                return _rect;
            }

            public Size GetSize()
            {
                return _rect.Size;
            }

            public double GetLimitedScale(Size size)
            {
                // The fit scale of size into this rect is capped at 1 so nothing is enlarged, then
                // multiplied by this space's scale. For example, 3840x2160 into 1920x1080 gives
                // 0.5 times the scale, and zero or empty sizes give 0.
                var scale = CalculateHelper.UniformScale(size, this._rect.Size);
                if (scale >= 1d)
                {
                    scale = 1d;
                }

                return scale * _scale;
            }

            public Size GetLimitedSize(Size size)
            {
                // A size that already fits comes back unchanged, and a larger one shrinks
                // uniformly. A zero fit scale from degenerate input goes through Scaling and
                // becomes Size.Empty.
                var scale = CalculateHelper.UniformScale(size, this._rect.Size);
                if (scale >= 1d)
                {
                    return size;
                }

                return CalculateHelper.Scaling(size, scale);
            }

            public Point TransformToPoint(ScalingInfo scaleInfo, Point point)
            {
                // The factor is this scale divided by the other's: this WPF (1) with a Native of
                // 0.5 gives 2.
                return CalculateHelper.Scaling(point, this.GetScale() / scaleInfo.GetScale());
            }

            public Size TransformToSize(ScalingInfo scaleInfo, Size size)
            {
                return CalculateHelper.Scaling(size, this.GetScale() / scaleInfo.GetScale());
            }

            public Rect TransformToRect(ScalingInfo scaleInfo, Rect rect)
            {
                return CalculateHelper.Scaling(rect, this.GetScale() / scaleInfo.GetScale());
            }

            public double TransformToScale(ScalingInfo scaleInfo, double scale)
            {
                return this.GetScale() / scaleInfo.GetScale();
            }
        }

        public class MonitorScaleInfo
        {
            /// <summary>
            /// This stays 96 for the placeholder with an empty rect, so its DPIScale is 1.
            /// </summary>
            double dpi = DEFAULT_DPI;
            public bool IsEnebled => !(rectWin32.IsEmpty);
            public double DPIScale => dpi / DEFAULT_DPI;
            public double DPI => dpi;

            public ScalingInfo Native { get; private set; }
            public ScalingInfo WPF { get; private set; }

            public ScalingInfo Adjust { get; private set; }

            private Rect rectWin32;
            private Size baseSizeWin32;

            public MonitorScaleInfo(Rect formRect, Size baseSize)
            {
                if (formRect == Rect.Empty)
                {
                    this.rectWin32 = Rect.Empty;
                }
                else
                {
                    this.rectWin32 = formRect;
                    // The DPI is read at the rect's top-left corner.
                    this.dpi = MonitorHelper.GetDpi(this.rectWin32.TopLeft);
                }

                this.baseSizeWin32 = baseSize;

                // Native must be assigned before Adjust, because GetAdjustmentScale and
                // GetAdjustmentSize read Native's rect. For 3840x2160 at 192 DPI this gives Native
                // scale 0.5 over 3840x2160, WPF scale 1 over 1920x1080, and Adjust scale 1 over
                // 1920x1080.
                Native = new ScalingInfo("Native", 1D / DPIScale, this.rectWin32);
                WPF = new ScalingInfo("WPF", 1D, GetScreenRectWPF());
                Adjust = new ScalingInfo("Adjust", GetAdjustmentScale(), new Rect(GetScreenRectWPF().Location, GetAdjustmentSize()));
            }

            public Rect GetScreenRectWPF()
            {
                if (this.rectWin32.IsEmpty)
                {
                    return Rect.Empty;
                }

                var scale = 1D / DPIScale;
                // Location and size are both divided by this monitor's DPIScale, so a display
                // starting at x=3840 with DPIScale 2 starts at 1920 here.
                return CalculateHelper.Scaling(rectWin32, scale);
            }

            public Rect GetScreenRectWin32()
            {
                if (this.rectWin32.IsEmpty)
                {
                    return Rect.Empty;
                }

                return this.rectWin32;
            }

            public double GetAdjustmentScale()
            {
                // For example, 2560x1440 at 96 DPI gives 2560/1920 ≈ 1.333 over DPIScale 1, so
                // 1.333; 3840x2160 at 192 DPI gives 2/2 = 1.
                return GetNativeScale() / DPIScale;
            }

            private double GetNativeScale()
            {
                var scale = 1D;

                var screenRect = Native.GetRect();

                // 拡大比率を変更可能か
                bool isChange = true;

                // 横長か
                int horizonFlag = screenRect.Width >= screenRect.Height ? 1 : 0;
                // 基本サイズ
                Size baseSize = screenRect.Width >= screenRect.Height ? BASE_SIZE : new Size(BASE_SIZE.Height, BASE_SIZE.Width);
                // With isChange true, landscape scale is width/1920 and portrait scale is
                // height/1920, so smaller displays get factors below 1: 1366x768 gives about
                // 0.711.
                if (horizonFlag == 1)
                {
                    if (isChange || (screenRect.Width > baseSize.Width))
                    {
                        scale = (screenRect.Width) / baseSize.Width;
                    }

                }
                else
                {
                    if (isChange || (screenRect.Height > baseSize.Height))
                    {
                        scale = (screenRect.Height) / baseSize.Height;
                    }
                }

                return scale;
            }

            public Size GetAdjustmentSize()
            {
                return GetInternalSize();
            }

            private Size GetInternalSize()
            {
                var internalRect = this.Native.GetRect();

                // Dividing by the native scale brings the long side to 1920: 2560x1440 becomes
                // 1920x1080. An empty native rect gives Size.Empty.
                var size = CalculateHelper.Scaling(internalRect.Size, 1 / GetNativeScale());

                if (size.IsEmpty)
                {
                    return Size.Empty;
                }

                //丸め誤差対策、round で丸めると-7.105427357601E-15程度の誤差がでてcalc.asmの分割数と合わなくなる
                return new Size(Math.Round(size.Width), Math.Round(size.Height));
            }
        }
    }
}
