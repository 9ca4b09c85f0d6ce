using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using Sage.Diagnostics;

namespace Sage.ServiceProcess
{
    /// <summary>
    /// Registers a Win32 own-process service by writing its registry key and event log sources
    /// directly, instead of calling the Service Control Manager API. Instances built with only a
    /// service name are used just for Uninstall and lookups.
    /// </summary>
    public class ManagedInstaller : IDisposable
    {
        internal string ServiceName { get; set; }
        private string Description { get; set; }
        private SerivceControl.StartupMode StartupMode { get; set; }
        /// <summary>
        /// Stored verbatim as ObjectName, or "LocalSystem" when null. The password is not
        /// stored in the registry.
        /// </summary>
        private string Account { get; set; } // user@MACHINE
        private string Password { get; set; }
        private string ExecutablePath { get; set; }
        private string[] Arguments { get; set; }
        private string[] PrerequisiteServices { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedInstaller"/> class.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="description">The description.</param>
        /// <param name="startupMode">The startup mode.</param>
        /// <param name="account">If not will will use the local system</param>
        /// <param name="password">Only needed if the account is not the local system.</param>
        /// <param name="executablePath">The executable path.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="prerequisiteServices">The prerequisite services.</param>
        public ManagedInstaller(
            string serviceName,
            string description,
            SerivceControl.StartupMode startupMode,
            string account,
            string password,
            string executablePath,
            string[] arguments,
            string[] prerequisiteServices)
        {
            ServiceName = serviceName;
            Description = description;
            StartupMode = startupMode;
            Account = account;
            Password = password;
            ExecutablePath = executablePath;
            Arguments = arguments;
            // Make a copy of the array.
            string[] tempPrerequisiteServices = null;
            // The copy keeps later changes to the caller's array from affecting what gets
            // registered.
            if (prerequisiteServices != null)
            {
                tempPrerequisiteServices = new string[prerequisiteServices.Length];
                prerequisiteServices.CopyTo(tempPrerequisiteServices, 0);
            }
            // Check the array
            if(tempPrerequisiteServices != null)
            {
                try
                {
                    for(int i=0; i<tempPrerequisiteServices.Length; i++)
                    {
                        // Blank or whitespace-only entries are turned into null. Null entries are
                        // kept as they are.
                        if(tempPrerequisiteServices[i] != null && tempPrerequisiteServices[i].Trim().Length <= 0)
                        {
                            tempPrerequisiteServices[i] = null;
                        }
                    }
                    // Since windows won't let you have a zero length array, we will set it to
                    // null if no length
                    ArrayUtility.ArrayLength(tempPrerequisiteServices, (uint)ArrayUtility.ArrayLength(tempPrerequisiteServices));
                }
                catch(Exception ex)
                {
                    Log.Exception(ex);
                }
            }
            PrerequisiteServices = tempPrerequisiteServices;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedInstaller"/> class.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public ManagedInstaller(string serviceName)
		{
			ServiceName = serviceName;
		}
        /// <summary>
        /// Dispose releases nothing. It only reassigns each property to itself.
        /// </summary>
        public void Dispose()
        {
            // We'll touch them to make sure they are not optimized away
            ServiceName = ServiceName;
            Description = Description;
            StartupMode = StartupMode;
            Account = Account;
            Password = Password;
            ExecutablePath = ExecutablePath;
            Arguments = Arguments;
            PrerequisiteServices = PrerequisiteServices;
        }
        #region  Install/Uninstall
        #region Installer
        /// <summary>
        /// Setup the Service.
        /// </summary>
        public void Install()
		{
			Install(false, false);
		}

        /// <summary>
        /// Setup the Service and waits for it to be registered.
        /// </summary>
        /// <param name="wait">if set to <c>true</c> [wait].</param>
		public void Install(bool wait)
		{
			Install(wait, false);	// don't overwrite
		}

        /// <summary>
        /// Setup the Service and waits for it to be registered.
        /// </summary>
        /// <param name="wait">if set to <c>true</c> [wait].</param>
        /// <param name="replaceExisting">if set to <c>true</c> [replace existing].</param>
        /// <exception cref="InvalidOperationException">Service already registered, command aborted.</exception>
        /// <exception cref="InvalidProgramException">Service register timed out.</exception>
        public void Install(bool wait, bool replaceExisting)
		{
			// Check to see if it is already installed.
			RegistryKey system = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", ServiceName), true);
            // This key is never disposed when replaceExisting is true or when it does not exist.
            if (system != null)
            {
                if (!replaceExisting)
                {
                    system.Close();
                    system.Dispose();
                    throw new InvalidOperationException("Service already registered, command aborted.");
                }
                else
                {
                    try
                    {
                        using (ManagedInstaller oldInstall = new ManagedInstaller(ServiceName))
                        {
                            // Failures while removing the old entry are logged, and installation
                            // carries on over whatever remains.
                            oldInstall.Uninstall(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            }
            // Register the service through a registry key in the local machine
            using (RegistryKey systemKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\Services", ServiceName), true))
            {
                using (RegistryKey myServiceKey = systemKey.CreateSubKey(ServiceName))
                {
                    // Set values in the service key
                    StringBuilder binaryPathName = new StringBuilder(string.Format("\"{0}\"", ExecutablePath));
                    // add arguments
                    if (Arguments != null)
                    {
                        foreach (string argument in Arguments)
                        {
                            binaryPathName.Append(" ");
                            binaryPathName.Append(argument);
                        }
                    }
                    // Get running process
                    System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
                    // Get Source
                    string source = process.MainModule.FileName;
                    // Set service key properties
                    myServiceKey.SetValue("DisplayName", ServiceName);
                    // SetValue throws on a null Description, since the registry cannot store null.
                    // The one-argument constructor leaves it null, so only the full constructor can
                    // install.
                    myServiceKey.SetValue("Description", Description);
                    myServiceKey.SetValue("ErrorControl", (int)ManagedInstaller.ErrorModes.UserNotified);
                    myServiceKey.SetValue("ImagePath", binaryPathName.ToString());
                    myServiceKey.SetValue("ObjectName", Account ?? "LocalSystem");
                    // The service is always created as ManualStart. The requested mode is applied
                    // afterwards by SetStartupMode.
                    myServiceKey.SetValue("Start", (int)ManagedInstaller.StartModes.ManualStart);
                    myServiceKey.SetValue("Type", (int)ManagedInstaller.ServiceTypes.Win32OwnProcess);
                    // Prerequisite Services
                    if (PrerequisiteServices != null && PrerequisiteServices.Length > 0)
                    {
                        // DependOnService is written as a plain string built by ArrayUtility, not
                        // as a REG_MULTI_SZ array.
                        string services = ArrayUtility.CharacterArraySeperate(PrerequisiteServices, PrerequisiteServices.Length);
                        myServiceKey.SetValue("DependOnService", services);
                    }
                    // The password is never kept in the service key
                    if (string.Compare(Account, "LocalSystem", true) != 0)
                    {
                        myServiceKey.DeleteValue("Password", false);
                    }
                    // Close the key
                    myServiceKey.Close();

                    // Add the event log (Necessary for win2003) and set the source
                    using (RegistryKey eventKey = systemKey.OpenSubKey("EventLog", true))
                    {
                        using (RegistryKey eventLog = eventKey.CreateSubKey(EventLog.Logs.Application))
                        {
                            using (RegistryKey defaultSource = eventLog.CreateSubKey(ServiceName))
                            {
                                defaultSource.SetValue("EventMessageFile", source);
                                // 7 combines the Error (1), Warning (2) and Information (4) event
                                // types.
                                defaultSource.SetValue("TypesSupported", 7);
                            }
                            using (RegistryKey security = eventLog.CreateSubKey(EventLog.Security))
                            {
                                using (RegistryKey service = security.CreateSubKey(ServiceName))
                                {
                                    service.SetValue("EventMessageFile", source);
                                    service.SetValue("TypesSupported", 7);
                                }
                            }
                        }
                    }
                }
            }
            // Set the desired startup mode
			SerivceControl.SetStartupMode(ServiceName, this.StartupMode);
            // Now wait for it, just for completness sake
            // We have to do this, or else installutil wouldn't work
            // since it creates a serviceprocessinstaller that uses
            // servicecontroller.
            if (wait)
            {
                // Keep trying to see if the service was installed, after 20 seconds, through up an error.
                int i = 0;
                // 80 attempts × 250 ms gives about 20 seconds. Reading Status succeeds once the
                // SCM knows the service, which ends the wait.
                while (i < 80)
                {
                    using (ServiceController controller = new ServiceController(this.ServiceName))
                    {
                        try
                        {
                            ServiceControllerStatus status = controller.Status;
                            return;
                        }
                        catch (Exception)
                        {
                            try
                            {
                                controller.Close();
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex);
                            }
                            Thread.Sleep(250);
                            i++;
                            continue;
                        }
                    }
                }
                // The registry entries stay in place when this timeout throws.
                throw new InvalidProgramException("Service register timed out.");
            }

        }
        #endregion
        #region Uninstaller
        /// <summary>
		///  Goes through the sequence of steps to uninstall the service cleanly.
		/// </summary>
		public void Uninstall()
		{
			Uninstall(false);
		}

        /// <summary>
        /// Goes through the sequence of steps to uninstall the service cleanly.
        /// </summary>
        /// <param name="wait">if set to <c>true</c> [wait].</param>
		public void Uninstall(bool wait)
		{
			// An exception here means the key could not be opened, for example without admin
			// rights. A null systemKey would then throw NullReferenceException on the next line.
			using (RegistryKey systemKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\Services", ServiceName), true))
			{
				using (RegistryKey myServiceKey = systemKey.OpenSubKey(ServiceName, true))
				{
                    if (myServiceKey != null)
                    {
                        using (ServiceController controller = new ServiceController(ServiceName))
                        {
                            // If the service isn't stopped, stop it.
                            if (controller.Status != ServiceControllerStatus.Stopped)
                            {
                                // Kill the Service
                                try
                                {
                                    // Stop is requested but not waited for, so the key below may
                                    // be deleted while the service is still stopping.
                                    controller.Stop();
                                }
                                catch (Exception)
                                {
                                    // Nothing, could be not running etc
                                }
                            }
                        }
                        // Kill all the things
                        myServiceKey.DeleteValue("DisplayName", false);
                        myServiceKey.DeleteValue("Description", false);
                        myServiceKey.DeleteValue("ErrorControl", false);
                        myServiceKey.DeleteValue("ImagePath", false);
                        myServiceKey.DeleteValue("ObjectName", false);
                        myServiceKey.DeleteValue("Start", false);
                        myServiceKey.DeleteValue("Type", false);
                        myServiceKey.DeleteValue("DependOnService", false);
                        myServiceKey.DeleteValue("Password", false);
                        myServiceKey.DeleteValue("DelayedAutostart", false);
                        // Close the key so we can kill the parent
                        myServiceKey.Close();
                        // DeleteSubKeyTree also removes subkeys such as Enum or Security that remain
                        // under the service key.
                        systemKey.DeleteSubKeyTree(ServiceName);
                    }
				}
				// The EventLog key is opened read-only. Only the Application child is reopened
				// writable, for the deletes.
				using (RegistryKey eventKey = systemKey.OpenSubKey("EventLog"))
				{
					using (RegistryKey eventLog = eventKey.OpenSubKey(EventLog.Logs.Application, true))
					{
						eventLog.DeleteSubKey(ServiceName, false);
						// The Security subkey is looked up beneath Application, which is the same
						// place Install created it.
						using(RegistryKey security = eventLog.OpenSubKey(EventLog.Security, true))
						{
							security.DeleteSubKey(ServiceName, false);
						}
					}
				}
			}
			// Now wait until it is removed.
            // Wait for it, keep trying to see if the service was uninstalled,
            // after 20 seconds, through up an error. Loop can be broken
            // by setting wait to false.
            if (wait)
            {
                // Keep trying to see if the service was removed, after 20 seconds, through up an error.
                int i = 0;
                // This is the reverse of the install wait. The loop ends when reading Status
                // throws, meaning the SCM no longer knows the service. It gives up after about 20
                // seconds (80 × 250 ms).
                while (i < 80)
                {
                    using (ServiceController controller = new ServiceController(ServiceName))
                    {
                        try
                        {
                            ServiceControllerStatus status = controller.Status;
                            Thread.Sleep(250);
                            i++;
                            continue;
                        }
                        catch (Exception)
                        {
                            try
                            {
                                controller.Close();
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex);
                            }
                            return;
                        }
                    }
                }
                throw new InvalidProgramException("Service register timed out.");
            }
		}
		#endregion
        #region enums
		/// <summary>
		/// Enum for the start mode types of service.
		/// </summary>
		public enum StartModes 
		{
			/// <summary>
			/// These numbers are the values stored in the Start registry value.
			/// </summary>
			BootStart=0,
			SystemStart=1,
			AutomaticStart=2,
			ManualStart=3,
			ServiceDisabled=4
		};

        /// <summary>
		/// Enum for the service types.
		/// </summary>
		public enum ServiceTypes
		{
			DeviceDriver = 1,
			FileSystemDriver = 2,
			Adapter = 4,
			RecognizerDriver = 8,
			/// <summary>
			/// 16 is stored as Type for every service this class installs.
			/// </summary>
			Win32OwnProcess = 16,
			Win32ShareProcess = 32,
			Win32 = 48,
			InteractiveProcess = 256,
			Win32InteractiveProcess = 272 // own process that allows gui interaction
        };
        /// <summary>
        /// Enum for error modes.
        /// </summary>
		public enum ErrorModes
		{
			 UserNotified=1,
		     SystemNotified=2
		};
        #endregion
        #endregion
    }
}
