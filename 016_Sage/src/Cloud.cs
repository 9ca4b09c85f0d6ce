/*
 * Gathers helpers for a cloud-hosted desktop deployment: drive and backup locations taken from
 * environment variables and settings overrides, drive readiness probes, role-code conversions,
 * Azure Key Vault lookups with a local JSON fallback, login management over a local HTTP service,
 * and a file-based request/response channel between a client process and an assistant process.
 * Login forwards to LoginServiceClient, which opens a fresh HttpClient per call and passes the
 * caller's email as a header. The file channel works in pairs: VM creates a session marker file,
 * the Assistant's watcher reacts by creating the request and response files, and then each side
 * polls its input file and writes one message at a time to its output file. The Key Vault getters
 * share one cached SecretClient guarded by a lock.
 */
using Azure.Core;
using Azure.Identity;
using Azure.Security.KeyVault.Secrets;
using Microsoft.Win32;
using Registry = Microsoft.Win32.Registry;
using Newtonsoft.Json;
using Sage.Diagnostics;
using Sage.Environment;
using Sage.ExtensionMethods;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using static Sage.Cloud.AzureKeyVault;
using System.Security.AccessControl;

namespace Sage
{
	// This class contains features that support Sage Cloud.
	public static class Cloud
	{
		public static readonly string Security_Bootstrap = "Security_Bootstrap";

		/// <summary>
		/// Resolves the backup folder from the UNC path mapped to the backup drive letter, or else
		/// from a file.core.windows.net host built from the machine name. Example: on a dev machine
		/// named HOST-0 with no mapping, the name becomes HOST and the result is
		/// \\HOSTs100contdev.file.core.windows.net\HOST\Backups. A BackupDriveOverride setting
		/// replaces the whole result, including the Backups subfolder.
		/// </summary>
		public static string NetworkBackupLocation()
		{
			// Only the first character of BackupDriveRoot is used, so a root such as E:\Stuff
			// still looks up the mapping for drive E.
			string networkBackupLocation = Sage.Environment.FileShare.GetMappedDriveUNCPath(BackupDriveRoot[0]);
			// The UNC naming setting forces the computed host even when a mapping exists.
			if (string.IsNullOrEmpty(networkBackupLocation) || Settings.Shared.IsSet("UseUNCNamingConventionForNetworkBackupLocation"))
			{
				string machineName = System.Environment.MachineName;
				// Strips a trailing -0 only on dev machines; other suffixes are kept whole.
				if (IsDevMachine() && machineName.EndsWith("-0"))
				{
					machineName = machineName.Substring(0, machineName.Length - 2);
				}

				networkBackupLocation = "\\\\" + machineName + "s100cont" + (Cloud.IsDevMachine() ? "dev" : "") + ".file.core.windows.net\\" + machineName;
			}
			networkBackupLocation = Path.Combine(networkBackupLocation, "Backups");
			if (!string.IsNullOrEmpty(Settings.Shared.GetSetting("BackupDriveOverride")))
			{
				networkBackupLocation = Settings.Shared.GetSetting("BackupDriveOverride");
			}
			Log.Diagnostic("NetworkBackupLocation returns “" + networkBackupLocation + "”.");
			return networkBackupLocation;
		}

		/// <summary>
		/// Falls back to D:\ when neither the environment variable nor the setting is present. Only
		/// the first character of the variable is kept, so a value of E or E:\Data both give E:\.
		/// The DataDriveOverride setting wins over both and is returned exactly as written.
		/// </summary>
		public static string DataDriveRoot
		{
			get
			{
				string dataDrive = @"D:\";

				// Sage Cloud assigns an environment variable for DataDrive.
				string? environmentVariable = System.Environment.GetEnvironmentVariable(@"SAGE_CLOUD_DATADRIVE");
				if (!string.IsNullOrEmpty(environmentVariable))
				{
					dataDrive = $@"{environmentVariable[0]}:\";
				}

				// Provide a way to override the value.
				if (!string.IsNullOrEmpty(Settings.Shared.GetSetting("DataDriveOverride")))
				{
					dataDrive = Settings.Shared.GetSetting("DataDriveOverride");
				}

				Log.Diagnostic("DataDriveRoot returns “" + dataDrive + "”.");
				return dataDrive;
			}
		}

		/// <summary>
		/// Uses the same precedence as DataDriveRoot with B:\ as the default: the setting, then the
		/// first letter of the environment variable, then the default. Nothing is cached, so each
		/// read queries the environment and settings again and writes a diagnostic log line.
		/// </summary>
		public static string BackupDriveRoot
		{
			get
			{
				string backupDrive = @"B:\";

				// Sage Cloud assigns an environment variable for BackupDrive.
				string? environmentVariable = System.Environment.GetEnvironmentVariable(@"SAGE_CLOUD_BACKUPDRIVE");
				if (!string.IsNullOrEmpty(environmentVariable))
				{
					backupDrive = $@"{environmentVariable[0]}:\";
				}

				// Provide a way to override the value.
				if (!string.IsNullOrEmpty(Settings.Shared.GetSetting("BackupDriveOverride")))
				{
					backupDrive = Settings.Shared.GetSetting("BackupDriveOverride");
				}

				Log.Diagnostic("BackupDriveRoot returns “" + backupDrive + "”.");
				return backupDrive;
			}
		}

		/// <summary>
		/// Uses the same scheme with T:\ as the default and TempDriveOverride as the overriding
		/// setting.
		/// </summary>
		public static string TempDriveRoot
		{
			get
			{
				string tempDrive = @"T:\";

				// Sage Cloud assigns an environment variable for TempDrive.
				string? environmentVariable = System.Environment.GetEnvironmentVariable(@"SAGE_CLOUD_TEMPDRIVE");
				if (!string.IsNullOrEmpty(environmentVariable))
				{
					tempDrive = $@"{environmentVariable[0]}:\";
				}

				// Provide a way to override the value.
				if (!string.IsNullOrEmpty(Settings.Shared.GetSetting("TempDriveOverride")))
				{
					tempDrive = Settings.Shared.GetSetting("TempDriveOverride");
				}

				Log.Diagnostic("TempDriveRoot returns “" + tempDrive + "”.");
				return tempDrive;
			}
		}

