/*
 * Fills a purchase-receipt report and provides private helpers that total billing and cost figures
 * for a job. Rpt06060521 reads one tab-delimited record from GlobalValues.PORcptDta, looks up the
 * vendor and job address rows, writes them into the matching GlobalValues.ObjDta placeholders, and
 * then emits one report line per remaining receipt line. ContractBilling, ServiceBilling and
 * JobCostsByType share one pattern. Each builds a Select statement, adds the period filter from
 * Rpt_Whr_Rpt (and a history filter when RptCk1 is 1), sums the returned rows through the
 * open/next/close query calls, and writes the final filter back to the caller through its ref
 * parameter.
 */
using System;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting {
	public partial class ProjectManagementReports {
		#pragma warning disable 1591
		/// <summary>
		/// Builds the report from RptLns[1], the shared header and the receipt data in
		/// GlobalValues. PORcpt is passed by ref to every field read, so it is consumed in order:
		/// shipment, due date, order, vendor number, job number, then item lines.
		/// </summary>
		public static void Rpt06060521(string[] RptLns) {
			string VndNme = string.Empty;
			string ADR24B = string.Empty;
			string ADR24A = string.Empty;
			string ADR14B = string.Empty;
			string ADR14A = string.Empty;
			string ADR14Z = string.Empty;
			decimal Job1 = 0;
			string ADR44B = string.Empty;
			string ADR44A = string.Empty;
			string RptLin = string.Empty;
			decimal Vnd1 = 0;
			string ShpNum = string.Empty;
			string DueDte = string.Empty;
			string OrdNum = string.Empty;
			string FldDat = string.Empty;
			int RptCol = 0;
			string RptClc = string.Empty;
			string RptPrt = string.Empty;
			string[] Itm;
			// Itm is filled only at indexes 1 to 6, matching the six tags passed to Rpt_Usg_Str.
			// Index 0 and the slots above 6 are not set here.
			Itm = new string[21];
			string PORcpt = string.Empty;
			try {
				PORcpt = GlobalValues.PORcptDta;
				RptPrt = GlobalValues.RptHdr;
				RptClc = GlobalValues.RptHdr;
				// Each pass takes a tab-delimited value from one header line, adds it to RptCol,
				// then skips past the next line break. The loop ends when RptClc is used up.
				while(RptClc.Length > 0) {
					RptCol = (int) (RptCol + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptClc, "\t")));
					MBString.Str_Nxt_Str(2, ref RptClc, ZalriRix.ReportManager.GlobalValues.CrtLnf);
				}
				ShpNum = MBString.Str_Nxt_Str(1, ref PORcpt, "\t");
				DueDte = MBString.Str_Nxt_Str(1, ref PORcpt, "\t");
				OrdNum = MBString.Str_Nxt_Str(1, ref PORcpt, "\t");
				// The vendor number is read before the job number, and the job number is read
				// later. Reordering these reads would shift every field after them.
				Vnd1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PORcpt, "\t"));
				// The vendor row is fetched by recnum as one tab-delimited string. The fields come
				// back in the listed order: vndnme, addrs1, addrs2, then ctynme, state_ and
				// zipcde.
				FldDat = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", Vnd1.ToString(), "recnum");
				VndNme = MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				ADR14Z = MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				ADR14B = MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				// ADR14A joins city, state and zip with single spaces, for example "Town ST
				// 12345".
				ADR14A = MBString.Str_Nxt_Str(1, ref FldDat, "\t") + " " + MBString.Str_Nxt_Str(1, ref FldDat, "\t") + " " + MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				Job1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PORcpt, "\t"));
				// The same lookup pattern fills the job name and address from actrec, using the
				// job number taken from PORcpt.
				FldDat = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,addrs1,addrs2,ctynme,state_,zipcde", Job1.ToString(), "recnum");
				ADR24B = MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				ADR24A = MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				ADR44B = MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				ADR44A = MBString.Str_Nxt_Str(1, ref FldDat, "\t") + " " + MBString.Str_Nxt_Str(1, ref FldDat, "\t") + " " + MBString.Str_Nxt_Str(1, ref FldDat, "\t");
				int obj = 0;
				// Only ObjDta entries whose text matches a po* tag, compared case-insensitively,
				// are replaced. All other objects keep their text.
				while(obj < GlobalValues.ObjDta.Count) {
					switch(GlobalValues.ObjDta[obj].Text.ToLower()) {
					case "po*shpnum":
						GlobalValues.ObjDta[obj].Text = ShpNum;
						break;
					case "po*ordnum":
						GlobalValues.ObjDta[obj].Text = OrdNum;
						break;
					case "po*duedte":
						GlobalValues.ObjDta[obj].Text = DueDte;
						break;
					case "po*vndnme":
						GlobalValues.ObjDta[obj].Text = VndNme;
						break;
					case "po*addrss":
						GlobalValues.ObjDta[obj].Text = ADR14Z;
						break;
					case "po*addrs2":
						// When addrs2 is blank, the city line moves up into the second address
						// slot. For example, with addrs2 "" and ADR14A "Town ST 12345", po*addrs2
						// shows "Town ST 12345" and po*ctyste shows "".
						if(ADR14B.Trim().Length == 0) {
							GlobalValues.ObjDta[obj].Text = ADR14A;
						}
						else {
							GlobalValues.ObjDta[obj].Text = ADR14B;
						}
						break;
					case "po*ctyste":
						// The city line is shown here only when addrs2 holds text, because
						// otherwise po*addrs2 already shows it.
						if(ADR14B.Trim().Length > 0) {
							GlobalValues.ObjDta[obj].Text = ADR14A;
						}
						else {
							GlobalValues.ObjDta[obj].Text = "";
						}
						break;
					case "po*jobnme":
						GlobalValues.ObjDta[obj].Text = ADR24B;
						break;
					case "po*jobadd":
						GlobalValues.ObjDta[obj].Text = ADR24A;
						break;
					case "po*jobad2":
						// The job address uses the same move-up rule as the vendor address, based
						// on ADR44B.
						if(ADR44B.Trim().Length == 0) {
							GlobalValues.ObjDta[obj].Text = ADR44A;
						}
						else {
							GlobalValues.ObjDta[obj].Text = ADR44B;
						}
						break;
					case "po*jobcty":
						if(ADR44B.Trim().Length > 0) {
							GlobalValues.ObjDta[obj].Text = ADR44A;
						}
						else {
							GlobalValues.ObjDta[obj].Text = "";
						}
						break;
					}
					obj += 1;
				}
				// Each remaining record, ended by a carriage return, is one receipt item split
				// into six tab-delimited fields.
				while(PORcpt.Length > 0) {
					RptLin = MBString.Str_Nxt_Str(1, ref PORcpt, "\r");
					for(int j = 1; j <= 6; ++j) { 
						Itm[j] = MBString.Str_Nxt_Str(1, ref RptLin, "\t");
					}
					// RptPrt, RptCol and GlobalValues.RptHdr are passed by ref, so their values
					// carry over from one item line to the next.
					ReportUtilities.Rpt_Usg_Str("po*prtnum,po*dscrpt,po*unit,po*quanty,po*invloc,po*serial", RptLns[1], Itm, ref RptPrt, ref RptCol, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				}
				// This is called once, after all items have been written.
				ReportUtilities.Rpt_End_Rpt(ref RptPrt);
			}
			catch(CustomErrorException err) {
				// These two exception types are rethrown unchanged. Any other exception is wrapped
				// with the method name.
				throw err;
			}
			catch(NoRecordsFoundException norec) {
				throw norec;
			}
			catch(Exception err) {
				throw new CustomErrorException("Error in Rpt06060521. " + err.Message);
			}
		}	// Rpt06060521
		/// <summary>
		/// Returns the summed invoice amounts from acrinv for the job, limited to status 4 or below
		/// and invtyp 1. The filter actually used is left in arSelection for the caller.
		/// </summary>
		private static decimal ContractBilling(decimal job, decimal jobPhase, bool hasPhaseSelection, 
				ref string arSelection) {
			int[] nod = new int[2];
			string[] res = new string[4];
			string[] maj = new string[2];
			int rec = 0;
			int grp = 0;
			decimal bll = 0;
			int qry = 0;
			string dkt = "acrinv.taxabl,acrinv.nontax,acrinv.subttl";
			string slc = "Select " + dkt + " From acrinv Where jobnum = " + job + " And status <= 4 And invtyp = 1";
			// DataField1[3] is set to the period column before Rpt_Whr_Rpt builds the period
			// filter into arSelection.
			ReportObjects.DataField1[3] = "acrinv.actper";
			ReportUtilities.Rpt_Whr_Rpt("acrinv.actper", ref arSelection, true);
			if(GlobalValues.RptCk1 == 1) {
				//
				// Selecting History Too
				//
				if(arSelection.Length == 0) {
					// With no period filter set, history mode selects rows posted from the current
					// fiscal year onward.
					int CrtPdr = ReportUtilities.GetCurrentFiscalYear();
					arSelection = "acrinv.postyr >= " + CrtPdr;
				}
				else {
					// Keeps only the text before the first " Or (", closes it with ")", and drops
					// one leading parenthesis if it starts with "(((".
					int dpr = arSelection.IndexOf(" Or (");
					if(dpr > -1) {
						arSelection = arSelection.Substring(0, dpr);
						arSelection = arSelection + ")";
						if(arSelection.StartsWith("(((")) {
							arSelection = arSelection.Substring(1);
						}
					}
				}
			}
			if(arSelection.Length > 0) {
				slc = slc + " And " + arSelection;
			}
			if(hasPhaseSelection) {
				slc = slc + " And acrinv.phsnum = " + jobPhase;
			}
			// The returned values land in res[1] to res[3], in the same order as the columns in
			// dkt.
			qry = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), slc, res, ref dkt, ref rec, ref nod, ref maj, ref grp);
			while(qry != 0) {
				// In the Canada version, subttl is summed. Otherwise, taxabl and nontax are added
				// together for each row.
				if(GlobalValues.IsCanadaVersion) {
					bll = bll + MBString.Str_Num_Val(res[3]);
				}
				else {
					bll = bll + MBString.Str_Num_Val(res[1]) + MBString.Str_Num_Val(res[2]);
				}
				qry = CBFunctions.Dbs_Nxt_Qry(0, res, dkt, rec, nod, maj);
			}
			// The query is closed after the loop, even when no rows were returned. An empty result
			// returns 0.
			qry = CBFunctions.Dbs_Cls_Qry(ref rec, maj);
			return bll;
		}	// ContractBilling
		/// <summary>
		/// Sums srvinv amounts for the job with status 4 or below, using the same filtering and
		/// history rules as ContractBilling but with no phase filter.
		/// </summary>
		private static decimal ServiceBilling(decimal job, ref string serviceSelection) {
			int[] nod = new int[2];
			string[] res = new string[4];
			string[] maj = new string[2];
			int rec = 0;
			int grp = 0;
			decimal srvc = 0;
			int qry = 0;
			string dkt = "srvinv.taxabl,srvinv.nontax,srvinv.invamt";
			string slc = "Select " + dkt + " From srvinv Where jobnum = " + job + " And status <= 4";
			ReportObjects.DataField1[3] = "srvinv.actper";
			ReportUtilities.Rpt_Whr_Rpt("srvinv.actper", ref serviceSelection, true);
			if(GlobalValues.RptCk1 == 1) {
				//
				// Selecting History Too
				//
				if(serviceSelection.Length == 0) {
					int CrtPdr = ReportUtilities.GetCurrentFiscalYear();
					serviceSelection = "srvinv.postyr >= " + CrtPdr;
				}
				else {
					int dpr = serviceSelection.IndexOf(" Or (");
					if(dpr > -1) {
						serviceSelection = serviceSelection.Substring(0, dpr);
						serviceSelection = serviceSelection + ")";
						if(serviceSelection.StartsWith("(((")) {
							serviceSelection = serviceSelection.Substring(1);
						}
					}
				}
			}
			if(serviceSelection.Length > 0) {
				slc = slc + " And " + serviceSelection;
			}
			qry = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), slc, res, ref dkt, ref rec, ref nod, ref maj, ref grp);
			while(qry != 0) {
				// The Canada version sums invamt. Other versions sum taxabl plus nontax.
				if(GlobalValues.IsCanadaVersion) {
					srvc = srvc + MBString.Str_Num_Val(res[3]);
				}
				else {
					srvc = srvc + MBString.Str_Num_Val(res[1]) + MBString.Str_Num_Val(res[2]);
				}
				qry = CBFunctions.Dbs_Nxt_Qry(0, res, dkt, rec, nod, maj);
			}
			qry = CBFunctions.Dbs_Cls_Qry(ref rec, maj);
			return srvc;
		}	// ServiceBilling
		/// <summary>
		/// Returns the total cstamt from jobcst rows with status 1 for one job and cost type. When
		/// hasPhaseSelection is true, only jobPhase is included.
		/// </summary>
		private static decimal JobCostsByType(decimal job, decimal jobPhase, decimal costType, bool hasPhaseSelection, 
				ref string cstSelection) {
			int[] nod = new int[2];
			string[] res = new string[2];
			string[] maj = new string[2];
			int rec = 0;
			int grp = 0;
			decimal dly = 0;
			int qry = 0;
			string dkt = "jobcst.cstamt";
			// The period filter here uses actprd instead of actper, and DataField1[3] is set to
			// match.
			string slc = "Select " + dkt + " From jobcst Where jobnum = " + job + " And csttyp = " + costType + " And status = 1";
			ReportObjects.DataField1[3] = "jobcst.actprd";
			ReportUtilities.Rpt_Whr_Rpt("jobcst.actprd", ref cstSelection, true);
			if(GlobalValues.RptCk1 == 1) {
				//
				// Selecting History Too
				//
				if(cstSelection.Length == 0) {
					int CrtPdr = ReportUtilities.GetCurrentFiscalYear();
					cstSelection = "jobcst.postyr >= " + CrtPdr;
				}
				else {
					int dpr = cstSelection.IndexOf(" Or (");
					if(dpr > -1) {
						cstSelection = cstSelection.Substring(0, dpr);
						cstSelection = cstSelection + ")";
						if(cstSelection.StartsWith("(((")) {
							cstSelection = cstSelection.Substring(1);
						}
					}
				}
			}
			if(cstSelection.Length > 0) {
				slc = slc + " And " + cstSelection;
			}
			if(hasPhaseSelection) {
				slc = slc + " And jobcst.phsnum = " + jobPhase;
			}
			qry = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), slc, res, ref dkt, ref rec, ref nod, ref maj, ref grp);
			while(qry != 0) {
				// res[1] holds the single cstamt column of the current row.
				dly = dly + MBString.Str_Num_Val(res[1]);
				qry = CBFunctions.Dbs_Nxt_Qry(0, res, dkt, rec, nod, maj);
			}
			qry = CBFunctions.Dbs_Cls_Qry(ref rec, maj);
			return dly;
		}	// JobCostsByType
	}	// End of class ProjectManagementReports
}	// End of namespace ZalriRix.Reporting
