/*
 * Holds the dependency properties that the companion markup binds by element name to a heading, a
 * subheading and two rows, each a SettingRadioButton beside a caption. Both rows take their
 * caption size and colour from the shared ButtonFontSize and ButtonForegroundColor. The two
 * buttons bind GroupName to the same property, so they always carry the same group name. A mouse
 * press anywhere on a row runs a handler that checks that row's button, which lets the caption
 * text and the row's empty space act as part of the button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public partial class TitleRadioControl
    {
        /// <summary>
        /// Names the two rows in their on-screen order, top first.
        /// </summary>
        public enum ButtonCheckedType
        {
            Top,
            Bottom,
        }

        /// <summary>
        /// Defaults to null. The registered name has to match the Binding path in the markup, or
        /// the heading stays blank with only a binding error logged.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(TitleRadioControl), new PropertyMetadata(null));
        public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register("TitleFontSize", typeof(int), typeof(TitleRadioControl), new PropertyMetadata(22));
        public static readonly DependencyProperty TitleForegroundColorProperty = DependencyProperty.Register("TitleForegroundColor", typeof(Brush), typeof(TitleRadioControl), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register("SubTitle", typeof(string), typeof(TitleRadioControl), new PropertyMetadata(null));
        public static readonly DependencyProperty SubTitleFontSizeProperty = DependencyProperty.Register("SubTitleFontSize", typeof(int), typeof(TitleRadioControl), new PropertyMetadata(16));
        public static readonly DependencyProperty SubTitleForegroundColorProperty = DependencyProperty.Register("SubTitleForegroundColor", typeof(Brush), typeof(TitleRadioControl), new PropertyMetadata(Brushes.Gray));

        public static readonly DependencyProperty TopButtonTitleProperty = DependencyProperty.Register("TopButtonTitle", typeof(string), typeof(TitleRadioControl), new PropertyMetadata(null));
        public static readonly DependencyProperty BottomButtonTitleProperty = DependencyProperty.Register("BottomButtonTitle", typeof(string), typeof(TitleRadioControl), new PropertyMetadata(null));
        /// <summary>
        /// One size serves both row captions. As an int it is converted to the TextBlocks' double
        /// FontSize, for example 18 becomes 18.0.
        /// </summary>
        public static readonly DependencyProperty ButtonFontSizeProperty = DependencyProperty.Register("ButtonFontSize", typeof(int), typeof(TitleRadioControl), new PropertyMetadata(18));
        public static readonly DependencyProperty ButtonForegroundColorProperty = DependencyProperty.Register("ButtonForegroundColor", typeof(Brush), typeof(TitleRadioControl), new PropertyMetadata(Brushes.White));

        public static DependencyProperty IsVisibleTitleProperty = DependencyProperty.Register("IsVisibleTitle", typeof(bool), typeof(TitleRadioControl), new PropertyMetadata(true));
        /// <summary>
        /// Off by default, so SubTitle text stays hidden until this is also set to true. False
        /// collapses the line rather than leaving a gap.
        /// </summary>
        public static DependencyProperty IsVisibleSubTitleProperty = DependencyProperty.Register("IsVisibleSubTitle", typeof(bool), typeof(TitleRadioControl), new PropertyMetadata(false));

        public static DependencyProperty CheckedTypeProperty = DependencyProperty.Register("CheckedType", typeof(ButtonCheckedType), typeof(TitleRadioControl), new PropertyMetadata(ButtonCheckedType.Top));
        /// <summary>
        /// Every instance not given a name of its own uses "Radio". Two controls left on the
        /// default therefore put the same group name on all four of their buttons.
        /// </summary>
        public static DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(TitleRadioControl), new PropertyMetadata("Radio"));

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

        public string TopButtonTitle
        {
            get { return (string)GetValue(TopButtonTitleProperty); }
            set { SetValue(TopButtonTitleProperty, value); }
        }

        public string BottomButtonTitle
        {
            get { return (string)GetValue(BottomButtonTitleProperty); }
            set { SetValue(BottomButtonTitleProperty, value); }
        }

        public int ButtonFontSize
        {
            get { return (int)GetValue(ButtonFontSizeProperty); }
            set { SetValue(ButtonFontSizeProperty, value); }
        }

        public Brush ButtonForegroundColor
        {
            get { return (Brush)GetValue(ButtonForegroundColorProperty); }
            set { SetValue(ButtonForegroundColorProperty, value); }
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

        public ButtonCheckedType CheckedType
        {
            get { return (ButtonCheckedType)GetValue(CheckedTypeProperty); }
            set { SetValue(CheckedTypeProperty, value); }
        }

        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        /// <summary>
        /// InitializeComponent creates rdoTop and rdoBottom. The mouse handlers reach these buttons
        /// through their fields, so the handlers cannot work before it has run.
        /// </summary>
        public TitleRadioControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets IsChecked to true rather than toggling, so pressing a row that is already checked
        /// keeps it checked. MouseDown fires for any mouse button, so a right or middle press also
        /// selects the row. The row's Transparent background, rather than a null one, is what lets
        /// its empty area receive the press.
        /// </summary>
        private void TopButtonPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            rdoTop.IsChecked = true;
        }

        /// <summary>
        /// Applies the same rule to rdoBottom. This handler never touches rdoTop's IsChecked, so
        /// clearing the other row depends on the two buttons sharing a GroupName.
        /// </summary>
        private void BottomButtonPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            rdoBottom.IsChecked = true;
        }
    }
}
