/*
 * A color picker that reads the color of one pixel of a displayed image and exposes it as the
 * SelectedColor dependency property. Pressing the left button on the image canvas picks the pixel
 * under the pointer, captures the mouse and starts a drag. Each move during the drag picks again
 * and raises ColorPalletManipulationDelta. Release raises ColorPalletManipulationCompleted and
 * ends the drag. SelectedColorsPoint does the picking: it clamps the point, copies the pixel,
 * moves the marker through imageTranslateTransform and sets SelectedColor. SetInitialColor, queued
 * on the dispatcher, scans the image for the first pixel close to a given color and moves the
 * marker there.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// Interaction logic for ColorPallet.xaml
    /// </summary>
    public partial class ColorPallet : UserControl
    {
        /// <summary>
        /// A dependency property so it can be bound; it stays white until a pixel is picked.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof (Brush), typeof (ColorPallet), new PropertyMetadata(Brushes.White));

        public Brush SelectedColor
        {
            get { return (Brush) GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

       
        /// <summary>
        /// True from a left-button press on the canvas until its release; it gates the move
        /// handling and the completed event.
        /// </summary>
        private bool isMouseDown;

        public event EventHandler ColorPalletManipulationDelta;
        public event EventHandler ColorPalletManipulationCompleted;

        public ColorPallet()
        {
            InitializeComponent();
        }

        public void SelectedColorsPoint(Point point)
        {
            // Clamps into 0 to Width-1 so the one-pixel crop stays inside the canvas, e.g. with
            // Width 200, X 250 becomes 199 and X -3 becomes 0.
            if (point.X < 0)
                point.X = 0;
            else if (point.X >= ImageCanvas.Width)
                point.X = ImageCanvas.Width - 1;
            if (point.Y < 0)
                point.Y = 0;
            else if (point.Y >= ImageCanvas.Height)
                point.Y = ImageCanvas.Height - 1;

            try
            {
                // The int casts truncate fractional positions, e.g. 12.7 picks column 12.
                var croppedBitmap = new CroppedBitmap(ColorImage.Source as BitmapSource, new Int32Rect((int)point.X, (int)point.Y, 1, 1));
                // A stride of 4 bytes holds the single 4-byte pixel; if the copy fails, the bytes
                // stay zero and the color set below is opaque black.
                var pixels = new byte[4];
                try
                {
                    croppedBitmap.CopyPixels(pixels, 4, 0);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message);
                }
                // The marker moves to the clamped point even when the pixel copy failed.
                imageTranslateTransform.X = point.X;
                imageTranslateTransform.Y = point.Y;
                ImageCanvas.InvalidateVisual();

                // Bytes are read as blue, green and red at indexes 0, 1 and 2, and alpha is forced
                // to 255.
                SelectedColor =
                    new SolidColorBrush(Color.FromArgb(255, pixels[2], pixels[1], pixels[0]));
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        public void SetInitialColor(Brush brush, bool doInitialPoint = true)
        {
            // Queued on the UI thread's dispatcher, so this method returns before the scan runs or
            // the marker moves.
            Dispatcher.BeginInvoke(new Action(() =>
                                              {
                                                  if (doInitialPoint)
                                                  {
                                                      // Picks the top-left pixel first so that
                                                      // SelectedColor and the marker already hold that
                                                      // pixel when the scan finds no match.
                                                      SelectedColorsPoint(new Point(0, 0));
                                                  }

                                                  // The scan goes row by row, left to right, and stops
                                                  // at the first matching pixel.
                                                  for (var y = 0; y < ImageCanvas.Height; y++)
                                                  {
                                                      for (var x = 0; x < ImageCanvas.Width; x++)
                                                      {
                                                          try
                                                          {
                                                              var croppedBitmap =
                                                                  new CroppedBitmap(ColorImage.Source as BitmapSource,
                                                                                    new Int32Rect(x, y, 1, 1));
                                                              var pixels = new byte[4];
                                                              try
                                                              {
                                                                  var color = ((SolidColorBrush)brush).Color;
                                                                  croppedBitmap.CopyPixels(pixels, 4, 0);

                                                                  // Every channel must lie within 4 of the target,
                                                                  // e.g. a target red of 100 accepts 96 through 104.
                                                                  if (pixels[2] >= color.R - 4 && pixels[2] <= color.R + 4 &&
                                                                      pixels[1] >= color.G - 4 && pixels[1] <= color.G + 4 &&
                                                                      pixels[0] >= color.B - 4 && pixels[0] <= color.B + 4)
                                                                  {
                                                                      imageTranslateTransform.X = x;
                                                                      imageTranslateTransform.Y = y;
                                                                      ImageCanvas.InvalidateVisual();

                                                                      // Selects the pixel's exact color, which may differ
                                                                      // from the requested one by up to 4 per channel.
                                                                      SelectedColor = new SolidColorBrush(Color.FromArgb(255, pixels[2], pixels[1], pixels[0]));

                                                                      // Returns from the queued action, which ends both
                                                                      // loops.
                                                                      return;

                                                                  }
                                                              }
                                                              catch (Exception e)
                                                              {
                                                                  Trace.WriteLine(e.Message);
                                                              }
                                                          }
                                                          catch (Exception e)
                                                          {
                                                              Trace.WriteLine(e.Message);
                                                          }
                                                      }
                                                  }
                                              }));

        }

        /// <summary>
        /// A press during a drag that is already active is ignored, but it is still marked handled.
        /// </summary>
        private void ImageCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMouseDown)
            {
                SelectedColorsPoint(e.GetPosition(ImageCanvas));
                // Capture keeps move and up events coming when the pointer leaves the canvas;
                // clamping then pins the pick to the edge.
                ImageCanvas.CaptureMouse();
                isMouseDown = true;
            }

            e.Handled = true;
        }


        private void ImageCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                SelectedColorsPoint(e.GetPosition(ImageCanvas));
                // Raised after the new pick, so handlers see the updated SelectedColor.
                if (ColorPalletManipulationDelta != null)
                {
                    ColorPalletManipulationDelta(this, EventArgs.Empty);
                }
            }

            e.Handled = true;

        }

        private void ImageCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Completed is raised only for a drag that started with a press on this canvas.
            if (isMouseDown)
            {
                if (ColorPalletManipulationCompleted != null)
                {
                    ColorPalletManipulationCompleted(this, EventArgs.Empty);
                }
            }

            // Reset and release happen on every release, whether or not a drag was active.
            isMouseDown = false;
            ImageCanvas.ReleaseMouseCapture();

            e.Handled = true;
        }
      
    }
}
