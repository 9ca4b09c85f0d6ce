/*
 * Builds one output file for the given employee record numbers by writing a header, the
 * company-level PIM, CMP, CSI and CLI records, then for each employee an EMP record followed by
 * that employee's GEN, ESI and ELI records, then trailing form-field records, and finally closing
 * the file. For each employee the wage math runs twice: first over the checks dated from January 1
 * of the start date's year through the day before the start date, only to use up the annual wage
 * limits, and then over the checks in the reporting period, where the remaining limits cap the
 * reported taxable wages. The limits start from shared fields such as _socialWageMax and
 * _suiWageMax, which are copied into locals per employee so the fields stay unchanged between
 * employees. ReportingCountry picks the US or Canada path for every check. A progress dialog lets
 * the user cancel, which sets IsCancelled and stops the employee loop.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;

namespace ZalriRix.ZenteRio
{
	public partial class QueryManager
	{
		/// <summary>
		/// Record order in the file follows the call order below, so any new record type must be
		/// written at the point where it belongs in that sequence. The employees list holds record
		/// numbers as decimals, and its count is also passed into the CMP record.
		/// </summary>
		private void EmployeePayrollDataManager(Connection connection, List<decimal> employees)
		{
			// One assembler is reused to turn every record map in this method into its record
			// text.
			Assembler assembler = new Assembler();
			//CreateAUFRecords
			BratalinUniversalFile auf = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
			// Reused for both pay record lists of each employee: first the prior-YTD checks, then
			// the checks in the period.
			List<int> employeePayrollRecords = null;
			
			//AUF HEADER
			auf.WriteAufHeader(_VER, _DAT);

			//PIM RECORDS
			List<string> blocklist = CreatePIMRecords(connection);
			// The PIM records go right after the header and before the CMP record.
			auf.WriteAufRecord(blocklist);
			blocklist = null;

			//CMP RECORD
			CMPMap cmp = CreateCMPRecord(connection, employees.Count);
			// The CMP map is built with the employee count, so it counts every employee passed in,
			// including any skipped later by a cancel.
			string cmpRecord = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmp);
			auf.WriteAufRecord(cmpRecord);
			cmp = null;

			//CSI/CLI Records
			List<string> csiRecords;
			List<string> cliRecords;
			// Both lists are filled by one call, but all CSI records are written before any CLI
			// record.
			CreateCSIandCLIRecords(out csiRecords, out cliRecords);
			auf.WriteAufRecord(csiRecords);
			auf.WriteAufRecord(cliRecords);
			csiRecords = null;
			cliRecords = null;

			// With an empty employee list the file holds only the header and the company-level
			// records, no progress dialog is shown, and the file is still closed at the end.
			if (employees.Count > 0)
			{
				_addAndDeductCalcs = GetListOfAdjustmentCalcs();
				// The YTD window runs from January 1 of the start date's year through the day
				// before the start date, so checks inside the period are never counted twice.
				string ytdStartDate = "01/01/" + MBDate.GetYear(_startDate);
				string ytdEndDate = MBDate.AddDays(_startDate, -1);

				//FFD IF WA PFML (WA only)
				if (PayrollCalcs.Find(delegate (PayCalc x) { return x.BratalinTaxType == 5880; }).RecNum > 0)
				{
					//FFD
					FFDMap ffdMap = new FFDMap();
					// This field definition is written once, ahead of every employee record, and
					// only when PayrollCalcs has a calc with tax type 5880 whose RecNum is above
					// zero.
					ffdMap.SetData(eFFD.FormName, "WA_PFML_FORM");
					ffdMap.SetData(eFFD.FieldName, "WA Cares Exempt");
					ffdMap.SetData(eFFD.State, "WA");
					// The per-employee EFF records below reuse this same FFD_ID, which links each
					// employee's value to this field definition.
					ffdMap.SetData(eFFD.FFD_ID, "4041");
					auf.WriteAufRecord(assembler.GenerateRecordFile(Assembler.eRecordType.FFD, ffdMap));
					ffdMap = null;
				}

				//EMP RECORDS

				int employeeCount = 0;

				// The using block disposes the dialog even if record building throws partway
				// through the employees.
				using (ProgressIndicator progress = new ProgressIndicator())
				{
					progress.TotalRecordCount = employees.Count;
					// The first refresh shows zero processed records before the dialog appears,
					// and each employee then refreshes it with its count, id and name.
					progress.RefreshProgress(employeeCount, decimal.Zero, string.Empty);
					progress.Show();

					//For each employee
					foreach (decimal employeeId in employees)
					{
						// Pumping window messages here keeps the dialog responsive, so a Cancel
						// click is seen before the next employee starts.
						Application.DoEvents();
						if (progress.CancelReport)
						{
							// Breaking here skips the remaining employees, but execution still
							// goes on to the trailing FFD records and the file close below.
							IsCancelled = true;
							progress.Close();
							break;
						}
						employeeCount++;
						// The values come back in one tab-delimited string and are read one after
						// another, so the read order below must match this field list exactly.
						string employeeString = MiddleMan.GetField(connection, "employ", "fulfst,dtebth,state_,hiract,dtehre,dteina,eeoprx,emptyp", employeeId.ToString(), "recnum");
						string employeeName = MBString.Str_Nxt_Stx(ref employeeString, "\t");
						string employeeDOB = MBString.Str_Nxt_Stx(ref employeeString, "\t");

						string employeeState = MBString.Str_Nxt_Stx(ref employeeString, "\t");
						// Both flags are true only when the field text is exactly "1"; any other
						// value, including empty, gives false.
						bool employeeHireAct = (MBString.Str_Nxt_Stx(ref employeeString, "\t") == "1");
						string dateHired = MBString.Str_Nxt_Stx(ref employeeString, "\t");
						string dateTerminated = MBString.Str_Nxt_Stx(ref employeeString, "\t");
						bool employeeEEO = (MBString.Str_Nxt_Stx(ref employeeString, "\t") == "1");
						int empType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref employeeString, "\t"));
						
						// Only emptype values 1 and 3 set this flag, which feeds the EEO hours
						// calculation below.
						bool isHireActExemptedEmployee = empType == 1 || empType == 3;

						progress.RefreshProgress(employeeCount, employeeId, employeeName);

						//Get employee Calcs
						List<int> employeeCalcs = GetEmployeeCalcs(connection, employeeId);

						//Get List of all employee SDI/SUI/State Work tax states
						List<string> sdiStates = new List<string>();
						// Outside the US these lists stay empty and the three limit dictionaries
						// stay empty, so no state wages are capped.
						List<string> suiStates = new List<string>();
						List<string> stateWork = new List<string>();
						Dictionary<string, decimal> suiWageMaxCopy = new Dictionary<string, decimal>();
						Dictionary<string, decimal> sdiWageMaxCopy = new Dictionary<string, decimal>();
						Dictionary<string, decimal> pfmlWageMaxCopy = new Dictionary<string, decimal>();
						bool employeeIsWorkingInWashington = false;
						if (ReportingCountry == Country.US)
						{
							GetSdiSuiStatesForEmployee(connection, employeeId, out sdiStates, out suiStates, out stateWork, out employeeIsWorkingInWashington);
							// Each employee gets a fresh copy of the per-state limits, because the
							// Apply methods reduce the copies by ref as checks are processed and
							// the shared fields must start full for the next employee.
							suiWageMaxCopy = new Dictionary<string, decimal>(_suiWageMax); 
							sdiWageMaxCopy = new Dictionary<string, decimal>(_sdiWageMax);
							pfmlWageMaxCopy = new Dictionary<string, decimal>(_pfmlWageMax);
						}

						//Set YTDs to Max
						decimal socialWageMax = _socialWageMax;
						// Each of these locals starts at its annual limit and shrinks by the
						// taxable wages of every check, first in the prior-YTD loop and then in
						// the period loop, so it always holds the room left under that limit. The
						// Canada values hold remaining room despite their YTD names.
						decimal medicareWageMax = _medicareWageMax;
						decimal futaWageMax = _futaWageMax;
						decimal additionalMedicareTaxThreshold = _additionalMedicareTaxThreshold;
						// Declared per employee but reset at the start of each check, so it only
						// holds the current check's amount above the threshold.
						decimal additionalMedicareTaxableWages = decimal.Zero;
						decimal canadaCPPEarningsYTD = _canadaCPPWageMax;
						decimal canadaEIInsurableEarningsYTD = _canadaEIWageMax;
						decimal canadaPPIPEarningsYTD = _canadaPPIPWageMax;
						bool employeeCanadaPensionPlanQuebecPensionPlanExempt = false;
						bool employeeEmploymentInsuranceExempt = false;
						bool employeeProvincialParentalInsurancePlanExempt = false;

						//EMP
						EMPMap emp = CreateEMPRecord(connection, employeeId);
						string empRecord = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, emp);
						auf.WriteAufRecord(empRecord);
						// The three exemption flags are set only when the EMP map holds "X" for
						// them. They are read after the record text is generated because the map
						// stays in memory until it is released.
						employeeCanadaPensionPlanQuebecPensionPlanExempt = emp.GetData("CanadaPensionPlanQuebecPensionPlanExempt") == "X";
						employeeEmploymentInsuranceExempt = emp.GetData("EmploymentInsuranceExempt") == "X";
						employeeProvincialParentalInsurancePlanExempt = emp.GetData("ProvincialParentalInsurancePlanExempt") == "X";
						emp = null;

						//EFFs
						if (employeeIsWorkingInWashington)
						{
							// Only employees marked as working in Washington get this EFF, and
							// that mark is set only on the US path.
							EFFMap effMap = new EFFMap();
							effMap.SetData(eEFF.FFD_ID, "4041");
							effMap.SetData(eEFF.FieldValue, "Y");
							auf.WriteAufRecord(assembler.GenerateRecordFile(Assembler.eRecordType.EFF, effMap));
							effMap = null;
						}

						//Prep GEN lists
						List<string> kediList = new List<string>();
						// All record texts for one employee are gathered first and written after
						// the last check as three blocks: every GEN, then every ESI, then every
						// ELI.
						List<string> esiList = new List<string>();
						List<string> eliList = new List<string>();

						//Get employee YTDs from pay recs prior to the period
						employeePayrollRecords = GetPayrollRecords(connection, employeeId, ytdStartDate, ytdEndDate);
						// This loop writes nothing. It repeats the wage and limit steps of the
						// period loop so that checks paid earlier in the year use up the running
						// limits. A cancel breaks only this loop; the period loop and the employee
						// loop then see the same flag.
						foreach (int payrollCheckRecordId in employeePayrollRecords)
						{
							Application.DoEvents();
							if (progress.CancelReport) { break; }
							// Only the fields needed for the wage math are fetched here; the
							// period loop asks for more.
							string payrollCheckRecord = MiddleMan.GetField(connection, "payrec", "chkdte,taxste,ttlhrs,grspay,paytyp", payrollCheckRecordId.ToString(), "recnum");
							string payDate = MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t");
							string taxState = MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t");
							decimal totalHoursWorked = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							decimal grossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							int payType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));

							// Every federal wage bucket starts at gross pay, and the category
							// adjustments for the check then change each bucket separately.
							decimal federalTaxableSocialSecurityWages = grossPay;
							decimal federalTaxableMedicareWages = grossPay;
							decimal federalTaxableWages = grossPay;
							decimal otherFederalWages = grossPay;
							decimal federalUnemploymentTaxableWages = grossPay;
							Dictionary<string, decimal> fedTaxableWageAmounts = new Dictionary<string, decimal>();
							Dictionary<string, decimal> suiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> taxableSuiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> sdiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> taxableSdiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> pfmlWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> taxablePfmlWages = new Dictionary<string, decimal>();
							// Pay type 7 starts the CPP and EI buckets at zero, while the CPP
							// total and PPIP buckets still start at gross pay.
							decimal federalTaxableCPPWages = (payType != 7 ? grossPay : decimal.Zero);
							decimal federalTaxableEIWages = (payType != 7 ? grossPay : decimal.Zero);
							decimal totalCPPEarnings = grossPay;
							decimal totalPPIPInsurableEarnings = grossPay;
							decimal excludedEarnings = decimal.Zero;
							//Wage Adjustments
							Dictionary<int, decimal> p100WagesByCalcCategory = GetWageAdjustmentsForCheck(connection, payrollCheckRecordId);
							
							//Calculate Wages and Hours
							if (ReportingCountry == Country.US)
							{
								// The adjustments by calc category change the five federal buckets
								// in place through ref.
								CalculateFederalWageAmounts(p100WagesByCalcCategory, ref federalTaxableSocialSecurityWages, ref federalTaxableMedicareWages, ref federalTaxableWages, ref otherFederalWages, ref federalUnemploymentTaxableWages);
								//Calculate and apply max and save for subsequent payrecs ********
								additionalMedicareTaxableWages = decimal.Zero; //Reset each check (Can't be reported twice)
								// The threshold check uses Medicare wages before the Medicare cap
								// below. For example, with 1,000 of threshold left and 3,000 of
								// Medicare wages, 2,000 counts as additional wages and the
								// threshold drops to zero, so every later check's Medicare wages
								// count in full.
								if (federalTaxableMedicareWages > additionalMedicareTaxThreshold)
								{
									additionalMedicareTaxableWages = federalTaxableMedicareWages - additionalMedicareTaxThreshold;
								}
								additionalMedicareTaxThreshold -= federalTaxableMedicareWages;
								if (additionalMedicareTaxThreshold < decimal.Zero) { additionalMedicareTaxThreshold = decimal.Zero; }
								//Social Security, Medicare and FUTA
								if (federalTaxableSocialSecurityWages > socialWageMax) { federalTaxableSocialSecurityWages = socialWageMax; }
								// Each wage bucket is cut to the room left and the room then
								// shrinks by what was kept. For example, with 1,200 of Social
								// Security room and a 2,000 check, 1,200 is taxable and the room
								// becomes zero, so later checks report zero.
								socialWageMax -= federalTaxableSocialSecurityWages;
								if (federalTaxableMedicareWages > medicareWageMax) { federalTaxableMedicareWages = medicareWageMax; }
								medicareWageMax -= federalTaxableMedicareWages;
								if (federalUnemploymentTaxableWages > futaWageMax) { federalUnemploymentTaxableWages = futaWageMax; }
								futaWageMax -= federalUnemploymentTaxableWages;
								//Calculate State Amounts and Apply Max and save ********
								GetStateWages(connection, payrollCheckRecordId, payType, taxState, grossPay, p100WagesByCalcCategory, out fedTaxableWageAmounts);
								// The state amounts depend on the employee's SUI, SDI and
								// work-state lists and on the check's tax state, and they fill the
								// six dictionaries by ref.
								CalculateStateWageAmounts(connection, payrollCheckRecordId, p100WagesByCalcCategory, grossPay, payType, taxState, suiStates, sdiStates, stateWork, ref suiWages, ref taxableSuiWages, ref sdiWages, ref taxableSdiWages, ref pfmlWages, ref taxablePfmlWages);
								// Each Apply call caps the per-state taxable wages against the
								// employee's copied limits and carries the reduced limits on to
								// the next check.
								ApplyMaxToTaxableSuiWages(ref taxableSuiWages, ref suiWageMaxCopy);
								ApplyMaxToTaxableSdiWages(ref taxableSdiWages, ref sdiWageMaxCopy);
								ApplyMaxToTaxablePfmlWages(ref taxablePfmlWages, ref pfmlWageMaxCopy);
							}
							else if (ReportingCountry == Country.Canada)
							{
								// The CPP, EI and PPIP amounts use the same cut-and-reduce cap as
								// the US buckets, while the CPP total and the excluded earnings
								// are left uncapped.
								CalculateCanadaWageAmounts(p100WagesByCalcCategory, ref federalTaxableCPPWages, ref federalTaxableEIWages, ref totalCPPEarnings, ref totalPPIPInsurableEarnings, ref excludedEarnings);
								if (federalTaxableCPPWages > canadaCPPEarningsYTD) { federalTaxableCPPWages = canadaCPPEarningsYTD; }
								canadaCPPEarningsYTD -= federalTaxableCPPWages;
								if (federalTaxableEIWages > canadaEIInsurableEarningsYTD) { federalTaxableEIWages = canadaEIInsurableEarningsYTD; }
								canadaEIInsurableEarningsYTD -= federalTaxableEIWages;
								if (totalPPIPInsurableEarnings > canadaPPIPEarningsYTD) { totalPPIPInsurableEarnings = canadaPPIPEarningsYTD; }
								canadaPPIPEarningsYTD -= totalPPIPInsurableEarnings;
							}

						}
						
						// The EEO hours are computed once per employee from proxy hours and the
						// hire and termination dates, and only for the EEO-1 or CA pay data forms
						// with the employee's EEO flag set; otherwise they stay zero.
						Decimal ytdHoursEEO = 0;
						if ((IsFormEEO1 || IsFormCAPayData) && employeeEEO)
						{
							ytdHoursEEO = CalculateAnnualHoursWorkedForEeoUsingProxyHours(isHireActExemptedEmployee, dateHired, dateTerminated);
						}

						//For each payroll record in the period write GEN record
						employeePayrollRecords = GetPayrollRecords(connection, employeeId, _startDate, _endDate);
						// This loop picks up the limits where the prior-YTD loop left them, so
						// taxable wages in the period are capped by what is left for the year.
						foreach (int payrollCheckRecordId in employeePayrollRecords)
						{
							Application.DoEvents();
							if (progress.CancelReport) { break; }
							// Eleven tab-delimited fields are read in the same order as this list.
							// idNumber is passed on to the ESI and ELI builder.
							string payrollCheckRecord = MiddleMan.GetField(connection, "payrec", "chkdte,taxste,ttlhrs,grspay,addttl,netpay,strprd,payprd,paytyp,fovtwg,_idnum", payrollCheckRecordId.ToString(), "recnum");
							string payDate = MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t");
							string taxState = MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t");
							decimal totalHoursWorked = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							decimal grossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							decimal additionalAmounts = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							decimal netPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							string payPeriodStartDate = MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t");
							string payPeriodEndDate = MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t");
							int payType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							decimal outOfTerritoryWageAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t"));
							string idNumber = MBString.Str_Nxt_Str(1, ref payrollCheckRecord, "\t");

							decimal federalTaxableSocialSecurityWages = grossPay;
							decimal federalTaxableMedicareWages = grossPay;
							decimal federalTaxableWages = grossPay;
							decimal otherFederalWages = grossPay;
							decimal federalUnemploymentTaxableWages = grossPay;
							Dictionary<string, decimal> fedTaxableWageAmounts = new Dictionary<string, decimal>();
							Dictionary<string, decimal> suiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> taxableSuiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> sdiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> taxableSdiWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> pfmlWages = new Dictionary<string, decimal>();
							Dictionary<string, decimal> taxablePfmlWages = new Dictionary<string, decimal>();
							// The local wage dictionaries are filled only on the US path, and on
							// the Canada path they stay empty.
							Dictionary<int, decimal> localWageAmounts = new Dictionary<int, decimal>();
							Dictionary<int, decimal> localTaxableWageAmounts = new Dictionary<int, decimal>();
							decimal federalTaxableCPPWages = (payType != 7 ? grossPay : decimal.Zero);
							decimal federalTaxableEIWages = (payType != 7 ? grossPay : decimal.Zero);
							decimal totalCPPEarnings = grossPay;
							decimal totalPPIPInsurableEarnings = grossPay;
							decimal excludedEarnings = decimal.Zero;
							
							//Wage Adjustments
							Dictionary<int, decimal> p100WagesByCalcCategory = GetWageAdjustmentsForCheck(connection, payrollCheckRecordId);

							//Calculate Wages
							if (ReportingCountry == Country.US)
							{
								// These are the same federal and state steps as in the prior-YTD
								// loop, applied to the remaining limits.
								CalculateFederalWageAmounts(p100WagesByCalcCategory, ref federalTaxableSocialSecurityWages, ref federalTaxableMedicareWages, ref federalTaxableWages, ref otherFederalWages, ref federalUnemploymentTaxableWages);
								//Calculate and apply max and save for subsequent payrecs ********
								additionalMedicareTaxableWages = decimal.Zero; //Reset each check (Can't be reported twice)
								if (federalTaxableMedicareWages > additionalMedicareTaxThreshold)
								{
									additionalMedicareTaxableWages = federalTaxableMedicareWages - additionalMedicareTaxThreshold;
								}
								additionalMedicareTaxThreshold -= federalTaxableMedicareWages;
								if (additionalMedicareTaxThreshold < decimal.Zero) { additionalMedicareTaxThreshold = decimal.Zero; }
								//Social Security, Medicare and FUTA
								if (federalTaxableSocialSecurityWages > socialWageMax) { federalTaxableSocialSecurityWages = socialWageMax; }
								socialWageMax -= federalTaxableSocialSecurityWages;
								if (federalTaxableMedicareWages > medicareWageMax) { federalTaxableMedicareWages = medicareWageMax; }
								medicareWageMax -= federalTaxableMedicareWages;
								if (federalUnemploymentTaxableWages > futaWageMax) { federalUnemploymentTaxableWages = futaWageMax; }
								futaWageMax -= federalUnemploymentTaxableWages;
								//Calculate State Amounts and Apply Max and save ********
								GetStateWages(connection, payrollCheckRecordId, payType, taxState, grossPay, p100WagesByCalcCategory, out fedTaxableWageAmounts);
								CalculateStateWageAmounts(connection, payrollCheckRecordId, p100WagesByCalcCategory, grossPay, payType, taxState, suiStates, sdiStates, stateWork, ref suiWages, ref taxableSuiWages, ref sdiWages, ref taxableSdiWages, ref pfmlWages, ref taxablePfmlWages);
								ApplyMaxToTaxableSuiWages(ref taxableSuiWages, ref suiWageMaxCopy);
								ApplyMaxToTaxableSdiWages(ref taxableSdiWages, ref sdiWageMaxCopy);
								ApplyMaxToTaxablePfmlWages(ref taxablePfmlWages, ref pfmlWageMaxCopy);
								//Calculate Local Amounts
								bool taxable = false;
								// GetLocalWages sets the taxable flag by ref, and the flag then
								// decides how CalculateLocalWageAmounts treats the local wages.
								GetLocalWages(connection, payrollCheckRecordId, out localWageAmounts, ref taxable);
								CalculateLocalWageAmounts(p100WagesByCalcCategory, localWageAmounts, grossPay, out localTaxableWageAmounts, taxable);
							}
							else if (ReportingCountry == Country.Canada)
							{
								CalculateCanadaWageAmounts(p100WagesByCalcCategory, ref federalTaxableCPPWages, ref federalTaxableEIWages, ref totalCPPEarnings, ref totalPPIPInsurableEarnings, ref excludedEarnings);
								if (federalTaxableCPPWages > canadaCPPEarningsYTD) { federalTaxableCPPWages = canadaCPPEarningsYTD; }
								canadaCPPEarningsYTD -= federalTaxableCPPWages;
								if (federalTaxableEIWages > canadaEIInsurableEarningsYTD) { federalTaxableEIWages = canadaEIInsurableEarningsYTD; }
								canadaEIInsurableEarningsYTD -= federalTaxableEIWages;
								if (totalPPIPInsurableEarnings > canadaPPIPEarningsYTD) { totalPPIPInsurableEarnings = canadaPPIPEarningsYTD; }
								canadaPPIPEarningsYTD -= totalPPIPInsurableEarnings;
							}
							Dictionary<int, decimal> calcAmounts;
							// The calc amounts for this check feed the tax totals and the ESI and
							// ELI builders on both country paths.
							GetCalcAmountsForCheck(connection, payrollCheckRecordId, payType, out calcAmounts);

							//Hours and days for the check
							decimal totalHoursReg = decimal.Zero;
							decimal totalHoursOT = decimal.Zero;
							decimal totalHoursPremOT = decimal.Zero;
							decimal totalHoursSick = decimal.Zero;
							decimal totalHoursHoliday = decimal.Zero;
							int daysWorked = 0;
							int weeksWorked = 0;
							// The hours and days are fetched for every check, though on the Canada
							// path no field in this method uses them.
							CalculateHoursAndDays(connection, payrollCheckRecordId, payType, out totalHoursReg, out totalHoursOT, out totalHoursPremOT, out totalHoursSick, out totalHoursHoliday, out daysWorked, out weeksWorked);

							if (ReportingCountry == Country.US)
							{

								//Get Taxes from list of PayCalcs
								decimal totalSocialSecurityTax = decimal.Zero;
								decimal totalMedicareTax = decimal.Zero;
								decimal totalFederalIncomeTax = decimal.Zero;
								decimal totalEmployerSocialSecurityTax = decimal.Zero;
								decimal totalEmployerMedicareTax = decimal.Zero;
								decimal totalOtherFederalTax = decimal.Zero;
								decimal totalFederalUnemploymentTax = decimal.Zero;
								// The federal tax totals come from matching the employee's calcs
								// against this check's calc amounts.
								GetFederalTaxAmountsForCheck(employeeCalcs, calcAmounts, out totalSocialSecurityTax, out totalMedicareTax, out totalFederalIncomeTax, out totalEmployerSocialSecurityTax, out totalEmployerMedicareTax, out totalOtherFederalTax, out totalFederalUnemploymentTax);
								//ESI and ELI records
								CreateESIandELIRecordsForCheck(connection, idNumber, employeeHireAct, employeeCalcs, calcAmounts, payDate, payPeriodStartDate, payPeriodEndDate, totalHoursReg, totalHoursOT, totalHoursPremOT, daysWorked, weeksWorked, employeeState, fedTaxableWageAmounts, suiWages, taxableSuiWages, sdiWages, taxableSdiWages, pfmlWages, taxablePfmlWages, federalTaxableSocialSecurityWages, outOfTerritoryWageAmount, ref esiList, ref eliList);
							 
								//Local taxes
								CreateELIRecordsForLocalTaxes(calcAmounts, payDate, payPeriodStartDate, payPeriodEndDate, localTaxableWageAmounts, ref eliList);

								//Employer Social Security exempt if Hire Act
								int payDateNumber = MBDate.Date2Num(payDate);
								// The employer Social Security tax is zeroed only for a HIRE Act
								// employee whose pay date falls in the inclusive exemption range,
								// compared as date numbers; this affects only the GEN record
								// below.
								if (employeeHireAct && payDateNumber >= hireActExemptionStartDateNum && payDateNumber <= hireActExemptionEndDateNum) { totalEmployerSocialSecurityTax = decimal.Zero; }

								//Handle Excess Addl Med Tax
								decimal excessAddlMediTax = decimal.Zero;
								// The additional tax is moved out of the Medicare withholding. For
								// example, with a rate of 2 and 2,000 of additional wages it is
								// 40.00; if 100 was withheld, Medicare shows 60 and additional
								// shows 40, while with only 30 withheld the additional is capped
								// at 30 and Medicare shows zero.
								if (additionalMedicareTaxableWages > decimal.Zero)
								{
									excessAddlMediTax = MBNumber.Rnd_Num(additionalMedicareTaxableWages * _additionalMedicareTaxRate / 100M, 2);
									if (totalMedicareTax > excessAddlMediTax)
									{
										totalMedicareTax -= excessAddlMediTax;
									}
									else
									{
										excessAddlMediTax = totalMedicareTax;
										totalMedicareTax = decimal.Zero;
									}
								}

								//GEN
								GENMap gen = new GENMap();
								gen.SetData(eGEN.CheckDate, payDate);
								gen.SetData(eGEN.PayPeriodStart, payPeriodStartDate);
								gen.SetData(eGEN.PayPeriodEnd, payPeriodEndDate);
								// The reported gross pay includes the check's additional amounts,
								// while every taxable wage bucket above starts from gross pay
								// alone.
								gen.SetData(eGEN.GrossPay, FormatDecimalValue(grossPay + additionalAmounts));
								gen.SetData(eGEN.NetPay, FormatDecimalValue(netPay));
								// Social Security and Medicare wages are reported as "0" when
								// neither employee nor employer tax was taken for the check, even
								// if taxable wages remain.
								gen.SetData(eGEN.SSWages, (totalSocialSecurityTax + totalEmployerSocialSecurityTax) == decimal.Zero ? "0" : FormatDecimalValue(federalTaxableSocialSecurityWages));
								gen.SetData(eGEN.SSWithheld, FormatDecimalValue(totalSocialSecurityTax));
								gen.SetData(eGEN.MedicareWages, (totalMedicareTax + totalEmployerMedicareTax) == decimal.Zero ? "0" : FormatDecimalValue(federalTaxableMedicareWages));
								gen.SetData(eGEN.MedicareWithheld, FormatDecimalValue(totalMedicareTax));
								gen.SetData(eGEN.FedWages, FormatDecimalValue(federalTaxableWages));
								gen.SetData(eGEN.FedWithheld, FormatDecimalValue(totalFederalIncomeTax));
								gen.SetData(eGEN.FUTALiability, FormatDecimalValue(totalFederalUnemploymentTax));
								gen.SetData(eGEN.TotalFUTAWages, FormatDecimalValue(otherFederalWages));
								gen.SetData(eGEN.TaxableFUTAWages, FormatDecimalValue(federalUnemploymentTaxableWages));
								gen.SetData(eGEN.SSEmployerMatch, FormatDecimalValue(totalEmployerSocialSecurityTax));
								gen.SetData(eGEN.MedicareEmployerMatch, FormatDecimalValue(totalEmployerMedicareTax));
								gen.SetData(eGEN.EIC, FormatDecimalValue(totalOtherFederalTax));
								gen.SetData(eGEN.AdditionalMedicareTax, FormatDecimalValue(excessAddlMediTax));
								gen.SetData(eGEN.AdditionalMedicareWages, FormatDecimalValue(additionalMedicareTaxableWages));
								//EEO-1 Hours or CA Pay Data Hours
								if ((IsFormEEO1 || IsFormCAPayData) && employeeEEO)
								{
									// The yearly EEO hours go onto the first GEN record of the
									// period, less that check's premium overtime, sick and holiday
									// hours. They are then zeroed, so later checks start from
									// zero.
									gen.SetData(eGEN.EEOHours, FormatDecimalValue((ytdHoursEEO - totalHoursPremOT - totalHoursSick - totalHoursHoliday)));
									gen.SetData(eGEN.CAEEOHours, FormatDecimalValue(ytdHoursEEO));
									ytdHoursEEO = decimal.Zero; //So it's only added once
								}
								else
								{
									// Without EEO reporting, these two fields carry the check's
									// regular and overtime hours instead.
									gen.SetData(eGEN.EEOHours, FormatDecimalValue(totalHoursReg));
									gen.SetData(eGEN.CAEEOHours, FormatDecimalValue(totalHoursOT));
								}
								// The GEN text is held in the employee's list and written with the
								// others after the last check.
								kediList.Add(assembler.GenerateRecordFile(Assembler.eRecordType.GEN, gen));
								gen = null;
							}
							else if (ReportingCountry == Country.Canada)
							{
								string provinceOfEmployment = taxState;
								decimal totalCPPEarningsAmount = federalTaxableCPPWages;
								decimal totalEIInsurableEarningsAmount = federalTaxableEIWages;
								decimal totalPPIPInsurableEarningsAmount = totalPPIPInsurableEarnings;

								// CPP earnings are zeroed when the payroll rule reports them as
								// excluded for the employee's birth date and pay date, with QC as
								// the tax state passed as a flag.
								if (Payroll.AreWagesExcludedFromCPPEarnings(employeeDOB, payDate, taxState == "QC"))
								{
									totalCPPEarningsAmount = decimal.Zero;
								}

								//Convert monetary values to be reported with Employee Exemption Flags
								decimal totalCPPEarningsAmountAfterEmployeeExemptionFlagProcessing = employeeCanadaPensionPlanQuebecPensionPlanExempt == true ? decimal.Zero : totalCPPEarningsAmount;
								// The exemption flags zero only the reported amounts; the running
								// limits above were still reduced by these checks.
								decimal totalEIInsurableEarningsAmountAfterEmployeeExemptionFlagProcessing = employeeEmploymentInsuranceExempt == true ? decimal.Zero : totalEIInsurableEarningsAmount;
								decimal totalPPIPInsurableEarningsAmountAfterEmployeeExemptionFlagProcessing = employeeProvincialParentalInsurancePlanExempt == true ? decimal.Zero : totalPPIPInsurableEarningsAmount;
								// For example, a gross of 1,000 with 50 of additional amounts and
								// 200 of excluded earnings reports 850.
								decimal grossWagesAmount = grossPay + additionalAmounts - excludedEarnings;
								// The out-of-province amount is always zero here.
								decimal outOfProvinceWageAmount = decimal.Zero;
							
								if (payType == 7)
								{
									// For pay type 7 the full gross pay goes into its own ESI
									// record, and the GEN gross and the gross passed to the
									// regular ESI builder are then zero.
									CreateESIRecordForRetiringAllowance_CANADA(payDate, payPeriodStartDate, payPeriodEndDate, provinceOfEmployment, grossPay, ref esiList);
									grossWagesAmount = decimal.Zero;
								}
								CreateESIRecordsForCheck_CANADA(employeeCalcs, calcAmounts, payDate, payPeriodStartDate, payPeriodEndDate, provinceOfEmployment, grossWagesAmount, totalCPPEarningsAmountAfterEmployeeExemptionFlagProcessing, totalEIInsurableEarningsAmountAfterEmployeeExemptionFlagProcessing, totalPPIPInsurableEarningsAmountAfterEmployeeExemptionFlagProcessing, outOfProvinceWageAmount, ref esiList);
								
								//GEN
								GENMap gen = new GENMap();
								// Canadian dates go through SwapCanadianFormat, while the US GEN
								// record uses the check dates as fetched.
								gen.SetData(eGEN.CheckDate, MBDate.SwapCanadianFormat(payDate)); 
								gen.SetData(eGEN.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStartDate)); 
								gen.SetData(eGEN.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEndDate)); 
								gen.SetData(eGEN.GrossPay, FormatDecimalValue(grossWagesAmount));
								gen.SetData(eGEN.NetPay, FormatDecimalValue(netPay));
								kediList.Add(assembler.GenerateRecordFile(Assembler.eRecordType.GEN, gen));
								gen = null;
							}


						}
						//Write empEX Gens
						auf.WriteAufRecord(kediList);
						// The three blocks are written in this order even when the checks were cut
						// short by a cancel, so an employee already started keeps its EMP record.
						auf.WriteAufRecord(esiList);
						auf.WriteAufRecord(eliList);
						employeeCalcs = null;
						sdiStates = null;
						suiStates = null;
						suiWageMaxCopy = null;
						sdiWageMaxCopy = null;
						kediList = null;
						esiList = null;
						eliList = null;
					}
					
					//FFD IF ADDED 941 Adjustment
					if (_941ThirdPartyAdjustment > decimal.Zero)
					{
						// This is written once after every employee, with the adjustment negated,
						// so 250 is written as -250.
						FFDMap ffdMap = new FFDMap();
						ffdMap.SetData(eFFD.FormName, "941_FORM");
						ffdMap.SetData(eFFD.FieldName, "Sick Pay");
						ffdMap.SetData(eFFD.FieldValue, FormatDecimalValue(_941ThirdPartyAdjustment * -1M));
						auf.WriteAufRecord(assembler.GenerateRecordFile(Assembler.eRecordType.FFD, ffdMap));
						ffdMap = null;
					}

					//FFD IF EEO-1
					if (IsFormEEO1 || IsFormCAPayData)
					{
						// When both form flags are set, the EEO-1 form name is used.
						string formName = String.Empty;
						if (IsFormEEO1)
						{
							formName = "EEO-1_COMPONENT_2_FORM";
						}
						else
						{
							formName = "CA_PAY_DATA_FORM";
						}

						string fields = "cmpany.eeonum,cmpany.eeocde";
						// The company fields come back tab-delimited, so index 0 holds eeonum and
						// index 1 holds eeocde, in the same order as the field list.
						string cmpanyFields = MiddleMan.GetField(connection, "cmpany", fields, String.Empty, String.Empty);
						string[] companyValues = cmpanyFields.Split(char.Parse("\t"));

						FFDMap ffdMap = new FFDMap();
						ffdMap.SetData(eFFD.FormName, formName);
						ffdMap.SetData(eFFD.FieldName, "EEO Unit Number");
						ffdMap.SetData(eFFD.FieldValue, companyValues[0]);
						auf.WriteAufRecord(assembler.GenerateRecordFile(Assembler.eRecordType.FFD, ffdMap));
						ffdMap = new FFDMap();
						ffdMap.SetData(eFFD.FormName, formName);
						ffdMap.SetData(eFFD.FieldName, "NAICS Code");
						ffdMap.SetData(eFFD.FieldValue, companyValues[1]);
						auf.WriteAufRecord(assembler.GenerateRecordFile(Assembler.eRecordType.FFD, ffdMap));
						ffdMap = null;
					}

					// The dialog is also closed in the cancel branch, and the using block disposes
					// it after this.
					progress.Close();
				}
			}
			// The file is closed on every path that reaches here, whether there were no employees,
			// a cancel, or a full run.
			auf.CloseAufFile();
		}
	}
}
