using Sage.Diagnostics;
using System;
using System.Diagnostics;
using System.Management;

namespace Sage.Environment
{
    /// <summary>
    /// Compute performance metrics upon which to evaluate the suitability of running ERP/CRM.
    /// </summary>
    public static class Performance
    {
        #region Network I/O

        /// <summary>
        /// Computes the network link speed of the NIC in Mbps.
        /// Only consider enabled physical network adapters, rather than virtual adapters.
        /// </summary>
        /// <returns>The NIC link speed in Mbps</returns>
        /// <remarks>
        ///     https://msdn.microsoft.com/en-us/library/aa394216(v=vs.85).aspx
        ///     The representation of network link speed is in bits per second.
        /// </remarks>
        public static int NICSpeedInMbps()
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                int speedInMbps = 0;
                // Only enabled physical adapters are queried, so virtual or disabled NICs never
                // count. With none found the result stays 0, and any positive minimum in Evalute
                // then fails.
                using (var searcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapter where NetEnabled = 1 and PhysicalAdapter = 1"))
                using (var collection = searcher.Get())
                {
                    ulong maxSpeedInbps = 0;
                    foreach (var item in collection)
                    {
                        var speed = item["Speed"];
                        if (null != speed)
                        {
                            // WMI reports Speed as an unsigned 64-bit value, so it unboxes as
                            // ulong; unboxing to any other type would throw.
                            ulong speedInbps = (ulong)speed;   // bits per second
                            // The fastest adapter wins rather than the sum, so two 1 Gbps links
                            // still report 1000 Mbps.
                            maxSpeedInbps = Math.Max(maxSpeedInbps, speedInbps);
                        }
                    }
                    // Decimal megabits: 1,000,000,000 bps / 1,000,000 = 1000 Mbps, and any
                    // remainder is truncated.
                    speedInMbps = (int)(maxSpeedInbps / (1000 * 1000));
                }
                return speedInMbps;
            }
        }

        #endregion Network I/O

        #region CPU

