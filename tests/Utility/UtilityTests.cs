/*
 * Tests for the shared utilities: settings files loaded and listed from a folder, XML file read
 * and write, the language lookup and the Japanese check, file-name cleaning, the per-user and
 * machine-wide setting paths, and the daily CSV logger. Tests that touch disk each get a fresh
 * TempDir, whose folder is created by the code under test or by the test itself and is removed
 * recursively on dispose. Two tests also change process-wide state: the current directory and the
 * relative settings folder.
 */
using System;
using System.IO;
using System.Threading;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.DataIO;
using QualaTo.xSyncClassroom.Common.Utility.Log;
using Xunit;

// Several parts keep static settings (CommonDefine, LanguageHelper, Language): run one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace xSyncClassroom.Tests.Utility
{
    /// <summary>
    /// Minimal serializable payload with one string, used by both the settings and the XML IO
    /// tests.
    /// </summary>
    public class Sample
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Supplies the default file name and default object; the listing test relies on LoadDirectory
    /// putting this default first.
    /// </summary>
    public class SampleSettings : SettingsBase<Sample>
    {
        protected override string GetDefautFilename()
        {
            return "default.xml";
        }

        public override Sample GetDefualt()
        {
            return new Sample { Name = "default" };
        }
    }

    public sealed class TempDir : IDisposable
    {
        /// <summary>
        /// A new hex-named path under the temp folder for every instance; the folder itself is not
        /// created here.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "xsync-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Deletes only if something created the folder, so tests that never write still dispose
        /// without error.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(Path))
            {
                Directory.Delete(Path, true);
            }
        }
    }

    public class UtilityTests
    {
        [Fact]
        public void SettingsBase_SavesLoadsAndListsWithTheDefaultFirst()
        {
            using (var dir = new TempDir())
            {
                var settings = new SampleSettings();
                // The folder does not exist yet when this is called, and the call is still
                // expected to report true.
                Assert.True(settings.InitializeDirectory(dir.Path, false, false));
                settings.Save(Path.Combine(dir.Path, "a.xml"), new Sample { Name = "a" });

                // Another reader that lets others only read.
                using (new FileStream(Path.Combine(dir.Path, "a.xml"), FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Load must succeed while another handle shares the file for reading only, so
                    // it has to open the file without write access.
                    Assert.Equal("a", settings.Load(Path.Combine(dir.Path, "a.xml")).Name);
                    // Only a.xml is on disk, yet two entries are expected: the default object is
                    // added to the list.
                    Assert.Equal(2, settings.LoadDirectory(dir.Path, "*.xml").Count);
                }
                // After the blocking handle is closed, the first listed entry is the default.
                Assert.Equal("default", settings.LoadDirectory(dir.Path, "*.xml")[0].Name);
                // A folder that does not exist gives an empty list rather than an exception.
                Assert.Empty(settings.LoadDirectory(Path.Combine(dir.Path, "missing"), "*.xml"));
            }
        }

        [Fact]
        public void DataIOXmlFileStream_WritesIntoANewFolderAndReadsBack()
        {
            using (var dir = new TempDir())
            {
                // The "sub" folder does not exist, so Write has to create it; the Japanese text
                // also checks that non-ASCII characters round-trip.
                var io = new DataIOXmlFileStream<Sample>(Path.Combine(dir.Path, "sub", "s.xml"));
                io.Write(new Sample { Name = "日本語" });

                Assert.Equal("日本語", io.Read().Name);
            }
        }

        [Fact]
        public void DataIOXmlFileStream_WritesABareFileNameAndReadsAFileOthersOpenReadOnly()
        {
            using (var dir = new TempDir())
            {
                // A bare file name resolves against the current directory, which is process-wide,
                // so it is moved into the temp folder and restored in finally.
                Directory.CreateDirectory(dir.Path);
                string current = Environment.CurrentDirectory;
                Environment.CurrentDirectory = dir.Path;
                try
                {
                    var io = new DataIOXmlFileStream<Sample>("s.xml");
                    io.Write(new Sample { Name = "a" });

                    // Another reader that lets others only read, as a viewer or a second instance does.
                    using (new FileStream("s.xml", FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // As in the settings test, Read must open without write access while the
                        // other handle is open.
                        Assert.Equal("a", io.Read().Name);
                    }
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                }
            }
        }

        [Fact]
        public void LanguageModel_GivesTheValueOfAKeyAndNullForAnUnknownOne()
        {
            var model = new LanguageModel();
            var set = new LanguageModelSet("Common");
            set.Resource.Add(new LanguageModelItem("str_OK", "OK"));
            model.Resources.Add(set);
            // The lookup is built from the sets added above, so InitializeDictionary must run
            // after they are added and before GetString.
            model.InitializeDictionary();

            Assert.Equal("OK", model.GetString("str_OK"));
            Assert.Null(model.GetString("str_Missing"));
        }

        [Theory]
        [InlineData("ja-jp.xml", true)]
        [InlineData("JA-JP", true)]
        [InlineData("en-us.xml", false)]
        [InlineData(null, false)]
        public void LanguageHelper_IsJapaneseFollowsTheCurrentLanguageFile(string file, bool japanese)
        {
            // The rows show that the check ignores case and accepts the name with or without
            // ".xml", and that null counts as not Japanese.
            LanguageHelper.ChangeLanguage(file);
            Assert.Equal(japanese, LanguageHelper.IsJapanese);
        }

        [Fact]
        public void StorageHelper_ReplacesInvalidFileNameCharacters()
        {
            // The slash is replaced by an underscore; the next line checks that the result with a
            // NUL in it is no longer flagged invalid.
            Assert.Equal("a_b", StorageHelper.ValidFileName("a/b"));
            Assert.False(StorageHelper.IsInvalidFileName(StorageHelper.ValidFileName("a/b\0")));
        }

        [Fact]
        public void CommonDefine_PathsLieUnderTheSettingRelativeFolder()
        {
            // A static setting read by every path below; language files go under the machine-wide
            // data folder, the others under the per-user roaming folder.
            CommonDefine.SettingRelativeFolderPath = "Relative";
            var appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Relative");
            var programData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Relative");

            Assert.Equal(Path.Combine(programData, CommonDefine.LanguageDirName), CommonDefine.LanguageFolderPath);
            Assert.Equal(Path.Combine(appData, CommonDefine.EnqueteRegistDirName), CommonDefine.EnqueteFolderPath);
            Assert.Equal(Path.Combine(appData, CommonDefine.EnqueteSaveDirName), CommonDefine.EnqueteSaveFolderPath);
            Assert.Equal(Path.Combine(appData, CommonDefine.DataCacheDirName, CommonDefine.PatrolDirName), CommonDefine.PatrolFolderPath);
        }

        [Theory]
        [InlineData("app.csv", "app_{0}.csv")]
        [InlineData(null, "{0}.csv")]
        public void RAWLogger_WritesItsLineFormatToTheDaysFile(string outputName, string fileFormat)
        {
            using (var dir = new TempDir())
            {
                var logger = new RAWLogger();
                logger.SetOutputDirectory(dir.Path);
                logger.SetOutputName(outputName);
                Assert.True(logger.Initialize());
                logger.Write("INFO", "a", "b");

                // "app.csv" becomes app_ plus the day as yyyyMMdd plus .csv; with no name the file
                // is just the day plus .csv.
                var file = Path.Combine(dir.Path, string.Format(fileFormat, DateTime.Now.ToString("yyyyMMdd")));
                // Polls up to 100 × 50 ms = 5 seconds, because the file may appear or be filled
                // only after Write returns.
                for (int i = 0; i < 100 && !(File.Exists(file) && new FileInfo(file).Length > 0); i++)
                {
                    Thread.Sleep(50);
                }
                // Disposed before the read so the logger is done with the file.
                logger.Dispose();

                // Expected line: date, time, level and then each written value, separated by a
                // comma and a space.
                Assert.Matches(@"^\d{4}/\d\d/\d\d, \d\d:\d\d:\d\d, INFO, a, b$", File.ReadAllLines(file)[0]);
            }
        }
    }
}
