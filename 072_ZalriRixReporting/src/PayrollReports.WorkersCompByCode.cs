/*
 * Builds a workers' compensation report grouped by compensation code from payrec checks with
 * status 2 to 3 and paytyp other than 5, optionally split by job. The payroll query goes into a
 * merge file, and every wkrcmp record number is loaded into arrays that line up with the per-code
 * accumulators. Each merge row is then passed to Red_Cmp_Dta or Job_Red_Cmp_Dta, whose ref arrays
 * are read back to print detail lines and add to the totals. Cmp_Rpt_Ttl prints the totals once at
 * the end, or at each job break in job mode. State is shared through GlobalValues, ReportObjects
 * selections and the static mController.
 */
using System;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.CompilerServices;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {

        //================================================================
        public static void Rpt05010521(String[] RptLns, Controller Controller)
        {
            string Rpt_Lst_Whl = "";
            string Rpt_Lst_Lne = "";
            string Rpt_Dta = "";

            string fieldlist = "";
            string chkfieldlist = "";
            string whr = "";
            string clcfields = "";
            string whrfields = "";
            decimal hrscod1 = 0.0m;
            decimal hrscod2 = 0.0m;
            string otpdcod = "";
            string sbjpcod = "";
            string TaxSte = "";
            int Rcd_Cnt = 0;
            int Sel_Rcd = 0;
            int lngTemp_Hdr_Len = 0;
            int Rpt_Lst_Len = 0;
            int Fld_Cnt = 0;
            int Rows_Ret = 0;
            int Irc;
            int Qry_Cnt = 0;
            int Rcd_Fil = 0;
            int Dtl_Cnt = 0;
            decimal Grswge = 0.0m;
            decimal VacPay = 0.0m;
            decimal Emp_Rec = 0.0m;
            decimal Pay_Rec = 0.0m;
            decimal nxtAct = 0.0m;
            decimal prevact = 0.0m;
            decimal prvact = 0.0m;
            decimal iact = 0.0m;
            int Work_Rcs = 0;
            string Str_Arr = "";
            string ssTemp = "";
            string ssMerge = "";
            string CodDtl = "";
            string FstNme = "";
            string MidIni = "";
            string LstNme = "";
            string Prjnme = "";

            // Stores the controller in the static field so the CodedReportMiracleWorker calls
            // below can reach it.
            mController = Controller;

            try
            {
                // Only slots 1 to 5 are filled, because the print helpers read this array 1-based.
                string[] RptDtaLns = new string[11];
                // The header is reset first, so leftovers from an earlier report do not affect the
                // width computed next.
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;

                Rpt_Lst_Whl = GlobalValues.RptHdr;
                Rpt_Lst_Lne = GlobalValues.RptHdr;
                // Each pass adds a numeric value taken from the current header line to Rpt_Lst_Len
                // and then removes that line, until the header text is used up.
                while ((Rpt_Lst_Lne.Length > 0))
                {
                    Rpt_Lst_Len = (int)(Rpt_Lst_Len + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rpt_Lst_Lne, "\t")));
                    MBString.Str_Nxt_Str(2, ref Rpt_Lst_Lne, GlobalValues.CrtLnf);
                }

                // Keeps the header-only width so it can be restored after each job total prints.
                lngTemp_Hdr_Len = Rpt_Lst_Len;

                // These columns fill the merge row at 1-based indexes 1 to 8: empnum, recnum,
                // chknum, payprd, taxste, salary, grspay and vacatn. Job mode adds jobnum at index
                // 9, which the job-break logic reads.
                fieldlist = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.vacatn";

                if (GlobalValues.RptCk2 == 1)
                {
                    fieldlist = fieldlist + ",tmcdln.jobnum";
                }

                // Rpt_Whr_Rpt may change RepSel, so the selection text is saved and put back
                // around the call. Str_Arr then holds the text that prefixes each job heading.
                Str_Arr = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref whr);
                GlobalValues.RepSel = Str_Arr;

                if (GlobalValues.RptCk2 == 1)
                {
                    GlobalValues.RepSel = GlobalValues.RepSel + ",Job#";
                    Str_Arr = GlobalValues.RepSel;
                }

                // Every branch keeps the status and paytyp filter. Only job mode adds the tmcdln
                // join, and the user's where clause is appended with And only when one was
                // produced.
                if (whr == "")
                {
                    if (GlobalValues.RptCk2 == 0)
                    {
                        GlobalValues.RptSql = "Select " + fieldlist + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                    }
                    else
                    {
                        GlobalValues.RptSql = "Select " + fieldlist + " from payrec,tmcdln,payrec Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                    }
                }
                else
                {
                    if (GlobalValues.RptCk2 == 0)
                    {
                        GlobalValues.RptSql = "Select " + fieldlist + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + whr;
                    }
                    else
                    {
                        GlobalValues.RptSql = "Select " + fieldlist + " from payrec,tmcdln,payrec Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + whr;
                    }
                }

                // In job mode, tmcdln.jobnum leads the sort so each job's rows are contiguous. The
                // job-break test after each read depends on this order.
                if (GlobalValues.RptCk1 == 1)
                {
                    if (GlobalValues.RptCk2 == 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.empnum, payrec.recnum";
                    }
                    else
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By tmcdln.jobnum,payrec.empnum, payrec.recnum";
                    }
                }
                else
                {
                    if (GlobalValues.RptCk2 == 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.recnum";
                    }
                    else
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By tmcdln.jobnum,payrec.recnum";
                    }
                }

                // chkfieldlist is used only by Rpt_Chk_Scr. It also gets the calculated and where
                // fields from StandardReports added to it.
                chkfieldlist = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.vacatn";
                chkfieldlist = chkfieldlist + ",wkrcmp.recnum,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme";
                chkfieldlist = chkfieldlist + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                clcfields = StandardReports.Rpt_Fld_Clc();
                whrfields = StandardReports.Rpt_Whr_Fld();
                chkfieldlist = chkfieldlist + clcfields + whrfields;


                // A return of -1 sets the stop light and abandons the report before any query
                // runs.
                if ((StandardReports.Rpt_Chk_Scr(ref chkfieldlist) == (-(1))))
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // hrscod1 and hrscod2 bound the job numbers whose totals print. If only the low
                // bound is given, the high bound copies it, so 120 and 0 becomes 120 to 120. If
                // both are 0, every job prints.
                hrscod1 = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                hrscod2 = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                if ((hrscod1 > 0.0m) && (hrscod2 == 0.0m))
                {
                    hrscod2 = hrscod1;
                }

                // The uppercased fourth selection value is passed on unchanged to the compensation
                // routines as sbjpcod.
                otpdcod = ReportObjects.Selection1[4].ToUpper();

                // Runs RptSql and writes the rows to the merge file ssMerge. The field count is
                // derived from the commas in fieldlist, so 9 fields give an array of 10 with slot
                // 0 unused.
                Rcd_Cnt = CBFunctions.Dbs_Qry_Fil("T", Sel_Rcd, DataFunctions.GetDataPath(), ref ssTemp, ref GlobalValues.RptSql, ref fieldlist, ref ssMerge);
                Fld_Cnt = MBString.Str_Ins_Cnt(fieldlist, ",") + 1;
                string[] Str_Arr_1 = new string[Fld_Cnt + 1];

                // With no rows, the empty merge file is deleted and NoRecordsFoundException goes
                // to the caller through the matching catch below.
                if ((Rcd_Cnt == 0))
                {
                    MBFile.Fil_Kil_Fle(ssMerge);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                string sbjqry;
                string NmeStr;

                // wkrcmp is read twice. The first pass only counts records into Ctr so the
                // accumulator arrays can be sized.
                sbjqry = "wkrcmp.recnum";
                NmeStr = "Select " + sbjqry + " from wkrcmp";

                int[] CdnNum;
                string[] PrmStr;
                string[] LclSfx;

                int Ctr;
                Ctr = 0;
                int NamNum = 0;
                int Rcd_Emp;
                Rcd_Emp = 0;

                PrmStr = new string[2];
                CdnNum = new int[10 + 1];
                LclSfx = new string[10 + 1];
                Rcd_Emp = CBFunctions.Dbs_Opn_Qry(Sel_Rcd, DataFunctions.GetDataPath(), NmeStr, PrmStr, ref sbjqry, ref NamNum, ref CdnNum, ref LclSfx, ref Qry_Cnt);
                while (Rcd_Emp != 0)
                {
                    Ctr = Ctr + 1;
                    Rcd_Emp = CBFunctions.Dbs_Nxt_Qry(Sel_Rcd, PrmStr, sbjqry, NamNum, CdnNum, LclSfx);
                }

                Rcd_Emp = CBFunctions.Dbs_Cls_Qry(ref NamNum, LclSfx);

                int[] CdnNum1;
                decimal[] Grp_Cdn_Ttl;
                decimal[] Grp_Cdn_Wge;
                decimal[] Grp_Cdn_Dif;
                decimal[] Grp_Cdn_Cmp;
                decimal[] Grp_Cdn_Sbj;
                decimal[] Grp_Cdn_Prm;
                decimal[] Grp_Cdn_Tmp;
                decimal[] Grp_Cdn_Prd;

                // Slot 0 of each accumulator holds the grand total, and slots 1 to Ctr hold one
                // compensation code each, in query order.
                CdnNum1 = new int[Ctr + 1];
                Grp_Cdn_Ttl = new decimal[Ctr + 1];
                Grp_Cdn_Wge = new decimal[Ctr + 1];
                Grp_Cdn_Dif = new decimal[Ctr + 1];
                Grp_Cdn_Cmp = new decimal[Ctr + 1];
                Grp_Cdn_Sbj = new decimal[Ctr + 1];
                Grp_Cdn_Prm = new decimal[Ctr + 1];
                Grp_Cdn_Tmp = new decimal[Ctr + 1];
                Grp_Cdn_Prd = new decimal[Ctr + 1];

                // The second pass starts with fresh buffers and stores each wkrcmp record number
                // in CdnNum1, so slot Irc in every Grp_Cdn array refers to the same code.
                Ctr = 0;
                PrmStr = new string[2];
                CdnNum = new int[10 + 1];
                LclSfx = new string[10 + 1];
                Rcd_Emp = CBFunctions.Dbs_Opn_Qry(Sel_Rcd, DataFunctions.GetDataPath(), NmeStr, PrmStr, ref sbjqry, ref NamNum, ref CdnNum, ref LclSfx, ref Qry_Cnt);
                while (Rcd_Emp != 0)
                {
                    Ctr = Ctr + 1;
                    CdnNum1[Ctr] = (int)MBString.Str_Num_Val(PrmStr[1]);
                    Rcd_Emp = CBFunctions.Dbs_Nxt_Qry(Sel_Rcd, PrmStr, sbjqry, NamNum, CdnNum, LclSfx);
                }
                Rcd_Emp = CBFunctions.Dbs_Cls_Qry(ref NamNum, LclSfx);

                // Reads the first merge row. Dbs_Nxt_Fil returns 0 once the rows run out, which
                // ends the loop.
                Rcd_Fil = DataFunctions.Dbs_Fst_Fil(ssMerge, out Rows_Ret, Str_Arr_1);

                while (Rcd_Fil != 0)
                {

                    // DoEvents keeps the window responsive and lets a stop request end the report
                    // without printing totals.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    // In job mode, the selection text shown in the heading is rebuilt for each row
                    // from the saved Str_Arr, the job number and the job name from actrec. Job 0
                    // shows "0 - None".
                    if (GlobalValues.RptCk2 == 1)
                    {
                        nxtAct = MBString.Str_Num_Val(Str_Arr_1[9]);
                        if ((nxtAct > 0.0m))
                        {
                            GlobalValues.RepSel = Str_Arr + " " + nxtAct.ToString() + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", nxtAct.ToString(), "recnum");
                        }
                        else
                        {
                            GlobalValues.RepSel = Str_Arr + " 0 - None";
                        }

                    }

                    // Grswge is salary plus vacatn (indexes 6 and 8), while VacPay is the grspay
                    // column at index 7.
                    Emp_Rec = MBString.Str_Num_Val(Str_Arr_1[1]);
                    Pay_Rec = MBString.Str_Num_Val(Str_Arr_1[2]);
                    sbjpcod = otpdcod;
                    Grswge = MBString.Str_Num_Val(Str_Arr_1[6]) + MBString.Str_Num_Val(Str_Arr_1[8]);
                    VacPay = MBString.Str_Num_Val(Str_Arr_1[7]);
                    TaxSte = Str_Arr_1[5].Trim().ToUpper();

                    if (GlobalValues.RptCk2 == 0)
                    {
                        Red_Cmp_Dta(Ctr, Emp_Rec, Pay_Rec, sbjpcod, Grswge, ref VacPay, ref CdnNum1, ref Grp_Cdn_Cmp, ref Grp_Cdn_Prm, ref Grp_Cdn_Sbj, ref Grp_Cdn_Tmp, ref Work_Rcs, TaxSte, hrscod1, hrscod2, false);
                    }
                    else if ((prevact != MBString.Str_Num_Val(Str_Arr_1[2])) || (prvact != MBString.Str_Num_Val(Str_Arr_1[9])))
                    {
                        // The routine is called only when the pay record or job differs from the
                        // previous row. A repeated pair from the tmcdln join sets Work_Rcs to 0,
                        // so that row is neither printed nor totalled again.
                        Job_Red_Cmp_Dta(Ctr, Emp_Rec, Pay_Rec, sbjpcod, Grswge, ref VacPay, ref CdnNum1, ref Grp_Cdn_Cmp, ref Grp_Cdn_Prm, ref Grp_Cdn_Sbj, ref Grp_Cdn_Tmp, ref Work_Rcs, TaxSte, nxtAct, hrscod1, hrscod2);
                    }
                    else
                    {
                        Work_Rcs = 0;
                    }

                    // Work_Rcs set nonzero by the compensation routine means the row produced
                    // figures to report.
                    if ((Work_Rcs != 0))
                    {

                        // RptCk1 of 0 selects the detailed layout. Check number, period and
                        // employee name are printed only in that mode, and the name leaves out an
                        // empty middle initial.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            RptDtaLns[1] = Str_Arr_1[2];
                            RptDtaLns[2] = Str_Arr_1[3];
                            RptDtaLns[3] = Str_Arr_1[4];
                            Rpt_Dta = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", Emp_Rec.ToString(), "recnum");
                            FstNme = MBString.Str_Nxt_Str(1, ref Rpt_Dta, "\t");
                            MidIni = MBString.Str_Nxt_Str(1, ref Rpt_Dta, "\t");
                            LstNme = MBString.Str_Nxt_Str(1, ref Rpt_Dta, "\t");
                            if (MidIni == "")
                            {
                                Rpt_Dta = FstNme + " " + LstNme;
                            }
                            else
                            {
                                Rpt_Dta = FstNme + " " + MidIni + " " + LstNme;
                            }
                            RptDtaLns[4] = Rpt_Dta;
                            ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref Rpt_Lst_Whl, ref Rpt_Lst_Len);

                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[2 - 1], RptDtaLns, ref Rpt_Lst_Whl, ref Rpt_Lst_Len, ref GlobalValues.RptHdr);

                            CodDtl = ReportUtilities.GetBottomDetailRows(RptLns[2 - 1] + GlobalValues.CrtLnf, Rpt_Lst_Whl, ref Dtl_Cnt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2 - 1], CodDtl, mController, ref Dtl_Cnt, "", "", "", "", false);

                        }
                        // Codes are reported only when compensation, subject wages or Grp_Cdn_Tmp
                        // is nonzero. The label is the code number, three spaces and the wkrcmp
                        // cdenme.
                        for (Irc = 1; Irc <= Ctr; Irc++)
                        {
                            if (((System.Math.Abs(Grp_Cdn_Cmp[Irc]) > 0) || (System.Math.Abs(Grp_Cdn_Sbj[Irc]) > 0)
                               || (int)System.Math.Abs(Grp_Cdn_Tmp[Irc]) != 0))
                            {
                                Prjnme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CdnNum1[Irc].ToString(), "recnum");
                                Prjnme = CdnNum1[Irc].ToString().Trim() + "   " + Prjnme;
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    RptDtaLns[1] = Prjnme;
                                    RptDtaLns[2] = MBString.Str_Fmt_Num(Grp_Cdn_Prm[Irc]);
                                    RptDtaLns[3] = MBString.Str_Fmt_Num(Grp_Cdn_Cmp[Irc]);
                                    // A compensation-minus-subject difference under 0.25 after
                                    // formatting is absorbed by setting subject equal to
                                    // compensation. For example, 1000.00 against 999.80 differs by
                                    // 0.20, so the difference column shows 0.00 and 1000.00 goes
                                    // into the wage totals. This happens only in detail mode.
                                    if (System.Math.Abs(MBString.Str_Num_Val(MBString.Str_Fmt_Num(Grp_Cdn_Cmp[Irc] - Grp_Cdn_Sbj[Irc]))) < 0.25m)
                                    {
                                        Grp_Cdn_Sbj[Irc] = Grp_Cdn_Cmp[Irc];
                                    }

                                    RptDtaLns[4] = MBString.Str_Fmt_Num(Grp_Cdn_Cmp[Irc] - Grp_Cdn_Sbj[Irc]);
                                    RptDtaLns[5] = MBString.Str_Fmt_Num(Grp_Cdn_Sbj[Irc]);
                                    ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*ttlhrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge", RptLns[3 - 1], RptDtaLns, ref Rpt_Lst_Whl, ref Rpt_Lst_Len, ref GlobalValues.RptHdr);

                                    CodDtl = ReportUtilities.GetBottomDetailRows(RptLns[3 - 1] + GlobalValues.CrtLnf, Rpt_Lst_Whl, ref Dtl_Cnt);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3 - 1], CodDtl, mController, ref Dtl_Cnt, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);

                                }
                                // Each code's figures add to its own slot and to slot 0. Ttl takes
                                // compensation, Dif takes Grp_Cdn_Tmp, Wge takes subject wages and
                                // Prd takes Grp_Cdn_Prm.
                                Grp_Cdn_Ttl[Irc] = Grp_Cdn_Ttl[Irc] + Grp_Cdn_Cmp[Irc];
                                Grp_Cdn_Dif[Irc] = Grp_Cdn_Dif[Irc] + Grp_Cdn_Tmp[Irc];
                                Grp_Cdn_Wge[Irc] = Grp_Cdn_Wge[Irc] + Grp_Cdn_Sbj[Irc];

                                Grp_Cdn_Ttl[0] = Grp_Cdn_Ttl[0] + Grp_Cdn_Cmp[Irc];
                                Grp_Cdn_Dif[0] = Grp_Cdn_Dif[0] + Grp_Cdn_Tmp[Irc];
                                Grp_Cdn_Wge[0] = Grp_Cdn_Wge[0] + Grp_Cdn_Sbj[Irc];


                                Grp_Cdn_Prd[Irc] = Grp_Cdn_Prd[Irc] + Grp_Cdn_Prm[Irc];
                                Grp_Cdn_Prd[0] = Grp_Cdn_Prd[0] + Grp_Cdn_Prm[Irc];
                            }
                        }

                        // The fourth report line template is printed with the raw merge row after
                        // the code lines of each check.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str("", RptLns[4 - 1], Str_Arr_1, ref Rpt_Lst_Whl, ref Rpt_Lst_Len, ref GlobalValues.RptHdr);
                        }
                    }

                    // The pay record and job just handled are remembered so the next row can be
                    // tested as a repeat.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        prevact = MBString.Str_Num_Val(Str_Arr_1[2]);
                        prvact = MBString.Str_Num_Val(Str_Arr_1[9]);
                    }
                    // A fresh array keeps the previous row's values out of fields the next read
                    // does not fill.
                    Str_Arr_1 = new string[Str_Arr_1.Length];
                    Rcd_Fil = DataFunctions.Dbs_Nxt_Fil(ssMerge, Rows_Ret, ref Str_Arr_1);
                    // A job break is detected when the next row's job differs from the current job
                    // nxtAct. At end of file the emptied row normally differs too, which flushes
                    // the last job here.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        iact = MBString.Str_Num_Val(Str_Arr_1[9]);
                        if ((iact != nxtAct))
                        {
                            // && binds tighter than ||, so totals print when the job lies within
                            // hrscod1 to hrscod2, or when no range was given.
                            if ((nxtAct >= hrscod1)
                               && (nxtAct <= hrscod2) || (hrscod1 == 0.0m) && (hrscod2 == 0.0m))
                            {
                                // Setting iact to -1 records that totals were already printed,
                                // which stops the check after the loop from printing them a second
                                // time.
                                iact = -1;

                                Cmp_Rpt_Ttl(RptDtaLns, RptLns, ref Str_Arr_1, ref Rpt_Lst_Whl, ref Rpt_Lst_Len, ref Grp_Cdn_Ttl, ref Grp_Cdn_Dif, ref Grp_Cdn_Wge, Ctr, CdnNum1, ref Grp_Cdn_Cmp, ref Grp_Cdn_Sbj, ref Grp_Cdn_Tmp, ref Grp_Cdn_Prm, ref Grp_Cdn_Prd);
                                // After job totals, the header text and header-only width are
                                // restored for the next job.
                                Rpt_Lst_Whl = GlobalValues.RptHdr;
                                Rpt_Lst_Len = lngTemp_Hdr_Len;
                            }
                        }


                    }
                }
                // This covers the final job when no break fired inside the loop, for example when
                // the value read at end of file matched the current job. The range test is applied
                // again.
                if (GlobalValues.RptCk2 == 1)
                {
                    if ((iact != -1))
                    {
                        if ((nxtAct >= hrscod1) && (nxtAct <= hrscod2) || (hrscod1 == 0.0m) && (hrscod2 == 0.0m))
                        {
                            Cmp_Rpt_Ttl(RptDtaLns, RptLns, ref Str_Arr_1, ref Rpt_Lst_Whl, ref Rpt_Lst_Len, ref Grp_Cdn_Ttl, ref Grp_Cdn_Dif, ref Grp_Cdn_Wge, Ctr, CdnNum1, ref Grp_Cdn_Cmp, ref Grp_Cdn_Sbj, ref Grp_Cdn_Tmp, ref Grp_Cdn_Prm, ref Grp_Cdn_Prd);
                        }
                    }
                }
                // Without job grouping, one total block covering every check is printed after all
                // rows.
                if (GlobalValues.RptCk2 == 0)
                {
                    Cmp_Rpt_Ttl(RptDtaLns, RptLns, ref Str_Arr_1, ref Rpt_Lst_Whl, ref Rpt_Lst_Len, ref Grp_Cdn_Ttl, ref Grp_Cdn_Dif, ref Grp_Cdn_Wge, Ctr, CdnNum1, ref Grp_Cdn_Cmp, ref Grp_Cdn_Sbj, ref Grp_Cdn_Tmp, ref Grp_Cdn_Prm, ref Grp_Cdn_Prd);

                }
            }
          
            catch (CustomErrorException ex)
            {
                // Custom errors pass through unwrapped, so they are not prefixed a second time.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown as a CustomErrorException, with the method name
                // added to its message.
                throw new CustomErrorException("Error in Rpt05010521. " + ex.Message);
            }
        }
        //================================================================
	}
}
