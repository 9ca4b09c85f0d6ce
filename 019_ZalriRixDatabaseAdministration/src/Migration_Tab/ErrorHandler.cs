/*
 * Records a database migration run in two text logs, a detailed one and a short one, and keeps a
 * form label showing the running issue count. Initialize deletes and recreates both logs and
 * resets the shared static counters and lists. The LogMessage, LogError and
 * LogInvalidSecuritySetting methods then append numbered entries to both logs as migration
 * proceeds. The SQL-exception overload of LogError reads a marker in the exception text, builds a
 * readable sentence from the field names, values and field properties passed in, and records
 * repairable cases through SaveFixableError; text it cannot classify goes to the plain-message
 * overload. Finalize appends notes built from the counters and lists and a closing line, writes
 * the fixable-error list to its own file and closes the writers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
    /// <summary>
    /// Every member is static, so one run owns the writers, counters and lists at a time, and
    /// Initialize is the only place they are reset.
    /// </summary>
    internal static class ErrorHandler
    {
        /// <summary>
        /// Detailed log: each issue entry carries a bracketed tag, and the SQL overloads also write
        /// the exception text and the failing command here.
        /// </summary>
        static StreamWriter verboseLogger;
        /// <summary>
        /// Short log: uses the same issue numbers as the detailed log but leaves out the tag and
        /// the failing command.
        /// </summary>
        static StreamWriter terseLogger;

        /// <summary>
        /// Status value named in the Finalize note for clients without a status; the note is
        /// written only when both this value and the count below are above zero.
        /// </summary>
        internal static int missingClientStatusValue;
        internal static int countClientsWithoutStatus;

        /// <summary>
        /// Task type value and count, used the same way as the client status pair above: no note
        /// unless both are positive.
        /// </summary>
        internal static int missingTaskTypeValue;
        internal static int countTasksWithoutType;

        /// <summary>
        /// Assembly number quoted in the deleted-assembly notes for both the takeoff and the
        /// service invoice lists.
        /// </summary>
        internal static long deletedAssemblyReplacementValue;
        /// <summary>
        /// Each entry is a comma-separated key that LogFixedLinesWithDeletedAssemblies splits: four
        /// parts (job, bid item, phase, line) for takeoff, two (record, line) for the others.
        /// </summary>
        internal static List<string> takeoffLinesWithDeletedAssembly;
        internal static List<string> serviceInvoiceLinesWithDeletedAssembly;

        /// <summary>
        /// These lists hold comma-separated line keys; this class only reads them, in Finalize,
        /// where each non-empty list produces one note group through
        /// LogFixedRecordsWithNegativePrice.
        /// </summary>
        internal static List<string> payableInvoiceLinesWithNegativePrice;
        internal static List<string> receivableInvoiceLinesWithNegativePrice;
        internal static List<string> serviceInvoiceLinesWithNegativePrice;
        internal static List<string> purchaseOrderLinesWithNegativePrice;
        internal static List<string> inventoryAllocationLinesWithNegativeCost;
        internal static List<string> takeoffLinesWithNegativePrice;

        /// <summary>
        /// Each entry has three comma-separated values; Finalize prints the first two as the record
        /// and the third as the original amount.
        /// </summary>
        internal static List<string> partsWithNegativeAmounts;

        /// <summary>
        /// Keyed by table name, with the number of records that had no ID; Finalize prints one line
        /// per table, '1 record' or 'N records'.
        /// </summary>
        internal static Dictionary<string, int> generalRecordsWithoutIdNumber;

        // These are the migration errors we can fix.
        internal static List<string> fixableErrors;

        /// <summary>
        /// Source database folder; it appears in the start and closing lines and is the folder that
        /// receives the fixable-issues file.
        /// </summary>
        public static string DataPath { get; set; }
        /// <summary>
        /// Both log paths must be set before Initialize, which deletes any existing file at them
        /// before opening new writers.
        /// </summary>
        public static string VerboseLogFile { get; set; }
        public static string TerseLogFile { get; set; }
        /// <summary>
        /// Shared issue number: each LogError overload and LogInvalidSecuritySetting increments it
        /// before writing, so both logs number entries identically, and Finalize uses it to choose
        /// between the 'with the above issues' and 'without issues' wording.
        /// </summary>
        public static int ErrorCount { get; set; }

        /// <summary>
        /// Must run first in each migration: the writers and every list are created here, so a
        /// logging call or Finalize made before it has no writer or list to use.
        /// </summary>
        public static void Initialize()
        {
            // Delete the old logs in the source database folder.
            if (File.Exists(VerboseLogFile))
            {
                File.Delete(VerboseLogFile);
            }
            if (File.Exists(TerseLogFile))
            {
                File.Delete(TerseLogFile);
            }

            // Create the new logs.
            verboseLogger = new StreamWriter(VerboseLogFile);
            // Every method in this class flushes after writing, so the logs on disk stay current
            // even if the run stops before Finalize.
            terseLogger = new StreamWriter(TerseLogFile);

            // Write the initialization lines.
            string startTimeLine = "Migration of '" + DataPath + "' started on " + DateTime.Now.ToShortDateString() + " at " + DateTime.Now.ToShortTimeString();
            verboseLogger.WriteLine(startTimeLine);
            verboseLogger.WriteLine("");
            verboseLogger.Flush();

            terseLogger.WriteLine(startTimeLine);
            terseLogger.WriteLine("");
            terseLogger.Flush();

            // Initialize properties that might need it.
            ErrorCount = 0;
            // Resetting here keeps counts and lists from an earlier migration in the same process
            // out of this run's notes and fixable-error file.
            missingClientStatusValue = 0;
            countClientsWithoutStatus = 0;
            missingTaskTypeValue = 0;
            countTasksWithoutType = 0;
            deletedAssemblyReplacementValue = 0;
            takeoffLinesWithDeletedAssembly = new List<string>();
            serviceInvoiceLinesWithDeletedAssembly = new List<string>();
            payableInvoiceLinesWithNegativePrice = new List<string>();
            receivableInvoiceLinesWithNegativePrice = new List<string>();
            serviceInvoiceLinesWithNegativePrice = new List<string>();
            purchaseOrderLinesWithNegativePrice = new List<string>();
            inventoryAllocationLinesWithNegativeCost = new List<string>();
            takeoffLinesWithNegativePrice = new List<string>();
            partsWithNegativeAmounts = new List<string>();
            generalRecordsWithoutIdNumber = new Dictionary<string, int>();
            fixableErrors = new List<string>();
        }

        /// <summary>
        /// Logs a message to the log file.
        /// </summary>
        /// <param name="message">A string containing the message.</param>
        /// <param name="includeTime">If true, the current time is appended to the message.</param>
        /// <param name="includeBlankLineAfter">If true, a blank line is written after the message.</param>
        public static void LogMessage(string message, bool includeTime, bool includeBlankLineAfter)
        {
            if (includeTime)
            {
                // Appends ' at ' and the current short time string, whose format follows the
                // current culture.
                message = message + " at " + DateTime.Now.ToShortTimeString();
            }

            // Unlike the LogError overloads, this writes the text to both logs without an issue
            // number and leaves ErrorCount and the label unchanged.
            verboseLogger.WriteLine(message);
            terseLogger.WriteLine(message);
            if (includeBlankLineAfter)
            {
                verboseLogger.WriteLine("");
                terseLogger.WriteLine("");
            }

            verboseLogger.Flush();
            terseLogger.Flush();
        }

        /// <summary>
        /// Logs an error to the log file.
        /// </summary>
        /// <param name="exceptionDetails">A string containing the contribution of the exception, if any.</param>
        /// <param name="includeBlankLineAfter">If true, a blank line is written after the log entry.</param>
        public static void LogError(string messageWithNoEndingPunctuation, string exceptionDetails, Label lblErrorCount, bool includeBlankLineAfter)
        {
            // Incremented before writing, so the first issue of a run is numbered 1.
            ErrorCount++;

            // The bracketed tag shows which logging path produced an entry; only the detailed log
            // carries it.
            string issueTemplate = "[h]";

            verboseLogger.WriteLine("MIGRATION ISSUE# " + ErrorCount.ToString());
            // exceptionDetails is read without a null check; an empty string selects the form that
            // closes the message with a period instead of appending the details after a colon.
            if (exceptionDetails.Length > 0)
            {
                verboseLogger.WriteLine(issueTemplate + " " + messageWithNoEndingPunctuation + ": " + exceptionDetails);
            }
            else
            {
                verboseLogger.WriteLine(issueTemplate + " " + messageWithNoEndingPunctuation + ".");
            }
            if (includeBlankLineAfter)
            {
                verboseLogger.WriteLine("");
            }
            verboseLogger.Flush();

            // Get the issue and the reason
            string issuePart1 = string.Empty;
            string issuePart2 = string.Empty;
            // The short log splits the message on colons: text before the first colon becomes a
            // heading line and the text after it, up to any second colon and trimmed, becomes the
            // reason line. Example: 'Cannot read table: file missing' gives 'Cannot read table:'
            // then 'file missing.'; a message with no colon is written as one line ending in a
            // period.
            if (messageWithNoEndingPunctuation.Contains(":"))
            {
                string[] messageParts = messageWithNoEndingPunctuation.Split(':');
                issuePart1 = messageParts[0];
                issuePart2 = messageParts[1].Trim();
            }
            else
            {
                issuePart1 = messageWithNoEndingPunctuation;
            }

            terseLogger.WriteLine("ISSUE# " + ErrorCount.ToString());
            if (issuePart2.Length > 0)
            {
                terseLogger.WriteLine(issuePart1 + ":");
            }
            else
            {
                terseLogger.WriteLine(issuePart1 + ".");
            }
            if (issuePart2.Length > 0)
            {
                terseLogger.WriteLine(issuePart2 + ".");
            }
            if (includeBlankLineAfter)
            {
                terseLogger.WriteLine("");
            }
            terseLogger.Flush();

            // Update the error count on the migration tab.
            if (ErrorCount == 1)
            {
                lblErrorCount.Text = "1 issue encountered";
            }
            else
            {
                if (ErrorCount < 100)
                {
                    lblErrorCount.Text = ErrorCount.ToString() + " issues encountered";
                }
                else
                {
                    lblErrorCount.Text = ErrorCount.ToString() + " issues"; // Guarantee space for data error logging
                }
            }
            // Refresh forces an immediate repaint of the label instead of waiting for the next
            // paint message.
            lblErrorCount.Refresh();
        }

        /// <summary>
        /// A SQL exception has occurred, log the information.
        /// </summary>
        public static void LogError(Connection connection, string tableName, string[] fields, List<FieldProps.Props> fieldProps, string[] FldDta, string commandText, SQLException exception,
            bool isFatalError, Label lblErrorCount, string originalTakeoffLine)
        {
            // Each branch below recognizes one kind of failure by a marker in the exception
            // message or its inner exception, finds the offending column among fields, and builds
            // issueMessage; if issueMessage is still empty at the end, the raw exception goes to
            // the plain overload instead.
            string exceptionText = string.Empty;
            string exceptionMessage = string.Empty;
            string issueMessage = string.Empty;
            int itemIndex = 0;
            int itemIndex1 = 0;
            string errorTitle = string.Empty;
            string fieldNameForMissingOrInvalidData = string.Empty;
            string tableNameForMissingOrInvalidForeignKey = string.Empty;
            string invalidFieldValue = string.Empty;
            string missingOrInvalidDataDescription = string.Empty;
            string recordDescription = string.Empty;

            // Is it a foreign key error?
            if (exception.Message.Contains("FK:") || exception.InnerException.Message.Contains("FK:"))
            {
                // Determine which stack level has the message.
                if (exception.Message.IndexOf("FK:") > 0)
                {
                    // The outer message is parsed only when the marker sits past its first
                    // character; otherwise the inner exception's text is used.
                    exceptionMessage = exception.Message;
                }
                else
                {
                    exceptionMessage = exception.InnerException.Message;
                }

                // Parse the message to find what's wrong.
                itemIndex = exceptionMessage.IndexOf("FK:");
                // The column name is read as the six characters starting ten characters after the
                // marker; for example, with 'FK:' at index 40 the name spans indexes 50 to 55.
                // Field entries are compared by the text after their seventh character, as
                // 'prichk.lgract' gives 'lgract'.
                fieldNameForMissingOrInvalidData = exceptionMessage.Substring(itemIndex + 4 + 6, 6); // This only works for continuous foreign keys
                // When those six characters read '_idref', the column reported is the one in the
                // first field instead.
                if (fieldNameForMissingOrInvalidData == "_idref")
                {
                    fieldNameForMissingOrInvalidData = fields[0].Substring(7); // This only works for continuous foreign keys
                }

                // The referenced table name is the six characters after 'dbo.'. If 'dbo.' is not
                // found past index 0, no message is built here and the exception falls through to
                // the plain overload.
                itemIndex1 = exceptionMessage.IndexOf("dbo.");
                if (itemIndex1 > 0)
                {
                    tableNameForMissingOrInvalidForeignKey = exceptionMessage.Substring(itemIndex1 + 4, 6); // This only works for continuous foreign keys

                    int fieldsIndex = 0; // This is initialized to keep the compler happy.
                    // Finds the position of the offending column; if no entry matches, fieldsIndex
                    // stays 0 and the first field is reported.
                    for (int fld = 0; fld < fields.Length; fld++)
                    {
                        if (fields[fld].Substring(7) == fieldNameForMissingOrInvalidData)
                        {
                            fieldsIndex = fld;
                            break;
                        }
                    }
                    // FldDta is offset by one from fields: the value of fields[i] is FldDta[i +
                    // 1], so FldDta[1] is the first field's value, which the messages quote to
                    // identify the record.
                    invalidFieldValue = FldDta[fieldsIndex + 1];

                    string fieldDescription = fieldProps[fieldsIndex].FieldDescription;

                    // Is this error for a missing record in a child table? (e.g., a missing work order row when we
                    // were trying to add a line in another table)
                    string childTableLineText = string.Empty;
                    string missingChildRowReason = string.Empty;
                    // The first field ending in '.linnum' marks a line table, and its value is
                    // added as ', Line# n'. If the column search fell back to field 0 and the
                    // field before the line number has a 13-character relation, the reason becomes
                    // a missing parent record whose table description comes from
                    // FieldProps.GetFieldProps.
                    for (int fld = 0; fld < fields.Length; fld++)
                    {
                        if (fields[fld].EndsWith(".linnum"))
                        {
                            string childTableType = FldDta[fld + 1].ToString();
                            childTableLineText = ", Line# " + childTableType;
                            if (fieldsIndex == 0 && fieldProps[fld - 1].Relation.Length == 13)
                            {
                                missingChildRowReason = FieldProps.GetFieldProps(fieldProps[fld - 1].Relation, connection).TableDescription + " Record# " + FldDta[1] + " is missing.";
                            }
                            break;
                        }
                    }

                    // Was the value missing or invalid?
                    if (missingChildRowReason.Length == 0)
                    {
                        missingChildRowReason = "a value for the " + fieldDescription + " field is missing.";
                        SaveFixableError(connection, "B", tableName, fields, FldDta, fieldNameForMissingOrInvalidData, string.Empty, originalTakeoffLine);
                    }

                    errorTitle = "[a]";
                    // Resulting sentence, e.g. 'An issue occurred in the <table> table: <first
                    // field> 42, Line# 3 could not be created because a value for the <field>
                    // field is missing.'
                    issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: " + fieldProps[0].FieldDescription + " " + FldDta[1] + childTableLineText + " could not " +
                        "be created because " + missingChildRowReason;
                }
            }

            // Is it a check error?
            else if (exception.Message.Contains("CK:") || exception.InnerException.Message.Contains("CK:"))
            {
                // Determine which stack level has the message.
                if (exception.Message.IndexOf("CK:") > 0)
                {
                    exceptionMessage = exception.Message;
                }
                else
                {
                    exceptionMessage = exception.InnerException.Message;
                }

                // Parse the message to find what's wrong.
                itemIndex = exceptionMessage.IndexOf("CK:");
                // Thirteen characters after 'CK:' are taken and the column is the part from the
                // eighth character on, the same six-character slice that is compared against each
                // field entry.
                exceptionText = exceptionMessage.Substring(itemIndex + 3, 13);
                fieldNameForMissingOrInvalidData = exceptionText.Substring(7);

                int fieldsIndex = 0; // This is initialized to keep the compler happy.
                for (int fld = 0; fld < fields.Length; fld++)
                {
                    if (fields[fld].Substring(7) == fieldNameForMissingOrInvalidData)
                    {
                        fieldsIndex = fld;
                        break;
                    }
                }
                // A first field with a relation is described as 'A record for <field> <value>';
                // otherwise only the field description and value are used.
                if (fieldProps[0].Relation.Length > 0)
                {
                    recordDescription = "A record for " + fieldProps[0].FieldDescription + " " + FldDta[1];
                }
                else
                {
                    recordDescription = fieldProps[0].FieldDescription + " " + FldDta[1];
                }

                invalidFieldValue = FldDta[fieldsIndex + 1];

                // Was this a missing input?
                if (invalidFieldValue.Length == 0)
                {
                    missingOrInvalidDataDescription = "a value for the " + fieldProps[fieldsIndex].FieldDescription + " field is missing.";
                    SaveFixableError(connection, "B", tableName, fields, FldDta, fieldNameForMissingOrInvalidData, string.Empty, originalTakeoffLine);
                }
                else
                {
                    missingOrInvalidDataDescription = "the value '" + invalidFieldValue + "' for the " + fieldProps[fieldsIndex].FieldDescription + " field is invalid.";
                    SaveFixableError(connection, "C", tableName, fields, FldDta, fieldNameForMissingOrInvalidData, invalidFieldValue, originalTakeoffLine);
                }

                errorTitle = "[b]";
                issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: " + recordDescription + " could not be created because " + missingOrInvalidDataDescription;
            }

            // Is it an index error?
            else if (exception.Message.Contains("IX:") || exception.InnerException.Message.Contains("IX:"))
            {
                // Determine which stack level has the message.
                if (exception.Message.IndexOf("IX:") > 0)
                {
                    exceptionMessage = exception.Message;
                }
                else
                {
                    exceptionMessage = exception.InnerException.Message;
                }

                // Parse the message to find what's wrong.
                itemIndex = exceptionMessage.IndexOf("IX:");
                // Same offset rule as the foreign key case: six characters starting ten after the
                // marker.
                fieldNameForMissingOrInvalidData = exceptionMessage.Substring(itemIndex + 4 + 6, 6);

                int fieldsIndex = 0; // This is initialized to keep the compler happy.
                for (int fld = 0; fld < fields.Length; fld++)
                {
                    if (fields[fld].Substring(7) == fieldNameForMissingOrInvalidData)
                    {
                        fieldsIndex = fld;
                        break;
                    }
                }

                invalidFieldValue = FldDta[fieldsIndex + 1];
                // An empty duplicate value is replaced by one space so the sentence still shows a
                // gap where the value goes.
                if (invalidFieldValue.Length == 0)
                {
                    invalidFieldValue = " ";
                }

                errorTitle = "[c]";
                // If the column is the first field, or no field matched, the whole record is
                // called a duplicate; otherwise the duplicated column and value are named. Both
                // cases are saved as fixable with code A and no column.
                if (fieldsIndex == 0)
                {
                    issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: Record " + FldDta[1] + " could not be created because it is a duplicate " + "record.";
                }
                else
                {
                    issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: Record " + FldDta[1] + " could not be created because it is a duplicate value for " +
                        fieldProps[fieldsIndex].FieldDescription + " " + invalidFieldValue + ".";
                }
                SaveFixableError(connection, "A", tableName, fields, FldDta, string.Empty, string.Empty, originalTakeoffLine);
            }

            // Is it a natural key error?
            else if (exception.Message.Contains("NK:") || exception.InnerException.Message.Contains("NK:"))
            {
                errorTitle = "[d]";
                // No parsing here: the sentence always quotes the first two fields and their
                // values, FldDta[1] and FldDta[2], as the duplicated key.
                issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: " + fieldProps[0].FieldDescription + " " + FldDta[1] + ", " + fieldProps[1].FieldDescription + " " +
                    FldDta[2] + " could not be created because it is a duplicate value.";
                SaveFixableError(connection, "A", tableName, fields, FldDta, string.Empty, string.Empty, originalTakeoffLine);
            }

            // Is it a null key error?
            else if (exception.Message.StartsWith("Cannot insert the value NULL"))
            {
                // The column name is the six characters starting 13 characters after 'into
                // column', that is past the 11-character phrase and two more characters.
                itemIndex = exception.Message.IndexOf("into column");
                fieldNameForMissingOrInvalidData = exception.Message.Substring(itemIndex + 13, 6);

                int fieldsIndex = 0;
                for (int fld = 0; fld < fields.Length; fld++)
                {
                    if (fields[fld].Substring(7) == fieldNameForMissingOrInvalidData)
                    {
                        fieldsIndex = fld;
                        break;
                    }
                }

                // If the null field is the customer number column in the Work Order header table or the account number in the Check Disbursement Distribution 
                // table or the Vendor number in the Receipt History table, just ignore it.  This specific issue occurred in older databases.
                if (fields[fieldsIndex] == "lgrsub.ctract" || fields[fieldsIndex] == "prichk.lgract" || fields[fieldsIndex] == "privnd.vndnum")
                {
                    return;
                }

                string fieldDescription = fieldProps[fieldsIndex].FieldDescription;

                // Is this error for a missing record in a child table? (e.g., a missing work order row when we
                // were trying to add a line in another table)
                string childTableLineText = string.Empty;
                string missingChildRowReason = string.Empty;
                for (int fld = 0; fld < fields.Length; fld++)
                {
                    if (fields[fld].EndsWith(".linnum"))
                    {
                        string childTableType = FldDta[fld + 1].ToString();
                        childTableLineText = ", Line# " + childTableType;
                        if (fieldsIndex == 0 && fieldProps[fld - 1].Relation.Length == 13)
                        {
                            missingChildRowReason = FieldProps.GetFieldProps(fieldProps[fld - 1].Relation, connection).TableDescription + " Record# " + FldDta[1] + " is missing.";
                        }
                        break;
                    }
                }

                // Was the value missing or invalid?
                if (missingChildRowReason.Length == 0)
                {
                    // As in the foreign key branch, only the missing-value reason is saved as
                    // fixable; a missing parent record is only logged.
                    missingChildRowReason = "a value for the " + fieldDescription + " field is missing.";
                    SaveFixableError(connection, "B", tableName, fields, FldDta, fieldNameForMissingOrInvalidData, string.Empty, originalTakeoffLine);
                }

                errorTitle = "[e]";
                // For this table the sentence keeps only the reason and omits the record and line
                // text.
                if (tableName == "lgrset")
                {
                    // This has to be handled specially: the address id column is given the key value, so we leave part of the error message off for this specific case.
                    issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: " + missingChildRowReason;
                }
                else
                {
                    issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: " + fieldProps[0].FieldDescription + " " + FldDta[1] + childTableLineText +
                        " could not be created because " + missingChildRowReason;
                }
            }

            // Is it an errant negative test?
            else if (exception.Message.StartsWith("SAGE ERROR 50002:"))
            {
                // Parse the message to find what's wrong.
                itemIndex = exception.Message.IndexOf("on column");
                // The column name is the six characters starting 11 characters after 'on column',
                // the nine-character phrase plus two more.
                fieldNameForMissingOrInvalidData = exception.Message.Substring(itemIndex + 11, 6);

                int fieldsIndex = 0; // This is initialized to keep the compler happy.
                for (int fld = 0; fld < fields.Length; fld++)
                {
                    if (fields[fld].Substring(7) == fieldNameForMissingOrInvalidData)
                    {
                        fieldsIndex = fld;
                        break;
                    }
                }

                invalidFieldValue = FldDta[fieldsIndex + 1];
                if (invalidFieldValue.Length == 0)
                {
                    invalidFieldValue = " ";
                }

                // Only the line number is added in this branch; no parent record is looked up and
                // nothing is saved as fixable.
                string childTableLineText = string.Empty;
                for (int fld = 0; fld < fields.Length; fld++)
                {
                    if (fields[fld].EndsWith(".linnum"))
                    {
                        string childTableType = FldDta[fld + 1].ToString();
                        childTableLineText = ", Line# " + childTableType;
                        break;
                    }
                }

                errorTitle = "[f]";
                // Example: 'An issue occurred in the <table> table: Record 42, Line# 3 could not
                // be created because the value '-5' for the <field> field is invalid.'
                issueMessage = "An issue occurred in the " + fieldProps[0].TableDescription + " table: Record " + FldDta[1] + childTableLineText + " could not be created because the value '" +
                    invalidFieldValue + "' for the " + fieldProps[fieldsIndex].FieldDescription + " field is invalid.";
            }

            // Empty when no marker matched, or when a foreign key message had no table name after
            // 'dbo.'.
            if (issueMessage.Length > 0)
            {
                // Incremented only here or in the fallback overload, so each exception that gets
                // logged adds exactly one to ErrorCount.
                ErrorCount++;

                if (isFatalError)
                {
                    // Fatal errors change only the opening words: 'An issue occurred in the X
                    // table' becomes 'A FATAL ERROR occurred in the X table'.
                    issueMessage = issueMessage.Replace("An issue occurred", "A FATAL ERROR occurred");
                }

                verboseLogger.WriteLine("MIGRATION ISSUE# " + ErrorCount.ToString());
                verboseLogger.WriteLine(errorTitle + " " + issueMessage);
                verboseLogger.WriteLine("The SQL Server exception is: " + exception.Message);
                verboseLogger.WriteLine("The issue occurred on the following command:");
                verboseLogger.WriteLine(commandText);
                verboseLogger.WriteLine("This record has not been written to the SQL database.");
                verboseLogger.WriteLine("");
                verboseLogger.Flush();

                // Every sentence built above contains 'table:', so the split always yields a
                // heading part and a reason part; text after a second colon is not written to the
                // short log.
                string[] messageParts = issueMessage.Split(':');
                terseLogger.WriteLine("ISSUE# " + ErrorCount.ToString());
                terseLogger.WriteLine(messageParts[0] + ":");
                terseLogger.WriteLine(messageParts[1].Trim());
                terseLogger.WriteLine("");
                terseLogger.Flush();

                // Update the error count on the migration tab.
                if (ErrorCount == 1)
                {
                    lblErrorCount.Text = "1 issue encountered";
                }
                else
                {
                    // Unlike the plain-message overload without a table, this one has no shorter
                    // wording for 100 or more issues.
                    lblErrorCount.Text = ErrorCount.ToString() + " issues encountered";
                }
                lblErrorCount.Refresh();
                // Returning here keeps the same exception from also being logged by the fallback
                // below.
                return;
            }

            // Log what we couldn't figure out.
            LogError(tableName, commandText, exception.Message, isFatalError, lblErrorCount);
        }

        /// <summary>
        /// This overload logs the passed message directly rather than construing it from the OM and constructed datases.
        /// </summary>
        public static void LogError(string tableName, string commandText, string errorMessage, bool isFatalError, Label lblErrorCount)
        {
            ErrorCount++;

            string severityWord = string.Empty;
            // This tag marks entries whose text is the raw exception message rather than a
            // sentence built from field properties.
            string issueTemplate = "[g]";
            if (isFatalError)
            {
                severityWord = "A FATAL ERROR occurred";
            }
            else
            {
                severityWord = "An issue occurred";
            }

            verboseLogger.WriteLine("MIGRATION ISSUE# " + ErrorCount.ToString());
            // The table's code name is upper-cased, e.g. 'lgrset' becomes 'LGRSET'.
            verboseLogger.WriteLine(issueTemplate + " " + severityWord + " in the " + tableName.ToUpper() + " table: " + errorMessage);
            verboseLogger.WriteLine("The SQL Server exception occurred on the following command:");
            verboseLogger.WriteLine(commandText);
            verboseLogger.WriteLine("This record has not been written to the SQL database.");
            verboseLogger.WriteLine("");
            verboseLogger.Flush();

            // Remove the message in some cases; it's redundant with the message that precedes it.
            if (errorMessage.EndsWith("The statement has been terminated."))
            {
                // That sentence is 34 characters long, so keeping Length - 34 characters and
                // trimming removes it and the whitespace before it; the detailed log above keeps
                // the full text.
                errorMessage = errorMessage.Substring(0, errorMessage.Length - 34).Trim();
            }

            terseLogger.WriteLine("ISSUE# " + ErrorCount.ToString());
            terseLogger.WriteLine(severityWord + " in the " + tableName.ToUpper() + " table:");
            terseLogger.WriteLine(errorMessage);
            terseLogger.WriteLine("");
            terseLogger.Flush();

            // Update the error count on the migration tab.
            if (ErrorCount == 1)
            {
                lblErrorCount.Text = "1 issue encountered";
            }
            else
            {
                lblErrorCount.Text = ErrorCount.ToString() + " issues encountered";
            }
            lblErrorCount.Refresh();
        }

        /// <summary>
        /// Logs an error to the log file when an Invalid Group Setting is encountered.
        /// </summary>
        public static void LogInvalidSecuritySetting(string affectedTableOrMenu, string groupAccessData, Label lblErrorCount)
        {
            ErrorCount++;

            // The same block goes to both logs; only the issue header line differs between them.
            StringBuilder logText = new StringBuilder();
            logText.AppendLine("An issue occurred when migrating a group access record for " + affectedTableOrMenu + ".");
            logText.AppendLine("The group data in the record is '" + groupAccessData + "'.");
            logText.AppendLine("This security information has not been written to the SQL database.");
            logText.AppendLine("");

            verboseLogger.WriteLine("MIGRATION ISSUE# " + ErrorCount.ToString());
            verboseLogger.Write(logText.ToString());
            verboseLogger.Flush();

            terseLogger.WriteLine("ISSUE# " + ErrorCount.ToString());
            terseLogger.Write(logText.ToString());
            terseLogger.Flush();

            // Update the error count on the migration tab.
            if (ErrorCount == 1)
            {
                lblErrorCount.Text = "1 issue encountered";
            }
            else
            {
                lblErrorCount.Text = ErrorCount.ToString() + " issues encountered";
            }
            lblErrorCount.Refresh();
        }

        /// <summary>
        /// Writes the conclusion into the log file.
        /// </summary>
        public static void Finalize(bool isCancelled, bool hasFatalError, System.Diagnostics.Stopwatch elapsedTime)
        {
            // Begin.
            StringBuilder logText = new StringBuilder();

            // Taken once at the start of finalization and used in the cancelled and completed
            // closing lines; the fatal-error line carries no time.
            string endTimeOfDay = DateTime.Now.ToShortTimeString();

            // The notes header depends on Utilities.MigrationHasNotesToLog, while each note below
            // is written only when its own counter or list is non-empty.
            if (Utilities.MigrationHasNotesToLog())
            {
                logText.AppendLine("");
                logText.AppendLine("MIGRATION NOTES:");
                logText.AppendLine("");
            }

            // Both values must be positive: a status value with no affected clients adds no note.
            if (missingClientStatusValue > 0 && countClientsWithoutStatus > 0)
            {
                logText.AppendLine("... There were " + countClientsWithoutStatus.ToString() + " Client records missing a value for the required field Status.");
                logText.AppendLine("... Status '" + missingClientStatusValue.ToString() + " - Unknown Status' was added to the Client Status list and assigned to all Clients " +
                    "that had no value for Status.");
                logText.AppendLine("");
            }

            if (missingTaskTypeValue > 0 && countTasksWithoutType > 0)
            {
                logText.AppendLine("... There were " + countTasksWithoutType.ToString() + " Task records missing a value for the required field Task Type.");
                logText.AppendLine("... Task Type '" + missingTaskTypeValue.ToString() + " - Unknown Type' was added to the Task Type list and assigned to all Tasks " +
                    "that had no value for Task Type.");
                logText.AppendLine("");
            }

            if (takeoffLinesWithDeletedAssembly.Count > 0)
            {
                // Deleted-assembly notes come first, then negative-price notes, then parts, then
                // records without IDs; this order is the order in the log.
                LogFixedLinesWithDeletedAssemblies(takeoffLinesWithDeletedAssembly, "Takeoff", ref logText);
            }

            if (serviceInvoiceLinesWithDeletedAssembly.Count > 0)
            {
                LogFixedLinesWithDeletedAssemblies(serviceInvoiceLinesWithDeletedAssembly, "Service Invoice", ref logText);
            }

            if (payableInvoiceLinesWithNegativePrice.Count > 0)
            {
                LogFixedRecordsWithNegativePrice(payableInvoiceLinesWithNegativePrice, "Payable Invoice", "Price", ref logText);
            }

            if (receivableInvoiceLinesWithNegativePrice.Count > 0)
            {
                LogFixedRecordsWithNegativePrice(receivableInvoiceLinesWithNegativePrice, "Receivable Invoice", "Price", ref logText);
            }

            if (serviceInvoiceLinesWithNegativePrice.Count > 0)
            {
                LogFixedRecordsWithNegativePrice(serviceInvoiceLinesWithNegativePrice, "Service Invoice", "Price", ref logText);
            }

            if (purchaseOrderLinesWithNegativePrice.Count > 0)
            {
                LogFixedRecordsWithNegativePrice(purchaseOrderLinesWithNegativePrice, "Purchase Order", "Price", ref logText);
            }

            if (inventoryAllocationLinesWithNegativeCost.Count > 0)
            {
                LogFixedRecordsWithNegativePrice(inventoryAllocationLinesWithNegativeCost, "Inventory Allocation", "Cost", ref logText);
            }

            if (takeoffLinesWithNegativePrice.Count > 0)
            {
                LogFixedRecordsWithNegativePrice(takeoffLinesWithNegativePrice, "Takeoff", "Cost", ref logText);
            }

            if (partsWithNegativeAmounts.Count > 0)
            {
                logText.AppendLine("... The following Parts had a negative amount for Default Cost, Billing Amount or Average Cost.");
                logText.AppendLine("... Negative amounts for these fields are not valid and were changed to 0.00.");

                // Each entry is split on commas; the first two parts are printed as the record and
                // the third as the original amount.
                foreach (string rcd in partsWithNegativeAmounts)
                {
                    string[] recordValues = rcd.Split(',');
                    logText.AppendLine("...... Record " + recordValues[0] + ", " + recordValues[1] + "  (the original amount was " + recordValues[2] + ")");
                }
                logText.AppendLine("");
            }

            if (generalRecordsWithoutIdNumber.Count > 0)
            {
                logText.AppendLine("... Records exist that are missing a record ID. These records were not migrated.");

                foreach (KeyValuePair<string, int> kvp in generalRecordsWithoutIdNumber)
                {
                    string numberOfRecords = string.Empty;
                    // Singular for exactly one record, e.g. '...... 1 record in the X table',
                    // plural otherwise.
                    if (kvp.Value == 1)
                    {
                        numberOfRecords = "1 record";
                    }
                    else
                    {
                        numberOfRecords = kvp.Value.ToString() + " records";
                    }
                    logText.AppendLine("...... " + numberOfRecords + " in the " + kvp.Key + " table");
                }
                logText.AppendLine("");
            }

            logText.AppendLine("");

            // Was it cancelled?
            if (isCancelled)
            {
                logText.AppendLine("Migration of '" + DataPath + "' cancelled by user at " + endTimeOfDay + ". The SQL database has been deleted.");
            }
            else if (hasFatalError)
            {
                logText.AppendLine("Migration of '" + DataPath + "' aborted by the program due to a fatal error. The SQL database has been deleted.");
            }
            else
            {
                // Calculate the elapsed time
                string elapsedTimeString = string.Empty;
                // Elapsed time example: 1 hour, 5 minutes and 1 second reads '1 hour, 5 minutes
                // and 1 second.'; hours are left out when zero, while minutes are always shown,
                // e.g. '0 minutes and 42 seconds.'
                if (elapsedTime.Elapsed.Hours > 0)
                {
                    if (elapsedTime.Elapsed.Hours == 1)
                    {
                        elapsedTimeString = elapsedTime.Elapsed.Hours.ToString() + " hour, ";
                    }
                    else
                    {
                        elapsedTimeString = elapsedTime.Elapsed.Hours.ToString() + " hours, ";
                    }
                }

                if (elapsedTime.Elapsed.Minutes == 1)
                {
                    elapsedTimeString = elapsedTimeString + elapsedTime.Elapsed.Minutes.ToString() + " minute and ";
                }
                else
                {
                    elapsedTimeString = elapsedTimeString + elapsedTime.Elapsed.Minutes.ToString() + " minutes and ";
                }

                if (elapsedTime.Elapsed.Seconds == 1)
                {
                    elapsedTimeString = elapsedTimeString + elapsedTime.Elapsed.Seconds.ToString() + " second.";
                }
                else
                {
                    elapsedTimeString = elapsedTimeString + elapsedTime.Elapsed.Seconds.ToString() + " seconds.";
                }

                // ErrorCount includes every logged issue, fatal or not, but never LogMessage
                // lines.
                if (ErrorCount > 0)
                {
                    logText.AppendLine("Migration of '" + DataPath + "' completed with the above issues at " + endTimeOfDay + ", taking " + elapsedTimeString);
                }
                else
                {
                    logText.AppendLine("Migration of '" + DataPath + "' completed without issues at " + endTimeOfDay + ", taking " + elapsedTimeString);
                }
            }

            // Both logs get the same notes and closing text.
            verboseLogger.Write(logText.ToString());
            verboseLogger.Flush();
            terseLogger.Write(logText.ToString());
            terseLogger.Flush();

            // Write the fixable errors to a log file that will be read by the Data Checker Run Time Error tool.
            WriteFixableErrorsToLog();

            // Close disposes both writers, so no logging call may follow until Initialize runs
            // again.
            Close();
        }

        /// <summary>
        /// Writes the '... were corrected' notes to the log.
        /// </summary>
        private static void LogFixedRecordsWithNegativePrice(List<string> linesWithNegativePrice, string tableDescription, string columnDescription, ref StringBuilder migrationNotesText)
        {
            // Example: three entries for payable invoices give 'The following 3 Payable Invoice
            // lines had a negative amount for Price, which is invalid.'
            migrationNotesText.AppendLine("... The following " + linesWithNegativePrice.Count.ToString() + " " + tableDescription + " lines had a negative amount for " + columnDescription + ", which is invalid.");
            migrationNotesText.AppendLine("... These records were corrected by switching the sign on the Quantity and removing the negative sign from the " + columnDescription + ".");

            // The comparison ignores case; takeoff keys are read as four comma-separated parts,
            // all other keys as two.
            if (tableDescription.ToLower() == "takeoff")
            {
                foreach (string rcd in linesWithNegativePrice)
                {
                    string[] recordValues = rcd.Split(',');
                    migrationNotesText.AppendLine("...... Job " + recordValues[0] + ", Bid Item " + recordValues[1] + ", Phase " + recordValues[2] + ", line " + recordValues[3]);
                }
            }
            else
            {
                foreach (string rcd in linesWithNegativePrice)
                {
                    string[] recordValues = rcd.Split(',');
                    migrationNotesText.AppendLine("...... Record " + recordValues[0] + ", line " + recordValues[1]);
                }
            }
            migrationNotesText.AppendLine("");
        }

        /// <summary>
        /// Writes the '... were corrected' notes to the log.
        /// </summary>
        private static void LogFixedLinesWithDeletedAssemblies(List<string> linesWithDeletedAssemblies, string tableDescription, ref StringBuilder migrationNotesText)
        {
            migrationNotesText.AppendLine("... The following " + linesWithDeletedAssemblies.Count.ToString() + " " + tableDescription + " lines had a value for Assembly# that is not in the Assemblies list.");
            // Uses the shared replacement value, so both deleted-assembly note groups name the
            // same assembly.
            migrationNotesText.AppendLine("... Assembly '" + deletedAssemblyReplacementValue.ToString() + " - Unknown Assembly' was added to the Assemblies list and assigned to these " + tableDescription + " lines.");
            migrationNotesText.AppendLine("... No other changes were made to these " + tableDescription + " lines; the Description, Quantity, etc., are unaffected.");

            if (tableDescription.ToLower() == "takeoff")
            {
                foreach (string rcd in linesWithDeletedAssemblies)
                {
                    string[] recordValues = rcd.Split(',');
                    migrationNotesText.AppendLine("...... Job " + recordValues[0] + ", Bid Item " + recordValues[1] + ", Phase " + recordValues[2] + ", line " + recordValues[3]);
                }
            }
            else
            {
                foreach (string rcd in linesWithDeletedAssemblies)
                {
                    string[] recordValues = rcd.Split(',');
                    migrationNotesText.AppendLine("...... Record " + recordValues[0] + ", line " + recordValues[1]);
                }
            }
            migrationNotesText.AppendLine("");
        }

        /// <summary>
        /// Save the fixable error in a list. At the end of migration the list will be written to a log file. This log file is created inside the source database folder and read by Data Checker.
        /// There are three error codes we use:
        ///   A - duplicate natural keys. Data Checker can fix these by selecting Create a unique record for each duplicate.
        ///   B - missing foreign keys. Data Checker can fix these by selecting Delete the rows that are missing a foreign key.
        ///   C - invalid check fields. These can be fixed manually.
        /// </summary>
        public static void SaveFixableError(Connection connection, string errorCode, string tableName, string[] fields, string[] FldDta, string fieldNameForMissingOrInvalidData, string invalidFieldValue,
            string originalTakeoffLine)
        {
            string sep = "";
            // The returned values are positions in fields; each becomes a 'column,value' pair,
            // with the value taken from FldDta at the position plus one and pairs joined by ';'.
            List<int> naturalKeyFields = Utilities.GetNaturalKeyFields(connection, tableName);
            StringBuilder keyFields = new StringBuilder();

            foreach (int fieldIndex in naturalKeyFields)
            {
                keyFields.Append(sep);
                keyFields.Append(fields[fieldIndex].Substring(7));
                keyFields.Append(",");
                keyFields.Append(FldDta[fieldIndex + 1]);
                sep = ";";
            }

            // Tkflin is different; add line# in case we need to delete them.
            if (tableName == "tkflin" && originalTakeoffLine.Length > 0)
            {
                keyFields.Append(sep);
                keyFields.Append("linnum");
                keyFields.Append(",");
                keyFields.Append(originalTakeoffLine);
            }

            // Entry format is code|table|keys|column|value. Example: code B for table 'abcdef'
            // with one key pair 'key,7' and column 'colone' reads 'B|abcdef|key,7|colone|', the
            // last part empty.
            string fieldErrorList = errorCode + "|" + tableName + "|" + keyFields.ToString() + "|" + fieldNameForMissingOrInvalidData + "|" + invalidFieldValue;

            // Exact duplicates are kept once, so repeated failures of the same record and column
            // add only one entry.
            if (!fixableErrors.Contains(fieldErrorList))
            {
                fixableErrors.Add(fieldErrorList);
            }
        }

        /// <summary>
        /// Writes the fixable errors to a log file for Data Checker.
        /// </summary>
        private static void WriteFixableErrorsToLog()
        {
            // The file lives in the source database folder and is deleted first, so a run with no
            // fixable errors leaves no file from an earlier run.
            string dcLogFile = Path.Combine(DataPath, "zzz_FixableMigrationIssues.log");
            if (File.Exists(dcLogFile))
            {
                File.Delete(dcLogFile);
            }

            if (fixableErrors.Count > 0)
            {
                // Delete the old logs in the source database folder.
                if (File.Exists(dcLogFile))
                {
                    File.Delete(dcLogFile);
                }

                // One entry per line, in the order the errors were saved.
                StreamWriter dcLogger = new StreamWriter(dcLogFile);
                foreach (string logEntry in fixableErrors)
                {
                    dcLogger.WriteLine(logEntry);
                }
                dcLogger.Close();
                dcLogger.Dispose();
            }
        }

        /// <summary>
        /// Closing both writers ends the logs; a later write through them throws
        /// ObjectDisposedException until Initialize creates new ones.
        /// </summary>
        public static void Close()
        {
            verboseLogger.Close();
            verboseLogger.Dispose();
            terseLogger.Close();
            terseLogger.Dispose();
        }
    }
}
