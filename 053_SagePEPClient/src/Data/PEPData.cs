/*
 * Gathers everything one submission carries: an application ID, two length-limited tags, three
 * lists of name/value pairs, a machine identifier and a block of system environment fields. Tags,
 * the application ID and every pair added through the Add and Set methods pass through
 * CheckIllegalXmlCharacters, which only logs a warning, so flagged text is still stored. The
 * machine ID and environment fields are computed each time their properties are read, each guarded
 * by a Collect flag. The machine ID is cached in a static field shared by all instances.
 * Properties marked XmlIgnore steer collection and are left out of the serialized form.
 */
using System;
using System.Collections;
using System.Management;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Sage.PEP.Environment.Interface;
using Sage.PEP.Shared.Logging;

namespace Sage.PEP.Client.Data
{
    /// <summary>
    /// Holds the data that is submitted to the server.
    /// </summary>
    public class PEPData
    {
        /// <summary>
        /// Largest accepted length for Tag1 and Tag2: a 500-character tag is stored, while a
        /// 501-character one throws InvalidDataException.
        /// </summary>
        private const int MAX_TAG_LENGTH = 500;

        private string m_applicationID;
        private string m_tag1;
        private string m_tag2;
        private string m_environmentFields;
        /// <summary>
        /// Returned and settable through PEPDataVersion; Reset leaves it unchanged.
        /// </summary>
        private string m_version = "3.0.0.0";
        private ArrayList m_applicationData = new ArrayList();
        private ArrayList m_commonData = new ArrayList();
        private ArrayList m_customEnvironmentFields = new ArrayList();
        /// <summary>
        /// Passed unchanged to GetEnvironmentFields as its timeout argument whenever
        /// SystemEnvironmentFields is read.
        /// </summary>
        private int m_systemTimeout = -1;
        private bool m_collectMachineID = true;
        private bool m_collectEnvironmentFields = true;

        /// <summary>
        /// Process-wide cache filled by the first GetMachineID call, so every PEPData instance
        /// reports the same machine ID, including a randomly generated one.
        /// </summary>
        private static string s_machineID = string.Empty;

        /// <summary>
        /// ApplicationID is set here because Reset does not clear it; Reset then empties the tags,
        /// the environment fields and the three lists.
        /// </summary>
        public PEPData()
        {
            ApplicationID = string.Empty;
            Reset();
        }

