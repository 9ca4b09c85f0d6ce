/*
 * Tests GenWriter and GenReader text round trips and the file attachment settings, each in a fresh
 * temp folder the constructor creates and Dispose removes; xUnit makes a new instance for every
 * test, so no test sees another's files.
 */
using System;
using System.IO;
using Xunit;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;

namespace Base.Tests
{
    public class FileTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BaseTests_" + Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Directory.Delete throws on read-only files, so every file is reset to Normal first.
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TextFileWrittenLineByLineReadsBack()
        {
            string name = Path.Combine(folder, "lines.txt");
            using (var writer = new GenWriter(name))
            {
                writer.WriteLine("first");
                // A Write followed by a WriteLine lands on one line: "sec" plus "ond" reads back
                // as "second".
                writer.Write("sec");
                writer.WriteLine("ond");
            }
            using (var reader = new GenReader(name))
            {
                Assert.Equal("first", reader.ReadLine());
                Assert.Equal("second", reader.ReadLine());
                Assert.Null(reader.ReadLine());
            }
            // A missing file surfaces as CustomFileException from the constructor, not at the
            // first read.
            Assert.Throws<CustomFileException>(() => new GenReader(Path.Combine(folder, "missing.txt")));
        }

        [Fact]
        public void FileAttachmentSettingsOnTheProductShareGovernCopyAndLink()
        {
            // The settings are loaded from and saved to the product share, pointed here at the
            // temp folder so saving writes only there.
            PathHelper.ProductShareName = folder;

            FileAttachmentSettings settings = FileAttachmentSettings.GetFileAttachmentSettings();
            settings.Vendors.AllowLink = false;
            FileAttachmentSettings.SaveFileAttachmentSettings(settings);

            bool copy, link;
            // Only the vendor category was changed; "AP Invoices" follows it, while "Job" keeps
            // copy and link both true.
            FileAttachmentSettings.IsAllowedToCopyOrLinkFiles("AP Invoices", out copy, out link);
            Assert.True(copy);
            Assert.False(link);
            FileAttachmentSettings.IsAllowedToCopyOrLinkFiles("Job", out copy, out link);
            Assert.True(copy);
            Assert.True(link);
        }
    }
}
