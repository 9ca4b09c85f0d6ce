using System;
using System.Collections.Generic;
using System.Linq;

namespace NorveTor.Database
{
  /// <summary>
  /// The minimum SQL Server instance supported in Contractor
  /// </summary>
  public static class MinimumSQLServerVersion
  {
    /// <summary>
    /// Installs below this version are unsupported; it matches the 2014 RTM entry in the
    /// description table.
    /// </summary>
    public static Version MinimumSQLServer = new Version(12, 0, 2000, 8); // SQL Server 2014 RTM
    public static Version PreferedSQLServer = new Version(15, 0, 2000, 5); // SQL Server 2019 RTM
    public static Dictionary<Version, string> SQLVersionDescriptions = new Dictionary<Version, string>();

    static MinimumSQLServerVersion()
    {
      // https://support.microsoft.com/en-us/help/2383928/sql-server-2012-and-2008-r2-builds
      SQLVersionDescriptions.Add(new Version(11, 0, 2100, 60), "SQL Server 2012 RTM");
      SQLVersionDescriptions.Add(new Version(11, 0, 3000, 0), "SQL Server 2012 SP1");
      SQLVersionDescriptions.Add(new Version(11, 0, 5058, 0), "SQL Server 2012 SP2");
      SQLVersionDescriptions.Add(new Version(11, 0, 6020, 0), "SQL Server 2012 SP3");
      SQLVersionDescriptions.Add(new Version(11, 0, 7001, 0), "SQL Server 2012 SP4");
      SQLVersionDescriptions.Add(new Version(12, 0, 2000, 8), "SQL Server 2014 RTM");
      SQLVersionDescriptions.Add(new Version(12, 0, 4100, 1), "SQL Server 2014 SP1");
      SQLVersionDescriptions.Add(new Version(12, 0, 5000, 0), "SQL Server 2014 SP2");
      SQLVersionDescriptions.Add(new Version(12, 0, 6024, 0), "SQL Server 2014 SP3");
      SQLVersionDescriptions.Add(new Version(13, 0, 1601, 5), "SQL Server 2016 RTM");
      SQLVersionDescriptions.Add(new Version(13, 0, 4001, 0), "SQL Server 2016 SP1");
      SQLVersionDescriptions.Add(new Version(13, 0, 5026, 0), "SQL Server 2016 SP2");
      SQLVersionDescriptions.Add(new Version(13, 0, 6300, 2), "SQL Server 2016 SP3");
      SQLVersionDescriptions.Add(new Version(14, 0, 1000, 169), "SQL Server 2017 RTM");
      SQLVersionDescriptions.Add(new Version(15, 0, 2000, 5), "SQL Server 2019 RTM");
      SQLVersionDescriptions.Add(new Version(16, 0, 1000, 6), "SQL Server 2022 RTM");
    }

    public static string GetDescription(Version req)
    {
      // for SQL Server 2008 R2 this value will typically have 4 build segments.  
      // When we have a 3 build segment target we need to find the value for the highest 4 segment build for comparison.
      string[] parts = req.ToString().Split('.');

      // descending order by key
      foreach (KeyValuePair<Version, string> item in SQLVersionDescriptions.Reverse())
      {
        Version key = item.Key;
        string value = item.Value;

        if (parts.Length == 3)  // 3 part version is the version number of the first release that build is in (for SQL 2008 R2 and 2012+)
        {
          // With a three-part request, each key is cut to three parts, because a four-part key
          // such as 12.0.2000.8 compares greater than 12.0.2000 and would never match.
          key = new Version(key.Major, key.Minor, key.Build);
        }

        // Keys are checked from the newest build down, so the first key at or below the request
        // names the release: 12.0.4500.0 falls between SP1 (12.0.4100.1) and SP2 (12.0.5000.0) and
        // yields "SQL Server 2014 SP1".
        if (key <= req)
        {
          return value;
        }
      }
      // A request older than the first entry, 11.0.2100.60, gets "Unknown".
      return "Unknown";
    }
  }
}
