/*
 * Checks the built-in English and Japanese language tables against each other, against the keys
 * the sources read, and against a save-and-load round trip. Items flattens a table's sections into
 * one key-to-text dictionary. KeysTheCodeReads finds the repository root by walking up from the
 * test output folder, then scans four project folders for quoted str_ keys. The last test changes
 * Language's static flags and default-table delegates, so it saves them first and restores them in
 * its finally block. The class shares an xUnit collection with the other Language tests, so xUnit
 * does not run them in parallel with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dorlaren.xSyncManager;
using Dorlaren.xSyncManager.Settings;
using QualaTo.xSyncClassroom.Common.Utility;
using Xunit;

namespace xSyncClassroom.Tests.LanguageTables
{
    // Language's settings are static: run with the other Language tests, not beside them.
    [Collection("Language static settings")]
    public class LanguageTablesTests
    {
        // Keys the code builds at run time: xSyncSettingLib's SettingUtility.GetErrorMessage reads
        // "str_SettingDialog_ErrorMsg_" + error for the errors that have no key of their own.
        private static readonly string[] RunTimeKeys =
        {
            "str_SettingDialog_ErrorMsg_E0001",
            "str_SettingDialog_ErrorMsg_E0002",
            "str_SettingDialog_ErrorMsg_E0003",
            "str_SettingDialog_ErrorMsg_E0007",
            "str_SettingDialog_ErrorMsg_E0008",
        };

        /// <summary>
        /// Keys whose texts are format strings: each text must hold "{0}" and must accept one
        /// argument.
        /// </summary>
        private static readonly string[] FormatKeys =
        {
            "str_Setting_Patrol_Time",
            "str_License_Limit_Over",
            "str_SettingDialog_Standard_Connection_Password_Random_Number",
        };

        /// <summary>
        /// Group 1 takes a key written as a string literal, e.g. "str_Title" in C#; group 2 takes a
        /// key after DynamicResource, e.g. Text="{DynamicResource str_Title}" in XAML, where the
        /// quote is not directly before the key.
        /// </summary>
        private static readonly Regex KeyPattern = new Regex(@"""(str_[A-Za-z0-9_]+)""|DynamicResource (str_[A-Za-z0-9_]+)");

        private static LanguageModel GetTable(string lang)
        {
            // Any name but "EN" gives the Japanese table, so the two InlineData values cover both
            // tables.
            return lang == "EN" ? LanguageEN.GetDefualt() : LanguageJP.GetDefualt();
        }

        // ToDictionary throws on a key held twice, so a doubled key fails every test that uses it.
        private static Dictionary<string, string> Items(LanguageModel model)
        {
            return model.Resources.SelectMany(s => s.Resource).ToDictionary(i => i.Key, i => i.Value);
        }

        private static DirectoryInfo FindRepositoryRoot()
        {
            // Starts at the test output folder, which lies somewhere below the repository root.
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // The first folder up the chain that holds an EnqueteEdit folder is taken as the root.
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "EnqueteEdit")))
            {
                dir = dir.Parent;
            }
            // If the walk passes the drive root without a match, dir is null; this assert fails
            // the test with a clear message instead of a later null reference.
            Assert.NotNull(dir);
            return dir;
        }

        // Every str_ key the sources read (code and XAML), except the tables themselves.
        private static SortedSet<string> KeysTheCodeReads()
        {
            // Starts from the run-time keys because they never appear whole in the sources; the
            // set drops keys that several files share.
            SortedSet<string> keys = new SortedSet<string>(RunTimeKeys);
            DirectoryInfo root = FindRepositoryRoot();
            foreach (string project in new[] { "EnqueteEdit", "xSyncSettingLib", "xSyncUILib", "QualaTo.xSyncClassroom.Common.Utility" })
            {
                DirectoryInfo folder = new DirectoryInfo(Path.Combine(root.FullName, project));
                foreach (FileInfo file in folder.EnumerateFiles("*", SearchOption.AllDirectories))
                {
                    if (file.Extension != ".cs" && file.Extension != ".xaml") continue;
                    // The tables define the keys rather than read them, so scanning them would
                    // make every key look used.
                    if (file.Name == "LanguageEN.cs" || file.Name == "LanguageJP.cs") continue;
                    string sep = Path.DirectorySeparatorChar.ToString();
                    // Files under obj or bin folders are build output, not sources.
                    if (file.FullName.Contains(sep + "obj" + sep) || file.FullName.Contains(sep + "bin" + sep)) continue;

                    foreach (Match m in KeyPattern.Matches(File.ReadAllText(file.FullName)))
                    {
                        // The alternation in KeyPattern lets only one group succeed in each match.
                        string key = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                        // A key ending in "_" is the prefix of a run-time key (listed above).
                        if (!key.EndsWith("_"))
                        {
                            keys.Add(key);
                        }
                    }
                }
            }
            return keys;
        }

        [Fact]
        public void BothTablesHoldTheSameKeys()
        {
            // Sorting with Ordinal makes the comparison ignore the order in which each table
            // declares its keys.
            var en = Items(LanguageEN.GetDefualt()).Keys.OrderBy(k => k, StringComparer.Ordinal);
            var jp = Items(LanguageJP.GetDefualt()).Keys.OrderBy(k => k, StringComparer.Ordinal);

            Assert.Equal(en, jp);
        }

        [Theory]
        [InlineData("EN")]
        [InlineData("JP")]
        public void TableHoldsATextForEveryKeyTheCodeReads(string lang)
        {
            Dictionary<string, string> items = Items(GetTable(lang));

            // A key counts as missing when the table lacks it or when its text is empty or only
            // whitespace.
            var missing = KeysTheCodeReads().Where(k => !items.ContainsKey(k) || string.IsNullOrWhiteSpace(items[k]));

            Assert.Empty(missing);
        }

        [Theory]
        [InlineData("EN")]
        [InlineData("JP")]
        public void FormatKeysHoldThePlaceholder(string lang)
        {
            Dictionary<string, string> items = Items(GetTable(lang));

            foreach (string key in FormatKeys)
            {
                Assert.Contains("{0}", items[key]);
                // string.Format throws when the text refers to an index above {0} or has
                // unbalanced braces; finding 42 in the result shows the placeholder was filled.
                Assert.Contains("42", string.Format(items[key], 42));
            }
        }

        [Fact]
        public void InitializeDirectoryWritesBothTablesThatLoadBackWithAllItems()
        {
            // Saves the static settings before changing them, so the finally block can put them
            // back.
            bool useEnglish = Language.UseEnglish;
            bool useJapanese = Language.UseJapanese;
            Func<LanguageModel> getEN = Language.FuncGetDefualtEN;
            Func<LanguageModel> getJP = Language.FuncGetDefualtJP;
            string dir = Path.Combine(Path.GetTempPath(), "xSyncLanguageTest_" + Guid.NewGuid().ToString("N"));
            try
            {
                Language.UseEnglish = true;
                Language.UseJapanese = true;
                // As App.InitializeDefine sets them.
                Language.FuncGetDefualtEN = LanguageEN.GetDefualt;
                Language.FuncGetDefualtJP = LanguageJP.GetDefualt;

                // The test expects InitializeDirectory to create the folder and write both default
                // files.
                Assert.True(new Language().InitializeDirectory(dir, false, false));

                foreach (var pair in new[] { Tuple.Create(LanguageHelper.DEFAULT_EN_FILENAME, "EN"), Tuple.Create(LanguageHelper.DEFAULT_JP_FILENAME, "JP") })
                {
                    LanguageModel table = GetTable(pair.Item2);
                    LanguageModel loaded = new Language().Load(Path.Combine(dir, pair.Item1));

                    Assert.Equal(table.FileVersion, loaded.FileVersion);
                    Assert.Equal(table.LanguageName, loaded.LanguageName);
                    Assert.Equal(table.Resources.Select(s => s.Name), loaded.Resources.Select(s => s.Name));
                    // Item pairs are compared after sorting by key, so the item order in the
                    // written file does not matter; section names are compared in order.
                    Assert.Equal(Items(table).OrderBy(i => i.Key, StringComparer.Ordinal), Items(loaded).OrderBy(i => i.Key, StringComparer.Ordinal));
                }
            }
            finally
            {
                Language.UseEnglish = useEnglish;
                Language.UseJapanese = useJapanese;
                Language.FuncGetDefualtEN = getEN;
                Language.FuncGetDefualtJP = getJP;
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
