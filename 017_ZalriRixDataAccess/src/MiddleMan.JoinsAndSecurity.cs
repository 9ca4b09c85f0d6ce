/*
 * Rewrites and runs SQL text for the MiddleMan data layer and keeps its shared field-property
 * caches filled. TranslateMultipleLeftJoinQuery turns a query with several plain left joins into
 * one SELECT per joined table. It glues those SELECTs with UNION ALL and wraps them in an outer
 * SELECT that reapplies the where clause and the sort. ReadDataCount passes a query through the
 * job, payroll and GL source security rewriters in that order, splits the result with
 * GetQueryParts and runs a COUNT(*) over its from, where and order by parts. IsSecureField and
 * IsAlwaysEncrypted decide from fixed table and field names, together with the shared isEncrypted
 * flag, which values count as secure. LoadStaticFieldProperties clears and refills the fieldProps
 * and fieldProps_ByTableAndFieldNum dictionaries from fldlib and then from udfdef, under a lock on
 * fieldProps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;


namespace ZalriRix.DataAccess
{
    public partial class MiddleMan
    {
        #region ExtraSQLMethods



        /// <summary>
        /// Have to create query by hand
        /// </summary>
        private static string TranslateMultipleLeftJoinQuery(string joinString, string fields, string orderBy, List<string> tables, string primaryTable, string whereClause)
        {
            // Stays empty, and is returned that way, unless joinString holds more than one "left
            // join". In that case the query is rebuilt as one SELECT per plain left-joined table.
            // Each SELECT joins only the primary table, that one table and every left outer joined
            // table, and UNION ALL stacks their rows instead of joining all tables in a single
            // SELECT.
            string query = string.Empty;
            if (MBString.Str_Ins_Cnt(joinString, "left join") > 1)    //the query has multiple left joins
            {
                // Entries are used exactly as split, with no trimming. Each must begin directly
                // with its six-letter table name, as in "jobcst.jobnum", and that same text
                // becomes its column alias.
                string[] fieldArray = fields.Split(',');
                // Taken from the raw text before "order by" is stripped, so any non-empty orderBy
                // later produces an outer Order By clause.
                bool hasOrderBy = orderBy.Length > 0;

                // Lower-cased, stripped of the keyword and trimmed, so " ORDER BY
                // jobcst.jobnum,employ.empnme" yields the entries "jobcst.jobnum" and
                // "employ.empnme".
                orderBy = orderBy.ToLower();
                orderBy = orderBy.Replace("order by", string.Empty).Trim();
                string[] orderByArray = orderBy.Split(',');

                // Keyed by lower-cased table name, one entry per plain left join. The first
                // dictionary holds that table's growing, comma-terminated select list; the second
                // holds its own " left join ..." text.
                Dictionary<string, string> tablesAndLeftJoinFields = new Dictionary<string, string>();
                Dictionary<string, string> tablesAndLeftJoinStatements = new Dictionary<string, string>();

                // Tables reached with left outer join get no SELECT of their own; their names and
                // join text are shared by every SELECT built later.
                List<string> tablesWithOuterLeftJoinFields = new List<string>();
                List<string> tablesWithOuterLeftJoinStatements = new List<string>();
                
                Dictionary<string, string> newWhereClausesByTable = new Dictionary<string,string>();


                //build strings of left join statements using left and left outer
                string join = joinString;
                // Drops a leading " left" (five characters) and turns every other " left" into the
                // ¥ separator. For example, " left join employ on x left outer join actpay on y"
                // becomes " join employ on x¥ outer join actpay on y", and once "left" is put back
                // in front each piece reads "left join employ on x" and "left outer join actpay on
                // y".
                if (join.StartsWith(" left"))
                {
                    join = join.Substring(5);
                }
                string stx = Convert.ToString('¥');
                join = join.Replace(" left", stx);
                // Relies on Str_Nxt_Stx shortening join through its ref argument; the loop only
                // ends once join is empty.
                while (join.Length > 0)
                {
                    string leftJoinPhrase = MBString.Str_Nxt_Stx(ref join, stx);
                    leftJoinPhrase = "left" + leftJoinPhrase;

                    // Each phrase is matched against every non-primary table name. "left outer
                    // join x" does not contain "left join x", so the two branches keep plain and
                    // outer joins apart. Dictionary.Add throws ArgumentException if the same table
                    // is plain left-joined twice.
                    foreach (string tableName in tables)
                    {
                        if (tableName != primaryTable)
                        {
                            if (leftJoinPhrase.ToLower().Contains("left join " + tableName.ToLower()))
                            {
                                // Each plain-joined table starts with an empty select list. Its
                                // stored statement gets a leading space so it can follow the
                                // primary table name directly.
                                tablesAndLeftJoinFields.Add(tableName.ToLower(), string.Empty);
                                tablesAndLeftJoinStatements.Add(tableName.ToLower(), " " + leftJoinPhrase);
                            }
                            else if (leftJoinPhrase.ToLower().Contains("left outer join " + tableName.ToLower()))
                            {
                                tablesWithOuterLeftJoinFields.Add(tableName.ToLower());
                                tablesWithOuterLeftJoinStatements.Add(" " + leftJoinPhrase);
                            }
                        }
                    }

                    
                }
                // A copied key list lets the loops below assign tablesAndLeftJoinFields[...]
                // without enumerating the dictionary they change.
                List<string> tablesWithLeftJoinFields = new List<string>(tablesAndLeftJoinFields.Keys);


                //iterate over the requested fields, assigning each to the proper table
                for (int i = 0; i < fieldArray.Length; i++)
                {
                    // The first six characters are taken as the table name, so every field must be
                    // written as table.field and be longer than six characters.
                    string fieldTableName = fieldArray[i].ToLower().Substring(0, 6);
                    // Primary and outer-joined columns exist in every SELECT, so each list gets
                    // the real column. A column of a plain left-joined table is real only in that
                    // table's SELECT and Null in the others, which keeps every UNION ALL branch
                    // the same width and alias order. Example with plain joins employ and actpay:
                    // "employ.empnme" adds "employ.empnme as [employ.empnme]," to employ's list
                    // and "Null as [employ.empnme]," to actpay's.
                    if (fieldTableName.ToLower() == primaryTable.ToLower()
                        || tablesWithOuterLeftJoinFields.Contains(fieldTableName.ToLower()))
                    {
                        foreach (string tableName in tablesWithLeftJoinFields)
                        {
                            tablesAndLeftJoinFields[tableName] += fieldArray[i] + " as [" + fieldArray[i] + "],";
                        }
                    }
                    else
                    {
                        foreach (string tableName in tablesWithLeftJoinFields)
                        {
                            if (tableName == fieldTableName)
                            {
                                tablesAndLeftJoinFields[tableName] += fieldArray[i] + " as [" + fieldArray[i] + "],";
                            }
                            else
                            {
                                tablesAndLeftJoinFields[tableName] += "Null as [" + fieldArray[i] + "],";
                            }
                        }
                    }
                }
    
                //Add the sort fields in if they were not specifically requested
                for (int i = 0; i < orderByArray.Length; i++)
                {
                    // The outer Order By can only name columns of the derived table. Sort fields
                    // not already requested are therefore appended using the same real-or-Null
                    // rule. The check compares the lower-cased order entry with the field text as
                    // given.
                    if (!fieldArray.Contains(orderByArray[i]))
                    {
                        string fieldTableName = orderByArray[i].ToLower().Substring(0, 6);
                        if (fieldTableName.ToLower() == primaryTable.ToLower()
                            || tablesWithOuterLeftJoinFields.Contains(fieldTableName.ToLower()))
                        {
                            foreach (string tableName in tablesWithLeftJoinFields)
                            {
                                tablesAndLeftJoinFields[tableName] += orderByArray[i] + " as [" + orderByArray[i] + "],";
                            }
                        }
                        else
                        {
                            foreach (string tableName in tablesWithLeftJoinFields)
                            {
                                if (tableName == fieldTableName)
                                {
                                    tablesAndLeftJoinFields[tableName] += orderByArray[i] + " as [" + orderByArray[i] + "],";
                                }
                                else
                                {
                                    tablesAndLeftJoinFields[tableName] += "Null as [" + orderByArray[i] + "],";
                                }
                            }
                        }
                    }
                }



                //Parse the where clause and assign them to ~3 (number of tables) new whereclauses, one for each table.
                //Each where clause should contain all fields relaated to its table only
                //Fields belonging to the primary table need to occur in each where clause
                //(there will be duplicates of records but effectively rows oustide the where clause will be lost

                List<string> fieldsCovered = new List<string>();
                // Splits whereClause at ") AND (" and ") OR (" boundaries and scans each segment
                // for table.field references. Each reference found is added to every select list,
                // real or Null, so the outer WHERE can use it as a column of A. fieldsCovered
                // records these references for the bracketing done before the final query is
                // built.
                string remainingWhere = whereClause;
                // A remainder of one character or less ends the scan.
                while (remainingWhere.Length > 1)
                {
                    // IndexOf returns -1 when the operator is absent, so after the +1 a value of 0
                    // means not found and a hit points just after the ")".
                    // EvaluateOperatorInsideOfString may move that position through its ref
                    // argument before it is used.
                    int indexAndPos = remainingWhere.ToUpper().IndexOf(") AND (") + 1;
                    if (indexAndPos > 0)
                    {
                        MBString.EvaluateOperatorInsideOfString(") AND (", remainingWhere, ref indexAndPos, 0);
                    }
                    int indexOrPos = remainingWhere.ToUpper().IndexOf(") OR (") + 1;
                    if (indexOrPos > 0)
                    {
                        MBString.EvaluateOperatorInsideOfString(") OR (", remainingWhere, ref indexOrPos, 0);
                    }
                    

                    //0 is meaningful here
                    int indexOfNextAndOr = 0;
                    // orIsNext picks how many characters to skip and which operator to re-emit;
                    // isLast decides whether the remainder is cut or cleared.
                    bool orIsNext = false;
                    bool isLast = false;
                    // With no operator left, the whole remainder is the last segment. Otherwise
                    // the earlier of the two operators wins, and when only AND is present orIsNext
                    // stays false. Example: "(jobcst.jobnum = 5) AND (employ.empnme = 'x')" gives
                    // indexAndPos 19, so the segment is "(jobcst.jobnum = 5)".
                    if (indexAndPos == 0 && indexOrPos == 0)
                    {
                        indexOfNextAndOr = remainingWhere.Length;
                        isLast = true;
                    }
                    else
                    {
                        if (indexAndPos > 0 && indexOrPos > 0)
                        {
                            orIsNext = indexOrPos < indexAndPos;
                        }
                        if (indexAndPos == 0 && indexOrPos > 0)
                        {
                            orIsNext = true;
                        }

                        if (orIsNext)
                        {
                            indexOfNextAndOr = indexOrPos;
                        }
                        else
                        {
                            indexOfNextAndOr = indexAndPos;
                        }
                    }

                    // The segment ends at its closing parenthesis; the operator and the next "("
                    // stay in remainingWhere.
                    string tempWhere = remainingWhere.Substring(0, indexOfNextAndOr).TrimEnd();
                    foreach (string tableName in tables)
                    {
                        if (tempWhere.ToLower().Contains(tableName + "."))
                        {
                            List<string> tempFields = new List<string>();
                            // Only the first reference to each table in the segment is examined.
                            int fieldPosition = tempWhere.ToLower().IndexOf(tableName + ".");
                            //add 13 for the size of a dbo table field - no fields can be less than 13 (if they are, they are invalid)
                            if (tempWhere.Length > fieldPosition + 13)
                            {
                                // Cuts exactly thirteen characters, a six-letter table, a dot and
                                // a six-letter field such as "jobcst.jobnum", and
                                // DataDefs.IsValidField decides whether that text is a real field.
                                string potentialField = tempWhere.Substring(fieldPosition, 13);
                                if (DataDefs.IsValidField(potentialField)
                                    && !tempFields.Contains(potentialField))
                                {
                                    tempFields.Add(potentialField);
                                    if (fieldsCovered.Contains(potentialField)) //have the related field for the record so far - no need to include others for the record
                                    {
                                        // This break leaves the loop over tables, so no further
                                        // tables are examined for the current segment.
                                        break;
                                    }
                                    fieldsCovered.Add(potentialField);
                                }
                            }
                            
                            foreach (string tempField in tempFields)
                            {
                                foreach (string tableName2 in tablesWithLeftJoinFields)
                                {
                                    // The Contains test on the whole list text stops a field
                                    // already present in a SELECT from being added twice. The
                                    // value follows the same rule as requested fields: the real
                                    // column for the matching, primary or outer-joined table, Null
                                    // otherwise.
                                    if (!tablesAndLeftJoinFields[tableName2].Contains(tempField))
                                    {
                                        if (tableName2 == tableName || tableName == primaryTable || tablesWithOuterLeftJoinFields.Contains(tableName))
                                        {
                                            tablesAndLeftJoinFields[tableName2] += tempField + " as [" + tempField + "],";
                                        }
                                        else
                                        {
                                            tablesAndLeftJoinFields[tableName2] += "Null as [" + tempField + "],";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Skips the operator word left after the ")": " OR" is three characters and "
                    // AND" four, so the next segment starts at " (".
                    if (orIsNext)
                    {
                        indexOfNextAndOr += 3;
                    }
                    else
                    {
                        indexOfNextAndOr += 4;
                    }
                    if (!isLast)
                    {
                        remainingWhere = remainingWhere.Substring(indexOfNextAndOr);
                    }
                    else
                    {
                        remainingWhere = string.Empty;
                    }

                }

                //use remaining fields in old where clause to build new wheres for specific tables

                string finalSelect = string.Empty;
                // pos counts SELECTs so that " Union All " goes between them and not after the
                // last one.
                int pos = 0;
                // Builds one SELECT per plain left-joined table, in the order the dictionary
                // enumerates them. The second pass over whereClause below keeps only the segments
                // this SELECT can evaluate.
                foreach (KeyValuePair<string, string> keyValuePair in tablesAndLeftJoinFields)
                {
                    pos++;
                    string selectFields = string.Empty;
                    // Strips the trailing comma left by the last appended column.
                    if (keyValuePair.Value.EndsWith(","))
                    {
                        selectFields = keyValuePair.Value.Substring(0, keyValuePair.Value.Length - 1);
                    }
                    else
                    {
                        selectFields = keyValuePair.Value;
                    }

                    // Produces "Select <list> from <primary> left join <this table> ..." followed
                    // by every left outer join statement; the other plain-joined tables are left
                    // out.
                    finalSelect += "Select " + selectFields + " from " + primaryTable + tablesAndLeftJoinStatements[keyValuePair.Key];
                    foreach (string tempJoin in tablesWithOuterLeftJoinStatements)
                    {
                        finalSelect += tempJoin;
                    }


                    // Parsed afresh from the full whereClause for each SELECT, using the same
                    // splitting as the first pass.
                    remainingWhere = whereClause;
                    string tempWhereClause = string.Empty;

                    

                    while (remainingWhere.Length > 1)
                    {
                        int indexAndPos = remainingWhere.ToUpper().IndexOf(") AND (") + 1;
                        if (indexAndPos > 0)
                        {
                            MBString.EvaluateOperatorInsideOfString(") AND (", remainingWhere, ref indexAndPos, 0);
                        }
                        int indexOrPos = remainingWhere.ToUpper().IndexOf(") OR (") + 1;
                        if (indexOrPos > 0)
                        {
                            MBString.EvaluateOperatorInsideOfString(") OR (", remainingWhere, ref indexOrPos, 0);
                        }


                        int indexOfNextAndOr = 0;
                        bool orIsNext = false;
                        bool isLast = false;
                        if (indexAndPos == 0 && indexOrPos == 0)
                        {
                            indexOfNextAndOr = remainingWhere.Length;
                            isLast = true;
                        }
                        else
                        {
                            if (indexAndPos > 0 && indexOrPos > 0)
                            {
                                orIsNext = indexOrPos < indexAndPos;
                            }
                            if (indexAndPos == 0 && indexOrPos > 0)
                            {
                                orIsNext = true;
                            }

                            if (orIsNext)
                            {
                                indexOfNextAndOr = indexOrPos;
                            }
                            else
                            {
                                indexOfNextAndOr = indexAndPos;
                            }
                        }

                        string tempWhere = remainingWhere.Substring(0, indexOfNextAndOr).TrimEnd();

                        // A segment is kept if it names this SELECT's table, the primary table or
                        // any outer-joined table. Segments about other plain-joined tables are
                        // dropped, because those tables are not joined here.
                        bool useThisTemp = false;
                        if (tempWhere.ToLower().Contains(keyValuePair.Key + ".")
                            || tempWhere.ToLower().Contains(primaryTable + "."))
                        {
                            useThisTemp = true;
                        }
                        else
                        {
                            foreach (string outerTable in tablesWithOuterLeftJoinFields)
                            {
                                if (tempWhere.ToLower().Contains(outerTable + "."))
                                {
                                    useThisTemp = true;
                                }
                            }
                        }
                        if (useThisTemp)
                        {
                            // The operator that followed a kept segment is appended after it.
                            // Dropping a later segment can therefore leave a dangling operator at
                            // the end, which is removed below.
                            tempWhereClause += tempWhere;
                            if (!isLast)
                            {
                                if (orIsNext)
                                {
                                    tempWhereClause += " OR ";
                                }
                                else
                                {
                                    tempWhereClause += " AND ";
                                }
                            }

                        }

                        if (orIsNext)
                        {
                            indexOfNextAndOr += 3;
                        }
                        else
                        {
                            indexOfNextAndOr += 4;
                        }
                        if (!isLast)
                        {
                            remainingWhere = remainingWhere.Substring(indexOfNextAndOr);
                        }
                        else
                        {
                            remainingWhere = string.Empty;
                        }

                    }

                    if (tempWhereClause.Length > 0)
                    {
                        //remove any "orphaned" ANDs or ORs
                        if (tempWhereClause.EndsWith(" OR "))
                        {
                            // " OR " is four characters and " AND " five, so exactly one trailing
                            // operator is cut.
                            tempWhereClause = tempWhereClause.Substring(0, tempWhereClause.Length - 4);
                        }
                        else if (tempWhereClause.EndsWith(" AND "))
                        {
                            tempWhereClause = tempWhereClause.Substring(0, tempWhereClause.Length - 5);
                        }
                        if (tempWhereClause.Length > 0)
                        {
                            if (!tempWhereClause.ToLower().TrimStart().StartsWith("where")) //it must not have had any parentheses
                            {
                                // The first segment of whereClause carries its "where" keyword
                                // when it has one. If that segment was dropped for this SELECT,
                                // the kept text needs its own keyword.
                                finalSelect += " Where ";
                            }
                            finalSelect += tempWhereClause;
                        }
                    }

                    if (pos < tablesAndLeftJoinFields.Count)
                    {
                        finalSelect += " Union All ";
                    }

                }

                //Query simply needs to:
                //Combine all selects using Union All with a space before and after each

                //To sort, Select from ([query]) order by
                string outerSelect = string.Empty;
                string delimiter = string.Empty;
                // The outer SELECT names the inner aliases, so "jobcst.jobnum" becomes
                // "[jobcst.jobnum]". Only requested fields are returned, not the extra sort or
                // where columns.
                for (int i = 0; i < fieldArray.Length; i++)
                {
                    outerSelect += delimiter + "[" + fieldArray[i] + "]";
                    delimiter = ",";
                }

                string sortStatement = string.Empty;
                // Uses the lower-cased order entries as bracketed aliases, so " order by
                // jobcst.jobnum" becomes " Order By [jobcst.jobnum]".
                if (hasOrderBy)
                {
                    sortStatement = " Order By ";
                    delimiter = string.Empty;
                    for (int i = 0; i < orderByArray.Length; i++)
                    {
                        sortStatement += delimiter + "[" + orderByArray[i] + "]";
                        delimiter = ",";
                    }
                }

                // Every occurrence of each covered field is bracketed so the original clause
                // filters on A's columns: " where (jobcst.jobnum = 5)" becomes " where
                // ([jobcst.jobnum] = 5)". The result is appended right after the alias A, so a
                // non-empty whereClause must bring its own leading space and where keyword.
                string tempWhere2 = whereClause;
                if (tempWhere2.Length > 0)
                {
                    foreach (string tempWhereField in fieldsCovered)
                    {
                        tempWhere2 = tempWhere2.Replace(tempWhereField, "[" + tempWhereField + "]");
                    }
                }

                // Produces Select [f1],[f2] From (select1 Union All select2 ...) A, followed by
                // the rewritten where clause and the sort.
                query = "Select " + outerSelect + " From (" + finalSelect + ") A" + tempWhere2 + sortStatement;
                
            }
            return query;
        }

        #region Queries

        private static string CreateJobSecuritySelectStatement(Transaction transaction, string sqlQuery, bool skipJobLevelSecurity)
        {
            // Returns the query unchanged when the caller asks to skip job security or the current
            // user is not subject to it. Otherwise JobSecurity.GetSQLParts splits the query, and
            // ModifiedJobSecuritySQL rebuilds it from those parts.
            if (!skipJobLevelSecurity && JobSecurity.UserSubjectToJobSecurity)
            {
                string selectClause = string.Empty;
                string fromClause = string.Empty;
                string whereClause = string.Empty;
                string orderByClause = string.Empty;
                JobSecurity.GetSQLParts(sqlQuery, out selectClause, out fromClause, out whereClause, out orderByClause);
                // if it's a query against the discount tables done property we don't need to do anything here since the view handles it.
                if (!whereClause.ToLower().Contains("actrec.usrlst"))
                {
                    sqlQuery = JobSecurity.ModifiedJobSecuritySQL(transaction, sqlQuery, selectClause, fromClause,
                    whereClause, orderByClause);

                }

            }
            return sqlQuery;
        }

        private static string CreatePayrollSecuritySelectStatement(Transaction transaction, string sqlQuery, bool skipPayrollSecurity)
        {
            // Rewrites only when a payroll admin exists, the caller has not asked to skip, and the
            // current user lacks payroll admin rights; every other query comes back unchanged.
            if (PayrollSecurity.PayrollAdminExists 
                && !skipPayrollSecurity
                && !PayrollSecurity.UserHasPayrollAdminRights)
            {
                //Query Modification Needed
                string selectClause = string.Empty;
                string fromClause = string.Empty;
                string whereClause = string.Empty;
                string orderByClause = string.Empty;
                JobSecurity.GetSQLParts(sqlQuery, out selectClause, out fromClause, out whereClause, out orderByClause);
                // Contains is a substring test, so any from clause whose text includes "employ"
                // qualifies, as do clauses that either PayrollSecurity check accepts.
                if (fromClause.ToLower().Contains("employ") 
                    || PayrollSecurity.QueryContainsEmployeeChildTable(fromClause)
                    || PayrollSecurity.PayrollRecordRelationNeeded(fromClause)) // Query applies to Payroll Records
                {
                    //Special conditions -- If the employee query needs payroll security and the employees with payroll 
                    // access only has the check "employ.admacs = 1" then change that to 0 instead which pretty much
                    // means the user that is prohibited from seeing the payroll records won't see any.
                    if (string.Compare(sqlQuery.Trim(),"select recnum from employ where employ.admacs = 1", true) == 0)
                    {
                        return sqlQuery;    // That's already handled with the modified SQL anyway.
                    }
                    //If Where clause contains "Employ.Admacs" values, change it because we will redo the
                    //where clause later when we create the payroll clause for min access and the admin's.
                    else if (whereClause.ToLower().Contains("employ.admacs"))
                    {
                        //Just in case any one uses an Admacs < sql format
                        whereClause = whereClause.ToLower().Replace("employ.admacs < ", "employ.admacs = ");
                        // Each Replace works on a lower-cased copy, so the whole where clause,
                        // literals included, ends up in lower case. The "< " pattern needs a space
                        // after the sign, so it does not touch "<= ", which this line handles.
                        whereClause = whereClause.ToLower().Replace("employ.admacs <= ", "employ.admacs = ");
                        whereClause = whereClause.ToLower().Replace("employ.admacs > ", "employ.admacs = ");
                        whereClause = whereClause.ToLower().Replace("employ.admacs >= ", "employ.admacs = ");
                        whereClause = whereClause.ToLower().Replace("employ.admacs != ", "employ.admacs = ");

                        // Every admacs comparison is first made an equality, then a value of 1
                        // becomes 0. For example, "employ.admacs >= 1" turns into "employ.admacs =
                        // 1" and then "employ.admacs = 0".
                        whereClause = whereClause.ToLower().Replace("employ.admacs = 1", "employ.admacs = 0");
                    }

                    // The adjusted where clause is passed separately; sqlQuery itself still holds
                    // the text it had on entry.
                    sqlQuery = PayrollSecurity.ModifiedPayrollSecuritySQL(transaction, sqlQuery, selectClause, fromClause,
                     whereClause, orderByClause);
                }
            }
            return sqlQuery;
        }

        private static string CreateGLSourceSecuritySelectStatement(Transaction transaction, string sqlQuery, bool skipGLSourceSecurity)
        {
            // Rewrites only for users subject to GL source security, when not skipped, and only
            // queries whose from clause mentions lgrtrn or lgtnln; everything else returns
            // unchanged. The split uses JobSecurity.GetSQLParts, the same splitter the other two
            // rewriters use.
            if (!skipGLSourceSecurity && GLSourceSecurity.UserSubjectToGLSourceSecurity)
            {
                string selectClause = string.Empty;
                string fromClause = string.Empty;
                string whereClause = string.Empty;
                string orderByClause = string.Empty;
                JobSecurity.GetSQLParts(sqlQuery, out selectClause, out fromClause, out whereClause, out orderByClause);
                if (fromClause.ToLower().Contains("lgrtrn") || fromClause.ToLower().Contains("lgtnln"))
                {
                    sqlQuery = GLSourceSecurity.ModifiedGLSourceSecuritySQL(transaction, sqlQuery, selectClause, fromClause,
                    whereClause, orderByClause);

                }

            }
            return sqlQuery;
        }

        #endregion

        #endregion

        #region ReadData



        #region Record Counts
        /// <summary>
        /// Counts the records returned by the specified query after applying
        /// job, payroll and GL source security.
        /// </summary>
        /// <param name="transaction">Database transaction.</param>
        /// <param name="sqlQuery">String for a SQL statement.</param>
        /// <param name="skipJobLevelSecurity">A boolean; if TRUE we should skip job level security regardless of prefs.</param>
        /// <returns>The number of records.</returns>
        public static int ReadDataCount (
            Transaction transaction, 
            string sqlQuery, 
            bool skipJobLevelSecurity, 
            bool skipPayrollSecurity = false,
            bool skipGLSourceSecurity = false)
        {
            // Order matters, because each rewriter receives the previous one's output. Payroll and
            // GL source security therefore act on the query already rewritten for job security.
            sqlQuery = CreateJobSecuritySelectStatement(transaction, sqlQuery, skipJobLevelSecurity);
            sqlQuery = CreatePayrollSecuritySelectStatement(transaction, sqlQuery, skipPayrollSecurity);
            sqlQuery = CreateGLSourceSecuritySelectStatement(transaction, sqlQuery, skipGLSourceSecurity);

            string selectClause = string.Empty;
            string fromClause = string.Empty;
            string whereClause = string.Empty;
            string orderByClause = string.Empty;
            // We've already added everything needed to the Order By clause even the Job Level security... we need to ignore
            // it though as the parts of the security we need to do here (match order by) we have done in the modified where
            // clause so all that's left is the joins.
            string optionClause = string.Empty;
            List<Param> paramsList = new List<Param>();

            // GetQueryParts splits the secured query again, this time also returning parameters
            // and an option clause; the option clause is not used in the count.
            GetQueryParts(transaction, sqlQuery, out selectClause, out fromClause, out whereClause,
                out orderByClause, out paramsList, out optionClause);

          // The select list is replaced by COUNT(*), keeping only the from, where and order by
          // parts. They are concatenated as returned, so each part must carry its own spacing and
          // keyword.
          sqlQuery = "Select COUNT(*) FROM " + fromClause + whereClause + orderByClause;

          using (Command command = transaction.CreateCommand())
          {
              // Attaches the parameters collected by GetQueryParts so that the where clause can
              // still use them.
              AddSqlCommandParameters(command, paramsList);
              // COUNT(*) yields a SQL int, which the cast unboxes.
              return (int)command.ExecuteScalar(sqlQuery);
          }
        }


        /// <summary>
        /// Counts the records of the specified snapshot table for the given payroll year.
        /// </summary>
        /// <param name="transaction">Database transaction.</param>
        /// <param name="table">Name of the snapshot table.</param>
        /// <param name="whereClause">Where clause to apply, may be empty.</param>
        /// <param name="year">Payroll year.</param>
        /// <returns>The number of records.</returns>
        public static int ReadDataCount_FromSnapShot(Transaction transaction, string table, string whereClause, int year)
        {
            // The payroll year filter is always added. An empty clause gets " where [payrollyear]
            // = <year>", while a non-empty one gets " and [payrollyear] = <year>" appended, so it
            // must already start with its where keyword.
            if (whereClause.Length == 0)
            {
                whereClause = " where [payrollyear] = " + year;
            }
            else
            {
                whereClause = whereClause + " and [payrollyear] = " + year;
            }
            // The table name is bracketed with any "]" doubled, so "a]b" becomes
            // "[dbo_SnapShot].[a]]b]"; a null table gives "[]".
            string sqlQuery = "Select COUNT(*) FROM [dbo_SnapShot].[" + (table ?? string.Empty).Replace("]", "]]") + "] " +
                              whereClause + " ";

          using (Command command = transaction.CreateCommand())
          {
              return (int)command.ExecuteScalar(sqlQuery);
          }
        }
        #endregion

        #endregion

        #region Misc

        /// <summary>
        /// Each overload delegates to Dbs_Get_Prp. The first two start from a new FldPrp; the last
        /// two fill the caller's result and return it. The ref field forms pass the caller's field
        /// string to Dbs_Get_Prp by reference.
        /// </summary>
        public static FldPrp Dbs_Get_Prp_New(string field)
        {
            FldPrp fld = new FldPrp();
            Dbs_Get_Prp(field, ref fld);
            return fld;
        }
        public static FldPrp Dbs_Get_Prp_New(ref string field)
        {
            FldPrp fld = new FldPrp();
            Dbs_Get_Prp(ref field, ref fld);
            return fld;
        }
        public static FldPrp Dbs_Get_Prp_New(string field, ref FldPrp result)
        {
            Dbs_Get_Prp(field, ref result);
            return result;
        }
        public static FldPrp Dbs_Get_Prp_New(ref string field, ref FldPrp result)
        {
            Dbs_Get_Prp(ref field, ref result);
            return result;
        }

        /// <summary>
        /// isEncrypted is shared static state; IsSecureField reads it when called with isSave true.
        /// </summary>
        public static void SetEncryption(bool flag)
        {
            isEncrypted = flag;
        }
        public static bool GetEncryption()
        {
            return isEncrypted;
        }
        /// <summary>
        /// Determines whether relationship operators are allowed on valud of the specified field
        /// </summary>
        /// <param name="table">Name of the table containing the specified field.</param>
        /// <param name="field">Name of the specified field.</param>
        /// <returns>Returns true if value in the specified field of specified table is allowed to compare, false otherwise.</returns>
        public static bool IsSecureField(string table, string field)
        {
            // Uses the table-and-field list only, without the save-time encryption rule.
            return IsSecureField(table, field, false);
        }

    public static bool IsSecureField(string table, string field, bool isSave)
    {
      // When saving with encryption off, only the pairs IsAlwaysEncrypted names count as secure,
      // and the switch below is skipped. Example: ("cmpany", "fedtax", true) returns false here,
      // while ("cmpany", "fedtax", false) returns true from the switch.
      if (isSave && !isEncrypted)
      {
        return IsAlwaysEncrypted(table, field);
      }

      bool retValue = false;

      // Matching is exact and case-sensitive, so names must arrive in lower case, and unknown
      // tables or fields fall through to false. usrlst.usrpsw is listed but set to false, the same
      // as the default.
      switch (table)
      {
        case "employ":
          switch (field)
          {
            case "actnum":
            case "actnm2":
            case "eftac2":
            case "actnm3":
            case "eftac3":
            case "actnm4":
            case "eftac4":
            case "eftact":
            case "socsec":
              retValue = true;
              break;
          }
          break;

        case "ddpnet":
          switch (field)
          {
            case "actnum":
            case "eftact":
              retValue = true;
              break;
          }
          break;

        case "actpay":
          switch (field)
          {
            case "fedidn":
            case "bnkact":
            case "eftact":
              retValue = true;
              break;
          }
          break;

        case "reccln":
        case "srvinv":
          switch (field)
          {
            case "crdnum":
              retValue = true;
              break;
          }
          break;

        case "cmpany":
          switch (field)
          {
            case "fedtax":
            case "ccdmid":
            case "ccdmky":
              retValue = true;
              break;
          }
          break;

        case "usrlst":
          switch (field)
          {
            case "usrpsw":
              retValue = false;
              break;
          }
          break;


        case "emlset":
          switch (field)
          {
            case "cmppas":
            case "altpas":
              retValue = true;
              break;
          }
          break;

        case "stetax":
          switch (field)
          {
            case "stetax":
              retValue = true;
              break;
          }
          break;

        case "acaind":
          switch (field)
          {
            case "socsec":
              retValue = true;
              break;
          }
          break;

        case "pospay":
          if (field == "actnum" || field == "actcan")
          {
            retValue = true;
          }
          break;
      }
      return retValue;
    }

    private static bool IsAlwaysEncrypted(string table, String field)
    {
      // Only cmpany.ccdmid and cmpany.ccdmky return true; the usrlst.usrpsw check returns the same
      // false as every other pair.
      if (table == "usrlst" && field == "usrpsw")
      {
        return false;
      }

      if (table == "cmpany")
      {
        if (field == "ccdmid" || field == "ccdmky")
        {
          return true;
        }
      }

      return false;
    }


        /// <summary>
        /// Generates SQL Server Guid with sequential sequence.
        /// </summary>
        /// <returns>GUID (Global Unique Identifier) with sequential sequence.</returns>
        public static Guid NewSequentialGuid()
        {
            // Delegates to the static Server.NewSequentialGuid.
            return Server.NewSequentialGuid();
        }

        public static string BuildConnectionString(Server server, string strCompanyName)
        {
            // Looks up the database named strCompanyName on the given server and returns the
            // connection string held by its builder.
            return server.GetDatabase(strCompanyName).ConnectionStringBuilder.ConnectionString;
        }
       
                
        
        #endregion

        #region FieldProps
        public static void InitializeEmptyFieldPropStruct ( ref FldPrp FldInf )
        {
            // Sets only the 13 string members listed here to empty. FldNme, XmlTag, CanXml, DrlInc
            // and all numeric members keep whatever value they already had.
            FldInf.TblNme = String.Empty;
            FldInf.FldTyp = String.Empty;
            FldInf.RelFld = String.Empty;
            FldInf.FldDsc = String.Empty;
            FldInf.TblDsc = String.Empty;
            FldInf.Defalt = String.Empty;
            FldInf.GrpAcs = String.Empty;
            FldInf.UsrPrm = String.Empty;
            FldInf.UsrDsc = String.Empty;
            FldInf.CanDsc = String.Empty;
            FldInf.Prompt = String.Empty;
            FldInf.CanPrm = String.Empty;
            FldInf.Author = String.Empty;
        }
        #endregion

        #region FieldPropCaches
        public static void LoadStaticFieldProperties(NorveTor.SQL.Database database)
    {
      // The connection lives only for the load and is disposed when the overload returns.
      using (NorveTor.SQL.Connection connection = database.CreateConnection())
      {
        LoadStaticFieldProperties(connection);
      }
    }

        /// <summary>
        /// Details about lengths, data-types, etc for DBO fields
        /// </summary>
        private static void LoadStaticFieldProperties(NorveTor.SQL.Connection connection)
        {
          // An exception anywhere in the load skips the Commit below, and the using block then
          // disposes the uncommitted transaction. The Commit itself runs only after the lock is
          // released.
          using (Transaction transaction = connection.BeginNoopTransaction(""))
          {
            // Holds the lock on fieldProps while clearing both caches, loading fldlib and loading
            // udfdef, so code that locks the same object never sees them partly filled.
            lock (fieldProps)
            {
              fieldProps.Clear();
              fieldProps_ByTableAndFieldNum.Clear();
              // This column order fixes the array positions read below. The 41 columns land at
              // indexes 1 to 41 of fieldInfoArray, tblnam at 1 and recdsc at 41, so adding or
              // moving a column means shifting every index after it.
              string fieldList = "tblnam,fldnum,fldnme,flddsc,candsc,fldtyp,fldlen,flddec,lowval,hghval,relfld,fldreq,wndbtn,shtbtn,fndbtn,qwklst,pcklst,outbtn,usredt,grddsp,sepdsc,";
              fieldList = fieldList + "grdttl,scnrel,dsply0,dspdsc,requnq,iscryp,defalt,tbldsc,xmltag,canxml,candrl,drlinc,rptmn1,rptmn2,rptmn3,intrnl,prompt,canprm,natkey,recdsc";
              // The initial size does not matter, because each row replaces the array with the one
              // ConvertToStringArray returns.
              string[] fieldInfoArray = new string[42];
              bool isList = true;
              // Rows are ordered by tblnam then fldnum. GetFieldData returns one string per row,
              // which ConvertToStringArray splits into columns.
              RowData rowData = ReadData(transaction, "Select " + fieldList + " from fldlib Order By tblnam,fldnum", isList);
              List<string> outList = rowData.GetFieldData();
              string tableKey = string.Empty;
              string fieldKey = string.Empty;
              foreach (string vResultSet in outList)
              {
                fieldInfoArray = MBString.ConvertToStringArray(vResultSet);
                FldPrp fld = new FldPrp();
                fld.TblNme = fieldInfoArray[1];                          // tblnum
                // Numeric columns go through Str_Num_Val. Counts and flags are cast to int, while
                // LowVal and HghVal keep the value Str_Num_Val returns.
                fld.FldNum = (int) MBString.Str_Num_Val(fieldInfoArray[2]);      // fldnum
                fld.FldNme = fieldInfoArray[3];
                // Text columns that come back null become empty strings, and the rest are trimmed.
                // TblNme, FldNme and FldTyp are stored untrimmed.
                fld.FldDsc = fieldInfoArray[4] == null ? String.Empty : fieldInfoArray[4].Trim();             //flddsc
                fld.CanDsc = fieldInfoArray[5] == null ? String.Empty : fieldInfoArray[5].Trim();             // candsc
                fld.FldTyp = fieldInfoArray[6];                          // fldtyp
                fld.FldLen = (int) MBString.Str_Num_Val(fieldInfoArray[7]);      // fldlen
                fld.FldDec = (int) MBString.Str_Num_Val(fieldInfoArray[8]);      // flddec
                fld.LowVal = MBString.Str_Num_Val(fieldInfoArray[9]);         // lowval
                fld.HghVal = MBString.Str_Num_Val(fieldInfoArray[10]);        // hghval
                fld.RelFld = fieldInfoArray[11] == null ? String.Empty : fieldInfoArray[11].Trim();            // relfld
                fld.FldReq = (int) MBString.Str_Num_Val(fieldInfoArray[12]);   // fldreq
                fld.WndBtn = (int) MBString.Str_Num_Val(fieldInfoArray[13]);   // wndbtn
                fld.ShtBtn = (int) MBString.Str_Num_Val(fieldInfoArray[14]);   // shtbtn
                fld.FndBtn = (int) MBString.Str_Num_Val(fieldInfoArray[15]);   // fndbtn
                fld.QwkLst = (int) MBString.Str_Num_Val(fieldInfoArray[16]);   // qwklst
                fld.PckLst = (int) MBString.Str_Num_Val(fieldInfoArray[17]);   // pcklst
                fld.OutBtn = (int) MBString.Str_Num_Val(fieldInfoArray[18]);   // outbtn
                fld.UsrEdt = (int) MBString.Str_Num_Val(fieldInfoArray[19]);   // usredt
                fld.GrdDsp = (int) MBString.Str_Num_Val(fieldInfoArray[20]);   // grddsp
                fld.SepDsc = (int) MBString.Str_Num_Val(fieldInfoArray[21]);   // sepdsc
                fld.GrdTtl = (int) MBString.Str_Num_Val(fieldInfoArray[22]);   // grdttl
                fld.ScnRel = (int) MBString.Str_Num_Val(fieldInfoArray[23]);   // scnrel
                fld.Dsply0 = (int) MBString.Str_Num_Val(fieldInfoArray[24]);   // dsply0
                fld.DspDsc = (int) MBString.Str_Num_Val(fieldInfoArray[25]);   // dspdsc
                fld.ReqUnq = (int) MBString.Str_Num_Val(fieldInfoArray[26]);   // requnq
                fld.IsCryp = (int) MBString.Str_Num_Val(fieldInfoArray[27]);   // iscryp
                fld.Defalt = fieldInfoArray[28] == null ? String.Empty : fieldInfoArray[28].Trim();            // defalt
                fld.TblDsc = fieldInfoArray[29] == null ? String.Empty : fieldInfoArray[29].Trim();            // tbldsc
                fld.XmlTag = fieldInfoArray[30] == null ? String.Empty : fieldInfoArray[30].Trim();            // xmltag
                fld.CanXml = fieldInfoArray[31] == null ? String.Empty : fieldInfoArray[31].Trim();            // canxml
                fld.CanDrl = (int) MBString.Str_Num_Val(fieldInfoArray[32]);   // candrl
                fld.DrlInc = fieldInfoArray[33] == null ? String.Empty : fieldInfoArray[33].Trim();           // drlinc
                fld.RptMn1 = (int) MBString.Str_Num_Val(fieldInfoArray[34]);   // rptmn1
                fld.RptMn2 = (int) MBString.Str_Num_Val(fieldInfoArray[35]);   // rptmn2
                fld.RptMn3 = (int) MBString.Str_Num_Val(fieldInfoArray[36]);   // rptmn3
                fld.Intrnl = (int) MBString.Str_Num_Val(fieldInfoArray[37]);   // intrnl
                fld.Prompt = fieldInfoArray[38] == null ? String.Empty : fieldInfoArray[38].Trim();           // prompt
                fld.CanPrm = fieldInfoArray[39] == null ? String.Empty : fieldInfoArray[39].Trim();           // canprm
                fld.NatKey = (int) MBString.Str_Num_Val(fieldInfoArray[40]);   // natkey
                fld.RecDsc = (int) MBString.Str_Num_Val(fieldInfoArray[41]);   // recdsc
                // Members with no fldlib column get fixed defaults. UsrUnq starts at -1 here,
                // while user-defined fields get 0.
                fld.LckLst = 0;
                fld.QwkMtc = 0;
                fld.UsrUnq = -1;
                fld.FldCse = 0;
                fld.UsrReq = 0;
                fld.UsrSkp = 0;
                fld.GrpAcs = String.Empty;
                fld.LckEdt = 0;
                fld.UsrPrm = String.Empty;
                fld.UsrDsc = string.Empty;
                fld.SplChk = 0;
                fld.HasGrp = 0;
                fld.DelFld = 0;
                fld.Author = string.Empty;

                // Keys look like "employ.socsec" and, below, "employ¦12". Add throws
                // ArgumentException on a repeated key, which stops the load inside the lock and
                // before the commit.
                fieldProps.Add(fld.TblNme + "." + fld.FldNme, fld);
                fieldProps_ByTableAndFieldNum.Add(fld.TblNme + "¦" + fld.FldNum.ToString(), fld );
                
              }

              // Runs after fldlib, so a user-defined field with the same key replaces the fldlib
              // entry; that loader assigns through the indexer.
              LoadUserDefinedFieldProperties(transaction);
            }

            transaction.Commit();
          }
          
        }


        /// <summary>
        /// Adds the User Defined Fields into the standard Field Library Cache
        /// </summary>
        /// <param name="transaction">Database transaction.</param>
        private static void LoadUserDefinedFieldProperties(Transaction transaction)
        {
            // An empty table name loads user-defined fields for every table.
            LoadUserDefinedFieldProperties(transaction, string.Empty);
        }

        public static void LoadUserDefinedFieldProperties(Transaction transaction, string tableName)
        {
            //add a check for table that don't exist
            if (!transaction.Connection.Database.ObjectExists("dbo", "udfdef"))
            {
                return;
            }

            // Seventeen columns, landing at indexes 1 to 17 of fieldInfoArray in this order:
            // xmltag is 4, delfld 12, relfld 16 and author 17.
            string fieldList = "tblnam,fldnum,fldnme,xmltag,fldtyp,fldlen,flddec,lowval,hghval,qwklst,usredt,";
            fieldList = fieldList + "delfld,rptmn1,rptmn2,rptmn3,relfld,author";
            string[] fieldInfoArray = new string[18];
            const bool isList = true;

            // Only rows with delfld = 0 are read. A non-empty tableName narrows the load to that
            // table, with any quotes in it doubled.
            string whereClause = " where delfld = 0";
            if (tableName.Length > 0)
            {
              whereClause += " and tblnam = '" + tableName.Replace("'", "''") + " '";
            }

            string sql = "Select " + fieldList + " from udfdef" + whereClause + " Order By tblnam,fldnum";
            RowData rowData = ReadData(transaction, sql, isList);
            List<string> outList = rowData.GetFieldData();
            string tableKey = string.Empty;
            string fieldKey = string.Empty;
            foreach (string vResultSet in outList)
            {
                fieldInfoArray = MBString.ConvertToStringArray(vResultSet);
                FldPrp fld = new FldPrp();
                fld.TblNme = fieldInfoArray[1];  // tblnum

                fld.FldNum = (int) MBString.Str_Num_Val(fieldInfoArray[2]); // fldnum
                // The field name is lower-cased here, unlike the fldlib loader, so this field's
                // cache key uses the lower-case name.
                fld.FldNme = fieldInfoArray[3].ToLower();
                // XmlTag and CanXml both come from the one xmltag column.
                fld.XmlTag = fieldInfoArray[4];
                fld.CanXml = fieldInfoArray[4];
                fld.FldDsc = string.Empty;
                fld.CanDsc =  string.Empty;
                fld.FldTyp = fieldInfoArray[5];
                fld.FldLen = (int) MBString.Str_Num_Val(fieldInfoArray[6]);
                fld.FldDec = (int) MBString.Str_Num_Val(fieldInfoArray[7]);
                fld.LowVal = MBString.Str_Num_Val(fieldInfoArray[8]);
                fld.HghVal = MBString.Str_Num_Val(fieldInfoArray[9]);
                fld.RelFld = fieldInfoArray[16];
                fld.Author = fieldInfoArray[17];
              fld.FldReq = 0;
              fld.DelFld = (int) MBString.Str_Num_Val(fieldInfoArray[12]); //delfld
              // Intrnl mirrors DelFld.
              fld.Intrnl = fld.DelFld;
              // Type code "D" gets WndBtn 1; every other type gets 0.
              if (fld.FldTyp == "D")
                  fld.WndBtn = 1;
              else
                  fld.WndBtn = 0;
              fld.ShtBtn = 0;
              fld.FndBtn = 0;
                fld.QwkLst = (int) MBString.Str_Num_Val(fieldInfoArray[10]); // qwklst
              fld.PckLst = 0;
              fld.OutBtn = 0;
                fld.UsrEdt = (int) MBString.Str_Num_Val(fieldInfoArray[11]);  // usredt
              fld.GrdDsp = 0;
              fld.SepDsc = 0;
              fld.GrdTtl = 0;
              fld.ScnRel = 0;
              fld.Dsply0 = 0;
              fld.DspDsc = 0;
              fld.ReqUnq = 0;
              fld.IsCryp = 0;
              fld.Defalt = string.Empty;
              // Derived in steps: GetUDFParentTableName maps TblNme to a table,
              // GetTableDescription gives that table's description, and
              // GetSingularTableDescription adjusts it before " Custom Fields" is appended.
              fld.TblDsc = MBString.GetSingularTableDescription(GetTableDescription(GetUDFParentTableName(fld.TblNme))) +
                " Custom Fields";
              fld.CanDrl = 0;
              fld.DrlInc = string.Empty;
                fld.RptMn1 = (int) MBString.Str_Num_Val(fieldInfoArray[13]);//rptmn1
                fld.RptMn2 = (int) MBString.Str_Num_Val(fieldInfoArray[14]);//rptmn2
                fld.RptMn3 = (int) MBString.Str_Num_Val(fieldInfoArray[15]); // rptmn3
              fld.Prompt = string.Empty;
              fld.CanPrm = string.Empty;
              fld.NatKey = 0;
              fld.RecDsc = 0;
              fld.LckLst = 0;
              fld.QwkMtc = 0;
              fld.UsrUnq = 0;
              fld.FldCse = 0;
              fld.UsrReq = 0;
              fld.UsrSkp = 0;
              fld.GrpAcs = string.Empty;
              fld.LckEdt = 0;
              fld.UsrPrm = string.Empty;
              fld.UsrDsc =string.Empty;
              fld.SplChk = 0;
              fld.HasGrp = 0;

                // Both caches use add-or-replace. A user-defined field therefore overrides a
                // fldlib entry with the same key, and reloading one table's fields updates its
                // entries in place. This method takes no lock of its own; when called from
                // LoadStaticFieldProperties it runs inside that method's lock on fieldProps.
                if (!fieldProps.ContainsKey(fld.TblNme + "." + fld.FldNme))
                {
                    fieldProps.Add(fld.TblNme + "." + fld.FldNme, fld);
                }
                else
                {
                    fieldProps[fld.TblNme + "." + fld.FldNme] = fld;
                }

                if (!fieldProps_ByTableAndFieldNum.ContainsKey(fld.TblNme + "¦" + fld.FldNum.ToString()))
                {
                    fieldProps_ByTableAndFieldNum.Add(fld.TblNme + "¦" + fld.FldNum.ToString(), fld);
                }
                else
                {
                    fieldProps_ByTableAndFieldNum[fld.TblNme + "¦" + fld.FldNum.ToString()] = fld;
                }
            }
        }



        public static void LoadStaticColumnProperties(NorveTor.SQL.Database database)
        {
          // The connection lives only for the column load and is disposed when the overload
          // returns.
          using (NorveTor.SQL.Connection connection = database.CreateConnection())
          {
            LoadStaticColumnProperties(connection);
          }
        }
        #endregion FieldPropCaches
    }
}
