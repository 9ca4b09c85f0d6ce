using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.UIManagement
{
    public static class RecordHistory
    {
        private static char bullet = Convert.ToChar(0x2022);

        // User Interface resources
        public static string UnsavedChangesMessageText = "This record contains unsaved changes.\n\n" +
                                                         "Do you want to save these changes before viewing history for this record?\n\n" +
                                                         "   " + bullet + " Click Yes to save your changes.\n" +
                                                         "   " + bullet + " Click No to discard your changes.\n" +
                                                         "   " + bullet + " Click Cancel to return to the record without viewing history.";
        public static string InViewHistoryModeReminderMessageText = "Reminder: Entry cannot be done while viewing field history.\n\n" +
                                                                    "Do you want to exit this mode and return to normal entry mode?";
        public static string GridSortedMessageText = "You have sorted a grid in this record. To view field history, you need to redisplay the record.\n\n" +
                                                     "Do you want to redisplay this record?\n\n" +
                                                     "   " + bullet + " Click Yes to redisplay the record.\n" +
                                                     "   " + bullet + " Click No to return to the record without viewing field history.";
        public static string UDFInViewHistoryModeReminderMessageText = "Reminder: Entry cannot be done while viewing field history.";

        /// <summary>
        /// Gets a consolidated list of history records for the specified record using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the record</param>
        /// <param name="recordNumber">Record number to search for in the history audit tables</param>
        /// <returns>A list of history records for the specified record</returns>
        public static List<AuditRecord> GetCompleteHistoryForRecord(string tableName, decimal recordNumber)
        {
            //
            // This method builds a list of AuditRecord objects from the audit records logged to the dbo_Audit database table
            // corresponding with the database table named by the tableName input parameter, filtered to the record indicated
            // by the recordNumber input parameter.
            //
            Dictionary<string, string> criteria = new Dictionary<string, string>();
            if (MiddleMan.IsUDFTableName(tableName))
            {
                string parentTableName = MiddleMan.GetUDFParentTableName(tableName);
                using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // UDF audit rows are keyed by the parent's _idnum, not by the record number.
                    // The parent's _idnum is looked up by its recnum before querying.
                    string parentIDNum = MiddleMan.GetField(con, parentTableName, "_idnum", recordNumber.ToString(), "recnum");
                    criteria.Add("_idnum", parentIDNum);
                }
            }
            else if (tableName == "emppay" || tableName == "emphre")
            {
                criteria.Add("empnum", recordNumber.ToString());
            }
            else
            {
                criteria.Add(DataDefs.GetKeyFieldName(tableName), recordNumber.ToString());
            }
            return GetCompleteHistoryForRecord(tableName, criteria);
        }

        /// <summary>
        /// Gets a consolidated list of history records for the specified record using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the record</param>
        /// <param name="criteria">Collection of column name/value pairs to use as filter criteria</param>
        /// <returns>A list of history records for the specified table meeting the filter criteria</returns>
        public static List<AuditRecord> GetCompleteHistoryForRecord(string tableName, Dictionary<string, string> criteria)
        {
            // If the table name provided is a UDF child table, then we need to look for 'recnum' in the criteria. If present,
            // find the parent '_idnum' associated with the child 'recnum' and replace both together in the collection.
            if (MiddleMan.IsUDFTableName(tableName))
            {
                string parentTableName = MiddleMan.GetUDFParentTableName(tableName);
                using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string recnum = string.Empty;
                    // The recnum criterion is replaced by the parent's _idnum, and any other
                    // criteria are dropped with it. The caller's dictionary is changed in place.
                    // Without a "recnum" key the criteria are passed on unchanged.
                    if (criteria.TryGetValue("recnum", out recnum))
                    {
                        string parentIDNum = MiddleMan.GetField(con, parentTableName, "_idnum", recnum, "recnum");
                        criteria.Clear();
                        criteria.Add("_idnum", parentIDNum);
                    }
                }
            }
            // The empty date range and empty supplemental clause mean only the equality criteria
            // filter the query.
            return GetCompleteHistoryForRecord(tableName, criteria, string.Empty, new Dictionary<string, DateTime>(), "");
        }

        /// <summary>
        /// Gets a consolidated list of history records for the specified record using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the record</param>
        /// <param name="criteria">Collection of column name/value pairs to use as filter criteria</param>
        /// <param name="dateCriteriaFieldName">Database column name containing the audit record date/time</param>
        /// <returns>A list of history records for the specified table meeting the filter criteria</returns>
        public static List<AuditRecord> GetCompleteHistoryForRecord(string tableName, Dictionary<string, string> criteria, string dateCriteriaFieldName)
        {
            return GetCompleteHistoryForRecord(tableName, criteria, dateCriteriaFieldName, new Dictionary<string, DateTime>(), "");
        }

        /// <summary>
        /// Gets a consolidated list of history records for the specified record using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the record</param>
        /// <param name="criteria">Collection of column name/value pairs to use as filter criteria</param>
        /// <param name="dateCriteriaFieldName">Database column name containing the audit record date/time</param>
        /// <param name="dateRangeCriteria">Dictionary object containing the start ('startDate' key) and end ('endDate' key) range</param>
        /// <returns>A list of history records for the specified table meeting the filter criteria</returns>
        public static List<AuditRecord> GetCompleteHistoryForRecord(string tableName, Dictionary<string, string> criteria, string dateCriteriaFieldName, Dictionary<string, DateTime> dateRangeCriteria, string supplementalWhereClause = "")
        {
            //
            // This method builds a consolidated list of database record "befores" and "afters" for the purpose of generating a field
            // level history for a single database record.  The collection parameter identifies the source record for which history
            // is needed.
            //
            // An "AU" (after update) audit row is attached as the after values of the matching "BU" (before update) record already
            // in the list, so each modification is represented by a single record holding both before and after values.
            //
            // The caller can identify the name of a database field containing dates.  If so, the criteria value for that field is
            // parsed with MBDate.Parse before being passed as a parameter.
            //
            List<AuditRecord> auditRecords = new List<AuditRecord>();
            using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                using (Command com = con.CreateCommand())
                {
                    string SQLCommandText = string.Empty;
                    if (criteria.Count == 0)
                    {
                        // A ']' inside the table name is doubled so the bracketed identifier
                        // cannot be closed early.
                        SQLCommandText = String.Format("SELECT * FROM [dbo_Audit].[{0}]", tableName.Replace("]", "]]"));
                    }
                    else
                    {
                        SQLCommandText = String.Format("SELECT * FROM [dbo_Audit].[{0}] WHERE ", tableName.Replace("]", "]]"));
                        string criteriaClause = string.Empty;
                        string prefix = string.Empty;
                        int i = 0;
                        foreach (KeyValuePair<string, string> kvp in criteria)
                        {
                            i++;
                            string paramName = "@param" + i.ToString();
                            // Only the column named as the date field has its value parsed with
                            // MBDate.Parse before it is bound. Every other value is bound as a
                            // string.
                            if (!string.IsNullOrEmpty(dateCriteriaFieldName)) // either expect a MBDate(yyyyMMdd) or US Standard date
                            {
                                if (dateCriteriaFieldName == kvp.Key)
                                {
                                    com.SetParameter(paramName, MBDate.Parse(kvp.Value));
                                }
                                else
                                {
                                    com.SetParameter(paramName, kvp.Value);
                                }
                            }
                            else
                            {
                                com.SetParameter(paramName, kvp.Value);
                            }
                            // Column names are written into the SQL text as given, while values
                            // always go through parameters. Callers must therefore pass only real
                            // column names as keys.
                            criteriaClause = criteriaClause + prefix + string.Format("{0} = {1}", kvp.Key, paramName);
                            prefix = " AND ";
                        }
                        // The date range is applied only when both the "startDate" and "endDate"
                        // keys are present. Any other count is ignored, and a count of two under
                        // other key names throws.
                        if (dateRangeCriteria.Count == 2) // expect a dictionary of DateTime objects
                        {
                            com.SetParameter("startDate", dateRangeCriteria["startDate"]);
                            com.SetParameter("endDate", dateRangeCriteria["endDate"]);
                            criteriaClause = criteriaClause + prefix + string.Format("[_Date] BETWEEN @startDate AND @endDate");
                        }
                        // The supplemental clause is added as raw SQL straight after the criteria,
                        // so it has to start with its own " AND ". It is used only when there is
                        // at least one criterion, because with no criteria the statement has no
                        // WHERE clause and no ORDER BY.
                        SQLCommandText = SQLCommandText + criteriaClause + supplementalWhereClause + " ORDER BY[_Id]";
                    }
                    using (NorveTor.SQL.Reader rdr = com.ExecuteQuery_NonSequentialAccess(SQLCommandText))
                    {
                        if (rdr.HasRows) // datarows exist, loop thru them using the reader
                        {
                            while (rdr.Read())
                            {
                                //
                                // Prepare basic history data that is common to any type of Add/Change/Delete audit record.
                                // Make local before and after action collections. These may or may not get attached to an
                                // AuditRecord object.
                                //
                                string recordAction = string.Empty;
                                Dictionary<string, string> recordBeforeAction = new Dictionary<string, string>();
                                Dictionary<string, string> recordAfterAction = new Dictionary<string, string>();
                                // The "_Id" column is an increasing 64-bit audit id. The query
                                // orders rows by it, and the AU/BU pairing relies on the two rows
                                // of one update being consecutive.
                                int UserFieldOrdinal = rdr.GetOrdinal("_Id");
                                // The record id is taken from column 0 and read as a Guid, so the
                                // first column of every audit table is expected to be the row's
                                // Guid. Upper-casing it lets the "BU" and "AU" rows of the same
                                // row compare equal in the pairing below.
                                string recordId = rdr.GetGuid(0).ToString().ToUpper();
                                long auditId = rdr.GetInt64(UserFieldOrdinal);
                                string currentAction = rdr.GetString(rdr.GetOrdinal("_Action"));
                                // An action code that is not AI, BU, AU or BD leaves recordAction
                                // empty, and that row is skipped below.
                                if (currentAction == "AI")
                                {
                                    recordAction = "Insert";
                                }
                                else if (currentAction == "BU" || currentAction == "AU")
                                {
                                    recordAction = "Modify";
                                }
                                else if (currentAction == "BD")
                                {
                                    recordAction = "Delete";
                                }
                                //
                                // Change logs store a BeforeUpdate (BU), BeforeDelete (BD) or an AfterUpdate (AU) during modifications,
                                // and an AfterInsert (AI) for new records.  Before actions and after actions are collected separately.
                                // Audit columns are skipped, and secure fields are decrypted.
                                //
                                if (currentAction.StartsWith("B"))
                                {
                                    // Only data columns are copied, because the bookkeeping
                                    // columns would otherwise show up as field changes. Secure
                                    // columns are decrypted so that before and after values can be
                                    // compared and shown as plain text.
                                    for (int i = 0; i <= rdr.FieldCount - 1; i++)
                                    {
                                        if (IsDataColumn(tableName, rdr.ColumnName(i)))
                                        {
                                            if (MiddleMan.IsSecureField(tableName, rdr.ColumnName(i)))
                                            {
                                                // This suppresses the decrypt message so that a
                                                // secure field which will not decrypt does not pop a
                                                // message for every audit row read.
                                                MBString.KillDecryptMsg = true;
                                                recordBeforeAction.Add(rdr.ColumnName(i), MBString.omDecryptEx(rdr.GetValueAsString(i), tableName, rdr.ColumnName(i)));
                                            }
                                            else
                                            {
                                                recordBeforeAction.Add(rdr.ColumnName(i), rdr.GetValueAsString(i));
                                            }
                                        }
                                    }
                                }
                                else if (currentAction.StartsWith("A"))
                                {
                                    for (int i = 0; i <= rdr.FieldCount - 1; i++)
                                    {
                                        if (IsDataColumn(tableName, rdr.ColumnName(i)))
                                        {
                                            if (MiddleMan.IsSecureField(tableName, rdr.ColumnName(i)))
                                            {
                                                MBString.KillDecryptMsg = true;
                                                recordAfterAction.Add(rdr.ColumnName(i), MBString.omDecryptEx(rdr.GetValueAsString(i), tableName, rdr.ColumnName(i)));
                                            }
                                            else
                                            {
                                                recordAfterAction.Add(rdr.ColumnName(i), rdr.GetValueAsString(i));
                                            }
                                        }
                                    }
                                }
                                if (recordAction.Length > 0)
                                {
                                    // "AU" rows never become records of their own. They only
                                    // supply the after values of an earlier "BU" record, so user,
                                    // date, application and host are read only from the "B" row or
                                    // the "AI" row.
                                    if (currentAction == "AU")
                                    {
                                        AuditRecord previousModification = null;
                                        // An "AU" row is paired with the "BU" row that has the
                                        // same RecordID and the audit id just before it, since the
                                        // before and after rows of one update are logged one after
                                        // the other. If that row is not in the list, the first
                                        // earlier Modify for the same record that still has no
                                        // after values is used. An "AU" row that matches nothing
                                        // is dropped, so a modify record can still end up with an
                                        // empty AfterAction.
                                        previousModification = auditRecords.Find(x => x.RecordID == recordId && x.AuditID == auditId - 1);
                                        if (previousModification == null)
                                            previousModification = auditRecords.Find(x => x.RecordID == recordId && x.Action == "Modify" && x.AfterAction.Count == 0);
                                        if (previousModification != null) previousModification.AfterAction = recordAfterAction;
                                    }
                                    else
                                    {
                                        string user = rdr.GetString(rdr.GetOrdinal("_User"));
                                        // Audit dates are converted to local time here. The date
                                        // range in the activity report is still compared in the
                                        // database against the stored values, which is why that
                                        // method's parameters are named UTC.
                                        DateTime modified = rdr.GetDateTime(rdr.GetOrdinal("_Date")).ToLocalTime();
                                        string app = rdr.GetString(rdr.GetOrdinal("_App"));
                                        // The application column holds '¦'-separated parts, and
                                        // the last part is dropped. If a separator is still left,
                                        // the rest is shown as "first (second)". For example
                                        // "App¦Mod¦x" becomes "App (Mod)", while "App¦x" becomes
                                        // "App".
                                        if (app.Contains("¦"))
                                        {
                                            app = app.Substring(0, app.LastIndexOf("¦"));
                                            if (app.Contains("¦"))
                                            {
                                                app = app.Replace("¦", " (") + ")";
                                            }
                                        }
                                        string host = rdr.GetString(rdr.GetOrdinal("_Host"));
                                        if (host.Contains("¦"))
                                        {
                                            host = host.Substring(0, host.IndexOf("¦"));
                                        }
                                        var recordHistory = new AuditRecord
                                        {
                                            Table = tableName,
                                            TableDescription = DBFunctions.GetTableDescription(tableName),
                                            RecordID = recordId,
                                            Action = recordAction,
                                            AuditID = auditId,
                                            User = user,
                                            Modified = modified,
                                            Application = app,
                                            ClientMachine = host,
                                            BeforeAction = recordBeforeAction,
                                            AfterAction = recordAfterAction
                                        };
                                        auditRecords.Add(recordHistory);
                                    }
                                }
                            }
                            // Only the first result set is read. NextResult only moves the reader
                            // past it.
                            rdr.NextResult();
                        }
                    }
                }
            }
            return auditRecords;
        }

        /// <summary>
        /// The dates are bound directly against the stored audit dates, so they must be given in
        /// UTC.
        /// </summary>
        public static List<AuditRecord> GetRecordHistoryForActivityReport(string tableName, string user, DateTime startDateUTC, DateTime endDateUTC)
        {
            return GetRecordHistoryForActivityReport(tableName, user, startDateUTC, endDateUTC, string.Empty);
        }

        public static List<AuditRecord> GetRecordHistoryForActivityReport(string tableName, string user, DateTime startDateUTC, DateTime endDateUTC, string supplementalWhereClause)
        {
            var userCriteria = new Dictionary<string, string>();
            var dateRangeCriteria = new Dictionary<string, DateTime>();
            userCriteria.Add("_User", user);
            dateRangeCriteria.Add("startDate", startDateUTC);
            dateRangeCriteria.Add("endDate", endDateUTC);
            // Database administration entries are excluded from the activity report. The leading "
            // AND " joins this clause to the user and date criteria.
            supplementalWhereClause += " AND [_App] NOT LIKE N'Sage.100.Contractor.DatabaseAdministration¦%'"; // Database Administrator appears in real time in the Current Activity report
            return GetCompleteHistoryForRecord(tableName, userCriteria, string.Empty, dateRangeCriteria, supplementalWhereClause);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified record using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the record</param>
        /// <param name="recordNumber">Record number to search for in the history audit tables</param>
        /// <param name="recordCreationTime">DateTime variable that will receive the approximate time when the record was created</param>
        /// <returns>A list of field level changes for the specified record</returns>
        public static List<FieldChange> GetFieldChangesForRecord(string tableName, decimal recordNumber, out DateTime recordCreationTime)
        {
            bool includeInserts = false;
            return GetFieldChangesForRecord(tableName, recordNumber, includeInserts, default(DateTime), out recordCreationTime);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified UDF child record using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the UDF child record</param>
        /// <param name="parentIDNum">_idnum value from the parent addressed by the UDF child record relationship on the _idref field</param>
        /// <param name="recordCreationTime">DateTime variable that will receive the approximate time when the record was created</param>
        /// <returns>A list of field level changes for the matching UDF child table rows</returns>
        public static List<FieldChange> GetFieldChangesForUDFChildRecord(string tableName, string parentIDNum, DateTime recordCreationTime)
        {
            bool includeInserts = false;
            return GetUDFFieldChangesForRecord(tableName, parentIDNum, includeInserts, default(DateTime), out recordCreationTime);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified record using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the record</param>
        /// <param name="criteria">Collection of column name/value pairs to use as filter criteria</param>
        /// <param name="recordCreationTime">DateTime variable that will receive the approximate time when the record was created</param>
        /// <returns>A list of field level changes for the specified record</returns>
        public static List<FieldChange> GetFieldChangesForRecord(string tableName, Dictionary<string, string> criteria, out DateTime recordCreationTime)
        {
            bool includeInserts = false;
            return GetFieldChangesForRecord(tableName, criteria, includeInserts, default(DateTime), out recordCreationTime);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified database table using the specified database recordKey as a search criteria. Also includes new records added since the specified start date.
        /// </summary>
        /// <param name="tableName">Database table to search for changed records</param>
        /// <param name="recordNumber">Record number to search for in the history audit tables</param>
        /// <param name="insertsStartTime">DateTime value that indicates the staring time for which to include grid new records under the matching recordKey</param>
        /// <returns>A list of field level changes for the specified record(s)</returns>
        public static List<FieldChange> GetFieldChangesForChildRecords(string tableName, decimal recordNumber, DateTime insertsStartTime)
        {
            bool includeInserts = true;
            DateTime recordCreationTime;  // Caller is not interested in this, just create a placeholder
            // One minute is added, so inserts logged within a minute after the start time are left
            // out of the child-row results.
            return GetFieldChangesForRecord(tableName, recordNumber, includeInserts, insertsStartTime.AddMinutes(1), out recordCreationTime);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified database table using the specified database recordKey as a search criteria. Also includes new records added since the specified start date.
        /// </summary>
        /// <param name="tableName">Database table to search for changed records</param>
        /// <param name="recordNumber">Record number to search for in the history audit tables</param>
        /// <param name="includeInserts">Boolean value indicates whether to return new records or no</param>
        /// <param name="insertsStartTime">DateTime value that indicates the staring time for which to include grid new records under the matching recordKey</param>
        /// <param name="recordCreationTime">An output DateTime variable that the caller can check to estimate when a head content table record was created</param>
        /// <returns>A list of field level changes for the specified record(s)</returns>
        public static List<FieldChange> GetFieldChangesForRecord(string tableName, decimal recordNumber, bool includeInserts, DateTime insertsStartTime, out DateTime recordCreationTime)
        {
            var currentRecordCriteria = new Dictionary<string, string>();
            // A record number of zero or less gives no criteria, so every audit row of the table
            // is read. The child-records overload passes its inserts start time through this path.
            if (recordNumber > 0) // Note 'default(decimal)' = 0, and doing this smoothly supports the "GetFieldChangesForChildRecords" overload method
            {
                currentRecordCriteria.Add(DataDefs.GetKeyFieldName(tableName), recordNumber.ToString());
            }
            return GetFieldChangesForRecord(tableName, currentRecordCriteria, includeInserts, insertsStartTime, out recordCreationTime);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified UDF child table row using the specified database recordKey as a search criteria. Also includes new records added since the specified start date.
        /// </summary>
        /// <param name="tableName">UDF child table to search for changed records</param>
        /// <param name="parentIDNum">Parent record _idnum to search for in the history audit tables</param>
        /// <param name="includeInserts">Boolean value indicates whether to return new records or no</param>
        /// <param name="insertsStartTime">DateTime value that indicates the staring time for which to include grid new records under the matching recordKey</param>
        /// <param name="recordCreationTime">An output DateTime variable that the caller can check to estimate when a head content table record was created</param>
        /// <returns>A list of field level changes for the specified record(s)</returns>
        public static List<FieldChange> GetUDFFieldChangesForRecord(string tableName, string parentIDNum, bool includeInserts, DateTime insertsStartTime, out DateTime recordCreationTime)
        {
            var currentRecordCriteria = new Dictionary<string, string>();
            // An empty parent id likewise gives no criteria, and the whole audit table is read.
            if (parentIDNum.Length > 0) 
            {
                currentRecordCriteria.Add("_idnum", parentIDNum);
            }
            return GetFieldChangesForRecord(tableName, currentRecordCriteria, includeInserts, insertsStartTime, out recordCreationTime);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified record by comparing values on the collection of history audited changes in the completeHistoryForRecord list (consolidated before changes plus after changes).
        /// </summary>
        /// <param name="tableName">Table of the original record for which history is to be viewed</param>
        /// <param name="criteria">Fields in the the original record by which to filter the list of all changes for the the specified table</param>
        /// <param name="recordCreationTime">An output DateTime variable that the caller can check to estimate when a head content table record was created</param>
        /// <returns>A list of field level changes for the specified record</returns>
        public static List<FieldChange> GetFieldChangesForRecord(string tableName, Dictionary<string, string> criteria, bool includeInserts, DateTime insertsStartTime, out DateTime recordCreationTime)
        {
            //
            // Logic in this method gets field-by-field changes by comparing each field in the "BeforeAction" dictionary to the same keyword
            // field in the "AfterAction" dictionary in the "AuditRecord" record object. This approach by definition does not compare audit
            // before changes to audit before changes, and does not compare audit after changes to audit after changes, because the search
            // is for field changes, not audit record differences.
            //
            recordCreationTime = default(DateTime);
            var fieldChanges = new List<FieldChange>();
            var consolidatedFieldChanges = new List<FieldChange>();
            List<AuditRecord> completeHistoryForRecord = GetCompleteHistoryForRecord(tableName, criteria);
            foreach (AuditRecord history in completeHistoryForRecord)
            {
                //
                // This block handles insert fields
                //
                if (history.AfterAction.Count > 0 && history.BeforeAction.Count == 0)
                {
                    //
                    // Include the inserted value in the results list only when:
                    //   1. Caller wants to see the values written to the database since the start time.
                    //   2. Value exists and is not zero or blank.
                    //
                    if (includeInserts && history.Modified > insertsStartTime)
                    {
                        foreach (KeyValuePair<string, string> kvp in history.AfterAction)
                        {
                            // Empty values and the zero forms "0", "0.00", "0.0000" and "0.000000"
                            // count as no value. A new record therefore lists only the fields it
                            // actually set.
                            if (!string.IsNullOrEmpty(kvp.Value) && kvp.Value != "0" && kvp.Value != "0.00" && kvp.Value != "0.0000" && kvp.Value != "0.000000")
                            {
                                FieldChange change = new FieldChange();
                                change.RecordKey = string.Empty;
                                change.DataField = tableName + "." + kvp.Key;
                                change.RecordID = history.RecordID;
                                change.User = history.User;
                                change.Modified = history.Modified;
                                change.BeforeValue = string.Empty;
                                change.AfterValue = history.AfterAction[kvp.Key];
                                consolidatedFieldChanges.Add(change);
                            }
                        }
                    }
                    recordCreationTime = history.Modified;
                }
                //
                // This block handles delete fields
                //
                else if (history.BeforeAction.Count > 0 && history.AfterAction.Count == 0)
                {
                    //
                    // Include the deleted value in the results list only when the value exists and is not zero or blank.
                    //
                    foreach (KeyValuePair<string, string> kvp in history.BeforeAction)
                    {
                        if (!string.IsNullOrEmpty(kvp.Value) && kvp.Value != "0" && kvp.Value != "0.00" && kvp.Value != "0.0000" && kvp.Value != "0.000000")
                        {
                            FieldChange change = new FieldChange();
                            change.RecordKey = string.Empty;
                            change.DataField = tableName + "." + kvp.Key;
                            change.RecordID = history.RecordID;
                            change.User = history.User;
                            change.Modified = history.Modified;
                            change.BeforeValue = kvp.Value;
                            change.AfterValue = string.Empty;
                            consolidatedFieldChanges.Add(change);
                        }
                    }
                }
                //
                // This block handles Modify fields
                //
                else if (history.AfterAction.Count > 0 && history.BeforeAction.Count > 0)
                {
                    foreach (KeyValuePair<string, string> kvp in history.BeforeAction)
                    {
                        bool recognizeBefore = true;
                        bool recognizeAfter = true;
                        // A field is reported only if it differs and at least one side is
                        // non-blank and non-zero. For example, "" changing to "0" is not reported,
                        // but "0" changing to "5" is. AfterAction is indexed by the before key, so
                        // both sides must hold the same columns.
                        if (string.IsNullOrEmpty(kvp.Value) || kvp.Value == "0" || kvp.Value == "0.00" || kvp.Value == "0.0000" || kvp.Value == "0.000000") recognizeBefore = false;
                        if (string.IsNullOrEmpty(history.AfterAction[kvp.Key]) || history.AfterAction[kvp.Key] == "0" || history.AfterAction[kvp.Key] == "0.00" || history.AfterAction[kvp.Key] == "0.0000" || history.AfterAction[kvp.Key] == "0.000000") recognizeAfter = false;
                        if ((recognizeBefore || recognizeAfter) && (kvp.Value != history.AfterAction[kvp.Key]))
                        {
                            FieldChange change = new FieldChange();
                            change.RecordKey = string.Empty;
                            change.DataField = tableName + "." + kvp.Key;
                            change.RecordID = history.RecordID;
                            change.User = history.User;
                            change.Modified = history.Modified;
                            change.BeforeValue = kvp.Value;
                            change.AfterValue = history.AfterAction[kvp.Key];
                            consolidatedFieldChanges.Add(change);
                        }
                    }
                }
            }
            return consolidatedFieldChanges;
        }

        /// <summary>
        /// Gets a list of field level changes for the specified grid by comparing values on the collection of history audited changes in the completeHistoryForRecord list (consolidated before changes plus after changes for values in the grid).
        /// </summary>
        /// <param name="tableName">Grid table name for which to list changes</param>
        /// <param name="criteria">Fields from original record that served as a filter to pull up the original content browser listing of all records of type tableName</param>
        /// <param name="gridRowKeyField">Field in the grid table name from which recordKey values will be included in the listing output collection</param>
        /// <param name="insertsStartTime">DateTime value representing the earliest time since which the grid has been active</param>
        /// <returns>A list of field level changes for the specified grid table</returns>
        public static List<FieldChange> GetGridChangesForChildRecordsByKey(string tableName, Dictionary<string, string> criteria, string gridRowKeyField, DateTime insertsStartTime)
        {
            return GetGridChangesForChildRecordsByKey(tableName, criteria, gridRowKeyField, insertsStartTime, string.Empty);
        }

        /// <summary>
        /// Gets a list of field level changes for the specified grid by comparing values on the collection of history audited changes in the completeHistoryForRecord list (consolidated before changes plus after changes for values in the grid).
        /// </summary>
        /// <param name="tableName">Grid table name for which to list changes</param>
        /// <param name="criteria">Fields from original record that served as a filter to pull up the original content browser listing of all records of type tableName</param>
        /// <param name="gridRowKeyField">Field in the grid table name from which recordKey values will be included in the listing output collection</param>
        /// <param name="insertsStartTime">DateTime value representing the earliest time since which the grid has been active</param>
        /// <param name="dateCriteriaFieldName">Name of column in database containing DateTime audit record values</param>
        /// <returns>A list of field level changes for the specified grid table</returns>
        public static List<FieldChange> GetGridChangesForChildRecordsByKey(string tableName, Dictionary<string, string> criteria, string gridRowKeyField, DateTime insertsStartTime, string dateCriteriaFieldName)
        {
            //
            // Overview: First collect all the non-blank before action values of the grid rows, keyed by the grid row key field.
            // These are then used to match up the after action values of the changes made since the start time, so that rows
            // rewritten by the grid can be reported with their prior values.
            //
            var consolidatedFieldChanges = new List<FieldChange>();
            var beforeValueChanges = new List<FieldChange>();
            List<AuditRecord> completeHistoryForRecord = GetCompleteHistoryForRecord(tableName, criteria, dateCriteriaFieldName);
            foreach (AuditRecord history in completeHistoryForRecord)
            {
                if (history.BeforeAction.Count > 0)
                {
                    string gridRecordKey = string.Empty;
                    // With no key field, every candidate has an empty RecordKey. An after row then
                    // matches only if its key value is also empty.
                    if (!string.IsNullOrEmpty(gridRowKeyField))
                    {
                        gridRecordKey = history.BeforeAction[gridRowKeyField];
                    }
                    foreach (KeyValuePair<string, string> kvp in history.BeforeAction)
                    {
                        if (!string.IsNullOrEmpty(kvp.Value) && kvp.Value != "0" && kvp.Value != "0.00" && kvp.Value != "0.0000" && kvp.Value != "0.000000")
                        {
                            FieldChange change = new FieldChange();
                            change.RecordKey = gridRecordKey;
                            change.DataField = tableName + "." + kvp.Key;
                            change.RecordID = history.RecordID;
                            change.User = history.User;
                            change.Modified = history.Modified;
                            change.BeforeValue = kvp.Value;
                            change.AfterValue = string.Empty;
                            beforeValueChanges.Add(change);
                        }
                    }
                }
            }
            foreach (AuditRecord history in completeHistoryForRecord)
            {
                //
                // Only changes made after the session start time are handled here.
                //
                if (history.AfterAction.Count > 0 && history.Modified > insertsStartTime)
                {
                    string gridRecordKey = string.Empty;
                    if (!string.IsNullOrEmpty(gridRowKeyField))
                    {
                        gridRecordKey = history.AfterAction[gridRowKeyField];
                    }
                    // The row counts as an in-place modification only when the grid key is the
                    // same before and after. A changed key is handled below as a rewrite or a new
                    // row. This reads gridRowKeyField from both dictionaries, so the key field
                    // must be named whenever there are after values.
                    if (history.BeforeAction.Count > 0 && history.AfterAction[gridRowKeyField] == history.BeforeAction[gridRowKeyField]) // Original modification detection
                    {
                        foreach (KeyValuePair<string, string> kvp in history.BeforeAction)
                        {
                            if (kvp.Value != history.AfterAction[kvp.Key])
                            {
                                FieldChange change = new FieldChange();
                                change.RecordKey = gridRecordKey;
                                change.DataField = tableName + "." + kvp.Key;
                                change.RecordID = history.RecordID;
                                change.User = history.User;
                                change.Modified = history.Modified;
                                change.BeforeValue = kvp.Value;
                                change.AfterValue = history.AfterAction[kvp.Key];
                                consolidatedFieldChanges.Add(change);
                            }
                        }
                    }
                    else
                    {
                        // In the grids, any action you take on any entry touches every field and writes a change action, even if no real change is made
                        // Match up the audit to the same data key and time, within a one second tolerance.
                        List<FieldChange> matchingDateHit = beforeValueChanges.FindAll(x => x.RecordKey == history.AfterAction[gridRowKeyField] && Math.Abs((x.Modified - history.Modified).TotalSeconds) < 1);
                        if (matchingDateHit.Count > 0) // Possibility this is not a new record and is a fully qualifed update. Get the before action version to represent the prior state of the record.
                        {
                            // When several before snapshots fall inside the tolerance, the latest
                            // one wins for each field.
                            List<FieldChange> matchingDateHitList = matchingDateHit.OrderByDescending(x => x.Modified).ToList();
                            foreach (KeyValuePair<string, string> kvp in history.AfterAction)
                            {
                                FieldChange matchingField = matchingDateHitList.FirstOrDefault(x => x.DataField == tableName + "." + kvp.Key);
                                if (matchingField != null)
                                {
                                    if (kvp.Value != matchingField.BeforeValue)
                                    {
                                        FieldChange change = new FieldChange();
                                        change.RecordKey = gridRecordKey;
                                        change.DataField = tableName + "." + kvp.Key;
                                        change.RecordID = history.RecordID;
                                        change.User = history.User;
                                        change.Modified = history.Modified;
                                        change.BeforeValue = matchingField.BeforeValue;
                                        change.AfterValue = kvp.Value;
                                        consolidatedFieldChanges.Add(change);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(kvp.Value) && kvp.Value != "0" && kvp.Value != "0.00" && kvp.Value != "0.0000" && kvp.Value != "0.000000")
                                {
                                    FieldChange change = new FieldChange();
                                    change.RecordKey = gridRecordKey;
                                    change.DataField = tableName + "." + kvp.Key;
                                    change.RecordID = history.RecordID;
                                    change.User = history.User;
                                    change.Modified = history.Modified;
                                    change.BeforeValue = string.Empty;
                                    change.AfterValue = kvp.Value;
                                    consolidatedFieldChanges.Add(change);
                                }
                            }
                        }
                        else // Treat as a new record
                        {
                            foreach (KeyValuePair<string, string> kvp in history.AfterAction) // Include the inserted value in the results list only when value exists and is not zero or blank
                            {
                                if (!string.IsNullOrEmpty(kvp.Value) && kvp.Value != "0" && kvp.Value != "0.00" && kvp.Value != "0.0000" && kvp.Value != "0.000000")
                                {
                                    FieldChange change = new FieldChange();
                                    change.RecordKey = gridRecordKey;
                                    change.DataField = tableName + "." + kvp.Key;
                                    change.RecordID = history.RecordID;
                                    change.User = history.User;
                                    change.Modified = history.Modified;
                                    change.BeforeValue = string.Empty;
                                    change.AfterValue = kvp.Value;
                                    consolidatedFieldChanges.Add(change);
                                }
                            }
                        }
                    }
                }
            }
            return consolidatedFieldChanges;
        }

        /// <summary>
        /// Displays a form to hold and display the field level history changes for the specified field
        /// </summary>
        /// <param name="editsForRecord">A list of all changes to a database record, across all database fields</param>
        /// <param name="dataField">Database table/column pair identifying a specific field for which to view history</param>
        /// <param name="tableDescription">Provided description of the database table as the window title</param>
        /// <param name="recordNumber">Data access key of the current database record in use, presented as a formatted string</param>
        /// <param name="additionalCriteria">String containing any additional selection criteria to present concurrently with the recordNumber in the form's title bar (typically Contractor number for certain database records)</param>
        /// <param name="owningForm">The Form that called this method</param>
        public static void ShowFieldHistory(List<FieldChange> editsForRecord, string dataField, string tableDescription, string recordNumber, string additionalCriteria, Form owningForm)
        {
            //
            // Change display of the value columns to include the translated descriptions for drop down value sets.
            //
            List<FieldChange> editsForField = editsForRecord.FindAll(x => x.DataField == dataField);
            bool dataHasRelfile = false;
            string dataRelFile = string.Empty;
            MiddleMan.FldPrp fieldProps = MiddleMan.fieldProps[dataField];
            // No dialog is shown at all when the field has no related-file property. A numeric
            // field with a related file gets lookup descriptions for its values.
            if (fieldProps.RelFld != null)
            {
                if (fieldProps.RelFld.Length > 0 && fieldProps.FldTyp == "N")
                {
                    dataHasRelfile = true;
                    // The related file name is the first six characters of RelFld, so RelFld must
                    // be at least six characters long.
                    dataRelFile = fieldProps.RelFld.Substring(0, 6);  // Relfile name is string of the first 6 positions
                }
                string capDataField = MiddleMan.GetFieldDescription(dataField, GateKeeper.GetProductEdition() == ProductEdition.Enterprise);
                if (capDataField.Length == 0)
                {
                    capDataField = "selected";
                }
                using (Form viewer = new Form())
                {
                    viewer.Font = GlobalConstants.FormFont;
                    var histView = new ListView();
                    histView.Dock = DockStyle.Fill;
                    histView.FullRowSelect = true;
                    histView.GridLines = true;
                    histView.View = View.Details;
                    histView.Columns.Add("Changed by");
                    histView.Columns.Add("Date");
                    histView.Columns.Add("Changed from");
                    histView.Columns.Add("Changed to");
                    using (NorveTor.SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (FieldChange fieldChange in editsForField)
                        {
                            //
                            // Replicate legacy handling for drop down lookups, appending the description to a value if one has been obtained
                            // Meant to assist history users, not to be treated as a real data value that can be applied elswhere.
                            //
                            string beforeValue = string.Empty;
                            string afterValue = string.Empty;
                            string beforeDesc = string.Empty;
                            string afterDesc = string.Empty;
                            if (dataHasRelfile && fieldChange.BeforeValue.Length > 0)
                            {
                                beforeDesc = DBFunctions.Dbs_Red_Dsc(con, dataRelFile, fieldChange.BeforeValue).Trim();
                            }
                            if (dataHasRelfile && fieldChange.AfterValue.Length > 0)
                            {
                                afterDesc = DBFunctions.Dbs_Red_Dsc(con, dataRelFile, fieldChange.AfterValue).Trim();
                            }
                            // A description is added only when both the before and the after
                            // values resolved to one. Otherwise both are shown raw, so the two
                            // columns stay in the same form.
                            if (beforeDesc.Length > 0 && afterDesc.Length > 0)
                            {
                                beforeValue = fieldChange.BeforeValue + " - " + beforeDesc;
                                afterValue = fieldChange.AfterValue + " - " + afterDesc;
                            }
                            else
                            {
                                beforeValue = fieldChange.BeforeValue;
                                afterValue = fieldChange.AfterValue;
                            }
                            var changeLine = new ListViewItem(fieldChange.User);
                            changeLine.SubItems.Add(fieldChange.Modified.ToShortDateString());
                            changeLine.SubItems.Add(beforeValue);
                            changeLine.SubItems.Add(afterValue);
                            histView.Items.Add(changeLine);
                        }
                    }
                    //
                    // Size the list view columns to their content with minimum widths, plus margins. Widths are in pixels, and
                    // scale bigger or smaller using DPI scale factor.
                    //
                    int minColumn0Width = (int)(80 * GlobalConstants.dpiFactor);
                    int minColumn1Width = (int)(100 * GlobalConstants.dpiFactor);
                    int minColumn2Width = (int)(80 * GlobalConstants.dpiFactor);
                    int minColumn3Width = (int)(80 * GlobalConstants.dpiFactor);
                    // The date column is left at a fixed width, because ToShortDateString output
                    // is short. The other columns fit their content, with a minimum width plus a
                    // 40-pixel margin.
                    histView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
                    histView.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);
                    histView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.ColumnContent);
                    histView.Columns[0].Width = Math.Max(histView.Columns[0].Width, minColumn0Width) + (int)(40 * GlobalConstants.dpiFactor);
                    histView.Columns[1].Width = minColumn1Width;
                    histView.Columns[2].Width = Math.Max(histView.Columns[2].Width, minColumn2Width) + (int)(40 * GlobalConstants.dpiFactor);
                    histView.Columns[3].Width = Math.Max(histView.Columns[3].Width, minColumn3Width) + (int)(40 * GlobalConstants.dpiFactor);
                    int minFormHeight = (int)(240 * GlobalConstants.dpiFactor);
                    int viewerWidth = histView.Columns[0].Width + histView.Columns[1].Width + histView.Columns[2].Width + histView.Columns[3].Width + (int)(40 * GlobalConstants.dpiFactor);
                    // The height allows five rows beyond the item count at 20 pixels per row. For
                    // example, 10 items at a 1.0 scale give 300 pixels, above the 240 minimum.
                    int viewerHeight = Math.Max(minFormHeight, (histView.Items.Count + 5) * (int)(20 * GlobalConstants.dpiFactor));
                    viewer.Controls.Add(histView);
                    viewer.FormBorderStyle = FormBorderStyle.Sizable;
                    viewer.Icon = Resources.ProductIcon;
                    viewer.KeyDown += new KeyEventHandler(Viewer_KeyDown);
                    viewer.KeyPreview = true;
                    viewer.MinimizeBox = false;
                    viewer.MinimumSize = new Size(viewerWidth, minFormHeight);
                    viewer.MaximizeBox = false;
                    viewer.Size = new Size(viewerWidth, viewerHeight);
                    viewer.SizeGripStyle = SizeGripStyle.Hide;
                    viewer.Text = "History for " + capDataField + " on " + tableDescription + " " + recordNumber + additionalCriteria;
                    viewer.ShowDialog(owningForm);
                }
            }
        }

        /// <summary>
        /// Displays a form to hold and display the field level history changes for the specified field
        /// </summary>
        /// <param name="editsForRecord">A list of all changes to a database record, across all database fields</param>
        /// <param name="dataField">Database table/column pair identifying a specific field for which to view history</param>
        /// <param name="tableDescription">Provided description of the database table as the window title</param>
        /// <param name="recordNumber">Data access key of the current database record in use, presented as a formatted string</param>
        /// <param name="owningForm">The Form that called this method</param>
        public static void ShowFieldHistory(List<FieldChange> editsForRecord, string dataField, string tableDescription, string recordNumber, Form owningForm)
        {
            string additionalCriteria = string.Empty;
            ShowFieldHistory(editsForRecord, dataField, tableDescription, recordNumber, additionalCriteria, owningForm);
        }

        /// <summary>
        /// Returns the date and time on which the original database record was created using the specified criteria.
        /// </summary>
        /// <param name="tableName">Database table containing the record</param>
        /// <param name="criteria">Collection of column name/value pairs to use as filter criteria</param>
        /// <returns>The date and time on which the original database record was created</returns>
        public static DateTime GetRecordCreationDateTime(string tableName, Dictionary<string, string> criteria)
        {
            //
            // For lack of a better alternative, we will use the first insert audit record logged against the database row.  This is not perfect, but
            // should be sufficient for the most part under normal data entry operations.  Database imports and conversions will skew dates of course.
            //
            DateTime recordCreationTime = default(DateTime);
            List<AuditRecord> possibles = GetCompleteHistoryForRecord(tableName, criteria);
            foreach (AuditRecord history in possibles)
            {
                if (history.AfterAction.Count > 0 && history.BeforeAction.Count == 0)
                {
                    recordCreationTime = history.Modified;
                    break;
                }
            }
            return recordCreationTime;
        }

        #region Private Methods

        private static void Viewer_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                ((Form)sender).Close();
            }
        }

        /// <summary>
        /// Displays a form containing details of record history
        /// </summary>
        /// <param name="recordHistory">A list of AuditRecord objects to be displayed within a dialog form</param>
        /// <param name="windowTitle">A string containing an appropriate window title bar desription for this history</param>
        /// <param name="owningForm">The Form that called this method</param>
        internal static void DisplayRecordHistory(SortableBindingList<AuditRecord> recordHistory, string windowTitle, Form owningForm)
        {
            // Each filter list is distinct and sorted. The first entry in each combo is the "All"
            // item, which the filter handler treats as no filter.
            string[] tableList = (from x in recordHistory orderby x.TableDescription select x.TableDescription).Distinct().ToArray<string>();
            string[] userList = (from x in recordHistory orderby x.User select x.User).Distinct().ToArray<string>();
            string[] appList = (from x in recordHistory orderby x.Application select x.Application).Distinct().ToArray<string>();
            using (Form viewer = new Form())
            {
                var filterLabel = new Label();
                filterLabel.AutoSize = true;
                filterLabel.Text = "Filters:";
                filterLabel.Location = new Point((int)(4 * GlobalConstants.dpiFactor), (int)(10 * GlobalConstants.dpiFactor));
                var tableFilter = new ComboBox();
                tableFilter.DropDownStyle = ComboBoxStyle.DropDownList;
                tableFilter.Items.Add("All Tables");
                tableFilter.Items.AddRange(tableList);
                tableFilter.Location = new Point((int)(80 * GlobalConstants.dpiFactor), (int)(6 * GlobalConstants.dpiFactor));
                tableFilter.Name = "tableFilter";
                tableFilter.Size = new Size((int)(82 * GlobalConstants.dpiFactor), tableFilter.PreferredHeight);
                tableFilter.SelectedIndex = 0;
                tableFilter.SelectedIndexChanged += new System.EventHandler(Filter_SelectedIndexChanged);
                var userFilter = new ComboBox();
                userFilter.DropDownStyle = ComboBoxStyle.DropDownList;
                userFilter.Items.Add("All Users");
                userFilter.Items.AddRange(userList);
                userFilter.Location = new Point(tableFilter.Right + (int)(16 * GlobalConstants.dpiFactor), (int)(6 * GlobalConstants.dpiFactor));
                userFilter.Name = "userFilter";
                userFilter.Size = new Size((int)(180 * GlobalConstants.dpiFactor), userFilter.PreferredHeight);
                userFilter.SelectedIndex = 0;
                userFilter.SelectedIndexChanged += new System.EventHandler(Filter_SelectedIndexChanged);
                var appFilter = new ComboBox();
                appFilter.DropDownStyle = ComboBoxStyle.DropDownList;
                appFilter.Items.Add("All Applications");
                appFilter.Items.AddRange(appList);
                appFilter.Location = new Point(userFilter.Right + (int)(16 * GlobalConstants.dpiFactor), (int)(6 * GlobalConstants.dpiFactor));
                appFilter.Name = "appFilter";
                appFilter.Size = new Size((int)(400 * GlobalConstants.dpiFactor), appFilter.PreferredHeight);
                appFilter.SelectedIndex = 0;
                appFilter.SelectedIndexChanged += new System.EventHandler(Filter_SelectedIndexChanged);
                var filterPanel = new Panel();
                filterPanel.Controls.Add(filterLabel);
                filterPanel.Controls.Add(tableFilter);
                filterPanel.Controls.Add(userFilter);
                filterPanel.Controls.Add(appFilter);
                filterPanel.Dock = DockStyle.Top;
                filterPanel.Height = (int)(36 * GlobalConstants.dpiFactor);
                filterPanel.Name = "filtersPanel";
                var histView = new DataGridView();
                histView.AllowUserToAddRows = false;
                histView.AllowUserToDeleteRows = false;
                histView.AllowUserToResizeRows = false;
                histView.CellClick += new DataGridViewCellEventHandler(DisplayRecordHistory_CellClicked);
                histView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(DisplayRecordHistory_HeaderColumnClicked);
                histView.ColumnWidthChanged += new DataGridViewColumnEventHandler(DisplayRecordHistory_ColumnWidthChanged);
                histView.ColumnHeadersHeight = (int)(histView.ColumnHeadersHeight * 1.5);
                histView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                histView.DataSource = recordHistory;
                histView.Dock = DockStyle.Fill;
                histView.KeyDown += new KeyEventHandler(DisplayRecordHistory_Grid_KeyDown);
                histView.ReadOnly = true;
                histView.RowHeadersWidthChanged += new EventHandler(DisplayRecordHistory_RowHeaderWidthChanged);
                histView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                histView.ShowEditingIcon = false;
                // The tag "DATA" marks the history grid. The shared Load handler uses it to tell
                // this grid apart from the "DATA_DETAILS" grid.
                histView.Tag = "DATA";
                viewer.Controls.Add(histView);
                viewer.Controls.Add(filterPanel);
                viewer.Font = new Font(owningForm.Font.FontFamily, 9);
                viewer.Icon = owningForm.Icon;
                viewer.KeyDown += new KeyEventHandler(DisplayEdits_KeyDown);
                viewer.KeyPreview = true;
                viewer.MinimizeBox = false;
                // The minimum width keeps the whole filter row visible, with the form's border
                // width added so it covers the client area.
                viewer.MinimumSize = new Size(appFilter.Right + (int)(20 * GlobalConstants.dpiFactor) + (viewer.Width - viewer.ClientSize.Width), (int)(400 * GlobalConstants.dpiFactor));
                viewer.Load += new System.EventHandler(DisplayRecordHistory_FormLoad);
                viewer.Text = windowTitle;
                // The full list is kept on the form so filtering always starts from every record,
                // not from the list already filtered.
                viewer.Tag = recordHistory;
                viewer.ShowDialog(owningForm);
            }
        }

        private static void DisplayRecordHistory_FormLoad(Object sender, EventArgs e)
        {
            Form viewer = (Form)sender;
            viewer.Cursor = Cursors.WaitCursor;
            foreach (Control ctl in viewer.Controls)
            {
                if (ctl is DataGridView)
                {
                    DataGridView histView = (DataGridView)ctl;
                    // Only the history grid has these bound columns. The details grid has its own
                    // column names.
                    if (histView.Tag.ToString() != "DATA_DETAILS") // Set the headers of the history table only
                    {
                        histView.TopLeftHeaderCell.Value = "Row#";
                        string tzAbbreviation = MBString.GetLocalTimeZoneAbbreviation();
                        histView.Columns["Modified"].HeaderText = "Modified (" + tzAbbreviation + ")";
                        histView.Columns["TableDescription"].HeaderText = "Table";
                        histView.Columns["ClientMachine"].HeaderText = "Computer";
                    }
                    if (histView.Tag.ToString() == "DATA_DETAILS")
                    {
                        // Size the grid columns to fit the data in it with just a bit of room on the far right side
                        foreach (DataGridViewColumn column in histView.Columns)
                        {
                            histView.AutoResizeColumn(column.Index);
                            if (column.Index > 1)
                            {
                                // Value columns in the details grid are capped at 260 scaled
                                // pixels, so long values do not widen the dialog without limit.
                                column.Width = Math.Min(column.Width + (int)(20 * GlobalConstants.dpiFactor), (int)(260 * GlobalConstants.dpiFactor));
                            }
                        }
                    }
                    else
                    {
                        foreach (DataGridViewColumn column in histView.Columns)
                        {
                            histView.AutoResizeColumn(column.Index);
                            column.Width += (int)(20 * GlobalConstants.dpiFactor);
                        }
                        histView.Columns["Table"].Visible = false;
                        histView.Columns["AuditID"].Visible = false;
                        histView.Columns["RecordID"].Visible = false;
                        histView.Columns["BeforeAction"].Visible = false;
                        histView.Columns["AfterAction"].Visible = false;
                        // Sort the view by system date
                        histView.Sort(histView.Columns["Modified"], ListSortDirection.Ascending);
                        // Sequentially number the row headers
                        foreach (DataGridViewRow row in histView.Rows)
                        {
                            row.HeaderCell.Value = ((row.Index) + 1).ToString();
                        }
                        // Fit the row headers around the text 
                        histView.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
                    }
                    // With no current cell, pressing Enter before a row is chosen does not open
                    // details.
                    histView.CurrentCell = null; // Eliminate initial focus since there is no record to select (hitting enter crashed the app when focus was on grid)
                    // Increase the viewer width to the sum of the column widths, the row header width and the borders width, plus a little extra
                    int viewerFormWidth = viewer.Width - viewer.ClientRectangle.Width + (int)(32 * GlobalConstants.dpiFactor);
                    viewerFormWidth += histView.RowHeadersWidth;
                    for (int i = 0; i < histView.Columns.Count; i++)
                    {
                        if (histView.Columns[i].Visible)
                        {
                            viewerFormWidth += histView.Columns[i].Width;
                        }
                    }
                    viewer.Width = viewerFormWidth;
                    // The details dialog is made as tall as it is wide.
                    if (histView.Tag.ToString() == "DATA_DETAILS") // Make the details form square for aesthetic reasons.
                    {
                        viewer.Height = viewerFormWidth;
                    }
                    else // Increase the height of the form less but still a little to avoid truncation near bottom of the grid line items
                    {
                        viewer.Height = (int)(viewer.MinimumSize.Height * 1.5);
                    }
                }
            }
            AlignFilterControlsToGridColumns(viewer);
            viewer.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Displays a form containing details of all edits from auditing logs for a record, table and application
        /// </summary>
        /// <param name="beforeChange">Collection of database fields and backing values before record action</param>
        /// <param name="afterChange">Collection of database fields and backing values after record action</param>
        /// <param name="table">The database table the audited record belongs to</param>
        /// <param name="owningForm">The Form that called this method</param>
        internal static void DisplayEditDetails(Dictionary<string, string> beforeChange, Dictionary<string, string> afterChange, string table, Form owningForm)
        {
            using (Form viewer = new Form())
            {
                var fieldChanges = new DataGridView();
                fieldChanges.AllowUserToAddRows = false;
                fieldChanges.AllowUserToDeleteRows = false;
                fieldChanges.AllowUserToResizeRows = false;
                fieldChanges.ColumnHeadersHeight = (int)(fieldChanges.ColumnHeadersHeight * 1.5);
                fieldChanges.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                fieldChanges.Dock = DockStyle.Fill;
                fieldChanges.ReadOnly = true;
                fieldChanges.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                fieldChanges.ShowEditingIcon = false;
                fieldChanges.Tag = "DATA_DETAILS";
                fieldChanges.Columns.Add("FieldNumber", "Field#");
                fieldChanges.Columns.Add("DataField", "Field Description");
                int i = 0;
                DataGridViewCellStyle boldCellStyle = new DataGridViewCellStyle(fieldChanges.DefaultCellStyle);
                boldCellStyle.Font = new Font(fieldChanges.DefaultCellStyle.Font.FontFamily, fieldChanges.DefaultCellStyle.Font.Size, FontStyle.Bold);
                // Empty before values mean an insert and empty after values mean a delete.
                // Anything else, including both being empty, is shown as a modify.
                if (afterChange.Count > 0 && beforeChange.Count == 0)
                {
                    fieldChanges.Columns.Add("AfterInsert", "Value After Insert");
                    foreach (KeyValuePair<string, string> kvp in afterChange)
                    {
                        i++;
                        var fieldChange = new DataGridViewRow();
                        fieldChange.CreateCells(fieldChanges);
                        fieldChange.SetValues(i, MiddleMan.GetFieldDescription(table + "." + kvp.Key, GateKeeper.GetProductEdition() == ProductEdition.Enterprise), kvp.Value);
                        fieldChanges.Rows.Add(fieldChange);
                    }
                }
                else if (beforeChange.Count > 0 && afterChange.Count == 0)
                {
                    fieldChanges.Columns.Add("BeforeDelete", "Value Before Delete");
                    foreach (KeyValuePair<string, string> kvp in beforeChange)
                    {
                        i++;
                        var fieldChange = new DataGridViewRow();
                        fieldChange.CreateCells(fieldChanges);
                        fieldChange.SetValues(i, MiddleMan.GetFieldDescription(table + "." + kvp.Key, GateKeeper.GetProductEdition() == ProductEdition.Enterprise), kvp.Value);
                        fieldChanges.Rows.Add(fieldChange);
                    }
                }
                else
                {
                    fieldChanges.Columns.Add("BeforeMod", "Value Before Change");
                    fieldChanges.Columns.Add("AfterMod", "Value After Change");
                    foreach (KeyValuePair<string, string> kvp in beforeChange)
                    {
                        var fieldChange = new DataGridViewRow();
                        // Fields whose value changed are shown in bold. afterChange must hold
                        // every key of beforeChange.
                        if (kvp.Value != afterChange[kvp.Key])
                        {
                            fieldChange.DefaultCellStyle = new DataGridViewCellStyle(boldCellStyle);
                        }
                        else
                        {
                            fieldChange.DefaultCellStyle = new DataGridViewCellStyle(fieldChanges.DefaultCellStyle);
                        }
                        i++;
                        fieldChange.CreateCells(fieldChanges);
                        fieldChange.SetValues(i, MiddleMan.GetFieldDescription(table + "." + kvp.Key, GateKeeper.GetProductEdition() == ProductEdition.Enterprise), kvp.Value, afterChange[kvp.Key]);
                        fieldChanges.Rows.Add(fieldChange);
                    }
                }
                viewer.Text = "History Details";
                // The width allows 240 scaled pixels for each value column beyond the first two,
                // plus 228 for the number and description columns. For example, a modify at a 1.0
                // scale gives 2×240+228 = 708.
                int viewerFormWidth = ((fieldChanges.ColumnCount - 2) * (int)(240f * GlobalConstants.dpiFactor)) + (int)(228 * GlobalConstants.dpiFactor);
                viewer.Controls.Add(fieldChanges);
                viewer.Font = new Font(owningForm.Font.FontFamily, 9);
                viewer.KeyDown += new KeyEventHandler(DisplayEdits_KeyDown);
                viewer.KeyPreview = true;
                viewer.Icon = owningForm.Icon;
                viewer.MinimizeBox = false;
                viewer.MinimumSize = new Size(viewerFormWidth, (int)(400 * GlobalConstants.dpiFactor));
                viewer.Owner = owningForm;
                viewer.Load += new System.EventHandler(DisplayRecordHistory_FormLoad);
                viewer.Size = new Size(viewerFormWidth, owningForm.Height);
                viewer.StartPosition = FormStartPosition.CenterParent;
                viewer.ShowDialog(owningForm);
            }
        }

        /// <summary>
        /// Row numbers are rewritten after a header click so they show the new sort order.
        /// </summary>
        private static void DisplayRecordHistory_HeaderColumnClicked(object sender, DataGridViewCellMouseEventArgs e)
        {
            // If user clicks a grid column header, resequence the row header numbering to match, so row #'s indicate sort order.
            foreach (DataGridViewRow row in ((DataGridView)sender).Rows)
            {
                row.HeaderCell.Value = ((row.Index) + 1).ToString();
            }
        }

        private static void DisplayRecordHistory_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            AlignFilterControlsToGridColumns(((Control)sender).FindForm());
        }

        private static void DisplayRecordHistory_RowHeaderWidthChanged(Object sender, EventArgs e)
        {
            AlignFilterControlsToGridColumns(((Control)sender).FindForm());
        }

        private static void AlignFilterControlsToGridColumns(Form form)
        {
            // Remeber these values to avoid multiple control find loops
            var tableFilter = new ComboBox();
            var userFilter = new ComboBox();
            var appFilter = new ComboBox();
            var histView = new DataGridView();
            foreach (Control ctl in form.Controls)
            {
                if (ctl is DataGridView)
                {
                    histView = (DataGridView)ctl;
                }
                else if (ctl is Panel && ctl.Name == "filtersPanel")
                {
                    foreach (Control panelCtl in ctl.Controls)
                    {
                        if (panelCtl is ComboBox)
                        {
                            if (panelCtl.Name == "tableFilter")
                            {
                                tableFilter = (ComboBox)panelCtl;
                            }
                            else if (panelCtl.Name == "userFilter")
                            {
                                userFilter = (ComboBox)panelCtl;
                            }
                            else if (panelCtl.Name == "appFilter")
                            {
                                appFilter = (ComboBox)panelCtl;
                            }
                        }
                    }
                }
            }
            // The placeholder combos have empty names, so alignment happens only when all three
            // real filters were found. The details form has no filter panel and is skipped.
            if (tableFilter.Name.Length > 0 && userFilter.Name.Length > 0 && appFilter.Name.Length > 0)  // Only align when the filter controls were found
            {
                int tableColLeft = histView.RowHeadersWidth;
                int userColLeft = histView.RowHeadersWidth;
                // Only visible columns before the target column are added up, since hidden columns
                // take no space.
                for (int i = 0; i < histView.Columns["User"].Index; i++)
                {
                    if (histView.Columns[i].Visible)
                    {
                        userColLeft += histView.Columns[i].Width;
                    }
                }
                int appColLeft = histView.RowHeadersWidth;
                for (int i = 0; i < histView.Columns["Application"].Index; i++)
                {
                    if (histView.Columns[i].Visible)
                    {
                        appColLeft += histView.Columns[i].Width;
                    }
                }
                // The grid and the panel both start at the form's left edge, so the combo's left
                // position can be taken from the grid's column offsets. The table filter sits just
                // after the row headers.
                tableFilter.Left = tableColLeft;  // Grid and comboboxes are coordinate aligned, so set the adjacency edge
                tableFilter.Width = histView.Columns["TableDescription"].Width + 2;  // Set the right edge to match the grid column right edge
                userFilter.Left = userColLeft;
                userFilter.Width = histView.Columns["User"].Width + 2;
                appFilter.Left = appColLeft;
                appFilter.Width = histView.Columns["Application"].Width + 2;
            }
        }

        /// <summary>
        /// Handles the display of edit details showing the changes for either a record with inserts, edits and/or deletes
        /// </summary>
        private static void DisplayRecordHistory_CellClicked(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have a row index of -1 and do not open details.
            if (e.RowIndex >= 0)
            {
                DataGridView gridView = (DataGridView)sender;
                AuditRecord historyRecord = (AuditRecord)gridView.Rows[e.RowIndex].DataBoundItem;
                DisplayEditDetails(historyRecord.BeforeAction, historyRecord.AfterAction, historyRecord.Table, gridView.FindForm());
            }
        }

        private static void Filter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Find the grid and the filter panel on the form and iterate them
            DataGridView dataGridToFilter = null;
            bool filterTable = false;
            bool filterUser = false;
            bool filterApp = false;
            string tableFilter = string.Empty;
            string userFilter = string.Empty;
            string appFilter = string.Empty;
            Form viewerForm = ((Control)sender).FindForm();
            foreach (Control ctl in viewerForm.Controls)
            {
                if (ctl is DataGridView)
                {
                    dataGridToFilter = (DataGridView)ctl;
                }
                else if (ctl is Panel)
                {
                    foreach (Control panelCtl in ctl.Controls)
                    {
                        // Each combo's displayed text is compared with its "All" item, and the
                        // text itself becomes the value to filter on.
                        if (panelCtl.Name == "tableFilter" && panelCtl.Text != "All Tables")
                        {
                            filterTable = true;
                            tableFilter = panelCtl.Text;
                        }
                        else if (panelCtl.Name == "userFilter" && panelCtl.Text != "All Users")
                        {
                            filterUser = true;
                            userFilter = panelCtl.Text;
                        }
                        else if (panelCtl.Name == "appFilter" && panelCtl.Text != "All Applications")
                        {
                            filterApp = true;
                            appFilter = panelCtl.Text;
                        }
                    }
                }
            }
            if (dataGridToFilter != null)
            {
                viewerForm.Cursor = Cursors.WaitCursor;
                // Filtering always starts from the full list stored on the form's Tag.
                SortableBindingList<AuditRecord> allRecords = (SortableBindingList<AuditRecord>)dataGridToFilter.FindForm().Tag;
                if (filterTable == false && filterUser == false && filterApp == false)
                {
                    dataGridToFilter.DataSource = allRecords;
                }
                else if (filterTable == true && filterUser == false && filterApp == false)
                {
                    dataGridToFilter.DataSource = new SortableBindingList<AuditRecord>(allRecords.Where(x => x.TableDescription == tableFilter).ToList());
                }
                else if (filterTable == false && filterUser == true && filterApp == false)
                {
                    dataGridToFilter.DataSource = new SortableBindingList<AuditRecord>(allRecords.Where(x => x.User == userFilter).ToList());
                }
                else if (filterTable == false && filterUser == false && filterApp == true)
                {
                    dataGridToFilter.DataSource = new SortableBindingList<AuditRecord>(allRecords.Where(x => x.Application == appFilter).ToList());
                }
                else if (filterTable == true && filterUser == true && filterApp == false)
                {
                    dataGridToFilter.DataSource = new SortableBindingList<AuditRecord>(allRecords.Where(x => x.TableDescription == tableFilter && x.User == userFilter).ToList());
                }
                else if (filterTable == true && filterUser == false && filterApp == true)
                {
                    dataGridToFilter.DataSource = new SortableBindingList<AuditRecord>(allRecords.Where(x => x.TableDescription == tableFilter && x.Application == appFilter).ToList());
                }
                else if (filterTable == false && filterUser == true && filterApp == true)
                {
                    dataGridToFilter.DataSource = new SortableBindingList<AuditRecord>(allRecords.Where(x => x.User == userFilter && x.Application == appFilter).ToList());
                }
                else if (filterTable == true && filterUser == true && filterApp == true)
                {
                    dataGridToFilter.DataSource = new SortableBindingList<AuditRecord>(allRecords.Where(x => x.TableDescription == tableFilter && x.User == userFilter && x.Application == appFilter).ToList());
                }
                viewerForm.Cursor = Cursors.Default;
            }
        }

        private static void DisplayEdits_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                ((Form)sender).Close();
            }
        }

        private static void DisplayRecordHistory_Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Provide keyboard users the same functionality as the mouse click yields
            if (e.KeyCode == Keys.Enter)
            {
                DataGridView dataGrid = ((DataGridView)sender);
                if (dataGrid.SelectedRows.Count == 1)
                {
                    int row = dataGrid.SelectedRows[0].Index;
                    // A column index of -1 is passed. The click handler checks only the row index,
                    // so Enter opens the same details as a click.
                    DisplayRecordHistory_CellClicked(dataGrid, new DataGridViewCellEventArgs(-1, row));
                }
            }
        }

        /// <summary>
        /// Returns true if the database column requested is NOT one of the audit bookkeeping columns, but instead is an actual data field
        /// </summary>
        /// <param name="tableName">Database table containing the column of interest</param>
        /// <param name="columnName">Database column containing the value of interest</param>
        private static bool IsDataColumn(string tableName, string columnName)
        {
            // Convert to lower case for case-insensitive matching
            string tachyonTable = tableName.ToLower();
            string tachyonColumn = columnName.ToLower();
            // Audit bookkeeping columns and the row-link columns are left out of field
            // comparisons, as is chkbox in schedl. The comparison ignores case.
            return tachyonColumn != "_idnum" && tachyonColumn != "_idref" && tachyonColumn != "_id" && tachyonColumn != "_action" &&
                   tachyonColumn != "_user" && tachyonColumn != "_date" && tachyonColumn != "_app" && tachyonColumn != "_host" &&
                   !(tachyonTable == "schedl" && tachyonColumn == "chkbox");
        }

        #endregion Private Methods
    }
}
