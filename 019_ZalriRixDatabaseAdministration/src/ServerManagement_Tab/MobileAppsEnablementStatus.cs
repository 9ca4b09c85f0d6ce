using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZalriRix.PathUtilities;

/// <summary>
/// This class contains status values to keep track of the enablement of the additional Azure app
/// for Mobile Apps.
/// </summary>
namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
    /// <summary>
    /// Public fields and the parameterless constructor are required by XmlSerializer; a field
    /// missing from the file deserializes as false.
    /// </summary>
    public class MobileAppsEnablementStatus
    {
        /// <summary>
        /// This bool is set to true after a request has been made for the additional Mobile2 Azure account to
        /// be added to the license agreement and the inital enablement request has been successful.
        /// </summary>
        public Boolean HasRequestedAzureAccount;

        /// <summary>
        /// This bool is set to true when the proxy and webserver configuration has been set to allow for
        /// Mobile Apps enablement, stage 2.
        /// </summary>
        public Boolean HasInstalledProxy;

        /// <summary>
        /// Default constructor, no args.
        /// </summary>
        public MobileAppsEnablementStatus()
        {
        }

        /// <summary>
        /// Serialize to a String containing Xml.
        /// </summary>
        /// <param name="value">The object to serialize.</param>
        private static string Serialize(MobileAppsEnablementStatus value)
        {
            XmlSerializer xs = new XmlSerializer(typeof(MobileAppsEnablementStatus));

            using (StringWriter output = new StringWriter())
            {
                using (XmlWriter xw = XmlWriter.Create(output))
                {
                    xs.Serialize(xw, value);
                    // Read the text before the writer is disposed; XmlWriter may still buffer
                    // output, so whatever it has flushed to the StringWriter is what gets
                    // returned.
                    string result = output.ToString();
                    // Strips the xsi/xsd namespace declarations XmlSerializer adds to the root, so
                    // the file holds a bare root element; this match depends on that exact
                    // attribute order and quoting.
                    result = result.Replace("<MobileAppsEnablementStatus xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<MobileAppsEnablementStatus>");
                    // Puts every element on its own line indented four spaces; a value that itself
                    // contained "><" would be split too.
                    result = result.Replace("><", ">\r\n    <");
                    // Undoes the indent that the step above gave the root opening tag, which
                    // follows the XML declaration.
                    result = result.Replace("\r\n    <MobileAppsEnablementStatus>", "\r\n<MobileAppsEnablementStatus>");
                    result = result.Replace("\r\n    </MobileAppsEnablementStatus>", "\r\n</MobileAppsEnablementStatus>");
                    return result;
                }
            }
        }

        /// <summary>
        /// Deserialize a string into a MobileAppsEnablementStatus object.
        /// </summary>
        /// <param name="s">The string.</param>
        private static MobileAppsEnablementStatus Deserialize(string s)
        {
            XmlSerializer xs = new XmlSerializer(typeof(MobileAppsEnablementStatus));
            using (StringReader sr = new StringReader(s))
            {
                return (MobileAppsEnablementStatus)xs.Deserialize(sr);
            }
        }

        /// <summary>
        /// Get the current status from the settings xml file.
        /// </summary>
        public static MobileAppsEnablementStatus GetMobileAppsEnablementStatus()
        {
            string fileName = Path.Combine(PathHelper.SettingsDirectoryOnServer, "MobileAppsEnablementStatus.xml");
            string text;
            
            if (File.Exists(fileName))
            {
                text = File.ReadAllText(fileName);
                // A malformed or truncated file makes Deserialize throw InvalidOperationException;
                // nothing here catches it.
                return Deserialize(text);
            }
            else
            {
                // First call on a server writes a file with both flags false, so later reads find
                // it.
                MobileAppsEnablementStatus status = new MobileAppsEnablementStatus();
                MobileAppsEnablementStatus.SaveMobileAppsEnablementStatus(status);
                return status;
            }
        }

        /// <summary>
        /// Save the current status to the settings xml file.
        /// </summary>
        public static void SaveMobileAppsEnablementStatus(MobileAppsEnablementStatus settings)
        {
            string fileName = Path.Combine(PathHelper.SettingsDirectoryOnServer, "MobileAppsEnablementStatus.xml");
            string text;

            text = MobileAppsEnablementStatus.Serialize(settings);
            // Overwrites the whole file each time, replacing any earlier state.
            File.WriteAllText(fileName, text);
        }
    }
}
