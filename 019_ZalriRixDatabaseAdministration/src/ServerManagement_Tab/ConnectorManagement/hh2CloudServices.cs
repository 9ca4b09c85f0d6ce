/*
 * Manages the two Windows services behind the hh2 connector and runs its desktop configuration
 * program. Every operation goes through ServiceManager, one service at a time, in list order.
 * StartServices and StopServices stop at the first service whose call returns error text. If every
 * call succeeds, they return the result of checking all services again. The status method returns
 * a dictionary of service name to status text with a fixed header. The configuration program is
 * started directly, without a window, and waited on for up to fifteen minutes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

using Sage.Diagnostics;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab.ConnectorManagement;

internal static class hh2CloudServices
{
    /// <summary>
    /// This name appears in the description text and the status header, so changing it affects
    /// both.
    /// </summary>
    internal static readonly string ConnectorName = "hh2 Cloud Services";
    internal static string GetDescriptionText()
    {
        return descriptionText;
    }

    private static readonly string descriptionText = "The " + ConnectorName + " connector provides integration between Sage 100 Contractor" + 
        " and many third-party applications.";

    // <Configuration_Utility_Folder>
    // C:\Program Files\Digital Business Integration\hh2 Synchronization Client (64-bit)\UI
    private static readonly string configurationExecutablePath = @"C:\Program Files\Digital Business Integration\hh2 Synchronization Client (64-bit)\UI\Synchronization.Client.UI.exe";

    /// <summary>
    /// The first entry is started before the second and stopped before the second. These names must
    /// exactly match the installed service names.
    /// </summary>
    private static readonly List<string> services = ["hh2 MongoDB Service", "hh2 Synchronization Service"];

    private static readonly char bullet = Convert.ToChar(8226);

    /// <summary>
    /// Short-circuits at the first service found neither running nor start pending. With two
    /// services, one missing service is enough to return false.
    /// </summary>
    internal static bool AreAllServicesRunning()
    {
        foreach (string serviceName in services)
        {
            if (!ServiceManager.IsServiceRunning(serviceName))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true only when no service is running or start pending. StopServices reports this
    /// result, so it reports success only when every service has stopped.
    /// </summary>
    internal static bool AreAllServicesStopped()
    {
        // now that things have been changed to not allow partial extra services, we should stop/start everything regardless
        foreach (string serviceName in services)
        {
            if (ServiceManager.IsServiceRunning(serviceName))
            {
                return false;
            }
        }
        return true;
    }

    internal static void GetServiceStatusInformation(out string headerText, out Dictionary<string, string> serviceNamesAndStatuses)
    {
        headerText = "Status of " + ConnectorName + " connector services:";
        // Keyed by service name, so each name must be unique in the list or Add throws.
        serviceNamesAndStatuses = [];
        foreach (string serviceName in services)
        {
            serviceNamesAndStatuses.Add(serviceName, ServiceManager.GetServiceStatus(serviceName));
        }
    }

    internal static bool StartServices(out string error)
    {
        error = string.Empty;
        foreach (string serviceName in services)
        {
            // Each StartService call clears error before it runs. A non-empty value therefore
            // belongs to this service, and it gets the service name prefixed before returning. A
            // missing service returns no error, so a false result from the final running check can
            // come with an empty message.
            ServiceManager.StartService(serviceName, out error);

            if (error.Length > 0)
            {
                error = "Unable to start the '" + serviceName + "' service.\n\n" + error;
                return false;
            }
        }

        return AreAllServicesRunning();
    }

    internal static bool StopServices(out string error)
    {
        error = string.Empty;
        foreach (string serviceName in services)
        {
            // The stop loop mirrors the start loop. Error text from StopService, such as a
            // 30-second wait timeout, is wrapped with the service name and ends the loop early.
            ServiceManager.StopService(serviceName, out error);

            if (error.Length > 0)
            {
                error = "Unable to stop the '" + serviceName + "' service.\n\n" + error;
                return false;
            }
        }

        return AreAllServicesStopped();
    }

    internal static bool RunConfigurationUtility(out string error)
    {
        error = string.Empty;
        // Returns before any process is created if the executable is absent, with a message
        // distinct from the launch-failure one.
        if (!File.Exists(configurationExecutablePath))
        {
            error = "The connector's control panel utility could not be found.";
            return false;
        }

        try
        {
            var psi = new ProcessStartInfo
            {
                FileName = configurationExecutablePath,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var p = System.Diagnostics.Process.Start(psi);
            // Process.Start can return null, and that case gets its own message.
            if (p == null)
            {
                error = "Unable to start the connector's control panel utility.";
                return false;
            }
            // Blocks the calling thread for up to 900,000 ms (15 × 60 × 1000). If the program is
            // still running at that point, it is killed and the method returns false.
            if (!p.WaitForExit(900_000)) // 15 minutes in ms
            {
                try { p.Kill(); } catch { /* ignore */ }
                error = "The connector's control panel utility did not finish within the timeout period.";
                return false;
            }
            return true;
        }
        catch (Exception ex)
        {
            // Any exception is logged and replaced by a fixed message for the caller.
            Log.Exception(ex);
            error = "Unable to open the connector's control panel utility.";
            return false;
        }
    }
}
