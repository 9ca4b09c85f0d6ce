/*
 * Holds process-wide helpers: a static product edition setting, conversion of a SecureString to
 * plain text, exception formatting into error and trace lists, and discovery and validation of
 * company data folders. Discovery runs GetAllDataLocations to find fixed drives and mapped network
 * shares that hold Strings.DatabaseParentFolder. GetAllDataPathsOnDrive then scans each location
 * for company folders, using GetDataPathFromConnectionInfo to turn a UNC folder into a
 * drive-letter path before reading its cmpany table through CBFunctions. ValidateCompanyDatabase
 * reads from whatever DataFunctions.GetDataPath() returns at call time. Dbs_Get_Prp resolves field
 * properties from the label cache in DataFunctions and loads that cache on a miss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ZalriRix.DB;
using System.Security;
using System.IO;
using NorveTor.ScaPlugin.Internal;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using System.Diagnostics;
using System.Reflection;

namespace NorveTor.ScaPlugin.Shared
{
    internal static class Utilities
    {
        #region Application Wide Members
        internal enum ProductEdition
        { UnitedStates, Canada }

        /// <summary>
        /// Shared by every caller in the process; until SetProductEdition runs it holds the enum's
        /// default, UnitedStates, so only an explicit call selects Canada.
        /// </summary>
        private static ProductEdition _productEdition;
        #endregion

        internal static ProductEdition GetProductEdition()
        {
            return _productEdition;
        }

        //Default will be US version
        internal static void SetProductEdition(ProductEdition value)
        {
            _productEdition = value;
        }

        //From here on out will be common functions created to help with Entry and Payroll Management
        internal static string ToUnencryptedString(SecureString secureString)
        {
            // A null input skips the marshalling and yields String.Empty.
            string conversion = String.Empty;

            if (secureString != null)
            {
                IntPtr unmanagedString = IntPtr.Zero;
                try
                {
                    // Copies the secret into a newly allocated unmanaged Unicode buffer, then
                    // reads it back into a managed string.
                    unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                    conversion = Marshal.PtrToStringUni(unmanagedString);
                }
                finally
                {
                    // Runs even if the copy or read throws, zeroing the unmanaged buffer before
                    // freeing it so the plain text does not stay in unmanaged memory.
                    Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
                }
            }
            else
            {
                return conversion;
            }

            return conversion;
        }

        internal static void FormatExceptionText(Exception ex, string extraDescription, ref List<ErrorInformation> errors)
        {
            // Passing null for the other list lets the shared overload below decide where the full
            // text goes.
            List<string> traces = null;
            FormatExceptionText(ex, extraDescription, ref errors, ref traces);
        }

        internal static void FormatExceptionText(Exception ex, string extraDescription, ref List<string> traces)
        {
            List<ErrorInformation> errors = null;
            FormatExceptionText(ex, extraDescription, ref errors, ref traces);
        }

        internal static void FormatExceptionText(Exception ex, string extraDescription, ref List<ErrorInformation> errors, ref List<string> traces)
        {
            if (extraDescription == null)
            {
                extraDescription = string.Empty;
            }
            
            // Only one list receives the full ex.ToString() text: errors when present, otherwise
            // traces. Example: with both lists given, errors gains one entry and traces gains four
            // or five short entries but not the full text.
            if (errors != null)
            {
                var userText = ex.Message;
                errors.Add(new ErrorInformation(extraDescription + ex.ToString(), userText));
            }
            else if (traces != null)
            {
                traces.Add(extraDescription + ex.ToString());
            }
            if (traces != null)
            {
                // Each call appends the message, the first inner exception's message when there is
                // one, the source and the stack trace; deeper inner exceptions are not recorded.
                traces.Add(ex.Message);
                if (ex.InnerException != null)
                {
                    traces.Add(ex.InnerException.Message);
                }
                traces.Add(ex.Source);
                traces.Add(ex.StackTrace);
            }
        }

        /// <summary>
        /// True only when the folder exists and directly contains cmpany.dbf; the file itself is
        /// not opened.
        /// </summary>
        internal static bool ValidateDatabaseDirectory(string connectionInfo)
        {
            bool validated = false;
            if (Directory.Exists(connectionInfo))
            {
                if (File.Exists(Path.Combine(connectionInfo, "cmpany.dbf")))
                {
                    validated = true;
                }
                else
                {
                    validated = false;
                }
            }
            else
            {
                validated = false;
            }
            return validated;
        }

        internal static bool ValidateCompanyDatabase()
        {
            bool isValid = false;
            string companyVersionNumber = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),
                                                                  "cmpany",
                                                                  "vernum",
                                                                  string.Empty,
                                                                  string.Empty);
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            FileVersionInfo file = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string scaPlugInVersionNumber = file.FileMajorPart + "." + file.FileMinorPart;
            isValid = (companyVersionNumber == scaPlugInVersionNumber); // Company version number must match up with plugin version number

            return isValid;
        }

        internal static bool CanAttachToDatabase()
        {
            bool isValid = false;
            // Any nonzero result from Dbs_Lck_Cmp counts as success; zero gives false.
            if (CBFunctions.Dbs_Lck_Cmp() != 0)
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Every location is scanned into one shared list; a location whose scan throws contributes
        /// only what was found before the failure.
        /// </summary>
        internal static List<string> GetAllDataPaths()
        {
            var dataPaths = new List<string>();
            List<string> dataLocations = GetAllDataLocations();
            foreach (string dataLocation in dataLocations)
            {
                GetAllDataPathsOnDrive(dataLocation, ref dataPaths);
            }
            return dataPaths;
        }

        internal static string GetMB7ParentFromUNCPath(string dataPath)
        {
            // Non-UNC input returns String.Empty. For a UNC path the text before the first \MB7\
            // is returned, e.g. \\srv\share\MB7\Co1 gives \\srv\share; if the marker is absent,
            // the whole path comes back.
            string mb7Parent = string.Empty;
            if (IsUNCPath(dataPath))
            {
                int hasMB7 = dataPath.IndexOf(@"\MB7\");
                if (hasMB7 > 0)
                {
                    mb7Parent = dataPath.Substring(0, hasMB7);
                }
                else
                {
                    mb7Parent = dataPath;
                }
            }
            return mb7Parent;
        }

        internal static bool IsUNCPath(string dataPath)
        {
            return dataPath.StartsWith(@"\\");
        }

        internal static string GetDataPathFromConnectionInfo(string connectionInfo)
        {
            string dataPath = string.Empty;
            // A UNC folder is rewritten onto a drive letter: first a letter already mapped to the
            // MB7 parent share, otherwise a letter whose network name equals the empty string;
            // MapNetworkDrive is called with that pairing in either case.
            if (IsUNCPath(connectionInfo))
            {
                string parentFolder = GetMB7ParentFromUNCPath(connectionInfo);
                string mappedPath = GetDriveMappingForPath(parentFolder);
                if (!string.IsNullOrEmpty(mappedPath)) { NetworkUtilities.MapNetworkDrive(parentFolder, mappedPath); }
                else
                {
                    mappedPath = GetDriveMappingForPath(string.Empty);
                    if (!string.IsNullOrEmpty(mappedPath)) { NetworkUtilities.MapNetworkDrive(parentFolder, mappedPath); }
                }
                if (!string.IsNullOrEmpty(mappedPath))
                {
                    // Example: \\srv\share\MB7\Co1 with parent \\srv\share on Z: gives
                    // Z:\MB7\Co1\. When no letter is found, the result stays empty, which
                    // GetAllDataPathsOnDrive treats as unusable.
                    dataPath = mappedPath + connectionInfo.Substring(parentFolder.Length) + '\\';
                }
                else
                {
                    dataPath = string.Empty;
                }
            }
            else
            {
                // Local paths are only made to end with a backslash, so C:\MB7\Co1 becomes
                // C:\MB7\Co1\.
                if (!connectionInfo.EndsWith(@"\")) { connectionInfo += @"\"; }
                dataPath = connectionInfo;
            }

            return dataPath;
        }

        internal static string GetDriveMappingForPath(string uncPath)
        {
            // Scans letters from Z (90) down to E (69), so when several letters match, the highest
            // is returned; A to D are never checked.
            for (int drive = 90; drive >= 69; drive--)
            {
                string dosDevicePath = (char)drive + ":";

                if (NetworkUtilities.GetNetworkNameForDrive(dosDevicePath) == uncPath)
                {
                    return dosDevicePath;
                }
            }
            return string.Empty;
        }

        internal static List<string> GetAllDataLocations()
        {
            // Two independent passes, each with its own catch, so a failure in the first still
            // lets the second run; an exception mid-pass keeps whatever was already added.
            List<string> dataLocations = new List<string>();
            try
            {
                var drives = DriveInfo.GetDrives();
                string dataDirectory;
                foreach (DriveInfo drive in drives)
                {
                    if (drive.DriveType == DriveType.Fixed)
                    {
                        dataDirectory = Path.Combine(drive.Name, Strings.DatabaseParentFolder);
                        if (Directory.Exists(dataDirectory))
                        {
                            // Adds the drive root such as C:\, not the data folder, because
                            // GetAllDataPathsOnDrive appends Strings.DatabaseParentFolder itself.
                            dataLocations.Add(drive.Name);
                        }
                    }
                }
            }
            catch { }
            try
            {
                for (int drive = 69; drive <= 90; drive++)
                {
                    //Check for networked drives
                    string NetDrive = (char)drive + ":";
                    string uncName = NetworkUtilities.GetNetworkNameForDrive(NetDrive);
                    if (!string.IsNullOrEmpty(uncName))
                    {
                        string dataDirectory = Path.Combine(uncName, Strings.DatabaseParentFolder);
                        if (Directory.Exists(dataDirectory))
                        {
                            // For network drives, the UNC name is stored rather than the letter,
                            // so a share mapped to two letters is added twice.
                            dataLocations.Add(uncName);
                        }

                    }
                }
            }
            catch { }
            return dataLocations;
        }

        internal static void GetAllDataPathsOnDrive(string dataLocation, ref List<string> dataPaths)
        {
            try
            {
                string[] dataDirectories = Directory.GetDirectories(Path.Combine(dataLocation,
                                                                        Strings.DatabaseParentFolder),
                                                                        "*",
                                                                        SearchOption.TopDirectoryOnly);
                foreach (string dataDirectory in dataDirectories)
                {
                    // Only immediate subfolders qualify, and each must hold cmpany.dbf and not end
                    // in \Database.
                    if (File.Exists(Path.Combine(dataDirectory, "cmpany.dbf")) && !dataDirectory.EndsWith(@"\Database"))
                    {
                        string actualDataPath = GetDataPathFromConnectionInfo(dataDirectory);
                        if (!string.IsNullOrEmpty(actualDataPath))
                        {
                            string fieldInformation;
                            string fieldFormat = string.Empty;
                            string fieldDetails = string.Empty;
                            // The field list is checked first, so isarch is read only when the
                            // table has that field; tables without it are never added.
                            fieldInformation = CBFunctions.Dbs_Fld_Lst(actualDataPath, "cmpany", ref fieldFormat, ref fieldDetails);
                            if (fieldInformation.Contains("cmpany.isarch"))
                            {
                                if (CBFunctions.Dbs_Get_Fld(actualDataPath, "cmpany", "isarch", string.Empty, string.Empty) != "1")
                                {
                                    // Adds the folder as found, possibly a UNC path, not the
                                    // drive-letter path used for reading; a folder whose isarch is
                                    // exactly "1" is skipped.
                                    dataPaths.Add(dataDirectory);
                                }
                            }
                            CBFunctions.Dbs_CloseTableByName(actualDataPath + @"\" + "cmpany.dbf");
                        }
                    }
                }
            }
            catch { }
        }

        #region Common functions between the two apps that needed changing.
        /// <summary>
        /// Looks up a field by the first 13 characters of its trimmed, lowercased name in
        /// DataFunctions.FldLbl, which is searched as text laid out in 13-character slots.
        /// </summary>
        internal static void Dbs_Get_Prp(string FldNme, ref DataFunctions.FldPrp FldInf)
        {
            int I = 0;
            FldNme = FldNme.Trim();
            if (FldNme.Length != 0)
            {
                if (DataFunctions.FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower()) >= 0)
                {
                    // The slot number is the match position divided by 13, plus one: a match at
                    // index 26 gives I = 3 and FldLib[3] is returned. The Math.Min against
                    // FldLbl.Length never changes that index.
                    I = (DataFunctions.FldLbl.Substring(0, Math.Min(DataFunctions.FldLbl.Length, DataFunctions.FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower())))).Length / 13 + 1;
                    FldInf = DataFunctions.FldLib[I];
                    return;
                }

                // On a miss, the label cache is loaded for this name and searched again; if the
                // name is still absent, FldInf is left as passed in.
                CBFunctions.Dbs_Lod_Prp(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower());

                if (DataFunctions.FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower()) >= 0)
                {
                    I = (DataFunctions.FldLbl.Substring(0, Math.Min(DataFunctions.FldLbl.Length, DataFunctions.FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower())))).Length / 13 + 1;
                    FldInf = DataFunctions.FldLib[I];
                }

            }
            else
            {
                // An empty or all-blank name clears every string property instead of searching.
                FldInf.TblNme = string.Empty;
                FldInf.FldTyp = string.Empty;
                FldInf.RelFld = string.Empty;
                FldInf.FldDsc = string.Empty;
                FldInf.Prompt = string.Empty;
                FldInf.TblDsc = string.Empty;
                FldInf.Defalt = string.Empty;
                FldInf.GrpAcs = string.Empty;
                FldInf.UsrPrm = string.Empty;
                FldInf.UsrDsc = string.Empty;
                FldInf.CanDsc = string.Empty;
                FldInf.CanPrm = string.Empty;
            }
        }
        #endregion
    }

    
}
