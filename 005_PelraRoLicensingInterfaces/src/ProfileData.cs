using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Hardware and operating system profile of the client machine, sent with a request and
    /// passed on to the entitlement server. Values that cannot be read stay at 0 or empty.
    /// </summary>
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class ProfileData
    {
        [DataMember]
        private readonly String _machineName;
        [DataMember]
        private readonly String _osVersion;
        [DataMember]
        private readonly String _osVersionString;
        [DataMember]
        private readonly Byte _monitorCount;
        [DataMember]
        private readonly Size _primaryMonitorSize;
        [DataMember]
        private readonly Size _virtualScreenSize;
        [DataMember]
        private readonly Int64 _totalPhysicalMemoryInMB;
        [DataMember]
        private readonly Int64 _totalPageFileMemoryInMB;
        [DataMember]
        private readonly Int64 _totalVirtualMemoryInMB;
        [DataMember]
        private readonly List<CpuProfileData> _cpuProfileData = new List<CpuProfileData>();

        public ProfileData()
        {
            _machineName = Environment.MachineName;
            _osVersion = Environment.OSVersion.Version.ToString();
            _osVersionString = Environment.OSVersion.VersionString;
            _monitorCount = (Byte)Math.Min(Byte.MaxValue, SystemInformation.MonitorCount);
            _primaryMonitorSize = SystemInformation.PrimaryMonitorSize;
            _virtualScreenSize = SystemInformation.VirtualScreen.Size;
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT TotalVisibleMemorySize, SizeStoredInPagingFiles, TotalVirtualMemorySize FROM Win32_OperatingSystem"))
                {
                    foreach (ManagementBaseObject os in searcher.Get())
                    {
                        // WMI gives these sizes in KB.
                        _totalPhysicalMemoryInMB = Convert.ToInt64(os["TotalVisibleMemorySize"]) / 1024;
                        _totalPageFileMemoryInMB = Convert.ToInt64(os["SizeStoredInPagingFiles"]) / 1024;
                        _totalVirtualMemoryInMB = Convert.ToInt64(os["TotalVirtualMemorySize"]) / 1024;
                    }
                }
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor"))
                {
                    _cpuProfileData.AddRange(searcher.Get().OfType<ManagementObject>().Select(x => new CpuProfileData(x)));
                }
            }
            catch (Exception)
            { }
        }

        public String MachineName { get { return _machineName; } }

        public String OSVersion { get { return _osVersion; } }

        public String OSVersionString { get { return _osVersionString; } }

        public Byte MonitorCount { get { return _monitorCount; } }

        public Size PrimaryMonitorSize { get { return _primaryMonitorSize; } }

        public Size VirtualScreenSize { get { return _virtualScreenSize; } }

        public Int64 TotalPhysicalMemoryInMB { get { return _totalPhysicalMemoryInMB; } }

        public Int64 TotalPageFileMemoryInMB { get { return _totalPageFileMemoryInMB; } }

        public Int64 TotalVirtualMemoryInMB { get { return _totalVirtualMemoryInMB; } }

        public IEnumerable<CpuProfileData> CpuProfileData { get { return _cpuProfileData; } }
    }
}
