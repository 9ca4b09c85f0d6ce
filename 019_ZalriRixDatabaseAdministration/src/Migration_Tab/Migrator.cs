/*
 * Copies one company's data from its file-based database folder, whose tables are read through
 * CBFunctions, into a newly created SQL Server database. The run is driven from the migration
 * form, or from the command line when the form is null. MigrateIt checks the folder and the
 * company record, creates the database, and passes ordered table sets to MigrateTables.
 * MigrateTables sends each table to a generic parent or child migrator or to a table-specific
 * routine. Each migrator reads its source table through a cursor and builds one INSERT per record
 * whose first value is a new sequential GUID; parents return maps from their record numbers or
 * keys to those GUIDs, and children use the maps to fill [_idref]. Any routine can stop the run by
 * setting the static hasFatalError flag or Utilities.HasUserCancelled, and MigrateIt then drops
 * the partial database instead of completing it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DB;
using MessageBox = ZalriRix.Messaging.MBMessageBox;
using System.Linq;
using NorveTor.SQL;
using System.Text;
using NorveTor.Database;
using ZalriRix.FileUtilities;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.DatabaseAdministration.Common;
using System.Diagnostics;
using System.IO;
using NorveTor.SQL.Exceptions;
using System.Runtime.InteropServices;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
    public static partial class Migrator
    {
        /// <summary>
        /// Record count above which a table's migration shows the progress bar. A table of 7,500
        /// records or fewer runs with the bar hidden, while one of 7,501 records shows it.
        /// </summary>
        private const int progressBarThreshold = 7500;
        /// <summary>
        /// Set when a failure leaves the new database unusable: a failed insert into lgrset, lgract
        /// or prdsts, a failed company-properties UPDATE, or a false result from
        /// TriggersAndConstraintsManager.PostProcessor. MigrateIt clears it at the start of each
        /// run, and MigrateTables checks it before every table. Because it is static, its value
        /// persists until the next call to MigrateIt resets it.
        /// </summary>
        private static bool hasFatalError;
        [DllImport("shell32.dll")]
        public static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        /// <summary>
        /// Runs one whole migration. With a form it reports through message boxes and the form's
        /// controls. With a null form (command-line use) it skips every form step, takes the admin
        /// user from companyAdminUser and sets the task account to SYSTEM. Validation failures
        /// return before any SQL database exists. Once the database is created, a failure to read
        /// the ledger structure, a cancel or a fatal error ends with DropDatabase, so only a
        /// completed migration is kept and added to the database list.
        /// </summary>
        public static void MigrateIt(Migration form, TextBox txtDataFolderToMigrate, string databaseName, List<NorveTor.SQL.Server.Login> SqlLogins, string companyAdminUser, string serverName, string userName, string password, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)  // <- order of parameters in a call from cmd-line processing is important
        {
            // Times the run. It starts only after the quick validations pass, stops just before
            // ErrorHandler.Finalize, and is handed to Finalize.
            Stopwatch stopWatch = new Stopwatch();
            string errorInfo = string.Empty;
            // Both stop flags are static, so they are cleared first; otherwise a previously
            // cancelled or failed run would stop this one before its first table.
            Utilities.HasUserCancelled = false;
            hasFatalError = false;
            lblOutput.Text = string.Empty;
            // The migration runs on the UI thread, so Refresh repaints the labels at once; without
            // it they would show stale text until the message loop next runs.
            lblOutput.Refresh();
            lblErrorCount.Text = string.Empty;
            lblErrorCount.Refresh();
            // The folder checks come before anything is created or logged. Each failure shows a
            // message, returns focus to the folder box and exits with nothing to undo.
            if (!Directory.Exists(txtDataFolderToMigrate.Text))
            {
                MessageBox.mbMsgBox("Unable to migrate the selected company. The data folder to migrate does not exist.");
                txtDataFolderToMigrate.Focus();
                return;
            }
            // A folder is accepted only if it holds cmpany.dbf, the company table read below for
            // version, product edition and encryption.
            if (!File.Exists(Path.Combine(txtDataFolderToMigrate.Text, "cmpany.dbf")))
            {
                MessageBox.mbMsgBox("Unable to migrate the selected company. The data folder does not contain a Sage 100 Contractor database.");
                txtDataFolderToMigrate.Focus();
                return;
            }
            // A company administrator must be selected on the form. In command-line mode the check
            // is skipped and companyAdminUser is used later instead.
            if (form != null && form.cmbSqlLogins.SelectedIndex == -1)
            {
                MessageBox.mbMsgBox("Unable to migrate the selected company. You need to first select a company administrator.");
                form.cmbSqlLogins.Focus();
                return;
            }

            stopWatch.Reset();
            stopWatch.Start();
            // The form gets a wait cursor, but Cancel and the log link keep the default cursor
            // because they are meant to be clicked while the run is busy. The log link stays
            // hidden until the run ends.
            if (form != null)
            {
                form.lnkLogFile.Visible = false;
                form.Cursor = Cursors.WaitCursor;
                form.btnCancel.Cursor = Cursors.Default;
                form.lnkLogFile.Cursor = Cursors.Default;
            }
            // Both log files go into the data folder being migrated and carry the new database
            // name. For example, databaseName "Test1" gives "__SQL_MIGRATION_LOG (Test1).txt" and
            // a matching verbose file. ErrorHandler is initialized here because every later
            // failure path logs through it and then closes it.
            ErrorHandler.DataPath = txtDataFolderToMigrate.Text;
            ErrorHandler.VerboseLogFile = Path.Combine(txtDataFolderToMigrate.Text, "__SQL_MIGRATION_LOG_VERBOSE (" + databaseName + ").txt");
            ErrorHandler.TerseLogFile = Path.Combine(txtDataFolderToMigrate.Text, "__SQL_MIGRATION_LOG (" + databaseName + ").txt");
            ErrorHandler.Initialize();


            string companyDataFolder = txtDataFolderToMigrate.Text;
            // The data path is stored with a trailing backslash in both DatabaseProps and
            // DataFunctions. Every CBFunctions call in this class passes DatabaseProps.DataPath.
            DatabaseProps.DataPath = companyDataFolder + @"\";
            DataFunctions.SetDataPath(companyDataFolder + @"\");
            // Reads the vernum field of the company table. Only the exact text "19.8" passes;
            // "19.7" or an empty result ends the run with a log entry and ErrorHandler.Close.
            string existingVersion = CBFunctions.Dbs_Get_Fld(DatabaseProps.DataPath, "cmpany", "vernum", "", "");
            if (existingVersion != "19.8")
            {
                if (form != null)
                {
                    form.Cursor = Cursors.Default;
                    form.lblOutput.Text = "Unable to migrate the selected company";
                    form.lblOutput.Refresh();
                    MessageBox.mbMsgBox("Unable to migrate the selected company. Only version 19.8 companies can be migrated; the version of the selected company is " + existingVersion + ".");
                    form.btnBrowseDataFolder.Enabled = true;
                }
                ErrorHandler.LogMessage($"Unable to migrate the selected company: Only version 19.8 companies can be migrated; the version of the selected company is {existingVersion}", false, false);
                ErrorHandler.Close();
                return;
            }
            // Dbs_Get_Fld returns the requested fields as one tab-separated string, so prdedt
            // lands in [0] and oneise in [1]. Edition "1" selects the United States product and US
            // dates, and "2" selects Canada and CA dates. Any other value, including blank, stops
            // the run. Encryption is on only for the exact value "1".
            string[] prodEdAndEnc = CBFunctions.Dbs_Get_Fld(DatabaseProps.DataPath, "cmpany", "prdedt,oneise", "", "").Split('\t');
            string prodEd = prodEdAndEnc[0];
            DatabaseProps.IsEncryptionOn = prodEdAndEnc[1] == "1";
            if (prodEd == "1")
            {
                DatabaseProps.ProductEdition = DatabaseProps.Products.UnitedStates;
                ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
            }
            else if (prodEd == "2")
            {
                DatabaseProps.ProductEdition = DatabaseProps.Products.Canada;
                ZalriRix.DateUtilities.MBDate.SetDateFormat("CA");
            }
            else
            {
                if (form != null)
                {
                    form.Cursor = Cursors.Default;
                    form.lblOutput.Text = "Unable to migrate the selected company";
                    form.lblOutput.Refresh();
                }

                MessageBox.mbMsgBox("Unable to migrate the selected company. The Product Edition of the existing company could not be determined.");
                ErrorHandler.LogMessage("Unable to migrate the selected company: the Product Edition of the existing company could not be determined", false, false);
                ErrorHandler.Close();
                if (form != null)
                {
                    form.btnBrowseDataFolder.Enabled = true;
                }

                return;
            }

            // A password is needed only when the form's schedule settings are visible and tasks
            // run under an account other than SYSTEM. If none is stored yet the dialog asks for
            // it, and any result other than OK aborts the run.
            if (form != null)
            {
                if (form.scheduleSettings1.Visible)
                {
                    if (TaskManager.userAccountForTasks != "SYSTEM")
                    {
                        if (string.IsNullOrEmpty(TaskManager.userAccountPassword))
                        {
                            using (AccountPassword ap = new AccountPassword())
                            {
                                ap.ShowDialog(form);
                                if (ap.DialogResult != DialogResult.OK)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                TaskManager.userAccountForTasks = "SYSTEM";  // not using form.scheduleSettings1.Visible to control the processing because that always returns false when called from cmd-line
            }

            if (form != null)
            {
                // Form controls are disabled for the run. Each exit path after this point
                // re-enables them with SetControlsEnablement(true).
                form.SetControlsEnablement(false);
            }

            lblOutput.Text = "Generating a new SQL database...";
            lblOutput.Refresh();
            string publishErrorMessage = string.Empty;
            // The new database's initial size in MB is derived from the byte size of the folder's
            // data files; see ComputeNewDatabaseSize.
            int databaseSize = ComputeNewDatabaseSize(DatabaseProps.DataPath);
            // PublishDatabase reports failure with false rather than throwing. On false, this path
            // shows publishErrorMessage, logs it when non-empty, re-enables the form and returns
            // without calling DropDatabase.
            if (!PublishDatabase(DatabaseManager.DataSource, databaseName, out publishErrorMessage, databaseSize))
            {
                if (form != null)
                {
                    form.Cursor = Cursors.Default;
                    form.lblOutput.Text = string.Empty;
                    form.lblOutput.Refresh();
                }

                MessageBox.mbMsgBox($"Unable to create the new company: {publishErrorMessage}");
                ErrorHandler.LogMessage("Unable to create the SQL database", false, true);
                if (publishErrorMessage.Length > 0)
                {
                    ErrorHandler.LogMessage(publishErrorMessage, false, false);
                }

                ErrorHandler.Close();
                if (form != null)
                {
                    form.SetControlsEnablement(true);
                }

                return;
            }

            // The database object and one connection stay open for the whole table phase, and
            // every migrator receives this connection. Session settings made by one routine, such
            // as IDENTITY_INSERT, therefore stay in force until that routine turns them off.
            using (Database database = Program.ConnectedServer.GetDatabase(databaseName))
            {
                using (Connection connection = database.CreateConnection())
                {
                    try
                    {
                        // Ledger account ranges and the equipment-ledger accounts are read from
                        // lgrset into the static LedgerSetup before any table routine runs. Each
                        // equipment value is a decimal, with blank meaning zero: "1200.00" parses
                        // to 1200.00 and "" becomes decimal.Zero. decimal.Parse uses the current
                        // culture's number format.
                        LedgerSetup.AccountRanges = CBFunctions.Dbs_Get_Fld(DatabaseProps.DataPath, "lgrset", "lowlgr,hghcsh,hghast,hghwip,hghoth,hghfix,hghdpr,hghcur,hghlng,hgheqt,hghown,hghopr,hghinc,hghdir,hgheqp,hghovh,hghadm,hghtax", "", "").Split('\t');
                        string[] equipmentLeAccoutning = CBFunctions.Dbs_Get_Fld(DatabaseProps.DataPath, "lgrset", "ded_ar,ded_sr,ded_ap,dedinv,dedeqp,deddpr,dedlns", "", "").Split('\t');
                        LedgerSetup.AccountsReceivable = equipmentLeAccoutning[0].Length > 0 ? decimal.Parse(equipmentLeAccoutning[0]) : decimal.Zero;
                        LedgerSetup.ServiceReceivable = equipmentLeAccoutning[1].Length > 0 ? decimal.Parse(equipmentLeAccoutning[1]) : decimal.Zero;
                        LedgerSetup.AccountsPayable = equipmentLeAccoutning[2].Length > 0 ? decimal.Parse(equipmentLeAccoutning[2]) : decimal.Zero;
                        LedgerSetup.Inventory = equipmentLeAccoutning[3].Length > 0 ? decimal.Parse(equipmentLeAccoutning[3]) : decimal.Zero;
                        LedgerSetup.EquipmentAsset = equipmentLeAccoutning[4].Length > 0 ? decimal.Parse(equipmentLeAccoutning[4]) : decimal.Zero;
                        LedgerSetup.EquipmentDepreciation = equipmentLeAccoutning[5].Length > 0 ? decimal.Parse(equipmentLeAccoutning[5]) : decimal.Zero;
                        LedgerSetup.EquipmentLoans = equipmentLeAccoutning[6].Length > 0 ? decimal.Parse(equipmentLeAccoutning[6]) : decimal.Zero;
                    }
                    catch (Exception ex)
                    {
                        // Reached by any exception in the reads and parses above, for example a
                        // non-numeric account value or fewer tab-separated values than the indexes
                        // expect.
                        Log.Exception(ex);
                        if (form != null)
                        {
                            form.Cursor = Cursors.Default;
                            form.lblOutput.Text = "Unable to migrate the selected company";
                            form.lblOutput.Refresh();
                        }

                        MessageBox.mbMsgBox("Unable to migrate the selected company. The ledger structure of the existing company could not be determined.");
                        ErrorHandler.LogMessage("Unable to migrate the selected company: the ledger structure of the existing company could not be determined", false, false);
                        ErrorHandler.Close();
                        // The SQL database already exists at this point, so it is dropped before
                        // returning; otherwise an empty company would be left on the server.
                        Program.ConnectedServer.DropDatabase(databaseName);
                        if (form != null)
                        {
                            form.SetControlsEnablement(true);
                        }

                        return;
                    }

                    if (form != null)
                    {
                        // Cancel is enabled only now that the database exists, so a cancel always
                        // lands in the table phase, whose checks lead to DropDatabase.
                        form.btnCancel.Enabled = true;
                    }
                    // First, prepare some tables to accept data
                    List<string> tablesToEmpty = new List<string>
                    {
                        "csttyp", "priort", "tsktyp", "cmpany", "lgrset", "prdsts"
                    };

                    // Each listed table is emptied before migration so that the migrated rows are
                    // the only rows in it. The name goes through EscapeBrackets before being
                    // placed inside the brackets.
                    foreach (string tableToEmpty in tablesToEmpty)
                    {
                        using (Command command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery("DELETE FROM [" + tableToEmpty.EscapeBrackets() + "] WHERE (1=1)");
                        }
                    }

                    // Both calls run once, after the tables are emptied and before the first set,
                    // so every table routine below sees their results.
                    Utilities.RepairHistoricalAverageCostTable();
                    ChildTables.Instance.Init();

                    // Second, if a condition is not met, cease processing.
                    if (!Utilities.HasUserCancelled)
                    {
                        // Third, migrate data in an order such that a table is migrated before any tables that "depend" on it.
                        MigrateTables(Tables.GetFirstSet(), connection, lblOutput, lblErrorCount, progressBar);
                    }

                    // Each later step runs only if neither flag is set. MigrateTables also checks
                    // both flags before every table, so a stop inside a set ends that set and
                    // skips every remaining step.
                    if (!Utilities.HasUserCancelled && !hasFatalError)
                    {
                        MigrateTables(Tables.GetSecondSet(), connection, lblOutput, lblErrorCount, progressBar);
                    }

                    if (!Utilities.HasUserCancelled && !hasFatalError)
                    {
                        // Creating phase zero and bid item zero happens at this point in the
                        // order. The generated SQL reads the jobs already inserted into actrec and
                        // adds rows to jobphs and biditm.
                        CreateNonexistantPhaseAndBidItemZero(connection, lblOutput, lblErrorCount);
                    }

                    if (!Utilities.HasUserCancelled && !hasFatalError)
                    {
                        MigrateTables(Tables.GetThirdSet(), connection, lblOutput, lblErrorCount, progressBar);
                    }

                    if (!Utilities.HasUserCancelled && !hasFatalError)
                    {
                        // Each name from GetSpecialTables must be fldlib or mnudat, or
                        // MigrateSpecialTable throws. MigrateSpecialTables stops only on cancel,
                        // not on the fatal flag.
                        MigrateSpecialTables(Tables.GetSpecialTables(), connection, lblOutput, lblErrorCount);
                    }

                    if (!Utilities.HasUserCancelled && !hasFatalError)
                    {
                        MigrateTables(Tables.GetFinalSet(), connection, lblOutput, lblErrorCount, progressBar);
                    }

                    // The progress bar is reset and hidden, and Dbs_Cls_All is called, whether the
                    // table phase finished, was cancelled or failed.
                    progressBar.Value = 0;
                    progressBar.Visible = false;
                    CBFunctions.Dbs_Cls_All();

                    // Fourth, move a few files (cbpwrd.DAT) and folders (Grid Designs with *.gdf content and "Script" with all content) 
                    // from the UNCSharedData\username folder to the the UNCDatabaseAccessShare\*.db folder.
                    if (!Utilities.HasUserCancelled && !hasFatalError)
                    {
                        // The share as a full path: under Mono, Path.GetDirectoryName turns "\\server\share" into "\\server/share", which no folder call takes.
                        FileMover.CopyFileSubSystem(companyDataFolder, Path.GetFullPath(database.GetCompanyUNCShare()), lblOutput, lblErrorCount);

                        // Cancel is disabled from here on; none of the remaining steps check for
                        // cancellation.
                        if (form != null)
                        {
                            form.btnCancel.Enabled = false;
                            // The admin user is added only when one is selected. A failure arrives
                            // in errorInfo and is shown in the final message; it does not stop the
                            // run.
                            if (form.cmbSqlLogins.SelectedIndex >= 0)
                            {
                                TabPageUtilities.AddCompanyAdminUser(database.Name, SqlLogins, form.cmbSqlLogins.Text, out errorInfo);
                            }
                        }
                        else
                        {
                            // In command-line mode the passed SqlLogins list is replaced by a
                            // fresh read of the server's logins before the user named by
                            // companyAdminUser is added.
                            SqlLogins = Program.ConnectedServer.GetServerLogins();
                            TabPageUtilities.AddCompanyAdminUser(database.Name, SqlLogins, companyAdminUser, out errorInfo);
                        }

                        if (form != null)
                        {
                            form.Cursor = Cursors.WaitCursor;
                            form.lblOutput.Text = "Preparing database for use...";
                            form.lblOutput.Refresh();
                            // DoEvents lets the form repaint and handle pending input before
                            // Upgrade and maintenance block the UI thread.
                            Application.DoEvents();
                        }

                        // The initial-version property is written after Upgrade and maintenance,
                        // so it records the version reached by the upgrade, not the version of the
                        // baseline the database was created from.
                        database.Upgrade();
                        database.RunDatabaseMaintenance();
                        database.SetExtendedProperty("Sage.Database.InitialVersion", database.GetVersion().ToString());
                        if (form != null)
                        {
                            // A task schedule is created only in form mode. The extended property
                            // then records the UTC time at which scheduling was set up.
                            TaskManager.CreateSchedule(DatabaseManager.DataSource, databaseName, form.scheduleSettings1);
                            database.SetExtendedProperty("Sage.SADMB_Scheduled", new DateTime?(DateTime.UtcNow));
                        }

                        stopWatch.Stop();
                        // On this branch both flags are false when passed to Finalize. The
                        // database is added to the server list and to the users' cache files only
                        // after Finalize.
                        ErrorHandler.Finalize(Utilities.HasUserCancelled, hasFatalError, stopWatch);
                        DatabaseManager.AddDatabaseToList(database.Name);
                        DatabaseManager.AddCompanyToUsersCacheFiles(Program.ConnectedServer.InstanceName, database.Name, DatabaseManager.GetUsersFromCompanyDatabase(database));
                    }
                    else
                    {
                        // Cancelled and fatal runs are finalized with their flags and the partial
                        // database is dropped. Nothing is added to the database list.
                        stopWatch.Stop();
                        ErrorHandler.Finalize(Utilities.HasUserCancelled, hasFatalError, stopWatch);
                        Program.ConnectedServer.DropDatabase(databaseName);
                    }
                }
            }

            // The closing report exists only in form mode; a command-line run ends with
            // ErrorHandler.Close alone.
            if (form != null)
            {
                form.Cursor = Cursors.Default;
                form.lnkLogFile.Visible = true;
                form.SetControlsEnablement(true);
                string finishMessage = string.Empty;
                // Cancellation is tested first, so it takes precedence when both flags are set.
                if (Utilities.HasUserCancelled)
                {
                    finishMessage = "Data migration cancelled";
                }
                else if (hasFatalError)
                {
                    finishMessage = "Data migration aborted due to fatal error";
                }
                else
                {
                    finishMessage = "Data migration complete";
                }

                form.lblOutput.Text = finishMessage;
                form.lblOutput.Refresh();
                Application.DoEvents();
                string migrationFinishedMesssage = string.Empty;
                // The final text is the status line, then a sentence about errors if ErrorCount is
                // above zero, then a pointer to the log link when there are errors or migration
                // notes. The parts are separated by "\r\r". One error gets the singular sentence;
                // ErrorCount 3 gives "3 issues were encountered...".
                if (ErrorHandler.ErrorCount > 0)
                {
                    string problemConjunction = string.Empty;
                    if (ErrorHandler.ErrorCount == 1)
                    {
                        problemConjunction = "One issue was encountered; this record could not be written to the SQL database.";
                    }
                    else
                    {
                        problemConjunction = ErrorHandler.ErrorCount.ToString() + " issues were encountered; these records could not be written to the SQL database.";
                    }

                    if (Utilities.MigrationHasNotesToLog())
                    {
                        migrationFinishedMesssage = finishMessage + ".\r\r" + problemConjunction + "\r\rFor issue details and important information regarding changes made to the migrated data, close this message and then click the '" + form.lnkLogFile.Text + "' link.";
                    }
                    else
                    {
                        migrationFinishedMesssage = finishMessage + ".\r\r" + problemConjunction + "\r\rFor issue details, close this message and then click the '" + form.lnkLogFile.Text + "' link.";
                    }
                }
                else
                {
                    if (Utilities.MigrationHasNotesToLog())
                    {
                        migrationFinishedMesssage = finishMessage + ".\r\rFor important information regarding changes made to the migrated data, close this message and then click the '" + form.lnkLogFile.Text + "' link.";
                    }
                    else
                    {
                        migrationFinishedMesssage = finishMessage + ".";
                    }
                }

                // A failed admin-user creation is appended after the summary, together with the
                // tab where an admin can be set up later. It does not change the status line.
                if (errorInfo.Length > 0)
                {
                    errorInfo = "\n\n" + "\n" + "The company administrator user could not be created. " + errorInfo + "\n" + "\n" + "Solution: Go to the 'Company Admins / SQL Logins' tab to establish a company administrator user for this company.";
                }

                MessageBox.mbMsgBox(migrationFinishedMesssage + errorInfo);
            }
            // Close runs on every path that reaches this point, in both modes.
            ErrorHandler.Close();
        }

        /// <summary>
        /// Converts the folder's data-file bytes to MB; Convert.ToInt32 rounds to the nearest whole
        /// number, with halves going to even. Results below 150 MB are raised to 150, and all
        /// others get 100 MB added. On an Express edition server the result is capped at 10,240 MB.
        /// Examples: 80 MB of files gives 150, 150 MB gives 250, 420 MB gives 520, and 12,000 MB on
        /// Express gives 10,240.
        /// </summary>
        private static int ComputeNewDatabaseSize(string dataFolderPath)
        {
            int size = Convert.ToInt32(Convert.ToDecimal(GetDataFolderSize(dataFolderPath)) / 1024.0M / 1024.0M);
            if (size < 150)
            {
                size = 150;
            }
            else
            {
                size = size + 100;
            }

            if (Program.ConnectedServer.IsExpressEdition() && size > 10240)
            {
                size = 10240;
            }

            return size;
        }

        /// <summary>
        /// Adds up the byte lengths of files matching each of the seven data-file patterns, in the
        /// folder and all its subfolders. A missing folder returns 0 and an empty one also gives 0.
        /// Files of other types are not counted.
        /// </summary>
        public static long GetDataFolderSize(string dataFolderPath)
        {
            long folderSize = 0;
            if (!Directory.Exists(dataFolderPath))
            {
                return folderSize;
            }

            string[] patterns = { "*.cdx", "*.dbc", "*.dbf", "*.dct", "*.dcx", "*.fpt", "*.idx" };
            foreach (string pattern in patterns)
            {
                foreach (string file in Directory.GetFiles(dataFolderPath, pattern, SearchOption.AllDirectories))
                {
                    folderSize += new FileInfo(file).Length;
                }
            }

            return folderSize;
        }

        /// <summary>
        /// Prepares the connected server, then creates the baseline database with the company's
        /// product edition and the requested initial size in MB. Success is reported only if the
        /// server then lists a database with that name. Any exception is logged and turns into
        /// false, with its message in errorInfo followed by a space and the inner exception's
        /// message when one exists.
        /// </summary>
        internal static bool PublishDatabase(string serverName, string databaseName, out string errorInfo, int sizeInMB)
        {
            bool success = false;
            errorInfo = string.Empty;
            try
            {
                Program.ConnectedServer.PrepareForSMB();

                // The returned Database is disposed immediately; only the server-side existence
                // check decides the result.
                using (Database newDatabase = Program.ConnectedServer.CreateSQLBaselineRalviZoDatabase(databaseName, true, DatabaseProps.ProductEdition, sizeInMB))
                {
                    success = Program.ConnectedServer.DoesDatabaseExist(databaseName);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                success = false;
                errorInfo = ex.Message;
                if (ex.InnerException != null)
                {
                    if (!string.IsNullOrEmpty(ex.InnerException.Message))
                    {
                        errorInfo += " " + ex.InnerException.Message;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Walks the array in order, checking both stop flags before each table and passing over
        /// names in TablesToSkipForMigration. On the default path a parent table is migrated and
        /// then each of its child tables at once, using the parent's map from record number to
        /// GUID. That map is local to the case, so the children must be handled within the same
        /// pass.
        /// </summary>
        internal static void MigrateTables(string[] tables, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            for (int i = 0; i < tables.Count(); i++)
            {
                if (Utilities.HasUserCancelled || hasFatalError)
                {
                    return;
                }

                if (!Tables.TablesToSkipForMigration.Contains(tables[i]))
                {
                    switch (tables[i])
                    {
                        case "asmcls":
                        case "prtcls":
                            // Do not migrate these tables directly.
                            MigrateAssemblyOrPartClassesTable(connection, tables[i], lblOutput, lblErrorCount, progressBar);
                            break;
                        case "cmpany":
                            // The company case first updates the company-properties row and then
                            // inserts the cmpany rows; a failed update is fatal.
                            MigrateCompanyTable(connection, lblOutput, lblErrorCount, progressBar);
                            break;
                        case "dshscr":  // dashboard security
                            MigrateDashboardSecurityTable(connection, lblOutput, lblErrorCount);
                            break;
                        case "eqpmnt":
                            // Equipment is the one parent whose map is kept in
                            // ForeignKeyManager.equipmentHeaderIds rather than in a local. The
                            // eqpmln case, which may come in a later call, can therefore still
                            // find the parents. It reads the map as it stands when it runs, so
                            // eqpmnt has to be migrated first.
                            MigrateGeneralTable("eqpmnt", true, out ForeignKeyManager.equipmentHeaderIds, connection, lblOutput, lblErrorCount, progressBar);
                            break;
                        case "eqpmln":
                            MigrateChildTable("eqpmln", "eqpmnt.recnum", ForeignKeyManager.equipmentHeaderIds, connection, lblOutput, lblErrorCount, progressBar);
                            break;
                        case "lgrsub":  // dependent and subaccounts
                            // The subaccount parent map is keyed by strings rather than record
                            // numbers and is handed straight to the subbal migration.
                            MigrateSubAccountsParentTable(out Dictionary<string, Guid> lgrsubIds, connection, lblOutput, lblErrorCount, progressBar);
                            MigrateSubAccountsChildTable(lgrsubIds, connection, lblOutput, lblErrorCount, progressBar);
                            break;
                        case "schedl":  // task schedule and its children
                            // Schedules migrate in layers: schedl first, then schlin keyed to
                            // schedl, then schedl's other child tables, then schlin's child tables
                            // keyed to the schlin lines. schlin is left out of the first child
                            // loop because it was migrated just above. Both child loops check only
                            // for cancellation.
                            MigrateSchedulesParentTable(out Dictionary<string, Guid> schedlIds, connection, lblOutput, lblErrorCount, progressBar);
                            MigrateScheduleLinesTable(out Dictionary<string, Guid> lineIds, schedlIds, connection, lblOutput, lblErrorCount, progressBar);
                            List<string> childTablesSCHEDL = Tables.GetChildTables(tables[i]);
                            foreach (string childTable in childTablesSCHEDL)
                            {
                                if (Utilities.HasUserCancelled)
                                {
                                    return;
                                }

                                if (!Tables.TablesToSkipForMigration.Contains(childTable) && childTable != "schlin")
                                {
                                    MigrateSchedulesChildTable(childTable, schedlIds, connection, lblOutput, lblErrorCount, progressBar);
                                }
                            }
                            List<string> childLineTablesSCHEDL = Tables.GetChildTables("schlin");
                            foreach (string childTable in childLineTablesSCHEDL)
                            {
                                if (Utilities.HasUserCancelled)
                                {
                                    return;
                                }

                                MigrateScheduleLinesChildTable(childTable, lineIds, connection, lblOutput, lblErrorCount, progressBar);
                            }
                            break;
                        case "untbll":  // unit billings
                            // The header routine returns both the GUID map and each header's job
                            // number. The line routine copies the job number into a job column
                            // that the source lines do not have.
                            MigrateUnitaryBillingHeaderTable(out Dictionary<long, Guid> headerIds, out Dictionary<long, long> headerJobs, connection, lblOutput, lblErrorCount, progressBar);
                            MigrateUnitaryBillingLinesTable(headerIds, headerJobs, connection, lblOutput, lblErrorCount, progressBar);
                            break;
                        default:
                            // Child tables are linked through the parent's recnum field. Parent
                            // "actrec" gives the relation "actrec.recnum", and MigrateChildTable
                            // finds the child's parent field by matching that relation.
                            // hasChildren decides whether the parent routine fills the map at all.
                            List<string> childTables = Tables.GetChildTables(tables[i]);
                            bool hasChildren = childTables.Count > 0;
                            MigrateGeneralTable(tables[i], hasChildren, out Dictionary<long, Guid> migratedUntMasIds, connection, lblOutput, lblErrorCount, progressBar);
                            foreach (string tableName in childTables)
                            {
                                if (Utilities.HasUserCancelled || hasFatalError)
                                {
                                    return;
                                }

                                if (!Tables.TablesToSkipForMigration.Contains(tableName))
                                {
                                    MigrateChildTable(tableName, tables[i] + ".recnum", migratedUntMasIds, connection, lblOutput, lblErrorCount, progressBar);
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Passes each name to MigrateSpecialTable in order and stops only on cancellation;
        /// hasFatalError is not checked here.
        /// </summary>
        internal static void MigrateSpecialTables(string[] tables, Connection connection, Label lblOutput, Label lblErrorCount)
        {
            for (int i = 0; i < tables.Count(); i++)
            {
                if (Utilities.HasUserCancelled)
                {
                    return;
                }

                MigrateSpecialTable(tables[i], connection, lblOutput, lblErrorCount);
            }
        }

        /// <summary>
        /// Migrates one table generically. It builds the field list without dropped fields, reads
        /// every record through a cursor and writes each one as an INSERT whose first value is a
        /// new sequential GUID. When hasChildren is true, headerIds maps each inserted record
        /// number to its GUID for the child tables; otherwise it stays empty. Records with a blank
        /// record number (apart from emllst and faxlst), duplicates of a number already in
        /// headerIds, and SUPERVISOR rows of emlset and emlsrv are not inserted.
        /// </summary>
        private static void MigrateGeneralTable(string tableName, bool hasChildren, out Dictionary<long, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            bool errorFromThisSource = false;
            long idNumber = 0;
            headerIds = new Dictionary<long, Guid>();
            // Prepares ForeignKeyManager's handler for this table. Every successfully inserted
            // record is then passed to UpdateSpecialTableHandler.
            ForeignKeyManager.InitializeSpecialTableHandler(tableName);
            string tables = string.Empty;
            string indexes = string.Empty;
            // Dbs_Fld_Lst returns the fields as a comma-separated list of "table.field" names.
            // Each dropped field is removed by deleting "," plus its name, so a dropped field is
            // matched only in that same form and only after the first position. For example,
            // removing "schedl.oldfld" from "schedl.recnum,schedl.oldfld,schedl.dscrpt" leaves
            // "schedl.recnum,schedl.dscrpt".
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            // fieldProps runs parallel to fields, so fieldProps[i] describes fields[i]. The status
            // text takes the table description from entry 0, which therefore must exist.
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            // The three maps from field index to parent-field index for compound relations are
            // passed to every SetFieldValue call for this table.
            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            // PreProcessor runs before the first insert, and PostProcessor after the cursor is
            // closed, so the pair brackets the whole table.
            TriggersAndConstraintsManager.PreProcessor(tableName, connection, lblErrorCount);
            string expression = string.Empty;
            // glbclc, grdvew and qrylst migrate only rows whose omwlck is 0. usrlst excludes three
            // built-in user names. Each excluded name is padded to 20 characters by Str_Pad_Wrd
            // and followed by one space, then compared with UCase$ of usrnme inside the query
            // text.
            if (tableName == "glbclc" || tableName == "grdvew" || tableName == "qrylst")
            {
                expression = " Where omwlck = 0";
            }
            else if (tableName == "usrlst")
            {
                expression = " Where UCase$(usrnme) <> '" + MBString.Str_Pad_Wrd("SUPERVISOR", 20) + " ' and UCase$(usrnme) <> '" + MBString.Str_Pad_Wrd("SA", 20) + " ' and UCase$(usrnme) <> '" + MBString.Str_Pad_Wrd("GUEST", 20) + " '";
            }

            // fieldVariables holds the current record and is offset by one from fields:
            // fieldVariables[k] holds the value of fields[k-1]. So fieldVariables[1] is the first
            // field, which this routine treats as the record number.
            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName + expression;
            // The record count comes from a separate query pass before the cursor opens; it is
            // used only for the progress bar.
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            // Dbs_Opn_Qry opens cursor 0 and fills fieldVariables with the first record. A result
            // of 0 skips the whole read-and-insert block; otherwise the loop fetches with
            // Dbs_Nxt_Qry until it returns 0.
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                // An identity column rejects explicit values unless IDENTITY_INSERT is ON, and
                // turning it on lets the source record numbers be kept. SQL Server allows it on
                // only one table per session at a time, so it is switched OFF again after the
                // cursor is closed. Tables for which the migration assigns new record numbers
                // leave it off.
                bool tableHasIdentityColumn = Utilities.TableHasIdentityColumn(tableName, connection);
                if (tableHasIdentityColumn && !Utilities.IsMigrationAssigningNewRecordNumbersForTable(tableName))  // e.g. IAT
                {
                    using (Command command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("SET IDENTITY_INSERT [" + tableName.EscapeBrackets() + "] ON");
                    }
                }

                // The INSERT prefix has no [_idref] because general tables are parents or stand
                // alone. Each record appends its own VALUES tuple to a copy of this prefix.
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, false);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    // The skip flag is reset for each record. Any of the checks below may set it,
                    // and only a record that reaches the insert with it still false is written.
                    errorFromThisSource = false;
                    numberOfRecordsProcessing++;
                    // The bar advances every 25th record: at record 2,500 of 10,000 it shows
                    // 2500*100/10000 = 25. The DoEvents call there also lets pending UI events,
                    // such as a click on Cancel, be handled during long tables.
                    if (progressBar.Visible)
                    {
                        idNumber = 0;
                        // idNumber doubles as the DivRem remainder here, which is why it is set to
                        // 0 again before the record-number checks.
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    // Each row's first value is a fresh sequential GUID for [_idnum]. For a table
                    // with children, the same GUID is stored in headerIds once the insert
                    // succeeds.
                    sb.Append("(N'" + localGuid.ToString() + "'");

                    // Records without an id number are not migrated; they are logged as problem records.
                    idNumber = 0;
                    // A blank first field means there is no record number, and such a record is
                    // never inserted. IsValidError decides whether it is counted per table
                    // description and saved as a fixable error of kind "B"; fields[0].Substring(7)
                    // passes the field name without its "table." prefix, so "actrec.recnum"
                    // becomes "recnum".
                    if (fieldVariables[1].Length == 0 && tableName != "emllst" && tableName != "faxlst")  // blank records for "E-Mail Accounts" and "Fax Accounts" are migrated
                    {
                        if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, string.Empty))
                        {
                            if (ErrorHandler.generalRecordsWithoutIdNumber.ContainsKey(fieldProps[0].TableDescription))
                            {
                                ErrorHandler.generalRecordsWithoutIdNumber[fieldProps[0].TableDescription] = ErrorHandler.generalRecordsWithoutIdNumber[fieldProps[0].TableDescription] + 1;
                            }
                            else
                            {
                                ErrorHandler.generalRecordsWithoutIdNumber.Add(fieldProps[0].TableDescription, 1);
                            }

                            ErrorHandler.SaveFixableError(connection, "B", tableName, fields, fieldVariables, fields[0].Substring(7), string.Empty, string.Empty);
                        }

                        errorFromThisSource = true;
                    }

                    // Duplicates are detected only for tables with children, because only they
                    // fill headerIds. A second row numbered 1005 is logged and saved as kind "A"
                    // and then skipped, so the first row's GUID remains the parent of 1005's
                    // children. Known duplicate part numbers in tkfprt are skipped without a log
                    // entry.
                    if (hasChildren && long.TryParse(fieldVariables[1], out idNumber) && headerIds.ContainsKey(idNumber))
                    {
                        errorFromThisSource = true;
                        if (!(tableName == "tkfprt" && Utilities.IsKnownDuplicatePartNumber(fieldVariables)))  // exclude log entry for known duplicates
                        {
                            ErrorHandler.LogError("An issue occurred in the " + fieldProps[0].TableDescription + " table: The record could not be created because it is a duplicate entry for Record# " + idNumber.ToString(), string.Empty, lblErrorCount, true);
                            ErrorHandler.SaveFixableError(connection, "A", tableName, fields, fieldVariables, string.Empty, string.Empty, string.Empty);

                        }
                    }

                    // For emlset and emlsrv the first field is upper-cased before the comparison,
                    // so "Supervisor" is skipped as well.
                    if (tableName == "emlset" || tableName == "emlsrv")
                    {
                        if (fieldVariables[1].ToUpper() == "SUPERVISOR")
                        {
                            errorFromThisSource = true;  // records for the SUPERVISOR id are not migrated
                        }
                    }

                    if (!errorFromThisSource)
                    {
                        // SetFieldValue appends the value of field i to sb, so the values follow
                        // the same order as the column list built by InitializeInsertStatement.
                        for (int i = 0; i < fields.Count(); i++)
                        {
                            Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                        }

                        // The literal 1 pairs with the [v19flg] column that
                        // InitializeInsertStatement adds for the same two tables; the two places
                        // must change together.
                        if (tableName == "altscd" || tableName == "rptscd")
                        {
                            sb.Append(",1");  // added value for the new column in ALTSCD
                        }

                        sb.Append(")");
                        // Substring(0, Length) yields the whole text. tmpCommand is kept so a
                        // failed statement can be written to the error log.
                        string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                        using (Command command = connection.CreateCommand())
                        {
                            try
                            {
                                // The foreign-key handler receives the record, and a parent is
                                // added to headerIds, only after its insert succeeds. A failed
                                // parent therefore has no map entry, and MigrateChildTable skips
                                // its children.
                                command.ExecuteNonQuery(tmpCommand);
                                ForeignKeyManager.UpdateSpecialTableHandler(tableName, fieldVariables);
                                if (hasChildren)
                                {
                                    headerIds.Add(idNumber, localGuid);
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                // Failures in lgrset, lgract or prdsts set the fatal flag, are
                                // logged as fatal and end the routine at once. For other tables
                                // IsValidError decides whether the failure is logged; either way
                                // the loop goes on to the next record.
                                if (tableName == "lgrset" || tableName == "lgract" || tableName == "prdsts")
                                {
                                    hasFatalError = true;
                                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, hasFatalError, lblErrorCount, string.Empty);
                                    return; // we have already rendered the db useless. Stop the damage.
                                }
                                else if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, ex.Message))
                                {
                                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty); // continue processing other records and tables
                                }
                            }
                        }
                    }

                    // Loads the next record into fieldVariables; a result of 0 ends the loop.
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }

                // The cursor is closed before IDENTITY_INSERT is switched off. The PostProcessor
                // check below runs even when the cursor returned no rows.
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
                if (tableHasIdentityColumn && !Utilities.IsMigrationAssigningNewRecordNumbersForTable(tableName))  // e.g. IAT
                {
                    using (Command command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("SET IDENTITY_INSERT [" + tableName.EscapeBrackets() + "] OFF");
                    }
                }
            }

            if (!TriggersAndConstraintsManager.PostProcessor(tableName, connection, lblErrorCount))
            {
                hasFatalError = true; // migrateTables() will respect this and end the migration
            }
        }

        /// <summary>
        /// Migrates one child table generically. Each row's parent number is read from the field
        /// whose Relation equals relation (for example "eqpmnt.recnum") and looked up in the
        /// parent's headerIds. The row is inserted with its own GUID as [_idnum] and the parent's
        /// GUID as [_idref]. Rows with a blank parent value, or a parent not in the map, are
        /// skipped without a log entry. Takeoff lines are handed to their own routine.
        /// </summary>
        private static void MigrateChildTable(string tableName, string relation, Dictionary<long, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            if (tableName == "tkflin")
            {
                MigrateTakeoffLinesTable(relation, headerIds, connection, lblOutput, lblErrorCount, progressBar);
                return;
            }

            ForeignKeyManager.InitializeSpecialTableHandler(tableName);
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            TriggersAndConstraintsManager.PreProcessor(tableName, connection, lblErrorCount);
            // relationIndex is one past the field's position because fieldVariables is offset by
            // one from fields; a relation on fields[2] gives relationIndex 3. If no field carries
            // the relation, the index stays 0.
            int relationIndex = 0;
            for (int i = 0; i < fieldProps.Count; i++)
            {
                if (fieldProps[i].Relation == relation)
                {
                    relationIndex = i + 1;
                    break;
                }
            }

            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                bool tableHasIdentityColumn = Utilities.TableHasIdentityColumn(tableName, connection);
                if (tableHasIdentityColumn && !Utilities.IsMigrationAssigningNewRecordNumbersForTable(tableName))  // e.g. IAT
                {
                    using (Command command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("SET IDENTITY_INSERT [" + tableName.EscapeBrackets() + "] ON");
                    }
                }

                // hasIdRef is true, so the column list has [_idref] right after [_idnum]. The
                // values must follow that order, which the two GUID appends below do.
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, true);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    if (!string.IsNullOrEmpty(fieldVariables[relationIndex]))
                    {
                        // The parent value is parsed as a whole number and looked up. "1005" finds
                        // the GUID stored when parent 1005 was inserted; if the number is not in
                        // the map, the row is skipped.
                        if (headerIds.TryGetValue(long.Parse(fieldVariables[relationIndex]), out Guid idValue))
                        {
                            sb.Append(",N'" + idValue.ToString() + "'");
                            for (int i = 0; i < fields.Count(); i++)
                            {
                                Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                            }

                            sb.Append(")");
                            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                            try
                            {
                                using (Command command = connection.CreateCommand())
                                {
                                    command.ExecuteNonQuery(tmpCommand);
                                    ForeignKeyManager.UpdateSpecialTableHandler(tableName, fieldVariables);
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                // No failure in a child table is fatal. IsValidError decides
                                // whether a failed insert is logged, and the loop continues either
                                // way.
                                if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, ex.Message))
                                {
                                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                                }
                            }
                        }
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
                if (tableHasIdentityColumn && !Utilities.IsMigrationAssigningNewRecordNumbersForTable(tableName))  // e.g. IAT
                {
                    using (Command command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("SET IDENTITY_INSERT [" + tableName.EscapeBrackets() + "] OFF");
                    }
                }
            }
            if (!TriggersAndConstraintsManager.PostProcessor(tableName, connection, lblErrorCount))
            {
                hasFatalError = true; // migrateTables() will respect this and end the migration
            }
        }

        /// <summary>
        /// Migrates takeoff lines like other child rows but rewrites their line numbers. Rows are
        /// read sorted by recnum, itmnum, phsnum and linnum, and each run of rows sharing their
        /// first three field values is renumbered 1, 2, 3 and so on. The original line number
        /// survives only in the error log. Unlike MigrateChildTable, this routine removes no
        /// dropped fields, sets no IDENTITY_INSERT, and calls neither the foreign-key handler nor
        /// the pre- and post-processors.
        /// </summary>
        private static void MigrateTakeoffLinesTable(string relation, Dictionary<long, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            string tableName = "tkflin";
            string lastKey = string.Empty;
            long localIncrementer = 0;
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            int relationIndex = 0;
            for (int i = 0; i < fieldProps.Count; i++)
            {
                if (fieldProps[i].Relation == relation)
                {
                    relationIndex = i + 1;
                    break;
                }
            }

            string[] fieldVariables = new string[fields.Length + 1];
            string[] tablesByRecord = new string[2];
            int[] numFieldsForTablesByRecord = new int[2];
            int tableCountInTablesByRecord = 0;
            int numFieldsInRecordsByRecord = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            // The count uses the unsorted query; the cursor below opens the sorted one.
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFieldsInRecordsByRecord, ref numFieldsForTablesByRecord, ref tablesByRecord, ref tableCountInTablesByRecord);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            // The sort keeps each group's rows together so the counter can restart once per group.
            // Without it, one group's rows could be split and numbered from 1 more than once.
            string key = "Select " + tableAndFieldList + " From " + tableName + " order by tkflin.recnum,tkflin.itmnum,tkflin.phsnum,tkflin.linnum";
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, key, fieldVariables, ref tableAndFieldList, ref numFieldsInRecordsByRecord, ref numFieldsForTablesByRecord, ref tablesByRecord, ref tableCountInTablesByRecord);
            if (opn_CursorNum != 0)
            {
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, true);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    // Counter example: rows with key 7,1,2 and linnum 10, 20 and 40 become 1, 2
                    // and 3, and the next row with key 7,1,3 restarts at 1. The counter advances
                    // for every row read, including rows later skipped for a missing parent, and
                    // lastKey is updated for those rows too.
                    if (fieldVariables[1] + "," + fieldVariables[2] + "," + fieldVariables[3] != lastKey)
                    {
                        localIncrementer = 0;
                    }

                    localIncrementer++;
                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    if (!string.IsNullOrEmpty(fieldVariables[relationIndex]))
                    {
                        if (headerIds.TryGetValue(long.Parse(fieldVariables[relationIndex]), out Guid idValue))
                        {
                            sb.Append(",N'" + idValue.ToString() + "'");
                            string linnum = string.Empty;
                            for (int i = 0; i < fields.Count(); i++)
                            {
                                // The substitution writes into fieldVariables before SetFieldValue
                                // reads it. The next fetch refills the array, so the original text
                                // survives only in linnum.
                                if (fields[i] == "tkflin.linnum")
                                {
                                    linnum = fieldVariables[i + 1];  // save it, subsitute local incrementer instead
                                    fieldVariables[i + 1] = localIncrementer.ToString();
                                }

                                Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                            }

                            sb.Append(")");
                            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                            try
                            {
                                using (Command command = connection.CreateCommand())
                                {
                                    command.ExecuteNonQuery(tmpCommand);
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, ex.Message))
                                {
                                    // The original line number goes to the log so the reported
                                    // line matches the source data rather than the renumbered
                                    // value.
                                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, linnum);  // continue processing other records and tables
                                }
                            }
                        }
                    }

                    lastKey = fieldVariables[1] + "," + fieldVariables[2] + "," + fieldVariables[3];
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFieldsInRecordsByRecord, numFieldsForTablesByRecord, tablesByRecord);
                }

                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFieldsInRecordsByRecord, tablesByRecord);
            }
        }

        /// <summary>
        /// Migrates lgrsub without parent links and builds the string-keyed map used by
        /// MigrateSubAccountsChildTable. Every failed insert is logged without the IsValidError
        /// filter, and none of them is fatal. No IDENTITY_INSERT is set for this table.
        /// </summary>
        private static void MigrateSubAccountsParentTable(out Dictionary<string, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            headerIds = new Dictionary<string, Guid>();
            string tableName = "lgrsub";
            ForeignKeyManager.InitializeSpecialTableHandler(tableName);
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, false);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    // Subaccount parents are keyed by the fourth field and the record number,
                    // joined by "-". MigrateSubAccountsChildTable builds the same key from its
                    // second and third fields. The key is added before the insert, and a repeated
                    // key keeps its first entry.
                    if (!headerIds.ContainsKey(fieldVariables[4] + "-" + fieldVariables[1]))
                    {
                        headerIds.Add(fieldVariables[4] + "-" + fieldVariables[1], localGuid);
                    }
                    // Null compound-relation maps are passed, so this table's fields are written
                    // without compound parent lookups.
                    for (int i = 0; i < fields.Count(); i++)
                    {
                        Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, null, null, null, ref sb, connection);
                    }

                    sb.Append(")");
                    string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                    try
                    {
                        using (Command command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery(tmpCommand);
                            ForeignKeyManager.UpdateSpecialTableHandler(tableName, fieldVariables);
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }

        /// <summary>
        /// Places subbal rows under their lgrsub parents. The key is the second and third field
        /// values joined by "-", so "4010" and "3" give "4010-3", and it is matched against the
        /// parent key. Rows without a matching parent are skipped without a log entry, and every
        /// failed insert is logged.
        /// </summary>
        private static void MigrateSubAccountsChildTable(Dictionary<string, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            string tableName = "subbal";
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, true);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    // The child's own GUID is not kept, since subbal has no child tables that need
                    // it.
                    sb.Append("(N'" + Utilities.NewSequentialGuid().ToString() + "'");
                    string lstKey = fieldVariables[2] + "-" + fieldVariables[3];
                    if (!string.IsNullOrEmpty(lstKey))
                    {
                        if (headerIds.TryGetValue(lstKey, out Guid idValue))
                        {
                            sb.Append(",N'" + idValue.ToString() + "'");
                            for (int i = 0; i < fields.Count(); i++)
                            {
                                Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, null, null, null, ref sb, connection);
                            }

                            sb.Append(")");
                            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                            try
                            {
                                using (Command command = connection.CreateCommand())
                                {
                                    command.ExecuteNonQuery(tmpCommand);
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                            }
                        }
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }

        /// <summary>
        /// Migrates schedl and maps each inserted row to its GUID, keyed by its first two field
        /// values joined by "-". MigrateScheduleLinesTable and MigrateSchedulesChildTable build the
        /// same key from their own first two fields. A key is added only after its insert succeeds,
        /// so a schedule that fails to insert gets no children migrated.
        /// </summary>
        private static void MigrateSchedulesParentTable(out Dictionary<string, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            headerIds = new Dictionary<string, Guid>();
            string tableName = "schedl";
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                // Schedules are top-level here, so the column list has no [_idref].
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, false);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    for (int i = 0; i < fields.Count(); i++)
                    {
                        Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                    }

                    sb.Append(")");
                    string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                    try
                    {
                        using (Command command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery(tmpCommand);
                            headerIds.Add(fieldVariables[1] + "-" + fieldVariables[2], localGuid);
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, ex.Message))
                        {
                            ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                        }
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }

        /// <summary>
        /// Migrates one child table of schedl. Each row's first two field values, joined by "-",
        /// form the parent key, and rows whose key is not in the map are skipped silently. Failed
        /// inserts are logged without the IsValidError filter.
        /// </summary>
        private static void MigrateSchedulesChildTable(string tableName, Dictionary<string, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, true);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    string lstKey = fieldVariables[1] + "-" + fieldVariables[2]; // schedule recnum and cntcde 
                    if (!string.IsNullOrEmpty(lstKey))
                    {
                        if (headerIds.TryGetValue(lstKey, out Guid idValue))
                        {
                            sb.Append(",N'" + idValue.ToString() + "'");
                            for (int i = 0; i < fields.Count(); i++)
                            {
                                Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                            }

                            sb.Append(")");
                            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                            try
                            {
                                using (Command command = connection.CreateCommand())
                                {
                                    command.ExecuteNonQuery(tmpCommand);
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                            }
                        }
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }

        /// <summary>
        /// Migrates schlin under schedl and returns a second map for schlin's own child tables.
        /// That map is keyed by the first, second and fourth field values, so values 12, 100 and 3
        /// give "12-100-3". A row enters this map only after its insert succeeds, and the first row
        /// with a given key keeps its GUID.
        /// </summary>
        private static void MigrateScheduleLinesTable(out Dictionary<string, Guid> lineTableIds, Dictionary<string, Guid> headerIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            lineTableIds = new Dictionary<string, Guid>();
            string tableName = "schlin";
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, true);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    string lstKey = fieldVariables[1] + "-" + fieldVariables[2]; // schedule recnum and cntcde 
                    if (!string.IsNullOrEmpty(lstKey))
                    {
                        if (headerIds.TryGetValue(lstKey, out Guid idValue))
                        {
                            sb.Append(",N'" + idValue.ToString() + "'");
                            for (int i = 0; i < fields.Count(); i++)
                            {
                                Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                            }

                            sb.Append(")");
                            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                            try
                            {
                                using (Command command = connection.CreateCommand())
                                {
                                    command.ExecuteNonQuery(tmpCommand);
                                }

                                // To track parent-child line id relations amongst tables
                                if (!lineTableIds.ContainsKey(fieldVariables[1] + "-" + fieldVariables[2] + "-" + fieldVariables[4]))
                                {
                                    lineTableIds.Add(fieldVariables[1] + "-" + fieldVariables[2] + "-" + fieldVariables[4], localGuid);
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, ex.Message))
                                {
                                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                                }
                            }
                        }
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }

        /// <summary>
        /// Migrates one child table of schlin. The key is this table's first three field values,
        /// which must equal the first, second and fourth values of the schlin row, for example
        /// "12-100-3". Rows that do not match are skipped silently.
        /// </summary>
        private static void MigrateScheduleLinesChildTable(string tableName, Dictionary<string, Guid> lineIds, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }
            
            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, true);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    string lstKey = fieldVariables[1] + "-" + fieldVariables[2] + "-" + fieldVariables[3]; // SCHLIN schedule recnum , SCHLIN cntcde , SCHLIN lincde 
                    if (!string.IsNullOrEmpty(lstKey))
                    {
                        if (lineIds.TryGetValue(lstKey, out Guid idValue))
                        {
                            sb.Append(",N'" + idValue.ToString() + "'");
                            for (int i = 0; i < fields.Count(); i++)
                            {
                                Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                            }

                            sb.Append(")");
                            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                            try
                            {
                                using (Command command = connection.CreateCommand())
                                {
                                    command.ExecuteNonQuery(tmpCommand);
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, ex.Message))
                                {
                                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                                }
                            }
                        }
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }

        /// <summary>
        /// Migrates the untbll headers, keeping their record numbers; IDENTITY_INSERT is switched
        /// on without the identity-column check the general routines make. It returns two maps
        /// keyed by record number: one to the header's GUID and one to its job number. A number
        /// enters headerIds before its job is checked, so a header without a job still blocks later
        /// duplicates but gets no headerJobs entry, and MigrateUnitaryBillingLinesTable skips its
        /// lines.
        /// </summary>
        private static void MigrateUnitaryBillingHeaderTable(out Dictionary<long, Guid> headerIds, out Dictionary<long, long> headerJobs, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            headerIds = new Dictionary<long, Guid>();
            headerJobs = new Dictionary<long, long>();
            string tableName = "untbll";
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            Utilities.GetParentFieldsForCompoundRelations(tableName, fieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                using (Command command = connection.CreateCommand())
                {
                    command.ExecuteNonQuery("SET IDENTITY_INSERT [" + tableName.EscapeBrackets() + "] ON");
                }

                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, false);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");

                    long relation = 0;
                    // The first field is the record number and the second is the job number. A
                    // repeated number is logged and saved as kind "A", and a non-numeric number
                    // takes the last branch.
                    if (long.TryParse(fieldVariables[1], out relation))
                    {
                        if (!headerIds.ContainsKey(relation))
                        {
                            headerIds.Add(relation, localGuid);
                            long relationJob = 0;
                            if (long.TryParse(fieldVariables[2], out relationJob))
                            {
                                headerJobs.Add(relation, relationJob);
                                for (int i = 0; i < fields.Count(); i++)
                                {
                                    Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                                }

                                sb.Append(")");
                                string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                                try
                                {
                                    using (Command command = connection.CreateCommand())
                                    {
                                        command.ExecuteNonQuery(tmpCommand);
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex);
                                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                                }
                            }
                            else
                            {
                                // A header without a Job# cannot be created; log it.
                                ErrorHandler.LogError("An issue occurred in the " + fieldProps[0].TableDescription + " table: Record# " + relation.ToString() + " could not be created because there is no value for the Job# field", string.Empty, lblErrorCount, true);
                                // fields[1].Substring(7) names the job field for the fixable
                                // error, just as fields[0] names the record-number field in the
                                // branch below.
                                ErrorHandler.SaveFixableError(connection, "B", tableName, fields, fieldVariables, fields[1].Substring(7), string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            ErrorHandler.LogError("An issue occurred in the " + fieldProps[0].TableDescription + " table: The record could not be created because it is a duplicate entry for Record# " + relation.ToString(), string.Empty, lblErrorCount, true);
                            ErrorHandler.SaveFixableError(connection, "A", tableName, fields, fieldVariables, string.Empty, string.Empty, string.Empty);
                        }
                    }
                    else
                    {
                        // Unit Billings records without a record number are only counted, not logged individually.
                        if (ErrorHandler.generalRecordsWithoutIdNumber.ContainsKey(fieldProps[0].TableDescription))
                        {
                            ErrorHandler.generalRecordsWithoutIdNumber[fieldProps[0].TableDescription] = ErrorHandler.generalRecordsWithoutIdNumber[fieldProps[0].TableDescription] + 1;
                        }
                        else
                        {
                            ErrorHandler.generalRecordsWithoutIdNumber.Add(fieldProps[0].TableDescription, 1);
                        }

                        ErrorHandler.SaveFixableError(connection, "B", tableName, fields, fieldVariables, fields[0].Substring(7), string.Empty, string.Empty);
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
                // IDENTITY_INSERT is switched off only inside this block, matching the ON above,
                // which is also reached only when the cursor opened.
                using (Command command = connection.CreateCommand())
                {
                    command.ExecuteNonQuery("SET IDENTITY_INSERT [" + tableName.EscapeBrackets() + "] OFF");
                }
            }
        }

        /// <summary>
        /// Migrates untlin lines under their untbll headers and adds a job column that the source
        /// lines do not have, filled from the header's job number. The extra field is inserted at
        /// position 2 of tmpFields and tmpFieldProps and its value at position 3 of fieldVariables,
        /// which keeps fieldVariables[k] lined up with tmpFields[k-1]. Lines whose header is
        /// missing or has no job are skipped without a log entry.
        /// </summary>
        private static void MigrateUnitaryBillingLinesTable(Dictionary<long, Guid> headerIds, Dictionary<long, long> headerJobs, Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            string tableName = "untlin";
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] tmpFields = tableAndFieldList.Split(',');
            List<FieldProps.Props> tmpFieldProps = FieldProps.GetFieldProps(tmpFields, connection);

            lblOutput.Text = "Migrating " + tmpFieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            // Add where column is to be inserted
            List<string> tmpFieldsInsert = tmpFields.ToList();
            tmpFieldsInsert.Insert(2, "untlin.jobnum");
            tmpFields = tmpFieldsInsert.ToArray();

            // Manage field properties to account for added field
            FieldProps.Props jobCol = new FieldProps.Props();  // new column
            jobCol.Decimals = 0;
            jobCol.FieldDescription = "Job#";
            jobCol.IsRequired = true;
            jobCol.Length = 10;
            jobCol.Relation = "actrec.recnum";
            jobCol.TableDescription = "";
            jobCol.Type = "N";
            tmpFieldProps.Insert(2, jobCol);

            Utilities.GetParentFieldsForCompoundRelations(tableName, tmpFieldProps, out Dictionary<int, int> toKeyParentIndex, out Dictionary<int, int> cntKeyParentIndex, out Dictionary<int, int> phsKeyParentIndex);
            string[] fieldVariables = new string[tmpFields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            // The query still uses the source field list without jobnum; the job value is added to
            // each fetched row below.
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);

            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                // "untlin.jobnum," is placed at a fixed character offset in the field list used
                // for the column names. The column order this produces has to match the position
                // of the job value in tmpFields and fieldVariables, because the VALUES follow the
                // order of tmpFields.
                string tmpInsertion = tableAndFieldList.Insert(28, "untlin.jobnum,"); // insert 'jobnum' as last field of this group of four in the insert string
                string insertStatementInitialized = InitializeInsertStatement(tableName, tmpInsertion, true);
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    numberOfRecordsProcessing++;
                    if (progressBar.Visible)
                    {
                        long idNumber = 0;
                        Math.DivRem(numberOfRecordsProcessing, 25, out idNumber);
                        if (idNumber == 0)
                        {
                            progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                            progressBar.Refresh();
                            Application.DoEvents();
                        }
                    }

                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    sb.Append("(N'" + Utilities.NewSequentialGuid().ToString() + "'");
                    // The header number in fieldVariables[1] is parsed for both lookups, and both
                    // must succeed or the line is skipped.
                    if (!string.IsNullOrEmpty(fieldVariables[1]))
                    {
                        if (headerIds.TryGetValue(long.Parse(fieldVariables[1]), out Guid idValue))
                        {
                            sb.Append(",N'" + idValue.ToString() + "'");
                            long localJob = 0;
                            if (!string.IsNullOrEmpty(fieldVariables[1]))
                            {
                                if (headerJobs.TryGetValue(long.Parse(fieldVariables[1]), out localJob))
                                {
                                    // The list round trip creates a new array, one slot longer,
                                    // for this row. fieldVariables then refers to it for
                                    // SetFieldValue, the error log and the next fetch.
                                    List<string> tmpVariablesInsert = fieldVariables.ToList();
                                    tmpVariablesInsert.Insert(3, localJob.ToString()); // insert the new job# as the fourth element of the array to store this new variable and preserve other variables' locations in the array
                                    fieldVariables = tmpVariablesInsert.ToArray();

                                    for (int i = 0; i < tmpFields.Count(); i++)
                                    {
                                        Utilities.SetFieldValue(i, tmpFields, fieldVariables, tmpFieldProps, toKeyParentIndex, cntKeyParentIndex, phsKeyParentIndex, ref sb, connection);
                                    }

                                    sb.Append(")");
                                    string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                                    try
                                    {
                                        using (Command command = connection.CreateCommand())
                                        {
                                            command.ExecuteNonQuery(tmpCommand);
                                        }
                                    }
                                    catch (SQLException ex)
                                    {
                                        Log.Exception(ex);
                                        ErrorHandler.LogError(connection, tableName, tmpFields, tmpFieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                                    }
                                }
                            }
                        }
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }
        /// <summary>
        /// Reads every row of asmcls or prtcls into memory as ClassData (number, name, indent,
        /// parent and a has-children flag). It then passes the whole list to
        /// AssemblyAndPartClassRepairer.AnalyzeAndRepair and inserts the list in its resulting
        /// order. Reading everything first lets the repairer see every row before any is written.
        /// Progress is measured against the count taken from the source table.
        /// </summary>
        private static void MigrateAssemblyOrPartClassesTable(Connection connection, string tableName, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            long localIntervalCounter = 0;
            ForeignKeyManager.InitializeSpecialTableHandler(tableName);
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            long numberOfRecordsProcessed = CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, querying, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            long numberOfRecordsProcessing = 0;
            SetProgressBarWidth(progressBar, lblOutput);
            progressBar.Visible = numberOfRecordsProcessed > progressBarThreshold;
            List<ClassData> classDataArray = new List<ClassData>();

            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);  // read the first table only
            if (opn_CursorNum != 0)
            {
                while (opn_CursorNum != 0)
                {
                    if (Utilities.HasUserCancelled)
                    {
                        return;
                    }

                    // Only the first five fields are kept, taken by position from
                    // fieldVariables[1] to [5].
                    classDataArray.Add(new ClassData(fieldVariables[1], fieldVariables[2], fieldVariables[3], fieldVariables[4], fieldVariables[5]));
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }

                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }

            AssemblyAndPartClassRepairer.AnalyzeAndRepair(tableName, classDataArray);
            // The column list comes from the full field list, but each row appends exactly five
            // values after the GUID. The field list must therefore contain just these five fields
            // once dropped fields are removed.
            string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, false);
            foreach (ClassData parentData in classDataArray)
            {
                numberOfRecordsProcessing++;
                if (progressBar.Visible)
                {
                    localIntervalCounter = 0;
                    Math.DivRem(numberOfRecordsProcessing, 25, out localIntervalCounter);
                    if (localIntervalCounter == 0)
                    {
                        progressBar.Value = (int)(numberOfRecordsProcessing * 100 / numberOfRecordsProcessed);
                        progressBar.Refresh();
                        Application.DoEvents();
                    }
                }

                // fieldVariables is refilled from the repaired data, so UpdateSpecialTableHandler,
                // IsValidError and the error log see the values that were actually inserted.
                fieldVariables[1] = parentData.Number.ToString();
                fieldVariables[2] = parentData.Name;
                fieldVariables[3] = parentData.Indent.ToString();
                fieldVariables[4] = parentData.Parent.ToString();
                fieldVariables[5] = parentData.HasKid ? "1" : "0";

                StringBuilder sb = new StringBuilder(insertStatementInitialized);
                Guid localGuid = Utilities.NewSequentialGuid();
                sb.Append("(N'" + localGuid.ToString() + "'");
                // Values are written as literals: numbers as they are, the name as an N'' string
                // with each single quote doubled (Pipe's becomes N'Pipe''s'), and the flag as 1 or
                // 0.
                sb.Append("," + parentData.Number.ToString() + @",N'" + parentData.Name.Replace("'", "''") + "'," + parentData.Indent.ToString() + @"," + parentData.Parent.ToString() + "," + (parentData.HasKid ? "1" : "0"));
                sb.Append(")");
                string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                using (Command command = connection.CreateCommand())
                {
                    try
                    {
                        command.ExecuteNonQuery(tmpCommand);
                        ForeignKeyManager.UpdateSpecialTableHandler(tableName, fieldVariables);
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        if (Utilities.IsValidError(tableName, fieldProps, fieldVariables, ex.Message))
                        {
                            ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Migrates fldlib into usrfld and mnudat into usrmnu, and writes one access row per user
        /// group into fldacs or mnuacs, linked by [_idref] to the new row. Any other table name
        /// throws. A source row is inserted only when the checks below set errorFromThisSource. Its
        /// group field, the last value read, is split into group names, which are mapped to group
        /// numbers through Utilities.GetUserGroups.
        /// </summary>
        private static void MigrateSpecialTable(string tableName, Connection connection, Label lblOutput, Label lblErrorCount)  // FieldLibrary and DataDictionary
        {
            // Since the methodology used for these routines is different from all other routines, local declarations are not consistent with the rest of this class.
            string tableFriendlyName = string.Empty;
            string sourceFieldList = string.Empty;
            string sourceGroupField = string.Empty;
            char delimiter;
            string[] destinationFieldList;
            string destinationTable = string.Empty;
            string destinationGroupTable = string.Empty;
            int numFieldsToPropsMap = 0;
            // Some selections per table.
            if (tableName == "fldlib")
            {
                tableFriendlyName = "Field Library";
                sourceFieldList = "fldlib.tblnam,fldlib.fldnme,fldlib.unique,fldlib.lcklst,fldlib.qwkmtc,fldlib.usrreq,fldlib.usrskp,fldlib.lckedt,fldlib.defalt,fldlib.usrprm,fldlib.usrdsc,fldlib.fldcse,fldlib.splchk,fldlib.hasgrp,fldlib.fldtyp";
                sourceGroupField = "fldlib.grpacs";
                destinationTable = "usrfld";
                destinationGroupTable = "fldacs";
                // numFieldsToPropsMap is the first index of sourceFields that the insert check
                // examines. It is 3 for fldlib, so the table and field names in [1] and [2] are
                // not examined, and 4 for mnudat, so only the group field in [4] is examined.
                numFieldsToPropsMap = 3;
                delimiter = '|';
                using (Command command = connection.CreateCommand())
                {
                    // usrfld is emptied only for fldlib; usrmnu is not emptied here.
                    command.ExecuteNonQuery("DELETE FROM [usrfld] WHERE (1=1)");
                }
            }
            else if (tableName == "mnudat")
            {
                tableFriendlyName = "Menu System";
                sourceFieldList = "mnudat.menu1,mnudat.menu2,mnudat.menu3";
                sourceGroupField = "mnudat.mnugrp";
                destinationTable = "usrmnu";
                destinationGroupTable = "mnuacs";
                numFieldsToPropsMap = 4;
                delimiter = ',';
            }
            else
            {
                throw new Exception("Unexpected table '" + tableName + "' passed to MigrateSpecialTable.");
            }

            destinationFieldList = sourceFieldList.Split(',');
            List<FieldProps.Props> destinationProps = FieldProps.GetFieldPropsForSpecialTable(tableName, sourceFieldList);
            lblOutput.Text = "Migrating " + tableFriendlyName + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            // Get user groups to seek the group numbers appropriate for insert to target table
            Dictionary<int, string> groupNamesIDs = Utilities.GetUserGroups();
            // The column list is built from the source fields with renames (menu1 to menu_1,
            // unique to usrunq, fldtyp to usrtyp) and has no [_idref]. The group field is not part
            // of it.
            string insertStatementInitialized = InitializeInsertStatement(destinationTable, sourceFieldList, false);
            // Two slots more than the field list, so the group field sits in the last slot: [16]
            // of 17 for fldlib and [4] of 5 for mnudat.
            string[] sourceFields = new string[destinationFieldList.Length + 2];
            string[] sourceTables = new string[2];
            int[] numSourceFieldsInTable = new int[2];
            int numSourceRecords = 0;
            int numSourceTables = 0;
            string querying = "Select " + sourceFieldList + "," + sourceGroupField + " From " + tableName;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, sourceFields, ref sourceFieldList, ref numSourceRecords, ref numSourceFieldsInTable, ref sourceTables, ref numSourceTables);
            while (opn_CursorNum != 0)
            {
                if (Utilities.HasUserCancelled)
                {
                    return;
                }

                bool errorFromThisSource = false;
                // For fldlib a row is inserted when any of [3] to [14] or the group field [16] is
                // non-blank and not "0". A row is also inserted when its type [15] is not "C" and
                // its field name contains usrdf but is not usrdf6 to usrdf9. For mnudat a row is
                // inserted only when its group field is non-blank and not "0".
                for (int i = numFieldsToPropsMap; i < sourceFields.Length; i++)  // identify records that are completely blank
                {
                    if (tableName == "fldlib")
                    {
                        if (i == 15) // data type: string either N, C, or blank
                        {
                            if (sourceFields[15] != "C")
                            {
                                if (sourceFields[2].IndexOf("usrdf") > -1)
                                {
                                    string tmp = sourceFields[2].ToLower();
                                    if (tmp != "usrdf6" && tmp != "usrdf7" && tmp != "usrdf8" && tmp != "usrdf9")
                                    {
                                        // custom fields ("usrdf...") that are not character fields are migrated
                                        errorFromThisSource = true;
                                    }
                                }
                            }
                        }
                        else // client ID: string either blank or number != 0
                        {
                            if (sourceFields[i].Length > 0)
                            {
                                if (sourceFields[i] != "0")
                                {
                                    errorFromThisSource = true;
                                    break;
                                }
                            }
                        }
                    }
                    else // what remains is the menu tables
                    {
                        if (sourceFields[i].Length > 0 && sourceFields[i] != "0")
                        {
                            errorFromThisSource = true;
                            break;
                        }
                    }
                }

                if (errorFromThisSource)
                {
                    // In this routine errorFromThisSource set to true means the row is inserted.
                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    Guid localGuid = Utilities.NewSequentialGuid();
                    sb.Append("(N'" + localGuid.ToString() + "'");
                    for (int i = 0; i < destinationFieldList.Count(); i++)
                    {
                        Utilities.SetFieldValue(i, destinationFieldList, sourceFields, destinationProps, null, null, null, ref sb, connection);
                    }

                    sb.Append(")");
                    string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                    try
                    {
                        using (Command command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery(tmpCommand);
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        ErrorHandler.LogError(connection, tableName, destinationFieldList, destinationProps, sourceFields, tmpCommand, ex, false, lblErrorCount, string.Empty); // continue processing other records and tables
                    }

                    // Now write group information for this foreign key relationship (USRFLD, USRMNU)
                    int iPosition = sourceFields.GetUpperBound(0);
                    if (sourceFields[iPosition].Length > 0)
                    {
                        // A trailing comma or bar in the group value overrides the delimiter, so
                        // "Office|Field|" splits on '|' into "Office", "Field" and an empty entry,
                        // which is skipped. The override stays in effect for later rows of the
                        // same table.
                        char[] trailingGroupChar = sourceFields[iPosition].Substring(sourceFields[iPosition].Length - 1).ToCharArray();  // the trailing character decides the delimiter
                        if (trailingGroupChar[0] == ',' || trailingGroupChar[0] == '|')
                        {
                            delimiter = trailingGroupChar[0];
                        }

                        string[] userGroups = sourceFields[iPosition].Split(delimiter);
                        foreach (string groupName in userGroups)
                        {
                            if (groupName.Length > 0)
                            {
                                int idNumberAsKey = 0;
                                try
                                {
                                    // Single throws when no group, or more than one group, has
                                    // this name. The exception is logged and the key stays 0, so
                                    // no access row is written; only group numbers above 0 are
                                    // written.
                                    idNumberAsKey = groupNamesIDs.Single(x => x.Value == groupName).Key;
                                }
                                catch (Exception ex)
                                {
                                    Log.Exception(ex);
                                } // this happens when the group name exists but the group itself does not.
                                if (idNumberAsKey > 0)
                                {
                                    try
                                    {
                                        using (Command command = connection.CreateCommand())
                                        {
                                            command.SetParameter("newGuid", Utilities.NewSequentialGuid());
                                            command.SetParameter("parentGuid", localGuid);
                                            command.SetParameter("groupNumber", idNumberAsKey);
                                            // The access row is inserted with parameters rather
                                            // than as literal text.
                                            command.ExecuteNonQuery("INSERT INTO [" + destinationGroupTable.EscapeBrackets() + "]([_idnum],[_idref],[grpnum]) VALUES (@newGuid, @parentGuid, @groupNumber)");
                                        }
                                    }
                                    catch (SQLException ex)
                                    {
                                        Log.Exception(ex);
                                        ErrorHandler.LogError(connection, tableName, destinationFieldList, destinationProps, sourceFields, tmpCommand, ex, false, lblErrorCount, string.Empty); // continue processing other records and tables
                                    }
                                }
                            }
                        }
                    }
                }

                opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, sourceFields, sourceFieldList, numSourceRecords, numSourceFieldsInTable, sourceTables);
            }

            opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numSourceRecords, sourceTables);
            // After all menu rows are in, the Utilities menu entries are removed or renumbered to
            // fit the new menu structure.
            if (tableName == "mnudat")
            {
                FixGroupAccessForUtilitesMenuStructureChanges(connection);
            }
        }

        /// <summary>
        /// Migrates dshscr by expanding each source row into one row per listed group. The second
        /// field holds comma-separated group names, and each name found exactly once in the group
        /// list becomes a row with the first field's value and that group's number. Names that are
        /// not found are skipped after the exception is logged, and a row with an empty group field
        /// writes nothing.
        /// </summary>
        private static void MigrateDashboardSecurityTable(Connection connection, Label lblOutput, Label lblErrorCount)
        {
            string tableName = "dshscr";
            string tableFriendlyName = "Dashboard Security";
            string sourceFieldList = "dshscr.dshgrp,dshscr.scrgrp";
            char delimiter = ',';
            string[] destinationFieldList = sourceFieldList.Split(',');
            List<FieldProps.Props> destinationProps = FieldProps.GetFieldProps(destinationFieldList, connection);
            lblOutput.Text = "Migrating " + tableFriendlyName + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            // Get user groups to seek the group numbers appropriate for insert to target table
            Dictionary<int, string> groupNamesIDs = Utilities.GetUserGroups();
            string insertStatementInitialized = InitializeInsertStatement(tableName, sourceFieldList, false);
            string[] sourceFields = new string[destinationFieldList.Length + 2];
            string[] sourceTables = new string[2];
            int[] numSourceFieldsInTable = new int[2];
            int numSourceRecords = 0;
            int numSourceTables = 0;
            string querying = "Select " + sourceFieldList + " From " + tableName;
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, sourceFields, ref sourceFieldList, ref numSourceRecords, ref numSourceFieldsInTable, ref sourceTables, ref numSourceTables);
            while (opn_CursorNum != 0)
            {
                if (Utilities.HasUserCancelled)
                {
                    return;
                }

                // Index 2 of sourceFields is scrgrp, the second listed field; index 1 is dshgrp.
                int routingFieldNumber = 2;
                if (sourceFields[routingFieldNumber].Length > 0)
                {
                    string[] userGroups = sourceFields[routingFieldNumber].Split(delimiter);
                    foreach (string groupName in userGroups)
                    {
                        if (groupName.Length > 0)
                        {
                            int idNumberAsKey = 0;
                            try
                            {
                                idNumberAsKey = groupNamesIDs.Single(x => x.Value == groupName).Key;
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex);
                            } // this happens when the group name exists but the group itself does not.
                            if (idNumberAsKey > 0)
                            {
                                StringBuilder sb = new StringBuilder(insertStatementInitialized);
                                Guid localGuid = Utilities.NewSequentialGuid();
                                sb.Append("(N'" + localGuid.ToString() + "'");
                                Utilities.SetFieldValue(0, destinationFieldList, sourceFields, destinationProps, null, null, null, ref sb, connection); // NOTE THAT WE DO NOT PASS FIELD 1 
                                // The INSERT columns are [_idnum], [dshgrp] and [scrgrp], so
                                // [scrgrp] receives the group number rather than the source text.
                                sb.Append("," + idNumberAsKey.ToString());
                                sb.Append(")");
                                string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                                try
                                {
                                    using (Command command = connection.CreateCommand())
                                    {
                                        command.ExecuteNonQuery(tmpCommand);
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex);
                                    ErrorHandler.LogError(connection, tableName, destinationFieldList, destinationProps, sourceFields, tmpCommand, ex, false, lblErrorCount, string.Empty); // continue processing other records and tables
                                }
                            }
                        }
                    }
                }

                opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, sourceFields, sourceFieldList, numSourceRecords, numSourceFieldsInTable, sourceTables);
            }

            opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numSourceRecords, sourceTables);
        }

        /// <summary>
        /// Fills the company data in two steps. First a single UPDATE writes selected company
        /// fields into dbprps, then an INSERT is made for each cmpany record into the cmpany table
        /// that MigrateIt emptied. A failed update sets hasFatalError, but this routine still
        /// inserts the cmpany rows; MigrateTables stops before the next table.
        /// </summary>
        internal static void MigrateCompanyTable(Connection connection, Label lblOutput, Label lblErrorCount, ProgressBar progressBar)
        {
            if (Utilities.HasUserCancelled)
            {
                return;
            }

            // This routine is used to populate an empty, existing DBPRPS.
            string tableName = "cmpany";
            MigrateSpecialFieldsInCompanyTable(connection, lblErrorCount);
            string tables = string.Empty;
            string indexes = string.Empty;
            string tableAndFieldList = CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref tables, ref indexes);
            List<string> droppedFields = Utilities.GetDroppedFieldsForTable(tableName);
            foreach (string droppedField in droppedFields)
            {
                tableAndFieldList = tableAndFieldList.Replace("," + droppedField, string.Empty);
            }

            string[] fields = tableAndFieldList.Split(',');
            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            lblOutput.Text = "Migrating " + fieldProps[0].TableDescription + "...";
            lblOutput.Refresh();
            Application.DoEvents();

            string[] fieldVariables = new string[fields.Length + 1];
            string[] tableNames = new string[2];
            int[] tbl_Cnt = new int[2];
            int numTables = 0;
            int numFields = 0;
            string querying = "Select " + tableAndFieldList + " From " + tableName;
            // Unlike the other table routines, no record count is taken here and the progress bar
            // is left untouched.
            int opn_CursorNum = CBFunctions.Dbs_Opn_Qry(0, DatabaseProps.DataPath, querying, fieldVariables, ref tableAndFieldList, ref numFields, ref tbl_Cnt, ref tableNames, ref numTables);
            if (opn_CursorNum != 0)
            {
                string insertStatementInitialized = InitializeInsertStatement(tableName, tableAndFieldList, false);
                while (opn_CursorNum != 0)
                {
                    StringBuilder sb = new StringBuilder(insertStatementInitialized);
                    sb.Append("(N'" + Utilities.NewSequentialGuid().ToString() + "'");
                    for (int i = 0; i < fields.Count(); i++)
                    {
                        Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, null, null, null, ref sb, connection);
                    }

                    sb.Append(")");
                    string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
                    try
                    {
                        using (Command command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery(tmpCommand);
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, lblErrorCount, string.Empty);  // continue processing other records and tables
                    }
                    opn_CursorNum = CBFunctions.Dbs_Nxt_Qry(0, fieldVariables, tableAndFieldList, numFields, tbl_Cnt, tableNames);
                }
                opn_CursorNum = CBFunctions.Dbs_Cls_Qry(ref numFields, tableNames);
            }
        }

        /// <summary>
        /// Copies eight company fields into the existing dbprps row with one UPDATE. The product
        /// edition is written as a bare number, and the date is converted to SQL form or set to
        /// NULL when the conversion returns null. Two flags become 1 only for the exact text "1",
        /// the contact record number treats blank as 0, and three text fields go in as parameters.
        /// The ninth value, the company name, is used only to decide issmpl.
        /// </summary>
        private static void MigrateSpecialFieldsInCompanyTable(Connection connection, Label lblErrorCount)  // these company fields are written to DBPRPS with a separate UPDATE query
        {
            string tableName = "cmpany";
            string sourceFieldList = "cmpany.prdedt,cmpany.pepdte,cmpany.isarch,cmpany.oneise,cmpany.ctcrec,cmpany.dshbrd,cmpany.docopy,cmpany.usdate,cmpany.cmpnme";
            string destinationFieldList = "dbprps.prdedt,dbprps.pepdte,dbprps.isarch,dbprps.oneise,dbprps.ctcrec,dbprps.dshbrd,dbprps.docopy,dbprps.usdate";
            string[] existingValues = CBFunctions.Dbs_Get_Fld(DatabaseProps.DataPath, tableName, sourceFieldList, string.Empty, string.Empty).Split('\t');
            string[] destinationProps = destinationFieldList.Split(',');
            List<FieldProps.Props> destinationFPs = FieldProps.GetFieldProps(destinationProps, connection);
            StringBuilder sb = new StringBuilder("UPDATE [dbprps] SET");
            // prdedt is written without quotes, so existingValues[0] has to be digits; MigrateIt
            // already checked that the edition is "1" or "2".
            sb.Append(" [prdedt]=" + existingValues[0]);
            string usDateAsSQLDate = Utilities.ReformatDateStringFromSMBDateToSQLDate(existingValues[1]);
            if (usDateAsSQLDate == null)
            {
                sb.Append(", [pepdte]=NULL");
            }
            else
            {
                sb.Append(", [pepdte]=N'" + usDateAsSQLDate + "'");
            }

            int localBoolean = existingValues[2] == "1" ? 1 : 0;
            sb.Append(", [isarch]=" + localBoolean.ToString());
            localBoolean = existingValues[3] == "1" ? 1 : 0;
            sb.Append(", [oneise]=" + localBoolean.ToString());
            // A blank value becomes 0, so "" gives [ctcrec]=0 and "42" gives [ctcrec]=42.
            long ctc = existingValues[4] == string.Empty ? 0 : long.Parse(existingValues[4]);
            sb.Append(", [ctcrec]=" + ctc.ToString());
            sb.Append(", [dshbrd]=@dshbrd");
            sb.Append(", [docopy]=@docopy");
            sb.Append(", [usdate]=@usdate");
            int localSampleCompanyIndicator = 0;
            // issmpl is 1 when the new database has a fixed sample-company name, or when the
            // edition and company name match one of two fixed pairs, one for edition 1 and one for
            // edition 2. && binds before ||, so each pair is tested as a unit.
            if (connection.Database.DB_NAME().ToUpper() == "SAMPLE COMPANY" || (existingValues[0] == "1" && existingValues[8].ToUpper() == "MANAGED RITE CONSTRUCTION" || existingValues[0] == "2" && existingValues[8].ToUpper() == "SAGE"))
            {
                localSampleCompanyIndicator = 1;
            }
            sb.Append(", [issmpl]=" + localSampleCompanyIndicator.ToString());
            sb.Append(";");
            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
            try
            {
                using (Command command = connection.CreateCommand())
                {
                    // dshbrd, docopy and usdate are passed as parameters, so their text needs no
                    // quoting.
                    command.SetParameter("dshbrd", existingValues[5]);
                    command.SetParameter("docopy", existingValues[6]);
                    command.SetParameter("usdate", existingValues[7]);
                    command.ExecuteNonQuery(tmpCommand);
                }
            }
            catch (SQLException ex)
            {
                Log.Exception(ex);
                // A failed update is logged as fatal and sets the flag, and MigrateTables then
                // stops before its next table.
                hasFatalError = true;
                ErrorHandler.LogError(tableName, tmpCommand, ex.Message, hasFatalError, lblErrorCount);
            }
        }

        /// <summary>
        /// Runs one T-SQL batch that walks every job in actrec with a local cursor. For each job
        /// lacking them, it inserts phase 0 into jobphs and bid item 0 into biditm, both named
        /// 'None' and linked to the job's [_idnum]. Existing zero rows are left alone, so running
        /// the batch twice adds nothing. A failure is logged but not fatal.
        /// </summary>
        internal static void CreateNonexistantPhaseAndBidItemZero(Connection connection, Label lblOutput, Label lblErrorCount)
        {
            lblOutput.Text = "Creating bid items and phases...";
            lblOutput.Refresh();
            Application.DoEvents();
            StringBuilder sb = new StringBuilder();
            sb.Append("DECLARE @jobID UNIQUEIDENTIFIER, @jobNumber bigint\n");
            sb.Append("DECLARE job_cursor CURSOR LOCAL FOR SELECT [dbo].[actrec].[_idnum],[dbo].[actrec].[recnum] FROM [dbo].[actrec]\n");
            sb.Append("OPEN job_cursor\n");
            sb.Append("FETCH NEXT FROM job_cursor INTO @jobID, @jobNumber\n");
            sb.Append("WHILE @@FETCH_STATUS = 0\n");
            sb.Append("  BEGIN\n");
            // Each test counts this job's rows with number 0; only a count of 0 leads to the
            // insert.
            sb.Append("    IF (SELECT COUNT([_idnum]) FROM [dbo].[jobphs] WHERE [recnum] = @jobNumber AND [phsnum] = 0) = 0\n");
            sb.Append("      BEGIN\n");
            sb.Append("        INSERT INTO [dbo].[jobphs] ([_idref],[recnum], [phsnum], [phsnme]) VALUES (@jobID, @jobNumber, 0, N'None')\n"); // WE DO *NOT* SET CREATED BY OR ANY DATE FIELDS; USE THE DATABASE DEFAULT VALUE
            sb.Append("      END\n");
            sb.Append("    IF (SELECT COUNT([_idnum]) FROM [dbo].[biditm] WHERE [recnum] = @jobNumber AND [itmnum] = 0) = 0\n");
            sb.Append("      BEGIN\n");
            sb.Append("        INSERT INTO [dbo].[biditm] ([_idref],[recnum], [itmnum], [itmnme], [itmtyp]) VALUES (@jobID, @jobNumber, 0, N'None', 1)\n");
            sb.Append("      END\n");
            sb.Append("    FETCH NEXT FROM job_cursor INTO @jobID, @jobNumber\n");
            sb.Append("  END\n"); // WHILE
            // CLOSE and DEALLOCATE release the cursor within the same batch.
            sb.Append("CLOSE job_cursor;\n");
            sb.Append("DEALLOCATE job_cursor;\n");
            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
            try
            {
                using (Command command = connection.CreateCommand())
                {
                    command.ExecuteNonQuery(tmpCommand);
                }
            }
            catch (SQLException ex)
            {
                Log.Exception(ex);
                ErrorHandler.LogError("Unable to create records for Bid Item zero and Phase zero for jobs", ex.Message, lblErrorCount, true);  // continue processing other records and tables
            }
        }

        /// <summary>
        /// Builds "INSERT INTO [table]([_idnum],[col],...) VALUES ", with [_idref] second when
        /// hasIdRef is true. Each column name is the field's text after its first seven characters,
        /// a six-letter table name and the dot. Fields for which
        /// IsMigrationAssigningNewRecordNumbersForTable returns true are left out. Example, with
        /// neither field excluded: ("jobphs", "jobphs.recnum,jobphs.phsnum", true) gives INSERT
        /// INTO [jobphs]([_idnum],[_idref],[recnum],[phsnum]) VALUES .
        /// </summary>
        private static string InitializeInsertStatement(string tableName, string fieldList, bool hasIdRef)
        {
            StringBuilder sb = new StringBuilder("INSERT INTO [" + tableName + "]([_idnum]");
            if (hasIdRef)
            {
                sb.Append(",[_idref]");
            }

            string[] fields = fieldList.Split(',');
            foreach (string field in fields)
            {
                if (!Utilities.IsMigrationAssigningNewRecordNumbersForTable(field))  // IAT
                {
                    string tmpField = field.Substring(7);
                    if (tmpField == "menu1")
                    {
                        tmpField = "menu_1";
                    }

                    if (tmpField == "menu2")
                    {
                        tmpField = "menu_2";
                    }

                    if (tmpField == "menu3")
                    {
                        tmpField = "menu_3";
                    }

                    if (tmpField == "column")
                    {
                        tmpField = "colnum";
                    }

                    // unique is renamed only for usrfld, and fldtyp only when it comes from
                    // fldlib; the same names in other tables keep their own columns.
                    if (tmpField == "unique" && tableName == "usrfld")
                    {
                        tmpField = "usrunq";
                    }

                    if (field == "fldlib.fldtyp")
                    {
                        tmpField = "usrtyp";
                    }

                    sb.Append(",[" + tmpField + "]");
                }
            }

            if (tableName == "altscd" || tableName == "rptscd")
            {
                sb.Append(",[v19flg]");
            }

            sb.Append(") VALUES ");
            return sb.ToString();
        }

        // To be invoked by users when they get an "invalid parent record" error in undefined parent-child relationships.
        internal static void CreateMissingReference(string tableDotField, string fieldValue, Connection connection)
        {
            // Each case asks an Initializers method for the target table, its field list, and the
            // fields and values of a parent record numbered fieldValue; bid items and phases also
            // receive the connection. The single INSERT below then writes that record with a new
            // GUID and no [_idref].
            string tableName = string.Empty;
            string fieldList = string.Empty;
            string[] fields = new string[0];
            string[] fieldVariables = new string[0];
            switch (tableDotField)
            {
                case "actpay.recnum":
                    Initializers.VendorInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "actrec.recnum":
                    Initializers.JobInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "altqry.recnum":
                    Initializers.AlertQueryInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "apttyp.recnum":
                    Initializers.AppointmentTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "asmcls.recnum":
                    Initializers.AssemblyClassInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "assemb.recnum":
                    Initializers.AssemblyInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "biditm.itmnum":
                    Initializers.BidItemInitializer(connection, fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "ca_tax.recnum":
                    Initializers.TaxCodeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "chgtyp.recnum":
                    Initializers.ChangeTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "clnsts.recnum":
                    Initializers.ClientStatusInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "clntyp.recnum":
                    Initializers.ClientTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "conlst.recnum":
                    Initializers.ContractTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "coresp.recnum":
                    Initializers.CorrespondenceInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "cortyp.recnum":
                    Initializers.CorrespondenceTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "cstcde.recnum":
                    Initializers.CostCodeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "cstdiv.recnum":
                    Initializers.CostDivisionInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "dptmnt.recnum":
                    Initializers.DepartmentInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "empabs.recnum":
                    Initializers.AbsenceInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "employ.recnum":
                    Initializers.EmployeeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "eqpmnt.recnum":
                    Initializers.EquipmentInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "eqptyp.recnum":
                    Initializers.EquipmentTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "grplst.recnum":
                    Initializers.UserGroupInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "inctyp.recnum":
                    Initializers.IncidentTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "invloc.recnum":
                    Initializers.InventoryLocationInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "jobphs.phsnum":
                    Initializers.PhaseInitializer(connection, fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "jobtyp.recnum":
                    Initializers.JobTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "lgract.recnum":
                    Initializers.AccountInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "lgrsub.recnum":
                    Initializers.SubaccountInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "lictyp.recnum":
                    Initializers.LicenseTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "loctax.recnum":
                    Initializers.PayrollLocaleInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "mallst.recnum":
                    Initializers.MailingInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "mtgtyp.recnum":
                    Initializers.MeetingTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "paygrp.recnum":
                    Initializers.PaygroupInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "paypst.recnum":
                    Initializers.PayrollPositionInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "payuni.recnum":
                    Initializers.UnionsInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "pchtyp.recnum":
                    Initializers.PoTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "prdlst.recnum":
                    Initializers.ProductsInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "prtcls.recnum":
                    Initializers.PartClassInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "reccln.recnum":
                    Initializers.ClientInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "reqtyp.recnum":
                    Initializers.RequestTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "rfityp.recnum":
                    Initializers.RfiTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "sbctyp.recnum":
                    Initializers.SubcontractTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "sbmsts.recnum":
                    Initializers.SubmittalStatusInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "schtsk.recnum":
                    Initializers.TaskInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "smttyp.recnum":
                    Initializers.SubmittalTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "srvgeo.recnum":
                    Initializers.ServiceAreaInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "srvloc.locnum":
                    Initializers.ServiceLocationInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "srvrte.recnum":
                    Initializers.ServiceRouteInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "srvtyp.recnum":
                    Initializers.ServiceTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "szelst.recnum":
                    Initializers.ClientSizeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "taxdst.recnum":
                    Initializers.TaxDistrictInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "taxent.recnum":
                    Initializers.TaxEntityInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "timemp.recnum":
                    Initializers.EmployeeRateTableInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "timeqp.recnum":
                    Initializers.EquipmentRateTableInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "tkfprt.recnum":
                    Initializers.PartInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "trmtyp.recnum":
                    Initializers.TransmittalTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "trntyp.recnum":
                    Initializers.TrainingTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "tsktyp.recnum":
                    Initializers.TaskTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "vndtyp.recnum":
                    Initializers.VendorTypeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                case "wkrcmp.recnum":
                    Initializers.CompCodeInitializer(fieldValue, out tableName, out fieldList, out fields, out fieldVariables);
                    break;
                // These parents cannot be created on demand. Their cases return without inserting
                // anything.
                case "payded.recnum":
                case "payrec.recnum":
                case "pchord.recnum":
                case "prmchg.recnum":
                case "reqinf.recnum":
                case "reqprp.recnum":
                case "subcon.recnum":
                    return;
                default:
                    // Any table.field outside the handled list throws.
                    throw new Exception("Unexpected table '" + tableDotField + "' passed to CreateMissingReference.");
            }

            List<FieldProps.Props> fieldProps = FieldProps.GetFieldProps(fields, connection);
            string insertStatementInitialized = InitializeInsertStatement(tableName, fieldList, false);
            StringBuilder sb = new StringBuilder(insertStatementInitialized);
            sb.Append("(N'" + Utilities.NewSequentialGuid().ToString() + "'");
            for (int i = 0; i < fields.Count(); i++)
            {
                Utilities.SetFieldValue(i, fields, fieldVariables, fieldProps, null, null, null, ref sb, connection);
            }

            sb.Append(")");
            string tmpCommand = sb.ToString().Substring(0, sb.ToString().Length);
            try
            {
                using (Command command = connection.CreateCommand())
                {
                    command.ExecuteNonQuery(tmpCommand);
                }
            }
            catch (SQLException ex)
            {
                Log.Exception(ex);
                // LogError takes a Label for the error count. This call has no form label, so a
                // throwaway Label is created and disposed.
                using (Label labelDummy = new Label())
                {
                    ErrorHandler.LogError(connection, tableName, fields, fieldProps, fieldVariables, tmpCommand, ex, false, labelDummy, string.Empty);  // continue processing other records and tables
                }
            }
        }

        // Menus: removes entries whose privileges cannot be carried over and moves the Utilities menu entries to their new positions.
        internal static void FixGroupAccessForUtilitesMenuStructureChanges(Connection connection)
        {
            // First: remove these menu entries and their privileges
            string idnum = string.Empty;
            // Each location is a "menu_1-menu_2-menu_3" triple. For each, the usrmnu row is looked
            // up first, and if none exists the location is skipped.
            List<string> locations = new List<string>();
            locations.Add("7-1-0");

            locations.Add("7-4-0"); // Global Code table searches
            locations.Add("7-5-0"); // Quick Query analysis
            foreach (string location in locations)
            {
                idnum = string.Empty;
                string[] parts = location.Split('-');
                using (Command cmd2a = connection.CreateCommand())
                {
                    cmd2a.SetParameter("menu_1", parts[0]);
                    cmd2a.SetParameter("menu_2", parts[1]);
                    cmd2a.SetParameter("menu_3", parts[2]);
                    using (Reader reader = cmd2a.ExecuteQuery("SELECT [_idnum] FROM [usrmnu] WHERE [menu_1] = @menu_1 AND [menu_2] = @menu_2 AND [menu_3] = @menu_3"))
                    {
                        if (reader.Read())
                        {
                            idnum = reader.GetGuid(0).ToString();
                        }
                    }
                }

                if (!string.IsNullOrEmpty(idnum))
                {
                    // Access rows in mnuacs that point at the entry are deleted before the entry
                    // itself, so no access row is left referring to a removed usrmnu row.
                    using (Command cmd2 = connection.CreateCommand())
                    {
                        cmd2.SetParameter("idref", idnum);
                        cmd2.ExecuteNonQuery("DELETE FROM [dbo].[mnuacs] WHERE [_idref] = @idref");
                    }

                    using (Command cmd1 = connection.CreateCommand())
                    {
                        cmd1.SetParameter("idnum", idnum);
                        cmd1.ExecuteNonQuery("DELETE FROM [dbo].[usrmnu] WHERE [_idnum] = @idnum");
                    }
                }
            }

            // Second: Migrate several structural changes to the Utilities menu so that the data values agree with a fresh install
            Dictionary<string, string> mapping = new Dictionary<string, string>
            {
                { "7-2-0", "7-1-0" },
                { "7-3-0", "7-2-0" },
                { "7-3-1", "7-2-1" },
                { "7-3-2", "7-2-2" },
                { "7-6-0", "7-3-0" },
                { "7-7-0", "7-5-0" },
                { "7-8-0", "7-4-0" },
                { "7-9-0", "7-6-0" },
            };

            // Only menu_2 changes. Taken in the listed order, each target is vacated before it is
            // filled: 7-1, 7-4 and 7-5 were freed by the deletes, and 7-2 moves to 7-1 before 7-3
            // moves into 7-2, with 7-6 and 7-9 following the same pattern. In another order, two
            // sets of rows could meet at one position and then both move on. Sub-entries such as
            // 7-3-1 are listed one by one because the WHERE matches menu_3 exactly.
            foreach (KeyValuePair<string, string> relation in mapping)
            {
                string[] current = relation.Key.Split('-');
                string[] parent = relation.Value.Split('-');
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("newMenu_2", parent[1]);
                    command.SetParameter("menu_1", current[0]);
                    command.SetParameter("menu_2", current[1]);
                    command.SetParameter("menu_3", current[2]);
                    command.ExecuteNonQuery("UPDATE [usrmnu] SET [menu_2] = @newMenu_2 WHERE [menu_1] = @menu_1 AND [menu_2] = @menu_2 AND [menu_3] = @menu_3");
                }
            }
        }

        /// <summary>
        /// Sizes the bar to the status label's width less 6 pixels. Each table routine calls it
        /// before setting the bar's visibility, so a resized form is picked up at the next table.
        /// </summary>
        internal static void SetProgressBarWidth(ProgressBar progressBar, Label label)
        {
            progressBar.Width = label.Width - 6;
        }
    }
}
