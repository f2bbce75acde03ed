/*
 * Tests settings-library helpers against a fresh temp folder that the constructor creates and
 * Dispose deletes with everything in it. Dispose also resets the static PresetDirectoryPath set by
 * the preset-name cases, so it does not carry over into other tests. The other cases check path,
 * password-kind and language-name helpers one row at a time. The language case saves and restores
 * the static CurrentLanguage in a finally block.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Dorlaren.xSyncSettingLib;
using Dorlaren.xSyncSettingLib.Enum;
using Dorlaren.xSyncSettingLib.UI;
using Dorlaren.xSyncSettingLib.Utility;
using Xunit;

namespace xSyncClassroom.Tests.Settings
{
    /// <summary>
    /// xSyncSettingLib, the settings library: SettingUtility's preset file names, special-folder paths and input rules,
    /// and SettingUIStatus's current-language checks (the parts that need no WPF presentation assemblies).
    /// </summary>
    public class SettingUtilityTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "SettingUtilityTests_" + Guid.NewGuid().ToString("N"));

        public SettingUtilityTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            SettingUtility.PresetDirectoryPath = null;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CreateNewPresetFilePath_IsTimeStampedPresetFileInPresetDirectory()
        {
            SettingUtility.PresetDirectoryPath = dir;

            string path = SettingUtility.CreateNewPresetFilePath();

            Assert.Equal(dir, Path.GetDirectoryName(path));
            // The expected name is eight digits, an underscore, six digits and the .xsmp
            // extension, directly inside the preset folder.
            Assert.Matches(new Regex(@"^\d{8}_\d{6}\.xsmp$"), Path.GetFileName(path));
        }

        [Fact]
        public void CreateNewPresetFilePath_NumbersTheNameWhenTheFileExists()
        {
            SettingUtility.PresetDirectoryPath = dir;
            // The files of this second and the next few exist, so the new name needs a number.
            DateTime now = DateTime.Now;
            for (int s = 0; s < 5; s++)
            {
                File.WriteAllText(Path.Combine(dir, now.AddSeconds(s).ToString("yyyyMMdd_HHmmss") + ".xsmp"), "");
            }

            string path = SettingUtility.CreateNewPresetFilePath();

            // With the time-stamped name taken, the expected name adds "(1)" before the extension.
            Assert.Matches(new Regex(@"^\d{8}_\d{6}\(1\)\.xsmp$"), Path.GetFileName(path));
            // The method is expected only to choose a free name, not to create the file.
            Assert.False(File.Exists(path));
        }

        [Theory]
        [InlineData(Environment.SpecialFolder.Personal, PathKind.MyDocuments)]
        [InlineData(null, PathKind.Absolute)]
        public void SelectMatchSpecialFolder_FindsTheFolderKindOfAPath(Environment.SpecialFolder? folder, PathKind expected)
        {
            // For the Absolute row, the path is a folder directly under the temp folder's drive
            // root, so the test expects it to match no special folder.
            string path = folder.HasValue
                ? Path.Combine(Environment.GetFolderPath(folder.Value), "xSync")
                : Path.Combine(Path.GetPathRoot(dir), "xSyncSettingUtilityTests", "Send");

            Assert.Equal(expected, SettingUtility.SelectMatchSpecialFolder(path));
        }

        [Theory]
        [InlineData(PathKind.MyDocuments, Environment.SpecialFolder.Personal)]
        [InlineData(PathKind.AppData, Environment.SpecialFolder.ApplicationData)]
        [InlineData(PathKind.UserProfile, Environment.SpecialFolder.UserProfile)]
        public void GetDifferenceFromSpecialFolder_GivesThePathBelowTheSpecialFolder(PathKind kind, Environment.SpecialFolder folder)
        {
            // Built with a literal backslash rather than Path.Combine, so the expected remainder
            // "xSync\\Send" matches character for character.
            string path = Environment.GetFolderPath(folder) + "\\xSync\\Send";

            Assert.Equal("xSync\\Send", SettingUtility.GetDifferenceFromSpecialFolder(kind, path));
        }

        [Fact]
        public void GetDifferenceFromSpecialFolder_KeepsAnAbsolutePathWhole()
        {
            string path = Path.Combine(dir, "Send");

            Assert.Equal(path, SettingUtility.GetDifferenceFromSpecialFolder(PathKind.Absolute, path));
        }

        [Theory]
        [InlineData("C:\\xSync/Send", false)]
        [InlineData("xSync\0Send", true)]
        public void IsContainsInvalidChar_AllowsDriveAndFolderSeparatorsOnly(string path, bool expected)
        {
            Assert.Equal(expected, SettingUtility.IsContainsInvalidChar(path));
        }

        [Theory]
        [InlineData(SettingPasswordEnum.None, 0)]
        [InlineData(SettingPasswordEnum.Random, 1)]
        [InlineData(SettingPasswordEnum.Fix, 0)]
        public void ConvPasswordKind_IsOneOnlyForARandomPassword(SettingPasswordEnum kind, int expected)
        {
            Assert.Equal(expected, SettingUtility.ConvPasswordKind(kind));
        }

        [Theory]
        [InlineData("ja-jp.xml", true, false)]
        [InlineData("JA-JP.XML", true, false)]
        [InlineData("en-us.xml", false, true)]
        [InlineData("fr-fr.xml", false, false)]
        public void IsCurrentLanguage_ComparesTheLanguageFileNameIgnoringCase(string language, bool jp, bool en)
        {
            // Saves the static current language, so the finally block can restore it for other
            // tests.
            string saved = SettingUIStatus.CurrentLanguage;
            try
            {
                SettingUIStatus.CurrentLanguage = language;
                Assert.Equal(jp, SettingUIStatus.IsCurrentLanguageJP());
                Assert.Equal(en, SettingUIStatus.IsCurrentLanguageEN());
            }
            finally
            {
                SettingUIStatus.CurrentLanguage = saved;
            }
        }
    }
}
