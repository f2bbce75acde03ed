/*
 * A toggle switch whose template part named Switch slides sideways with the checked state. One
 * TranslateTransform is attached to that Border when the template is applied, and SwitchMove sets
 * its X from IsChecked on Loaded, Checked and Unchecked. It also offers an active brush and on and
 * off texts, which default to cyan, "On" and "Off".
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomSlideToggleButton : CustomToggleButton
    {
        /// <summary>
        /// The last offset applied. It starts at 0 like the transform, so repeated calls with the
        /// same value skip the assignment.
        /// </summary>
        private double AnimatedSwitchX;
        /// <summary>
        /// A single instance is reused across template re-applications, so the current offset
        /// survives a template change.
        /// </summary>
        private TranslateTransform SwitchTranslateTransform = new TranslateTransform();

        #region Dependency Property

        public static DependencyProperty ActiveBrushProperty = DependencyProperty.Register("ActiveBrush",
        typeof(Brush), typeof(CustomSlideToggleButton), new PropertyMetadata(Brushes.Cyan));

        public Brush ActiveBrush
        {
            get
            {
                return GetValue(ActiveBrushProperty) as Brush;
            }

            set
            {
                SetValue(ActiveBrushProperty, value);
            }
        }

        public static DependencyProperty OnTextProperty = DependencyProperty.Register("OnText",
        typeof(string), typeof(CustomSlideToggleButton), new PropertyMetadata("On"));

        public string OnText
        {
            get
            {
                return GetValue(OnTextProperty) as string;
            }

            set
            {
                SetValue(OnTextProperty, value);
            }
        }

        public static DependencyProperty OffTextProperty = DependencyProperty.Register("OffText",
        typeof(string), typeof(CustomSlideToggleButton), new PropertyMetadata("Off"));

        public string OffText
        {
            get
            {
                return GetValue(OffTextProperty) as string;
            }

            set
            {
                SetValue(OffTextProperty, value);
            }
        }
        #endregion

        // Takes its default template from Themes/Generic.xaml.
        static CustomSlideToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomSlideToggleButton), new FrameworkPropertyMetadata(typeof(CustomSlideToggleButton)));
        }

        public CustomSlideToggleButton()
        {
            this.Loaded += CustomSlideToggleButton_Loaded;
        }

        /// <summary>
        /// Sets the initial position. The Checked event can arrive before the template exists, and
        /// in that case SwitchMove finds no Switch and returns.
        /// </summary>
        void CustomSlideToggleButton_Loaded(object sender, RoutedEventArgs e)
        {
            this.SwitchMove();
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            this.SwitchMove();
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            this.SwitchMove();
        }

        #region Style Modified
        protected void SwitchMove()
        {

            Border border = this.GetTemplateChild("Switch") as Border;
            if (border == null)
            {
                return;
            }

            // IsChecked must be non-null here; the null third state would throw on Value.
            if (this.IsChecked.Value)
            {
                // When checked, the Switch moves left by its own width: for a Switch 40 wide, X
                // becomes -40, and unchecking returns it to 0. ActualWidth is 0 before layout.
                this.SwitchMove(-border.ActualWidth);
            }
            else
            {
                this.SwitchMove(0);
            }
        }

        protected void SwitchMove(double x)
        {
            if (this.AnimatedSwitchX == x)
            {
                return;
            }
            this.AnimatedSwitchX = x;
            this.SwitchTranslateTransform.X = x;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Border border = this.GetTemplateChild("Switch") as Border;
            if (border != null)
            {
                border.RenderTransform = this.SwitchTranslateTransform;
            }
        }
        #endregion

    }
}