        /// <summary>
        /// The number of processor cores (or equivalent).
        /// </summary>
        public static int NumberOfProcessors()
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                int processorCount = 0;
                using (var searcher = new ManagementObjectSearcher("Select * from Win32_Processor"))
                using (var collection = searcher.Get())
                {
                    // Summed across every processor package, so two sockets with 8 logical
                    // processors each give 16.
                    uint cores = 0;
                    foreach (var item in collection)
                    {
                        var property = item["NumberOfLogicalProcessors"];
                        if (null != property)
                        {
                            // NumberOfLogicalProcessors unboxes as uint. An instance with a null
                            // value is skipped rather than counted.
                            cores += (uint)property;
                        }
                    }
                    processorCount = (int)cores;
                }
                return processorCount;
            }
        }

        public static string CPUName()
        {
            string result = "Unknown CPU";
            try
            {
                // Only processor 0 is read. The default is returned when the value is absent, and
                // any exception is logged, so callers always get a string.
                result = Registry.GetValue_LocalMachine("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0", "ProcessorNameString", "Unknown CPU");
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
            return result;
        }

        /// <summary>
        /// The maximum MHz to which the processor can be clocked.
        /// e.g. 2500 MHz for 2.5 GHz
        /// </summary>
        public static int ProcessorSpeedInMHz()
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                int speed = 0;
                using (var searcher = new ManagementObjectSearcher("Select * from Win32_Processor"))
                using (var collection = searcher.Get())
                {
                    // Unlike the processor count, clock speeds are not added: the highest
                    // MaxClockSpeed of all packages is returned, or 0 when none reports one.
                    uint maxSpeedInMHz = 0;
                    foreach (var item in collection)
                    {
                        var initialValue = item["MaxClockSpeed"];
                        if (null != initialValue)
                        {
                            uint speedInMHz = (uint)initialValue;
                            maxSpeedInMHz = Math.Max(maxSpeedInMHz, speedInMHz);
                        }
                    }
                    speed = (int)maxSpeedInMHz;
                }
                return speed;
            }
        }

        /// <summary>
        /// Estimates the integer performance of the CPU.
        /// Runs a synthetic benchmark.
        /// </summary>
        /// <remarks>Use a long instead of int in case the CPU's are really, really fast.</remarks>
        public static long IntegerPerformanceEstimate()
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                long iterationsPerSecond = 0;

                // Saved before the priority is raised, so the finally block can restore it even
                // when the loop or the timing throws.
                ProcessPriorityClass saveProcessPriority = Process.GetCurrentProcess().PriorityClass;
                try
                {
                    Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.RealTime;

                    DateTime start = DateTime.UtcNow;
                    long result = 0;
                    const int N = int.MaxValue;
                    for (int i = 0; i < N; i++)
                    {
                        result += i;
                    }
                    double millisecondsElapsed = (DateTime.UtcNow - start).TotalMilliseconds;

                    // This constant must stay in step with N. If either changes without the other,
                    // the check never passes and the estimate is always 0.
                    if (2305843005992468481L == result)
                    {   // The loop ran to completion, so it was not optimized away.
                        // Math.Max guards against a zero elapsed time. A 2000 ms run gives 5.0e6 /
                        // 2000 = 2500, and anything under 1 ms is treated as 1 ms.
                        iterationsPerSecond = (long)(5.0e6 / Math.Max(millisecondsElapsed, 1.0));
                    }
                }
                finally
                {
                    Process.GetCurrentProcess().PriorityClass = saveProcessPriority;
                }

                // Scaled by the logical processor count after the priority is restored, so 2500 on
                // 8 logical processors reports 20000. This runs a second WMI query.
                long integerPerformance = iterationsPerSecond * NumberOfProcessors();

                return integerPerformance;
            }
        }

        #endregion CPU

        /// <summary>
        /// Total physical memory installed in the PC (RAM, not including page files or virtual memory)      
        /// </summary>
        public static int PhysicalMemoryInMB()
        {
            return Machine.TotalPhysicalMemoryInMB();
        }

        /// <summary>
        /// False for 32-bit Windows, True for 64-bit Windows.
        /// </summary>
        /// <returns>Returns true if 64 bit address width is supported by the operating system.</returns>
        /// <remarks>This would be the same as [Environment.Is64BitProcess] if the entire application stack was 64 bits.</remarks>
        public static bool Is64BitOS()
        {
            return OSVersion.Is64Bit();
        }

        public class Evaluation
        {
            public bool Network { get; set; }
            public bool ProcessorSpeed { get; set; }
            public bool ProcessorCount { get; set; }
            public bool Memory { get; set; }
            public bool AddressWidth { get; set; }

            /// <summary>
            /// Lets an Evaluation be used directly in a condition; it is true only when all five
            /// checks pass.
            /// </summary>
            public static implicit operator bool(Evaluation evaluation)
            {
                return evaluation.ToBoolean();
            }

            public bool ToBoolean()
            {
                return Network && ProcessorSpeed && ProcessorCount && Memory && AddressWidth;
            }
        }

        /// <summary>
        /// Evaluates the performance and status of the system to determine if it meets a minimum needed supported status.
        /// </summary>
        /// <returns>True if the system meets or exceeds the requirements.</returns>
        public static Evaluation Evalute(int minNetworkSpeedInMbps, int minProcessorCount, int minProcessorSpeedinMHz, int minPhysicalMemoryInMB, bool requires64bitOS)
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                Evaluation evaluate = new Evaluation();

                // Each comparison is inclusive, so a machine exactly at a minimum passes. Every
                // figure is queried fresh on each call.
                evaluate.Memory = (Performance.PhysicalMemoryInMB() >= minPhysicalMemoryInMB);
                evaluate.Network = (Performance.NICSpeedInMbps() >= minNetworkSpeedInMbps);
                // Defaults to true, so the address width only fails the evaluation when a 64-bit
                // OS is required.
                evaluate.AddressWidth = true;
                if (requires64bitOS)
                {
                    evaluate.AddressWidth = Performance.Is64BitOS();
                }
                evaluate.ProcessorCount = (Performance.NumberOfProcessors() >= minProcessorCount);
                evaluate.ProcessorSpeed = (Performance.ProcessorSpeedInMHz() >= minProcessorSpeedinMHz);

                return (evaluate);
            }
        }
    }
}
