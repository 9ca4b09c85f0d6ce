using NorveTor.SauPlugin;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// What the update plug-in tells the auto-update host about this machine's installation.
    /// </summary>
    public class SauPluginTests
    {
        [Fact]
        public void ReportsNoInstalledVersionAndTheUsLocaleWithoutAnInstallation()
        {
            UpdatePlugin plugin = new UpdatePlugin();

            // No RalviZo.exe in the programs folder and no product edition in the registry.
            Assert.False(plugin.IsInstalled);
            Assert.Equal(string.Empty, plugin.VersionId);
            Assert.Equal("en-US", plugin.Locale);
            Assert.Equal(string.Empty, plugin.CloseProduct());
        }
    }
}
