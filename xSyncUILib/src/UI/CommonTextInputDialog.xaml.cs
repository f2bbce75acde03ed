namespace Dorlaren.xSyncUILib.UI
{
    using Dorlaren.xSyncUILib.Utility;
    using QualaTo.xSyncClassroom.Common.Utility;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// InputDialog が持つ個々のアイテム情報クラス
    /// </summary>
    public class CommonInputDialogItemDataBase : ViewModelBase
    {
        /// <summary>
        /// 項目で表示する文字列です。
        /// </summary>
        private string _Title;
        /// <summary>
        /// Shown by the item's TextBlock through the Title binding when the item's control is the
        /// combo.
        /// </summary>
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                SetProperty(ref this._Title, value);
            }
        }

        /// <summary>
        /// 入力が必須かどうか
        /// </summary>
        private bool _IsRequiredField;
        /// <summary>
        /// Items treat this flag as they choose; the combo item fails validation only when it is
        /// set and nothing is selected.
        /// </summary>
        public bool IsRequiredField
        {
            get
            {
                return this._IsRequiredField;
            }
            set
            {
                SetProperty(ref this._IsRequiredField, value);
            }
        }

        /// <summary>
        /// 自身をコントロールの UI 実装して返します。
        /// </summary>
        internal virtual FrameworkElement CreateControl()
        {
            // The base item has no UI of its own, so derived items must override this to be
            // displayed.
            return null;
        }

        /// <summary>
        /// ダイアログの OK ボタンを活性化するにはこのアイテムが入力バリデーションも満たしていないといけないかどうか
        /// </summary>
        internal virtual bool OnInputValied()
        {
            // The base item never blocks OK; derived items narrow this by starting from the base
            // result.
            return true;
        }
    }

    /// <summary>
    /// InputDialog が持つ個々のアイテム情報クラス
    /// </summary>
    public class CommonInputDialogItemComboData : CommonInputDialogItemDataBase
    {
        /// <summary>
        /// combo が表示するアイテム群
        /// </summary>
        private List<ItemsSourceViewModel> _Items;
        public List<ItemsSourceViewModel> Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                SetProperty(ref this._Items, value);
            }
        }

        /// <summary>
        /// 現在データアイテムとして選択しているもの
        /// </summary>
        private ItemsSourceViewModel _SelectedItem;
        public ItemsSourceViewModel SelectedItem
        {
            get
            {
                return this._SelectedItem;
            }
            set
            {
                SetProperty(ref this._SelectedItem, value);
            }
        }

        /// <summary>
        /// コントロールの UI 実装を作成して返します。
        /// </summary>
        internal override FrameworkElement CreateControl()
        {
            // The base result is always null and is discarded; the call only keeps the override
            // chain intact.
            base.CreateControl();

            // Setting DataContext to this item lets the combo's bindings write SelectedItem
            // straight back here.
            return new CommonInputDialogItemCombo()
            {
                DataContext = this,
            };
        }

        /// <summary>
        /// ダイアログの OK ボタンを活性化するにはこのアイテムが入力バリデーションも満たしていないといけないかどうか
        /// </summary>
        internal override bool OnInputValied()
        {
            // Starts from the base result so a future base rule still applies before the required
            // check.
            var Result = base.OnInputValied();

            // An empty Items list with a required field leaves SelectedItem null, so OK stays
            // disabled.
            if (this.IsRequiredField && this.SelectedItem == null)
            {
                Result = false;
            }

            return Result;
        }
    }

    /// <summary>
    /// テキスト入力ダイアログの ViewModel
    /// </summary>
    public class CommonTextInputDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// ダイアログのタイトル文字列
        /// </summary>
        private string _Title;
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                SetProperty(ref this._Title, value);
            }
        }

        /// <summary>
        /// ダイアログのメッセージ文字列
        /// </summary>
        private string _Message;
        public string Message
        {
            get
            {
                return this._Message;
            }
            set
            {
                SetProperty(ref this._Message, value);
            }
        }

        /// <summary>
        /// 入力されたテキスト
        /// </summary>
        private string _Text;
        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                // The dialog listens for changes to this property to run validation on each
                // keystroke, because the text box binding updates on PropertyChanged.
                SetProperty(ref this._Text, value);
            }
        }

        /// <summary>
        /// プレイスホルダとして表示する文字列
        /// </summary>
        private string _PlaceHolder;
        public string PlaceHolder
        {
            get
            {
                return this._PlaceHolder;
            }
            set
            {
                SetProperty(ref this._PlaceHolder, value);
            }
        }

        /// <summary>
        /// 最大文字数
        /// </summary>
        private int _MaxLength;
        /// <summary>
        /// Stored for binding only; nothing shown applies it to the text box.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return this._MaxLength;
            }
            set
            {
                SetProperty(ref this._MaxLength, value);
            }
        }

        /// <summary>
        /// OK ボタンを活性化するかどうか
        /// </summary>
        private bool _IsOKEnabled;
        public bool IsOKEnabled
        {
            get
            {
                return this._IsOKEnabled;
            }

            set
            {
                SetProperty(ref this._IsOKEnabled, value);
            }
        }

        /// <summary>
        /// Only null or empty text disables OK; whitespace-only text counts as entered.
        /// </summary>
        public void OnInputValied()
        {
            bool IsInputed = true;

            if (String.IsNullOrEmpty(this.Text))
            {
                IsInputed = false;
            }

            this.IsOKEnabled = IsInputed;
        }
    }

    /// <summary>
    /// Validation is an AND over all items, and an empty Items list always enables OK.
    /// </summary>
    public class CommonInputDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// ダイアログのアイコン画像
        /// </summary>
        public BitmapSource Icon { get; set; }

        /// <summary>
        /// ダイアログのタイトル文字列
        /// </summary>
        private string _Title;
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                SetProperty(ref this._Title, value);
            }
        }

        /// <summary>
        /// OK ボタンを活性化するかどうか
        /// </summary>
        private bool _IsOKEnabled;
        public bool IsOKEnabled
        {
            get
            {
                return this._IsOKEnabled;
            }

            set
            {
                SetProperty(ref this._IsOKEnabled, value);
            }
        }

        /// <summary>
        /// ダイアログが持つ個々のアイテム情報
        /// </summary>
        public List<CommonInputDialogItemDataBase> Items { get; set; }


        public CommonInputDialogViewModel()
        {
            // Starts empty, never null, so OnInputValied can iterate without a null check.
            this.Items = new List<CommonInputDialogItemDataBase>();
        }

        /// <summary>
        /// 入力値チェックを行い、問題ない場合は OK ボタンを活性化させる
        /// </summary>
        internal void OnInputValied()
        {
            // このダイアログが持っている入力値を一つづつ検証して、どれか一つでも不正なら OK ボタンを不活性に保つ
            bool Valid = true;

            foreach (var item in this.Items)
            {
                // Stops at the first invalid item; later items are not evaluated once OK is known
                // to be disabled.
                if (!item.OnInputValied())
                {
                    Valid = false;
                    break;
                }
            }

            this.IsOKEnabled = Valid;
        }
    }

    /// <summary>
    /// CommonTextInputDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class CommonTextInputDialog : DialogWindowBase
    {
        public CommonTextInputDialog()
        {
            this.InitializeComponent();

            // Focus is reset on every activation, so returning to the dialog puts the caret back
            // in the text box.
            this.Activated += this.Dialog_Activated;
            // Validation is wired when the view model arrives, not in the constructor, because
            // DataContext is set after construction.
            this.DataContextChanged += this.Dialog_DataContextChanged;
        }

        /// <summary>
        /// Left empty so the base class's scaling has no effect on this dialog.
        /// </summary>
        protected override void UpdateScale()
        {

        }

        private void Dialog_Activated(object sender, EventArgs e)
        {
            this.ResetKeyboardFocus();
        }

        private void Dialog_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = e.NewValue as CommonTextInputDialogViewModel;
            if (viewModel != null)
            {
                // The handler is added to each new view model and never removed, so replacing
                // DataContext keeps the old one subscribed.
                viewModel.PropertyChanged += this.ViewModel_PropertyChanged;

                // Runs once immediately so OK reflects text that was already in the view model
                // before any typing.
                viewModel.OnInputValied();
            }
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var viewModel = sender as CommonTextInputDialogViewModel;

            // Compares against the property name taken from an expression, so renaming Text keeps
            // this check in step.
            if (CSharpHelper.GetName(() => viewModel.Text) == e.PropertyName)
            {
                (this.DataContext as CommonTextInputDialogViewModel)?.OnInputValied();
            }
        }

        #region 各種ハンドラ/関数

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // The software keyboard takes focus away, so focus is pushed back to the text box
            // afterwards.
            KeyboardHelper.ShowSoftwareKeyboard();

            this.ResetKeyboardFocus();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.OnOk();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.OnCancel();
        }

        private void OnOk()
        {
            // Guards callers that reach OnOk without the button, so an empty input can never close
            // with true.
            if (!this.btnOk.IsEnabled)
            {
                return;
            }

            this.DialogResult = true;
            // Closing is delegated to HideProc after DialogResult is set, so ShowDialog's caller
            // reads the final result.
            this.HideProc();
        }

        private void OnCancel()
        {
            this.DialogResult = false;
            this.HideProc();
        }

        private void ResetKeyboardFocus()
        {
            // Setting にて誤って Slider にフォーカスが移った状態でダイアログを閉じたとき、Cancel ボタンにフォーカスを移すため、先頭にフォーカスを移動させる
            var tb = FocusManager.GetFocusedElement(this) as TextBoxBase;
            if (tb == null)
            {
                // Moving to the first focusable element keeps focus off controls elsewhere such as
                // a slider.
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }

            // 先頭に移した後でも取れていなかったら、TextBox に対し無理やりフォーカスを当てる
            tb = FocusManager.GetFocusedElement(this) as TextBoxBase;
            if (tb != null)
            {
                // Keyboard.Focus gives the box keyboard focus and the caret, not just logical
                // focus within the window.
                Keyboard.Focus(tb);
            }
        }

        #endregion

        /// <summary>
        /// 別ウィンドウとして新規表示を行います。
        /// 表示の仕方としては ShowDialog を使用し、OK 時は true、Cancel 時は false が設定されます。
        /// </summary>
        public static bool ShowDialog(CommonTextInputDialogViewModel viewModel)
        {
            // The owner may be null when no window is active; Topmost is then left at its default.
            var window = WPFHelper.GetActivWindow();

            var dialog = new CommonTextInputDialog();
            dialog.DataContext = viewModel;
            dialog.Owner = window;
            if (window != null)
            {
                // Copying Topmost keeps the dialog above an owner that is itself topmost.
                dialog.Topmost = window.Topmost;
            }

            dialog.ShowDialog();

            // A window closed other than by OK or Cancel leaves DialogResult null, which is
            // reported as false.
            var Result = dialog.DialogResult ?? false;

            dialog = null;

            return Result;
        }
    }
}
