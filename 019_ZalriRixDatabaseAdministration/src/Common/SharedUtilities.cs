using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// This class is used to hold utility functions that are commonly used by the 
    /// database administration tool
    /// </summary>
    internal static class SharedUtilities
    {
        private const FileOptions FileFlagNoBuffering = (FileOptions)0x20000000;

        /// <summary>
        /// Get the drive letter for the drive that is used to store data files / that ConnectionSettings.xml resides in
        /// </summary>
        /// <returns></returns>
        internal static string GetDataDriveLetter()
        {
            string dataDriveLetter = String.Empty;
            string connectionSettingsParent = PathHelper.DataDirectoryRootOnServer;
            // Three characters cover a root such as "C:\"; a shorter root gives an empty string.
            if (connectionSettingsParent.Length >= 3)
            {
                dataDriveLetter = PathHelper.DataDirectoryRootOnServer.Substring(0, 3);
            }

            return dataDriveLetter;
        }

        /// <summary>
        /// Look for the selected SQL server's connection settings file, which then overrides the
        /// ConnectionSettings.xml -- e.g. force a non-default connection encryption setting
        /// </summary>
        /// <param name="filename">The path to the connection settings file</param>
        /// <returns></returns>
        internal static ConnectionSettings GetConnectionSettings(string filename)
        {
            if (File.Exists(filename))
            {
                string connectionSettingsString = String.Empty;

                int retries = 10;
                TimeSpan delay = TimeSpan.FromSeconds(1);
                // The file is read up to 10 times, one second apart, so a file briefly locked by
                // another process can still be read; the tenth failure is rethrown to the caller.
                RetryOnException(retries, delay, () =>
                {
                    connectionSettingsString = File.ReadAllText(filename);
                });
                // An existing but empty file gives the same default settings as a missing file.
                if (connectionSettingsString.Length > 0)
                {
                    return ConnectionSettings.Deserialize(connectionSettingsString);
                }
            }

            return new ConnectionSettings();
        }

        private static void RetryOnException(int times, TimeSpan delay, Action operation)
        {
            var attempts = 0;
            do
            {
                try
                {
                    attempts++;
                    operation();
                    break; // Sucess! Lets exit the loop!
                }
                catch (Exception ex)
                {
                    // When times is 0 or less this check never matches, so a failing operation is
                    // retried without end.
                    if (attempts == times)
                    {
                        throw;
                    }

                    Log.Exception(ex);

                    // Blocks the calling thread for the delay; on the UI thread the form stops
                    // responding until the retry.
                    Task.Delay(delay).Wait();
                }
            } while (true);
        }

        /// <summary>
        /// Look for the selected SQL server's configuration settings file, which then overrides the ones
        /// already found in the database
        /// </summary>
        /// <param name="cmbServerName">The server name (which contains an instance name)</param>
        /// <returns></returns>
        internal static ConfigurationSettings GetConfigurationSettings(string cmbServerName)
        {
            string configurationSettingsFilename = String.Empty;

            try
            {
                // "HOST\INSTANCE" gives "INSTANCE"; a name without a backslash, such as "HOST", is
                // used whole, so a default instance's file is named after the host.
                string[] components = cmbServerName.Split(new char[] { '\\' });
                string instanceName = components[0];
                if (components.Length > 1)
                {
                    instanceName = components[1];
                }

                // Yields, for example, "<settings directory>\INSTANCE_ConfigurationSettings.xml".
                configurationSettingsFilename = Path.Combine(PathHelper.SettingsDirectoryOnServer, String.Format("{0}_ConfigurationSettings.xml", instanceName));
                if (File.Exists(configurationSettingsFilename))
                {
                    string configurationSettingsString = File.ReadAllText(configurationSettingsFilename);
                    return ConfigurationSettings.Deserialize(configurationSettingsString);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                string innerException = String.Empty;
                if (ex.InnerException != null)
                {
                    innerException = " " + ex.InnerException.Message;
                }
                // Any read or parse failure is shown to the user and then default settings are
                // returned, so callers never see the exception.
                MBMessageBox.mbMsgBox("An error occurred reading the file '" + configurationSettingsFilename + "'.\n\n" + ex.Message + innerException);
            }

            return new ConfigurationSettings();
        }

        /// <summary>
        /// Save the selected SQL server's configuration settings file
        /// </summary>
        /// <param name="cmbServerName">The server name (which contains an instance name)</param>
        /// <param name="settings">The settings XML</param>
        internal static void SaveConfigurationSettings(string cmbServerName, ConfigurationSettings settings)
        {
            string[] components = cmbServerName.Split(new char[] { '\\' });
            string instanceName = components[0];
            if (components.Length > 1)
            {
                instanceName = components[1];
            }

            // Must build the same file name as GetConfigurationSettings so that saved settings are
            // found again on the next read.
            string configurationSettingsFilename = Path.Combine(PathHelper.SettingsDirectoryOnServer, String.Format("{0}_ConfigurationSettings.xml", instanceName));

            string configurationSettingsString = ConfigurationSettings.Serialize(settings);
            // Overwrites any existing file; errors here are not caught and reach the caller.
            File.WriteAllText(configurationSettingsFilename, configurationSettingsString);
        }

        /// <summary>
        /// Look for the selected SQL server's connection overrides which could be forcing
        /// us to connect to the server in a non-default way
        /// </summary>
        /// <param name="cmbServerName">The server name (which contains an instance name)</param>
        /// <returns></returns>
        internal static string ApplyServerConnectionStringOverrides(string cmbServerName)
        {
            string connectionSettingsFilename = String.Empty;

            try
            {
                string[] components = cmbServerName.Split(new char[] { '\\' });
                string instanceName = components[0];
                if (components.Length > 1)
                {
                    instanceName = components[1];
                }

                string connectionSettingsPath = PathHelper.CommonDataDirectoryOnServer;
                // Connection overrides live in the common data directory, not the settings
                // directory used for configuration settings.
                connectionSettingsFilename = Path.Combine(connectionSettingsPath, String.Format("{0}_ConnectionSettings.xml", instanceName));
                if (File.Exists(connectionSettingsFilename))
                {
                    // Overrides are applied globally before returning, so they affect later
                    // connections made through Server.
                    Server.SetConnectionOverrides(SharedUtilities.GetConnectionSettings(connectionSettingsFilename));
                    return connectionSettingsFilename;
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                string innerException = String.Empty;
                if (ex.InnerException != null)
                {
                    innerException = " " + ex.InnerException.Message;
                }
                MBMessageBox.mbMsgBox("An error occurred reading the file '" + connectionSettingsFilename + "'.\n\n" + ex.Message + innerException);
            }

            // An empty string means no override file was applied, either because none exists or
            // because reading it failed.
            return "";
        }

        /// <summary>
        /// Get a SQL server object for another SQL server, using the connected server's
        /// credentials and any connection overrides for that server
        /// </summary>
        /// <param name="dataSource">The data source of the SQL server the user is connecting to</param>
        /// <returns></returns>
        internal static Server GetOtherServer(string dataSource)
        {
            // Overrides must be applied before the server object is created so that the connection
            // attempt uses them.
            string connectionSettingsFilename = SharedUtilities.ApplyServerConnectionStringOverrides(dataSource);

            Server server = Server_Extensions.CreateServer(
                dataSource,
                Program.ConnectedServer.AuthenticationMode,
                Program.ConnectedServer.UserName,
                Program.ConnectedServer.Password,
                false,
                ""
            );
            {
                try
                {
                    // Five seconds keeps an unreachable server from stalling the tool for the full
                    // default timeout.
                    if (server.ConnectionPossible(5)) // NOTE: We're intentionally trying with a shortened timeout
                    {
                        return server;
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            }

            server.Dispose();

            // Null means the server could not be reached or the check threw.
            return null;
        }

        /// <summary>
        /// Collect and output the results of a WinSAT disk check
        /// </summary>
        /// <param name="drive">The drive to check</param>
        /// <param name="read">The resulting sequential read / MB/s</param>
        /// <param name="write">The resulting sequential write / MB/s</param>
        /// <returns></returns>
        internal static bool GetDiskSpeeds(string drive, out double read, out double write)
        {
            bool didWork = false;
            read = 0;
            write = 0;

            // A null or empty drive returns false with both speeds at 0 without starting winsat.
            if (String.IsNullOrEmpty(drive))
            {
                return didWork;
            }

            didWork = false;
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // The sysnative alias lets a 32-bit process on 64-bit Windows reach the 64-bit
                // winsat.exe rather than being redirected to the SysWOW64 folder.
                startInfo.FileName = Environment.ExpandEnvironmentVariables(@"%windir%\sysnative\winsat.exe");
                // Only the first character of the drive string is passed, so "D:\" becomes "disk
                // -drive D".
                startInfo.Arguments = String.Format("disk -drive {0}", drive[0]);
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;

                using (Process process = Process.Start(startInfo))
                {
                    // Waiting before reading the output is fine only while winsat's output fits in
                    // the pipe buffer; a larger output would block the child while this thread
                    // waits for it to exit.
                    process.WaitForExit();

                    string output = process.StandardOutput.ReadToEnd();
                    foreach (string line in output.Split(new char[] { '\r', '\n' }))
                    {
                        // Matching depends on winsat's exact text, including the double space
                        // after "Disk"; a line such as "> Disk  Sequential 64.0 Read  512.34 MB/s"
                        // yields 512.34. If the label text changes, read stays 0.
                        if (line.StartsWith(@"> Disk  Sequential 64.0 Read"))
                        {
                            string tempRead = line.Replace(@"> Disk  Sequential 64.0 Read", "");
                            tempRead = tempRead.Trim();
                            // IndexOf returns -1 when "MB/s" is absent, which makes Substring
                            // throw; the catch below logs it and leaves the value parsed so far.
                            tempRead = tempRead.Substring(0, tempRead.IndexOf("MB/s"));
                            tempRead = tempRead.Trim();
                            // Double.Parse uses the current culture, so a decimal point in the
                            // output is read according to the user's regional settings.
                            read = Double.Parse(tempRead);
                            didWork = true;
                        }

                        if (line.StartsWith(@"> Disk  Sequential 64.0 Write"))
                        {
                            string tempWrite = line.Replace(@"> Disk  Sequential 64.0 Write", "");
                            tempWrite = tempWrite.Trim();
                            tempWrite = tempWrite.Substring(0, tempWrite.IndexOf("MB/s"));
                            tempWrite = tempWrite.Trim();
                            write = Double.Parse(tempWrite);
                            didWork = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }

            return didWork;
        }
    }

    class SqlDownload
    {
        public string Name;
        public string ShortName;
        public string Uri;
        public string FileName;
        public long FileSize;
        public string ExtractChecksum;
        public string SetupChecksum;
        public string CompanyName;
        public Version Version;
        public string VersionDescription;
        public string Edition;
        public string LocalFileName;
        public int RequiredSpaceInGB;
        public Func<object[], bool> AlreadyInstalled;
        public Func<object[], bool> InstallAction;

        internal static bool IsValidExtractFile(SqlDownload download, string filename)
        {
            // Shows a wait cursor while the file is checked against its expected checksum and
            // company name.
            using (new WaitCursor(null))
            {
                return MBFile.IsExpectedFile(filename, download.ExtractChecksum, download.CompanyName);
            }
        }

        internal static bool IsValidSetupFile(SqlDownload download, string filename)
        {
            using (new WaitCursor(null))
            {
                return MBFile.IsExpectedFile(filename, download.SetupChecksum, download.CompanyName);
            }
        }
    }
}
