/*
 * Tells whether the current company is an archive by reading the login-properties stored
 * procedure.
 */
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace NorveTor.Database
{
    public static partial class Database_Extensions
    {
        /// <summary>
        /// True for an archive company (the IsArchive column of [Security].[GetLoginProperties]).
        /// </summary>
        public static bool IsCompanyAnArchive(this NorveTor.SQL.Database database)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            using (Reader reader = command.ExecuteStoredProcedure("[Security].[GetLoginProperties]"))
            {
                // The result stays false when the procedure returns no rows. With several rows,
                // the last row's column at ordinal 2 wins.
                bool isArchive = false;
                while (reader.Read())
                {
                    isArchive = reader.GetBoolean(2);
                }
                return isArchive;
            }
        }
    }
}
