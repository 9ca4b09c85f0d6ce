/*
 * Holds six boolean flags, all false by default, and converts them to and from indented XML with
 * XmlSerializer. Serialize post-processes the serializer's single-line output by text replacement,
 * and Deserialize reads it back with DTD processing prohibited and no resolver.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace NorveTor.SQL
{
    // Ref: 91907
    public class ConfigurationSettings
    {
        /// <summary>
        /// These are public fields, so XmlSerializer writes each one, and any element missing from
        /// the input keeps the false set here.
        /// </summary>
        public bool RAMFixRejected = false;
        public bool MixedModeFixRejected = false;
        public bool BrowserServiceFixRejected = false;
        public bool FirewallFixRejected = false;
        public bool PowerPlanFixRejected = false;
        public bool SystemUserAccountRejected = false;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances during
        /// Deserialize.
        /// </summary>
        public ConfigurationSettings()
        { }

        /// <summary>
        /// Copies all six flags; a null argument throws as soon as its first field is read.
        /// </summary>
        public ConfigurationSettings(ConfigurationSettings other)
        {
            this.RAMFixRejected = other.RAMFixRejected;
            this.MixedModeFixRejected = other.MixedModeFixRejected;
            this.BrowserServiceFixRejected = other.BrowserServiceFixRejected;
            this.FirewallFixRejected = other.FirewallFixRejected;
            this.PowerPlanFixRejected = other.PowerPlanFixRejected;
            this.SystemUserAccountRejected = other.SystemUserAccountRejected;
        }

        public static string Serialize(ConfigurationSettings value)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationSettings));
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    xmlSerializer.Serialize(writer, value);
                    var result = sw.ToString();
                    // Drops the xsi and xsd namespace declarations, but only when the root tag
                    // text matches this exact attribute order.
                    result = result.Replace(@"<ConfigurationSettings xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">", "<ConfigurationSettings>");
                    // Every '><' gets a newline and four spaces, so each element starts its own
                    // line; the next two replacements move the root's open and close tags back to
                    // column zero.
                    result = result.Replace("><", ">" + System.Environment.NewLine + "    <"); // Needed so if the user is going to manually edit they can read this 
                    result = result.Replace(System.Environment.NewLine + "    <ConfigurationSettings>", System.Environment.NewLine + "<ConfigurationSettings>");
                    result = result.Replace(System.Environment.NewLine + "    </ConfigurationSettings>", System.Environment.NewLine + "</ConfigurationSettings>");
                    return result;
                }
            }
        }

        public static ConfigurationSettings Deserialize(string s)
        {
            XmlSerializer xmlDeserializer = new XmlSerializer(typeof(ConfigurationSettings));
            // Prohibit makes a document carrying a DTD fail with an XmlException, and the null
            // resolver stops any external resource from being fetched.
            using (StringReader sr = new StringReader(s))
            using (XmlReader reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (ConfigurationSettings)xmlDeserializer.Deserialize(reader);
            }
        }
    }
}
