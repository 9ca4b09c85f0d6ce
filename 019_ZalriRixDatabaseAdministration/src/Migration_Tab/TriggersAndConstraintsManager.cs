/*
 * Wraps the copying of a single table so that database rules which would reject the incoming rows
 * are relaxed beforehand and restored afterwards. PreProcessor, given a table name, disables an
 * insert trigger or foreign-key checks. For four tables it also creates a temporary AFTER INSERT
 * trigger that copies a number from each new row's parent row. PostProcessor undoes the same steps
 * for the same name and returns whether every restore succeeded; when a validated restore fails,
 * GetReferentialIntegrityViolations lists the offending records in the log. Both processors share
 * the IsWithoutFile skip rule and mirror each other's table switch, so a table added to one must
 * be added to the other.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;


namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
    /// <summary>Methods for managing triggers and enabling/disabling constraints for ERP9 to Sage 100 Contractor conversions</summary>
    static class TriggersAndConstraintsManager
    {
        #region Processors

        /// <summary>This code performs all required pre-processing for the data conversion of the specified table</summary>
        /// <param name="tableName">The data table to be migrated</param>
        /// <param name="connection">The SQL connection to use</param>
        /// <param name="lblErrorCount">Referenced to <see cref="DatabaseAdministration.migrateLabelErrorCount"/></param>
        /// <remarks>Attempts processing steps (i.e. disabling triggers and referential integrity checks), no matter what has come before.
        /// Unless otherwise noted - will attempt processing all steps even after verifying failure (we want to try and get as much done as possible).
        /// Many attempted steps might generate exceptions (if they were already handled, or triggers/constraints don't exist) so we have to assume all will throw exceptions and therefore catch them all as the return of to OK result</remarks>
        internal static void PreProcessor(string tableName, NorveTor.SQL.Connection connection, Label lblErrorCount)
        {
            // The same check opens PostProcessor, so a table skipped here is also skipped on the
            // way back, as long as the data path reports the same fields both times.
            if (IsWithoutFile(tableName))
                return;
            // Each case names the rules that would block or alter the copied rows for that table.
            // Tables that are not listed fall to default and get no preparation.
            switch (tableName)
            {
                case "actrec":
                    // Every SQL step has its own command and its own try block. A failure is
                    // logged with the exception text and counted through lblErrorCount rather than
                    // rethrown, so later steps in the same case still run.
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // While disabled, the trigger does not fire for rows inserted during
                            // the copy. PostProcessor's actrec case re-enables it, so the two
                            // cases must stay paired.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[actrec] DISABLE TRIGGER [TR:actrec_InitializePhasesAndBidItems]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); ErrorHandler.LogError("Unable to disable insert trigger on the Accounts Receivable table", ex.Message, lblErrorCount, true); }
                    break;
                case "fdrpun":
                    // The trigger exists from here until PostProcessor drops it. Every fdrpun row
                    // inserted in between gets its jobnum copied from the fldrpt row that its
                    // _idref points at.
                    CreateMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // NOCHECK CONSTRAINT leaves the foreign key defined but stops it
                            // rejecting inserted rows whose itmnum has no match. PostProcessor
                            // later reinstates it WITH CHECK, which validates all rows at once.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[fdrpun] NOCHECK CONSTRAINT [FK:fdrpun.itmnum]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); FieldProps.Props fieldProps = FieldProps.GetFieldProps("fdrpun.itmnum", connection); ErrorHandler.LogError("Unable to disable referential integrity on the " + fieldProps.FieldDescription + " field in the Field Report Units table", ex.Message, lblErrorCount, true); }
                    break;
                case "lgract":
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // The violation query below compares sumact with recnum in lgract
                            // itself, so this key refers to its own table. While it is off, a row
                            // may name an account that is not present (yet) in the table.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[lgract] NOCHECK CONSTRAINT [FK:lgract.sumact]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); FieldProps.Props fieldProps = FieldProps.GetFieldProps("lgract.sumact", connection); ErrorHandler.LogError("Unable to disable referential integrity on the " + fieldProps.FieldDescription + " field in the Ledger Accounts table", ex.Message, lblErrorCount, true); }
                    break;
                case "srvlin":
                    // For srvlin the temporary trigger fills clnnum from the srvinv parent row.
                    // The eqpnum check in PostProcessor pairs that clnnum with eqpnum, so the
                    // trigger must be in place while rows arrive.
                    CreateMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srvlin] NOCHECK CONSTRAINT [FK:srvlin.eqpnum]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); FieldProps.Props fieldProps = FieldProps.GetFieldProps("srvlin.eqpnum", connection); ErrorHandler.LogError("Unable to disable referential integrity on the " + fieldProps.FieldDescription + " field in the Service Invoice Lines table", ex.Message, lblErrorCount, true); }
                    break;
                case "srcneq":
                    // srcneq gets clnnum from srvcnt through the trigger and has two constraints
                    // relaxed.
                    CreateMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // The eqpnum and locnum constraints are in separate try blocks, so
                            // locnum is still disabled when disabling eqpnum fails.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srcneq] NOCHECK CONSTRAINT [FK:srcneq.eqpnum]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); FieldProps.Props fieldProps = FieldProps.GetFieldProps("srcneq.eqpnum", connection); ErrorHandler.LogError("Unable to disable referential integrity on the " + fieldProps.FieldDescription + " field in the Service Contract Equipment table", ex.Message, lblErrorCount, true); }
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srcneq] NOCHECK CONSTRAINT [FK:srcneq.locnum]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); FieldProps.Props fieldProps = FieldProps.GetFieldProps("srcneq.locnum", connection); ErrorHandler.LogError("Unable to disable referential integrity on the " + fieldProps.FieldDescription + " field in the Service Contract Equipment table", ex.Message, lblErrorCount, true); }
                    break;
                case "srcnlc":
                    // For srcnlc, clnnum comes from srvcnt through the trigger, and the locnum
                    // check in PostProcessor is paired with that clnnum.
                    CreateMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srcnlc] NOCHECK CONSTRAINT [FK:srcnlc.locnum]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); FieldProps.Props fieldProps = FieldProps.GetFieldProps("srcnlc.locnum", connection); ErrorHandler.LogError("Unable to disable referential integrity on the " + fieldProps.FieldDescription + " field in the Service Contract Locations table", ex.Message, lblErrorCount, true); }
                    break;
                case "tkfprt":
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // labnum is checked against recnum of tkfprt itself, as for lgract.
                            // This is the only step for this table, and no temporary trigger is
                            // involved.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[tkfprt] NOCHECK CONSTRAINT [FK:tkfprt.labnum]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); FieldProps.Props fieldProps = FieldProps.GetFieldProps("tkfprt.labnum", connection); ErrorHandler.LogError("Unable to disable referential integrity on the " + fieldProps.FieldDescription + " field in the Takeoff Parts table", ex.Message, lblErrorCount, true); }
                    break;
                // Unlisted tables need no preparation, and PostProcessor's default likewise
                // restores nothing for them.
                default:
                    // Nothing to do
                    break;
            }
        }

        /// <summary>This code performs all required post-processing for the data conversion of the specified table</summary>
        /// <param name="tableName">The data table to be migrated</param>
        /// <param name="connection">The SQL connection to use</param>
        /// <param name="lblErrorCount">Referenced to <see cref="DatabaseAdministration.migrateLabelErrorCount"/></param>
        /// <returns>True if the operation completed without exception; False if any exception was thrown</returns>
        /// <remarks>Always attempts re-enabling triggers and referential integrity to the data, no matter what happens.
        /// Will stop processing when the first exception is thrown, because if it fails it could fail for a reason that makes the other steps unnecessary.
        /// Examples: once a step fails to re-enable referential integrity, it doesn't make sense to check the referential integrity of the fields;
        /// also everything will fail to re-enable if the data conversion didn't actually make the connection so it's pointless to even try.</remarks>
        internal static bool PostProcessor(string tableName, NorveTor.SQL.Connection connection, Label lblErrorCount)
        {
            // rc is only ever changed to false, inside a catch. One failed restore anywhere makes
            // the result false, while a skipped or unlisted table returns true.
            bool rc = true; // Assume no exceptions thrown (successful) until we know different
            if (IsWithoutFile(tableName))
                return rc;
            switch (tableName)
            {
                case "actrec":
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // ENABLE TRIGGER only re-arms the trigger for future inserts. Rows
                            // inserted while it was disabled are not processed by it afterwards.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[actrec] ENABLE TRIGGER [TR:actrec_InitializePhasesAndBidItems]");
                        }
                    }
                    catch (Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex); ErrorHandler.LogError("Unable to reinstate insert trigger on the Accounts Receivable table", string.Empty, lblErrorCount, true); rc = false; }
                    break;
                case "fdrpun":
                    // The temporary trigger is dropped before the constraint is validated. A
                    // failure to drop is logged inside RemoveMigrationTrigger but does not change
                    // rc.
                    RemoveMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // WITH CHECK CHECK CONSTRAINT both re-enables the foreign key and
                            // tests every existing row against it. The statement therefore throws
                            // when any copied row holds an itmnum with no match, and that is what
                            // leads into the listing in the catch.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[fdrpun] WITH CHECK CHECK CONSTRAINT [FK:fdrpun.itmnum]");
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        // The field description only makes the log text readable; the table and
                        // field names passed on are fixed strings.
                        FieldProps.Props fieldProps = FieldProps.GetFieldProps("fdrpun.itmnum", connection);
                        // The exception text is not passed here. The rows that break the reference
                        // are written as separate messages below.
                        ErrorHandler.LogError("Unable to reinstate and verify referential integrity on the " + fieldProps.FieldDescription + " field in the Field Report Units table", string.Empty, lblErrorCount, false);

                        List<string> recordIdListList = GetReferentialIntegrityViolations(connection, "fdrpun.itmnum", "Field Report Units", fieldProps.FieldDescription);
                        // Every string, including the header and the trailing blank, is written as
                        // its own log message in list order.
                        foreach (string var in recordIdListList)
                        {
                            ErrorHandler.LogMessage(var, false, false);
                        }
                        rc = false;
                    }
                    break;
                case "lgract":
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // A failure here is followed by a listing of lgract rows whose sumact
                            // is not the recnum of any lgract row.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[lgract] WITH CHECK CHECK CONSTRAINT [FK:lgract.sumact]");
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        FieldProps.Props fieldProps = FieldProps.GetFieldProps("lgract.sumact", connection);
                        ErrorHandler.LogError("Unable to reinstate and verify referential integrity on the " + fieldProps.FieldDescription + " field in the Ledger Accounts table", string.Empty, lblErrorCount, false);

                        List<string> recordIdListList = GetReferentialIntegrityViolations(connection, "lgract.sumact", "Ledger Accounts", fieldProps.FieldDescription);
                        foreach (string var in recordIdListList)
                        {
                            ErrorHandler.LogMessage(var, false, false);
                        }
                        rc = false;
                    }
                    break;
                case "srvlin":
                    RemoveMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // Validation here is the same as in the other cases, apart from the
                            // message wording.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srvlin] WITH CHECK CHECK CONSTRAINT [FK:srvlin.eqpnum]");
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        FieldProps.Props fieldProps = FieldProps.GetFieldProps("srvlin.eqpnum", connection);
                        // The handling after this message matches the other cases: the violations
                        // are listed and rc becomes false.
                        ErrorHandler.LogError("A FATAL ERROR occurred while reinstating and verifying referential integrity on the " + fieldProps.FieldDescription + " field in the Service Invoice Lines table", string.Empty, lblErrorCount, false);

                        List<string> recordIdListList = GetReferentialIntegrityViolations(connection, "srvlin.eqpnum", "Service Invoice Lines", fieldProps.FieldDescription);
                        foreach (string var in recordIdListList)
                        {
                            ErrorHandler.LogMessage(var, false, false);
                        }
                        rc = false;
                    }
                    break;
                case "srcneq":
                    RemoveMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // The two srcneq constraints are validated in separate try blocks. If
                            // both fail, two separate listings are logged, one per field.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srcneq] WITH CHECK CHECK CONSTRAINT [FK:srcneq.eqpnum]");
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        FieldProps.Props fieldProps = FieldProps.GetFieldProps("srcneq.eqpnum", connection);
                        ErrorHandler.LogError("Unable to reinstate and verify referential integrity on the " + fieldProps.FieldDescription + " field in the Service Contract Equipment table", string.Empty, lblErrorCount, false);

                        List<string> recordIdListList = GetReferentialIntegrityViolations(connection, "srcneq.eqpnum", "Service Contract Equipment", fieldProps.FieldDescription);
                        foreach (string var in recordIdListList)
                        {
                            ErrorHandler.LogMessage(var, false, false);
                        }
                        rc = false;
                    }
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // This step runs whatever the result of the eqpnum step; rc simply
                            // stays false if either step fails.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srcneq] WITH CHECK CHECK CONSTRAINT [FK:srcneq.locnum]");
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        FieldProps.Props fieldProps = FieldProps.GetFieldProps("srcneq.locnum", connection);
                        ErrorHandler.LogError("Unable to reinstate and verify referential integrity on the " + fieldProps.FieldDescription + " field in the Service Contract Equipment table", string.Empty, lblErrorCount, false);

                        List<string> recordIdListList = GetReferentialIntegrityViolations(connection, "srcneq.locnum", "Service Contract Equipment", fieldProps.FieldDescription);
                        foreach (string var in recordIdListList)
                        {
                            ErrorHandler.LogMessage(var, false, false);
                        }
                        rc = false;
                    }
                    break;
                case "srcnlc":
                    RemoveMigrationTrigger(tableName, connection, lblErrorCount);
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // Rows are reported when their clnnum and locnum pair matches no
                            // srvloc row.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[srcnlc] WITH CHECK CHECK CONSTRAINT [FK:srcnlc.locnum]");
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        FieldProps.Props fieldProps = FieldProps.GetFieldProps("srcnlc.locnum", connection);
                        ErrorHandler.LogError("Unable to reinstate and verify referential integrity on the " + fieldProps.FieldDescription + " field in the Service Contract Locations table", string.Empty, lblErrorCount, false);

                        List<string> recordIdListList = GetReferentialIntegrityViolations(connection, "srcnlc.locnum", "Service Contract Locations", fieldProps.FieldDescription);
                        foreach (string var in recordIdListList)
                        {
                            ErrorHandler.LogMessage(var, false, false);
                        }
                        rc = false;
                    }
                    break;
                case "tkfprt":
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // Rows are reported when their labnum matches no recnum in tkfprt.
                            command.ExecuteNonQuery("ALTER TABLE [dbo].[tkfprt] WITH CHECK CHECK CONSTRAINT [FK:tkfprt.labnum]");
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        FieldProps.Props fieldProps = FieldProps.GetFieldProps("tkfprt.labnum", connection);
                        ErrorHandler.LogError("Unable to reinstate and verify referential integrity on the " + fieldProps.FieldDescription + " field in the Takeoff Parts table", string.Empty, lblErrorCount, false);

                        List<string> recordIdListList = GetReferentialIntegrityViolations(connection, "tkfprt.labnum", "Takeoff Parts", fieldProps.FieldDescription);
                        foreach (string var in recordIdListList)
                        {
                            ErrorHandler.LogMessage(var, false, false);
                        }
                        rc = false;
                    }
                    break;
                default:
                    // Nothing to do
                    break;
            }
            // The return value covers only the trigger re-enable and the constraint steps.
            // Failures in RemoveMigrationTrigger are counted through lblErrorCount and do not
            // affect it.
            return rc;
        }
        #endregion

        #region Utilities

        /// <summary>
        /// A table whose file the 19.8 folder lacks lists no fields and brings no rows: PreProcessor
        /// has nothing to relax for it, PostProcessor nothing to reinstate.
        /// </summary>
        private static bool IsWithoutFile(string tableName)
        {
            // The same local receives both ref outputs, and its contents are never read. Only the
            // length of the returned value decides the result.
            string labels = string.Empty;
            // The lookup goes to DatabaseProps.DataPath on each call, so PreProcessor and
            // PostProcessor each query it separately.
            return ZalriRix.DB.CBFunctions.Dbs_Fld_Lst(DatabaseProps.DataPath, tableName, ref labels, ref labels).Length == 0;
        }


        /// <summary>
        /// Maps each of the four trigger tables to the child field to fill, the parent table and
        /// the parent field to copy from, then delegates the SQL to CreateInsertTrigger.
        /// </summary>
        internal static void CreateMigrationTrigger(string tableName, NorveTor.SQL.Connection connection, Label lblErrorCount)
        {
            // Initialize the variables needed to create the trigger
            string fieldName = string.Empty; // The name of the field on the table to update
            string parentTableName = string.Empty; // The name of the table containing the number to copy from
            string parentFieldName = string.Empty; // The field from whicht to copy the new number

            // Example: "srvlin" sets fieldName "clnnum", parentTableName "srvinv" and
            // parentFieldName "clnnum". The trigger then copies srvinv.clnnum into each new srvlin
            // row.
            switch (tableName)
            {
                case "fdrpun":
                    fieldName = "jobnum";
                    parentTableName = "fldrpt";
                    parentFieldName = "jobnum";
                    break;
                case "srcneq":
                    fieldName = "clnnum";
                    parentTableName = "srvcnt";
                    parentFieldName = "clnnum";
                    break;
                case "srcnlc":
                    fieldName = "clnnum";
                    parentTableName = "srvcnt";
                    parentFieldName = "clnnum";
                    break;
                case "srvlin":
                    fieldName = "clnnum";
                    parentTableName = "srvinv";
                    parentFieldName = "clnnum";
                    break;
                default:
                    // Unlike the SQL failures, this throws rather than logging. PreProcessor calls
                    // this method outside any try, so only the four names listed here may be
                    // passed.
                    throw new Exception("Unexpected table '" + tableName + "' passed to CreateMigrationTrigger.");
            }

            // Create the trigger
            CreateInsertTrigger(tableName, fieldName, parentTableName, parentFieldName, connection, lblErrorCount);
        }

        /// <summary>
        /// Looks up the trigger name through the same method used at creation, so it drops the
        /// trigger that CreateInsertTrigger made. A table without a name is passed over silently.
        /// </summary>
        internal static void RemoveMigrationTrigger(string tableName, NorveTor.SQL.Connection connection, Label lblErrorCount)
        {
            String triggerName = GetTriggerNameForTable(tableName);
            if (triggerName.Length > 0)
            {
                try
                {
                    using (var command = connection.CreateCommand())
                    {
                        // DROP TRIGGER fails when the trigger does not exist, for example after a
                        // failed creation. That failure is caught and logged as an error.
                        command.ExecuteNonQuery("DROP TRIGGER [" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(triggerName) + "]");
                    }
                }
                catch (Exception ex)
                { Sage.Diagnostics.Log.Exception(ex); ErrorHandler.LogError("Unable to remove trigger on the " + tableName.ToUpper() + " table", ex.Message, lblErrorCount, true); }
            }
        }

        /// <summary>
        /// This is the single source of trigger names for both create and drop. Any other table
        /// gets an empty string, which both callers treat as nothing to do.
        /// </summary>
        private static string GetTriggerNameForTable(string tableName)
        {
            string triggerName = string.Empty;
            switch (tableName)
            {
                case "fdrpun":
                    triggerName = "[TR:fdrpun_InitializeJobNumber]";
                    break;
                case "srcneq":
                    triggerName = "[TR:srcneq_InitializeClientNumber]";
                    break;
                case "srcnlc":
                    triggerName = "[TR:srcnlc_InitializeClientNumber]";
                    break;
                case "srvlin":
                    triggerName = "[TR:srvlin_InitializeClientNumber]";
                    break;
                default:
                    break;
            }
            return triggerName;
        }

        /// <summary>
        /// Builds and runs the CREATE TRIGGER text for the given child and parent mapping. Nothing
        /// is created when the table has no trigger name.
        /// </summary>
        private static void CreateInsertTrigger(string tableName, string fieldName, string parentTableName, string parentFieldName, NorveTor.SQL.Connection connection, Label lblErrorCount)
        {
            String triggerName = GetTriggerNameForTable(tableName);
            if (triggerName.Length > 0)
            {
                // Example for fdrpun, the text reads: UPDATE [dbo].[fdrpun] SET
                // [dbo].[fdrpun].[jobnum] = [dbo].[fldrpt].[jobnum] FROM [dbo].[fdrpun] JOIN
                // inserted on _idnum JOIN [dbo].[fldrpt] on fldrpt._idnum = fdrpun._idref.
                System.Text.StringBuilder strBldr = new System.Text.StringBuilder();
                strBldr.Append("CREATE TRIGGER [" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(triggerName) + "]\n");
                strBldr.Append("  ON [" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(tableName) + "]\n");
                // An AFTER INSERT trigger fires once per INSERT statement. The join with the
                // inserted pseudo-table confines the update to the rows that statement added,
                // whether one or many.
                strBldr.Append("  AFTER INSERT\n");
                strBldr.Append("  AS\n");
                strBldr.Append("  BEGIN\n");
                strBldr.Append("    UPDATE [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(tableName) + "]\n");
                strBldr.Append("      SET [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(tableName) + "].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(fieldName) + "] = [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(parentTableName) + "].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(parentFieldName) + "]\n");
                strBldr.Append("    FROM [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(tableName) + "]\n");
                // _idnum identifies a row, so matching it against inserted restricts the update to
                // newly added rows and leaves earlier rows untouched.
                strBldr.Append("    JOIN inserted on inserted.[_idnum] = [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(tableName) + "].[_idnum]\n");
                // The child's _idref holds the parent row's _idnum. With an inner join, a new row
                // whose _idref matches no parent is left out of the update and keeps its inserted
                // value.
                strBldr.Append("    JOIN [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(parentTableName) + "] on [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(parentTableName) + "].[_idnum] = [dbo].[" + NorveTor.SQL.ExtensionMethods.EscapeBrackets(tableName) + "].[_idref]\n");
                strBldr.Append("  END\n");
                // The substring covers the builder's full length, so the whole text is executed.
                var command = strBldr.ToString().Substring(0, strBldr.ToString().Length);

                try
                {
                    using (var sqlCommand = connection.CreateCommand())
                    {
                        // CREATE TRIGGER fails if a trigger with this name is already present, for
                        // instance when PostProcessor did not drop it on an earlier run. That
                        // failure is logged like the others.
                        sqlCommand.ExecuteNonQuery(command);
                    }
                }
                catch (Exception ex)
                { Sage.Diagnostics.Log.Exception(ex); ErrorHandler.LogError("Unable to create insert trigger " + triggerName + " on " + tableName.ToUpper() + " table", ex.Message, lblErrorCount, true); }
            }
        }

        /// <summary>Obtains a list of records that violate referential integrity for the specified table and field</summary>
        /// <param name="connection">An open <see cref="NorveTor.SQL.Connection"/></param>
        /// <param name="tableDotField">The name of the table and field to check, specified in "table.field" format</param>
        /// <param name="tableDescription">The description of the table (for use in error messages)</param>
        /// <param name="fieldDescription">The description of the field (for use in error messages)</param>
        /// <returns>List of strings with one entry per record that has a reference integrity violation (suitable to be written to a log file later)</returns>
        /// <remarks>It might be tempting to try and use <see cref="ORM.DataObjects.ValidationProcessor"/> for this, but using it would require revving against multiple tables'
        /// objects. It is easier and faster to use SQL exactly as laid out here.</remarks>
        private static List<string> GetReferentialIntegrityViolations(NorveTor.SQL.Connection connection, string tableDotField, string tableDescription, string fieldDescription)
        {
            // These variables must be reset for each table/field pair being checked
            string tablenameForField = string.Empty; // The table containing the field (the first table to include in the search)
            // All of these values are set only by the switch below, so a name that is not listed
            // leaves every one of them empty.
            string fieldName = string.Empty; // The field to check values of (on the first table)
            string secondFieldName = string.Empty; // The name of the second field from the rowid (optionally empty)
            string tableToTestAgainst = string.Empty; // The table containing valid values (the second table, to be included in the search)
            string tableHeaderFieldName = string.Empty; // The header field on the table containing valid values (on the second table)
            string secondTableHeaderFieldName = string.Empty; // The second field from the rowid (optionally empty)
            string headerIdField = string.Empty; // Used for error reporting
            string lineField = string.Empty; // Used for error reporting

            #region Get database-specific variables (switch is based on string)
            // Each table.field pair maps to two kinds of columns: those on the child rows being
            // checked and those on the table of valid values. A non-empty secondFieldName selects
            // the two-column comparison; otherwise a single column is compared.
            switch (tableDotField)
            {
                case "fdrpun.itmnum":
                    tablenameForField = "fdrpun";
                    fieldName = "itmnum";
                    secondFieldName = "jobnum";
                    tableToTestAgainst = "biditm";
                    tableHeaderFieldName = "itmnum";
                    secondTableHeaderFieldName = "recnum";
                    headerIdField = "recnum";
                    lineField = "linnum";
                    break;
                // Example: for srcneq.eqpnum, each srcneq row's clnnum and eqpnum pair must match
                // the recnum and eqpnum pair of some srveqp row.
                case "srcneq.eqpnum":
                    tablenameForField = "srcneq";
                    fieldName = "clnnum";
                    secondFieldName = "eqpnum";
                    tableToTestAgainst = "srveqp";
                    tableHeaderFieldName = "recnum";
                    secondTableHeaderFieldName = "eqpnum";
                    headerIdField = "recnum";
                    lineField = "linnum";
                    break;
                case "srcneq.locnum":
                    tablenameForField = "srcneq";
                    fieldName = "clnnum";
                    secondFieldName = "locnum";
                    tableToTestAgainst = "srvloc";
                    tableHeaderFieldName = "recnum";
                    secondTableHeaderFieldName = "locnum";
                    headerIdField = "recnum";
                    lineField = "linnum";
                    break;
                case "srcnlc.locnum":
                    tablenameForField = "srcnlc";
                    fieldName = "clnnum";
                    secondFieldName = "locnum";
                    tableToTestAgainst = "srvloc";
                    tableHeaderFieldName = "recnum";
                    secondTableHeaderFieldName = "locnum";
                    headerIdField = "recnum";
                    lineField = "linnum";
                    break;
                case "srvlin.eqpnum":
                    tablenameForField = "srvlin";
                    fieldName = "clnnum";
                    secondFieldName = "eqpnum";
                    tableToTestAgainst = "srveqp";
                    tableHeaderFieldName = "recnum";
                    secondTableHeaderFieldName = "eqpnum";
                    headerIdField = "recnum";
                    lineField = "linnum";
                    break;
                // The single-column shape is used here: lgract.sumact must equal some
                // lgract.recnum, and rows are reported by recnum alone with no line number.
                case "lgract.sumact":
                    tablenameForField = "lgract";
                    fieldName = "sumact";
                    secondFieldName = "";
                    tableToTestAgainst = "lgract";
                    tableHeaderFieldName = "recnum";
                    secondTableHeaderFieldName = "";
                    headerIdField = "recnum";
                    lineField = "";
                    break;
                case "tkfprt.labnum":
                    tablenameForField = "tkfprt";
                    fieldName = "labnum";
                    secondFieldName = "";
                    tableToTestAgainst = "tkfprt";
                    tableHeaderFieldName = "recnum";
                    secondTableHeaderFieldName = "";
                    headerIdField = "recnum";
                    lineField = "";
                    break;
                default:
                    // Nothing valid was specified, so let's leave this method a lightweight as possible
                    break;
            }
            #endregion

            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            List<string> invalidEntryList = new List<string>();

            #region Build SQl to detect invalid references
            // The two columns are cast to text and joined with '-' so that one NOT IN can compare
            // pairs. Example: clnnum 12 and eqpnum 7 give '12-7', and the row is reported unless
            // the other table yields '12-7' from its two columns.
            if (!string.IsNullOrEmpty(secondFieldName))
            {
                sql.Append("SELECT [" + headerIdField + "],[" + lineField + "] FROM [" + tablenameForField + "] ");
                sql.Append("WHERE ");
                sql.Append("CAST ([" + fieldName + "] AS NVARCHAR(MAX)) + '-' + CAST ([" + secondFieldName + "] AS NVARCHAR(MAX)) ");
                sql.Append("NOT IN ");
                sql.Append("(select CAST ([" + tableHeaderFieldName + "] AS NVARCHAR(MAX)) + '-' + CAST ([" + secondTableHeaderFieldName + "] AS NVARCHAR(MAX)) FROM [" + tableToTestAgainst + "]) ");
                // Sorting by header and then line keeps each record's lines together and in order
                // in the log.
                sql.Append("ORDER BY [" + headerIdField + "],[" + lineField + "]");
            }
            else
            {
                // Single-column case: a row is reported when its field value does not appear in
                // the valid-value column, with results sorted by header id.
                sql.Append("SELECT [" + headerIdField + "] FROM [" + tablenameForField + "] ");
                sql.Append("WHERE ");
                sql.Append("[" + fieldName + "] ");
                sql.Append("NOT IN ");
                sql.Append("(select [" + tableHeaderFieldName + "] FROM [" + tableToTestAgainst + "]) ");
                sql.Append("ORDER BY [" + headerIdField + "]");
            }
            #endregion

            try
            {
                using (var command = connection.CreateCommand())
                {
                    using (var reader = command.ExecuteQuery(sql.ToString()))
                    {
                        // No rows means an empty list, so the caller logs only its error message
                        // with no record listing.
                        if (reader.HasRows)
                        {
                            // The header line names the table and field so that several listings
                            // in one log can be told apart.
                            invalidEntryList.Add("... The following records in the " + tableDescription + " table have values for " + fieldDescription + " that are not valid:");
                            if (string.IsNullOrEmpty(secondFieldName))
                            {
                                while (reader.Read())
                                {
                                    // In the single-column shape the header id is read as a
                                    // decimal.
                                    invalidEntryList.Add("...... Record " + reader.GetDecimal(0).ToString());
                                }
                            }
                            else
                            {
                                while (reader.Read())
                                {
                                    // In the two-column shape the header id is read as Int64 and
                                    // the line as Int32, matching the two selected columns.
                                    invalidEntryList.Add("...... Record " + reader.GetInt64(0).ToString() + ", line " + reader.GetInt32(1).ToString());
                                }
                            }
                            // The trailing empty entry becomes a blank log message, separating one
                            // listing from the next.
                            invalidEntryList.Add("");
                        }
                    }
                }
            }
            catch (Exception ex)
            { Sage.Diagnostics.Log.Exception(ex); }
            // A failed query or read is written only to the diagnostics log. Whatever was
            // collected before the failure is returned, so the list may be empty or partial.
            return invalidEntryList;
        }
        #endregion
    }
}
