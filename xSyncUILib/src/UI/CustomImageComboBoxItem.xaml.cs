/*
 * ComboBoxItem that carries a BitmapImage and an icon width and height as dependency properties;
 * its constructor loads the item's markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomImageComboBoxItem.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CustomImageComboBoxItem : ComboBoxItem
    {
        /// <summary>
        /// Registered without metadata, so it stays null until set.
        /// </summary>
        public static readonly DependencyProperty ItemImageProperty = DependencyProperty.Register("ItemImage", typeof(BitmapImage), typeof(CustomImageComboBoxItem));
        public BitmapImage ItemImage
        {
            get { return (BitmapImage)GetValue(ItemImageProperty); }
            set { SetValue(ItemImageProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is 0.0; an unset width and height both read
        /// as zero.
        /// </summary>
        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.Register("IconWidth", typeof(double), typeof(CustomImageComboBoxItem));
        public double IconWidth
        {
            get { return (double)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }

        public static readonly DependencyProperty IconHeightProperty = DependencyProperty.Register("IconHeight", typeof(double), typeof(CustomImageComboBoxItem));
        public double IconHeight
        {
            get { return (double)GetValue(IconHeightProperty); }
            set { SetValue(IconHeightProperty, value); }
        }

        public CustomImageComboBoxItem()
        {
            InitializeComponent();
        }
    }
}
