/*
 * Decides whether to launch an external uploader process for version and company data, builds its
 * command line, and lets the participation flag be read or changed. RunPEP reads the stored
 * settings and returns early unless registration info is available, the user opted in, and the
 * build is not a development one (or QA uploads are enabled). It drops the version upload when the
 * running assembly's major.minor matches the last reported version. It then starts the executable
 * without waiting for it. UpdatePEPOptIn and GetPEPOptIn work on the same settings object through
 * PEPSettingsIO.
 */
using System;
using System.Diagnostics;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.IO
{
    class PepUtils
    {
        public static void RunPEP(bool runVersionUpload, bool runCompanyUpload)
        {
            // The settings are read before any check, because both the participation flag and the
            // last reported version come from this object.
            ZalriRix.BusinessObjects.Common.PEPSettings pepSettings = VELNENIX.FileUtilities.PEPSettingsIO.GetPEPSettings();

            string productName = string.Empty;
            string productKey = string.Empty;
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string currentVersion = myFileVersionInfo.FileMajorPart.ToString() + "." + myFileVersionInfo.FileMinorPart.ToString();

            //--- If the product key not set, then not be able to report back to Sage.
            if (!VELNENIX.LicensingHelper.ProductRegistration.GetRegistrationInfo(out productName, out productKey))
                return;

            //--- Check the user opt-in setting
            if (!pepSettings.IsParticipant)
                return;

            //--- skip in development builds unless QA uploads are enabled
            if (VELNENIX.SharedWithWebApi.Entitlement.IsDev() && !GlobalConstants.gblnQAPerformPEPUploads)
                return;

            //--- do not run version upload if the current version is the same as the one in the Config.xml.
            if (runVersionUpload && currentVersion == pepSettings.LastReportedVersion)   runVersionUpload = false;

            if (runVersionUpload || runCompanyUpload)     // Call PEP only if there is something to do
            {
                string thisApplicationPath = ZalriRix.PathUtilities.PathHelper.ProgramsFolder;
                // The executable is looked up in the programs folder; if the file is absent,
                // nothing is started and nothing is logged.
                string processToRun = FileIO.Combine(thisApplicationPath, "Sage.100.Contractor.PEP.exe");

                if (System.IO.File.Exists(processToRun))
                {
                    using (Process pepProc = new Process())
                    {
                        pepProc.StartInfo.FileName = processToRun;
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();

                        // Company uploads pass connection details as space-separated KEY=value
                        // pairs, with spaces in the user and database names replaced by <_> so
                        // each value stays one token. Otherwise the leading slots are filled with
                        // empty slash placeholders.
                        if (runCompanyUpload)
                        {
                            string cnString = "SERVER=" + DatabaseConnection.Server.DataSource + 
                                              " AUTHENTICATION=" + ((int)DatabaseConnection.Server.AuthenticationMode).ToString() +
                                              " LOGIN=" + GlobalConstants.CurUsr.Replace(" ", "<_>") +
                                              " PASSWORD=" + DatabaseConnection.Server.Password +
                                              " DATABASE=" + DatabaseConnection.singleton.Database.Name.Replace(" ", "<_>");
                            sb.Append(cnString);
                        }
                        else
                        {
                            sb.Append("/");
                            sb.Append("  /");    // hostname
                            sb.Append("  /");    // GlobalConstants for database master database name MB2007db999
                            sb.Append("  /");     //  Connectivity Method 
                            sb.Append("  /");     //  QRYCONNECT
                        }
                        // The remaining slots are positional and slash-prefixed: user name, an
                        // empty password slot, language code en and the product edition. They are
                        // followed by /Version and/or /CompanyData, which choose the uploads; for
                        // example a version-only run ends with "  /en  /<edition> /Version".
                        sb.Append("  /" + GlobalConstants.CurUsr.Replace(" ", "<_>"));
                        sb.Append("  /");     // password
                        sb.Append("  /en");     // language
                        sb.Append("  /" + ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition().ToString());
                        if (runVersionUpload) sb.Append(" /Version");
                        if (runCompanyUpload) sb.Append(" /CompanyData");

                        //--- Start the process
                        pepProc.StartInfo.Arguments = sb.ToString();

                        try
                        {
                            // Start returns without waiting for the process to exit, and disposing
                            // the Process object does not end it; a launch failure is only logged.
                            pepProc.Start();
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "","");
                        }
                    }
                }
            }

        }
       
        public static void UpdatePEPOptIn(bool optInValue)
        {
            ZalriRix.BusinessObjects.Common.PEPSettings pepSettings = VELNENIX.FileUtilities.PEPSettingsIO.GetPEPSettings();
            // Reads, modifies and saves the whole settings object, so the other fields such as the
            // last reported version are written back as they were read.
            pepSettings.IsParticipant = optInValue;
            VELNENIX.FileUtilities.PEPSettingsIO.SavePEPSettings(pepSettings); pepSettings = null;
        }

        public static bool GetPEPOptIn()
        {
            ZalriRix.BusinessObjects.Common.PEPSettings pepSettings = VELNENIX.FileUtilities.PEPSettingsIO.GetPEPSettings();
            return pepSettings.IsParticipant;
        }

    }
}
