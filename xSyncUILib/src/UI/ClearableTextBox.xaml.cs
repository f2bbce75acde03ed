/*
 * Text box that shows a clear button only while it holds text, and a placeholder only while it is
 * empty. Both parts are looked up by name in its control template. OnApplyTemplate wires the
 * button's Click, subscribes to TextChanged and runs the visibility update once, so the parts
 * match the current Text before any edit. A click refocuses the box, empties it and raises
 * Cleared, and the emptying fires TextChanged, which hides the button again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// ClearableTextBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ClearableTextBox : TextBox
    {
        #region 의존 프로퍼티        

        // PlaceHolderText 를 위한 DependencyProperty
        public static readonly DependencyProperty PlaceHolderTextProperty = DependencyProperty.Register("PlaceHolderText", typeof(string), typeof(ClearableTextBox), new PropertyMetadata(null));
        public string PlaceHolderText
        {
            get { return (string)GetValue(PlaceHolderTextProperty); }
            set { SetValue(PlaceHolderTextProperty, value); }
        }

        // PlaceHolderBrush 를 위한 DependencyProperty
        public static readonly DependencyProperty PlaceHolderBrushProperty = DependencyProperty.Register("PlaceHolderBrush", typeof(Brush), typeof(ClearableTextBox), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(128, 0, 0, 0))));
        /// <summary>
        /// Defaults to black at alpha 128 of 255, which is about half transparent.
        /// </summary>
        public Brush PlaceHolderBrush
        {
            get { return (Brush)GetValue(PlaceHolderBrushProperty); }
            set { SetValue(PlaceHolderBrushProperty, value); }
        }
        
        // Button 을 위한 DependencyProperty
        public static DependencyProperty CrossLineBrushProperty = DependencyProperty.Register("CrossLineBrush", typeof(SolidColorBrush), typeof(ClearableTextBox), new PropertyMetadata(null));
        /// <summary>
        /// Registered as SolidColorBrush with a null default, so the as-cast in the getter returns
        /// null only while the property is unset.
        /// </summary>
        public SolidColorBrush CrossLineBrush
        {
            get { return GetValue(CrossLineBrushProperty) as SolidColorBrush; }
            set { SetValue(CrossLineBrushProperty, value); }
        }
        
        #endregion

        // eventhandler
        public event EventHandler Cleared;
        /// <summary>
        /// The null-conditional invoke means clearing with no subscribers does nothing extra;
        /// listeners get this box as sender.
        /// </summary>
        protected void OnCleared()
        {
            Cleared?.Invoke(this, EventArgs.Empty);
        }

        // Takes its default template from Themes/Generic.xaml.
        static ClearableTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ClearableTextBox), new FrameworkPropertyMetadata(typeof(ClearableTextBox)));
        }

        public ClearableTextBox()
        {
            // Null hides the dashed keyboard focus rectangle.
            FocusVisualStyle = null;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no Button named PART_ClearButton, no click handler is attached
            // and no exception is thrown.
            if (GetTemplateChild("PART_ClearButton") is Button clearButton)
            {
                clearButton.Click += new RoutedEventHandler(clearButton_Click);
            }


            TextChanged += new TextChangedEventHandler(ClearableTextBox_TextChanged);
            // Passing nulls works because the handler ignores its arguments. This first call sets
            // the start state: a box with preset text gets its button shown and its placeholder
            // hidden.
            ClearableTextBox_TextChanged(null, null);
        }

        private void ClearableTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (GetTemplateChild("PART_ClearButton") is Button clearButton)
            {
                clearButton.Visibility = Text.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
            }

            if (GetTemplateChild("PART_PlaceHolder") is TextBlock textBlock)
            {
                textBlock.Visibility = Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void clearButton_Click(object sender, RoutedEventArgs e)
        {
            // 비동기 처리로 인한, textbox 에서 포커스 빠져나가는 문제 별도로 처리
            Dispatcher.BeginInvoke(new Action(() => {
                // Runs later on the dispatcher, after the click is done. The order is refocus,
                // then Clear, then Cleared, so listeners see a box that is already empty and
                // focused.
                Keyboard.Focus(this);
                this.Clear();
                OnCleared();
            }));            
        }

        /// <summary>
        /// Acts only when the sender is a Button named btnClear. Unlike clearButton_Click, it
        /// clears at once, without queuing and without refocusing.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as Button).Name == "btnClear")
            {
                this.Clear();
                OnCleared();               
            }
        }
    }

}
