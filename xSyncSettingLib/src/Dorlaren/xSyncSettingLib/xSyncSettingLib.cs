/*
 * Backing code for a settings screen. SettingUIStatus holds static state that the host sets before
 * the UI is built: the current language file, flags for which panels and controls are shown or
 * editable, default values, the license product, and four events the screens raise through its
 * internal On methods. SettingUtility.CheckError takes a preset's view models and checks the
 * changed history-save paths with IsContainsInvalidChar and CanAccess, showing dialogs when an
 * owner window is given. GetErrorMessage then turns the returned code into resource text.
 * IISHelper reads a site's state from the registry and starts or stops it through an external
 * executable, so REG_KEY_RELATIVE_PATH must be set before it is used.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncSettingLib.UI;

namespace Dorlaren.xSyncSettingLib
{
    /// <summary>
    /// 設定画面状態管理クラス
    /// </summary>
    public static class SettingUIStatus
    {
        /// <summary>
        /// Raised only through OnLicenseChaned; subscribers receive whatever sender and args the
        /// internal caller passes.
        /// </summary>
        public static event EventHandler LicenseChanged;
        internal static void OnLicenseChaned(object s, EventArgs e)
        {
            // The null check means raising the event with no subscribers does nothing instead of
            // throwing.
            if (LicenseChanged != null) LicenseChanged(s, e);
        }

        public static event EventHandler UpdateConfirm;
        internal static void OnUpdate(object s, EventArgs e)
        {
            if (UpdateConfirm != null) UpdateConfirm(s, e);
        }

        /// <summary>
        /// Carries a string payload to subscribers of ActivationCheck; ReceiveActivationCheck below
        /// carries a bool back the other way.
        /// </summary>
        public static event EventHandler<string> ActivationCheck;
        internal static void OnActivationCheck(object s, string e)
        {
            if (ActivationCheck != null) ActivationCheck(s, e);
        }

        /// <summary>
        /// Raised by OnReceiveActivationCheck with the bool it is given, passed to handlers
        /// unchanged.
        /// </summary>
        public static event EventHandler<bool> ReceiveActivationCheck;
        internal static void OnReceiveActivationCheck(object s, bool e)
        {
            if (ReceiveActivationCheck != null) ReceiveActivationCheck(s, e);
        }

        /// <summary>
        /// 現在適用している言語がJP設定か判定する
        /// </summary>
        /// <returns></returns>
        public static bool IsCurrentLanguageJP()
        {
            // Compares the whole CurrentLanguage string, ignoring case, so it matches only when
            // CurrentLanguage is exactly "ja-jp.xml" in any casing; a value with a directory in
            // front, or null, gives false.
            if (String.Compare(CurrentLanguage, DEFAULT_JP_FILENAME, true) == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 現在適用している言語がEN設定か判定する
        /// </summary>
        /// <returns></returns>
        public static bool IsCurrentLanguageEN()
        {
            // Same rule as IsCurrentLanguageJP, against "en-us.xml"; when CurrentLanguage is
            // neither name, both checks return false.
            if (String.Compare(CurrentLanguage, DEFAULT_EN_FILENAME, true) == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// プログラムデータフォルダパス
        /// </summary>
        public static string ProgramDataDirectory { get; set; }
        /// <summary>
        /// アプリケーションデータフォルダパス
        /// </summary>
        public static string ApplicationDataDirectory { get; set; }
        /// <summary>
        /// /現在の言語設定ファイルパス
        /// </summary>
        public static string CurrentLanguage { get; set; }
        /// <summary>
        /// 管理者設定を有効にするか
        /// </summary>
        public static bool UseAdminSetting { get; set; }
        /// <summary>
        /// プリセット設定を有効にするか
        /// </summary>
        public static bool UsePresetSetting { get; set; }

        /// <summary>
        /// ファイル・メニューアイコンを表示するか
        /// </summary>
        public static bool UseDetailFileMenuUI { get; set; }
        /// <summary>
        /// 閉じるボタン表示方法を操作可能にするか
        /// </summary>
        public static bool UseDetailCloseButtonUI { get; set; }
        /// <summary>
        /// 共通設定を操作可能にするか
        /// </summary>
        public static bool UseDetailControlPanel { get; set; }
        /// <summary>
        /// 画質設定を操作可能にするか
        /// </summary>
        public static bool UseDetailImageQualityPanel { get; set; }
        /// <summary>
        /// ニックネーム設定を操作可能にするか
        /// </summary>
        public static bool UseDetailNicknamePanel { get; set; }
        /// <summary>
        /// 作業内容データ・送受信履歴データ設定を操作可能にするか
        /// </summary>
        public static bool UseDetailDataSavePanel { get; set; }
        /// <summary>
        /// 起動設定を操作可能にするか
        /// </summary>
        public static bool UseDetailStartUpPanel { get; set; }
        /// <summary>
        /// フォルダ監視設定を操作可能にするか
        /// </summary>
        public static bool UseDetailDirectoryWatchPanel { get; set; }
        /// <summary>
        /// クライアント監視設定を操作可能にするか
        /// </summary>
        public static bool UseDetailClientPatrolPanel { get; set; }
        /// <summary>
        /// ネットワーク設定プロパティを操作可能にするか
        /// </summary>
        public static bool UseDetailNetworkPanel { get; set; }
        /// <summary>
        /// メンテナンス設定プロパティを操作可能にするか
        /// </summary>
        public static bool UseDetailMaintenancePanel { get; set; }
        /// <summary>
        /// ライセンス設定プロパティを操作可能にするか
        /// </summary>
        public static bool UseDetailLicensePanel { get; set; }
        /// <summary>
        /// ネットワーク>集中管理を表示するか。
        /// </summary>
        public static bool IsShowSettingNetworkConvened { get; set; }
        /// <summary>
        /// ネットワークの拠点管理 検索用ポート表示するか
        /// </summary>
        public static bool IsShowSettingNetworkDiscoverPort { get; set; }
        /// <summary>
        /// ネットワークの拠点管理 自動検索用ポート表示するか
        /// </summary>
        public static bool IsShowSettingNetworkAutoSearchPort { get; set; }
        /// <summary>
        /// 基本設定のコンテンツ表示比率表示するか
        /// </summary>
        public static bool IsShowSettingContentAspectRate { get; set; }
        /// <summary>
        /// メンテナンス設定のクライアント自動更新チェックボックス表示するか
        /// </summary>
        public static bool IsShowSettingClientUpdate { get; set; }
        /// <summary>
        /// メンテナンス設定のホスト側に更新を通知チェックボックス表示するか
        /// </summary>
        public static bool IsShowSettingHostUpdateNotify { get; set; }

        /// <summary>
        /// ディスプレイ名 既定値
        /// </summary>
        public static bool DefaultEnabledNotificationDisplayName { get; set; }
        /// <summary>
        /// リモートシャットダウン 既定値
        /// </summary>
        public static bool DefaultRemoteShutdown { get; set; }
        /// <summary>
        /// ファイル転送 既定値
        /// </summary>
        public static bool DefaultFileTransfer { get; set; }
        /// <summary>
        /// クライアントソフトダウンロード、リモート更新 既定値
        /// </summary>
        public static bool DefaultClientSoftDownload { get; set; }

        /// <summary>
        /// ライセンス区分
        /// </summary>
        public static dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl.ENM_Product LicenseProduct { get; set; }

        /// <summary>
        /// These are static readonly fields rather than const; the two language checks above
        /// compare against them by value.
        /// </summary>
        public static readonly String DEFAULT_JP_FILENAME = "ja-jp.xml";
        public static readonly String DEFAULT_EN_FILENAME = "en-us.xml";

    }
}

namespace Dorlaren.xSyncSettingLib.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read, and is then created once and reused.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() { }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation ties the manager to this assembly's embedded
                // "Dorlaren.xSyncSettingLib.Properties.Resources" resources the first time it is
                // needed.
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorlaren.xSyncSettingLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // Starts null; it holds a culture override for resource lookups and is replaced
                // only through the setter.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}

namespace Dorlaren.xSyncSettingLib.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that access to its settings members is
        /// serialized, and Default always returns that same wrapper.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}

namespace Dorlaren.xSyncSettingLib.Utility
{
    public class IISHelper
    {
        /// <summary>
        /// 有効にするか
        /// </summary>
        public static bool EnabledIIS { get; set; }
        /// <summary>
        /// レジストリキー相対パス
        /// </summary>
        public static string REG_KEY_RELATIVE_PATH { get; set; }
        /// <summary>
        /// サイト名
        /// </summary>
        public static string SITE_NAME { get; set; }

        /// <summary>
        /// インストールされているか
        /// </summary>
        public static bool IsInstalled
        {
            get
            {
                // When EnabledIIS is false this returns false before CheckStatus runs, so an unset
                // REG_KEY_RELATIVE_PATH throws only when the feature is enabled.
                if (!EnabledIIS)
                    return false;
                CheckStatus();
                string value;
                // The site counts as installed when the "Path" value can be read under HKLM and
                // REG_KEY_RELATIVE_PATH. A missing key or value ends up in the catch of
                // GetRegValue and gives false.
                return GetRegValue(REG_NAME_PATH, out value);
            }
        }
        /// <summary>
        /// 開始されているか
        /// </summary>
        public static bool IsStarted
        {
            get
            {
                if (!EnabledIIS)
                    return false;
                CheckStatus();
                int value = 0;
                // Started means the "Start" value parses as an int and is non-zero: "1" gives
                // true, while "0", a missing value or non-numeric text give false.
                return GetRegValue(REG_NAME_START, out value) && value != 0;
            }
        }
        /// <summary>
        /// IIS開始
        /// </summary>
        /// <returns></returns>
        public static int Start()
        {
            // Unlike IsInstalled and IsStarted, Start and Stop do not check EnabledIIS; they throw
            // only when REG_KEY_RELATIVE_PATH is empty.
            CheckStatus();
            // Runs IISControl.exe with "/e" followed by the site name and returns its exit code,
            // or -1 if the process could not be run.
            return Execute("/e " + SITE_NAME);
        }
        /// <summary>
        /// IIS停止
        /// </summary>
        /// <returns></returns>
        public static int Stop()
        {
            CheckStatus();
            // Same as Start with "/d"; the call blocks until the external process exits.
            return Execute("/d " + SITE_NAME);
        }
        /// <summary>
        /// 状況チェック
        /// </summary>
        private static void CheckStatus()
        {
            // This is the precondition shared by every IIS query and command here: a null or empty
            // relative key path throws InvalidOperationException instead of reading HKLM with no
            // key.
            if (string.IsNullOrEmpty(REG_KEY_RELATIVE_PATH))
            {
                throw new InvalidOperationException("REG_KEY_RELATIVE_PATH Invalid");
            }
        }
        /// <summary>
        /// レジストリの値を取得する
        /// </summary>
        /// <param name="regName">レジストリ名</param>
        /// <param name="result">結果</param>
        /// <returns>処理結果</returns>
        private static bool GetRegValue(string regName, out string result)
        {
            bool retCode = false;
            result = null;
            try
            {
                // OpenSubKey opens the key read-only. If the key is absent, reg is null and the
                // next line throws, which the catch turns into a false result.
                using (var reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_RELATIVE_PATH))
                {
                    // Any registry value type is reduced to its ToString text. A missing value
                    // makes GetValue return null, and the ToString call then throws into the
                    // catch.
                    result = reg.GetValue(regName).ToString();
                    retCode = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            return retCode;
        }
        /// <summary>
        /// レジストリの値を取得する
        /// </summary>
        /// <param name="regName">レジストリ名</param>
        /// <param name="result">結果</param>
        /// <returns>処理結果</returns>
        private static bool GetRegValue(string regName, out int result)
        {
            bool retCode = false;
            result = 0;
            try
            {
                using (var reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_RELATIVE_PATH))
                {
                    int val;
                    // A value that reads fine but is not integer text (for example "yes") leaves
                    // result at 0 and returns false without throwing.
                    if (int.TryParse(reg.GetValue(regName).ToString(), out val))
                    {
                        result = val;
                        retCode = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            return retCode;
        }
        /// <summary>
        /// プログラム実行
        /// </summary>
        /// <param name="args">引数</param>
        /// <returns>プロセス戻り値（起動できなかったときは -1）</returns>
        private static int Execute(string args)
        {
            // -1 is what callers get when the executable cannot be found or started, and it can
            // clash with a real exit code of -1.
            int ret = -1;
            try
            {
                using (var process = new System.Diagnostics.Process())
                {
                    // The path is resolved inside the try, so a failure to locate the entry
                    // assembly is also caught and yields -1.
                    process.StartInfo.FileName = GetExecuteFilePath();
                    process.StartInfo.WorkingDirectory = GetExecuteDir();
                    process.StartInfo.Arguments = args;
                    process.Start();
                    // WaitForExit has no timeout, so the calling thread waits for as long as
                    // IISControl.exe runs.
                    process.WaitForExit();
                    ret = process.ExitCode;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            return ret;
        }
        /// <summary>
        /// 実行ディレクトリを取得する
        /// </summary>
        /// <returns>実行ディレクトリ</returns>
        private static string GetExecuteDir()
        {
            // Uses the entry assembly's folder rather than this library's folder, so
            // IISControl.exe must sit next to the host executable.
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }
        /// <summary>
        /// 実行ファイルパスを取得する
        /// </summary>
        /// <returns>パス</returns>
        private static string GetExecuteFilePath()
        {
            return Path.Combine(GetExecuteDir(), EXE_FILE_NAME);
        }
        #region フィールド
        /// <summary>
        /// レジストリのパスの名前
        /// </summary>
        private const string REG_NAME_PATH = "Path";
        /// <summary>
        /// レジストリのポートの名前
        /// </summary>
        private const string REG_NAME_PORT = "Port";
        /// <summary>
        /// レジストリのサイト名の名前
        /// </summary>
        private const string REG_NAME_SITENAME = "SiteName";
        /// <summary>
        /// レジストリの起動状態の名前
        /// </summary>
        private const string REG_NAME_START = "Start";
        /// <summary>
        /// 実行ファイル名
        /// </summary>
        private const string EXE_FILE_NAME = "IISControl.exe";
        #endregion

    }

    /// <summary>
    /// ホストPC設定の管理者設定領域
    /// </summary>
    public static class SettingUtility
    {
        /// <summary>
        /// プリセットファイル拡張子
        /// </summary>
        public static readonly string PresetExt = ".xsmp";
        /// <summary>
        /// カスタムプリセットファイルパス
        /// </summary>
        public static string CustomPresetFilePath { get; set; }
        /// <summary>
        /// プリセットフォルダパス
        /// </summary>
        public static string PresetDirectoryPath { get; set; }
        /// <summary>
        /// 新しいプリセットファイルパスを作る
        /// </summary>
        /// <returns></returns>
        public static string CreateNewPresetFilePath()
        {
            // PresetDirectoryPath is used as-is; a null directory makes Path.Combine throw.
            string savedir = PresetDirectoryPath;
            string ext = PresetExt;
            // A second-resolution local timestamp forms the base name, so two presets made in the
            // same second collide and fall into the numbered loop below.
            string stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            string NewFileName = Path.Combine(savedir, stamp) + ext;

            // The file system is checked at call time only and nothing is created here, so a file
            // that appears between this check and the caller's write is not detected.
            if (File.Exists(NewFileName))
            {
                // Tries "<stamp>(1).xsmp", "<stamp>(2).xsmp" and so on up to (9999), taking the
                // first free name. If all of them exist, the unnumbered name that already exists
                // is returned.
                for (int i = 1; i < 10000; i++)
                {
                    string candidate = Path.Combine(savedir, stamp + "(" + i.ToString() + ")" + ext);
                    if (!File.Exists(candidate))
                    {
                        NewFileName = candidate;
                        break;
                    }
                }
            }
            return NewFileName;
        }
        /// <summary>
        /// パスワードタイプからintへ変換
        /// </summary>
        /// <param name="passType"></param>
        /// <returns></returns>
        public static int ConvPasswordKind(SettingPasswordEnum passType)
        {
            // Random maps to 1, while None and Fix both map to 0. An enum value not listed in the
            // switch also keeps 0.
            int pass = 0;
            switch (passType)
            {
                case SettingPasswordEnum.None:
                    pass = 0;
                    break;
                case SettingPasswordEnum.Random:
                    pass = 1;
                    break;
                case SettingPasswordEnum.Fix:
                    pass = 0;
                    break;
            }
            return pass;
        }

        /// <summary>
        /// 入力エラーチェック
        /// </summary>
        /// <returns></returns>
        public static SettingErrorEnum CheckError(PresetItemViewModel preset, Window DialogOwner = null)
        {
            //===============================================================
            // 設定画面で変更できる箇所をチェックする
            //===============================================================

            //===============================================================
            // 共通設定項目
            //===============================================================
            SettingControlStandardViewModel StandardVM = preset.SettingControlStandardViewModel;
            // A fixed password must be non-empty. E0001 returns at once, before any path is
            // checked or any dialog is shown.
            if (StandardVM.PasswordType == SettingPasswordEnum.Fix)
            {
                // パスワードが空はダメ
                if (string.IsNullOrEmpty(StandardVM.Password))
                {
                    return SettingErrorEnum.E0001;
                }
            }

            //===============================================================
            // 作業内容データ・送受信履歴データ設定項目
            //===============================================================
            SettingControlDataSaveViewModel DataSaveVM = preset.SettingControlDataSaveViewModel;
            SettingControlAccessControlViewModel AccessControlVM = preset.SettingControlAccessControlViewModel;
            // A path is re-checked only when it differs from its previous value, ignoring case, so
            // an unchanged path that has since become unwritable passes.
            if (string.Compare(DataSaveVM.PreviousSendDataHistorySavePath, DataSaveVM.SendDataHistorySavePath, true) != 0)
            {
                // Bad characters are always fatal: E0008 is returned whether or not an owner was
                // given, and the message is shown only when DialogOwner is set.
                if (IsContainsInvalidChar(DataSaveVM.SendDataHistorySavePath))
                {
                    var title = Application.Current.Resources["str_SettingDialog_DataSave_Save_Send_Title"] as string;
                    var msg = Application.Current.Resources["str_SettingDialog_DataSave_IncludeInvalidChar_Msg"] as string;
                    if (DialogOwner != null)
                    {
                        CustomCommonDialog.ShowDialog(DialogOwner, title, msg, CustomCommonDialog.DIALOG_BUTTON.Ok);
                    }
                    return SettingErrorEnum.E0008;
                }
                // CanAccess is reached only after the character check passes. For a failed access
                // check, what happens depends on the owner window.
                if (!CanAccess(DataSaveVM.SendDataHistorySavePath))
                {
                    var title = Application.Current.Resources["str_SettingDialog_DataSave_Save_Send_Title"] as string;
                    var msg = Application.Current.Resources["str_SettingDialog_DataSave_AccessError_Msg"] as string;
                    // With no owner window an access failure is ignored and validation continues.
                    // With an owner the user may press OK to accept the path anyway, and any other
                    // result gives E0007.
                    if (DialogOwner != null)
                    {
                        if (CustomCommonDialog.ShowDialog(DialogOwner, title, msg, CustomCommonDialog.DIALOG_BUTTON.OkCancel) != CustomCommonDialog.DIALOG_RESULT.OK)
                        {
                            return SettingErrorEnum.E0007;
                        }
                    }
                }
            }
            // The receive-history path goes through the same two-stage check as the send path,
            // with its own dialog title. The send path is checked first, so its error wins when
            // both are bad.
            if (string.Compare(DataSaveVM.PreviousReceiveDataHistorySavePath, DataSaveVM.ReceiveDataHistorySavePath, true) != 0)
            {
                if (IsContainsInvalidChar(DataSaveVM.ReceiveDataHistorySavePath))
                {
                    var title = Application.Current.Resources["str_SettingDialog_DataSave_Save_Receive_Title"] as string;
                    var msg = Application.Current.Resources["str_SettingDialog_DataSave_IncludeInvalidChar_Msg"] as string;
                    if (DialogOwner != null)
                    {
                        CustomCommonDialog.ShowDialog(DialogOwner, title, msg, CustomCommonDialog.DIALOG_BUTTON.Ok);
                    }
                    return SettingErrorEnum.E0008;
                }
                if (!CanAccess(DataSaveVM.ReceiveDataHistorySavePath))
                {
                    var title = Application.Current.Resources["str_SettingDialog_DataSave_Save_Receive_Title"] as string;
                    var msg = Application.Current.Resources["str_SettingDialog_DataSave_AccessError_Msg"] as string;
                    if (DialogOwner != null)
                    {
                        if (CustomCommonDialog.ShowDialog(DialogOwner, title, msg, CustomCommonDialog.DIALOG_BUTTON.OkCancel) != CustomCommonDialog.DIALOG_RESULT.OK)
                        {
                            return SettingErrorEnum.E0007;
                        }
                    }
                }
            }

            // Only E0004 from the teaching-materials path check is passed on; any other code it
            // returns falls through to E0000.
            SettingErrorEnum result = AccessControlVM.CheckTeachingMaterialsBoxPathFormat();
            if (result == SettingErrorEnum.E0004)
            {
                return result;
            }
            return SettingErrorEnum.E0000;
        }

        /// <summary>
        /// 書き込み権限があるかチェックする
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool CanAccess(string path)
        {
            // Both flags are gathered over every rule before deciding, so one matching Deny
            // overrides any number of Allows.
            bool hasAllow = false;
            bool hasDeny = false;
            // A folder that does not exist counts as not writable, which CheckError treats as an
            // access failure.
            if (!Directory.Exists(path))
            {
                return false;
            }
            var ds = Directory.GetAccessControl(path);
            if (ds != null)
            {
                // Inherited and explicit rules are both included and identities come back as SIDs.
                // Rules are not filtered by the current user, so a rule for any account affects
                // the result.
                var rules = ds.GetAccessRules(true, true, typeof(SecurityIdentifier));
                if (rules != null)
                {
                    foreach (FileSystemAccessRule r in rules)
                    {
                        // A rule counts only if it carries every bit of Write. Modify or
                        // FullControl include those bits and count, while a rule granting only
                        // WriteData does not.
                        if (((int)FileSystemRights.Write & (int)r.FileSystemRights) == (int)FileSystemRights.Write)
                        {
                            if (r.AccessControlType == AccessControlType.Allow)
                            {
                                hasAllow = true;
                            }
                            else if (r.AccessControlType == AccessControlType.Deny)
                            {
                                hasDeny = true;
                            }
                        }
                    }
                }
            }
            // Example: one Allow rule with Modify and no Deny rules with full Write bits gives
            // true; adding a Deny Write rule for any account gives false.
            return hasAllow && !hasDeny;
        }

        /// <summary>
        /// 入力値が不正な文字列を含むかチェックする
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsContainsInvalidChar(string path)
        {
            bool hasInvalid = false;
            // Both invalid-file-name and invalid-path characters are merged, so characters such as
            // '*', '?', '<' and '|' are caught in a full path.
            var list = Path.GetInvalidFileNameChars().ToList();//バックスラッシュを含むため、PathのInvalidCharsでは判定できない
            list.AddRange(Path.GetInvalidPathChars().ToList());
            // The separators ':', '/' and '\\' are taken out so that full paths are allowed.
            // "C:\data\logs" gives false while "C:\data\lo*gs" gives true.
            list.RemoveAll(c => c == ':');
            list.RemoveAll(c => c == '/');
            list.RemoveAll(c => c == '\\');
            // Stops at the first invalid character found. A null path throws here, but an empty
            // string gives false.
            foreach (var item in list)
            {
                if (path.Contains(item))
                {
                    hasInvalid = true;
                    break;
                }
            }
            return hasInvalid;
        }

        /// <summary>
        /// エラー文字取得
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static string GetErrorMessage(SettingErrorEnum error)
        {
            // E0000 means no error and maps to an empty string, with no resource lookup.
            if(SettingErrorEnum.E0000 == error)
                return String.Empty;

            switch(error)
            {
                case SettingErrorEnum.E0004:
                    return QualaTo.xSyncClassroom.Common.Utility.WPFHelper.FindStringResource("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotNetworkFolderError_Message");
                case SettingErrorEnum.E0005:
                    return QualaTo.xSyncClassroom.Common.Utility.WPFHelper.FindStringResource("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotFoundFolderError_Message");
                case SettingErrorEnum.E0006:
                    return QualaTo.xSyncClassroom.Common.Utility.WPFHelper.FindStringResource("str_SettingDialog_TeachingMaterialsBox_FolderPath_NotAccessNetworkFolderError_Message");
                default:
                    // Other codes build the key from the enum name: E0001 looks up
                    // "str_SettingDialog_ErrorMsg_E0001", and E0007 and E0008 follow the same
                    // pattern.
                    return QualaTo.xSyncClassroom.Common.Utility.WPFHelper.FindStringResource("str_SettingDialog_ErrorMsg_" + error);
            }
        }

        /// <summary>
        /// 特殊フォルダにマッチするパスをチェックする
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Enum.PathKind SelectMatchSpecialFolder(string path)
        {
            // Absolute is the fallback. Documents, Pictures and AppData are tested before
            // UserProfile because they lie under the profile folder, and a path under Documents
            // would otherwise be classed as UserProfile.
            Enum.PathKind pathKind = Enum.PathKind.Absolute;

            // For a path that is not rooted, GetPathRoot gives an empty string, so none of the
            // folder tests below can match and the result stays Absolute.
            if (!Path.IsPathRooted(path))
            {
                //ファイル名の場合はルートを取り出して調べる。
                path = Path.GetPathRoot(path);
            }

            //ユーザー名に依存しないよう、スペシャルフォルダに対して判定する。
            if (path.Contains(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
            {
                pathKind = Enum.PathKind.MyDocuments;
            }
            else if (path.Contains(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)))
            {
                pathKind = Enum.PathKind.MyPictures;
            }
            else if (path.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)))
            {
                pathKind = Enum.PathKind.AppData;
            }
            else if (path.Contains(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)))
            {
                pathKind = Enum.PathKind.UserProfile;
            }

            return pathKind;
        }

        /// <summary>
        /// 特殊フォルダからパス文字列の差分を取り出す
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetDifferenceFromSpecialFolder(Enum.PathKind kind, string path)
        {
            if (!Path.IsPathRooted(path))
            {
                //ファイル名の場合はルートを取り出して調べる。
                path = Path.GetPathRoot(path);
            }

            //ユーザー名に依存しないよう、スペシャルフォルダに対して判定する。
            string basePath = string.Empty;
            // Each kind selects the same special folder that SelectMatchSpecialFolder tested for
            // it, so the two methods can be used as a pair to store a path relative to its folder.
            switch (kind)
            {
                case Enum.PathKind.UserProfile:
                    basePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    break;
                case Enum.PathKind.MyDocuments:
                    basePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    break;
                case Enum.PathKind.MyPictures:
                    basePath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    break;
                case Enum.PathKind.AppData:
                    basePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    break;
                case Enum.PathKind.Absolute:
                    //この場合、差分はpath丸ごと
                    break;
            }

            // Replace removes every case-sensitive occurrence of the base. Example: base
            // "<profile>\Documents" and path "<profile>\Documents\Logs\a" give "\Logs\a". Absolute
            // leaves the base empty, so the whole path is returned.
            string spath = string.IsNullOrEmpty(basePath) ? path : path.Replace(basePath, "");
            // Only one leading backslash is removed, so "\Logs\a" becomes "Logs\a" and can be
            // joined back onto the base with Path.Combine.
            if (spath.StartsWith("\\"))
            {
                spath = spath.Remove(0, 1);
            }

            return spath;
        }

        #region ネットワークディスク取得
        /// <summary>
        /// Binds the Unicode export of WNetGetUniversalName from mpr.dll, which resolves a path on
        /// a mapped drive to its UNC form.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int WNetGetUniversalName(
        string lpLocalPath,
        [MarshalAs(UnmanagedType.U4)] int dwInfoLevel,
        IntPtr lpBuffer,
        [MarshalAs(UnmanagedType.U4)] ref int lpBufferSize);

        /// <summary>
        /// Matches the native struct that holds a single pointer to a wide string; the marshaler
        /// copies that string into a managed string when the struct is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct UNIVERSAL_NAME_INFO
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpUniversalName;
        }

        /// <summary>
        /// Info level 1 asks the API for the UNIVERSAL_NAME_INFO layout declared above.
        /// </summary>
        private const int UNIVERSAL_NAME_INFO_LEVEL = 0x00000001;

        /// <summary>
        /// Win32 result codes handled by ConvertToUNC; only NO_ERROR and ERROR_MORE_DATA change the
        /// result.
        /// </summary>
        private const int NO_ERROR = 0;
        private const int ERROR_NOT_SUPPORTED = 50;
        private const int ERROR_MORE_DATA = 234;
        private const int ERROR_BAD_DEVICE = 1200;
        private const int ERROR_CONNECTION_UNAVAIL = 1201;
        private const int ERROR_NO_NET_OR_BAD_PATH = 1203;
        private const int ERROR_EXTENDED_ERROR = 1208;
        private const int ERROR_NO_NETWORK = 1222;
        private const int ERROR_NOT_CONNECTED = 2250;


        /// <summary>
        /// Returns the UNC form of a path on a mapped network drive. In every other case, including
        /// local drives and network errors, it returns the input unchanged.
        /// </summary>
        public static string ConvertToUNC(string path)
        {
            string uncPath = path;

            try
            {
                // The first call uses a 1-byte buffer on purpose, so the API answers
                // ERROR_MORE_DATA and writes the required size into buffSize.
                int buffSize = 1;
                IntPtr pBuff = Marshal.AllocCoTaskMem(buffSize);
                int retVal = WNetGetUniversalName(path, UNIVERSAL_NAME_INFO_LEVEL, pBuff, ref buffSize);
                // This buffer is only used for the size probe and is freed before any result is
                // read.
                Marshal.FreeCoTaskMem(pBuff);

                switch (retVal)
                {
                    // The second call gets a buffer of the reported size, and the string pointer
                    // in the struct points into that same buffer.
                    case ERROR_MORE_DATA:
                        IntPtr pInfo = Marshal.AllocCoTaskMem(buffSize);
                        retVal = WNetGetUniversalName(path,
                                                      UNIVERSAL_NAME_INFO_LEVEL,
                                                      pInfo,
                                                      ref buffSize);

                        // The struct is marshaled before the buffer is freed, because the string
                        // it points to lives inside pInfo.
                        UNIVERSAL_NAME_INFO lpUniversalNameInfo = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(pInfo, typeof(UNIVERSAL_NAME_INFO));
                        Marshal.FreeCoTaskMem(pInfo);
                        if (retVal == NO_ERROR)
                            uncPath = lpUniversalNameInfo.lpUniversalName;

                        break;
                    // Not supported, and the network and connection errors below, all leave
                    // uncPath as the original path.
                    case ERROR_NOT_SUPPORTED:
                        break;
                    case ERROR_BAD_DEVICE:
                    case ERROR_CONNECTION_UNAVAIL:
                    case ERROR_EXTENDED_ERROR:
                    case ERROR_NO_NET_OR_BAD_PATH:
                    case ERROR_NO_NETWORK:
                    case ERROR_NOT_CONNECTED:
                        break;
                }

            }

            catch (Exception e)
            {
                // Any exception is rethrown to the caller; no path is returned in that case.
                throw e;
            }

            return uncPath;
        }
        #endregion

    }

    #region AdminManagerHelper
    public class AdminManagerHelper
    {
        /// <summary>
        ///   現在のプロセスの所有者が、ビルトインのAdministratorsグループに所属しているか調べます。</summary>
        /// <returns>
        ///   ビルトインのAdministratorsグループに所属している場合はtrue。所属していない場合はfalse。</returns>
        public static bool CheckAdministratorsMember()
        {
            //========================
            // 現在のユーザーをテスト |
            //========================
            var wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            // Under UAC a non-elevated process's token marks the Administrators group as
            // deny-only, so this returns true only when the process runs elevated or UAC does not
            // filter the token.
            return wp.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
    #endregion
}
namespace Dorlaren.xSyncSettingLib.UI
{
    #region 管理者設定タブ

    #region AdminControlViewModel
    /// <summary>
    /// Shared base for the admin-tab view models. Subclasses set DefaultButtonIsVisible through the
    /// protected setter, and views can only read it.
    /// </summary>
    public class AdminControlViewModel : Dorlaren.xSyncUILib.UI.ViewModelBase
    {
        /// <summary>
        /// ボタンを出力するか
        /// </summary>
        public Boolean DefaultButtonIsVisible { get; protected set; }
    }
    #endregion

    #region AdminDataSaveControl
    /// <summary>
    /// AdminDataSaveControl.xaml の相互作用ロジック
    /// </summary>
    public partial class AdminDataSaveControl : SettingControlBase
    {
        /// <summary>
        /// Stays null until SetViewModel is called, and the rollback handler depends on it.
        /// </summary>
        private AdminDataSaveViewModel ViewModel;
        public AdminDataSaveControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Must be called before the user can press rollback. It stores the model for the click
        /// handler and sets it as DataContext so the XAML bindings resolve against it.
        /// </summary>
        internal void SetViewModel(AdminDataSaveViewModel viewModel)
        {
            ViewModel = viewModel;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// 元に戻すボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRollback_Click( object sender,RoutedEventArgs e )
        {
            // Undoing edits is left entirely to the view model. If SetViewModel was never called,
            // this line throws NullReferenceException.
            ViewModel.RollBack();
        }

    }
    #endregion
    #endregion
}
