using System;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization.SMBEntities
{
    /// <summary>
    /// Represents XML Object that refers to other object and identifies that other object.
    /// </summary>
    [Serializable]
    public class SmbXmlObject
    {
        /// <summary>
        /// The ID of the object.
        /// </summary>
        [XmlElement]
        public int ObjectID
        {
            get { return _objectID; }
            set { _objectID = value; }
        }

        // Member Variables
        private int _objectID;        
    }
}
