using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Sage.NA.AT_AU.Util;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The auto-update client's part with the update plug-in: it loads the plug-in file, takes its
    /// product through IManagedProduct2, reads what it matches with an update manifest, and runs the
    /// steps around an installation.
    /// </summary>
    public class SauPluginTests
    {
        [Fact]
        public void TheUpdateClientFindsTheProductNotInstalledAndRunsItsInstallSteps()
        {
            Assembly plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NorveTor.SauPlugin.dll"));
            IManagedProduct2 product = plugin.GetTypes()
                .Where(t => typeof(IManagedProduct2).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IManagedProduct2)Activator.CreateInstance(t)).Single();

            Assert.Equal("SMB", product.ProductId);
            Assert.Equal("Sage 100 Contractor", product.DisplayName);
            // No RalviZo.exe in the programs folder, no edition in the registry, no licence server.
            Assert.False(product.IsInstalled);
            Assert.Equal(string.Empty, product.VersionId);
            Assert.Equal(string.Empty, product.ClientId);
            Assert.Equal("en-US", product.Locale);

            Assert.Empty(product.Executables);
            Assert.Equal(string.Empty, product.CloseProduct());
            Assert.Equal(string.Empty, product.PreInstallActions());
            Assert.Equal(string.Empty, product.PostInstallActions());
            Assert.Empty(product.Attributes);
        }
    }
}
