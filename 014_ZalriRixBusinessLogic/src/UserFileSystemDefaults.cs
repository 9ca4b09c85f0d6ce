/*
 * Remembers each user's folders for direct deposit, positive pay, report and drag-and-drop
 * attachment files as MscTbl records. Each kind has a private key builder, a getter and a saver.
 * The getter and the saver pass the same key through Str_Pad_Wrd with width 150 and upper-case it,
 * so a folder saved for a user is found again whatever the case of the user name. Getters may fall
 * back to a folder under the company data folder, warn the user, or create the folder. Savers
 * ignore an empty folder and log any exception instead of throwing.
 */
using System;

using System.IO;

using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;


namespace ZalriRix.BusinessLogic
{
    public class UserFileSystemDefaults
    {
        #region Direct Deposit

        /// <summary>
        /// User "user1" with subfolder "Payroll" gives "DirectDepPath_Payroll-user1", which becomes
        /// "DIRECTDEPPATH_PAYROLL-USER1" after padding and upper-casing; unlike the other keys,
        /// this one puts an underscore before the subfolder.
        /// </summary>
        private static string GetSearchStringForDirectDeposit(string userName, string subfolderName)
        {
            return "DirectDepPath_" + subfolderName + "-" + userName;
        }

        public static string GetUsersDefaultFolderForDirectDeposit(Connection connection, string userName, string subfolderName)
        {
            string directory = MiddleMan.GetField(connection, "MscTbl", "DtaLin",
                MBString.Str_Pad_Wrd(GetSearchStringForDirectDeposit(userName, subfolderName), 150, false).ToUpper(), "dtanme");
            if (directory.Length == 0)
            {
                // With no stored folder, defaults to Direct Deposit\<subfolder> under the company
                // data folder.
                directory = Path.Combine(PathHelper.CompanyDataFolderUNC, "Direct Deposit", subfolderName.ToString());
            }

            // Only the parent of the folder is tested, e.g. for ...\Direct Deposit\Payroll it
            // tests ...\Direct Deposit. For the payroll subfolder, in any case, a missing parent
            // shows the warning and empties the result. Other subfolders get the path back even if
            // it does not exist.
            string directoryName = Path.GetDirectoryName(directory);
            if (!Directory.Exists(directoryName) && subfolderName.ToUpper() == "PAYROLL")
            {
                MBMessageBox.mbMsgBox("Warning: These files contain sensitive payroll and employee information. When selecting a folder to store electronic banking files, choose a secure location.");
                directory = string.Empty;
            }

            return directory;
        }

        /// <summary>
        /// Writes the folder in its own transaction and commits it; an empty folder writes nothing,
        /// and an exception is logged and swallowed, so the caller gets no signal that the save
        /// failed.
        /// </summary>
        public static void SaveUsersFolderForDirectDeposit(Connection connection, string userName, string subfolderName, string folder)
        {
            if (folder.Length > 0)
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", folder,
                            MBString.Str_Pad_Wrd(GetSearchStringForDirectDeposit(userName, subfolderName), 150, false).ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    Log.Exception(exception,"","");
                }
            }
        }

        #endregion

        #region Positive Pay

        private static string GetSearchStringForPositivePay(string userName)
        {
            return "PositivePayPath-" + userName;
        }

        /// <summary>
        /// Has no default location: when nothing is stored it warns and returns the empty string,
        /// leaving the choice to the caller.
        /// </summary>
        public static string GetUsersDefaultFolderForPositivePay(Connection connection, string userName)
        {
            string directory = MiddleMan.GetField(connection, "MscTbl", "DtaLin",
                MBString.Str_Pad_Wrd(GetSearchStringForPositivePay(userName), 150, false).ToUpper(), "dtanme");
            if (directory.Length == 0)
            {
                MBMessageBox.mbMsgBox("Warning: These files contain sensitive information. When selecting a folder to store positive pay files, choose a secure location.");
            }
            return directory;
        }

        /// <summary>
        /// Same save pattern as the direct deposit saver, under the positive pay key.
        /// </summary>
        public static void SaveUsersFolderForPositivePay(Connection connection, string userName, string folder)
        {
            if (folder.Length > 0)
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", folder,
                            MBString.Str_Pad_Wrd(GetSearchStringForPositivePay(userName), 150, false).ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    Log.Exception(exception, "", "");
                }
            }
        }
        
        #endregion

        #region Reports Selection Folder Defaults

        private static string GetSearchStringForReports(string userName)
        {
            return "ReportsPath-" + userName;
        }

        public static string GetUsersDefaultFolderForReports(Connection connection, string userName)
        {
            string directory = MiddleMan.GetField(connection, "MscTbl", "DtaLin",
                MBString.Str_Pad_Wrd(GetSearchStringForReports(userName), 150, false).ToUpper(), "dtanme");
            if (directory.Length == 0)
            {
                // Falls back to a Reports folder under the company data folder.
                directory = Path.Combine(PathHelper.CompanyDataFolderUNC, "Reports");
            }

            try
            {
                // Creates the stored or default folder so it exists before use; a failure is
                // logged and the path is still returned.
                Directory.CreateDirectory(directory);
            }
            catch (Exception exception)
            {
                Log.Exception(exception, "", "");
            }
            return directory;
        }

        public static void SaveUsersFolderForReports(Connection connection, string userName, string folder)
        {
            if (folder.Length > 0)
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", folder,
                            MBString.Str_Pad_Wrd(GetSearchStringForReports(userName), 150, false).ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    Log.Exception(exception, "", "");
                }
            }
        }

        #endregion

        #region Drag and Drop Attachment

        private static string GetSearchStringForDragDropAttachment(string userName)
        {
            return "DropNonFileAttachPath-" + userName;
        }

        /// <summary>
        /// Returns the stored folder as read, with no fallback folder and no warning.
        /// </summary>
        public static string GetUsersDefaultFolderForDragDropAttachment(Connection connection, string userName)
        {
            string directory = MiddleMan.GetField(connection, "MscTbl", "DtaLin",
                MBString.Str_Pad_Wrd(GetSearchStringForDragDropAttachment(userName), 150, false).ToUpper(), "dtanme");
            return directory;
        }

        public static void SaveUsersFolderForDragDropAttachment(Connection connection, string userName, string folder)
        {
            if (folder.Length > 0)
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", folder,
                            MBString.Str_Pad_Wrd(GetSearchStringForDragDropAttachment(userName), 150, false).ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    Log.Exception(exception, "", "");
                }
            }
        }

        #endregion

    }
}
