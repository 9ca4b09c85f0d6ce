/*
 * Decides which menus and fields the current user may use, from group numbers stored against menus
 * and fields and the group numbers stored for each user in Usrlst. Process-wide static state ties
 * the methods together. SecurityGroups holds the user's group entries at indexes 1 to 5, and
 * Dbs_Vfy_Grp reads them, so Dbs_Vfy_Usr_SARA or SetUserSecurityGroups must fill them first.
 * IsCurrentUserSupervisor lets the menu and field checks pass everything, and callers fill the
 * supervisor list through Supervisors. Query rows are split with MBString.ConvertToStringArray,
 * and the code reads the first selected column at index 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

using NorveTor.SQL;

using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;

namespace ZalriRix.BusinessLogic
{
    public class Security
    {
        #region Public Static Fields

        /// <summary>
        /// Slots 1 to 5 hold the current user's group entries; slot 0 is never written or read in
        /// this class, and every caller in the process shares the array.
        /// </summary>
        public static string[] SecurityGroups = new string[6];

        #endregion Public Static Fields

        #region Public Static Properties

        /// <summary>
        /// Set outside this class; when true, Dbs_Scr_Lst hides nothing, every level of Dbs_Vfy_Grp
        /// passes, and Dbs_Vfy_Usr_SARA grants access even without a user row.
        /// </summary>
        public static bool IsCurrentUserSupervisor { get; set; }

        /// <summary>
        /// Ordinal, case-insensitive match against the supervisor list; an empty list or a null
        /// user gives false.
        /// </summary>
        public static bool IsUserSupervisor(string user)
        {
            foreach (string supervisor in _supervisors)
            {
                if (supervisor.Equals(user, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the list itself, not a copy, so adding names to it changes what IsUserSupervisor
        /// answers.
        /// </summary>
        public static List<string> Supervisors
        {
            get { return _supervisors; }
        }

        #endregion Public Static Properties

        #region Public Static Methods

        /// <summary>
        /// Runs the transaction overload inside a no-op transaction opened on the connection and
        /// commits it before returning the groups.
        /// </summary>
        public static List<int> GetSecurityGroupsForMenu(Connection connection, int menu1, int menu2, int menu3)
        {
            List<int> securityGroups = new List<int>();
            using (Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                securityGroups = Security.GetSecurityGroupsForMenu(transaction, menu1, menu2, menu3);

                transaction.Commit();
            }
            return securityGroups;
        }

        /// <summary>
        /// Returns every group number above zero for the menu entry whose three levels match
        /// exactly; Dbs_Vfy_Grp passes 0 for the lower levels to reach a higher entry, e.g. (12, 0,
        /// 0) for the top of menu 12.
        /// </summary>
        public static List<int> GetSecurityGroupsForMenu(Transaction transaction, int menu1, int menu2, int menu3)
        {
            List<int> securityGroups = new List<int>();

            string sql = "Select mnuacs.grpnum "
                + "From usrmnu,mnuacs,usrmnu "
                + "Inner Join mnuacs on usrmnu._idnum = mnuacs._idref "
                + "where usrmnu.menu_1 = " + menu1.ToString()
                + "  And usrmnu.menu_2 = " + menu2.ToString()
                + " And usrmnu.menu_3 = " + menu3.ToString()
                + " And mnuacs.grpnum > 0";

            string[] row = new string[2];

            RowData data = MiddleMan.ReadData(transaction, sql, true);
            List<string> resultRows = data.GetFieldData();
            foreach (string resultRow in resultRows)
            {
                row = MBString.ConvertToStringArray(resultRow);
                // Only grpnum is selected, so it is read at index 1 and its numeric text is cast
                // to int.
                securityGroups.Add((int)MBString.Str_Num_Val(row[1]));
            }

            return securityGroups;
        }

        /// <summary>
        /// Same lookup as the menu version, for one table field; a null table becomes an empty
        /// name, a null field throws at field.ToString(), and single quotes are doubled so they
        /// stay inside the SQL literals.
        /// </summary>
        public static List<int> GetSecurityGroupsForField(Connection connection, string table, string field)
        {
            List<int> securityGroups = new List<int>();
            {

                string sql = "Select fldacs.grpnum "
                    + "From usrfld,fldacs,usrfld "
                    + "Inner Join fldacs on usrfld._idnum = fldacs._idref "
                    + "where fldacs.grpnum > 0 "
                    + "And usrfld.tblnam = '" + (table ?? string.Empty).Replace("'", "''") + " ' "
                    + "And usrfld.fldnme = '" + field.ToString().Replace("'", "''") + " '";

                string[] row = new string[2];

                RowData data = MiddleMan_Extensions.ReadData(connection, sql, true, false);
                List<string> resultRows = data.GetFieldData();
                foreach (string resultRow in resultRows)
                {
                    row = MBString.ConvertToStringArray(resultRow);
                    securityGroups.Add((int)MBString.Str_Num_Val(row[1]));
                }
            }

            return securityGroups;
        }

        /// <summary>
        /// Maps each "table.field" to all of its group numbers, each wrapped in commas and
        /// concatenated. For example, rows (employ, payrat, 3) and (employ, payrat, 7) give
        /// "employ.payrat" with the value ",3,,7,". The commas let Dbs_Scr_Lst test membership with
        /// Contains(",7,") without also matching 17 or 70.
        /// </summary>
        public static Dictionary<string, string> GetSecurityGroupsForAllFields(Connection connection)
        {
            Dictionary<string, string> securityGroups = new Dictionary<string, string>();
            string sql = "Select usrfld.tblnam,usrfld.fldnme,fldacs.grpnum "
                + "From fldacs,usrfld,fldacs "
                + "Inner Join usrfld on fldacs._idref = usrfld._idnum "
                + "where fldacs.grpnum > 0";

            string[] row = new string[4];

            RowData data = MiddleMan_Extensions.ReadData(connection, sql, true, false);
            List<string> resultRows = data.GetFieldData();
            foreach (string resultRow in resultRows)
            {
                row = MBString.ConvertToStringArray(resultRow);
                // Columns 1 and 2 are the table and field names and column 3 is the group number.
                string tableDotField = row[1] + "." + row[2];
                string newValue = "," + row[3] + ",";
                string currentValue;
                if (securityGroups.TryGetValue(tableDotField, out currentValue))
                {
                    securityGroups[tableDotField] = currentValue + newValue;
                }
                else
                {
                    securityGroups.Add(tableDotField, newValue);
                }
            }
            return securityGroups;
        }

        /// <summary>
        /// Returns the non-empty group1 to group5 texts of the first matching Usrlst row,
        /// unconverted; the upper-cased name goes through Str_Pad_Wrd with width 128 before the
        /// comparison. No matching row gives an empty list.
        /// </summary>
        public static List<string> GetSecurityGroupsForUser(Connection connection, string userName)
        {
            List<string> securityGroups = new List<string>();
            string sql = string.Empty;
            sql = "Select group1,group2,group3,group4,group5 "
    + "From Usrlst "
    + "Where Ucase$(Usrlst.usrnme) = '" + MBString.Str_Pad_Wrd(userName.ToUpper(), 128, false).Replace("'", "''") + " '";


            RowData data = MiddleMan_Extensions.ReadData(connection, sql, true, false);
            string[] groups = new string[6];
            if (data.Count() > 0)
            {
                List<string> resultRows = data.GetFieldData();
                groups = MBString.ConvertToStringArray(resultRows[0]);
                // Columns 1 to 5 of the split row are group1 to group5.
                for (int i = 1; i <= 5; i++)
                {
                    if (groups[i].Length > 0)
                    {
                        securityGroups.Add(groups[i]);
                    }
                }

            }
            return securityGroups;
        }

        /// <summary>
        /// Returns every restricted "table.field" the user may not see, each followed by a tab,
        /// including after the last. A field stays visible once any of the given groups appears in
        /// its comma-wrapped list. Supervisors get an empty string. Fields with no groups never
        /// appear, because GetSecurityGroupsForAllFields only holds fields that have at least one
        /// group.
        /// </summary>
        public static string Dbs_Scr_Lst(Connection connection,
            string userName,
            string[] securityGroups)
        {
            StringBuilder hideTheseFields = new StringBuilder();

            if (!Security.IsCurrentUserSupervisor)
            {
                Dictionary<string, string> allFields =
                    Security.GetSecurityGroupsForAllFields(connection);

                foreach (KeyValuePair<string, string> fieldAndSecurity in allFields)
                {
                    string field = fieldAndSecurity.Key;
                    string securityGroup = fieldAndSecurity.Value;
                    bool hideIt = true;
                    // An empty securityGroups array leaves hideIt true, so every restricted field
                    // is hidden.
                    foreach (string userSecurityGroup in securityGroups)
                    {
                        if (string.IsNullOrEmpty(userSecurityGroup))
                        {
                            continue;
                        }
                        string trimmedUserSecurityGroup = string.Empty;
                        // Only the text before the first "|" is compared, e.g. "7|x" is looked up
                        // as ",7,".
                        if (userSecurityGroup.Contains("|"))
                        {
                            trimmedUserSecurityGroup = userSecurityGroup.Substring(0, userSecurityGroup.IndexOf("|"));
                        }
                        else
                        {
                            trimmedUserSecurityGroup = userSecurityGroup;
                        }

                        if (securityGroup.Contains("," + trimmedUserSecurityGroup + ","))
                        {
                            hideIt = false;
                            break;
                        }
                    }

                    if (hideIt)
                    {
                        hideTheseFields.Append(field + "\t");
                    }
                }
            }

            return hideTheseFields.ToString();
        }

        /// <summary>
        /// Copies groups[1] onward into the same slots of SecurityGroups, keeping what Str_Nxt_Stx
        /// returns for each entry with "|" as separator. groups[0] is ignored, and the array may
        /// hold at most six entries because SecurityGroups has six slots.
        /// </summary>
        public static void SetUserSecurityGroups(string[] groups)
        {
            string squggle = string.Empty;
            string groupItem = string.Empty;

            for (int i = 1; i < groups.Length; i++)
            {
                groupItem = groups[i];
                squggle = MBString.Str_Nxt_Stx(ref groupItem, "|");

                SecurityGroups[i] = squggle;

            }
        }

        /// <summary>
        /// Returns one MenuLevelSecurityGroup per menu access row with a group above zero, so a
        /// menu allowed to several groups appears several times.
        /// </summary>
        public static List<MenuLevelSecurityGroup> GetSecurityGroupsForAllMenus(Connection connection)
        {

            List<MenuLevelSecurityGroup> menuLevelSecurityGroups = new List<MenuLevelSecurityGroup>();

            //Get the records from the menu security table
            string sqlStatement = "Select usrmnu.menu_1,usrmnu.menu_2,usrmnu.menu_3,mnuacs.grpnum "
                + "From usrmnu,mnuacs,usrmnu "
                + "Inner Join mnuacs on usrmnu._idnum = mnuacs._idref "
                + "where mnuacs.grpnum > 0";

            string[] security = new string[6];

            RowData rdTable = null;
            rdTable = MiddleMan_Extensions.ReadData(connection, sqlStatement, true, false);
            List<string> resultRows = rdTable.GetFieldData();
            foreach (string resultRow in resultRows)
            {
                security = MBString.ConvertToStringArray(resultRow);
                // Columns 1 to 4 of the split row are the three menu levels and the group number.
                MenuLevelSecurityGroup menuLevelSecurityGroup = new MenuLevelSecurityGroup((int)MBString.Str_Num_Val(security[1]),
                    (int)MBString.Str_Num_Val(security[2]), (int)MBString.Str_Num_Val(security[3]), (int)MBString.Str_Num_Val(security[4]));
                menuLevelSecurityGroups.Add(menuLevelSecurityGroup);
            }

            return menuLevelSecurityGroups;
        }

        #region Dbs_Vfy_Grp

        /// <summary>
		///function determines if current user has proper security
		///For any given report, the report number is passed in, ie 070405
		///We want to verify that the usrmnu.menu_1=07 and usrmnu.menu_2=04 and usrmnu.menu_3=5
		///We don't check menu_4, as nothing exists past 3 levels down.
        /// </summary>
        /// <param name="strReportNumber"></param>
        /// <param name="userName"></param>
        /// <param name="connection"></param>
        /// <returns>-1 if the user has access, 0 otherwise</returns>
        public static int Dbs_Vfy_Grp(string strReportNumber,
            string userName,
            Connection connection)
        {
            int returnValue = 0;

            //Double check Supervisor-yes, I could combine this into the queries, but then
            //the search criteria would get really muddy.  Much easier to have supervisor sniper up front.

            int intMenue1 = 0;

            // Needs at least six characters: pairs of digits give the three menu levels, e.g.
            // "120300" gives 12, 3 and 0, so level 3 is skipped; Substring(2, 2) and Substring(4,
            // 2) throw on shorter input.
            string strReport = strReportNumber.Substring(0, Math.Min(strReportNumber.Length, 2));
            intMenue1 = (int)MBString.Str_Num_Val(strReport);
            int intMenue2 = 0;
            strReport = strReportNumber.Substring(2, 2);
            intMenue2 = (int)MBString.Str_Num_Val(strReport);
            int intMenue3 = 0;
            strReport = strReportNumber.Substring(4, 2);
            intMenue3 = (int)MBString.Str_Num_Val(strReport);
            string strGroup = string.Empty;

            int e = 0;
            int intGrpRow = 0;

            //See if menu 1 has any groups
            List<int> securityGroups = Security.GetSecurityGroupsForMenu(connection, intMenue1, 0, 0);
            intGrpRow = 0;

            // A level passes when it has no groups or the user is a supervisor. Otherwise some
            // menu group must equal the number parsed, through Str_Nxt_Str with "|", from one of
            // SecurityGroups[1..5]. The break leaves only the inner loop, but intGrpRow stays -1
            // once any match is found.
            if ((securityGroups.Count > 0) && (!Security.IsCurrentUserSupervisor))
            {
                foreach (int securityGroup in securityGroups)
                {
                    for (e = 1; e <= 5; e++)
                    {
                        strGroup = SecurityGroups[e];
                        int intSecurityGroup = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strGroup, "|"));
                        if (intSecurityGroup == securityGroup)
                        {
                            intGrpRow = -1;
                            break;
                        }

                    }


                }

                // Failing level 1 returns 0 at once, so the lower levels are never queried.
                if (intGrpRow == 0)
                {
                    return 0;
                }
                else
                {
                    returnValue = -1;
                }

            }
            else
            {
                returnValue = -1;
            }

            // Level 2 is checked only when the report number gives it a non-zero value; failing it
            // also returns 0 immediately.
            if (intMenue2 != 0)
            {
                //See if menu 2 has any groups
                securityGroups = Security.GetSecurityGroupsForMenu(connection, intMenue1, intMenue2, 0);

                intGrpRow = 0;


                if ((securityGroups.Count > 0) && (!Security.IsCurrentUserSupervisor))
                {
                    foreach (int securityGroup in securityGroups)
                    {
                        for (e = 1; e <= 5; e++)
                        {
                            strGroup = SecurityGroups[e];
                            int intSecurityGroup = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strGroup, "|"));
                            if (intSecurityGroup == securityGroup)
                            {
                                intGrpRow = -1;
                                break;
                            }

                        }
                    }

                    if (intGrpRow == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }

            }


            // Level 3 sets the result instead of returning, so access needs every checked level to
            // pass and the last check decides the value returned.
            if (intMenue3 != 0)
            {
                //See if menu 3 has any groups
                securityGroups = Security.GetSecurityGroupsForMenu(connection, intMenue1, intMenue2, intMenue3);

                intGrpRow = 0;


                if ((securityGroups.Count > 0) && (!Security.IsCurrentUserSupervisor))
                {
                    foreach (int securityGroup in securityGroups)
                    {
                        for (e = 1; e <= 5; e++)
                        {
                            strGroup = SecurityGroups[e];
                            int intSecurityGroup = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strGroup, "|"));
                            if (intSecurityGroup == securityGroup)
                            {
                                intGrpRow = -1;
                                break;
                            }

                        }

                    }


                    if (intGrpRow == 0)
                    {
                        returnValue = 0;
                    }
                    else
                    {
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }

            }


            return returnValue;
        }

        #endregion

        #region Dbs_Vfy_Usr_SARA

        /// <summary>
        /// Loads the user's five group columns from Usrlst into SecurityGroups as numeric text,
        /// with blank columns becoming empty strings, and returns -1 when the user row exists.
        /// Without a row, SecurityGroups is left as it was, and the result is -1 only for a
        /// supervisor, else 0.
        /// </summary>
        public static int Dbs_Vfy_Usr_SARA(string userName, Database database)
        {
            int returnValue = 0;
            string gropuNumbersString = string.Empty;
            string strSQL = string.Empty;
            string strGroup = string.Empty;
            string squggle = string.Empty;

            gropuNumbersString = "group1,group2,group3,group4,group5";
            strSQL = "Select " + gropuNumbersString +
                " From Usrlst Where Ucase$(Usrlst.usrnme) = '" +
                MBString.Str_Pad_Wrd(userName.ToUpper(), 128).Replace("'", "''") + " '";

            RowData data = MiddleMan_Extensions.ReadData(database, strSQL);
            string[] security = new string[6];
            List<string> resultRows = data.GetFieldData();
            if (resultRows.Count > 0)
            {
                security = MBString.ConvertToStringArray(resultRows[0]);

                for (int itr = 1; itr <= 5; itr++)
                {
                    if (security[itr].Length > 0)
                    {
                        // Stored as the text of the parsed number, so the Str_Num_Val calls in
                        // Dbs_Vfy_Grp read plain numbers.
                        SecurityGroups[itr] = MBString.Str_Num_Val(security[itr]).ToString();
                    }
                    else
                    {
                        SecurityGroups[itr] = "";
                    }
                }
                returnValue = -1;
            }
            else
            {
                if (IsCurrentUserSupervisor)
                {
                    returnValue = -1;
                }
            }

            return returnValue;
        }

        #endregion

        #region Dbs_Vfy_SecField

        /// <summary>
        /// Given a table name, this function gets the report menu numbers assigned to the table.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>Returns true if the table has a first level menu number or is a dashboard table</returns>
        public static bool GetMenuNumbersFromTableName(string tableName,
            out int menuLevel1, out int menuLevel2, out int menuLevel3)
        {
            bool returnValue = true;

            menuLevel1 = 0;
            menuLevel2 = 0;
            menuLevel3 = 0;

            string[] fieldProperties = new string[4];
            string strSQL = string.Empty;
            string rptmn1 = string.Empty;
            string rptmn2 = string.Empty;
            string rptmn3 = string.Empty;


            // The four dashboard tables return true with every menu level left at 0, and no lookup
            // is done.
            if ((tableName.ToLower() == "altdsh") ||
                (tableName.ToLower() == "dshdft") ||
                (tableName.ToLower() == "dshprf") ||
                (tableName.ToLower() == "dshscr"))
            {
                //But don't do lookups for these tables
                returnValue = true;
            }
            else
            {
                MiddleMan.FldPrp fieldProps;

                // Field properties are keyed by the lower-case table name, "¦" and a field number;
                // entry 0 of the table supplies the report menu numbers. An unknown table returns
                // false. A first level of 0 also returns false, though the levels found are still
                // written to the out parameters.
                if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(tableName.ToLower() + "¦0", out fieldProps))
                {
                    menuLevel1 = fieldProps.RptMn1;
                    menuLevel2 = fieldProps.RptMn2;
                    menuLevel3 = fieldProps.RptMn3;
                    returnValue = menuLevel1 > 0;
                }
                else
                {
                    returnValue = false;
                }

            }

            return returnValue;
        }

        #endregion


        #endregion Public Static Methods

        #region Private Static Methods

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to it are kept only in DEBUG builds, and even
        /// then it breaks only with a debugger attached.
        /// </summary>
        [Conditional("DEBUG")]
        private static void DebugBreak()
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

        }

        #endregion Private Static Methods

        #region Private Static Fields

        /// <summary>
        /// Starts empty; nothing in this class adds to it, so it is filled through the Supervisors
        /// property.
        /// </summary>
        private static List<string> _supervisors = new List<string>();

        #endregion Private Static Fields
    }

    /// <summary>
    /// The Security checks that callers call on the user name itself (user.IsUserSupervisor()).
    /// </summary>
    public static class SecurityExtensions
    {
        public static bool IsUserSupervisor(this string user) => Security.IsUserSupervisor(user);
    }
}
