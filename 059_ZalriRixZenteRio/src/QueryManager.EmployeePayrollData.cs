/*
 * Writes payroll report files as sequences of assembled records, one run per call.
 * EmployeePayrollDataManager writes a header and company records, then for each employee first
 * replays that year's checks before the report start date, only to use up the annual wage limits.
 * It then turns each check in the report range into GEN, ESI and ELI records, with a US path and a
 * Canada path chosen by ReportingCountry. ROEDataManager writes CMP, EMP and ROE records per
 * employee, totalling check data over pay windows that step back from a final pay period end. It
 * may read a second, archived data set, swapping the shared _dataPath for that pass.
 */
namespace ZalriRix.ZenteRio
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Text;

	using ZalriRix.PathUtilities;
	using ZalriRix.DateUtilities;
	using ZalriRix.StringUtilities;
	using ZalriRix.NumberUtilities;
	using ZalriRix.PayrollTax;
	using ZalriRix.DB;
	using ZalriRix.IxteDex;
	using ZalriRix.IxteDex.Assemblers;

	public partial class QueryManager
	{
		#region EmployeePayrollDataManager
		/// <summary>
		/// Every record goes through the one BratalinUniversalFile opened here, and CloseAufFile
		/// runs at the end even when the list is empty. Cancelling from the progress window sets
		/// IsCancelled and stops the employee loop. A cancel noticed inside a check loop only ends
		/// that loop, so the records already gathered for that employee are still written. The
		/// outer loop stops on its next pass.
		/// </summary>
		private void EmployeePayrollDataManager(List<decimal> employees)
		{
			Assembler assembler = new Assembler();
			// The header must be written first, then the PIM, CMP and CSI records, before any
			// per-employee data.
			BratalinUniversalFile auf = new BratalinUniversalFile(this._outputPath, this.Key, this.IncludeReadableOutput);
			List<int> x = null;
			//Bratalin Universal File Header
			auf.WriteAufHeader(this._VER, this._DAT);

			//Person Information Master
			List<string> pim = this.CreatePIMRecords();
			auf.WriteAufRecord(pim);
			pim = null;

			//Company Master
			CMPMap cmpMap = this.CreateCMPRecord(employees.Count);
			// The company record is built from the number of employees passed in, not from how
			// many are actually written.
			string cmp = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
			auf.WriteAufRecord(cmp);
			cmpMap = null;

			//Company State Identifier
			List<string> csi = this.CreateCSIRecords();
			auf.WriteAufRecord(csi);
			csi = null;
			
			// The progress window, the adjustment list and the 941 adjustment record are all
			// skipped when no employees are given.
			if (employees.Count > 0)
			{
				// Caches the comma-wrapped list of add and deduct calc numbers in
				// _addAndDeductCalcs before any check is processed.
				this._addAndDeductCalcs = this.GetListOfAdjustmentCalcs();
				// The before-range window runs from January 1 of the start date's year to the day
				// before the start date. For example, a start date of 04/01 covers 01/01 through
				// 03/31, so earlier wages reduce this employee's limits before any reported check.
				string startPointCycleToDateWages = "01/01/" + MBDate.GetYear(this._startDate);
				string endPointCycleToDateWages = MBDate.AddDays(this._startDate, -1);

				int progressBarValue = 0;
				ProgressIndicator p = new ProgressIndicator();
				p.TotalRecordCount = employees.Count;
				p.RefreshProgress(progressBarValue, 0, string.Empty);
				p.Show();

				// Each employee gets its own copies of the annual maxima below, so the limits used
				// up by one employee never affect the next.
				foreach (decimal empnum in employees)
				{
					// DoEvents lets the progress window handle its Cancel button between employees
					// and between checks.
					Application.DoEvents();
					if (p.CancelReport)
					{
						this.IsCancelled = true;
						p.Close();
						break;
					}
					progressBarValue++;

					// Reads three tab-separated fields for the employee. The third is a flag:
					// exfica is true only when it is exactly "1".
					string employeeInfo = DB.CBFunctions.Dbs_Get_Fld(this._dataPath, "employ", "fulfst,dtebth,hiract", empnum.ToString(), "recnum");
					string empid = MBString.Str_Nxt_Stx(ref employeeInfo, "\t");
					string ssn = MBString.Str_Nxt_Stx(ref employeeInfo, "\t");
					bool exfica = MBString.Str_Nxt_Stx(ref employeeInfo, "\t") == "1";

					p.RefreshProgress(progressBarValue, empnum, empid);

					//EMP Record and Federal Wage/Tax Maxes
					List<int> empCalcs = this.GetEmployeeCalcs(empnum);
					// The state lists and state maximum dictionaries stay empty unless
					// ReportingCountry is US.
					List<string> sdiStates = new List<string>();
					List<string> suiStates = new List<string>();
					Dictionary<string, decimal> maxToSuiReportingByState = new Dictionary<string, decimal>();
					Dictionary<string, decimal> maxToSdiReportingByState = new Dictionary<string, decimal>();
					if (this.ReportingCountry == Country.US)
					{
						this.GetSdiSuiStatesForEmployee(empnum, out sdiStates, out suiStates);
						// The dictionary constructor copies the shared state maxima, so
						// ApplyMaxToTaxableSuiWages and ApplyMaxToTaxableSdiWages can reduce them
						// without changing _suiWageMax or _sdiWageMax.
						maxToSuiReportingByState = new Dictionary<string, decimal>(this._suiWageMax);
						maxToSdiReportingByState = new Dictionary<string, decimal>(this._sdiWageMax);
					}
					//Next value is the wage maximum for that year, dependent on payroll year. 
					//These values can become 0 after processing wages.
					decimal maxToSocialReporting = this._socialWageMax;
					decimal maxToMedicareReporting = this._medicareWageMax;
					decimal maxToFutaReporting = this._futaWageMax;
					decimal maxToAddlMedicareReporting = this._additionalMedicareTaxThreshold;
					// These running limits shrink as checks are processed and are shared by both
					// check loops. The before-range checks therefore reduce what the in-range
					// checks may report.
					decimal excessMedicarePerEmployee = 0.00M;
					decimal maxToCPPReporting = this._canadaCPPWageMax;
					decimal maxToEiReporting = this._canadaEIWageMax;
					decimal maxToPpipReporting = this._canadaPPIPWageMax;

					bool isCppExempt = false;
					bool isEiExempt = false;
					bool isPpipExempt = false;
					// The EMP record is written before any check record for the employee. The
					// three exemption flags count as set only when their field equals "X".
					EMPMap empMap = this.CreateEMPRecord(empnum);
					string emp = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, empMap);
					auf.WriteAufRecord(emp);
					isCppExempt = empMap.GetData("CanadaPensionPlanQuebecPensionPlanExempt") == "X";
					isEiExempt = empMap.GetData("EmploymentInsuranceExempt") == "X";
					isPpipExempt = empMap.GetData("ProvincialParentalInsurancePlanExempt") == "X";
					empMap = null;

					//Cycle To Date Values for Social, Medicare and FUTA
					List<string> gen = new List<string>();
					// Check records are collected here and written together after the employee's
					// last check, in the order GEN, then ESI, then ELI.
					List<string> esiCalcData = new List<string>();
					List<string> eliCalcData = new List<string>();

					// Checks in this loop produce no records. Their only lasting effect is the
					// reduction of the running limits: federal, state SUI/SDI and Canadian
					// CPP/EI/PPIP.
					x = this.GetPayrollRecords(empnum, startPointCycleToDateWages, endPointCycleToDateWages);
					foreach (int recnum in x)
					{
						Application.DoEvents();
						if (p.CancelReport)
							break;
						string prrec = DB.CBFunctions.Dbs_Get_Fld(this._dataPath, "payrec", "chkdte,taxste,ttlhrs,grspay,paytyp", recnum.ToString(), "recnum");
						string chkdte = MBString.Str_Nxt_Str(1, ref prrec, "\t");
						string taxste = MBString.Str_Nxt_Str(1, ref prrec, "\t");
						// The third field is parsed and discarded, only to advance past it in the
						// tab-separated string.
						MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref prrec, "\t"));
						decimal grspay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref prrec, "\t"));
						int paytyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref prrec, "\t"));

						// for cycle to date wage amounts, determine the original wage unless over the maximum amount
						decimal socialWageReportingFromCheck = grspay;
						decimal medicareWageReportingFromCheck = grspay;
						decimal federalWageReportingFromCheck = grspay;
						decimal addlMedicareWageReportingFromCheck = grspay;
						decimal futaWageReportingFromCheck = grspay;
						Dictionary<string, decimal> suiWageReportingByStateCalc = new Dictionary<string, decimal>();
						Dictionary<string, decimal> suiWageReportingByState = new Dictionary<string, decimal>();
						Dictionary<string, decimal> suiReportingByState = new Dictionary<string, decimal>();
						Dictionary<string, decimal> sdiWageReportingByStateCalc = new Dictionary<string, decimal>();
						Dictionary<string, decimal> sdiWageReportingByState = new Dictionary<string, decimal>();

						decimal canadaCppWageAmount = grspay;
						decimal canadaEiWageAmount = grspay;
						decimal canadaIncomeTaxWageAmount = grspay;
						decimal canadaPpipWageAmount = grspay;
						decimal canadaMedicarePerCheck = 0.00M;

						// Adjustments for the check go to CalculateFederalWageAmounts or
						// CalculateCanadaWageAmounts, which change the gross-based amounts through
						// ref before the limits are applied.
						Dictionary<string, decimal> wageAdjustments = this.GetWageAdjustmentsForCheck(recnum);
						if (this.ReportingCountry == Country.US)
						{
							this.CalculateFederalWageAmounts(wageAdjustments, ref socialWageReportingFromCheck,
								ref medicareWageReportingFromCheck, ref federalWageReportingFromCheck,
								ref addlMedicareWageReportingFromCheck, ref futaWageReportingFromCheck);

							excessMedicarePerEmployee = 0.00M;
							// Only the part of this check above the remaining threshold counts as
							// excess. For example, with 5,000 of threshold left and 8,000 of
							// Medicare wages, the excess is 3,000 and the threshold drops to 0
							// instead of −3,000.
							if (medicareWageReportingFromCheck > maxToAddlMedicareReporting)
							{
								excessMedicarePerEmployee = medicareWageReportingFromCheck - maxToAddlMedicareReporting;
							}
							maxToAddlMedicareReporting -= medicareWageReportingFromCheck;
							if (maxToAddlMedicareReporting < 0)
							{
								maxToAddlMedicareReporting = 0;
							}

							// This clamp-then-subtract pattern keeps each running limit at or
							// above zero when it starts there. With 1,000 of the social limit
							// left, a 3,000 check reports 1,000, and later checks report 0.
							if (socialWageReportingFromCheck > maxToSocialReporting)
							{
								socialWageReportingFromCheck = maxToSocialReporting;
							}
							maxToSocialReporting -= socialWageReportingFromCheck;

							if (medicareWageReportingFromCheck > maxToMedicareReporting)
							{
								medicareWageReportingFromCheck = maxToMedicareReporting;
							}
							maxToMedicareReporting -= medicareWageReportingFromCheck;

							if (futaWageReportingFromCheck > maxToFutaReporting)
							{
								futaWageReportingFromCheck = maxToFutaReporting;
							}
							maxToFutaReporting -= futaWageReportingFromCheck;

							//STATE/SDISUI Wages
							//Get the appropriate wage where CHKSTATE = EmployeeSuiState (empid)
							this.GetStateWages(recnum, paytyp, taxste, grspay, wageAdjustments, out suiReportingByState);

							// CalculateStateWageAmounts fills the SUI and SDI dictionaries by ref.
							// The two Apply calls then cap them against the employee's running
							// per-state maxima, updating both by ref.
							this.CalculateStateWageAmounts(wageAdjustments, grspay, paytyp, taxste, suiStates, sdiStates,
								ref suiWageReportingByStateCalc, ref suiWageReportingByState,
								ref sdiWageReportingByStateCalc, ref sdiWageReportingByState);

							this.ApplyMaxToTaxableSuiWages(ref suiWageReportingByState, ref maxToSuiReportingByState);
							this.ApplyMaxToTaxableSdiWages(ref sdiWageReportingByState, ref maxToSdiReportingByState);
						}
						else if(this.ReportingCountry == Country.Canada)
						{
							// Canada uses the same clamp-then-subtract pattern on the CPP, EI and
							// PPIP limits. The income tax amount and the per-check medicare amount
							// are not capped.
							this.CalculateCanadaWageAmounts(wageAdjustments, ref canadaCppWageAmount, ref canadaEiWageAmount, ref canadaIncomeTaxWageAmount, ref canadaPpipWageAmount, ref canadaMedicarePerCheck);

							if (canadaCppWageAmount > maxToCPPReporting)
							{
								canadaCppWageAmount = maxToCPPReporting;
							}
							maxToCPPReporting -= canadaCppWageAmount;

							if (canadaEiWageAmount > maxToEiReporting)
							{
								canadaEiWageAmount = maxToEiReporting;
							}
							maxToEiReporting -= canadaEiWageAmount;

							if (canadaPpipWageAmount > maxToPpipReporting)
							{
								canadaPpipWageAmount = maxToPpipReporting;
							}
							maxToPpipReporting -= canadaPpipWageAmount;
						}
					}
					//end of: cycle to date wage amounts loop

					x = this.GetPayrollRecords(empnum, this._startDate, this._endDate);

					// The second loop covers checks between _startDate and _endDate. It recomputes
					// each check's wages exactly as the first loop does, with the limits already
					// reduced, and then builds the report records.
					foreach (int recnum in x)
					{
						Application.DoEvents();

						if (p.CancelReport)
							break;
						// Reads nine tab-separated fields in fixed order. The strprd and payprd
						// fields become the pay period begin and end dates, and the third field is
						// skipped.
						string checkDataRec = DB.CBFunctions.Dbs_Get_Fld(this._dataPath, "payrec", "chkdte,taxste,ttlhrs,grspay,addttl,netpay,strprd,payprd,paytyp", recnum.ToString(), "recnum");
						string chkdate = MBString.Str_Nxt_Str(1, ref checkDataRec, "\t");
						string taxstate = MBString.Str_Nxt_Str(1, ref checkDataRec, "\t");
						MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref checkDataRec, "\t"));
						decimal grspay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref checkDataRec, "\t"));
						decimal addttl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref checkDataRec, "\t"));
						decimal netpay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref checkDataRec, "\t"));
						string perioddate = MBString.Str_Nxt_Str(1, ref checkDataRec, "\t");
						string payrollDate = MBString.Str_Nxt_Str(1, ref checkDataRec, "\t");
						int checkDataPaytyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref checkDataRec, "\t"));

						// for cycle to date wage amounts, determine the original wage unless over the maximum amount
						decimal socialWageReportingFromCheck = grspay;
						decimal medicareWageReportingFromCheck = grspay;
						decimal federalWageReportingFromCheck = grspay;
						decimal addlMedicareWageReportingFromCheck = grspay;
						decimal futaWageReportingFromCheck = grspay;
						Dictionary<string, decimal> suiWageReportingByStateCalc = new Dictionary<string, decimal>();
						Dictionary<string, decimal> suiWageReportingByState = new Dictionary<string, decimal>();
						Dictionary<string, decimal> suiReportingByState = new Dictionary<string, decimal>();
						Dictionary<string, decimal> sdiWageReportingByStateCalc = new Dictionary<string, decimal>();
						Dictionary<string, decimal> sdiWageReportingByState = new Dictionary<string, decimal>();
						Dictionary<int, decimal> localWageReportingByLocal = new Dictionary<int, decimal>();
						Dictionary<int, decimal> localReportingByLocal = new Dictionary<int, decimal>();

						decimal canadaCppWageAmount = grspay;
						decimal canadaEiWageAmount = grspay;
						decimal canadaIncomeTaxWageAmount = grspay;
						decimal canadaPpipWageAmount = grspay;
						decimal canadaMedicarePerCheck = 0.00M;

						Dictionary<string, decimal> wageAdjustments = this.GetWageAdjustmentsForCheck(recnum);
						if (this.ReportingCountry == Country.US)
						{
							this.CalculateFederalWageAmounts(wageAdjustments, ref socialWageReportingFromCheck,
								ref medicareWageReportingFromCheck, ref federalWageReportingFromCheck,
								ref addlMedicareWageReportingFromCheck, ref futaWageReportingFromCheck);

							// The excess is reset for every check, so the additional Medicare
							// amounts below reflect only this check's portion above the remaining
							// threshold.
							excessMedicarePerEmployee = 0.00M;
							if (medicareWageReportingFromCheck > maxToAddlMedicareReporting)
							{
								excessMedicarePerEmployee = medicareWageReportingFromCheck - maxToAddlMedicareReporting;
							}
							maxToAddlMedicareReporting -= medicareWageReportingFromCheck;
							if (maxToAddlMedicareReporting < 0)
							{
								maxToAddlMedicareReporting = 0;
							}

							if (socialWageReportingFromCheck > maxToSocialReporting)
							{
								socialWageReportingFromCheck = maxToSocialReporting;
							}
							maxToSocialReporting -= socialWageReportingFromCheck;

							if (medicareWageReportingFromCheck > maxToMedicareReporting)
							{
								medicareWageReportingFromCheck = maxToMedicareReporting;
							}
							maxToMedicareReporting -= medicareWageReportingFromCheck;

							if (futaWageReportingFromCheck > maxToFutaReporting)
							{
								futaWageReportingFromCheck = maxToFutaReporting;
							}
							maxToFutaReporting -= futaWageReportingFromCheck;

							//STATE/SDISUI Wages
							//Get the appropriate wage where CHKSTATE = EmployeeSuiState (empid)
							this.GetStateWages(recnum, checkDataPaytyp, taxstate, grspay, wageAdjustments, out suiReportingByState);

							this.CalculateStateWageAmounts(wageAdjustments, grspay, checkDataPaytyp, taxstate, suiStates, sdiStates,
								ref suiWageReportingByStateCalc, ref suiWageReportingByState,
								ref sdiWageReportingByStateCalc, ref sdiWageReportingByState);
							
							this.ApplyMaxToTaxableSuiWages(ref suiWageReportingByState, ref maxToSuiReportingByState);
							this.ApplyMaxToTaxableSdiWages(ref sdiWageReportingByState, ref maxToSdiReportingByState);
							
							bool hasColumnCHKNCityTaxState = false;
							// GetLocalWages reports through hasColumnCHKNCityTaxState whether that
							// column exists, and CalculateLocalWageAmounts uses the flag to derive
							// the per-local amounts passed to the ELI records.
							this.GetLocalWages(recnum, out localWageReportingByLocal, ref hasColumnCHKNCityTaxState);
							this.CalculateLocalWageAmounts(wageAdjustments, localWageReportingByLocal, grspay, out localReportingByLocal, hasColumnCHKNCityTaxState);
						}
						else if(this.ReportingCountry == Country.Canada)
						{
							this.CalculateCanadaWageAmounts(wageAdjustments, ref canadaCppWageAmount, ref canadaEiWageAmount, ref canadaIncomeTaxWageAmount, ref canadaPpipWageAmount, ref canadaMedicarePerCheck);

							if (canadaCppWageAmount > maxToCPPReporting)
							{
								canadaCppWageAmount = maxToCPPReporting;
							}
							maxToCPPReporting -= canadaCppWageAmount;

							if (canadaEiWageAmount > maxToEiReporting)
							{
								canadaEiWageAmount = maxToEiReporting;
							}
							maxToEiReporting -= canadaEiWageAmount;

							if (canadaPpipWageAmount > maxToPpipReporting)
							{
								canadaPpipWageAmount = maxToPpipReporting;
							}
							maxToPpipReporting -= canadaPpipWageAmount;
						}

						// Calc amounts, hours and days are gathered for both countries before the
						// country-specific record building below.
						Dictionary<int, decimal> calcsForCheck = new Dictionary<int, decimal>();
						this.GetCalcAmountsForCheck(recnum, checkDataPaytyp, out calcsForCheck);
						decimal workHours = 0.00M;
						decimal workDays = 0.00M;
						int workCount = 0;
						int workday = 0;
						this.CalculateHoursAndDays(recnum, out workHours, out workDays, out workCount, out workday);

						if (this.ReportingCountry == Country.US)
						{
							decimal werTaxAmount = 0.00M;
							decimal tax = 0.00M;
							decimal fica = 0.00M;
							decimal medicare = 0.00M;
							decimal fui = 0.00M;
							decimal totalStateTaxes = 0.00M;
							decimal totalLocalTaxes = 0.00M;
							// Splits the check's calc amounts into FICA, Medicare, federal tax,
							// FUI, employer tax and state and local totals, using the employee's
							// calc list from GetEmployeeCalcs.
							this.GetFederalTaxAmountsForCheck(empCalcs, calcsForCheck, out fica, out medicare, out tax,
								out fui, out werTaxAmount, out totalStateTaxes, out totalLocalTaxes);

							// ESI and ELI lines are appended to the employee-wide lists through
							// ref, so every in-range check adds to the same lists.
							this.CreateESIRecordsForCheck(exfica, empCalcs, calcsForCheck, chkdate, perioddate, payrollDate, workHours, workDays, workCount, workday,
								suiReportingByState, suiWageReportingByStateCalc, suiWageReportingByState,
								sdiWageReportingByStateCalc, sdiWageReportingByState,
								socialWageReportingFromCheck, ref esiCalcData);

							this.CreateELIRecordsForCheck(calcsForCheck, chkdate, perioddate, payrollDate, localReportingByLocal, ref eliCalcData);

							//this can zero out the fui amount
							int checkDate = MBDate.Date2Num(chkdate);
							//hire act exemption - zero FUI
							if (exfica && checkDate >= this.hireActExemptionStartDateNum && checkDate <= this.hireActExemptionEndDateNum)
							{
								// When the employee flag is set and the check date's numeric value
								// falls within the inclusive exemption range, the check reports
								// zero FUI.
								fui = 0.00M;
							}

							decimal additionalWithheldMedicare = 0.00M;
							// Additional Medicare Tax
							if (excessMedicarePerEmployee > 0)
							{
								// The additional amount is the excess times
								// _additionalMedicareTaxRate, rounded to cents, and is taken out
								// of the Medicare withheld. For example, an excess of 3,000 at a
								// rate of 0.009 gives 27.00: Medicare of 116.00 splits into 89.00
								// regular and 27.00 additional. Medicare of 20.00 would all move
								// to additional, leaving 0.
								additionalWithheldMedicare = MBNumber.Rnd_Num(excessMedicarePerEmployee * this._additionalMedicareTaxRate, 2);
								// cannot exceed erned amount
								if (medicare > additionalWithheldMedicare)
								{
									medicare -= additionalWithheldMedicare;
								}
								else
								{
									// put erned amount and any rounding issues in additional wh
									additionalWithheldMedicare = medicare;
									medicare = 0.00M;
								}
							}

							GENMap genInfo = new GENMap();
							genInfo.SetData(eGEN.ReportingDate, chkdate);
							genInfo.SetData(eGEN.PayPeriodBeginDate, perioddate);
							genInfo.SetData(eGEN.PayPeriodEndingDate, payrollDate);
							// Gross pay on the GEN record includes addttl. The wage fields carry
							// the capped amounts computed above.
							genInfo.SetData(eGEN.GrossPayAmount, this.FormatDecimalValue(grspay + addttl));
							genInfo.SetData(eGEN.NetPayAmount, this.FormatDecimalValue(netpay));
							genInfo.SetData(eGEN.SocialSecurityWagesAmount, this.FormatDecimalValue(socialWageReportingFromCheck));
							genInfo.SetData(eGEN.SocialSecurityWithheldAmount, this.FormatDecimalValue(fica));
							genInfo.SetData(eGEN.MedicareWagesAmount, this.FormatDecimalValue(medicareWageReportingFromCheck));
							genInfo.SetData(eGEN.MedicareWithheldAmount, this.FormatDecimalValue(medicare));
							genInfo.SetData(eGEN.FederalIncomeTaxWageAmount, this.FormatDecimalValue(federalWageReportingFromCheck));
							genInfo.SetData(eGEN.FederalIncomeTaxWithheldAmount, this.FormatDecimalValue(tax));
							genInfo.SetData(eGEN.LocalTaxWithheldAmount, this.FormatDecimalValue(totalLocalTaxes));
							genInfo.SetData(eGEN.TipsAmount, this.FormatDecimalValue(addlMedicareWageReportingFromCheck));
							genInfo.SetData(eGEN.FutaWagesAmount, this.FormatDecimalValue(futaWageReportingFromCheck));
							genInfo.SetData(eGEN.FutaTaxableAmount, this.FormatDecimalValue(fui));
							genInfo.SetData(eGEN.EmployerTaxAmount, this.FormatDecimalValue(werTaxAmount));
							genInfo.SetData(eGEN.StateIncomeTaxWithheldAmount, this.FormatDecimalValue(totalStateTaxes));
							genInfo.SetData(eGEN.AdditionalWithheldMedicareAmount, this.FormatDecimalValue(additionalWithheldMedicare));
							genInfo.SetData(eGEN.AdditionalMedicareWagesAmount, this.FormatDecimalValue(excessMedicarePerEmployee));

							gen.Add(assembler.GenerateRecordFile(Assembler.eRecordType.GEN, genInfo));
							genInfo = null;
						}
						else if(this.ReportingCountry == Country.Canada)
						{
							// The check's tax state is passed on as the taxable province.
							string taxableProvince = taxstate;
							decimal canadaPensionPlanQualifyingEarnings = canadaCppWageAmount;
							decimal canadaEmploymentInsuranceInsurableEarnings = canadaEiWageAmount;
							decimal canadaProvincialParentalInsurancePlanEarnings = canadaPpipWageAmount;
							// When DataFunctions reports the wages excluded for this SSN and check
							// date, the CPP amount becomes zero before the exemption flags are
							// applied.
							if(ZalriRix.DB.DataFunctions.AreWagesExcludedFromCPPEarnings(ssn, chkdate) == true)
							{
								canadaPensionPlanQualifyingEarnings = 0.00M;
							}

							// Each amount becomes zero when the matching EMP exemption flag was
							// "X"; otherwise the capped earnings pass through unchanged.
							decimal excludedCanadaPensionPlanQualifyingEarnings = isCppExempt == true ? 0.00M : canadaPensionPlanQualifyingEarnings;   
							decimal excludedEmploymentInsuranceInsurableEarnings = isEiExempt == true ? 0.00M : canadaEmploymentInsuranceInsurableEarnings;
							decimal excludedProvincialParentalInsurancePlanEarnings = isPpipExempt == true ? 0.00M : canadaProvincialParentalInsurancePlanEarnings;
							
							// netWage is gross plus addttl minus the per-check medicare amount
							// from CalculateCanadaWageAmounts. It becomes the GEN gross pay and is
							// also passed to the Canadian ESI records.
							decimal netWage = grspay + addttl - canadaMedicarePerCheck;
							// The Canadian ESI records are built with zero income tax withheld.
							decimal canadaIncomeTaxWithheld = 0.00M;

							this.CreateESIRecordsForCheck_CANADA(empCalcs, calcsForCheck, chkdate, perioddate, payrollDate, 
							taxableProvince,
							netWage,
							excludedCanadaPensionPlanQualifyingEarnings,
							excludedEmploymentInsuranceInsurableEarnings,
							excludedProvincialParentalInsurancePlanEarnings,
							canadaIncomeTaxWithheld,
							ref esiCalcData);

							GENMap genInfo = new GENMap();
							// Canadian GEN dates are converted with SwapCanadianFormat. Only
							// dates, gross and net are set on this record.
							genInfo.SetData(eGEN.ReportingDate, MBDate.SwapCanadianFormat(chkdate));
							genInfo.SetData(eGEN.PayPeriodBeginDate, MBDate.SwapCanadianFormat(perioddate));
							genInfo.SetData(eGEN.PayPeriodEndingDate, MBDate.SwapCanadianFormat(payrollDate));
							genInfo.SetData(eGEN.GrossPayAmount, this.FormatDecimalValue(netWage));
							genInfo.SetData(eGEN.NetPayAmount, this.FormatDecimalValue(netpay));
							gen.Add(assembler.GenerateRecordFile(Assembler.eRecordType.GEN, genInfo));
							genInfo = null;
						}
					}//END OF: foreach (int recnum in x)

					// Writing once per employee keeps each employee's records grouped: all GEN
					// lines, then all ESI lines, then all ELI lines.
					auf.WriteAufRecord(gen);
					auf.WriteAufRecord(esiCalcData);
					auf.WriteAufRecord(eliCalcData);

					// Clearing these references at the end of each employee leaves nothing from
					// one employee for the next.
					empCalcs = null;
					sdiStates = null;
					suiStates = null;
					maxToSuiReportingByState = null;
					maxToSdiReportingByState = null;

					gen = null;
					esiCalcData = null;
					eliCalcData = null;
				}//END OF: foreach (decimal empnum in employees)

				// A positive third-party 941 amount adds one FFD record, written after all
				// employees, with the amount negated. A cancelled run still reaches this point.
				if (this._941ThirdPartyAdjustment > 0)
				{
					FFDMap third941Adjustment = new FFDMap();
					third941Adjustment.SetData(eFFD.Form, "941_FORM");
					third941Adjustment.SetData(eFFD.FieldName_FieldLabel_Description, "Sick Pay");
					third941Adjustment.SetData(eFFD.ValueToAdd, this.FormatDecimalValue(this._941ThirdPartyAdjustment * -1));

					auf.WriteAufRecord(assembler.GenerateRecordFile(Assembler.eRecordType.FFD, third941Adjustment));
					third941Adjustment = null;
				}

				p.Close();
			}//END OF: employees.Count > 0

			// Closing the file happens on every path through this method.
			auf.CloseAufFile();
		}//END OF: EmployeePayrollDataManager

		#endregion

		#region ROEDataManager
		/// <summary>
		/// Both out values must be read by the caller. If a semi-monthly end day cannot be found
		/// for an employee, the method closes the file and returns at once. That employee and all
		/// later ones then get no ROE record, and employeeWithFailure names that employee.
		/// </summary>
		private void ROEDataManager(List<decimal> employees, string finalPayPeriodEnding, string payrollArchiveDataPath, out bool hasFailureToDetermineSemiMonthlyPaySchedule, out decimal employeeWithFailure)
		{
			hasFailureToDetermineSemiMonthlyPaySchedule = false;
			employeeWithFailure = 0.00M;
			// endDay lives outside the employee loop. Once it has been found, it is reused for
			// later employees and not looked up again.
			int endDay = 0;
			int preparedStatement = 0;
			int maxPayrollsPulled = 0;
			string sqlToSearch = "";
			string errorMessage = "";
			int weeks = 0;
			int periods = 0;

			Assembler assembler = new Assembler();

			BratalinUniversalFile auf = new BratalinUniversalFile(this._outputPath, this.Key, this.IncludeReadableOutput);

			//Bratalin Universal File Header
			auf.WriteAufHeader(this._VER, this._DAT);

			//Company Master
			CMPMap cmpMap = this.CreateCMPRecord(1);
			// The company record is built with a count of 1, whatever the number of employees.
			string cmp = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
			auf.WriteAufRecord(cmp);
			cmpMap = null;

			foreach (decimal empnum in employees)
			{
				decimal insurableEarnings = 0.00M;
				decimal qualifyingEarnings = 0.00M;
				Dictionary<int, decimal> pensionableEarnings = new Dictionary<int, decimal>();

				EMPMap empMap = this.CreateEMPRecord(empnum);
				string emp = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, empMap);
				auf.WriteAufRecord(emp);
				empMap = null;

				// Reads the first and last work dates, then parses everything left after them as
				// the pay schedule number psdnum.
				string employInfo = DB.CBFunctions.Dbs_Get_Fld(this._dataPath, "employ", "fstwrk,lstroe,payprd", empnum.ToString(), "recnum");
				string startdate = MBString.Str_Nxt_Stx(ref employInfo, "\t");
				string enddate = MBString.Str_Nxt_Stx(ref employInfo, "\t");
				int psdnum = (int)MBString.Str_Num_Val(employInfo);

				// weeks caps how many pay windows are scanned back from the final period end.
				// periods caps how many of those windows add to qualifyingEarnings. Any unlisted
				// schedule sets both to 0, so no earnings are gathered and the ROE is built from
				// zero totals.
				switch (psdnum)
				{
					case 1:
						weeks = 53;
						periods = 27;
						break;
					case 2:
						weeks = 27;
						periods = 14;
						break;
					case 3:
						weeks = 25;
						periods = 13;
						break;
					case 4:
						weeks = 13;
						periods = 7;
						break;
					default:
						weeks = 0;
						periods = 0;
						break;
				}

				// The loop runs at most two data passes. Pass 1 uses the regular data and pass 2
				// the archive, when an archive path is given. Pass 3 restores the regular path and
				// exits. Totals from both passes add together.
				string archiveDataPath = this._dataPath;
				for (int i = 1; i <= 3; i++)
				{
					// first time through use regular check data
					if (i == 1)
					{
						this._dataPath = archiveDataPath;
					}

					// if the year had been archived, use that data
					if (i == 2)
					{
						if (payrollArchiveDataPath.Length <= 0)
						{
							break;
						}
						// All open tables are closed before _dataPath changes, so later reads use
						// the new location.
						DB.CBFunctions.Dbs_Cls_All();
						this._dataPath = payrollArchiveDataPath;
					}

					// restore the regular data installation path
					if (i == 3)
					{
						// The path is restored only when pass 2 changed it. The break keeps pass 3
						// from gathering any data.
						if (this._dataPath != archiveDataPath)
						{
							DB.CBFunctions.Dbs_Cls_All();
							this._dataPath = archiveDataPath;
						}
						break;
					}

					//get CC and other fields in payroll
					this.GetPayrollCalcs();

					//get the adjustment calcs
					this._addAndDeductCalcs = this.GetListOfAdjustmentCalcs();

					// Earnings are gathered only for the four known schedules.
					if (weeks > 0)
					{
						DateTime sdate;
						// An invalid date becomes DateTime's default value, the earliest possible
						// date. If both dates are invalid, the loop below is limited only by
						// weeks.
						if (MBDate.MbIsDate(startdate))
							sdate = MBDate.CreateNewDateTime(MBDate.GetYearValue(startdate), MBDate.GetMonthValue(startdate), MBDate.GetDayValue(startdate));
						else
							sdate = new DateTime();

						DateTime edate;
						if (MBDate.MbIsDate(enddate))
							edate = MBDate.CreateNewDateTime(MBDate.GetYearValue(enddate), MBDate.GetMonthValue(enddate), MBDate.GetDayValue(enddate));
						else
							edate = new DateTime();

						DateTime cutOffDate = new DateTime();
						//fist day worked or last day worked - whichever is later
						int compareEndDates = DateTime.Compare(sdate, edate);
						// The cutoff is the later of the two dates, and no window that starts on
						// or before it is scanned. startDate is rebuilt from finalPayPeriodEnding
						// on each pass, so the archive pass scans the same windows again.
						if (compareEndDates < 0)
							cutOffDate = edate;
						else
							cutOffDate = sdate;

						DateTime startDate = MBDate.CreateNewDateTime(MBDate.GetYearValue(finalPayPeriodEnding), MBDate.GetMonthValue(finalPayPeriodEnding), MBDate.GetDayValue(finalPayPeriodEnding));

						// For schedule 3, a final period ending between the 11th and 19th sets
						// endDay to the next day. For example, the 15th gives 16. Otherwise endDay
						// is the day of the begin date of the check whose period ends on the final
						// date.
						if (psdnum == 3 && endDay == 0)
						{
							if (startDate.Day > 10 && startDate.Day < 20)
							{
								endDay = startDate.Day + 1;
							}
							else
							{
								string[] cols = new string[2];
								int[] fsz = new int[2];
								string[] typ = new string[2];
								// Only checks with status 2 or 3 and a pay type other than 5 are
								// considered.
								sqlToSearch = "Select strprd From payrec Where empnum = " + empnum.ToString() +
								" And (status = 2 or status = 3) And paytyp <> 5 And payprd = #" + MBDate.FormatDate(startDate) + "#";
								int lastSQLPulled = DB.CBFunctions.Dbs_Opn_Qry(0, this._dataPath, sqlToSearch, cols, ref errorMessage, ref preparedStatement,
									ref fsz, ref typ, ref maxPayrollsPulled);

								// first record
								if (lastSQLPulled != 0)
								{
									// Query columns are read from index 1 onward, in the order of
									// the select list.
									endDay = MBDate.GetDayValue(cols[1]);
								}

								lastSQLPulled = DB.CBFunctions.Dbs_Cls_Qry(ref preparedStatement, typ);

								if (endDay == 0)
								{
									hasFailureToDetermineSemiMonthlyPaySchedule = true;
									employeeWithFailure = empnum;
									auf.CloseAufFile();
									auf = null;
									assembler = null;

									return;
								}
							}
						}

						// Each pass steps back one pay window at a time, ending at the earlier of
						// the weeks limit or a window end on or before the cutoff. The window
						// number is the key in pensionableEarnings.
						for (int week = 1; week <= weeks && startDate > cutOffDate; week++)
						{
							DateTime dbstart;
							// Schedules 1 and 2 give windows of 7 and 14 days ending on startDate.
							// For example, an end on the 28th gives the 22nd or the 15th.
							if (psdnum == 1 || psdnum == 2)
							{
								dbstart = startDate.AddDays(-7 * psdnum + 1);
							}
							else if (psdnum == 3)
							{
								// Schedule 3 splits each month at endDay. With endDay 16, an end
								// on the 15th gives the 1st to the 15th, and any other end gives
								// the 16th to that end.
								if (startDate.Day == endDay - 1)
								{
									dbstart = new DateTime(startDate.Year, startDate.Month, 1);
								}
								else
								{
									dbstart = new DateTime(startDate.Year, startDate.Month, endDay);
								}
							}
							else
							{
								// Schedule 4 spans one month. An end on March 31 gives April 1
								// minus a month, so the window is March 1 to March 31.
								DateTime tdate = startDate.AddDays(1);
								dbstart = tdate.AddMonths(-1);
							}

							string[] cols = new string[4];
							int[] fsz = new int[2];
							string[] typ = new string[2];
							sqlToSearch = "Select recnum,ttlhrs,grspay From payrec Where empnum = " + empnum.ToString() +
								" And (status = 2 or status = 3) And paytyp <> 5 And payprd >= #" + MBDate.FormatDate(dbstart) + "# and payprd <= #" +
								MBDate.FormatDate(startDate) + "#";
							// Checks are picked by a payprd that falls within the window, both
							// ends inclusive.
							int lastSQLPulled = DB.CBFunctions.Dbs_Opn_Qry(0, this._dataPath, sqlToSearch, cols, ref errorMessage, ref preparedStatement,
								ref fsz, ref typ, ref maxPayrollsPulled);

							if (lastSQLPulled != 0)
							{
								decimal rcntgrs = 0.00M;
								while (lastSQLPulled != 0)
								{
									int checkRecnum = (int)MBString.Str_Num_Val(cols[1]);
									Dictionary<string, decimal> wageAdjustments = this.GetWageAdjustmentsForCheck(checkRecnum);
									decimal grspay = MBString.Str_Num_Val(cols[3]);
									decimal socialWageReportingFromCheck = grspay;
									decimal medicareWageReportingFromCheck = grspay;
									decimal futaWageReportingFromCheck = grspay;
									decimal addlMedicareWageReportingFromCheck = grspay;
									decimal excessMedicarePerCheck = 0.00M;

									// The variables reuse US names, but the five ref values are
									// passed in the same order as in the payroll loop. The second
									// slot, where that loop passes its EI amount, is the only one
									// added to the totals. The hours column goes into
									// insurableEarnings.
									this.CalculateCanadaWageAmounts(wageAdjustments, ref socialWageReportingFromCheck,
										ref medicareWageReportingFromCheck, ref futaWageReportingFromCheck,
										ref addlMedicareWageReportingFromCheck, ref excessMedicarePerCheck);

									rcntgrs += medicareWageReportingFromCheck;
									//Add the hours
									insurableEarnings += MBString.Str_Num_Val(cols[2]);
									// periods goes down once per window and is not reset between
									// passes. After the first periods windows, later ones,
									// including any archive pass, still count for pensionable
									// totals but not for qualifyingEarnings.
									if (periods > 0)
									{
										qualifyingEarnings += medicareWageReportingFromCheck;
									}

									lastSQLPulled = DB.CBFunctions.Dbs_Nxt_Qry(0, cols, errorMessage, preparedStatement, fsz, typ);
								}

								//determine if the dictionary exists or else create it
								if (!pensionableEarnings.ContainsKey(week))
								{
									// A window seen again on the archive pass adds to its existing
									// total instead of replacing it.
									pensionableEarnings.Add(week, rcntgrs);
								}
								else
								{
									pensionableEarnings[week] += rcntgrs;
								}
								lastSQLPulled = DB.CBFunctions.Dbs_Cls_Qry(ref preparedStatement, typ);
							}
							else
							{
								// A window with no checks still gets a zero entry, so every
								// scanned window number appears in the dictionary.
								if (!pensionableEarnings.ContainsKey(week))
								{
									pensionableEarnings.Add(week, 0.00M);
								}
							}

							//decrement the date by one day back to the last possible week
							startDate = dbstart.AddDays(-1);
							// The next window ends the day before this one started.
							periods--;
						}//END OF: for (int week = 1; week <= weeks && startDate > cutOffDate; week++)
					}//END OF: weeks > 0
				}

				// One ROE record is written per employee, from the totals gathered over both
				// passes.
				ROEMap roeMap = this.CreateROERecord(empnum, psdnum, startdate, finalPayPeriodEnding, insurableEarnings, qualifyingEarnings, pensionableEarnings);
				string roe = assembler.GenerateRecordFile(Assembler.eRecordType.ROE, roeMap);
				auf.WriteAufRecord(roe);
				roeMap = null;
			}//END OF: foreach (decimal empnum in employees)

			auf.CloseAufFile();
			auf = null;
			assembler = null;
		}
		#endregion
       
		/// <summary>
		/// Returns every add, deduct and excluded-add calc number, each wrapped by commas, with
		/// duplicates kept. For example, adds {3}, deducts {7, 9} and no excluded adds give
		/// ",3,7,9,". With no calcs at all it returns an empty string.
		/// </summary>
		private string GetListOfAdjustmentCalcs()
		{
			StringBuilder addAndDeductCalcs = new StringBuilder();

			foreach (int addCalc in this.AllAdds)
			{
				addAndDeductCalcs.Append(",");
				addAndDeductCalcs.Append(addCalc.ToString());
			}

			foreach (int dedCalc in this.AllDeducts)
			{
				addAndDeductCalcs.Append(",");
				addAndDeductCalcs.Append(dedCalc.ToString());
			}

			foreach (int exclAddCalc in this.AddsExcludedFromEarnings)
			{
				addAndDeductCalcs.Append(",");
				addAndDeductCalcs.Append(exclAddCalc.ToString());
			}

			// The closing comma is added only when at least one number was written, so every
			// entry, including the last, sits between two commas.
			if (addAndDeductCalcs.Length > 0)
				addAndDeductCalcs.Append(",");
			return addAndDeductCalcs.ToString();
		}
	}
}
