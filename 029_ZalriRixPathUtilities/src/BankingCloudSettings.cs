/*
 * Persists three banking cloud settings as an XML file in
 * PathHelper.BankingCloudSettingsDirectoryOnServer. GetBankingCloudSettings loads that file
 * through XmlSerializer, or writes a default file on first use, and SaveBankingCloudSettings
 * overwrites it from an object. The two partial savers instead edit named elements of the existing
 * file through XmlDocument, so they need a file already written by one of the first two methods.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZalriRix.PathUtilities
{
    public class BankingCloudSettings
    {
        public string OrganizationId = string.Empty;
        public string AdminEmail = string.Empty;
        public string AccessKey = string.Empty;

        // Functions
        public BankingCloudSettings()
        {
        }

        /// <summary>
        /// XmlSerializer writes everything on one line, then string replacements strip the default
        /// xsi/xsd namespace declarations and break the text between adjacent tags. For example, a
        /// serialized OrganizationId element ends up on its own line, indented four spaces, while
        /// the root opening and closing tags are moved back to the left margin.
        /// </summary>
        private static string Serialize(BankingCloudSettings value)
        {
            XmlSerializer xSerializer = new XmlSerializer(typeof(BankingCloudSettings));
            using (StringWriter swriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(swriter))
                {
                    xSerializer.Serialize(writer, value);
                    string s = swriter.ToString();
                    // Remove unneeded xmlns references
                    s = s.Replace("<BankingCloudSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<BankingCloudSettings>");
                    // Insert line breaks and indent the opening element of each child element.
                    s = s.Replace("><", ">\r\n    <");
                    // Dedent the root opening
                    s = s.Replace("\r\n    <BankingCloudSettings>", "\r\n<BankingCloudSettings>");
                    // Dedent the end element
                    s = s.Replace("\r\n    </BankingCloudSettings>", "\r\n</BankingCloudSettings>");
                    return s;
                }
            }
        }

        /// <summary>
        /// Elements absent from the text keep the empty-string initializers, because XmlSerializer
        /// builds the object with the parameterless constructor before filling it.
        /// </summary>
        private static BankingCloudSettings Deserialize(string s)
        {
            XmlSerializer xSerializer = new XmlSerializer(typeof(BankingCloudSettings));
            using (StringReader sr = new StringReader(s))
            {
                return (BankingCloudSettings)xSerializer.Deserialize(sr);
            }
        }

        /// <summary>
        /// When the file is missing, a new object with all three fields empty is saved and
        /// returned, so later calls and the partial savers find the file.
        /// </summary>
        public static BankingCloudSettings GetBankingCloudSettings()
        {
            string fullname = Path.Combine(PathHelper.BankingCloudSettingsDirectoryOnServer, "BankingCloudSettings.xml");
            if (File.Exists(fullname))
            {
                string s = File.ReadAllText(fullname);
                return Deserialize(s);
            }
            BankingCloudSettings settings = new BankingCloudSettings();
            SaveBankingCloudSettings(settings);
            return settings;
        }

        public static void SaveBankingCloudSettings(BankingCloudSettings settings)
        {
            string fullname = Path.Combine(PathHelper.BankingCloudSettingsDirectoryOnServer, "BankingCloudSettings.xml");
            string xml = BankingCloudSettings.Serialize(settings);
            File.WriteAllText(fullname, xml);
        }

        /// <summary>
        /// Rewrites only the AccessKey element and leaves the other stored values as they are; the
        /// root must have a direct AccessKey child, which a file written by
        /// SaveBankingCloudSettings has.
        /// </summary>
        public static void SaveBankingCloudAccessKey(string accessKey)
        {
            string filename = Path.Combine(PathHelper.BankingCloudSettingsDirectoryOnServer, "BankingCloudSettings.xml");
            string content = File.ReadAllText(filename);
            XmlDocument document = new XmlDocument();
            document.LoadXml(content);
            XmlElement element = document.DocumentElement;
            element.SelectSingleNode("AccessKey").InnerText = accessKey;
            document.Save(filename);
        }

        /// <summary>
        /// Same in-place edit as SaveBankingCloudAccessKey, applied to OrganizationId and
        /// AdminEmail, so a stored access key is kept.
        /// </summary>
        public static void SaveBankingCloudSettingsWithoutKey(string organizationId, string adminEmail)
        {
            string filename = Path.Combine(PathHelper.BankingCloudSettingsDirectoryOnServer, "BankingCloudSettings.xml");
            string content = File.ReadAllText(filename);
            XmlDocument document = new XmlDocument();
            document.LoadXml(content);
            XmlElement element = document.DocumentElement;
            element.SelectSingleNode("OrganizationId").InnerText = organizationId;
            element.SelectSingleNode("AdminEmail").InnerText = adminEmail;
            document.Save(filename);
        }
    }
}
