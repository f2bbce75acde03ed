/*
 * The image toggle counterpart of CustomImageButton, built on CustomToggleButton. Besides the
 * normal and disabled images, the title and the plain state backgrounds, it adds an active image,
 * a checked title and Checked-prefixed variants of the normal, mouse-over and pressed brushes. All
 * of these are plain dependency properties that default to null, with no change callbacks and no
 * logic of their own.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomImageToggleButton.xaml 的交互逻辑
    /// </summary>
    public partial class CustomImageToggleButton : CustomToggleButton
    {
        #region DependencyProperty

        /// <summary>
        /// The owner type is CustomImageToggleButton, so these registrations are separate from the
        /// same-named ones on CustomImageButton, and a value set on one class never affects the
        /// other.
        /// </summary>
        public static DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource",
            typeof(BitmapSource), typeof(CustomImageToggleButton), new PropertyMetadata(null));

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
        /// Typed as BitmapSource like ImageSource, so only bitmap-based images can be assigned.
        /// </summary>
        public static DependencyProperty DisableImageSourceProperty = DependencyProperty.Register("DisableImageSource",
            typeof(BitmapSource), typeof(CustomImageToggleButton), new PropertyMetadata(null));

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
        /// A third image slot; no code in this class switches between it, ImageSource and
        /// DisableImageSource.
        /// </summary>
        public static DependencyProperty ActiveImageSourceProperty = DependencyProperty.Register("ActiveImageSource",
            typeof(BitmapSource), typeof(CustomImageToggleButton), new PropertyMetadata(null));

        /// <summary>
        /// This is only a wrapper; bindings and styles call SetValue on ActiveImageSourceProperty
        /// directly and bypass this setter.
        /// </summary>
        public BitmapSource ActiveImageSource
        {
            get
            {
                return GetValue(ActiveImageSourceProperty) as BitmapSource;
            }

            set
            {
                SetValue(ActiveImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Title and CheckedTitle are independent strings, and a null CheckedTitle is not replaced
        /// by Title here.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title",
           typeof(string), typeof(CustomImageToggleButton), new PropertyMetadata(null));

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
        /// Also null by default, so the getter's as cast yields null until something sets a value.
        /// </summary>
        public static DependencyProperty CheckedTitleProperty = DependencyProperty.Register("CheckedTitle",
           typeof(string), typeof(CustomImageToggleButton), new PropertyMetadata(null));

        public string CheckedTitle
        {
            get
            {
                return GetValue(CheckedTitleProperty) as string;
            }

            set
            {
                SetValue(CheckedTitleProperty, value);
            }
        }

        /// <summary>
        /// Whatever the Color names suggest, every background here is a Brush, so any brush type
        /// fits.
        /// </summary>
        public static DependencyProperty NormalBackgroundColorProperty = DependencyProperty.Register("NormalBackgroundColor",
           typeof(Brush), typeof(CustomImageToggleButton), new PropertyMetadata(null));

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
        typeof(Brush), typeof(CustomImageToggleButton), new PropertyMetadata(null));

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
        /// Pressed brush of the plain set; the Checked-prefixed set below has its own.
        /// </summary>
        public static DependencyProperty PressedBackgroundColorProperty = DependencyProperty.Register("PressedBackgroundColor",
        typeof(Brush), typeof(CustomImageToggleButton), new PropertyMetadata(null));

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
        /// The three Checked-prefixed brushes pair with the normal, mouse-over and pressed ones.
        /// That makes six such brushes plus DisabledBackgroundColor, all separate values with no
        /// defaulting between them.
        /// </summary>
        public static DependencyProperty CheckedNormalBackgroundColorProperty = DependencyProperty.Register("CheckedNormalBackgroundColor",
       typeof(Brush), typeof(CustomImageToggleButton), new PropertyMetadata(null));

        public Brush CheckedNormalBackgroundColor
        {
            get
            {
                return GetValue(CheckedNormalBackgroundColorProperty) as Brush;
            }

            set
            {
                SetValue(CheckedNormalBackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// A null value here stays null; it does not fall back to MouseOverBackgroundColor.
        /// </summary>
        public static DependencyProperty CheckedMouseOverBackgroundColorProperty = DependencyProperty.Register("CheckedMouseOverBackgroundColor",
       typeof(Brush), typeof(CustomImageToggleButton), new PropertyMetadata(null));

        public Brush CheckedMouseOverBackgroundColor
        {
            get
            {
                return GetValue(CheckedMouseOverBackgroundColorProperty) as Brush;
            }

            set
            {
                SetValue(CheckedMouseOverBackgroundColorProperty, value);
            }
        }
        /// <summary>
        /// Same pattern as the others: one static field for the property key, and one CLR wrapper
        /// that reads and writes it through GetValue and SetValue.
        /// </summary>
        public static DependencyProperty CheckedPressedBackgroundColorProperty = DependencyProperty.Register("CheckedPressedBackgroundColor",
       typeof(Brush), typeof(CustomImageToggleButton), new PropertyMetadata(null));

        public Brush CheckedPressedBackgroundColor
        {
            get
            {
                return GetValue(CheckedPressedBackgroundColorProperty) as Brush;
            }

            set
            {
                SetValue(CheckedPressedBackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// No Checked-prefixed variant of the disabled brush is registered.
        /// </summary>
        public static DependencyProperty DisabledBackgroundColorProperty = DependencyProperty.Register("DisabledBackgroundColor",
        typeof(Brush), typeof(CustomImageToggleButton), new PropertyMetadata(null));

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
