/*
 * ComboBox subclass that adds two brush settings as dependency properties, ArrowBackground and
 * ArrowBrush, for its style to bind; it adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomComboBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CustomComboBox : ComboBox
    {        
        // ArrowBackground 를 위한 DependencyProperty
        public static DependencyProperty ArrowBackgroundProperty = DependencyProperty.Register("ArrowBackground", typeof(Brush), typeof(CustomComboBox), new PropertyMetadata(Brushes.LightGray));
        /// <summary>
        /// Defaults to LightGray, the same as ArrowBrush, so both look alike until one is set.
        /// </summary>
        public Brush ArrowBackground
        {
            get { return GetValue(ArrowBackgroundProperty) as Brush; }
            set { SetValue(ArrowBackgroundProperty, value); }
        }

        // ArrowBrush 를 위한 DependencyProperty
        public static DependencyProperty ArrowBrushProperty = DependencyProperty.Register("ArrowBrush", typeof(Brush), typeof(CustomComboBox), new PropertyMetadata(Brushes.LightGray));
        public Brush ArrowBrush
        {
            get { return GetValue(ArrowBrushProperty) as Brush; }
            set { SetValue(ArrowBrushProperty, value); }
        }

        /// <summary>
        /// Empty constructor that does not call InitializeComponent, so no markup is loaded here.
        /// </summary>
        public CustomComboBox()
        {
        }
    }
}
