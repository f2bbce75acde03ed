/*
 * Shows the enquete edit dialog and supplies its screen capture. The capture covers the primary
 * monitor with a topmost selection window and turns the chosen rectangle into screen pixel
 * coordinates. It then copies those pixels with GDI+ and converts them to a frozen WPF bitmap. The
 * dialog's result decides whether the caller's reference is replaced.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;
using QualaTo.xSyncClassroom.Host.Enquete.Data;

namespace QualaTo.xSyncClassroom.Host.Enquete.EnqueteEditManager
{
    /// <summary>
    /// アンケート編集の窓口
    /// </summary>
    public static class Manager
    {
        [DllImport("dwmapi.dll")]
        private static extern int DwmFlush();

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// アンケート編集ダイアログを表示する。
        /// OKで登録したアンケートをdataに返す。キャンセル時はdataを変更しない。
        /// </summary>
        /// <param name="data">編集するアンケート</param>
        /// <param name="createScreenAreaImage">画面領域の画像を取り込む関数（キャンセル時はnullを返す）</param>
        /// <returns>登録した場合true</returns>
        public static bool ShowEnqueteEditDialog(ref EnqueteData data, Func<BitmapSource> createScreenAreaImage)
        {
            EnqueteEditDialog dialog = new EnqueteEditDialog(data, createScreenAreaImage);
            // ShowDialog returns null or false for anything but OK, and data is then left as it
            // was.
            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            // Result is set by the dialog's OK handler just before it closes with true.
            data = dialog.Result;
            return true;
        }

        /// <summary>
        /// プライマリモニター上でユーザーが選んだ矩形の画面画像を取得する。
        /// </summary>
        /// <returns>取得した画像（Freeze済み）。キャンセル時はnull</returns>
        public static BitmapSource CreateScreenAreaImage()
        {
            MonitorHelper.MonitorScaleInfo monitor = MonitorHelper.Primary;

            // 選択ウィンドウをプライマリモニター全体に表示する（WPF単位）
            Rect wpfRect = monitor.WPF.GetRect();
            ClipWindow clipWindow = new ClipWindow();
            clipWindow.WindowStartupLocation = WindowStartupLocation.Manual;
            clipWindow.Left = wpfRect.Left;
            clipWindow.Top = wpfRect.Top;
            clipWindow.Width = wpfRect.Width;
            clipWindow.Height = wpfRect.Height;
            clipWindow.Topmost = true;
            clipWindow.SetTextClipView(Application.Current.Resources["str_Enquete_Clip_Guide"] as string);

            if (clipWindow.ShowDialog() != true)
            {
                return null;
            }

            // ClippedAreaRectはプライマリモニター左上からのネイティブピクセル
            Rect area = clipWindow.ClippedAreaRect;
            Rect nativeRect = monitor.Native.GetRect();
            // The selection is relative to the monitor's top-left, so the monitor's native origin
            // is added. Math.Round rounds halves to even: Left 100.4 gives 100, Width 200.5 gives
            // 200, and Width 201.5 gives 202.
            int x = (int)Math.Round(nativeRect.Left + area.Left);
            int y = (int)Math.Round(nativeRect.Top + area.Top);
            int width = (int)Math.Round(area.Width);
            int height = (int)Math.Round(area.Height);
            // クリックだけで範囲が無い場合は取り込まない
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            // 閉じた選択ウィンドウの暗幕が画面から消えるのを待つ
            DwmFlush();

            // The bitmap matches the selection size and receives the screen pixels from (x, y) at
            // its own origin (0, 0).
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height));
                }

                // GetHbitmap creates a GDI bitmap that must be released with DeleteObject; the
                // finally block frees it even if the conversion throws.
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    BitmapSource image = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // Frozen so the image can be used on other threads and handed to the dialog as
                    // it is.
                    image.Freeze();
                    return image;
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
        }
    }
}
