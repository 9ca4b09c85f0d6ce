using System;
using ZalriRix.DrillDown;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		/// <summary>
		/// Runs the report with no drill-down controller by passing null to the two-argument
		/// overload.
		/// </summary>
		public static void Rpt06011241(string[] RptLns)
		{
			Rpt06011241(RptLns, null);
		}
		
		/// <summary>
		/// RptLns must hold template lines at indexes 1 through 13, and index 0 is never read.
		/// drillDownController may be null and is stored in the class-level field that every
		/// CodedReportMiracleWorker call below receives.
		/// </summary>
		public static void Rpt06011241(string[] RptLns, Controller drillDownController)
		{
			// These per-job arrays are reassigned to cost-code-sized arrays for each job inside
			// the record loop.
			decimal[] mSbgBud = new decimal[0];
			decimal[] mCosBud = new decimal[0];
			decimal[] mBdcBud = new decimal[0];
			decimal[] mSbcBud = new decimal[0];
			// Value slots passed to Rpt_Usg_Str; only slot 1 is written, once before each value
			// line.
			string[] RptFvl = new string[11];
			// Grows by one slot per cost code in the loop below and holds the cost-code record
			// numbers at indexes 1 to lCstCnt; slot 0 stays 0.
			decimal[] mLabBdg = new decimal[0];
			string RptFld = string.Empty;
			string RptWhr = string.Empty;
			string RptFlt = string.Empty;
			string lHolHdr = string.Empty;
			// Passed by ref to every Rpt_Usg_Str call and reset from lGrpId at the start of each
			// job.
			int mExtPrc = 0;
			int lGrpId = 0;
			int lQryFdl = 0;
			string lQrySql = string.Empty;
			string lQryFld = string.Empty;
			int lRcdLst = 0;
			int lQryCnt = 0;
			string lFilNme = string.Empty;
			int lDtaFld = 0;
			int lFldCnt = 0;
			int lFilDsc = 0;
			int lCstCnt = 0;
			int lQryLst = 0;
			// Stays 0 unless Open Changes is checked, in which case it becomes -1 before it is
			// passed to Red_Chg.
			int mPriQty = 0;
			int mPriRec = 0;
			decimal mLabBdr = 0;
			string mRptWhr = string.Empty;
			string lChrQry = string.Empty;
			string lHolFd1 = string.Empty;
			string lHolFd2 = string.Empty;
			int lLinCnt = 0;
			// Both fields are set before any output and are handed to each
			// CodedReportMiracleWorker call below.
			mDrillDownController = drillDownController;
			mDrillReportRPF = "06011221.RPF";
			try
			{
//        Rpt06011241  Project Management output report
				mLabBdr = StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
				// VarDta[1] is parsed above as the labor burden rate. That rate and the check box
				// and option settings are pushed to DDManager before any rows are read.
				DDManager.SetReportCheckBox2(GlobalValues.RptCk2);
				DDManager.SetReportCheckBox3(1);
				DDManager.SetLaborBurdenRate(mLabBdr);
				DDManager.SetReportOptionButton(3);

//        Include Open Changes check box
				if (GlobalValues.RptCk1 == 1)
				{
					mPriQty = -1;
				}

//        Fill Cost code array
				lChrQry = "Select recnum From cstcde order by cstcde.recnum";

				// Holder arrays for the one-field cost-code query; lDHolNam[1] receives the recnum
				// of the current row.
				int[] lCHolNam = new int[11];
				string[] lDHolNam = new string[2];
				string[] mCstLbl = new string[11];
				string lCHolFld = "recnum";
				// Returns nonzero while a row is available; Dbs_Nxt_Qry advances to the next row
				// and Dbs_Cls_Qry releases the handle in lFilDsc.
				lQryCnt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), lChrQry, lDHolNam, ref lCHolFld, ref lFilDsc, ref lCHolNam, ref mCstLbl, ref lDtaFld);
				lCstCnt = 0;
				while (lQryCnt != 0)
				{
					lCstCnt = lCstCnt + 1;
					// Copying into an array one slot longer keeps the earlier codes. For example,
					// with 3 codes loaded the array grows from length 4 to 5 and the new code
					// lands at index 4.
					decimal[] tempDecimalArray = mLabBdg;
					mLabBdg = new decimal[lCstCnt + 1];
					Array.Copy(tempDecimalArray, mLabBdg, Math.Min(tempDecimalArray.Length, mLabBdg.Length));
					mLabBdg[lCstCnt] = StringUtilities.MBString.Str_Num_Val(lDHolNam[1]);
					lQryCnt = CBFunctions.Dbs_Nxt_Qry(0, lDHolNam, "recnum", lFilDsc, lCHolNam, mCstLbl);
				}
				lQryCnt = CBFunctions.Dbs_Cls_Qry(ref lFilDsc, mCstLbl);

				// Saves slot 1 of DataField1/DataField2 before it is pointed at actrec.recnum.
				// The stop, no-records and normal exits below put these values back.
				lHolFd1 = ReportObjects.DataField1[1];
				lHolFd2 = ReportObjects.DataField2[1];
				ReportObjects.DataField1[1] = "actrec.recnum";
				ReportObjects.DataField2[1] = "actrec.recnum";
				// Builds the job filter on actrec.recnum into mRptWhr; an empty result means no
				// job filter.
				ReportUtilities.Rpt_Whr_Rpt("actrec.recnum", ref mRptWhr);

				// With no filter, recnum > 0 selects every job with a positive record number. Both
				// queries return recnum and jobnme, which are read later as mBuf[1] and mBuf[2].
				if (mRptWhr == "") //4.2.1
				{
					GlobalValues.RptSql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
				}
				else
				{
					GlobalValues.RptSql = "Select recnum,jobnme from actrec Where " + mRptWhr + " order by actrec.recnum";
				}

				// Field list given to Rpt_Chk_Scr, with the calculated and where fields appended
				// after it.
				RptFld = "cstcde.recnum,actrec.recnum,actrec.jobnme";
				RptFld = RptFld + ",bdglin.cstcde,bdglin.ttlbdg";
				RptFld = RptFld + ",prplin.cstcde,prplin.ttlpr";
				RptFld = RptFld + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
				RptFld = RptFld + ",sbcnln.cstcde,sbcnln.amount";
				RptFld = RptFld + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";
				RptFld = RptFld + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum";
				RptFld = RptFld + ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces";

				RptFlt = ReportManager.StandardReports.Rpt_Fld_Clc();
				RptWhr = ReportManager.StandardReports.Rpt_Whr_Fld();
				RptFld = RptFld + RptFlt + RptWhr;

