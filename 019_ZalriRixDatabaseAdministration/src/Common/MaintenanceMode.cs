using System;
using ZalriRix.SharedWithWebApi;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// Puts a company (or, without a company name, the whole server) into maintenance mode for as
    /// long as the object lives, so the programs and the web API keep out; the minutes are the
    /// delay they report. Disposing clears the mode.
    /// </summary>
    internal sealed class MaintenanceMode : IDisposable
    {
        private readonly string companyName;
        private bool disposed;

        internal MaintenanceMode(string companyName, int minutes, string reason)
        {
            this.companyName = companyName;
            ServerMaintenance.SetMaintenanceMode(companyName, minutes);
            Sage.Diagnostics.Log.Information("Maintenance mode on for “" + companyName + "” (" + reason + ").");
        }

        internal MaintenanceMode(int minutes, string reason)
        {
            ServerMaintenance.SetMaintenanceMode(minutes);
            Sage.Diagnostics.Log.Information("Maintenance mode on for the server (" + reason + ").");
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (companyName == null)
                ServerMaintenance.ClearMaintenanceMode();
            else
                ServerMaintenance.ClearMaintenanceMode(companyName);
        }
    }
}
