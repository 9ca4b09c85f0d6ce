using System.Diagnostics;
using System;
using System.IO;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The printer installers start the driver setup beside them (the stand-in, over the CDIntfEx
    /// stand-in), which refuses: no export printer is installed here.
    /// </summary>
    public class PrinterInstallerTests
    {
        [Theory]
        [InlineData("Sage.MasterBuilder", "Contoso 100 Contractor RTF Export")]
        [InlineData("Fabrikam.MasterBuilder", "Fabrikam 100 Contractor PDF Export")]
        public void InstallerRunsTheSetupWhichReportsThePrinterMissing(string assembly, string printer)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly + ".exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal("Setup failed: Printer \"" + printer + "\" is not installed.", output.Trim());
            }
        }
    }
}
