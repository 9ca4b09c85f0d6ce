/*
 * Builds a payroll hours report grouped by job from one query, and separately loads the PayDed
 * table into an array of ClcAry records. Rpt05010641 adds fixed filters and an ordering to
 * GlobalValues.RptSql and has Dbs_Qry_Fil write the rows to a data file. It then reads that file
 * once, using nested control breaks on Dta[1], Dta[2] and Dta[6]. At each break the group's Erd
 * array goes to Minority_TtlPrt with the job's Ttl and Avr arrays and the Smpp text; after a job's
 * last row three sections are printed from them. PrintingStopLight.IsRed is set on each early exit
 * and checked once per job. Crt_Red_Ded fills ClcPrp from index 1 upward and returns the row count
 * through Cnt.
 */
using System;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{

		/// <summary>
		/// Expects RptLns to hold line templates at indexes 1 through 7, and GlobalValues.RptSql,
		/// RptHdr, AllFld and the ReportObjects selections to be set before the call. RptSql and
		/// RepSel are changed in place, so a second call without resetting RptSql appends the
		/// filters again.
		/// </summary>
		public static void Rpt05010641(string[] RptLns)
		{
            // Erd holds one group's figures and is replaced at every break. Ttl and Avr are
            // replaced for each job, so every total printed below covers a single value of Dta[1].
            decimal[] Erd = new decimal[33];
            decimal[,] Avr = new decimal[5, 33];
            decimal[] Ttl = new decimal[33];
            string[] FmtLne = new string[23];
			// Labels for rows 1 to 4 of Avr in the second section; index 0 is not used.
			string[] crtNme = new string[5];
            string FldWths, FldWthvalue, Dtafle = "", SelFlds = "", AllStr, AvrStr, TetStr, DataSrcStr = "", HedStr;
            int RptWid = 0, ContinuedAt = 0;
            int Cnt, CtlCnt;
            string Brk, tempGrp, AvlFlds, Smpp, HrsStr;
            int DtaNxt, DtaOfs;
            decimal Grp, Grpvalue, Sct, Sctvalue, Class, Clsvalue, w2;
            try
            {
                crtNme[1] = "Journey Workers";
                crtNme[2] = "Apprentices";
                crtNme[3] = "Trainees";
                crtNme[4] = "Job Total";

                // When RptCk1 is 1 no condition is added. Any other value keeps only rows whose
                // upper-cased tmcdln.crtfid equals 'Y ', including the trailing space. FldWths is
                // reused further down for an unrelated value.
                if (GlobalValues.RptCk1 == 1) { FldWths = ""; }
                else { FldWths = " And UCase$(tmcdln.crtfid) = 'Y '"; }

                // The first selection pair whose start value is numerically positive sets RepSel,
                // and pair 1 wins over pair 2. If neither is positive, the text "All dates" is
                // used.
                if (StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[1]) > 0) { GlobalValues.RepSel = (ReportObjects.Selection1[1]) + " to " + (ReportObjects.Selection2[1]); }
                else if (StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0) { GlobalValues.RepSel = (ReportObjects.Selection1[2]) + " to " + (ReportObjects.Selection2[2]); }
                else { GlobalValues.RepSel = "All dates"; }

                // Finding WHERE in the upper-cased text decides whether the fixed filters join an
                // existing condition with And or open a new Where clause. Both branches add the
                // same four conditions.
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0) { GlobalValues.RptSql = GlobalValues.RptSql + " And payrec.status < 4" + FldWths + " And tmcdln.jobnum > 0 And tmcdln.paytyp < 7 And employ.hertge > 0"; }
                else { GlobalValues.RptSql = GlobalValues.RptSql + " Where payrec.status < 4" + FldWths + " And tmcdln.jobnum > 0 And tmcdln.paytyp < 7 And employ.hertge > 0"; }

                // The Order By must follow every condition. The loops below close a group only
                // when Dta[1], Dta[2] or Dta[6] changes, so rows with equal keys that are not
                // adjacent would print as separate groups.
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By tmcdln.jobnum, tmcdln.paygrp, employ.paypst";

                AllStr = GlobalValues.AllFld;
                AllStr = AllStr + ",paypst.pstnme,paygrp.wrkcls";

                FldWths = StandardReports.Rpt_Fld_Clc();
                FldWthvalue = StandardReports.Rpt_Whr_Fld();
                AllStr = AllStr + FldWths + FldWthvalue;
                // A result of -1 ends the report quietly: the stop light is set and no exception
                // is raised.
                if (StandardReports.Rpt_Chk_Scr(ref AllStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
					return;
				}

                HedStr = GlobalValues.RptHdr;
                HedStr = HedStr.Replace("*SectionHeading", "(Number of Hours Worked)");
                AvrStr = GlobalValues.RptHdr;
                TetStr = GlobalValues.RptHdr;

                // RptWid adds up a number taken from each CrtLnf-separated header line by the
                // tab-delimited call with argument 3. The loop ends only once these calls have
                // shortened TetStr to empty. ContinuedAt keeps the final sum so the width can be
                // restored after each job.
                while (TetStr.Length > 0)
                {
                    RptWid = (Int32)(RptWid + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref TetStr, "\t")));

                    ContinuedAt = RptWid;
                    StringUtilities.MBString.Str_Nxt_Str(2, ref TetStr, GlobalValues.CrtLnf);
                }

                // Fills SelFlds with the selected field names and Dtafle with the file holding the
                // rows. A CtlCnt of zero is treated as an empty result.
                CtlCnt = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref DataSrcStr, ref GlobalValues.RptSql, ref SelFlds, ref Dtafle);

                // The field count is one more than the number of commas in SelFlds. For "a,b,c"
                // that gives 3, so Dta has length 4 and the fields sit at 1 through 3, matching
                // the 1-based reads below.
                Cnt = StringUtilities.MBString.Str_Ins_Cnt(SelFlds, ",") + 1;

                string[] Dta = new string[Cnt + 1];
                // With no rows, the data file is deleted before NoRecordsFoundException is thrown.
                // The catch below passes that exception on rather than wrapping it.
                if (CtlCnt == 0)
                {
                    FileUtilities.MBFile.Fil_Kil_Fle(Dtafle);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
				}

                DtaNxt = DataFunctions.Dbs_Fst_Fil(Dtafle, out DtaOfs, Dta);

                // Each pass prints one job. The inner loops leave Dta holding the first row of the
                // next job, or at end of file the array from the last read, which set DtaNxt to
                // zero.
                while (DtaNxt != 0)
                {
                    // Pumping messages lets a stop request set IsRed while the report runs. The
                    // flag is checked once per job, and returning here skips the current job and
                    // all later ones.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) { return; }
					
                    AvrStr = HedStr;
                    Grp = StringUtilities.MBString.Str_Num_Val(Dta[1]);
                    Grpvalue = Grp;

                    // Fresh arrays for each job mean nothing from the previous job remains in Ttl
                    // or Avr when this job's groups begin.
                    Avr = new decimal[5, 33];
                    Ttl = new decimal[33];

                    Sct = StringUtilities.MBString.Str_Num_Val(Dta[2]);
                    Smpp = "";

                    // Publishes the field names and a copy of the job's first row before the loops
                    // below replace Dta. Slot 0 of the copy stays null.
                    GlobalValues.GlbFld = SelFlds;
                    GlobalValues.GlbDta = new string[Dta.GetUpperBound(0) + 1];
                    for (int i = 1; i <= Dta.GetUpperBound(0); ++i) { GlobalValues.GlbDta[i] = Dta[i]; }

                    // Rows whose Dta[2] is zero are grouped by Dta[6]. Each group is labelled with
                    // paypst.pstnme, looked up with that value as recnum. The loop stops at the
                    // job's first row with a nonzero Dta[2].
                    while (Sct == 0 && Grpvalue == Grp)
                    {
                        Class = StringUtilities.MBString.Str_Num_Val(Dta[6]);
                        tempGrp = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paypst", "pstnme", (Class).ToString(), "recnum");
                        Clsvalue = Class;
                        Erd = new decimal[33];
                        HrsStr = "";

                        // Each row of the group goes to Minority_HrsTtl with the same Erd and
                        // HrsStr before the next row is read.
                        while (Clsvalue == Class && Sct == 0 && Grpvalue == Grp)
                        {
                            Minority_HrsTtl(Dta, Erd, ref HrsStr);
                            // Each read gets a new array of the same length, so slots it leaves
                            // unset are null instead of holding the previous row. The array just
                            // passed to Minority_HrsTtl is left untouched.
                            Dta = new string[Dta.GetUpperBound(0) + 1];
                            DtaNxt = DataFunctions.Dbs_Nxt_Fil(Dtafle, DtaOfs, ref Dta);

                            // At end of file both break values become -1. This ends this loop and
                            // both enclosing ones, since -1 differs from Grp unless Dta[1] itself
                            // parsed to -1.
                            if (DtaNxt == 0) { Clsvalue = -1; Grpvalue = -1; }
                            else { Clsvalue = StringUtilities.MBString.Str_Num_Val(Dta[6]); Grpvalue = StringUtilities.MBString.Str_Num_Val(Dta[1]); Sct = StringUtilities.MBString.Str_Num_Val(Dta[2]); }
                        }

                        FmtLne[1] = tempGrp;
                        Brk = tempGrp;
                        // Minority_TtlPrt receives the same Ttl, Avr and Smpp instances for every
                        // group of the job. Apart from Ttl[31] and Ttl[32], nothing else in this
                        // method writes them, so every value printed after the loops comes through
                        // this call.
                        Minority_TtlPrt(Erd, FmtLne, Ttl, Avr, Brk, RptLns, ref HedStr, ref AvrStr, ref RptWid, ref Smpp);
                    }

                    // Handles the job's remaining rows, grouped by Dta[2]. If the zero block above
                    // used up the whole job, Grpvalue already differs from Grp and this loop does
                    // not run.
                    while (Grpvalue == Grp)
                    {
                        // Sct is re-read because the current row opens the new group; Sctvalue
                        // then tracks the rows that follow.
                        Sct = StringUtilities.MBString.Str_Num_Val(Dta[2]);
                        Sctvalue = Sct;
                        Erd = new decimal[33];
                        HrsStr = "";

                        while (Sctvalue == Sct && Grpvalue == Grp)
                        {
                            Minority_HrsTtl(Dta, Erd, ref HrsStr);
                            Dta = new string[Dta.GetUpperBound(0) + 1];
                            DtaNxt = DataFunctions.Dbs_Nxt_Fil(Dtafle, DtaOfs, ref Dta);

                            if (DtaNxt == 0) { Sctvalue = -1; Grpvalue = -1; }
                            else { Sctvalue = StringUtilities.MBString.Str_Num_Val(Dta[2]); Grpvalue = StringUtilities.MBString.Str_Num_Val(Dta[1]); }
                        }

                        // paygrp is looked up with the group's Dta[2] value as recnum. The first
                        // tab field of the result becomes FmtLne[1] and the second becomes Brk.
                        AvlFlds = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "wrkcls,grpnme", (Sct).ToString(), "recnum");
                        FmtLne[1] = StringUtilities.MBString.Str_Nxt_Str(1, ref AvlFlds, "\t");
                        Brk = StringUtilities.MBString.Str_Nxt_Str(1, ref AvlFlds, "\t");
                        Minority_TtlPrt(Erd, FmtLne, Ttl, Avr, Brk, RptLns, ref HedStr, ref AvrStr, ref RptWid, ref Smpp);
                    }

                    ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, HedStr, ref AvrStr, ref RptWid);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[7], FmtLne,ref AvrStr, ref RptWid,ref HedStr);
                    // The percentages divide by Ttl[29] + Ttl[30] only when that sum is nonzero.
                    // Example: 300 and 100 give a divisor of 400; if slots 3 through 12 add up to
                    // 80, Ttl[31] is 20 and Ttl[32] is 100 * 100 / 400 = 25.
                    if(Math.Abs(Ttl[29] + Ttl[30])> 0)
                    {
                        Ttl[31] = 100 * (Ttl[3] + Ttl[4] + Ttl[5] + Ttl[6] + Ttl[7] + Ttl[8] + Ttl[9] +  Ttl[10] + Ttl[11] + Ttl[12]) /  (Ttl[29] + Ttl[30]);
                        Ttl[32] = 100 * Ttl[30] / (Ttl[29] + Ttl[30]);
                    }
					
                    // The Ttl slots are taken in this fixed order, not index order, giving ten
                    // values for the ten names in the list passed below.
                    FmtLne[1] = StringUtilities.MBString.Str_Fmt_Num((Ttl[5]));
                    FmtLne[2] = StringUtilities.MBString.Str_Fmt_Num((Ttl[1]));
                    FmtLne[3] = StringUtilities.MBString.Str_Fmt_Num((Ttl[11]));
                    FmtLne[4] = StringUtilities.MBString.Str_Fmt_Num((Ttl[9]));
                    FmtLne[5] = StringUtilities.MBString.Str_Fmt_Num((Ttl[2]));
                    FmtLne[6] = StringUtilities.MBString.Str_Fmt_Num((Ttl[12]));
                    FmtLne[7] = StringUtilities.MBString.Str_Fmt_Num((Ttl[10]));
                    FmtLne[8] = StringUtilities.MBString.Str_Fmt_Num((Ttl[29] + Ttl[30]));
                    FmtLne[9] = StringUtilities.MBString.Str_Fmt_Num((Ttl[31]));
					FmtLne[10] = StringUtilities.MBString.Str_Fmt_Num((Ttl[32]));
                    ReportUtilities.Rpt_Usg_Str("*tlmhsp,*tlmwht,*tlmnho,*tlmnam,*tlfwht,*tlfnho,*tlfnam,*grttls,*minp,*femp", RptLns[3], FmtLne, ref AvrStr, ref RptWid, ref HedStr);
					
                    FmtLne[1] = StringUtilities.MBString.Str_Fmt_Num((Ttl[6]));
                    FmtLne[2] = StringUtilities.MBString.Str_Fmt_Num((Ttl[3]));
                    FmtLne[3] = StringUtilities.MBString.Str_Fmt_Num((Ttl[7]));
                    FmtLne[4] = StringUtilities.MBString.Str_Fmt_Num((Ttl[13]));
                    FmtLne[5] = StringUtilities.MBString.Str_Fmt_Num((Ttl[4]));
                    FmtLne[6] = StringUtilities.MBString.Str_Fmt_Num((Ttl[8]));
                    FmtLne[7] = StringUtilities.MBString.Str_Fmt_Num((Ttl[14]));
                    ReportUtilities.Rpt_Usg_Str("*tlfhsp,*tlmblk,*tlmasn,*tlm2rc,*tlfblk,*tlfasn,*tlf2rc", RptLns[4], FmtLne, ref AvrStr,ref RptWid,ref HedStr);

                    // The heading is swapped before Rpt_Pge_Fed, which receives the rebuilt HedStr
                    // for the new section.
                    HedStr = GlobalValues.RptHdr;
                    HedStr = HedStr.Replace("*SectionHeading", "(Number of Hours Worked By Journey Workers/Apprentices/Trainees)");

					
                    ReportUtilities.Rpt_Pge_Fed(-1, HedStr, ref AvrStr, ref RptWid);
                    ReportUtilities.Rpt_Wid_Orp("5,6,5,6,5,6,7,5,6", RptLns, HedStr, ref AvrStr, ref RptWid);
                    // Prints rows 1 to 4 of Avr with the crtNme label in FmtLne[1]; before row 4
                    // an extra line from RptLns[7] is written. Each row uses the same formula and
                    // zero-divisor guard as Ttl[31] and Ttl[32].
                    for (int i = 1; i <= 4; ++i)
                    {
                        if (i == 4) { ReportUtilities.Rpt_Usg_Str("", RptLns[7], Dta, ref AvrStr, ref RptWid,ref HedStr); }
						
                        if (Math.Abs(Avr[i, 29] + Avr[i, 30]) > 0)
                        {
                            Avr[i, 31] = 100 * (Avr[i, 3] + Avr[i, 4] + Avr[i, 5] + Avr[i, 6] + Avr[i, 7] + Avr[i, 8] + Avr[i, 9] + Avr[i, 10] + Avr[i, 11] + Avr[i, 12]) / (Avr[i, 29] + Avr[i, 30]);
                            Avr[i, 32] = 100 * Avr[i, 30] / (Avr[i, 29] + Avr[i, 30]);
                        }

                        FmtLne[1] = crtNme[i];
                        FmtLne[2] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 5]));
                        FmtLne[3] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 1]));
                        FmtLne[4] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 11]));
                        FmtLne[5] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 9]));
                        FmtLne[6] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 2]));
                        FmtLne[7] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 12]));
                        FmtLne[8] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 10]));
                        FmtLne[9] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 29] + Avr[i, 30]));
                        FmtLne[10] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 31]));
                        FmtLne[11] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 32]));
                        ReportUtilities.Rpt_Usg_Str("*section,*jnmhsp,*jnmwht,*jnmnho,*jnmnam,*jnfwht,*jnfnho,*jnfnam,*grttls,*minp,*femp", RptLns[5], FmtLne, ref AvrStr, ref RptWid, ref HedStr);

                        FmtLne[1] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 6]));
                        FmtLne[2] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 3]));
                        FmtLne[3] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 7]));
                        FmtLne[4] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 13]));
                        FmtLne[5] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 4]));
                        FmtLne[6] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 8]));
                        FmtLne[7] = StringUtilities.MBString.Str_Fmt_Num((Avr[i, 14]));
                        ReportUtilities.Rpt_Usg_Str("*jnfhsp,*jnmblk,*jnmasn,*jnm2rc,*jnfblk,*jnfasn,*jnf2rc", RptLns[6], FmtLne, ref AvrStr, ref RptWid, ref HedStr);
                    }
					
                    HedStr = GlobalValues.RptHdr;
                    HedStr = HedStr.Replace("*SectionHeading", "(Number of Employees)");
					
                    ReportUtilities.Rpt_Pge_Fed(-1, HedStr, ref AvrStr, ref RptWid);

                    // Smpp is split on CrtLnf into lines, and each line into up to 18
                    // tab-separated fields placed in FmtLne[1] to FmtLne[18]. An empty Smpp prints
                    // no detail lines.
                    while (Smpp.Length > 0)
                    {
                        AvlFlds = StringUtilities.MBString.Str_Nxt_Str(1, ref Smpp, GlobalValues.CrtLnf);
                        for (int i = 1; i <= 18; ++i) { FmtLne[i] = StringUtilities.MBString.Str_Nxt_Stx(ref AvlFlds, "\t"); }
                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, HedStr, ref AvrStr, ref RptWid);
                        ReportUtilities.Rpt_Usg_Str("tmcdln*paygrp,*mhsp,*fhsp,*mwht,*mblk,*mnho,*masn,*mnam,*m2rc,*fwht,*fblk,*fnho,*fasn,*fnam,*f2rc,*ttls,*minp,*femp", RptLns[1], FmtLne, ref AvrStr, ref RptWid, ref HedStr);
                    }

                    ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, HedStr, ref AvrStr, ref RptWid);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[7], FmtLne, ref AvrStr, ref RptWid,ref HedStr);

					// w2 is the sum of Ttl[15] through Ttl[28]. With w2 = 40, Ttl[17] to Ttl[26]
					// summing to 10 give FmtLne[9] = 25, and the even slots 16 to 28 summing to 20
					// give FmtLne[10] = 50. When w2 is not positive, both are left blank.
					w2 = Ttl[19] + Ttl[20] + Ttl[15] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[27] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28];
                    if (w2 > 0)
                    {
                        FmtLne[9] = StringUtilities.MBString.Str_Fmt_Num(((100 * (Ttl[19] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[20] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24])) / (w2)));
                        FmtLne[10] = StringUtilities.MBString.Str_Fmt_Num(((100 * (Ttl[20] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28])) / (w2)));
                    }
                    else { FmtLne[9] = ""; FmtLne[10] = ""; }

					
                    // FmtLne[9] and FmtLne[10] are already set above, so only slots 1 to 8 are
                    // filled here.
                    FmtLne[1] = StringUtilities.MBString.Str_Fmt_Num(Ttl[19]);
                    FmtLne[2] = StringUtilities.MBString.Str_Fmt_Num(Ttl[15]);
                    FmtLne[3] = StringUtilities.MBString.Str_Fmt_Num(Ttl[25]);
                    FmtLne[4] = StringUtilities.MBString.Str_Fmt_Num(Ttl[23]);
                    FmtLne[5] = StringUtilities.MBString.Str_Fmt_Num(Ttl[16]);
                    FmtLne[6] = StringUtilities.MBString.Str_Fmt_Num(Ttl[26]);
                    FmtLne[7] = StringUtilities.MBString.Str_Fmt_Num(Ttl[24]);
                    FmtLne[8] = StringUtilities.MBString.Str_Fmt_Num((w2));
                    ReportUtilities.Rpt_Usg_Str("*tlmhsp,*tlmwht,*tlmnho,*tlmnam,*tlfwht,*tlfnho,*tlfnam,*grttls,*minp,*femp", RptLns[3], FmtLne, ref AvrStr, ref RptWid, ref HedStr);
					
                    FmtLne[1] = StringUtilities.MBString.Str_Fmt_Num((Ttl[20]));
                    FmtLne[2] = StringUtilities.MBString.Str_Fmt_Num((Ttl[17]));
                    FmtLne[3] = StringUtilities.MBString.Str_Fmt_Num((Ttl[21]));
                    FmtLne[4] = StringUtilities.MBString.Str_Fmt_Num((Ttl[27]));
                    FmtLne[5] = StringUtilities.MBString.Str_Fmt_Num((Ttl[18]));
                    FmtLne[6] = StringUtilities.MBString.Str_Fmt_Num((Ttl[22]));
                    FmtLne[7] = StringUtilities.MBString.Str_Fmt_Num((Ttl[28]));
                    ReportUtilities.Rpt_Usg_Str("*tlfhsp,*tlmblk,*tlmasn,*tlm2rc,*tlfblk,*tlfasn,*tlf2rc", RptLns[4], FmtLne, ref AvrStr, ref RptWid,ref HedStr);
                    // Restoring RptWid to ContinuedAt and HedStr to the hours heading starts the
                    // next job from the same state as the first. AvrStr is reset from HedStr at
                    // the top of the loop.
                    ReportUtilities.Rpt_End_Rpt(ref AvrStr); RptWid = ContinuedAt;

                    HedStr = GlobalValues.RptHdr;
                    HedStr = HedStr.Replace("*SectionHeading", "(Number of Hours Worked)");
                }

            }
            catch (CustomErrorException e1)
            {
                // Exceptions of these two types are passed on; anything else becomes a
                // CustomErrorException whose message begins with the method name.
                throw e1;
            }
            catch (NoRecordsFoundException e2)
            {
                throw e2;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt05010641. " + e.Message);
            }

            return;
		}

		/// <summary>
		/// Reads every PayDed row in recnum order into ClcPrp from index 1, growing the array by
		/// one element per row. Cnt receives the row count; with no rows, ClcPrp is not resized and
		/// Cnt is 0.
		/// </summary>
		public static void Crt_Red_Ded(ref PayrollReports.ClcAry[] ClcPrp, ref int  Cnt)
		{
            string Gld3, Dmp = "";
            int DtaLne = 0, CtlCnt, DtaOfs = 0;
            int Idx = 0;
			try
			{
				// FilAry is sized as the table's field count plus one, so columns sit at 1-based
				// positions. The reads below reach FilAry[36], so a table with fewer than 36
				// fields throws IndexOutOfRangeException, which the last catch wraps.
				Int32 DedFld = CBFunctions.Dbs_Fld_Cnt(DataFunctions.GetDataPath(), "payded");
				Gld3 = "Select * From PayDed Order By payded.recnum";

                int[] FilHne=new int[4];
				string[] FilAry=new string[(Int32)DedFld + 1];
                string[] CrtAry=new string[4];
                // The loop treats a nonzero result as a row loaded into FilAry. Dbs_Nxt_Qry
                // advances using the same FilHne, CrtAry and DtaLne values.
                CtlCnt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Gld3, FilAry, ref Dmp, ref DtaLne, ref FilHne, ref CrtAry, ref DtaOfs);
				
				while(CtlCnt != 0)
				{
					++Idx;
                    // Array.Resize keeps existing elements, so entries filled on earlier passes
                    // survive; the new element at Idx is then set field by field.
                    Array.Resize< PayrollReports.ClcAry>(ref ClcPrp, Idx + 1);
					// Fields map by column position. Columns 1, 2, 5 to 8, 11 to 34 and 36 are
					// read; 3, 4, 9, 10 and 35 are not used.
					ClcPrp[Idx].RecNum = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[1]);
					ClcPrp[Idx].ClcNme = FilAry[2];
					ClcPrp[Idx].DbtAct = StringUtilities.MBString.Str_Num_Val(FilAry[5]);
					ClcPrp[Idx].DbtShp = StringUtilities.MBString.Str_Num_Val(FilAry[6]);
					ClcPrp[Idx].DbtOvh = StringUtilities.MBString.Str_Num_Val(FilAry[7]);
					ClcPrp[Idx].DbtAdm = StringUtilities.MBString.Str_Num_Val(FilAry[8]);
					ClcPrp[Idx].TaxSte = FilAry[11];
					ClcPrp[Idx].TaxLoc = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[12]);
					ClcPrp[Idx].TaxTyp = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[13]);
					// A negative TaxTyp is stored as 0, so the array never holds a TaxTyp below
					// zero.
					if(ClcPrp[Idx].TaxTyp < 0)
					{
						ClcPrp[Idx].TaxTyp = 0;
					}
					ClcPrp[Idx].ClcTyp = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[14]);
					ClcPrp[Idx].ClcMth = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[15]);
					ClcPrp[Idx].BsdDed = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[16]);
					ClcPrp[Idx].MaxTyp = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[17]);
					ClcPrp[Idx].UniNum = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[18]);
					ClcPrp[Idx].BnfTyp = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[19]);
					ClcPrp[Idx].SscTax = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[20]);
					ClcPrp[Idx].MedElnetia = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[21]);
					ClcPrp[Idx].FedTax = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[22]);
					ClcPrp[Idx].FtaTax = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[23]);
					ClcPrp[Idx].SteTax = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[24]);
					ClcPrp[Idx].SteUnp = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[25]);
					ClcPrp[Idx].SteDsb = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[26]);
					ClcPrp[Idx].WkrCmp = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[27]);
					ClcPrp[Idx].LibIns = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[28]);
					ClcPrp[Idx].LocTax = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[29]);
					ClcPrp[Idx].BenOvr = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[30]);
					ClcPrp[Idx].DspChk = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[31]);
					ClcPrp[Idx].EmpSub = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[32]);
					ClcPrp[Idx].ExmDol = StringUtilities.MBString.Str_Num_Val(FilAry[33]);
					ClcPrp[Idx].AddExm = StringUtilities.MBString.Str_Num_Val(FilAry[34]);
					ClcPrp[Idx].DspInc = (Int32)StringUtilities.MBString.Str_Num_Val(FilAry[36]);
					
                    CtlCnt = CBFunctions.Dbs_Nxt_Qry(0, FilAry, Dmp, DtaLne, FilHne, CrtAry);
				}
				
				CtlCnt = CBFunctions.Dbs_Cls_Qry(ref DtaLne, CrtAry);
				
				// Cnt is assigned only after the query is closed. If an exception escapes, the
				// caller's Cnt is unchanged, though ClcPrp may already have been resized.
				Cnt = Idx;
			}
			catch(CustomErrorException e1)
			{
				throw e1;
			}
			catch(NoRecordsFoundException e2)
			{
				throw e2;
			}
			catch(Exception e)
			{
				throw new CustomErrorException("Error in Crt_Red_Ded. " + e.Message);
			}
		}
	}
}
