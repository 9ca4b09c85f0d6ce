using System.Collections.Generic;
using System.IO;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Query helpers in the older data-path form: count the rows of a query, write its rows to a
    /// query file, delete the rows a query selects. They run on the open company database; the data
    /// path names that company.
    /// </summary>
    internal static class DBQueryFunctions
    {
        /// <summary>Number of rows the query returns.</summary>
        public static int Dbs_Qry_Cnt(string dataPath, string sqlQuery)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return MiddleMan.Dbs_Qry_Cnt(connection, sqlQuery);
            }
        }

        /// <summary>
        /// Writes the query's rows to the query file, one line per row with the fields separated by
        /// tabs and line breaks inside a field written as "|", and returns the number of rows. An
        /// empty query file name gets a new temporary file; an empty field list gets the query's.
        /// </summary>
        public static int Dbs_Qry_Fil(string mask, int fileNumber, string dataPath, string table, string sqlQuery, ref string fieldList, ref string queryFile)
        {
            List<string> rows;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            using (Transaction transaction = connection.BeginNoopTransaction(string.Empty))
            {
                string fields;
                rows = MiddleMan.ReadData(transaction, sqlQuery, false, out fields).GetFieldData();
                transaction.Commit();
                if (string.IsNullOrEmpty(fieldList))
                {
                    fieldList = fields;
                }
            }

            if (string.IsNullOrEmpty(queryFile))
            {
                queryFile = MBFile.CreateUniqueFileNameInTempfile(".TMP");
            }
            using (StreamWriter writer = new StreamWriter(queryFile, false))
            {
                foreach (string row in rows)
                {
                    writer.WriteLine(row.Replace("\r\n", "|"));
                }
            }
            return rows.Count;
        }

        /// <summary>Deletes the rows of the query's table that its where clause selects.</summary>
        public static int Dbs_Qry_Delete_Record(string dataPath, string table, string sqlQuery)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                int deleted = MiddleMan.DeleteRecords(transaction, sqlQuery);
                transaction.Commit();
                return deleted;
            }
        }
    }
}
