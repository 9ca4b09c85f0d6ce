/*
 * Holds one server name and company pair with an enabled flag and a LegacyDrive value, serialized
 * to XML inside S100CSQLSettingsHeader. Unlike RENBERENApiAuthentication, it carries no user name
 * or password. Copy returns a separate instance with all four properties set.
 */
using System;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
    [Serializable]
    public class S100CSQLApiAuthentication
    {
        private string _serverName;
        private string _company;
        private bool _enabled;

        private string _legacyDrive;

        /// <summary>
        /// Each property is assigned by hand. A property added to the class must be added here too,
        /// or copies will lose its value.
        /// </summary>
        public S100CSQLApiAuthentication Copy()
        {
            S100CSQLApiAuthentication auth = new S100CSQLApiAuthentication();

            auth.ServerName = ServerName;
            auth.Company = Company;
            auth.Enabled = Enabled;
            auth.LegacyDrive = LegacyDrive;
            return auth;
        }


        #region Properties

        [XmlElement]
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        [XmlElement]
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        [XmlElement]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [XmlElement]
        public string LegacyDrive
        {
            get { return _legacyDrive; }
            set { _legacyDrive = value; }
        }

        #endregion
    }
}
