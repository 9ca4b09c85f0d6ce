/*
 * Queries and controls Windows services by name. EnsureServiceIsRunning, StopService, StartService
 * and StartServiceAndWait use the managed ServiceController. ChangeStartupMode instead calls the
 * advapi32 service-control functions, since ServiceController has no way to set a start type. The
 * stop, start and start-mode helpers first call IsServiceInstalled and do nothing for an unknown
 * name, whereas EnsureServiceIsRunning throws.
 */
using System;
using System.Dynamic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using System.Runtime.CompilerServices;

namespace Sage.Environment
{
    public static class Service
    {
        /// <summary>
        /// Win32 value that tells ChangeServiceConfig to leave a setting as it is; used here for
        /// the service type and error-control arguments.
        /// </summary>
        private const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        private const uint SERVICE_QUERY_CONFIG = 0x00000001;
        private const uint SERVICE_CHANGE_CONFIG = 0x00000002;
        private const uint SC_MANAGER_ALL_ACCESS = 0x000F003F;

        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool ChangeServiceConfig(IntPtr hService, uint nServiceType, uint nStartType, uint nErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId, [In] char[] lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);
        [DllImport("advapi32.dll", EntryPoint = "OpenService", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);
        [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle")]
        static extern int CloseServiceHandle(IntPtr hSCObject);

        /// <summary>
        /// Scans every installed service for a case-insensitive name match. It starts the service
        /// only when its status is not Running, then waits up to timeout for Running; if the wait
        /// runs out, WaitForStatus throws System.ServiceProcess.TimeoutException. The first match
        /// returns, and reaching the end of the list throws InvalidOperationException.
        /// </summary>
        public static void EnsureServiceIsRunning(string serviceName, TimeSpan timeout)
        {
            using (new Diagnostics.ScopeLogger("Trace"))
            {
                foreach (System.ServiceProcess.ServiceController svc in System.ServiceProcess.ServiceController.GetServices())
                {
                    if (svc.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (svc.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                        {
                            Diagnostics.Log.Information(FormattableString.Invariant($"Attempting to start the “{serviceName}” service."));
                            svc.Start();
                            svc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, timeout);
                            Diagnostics.Log.Information(FormattableString.Invariant($"Service “{serviceName}” started."));
                        }
                        return;
                    }
                }
                throw new InvalidOperationException(FormattableString.Invariant($"Service “{serviceName}” is not installed."));
            }
        }

        /// <summary>
        /// Reading ServiceName makes the controller look the name up in the service control
        /// manager. An unknown name throws there, and the empty catch turns that into false. If a
        /// display name is passed, ServiceName returns the key name, so the method returns true
        /// only when the two are equal ignoring case.
        /// </summary>
        public static bool IsServiceInstalled(string name)
        {
            bool installed = false;

            try
            {
                using (System.ServiceProcess.ServiceController controller = new System.ServiceProcess.ServiceController(name))
                {
                    return controller.ServiceName.Equals(name, StringComparison.OrdinalIgnoreCase);
                }
            }
            catch { }

            return installed;
        }

        /// <summary>
        /// Requests a stop and returns without waiting for the service to reach Stopped.
        /// </summary>
        public static void StopService(string name)
        {
            if (IsServiceInstalled(name))
            {
                var ctrl = new System.ServiceProcess.ServiceController(name);
                ctrl.Stop();
            }
        }

        public static void StartService(string name)
        {
            if (IsServiceInstalled(name))
            {
                var ctrl = new System.ServiceProcess.ServiceController(name);
                ctrl.Start();
            }
        }

        /// <summary>
        /// Unlike StartService, this blocks until the service reports Running, with no timeout.
        /// </summary>
        public static void StartServiceAndWait(string name)
        {
            if (IsServiceInstalled(name))
            {
                var ctrl = new System.ServiceProcess.ServiceController(name);
                ctrl.Start();
                ctrl.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running);
            }
        }

        /// <summary>
        /// Acts only on installed services. The controller supplies the service key name to
        /// ChangeStartMode and is disposed afterwards.
        /// </summary>
        public static void ChangeStartupMode(string name, System.ServiceProcess.ServiceStartMode mode)
        {
            if (IsServiceInstalled(name))
            {
                using (var ctrl = new System.ServiceProcess.ServiceController(name))
                {
                    ChangeStartMode(ctrl, mode);
                }
            }
        }

        /// <summary>
        /// Opens the service control manager, then the service with query and change-config rights,
        /// and calls ChangeServiceConfig with only the start type set. The cast to uint works
        /// because ServiceStartMode values equal the Win32 start-type codes; for example, Automatic
        /// is 2 and Disabled is 4. Every other argument is SERVICE_NO_CHANGE or null, which leaves
        /// that setting untouched.
        /// </summary>
        private static void ChangeStartMode(System.ServiceProcess.ServiceController svc, System.ServiceProcess.ServiceStartMode mode)
        {
            IntPtr scManagerHandle = new IntPtr(0);
            IntPtr serviceHandle = new IntPtr(0);

            try
            {
                // SC_MANAGER_ALL_ACCESS generally requires administrative rights. Without them
                // this returns zero, and the method throws before trying to open the service.
                scManagerHandle = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
                if (scManagerHandle == IntPtr.Zero)
                {
                    throw new ExternalException("Open Service Manager Error");
                }

                serviceHandle = OpenService(scManagerHandle, svc.ServiceName, SERVICE_QUERY_CONFIG | SERVICE_CHANGE_CONFIG);
                if (serviceHandle == IntPtr.Zero)
                {
                    throw new ExternalException("Open Service Error");
                }

                bool result = ChangeServiceConfig(
                    serviceHandle,
                    SERVICE_NO_CHANGE,
                    (uint)mode,
                     SERVICE_NO_CHANGE, null, null, IntPtr.Zero, null, null, null, null);

                if (result == false)
                {
                    // The error code is read straight after the failed call, which SetLastError on
                    // the import allows. Win32Exception then turns that code into a readable
                    // message.
                    int nError = Marshal.GetLastWin32Error();
                    var win32Exception = new Win32Exception(nError);
                    throw new ExternalException("Could not change service start type: "
                     + win32Exception.Message);
                }
            }
            finally
            {
                // Handles are closed service first, then manager, and only if they were opened, so
                // a failure at any step still releases whatever was obtained.
                if (serviceHandle != IntPtr.Zero)
                {
                    CloseServiceHandle(serviceHandle);
                }
                if (scManagerHandle != IntPtr.Zero)
                {
                    CloseServiceHandle(scManagerHandle);
                }
            }
        }

    }
}
