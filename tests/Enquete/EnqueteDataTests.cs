using System;
using System.IO;
using QualaTo.xSyncClassroom.Common.Utility.DataIO;
using QualaTo.xSyncClassroom.Host.Enquete.Data;
using Xunit;

namespace xSyncClassroom.Tests.Enquete
{
    /// <summary>
    /// EnqueteEdit, the enquete editor: registering a questionnaire (the editor's OK step) and reading it back.
    /// </summary>
    public class EnqueteDataTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "EnqueteDataTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Regist_WritesFileNamedFromTitle_AndReadsBack()
        {
            // The folder does not exist yet; '/' is invalid in a file name on every system.
            string folder = Path.Combine(dir, "Regist");
            byte[] png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0xFF };
            EnqueteData data = new EnqueteData()
            {
                Title = "Lunch/Dinner",
                Question = "Which do you like?\nPick one.",
                ScreenImage = png,
            };
            data.Choices.Add("Rice");
            data.Choices.Add("Bread");

            string path = data.Regist(folder);

            Assert.Equal(Path.Combine(folder, "Lunch_Dinner.xml"), path);
            EnqueteData read = new DataIOXmlFileStream<EnqueteData>(path).Read();
            Assert.Equal("Lunch/Dinner", read.Title);
            Assert.Equal(data.Question, read.Question);
            Assert.Equal(new[] { "Rice", "Bread" }, read.Choices);
            Assert.Equal(png, read.ScreenImage);
        }
    }
}
