/*
 * Copying a company backs it up to a zip in the server's default backup folder, restores that zip
 * under the new name and always deletes the zip. The web API setup is two calls:
 * TryGetOrCreateAPIGroup finds or adds the API group, and TryInsertApiUser adds the login and
 * usrlst row and logs the group number. For support scripts, HasSQLSupportFileBeenRun checks the
 * history table and ExecuteSQLSupportFile runs the batches and records the run.
 * EnsureSupportFileTable creates the history table on first use. Failures are written to
 * Sage.Diagnostics.Log and reported through error strings, the errors list or a batch count.
 */
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace NorveTor.Database
{
    /// <summary>
    /// Company jobs of the database administration program: copying a company, the web API user,
    /// and support scripts (SQL files from support, each recorded once it has run).
    /// </summary>
    public static partial class Database_Extensions
    {
        /// <summary>
        /// Copies the company as newName through a backup in the server's backup folder; null, with the
        /// reason in errors, when it fails.
        /// </summary>
        public static NorveTor.SQL.Database CopyDatabase(this NorveTor.SQL.Database source, string newName, bool includeAttachments, bool upgradeToLatestVersion, List<string> errors)
        {
            // A null or empty file name counts as a failed backup, so the method returns null at
            // once and has no zip to delete.
            string zipFile = source.BackupDataAndAttachments(source.Server.DetermineDefaultBackupFileLocation(), errors, includeAttachments);
            if (string.IsNullOrEmpty(zipFile))
                return null;
            try
            {
                // A restore counts as successful only if it added nothing to errors. For example,
                // 2 entries before and 2 after returns the new database, while 3 after returns
                // null.
                int errorCount = errors.Count;
                source.Server.RestoreDataAndAttachments(newName, zipFile, includeAttachments, upgradeToLatestVersion, errors);
                return errors.Count == errorCount ? source.Server.GetDatabase(newName) : null;
            }
            finally
            {
                // The zip is deleted whether the restore succeeds, reports errors or throws.
                File.Delete(zipFile);
            }
        }

        /// <summary>
        /// The security group of the web API user (grplst, named "API"), added when missing.
        /// </summary>
        public static bool TryGetOrCreateAPIGroup(this NorveTor.SQL.Database database, out int groupNumber, out string error)
        {
            // The out value is set before the try so it is defined even when an exception returns
            // false.
            groupNumber = 0;
            try
            {
                using (Connection connection = database.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@grpnme", "API");
                    object found = command.ExecuteScalar("SELECT TOP 1 [recnum] FROM [dbo].[grplst] WHERE [grpnme] = @grpnme");
                    // No row gives null and a NULL recnum gives DBNull; in either case a new group
                    // row is inserted.
                    if (found == null || found is DBNull)
                    {
                        // The new recnum is one past the current maximum: 1 for an empty table, 8
                        // when the highest is 7. The OUTPUT clause returns that number into found.
                        found = command.ExecuteScalar("INSERT INTO [dbo].[grplst] ([recnum],[grpnme]) OUTPUT INSERTED.[recnum] "
                            + "SELECT ISNULL(MAX([recnum]), 0) + 1, @grpnme FROM [dbo].[grplst]");
                    }
                    groupNumber = Convert.ToInt32(found);
                }
                error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Adds the web API user: its SQL login (password set when it exists), and its usrlst row.
        /// The group is the one TryGetOrCreateAPIGroup gave; it is logged with the user.
        /// </summary>
        public static bool TryInsertApiUser(this NorveTor.SQL.Database database, string apiUser, string password, int groupNumber, out string error)
        {
            try
            {
                // An existing login is kept but its password is set to the given one. Either way,
                // a failed server call returns false with error already filled in by that call.
                if (database.Server.HasLogin(apiUser))
                {
                    if (!database.Server.TryChangeLoginPassword(apiUser, password, out error))
                        return false;
                }
                else if (!database.Server.TryCreateLogin(apiUser, password, out error))
                {
                    return false;
                }

                // The usrlst row is written only after the login step succeeds. It gets a fresh
                // Guid and N for both cmpadm and intsec.
                using (Connection connection = database.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@idnum", Guid.NewGuid());
                    command.SetParameter("@usrnme", apiUser);
                    command.ExecuteNonQuery("INSERT INTO [dbo].[usrlst] ([_idnum],[usrnme],[cmpadm],[intsec]) VALUES (@idnum, @usrnme, N'N', N'N')");
                }
                // groupNumber appears only in this log line; no statement in this method links the
                // user to the group.
                Sage.Diagnostics.Log.Information("Web API user " + apiUser + " added to " + database.Name + " (group " + groupNumber + ").", "", "");
                error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// This is the history table shared by all three support-script methods.
        /// </summary>
        private const string SupportFileTable = "[dbo].[SQLSupportFileHistory]";

        /// <summary>
        /// OBJECT_ID with type U finds no user table on a fresh company, so the table is created
        /// there. Callers need no separate setup step.
        /// </summary>
        private static void EnsureSupportFileTable(Command command)
        {
            command.ExecuteNonQuery("IF OBJECT_ID(N'" + SupportFileTable + "', N'U') IS NULL CREATE TABLE " + SupportFileTable
                + " ([ScriptID] uniqueidentifier NOT NULL, [FileName] nvarchar(260) NULL, [Author] nvarchar(100) NULL, [SupportTicket] nvarchar(100) NULL,"
                + " [KBArticle] nvarchar(100) NULL, [SpecifiedCompany] nvarchar(128) NULL, [Description] nvarchar(max) NULL, [SqlScript] nvarchar(max) NOT NULL,"
                + " [RowsAffected] int NOT NULL, [BatchesWithErrors] int NOT NULL, [RunBy] nvarchar(128) NOT NULL, [RunOn] datetime2 NOT NULL)");
        }

        /// <summary>
        /// True when this script (its id, or the same SQL) has run on the company.
        /// </summary>
        public static bool HasSQLSupportFileBeenRun(this NorveTor.SQL.Database database, Guid scriptID, string sqlScript)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                // Creating the table first lets a company that has never run a script simply
                // answer false.
                EnsureSupportFileTable(command);
                command.SetParameter("@scriptID", scriptID);
                // A null script is compared as empty text. A match on either the id or the exact
                // SQL text counts as already run.
                command.SetParameter("@sqlScript", sqlScript ?? string.Empty);
                return Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM " + SupportFileTable + " WHERE [ScriptID] = @scriptID OR [SqlScript] = @sqlScript")) > 0;
            }
        }

        /// <summary>
        /// Runs the script batch by batch (batches split at GO lines) and records it. A failing batch
        /// is logged and counted in rowsWithErrors; the others still run.
        /// </summary>
        public static void ExecuteSQLSupportFile(this NorveTor.SQL.Database database, string fileName, Guid scriptID, string author, string supportTicket, string kbArticle,
            string specifiedCompany, string description, string sqlScript, out int rowsAffected, out int rowsWithErrors)
        {
            rowsAffected = 0;
            rowsWithErrors = 0;
            using (Connection connection = database.CreateConnection())
            {
                // In multiline mode the pattern matches a line holding only GO, in any case and
                // with surrounding whitespace. So "SELECT 1", a GO line, then "SELECT 2" gives two
                // batches, while GO inside a statement line splits nothing.
                foreach (string batch in Regex.Split(sqlScript ?? string.Empty, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    // Blank pieces, such as the text after a trailing GO, are skipped and not
                    // counted as batches.
                    if (batch.Trim().Length == 0)
                        continue;
                    try
                    {
                        using (Command command = connection.CreateCommand())
                            rowsAffected += Math.Max(0, command.ExecuteNonQuery(batch));
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        // This counts failed batches, not rows, and is stored in the
                        // BatchesWithErrors column.
                        rowsWithErrors++;
                    }
                }

                // The run is recorded even when every batch failed, so HasSQLSupportFileBeenRun
                // reports it afterwards.
                using (Command command = connection.CreateCommand())
                {
                    EnsureSupportFileTable(command);
                    command.SetParameter("@scriptID", scriptID);
                    // The cast to object lets ?? pair a string with DBNull, so a missing optional
                    // field is stored as NULL.
                    command.SetParameter("@fileName", (object)fileName ?? DBNull.Value);
                    command.SetParameter("@author", (object)author ?? DBNull.Value);
                    command.SetParameter("@supportTicket", (object)supportTicket ?? DBNull.Value);
                    command.SetParameter("@kbArticle", (object)kbArticle ?? DBNull.Value);
                    command.SetParameter("@specifiedCompany", (object)specifiedCompany ?? DBNull.Value);
                    command.SetParameter("@description", (object)description ?? DBNull.Value);
                    command.SetParameter("@sqlScript", sqlScript ?? string.Empty);
                    command.SetParameter("@rowsAffected", rowsAffected);
                    command.SetParameter("@batchesWithErrors", rowsWithErrors);
                    // RunBy is the server's current login, and RunOn comes from SYSUTCDATETIME(),
                    // the server's UTC time.
                    command.SetParameter("@runBy", database.Server.CurrentLogin());
                    // The INSERT names no columns, so these values must stay in the column order
                    // defined in EnsureSupportFileTable.
                    command.ExecuteNonQuery("INSERT INTO " + SupportFileTable + " VALUES (@scriptID, @fileName, @author, @supportTicket, @kbArticle, @specifiedCompany, @description, @sqlScript, @rowsAffected, @batchesWithErrors, @runBy, SYSUTCDATETIME())");
                }
            }
        }
    }
}
