using ErrorReport;
using Xunit;

namespace Parts.Tests
{
    /// <summary>
    /// 004's windows are WPF and do not run here; its install table (an embedded resource) does.
    /// </summary>
    public class ErrorReportTests
    {
        [Fact]
        public void InstallTableLoadsFromItsResourceAndAnUnknownVendorHasNoFolder()
        {
            InstallAppDirs.Load();
            Assert.Equal("", InstallAppDirs.Lookup("ATX000"));
        }
    }
}
