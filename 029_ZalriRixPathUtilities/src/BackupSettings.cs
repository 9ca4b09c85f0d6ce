using System;
using Cloud = Sage.Cloud;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// Backup settings stored as BackupSettings.xml in the settings directory on the server; every
    /// retention period defaults to 30 days.
    /// </summary>
    public class BackupSettings
    {
        /// <summary>
        /// Evaluated when an instance is built, including during deserialization, so it follows the
        /// current data root unless the file overrides it.
        /// </summary>
        public string LocalBackupsFolder = Path.Combine(PathHelper.DataDirectoryRootOnServer, "Backup");
        public string CopyNightlyBackupsToLocation = string.Empty;
        public string SendFailureNotificationsTo = string.Empty;
        // How long to keep on demand backups before deleting
        public int GeneralOnDemandBackupRetentionInDays = 30;
        // How long to keep archived/deleted/moved-off-server backups before deleting
        public int ArchivedCompanyBackupRetentionInDays = 30;
        public int DeletedCompanyBackupRetentionInDays = 30;
        public int MovedCompanyBackupRetentionInDays = 30;
        public int UpgradedCompanyBackupRetentionInDays = 30;

        // Functions
        public BackupSettings()
        {
        }

        /// <summary>
        /// Same text-replacement formatting as the other settings classes; the root tag literals
        /// must match the class name exactly.
        /// </summary>
        private static string Serialize(BackupSettings value)
        {
            XmlSerializer xSerializer = new XmlSerializer(typeof(BackupSettings));
            using (StringWriter swriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(swriter))
                {
                    xSerializer.Serialize(writer, value);
                    string s = swriter.ToString();
                    // Remove unneeded xmlns references
                    s = s.Replace("<BackupSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<BackupSettings>");
                    // Insert line breaks and indent the opening element of each child element.
                    s = s.Replace("><", ">\r\n    <");
                    // Dedent the root opening
                    s = s.Replace("\r\n    <BackupSettings>", "\r\n<BackupSettings>");
                    // Dedent the end element
                    s = s.Replace("\r\n    </BackupSettings>", "\r\n</BackupSettings>");
                    return s;
                }
            }
        }

        private static BackupSettings Deserialize(string s)
        {
            XmlSerializer xSerializer = new XmlSerializer(typeof(BackupSettings));
            using (StringReader sr = new StringReader(s))
            {
                return (BackupSettings)xSerializer.Deserialize(sr);
            }
        }

        /// <summary>
        /// Returns stored settings if present; otherwise builds defaults and, in cloud setups,
        /// tries to preset a network backup copy location.
        /// </summary>
        public static BackupSettings GetBackupSettings()
        {
            string fullname = Path.Combine(PathHelper.SettingsDirectoryOnServer, "BackupSettings.xml");
            if (File.Exists(fullname))
            {
                string s = File.ReadAllText(fullname);
                return Deserialize(s);
            }
            BackupSettings settings = new BackupSettings();
            // Outside the cloud cases the defaults are always written at once; in the cloud cases
            // they are written only once a usable network folder is found.
            bool saveSettings = true;
            // Detect and Preconfigure only for SageCloud & SageCloud-Install
            if (Cloud.IsSageCloud() || Cloud.IsSageCloudInstall())
            {
                // Don't save settings really yet, let's see if we get the presumed network share
                saveSettings = false;
                // Default to network backup location if able. They have both local and network backup that can be used.
                try
                {
                    // This should only ever return a valid UNC path, not a drive letter mapped path.
                    string netFolder = Cloud.NetworkBackupLocation();
                    // Only UNC paths are accepted; a drive-letter path or an empty string is
                    // logged and rejected.
                    if (netFolder.StartsWith(@"\\"))
                    {
                        // Try to create the network folder, then check that it exists.
                        // Only then use that folder and save the backup settings.
                        Directory.CreateDirectory(netFolder);
                        // CreateDirectory can succeed silently for an existing folder, so
                        // existence is checked again before the path is stored.
                        if (Directory.Exists(netFolder))
                        {
                            settings.CopyNightlyBackupsToLocation = netFolder;
                            saveSettings = true;
                        }
                        else
                        {
                            Sage.Diagnostics.Log.Error("Network backup location “" + netFolder + "” does not exist.", "", "");
                        }
                    }
                    else
                    {
                        Sage.Diagnostics.Log.Error("Invalid network backup location “" + netFolder + "”.", "", "");
                    }
                }
                catch (Exception e)
                {
                    // Any failure is logged and swallowed, leaving saveSettings false so the next
                    // call retries the detection instead of keeping an empty location.
                    Sage.Diagnostics.Log.Exception(e, "", "");
                }
            }
            if (saveSettings)
            {
                SaveBackupSettings(settings);
            }
            return settings;
        }

        public static void SaveBackupSettings(BackupSettings settings)
        {
            string fullname = Path.Combine(PathHelper.SettingsDirectoryOnServer, "BackupSettings.xml");
            string xml = BackupSettings.Serialize(settings);
            File.WriteAllText(fullname, xml);
        }
    }
}
