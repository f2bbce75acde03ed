/*
 * A Grid that shows one text either as an editable TextBox or as a read-only TextBlock over a
 * bordered background, switching through Writable. Text is the shared value: opening the editor
 * copies Text into the TextBox and focuses it, closing it copies Text into the TextBlock, and
 * while editing each TextBox change is written back to Text. Font size, family, weight and style
 * go to both children; color and font opacity go to the TextBlock only. Opacity properties are
 * stored inverted, and once loaded the control resizes itself and its children to fill its parent
 * on every parent size change.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public class WritableTextBlock : Grid
    {
        /// <summary>
        /// The border is added first in the constructor, so the text child added later is drawn on
        /// top of it.
        /// </summary>
        TextBox textBox = new TextBox();
        TextBlock textBlock = new TextBlock();
        Border border = new Border();
        /// <summary>
        /// Static default size given to each new instance's children.
        /// </summary>
        private static double fontSize = 20;
        private bool writable;
        private bool isBold;
        private bool isItalic;
        #region proeprties

        public bool Writable
        {
            get { return writable; }
            set
            {
                bool toShow = true;
                // Setting the current value again does nothing.
                if (writable != value)
                {
                    writable = value;

                    // Before load only the flag changes; WritableTextBlock_Loaded builds the right
                    // child later.
                    if (IsLoaded)
                    {
                        if (value)
                        {
                            if (value == toShow)
                            {
                                // The editor starts from Text, not from whatever the TextBlock
                                // shows.
                                textBox.Text = Text;
                                if (Children.Contains(textBlock))
                                {
                                    Children.Remove(textBlock);
                                }
                                if (Children.Contains(textBox) == false)
                                {
                                    Children.Add(textBox);
                                }
                                // Focus lets the user type as soon as the editor appears.
                                textBox.Focus();
                            }
                        }
                        else
                        {
                            // Text has been kept in step with the editor by textBox_TextChanged,
                            // so edits carry over to the TextBlock.
                            textBlock.Text = Text;
                            if (Children.Contains(textBox))
                            {
                                Children.Remove(textBox);
                            }
                            if (Children.Contains(textBlock) == false)
                            {
                                Children.Add(textBlock);
                            }
                        }
                    }
                }
            }
        }

        public double FontSize
        {
            get
            {
                // The getter reads the TextBlock; the setter keeps both children equal unless one
                // is changed directly through TextBox or TextBlock.
                return textBlock.FontSize;
            }
            set
            {
                textBox.FontSize = value;
                textBlock.FontSize = value;
            }
        }
        public String FontFamily
        {
            get
            {
                return textBlock.FontFamily.Source;
            }
            set
            {
                // The value is a family name such as "Arial"; the getter returns the family's
                // Source.
                textBox.FontFamily = new FontFamily(value);
                textBlock.FontFamily = new FontFamily(value);
            }
        }
        public bool IsBold
        {
            get
            {
                return isBold;
            }
            set
            {
                isBold = value;
                FontWeight fontWeight;
                if (isBold)
                {
                    fontWeight = FontWeights.Bold;
                }
                else
                {
                    fontWeight = FontWeights.Normal;
                }

                textBlock.FontWeight = fontWeight;
                textBox.FontWeight = fontWeight;
            }
        }
        public bool IsItalic
        {
            get
            {
                return isItalic;
            }
            set
            {
                isItalic = value;
                FontStyle fontStyle;
                if (isItalic)
                {
                    // Italic is rendered with FontStyles.Oblique.
                    fontStyle = FontStyles.Oblique;
                }
                else
                {
                    fontStyle = FontStyles.Normal;
                }

                textBlock.FontStyle = fontStyle;
                textBox.FontStyle = fontStyle;
            }
        }
        public String FontColor
        {
            get
            {
                return textBlock.Foreground.ToString();
            }
            set
            {
                // Parsed by BrushConverter, so "Red" or "#FF0000" both work. Only the TextBlock
                // changes, so the editor keeps its own foreground.
                Brush brush = (Brush)new BrushConverter().ConvertFromString(value);
                textBlock.Foreground = brush;
            }
        }

        public double FontOpacity
        {
            get
            {
                // Inverted: a FontOpacity of 0 gives Opacity 1 and 0.25 gives 0.75. Because of
                // Math.Abs, values above 1 fold back, so 1.5 gives 0.5.
                return Math.Abs(1 - textBlock.Opacity);
            }
            set
            {
                double opacity = Math.Abs(1 - value);
                textBlock.Opacity = opacity;
            }
        }
        public String BackgroundColor
        {
            get
            {
                return border.Background.ToString();
            }
            set
            {
                Brush brush = (Brush)new BrushConverter().ConvertFromString(value);
                border.Background = brush;
            }
        }
        public double BackgroundOpacity
        {
            get
            {
                // Same inversion on the border: the constructor's BackgroundOpacity of 1 gives the
                // border Opacity 0, hiding its background and pink frame at start.
                return Math.Abs(1 - border.Opacity);
            }
            set
            {
                double opacity = Math.Abs(1 - value);
                border.Opacity = opacity;
            }
        }

        public TextBox TextBox
        {
            get
            {
                // Changes made through the exposed children bypass Writable and the paired setters
                // above.
                return textBox;
            }
        }
        public TextBlock TextBlock
        {
            get
            {
                return textBlock;
            }
        }
        /// <summary>
        /// A plain auto-property: setting it does not update the shown child; SetText does that.
        /// </summary>
        public String Text { get; set; }

        #endregion
        public WritableTextBlock()
        {
            this.Children.Add(border);
            border.BorderBrush = Brushes.Pink;
            // A 10-unit pink frame, invisible while the border's Opacity is 0.
            border.BorderThickness = new Thickness(10);

            textBox.BorderThickness = new Thickness(0);
            textBox.Padding = new Thickness(0);
            textBlock.Padding = new Thickness(2, 0, 0, 0);

            textBox.Background = Brushes.White;

            textBlock.Background = Brushes.Transparent;

            textBox.FontSize = fontSize;
            textBlock.FontSize = fontSize;

            textBlock.Foreground = Brushes.Black;

            // FontOpacity 0 leaves the TextBlock fully opaque.
            this.FontOpacity = 0;
            this.BackgroundOpacity = 1;

            this.Loaded += WritableTextBlock_Loaded;
            this.Unloaded += WritableTextBlock_Unloaded;

            // Lets Enter insert line breaks, so the editor accepts multi-line text.
            textBox.AcceptsReturn = true;
        }

        private void WritableTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            bool toShow = true;
            // Without a FrameworkElement parent, no text child is added and no handlers are
            // attached.
            if (this.Parent == null || this.Parent is FrameworkElement == false)
            {
                return;
            }

            // These subscriptions happen on each Loaded that runs before the first Unloaded
            // removes this handler.
            textBox.PreviewTouchDown += new EventHandler<TouchEventArgs>(textBox_PreviewTouchDown);
            textBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);

            // Same choice of child as the Writable setter, applied to the value set before
            // loading.
            if (writable == true)
            {
                if (writable == toShow)
                {
                    textBox.Text = Text;
                    if (Children.Contains(textBlock))
                    {
                        Children.Remove(textBlock);
                    }
                    if (Children.Contains(textBox) == false)
                    {
                        Children.Add(textBox);
                    }
                    textBox.Focus();
                }

            }
            else
            {
                textBlock.Text = Text;
                if (Children.Contains(textBox))
                {
                    Children.Remove(textBox);
                }
                if (Children.Contains(textBlock) == false)
                {
                    Children.Add(textBlock);
                }
            }

            (this.Parent as FrameworkElement).SizeChanged += new SizeChangedEventHandler(Parent_SizeChanged);
        }
        private void WritableTextBlock_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing new delegates works because delegates compare equal by target and method.
            // After this, a reload does not run the Loaded handler again.
            this.Loaded -= new RoutedEventHandler(WritableTextBlock_Loaded);
            this.Unloaded -= new RoutedEventHandler(WritableTextBlock_Unloaded);
        }

        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Also fires when code sets textBox.Text, as SetText does, which writes the same value
            // back to Text.
            Text = textBox.Text;
        }

        void textBox_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // Handling the preview event stops the touch-down from reaching the TextBox's own
            // touch handling.
            e.Handled = true;
        }

        void Parent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Unloaded does not detach this handler, so a block taken out of its parent still
            // hears the old parent; with no parent it has nothing to fill.
            if (this.Parent is FrameworkElement == false)
            {
                return;
            }

            // Example: a parent resized to 300 by 120 makes the border, this grid and both text
            // children 300 by 120. Sizing follows only changes that occur after load.
            border.Width = (this.Parent as FrameworkElement).ActualWidth;
            border.Height = (this.Parent as FrameworkElement).ActualHeight;

            this.Width = (this.Parent as FrameworkElement).ActualWidth;
            this.Height = (this.Parent as FrameworkElement).ActualHeight;

            textBox.Width = (this.Parent as FrameworkElement).ActualWidth;
            textBox.Height = (this.Parent as FrameworkElement).ActualHeight;

            textBlock.Width = (this.Parent as FrameworkElement).ActualWidth;
            textBlock.Height = (this.Parent as FrameworkElement).ActualHeight;
        }

        public void SetText(string text)
        {
            // Writes Text and both children so either view shows the new value; Writable is left
            // as it is.
            this.Text = text;
            this.TextBlock.Text = text;
            this.TextBox.Text = text;

            // Adds the TextBlock only when it is not already a child.
            if (this.Children.Contains(this.TextBlock) == false)
            {
                // In edit mode the TextBox stays, so both children then share the Grid cell, with
                // the TextBlock drawn above it.
                this.Children.Add(this.TextBlock);
            }
        }
    }
}
