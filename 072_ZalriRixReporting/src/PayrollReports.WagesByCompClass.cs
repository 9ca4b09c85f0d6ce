/*
 * Builds a report of wages and amounts per worker compensation class from pay records whose status
 * is 2 or 3 and whose pay type is not 5, limited by the user's selection. The steps run in a fixed
 * order. First it works out the header height and builds the SQL. It then runs the query into a
 * work file and reads the wkrcmp table twice: once to size the per-class arrays, once to collect
 * each class's recnum. Each pay record then goes to Red_Cmp_Dta, which fills the per-class
 * amounts. When RptCk1 is 0 those amounts are printed per check, and in every case they are added
 * to running totals. The totals then feed the class summary and the grand total.
 */
using System;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;


namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
        /// <summary>
        /// RptLns holds the layout lines used at indexes 1 to 11. The controller is stored in
        /// mController so the printed rows support drill-down.
        /// </summary>
        public static void Rpt05010596(string[] RptLns, ZalriRix.DrillDown.Controller Controller)
        {
            // Only slots 1 to 6 are filled; slot 0 is never used.
            string[] StsOfWgs_Field = new string[11];

            string RepHdr = "";
            string RepSav = "";
            int RepHgt = 0;

            string StsOfWgs_OutStr = "";
            string StsOfWgs_SelAll = "";
            string StsOfWgs_WrkStr = "";
            string StsOfWgs_WrkFil = "";
            string StsOfWgs_RepSel = "";

            int StsOfWgs_QryTbl = 0;
            string StsOfWgs_QryStF = "";
            string StsOfWgs_QryFld_F = "";
            int StsOfWgs_QryRcs = 0;
            int StsOfWgs_Qty = 0;
            int StsOfWgs_Ffle = 0;
            int StsOfWgs_RecNum = 0;

            string StsOfWgs_QryFlds = "";
            string StsOfWgs_QryFle = "";
            int StsOfWgs_QryPre = 0;
            int StsOfWgs_cde = 0;

            decimal StsOfWgs_From = 0;
            decimal StsOfWgs_Thru = 0;
            string StsOfWgs_ShwEmp = "";

            decimal StsOfWgs_EmpNum = 0;
            decimal StsOfWgs_recnum = 0;
            string StsOfWgs_ShwSel = "";
            decimal StsOfWgs_salary = 0;
            decimal StsOfWgs_grspay = 0;
            string StsOfWgs_taxste = "";
            int StsOfWgs_recnum_p = 0;

            string StsOfWgs_LstNme = "";
            string StsOfWgs_FstNme = "";
            string StsOfWgs_MidIni = "";
            string StsOfWgs_cmpnme = "";
            string StsOfWgs_wkrCsv = "";

            decimal StsOfWgs_TtlCmp = 0;
            decimal StsOfWgs_TtlWge = 0;
            decimal StsOfWgs_TtlEmp = 0;

            int StsOfWgs_NumRows = 0;

            int StsOfWgs_cmprec_p = 0;

            mController = Controller;

            try
            {
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                RepHdr = GlobalValues.RptHdr;
                RepSav = GlobalValues.RptHdr;

                // Adds up a number taken from each part of the saved header into RepHgt. The loop
                // stops only because the two Str_Nxt_Str calls shorten RepSav on each pass.
                while (RepSav.Length > 0)
                {
                    RepHgt = (int)(RepHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RepSav, "\t")));
                    MBString.Str_Nxt_Str(2, ref RepSav, System.Convert.ToString(GlobalValues.CrtLnf));
                }

                // This column order sets the RcdFld indexes used further down: 1 empnum, 2 recnum,
                // 3 chknum, 4 payprd, 5 taxste, 6 salary, 7 grspay.
                StsOfWgs_OutStr = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";

                // Rpt_Whr_Rpt may change GlobalValues.RepSel, so the value is saved first and
                // restored afterwards.
                StsOfWgs_RepSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref StsOfWgs_WrkStr);
                GlobalValues.RepSel = StsOfWgs_RepSel;

                // The status and pay-type limits always apply; the user's filter is joined with
                // And only when it is not empty.
                if (StsOfWgs_WrkStr == "")
                    GlobalValues.RptSql = "Select " + StsOfWgs_OutStr + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                else
                    GlobalValues.RptSql = "Select " + StsOfWgs_OutStr + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + StsOfWgs_WrkStr;

                // RptCk1 = 1 groups rows by employee; any RptCk1 other than 0 also turns off the
                // per-check lines printed below.
                if (GlobalValues.RptCk1 == 1)
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.empnum, payrec.recnum";
                else
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.recnum";

                // Form Fld a/b for Qry
                StsOfWgs_SelAll = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                // In the code shown, this field list is used only by the size check in
                // Rpt_Chk_Scr.
                StsOfWgs_SelAll = StsOfWgs_SelAll + ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs";
                StsOfWgs_SelAll = StsOfWgs_SelAll + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                StsOfWgs_SelAll = StsOfWgs_SelAll + ",employ.fstnme,employ.midini,employ.lstnme";

                StsOfWgs_WrkStr = StandardReports.Rpt_Fld_Clc();
                StsOfWgs_WrkFil = StandardReports.Rpt_Whr_Fld();

                StsOfWgs_SelAll = StsOfWgs_SelAll + StsOfWgs_WrkStr + StsOfWgs_WrkFil;

                // Check to see if file is too big and get fresh QryFld
                if (StandardReports.Rpt_Chk_Scr(ref StsOfWgs_SelAll) == -1)
                {
                    // A -1 from the size check ends the report before any query runs; the stop
                    // light is set to red so printing halts.
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Selection Parameter 1 & 2
                StsOfWgs_From = System.Convert.ToDecimal(MBString.Str_Num_Val(ReportObjects.Selection1[5]));
                // An empty Thru copies From, so From 5 and Thru 0 becomes the range 5 to 5; if
                // both are 0, the range 0 to 0 goes to Red_Cmp_Dta.
                StsOfWgs_Thru = System.Convert.ToDecimal(MBString.Str_Num_Val(ReportObjects.Selection2[5]));
                if (StsOfWgs_From > 0 && StsOfWgs_Thru == 0)
                    StsOfWgs_Thru = StsOfWgs_From;

                // This flag goes unchanged into Red_Cmp_Dta as ShwSel for every record.
                StsOfWgs_ShwEmp = ReportObjects.Selection1[4].ToUpper();

                // Writes the matching rows to the work file named in QryFld_F. OutStr is passed by
                // ref, so the field count is taken after the call.
                StsOfWgs_QryRcs = CBFunctions.Dbs_Qry_Fil("T", StsOfWgs_QryTbl, DataFunctions.GetDataPath(), ref StsOfWgs_QryStF, ref GlobalValues.RptSql, ref StsOfWgs_OutStr, ref StsOfWgs_QryFld_F);
                // Seven comma-separated columns give six commas, plus one, so Qty is 7. RcdFld
                // then gets Qty + 1 slots so fields can be read from index 1.
                StsOfWgs_Qty = MBString.Str_Ins_Cnt(StsOfWgs_OutStr, ",") + 1;

                string[] StsOfWgs_RcdFld = new string[StsOfWgs_Qty + 1];

                // With no rows, the work file is deleted and NoRecordsFoundException is thrown;
                // the catch below passes it on unchanged.
                if (StsOfWgs_QryRcs == 0)
                {
                    MBFile.Fil_Kil_Fle(StsOfWgs_QryFld_F);
                    PrintingStopLight.IsRed = true;

                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                }

                // Get wkrcmp cnt
                StsOfWgs_QryFlds = "wkrcmp.recnum";
                // This first pass over wkrcmp only counts the rows so the per-class arrays can be
                // sized.
                StsOfWgs_QryFle = "Select " + StsOfWgs_QryFlds + " from wkrcmp";

                int iCount = 0;

                int[] StsOfWgs_cde_ = new int[11];
                string[] StsOfWgs_QryFlds2 = new string[2];
                string[] StsOfWgs_cde_v = new string[11];
                StsOfWgs_QryRcs = CBFunctions.Dbs_Opn_Qry(StsOfWgs_QryTbl, DataFunctions.GetDataPath(), StsOfWgs_QryFle, StsOfWgs_QryFlds2, ref StsOfWgs_QryFlds, ref StsOfWgs_QryPre, ref StsOfWgs_cde_, ref StsOfWgs_cde_v, ref StsOfWgs_cde);
                while (StsOfWgs_QryRcs != 0)
                {
                    iCount = iCount + 1;
                    StsOfWgs_QryRcs = CBFunctions.Dbs_Nxt_Qry(StsOfWgs_QryTbl, StsOfWgs_QryFlds2, StsOfWgs_QryFlds, StsOfWgs_QryPre, StsOfWgs_cde_, StsOfWgs_cde_v);
                }
                StsOfWgs_QryRcs = CBFunctions.Dbs_Cls_Qry(ref StsOfWgs_QryPre, StsOfWgs_cde_v);

                // And Array Size Is
                decimal[] StsOfWgs_cmpfld = new decimal[iCount + 1];
                // Every per-class array has iCount + 1 slots. Slots 1 to iCount line up with the
                // wkrcmp rows in query order; in the _r1 total arrays, slot 0 holds the total
                // across all classes.
                decimal[] StsOfWgs_cmpwge = new decimal[iCount + 1];
                decimal[] StsOfWgs_cmphrs = new decimal[iCount + 1];
                decimal[] StsOfWgs_cmpemp = new decimal[iCount + 1];
                decimal[] StsOfWgs_cmpwge_r1 = new decimal[iCount + 1];
                decimal[] StsOfWgs_cmphrs_r1 = new decimal[iCount + 1];
                int[] StsOfWgs_recnum_c = new int[iCount + 1];

                // Get Good Rec Numbers
                iCount = 0;

                // The second pass starts with fresh buffers and records each class's recnum in
                // recnum_c[1..iCount], in the same order as the first pass.
                StsOfWgs_QryFlds2 = new string[2];
                StsOfWgs_cde_ = new int[11];
                StsOfWgs_cde_v = new string[11];
                StsOfWgs_QryRcs = CBFunctions.Dbs_Opn_Qry(StsOfWgs_QryTbl, DataFunctions.GetDataPath(), StsOfWgs_QryFle, StsOfWgs_QryFlds2, ref StsOfWgs_QryFlds, ref StsOfWgs_QryPre, ref StsOfWgs_cde_, ref StsOfWgs_cde_v, ref StsOfWgs_cde);
                while (StsOfWgs_QryRcs != 0)
                {
                    iCount = iCount + 1;
                    // The first field of each row is wkrcmp.recnum, read at index 1.
                    StsOfWgs_recnum_c[iCount] = (int)(MBString.Str_Num_Val(StsOfWgs_QryFlds2[1]));
                    StsOfWgs_QryRcs = CBFunctions.Dbs_Nxt_Qry(StsOfWgs_QryTbl, StsOfWgs_QryFlds2, StsOfWgs_QryFlds, StsOfWgs_QryPre, StsOfWgs_cde_, StsOfWgs_cde_v);
                }
                StsOfWgs_QryRcs = CBFunctions.Dbs_Cls_Qry(ref StsOfWgs_QryPre, StsOfWgs_cde_v);

                // Reads the first work-file record into RcdFld; a return value of 0 ends the loop.
                StsOfWgs_RecNum = DataFunctions.Dbs_Fst_Fil(StsOfWgs_QryFld_F, out StsOfWgs_Ffle, StsOfWgs_RcdFld);
                while (StsOfWgs_RecNum != 0)
                {
                    // Yield
                    System.Windows.Forms.Application.DoEvents();
                    // DoEvents lets the UI handle a cancel, which sets the stop light to red; the
                    // method then returns without calling Rpt_End_Rpt.
                    if (PrintingStopLight.IsRed == true)
                    {
                        return;
                    }
                    // EOR Yield

                    StsOfWgs_EmpNum = MBString.Str_Num_Val(StsOfWgs_RcdFld[1]);
                    StsOfWgs_recnum = MBString.Str_Num_Val(StsOfWgs_RcdFld[2]);
                    StsOfWgs_ShwSel = StsOfWgs_ShwEmp;
                    StsOfWgs_salary = MBString.Str_Num_Val(StsOfWgs_RcdFld[6]);
                    StsOfWgs_grspay = MBString.Str_Num_Val(StsOfWgs_RcdFld[7]);
                    // The state is trimmed and upper-cased before Red_Cmp_Dta uses it.
                    StsOfWgs_taxste = StsOfWgs_RcdFld[5].Trim().ToUpper();

                    // Process rec for cmp only Pass 2 Monies = true
                    Red_Cmp_Dta(iCount, StsOfWgs_EmpNum, StsOfWgs_recnum, StsOfWgs_ShwSel, StsOfWgs_salary, ref StsOfWgs_grspay, ref StsOfWgs_recnum_c, ref StsOfWgs_cmpwge, ref StsOfWgs_cmphrs, ref StsOfWgs_cmpemp, ref StsOfWgs_cmpfld, ref StsOfWgs_recnum_p, StsOfWgs_taxste, StsOfWgs_From, StsOfWgs_Thru, true);

                    // A record is reported only when Red_Cmp_Dta leaves recnum_p non-zero. That
                    // same call fills cmpwge and cmphrs for the current record.
                    if (StsOfWgs_recnum_p != 0)
                    {
                        #region Header details

                        // Per-check header: pay record number, check number and pay period from
                        // the query, then the employee name.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            StsOfWgs_Field[1] = StsOfWgs_RcdFld[2];
                            StsOfWgs_Field[2] = StsOfWgs_RcdFld[3];
                            StsOfWgs_Field[3] = StsOfWgs_RcdFld[4];

                            string StsOfWgs_EmpIni = "";
                            // The employ lookup returns the first name, middle initial and last
                            // name as tab-separated text. An empty middle initial is left out, so
                            // "Ann", "", "Lee" gives "Ann Lee".
                            StsOfWgs_EmpIni = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", StsOfWgs_EmpNum.ToString(), "recnum");
                            StsOfWgs_FstNme = MBString.Str_Nxt_Str(1, ref StsOfWgs_EmpIni, "\t");
                            StsOfWgs_MidIni = MBString.Str_Nxt_Str(1, ref StsOfWgs_EmpIni, "\t");
                            StsOfWgs_LstNme = MBString.Str_Nxt_Str(1, ref StsOfWgs_EmpIni, "\t");

                            if (StsOfWgs_MidIni == "")
                            {
                                StsOfWgs_EmpIni = StsOfWgs_FstNme + " " + StsOfWgs_LstNme;
                            }
                            else
                            {
                                StsOfWgs_EmpIni = StsOfWgs_FstNme + " " + StsOfWgs_MidIni + " " + StsOfWgs_LstNme;
                            }
                            StsOfWgs_Field[4] = StsOfWgs_EmpIni; ;

                            ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RepHdr, ref RepHgt);
                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], StsOfWgs_Field, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);
                            string bodyStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RepHdr, ref StsOfWgs_NumRows);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], bodyStr, mController, ref StsOfWgs_NumRows);
                        }

                        // Sub Report for company details
                        for (StsOfWgs_cmprec_p = 1; StsOfWgs_cmprec_p <= iCount; StsOfWgs_cmprec_p++)
                        {
                            // Classes where both amounts are zero for this check are skipped for
                            // printing and for totals.
                            if (StsOfWgs_cmpwge[StsOfWgs_cmprec_p] != 0 || StsOfWgs_cmphrs[StsOfWgs_cmprec_p] != 0)
                            {
                                StsOfWgs_cmpnme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", System.Convert.ToString(StsOfWgs_recnum_c[StsOfWgs_cmprec_p]), "recnum");
                                // The label is the recnum, three spaces, then the class name, so
                                // 12 and "Clerical" becomes "12   Clerical".
                                StsOfWgs_cmpnme = System.Convert.ToString(StsOfWgs_recnum_c[StsOfWgs_cmprec_p]).Trim() + "   " + StsOfWgs_cmpnme;
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    StsOfWgs_Field[1] = StsOfWgs_cmpnme;
                                    StsOfWgs_Field[2] = MBString.Str_Fmt_Cur(StsOfWgs_cmpwge[StsOfWgs_cmprec_p]);
                                    StsOfWgs_Field[3] = MBString.Str_Fmt_Cur(StsOfWgs_cmphrs[StsOfWgs_cmprec_p]);

                                    ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*cmpwge,payrec*cmphrs", RptLns[2], StsOfWgs_Field, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);
                                    //SubReport to print company details
                                    string bodyStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RepHdr, ref StsOfWgs_NumRows);
                                    // The drill-down from this class line is keyed on
                                    // wkrcmp.recnum.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], bodyStr, mController, ref StsOfWgs_NumRows, "wkrcmp.recnum", "payrec*cmpnme");
                                }
                                // These running totals are kept whatever RptCk1 is, so the summary
                                // below is right even when no per-check lines were printed; slot 0
                                // collects the totals of all classes.
                                StsOfWgs_cmpwge_r1[StsOfWgs_cmprec_p] = StsOfWgs_cmpwge_r1[StsOfWgs_cmprec_p] + StsOfWgs_cmpwge[StsOfWgs_cmprec_p];
                                StsOfWgs_cmpwge_r1[0] = StsOfWgs_cmpwge_r1[0] + StsOfWgs_cmpwge[StsOfWgs_cmprec_p];

                                StsOfWgs_cmphrs_r1[StsOfWgs_cmprec_p] = StsOfWgs_cmphrs_r1[StsOfWgs_cmprec_p] + StsOfWgs_cmphrs[StsOfWgs_cmprec_p];
                                StsOfWgs_cmphrs_r1[0] = StsOfWgs_cmphrs_r1[0] + StsOfWgs_cmphrs[StsOfWgs_cmprec_p];
                            }
                        }

                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], StsOfWgs_RcdFld, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);
                        }
                        #endregion
                    }

                    // Redim Qry Field Array
                    StsOfWgs_RcdFld = new string[StsOfWgs_RcdFld.GetUpperBound(0) + 1];
                    // GetUpperBound(0) + 1 equals the current length, so this makes a fresh array
                    // of the same size and clears the old values before the next record is read.
                    StsOfWgs_RecNum = DataFunctions.Dbs_Nxt_Fil(StsOfWgs_QryFld_F, StsOfWgs_Ffle, ref StsOfWgs_RcdFld);


                } // end of while StsOfWgs_RecNum <> 0

                if (GlobalValues.RptCk1 == 0)
                {
                    StsOfWgs_Field[1] = MBString.Str_Fmt_Cur(StsOfWgs_cmpwge_r1[0]);
                    StsOfWgs_Field[2] = MBString.Str_Fmt_Cur(StsOfWgs_cmphrs_r1[0]);

                    ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref RepHdr, ref RepHgt);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[4], StsOfWgs_RcdFld, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*cmphrs", RptLns[5], StsOfWgs_Field, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr, PageObject.eRowType.SubTotal);
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], StsOfWgs_RcdFld, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);

                #region Detail aka the bulk of the data

                // Builds the list of layout lines for Rpt_Wid_Orp: 6, 7 and 8, then one 9 for each
                // class with a non-zero total, then 10 and 11. With two such classes the list is
                // "6,7,8,9,9,10,11".
                StsOfWgs_wkrCsv = "6,7,8";
                for (StsOfWgs_cmprec_p = 1; StsOfWgs_cmprec_p <= iCount; StsOfWgs_cmprec_p++)
                {
                    if (StsOfWgs_cmpwge_r1[StsOfWgs_cmprec_p] != 0 || StsOfWgs_cmphrs_r1[StsOfWgs_cmprec_p] != 0)
                    {
                        StsOfWgs_wkrCsv = StsOfWgs_wkrCsv + ",9";
                    }
                }
                StsOfWgs_wkrCsv = StsOfWgs_wkrCsv + ",10,11";
                ReportUtilities.Rpt_Wid_Orp(StsOfWgs_wkrCsv, RptLns, GlobalValues.RptHdr, ref RepHdr, ref RepHgt);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], StsOfWgs_RcdFld, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], StsOfWgs_RcdFld, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], StsOfWgs_RcdFld, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);


                // Uses the same non-zero test as the list above, so it prints exactly as many
                // line-9 rows as were prepared.
                for (StsOfWgs_cmprec_p = 1; StsOfWgs_cmprec_p <= iCount; StsOfWgs_cmprec_p++)
                {
                    if (StsOfWgs_cmpwge_r1[StsOfWgs_cmprec_p] != 0 || StsOfWgs_cmphrs_r1[StsOfWgs_cmprec_p] != 0)
                    {
                        //detail
                        StsOfWgs_cmpnme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", System.Convert.ToString(StsOfWgs_recnum_c[StsOfWgs_cmprec_p]), "recnum");
                        StsOfWgs_cmpnme = System.Convert.ToString(StsOfWgs_recnum_c[StsOfWgs_cmprec_p]).Trim() + "   " + StsOfWgs_cmpnme;
                        StsOfWgs_Field[1] = StsOfWgs_cmpnme;
                        StsOfWgs_Field[2] = MBString.Str_Fmt_Cur(StsOfWgs_cmpwge_r1[StsOfWgs_cmprec_p]);
                        StsOfWgs_Field[3] = MBString.Str_Fmt_Cur(StsOfWgs_cmphrs_r1[StsOfWgs_cmprec_p]);

                        // The per-class rates emehrs and emrhrs are read from wkrcmp for this
                        // class.
                        StsOfWgs_Field[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emehrs", System.Convert.ToString(StsOfWgs_recnum_c[StsOfWgs_cmprec_p]), "recnum");
                        StsOfWgs_Field[5] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emrhrs", System.Convert.ToString(StsOfWgs_recnum_c[StsOfWgs_cmprec_p]), "recnum");
                        // The class total in cmphrs is multiplied by the sum of the two rates and
                        // rounded to 2 places: 40 × (1.25 + 0.75) = 80.00.
                        StsOfWgs_Field[6] = MBString.Str_Fmt_Cur(MBNumber.Rnd_Num(StsOfWgs_cmphrs_r1[StsOfWgs_cmprec_p] * (MBString.Str_Num_Val(StsOfWgs_Field[4]) + MBString.Str_Num_Val(StsOfWgs_Field[5])), 2));
                        // Gives the report the same calculation as a formula over its own fields,
                        // so it can recompute cmpamt. psubrep joins the target field and that
                        // formula with CHR164.
                        string fmla = "ROUND(" + GlobalValues.CHR167 + "payrec*cmphrs" + GlobalValues.CHR167 + "*(" + GlobalValues.CHR167 + "payrec*empcmp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*emplyr" + GlobalValues.CHR167 + "), 2)";

                        string psubrep = "payrec*cmpamt" + GlobalValues.CHR164 + fmla;
                        StsOfWgs_TtlCmp = StsOfWgs_TtlCmp + StsOfWgs_cmphrs_r1[StsOfWgs_cmprec_p];
                        StsOfWgs_TtlWge = StsOfWgs_TtlWge + StsOfWgs_cmpwge_r1[StsOfWgs_cmprec_p];
                        // The grand employer total adds the formatted Field[6] after parsing it
                        // back, so it sums the rounded amounts.
                        StsOfWgs_TtlEmp = StsOfWgs_TtlEmp + MBString.Str_Num_Val(StsOfWgs_Field[6]);
                        ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*cmpwge,payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpamt", RptLns[9], StsOfWgs_Field, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr, "payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpamt", psubrep);
                    }
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[10], StsOfWgs_RcdFld, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr);

                StsOfWgs_Field[1] = MBString.Str_Fmt_Cur(StsOfWgs_TtlWge);
                StsOfWgs_Field[2] = MBString.Str_Fmt_Cur(StsOfWgs_TtlCmp);
                StsOfWgs_Field[3] = MBString.Str_Fmt_Cur(StsOfWgs_TtlEmp);
                // The grand total line shows total wages, the total cmphrs amount and the total
                // computed amount.
                ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*cmphrs,payrec*ttlcmp", RptLns[11], StsOfWgs_Field, ref RepHdr, ref RepHgt, ref GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                #endregion

                // Closes the report using the header state built up in RepHdr.
                ReportUtilities.Rpt_End_Rpt(ref RepHdr);
            }
            catch (CustomErrorException ccex)
            {
                // Custom and no-records exceptions are thrown again with their own type.
                throw ccex;
            }
            catch (NoRecordsFoundException nrfex)
            {
                throw nrfex;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as CustomErrorException, with the method name
                // added to its message.
                throw new CustomErrorException("Error in Rpt05010596. " + ex.Message);
            }
        }
    }
}
