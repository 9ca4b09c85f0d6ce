using Microsoft.Win32;
using System;
using System.ServiceProcess;
using System.Threading;
using Sage.Diagnostics;

namespace Sage.ServiceProcess
{
    /// <summary>
    /// Static front end over ManagedInstaller and ServiceController. Install, uninstall and startup
    /// mode work directly on the service's key under HKLM\SYSTEM\CurrentControlSet\Services, so the
    /// caller needs write access to that hive.
    /// </summary>
    public static class SerivceControl
    {
        #region public enums

        /// <summary>
        /// Delayed means an automatic start plus the DelayedAutostart flag. SetStartupMode is the
        /// only place that maps these values onto registry numbers.
        /// </summary>
        public enum StartupMode
        {
            Automatic,
            Manual,
            Delayed,
            Disabled
        }

        #endregion
        #region Install/Uninstall methods

        /// <summary>
        /// Installs the specified service if it is necessary and waits for the installation the be complete.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="description">The description.</param>
        /// <param name="mode">The startup mode.</param>
        /// <param name="account">If not will will use the local system</param>
        /// <param name="password">Only needed if the account is not the local system.</param>
        /// <param name="executablePath">The executable path.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="prerequisiteServices">The prerequisite services.</param>
        public static void Install(
            string serviceName,
            string description,
            StartupMode mode,
            string account,
            string password,
            string executablePath,
            string[] arguments,
            string[] prerequisiteServices)
        {
            // Install(true) throws InvalidOperationException if the service key already exists. It
            // also waits up to 20 seconds for the service controller to see the new service.
            using (ManagedInstaller manager = new ManagedInstaller(serviceName, description, mode, account, password, executablePath, arguments, prerequisiteServices))
            {
                manager.Install(true);
            }
        }

        /// <summary>
        /// Uninstalls the specified service if it exists.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Uninstall(string serviceName)
        {
            using (ManagedInstaller manager = new ManagedInstaller(serviceName))
            {
                manager.Uninstall();
            }
        }

