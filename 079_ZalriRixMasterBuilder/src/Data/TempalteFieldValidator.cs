/*
 * Looks up display names for template field codes in eight lookup tables, and caches each table's
 * results in its own dictionary. ReadDescriptionForTemplateData picks the table's fields and
 * cache, and only queries through GetFieldDesc on a cache miss. GetFieldDesc marks inactive
 * records by prefixing MBString.CHR165. All queries share one connection, which Dispose releases.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Data
{
  internal class TempalteFieldValidator : IDisposable
  {
    #region Fields

    private Dictionary<string, string> assems = new Dictionary<string, string>(); //has to be Dictionary instead of BinarySearch class, because it could be re-sorted by primary key (after performing Replace/leaving first record on top)
    private Dictionary<string, string> parts = new Dictionary<string, string>();
    private Dictionary<string, string> tax = new Dictionary<string, string>();
    private Dictionary<string, string> vendors = new Dictionary<string, string>();
    private Dictionary<string, string> codes = new Dictionary<string, string>();
    private Dictionary<string, string> types = new Dictionary<string, string>();
    private Dictionary<string, string> tasks = new Dictionary<string, string>();
    private Dictionary<string, string> locs = new Dictionary<string, string>();
    /// <summary>
    /// Created when the validator is constructed and reused by every query until Dispose.
    /// </summary>
    private Connection connection = DatabaseConnection.singleton.Database.CreateConnection();

    #endregion

    /// <summary>
    /// Returns the cached or freshly queried name for search in table. An unrecognised table
    /// returns an empty string and adds nothing to any cache.
    /// </summary>
    internal string ReadDescriptionForTemplateData(string table, string search, out bool isInactiveRecord)
    {
      string desc = string.Empty;
      string fields = string.Empty;
      isInactiveRecord = false;

      switch (table)
      {
        case "tkfprt":
          fields = $"prtnme,inactv";
          // The first request for a key runs the query and stores whatever comes back, so repeated
          // requests for the same key, matched or not, are answered from the dictionary.
          if (!parts.TryGetValue(search, out desc))
            parts.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
        case "assemb":
          fields = $"asmnme,inactv";
          if (!assems.TryGetValue(search, out desc))
            assems.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
        case "taxdst":
          fields = $"dstnme";
          if (!tax.TryGetValue(search, out desc))
            tax.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
        case "actpay":
          fields = $"vndnme,inactv";
          if (!vendors.TryGetValue(search, out desc))
            vendors.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
        case "cstcde":
          fields = $"cdenme,inactv";
          if (!codes.TryGetValue(search, out desc))
            codes.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
        case "csttyp":
          fields = $"typnme";
          if (!types.TryGetValue(search, out desc))
            types.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
        case "schtsk":
          fields = $"tsknme";
          if (!tasks.TryGetValue(search, out desc))
            tasks.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
        case "invloc":
          fields = $"locnme";
          if (!locs.TryGetValue(search, out desc))
            locs.Add(search, desc = GetFieldDesc(table, fields, search));
          break;
      }

      // Inactivity is read back from the marker prefix, so cached names keep their status without
      // a second field.
      isInactiveRecord = desc.StartsWith(MBString.CHR165);
      return desc;
    }

    private string GetFieldDesc(string table, string fields, string search)
    {
      // The search value is matched against the table's recnum column.
      string desc = MiddleMan.GetField(connection, table, fields, search, "recnum");
      // Takes the text before the first tab as the name and leaves the rest in desc for the
      // inactive test.
      string name = MBString.Str_Nxt_Stx(ref desc, "\t");

      // "Y" or "1" counts as inactive. Tables queried for a single name field have no second value
      // to test.
      if ((desc == "Y") || (desc == "1"))
        name = $"{MBString.CHR165}{name}";

      return name;
    }

    #region IDisposable Implementation

    public void Dispose()
    {
      // The null check and reset let Dispose be called more than once.
      connection?.Dispose();
      connection = null;
    }

    #endregion
  }
}