		[Conditional("DEBUG")]
		private static void DefaultBackupDriveToC(ref string drive)
		{
			if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("SAGE_CLOUD_BACKUPDRIVE")))
			{
				drive = @"C:\";
			}
		}

		[Conditional("DEBUG")]
		private static void DefaultTempDriveToC(ref string drive)
		{
			if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("SAGE_CLOUD_TEMPDRIVE")))
			{
				drive = @"C:\";
			}
		}

		[Conditional("DEBUG")]
		private static void DefaultDataDriveToC(ref string drive)
		{
			if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("SAGE_CLOUD_DATADRIVE")))
			{
				drive = @"C:\";
			}
		}

		[Conditional("DEBUG")]
		private static void DefaultBackupDriveToCShare(ref string drive)
		{
			if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("SAGE_CLOUD_BACKUPDRIVE")))
			{
				drive = @"\\" + System.Environment.MachineName + @"\C$\Backups";
			}
		}

		/// <summary>
		/// Probes the fixed letters B, C, D and T in turn. Each result is stored before the final
		/// AND, so every probe runs even after an earlier one fails. With one-second delays the
		/// worst case is about 180 + 120 + 120 + 120 attempts, roughly nine minutes. B and T must
		/// also accept a test write; C and D only need to report ready.
		/// </summary>
		public static bool AreDrivesReady()
		{
			try
			{
				// Gives the backup drive 180 one-second attempts instead of the default 120.
				int retries = 180;
				bool backupDriveReady = IsDriveReadyAndWritable('B', retries);
				bool cDriveReady = IsDriveReady('C');
				bool dDriveReady = IsDriveReady('D');
				bool tempDriveReady = IsDriveReadyAndWritable('T');
				return backupDriveReady && cDriveReady && dDriveReady && tempDriveReady;
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
				return true;
			}
		}

		/// <summary>
		/// Waits for the drive through IsDriveReady at one-second intervals, then checks that it is
		/// writable by creating a uniquely named file in the drive root and writing two bytes. An
		/// exception during the write is logged and gives false. A drive that never becomes ready
		/// gives false without any write attempt.
		/// </summary>
		public static bool IsDriveReadyAndWritable(char driveLetter, int retries = 120)
		{
			bool ready = false;

			if (IsDriveReady(driveLetter, retries, 1000))
			{
				Log.Diagnostic($"{driveLetter} is ready.");
				try
				{
					// A fresh GUID in the name keeps concurrent probes from colliding, and
					// DeleteOnClose removes the file when the using block disposes the stream.
					using (var fileStream = new FileStream($@"{driveLetter}:\WriteTest_{Guid.NewGuid()}.txt", FileMode.Create, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, 4096, FileOptions.DeleteOnClose))
					{
						fileStream.WriteByte(79); // byte for 'O'.
						fileStream.WriteByte(75); // byte for 'K'.

						Log.Diagnostic($"{driveLetter} is writable.");
						ready = true;
					}
				}
				catch (Exception ex)
				{
					Log.Exception(ex);
					Log.Error($"{driveLetter} is not writable.");
				}
			}
			else
			{
				Log.Error($"{driveLetter} is not ready.");
			}

			return ready;
		}

		/// <summary>
		/// Polls DriveInfo.IsReady up to retries times and sleeps retryDelayInMilliseconds after
		/// each failed attempt, including the last one. A retries value of zero or less skips the
		/// loop and returns false at once. Exceptions from DriveInfo, for example for an invalid
		/// letter, are logged on each attempt and polling continues.
		/// </summary>
		public static bool IsDriveReady(char driveLetter, int retries = 120, int retryDelayInMilliseconds = 1000)
		{
			bool ready = false;

			try
			{
				// Post-decrement: retries = 3 runs the body three times, testing 3 > 0, 2 > 0 and
				// 1 > 0.
				while (retries-- > 0)
				{
					try
					{
						var cDrive = new DriveInfo(driveLetter.ToString());
						if (cDrive.IsReady)
						{
							ready = true;
							break;
						}
					}
					catch (Exception ex)
					{
						Log.Exception(ex);
					}
					Thread.Sleep(retryDelayInMilliseconds);
				}
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}
			return ready;
		}

		[Conditional("DEBUG")]
		private static void ShortTimeOut(ref int timeout)
		{
		}

		public static string Password
		{
			get
			{
				return SageID.GetUserSageIDSQLPassword();
			}
		}

		[SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
		public static string ToString(this RoleCode roleCodes)
		{
			List<string> roleCodeList = new List<string>();
			if ((roleCodes & RoleCode.CUST_OPT) == RoleCode.CUST_OPT)
			{
				roleCodeList.Add(nameof(RoleCode.CUST_OPT));
			}
			if ((roleCodes & RoleCode.CUST_USER) == RoleCode.CUST_USER)
			{
				roleCodeList.Add(nameof(RoleCode.CUST_USER));
			}
			if ((roleCodes & RoleCode.CUST_EXT) == RoleCode.CUST_EXT)
			{
				roleCodeList.Add(nameof(RoleCode.CUST_EXT));
			}
			return string.Join(",", roleCodeList);
		}

		[SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
		public static string[] ToStringArray(this RoleCode roleCodes)
		{
			List<string> roleCodeList = new List<string>();
			if ((roleCodes & RoleCode.CUST_OPT) == RoleCode.CUST_OPT)
			{
				roleCodeList.Add(nameof(RoleCode.CUST_OPT));
			}
			if ((roleCodes & RoleCode.CUST_USER) == RoleCode.CUST_USER)
			{
				roleCodeList.Add(nameof(RoleCode.CUST_USER));
			}
			if ((roleCodes & RoleCode.CUST_EXT) == RoleCode.CUST_EXT)
			{
				roleCodeList.Add(nameof(RoleCode.CUST_EXT));
			}
			return roleCodeList.ToArray();
		}

		[SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
		public static RoleCode ToRoleCodeEnum(this string s)
		{
			string[] parts = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			int result = 0;
			if (parts.Contains(nameof(RoleCode.CUST_OPT)))
			{
				result += 1;
			}
			if (parts.Contains(nameof(RoleCode.CUST_USER)))
			{
				result += 2;
			}
			if (parts.Contains(nameof(RoleCode.CUST_EXT)))
			{
				result += 4;
			}
			return (RoleCode)result;
		}

		[SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
		public static RoleCode ToRoleCodeEnum(this string[] parts)
		{
			int result = 0;
			if (parts.Contains(nameof(RoleCode.CUST_OPT)))
			{
				result += 1;
			}
			if (parts.Contains(nameof(RoleCode.CUST_USER)))
			{
				result += 2;
			}
			if (parts.Contains(nameof(RoleCode.CUST_EXT)))
			{
				result += 4;
			}
			return (RoleCode)result;
		}

		/// <summary>
		/// Combines the current machine name, a backslash and a fixed instance name, for example
		/// HOST1 followed by that suffix.
		/// </summary>
		public static string InstanceName
		{
			get
			{
				return System.Environment.MachineName + @"\" + @"SAGE100CON";
			}
		}

		public static string UserName
		{
			get
			{
				return SageID.GetUserSageIDEmail();
			}
		}

		/// <summary>
		/// Points the license-server registry values under HKEY_CURRENT_USER at the loopback
		/// address by writing a host and port, a configured flag and a fallback IP. CreateSubKey
		/// opens the key, or creates it if it is missing. Any failure is logged and not rethrown.
		/// </summary>
		public static void UseLocalHostForEntitlementServer()
		{
			try
			{
				RegistryKey productKey = Registry.CurrentUser.CreateSubKey(@"Software\Sage\Sage Master Builder v2\LicenseServerRegistry", true);
				productKey.SetValue("HostAndPort", "127.0.0.1:" + "48760");
				productKey = Registry.CurrentUser.CreateSubKey(@"Software\Sage\Sage Master Builder v2\LicenseServerRegistry", true);
				productKey.SetValue("IsConfigured", "True");
				productKey = Registry.CurrentUser.CreateSubKey(@"Software\Sage\Sage Master Builder v2\LicenseServerRegistry", true);
				productKey.SetValue("ServerFallbackIPAddress", "127.0.0.1");
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}
		}

		/// <summary>
		/// Writes the Explorer NoDrives policy under HKEY_LOCAL_MACHINE, which needs write access
		/// to that hive. Returns true both when hiding is skipped and when the value was written.
		/// Hiding is skipped on a dev machine, when DontHideDrives is set, or for the listed user
		/// domain compared ignoring case. Returns false only when opening or writing the key threw.
		/// </summary>
		public static bool HideLocalDisks()
		{
			if (IsDevMachine())
			{
				return true;
			}

			if (Settings.Shared.IsSet("DontHideDrives"))
			{
				return true;
			}

			if (System.Environment.UserDomainName.Equals("BEST", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			bool disksHidden = false;
			try
			{
				using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", true))
				{
					// https://support.microsoft.com/en-us/help/244728/how-to-restrict-access-to-drives-on-this-computer-by-using-the-getlog
					// 67108863 shows only my documents and no local drives.

					// All Drives are restricted
					key.SetValue("NoDrives", 0x3FFFFFF);
					disksHidden = true;
				}
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}
			return disksHidden;
		}

		public static bool IsSageCloud()
		{
			return Environment.Machine.IsSageCloud();
		}

		public static bool IsSageCloudInstall()
		{
			return Environment.Machine.IsSageCloudInstall();
		}

		public static bool UsesSQLAuthorization()
		{
			return Environment.Machine.SageCloudUsesSQLAuthorization();
		}

		/// <summary>
		/// Returns true when the simulation setting is set or when the user's email-format name
		/// ends with the fixed suffix. EndsWith without a comparison argument is culture-sensitive
		/// and case-sensitive.
		/// </summary>
		public static bool IsDevMachine()
		{
			if (Settings.Shared.IsSet("SimulateSageCloudDevMachine"))
			{
				return true;
			}

			string user = Sage.Environment.User.GetUserName_EmailFormat();
			return user.EndsWith("@devtenant.example");
		}

		/// <summary>
		/// Reads per-site values from a Key Vault whose name and secret names come from the machine
		/// name prefix. Two settings control the fallback. With both
		/// FastAzureKeyVaultOverrideValues and AzureKeyVaultOverrideValues set, values come
		/// straight from the local JSON file and the vault is not contacted. With only the second
		/// setting, the file is used after a vault request fails.
		/// </summary>
		public static class AzureKeyVault
		{
			/// <summary>
			/// Guards creation and replacement of the shared SecretClient.
			/// </summary>
			private static object KeyVaultSecreteClient_CacheLocker = new object();

			/// <summary>
			/// Stays null until the first vault lookup and is replaced whenever a caller passes
			/// useCache false.
			/// </summary>
			private static SecretClient? KeyVaultSecreteClient_Cache = null;

			/// <summary>
			/// Reads the secret &lt;site&gt;-apibaseuri, for example SITE1-apibaseuri on a machine
			/// named SITE1-APP. A RequestFailedException falls back to the override file when that
			/// setting is present. An AggregateException falls back only when every inner exception
			/// is a RequestFailedException and the setting is present; otherwise the aggregate is
			/// rethrown. Other exception types propagate unchanged.
			/// </summary>
			public static string GetAPIBaseUri(bool useCache = true)
			{
				using (new ScopeLogger("Trace"))
				{
					if (UseFastOverride() && HasOverrideFile())
					{
						// The fast path needs both settings; with the fast setting alone the vault
						// is still queried.
						return GetAzureKeyVaultOverrides().APIBaseURI;
					}

					try
					{
						string apiBaseUri = GetKeyVaultSecretClient(useCache).GetSecret(GetSiteInternalName() + "-apibaseuri").Value.Value;
						Log.Diagnostic("GetAPIBaseUri returns “" + apiBaseUri + "”.");
						return apiBaseUri;
					}
					catch (Azure.RequestFailedException) when (HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().APIBaseURI;
					}
					catch (AggregateException aggregateExceptions)
					{
						// One inner exception of any other type is enough to rethrow.
						foreach (Exception exception in aggregateExceptions.InnerExceptions)
						{
							if (!(exception is Azure.RequestFailedException))
							{
								throw aggregateExceptions;
							}
						}
						if (HasOverrideFile())
						{
							return GetAzureKeyVaultOverrides().APIBaseURI;
						}
						else
						{
							throw aggregateExceptions;
						}
					}
				}
			}

			/// <summary>
			/// Applies the same lookup and fallback rules as GetAPIBaseUri to the secret
			/// &lt;site&gt;-apiscope. GetAccessToken calls this to build its token scope, so a
			/// failure here also surfaces there.
			/// </summary>
			public static string GetAPIScope(bool useCache = true)
			{
				using (new ScopeLogger("Trace"))
				{
					if (UseFastOverride() && HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().APIScope;
					}

					try
					{
						string apiScope = GetKeyVaultSecretClient(useCache).GetSecret(GetSiteInternalName() + "-apiscope").Value.Value;
						Log.Diagnostic("GetAPIScope returns “" + apiScope + "”.");
						return apiScope;
					}
					catch (Azure.RequestFailedException) when (HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().APIScope;
					}
					catch (AggregateException aggregateExceptions)
					{
						foreach (Exception exception in aggregateExceptions.InnerExceptions)
						{
							if (!(exception is Azure.RequestFailedException))
							{
								throw aggregateExceptions;
							}
						}
						if (HasOverrideFile())
						{
							return GetAzureKeyVaultOverrides().APIScope;
						}
						else
						{
							throw aggregateExceptions;
						}
					}
				}
			}

			/// <summary>
			/// Applies the same rules to the secret &lt;site&gt;-siteid; the secret suffix differs
			/// from the property name APISiteId.
			/// </summary>
			public static string GetAPISiteId(bool useCache = true)
			{
				using (new ScopeLogger("Trace"))
				{
					if (UseFastOverride() && HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().APISiteId;
					}

					try
					{
						string apiSiteId = GetKeyVaultSecretClient(useCache).GetSecret(GetSiteInternalName() + "-siteid").Value.Value;
						Log.Diagnostic("GetAPISiteId returns “" + apiSiteId + "”.");
						return apiSiteId;
					}
					catch (Azure.RequestFailedException) when (HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().APISiteId;
					}
					catch (AggregateException aggregateExceptions)
					{
						foreach (Exception exception in aggregateExceptions.InnerExceptions)
						{
							if (!(exception is Azure.RequestFailedException))
							{
								throw aggregateExceptions;
							}
						}
						if (HasOverrideFile())
						{
							return GetAzureKeyVaultOverrides().APISiteId;
						}
						else
						{
							throw aggregateExceptions;
						}
					}
				}
			}

			/// <summary>
			/// Asks a new DefaultAzureCredential for a token whose single scope comes from
			/// GetAPIScope; useCache only affects the SecretClient used inside that call. Only
			/// CredentialUnavailableException falls back to the override file, and other
			/// authentication errors propagate. The token itself is never logged, only the fact
			/// that one was returned.
			/// </summary>
			public static string GetAccessToken(bool useCache = true)
			{
				using (new ScopeLogger("Trace"))
				{
					if (UseFastOverride() && HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().AccessToken;
					}

					try
					{
						var credential = new DefaultAzureCredential();
						AccessToken accessToken = credential.GetToken(new TokenRequestContext(new string[] { GetAPIScope(useCache) }));
						string result = accessToken.Token;
						Log.Diagnostic("GetAccessToken returns a token.");
						return result;
					}
					catch (Azure.Identity.CredentialUnavailableException ex) when (HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().AccessToken;
					}
				}
			}

			/// <summary>
			/// Reads &lt;site&gt;-customerid. Unlike the other getters, it logs any exception and
			/// falls back to the override file when the setting is present; otherwise it rethrows
			/// the exception.
			/// </summary>
			public static string GetCustomerId(bool useCache = true)
			{
				using (new ScopeLogger("Trace"))
				{
					if (UseFastOverride() && HasOverrideFile())
					{
						return GetAzureKeyVaultOverrides().CustomerId;
					}

					try
					{
						string customerId = GetKeyVaultSecretClient(useCache).GetSecret(GetSiteInternalName() + "-customerid").Value.Value;
						Log.Diagnostic("GetCustomerId returns “" + customerId + "”.");
						return customerId;
					}
					catch (Exception ex)
					{
						Log.Exception(ex);
						if (HasOverrideFile())
						{
							return GetAzureKeyVaultOverrides().CustomerId;
						}
						else
						{
							throw ex;
						}
					}
				}
			}

			/// <summary>
			/// Takes the machine name up to its first hyphen, so SITE1-APP-02 gives SITE1; a name
			/// with no hyphen is returned whole. This prefix names both the vault and every secret,
			/// so all site lookups depend on how the host machine is named.
			/// </summary>
			private static string GetSiteInternalName()
			{
				using (new ScopeLogger("Trace"))
				{
					string siteInternalName = System.Environment.MachineName.Split(new char[] { '-' })[0];
					Log.Diagnostic("GetSiteInternalName returns “" + siteInternalName + "”.");
					return siteInternalName;
				}
			}

			private static SecretClient GetKeyVaultSecretClient(bool useCache = true)
			{
				lock (KeyVaultSecreteClient_CacheLocker)
				{
					if (KeyVaultSecreteClient_Cache == null || !useCache)
					{
						string vaultName = GetSiteInternalName();
						string uriString = "https://" + vaultName + "-kv.vault.azure.net";
						var uriType = new Uri(uriString);
						var azureDefaultCredentialType = new DefaultAzureCredential();
						KeyVaultSecreteClient_Cache = new SecretClient(uriType, azureDefaultCredentialType);
					}
					return KeyVaultSecreteClient_Cache;
				}
			}

			/// <summary>
			/// Shape of the override JSON. Json.NET matches property names ignoring case by
			/// default, and any property missing from the file keeps its empty-string default.
			/// </summary>
			public class AzureKeyVaultOverrides
			{
				public string APIBaseURI { get; set; } = string.Empty;
				public string APIScope { get; set; } = string.Empty;
				public string APISiteId { get; set; } = string.Empty;
				public string AccessToken { get; set; } = string.Empty;
				public string CustomerId { get; set; } = string.Empty;
			}

			private static bool UseFastOverride()
			{
				return Settings.Shared.IsSet("FastAzureKeyVaultOverrideValues");
			}

			/// <summary>
			/// The same name is used for the file that GetAzureKeyVaultOverrides reads.
			/// </summary>
			private static bool HasOverrideFile()
			{
				return Settings.Shared.IsSet("AzureKeyVaultOverrideValues");
			}

			/// <summary>
			/// Reads the file named AzureKeyVaultOverrideValues in the settings folder on every
			/// call; nothing is cached. An empty file, or any read or parse error, gives an object
			/// with all-empty values, so callers can receive an empty string instead of an
			/// exception.
			/// </summary>
			private static AzureKeyVaultOverrides GetAzureKeyVaultOverrides()
			{
				AzureKeyVaultOverrides? azureKeyVaultOverrides = new AzureKeyVaultOverrides();
				try
				{
					if (HasOverrideFile())
					{
						var overridefile = Path.Combine(Settings.Shared.GetPath(), "AzureKeyVaultOverrideValues");
						var json = File.ReadAllText(overridefile);
						if (!string.IsNullOrEmpty(json))
						{
							azureKeyVaultOverrides = JsonConvert.DeserializeObject<AzureKeyVaultOverrides>(json);
						}
					}
				}
				catch (Exception ex)
				{
					Log.Exception(ex);
				}
				return azureKeyVaultOverrides;
			}
		}

		/// <summary>
		/// Login record returned by the local login service, plus static operations that forward to
		/// LoginServiceClient. Several of the operations call DBAOnly first and throw
		/// InvalidOperationException outside the permitted entry assemblies.
		/// </summary>
		[DebuggerDisplay("{Email} Admin:{IsSystemAdministrator} Ready:{Ready}")]
		public class Login
		{
			public string Id { get; set; } = string.Empty;
			public string Email { get; set; } = string.Empty;
			public string FirstName { get; set; } = string.Empty;
			public string LastName { get; set; } = string.Empty;
			public string Role { get; set; } = string.Empty;
			public bool IsSystemAdministrator { get; set; }

			private static string GetxSeosAuthUserId_Cache = string.Empty;

			private static object GetCurrent_cache_lock = new object();

			public bool Ready { get; set; }
			public bool Locked { get; set; }

			/// <summary>
			/// Maps a lower-cased email to display text. Misses are stored as empty strings, and no
			/// shown code removes entries.
			/// </summary>
			private static readonly Dictionary<string, string> PedanticName_Cache = new Dictionary<string, string>();

			public override string ToString()
			{
				return Email;
			}

			/// <summary>
			/// Calls the service with an empty caller email and discards the error text; on an HTTP
			/// error the list is empty.
			/// </summary>
			public static List<Login> GetSiteLogins()
			{
				return LoginServiceClient.GetSiteLogins("", out string msg);
			}

			/// <summary>
			/// Makes the same call and keeps only logins whose Ready flag is set.
			/// </summary>
			public static List<Login> GetReadySiteLogins()
			{
				List<Login> readyLogins = new List<Login>();
				foreach (Login login in LoginServiceClient.GetSiteLogins("", out string msg))
				{
					if (login.Ready)
					{
						readyLogins.Add(login);
					}
				}
				return readyLogins;
			}

			public static string GetPedanticName(string email)
			{
				using (new Sage.Diagnostics.ScopeLogger("Trace"))
				{
					Sage.Diagnostics.Log.Arguments(email);
					lock (PedanticName_Cache)
					{
						if (!PedanticName_Cache.ContainsKey(email.ToLowerInvariant()))
						{
							bool found = false;
							Login login = GetLoginByEmail("", email);
							// Compares ignoring case to confirm that the service returned the
							// requested address.
							if (login != null && login.Email.Equals(email, System.StringComparison.OrdinalIgnoreCase))
							{
								string loginname = login.Email + " - " + login.FirstName + " " + login.LastName;
								PedanticName_Cache[email.ToLowerInvariant()] = loginname;
								found = true;
							}
							if (!found)
							{
								PedanticName_Cache[email.ToLowerInvariant()] = string.Empty;
							}
						}
						return PedanticName_Cache[email.ToLowerInvariant()];
					}
				}
			}

			/// <summary>
			/// Returns null when the service has no such login, in the same way as the overload
			/// below.
			/// </summary>
			public static Login GetLoginByEmail(string callerEmail, string email)
			{
				return GetLoginByEmail(callerEmail, email, out string msg);
			}

			/// <summary>
			/// The service reports not-found as a login with an empty Email, and an HTTP error also
			/// yields a blank login, so both cases give null here; check errorMsg to tell them
			/// apart.
			/// </summary>
			public static Login? GetLoginByEmail(string callerEmail, string email, out string errorMsg)
			{
				Login login = LoginServiceClient.GetSiteLogin(callerEmail, email, out errorMsg); // will return empty email if not found
				return string.IsNullOrEmpty(login.Email) ? null : login;
			}

			public static List<Login> GetLogins(string callerEmail)
			{
				DBAOnly();
				return GetLogins(callerEmail, out string msg);
			}

			/// <summary>
			/// Fetches the full login list and matches the email ignoring case; an HTTP error gives
			/// an empty list and so false.
			/// </summary>
			public static bool Exists(string callerEmail, string email)
			{
				DBAOnly();
				return GetLogins(callerEmail).Any(x => x.Email.Equals(email, System.StringComparison.OrdinalIgnoreCase));
			}

			public static List<Login> GetLogins(string callerEmail, out string errorMsg)
			{
				DBAOnly();
				return LoginServiceClient.GetSiteLogins(callerEmail, out errorMsg);
			}

			/// <summary>
			/// Finds the login by Id, ignoring case, in the full list instead of asking the service
			/// for one record. Returns null when the Id is absent or the list request failed.
			/// </summary>
			public static Login? GetLoginById(string callerEmail, string id, out string errorMsg)
			{
				DBAOnly();
				return GetLogins(callerEmail, out errorMsg).FirstOrDefault(x => x.Id.Equals(id, System.StringComparison.OrdinalIgnoreCase));
			}

			public static bool InsertLogin(string callerEmail, string email, string firstName, string lastName, bool admin, out string msg)
			{
				DBAOnly();
				bool inserted = false;
				// Existence is checked before creating. True means the login service accepted
				// the create request.
				if (GetLoginByEmail(callerEmail, email, out msg) == null)
				{
					inserted = LoginServiceClient.CreateNewLogin(new Sage.CloudLoginService.CreateLoginRequest()
					{
						Email = email,
						FirstName = firstName,
						LastName = lastName,
						IsAdministrator = admin,
					}, callerEmail, out msg) != null;
				}
				else
				{
					msg = "Login already exists.";
					inserted = false;
				}
				return inserted;
			}

			/// <summary>
			/// Confirms the Id exists, sends a PUT with the new values, then reads the login back
			/// by the new email, so login holds the service's current state. Returns true when the
			/// PUT succeeded and the read-back produced an object; msg holds the message from the
			/// last step.
			/// </summary>
			public static bool UpdateLogin(string callerEmail, string id, string email, string firstName, string lastName, bool admin, out Login? login, out string msg)
			{
				DBAOnly();
				bool updated = false;
				login = GetLoginById(callerEmail, id, out msg);
				if (login != null)
				{
					var alterLoginRequest = new Sage.CloudLoginService.AlterLoginRequest()
					{
						Id = id,
						Email = email,
						FirstName = firstName,
						LastName = lastName,
						IsAdministrator = admin,
					};
					login = LoginServiceClient.UpdateLogin(alterLoginRequest, callerEmail, out msg);
					updated = login != null;
				}
				else
				{
					msg = "Login does not exist.";
					updated = false;
				}
				return updated;
			}

			/// <summary>
			/// Looks up the login by email to get its Id, then sends both Id and Email to the
			/// service. A missing login sets msg and returns false without calling the service.
			/// </summary>
			public static bool DeleteLogin(string callerEmail, string email, out string msg)
			{
				bool deleted = false;
				Login login = GetLoginByEmail(callerEmail, email, out msg);
				if (login != null)
				{
					var deleteLoginRequest = new Sage.CloudLoginService.DeleteLoginRequest()
					{
						Id = login.Id,
						Email = login.Email,
					};
					deleted = LoginServiceClient.DeleteLogin(deleteLoginRequest, callerEmail, out msg);
				}
				else
				{
					msg = "Login does not exist.";
					deleted = false;
				}
				return deleted;
			}

			/// <summary>
			/// Requires an existing login, then sends a reset request that carries only the email.
			/// </summary>
			public static bool ResetAzureLogin(string callerEmail, string email, out string msg)
			{
				bool updated = false;
				if (GetLoginByEmail(callerEmail, email, out msg) != null)
				{
					var resetLoginPasswordRequest = new Sage.CloudLoginService.ResetLoginPasswordRequest()
					{
						Email = email,
					};
					updated = LoginServiceClient.ResetAzurePassword(resetLoginPasswordRequest, callerEmail, out msg);
				}
				else
				{
					msg = "Login does not exist.";
					updated = false;
				}
				return updated;
			}

			/// <summary>
			/// Sends the email in the request body and returns the tasks; on an HTTP error the list
			/// is empty and error holds the message.
			/// </summary>
			public static List<Asynchronous.ExternalTask> GetPendingTasks(string callerEmail, string email, out string error)
			{
				var request = new Sage.CloudLoginService.PendingTasksRequest()
				{
					Email = email
				};
				return LoginServiceClient.GetPendingTasks(request, callerEmail, out error);
			}

			/// <summary>
			/// Ignores the error text, so a failed request counts as having no pending tasks.
			/// </summary>
			public static bool HasPendingTasks(string callerEmail, string email)
			{
				return GetPendingTasks(callerEmail, email, out string error).Count > 0;
			}

			/// <summary>
			/// Throws InvalidOperationException without a message unless the entry assembly's name
			/// is one of the two listed names or the AllowDBACode setting is set.
			/// </summary>
			private static void DBAOnly()
			{
				if (Assembly.GetEntryAssembly().GetName().Name.NotIn_OIC(
						new string[]
						{
							"Sage.100.Contractor.DatabaseAdministration",
							"CloudLoginService"
						})
						&& !Settings.Shared.IsSet("AllowDBACode"))
				{
					throw new InvalidOperationException();
				}
			}
		}

		/// <summary>
		/// Identity is the Id string alone. Equals, ==, the ordering operators and GetHashCode all
		/// use it, so two User objects with the same Id but different emails are equal.
		/// </summary>
		[DebuggerDisplay("{Email}")]
		public class User : System.IComparable
		{
			public string Id { get; set; } = string.Empty;
			public string Email { get; set; } = string.Empty;
			public string PrincipalName { get; set; } = string.Empty;
			public string FirstName { get; set; } = string.Empty;
			public string LastName { get; set; } = string.Empty;
			public string Auth0 { get; set; } = string.Empty;
			public string RoleCode { get; set; } = string.Empty;
			public bool IsLocked { get; set; }
			public string NickName { get; set; } = string.Empty;
			public bool IsProductAdministrator { get; set; }
			public bool IsAdministrator { get; set; }
			public string IdentityId { get; set; } = string.Empty;
			public int AssignmentStatus { get; set; }
			public int DesktopAccess { get; set; }

			/// <summary>
			/// Shared instance with an empty Id; IsNullOrEmpty treats it, and any other user
			/// without an Id, as empty.
			/// </summary>
			public static readonly User Empty = new User();

			public static bool IsNullOrEmpty(User? p)
			{
				return p == null || string.IsNullOrEmpty(p.Id);
			}

			/// <summary>
			/// A null argument sorts before this user (the method returns 1), and an argument that
			/// is not a User throws ArgumentException. Ids are compared with string.CompareTo,
			/// which is culture-sensitive.
			/// </summary>
			public int CompareTo(object? obj)
			{
				if (obj == null) return 1;

				User? otherUser = obj as User;
				if (otherUser == null)
					throw new ArgumentException("Argument “obj” must by of type “" + typeof(User).FullName + "”.", "obj");
				else
					return this.Id.CompareTo(otherUser.Id);
			}

			/// <summary>
			/// Delegates to CompareTo, so Equals(null) is false, but Equals with an object that is
			/// not a User throws instead of returning false.
			/// </summary>
			public override bool Equals(object? obj)
			{
				return this.CompareTo(obj) == 0;
			}

			public override int GetHashCode()
			{
				return this.Id.GetHashCode();
			}

			public override string ToString()
			{
				return "Id = " + Id + "\t" + this.Email + " (" + this.LastName + ", " + this.FirstName + ")";
			}

			public static bool operator ==(User? l, User? r)
			{
				// The null checks use pattern matching, so this operator is not called again.
				if (l is null)
				{
					return (r is null);
				}
				else
				{
					return l.Equals(r);
				}
			}

			public static bool operator !=(User? l, User? r)
			{
				return !(l == r);
			}

			/// <summary>
			/// Null ranks below any non-null user: null &lt; u is true, and u &lt; null is false
			/// because CompareTo(null) returns 1.
			/// </summary>
			public static bool operator <(User? l, User? r)
			{
				if (l == r)
				{
					return false;
				}
				else
				{
					if (l == null) return true; // Other is not null.
					return (l.CompareTo(r) < 0);
				}
			}

			/// <summary>
			/// Mirrors &lt;: null &gt; u is false, and u &gt; null is true because CompareTo(null)
			/// returns 1.
			/// </summary>
			public static bool operator >(User? l, User? r)
			{
				if (l == r)
				{
					return false;
				}
				else
				{
					if (l == null) return false; // l is null and r is not.
					return (l.CompareTo(r) > 0);
				}
			}

			public static bool operator <=(User? l, User? r)
			{
				return (l < r) || (l == r);
			}

			public static bool operator >=(User? l, User? r)
			{
				return (l > r) || (l == r);
			}
    	}

		/// <summary>
		/// This class is resposible for managing pipes and assistnce process for various features performed by host process that require interaction with cloud infrastructure.
		/// </summary>
		public static class IAC
		{
			/// <summary>
			/// Buffer size in bytes for all four pipe FileStreams, on both sides of the channel.
			/// </summary>
			public static readonly int FileBufferSize = 65536;

			/// <summary>
			/// This class should be used by those processes which are responsible for performing features on behalf of VM instances.
			/// </summary>
			public class Assistant : IDisposable
			{
				private readonly Task? InProcessor;
				private readonly Task? OutProcessor;
				private readonly BinaryReader? InPipe;
				private readonly BinaryWriter? OutPipe;
				private readonly CancellationTokenSource cts = new CancellationTokenSource();

				/// <summary>
				/// Requests read from this session's request file, waiting for the shared request
				/// task.
				/// </summary>
				private readonly BlockingCollection<Message> InQueue = new BlockingCollection<Message>();
				/// <summary>
				/// Responses queued by SendRespone, which the out loop writes to the response file.
				/// </summary>
				private readonly BlockingCollection<Message> OutQueue = new BlockingCollection<Message>();

				/// <summary>
				/// When this is null, the null-conditional call does not evaluate GetRequest, so
				/// requests stay queued until a handler is set.
				/// </summary>
				public static System.Action<Assistant, Message>? ProcessRequest { get; set; } = null;

				private static readonly FileSystemWatcher sessionsWatcher;
				/// <summary>
				/// Holds one Assistant per session marker file, keyed by the file name the watcher
				/// reports.
				/// </summary>
				private static readonly ConcurrentDictionary<string, Assistant> assistants;
				private static CancellationTokenSource ProcessorCts = new CancellationTokenSource();
				private static Task requestProcessor;

				/// <summary>
				/// Creates the watcher and the polling task but starts neither; Start must be
				/// called. On each pass the task visits every registered assistant, hands at most
				/// one request from each to ProcessRequest, then waits up to 100 ms or until
				/// cancelled. All handlers run on this one task, so a slow handler delays every
				/// session.
				/// </summary>
				static Assistant()
				{
					assistants = new ConcurrentDictionary<string, Assistant>();
					ProcessorCts = new CancellationTokenSource();

					// Creating the watcher also creates the sessions folder, because
					// GetSessionsDirectory calls CreateDirectory.
					sessionsWatcher = new FileSystemWatcher(Cloud.IAC.GetSessionsDirectory());
					sessionsWatcher.Created += SessionsWatcher_Created;
					sessionsWatcher.Deleted += SessionsWatcher_Deleted;

					requestProcessor = new Task(() =>
					{
						while (!ProcessorCts.IsCancellationRequested)
						{
							foreach (var assistant in assistants.Values)
							{
								if (assistant.HasRequests())
								{
									ProcessRequest?.Invoke(assistant, assistant.GetRequest());
								}
							}

							ProcessorCts.Token.WaitHandle.WaitOne(100);
						}
					});
				}
				/// <summary>
				/// Creates, or truncates, this session's request and response files with
				/// FileMode.Create and starts two loops. The in loop treats any unread bytes as one
				/// message: it deserializes it, queues it, then rewinds and truncates the file so
				/// the client's next write starts at offset zero. The out loop writes each queued
				/// response at offset zero and rewinds after flushing, so the file holds one
				/// message at a time and the client clears it after reading.
				/// </summary>
				public Assistant(string vmSessionName)
				{
					SessionName = vmSessionName;

					InPipe = GetInPipe();
					OutPipe = GetOutPipe();

					OutProcessor = new Task(() =>
					{
						while (!cts.IsCancellationRequested)
						{
							try
							{
								// Take blocks until a response arrives. Cancellation makes it
								// throw; the exception is logged, and the loop condition then ends
								// the task.
								Message? response = OutQueue.Take(cts.Token);
								if (response != null)
								{
									Message.BinarySerialize(OutPipe!, response);
									OutPipe?.Flush();
									OutPipe!.BaseStream.Position = 0;
								}
							}
							catch (Exception ex)
							{
								Log.Exception(ex);
							}
						}
					});
					OutProcessor.Start();

					InProcessor = new Task(() =>
					{
						while (!cts.IsCancellationRequested)
						{
							// Position and Length differ only after the other process has written
							// since the last truncation; otherwise the loop sleeps 10 ms.
							if (InPipe!.BaseStream.Position != InPipe.BaseStream.Length)
							{

								var message = Message.BinaryDeserialize(InPipe);
								if (message != null)
								{
									InQueue.Add(message);
								}
								InPipe.BaseStream.Position = 0;
								InPipe.BaseStream.SetLength(0);
							}
							else
							{
								Thread.Sleep(10);
							}
						}
					});
					InProcessor.Start();

				}

				public bool HasRequests()
				{
					return InQueue.Count > 0;
				}

				/// <summary>
				/// Blocks until a request is available when the queue is empty.
				/// </summary>
				public Message GetRequest()
				{
					return InQueue.Take();
				}

				/// <summary>
				/// The client pairs a response with its request by ID, so the message passed here
				/// must carry the request's ID.
				/// </summary>
				public void SendRespone(Message message)
				{
					OutQueue.Add(message);
				}

				/// <summary>
				/// Cancels both loops, waits up to one second for each, closes the pipe streams,
				/// then deletes both files by session name. Runs when the watcher reports that the
				/// session marker file was deleted.
				/// </summary>
				public void Dispose()
				{
					cts?.Cancel();
					InProcessor?.Wait(1000);
					OutProcessor?.Wait(1000);
					InPipe?.Close();
					OutPipe?.Close();
					DeletePipes(SessionName);
				}

				private static FileStream? running = null;
				private static readonly object running_lock = new object();
				/// <summary>
				/// Creates, once per process, a marker file in the sessions folder named after
				/// COMPUTERNAME; the client side treats a file with that kind of name as a sign
				/// that the assistant is running. DeleteOnClose removes the file when the stream
				/// closes, and CreateNew throws if the file already exists.
				/// </summary>
				public static FileStream GetRunningFile()
				{
					lock (running_lock)
					{
						if (running == null)
						{
							running = new FileStream(Path.Combine(GetSessionsDirectory(), System.Environment.GetEnvironmentVariable("COMPUTERNAME")),
												FileMode.CreateNew, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, 4096, FileOptions.DeleteOnClose);
						}
					}

					return running;
				}

				/// <summary>
				/// Deletes every request and response file in the channel folder on a background
				/// task without waiting for it. Files that cannot be deleted are skipped silently.
				/// </summary>
				public static void DeleteOrphanedPipes()
				{
					var _ = Task.Run(() =>
					{
						var files1 = Directory.GetFiles(GetIACDirectory(), "VMRequest_*");
						foreach (var file in files1)
						{
							try { File.Delete(file); } catch { }
						}

						var files2 = Directory.GetFiles(GetIACDirectory(), "ClientResponse_*");
						foreach (var file in files2)
						{
							try { File.Delete(file); } catch { }
						}
					});
				}

				private string SessionName { get; set; }

				private BinaryWriter GetOutPipe()
				{
					return new BinaryWriter(new FileStream(ClientResponseFileName(SessionName),
											FileMode.Create, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, Cloud.IAC.FileBufferSize, FileOptions.None));
				}

				/// <summary>
				/// The assistant creates both files. The client opens them with FileMode.Open only
				/// after it sees the request file, and FileShare.ReadWrite lets both processes hold
				/// them open.
				/// </summary>
				private BinaryReader GetInPipe()
				{
					return new BinaryReader(new FileStream(VMRequestFileName(SessionName),
											FileMode.Create, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, Cloud.IAC.FileBufferSize, FileOptions.None));
				}

				/// <summary>
				/// Turns on the watcher and starts the shared request task. A second call throws,
				/// because a Task can be started only once.
				/// </summary>
				public static void Start()
				{
					sessionsWatcher.EnableRaisingEvents = true;
					requestProcessor.Start();
				}

				/// <summary>
				/// Stops reacting to new marker files, cancels the request task and blocks until
				/// its current pass ends. Existing assistants stay registered and their loops keep
				/// running.
				/// </summary>
				public static void Stop()
				{
					sessionsWatcher.EnableRaisingEvents = false;
					ProcessorCts.Cancel();
					requestProcessor.Wait();
					ProcessorCts = new CancellationTokenSource();
				}

				/// <summary>
				/// Fires when a client creates its session marker file; the file name becomes the
				/// session name, and TryAdd keeps the first entry for a repeated name.
				/// </summary>
				private static void SessionsWatcher_Created(object sender, FileSystemEventArgs e)
				{
					assistants.TryAdd(e.Name, new Assistant(e.Name));
				}

				/// <summary>
				/// Fires when a client's marker file disappears; the matching assistant is removed
				/// and disposed, which deletes its pipe files.
				/// </summary>
				private static void SessionsWatcher_Deleted(object sender, FileSystemEventArgs e)
				{
					if (assistants.TryRemove(e.Name, out Assistant assistant))
					{
						assistant.Dispose();
					}
				}
			}

			/// <summary>
			/// Returns the IAC folder under the user's documents folder and creates it if needed on
			/// every call. Both processes must resolve the same folder for the channel to work.
			/// </summary>
			public static string GetIACDirectory()
			{
				string pipesDirectory = Path.Combine(
					Sage.Environment.User.GetUserDocuments(),
					"Sage",
					"Sage 100 Contractor",
					"IAC");
				Directory.CreateDirectory(pipesDirectory);
				return pipesDirectory;
			}

			/// <summary>
			/// Sessions subfolder of the same path. It holds only marker files: the assistant's
			/// running marker and one file per client session.
			/// </summary>
			public static string GetSessionsDirectory()
			{
				string pipesDirectory = Path.Combine(
					Sage.Environment.User.GetUserDocuments(),
					"Sage",
					"Sage 100 Contractor",
					"IAC",
					"Sessions");
				Directory.CreateDirectory(pipesDirectory);
				return pipesDirectory;
			}

			/// <summary>
			/// Request file path: VMRequest_ plus the session name, passed through FileSystemClean,
			/// inside the channel folder. The client writes requests to this file and the assistant
			/// reads them.
			/// </summary>
			public static string VMRequestFileName(string sessionName)
			{
				return Path.Combine(GetIACDirectory(), (@"VMRequest_" + sessionName).FileSystemClean());
			}

			/// <summary>
			/// Response file path with the ClientResponse_ prefix; the assistant writes to this
			/// file and the client reads it.
			/// </summary>
			public static string ClientResponseFileName(string sessionName)
			{
				return Path.Combine(GetIACDirectory(), (@"ClientResponse_" + sessionName).FileSystemClean());
			}

			/// <summary>
			/// Removes both files for a session through DeleteWithRetriesInThread; an empty or null
			/// name does nothing.
			/// </summary>
			public static void DeletePipes(string sessionName)
			{
				if (string.IsNullOrEmpty(sessionName)) return;
				Sage.IO.File.DeleteWithRetriesInThread(VMRequestFileName(sessionName), 100);
				Sage.IO.File.DeleteWithRetriesInThread(ClientResponseFileName(sessionName), 100);
			}

			/// <summary>
			/// Client side of the channel. Its static constructor builds the session name, starts a
			/// task that checks for the assistant's marker file every 10 ms, and tries to open a
			/// session at once.
			/// </summary>
			public static class VM
			{
				private static Task? AssistantRunningChecker;

				/// <summary>
				/// Repeats session setup on a background task and deletes this session's pipe files
				/// when the Windows Forms application exits. Setup checks SessionRunningFile under
				/// a lock, so a second attempt after a successful one does nothing.
				/// </summary>
				public static void Initialize()
				{
					var _ = Task.Run(() =>
					{
						InitiateSession();
					});

					System.Windows.Forms.Application.ApplicationExit += Application_ApplicationExit;
				}

				private static void Application_ApplicationExit(object sender, EventArgs e)
				{
					IAC.DeletePipes(SessionName);
				}


				/// <summary>
				/// Returns the payload of the matching response, or null when the assistant is not
				/// running or no response arrived in time. When the assistant's marker is gone, it
				/// first tears down any open session.
				/// </summary>
				public static string? MakeRequest(string command, string payload, int timeoutInMilliseconds = 3000)
				{
					if (!IsSageCloudAssistantRunning)
					{
						DeinitializeSession();
						return null;
					}

					Message request = new Message
					{
						Command = command,
						Payload = payload
					};
					var result = MakeRequest(request, timeoutInMilliseconds);
					return result?.Payload;
				}

				/// <summary>
				/// Replaced in the static constructor before any use.
				/// </summary>
				private static string SessionName { get; set; } = System.Guid.NewGuid().ToString();
				public static bool IsSageCloudAssistantRunning { get; private set; } = false;
				private static readonly string VMName = System.Environment.GetEnvironmentVariable("SESSIONNAME") ??
				                                        System.Environment.GetEnvironmentVariable("COMPUTERNAME");
				private static readonly string ClientName = System.Environment.GetEnvironmentVariable("CLIENTNAME") ??
				                                            System.Environment.GetEnvironmentVariable("COMPUTERNAME");
				static VM()
				{
					// Example: machine HOST1, session 2, SESSIONNAME RDP-Tcp#5, CLIENTNAME PC7 and
					// process 4100 give HOST1¦2¦RDP-Tcp#5¦PC7¦4100. The same string names the
					// marker file and, after FileSystemClean, both pipe files.
					SessionName = $"{System.Environment.MachineName}¦{Process.GetCurrentProcess().SessionId}¦{VMName}¦{ClientName}¦{Process.GetCurrentProcess().Id}";

					// Runs for the life of the process with no cancellation and refreshes the flag
					// every 10 ms; the public MakeRequest reads that flag.
					AssistantRunningChecker = new Task(() =>
					{
						while (true)
						{
							IsSageCloudAssistantRunning = CheckForAssistantRunningFile();
							Thread.Sleep(10);
						}
					});
					AssistantRunningChecker.Start();

					InitiateSession();
				}

				/// <summary>
				/// Looks in the sessions folder for a file named after CLIENTNAME, or after
				/// COMPUTERNAME when CLIENTNAME is unset. Errors are logged and read as the
				/// assistant not running.
				/// </summary>
				private static bool CheckForAssistantRunningFile()
				{
					bool result = false;
					try
					{
						result = File.Exists(Path.Combine(GetSessionsDirectory(), 
							System.Environment.GetEnvironmentVariable("CLIENTNAME") ??
							System.Environment.GetEnvironmentVariable("COMPUTERNAME")));
					}
					catch (Exception ex)
					{
						Log.Exception(ex);
					}
					return result;
				}

				private static readonly object SessionRunning_locker = new object();

				private static FileStream? SessionRunningFile = null;

				private static bool IsSessionRunning()
				{
					return SessionRunningFile != null;
				}

				/// <summary>
				/// Opens a session only when the assistant marker exists and no session is open. It
				/// creates this process's marker file with CreateNew and DeleteOnClose so the
				/// assistant's watcher builds the pipe files, waits up to the timeout for the
				/// request file, then opens both files and starts the loops. On timeout or any
				/// exception the marker stream is closed, which deletes the file and leaves no
				/// session.
				/// </summary>
				private static void InitiateSession(int timeoutInMilliseconds = 3000)
				{
					// Each attempt gets a fresh token source, because DeinitializeSession cancels
					// the previous one.
					cts = new CancellationTokenSource();

					IsSageCloudAssistantRunning = CheckForAssistantRunningFile();
					if (IsSageCloudAssistantRunning)
					{
						lock (SessionRunning_locker)
						{
							if (SessionRunningFile == null)
							{
								SessionRunningFile = new FileStream(Path.Combine(GetSessionsDirectory(), SessionName),
									FileMode.CreateNew, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, 4096, FileOptions.DeleteOnClose);
								try
								{
									if (WaitForAssistantToCreatePipes(timeoutInMilliseconds))
									{
										OutPipe = GetSendPipe();
										// Seeks to the end of each file when opening it. The out
										// loop then rewinds to zero after each write, and the in
										// loop acts only when Length moves past its position.
										OutPipe?.BaseStream.Seek(0, SeekOrigin.End);

										InPipe = GetReceivePipe();
										InPipe?.BaseStream.Seek(0, SeekOrigin.End);

										OutProcessor = new Task(() =>
										{
											while (!cts.IsCancellationRequested)
											{
												try
												{
													Message? response = OutQueue.Take(cts.Token);
													if (response != null)
													{
														Message.BinarySerialize(OutPipe!, response);
														OutPipe?.Flush();
														OutPipe!.BaseStream.Position = 0;
													}
												}
												catch (Exception ex)
												{
													Log.Exception(ex);
												}
											}
										});
										OutProcessor.Start();

										InProcessor = new Task(() =>
										{
											while (!cts.IsCancellationRequested)
											{
												if (InPipe!.BaseStream.Position != InPipe.BaseStream.Length)
												{

													// Responses wait in InMap by ID. MakeRequest removes
													// the one whose ID matches its request, and other
													// responses stay in the map.
													var message = Message.BinaryDeserialize(InPipe);
													InMap.TryAdd(message.ID, message);
													InPipe.BaseStream.Position = 0;
													InPipe.BaseStream.SetLength(0);
												}
												else
												{
													Thread.Sleep(10);
												}
											}
										});
										InProcessor.Start();
									}
									else
									{
										SessionRunningFile?.Dispose();
										SessionRunningFile = null;
									}
								}
								catch (Exception ex)
								{
									Log.Exception(ex);
									SessionRunningFile?.Dispose();
									SessionRunningFile = null;
								}
							}
						}
					}

				}

				/// <summary>
				/// Checks for the request file every 100 ms, about 30 checks at the default 3000
				/// ms.
				/// </summary>
				private static bool WaitForAssistantToCreatePipes(int timeoutInMilliseconds)
				{
					var endTime = DateTime.UtcNow.AddMilliseconds(timeoutInMilliseconds);
					while (DateTime.UtcNow < endTime)
					{
						if (File.Exists(Cloud.IAC.VMRequestFileName(SessionName)))
						{
							return true;
						}

						Thread.Sleep(100);
					}
					return false;
				}

				/// <summary>
				/// Does nothing unless a session is open. It cancels both loops and waits for them
				/// without a time limit, closes and deletes the pipes, then closes the marker file.
				/// DeleteOnClose removes the marker, and the assistant's watcher then disposes the
				/// matching Assistant.
				/// </summary>
				private static void DeinitializeSession()
				{
					if (SessionRunningFile != null)
					{
						cts?.Cancel();

						OutProcessor?.Wait();
						InProcessor?.Wait();
						OutPipe?.Close();
						InPipe?.Close();
						// The Assitance is supposed to clean up the pips if it sticks around. Just in case this process closes the pipes.
						IAC.DeletePipes(SessionName);

						SessionRunningFile?.Close();
						SessionRunningFile = null;
					}
				}

				/// <summary>
				/// Serializes requests, so this process has at most one request outstanding at a
				/// time.
				/// </summary>
				private static readonly object locker = new object();

				/// <summary>
				/// Queues the request and checks InMap every 10 ms for a response with the same ID.
				/// If none arrives before the timeout, it tears the session down, reopens it and
				/// resends the same message once. With 3000 ms everywhere, the worst case is about
				/// 3 s of waiting, up to 3 s for the pipes to reappear and 3 s more, roughly 9 s
				/// before returning null.
				/// </summary>
				private static Message? MakeRequest(Message message, int timeoutInMilliseconds)
				{
					lock (locker)
					{
						OutQueue.Add(message);
						var endTime = DateTime.UtcNow.AddMilliseconds(timeoutInMilliseconds);
						while (DateTime.UtcNow < endTime)
						{
							if (InMap.TryRemove(message.ID, out Message response))
							{
								return response;
							}

							Thread.Sleep(10);
						}

						// Tried to talk to the assistant but got no response. Try to cycle the pipes.
						DeinitializeSession();
						InitiateSession();
						OutQueue.Add(message);
						endTime = DateTime.UtcNow.AddMilliseconds(timeoutInMilliseconds);
						while (DateTime.UtcNow < endTime)
						{
							if (InMap.TryRemove(message.ID, out Message response))
							{
								return response;
							}

							Thread.Sleep(10);
						}

						// Tried to talk to the assistant but got no response.
						return null;
					}
				}

				/// <summary>
				/// Responses from the in loop, keyed by message ID, waiting for MakeRequest to
				/// claim them.
				/// </summary>
				private static readonly ConcurrentDictionary<string, Message> InMap = new ConcurrentDictionary<string, Message>();
				/// <summary>
				/// Requests waiting for the out loop; because it is static, it outlives individual
				/// sessions.
				/// </summary>
				private static readonly BlockingCollection<Message> OutQueue = new BlockingCollection<Message>();

				private static CancellationTokenSource? cts;
				private static Task? InProcessor;
				private static Task? OutProcessor;

				private static BinaryWriter? OutPipe;
				private static BinaryReader? InPipe;

				/// <summary>
				/// Opens the request file the assistant created; FileMode.Open throws if the file
				/// is missing, and InitiateSession catches that.
				/// </summary>
				private static BinaryWriter GetSendPipe()
				{
					return new BinaryWriter(new FileStream(VMRequestFileName(SessionName),
											FileMode.Open, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, Cloud.IAC.FileBufferSize, FileOptions.None));
				}

				/// <summary>
				/// Opens the response file the same way.
				/// </summary>
				private static BinaryReader GetReceivePipe()
				{
					return new BinaryReader(new FileStream(ClientResponseFileName(SessionName),
											FileMode.Open, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, Cloud.IAC.FileBufferSize, FileOptions.None));
				}
			}

			/// <summary>
			/// One channel message. ID defaults to a new GUID and pairs a response with its
			/// request, so a responder must copy the request's ID.
			/// </summary>
			public class Message
			{
				public string ID { get; set; } = System.Guid.NewGuid().ToString();
				public string Command { get; set; } = string.Empty;
				public string Payload { get; set; } = string.Empty;

				/// <summary>
				/// Writes three length-prefixed UTF-8 strings in the order ID, Command, Payload,
				/// and BinaryDeserialize reads them in the same order. A null property makes
				/// BinaryWriter.Write throw ArgumentNullException.
				/// </summary>
				public static void BinarySerialize(BinaryWriter bw, Message message)
				{
					bw.Write(message.ID);
					bw.Write(message.Command);
					bw.Write(message.Payload);
				}

				/// <summary>
				/// The stream must hold a complete message, or ReadString throws
				/// EndOfStreamException.
				/// </summary>
				public static Message BinaryDeserialize(BinaryReader br)
				{
					string messageID = br.ReadString();
					string messageCommand = br.ReadString();
					string messagePayload = br.ReadString();
					return new Message()
					{
						ID = messageID,
						Command = messageCommand,
						Payload = messagePayload
					};
				}
			}
		}

		/// <summary>
		/// Calls a login web API on localhost over plain HTTP. A lambda cannot assign an out
		/// parameter, so each method copies the error text out through a local variable. On an HTTP
		/// error status the result is empty or false, and the message starts with the HTTP verb and
		/// the URL.
		/// </summary>
		public static class LoginServiceClient
		{
			public static List<Login> GetSiteLogins(string callerEmail, out string msg)
			{
				using (new Sage.Diagnostics.ScopeLogger("Trace"))
				{
					string capturedMsg = string.Empty;
					var retVal = WithHttpClient(client => {
						string url = "http://localhost:12345/api/Login";

						using (var response = HttpHelpers.Get(client, url))
						{
							if (response.IsSuccessStatusCode)
							{
								return HttpHelpers.HandleHttpSuccess<List<Login>>(response);
							}
							capturedMsg = "GET " + url + " returns:\n\n" + HttpHelpers.HandleHttpError(response);
							return new List<Login>();
						}
					}, callerEmail);
					msg = capturedMsg;
					return retVal;
				}
			}

			public static Login GetSiteLogin(string callerEmail, string loginEmail, out string msg)
			{
				using (new Sage.Diagnostics.ScopeLogger("Trace"))
				{
					string capturedMsg = string.Empty;
					var retVal = WithHttpClient(client => {
						string url = "http://localhost:12345/api/Login/" + Esc(loginEmail);
						using (var response = HttpHelpers.Get(client, url))
						{
							if (response.IsSuccessStatusCode)
							{
								return HttpHelpers.HandleHttpSuccess<Login>(response);
							}
							capturedMsg = "GET " + url + " returns:\n\n" + HttpHelpers.HandleHttpError(response);
							return new Login();
						}
					}, callerEmail);
					msg = capturedMsg;
					return retVal;
				}
			}

			/// <summary>
			/// Returns a Login built from the request rather than from the service's reply, so its
			/// Id, Role and Ready keep their defaults; null means the POST failed.
			/// </summary>
			public static Login? CreateNewLogin(Sage.CloudLoginService.CreateLoginRequest login, string callerEmail, out string msg)
			{
				string capturedMsg = string.Empty;
				bool b = WithHttpClient(client => {
					string url = "http://localhost:12345/api/Login";
					using (var response = HttpHelpers.Post(client, url, login))
					{
						if (response.IsSuccessStatusCode)
						{
							HttpHelpers.HandleHttpSuccess(response);
							return true;
						}
						capturedMsg = "POST " + url + " returns:\n\n" + HttpHelpers.HandleHttpError(response);
						return false;
					}
				}, callerEmail);
				msg = capturedMsg;
				if (b)
				{
					return new Login()
					{
						Email = login.Email,
						FirstName = login.FirstName,
						LastName = login.LastName,
						IsSystemAdministrator = login.IsAdministrator,
					};
				}
				else
				{
					return null;
				}
			}

			/// <summary>
			/// After a successful PUT, reads the login back by its new email and returns it; msg
			/// then holds the read's message instead of the PUT's. A failed PUT returns null.
			/// </summary>
			public static Login? UpdateLogin(Sage.CloudLoginService.AlterLoginRequest login, string callerEmail, out string msg)
			{
				string capturedMsg = string.Empty;
				bool b = WithHttpClient(client => {
					string url = "http://localhost:12345/api/Login";
					using (var response = HttpHelpers.Put(client, url, login))
					{
						if (response.IsSuccessStatusCode)
						{
							HttpHelpers.HandleHttpSuccess(response);
							return true;
						}
						capturedMsg = "PUT " + url + " returns:\n\n" + HttpHelpers.HandleHttpError(response);
						return false;
					}
				}, callerEmail);
				msg = capturedMsg;
				if (b)
				{
					// Get the changes.
					return GetSiteLogin(callerEmail, login.Email, out msg);
				}
				else
				{
					return null;
				}
			}

			/// <summary>
			/// Sends the request object as the body of an HTTP DELETE.
			/// </summary>
			public static bool DeleteLogin(Sage.CloudLoginService.DeleteLoginRequest login, string callerEmail, out string msg)
			{
				using (new Sage.Diagnostics.ScopeLogger("Trace"))
				{
					string capturedMsg = string.Empty;
					var retVal = WithHttpClient(client => {
						string url = "http://localhost:12345/api/Login";
						using (var response = HttpHelpers.Delete(client, url, login))
						{
							if (response.IsSuccessStatusCode)
							{
								HttpHelpers.HandleHttpSuccess(response);
								return true;
							}
							capturedMsg = "DELETE " + url + " returns:\n\n" + HttpHelpers.HandleHttpError(response);
							return false;
						}
					}, callerEmail);
					msg = capturedMsg;
					return retVal;
				}
			}

			/// <summary>
			/// Returns true when the PATCH to the reset endpoint gets a success status.
			/// </summary>
			public static bool ResetAzurePassword(Sage.CloudLoginService.ResetLoginPasswordRequest login, string callerEmail, out string msg)
			{
				using (new Sage.Diagnostics.ScopeLogger("Trace"))
				{
					string capturedMsg = string.Empty;
					var retVal = WithHttpClient(client => {
						string url = "http://localhost:12345/api/Login/ResetPassword";
						using (var response = HttpHelpers.Patch(client, url, login))
						{
							if (response.IsSuccessStatusCode)
							{
								HttpHelpers.HandleHttpSuccess(response);
								return true;
							}
							capturedMsg = "PATCH " + url + " returns:\n\n" + HttpHelpers.HandleHttpError(response);
							return false;
						}
					}, callerEmail);
					msg = capturedMsg;
					return retVal;
				}
			}

			/// <summary>
			/// Queries with a PATCH that carries a body. The list is filled inside the lambda and
			/// cleared afterwards if the call failed, so callers see tasks only from a successful
			/// reply.
			/// </summary>
			public static List<Asynchronous.ExternalTask> GetPendingTasks(Sage.CloudLoginService.PendingTasksRequest ptr, string callerEmail, out string error)
			{
				using (new Sage.Diagnostics.ScopeLogger("Trace"))
				{
					var capturedList = new List<Asynchronous.ExternalTask>();
					string capturedError = string.Empty;
					var b = WithHttpClient(client => {
						string url = "http://localhost:12345/api/Login/PendingTasks";
						using (var response = HttpHelpers.Patch(client, url, ptr))
						{
							if (response.IsSuccessStatusCode)
							{
								capturedList.AddRange(HttpHelpers.HandleHttpSuccess<List<Asynchronous.ExternalTask>>(response));
								return true;
							}
							capturedError = "PATCH " + url + " returns:\n\n" + HttpHelpers.HandleHttpError(response);
							return false;
						}
					}, callerEmail);
					error = capturedError;
					if (!b)
					{
						capturedList.Clear();
					}

					return capturedList;
				}
			}

			/// <summary>
			/// Creates a new HttpClient for every call and disposes it, together with its handler,
			/// afterwards. Redirects are not followed, JSON is requested, and the caller's email is
			/// sent as a callerEmail header and also written to the diagnostic log.
			/// </summary>
			private static T WithHttpClient<T>(System.Func<HttpClient, T> function, string callerEmail)
			{
				using (new Sage.Diagnostics.ScopeLogger("Trace"))
				{
					var clientHandler = new HttpClientHandler { AllowAutoRedirect = false };
					using (var client = new HttpClient(clientHandler, true))
					{
						client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
						Log.Diagnostic("Header “callerEmail” = " + callerEmail);
						client.DefaultRequestHeaders.Add("callerEmail", callerEmail);
						return function(client);
					}
				}
			}

			private static string Esc(string s)
			{
				return WebUtility.UrlEncode(s);
			}
		}

		/// <summary>
		/// Flag values are powers of two so they can be combined; ToRoleCodeEnum adds the literals
		/// 1, 2 and 4, which must change with these values.
		/// </summary>
		[Flags]
		public enum RoleCode : int
		{
			CUST_OPT = 1,
			CUST_USER = 2,
			CUST_EXT = 4,
		}
	}
}
