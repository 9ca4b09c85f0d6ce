/*
 * Moves between table records by record number and builds comma-separated lists of cost codes.
 * Dbs_Lst_Rcd finds the highest record number a user may see. Dbs_Nxt_Rcd finds the next higher
 * one under the same filters and falls back to Dbs_Lst_Rcd when nothing follows. Both skip rows
 * flagged inactive and, for users under job-level or payroll security, rows whose job or employee
 * the user cannot access. The sub-account and service-contract variants step through records that
 * belong to one parent value, beeping when they reach the end. The cost-code builders gather
 * cstcde values from several tables and drop duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.EntsrvEvents;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        /// <summary>
        ///  Get Date From DB
        /// </summary>
        /// <param name="TblNam">Table Name, FldNme Field Nm, SchNme Search Name, TagNme Seacrh TagName</param>
        /// <returns>Date Value</returns>
        public static string Dbs_Get_Dte(NorveTor.SQL.Connection connection, string TblNam, string FldNme, string SchDte, string TagNme)
        {
            string lDteTmp = string.Empty;
            
            DBFunctions.Dbs_Cbs_Err("Dbs_Get_Dte");

            // The database is queried only when SchDte passes MbIsDate; otherwise the empty string
            // is returned and no lookup is made.
            if (MBDate.MbIsDate(SchDte))
            {
                // A single tag/value pair selects the row whose TagNme column equals SchDte, and
                // GetField returns that row's FldNme column.
                Dictionary<string, string> tagsAndValues = new Dictionary<string, string>();
                tagsAndValues.Add(TagNme, SchDte);
                lDteTmp = MiddleMan.GetField(connection, TblNam, FldNme, tagsAndValues);
            }
            return lDteTmp;                                           
        }

        #region "UI Functions"
        /// <summary>
        ///  Table Combo
        /// </summary>
        /// <param name="table">table name</param>
        /// <param name="ComboX">Name Of The Combobox To Be Filled</param>
        /// <returns></returns>
        public static void Dbs_Tbl_Cmb(string table, ref VbxComboBox ComboX)
        {
            MiddleMan.FldPrp fieldProperties;
            fieldProperties = new MiddleMan.FldPrp();
            // The current selection is saved before Items.Clear so it can be reselected at the
            // end; Math.Max turns a negative result into 0.
            decimal lVluNw = Math.Max(0, ListBoxManager.Lst_Cmb_Val(ComboX));
            ComboX.Items.Clear();

            // Picks this table's metadata entries with FldNum 0 and 1, comparing table names
            // without regard to case. Ordering by FldNum makes the first entry the record-number
            // column and the second the name column.
            var fieldNames =
                from tableFields in MiddleMan.fieldProps
                where tableFields.Value.TblNme.ToUpper() == table.ToUpper() && tableFields.Value.FldNum < 2
                orderby tableFields.Value.FldNum
                select new { tableFields.Value.FldNme };
            string recNoColName = string.Empty;
            string name = string.Empty;

            int lNum = 1;
            foreach (var field in fieldNames)
            {
                // The first field found becomes the key column and any later one the display
                // column; with only one match, name stays empty.
                if (lNum == 1)
                {
                    recNoColName = field.FldNme;
                }
                else
                {
                    name = field.FldNme;
                }
                lNum++;
            }

            // With key column A and display column B on table T, this builds "select A,B from T
            // order by A".
            string sqlStatement = string.Format("select {0},{1} from {2} order by {0}", recNoColName, name, table);
            var dt = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sqlStatement, true);
            List<string> fields = dt.GetFieldData();
            foreach (string field in fields)
            {
                // Entries 1 and 2 of the split row hold the two selected columns, so a row with
                // key 12 and name Smith becomes the item "12 - Smith".
                string[] idNameArray = MBString.ConvertToStringArray(field);
                ComboX.Items.Add(idNameArray[1] + " - " + idNameArray[2]);
            }

            // The combo's DataField is looked up to learn whether the bound field is required by
            // the system (FldReq) or by the user (UsrReq).
            string fldAt = Convert.ToString(ComboX.DataField);
            MiddleMan.Dbs_Get_Prp_New(ref fldAt, ref fieldProperties);
            // "0 - None" is offered first only when neither requirement flag is set, so an
            // optional field can be cleared.
            if (fieldProperties.FldReq == 0 && fieldProperties.UsrReq == 0)
            {
                ComboX.Items.Insert(0, "0 - None");
            }
            // Reselects the value saved before the list was cleared, so refilling the combo does
            // not lose the user's choice.
            ListBoxManager.Lst_Dft_Cmb(1, ComboX, lVluNw.ToString());            
        }

        /// <summary>
        /// Calls the full overload with messages enabled, so an empty result shows "No records
        /// found!".
        /// </summary>
        public static decimal Dbs_Lst_Rcd(NorveTor.SQL.Connection connection, string table)
        {
            bool SupressMessages = false;
            return Dbs_Lst_Rcd(connection, table, SupressMessages);
        }

        /// <summary>
        /// Returns the highest record number the current user may see in the table, or 0 when none
        /// qualifies.
        /// </summary>
        public static decimal Dbs_Lst_Rcd(NorveTor.SQL.Connection connection, string table,
            bool SupressMessages)
        {
            decimal LstRcd;
            LstRcd = 0;
            // The record-number column is the table's field with FldNum 0; fieldProps table names
            // are matched against the lowercased table name.
            var fieldNames =
                from tableFields in MiddleMan.fieldProps
                where tableFields.Value.FldNum == 0 && tableFields.Value.TblNme == table.ToLower()
                select new { tableFields.Value.FldNme };
            
            string RecordNumberFieldName = fieldNames.FirstOrDefault().FldNme;
            string BackupRecordNumberFieldName = RecordNumberFieldName;

            string JobNumberFieldName = string.Empty;
            // In actrec the record number is itself the job number; other tables linked to jobs
            // get their job column from JobSecurity.
            if (table.ToLower() == "actrec")
            {
                JobNumberFieldName = "recnum";
            }
            else if (JobSecurity.TablesRelatedToJob.Contains(table.ToLower()))
            {
                JobNumberFieldName = JobSecurity.GetFieldRelatedToJob(table.ToLower());
            }

            string EmployeeNumberFieldName = string.Empty;
            // In employ the record number is itself the employee number; payroll tables linked to
            // employees get their column from PayrollSecurity.
            if (table.ToLower() == "employ")
            {
                EmployeeNumberFieldName = "recnum";
            }
            else if (PayrollSecurity.PayrollTablesRelatedToEmployee.Contains(table.ToLower()))
            {
                EmployeeNumberFieldName = PayrollSecurity.GetFieldRelatedToEmployee(table.ToLower());
            }

            string JoinClausesAndInactiveCheck = string.Empty;

            // When the table has an inactv column, only rows with inactv = 0 are considered;
            // otherwise no Where clause is added.
            if (MiddleMan.TableHasInactiveColumn(table.ToLower()))
            {
                JoinClausesAndInactiveCheck = JoinClausesAndInactiveCheck + " Where " + table + ".inactv = 0";
            }

            // The job branch is tested first, so a user under both kinds of security on a table
            // linked to a job is filtered by job access only.
            if (GlobalConstants.UserSubjectToJobLevelSecurity && JobNumberFieldName.Length > 0)
            {
                string[] ls = new string[3];
                // sortField keeps the bare record column because RecordNumberFieldName may get the
                // job column appended below.
                string sortField = RecordNumberFieldName;
                
                int IndexOfRecordNumberField = 1;
                // When the two columns differ, both are selected and the job number is read from
                // entry 2. For example, "recnum, jobnum" checks ls[2] and returns ls[1]; when they
                // match, entry 1 serves both.
                if (RecordNumberFieldName != JobNumberFieldName)
                {
                    IndexOfRecordNumberField = 2;
                    RecordNumberFieldName = RecordNumberFieldName + ", " + JobNumberFieldName;
                }
                string sql = "Select " + RecordNumberFieldName + " from " + table + JoinClausesAndInactiveCheck
                    + " Order By " + sortField + " desc";
                // Every row is read in descending order because access can only be checked one row
                // at a time in code.
                RowData rows = MiddleMan_Extensions.ReadData(connection, sql);
                List<string> fields = rows.GetFieldData();
                foreach (var field in fields)
                {
                    ls = MBString.ConvertToStringArray(field);
                    // The first accessible row is the highest one. If none is accessible, LstRcd
                    // stays 0 and the message below may appear.
                    if (JobSecurity.HasAccessToJobRecord((MBString.Str_Num_Val(ls[IndexOfRecordNumberField]))))
                    {
                        LstRcd = MBString.Str_Num_Val(ls[1]);
                        break;
                    }
                }
            }
            else if (GlobalConstants.UserSubjectToPayrollSecurity && EmployeeNumberFieldName.Length > 0)
            {
                string[] ls = new string[3];
                string sortField = RecordNumberFieldName;
                
                int IndexOfRecordField = 1;
                
                // A separate variable is used here, so RecordNumberFieldName keeps the bare column
                // name for sorting.
                string OriginalRecordFieldName = RecordNumberFieldName;
                if (OriginalRecordFieldName != EmployeeNumberFieldName)
                {
                    IndexOfRecordField = 2;
                    OriginalRecordFieldName = OriginalRecordFieldName + ", " + EmployeeNumberFieldName;
                }
                string sql = "Select " + OriginalRecordFieldName + " from " + table + JoinClausesAndInactiveCheck
                    + " Order By " + sortField + " desc";
                RowData rows = MiddleMan_Extensions.ReadData(connection, sql);
                List<string> fields = rows.GetFieldData();
                foreach (var field in fields)
                {
                    ls = MBString.ConvertToStringArray(field);
                    if (PayrollSecurity.HasAccessToEmployeeRecord((MBString.Str_Num_Val(ls[IndexOfRecordField]))))
                    {
                        LstRcd = MBString.Str_Num_Val(ls[1]);
                        break;                    
                    }
                }
            }
            else
            {
                // With no per-row access check, a plain descending query is enough.
                string sql = "Select " + RecordNumberFieldName + " from " + table + JoinClausesAndInactiveCheck
                    + " Order By " + RecordNumberFieldName + " desc";

                // Avoid loading all the records just to determine the record number of the last record.
                string table_clause = string.Empty;
                // The " top 1 " argument limits the read to the single highest record; its first
                // value is taken as the record number.
                var lastrecord = MiddleMan_Extensions.ReadData(connection, sql, true, out table_clause, " top 1 ", true);
                if (lastrecord.Count() > 0)
                {
                    var vals = lastrecord.GetFieldData();
                    LstRcd = MBString.Str_Num_Val(vals[0]);                    
                }
            }
            // 0 is returned either way; SupressMessages only stops the message box from appearing.
            if ((LstRcd == 0) && (!SupressMessages))
            {
                MBMessageBox.mbMsgBox("No records found!");
            }
            return LstRcd;
        }
        
        /// <summary>
        /// LstRcd is a tab-separated string whose first token is the current record number; the
        /// caller's string is not changed because the parameter is not ref.
        /// </summary>
        public static decimal Dbs_Nxt_Rcd(NorveTor.SQL.Connection connection, string table, string LstRcd)
        {
            decimal LstRcd_ = 0;
            // For example, "42\tSmith" gives ThsRcd 42.
            decimal ThsRcd = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LstRcd, "\t"));
            // A current record of 0 (no record chosen) jumps straight to the last visible record.
            if (ThsRcd == 0)
            {
                return Dbs_Lst_Rcd(connection, table);
            }
            
            var fieldNames =
                from tableFields in MiddleMan.fieldProps
                where tableFields.Value.FldNum == 0 && tableFields.Value.TblNme == table.ToLower()
                select new { tableFields.Value.FldNme };

            string RecordNumberFieldName = fieldNames.FirstOrDefault().FldNme;
            string BackupRecordNumberFieldName = RecordNumberFieldName;

            string JobNumberFieldName = string.Empty;
            if (table.ToLower() == "actrec")
            {
                JobNumberFieldName = "recnum";
            }
            else if (JobSecurity.TablesRelatedToJob.Contains(table.ToLower()))
            {
                JobNumberFieldName = JobSecurity.GetFieldRelatedToJob(table.ToLower());
            }

            string EmployeeNumberFieldName = string.Empty;
            if (table.ToLower() == "employ")
            {
                EmployeeNumberFieldName = "recnum";
            }
            else if (PayrollSecurity.PayrollTablesRelatedToEmployee.Contains(table.ToLower()))
            {
                EmployeeNumberFieldName = PayrollSecurity.GetFieldRelatedToEmployee(table.ToLower());
            }


            // Limits the search to records after the current one; with ThsRcd 42 and column recnum
            // this gives " Where recnum > 42". The inactive filter is added with And.
            string table_clause = " Where " + RecordNumberFieldName +  " > " + ThsRcd.ToString();
            if (MiddleMan.TableHasInactiveColumn(table.ToLower()))
            {
                table_clause = table_clause + " And " + table + ".inactv = 0";
            }

            // Same column pairing as in Dbs_Lst_Rcd, but sorted ascending, so the first accessible
            // row is the nearest following record.
            if (GlobalConstants.UserSubjectToJobLevelSecurity && JobNumberFieldName.Length > 0)
            {
                string[] ls = new string[3];
                string sortField = RecordNumberFieldName;
                
                
                int IndexOfOriginalRecordField = 1;
                if (RecordNumberFieldName != JobNumberFieldName)
                {
                    IndexOfOriginalRecordField = 2;
                    RecordNumberFieldName = RecordNumberFieldName + ", " + JobNumberFieldName;
                }

                string sql = "Select " + RecordNumberFieldName + " from " + table + table_clause
                    + " Order By " + sortField + " asc";
                RowData rows = MiddleMan_Extensions.ReadData(connection, sql);
                // With no following rows, navigation stays on the last visible record. If rows
                // exist but none is accessible, LstRcd_ stays 0 and 0 is returned.
                if (rows.Count() > 0)
                {
                    List<string> fields = rows.GetFieldData();
                    foreach (var field in fields)
                    {
                        ls = MBString.ConvertToStringArray(field);
                        if (JobSecurity.HasAccessToJobRecord((MBString.Str_Num_Val(ls[IndexOfOriginalRecordField]))))
                        {
                            // ls[1] is the record-number column whether one or two columns were
                            // selected.
                            LstRcd_ = MBString.Str_Num_Val(ls[1]);
                            break;
                        }
                    }
                }
                else
                {
                    return Dbs_Lst_Rcd(connection, table);
                }
            }
            else if (GlobalConstants.UserSubjectToPayrollSecurity && EmployeeNumberFieldName.Length > 0)
            {
                string[] ls = new string[3];
                string sortField = RecordNumberFieldName;
                
                
                int IndexOfOriginalRecordField = 1;
                string OriginalRecordFieldName = RecordNumberFieldName;
                
                if (OriginalRecordFieldName != EmployeeNumberFieldName)
                {
                    IndexOfOriginalRecordField = 2;
                    OriginalRecordFieldName = OriginalRecordFieldName + ", " + EmployeeNumberFieldName;
                }

                string sql = "Select " + OriginalRecordFieldName + " from " + table + table_clause
                    + " Order By " + sortField + " asc";
                RowData rows = MiddleMan_Extensions.ReadData(connection, sql);
                List<string> fields = rows.GetFieldData();
                
                // No following rows falls back to the last visible record; rows that are all
                // inaccessible leave LstRcd_ at 0.
                if (fields.Count() > 0)
                {
                    foreach (var field in fields)
                    {
                        ls = MBString.ConvertToStringArray(field);
                        if (PayrollSecurity.HasAccessToEmployeeRecord((MBString.Str_Num_Val(ls[IndexOfOriginalRecordField]))))
                        {
                            LstRcd_ = MBString.Str_Num_Val(ls[1]);
                            break;
                        }
                    }
                }
                else
                {
                    return Dbs_Lst_Rcd(connection, table);
                }
            }
            else
            {
                // For ledger transactions, GL source security adds its own conditions to
                // table_clause through the ref parameter before the query is built.
                if (GLSourceSecurity.UserSubjectToGLSourceSecurity && table.ToLower() == "lgrtrn")
                {
                    GLSourceSecurity.GetGLWhereClause(ref table_clause);
                }

                using (NorveTor.SQL.Command command = connection.CreateCommand())
                {
                    // Bracket-escaped identifiers guard the column and table names inside [ ]. The
                    // CAST to bigint lets GetInt64 read the value, and TOP 1 with ASC returns only
                    // the nearest following record.
                    using (NorveTor.SQL.Reader reader = command.ExecuteQuery(
                        String.Format("SELECT TOP 1 CAST([{0}] as bigint) [RecordNumber] FROM [{1}] {2} ORDER BY [{0}] ASC",
                            RecordNumberFieldName.EscapeBrackets(), table.EscapeBrackets(), table_clause)))
                    {
                        // A following record is returned at once; with none, navigation wraps to
                        // the last visible record.
                        if (reader.HasRows)
                        {
                            reader.Read(); // Only need the first one.
                            return Convert.ToDecimal(reader.GetInt64(0));
                        }
                        else
                            return Dbs_Lst_Rcd(connection, table);
                    }
                }
            }

            
            // Only the two security branches reach this point.
            return LstRcd_;
        }
        #endregion
        /// <summary>
        ///  Split Account-Last Record In List
        /// </summary>
        /// <param name="IdxRcd">Account Whoes Max Section Segment Is Required</param>
        /// <returns></returns>
        public static decimal Dbs_Nxt_Sub_Rcd(NorveTor.SQL.Connection connection, string LstRcd, string IdxRcd)
        {
            // Returns the next sub-account record under account IdxRcd, or 0 with a beep when the
            // current record is already the last active one.
            decimal aSubNum = 0;
            string aSubTmp = string.Empty;
            string aRecTmp = string.Empty;
            string aRecSql = string.Empty;
            string sqlstatemnt = string.Empty;
            string ThsRcd = string.Empty;
            
            DBFunctions.Dbs_Cbs_Err("Dbs_Nxt_Sub_Rcd");
            string table_clause = string.Empty;
            
            // An empty list means no current record, so the account's last sub-account is used
            // through Lst_Sub_Rcd.
            if (LstRcd.Length != 0)
            {
                // ThsRcd is the first tab-separated token of the list, trimmed, and is compared as
                // text below.
                ThsRcd = MBString.Str_Nxt_Str(1, ref LstRcd, "\t").Trim();

                // Finds the highest active sub-account record under this account, to detect that
                // the current record is already the end.
                aRecSql = "Select lgrsub.recnum From lgrsub where lgrsub.ctract = " + (MBString.Str_Num_Val(IdxRcd)).ToString()
                    + " And lgrsub.inactv = 0 ORDER BY  lgrsub.recnum desc";
                
                string[] ls = new string[2];
                var lastrecord = MiddleMan_Extensions.ReadData(connection, aRecSql, true, out table_clause, " top 1 ", false);
                List<string> fields = lastrecord.GetFieldData();
                if (fields.Count > 0)
                {
                    aRecTmp = fields[0];
                }

                // When the current record is the last one, the method beeps and returns 0 so the
                // caller does not move.
                if (aRecTmp.Trim() == ThsRcd)
                { System.Media.SystemSounds.Beep.Play(); return aSubNum; }

                // The step forward is only taken when the current record is positive and really
                // belongs to this account (ctract); otherwise the last sub-account is used.
                if (MBString.Str_Num_Val(ThsRcd) > 0)
                {
                    Dictionary<string, string> tagsAndValues = new Dictionary<string, string>();
                    tagsAndValues.Add("ctract", MBString.Str_Num_Val(IdxRcd).ToString());
                    tagsAndValues.Add("recnum", MBString.Str_Num_Val(ThsRcd).ToString());
                    if (MiddleMan.RecordExists(connection, "lgrsub", tagsAndValues))
                    {
                        // Picks the nearest higher recnum in the same account. For example,
                        // current 7 with records 5, 7 and 9 gives 9.
                        aRecSql = "Select recnum from lgrsub Where ctract = " + (MBString.Str_Num_Val(IdxRcd)).ToString() + " And recnum > " + (MBString.Str_Num_Val(ThsRcd)).ToString() 
                            + " Order By recnum asc";
                        string aRecTmp1 = string.Empty;
                        var aRecord = MiddleMan_Extensions.ReadData(connection, aRecSql, true, out table_clause, " top 1 ", false);
                        if (aRecord.Count() > 0)
                        {
                            List<string> f1 = aRecord.GetFieldData();
                            aSubNum = MBString.Str_Num_Val(f1[0]);
                        }
                        else
                        { System.Media.SystemSounds.Beep.Play(); return MBString.Str_Num_Val(aSubTmp); }
                    }
                    else
                    { aSubNum = MasterBuilder.Forms.GL.SubAccounts.Lst_Sub_Rcd(IdxRcd); }
                }
                else
                { aSubNum = MasterBuilder.Forms.GL.SubAccounts.Lst_Sub_Rcd(IdxRcd); }
            }
            else
            { aSubNum = MasterBuilder.Forms.GL.SubAccounts.Lst_Sub_Rcd(IdxRcd); }
            return aSubNum;
        }

        /// <summary>
        ///  Last Record In List/Srv_Cnt
        /// </summary>
        /// <param name="IdxRcd">Account Whoes Max Sub_Account Is Required</param>
        /// <returns></returns>
        public static decimal Dbs_Nxt_Srv_Rcd(NorveTor.SQL.Connection connection, ref string LstRcd, string IdxRcd)
        {
            // Works like Dbs_Nxt_Sub_Rcd, but for service contracts grouped by client number
            // (clnnum) in srvcnt, with no inactive filter.
            decimal aSubNum = 0;
            string aSubTmp = string.Empty;
            string aRecTmp = string.Empty;
            string aRecSql = string.Empty;
            string sqlstatemnt = string.Empty;
            string ThsRcd = string.Empty;
            
            DBFunctions.Dbs_Cbs_Err("Dbs_Nxt_Srv_Rcd");

            string table_clause = string.Empty;
            // LstRcd is passed by ref, so any change Str_Nxt_Str makes to it while taking the
            // first token reaches the caller.
            if (LstRcd.Length != 0)
            {
                ThsRcd = MBString.Str_Nxt_Str(1, ref LstRcd, "\t").Trim();

                // Finds the client's highest contract record; when the current one equals it, the
                // method beeps and returns 0.
                aRecSql = "Select srvcnt.recnum From srvcnt where srvcnt.clnnum = " + (MBString.Str_Num_Val(IdxRcd)).ToString()
                    +" ORDER BY srvcnt.recnum desc";

                string[] ls = new string[2];
                var lastrecord = MiddleMan_Extensions.ReadData(connection, aRecSql, true, out table_clause, " top 1 ", false);
                List<string> fields = lastrecord.GetFieldData();
                if (fields.Count > 0)
                {
                    aRecTmp = fields[0];
                }

                if (aRecTmp.Trim() == ThsRcd)
                { System.Media.SystemSounds.Beep.Play(); return aSubNum; }

                // Only a positive current record that exists for this client is stepped forward;
                // otherwise Dbs_Lst_Srv_Rcd supplies the client's last contract.
                if (MBString.Str_Num_Val(ThsRcd) > 0)
                {
                    Dictionary<string, string> tagsAndValues = new Dictionary<string, string>();
                    tagsAndValues.Add("clnnum", MBString.Str_Num_Val(IdxRcd).ToString());
                    tagsAndValues.Add("recnum", MBString.Str_Num_Val(ThsRcd).ToString());
                    if (MiddleMan.RecordExists(connection, "srvcnt", tagsAndValues))
                    {
                        // Nearest higher recnum for the same client; if there is none, the method
                        // beeps and does not move.
                        aRecSql = "Select recnum from srvcnt Where clnnum = " + (MBString.Str_Num_Val(IdxRcd)).ToString() + " And recnum > " + (MBString.Str_Num_Val(ThsRcd)).ToString() 
                            + " Order By recnum asc";
                        string aRecTmp1 = string.Empty;
                        var aRecord = MiddleMan_Extensions.ReadData(connection, aRecSql, true, out table_clause, " top 1 ", false);
                        if (aRecord.Count() > 0)
                        {
                            List<string> f1 = aRecord.GetFieldData();
                            aSubNum = MBString.Str_Num_Val(f1[0]);
                        }
                        else
                        { System.Media.SystemSounds.Beep.Play(); return MBString.Str_Num_Val(aSubTmp); }
                    }
                    else
                    { aSubNum = MasterBuilder.Forms.AR.ServiceContracts.Dbs_Lst_Srv_Rcd(IdxRcd); }
                }
                else
                { aSubNum = MasterBuilder.Forms.AR.ServiceContracts.Dbs_Lst_Srv_Rcd(IdxRcd); }
            }
            else
            { aSubNum = MasterBuilder.Forms.AR.ServiceContracts.Dbs_Lst_Srv_Rcd(IdxRcd); }

            return aSubNum;
        }

        /// <summary>
        /// Defaults to the job_phase format, so the input must contain an underscore.
        /// </summary>
        internal static string CreateCostCodeLimits(string job_phase)
        {
            return CreateCostCodeLimits(job_phase, false);
        }

        /// <summary>
        /// Add cost code limits in Job expanded text mode
        /// </summary>
        /// <param name="job_phase">Job number, underscore and Job Phase number or
        /// just Job Number if jobOnly is true</param>
        /// <param name="jobOnly">Differentiate between the above two formats</param>
        /// <returns></returns>
        internal static string CreateCostCodeLimits(string job_phase, bool jobOnly)
        {
            // A null or empty key yields no limits and no database access.
            if (string.IsNullOrEmpty(job_phase))
            {
                return string.Empty;
            }
            string jobnum = string.Empty;
            string phsnum = string.Empty;
            string cstcde = string.Empty;

            if (jobOnly == true) //"_" will not be part of JobNumber, so the underscore search will fail if jobOnly is true
            {
                jobnum = job_phase;
            } 
            else 
            {
                // "105_3" splits into job "105" and phase "3". Without an underscore, IndexOf
                // returns -1 and Substring throws, which is why jobOnly exists.
                jobnum = job_phase.Substring(0, job_phase.IndexOf("_"));
                phsnum = job_phase.Substring(job_phase.IndexOf("_") + 1);
            }

            System.Text.StringBuilder limits = new System.Text.StringBuilder();
            using (NorveTor.SQL.Connection connection =
                DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The budget lines (bdglin) for the job, narrowed to the phase unless jobOnly,
                // supply the first set of cost codes.
                string sqlstatement = "Select cstcde from bdglin where recnum = " + MBString.Str_Num_Val(jobnum).ToString();
                if (jobOnly == false)
                {
                    sqlstatement = sqlstatement + " and phsnum = " + MBString.Str_Num_Val(phsnum).ToString();
                }
                RowData rows = MiddleMan.ReadData(connection, sqlstatement);
                List<string> fields = rows.GetFieldData();
                foreach (var field in fields)
                {
                    limits.Append(field).Append(",");
                }
            }
            // When the budget has no codes, change orders are not examined and no limits are
            // returned.
            if (limits.Length == 0)
            {
                return string.Empty;
            }

            using (NorveTor.SQL.Connection connection =
                DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Adds cost codes from sbcgln rows joined by recnum to change-order (prmchg) rows
                // for the same job and, when given, phase.
                string sqlstatement = "Select sbcgln.cstcde from sbcgln, prmchg, sbcgln inner join prmchg on sbcgln.recnum = prmchg.recnum where prmchg.jobnum = " + MBString.Str_Num_Val(jobnum).ToString();
                if (jobOnly == false)
                {
                    sqlstatement = sqlstatement + " and prmchg.phsnum = " + MBString.Str_Num_Val(phsnum).ToString();
                }
                RowData rows = MiddleMan.ReadData(connection, sqlstatement);
                List<string> fields = rows.GetFieldData();
                // Duplicates are checked against the codes already in the list.
                List<string> existing = limits.ToString().Split(',').ToList();
                foreach (var field in fields)
                {
                    // Codes already in the list, whether from the budget or an earlier row, are
                    // skipped so each appears once.
                    if (!existing.Contains(field))
                    {
                        existing.Add(field);
                        limits.Append(field).Append(",");
                    }
                }
            }

            // Return comma-separated string, no trailing comma.
            if (limits.ToString().Length > 0)
            {
                // Drops the single trailing comma, so "A,B," becomes "A,B".
                return limits.ToString().Substring(0, limits.Length - 1);
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Build the cost code limits for a subcontract
        /// </summary>
        /// <param name="subcontractNumber"></param>
        /// <returns></returns>
        internal static string CreateSubcontractCostCodeLimits(string subcontractNumber = null)
        {
            // A null or empty subcontract number returns no limits.
            if (!string.IsNullOrEmpty(subcontractNumber))
            {
                System.Text.StringBuilder limits = new System.Text.StringBuilder();
                List<string> universalCodes = new List<string>();
                decimal subRecordNumber = 0;
                using (NorveTor.SQL.Connection connection =
                    DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Get Subcontract record
                    subRecordNumber =
                        MBString.Str_Num_Val(
                        MiddleMan.GetField(connection, "subcon", "recnum", subcontractNumber, "ctcnum"));

                    //  Add any job-specific cost code limits for this Subcon.
                    string sqlstatement = "Select sbcnln.cstcde from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum Where subcon.recnum = " + subRecordNumber.ToString();
                    RowData rows = MiddleMan.ReadData(connection, sqlstatement);
                    List<string> fields = rows.GetFieldData();
                    // Empty codes and codes already collected are skipped, so each code appears
                    // once in the result.
                    foreach (var field in fields)
                    {
                        if (string.IsNullOrEmpty(field) || universalCodes.Contains(field))
                        {
                            continue;
                        }
                        universalCodes.Add(field);
                        limits.Append(field).Append(",");
                    }

                    // If the subcontract number doesn't exist, return immediately with no cost code limits.
                    if (subRecordNumber == 0)
                    {
                        return string.Empty;
                    }

                    //  Add any limits for this Subcontract that are the same as Universal Cost Code limits
                    sqlstatement = "Select sbcgln.cstcde from sbcgln where sbcgln.vndctc = " + subRecordNumber.ToString();
                    rows = MiddleMan.ReadData(connection, sqlstatement);
                    fields = rows.GetFieldData();
                    foreach (var field in fields)
                    {
                        // Skip duplicate fields.
                        if (universalCodes.Contains(field))
                        {
                            continue;
                        }
                        universalCodes.Add(field);
                        limits.Append(field).Append(",");
                    }
                }

                // Return comma-separated string, no trailing comma.
                if (limits.ToString().Length > 0)
                {
                    return limits.ToString().Substring(0, limits.Length - 1);
                }

            }
        return String.Empty;
        }

        /// <summary>
        /// Build the cost code limits for a purchase order
        /// </summary>
        /// <param name="poNumber"></param>
        /// <returns></returns>
        internal static string CreatePOCostCodeLimits(string poNumber = null)
        {

            // A null or empty PO number returns no limits.
            if (!string.IsNullOrEmpty(poNumber))
            {

                System.Text.StringBuilder limits = new System.Text.StringBuilder();
                List<string> universalCodes = new List<string>();

                using (NorveTor.SQL.Connection connection =
                            DatabaseConnection.singleton.Database.CreateConnection())
                {

                    // Get POs record
                    decimal poRecordNumber =
                        MBString.Str_Num_Val(
                        MiddleMan.GetField(connection, "pchord", "recnum", poNumber, "OrdNum"));

                    //  Add any job-specific cost code limits for this PO.
                    string sqlstatement = "Select cstcde From pcorln Where RecNum = " + poRecordNumber.ToString();
                    RowData rows = MiddleMan.ReadData(connection, sqlstatement);
                    List<string> fields = rows.GetFieldData();
                    foreach (var field in fields)
                    {
                        if (string.IsNullOrEmpty(field) || universalCodes.Contains(field))
                        {
                            continue;
                        }
                        universalCodes.Add(field);
                        limits.Append(field).Append(",");
                    }

                }

                // Return comma-separated string, no trailing comma.
                if (limits.ToString().Length > 0)
                {
                    return limits.ToString().Substring(0, limits.Length - 1);
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Previous sub account record for the given account
        /// </summary>
        public static decimal Dbs_Prv_Sub_Rcd(NorveTor.SQL.Connection connection, string LstRcd, string IdxRcd)
        {
            // Mirrors Dbs_Nxt_Sub_Rcd in the other direction: it returns the previous sub-account
            // under IdxRcd, or 0 with a beep at the first one.
            decimal aSubNum = 0;
            string aSubTmp = string.Empty;
            string aRecTmp = string.Empty;
            string aRecSql = string.Empty;

            DBFunctions.Dbs_Cbs_Err("Dbs_Prv_Sub_Rcd");
            string get_table_clause = string.Empty;
            // An empty list means no current record, so the account's first sub-account is used
            // through Fst_Sub_Rcd.
            if (LstRcd.Length != 0)
            {
                // LstRcd is replaced by its own first tab-separated token, trimmed, and from here
                // on holds the current record number.
                LstRcd = MBString.Str_Nxt_Str(1, ref LstRcd, "\t").Trim();

                // Finds the lowest active sub-account record under the account; when the current
                // record equals it, there is nothing before it.
                aRecSql = "Select lgrsub.recnum From lgrsub where lgrsub.ctract = " + (MBString.Str_Num_Val(IdxRcd)).ToString()
                    + " And lgrsub.inactv = 0 ORDER BY  lgrsub.recnum asc";
                string[] ls = new string[2];
                var lastrecord = MiddleMan_Extensions.ReadData(connection, aRecSql, true, out get_table_clause, " top 1 ", false);
                List<string> fields = lastrecord.GetFieldData();
                if (fields.Count > 0 && fields[0] == LstRcd)
                {
                    System.Media.SystemSounds.Beep.Play(); return aSubNum;
                }
                // The step back is only taken when the current record is positive and exists under
                // this account; otherwise the first sub-account is used.
                if (MBString.Str_Num_Val(LstRcd) > 0)
                {
                    Dictionary<string, string> tagsAndValues = new Dictionary<string, string>();
                    tagsAndValues.Add("ctract", MBString.Str_Num_Val(IdxRcd).ToString());
                    tagsAndValues.Add("recnum", MBString.Str_Num_Val(LstRcd).ToString());
                    if (MiddleMan.RecordExists(connection, "lgrsub", tagsAndValues))
                    {
                        // Picks the nearest lower recnum in the same account. For example, current
                        // 9 with records 5, 7 and 9 gives 7.
                        aRecSql = "Select recnum from lgrsub Where ctract = " + (MBString.Str_Num_Val(IdxRcd)).ToString() + " And recnum < " + MBString.Str_Num_Val(LstRcd).ToString() 
                            + " Order By recnum desc";
                        
                        string table_clause = string.Empty;
                        var record = MiddleMan_Extensions.ReadData(connection, aRecSql, true, out table_clause, " top 1 ", false);
                        if (record.Count() > 0)
                        {
                            List<string> f1 = record.GetFieldData();

                            aSubNum = MBString.Str_Num_Val(f1[0]);
                        }
                        else
                        {
                            // No lower record under this account: the method beeps and returns the
                            // value of the unset aSubTmp instead of moving.
                            System.Media.SystemSounds.Beep.Play(); return MBString.Str_Num_Val(aSubTmp);
                        }
                    }
                    else
                    { aSubNum = MasterBuilder.Forms.GL.SubAccounts.Fst_Sub_Rcd(IdxRcd); }
                }
                else
                { aSubNum = MasterBuilder.Forms.GL.SubAccounts.Fst_Sub_Rcd(IdxRcd); }
            }
            else
            { aSubNum = MasterBuilder.Forms.GL.SubAccounts.Fst_Sub_Rcd(IdxRcd); }
            return aSubNum;

        }
    }
}
