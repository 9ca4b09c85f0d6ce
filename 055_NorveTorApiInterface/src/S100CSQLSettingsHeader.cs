/*
 * Root of the saved settings tree, with a list of per-user S100CSQLSettingsDetail records and a
 * list of S100CSQLApiAuthentication entries, both exposed as arrays for XmlSerializer. Company and
 * server name are matched ignoring case, and the first match in list order decides each answer.
 * GetSettingsDetailForUserName adds a missing detail before returning it, so the result always
 * belongs to this header.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
    [Serializable]
    public class S100CSQLSettingsHeader
    {
        private List<S100CSQLSettingsDetail> _settingsDetails = new List<S100CSQLSettingsDetail>();
        private List<S100CSQLApiAuthentication> _apiAuthentications = new List<S100CSQLApiAuthentication>();

        /// <summary>
        /// Array copies go in and out, so only the Add, Remove and lookup methods change the lists
        /// held here. A null array given to a setter throws ArgumentNullException.
        /// </summary>
        [XmlArray]
        public S100CSQLSettingsDetail[] SettingsDetails
        {
            get { return _settingsDetails.ToArray(); }
            set { _settingsDetails = new List<S100CSQLSettingsDetail>(value); }
        }

        [XmlArray]
        public S100CSQLApiAuthentication[] ApiAuthentications
        {
            get { return _apiAuthentications.ToArray(); }
            set { _apiAuthentications = new List<S100CSQLApiAuthentication>(value); }
        }

        public void AddAuthentication(S100CSQLApiAuthentication authentication)
        {
            _apiAuthentications.Add(authentication);
        }

        /// <summary>
        /// Removal uses default reference equality, so only the exact stored instance is removed,
        /// not a Copy of it.
        /// </summary>
        public void RemoveAuthentication(S100CSQLApiAuthentication authentication)
        {
            _apiAuthentications.Remove(authentication);
        }

        /// <summary>
        /// Gives the Enabled flag of the first entry with the same company and server name. No
        /// match returns false, indistinguishable from a disabled entry.
        /// </summary>
        public bool IsCompanyEnabled(string serverName, string company)
        {
            foreach (S100CSQLApiAuthentication auth in _apiAuthentications)
            {
                if ((string.Compare(auth.Company, company, StringComparison.OrdinalIgnoreCase) == 0) && (string.Compare(auth.ServerName, serverName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return auth.Enabled;
                }
            }
            return false;
        }

        public bool AtLeastOneCompanyEnabled()
        {
            foreach (S100CSQLApiAuthentication auth in _apiAuthentications)
            {
                if (auth.Enabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when exactly one entry is enabled, with that entry's server name and company.
        /// Two enabled entries return false, but the outputs then still hold the first enabled
        /// entry's values. With none enabled, they stay empty strings.
        /// </summary>
        public bool TryGetCompanyInfoIfOnlyOneEnabled(out string serverName, out string company)
        {
            serverName = String.Empty;
            company = String.Empty;
            if (_apiAuthentications == null)
            {
                return false;
            }

            bool foundAtLeastOne = false;

            foreach (S100CSQLApiAuthentication auth in _apiAuthentications)
            {
                if (auth.Enabled)
                {
                    if (foundAtLeastOne)
                    {
                        return false;   // uh-oh: more than one company was enabled
                    }

                    serverName = auth.ServerName;
                    company = auth.Company;
                    foundAtLeastOne = true;
                }
            }
            return foundAtLeastOne;
        }

        /// <summary>
        /// Iterates a snapshot array, so appending to the underlying list afterwards is allowed.
        /// </summary>
        public S100CSQLSettingsDetail GetSettingsDetailForUserName(string userName)
        {
            // look for an existing settings detail for this username
            foreach (S100CSQLSettingsDetail sd in this.SettingsDetails)
            {
                if (String.Compare(sd.UserName, userName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return sd;
                }
            }

            // there isn't one, create it now
            S100CSQLSettingsDetail settings = new S100CSQLSettingsDetail();
            // Adding before returning means a later call with the same name, in any letter case,
            // returns this same detail.
            settings.UserName = userName;
            _settingsDetails.Add(settings);
            return settings;
        }
    }
}
