/*
 * Prepares a newly created company database that is a copy of another company, and copies the
 * source company's share files into the new share. InitializeNewDatabase reloads the cached column
 * and field metadata for the new database, gives it a fresh GUID and creator properties, and sets
 * the copy-in-progress flag. ClearTablesAndFields then works inside the caller's transaction: it
 * resets selected balance fields to their defaults, deletes special rows, empties the zap-list
 * tables while reseeding identities, and truncates the payroll snapshot tables. CopyFiles copies
 * grid and takeoff files plus four image folders. CopyAttachments reads atchmt and attdtl from the
 * source database and rebuilds those records and their files in the new one, skipping attachments
 * that belong to tables on the zap list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ZalriRix.DataAccess;
using ZalriRix.DataVerification;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.SQL;
using ZalriRix.DatabaseAdministration.Migration_Tab;
using ZalriRix.BusinessLogic;

namespace ZalriRix.DatabaseAdministration.Deployment_Tab
{
    /// <summary>
    /// CBD 8513 Calls needed for this new database.
    /// </summary>
    internal static class CopyCompanyUtilities
    {
        /// <summary>
        /// Every step takes the database from the transaction's connection, so the caches, the
        /// extended properties and the flag all target the new database. The flag is set last,
        /// after the metadata caches and the properties are in place.
        /// </summary>
        internal static void InitializeNewDatabase(Transaction transaction)
        {
            MiddleMan.LoadStaticColumnProperties(transaction.Connection.Database);
            // CBD 15950 field info cache was created in the new database's cmpany transaction.
            // Now clear field info cache because this copied database has a different set of fields.
            MiddleMan.LoadStaticFieldProperties(transaction.Connection.Database);

            SetDatabaseExtendedProperties(transaction.Connection.Database);

            // Runs in the caller's transaction and throws unless dbprps holds exactly one row, so
            // the new database must already have its single dbprps row at this point.
            SetCopyInProgressFlag(transaction, true);
        }

        /// <summary>
        /// Reads the values on its own connection, created from the database rather than taken from
        /// the caller's transaction, and closes it before writing any property.
        /// </summary>
        private static void SetDatabaseExtendedProperties(Database database)
        {
            Guid newGuid;
            string hostName = string.Empty;
            string appName = string.Empty;

            using (var connection = database.CreateConnection())
            {
                using (var command = connection.CreateCommand())
                {
                    // NEWID() gives the copy a GUID of its own, so it does not carry the source's
                    // GUID. HOST_NAME() and APP_NAME() report the client session of this
                    // connection, which belongs to the process running the copy.
                    newGuid = (Guid)command.ExecuteScalar("SELECT NEWID()");
                    hostName = (string)command.ExecuteScalar("SELECT HOST_NAME()");
                    appName = (string)command.ExecuteScalar("SELECT APP_NAME()");
                }
            }

            // The GUID is stored as its string form under the common database-GUID property name.
            database.SetExtendedProperty("Sage.Common.DatabaseGuid", newGuid.ToString());
            database.SetExtendedProperty("Sage.Common.CreatedBy.HOSTNAME", hostName); // hostname of the machine creating the database
            database.SetExtendedProperty("Sage.Common.CreatedBy.APPNAME", appName); // name of the exe creating the database

            // CBD 12192 initialize backup/maintenance properties
            database.SetLastBackup(null);
            // Passing null to both setters resets these values for the new database.
            database.SetLastMaintenance(null);
        }

        /// <summary>
        /// Clean up those tables and fields. Same lists as BuildSQLServer.SetInitialTableContents
        /// </summary>
        /// <param name="transaction"></param>
        internal static void ClearTablesAndFields(Transaction transaction)
        {
            // The four steps share one transaction and run in a fixed order: field resets,
            // special-table deletes, the zap pass (which ends by rebuilding period status
            // records), then snapshot truncation.
            RemoveTransactionalData(transaction);

            //Clean the "Specific" tables
            CleanSpecialTables(transaction);

            ZapTables(transaction);

            ClearAllPayrollSnapShotTables(transaction);
        }

        /// <summary>
        /// Resets each listed field to its column DEFAULT in every row, issuing one UPDATE per
        /// table and field pair on a single reused command. A table with no case in
        /// GetFieldsToClearList produces no statements. For example, lgrsub produces three UPDATEs,
        /// one each for begbal, endbal and strbal.
        /// </summary>
        private static void RemoveTransactionalData(Transaction transaction)
        {
            using (var command = transaction.CreateCommand())
            {
                // Tables to clean
                List<string> tablesToClean = GetTablesToCleanList();
                foreach (string table in tablesToClean)
                {
                    List<string> fieldsToClean = GetFieldsToClearList(table);
                    foreach (string fieldToClean in fieldsToClean)
                    {
                        // Both names are bracket-escaped before they go inside [ ], and WHERE
                        // (1=1) makes each update cover all rows.
                        command.ExecuteNonQuery(string.Format("UPDATE [{0}] SET [{1}] = DEFAULT WHERE (1=1)",
                            table.EscapeBrackets(),
                            fieldToClean.EscapeBrackets()));
                    }
                }
            }

        }

        /// <summary>
        /// Deletes rows that the zap list cannot handle, because these tables must keep part of
        /// their data.
        /// </summary>
        private static void CleanSpecialTables(Transaction transaction)
        {
            using (var command = transaction.CreateCommand())
            {
                // vndcrt is a modulized table that has a jobnum field (bad design) and vndcrt is not in the zap list
                if (MiddleMan.FieldExists("vndcrt", "jobnum"))
                {
                    // Only rows with a jobnum above zero are deleted. Rows whose jobnum is zero or
                    // less stay, and the table is skipped entirely when the field check fails.
                    command.ExecuteNonQuery("DELETE FROM [vndcrt] WHERE [jobnum] > 0");
                }
            }

            // Only remove subcontractor entries
            try
            {
                using (var command = transaction.CreateCommand())
                {
                    // A row is deleted only when three conditions hold. Its control account
                    // (lgract matched on ctract) must have acttyp 3 and jobsub 1. At least one
                    // actrec row must share its recnum with pstwip 1. Every other subaccount row
                    // stays, with its balances already reset by RemoveTransactionalData.
                    command.ExecuteNonQuery(
@"
                    DELETE FROM [lgrsub]
                    WHERE [_idnum] IN
                    (
                        SELECT [lgrsub].[_idnum]
                        FROM [lgrsub]
                        JOIN [lgract] ON [lgract].[recnum] = [lgrsub].[ctract]
                        WHERE
                            [lgract].[acttyp] = 3 AND
                            [lgract].[jobsub] = 1 AND
                            (SELECT COUNT(*) FROM [actrec] WHERE [actrec].[recnum] = [lgrsub].[recnum] AND [actrec].[pstwip] = 1) > 0
                    )
                    ");
                }
            }
            catch (Exception ex)
            {
                // A failure of the lgrsub delete is logged and not rethrown, so ZapTables and the
                // snapshot truncation still run.
                Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Empties every table on the zap list that appears in one of the four table sets, handling
        /// each parent's child tables before the parent. Identity columns are reseeded so that new
        /// rows start again from the bottom. After all deletes, period status records are rebuilt
        /// for the current fiscal year.
        /// </summary>
        private static void ZapTables(Transaction transaction)
        {
            List<string> tablesToZap = GetTablesToZapList();

            using (var command = transaction.CreateCommand())
            {
                string[] allTables = new string[0];
                // The sets are walked from the final set back to the first. Inside each set,
                // tables are walked from last to first, which is the reverse of the listed order.
                for (int i=1; i<=4; i++) // One-based for obvious reasons
                {
                    if (i == 1)
                    {
                        // allTables is replaced on each pass, so only one set is held at a time.
                        allTables = Tables.GetFinalSet(); // this set is just incase all others previously failed        
                    }
                    else if (i == 2)
                    {
                        allTables = Tables.GetThirdSet();
                    }
                    else if (i == 3)
                    {
                        allTables = Tables.GetSecondSet();
                    }
                    else
                    {
                        allTables = Tables.GetFirstSet();
                    }

                    // Counts down to index 0. An empty set skips the loop.
                    for (int index = allTables.Count() - 1; index >= 0; index--)
                    {
                        // Figure out if the table needs to be removed entirely
                        bool removeTable = tablesToZap.Contains(allTables[index]);

                        // Get child tables for this table, we need to process child IDENTITY columns
                        List<string> childTables = Tables.GetChildTables(allTables[index]);

                        // Child tables are deleted before their parent. A child is emptied when
                        // either the parent or the child itself is on the zap list, so children of
                        // a zapped parent are cleared even when they are not listed themselves.
                        bool processChildTables = childTables.Count > 0;

                        // CBD 14149 - Fixed DBCC RESEED to correctly reset table identities in a copied database
                        bool tableHasIdentityColumn = false;
                        bool hasRecord = false;
                        decimal lastId = 0m;

                        if (processChildTables)
                        {
                            // Process the child tables first because of foreign key constraints
                            foreach (string childTable in childTables)
                            {
                                // Save child table info
                                tableHasIdentityColumn = MiddleMan.identityFields.ContainsKey(childTable);

                                // This is an optimization, to save us some processing time.  Normally, we would blindly delete
                                // the table, but how progressed can "prstrn" records be?  Sure, there are many of those records
                                // in a database, but we don't need to process it if the parent table is removed entirely.
                                if (removeTable || tablesToZap.Contains(childTable))
                                {
                                    if (tableHasIdentityColumn)
                                    {
                                        // Row presence and the last identity value are read before
                                        // the delete, because the delete removes the evidence.
                                        // IDENT_CURRENT returns a numeric value that is cast to
                                        // decimal. The reads only run for tables found in
                                        // MiddleMan.identityFields.
                                        hasRecord = (bool)command.ExecuteScalar(string.Format("SELECT CAST(COUNT(*) as bit) FROM [{0}]", childTable.EscapeBrackets()));
                                        lastId = (decimal)command.ExecuteScalar(string.Format("SELECT IDENT_CURRENT ('{0}')", childTable.EscapeBrackets()));
                                    }

                                    command.ExecuteNonQuery(string.Format("DELETE FROM [{0}] WHERE (1=1)", childTable.EscapeBrackets()));

                                    // CBD 14149
                                    if (tableHasIdentityColumn)
                                    {
                                        // Reseeds when the table had rows or its identity had
                                        // moved past 1. Example: rows up to id 57 give hasRecord
                                        // true and lastId 57, so the table is reseeded to 0. A
                                        // table whose identity still reports 1 and that had no
                                        // rows is left alone.
                                        if (hasRecord || lastId > 1)
                                        {
                                            command.ExecuteNonQuery(string.Format("DBCC CHECKIDENT ([{0}], RESEED, 0)", childTable.EscapeBrackets()));
                                        }
                                    }
                                }
                            }
                        }

                        // The parent is deleted only when it is on the zap list itself. Its child
                        // tables may already have been emptied above even when it is not.
                        if (tablesToZap.Contains(allTables[index]))
                        {
                            // Save table info
                            tableHasIdentityColumn = MiddleMan.identityFields.ContainsKey(allTables[index]);
                            // The identity flag and the two readings are reset from this table.
                            // Values left over from the child loop are never read here unless the
                            // flag is true again.
                            if (tableHasIdentityColumn)
                            {
                                hasRecord = (bool)command.ExecuteScalar(string.Format("SELECT CAST(COUNT(*) as bit) FROM [{0}]", allTables[index].EscapeBrackets()));
                                lastId = (decimal)command.ExecuteScalar(string.Format("SELECT IDENT_CURRENT ('{0}')", allTables[index].EscapeBrackets()));
                            }

                            try
                            {
                                // The delete-lock trigger on cmpany is disabled around the delete,
                                // because the cmpany row has to be removed here.
                                if (allTables[index] == "cmpany")
                                {
                                    command.ExecuteNonQuery("DISABLE TRIGGER [dbo].[TRAD:dbo.cmpany_DeleteLOCK] ON [dbo].[cmpany]");
                                }

                                // CBD 6970 Deliverable 3 & 4 - Allow only 1 DBCC RESEED against a table in a given processing run
                                command.ExecuteNonQuery(string.Format("DELETE FROM [{0}] WHERE (1=1)", allTables[index].EscapeBrackets()));

                                // CBD 14149
                                if (tableHasIdentityColumn)
                                {
                                    // When the table was already emptied earlier in the run, for
                                    // example as a child table, there are no rows to find. After a
                                    // reseed to 0 its identity reads 0, which fails lastId > 1, so
                                    // a second reseed does not happen.
                                    if (hasRecord || lastId > 1)
                                    {
                                        command.ExecuteNonQuery(string.Format("DBCC CHECKIDENT ([{0}], RESEED, 0)", allTables[index].EscapeBrackets()));
                                    }
                                }
                            }
                            finally
                            {
                                // In finally, so the cmpany trigger is re-enabled even when the
                                // delete or the reseed throws.
                                if (allTables[index] == "cmpany")
                                {
                                    command.ExecuteNonQuery("ENABLE TRIGGER [dbo].[TRAD:dbo.cmpany_DeleteLOCK] ON [dbo].[cmpany]");
                                }
                            }
                        }
                    }
                }
            }

            // CBD 12218 initialize the period management records
            int currentPeriod = 0;
            int currentFiscalYear = 0;
            // Runs only after every set has been processed, on the same transaction. It reads the
            // current period and fiscal year through PeriodHelperLite, and both stay 0 unless the
            // call sets them.
            PeriodHelperLite.GetCurrentPeriodAndFiscalYear(transaction, out currentPeriod, out currentFiscalYear);
            // don't initialize the records if the periodMgmt table is empty
            if (currentFiscalYear != 0)
            {
                // The records are rebuilt for the current fiscal year and period with an empty
                // status dictionary.
                PeriodHelperLite.InitializePeriodStatusRecords(transaction, currentFiscalYear, currentPeriod, new Dictionary<int, PeriodHelperLite.PeriodPostingStatus>());
            }
        }

        /// <summary>
        /// Empties every payroll snapshot table named by SnapShot in the dbo_SnapShot schema.
        /// TRUNCATE removes all rows, so no WHERE clause or reseed step is needed.
        /// </summary>
        private static void ClearAllPayrollSnapShotTables(Transaction transaction)
        {
            List<string> payrollSnapshotTables = SnapShot.GetSnapShotTables();

            using (var command = transaction.CreateCommand())
            {
                foreach (string snapshotTable in payrollSnapshotTables)
                {
                    // Only the table name comes from the list. The schema is fixed, and the name
                    // is bracket-escaped.
                    command.ExecuteNonQuery(string.Format("TRUNCATE TABLE [dbo_SnapShot].[{0}]", snapshotTable.EscapeBrackets()));
                }
            }
        }

        /// <summary>
        /// Builds a new list on each call. It serves ZapTables and CopyAttachments through
        /// Contains, which compares names exactly, so the entries must match the casing of the
        /// names coming from Tables and from atchmt.tblnme.
        /// </summary>
        private static List<string> GetTablesToZapList()
        {
            List<string> tableList = new List<string>();
            tableList.Add("acpinv");
            tableList.Add("acppmt");
            tableList.Add("acrinv");
            tableList.Add("acrhst");
            tableList.Add("acrpmt");
            tableList.Add("actrec");
            tableList.Add("aiafrm");
            tableList.Add("aialin");
            tableList.Add("alerts");
            tableList.Add("altscd");
            tableList.Add("apipay");
            tableList.Add("apivln");
            tableList.Add("arivln");
            tableList.Add("artxdt");
            tableList.Add("atchmt");
            tableList.Add("attdtl");
            tableList.Add("bdglin");
            tableList.Add("biditm");
            tableList.Add("bnklin");
            tableList.Add("bnkrec");
            tableList.Add("bnktrn");
            tableList.Add("bnkrec");
            tableList.Add("budget");
            tableList.Add("calend");
            tableList.Add("calnte");
            tableList.Add("clndoc");
            tableList.Add("clneml");
            tableList.Add("cmpany");
            tableList.Add("coratc");
            tableList.Add("coresp");
            tableList.Add("cratax");
            tableList.Add("crdlin");
            tableList.Add("crdrec");
            tableList.Add("crdrec");
            tableList.Add("cscpln");
            tableList.Add("cstcmp");
            tableList.Add("dshdft");
            tableList.Add("dlypyr");
            tableList.Add("emllst");
            tableList.Add("emptme");
            tableList.Add("eqpcst");
            tableList.Add("eqprvw");
            tableList.Add("faxlst");
            tableList.Add("fdrpeq");
            tableList.Add("fdrpin");
            tableList.Add("fdrpln");
            tableList.Add("fdrpmt");
            tableList.Add("fdrpor");
            tableList.Add("fdrpsb");
            tableList.Add("fdrpun");
            tableList.Add("fldrpt");
            tableList.Add("glbvar");
            tableList.Add("hrcpln");
            tableList.Add("hrscmp");
            tableList.Add("invhst");
            tableList.Add("invout");
            tableList.Add("invqty");
            tableList.Add("invser");
            tableList.Add("invbal");
            tableList.Add("invalc");
            tableList.Add("invtln");
            tableList.Add("jobcnt");
            tableList.Add("jobdoc");
            tableList.Add("jobeml");
            tableList.Add("jobcst");
            tableList.Add("jobmnu");
            tableList.Add("jobpgp");
            tableList.Add("jobphs");
            tableList.Add("lgrbal");
            tableList.Add("lgrtrn");
            tableList.Add("lgtnln");
            tableList.Add("lonfrm");
            tableList.Add("lonlin");
            tableList.Add("mscfld");
            tableList.Add("payrec");
            tableList.Add("pchlst");
            tableList.Add("pchord");
            tableList.Add("pclsln");
            tableList.Add("pcorat");
            tableList.Add("pcorln");
            tableList.Add("plnrcd");
            tableList.Add("plnrcv");
            tableList.Add("pmcgat");
            tableList.Add("pmcgln");
            tableList.Add("pnrcln");
            tableList.Add("pralem");
            tableList.Add("prdsts");
            tableList.Add("prelen");
            tableList.Add("prgalt");
            tableList.Add("prichk");
            tableList.Add("pricrd");
            tableList.Add("privnd");
            tableList.Add("prmchg");
            tableList.Add("propsl");
            tableList.Add("prplin");
            tableList.Add("pstpyr");
            tableList.Add("ptotkf");
            tableList.Add("rcapeq");
            tableList.Add("rcapjb");
            tableList.Add("rcapln");
            tableList.Add("rcareq");
            tableList.Add("rcarjb");
            tableList.Add("rcarln");
            tableList.Add("rcccrd");
            tableList.Add("rcceqp");
            tableList.Add("rccjob");
            tableList.Add("rccpay");
            tableList.Add("rccrec");
            tableList.Add("rcctrn");
            tableList.Add("rctnln");
            tableList.Add("remids");
            tableList.Add("reqinf");
            tableList.Add("reqprp");
            tableList.Add("routin");
            tableList.Add("rptscd");
            tableList.Add("rqifat");
            tableList.Add("rqprat");
            tableList.Add("rqprln");
            tableList.Add("sbcgln");
            tableList.Add("sbcnat");
            tableList.Add("sbcnln");
            tableList.Add("sbmtln");
            tableList.Add("scdlen");
            tableList.Add("scdpay");
            tableList.Add("schdte");
            tableList.Add("schedl");
            tableList.Add("schemp");
            tableList.Add("scheqp");
            tableList.Add("schlin");
            tableList.Add("schprd");
            tableList.Add("schsub");
            tableList.Add("srcneq");
            tableList.Add("srcnlc");
            tableList.Add("srtxdt");
            tableList.Add("srvcnt");
            tableList.Add("srveqp");
            tableList.Add("srvhst");
            tableList.Add("srvinv");
            tableList.Add("srvlin");
            tableList.Add("srvpmt");
            tableList.Add("srvrte");
            tableList.Add("srvsch");
            tableList.Add("stetax");
            tableList.Add("stskhr");
            tableList.Add("subbal");
            tableList.Add("subcon");
            tableList.Add("submtl");
            tableList.Add("timmat");
            tableList.Add("tkflin");
            tableList.Add("tmcddd");
            tableList.Add("tmcdln");
            tableList.Add("tmcdtx");
            tableList.Add("tmplte");
            tableList.Add("tnmtln");
            tableList.Add("trnmtl");
            tableList.Add("uncpln");
            tableList.Add("unprln");
            tableList.Add("untbll");
            tableList.Add("untcmp");
            tableList.Add("untlin");
            tableList.Add("untprp");
            tableList.Add("vndbal");
            tableList.Add("vnddoc");
            tableList.Add("vndeml");
            tableList.Add("vndytd");
            return tableList;
        }

        /// <summary>
        /// Tables whose rows are kept but whose listed fields are reset to defaults. Each name
        /// needs a case in GetFieldsToClearList, or nothing is reset for it.
        /// </summary>
        private static List<string> GetTablesToCleanList()
        {
            List<string> tableList = new List<string>();
            tableList.Add("actpay");
            tableList.Add("altqry");
            tableList.Add("cstcde");
            tableList.Add("dbprps");
            tableList.Add("employ");
            tableList.Add("empqtd");
            tableList.Add("eqpmnt");
            tableList.Add("lgract");
            tableList.Add("lgrsub");
            tableList.Add("reccln");
            tableList.Add("tkfprt");
            return tableList;
        }

        private static List<string> GetFieldsToClearList(string table)
        {
            List<string> fieldList = new List<string>();
            // The table name is lowercased before matching, so the lookup ignores case. An
            // unmatched name falls through and returns an empty list.
            switch (table.ToLower())
            {
                case "actpay":
                    fieldList.AddRange(new string[] { "begbal", "endbal" });
                    break;
                case "altqry":
                    fieldList.AddRange(new string[] { "lstrun" });
                    break;
                case "cstcde":
                    fieldList.AddRange(new string[] { "rtecde" });
                    break;
                case "dbprps":
                    fieldList.AddRange(new string[] { "pepdte", "ctcrec", "pryear" });
                    break;
                case "employ":
                    // The employ fields are added in two batches of ten, making twenty fields in
                    // all.
                    fieldList.AddRange(new string[] { "advdue", "accsck", "accvac", "qt1grs", "qt2grs", 
                                            "qt3grs", "qt4grs", "qt1fic", "qt2fic", "qt3fic"});
                    fieldList.AddRange(new string[] { "qt4fic", "qt1med", "qt2med", "qt3med", "qt4med", 
                                            "lstroe", "vacdue", "sckytd", "fdsktd", "vacytd" });
                    break;
                case "empqtd":
                    fieldList.AddRange(new string[] { "fstqtr", "scdqtr", "thdqtr", "fthqtr" });
                    break;
                case "eqpmnt":
                    fieldList.AddRange(new string[] { "lonnum", "lender", "nxtpay", "lontyp", "intrte", "paymnt", 
                                            "deprte", "depact", "intact", "depmnt" });
                    fieldList.AddRange(new string[] { "begcap", "capend", "begdep", "depend", "beglon", 
                                            "lonend", "lstpst", "lstprd" });
                    break;
                case "lgract":
                    fieldList.AddRange(new string[] { "begbal", "endbal", "nxtchk", "nxtdep", "strbal", "bnk_id", "trn_id" });
                    break;
                case "lgrsub":
                    fieldList.AddRange(new string[] { "begbal", "endbal", "strbal" });
                    break;
                case "reccln":
                    fieldList.AddRange(new string[] { "begbal", "endbal", "pchnum" });
                    break;
                case "tkfprt":
                    fieldList.AddRange(new string[] { "avgcst", "qtyohn" });
                    break;
            }
            return fieldList;
        }

        /// <summary>
        /// Writes "InProgress" when setting is true and an empty string when it is false, using a
        /// parameter rather than inline text.
        /// </summary>
        internal static void SetCopyInProgressFlag(Transaction transaction, bool setting)
        {
            using (var command = transaction.CreateCommand())
            {
                command.SetParameter("docopy", setting ? "InProgress" : "");
                int rowsAffected = command.ExecuteNonQuery("UPDATE [dbo].[dbprps] SET [docopy] = @docopy WHERE (1=1)");
                // Requires exactly one updated row. Zero rows, or more than one, throws, and the
                // update has already run in the caller's transaction.
                if (rowsAffected != 1)
                {
                    throw new Exception("[dbo].[dbprps] does not contain one row");
                }
            }
        }

        /// <summary>
        /// Copies the share's top-level config files first, then the image folders. Attachment
        /// files are copied separately by CopyAttachments.
        /// </summary>
        internal static void CopyFiles(string sourceCompanyShare, string newCompanyShare)
        {
            CopyFilesInShareFolder(sourceCompanyShare, newCompanyShare);
            CopyImageFolders(sourceCompanyShare, newCompanyShare);
        }

        private static void CopyFilesInShareFolder(string sourceCompanyShare, string newCompanyShare)
        {
            // Takes only the files directly in the source share. Subfolders are not walked here.
            var configFiles = Directory.GetFiles(sourceCompanyShare);
            foreach (string configFile in configFiles)
            {
                if (CopyCompanyUtilities.IsFileExtensionValid(configFile))
                {
                    string fileName = Path.GetFileName(configFile);

                    // Despite its name, this variable holds the source path, rebuilt from the file
                    // name. File.Copy is called without overwrite, so it throws if the new share
                    // already holds a file of that name.
                    string destinationFile = Path.Combine(sourceCompanyShare, fileName);
                    string newConfigPath =  Path.Combine(newCompanyShare, fileName);

                    File.Copy(destinationFile, newConfigPath);
                }
            }
        }

        // CBD 15874, 15875 Copy database does not have the Attachments folder nor some image files/folders
        private static void CopyImageFolders(string sourceCompanyShare, string newCompanyShare)
        {
            // Only these four folders under Images are copied. Any other folder under Images is
            // not.
            string[] imageFolders = { "Assemblies", "Employees", "Equipment", "Parts" };
            foreach (var folder in imageFolders)
            {
                string sourceImageFolder = Path.Combine(sourceCompanyShare, "Images", folder);
                string targetImageFolder = Path.Combine(newCompanyShare, "Images", folder);

                if (Directory.Exists(sourceImageFolder)) // doesn't exist if there are no images
                {
                    string[] imageFiles = Directory.GetFiles(sourceImageFolder);
                    // The target folder is deleted and recreated only when the source folder has
                    // files. An empty source folder leaves the target folder untouched.
                    if (imageFiles.Length > 0)
                    {
                        // the folder exists if the database is a copy of a company save-as and not if the database is the one in the right click database rename
                        if (Directory.Exists(targetImageFolder))
                        {
                            // Removes any existing target folder with all its contents, so the
                            // copy starts from an empty folder and File.Copy does not meet
                            // existing files.
                            CopyCompanyUtilities.DeleteRecursiveFolder(targetImageFolder);
                        }
                        Directory.CreateDirectory(targetImageFolder);
                    }
                    // Copies each file flat into the target folder. Subfolders of the image folder
                    // are not copied.
                    foreach (var imageFile in imageFiles)
                    {
                        string fileName = Path.GetFileName(imageFile);

                        string sourcePath = Path.Combine(sourceImageFolder, fileName);
                        string newImagePath =  Path.Combine(targetImageFolder, fileName);

                        File.Copy(sourcePath, newImagePath);
                    }
                }
            }
        }

        // CBD 15874, 15875 Copy files by going through each attachment record in the source database's attdtl table
        internal static void CopyAttachments(Database sourceDatabase, Transaction transaction, string sourceCompanyShare, string newCompanyShare)
        {
            // Reads all atchmt rows from the source database on its own connection, while the new
            // records are written through the new database's transaction.
            List<string> tablesToZap = GetTablesToZapList();
            using (var connection = sourceDatabase.CreateConnection())
            {
                // _idnum is on 100 + versions; recnum, tblnme, tblrec, prntbl, prnrec are the atchmt table fields; 
                // These fields are concatenated in ReadData into a string with a delimiter
                const string fieldList = "_idnum,recnum,tblnme,tblrec,prntbl,prnrec"; 
                string sqlCommand = "Select " + fieldList + " from atchmt";
                string[] headerArray = new string[7];
                RowData _allHeaderInfo;
                List<string> listOfAttachmentHeaders;
                using (var innerTransaction = connection.BeginTransaction())
                {
                    // The read runs in a short transaction that is committed straight away.
                    // GetFieldData then returns one delimited string per atchmt row.
                    _allHeaderInfo = MiddleMan.ReadData(innerTransaction, sqlCommand);
                    innerTransaction.Commit();
                }
                listOfAttachmentHeaders = _allHeaderInfo.GetFieldData();

                // For each record, copy the appropriate files and the attdtl record to the new database
                foreach (string recordHeader in listOfAttachmentHeaders)
                {
                    // The code reads indexes 2 through 6 of each converted row. Index 2 is used as
                    // the attdtl recnum and index 3 as the table name, so every row must convert
                    // to at least seven entries.
                    headerArray = recordHeader.ConvertToStringArray();

                    // [3] tblname, [4] tblrec
                    if (!tablesToZap.Contains(headerArray[3])) // do not copy the attachment if the table is empty
                    {
                        // Each kept row produces one new atchmt record, one new attdtl record, and
                        // possibly one copied file.
                        SaveAttachmentRecord(connection, transaction, sourceCompanyShare, newCompanyShare, headerArray);
                    }
                }
            }
        }

        // CBD 15874, 15875 Copy database does not have the Attachments folder nor some image files/folders
        // This method basically moves an attachment record from one database to another and copies the attachment.
        // The connection is needed to get the other database attachment detail record.
        private static void SaveAttachmentRecord(Connection sourceConnection, Transaction transaction, string sourceCompanyShare, string newCompanyShare, string[] headerData)
        {
            string _idrref = string.Empty;

            string recordDetails;
            using (var innerTransaction = sourceConnection.BeginTransaction())
            {
                // Reads the attdtl row whose recnum matches the atchmt recnum, as a tab-separated
                // string of target, description, user and date.
                recordDetails = MiddleMan.GetField(innerTransaction, "attdtl", "target,dscrpt,attusr,attdte", headerData[2], "recnum");
                innerTransaction.Commit();
            }

            // The string is passed by value, so the target that ManageTheActualFile takes off
            // stays at the front of the local copy. That lets the four Str_Nxt_Stx calls below
            // read target first.
            ManageTheActualFile(sourceCompanyShare, newCompanyShare, recordDetails);

            List<RecordDataInfo> listOfFields = new List<RecordDataInfo>();
            listOfFields.Add(new RecordDataInfo("tblnme", headerData[3]));
            listOfFields.Add(new RecordDataInfo("tblrec", headerData[4]));
            listOfFields.Add(new RecordDataInfo("prntbl", headerData[5]));
            listOfFields.Add(new RecordDataInfo("prnrec", headerData[6]));

            // The new atchmt row receives a new record number from the new database, and its
            // _idref comes back through the out parameter. The source recnum is not reused.
            decimal newRecordNumber = MiddleMan.AddNewParentRecord(transaction, "atchmt", listOfFields, out _idrref);

            List<RecordDataInfo> newRecordData = new List<RecordDataInfo>();
            // The attdtl child is tied to the new parent through _idref and the new record number.
            newRecordData.Add(new RecordDataInfo("_idref", _idrref));
            newRecordData.Add(new RecordDataInfo("recnum", newRecordNumber.ToString()));
            // Each Str_Nxt_Stx call removes the next tab-separated value from recordDetails, so
            // these four calls must stay in this order: target, dscrpt, attusr, attdte.
            newRecordData.Add(new RecordDataInfo("target", MBString.Str_Nxt_Stx(ref recordDetails, "\t")));
            newRecordData.Add(new RecordDataInfo("dscrpt", MBString.Str_Nxt_Stx(ref recordDetails, "\t")));
            newRecordData.Add(new RecordDataInfo("attusr", MBString.Str_Nxt_Stx(ref recordDetails, "\t")));
            newRecordData.Add(new RecordDataInfo("attdte", MBString.Str_Nxt_Stx(ref recordDetails, "\t")));

            MiddleMan.AddNewChildRecord(transaction, "attdtl", newRecordData);
        }

        private static void ManageTheActualFile(string sourceCompanyShare, string newCompanyShare, string recordDetails)
        {
            string target = MBString.Str_Nxt_Stx(ref recordDetails, "\t");
            // Only targets beginning with "Attachments" are treated as files inside the company
            // share. Any other target gets its records copied but no file.
            if (target.StartsWith("Attachments"))
            {
                // source companyshare\attachments\[file details in target] e.g. c:\sage100\company\attachments\sage.logo.jpeg
                string sourceFullPathname = Path.Combine(sourceCompanyShare, target);
                // A missing source file is skipped without error, and the database records are
                // still written.
                if (File.Exists(sourceFullPathname))
                {
                    string targetFilename = Path.Combine(newCompanyShare, target);
                    // Creates the relative folder under the new share first, such as Attachments,
                    // because File.Copy does not create folders. The copy does not overwrite, so
                    // an existing target file throws.
                    string folder = Path.GetDirectoryName(target);
                    Directory.CreateDirectory(Path.Combine(newCompanyShare, folder));
                    File.Copy(sourceFullPathname, targetFilename);
                }
            }
        }

        /// <summary>
        /// Deletes depth-first: subfolders first, then files, then the now-empty folder itself,
        /// since Directory.Delete without the recursive flag requires an empty folder. It returns
        /// true whenever it finishes, and any IO error propagates to the caller.
        /// </summary>
        public static bool DeleteRecursiveFolder(string folderPath)
        {
            foreach (string subfolderPath in Directory.GetDirectories(folderPath))
            {
                DeleteRecursiveFolder(subfolderPath);
            }

            foreach (string filePath in Directory.GetFiles(folderPath))
            {
                //first set to Normal to avoid ReadOnly path problemes
                File.SetAttributes(filePath, FileAttributes.Normal); 
                File.Delete(filePath);
            }

            Directory.Delete(folderPath);
            return true;
        }

        private static bool IsFileExtensionValid(string fileName)
        {
            // Path.GetExtension returns only the last extension, dot included, and lowercasing
            // makes the check ignore case. Example: "Bid.TAKEOFF_GRID" gives ".takeoff_grid" and
            // is copied, while "bid.takeoff.bak" gives ".bak" and is not.
            string extension = Path.GetExtension(fileName).ToLower();
            // These are the only copied files required after the copy is completed
            if (extension == ".proposal_grid" || extension == ".schedule_grid" || extension == ".takeoff_grid" || extension == ".takeoff") 
            {
                return true;
            }
            return false;
        }
    }
}
