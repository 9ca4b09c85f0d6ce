/*
 * Builds a combined profit report of jobs from the actrec table, either grouped by salesperson,
 * job type or client with a subtotal per group, or as a flat list, and ends it with grand totals.
 * Rpt06010461 checks the period and the selected fields, builds and runs an ordered query, then
 * walks the result with control-break loops in which the next record is read inside the inner
 * loop, so the outer loop only starts the next group. Each job row's amounts come from
 * Dtl_06010461, which also receives the group and grand totals by reference, and each printed row
 * is handed to Combined_Profit_Report_Drill_Down. Shared globals such as GlobalValues.RepSel and
 * the ReportObjects data field slots are saved and put back around the calls that change them, and
 * a red PrintingStopLight ends the run early.
 */
using System;
using System.Linq;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using System.Windows.Forms;
using MBS = ZalriRix.StringUtilities.MBString;
using MWI = ZalriRix.ReportManager.ReportUtilities;
using SMB2 = ZalriRix.PrintingUtilities.PageObject;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        //START WIP------------- Rpt06010461 Combined Profit Report --------------WIP START
        public static void Rpt06010461(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The money locals come in three sets: rw* for the current job row, tc* for the
            // current group and tp* for the whole report. The column lists passed to Rpt_Usg_Str
            // show that Cost is printed as jobcst, Csts as cntbil and Bill as srvbil.
            string DtlStr = String.Empty;
            string sRow = String.Empty;
            int RectHeight = 0;
            string RepFil = String.Empty;
            string Src1 = String.Empty;
            string Src2 = String.Empty;
            string StrOrg = String.Empty;
            string whereStr = String.Empty;
            string datFld = String.Empty;
            string allFlds = String.Empty;
            string fndFlds = String.Empty;
            string fldDlm = String.Empty;
            string oldDF1 = String.Empty;
            string oldDF2 = String.Empty;
            string svRep = String.Empty;
            string bilAft = String.Empty;
            int dtaCnt = 0;
            int dtaCur = 0;
            int rstRcd = 0;
            int curCnt = 0;
            // rptBrk* holds the key of the group being printed and newBrk* the key of the record
            // most recently read; each inner loop runs while the two match. Only rptBrk2 and
            // newBrk2 are int, to match the int cast applied to the job type column.
            decimal rptBrk1 = 0;
            decimal newBrk1 = 0;
            int rptBrk2 = 0;
            int newBrk2 = 0;
            decimal rptBrk3 = 0;
            decimal newBrk3 = 0;
            int wrkOff = 0;
            int irCnt = 0;
            decimal sitHov = 0;
            decimal rwCost = 0;
            decimal rwCsts = 0;
            decimal rwBill = 0;
            decimal tcCost = 0;
            decimal tcCsts = 0;
            decimal tcBill = 0;
            decimal tpCost = 0;
            decimal tpCsts = 0;
            decimal tpBill = 0;
            bool rptStop = false;

            // Cells are filled from index 1 up to 7, so index 0 is never used.
            string[] repRow = new string[12];
            string btmDtl = String.Empty;
            int bttmCnt = 0;
            string Ibrd = String.Empty;
            string dbLbl = String.Empty;
            string ibLbl = String.Empty;

            string drill1 = String.Empty;
            string drill3 = String.Empty;
            string drill2 = String.Empty;

            // The shared field is set before any row is printed because the group header drill
            // links below pass mDrillDownController rather than the parameter.
            mDrillDownController = drillDownController;

            try
            {
                DtlStr = GlobalValues.RptHdr;
                sRow = GlobalValues.RptHdr;
                // Sums a number taken from each tab-separated header line into RectHeight, then
                // moves sRow past the line break. The loop ends only because the ref calls shorten
                // sRow until it is empty.
                while (sRow.Length > 0)
                {
                    RectHeight = (int)(RectHeight + MBS.Str_Num_Val(MBS.Str_Nxt_Str(3, ref sRow, "\t")));
                    MBS.Str_Nxt_Str(2, ref sRow, GlobalValues.CrtLnf);
                }

                // A non-zero result ends the report before any query runs and before any global is
                // changed.
                int rVal = StandardReports.Rpt_Vfy_Prd(0);
                if (rVal != 0)
                {
                    return;
                }

                // This first filter pass includes the invoice date and period fields. RepFil is
                // passed again below with only actrec fields before it goes into the query.
                MWI.Rpt_Whr_Rpt("acrinv.invdte,acrinv.actper,actrec.clnnum,actrec.recnum,actrec.status,actrec.jobtyp,actrec.slsemp,acrinv.status", ref RepFil);

                // With the first check option set to 1, the selection text notes that period zero
                // is included.
                if (GlobalValues.RptCk1 == (int)1)
                    { GlobalValues.RepSel = GlobalValues.RepSel + " and Includes Period Zero "; }
                // Slots 1 and 2 of both data field arrays are saved here and written back near the
                // end of the try block.
                Src1 = ReportObjects.DataField1[1];
                Src2 = ReportObjects.DataField2[1];
//              globals that get mangled later, so fix them before ending
                oldDF1 = ReportObjects.DataField1[2];
                oldDF2 = ReportObjects.DataField2[2];
                allFlds = GlobalValues.AllFld;
                // Adds the job cost and the invoice amount columns to the field list that
                // Rpt_Chk_Scr checks, together with the calculated and where-clause fields.
                allFlds += ",jobcst.cstamt,acrinv.taxabl,acrinv.nontax,srvinv.taxabl,srvinv.nontax,acrinv.invamt,srvinv.invamt";
                fndFlds = StandardReports.Rpt_Fld_Clc();
                whereStr = StandardReports.Rpt_Whr_Fld();
                allFlds = allFlds + fndFlds + whereStr;

                // A result of -1 turns the stop light red and ends the report with nothing
                // printed.
                int radRTn = StandardReports.Rpt_Chk_Scr(ref allFlds);

                if (radRTn == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                else
                {
                    // RepSel is saved and put back around the second Rpt_Whr_Rpt call so the
                    // selection text built so far, including the period zero note, survives it.
                    svRep = GlobalValues.RepSel;
                    MWI.Rpt_Whr_Rpt("actrec.clnnum,actrec.recnum,actrec.status,actrec.jobtyp,actrec.slsemp", ref RepFil);
                    GlobalValues.RepSel = svRep;
                    // The column order here fixes the sRec indexes used below: 1 recnum, 2 jobnme,
                    // 3 slsemp, 4 jobtyp, 5 clnnum.
                    datFld = "actrec.recnum,actrec.jobnme,actrec.slsemp,actrec.jobtyp,actrec.clnnum";
                    if (RepFil != "")
                    {
                        GlobalValues.RptSql = "Select " + datFld + " from actrec Where " + RepFil;
                    }
                    else
                    {
                        GlobalValues.RptSql = "Select " + datFld + " from actrec";
                    }
                    // Each grouped option sorts by its break column first, so all jobs sharing a
                    // key arrive next to each other. The control-break loops depend on that;
                    // unsorted input would split one key into several groups. svRep gets the
                    // grouping phrase and is copied into RepSel after every detail call.
                    switch (GlobalValues.RptOpt)
                    {
                        case (int)1:
                            GlobalValues.RptSql = GlobalValues.RptSql + " Order by actrec.slsemp, actrec.recnum";
                            svRep = svRep + "and By Salesperson";
                            break;
                        case (int)2:
                            GlobalValues.RptSql = GlobalValues.RptSql + " Order by actrec.jobtyp, actrec.recnum";
                            svRep = svRep + "and By Job Type";
                            break;
                        case (int)3:
                            GlobalValues.RptSql = GlobalValues.RptSql + " Order by actrec.clnnum, actrec.recnum";
                            svRep = svRep + "and By Client";
                            break;
                        case (int)4:
                            GlobalValues.RptSql = GlobalValues.RptSql + " Order by actrec.recnum";
                            break;
                    }
                }

                // dtaCur is 0 when the query returns no rows.
                dtaCur = CBFunctions.Dbs_Qry_Fil("T", rstRcd, DataFunctions.GetDataPath(), ref StrOrg, ref GlobalValues.RptSql, ref datFld, ref fldDlm);
                // curCnt is one more than the number of commas. With the five columns of datFld it
                // is 5, so sRec has length 6 and is read from index 1 to 5.
                curCnt = MBS.Str_Ins_Cnt(datFld, ",") + 1;
                string[] sRec = new string[curCnt + 1];

                if (dtaCur == 0)
                {
                    PrintingStopLight.IsRed = true;
                    // This exception is caught below and rethrown unchanged, so the caller sees it
                    // as is.
                    throw new NoRecordsFoundException();
                }
                // Loads the first record. dtaCnt stays non-zero while records remain.
                dtaCnt = DataFunctions.Dbs_Fst_Fil(fldDlm, out irCnt, sRec);
                while (dtaCnt != 0)
                {
                    // DoEvents lets the window process input during the loop, which is how the
                    // stop light can turn red mid-report.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        rptStop = true;
                        break;
                    }
                    // Each outer pass starts a group: both keys are seeded from the record already
                    // in sRec, and wrkOff 0 marks that the group header has not been printed yet.
                    rptBrk1 = MBS.Str_Num_Val(sRec[3]);
                    newBrk1 = rptBrk1;
                    rptBrk2 = (int)MBS.Str_Num_Val(sRec[4]);
                    newBrk2 = rptBrk2;
                    rptBrk3 = MBS.Str_Num_Val(sRec[5]);
                    newBrk3 = rptBrk3;
                    wrkOff = 0;

                    // The drill formulas wrap field references in CHR167 markers. With cntbil 800,
                    // srvbil 200 and jobcst 600 they give grspft 1000 - 600 = 400, cstprc 600 /
                    // 1000 * 100 = 60 and pftprc 400 / 1000 * 100 = 40; the IF returns 0 when
                    // billing totals 0.
                    drill1 = GlobalValues.CHR167 + "actrec*cntbil" + GlobalValues.CHR167;
                    drill2 = GlobalValues.CHR167 + "actrec*srvbil" + GlobalValues.CHR167;
                    drill3 = GlobalValues.CHR167 + "actrec*jobcst" + GlobalValues.CHR167;
                    string cntrVal = drill1 + "+" + drill2;
                    string magCod = "IF(" + cntrVal + "<>0,(" + drill3 + "/(" + cntrVal + "))*100,0)";
                    string newCal = cntrVal + "-" + drill3;
                    string vbAdd = "IF(" + cntrVal +"<>0,(" + GlobalValues.CHR167 + "actrec*grspft" + GlobalValues.CHR167 + "/(" + cntrVal + "))*100,0)";
                    // cstStr joins named formulas with CHR164 between name and formula and CHR177
                    // between entries; it is used for job rows. bilAft below holds only the two
                    // percentage formulas and is used for subtotal rows.
                    string cstStr = "actrec*grspft" + GlobalValues.CHR164 + newCal;
                    cstStr += GlobalValues.CHR177 + "actrec*cstprc" + GlobalValues.CHR164 + magCod;
                    cstStr += GlobalValues.CHR177 + "actrec*pftprc" + GlobalValues.CHR164 + vbAdd;

                    bilAft = "actrec*cstprc" + GlobalValues.CHR164 + magCod;
                    bilAft += GlobalValues.CHR177 + "actrec*pftprc" + GlobalValues.CHR164 + vbAdd;
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                        {
                            // Runs over every job of one salesperson. The next record is read at
                            // the bottom, so when the key changes the new record stays in sRec for
                            // the next outer pass.
                            while (rptBrk1 == newBrk1)
                            {
                                sitHov = MBS.Str_Num_Val(sRec[1]);

                                if (wrkOff == 0)
                                {
                                    // Key 0 gets a fixed label instead of a lookup.
                                    if (rptBrk1 == 0)
                                    {
                                        repRow[1] = "0 None";
                                    }
                                    else
                                    {
                                        // Looks up the salesperson name in employ by recnum.
                                        repRow[1] = rptBrk1.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fullst", rptBrk1.ToString(), "recnum");
                                    }
                                    MWI.Rpt_Usg_Str("actrec*slsemp", RptLns[(int)1], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, SMB2.eRowType.SECONDARYHEADER);
                                    btmDtl = MWI.GetBottomDetailRows((RptLns[(int)1]) + GlobalValues.CrtLnf, DtlStr, ref bttmCnt);
                                    MWI.CodedReportMiracleWorker(RptLns[(int)1], btmDtl, mDrillDownController, ref bttmCnt, "employ.recnum", "actrec*slsemp", "", "", false);
                                    wrkOff = -1;
                                }
                                // Fills rwCost, rwCsts and rwBill for this job; the group and
                                // grand totals are passed along by reference.
                                Dtl_06010461(sitHov, ref rwCost, ref tcCost, ref tpCost, ref rwCsts, ref tcCsts, ref tpCsts, ref rwBill, ref tcBill, ref tpBill, ref ibLbl, ref dbLbl, ref Ibrd);
                                // RepSel is put back after every detail call so the grouping text
                                // stays in the selection.
                                GlobalValues.RepSel = svRep;
                                // Jobs whose three amounts are all zero print no row.
                                if ((rwCost != 0) || (rwCsts != 0) || (rwBill != 0))
                                {
                                    repRow[1] = sitHov.ToString() + "  " + sRec[2];
                                    repRow[2] = MBS.Str_Fmt_Num(rwCost);
                                    repRow[3] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        // Cost as a percentage of total billing; the cell stays
                                        // blank when billing is zero. For cost 600 on billing 800
                                        // + 200 it shows 60.
                                        repRow[3] = MBS.Str_Fmt_Num((rwCost / (rwCsts + rwBill)) * 100);
                                    }
                                    repRow[4] = MBS.Str_Fmt_Num(rwCsts);
                                    repRow[5] = MBS.Str_Fmt_Num(rwBill);
                                    // Gross profit is billing minus cost: 800 + 200 - 600 = 400,
                                    // and the percentage below is 400 / 1000 * 100 = 40.
                                    repRow[6] = MBS.Str_Fmt_Num(rwCsts + rwBill - rwCost);
                                    repRow[7] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        repRow[7] = MBS.Str_Fmt_Num(((rwCsts + rwBill - rwCost) / (rwCsts + rwBill)) * 100);
                                    }
                                    MWI.Rpt_Usg_Str("actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[(int)3], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", cstStr);
                                    btmDtl = MWI.GetBottomDetailRows(RptLns[(int)3] + GlobalValues.CrtLnf, DtlStr, ref bttmCnt);
                                    // Hands the printed row and its bottom detail rows to the
                                    // drill-down step for this job.
                                    Combined_Profit_Report_Drill_Down(RptLns, sitHov, ibLbl, dbLbl, Ibrd, bttmCnt, btmDtl);
                                }
                                // A fresh array of the same length is used for each read so no
                                // value from the previous record stays in sRec.
                                sRec = new string[sRec.GetUpperBound(0) + 1];
                                dtaCnt = DataFunctions.Dbs_Nxt_Fil(fldDlm, irCnt, ref sRec);
                                if (dtaCnt != 0)
                                {
                                    newBrk1 = MBS.Str_Num_Val(sRec[3]);
                                }
                                else
                                {
                                    // At the end of the data the key becomes -1, which differs
                                    // from every read key and forces the last subtotal to print.
                                    newBrk1 = -1;
                                }
                                if (newBrk1 != rptBrk1)
                                {
                                    MWI.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref DtlStr, ref RectHeight);
                                    MWI.Rpt_Usg_Str(datFld, RptLns[(int)4], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr);
                                    // The subtotal percentages follow the same rules as job rows,
                                    // using the group totals.
                                    repRow[1] = "Salesperson Totals";
                                    repRow[2] = MBS.Str_Fmt_Num(tcCost);
                                    repRow[3] = "";
                                    if ((tcCsts + tcBill) != 0)
                                    {
                                        repRow[3] = MBS.Str_Fmt_Num((tcCost / (tcCsts + tcBill)) * 100);
                                    }
                                    repRow[4] = MBS.Str_Fmt_Num(tcCsts);
                                    repRow[5] = MBS.Str_Fmt_Num(tcBill);
                                    repRow[6] = MBS.Str_Fmt_Num(tcCsts + tcBill - tcCost);
                                    repRow[7] = "";
                                    if ((tcCsts + tcBill) != 0)
                                    {
                                        repRow[7] = MBS.Str_Fmt_Num(((tcCsts + tcBill - tcCost) / (tcCsts + tcBill)) * 100);
                                    }
                                    MWI.Rpt_Usg_Str("actrec*subttl,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[(int)5], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", bilAft, SMB2.eRowType.DETAILTOTAL);
                                    MWI.Rpt_Usg_Str(datFld, RptLns[(int)6], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr);
                                    // Resetting here keeps each group's subtotal to its own jobs.
                                    tcCost = 0;
                                    tcCsts = 0;
                                    tcBill = 0;
                                }
                             }
                             // Leaves the switch only; the outer loop then starts the next group
                             // with the record already read, or ends when dtaCnt is 0.
                             break;
                        }
                        case 2:
                        {
                            // Same control-break flow as the salesperson case, keyed on job type
                            // in sRec[4].
                            while (rptBrk2 == newBrk2)
                            {
                                sitHov = MBS.Str_Num_Val(sRec[1]);
                                if (wrkOff == 0)
                                {
                                    // First record
                                    if (rptBrk2 == 0)
                                    {
                                        repRow[1] = "0 None";
                                    }
                                    else
                                    {
                                        // Looks up the job type name in jobtyp by recnum.
                                        repRow[1] = rptBrk2.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobtyp", "typnme", rptBrk2.ToString(), "recnum");
                                    }
                                    MWI.Rpt_Usg_Str("actrec*jobtyp", RptLns[(int)2], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, SMB2.eRowType.SECONDARYHEADER);
                                    btmDtl = MWI.GetBottomDetailRows((RptLns[(int)2]) + GlobalValues.CrtLnf, DtlStr, ref bttmCnt);
                                    MWI.CodedReportMiracleWorker(RptLns[(int)2], btmDtl, mDrillDownController, ref bttmCnt, "jobtyp.recnum", "actrec*jobtyp", "", "", false);
                                    wrkOff = -1;
                                }
                                Dtl_06010461(sitHov, ref rwCost, ref tcCost, ref tpCost, ref rwCsts, ref tcCsts, ref tpCsts, ref rwBill, ref tcBill, ref tpBill, ref ibLbl, ref dbLbl, ref Ibrd);
                                GlobalValues.RepSel = svRep;
                                if ((rwCost != 0) || (rwCsts != 0) || (rwBill != 0))
                                {
                                    repRow[1] = sitHov.ToString() + "  " + sRec[2];
                                    repRow[2] = MBS.Str_Fmt_Num(rwCost);
                                    repRow[3] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        repRow[3] = MBS.Str_Fmt_Num((rwCost / (rwCsts + rwBill)) * 100);
                                    }
                                    repRow[4] = MBS.Str_Fmt_Num(rwCsts);
                                    repRow[5] = MBS.Str_Fmt_Num(rwBill);
                                    repRow[6] = MBS.Str_Fmt_Num(rwCsts + rwBill - rwCost);
                                    repRow[7] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        repRow[7] = MBS.Str_Fmt_Num(((rwCsts + rwBill - rwCost) / (rwCsts + rwBill)) * 100);
                                    }
                                    MWI.Rpt_Usg_Str("actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[(int)3], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", cstStr);
                                    btmDtl = MWI.GetBottomDetailRows(RptLns[(int)3] + GlobalValues.CrtLnf, DtlStr, ref bttmCnt);
                                    Combined_Profit_Report_Drill_Down(RptLns, sitHov, ibLbl, dbLbl, Ibrd, bttmCnt, btmDtl);
                                }
                                sRec = new string[sRec.GetUpperBound(0) + 1];
                                dtaCnt = DataFunctions.Dbs_Nxt_Fil(fldDlm, irCnt, ref sRec);
                                if (dtaCnt != 0)
                                {
                                    // Cast to int to compare with the int group key.
                                    newBrk2 = (int)MBS.Str_Num_Val(sRec[4]);
                                }
                                else
                                {
                                    newBrk2 = -1;
                                }
                                // Job type subtotal, printed the same way as the salesperson
                                // subtotal.
                                if (newBrk2 != rptBrk2)
                                {
                                    MWI.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref DtlStr, ref RectHeight);
                                    MWI.Rpt_Usg_Str(datFld, RptLns[(int)4], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr);
                                    repRow[1] = "Job Type Totals";
                                    repRow[2] = MBS.Str_Fmt_Num(tcCost);
                                    repRow[3] = "";
                                    if ((tcCsts + tcBill) != 0)
                                    {
                                        repRow[3] = MBS.Str_Fmt_Num((tcCost / (tcCsts + tcBill)) * 100);
                                    }
                                    repRow[4] = MBS.Str_Fmt_Num(tcCsts);
                                    repRow[5] = MBS.Str_Fmt_Num(tcBill);
                                    repRow[6] = MBS.Str_Fmt_Num(tcCsts + tcBill - tcCost);
                                    repRow[7] = "";
                                    if ((tcCsts + tcBill) != 0)
                                    {
                                        repRow[7] = MBS.Str_Fmt_Num(((tcCsts + tcBill - tcCost) / (tcCsts + tcBill)) * 100);
                                    }
                                    MWI.Rpt_Usg_Str("actrec*subttl,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[(int)5], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", bilAft, SMB2.eRowType.DETAILTOTAL);
                                    MWI.Rpt_Usg_Str(datFld, RptLns[(int)6], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr);
                                    tcCost = 0;
                                    tcCsts = 0;
                                    tcBill = 0;
                                }
                            }
                            break;
                        }
                        case 3:
                        {
                            // Same control-break flow, keyed on client number in sRec[5].
                            while (rptBrk3 == newBrk3)
                            {
                                sitHov = MBS.Str_Num_Val(sRec[1]);
                                if (wrkOff == 0)
                                {
                                    if (rptBrk3 == 0)
                                    {
                                        repRow[1] = "0 None";
                                    }
                                    else
                                    {
                                        // Looks up the client name in reccln by recnum.
                                        repRow[1] = rptBrk3.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", rptBrk3.ToString(), "recnum");
                                    }
                                    MWI.Rpt_Usg_Str("actrec*jobtyp", RptLns[(int)2], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, SMB2.eRowType.SECONDARYHEADER);
                                    btmDtl = MWI.GetBottomDetailRows((RptLns[(int)2]) + GlobalValues.CrtLnf, DtlStr, ref bttmCnt);
                                    MWI.CodedReportMiracleWorker(RptLns[(int)2], btmDtl, mDrillDownController, ref bttmCnt, "reccln.recnum", "actrec*jobtyp", "", "", false);
                                    wrkOff = -1;
                                }
                                Dtl_06010461(sitHov, ref rwCost, ref tcCost, ref tpCost, ref rwCsts, ref tcCsts, ref tpCsts, ref rwBill, ref tcBill, ref tpBill, ref ibLbl, ref dbLbl, ref Ibrd);
                                GlobalValues.RepSel = svRep;
                                if ((rwCost != 0) || (rwCsts != 0) || (rwBill != 0))
                                {
                                    repRow[1] = sitHov.ToString() + "  " + sRec[2];
                                    repRow[2] = MBS.Str_Fmt_Num(rwCost);
                                    repRow[3] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        repRow[3] = MBS.Str_Fmt_Num((rwCost / (rwCsts + rwBill)) * 100);
                                    }
                                    repRow[4] = MBS.Str_Fmt_Num(rwCsts);
                                    repRow[5] = MBS.Str_Fmt_Num(rwBill);
                                    repRow[6] = MBS.Str_Fmt_Num(rwCsts + rwBill - rwCost);
                                    repRow[7] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        repRow[7] = MBS.Str_Fmt_Num(((rwCsts + rwBill - rwCost) / (rwCsts + rwBill)) * 100);
                                    }
                                    MWI.Rpt_Usg_Str("actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[(int)3], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", cstStr);
                                    btmDtl = MWI.GetBottomDetailRows(RptLns[(int)3] + GlobalValues.CrtLnf, DtlStr, ref bttmCnt);
                                    Combined_Profit_Report_Drill_Down(RptLns, sitHov, ibLbl, dbLbl, Ibrd, bttmCnt, btmDtl);
                                }

                                sRec = new string[sRec.GetUpperBound(0) + 1];
                                dtaCnt = DataFunctions.Dbs_Nxt_Fil(fldDlm, irCnt, ref sRec);
                                if (dtaCnt != 0)
                                {
                                    newBrk3 = MBS.Str_Num_Val(sRec[5]);
                                }
                                else
                                {
                                    newBrk3 = -1;
                                }
                                // Client subtotal, printed the same way as the other subtotals.
                                if (newBrk3 != rptBrk3)
                                {
                                    MWI.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref DtlStr, ref RectHeight);
                                    MWI.Rpt_Usg_Str(datFld, RptLns[(int)4], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr);
                                    repRow[1] = "Client Totals";
                                    repRow[2] = MBS.Str_Fmt_Num(tcCost);
                                    repRow[3] = "";
                                    if ((tcCsts + tcBill) != 0)
                                    {
                                        repRow[3] = MBS.Str_Fmt_Num((tcCost / (tcCsts + tcBill)) * 100);
                                    }
                                    repRow[4] = MBS.Str_Fmt_Num(tcCsts);
                                    repRow[5] = MBS.Str_Fmt_Num(tcBill);
                                    repRow[6] = MBS.Str_Fmt_Num(tcCsts + tcBill - tcCost);
                                    repRow[7] = "";
                                    if ((tcCsts + tcBill) != 0)
                                    {
                                        repRow[7] = MBS.Str_Fmt_Num(((tcCsts + tcBill - tcCost) / (tcCsts + tcBill)) * 100);
                                    }
                                    MWI.Rpt_Usg_Str("actrec*subttl,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[(int)5], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", bilAft, SMB2.eRowType.DETAILTOTAL);
                                    MWI.Rpt_Usg_Str(datFld, RptLns[(int)6], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr);
                                    tcCost = 0;
                                    tcCsts = 0;
                                    tcBill = 0;
                                }
                            }
                            break;
                        }
                        case 4:
                        {
                                // The ungrouped option handles one record per outer pass with no
                                // group header or subtotal; the tc totals are still passed but
                                // never printed here.
                                sitHov = MBS.Str_Num_Val(sRec[1]);

                                Dtl_06010461(sitHov, ref rwCost, ref tcCost, ref tpCost, ref rwCsts, ref tcCsts, ref tpCsts, ref rwBill, ref tcBill, ref tpBill, ref ibLbl, ref dbLbl, ref Ibrd);
                                GlobalValues.RepSel = svRep;
                                if ((rwCost != 0) || (rwCsts != 0) || (rwBill != 0))
                                {
                                    repRow[1] = sitHov.ToString() + "  " + sRec[2];
                                    repRow[2] = MBS.Str_Fmt_Num(rwCost);
                                    repRow[3] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        repRow[3] = MBS.Str_Fmt_Num((rwCost / (rwCsts + rwBill)) * 100);
                                    }
                                    repRow[4] = MBS.Str_Fmt_Num(rwCsts);
                                    repRow[5] = MBS.Str_Fmt_Num(rwBill);
                                    repRow[6] = MBS.Str_Fmt_Num(rwCsts + rwBill - rwCost);
                                    repRow[7] = "";
                                    if ((rwCsts + rwBill) != 0)
                                    {
                                        repRow[7] = MBS.Str_Fmt_Num(((rwCsts + rwBill - rwCost) / (rwCsts + rwBill)) * 100);
                                    }
                                    MWI.Rpt_Usg_Str("actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[(int)3], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", cstStr);
                                    btmDtl = MWI.GetBottomDetailRows(RptLns[(int)3] + GlobalValues.CrtLnf, DtlStr, ref bttmCnt);
                                    Combined_Profit_Report_Drill_Down(RptLns, sitHov, ibLbl, dbLbl, Ibrd, bttmCnt, btmDtl);
                                }
                                sRec = new string[sRec.GetUpperBound(0) + 1];
                                dtaCnt = DataFunctions.Dbs_Nxt_Fil(fldDlm, irCnt, ref sRec);
                                // The next record is already loaded, so the outer loop test on
                                // dtaCnt decides whether another pass runs.
                                break;
                        }
                    }
                }

                if (!rptStop && ((tpCost != 0) || (tpCsts != 0) || (tpBill != 0)))
                {
                    MWI.Rpt_Wid_Orp("7,8", RptLns, GlobalValues.RptHdr, ref DtlStr, ref RectHeight);
                    MWI.Rpt_Usg_Str(datFld, RptLns[(int)7], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr);
                    repRow[1] = MBS.Str_Fmt_Num(tpCost);
                    repRow[2] = MBS.Str_Fmt_Num(tpCsts);
                    repRow[3] = MBS.Str_Fmt_Num(tpBill);
                    repRow[4] = MBS.Str_Fmt_Num(tpCsts + tpBill - tpCost);
                    MWI.Rpt_Usg_Str("actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft", RptLns[(int)8], repRow, ref DtlStr, ref RectHeight, ref GlobalValues.RptHdr, SMB2.eRowType.FINALTOTAL);
                }
                // A stopped report is left without its closing call.
                if (!rptStop)
                {
                    MWI.Rpt_End_Rpt(ref DtlStr);
                }
                // Puts back the data field slots saved before the query.
                ReportObjects.DataField1[1] = Src1;
                ReportObjects.DataField2[1] = Src2;
//              restore messed up globals used throughout
                ReportObjects.DataField1[2] = oldDF1;
                ReportObjects.DataField2[2] = oldDF2;
            }
            catch (CustomErrorException cex)
            {
                // Custom errors pass through unchanged.
                throw cex;
            }
            catch (NoRecordsFoundException nrfe)
            {
                // The no-records exception raised above passes through unchanged.
                throw nrfe;
            }
            catch (Exception e)
            {
                // Any other failure is wrapped in a CustomErrorException whose message names this
                // report.
                throw new CustomErrorException("Error in Rpt06010461. " + e.Message);
            }
        }
        //STOP WIP-------------------- Rpt06010461 Combined Profit Report --------------WIP STOP

        public static void Rpt06010471(string[] RptLns)
        {
            // Forwards to the Rpt06010471 overload that takes a drill-down controller, passing
            // null.
            Rpt06010471(RptLns, null);
        }
    }
}
