using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Environment
{
	/// <summary>
	/// Static class that can be used to retrieve various information about the current machine.
	/// </summary>
	public static class Machine
	{
		/// <summary>
		/// Determines whether to use the internal telemetry site or the public one.
		/// </summary>
		public static bool UseInternalTelemetrySite(string clientId)
		{
			// Any exception in the checks below is logged and treated as "use the public site".
			try
			{
				// The forced setting wins over every clientId test and is checked before clientId
				// is touched.
				if (Settings.Shared.IsSet("ForceTelemetryToInternalSite"))
					return true;

				// Any clientId containing ":SMB" anywhere qualifies, not only as a suffix.
				if (clientId.Contains(":SMB"))
					return true;

				if (clientId == "4006453648" ||
					clientId == "4000248804")
					return true;
			}
			catch (Exception ex)
			{
				Diagnostics.Log.Exception(ex);
			}

			return false;
		}

		/// <summary>
		/// Returns true if an update is in progress.
		/// </summary>
		public static bool IsUpdateInProgress()
		{
			try
			{
				// The marker file is removed before the setting is read, unless
				// "DontDeleteUpdateInProgress" is set. Failures to delete are deliberately
				// ignored.
				if (!Settings.Shared.IsSet("DontDeleteUpdateInProgress"))
					System.IO.File.Delete(System.IO.Path.Combine(Settings.Shared.GetPath(), "UpdateInProgress"));
			}
			catch (Exception)
			{
			}

			bool UpdateInProgress = Settings.Shared.IsSet("UpdateInProgress");

			if (UpdateInProgress == true)
				Diagnostics.Log.Information("Update in Progress.");

			return UpdateInProgress;
		}

		/// <summary>
		/// Schedules the current application to exit after the specified delay (1 minute by default).
		/// </summary>
		public static void ExitApplicationAfterDelay(Form parent, int delayInMinutes = 1, bool showWarning = true)
		{
			// The exit timer runs on a thread-pool thread, so it keeps counting while the warning
			// dialog below is open. The process exits even if nobody dismisses it.
			System.Threading.Tasks.Task.Run(() =>
			{
				// For example, delayInMinutes = 2 gives 2 * 60 * 1000 = 120000 ms.
				System.Threading.Thread.Sleep(delayInMinutes * 60 * 1000); // convert to milliseconds

				Application.Exit();
				// Application.Exit only asks the forms to close. Environment.Exit(0) then ends the
				// process even if a form refuses or a foreground thread is still running.
				System.Environment.Exit(0);
			});

			if (showWarning)
				MessageBox.Show(parent, string.Format("System will be updated in {0} minutes.", delayInMinutes), "Impending Software Update", MessageBoxButtons.OK);
		}

		/// <summary>
		/// Displays a prompt explaining that the machine will be logged off after the specified delay.
		/// </summary>
		public static void LogoffMachineAfterDelay(Form parent, int delayInMinutes = 15, bool showWarning = true)
		{
			// With a debugger attached, the delay is shortened to 3 minutes whatever the caller
			// passed.
			if (System.Diagnostics.Debugger.IsAttached)
				delayInMinutes = 3;

			ImpendingUpdate.Show(parent, delayInMinutes);
		}

		/// <summary>
		/// Returns true if the application is running in "Sage Cloud" mode.
		/// </summary>
		public static bool IsSageCloud()
		{
			// "SimulateNotSageCloud" is checked first, so it wins when both simulate settings are
			// set.
			if (Settings.Shared.IsSet("SimulateNotSageCloud"))
				return false;
			if (Settings.Shared.IsSet("SimulateSageCloud"))
				return true;

			bool Mode = false;
			string Env = System.Environment.GetEnvironmentVariable("SAGE_CLOUD");

			// Only the exact value "1" counts. "true", " 1" or "01" leave the mode off.
			if (!string.IsNullOrEmpty(Env) && Env == "1")
				Mode = true;

			return Mode;
		}

		/// <summary>
		/// Returns true if the application has been set to install "Sage Cloud" mode for the customer.
		/// </summary>
		public static bool IsSageCloudInstall()
		{
			// Here the positive simulation is checked first, the reverse of IsSageCloud, so
			// "SimulateSageCloudInstall" wins when both are set.
			if (Settings.Shared.IsSet("SimulateSageCloudInstall"))
				return true;
			if (Settings.Shared.IsSet("SimulateNotSageCloudInstall"))
				return false;

			bool SageCloudInstall = false;
			string SageCloudInstallEnv = System.Environment.GetEnvironmentVariable("SAGE_CLOUD_INSTALL");

			if (!string.IsNullOrEmpty(SageCloudInstallEnv) && SageCloudInstallEnv == "1")
				SageCloudInstall = true;

			return SageCloudInstall;
		}

		/// <summary>
		/// Returns true if the application is set to use SqlAuthorization when connecting to the database
		/// </summary>
		public static bool SageCloudUsesSQLAuthorization()
		{
			if (Settings.Shared.IsSet("SimulateSageCloudUsesSQLAuthorization"))
				return true;
			if (Settings.Shared.IsSet("SimulateNotSageCloudUsesSQLAuthorization"))
				return false;

			// With neither setting present the answer is true. Only
			// "SimulateNotSageCloudUsesSQLAuthorization" makes it false.
			return true;
		}

		/// <summary>
		/// Returns true if the machine is controlled by Sage.
		/// </summary>
		public static bool IsSageControlled()
		{
			string organization = Organization();
			// The comparison is exact and case-sensitive. "Sage Software, Inc." matches, but "Sage
			// Software Inc" does not.
			return (organization == "Sage Software" || organization.StartsWith("Sage Software,"));
		}

		/// <summary>
		/// Returns the organization that the machine is licensed to.
		/// </summary>
		public static string Organization()
		{
			return Registry.GetValue_LocalMachine64<string>(@"Software\Microsoft\Windows NT\CurrentVersion", "RegisteredOrganization", "");
		}

		/// <summary>
		/// Returns the owner that the machine is licensed to.
		/// </summary>
		public static string Owner()
		{
			return Registry.GetValue_LocalMachine64<string>(@"Software\Microsoft\Windows NT\CurrentVersion", "RegisteredOwner", "");
		}

		/// <summary>
		/// Returns the name of the machine.
		/// </summary>
		public static string Name()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return WMI.GetValue<string>("Win32_ComputerSystem", "Name", System.Environment.MachineName);
			}
		}

		/// <summary>
		/// Returns the manufacturer of the machine.
		/// </summary>
		public static string Manufacturer()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return WMI.GetValue<string>("Win32_ComputerSystem", "Manufacturer", "Unknown machine model.");
			}
		}

		/// <summary>
		/// Returns the model of the machine.
		/// </summary>
		public static string Model()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return WMI.GetValue<string>("Win32_ComputerSystem", "Model", "Unknown machine model.");
			}
		}

		/// <summary>
		/// Returns the UUID (Universal Unique Identifier) of the machine.
		/// </summary>
		public static Guid UUID()
		{
			using (new Diagnostics.ScopeLogger())
			{
				lock (UUID_cache_lock)
				{
					// Guid.Empty marks "not yet read". If the lookup yields an empty GUID, every
					// call queries again.
					if (UUID_cache == Guid.Empty)
						UUID_cache = Guid.Parse(WMI.GetValue<string>("Win32_ComputerSystemProduct", "UUID", Guid.Empty.ToString()));

					return UUID_cache;
				}
			}
		}

		#region Security Center

		/// <summary>
		/// Returns the name of the anti-virus product installed or an empty string if none are installed.
		/// </summary>
		public static string GetAntiVirusProduct()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return GetSecurityCenterProduct("AntiVirus");
			}
		}

		/// <summary>
		/// Returns the name of the firewall product installed or an empty string if none are installed.
		/// </summary>
		public static string GetFirewallProduct()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return GetSecurityCenterProduct("Firewall");
			}
		}

		/// <summary>
		/// Returns the name of the anti-spyware product installed or an empty string if none are installed.
		/// </summary>
		public static string GetAntiSpywareProduct()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return GetSecurityCenterProduct("AntiSpyware");
			}
		}

		#endregion Security Center

		/// <summary>
		/// Returns true if crash dumps are enabled.
		/// </summary>
		public static bool CrashDumpEnabled()
		{
			using (new Diagnostics.ScopeLogger())
			{
				// A missing value defaults to 1, so an absent setting reports crash dumps as
				// enabled.
				return Registry.GetValue_LocalMachine<int>(@"SYSTEM\CurrentControlSet\Control\CrashControl", "CrashDumpEnabled", 1) != 0;
			}
		}

		/// <summary>
		/// Returns true if ODBC tracing is enabled.
		/// </summary>
		public static bool IsODBCTracingEnabled()
		{
			using (new Diagnostics.ScopeLogger())
			{
				try
				{
					// 32-bit
					bool Trace = false;
					// This reads the 32-bit view under Wow6432Node in HKLM and then the current
					// user's key. Either one set to "1" gives true.
					using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\ODBC\ODBC.INI\ODBC"))
					{
						if (key != null)
						{
							object value = key.GetValue("Trace");
							if (value != null)
							{
								// Only string values are recognised. A DWORD "Trace" value is
								// treated as not tracing.
								string tracing = value as string;
								if (tracing != null)
									Trace = tracing.Equals("1", StringComparison.OrdinalIgnoreCase);
							}
						}
					}

					// current user
					bool UserTrace = false;
					using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\ODBC"))
					{
						if (key != null)
						{
							object value = key.GetValue("Trace");
							if (value != null)
							{
								string tracing = value as string;
								if (tracing != null)
									UserTrace = tracing.Equals("1", StringComparison.OrdinalIgnoreCase);
							}
						}
					}


					return Trace || UserTrace;
				}
				catch (Exception ex)
				{
					Diagnostics.Log.Exception(ex);
				}

				Diagnostics.Log.Warning("Failed to determine if 32-bit ODBC Tracing is enabled. Assuming “False”.");
				return false;
			}
		}

		/// <summary>
		/// Returns the uptime of the machine.
		/// </summary>
		public static TimeSpan Uptime()
		{
			using (new Diagnostics.ScopeLogger())
			{
				// Get the current 64-bit number of ticks
				return TimeSpan.FromMilliseconds(GetTickCount64());
			}
		}

		/// <summary>
		/// Returns the User Account Control (UAC) setting.
		/// </summary>
		public static UACLevel UAC()
		{
			using (new Diagnostics.ScopeLogger())
			{
				try
				{
					// The int converts implicitly to UACLevel. The -1 default and any value
					// outside 0 to 3 become UACLevel.Unknown.
					return Registry.GetValue_LocalMachine<int>(@"Software\Microsoft\Windows\CurrentVersion\Policies\System", "EnableLUA", -1);
				}
				catch (Exception ex)
				{
					Diagnostics.Log.Exception(ex);
				}

				Diagnostics.Log.Warning("Failed to determine UAC level. Assuming \"Default\".");
				return UACLevel.Default;
			}
		}

		/// <summary>
		/// Returns true if the current machine is in a Workgroup.
		/// </summary>
		public static bool IsWorkgroup()
		{
			using (new Diagnostics.ScopeLogger())
			{
				// Only role 0 counts, so a standalone server (role 2) is neither a workgroup
				// machine nor a domain member.
				return DomainRole == 0; // standalone workstation
			}
		}

		/// <summary>
		/// Returns true iff the machine's role is a Domain Controller ("PDC" or "BDC")
		/// </summary>
		public static bool IsDomainController()
		{
			using (new Diagnostics.ScopeLogger())
			{
				if (Settings.Shared.IsSet("SimulateDomainController"))
					return true;

				return DomainRole == 4 || DomainRole == 5; // primary or backup domain controller
			}
		}

		/// <summary>
		/// Returns true if the current machine is joined to a Domain.
		/// </summary>
		public static bool IsDomainMember()
		{
			using (new Diagnostics.ScopeLogger())
			{
				// The domain-controller simulation also makes the machine report as a domain
				// member.
				if (Settings.Shared.IsSet("SimulateDomainController"))
					return true;

				return DomainRole == 1 // member workstation
					|| DomainRole == 3 // member server
					|| DomainRole == 4 // primary domain controller
					|| DomainRole == 5; // backup domain controller
			}
		}

		/// <summary>
		/// Returns true if the current machine is a virtual machine.
		/// </summary>
		public static bool VirtualMachine()
		{
			using (new Diagnostics.ScopeLogger())
			{
				if (Settings.Application.IsSet("SimulateVirtualMachine"))
					return true;

				string manufacturerValue = WMI.GetValue<string>("Win32_ComputerSystem", "Manufacturer", "").ToLowerInvariant();
				string modelValue = WMI.GetValue<string>("Win32_ComputerSystem", "Model", "").ToLowerInvariant();
				// Both strings are lowered first, so the literals here must stay lowercase.
				return ((manufacturerValue == "microsoft corporation") && modelValue.Contains("virtual")) ||
						manufacturerValue.Contains("vmware") ||
						modelValue == "virtualbox" ||
						CPUName().StartsWith("QEMU Virtual CPU", StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Returns the name of the CPU.
		/// </summary>
		public static string CPUName()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return WMI.GetValue<string>("Win32_Processor", "Name", "Unknown CPU");
			}
		}

		/// <summary>
		/// Returns the the total amount of physical memory in bytes installed on the system.
		/// </summary>
		public static ulong TotalPhysicalMemoryInBytes()
		{
			using (new Diagnostics.ScopeLogger())
			{
				return WMI.GetValue<ulong>("Win32_ComputerSystem", "TotalPhysicalMemory", 1024UL * 1024UL);
			}
		}

		/// <summary>
		/// Returns the the total amount of physical memory in megabytes (2^20) installed on the system.
		/// </summary>
		public static int TotalPhysicalMemoryInMB()
		{
			using (new Diagnostics.ScopeLogger())
			{
				//We want to make sure that this is calculated to be the same as what the ditributed plugin installer calculates (if this is being calculated during installation)
				return Convert.ToInt32((Math.Round(TotalPhysicalMemoryInBytes() / 1024.0m / 1024.0m / 1024.0m)) * 1024);
			}
		}

		/// <summary>
		/// Returns the the total amount of physical memory in gigabytes (2^30) installed on the system.
		/// </summary>
		public static int TotalPhysicalMemoryInGB()
		{
			using (new Diagnostics.ScopeLogger())
			{
				//We are calculating this with physical memory in MB because we want the number to match the one computed in the distributed plugin installer
				return TotalPhysicalMemoryInMB() / 1024;
			}
		}

		/// <summary>
		/// Gets the available free space on the operating system drive
		/// </summary>
		public static int SystemDriveAvailableFreeSpaceInGB
		{
			get
			{
				using (new Sage.Diagnostics.ScopeLogger())
				{
					if (Settings.Application.IsSet("SimulateLowSystemDiskSpace"))
					{
						// The setting's value is the simulated free space in whole GB. Text that
						// is not an integer throws FormatException.
						int osDiskSimulatedAvailableGB = Convert.ToInt32(Settings.Application.GetSetting("SimulateLowSystemDiskSpace"), System.Globalization.CultureInfo.InvariantCulture);
						Diagnostics.Log.Diagnostic(string.Format("Application global setting \"SimulateLowSystemDiskSpace\" is set to {0} GB.", osDiskSimulatedAvailableGB));
						return osDiskSimulatedAvailableGB;
					}

					System.IO.DriveInfo osDisk = new System.IO.DriveInfo(System.IO.Path.GetPathRoot(System.Environment.SystemDirectory));
					// Convert.ToInt32 on a decimal rounds to nearest, with halves going to even.
					// For example, 12.5 GB gives 12 and 13.5 GB gives 14.
					return Convert.ToInt32((decimal)osDisk.AvailableFreeSpace / 1024 / 1024 / 1024, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		#region Private

		[DllImport("kernel32", EntryPoint = "GetTickCount64")]
		static extern UInt64 GetTickCount64();

		private static string GetSecurityCenterProduct(string productName)
		{
			using (new Diagnostics.ScopeLogger())
			{
				// A non-empty "Simulate<productName>" setting replaces the real query entirely.
				string simulatedProduct = Settings.Application.GetSetting($"Simulate{productName}");
				if (!string.IsNullOrEmpty(simulatedProduct))
				{
					Diagnostics.Log.Diagnostic($"Application global setting “Simulate{productName}” is set to “{simulatedProduct}”.");
					return simulatedProduct;
				}

				string product = "";

				try
				{
					using (var searcher = new System.Management.ManagementObjectSearcher($@"\\{System.Environment.MachineName}\root\SecurityCenter2", $"Select * from {productName}Product"))
					{
						if (searcher != null)
						{
							using (System.Management.ManagementObjectCollection instances = searcher.Get())
							{
								if (instances != null)
								{
									// When several products are registered, the last one
									// enumerated with a displayName is returned.
									foreach (System.Management.ManagementObject instance in instances)
									{
										if (instance != null)
										{
											object value = instance["displayName"];
											if (value != null)
												product = value.ToString();
										}
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					Diagnostics.Log.Exception(ex);
					// An empty result can mean either that no product is installed or that the
					// query failed.
					Diagnostics.Log.Warning($"Failed to determine the name of the installed {productName} product (or none is installed).");
				}

				return product;
			}
		}

		private static Guid UUID_cache = Guid.Empty;
		private static readonly object UUID_cache_lock = new object();
		/// <summary>
		/// 9999 means "not yet read". It is also the fallback, so a failed lookup is retried on the
		/// next access.
		/// </summary>
		private static ushort DomainRole_Cache = 9999; // unknown role
		private static readonly object DomainRole_Cache_lock = new object();

		static ushort DomainRole
		{
			get
			{
				lock (DomainRole_Cache_lock)
				{
					if (DomainRole_Cache == 9999)
						DomainRole_Cache = WMI.GetValue<ushort>("Win32_ComputerSystem", "DomainRole", 9999);

					return DomainRole_Cache;
				}
			}
		}

		#endregion Private

		/// <summary>
		/// Contains a set of possible values for the User Account Control (UAC) setting.
		/// </summary>
		public class UACLevel
		{
			/// <summary>
			/// Parse a UAC level from a string
			/// </summary>
			public static implicit operator UACLevel(string level)
			{
				// Matching ignores case and spaces, so "Default Without Screen Dimming" parses.
				// Unrecognised text gives Unknown.
				switch (level.ToLowerInvariant().Replace(" ", string.Empty))
				{
					case "disabled":
						return Disabled;
					case "defaultwithoutscreendimming":
						return DefaultWithoutScreenDimming;
					case "default":
						return Default;
					case "always":
						return Always;
				}

				return Unknown;
			}

			/// <summary>
			/// Parse a UAC level from an integer
			/// </summary>
			public static implicit operator UACLevel(int level)
			{
				switch (level)
				{
					case 0:
						return Disabled;
					case 1:
						return DefaultWithoutScreenDimming;
					case 2:
						return Default;
					case 3:
						return Always;
				}

				return Unknown;
			}

			/// <summary>
			/// Convert to a string representation
			/// </summary>
			public static implicit operator string(UACLevel level)
			{
				// Must stay in step with the int conversion above, so a level survives a round
				// trip through both conversions.
				switch (level.Level)
				{
					case 0:
						return "Disabled";
					case 1:
						return "Default without screen dimming";
					case 2:
						return "Default";
					case 3:
						return "Always";
				}

				return "Unknown";
			}

			/// <summary>
			/// Convert to an int representation
			/// </summary>
			public static implicit operator int(UACLevel level)
			{
				return level.Level;
			}

			public override string ToString()
			{
				return (string)this;
			}

			/// <summary>Possible value for "UAC() == "</summary>
			public static readonly UACLevel Unknown = new UACLevel(-1);
			/// <summary>Possible value for "UAC() == "</summary>
			public static readonly UACLevel Disabled = new UACLevel(0);
			/// <summary>Possible value for "UAC() == "</summary>
			public static readonly UACLevel DefaultWithoutScreenDimming = new UACLevel(1);
			/// <summary>Possible value for "UAC() == "</summary>
			public static readonly UACLevel Default = new UACLevel(2);
			/// <summary>Possible value for "UAC() == "</summary>
			public static readonly UACLevel Always = new UACLevel(3);

			private UACLevel(int level)
			{
				Level = level;
			}

			// hide the default constructor
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			private UACLevel() { }

			private int Level { get; set; }
		}
	}
}
