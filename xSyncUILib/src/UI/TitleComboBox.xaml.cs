/*
 * Holds the dependency properties that the companion markup binds by element name to a heading, a
 * subheading and an inner ComboBox, so a screen styles and fills the drop-down only through
 * properties of this control. Each CLR property is a bare GetValue/SetValue wrapper. The values
 * live in the dependency property system, and bindings, styles and animations reach them without
 * passing through these setters, so logic added to a setter would be skipped. Items, display path
 * and value path flow one way into the ComboBox, while SelectedItem and SelectedValue are bound
 * both ways, so a pick in the list is written back here. The constructor must run
 * InitializeComponent before any of those bindings exist.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public partial class TitleComboBox
    {
        /// <summary>
        /// The registered name must match both the CLR wrapper and the Binding path in the markup.
        /// A mismatch still compiles but leaves the heading blank, with only a binding error in the
        /// debug output. The default of null shows an empty heading.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(TitleComboBox), new PropertyMetadata(null));
        /// <summary>
        /// Declared as int although FontSize is a double, so only whole-number sizes can be set.
        /// The binding converts the value, for example 22 becomes 22.0 on the heading TextBlock.
        /// </summary>
        public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register("TitleFontSize", typeof(int), typeof(TitleComboBox), new PropertyMetadata(22));
        /// <summary>
        /// Brushes.White is a frozen shared instance, so one default object can serve every
        /// TitleComboBox. A mutable brush supplied by a caller would instead be shared with
        /// whatever else holds it.
        /// </summary>
        public static readonly DependencyProperty TitleForegroundColorProperty = DependencyProperty.Register("TitleForegroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register("SubTitle", typeof(string), typeof(TitleComboBox), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to 16, smaller than the heading's 22, which gives the two header lines their
        /// size step.
        /// </summary>
        public static readonly DependencyProperty SubTitleFontSizeProperty = DependencyProperty.Register("SubTitleFontSize", typeof(int), typeof(TitleComboBox), new PropertyMetadata(16));
        public static readonly DependencyProperty SubTitleForegroundColorProperty = DependencyProperty.Register("SubTitleForegroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.Gray));

        /// <summary>
        /// Registered without metadata, so the default is null and the inner ComboBox stays empty
        /// until a caller sets a collection.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(TitleComboBox));
        /// <summary>
        /// Plain registration means the property does not bind two-way by default. A caller binding
        /// to it must write Mode=TwoWay itself, or the user's pick reaches this control but never
        /// flows back to the caller's source.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(TitleComboBox));
        /// <summary>
        /// Compared against the member named by SelectedValuePath on each item. With no path set,
        /// WPF treats the whole item as the value, so SelectedValue then equals SelectedItem.
        /// Callers need Mode=TwoWay here just as for SelectedItem.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(object), typeof(TitleComboBox));
        /// <summary>
        /// Left null, the ComboBox shows each item's ToString text.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(TitleComboBox));
        public static readonly DependencyProperty SelectedValuePathProperty = DependencyProperty.Register("SelectedValuePath", typeof(string), typeof(TitleComboBox));

        /// <summary>
        /// BackgroundColor, ForegroundColor and BorderColor are the brushes the markup hands to the
        /// inner ComboBox itself. The heading and subheading colours are set separately above.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register("BackgroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty ForegroundColorProperty = DependencyProperty.Register("ForegroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty BorderColorProperty = DependencyProperty.Register("BorderColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.LightGray));

        public static readonly DependencyProperty MouseOverBackgroundColorProperty = DependencyProperty.Register("MouseOverBackgroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty MouseOverForegroundColorProperty = DependencyProperty.Register("MouseOverForegroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty MouseOverBorderColorProperty = DependencyProperty.Register("MouseOverBorderColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.LightGray));

        public static readonly DependencyProperty DisabledBackgroundColorProperty = DependencyProperty.Register("DisabledBackgroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty DisabledForegroundColorProperty = DependencyProperty.Register("DisabledForegroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty DisabledBorderColorProperty = DependencyProperty.Register("DisabledBorderColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.LightGray));

        public static readonly DependencyProperty ArrowBackgroundColorProperty = DependencyProperty.Register("ArrowBackgroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty ArrowColorProperty = DependencyProperty.Register("ArrowColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty ItemBackgroundColorProperty = DependencyProperty.Register("ItemBackgroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty ItemForegroundColorProperty = DependencyProperty.Register("ItemForegroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty SelectedItemBackgroundColorProperty = DependencyProperty.Register("SelectedItemBackgroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty SelectedItemForegroundColorProperty = DependencyProperty.Register("SelectedItemForegroundColor", typeof(Brush), typeof(TitleComboBox), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// Bound through BooleanToVisibilityConverter, so false collapses the heading and frees its
        /// space rather than leaving a blank gap.
        /// </summary>
        public static DependencyProperty IsVisibleTitleProperty = DependencyProperty.Register("IsVisibleTitle", typeof(bool), typeof(TitleComboBox), new PropertyMetadata(true));
        /// <summary>
        /// Defaults to false, so SubTitle text stays hidden until this is also set to true. Setting
        /// only the text shows nothing.
        /// </summary>
        public static DependencyProperty IsVisibleSubTitleProperty = DependencyProperty.Register("IsVisibleSubTitle", typeof(bool), typeof(TitleComboBox), new PropertyMetadata(false));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public int TitleFontSize
        {
            get { return (int)GetValue(TitleFontSizeProperty); }
            set { SetValue(TitleFontSizeProperty, value); }
        }

        public Brush TitleForegroundColor
        {
            get { return (Brush)GetValue(TitleForegroundColorProperty); }
            set { SetValue(TitleForegroundColorProperty, value); }
        }

        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        public int SubTitleFontSize
        {
            get { return (int)GetValue(SubTitleFontSizeProperty); }
            set { SetValue(SubTitleFontSizeProperty, value); }
        }

        public Brush SubTitleForegroundColor
        {
            get { return (Brush)GetValue(SubTitleForegroundColorProperty); }
            set { SetValue(SubTitleForegroundColorProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Typed as object so any entry of ItemsSource can be held. The getter returns the stored
        /// value uncast.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public string SelectedValuePath
        {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }

        public Brush BackgroundColor
        {
            get { return (Brush)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public Brush ForegroundColor
        {
            get { return (Brush)GetValue(ForegroundColorProperty); }
            set { SetValue(ForegroundColorProperty, value); }
        }

        public Brush BorderColor
        {
            get { return (Brush)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public Brush MouseOverBackgroundColor
        {
            get { return (Brush)GetValue(MouseOverBackgroundColorProperty); }
            set { SetValue(MouseOverBackgroundColorProperty, value); }
        }

        public Brush MouseOverForegroundColor
        {
            get { return (Brush)GetValue(MouseOverForegroundColorProperty); }
            set { SetValue(MouseOverForegroundColorProperty, value); }
        }

        public Brush MouseOverBorderColor
        {
            get { return (Brush)GetValue(MouseOverBorderColorProperty); }
            set { SetValue(MouseOverBorderColorProperty, value); }
        }

        public Brush DisabledBackgroundColor
        {
            get { return (Brush)GetValue(DisabledBackgroundColorProperty); }
            set { SetValue(DisabledBackgroundColorProperty, value); }
        }

        public Brush DisabledForegroundColor
        {
            get { return (Brush)GetValue(DisabledForegroundColorProperty); }
            set { SetValue(DisabledForegroundColorProperty, value); }
        }

        public Brush DisabledBorderColor
        {
            get { return (Brush)GetValue(DisabledBorderColorProperty); }
            set { SetValue(DisabledBorderColorProperty, value); }
        }

        public Brush ArrowBackgroundColor
        {
            get { return (Brush)GetValue(ArrowBackgroundColorProperty); }
            set { SetValue(ArrowBackgroundColorProperty, value); }
        }

        public Brush ArrowColor
        {
            get { return (Brush)GetValue(ArrowColorProperty); }
            set { SetValue(ArrowColorProperty, value); }
        }

        public Brush ItemBackgroundColor
        {
            get { return (Brush)GetValue(ItemBackgroundColorProperty); }
            set { SetValue(ItemBackgroundColorProperty, value); }
        }

        public Brush ItemForegroundColor
        {
            get { return (Brush)GetValue(ItemForegroundColorProperty); }
            set { SetValue(ItemForegroundColorProperty, value); }
        }

        public Brush SelectedItemBackgroundColor
        {
            get { return (Brush)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }

        public Brush SelectedItemForegroundColor
        {
            get { return (Brush)GetValue(SelectedItemForegroundColorProperty); }
            set { SetValue(SelectedItemForegroundColorProperty, value); }
        }

        public bool IsVisibleTitle
        {
            get { return (bool)GetValue(IsVisibleTitleProperty); }
            set { SetValue(IsVisibleTitleProperty, value); }
        }
        public bool IsVisibleSubTitle
        {
            get { return (bool)GetValue(IsVisibleSubTitleProperty); }
            set { SetValue(IsVisibleSubTitleProperty, value); }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// InitializeComponent loads the markup and creates the named elements and the
        /// ElementName=Base bindings. Without it the control renders nothing.
        /// </summary>
        public TitleComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-raises a selection change with this control as the sender instead of the inner
        /// ComboBox. The args are kept unchanged, so AddedItems and RemovedItems are entries of
        /// ItemsSource. The ?. call makes this a no-op when nobody has subscribed.
        /// </summary>
        private void CustomComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }
    }
}
