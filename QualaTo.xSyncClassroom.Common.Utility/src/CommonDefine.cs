/*
 * Builds the application's folder and file paths by joining fixed relative names onto three roots:
 * the all-users program data folder, the per-user roaming application data folder and the user's
 * Documents folder. SettingRelativeFolderPath is appended to both data roots, and
 * DocumentRelativeFolderPath is appended to Documents. Every path property is recomputed on each
 * read, so it reflects the current values of the three settable properties. Those values must be
 * assigned before any path is read, because Path.Combine throws ArgumentNullException when a
 * segment is null.
 */
using System;
using System.IO;
using System.Reflection;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// システムコモン定義
    /// </summary>
    public static class CommonDefine
    {
        // 言語用ファイル操作のディレクトリ名
        public const string LanguageDirName = @"Languages\";

        // CacheData用
        public const string DataCacheDirName = @"Data Cache";
        // CacheData/ByternFile用
        public const string PatrolDirName = @"Patrol\";
        //　アンケート用ファイルパス
        public const string EnqueteRegistDirName = @"TabletLearnig\Enquete\Regist\";        // 登録・Load用ファイルパス
        public const string EnqueteSaveDirName = @"TabletLearnig\Enquete\Save\";     // Save用ファイルパス


        /// <summary>
        /// Bare file name with no folder. The two constants below place the same file name under a
        /// subfolder.
        /// </summary>
        public const string ProfileSettingName = @"ProfileSetting.xml";

        /// <summary>
        /// Resolved under two roots: per-user application data by FixedTabletProfileSettingPath and
        /// all-users program data by FixedTabletProfileCommonSettingPath.
        /// </summary>
        public const string FixedProfileSettingName = @"Settings\ProfileSetting.xml";

        /// <summary>
        /// This relative path starts with the same "Data Cache" folder as CacheDataFolderPath, so
        /// the send copy of the profile sits inside the per-user cache folder.
        /// </summary>
        public const string SendProfileSettingName = @"Data Cache\SendProfile\ProfileSetting.xml";

        /// <summary>
        /// One subfolder name serves both the per-user and the all-users data roots, so this
        /// application's data sits under the same relative name in both places.
        /// </summary>
        public static string SettingRelativeFolderPath { get; set; }
        public static string DocumentRelativeFolderPath { get; set; }
        /// <summary>
        /// Read only by CollectFolderPath, where it is appended under the Documents root.
        /// </summary>
        public static string DefaultCollectDirName { get; set; }

        /// <summary>
        /// 言語ファイル格納先のディレクトリパス
        /// </summary>
        public static string LanguageFolderPath
        {
            get
            {
                // LanguageDirName ends with a backslash, so the result also ends with a separator,
                // for example <ProgramData>\App\Languages\.
                return Path.Combine(GetProgramDataDirectory(), LanguageDirName);
            }
        }

        /// <summary>
        /// CacheDataフォルダーのパスを返す
        /// </summary>
        public static string CacheDataFolderPath
        {
            get
            {
                return Path.Combine(GetApplicationDataDirectory(), DataCacheDirName);
            }
        }

        /// <summary>
        /// 巡回情報のパスを返す
        /// </summary>
        public static string PatrolFolderPath
        {
            get
            {
                // Nested under the cache folder. For example, with SettingRelativeFolderPath "App"
                // this gives <AppData>\App\Data Cache\Patrol\.
                return Path.Combine(CacheDataFolderPath, PatrolDirName);
            }
        }

        /// <summary>
        /// エンケート設定情報の登録先のパスを返す
        /// </summary>
        public static string EnqueteFolderPath
        {
            get
            {
                // The registration and save folders share the TabletLearnig\Enquete prefix under
                // the per-user root and differ only in their last segment.
                return Path.Combine(GetApplicationDataDirectory(), EnqueteRegistDirName);
            }
        }

        /// <summary>
        /// エンケート設定情報の保存先のパスを返す
        /// </summary>
        public static string EnqueteSaveFolderPath
        {
            get
            {
                return Path.Combine(GetApplicationDataDirectory(), EnqueteSaveDirName);
            }
        }

        /// <summary>
        /// ドキュメントのCollectフォルダーのパスを返す。
        /// </summary>
        public static string CollectFolderPath
        {
            get
            {
                return Path.Combine(GetDocumentDirectory(), DefaultCollectDirName);
            }
        }

        /// <summary>
        /// 固定タブレットで利用するProfileSetting保存先
        /// ユーザーごと
        /// </summary>
        public static string FixedTabletProfileSettingPath
        {
            get
            {
                // Per-user copy. FixedTabletProfileCommonSettingPath uses the same relative name
                // under the all-users root.
                return Path.Combine(CommonDefine.GetApplicationDataDirectory(), FixedProfileSettingName);
            }
        }

        /// <summary>
        /// 固定タブレットで利用するProfileSetting保存先
        /// 全ユーザー共通
        /// </summary>
        public static string FixedTabletProfileCommonSettingPath
        {
            get
            {
                return Path.Combine(CommonDefine.GetProgramDataDirectory(), FixedProfileSettingName);
            }
        }

        /// <summary>
        /// 学習者データ送信用のProfilsSettingファイル
        /// </summary>
        public static string SendTabletProfileSettingPath
        {
            get
            {
                return Path.Combine(CommonDefine.GetApplicationDataDirectory(), SendProfileSettingName);
            }
        }

        /// <summary>
        /// アプリの実行ファイルだが取得する
        /// </summary>
        /// <returns></returns>
        private static string GetExecutablePath()
        {
            // GetEntryAssembly can return null when the process was not started by a managed
            // executable.
            return Assembly.GetEntryAssembly().Location;
        }

        /// <summary>
        /// アプリの実行ファイルだが配置フォルダー取得する
        /// </summary>
        /// <returns></returns>
        public static string GetExecutableDir()
        {
            // Logger.Create uses this folder both to look for its native library and as the
            // default log folder.
            return Path.GetDirectoryName(GetExecutablePath());
        }

        /// <summary>
        /// プログラムデータディレクトリのパスを取得する。
        /// 全ユーザー共通のアプリケーションデータディレクトリ\SettingRelativeFolderPath
        /// </summary>
        /// <returns></returns>
        public static string GetProgramDataDirectory()
        {
            // CommonApplicationData is shared by all users of the machine.
            // GetApplicationDataDirectory uses the per-user roaming folder instead.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), SettingRelativeFolderPath);
        }

        /// <summary>
        /// アプリケーションデーターディレクトリのパスを取得する。
        /// </summary>
        /// <returns>アプリケーションデーターディレクトリのパス</returns>
        public static string GetApplicationDataDirectory()
        {
            return Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), SettingRelativeFolderPath);
        }

        /// <summary>
        /// ドキュメントのパスを取得する
        /// </summary>
        /// <returns></returns>
        public static string GetDocumentDirectory()
        {
            // SpecialFolder.Personal resolves to the current user's Documents folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DocumentRelativeFolderPath);
        }
    }
}