        /// <summary>
        /// Uninstalls and re-installs the specified service if it exists.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="description">The description.</param>
        /// <param name="mode">The startup mode.</param>
        /// <param name="account">The account.</param>
        /// <param name="password">no password needed if you use the local system account</param>
        /// <param name="executablePath">The executable path.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="prerequisiteServices">The prerequisite services.</param>
        public static void Reinstall(
            string serviceName,
            string description,
            StartupMode mode,
            string account,
            string password,
            string executablePath,
            string[] arguments,
            string[] prerequisiteServices)
        {
            // The old service is removed with a wait before the new one is registered.
            // Install(true, true) would also uninstall an existing entry, so this first pass only
            // makes sure the removal has finished before the re-create.
            using (ManagedInstaller manager = new ManagedInstaller(serviceName))
            {
                manager.Uninstall(true);
            }

            using (ManagedInstaller manager = new ManagedInstaller(serviceName, description, mode, account, password, executablePath, arguments, prerequisiteServices))
            {
                manager.Install(true, true);
            }
        }
        /// <summary>
        /// Determines whether the specified service name is installed.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>
        /// 	<c>true</c> if the specified service name is installed; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsServiceInstalled(string serviceName)
        {
            // This only checks that the registry key exists. A key left behind after a partial
            // uninstall still counts as installed.
            return IsServiceInstalled(new ManagedInstaller(serviceName));
        }
        /// <summary>
        /// Sets the startup mode.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="mode">The startup mode.</param>
        public static void SetStartupMode(string serviceName, StartupMode mode)
        {
            try
            {
                // If the service is not installed, the call does nothing and throws nothing.
                if (IsServiceInstalled(serviceName))
                {
                    Sage.ServiceProcess.SerivceControl.SetStartupMode(new ManagedInstaller(serviceName), mode);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Starts the specified service name.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Start(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                controller.Start();
            }
        }

        /// <summary>
        /// Stops the specified service name.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Stop(string serviceName)
        {
            // This controller is not disposed, unlike the one in Start and the others.
            ServiceController controller = new ServiceController(serviceName);
            // Stopped returns at once. Stop on a stopped service would throw
            // InvalidOperationException.
            if (controller.Status != ServiceControllerStatus.Stopped)
            {
                try
                {
                    switch (controller.Status)
                    {
                        // A service that is paused or in a pending state cannot take a Stop
                        // directly. It is continued first, given 500 ms, then stopped. If Continue
                        // is not accepted in that state, the exception is logged and rethrown.
                        case ServiceControllerStatus.ContinuePending:
                            {
                                controller.Continue();
                                Thread.Sleep(500);
                                controller.Stop();
                                break;
                            }
                        case ServiceControllerStatus.Paused:
                            {
                                // continue and then stop the service
                                controller.Continue();
                                Thread.Sleep(500);
                                controller.Stop();
                                break;
                            }
                        case ServiceControllerStatus.PausePending:
                            {
                                // continue and then stop the service
                                controller.Continue();
                                Thread.Sleep(500);
                                controller.Stop();
                                break;
                            }
                        // StartPending goes through Continue as well. If the service does not
                        // accept Continue there, Stop is never reached and the exception is
                        // rethrown.
                        case ServiceControllerStatus.StartPending:
                            {
                                // continue and then stop the service
                                controller.Continue();
                                Thread.Sleep(500);
                                controller.Stop();
                                break;
                            }
                        case ServiceControllerStatus.Running:
                            {
                                // just stop the service
                                controller.Stop();
                                break;
                            }
                        case ServiceControllerStatus.StopPending:
                            {
                                // already stopping, nothing to do
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Restarts the specified service.
        /// </summary>
        /// <param name="serviceName">The service name.</param>
        public static void Restart(string serviceName)
        {
            // Stop returns without waiting for the Stopped state, so the wait for Stopped is done
            // here before Start is called.
            Stop(serviceName);
            using (ServiceController controller = new ServiceController(serviceName))
            {
                controller.WaitForStatus(ServiceControllerStatus.Stopped);
            }
            Start(serviceName);
        }

        /// <summary>
        /// Pauses the specified service name.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Pause(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                if (controller.Status == ServiceControllerStatus.Running)
                {
                    controller.Pause();
                }
            }
        }

        /// <summary>
        /// Continues the specified service name.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Continue(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                if (controller.Status == ServiceControllerStatus.Paused || controller.Status == ServiceControllerStatus.PausePending)
                {
                    controller.Continue();
                }
            }
        }
        #region private methods
        /// <summary>
        /// Writes the Start value and the DelayedAutostart flag straight into the service key. The
        /// Service Control Manager normally reads these only at boot, so a change may not show in
        /// the running SCM until then.
        /// </summary>
        private static void SetStartupMode(ManagedInstaller manager, StartupMode mode)
        {
            using (RegistryKey systemKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", manager.ServiceName), true))
            {
                // A missing key means the service is not registered, so the mode is silently
                // skipped.
                if (systemKey != null)
                {
                    switch (mode)
                    {
                        case StartupMode.Manual:
                            {
                                // DeleteValue with false does not throw if DelayedAutostart was
                                // never set. The flag is cleared so a mode other than Delayed is
                                // not left with the automatic-delayed behaviour.
                                systemKey.DeleteValue("DelayedAutostart", false);
                                systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.ManualStart));
                                break;
                            }
                        case StartupMode.Automatic:
                            {
                                systemKey.DeleteValue("DelayedAutostart", false);
                                systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.AutomaticStart));
                                break;
                            }
                        case StartupMode.Delayed:
                            {
                                // DelayedAutostart = 1 only has an effect together with Start =
                                // AutomaticStart (2).
                                systemKey.SetValue("DelayedAutostart", 1);
                                systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.AutomaticStart));
                                break;
                            }
                        case StartupMode.Disabled:
                            {
                                systemKey.DeleteValue("DelayedAutostart", false);
                                systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.ServiceDisabled));
                                break;
                            }
                    }
                }
            }
            // On any OS whose major version is not 5, the same values are written a second time
            // through a lowercase "services" path. Registry paths are case-insensitive, so this
            // opens the same key again.
            if ((int)System.Environment.OSVersion.Version.Major != 5)
            {
                using (RegistryKey systemKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\services\{0}", manager.ServiceName), true))
                {
                    if (systemKey != null)
                    {
                        switch (mode)
                        {
                            case StartupMode.Manual:
                                {
                                    systemKey.DeleteValue("DelayedAutostart", false);
                                    systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.ManualStart));
                                    break;
                                }
                            case StartupMode.Automatic:
                                {
                                    systemKey.DeleteValue("DelayedAutostart", false);
                                    systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.AutomaticStart));
                                    break;
                                }
                            case StartupMode.Delayed:
                                {
                                    systemKey.SetValue("DelayedAutostart", 1);
                                    systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.AutomaticStart));
                                    break;
                                }
                            case StartupMode.Disabled:
                                {
                                    systemKey.DeleteValue("DelayedAutostart", false);
                                    systemKey.SetValue("Start", Convert.ToInt32(ManagedInstaller.StartModes.ServiceDisabled));
                                    break;
                                }
                        }
                    }
                }
            }
        }

        private static bool IsServiceInstalled(ManagedInstaller manager)
        {
            using (RegistryKey systemKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", manager.ServiceName)))
            {
                return (systemKey != null);
            }
        }
        #endregion
    }
}
