/*
 * Does for RestrictedEmployeeRefreshMessage what RefreshMessageManager does for RefreshMessage. It
 * serializes to XML with the local machine name stamped in, deserializes and reports failure
 * through a bool, and parses a three-part name=value string by position.
 * RestrictedEmployeePublisher sends the serialized text through its publish manager.
 */
using System;
using ZalriRix.Refresh.RefreshManager;
using System.Xml.Serialization;
using System.IO;

namespace ZalriRix.RefreshManager
{
    public class RestrictedEmployeeRefreshMessageManager
    {
        public RestrictedEmployeeRefreshMessageManager() { }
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
                string[] variableArray = message.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                //array should be 3 field variables
                if (variableArray.Length == 3)
                {
                    // Splitting on "=" drops empty pieces, so "db==A" still gives "A". A part with
                    // no '=' at all, such as "dbA", has one piece, so [1] throws; the exception is
                    // logged and false is returned.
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
        public static string CreateRestrictedEmployeeActionString(RestrictedEmployeeRefreshMessage message)
        {
            string serializedMessage = string.Empty;
            // The caller's message is changed in place and keeps this machine's name after the
            // call returns.
            message.MachineName = System.Environment.MachineName;
            XmlSerializer serializer = new XmlSerializer(typeof(RestrictedEmployeeRefreshMessage));

            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, message);

                serializedMessage = writer.ToString();
            }
            return serializedMessage;
        }

        /// <summary>
        /// This function deserializes a string into a RestrictedEmployeeRefreshMessage object.
        /// </summary>
        /// <param name="serializedString"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool TryGetRestrictedEmployeeRefreshMessage(string serializedString, out RestrictedEmployeeRefreshMessage message)
        {
            // Starts as true so that only the empty-input branch and the catch need to clear it.
            // On a deserialization exception, message stays null.
            bool result = true;
            message = null;
            try
            {
                if (!string.IsNullOrEmpty(serializedString))
                {
                    Type type = typeof(RestrictedEmployeeRefreshMessage);
                    XmlSerializer serializer = new XmlSerializer(type);

                    using (StringReader reader = new StringReader(serializedString))
                    {
                        // XmlSerializer builds the object through the public parameterless
                        // constructor and then sets each element it finds. Elements absent from
                        // the XML leave their properties at default values, such as a null
                        // Employee.
                        message = (RestrictedEmployeeRefreshMessage)serializer.Deserialize(reader);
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
