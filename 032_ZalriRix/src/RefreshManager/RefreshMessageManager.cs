/*
 * Converts RefreshMessage objects to and from XML text, and separately parses a
 * semicolon-separated string of name=value pairs. CreateWorkOrderActionString stamps the local
 * machine name onto the message before serializing it, and TryGetRefreshMessage reverses that on
 * the receiving side. The parse method stands apart from the XML path and reads fields by
 * position, not by the names before each '='.
 */
using System;
using ZalriRix.Refresh.RefreshManager;
using System.Xml.Serialization;
using System.IO;

namespace ZalriRix.RefreshManager
{
    public class RefreshMessageManager
    {
        public RefreshMessageManager() { }
        /// <summary>
        /// This function parses a formatted resfresh message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="database"></param>
        /// <param name="hostName"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static bool TryParseFormattedMessage(string message, out string database, out string hostName, out string action)
        {
            //initialize out parameters
            database = string.Empty;
            hostName = string.Empty;
            action = string.Empty;

            try
            {
                // Empty entries are dropped, so "a=1;;b=2;c=3" still yields three parts, and a
                // trailing ';' does no harm.
                string[] variableArray = message.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                //array should be 3 field variables
                if (variableArray.Length == 3)
                {
                    // Each field takes the text after the first '='. For example,
                    // "db=Main;host=PC1;action=Add" gives Main, PC1 and Add. A part with no value,
                    // such as "db=", splits to one element, so [1] throws. The catch logs it and
                    // returns false, but fields parsed before it keep their values. A value that
                    // holds '=' is cut short: "a=b=c" gives "b".
                    database = variableArray[0].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    hostName = variableArray[1].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    action = variableArray[2].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    return true;
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            }
            return false;
        }
        /// <summary>
        /// This function serializes a refersh event.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>Returns string version of the event.</returns>
        public static string CreateWorkOrderActionString(RefreshMessage message)
        {
            string serializedMessage = string.Empty;
            // This writes to the caller's object, so the passed message keeps the local machine
            // name afterwards. A null message throws here, and nothing catches it.
            message.MachineName = System.Environment.MachineName;
            XmlSerializer serializer = new XmlSerializer(typeof(RefreshMessage));

            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, message);

                serializedMessage = writer.ToString();
            }
            return serializedMessage;
        }

        /// <summary>
        /// This function deserializes a string into a RefreshMessage object.
        /// </summary>
        /// <param name="serializedString"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool TryGetRefreshMessage(string serializedString, out RefreshMessage message)
        {
            bool result = true;
            message = null;
            try
            {
                // Null or empty input returns false with a null message without creating a
                // serializer. Malformed XML is logged and also returns false.
                if (!string.IsNullOrEmpty(serializedString))
                {
                    Type type = typeof(RefreshMessage);
                    XmlSerializer serializer = new XmlSerializer(type);

                    using (StringReader reader = new StringReader(serializedString))
                    {
                        message = (RefreshMessage)serializer.Deserialize(reader);
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                result = false;
            }

            return result;
        }
    }
}
