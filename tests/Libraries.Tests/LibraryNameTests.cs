using Xunit;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;

namespace Libraries.Tests
{
    public class LibraryNameTests
    {
        /// <summary>
        /// The email method is stored by name; the screens' other names for the same methods must
        /// not change the stored name, or the saved method would not read back.
        /// </summary>
        [Fact]
        public void EmailMethodIsStoredUnderItsFirstNameAndReadsBack()
        {
            Assert.Equal("Outlook", EmailHandler.ServerOptionToString(EmailHandler.EmailMethod.MicrosoftOutlook));
            Assert.Equal("CompanySmtp", EmailHandler.ServerOptionToString(EmailHandler.EmailMethod.SMTP));
            foreach (var method in new[] { EmailHandler.EmailMethod.Outlook, EmailHandler.EmailMethod.CompanySmtp,
                                           EmailHandler.EmailMethod.AlternateSmtp, EmailHandler.EmailMethod.Twilio })
            {
                Assert.Equal(method, EmailHandler.ServerOptionFromString(EmailHandler.ServerOptionToString(method)));
            }
        }

        [Fact]
        public void TruncatedFileNameKeepsItsExtension()
        {
            string name = new string('a', 120) + ".pdf";

            Assert.Equal(new string('a', 96) + ".pdf", PathHelper.TruncateFileName(name, 100));
            Assert.Equal("short.pdf", PathHelper.TruncateFileName("short.pdf", 100));
        }
    }
}
