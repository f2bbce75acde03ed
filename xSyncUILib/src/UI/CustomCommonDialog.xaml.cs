/*
 * Shows a modal message dialog with a title, a message, an optional icon, one button or a pair of
 * buttons, and an optional checkbox. The constructor fills in the texts, sets resource captions
 * through SetButton and an image through SetIcon, then applies any custom captions. btnOk reports
 * OK, or Yes for YesNo, and btnCancel reports Cancel, or No. Each click handler stores the result,
 * raises DialogSelect and calls HideProc. The static ShowDialog and ShowDialogUseStringResource
 * helpers build a dialog, some of them with an owner from the argument or the shared
 * CurrentMainWindow, show it modally and return the enum result.
 */
namespace Dorlaren.xSyncUILib.UI
{
    using QualaTo.xSyncClassroom.Common.Utility;
    using System;
    using Dorlaren.xSyncUILib.Utility;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using System.Windows.Interop;

    /// <summary>
    /// CustomCommonDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class CustomCommonDialog : DialogWindowBase
    {
        #region 定数/列挙型

        /// <summary>
        /// ダイアログのボタン種別
        /// </summary>
        public enum DIALOG_BUTTON
        {
            /// <summary> OK のみ </summary>
            Ok,
            /// <summary> OK と Cancel </summary>
            OkCancel,
            /// <summary> Yes と No </summary>
            YesNo
        }

        /// <summary>
        /// ダイアログのアイコン
        /// </summary>
        public enum DIALOG_ICON
        {
            /// <summary> インフォメーション(i が〇で囲まれたマーク) </summary>
            Information,
            /// <summary> クエスチョン(? が〇で囲まれたマーク) </summary>
            Question,
            /// <summary> ワーニング(! が△で囲まれたマーク) </summary>
            Warning,
            /// <summary> エラー(× が〇で囲まれたマーク) </summary>
            Error,
            /// <summary> アイコンなし </summary>
            None
        }

        /// <summary>
        /// ダイアログの処理結果
        /// </summary>
        public enum DIALOG_RESULT
        {
            /// <summary> OKボタンを押下、ダイアログボタンが「OK」のみの場合に使用する </summary>
            OK,
            /// <summary> Cancelボタンを押下 </summary>
            Cancel,
            /// <summary>  Yesボタンを押下 </summary>
            Yes,
            /// <summary>  Noボタンを押下 </summary>
            No
        }

        #endregion

        /// <summary>
        /// ダイアログのボタン種別
        /// </summary>
        private DIALOG_BUTTON dialogButton;

        #region プロパティ

        /// <summary>
        /// Left empty, so this dialog takes no action when the base class calls this hook.
        /// </summary>
        protected override void UpdateScale()
        {

        }

        #endregion

        #region イベント
        //↑の列挙型で指定した3つのボタンのいずれかを押下した後に発生するイベントです。
        public event EventHandler<DialogSelectEventArgs> DialogSelect;

        /// <summary>
        /// OnDialogSelectのイベントの引数
        /// </summary>
        public class DialogSelectEventArgs : EventArgs
        {
            /// <summary>
            /// ダイアログの処理結果
            /// OK, Cancel, Yes, No
            /// </summary>
            public DIALOG_RESULT DialogResult { get; private set; }

            /// <summary>
            ///  ダイアログの処理結果を設定する
            /// </summary>
            /// <param name="dialogResult">OK, Cancel, Yes, No</param>
            public DialogSelectEventArgs(DIALOG_RESULT dialogResult)
            {
                this.DialogResult = dialogResult;
            }
        }

        /// <summary>
        /// ユーザーの選択に応じたボタンの処理
        /// </summary>
        protected virtual void OnDialogSelect(DialogSelectEventArgs e)
        {
            // Raised synchronously, before HideProc, in both button handlers. The static helpers
            // never subscribe, so only callers who construct the dialog themselves receive it.
            if (DialogSelect != null)
                DialogSelect(this, e);
        }


        #endregion

        #region メソッド

        /// <summary>
        /// ユーザーが終了時に押下したボタンの情報
        /// </summary>
        public DIALOG_RESULT DialogResult { get; private set; }

        /// <summary>
        /// チェックボックスにチェックが入っているかどうか
        /// </summary>
        public bool IsCheckedShowDialog { get; private set; }

        /// <summary>
        /// ダイアログの初期設定
        /// </summary>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="message">ダイアログのメッセージ</param>
        /// <param name="dialogButton">ダイアログのボタン種別</param>
        /// <param name="dialogIcon">ダイアログのアイコン</param>
        /// <param name="btnOkText">OKボタンの文字列</param>
        /// <param name="btnCancelText">Cancelボタンの文字列</param>
        public CustomCommonDialog(string title, string message, DIALOG_BUTTON dialogButton = DIALOG_BUTTON.Ok, DIALOG_ICON dialogIcon = DIALOG_ICON.Information, string btnOkText = null, string btnCancelText = null, bool useCheckbox = false, string checkboxTitle = null)
        {
            // Order matters here. SetButton sets both captions from resource keys first, and only
            // afterwards does a non-null btnOkText or btnCancelText replace them. A custom Cancel
            // text is still not seen when the button type is Ok, because btnCancel is collapsed.
            this.InitializeComponent();

            // Kept so that the click handlers can map the two buttons to Yes/No instead of
            // OK/Cancel.
            this.dialogButton = dialogButton;

            this.txtTitle.Text = title;

            this.txtMessage.Text = message;

            // ダイアログのボタン種別の設定
            this.SetButton(dialogButton);

            // ダイアログのアイコン
            this.SetIcon(dialogIcon);

            // OKボタンの文字列設定
            if (btnOkText != null)
                this.btnOk.Content = btnOkText;

            // Cancelボタンの文字列設定
            if (btnCancelText != null)
                this.btnCancel.Content = btnCancelText;

            //チェックボックスとタイトルの設定
            if (useCheckbox)
            {
                // The checkbox appears only when useCheckbox is true; otherwise its caption is
                // cleared. A Cancel or No always reports it as unchecked.
                this.chkShowDialog.Visibility = Visibility.Visible;
                this.txtShowDialog.Text = checkboxTitle;
            }
            else
            {
                this.chkShowDialog.Visibility = Visibility.Collapsed;
                this.txtShowDialog.Text = null;
            }
        }

        /// <summary>
        /// ダイアログのボタン種別の設定
        /// </summary>
        /// <param name="dialogButton">ダイアログのボタン種別</param>
        private void SetButton(DIALOG_BUTTON dialogButton)
        {
            // Ok and any value outside the enum fall to the default branch. There btnOk gets the
            // OK caption key and btnCancel is collapsed, leaving a single button.
            switch (dialogButton)
            {
                // OKとCancel
                case DIALOG_BUTTON.OkCancel:

                    DynamicResourceHelper.SetDynamicResource("str_CommonDialog_Button_OK", this.btnOk, ContentControl.ContentProperty);
                    DynamicResourceHelper.SetDynamicResource("str_CommonDialog_Button_Cancel", this.btnCancel, ContentControl.ContentProperty);

                    break;

                // YesとNo
                case DIALOG_BUTTON.YesNo:

                    DynamicResourceHelper.SetDynamicResource("str_CommonDialog_Button_YES", this.btnOk, ContentControl.ContentProperty);
                    DynamicResourceHelper.SetDynamicResource("str_CommonDialog_Button_NO", this.btnCancel, ContentControl.ContentProperty);

                    break;

                // OKのみ
                case DIALOG_BUTTON.Ok:
                default:

                    DynamicResourceHelper.SetDynamicResource("str_CommonDialog_Button_OK", this.btnOk, ContentControl.ContentProperty);
                    this.btnCancel.Visibility = Visibility.Collapsed;

                    break;
            }
        }

        /// <summary>
        /// ダイアログのアイコン
        /// </summary>
        /// <param name="dialogIcon">ダイアログのアイコン</param>
        private void SetIcon(DIALOG_ICON dialogIcon)
        {
            // Each icon is read from application resources. A missing key, or a resource that is
            // not a BitmapImage, yields null just like None, which leaves imgIcon empty. Only a
            // non-null image is frozen before it is assigned.
            BitmapImage iconImage = null;
            switch (dialogIcon)
            {

                // クエスチョン(? が〇で囲まれたマーク)
                case DIALOG_ICON.Question:

                    iconImage = Application.Current.Resources["common_dialog_icn_question"] as BitmapImage;
                    break;

                // ワーニング(! が△で囲まれたマーク)
                case DIALOG_ICON.Warning:

                    iconImage = Application.Current.Resources["common_dialog_icn_warning"] as BitmapImage;
                    break;

                // エラー(× が〇で囲まれたマーク)
                case DIALOG_ICON.Error:

                    iconImage = Application.Current.Resources["common_dialog_icn_error"] as BitmapImage;
                    break;

                // アイコンなし
                case DIALOG_ICON.None:
                    break;

                // インフォメーション(i が〇で囲まれたマーク)
                case DIALOG_ICON.Information:
                default:

                    iconImage = Application.Current.Resources["common_dialog_icn_information"] as BitmapImage;
                    break;
            }

            if (iconImage != null)
            {
                iconImage.Freeze();
            }

            this.imgIcon.Source = iconImage;
        }

        #endregion

        #region イベントハンドラ

        // ダイアログ上でキーが入力されたときに呼び出される。
        private void Base_KeyDown(object sender, KeyEventArgs e)
        {
            // Return confirms and Escape cancels by calling the click handlers directly with null
            // arguments. With the Ok button type, Escape still reports Cancel even though
            // btnCancel is hidden. Marking the key handled stops the routed event here.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                this.btnOk_Click(null, null);
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.btnCancel_Click(null, null);
            }
        }

