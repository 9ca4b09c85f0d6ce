namespace ZalriRix.DB
{
    using System;
    using System.Collections.Generic;
    using ZalriRix.DB.FileEngine;
    using NorveTor.SQL;
    using ZalriRix.DataAccess;
    using Sage.Diagnostics;

    public static partial class CBFunctions
    {
        /// <summary>
        /// Counts the rows a legacy select ("Select f1,f2 from table where …") returns; the field
        /// list comes back in fieldList and its size in fieldCount. Returns 0 when the query fails.
        /// The other arguments are the caller's working arrays, left as they are.
        /// </summary>
        public static long Dbs_Count_Query_Records(string dataPath, string query, ref string fieldList, ref int fieldCount, ref int[] fieldLengths, ref string[] values, ref int queryType)
        {
            try
            {
                List<string> rows = InFiles(dataPath, DbfQuery.TableOf(query)) ? FileRows(dataPath, query, out fieldList) : Company.ReadData(query, true, out fieldList).GetFieldData();
                fieldCount = string.IsNullOrEmpty(fieldList) ? 0 : fieldList.Split(',').Length;
                return rows.Count;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                return 0;
            }
        }
    }
}
