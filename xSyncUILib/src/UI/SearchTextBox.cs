/*
 * Extends TextBox with a clear button, a search button and a help text, all found by part name in
 * the control template. OnApplyTemplate wires the buttons' Click handlers and TextChanged, then
 * runs the TextChanged handler once so the parts start in the right state. An empty text hides the
 * clear button and shows the help text; any text does the reverse. The clear button empties the
 * text and raises Cleared, the search button raises SearchButtonClicked, and a touch release gives
 * the box keyboard focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// SearchTextBox.xaml の相互作用ロジック
    /// </summary>
    public partial class SearchTextBox : TextBox
    {
        public event EventHandler SearchButtonClicked;
        protected void OnSearchButtonClicked()
        {
            if (SearchButtonClicked != null)
                SearchButtonClicked(this, EventArgs.Empty);
        }

        public event EventHandler Cleared;
        protected void OnCleared()
        {
            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }

        // Takes its default template from Themes/Generic.xaml.
        static SearchTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchTextBox), new FrameworkPropertyMetadata(typeof(SearchTextBox)));
        }

        public SearchTextBox()
        {
            // Removes the default dashed focus rectangle.
            FocusVisualStyle = null;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var clearButton = GetTemplateChild("PART_ClearButton") as Button;
            // Each template part is optional; a template that lacks a part just goes without that
            // behaviour.
            if (clearButton != null)
            {
                clearButton.Click += clearButton_Click;
            }

            var searchButton = GetTemplateChild("PART_SearchButton") as Button;
            if (searchButton != null)
            {
                searchButton.Click += searchButton_Click;
            }

            this.TextChanged += SearchTextBox_TextChanged;
            // Passing nulls is fine because the handler reads neither argument.
            SearchTextBox_TextChanged(null, null);
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //textが空の時はボタンを出さない
            //教えてちゃんの原因になる
            var clearButton = GetTemplateChild("PART_ClearButton") as Button;
            if (clearButton != null)
            {
                // The clear button is Hidden, keeping its layout space, while the help text is
                // Collapsed, so entering text does not shift the button.
                if (this.Text.Length == 0)
                    clearButton.Visibility = System.Windows.Visibility.Hidden;
                else
                    clearButton.Visibility = System.Windows.Visibility.Visible;
            }

            //ヘルプ表示
            var help = GetTemplateChild("PART_HelpString") as TextBlock;
            if (help != null)
            {
                if (this.Text.Length == 0)
                    help.Visibility = System.Windows.Visibility.Visible;
                else
                    help.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void searchButton_Click(object sender, RoutedEventArgs e)
        {
            OnSearchButtonClicked();
        }

        private void clearButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Clear();
            OnCleared();
        }

        private void clearButton_Click(object sender, RoutedEventArgs e)
        {
            // Clear() raises TextChanged first, so the button is already hidden and the help text
            // shown when Cleared is raised.
            Clear();
            OnCleared();
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);

            // Gives the box keyboard focus whenever a touch is lifted on it.
            Keyboard.Focus(this);
        }
    }
}
