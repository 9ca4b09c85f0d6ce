using System;
using System.Threading;
using Xunit;
using ZalriRix.SharedWithWebApi;

namespace WebApi.Tests
{
    /// <summary>
    /// Maintenance that another program, such as Database Administration, holds on a company: it
    /// holds the company's Global\ semaphore, as ServerMaintenance.SetMaintenanceMode takes it off
    /// the cloud. The API's check sees it, and a clear from here ends it.
    /// </summary>
    public class MaintenanceTests
    {
        [Fact]
        public void MaintenanceHeldElsewhereIsSeenAndClearedHere()
        {
            string company = "Maint" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var elsewhere = new Semaphore(1, 1, @"Global\" + company))
            {
                Assert.True(elsewhere.WaitOne(0));
                Assert.True(ServerMaintenance.InMaintenanceMode(company));

                ServerMaintenance.ClearMaintenanceMode(company);
                Assert.True(elsewhere.WaitOne(0));
                elsewhere.Release();
            }
        }
    }
}
