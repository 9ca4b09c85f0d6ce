using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using static NorveTor.SQL.Server;
using NorveTor.Database;
using ZalriRix.DatabaseAdministration.Migration_Tab;
using ZalriRix.FileUtilities;

namespace ZalriRix.DatabaseAdministration.Common
{
    internal static class TabPageUtilities
    {
        /// <summary>
        /// If the specified container contains any nested containers, its controls are retrieved and added to controlsList. The process then recursively checks each other container in the collection.
        /// </summary>
        /// <param name="container">Control to get all controls within</param>
        internal static List<Control> GetAllControls(Control container)
        {
            // The list is depth first, so a container's descendants come before the container
            // itself.
            List<Control> controlsList = new List<Control>();

            foreach (Control control in container.Controls)
            {
                controlsList.AddRange(GetAllControls(control));
                // Panels are walked into but never returned, so callers only see the controls
                // inside them.
                if (!(control is Panel))
                {
                    controlsList.Add(control);
                }
            }
            return controlsList;
        }

        /// <summary>
        /// Try to add a SQL Login as a Company Admin
        /// </summary>
        /// <param name="databaseName">Company (database) name to attempt to add the Company Admin to</param>
        /// <param name="SqlLogins">List of SQL Server logins to iterate through</param>
        /// <param name="userName">SQL Server login to add</param>
        /// <param name="errorMessage">output string containing any caught SQLExceptions</param>
        internal static bool AddCompanyAdminUser(string databaseName, List<Login> SqlLogins, string userName, out string errorMessage)
        {
            // This stays false on every failure path, including when no login matches, so callers
            // must check errorMessage as well.
            bool RetVal = false;
            errorMessage = string.Empty;

            string sqlLoginName = userName;
            System.Guid newGuid;

            // Defaults to "N" (SQL login) and is only switched to "Y" when the matching login uses
            // integrated security.
            string _strIntSecurity = "N";
            using (Database Data = Program.ConnectedServer.GetDatabase(databaseName))
            using (Connection Connect = Data.CreateConnection())
            using (Command Comm = Connect.CreateCommand())
            {
                Comm.SetParameter("userName", userName);
                using (Reader Reader = Comm.ExecuteQuery("SELECT [_idnum] FROM [usrlst] WHERE [usrnme] = @userName ORDER BY [_idnum]"))
                {

                    // An existing usrlst row is promoted in place rather than inserted again, so a
                    // user is never duplicated here.
                    if (Reader.Read())
                    {
                        newGuid = Reader.GetGuid(0);

                        using (Command Comm2 = Connect.CreateCommand())
                        {
                            Comm2.SetParameter("idnum", newGuid);

                            try
                            {                                
                                Comm2.ExecuteNonQuery("UPDATE [usrlst] SET [cmpadm] = N'Y' WHERE [_idnum] = @idnum");
                                RetVal = true;
                            }
                            catch (SQLException ExceptionSQL)
                            {
                                Log.Exception(ExceptionSQL);
                                errorMessage = ExceptionSQL.Message;
                                // Only the first line of a multi-line SQL error is kept for
                                // display; a message with no line break is shown whole.
                                if (errorMessage.IndexOf("\r\n") > 0)
                                    errorMessage = ExceptionSQL.Message.Substring(0, ExceptionSQL.Message.IndexOf("\r\n"));                                
                            }
                        }
                    }
                    else
                    {
                        // A sequential GUID is used as the new row key, unlike the random GUIDs
                        // used for task IDs.
                        newGuid = Utilities.NewSequentialGuid();

                        // check for SQL login so we can use that vs having a random string of characters to attempt to create a Company user specified that isn't found as an SQL login anywhere on the SQL server
                        Login login = SqlLogins.Find(x => x.Name == sqlLoginName);
                        // A name that exists in usrlst-free form but not as a server login is
                        // refused, since its authentication type cannot be known.
                        if (login != null)
                        {
                            // Need to know if the specified login is a SQL database login or Windows domain login
                            // If it is a SQL login then write a row to usrlst with intsec flagged as N.
                            if (login.IntegratedSecurity)
                                _strIntSecurity = "Y";

                            using (Command Comm2 = Connect.CreateCommand())
                            {
                                Comm2.SetParameter("idnum", newGuid);
                                Comm2.SetParameter("userName", sqlLoginName);
                                Comm2.SetParameter("isIntSec", _strIntSecurity);

                                try
                                {                                                                        
                                    Comm2.ExecuteNonQuery("INSERT INTO [usrlst] ([_idnum],[usrnme],[cmpadm],[intsec]) VALUES (@idnum, @userName, N'Y', @isIntSec)");
                                    RetVal = true;
                                }
                                catch (SQLException ExceptionSQL)
                                {
                                    Log.Exception(ExceptionSQL);
                                    errorMessage = ExceptionSQL.Message;
                                    if (errorMessage.IndexOf("\r\n") > 0)
                                        errorMessage = ExceptionSQL.Message.Substring(0, ExceptionSQL.Message.IndexOf("\r\n"));
                                }
                            }                            
                        }
                        else
                        {
                            // RetVal stays false here, and no row is written.
                            errorMessage = "The authentication method of the selected SQL Login could not be determined.";
                        }
                    }
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Check to see if a given company name is valid
        /// </summary>
        /// <param name="companyName">Company (database) name to validate</param>
        /// <param name="reason">output string describing why the name is not valid</param>
        internal static IsValidDatabaseNameResult IsValidCompanyName(string companyName, out string reason)
        {
            // This one message is returned for every character rule below, including the
            // apostrophe and bracket checks.
            string charRestricitonsForCompanyNames = @"The following characters are not allowed: " + " < > [ ] : " + "\" ' / \\ | ? * ";
            string[] reservedNames = { "master", "model", "msdb", "tempdb" };
            // The reserved-name check is case-insensitive, so "Master" or "TEMPDB" are rejected
            // too.
            if (reservedNames.Contains(companyName.ToLower()))
            {
                reason = string.Format("The database name '{0}' is reserved for SQL Server internal use.", companyName.ToLower());
                return IsValidDatabaseNameResult.ReservedForSql;
            }

            if (companyName.Equals("SageApplicationTelemetry", StringComparison.OrdinalIgnoreCase))
            {
                reason = "The database name 'SageApplicationTelemetry' is reserved for Sage internal use.";
                return IsValidDatabaseNameResult.SageAppTel;
            }

            // Are all the characters in the string a valid file name
            if (PathUtils.IsValidPathAndFileName(companyName) == false ||
                companyName.Contains(System.IO.Path.DirectorySeparatorChar) ||
                companyName.Contains(System.IO.Path.AltDirectorySeparatorChar) ||
                companyName.Contains(System.IO.Path.VolumeSeparatorChar))
            {
                reason = charRestricitonsForCompanyNames;
                return IsValidDatabaseNameResult.InvalidPathCharacter;
            }

            // Apostrophes and brackets are rejected even if the path check allows them.
            char[] illegalChars = { '\'', '[', ']' };
            foreach (char illegalChar in illegalChars)
            {
                if (companyName.Contains(illegalChar))
                {
                    reason = charRestricitonsForCompanyNames;
                    return IsValidDatabaseNameResult.ContainsApostropheOrBrackets;
                }
            }

            foreach (char c in companyName)
            {
                // Only printable ASCII from space (32) to tilde (126) is allowed, so tabs and
                // accented letters both fail here.
                if ((c < 32) || (c > 126))
                {
                    reason = "Only characters found on the standard English keyboard are permitted.";
                    return IsValidDatabaseNameResult.ContainsAccentedLetters;
                }
            }

            // Checks run in a fixed order and only the first failing rule is reported.
            if (companyName.EndsWith("."))
            {
                reason = "A company name cannot end with a period.";
                return IsValidDatabaseNameResult.EndsWithPeriod;
            }

            reason = "";
            return IsValidDatabaseNameResult.OK;
        }

        /// <summary>
        /// Checks the USRLST table to see if the given login already exist
        /// </summary>
        /// <param name="databaseName">Company (database) name to check whether the login exists as a user</param>
        /// <param name="login">Login to see if it exists in the given company</param>
        internal static bool LoginExistsAsUserInCompany(string databaseName, string login)
        {
            using (Database Data = Program.ConnectedServer.GetDatabase(databaseName))
            using (Connection Connect = Data.CreateConnection())
            using (Command Comm = Connect.CreateCommand())
            {
                Comm.SetParameter("userName", login);
                // Any matching row counts; the ORDER BY has no effect on the result.
                using (Reader Reader = Comm.ExecuteQuery("SELECT [_idnum] FROM [usrlst] WHERE [usrnme] = @userName ORDER BY [_idnum]"))
                {
                    if (Reader.Read())
                        return true;    // user found for this database
                }
            }

            return false;
        }

        /// <summary>
        /// Remove RalviZoWebUser from usrlst to ensure no other users add a duplicate RalviZoWebUser
        /// This satisifies the software's need to know there is only one web user
        /// </summary>
        /// <param name="databaseName">Company (database) name to attempt to remove API user from</param>
        /// <param name="usrnme">User account to remove</param>
        /// <param name="error">Error that occured during removal</param>
        internal static bool RemoveApiUserFromCompany(string databaseName, string usrnme, out string error)
        {
            bool success = false;
            error = string.Empty;
            using (Database srcDb = Program.ConnectedServer.GetDatabase(databaseName))
            {
                // The result and error come straight from TryDeleteFromUsrLst.
                success = srcDb.TryDeleteFromUsrLst(usrnme, out error);
            }
            return success;
        }

        /// <summary>
        /// Ensures the RalviZoWebUser is in the web api user group and has a usrlst entry with the expected UsrPasswH
        /// </summary>
        /// <param name="databaseName">Company (database) name to upsert or insert the RalviZoWebUser</param>
        /// <param name="apiUser">User account name</param>
        /// <param name="password">Password for the account</param>
        /// <param name="error">Error that occured during create and insert</param>
        internal static bool UpsertApiUserToCompany(string databaseName, string apiUser, string password, out string error)
        {
            bool success = false;
            error = string.Empty;
            using (Database srcDb = Program.ConnectedServer.GetDatabase(databaseName))
            {
                int groupNumber = 0;
                // Each step runs only if the previous one succeeded, and error holds the message
                // of the first step that failed.
                if (srcDb.TryGetOrCreateAPIGroup(out groupNumber, out error))
                {
                    // The existing row is deleted before inserting so only one entry for the API
                    // user remains.
                    if (srcDb.TryDeleteFromUsrLst(apiUser, out error))
                    {
                        success = srcDb.TryInsertApiUser(apiUser, password, groupNumber, out error);
                    }
                }
            }

            return success;
        }
    }
}
