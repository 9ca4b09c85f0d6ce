/*
 * Top of the saved settings tree. It holds a list of per-user RENBERENSettingsDetail records and a
 * list of RENBERENApiAuthentication entries, both exposed as array properties for XmlSerializer.
 * Lookups match company, drive and user name ignoring case, and the first match wins, so a
 * duplicate later in a list is never consulted. GetSettingsDetailForUserName creates a missing
 * detail on demand, so callers always get a record that is already part of the tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
    [Serializable]
    public class RENBERENSettingsHeader
    {
        private List<RENBERENSettingsDetail> _settingsDetails = new List<RENBERENSettingsDetail>();
        private List<RENBERENApiAuthentication> _apiAuthentications = new List<RENBERENApiAuthentication>();

        /// <summary>
        /// The getter and setter copy between array and list. Edits to the lists must therefore go
        /// through AddAuthentication, RemoveAuthentication or GetSettingsDetailForUserName. Passing
        /// a null array to either setter throws ArgumentNullException.
        /// </summary>
        [XmlArray]
        public RENBERENSettingsDetail[] SettingsDetails
        {
            get { return _settingsDetails.ToArray(); }
            set { _settingsDetails = new List<RENBERENSettingsDetail>(value); }
        }

        [XmlArray]
        public RENBERENApiAuthentication[] ApiAuthentications
        {
            get { return _apiAuthentications.ToArray(); }
            set { _apiAuthentications = new List<RENBERENApiAuthentication>(value); }
        }

        public void AddAuthentication(RENBERENApiAuthentication authentication)
        {
            _apiAuthentications.Add(authentication);
        }

        /// <summary>
        /// List.Remove compares with Equals, which this class does not override, so removal is by
        /// reference. A Copy of an entry will not remove the original.
        /// </summary>
        public void RemoveAuthentication(RENBERENApiAuthentication authentication)
        {
            _apiAuthentications.Remove(authentication);
        }

        /// <summary>
        /// Returns the Enabled flag of the first entry matching both company and drive. An unknown
        /// pair returns false, the same as a disabled entry.
        /// </summary>
        public bool IsCompanyEnabled(string drive, string company)
        {
            foreach (RENBERENApiAuthentication auth in _apiAuthentications)
            {
                if ((string.Compare(auth.Company, company, StringComparison.OrdinalIgnoreCase) == 0) && (string.Compare(auth.Drive, drive, StringComparison.OrdinalIgnoreCase) == 0))
                    return auth.Enabled;
            }
            return false;
        }

        public bool AtLeastOneCompanyEnabled()
        {
            foreach (RENBERENApiAuthentication auth in _apiAuthentications)
            {
                if (auth.Enabled)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when exactly one entry is enabled. For example, flags false, true, false
        /// return true with the second entry's data, while true, true return false. When a second
        /// enabled entry ends the loop, the outputs still hold the first enabled entry's values.
        /// </summary>
        public bool TryGetCompanyInfoIfOnlyOneEnabled(out string drive, out string company, out string userName, out string password)
        {
            drive = String.Empty;
            company = String.Empty;
            userName = String.Empty;
            password = String.Empty;
            if (_apiAuthentications == null)
                return false;

            bool foundAtLeastOne = false;
            
            foreach (RENBERENApiAuthentication auth in _apiAuthentications)
            {
                if (auth.Enabled)
                {
                    if (foundAtLeastOne)
                        return false;   // uh-oh: more than one company was enabled

					drive = auth.Drive; 
                    company = auth.Company;
                    userName = auth.UserName;
                    password = auth.Password;
                    foundAtLeastOne = true;
                }
            }
            return foundAtLeastOne;
        }

        /// <summary>
        /// Returns true with the credentials of the first entry matching company and drive, even
        /// when that entry is disabled. With no match, both outputs are empty strings.
        /// </summary>
        public bool TryGetUserNameAndPassword(string drive, string company, out string userName, out string password)
        {
            userName = String.Empty;
            password = String.Empty;
            foreach (RENBERENApiAuthentication auth in _apiAuthentications)
            {
                if ((string.Compare(auth.Company, company, StringComparison.OrdinalIgnoreCase) == 0) && (string.Compare(auth.Drive, drive, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    userName = auth.UserName;
                    password = auth.Password;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loops over the snapshot array from SettingsDetails and then appends to the underlying
        /// list, so the add cannot disturb the iteration.
        /// </summary>
        public RENBERENSettingsDetail GetSettingsDetailForUserName(string userName)
        {
            // look for an existing settings detail for this username
            foreach (RENBERENSettingsDetail sd in this.SettingsDetails)
            {
				if (String.Compare(sd.UserName, userName, StringComparison.OrdinalIgnoreCase) == 0)
					return sd;
            }

            // there isn't one, create it now
			RENBERENSettingsDetail settings = new RENBERENSettingsDetail();
			// The new detail is added before it is returned. A second call with the same name, in
			// any letter case, therefore finds it instead of creating another.
			settings.UserName = userName;
			_settingsDetails.Add(settings);
			return settings;
		}
   }
}
