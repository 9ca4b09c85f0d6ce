/*
 * Describes a machine by six strings: its name, enclosure serial number, system drive volume
 * serial number, processor id, MAC address and machine SID. The parameterless constructor reads
 * them locally, mostly through WMI queries in ReadWmi. ReadWmi turns any failure or missing value
 * into an empty string, so building a fingerprint does not throw because of WMI. The six values
 * are private readonly fields marked DataMember, so they cross the data contract even though the
 * properties are read-only. The other constructor rebuilds a fingerprint from stored values.
 * ToString joins the six values into a bracketed, colon-separated string, which is cached after
 * the first call.
 */
using System;
using System.Linq;
using System.Management;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Identifies a machine to the licensing system by its name, enclosure serial number, system
    /// drive volume serial number, processor id, MAC address and machine SID. The parameterless
    /// constructor reads these from the local machine; a value that cannot be read stays empty.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class LicensingSystemFingerprint
    {
        /// <summary>
        /// DataMember works on private fields, so a deserialized fingerprint gets these six values
        /// back without the local WMI queries being run again.
        /// </summary>
        [DataMember]
        private readonly String _machineName;
        [DataMember]
        private readonly String _systemEnclosureSerialNumber;
        [DataMember]
        private readonly String _systemDriveVolumeSerialNumber;
        [DataMember]
        private readonly String _cpuProcessorId;
        [DataMember]
        private readonly String _macAddress;
        [DataMember]
        private readonly String _machineSid;
        /// <summary>
        /// The cache has no DataMember, so it is not serialized and a deserialized instance builds
        /// its string again on the first ToString call.
        /// </summary>
        private String _stringRepresentation;

        public LicensingSystemFingerprint()
        {
            _machineName = Environment.MachineName;
            _systemEnclosureSerialNumber = ReadWmi("SELECT SerialNumber FROM Win32_SystemEnclosure", "SerialNumber");
            // The SystemDrive environment variable, normally a drive such as "C:", selects the
            // disk. If the variable is missing, the query looks for DeviceID='' and finds nothing,
            // so the value is empty.
            _systemDriveVolumeSerialNumber = ReadWmi(String.Format("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID='{0}'", Environment.GetEnvironmentVariable("SystemDrive")), "VolumeSerialNumber");
            _cpuProcessorId = ReadWmi("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
            // Only IP-enabled adapters are asked. When there are several, the first one that
            // returns a non-empty address is used.
            _macAddress = ReadWmi("SELECT MACAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled=TRUE", "MACAddress");
            _machineSid = ReadMachineSid();
        }

        /// <summary>
        /// Values are stored exactly as given, nulls included. ToString formats a null the same way
        /// as an empty string.
        /// </summary>
        public LicensingSystemFingerprint(String machineName, String systemEnclosureSerialNumber, String systemDriveVolumeSerialNumber, String cpuProcessorId, String macAddress, String machineSid)
        {
            _machineName = machineName;
            _systemEnclosureSerialNumber = systemEnclosureSerialNumber;
            _systemDriveVolumeSerialNumber = systemDriveVolumeSerialNumber;
            _cpuProcessorId = cpuProcessorId;
            _macAddress = macAddress;
            _machineSid = machineSid;
        }

        public String MachineName { get { return _machineName; } }

        public String SystemEnclosureSerialNumber { get { return _systemEnclosureSerialNumber; } }

        public String SystemDriveVolumeSerialNumber { get { return _systemDriveVolumeSerialNumber; } }

        public String CpuProcessorId { get { return _cpuProcessorId; } }

        public String MacAddress { get { return _macAddress; } }

        public String MachineSid { get { return _machineSid; } }

        public override string ToString()
        {
            // The six fields are readonly, so the cached string cannot go stale. Even when every
            // value is empty the result is "[:::::]", which is not empty, so the string is built
            // at most once. For example, values H, E, V, P, M, S give "[H:E:V:P:M:S]".
            if (String.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}:{4}:{5}]", _machineName, _systemEnclosureSerialNumber,
                    _systemDriveVolumeSerialNumber, _cpuProcessorId, _macAddress, _machineSid);
            }
            return _stringRepresentation;
        }

        /// <summary>
        /// First non-empty value of a property over the objects a WMI query returns; empty when
        /// WMI is not available or has no value.
        /// </summary>
        private static String ReadWmi(String query, String property)
        {
            // Any exception, for example when WMI is unavailable, access is denied or the query is
            // bad, is caught, and the method falls through to returning an empty string.
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementBaseObject managementObject in searcher.Get())
                    {
                        Object value = managementObject[property];
                        // Values that are empty or only whitespace are skipped so that a later
                        // object can supply one. The value returned is trimmed.
                        if (value != null && !String.IsNullOrEmpty(value.ToString().Trim()))
                        {
                            return value.ToString().Trim();
                        }
                    }
                }
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        /// <summary>
        /// The machine SID is the domain part of a local account's SID.
        /// </summary>
        private static String ReadMachineSid()
        {
            // Only local accounts whose Domain equals this machine's name are asked, and the first
            // one that returns a non-empty SID is used.
            String accountSid = ReadWmi(String.Format("SELECT SID FROM Win32_UserAccount WHERE LocalAccount=TRUE AND Domain='{0}'", Environment.MachineName), "SID");
            if (String.IsNullOrEmpty(accountSid))
            {
                return String.Empty;
            }
            try
            {
                // AccountDomainSid drops the final relative id, so an account SID of the form
                // S-1-5-21-a-b-c-1001 gives S-1-5-21-a-b-c. An unparsable string, or a SID with no
                // domain part (where the property is null), ends in an exception and therefore an
                // empty result.
                return new SecurityIdentifier(accountSid).AccountDomainSid.Value;
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
    }
}
