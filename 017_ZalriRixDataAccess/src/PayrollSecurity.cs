/*
 * Rewrites a SQL query's parts so that employee rows whose employ.admacs column is nonzero are
 * filtered out, and keeps the static lists and flags that per-record access checks read.
 * ModifiedPayrollSecuritySQL is the entry point: queries over an employ table get the filter
 * appended directly, while other queries first gain joins to payrec and then to employ, built from
 * relation data in MiddleMan.fieldProps. The Populate methods must run before any rewrite, because
 * every table and field test reads lists that start empty. HasPayrollAdmin and UserIsPayrollAdmin
 * set the two static flags that HasAccessToEmployeeRecord combines with RestrictedEmployeeList.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.SS.Foundation.FoundationHelpers;
using ZalriRix.StringUtilities;

namespace ZalriRix.DataAccess
{   
    /// <summary>
    /// Holds only static members, so all lists and flags are shared process-wide by every caller
    /// and connection.
    /// </summary>
    public class PayrollSecurity
    {
        /// <summary>
        /// Set by HasPayrollAdmin; stays false until that runs, and while false
        /// HasAccessToEmployeeRecord grants access to every record.
        /// </summary>
        public static bool PayrollAdminExists { get; set; }

        /// <summary>
        /// Set by UserIsPayrollAdmin on each call, so it reflects the last user checked rather than
        /// a particular connection.
        /// </summary>
        public static bool UserHasPayrollAdminRights { get; set; }

        /// <summary>
        /// Returns a rebuilt Select string, or existingSQL unchanged when no employee relation
        /// applies; queryFields, whereClause and orderBy are taken without their keywords, and only
        /// a rewritten result carries the employ.admacs = 0 condition.
        /// </summary>
        public static string ModifiedPayrollSecuritySQL(NorveTor.SQL.Transaction transaction, string existingSQL, string queryFields, string queryTables, string whereClause, string orderBy)
        {
            string newSQL = string.Empty;
            
            // A substring test, so any table list naming employ anywhere, including in a join,
            // takes this branch and never gets the payrec or employ joins added below.
            if (queryTables.ToLower().Contains("employ"))
            {
                // The Select list is captured here, before queryFields is expanded or adjusted
                // below; the adjusted list feeds only the restricted-field test at the next
                // condition.
                newSQL = "Select " + queryFields + " From " + queryTables;

                // Field expansion and qualification happen only when employ is the sole table,
                // compared case-insensitively.
                if (queryTables.ToLower() == "employ")
                {
                    if (queryFields == "*")
                    {
                        queryFields = MiddleMan.GetFieldList("employ", true); 
                    }

                    queryFields = JobSecurity.FixQueryFields(queryFields, "employ");

                    if (whereClause.Length > 0)
                    {
                        whereClause = JobSecurity.FixWhereClause(whereClause.Trim(), "employ");
                    }
                }

                // Both lists are lowercased before the test because the restricted-field checks
                // compare against lowercase names such as employ.lstnme.
                if ((QueryContainsRestrictedField(queryFields.ToLower()))
                    || (WhereClauseContainsRestrictedField(whereClause.ToLower()))
                    || (QueryContainsEmployeeChildTable(queryTables)))
                {
                    // The existing condition is wrapped in parentheses so an Or inside it cannot
                    // bypass the added filter; for example a where clause W becomes (W) And
                    // employ.admacs = 0.
                    if (whereClause.Length > 0)
                    {
                        whereClause = "(" + whereClause + ") And employ.admacs = 0";
                    }
                    else
                    {
                        whereClause = whereClause + "employ.admacs = 0";
                    }
                }

                if (whereClause.Length > 0)
                {
                    newSQL = newSQL + " Where " + whereClause;
                }

                if (orderBy.Length > 0)
                {
                    newSQL = newSQL + " Order By " + orderBy;
                }
            }
            else
            {
                // Non-employ path: payrec header joins go first, then payrec joins, then employ
                // joins, each step reading the table list left by the previous one.
                Dictionary<string, string> headersNeeded = EmployeeRelatedHeaderRelationNeeded(queryTables);
                string firstTables = string.Empty;
                string spaceAndTbl = string.Empty;
                string newJoins = string.Empty;
                bool modifiedHeaderRelations = false;
                
                foreach (KeyValuePair<string, string> header in headersNeeded)
                {
                    bool modified = JobSecurity.ModifySQLForRelationToHeader(header.Key.ToString(), header.Value.ToString(), ref queryFields, queryTables, ref whereClause, ref orderBy, ref firstTables, ref spaceAndTbl, ref newJoins);
                    if (modified)
                    {
                        modifiedHeaderRelations = true;
                    }
                }

                // The table list is replaced only when at least one header relation changed it;
                // otherwise the accumulated pieces would be empty.
                if (modifiedHeaderRelations == true)
                {
                    queryTables = firstTables + newJoins + spaceAndTbl;
                }

                if (PayrollRecordRelationNeeded(queryTables))
                {
                    ModifiedSQLForRelationToPayrollRecordNumber(ref queryFields, ref queryTables, ref whereClause, ref orderBy);
                }

                // Because payrec itself is in PayrollTablesRelatedToEmployee, a table list into
                // which payrec was inserted as a comma-separated entry passes this check and then
                // gets the employ join.
                if (QueryContainsEmployeeChildTable(queryTables))
                {
                    if (ModifiedSQLForRelationToEmployeeNumber(ref queryFields, ref queryTables, ref whereClause, ref orderBy))
                    {
                        newSQL = "Select " + queryFields + " From " + queryTables;
                        if (whereClause.Length > 0)
                        {
                            newSQL = newSQL + " Where " + whereClause;
                        }
                        if (orderBy.Length > 0)
                        {
                            newSQL = newSQL + " Order By " + orderBy;
                        }
                    }
                    else
                    {
                        // No employ join could be built, so the caller's original statement is
                        // returned and any field or table edits made above are dropped.
                        newSQL = existingSQL;
                    }
                }
                else
                {
                    newSQL = existingSQL;
                }
                
            }
            return newSQL;
        }

        /// <summary>
        /// Adds employ to the table list with an inner join from the first employee-related table
        /// and appends employ.admacs = 0; returns false, leaving every ref argument untouched, when
        /// no table relates to employ or the join layout is not handled.
        /// </summary>
        private static bool ModifiedSQLForRelationToEmployeeNumber(ref string queryFields, ref string sqlTbl, ref string whereClause, ref string orderBy)
        {
            //Go find out which tables are joined
            bool modified = false;

            string firstTable = string.Empty;
            string firstJoins = string.Empty;
            string spaceAndTbl = string.Empty;
            string newJoins = string.Empty;

            // IndexOf plus one gives a 1-based position, so 0 means no JOIN keyword anywhere in
            // the table list.
            int where = sqlTbl.ToUpper().IndexOf("JOIN") + 1;
            if (where == 0) //no join here: the first table of the list is the one read, just add join to employ
            {
                // Only the first comma-separated table is inspected in this branch; later tables
                // in the list are never related to employ.
                string originalTbl = sqlTbl.Split(',')[0].Trim();
                string field = GetFieldRelatedToEmployee(originalTbl);
                if (field.Length > 0)
                {
                    string lastField = originalTbl + "." + field;
                    // Trace for a list of emppay whose relation field is f: the result is
                    // emppay,employ,emppay inner join employ on emppay.f = employ.recnum,
                    // repeating the first table so the join attaches to it.
                    sqlTbl = sqlTbl + ",employ," + originalTbl;
                    modified = true;
                    string overrideJoin = CreateJoinForEmployee(lastField);
                    sqlTbl = sqlTbl + overrideJoin;
                    // When a condition exists it is qualified with the table name and left ending
                    // in And so the admacs test can be appended unconditionally after it.
                    if (whereClause.Length > 0)
                    {
                        whereClause = JobSecurity.FixWhereClause(whereClause.Trim(), originalTbl);
                        whereClause = "(" + whereClause + ") And ";
                    }

                    if (queryFields == "*")
                    {
                        queryFields = MiddleMan.GetFieldList(originalTbl, true);
                    }

                    queryFields = JobSecurity.FixQueryFields(queryFields, originalTbl);
                    orderBy = JobSecurity.FixOderByFields(orderBy, originalTbl);
                    
                    whereClause = whereClause + "employ.admacs = 0";
                }
            }
            else if (where > 0) //This will be at least two tables
            {
                // When MBString.Str_Ins_Cnt reports exactly one comma the method gives up and
                // returns false, leaving the query as it was.
                if (MBString.Str_Ins_Cnt(sqlTbl, ",") == 1)
                {
                    return false;
                }

                int inner = sqlTbl.ToLower().IndexOf("inner join") + 1;
                int left = sqlTbl.ToLower().IndexOf("left join") + 1;

                // With both join kinds present the split happens at whichever keyword appears
                // first, so everything before it is the comma list of leading tables and
                // everything from it on is kept verbatim as firstJoins.
                if ((left > 0) && (inner > 0)) //if the sql has both types of join
                {
                    firstJoins = sqlTbl.Substring(Math.Min(left - 1, inner - 1));
                    firstTable = sqlTbl.Substring(0, Math.Min(left - 1, inner - 1)).Trim();
                }
                else if (left > 0)
                {
                    firstJoins = sqlTbl.Substring(left - 1);
                    firstTable = sqlTbl.Substring(0, left - 1).Trim();
                }
                else
                {
                    if (inner == 0)
                    {
                        // Neither inner join nor left join was found although JOIN was, so
                        // JobSecurity.FirstJoinStart locates where the join text begins.
                        inner = JobSecurity.FirstJoinStart(sqlTbl) + 1;
                    }
                    firstJoins = sqlTbl.Substring(inner - 1); //convert to .Net char pos
                    firstTable = sqlTbl.Substring(0, inner - 1);
                }

                string tables = firstTable; //comma delimited table names
                string firstNoSpaceTable = string.Empty;
                int tableLoopLimit = 0;

                // Walks the leading tables; the loop ends only once MBString.Str_Nxt_Stx has
                // consumed tables down to an empty string.
                while (tables.Length > 0)
                {
                    string strThisTable = MBString.Str_Nxt_Stx(ref tables, ",");
                    if (strThisTable.Length > 0)
                    {
                        tableLoopLimit++;
                        // The first table is kept apart and the remaining leading tables, cut
                        // before any repeat of the first table and ending in a comma, become
                        // spaceAndTbl, the middle part of the rebuilt list.
                        if (tableLoopLimit == 1)
                        {
                            firstNoSpaceTable = strThisTable;
                            if (tables.IndexOf(firstNoSpaceTable) > -1)
                            {
                                tables = tables.Substring(0, tables.IndexOf(firstNoSpaceTable));
                            }
                            else
                            {
                                if (!tables.TrimEnd().EndsWith(","))
                                {
                                    tables = tables + ",";
                                }
                            }

                            spaceAndTbl = tables;
                        }

                        string lastField = GetFieldRelatedToEmployee(strThisTable);
                        // employ is added at most once: after the first related table appends
                        // employ, to spaceAndTbl, later tables fail this test and get no further
                        // join.
                        if ((lastField.Length > 0) && (!spaceAndTbl.Contains("employ")))
                        {
                            spaceAndTbl = spaceAndTbl + "employ,";
                            modified = true;
                            string thisField = strThisTable + "." + lastField;
                            string joinToEmployee = CreateJoinForEmployee(thisField);
                            newJoins = newJoins + "," + strThisTable + joinToEmployee;

                            // Guards against a second admacs condition when the where clause
                            // already carries one from an earlier rewrite.
                            if (!whereClause.Contains("employ.admacs"))
                            {
                                if (whereClause.Length > 0)
                                {
                                    whereClause = "(" + whereClause + ") And ";
                                }

                                whereClause = whereClause + "employ.admacs = 0";
                            }
                        }
                    }
                }

                // Rebuilds the list as first table, comma, middle tables plus any added employ,
                // first table again, the original joins, then each new comma-prefixed table with
                // its inner join to employ.
                sqlTbl = firstNoSpaceTable + "," + spaceAndTbl + firstNoSpaceTable + " " + firstJoins + newJoins;
            }

            return modified;
        }

        /// <summary>
        /// Same layout handling as the employ version, but it joins payrec, never adds an admacs
        /// condition, and in the no-join branch leaves the where clause without a trailing And.
        /// </summary>
        private static bool ModifiedSQLForRelationToPayrollRecordNumber(ref string queryFields, ref string sqlTbl, ref string whereClause, ref string orderBy)
        {
            //Go find out which tables are joined
            bool modified = false;

            string firstTable = string.Empty;
            string firstJoins = string.Empty;
            string spaceAndTbl = string.Empty;
            string newJoins = string.Empty;

            int where = sqlTbl.ToUpper().IndexOf("JOIN") + 1;
            if (where == 0) //no join here: the first table of the list is the one read, just add join to payrec
            {
                string originalTbl = sqlTbl.Split(',')[0].Trim();
                string field = GetFieldRelatedToPayrollRecord(originalTbl);
                if (field.Length > 0)
                {
                    string lastField = originalTbl + "." + field;
                    // Trace for a list of dlypyr with relation field f: the result is
                    // dlypyr,payrec,dlypyr inner join payrec on dlypyr.f = payrec.recnum.
                    sqlTbl = sqlTbl + ",payrec," + originalTbl;
                    modified = true;
                    string overrideJoin = CreateJoinForPayrollRecord(lastField);
                    sqlTbl = sqlTbl + overrideJoin;
                    if (whereClause.Length > 0)
                    {
                        whereClause = JobSecurity.FixWhereClause(whereClause.Trim(), originalTbl);
                    }

                    if (queryFields == "*")
                    {
                        queryFields = MiddleMan.GetFieldList(originalTbl, true);
                    }

                    queryFields = JobSecurity.FixQueryFields(queryFields, originalTbl);
                    orderBy = JobSecurity.FixOderByFields(orderBy, originalTbl);
                }
            }
            else if (where > 0) //This will be at least two tables
            {
                if (MBString.Str_Ins_Cnt(sqlTbl, ",") == 1)
                {
                    return false;
                }

                int inner = sqlTbl.ToLower().IndexOf("inner join") + 1;
                int left = sqlTbl.ToLower().IndexOf("left join") + 1;

                if ((left > 0) && (inner > 0)) //if the sql has both types of join
                {
                    firstJoins = sqlTbl.Substring(Math.Min(left - 1, inner - 1));
                    firstTable = sqlTbl.Substring(0, Math.Min(left - 1, inner - 1)).Trim();
                }
                else if (left > 0)
                {
                    firstJoins = sqlTbl.Substring(left - 1);
                    firstTable = sqlTbl.Substring(0, left - 1).Trim();
                }
                else
                {
                    if (inner == 0)
                    {
                        inner = JobSecurity.FirstJoinStart(sqlTbl) + 1;
                    }
                    firstJoins = sqlTbl.Substring(inner - 1); //convert to .Net char pos
                    firstTable = sqlTbl.Substring(0, inner - 1);
                }

                string tables = firstTable; //comma delimited table names
                string firstNoSpaceTable = string.Empty;
                int tableLoopLimit = 0;

                while (tables.Length > 0)
                {
                    string strThisTable = MBString.Str_Nxt_Stx(ref tables, ",");
                    if (strThisTable.Length > 0)
                    {
                        tableLoopLimit++;
                        if (tableLoopLimit == 1)
                        {
                            firstNoSpaceTable = strThisTable;
                            if (tables.IndexOf(firstNoSpaceTable) > -1)
                            {
                                tables = tables.Substring(0, tables.IndexOf(firstNoSpaceTable));
                            }
                            else
                            {
                                if (!tables.TrimEnd().EndsWith(","))
                                {
                                    tables = tables + ",";
                                }
                            }

                            spaceAndTbl = tables;
                        }

                        string lastField = GetFieldRelatedToPayrollRecord(strThisTable);
                        // payrec is joined at most once, through the first leading table that has
                        // a payrec relation field.
                        if ((lastField.Length > 0) && (!spaceAndTbl.Contains("payrec")))
                        {
                            spaceAndTbl = spaceAndTbl + "payrec,";
                            modified = true;
                            string thisField = strThisTable + "." + lastField;
                            string joinToEmployee = CreateJoinForPayrollRecord(thisField);
                            newJoins = newJoins + "," + strThisTable + joinToEmployee;
                        }
                    }
                }

                sqlTbl = firstNoSpaceTable + "," + spaceAndTbl + firstNoSpaceTable + " " + firstJoins + newJoins;
            }

            return modified;
        }

        /// <summary>
        /// Returns true on the first comma-separated entry that starts with employ and is not in
        /// NonRestrictedEmployeeFields; entries must be written as employ.column to match that
        /// list, and the caller passes them lowercased.
        /// </summary>
        private static bool QueryContainsRestrictedField(string queryFields)
        {
            while (queryFields.Length > 0)
            {
                string strTable = MBString.Str_Nxt_Stx(ref queryFields, ",");
                if ((strTable.Length >= 6)
                    && (strTable.Substring(0, 6) == "employ")
                    && (!NonRestrictedEmployeeFields.Contains(strTable)))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool WhereClauseContainsRestrictedField(string whereClause)
        {
            if (whereClause.Length > 0)
            {
                // The clause is split only on spaces, so each token is one word or one qualified
                // column name, possibly with leading parentheses.
                string[] whereFields = whereClause.Split(' ');
                for (int wheres = 0; wheres <= whereFields.GetUpperBound(0); wheres++)
                {
                    if (whereFields[wheres].Length > 6)
                    {
                        if (whereFields[wheres].StartsWith("("))
                        {
                            // For a token opening with a parenthesis, the text after the position
                            // returned by MBString.Str_Ins_TbB is tested, so (employ.lstnme is
                            // checked as employ.lstnme.
                            int parPos = MBString.Str_Ins_TbB(0, whereFields[wheres], "(");
                            if ((parPos + 1) < whereFields[wheres].Length)
                            {
                                string check = whereFields[wheres].Substring(parPos + 1);
                                if ((check.Length >= 6)
                                    && (check.Substring(0, 6).ToLower() == "employ")
                                    && (!NonRestrictedEmployeeFields.Contains(check)))
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            // Only tokens of exactly 13 characters, the length of employ. plus a
                            // six-character column name such as employ.lstnme, are checked in this
                            // branch.
                            if ((whereFields[wheres].Length == 13)
                                && (whereFields[wheres].Substring(0, 6).ToLower() == "employ")
                                && (!NonRestrictedEmployeeFields.Contains(whereFields[wheres])))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// Builds the inner join text from a table.field pair; for example emppay.f yields inner
        /// join employ on emppay.f = employ.recnum.
        /// </summary>
        private static string CreateJoinForEmployee(string tableDotField)
        {
            string overrideJoin = string.Empty;
            string extraDot = " = employ.recnum";
            // The first six characters are taken as the table name, so tableDotField must be at
            // least six characters long or Substring throws; when MiddleMan.IsUDFTableName accepts
            // them the join targets employ._idnum instead.
            if (MiddleMan.IsUDFTableName(tableDotField.Substring(0, 6)))
            {
                extraDot = " = employ._idnum";
            }

            overrideJoin = " inner join employ on " + tableDotField.ToLower() + extraDot;
            return overrideJoin;
        }

        /// <summary>
        /// Mirrors CreateJoinForEmployee but targets payrec.recnum, or payrec._idnum for a name
        /// that MiddleMan.IsUDFTableName accepts.
        /// </summary>
        private static string CreateJoinForPayrollRecord(string tableDotField)
        {
            string overrideJoin = string.Empty;
            string extraDot = " = payrec.recnum";
            if (MiddleMan.IsUDFTableName(tableDotField.Substring(0, 6)))
            {
                extraDot = " = payrec._idnum";
            }
            
            overrideJoin = " inner join payrec on " + tableDotField.ToLower() + extraDot;
            return overrideJoin;
        }

        /// <summary>
        /// Returns the relating column of a table to payrec, or an empty string when none is known,
        /// which callers read as no relation.
        /// </summary>
        private static string GetFieldRelatedToPayrollRecord(string tableName)
        {
            string fieldToRelateOn = string.Empty;

            if (tableName.ToLower() == "payr_u")
            {
                fieldToRelateOn = "_idnum";
            }
            else
            {
                // Takes the first field of the lowercased table whose RelFld is payrec.recnum, in
                // the enumeration order of MiddleMan.fieldProps.
                var relationField = from tableFields in MiddleMan.fieldProps
                                    where tableFields.Value.TblNme == tableName.ToLower() 
                                        && tableFields.Value.RelFld == "payrec.recnum"
                                    select new { tableFields.Value.FldNme };

                foreach (var rec in relationField) 
                {
                    fieldToRelateOn = rec.FldNme;
                    break;
                }
            }
            
            return fieldToRelateOn;
        }

        /// <summary>
        /// Opens a no-op transaction only to run the admin lookup, and returns its inverse; it also
        /// updates UserHasPayrollAdminRights through that lookup.
        /// </summary>
        public static bool IsUserSubjectToPayrollSecurity(NorveTor.SQL.Connection connection, string userName)
        {
            bool isUserSubject = true;
            using (NorveTor.SQL.Transaction tx = connection.BeginNoopTransaction())
            {
                isUserSubject = !UserIsPayrollAdmin(tx, userName);
                tx.Commit();
            }

            return isUserSubject;
        }

        /// <summary>
        /// A user counts as an admin when at least one usrlst row matches the upper-cased, padded
        /// name with pyradm equal to Y, compared in upper case.
        /// </summary>
        public static bool UserIsPayrollAdmin(NorveTor.SQL.Transaction transaction, string userName)
        {
            bool isUserPayrollAdmin = false;
            // The username, padded to 128 characters to match fixed-width stored values, goes to
            // the query as a parameter.
            string adminSql = "Select usrlst.usrnme from usrlst Where UPPER(usrlst.usrnme) = @usrnme And UPPER(usrlst.pyradm) = 'Y'";
            RowData usrlstData;
            using (NorveTor.SQL.Command command = transaction.CreateCommand())
            {
                command.SetParameter("usrnme", MBString.Str_Pad_Wrd(userName.ToUpper(), 128));
                usrlstData = Core.Read(command, adminSql, "usrlst.usrnme");
            }
            if (usrlstData.Count() > 0)
            {
                isUserPayrollAdmin = true;
            }

            // The static flag is overwritten on every call, including with false for a user who is
            // not found.
            UserHasPayrollAdminRights = isUserPayrollAdmin;
            return isUserPayrollAdmin;
        }

        /// <summary>
        /// Public wrapper that supplies a no-op transaction; the result also lands in
        /// PayrollAdminExists.
        /// </summary>
        public static bool HasPayrollAdmin(NorveTor.SQL.Connection connection)
        {
            bool payrollAdminExists = true;
            using (NorveTor.SQL.Transaction tx = connection.BeginNoopTransaction())
            {
                payrollAdminExists = HasPayrollAdmin(tx);
                tx.Commit();
            }

            return payrollAdminExists;
        }

        private static bool HasPayrollAdmin(NorveTor.SQL.Transaction transaction)
        {
            string adminSql = "Select usrnme from usrlst Where UCase$(pyradm) = 'Y '";
            RowData usrlstData;
            // Any returned row means an admin exists; the user name values themselves are not
            // read.
            usrlstData = MiddleMan.ReadData(transaction, adminSql);

            bool hasPayrollAdmin = (usrlstData.Count() > 0);

            PayrollAdminExists = hasPayrollAdmin;

            return hasPayrollAdmin;
        }

        /// <summary>
        /// Lowercase names of tables that carry an employee relation; empty until
        /// PopulatePayrollTablesRelatedToEmployeeList runs.
        /// </summary>
        public static List<string> PayrollTablesRelatedToEmployee = new List<string>();

        /// <summary>
        /// Returns true when any comma-separated entry, lowercased, is in
        /// PayrollTablesRelatedToEmployee; with that list empty it always returns false.
        /// </summary>
        public static bool QueryContainsEmployeeChildTable(string queryTables)
        {
            bool containsEmployeeChildTable = false;
            while (queryTables.Trim().Length > 0)
            {
                string strTable = MBString.Str_Nxt_Stx(ref queryTables, ",");
                if (PayrollTablesRelatedToEmployee.Contains(strTable.ToLower()))
                {
                    containsEmployeeChildTable = true;
                    break;
                }
            }

            return containsEmployeeChildTable;
        }

        /// <summary>
        /// Filled from MiddleMan.fieldProps by PopulatePayrollTablesRelatedToPayrollRecordList;
        /// empty until then.
        /// </summary>
        public static List<string> PayrollTablesRelatedToPayrollRecord = new List<string>();

        /// <summary>
        /// Returns false at once when payrec is already an entry, so a payrec join is never added
        /// twice; otherwise true if any entry is a payrec child table.
        /// </summary>
        public static bool PayrollRecordRelationNeeded(string queryTables)
        {
            bool containsPayrollRecordChildTable = false;
            if (QueryAlreadyContainsPayrollRecordTable(queryTables))
            {
                return false;
            }

            while (queryTables.Trim().Length > 0)
            {
                string strTable = MBString.Str_Nxt_Stx(ref queryTables, ",");
                if (PayrollTablesRelatedToPayrollRecord.Contains(strTable.ToLower()))
                {
                    containsPayrollRecordChildTable = true;
                    break;
                }
            }

            return containsPayrollRecordChildTable;
        }

        private static bool QueryAlreadyContainsPayrollRecordTable(string queryTables)
        {
            while (queryTables.Trim().Length > 0)
            {
                string strTable = MBString.Str_Nxt_Stx(ref queryTables, ",");
                if (strTable.ToLower() == "payrec")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps each table that must first be joined to a header table; the only rule here pairs
        /// tmcdln with payrec when payrec does not appear anywhere in the lowercased list.
        /// </summary>
        private static Dictionary<string, string> EmployeeRelatedHeaderRelationNeeded(string queryTables)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            string lowerTables = queryTables.ToLower();
            while (queryTables.Trim().Length > 0)
            {
                string strTable = MBString.Str_Nxt_Stx(ref queryTables, ",");    
                string currentLowerTable = strTable.ToLower();
                if ((currentLowerTable == "tmcdln")
                    && (!lowerTables.Contains("payrec")))
                {
                    // tmcdln must appear only once in queryTables, since a second Add of the same
                    // key throws ArgumentException.
                    headers.Add("tmcdln","payrec");
                }
            }
            
            return headers;
        }

        /// <summary>
        /// empl_u always relates by _idnum; other tables get a relating field only if they are in
        /// PayrollTablesRelatedToEmployee and have a field whose RelFld is employ.recnum, else the
        /// result is empty.
        /// </summary>
        public static string GetFieldRelatedToEmployee(string tableName)
        {
            string fieldToRelateOn = string.Empty;
            if (tableName.ToLower() == "empl_u")
            {
                fieldToRelateOn = "_idnum";
            }
            else
            {
                if (PayrollTablesRelatedToEmployee.Contains(tableName.ToLower()))
                {
                    var relationField = from tableFields in MiddleMan.fieldProps
                                        where tableFields.Value.TblNme == tableName.ToLower()
                                        && tableFields.Value.RelFld == "employ.recnum"
                                        select new { tableFields.Value.FldNme };

                    foreach (var rec in relationField)
                    {
                        fieldToRelateOn = rec.FldNme;
                        break;
                    }
                }
            }
            return fieldToRelateOn;
        }

        /// <summary>
        /// Clears first, so repeated calls leave one copy of each name; payrec is included, which
        /// lets a payrec join lead on to an employ join.
        /// </summary>
        public static void PopulatePayrollTablesRelatedToEmployeeList()
        {
            PayrollTablesRelatedToEmployee.Clear();
            PayrollTablesRelatedToEmployee.Add("empl_u");
            PayrollTablesRelatedToEmployee.Add("emppay");
            PayrollTablesRelatedToEmployee.Add("empqtd");
            PayrollTablesRelatedToEmployee.Add("empque");
            PayrollTablesRelatedToEmployee.Add("payrec");
            PayrollTablesRelatedToEmployee.Add("dlypyr");
            PayrollTablesRelatedToEmployee.Add("acaemp");
            PayrollTablesRelatedToEmployee.Add("acaind");
            PayrollTablesRelatedToEmployee.Add("alkdom");
            PayrollTablesRelatedToEmployee.Add("empcnt");
            PayrollTablesRelatedToEmployee.Add("emplic");
            PayrollTablesRelatedToEmployee.Add("emphre");
            PayrollTablesRelatedToEmployee.Add("emptrn");
        }

        /// <summary>
        /// Needs MiddleMan.fieldProps loaded first; a table with several fields related to payrec
        /// is added once per field, which Contains tolerates.
        /// </summary>
        public static void PopulatePayrollTablesRelatedToPayrollRecordList()
        {
            PayrollTablesRelatedToPayrollRecord.Clear();

            var relationalTables = from tableFields in MiddleMan.fieldProps
                                where (tableFields.Value.RelFld == "payrec.recnum"
                                || tableFields.Value.RelFld == "payrec._idnum" )

                                    && tableFields.Value.TblNme != "mscfld"
                                    && tableFields.Value.TblNme != "jobcst"
                                    && tableFields.Value.TblNme != "eqpcst"
                                select new { tableFields.Value.TblNme };

            foreach (var tables in relationalTables)
            {
                PayrollTablesRelatedToPayrollRecord.Add(tables.TblNme.ToLower());
            }
        }

        public static List<string> NonRestrictedEmployeeFields = new List<string>();

        /// <summary>
        /// Does not clear the list, so each call appends another copy of every name; Contains still
        /// answers the same.
        /// </summary>
        public static void PopulateNonRestrictedEmployeeFieldList()
        {
            NonRestrictedEmployeeFields.Add("employ._idnum");
            NonRestrictedEmployeeFields.Add("employ.recnum");
            NonRestrictedEmployeeFields.Add("employ.fstnme");
            NonRestrictedEmployeeFields.Add("employ.lstnme");
            NonRestrictedEmployeeFields.Add("employ.midini");
            NonRestrictedEmployeeFields.Add("employ.fulfst");
            NonRestrictedEmployeeFields.Add("employ.fullst");
            NonRestrictedEmployeeFields.Add("employ.status");
            NonRestrictedEmployeeFields.Add("employ.ctynme");
            NonRestrictedEmployeeFields.Add("employ.state_");
            NonRestrictedEmployeeFields.Add("employ.zipcde");
            NonRestrictedEmployeeFields.Add("employ.ncknme");
        }

        /// <summary>
        /// Record numbers of employee rows whose employ.admacs is 1, used by
        /// HasAccessToEmployeeRecord.
        /// </summary>
        public static List<decimal> RestrictedEmployeeList = new List<decimal>();

        public static void PopulateRestrictedEmployeeList(NorveTor.SQL.Connection connection)
        {
            using (NorveTor.SQL.Transaction tx = connection.BeginTransaction())
            {
                PopulateRestrictedEmployeeList(tx);
                tx.Commit();
            }
        }

        /// <summary>
        /// Replaces the list contents: each row from the read is converted by
        /// MBString.ConvertToStringArray, and element 1 is parsed as the record number.
        /// </summary>
        public static void PopulateRestrictedEmployeeList(NorveTor.SQL.Transaction transaction)
        {
            RestrictedEmployeeList.Clear();
            string[] fields = new string[2];
            string firstField = "recnum";
            string SelectStatement = "Select " + firstField + " From employ Where employ.admacs = 1";
            RowData EmployeeData = MiddleMan.ReadData(transaction, SelectStatement);
            List<string> employees = EmployeeData.GetFieldData();
            foreach (string empRecNum in employees)
            {
                fields = MBString.ConvertToStringArray(empRecNum);
                RestrictedEmployeeList.Add(MBString.Str_Num_Val(fields[1]));
            }
        }

        /// <summary>
        /// Skips numbers already present, so the list holds each record at most once when changed
        /// only through this method.
        /// </summary>
        public static void AddEmployeeToRestrictedEmployeeList(decimal employee)
        {
            if (!RestrictedEmployeeList.Contains(employee))
            {
                RestrictedEmployeeList.Add(employee);
            }
        }

        /// <summary>
        /// List.Remove drops only the first match and does nothing when the number is absent.
        /// </summary>
        public static void RemoveEmployeeFromRestrictedEmployeeList(decimal employee)
        {
            RestrictedEmployeeList.Remove(employee);
        }

        /// <summary>
        /// Restriction applies only when an admin exists, the current user lacks admin rights and
        /// the record number is positive; for example, with PayrollAdminExists true,
        /// UserHasPayrollAdminRights false and 42 in the list, record 42 is denied while record 0
        /// is allowed.
        /// </summary>
        public static bool HasAccessToEmployeeRecord(decimal employeeRecord)
        {
            bool hasAccess = false;
            if (PayrollAdminExists
               && !UserHasPayrollAdminRights
               && employeeRecord > 0)
            {
                hasAccess = !RestrictedEmployeeList.Contains(employeeRecord);
            }
            else
            {
                hasAccess = true;
            }

            return hasAccess;
        }
    }
}
