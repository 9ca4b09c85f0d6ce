/*
 * Converts refresh messages to and from text. CreateWorkOrderActionString stamps the sender's
 * machine name on a RefreshMessage and serializes it to XML. TryGetRefreshMessage reverses this
 * and reports failure through its return value instead of throwing. TryParseFormattedMessage reads
 * a separate key=value format.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZalriRix.RefreshManager
{
    public class RefreshMessageManager
    {


        public RefreshMessageManager()
        {
        }

        //Gold care:
        //Do not change these for any reason.
        public static bool TryParseFormattedMessage(string message, out string database, out string hostName, out string action)
        {
            database = string.Empty;
            hostName = string.Empty;
            action = string.Empty;

            try
            {
                // split to get the values from the message.
                string[] d = message.Split(new string[] { ";" },StringSplitOptions.RemoveEmptyEntries);
                // Expects exactly three ';'-separated tokens and keeps the second '='-separated
                // piece of each, so "db=Main;host=PC1;action=ADD" gives Main, PC1 and ADD. A token
                // without a value throws, so the method returns false, and output values set
                // before that token may already be filled.
                if (d.Length == 3)
                {
                    // we expecting three tokens in the message.
                    database = d[0].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    hostName = d[1].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    action = d[2].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        public static string CreateWorkOrderActionString(RefreshMessage message)
        {

            string serializedWorkOrderString = string.Empty;

            // This changes the caller's own message object, which keeps this machine's name
            // afterwards.
            message.MachineName = Environment.MachineName;
            XmlSerializer serializer = new XmlSerializer(typeof(RefreshMessage));

            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, message);
                // A StringWriter reports UTF-16, so the XML declaration in the result names that
                // encoding.
                serializedWorkOrderString = writer.ToString();
            }


            return serializedWorkOrderString;
            
        }


        public static bool TryGetRefreshMessage(string serializedString, out RefreshMessage message)
        {
            bool result = true;

            message = null;
            try
            {
                // Null or empty input returns false with message set to null; a deserialization
                // error also returns false.
                if (!string.IsNullOrEmpty(serializedString))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(RefreshMessage));
                    // DTDs are refused and no resolver is set, so the input cannot load external
                    // entities or definitions.
                    using (StringReader reader = new StringReader(serializedString))
                    using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        message = (RefreshMessage)serializer.Deserialize(xmlReader);
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;   
            }

            return result;
        }
    }
}
