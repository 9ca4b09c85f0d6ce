/*
 * Takes a snapshot of the local machine when it is constructed. Environment, session and screen
 * values come first, then memory figures from the Win32 GlobalMemoryStatusEx call, then one
 * CpuProfileData per row of a WMI Win32_Processor query. The two system queries sit in separate
 * try blocks, so a failure in one still lets the other fill its values. Every field is readonly
 * and marked for DataContract serialization. Only some of them have public properties: the time
 * stamp, uptime, session flag, screen rectangle, memory load and available-memory figures reach
 * other code only through serialization.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Hardware and operating system profile of the client machine at the time it is made, sent
    /// with a request and passed on to the entitlement server. Values that cannot be read stay at
    /// 0 or empty. The field names are also read by the v1 data store upgrader.
    /// </summary>
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class ProfileData
    {
        /// <summary>
        /// Set from DateTime.UtcNow, so it carries no local time zone offset.
        /// </summary>
        [DataMember] private readonly DateTime _dateTime;
        [DataMember] private readonly String _machineName;
        [DataMember] private readonly String _osVersion;
        [DataMember] private readonly String _osVersionString;
        [DataMember] private readonly TimeSpan _upTime;
        [DataMember] private readonly Boolean _terminalServerSession;
        [DataMember] private readonly Byte _monitorCount;
        [DataMember] private readonly Size _primaryMonitorSize;
        [DataMember] private readonly Rectangle _virtualScreen;
        [DataMember] private readonly Int32 _memoryLoadInPercent;
        [DataMember] private readonly Int64 _totalPhysMemoryInMB;
        [DataMember] private readonly Int64 _availPhysMemoryInMB;
        [DataMember] private readonly Int64 _totalPageFileMemoryInMB;
        [DataMember] private readonly Int64 _availPageFileMemoryInMB;
        [DataMember] private readonly Int64 _totalVirtualMemoryInMB;
        [DataMember] private readonly Int64 _availVirtualMemoryInMB;
        [DataMember] private readonly Int64 _availExtendedVirtualMemoryInMB;
        /// <summary>
        /// The initializer runs only when the constructor runs. DataContract deserialization skips
        /// constructors and initializers, so a received instance holds exactly what the sender
        /// serialized, including every value measured on the sender's machine.
        /// </summary>
        [DataMember] private readonly List<CpuProfileData> _cpuProfileData = new List<CpuProfileData>();

        public ProfileData()
        {
            _dateTime = DateTime.UtcNow;
            _machineName = Environment.MachineName;
            _osVersion = Environment.OSVersion.Version.ToString();
            _osVersionString = Environment.OSVersion.VersionString;
            // Environment.TickCount turns negative after about 24.9 days of uptime. Masking with
            // Int32.MaxValue clears the sign bit, so the TimeSpan is never negative, but from then
            // on the figure restarts near zero: a count of Int32.MinValue + 5000 becomes 5000 ms.
            _upTime = TimeSpan.FromMilliseconds(Environment.TickCount & Int32.MaxValue);
            _terminalServerSession = SystemInformation.TerminalServerSession;
            // Math.Min clamps to 255 before the cast, so a count above 255 is stored as 255
            // instead of wrapping.
            _monitorCount = (Byte)Math.Min(Byte.MaxValue, SystemInformation.MonitorCount);
            _primaryMonitorSize = SystemInformation.PrimaryMonitorSize;
            _virtualScreen = SystemInformation.VirtualScreen;
            try
            {
                // GlobalMemoryStatusEx needs the structure size in its length member before the
                // call; the size is taken from the marshalled layout of MemoryStatusEx.
                MemoryStatusEx status = new MemoryStatusEx { Length = (UInt32)Marshal.SizeOf(typeof(MemoryStatusEx)) };
                if (GlobalMemoryStatusEx(ref status))
                {
                    // Division truncates, so each figure is whole megabytes rounded down:
                    // 8,590,983,167 bytes gives 8192, not 8193.
                    const Int64 MB = 1024 * 1024;
                    _memoryLoadInPercent = (Int32)status.MemoryLoad;
                    _totalPhysMemoryInMB = (Int64)(status.TotalPhys / MB);
                    _availPhysMemoryInMB = (Int64)(status.AvailPhys / MB);
                    _totalPageFileMemoryInMB = (Int64)(status.TotalPageFile / MB);
                    _availPageFileMemoryInMB = (Int64)(status.AvailPageFile / MB);
                    _totalVirtualMemoryInMB = (Int64)(status.TotalVirtual / MB);
                    _availVirtualMemoryInMB = (Int64)(status.AvailVirtual / MB);
                    _availExtendedVirtualMemoryInMB = (Int64)(status.AvailExtendedVirtual / MB);
                }
            }
            catch (Exception)
            { }
            try
            {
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

        public Size VirtualScreenSize { get { return _virtualScreen.Size; } }

        public Int64 TotalPhysicalMemoryInMB { get { return _totalPhysMemoryInMB; } }

        public Int64 TotalPageFileMemoryInMB { get { return _totalPageFileMemoryInMB; } }

        public Int64 TotalVirtualMemoryInMB { get { return _totalVirtualMemoryInMB; } }

        public IEnumerable<CpuProfileData> CpuProfileData { get { return _cpuProfileData; } }

        /// <summary>
        /// Mirrors the native memory status structure member for member in sequential layout. The
        /// order and widths must stay as they are for the call to fill the right members.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MemoryStatusEx
        {
            public UInt32 Length;
            public UInt32 MemoryLoad;
            public UInt64 TotalPhys;
            public UInt64 AvailPhys;
            public UInt64 TotalPageFile;
            public UInt64 AvailPageFile;
            public UInt64 TotalVirtual;
            public UInt64 AvailVirtual;
            public UInt64 AvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern Boolean GlobalMemoryStatusEx(ref MemoryStatusEx buffer);
    }
}
