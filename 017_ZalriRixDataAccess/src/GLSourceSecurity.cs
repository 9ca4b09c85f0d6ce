/*
 * Restricts general-ledger queries to the source numbers that a user's security groups allow.
 * PopulateGLSourceSecurityAccessList fills the process-wide UserGLSourceAccessList from the grplst
 * srclst value of each group. CompanyHasGLSourceSecurityForGroup decides from all grplst rows
 * whether any group restricts sources, and may store that answer in UserSubjectToGLSourceSecurity.
 * ModifiedGLSourceSecuritySQL rebuilds a query on lgrtrn or lgtnln, with GetGLWhereClause
 * appending a filter on lgrtrn.srcnum built from the list, so the list must be populated before
 * SQL is rewritten.
 */
using System;
using System.Collections.Generic;
using ZalriRix.StringUtilities;

namespace ZalriRix.DataAccess
{
    public class GLSourceSecurity
    {
        /// <summary>
        /// Assigned by CompanyHasGLSourceSecurityForGroup whenever skipSettingVariable is false.
        /// </summary>
        public static bool UserSubjectToGLSourceSecurity { get; set; }

        /// <summary>
        /// Distinct source numbers allowed to the current user, shared by every caller in the
        /// process; GetGLWhereClause turns it into the srcnum filter, and an empty list allows only
        /// source 0.
        /// </summary>
        public static List<int> UserGLSourceAccessList = new List<int>();

