using System;
using System.Management;

namespace Sage.Environment
{
    public static class WMI
    {
        /// <summary>
        /// Uses WMI queries to retrieve system information that can't be obtained through other API's.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="table">WMI query table (eg. Win32_ComputerSystem </param>
        /// <param name="column">Column to select (eg. AdminPasswordStatus </param>
        /// <param name="defaultValue">Returned if query fails.</param>
        /// <param name="where">Query criteria (eg. WHERE NetEnabled=True) </param>
        public static T GetValue<T>(string table, string column, T defaultValue = default(T), string where = "")
        {
            // The query text is built by plain interpolation, so table, column and where must be
            // well-formed WQL from the caller.
            using (new Diagnostics.ScopeLogger("Trace"))
            {
                using (new Diagnostics.ScopeLogger("Trace"))
                {
                    T result = defaultValue;

                    try
                    {
                    using (ManagementObjectSearcher search = new ManagementObjectSearcher(FormattableString.Invariant($"SELECT {column} FROM {table} {where}")))
                    {
                        if (search != null)
                        {
                            using (ManagementObjectCollection searchCollection = search.Get())
                            {
                                // Count runs the enumeration, so the query result is read before
                                // any value is taken.
                                if (searchCollection != null && searchCollection.Count > 0)
                                {
                                    var myEnum = searchCollection.GetEnumerator();

                                    if (myEnum != null)
                                    {
                                        // Only the first returned row is read; other rows are
                                        // ignored.
                                        myEnum.MoveNext();

                                        using (ManagementObject wmi_HD = (ManagementObject)myEnum.Current)
                                        {
                                            if (wmi_HD != null)
                                            {
                                                object value = wmi_HD[column];

                                                if (value != null)
                                                {
                                                    // The direct cast throws InvalidCastException when
                                                    // the WMI type does not exactly match T, for example
                                                    // a UInt64 value read as long; no catch here turns
                                                    // that into the default.
                                                    result = (T)value;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    }
                    catch (Exception ex) when (!(ex is InvalidCastException))
                    {
                        // The query failed (no WMI service): the default, as documented above.
                        Diagnostics.Log.Exception(ex);
                    }

                    return result;
                }
            }
        }
    }
}