        /// <summary>
        /// Logs a warning if the text contains characters that are not allowed in XML.
        /// </summary>
        /// <returns><code>True</code> if illegal characters were found</returns>
        public static bool CheckIllegalXmlCharacters(string text)
        {
            // Flags code points 0x00-0x08, 0x0B-0x0C, 0x0E-0x19 and 0x7F-0x9F, so tab, line feed
            // and carriage return pass; a null text makes IsMatch throw ArgumentNullException.
            Regex regex = new Regex(@"[\u0000-\u0008]|[\u000B-\u000C]|[\u000E-\u0019]|[\u007F-\u009F]", RegexOptions.IgnoreCase);
            if (regex.IsMatch(text))
            {
                // Every caller in this class ignores the return value, so flagged text is still
                // stored after the warning.
                PEPLogger.Instance.LogWarning("PEPData", string.Format("Invalid character(s) detected in input string: {0}", text));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the MAC address of the first IP enabled network adapter
        /// </summary>
        private static string GetMACAddress()
        {
            string macAddress = string.Empty;
            try
            {
                // Queries WMI for adapters with IP enabled; only the first adapter returned is
                // used.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'True'"))
                {
                    foreach (ManagementObject adapter in searcher.Get())
                    {
                        // Colons are stripped, so for example 00:1A:2B:3C:4D:5E becomes
                        // 001A2B3C4D5E.
                        macAddress = adapter["MacAddress"].ToString();
                        macAddress = macAddress.Replace(":", "");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure leaves the result empty, which GetMachineID treats as having no MAC
                // address.
                PEPLogger.Instance.LogError("PEPData", "Could not obtain MAC Address: " + ex.Message);
            }
            return macAddress;
        }

        /// <summary>
        /// Returns the machine UUID, falling back to the MAC address or a new Guid
        /// </summary>
        private static string GetMachineID()
        {
            // Once a value is cached, WMI is not queried again for the life of the process.
            if (!string.IsNullOrEmpty(s_machineID))
            {
                return s_machineID;
            }

            string machineID = string.Empty;
            try
            {
                SelectQuery query = new SelectQuery("Win32_ComputerSystemProduct");
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject product in searcher.Get())
                    {
                        // A missing or empty uuid leaves machineID empty and falls through to the
                        // MAC address.
                        machineID = (string)product["uuid"];
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Fall back to the MAC address below
            }

            if (string.IsNullOrEmpty(machineID))
            {
                string macAddress = GetMACAddress();
                if (string.IsNullOrEmpty(macAddress))
                {
                    // With neither a UUID nor a MAC, a random Guid is used; caching it keeps it
                    // stable only within this process.
                    machineID = Guid.NewGuid().ToString();
                }
                else
                {
                    // Puts the MAC's hex digits into the last group of a GUID-shaped string, e.g.
                    // 001A2B3C4D5E gives 00000000-0000-0000-0000-001A2B3C4D5E.
                    machineID = "00000000-0000-0000-0000-" + macAddress;
                }
            }
            s_machineID = machineID;
            return s_machineID;
        }

        /// <summary>
        /// Clears the tags and all data fields
        /// </summary>
        public void Reset()
        {
            Tag1 = string.Empty;
            Tag2 = string.Empty;
            SystemEnvironmentFields = string.Empty;
            m_applicationData.Clear();
            m_customEnvironmentFields.Clear();
            m_commonData.Clear();
        }

        /// <summary>
        /// Pairs are appended in call order, and duplicate keys are kept as separate entries.
        /// </summary>
        public void AddApplicationDataField(string key, string value)
        {
            CheckIllegalXmlCharacters(key);
            CheckIllegalXmlCharacters(value);
            PEPNameValuePair pair = new PEPNameValuePair(key, value);
            m_applicationData.Add(pair);
        }

        /// <summary>
        /// Same checks as AddApplicationDataField, but the pair goes to the CommonData list.
        /// </summary>
        public void AddCommonDataField(string key, string value)
        {
            CheckIllegalXmlCharacters(key);
            CheckIllegalXmlCharacters(value);
            PEPNameValuePair pair = new PEPNameValuePair(key, value);
            m_commonData.Add(pair);
        }

        public void AddCustomEnvironmentField(string key, string value)
        {
            CheckIllegalXmlCharacters(key);
            CheckIllegalXmlCharacters(value);
            PEPNameValuePair pair = new PEPNameValuePair(key, value);
            m_customEnvironmentFields.Add(pair);
        }

        /// <summary>
        /// Replaces the custom environment fields with the given keys and values
        /// </summary>
        public void SetCustomEnvironmentFields(string[] keys, string[] values)
        {
            // The length check runs before Clear, so mismatched arrays leave the existing custom
            // fields untouched.
            if (keys.Length != values.Length)
            {
                throw new InvalidDataException("Key array length does not match value array length");
            }

            // Replaces rather than appends: fields added earlier by AddCustomEnvironmentField are
            // discarded.
            m_customEnvironmentFields.Clear();
            int count = keys.Length;
            for (int i = 0; i < count; i++)
            {
                CheckIllegalXmlCharacters(keys[i]);
                CheckIllegalXmlCharacters(values[i]);
                PEPNameValuePair pair = new PEPNameValuePair(keys[i], values[i]);
                m_customEnvironmentFields.Add(pair);
            }
        }

        /// <summary>
        /// Always returns the fixed client version; the empty setter lets XmlSerializer, which
        /// writes only read/write public properties, include it, and any assigned value is dropped.
        /// </summary>
        public string PEPClientVersion
        {
            get { return "1.0.0.0070"; }
            set { }
        }

        public string PEPDataVersion
        {
            get { return m_version; }
            set { m_version = value; }
        }

        /// <summary>
        /// Evaluated on each access, so the CollectMachineID setting at serialization time decides
        /// what is written; the empty setter serves XmlSerializer as in PEPClientVersion.
        /// </summary>
        public string MachineID
        {
            get
            {
                if (CollectMachineID)
                {
                    return GetMachineID();
                }
                // With collection off, the empty Guid's string form is returned and no WMI query
                // is made.
                return Guid.Empty.ToString();
            }
            set { }
        }

        public string ApplicationID
        {
            get { return m_applicationID; }
            set
            {
                CheckIllegalXmlCharacters(value);
                m_applicationID = value;
            }
        }

        public string Tag1
        {
            get { return m_tag1; }
            set
            {
                CheckIllegalXmlCharacters(value);
                // The character check runs first and only logs; the length check then throws and
                // leaves the previous tag in place.
                if (value.Length > MAX_TAG_LENGTH)
                {
                    throw new InvalidDataException("Tag maximum length is " + MAX_TAG_LENGTH);
                }
                m_tag1 = value;
            }
        }

        public string Tag2
        {
            get { return m_tag2; }
            set
            {
                CheckIllegalXmlCharacters(value);
                if (value.Length > MAX_TAG_LENGTH)
                {
                    throw new InvalidDataException("Tag maximum length is " + MAX_TAG_LENGTH);
                }
                m_tag2 = value;
            }
        }

        /// <summary>
        /// When collecting and an environment-field provider is available, every read replaces the
        /// stored value with a fresh GetEnvironmentFields result, so a value set through the setter
        /// survives only while collection is off or no provider is present.
        /// </summary>
        public string SystemEnvironmentFields
        {
            get
            {
                if (CollectEnvironmentFields)
                {
                    IPEPEnvironmentFields envFields = PEPDynamicEnvFields.EnvironmentFieldInterface;
                    if (envFields != null)
                    {
                        m_environmentFields = envFields.GetEnvironmentFields(ApplicationID, m_systemTimeout);
                    }
                }
                return m_environmentFields;
            }
            set { m_environmentFields = value; }
        }

        /// <summary>
        /// Returns the same list the Add and Set methods fill, written as one EnvironmentField
        /// element per pair inside a CustomEnvironmentFields element.
        /// </summary>
        [XmlArray("CustomEnvironmentFields")]
        [XmlArrayItem("EnvironmentField", typeof(PEPNameValuePair))]
        public ArrayList CustomEnvironmentFields
        {
            get { return m_customEnvironmentFields; }
        }

        [XmlArray("ApplicationData")]
        [XmlArrayItem("ApplicationDataField", typeof(PEPNameValuePair))]
        public ArrayList ApplicationData
        {
            get { return m_applicationData; }
        }

        [XmlArray("CommonData")]
        [XmlArrayItem("CommonDataField", typeof(PEPNameValuePair))]
        public ArrayList CommonData
        {
            get { return m_commonData; }
        }

        /// <summary>
        /// XmlIgnore on this and the next two properties keeps the collection settings out of the
        /// serialized data.
        /// </summary>
        [XmlIgnore]
        public int SystemTimeout
        {
            get { return m_systemTimeout; }
            set { m_systemTimeout = value; }
        }

        [XmlIgnore]
        public bool CollectEnvironmentFields
        {
            get { return m_collectEnvironmentFields; }
            set { m_collectEnvironmentFields = value; }
        }

        [XmlIgnore]
        public bool CollectMachineID
        {
            get { return m_collectMachineID; }
            set { m_collectMachineID = value; }
        }

        /// <summary>
        /// A name/value pair of submitted data
        /// </summary>
        public class PEPNameValuePair
        {
            /// <summary>
            /// Both start empty rather than null when the parameterless constructor is used.
            /// </summary>
            private string m_name = string.Empty;
            private string m_value = string.Empty;

            /// <summary>
            /// Parameterless constructor for XmlSerializer, which needs one to create pairs when
            /// reading XML.
            /// </summary>
            public PEPNameValuePair() { }

            public PEPNameValuePair(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name
            {
                get { return m_name; }
                set { m_name = value; }
            }

            public string Value
            {
                get { return m_value; }
                set { m_value = value; }
            }
        }
    }
}
