/*
 * Builds the built-in English text table that the settings, administrator, license, update and
 * questionnaire-edit screens look up by key. GetDefualt creates a fresh LanguageModel, stamps it
 * with the FILE_VERSION and LANGUAGE_NAME constants, then fills one LanguageModelSet per screen
 * group with key and English-text pairs. It appends seventeen sets to model.Resources, in the
 * order the blocks appear. No state is shared between calls, and nothing has to be called first
 * because the method is static and needs no instance.
 */
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncManager.Settings
{
    internal partial class LanguageEN
    {
        /// <summary>
        /// 既定の言語ファイルのバージョン
        /// 文言を変えた時は上げること (Language.Update が保存済みのファイルを既定で置き換える)
        /// </summary>
        public const string FILE_VERSION = "1.0.0.1";

        /// <summary>
        /// 言語名 ({言語_大文字}-{国名_小文字})
        /// </summary>
        public const string LANGUAGE_NAME = "EN-us";

        /// <summary>
        /// The constructor does nothing, and GetDefualt is static, so callers can get the default
        /// model without creating a LanguageEN.
        /// </summary>
        public LanguageEN()
        {
        }

        /// <summary>
        /// 英語の既定言語モデルを作成する
        /// 画面毎の LanguageModelSet に、画面が読む全ての str_ キーを持つ
        /// </summary>
        /// <returns>英語の既定言語モデル</returns>
        public static LanguageModel GetDefualt()
        {
            // A new model is built on every call, so one caller editing the returned object does
            // not change what the next call returns.
            LanguageModel model = new LanguageModel();
            // The version string comes from FILE_VERSION, so a change to that constant reaches
            // every model this method returns without further edits here.
            model.FileVersion = FILE_VERSION;
            // LANGUAGE_NAME follows the language-upper, country-lower pattern, which here gives
            // "EN-us".
            model.LanguageName = LANGUAGE_NAME;

            // One variable is reused for every block, so each block must assign a new
            // LanguageModelSet before adding items; otherwise the items would land in the set that
            // was just appended.
            LanguageModelSet set;

            // 共通ダイアログ (CustomCommonDialog)
            set = new LanguageModelSet("CommonDialog");
            // Items are keyed by their first argument, and the English text is the second; a
            // translation keeps the key and replaces only the text.
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_OK", "OK"));
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_Cancel", "Cancel"));
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_YES", "Yes"));
            set.Resource.Add(new LanguageModelItem("str_CommonDialog_Button_NO", "No"));
            // The set is appended to model.Resources once its items are in, so the order of sets
            // in the model follows the order of blocks in this method.
            model.Resources.Add(set);

            // 設定画面 (SettingPanel)
            set = new LanguageModelSet("SettingPanel");
            // These keys use the str_Setting_ prefix rather than str_SettingDialog_, so a lookup
            // has to match the key exactly as written here.
            set.Resource.Add(new LanguageModelItem("str_Setting_Title", "Settings"));
            set.Resource.Add(new LanguageModelItem("str_Setting_Common_Title", "Common Settings"));
            set.Resource.Add(new LanguageModelItem("str_Setting_TabletLearning_Title", "Tablet Learning"));
            set.Resource.Add(new LanguageModelItem("str_Setting_ExternalDevice_Title", "External Devices"));
            set.Resource.Add(new LanguageModelItem("str_Setting_AdminSetting", "Administrator Settings"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_Title", "License"));
            model.Resources.Add(set);

            // 設定画面 共通・プリセット (SettingMain)
            set = new LanguageModelSet("SettingMain");
            // OK and Cancel appear again under str_SettingDialog_ keys, separate from the
            // CommonDialog keys, so changing the text of one pair leaves the other pair unchanged.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Button_OK", "OK"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Button_Cancel", "Cancel"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_Title", "Error"));
            // The error keys end in the codes E0001, E0002, E0003, E0007 and E0008; a new error
            // message needs its own key added in this set.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0001", "The connection password has not been entered."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0002", "The connection password does not have enough digits."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0003", "The display size has not been entered."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0007", "The save folder cannot be accessed."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ErrorMsg_E0008", "The save folder path contains characters that cannot be used."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_Commit_Title", "Apply Settings"));
            // This confirmation text ends in a question, which suits a yes/no prompt before
            // settings reach connected student devices.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_ConfirmMsg", "Student devices are connected. The changed settings will also be applied to them. Do you want to continue?"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_ChangedMsg", "The settings have been changed."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Common_ChangErrorMsg", "The settings could not be changed."));
            // The preset labels Default, Custom and New preset are plain words, with no format
            // slots.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Default", "Default"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Custom", "Custom"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_New", "New preset"));
            // The trailing "..." on the import and export entries marks items that open a further
            // file dialog, and the matching title and filter keys follow below.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Import", "Import preset..."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Preset_Export", "Export preset..."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ImportDlg_Title", "Import Preset"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ImportDlg_FilterPreset", "Preset file"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExportDlg_Title", "Export Preset"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExportDlg_FilterPreset", "Preset file"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_PresetRemoveDlg_Title", "Delete Preset"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_PresetRemoveDlg_Msg", "Do you want to delete the selected preset?"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_PresetAdd_name_empty_error_msg", "Enter a preset name."));
            model.Resources.Add(set);

            // 接続設定 (SettingControlStandard)
            set = new LanguageModelSet("SettingControlStandard");
            // The text holds a {0} slot for the digit count; formatted with string.Format and a
            // value of 6, it reads "6 digits", so a replacement text must keep {0}.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Standard_Connection_Password_Random_Number", "{0} digits"));
            model.Resources.Add(set);

            // 巡回設定 (SettingControlPatrol)
            set = new LanguageModelSet("SettingControlPatrol");
            // The {0} slot takes the patrol time in seconds; formatted with 30, the text reads "30
            // sec.".
            set.Resource.Add(new LanguageModelItem("str_Setting_Patrol_Time", "{0} sec."));
            // The best-effort and specify-time texts label the two patrol interval modes, and the
            // time text above fits the second mode.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Startup_Startup_Patrol_BestEffort", "As fast as possible"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_Startup_Startup_Patrol_SpecifyTime", "Specify the interval"));
            model.Resources.Add(set);

            // 基本設定 (GeneralSettingControlBasic)
            set = new LanguageModelSet("GeneralSettingBasic");
            // The home-button keys come in groups: location (both, right, left), long-press action
            // (camera, tablet learning) and the screen shown after launch.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_BothSide", "Both sides"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_RightSide", "Right side"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_Location_Setting_LeftSide", "Left side"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_LongPush_Setting_Camera", "Camera"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_HomeButton_LongPush_Setting_TabletLerning", "Tablet learning"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_HomeScreen", "Home screen"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_Desktop", "Desktop"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Launch_AterLaunchScreenSetting_Whiteboard", "Whiteboard"));
            // PDF image quality labels run from Low through Normal to High.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_Low", "Low"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_Normal", "Normal"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_PDF_ImageQuality_High", "High"));
            // The whiteboard template labels Select, Whole screen and Fixed belong to the same
            // Basic group of keys.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Select", "Select"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Solid", "Whole screen"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Whiteboard_Templete_Fixed", "Fixed"));
            model.Resources.Add(set);

            // 表示設定 (GeneralSettingViewControl)
            set = new LanguageModelSet("GeneralSettingView");
            // These keys carry a Basic_Toolbar prefix but are placed in the GeneralSettingView
            // set; in this method, the set an item is added to decides its group, not its key
            // prefix.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Toolbar_InitialPosition_Right", "Right"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_Toolbar_InitialPosition_Left", "Left"));
            model.Resources.Add(set);

            // 履歴設定 (GeneralSettingHistoryControl, SettingControlDataSave)
            set = new LanguageModelSet("GeneralSettingHistory");
            // The save-period labels run from not saving at all, through one day, up to two years,
            // in increasing order.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_NoneSave", "Do not save"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneDay", "1 day"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneWeek", "1 week"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneMonth", "1 month"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_ThreeMonth", "3 months"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_SixMonth", "6 months"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneYear", "1 year"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_TwoYear", "2 years"));
            // The PathKind labels name where the history folder is based: a chosen folder, or one
            // of the user profile, Documents, Pictures or application data folders.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_Absolute", "Specified folder"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_UserProfile", "User profile"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_MyDocument", "Documents"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_MyPictures", "Pictures"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_GeneralSetting_Basic_History_PathKind_AppData", "Application data"));
            model.Resources.Add(set);

            // データ保存設定 (SettingControlDataSave)
            set = new LanguageModelSet("SettingControlDataSave");
            // Sent and received data each get their own save-folder title, so the two pickers can
            // be told apart.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_Save_Send_Title", "Save Folder for Sent Data"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_Save_Receive_Title", "Save Folder for Received Data"));
            // The invalid-character and access-error texts here are separate from the similar
            // SettingMain error messages E0007 and E0008, so each can be worded for its own
            // screen.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_IncludeInvalidChar_Msg", "The folder path contains characters that cannot be used."));
            // This message asks whether to keep a folder that cannot be reached, so it suits a
            // yes/no prompt rather than a plain error.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DataSave_AccessError_Msg", "The folder cannot be accessed. Do you want to set it anyway?"));
            model.Resources.Add(set);

            // 教材ボックス設定 (SettingControlAccessControl)
            set = new LanguageModelSet("SettingControlAccessControl");
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_Title", "Teaching Materials Box Folder"));
            // In C# source each "\\\\" is two escaped backslashes, so at run time the hint reads
            // \\server\folder.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotNetworkFolderError_Message", "Specify a network folder (\\\\server\\folder)."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotFoundFolderError_Message", "The folder was not found."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotAccessNetworkFolderError_Message", "You do not have permission to access the network folder."));
            model.Resources.Add(set);

            // 監視フォルダー設定 (SettingControlDirectoryWatch, CommonSettingMonitoringFolder, DirectoryWatchNameDialog)
            set = new LanguageModelSet("DirectoryWatch");
            // The monitored-folder group holds the folder picker title, the add error, the titles
            // for new and rename, and the empty-name error.
            set.Resource.Add(new LanguageModelItem("str_SelectDialog_FolderWatch_Title", "Select a folder to monitor"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_AddError", "This folder cannot be added as a monitored folder."));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_NewTitle", "Add Monitored Folder"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_RenameTitle", "Rename Monitored Folder"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_NameEmptyError", "Enter a name."));
            model.Resources.Add(set);

            // 外部機器設定 (WiviaDeviceItem, WiviaTerminalAddDialog)
            set = new LanguageModelSet("ExternalDevice");
            // The label ends in a colon and a space, so a password placed after it reads as
            // "Password: " followed by the value.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExternalDeviceSetting_Wivia_Password", "Password: "));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_ExternalDeviceSetting_Wivia_Password_None", "None"));
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_IPAddress_Invalid_Error", "The IP address is not valid."));
            // This key carries a DirectoryWatch prefix but belongs to the ExternalDevice set, next
            // to the IP address validity error.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_DirectoryWatch_IPAddressEmptyError", "Enter an IP address."));
            model.Resources.Add(set);

            // 管理者パスワード (AdminPasswordDialog)
            set = new LanguageModelSet("AdminPasswordDialog");
            // The administrator password dialog has only one entry, the wrong-password message.
            set.Resource.Add(new LanguageModelItem("str_SettingDialog_AdminSettingDialog_PasswordError_Msg", "The password is incorrect."));
            model.Resources.Add(set);

            // 管理者設定 データ保存 (SettingAdminSettingPanel, AdminDataSaveControl)
            set = new LanguageModelSet("AdminDataSave");
            // This title repeats the text of str_Setting_AdminSetting under a different key, so
            // the two can be changed independently.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Common_Title", "Administrator Settings"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Done", "The settings have been saved."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Title", "Folder Name Order"));
            // These four texts describe the folder-name order change: select every item, the
            // warning that existing folders get renamed, the question, and the message when
            // renaming fails and the old order is restored.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_WatchOut", "Select all items of the folder name."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Caution", "Changing the order also renames the folders of the data already saved."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_AskChange", "Do you want to change it?"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_CannotRename", "The folders could not be renamed. The previous order has been restored."));
            // The order items are class, subject and date, with shared variants of class and
            // subject.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Class", "Class"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_CommonClass", "Class (shared)"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Subject", "Subject"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_CommonSubject", "Subject (shared)"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_DataSave_DirectoryOrder_Date", "Date"));
            model.Resources.Add(set);

            // アップデート (AdminUpdateControl, AdminInstallDialog)
            set = new LanguageModelSet("AdminUpdate");
            // The update texts follow the check in sequence: checking, new version found, version
            // label, already latest, server failure, then download and install progress.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_Confirm_Msg", "Checking for updates..."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_Confirm_Comp", "A new version is available."));
            // Like the password label, "Version: " ends in a space so a version string can follow
            // it directly.
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_Confirm_Version", "Version: "));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_LatestVersion_Msg", "The latest version is installed."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Update_ServerAccessFailed_Msg", "Could not connect to the update server."));
            set.Resource.Add(new LanguageModelItem("str_UpdateDialog_Download", "Downloading..."));
            set.Resource.Add(new LanguageModelItem("str_UpdateDialog_Install", "Installing..."));
            set.Resource.Add(new LanguageModelItem("str_UpdateDialog_DownloadFailed", "The download failed."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Button_Confirm", "Check for updates"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_Button_Install", "Install"));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_Update_ShowDetail", "Release notes"));
            model.Resources.Add(set);

            // ライセンス (AdminLicenseDialog, AdminLicenseControl, AdminMain, SettingMain, SettingLicensePanel)
            set = new LanguageModelSet("License");
            // The four edition names are separate keys, so a translation can rename one edition
            // without affecting the others.
            set.Resource.Add(new LanguageModelItem("str_License_Edition_Standard", "Standard"));
            set.Resource.Add(new LanguageModelItem("str_License_Edition_Pro", "Pro"));
            set.Resource.Add(new LanguageModelItem("str_License_Edition_ProOffice", "Pro Office"));
            set.Resource.Add(new LanguageModelItem("str_License_Edition_Professional", "Professional"));
            // The {0} slot takes the license's limit text; formatted with a value X, it reads "X
            // (expired)".
            set.Resource.Add(new LanguageModelItem("str_License_Limit_Over", "{0} (expired)"));
            set.Resource.Add(new LanguageModelItem("str_License_Unlimited_Use", "Unlimited"));
            // OK1 and OK2 differ only in whether the key is being registered for the first time or
            // replacing a license.
            set.Resource.Add(new LanguageModelItem("str_License_OK1", "The license key is valid. Press OK to register it."));
            set.Resource.Add(new LanguageModelItem("str_License_OK2", "The license key is valid. Press OK to change the license."));
            // The license error keys use five-digit codes E00001 and E00006, a separate numbering
            // from the four-digit SettingMain codes.
            set.Resource.Add(new LanguageModelItem("str_License_Error_E00001", "The license key is not valid."));
            set.Resource.Add(new LanguageModelItem("str_License_Error_E00006", "This license key is not for this product."));
            set.Resource.Add(new LanguageModelItem("str_AdminDialog_License_InputProduct", "Enter a license key"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_Activate", "Activate"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_Logout", "Log out"));
            set.Resource.Add(new LanguageModelItem("str_Setting_License_AddEdit", "Add or change a license"));
            model.Resources.Add(set);

            // アンケート編集 (EnqueteEditDialog, Manager)
            set = new LanguageModelSet("EnqueteEdit");
            // The questionnaire editor texts cover the window title, the field labels, the buttons
            // to add and remove choices, and screen-area capture.
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Title", "Edit Questionnaire"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Title", "Title"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Question", "Question"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Choices", "Choices"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Button_AddChoice", "Add Choice"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Button_RemoveChoice", "Remove"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Label_Image", "Screen image"));
            set.Resource.Add(new LanguageModelItem("str_Enquete_Edit_Button_ScreenImage", "Capture Screen Area"));
            // This guide text tells the user to drag out a screen area, and it goes with the
            // capture button above.
            set.Resource.Add(new LanguageModelItem("str_Enquete_Clip_Guide", "Drag to select the area of the screen to use."));
            set.Resource.Add(new LanguageModelItem("str_Enquete_ErrorMsg_Title", "Error"));
            // The empty-title error has its own title key under str_Enquete_, separate from the
            // SettingMain error title.
            set.Resource.Add(new LanguageModelItem("str_Enquete_ErrorMsg_TitleEmpty", "Enter a title."));
            model.Resources.Add(set);

            // The returned model holds every set built above, in block order, and each call
            // returns a new one.
            return model;
        }

    }
}
