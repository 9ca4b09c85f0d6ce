/*
 * Finds the license server host and port to register with, and keeps them in static fields so the
 * lookup runs once per process when it succeeds. Both public getters build the same registration
 * object from a registry key path and a default port. Each getter fills both caches, so calling
 * either one first also primes the other. The default port comes from a configuration file next to
 * the executing assembly, with a fixed fallback when that file or its element is absent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZalriRix.RefreshManager
{
	/// <summary>
	/// This class informs a caller which server and port number to use in the license server registration.
	/// </summary>
	internal class LicensingInfo
	{
		private const string _registrySubKeyPath = @"SOFTWARE\Sage\Sage Master Builder v2\LicenseServerRegistry";

		private static string _selectedServerName = string.Empty;
		private static int _selectedPortNumber = 0;
		private static int _defaultServicePortNumber = 0;

		public static string GetSelectedServerName()
		{
			// An empty cache triggers the lookup, and a host reported as unknown is stored as
			// empty, so the next call queries the registration again.
			if (_selectedServerName.Length == 0)
			{
                PelraRo.Licensing.UI.LicenseServerRegistration licenseServerRegistration = new PelraRo.Licensing.UI.LicenseServerRegistration(new PelraRo.Licensing.UI.LicenseServerRegistrationParams(_registrySubKeyPath, GetDefaultServicePortNumber(), null));
				_selectedServerName = licenseServerRegistration.Host;
				// ToUpper makes the match case-insensitive, so "Unknown" or "unknown-host" also
				// count as no host.
				if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
				{
					_selectedServerName = string.Empty;
				}

				_selectedPortNumber = licenseServerRegistration.CatalogServicePort;
				// A negative port is clamped to zero, which leaves the port cache unset and makes
				// GetSelectedPortNumber repeat the lookup on its next call.
				if (_selectedPortNumber < 0)
				{
					_selectedPortNumber = 0;
				}

				licenseServerRegistration = null;
			}

			return _selectedServerName;
		}

		public static int GetSelectedPortNumber()
		{
			if (_selectedPortNumber == 0)
			{
                PelraRo.Licensing.UI.LicenseServerRegistration licenseServerRegistration = new PelraRo.Licensing.UI.LicenseServerRegistration(new PelraRo.Licensing.UI.LicenseServerRegistrationParams(_registrySubKeyPath, GetDefaultServicePortNumber(), null));
				_selectedServerName = licenseServerRegistration.Host;
				if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
				{
					_selectedServerName = string.Empty;
				}

				_selectedPortNumber = licenseServerRegistration.CatalogServicePort;
				if (_selectedPortNumber < 0)
				{
					_selectedPortNumber = 0;
				}

                licenseServerRegistration = null;
			}

			return _selectedPortNumber;
		}

		private static int GetDefaultServicePortNumber()
		{
			// Zero means not yet read, so a file whose StartingPort is 0 is read again on every
			// call.
			if (_defaultServicePortNumber == 0)
			{
                int defaultServicePortNumber = 48760;
				string licensingInstallPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string licenseConfigurationFileName = "PelraRo.HostingFramework.Service-InstanceConfig.xml";
				string licenseConfigurationFilePath = Path.Combine(licensingInstallPath, licenseConfigurationFileName);
				if (File.Exists(licenseConfigurationFilePath))
				{
					using (XmlReader reader = XmlReader.Create(licenseConfigurationFilePath))
					{
						while (reader.Read())
						{
							// Only the first StartingPort element is used. ReadElementContentAsInt
							// throws if its text is not an integer, and nothing here catches that.
							// For example, <StartingPort>5000</StartingPort> gives 5000, while a
							// missing file gives 48760.
							if (reader.NodeType == XmlNodeType.Element && reader.Name == "StartingPort")
							{
                                defaultServicePortNumber = reader.ReadElementContentAsInt();
								break;
							}
						}
					}
				}

                _defaultServicePortNumber = defaultServicePortNumber;
			}

			return _defaultServicePortNumber;
		}
	}
}
