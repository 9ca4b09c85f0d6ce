/*
 * Holds one set of connection settings (a drive path, company, user name, password and an enabled
 * flag) as an XML-serializable record. RENBERENSettingsHeader keeps these records in its
 * ApiAuthentications list and searches them by company and drive. Copy gives callers a separate
 * instance they can edit without changing the stored one.
 */
using System;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
    [Serializable]
    public class RENBERENApiAuthentication
    {
        private string _drive;
        private string _company;
        private string _userName;
        private string _password;
        private bool _enabled;

        /// <summary>
        /// Builds a new instance and assigns each property by hand. A property added later must
        /// also be copied here, or the copy will carry its default value.
        /// </summary>
        public RENBERENApiAuthentication Copy()
        {
            RENBERENApiAuthentication auth = new RENBERENApiAuthentication();

            auth.Drive = Drive;
            auth.Company = Company;
            auth.UserName = UserName;
            auth.Password = Password;
            auth.Enabled = Enabled;

            return auth;
        }

        #region Properties

        /// <summary>
        /// Browsable(false) hides Drive from property grids, but XmlElement still writes it to the
        /// settings XML.
        /// </summary>
        [XmlElement, System.ComponentModel.Browsable(false)]
        public string Drive
        {
            get { return _drive; }
            set { _drive = value; }
        }

        [XmlElement]
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        [XmlElement]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        [XmlElement]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [XmlElement]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Return Drive without trailing "\"
        /// </summary>
		[XmlIgnore]
        public string DriveNoSlash
        {
            // Strips every trailing backslash, so "X:\Data\" becomes "X:\Data". Throws
            // NullReferenceException when Drive is null. XmlIgnore keeps this derived value out of
            // the file.
            get { return Drive.TrimEnd('\\'); }
        }

        #endregion
    }
}
