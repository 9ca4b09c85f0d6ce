/*
 * Rewrites SELECT text so that rows are kept only when they join to an actrec row whose usrlst
 * holds the current user between '|' marks, and checks single job numbers against a cached list.
 * ModifiedJobSecuritySQL takes a statement split into field, table, where and order-by text, which
 * is the split GetSQLParts produces. It first joins detail tables to their header tables, then
 * joins actrec through a table related to it, and qualifies bare six-character names with the
 * primary table. All state is static and shared. CurrentUser must be set first, and the table
 * list, flag and job list must be loaded before the checks that read them.
 */
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.DataAccess
{
    public class JobSecurity
    {

        /// <summary>
        /// Lowercase names of tables with a field related to actrec, filled by
        /// PopulateTablesRelatedToJobList; JobRelationNeeded returns false for every table until
        /// that has run.
        /// </summary>
        public static List<string> TablesRelatedToJob = new List<string>();
        /// <summary>
        /// Job record numbers the current user may see, filled by PopulateUserJobList and extended
        /// by AddJobToSecurityList; HasAccessToJobRecord only tests membership, so duplicates do no
        /// harm.
        /// </summary>
        public static List<decimal> UserJobList = new List<decimal>();

        /// <summary>
        /// Qualifies bare field names with primaryTable, e.g. 'jobnum = 5 And (status = 1' becomes
        /// 'jobcst.jobnum = 5 And (jobcst.status = 1' when both fields exist in jobcst; only
        /// six-character names confirmed by MiddleMan.FieldExists are changed, every other word
        /// passes through.
        /// </summary>
        public static string FixWhereClause(string whereClause, string primaryTable)
        {
            // Splitting on single spaces keeps empty entries for runs of spaces, so the rejoin
            // below restores the spacing; only words set off by spaces are seen, so 'jobnum=5' is
            // an eight-character word and stays as written.
            string[] words = whereClause.Split(' ');
            for (int wdCtr = 0; wdCtr <= words.GetUpperBound(0); wdCtr++)
            {
                if (words[wdCtr].Length == 6)
                {
                    if (MiddleMan.FieldExists(primaryTable, words[wdCtr]))
                    {
                        words[wdCtr] = primaryTable + "." + words[wdCtr];
                    }
                }
                else
                {
                    // see if the field begins after an open paren or Ucase$( or upper(
                    if (words[wdCtr].Length > 6)
                    {
                        // openParenLoc serves both as the count of '(' written back (openParenLoc
                        // + 1 of them) and as the position just before the field's first
                        // character.
                        int openParenLoc = MBString.Str_Ins_TbB(0, words[wdCtr], "(");
                        if (words[wdCtr].StartsWith("("))
                        {
                            // Everything after the parenthesis must be exactly the six-character
                            // field, so a word that also carries a closing ')' or a comma is left
                            // as written.
                            if (openParenLoc + 1 < words[wdCtr].Length)
                            {
                                string field = words[wdCtr].Substring(openParenLoc + 1);
                                if (field.Length == 6)
                                {
                                    if (MiddleMan.FieldExists(primaryTable, field))
                                    {
                                        // The word is rebuilt from nothing as the '(' characters
                                        // followed by table.field; nothing else is lost because
                                        // the remainder was exactly the field.
                                        words[wdCtr] = string.Empty;
                                        for (int i = 0; i < openParenLoc + 1; i++)
                                        {
                                            words[wdCtr] += "(";
                                        }

                                        words[wdCtr] += primaryTable + "." + field;
                                    }
                                }
                            }
                        }
                        else if (words[wdCtr].ToUpper().StartsWith("UCASE$(") || words[wdCtr].ToUpper().StartsWith("UPPER("))
                        {
                            int closeParenLoc = words[wdCtr].IndexOf(")");
                            if (closeParenLoc > -1)
                            {
                                string parens = words[wdCtr].Substring(closeParenLoc);
                                if (openParenLoc + 1 < words[wdCtr].Length && closeParenLoc > openParenLoc)
                                {
                                    // The slice length is checked before Trim, and the trimmed
                                    // field must then be exactly six characters, so 'Upper( jobnme
                                    // )', with eight characters between the parentheses, still
                                    // qualifies.
                                    if ((closeParenLoc - openParenLoc - 1) >= 6)
                                    {
                                        string field = words[wdCtr].Substring(openParenLoc + 1, closeParenLoc - openParenLoc - 1).Trim();
                                        if (field.Length == 6)
                                        {
                                            if (MiddleMan.FieldExists(primaryTable, field))
                                            {
                                                // The function name is written back as 'Ucase$(' or
                                                // 'Upper(' whatever casing the input used.
                                                if (words[wdCtr].ToUpper().StartsWith("UCASE$("))
                                                {
                                                    words[wdCtr] = "Ucase$(";
                                                }
                                                else
                                                {
                                                    words[wdCtr] = "Upper(";
                                                }

                                                words[wdCtr] += primaryTable + "." + field + parens;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Rejoins with one space between words; because Split kept empty words, 'a  b' comes
            // back as 'a  b'.
            whereClause = string.Empty;
            string spc = string.Empty;
            for (int wdCtr = 0; wdCtr <= words.GetUpperBound(0); wdCtr++)
            {
                whereClause += spc + words[wdCtr];
                spc = " ";
            }

            return whereClause;
        }

        /// <summary>
        /// Brings actrec into the FROM text through a table that has a field related to it and
        /// appends the usrlst filter for CurrentUser; returns true only when a join was added. On
        /// the no-join path a false result leaves all four arguments as they were.
        /// </summary>
        private static bool ModifiedSQLForRelationToJobNumber
            (
            ref string queryFields,
            ref string sqlTbl,
            ref string whereClause,
            ref string orderBy
            )
        {
            bool retVal = false;
            string tables = string.Empty;
            string unTables = string.Empty;
            string joinList = string.Empty;
            string addJoin = string.Empty;
            // Zero means the FROM text holds no JOIN; the first table of a comma list is the one read.
            int joinInd = sqlTbl.ToUpper().IndexOf("JOIN") + 1;
            if (joinInd == 0)
            {
                // Only the first table of a comma list is tried; later tables never bring in
                // actrec on this path.
                string table = sqlTbl.Split(',')[0].Trim();
                string fldTbl = GetFieldRelatedToJob(table);
                if (fldTbl.Length > 0)
                {
                    string joinFld = table + "." + fldTbl;
                    // E.g. 'jobcst' with related field jobnum becomes 'jobcst,actrec,jobcst inner
                    // join actrec on jobcst.jobnum = actrec.recnum'.
                    sqlTbl = sqlTbl + ",actrec," + table;
                    retVal = true;
                    string joinClause = CreateJoinForJob(joinFld);
                    sqlTbl = sqlTbl + joinClause;
                    // An existing where clause is qualified and parenthesised so the appended
                    // filter applies to all of 'x Or y' rather than only to y.
                    if (whereClause.Length > 0)
                    {
                        whereClause = FixWhereClause(whereClause.Trim(), table);
                        whereClause = "(" + whereClause + ") And ";
                    }

                    // Matches usrlst containing the user name uppercased and enclosed in '|';
                    // single quotes in the name are doubled to keep it inside the SQL literal.
                    whereClause = whereClause + "actrec.usrlst like '%|" + CurrentUser.ToUpper().Replace("'", "''") + "|% '";
                    // '*' is replaced by the table's own field list, so the result names only that
                    // table's columns and not actrec's as well.
                    if (queryFields == "*")
                    {
                        queryFields = MiddleMan.GetFieldList(table, true);
                    }

                    queryFields = FixQueryFields(queryFields, table);
                    orderBy = FixOderByFields(orderBy, table);
                }
            }
            else if (joinInd > 0)
            {
                // A FROM text with exactly one comma is given up on: false is returned with
                // nothing changed.
                if (MBString.Str_Ins_Cnt(sqlTbl, ",") == 1)
                {
                    return false;
                }

                // The join part starts at the earliest "inner join" or "left join", else at the
                // first join of another kind. The plain tables before it are split off on commas.
                int innerJoinInd = sqlTbl.ToLower().IndexOf("inner join");
                int leftJoinInd = sqlTbl.ToLower().IndexOf("left join");
                if (leftJoinInd > -1 && innerJoinInd > -1)
                {
                    joinList = sqlTbl.Substring(Math.Min(leftJoinInd, innerJoinInd));
                    tables = sqlTbl.Substring(0, Math.Min(leftJoinInd, innerJoinInd)).Trim();
                }
                else if (leftJoinInd > -1)
                {
                    joinList = sqlTbl.Substring(leftJoinInd);
                    tables = sqlTbl.Substring(0, leftJoinInd).Trim();
                }
                else
                {
                    if (innerJoinInd == -1)
                    {
                        innerJoinInd = FirstJoinStart(sqlTbl);
                    }
                    joinList = sqlTbl.Substring(innerJoinInd);
                    tables = sqlTbl.Substring(0, innerJoinInd);
                }

                string ustbl = tables;
                string primaryTable = string.Empty;
                int tableCount = 0;
                // Walks the comma-separated tables in front of the join part; the loop depends on
                // Str_Nxt_Stx shortening ustbl through ref and ends when nothing is left.
                while (ustbl.Length > 0)
                {
                    string table = MBString.Str_Nxt_Stx(ref ustbl, ",");
                    if (table.Length > 0)
                    {
                        tableCount++;
                        if (tableCount == 1)
                        {
                            // The first table becomes primary. The rest of the list is cut off
                            // where the primary table's name occurs again; if it does not occur,
                            // the list gets a trailing comma so tables can be appended to it.
                            primaryTable = table;
                            if (ustbl.IndexOf(primaryTable) > -1)
                            {
                                ustbl = ustbl.Substring(0, ustbl.IndexOf(primaryTable));
                            }
                            else
                            {
                                if (!ustbl.TrimEnd().EndsWith(","))
                                {
                                    ustbl += ",";
                                }
                            }

                            // unTables holds the remaining tables, which go between the primary
                            // table and its repeat in the rebuilt FROM text.
                            unTables = ustbl;
                        }

                        string fldTbl = GetFieldRelatedToJob(table);
                        // Only the first table with a field related to actrec adds a join, because
                        // once 'actrec,' is in unTables the later tables are skipped; the filter
                        // is added only if whereClause does not already hold actrec.usrlst.
                        if (fldTbl.Length > 0 && !unTables.Contains("actrec"))
                        {
                            unTables += "actrec,";
                            retVal = true;
                            string joinFld = table + "." + fldTbl;
                            string joinClause = CreateJoinForJob(joinFld);
                            // The join hangs off a repeat of the table name, e.g. ',t inner join
                            // actrec on t.f = actrec.recnum', placed after the existing join part.
                            addJoin += "," + table + joinClause;
                            if (!whereClause.Contains("actrec.usrlst"))
                            {
                                if (whereClause.Length > 0)
                                {
                                    whereClause = "(" + whereClause + ") And ";
                                }

                                whereClause = whereClause + "actrec.usrlst like '%|" + CurrentUser.ToUpper().Replace("'", "''") + "|% '";
                            }
                        }
                    }
                }

                // Also runs when nothing was added. E.g. primary 'a', unTables 'b,actrec,' and
                // join part 'inner join c on …' give 'a,b,actrec,a inner join c on …' followed by
                // addJoin.
                sqlTbl = primaryTable + "," + unTables + primaryTable + " " + joinList + addJoin;
            }

            return retVal;
        }

        /// <summary>
        /// True when the property record that Dbs_Get_Prp fills for the field has ScnRel zero;
        /// ModifySQLForRelationToHeader then uses a left join for the header.
        /// </summary>
        public static bool NeedsLeftJoin(string tableDotField)
        {
            MiddleMan.FldPrp fldPrp = new MiddleMan.FldPrp();
            MiddleMan.Dbs_Get_Prp(ref tableDotField, ref fldPrp);
            return (fldPrp.ScnRel == 0);
        }        

        /// <summary>
        /// Joins addedTable (the header) to existingTable (its detail) and reports whether it did.
        /// tableList, joinList and primaryTable carry the FROM text being built, so later calls
        /// extend those lists instead of parsing sqlTbl again; primaryTable is emptied on entry.
        /// </summary>
        public static bool ModifySQLForRelationToHeader
            (
            string existingTable,
            string addedTable,
            ref string queryFields,
            string sqlTbl,
            ref string whereClause,
            ref string orderBy,
            ref string tableList,
            ref string joinList,
            ref string primaryTable
            )
        {
            bool retVal = false;
            string tables = string.Empty;
            string unTables = string.Empty;
            string addJoin = string.Empty;
            primaryTable = string.Empty;

            // If addedTable's name already occurs anywhere in sqlTbl, even inside a longer name,
            // nothing is done and false is returned.
            if (!sqlTbl.Contains(addedTable))
            {
                retVal = true;
                int joinInd = sqlTbl.ToUpper().IndexOf("JOIN") + 1;
                // First call on a FROM text without joins: existingTable becomes primary and the
                // header is joined straight to it; tableList then ends with a comma, e.g.
                // 'lgrtrn,jobcst,'.
                if (joinInd == 0 && joinList.Length == 0)
                {
                    primaryTable = existingTable;
                    tableList = primaryTable + "," + addedTable + ",";
                    string relatedField = string.Empty;
                    // The key is _idnum for UDF tables, lgrrec for lgrtrn and recnum otherwise,
                    // with the same column name on the header side, e.g. ' inner join jobcst on
                    // lgrtrn.lgrrec = jobcst.lgrrec', or a left join when NeedsLeftJoin says so.
                    if (MiddleMan.IsUDFTableName(primaryTable))
                    {
                        joinList = " inner join " + addedTable + " on " + primaryTable + "._idnum = " + addedTable + "._idnum";
                    }
                    else
                    {
                        if (primaryTable.ToLower() == "lgrtrn")
                        {
                            relatedField = "lgrrec";
                        }
                        else
                        {
                            relatedField = "recnum";
                        }
                        string joinFld = primaryTable + "." + relatedField;
                        bool needLeftJoin = NeedsLeftJoin(joinFld);
                        joinList = CreateJoinForHeader(joinFld, addedTable, relatedField, needLeftJoin);
                    }

                    // Bare six-character names are qualified with the primary table; unlike the
                    // job path, the where clause is neither parenthesised nor extended here.
                    if (whereClause.Length > 0)
                    {
                        whereClause = FixWhereClause(whereClause.Trim(), primaryTable);
                    }

                    if (queryFields == "*")
                    {
                        queryFields = MiddleMan.GetFieldList(primaryTable, true);
                    }

                    queryFields = FixQueryFields(queryFields, primaryTable);
                    orderBy = FixOderByFields(orderBy, primaryTable);
                }
                else
                {
                    // Exactly one comma in sqlTbl returns false, leaving everything as it was
                    // except primaryTable, which is already empty.
                    if (MBString.Str_Ins_Cnt(sqlTbl, ",") == 1)
                    {
                        return false;
                    }

                    string usedTables;
                    // sqlTbl is split, as in ModifiedSQLForRelationToJobNumber, only when no
                    // earlier call has built a join list or table list; otherwise those lists are
                    // reused and sqlTbl is not read.
                    if (joinList.Length == 0 && tableList.Length == 0)
                    {
                        int innerJoinInd = sqlTbl.ToLower().IndexOf("inner join");
                        int leftJoinInd = sqlTbl.ToLower().IndexOf("left join");
                        if (leftJoinInd > -1 && innerJoinInd > -1)
                        {
                            joinList = sqlTbl.Substring(Math.Min(leftJoinInd, innerJoinInd));
                            tables = sqlTbl.Substring(0, Math.Min(leftJoinInd, innerJoinInd)).Trim();
                        }
                        else if (leftJoinInd > -1)
                        {
                            joinList = sqlTbl.Substring(leftJoinInd);
                            tables = sqlTbl.Substring(0, leftJoinInd).Trim();
                        }
                        else
                        {
                            if (innerJoinInd == -1)
                            {
                                innerJoinInd = FirstJoinStart(sqlTbl);
                            }
                            joinList = sqlTbl.Substring(innerJoinInd);
                            tables = sqlTbl.Substring(0, innerJoinInd);
                        }

                        joinList = " " + joinList;
                        usedTables = tables;
                    }
                    else
                    {
                        joinList = " " + joinList;
                        usedTables = tableList;
                        tables = tableList;
                    }

                    int tableCount = 0;
                    // Same walk as on the job path: the first table becomes primary, and the rest
                    // is cut at its repeat or given a trailing comma.
                    while (usedTables.Length > 0)
                    {
                        string table = MBString.Str_Nxt_Stx(ref usedTables, ",");
                        if (table.Length > 0)
                        {
                            tableCount++;
                            if (tableCount == 1)
                            {
                                primaryTable = table;
                                if (usedTables.IndexOf(primaryTable) > -1)
                                {
                                    usedTables = usedTables.Substring(0, usedTables.IndexOf(primaryTable));
                                }
                                else
                                {
                                    if (!usedTables.TrimEnd().EndsWith(","))
                                    {
                                        usedTables += ",";
                                    }
                                }

                                unTables = usedTables;
                            }

                            // A join is added only at the table that matches existingTable,
                            // ignoring case, and only once per addedTable; this path always uses
                            // an inner join and does not ask NeedsLeftJoin.
                            if (table.ToLower() == existingTable.ToLower() && !unTables.Contains(addedTable))
                            {
                                unTables += addedTable + ",";
                                string relatedField = string.Empty;
                                if (MiddleMan.IsUDFTableName(table))
                                {
                                    relatedField = "_idnum";
                                }
                                else if (table.ToLower() == "lgrtrn")
                                {
                                    relatedField = "lgrrec";
                                }
                                else
                                {
                                    relatedField = "recnum";
                                }
                                string joinFld = existingTable + "." + relatedField;
                                string joinClause = CreateJoinForHeader(joinFld, addedTable, relatedField, false);
                                // E.g. ',apivln inner join acpinv on apivln.recnum =
                                // acpinv.recnum', attached to a repeat of the detail table.
                                addJoin += "," + table + joinClause;
                            }
                        }
                    }
                    // The added joins follow the existing join part, and tableList is rebuilt from
                    // the primary table and the remaining tables, including each added header.
                    joinList = joinList + addJoin;
                    tableList = primaryTable + "," + unTables;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Set by IsUserSubjectToJobLevelSecurity; while it is false, HasAccessToJobRecord and
        /// NoJobSecurityAccessToCostRecordsForTransaction allow everything.
        /// </summary>
        public static bool UserSubjectToJobSecurity { get; set; }

        /// <summary>
        /// The user name put into every usrlst filter; it must be set before any SQL is built or
        /// loaded, because ToUpper on null throws.
        /// </summary>
        public static string CurrentUser { get; set; }

        /// <summary>
        /// Returns the statement rebuilt from its parts with the job filter added, or existingSQL
        /// unchanged when no table calls for it. If actrec is already named, only the filter is
        /// added; otherwise header joins come first, then the job join.
        /// </summary>
        public static string ModifiedJobSecuritySQL(Transaction transaction, string existingSQL, string queryFields,
            string queryTables, string whereClause, string orderBy)
        {
            string modifiedSQL = string.Empty;
            // A substring test on the lowercased table text, so any name containing actrec counts.
            if (queryTables.ToLower().Contains("actrec"))
            {
                modifiedSQL = "Select " + queryFields + " From " + queryTables;
                if (whereClause.Length > 0)
                {
                    // The caller's clause is parenthesised before And, e.g. 'a=1 Or b=2' becomes
                    // '(a=1 Or b=2) And actrec.usrlst like …'.
                    whereClause = "(" + whereClause + ") And actrec.usrlst like '%|" + CurrentUser.ToUpper().Replace("'", "''") + "|% '";
                }
                else
                {
                    whereClause = whereClause + "actrec.usrlst like '%|" + CurrentUser.ToUpper().Replace("'", "''") + "|% '";
                }

                if (whereClause.Length > 0)
                {
                    modifiedSQL = modifiedSQL + " Where " + whereClause;
                }

                if (orderBy.Length > 0)
                {
                    modifiedSQL = modifiedSQL + " Order By " + orderBy;
                }
            }
            else
            {
                // Each detail table mapped to a header gets one call; the three locals pass their
                // values from call to call through ref, so each call builds on what the earlier
                // ones added.
                Dictionary<string, string> headerRelations = JobRelatedHeaderRelationNeeded(queryTables);
                string primaryTable = string.Empty;
                string tableList = string.Empty;
                string addedJoins = string.Empty;
                bool retVal = false;
                foreach (KeyValuePair<string, string> relation in headerRelations)
                {
                    bool addedRelation = ModifySQLForRelationToHeader(relation.Key.ToString(), relation.Value.ToString(),
                        ref queryFields, queryTables, ref whereClause, ref orderBy, ref primaryTable, ref tableList, ref addedJoins);
                    if (addedRelation)
                    {
                        retVal = true;
                    }
                }

                // queryTables is replaced only if some call added a join, and then with the three
                // locals joined in the order written here.
                if (retVal)
                {
                    queryTables = primaryTable + addedJoins + tableList;
                }

                // The job step works on the possibly rebuilt table text; when it adds nothing, the
                // caller's original statement is returned and any header joins are dropped.
                if (JobRelationNeeded(queryTables))
                {
                    bool modSQL = ModifiedSQLForRelationToJobNumber(ref queryFields, ref queryTables, ref whereClause, ref orderBy);
                    if (modSQL)
                    {
                        modifiedSQL = "Select " + queryFields + " From " + queryTables;
                        if (whereClause.Length > 0)
                        {
                            modifiedSQL = modifiedSQL + " Where " + whereClause;
                        }

                        if (orderBy.Length > 0)
                        {
                            modifiedSQL = modifiedSQL + " Order By " + orderBy;
                        }
                    }
                    else
                    {
                        modifiedSQL = existingSQL;
                    }
                }
                else
                {
                    modifiedSQL = existingSQL;
                }
            }

            return modifiedSQL;
        }

        /// <summary>
        /// Runs the check inside a no-op transaction opened on connection, then commits it.
        /// </summary>
        public static bool IsUserSubjectToJobLevelSecurity(Connection connection, string userName)
        {
            bool retVal = false;
            using (Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                retVal = IsUserSubjectToJobLevelSecurity(transaction, userName);
                transaction.Commit();
            }

            return retVal;
        }

        public static bool IsUserSubjectToJobLevelSecurity(Transaction transaction, string userName)
        {
            bool retVal = false;
            // Without a jobscr field in usrlst, returns false and leaves UserSubjectToJobSecurity
            // at its earlier value.
            if (!MiddleMan.FieldExists("usrlst", "jobscr"))
            {
                return false;
            }
            const char quote = (char)39;
            // The name is uppercased, passed through Str_Pad_Wrd with 128, has its quotes doubled
            // and gets a trailing space inside the literal; jobscr is compared with 'Y '
            // uppercased.
            string sql = "Select usrnme from usrlst Where UCase$(usrnme) = " + quote + MBString.Str_Pad_Wrd(userName.ToUpper(), 128).Replace("'", "''") + " " + quote + " And UCase$(jobscr) = " + quote + "Y " + quote;
            string[] tmpArray = new string[2];
            RowData rows = MiddleMan.ReadData(transaction, sql);
            // Any matching row makes the user subject; the result is also stored in
            // UserSubjectToJobSecurity.
            if (rows.Count() > 0)
            {
                retVal = true;
            }

            UserSubjectToJobSecurity = retVal;
            return retVal;
        }

        /// <summary>
        /// True as soon as one comma-separated table, lowercased, is in TablesRelatedToJob;
        /// queryTables is the method's own copy, so using it up with Str_Nxt_Stx leaves the
        /// caller's string as it was.
        /// </summary>
        public static bool JobRelationNeeded(string queryTables)
        {
            bool retVal = false;
            string tableToUse;
            while (queryTables.Trim().Length > 0)
            {
                tableToUse = MBString.Str_Nxt_Stx(ref queryTables, ",");

                if (TablesRelatedToJob.Contains(tableToUse.ToLower()))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Maps each detail table in queryTables (the key) to the header table it needs joined (the
        /// value). A table is skipped when its header's name already appears anywhere in the list.
        /// </summary>
        public static Dictionary<string, string> JobRelatedHeaderRelationNeeded(string queryTables)
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();
            // Lowercased once, so each header check is a case-insensitive substring test against
            // the whole text, join part included.
            string fullTableList = queryTables.ToLower();
            string tableToUse;
            while (queryTables.Trim().Length > 0)
            {
                tableToUse = MBString.Str_Nxt_Stx(ref queryTables, ",");
                // Unlisted tables add nothing; Dictionary.Add throws ArgumentException if the same
                // detail table is named twice while its header is missing.
                switch (tableToUse.ToLower())
                {
                    case "apivln":                        
                        if (!fullTableList.Contains("acpinv"))
                        {
                            retVal.Add("apivln", "acpinv");
                        }
                        break;
                    case "acpi_u":
                        if (!fullTableList.Contains("acpinv"))
                        {
                            retVal.Add("acpi_u", "acpinv");
                        }
                        break;
                    case "arivln":
                        if (!fullTableList.Contains("acrinv"))
                        {
                            retVal.Add("arivln", "acrinv");
                        }
                        break;
                    case "acri_u":
                        if (!fullTableList.Contains("acrinv"))
                        {
                            retVal.Add("acri_u", "acrinv");
                        }
                        break;
                    case "bdglin":
                        if (!fullTableList.Contains("budget"))
                        {
                            retVal.Add("bdglin", "budget");
                        }
                        break;
                    case "budg_u":
                        if (!fullTableList.Contains("budget"))
                        {
                            retVal.Add("budg_u", "budget");
                        }
                        break;
                    case "lgrtrn":
                        if (!fullTableList.Contains("jobcst"))
                        {
                            retVal.Add("lgrtrn", "jobcst");
                        }
                        break;
                    case "glbvar":
                        if (!fullTableList.Contains("ptotkf"))
                        {
                            retVal.Add("glbvar", "ptotkf");
                        }
                        break;
                    // lgtnln needs lgrtrn as its header, and lgrtrn in turn needs jobcst unless
                    // that is present, so two entries can be added; when lgrtrn is already listed,
                    // its own case supplies the jobcst entry.
                    case "lgtnln":
                        if (!fullTableList.Contains("lgrtrn"))
                        {
                            retVal.Add("lgtnln", "lgrtrn");
                            if (!fullTableList.Contains("jobcst"))
                            {
                                retVal.Add("lgrtrn", "jobcst");
                            }                                
                        }
                        break;
                    case "prplin":
                        if (!fullTableList.Contains("propsl"))
                        {
                            retVal.Add("prplin", "propsl");
                        }
                        break;
                    case "prop_u":
                        if (!fullTableList.Contains("propsl"))
                        {
                            retVal.Add("prop_u", "propsl");
                        }
                        break;
                    case "rcapln":
                        if (!fullTableList.Contains("rccpay"))
                        {
                            retVal.Add("rcapln", "rccpay");
                        }
                        break;
                    case "rcarln":
                        if (!fullTableList.Contains("rccrec"))
                        {
                            retVal.Add("rcarln", "rccrec");
                        }
                        break;
                    case "rcctrn":
                        if (!fullTableList.Contains("rccjob"))
                        {
                            retVal.Add("rcctrn", "rccjob");
                        }
                        break;
                    case "rctnln":
                        if (!fullTableList.Contains("rccjob"))
                        {
                            retVal.Add("rctnln", "rccjob");
                        }
                        break;
                    case "schdte":
                        if (!fullTableList.Contains("schedl"))
                        {
                            retVal.Add("schdte", "schedl");
                        }
                        break;
                    case "sche_u":
                        if (!fullTableList.Contains("schedl"))
                        {
                            retVal.Add("sche_u", "schedl");
                        }
                        break;
                    case "schlin":
                        if (!fullTableList.Contains("schedl"))
                        {
                            retVal.Add("schlin", "schedl");
                        }
                        break;
                    case "scheqp":
                        if (!fullTableList.Contains("schedl"))
                        {
                            retVal.Add("scheqp", "schlin");
                        }
                        break;
                    case "schemp":
                        if (!fullTableList.Contains("schedl"))
                        {
                            retVal.Add("schemp", "schlin");
                        }
                        break;
                    case "schprd":
                        if (!fullTableList.Contains("schedl"))
                        {
                            retVal.Add("schprd", "schlin");
                        }
                        break;
                    case "schsub":
                        if (!fullTableList.Contains("schedl"))
                        {
                            retVal.Add("schsub", "schlin");
                        }
                        break;
                    case "srvlin":
                        if (!fullTableList.Contains("srvinv"))
                        {
                            retVal.Add("srvlin", "srvinv");
                        }
                        break;
                    case "srvi_u":
                        if (!fullTableList.Contains("srvinv"))
                        {
                            retVal.Add("srvi_u", "srvinv");
                        }
                        break;
                    case "srvsch":
                        if (!fullTableList.Contains("srvinv"))
                        {
                            retVal.Add("srvsch", "srvinv");
                        }
                        break;
                    case "tkflin":
                        if (!fullTableList.Contains("ptotkf"))
                        {
                            retVal.Add("tkflin", "ptotkf");
                        }
                        break;
                    case "ptot_u":
                        if (!fullTableList.Contains("ptotkf"))
                        {
                            retVal.Add("ptot_u", "ptotkf");
                        }
                        break;
                    case "unprln":
                        if (!fullTableList.Contains("untprp"))
                        {
                            retVal.Add("unprln", "untprp");
                        }
                        break;
                    case "untp_u":
                        if (!fullTableList.Contains("untprp"))
                        {
                            retVal.Add("untp_u", "untprp");
                        }
                        break;
                    case "untlin":
                        if (!fullTableList.Contains("untbll"))
                        {
                            retVal.Add("untlin", "untbll");
                        }
                        break;
                    case "untb_u":
                        if (!fullTableList.Contains("untbll"))
                        {
                            retVal.Add("untb_u", "untbll");
                        }
                        break;
                }                
            }

            return retVal;
        }

        /// <summary>
        /// Splits at the first SELECT, FROM, WHERE and ORDER BY, found as plain substrings without
        /// regard to case, so a keyword inside a name also splits there. E.g. 'Select a,b From t
        /// Where x=1 Order By a' gives 'a,b', 't', 'x=1' and 'a'. Text that does not begin with
        /// SELECT, or lacks FROM, leaves all four outputs empty.
        /// </summary>
        public static void GetSQLParts(string existingSQL,
            out string queryFields, out string queryTables, out string whereClause, out string orderBy)
        {
            queryFields = string.Empty;
            queryTables = string.Empty;
            whereClause = string.Empty;
            orderBy = string.Empty;
            string restSQL = existingSQL;
            int operInd = restSQL.ToUpper().IndexOf("SELECT") + 1;
            if (operInd == 1)
            {
                restSQL = restSQL.Substring(6).Trim();
                operInd = restSQL.ToUpper().IndexOf("FROM") + 1;
                if (operInd > 0)
                {
                    queryFields = restSQL.Substring(0, operInd - 1).Trim();
                    // operInd is one past FROM's index, so operInd + 3 skips its four letters.
                    restSQL = restSQL.Substring(operInd + 3).Trim();
                    operInd = restSQL.ToUpper().IndexOf("WHERE") + 1;
                    if (operInd > 0)
                    {
                        queryTables = restSQL.Substring(0, operInd - 1).Trim();
                        // Likewise operInd + 4 skips the five letters of WHERE.
                        restSQL = restSQL.Substring(operInd + 4).Trim();
                    }
                    else
                    {
                        // Without WHERE, ORDER BY stays in restSQL, so the step below still finds
                        // it and the where clause comes out empty.
                        operInd = restSQL.ToUpper().IndexOf("ORDER BY") + 1;
                        if (operInd > 0)
                        {
                            queryTables = restSQL.Substring(0, operInd - 1).Trim();
                            restSQL = restSQL.Substring(operInd - 1).Trim();
                        }
                        else
                        {
                            queryTables = restSQL;
                            restSQL = "";
                        }
                    }

                    operInd = restSQL.ToUpper().IndexOf("ORDER BY") + 1;
                    if (operInd > 0)
                    {
                        whereClause = restSQL.Substring(0, operInd - 1).Trim();
                        // operInd + 7 skips the eight characters of ORDER BY.
                        orderBy = restSQL.Substring(operInd + 7).Trim();
                    }
                    else
                    {
                        whereClause = restSQL;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the pieces that are six characters after trimming and prefixes each with
        /// primaryTable, dropping the rest, e.g. 'jobnum, count(*), jobnme' with jobcst gives
        /// 'jobcst.jobnum,jobcst.jobnme'. If no piece qualifies the input comes back unchanged, so
        /// '*' stays '*'. No check is made that the field exists.
        /// </summary>
        public static string FixQueryFields(string queryFields, string primaryTable)
        {
            string withFields = queryFields;
            string fixedFields = string.Empty;
            string comma = string.Empty;
            while (withFields.Length > 0)
            {
                string field = MBString.Str_Nxt_Stx(ref withFields, ",");
                if (field.Trim().Length == 6)
                {
                    fixedFields += comma + primaryTable + "." + field.Trim();
                    comma = ",";
                }
            }

            if (fixedFields.Length > 0)
            {
                queryFields = fixedFields;
            }

            return queryFields;
        }

        /// <summary>
        /// Same as FixQueryFields for order-by text, but the direction is kept, e.g. 'jobnum desc,
        /// x' with jobcst gives 'jobcst.jobnum desc'.
        /// </summary>
        public static string FixOderByFields(string orderBy, string primaryTable)
        {
            string withFields = orderBy;
            string fixedFields = string.Empty;
            string comma = string.Empty;
            while (withFields.Length > 0)
            {
                string field = MBString.Str_Nxt_Stx(ref withFields, ",");
                string dirtn = string.Empty;
                // Substring tests: any text after ' asc' or ' desc' is dropped with it, and the
                // direction is written back in lowercase.
                if (field.ToLower().Contains(" asc"))
                {
                    field = field.Substring(0, field.ToLower().IndexOf(" asc"));
                    dirtn = " asc";
                }

                if (field.ToLower().Contains(" desc"))
                {
                    field = field.Substring(0, field.ToLower().IndexOf(" desc"));
                    dirtn = " desc";
                }

                if (field.Trim().Length == 6)
                {
                    fixedFields += comma + primaryTable + "." + field.Trim() + dirtn;
                    comma = ",";
                }
            }

            if (fixedFields.Length > 0)
            {
                orderBy = fixedFields;
            }

            return orderBy;
        }

        /// <summary>
        /// Returns the first field in MiddleMan.fieldProps that belongs to tableName (compared in
        /// lowercase) and relates to actrec.recnum, or empty when there is none; actr_u always
        /// gives _idnum. Which field counts as first follows fieldProps' enumeration order. An
        /// empty result makes the callers add no job join.
        /// </summary>
        public static string GetFieldRelatedToJob(string tableName)
        {
            string fldTbl = string.Empty;
            if (tableName.ToLower() == "actr_u")
            {
                fldTbl = "_idnum";
            }
            else
            {
                var getField = from tableFields in MiddleMan.fieldProps
                               where tableFields.Value.TblNme == tableName.ToLower() &&
                               (tableFields.Value.RelFld == "actrec.recnum")
                               select new
                               {
                                   fldNme = tableFields.Value.FldNme
                               };

                foreach (var item in getField)
                {
                    fldTbl = item.fldNme;
                    break;
                }
            }

            return fldTbl;
        }

        /// <summary>
        /// Same lookup and result as the overload without a transaction.
        /// </summary>
        public static string GetFieldRelatedToJob(Transaction transaction, string tableName)
        {
            string fldTbl = string.Empty;
            if (tableName.ToLower() == "actr_u")
            {
                fldTbl = "_idnum";
            }
            else
            {
                var getField = from tableFields in MiddleMan.fieldProps
                               where tableFields.Value.TblNme == tableName.ToLower() &&
                               (tableFields.Value.RelFld == "actrec.recnum")
                               select new
                               {
                                   fldNme = tableFields.Value.FldNme
                               };

                foreach (var item in getField)
                {
                    fldTbl = item.fldNme;
                    break;
                }
            }

            return fldTbl;
        }

        /// <summary>
        /// Rebuilds TablesRelatedToJob: each field that relates to actrec.recnum or actrec._idnum,
        /// outside mscfld, adds its table in lowercase, so a table appears once per such field.
        /// </summary>
        public static void PopulateTablesRelatedToJobList()
        {
            TablesRelatedToJob.Clear();
            var distinctTbls = from tableFields in MiddleMan.fieldProps
                               where ((tableFields.Value.RelFld == "actrec.recnum" ||
                               tableFields.Value.RelFld == "actrec._idnum") &&
                               tableFields.Value.TblNme != "mscfld")
                               select new
                               {
                                   TblNme = tableFields.Value.TblNme
                               };

            foreach (var tbl in distinctTbls)
            {
                TablesRelatedToJob.Add(tbl.TblNme.ToLower());
            }
        }

        /// <summary>
        /// Wraps the Transaction overload in a new transaction on connection and commits it.
        /// </summary>
        public static void PopulateUserJobList(Connection connection)
        {
            using (Transaction transaction = connection.BeginTransaction())
            {
                PopulateUserJobList(transaction);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Replaces UserJobList with the recnum of each actrec row whose usrlst holds CurrentUser
        /// between '|' marks, the same test the SQL filters use; element 1 of each converted row is
        /// read as the number.
        /// </summary>
        public static void PopulateUserJobList(Transaction transaction)
        {
            UserJobList.Clear();
            string[] tmpArray = new string[2];
            string relatedFieldName = string.Empty;
            relatedFieldName = "recnum";

            string sql = "Select " + relatedFieldName + " From actrec Where actrec.usrlst like '%|" + CurrentUser.ToUpper().Replace("'", "''") + "|% '";
            RowData rows = MiddleMan.ReadData(transaction, sql);
            List<string> readData = rows.GetFieldData();
            foreach (string row in readData)
            {
                tmpArray = MBString.ConvertToStringArray(row);
                UserJobList.Add(MBString.Str_Num_Val(tmpArray[1]));
            }
        }

        /// <summary>
        /// Appends without a duplicate check.
        /// </summary>
        public static void AddJobToSecurityList(decimal job)
        {
            UserJobList.Add(job);
        }

        /// <summary>
        /// Builds the inner join from a table.field to actrec, on recnum normally and on _idnum
        /// when the first six characters name a UDF table; e.g. 'jobcst.jobnum' gives ' inner join
        /// actrec on jobcst.jobnum = actrec.recnum'. Fewer than six characters makes Substring
        /// throw.
        /// </summary>
        public static string CreateJoinForJob(string tableDotField)
        {
            string joinStatement = string.Empty;
            string joinField = @" = actrec.recnum";
            if (MiddleMan.IsUDFTableName(tableDotField.Substring(0, 6)))
            {
                joinField = @" = actrec._idnum";
            }

            joinStatement = @" inner join actrec on " + tableDotField.ToLower() + joinField;
            return joinStatement;
        }

        /// <summary>
        /// Where the first join of another kind ("right join", "left outer join", "join") begins:
        /// just after the table name that stands before it.
        /// </summary>
        internal static int FirstJoinStart(string sqlTbl)
        {
            // Needs 'join' in sqlTbl. E.g. for 'a, b right join c on x' the last comma before
            // 'join' is at 1 and rest is 'b right join c on x', so 22 - 19 + 1 + 1 = 5, where
            // 'right' begins; a rest with no space gives IndexOf -1 and the start of the table
            // name.
            int joinPos = sqlTbl.ToLower().IndexOf("join");
            int tableStart = sqlTbl.LastIndexOf(',', joinPos) + 1;
            string rest = sqlTbl.Substring(tableStart).TrimStart();
            return sqlTbl.Length - rest.Length + rest.IndexOf(' ') + 1;
        }

        /// <summary>
        /// ('lgrtrn.lgrrec', 'jobcst', 'lgrrec', false) gives ' inner join jobcst on lgrtrn.lgrrec
        /// = jobcst.lgrrec', and true gives ' left join' instead; only tableDotField is lowercased.
        /// </summary>
        public static string CreateJoinForHeader(string tableDotField, string addedTable, string relatedField, bool needLeftJoin)
        {

            string joinStatement = string.Empty;
            string joinType = string.Empty;
            if (needLeftJoin)
            {
                joinType = " left join ";
            } 
            else
            {
                joinType = " inner join ";
            }

            joinStatement = joinType + addedTable + " on " + tableDotField.ToLower() + " = " + addedTable + "." + relatedField;
            return joinStatement;
        }

        /// <summary>
        /// Allows access when the user is not subject to job security or jobRecord is zero or
        /// negative; otherwise only for a record in UserJobList, which must have been loaded for
        /// the current user.
        /// </summary>
        public static bool HasAccessToJobRecord(decimal jobRecord)
        {
            bool retVal = false;
            if (UserSubjectToJobSecurity && jobRecord > 0)
            {
                if (UserJobList.Contains(jobRecord))
                {
                    retVal = true;
                }
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// True means blocked. Reads jobnum from every jobcst row whose lgrrec equals
        /// ledgerReference and blocks if any job fails HasAccessToJobRecord, or if there are no
        /// rows and blockOnNoJobCost is set. Users not subject to job security are not blocked, and
        /// no query runs for them.
        /// </summary>
        public static bool NoJobSecurityAccessToCostRecordsForTransaction(Connection connection, decimal ledgerReference, bool blockOnNoJobCost)
        {
            bool retVal = false;
            if (UserSubjectToJobSecurity)
            {
                string sql = "Select jobnum from jobcst Where lgrrec = " + ledgerReference.ToString();
                string[] tmpArray = new string[2];
                {
                    bool useNoLock = true;
                    RowData rows = MiddleMan_Extensions.ReadData(connection, sql, useNoLock, false);
                    List<string> readData = rows.GetFieldData();

                    // With no rows and blockOnNoJobCost false, the loop below runs zero times and
                    // false is returned.
                    if (readData.Count == 0 & blockOnNoJobCost)
                    {
                        return true;
                    }

                    foreach (string row in readData)
                    {
                        tmpArray = MBString.ConvertToStringArray(row);
                        // Element 1 of the converted row is read as the job number; a job number
                        // of zero passes HasAccessToJobRecord.
                        decimal jobNum = MBString.Str_Num_Val(tmpArray[1]);
                        if (!JobSecurity.HasAccessToJobRecord(jobNum))
                        {
                            return true;
                        }
                    }
                }
            }

            return retVal;
        }
    }
}
