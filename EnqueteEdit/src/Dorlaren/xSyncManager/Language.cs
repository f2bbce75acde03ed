/*
 * Loads and saves language tables through SettingsBase, choosing between a Japanese and an English
 * default file by the two static Use flags and the UI culture. The built-in default tables come
 * from the FuncGetDefualtJP and FuncGetDefualtEN delegates, which the app must set before any
 * default lookup. InitializeDirectory writes each enabled default file that is missing. Update
 * replaces a stored default file with the built-in table whenever FileVersion differs.
 */
using System;
using QualaTo.xSyncClassroom.Common.Utility;


namespace Dorlaren.xSyncManager
{
    public class Language : SettingsBase<LanguageModel>
    {
        #region プロパティ

        public static bool UseEnglish { get; set; }
        public static bool UseJapanese { get; set; }

        /// <summary>
        /// 組み込みの英語/日本語デフォルトテーブルを返す関数（アプリ側で設定する）
        /// </summary>
        public static Func<LanguageModel> FuncGetDefualtEN { get; set; }
        public static Func<LanguageModel> FuncGetDefualtJP { get; set; }

        /// <summary>
        /// With both flags set, a UI culture whose two-letter name is "ja" (case-insensitive) gives
        /// the JP file and any other culture gives EN. With only one flag set, that language wins,
        /// and with neither set, JP is the fallback.
        /// </summary>
        public static string DEFAULT_FILENAME
        {
            get
            {
                if (UseEnglish && UseJapanese)
                {
                    if (string.Compare(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "ja", true) == 0)
                    {
                        return LanguageHelper.DEFAULT_JP_FILENAME;
                    }
                    else
                    {
                        return LanguageHelper.DEFAULT_EN_FILENAME;
                    }
                }
                else if (UseJapanese)
                {
                    return LanguageHelper.DEFAULT_JP_FILENAME;
                }
                else if (UseEnglish)
                {
                    return LanguageHelper.DEFAULT_EN_FILENAME;
                }

                return LanguageHelper.DEFAULT_JP_FILENAME;
            }
        }

        #endregion

        protected override string GetDefautFilename()
        {
            return DEFAULT_FILENAME;
        }

        public override LanguageModel GetDefualt()
        {
            return GetDefualt(DEFAULT_FILENAME);
        }

        public override bool InitializeDirectory(string dirPath, bool initDefault, bool isEveryone)
        {
            // The base result is returned unchanged, and the default files below are created
            // afterwards whatever initDefault is.
            bool isExists = base.InitializeDirectory(dirPath, initDefault, isEveryone);

            // JAデフォルト言語環境ファイル
            string defaultJPFilePath = System.IO.Path.Combine(dirPath, LanguageHelper.DEFAULT_JP_FILENAME);

            // JAデフォルト言語環境ファイルがない場合は自動作成
            if (!System.IO.File.Exists(defaultJPFilePath) && Language.UseJapanese)
            {
                LanguageModel model = GetDefualt(LanguageHelper.DEFAULT_JP_FILENAME);
                base.Save(defaultJPFilePath, model);
            }

            // ENデフォルト言語環境ファイル
            string defaultENFilePath = System.IO.Path.Combine(dirPath, LanguageHelper.DEFAULT_EN_FILENAME);

            // ENデフォルト言語環境ファイルがない場合は自動作成
            if (!System.IO.File.Exists(defaultENFilePath) && Language.UseEnglish)
            {
                LanguageModel model = GetDefualt(LanguageHelper.DEFAULT_EN_FILENAME);
                base.Save(defaultENFilePath, model);
            }
            return isExists;
        }

        protected override void LoadedProc(LanguageModel obj, string filePath)
        {
            // Keeps only the name part of filePath, without its directory.
            obj.TempFileName = System.IO.Path.GetFileName(filePath);
        }


        /// <summary>
        /// Compares fileName case-insensitively with the two default names and returns null for any
        /// other name. A matching name invokes its delegate, which throws if it was never set.
        /// </summary>
        public LanguageModel GetDefualt(string fileName)
        {
            if (string.Compare(fileName, LanguageHelper.DEFAULT_JP_FILENAME, true) == 0)
            {
                return FuncGetDefualtJP();
            }

            if (string.Compare(fileName, LanguageHelper.DEFAULT_EN_FILENAME, true) == 0)
            {
                return FuncGetDefualtEN();
            }
            return null;
        }

        private void GetJPDefualt()
        {
        }

        /// <summary>
        /// Only files named like a default are versioned. If FileVersion equals the built-in one,
        /// the loaded model is kept. Otherwise the built-in table overwrites the file and is
        /// returned, whether the stored version was lower or higher. Any other file's model comes
        /// back as given.
        /// </summary>
        public LanguageModel Update(string filePath, LanguageModel model)
        {
            LanguageModel defaultModel = GetDefualt(System.IO.Path.GetFileName(filePath));

            if (defaultModel != null)
            {
                if (model.FileVersion == defaultModel.FileVersion)
                {
                    return model;
                }

                base.Save(filePath, defaultModel);
                return defaultModel;
            }
            return model;
        }

    }
}
