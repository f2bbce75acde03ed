/*
 * Builds the Japanese default language model that the settings, administrator, license and
 * questionnaire-edit screens read their texts from. GetDefualt creates one LanguageModel, stamps
 * it with FILE_VERSION and LANGUAGE_NAME, then fills one LanguageModelSet per screen group with
 * key/text pairs and appends each set to the model's Resources in the order written. Nothing is
 * cached, so each call returns a separate model, and editing one result leaves later results
 * unchanged. The class is partial, and only the constants, an empty constructor and this static
 * builder are declared here.
 */
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncManager.Settings
{
    partial class LanguageJP
    {
        /// <summary>
        /// 既定の言語ファイルのバージョン
        /// 文言を変えた時は上げること (Language.Update が保存済みのファイルを既定で置き換える)
        /// </summary>
        public const string FILE_VERSION = "1.0.0.1";

        /// <summary>
        /// 言語名 ({言語_大文字}-{国名_小文字})
        /// </summary>
        public const string LANGUAGE_NAME = "JA-jp";

        /// <summary>
        /// Empty instance constructor. GetDefualt is static and never creates or uses an instance,
        /// so building the default model needs no object of this class.
        /// </summary>
        public LanguageJP()
        {

        }

        /// <summary>
        /// 日本語の既定言語モデルを作成する
        /// 画面毎の LanguageModelSet に、画面が読む全ての str_ キーを持つ
        /// </summary>
        /// <returns>日本語の既定言語モデル</returns>
        public static LanguageModel GetDefualt()
        {
            // A fresh model on every call, so a caller may change the returned texts without
            // touching the defaults that any later call builds.
            LanguageModel model = new LanguageModel();
            // The version and language name come from the constants above, so a model built here
            // always carries the current FILE_VERSION and "JA-jp".
            model.FileVersion = FILE_VERSION;
            model.LanguageName = LANGUAGE_NAME;

            // One variable is reused for every group, but each group assigns a new
            // LanguageModelSet before adding items. Each group is added to the model only after
            // its last item, so every set in Resources holds just its own items.
            LanguageModelSet set;

            // 共通ダイアログ (CustomCommonDialog)
            set = new LanguageModelSet("CommonDialog");
            // The set name and the str_ keys are fixed strings. Changing a key here without
            // changing the screen that asks for it leaves that screen without this text.
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_OK", "OK"));
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_Cancel", "キャンセル"));
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_YES", "はい"));
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_NO", "いいえ"));
            // Appends the finished dialog set. Resources keeps the order of these Add calls,
            // starting with CommonDialog and ending with EnqueteEdit.
            model.Resources.Add(set);

            // 設定画面 (SettingPanel)
            set = new LanguageModelSet("SettingPanel");
            // The texts for the settings panel's title and its section headings. "タブレット学習" also
            // appears in GeneralSettingBasic under a different key, so each copy can be changed
            // without affecting the other.
            set.Resource.Add(new LanguageModelItem("str_Setting_Title", "設定"));
            set.Resource.Add(new LanguageModelItem("str_Setting_Common_Title", "共通設定"));
            set.Resource.Add(new LanguageModelItem("str_Setting_TabletLearning_Title", "タブレット学習"));
            set.Resource.Add(new LanguageModelItem("str_Setting_ExternalDevice_Title", "外部機器"));
            set.Resource.Add(new LanguageModelItem("str_Setting_AdminSetting", "管理者設定"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_Title", "ライセンス"));
            model.Resources.Add(set);

            // 設定画面 共通・プリセット (SettingMain)
            set = new LanguageModelSet("SettingMain");
            // SettingMain has its own OK and Cancel keys with the same texts as CommonDialog.
            // Editing one pair leaves the other pair unchanged.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Button_OK", "OK"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Button_Cancel", "キャンセル"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_Title", "エラー"));
            // The E-number in each error key is part of the key string. The texts say what input
            // was rejected, for example an empty password for E0001 and a password with too few
            // digits for E0002.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0001", "接続パスワードが入力されていません。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0002", "接続パスワードの桁数が不足しています。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0003", "表示サイズが入力されていません。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0007", "保存先フォルダーにアクセスできません。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0008", "保存先フォルダーのパスに使用できない文字が含まれています。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_Commit_Title", "設定の反映"));
            // This text is a yes/no question about applying changed settings to connected student
            // devices. The two texts after it report whether the change succeeded.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_ConfirmMsg", "接続中の生徒端末があります。変更した設定は接続中の端末にも反映されます。続行しますか？"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_ChangedMsg", "設定を変更しました。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_ChangErrorMsg", "設定を変更できませんでした。"));
            // Names of the built-in preset choices, followed by the menu texts for creating,
            // importing and exporting presets.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Default", "標準"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Custom", "カスタム"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_New", "新しいプリセット"));
            // The import and export menu texts end in "...", and the dialog title and file-filter
            // texts for those actions follow.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Import", "プリセットをインポート..."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Export", "プリセットをエクスポート..."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ImportDlg_Title", "プリセットのインポート"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ImportDlg_FilterPreset", "プリセットファイル"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExportDlg_Title", "プリセットのエクスポート"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExportDlg_FilterPreset", "プリセットファイル"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_PresetRemoveDlg_Title", "プリセットの削除"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_PresetRemoveDlg_Msg", "選択しているプリセットを削除しますか？"));
            // The error text shown when a new preset's name is empty, which closes the SettingMain
            // group.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_PresetAdd_name_empty_error_msg", "プリセット名を入力してください。"));
            model.Resources.Add(set);

            // 接続設定 (SettingControlStandard)
            set = new LanguageModelSet("SettingControlStandard");
            // The text holds a composite-format slot {0}, so the code that reads it must supply
            // one argument. With 6 it reads "6桁".
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Standard_Connection_Password_Random_Number", "{0}桁"));
            model.Resources.Add(set);

            // 巡回設定 (SettingControlPatrol)
            set = new LanguageModelSet("SettingControlPatrol");
            // Same one-slot pattern for seconds. With 30 it reads "30秒". The next two texts are
            // the two patrol-speed choices, as fast as possible or a set interval.
            set.Resource.Add(new LanguageModelItem("str_Setting_Patrol_Time", "{0}秒"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Startup_Startup_Patrol_BestEffort", "できるだけ速く"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Startup_Startup_Patrol_SpecifyTime", "間隔を指定"));
            model.Resources.Add(set);

            // 基本設定 (GeneralSettingControlBasic)
            set = new LanguageModelSet("GeneralSettingBasic");
            // Choice texts for the home-button position, the long-press action and the screen
            // shown after launch. Each group of options shares a key prefix and differs only in
            // the last part.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_BothSide", "両側"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_RightSide", "右側"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_LeftSide", "左側"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_LongPush_Setting_Camera", "カメラ"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_LongPush_Setting_TabletLerning", "タブレット学習"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_HomeScreen", "ホーム画面"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_Desktop", "デスクトップ"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_Whiteboard", "ホワイトボード"));
            // Three image-quality levels for PDF output. "標準" is also used for the default preset,
            // under a different key.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_Low", "低"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_Normal", "標準"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_High", "高"));
            // Texts for the whiteboard template choices.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Select", "選択"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Solid", "全面"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Fixed", "固定"));
            model.Resources.Add(set);

            // 表示設定 (GeneralSettingViewControl)
            set = new LanguageModelSet("GeneralSettingView");
            // This set holds only two texts for the toolbar's starting side, right and left. Their
            // keys use the GeneralSetting_Basic prefix even though the set is named
            // GeneralSettingView.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Toolbar_InitialPosition_Right", "右"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Toolbar_InitialPosition_Left", "左"));
            model.Resources.Add(set);

            // 履歴設定 (GeneralSettingHistoryControl, SettingControlDataSave)
            set = new LanguageModelSet("GeneralSettingHistory");
            // Retention-period choices, from "保存しない" (do not save) through one day up to two
            // years. Each length is written into the key's last part, for example OneWeek for
            // "1週間".
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_NoneSave", "保存しない"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneDay", "1日"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneWeek", "1週間"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneMonth", "1か月"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_ThreeMonth", "3か月"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_SixMonth", "6か月"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneYear", "1年"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_TwoYear", "2年"));
            // Choices for where history is saved: a folder the user picks, or one of four
            // profile-based locations.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_Absolute", "フォルダーを指定"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_UserProfile", "ユーザープロファイル"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_MyDocument", "ドキュメント"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_MyPictures", "ピクチャ"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_AppData", "アプリケーションデータ"));
            model.Resources.Add(set);

            // データ保存設定 (SettingControlDataSave)
            set = new LanguageModelSet("SettingControlDataSave");
            // Titles for the send and receive save-folder pickers. The two messages after them
            // cover a path with invalid characters and a folder that cannot be reached.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_Save_Send_Title", "送信データの保存先"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_Save_Receive_Title", "受信データの保存先"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_IncludeInvalidChar_Msg", "フォルダーのパスに使用できない文字が含まれています。"));
            // Unlike the plain error text before it, this text is a question asking whether to
            // keep the folder that cannot be reached.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_AccessError_Msg", "フォルダーにアクセスできません。このまま設定しますか？"));
            model.Resources.Add(set);

            // 教材ボックス設定 (SettingControlAccessControl)
            set = new LanguageModelSet("SettingControlAccessControl");
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_Title", "教材ボックスのフォルダー"));
            // The backslashes are C# escapes, so the text the user sees is "（\\サーバー\フォルダー）". Each
            // "\\\\" becomes two backslashes and each "\\" becomes one, which shows the UNC path
            // form.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotNetworkFolderError_Message", "ネットワークフォルダー（\\\\サーバー\\フォルダー）を指定してください。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotFoundFolderError_Message", "フォルダーが見つかりません。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotAccessNetworkFolderError_Message", "ネットワークフォルダーへのアクセス権限がありません。"));
            model.Resources.Add(set);

            // 監視フォルダー設定 (SettingControlDirectoryWatch, CommonSettingMonitoringFolder, DirectoryWatchNameDialog)
            set = new LanguageModelSet("DirectoryWatch");
            // Texts for picking, adding and renaming watched folders. The last text is the error
            // for an empty name.
            set.Resource.Add(new LanguageModelItem("str_SelectDialog_FolderWatch_Title", "監視するフォルダーを選択"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_AddError", "このフォルダーは監視フォルダーに追加できません。"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_NewTitle", "監視フォルダーの追加"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_RenameTitle", "監視フォルダー名の変更"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_NameEmptyError", "名前を入力してください。"));
            model.Resources.Add(set);

            // 外部機器設定 (WiviaDeviceItem, WiviaTerminalAddDialog)
            set = new LanguageModelSet("ExternalDevice");
            // "パスワード：" ends in a full-width colon, so the label reads as a prefix for the value
            // placed after it. "なし" is the text for no password.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExternalDeviceSetting_Wivia_Password", "パスワード："));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExternalDeviceSetting_Wivia_Password_None", "なし"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_IPAddress_Invalid_Error", "IPアドレスが正しくありません。"));
            // The IP-address empty error has DirectoryWatch in its key but belongs to the
            // ExternalDevice set, beside the invalid-address text.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_IPAddressEmptyError", "IPアドレスを入力してください。"));
            model.Resources.Add(set);

            // 管理者パスワード (AdminPasswordDialog)
            set = new LanguageModelSet("AdminPasswordDialog");
            // The only text in the administrator-password set: the message for a wrong password.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_AdminSettingDialog_PasswordError_Msg", "パスワードが正しくありません。"));
            model.Resources.Add(set);

            // 管理者設定 データ保存 (SettingAdminSettingPanel, AdminDataSaveControl)
            set = new LanguageModelSet("AdminDataSave");
            // Title and save-confirmation texts for the administrator dialog, followed by the
            // folder-name layout texts.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Common_Title", "管理者設定"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Done", "設定を保存しました。"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Title", "フォルダー名の構成"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_WatchOut", "フォルダー名の項目をすべて選択してください。"));
            // The caution and the "変更しますか？" question are two separate texts. The one after them
            // reports that the rename failed and the previous layout was restored.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Caution", "構成を変更すると、保存済みデータのフォルダー名も変更されます。"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_AskChange", "変更しますか？"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_CannotRename", "フォルダー名を変更できませんでした。変更前の構成に戻しました。"));
            // Item names that can make up a saved data folder's name: class, subject (each with a
            // shared variant) and date.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Class", "クラス"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_CommonClass", "クラス（共通）"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Subject", "教科"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_CommonSubject", "教科（共通）"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Date", "日付"));
            model.Resources.Add(set);

            // アップデート (AdminUpdateControl, AdminInstallDialog)
            set = new LanguageModelSet("AdminUpdate");
            // Progress and result texts for checking for updates, downloading and installing.
            // "バージョン：" ends in a full-width colon for a version string placed after it.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_Confirm_Msg", "アップデートを確認しています..."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_Confirm_Comp", "新しいバージョンがあります。"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_Confirm_Version", "バージョン："));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_LatestVersion_Msg", "最新のバージョンです。"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_ServerAccessFailed_Msg", "アップデートサーバーに接続できませんでした。"));
            set.Resource.Add(new LanguageModelItem("str_UpdateDialog_Download", "ダウンロードしています..."));
            set.Resource.Add(new LanguageModelItem("str_UpdateDialog_Install", "インストールしています..."));
            set.Resource.Add(new LanguageModelItem("str_UpdateDialog_DownloadFailed", "ダウンロードに失敗しました。"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Button_Confirm", "アップデートを確認"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Button_Install", "インストール"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_ShowDetail", "リリースノート"));
            model.Resources.Add(set);

            // ライセンス (AdminLicenseDialog, AdminLicenseControl, AdminMain, SettingMain, SettingLicensePanel)
            set = new LanguageModelSet("License");
            // Display names for the four license editions.
            set.Resource.Add(new LanguageModelItem("str_License_Edition_Standard", "スタンダード"));
            set.Resource.Add(new LanguageModelItem("str_License_Edition_Pro", "プロ"));
            set.Resource.Add(new LanguageModelItem("str_License_Edition_ProOffice", "プロ オフィス"));
            set.Resource.Add(new LanguageModelItem("str_License_Edition_Professional", "プロフェッショナル"));
            // Another one-slot composite format. The argument is followed by "（期限切れ）" in
            // full-width parentheses. "無期限" is the text for a license with no end.
            set.Resource.Add(new LanguageModelItem("str_License_Limit_Over", "{0}（期限切れ）"));
            set.Resource.Add(new LanguageModelItem("str_License_Unlimited_Use", "無期限"));
            // Two success texts: OK1 says pressing OK registers the key, and OK2 says pressing OK
            // changes the license.
            set.Resource.Add(new LanguageModelItem("str_License_OK1", "ライセンスキーは有効です。OKを押すと登録します。"));
            set.Resource.Add(new LanguageModelItem("str_License_OK2", "ライセンスキーは有効です。OKを押すとライセンスを変更します。"));
            // License error texts, keyed by the codes E00001 and E00006. They are followed by the
            // texts for entering a key, activating, logging out and adding or changing a license.
            set.Resource.Add(new LanguageModelItem("str_License_Error_E00001", "ライセンスキーが正しくありません。"));
            set.Resource.Add(new LanguageModelItem("str_License_Error_E00006", "この製品のライセンスキーではありません。"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_License_InputProduct", "ライセンスキーを入力"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_Activate", "アクティベート"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_Logout", "ログアウト"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_AddEdit", "ライセンスの追加・変更"));
            model.Resources.Add(set);

            // アンケート編集 (EnqueteEditDialog, Manager)
            set = new LanguageModelSet("EnqueteEdit");
            // Labels and buttons for the questionnaire-edit dialog: title, question, choices,
            // adding or removing a choice, and capturing part of the screen as an image.
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Title", "アンケートの編集"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Title", "タイトル"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Question", "質問"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Choices", "選択肢"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Button_AddChoice", "選択肢を追加"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Button_RemoveChoice", "削除"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Image", "画面イメージ"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Button_ScreenImage", "画面の範囲を取り込む"));
            // Guide text telling the user to drag over the part of the screen to use. The last two
            // texts are the error title and the empty-title error.
            set.Resource.Add(new LanguageModelItem("str_Enquete_Clip_Guide", "使用する画面の範囲をドラッグして選択してください。"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_ErrorMsg_Title", "エラー"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_ErrorMsg_TitleEmpty", "タイトルを入力してください。"));
            model.Resources.Add(set);

            // Returns the filled model. The caller gets the only reference to it, since the method
            // keeps nothing.
            return model;
        }

    }
}
