/*
 * Flat DataContract form of a machine profile: screen sizes are held as separate width and height
 * integers, and memory is held as three totals in megabytes. The constructor copies its arguments
 * without checks. The class has no properties, so its values reach other code only through
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// Hardware and operating system profile of one machine, as sent to the entitlement server.
    /// </summary>
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class ProfileData
    {
        #region Member Variables

        [DataMember]
        private readonly string _machineName;
        [DataMember]
        private readonly string _osVersion;
        [DataMember]
        private readonly string _osVersionString;
        [DataMember]
        private readonly byte _monitorCount;
        [DataMember]
        private readonly int _primaryMonitorWidth;
        [DataMember]
        private readonly int _primaryMonitorHeight;
        [DataMember]
        private readonly int _virtualScreenWidth;
        [DataMember]
        private readonly int _virtualScreenHeight;
        [DataMember]
        private readonly long _totalPhysicalMemoryInMB;
        [DataMember]
        private readonly long _totalPageFileMemoryInMB;
        [DataMember]
        private readonly long _totalVirtualMemoryInMB;
        /// <summary>
        /// Never null for an instance built by the constructor. A deserialized instance holds
        /// whatever list the data carried.
        /// </summary>
        [DataMember]
        private readonly List<CpuProfileData> _cpuProfileData;

        #endregion Member Variables

        #region Constructor

        public ProfileData(string machineName, string osVersion, string osVersionString, byte monitorCount,
            int primaryMonitorWidth, int primaryMonitorHeight, int virtualScreenWidth, int virtualScreenHeight,
            long totalPhysicalMemoryInMB, long totalPageFileMemoryInMB, long totalVirtualMemoryInMB, IEnumerable<CpuProfileData> cpuProfileData)
        {
            _machineName = machineName;
            _osVersion = osVersion;
            _osVersionString = osVersionString;
            _monitorCount = monitorCount;
            _primaryMonitorWidth = primaryMonitorWidth;
            _primaryMonitorHeight = primaryMonitorHeight;
            _virtualScreenWidth = virtualScreenWidth;
            _virtualScreenHeight = virtualScreenHeight;
            _totalPhysicalMemoryInMB = totalPhysicalMemoryInMB;
            _totalPageFileMemoryInMB = totalPageFileMemoryInMB;
            _totalVirtualMemoryInMB = totalVirtualMemoryInMB;
            // A null sequence becomes an empty list. Any other sequence is copied once by ToList,
            // so later changes to the caller's collection do not show here.
            _cpuProfileData = cpuProfileData == null ? new List<CpuProfileData>() : cpuProfileData.ToList();
        }

        #endregion Constructor
    }
}
