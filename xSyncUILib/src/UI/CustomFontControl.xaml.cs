/*
 * A WPF user control for choosing a font and toggling bold, italic and underline. The constructor
 * loads the markup, then fills ItemsSource with the names of the installed font families as plain
 * strings and preselects one name. The four handlers at the end relay the user's actions as the
 * FontChanged, BoldChanged, ItalicChanged and UnderlineChanged events. The Title, brush and
 * IsChecked dependency properties only store values with defaults. They have no change callbacks,
 * so they change nothing here unless a binding reads them.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing.Text;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomFontControl.xaml の相互作用ロジック
    /// </summary>
    public partial class CustomFontControl : UserControl
    {
        /// <summary>
        /// Registered with a null default, so the title holds no text until a caller or binding
        /// sets one.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CustomFontControl), new PropertyMetadata(null));
        /// <summary>
        /// The property is typed int, so the default must be the int literal 22. A double such as
        /// 22.0 would make registration throw while the type is initialized, before any instance
        /// exists.
        /// </summary>
        public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register("TitleFontSize", typeof(int), typeof(CustomFontControl), new PropertyMetadata(22));
        /// <summary>
        /// The default is a frozen shared brush from Brushes, so every instance can share it
        /// without one control's change leaking into another.
        /// </summary>
        public static readonly DependencyProperty TitleForegroundColorProperty = DependencyProperty.Register("TitleForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// Subscribers receive the combo box's own SelectionChangedEventArgs. They read the new
        /// font from AddedItems, which holds strings because SetFontFamily fills the list with
        /// names.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> FontChanged;
        /// <summary>
        /// The bool is the toggle button's checked state at the moment it changed; an indeterminate
        /// (null) state arrives as false.
        /// </summary>
        public event EventHandler<bool> BoldChanged;
        public event EventHandler<bool> ItalicChanged;
        public event EventHandler<bool> UnderlineChanged;

        /// <summary>
        /// WPF's XAML loader and bindings call SetValue on TitleProperty directly and skip this
        /// wrapper, so logic added to the getter or setter would not always run.
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public int TitleFontSize
        {
            get => (int)GetValue(TitleFontSizeProperty);
            set => SetValue(TitleFontSizeProperty, value);
        }

        public Brush TitleForegroundColor
        {
            get => (Brush)GetValue(TitleForegroundColorProperty);
            set => SetValue(TitleForegroundColorProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so these three default to null until SetFontFamily assigns
        /// them in the constructor. Property values set on the control in a parent's XAML are
        /// applied after the constructor and would replace the font list.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(CustomFontControl));
        /// <summary>
        /// Plain Register gives a one-way default binding. A binding from outside needs Mode=TwoWay
        /// to receive the font the user picks.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(CustomFontControl));
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(CustomFontControl));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        /// <summary>
        /// Appearance brushes for the combo box in its normal, mouse-over and disabled states, for
        /// its arrow, and for its items. Each is only a stored value with a default; nothing in
        /// this class reads them.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register("BackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty ForegroundColorProperty = DependencyProperty.Register("ForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty BorderColorProperty = DependencyProperty.Register("BorderColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty MouseOverBackgroundColorProperty = DependencyProperty.Register("MouseOverBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty MouseOverForegroundColorProperty = DependencyProperty.Register("MouseOverForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty MouseOverBorderColorProperty = DependencyProperty.Register("MouseOverBorderColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty DisabledBackgroundColorProperty = DependencyProperty.Register("DisabledBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty DisabledForegroundColorProperty = DependencyProperty.Register("DisabledForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty DisabledBorderColorProperty = DependencyProperty.Register("DisabledBorderColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty ArrowBackgroundColorProperty = DependencyProperty.Register("ArrowBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty ArrowColorProperty = DependencyProperty.Register("ArrowColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty ItemBackgroundColorProperty = DependencyProperty.Register("ItemBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty ItemForegroundColorProperty = DependencyProperty.Register("ItemForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty SelectedItemBackgroundColorProperty = DependencyProperty.Register("SelectedItemBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty SelectedItemForegroundColorProperty = DependencyProperty.Register("SelectedItemForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// These default to false and have no change callback. Setting one raises none of the Bold,
        /// Italic or Underline events by itself; those come only from the button handlers below.
        /// </summary>
        public static readonly DependencyProperty IsCheckedBoldProperty = DependencyProperty.Register("IsCheckedBold", typeof(bool), typeof(CustomFontControl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsCheckedItalicProperty = DependencyProperty.Register("IsCheckedItalic", typeof(bool), typeof(CustomFontControl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsCheckedUnderLineProperty = DependencyProperty.Register("IsCheckedUnderLine", typeof(bool), typeof(CustomFontControl), new PropertyMetadata(false));
        
        /// <summary>
        /// Brushes for the three toggle buttons in their normal, mouse-over, pressed and checked
        /// states. The normal background defaults to transparent; the checked state is the only one
        /// here whose border defaults to white.
        /// </summary>
        public static readonly DependencyProperty ButtonBackgroundColorProperty = DependencyProperty.Register("ButtonBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty ButtonForegroundColorProperty = DependencyProperty.Register("ButtonForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty ButtonBorderColorProperty = DependencyProperty.Register("ButtonBorderColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty ButtonMouseOverBackgroundColorProperty = DependencyProperty.Register("ButtonMouseOverBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.SkyBlue));
        public static readonly DependencyProperty ButtonMouseOverForegroundColorProperty = DependencyProperty.Register("ButtonMouseOverForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty ButtonMouseOverBorderColorProperty = DependencyProperty.Register("ButtonMouseOverBorderColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty ButtonPressedBackgroundColorProperty = DependencyProperty.Register("ButtonPressedBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.DeepSkyBlue));
        public static readonly DependencyProperty ButtonPressedForegroundColorProperty = DependencyProperty.Register("ButtonPressedForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty ButtonPressedBorderColorProperty = DependencyProperty.Register("ButtonPressedBorderColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty ButtonCheckedBackgroundColorProperty = DependencyProperty.Register("ButtonCheckedBackgroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.DodgerBlue));
        public static readonly DependencyProperty ButtonCheckedForegroundColorProperty = DependencyProperty.Register("ButtonCheckedForegroundColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty ButtonCheckedBorderColorProperty = DependencyProperty.Register("ButtonCheckedBorderColor", typeof(Brush), typeof(CustomFontControl), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// Each of these wrappers only casts the stored value back to Brush; setting null is
        /// accepted and stored as null.
        /// </summary>
        public Brush BackgroundColor
        {
            get => (Brush)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public Brush ForegroundColor
        {
            get => (Brush)GetValue(ForegroundColorProperty);
            set => SetValue(ForegroundColorProperty, value);
        }

        public Brush BorderColor
        {
            get => (Brush)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Brush MouseOverBackgroundColor
        {
            get => (Brush)GetValue(MouseOverBackgroundColorProperty);
            set => SetValue(MouseOverBackgroundColorProperty, value);
        }

        public Brush MouseOverForegroundColor
        {
            get => (Brush)GetValue(MouseOverForegroundColorProperty);
            set => SetValue(MouseOverForegroundColorProperty, value);
        }

        public Brush MouseOverBorderColor
        {
            get => (Brush)GetValue(MouseOverBorderColorProperty);
            set => SetValue(MouseOverBorderColorProperty, value);
        }

        public Brush DisabledBackgroundColor
        {
            get => (Brush)GetValue(DisabledBackgroundColorProperty);
            set => SetValue(DisabledBackgroundColorProperty, value);
        }

        public Brush DisabledForegroundColor
        {
            get => (Brush)GetValue(DisabledForegroundColorProperty);
            set => SetValue(DisabledForegroundColorProperty, value);
        }

        public Brush DisabledBorderColor
        {
            get => (Brush)GetValue(DisabledBorderColorProperty);
            set => SetValue(DisabledBorderColorProperty, value);
        }

        public Brush ArrowBackgroundColor
        {
            get => (Brush)GetValue(ArrowBackgroundColorProperty);
            set => SetValue(ArrowBackgroundColorProperty, value);
        }

        public Brush ArrowColor
        {
            get => (Brush)GetValue(ArrowColorProperty);
            set => SetValue(ArrowColorProperty, value);
        }

        public Brush ItemBackgroundColor
        {
            get => (Brush)GetValue(ItemBackgroundColorProperty);
            set => SetValue(ItemBackgroundColorProperty, value);
        }

        public Brush ItemForegroundColor
        {
            get => (Brush)GetValue(ItemForegroundColorProperty);
            set => SetValue(ItemForegroundColorProperty, value);
        }

        public Brush SelectedItemBackgroundColor
        {
            get => (Brush)GetValue(SelectedItemBackgroundColorProperty);
            set => SetValue(SelectedItemBackgroundColorProperty, value);
        }

        public Brush SelectedItemForegroundColor
        {
            get => (Brush)GetValue(SelectedItemForegroundColorProperty);
            set => SetValue(SelectedItemForegroundColorProperty, value);
        }

        public Brush ButtonBackgroundColor
        {
            get => (Brush)GetValue(ButtonBackgroundColorProperty);
            set => SetValue(ButtonBackgroundColorProperty, value);
        }

        public Brush ButtonForegroundColor
        {
            get => (Brush)GetValue(ButtonForegroundColorProperty);
            set => SetValue(ButtonForegroundColorProperty, value);
        }

        public Brush ButtonBorderColor
        {
            get => (Brush)GetValue(ButtonBorderColorProperty);
            set => SetValue(ButtonBorderColorProperty, value);
        }

        public Brush ButtonMouseOverBackgroundColor
        {
            get => (Brush)GetValue(ButtonMouseOverBackgroundColorProperty);
            set => SetValue(ButtonMouseOverBackgroundColorProperty, value);
        }

        public Brush ButtonMouseOverForegroundColor
        {
            get => (Brush)GetValue(ButtonMouseOverForegroundColorProperty);
            set => SetValue(ButtonMouseOverForegroundColorProperty, value);
        }

        public Brush ButtonMouseOverBorderColor
        {
            get => (Brush)GetValue(ButtonMouseOverBorderColorProperty);
            set => SetValue(ButtonMouseOverBorderColorProperty, value);
        }

        public Brush ButtonPressedBackgroundColor
        {
            get => (Brush)GetValue(ButtonPressedBackgroundColorProperty);
            set => SetValue(ButtonPressedBackgroundColorProperty, value);
        }

        public Brush ButtonPressedForegroundColor
        {
            get => (Brush)GetValue(ButtonPressedForegroundColorProperty);
            set => SetValue(ButtonPressedForegroundColorProperty, value);
        }

        public Brush ButtonPressedBorderColor
        {
            get => (Brush)GetValue(ButtonPressedBorderColorProperty);
            set => SetValue(ButtonPressedBorderColorProperty, value);
        }

        public Brush ButtonCheckedBackgroundColor
        {
            get => (Brush)GetValue(ButtonCheckedBackgroundColorProperty);
            set => SetValue(ButtonCheckedBackgroundColorProperty, value);
        }

        public Brush ButtonCheckedForegroundColor
        {
            get => (Brush)GetValue(ButtonCheckedForegroundColorProperty);
            set => SetValue(ButtonCheckedForegroundColorProperty, value);
        }

        public Brush ButtonCheckedBorderColor
        {
            get => (Brush)GetValue(ButtonCheckedBorderColorProperty);
            set => SetValue(ButtonCheckedBorderColorProperty, value);
        }

        /// <summary>
        /// The Bold handler reads BoldButton.IsChecked, not this property, so this value and the
        /// event payload can differ unless a binding links the two.
        /// </summary>
        public bool IsCheckedBold
        {
            get => (bool)GetValue(IsCheckedBoldProperty);
            set => SetValue(IsCheckedBoldProperty, value);
        }

        public bool IsCheckedItalic
        {
            get => (bool)GetValue(IsCheckedItalicProperty);
            set => SetValue(IsCheckedItalicProperty, value);
        }

        public bool IsCheckedUnderLine
        {
            get => (bool)GetValue(IsCheckedUnderLineProperty);
            set => SetValue(IsCheckedUnderLineProperty, value);
        }

        /// <summary>
        /// InitializeComponent must run first: it creates the named elements that the handlers
        /// read. SetFontFamily then sets the list and the selection as local values on this
        /// control.
        /// </summary>
        public CustomFontControl()
        {
            InitializeComponent();

            // If the preselection reaches the combo box during construction, no one has subscribed
            // to FontChanged yet. The null-conditional call in the handler then simply does
            // nothing.
            SetFontFamily();
        }

        /// <summary>
        /// Fills the font list and picks the starting font. It runs once, from the constructor, so
        /// fonts installed later do not appear in the list.
        /// </summary>
        private void SetFontFamily()
        {
            // Items are plain strings that show as themselves, so no member path is set.
            DisplayMemberPath = "";

            // The names are read into a list once here, so the collection, which holds native
            // font resources, is disposed at once. The names are GDI+ family names from
            // System.Drawing, not WPF FontFamily objects, so every item and SelectedItem is a
            // plain string.
            using (InstalledFontCollection installedFontCollection = new InstalledFontCollection())
            {
                // ToList runs the query while the collection is still open. Without it, the query
                // would stay deferred and would read Families only when the combo box enumerated
                // it, after Dispose. The names keep the order the collection returns them in.
                this.ItemsSource = (from x in installedFontCollection.Families select x.Name).ToList();
            }

            // The selection is a fixed family name, matched to the string items by equality. When
            // no installed family has that name, no list entry equals it.
            SelectedItem = "メイリオ";
        }

        /// <summary>
        /// ToggleButton.IsChecked is a nullable bool, so "?? false" turns the indeterminate state
        /// into false. Subscribers receive only the new state, with this control as the sender.
        /// </summary>
        private void BoldButton_Changed(object sender, RoutedEventArgs e)
        {
            BoldChanged?.Invoke(this, BoldButton.IsChecked ?? false);
        }

        /// <summary>
        /// Same pattern as the Bold handler: it reads ItalicButton's state at the time of the call,
        /// not the IsCheckedItalic property.
        /// </summary>
        private void ItalicButton_Changed(object sender, RoutedEventArgs e)
        {
            ItalicChanged?.Invoke(this, ItalicButton.IsChecked ?? false);
        }

        /// <summary>
        /// Same pattern again for UnderlineButton. The payload comes from the button's own
        /// IsChecked, so the IsCheckedUnderLine property may differ unless something binds the two.
        /// </summary>
        private void UnderlineButton_Changed(object sender, RoutedEventArgs e)
        {
            UnderlineChanged?.Invoke(this, UnderlineButton.IsChecked ?? false);
        }

        /// <summary>
        /// The event args are passed on unchanged, with this control as the sender. e.Source and
        /// e.OriginalSource still point inside the control, at the combo box or its items.
        /// </summary>
        private void FontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FontChanged?.Invoke(this, e);
        }
    }
}
