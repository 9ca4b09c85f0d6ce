/*
 * Works out payroll amounts for each payroll record and chooses which records to process.
 * Clc_Non_Tax goes through the 1-based ClcPrp calculations and fills DedAmt with one amount per
 * calculation. Along the way it updates the per-line TtlSub subtotals and, when posting is
 * enabled, adds entries to the PstAct/PstAmt/NumPst arrays. Clc_Net_Pay rounds the DedAmt entries
 * in place and totals them into net, deduction and addition figures. DedAmt is the state these two
 * share. Clc_Rcd_Lst builds a PayRec query from the form's filter boxes, asks the user to confirm
 * the count, and returns the matching record numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_3 : VbxForm
	{
		/// <summary>
		/// Starts net and display net at gross and then applies each calculation by ClcTyp. For
		/// example, gross 1000 with a type 1 amount of 50 (DspInc 1) and a type 2 amount of 20
		/// gives TtlNet 970, DspNet 1020, TtlDed 50 and TtlAdd 20.
		/// </summary>
		private void Clc_Net_Pay(decimal TtlGrs, ref decimal TtlNet, ref decimal TtlDed, ref decimal TtlAdd, ClcAry[] ClcPrp, decimal[] DedAmt, ref decimal DspNet)
		{
			DspNet = TtlGrs;
			TtlNet = TtlGrs;
			TtlDed = 0.0m;
			TtlAdd = 0.0m;
			// Index 0 is never read; the upper bound is inclusive, so ClcPrp and DedAmt must share
			// the same bounds.
			for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++)
			{
				// The rounded value is written back into the caller's DedAmt, so later users of
				// the array see two-decimal amounts.
				DedAmt[i] = MBNumber.Rnd_Num(DedAmt[i], 2);
				switch (ClcPrp[i].ClcTyp)
				{
				case 1:
					TtlDed = TtlDed + DedAmt[i];
					// A nonzero DspInc keeps this deduction out of the displayed net, though it
					// still lowers TtlNet.
					if (ClcPrp[i].DspInc == 0)
					{
						DspNet -= DedAmt[i];
					}
					TtlNet -= DedAmt[i];
					continue;
				case 2:
				{
					DspNet += DedAmt[i];
					TtlNet += DedAmt[i];
					TtlAdd += DedAmt[i];
					continue;
				}
				case 4:
					// Only type 4 reaches the shared lines below; every other case leaves through
					// continue.
					break;
				default:
					continue;
				}
				// A type 4 amount counts in both TtlDed and TtlAdd and leaves both net figures
				// unchanged.
				TtlDed = TtlDed + DedAmt[i];
				TtlAdd += DedAmt[i];
			}
		}
		/// <summary>
		/// Returns -1 as soon as a spread-cost or debit-account step fails, leaving DedAmt, TtlSub
		/// and the posting arrays partly updated; otherwise returns 0.
		/// </summary>
		private int Clc_Non_Tax(Transaction transaction, PayrollRecord payRecord, Employee empRecord, List<ZalriRix.BusinessObjects.GL.LedgerAccount> payrollAccounts, List<LocalPayrollTax> localPayrollTaxes, List<decimal> wipJobs, List<PayGroup> payGroups, List<PayGroupBenefit> groupBenefits, ClcAry[] ClcPrp, List<EmployeeQuarterToDate> QtdDta, decimal[] DedEmr, string[] DedOvr, decimal[] DedAmt, decimal[] LinCst, int LnmPst, decimal vacationPayout, decimal TtlGrs, TcdLin[] LinDta, decimal[] LinGrs, decimal[,] TtlSub, decimal[] RegGrs, int Admin, decimal RcdNbr, decimal Emp, ref string[] PstAct, ref decimal[] PstAmt, ref int NumPst, string Chkdt, decimal MedQtr, decimal MedWge, decimal PosDp, decimal JobAc, decimal EqpAc, decimal OthAc, decimal TtlHrs, int NumDys, decimal[] CmpGrs, decimal[] LinVacPayout, List<StateSickHours> EmployeeStateSickHours, List<StateSickHoursTaken> PayrollRecordStateSickHoursTaken)
		{
			decimal debitAccount = 0.0m;
			int postIndex = 0;
			decimal postAccount = 0.0m;
			decimal postAmount = 0.0m;
			decimal hoursAmount = 0.0m;
			decimal baseRate = 0.0m;
			decimal cappedWages = 0.0m;
			int lineNumber = 0;
			decimal wageBase = 0.0m;
			int basedOnIndex = 0;
			int basedOnRecord = 0;
			int empOption = 0;
			int empActive = 0;
			decimal empAmount = 0.0m;
			decimal empLimit = 0.0m;
			decimal empBenefit = 0.0m;
			decimal empMax = 0.0m;
			decimal empRate = 0.0m;
			decimal amount = 0.0m;
			decimal spreadAmount = 0.0m;
			// This buffer is shared by every Clc_Spd_Cst call within one run of this method.
			decimal[] spreadCost = new decimal[LinGrs.Length];
			// Vacation payout is removed from the gross passed to Clc_Spd_Cst, while Vfy_Max and
			// Clc_Tax still receive the full TtlGrs.
			decimal ttlCalculationGross = TtlGrs - vacationPayout;
			string recordTaxState = payRecord.TaxState.ToUpper();
			int cnt = 1;
			while (cnt <= ClcPrp.GetUpperBound(0))
			{
				// Only TaxTyp -1, 0 and 16 to 19 are handled in every edition. TaxTyp 22 and 23
				// are handled only in the Trial edition, TaxTyp 10 only in Corporate, and TaxTyp 6
				// with ClcMth 1 only in Corporate; all other calculations are skipped.
				if (ClcPrp[cnt].TaxTyp == -1 || ClcPrp[cnt].TaxTyp == 0 || (ClcPrp[cnt].TaxTyp > 15 && ClcPrp[cnt].TaxTyp < 20) || ((ClcPrp[cnt].TaxTyp == 22 || ClcPrp[cnt].TaxTyp == 23) && AppInit.GateKeeper.GetProductEdition() == ProductEdition.Trial) || (ClcPrp[cnt].TaxTyp == 10 && AppInit.GateKeeper.GetProductEdition() == ProductEdition.Corporate) || (ClcPrp[cnt].TaxTyp == 6 && ClcPrp[cnt].ClcMth == 1 && AppInit.GateKeeper.GetProductEdition() == ProductEdition.Corporate))
				{
					string overrideFlag = DedOvr[cnt];
					// With the "Y" override, the employer amount in DedEmr is used as given, with
					// no employee read and no maximum check, and is then spread and taxed.
					if (overrideFlag == "Y")
					{
						amount = DedEmr[cnt];
						DedAmt[cnt] = amount;
						if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[cnt].ClcTyp, ClcPrp[cnt].DbtOvh, ClcPrp[cnt].DbtAdm, LnmPst, amount, ttlCalculationGross, LinDta, LinGrs, Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ClcPrp[cnt].DbtAct, ClcPrp[cnt].DbtShp, PosDp, JobAc, EqpAc, OthAc, 0m, ref spreadAmount, spreadCost) == -1)
						{
							return -1;
						}
						Clc_Tax(LnmPst, TtlHrs, amount, TtlSub, LinDta, ClcPrp[cnt], CmpGrs, LinGrs, TtlGrs);
					}
					else if (AppInit.GateKeeper.GetProductEdition() != ProductEdition.Corporate || ClcPrp[cnt].TaxSte.Length <= 0 || !(ClcPrp[cnt].TaxSte != recordTaxState))
					{
						// Red_Emp loads this employee's rate, maximums, benefit, limit, amount,
						// active flag and option for the calculation; an active flag of -1 is what
						// the branches below treat as active.
						Red_Emp(transaction, payRecord, QtdDta, RcdNbr, ClcPrp[cnt].RecNum, ref empRate, ref empMax, ref empBenefit, ref empLimit, ref empAmount, ref empActive, ref empOption);
						bool lineMethod = false;
						// Methods 7, 10, 11 and 18 give one record-level amount each. The listed
						// line methods set lineMethod so the amount is built per timecard line.
						// Any other method adds nothing.
						int clcMth = ClcPrp[cnt].ClcMth;
						switch (clcMth)
						{
						case 7:
							// Method 7 takes a percentage of another calculation's amount, found
							// by its record number. The DedAmt value used is the one at this
							// moment, so a calculation later in ClcPrp has not been recomputed
							// yet. For example, a based-on amount of 200 at rate 5 gives 10 before
							// caps.
							if (empActive == -1 && ClcPrp[cnt].BsdDed > 0)
							{
								basedOnRecord = ClcPrp[cnt].BsdDed;
								basedOnIndex = Sch_RecNum(ClcPrp, basedOnRecord);
								// A search result of 0 or less means the based-on calculation is
								// not in ClcPrp, and nothing is computed.
								if (basedOnIndex > 0)
								{
									wageBase = DedAmt[basedOnIndex];
									Wge_Max(transaction, lineNumber, ClcPrp[cnt].MaxTyp, empMax, Emp, Chkdt, MedQtr, MedWge, wageBase, ref cappedWages);
									amount = cappedWages * empRate / 100m;
									Vfy_Max(transaction, TtlGrs, empMax, ref amount, empLimit, empAmount, DedAmt[cnt], ClcPrp[cnt].MaxTyp, Emp, Chkdt, ClcPrp[cnt].RecNum);
									DedAmt[cnt] = amount;
									if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[cnt].ClcTyp, ClcPrp[cnt].DbtOvh, ClcPrp[cnt].DbtAdm, LnmPst, amount, ttlCalculationGross, LinDta, LinGrs, Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ClcPrp[cnt].DbtAct, ClcPrp[cnt].DbtShp, PosDp, JobAc, EqpAc, OthAc, 0m, ref spreadAmount, spreadCost) == -1)
									{
										return -1;
									}
									Clc_Tax(LnmPst, TtlHrs, amount, TtlSub, LinDta, ClcPrp[cnt], CmpGrs, LinGrs, TtlGrs);
								}
							}
							break;
						case 10:
							if (empActive == -1)
							{
								// Method 10 is a daily rate; a rate of 3 over 10 days gives 30
								// before Vfy_Max.
								amount = empRate * NumDys;
								Vfy_Max(transaction, TtlGrs, empMax, ref amount, empLimit, empAmount, DedAmt[cnt], ClcPrp[cnt].MaxTyp, Emp, Chkdt, ClcPrp[cnt].RecNum);
								DedAmt[cnt] = amount;
								if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[cnt].ClcTyp, ClcPrp[cnt].DbtOvh, ClcPrp[cnt].DbtAdm, LnmPst, amount, ttlCalculationGross, LinDta, LinGrs, Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ClcPrp[cnt].DbtAct, ClcPrp[cnt].DbtShp, PosDp, JobAc, EqpAc, OthAc, 0m, ref spreadAmount, spreadCost) == -1)
								{
									return -1;
								}
								Clc_Tax(LnmPst, TtlHrs, amount, TtlSub, LinDta, ClcPrp[cnt], CmpGrs, LinGrs, TtlGrs);
							}
							break;
						case 11:
							// Method 11 is a flat rate per record and is skipped for records with
							// PayType 2.
							if (empActive == -1 && payRecord.PayType != 2)
							{
								amount = empRate;
								Vfy_Max(transaction, TtlGrs, empMax, ref amount, empLimit, empAmount, DedAmt[cnt], ClcPrp[cnt].MaxTyp, Emp, Chkdt, ClcPrp[cnt].RecNum);
								DedAmt[cnt] = amount;
								if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[cnt].ClcTyp, ClcPrp[cnt].DbtOvh, ClcPrp[cnt].DbtAdm, LnmPst, amount, ttlCalculationGross, LinDta, LinGrs, Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ClcPrp[cnt].DbtAct, ClcPrp[cnt].DbtShp, PosDp, JobAc, EqpAc, OthAc, 0m, ref spreadAmount, spreadCost) == -1)
								{
									return -1;
								}
								Clc_Tax(LnmPst, TtlHrs, amount, TtlSub, LinDta, ClcPrp[cnt], CmpGrs, LinGrs, TtlGrs);
							}
							break;
						case 18:
							if (empActive == -1)
							{
								// Method 18 takes the employer amount from DedEmr but, unlike the
								// override path, still passes it through Vfy_Max.
								amount = DedEmr[cnt];
								Vfy_Max(transaction, TtlGrs, empMax, ref amount, empLimit, empAmount, DedAmt[cnt], ClcPrp[cnt].MaxTyp, Emp, Chkdt, ClcPrp[cnt].RecNum);
								DedAmt[cnt] = amount;
								if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[cnt].ClcTyp, ClcPrp[cnt].DbtOvh, ClcPrp[cnt].DbtAdm, LnmPst, amount, ttlCalculationGross, LinDta, LinGrs, Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ClcPrp[cnt].DbtAct, ClcPrp[cnt].DbtShp, PosDp, JobAc, EqpAc, OthAc, 0m, ref spreadAmount, spreadCost) == -1)
								{
									return -1;
								}
								Clc_Tax(LnmPst, TtlHrs, amount, TtlSub, LinDta, ClcPrp[cnt], CmpGrs, LinGrs, TtlGrs);
							}
							break;
						case 1:
						case 3:
						case 4:
						case 5:
						case 8:
						case 9:
						case 12:
						case 13:
						case 14:
						case 15:
						case 16:
						case 19:
							lineMethod = true;
							break;
						}
						// Line methods run only when LnmPst is nonzero.
						if (lineMethod && LnmPst != 0)
						{
							if (empActive == -1)
							{
								Red_Emp(transaction, payRecord, QtdDta, RcdNbr, ClcPrp[cnt].RecNum, ref empRate, ref empMax, ref empBenefit, ref empLimit, ref empAmount, ref empActive, ref empOption);
							}
							else
							{
								// An inactive employee's rate becomes zero, but Red_Bft can still
								// supply a pay-group rate per line when BenOvr is 1.
								empRate = 0m;
							}
							// baseRate keeps the employee rate so each line starts from it, not
							// from the previous line's pay-group override.
							baseRate = empRate;
							int dta = 1;
							while (dta <= LinDta.GetUpperBound(0))
							{
								bool stateMatches = false;
								// stateMatches is read only by method 19. For a type 5 calculation
								// tied to a state, it is true when the calculation's local tax
								// district is in that state, or when the line has no local tax and
								// the record's state matches.
								if (ClcPrp[cnt].ClcTyp == 5 && ClcPrp[cnt].TaxSte.Length > 0)
								{
									// SingleOrDefault throws if more than one district shares this
									// number.
									LocalPayrollTax localPayrollTax = localPayrollTaxes.SingleOrDefault((LocalPayrollTax lpt) => lpt.DistrictNumber == ClcPrp[cnt].LocTax);
									if (localPayrollTax != null && localPayrollTax.TaxState.ToUpper() == ClcPrp[cnt].TaxSte.ToUpper())
									{
										stateMatches = true;
									}
									else if (LinDta[dta].LocTax == 0 && payRecord.TaxState.ToUpper() == ClcPrp[cnt].TaxSte.ToUpper())
									{
										stateMatches = true;
									}
								}
								empRate = baseRate;
								if (ClcPrp[cnt].BenOvr == 1)
								{
									Red_Bft(transaction, payGroups, groupBenefits, LinDta[dta].PayGrp, ClcPrp[cnt].RecNum, ClcPrp[cnt].ClcNme, empBenefit, ref empRate);
								}
								// Lines that end up with a zero rate add nothing to DedAmt or
								// TtlSub.
								if (Math.Abs(empRate) > 0m)
								{
									amount = 0m;
									lineNumber = LinDta[dta].LinNum;
									// Percentage methods (1, 3, 4, 5) apply the rate to a wage
									// base capped by Wge_Max. Hour methods multiply line hours by
									// the rate, with a multiplier chosen by SystemPayType. For
									// example, method 13 with 4 hours of pay type 2 at rate 2
									// gives an amount of 12 and a hoursAmount of 8.
									switch (ClcPrp[cnt].ClcMth)
									{
									case 1:
										// In Corporate, TaxTyp 6 leaves the line's vacation payout
										// out of the wage base.
										if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Corporate && ClcPrp[cnt].TaxTyp == 6)
										{
											wageBase = LinGrs[lineNumber] - LinVacPayout[lineNumber];
										}
										else
										{
											wageBase = LinGrs[lineNumber];
										}
										Wge_Max(transaction, lineNumber, ClcPrp[cnt].MaxTyp, empMax, Emp, Chkdt, MedQtr, MedWge, wageBase, ref cappedWages);
										amount = cappedWages * empRate / 100m;
										break;
									case 3:
										// Method 3 adds the line's TtlSub column 1 to its gross
										// before the cap.
										wageBase = LinGrs[lineNumber] + TtlSub[lineNumber, 1];
										Wge_Max(transaction, lineNumber, ClcPrp[cnt].MaxTyp, empMax, Emp, Chkdt, MedQtr, MedWge, wageBase, ref cappedWages);
										amount = cappedWages * empRate / 100m;
										break;
									case 4:
									{
										int payType = LinDta[dta].SystemPayType;
										// Method 4 counts only lines of pay type 1 or 4 to 6;
										// method 9 uses the same filter for hours.
										if (payType == 1 || (payType >= 4 && payType <= 6))
										{
											wageBase = LinGrs[lineNumber];
											Wge_Max(transaction, lineNumber, ClcPrp[cnt].MaxTyp, empMax, Emp, Chkdt, MedQtr, MedWge, wageBase, ref cappedWages);
											amount = cappedWages * empRate / 100m;
										}
										break;
									}
									case 5:
										wageBase = RegGrs[lineNumber];
										Wge_Max(transaction, lineNumber, ClcPrp[cnt].MaxTyp, empMax, Emp, Chkdt, MedQtr, MedWge, wageBase, ref cappedWages);
										amount = cappedWages * empRate / 100m;
										break;
									case 8:
										amount = LinDta[dta].HrsWrk * empRate;
										break;
									case 9:
									{
										int payType = LinDta[dta].SystemPayType;
										if (payType == 1 || (payType >= 4 && payType <= 6))
										{
											amount = LinDta[dta].HrsWrk * empRate;
										}
										break;
									}
									case 12:
									{
										int payType = LinDta[dta].SystemPayType;
										// Method 12 counts only pay types 2 and 3, at a multiplier
										// of 1.
										if (payType == 2 || payType == 3)
										{
											amount = LinDta[dta].HrsWrk * empRate * 1m;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
										}
										break;
									}
									case 13:
									{
										int payType = LinDta[dta].SystemPayType;
										switch (payType)
										{
										case 2:
											amount = LinDta[dta].HrsWrk * empRate * 1.5m;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										case 3:
											amount = LinDta[dta].HrsWrk * empRate * 2m;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										}
										break;
									}
									case 14:
									{
										int payType = LinDta[dta].SystemPayType;
										switch (payType)
										{
										case 1:
										case 4:
										case 5:
										case 6:
											amount = LinDta[dta].HrsWrk * empRate;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										case 2:
										case 3:
											amount = LinDta[dta].HrsWrk * empRate * 1.5m;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										}
										break;
									}
									case 15:
									{
										int payType = LinDta[dta].SystemPayType;
										switch (payType)
										{
										case 1:
										case 4:
										case 5:
										case 6:
											amount = LinDta[dta].HrsWrk * empRate;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										case 2:
											amount = LinDta[dta].HrsWrk * empRate * 1.5m;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										case 3:
											amount = LinDta[dta].HrsWrk * empRate * 2m;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										}
										break;
									}
									case 16:
									{
										int payType = LinDta[dta].SystemPayType;
										switch (payType)
										{
										case 1:
										case 4:
										case 5:
										case 6:
											amount = LinDta[dta].HrsWrk * empRate;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										case 2:
										case 3:
											amount = LinDta[dta].HrsWrk * empRate * 2m;
											hoursAmount = LinDta[dta].HrsWrk * empRate;
											break;
										}
										break;
									}
									case 19:
									{
										// A state-bound type 5 calculation skips lines whose state
										// did not match, and only pay types 1 to 3 and 7 earn this
										// amount.
										if (ClcPrp[cnt].ClcTyp == 5 && ClcPrp[cnt].TaxSte.Length != 0 && !stateMatches)
										{
											break;
										}
										int payType = LinDta[dta].SystemPayType;
										if ((payType < 1 || payType > 3) && payType != 7)
										{
											break;
										}
										amount = LinDta[dta].HrsWrk * empRate;
										// When the employee has a state record with a positive
										// accrual maximum, the amount is capped at
										// AccrualMax_Total minus HoursBanked minus the amount
										// already earned on earlier lines, plus the hours taken on
										// this record in that state. For example, a maximum of 40,
										// 30 banked, 4 earned and 2 taken leaves 8, so a line
										// worth 10 is cut to 8; a negative remainder becomes 0.
										StateSickHours stateSickHours = EmployeeStateSickHours.Find((StateSickHours e) => e.State == ClcPrp[cnt].TaxSte);
										if (stateSickHours != null && stateSickHours.AccrualMax_Total > 0m)
										{
											List<StateSickHoursTaken> list = PayrollRecordStateSickHoursTaken.FindAll((StateSickHoursTaken e) => e.State == ClcPrp[cnt].TaxSte);
											decimal hoursTaken = 0m;
											foreach (StateSickHoursTaken stateSickHoursTaken in list)
											{
												hoursTaken += stateSickHoursTaken.HoursTaken;
											}
											decimal remaining = stateSickHours.AccrualMax_Total - stateSickHours.HoursBanked - DedAmt[cnt] + hoursTaken;
											if (amount > remaining)
											{
												amount = remaining;
												if (amount < 0m)
												{
													amount = 0m;
												}
											}
										}
										break;
									}
									}
									// Vfy_Max receives the running DedAmt total, so the limits
									// apply across all lines, not to each line alone.
									Vfy_Max(transaction, TtlGrs, empMax, ref amount, empLimit, empAmount, DedAmt[cnt], ClcPrp[cnt].MaxTyp, Emp, Chkdt, ClcPrp[cnt].RecNum);
									int clcTyp = ClcPrp[cnt].ClcTyp;
									// A type 1 amount is taken out of the line subtotals by
									// Ded_Frm_Grs. TaxTyp 19 with LocTax 1 also adds it to column
									// 12, both on the line and on row 0, which holds the totals.
									if (clcTyp == 1)
									{
										Ded_Frm_Grs(lineNumber, TtlSub, amount, ClcPrp[cnt].TaxTyp, ClcPrp[cnt].SscTax, ClcPrp[cnt].MedElnetia, ClcPrp[cnt].FedTax, ClcPrp[cnt].FtaTax, ClcPrp[cnt].SteTax, ClcPrp[cnt].SteUnp, ClcPrp[cnt].SteDsb, ClcPrp[cnt].WkrCmp, ClcPrp[cnt].LibIns, ClcPrp[cnt].LocTax, CmpGrs);
										if (ClcPrp[cnt].TaxTyp == 19 && ClcPrp[cnt].LocTax == 1)
										{
											TtlSub[lineNumber, 12] += amount;
											TtlSub[0, 12] += amount;
										}
									}
									else if (clcTyp >= 2 && clcTyp <= 4)
									{
										// Types 2 to 4 are added to the line subtotals; any state
										// tax, unemployment or disability flag also adds the
										// amount to column 11 on the line and on row 0.
										Add_Ded_Cst(lineNumber, TtlSub, ClcPrp[cnt].ClcMth, LinDta[dta].SystemPayType, amount, hoursAmount, ClcPrp[cnt].SscTax, ClcPrp[cnt].MedElnetia, ClcPrp[cnt].FedTax, ClcPrp[cnt].FtaTax, ClcPrp[cnt].SteTax, ClcPrp[cnt].SteUnp, ClcPrp[cnt].SteDsb, ClcPrp[cnt].WkrCmp, ClcPrp[cnt].LibIns, ClcPrp[cnt].LocTax, CmpGrs);
										if (ClcPrp[cnt].SteTax == 1 || ClcPrp[cnt].SteUnp == 1 || ClcPrp[cnt].SteDsb == 1)
										{
											TtlSub[lineNumber, 11] += amount;
											TtlSub[0, 11] += amount;
										}
										// Ledger postings are built only when the third Trial
										// check box is ticked. The posting account comes from the
										// line's job or equipment, and a failed debit-account
										// lookup reports the record and stops computing.
										if (Trial[2].Checked)
										{
											postAmount = amount;
											postIndex = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[dta].JobNum, LinDta[dta].EqpNum, ref postAccount, JobAc, EqpAc, OthAc);
											if (Clc_Fnd_Dbt(transaction, payrollAccounts, postIndex, Emp, LinDta[dta].dptmnt, ref debitAccount, LinCst, postAmount, lineNumber, ClcPrp[cnt].DbtAct, ClcPrp[cnt].DbtShp, ClcPrp[cnt].DbtOvh, ClcPrp[cnt].DbtAdm, ref postAccount, PosDp, LinDta[dta].JobNum) == -1)
											{
												transaction.AddMessage("8CD42EF9-72DC-4833-A8A4-582F40280E6B¦" + RcdNbr, "Unable to compute record# " + RcdNbr + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
												return -1;
											}
											Ttl_Pst(postAmount, postAccount, debitAccount, ref PstAct, ref PstAmt, ref NumPst);
										}
									}
									// Line amounts add onto DedAmt[cnt], and that running total is
									// what later lines' Vfy_Max and sick-hour cap read.
									DedAmt[cnt] += amount;
								}
								dta++;
							}
						}
					}
				}
				cnt++;
			}
			return 0;
		}
		/// <summary>
		/// Returns the record numbers, each followed by a tab, and their count in RcdCnt. It
		/// returns an empty string (RcdCnt 0 where set) on a bad date, when no records match, or
		/// when the user cancels. Computing selects Status 1 and undoing selects Status 2.
		/// </summary>
		public string Clc_Rcd_Lst(ref int RcdCnt, bool isUncompute = false)
		{
			string message = string.Empty;
			StringBuilder recordList = new StringBuilder();
			recordList.Append(string.Empty);
			string pickText = string.Empty;
			string sql = string.Empty;
			string fieldName = string.Empty;
			RcdCnt = 0;
			int status = 1;
			if (isUncompute)
			{
				status = 2;
			}
			fieldName = "payrec.recnum";
			// Only pay types below 3, or 7, are selected.
			sql = "Select " + fieldName + " From PayRec Where (PayTyp < 3 Or PayTyp = 7) And Status = " + status.ToString();

			// After it parses as a date, the pay period text is inserted as typed, trimmed and
			// wrapped in # delimiters.
			if (Text1[1].Text.TrimStart(Array.Empty<char>()).Length > 0)
			{
				DateTime payPeriod;
				if (!DateTime.TryParse(Text1[1].Text, out payPeriod))
				{
					MBMessageBox.mbMsgBox("Invalid pay period date.", 64, "");
					return string.Empty;
				}
				sql = sql + " And PayRec.PayPrd = #" + Text1[1].Text.Trim() + "#";
			}
			// A From employee above 0 with a To value at or below it selects one employee; for
			// example, From 5 with To 0 gives EmpNum = 5. A larger To gives an inclusive Between.
			// With no From, a pick list from the fourth box is turned into a condition by
			// Str_Pck_Txt.
			if (MBString.Str_Num_Val(Text1[2].Text) > 0m && MBString.Str_Num_Val(Text1[3].Text) <= MBString.Str_Num_Val(Text1[2].Text))
			{
				sql = sql + " And PayRec.EmpNum = " + MBString.Str_Num_Val(Text1[2].Text).ToString();
			}
			else if (MBString.Str_Num_Val(Text1[2].Text) > 0m && MBString.Str_Num_Val(Text1[3].Text) > MBString.Str_Num_Val(Text1[2].Text))
			{
				sql = sql + " And PayRec.EmpNum Between " + MBString.Str_Num_Val(Text1[2].Text).ToString() + " And " + MBString.Str_Num_Val(Text1[3].Text).ToString();
			}
			else if (Text1[4].Text.Length > 0)
			{
				pickText = Text1[4].Text;
				MBString.Str_Pck_Txt("PayRec.EmpNum", ref pickText);
				sql = sql + " And " + pickText;
			}
			// Record numbers follow the same From/To/pick-list rules, using boxes 5 to 7.
			if (MBString.Str_Num_Val(Text1[5].Text) > 0m && MBString.Str_Num_Val(Text1[6].Text) <= MBString.Str_Num_Val(Text1[5].Text))
			{
				sql = sql + " And PayRec.RecNum  = " + MBString.Str_Num_Val(Text1[5].Text).ToString();
			}
			else if (MBString.Str_Num_Val(Text1[5].Text) > 0m && MBString.Str_Num_Val(Text1[6].Text) > MBString.Str_Num_Val(Text1[5].Text))
			{
				sql = sql + " And PayRec.RecNum Between " + MBString.Str_Num_Val(Text1[5].Text).ToString() + " And " + MBString.Str_Num_Val(Text1[6].Text).ToString();
			}
			else if (Text1[7].Text.Length > 0)
			{
				pickText = Text1[7].Text;
				MBString.Str_Pck_Txt("PayRec.RecNum", ref pickText);
				sql = sql + " And " + pickText;
			}
			sql += " Order by payrec.recnum";
			string[] fields = new string[2];
			RowData rowData = DatabaseConnection.singleton.Database.ReadData(sql);
			List<string> fieldData = rowData.GetFieldData();
			foreach (string row in fieldData)
			{
				// Element 1 of each converted row is taken as the record number.
				fields = MBString.ConvertToStringArray(row);
				recordList.Append(fields[1] + "\t");
				RcdCnt++;
			}
			if (RcdCnt == 0)
			{
				if (isUncompute)
				{
					message = "No payroll records found for which to undo final payroll computation.";
				}
				else
				{
					message = "No payroll records found to compute!";
				}
				MBMessageBox.mbMsgBox(message, 64, "");
				return string.Empty;
			}
			if (isUncompute)
			{
				message = "Reminder: " + RcdCnt.ToString() + " record(s) found for which to undo final payroll computation.";
			}
			else
			{
				message = "Reminder: " + RcdCnt.ToString() + " record(s) will be computed!";
			}
			// Any answer other than OK cancels, and RcdCnt is reset so the caller sees nothing to
			// process.
			if (MBMessageBox.mbMsgBox(message, 65, "") != MBMessageBox.mbOK)
			{
				RcdCnt = 0;
				return string.Empty;
			}
			return recordList.ToString();
		}
	}
}
