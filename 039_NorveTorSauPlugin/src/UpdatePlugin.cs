using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data.SqlClient;
using Sage.Diagnostics;
using Microsoft.Win32;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.LicensingHelper;


namespace NorveTor.SauPlugin
{
    /// <summary>
    /// Update plug-in that reports this product's version, client id and locale, and on QA or DEV
    /// domains takes them from QA_AutoUpdate.txt.
    /// </summary>
    public class UpdatePlugin : Sage.NA.AT_AU.Util.IManagedProduct2
    {
        /// <summary>
        /// Unique identifier for the product line.  Used to match up information on a manifest with
        /// its corresponding SOP plugin.
        /// </summary>
        public string ProductId
        {
            get
            {
                return Resources.ProductID;
            }
        }

        /// <summary>
        /// The name of the product that will show up in the plug-in selection UI.
        /// </summary>
        public string ProductLineName
        {
            get
            {
                return Resources.ProductName;
            }
        }

        /// <summary>
        /// The version of the product that is currently installed. Standard format is xx.x.x
        /// A return value of empty string means the product is not yet installed.
        /// </summary>
        public string VersionId
        {
            get
            {
                string lv_sDBVersion = string.Empty;
                string lv_sUserDomainName = string.Empty;

                // A failure reading the domain name is logged and leaves it empty, so the QA
                // override is skipped and the installed values are used.
                try
                {
                    lv_sUserDomainName = System.Environment.UserDomainName;
                }
                catch (System.Exception lv_exception)
                {
                    Log.Exception(lv_exception, "", "");
                }

                // The override file is read only on these two exact domain names; the comparison
                // is case-sensitive.
                if (lv_sUserDomainName == "QADOMAIN" || lv_sUserDomainName == "DEVDOMAIN")
                {
                    string lv_sQATestConfigFile = System.IO.Path.Combine(PathHelper.CommonApplicationDataFolderSQL,
                                                                        "QA_AutoUpdate.txt");

                    if (System.IO.File.Exists(lv_sQATestConfigFile))
                    {
                        System.Collections.Generic.List<string> lv_SLines = new System.Collections.Generic.List<string>();

                        using (System.IO.StreamReader lv_objStreamReader = new System.IO.StreamReader(lv_sQATestConfigFile))
                        {
                            while (!lv_objStreamReader.EndOfStream)
                            {
                                lv_SLines.Add(lv_objStreamReader.ReadLine());
                            }

                            foreach (string sLine in lv_SLines)
                            {
                                // The first line starting with INSTALLED_VERSION wins; any later
                                // ones are ignored.
                                if (sLine.StartsWith("INSTALLED_VERSION"))
                                {
                                    // Only the text between the first and second "=" is kept; a
                                    // line with no "=" makes index 1 throw out of this getter.
                                    string[] lv_sItems = sLine.Split('=');
                                    lv_sDBVersion = lv_sItems[1].Trim();
                                    break;
                                }
                            }
                        }
                    }
                }

                // Accepts two digits, one digit, then one to three digits, for example 12.1.5,
                // 12.1.50 or 12.1.500; anything else, including 12.10.5, is discarded.
                if (!Regex.IsMatch(lv_sDBVersion, @"^\d\d\.\d\.\d$") && 
                    !Regex.IsMatch(lv_sDBVersion, @"^\d\d\.\d\.\d\d$") && 
                    !Regex.IsMatch(lv_sDBVersion, @"^\d\d\.\d\.\d\d\d$"))
                {
                    lv_sDBVersion = string.Empty;
                }

                // An empty or rejected override falls back to the installed version, which may
                // itself be empty when the product is not installed.
                if (lv_sDBVersion.Length == 0)
                {
                    lv_sDBVersion = MBFile.GetVersion();
                }

                return lv_sDBVersion;
            }
        }

