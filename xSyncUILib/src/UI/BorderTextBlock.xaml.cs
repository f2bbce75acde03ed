/*
 * A Grid that stacks a border and a text block, sizes itself and both children to its parent's
 * actual size, and offers plain get/set methods for text, font, colors and border brush. On Loaded
 * it subscribes to the parent's SizeChanged and remembers that parent. On Unloaded it unsubscribes
 * from the same remembered element, so the resize handler runs only while the control is loaded.
 * CalcTextBlockSize measures the current text with FormattedText and adds the border thickness,
 * which gives the size the content needs apart from the stretched layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// Interaction logic for BorderTextBlock.xaml
    /// </summary>
    public partial class BorderTextBlock : Grid
    {
        // The parent whose SizeChanged was attached on load; Parent may already be null at Unloaded.
        private FrameworkElement sizeParent;

        public BorderTextBlock()
        {
            InitializeComponent();
        }

        private void BorderTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a FrameworkElement parent has ActualWidth, ActualHeight and SizeChanged; with
            // any other parent, or none, nothing is subscribed and the control is never resized
            // here.
            if(Parent == null || !(Parent is FrameworkElement))
            {
                return;
            }

            // Kept so Unloaded can detach from this exact element even when Parent is already null
            // by then.
            sizeParent = (FrameworkElement) Parent;
            sizeParent.SizeChanged += Parent_SizeChanged;
        }

        private void BorderTextBlock_Unloaded(object sender, RoutedEventArgs e)
        {
            // Null when Loaded returned early or when Unloaded already ran, so a second unload
            // does nothing.
            if (sizeParent != null)
            {
                sizeParent.SizeChanged -= Parent_SizeChanged;
                sizeParent = null;
            }
        }

        private void Parent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The control, the border and the text block all take the parent's current actual
            // size, so the text block's background covers the whole parent area.
            border.Width = ((FrameworkElement) Parent).ActualWidth;
            border.Height = ((FrameworkElement) Parent).ActualHeight;

            Width = ((FrameworkElement)Parent).ActualWidth;
            Height = ((FrameworkElement)Parent).ActualHeight;

            textBlock.Width = ((FrameworkElement)Parent).ActualWidth;
            textBlock.Height = ((FrameworkElement)Parent).ActualHeight;
        }

        public void SetText(string text)
        {
            textBlock.Text = text;
        }

        public void SetBackgroundColor(Brush brush)
        {
            textBlock.Background = brush;
        }

        public void SetFontFamily(FontFamily font)
        {
            textBlock.FontFamily = font;
        }

        public void SetFontFamily(string font)
        {
            textBlock.FontFamily = new FontFamily(font);
        }

        public void SetFontSize(double size)
        {
            textBlock.FontSize = size;
        }

        public void SetFontColor(Brush brush)
        {
            textBlock.Foreground = brush;
        }

        public void SetBorderColor(Brush brush)
        {
            border.BorderBrush = brush;
        }


        public string GetText()
        {
            return textBlock.Text;
        }

        public Brush GetBackgroundColor()
        {
            return textBlock.Background;
        }

        public FontFamily GetFontFamily()
        {
            return textBlock.FontFamily;
        }

        public double GetFontSize()
        {
            return textBlock.FontSize;
        }

        public Brush GetFontColor()
        {
            return textBlock.Foreground;
        }

        public Brush GetBorderColor()
        {
            return border.BorderBrush;
        }

        /// <summary>
        /// Returns the measured content size, not the stretched size set by Parent_SizeChanged.
        /// </summary>
        public Size GetOriginalTextBlockSize()
        {
            return CalcTextBlockSize();
        }


        private Size CalcTextBlockSize()
        {
            // Measures with the current culture, left-to-right flow and the text block's own
            // typeface and size; the brush only satisfies the constructor and does not change the
            // measured size.
            var formText = new FormattedText( textBlock.Text, 
                                              System.Globalization.CultureInfo.CurrentCulture,  
                                              FlowDirection.LeftToRight, 
                                              new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch), 
                                              textBlock.FontSize, 
                                              Brushes.White
            );

            // Both border sides are added, e.g. text 80 wide with a left and right thickness of 1
            // gives a width of 82.
            var width = formText.Width + (border.BorderThickness.Left + border.BorderThickness.Right);
            var height = formText.Height + (border.BorderThickness.Top + border.BorderThickness.Bottom);

            return new Size(width, height);
        }
      
    }
}
