/*
 * Password box with a clear button and placeholder text, both taken from its control template by
 * part name. Once the template is applied, each password change shows the clear button only while
 * text is present and the placeholder only while the box is empty. The clear button empties the
 * box and raises Cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// ClearablePasswordBox.xaml の相互作用ロジック
    /// </summary>
    public partial class ClearablePasswordBox : UserControl
    {
        /// <summary>
        /// These fields are filled in OnApplyTemplate and stay null until then.
        /// </summary>
        public PasswordBox PasswordBox;     // テキストコントロール
        public Button ClearButton;          // クリアボタン
        public TextBlock PlaceHolder;       // プレースホルダー

        public event EventHandler TemplateApplied;
        public event EventHandler Cleared;

        protected void OnCleared()
        {
            if (Cleared != null)
            {
                Cleared(this, EventArgs.Empty);
            }
        }

        // Takes its default template from Themes/Generic.xaml.
        static ClearablePasswordBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ClearablePasswordBox), new FrameworkPropertyMetadata(typeof(ClearablePasswordBox)));
        }

        public ClearablePasswordBox()
        {
           this.FocusVisualStyle = null;
        }

        // OnApplyTemplate (オーバーライドメソッド)
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must supply PART_ContentHost as a PasswordBox; the clear button and
            // placeholder parts may be missing, and the visibility checks then skip them.
            this.ClearButton = this.GetTemplateChild("PART_ClearButton") as Button;
            if (this.ClearButton != null)
            {
                this.ClearButton.Click += new RoutedEventHandler(clearButton_Click);
            }
            
            this.PasswordBox = this.GetTemplateChild("PART_ContentHost") as PasswordBox;
            this.PasswordBox.PasswordChanged += new RoutedEventHandler(PasswordInputBox_PasswordChanged);
            // Runs once by hand so the clear button matches a password that is already present
            // before any change event.
            this.PasswordInputBox_PasswordChanged(null, null);


            this.PlaceHolder = this.GetTemplateChild("PART_PlaceHolder") as TextBlock;

            // Raised after the part fields are set, so handlers can use PasswordBox, ClearButton
            // and PlaceHolder.
            if (TemplateApplied != null)
            {
                TemplateApplied(this, EventArgs.Empty);
            }

        }

        // TextChangedイベント
        void PasswordInputBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.ClearButton != null)
            {
                if (this.PasswordBox.Password.Length == 0)
                {
                    this.ClearButton.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.ClearButton.Visibility = Visibility.Visible;
                }
            }

            if (this.PlaceHolder != null)
            {
                if (this.PasswordBox.Password.Length == 0)
                {
                    this.PlaceHolder.Visibility = Visibility.Visible;
                }
                else
                {
                    this.PlaceHolder.Visibility = Visibility.Hidden;
                }
            }
        }

        // Clearイベント
        void clearButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.PasswordBox != null)
            {
                this.PasswordBox.Clear();
            }

            // Cleared is raised even when no PasswordBox part was found.
            this.OnCleared();
        }
    }
}
