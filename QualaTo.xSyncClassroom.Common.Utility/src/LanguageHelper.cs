/*
 * Keeps the current language as a file name and answers whether it is Japanese. It compares the
 * name's first space-separated word, without extension, to a locale code, ignoring case.
 */
using System;
using System.IO;
using System.Resources;
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// 言語にはすべて小文字を使用する
    /// </summary>
    public static class LanguageHelper
    {
        // デフォルト日本語ファイル名
        public static readonly string DEFAULT_JP_FILENAME = "ja-jp.xml";

        // デフォルト英語ファイル名
        public static readonly string DEFAULT_EN_FILENAME = "en-us.xml";

        // ファイル拡張子
        public static readonly string EXT_LANG = ".xml";


        public static string CurrentLangage
        {
            get;
            private set;
        }


        /// <summary>
        /// 変換対象のLanguageが日本語かどうか
        /// </summary>
        public static bool IsJapanese
        {
            get
            {
                return IsLocale("ja-jp");
            }
        }

        /// <summary>
        /// CurrentLanguageに使用するLanguageを指定する
        /// </summary>
        /// <param name="lang">言語ファイル名</param>
        public static void ChangeLanguage(string lang)
        {
            // The value is not checked; null or empty makes IsJapanese false.
            CurrentLangage = lang;
        }

        /// <summary>
        /// 指定した文字列のCultureInfoの言語部分と、変換する文字列の言語部分を確認する
        /// </summary>
        /// <param name="locale">指定した文字列のCultureInfo</param>
        private static bool IsLocale(string locale)
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentLangage)) return false;
                // 言語ファイル名から判定
                string fileName = CurrentLangage;
                // EndsWith here is case-sensitive, so "ja-jp.xml" becomes "ja-jp" and matches,
                // while "ja-jp.XML" keeps its extension and does not match.
                if (fileName.EndsWith(EXT_LANG))
                {
                    // GetFileNameWithoutExtension also drops any folder part: "lang\JA-JP
                    // custom.xml" gives "JA-JP custom", whose first word "JA-JP" matches "ja-jp"
                    // because the comparison ignores case.
                    fileName = Path.GetFileNameWithoutExtension(fileName);
                }
                // Language名からの判定
                string[] nameParts = fileName?.Split(' ');
                if(nameParts==null || nameParts.Length == 0) return false;
                // 言語部分が指定した物か
                if (string.Compare(nameParts[0], locale, true) == 0)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            // Any exception is swallowed and treated as no match.
            return false;
        }
    }
}
