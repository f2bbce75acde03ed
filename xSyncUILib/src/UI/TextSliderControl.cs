/*
 * UserControl that pairs a slider with a title and with optional left and right labels. Text, font
 * size, color, range, step and visibility settings are held as dependency properties. Defaults:
 * font sizes of 22, white text, a range of 1 to 100 with a value of 1, steps of 1 and 10, the
 * title shown, and the center line and side labels hidden. CustomSlider_ValueChanged forwards a
 * slider's new value to SliderValueChanged subscribers, with this control as the sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// TextSliderControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TextSliderControl : UserControl
    {
        #region text
        /// <summary>
        /// Defaults to null, so no title text appears until one is set, even though IsVisibleTitle
        /// defaults to true.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(TextSliderControl), new PropertyMetadata(null));
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Typed int, so only whole font sizes can be stored; the default is 22, the same as both
        /// side labels.
        /// </summary>
        public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register("TitleFontSize", typeof(int), typeof(TextSliderControl), new PropertyMetadata(22));
        public int TitleFontSize
        {
            get { return (int)GetValue(TitleFontSizeProperty); }
            set { SetValue(TitleFontSizeProperty, value); }
        }

        // TitleForegroundColor 를 위한 DependencyProperty
        public static readonly DependencyProperty TitleForegroundColorProperty = DependencyProperty.Register("TitleForegroundColor", typeof(Brush), typeof(TextSliderControl), new PropertyMetadata(Brushes.White));
        /// <summary>
        /// Holds any Brush despite the Color in its name; the default is White.
        /// </summary>
        public Brush TitleForegroundColor
        {
            get { return (Brush)GetValue(TitleForegroundColorProperty); }
            set { SetValue(TitleForegroundColorProperty, value); }
        }

        /// <summary>
        /// Defaults to null, and IsVisibleLeftText defaults to false, so the left label needs both
        /// text and visibility set.
        /// </summary>
        public static readonly DependencyProperty LeftTextProperty = DependencyProperty.Register("LeftText", typeof(string), typeof(TextSliderControl), new PropertyMetadata(null));
        public string LeftText
        {
            get { return (string)GetValue(LeftTextProperty); }
            set { SetValue(LeftTextProperty, value); }
        }

        /// <summary>
        /// Typed int like the title's size, with the same default of 22.
        /// </summary>
        public static readonly DependencyProperty LeftTextFontSizeProperty = DependencyProperty.Register("LeftTextFontSize", typeof(int), typeof(TextSliderControl), new PropertyMetadata(22));
        public int LeftTextFontSize
        {
            get { return (int)GetValue(LeftTextFontSizeProperty); }
            set { SetValue(LeftTextFontSizeProperty, value); }
        }

        /// <summary>
        /// Any Brush can be stored here; the default is White, matching the title and the right
        /// label.
        /// </summary>
        public static readonly DependencyProperty LeftTextForegroundColorProperty = DependencyProperty.Register("LeftTextForegroundColor", typeof(Brush), typeof(TextSliderControl), new PropertyMetadata(Brushes.White));
        public Brush LeftTextForegroundColor
        {
            get { return (Brush)GetValue(LeftTextForegroundColorProperty); }
            set { SetValue(LeftTextForegroundColorProperty, value); }
        }

        /// <summary>
        /// Defaults to null, and IsVisibleRightText defaults to false, so the right label needs
        /// both to appear.
        /// </summary>
        public static readonly DependencyProperty RightTextProperty = DependencyProperty.Register("RightText", typeof(string), typeof(TextSliderControl), new PropertyMetadata(null));
        public string RightText
        {
            get { return (string)GetValue(RightTextProperty); }
            set { SetValue(RightTextProperty, value); }
        }

        /// <summary>
        /// Whole numbers only; the default is 22.
        /// </summary>
        public static readonly DependencyProperty RightTextFontSizeProperty = DependencyProperty.Register("RightTextFontSize", typeof(int), typeof(TextSliderControl), new PropertyMetadata(22));
        public int RightTextFontSize
        {
            get { return (int)GetValue(RightTextFontSizeProperty); }
            set { SetValue(RightTextFontSizeProperty, value); }
        }

        /// <summary>
        /// Any Brush can be stored here; the default is White.
        /// </summary>
        public static readonly DependencyProperty RightTextForegroundColorProperty = DependencyProperty.Register("RightTextForegroundColor", typeof(Brush), typeof(TextSliderControl), new PropertyMetadata(Brushes.White));
        public Brush RightTextForegroundColor
        {
            get { return (Brush)GetValue(RightTextForegroundColorProperty); }
            set { SetValue(RightTextForegroundColorProperty, value); }
        }
        #endregion

        #region slider
        /// <summary>
        /// Minimum, Maximum and Value are independent properties with no coercion callbacks here,
        /// so nothing in this class keeps Minimum ≤ Value ≤ Maximum; setting Minimum to 50 leaves
        /// SliderValue at 1.
        /// </summary>
        public static readonly DependencyProperty SliderMinimumProperty = DependencyProperty.Register("SliderMinimum", typeof(int), typeof(TextSliderControl), new PropertyMetadata(1));
        public int SliderMinimum
        {
            get { return (int)GetValue(SliderMinimumProperty); }
            set { SetValue(SliderMinimumProperty, value); }
        }

        /// <summary>
        /// Together with the minimum of 1, the default range spans 99 units.
        /// </summary>
        public static readonly DependencyProperty SliderMaximumProperty = DependencyProperty.Register("SliderMaximum", typeof(int), typeof(TextSliderControl), new PropertyMetadata(100));
        public int SliderMaximum
        {
            get { return (int)GetValue(SliderMaximumProperty); }
            set { SetValue(SliderMaximumProperty, value); }
        }

        /// <summary>
        /// The default of 1 equals the default minimum, so the control starts at the low end of the
        /// range.
        /// </summary>
        public static readonly DependencyProperty SliderValueProperty = DependencyProperty.Register("SliderValue", typeof(int), typeof(TextSliderControl), new PropertyMetadata(1));
        public int SliderValue
        {
            get { return (int)GetValue(SliderValueProperty); }
            set { SetValue(SliderValueProperty, value); }
        }

        /// <summary>
        /// Typed int, so steps finer than 1 can't be set; the default is 1.
        /// </summary>
        public static readonly DependencyProperty SliderSmallChangeProperty = DependencyProperty.Register("SliderSmallChange", typeof(int), typeof(TextSliderControl), new PropertyMetadata(1));
        public int SliderSmallChange
        {
            get { return (int)GetValue(SliderSmallChangeProperty); }
            set { SetValue(SliderSmallChangeProperty, value); }
        }

        /// <summary>
        /// The default of 10 is roughly a tenth of the default 1-to-100 range; for example, ten
        /// large steps from the start reach 101, past the maximum of 100.
        /// </summary>
        public static readonly DependencyProperty SliderLargeChangeProperty = DependencyProperty.Register("SliderLargeChange", typeof(int), typeof(TextSliderControl), new PropertyMetadata(10));
        public int SliderLargeChange
        {
            get { return (int)GetValue(SliderLargeChangeProperty); }
            set { SetValue(SliderLargeChangeProperty, value); }
        }

        /// <summary>
        /// Same name as CustomSlider's property, but the default here is White instead of Blue.
        /// </summary>
        public static DependencyProperty ThumbBrushProperty = DependencyProperty.Register("ThumbBrush", typeof(Brush), typeof(TextSliderControl), new PropertyMetadata(Brushes.White));
        public Brush ThumbBrush
        {
            get { return (Brush)GetValue(ThumbBrushProperty); }
            set { SetValue(ThumbBrushProperty, value); }
        }

        /// <summary>
        /// Defaults to DarkBlue here, where CustomSlider uses Cyan.
        /// </summary>
        public static DependencyProperty LeftBarBrushProperty = DependencyProperty.Register("LeftBarBrush", typeof(Brush), typeof(TextSliderControl), new PropertyMetadata(Brushes.DarkBlue));
        public Brush LeftBarBrush
        {
            get { return (Brush)GetValue(LeftBarBrushProperty); }
            set { SetValue(LeftBarBrushProperty, value); }
        }

        /// <summary>
        /// Gray here too, so only this bar brush matches CustomSlider's default.
        /// </summary>
        public static DependencyProperty RightBarBrushProperty = DependencyProperty.Register("RightBarBrush", typeof(Brush), typeof(TextSliderControl), new PropertyMetadata(Brushes.Gray));
        public Brush RightBarBrush
        {
            get { return (Brush)GetValue(RightBarBrushProperty); }
            set { SetValue(RightBarBrushProperty, value); }
        }

        /// <summary>
        /// The only visibility flag that defaults to true.
        /// </summary>
        public static DependencyProperty IsVisibleTitleProperty = DependencyProperty.Register("IsVisibleTitle", typeof(bool), typeof(TextSliderControl), new PropertyMetadata(true));
        public bool IsVisibleTitle
        {
            get { return (bool)GetValue(IsVisibleTitleProperty); }
            set { SetValue(IsVisibleTitleProperty, value); }
        }

        /// <summary>
        /// Defaults to false, like both side-label flags.
        /// </summary>
        public static DependencyProperty IsVisibleCenterLineProperty = DependencyProperty.Register("IsVisibleCenterLine", typeof(bool), typeof(TextSliderControl), new PropertyMetadata(false));
        public bool IsVisibleCenterLine
        {
            get { return (bool)GetValue(IsVisibleCenterLineProperty); }
            set { SetValue(IsVisibleCenterLineProperty, value); }
        }

        public static DependencyProperty IsVisibleLeftTextProperty = DependencyProperty.Register("IsVisibleLeftText", typeof(bool), typeof(TextSliderControl), new PropertyMetadata(false));
        public bool IsVisibleLeftText
        {
            get { return (bool)GetValue(IsVisibleLeftTextProperty); }
            set { SetValue(IsVisibleLeftTextProperty, value); }
        }

        public static DependencyProperty IsVisibleRightTextProperty = DependencyProperty.Register("IsVisibleRightText", typeof(bool), typeof(TextSliderControl), new PropertyMetadata(false));
        public bool IsVisibleRightText
        {
            get { return (bool)GetValue(IsVisibleRightTextProperty); }
            set { SetValue(IsVisibleRightTextProperty, value); }
        }
        #endregion

        // slider event handler
        public event EventHandler<double> SliderValueChanged;

        public TextSliderControl()
        {
            // Loads the control's markup, which is what wires CustomSlider_ValueChanged to a
            // slider.
            InitializeComponent();
        }

        #region event
        /// <summary>
        /// Passes on only e.NewValue; the old value is dropped, and the sender is this control
        /// rather than the inner slider.
        /// </summary>
        private void CustomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The null-conditional invoke means value changes with no subscribers are simply
            // ignored.
            SliderValueChanged?.Invoke(this, e.NewValue);
        }
        #endregion
    }
}