        ///<summary>
        ///Read lgr source security attributes for the current user from grplst records into the UserGLSourceAccessList.
        ///</summary>
        ///<param name="connection">Connection: current database connection</param>
        public static void PopulateGLSourceSecurityAccessList(NorveTor.SQL.Connection connection, string[] securityGroups)
        {
            // Clearing first means each call replaces any earlier access rather than adding to it.
            UserGLSourceAccessList.Clear();

            // Only slots 1 through 5 are read, so securityGroups needs at least six elements; slot
            // 0 is ignored and empty slots are skipped.
            for (int i = 1; i <= 5; i++)
            {
                if (securityGroups[i].Length > 0)
                {
                    string securityGroupAccess = securityGroups[i];

                    // Str_Nxt_Stx with "|" yields the group name used to fetch that group's srclst
                    // from grplst.
                    string groupName = MBString.Str_Nxt_Stx(ref securityGroupAccess, "|");

                    string sourceNumbersString = MiddleMan.GetField(connection, "grplst", "srclst", groupName, "recnum");

                    // The loop ends only as Str_Nxt_Stx consumes sourceNumbersString through ref,
                    // taking one comma-separated piece per pass. Each piece is converted by
                    // Str_Num_Val and cast to int, and a number is added only once across groups,
                    // so "3,7" and "7,9" give 3, 7, 9.
                    while (sourceNumbersString.Length > 0)
                    {
                        int sourceNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sourceNumbersString, ","));

                        if (!UserGLSourceAccessList.Contains(sourceNumber))
                        {
                            UserGLSourceAccessList.Add(sourceNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the transaction overload inside a no-op transaction on the connection and commits
        /// it, returning the same answer.
        /// </summary>
        public static bool CompanyHasGLSourceSecurityForGroup(NorveTor.SQL.Connection connection, bool skipSettingVariable)
        {
            bool companyHasGLSourceSecurity = false;

            using (NorveTor.SQL.Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                companyHasGLSourceSecurity = CompanyHasGLSourceSecurityForGroup(transaction, skipSettingVariable);

                transaction.Commit();
            }

            return companyHasGLSourceSecurity;
        }

        /// <summary>
        /// Reads srclst from every grplst row and returns true as soon as one value, split by
        /// ConvertToStringArray, has a non-empty second element; with no such row, or no rows at
        /// all, the answer is false.
        /// </summary>
        public static bool CompanyHasGLSourceSecurityForGroup(NorveTor.SQL.Transaction transaction, bool skipSettingVariable)
        {
            bool companyHasGLSourceSecurity = false;
            string sql = "Select srclst from grplst";

            string[] sourceNumbers = new string[2];

            RowData currentRow = MiddleMan.ReadData(transaction, sql);

            List<string> fieldData = currentRow.GetFieldData();

            foreach (string fieldValue in fieldData)
            {
                sourceNumbers = MBString.ConvertToStringArray(fieldValue);

                if (sourceNumbers[1].Length > 0)
                {
                    companyHasGLSourceSecurity = true;
                    break;
                }
            }

            if (!skipSettingVariable) UserSubjectToGLSourceSecurity = companyHasGLSourceSecurity;

            return companyHasGLSourceSecurity;
        }

        /// <summary>
        /// Tables naming lgrtrn (checked first, case-insensitively) get the filter directly, while
        /// tables naming only lgtnln are first related to their lgrtrn header through
        /// JobSecurity.ModifySQLForRelationToHeader; any other tables give an empty string. Both
        /// branches always emit a Where, because GetGLWhereClause never leaves the clause empty.
        /// </summary>
        public static string ModifiedGLSourceSecuritySQL(NorveTor.SQL.Transaction transaction, string existingSQL, string queryFields, string queryTables, string whereClause, string orderBy)
        {
            string glSourceSecuritySQL = string.Empty;

            if (queryTables.ToLower().Contains("lgrtrn"))
            {
                glSourceSecuritySQL = "Select " + queryFields + " From " + queryTables;

                if (queryTables.ToLower() == "lgrtrn")
                {
                    if (queryFields == "*")
                    {
                        queryFields = MiddleMan.GetFieldList("lgrtrn",true);
                    }

                    queryFields = JobSecurity.FixQueryFields(queryFields, "lgrtrn");

                    if (whereClause.Length > 0)
                    {
                        whereClause = JobSecurity.FixWhereClause(whereClause.Trim(), "lgrtrn");
                    }
                }

                // Parenthesising keeps an Or inside the caller's clause from binding to the
                // appended And, so "a=1 Or b=2" becomes "(a=1 Or b=2) And (...)".
                if (whereClause.Length > 0)
                {
                    whereClause = "(" + whereClause + ")";
                }

                GetGLWhereClause(ref whereClause);

                glSourceSecuritySQL += " Where " + whereClause;

                if (orderBy.Length > 0)
                {
                    glSourceSecuritySQL = glSourceSecuritySQL + " Order By " + orderBy;
                }
            }
            else if (queryTables.ToLower().Contains("lgtnln"))
            {
                string headerTableName = string.Empty;

                string headerTableAlias = string.Empty;

                string lineTableName = string.Empty;

                JobSecurity.ModifySQLForRelationToHeader("lgtnln", "lgrtrn", ref queryFields, queryTables, ref whereClause, ref orderBy, ref headerTableName, ref headerTableAlias, ref lineTableName);

                // ModifySQLForRelationToHeader returns these three pieces, which are concatenated
                // in this order to form the From clause.
                queryTables = headerTableName + lineTableName + headerTableAlias;

                glSourceSecuritySQL = "Select " + queryFields + " From " + queryTables;

                if (whereClause.Length > 0)
                {
                    whereClause = "(" + whereClause + ")";
                }

                GetGLWhereClause(ref whereClause);

                glSourceSecuritySQL += " Where " + whereClause;

                if (orderBy.Length > 0)
                {
                    glSourceSecuritySQL = glSourceSecuritySQL + " Order By " + orderBy;
                }
            }

            return glSourceSecuritySQL;
        }

        /// <summary>
        /// Appends the source restriction to whereClause in place and also returns it. An empty
        /// access list adds lgrtrn.srcnum = 0; otherwise one equality per allowed source is joined
        /// with Or, so sources 3 and 7 with "(x=1)" give "(x=1) And (lgrtrn.srcnum = 3 Or
        /// lgrtrn.srcnum = 7)". Each number comes from an int, so only digits and a sign reach the
        /// SQL.
        /// </summary>
        public static string GetGLWhereClause(ref string whereClause)
        {
            string securitySQL = string.Empty;

            if (UserGLSourceAccessList.Count == 0)
            {
                if (whereClause.Length > 0)
                {
                    whereClause = whereClause + " And lgrtrn.srcnum = 0";
                }
                else
                {
                    //must be select all

                    whereClause = "lgrtrn.srcnum = 0";
                }
            }
            else
            {
                string gloSourceSecuritySQL = "(";
                string connector = string.Empty;

                foreach (int sourceNumber in UserGLSourceAccessList)
                {
                    gloSourceSecuritySQL = gloSourceSecuritySQL + connector + "lgrtrn.srcnum = " + sourceNumber.ToString();

                    connector = " Or ";
                }

                gloSourceSecuritySQL += ")";

                if (whereClause.Length > 0)
                {
                    whereClause = whereClause + " And " + gloSourceSecuritySQL;
                }
                else
                {
                    //must be select all

                    whereClause = whereClause + gloSourceSecuritySQL;
                }
            }

            return whereClause;
        }
    }
}
