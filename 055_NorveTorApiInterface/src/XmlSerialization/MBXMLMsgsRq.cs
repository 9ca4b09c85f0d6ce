/*
 * Holds a batch of entity actions plus the messageSetID and onError attributes for XML
 * serialization. Each action is written as an action element, and because SmbXmlEntityAction lists
 * its subtypes with XmlInclude, the serializer tags each one with its concrete type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;

namespace NorveTor.ApiInterface.XmlSerialization
{
    [Serializable]
    public class MBXMLMsgsRq
    {
        public MBXMLMsgsRq()
        {
        }

        private List<SmbXmlEntityAction> _actions = new List<SmbXmlEntityAction>();
        private string _messageSetID;
        private string _onError;

        [XmlElement("action")]

        public SmbXmlEntityAction[] action
        {
            // Returns a copy of the list, so changing the array does not change the stored
            // actions; to change them, assign a whole new array.
            get { return _actions.ToArray(); }
            set { _actions = new List<SmbXmlEntityAction>(value); }
        }
                

        /// <summary>
        /// Identifies the message set.
        /// </summary>
        [XmlAttribute("messageSetID")]
        public string messageSetID
        {
            get { return this._messageSetID; }
            set { this._messageSetID = value; }
        }

        /// <summary>
        /// beginning attribute of message element specifying how to handle errors.
        /// </summary>
        [XmlAttribute("onError")]
        public string onError
        {
            get { return this._onError; }
            set { this._onError = value; }
        }
    }
}
