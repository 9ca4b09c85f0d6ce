/*
 * Builds a weekly certified payroll report and gathers fringe benefits for it. Rpt05010661 checks
 * the report's field and where string and requires a period-ending date. It sets the week start
 * six days earlier and fetches certified jobs with their employee lists. For each employee on each
 * job it prints pay group adds, fringe benefits and other deductions through the RptLns line
 * templates. Output builds up in Ard, with GlobalValues.RptHdr as the page header and Lnn as the
 * line count. Pages end with Rpt_End_Rpt between employees and between jobs, and each break resets
 * the header and line count. PopulateEmployeeFringeBenefits fills the fringe list from the pay
 * group's benefit rows when that group's override flag is "Y", and from the employee otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using System.Data;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// This object has all the static report call methods.  
	/// </summary>
	public partial class PayrollReports
	{
		#region Certified Payroll Report - Rpt05010661
		/// <summary>
		/// RptLns holds line templates by index, and indexes 1 through 16 are printed here.
		/// CustomErrorException and NoRecordsFoundException are rethrown as they are. Any other
		/// exception is wrapped with the prefix "Error in Rpt05010661.". PrintingStopLight.IsRed is
		/// set before every early exit.
		/// </summary>
		public static void Rpt05010661(string[] RptLns)
		{
			#region local variables
			// Slots are overwritten for each printed line, and slot 0 is never used.
			string[] MyFlds = new string[21];
			string Ss10Fld = string.Empty;
			ClcAry[] East = null;
			int NumEast = 0;
			// Ard is the report text being built. Whl first holds the where fields and is later
			// reused to walk the header. Fe1 holds what is left of a job's employee list.
			string Rfc3 = string.Empty, Whl = string.Empty, Ard = string.Empty, Fe1, Kie, In1, Wn3 = string.Empty, Drv1, Cls, BegPF6 = string.Empty;
			// Lnn is the running line count. Total1 is the header's line count, and Lnn goes back
			// to it after each page break. Msg1 is the number of tabs in the employee list, and
			// Lfp counts the employees with positive numbers that have been printed.
			int Msg1, Lfp, Lnn = 0, Total1 = 0, BegNum = 0;
			decimal PFld = 0;
			#endregion

			try
			{
				Rfc3 = GlobalValues.AllFld;
				Rfc3 = Rfc3 + ",tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clctyp";
				Rfc3 = Rfc3 + ",empqtd.allows,payrec.recnum,payrec.grspay,payrec.addttl";
				Rfc3 = Rfc3 + ",paygrp.wrkcls";
				Rfc3 = Rfc3 + ",employ.fstnme,employ.lstnme,employ.midini,tmcdln.jobnum,payrec.empnum";
				Rfc3 = Rfc3 + ",payrec.recnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte";
				Rfc3 = Rfc3 + ",paygrp.payrt3,paygrp.payrt2,paygrp.payrt1,paygrp.ovrrde,benfit.dednum,benfit.dedrte,payded.clctyp,payded.clcmth,employ.payrt3,employ.payrt2,employ.payrt1,payded.bnftyp,empqtd.clcnum,empqtd.dedrte"; // Fringe Benefit
				// The calculated fields and the where fields are appended after the fixed column
				// list. Rpt_Chk_Scr can then rewrite the whole string or reject it with -1.
				Ss10Fld = StandardReports.Rpt_Fld_Clc();
				Whl = StandardReports.Rpt_Whr_Fld();
				Rfc3 = Rfc3 + Ss10Fld + Whl;
				if (StandardReports.Rpt_Chk_Scr(ref Rfc3) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				// East and NumEast are filled here, and East is passed on to each employee info
				// lookup.
				Crt_Red_Ded(ref East, ref NumEast);
				// Selection1[1] is the period-ending date, and every date and lookup below depends
				// on it.
				if (ReportObjects.Selection1[1] == "")
				{
					PrintingStopLight.IsRed = true;
					throw new CustomErrorException("You must enter a Period Ending selection!");
				}
				GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
				Ard = GlobalValues.RptHdr;
				Whl = GlobalValues.RptHdr;
				// Each pass adds a number read from the current header line to Lnn, then skips
				// past the line break. For example, header lines giving 2 and 1 leave Lnn and
				// Total1 at 3.
				while (Whl.Length > 0)
				{
					Lnn = (int)(Lnn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Whl, "\t")));
					Total1 = Lnn;
					MBString.Str_Nxt_Str(2, ref Whl, GlobalValues.CrtLnf);
				}
				BegNum = ZalriRix.DateUtilities.MBDate.Date2Num(ReportObjects.Selection1[1]);
				// The week start is the ending day number minus six, which makes an inclusive
				// seven-day span. An ending day number of 1000 gives 994.
				BegNum = BegNum - 6;
				BegPF6 = ZalriRix.DateUtilities.MBDate.Num2Date(BegNum);
				string selection = string.Empty;
				// These selections narrow the certified-job query by job number and by employee
				// number.
				ReportUtilities.Rpt_Whr_Rpt("tmcdln.jobnum", ref selection);
				string EmpNumberSelection = string.Empty;
				ReportUtilities.Rpt_Whr_Rpt("payrec.empnum", ref EmpNumberSelection);
				GlobalValues.RepSel = BegPF6 + " to " + ReportObjects.Selection1[1];
				// Keys are job numbers. Each value is that job's employee numbers, separated by
				// tabs.
				Dictionary<decimal, string> myJobRecFromDb = GetCertifiedJobsWithEmployees(ReportObjects.Selection1[1], selection, EmpNumberSelection);
				if (myJobRecFromDb.Count == 0)
				{
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}
				// The counter marks the last job, so that no page break follows it.
				int counter = 0;

				foreach(var job in myJobRecFromDb)
				{
					counter = counter + 1;
					GlobalValues.RepSel = BegPF6 + " to " + ReportObjects.Selection1[1] + ", Job " + job.Key.ToString() + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", job.Key.ToString(), "recnum");
					Fe1 = job.Value.ToString(); 
					// A page break follows an employee only when Lfp differs from Msg1. For
					// example, "12\t15\t" gives Msg1 2, so the page breaks after employee 12 but
					// not after 15. Entries that parse to zero or less still reach that check
					// without raising Lfp.
					Msg1 = MBString.Str_Ins_Cnt(Fe1, "\t");
					Lfp = 0;
					while (Fe1.Length > 0)
					{
						Kie = MBString.Str_Nxt_Stx(ref Fe1, "\t");
						PFld = MBString.Str_Num_Val(Kie);
						In1 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fulfst", PFld.ToString(), "recnum"); 
						Wn3 = string.Empty;
						if (PFld > 0)
						{
							Lfp = Lfp + 1;
							List<EmployeeFringeBenefitHours> efbObjects = new List<EmployeeFringeBenefitHours>();
							List<PayrollAdds> payAddsObjects = new List<PayrollAdds>();
							Dictionary<int, decimal> dicPayrollDeductions = new Dictionary<int, decimal>();
							// The returned lines each start with a pay group and a work class. The
							// call also fills the adds list, the fringe list and the deduction
							// totals for this employee, and Wn3 receives the value that replaces
							// the check number placeholder.
							List<string> myEmpInfoList = GetStateCertifiedEmployeeInfoOnJob(string.Empty, job.Key, ReportObjects.Selection1[1], PFld, East, ref efbObjects, ref payAddsObjects, ref dicPayrollDeductions, out Wn3);
							// The tokens replaced here are restored from ResetReportHdr only when
							// a page break happens.
							GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("employ*empnme", PFld.ToString() + " - " + In1);
							GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("payrec.chknum", Wn3);
							// The employee's output restarts from the filled header.
							Ard = GlobalValues.RptHdr;
							foreach (string myEmpInfo in myEmpInfoList)
							{
								Drv1 = myEmpInfo;
								decimal payGroup = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Drv1, "\t")); // payGroup
								Cls = MBString.Str_Nxt_Stx(ref Drv1, "\t"); // wrkCls

								// Pay group adds
								var payAddsByDeduction = payAddsObjects.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);
								int addLineCount = 0;
								decimal regularAddTotal = 0, overtimeAddTotal = 0, premiumAddTotal = 0;
								bool headerPrinted = false;
								foreach (var deductionGroup in payAddsByDeduction)
								{
									foreach (PayrollAdds payAdd in deductionGroup)
									{
										// Each amount is hours times rate. For example, 8 regular
										// hours at 1.25 gives 10.00.
										decimal regularAmount = payAdd.RegularHours * payAdd.RegularAddRate;
										decimal overtimeAmount = payAdd.OvertimeHours * payAdd.OvertimeAddRate;
										decimal premiumAmount = payAdd.PremiumHours * payAdd.PremiumAddRate;
										if (regularAmount > 0 || overtimeAmount > 0 || premiumAmount > 0)
										{
											addLineCount = addLineCount + 1;
											if (!headerPrinted)
											{
												MyFlds[1] = payAdd.PayGroup.ToString() + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "grpnme", payAdd.PayGroup.ToString(), "recnum");
												MyFlds[2] = Cls;
												ReportUtilities.Rpt_Usg_Str("payrec*paygrp,payrec*wrkcls", RptLns[7], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
												ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[8], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
												headerPrinted = true;
											}
											MyFlds[1] = payAdd.DeductionRecord.ToString() + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcnme", payAdd.DeductionRecord.ToString(), "recnum");
											// Slots 2 through 7 are cleared so that a column with
											// no amount prints blank instead of showing the
											// previous add's values.
											for (int fld = 2; fld <= 7; fld++)
											{
												MyFlds[fld] = string.Empty;
											}
											if (regularAmount > 0)
											{
												MyFlds[2] = MBString.Str_Fmt_Num(payAdd.RegularAddRate);
												MyFlds[3] = MBString.Str_Fmt_Num(regularAmount);
											}
											if (overtimeAmount > 0)
											{
												MyFlds[4] = MBString.Str_Fmt_Num(payAdd.OvertimeAddRate);
												MyFlds[5] = MBString.Str_Fmt_Num(overtimeAmount);
											}
											if (premiumAmount > 0)
											{
												MyFlds[6] = MBString.Str_Fmt_Num(payAdd.PremiumAddRate);
												MyFlds[7] = MBString.Str_Fmt_Num(premiumAmount);
											}
											regularAddTotal = regularAddTotal + regularAmount;
											overtimeAddTotal = overtimeAddTotal + overtimeAmount;
											premiumAddTotal = premiumAddTotal + premiumAmount;
											ReportUtilities.Rpt_Usg_Str("payrec*paynme,payrec*regrte,payrec*regamt,payrec*ovtrte,payrec*ovtamt,payrec*prmrte,payrec*prmamt", RptLns[9], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
										}
									}
								}
								// The subtotal prints only when more than one add line printed,
								// because a single line already shows its own amounts.
								if (addLineCount > 1)
								{
									if (regularAddTotal > 0 || overtimeAddTotal > 0 || premiumAddTotal > 0)
									{
										ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[10], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
										MyFlds[1] = MBString.Str_Fmt_Num(regularAddTotal);
										MyFlds[2] = MBString.Str_Fmt_Num(overtimeAddTotal);
										MyFlds[3] = MBString.Str_Fmt_Num(premiumAddTotal);
										ReportUtilities.Rpt_Usg_Str("payrec*regamt,payrec*ovtamt,payrec*prmamt", RptLns[11], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
									}
								}

								// Fringe benefits
								var fringeByDeduction = efbObjects.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);
								headerPrinted = false;
								decimal fringeTotal = 0;
								foreach (var fringeGroup in fringeByDeduction)
								{
									decimal benefitAmount = 0;
									int deductionRecord = 0;
									// Grouping by deduction record and filtering by pay group make
									// every entry in a group share these values, so keeping the
									// last entry's values is enough.
									decimal benefitPayGroup = 0;
									foreach (EmployeeFringeBenefitHours efb in fringeGroup)
									{
										benefitPayGroup = efb.PayGroup;
										deductionRecord = efb.DeductionRecord;
										benefitAmount = benefitAmount + efb.BenefitAmount;
									}
									if (benefitAmount > 0)
									{
										if (!headerPrinted)
										{
											// The fringe heading prints templates 1 and 12, then
											// the pay group line from template 7, then template
											// 13, once per pay group.
											ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[1], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
											ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[12], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
											MyFlds[1] = benefitPayGroup.ToString() + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "grpnme", benefitPayGroup.ToString(), "recnum");
											MyFlds[2] = Cls;
											ReportUtilities.Rpt_Usg_Str("payrec*paygrp,payrec*wrkcls", RptLns[7], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
											ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[13], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
											headerPrinted = true;
										}
										// The payded bnftyp field selects the label. A value
										// outside 1 through 12 leaves the name blank.
										int benefitType = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "bnftyp", deductionRecord.ToString(), "recnum"));
										MyFlds[1] = deductionRecord.ToString();
										MyFlds[2] = string.Empty;
										string benefitName = string.Empty;
										switch (benefitType)
										{
										case 1:
											benefitName = "Vacation";
											break;
										case 2:
											benefitName = "Pension";
											break;
										case 3:
											benefitName = "Health";
											break;
										case 4:
											benefitName = "Other";
											break;
										case 5:
											benefitName = "Apprenticeship";
											break;
										case 6:
											benefitName = "Disability";
											break;
										case 7:
											benefitName = "Dental Insurance";
											break;
										case 8:
											benefitName = "Holiday";
											break;
										case 9:
											benefitName = "Life Insurance";
											break;
										case 10:
											benefitName = "Travel/Subsistence";
											break;
										case 11:
											benefitName = "Training";
											break;
										case 12:
											benefitName = "Supplemental Unemployment";
											break;
										}
										MyFlds[2] = benefitName;
										MyFlds[3] = MBString.Str_Fmt_Num(benefitAmount);
										ReportUtilities.Rpt_Usg_Str("payrec*dedrcd,payrec*frgnme,payrec*frgamt", RptLns[14], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
										fringeTotal = fringeTotal + benefitAmount;
									}
								}
								// The fringe total prints even when only one benefit line was
								// printed.
								if (fringeTotal > 0)
								{
									ReportUtilities.Rpt_Wid_Orp("15,17", RptLns, GlobalValues.RptHdr, ref Ard, ref Lnn);
									ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[15], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
									MyFlds[1] = MBString.Str_Fmt_Num(fringeTotal);
									ReportUtilities.Rpt_Usg_Str("payrec*frgamt", RptLns[16], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
								}
							}

							// Other deductions
							if (dicPayrollDeductions.Count > 0)
							{
								ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[1], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[2], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
								decimal otherTotal = 0;
								foreach (KeyValuePair<int, decimal> deduction in dicPayrollDeductions)
								{
									MyFlds[1] = deduction.Key.ToString() + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcnme", deduction.Key.ToString(), "recnum");
									MyFlds[2] = MBString.Str_Fmt_Num(deduction.Value);
									otherTotal = otherTotal + deduction.Value;
									ReportUtilities.Rpt_Usg_Str("payrec*othnme,payrec*othamt", RptLns[3], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
								}
								ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref Ard, ref Lnn);
								ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[4], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
								MyFlds[1] = MBString.Str_Fmt_Num(otherTotal);
								ReportUtilities.Rpt_Usg_Str("payrec*othamt", RptLns[5], MyFlds, ref Ard, ref Lnn, ref GlobalValues.RptHdr);
							}
						}
						if (Lfp != Msg1)
						{ 
							ReportUtilities.Rpt_End_Rpt(ref Ard);
							GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
							Ard = GlobalValues.RptHdr;
							Lnn = Total1; 
						}
					}
					// Jobs are separated by a page break, but the last job is not.
					if (myJobRecFromDb.Count != counter)
					{ 
						ReportUtilities.Rpt_End_Rpt(ref Ard);
						GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
						Ard = GlobalValues.RptHdr;
						Lnn = Total1; 
					}
				}
				// Any remaining output is ended here, which covers the final page that the loops
				// leave open.
				if (Ard.Length > 0)
				{
					ReportUtilities.Rpt_End_Rpt(ref Ard);
				}
			}
			catch (CustomErrorException cee)
			{
				throw cee;
			}
			catch (NoRecordsFoundException nrfe)
			{
				throw nrfe;
			}
			catch (Exception ex)
			{
				// Other exceptions are wrapped with the method name, and only their message is
				// kept.
				throw new CustomErrorException("Error in Rpt05010661. " + ex.Message);
			}
	
		}

		/// <summary>
		/// Entries are appended to efbObjects; the list is never cleared here. A PayGrp of zero or
		/// less, or an override flag other than "Y", hands the work to
		/// PopulateEmployeeFringeBenefitsFromEmployee.
		/// </summary>
		public static void PopulateEmployeeFringeBenefits(decimal PayGrp, decimal EmpNum, decimal regularHours, decimal overtimeHours, decimal premiumHours, ref List<EmployeeFringeBenefitHours> efbObjects)
		{ 
			#region local variables
			string MyQry1 = string.Empty;
			int[] fb5 = new int[11];
			string[] MyArr1 = new string[3];
			string[] ar29 = new string[11];
			string MyActl = string.Empty, Earn = string.Empty;
			int Pfl = 0, FB3 = 0, At29 = 0, Result1 = 0, RhEdt = 0, Sn48 = 0;
			decimal FB1 = 0, Sn49 = 0;

			#endregion
			if (PayGrp > 0)
			{
				if (CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "ovrrde", PayGrp.ToString(), "recnum") == "Y")
				{
					MyActl = "benfit.dednum,benfit.dedrte";
					// Each row yields the deduction number in MyArr1[1] and the rate in MyArr1[2].
					// Dbs_Opn_Qry returns nonzero while a row is available, Dbs_Nxt_Qry moves to
					// the next row, and Dbs_Cls_Qry closes the query after the loop.
					MyQry1 = "Select " + MyActl + " from benfit Where paygrp = " + PayGrp.ToString();
					Result1 = CBFunctions.Dbs_Opn_Qry(Pfl, DataFunctions.GetDataPath(), MyQry1, MyArr1, ref MyActl, ref FB3, ref fb5, ref ar29, ref At29);
					// The full hours total is passed to every call, whichever portion of the hours
					// that call uses.
					decimal HoursWorked = regularHours + overtimeHours + premiumHours;
					while (Result1 != 0)
					{
						FB1 = MBString.Str_Num_Val(MyArr1[1]);
						// Both payded fields come back in one string separated by tabs. The first
						// becomes RhEdt and the second becomes Sn48.
						Earn = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp,clcmth", FB1.ToString(), "recnum");
						RhEdt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Earn, "\t")); // payded type
						Sn48 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Earn, "\t")); // payded calc type

						// Only deduction records whose first field is 3 add entries, and all other
						// records are skipped.
						if (RhEdt == 3)
						{ 
							// Each calc code chooses which hours to pass and the multiplier. For
							// example, code 15 with 40 regular, 5 overtime and 2 premium hours
							// adds three entries: 40 at 1, 5 at 1.5 and 2 at 2. Code 8 adds one
							// entry even when every hour count is zero, and codes not listed add
							// nothing.
							switch (Sn48)
							{
							case 8: // Once
								Sn49 = 1;
								AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), regularHours + overtimeHours + premiumHours, Sn49, HoursWorked, ref efbObjects);
								break;
							case 9: // Flat
								if (regularHours > 0)
								{
									Sn49 = 1;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), regularHours, Sn49, HoursWorked, ref efbObjects);
								}
								break;
							case 12: // Overtime Only
								if (overtimeHours + premiumHours > 0)
								{
									Sn49 = 1;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), overtimeHours + premiumHours, Sn49, HoursWorked, ref efbObjects);
								}
								break;
							case 13: // 1.5 / 2
								if (overtimeHours > 0)
								{
									Sn49 = 1.5m;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), overtimeHours, Sn49, HoursWorked, ref efbObjects);
								}
								if (premiumHours > 0)
								{
									Sn49 = 2;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), premiumHours, Sn49, HoursWorked, ref efbObjects);
								}
								break;
							case 14: // 1 / 1.5
								if (regularHours > 0)
								{
									Sn49 = 1;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), regularHours, Sn49, HoursWorked, ref efbObjects);
								}
								if (overtimeHours + premiumHours > 0)
								{
									Sn49 = 1.5m;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), overtimeHours + premiumHours, Sn49, HoursWorked, ref efbObjects);
								}
								break;
							case 15: // 1 /1.5 / 2
								if (regularHours > 0)
								{
									Sn49 = 1;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), regularHours, Sn49, HoursWorked, ref efbObjects);
								}
								if (overtimeHours > 0)
								{
									Sn49 = 1.5m;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), overtimeHours, Sn49, HoursWorked, ref efbObjects);
								}
								if (premiumHours > 0)
								{
									Sn49 = 2;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), premiumHours, Sn49, HoursWorked, ref efbObjects);
								}
								break;
							case 16: // 1 / 2
								if (regularHours > 0)
								{
									Sn49 = 1;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), regularHours, Sn49, HoursWorked, ref efbObjects);
								}
								if (overtimeHours + premiumHours > 0)
								{
									Sn49 = 2;
									AddEmployeeFringeBenefit(PayGrp, FB1, MBString.Str_Num_Val(MyArr1[2]), overtimeHours + premiumHours, Sn49, HoursWorked, ref efbObjects);
								}
								break;
							default:
								break;
							}
						}
						// The next row is fetched whatever the record type, so skipped rows do not
						// stop the loop.
						Result1 = CBFunctions.Dbs_Nxt_Qry(Pfl, MyArr1, MyActl, FB3, fb5, ar29);
					}
					Result1 = CBFunctions.Dbs_Cls_Qry(ref FB3, ar29);
				}
				else
				{
					PopulateEmployeeFringeBenefitsFromEmployee(EmpNum, regularHours, overtimeHours, premiumHours, ref efbObjects);
				}
			}
			else
			{
				PopulateEmployeeFringeBenefitsFromEmployee(EmpNum, regularHours, overtimeHours, premiumHours, ref efbObjects);
			}
		}
		#endregion
	}
}
