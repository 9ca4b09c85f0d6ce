/*
 * Inserts and deletes records and reads report rows through NorveTor.SQL transactions by building
 * SQL text from table names, criteria and query strings, then handing it to
 * ZalriRix.DataAccess.Core. A report read runs the query through three security rewrites and
 * splits it with GetQueryParts. It then prepends each table's _idnum, extends the ORDER BY with
 * natural-key columns and rebuilds the statement. Field metadata is held in the static fieldProps
 * and tableFieldList dictionaries shared by every caller. Dbs_Get_Prp loads a table through
 * Dbs_Lod_Prp the first time that table is asked for; Dbs_Lod_Prp records its field list and
 * overlays usrfld and fldacs settings onto entries already in fieldProps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalriRix.DataAccess
{
    public partial class MiddleMan //DataAccess
    {
        /// <summary>
        /// Convenience overload for callers that do not need the generated id; the out value is
        /// discarded.
        /// </summary>
        public static bool AddNewChildRecord(NorveTor.SQL.Transaction transaction, string tableName, List<RecordDataInfo> recData)
        {
            string guid = string.Empty;
            return AddNewChildRecord(transaction, tableName, recData, out guid);
        }

        /// <summary>
        /// Builds the column set with PopulateColumns and an INSERT with BuildInsertCommand, then
        /// reports success when Core.Insert returns a count above zero.
        /// </summary>
        public static bool AddNewChildRecord(NorveTor.SQL.Transaction transaction, string tableName, List<RecordDataInfo> recData, out string myID)
        {
            // The new record's id comes from NewSequentialGuid and is assigned before any database
            // work, so a false return still hands the caller the id that was tried.
            myID = NewSequentialGuid().ToString();
            List<ColumnInfo> cols = new List<ColumnInfo>();

            using (var command = transaction.CreateCommand())
            {
                bool usingSqlCmdLib;
                string keyList;
                cols = PopulateColumns(transaction, tableName, recData, myID, out usingSqlCmdLib, out keyList);
                var sql = BuildInsertCommand(command, tableName, cols);
               
                // usingSqlCmdLib and keyList come from PopulateColumns and pass straight through
                // to Core.Insert unchanged.
                return ZalriRix.DataAccess.Core.Insert(command, sql, usingSqlCmdLib, tableName, keyList) > 0;
            }
        }
        /// <summary>
        /// Same path as AddNewChildRecord, except the statement comes from
        /// BuildInsertCommand_ForSnapShot with the given year and the generated id is not returned.
        /// </summary>
        public static bool AddNewChildRecord_ForSnapShot(NorveTor.SQL.Transaction transaction, string tableName, List<RecordDataInfo> recData, int year)
        {
            string myID = NewSequentialGuid().ToString();
            List<ColumnInfo> cols = new List<ColumnInfo>();

            using (var command = transaction.CreateCommand())
            {
                bool usingSqlCmdLib;
                string keyList;
                cols = PopulateColumns(transaction, tableName, recData, myID, out usingSqlCmdLib, out keyList);
                var sql = BuildInsertCommand_ForSnapShot(command, tableName, cols, year);

                return ZalriRix.DataAccess.Core.Insert(command, sql, usingSqlCmdLib, tableName, keyList) > 0;
            }
        }

        /// <summary>
        /// GetQueryParts splits the query, and only the primary table, where clause and parameters
        /// are kept; fields, joins and order by are dropped, so any condition on a joined table
        /// must already be expressible against the primary table alone.
        /// </summary>
        public static int DeleteRecords(NorveTor.SQL.Transaction transaction, string sqlQuery)
        {
            string fields;
            string primaryTable;
            string joinString;
            string whereClause;
            string orderBy;
            List<Param> parameters = new List<Param>();

            GetQueryParts(transaction, sqlQuery, out fields, out primaryTable, out joinString, out whereClause, out parameters, out orderBy);

            // The where clause is concatenated directly after the table name, so it must carry its
            // own leading separator; an empty where clause yields a DELETE of every row in the
            // primary table.
            sqlQuery = "Delete from " + primaryTable + whereClause;

            using (var command = transaction.CreateCommand())
            {
                // Parameters named in the where clause are bound here, before the statement runs.
                AddSqlCommandParameters(command, parameters);

                return ZalriRix.DataAccess.Core.Delete(command, sqlQuery);
            }
        }

        /// <summary>
        /// A criterion is added only when both field and value are non-empty; otherwise an empty
        /// dictionary goes to the dictionary overload. A null field or value throws on the Length
        /// check.
        /// </summary>
        public static bool DeleteRecord(NorveTor.SQL.Transaction transaction, string table, string searchValue, string searchField)
        {
            Dictionary<string, string> deleteCriteria = new Dictionary<string, string>(); 

            // The field name is lowercased as the dictionary key; the value keeps its case.
            if ((searchField.Length > 0) && (searchValue.Length > 0)) {  deleteCriteria.Add(searchField.ToLower(), searchValue);  };

            return DeleteRecord(transaction, table, deleteCriteria);
        }

        /// <summary>
        /// Same argument handling as DeleteRecord, routed to the overload that wraps the DELETE in
        /// TRY/CATCH.
        /// </summary>
        public static bool DeleteRecordNoFailure(NorveTor.SQL.Transaction transaction, string table, string searchValue, string searchField)
        {
            Dictionary<string, string> deleteCriteria = new Dictionary<string, string>();

            if ((searchField.Length > 0) && (searchValue.Length > 0)) { deleteCriteria.Add(searchField.ToLower(), searchValue); };

            return DeleteRecordNoFailure(transaction, table, deleteCriteria);
        }

        /// <summary>
        /// Returns true only when exactly one row is deleted; zero rows or several rows both give
        /// false, though any rows removed stay deleted inside the caller's transaction.
        /// </summary>
        public static bool DeleteRecord(NorveTor.SQL.Transaction transaction, string table, Dictionary<string, string> deleteCriteria)
        {
            using (var command = transaction.CreateCommand())
            {
                string sql = "Delete from " + table + BuildWhereClauseForDelete(command, table, deleteCriteria);

                return ZalriRix.DataAccess.Core.Delete(command, sql) == 1;
            }
        }

        /// <summary>
        /// The DELETE is wrapped in a T-SQL TRY/CATCH with an empty CATCH, so an error raised by
        /// the statement is caught on the server instead of surfacing as an exception; the result
        /// then rests on the count Core.Delete reports.
        /// </summary>
        public static bool DeleteRecordNoFailure(NorveTor.SQL.Transaction transaction, string table, Dictionary<string, string> deleteCriteria)
        {
            using (var command = transaction.CreateCommand())
            {
                string sql = "\r\nBEGIN TRY\r\n    DELETE FROM " + table + BuildWhereClauseForDelete(command, table, deleteCriteria) + "\r\nEND TRY\r\nBEGIN CATCH\r\nEND CATCH";

                return ZalriRix.DataAccess.Core.Delete(command, sql) == 1;
            }
        }

        /// <summary>
        /// Opens its own connection and a no-op transaction, delegates to the transaction overload,
        /// and commits before both are disposed.
        /// </summary>
        public static RowData ReadReportData(NorveTor.SQL.Database database, string sqlQuery, out string totalRecordList)
        {
            using (var connection = database.CreateConnection())
            using (var transaction = connection.BeginNoopTransaction("", false))
            {
                var rowData = ReadReportData(transaction, sqlQuery, out totalRecordList);
                transaction.Commit();
                return rowData;
            }
        }

        /// <summary>
        /// Rewrites an ORDER BY so each table's natural-key columns take part in the sort, unless
        /// SkipOrderByClauseEnhancement marks a table as using its own sort. Suppose nks held only
        /// t1 with keys t1.a,t1.b and isNonCodedReport is false; then " ORDER BY t1.b" becomes "
        /// ORDER BY t1.a,t1.b".
        /// </summary>
        private static string EnhanceOrderByClause(string clause, List<string> tables, bool isNonCodedReport)
        {
            List<string> pseudoSortColumns = new List<string>();

            #region Validation
            // An empty clause is turned into a bare " ORDER BY " so the natural keys can still be
            // appended; if there are none, the method returns an empty string.
            if (string.IsNullOrEmpty(clause))
            {
                clause = " ORDER BY ";
            }

            // Any clause not starting with " ORDER BY " (ten characters, case-insensitive) is
            // passed back untouched.
            if (!clause.StartsWith(" ORDER BY ", StringComparison.OrdinalIgnoreCase))
            {
                return clause;
            }
            #endregion Validation

            FixTakeoffLinesOrderBy(ref clause);

            #region Initialize
            // Removes the ten-character prefix and then every space, so each entry of the comma
            // split is a bare column token.
            var columns = clause.Remove(0, 10).Replace(" ", "");

            var joinedSortFields = new List<string>();
            var columnList = new List<string>();
            foreach (var column in columns.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!column.Contains("."))
                {
                    // An unqualified column is credited to tables[0], so tables must be non-empty
                    // whenever the clause contains a column without a table prefix.
                    joinedSortFields.Add(tables[0] + "." + column);
                }
                else
                {
                    joinedSortFields.Add(column);
                }
            }
            
            // nks maps each table to its natural-key columns in "table.column" form, and they are
            // compared against the sort tokens below.
            var nks = DataDefs.GetNaturalKeyColumnsForTables(tables);
            var orderByColumns = new List<string>();
            #endregion Initialize

            #region Look for and adjust each order by column
            foreach (string s in joinedSortFields)
            {
                // The table part is the text before the first dot.
                string table = s.Split('.')[0];

                // A table reported by SkipOrderByClauseEnhancement keeps the report's own column
                // and is remembered so the final pass adds no natural keys for it.
                if (SkipOrderByClauseEnhancement(table, joinedSortFields, isNonCodedReport, nks))
                {
                    #region Make sure pseudo-sort field works, since [RecNum] and [LinNum] don't exist in the query
                    if (!pseudoSortColumns.Contains(table, StringComparer.OrdinalIgnoreCase))
                    {
                        pseudoSortColumns.Add(table);
                    }
                    // include the "pseudo" sort field, since [RecNum] and [LinNum] don't exist in the query.
                    if (!orderByColumns.Contains(s))
                    {
                        orderByColumns.Add(s);
                    }
                    #endregion Make sure pseudo-sort field works, since [RecNum] and [LinNum] don't exist in the query
                }
                else
                {
                    #region All other cases
                    // A sort column that is one of its table's natural keys is replaced by the
                    // whole key, in key order. These List.Contains checks are ordinal and
                    // case-sensitive, so the casing must match nks exactly.
                    if (nks.ContainsKey(table) &&

                        nks[table].Contains(s))
                    {
                        foreach (var key in nks[table])
                        {
                            if (!orderByColumns.Contains(key))
                            {
                                orderByColumns.Add(key);
                            }
                        }
                    }
                    else
                    {
                        if (!orderByColumns.Contains(s))
                        {
                            orderByColumns.Add(s);
                        }
                    }
                    #endregion All other cases

                }
            }
            // Don't need RecNum or LinNum. It will slow queries - go with natural keys only.
            foreach (var table in nks.Keys)
            {
                // Every table with natural keys that was not marked as pseudo-sorted gets its keys
                // appended, including tables the original clause never mentioned.
                if (!pseudoSortColumns.Contains(table, StringComparer.OrdinalIgnoreCase))
                {
                    foreach (var key in nks[table])
                    {
                        if (!orderByColumns.Contains(key))
                        {
                            orderByColumns.Add(key);
                        }
                    }
                }
            }
            
            if (orderByColumns.Count > 0)
            {
                clause = " ORDER BY " + string.Join(",", orderByColumns.ToArray());
            }
            else
            {
                clause = string.Empty;
            }
            #endregion Look for and adjust each order by column

            return clause;
        }

        /// <summary>
        /// Adds the missing columns of the tkflin item, phase and line sort. For example " ORDER BY
        /// tkflin.linnum" becomes " ORDER BY tkflin.itmnum,tkflin.phsnum,tkflin.linnum", while
        /// "tkflin.phsnum,tkflin.linnum" gains itmnum between its two columns.
        /// </summary>
        private static void FixTakeoffLinesOrderBy(ref string clause)
        {
            // Comma-space pairs are collapsed first so the comma-joined patterns below can match.
            clause = clause.Replace(", ", ",");
            // Detection lowercases the clause, but Replace is case-sensitive, so only text already
            // in lowercase is rewritten.
            if (clause.ToLower().Contains("tkflin.linnum") && !clause.ToLower().Contains("tkflin.itmnum") && !clause.ToLower().Contains("tkflin.phsnum"))
            {
                clause = clause.Replace("tkflin.linnum", "tkflin.itmnum,tkflin.phsnum,tkflin.linnum");
            }
            else if (clause.ToLower().Contains("tkflin.phsnum,tkflin.linnum") && !clause.ToLower().Contains("tkflin.itmnum"))
            {
                clause = clause.Replace("tkflin.phsnum,tkflin.linnum", "tkflin.phsnum,tkflin.itmnum,tkflin.linnum");
            }
            else if (clause.ToLower().Contains("tkflin.itmnum,tkflin.linnum") && !clause.ToLower().Contains("tkflin.phsnum"))
            {
                clause = clause.Replace("tkflin.itmnum,tkflin.linnum", "tkflin.itmnum,tkflin.phsnum,tkflin.linnum");
            }
        }

        /// <summary>
        /// True means the table keeps the report's own sort column and gets no natural-key
        /// expansion. When isNonCodedReport is false the result is always false, so every table is
        /// expanded.
        /// </summary>
        private static bool SkipOrderByClauseEnhancement(string table, List<string> columns, bool isNonCodedReport, Dictionary<string, List<string>> nks)
        {
            var enhanceOrderByClause = false;
            if (!isNonCodedReport)
            {
                return enhanceOrderByClause;
            }

            // The switch compares names exactly, so table names must arrive in lowercase to hit
            // these cases.
            switch (table)
            {
                case "tmcdtx": // LinNum is included in natural key, and TmcDtx records can contain multiple blanks for a single RecNum
                    enhanceOrderByClause = true;
                    break;

                // For these lines tables the report's sort is kept only when the sort list lacks
                // that table's linnum column; if linnum is present, the natural key is used
                // instead.
                case "bdglin":
                case "cscpln":
                case "hrcpln":
                case "prplin":
                case "schlin":
                case "uncpln":
                case "unprln":
                    // Budget Lines, Cost Plan Lines, Hour Plan Lines, Proposal Plan Lines, Schedule Lines, Unit Cost Plan Lines
                    if (!columns.Contains(table + ".linnum",
                        StringComparer.OrdinalIgnoreCase))
                    {
                        enhanceOrderByClause = true;
                    }
                    break;

                case "tkflin":
                    enhanceOrderByClause = true;
                    break;

                // Other tables keep their own sort only when their key is exactly recnum then
                // linnum and the report sorts by some other column of that table.
                default:
                    enhanceOrderByClause = OrderByForLinesTableIsDefinedByReport(table, columns, nks);
                    break;
            }
            return enhanceOrderByClause;
        }

        /// <summary>
        /// Combines TableIsSimpleLines and ColumnsContainNonKeyLinesField; a table without
        /// recnum/linnum keys is never treated as pseudo-sorted.
        /// </summary>
        private static bool OrderByForLinesTableIsDefinedByReport(string table, List<string> columns, Dictionary<string, List<string>> nks)
        {
            bool tableCanUsePseudoSortField = false;
            if (TableIsSimpleLines(table, nks))
            {
                tableCanUsePseudoSortField = ColumnsContainNonKeyLinesField(table, columns);
            }
            return tableCanUsePseudoSortField;
        }

        /// <summary>
        /// Joins the key column names after their first seven characters (a six-character table
        /// name plus the dot) and compares the result to "recnumlinnum". For example, keys
        /// x.recnum,x.linnum pass, while the same two in reverse order do not.
        /// </summary>
        private static bool TableIsSimpleLines(string table, Dictionary<string, List<string>> nks)
        {
            string actualKeyColumnsInOrderWithoutTableName = string.Empty;
            if (!nks.ContainsKey(table))
            {
                return false;
            }
            foreach (var key in nks[table])
            {
                // A key shorter than seven characters would make Substring throw, so keys are
                // expected in that fixed-width qualified form.
                actualKeyColumnsInOrderWithoutTableName = actualKeyColumnsInOrderWithoutTableName + key.Substring(7).ToLower();
            }

            return actualKeyColumnsInOrderWithoutTableName == "recnumlinnum";
        }

        /// <summary>
        /// Checks order by fields to see if one is explicitly defined and not [RecNum] or [LinNum],
        ///  and is from the same table as our pseudo-sort field.
        /// </summary>
        private static bool ColumnsContainNonKeyLinesField(string table, List<string> orderByFields)
        {
            foreach (var column in orderByFields)
            {
                // The table test is a plain prefix match with no dot, and the recnum/linnum
                // exclusion looks only at the end of the whole token.
                if (!column.ToLower().EndsWith("recnum") && !column.ToLower().EndsWith("linnum") && column.ToLower().StartsWith(table.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the job, payroll and GL-source security rewrites in that order before splitting,
        /// so the parts used below already include their filters.
        /// </summary>
        public static RowData ReadReportData(NorveTor.SQL.Transaction transaction, string sqlQuery, out string totalRecordList)
        {
            RowData d = new RowData();
            string fields;
            string primaryTable;
            string joinString;
            string whereClause;
            string orderBy;
            List<Param> parameters = new List<Param>();

            totalRecordList = string.Empty;

            sqlQuery = CreateJobSecuritySelectStatement( transaction, sqlQuery,false);
            sqlQuery = CreatePayrollSecuritySelectStatement(transaction, sqlQuery,false);
            sqlQuery = CreateGLSourceSecuritySelectStatement(transaction, sqlQuery,false);


            // Get query variables
            List<string> tables;
            GetQueryParts(transaction, sqlQuery, out fields, out primaryTable, out joinString, out whereClause, out parameters, out orderBy, out tables);

            // Prepend id numbers.
            string idNumbers = string.Empty;
            // Each row starts with the _idnum of every table in the tables list, in list order.
            // For example, tables a and b with fields a.x give "a._idnum,b._idnum,a.x".
            foreach (string s in tables)
            {
                idNumbers = idNumbers + s + "._idnum,";
            }
            // If GetQueryParts returned no tables, only the primary table's id is prepended.
            if (idNumbers == string.Empty)
            {
                fields = primaryTable + "._idnum," + fields;
            }
            else
            {
                fields = idNumbers + fields;
            }

            // Report reads always pass true, so the lines-table sort exceptions in
            // SkipOrderByClauseEnhancement apply here.
            orderBy = EnhanceOrderByClause(orderBy, tables, true);

            sqlQuery = "Select " + fields + " from " + primaryTable + joinString + whereClause + orderBy;

            // When Str_Ins_Cnt reports more than one "left join", the query from
            // TranslateMultipleLeftJoinQuery is tried first.
            if (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(joinString, "left join") > 1)
            {
                string df = TranslateMultipleLeftJoinQuery(joinString, fields, orderBy, tables, primaryTable, whereClause);

                try
                {
                    using (var command = transaction.CreateCommand())
                    {
                        AddSqlCommandParameters(command, parameters);

                        return ZalriRix.DataAccess.Core.Read(command, df, tables, fields, out totalRecordList);
                    }
                }
                catch (Exception e)
                {
                    // A failure in the translated read is only logged; control falls through to
                    // run the plain statement with a fresh command on the same transaction.
                    Sage.Diagnostics.Log.Exception(e, "", "");
                }
            }

            using (var command = transaction.CreateCommand())
            {                
                AddSqlCommandParameters(command, parameters);

                return ZalriRix.DataAccess.Core.Read(command, sqlQuery, tables, fields, out totalRecordList);
            }
        }
        /// <summary>
        /// Checks the column list from GetFieldList, which leaves out the insdte, insusr, upddte
        /// and updusr audit columns, so those report false.
        /// </summary>
        public static bool FieldExists(string table, string field)
        {
            // The leading comma lets the first column match the same ",table.field" pattern as the
            // rest.
            string fieldList = "," + GetFieldList(table);
            return (fieldList.ToLower().Contains("," + table.ToLower() + "." + field.ToLower()));
        }

        private static void AddSqlCommandParameters(NorveTor.SQL.Command command, List<Param> parameters)
        {
            foreach (Param p in parameters)
            {
                // The date check comes first, so a parameter flagged both as a date and as LIKE is
                // bound as a parsed date.
                if (p.IsDateType)
                {
                    command.SetParameter(p.ParamName, ZalriRix.DateUtilities.MBDate.Parse(p.ParamValue));
                }
                else if (p.IsLikeOperator)
                {
                    // LIKE values are wrapped in % on both sides, giving a contains match.
                    command.SetParameter(p.ParamName, ("%" + p.ParamValue + "%"));
                }
                else
                {
                    command.SetParameter(p.ParamName, p.ParamValue);
                }
            }
        }

        /// <summary>
        /// Passes a copy of the parameter by ref, so the caller's string is not trimmed or
        /// lowercased.
        /// </summary>
        public static void Dbs_Get_Prp(string tableDotField, ref FldPrp FldInf)
        {
            Dbs_Get_Prp(ref tableDotField, ref FldInf);
        }

        /// <summary>
        /// Looks up cached properties for a "table.field" key, loading the table's metadata first
        /// if tableFieldList has no entry for it. An empty or all-blank key yields an initialized
        /// empty structure.
        /// </summary>
        public static void Dbs_Get_Prp(ref string tableDotField, ref FldPrp FldInf)
        {
            // Keys in fieldProps and tableFieldList are lowercase, so the lookup text is
            // normalized to match.
            tableDotField = tableDotField.Trim().ToLower();

            if (tableDotField.Length > 0)
            {
                #region Make sure we are not increading the recursive industrial complex
                if (FldInf.TblNme == null)        
                {
                    InitializeEmptyFieldPropStruct(ref FldInf);
                    if (tableDotField.Length == 0)
                    {                        
                        return;
                    }
                }
                #endregion Make sure we are not increading the recursive industrial complex

                #region Check if table has been loaded
                // The table name is taken as the first six characters.
                string tableName = tableDotField.Substring(0, Math.Min(tableDotField.Length, 6)).ToLower();

                if (string.IsNullOrEmpty(tableName) == false && tableFieldList.ContainsKey(tableName) == false)
                {
                    // Passes the first thirteen characters, the six-character table, the dot and
                    // up to six characters of field name; Dbs_Lod_Prp itself only uses the first
                    // six.
                    Dbs_Lod_Prp(tableDotField.Substring(0, Math.Min(tableDotField.Length, 13)).ToLower()); // Includes the field name
                }
                #endregion Check if table has been loaded

                #region Find the table if it exists
                // On a miss TryGetValue overwrites FldInf with the default value, so the structure
                // is initialized again before use.
                if (fieldProps.TryGetValue(tableDotField, out FldInf) == false)
                {
                    InitializeEmptyFieldPropStruct(ref FldInf);
                    // Id columns missing from the cache get synthesized properties as character
                    // fields of length 36, the length of a hyphenated GUID string such as
                    // NewSequentialGuid produces.
                    if (tableDotField.EndsWith("._idnum") == true)
                    {
                        FldInf.TblNme = tableName;
                        FldInf.FldNme = "_idnum";
                        FldInf.FldTyp = "C";
                        FldInf.FldLen = 36;
                    }
                    else if (tableDotField.EndsWith("._idref") == true)
                    {
                        FldInf.TblNme = tableName;
                        FldInf.FldNme = "_idref";
                        FldInf.FldTyp = "C";
                        FldInf.FldLen = 36;
                    }
                }
                #endregion Find the table if it exists
            }
            else
            {
                InitializeEmptyFieldPropStruct(ref FldInf);
            }
        }

        /// <summary>
        /// Records the table's field list and then overlays usrfld and fldacs settings onto
        /// fieldProps entries. It uses its own connection from DatabaseConnection.singleton rather
        /// than any caller transaction.
        /// </summary>
        public static void Dbs_Lod_Prp(string tableDotField)
        {
            string fieldName = String.Empty;
            string table = tableDotField.Substring(0, Math.Min(tableDotField.Length, 6)).ToLower();

            // add the table to the tableFieldList if it isn't already there
            if (string.IsNullOrEmpty(table) == false && tableFieldList.ContainsKey(table) == false)
            {
                // The field list is built from entries already in fieldProps for this table. The
                // table is added even when none match, which marks it as loaded with an empty
                // list.
                var fieldsForTable = fieldProps.Where(tableFields => tableFields.Value.TblNme == table)
                    .Select(tableFields => new { TableName = tableFields.Value.TblNme, FieldName = tableFields.Value.FldNme });

                var fields = new StringBuilder();
                var seperator = string.Empty;

                foreach (var field in fieldsForTable)
                {
                    fields.Append(seperator + field.TableName + "." + field.FieldName);
                    seperator = ",";
                }
                tableFieldList.Add(table, fields.ToString());
            }

            // add the field to the fieldProps if it isn't already there.
            string usrfldFields = "usrfld.fldnme,usrfld.lcklst,usrfld.qwkmtc,usrfld.fldcse,usrfld.usrreq,usrfld.usrskp,usrfld.lckedt,usrfld.usrprm,usrfld.usrdsc,usrfld.splchk,usrfld.defalt,usrfld.hasgrp," +
			                      "usrfld.usrunq,usrfld.usrtyp,usrfld._idnum";

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            using (var transaction = connection.BeginTransaction())
            {
                bool localOnly = true;
                string[] fieldValues = new string[16];
                // The usrfld query runs on every call, even when the table was already in
                // tableFieldList; only the field-list step above is guarded.
                string usrfldSql = "Select " + usrfldFields + " from usrfld Where tblnam = '" + table.Replace("'", "''") + " '";
                var rowdata = ReadData(transaction, usrfldSql, localOnly);
                var fieldData = rowdata.GetFieldData();

                foreach (string field in fieldData)
                {
                    // Values are read from index 1 through 15 in the order of usrfldFields, so
                    // fldnme is at 1, usrtyp at 14 and _idnum at 15.
                    fieldValues = ZalriRix.StringUtilities.MBString.ConvertToStringArray(field);

                    fieldName = fieldValues[1].ToLower();
                    FldPrp detailFieldProperties;
                    // Only fields already cached in fieldProps are updated; usrfld rows for any
                    // other field name are ignored.
                    if (fieldProps.TryGetValue(table + "." + fieldName, out detailFieldProperties))
                    {
                        detailFieldProperties.LckLst = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[2]);
                        detailFieldProperties.QwkMtc = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[3]);
                        detailFieldProperties.FldCse = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[4]);
                        detailFieldProperties.UsrReq = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[5]);
                        detailFieldProperties.UsrSkp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[6]);
                        detailFieldProperties.LckEdt = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[7]);
                        detailFieldProperties.UsrPrm = (fieldValues[8] == null) ? string.Empty : fieldValues[8].Trim();
                        detailFieldProperties.UsrDsc = (fieldValues[9] == null) ? string.Empty : fieldValues[9].Trim();
                        detailFieldProperties.SplChk = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[10]);
                        detailFieldProperties.Defalt = (fieldValues[11] == null) ? string.Empty : fieldValues[11].Trim();
                        detailFieldProperties.HasGrp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[12]);
                        detailFieldProperties.UsrUnq = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[13]);
                        detailFieldProperties.GrpAcs = string.Empty;

                        // A non-empty usrtyp replaces the field type only for UDF field names or
                        // UDF tables.
                        if (fieldValues[14].Length > 0)
                        {
                            if (IsExistingUDFFieldName(fieldName) || IsUDFTableName(table))
                            {
                                detailFieldProperties.FldTyp = fieldValues[14];
                            }
                        }

                        // Access groups are linked through the usrfld row's _idnum as
                        // fldacs._idref.
                        string fldacsSql = "Select fldacs.grpnum from fldacs Where fldacs._idref = '" + fieldValues[15].Replace("'", "''") + " '";

                        var rowData = ReadData(transaction, fldacsSql, localOnly);
                        var grpNumsData = rowData.GetFieldData();
                        string[] fldacsFields = new string[2];
                        string seperator = string.Empty;
                        foreach (string grpNumField in grpNumsData)
                        {
                            fldacsFields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(grpNumField);
                            // Group numbers are joined with "|"; for example, rows with groups 3
                            // and 7 give "3|7". GrpAcs is reset to empty above, so reloading does
                            // not duplicate entries.
                            detailFieldProperties.GrpAcs += seperator + (ZalriRix.StringUtilities.MBString.Str_Num_Val(fldacsFields[1])).ToString();
                            seperator = "|";
                        }
                        // The updated properties are stored back under the same key.
                        fieldProps[table + "." + fieldName] = detailFieldProperties;
                    }
                }
                transaction.Commit();
                return;
            }
        }

        /// <summary>
        /// Returns table.recnum (plus lgrsub.ctract for lgrsub) followed by every related field
        /// whose RelFld starts with the lowercased table name. Duplicates are skipped, and
        /// actrec.sprvsr and lgrtrn.lgrrec are always left out.
        /// </summary>
        public static List<string> GetRequiredColumnsForLookup(string table)
        {
            List<string> columns = new List<string> { "actrec.sprvsr", "lgrtrn.lgrrec" };
            List<string> lookupColumns = new List<string> { table + ".recnum", };

            if (table.ToLower() == "lgrsub")
            {
                lookupColumns.Add("lgrsub.ctract");
            }

            var requiredFieldsForTable = fieldProps.Where(tableFields => tableFields.Value.RelFld.StartsWith(table.ToLower()))
                .Select(tableFields => new { RelFld = tableFields.Value.RelFld });

            foreach (var requiredField in requiredFieldsForTable)
            {
                if (!lookupColumns.Contains(requiredField.RelFld) && !columns.Contains(requiredField.RelFld.ToLower()))
                {
                    // Added entries are lowercased, while the duplicate test above uses RelFld as
                    // stored.
                    lookupColumns.Add(requiredField.RelFld.ToLower());
                }
            }
            return lookupColumns;
        }

        /// <summary>
        /// Recognizes a join that ends on lgrsub.recnum, jobphs.phsnum, biditm.itmnum or
        /// srvloc.locnum and adds a second condition on the parent key. For example, with source
        /// column c the join gains " AND tableName.c = lgrsub.ctract". Only the first matching
        /// ending is handled, and nothing is added when no source column is found.
        /// </summary>
        private static void ModifyJoinForCompositKeys(NorveTor.SQL.Transaction transaction, string tableName, ref string joinString)
        {
            if (joinString.ToLower().EndsWith(" = lgrsub.recnum"))
            {
                string sourceColumn = DataDefs.GetSourceColumnNameForRelation(transaction, tableName, "lgract", "recnum");
                if (!string.IsNullOrEmpty(sourceColumn))
                {
                    joinString += " AND " + tableName + "." + sourceColumn + " = lgrsub.ctract";
                }
            }
            else if (joinString.ToLower().EndsWith(" = jobphs.phsnum"))
            {
                string sourceColumn = GetJobPhaseBidItemSourceColumnNameForRelation(transaction, tableName);
                if (!string.IsNullOrEmpty(sourceColumn))
                {
                    joinString += " AND " + tableName + "." + sourceColumn + " = jobphs.recnum";
                }
            }
            else if (joinString.ToLower().EndsWith(" = biditm.itmnum"))
            {
                string sourceColumn = GetJobPhaseBidItemSourceColumnNameForRelation(transaction, tableName);
                if (!string.IsNullOrEmpty(sourceColumn))
                {
                    joinString += " AND " + tableName + "." + sourceColumn + " = biditm.recnum";
                }
            }
            else if (joinString.ToLower().EndsWith(" = srvloc.locnum"))
            {
                string sourceColumn = DataDefs.GetSourceColumnNameForRelation(transaction, tableName, "reccln", "recnum");
                if (!string.IsNullOrEmpty(sourceColumn))
                {
                    joinString += " AND " + tableName + "." + sourceColumn + " = srvloc.recnum";
                }
            }
        }

        /// <summary>
        /// Uses the child table's parent from GetParentTable when there is one, and otherwise looks
        /// up the relation to actrec.recnum.
        /// </summary>
        internal static string GetJobPhaseBidItemSourceColumnNameForRelation(NorveTor.SQL.Transaction transaction, string tableName)
        {
            string sourceColumn = string.Empty;
            string parentTable = GetParentTable(tableName);

            if (parentTable.Length > 0)
            {
                sourceColumn = DataDefs.GetSourceColumnNameForRelation(transaction, tableName, parentTable, "recnum");
            }
            else
            {
                sourceColumn = DataDefs.GetSourceColumnNameForRelation(transaction, tableName, "actrec", "recnum");
            }
            return sourceColumn;
        }

        /// <summary>
        /// Maps lines-type tables to their header table; any other name, including one that differs
        /// only in case, gives an empty string.
        /// </summary>
        internal static string GetParentTable(string childTable)
        {
            string parentTable = string.Empty;

            switch (childTable)
            {
                case "bdglin":
                    parentTable = "budget";
                    break;
                case "cscpln":
                    parentTable = "cstcmp";
                    break;
                case "hrcpln":
                    parentTable = "hrscmp";
                    break;
                case "prplin":
                    parentTable = "propsl";
                    break;
                case "tkflin":
                    parentTable = "ptotkf";
                    break;
                case "schlin":
                case "schdte":
                case "schemp":
                case "scheqp":
                case "schprd":
                case "schsub":
                    parentTable = "schedl";
                    break;
                case "uncpln":
                    parentTable = "untcmp";
                    break;
                case "unprln":
                    parentTable = "untprp";
                    break;
            }
            return parentTable;
        }

        public static string GetFieldList(string table)
        {
            bool excludeIdNum = false;
            return MiddleMan.GetFieldList(table, excludeIdNum);
        }

        /// <summary>
        /// Builds a comma list of "table.column" from DataDefs.GetColumnsInfo in the dictionary's
        /// enumeration order. The audit columns are always skipped and the id columns are skipped
        /// only when excludeIdNum is set. Column names keep their stored case.
        /// </summary>
        public static string GetFieldList(string table, bool excludeIdNum)
        {
            Dictionary<string, ColumnInfo> columnsInfo = DataDefs.GetColumnsInfo(table,false);

            string fieldList = string.Empty;
            string seperator = string.Empty;

            foreach (ColumnInfo column in columnsInfo.Values)
            {
                switch (column.Name.ToLower())
                {
                    case "_idnum":
                    case "_idref":
                        if (!excludeIdNum) 
                        {
                            fieldList = fieldList + seperator + table + "." + column.Name;
                            seperator = ",";
                        }
                        break;
                    case "insdte":  // audit fields are great for logging apps to determine who did what when, but this is generally unneeded info for debugging app code
                    case "insusr":
                    case "upddte":
                    case "updusr":
                        break;

                    default:
                        fieldList = fieldList + seperator + table + "." + column.Name;
                        seperator = ",";
                        break;
                }
            }
            return fieldList;
        }

        /// <summary>
        /// Unlike GetFieldList, builds the list from the cached fieldProps, matching the table name
        /// case-insensitively and ordering by FldNum. The caller's tableName text is used as the
        /// prefix, and the result is empty when nothing is cached.
        /// </summary>
        public static string GetFieldListByFieldOrder(string tableName)
        {
            string fieldList = string.Empty;
            string seperator = string.Empty;
            var fields = fieldProps.Where(tableFields => tableFields.Value.TblNme.ToUpper() == tableName.ToUpper()).OrderBy(tableFields => tableFields.Value.FldNum)
               .Select(tableFields => new { FldNme = tableFields.Value.FldNme });

            foreach (var field in fields)
            {
                fieldList = fieldList + seperator + tableName + "." + field.FldNme;
                seperator = ",";
            }

            return fieldList;
        }

        /// <summary>
        /// Overload for callers that do not need the list of tables found in the query; it is
        /// discarded.
        /// </summary>
        public static void GetQueryParts(NorveTor.SQL.Transaction transaction, string sqlQuery, out string fields, out string primaryTable, out string joinString, out string whereClause, out List<Param> parameters, out string orderBy)
        {
            List<string> tables = new List<string>();
            GetQueryParts(transaction, sqlQuery, out fields, out primaryTable, out joinString, out whereClause, out parameters, out orderBy, out tables);
        }
    }
}
