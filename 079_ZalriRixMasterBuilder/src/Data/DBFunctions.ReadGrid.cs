/*
 * Reads records for record-by-record navigation, description lookups and grid filling over a
 * NorveTor SQL connection. Dbs_Prv_Srv_Rcd and Dbs_Prv_Rcd step back to the previous key, either
 * within one client's service contracts or within any table, and fall back to first-record lookups
 * when nothing earlier is found. Dbs_Prv_Rcd also applies job, payroll and GL source security.
 * Dbs_Red_Dsc turns a key into its description, reads parent keys for child tables from
 * GlobalConstants, and can cache results in the shared static QuickKey dictionary between a
 * StartBuffer and an EndBuffer call. ReadGrid wraps its row loop in that buffer pair, writes each
 * query row into an MBGrid and decodes related keys through Dbs_Red_Dsc. Dbs_Get_Fds rewrites a
 * query so every field is table-qualified and builds the column header string.
 */
using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        // Dbs_Prv_Srv_Rcd
        public static decimal Dbs_Prv_Srv_Rcd(NorveTor.SQL.Connection connection, ref string LstRcd, string IdxRcd)
        {
            // Returns the srvcnt recnum just before LstRcd for client IdxRcd. A zero result with a
            // beep means LstRcd is already the client's lowest record. An empty LstRcd, a zero
            // value or a key not found under this client falls back to
            // ServiceContracts.DefInstance.Dbs_Fst_Srv_Rcd. Example: with records 4, 7 and 9 and
            // LstRcd "9", the result is 7.
            decimal functionReturnValue = default(decimal);
            string rcdLkp = String.Empty;
            string returnData = String.Empty;
            string selectSql = String.Empty;

            Dbs_Cbs_Err("Dbs_Prv_Srv_Rcd");

            string queryFields = String.Empty;

            if (LstRcd.Length != 0)
            {
                // Only the first tab-separated token is kept, so "12\tAcme" becomes "12". Because
                // LstRcd is passed by ref, the caller also sees the shortened value.
                LstRcd = MBString.Str_Nxt_Str(1, ref LstRcd, "\t").Trim();

                // Ascending order together with the " top 1 " argument to ReadData selects the
                // first row, which is the client's lowest recnum. It is used to detect that
                // nothing lies before LstRcd.
                selectSql = "Select " +
                    "srvcnt.recnum " +
                    "From srvcnt where " +
                    "srvcnt.clnnum = " + MBString.Str_Num_Val(IdxRcd).ToString() + " " +
                    "ORDER BY  srvcnt.recnum asc";

                string[] srow = new string[2];
                RowData srwdata = connection.ReadData(selectSql, true, out returnData, " top 1 ", false);
                List<string> srows = srwdata.GetFieldData();

                // The values are compared as text, so the fetched value must match the trimmed
                // token exactly. On a match the user is already on the first record, so the method
                // beeps and returns zero.
                if ((srows.Count() > 0) && (srows[0] == LstRcd))
                {
                    System.Media.SystemSounds.Beep.Play();
                    return functionReturnValue;
                }

                // Only a key whose numeric value is above zero is looked up. Anything else goes to
                // the first-record fallback.
                if (MBString.Str_Num_Val(LstRcd) > 0)
                {
                    //Find Last Entry For Service Log
                    Dictionary<string, string> whereSchema = new Dictionary<string, string>();
                    whereSchema.Add("clnnum", MBString.Str_Num_Val(IdxRcd).ToString());
                    whereSchema.Add("recnum", MBString.Str_Num_Val(LstRcd).ToString());

                    // The current key must exist under this client before the method steps back
                    // from it. A key belonging to another client goes to the client's first record
                    // instead.
                    if (MiddleMan.RecordExists(connection, "srvcnt", whereSchema))
                    {
                        // Descending order with " top 1 " picks the largest recnum below LstRcd.
                        // For example, when the client has 4, 7 and 9 and LstRcd is 9, the result
                        // is 7.
                        selectSql = "Select recnum from srvcnt " +
                            "Where clnnum = " + MBString.Str_Num_Val(IdxRcd).ToString() + " " +
                            "And recnum < " + MBString.Str_Num_Val(LstRcd).ToString() + " " +
                            "Order By recnum desc";
                        string uselessStringData = string.Empty;
                        RowData srvcntRows = connection.ReadData(selectSql, true, out uselessStringData, " top 1 ", false);
                        if (srvcntRows.Count() > 0)
                        {
                            List<string> rows = srvcntRows.GetFieldData();
                            functionReturnValue = MBString.Str_Num_Val(rows[0]);
                        }
                        else
                        {
                            // No earlier record was found, so the user gets a beep instead of a
                            // move.
                            System.Media.SystemSounds.Beep.Play();
                            return MBString.Str_Num_Val(rcdLkp);
                        }
                    }
                    else
                    {
                        functionReturnValue = ServiceContracts.DefInstance.Dbs_Fst_Srv_Rcd(IdxRcd);
                    }
                }
                else
                {
                    functionReturnValue = ServiceContracts.DefInstance.Dbs_Fst_Srv_Rcd(IdxRcd);
                }
            }

            else
            {
                functionReturnValue = ServiceContracts.DefInstance.Dbs_Fst_Srv_Rcd(IdxRcd);
            }

            return functionReturnValue;
        }
        // Dbs_Cln_Ovr
        public static int Dbs_Cln_Ovr(NorveTor.SQL.Connection connection, decimal ClnNum)
        {
            // Sums acrinv.invnet over the client's invoices whose due date is before today and
            // whose status is below 4. It returns -1 only when that sum is positive and the user
            // answers anything other than Yes; in every other case it returns 0. A ClnNum of zero
            // or less skips the query entirely.
            int functionReturnValue = 0;
            decimal ClnBal = default(decimal);
            string returnData = String.Empty;
            string selectSql = String.Empty;

            Dbs_Cbs_Err("Dbs_Cln_Ovr");

            if (ClnNum > 0)
            {

                // The current date is wrapped in # delimiters, so the backend must accept that
                // date literal form.
                selectSql = "Select " +
                    "acrinv.invnet " +
                    "from acrinv,actrec,acrinv inner join actrec On " +
                    "acrinv.jobnum = actrec.recnum " +
                    "where " +
                    "actrec.clnnum = " + ClnNum + " and " +
                    "acrinv.duedte < #" + MBDate.CurDte() + "# and " +
                    "acrinv.status < 4";

                string[] rows = new string[2];
                RowData rowdata = connection.ReadData(selectSql);
                List<string> drows = rowdata.GetFieldData();
                foreach (string rowString in drows)
                {
                    // Each row string is split into an array that is read from index 1, so rows[1]
                    // holds invnet, the only selected column.
                    rows = rowString.ConvertToStringArray();
                    ClnBal = ClnBal + MBString.Str_Num_Val(rows[1]);
                }
                // Example: overdue amounts of 1200.5 and 300 give 1500.5, shown as "1,500.50". A
                // sum below one shows with no leading zero, such as ".75", because the format has
                // only # digits before the point.
                if (ClnBal > 0)
                {
                    if (MBMessageBox.mbMsgBox("Reminder: This client has an overdue balance of " + ClnBal.ToString("###,###,###.00") + ".\n\nDo you want to create a new job anyway?", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "") != MsgBoxResult.Yes)
                    {
                        functionReturnValue = -1;
                    }
                }
            }
            return functionReturnValue;
        }

        public static decimal Dbs_Prv_Rcd(NorveTor.SQL.Connection connection, string table, string LstRcd)
        {
            // Returns the key of the record just before LstRcd in the table. It skips inactive
            // rows and rows the user may not see under job, payroll or GL source security. When
            // the query finds nothing earlier, Dbs_Fst_Rcd supplies the result. In the two
            // security branches, rows that exist but are all denied leave the result at 0.
            decimal functionReturnValue = default(decimal);

            decimal kvlu = 0;
            // Only the first tab-separated token counts, and LstRcd is a value parameter, so the
            // caller's string is not changed. A zero value means there is no current record, so
            // the first record is returned.
            kvlu = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LstRcd, "\t"));
            if (kvlu == 0)
            { return Dbs_Fst_Rcd(connection, table); }

            // The key field is the table's entry with FldNum 0 in MiddleMan.fieldProps. When no
            // such entry exists, FirstOrDefault yields null and reading FldNme throws, so every
            // table navigated here needs that entry.
            string sKeyFld = (from tableFields in MiddleMan.fieldProps where tableFields.Value.FldNum==0 && tableFields.Value.TblNme==table.ToLower() select new { tableFields.Value.FldNme }).FirstOrDefault().FldNme;

            string kFld = sKeyFld;

            // JobNumber names the column that ties a row to a job. It is recnum for actrec itself,
            // the field JobSecurity reports for job-related tables, and empty for tables with no
            // job link.
            string JobNumber = string.Empty;
            if (table.ToLower() == "actrec")
            {
                JobNumber = "recnum";
            }
            else if (JobSecurity.TablesRelatedToJob.Contains(table.ToLower()))
            {
                JobNumber = JobSecurity.GetFieldRelatedToJob(table.ToLower());
            }

            // EmpNumber is built the same way for employee links, from employ.recnum or from
            // PayrollSecurity's mapping.
            string EmpNumber = string.Empty;
            if (table.ToLower() == "employ")
            {
                EmpNumber = "recnum";
            }
            else if (PayrollSecurity.PayrollTablesRelatedToEmployee.Contains(table.ToLower()))
            {
                EmpNumber = PayrollSecurity.GetFieldRelatedToEmployee(table.ToLower());
            }

            // Example: with kvlu 9 and keys 3, 5 and 9, this filter keeps 3 and 5, and the
            // descending sort below puts 5 first.
            string whereSql = " Where " + sKeyFld + " < " + kvlu;

            if (MiddleMan.TableHasInactiveColumn(table.ToLower()))
            {
                whereSql += " And " + table + ".inactv = 0";
            }

            // When a table maps to both job and payroll security, job security wins, because only
            // the first matching branch runs.
            if (GlobalConstants.UserSubjectToJobLevelSecurity && JobNumber.Length > 0)
            {
                string[] rows = new string[3];

                // Select the job key field and the keyfield as well if they differ. So when jobs and ap invoices are listed
                string queryFields = sKeyFld;
                // Row arrays are read from index 1. When both fields are selected, index 1 is the
                // key and index 2 the job field. When the key itself is the job field, index 1
                // serves for both.
                int rowToUseIndex = 1;
                if (sKeyFld != JobNumber)
                {
                    rowToUseIndex = 2;
                    queryFields = sKeyFld + ", " + JobNumber;
                }

                // No TOP limit is used here, because the first row the user may access can lie
                // anywhere in the descending list.
                string selectSql = "Select " + queryFields +
                    " from " +
                    table +
                    whereSql +
                    " Order By " + kFld + " desc";

                RowData rowdata = connection.ReadData(selectSql);
                if (rowdata.Count() > 0)
                {
                    List<string> drows = rowdata.GetFieldData();
                    foreach (string rowString in drows)
                    {
                        rows = rowString.ConvertToStringArray();
                        // The first row in descending key order whose job passes
                        // HasAccessToJobRecord wins. For example, if key 5 belongs to a denied job
                        // and key 3 to an allowed one, the result is 3.
                        if (JobSecurity.HasAccessToJobRecord(rows[rowToUseIndex].Str_Num_Val()))
                        {
                            functionReturnValue = rows[1].Str_Num_Val();
                            break;
                        }
                    }
                }
                else
                {
                    // Only an empty result falls back to the first record; a list of rows that are
                    // all denied does not.
                    return Dbs_Fst_Rcd(connection, table);
                }
            }
            else if (GlobalConstants.UserSubjectToPayrollSecurity && EmpNumber.Length > 0)
            {
                string[] rows = new string[3];

                // Select the employee key field and the keyfield as well if they differ.
                string queryFields = sKeyFld;
                int rowToUseIndex = 1;

                // This uses the same layout as the job branch: the employee field is appended as
                // index 2 only when it differs from the key field.
                string empNumberForKeyField = kFld;
                if (empNumberForKeyField != EmpNumber)
                {
                    rowToUseIndex = 2;
                    empNumberForKeyField = empNumberForKeyField + ", " + EmpNumber;
                }

                string selectSql = "Select " + empNumberForKeyField +
                    " from " +
                    table +
                    whereSql +
                    " Order By " + queryFields + " desc";

                RowData rowdata = connection.ReadData(selectSql);
                List<string> drows = rowdata.GetFieldData();
                if (drows.Count() > 0)
                {
                    foreach (string rowString in drows)
                    {
                        rows = rowString.ConvertToStringArray();
                        // Returns the first key, scanning downward, whose employee passes
                        // HasAccessToEmployeeRecord.
                        if (PayrollSecurity.HasAccessToEmployeeRecord(rows[rowToUseIndex].Str_Num_Val()))
                        {
                            functionReturnValue = rows[1].Str_Num_Val();
                            break;
                        }
                    }
                }
                else
                {
                    return Dbs_Fst_Rcd(connection, table);
                }

            }
            else
            {
                // GL source security narrows only lgrtrn, by appending its clause to whereSql
                // before the query text is built.
                if (GLSourceSecurity.UserSubjectToGLSourceSecurity && table.ToLower() == "lgrtrn")
                {
                    GLSourceSecurity.GetGLWhereClause(ref whereSql);
                }

                // The key and table names go through EscapeBrackets. The CAST to bigint lets
                // GetInt64 read the key, and TOP 1 with descending order returns the largest key
                // below kvlu.
                using (var cmd = connection.CreateCommand())
                using (NorveTor.SQL.Reader r = cmd.ExecuteQuery(
                    string.Format(
                    "SELECT TOP 1 CAST([{0}] as bigint) [RecordNumber] FROM [{1}] {2} ORDER BY [{0}] DESC",
                    kFld.EscapeBrackets(),
                    table.EscapeBrackets(),
                    whereSql)
                    ))
                {
                    if (r.HasRows)
                    {
                        r.Read();
                        // The bigint is widened to decimal to match the method's return type.
                        return Convert.ToDecimal(r.GetInt64(0));
                    }
                    else
                    {
                        return Dbs_Fst_Rcd(connection, table);
                    }
                }
            }

            return functionReturnValue;
        }

        // Dbs_Rcd_Cnt:  Finds The Record Count Of A Given File
        public static int Dbs_Rcd_Cnt(NorveTor.SQL.Connection connection, string TblNme)
        {

            // Counts rows by selecting only the table's first column (ordinal 0) and letting
            // MiddleMan.Dbs_Qry_Cnt count the result.
            string fldNme = DataDefs.GetFieldNameFromOrdinalPosition(TblNme, 0);
            string queryStr = "Select " + fldNme + " from " + TblNme;
            return MiddleMan.Dbs_Qry_Cnt(connection, queryStr, true, true);

        }
        public static int Dbs_Rcd_Cnt(NorveTor.SQL.Transaction transaction, string TblNme)
        {

            // Same count as the connection overload, but the query runs through the given
            // transaction.
            string fldNme = DataDefs.GetFieldNameFromOrdinalPosition(TblNme, 0);
            string queryStr = "Select " + fldNme + " from " + TblNme;
            return MiddleMan.Dbs_Qry_Cnt(transaction, queryStr, true, true);

        }
        // Dbs_Red_Dsc
        public static string Dbs_Red_Dsc(NorveTor.SQL.Connection connection, string TblNme, string SchStr, SetBuffer Buffering)
        {
            // Convenience overload that discards the inactive flag.
            bool isInactiveRecord;
            return Dbs_Red_Dsc(connection, TblNme, SchStr, Buffering, out isInactiveRecord);
        }
        public static string Dbs_Red_Dsc(NorveTor.SQL.Connection connection, string TblNme, string SchStr, SetBuffer Buffering, out bool isInactiveRecord)
        {
            // Returns the description text for key SchStr in TblNme and reports through
            // isInactiveRecord whether the row is marked inactive. Any Buffering value other than
            // NoChange only switches the cache, empties it and returns an empty string, with no
            // lookup. Several tables are keyed under a parent taken from GlobalConstants, so
            // callers must set CtlAct, JobAct, ClnLoc, ClnEqp or SubConRecNum before looking them
            // up. Whitespace-only results are returned when the parent is missing or access is
            // denied.
            decimal LgrAct = default(decimal);
            int subact = 0;
            string RetStr = string.Empty;
            isInactiveRecord = false;

            Dbs_Cbs_Err("Dbs_Red_Dsc");

            //Don't query the UDF table names because the results reader will get messed up because it was opened by the calling function
            if (MiddleMan.IsUDFTableName(TblNme))
            {
                return RetStr;

            }

            // StartBuffer and EndBuffer both replace QuickKey with a new dictionary, so each
            // buffered run starts with an empty cache. ReadGrid calls this pair around its row
            // loop.
            if (Buffering != SetBuffer.NoChange)
            {
                if (Buffering == SetBuffer.StartBuffer)
                {
                    BufferOn_Dbs_Red_Dsc = true;
                }
                else if (Buffering == SetBuffer.EndBuffer)
                {
                    BufferOn_Dbs_Red_Dsc = false;
                }
                QuickKey = new Dictionary<string, string>();
                return string.Empty;
            }

            // A cache hit returns only the stored text. isInactiveRecord stays false for hits,
            // because the flag is not cached.
            if (BufferOn_Dbs_Red_Dsc)
            {
                string subKeyVal = String.Empty;

                if (QuickKey.TryGetValue(TblNme + SchStr, out subKeyVal))
                {
                    return subKeyVal;
                }
            }

            // An empty SchStr skips every lookup and returns an empty string.
            if (SchStr.Length != 0)
            {
                Dictionary<string, string> queryArgs = new Dictionary<string, string>();

                // Build query args for lookup keys
                switch (TblNme.ToUpper())
                {
                    case "LGRSUB":
                        // With no current account in CtlAct, queryArgs stays empty, and the lookup
                        // below uses lgrsub's own key field with SchStr alone.
                        if (GlobalConstants.CtlAct.Length != 0)
                        {
                            // subact is read from the lgract row for CtlAct. A zero value ends
                            // this case with a single space and no lookup.
                            subact = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", GlobalConstants.CtlAct, "recnum"));
                            LgrAct = MBString.Str_Num_Val(GlobalConstants.CtlAct);

                            // Accounts that match LedgerProps.LgrDed entries 4, 5 or 7 take their
                            // description from eqpmnt by recnum instead of from lgrsub.
                            if (LgrAct == LedgerProps.LgrDed[4] || LgrAct == LedgerProps.LgrDed[5] || LgrAct == LedgerProps.LgrDed[7])
                            {
                                TblNme = "eqpmnt";
                                queryArgs.Add("recnum", SchStr);
                            }
                            else
                            {
                                if (subact == 0)
                                {
                                    // A non-empty RetStr skips the lookup below. Since queryArgs
                                    // is empty here, this single space is also cached when
                                    // buffering is on.
                                    RetStr = " ";
                                    break;
                                }
                                else
                                {
                                    queryArgs.Add("recnum", SchStr);
                                    queryArgs.Add("ctract", GlobalConstants.CtlAct);
                                }
                            }
                        }
                        break;
                    case "JOBPHS":
                        // Phases are keyed by job and phase number, so the job in JobAct is
                        // required. An empty value or "-1" returns two spaces without a lookup.
                        if (GlobalConstants.JobAct.Length != 0 && GlobalConstants.JobAct != "-1")
                        {
                            queryArgs.Add("recnum", GlobalConstants.JobAct);
                            queryArgs.Add("phsnum", SchStr);
                        }
                        else
                        {
                            RetStr = "  ";
                            break;
                        }
                        break;
                    case "BIDITM":
                        // Same pattern as JOBPHS: keyed by the job in JobAct and by the item
                        // number.
                        if (GlobalConstants.JobAct.Length != 0 && GlobalConstants.JobAct != "-1")
                        {
                            queryArgs.Add("recnum", GlobalConstants.JobAct);
                            queryArgs.Add("itmnum", SchStr);
                        }
                        else
                        {
                            RetStr = "  ";
                            break;
                        }
                        break;
                    case "SRVLOC":
                        // Locations are keyed under GlobalConstants.ClnLoc. Without it, three
                        // spaces are returned.
                        if (GlobalConstants.ClnLoc.Length != 0 && GlobalConstants.ClnLoc != "-1")
                        {
                            queryArgs.Add("recnum", GlobalConstants.ClnLoc);
                            queryArgs.Add("locnum", SchStr);
                        }
                        else
                        {
                            RetStr = "   ";
                            break;
                        }
                        break;
                    case "SRVEQP":
                        // Equipment lines use GlobalConstants.ClnEqp as their parent. Without it,
                        // four spaces are returned.
                        if (GlobalConstants.ClnEqp.Length != 0 && GlobalConstants.ClnEqp != "-1")
                        {
                            queryArgs.Add("recnum", GlobalConstants.ClnEqp);
                            queryArgs.Add("eqpnum", SchStr);
                        }
                        else
                        {
                            RetStr = "    ";
                            break;
                        }
                        break;
                    case "SBCNLN":
                        // Subcontract lines use GlobalConstants.SubConRecNum as their parent.
                        // Without it, five spaces are returned.
                        if (GlobalConstants.SubConRecNum.Length != 0 && GlobalConstants.SubConRecNum != "-1")
                        {
                            queryArgs.Add("recnum", GlobalConstants.SubConRecNum);
                            queryArgs.Add("linnum", SchStr);
                        }
                        else
                        {
                            RetStr = "     ";
                            break;
                        }
                        break;
                    case "ACTREC":
                        // A job the user may not see returns six spaces instead of its
                        // description, and that result is cached when buffering. A key with no
                        // actrec row still goes through the normal lookup.
                        if (GlobalConstants.UserSubjectToJobLevelSecurity && MiddleMan.RecordExists(connection, "actrec", SchStr, "recnum") && !JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(SchStr)))
                        {
                            RetStr = "      ";
                            break;
                        }
                        break;
                    default:
                        break;
                }

                // Check return string to continue (Most cases it should do this)
                if (RetStr == string.Empty)
                {
                    // get field to lookup from table
                    string descFld = DataDefs.GetDescriptionFieldName(TblNme);
                    
                    // Check if the table has an inactive field, if so, also add that field to the results
                    string inactiveColumnDataType = "";
                    // When the table has an inactv column, its type code is returned too, and the
                    // column is appended to the selected fields so one read returns both values.
                    bool tableHasInactiveColumn = MiddleMan.TableHasInactiveColumn(TblNme.ToLower(), out inactiveColumnDataType);
                    if (tableHasInactiveColumn)
                    {
                        descFld += ",inactv";
                    }

                    // Look up by the key field or by the query args.
                    string arrStr = string.Empty;
                    // Tables without a parent key are read by their key field. The composite-key
                    // cases are read with queryArgs instead.
                    if (queryArgs.Count == 0)
                    {
                        string idFld = DataDefs.GetKeyFieldName(TblNme);
                        arrStr = MiddleMan.GetField(connection, TblNme, descFld, SchStr, idFld);
                    }
                    else
                    {
                        arrStr = MiddleMan.GetField(connection, TblNme, descFld, queryArgs); 
                    }

                    // The result is tab-separated in select order, so the first token is the
                    // description and the next one, when requested, is inactv.
                    RetStr = MBString.Str_Nxt_Stx(ref arrStr, "\t");
                    if (tableHasInactiveColumn)
                    {
                        // An N-typed inactv column counts 1 as inactive, and a Y-typed one counts
                        // "Y". Any other type code leaves the flag false.
                        if (inactiveColumnDataType == "N")
                        {
                            isInactiveRecord = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref arrStr, "\t")) == 1;
                        }
                        else if (inactiveColumnDataType == "Y")
                        {
                            isInactiveRecord = MBString.Str_Nxt_Stx(ref arrStr, "\t") == "Y";
                        }
                    }
                }
                // Composite-key results are not cached, because they depend on a GlobalConstants
                // parent that is not part of the TblNme + SchStr key. The TryGetValue miss above
                // keeps Add from meeting an existing key.
                if (BufferOn_Dbs_Red_Dsc && queryArgs.Count == 0)
                {
                    QuickKey.Add(TblNme + SchStr, RetStr);
                }
            }
            return RetStr;
        }
        // Dbs_Red_Dsc
        public static string Dbs_Red_Dsc(NorveTor.SQL.Connection connection, string TblNme, string SchStr)
        {
            bool isInactiveRecord;
            // Unbuffered lookup that discards the inactive flag.
            return Dbs_Red_Dsc(connection, TblNme, SchStr, SetBuffer.NoChange, out isInactiveRecord);
        }

        public static string Dbs_Red_Dsc(NorveTor.SQL.Connection connection, string TblNme, string SchStr, out bool isInactiveRecord)
        {
            return Dbs_Red_Dsc(connection, TblNme, SchStr, SetBuffer.NoChange, out isInactiveRecord);
        }

        //Dbs_Red_grd
        public static int ReadGrid(NorveTor.SQL.Connection connection, string SqlQry, string FldStr, MBGrid GridX, VbxTextBox TextX)
        {
            // Passes false for both skip flags, so job-level and payroll security both apply.
            return ReadGrid(connection, SqlQry, FldStr, GridX, TextX, false, false);
        }
        public static int ReadGrid(NorveTor.SQL.Connection connection, string SqlQry, string FldStr, MBGrid GridX, VbxTextBox TextX, bool skipJobLevelSecurity, bool skipPayrollSecurity = false)
        {
            // Runs SqlQry and writes each row into GridX. Related keys become "key - description"
            // text, Y/N fields become Yes/No, and color fields become cell colors. Descriptions
            // come from Dbs_Red_Dsc with its cache on for the whole run. The jobphs and lgrsub
            // decodes read parent keys that the loop stores in GlobalConstants. The method returns
            // -1; the first visible column it finds is used only to place the current cell.
            int functionReturnValue = 0;
            string GrdStr = string.Empty;
            string RcdCmp = string.Empty;
            string RelTbl = string.Empty;
            decimal subact = 0;
            decimal ctract = 0;

            int j = 0;
            int clncol = 0;
            int max_col = 0;
            int min_col = 0;
            int Row = 0;
            int stdcol = 0;
            StringBuilder fldlst = new StringBuilder();
            fldlst.Append(string.Empty);
            int k = 0;
            int Idx = 0;
            string tempFields = string.Empty;
            string fields = string.Empty;

            Dbs_Cbs_Err("Dbs_Red_Grd");

            MiddleMan.FldPrp prp = new MiddleMan.FldPrp();

            // The wait cursor and Redraw set to false last until the grid is finished, so cell
            // writes do not repaint one at a time.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            GridX.Redraw = false;

            // Clear the information in the grid
            GridManager.Clr_Grd(GridX);

            // Start buffering the descriptions
            Dbs_Red_Dsc(connection, "", "", SetBuffer.StartBuffer);

            // Clear list of related decodes 
            TextX.Text = "";

            // Remove any trailing comma
            if (FldStr.EndsWith(","))
            {
                FldStr = FldStr.Substring(0, FldStr.Length - 1);
            }

            // Example: "a.x,a.y,a.z," is trimmed to "a.x,a.y,a.z", which has two commas, so
            // fieldCount is 3. The arrays get four slots, and index 0 is never filled.
            int fieldCount = MBString.Str_Ins_Cnt(FldStr, ",") + 1;

            // Continue getting attributes of the Query
            string[] srow = new string[fieldCount + 1];
            string[] fName = new string[fieldCount + 1];
            string[,] fInf = new string[2, fieldCount + 1];
            string[] fType = new string[fieldCount + 1];
            int[] rcomp = new int[11];
            string[] k1Fld = new string[11];
            /*
           For grid job level security where recnums are hidden
           but the grid shows totals of those rows hidden, we break up the
           select statement to ask for every field except linnum in our detail grids.
            */

            RowData rowdata = connection.ReadData(SqlQry, skipJobLevelSecurity, out FldStr, skipPayrollSecurity);

            // ReadData replaces FldStr with the field list of the query it ran, so from here on
            // FldStr describes the result columns. The arrays above were sized from the caller's
            // list, so the result must not have more fields than that list.
            tempFields = FldStr;        // Save the original query in the tempFields

            // In line-number mode (a LINNUM field with QryGrd 0), the first field is the line
            // number. It is taken off here so it gets no column entry, and the row loop uses it as
            // the grid row instead.
            if (FldStr.ToUpper().IndexOf("LINNUM") >= 0 && GlobalConstants.QryGrd == 0)
            {
                fields = MBString.Str_Nxt_Str(1, ref tempFields, ",").ToLower();      // The line number field.
            }
            while (tempFields.Length > 0)
            {

                k++;
                // k counts columns from 1, so fName[k], fInf[., k] and fType[k] describe grid
                // column k.
                fName[k] = MBString.Str_Nxt_Str(1, ref tempFields, ",").ToLower();
                if (fName[k].IndexOf('.') + 1 == 0)
                {
                    // The field is from the default table. Add it to the full table name to resolve any ambiguity
                    fName[k] = k1Fld[1].ToLower() + "." + fName[k];
                }

                // _idnum columns get no relation, no decode flag and character type, so the row
                // loop writes their value as plain trimmed text.
                if (fName[k].ToLower().EndsWith("_idnum"))
                {
                    fInf[0, k] = "";        // Relational
                    fInf[1, k] = "";        // For decode lookup
                    fType[k] = "C";         // Character
                }
                else
                {
                    // Dbs_Get_Prp_New fills prp with the field's RelFld, SepDsc and FldTyp. It can
                    // also rewrite fName[k] through the ref.
                    MiddleMan.Dbs_Get_Prp_New(ref fName[k], ref prp);          // Get Properties
                    // A recnum field that relates to another recnum gets no decode, so key columns
                    // show plain numbers. Fields from vndrmt and vndcrt are exempt and keep their
                    // relation.
                    if (prp.RelFld.ToLower().EndsWith("recnum") && fName[k].ToLower().EndsWith("recnum") && prp.TblNme != "vndrmt" && prp.TblNme != "vndcrt")
                    {
                        fInf[0, k] = "";
                    }
                    else if (prp.RelFld.ToLower().EndsWith("_idnum"))
                    {
                        fInf[0, k] = "";        // Relational
                    }
                    else
                    {
                        // clncol remembers which column holds the actrec.recnum value. That lets
                        // jobphs.phsnum cells in the same row set GlobalConstants.JobAct before
                        // their phase lookup.
                        fInf[0, k] = prp.RelFld;    // Relational
                        if (prp.RelFld == "actrec.recnum")
                        {
                            clncol = k;
                        }

                    }
                    fInf[1, k] = prp.SepDsc.ToString();      // For decode lookup
                    fType[k] = prp.FldTyp;
                }
                fldlst.Append(fName[k] + ",");
            }

            // The tag keeps any layout already given and is filled from this query's field list
            // only when empty. Frm_Grd_Scr reads it back after the row loop.
            if (GridX.Tag == null || GridX.Tag.ToString().Length == 0)
            {
                string gridTag = fldlst.ToString();
                if (gridTag.EndsWith(","))
                {
                    gridTag = gridTag.Substring(0, gridTag.Length - 1);
                }
                GridX.Tag = gridTag;
            }

            List<string> sqlRowData = rowdata.GetFieldData();
            foreach (string sqlString in sqlRowData)
            {
                // Call Unpacker To Break Row Into Parts
                srow = sqlString.ConvertToStringArray();

                // In line-number mode, srow[1] is the line number and data starts at srow[2]. So
                // stdcol 1 shifts every read by one, and min_col is one less than the last index.
                if (FldStr.ToUpper().IndexOf("LINNUM") >= 0 && GlobalConstants.QryGrd == 0)
                {
                    // The line number field comes first; the grid row is taken from it.

                    k = 1;

                    // Queries with a DLYPYR. field number the grid rows consecutively instead of
                    // by the line value.
                    if (FldStr.ToUpper().Contains("DLYPYR."))
                    {
                        Idx++;
                    }
                    else
                    {
                        // Example: a row whose line number is 7 lands in grid row 7 whatever its
                        // place in the result. Gaps in line numbers leave empty grid rows, and a
                        // repeated line number overwrites the earlier row's cells.
                        Idx = (int)MBString.Str_Num_Val(srow[1]);
                    }
                    min_col = srow.GetUpperBound(0) - 1;
                    stdcol = 1;
                }
                else
                {
                    k = 1;

                    // Without line numbers, rows fill the grid in result order starting at row 1.
                    Idx++;
                    min_col = srow.GetUpperBound(0);
                    stdcol = 0;
                }


                // The grid grows as rows arrive. Once Idx reaches short.MaxValue - 1, a message is
                // shown and reading stops, keeping the rows already written.
                if (Idx > GridX.Rows - 1)
                {
                    if (Idx + 1 >= short.MaxValue)
                    {
                        MBMessageBox.mbMsgBox("This query exceeds the number of rows allowed for the grid.");
                        break;
                    }
                    else
                    {
                        GridX.Rows = Idx + 1;
                    }
                }
                Row = k;
                for (j = Row; j <= min_col; j++)
                {
                    // An lgrsub.recnum column is read as a pair. The previous column's value
                    // becomes subact and is also stored in GlobalConstants.CtlAct, and this
                    // column's value is ctract. Example: 4000 and 12 give "12 - " followed by
                    // Lgr_Lsb_Nme(connection, 4000, 12). A zero ctract leaves the cell unwritten.
                    if (fInf[0, j] == "lgrsub.recnum")

                    {
                        subact = MBString.Str_Num_Val(srow[j + stdcol - 1]);
                        ctract = MBString.Str_Num_Val(srow[j + stdcol]);
                        if (ctract != 0)
                        {
                            GlobalConstants.CtlAct = subact.ToString();
                            GridX.set_TextMatrix(Idx, j, srow[j + stdcol] + " - " + LedgerProcessor.Lgr_Lsb_Nme(connection, subact, ctract));
                        }
                    }
                    else if (!string.IsNullOrEmpty(fInf[0, j]))    // Needs Decode
                    {

                        // The first six characters of the related field name give the lookup
                        // table, so "jobphs.phsnum" gives "jobphs". This relies on six-character
                        // table names.
                        RelTbl = Convert.ToString(fInf[0, j]).Substring(0, Math.Min(Convert.ToString(fInf[0, j]).Length, 6));
                        // A SepDsc of "0" appends the description to the key. Any other value
                        // shows the trimmed key alone.
                        if (Convert.ToString(fInf[1, j]) == "0")
                        {
                            /* Move Srvinv.Ordnum to the grid without the description */
                            if (fInf[0, j] == "srvinv.ordnum")
                            {
                                GridX.set_TextMatrix(Idx, j, srow[j + stdcol].Trim());
                            }
                            else
                            {
                                if (Convert.ToString(fInf[0, j]) == "jobphs.phsnum" && clncol > 0)
                                {
                                    // JobAct must hold this row's job before Dbs_Red_Dsc runs its
                                    // JOBPHS case, which looks up phases under that job.
                                    GlobalConstants.JobAct = srow[clncol + stdcol];
                                }

                                // An empty key leaves the cell blank instead of showing " - ".
                                if (srow[j + stdcol].Length != 0)
                                {
                                    RcdCmp = srow[j + stdcol];
                                    // Repeated keys are served from QuickKey while the buffer is
                                    // on. Composite-key tables such as jobphs are not cached, so
                                    // they are queried for every row.
                                    GridX.set_TextMatrix(Idx, j, srow[j + stdcol] + " - " + Dbs_Red_Dsc(connection, RelTbl, RcdCmp));
                                }
                            }
                        }
                        else
                        {
                            GridX.set_TextMatrix(Idx, j, srow[j + stdcol].Trim());
                        }
                    }
                    else
                    {
                        // Y-typed fields show Yes or No. Anything other than exactly "Y" or "N",
                        // including a padded value, leaves the cell empty.
                        if (fType[j] == "Y")
                        {
                            switch (srow[j + stdcol])
                            {
                                case "Y":
                                    GridX.set_TextMatrix(Idx, j, "Yes");
                                    break;
                                case "N":
                                    GridX.set_TextMatrix(Idx, j, "No");
                                    break;
                                default:
                                    GridX.set_TextMatrix(Idx, j, string.Empty);
                                    break;
                            }
                        }
                        else if (fType[j] == "Q")
                        {
                            // Color fields are stored as text split by '|' and painted as cell
                            // colors rather than written as text. A value that does not give a
                            // known color falls back to blue for tsktyp.tskclr, PeachPuff for
                            // srvtyp.typclr, and black otherwise.
                            Color clr = POConvert.ToColorFromARGB(srow[j + stdcol].Trim(), '|');
                            if (!(clr.IsKnownColor))
                            {
                                if (string.Compare(fName[j], "tsktyp.tskclr", true) == 0)
                                {
                                    clr = Color.Blue;
                                }
                                else if (string.Compare(fName[j], "srvtyp.typclr", true) == 0)
                                {
                                    clr = Color.PeachPuff;
                                }
                                else
                                {
                                    clr = Color.Black;
                                }
                            }

                            // Set the color we parsed out from the string into our result set column on our grid.
                            GridX.SetColor(Idx, j, clr);
                        }
                        else
                        {
                            GridX.set_TextMatrix(Idx, j, srow[j + stdcol].Trim());
                        }
                    }

                    // Change code from getting rows with Asmchk field marked with an 'L'. Reset it to a space, so that the row doesn't
                    // size inappropriately. 
                    if (fName[j].ToLower() == "tkflin.asmchk" || fName[j].ToLower() == "srvlin.asmchk")
                    {
                        // Workaround. If 'L', convert to spaces so that the grid doesn't resize all the rows and cause serious slowdown 
                        if (GridX.get_TextMatrix(Idx, j).Trim() == "L")
                        {
                            // Comparisons are trimmed, so padded marks are caught too. L becomes
                            // one space and R two, so the two marks stay distinguishable by
                            // length.
                            GridX.set_TextMatrix(Idx, j, " ");
                        }

                        // If 'R', convert to spaces so that the grid doesn't resize all the rows and cause serious slowdown 
                        if (GridX.get_TextMatrix(Idx, j).Trim() == "R")
                        {
                            GridX.set_TextMatrix(Idx, j, "  ");
                        }
                    }
                }
            }

            // At this point prp holds the properties of the last field read in the header loop,
            // and that is what Frm_Grd_Scr receives along with the tag layout.
            GrdStr = GridX.Tag.ToString(); // Get Layout
                                           // Format Grid To Match Request
            FormManager.Frm_Grd_Scr(GridX, prp, GrdStr);
            // At least 21 rows are kept (the header plus 20), based on Idx, the grid row of the
            // last result row. For example, 8 results give 21 rows and 35 give 36.
            if (Idx > 20)
                GridX.Rows = Idx + 1;
            else
            {
                GridX.Rows = 21;
            }


            for (var row = 1; row <= GridX.Rows - 1; row++)
            {
                // Every data row gets 20 scaled by dpiFactor, for example 30 at a factor of 1.5.
                // The cast drops any fraction.
                GridX.set_RowHeight(row, (int)(20d * GlobalConstants.dpiFactor));
            }

            // MATCH GRID FOODPRINT TO THE CURRENT SCREEN TYPE
            GridManager.Grd_Ren(GridX, 1);
            // Finds the first column with a positive width, which becomes the left and current
            // column. The value stays 0 when every column is hidden.
            for (j = 1; j <= GridX.Cols - 1; j++)
            {
                if (GridX.get_ColWidth(j) > 0)
                {
                    functionReturnValue = j;
                    break;
                }
            }

            // MAKE THE GRID READ ONLY, MOVE IT TO TOP AND MAKE THE FIRST ROW
            // APPEAR AS THE CURRENT ROW.
            GridX.IsGridWorkingControl = false;
            // Setting row 1 and the first visible column makes that cell current and scrolls the
            // grid to its top-left.
            GridX.TopRow = 1;
            GridX.LeftCol = (short)functionReturnValue;
            GridX.Row = 1;
            GridX.Col = (short)functionReturnValue;
            GridX.CellForeColor = GridX.ForeColor;

            // SHOW THE GRID STUFF TOP USER.
            GridX.Redraw = true;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            //Clear out the buffer
            Dbs_Red_Dsc(connection, "", "", SetBuffer.EndBuffer);
            // The method returns -1 in every case, including when the row limit stopped the fill
            // early.
            return -1;
        }

        /// <summary>
        /// Populates the field array and the head text for a MBGrid based on the specified query.
        /// </summary>
        /// <param name="SqlQry">Query Sql</param>
        /// <param name="queryFields">Field string to pass to route back the fields the query is dumping on us.</param>
        /// <param name="table">String to pass back the primary table used in the query.</param>
        /// <param name="GridX">MBGrid to populate the head text and fields.</param>
        /// <param name="isSavableGrid">Whether the calling grid is savable, which requires the primary key(s) of the main table to be in the queryFields.</param>
        /// <returns>The header text for the grid columns.</returns>
        public static string Dbs_Get_Fds(ref string SqlQry, ref string queryFields, ref string table, MBGrid GridX, bool isSavableGrid)
        {
            // The rewrite happens only when SqlQry contains both SELECT and FROM. It sets
            // queryFields, table and SqlQry; otherwise the caller's queryFields and table are used
            // as given. The header starts with the row-number label and adds one "|"-separated
            // entry per field.
            string functionReturnValue = String.Empty;

            StringBuilder fld = new StringBuilder();
            fld.Append(string.Empty);
            string fName = string.Empty;
            string req = string.Empty;
            string queryFieldsName = string.Empty;
            string keyFldNameOnTable = string.Empty;
            string cmd;

            Dbs_Cbs_Err("Dbs_Get_Fds");

            MiddleMan.FldPrp prp = new MiddleMan.FldPrp();

            // Handle a query with *, otherwise we will have problems with it.
            if (SqlQry.ToUpper().IndexOf("SELECT") >= 0)
            {
                string sqlStrings = SqlQry;
                string modifiedStrings = string.Empty;
                string fromStrings = string.Empty;
                // Find first occurance of FROM
                int startIdx = sqlStrings.ToUpper().IndexOf("FROM") + 1;
                if (startIdx > 0)
                {
                    // Keep the FROM part of the query
                    fromStrings = sqlStrings.Substring(startIdx - 1);
                    
                    // 6 is the lenght of the word SELECT
                    sqlStrings = sqlStrings.Substring(6);
                    // The field list between SELECT and FROM
                    string fromString = sqlStrings.Substring(0, sqlStrings.ToUpper().IndexOf("FROM")).Trim();

                    // 4 is the length of the word FROM
                    string fromKeyWord = fromStrings.Substring(4).TrimStart();

                    // 6 is the length of a table name
                    fromKeyWord = fromKeyWord.Substring(0, 6);

                    // Example: "Select * From actrec" takes actrec's full field list from
                    // MiddleMan.GetFieldList. "Select recnum, jobphs.phsnum From actrec" becomes
                    // "actrec.recnum,jobphs.phsnum". The table is taken as exactly six characters
                    // after FROM, so a shorter remainder makes Substring throw.
                    if (fromString.Contains("*"))
                    {
                        // * Implies the query wants all fields.
                        modifiedStrings = MiddleMan.GetFieldList(fromKeyWord, true);
                    }
                    else
                    {
                        string sep = "";
                        while (fromString.Length > 0)
                        {
                            string tableFuldName = MBString.Str_Nxt_Stx(ref fromString, ",").Trim();
                            if (tableFuldName.Contains("."))
                            {
                                modifiedStrings = modifiedStrings + sep + tableFuldName;
                            }
                            else
                            {
                                modifiedStrings = modifiedStrings + sep + fromKeyWord + "." + tableFuldName;
                            }
                            sep = ",";
                        }
                    }

                    fromKeyWord = fromKeyWord.ToLower();
                    table = fromKeyWord;

                    modifiedStrings = modifiedStrings.ToLower();

                    // Savable grids need _idnum as the last column, and any field ending in
                    // "._idnum" counts as present. Example:
                    // "actrec.recnum,actrec._idnum,actrec.clnnum" becomes
                    // "actrec.recnum,actrec.clnnum,actrec._idnum". A list already ending in
                    // "actrec._idnum" is unchanged, because only an entry followed by a comma is
                    // removed.
                    if (isSavableGrid)
                    {
                        // If the key field isn't there, add it to the query fields. Otherwise, remove it and add it to the end. (To lock the ending primary key columns)
                        if (!modifiedStrings.ToLower().Contains("._idnum"))
                        {
                            modifiedStrings = modifiedStrings + "," + table + "._idnum";
                        }
                        else
                        {
                            modifiedStrings = modifiedStrings.Replace(table+"._idnum,", "");

                            // If the key column exists at the end of the string, add it.
                            if (!modifiedStrings.ToLower().Contains("._idnum"))
                            {
                                modifiedStrings = modifiedStrings + "," + table + "._idnum";
                            }
                        }
                    }

                    queryFields = modifiedStrings;
                    // The FROM clause and everything after it are kept unchanged; only the field
                    // list is replaced, in lowercase.
                    SqlQry = "Select " + modifiedStrings + " " + fromStrings;
                }
                        
            }
            // The first header entry labels the row-number column.
            cmd = "Row   ";

            string qFields = queryFields;
            while (qFields.Length > 0)
            {
                // Get Next Field
                fName = MBString.Str_Nxt_Str(1, ref qFields, ",").ToLower();
                // Fields without a dot get the main table as a prefix, so the property lookup sees
                // a full table.field name.
                if (fName.IndexOf('.') + 1 == 0)
                {
                    // No table Name In Front Of Field - First One. This happens
                    fName = table.ToLower() + "." + fName;
                }


                // _idnum columns skip the property lookup and get a fixed "Line ID" heading.
                if (!fName.ToLower().EndsWith("_idnum"))
                {
                    
                    // Get Properties and length for the field.
                    MiddleMan.Dbs_Get_Prp_New(ref fName, ref prp);
                    // The width from GetDefaultColumnWidth replaces FldLen and sets how far the
                    // label is padded.
                    prp.FldLen = FormManager.GetDefaultColumnWidth(prp);

                    req = string.Empty; // Set Required Query String
                    // Modify Meaning if it is a required field
                    if (prp.FldReq == 1 || prp.UsrReq == 1)
                    {
                        req = "* ";
                    }
                    // Pad Full Length Of Name For Grid
                    fld = new StringBuilder(req + GetUserDefOrLocalizedDataIfExists(prp.FldDsc.Trim(), prp.UsrDsc.Trim(), prp.CanDsc.Trim()));     // some custom screens set UsrDsc, so use localized/user db value if available.
                    if (fld.ToString().Length < prp.FldLen)
                    {
                        fld.Append(new string(' ', prp.FldLen - fld.ToString().Length));
                    }
                    // Each type adds a "|<" or "|>" marker, the label and some trailing spaces.
                    // Only numbers without a related field use "|>".
                    switch (prp.FldTyp)
                    {
                        // Date
                        case "D":
                            cmd = cmd + "|<" + fld.ToString();

                            // 16 is 10 for date plus 6 for min space after column
                            if (fld.ToString().Length < 16)
                            {
                                // Example: an 8-character padded date label gets 8 more spaces to
                                // reach 16. Labels of 16 characters or more get none.
                                cmd += new string(' ', 16 - fld.ToString().Length);
                            }

                            break;
                        // Number
                        case "N":
                            // Related numbers are padded to 35 characters, in line with the "key -
                            // description" text ReadGrid writes for them. A padded label longer
                            // than 35 gives a negative count, and new string throws.
                            if (prp.RelFld.Trim().Length != 0)
                            {
                                cmd = cmd + "|<" + fld.ToString() + new string(' ', 35 - fld.ToString().Length);
                                break;
                            }
                            else
                            {
                                cmd = cmd + "|>" + fld.ToString() + "           ";
                                break;
                            }

                        case "Q":
                            cmd = cmd + "|<" + fld.ToString() + "                                      ";
                            break;
                        // Memo
                        case "M":

                        // Float
                        case "F":
                            // Memo fields share the float case through the empty M label, so both
                            // get the same trailing spaces.
                            cmd = cmd + "|<" + fld.ToString() + "                    ";
                            break;
                        default:
                            cmd = cmd + "|<" + fld.ToString() + "           ";
                            break;
                    }
                }
                else
                {
                    // Line field
                    cmd += "|<Line ID";
                }
            }

            // A single fixed row holds the header, which fits ReadGrid filling data from row 1.
            GridX.FixedRows = 1;
            
            return cmd;
        }
    }
}
