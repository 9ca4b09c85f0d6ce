/*
 * Reads records, counts and summed values through the NorveTor SQL layer, and builds join clauses
 * from the static field-property caches (fieldProps, fieldProps_ByTableAndFieldNum and
 * tableFieldList) that this partial class shares with its other files. Many methods come in pairs:
 * the connection overload opens a no-op transaction, calls the transaction overload, commits and
 * returns that overload's result. CreateJoinList walks the relation fields held in fieldProps
 * outward from the first listed table, then keeps only the joins that lead to the requested
 * tables. The cache-clearing and cache-setting methods change the same dictionaries that
 * CreateJoinList, GetLookupData and GetFieldRelatedToJob read. The remaining helpers parse SQL
 * Server connection strings or answer fixed name lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using NorveTor.SQL;

namespace ZalriRix.DataAccess
{
    public partial class MiddleMan
    {
        /// <summary>
        /// Reads the row that matches searchCriteria and returns the table's column info with
        /// DataValue filled in for each listed field. For example, with table "tbl1" and fieldList
        /// "fld1,fld2", Core.Read is given "tbl1.fld1,tbl1.fld2". The values of the first returned
        /// row are then written into the matching ColumnInfo entries.
        /// </summary>
        public static Dictionary<string, ColumnInfo> ReadRecordForDisplay(NorveTor.SQL.Connection connection, string table, Dictionary<string, string> searchCriteria, string fieldList)
        {
            string fieldList2 = string.Empty;
            string tempFields = fieldList;

            // Any dot marks the whole list as already qualified, so it is passed on unchanged,
            // even when only some of its names carry a table prefix.
            if (tempFields.Contains('.'))
            {
                fieldList2 = tempFields;
            }
            else
            {
                StringBuilder sb = new StringBuilder();

                while (tempFields.Length > 0)
                {
                    // Str_Nxt_Stx returns the next comma-separated name and shortens tempFields
                    // through ref, so the loop ends once the list is used up.
                    string currentField = StringUtilities.MBString.Str_Nxt_Stx(ref tempFields, ",");

                    sb.Append(table + "." + currentField);

                    // The comma is written only while names remain, so the built list never ends
                    // with a separator.
                    if (tempFields.Length > 0)
                    {
                        sb.Append(",");
                    }
                }

                fieldList2 = sb.ToString();
            }

            RowData ReturnValueCurrent = null;

            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            using (NorveTor.SQL.Command command = transaction.CreateCommand())
            {
                // The select text uses the caller's fieldList as given. The qualified fieldList2
                // goes only to Core.Read.
                string sqlQuery = string.Format("select {0} from {1} ", fieldList, table);

                // The where text is appended straight after the table name. The trailing space in
                // the format string keeps the two apart.
                sqlQuery += BuildWhereClauseForSelect(command, table, searchCriteria);

                ReturnValueCurrent = Core.Read(command, sqlQuery, fieldList2);

                // The transaction exists only for this read, so it is committed as soon as the
                // rows are in hand.
                transaction.Commit();
            }

            List<string> myFieldData = ReturnValueCurrent.GetFieldData();
            // Only the first row is used. Its converted array holds the value of field i at
            // position i + 1, as the loop below shows.
            string[] array = StringUtilities.MBString.ConvertToStringArray(myFieldData[0]);

            Dictionary<string, ColumnInfo> ReturnValueOriginal = DataDefs.GetColumnsInfo(table, false);

            // Positions in this split line up with positions in the row. The names are not
            // trimmed, so "fld1, fld2" looks up " fld2", which matches no key and is skipped.
            string[] sArray = fieldList.Split(',');
            for (int i = 0; i < sArray.Length; i++)
            {
                // Listed names with no column entry are skipped. Columns that are not listed keep
                // whatever DataValue GetColumnsInfo gave them.
                if (ReturnValueOriginal.TryGetValue(sArray[i], out ColumnInfo columnInfo))
                {
                    columnInfo.DataValue = array[i + 1];
                }
            }

            return ReturnValueOriginal;
        }

        /// <summary>
        /// Counts the rows of sqlQuery through ReadDataCount, passing both security-skip flags
        /// along unchanged.
        /// </summary>
        public static int Dbs_Qry_Cnt(NorveTor.SQL.Transaction transaction, string sqlQuery, bool skipJobLevelSecurity, bool skipPayrollSecurity = false)
        {
            return ReadDataCount(transaction, sqlQuery, skipJobLevelSecurity, skipPayrollSecurity);
        }

        /// <summary>
        /// A call that passes one bool after the query binds to this overload, because it needs no
        /// default to be filled in. That single bool therefore means skipPayrollSecurity, and
        /// job-level security is never skipped here.
        /// </summary>
        public static int Dbs_Qry_Cnt(NorveTor.SQL.Transaction transaction, string sqlQuery, bool skipPayrollSecurity = false)
        {
            return Dbs_Qry_Cnt(transaction, sqlQuery, false, skipPayrollSecurity);
        }

        /// <summary>
        /// The plain connection form keeps both job-level and payroll security.
        /// </summary>
        public static int Dbs_Qry_Cnt(NorveTor.SQL.Connection connection, string sqlQuery)
        {
            return Dbs_Qry_Cnt(connection, sqlQuery, false, false);
        }

        public static int Dbs_Qry_Cnt(NorveTor.SQL.Connection connection, string sqlQuery, bool skipJobLevelSecurity, bool skipPayrollSecurity = false)
        {
            int ret = 0;

            // A no-op transaction is opened so that the transaction overload can be shared, and it
            // is committed once the count is read.
            using (var t = connection.BeginNoopTransaction(string.Empty))
            {
                ret = Dbs_Qry_Cnt(t, sqlQuery, skipJobLevelSecurity, skipPayrollSecurity);

                t.Commit();
            }

            return ret;
        }

        /// <summary>
        /// Counts the rows of table for the given year through ReadDataCount_FromSnapShot, inside
        /// its own no-op transaction.
        /// </summary>
        public static int Dbs_Qry_Cnt_FromSnapShot(NorveTor.SQL.Connection connection, string table, string whereClause, int year)
        {
            int ret = 0;

            using (NorveTor.SQL.Transaction transaction = connection.BeginNoopTransaction(string.Empty))
            {
                ret = ReadDataCount_FromSnapShot(transaction, table, whereClause, year);

                transaction.Commit();
            }

            return ret;
        }

        /// <summary>
        /// Uses the caller's transaction as it is, and leaves commit to the caller.
        /// </summary>
        public static int Dbs_Qry_Cnt_FromSnapShot(NorveTor.SQL.Transaction transaction, string table, string whereClause, int year)
        {
            return ReadDataCount_FromSnapShot(transaction, table, whereClause, year);
        }

        /// <summary>
        /// Runs SqlQry and folds every returned row into one tab-separated line with one entry per
        /// field in FldStr. Fields of type "N" are summed across rows, and all other fields are
        /// concatenated. For example, fields "a,b" with a numeric and two rows (2,"x") and (3,"y")
        /// give "5\txy\t". Neither ref parameter is changed here.
        /// </summary>
        public static string Dbs_Qry_Val(NorveTor.SQL.Connection connection, ref string FldStr, ref string SqlQry)
        {
            FldPrp fldprp = new FldPrp();

            int FldCnt = 0;
            string FldVal = string.Empty;
            int cnt = 0;
            string FldPtr = string.Empty;
            StringBuilder ValRet = new StringBuilder();
            ValRet.Append(string.Empty);

            // The field count is the number of commas plus one. An empty FldStr still counts as
            // one field. That field then gets no type, so it is treated as text.
            FldCnt = StringUtilities.MBString.Str_Ins_Cnt(FldStr, ",") + 1;
            // All arrays are sized FldCnt + 1 and used from index 1, which matches the row arrays
            // whose field values start at position 1.
            string[] ValNum = new string[(FldCnt + 1)];
            string[] VALDSP = new string[(FldCnt + 1)];
            FldVal = FldStr;
            while (FldVal.Length > 0)
            {
                cnt = cnt + 1;
                FldPtr = StringUtilities.MBString.Str_Nxt_Str(1, ref FldVal, ",");
                // The same fldprp instance is refilled for each field, so only its FldTyp is
                // copied out before the next call.
                MiddleMan.Dbs_Get_Prp_New(ref FldPtr, ref fldprp);
                ValNum[cnt] = fldprp.FldTyp;
            }

            decimal[] ValTF = new decimal[(FldCnt + 1)];
            string[] ValStr = new string[(FldCnt + 1)];

            RowData ReturnValueCurrent = MiddleMan_Extensions.ReadData(connection, SqlQry);

            List<string> myFieldData = ReturnValueCurrent.GetFieldData();

            foreach (string iTer in myFieldData)
            {

                // Each row string is converted to an array whose position cnt holds the value of
                // the cnt-th field in FldStr.
                ValStr = StringUtilities.MBString.ConvertToStringArray(iTer);

                cnt = 1;
                while (cnt <= FldCnt)
                {
                    if (ValNum[cnt] == "N")
                    {
                        // Numeric fields add up across rows. ValTF entries start at zero, so a
                        // single row gives its own value.
                        ValTF[cnt] = ValTF[cnt] + StringUtilities.MBString.Str_Num_Val(ValStr[cnt]);
                    }
                    else
                    {
                        // Text fields are joined with no separator between rows. An array entry
                        // starts as null, and concatenation treats that as empty.
                        VALDSP[cnt] = VALDSP[cnt] + ValStr[cnt];
                    }
                    cnt = cnt + 1;
                }
            }

            cnt = 1;
            while (cnt <= FldCnt)
            {
                if (ValNum[cnt] == "N")
                {
                    // Every entry, numeric or text, ends with a tab, so the returned string always
                    // ends with one when FldCnt is positive.
                    ValRet.Append(ValTF[cnt].ToString() + "\t");
                }
                else
                {
                    ValRet.Append(VALDSP[cnt] + "\t");
                }
                cnt = cnt + 1;
            }

            return ValRet.ToString();
        }

        /// <summary>
        /// Clears the whole table-field cache. It also clears both field-property caches when
        /// clearStaticProperties is set.
        /// </summary>
        public static void ClearFieldLibraryCache(bool clearStaticProperties)
        {
            ClearFieldLibraryCache(string.Empty, clearStaticProperties);
        }

        public static void ClearFieldLibraryCache(string tables, bool clearStaticProperties)
        {

            // Only an exact empty string means every table. A non-empty list removes just the
            // named tables, and in that case clearStaticProperties has no effect.
            if (tables == string.Empty)
            {
                tableFieldList.Clear();

                if (clearStaticProperties)
                {
                    fieldProps.Clear();
                    fieldProps_ByTableAndFieldNum.Clear();
                }
            }
            else
            {
                while (tables.Length > 0)
                {
                    // Each comma-separated table is taken off the front of tables and removed.
                    // Names that are not cached are ignored by Remove.
                    string table = StringUtilities.MBString.Str_Nxt_Stx(ref tables, ",");
                    tableFieldList.Remove(table);
                }
            }

        }

        /// <summary>
        /// Sets the stored value of a field's properties
        /// </summary>
        /// <param name="tableDotField">the table dot field that the properties will be associated with</param>
        /// <param name="newProps">the new field properties that are desired</param>
        public static void SetFieldLibProps(string tableDotField, FldPrp newProps)
        {
            // Remove followed by Add replaces an existing entry or inserts a new one, so the same
            // key can be set more than once without Add throwing.
            fieldProps.Remove(tableDotField);
            fieldProps.Add(tableDotField, newProps);

            // The secondary cache is keyed by table name, "¦" and field number. For example,
            // TblNme "tbl1" with FldNum 5 gives "tbl1¦5".
            fieldProps_ByTableAndFieldNum.Remove(newProps.TblNme + "¦" + newProps.FldNum.ToString());
            fieldProps_ByTableAndFieldNum.Add(newProps.TblNme + "¦" + newProps.FldNum.ToString(), newProps);
        }

        /// <summary>
        /// This is a case-insensitive substring test. Any name that contains ".actprd", ".actper"
        /// or ".rptprd" counts, including longer field names that begin with those letters.
        /// </summary>
        public static bool IsPeriodTableDotField(string dataField)
        {
            return ((dataField.ToLower().Contains(".actprd")) || (dataField.ToLower().Contains(".actper")) || dataField.ToLower().Contains(".rptprd"));
        }

        /// <summary>
        /// Loads the field's properties and returns whichever description the helper picks from the
        /// standard, user-defined and Canadian texts for the edition asked for.
        /// </summary>
        public static string GetFieldDescription(string tableDotField, bool isCanadaEdition)
        {
            FldPrp fieldLibraryProps = new FldPrp();
            MiddleMan.Dbs_Get_Prp_New(tableDotField, ref fieldLibraryProps);
            return StringUtilities.MBString.GetUserDefOrLocalizedDataIfExists(fieldLibraryProps.FldDsc, fieldLibraryProps.UsrDsc, fieldLibraryProps.CanDsc, isCanadaEdition);
        }

        /// <summary>
        /// Builds the join list with no field filter, so every related table that is reached gets
        /// joined in the order it is found.
        /// </summary>
        public static string CreateJoinList(ref string tableList)
        {
            return MiddleMan.CreateJoinList(ref tableList, string.Empty);
        }

        /// <summary>
        /// Builds a comma-separated list of join clauses that links the first table in tableList to
        /// the other listed tables, using relation fields from fieldProps. It may also append
        /// intermediate tables to tableList. A list with no comma returns empty, because a single
        /// table needs no join. Table names are taken as the first six characters of a name or
        /// relation field.
        /// </summary>
        public static string CreateJoinList(ref string tableList, string fieldList)
        {
            string retValue = string.Empty;

            var stringBuilderTableName = string.Empty;
            StringBuilder stringBuilderTableList = new StringBuilder();
            stringBuilderTableList.Append(string.Empty);

            string TmpStr = string.Empty;
            string joinStatementJoinList = string.Empty;
            string comma = string.Empty;

            string arrayTableNameItem = string.Empty;
            string joinStatementString = string.Empty;
            string str03 = string.Empty;
            string TstTbl = string.Empty;
            string Sp2Str = string.Empty;

            if (tableList.IndexOf(',') >= 0)
            {
                // The base table is the first six characters of tableList. stringBuilderTableList
                // records tables already joined, and TmpStr is the queue of tables whose relations
                // are still to be walked. Both are tab-separated.
                stringBuilderTableName = tableList.Substring(0, Math.Min(tableList.Length, 6));
                stringBuilderTableList = new StringBuilder(stringBuilderTableName + "\t");
                TmpStr = stringBuilderTableName + "\t";

                // Finds tables whose relation field points at the base table's _idnum, looking
                // only at entries whose ScnRel is zero.
                var tableFieldsQuery = fieldProps
                    .Where(tableFields =>
                        tableFields.Value.RelFld == stringBuilderTableName.ToLower() + "._idnum" &&
                        tableFields.Value.ScnRel == 0)
                    .Select(tableFields => new { tableFields.Value.TblNme, tableFields.Value.FldNme });

                foreach (var tableField in tableFieldsQuery)
                {
                    // Only the first table not already listed is inner-joined on _idnum, because
                    // the loop breaks after it. Presence is a plain substring test on the
                    // tab-separated list.
                    if (stringBuilderTableList.ToString().IndexOf(tableField.TblNme) == -1)
                    {
                        TmpStr = TmpStr + tableField.TblNme + "\t";
                        stringBuilderTableList.Append(tableField.TblNme + "\t");
                        joinStatementJoinList = joinStatementJoinList + comma + stringBuilderTableName + " inner join " + tableField.TblNme + " on " + stringBuilderTableName.ToLower() + "._idnum = " + tableField.TblNme + "._idnum";
                        comma = ",";

                        break;
                    }
                }

                // Tables whose relation field points at the base table's recnum are left-joined,
                // so base rows are kept even when no related row exists.
                tableFieldsQuery = fieldProps
                    .Where(tableFields =>
                        tableFields.Value.RelFld == stringBuilderTableName.ToLower() + ".recnum" &&
                        tableFields.Value.ScnRel == 0)
                    .Select(tableFields => new { tableFields.Value.TblNme, tableFields.Value.FldNme });

                foreach (var tableField in tableFieldsQuery)
                {
                    // mscfld is never joined here, and unlike the _idnum step every qualifying
                    // table is added.
                    if (tableField.TblNme.ToLower() != "mscfld" && stringBuilderTableList.ToString().IndexOf(tableField.TblNme) == -1)
                    {
                        TmpStr = TmpStr + tableField.TblNme + "\t";
                        stringBuilderTableList.Append(tableField.TblNme + "\t");
                        joinStatementJoinList = joinStatementJoinList + comma + stringBuilderTableName + " left join " + tableField.TblNme + " on " + stringBuilderTableName.ToLower() + ".recnum = " + tableField.TblNme + "." + tableField.FldNme;
                        comma = ",";
                    }
                }

                List<string> list01 = new List<string>();

                // Walks the queue breadth-first. Each popped table's relation fields, in FldNum
                // order, can add new tables to the end of TmpStr, and those tables are walked in
                // turn.
                while (TmpStr.Length > 0)
                {
                    stringBuilderTableName = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpStr, Convert.ToString('\t'));

                    var tableAndFieldList = fieldProps
                        .Where(tableFields =>
                            tableFields.Value.TblNme == stringBuilderTableName.ToLower() &&
                            tableFields.Value.RelFld.Length > 0)
                        .OrderBy(tableFields => tableFields.Value.FldNum)
                        .Select(tableFields => new { tableFields.Value.FldNme, tableFields.Value.RelFld});

                    foreach (var innerTableFields in tableAndFieldList)
                    {
                        // The related table is the first six characters of the relation field,
                        // such as "tbl2" from "tbl2.recnum".
                        string relTable = innerTableFields.RelFld.Substring(0, Math.Min(innerTableFields.RelFld.Length, 6));

                        // Adding one to IndexOf and comparing with zero is the same as testing for
                        // -1, so only tables not yet listed are joined.
                        if (stringBuilderTableList.ToString().IndexOf(relTable) + 1 == 0)
                        {
                            if (fieldList.Length > 0)
                            {
                                // When a field list is given, a related table is joined at once
                                // only if some field in the list is qualified with its name. Other
                                // related tables are held back in list01.
                                if (fieldList.IndexOf(relTable + ".") >= 0)
                                {
                                    TmpStr = TmpStr + relTable + "\t";
                                    stringBuilderTableList.Append(relTable + "\t");
                                    joinStatementJoinList = joinStatementJoinList + comma + stringBuilderTableName + " inner join " + relTable + " on " + stringBuilderTableName.ToLower() + "." + innerTableFields.FldNme + " = " + innerTableFields.RelFld;
                                    comma = ",";

                                    var tableFieldsQuery2 = fieldProps
                                        .Where(tableFields => tableFields.Value.RelFld == relTable.ToLower() + "._idnum")
                                        .Select(tableFields => new { tableFields.Value.TblNme, tableFields.Value.FldNme });

                                    foreach (var tableField in tableFieldsQuery2)
                                    {
                                        if (stringBuilderTableList.ToString().IndexOf(tableField.TblNme) == -1)
                                        {
                                            TmpStr = TmpStr + tableField.TblNme + "\t";
                                            stringBuilderTableList.Append(tableField.TblNme + "\t");
                                            // After a table is joined, the first table sharing its
                                            // _idnum is joined too, in the same way the base table
                                            // was handled.
                                            joinStatementJoinList = joinStatementJoinList + comma + relTable.ToLower() + " inner join " + tableField.TblNme + " on " + relTable.ToLower() + "._idnum = " + tableField.TblNme + "._idnum";
                                            break;
                                        }
                                    }
                                }
                                else
                                {

                                    // The related table is deferred only when list01 does not
                                    // already hold the name of the table being walked.
                                    if (!list01.Contains(stringBuilderTableName))
                                    {
                                        list01.Add(relTable);
                                    }
                                }
                            }
                            else
                            {
                                // With no field list, every related table that is not yet listed
                                // is joined on this relation field, along with its first _idnum
                                // partner.
                                TmpStr = TmpStr + relTable + "\t";
                                stringBuilderTableList.Append(relTable + "\t");
                                joinStatementJoinList = joinStatementJoinList + comma + stringBuilderTableName + " inner join " + relTable + " on " + stringBuilderTableName.ToLower() + "." + innerTableFields.FldNme + " = " + innerTableFields.RelFld;
                                comma = ",";

                                var tableFieldsQuery2 = fieldProps
                                    .Where(tableFields => tableFields.Value.RelFld == relTable.ToLower() + "._idnum")
                                    .Select(tableFields => new { tableFields.Value.TblNme, tableFields.Value.FldNme });

                                foreach (var tableField in tableFieldsQuery2)
                                {
                                    if (stringBuilderTableList.ToString().IndexOf(tableField.TblNme) == -1)
                                    {
                                        TmpStr = TmpStr + tableField.TblNme + "\t";
                                        stringBuilderTableList.Append(tableField.TblNme + "\t");
                                        joinStatementJoinList = joinStatementJoinList + comma + relTable.ToLower() + " inner join " + tableField.TblNme + " on " + relTable.ToLower() + "._idnum = " + tableField.TblNme + "._idnum";
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Deferred tables are retried against the current table's relations after the
                    // direct ones. list01 is never cleared, so tables deferred while walking an
                    // earlier table are tried again here. As a result, tables named in the field
                    // list claim their join paths first.
                    foreach (string list01Item in list01)
                    {
                        foreach (var innerTableFields in tableAndFieldList)
                        {
                            string relTable = innerTableFields.RelFld.Substring(0, Math.Min(innerTableFields.RelFld.Length, 6));

                            if (relTable == list01Item && stringBuilderTableList.ToString().IndexOf(relTable) + 1 == 0)
                            {
                                TmpStr = TmpStr + relTable + "\t";
                                stringBuilderTableList.Append(relTable + "\t");
                                joinStatementJoinList = joinStatementJoinList + comma + stringBuilderTableName + " inner join " + relTable + " on " + stringBuilderTableName.ToLower() + "." + innerTableFields.FldNme + " = " + innerTableFields.RelFld;
                                comma = ",";

                                var tableFieldsQuery2 = fieldProps
                                    .Where(tableFields => tableFields.Value.RelFld == relTable.ToLower() + "._idnum")
                                    .Select(tableFields => new { tableFields.Value.TblNme, tableFields.Value.FldNme });

                                foreach (var tableField in tableFieldsQuery2)
                                {
                                    if (stringBuilderTableList.ToString().IndexOf(tableField.TblNme) == -1)
                                    {
                                        TmpStr = TmpStr + tableField.TblNme + "\t";
                                        stringBuilderTableList.Append(tableField.TblNme + "\t");
                                        joinStatementJoinList = joinStatementJoinList + comma + relTable.ToLower() + " inner join " + tableField.TblNme + " on " + relTable.ToLower() + "._idnum = " + tableField.TblNme + "._idnum";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                str03 = "";

                // Reverses the clause order by putting each clause in front of those already
                // taken. For example, "A,B,C" becomes "C,B,A".
                while (joinStatementJoinList.Length > 0)
                {
                    joinStatementString = StringUtilities.MBString.Str_Nxt_Str(1, ref joinStatementJoinList, ",") + str03 + joinStatementString;
                    str03 = ",";
                }

                str03 = "";

                // Keeps only the clauses whose tested table is in tableList. Clauses are checked
                // newest first. When the clause joining c is kept, its left-hand table b is
                // appended to tableList, so the older clause that joins b can then pass the same
                // test. This is how the chain back to the base table survives.
                while (joinStatementString.Length > 0)
                {
                    arrayTableNameItem = StringUtilities.MBString.Str_Nxt_Str(1, ref joinStatementString, ",");

                    TstTbl = arrayTableNameItem;
                    // Sp2Str is the first word of the clause, its left-hand table. A second call
                    // on the remainder gives the name tested against tableList.
                    Sp2Str = StringUtilities.MBString.Str_Nxt_Str(1, ref TstTbl, " ");
                    stringBuilderTableName = StringUtilities.MBString.Str_Nxt_Str(3, ref TstTbl, " ");

                    if (tableList.IndexOf(stringBuilderTableName) >= 0)
                    {
                        retValue = retValue + str03 + arrayTableNameItem;
                        str03 = ",";
                        // tableList is a ref parameter, so the caller sees the intermediate tables
                        // that were added to reach the requested ones.
                        if (tableList.IndexOf(Sp2Str) + 1 == 0)
                        {
                            tableList = tableList + "," + Sp2Str;
                        }
                    }
                }

                str03 = "";
                joinStatementString = "";

                // A second reversal restores the order in which the clauses were built, so every
                // table is joined before any clause that refers to it.
                while (retValue.Length > 0)
                {
                    joinStatementString = StringUtilities.MBString.Str_Nxt_Str(1, ref retValue, ",") + str03 + joinStatementString;
                    str03 = ",";
                }

                joinStatementJoinList = joinStatementString;
            }

            return joinStatementJoinList;
        }

        /// <summary>
        /// Opens a connection from the database for this one lookup and disposes of it after the
        /// table is filled.
        /// </summary>
        public static DataTable GetLookupData(NorveTor.SQL.Database database, string table, string query)
        {
            using (Connection connection = database.CreateConnection())
            {
                return GetLookupData(connection, table, query);
            }
        }

        /// <summary>
        /// Fills a DataTable from query. If table.inactv is selected and its type is cached, that
        /// column is rewritten so it comes back as a bit.
        /// </summary>
        public static DataTable GetLookupData(NorveTor.SQL.Connection connection, string table, string query)
        {
            using (Command command = connection.CreateCommand())
            {
                // The whole query is lowercased, including any literal values in it. The table
                // argument must also be lowercase, because the Contains test below is
                // case-sensitive.
                query = query.ToLower();

                // The query must contain " from " with spaces on both sides. Only the text before
                // it is treated as the select list.
                int fromIndex = query.IndexOf(" from ");
                string selectString = query.Substring(0, fromIndex);

                if (selectString.Contains(table + ".inactv"))
                {
                    string subString2 = query.Substring(fromIndex);

                    // The rewrite depends on the field being present in the fieldProps cache. An
                    // uncached inactv column is left as selected.
                    if (fieldProps.TryGetValue(table + ".inactv", out FldPrp fldprp))
                    {
                        if (fldprp.FldTyp == "N")
                        {
                            // A numeric inactv is cast straight to a bit and keeps the alias
                            // inactv, so readers see the same column name.
                            selectString = selectString.Replace(table + ".inactv", "CAST(" + table + ".inactv AS BIT) As inactv");
                        }
                        if (fldprp.FldTyp == "Y")
                        {
                            // A "Y" type inactv maps 'Y' to true and anything else to false. The
                            // replacement is inserted after lowercasing, so the 'Y' literal keeps
                            // its case.
                            selectString = selectString.Replace(table + ".inactv", "CAST( CASE WHEN " + table + ".inactv = 'Y' THEN 'True' Else 'False' END As BIT) As inactv");
                        }

                        query = selectString + subString2;
                    }
                }

                return command.FillTable(query);
            }
        }
    

        /// <summary>
        /// Returns the name of the first field in the cache that belongs to table and relates to
        /// actrec.recnum, in the cache's enumeration order. An empty string means no field name was
        /// found. The table comparison is case-sensitive.
        /// </summary>
        public static string GetFieldRelatedToJob(String table)
        {
            FldPrp fldprp = fieldProps.Values.Where(tableFields => tableFields.TblNme == table && tableFields.RelFld == "actrec.recnum").FirstOrDefault();

            if (!string.IsNullOrEmpty(fldprp.FldNme))
            {
                return fldprp.FldNme;
            }

            return "";
        }

        /// <summary>
        /// Only the five names checked below count, and they are matched case-insensitively.
        /// </summary>
        public static bool TableIsLimitedToOneRecord(string tableName)
        {
            bool retVal = false;

            string tableToCheck = tableName.ToLower();

            if (tableToCheck == "cmpany" || tableToCheck == "dbprps" || tableToCheck == "lgrset" || tableToCheck == "payprd" || tableToCheck == "remset")
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the database name (InitialCatalog) from a SQL Server connection string. A string
        /// the builder cannot parse is logged and gives an empty result.
        /// </summary>
        public static string GetCompanyNameFromConnection(string connection)
        {
            string dbName = string.Empty;

            try
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connection);
                dbName = builder.InitialCatalog;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return dbName;
        }

        /// <summary>
        /// A connection string the builder rejects is logged, and false is returned in place of a
        /// value.
        /// </summary>
        public static bool GetIntegratedSecurityFromConnection(string connection)
        {
            bool isIntegratedSecurity = false;

            try
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connection);
                isIntegratedSecurity = builder.IntegratedSecurity;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return isIntegratedSecurity;
        }

        /// <summary>
        /// Returns the DataSource part of the connection string, or empty if parsing fails. Any
        /// exception is logged rather than thrown.
        /// </summary>
        public static string GetDataSourceFromConnection(string connection)
        {
            string dataSource = string.Empty;

            try
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connection);
                dataSource = builder.DataSource;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return dataSource;
        }

        /// <summary>
        /// Opens a no-op transaction around the transaction overload and commits it once the total
        /// is read.
        /// </summary>
        public static decimal CalculateTaxDistrictTotalTaxRate(NorveTor.SQL.Connection connection, int entity1, int entity2, int entity3, int entity4, int entity5)
        {
            decimal total = 0M;

            using (var t = connection.BeginNoopTransaction(string.Empty))
            {
                total = CalculateTaxDistrictTotalTaxRate(t, entity1, entity2, entity3, entity4, entity5);

                t.Commit();
            }

            return total;
        }

        /// <summary>
        /// Adds the taxrt1 value of each taxent record whose recnum is one of the five entities.
        /// Zero or negative entities are skipped. For example, entities 3, 0, 7, 0, 0 with rates
        /// "1.5" and "2.25" give 3.75. An entity repeated in several slots is counted each time.
        /// </summary>
        public static decimal CalculateTaxDistrictTotalTaxRate(NorveTor.SQL.Transaction transaction, int entity1, int entity2, int entity3, int entity4, int entity5)
        {
            decimal total1 = 0M;
            decimal total2 = 0M;
            decimal total3 = 0M;
            decimal total4 = 0M;
            decimal total5 = 0M;

            if (entity1 > 0)
            {
                total1 = StringUtilities.MBString.Str_Num_Val(GetField(transaction, "taxent", "taxrt1", entity1.ToString(), "recnum"));
            }
            if (entity2 > 0)
            {
                total2 = StringUtilities.MBString.Str_Num_Val(GetField(transaction, "taxent", "taxrt1", entity2.ToString(), "recnum"));
            }
            if (entity3 > 0)
            {
                total3 = StringUtilities.MBString.Str_Num_Val(GetField(transaction, "taxent", "taxrt1", entity3.ToString(), "recnum"));
            }
            if (entity4 > 0)
            {
                total4 = StringUtilities.MBString.Str_Num_Val(GetField(transaction, "taxent", "taxrt1", entity4.ToString(), "recnum"));
            }
            if (entity5 > 0)
            {
                total5 = StringUtilities.MBString.Str_Num_Val(GetField(transaction, "taxent", "taxrt1", entity5.ToString(), "recnum"));
            }

            return total1 + total2 + total3 + total4 + total5;
        }

        /// <summary>
        /// Only three table and field pairs are reserved, and they are compared in lowercase, so
        /// the case of the arguments does not matter.
        /// </summary>
        public static bool IsReservedCustomFieldName(string udfTableName, string fieldName)
        {
            bool retValue = false;

            string fieldToCheck = udfTableName.ToLower() + "." + fieldName.ToLower();

            if (fieldToCheck == "payr_u.alexhr" || fieldToCheck == "payr_u.alexwg" || fieldToCheck == "payd_u.alotex")
            {
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Tests for a udfdef row whose delfld is "0". This overload passes the connection straight
        /// to RecordExists rather than wrapping it in a no-op transaction.
        /// </summary>
        public static bool CustomFieldNameExistsNotDeleted(NorveTor.SQL.Connection connection, string customTableName, string customFieldName)
        {
            var myDictionary = new Dictionary<string, string>();
            myDictionary.Add("tblnam", customTableName);
            myDictionary.Add("fldnme", customFieldName);
            myDictionary.Add("delfld", "0");
            return RecordExists(connection, "udfdef", myDictionary);
        }

        /// <summary>
        /// Wraps the transaction overload in a no-op transaction and commits it after the check.
        /// </summary>
        public static bool CustomFieldNameExistsInDeletedFieldHistory(NorveTor.SQL.Connection connection, string customTableName, string customFieldName)
        {
            bool retValue = false;

            using (var t = connection.BeginNoopTransaction(string.Empty))
            {
                retValue = CustomFieldNameExistsInDeletedFieldHistory(t, customTableName, customFieldName);
                t.Commit();
            }

            return retValue;
        }

        /// <summary>
        /// The same udfdef lookup as the not-deleted check, but with delfld "1", so only deleted
        /// field definitions match.
        /// </summary>
        public static bool CustomFieldNameExistsInDeletedFieldHistory(NorveTor.SQL.Transaction transaction, string customTableName, string customFieldName)
        {
            var myDictionary = new Dictionary<string, string>();
            myDictionary.Add("tblnam", customTableName);
            myDictionary.Add("fldnme", customFieldName);
            myDictionary.Add("delfld", "1");
            return RecordExists(transaction, "udfdef", myDictionary);
        }

        public static bool CustomFieldXMLTagExists(NorveTor.SQL.Connection connection, string customTableName, string customFieldXMLTag)
        {
            bool retValue = false;

            using (var t = connection.BeginNoopTransaction(string.Empty))
            {
                retValue = CustomFieldXMLTagExists(t, customTableName, customFieldXMLTag);
                t.Commit();
            }

            return retValue;
        }

        /// <summary>
        /// No delfld criterion is given, so a tag matches whether its field definition is deleted
        /// or not.
        /// </summary>
        public static bool CustomFieldXMLTagExists(NorveTor.SQL.Transaction transaction, string customTableName, string customFieldXMLTag)
        {
            var myDictionary = new Dictionary<string, string>();
            myDictionary.Add("tblnam", customTableName);
            myDictionary.Add("xmltag", customFieldXMLTag);
            return RecordExists(transaction, "udfdef", myDictionary);
        }

        /// <summary>
        /// Maps a custom-field table to the table it extends, matching names case-insensitively.
        /// Names not listed return an empty string.
        /// </summary>
        public static string GetUDFParentTableName(string udfTableName)
        {
            string retValue = string.Empty;

            switch (udfTableName.ToLower())
            {
                case "acpi_u":
                    {
                        retValue = "acpinv";
                        break;
                    }

                case "acri_u":
                    {
                        retValue = "acrinv";
                        break;
                    }

                case "actp_u":
                    {
                        retValue = "actpay";
                        break;
                    }

                case "actr_u":
                    {
                        retValue = "actrec";
                        break;
                    }

                case "aiaf_u":
                    {
                        retValue = "aiafrm";
                        break;
                    }

                case "asse_u":
                    {
                        retValue = "assemb";
                        break;
                    }

                case "budg_u":
                    {
                        retValue = "budget";
                        break;
                    }

                case "core_u":
                    {
                        retValue = "coresp";
                        break;
                    }

                case "empl_u":
                    {
                        retValue = "employ";
                        break;
                    }

                case "eqpm_u":
                    {
                        retValue = "eqpmnt";
                        break;
                    }

                case "fldr_u":
                    {
                        retValue = "fldrpt";
                        break;
                    }

                case "inva_u":
                    {
                        retValue = "invalc";
                        break;
                    }

                case "lonf_u":
                    {
                        retValue = "lonfrm";
                        break;
                    }

                case "payd_u":
                    {
                        retValue = "payded";
                        break;
                    }

                case "payr_u":
                    {
                        retValue = "payrec";
                        break;
                    }

                case "pchl_u":
                    {
                        retValue = "pchlst";
                        break;
                    }

                case "pcho_u":
                    {
                        retValue = "pchord";
                        break;
                    }

                case "plnr_u":
                    {
                        retValue = "plnrcd";
                        break;
                    }

                case "prmc_u":
                    {
                        retValue = "prmchg";
                        break;
                    }

                case "prop_u":
                    {
                        retValue = "propsl";
                        break;
                    }

                case "ptot_u":
                    {
                        retValue = "ptotkf";
                        break;
                    }

                case "recc_u":
                    {
                        retValue = "reccln";
                        break;
                    }

                case "reqi_u":
                    {
                        retValue = "reqinf";
                        break;
                    }

                case "reqp_u":
                    {
                        retValue = "reqprp";
                        break;
                    }

                case "sche_u":
                    {
                        retValue = "schedl";
                        break;
                    }

                case "srvi_u":
                    {
                        retValue = "srvinv";
                        break;
                    }

                case "subc_u":
                    {
                        retValue = "subcon";
                        break;
                    }

                case "subm_u":
                    {
                        retValue = "submtl";
                        break;
                    }

                case "tkfp_u":
                    {
                        retValue = "tkfprt";
                        break;
                    }

                case "trnm_u":
                    {
                        retValue = "trnmtl";
                        break;
                    }

                case "untb_u":
                    {
                        retValue = "untbll";
                        break;
                    }

                case "untp_u":
                    {
                        retValue = "untprp";
                        break;
                    }

            }

            return retValue;
        }
    }
}
