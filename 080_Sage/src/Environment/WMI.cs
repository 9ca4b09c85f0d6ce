/*
 * Reads one property from the local WMI repository by building a WQL SELECT for one column of one
 * class, optionally narrowed by a caller-supplied filter, and returns it cast to the requested
 * type. When the query returns no objects or the property is null, the caller's default is
 * returned.
 */
namespace Sage.Environment
{
    using Sage.Diagnostics;
    using System;
    using System.Management;

    public static class WMI
    {
        /// <summary>
        /// StackOverflow https://stackoverflow.com/questions/1823358/how-to-get-cpu-serial-number-c-sharp
        /// Windows WMI https://docs.microsoft.com/windows/desktop/wmisdk/example--getting-wmi-data-from-the-local-computer
        /// 
        /// Example:   WMI.GetValue<string>("Win32_BaseBoard", "SerialNumber");
        ///
        /// </summary>
        /// <typeparam name="T">The type of the value returned.</typeparam>
        /// <param name="table">The table you are querying.</param>
        /// <param name="column">The name of the field you want the value from.</param>
        public static T GetValue<T>(string table, string column, T defaultValue = default(T), string where = "")
        {
            using (new ScopeLogger(@"Trace"))
            {
                using (new ScopeLogger(@"Trace"))
                {
                    var result = defaultValue;

                    // Column, table and where are pasted into the query text as given, so where
                    // must carry its own keyword: "WHERE Index=0" gives "SELECT SerialNumber FROM
                    // Win32_BaseBoard WHERE Index=0".
                    using (var searcher = new ManagementObjectSearcher(FormattableString.Invariant($"SELECT {column} FROM {table} {where}")))
                    {
                        if (searcher != null)
                        {
                            using (var baseObjs = searcher.Get())
                            {
                                if (baseObjs != null && baseObjs.Count > 0)
                                {
                                    var enumerator = baseObjs.GetEnumerator();
                                    if (enumerator != null)
                                    {
                                        // MoveNext is called only once, so just the first returned
                                        // object is read even when several match; the Count check
                                        // above ensures there is one.
                                        enumerator.MoveNext();
                                        using (var baseObj = (ManagementObject)enumerator.Current)
                                        {
                                            if (null != baseObj)
                                            {
                                                var value = baseObj[column];
                                                if (null != value)
                                                {
                                                    // This is an unboxing cast, so T must match the
                                                    // property's runtime type exactly (string for
                                                    // SerialNumber, uint for a uint32 property); a
                                                    // mismatch throws InvalidCastException instead of
                                                    // returning the default.
                                                    result = (T)value;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    return result;
                }
            }
        }
    }
}
