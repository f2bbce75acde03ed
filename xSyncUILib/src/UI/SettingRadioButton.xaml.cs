/*
 * Adds two brush dependency properties to the custom radio button, OutEllipseBrush defaulting to
 * white and InEllipseBrush defaulting to cyan. Nothing in this class reads them, and unlike the
 * base class's brushes they hold a brush before anything sets them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// SettingRadioButton.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingRadioButton : CustomRadioButton
    {
        /// <summary>
        /// The default brush in the metadata is one instance shared by every button; Brushes.White
        /// is frozen, so no button can alter it for the others.
        /// </summary>
        public static DependencyProperty OutEllipseBrushProperty
            = DependencyProperty.Register("OutEllipseBrush", typeof(Brush), typeof(SettingRadioButton), new PropertyMetadata(Brushes.White));
        public Brush OutEllipseBrush
        {
            get { return GetValue(OutEllipseBrushProperty) as Brush; }
            set{ SetValue(OutEllipseBrushProperty,value);}
        }

        public static DependencyProperty InEllipseBrushProperty
            = DependencyProperty.Register("InEllipseBrush", typeof(Brush), typeof(SettingRadioButton), new PropertyMetadata(Brushes.Cyan));
        public Brush InEllipseBrush
        {
            get { return GetValue(InEllipseBrushProperty) as Brush; }
            set { SetValue(InEllipseBrushProperty, value); }
        }
    }
}
