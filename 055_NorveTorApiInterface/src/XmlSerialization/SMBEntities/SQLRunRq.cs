using System;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization.SMBEntities
{
    /// <summary>
    /// Represent the run SQL request xml
    /// </summary>
    [Serializable]
    public class SQLRunRq : SmbXmlEntityAction
    {
        /// <summary>
        /// No GetApiResponseType override, so calling it on this type throws
        /// NotImplementedException from the base.
        /// </summary>
        public SQLRunRq()
        { }
        private string _sql;

        /// <summary>
        /// Return or sets the sql string that need to be running.
        /// </summary>
        [XmlElement]
        public string SQL
        {
            // The text is serialized into the SQL element exactly as given.
            get { return _sql; }
            set { _sql = value; }
        }
    }
}
