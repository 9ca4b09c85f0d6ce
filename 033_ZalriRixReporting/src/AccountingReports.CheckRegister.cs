/*
 * Builds the check register report for one checking account. It checks the selection criteria,
 * reads the bank transaction rows in the chosen order, and writes one detail line per check,
 * followed by count and amount totals. Rpt02060021 merges consecutive rows that share a record
 * number into one check line, marks voided checks with "V" and flags gaps in check numbering with
 * "*". It collects each detail line's drill-down GUIDs so the totals line can carry CountA and Sum
 * formulas spanning the first to the last detail row. PrintingStopLight.IsRed is raised on the
 * validation and no-data paths so printing halts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Summary description for AccountingReports.
    /// </summary>
    public partial class AccountingReports
    {
        /// <summary>
        /// Shared across calls: each Rpt02060021 call replaces it, and it is the controller passed
        /// to CodedReportMiracleWorker for every detail line.
        /// </summary>
        public static Controller mDrillDownController = null;
        #region Check Register Report

        public static void Rpt02060021(string[] RptLns, Controller drillDownController)
        {
            #region Local Variables

            // Index 0 is unused; index 1 gets the check count and index 2 the grand total for the
            // totals line.
            string[] CheckRegister = new string[3];

            // Detail line buffer indexed 1 to 7, matching the seven fields passed to Rpt_Usg_Str;
            // index 0 is unused.
            string[] Lns = new string[8];
            string SqlStr = string.Empty;
            string OrderStr;
            string TstStr;
            string RptHdtVal = string.Empty;
            string RptCrtHdr;
            string AllFld;
            string TotHld;
            int Lgt;
            string FldAliasStr = "";
            // Running sum of the numeric values read from each header line, passed by reference to
            // the ReportUtilities writers.
            int MaxHdt = 0;
            int VldFld;

            int Fdd;
            int RcdCnt;
            decimal ActtypChkNumValue;

            int ItmCnt;
            string[] Itms = null;
            // Starts at 0 and becomes -1 after the first check is written, so the gap test never
            // flags the first check.
            int LstItm = 0;

            int x;
            int BtmHdt = 0;

            // Number1 holds the previous check number, Number2 and Number6 hold the current and
            // group record numbers, Number3 the per-check amount, Number4 the check count and
            // Number5 the grand total.
            decimal Number1 = 0;
            decimal Number2 = 0;
            decimal Number3 = 0;
            decimal Number4 = 0;
            decimal Number5 = 0;
            decimal Number6 = 0;

            #endregion

            mDrillDownController = drillDownController;

            try
            {
                using (NorveTor.SQL.Connection connecSQL = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // With no value in the first date selection, the report exits quietly when the
                    // period check returns nonzero.
                    if ((MBString.Str_Num_Val((ReportObjects.Selection1)[2]) == 0) && (StandardReports.Rpt_Vfy_Prd(0) != 0))
                    {
                        return;
                    }
                    //See if checking account is specified in Where clause
                    Fdd = GlobalValues.RptSql.IndexOf("lgract =") + 1;
                    // The number is read from 8 characters past IndexOf + 1, i.e. one character
                    // past the "lgract =" text. For "lgract = 105" at index 40, reading starts at
                    // 49 and yields 105.
                    ActtypChkNumValue = MBString.Str_Num_Val(GlobalValues.RptSql.Substring(Fdd + 8));
                    // Looks up the acttyp of that lgract record; only type 1 counts as a checking
                    // account below.
                    VldFld = (int)MBString.Str_Num_Val(MiddleMan.GetField(connecSQL, "lgract", "acttyp", ActtypChkNumValue.ToString(), "recnum"));

                    if (VldFld != 1)
                    {
                        PrintingStopLight.IsRed = true;
                        string errorMsg = "A valid checking account needs to be chosen in the Selection Criteria tab!";
                        if (GlobalValues.IsCanadaVersion)
                        {
                            errorMsg = "A valid chequing account needs to be chosen in the Selection Criteria tab!";
                        }
                        throw new CustomErrorException(errorMsg);
                    }

                    // A date range and a period selection are mutually exclusive, so any period
                    // text alongside a positive date selection aborts.
                    if ((MBString.Str_Num_Val((ReportObjects.Selection1)[2]) > 0) || (MBString.Str_Num_Val((ReportObjects.Selection2)[2]) > 0))
                    {
                        if ((ReportObjects.PeriodYearSelection1.Length > 0) || (ReportObjects.PeriodYearSelection2.Length > 0))
                        {
                            PrintingStopLight.IsRed = true;
                            string errorMsg = "Reminder: Check register can be run for a period or for a date range, but not both.";
                            if (GlobalValues.IsCanadaVersion)
                            {
                                errorMsg = "Reminder: Cheque register can be run for a period or for a date range, but not both.";
                            }
                            throw new CustomErrorException(errorMsg);
                        }
                    }
                    RptHdtVal = GlobalValues.RptHdr;
                    RptCrtHdr = GlobalValues.RptHdr;
                    // Each pass takes a tab-delimited value from the header text, adds its numeric
                    // value to MaxHdt, then moves past the rest of that line.
                    while ((RptCrtHdr.Length > 0))
                    {
                        MaxHdt = (int)(MaxHdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptCrtHdr, "\t")));
                        TstStr = MBString.Str_Nxt_Str(2, ref RptCrtHdr, GlobalValues.CrtLnf);
                    }

                    // Drops the first six characters (the select keyword) and keeps the text
                    // before FROM as the field list stored in GlbFld.
                    AllFld = GlobalValues.RptSql.Substring(6).Trim();
                    Lgt = AllFld.ToUpper().IndexOf("FROM") + 1;
                    FldAliasStr = AllFld.Substring(0, Math.Min((AllFld.Length), (Lgt - 1))).Trim();
                    GlobalValues.GlbFld = FldAliasStr;

                    //Conditions to the Sql statement (order by)
                    OrderStr = GlobalValues.RptSql;
                    // RptOpt 2 sorts by transaction number, 3 by transaction date, and any other
                    // value by record number.
                    switch (GlobalValues.RptOpt)
                    {
                        case 2:
                            OrderStr = OrderStr + " order by lgrtrn.trnnum";
                            break;
                        case 3:
                            OrderStr = OrderStr + " order by lgrtrn.trndte";
                            break;
                        default:
                            OrderStr = OrderStr + " order by lgrtrn.recnum";
                            break;
                    }
                    //********** Check for Skip of zero amount detail records ********** 
                    AllFld = GlobalValues.AllFld;
                    TotHld = StandardReports.Rpt_Fld_Clc();
                    SqlStr = StandardReports.Rpt_Whr_Fld();
                    AllFld = AllFld + TotHld + SqlStr;
                    // Rpt_Chk_Scr may rewrite AllFld by reference; -1 stops the report without an
                    // exception.
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    //*********** End of Skip of zero amount detail records *********** 

                    //Open main dataview for detail fields 
                    RcdCnt = 0;
                    List<string> sqlTbl = new List<string>();
                    // ReadData overwrites FldAliasStr with the field aliases of the query actually
                    // run, which ItmCnt and the closing Rpt_Usg_Str call use.
                    RowData rowData = MiddleMan_Extensions.ReadData(connecSQL, OrderStr, false, out FldAliasStr, false, false);
                    sqlTbl = rowData.GetFieldData();
                    RcdCnt = sqlTbl.Count;

                    ItmCnt = MBString.Str_Ins_Cnt(FldAliasStr, ",") + 1;
                    Itms = new string[ItmCnt + 1];
                    // An empty result raises NoRecordsFoundException, so every later step can
                    // assume at least one row and one check.
                    if (RcdCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    string FrstGUID = string.Empty;
                    string LastGUID = string.Empty;
                    string RecnumFirstGUID = string.Empty;
                    string RecnumLastGUID = string.Empty;

                    bool FrstTme = false;
                    x = 0;

                    while (x < sqlTbl.Count)
                    {
                        //Info for CRwRpt WhrDsc        
                        Itms = MBString.ConvertToStringArray(sqlTbl[x]);                        
                        // Keeps the UI responsive so a stop request can set IsRed, which ends the
                        // report between checks.
                        Application.DoEvents();
                        if ((PrintingStopLight.IsRed))
                            return;
                        //Fill in array for CRwRpt
                        Lns = new string[8];
                        // Type 3 in column 7 marks a voided check. Its number still becomes
                        // Number1, so the next check's gap test compares against it.
                        if ((MBString.Str_Num_Val(Itms[7]) == 3))
                        {
                            //if true then a voided check
                            Lns[1] = Itms[1]; // "bansta*recnum"
                            Lns[2] = Itms[2]; // "bansta*numchk"
                            Number1 = MBString.Str_Num_Val(Lns[2]);
                            Lns[3] = "V";
                            Lns[4] = Itms[3]; // "bansta*dscrpt"
                            Lns[5] = Itms[5]; // "payee"
                            Lns[6] = Itms[4]; // "bansta*amount"
                            Lns[7] = "";
                            LstItm = -1;
                        }
                        else
                        {
                            //a regular check
                            Lns[1] = Itms[1]; // "bansta*recnum"
                            Lns[2] = Itms[2]; // "bansta*numchk"
                                              // Test for missing sequential checks

                            if (MBString.Str_Num_Val(Lns[2]) != Number1 + 1)
                            {
                                // The check number is not the previous one plus one. For example,
                                // after 1001 comes 1003, so the line is flagged with "*" unless it
                                // is the first check.
                                if (LstItm == -1)
                                {
                                    Lns[3] = "*";
                                }
                                else
                                {
                                    Lns[3] = "";
                                }
                            }
                            else
                            {
                                Lns[3] = "";
                            }
                            Lns[4] = Itms[3]; // "bansta*dscrpt"
                            Lns[5] = Itms[5]; // "payee"
                            Lns[6] = Itms[4]; // "bansta*amount"
                            Number1 = MBString.Str_Num_Val(Lns[2]);
                            LstItm = -1;
                        }
                        //       End Info for CRwRpt WhrDsc        

                        Number6 = MBString.Str_Num_Val(Itms[1]);
                        // The inner loop consumes every consecutive row with this record number as
                        // one check. When it ends, x points at the next group's first row, which
                        // the outer loop parses again.
                        Number2 = Number6;
                        Number3 = 0;

                        while (Number2 == Number6)
                        {
                            // Voided rows add nothing, so a voided check shows 0 and is left out
                            // of the grand total.
                            if ((MBString.Str_Num_Val(Itms[7]) != 3))
                            {
                                Number3 = Number3 + MBString.Str_Num_Val(Itms[6]);
                                Number5 = Number5 + MBString.Str_Num_Val(Itms[6]);
                            }
                            x = x + 1;
                            if ((x == sqlTbl.Count))
                            {
                                // -1 ends the inner loop at the last row, since it differs from
                                // the current record number.
                                Number2 = -1;
                            }
                            else
                            {
                                Itms = MBString.ConvertToStringArray(sqlTbl[x]);
                                Number2 = MBString.Str_Num_Val(Itms[1]);
                            }
                        }
                        // Overwrites the amount slot with the summed distribution amount,
                        // including the blank set for voided checks.
                        Lns[7] = MBString.Str_Fmt_Num(Number3);

                        // Counts check lines, not rows. Three rows sharing one record number add
                        // 1.
                        Number4 = Number4 + 1;

                        ReportUtilities.Rpt_Usg_Str(connecSQL, "lgrtrn*recnum,lgrtrn*trnnum,lgr*skp,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*payee1,lgrtrn*amount", RptLns[1], Lns, ref RptHdtVal, ref MaxHdt, ref GlobalValues.RptHdr, "lgrtrn*recnum,lgrtrn*amount");

                        //--------The codes for the codedreport is starts here-------------------

                        //recnumlastguid and recnumfirstguid
                        string CodedReportIDs = ReportUtilities.GetLastReportGUIDs(2);
                        string LastReportGUID = MBString.Str_Nxt_Stx(ref CodedReportIDs, ",");
                        string RecnumLastReportGUID = MBString.Str_Nxt_Stx(ref CodedReportIDs, ",");

                        // FrstGUID and LastGUID are fixed by the first detail line.
                        // RecnumFirstGUID and RecnumLastGUID follow each later line, so after the
                        // loop each pair spans the first to the last detail row.
                        if (!FrstTme)
                        {
                            FrstTme = true;
                            FrstGUID = RecnumLastReportGUID;
                            RecnumFirstGUID = FrstGUID;
                            LastGUID = LastReportGUID;
                            RecnumLastGUID = LastGUID;
                        }
                        else
                        {
                            RecnumFirstGUID = RecnumLastReportGUID;
                            RecnumLastGUID = LastReportGUID;
                        }
                        // Passes the detail layout plus a line feed; BtmHdt is updated by
                        // reference and then handed to CodedReportMiracleWorker.
                        string sTargetsendstring1 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdtVal, ref BtmHdt);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], sTargetsendstring1, mDrillDownController, ref BtmHdt, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                        //--------The codes for the codedreport is ends here-------------------
                    }

                    // Formats the count with thousands separators, e.g. 1234 becomes "1,234". It
                    // is never zero here, because an empty result threw earlier.
                    CheckRegister[1] = Number4.ToString("###,###,###");
                    CheckRegister[2] = MBString.Str_Fmt_Cur(Number5);

                    // Writes the lines listed as "2,3" before the closing lines. The subtotal line
                    // then reuses Itms, which still holds the last row read.
                    ReportUtilities.Rpt_Wid_Orp(connecSQL, "2,3", RptLns, GlobalValues.RptHdr, ref RptHdtVal, ref MaxHdt);
                    ReportUtilities.Rpt_Usg_Str(connecSQL, FldAliasStr, RptLns[2], Itms, ref RptHdtVal, ref MaxHdt, ref GlobalValues.RptHdr);
                    string CodedReportTotalRows = string.Empty;
                    // FrstGUID is empty only if no detail line produced GUIDs; then the totals
                    // line gets no formulas.
                    if (FrstGUID.Length > 0)
                    {
                        // The count formula uses CountA over the first GUID of each line's pair,
                        // and the amount formula uses Sum over the second. The CHR constants act
                        // as field, quote and item separators.
                        CodedReportTotalRows = "lgrtrn*numchk" + GlobalValues.CHR164 + "CountA(" + GlobalValues.CHR167 + LastGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + RecnumLastGUID + GlobalValues.CHR167 + ")";
                        CodedReportTotalRows += GlobalValues.CHR177 + "lgrtrn*ttlamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + FrstGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + RecnumFirstGUID + GlobalValues.CHR167 + ")";
                    }
                    ReportUtilities.Rpt_Usg_Str(connecSQL, "lgrtrn*numchk,lgrtrn*ttlamt", RptLns[3], CheckRegister, ref RptHdtVal, ref MaxHdt, ref GlobalValues.RptHdr, "lgrtrn*numchk,lgrtrn*ttlamt", CodedReportTotalRows);
                    // Closes the report after the totals line; RptHdtVal is passed by reference as
                    // in the earlier writers.
                    ReportUtilities.Rpt_End_Rpt(connecSQL, ref RptHdtVal);
                }
            }
            catch (CustomErrorException cee)
            {
                // Known report errors are logged and rethrown unchanged so callers can show their
                // message.
                Sage.Diagnostics.Log.Exception(cee, "", "");
                throw (cee);
            }
            catch (NoRecordsFoundException nrf)
            {
                Sage.Diagnostics.Log.Exception(nrf, "", "");
                throw (nrf);
            }
            catch (Exception err)
            {
                Sage.Diagnostics.Log.Exception(err, "", "");
                // Any other failure is logged and wrapped in CustomErrorException, its message
                // prefixed with the method name.
                throw new CustomErrorException("Error in Rpt02060021. " + err.Message);
            }
        }

        #endregion

        #region Book Balance Report
        public static void Rpt02060031(string[] RptLns)
        {
            // Passes a null drill-down controller to the two-argument overload.
            Rpt02060031(RptLns, null);
        }
        #endregion
    }
}
