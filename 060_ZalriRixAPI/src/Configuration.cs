/*
 * Holds two transaction-processing settings, which stay disabled with a zero buffer until
 * ReadTransactionProcessingAttributes loads an XML file and matches each setting element by its
 * name attribute. The two read-only properties then return what was read. Calling the reader again
 * can overwrite the buffer, but the enabled flag only ever moves from false to true.
 */
using System;
using System.Xml;

namespace ZalriRix.API
{
    public class Configuration
    {
        private int _MaxBuffer;
        private bool _TransactionProcessingEnabled;

        public Configuration()
        {
            _TransactionProcessingEnabled = false;
            _MaxBuffer = 0;
        }

        public void ReadTransactionProcessingAttributes(string file)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities that the
            // file refers to.
            doc.XmlResolver = null;

            doc.Load(file);

            // Matches setting elements at any depth in document order, so a later duplicate name
            // overwrites the buffer value.
            XmlNodeList elemList = doc.GetElementsByTagName("setting");
            XmlElement theElement;
            string sName, sValue;
            int iTempVal;

            foreach (XmlNode node in elemList)
            {
                theElement = (XmlElement)node;
                if (theElement.HasAttributes)
                {
                    //  Shortcut the name value
                    sName = theElement.Attributes["name"].InnerText;

                    switch (sName)
                    {

                        case "TransactionProcessingEnabled":
                            sValue = theElement.InnerText;
                            // Only text equal to "true" in any letter case enables processing, and
                            // any other text leaves the flag as it was.
                            if ((sValue != null) && (sValue.ToUpper() == "TRUE"))
                            {
                                _TransactionProcessingEnabled = true;
                            }
                            break;

                        case "TransactionProcessingMaxBuffer":
                            sValue = theElement.InnerText;
                            if ((sValue != null))
                            {
                                //  Now, populate the value safely
                                iTempVal = 0;
                                if (int.TryParse(sValue, out iTempVal) == true)
                                {
                                    _MaxBuffer = iTempVal;
                                }
                                else
                                {
                                    // A value such as "abc" or "99999999999" fails to parse and
                                    // resets the buffer to 0.
                                    _MaxBuffer = 0;
                                }
                            }
                            break;
                    }
                }
            }
        }

        public int TransactionProcessingMaxBuffer
        {
            get
            {
                return _MaxBuffer;
            }
        }

        public bool TransactionProcessingEnabled
        {
            get { return _TransactionProcessingEnabled; }
        }
    }
}
