/*
 * Adds an image, a disabled image, a title and four state backgrounds to CustomButton as
 * dependency properties, so styles and bindings can set them. The click, touch and drag behaviour
 * is inherited unchanged. The class only stores these values, runs no logic when they change, and
 * every property defaults to null.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dorlaren.xSyncUILib.UI
{
    public partial class CustomImageButton : CustomButton
    {
        #region Dependency Property

        /// <summary>
        /// Typed as BitmapSource, so other ImageSource kinds such as a DrawingImage cannot be
        /// assigned; the dependency system rejects a value of the wrong type.
        /// </summary>
        public static DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource",
    typeof(BitmapSource), typeof(CustomImageButton), new PropertyMetadata(null));

        public BitmapSource ImageSource
        {
            get
            {
                return GetValue(ImageSourceProperty) as BitmapSource;
            }

            set
            {
                SetValue(ImageSourceProperty, value);
            }
        }


        /// <summary>
        /// Stored separately from ImageSource; no code in this class chooses between the two
        /// images.
        /// </summary>
        public static DependencyProperty DisableImageSourceProperty = DependencyProperty.Register("DisableImageSource",
           typeof(BitmapSource), typeof(CustomImageButton), new PropertyMetadata(null));

        public BitmapSource DisableImageSource
        {
            get
            {
                return GetValue(DisableImageSourceProperty) as BitmapSource;
            }

            set
            {
                SetValue(DisableImageSourceProperty, value);
            }
        }

        /// <summary>
        /// A plain string with no formatting or fallback, and null until it is set.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title",
           typeof(string), typeof(CustomImageButton), new PropertyMetadata(null));

        public string Title
        {
            get
            {
                return GetValue(TitleProperty) as string;
            }

            set
            {
                SetValue(TitleProperty, value);
            }
        }

        /// <summary>
        /// Despite their Color names, these four properties are typed as Brush, so solid, gradient
        /// or image brushes are all accepted.
        /// </summary>
        public static DependencyProperty NormalBackgroundColorProperty = DependencyProperty.Register("NormalBackgroundColor",
           typeof(Brush), typeof(CustomImageButton), new PropertyMetadata(null));

        public Brush NormalBackgroundColor
        {
            get
            {
                return GetValue(NormalBackgroundColorProperty) as Brush;
            }

            set
            {
                SetValue(NormalBackgroundColorProperty, value);
            }
        }

        public static DependencyProperty MouseOverBackgroundColorProperty = DependencyProperty.Register("MouseOverBackgroundColor",
        typeof(Brush), typeof(CustomImageButton), new PropertyMetadata(null));

        public Brush MouseOverBackgroundColor
        {
            get
            {
                return GetValue(MouseOverBackgroundColorProperty) as Brush;
            }

            set
            {
                SetValue(MouseOverBackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// Like the others, this property is registered with plain PropertyMetadata, so no change
        /// callback runs and no layout or render flags are set.
        /// </summary>
        public static DependencyProperty PressedBackgroundColorProperty = DependencyProperty.Register("PressedBackgroundColor",
        typeof(Brush), typeof(CustomImageButton), new PropertyMetadata(null));

        public Brush PressedBackgroundColor
        {
            get
            {
                return GetValue(PressedBackgroundColorProperty) as Brush;
            }

            set
            {
                SetValue(PressedBackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// Holds a value for the disabled look; this class does not react to changes in IsEnabled.
        /// </summary>
        public static DependencyProperty DisabledBackgroundColorProperty = DependencyProperty.Register("DisabledBackgroundColor",
        typeof(Brush), typeof(CustomImageButton), new PropertyMetadata(null));

        public Brush DisabledBackgroundColor
        {
            get
            {
                return GetValue(DisabledBackgroundColorProperty) as Brush;
            }

            set
            {
                SetValue(DisabledBackgroundColorProperty, value);
            }
        }
        #endregion
    }
}
