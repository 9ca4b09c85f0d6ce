/*
 * Wraps ServiceController for one named Windows service at a time, and each call opens a fresh
 * controller. The methods treat an InvalidOperationException, which ServiceController raises for a
 * service that does not exist, as "not running" or "not found" rather than as a failure. Start and
 * stop wait up to thirty seconds for the target state. They report any other exception through the
 * out error string, which stays empty on success, so callers test its length.
 */
using System;
using System.ServiceProcess;

using Sage.Diagnostics;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab.ConnectorManagement;

internal static class ServiceManager
{
    internal static bool IsServiceRunning(string serviceName)
    {
        try
        {
            ServiceController controller = new ServiceController(serviceName);
            // Start pending counts as running, so a service that is still starting is not started
            // a second time by callers that check this first.
            if (controller.Status == ServiceControllerStatus.Running || controller.Status == ServiceControllerStatus.StartPending)
            {
                return true;
            }
        }
        catch (InvalidOperationException)
        {
            // this means that the service does not exist, so it is not running
        }
        return false;
    }

    internal static void StartService(string serviceName, out string error)
    {
        error = string.Empty;
        try
        {
            ServiceController controller = new ServiceController(serviceName);
            // Any InvalidOperationException leaves error empty, including one for a missing
            // service or one thrown by Start itself. If the service has not reached Running within
            // 30 seconds, WaitForStatus throws System.ServiceProcess.TimeoutException. The general
            // handler catches it and its message becomes error.
            if (controller.Status != ServiceControllerStatus.Running || controller.Status == ServiceControllerStatus.StartPending)
            {
                controller.Start();
                controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
            }
        }
        catch (InvalidOperationException)
        {
            // this means that the service does not exist, so it is not running
        }
        catch (Exception ex)
        {
            Log.Exception(ex);
            error = ex.Message;
        }
    }

    internal static void StopService(string serviceName, out string error)
    {
        error = string.Empty;
        try
        {
            ServiceController controller = new ServiceController(serviceName);
            // Works the same way as StartService but waits for Stopped. A stop timeout or another
            // non-InvalidOperationException failure fills error, and the callers treat that as a
            // failure.
            if (controller.Status != ServiceControllerStatus.Stopped || controller.Status == ServiceControllerStatus.StopPending)
            {
                controller.Stop();
                controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
            }
        }
        catch (InvalidOperationException)
        {
            // this means that the service does not exist, so it is not running
        }
        catch (Exception ex)
        {
            Log.Exception(ex);
            error = ex.Message;
        }
    }

    internal static string GetServiceStatus(string serviceName)
    {
        try
        {
            ServiceController controller = new ServiceController(serviceName);
            // Pending states are folded into their target: StartPending reads as "Running" and
            // StopPending as "Stopped". Other states come back as the enum name, for example
            // "Paused". Only InvalidOperationException is caught here, so other exceptions reach
            // the caller.
            if (controller.Status == ServiceControllerStatus.Running || controller.Status == ServiceControllerStatus.StartPending)
            {
                return "Running";
            }
            else if (controller.Status == ServiceControllerStatus.Stopped || controller.Status == ServiceControllerStatus.StopPending)
            {
                return "Stopped";
            }
            else
            {
                return controller.Status.ToString();
            }
        }
        catch (InvalidOperationException)
        {
            // this means that the service does not exist, so it is not running
            return "Service not found";
        }
    }
}
