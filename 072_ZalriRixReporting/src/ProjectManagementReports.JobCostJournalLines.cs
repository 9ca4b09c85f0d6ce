/*
 * Builds the lines of a job cost journal report from cost records held in string arrays. For each
 * record, one helper copies its leading columns into print slots and a default description.
 * Another finds the vendor, employee or equipment behind the cost and may give a more specific
 * description. A third prints the detail line, adds its amount and hours to code, phase and grand
 * totals, and reads the next record. The phase-total helper prints the accumulated phase figures,
 * then a variance line when actual hours or cost exceed budget. The helpers share state only
 * through their ref parameters.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;

namespace ZalriRix.Reporting {
	public partial class ProjectManagementReports {
        /// <summary>
        /// Nothing prints when LstPhs is -1 or when both phase totals are zero. Otherwise it prints
        /// the total line, adds a variance line if over budget, and clears the phase hours, cost
        /// and hours formula for the next phase.
        /// </summary>
        private static void Job_Cost_Journal_PrnPhsTtl(decimal LstPhs, ref decimal PhsTtl, ref decimal PhsHrs, ref int PhsZero
                                                        , ref string[] St, ref string[] RptLns, ref string DtlTxt, ref int TxtHgt
                                                        , ref string RptHdr
                                                        , decimal PbgTtl, decimal PbgHrs, ref string PhsHrsFormula, ref string PbgHrsFormula, ref string PbgTtlFormula) {
            if (LstPhs != -1) {
                if (PhsTtl != 0 || PhsHrs != 0) {
                    // PhsZero is only cleared here; a phase with zero totals leaves it as the
                    // caller set it.
                    PhsZero = 0;
                    St[1] = MBString.Str_Fmt_Num(PhsHrs);
                    St[2] = MBString.Str_Fmt_Num(PhsTtl);
                    // Only the hours column gets a formula, keyed by its field name and joined
                    // with the CHR164 separator.
                    var phshrsformula = "jobcst*ttlhrs" + GlobalValues.CHR164 + PhsHrsFormula;
                    ReportUtilities.Rpt_Usg_Str("jobcst*ttlhrs,jobcst.cstamt",
                      RptLns[9], St, ref DtlTxt, ref TxtHgt,
                      ref RptHdr,
                      "jobcst*ttlhrs,jobcst.cstamt",
                      phshrsformula, PageObject.eRowType.RowTypeTotal);
                    // If nothing is returned, both identifiers stay empty strings. The first is
                    // compared with the hours budget formula, the second with the cost budget
                    // formula.
                    var LastGUIDs = ReportUtilities.GetLastReportGUIDs(2);
                    string regularColumnGUID = string.Empty;
                    string overTimeGUID = string.Empty;
                    if (LastGUIDs.Length > 0) {
                        regularColumnGUID = MBString.Str_Nxt_Stx(ref LastGUIDs, ",");
                        overTimeGUID = MBString.Str_Nxt_Stx(ref LastGUIDs, ",");
                    }
                    //Capture Variances b/n Ttl Actl Hrs vs Ttl Budget Hrs.
                    if (PhsTtl > PbgTtl || PhsHrs > PbgHrs) {
                        // A fresh array clears the total values, so a column that is within budget
                        // prints blank. With hours 12 against budget 10 and cost 900 against 1000,
                        // St[1] gets the formatted 2 and St[2] stays empty.
                        St = new string[11];
                        if (PhsHrs > PbgHrs) {
                            St[1] = MBString.Str_Fmt_Num(PhsHrs - PbgHrs);
                        }
                        if (PhsTtl > PbgTtl) {
                            St[2] = MBString.Str_Fmt_Num(PhsTtl - PbgTtl);
                        }
                        // Builds IF(cell > budget, cell - budget, 0) for each column. Both
                        // formulas are always emitted, joined by CHR177, even when only one column
                        // is over budget.
                        phshrsformula = "jobcst*ttlhrs" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + regularColumnGUID + GlobalValues.CHR167 + ">(" + PbgHrsFormula + ")," + GlobalValues.CHR167 + regularColumnGUID + GlobalValues.CHR167 + "-(" + PbgHrsFormula + "), 0)";
                        var phsTtlformula = phshrsformula + GlobalValues.CHR177 + "jobcst.cstamt" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + overTimeGUID + GlobalValues.CHR167 + ">(" + PbgTtlFormula + ")," + GlobalValues.CHR167 + overTimeGUID + GlobalValues.CHR167 + "-(" + PbgTtlFormula + "), 0)";
                        ReportUtilities.Rpt_Usg_Str("jobcst*ttlhrs,jobcst.cstamt",
                          RptLns[7], St, ref DtlTxt, ref TxtHgt,
                          ref RptHdr,
                          "jobcst*ttlhrs,jobcst.cstamt",
                          phsTtlformula);
                    }
                    PhsTtl = 0;
                    PhsHrs = 0;
                    PhsHrsFormula = string.Empty;
                }
            }
        }
		/// <summary>
		/// The name and number are cleared first. A vendor number in column 7 takes precedence,
		/// then an employee in column 13, then equipment in column 8. Dsc is replaced only for the
		/// listed types; otherwise it keeps its incoming value.
		/// </summary>
		private static void Job_Cost_Journal_Fnd_Vnd(ref string Cnm, ref string Cnn, ref string[] CstDta, ref string[] PayTyp, ref string Dsc) {
			decimal Pay = 0;
			string EmpNme = string.Empty;
			decimal Ope = 0;
			Cnm = "";
			Cnn = "";
			var VndNum = MBString.Str_Num_Val(CstDta[7]);
			var gl_type = (int)MBString.Str_Num_Val(CstDta[11]);
			if (VndNum > 0) {
				Cnn = VndNum.ToString();
				Cnm = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", VndNum.ToString(), "recnum");
			} else {
				var Hrs = "#,####.##";
				var HrsAmt = string.Empty;
				// Hours from column 12 are formatted with the mask for use in the descriptions
				// below.
				HrsAmt = ReportUtilities.FUsing(MBString.Str_Num_Val(CstDta[12]).ToString(), ref Hrs);
				Pay = MBString.Str_Num_Val(CstDta[13]);
				if (Pay > 0) {
					EmpNme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", Pay.ToString(), "recnum");
					// The lookup returns first, middle and last name tab-separated; each call
					// takes the next field.
					Cnm = MBString.Str_Nxt_Str(1, ref EmpNme, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpNme, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpNme, "\t");
					Cnn = Pay.ToString();
					// Types 1–6 show hours with the pay type name, and 7–9 show only the pay type
					// name. Any other type keeps the earlier description.
					switch (gl_type) {
						case 1:
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:{
							Dsc = HrsAmt + " " + PayTyp[gl_type] + " Hrs";
							break;
						}
						case 7:
						case 8:
						case 9:{
							Dsc = PayTyp[gl_type];
							break;
						}
					}
				} else {
					Ope = MBString.Str_Num_Val(CstDta[8]);
					if (Ope > 0) {
                        // Only equipment types 1–3 get an hours description.
                        switch (gl_type) {
                            case 1:
                                Dsc = HrsAmt + " Operated Hrs";
                                break;
                            case 2:
                                Dsc = HrsAmt + " Standby Hrs";
                                break;
                            case 3:
                                Dsc = HrsAmt + " Idle Hrs";
                                break;
                        }
						Cnn = Ope.ToString();
						Cnm = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", Ope.ToString(), "recnum");
					}
				}
			}
		}
		/// <summary>
		/// Column 10's amount is added to all three cost totals. The next record is then read into
		/// CstDta, and Cde is set to -1 when there are no more records.
		/// </summary>
		private static void Job_Cost_Journal_Prt_Rcd(ref string[] St, string Dsc, string Cnn, string Cnm, ref string[] CstDta
								, ref decimal CdeTtl, ref decimal PhsTtl, ref decimal GrdTtl, ref decimal CdeHrs, ref decimal PhsHrs, ref decimal GrdHrs
								, ref string[] RptLns, ref string DtlTxt, ref int TxtHgt
								, ref string RptHdr
								, int RptCk2, ref string QryFil2, ref int FilNum2, ref decimal Cde, ref int Rfc) {
			St[4] = Dsc;
			// The counterparty is shown only when both the number and the name are non-empty.
			if (Cnn != "" && Cnm != "") {
				St[5] = Cnn + " - " + Cnm;
			} else {
				St[5] = "";
			}
			St[6] = CstDta[9];
			St[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(CstDta[10]));
			CdeTtl = CdeTtl + MBString.Str_Num_Val(CstDta[10]);
			PhsTtl = PhsTtl + MBString.Str_Num_Val(CstDta[10]);
			GrdTtl = GrdTtl + MBString.Str_Num_Val(CstDta[10]);
			// Hours count only for cost type 2 with a type below 7. For example, cost type 2, type
			// 3 and 8 hours adds 8 to each hour total, while type 7 adds none.
			if (
                MBString.Str_Num_Val(CstDta[9]) == 2 
                && MBString.Str_Num_Val(CstDta[11]) < 7
                ) {
				CdeHrs = CdeHrs + MBString.Str_Num_Val(CstDta[12]);
				PhsHrs = PhsHrs + MBString.Str_Num_Val(CstDta[12]);
				GrdHrs = GrdHrs + MBString.Str_Num_Val(CstDta[12]);
			}
			ReportUtilities.Rpt_Usg_Str("jobcst.recnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst*veenum,jobcst.csttyp,jobcst.cstamt", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			// The notes line reuses St[1] and is printed only when the option is 1 and the note is
			// not empty.
			if (RptCk2 == 1) {
				// Print out by Notes.
				St[1] = CstDta[14];
				if (St[1].Length > 0) {
					ReportUtilities.Rpt_Usg_Str("jobcst.ntetxt", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				}
			}
			Rfc = DataFunctions.Dbs_Nxt_Fil(QryFil2, FilNum2, ref CstDta);
			if (Rfc == 0) {
				Cde = -1;
			} else {
				Cde = MBString.Str_Num_Val(CstDta[6]);
			}
		}
		/// <summary>
		/// Fills the first three print slots and sets a default description from column 5, which
		/// Job_Cost_Journal_Fnd_Vnd may later replace.
		/// </summary>
		private static void Job_Cost_Journal_Fnd_Dsc(ref string[] St, ref string[] CstDta, ref string Dsc) {
			St[1] = CstDta[1];
			St[2] = CstDta[3];
			St[3] = CstDta[4];
			Dsc = "";
			Dsc = CstDta[5];
		}
	}
}
