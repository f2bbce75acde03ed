/*
 * Lets the user drag out a rectangle with either the mouse or one finger, and returns it through
 * ClippedAreaRect with DialogResult true. Down handlers store the anchor point and capture input
 * on selectPath. Move handlers call DrawStroke, which cuts the current rectangle out of a
 * full-window Xor geometry. Up handlers clamp the end point, normalise the two corners into a
 * rectangle and convert it with the primary monitor's WPF-to-Native transform. isMouseMove and
 * isTouchMove keep the two input kinds from feeding one drag, and Init resets state after
 * completion or after the pointer leaves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// ClipWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ClipWindow : TouchWindow
    {
        #region ある一点から左クリックしてドラッグしたの矩形を取得したい場合

        // 左クリックした時点の座標を格納
        private Point mouseDownPoint;

        /// <summary>
        /// Set only when a mouse or touch release completes a selection, just before DialogResult
        /// becomes true; it holds the rectangle after the WPF-to-Native transform, not raw window
        /// coordinates.
        /// </summary>
        public Rect ClippedAreaRect { get; private set; }

        /// <summary>
        /// True from a mouse down until mouse up or mouse leave; while set, further mouse downs are
        /// ignored.
        /// </summary>
        private bool isMouseMove = false;
        /// <summary>
        /// True from the first touch down until that finger lifts or leaves; mouse handlers return
        /// early while it is set.
        /// </summary>
        private bool isTouchMove = false;
        // The finger that started the touch selection; other fingers neither draw nor end it.
        private TouchDevice touchDevice;
        #endregion

        /// <summary>
        /// コンストラクタ　ビジュアルツリーを更新
        /// </summary>
        public ClipWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        private void TouchWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Init reads ActualWidth and ActualHeight, which are only valid after layout, so it
            // runs on Loaded rather than in the constructor.
            Init();
            PreviewKeyDown += HandleEsc;
        }


        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            //
            // 変数の初期化
            //
            isMouseMove = false;
            // Clearing both flags lets a later mouse or touch start a new selection.
            isTouchMove = false;
            //
            // 選択領域を非表示にして、矩形の初期化
            //
            clipCanvas.Width = 0;
            // A zero-sized clipCanvas hides the selection frame until the first DrawStroke.
            clipCanvas.Height = 0;
            // Xor with only Geometry1 set covers the whole window; once DrawStroke sets Geometry2,
            // the Xor leaves a hole where the selection is.
            var geo = new CombinedGeometry();
            geo.GeometryCombineMode = GeometryCombineMode.Xor;
            // Geometry1 is built once per Init from the current window size; later resizes do not
            // update it.
            geo.Geometry1 = new RectangleGeometry(new Rect(0, 0, ActualWidth, ActualHeight));
            selectPath.Data = geo;

            //
            // 待機メッセージの表示切り替え
            //
            standbyCanvas.Visibility = Visibility.Visible;
        }



        /// <summary>
        /// esc押した場合は領域選択終了で、
        /// ビューモードにする
        /// </summary>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // For a window shown with ShowDialog, setting DialogResult also closes it.
                this.DialogResult = false;
            }
        }

        #region TouchWindow event

        private void TouchWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (isTouchMove)
            {
                return;
            }

            if (isMouseMove)
            {
                return;
            }

            // This is set before capture so that events raised by CaptureMouse already see a drag
            // in progress.
            isMouseMove = true;

            //
            // 選択範囲の削除
            //
            standbyCanvas.Visibility = Visibility.Collapsed;

            //
            // マウスでドラッグした座標を取得
            //
            mouseDownPoint = e.GetPosition(this);
            // The frame starts at the anchor so it is placed correctly before the first move
            // arrives.
            Canvas.SetLeft(clipCanvas, mouseDownPoint.X);
            Canvas.SetTop(clipCanvas, mouseDownPoint.Y);

            //
            // selectPathにマウスキャプチャ
            //
            this.selectPath.CaptureMouse();

            //
            // 子要素のイベント発行停止
            //
            e.Handled = true;
        }

        private void TouchWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (isTouchMove)
            {
                return;
            }

            // A move without a preceding down, such as hovering, draws nothing.
            if (!isMouseMove)
            {
                return;
            }

            // 描画する 
            DrawStroke(e.GetPosition(this), this.selectPath.Data as CombinedGeometry);

            //
            // 子要素のイベント発行停止
            //
            e.Handled = true;
        }

        private void TouchWindow_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isTouchMove)
            {
                return;
            }

            if (!isMouseMove)
            {
                return;
            }

            // The last point is drawn unclamped; DrawStroke applies its own limits.
            var mouseUpPoint = e.GetPosition(this);

            // 描画する 
            DrawStroke(mouseUpPoint, this.selectPath.Data as CombinedGeometry);

            //
            // 画面外に出ないように
            //
            Rect rectSize = MonitorHelper.Primary.WPF.GetRect();
            // The end point is kept inside the primary monitor's WPF rectangle, for example (2000,
            // -5) on a 1920x1080 area becomes (1920, 0).
            if (mouseUpPoint.X > rectSize.Width)
            {
                mouseUpPoint.X = rectSize.Width;
            }
            if (mouseUpPoint.Y > rectSize.Height)
            {
                mouseUpPoint.Y = rectSize.Height;
            }
            if (mouseUpPoint.X < 0)
            {
                mouseUpPoint.X = 0;
            }
            if (mouseUpPoint.Y < 0)
            {
                mouseUpPoint.Y = 0;
            }
            //
            // mouseUpにおいてのマウスキャプチャー解除
            //
            this.selectPath.ReleaseMouseCapture();

            // WpfのDPIから取得した長方形

            double left = mouseDownPoint.X < mouseUpPoint.X ? mouseDownPoint.X : mouseUpPoint.X;   // 表示座標のX座標
            // The corners are normalised: down (300,200) and up (100,250) give left 100, top 200,
            // width 200, height 50.
            double top = mouseDownPoint.Y < mouseUpPoint.Y ? mouseDownPoint.Y : mouseUpPoint.Y;     // 表示座標のY座標

            double width = Math.Abs(mouseDownPoint.X - mouseUpPoint.X);     // 表示幅
            double height = Math.Abs(mouseDownPoint.Y - mouseUpPoint.Y);    // 表示長さ

            MonitorHelper.MonitorScaleInfo scaleInfo = MonitorHelper.Primary;
            // The rectangle is converted from WPF units using the primary monitor's scale
            // information, not that of the monitor the window is on.
            ClippedAreaRect = scaleInfo.WPF.TransformToRect(scaleInfo.Native, new Rect(left, top, width, height));

            // dialogResultの値をtrueに 
            this.DialogResult = true;

            // Init runs after DialogResult so flags and geometry are reset if the same instance is
            // shown again.
            Init();

            e.Handled = true;
        }

        /// <summary>
        /// Leaving the window cancels only the current selection; the dialog stays open and shows
        /// the standby panel again.
        /// </summary>
        private void TouchWindow_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isTouchMove)
            {
                return;
            }

            if (!isMouseMove)
            {
                return;
            }

            //
            // 初期化
            //
            Init();

            //
            // マウスキャプチャー解除
            //
            this.selectPath.ReleaseMouseCapture();

            //
            // 子要素のイベント発行停止
            //
            e.Handled = true;
        }

        private void TouchWindow_TouchDown(object sender, TouchEventArgs e)
        {
            if (this.isTouchMove)
            {
                return;
            }

            isTouchMove = true;
            // Only this finger draws or finishes the selection; moves, lifts and leaves from other
            // fingers are ignored.
            touchDevice = e.TouchDevice;

            //
            // 選択範囲の削除
            //
            standbyCanvas.Visibility = Visibility.Collapsed;

            //
            // タッチでドラッグした座標を取得
            //
            mouseDownPoint = e.GetTouchPoint(this).Position;
            // As with the mouse, the frame is placed at the anchor before any move.
            Canvas.SetLeft(clipCanvas, mouseDownPoint.X);
            Canvas.SetTop(clipCanvas, mouseDownPoint.Y);

            //
            // selectPathにタッチキャプチャ　Mouseイベント起こらないので手動で
            //
            selectPath.CaptureTouch(e.TouchDevice);

            //
            // 子要素のイベント発行停止
            //
            e.Handled = true;
        }

        private void TouchWindow_TouchMove(object sender, TouchEventArgs e)
        {
            // A move from a second finger, or with no touch selection active, is ignored.
            if (!isTouchMove || e.TouchDevice != touchDevice)
            {
                return;
            }

            // 描画する 
            DrawStroke(e.GetTouchPoint(this).Position, this.selectPath.Data as CombinedGeometry);

            //
            // 子要素のイベント発行停止
            //
            e.Handled = true;
        }

        private void TouchWindow_TouchUp(object sender, TouchEventArgs e)
        {
            if (!isTouchMove || e.TouchDevice != touchDevice)
            {
                return;
            }

            var mouseUpPoint = e.GetTouchPoint(this).Position;

            // 描画する 
            DrawStroke(mouseUpPoint, this.selectPath.Data as CombinedGeometry);

            //
            // 画面外に出ないように
            //
            Rect rectSize = MonitorHelper.Primary.WPF.GetRect();
            // Same clamping as the mouse path, against the primary monitor's WPF rectangle.
            if (mouseUpPoint.X > rectSize.Width)
            {
                mouseUpPoint.X = rectSize.Width;
            }
            if (mouseUpPoint.Y > rectSize.Height)
            {
                mouseUpPoint.Y = rectSize.Height;
            }
            if (mouseUpPoint.X < 0)
            {
                mouseUpPoint.X = 0;
            }
            if (mouseUpPoint.Y < 0)
            {
                mouseUpPoint.Y = 0;
            }
            // 
            // タッチキャプチャー解除
            //
            selectPath.ReleaseTouchCapture(e.TouchDevice);

            // WpfのDPIから取得した長方形
            double left = mouseDownPoint.X < mouseUpPoint.X ? mouseDownPoint.X : mouseUpPoint.X;   // 表示座標のX座標
            double top = mouseDownPoint.Y < mouseUpPoint.Y ? mouseDownPoint.Y : mouseUpPoint.Y;     // 表示座標のY座標
            double width = Math.Abs(mouseDownPoint.X - mouseUpPoint.X);     // 表示幅
            double height = Math.Abs(mouseDownPoint.Y - mouseUpPoint.Y);    // 表示長さ

            MonitorHelper.MonitorScaleInfo scaleInfo = MonitorHelper.Primary;
            // Same conversion as the mouse path, so both inputs yield rectangles in the same
            // units.
            ClippedAreaRect = scaleInfo.WPF.TransformToRect(scaleInfo.Native, new Rect(left, top, width, height));

            //
            // dialogResultの値をtrueに
            //
            this.DialogResult = true;

            Init();

            e.Handled = true;
        }

        /// <summary>
        /// The selecting finger leaving the window cancels the selection, like mouse leave.
        /// </summary>
        private void TouchWindow_TouchLeave(object sender, TouchEventArgs e)
        {
            // Only the finger that started the selection can cancel it by leaving.
            if (!isTouchMove || e.TouchDevice != touchDevice)
            {
                return;
            }

            //
            // 初期化
            //
            Init();
            // Capture is released after Init, matching the mouse leave path.
            selectPath.ReleaseTouchCapture(e.TouchDevice);
            e.Handled = true;
        }
        #endregion

        #region DrawingStuff


        /// <summary>
        /// マウスの現在座標から開始点を引くと、
        /// 矩形の値になる
        /// </summary>
        private void DrawStroke(Point point, CombinedGeometry geometry)
        {
            // Negative coordinates are pinned to 0; the right and bottom edges are handled by
            // trimming width and height below.
            if (point.X < 0)
            {
                point.X = 0;
            }

            if (point.Y < 0)
            {
                point.Y = 0;
            }
            //
            // 矩形の位置を求める
            //
            var left = mouseDownPoint.X < point.X ? mouseDownPoint.X : point.X;
            var top = mouseDownPoint.Y < point.Y ? mouseDownPoint.Y : point.Y;
            var width = Math.Abs(mouseDownPoint.X - point.X);
            // Width and height come from the anchor, so dragging up or left works the same as down
            // or right.
            var height = Math.Abs(mouseDownPoint.Y - point.Y);

            // 座標が画面をはみ出たら幅を調整
            if (left + width > this.Width)
            {
                // The width is trimmed to the window's Width, for example left 1800, width 200 on
                // a 1920-wide window gives 1800 + 200 - 1920 = 80 over, so width 120.
                width = width - (left + width - this.Width);
            }

            if (top + height > this.Height)
            {
                height = height - (top + height - this.Height);
            }

            //
            // selectedAreaを更新
            //
            geometry.Geometry2 = new RectangleGeometry(
                new Rect(left, top, width, height)
            );

            //
            // Geometry描画の大きさをCanvasにDataBinding
            //
            clipCanvas.Width = width + 10;
            clipCanvas.Height = height + 10;

            //
            // Canvasの座標を調整　見た目的に10ピクセル分調整
            //
            Canvas.SetLeft(clipCanvas, left - 5);
            Canvas.SetTop(clipCanvas, top - 5);
        }
        #endregion

        /// <summary>
        /// （pdfキャプチャー時に使用）
        /// </summary>
        public void SetTextClipView(string text)
        {
            // These three methods only change the standby panel and cancel button; they do not
            // affect selection logic.
            standbyCanvasText.Text = text;
        }

        /// <summary>
        /// （pdfキャプチャー時に使用）
        /// </summary>
        public void CollapsedImage()
        {
            standbyCanvasImage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// （pdfキャプチャー時に使用）
        /// </summary>
        public void CollapsedCancelButton()
        {
            btnCancel.Visibility = Visibility.Collapsed;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling closes the dialog with false and leaves ClippedAreaRect unchanged.
            this.DialogResult = false;
        }
    }
}
