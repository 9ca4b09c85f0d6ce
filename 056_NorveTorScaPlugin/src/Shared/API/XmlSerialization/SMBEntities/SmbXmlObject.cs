namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities
{
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [Serializable()]
    public class SmbXmlObject
    {
        /// <remarks/>
        [XmlElement()]
        public decimal ObjectID { get; set; }

        /// <remarks/>
        [XmlElement()]
        public string WorkDate { get; set; }
    }
}
