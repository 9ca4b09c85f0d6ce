/*
 * Gathers identity, version and application data for this program, serializes it into one XML
 * document and uploads it through the PEP web service. CollectPEPData must run before GetPEPXml or
 * UploadPEPData; until it does, m_identity is null and no XML is produced. Upload answers are
 * written back to registry values that the Get and Compare methods read. As a result, a stop, a
 * global shutdown or a successful version upload changes the checks made on later runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using Sage.PEP.Client;
using Sage.PEP.Client.Data;

namespace ZalriRix.PEP.Internal
{
    /// <summary>
    /// Collects the product's PEP data (identity, version, application data) and uploads it to the
    /// PEP web service. Opt-out, disable and stop flags and the last reported version are kept
    /// under HKLM\Strings.PEPSubKey.
    /// </summary>
    internal class PEPEngine
    {
        /// <summary>
        /// Created once per engine. SetApplicationId writes its ApplicationID, and both
        /// GetPEPStopped and the stop response read it.
        /// </summary>
        private readonly PEPData m_pepData = new PEPData();
        /// <summary>
        /// Stays null until CollectPEPData runs, which is how GetPEPXml tells that nothing was
        /// collected.
        /// </summary>
        private SageIdentity m_identity;
        private VersionInformation m_version;

        public string DataPath { get; set; }
        public string UserName { get; set; }
        public string ProductKey { get; set; }
        public string Language { get; set; }
        public string ProductEdition { get; set; }

        /// <summary>
        /// Every text property starts non-null, so collection and serialization never meet a null;
        /// Language defaults to "en".
        /// </summary>
        public PEPEngine()
        {
            DataPath = string.Empty;
            UserName = string.Empty;
            ProductKey = string.Empty;
            Language = "en";
            ProductEdition = string.Empty;
        }

        public string GetApplicationId()
        {
            // Reads the registry value rather than m_pepData, so it does not reflect a value given
            // to SetApplicationId.
            return ReadValue(Strings.PEPApplicationId);
        }

        public void SetApplicationId(string applicationId)
        {
            // A null ID becomes empty, and with an empty ID GetPEPStopped always returns false.
            m_pepData.ApplicationID = applicationId ?? string.Empty;
        }

        public bool GetCustomerOptOut()
        {
            // Only N, in any case, counts as opting out; a missing key or value reads as empty and
            // counts as not opted out.
            return ReadValue(Strings.PEPOptIn).Equals("N", StringComparison.OrdinalIgnoreCase);
        }

        public bool GetPEPRegistryDisable()
        {
            return ReadValue(Strings.PEPDisable) == "1";
        }

        public bool GetPEPGloballyDisabled()
        {
            return ReadValue(Strings.PEPGloballyDisabled) == "1";
        }

        /// <summary>
        /// The stop flag names the application it was given for, so it stops only that one.
        /// </summary>
        public bool GetPEPStopped()
        {
            string stopped = ReadValue(Strings.PEPStopped);
            // The Length check keeps an empty stop value from matching an empty ApplicationID.
            return stopped.Length > 0 && stopped == m_pepData.ApplicationID;
        }

        /// <summary>
        /// The major.minor version of this program, the form in which it is reported.
        /// </summary>
        public string ReportVELNENIXVersion()
        {
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return info.FileMajorPart + "." + info.FileMinorPart;
        }

        /// <summary>
        /// True when this version has already been reported.
        /// </summary>
        public bool CompareVELNENIXVersions()
        {
            // A missing value reads as empty, which never equals a "major.minor" text, so a first
            // run always counts as not yet reported.
            return ReadValue(Strings.PEPLastReportedVersion) == ReportVELNENIXVersion();
        }

        public bool CollectPEPData(bool versionUpload, bool companyDataUpload)
        {
            // With neither upload requested, nothing is collected and the earlier collected state
            // is left as it was.
            if (!versionUpload && !companyDataUpload)
            {
                return false;
            }

            Version version = new Version(ReportVELNENIXVersion());
            m_identity = new SageIdentity(-1, string.Empty, UserName, ProductKey);
            m_version = new VersionInformation(ProductEdition, version.Major, version.Minor, 0, 0, Language, string.Empty, string.Empty);
            m_pepData.Reset();
            m_pepData.Tag1 = ProductEdition;
            if (versionUpload)
            {
                // Each flag adds its own field, so with both flags set the data carries a Version
                // field and a DataPath field.
                m_pepData.AddApplicationDataField("Version", ReportVELNENIXVersion());
            }
            if (companyDataUpload)
            {
                m_pepData.AddApplicationDataField("DataPath", DataPath);
            }
            return true;
        }

        public string GetPEPXml()
        {
            if (m_identity == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // The three fragments share one PEP root. Their own XML declarations are stripped
            // because a declaration may appear only at the very start of a document.
            sb.Append("<PEP>");
            sb.Append(StripDeclaration(m_identity.XmlSerialize()));
            sb.Append(StripDeclaration(m_version.XmlSerialize()));
            using (StringWriter sw = new StringWriter())
            {
                new XmlSerializer(typeof(PEPData)).Serialize(sw, m_pepData);
                sb.Append(StripDeclaration(sw.ToString()));
            }
            sb.Append("</PEP>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the service's answer as its name ("UPLOAD_OK" on success) or the error text.
        /// </summary>
        public string UploadPEPData(bool versionUpload, bool companyDataUpload)
        {
            string xml = GetPEPXml();
            if (xml.Length == 0)
            {
                // Returned as text, like the service answers, so the caller receives a message
                // rather than an exception.
                return "No PEP data has been collected.";
            }

            Sage.PEP.Client.PEPWebService.UploadResponse response;
            try
            {
                // The service object is disposed right after the call, and any exception, network
                // errors included, is returned as its message instead of being thrown.
                using (Sage.PEP.Client.PEPWebService.PEPWebService service = new Sage.PEP.Client.PEPWebService.PEPWebService())
                {
                    response = service.UploadData(xml);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            // Only these three answers change the registry; any other answer is returned without
            // side effects.
            switch (response)
            {
                case Sage.PEP.Client.PEPWebService.UploadResponse.UPLOAD_OK:
                    if (versionUpload)
                    {
                        // The version is recorded only after a successful upload that included it,
                        // so CompareVELNENIXVersions stays false until then.
                        WriteValue(Strings.PEPLastReportedVersion, ReportVELNENIXVersion());
                    }
                    break;
                case Sage.PEP.Client.PEPWebService.UploadResponse.UPLOAD_STOP_APP:
                    // GetPEPStopped compares this stored value with ApplicationID on later runs.
                    WriteValue(Strings.PEPStopped, m_pepData.ApplicationID);
                    break;
                case Sage.PEP.Client.PEPWebService.UploadResponse.UPLOAD_GLOBAL_SHUTDOWN:
                    WriteValue(Strings.PEPGloballyDisabled, "1");
                    break;
            }
            return response.ToString();
        }

        private static string StripDeclaration(string xml)
        {
            // The byte order mark is removed first; otherwise the "<?xml" test below would miss a
            // declaration that follows it.
            if (xml.StartsWith("\uFEFF"))
            {
                xml = xml.Substring(1);
            }
            if (xml.StartsWith("<?xml"))
            {
                // Example: "<?xml version="1.0"?><a/>" becomes "<a/>"; the cut runs through the
                // first "?>".
                xml = xml.Substring(xml.IndexOf("?>") + 2);
            }
            return xml.Trim();
        }

        private static string ReadValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Strings.PEPSubKey))
            {
                // A missing key or value gives empty text, and Convert.ToString turns a stored
                // number into text.
                return key == null ? string.Empty : Convert.ToString(key.GetValue(name, string.Empty));
            }
        }

        private static void WriteValue(string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Strings.PEPSubKey))
            {
                key.SetValue(name, value);
            }
        }
    }
}
