/*
 * Builds two accounting reports from the SQL, header and selections held in GlobalValues and
 * ReportObjects, writing rows through ReportUtilities on one connection. Rpt02060041 checks that
 * the selected ledger account is of type 1. It then merges consecutive rows that share a key into
 * one row each and writes a count and total row whose formulas point at the first and last written
 * row GUIDs. Rpt02030061 sums amounts by account type and compares the section totals with job
 * cost and equipment cost totals, writing difference rows when they disagree. Both methods poll
 * PrintingStopLight.IsRed between rows. Both log every exception, and anything other than the two
 * report exceptions is rethrown wrapped in CustomErrorException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region Accounting Reports

        /// <summary>
        /// Requires GlobalValues.RptSql to hold a select with a WHERE clause that names the account
        /// as "lgract =". Each group of rows sharing field 1 becomes one output row whose amount is
        /// the sum of field 6, followed by a totals row. The drill-down controller is stored in the
        /// shared mDrillDownController field, where CodedReportMiracleWorker reads it.
        /// </summary>
        public static void Rpt02060041(string[] RptLns, Controller drillDownController)
        {
            // Both arrays are used from index 1, so index 0 stays unused: Flds0207 holds the group
            // count and grand total, and PRlA holds fields 1 to 6 of an output row.
            string[] Flds0207 = new string[3];
            string[] PRlA = new string[7];
            string stmTrn = string.Empty, StrSql = string.Empty;
            
            string sAllFlds = string.Empty;
            string WhrFlds = string.Empty, FldClc = string.Empty, strOrd = string.Empty;
            string[] lstFlds0206;
            decimal acc_position = 0;
            int order_position = 0;
            string hdrStrn = string.Empty, Hdrs = string.Empty; int MaxSiz = 0;
            int RFlds;
            string TmpDoc, NxtHdr;
            int LstGuid, AccountingType;
            int tempLineCount = 0;
            // These hold report row GUIDs. BegPGuid and EndPGuid bound the range counted in the
            // totals row, and stmTrn and TmpDoc bound the range summed there.
            string BegGGuid, EndGGuid, BegPGuid, EndPGuid;
            decimal TmpFlt, NumDn;
            int RptCount;
            decimal RptTot;
            string TmpFld = string.Empty;
            int SlFlds;
            decimal GrpTot;
            string tempH = string.Empty;
            mDrillDownController = drillDownController;
            
            try
            {

                
                // The connection is disposed at the end of this block, after every read and row
                // write below has used it.
                using(Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                
                    // When Selection1's third entry reads as zero, period verification runs, and a
                    // non-zero result ends the report with no output and no error.
                    if ((MBString.Str_Num_Val(ReportObjects.Selection1[2]) == 0) && (StandardReports.Rpt_Vfy_Prd(0) != 0)) return;
                    // IndexOf gives a 0-based index, and the +1 makes it 1-based, so
                    // Substring(order_position + 8) starts one character past the 8-character
                    // marker "lgract =". For "... lgract = 1005" the text passed to Str_Num_Val is
                    // "1005". When the marker is missing, IndexOf returns -1 and the substring
                    // starts at index 8.
                    order_position = GlobalValues.RptSql.IndexOf("lgract =") + 1;
                    acc_position = MBString.Str_Num_Val(GlobalValues.RptSql.Substring(order_position + 8));

                    // Looks up acttyp for the lgract row whose recnum is the account number parsed
                    // above.
                    AccountingType = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "acttyp", acc_position.ToString(), "recnum"));
                    // Any other type, including a lookup that reads as zero, sets the stoplight
                    // red and throws. Only the message wording differs in the Canada version.
                    if (AccountingType != 1) //01 - Checking
                    {
                        PrintingStopLight.IsRed = true;
                        string crEx="";

                            crEx= "A valid checking account needs to be chosen in the Selection Criteria tab!";
                        
                        if(GlobalValues.IsCanadaVersion)
                        {
                            crEx= "A valid chequing account needs to be chosen in the Selection Criteria tab!";
                        }
                        throw new CustomErrorException(crEx);
                    }


                    //If Sel1 & Sel2 are periods then comparison should be done with Period and Year fileds only.
                    if((MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0) || (MBString.Str_Num_Val(ReportObjects.Selection2[2]) > 0))
                    {
                        // The error fires when either selection's third entry is positive while
                        // either period-year selection is non-empty.
                        if(ReportObjects.PeriodYearSelection1.Length > 0 || ReportObjects.PeriodYearSelection2.Length > 0)
                        {
                            PrintingStopLight.IsRed = true;
                            string ex="";
                            
                                ex = "Reminder: Check register can be run for a period or for a date range, but not both.";
                            
                            if(GlobalValues.IsCanadaVersion)
                            {
                                ex = "Reminder: Cheque register can be run for a period or for a date range, but not both.";
                            }
                            throw new CustomErrorException(ex);
                        }
                    }
                
                    


                    // Hdrs keeps the full header for the row writers, while hdrStrn is a copy that
                    // the width loop uses up.
                    Hdrs = GlobalValues.RptHdr;
                    hdrStrn = GlobalValues.RptHdr;
                    while (hdrStrn.Length > 0) // count chrs in report
                    {
                        // For each header line, adds the numeric value returned by Str_Nxt_Str(3,
                        // ..., tab) to MaxSiz, then consumes up to the next CrtLnf. The loop
                        // depends on these calls shortening hdrStrn until it is empty.
                        MaxSiz = (int)(MaxSiz + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref hdrStrn, "\t")));
                        NxtHdr = MBString.Str_Nxt_Str(2, ref hdrStrn, GlobalValues.CrtLnf);
                    }

                    //StrSql
                    TmpFld = GlobalValues.RptSql;
                    // Drops the first six characters, the length of "Select", so RptSql must be at
                    // least that long.
                    TmpFld = TmpFld.Substring(6).Trim();
                    order_position = TmpFld.ToUpper().IndexOf("FROM") + 1;
                    // order_position - 1 turns the 1-based index back into the 0-based index of
                    // FROM. Tracing "a.x, b.y from t": FROM is at index 9, order_position is 10,
                    // and the result is "a.x, b.y".
                    StrSql = TmpFld.Substring(0, Math.Min(TmpFld.Length, order_position - 1)).Trim();
                    GlobalValues.GlbFld = StrSql;
  
                    // Appending " And ..." only forms valid SQL when RptSql already has a WHERE
                    // clause.
                    TmpDoc = GlobalValues.RptSql + " And lgrtrn.status < 3";

                    // RptOpt picks the sort order: 2 by transaction number, 3 by date, anything
                    // else by record number. Every sort ends on recnum so that rows of one
                    // deposit stay adjacent for the grouping loop below.
                    switch (GlobalValues.RptOpt)
                    {
                        case 2: TmpDoc += " order by lgrtrn.trnnum, lgrtrn.recnum"; break;
                        case 3: TmpDoc += " order by lgrtrn.trndte, lgrtrn.recnum"; break;
                        default: TmpDoc += " order by lgrtrn.recnum"; break;
                    }


                    sAllFlds = GlobalValues.AllFld;
                    FldClc = StandardReports.Rpt_Fld_Clc();
                    WhrFlds = StandardReports.Rpt_Whr_Fld();
                    sAllFlds = sAllFlds + FldClc + WhrFlds;
                    // A result of -1 ends the report quietly with the stoplight red. The combined
                    // field text is passed by ref, so the check can change it.
                    if (StandardReports.Rpt_Chk_Scr(ref sAllFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // ReadData overwrites StrSql through its out parameter, so the field list
                    // later passed to Rpt_Usg_Str is the one ReadData returns, not the one taken
                    // from RptSql above.
                    RowData rowData = MiddleMan_Extensions.ReadData(conn, TmpDoc, false, out StrSql);
                    List<string> lstData = rowData.GetFieldData();
                    RFlds = lstData.Count;
                    // The field count is commas plus one, and the +1 on the array size keeps the
                    // 1-based indexing.
                    SlFlds = MBString.Str_Ins_Cnt(StrSql, ",") + 1;
                    lstFlds0206 = new string[SlFlds + 1 ]; 
                    // An empty result sets the stoplight red and throws NoRecordsFoundException,
                    // which the catch below logs and rethrows unchanged.
                    if (RFlds == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    BegGGuid = string.Empty; EndGGuid = string.Empty; BegPGuid = string.Empty; EndPGuid = string.Empty;
                    RptTot = 0; RptCount = 0; LstGuid = 0;
                    // From here RFlds no longer holds the row count; it is the index of the
                    // current row.
                    RFlds = 0;

                    // Each pass of this loop handles one group, and the inner loop advances RFlds
                    // past all rows of that group.
                    while (RFlds < lstData.Count)
                    {
                        lstFlds0206 = MBString.ConvertToStringArray(lstData[RFlds]);

                        // Lets pending UI events run, so a handler that sets IsRed stops the
                        // report here, leaving it unfinished.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Fields 1 to 5 come from the group's first row. PRlA[6] is filled with
                        // the group sum after the inner loop.
                        PRlA[1] = lstFlds0206[1];
                        PRlA[2] = lstFlds0206[2];
                        PRlA[3] = lstFlds0206[3];
                        PRlA[4] = lstFlds0206[4];
                        PRlA[5] = lstFlds0206[5];
                        TmpFlt = MBString.Str_Num_Val(lstFlds0206[1]);
                        NumDn = TmpFlt;
                        GrpTot = 0;

                        // Consumes consecutive rows whose field 1 equals the group key, adding
                        // field 6 to the group and report totals. For keys 101, 101, 102 with
                        // amounts 50, 25 and 10, the groups sum to 75 and 10, and RptTot ends at
                        // 85.
                        while (TmpFlt == NumDn)
                        {
                            GrpTot += MBString.Str_Num_Val(lstFlds0206[6]);
                            RptTot += MBString.Str_Num_Val(lstFlds0206[6]);

                            RFlds += 1;
                            if (RFlds == lstData.Count)
                            {
                                // -1 marks the end of the data, ending the inner loop. The outer
                                // loop then ends too, because RFlds equals the count.
                                NumDn = -1;
                            }
                            else
                            {
                                // When the key changes, this row is the next group's first row,
                                // and the outer loop reads it again at its top.
                                lstFlds0206 = MBString.ConvertToStringArray(lstData[RFlds]); NumDn = MBString.Str_Num_Val(lstFlds0206[1]);
                            }
                        }

                        PRlA[6] = MBString.Str_Fmt_Num(GrpTot);
                        // RptCount counts output rows (groups), not data rows.
                        RptCount++;

                        ReportUtilities.Rpt_Usg_Str(conn, StrSql, RptLns[1], PRlA, ref Hdrs,ref MaxSiz, ref GlobalValues.RptHdr, "lgrtrn.recnum,lgtnln.dbtamt");
                        // The two GUIDs come back comma-separated, and the first token is taken as
                        // EndGGuid and the second as BegGGuid.
                        tempH = ReportUtilities.GetLastReportGUIDs(2);
                        EndGGuid = MBString.Str_Nxt_Stx(ref tempH, ",");
                        BegGGuid = MBString.Str_Nxt_Stx(ref tempH, ",");
                        // The first group fixes the start of both formula ranges, and later groups
                        // move only the ends. TmpDoc, which held the SQL text earlier, is reused
                        // here as the end of the sum range.
                        if (LstGuid == 0)
                        {
                            LstGuid = 1;
                            stmTrn = BegGGuid;
                            TmpDoc = stmTrn;
                            BegPGuid = EndGGuid;
                            EndPGuid = BegPGuid;
                        }
                        else
                        {
                            TmpDoc = BegGGuid;
                            EndPGuid = EndGGuid;
                        }

                        // Builds detail rows under the row just written and hands them, with the
                        // shared drill-down controller, to CodedReportMiracleWorker. tempLineCount
                        // is carried across all groups by ref.
                        TmpFld = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdrs, ref tempLineCount);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], TmpFld, mDrillDownController, ref tempLineCount, "", "", "", ""); 
                    }


                    // At least one group exists here, so the count is non-zero; 1234 formats as
                    // "1,234".
                    Flds0207[1] = RptCount.ToString("###,###,###");
                    Flds0207[2] = MBString.Str_Fmt_Cur(RptTot);

                    ReportUtilities.Rpt_Wid_Orp(conn, "2,3", RptLns, GlobalValues.RptHdr, ref Hdrs, ref MaxSiz);
                    // lstFlds0206 still holds the last data row read, and RptLns[2] is written
                    // with those values.
                    ReportUtilities.Rpt_Usg_Str(conn, StrSql, RptLns[2], lstFlds0206, ref Hdrs, ref MaxSiz, ref GlobalValues.RptHdr);

                    // Clears the calculated-field text built earlier, so the totals row gets no
                    // formula unless a start GUID was recorded.
                    FldClc = string.Empty;
                    if (stmTrn.Length > 0)
                    {
                        // Builds two formulas, each a name and an expression separated by CHR164,
                        // with the two joined by CHR177. numdep counts across BegPGuid..EndPGuid
                        // and ttlamt sums across stmTrn..TmpDoc, with each GUID wrapped in CHR167.
                        FldClc = "lgrtrn*numdep" + GlobalValues.CHR164
                        + "CountA(" + GlobalValues.CHR167 + BegPGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + EndPGuid + GlobalValues.CHR167 + ")";
                        FldClc += GlobalValues.CHR177 + "lgrtrn*ttlamt" + GlobalValues.CHR164
                        + "Sum(" + GlobalValues.CHR167 + stmTrn + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + TmpDoc + GlobalValues.CHR167 + ")";
                    }

                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*numdep,lgrtrn*ttlamt", RptLns[3], Flds0207, ref Hdrs, ref MaxSiz, ref GlobalValues.RptHdr, "lgrtrn*numdep,lgrtrn*ttlamt", FldClc);

                    
                    // Ends the report once all rows, including the totals row, have been written.
                    ReportUtilities.Rpt_End_Rpt(conn,ref Hdrs);

               }

            }   
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Custom and no-records exceptions pass through after logging, so callers can tell
                // them apart from other failures.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Any other exception is wrapped, with the method name prefixed to its message.
                throw new CustomErrorException("Error in Rpt02060041. " +  ex.Message);
            }
        }

        /// <summary>
        /// Reads the RptSql rows and sums posting minus reversal into three totals by account type.
        /// It compares the jobs section with status-1 jobcst amounts, and the equipment section
        /// with eqpcst minus eqprvw, both within the selected period range. A difference row is
        /// written only when a section and its comparison differ by more than 0.004.
        /// </summary>
        public static void Rpt02030061(string[] RptLns)
        {
            // Only index 1 of lstFlds carries a value; it is reset before each amount line, and
            // the other lines ignore it.
            string[] lstFlds = new string[12];
            string PreVals = string.Empty, hdrs = string.Empty;
            int maxSize = 0;
            string rptHdr, tempCriteria;
            int beginMonth, endMonth, beginFiscalYear, endFiscalYear;
            string AllFlds = string.Empty, WhrFlds = string.Empty;
            string selectedFlds = string.Empty;
            string StrSql = string.Empty;
            decimal whipDped = 0, adjForCmpltdJobsDepReversal = 0;
            decimal invventoryVariance = 0;
            decimal ncLaborJobs = 0, ncLaborJobsOutwip = 0, ncLaborEquip = 0;
            decimal beginBalance = 0, ncDepAmm = 0;
            int accountType = 0;

            try
            {
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                
                    hdrs = GlobalValues.RptHdr;

                    PreVals = GlobalValues.RptHdr;
                    while (PreVals.Length > 0) // count chrs in report
                    {
                        maxSize = (int)(maxSize + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref PreVals, "\t")));
                        rptHdr = MBString.Str_Nxt_Str(2, ref PreVals, GlobalValues.CrtLnf);
                    }


                    // A non-zero period verification result ends the report with no output.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0) return;

                    beginFiscalYear = 0;
                    endFiscalYear = 0;
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out beginMonth, out beginFiscalYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out endMonth, out endFiscalYear);

                    // When no begin period is found, the range becomes periods 1 to 12 of the
                    // current fiscal year. The selections are written back so the cost queries
                    // below use the same range. Only beginMonth is checked.
                    if (beginMonth == 0)
                    {
                        beginFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                        endFiscalYear = beginFiscalYear;
                        beginMonth = 1;
                        endMonth = 12;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }
                                        
                    AllFlds = GlobalValues.AllFld;
                    selectedFlds = StandardReports.Rpt_Fld_Clc();
                    WhrFlds = StandardReports.Rpt_Whr_Fld();
                    AllFlds = AllFlds + selectedFlds + WhrFlds;
                    if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // Used unchanged, so the grouping below relies on RptSql already ordering rows
                    // with equal field 1 next to each other.
                    string sqlStatement = GlobalValues.RptSql;

                    RowData rowData = MiddleMan_Extensions.ReadData(conn, sqlStatement, false, out selectedFlds);
                    List<string> processingData = rowData.GetFieldData();
                    int recordCount = processingData.Count;

                    int SlFlds = MBString.Str_Ins_Cnt(selectedFlds, ",") + 1;
                    string[] lstFlds0197 = new string[SlFlds + 1];
                    // No rows sets the stoplight red and throws NoRecordsFoundException.
                    if (recordCount == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    int RFlds = 0;
                        while (RFlds < processingData.Count)
                        {
                            lstFlds0197 = MBString.ConvertToStringArray(processingData[RFlds]);
                        
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }

                            // Fields 8, 9 and 2 are added once per group, from its first row only:
                            // a group of three rows with field 8 equal to 40 adds 40, not 120.
                            decimal tempNum = MBString.Str_Num_Val(lstFlds0197[1]);
                            whipDped += MBString.Str_Num_Val(lstFlds0197[8]);
                        adjForCmpltdJobsDepReversal += MBString.Str_Num_Val(lstFlds0197[9]);
                        invventoryVariance += MBString.Str_Num_Val(lstFlds0197[2]);
                        
                        decimal tempNum2 = tempNum;
                        // Each row in the group adds field 5 minus field 6 to the total for its
                        // field 3 type, 13, 3 or 14; other types are dropped. Posting 100 with
                        // reversal 30 on type 13 adds 70 to ncLaborJobs.
                        while (tempNum == tempNum2 )
                        {
                            decimal posting = MBString.Str_Num_Val(lstFlds0197[5]);
                            decimal reversal = MBString.Str_Num_Val(lstFlds0197[6]);
                            decimal combined = posting - reversal;

                            accountType = (int)(MBString.Str_Num_Val(lstFlds0197[3]));
                            switch(accountType)
                        {
                            case 13: 
                                ncLaborJobs += combined; 
                                break;
                            case 3: 
                                ncLaborJobsOutwip += combined; 
                                break;
                            case 14: 
                                ncLaborEquip += combined; 
                                break;
                            default:
                                break;
                        }

                        RFlds ++;
                            // Advances to the next row, or at the end sets tempNum2 to -1 so the
                            // inner loop stops and the outer loop ends.
                            if (RFlds < processingData.Count)
                            {
                                lstFlds0197 = MBString.ConvertToStringArray(processingData[RFlds]);
                            tempNum2 = MBString.Str_Num_Val(lstFlds0197[1]);
                        }
                            else// force exit from while loop
                        {
                            tempNum2 = -1;
                        }  
                        
                        }
                        
                    }


                    selectedFlds = "jobcst.cstamt";
                    // Sums status-1 job cost amounts whose actprd lies between the two period-year
                    // selections into beginBalance.
                    StrSql = "Select " + selectedFlds + " from jobcst where status = 1";
                    tempCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("jobcst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                    StrSql = StrSql + " And "+tempCriteria  ;

                    string[] costFlds = new string[2];
                    RowData rowData2 = MiddleMan_Extensions.ReadData(conn, StrSql);
                    List<string> processingData2 = rowData2.GetFieldData();
                    foreach (string data2 in processingData2)
                    {
                        costFlds = MBString.ConvertToStringArray(data2);
                        beginBalance += MBString.Str_Num_Val(costFlds[1]);
                    }
                    

                    // ncDepAmm ends as the eqpcst amounts minus the eqprvw amounts, both in the
                    // same period range.
                    selectedFlds = "eqpcst.cstamt";
                    StrSql = "Select " + selectedFlds + " from eqpcst where status = 1";
                    tempCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("eqpcst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                    StrSql = StrSql + " And "+tempCriteria  ;

                    costFlds = new string[2];
                    RowData rowData3 = MiddleMan_Extensions.ReadData(conn, StrSql);
                    List<string> processingData3 = rowData3.GetFieldData();
                    foreach (string data2 in processingData3)
                    {
                        costFlds = MBString.ConvertToStringArray(data2);
                    
                        ncDepAmm += MBString.Str_Num_Val(costFlds[1]);
                    }
                    

                    selectedFlds = "eqprvw.rvnamt";
                    StrSql = "Select " + selectedFlds + " from eqprvw where status = 1";
                    tempCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("eqprvw.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                    StrSql = StrSql + " And "+tempCriteria  ;

                    costFlds = new string[2];
                    RowData rowData4 = MiddleMan_Extensions.ReadData(conn, StrSql);
                    List<string> processingData4 = rowData4.GetFieldData();
                    foreach (string data2 in processingData4)
                    {
                        costFlds = MBString.ConvertToStringArray(data2);
                    
                        ncDepAmm -= MBString.Str_Num_Val(costFlds[1]);
                    }
                    

                

                    // The four heading lines carry no amounts, and RptLns[3] is written with bold
                    // columns.
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[1], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, PageObject.eRowType.BoldColumns);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    
                    lstFlds[1] = MBString.Str_Fmt_Cur(ncLaborJobs);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*lgrjob", RptLns[5], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    lstFlds[1] = MBString.Str_Fmt_Cur(ncLaborJobsOutwip);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*lgrwip", RptLns[6], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    lstFlds[1] = MBString.Str_Fmt_Cur(whipDped + adjForCmpltdJobsDepReversal);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*invvar", RptLns[7], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    // The jobs section total is ncLaborJobs + ncLaborJobsOutwip + whipDped +
                    // adjForCmpltdJobsDepReversal, the same sum that is compared against
                    // beginBalance below.
                    lstFlds[1] = MBString.Str_Fmt_Cur(ncLaborJobs + ncLaborJobsOutwip + whipDped + adjForCmpltdJobsDepReversal);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*lgrttl", RptLns[9], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, "lgrtrn*lgrttl", PageObject.eRowType.NoBorders);
                    // The GUID of the jobs total row is kept as the left operand of the netcst
                    // formula.
                    tempCriteria = ReportUtilities.GetLastReportGUID();

                    
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[10], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[11], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    lstFlds[1] = MBString.Str_Fmt_Cur(beginBalance);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*jobcst", RptLns[12], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, "lgrtrn*jobcst");
                    // The GUID of the job cost row is kept as the right operand of the netcst
                    // formula.
                    string sGUID5 = ReportUtilities.GetLastReportGUID();
                    // Differences of 0.004 or less count as matching. A section total of 1000.00
                    // against job costs of 999.995 differs by 0.005, so the difference row is
                    // written.
                    if (Math.Abs(ncLaborJobs + ncLaborJobsOutwip + whipDped + adjForCmpltdJobsDepReversal - beginBalance) > (decimal)0.004)
                    {
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[13], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[14], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        lstFlds[1] = MBString.Str_Fmt_Cur(ncLaborJobs + ncLaborJobsOutwip + whipDped + adjForCmpltdJobsDepReversal - beginBalance);
                        // The formula subtracts the job cost row from the section total row, each
                        // GUID wrapped in CHR167.
                        string tempFld = "lgrtrn*netcst" + GlobalValues.CHR164 
                            + GlobalValues.CHR167 + tempCriteria + GlobalValues.CHR167 + "-"
                            + GlobalValues.CHR167 + sGUID5 + GlobalValues.CHR167;
                        ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*netcst", RptLns[15], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, "lgrtrn*netcst", tempFld);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[16], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[17], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[17], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    }
                    else
                    {
                        // Without a difference row, the closing lines RptLns[16] and two copies of
                        // RptLns[17] are still written, keeping the lines below in the same order.
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[16], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[17], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[17], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    }

                    
                    // Starts the equipment section with a bold heading line.
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[18], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, PageObject.eRowType.BoldColumns);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[19], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[20], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[21], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    
                    lstFlds[1] = MBString.Str_Fmt_Cur(ncLaborEquip);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*lgreqp", RptLns[22], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, "lgrtrn*lgreqp");
                    // Field 2, summed once per group, is written on the eqpvar line.
                    lstFlds[1] = MBString.Str_Fmt_Cur(invventoryVariance);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*eqpvar", RptLns[23], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[24], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    // The equipment total is ncLaborEquip plus invventoryVariance, matched against
                    // ncDepAmm below.
                    lstFlds[1] = MBString.Str_Fmt_Cur(ncLaborEquip + invventoryVariance);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*lgrttl", RptLns[25], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, "lgrtrn*lgrttl", PageObject.eRowType.NoBorders);
                    string sGUID4 = ReportUtilities.GetLastReportGUID();

                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[26], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[27], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                    lstFlds[1] = MBString.Str_Fmt_Cur(ncDepAmm);
                    ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*eqpcst", RptLns[28], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, "lgrtrn*eqpcst");
                    string sGUID3 = ReportUtilities.GetLastReportGUID();
                    // Uses the same 0.004 tolerance. The netcst formula here subtracts the eqpcst
                    // row (sGUID3) from the equipment total row (sGUID4).
                    if (Math.Abs(ncLaborEquip + invventoryVariance - ncDepAmm) > (decimal)0.004)
                    {
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[29], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[30], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr);
                        lstFlds[1] = MBString.Str_Fmt_Cur(ncLaborEquip + invventoryVariance - ncDepAmm);
                        string tempFld = "lgrtrn*netcst" + GlobalValues.CHR164 
                            + GlobalValues.CHR167 + sGUID4 + GlobalValues.CHR167 + "-"
                            + GlobalValues.CHR167 + sGUID3 + GlobalValues.CHR167;
                        ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*netcst", RptLns[31], lstFlds, ref hdrs, ref maxSize, ref GlobalValues.RptHdr, "lgrtrn*netcst", tempFld);
                    }
                    
                    // Ends the report after both sections are written.
                    ReportUtilities.Rpt_End_Rpt(conn,ref hdrs);
                
                }
            }   
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Other exceptions are wrapped, with the method name prefixed to the message.
                throw new CustomErrorException("Error in Rpt02030061. " +  ex.Message);
            }
        }

        public static void Rpt02030053(string[] RptLns)
        {
            // Forwards to the two-argument overload with null as the second argument.
            Rpt02030053(RptLns, null); 
        }

        #endregion

    }
}
