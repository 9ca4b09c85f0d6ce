using System;
using System.Collections.Generic;
using System.IO;

using NorveTor.SQL;
using ZalriRix;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRixService.SharedWithWebApi;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Defines operations for attachments in Sage Contractor.
    /// </summary>
    /// <remarks>This class manages the deletion of attachments in the Sage Contractor application. 
    /// It provides methods to delete attachments associated with a specific owner, both by owner ID and with the option 
    /// to delete all attachments for a table. All operations are performed within a transaction context to ensure consistency and rollback 
    /// capability in case of errors.</remarks>
    public static class AttachmentsManager
    {
        /// <summary>
        /// Handles the removal of all attachments for the specified owner record.
        /// </summary>
        /// <param name="transaction">The transaction the attachments are removed in.</param>
        /// <param name="ownerTable">The table that the attachments are associated with.</param>
        /// <param name="ownerRecord">The record in ownerTable of the attachments.</param>
        public static void DeleteAttachments(Transaction transaction, string ownerTable, decimal ownerRecord)
        {
            // Removes only the attachments of this one record, not every attachment of the table.
            DeleteAttachments(transaction, ownerTable, ownerRecord, false);
        }
        /// <summary>
        /// Handles the removal of all attachments for the specified owner record or table.
        /// </summary>
        /// <param name="transaction">The transaction the attachments are removed in.</param>
        /// <param name="ownerTable">The table that the attachments are associated with.</param>
        /// <param name="ownerRecord">The record in ownerTable of the attachments.</param>
        /// <param name="removeAll">Determines whether to remove records for the ownerTable with all owner records or for that recnum in the ownerTable.</param>
        public static void DeleteAttachments(Transaction transaction, string ownerTable, decimal ownerRecord, bool removeAll)
        {
            // Get List of what we want to need to retrieve user may want all rows of a table or just one recnum passed in with the table name.
            string fields = "recnum";
            string[] row = new string[2];
            string whereClause = string.Empty;
            decimal aDetNum = 0;
            // Single quotes are doubled so that the table name cannot end the SQL string literal
            // early. A null table name becomes an empty string and matches only rows with a blank
            // table name.
            string safeOwnerTable = (ownerTable ?? string.Empty).Replace("'", "''");

            if (removeAll)
            {
                // The literal keeps a space before its closing quote. Removing it changes which
                // stored table names match.
                whereClause = "Select " + fields + " from atchmt where tblnme = '" + safeOwnerTable + " '";
            }
            else
            {
                // ownerRecord is a decimal written with ToString, so it goes into the query as a
                // number and needs no quoting.
                whereClause = "Select " + fields + " from atchmt where tblnme = '" + safeOwnerTable + " ' And atchmt.tblrec = " + ownerRecord.ToString();
            }
              
            RowData attchmtList = MiddleMan.ReadData(transaction, whereClause);

            List<string> attchList = attchmtList.GetFieldData();

            if (attchList.Count > 0)
            {
                List<string> dirToBeRemoved = new List<string>();

                // Loop through each row to SetUp Transaction
                foreach (string attchEntry in attchList)
                {
                    row = MBString.ConvertToStringArray(attchEntry);

                    // row[1] holds the selected recnum. It is used as the key for both attdtl and
                    // atchmt.
                    aDetNum = MBString.Str_Num_Val(row[1]);

                    // The target is read before the attdtl record is deleted. Once that row is
                    // gone, the lookup would return nothing and the folder could not be found.
                    string target = MiddleMan.GetField(transaction, "attdtl", "target", aDetNum.ToString(), "recnum");

                    dirToBeRemoved.Add(target);

                    Dictionary<string, string> attDtlKeyValuePair = new System.Collections.Generic.Dictionary<string, string>();
                    attDtlKeyValuePair.Add("recnum", aDetNum.ToString());

                    MiddleMan.DeleteRecord(transaction, "attdtl", attDtlKeyValuePair);

                    // The atchmt row with the same recnum is removed after its detail row, so no
                    // atchmt row outlives its attdtl row within this loop.
                    string whereClauseforDel = "Select recnum from atchmt Where recnum = " + aDetNum.ToString();
                    MiddleMan.DeleteRecords(transaction, whereClauseforDel);
                }

                // Execute our Remove folder
                foreach (string dir in dirToBeRemoved)
                {
                    // Folders are only queued here after every record is deleted. The transaction
                    // destroys them on commit, so a rollback leaves the files in place.
                    RemoveAttachedDirectory(transaction, dir);
                }
            }
        }

        /// <summary>
        /// Attempts to remove the attached folder if present.
        /// </summary>
        /// <param name="transaction">The transaction that removes the directory on commit</param>
        /// <param name="target">The attachments directory</param>
        private static void RemoveAttachedDirectory(Transaction transaction, string target)
        {
            // Only relative targets under Attachments are touched. Any other target is ignored and
            // nothing on disk is removed for it.
            if (target.StartsWith("Attachments"))
            {
                #region Validations and Commit

                target = Path.Combine(PathHelper.CompanyDataFolderUNC, target);

                // The target names a file, but the whole directory that holds it is destroyed.
                // Every file in that folder goes with it.
                if ((File.Exists(target) == true) && PathUtils.IsValidPathAndFileName(target))
                {
                    try
                    {
                        transaction.DestroyDirectoryOnCommit(Path.GetDirectoryName(target));
                    }
                    catch (Exception exp)
                    {
                        // If the directory cannot be deleted we will try to log it in a file in the attachments folder and allow the program to continue on
                        // This can be cleaned up on updates later, as the issue seems to be intermittent causing file to be left behind even though it is in the list of attachments
                        // and should have been removed
                        Log.Exception(exp, "", "");
                        // A failure to queue the directory is logged, and the path is appended to
                        // a log file. A failure to write that log is only logged too, so the
                        // delete still carries on.
                        try
                        {
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(Path.Combine(PathHelper.CompanyDataFolderUNC,"Attachments\\AttachmentRemovalError.log"), true, System.Text.Encoding.Default))
                            {
                                writer.WriteLine(target);
                            }
                        }
                        catch (Exception exp2)
                        {
                         Log.Exception(exp2, "", "");
                        }
                    }
                }

                #endregion
            }
        }
    }
}