//        Open all files for reports

				if (ReportManager.StandardReports.Rpt_Chk_Scr(ref RptFld) == -1)
				{
					// Rpt_Chk_Scr returned -1, so the stop light is set and the report ends
					// without an exception.
					PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[1] = lHolFd1;
					ReportObjects.DataField2[1] = lHolFd2;
					return;
				}

//        Loop for each report and put its line together

				lHolHdr = GlobalValues.RptHdr;
				mExtPrc = 0;
				// Each pass adds the numeric value of a tab-delimited piece of the header copy to
				// mExtPrc, then moves past the next CrtLnf separator. The loop ends once the copy
				// is used up.
				string lHolRef = GlobalValues.RptHdr;
				while (lHolRef.Length > 0)
				{
//          Convert the report header to character for printing
					mExtPrc = (int)(mExtPrc + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref lHolRef, "\t")));
					StringUtilities.MBString.Str_Nxt_Str(2, ref lHolRef, GlobalValues.CrtLnf);
				}

				// Kept so that every job starts from the same header value, because Rpt_Usg_Str
				// changes mExtPrc by ref.
				lGrpId = mExtPrc;

				// Runs RptSql and writes the rows to the file named in lFilNme; lQryLst is zero
				// when no row came back.
				lQryLst = CBFunctions.Dbs_Qry_Fil("T", lQryFdl, DataFunctions.GetDataPath(), ref lQryFld, ref GlobalValues.RptSql, ref lQrySql, ref lFilNme);
				// The field count is the number of commas plus one, so a list like recnum,jobnme
				// gives 2 and mBuf gets length 3 for 1-based field access.
				lQryFdl = StringUtilities.MBString.Str_Ins_Cnt(lQrySql, ",") + 1; //4.2.1
				string[] mBuf = new string[lQryFdl + 1];
				if (lQryLst == 0)
				{
					// The result file is deleted and the stop light set before throwing; the catch
					// below rethrows NoRecordsFoundException unchanged.
					FileUtilities.MBFile.Fil_Kil_Fle(lFilNme);
					PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[1] = lHolFd1;
					ReportObjects.DataField2[1] = lHolFd2;
					throw new ZalriRix.ReportManager.NoRecordsFoundException();
				}

				// Reads the first row into mBuf and the field count into lFldCnt; each pass of the
				// loop prints one job.
				lRcdLst = DataFunctions.Dbs_Fst_Fil(lFilNme, out lFldCnt, mBuf);
				while (lRcdLst != 0)
				{
					lHolHdr = GlobalValues.RptHdr;
					mExtPrc = lGrpId;

					// Lets the UI process input so a stop can set PrintingStopLight; the check
					// runs between jobs, so a job already started is printed in full.
					Application.DoEvents();

					if (PrintingStopLight.IsRed)
					{
						break;
					}

					decimal mJobNum = StringUtilities.MBString.Str_Num_Val(mBuf[1]);
					// Builds the selection caption. For job 12 named Main with both boxes checked
					// it gives "Job# 12 Main, Includes Open Changes, PO Sales Tax"; the comma
					// before PO Sales Tax appears only when Open Changes is also present.
					GlobalValues.RepSel = "Job# " + mJobNum.ToString() + " " + mBuf[2];

					if (GlobalValues.RptCk1 == 1 || GlobalValues.RptCk2 == 1)
					{
						GlobalValues.RepSel = GlobalValues.RepSel + ", Includes";
					}

					if (GlobalValues.RptCk1 == 1)
					{
						GlobalValues.RepSel = GlobalValues.RepSel + " Open Changes";
					}

					if (GlobalValues.RptCk2 == 1)
					{
						if (GlobalValues.RptCk1 == 1)
						{
							GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax";
						}
						else
						{
							GlobalValues.RepSel = GlobalValues.RepSel + " PO Sales Tax";
						}
					}

					// Rpt_Sze_Txt is given a width of 60 and the comma as its separator for the
					// caption.
					ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
		
					// Per-job arrays with one slot per cost code plus slot 0, matching mLabBdg;
					// slot 0 is the job value printed below.
					decimal[] lTotBgr = new decimal[lCstCnt + 1];
					decimal[] mAccBud = new decimal[lCstCnt + 1];
					decimal[] lTotPrp = new decimal[lCstCnt + 1];

					mSbgBud = new decimal[lCstCnt + 1];
					mCosBud = new decimal[lCstCnt + 1];
					mBdcBud = new decimal[lCstCnt + 1];
					mSbcBud = new decimal[lCstCnt + 1];

					// All readers run before any line prints. Red_Chg, Red_Sbc and Red_Jst all
					// receive mSbgBud, Red_Pbl gets the PO Sales Tax flag, and Red_Ctm gets the
					// burden rate.
					Red_Bgr(mJobNum, mLabBdg, lTotBgr);
					Red_Prp(mJobNum, mLabBdg, lTotPrp);
					Red_Chg(mJobNum, mPriQty, mLabBdg, mBdcBud, mSbgBud, 0);
					Red_Sbc(mJobNum, mLabBdg, mSbgBud);
					Red_Jst(mJobNum, mLabBdg, mCosBud, mSbgBud, mPriRec, 0);
					Red_Pbl(mJobNum, mLabBdg, mSbcBud, mPriRec, GlobalValues.RptCk2);
					Red_Ctm(mJobNum, mLabBdr, mLabBdg, mAccBud);

					// Drill-down filter that limits each line's detail to this job.
					string DrlDwnWhr = "actrec.recnum = " + mJobNum.ToString();

					// Each value line follows the same steps: format slot 0, emit the line with
					// its tag, capture the line's GUID for later formulas, then attach detail rows
					// and the drill-down.
					RptFvl[1] = MBString.Str_Fmt_Num(lTotBgr[0]);
					ReportUtilities.Rpt_Usg_Str("sbcgln*orgbud", RptLns[1], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*orgbud");
					string lCasReg1 = ReportUtilities.GetLastReportGUID();
					string lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*orgbud", mDrillReportRPF, DrlDwnWhr, false);
		
					RptFvl[1] = MBString.Str_Fmt_Num(mBdcBud[0]);
					ReportUtilities.Rpt_Usg_Str("sbcgln*budchg", RptLns[2], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*budchg");
					string lCasReg2 = ReportUtilities.GetLastReportGUID();
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[2], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*budchg", mDrillReportRPF, DrlDwnWhr, false);
		
					// Underline lines have no tag and are given mBuf as their values.
					ReportUtilities.Rpt_Usg_Str("", RptLns[3], mBuf, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr); //Underline line

					// New budget is original plus changes. DrlCal1 links this value to the two
					// earlier lines: the tag, then CHR164, then each GUID wrapped in CHR167 with
					// the operator between them.
					RptFvl[1] = MBString.Str_Fmt_Num(lTotBgr[0] + mBdcBud[0]);
					string DrlCal1 = "sbcgln*newbud" + GlobalValues.CHR164 +
							GlobalValues.CHR167 + lCasReg1 + GlobalValues.CHR167 +
							"+" + GlobalValues.CHR167 + lCasReg2 + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str("sbcgln*newbud", RptLns[4], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*newbud", DrlCal1);
					string lCasReg3 = ReportUtilities.GetLastReportGUID();
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[4], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*newbud", mDrillReportRPF, DrlDwnWhr, false);

					RptFvl[1] = MBString.Str_Fmt_Num(mCosBud[0]);
					ReportUtilities.Rpt_Usg_Str("sbcgln*todate", RptLns[5], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*todate");
					string lCasReg6 = ReportUtilities.GetLastReportGUID();
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[5] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[5], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*todate", mDrillReportRPF, DrlDwnWhr, false);

					RptFvl[1] = MBString.Str_Fmt_Num(mAccBud[0]);
					ReportUtilities.Rpt_Usg_Str("sbcgln*accpay", RptLns[6], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*accpay");
					string lCasReg7 = ReportUtilities.GetLastReportGUID();
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[6], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*accpay", mDrillReportRPF, DrlDwnWhr, false);

					ReportUtilities.Rpt_Usg_Str("", RptLns[7], mBuf, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr); //Underline Line

					// Remaining cost is new budget minus to-date cost minus payables. For example,
					// 10000 original plus 2000 change gives 12000, and with 5000 to date and 1000
					// payable the remaining cost is 6000.
					RptFvl[1] = MBString.Str_Fmt_Num(lTotBgr[0] + mBdcBud[0] - mCosBud[0] - mAccBud[0]);
					string DrlCal2 = "sbcgln*remcst" + GlobalValues.CHR164 +
							GlobalValues.CHR167 + lCasReg3 + GlobalValues.CHR167 +
							"-" + GlobalValues.CHR167 + lCasReg6 + GlobalValues.CHR167 +
							"-" + GlobalValues.CHR167 + lCasReg7 + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str("sbcgln*remcst", RptLns[8], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*remcst", DrlCal2);
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[8] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[8], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*remcst", mDrillReportRPF, DrlDwnWhr, false);

					RptFvl[1] = MBString.Str_Fmt_Num(mSbgBud[0]);
					ReportUtilities.Rpt_Usg_Str("sbcgln*subcon", RptLns[9], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*subcon");
					string lCasReg4 = ReportUtilities.GetLastReportGUID();
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[9] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[9], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*subcon", mDrillReportRPF, DrlDwnWhr, false);

					RptFvl[1] = MBString.Str_Fmt_Num(mSbcBud[0]);
					ReportUtilities.Rpt_Usg_Str("sbcgln*pchord", RptLns[10], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*pchord");
					string lCasReg5 = ReportUtilities.GetLastReportGUID();
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[10], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*pchord", mDrillReportRPF, DrlDwnWhr, false);

					ReportUtilities.Rpt_Usg_Str("", RptLns[11], mBuf, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr); //Underline Line

					// Committed cost is the subcontract total plus the purchase-order total.
					// Continuing the example, 3000 plus 500 gives 3500.
					RptFvl[1] = MBString.Str_Fmt_Num(mSbgBud[0] + mSbcBud[0]);
					string DrlCal3 = "sbcgln*comcst" + GlobalValues.CHR164 +
							GlobalValues.CHR167 + lCasReg4 + GlobalValues.CHR167 +
							"+" + GlobalValues.CHR167 + lCasReg5 + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str("sbcgln*comcst", RptLns[12], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*comcst", DrlCal3);
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[12], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*comcst", mDrillReportRPF, DrlDwnWhr, false);

					// Remaining budget also subtracts both committed amounts, so 12000 - 5000 -
					// 1000 - 500 - 3000 gives 2500. The formula lists the pchord GUID before the
					// subcon GUID, which gives the same result.
					RptFvl[1] = MBString.Str_Fmt_Num(lTotBgr[0] + mBdcBud[0] - mCosBud[0] - mAccBud[0] - mSbcBud[0] - mSbgBud[0]);
					string DrlCal4 = "sbcgln*rembdg" + GlobalValues.CHR164 +
							GlobalValues.CHR167 + lCasReg3 + GlobalValues.CHR167 +
							"-" + GlobalValues.CHR167 + lCasReg6 + GlobalValues.CHR167 +
							"-" + GlobalValues.CHR167 + lCasReg7 + GlobalValues.CHR167 +
							"-" + GlobalValues.CHR167 + lCasReg5 + GlobalValues.CHR167 +
							"-" + GlobalValues.CHR167 + lCasReg4 + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str("sbcgln*rembdg", RptLns[13], RptFvl, ref lHolHdr, ref mExtPrc, ref GlobalValues.RptHdr, "sbcgln*rembdg", DrlCal4);
					lLinWks = ReportUtilities.GetBottomDetailRows(RptLns[13] + GlobalValues.CrtLnf, lHolHdr, ref lLinCnt);
					ReportUtilities.CodedReportMiracleWorker(RptLns[13], lLinWks, mDrillDownController, ref lLinCnt, "", "sbcgln*rembdg", mDrillReportRPF, DrlDwnWhr, false);

//          Write the break line if was a sub total
//          Print a blank line

					ReportUtilities.Rpt_End_Rpt(ref lHolHdr);
					// A fresh buffer of the same length is used, so no value from the previous
					// record is left in it before the next read.
					mBuf = new string[mBuf.GetUpperBound(0) + 1];
					lRcdLst = DataFunctions.Dbs_Nxt_Fil(lFilNme, lFldCnt, ref mBuf);
				}
				// Reached both after the last record and after a stop breaks the loop.
				ReportObjects.DataField1[1] = lHolFd1;
				ReportObjects.DataField2[1] = lHolFd2;
			}
			catch (CustomErrorException lObj)
			{
				// Report exceptions pass through unchanged, while any other exception becomes a
				// CustomErrorException prefixed with the method name.
				throw lObj;
			}
			catch (NoRecordsFoundException p_oErr)
			{
				throw p_oErr;
			}
			catch (Exception lObj)
			{
				throw new CustomErrorException("Error in Rpt06011241. " + lObj.Message);
			}
		}
		
		/// <summary>
		/// Runs the 06011231 report with no drill-down controller by passing null.
		/// </summary>
		public static void Rpt06011231(string[] RptLns)
		{
			Rpt06011231(RptLns, null);
		}
	}
}
