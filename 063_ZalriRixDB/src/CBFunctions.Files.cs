namespace ZalriRix.DB
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using ZalriRix.DateUtilities;
    using ZalriRix.DB.FileEngine;

    /// <summary>
    /// The reads that go to the file engine's stand-in (stubs/FileEngine): a folder of the file
    /// engine's tables, their rows as the record calls give them (tab-separated text, dates in the
    /// edition's format, logicals 1 or 0).
    /// </summary>
    public static partial class CBFunctions
    {
        /// <summary>The data path names a folder that holds the table's .dbf, or a 19.8 company's folder (cmpany.dbf).</summary>
        private static bool InFiles(string dataPath, string table)
        {
            return table != null && (DbfTable.FindFile(dataPath, table) != null || DbfTable.FindFile(dataPath, "cmpany") != null);
        }

        private static List<string> FileRows(string dataPath, string query, out string fieldList)
        {
            return DbfQuery.Run(dataPath, query, out fieldList).Select(r => string.Join("\t", r.Select(FileText))).ToList();
        }

        /// <summary>The fields of the first record whose searchField equals searchValue (without criteria, the first record); empty when none does or the table has no file.</summary>
        private static string FileField(string dataPath, string table, string fields, string searchValue, string searchField)
        {
            if (DbfTable.FindFile(dataPath, table) == null)
                return string.Empty;
            DbfTable file = DbfTable.Open(dataPath, table);
            int[] columns = fields.Split(',').Select(f => DbfQuery.Column(file, f)).ToArray();
            int key = string.IsNullOrEmpty(searchField) ? -1 : DbfQuery.Column(file, searchField);
            object[] record = file.Records.FirstOrDefault(r => key < 0 || DbfQuery.Compare(r[key], searchValue ?? string.Empty) == 0);
            return record == null ? string.Empty : string.Join("\t", columns.Select(c => FileText(record[c])));
        }

        private static string FileText(object value)
        {
            if (value is DateTime date)
                return MBDate.FormatDate(date);
            if (value is bool flag)
                return flag ? "1" : "0";
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }
}
