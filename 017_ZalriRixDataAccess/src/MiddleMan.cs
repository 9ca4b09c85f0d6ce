/*
 * The MiddleMan partial class turns field and value lists plus search criteria into parameterized
 * SQL run inside a Transaction: inserts, updates, an update-or-insert batch, single-field reads,
 * existence checks, and proposing the next number for a field. Connection overloads open a
 * transaction, delegate to the Transaction overload and commit. String overloads fold one search
 * field and value into a criteria dictionary keyed by the lowercased field name. Every write first
 * goes through PopulateColumns, which checks incoming fields against the table's column metadata,
 * encrypts values for encrypted columns and returns the changed columns; the Build*Command helpers
 * then turn those columns into SQL text and bind parameters on the same Command. Snapshot variants
 * work the same way against the [dbo_SnapShot] schema, filtered or tagged by payrollyear, and the
 * bulk updaters read the _idnum of matching rows before updating each row on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel.Design;

using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using NorveTor.Foundation;

namespace ZalriRix.DataAccess
{
    public partial class MiddleMan
    {
        public const string CopyInProgress = "InProgress";

        /// <summary>
        /// Convenience overload for callers that do not care whether the table has an identity
        /// field; it returns exactly what the five-parameter overload returns.
        /// </summary>
        public static decimal AddNewParentRecord(Transaction transaction,
                                                 string tableName,
                                                 List<RecordDataInfo> recData,
                                                 out string parentGuid)
        {
            // Receives the out flag only so the call compiles; the value is dropped.
            bool isIdNum;
            return AddNewParentRecord(transaction, tableName, recData, out parentGuid, out isIdNum);
        }

        /// <summary>
        /// Gives the new row a sequential GUID, collects the columns to write, and runs a
        /// parameterized INSERT in the caller's transaction. The return value is whatever
        /// Core.Insert reports for the given identity settings; IsUpdatedRecord casts it to int and
        /// treats a value above zero as success.
        /// </summary>
        public static decimal AddNewParentRecord(Transaction transaction,
                                                 string tableName,
                                                 List<RecordDataInfo> recData,
                                                 out string parentGuid,
                                                 out bool hasIdField)
        {

            // The GUID is made before PopulateColumns so it can be placed in the _idnum column. It
            // is returned to the caller even when the table has no _idnum column, in which case
            // PopulateColumns does not store it.
            parentGuid = Server.NewSequentialGuid().ToString();
            string idField = string.Empty;
            // PopulateColumns throws when any field in recData is not a column of the table, so in
            // that case nothing is inserted.
            List<ColumnInfo> columns = PopulateColumns(transaction, tableName, recData, parentGuid, out hasIdField, out idField);
            using (Command command = transaction.CreateCommand())
            {
                // BuildInsertCommand binds its parameters on this command, so the query has to be
                // executed on this same command object.
                string query = BuildInsertCommand(command, tableName, columns);
                // hasIdField and idField tell Core.Insert whether the table has a
                // database-generated identity column and what it is called.
                return Core.Insert(command, query, hasIdField, tableName, idField);
            }
        }

        /// <summary>
        /// Opens a transaction of its own and commits it after the lookup. Callers that are already
        /// inside a transaction should use the Transaction overload so the lookup runs inside their
        /// work.
        /// </summary>
        public static string GetNextField(NorveTor.SQL.Connection connection, string tableDotField)
        {
            string ret = string.Empty;
            using (Transaction transaction = connection.BeginTransaction())
            {
                ret = GetNextField(transaction, tableDotField);
                transaction.Commit();
            }
            return ret;
        }

        public static string GetNextField(Transaction transaction, string tableDotField)
        {
            // Splits "table.field" by fixed positions: the first six characters are the table,
            // index 6 (the dot) is skipped, and the rest is the field. For example,
            // "acrinv.invnum" gives "acrinv" and "invnum". The input therefore has to use a
            // six-character table name. Math.Min keeps both Substring calls in range, so an input
            // shorter than seven characters gives an empty field name.
            string tableName = tableDotField.Substring(0, Math.Min(tableDotField.Length, 6));
            string fieldName = tableDotField.Substring(Math.Min(tableDotField.Length, 7));
            return GetNextField(transaction, tableName, fieldName);
        }

        public static string GetNextField(NorveTor.SQL.Connection connection, string table, string field)
        {
            string ret = string.Empty;
            using (Transaction transaction = connection.BeginTransaction())
            {
                ret = GetNextField(transaction, table, field);
                transaction.Commit();
            }
            return ret;
        }

        /// <summary>
        /// Proposes the next value for a field. It returns "" for the table's identity field and
        /// for mscfld. Otherwise it reads the field's values in ascending order, walks back from
        /// the end to the last value whose numeric value is positive, and proposes that value plus
        /// one, or "1" when nValue ends at zero. A proposal other than "1" is then checked against
        /// existing values and reservations before it is returned.
        /// </summary>
        public static string GetNextField(Transaction transaction, string table, string field)
        {
            // The database fills identity columns itself, so no value is proposed for them.
            if (DataDefs.GetIdentityFieldName(table) == field)
            {
                return string.Empty;
            }
            string nextValue = string.Empty;
            decimal nValue = 0;
            //Check file properties: client pgms manipulate  "mscfld" hence, getting next field break
            if (table == "mscfld")
            {
                return nextValue;
            }
            FldPrp fldPrp = new FldPrp();
            // Dbs_Get_Prp fills fldPrp for "table.field"; its FldTyp decides which of the three
            // queries below is used.
            Dbs_Get_Prp(table + "." + field, ref fldPrp);
            string query = string.Empty;
            RowData rowData = null;
            if (fldPrp.FldTyp == "N" )
            {
                // Numeric fields are ordered by value, so the last row holds the largest number.
                query = string.Format("select {0} from {1} order by {0}", field, table);
            }
            else if (fldPrp.FldTyp == "C" && !File.Exists(Path.Combine(PathHelper.ProductShareName, "Customization", "UseOldMethodForNEXTDefault-ON")))
            {
                // Character fields use this path unless the marker file
                // UseOldMethodForNEXTDefault-ON exists in the Customization folder of the product
                // share.
                using (Command command = transaction.CreateCommand())
                {
                    // The pattern '%[^0-9]%' matches any value containing a non-digit, so only
                    // all-digit values are kept, and the CAST orders them numerically. With the
                    // values "9" and "10", a text sort would put "9" last and propose "10" again,
                    // while the numeric sort puts "10" last and proposes "11".
                    query = string.Format("SELECT {0} FROM {1} WHERE {0} NOT LIKE '%[^0-9]%' ORDER BY CAST({0} AS FLOAT)", field, table);
                    // Setting rowData here means the generic ReadData call below is skipped for
                    // this path.
                    rowData = Core.Read(command, query, table + "." + field);
                }
            }
            else
            {
                // Any other field type, or a character field when the marker file exists, takes
                // its ordering from EnhanceOrderByClause with an empty base clause for this one
                // table.
                List<string> tables = new List<string>();
                tables.Add(table);
                string orderBy = EnhanceOrderByClause(string.Empty, tables, false);
                query = string.Format("select {0} from {1} {2}", field, table, orderBy);
            }
            if (rowData == null)
            {
                string preparedQuery;
                // The prepared query text that ReadData hands back is not used here.
                rowData = ReadData(transaction, query, true, out preparedQuery, "", true, true);
            }
            List<string> data = null;
            // data stays null when there are no rows. In that case nValue stays 0 and the later
            // branch that adds to data is not reached.
            if (rowData.Count() > 0)
            {
                data = rowData.GetFieldData();
                // Scans from the highest-sorted row downward, so the first positive value found is
                // the largest one. For example, with the rows 0, 4 and 12, the loop stops at 12
                // and proposes "13".
                for (int i = data.Count - 1; i >= 0; i--)
                {
                    // Each row entry is converted to an array, and element 1 is taken as the value
                    // of the selected field.
                    string[] fieldInfo = MBString.ConvertToStringArray(data[i]);
                    nValue = MBString.Str_Num_Val(fieldInfo[1]);
                    if (nValue > 0)
                    {
                        nextValue = (nValue + 1).ToString();
                        break;
                    }
                }
            }
            //Set Value
            if (nValue == 0)
            {
                nextValue = "1";
            }
            else
            {
                // This list stays empty unless the table is acrinv.
                List<string> invoiceRefData =  new List<string>();
                //XPress does not allow reuse of invoice no. for timmat and acrinv tables.
                if (table == "acrinv")
                {
                    // For acrinv, both the reservation key and an extra list of numbers already
                    // taken come from timmat.invnum, so a number used in either table is not
                    // proposed again. The variable data still holds the acrinv values.
                    table = "timmat";
                    field = "invnum";
                    string invoiceRefquery = "select invnum from timmat order by invnum";
                    RowData invoiceRefRowData = ReadData(transaction, invoiceRefquery, true);
                    invoiceRefData = invoiceRefRowData.GetFieldData();
                }
                // The reservation key is the lowercased "table.field", for example "timmat.invnum"
                // when the request came in for acrinv.
                string Reservation_ReferenceValue = table.ToLower() + "." + field.ToLower();
                // A proposal that is already reserved is added to data, so that
                // ValidateOrCreateUniqueFieldValue treats it as a value already in use.
                if (NorveTor.Database.ReservationHost<string>.ReservationExists(transaction, nextValue, Reservation_ReferenceValue))
                {
                    data.Add(nextValue);
                }
                // The value returned is the one ValidateOrCreateUniqueFieldValue settles on, given
                // the candidate, the existing values, the timmat numbers and the reservation key.
                nextValue = ValidateOrCreateUniqueFieldValue(transaction, nextValue, data, invoiceRefData, Reservation_ReferenceValue);
                
            }
            return nextValue;
        }

        /// <summary>
        /// Updates the record if it exists, otherwise inserts it. When a record matches the
        /// criteria, the protected fields are removed from recData and the remaining columns are
        /// updated. When no record matches, each criterion not already in recData is added as a
        /// field and a new record is inserted. The existence check and the write are two separate
        /// statements; IsUpdatedRecord_NoRace does both in one batch.
        /// </summary>
        public static bool IsUpdatedRecord(Transaction transaction, string table, List<RecordDataInfo> recData,
            Dictionary<string, string> searchCriteria, List<string> protectedFields)
        {
            int rowCount = 0;
            // RecordExists returns false when the criteria are empty and the table is not limited
            // to one record, so empty criteria always lead to an insert for such tables.
            if (RecordExists(transaction, table, searchCriteria))
            {
                //Update an existing record
                if (protectedFields.Count() > 0)
                {
                    // Protected fields are matched without regard to case and removed from the
                    // caller's own recData list. Only the first match for each protected field is
                    // removed. The matches are collected first because removing items from recData
                    // while looping over it with foreach would throw.
                    List<RecordDataInfo> removeRecords = new List<RecordDataInfo>();
                    foreach (string protectedField in protectedFields)
                    {
                        foreach (RecordDataInfo dataField in recData)
                        {
                            if (dataField.FieldName.ToLower() == protectedField.ToLower())
                            {
                                removeRecords.Add(dataField);
                                break;
                            }
                        }
                    }
                    foreach (RecordDataInfo dataField in removeRecords)
                    {
                        recData.Remove(dataField);
                    }
                }
                bool hasIdField;
                string idField = string.Empty;
                // recordGuid is passed as empty so that _idnum is not overwritten on an update.
                List<ColumnInfo> columns = PopulateColumns(transaction, table, recData, string.Empty, out hasIdField, out idField);
                // When every supplied field was protected or was the identity column, no UPDATE
                // runs and the method returns false.
                if (columns.Count > 0)
                {
                    using (Command command = transaction.CreateCommand())
                    {
                        string query = BuildUpdateCommand(command, table, columns);
                        // The WHERE clause binds its parameters on the same command that holds the
                        // SET parameters, so both share one parameter set.
                        query += BuildWhereClauseForUpdate(command, table, searchCriteria);
                        rowCount = Core.Update(command, query);
                    }
                }
            }
            else
            {
                //Insert a new record
                string newGUID = string.Empty;
                // On an insert, the criteria become fields of the new row, so a later search with
                // the same criteria finds it. This field-name comparison is case-sensitive, unlike
                // the protected-field matching; the string overloads lowercase their keys before
                // calling. Protected fields are not removed on this path.
                foreach (KeyValuePair<string, string> criteria in searchCriteria)
                {
                    bool found = false;
                    foreach (RecordDataInfo data in recData)
                    {
                        if (data.FieldName == criteria.Key)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        recData.Add(new RecordDataInfo(criteria.Key, criteria.Value));
                    }
                }
                // The decimal that AddNewParentRecord returns is cast to int and then tested for
                // being above zero.
                rowCount = (int)AddNewParentRecord(transaction, table, recData, out newGUID);
            }
            return rowCount > 0;
        }

        /// <summary>
        /// Removes the protected fields and then sends one batch: an UPDATE limited by the
        /// criteria, followed by an INSERT that runs only when the update touched no rows. Unlike
        /// IsUpdatedRecord, it neither adds the criteria to the inserted columns nor gives _idnum a
        /// new GUID, because recordGuid is passed as empty.
        /// </summary>
        public static bool IsUpdatedRecord_NoRace(Transaction transaction, string table, List<RecordDataInfo> recData, Dictionary<string, string> searchCriteria, List<string> protectedFields)
        {
            int rowCount = 0;
            if (protectedFields.Count() > 0)
            {
                List<RecordDataInfo> removeRecords = new List<RecordDataInfo>();
                foreach (string protectedField in protectedFields)
                {
                    foreach (RecordDataInfo dataField in recData)
                    {
                        if (dataField.FieldName.ToLower() == protectedField.ToLower())
                        {
                            removeRecords.Add(dataField);
                            break;
                        }
                    }
                }
                foreach (RecordDataInfo dataField in removeRecords)
                {
                    recData.Remove(dataField);
                }
            }
            bool hasIdField;
            string idField = string.Empty;
            List<ColumnInfo> columns = PopulateColumns(transaction, table, recData, string.Empty, out hasIdField, out idField);
            // With no columns left to write, nothing runs and the result is false. This guard also
            // keeps BuildUpsertCommand from trimming an empty SET list.
            if (columns.Count > 0)
            {
                using (Command command = transaction.CreateCommand())
                {
                    string query = BuildUpsertCommand(command, table, columns, searchCriteria);
                    rowCount = Core.Update(command, query);
                }
            }
            return rowCount > 0;
        }

        public static bool IsUpdatedRecord(Transaction transaction, string table, List<RecordDataInfo> recData,
            Dictionary<string, string> searchCriteria)
        {
            //Call the original with no protected fields
            return IsUpdatedRecord(transaction, table, recData, searchCriteria, new List<string>());
        }

        public static bool IsUpdatedRecord(Transaction transaction, string table, List<RecordDataInfo> recData,
            string searchValue, string searchField)
        {
            // Only the table name is lowercased here; the next overload lowercases the search
            // field.
            return IsUpdatedRecord(transaction, table.ToLower(), recData, searchValue, searchField, new List<string>());
        }

        public static bool IsUpdatedRecord(Transaction transaction, string table, List<RecordDataInfo> recData,
            string searchValue, string searchField, List<string> protectedFields)
        {
            // An empty search field or value leaves the criteria empty, which for most tables
            // means the record is treated as absent and is inserted.
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return IsUpdatedRecord(transaction, table.ToLower(), recData, searchCriteria, protectedFields);
        }

        public static bool IsUpdatedRecord(Transaction transaction, string table, string fields, string values,
                                    string searchValue, string searchField)
        {
            return IsUpdatedRecord(transaction, table, fields, values, searchValue, searchField, new List<string>());
        }

        public static bool IsUpdatedRecord(Transaction transaction, string table, string fields, string values,
            string searchValue, string searchField, List<string> protectedFields)
        {
            // fields and values are parallel tab-separated lists. Str_Nxt_Stx takes the next piece
            // off the front of each ref string, so fields "f1\tf2" with values "x\ty" give the
            // pairs f1=x and f2=y. The loop ends when fields is used up.
            List<RecordDataInfo> recData = new List<RecordDataInfo>();
            while (fields.Length > 0)
            {
                string field = MBString.Str_Nxt_Stx(ref fields, "\t");
                string value = MBString.Str_Nxt_Stx(ref values, "\t");
                recData.Add(new RecordDataInfo(field, value));
            }
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return IsUpdatedRecord(transaction, table.ToLower(), recData, searchCriteria, protectedFields);
        }

        public static bool IsUpdatedRecord(Transaction transaction, string table, string fields, string values,
            Dictionary<string, string> searchCriteria)
        {
            // Same parsing as above. The criteria dictionary is passed through unchanged, so its
            // keys must already match the column names exactly.
            List<RecordDataInfo> recData = new List<RecordDataInfo>();
            while (fields.Length > 0)
            {
                string field = MBString.Str_Nxt_Stx(ref fields, "\t");
                string value = MBString.Str_Nxt_Stx(ref values, "\t");
                recData.Add(new RecordDataInfo(field, value));
            }
            return IsUpdatedRecord(transaction, table.ToLower(), recData, searchCriteria);
        }

        public static string GetField(Transaction transaction, string table, string fields, string searchValue, string searchField)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            // An empty field or value gives empty criteria, and the read below then returns ""
            // unless the table is limited to one record.
            return GetField(transaction, table.ToLower(), fields, searchCriteria);
        }
         
        public static string GetField(NorveTor.SQL.Connection connection, string table, string fields, string searchValue, string searchField)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return GetField(connection, table.ToLower(), fields, searchCriteria);
        }

        /// <summary>
        /// Reads the record whose recnum is searchValue; an empty searchValue reads a one-record table.
        /// </summary>
        public static string GetField(NorveTor.SQL.Connection connection, string table, string fields, string searchValue)
        {
            return GetField(connection, table, fields, searchValue, "recnum");
        }

        /// <summary>
        /// Reads a one-record table (lgrset, cmpany ...).
        /// </summary>
        public static string GetField(NorveTor.SQL.Connection connection, string table, string fields)
        {
            return GetField(connection, table, fields, "", "");
        }

        /// <summary>
        /// Reads the first matching row. Nothing runs, and "" is returned, unless there are
        /// criteria or the table is limited to one record, and unless fields is non-empty. On
        /// success, the first entry of GetFieldData is returned as it is.
        /// </summary>
        public static string GetField(Transaction transaction, string table, string fields, Dictionary<string, string> searchCriteria)
        {
            //For file wide fields, execute regardless of search criteria
            if ((searchCriteria.Count > 0) || TableIsLimitedToOneRecord(table))
            {
                if (fields.Length > 0)
                {
                    using (Command command = transaction.CreateCommand())
                    {
                        // The field list is placed into the SELECT text exactly as given.
                        string query = "Select " + fields + " From " + table;
                        query += BuildWhereClauseForSelect(command, table, searchCriteria);
                        string comaSeriesfields = string.Empty; 
                        // Core.Read receives its field list in table-qualified form. When fields
                        // contains no dot, each comma-separated name is prefixed, so "inactv,name"
                        // on table cmpany becomes "cmpany.inactv,cmpany.name". Any dot at all
                        // means the string is passed unchanged.
                        if(!fields.Contains('.'))
                        {
                            //for the complex queris the table filed name is already added. No need to add.
                            StringBuilder tableFieldNames = new StringBuilder();
                            while (fields.Length > 0)
                            {
                                // This loop empties fields through the ref call; the SELECT text
                                // above was built before that.
                                string fieldName = MBString.Str_Nxt_Stx(ref fields, ",");
                                tableFieldNames.Append(table + "." + fieldName);
                                if (fields.Length > 0)
                                {
                                    tableFieldNames.Append(",");
                                }
                            }
                            comaSeriesfields = tableFieldNames.ToString();
                        }
                        else
                        {
                            comaSeriesfields = fields;
                        }
                        RowData rowData = Core.Read(command, query, comaSeriesfields);
                        List<string> data = rowData.GetFieldData();
                        if (data.Count > 0)
                        {
                            return data[0];
                        }
                    }
                }
            }
            return string.Empty;
        }

        public static string GetField(NorveTor.SQL.Connection connection, string table, string fields, Dictionary<string, string> searchCriteria)
        {
            string ret = string.Empty;
            // Uses BeginNoopTransaction, not the BeginTransaction that RecordExists and
            // GetNextField use for their connection overloads.
            using (Transaction transaction = connection.BeginNoopTransaction(string.Empty, false))
            {
                ret = GetField(transaction, table, fields, searchCriteria);
                transaction.Commit();
            }
            return ret;
        }

        public static string GetField_FromSnapShot(NorveTor.SQL.Connection connection, string table, string fields, string searchValue, string searchField, int year)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return GetField_FromSnapShot(connection, table.ToLower(), fields, searchCriteria, year);
        }

        public static string GetField_FromSnapShot(Transaction transaction, string table, string fields, string searchValue, string searchField, int year)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return GetField_FromSnapShot(transaction, table.ToLower(), fields, searchCriteria, year);
        }

        public static string GetField_FromSnapShot(NorveTor.SQL.Connection connection, string table, string fields, Dictionary<string, string> searchCriteria, int year)
        {
            string ret = string.Empty;
            using (Transaction transaction = connection.BeginNoopTransaction(string.Empty, false))
            {
                ret = GetField_FromSnapShot(transaction, table, fields, searchCriteria, year);
                transaction.Commit();
            }
            return ret;
        }

        /// <summary>
        /// Works like GetField, but reads from the [dbo_SnapShot] schema and always adds
        /// payrollyear = year. A year of 0 therefore matches only rows whose payrollyear is 0,
        /// unlike RecordExists_InSnapShot, which leaves out the year filter when year is 0.
        /// </summary>
        public static string GetField_FromSnapShot(Transaction transaction, string table, string fields, Dictionary<string, string> searchCriteria, int year)
        {
            //For file wide fields, execute regardless of search criteria
            if ((searchCriteria.Count > 0) || TableIsLimitedToOneRecord(table))
            {
                if (fields.Length > 0)
                {
                    using (Command command = transaction.CreateCommand())
                    {
                        // The schema-qualified name is used only in the FROM clause;
                        // BuildWhereClauseForSelect still receives the plain table name.
                        string query = "Select " + fields + " From [dbo_SnapShot].[" + table + "]";
                        query += BuildWhereClauseForSelect(command, table, searchCriteria);
                        // BuildWhereClauseForSelect produces a WHERE clause only when searchCriteria
                        // is non-empty, so the year filter starts one otherwise.
                        query = query + (searchCriteria.Count > 0 ? " AND" : " WHERE") + " [payrollyear] = " + year.ToString();
                        string comaSeriesfields = string.Empty;
                        if (!fields.Contains('.'))
                        {
                            //for the complex queris the table filed name is already added. No need to add.
                            StringBuilder tableFieldNames = new StringBuilder();
                            while (fields.Length > 0)
                            {
                                string fieldName = MBString.Str_Nxt_Stx(ref fields, ",");
                                tableFieldNames.Append(table + "." + fieldName);
                                if (fields.Length > 0)
                                {
                                    tableFieldNames.Append(",");
                                }
                            }
                            comaSeriesfields = tableFieldNames.ToString();
                        }
                        else
                        {
                            comaSeriesfields = fields;
                        }
                        RowData rowData = Core.Read(command, query, comaSeriesfields);
                        List<string> data = rowData.GetFieldData();
                        if (data.Count > 0)
                        {
                            return data[0];
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// For a non-date field, "%" is appended to the value, so "AB" becomes "AB%". Whether that
        /// value is compared with LIKE is decided by BuildWhereClauseForSelect. A date field's
        /// value is passed unchanged.
        /// </summary>
        public static string GetFieldStartsWith(NorveTor.SQL.Connection connection, string table, string fields, string startsWithValue,
                                        string searchField, bool isDateField)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && startsWithValue.Length > 0)
            {
                if (isDateField)
                {
                    searchCriteria.Add(searchField.ToLower(), startsWithValue);
                }
                else
                {
                    searchCriteria.Add(searchField.ToLower(), startsWithValue + "%");
                }
            }
            return GetField(connection, table.ToLower(), fields, searchCriteria);
        }

        public static string[] GetFieldDistinct(string table, string field)
        {
            // Rows with an empty value are left out, and NULLs fail the <> comparison too, so
            // neither appears in the result.
            string query = "SELECT DISTINCT " + field + " FROM " + table + " WHERE " + field + " <> '' ORDER BY " + field;
            // Uses the shared singleton database and a connection of its own, with no transaction,
            // so this read is independent of any caller's transaction.
            NorveTor.SQL.Database database = DatabaseConnection.singleton.Database;
            using (NorveTor.SQL.Connection connection = database.CreateConnection())
            {
                using (NorveTor.SQL.Command command = connection.CreateCommand())
                {
                    RowData rowData = Core.Read(command, query, table + "." + field);
                    return rowData.GetFieldData().ToArray();
                }
            }
        }

        public static int Dbs_Upd_Qry(Transaction transaction, string sqlQuery, string fldStr, string newVal)
        {
            int records = 0;
            // Commas become tabs so that the lists match the tab-separated form IsUpdatedField
            // reads: "a,b" and "1,2" become "a\tb" and "1\t2". A value that itself contains a
            // comma is split at that comma as well.
            fldStr = fldStr.Replace(",", "\t");
            newVal = newVal.Replace(",", "\t");

            string keyField = string.Empty;
            string newTable = string.Empty;
            string fld2Chg = string.Empty;
            string baseSql = string.Empty;
            string whereClause = string.Empty;

            List<Param> assignedParams = new List<Param>();

            //Parse the query
            GetQueryParts(transaction, sqlQuery, out keyField, out newTable,
                   out fld2Chg, out baseSql, out assignedParams, out whereClause);

            //Index field is always the first field
            keyField = newTable + "._idnum";

            //Recompose SqlQuery
            sqlQuery = "Select " + keyField + " from " + newTable + fld2Chg + baseSql + whereClause;

            //Read all the records of interest
            RowData rowData = new RowData();
            // The parameters parsed out of the original query are bound before the read, so the
            // rebuilt WHERE clause keeps its values.
            using (Command command = transaction.CreateCommand())
            {
                AddSqlCommandParameters(command, assignedParams);
                rowData = Core.Read(command, sqlQuery, keyField);
            }
            List<string> data = rowData.GetFieldData();

            string[] titlePart = new string[2];
            if (data.Count > 0)
            {
                foreach (string aLine in data)
                {
                    records += 1;
                    titlePart = MBString.ConvertToStringArray(aLine);
                    // titlePart[1] is the row's _idnum, and each row is updated on its own by that
                    // key. The return value of IsUpdatedField is ignored, so records counts the
                    // rows found, not the rows changed.
                    IsUpdatedField(transaction, newTable, fldStr, newVal, titlePart[1], "_idnum", false);
                }
            }

            return records;
        }

        /// <summary>
        /// Snapshot version of Dbs_Upd_Qry, where the caller supplies the table, the WHERE clause
        /// and its parameters directly instead of a query for GetQueryParts to take apart. The year
        /// is passed to every row update.
        /// </summary>
        public static int Dbs_Upd_Qry_ForSnapShot(Transaction transaction, string queryTable, string queryWhereClause, List<Param> queryParameters, string updateFields, string updateValues, int year)
        {
            int records = 0;
            updateFields = updateFields.Replace(",", "\t");
            updateValues = updateValues.Replace(",", "\t");
            
            //Recompose SqlQuery
            string keyField = queryTable + "._idnum";
            // queryWhereClause is appended as it is, so it has to bring its own WHERE keyword, or
            // be empty to select every row.
            string sqlQuery = "Select " + keyField + " from [dbo_SnapShot].[" + queryTable + "] " + queryWhereClause;

            //Read all the records of interest
            RowData rowData = new RowData();
            using (Command command = transaction.CreateCommand())
            {
                AddSqlCommandParameters(command, queryParameters);
                rowData = Core.Read(command, sqlQuery, keyField);
            }
            List<string> data = rowData.GetFieldData();

            string[] titlePart = new string[2];
            if (data.Count > 0)
            {
                foreach (string aLine in data)
                {
                    records += 1;
                    titlePart = MBString.ConvertToStringArray(aLine);
                    IsUpdatedField_ForSnapShot(transaction, queryTable, updateFields, updateValues, titlePart[1], "_idnum", year);
                }
            }

            return records;
        }

        /// <summary>
        /// Copies the value of sourceFieldName into destinationFieldName, row by row. GetQueryParts
        /// replaces sourceFieldName and tableName with its parsed forms. The rebuilt query has no
        /// WHERE clause, so every row of the table is processed, and the count returned is the
        /// number of rows read.
        /// </summary>
        public static int Dbs_Upd_Fld_To_Fld(Transaction transaction, string tableName, string sourceFieldName, string destinationFieldName)
        {
            int recordsUpdated = 0;
            string idField = string.Empty;
            string purSql = string.Empty;
            List<Param> parameters = new List<Param>();
            string whereClause = string.Empty;


            // This query text exists only so GetQueryParts can parse the table and field names out
            // of it.
            string sqlString = "Select " + sourceFieldName + " from " + tableName;
            GetQueryParts(transaction, sqlString, out sourceFieldName, out tableName,
                out idField, out purSql, out parameters, out whereClause);

            string keyField = tableName + "._idnum" + "," + sourceFieldName;

            //Recompose SqlQuery
            sqlString = "Select " + keyField + " from " + tableName;

            //Read all the records of interest
            RowData rowData = new RowData();
            using (Command command = transaction.CreateCommand())
            {
                AddSqlCommandParameters(command, parameters);
                rowData = Core.Read(command, sqlString, keyField);
            }
            List<string> data = rowData.GetFieldData();

            string[] titlePart = new string[3];
            if (data.Count > 0)
            {
                foreach (string aLine in data)
                {
                    recordsUpdated += 1;
                    titlePart = MBString.ConvertToStringArray(aLine);
                    // In each row, element 1 is the _idnum key and element 2 is the source value
                    // written to the destination field.
                    IsUpdatedField(transaction, tableName, destinationFieldName, titlePart[2], titlePart[1],
                        "_idnum", false);
                }
            }

            return recordsUpdated;
        }

        private static string BuildUpsertCommand(Command command, string tableName, List<ColumnInfo> columns, Dictionary<string, string> searchCriteria)
        {
            string query = string.Format("UPDATE {0} SET ", tableName);
            foreach (ColumnInfo column in columns)
            {
                query = query + column.Name + " = @" + column.Name + ", ";
                BindInsertUpdateParameters(command, column, column.Name, column.DataValue);
            }
            // Removes the trailing ", ". This assumes at least one column; with none, the cut
            // would remove part of "SET", and the callers check for an empty list first.
            query = query.Substring(0, query.Length - 2);
            query += BuildWhereClauseForUpdate(command, tableName, searchCriteria);
            // @@ROWCOUNT read straight after the UPDATE gives the number of rows it touched, so
            // the INSERT runs in the same batch only when nothing matched.
            query = query + "; IF (@@ROWCOUNT = 0) " + BuildInsertCommand(command, tableName, columns);
            return query;
        }


        /// <summary>
        /// Returns only the UPDATE ... SET part, with parameters bound on command; the caller
        /// appends the WHERE clause. It needs a non-empty columns list for the same reason as
        /// above.
        /// </summary>
        private static string BuildUpdateCommand(Command command, string tableName, List<ColumnInfo> columns)
        {
            string query = string.Format("UPDATE {0} SET ", tableName);
            foreach (ColumnInfo column in columns)
            {
                query = query + column.Name + " = @" + column.Name + ", ";
                BindInsertUpdateParameters(command, column, column.Name, column.DataValue);
            }
            return query.Substring(0, query.Length - 2);
        }

        /// <summary>
        /// Same as BuildUpdateCommand, but aimed at the [dbo_SnapShot] schema. No WHERE clause or
        /// payrollyear filter is added here.
        /// </summary>
        private static string BuildUpdateCommand_ForSnapShot(Command command, string tableName, List<ColumnInfo> columns)
        {
            string query = string.Format("UPDATE [dbo_SnapShot].[{0}] SET ", tableName);
            foreach (ColumnInfo column in columns)
            {
                query = query + column.Name + " = @" + column.Name + ", ";
                BindInsertUpdateParameters(command, column, column.Name, column.DataValue);
            }
            return query.Substring(0, query.Length - 2);
        }

        public static bool RecordIsInactive(NorveTor.SQL.Connection connection, string table, string searchValue, string searchField)
        {
            // Returns true only when the inactv field's numeric value is exactly 1.
            bool inactive = false;
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            inactive = RecordIsInactive(connection, table.ToLower(), searchCriteria);
            return inactive;
        }

        public static bool RecordIsInactive(NorveTor.SQL.Connection connection, string table, Dictionary<string, string> searchCriteria)
        {
            bool inactive = false;
            using (connection.BeginNoopTransaction(string.Empty, false))
            {
                // GetField runs in the noop transaction that its own connection overload opens.
                inactive = MBString.Str_Num_Val(GetField(connection, table.ToLower(), "inactv", searchCriteria)) == 1;
            }
            return inactive;
        }

        public static bool RecordExists(NorveTor.SQL.Connection connection, string table, string searchValue, string searchField)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return RecordExists(connection, table, searchCriteria);
        }

        public static bool RecordExists(NorveTor.SQL.Connection connection, string table, Dictionary<string, string> searchCriteria)
        {
            bool exists = false;
            using (Transaction transaction = connection.BeginTransaction())
            {
                exists = RecordExists(transaction, table, searchCriteria);
                transaction.Commit();
            }
            return exists;
        }

        public static bool RecordExists(Transaction transaction, string table, string searchValue, string searchField)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return RecordExists(transaction, table, searchCriteria);
        }

        /// <summary>
        /// Counts the rows that match the criteria. With empty criteria on a table not limited to
        /// one record, it returns false without querying. On a one-record table with empty
        /// criteria, the whole table is counted, so the result is true once its row exists.
        /// </summary>
        public static bool RecordExists(Transaction transaction, string table, Dictionary<string, string> searchCriteria)
        {
            //If there are search criteria or the file is restricted to one record
            if ((searchCriteria.Count > 0) || TableIsLimitedToOneRecord(table))
            {
                using (Command command = transaction.CreateCommand())
                {
                    string query = "SELECT COUNT(*) FROM " + table;
                    query += BuildWhereClauseForSelect(command, table, searchCriteria);
                    int count = (int)command.ExecuteScalar(query);
                    return (count > 0);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// With the default year of 0, no payrollyear filter is applied.
        /// </summary>
        public static bool RecordExists_InSnapShot(Transaction transaction, string table, string searchValue, string searchField, int year = 0)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                searchCriteria.Add(searchField.ToLower(), searchValue);
            }
            return RecordExists_InSnapShot(transaction, table, searchCriteria, year);
        }

        public static bool RecordExists_InSnapShot(Transaction transaction, string table, Dictionary<string, string> searchCriteria, int year)
        {
            //If there are search criteria or the file is restricted to one record
            if ((searchCriteria.Count > 0) || TableIsLimitedToOneRecord(table))
            {
                using (Command command = transaction.CreateCommand())
                {
                    string query = "SELECT COUNT(*) FROM [dbo_SnapShot].[" + table + "]";
                    query += BuildWhereClauseForSelect(command, table, searchCriteria);
                    // The year filter joins with AND when BuildWhereClauseForSelect has already
                    // started a WHERE clause from criteria, and starts its own WHERE otherwise.
                    if (year > 0)
                    {
                        if (searchCriteria.Count > 0)
                        {
                            query = query + " AND (payrollyear = " + year.ToString() + ")";
                        }
                        else
                        {
                            query = query + " WHERE (payrollyear = " + year.ToString() + ")";
                        }
                    }
                    int count = (int)command.ExecuteScalar(query);
                    return (count > 0);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Makes a new connection and transaction for each call and commits before returning; the
        /// rows have already been read into rowData when the connection is disposed.
        /// </summary>
        public static RowData ReadData(NorveTor.SQL.Database database, string query)
        {
            using (NorveTor.SQL.Connection connection = database.CreateConnection())
            {
                using (Transaction transaction = connection.BeginTransaction())
                {
                    RowData rowData = ReadData(transaction, query);
                    transaction.Commit();
                    return rowData;
                }
            }
        }

        public static RowData ReadData(NorveTor.SQL.Connection connection, string query)
        {
            using (Transaction transaction = connection.BeginTransaction())
            {
                RowData rowData = ReadData(transaction, query);
                transaction.Commit();
                return rowData;
            }
        }

        /// <summary>
        /// A call that gives only a connection and a query binds to the overload above, because C#
        /// prefers the candidate that needs no omitted optional arguments. This overload is reached
        /// only when skipPayrollSecurity is passed.
        /// </summary>
        public static RowData ReadData(NorveTor.SQL.Connection connection, string query, bool skipPayrollSecurity = false)
        {
            using (Transaction transaction = connection.BeginTransaction())
            {
                string preparedQuery = string.Empty;
                RowData rowData = ReadData(transaction, query, false, out preparedQuery, string.Empty, skipPayrollSecurity, false);
                transaction.Commit();
                return rowData;
            }
        }

        /// <summary>
        /// Looks the table up in the tableFieldList cache. On a miss, Dbs_Lod_Prp is called, which
        /// is expected to fill the cache, and the lookup is repeated. If the table is still absent,
        /// TryGetValue sets availFields to null, so null is returned rather than "".
        /// </summary>
        public static string GetTableFieldList(string table)
        {
            string availFields = string.Empty;
            //Add Valid fields
            if (!tableFieldList.TryGetValue(table, out availFields))
            {
                Dbs_Lod_Prp(table);
                tableFieldList.TryGetValue(table, out availFields);
            }
            return availFields;
        }

        /// <summary>
        /// Matches each incoming field, by its lowercased name, to the table's column metadata and
        /// marks the matched columns as changed, then returns only the changed columns. The
        /// identity column's value is ignored, and an unknown field name throws. For an insert, a
        /// non-empty recordGuid is placed in _idnum.
        /// </summary>
        private static List<ColumnInfo> PopulateColumns(Transaction transaction, string table, List<RecordDataInfo> recData, string recordGuid, out bool hasIdField, out string idField)
        {
            Dictionary<string, ColumnInfo> columnInfo = DataDefs.GetColumnsInfo(table, true);
            idField = DataDefs.GetIdentityFieldName(transaction, table);
            hasIdField = idField.Length > 0;
            //Initialize the Columns Collection
            ColumnInfo columnValue;
            // _idnum receives the GUID only on the insert path, where recordGuid is non-empty, and
            // only when the table has that column.
            if (recordGuid.Length > 0 && columnInfo.TryGetValue("_idnum", out columnValue))
            {
                columnValue.DataValue = recordGuid;
                columnValue.DataChanged = true;
            }
            ColumnInfo column;
            foreach (RecordDataInfo data in recData)
            {
                if (columnInfo.TryGetValue(data.FieldName.ToLower(), out column))
                {
                    // Values given for the identity column are skipped, because the database
                    // supplies them.
                    if (column.Name != idField)
                    {
                        // Tabs are the separator in the tab-list overloads, so in columns longer
                        // than one character they become spaces, and one pass collapses double
                        // spaces. "a\t\tb" becomes "a b", but three tabs in a row become "a   b"
                        // and then "a  b", with two spaces left.
                        if ((column.CharacterMaxLength > 1) && data.DataValue.Contains("\t"))
                        {
                            data.DataValue = data.DataValue.Replace("\t", " ").Replace("  ", " ");
                        }
                        if (column.IsEncryptedColumn)
                        {
                            // Values of 24 characters or more that decrypt are taken as already
                            // encrypted and stored as they are. Other values are encrypted first.
                            bool killDecryptMsg = MBString.KillDecryptMsg;
                            // The flag is set while the decrypt probe runs, so plain values that
                            // fail to decrypt do not raise a message, and it is set back
                            // afterwards.
                            MBString.KillDecryptMsg = true;
                            if (data.DataValue.Length < 24 || MBString.omDecryptEx(data.DataValue, table, column.Name).Length == 0)
                            {
                                data.DataValue = MBString.omEncryptEx(data.DataValue);
                            }
                            MBString.KillDecryptMsg = killDecryptMsg;
                        }
                        column.DataValue = data.DataValue;
                        column.DataChanged = true;
                    }
                }
                else
                {
                    // An unknown field stops the whole operation before any SQL is built; the
                    // message gives the lowercased field name and the table.
                    Exception ex = new Exception("Internal Error: An error occurred while gathering column properties of a query. " +
                        "The column name " + data.FieldName.ToLower() + " does not exist in the table name " + table + 
                        ". Report this error to Customer Support.");
                    throw ex;
                }
            }
            //only return changed columns
            List<ColumnInfo> changeColumns = new List<ColumnInfo>();
            // The returned order follows the dictionary's enumeration order, and that order sets
            // the column order in the generated SQL.
            foreach (ColumnInfo col in columnInfo.Values)
            {
                if (col.DataChanged)
                {
                    changeColumns.Add(col);
                }
            }
            return changeColumns;
        }

        private static string BuildInsertCommand(Command command, string tableName, List<ColumnInfo> columns)
        {
            string query = "Insert Into " + tableName + " ";
            string insertedFields = string.Empty;
            string insertedValues = string.Empty;
            string sep = string.Empty;
            foreach (ColumnInfo column in columns)
            {
                insertedFields = insertedFields + sep + column.Name;
                insertedValues = insertedValues + sep + "@" + column.Name;
                sep = ",";
                BindInsertUpdateParameters(command, column, column.Name, column.DataValue);
            }
            query = query + "(" + insertedFields + ") values(" + insertedValues + ")";
            return query;
        }

        /// <summary>
        /// Same as BuildInsertCommand, plus a payrollyear column whose parameter is bound as a
        /// short (Int16).
        /// </summary>
        private static string BuildInsertCommand_ForSnapShot(Command command, string tableName, List<ColumnInfo> columns, int year)
        {
            string query = "Insert Into [dbo_SnapShot].[" + tableName + "] ";
            string insertedFields = string.Empty;
            string insertedValues = string.Empty;
            string sep = string.Empty;
            foreach (ColumnInfo column in columns)
            {
                insertedFields = insertedFields + sep + column.Name;
                insertedValues = insertedValues + sep + "@" + column.Name;
                sep = ",";
                BindInsertUpdateParameters(command, column, column.Name, column.DataValue);
            }
            insertedFields = insertedFields + sep + "payrollyear";
            insertedValues = insertedValues + sep + "@payrollyear";
            // In an unchecked context, a year above 32767 wraps when cast to short.
            command.SetParameter("@payrollyear", (short)year);
            query = query + "(" + insertedFields + ") values(" + insertedValues + ")";
            return query;
        }
    }
}
