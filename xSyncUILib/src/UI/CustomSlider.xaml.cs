/*
 * Slider subclass that adds three brush settings as dependency properties, ThumbBrush,
 * LeftBarBrush and RightBarBrush, for its style to bind; it adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomSlider.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CustomSlider : Slider
    {        
        // ThumbBrush 를 위한 DependencyProperty
        public static DependencyProperty ThumbBrushProperty = DependencyProperty.Register("ThumbBrush", typeof(Brush), typeof(CustomSlider), new PropertyMetadata(Brushes.Blue));
        /// <summary>
        /// Defaults to Blue; LeftBarBrush defaults to Cyan and RightBarBrush to Gray.
        /// </summary>
        public Brush ThumbBrush
        {
            // The as-cast returns null, not an exception, when the stored value is null.
            get { return GetValue(ThumbBrushProperty) as Brush; }
            set { SetValue(ThumbBrushProperty, value); }
        }

        // LeftBarBrush 를 위한 DependencyProperty
        public static DependencyProperty LeftBarBrushProperty = DependencyProperty.Register("LeftBarBrush", typeof(Brush), typeof(CustomSlider), new PropertyMetadata(Brushes.Cyan));
        public Brush LeftBarBrush
        {
            get { return GetValue(LeftBarBrushProperty) as Brush; }
            set { SetValue(LeftBarBrushProperty, value); }
        }

        // RightBarBrush 를 위한 DependencyProperty
        public static DependencyProperty RightBarBrushProperty = DependencyProperty.Register("RightBarBrush", typeof(Brush), typeof(CustomSlider), new PropertyMetadata(Brushes.Gray));
        public Brush RightBarBrush
        {
            get { return GetValue(RightBarBrushProperty) as Brush; }
            set { SetValue(RightBarBrushProperty, value); }
        }

        /// <summary>
        /// Empty constructor that does not call InitializeComponent.
        /// </summary>
        public CustomSlider()
        {
        }
    }
}
