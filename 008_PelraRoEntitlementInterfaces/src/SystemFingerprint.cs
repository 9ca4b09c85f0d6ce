/*
 * Carries eight machine and service identifiers as DataContract strings, and is also marked
 * Serializable. The parameterless constructor chains to the full constructor with values from
 * Environment, four ReadWmi queries and three further SystemFingerprintHelper calls. C# evaluates
 * those arguments left to right before the full constructor runs, and that constructor only stores
 * them. ToString joins all eight values into a cached bracketed text.
 */
using System;
using System.Runtime.Serialization;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// Identifies a license server machine to the entitlement server: the machine values of the
    /// licensing fingerprint plus the name and display name of the Windows service it runs in.
    /// The parameterless constructor reads the local machine; a value that cannot be read stays
    /// empty.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class SystemFingerprint
    {
        #region Member Variables

        [DataMember]
        private readonly string _machineName;
        [DataMember]
        private readonly string _systemEnclosureSerialNumber;
        [DataMember]
        private readonly string _systemDriveVolumeSerialNumber;
        [DataMember]
        private readonly string _cpuProcessorId;
        [DataMember]
        private readonly string _macAddress;
        [DataMember]
        private readonly string _machineSid;
        [DataMember]
        private readonly string _serviceName;
        [DataMember]
        private readonly string _serviceDisplayName;

        /// <summary>
        /// Left out of the data contract, so it is rebuilt on the receiving side on the first
        /// ToString.
        /// </summary>
        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        public SystemFingerprint()
            : this(Environment.MachineName,
                   SystemFingerprintHelper.ReadWmi("SELECT SerialNumber FROM Win32_SystemEnclosure", "SerialNumber"),
                   SystemFingerprintHelper.ReadWmi(String.Format("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID='{0}'", Environment.GetEnvironmentVariable("SystemDrive")), "VolumeSerialNumber"),
                   SystemFingerprintHelper.ReadWmi("SELECT ProcessorId FROM Win32_Processor", "ProcessorId"),
                   SystemFingerprintHelper.ReadWmi("SELECT MACAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled=TRUE", "MACAddress"),
                   SystemFingerprintHelper.GetMachineSid(),
                   SystemFingerprintHelper.GetServiceName(),
                   SystemFingerprintHelper.GetServiceDisplayName())
        {
        }

        /// <summary>
        /// Stores every value as given, null included; nothing here checks or normalizes them.
        /// </summary>
        public SystemFingerprint(string machineName, string systemEnclosureSerialNumber, string systemDriveVolumeSerialNumber, string cpuProcessorId,
            string macAddress, string machineSid, string serviceName, string serviceDisplayName)
        {
            _machineName = machineName;
            _systemEnclosureSerialNumber = systemEnclosureSerialNumber;
            _systemDriveVolumeSerialNumber = systemDriveVolumeSerialNumber;
            _cpuProcessorId = cpuProcessorId;
            _macAddress = macAddress;
            _machineSid = machineSid;
            _serviceName = serviceName;
            _serviceDisplayName = serviceDisplayName;
        }

        #endregion Constructor

        #region Public Properties

        public string MachineName { get { return _machineName; } }

        public string SystemEnclosureSerialNumber { get { return _systemEnclosureSerialNumber; } }

        public string SystemDriveVolumeSerialNumber { get { return _systemDriveVolumeSerialNumber; } }

        public string CpuProcessorId { get { return _cpuProcessorId; } }

        public string MacAddress { get { return _macAddress; } }

        public string MachineSid { get { return _machineSid; } }

        public string ServiceName { get { return _serviceName; } }

        public string ServiceDisplayName { get { return _serviceDisplayName; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // A null or empty value formats as nothing, leaving two adjacent colons in its place,
            // as in [HOST:::...].
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}]", _machineName, _systemEnclosureSerialNumber,
                    _systemDriveVolumeSerialNumber, _cpuProcessorId, _macAddress, _machineSid, _serviceName, _serviceDisplayName);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