        /// <summary>
        /// The serial number for the SQL Service Manager.  This is not used for SQL installations.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The client_id (the product uses WSID) for Product and LicContractor.temp_FM_WholesaleID is
        /// either set to empty string or to the correct WSID
        /// here.  If the client_ID is set here then the ProductRegistry dialog will not ask for it an validate it.
        /// </summary>
        public string ClientId
        {
            get
            {
                string lv_sClientID = string.Empty;
                string lv_sProductName = string.Empty;
                string lv_sUserDomainName = string.Empty;

                try
                {
                    lv_sUserDomainName = System.Environment.UserDomainName;
                }
                catch (System.Exception lv_exception)
                {
                    Log.Exception(lv_exception, "", "");
                }

                if (lv_sUserDomainName == "QADOMAIN" || lv_sUserDomainName == "DEVDOMAIN")
                {
                    string lv_sQATestConfigFile = System.IO.Path.Combine(PathHelper.CommonApplicationDataFolderSQL,
                                                                        "QA_AutoUpdate.txt");

                    if (System.IO.File.Exists(lv_sQATestConfigFile))
                    {
                        System.Collections.Generic.List<string> lv_SLines = new System.Collections.Generic.List<string>();

                        using (System.IO.StreamReader lv_objStreamReader = new System.IO.StreamReader(lv_sQATestConfigFile))
                        {
                            while (!lv_objStreamReader.EndOfStream)
                            {
                                lv_SLines.Add(lv_objStreamReader.ReadLine());
                            }

                            foreach (string sLine in lv_SLines)
                            {
                                // StartsWith also matches longer keys such as CLIENT_IDX, so the
                                // first line with this prefix is taken.
                                if (sLine.StartsWith("CLIENT_ID"))
                                {
                                    string[] lv_sItems = sLine.Split('=');
                                    lv_sClientID = lv_sItems[1].Trim();
                                    break;
                                }
                            }
                        }
                    }
                }

                // Only a ten-character override is returned; any other length is ignored and the
                // registration lookup is used instead.
                if (lv_sClientID.Length == 10)
                {
                    return lv_sClientID;
                }

                // When the lookup fails the out value is not used and an empty string is returned.
                if (ProductRegistration.GetRegistrationInfo(out lv_sClientID, out lv_sProductName))
                {
                    return lv_sClientID;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The two-letter ISO code combined with a hypen with the ISO code for the country: en-US.
        /// </summary>
        public string Locale
        {
            get
            {
                string lv_sProductEdition = string.Empty;
                string lv_sUserDomainName = string.Empty;

                try
                {
                    lv_sUserDomainName = System.Environment.UserDomainName;
                }
                catch (System.Exception lv_exception)
                {
                    Log.Exception(lv_exception, "", "");
                }

                if (lv_sUserDomainName == "QADOMAIN" || lv_sUserDomainName == "DEVDOMAIN")
                {
                    string lv_sQATestConfigFile = System.IO.Path.Combine(PathHelper.CommonApplicationDataFolderSQL,
                                                                        "QA_AutoUpdate.txt");

                    if (System.IO.File.Exists(lv_sQATestConfigFile))
                    {
                        System.Collections.Generic.List<string> lv_SLines = new System.Collections.Generic.List<string>();

                        using (System.IO.StreamReader lv_objStreamReader = new System.IO.StreamReader(lv_sQATestConfigFile))
                        {
                            while (!lv_objStreamReader.EndOfStream)
                            {
                                lv_SLines.Add(lv_objStreamReader.ReadLine());
                            }

                            foreach (string sLine in lv_SLines)
                            {
                                if (sLine.StartsWith("PRODUCT_EDITION"))
                                {
                                    string[] lv_sItems = sLine.Split('=');
                                    lv_sProductEdition = lv_sItems[1].Trim();
                                    break;
                                }
                            }
                        }
                    }
                }

                // The edition match ignores case but not surrounding spaces inside the value; any
                // other edition, or no override, uses the product's own locale.
                if (lv_sProductEdition.ToUpper() == "CANADA")
                {
                    return "en-CA";
                }
                else if (lv_sProductEdition.ToUpper() == "UNITED STATES")
                {
                    return "en-US";
                }

                return ProductProperties.GetProductLocale();
            }
        }

        /// <summary>
        /// Display name for UI.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return Resources.ProductName;
            }
        }

        /// <summary>
        /// Number of days to page in advance of expiration. This is only applicable to the
        /// authorization code.
        /// </summary>
        public long ExpiryGap
        {
            get
            {
                // Fixed at 90 days.
                return 90L;
            }
        }

        /// <summary>
        /// A quick check to see if the product line is installed.
        /// </summary>
        public bool IsInstalled
        {
            get
            {
                // The same version source as the fallback in VersionId, so an empty version means
                // not installed.
                return MBFile.GetVersion() != string.Empty;
            }
        }

        /// <summary>
        /// If this is false then the product line has no update. This is used when a product line installer
        /// is both a patch and notify only update. The notification is shown when the differences in the versions
        /// is more than 1 release.
        /// </summary>
        public bool IsNotifyOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// List of the executables used by this product line. The manager will attempt to close these.
        /// </summary>
        public string[] Executables
        {
            get
            {
                // No executables are listed, so CloseProduct always returns immediately with an
                // empty string.
                string[] lv_ExecutableFiles = { };

                return lv_ExecutableFiles;
            }
        }

        /// <summary>
        /// Closes the processes used by this product line. For a SQL Server update, this method is only called if
        /// the user decides to close the applications (still runs if there are no applications open.
        /// </summary>
        /// <returns>
        /// Returns and error message if there was a problem closing an application. A return
        /// of empty string means all applications closed successfully.
        /// </returns>
        public string CloseProduct()
        {
            if (Executables.Length == 0)
            {
                return string.Empty;
            }
            string sErr = string.Empty;

            // Each executable is handled separately so that one failure does not stop the others
            // from being closed.
            for (int i = 0; i < Executables.Length; i++)
            {
                try
                {
                    // Names are matched without the .exe extension, since GetProcessesByName
                    // compares against the process name.
                    Process[] process = Process.GetProcessesByName(Executables[i]);
                    foreach (Process p in process)
                    {
                        // Re-fetching by id throws if the process has already exited, which is
                        // then reported as an error for this executable.
                        Process.GetProcessById(p.Id).Kill();
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex, "", "");
                    // Errors are joined with newlines as "name: message", one per failing
                    // executable.
                    if (string.IsNullOrEmpty(sErr))
                    {
                        sErr = string.Format("{0}: {1}", Executables[i], ex.Message);
                    }
                    else
                    {
                        sErr = string.Format("{0}\n{1}: {2}", sErr, Executables[i], ex.Message);
                    }
                }
            }

            return sErr;
        }

        /// <summary>
        /// Place holder for things that need to happen prior to the actual installation.
        /// </summary>
        /// <returns>
        /// Any error messages encountered.  This is only informational and if null or empty the
        /// update will still be allowed to take place.
        /// </returns>
        public string PreInstallActions()
        {
            return string.Empty;
        }

        /// <summary>
        /// Place holder for things that need to happen after the actual installation
        /// </summary>
        /// <returns>
        /// Any error messages encountered.  This is only informational and if null or empty the
        /// rest of the update will still happen. This does not affect the IsInstallNeeded property.
        /// </returns>
        public string PostInstallActions()
        {
            return string.Empty;
        }

        /// <summary>
        /// Attributes for product line - not currently used.
        /// </summary>
        public Sage.NA.AT_AU.Util.Attribute[] Attributes
        {
            get
            {
                // Always a new empty array, never null.
                return new Sage.NA.AT_AU.Util.Attribute[0];
            }
        }
    }
}
