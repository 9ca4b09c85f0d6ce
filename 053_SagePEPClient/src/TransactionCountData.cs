/*
 * Builds a list of name/value transaction counts and turns it into an XML string with
 * XmlSerializer. Pairs reuse PEPData's nested PEPNameValuePair type, and XmlSerialize logs and
 * returns the empty string when serialization fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Sage.PEP.Shared.Logging;
using PEPNameValuePair = Sage.PEP.Client.Data.PEPData.PEPNameValuePair;

namespace Sage.PEP.Client
{
    /// <summary>
    /// A class used to create XML transaction count data,
    /// complient with the PEP transaction count XML schema.
    /// </summary>
    public class TransactionCountData
    {
        private List<PEPNameValuePair> m_transCounts = new List<PEPNameValuePair>();

        public TransactionCountData() { }

        /// <summary>
        /// XmlElement without a wrapper puts each pair directly under the root as a repeated
        /// TransactionCount element holding Name and Value.
        /// </summary>
        [XmlElement("TransactionCount")]
        public List<PEPNameValuePair> TransactionCounts { get { return m_transCounts; } }

        /// <summary>
        /// Adds new transaction count to the list
        /// </summary>
        public void AddTransactionCount(string fieldName, string fieldValue)
        {
            // No character or length checks are made here, unlike PEPData's add methods, and
            // duplicate names are kept.
            PEPNameValuePair transCount = new PEPNameValuePair();
            transCount.Name = fieldName;
            transCount.Value = fieldValue;
            TransactionCounts.Add(transCount);
        }

        /// <summary>
        /// Serialides the TransactionCountData object
        /// </summary>
        public string XmlSerialize()
        {
            string xmlStr = String.Empty;
            try
            {
                // Output is UTF-8 bytes in this stream, rewound and read back as the returned
                // string.
                MemoryStream ms = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(TransactionCountData));
                using (XmlTextWriter xw = new XmlTextWriter(ms, Encoding.UTF8))
                {
                    xs.Serialize(xw, this);
                    ms.Seek(0, SeekOrigin.Begin);
                    using (TextReader tr = new StreamReader(ms))
                    {
                        xmlStr = tr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the message, the first inner exception as an error and a second inner level
                // at debug level, then falls through to return the empty string.
                PEPLogger.Instance.LogError("TransactionCountData", "XmlSerialize failed: " + e.Message);
                if (e.InnerException != null)
                {
                    PEPLogger.Instance.LogError("TransactionCountData", e.InnerException.Message.ToString());
                    if (e.InnerException.InnerException != null)
                    {
                        PEPLogger.Instance.LogDebug("TransactionCountData", e.InnerException.InnerException.Message.ToString());
                    }
                }
            }

            return xmlStr;
        }
    }
}
