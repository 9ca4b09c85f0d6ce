/*
 * Builds a subcontract report from the user's selection, one block per subcontract record read
 * from a temporary query file. The SQL gets a filter and ordering added, and the column list gets
 * extra fields. Each subcontract row then prints a heading and its contract line, followed by
 * approved change orders, optional open change orders and invoices. Each of these sections prints
 * a total row, and a summary line comes last. The section totals are kept as decimals and printed,
 * and each is also tied to earlier total rows through a marker taken with GetLastReportGUID right
 * after the row is printed. Every ReportUtilities call shares sRptDta, iBegPagPos and
 * GlobalValues.RptHdr by reference, so the calls must run in this order. The RptCk1, RptCk2 and
 * RptCk3 options switch vendor grouping, open change orders and one report per subcontract.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using CBFunctions = ZalriRix.DB.CBFunctions;
using DB = ZalriRix.DB;


namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
		/// <summary>
		/// RptLns is used as a 1-based set of line layouts, indices 1 to 25, one per kind of row
		/// printed below; the drill-down controller is kept for the links attached after detail
		/// rows.
		/// </summary>
		public static void Rpt06070421(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
		{
			int[]  eTmpMnsIndex = new int[11];
			string[] eTmpMnsDatas = new string[6];
			string[] eTmpMnsSorts = new string[11];
			string[] ePrtMnsDatas = new string[11];
			
			string sAllFld;
			string sCalcFld;
			string sWhereFld;
			
			string sRptDta;
			string sRptFld;
			string sRptSql = String.Empty;
			
			Int32 iBegPagPos = 0;
			
			string sTmpFld = String.Empty;
			Int32 fld;
			Int32 iRptRcd;
			string sTmpSql = String.Empty;
			string sRecLst;
			string sRecDlm;
			Int32 iRecRcd = 0;
			Int32 iRecCnt;
			Int32 viRecFle;
			Int32 fle = 0;
			Int32 fr = 0;
			Int32 iMnsArr = 0;
			Int32 iOpnRes;
			
			string[] eRptRcd;
			
			string[] eRecOth;

			
			string sVndNme;
			string sCtcNum;
			
			decimal lRecPtr;
			decimal lVndPtr;
			decimal lPrjPtr;
			string sPrjNme;
			string sVndNmx;
			decimal lVendor = 0;
			
			decimal lAcrInv;
			
			decimal lInvAmt;
			decimal lPadAmt;
			decimal lCtcNum;
			
			decimal lDevTtl;
			string sDevPtr;
			
			decimal lOpnRev = 0;
			decimal lRemBal;
			decimal lOutBal;
			
			int iMaxCol;
			
			string sEstPtr;
			string sAcrPtr;
			string sAprPtr;
			string sCurPtr;
			string sOpnPtr;
			string sRemPtr;
			string sRptRcd;
			
			// Stored in the class field before any CodedReportMiracleWorker call below, since
			// those calls are handed mDrillDownController rather than the parameter.
			mDrillDownController = drillDownController;
			
			
			try
			{
				sRptDta	= GlobalValues.RptHdr;
				sRptFld	= GlobalValues.RptHdr;
				// Walks the header one line at a time and adds a number read from each line to
				// iBegPagPos; the sum is the starting page position, and iRptRcd keeps it so a
				// per-subcontract report can restart from it.
				while (sRptFld.Length > 0)
				{
					iBegPagPos = (Int32) ((decimal)iBegPagPos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sRptFld, "\t")));
					MBString.Str_Nxt_Str(2, ref sRptFld, GlobalValues.CrtLnf);
				}
				iRptRcd	= iBegPagPos;
				// The selection text shown to the user swaps the raw expression for the label
				// "Contract#" and is then tagged as the short form.
				switch (GlobalValues.RepSel.IndexOf("Ucase$(subcon.ctcnum)") > -1) 
				{
					case true:
						GlobalValues.RepSel	= GlobalValues.RepSel.Replace("Ucase$(subcon.ctcnum)", "Contract#") ;
						break;
				}
				GlobalValues.RepSel = GlobalValues.RepSel + ", Short Form" ;
				// Any "WHERE" already in the SQL, in any case, makes the status filter join with
				// And; otherwise it opens the Where clause itself. The Order By must come after
				// this filter.
				switch (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0) 
				{
					case true:
						GlobalValues.RptSql += " And subcon.status <> 2";
						break;
					default:
						GlobalValues.RptSql	+= " Where subcon.status <> 2";
						break;
				}
				GlobalValues.RptSql	+= " Order By subcon.recnum";
				sAllFld	= GlobalValues.AllFld;
				// Change-order, project, vendor and invoice columns are added to the field list
				// before the calculated and where fields are appended and the whole list is
				// checked.
				sAllFld += ",sbcgln.recnum,sbcgln.chgnum,sbcgln.chgdte,sbcgln.dscrpt,sbcgln.bdgprc,sbcgln.vndctc,sbcgln.chgsts";
				sAllFld += ",actrec.jobnme,actpay.vndnme";
				sAllFld += ",acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.ctcnum,acpinv.status,acpinv.invtyp";
				sCalcFld	= StandardReports.Rpt_Fld_Clc();
				sWhereFld	= StandardReports.Rpt_Whr_Fld();
				sAllFld	= sAllFld + sCalcFld + sWhereFld;
				// A result of -1 from the check stops the report by setting the stop light red and
				// returning without printing.
				switch (StandardReports.Rpt_Chk_Scr(ref sAllFld)) 
				{
					case -1:
						PrintingStopLight.IsRed = true;
						return;
				}
				// Runs the report query into a temporary file whose name comes back in sTmpSql and
				// whose column list comes back in sTmpFld; a return of 0 means no rows.
				iMaxCol	= CBFunctions.Dbs_Qry_Fil("T", fle, DataFunctions.GetDataPath(), ref sRptSql, ref GlobalValues.RptSql, ref sTmpFld, ref sTmpSql);
				// One slot per comma-separated column plus one, because the record array is read
				// from index 1.
				fld	= MBString.Str_Ins_Cnt(sTmpFld, ",") + 1;
				eRptRcd = new string[fld + 1];
				switch (iMaxCol) 
				{
					case 0:
						// The empty temporary file is deleted before NoRecordsFoundException is
						// thrown; the matching catch below rethrows it unchanged.
						MBFile.Fil_Kil_Fle(sTmpSql);
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
				}
				iRecCnt	= DataFunctions.Dbs_Fst_Fil(sTmpSql, out viRecFle, eRptRcd);
				// Only index 1 is used, to pass the vendor heading text to Rpt_Usg_Str.
				eRecOth	= new string[2];
				while (iRecCnt != 0)
				{
					// Lets the UI run between subcontracts so a stop request can turn the light
					// red; the loop then returns without ending the report.
					Application.DoEvents();
					switch (PrintingStopLight.IsRed)
					{
						case true:
							return;
					}
					// The padded, upper-cased contract number is printed here and reused later to
					// match invoices by contract number.
					sCtcNum = MBString.Str_Pad_Wrd(eRptRcd[1], 15).ToUpper();
					ePrtMnsDatas[1]	= sCtcNum;
					lPrjPtr	= MBString.Str_Num_Val(eRptRcd[3]);
					lVndPtr	= MBString.Str_Num_Val(eRptRcd[4]);
					lRecPtr	= MBString.Str_Num_Val(eRptRcd[6]);
					sPrjNme	= CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", lPrjPtr.ToString(), "recnum");
					sVndNme	= CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", lVndPtr.ToString(), "recnum");
					ePrtMnsDatas[2]	= lPrjPtr.ToString().Trim() + " - " + sPrjNme;
					// Field 2 is printed as subcon.cntttl and also parsed as the base amount added
					// into every later total.
					lCtcNum	= MBString.Str_Num_Val(eRptRcd[2]);
					sEstPtr	= String.Empty;
					// With RptCk1 set, a vendor heading is printed only when the vendor differs
					// from the previous row. Because rows are ordered by subcon.recnum, the same
					// vendor can head more than one group.
					switch (GlobalValues.RptCk1 == 1) 
					{
						case true:
							switch (lVendor != lVndPtr) 
							{
								case true:
									sVndNmx	= CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", lVndPtr.ToString(), "recnum");
									eRecOth[1]	= lVndPtr.ToString().Trim() + " - " + sVndNmx;
									ReportUtilities.Rpt_Wid_Orp("1,3,3,4,5,6", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
									ReportUtilities.Rpt_Usg_Str("subcon*vndnme", RptLns[1], eRecOth, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
									sRecDlm	= ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sRptDta, ref iRecRcd);
									ReportUtilities.CodedReportMiracleWorker(RptLns[1], sRecDlm, mDrillDownController, ref iRecRcd, "actpay.recnum", "subcon*vndnme", "", "", false);
									ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[3], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
									lVendor	= lVndPtr;
									break;
							}
							// In grouped mode the vendor column carries field 5 instead of the
							// vendor number and name, and it gets no drill-down link.
							ePrtMnsDatas[3]	= eRptRcd[5];
							ePrtMnsDatas[4]	= eRptRcd[2];
							ReportUtilities.Rpt_Usg_Str("subcon.ctcnum,subcon*jobnme,subcon*vnddsc,subcon.cntttl", RptLns[2], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "subcon.cntttl");
							// Taken straight after the contract row is printed so the marker
							// refers to that row; the new-contract and summary formulas use it as
							// the original contract amount.
							sEstPtr	= GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
							sRecDlm	= ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, sRptDta, ref iRecRcd);
							// The contract-number link carries the subcontract record number from
							// field 6 as an extra argument.
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], sRecDlm, mDrillDownController, ref iRecRcd, "subcon.recnum", "subcon.ctcnum", "","", false, MBString.Str_Num_Val(eRptRcd[6]).ToString() );
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], sRecDlm, mDrillDownController, ref iRecRcd, "actrec.recnum", "subcon*jobnme", "", "",true);
							ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[3], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							break;
						default:
							// Ungrouped mode prints the vendor number and name in the contract row
							// and adds a third drill-down link on that column.
							ePrtMnsDatas[3]	= lVndPtr.ToString().Trim() + " - " + sVndNme;
							ePrtMnsDatas[4]	= eRptRcd[2];
							ReportUtilities.Rpt_Wid_Orp("2,3,4,5,6", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
							ReportUtilities.Rpt_Usg_Str("subcon.ctcnum,subcon*jobnme,subcon*vnddsc,subcon.cntttl", RptLns[2], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "subcon.cntttl");
							sEstPtr	= GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
							sRecDlm	= ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, sRptDta, ref iRecRcd);
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], sRecDlm, mDrillDownController, ref iRecRcd, "subcon.recnum", "subcon.ctcnum", "", "", false, MBString.Str_Num_Val( eRptRcd[6] ).ToString() );
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], sRecDlm, mDrillDownController, ref iRecRcd, "actrec.recnum", "subcon*jobnme", "", "", true);
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], sRecDlm, mDrillDownController, ref iRecRcd, "actpay.recnum", "subcon*vnddsc", "", "", true);
							ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[3], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							break;
					}
					ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[4], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, PageObject.eRowType.HEAD);
					ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[5], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					lDevTtl	= 0;
					sDevPtr	= "sbcgln.recnum,sbcgln.chgnum,sbcgln.chgdte,sbcgln.dscrpt,sbcgln.bdgprc";
					// Approved changes are change lines for this subcontract with status 1 whose
					// change header has status below 5; the five selected columns fill slots 1 to
					// 5 of eTmpMnsDatas.
					sRecLst	= "Select " + sDevPtr + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + lRecPtr.ToString() + " And sbcgln.chgsts = 1 And prmchg.status < 5 Order By sbcgln.recnum";
					// Fresh query buffers for each open call, so nothing from the previous
					// subcontract's query is left in them.
					eTmpMnsIndex	= new int[11];
					eTmpMnsDatas	= new string[6];
					eTmpMnsSorts	= new string[11];
					iOpnRes = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sRecLst, eTmpMnsDatas, ref sDevPtr, ref fr, ref eTmpMnsIndex, ref eTmpMnsSorts, ref iMnsArr);
					// Dbs_Nxt_Qry returns 0 after the last row; each row is printed and linked,
					// and its fifth column, the budget price, is added to lDevTtl.
					while (iOpnRes != 0)
					{
						ePrtMnsDatas[1]	= eTmpMnsDatas[1];
						ePrtMnsDatas[2]	= eTmpMnsDatas[2];
						ePrtMnsDatas[3]	= eTmpMnsDatas[3];
						ePrtMnsDatas[4]	= eTmpMnsDatas[4];
						ePrtMnsDatas[5]	= eTmpMnsDatas[5];
						ReportUtilities.Rpt_Usg_Str("prmchg*recnum,prmchg*ordnum,prmchg*chgdte,prmchg*dscrpt,prmchg*chgttl", RptLns[6], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
						sRecDlm	= ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, sRptDta, ref iRecRcd);
						ReportUtilities.CodedReportMiracleWorker(RptLns[6], sRecDlm, mDrillDownController, ref iRecRcd, "prmchg.recnum", "prmchg*recnum", "", "", false);
						lDevTtl	+= MBString.Str_Num_Val(eTmpMnsDatas[5]);
						iOpnRes	= CBFunctions.Dbs_Nxt_Qry(0, eTmpMnsDatas, sDevPtr, fr, eTmpMnsIndex, eTmpMnsSorts);
					}
					// Closes the query handle held in fr before fr is reused by the next query.
					iOpnRes	= CBFunctions.Dbs_Cls_Qry(ref fr, eTmpMnsSorts);
					ReportUtilities.Rpt_Wid_Orp("7,8,9", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
					ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[7], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					// The approved-change total is printed as a FOOT row and its marker kept for
					// the formulas that follow.
					ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lDevTtl);
					ReportUtilities.Rpt_Usg_Str("prmchg*chgttl", RptLns[8], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "prmchg*chgttl", PageObject.eRowType.FOOT);
					sAprPtr	= GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
					// New contract = contract + approved changes, e.g. 10,000 + 1,500 = 11,500;
					// its formula adds the contract-row and approved-total markers, and sCurPtr
					// then marks this row.
					ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lDevTtl + lCtcNum);
					sRptRcd	= "prmchg*newcon" + GlobalValues.CHR164 + sEstPtr + "+" + sAprPtr;
					ReportUtilities.Rpt_Usg_Str("prmchg*newcon", RptLns[9], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "prmchg*newcon", sRptRcd);
					sCurPtr	= GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str("", RptLns[13], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					sOpnPtr	= String.Empty;
					// With RptCk2 set, change lines with status 2 to 4 are listed and summed into
					// lOpnRev the same way as approved ones. Otherwise lOpnRev stays 0 and sOpnPtr
					// stays empty, and neither is used later.
					switch (GlobalValues.RptCk2 == 1) 
					{
						case true:
							lOpnRev	= 0;
							ReportUtilities.Rpt_Wid_Orp("10,5,6", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
							ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[10], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, PageObject.eRowType.HEAD);
							ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[5], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							sDevPtr	= "sbcgln.recnum,sbcgln.chgnum,sbcgln.chgdte,sbcgln.dscrpt,sbcgln.bdgprc";
							sRecLst	= "Select " + sDevPtr + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + lRecPtr.ToString() + " And sbcgln.chgsts Between 2 And 4 And prmchg.status < 5 Order By sbcgln.recnum";
							eTmpMnsIndex	= new int[11];
							eTmpMnsDatas	= new string[6];
							eTmpMnsSorts	= new string[11];
							iOpnRes = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sRecLst, eTmpMnsDatas, ref sDevPtr, ref fr, ref eTmpMnsIndex, ref eTmpMnsSorts, ref iMnsArr);
							while (iOpnRes != 0)
							{
								ePrtMnsDatas[1]	= eTmpMnsDatas[1];
								ePrtMnsDatas[2]	= eTmpMnsDatas[2];
								ePrtMnsDatas[3]	= eTmpMnsDatas[3];
								ePrtMnsDatas[4]	= eTmpMnsDatas[4];
								ePrtMnsDatas[5]	= eTmpMnsDatas[5];
								ReportUtilities.Rpt_Usg_Str("prmchg*recnum,prmchg*ordnum,prmchg*chgdte,prmchg*dscrpt,prmchg*chgttl", RptLns[6], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
								sRecDlm	= ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, sRptDta, ref iRecRcd);
								ReportUtilities.CodedReportMiracleWorker(RptLns[6], sRecDlm, mDrillDownController, ref iRecRcd, "prmchg.recnum", "prmchg*recnum", "", "", false);
								lOpnRev	+= MBString.Str_Num_Val(eTmpMnsDatas[5]);
								iOpnRes	= CBFunctions.Dbs_Nxt_Qry(0, eTmpMnsDatas, sDevPtr, fr, eTmpMnsIndex, eTmpMnsSorts);
							}
							iOpnRes	= CBFunctions.Dbs_Cls_Qry(ref fr, eTmpMnsSorts);
							ReportUtilities.Rpt_Wid_Orp("7,11,12", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
							ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[7], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lOpnRev);
							ReportUtilities.Rpt_Usg_Str("prmchg*opnchg", RptLns[11], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "prmchg*opnchg", PageObject.eRowType.FOOT);
							sOpnPtr	= GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
							// Revised contract including open changes = contract + approved +
							// open, e.g. 11,500 + 800 = 12,300, tied to the open-total and
							// new-contract markers.
							ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lDevTtl + lCtcNum + lOpnRev);
							sRptRcd	= "prmchg*opncon" + GlobalValues.CHR164 + sOpnPtr + "+" + sCurPtr;
							ReportUtilities.Rpt_Usg_Str("prmchg*opncon", RptLns[12], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "prmchg*opncon", sRptRcd);
							ReportUtilities.Rpt_Usg_Str("", RptLns[13], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							break;
					}
					
					ReportUtilities.Rpt_Wid_Orp("14,15,16", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
					ReportUtilities.Rpt_Usg_Str("", RptLns[14], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, PageObject.eRowType.HEAD);
					ReportUtilities.Rpt_Usg_Str("", RptLns[15], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					
					// The Canada version reads the invoice subtotal in place of the invoice total,
					// and also skips the completion-amount adjustment below.
					sDevPtr	= "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.invbal,acpinv.cmpamt";
					if (GlobalValues.IsCanadaVersion)
					sDevPtr = sDevPtr.Replace("acpinv.invttl", "acpinv.subttl");
					// Single quotes in the contract number are doubled so it can sit inside the
					// SQL literal; invoices of status 5 or higher or of type 2 are left out.
					sRecLst	= "Select " + sDevPtr + " from acpinv Where Ucase$(acpinv.ctcnum) = '" + sCtcNum.Replace("'", "''") + " ' And acpinv.status < 5 and acpinv.invtyp <> 2 order by acpinv.recnum";
					// Eight slots hold the seven selected columns at indices 1 to 7.
					eTmpMnsDatas = new string[8];
					eTmpMnsSorts = new string[2];
					eTmpMnsIndex = new int[2];
					iOpnRes = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sRecLst, eTmpMnsDatas, ref sDevPtr, ref fr, ref eTmpMnsIndex, ref eTmpMnsSorts, ref iMnsArr);
					lAcrInv	= 0;
					lOutBal	= 0;
					while (iOpnRes != 0)
					{
						// Column 5 is the invoice amount, 6 the balance and 7 the completion
						// amount.
						lInvAmt	= MBString.Str_Num_Val(eTmpMnsDatas[5]);
						lPadAmt	= MBString.Str_Num_Val(eTmpMnsDatas[7]);
						lRemBal	= MBString.Str_Num_Val(eTmpMnsDatas[6]);
						// Outside the Canada version the completion amount is added to both amount
						// and balance, e.g. total 900 plus 100 gives 1,000 printed and summed.
						switch (GlobalValues.IsCanadaVersion) 
						{
							case false:
								lInvAmt	= lInvAmt + lPadAmt;
								lRemBal	= lRemBal + lPadAmt;
								break;
						}
						ePrtMnsDatas[1]	= eTmpMnsDatas[1];
						ePrtMnsDatas[2]	= eTmpMnsDatas[2];
						ePrtMnsDatas[3]	= eTmpMnsDatas[3];
						ePrtMnsDatas[4]	= eTmpMnsDatas[4];
						ePrtMnsDatas[5]	= MBString.Str_Fmt_Num(lInvAmt);
						ReportUtilities.Rpt_Usg_Str("acrinv*recnum,acrinv*invnum,acrinv*invdte,acrinv*dscrpt,acrinv*amount", RptLns[16], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
						sRecDlm	= ReportUtilities.GetBottomDetailRows(RptLns[16] + GlobalValues.CrtLnf, sRptDta, ref iRecRcd);
						ReportUtilities.CodedReportMiracleWorker(RptLns[16], sRecDlm, mDrillDownController, ref iRecRcd, "acpinv.recnum", "acrinv*recnum", "","", false);
						lAcrInv	+= lInvAmt;
						lOutBal	+= lRemBal;
						iOpnRes	= CBFunctions.Dbs_Nxt_Qry(0, eTmpMnsDatas, sDevPtr, fr, eTmpMnsIndex, eTmpMnsSorts);
					}
					// After the invoice loop, lAcrInv holds the invoiced total and lOutBal the
					// summed balances for this subcontract.
					iOpnRes	= CBFunctions.Dbs_Cls_Qry(ref fr, eTmpMnsSorts);
					ReportUtilities.Rpt_Wid_Orp("17,18,19,20", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
					ReportUtilities.Rpt_Usg_Str(sTmpFld, RptLns[17], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lAcrInv);
					ReportUtilities.Rpt_Usg_Str("acrinv*ttlinv", RptLns[18], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "acrinv*ttlinv", PageObject.eRowType.FOOT);
					sAcrPtr	= GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
					// Remaining contract = contract + approved changes − invoiced, e.g. 11,500 −
					// 1,000 = 10,500; the formula subtracts the invoiced-total marker from the
					// new-contract marker.
					ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lCtcNum + lDevTtl - lAcrInv);

                    sRptRcd = "acrinv*conbal" + GlobalValues.CHR164 + sCurPtr + "-" + sAcrPtr;
					ReportUtilities.Rpt_Usg_Str("acrinv*conbal", RptLns[19], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "acrinv*conbal", sRptRcd);
					sRemPtr	= GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
					switch (GlobalValues.RptCk2 == 1) 
					{
						case true:
							// With open changes on, the open total is added as well, so 10,500 +
							// 800 = 11,300.
							ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lCtcNum + lDevTtl - lAcrInv + lOpnRev);
                            sRptRcd = "acrinv*opncon" + GlobalValues.CHR164 + sCurPtr + "-" + sAcrPtr + "+" + sOpnPtr;
							ReportUtilities.Rpt_Usg_Str("acrinv*opncon", RptLns[20], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "acrinv*opncon", sRptRcd);
							break;
					}
					ReportUtilities.Rpt_Usg_Str("", RptLns[21], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Wid_Orp("22,23,24", RptLns, GlobalValues.RptHdr, ref sRptDta, ref iBegPagPos);
					ReportUtilities.Rpt_Usg_Str("", RptLns[22], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str("", RptLns[23], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
					// Summary values in slot order: contract, approved changes, new contract,
					// invoiced, remaining and outstanding balance.
					ePrtMnsDatas[1]	= MBString.Str_Fmt_Cur(lCtcNum);
					ePrtMnsDatas[2]	= MBString.Str_Fmt_Cur(lDevTtl);
					ePrtMnsDatas[3]	= MBString.Str_Fmt_Cur(lCtcNum + lDevTtl);
					ePrtMnsDatas[4]	= MBString.Str_Fmt_Cur(lAcrInv);
					ePrtMnsDatas[5]	= MBString.Str_Fmt_Cur(lCtcNum + lDevTtl - lAcrInv);
					ePrtMnsDatas[6]	= MBString.Str_Fmt_Cur(lOutBal);

                    // Each summary field is paired with its source marker by CHR164, and the pairs
                    // are separated by CHR177. The outstanding balance has no formula and is not
                    // in the formula field list.
                    sRptRcd = "acrinv*orgcon" + GlobalValues.CHR164 + sEstPtr
						+ GlobalValues.CHR177 + "acrinv*aprchg" + GlobalValues.CHR164 + sAprPtr
						+ GlobalValues.CHR177 + "acrinv*newcon" + GlobalValues.CHR164 + sCurPtr
						+ GlobalValues.CHR177 + "acrinv*todate" + GlobalValues.CHR164 + sAcrPtr
						+ GlobalValues.CHR177 + "acrinv*remcon" + GlobalValues.CHR164 + sRemPtr;
					ReportUtilities.Rpt_Usg_Str("acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon,acrinv*outbal", RptLns[24], ePrtMnsDatas, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr, "acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon", sRptRcd);
					switch (GlobalValues.RptCk3 == 0) 
					{
						case true:
							ReportUtilities.Rpt_Usg_Str("", RptLns[21], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str("", RptLns[25], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str("", RptLns[21], eRptRcd, ref sRptDta, ref iBegPagPos, ref GlobalValues.RptHdr);
							break;
					}
					
					// A new array of the same length is handed to the reader, so no value from the
					// previous record is left in it.
					eRptRcd = new string[eRptRcd.GetUpperBound(0) + 1];
					iRecCnt	= DataFunctions.Dbs_Nxt_Fil(sTmpSql, viRecFle, ref eRptRcd);
					// With RptCk3 set, each subcontract ends its own report, and the data and page
					// position are reset to the header and the saved starting position.
					switch (GlobalValues.RptCk3 == 1) 
					{
						case true:
							ReportUtilities.Rpt_End_Rpt(ref sRptDta);
							sRptDta	= GlobalValues.RptHdr;
							iBegPagPos	= iRptRcd;
							break;
					}
				}
				
				// Otherwise the single combined report is ended once after the last subcontract.
				switch (GlobalValues.RptCk3 == 0) 
				{
					case true:
						ReportUtilities.Rpt_End_Rpt(ref sRptDta);
						break;
				}
			}
			catch (CustomErrorException RepEx)
			{
				throw RepEx;
			}
			catch (NoRecordsFoundException NoEx)
			{
				throw NoEx;
			}
			catch (Exception Ex)
			{
				// Any other failure is rethrown as CustomErrorException with the method name in
				// front of the original message.
				throw new CustomErrorException("Error in Rpt06070421. "+Ex.Message );
			}
		}

    }
}		
