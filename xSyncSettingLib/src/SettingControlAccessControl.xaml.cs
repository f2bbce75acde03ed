/*
 * Edits the access-control settings: a WPF user control bound to a view model that holds browser,
 * proxy, camera, WebDAV, cloud, data-share and teaching-materials-box settings as enums and
 * strings. The host must call SetViewModel before the folder button is used, because the folder
 * dialog reads and writes the instance stored there. Choosing a folder goes through these steps in
 * order: the click, a deferred dialog, conversion with SettingUtility.ConvertToUNC, the static
 * CheckTeachingMaterialsBoxPath, then either a warning dialog or a write to
 * TeachingMaterialsBoxPath. Setters store values through SetProperty, WebDavPort alone filters its
 * input, and Clone copies every property into a new view model.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorlaren.xSyncSettingLib.Utility;
using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Common.Utility;
using System.IO;
using System.Text.RegularExpressions;

#endregion Using
namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定入力項目：アクセス制御 を表すコンポーネント
    /// </summary>
    public partial class SettingControlAccessControl : SettingControlBase
    {
        /// <summary> 基底クラスにあるViewModelメンバの上書き（型固有にフィールド参照するため。） </summary>
        private SettingControlAccessControlViewModel ViewModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlAccessControl()
        {
            // InitializeComponent builds the elements declared in XAML, including
            // browserPortNumberTextBox, so it must run before the handler is attached on the next
            // line.
            this.InitializeComponent();

            // Adds a digit filter that runs on each keystroke. Pasted text does not raise
            // PreviewTextInput, so paste is cancelled separately in
            // browserPortNumberTextBox_PreviewExecuted.
            this.browserPortNumberTextBox.PreviewTextInput += new TextCompositionEventHandler(BrowserPortNumberTextBox_PreviewTextInput);
        }

        /// <summary>
        /// ブラウザポート番号でプレビューテキスト入力検証
        /// </summary>
        /// <param name="sender"> イベント発生元 </param>
        /// <param name="e"> イベントデータ </param>
        private void BrowserPortNumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true discards the input. The pattern is unanchored, so the
            // composed text is accepted when it contains at least one digit: typing "7" goes
            // through, while "a" or "-" is dropped.
            e.Handled = !new System.Text.RegularExpressions.Regex("[0-9]").IsMatch(e.Text);
        }

        /// <summary>
        /// ViewModelのセット
        /// </summary>
        /// <param name="viewModel">ViewModel</param>
        public void SetViewModel(SettingControlAccessControlViewModel viewModel)
        {
            // The typed field is what the folder-dialog code reads and writes, and DataContext
            // makes the same instance the binding source, so the dialog and the bindings work on
            // one object.
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// ポート番号コピー＆ペースト禁止
        /// </summary>
        /// <param name="sender"> イベント発生元 </param>
        /// <param name="e"> イベントデータ </param>
        private void browserPortNumberTextBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the Paste command is cancelled. Copy, cut and every other command on the box
            // continue normally.
            if (e.Command == ApplicationCommands.Paste)
            {
                // ペースト禁止
                e.Handled = true;
            }
        }

        /// <summary>
        /// 教材ボックスパスフォルダー選択ボタン クリック時の処理
        /// </summary>
        /// <param name="sender"> イベント発生元 </param>
        /// <param name="e"> イベントデータ </param>
        private void BtnTeachingMaterialsBoxFolderSelect_Click(object sender, RoutedEventArgs e)
        {
            // ダイアログ表示
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // BeginInvoke queues the dialog on the UI dispatcher, so it opens after this click
                // handler has returned rather than inside it.
                this.ShowTeachingMaterialsBoxFolderSelectDialog();
            }));
        }

        /// <summary>
        /// 教材ボックスパスフォルダー選択ダイアログ表示
        /// </summary>
        private void ShowTeachingMaterialsBoxFolderSelectDialog()
        {
            // 初期化
            string defaultFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The stored path may be null, empty or a folder that no longer exists.
            // Directory.Exists returns false in each of these cases, and the dialog then starts at
            // the Documents folder set below.
            string path = this.ViewModel.TeachingMaterialsBoxPath;

            // フォルダーブラウザー呼び出し
            xSyncUILib.UI.FolderSelectDialog fileDialog = new xSyncUILib.UI.FolderSelectDialog();
            fileDialog.InitialDirectory = defaultFilePath;
            if (Directory.Exists(path))
            {
                fileDialog.SelectedPath = path;
            }

            Window window = Window.GetWindow(this);
            bool result = fileDialog.ShowDialog(WPFHelper.GetHWND(window));
            if (result == true)
            {
                string resultPath = fileDialog.SelectedPath;
                // Validation and storage both use the converted string, so the setting ends up
                // holding whatever ConvertToUNC returns, not the raw selection.
                resultPath = SettingUtility.ConvertToUNC(resultPath);
                //ディレクトリの形式チェック
                if (this.CheckTeachingMaterialsBoxPath(resultPath) == false)
                {
                    // When the path is rejected, the warning has already been shown and the
                    // previous TeachingMaterialsBoxPath stays unchanged.
                    return;
                }
                this.ViewModel.TeachingMaterialsBoxPath = resultPath;
            }
        }

        /// <summary>
        /// 教材ボックスパスチェック
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>結果 受入エラー 真偽</returns>
        private bool CheckTeachingMaterialsBoxPath(string path)
        {
            // check ディレクトリーの形式
            var errorInfo = SettingControlAccessControlViewModel.CheckTeachingMaterialsBoxPath(path);
            // checkAccess defaults to true, so a well-formed path can still fail here if the
            // folder cannot be read. E0000 means no error.
            if (errorInfo != SettingErrorEnum.E0000)
            {
                // The warning is owned by the currently active window, found through WPFHelper,
                // not by the window hosting this control. Its text comes from
                // SettingUtility.GetErrorMessage for the error code.
                Window main = WPFHelper.GetActivWindow();
                string title = WPFHelper.FindStringResource("str_SettingDialog_TeachingMaterialsBox_FolderPath_Title");
                string message = SettingUtility.GetErrorMessage(errorInfo);
                CustomCommonDialog.ShowDialog(main, title, message, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Warning);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 設定入力項目：アクセス制御 のViewModel
    /// </summary>
    public class SettingControlAccessControlViewModel : ViewModelBase
    {
        /// <summary> 選択したブラウザの起動可否 </summary>
        private SettingAllowEnum _SelectedBrowser;
        /// <summary> ブラウザの前回終了時のホーム ページ </summary>
        private string _BrowserHome;
        /// <summary> ブラウザのお気に入り 1 </summary>
        private string _BrowserFavorite1;
        /// <summary> ブラウザのお気に入り 2 </summary>
        private string _BrowserFavorite2;
        /// <summary> ブラウザのお気に入り 3 </summary>
        private string _BrowserFavorite3;
        /// <summary> ブラウザのプロキシ サーバー アドレス </summary>
        private string _BrowserProxyAddress;
        /// <summary> ブラウザのプロキシ サーバー ポート </summary>
        private string _BrowserProxyPort;
        /// <summary> 選択したカメラ取込の起動可否 </summary>
        private SettingAllowEnum _SelectedCamera;
        /// <summary> 連続撮影機能 </summary>
        private SettingAllowEnum _BurstShooting;
        /// <summary> 選択したデータ共有（WebDAV接続）の起動可否 </summary>
        private SettingAllowEnum _SelectedWebDav;
        /// <summary> データ共有（WebDAV接続）のアドレス </summary>
        private string _WebDavAddress;
        /// <summary> データ共有（WebDAV接続）のポート </summary>
        private string _WebDavPort;
        /// <summary> データ共有（WebDAV接続）のパス </summary>
        private string _WebDavPath;
        /// <summary> データ共有（WebDAV接続）のユーザー名 </summary>
        private string _WebDavUserName;
        /// <summary> データ共有（WebDAV接続）のパスワード </summary>
        private string _WebDavPassword;
        /// <summary> クラウドストレージサブスクリプション選択の起動可否 </summary>
        private SettingAllowEnum _SelectedCloud;
        /// <summary> データ共有の起動可否 </summary>
        private SettingAllowEnum _SelectedDataShare = SettingAllowEnum.Deny;
        /// <summary> 教材ボックスパス </summary>
        private string _TeachingMaterialsBoxPath;
        /// <summary>
        /// 選択中のブラウザの起動可否
        /// </summary>
        public SettingAllowEnum SelectedBrowser
        {
            // Every property below follows one pattern: the getter returns the backing field and
            // the setter passes it to SetProperty by reference. WebDavPort is the only exception.
            // Only _SelectedDataShare starts at Deny; the other enums start at their default value
            // and the strings start as null.
            get { return this._SelectedBrowser; }
            set { this.SetProperty(ref this._SelectedBrowser, value); }
        }
        /// <summary>
        /// ブラウザの前回終了時のホーム ページ
        /// </summary>
        public string BrowserHome
        {
            get { return this._BrowserHome; }
            set { this.SetProperty(ref this._BrowserHome, value); }
        }
        /// <summary>
        /// ブラウザのお気に入り 1
        /// </summary>
        public string BrowserFavorite1
        {
            get { return this._BrowserFavorite1; }
            set { this.SetProperty(ref this._BrowserFavorite1, value); }
        }
        /// <summary>
        /// ブラウザのお気に入り 2
        /// </summary>
        public string BrowserFavorite2
        {
            get { return this._BrowserFavorite2; }
            set { this.SetProperty(ref this._BrowserFavorite2, value); }
        }
        /// <summary>
        /// ブラウザのお気に入り 3
        /// </summary>
        public string BrowserFavorite3
        {
            get { return this._BrowserFavorite3; }
            set { this.SetProperty(ref this._BrowserFavorite3, value); }
        }
        /// <summary>
        /// ブラウザのプロキシ サーバー アドレス
        /// </summary>
        public string BrowserProxyAddress
        {
            get { return this._BrowserProxyAddress; }
            set { this.SetProperty(ref this._BrowserProxyAddress, value); }
        }
        /// <summary>
        /// ブラウザのプロキシ サーバー ポート
        /// </summary>
        public string BrowserProxyPort
        {
            get { return this._BrowserProxyPort; }
            // Unlike WebDavPort, this setter stores any string, including non-numeric or
            // out-of-range text.
            set { this.SetProperty(ref this._BrowserProxyPort, value); }
        }
        /// <summary>
        /// 選択中のカメラ取込の起動可否
        /// </summary>
        public SettingAllowEnum SelectedCamera
        {
            get { return this._SelectedCamera; }
            set { this.SetProperty(ref this._SelectedCamera, value); }
        }

        /// <summary>
        /// 連続撮影機能
        /// </summary>
        public SettingAllowEnum BurstShooting
        {
            get { return this._BurstShooting; }
            set { this.SetProperty(ref this._BurstShooting, value); }
        }

        /// <summary>
        /// 選択したデータ共有（WebDAV接続）の起動可否
        /// </summary>
        public SettingAllowEnum SelectedWebDav
        {
            get { return this._SelectedWebDav; }
            set { this.SetProperty(ref this._SelectedWebDav, value); }
        }
        /// <summary>
        /// データ共有（WebDAV接続）のアドレス
        /// </summary>
        public string WebDavAddress
        {
            get { return this._WebDavAddress; }
            set { this.SetProperty(ref this._WebDavAddress, value); }
        }
        /// <summary>
        /// データ共有（WebDAV接続）のポート
        /// </summary>
        public string WebDavPort
        {
            get
            {
                return this._WebDavPort;
            }
            set
            {
                // 数値チェック
                int num;
                // int.TryParse also accepts a leading sign and surrounding whitespace. So " 80"
                // passes and is stored with its spaces, while "-1" parses but then fails the range
                // check.
                if (int.TryParse(value, out num))
                {
                    // 範囲チェック
                    if (0 <= num && num <= 65535)
                    {
                        // Values from 0 to 65535 are stored. For example, "8080" is kept, but
                        // "70000" parses and is then ignored, leaving the previous port in place.
                        this.SetProperty(ref this._WebDavPort, value);
                    }
                }
                else
                {
                    // 空文字だったら反映する
                    if (String.IsNullOrEmpty(value))
                    {
                        // Non-numeric text such as "abc" is ignored, but null or "" is stored, so
                        // the field can be cleared.
                        this.SetProperty(ref this._WebDavPort, value);
                    }
                }
            }
        }
        /// <summary>
        /// データ共有（WebDAV接続）のパス
        /// </summary>
        public string WebDavPath
        {
            get { return this._WebDavPath; }
            set { this.SetProperty(ref this._WebDavPath, value); }
        }
        /// <summary>
        /// データ共有（WebDAV接続）のユーザー名
        /// </summary>
        public string WebDavUserName
        {
            get { return this._WebDavUserName; }
            set { this.SetProperty(ref this._WebDavUserName, value); }
        }
        /// <summary>
        /// データ共有（WebDAV接続）のパスワード
        /// </summary>
        public string WebDavPassword
        {
            get { return this._WebDavPassword; }
            set { this.SetProperty(ref this._WebDavPassword, value); }
        }
        /// <summary>
        /// 選択中のクラウドストレージサブスクリプション選択の起動可否
        /// </summary>
        public SettingAllowEnum SelectedCloud
        {
            get { return this._SelectedCloud; }
            set { this.SetProperty(ref this._SelectedCloud, value); }
        }

        /// <summary>
        /// 選択中のデータ共有の起動可否
        /// </summary>
        public SettingAllowEnum SelectedDataShare
        {
            get { return this._SelectedDataShare; }
            set { this.SetProperty(ref this._SelectedDataShare, value); }
        }
        /// <summary>
        /// 教材ボックスパス
        /// </summary>
        public string TeachingMaterialsBoxPath
        {
            get { return this._TeachingMaterialsBoxPath; }
            // This setter does no validation. The control's folder dialog checks a path before
            // assigning it; other callers can check afterwards with CheckTeachingMaterialsBoxPath
            // or CheckTeachingMaterialsBoxPathFormat.
            set { this.SetProperty(ref this._TeachingMaterialsBoxPath, value); }
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlAccessControlViewModel()
        {
        }

        /// <summary>
        /// 言語切替処理
        /// </summary>
        public void UpdateLanguageResource()
        {
        }

        /// <summary>
        /// オブジェクトのひな型を生成（ディープコピー）
        /// </summary>
        /// <returns>生成したオブジェクト</returns>
        internal SettingControlAccessControlViewModel Clone()
        {
            // Each value is copied through the public setters. All values are enums or immutable
            // strings, so the copy is independent of this instance. WebDavPort passes its filter
            // again because only that setter writes _WebDavPort, and it stores only values it
            // accepts.
            return new SettingControlAccessControlViewModel
            {
                SelectedBrowser = this.SelectedBrowser,
                BrowserHome = this.BrowserHome,
                BrowserFavorite1 = this.BrowserFavorite1,
                BrowserFavorite2 = this.BrowserFavorite2,
                BrowserFavorite3 = this.BrowserFavorite3,
                BrowserProxyAddress = this.BrowserProxyAddress,
                BrowserProxyPort = this.BrowserProxyPort,
                SelectedCamera = this.SelectedCamera,
                BurstShooting = this.BurstShooting,
                SelectedWebDav = this.SelectedWebDav,
                WebDavAddress = this.WebDavAddress,
                WebDavPort = this.WebDavPort,
                WebDavPath = this.WebDavPath,
                WebDavUserName = this.WebDavUserName,
                WebDavPassword = this.WebDavPassword,
                SelectedCloud = this.SelectedCloud,
                SelectedDataShare = this.SelectedDataShare,
                TeachingMaterialsBoxPath = this.TeachingMaterialsBoxPath,
            };
        }
        /// <summary>
        /// 教材ボックスパスチェック
        /// </summary>
        /// <returns>エラー情報</returns>
        public SettingErrorEnum CheckTeachingMaterialsBoxPath()
        {
            return CheckTeachingMaterialsBoxPath(TeachingMaterialsBoxPath);
        }
        /// <summary>
        /// 教材ボックスパスチェック
        /// </summary>
        /// <returns>エラー情報</returns>
        public SettingErrorEnum CheckTeachingMaterialsBoxPathFormat()
        {
            // This is the format-only variant: the same pattern test with checkAccess set to
            // false, so the file system is never touched.
            return CheckTeachingMaterialsBoxPath(TeachingMaterialsBoxPath, false);
        }
        /// <summary>
        /// 教材ボックスパスチェック
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="checkAccess">アクセス可能か?</param>
        /// <returns>エラー情報</returns>
        internal static SettingErrorEnum CheckTeachingMaterialsBoxPath(string path, bool checkAccess = true)
        {
            SettingErrorEnum result = SettingErrorEnum.E0000;
            if (string.IsNullOrWhiteSpace(path))
            {
                // A null, empty or whitespace-only path counts as no error, so a blank setting
                // passes both the format check and the access check.
                return result;
            }
            //M:¥00名前フォルダー
            // 構成としては、ルートの部分 単語（¥含む）単語(.＋複数の文字列)
            string uncPath = SettingUtility.ConvertToUNC(path);
            // Accepts text that starts with two backslashes, or a quoted form: a double quote, two
            // backslashes, then text ending with a space and a double quote. The first alternative
            // has no end anchor and its class can match nothing, so any string beginning with two
            // backslashes passes, such as "\\srv\share". "C:\data" fails unless ConvertToUNC
            // rewrote it.
            bool match = Regex.IsMatch(uncPath, @"^(\\\\[\w\\\.]*|""\\\\[\w\.].* "")");
            if (match)
            {
                if (checkAccess)
                {
                    //ディレクトリ取得
                    try
                    {
                        DirectoryInfo di = new DirectoryInfo(uncPath);
                        // GetAccessControl reads the folder's access control list. Whether it
                        // fails, and how, decides between the two error codes below.
                        di.GetAccessControl();
                    }
                    catch (UnauthorizedAccessException)
                    {
                        //アクセス権限がない
                        result = SettingErrorEnum.E0006;
                    }
                    catch (Exception)
                    {
                        // Any other exception, whether from the DirectoryInfo constructor or from
                        // reading the access list, is reported as E0005.
                        result = SettingErrorEnum.E0005;
                    }
                }
            }
            else
            {
                // A path that fails the pattern gets E0004, and no access check is attempted.
                result = SettingErrorEnum.E0004;
            }
            return result;
        }
    }
}
