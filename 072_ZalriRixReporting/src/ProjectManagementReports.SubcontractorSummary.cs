/*
 * Prints a summary of subcontracts, one entry per contract, and ends with grand totals. The main
 * query rows come back through a temporary file; for each row the code runs two extra queries, one
 * summing approved change amounts and one summing invoices for the contract. It then derives the
 * new contract amount and the remaining amount, prints two report lines with drill-down links, and
 * adds the values to running grand totals. The shared stop flag PrintingStopLight.IsRed ends the
 * run early when it is set.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
    {

        #region Custom Reports

        #region Rpt06070441 - Summary by Contractor
        public static void Rpt06070441(string[] RptLns, Controller drillDownController)
        {
            int[] QryDes = new int[11];
            string[] QryFls = new string[2];
            string[] QryVls = new string[11];
            string[] TotVls = new string[11];
            // Grand-total slots 1 to 6 line up with TotVls[1..6] for the amount line; slot 0 is
            // not used.
            decimal[] GrdTot = new decimal[7];
            string Avl = string.Empty;
            string FldClc = string.Empty;
            string AdvCnd = string.Empty;
            string ChgSql = string.Empty;
            string FirVls = string.Empty;
            int FirHgt = 0;
		    string OffSet = string.Empty;
		    string LsFld = string.Empty;
		    string Hd1;
		    string HdrScn;
		    int RecNum = 0;
		    int I = 0;
		    int J = 0;
		    int K = 0;
            int QryHnd = 0;
            string FilNum = string.Empty;
		    string CtcNum;
		    decimal JobNum;
		    decimal VndNum;
		    decimal JobDol;
		    decimal VndDol;
		    decimal AppChg;
		    string BdgFld;
		    int ReqRec = 0;
		    int QryCnt = 0;
		    int DtlRow = 0;
		    decimal InvAmt;
		    decimal InvPad;
		    decimal LbrAmt;
		    decimal ToDate;
		    decimal OutBal;
		    string InvFld;
		    string InvSql;
		    string VndTmp;
		    string SvpCmp;
			mDrillDownController = drillDownController;
			mDrillReportRPF = "06070421.RPF";
			try
			{
				Hd1 = GlobalValues.RptHdr;
				HdrScn = GlobalValues.RptHdr;
				// For each header line, adds the numeric value of a tab-separated entry to FirHgt,
				// then moves HdrScn past the next line break; the loop ends once HdrScn is empty.
				while (HdrScn.Length > 0)
				{
					FirHgt = (int)(FirHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrScn, Convert.ToString('\t'))));
					MBString.Str_Nxt_Str(2, ref HdrScn, GlobalValues.CrtLnf);
				};
				// If the SQL already contains WHERE anywhere, the status-2 exclusion is joined
				// with And; otherwise it starts the clause.
				if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") > -1) { GlobalValues.RptSql = GlobalValues.RptSql + " And subcon.status <> 2"; }
				else { GlobalValues.RptSql = GlobalValues.RptSql + " Where subcon.status <> 2"; };
				GlobalValues.RptSql = GlobalValues.RptSql + " Order By subcon.recnum";
				Avl = GlobalValues.AllFld;
                    Avl = Avl + ",sbcgln.bdgprc,sbcgln.vndctc,sbcgln.chgsts";
					Avl = Avl + ",acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.ctcnum,acpinv.status,acpinv.invtyp";
				FldClc = StandardReports.Rpt_Fld_Clc();
				AdvCnd = StandardReports.Rpt_Whr_Fld();
				Avl = Avl + FldClc + AdvCnd;
				// A result of -1 from the field check stops the report before any query runs.
				if (StandardReports.Rpt_Chk_Scr(ref Avl) == -1) { PrintingStopLight.IsRed = true; return; }
				RecNum = DB.CBFunctions.Dbs_Qry_Fil("T", QryHnd, DataFunctions.GetDataPath(), ref LsFld, ref GlobalValues.RptSql, ref FirVls, ref FilNum);
				// The field count is the number of commas plus one, so "a,b,c" gives J = 3, and
				// NFlds has 4 slots so fields can be read at indices 1 to 3.
				J = MBString.Str_Ins_Cnt(FirVls, ",") + 1;
				string[] NFlds = new string[J + 1];
				if (RecNum == 0)
				{
					// The temporary result file is deleted before the no-records exception leaves
					// the method.
					ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FilNum); PrintingStopLight.IsRed = true; throw new NoRecordsFoundException();
				};
				K = DataFunctions.Dbs_Fst_Fil(FilNum, out I, NFlds);
				while (K != 0)
				{
					Application.DoEvents();
					// Lets a stop request made through the message pump end the report between
					// rows.
					if (PrintingStopLight.IsRed) { return; };
					// The contract number is padded to 15 characters and upper-cased, and this
					// form is used in both later string comparisons.
					CtcNum = MBString.Str_Pad_Wrd(NFlds[1], 15).ToUpper();
					JobNum = MBString.Str_Num_Val(NFlds[2]);
					VndNum = MBString.Str_Num_Val(NFlds[4]);
					JobDol = MBString.Str_Num_Val(NFlds[7]);
					VndDol = MBString.Str_Num_Val(NFlds[8]);
					ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref Hd1, ref FirHgt);
					TotVls[1] = NFlds[1]; TotVls[2] = NFlds[2] + " " + NFlds[3]; TotVls[3] = NFlds[4] + " " + NFlds[5]; TotVls[4] = NFlds[6];
                    ReportUtilities.Rpt_Usg_Str("subcon.ctcnum,subcon*jobnme,subcon*vndnme,subcon*dscrpt", RptLns[1], TotVls, ref Hd1, ref FirHgt, ref GlobalValues.RptHdr);
					OffSet = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hd1, ref DtlRow);
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], OffSet, mDrillDownController, ref DtlRow, "actrec.recnum", "subcon*jobnme", "", "", true);
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], OffSet, mDrillDownController, ref DtlRow, "actpay.recnum", "subcon*vndnme", "", "", true);
					AppChg = 0;
					BdgFld = "sbcgln.bdgprc";
					// Adds up sbcgln.bdgprc for change lines whose vndctc equals the value read
					// from field 7, with chgsts 1 and prmchg status below 5. The query buffers are
					// reset for the one-field result.
					ChgSql = "Select " + BdgFld + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + JobDol.ToString() + " And sbcgln.chgsts = 1 And prmchg.status < 5 Order By sbcgln.recnum"; QryFls = new string[2]; QryVls = new string[11]; QryDes = new int[11];
					ReqRec = DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), ChgSql, QryFls, ref BdgFld, ref QryHnd, ref QryDes, ref QryVls, ref QryCnt);
					while (ReqRec != 0)
					{
						AppChg += MBString.Str_Num_Val(QryFls[1]);
						ReqRec = DB.CBFunctions.Dbs_Nxt_Qry(0, QryFls, BdgFld, QryHnd, QryDes, QryVls);
					};
					ReqRec = DB.CBFunctions.Dbs_Cls_Qry(ref QryHnd, QryVls);
					InvFld = "acpinv.invttl,acpinv.invbal,acpinv.cmpamt";
                    // When IsCanadaVersion is set, the subttl column is read in place of invttl.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        InvFld = InvFld.Replace("acpinv.invttl", "acpinv.subttl");
                    }
					// Invoice type 2 and statuses of 5 or more are left out; single quotes in the
					// contract number are doubled for the SQL literal.
					InvSql = "Select " + InvFld + " from acpinv Where Ucase$(acpinv.ctcnum) = '" + CtcNum.Replace("'", "''") + " ' And acpinv.status < 5 and acpinv.invtyp <> 2 order by acpinv.recnum"; QryFls = new string[2 + 1 + 1]; QryVls = new string[2]; QryDes = new int[2];
					ReqRec = DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), InvSql, QryFls, ref InvFld, ref QryHnd, ref QryDes, ref QryVls, ref QryCnt);
					ToDate = 0;
					OutBal = 0;
					while (ReqRec != 0)
					{
						InvAmt = MBString.Str_Num_Val(QryFls[1]);
						InvPad = MBString.Str_Num_Val(QryFls[3]);
						LbrAmt = MBString.Str_Num_Val(QryFls[2]);
                        // Outside the Canada setting, cmpamt (field 3) is added to both the
                        // invoice total and the balance before they are summed.
                        if (!GlobalValues.IsCanadaVersion)
                        {
                            InvAmt += InvPad;
                            LbrAmt += InvPad;
                        }
						ToDate += InvAmt;
						OutBal += LbrAmt;
						ReqRec = DB.CBFunctions.Dbs_Nxt_Qry(0, QryFls, InvFld, QryHnd, QryDes, QryVls);
					};
					ReqRec = DB.CBFunctions.Dbs_Cls_Qry(ref QryHnd, QryVls);
					// Builds the six amounts. For example, original 10000 and changes 500 give a
					// new amount of 10500; with 4000 invoiced, the remaining amount is 6500.
					TotVls[1] = MBString.Str_Fmt_Cur(VndDol); TotVls[2] = MBString.Str_Fmt_Cur(AppChg); TotVls[3] = MBString.Str_Fmt_Cur(VndDol + AppChg); TotVls[4] = MBString.Str_Fmt_Cur(ToDate); TotVls[5] = MBString.Str_Fmt_Cur(VndDol + AppChg - ToDate); TotVls[6] = MBString.Str_Fmt_Cur(OutBal);
					// Grand totals are summed from the formatted strings, so each contract adds
					// exactly what was printed.
					for (int G = 1; G <= 6; G++) { GrdTot[G] += MBString.Str_Num_Val(TotVls[G]); };
					SvpCmp = GlobalValues.CHR167 + "subcon*orgcon" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "subcon*appchg" + GlobalValues.CHR167;
					VndTmp = GlobalValues.CHR167 + "subcon*newcon" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "subcon*todate" + GlobalValues.CHR167;
					// Builds the calculation text: newcon is orgcon plus appchg, then, after the
					// CHR177 separator, rmncnt is newcon minus todate. Field names are wrapped in
					// CHR167, and CHR164 links each target field to its expression.
					FldClc = "subcon*newcon" + GlobalValues.CHR164 + SvpCmp; SvpCmp = FldClc;
					FldClc = SvpCmp + GlobalValues.CHR177 + "subcon*rmncnt" + GlobalValues.CHR164 + VndTmp;
                    ReportUtilities.Rpt_Usg_Str("subcon*orgcon,subcon*appchg,subcon*newcon,subcon*todate,subcon*rmncnt,subcon*outbal", RptLns[2], TotVls, ref Hd1, ref FirHgt, ref GlobalValues.RptHdr, "subcon*orgcon,subcon*appchg,subcon*newcon,subcon*todate,subcon*rmncnt", FldClc);
					OffSet = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Hd1, ref DtlRow);
					// The drill-down filter selects subcontracts that match this row's job, vendor
					// and upper-cased contract number.
					ChgSql = "subcon.jobnum = " + JobNum.ToString() + " And subcon.vndnum = " + VndNum.ToString() + " And Ucase$(subcon.ctcnum) = '" + CtcNum.Replace("'", "''") + " '";
					ReportUtilities.CodedReportMiracleWorker(RptLns[2], OffSet, mDrillDownController, ref DtlRow, "", "subcon*orgcon", mDrillReportRPF, ChgSql, false);
					// A fresh array of the same size is passed to the next-row read, so no values
					// carry over from the previous row.
					NFlds = new string[NFlds.GetUpperBound(0) + 1];
					K = DataFunctions.Dbs_Nxt_Fil(FilNum, I, ref NFlds);
				};
				for (I = 1; I <= 6; I++) { TotVls[I] = MBString.Str_Fmt_Cur(GrdTot[I]); };
				ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref Hd1, ref FirHgt);
				ReportUtilities.Rpt_Usg_Str(FirVls, RptLns[3], NFlds, ref Hd1, ref FirHgt, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("subcon*orgcon,subcon*appchg,subcon*newcon,subcon*todate,subcon*rmncnt,subcon*outbal", RptLns[4], TotVls, ref Hd1, ref FirHgt, ref GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.FinalTotal);
				ReportUtilities.Rpt_End_Rpt(ref Hd1);
			}
			catch (CustomErrorException ex) { throw ex; }
            catch (NoRecordsFoundException ex) { throw ex; }
            catch (Exception ex) { throw new CustomErrorException("Error in Rpt06070441. " + ex.Message); }
        }


        #endregion


        #endregion
    }
}
