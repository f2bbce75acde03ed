/*
 * Tests Language's choice of default file name, its lookup of built-in tables by file name, its
 * directory set-up and its version update. Language's settings are static. The constructor
 * replaces both default-table delegates with small tables named "EN" and "JP" at version "2", so
 * each case can tell which table it got from its LanguageName. Field initializers save the static
 * values before the constructor changes them, and Dispose restores them and deletes the temp
 * folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Dorlaren.xSyncManager;
using QualaTo.xSyncClassroom.Common.Utility;
using Xunit;

namespace xSyncClassroom.Tests.Languages
{
    /// <summary>
    /// EnqueteEdit's Language: default file name, built-in tables by file name, directory set-up and
    /// version update. Language's settings are static, so every case restores them.
    /// </summary>
    [Collection("Language static settings")]
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// A per-instance temp folder; only the cases that write files create it, and Dispose
        /// deletes it only if it exists.
        /// </summary>
        private readonly string dir;
        /// <summary>
        /// Field initializers run before the constructor body, so these fields capture the values
        /// from before the delegates are replaced.
        /// </summary>
        private readonly bool savedUseEnglish = Language.UseEnglish;
        private readonly bool savedUseJapanese = Language.UseJapanese;
        private readonly Func<LanguageModel> savedEN = Language.FuncGetDefualtEN;
        private readonly Func<LanguageModel> savedJP = Language.FuncGetDefualtJP;

        public LanguageTests()
        {
            // The built-in tables, told apart by name and carrying version "2".
            Language.FuncGetDefualtEN = () => new LanguageModel() { LanguageName = "EN", FileVersion = "2" };
            Language.FuncGetDefualtJP = () => new LanguageModel() { LanguageName = "JP", FileVersion = "2" };
            dir = Path.Combine(Path.GetTempPath(), "LanguageTests_" + Guid.NewGuid().ToString("N"));
        }

        public void Dispose()
        {
            Language.UseEnglish = savedUseEnglish;
            Language.UseJapanese = savedUseJapanese;
            Language.FuncGetDefualtEN = savedEN;
            Language.FuncGetDefualtJP = savedJP;
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Rows: with both languages enabled, ja-JP gives the Japanese file and any other culture
        /// gives the English one, fr-FR included. With one language enabled, that language's file
        /// is given whatever the culture. With neither enabled, the Japanese file is given.
        /// </summary>
        [Theory]
        [InlineData(true, true, "ja-JP", "ja-jp.xml")]
        [InlineData(true, true, "en-US", "en-us.xml")]
        [InlineData(true, true, "fr-FR", "en-us.xml")]
        [InlineData(false, true, "en-US", "ja-jp.xml")]
        [InlineData(true, false, "ja-JP", "en-us.xml")]
        [InlineData(false, false, "en-US", "ja-jp.xml")]
        public void DefaultFileName_FollowsFlagsAndUICulture(bool useEnglish, bool useJapanese, string culture, string expected)
        {
            Language.UseEnglish = useEnglish;
            Language.UseJapanese = useJapanese;
            // The UI culture belongs to the thread, so the case restores it in finally to keep
            // later tests on the same thread unaffected.
            CultureInfo savedCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                Assert.Equal(expected, Language.DEFAULT_FILENAME);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = savedCulture;
            }
        }

        [Theory]
        [InlineData("ja-jp.xml", "JP")]
        [InlineData("JA-JP.XML", "JP")]
        [InlineData("en-us.xml", "EN")]
        [InlineData("En-Us.Xml", "EN")]
        [InlineData("fr-fr.xml", null)]
        public void GetDefualt_PicksTableByFileNameIgnoringCase(string fileName, string expectedName)
        {
            // The ?. turns a null table, for a file name with no built-in table such as fr-fr.xml,
            // into the null that the row expects.
            Assert.Equal(expectedName, new Language().GetDefualt(fileName)?.LanguageName);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void InitializeDirectory_WritesFileOfEachEnabledLanguage(bool useEnglish, bool useJapanese)
        {
            Language.UseEnglish = useEnglish;
            Language.UseJapanese = useJapanese;
            Language language = new Language();

            // The expected result: each enabled language gets its default file, and a disabled one
            // gets none.
            Assert.True(language.InitializeDirectory(dir, false, false));

            string jpPath = Path.Combine(dir, LanguageHelper.DEFAULT_JP_FILENAME);
            string enPath = Path.Combine(dir, LanguageHelper.DEFAULT_EN_FILENAME);
            Assert.Equal(useJapanese, File.Exists(jpPath));
            Assert.Equal(useEnglish, File.Exists(enPath));
            if (useJapanese)
            {
                Assert.Equal("JP", language.Load(jpPath).LanguageName);
            }
            if (useEnglish)
            {
                Assert.Equal("EN", language.Load(enPath).LanguageName);
            }
        }

        /// <summary>
        /// The built-in tables are at version "2". Rows at "1" and "3" both differ from it, so the
        /// file is replaced. A row at "2", or a name with no built-in table, keeps the edited file.
        /// </summary>
        [Theory]
        [InlineData("ja-jp.xml", "1", "JP")]      // older file: replaced by the built-in table
        [InlineData("EN-US.xml", "3", "EN")]      // newer file: replaced too
        [InlineData("ja-jp.xml", "2", "edited")]  // same version: kept
        [InlineData("custom.xml", "1", "edited")] // no built-in table: kept
        public void Update_ReplacesFileWhoseVersionDiffers(string fileName, string fileVersion, string expectedName)
        {
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, fileName);
            Language language = new Language();
            // The saved table is named "edited", so a kept file can be told apart from one
            // replaced by a built-in table.
            language.Save(path, new LanguageModel() { LanguageName = "edited", FileVersion = fileVersion });
            LanguageModel loaded = language.Load(path);

            LanguageModel result = language.Update(path, loaded);

            Assert.Equal(expectedName, result.LanguageName);
            // Reading the file again checks that Update rewrote it on disk, not only that it
            // returned the replacement.
            Assert.Equal(expectedName, language.Load(path).LanguageName);
        }
    }
}