        // OK ボタンが押下された時に呼ばれるハンドラ
        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Records the checkbox state even when the checkbox is collapsed. It is set before the
            // event is raised, so DialogSelect handlers and later readers see the same value.
            this.IsCheckedShowDialog = this.chkShowDialog.IsChecked.Value;

            this.DialogResult = DIALOG_RESULT.OK;

            // ダイアログボタンが「Yes/No」の場合は「Yes」
            if (this.dialogButton == DIALOG_BUTTON.YesNo) this.DialogResult = DIALOG_RESULT.Yes;

            // OK or Yes のイベント発生
            this.OnDialogSelect(new DialogSelectEventArgs(this.DialogResult));

            this.HideProc();
        }

        // Cancel ボタンが押下された時に呼ばれるハンドラ
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.IsCheckedShowDialog = false;

            this.DialogResult = DIALOG_RESULT.Cancel;

            // ダイアログボタンが「Yes/No」の場合は「No」
            if (this.dialogButton == DIALOG_BUTTON.YesNo) this.DialogResult = DIALOG_RESULT.No;

            // Cancel or No のイベント発生
            this.OnDialogSelect(new DialogSelectEventArgs(this.DialogResult));

            this.HideProc();
        }

        #endregion

        /// <summary>
        /// Shared by every dialog instance. The ShowDialog overload with an owner falls back to it
        /// when the owner is null, and so does ShowDialogUseStringResource2; if this is also null,
        /// the dialog has no owner.
        /// </summary>
        public static System.Windows.Window CurrentMainWindow { get; set; }

        /// <summary>
        /// ダイアログを別ウィンドウとして新規表示を行う場合
        /// </summary>
        public static DIALOG_RESULT ShowDialog(string title, string message, DIALOG_BUTTON dialogButton = DIALOG_BUTTON.Ok, DIALOG_ICON dialogIcon = DIALOG_ICON.Information)
        {
            // Passes a null owner, so the dialog is owned by CurrentMainWindow.
            return ShowDialog(null, title, message, dialogButton, dialogIcon);
        }

        /// <summary>
        /// ダイアログを別ウィンドウとして新規表示を行う場合
        /// </summary>
        public static DIALOG_RESULT ShowDialog(Window owner, string title, string message, DIALOG_BUTTON dialogButton = DIALOG_BUTTON.Ok, DIALOG_ICON dialogIcon = DIALOG_ICON.Information)
        {
            var dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon);
            // 親ウィンドウの指定はNULLの可能性がある時は、CurrentMainWindowで設定
            dialog.Owner = owner ?? CustomCommonDialog.CurrentMainWindow;
            // The result read next is this class's enum property, not the window's bool? result.
            // If the window closes without either button handler running, it keeps its default
            // value, OK.
            dialog.ShowDialog();

            // DialogResult は親ウィンドウで設定したボタンの押下結果。
            return dialog.DialogResult;
        }

        /// <summary>
        /// ダイアログを別ウィンドウとして新規表示を行う場合
        /// </summary>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="message">ダイアログのメッセージ</param>
        /// <param name="dialogButton">ダイアログのボタン種別</param>
        /// <param name="dialogIcon">ダイアログのアイコン</param>
        public static DIALOG_RESULT ShowDialog(string title, string message, DIALOG_BUTTON dialogButton = DIALOG_BUTTON.Ok, DIALOG_ICON dialogIcon = DIALOG_ICON.Information, string btnOkText = null, string btnCancelText = null)
        {
            // Unlike the owner overloads, this one sets no Owner. Custom captions replace the
            // resource ones.
            var dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon, btnOkText, btnCancelText);
            dialog.ShowDialog();

            // DialogResult は親ウィンドウで設定したボタンの押下結果。
            return dialog.DialogResult;
        }

        /// <summary>
        /// ダイアログを別ウィンドウとして新規表示を行う場合
        /// String定数リソースからタイトル、本文を取得して処理する。
        /// {key}_Title, {key}_Msgの様に、キーの後ろに_Title, _Msgをつけたものを使用
        /// </summary>
        public static DIALOG_RESULT ShowDialogUseStringResource(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon, params object[] msgParams)
        {
            // Forwards with no checkbox; the resulting dialog gets no owner.
            return ShowDialogUseStringResource(key, dialogButton, dialogIcon, false, null, msgParams);
        }

        public static DIALOG_RESULT ShowDialogUseStringResource2(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon, params object[] msgParams)
        {
            // Same as above, except that the dialog is owned by CurrentMainWindow.
            return ShowDialogUseStringResource2(key, dialogButton, dialogIcon, false, null, msgParams);
        }

        /// <summary>
        /// ダイアログを別ウィンドウとして新規表示を行う場合
        /// String定数リソースからタイトル、本文を取得して処理する。
        /// {key}_Title, {key}_Msgの様に、キーの後ろに_Title, _Msgをつけたものを使用
        /// </summary>
        public static DIALOG_RESULT ShowDialogUseStringResource(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon, bool useCheckbox, string checkboxTitle, params object[] msgParams)
        {
            // Title and message come from the resources key + "_Title" and key + "_Msg"; for
            // example, key "Save" reads "Save_Title" and "Save_Msg".
            string title = WPFHelper.FindStringResource(key + "_Title");
            string message = WPFHelper.FindStringResource(key + "_Msg");

            // The message is used as a format string only when arguments are given, so braces in a
            // message without arguments stay as they are. With arguments, a placeholder index
            // beyond msgParams makes string.Format throw FormatException.
            if (msgParams != null && msgParams.Length > 0)
            {
                message = string.Format(message, msgParams);
            }

            // No owner is set here, unlike ShowDialogUseStringResource2.
            var dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon, null, null, useCheckbox, checkboxTitle);
            dialog.ShowDialog();

            // DialogResult は親ウィンドウで設定したボタンの押下結果。
            return dialog.DialogResult;
        }

        public static DIALOG_RESULT ShowDialogUseStringResource2(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon, bool useCheckbox, string checkboxTitle, params object[] msgParams)
        {
            string title = WPFHelper.FindStringResource(key + "_Title");
            string message = WPFHelper.FindStringResource(key + "_Msg");

            if (msgParams != null && msgParams.Length > 0)
            {
                message = string.Format(message, msgParams);
            }

            var dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon, null, null, useCheckbox, checkboxTitle);
            // Same lookup as ShowDialogUseStringResource; this Owner assignment is the only
            // difference.
            dialog.Owner = CustomCommonDialog.CurrentMainWindow;
            dialog.ShowDialog();

            // DialogResult は親ウィンドウで設定したボタンの押下結果。
            return dialog.DialogResult;
        }
    }
}
