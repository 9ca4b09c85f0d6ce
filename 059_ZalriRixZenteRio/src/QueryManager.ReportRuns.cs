using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.IxteDex.AUF_Records;
using ZalriRix.IxteDex.BusinessObjects.Payroll;
using ZalriRix.DB;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.ZenteRio
{
    /// <summary>
    /// This handles all the queries and record generation.
    /// </summary>
    public partial class QueryManager
    {
        /// <summary>
        /// Runs the ACA Reporting.
        /// </summary>
        /// <param name="companyPathToCombineWith">If we are combining companies, this is the path of the additional employees in a peer company.</param>
        public void RunACAReport(string companyPathToCombineWith)
        {
            // Monthly hour threshold at or above which an employee without full-time status still
            // counts as full time.
            int PART_TIME_MIN_HOURS = 130;
            // Indexed by calendar month 1 to 12, so the arrays hold 13 slots. totalHours and
            // workingStatusIndex are reset for each employee. The two count arrays add up across
            // all employees.
            Decimal[] totalHours = new Decimal[13]; // Array of hours worked by each employee
            int[] workingStatusIndex = new int[13]; // Array of hourly status @93 of employee
            int[] totalEmployeesPerMonth = new int[13]; // Array of number of employees working
            int[] totalFTEmployeesPerMonth = new int[13]; // Array of number of full time employees only

            int countEmployees = 0;

            // Pull all the pay records from the table

            List<ACAPayrollInfo> employeePayInfo = new List<ACAPayrollInfo>();
            PayrollReports.LoadACAPayrollData(this._dataPath, ref employeePayInfo, true, 0);

            // The second company's pay records go into the same list. Pay records are grouped by
            // employee number, so matching numbers in both companies merge into one employee.
            if (companyPathToCombineWith.Length > 0)
            {
                // All databases are closed before and after loading the peer company so each load
                // opens its own data path.
                CBFunctions.Dbs_Cls_All();
                PayrollReports.LoadACAPayrollData(companyPathToCombineWith, ref employeePayInfo, false, 0);
                CBFunctions.Dbs_Cls_All();
            }
           
            // Group the pay records by employee

            var employeEGroups = from payRecord in employeePayInfo
                         group payRecord by payRecord.EmployeeNumber into group2
                         orderby group2.Key
                         select group2;


            //Pull all the useful ACA information from the employee table.
            List<Decimal> employeeVariables = GetAllEmployees();
            // Filled in the month loop below. It drives both the CMP count and the order of the
            // EMP/ECV records.
            List<Decimal> EmployeesWhoHaveEarnedTimeDuringReportYear = new List<decimal>();

            // Nothing is written, not even the file header, when there are no employees or no ACA
            // employee info.
            if (employeeVariables.Count > 0)
            {
                // get the employee info (for the monthly W2_Board and employee codes)

                List<ACAEmployeeInfo> ACAempInfo = GetACAEmployeeInfo();

                if (ACAempInfo.Count > 0)
                {
                    // get the house hold members.
                    List<ACACoveredIndividual> ACAhouseHold = GetACACoveredIndividuals();

                    // prep out the Universal File
                    BratalinUniversalFile aufFile = new BratalinUniversalFile(this._outputPath, this.Key, this.IncludeReadableOutput);
                    Assembler assembler = new Assembler();

                    // write the header
                    aufFile.WriteAufHeader(this._VER, this._DAT);

                    foreach (var employeeGroup in employeEGroups)
                    {
                        // Initialize variables for tracking hours
                        for (int month = 1; month < 13; month++)
                        {
                            totalHours[month] = 0;
                            workingStatusIndex[month] = 0;
                        }

                        bool employeeOrSpouse = false;
                        decimal employee = 0;

                        // Go through all the a pay recrord and fill out hours worked by month
                        foreach (ACAPayrollInfo payRecord in employeeGroup)
                        {
                            employee = payRecord.EmployeeNumber;

                            int payPeriodStartMonth = MBDate.GetMonthValue(payRecord.PayPeriodStart);
                            int payPeriodStartYear = MBDate.GetYearValue(payRecord.PayPeriodStart);

                            int payPeriodEndMonth = MBDate.GetMonthValue(payRecord.PayPeriodEnd);
                            int payPeriodEndYear = MBDate.GetYearValue(payRecord.PayPeriodEnd);

                            // We filtered it at the database level, but if someone combines the company files, we don't have our 
                            // date criteria there
                            if (payPeriodStartYear == this._reportingYear || payPeriodEndYear == this._reportingYear)
                            {
                                // Set only when at least one pay record falls in the reporting
                                // year. Groups whose records are all outside the year add nothing
                                // to the monthly counts.
                                employeeOrSpouse = true; //Flag to not count spouse as employee

                                // now check the paydate for the ACAEmployeeInfo match and assign the results
                                // if they are both in the same month
                                if (payPeriodStartMonth == payPeriodEndMonth)
                                {
                                    // A pay period that starts and ends in the same month puts all
                                    // of ACAHours1 into that month. The work status is taken from
                                    // that month's employee info row, if there is one.
                                    ACAEmployeeInfo employeeInfo = ACAempInfo.Find(x => x.CalendarMonth == payPeriodStartMonth && x.EmployeeNumber == payRecord.EmployeeNumber);

                                    if (employeeInfo != null)
                                    {
                                        workingStatusIndex[payPeriodStartMonth] = employeeInfo.WorkStatusIndex;
                                    }

                                    totalHours[payPeriodStartMonth] = totalHours[payPeriodStartMonth] + payRecord.ACAHours1; // add the hours
                                }
                                else
                                {
                                    // the pay period is spanning two months.  We will put the starting date into
                                    // the first month, and the ending date into the next month.
                                    
                                    if (payPeriodStartYear ==  this._reportingYear)
                                    {
                                        // When the period spans two months, the start month gets
                                        // ACAHours1 and the end month gets ACAHours2. Each side is
                                        // only counted when its own year is the reporting year.
                                        // For example, a period from Dec 28 of the prior year to
                                        // Jan 3 puts only ACAHours2 into January.
                                        ACAEmployeeInfo employeeInfo1 = ACAempInfo.Find(x => x.CalendarMonth == payPeriodStartMonth && x.EmployeeNumber == employee);

                                        if (employeeInfo1 != null)
                                        {
                                            workingStatusIndex[payPeriodStartMonth] = employeeInfo1.WorkStatusIndex;
                                        }

                                        totalHours[payPeriodStartMonth] = totalHours[payPeriodStartMonth] + payRecord.ACAHours1; // add the hours
                                    }

                                    if ( payPeriodEndYear == this._reportingYear)
                                    {
                                        // The end month keeps its own status lookup, so a status
                                        // change at the month boundary is recorded per month.
                                        ACAEmployeeInfo employeeInfo2 = ACAempInfo.Find(x => x.CalendarMonth == payPeriodEndMonth && x.EmployeeNumber == employee);

                                        if (employeeInfo2 != null)
                                        {

                                            workingStatusIndex[payPeriodEndMonth] = employeeInfo2.WorkStatusIndex;
                                        }

                                        totalHours[payPeriodEndMonth] = totalHours[payPeriodEndMonth] + payRecord.ACAHours2; // add the hours
                                    }
                                }
                            }
                        } // end of payrecord loop

                        // we only keep going if the person actully has hours for the reporting year.
                        if (employeeOrSpouse)
                        {
                            // Month 0 of each array is never used; months run 1 to 12. A status of
                            // 1 counts as full time whatever the hours.
                            for (int month = 1; month < 13; month++)
                            {
                                // Tally up total employees for each month    
                                // if 01 = full month empoyee, 03 = seasonal

                                if (workingStatusIndex[month] == 1)
                                {                                        
                                    totalFTEmployeesPerMonth[month] += 1;
                                    totalEmployeesPerMonth[month] += 1;

                                    // Only employees counted as full time in some month go on this
                                    // list. Part-timers add to the monthly totals but get no EMP
                                    // or ECV records below.
                                    if (!EmployeesWhoHaveEarnedTimeDuringReportYear.Contains(employee))
                                    {
                                        EmployeesWhoHaveEarnedTimeDuringReportYear.Add(employee);
                                    }
                                }
                                else
                                {
                                    // if employee is WSI variable time, bring hours into the equation
                                    if (totalHours[month] >= PART_TIME_MIN_HOURS)
                                    {
                                        totalFTEmployeesPerMonth[month] += 1;
                                        totalEmployeesPerMonth[month] += 1;

                                        if (!EmployeesWhoHaveEarnedTimeDuringReportYear.Contains(employee))
                                        {
                                            EmployeesWhoHaveEarnedTimeDuringReportYear.Add(employee);
                                        }
                                    }
                                    else if (totalHours[month] > 0)
                                    {
                                        totalEmployeesPerMonth[month] += 1;
                                    }
                                }
                            }
                        }
                    } // end of employee loop

                    // Create the CMP
                    countEmployees = EmployeesWhoHaveEarnedTimeDuringReportYear.Count();

                    // With no full-time employees, no CMP, EMP, ECV or ALE records are written.
                    if (countEmployees > 0)
                    {
                        // CMP goes first, then EMP/ECV/ECI for each employee, then one ALE at the
                        // end. The ALE needs the monthly totals and the applicant flag gathered in
                        // the loop.
                        CMPMap cmpMap = CreateCMPRecord(countEmployees);
                        string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
                        aufFile.WriteAufRecord(record);
                        cmpMap = null;

                        // used for the ECI
                        int payorCode = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(this._dataPath, "cmpany", "acapoc", string.Empty, string.Empty));

                        int countIterations = 0;
                        using (ProgressIndicator progress = new ProgressIndicator())
                        {
                            progress.TotalRecordCount = countEmployees;
                            progress.RefreshProgress(countIterations, 0, string.Empty);
                            progress.Show();

                            // for our circular reference counting (for the ALE)
                            bool altEmployerHasOptionallyCoveredIndividuals = false;

                            // now go through the employees again and make the ECV and ECI
                            // records.
                            foreach (var employee in EmployeesWhoHaveEarnedTimeDuringReportYear)
                            {
                                // Lets the progress window repaint and take the cancel click
                                // during the long loop.
                                System.Windows.Forms.Application.DoEvents();

                                // check if the user hit cancel
                                if (progress.CancelReport)
                                {
                                    // On cancel the loop stops, and the ALE record after it is
                                    // still written with the totals gathered so far.
                                    this.IsCancelled = true;
                                    progress.Close();
                                    break;
                                }

                                //load this employee's info
                                var employeeQuery = from thisEmployee in ACAempInfo
                                                    where thisEmployee.EmployeeNumber == employee
                                                    select thisEmployee;

                                List<ACAEmployeeInfo> employeeMonthsForThisYear = employeeQuery.ToList();

                                //load this person's household member's Info
                                var householdQuery = from thisEmp in ACAhouseHold
                                                     where thisEmp.RecordId == employee && thisEmp.RelationIndex == 0
                                                     select thisEmp;

                                ACACoveredIndividual employeeCoveredIndivdual = householdQuery.FirstOrDefault();

                                this.HasRecords = true;

                                // Fields come back tab separated in the order asked for. Each
                                // Str_Nxt_Stx takes the next one off empInfo.
                                string empInfo = CBFunctions.Dbs_Get_Fld(this._dataPath, "employ", "fulfst,fstnme,midini,lstnme,acaelc", employee.ToString(), "recnum");
                                string fullyFirst = MBString.Str_Nxt_Stx(ref empInfo, "\t");
                                string empFirst = MBString.Str_Nxt_Stx(ref empInfo, "\t");
                                string empMI = MBString.Str_Nxt_Stx(ref empInfo, "\t");
                                string empLast = MBString.Str_Nxt_Stx(ref empInfo, "\t");
                                // acaelc equal to 1 means the employee can receive electronic
                                // delivery. Any other value means they cannot.
                                bool canReceiveElectronic = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref empInfo, "\t")) == 1;
                                countIterations += 1;
                                progress.RefreshProgress(countIterations, employee, fullyFirst);
                                // write the EMP
                                EMPMap empMap = CreateEMPRecord(employee);
                                string empRecord = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, empMap);
                                aufFile.WriteAufRecord(empRecord);

                                // The && binds tighter than ||, so an ECV with data is written
                                // when the employee has monthly info rows or a covered row of
                                // their own.
                                if (employeeMonthsForThisYear != null && employeeMonthsForThisYear.Count() > 0 || employeeCoveredIndivdual != null)
                                {
                                    // make the ECV record.
                                    bool theEmployeeIsApplicant = (employeeCoveredIndivdual != null);

                                    if (theEmployeeIsApplicant)
                                    {
                                        altEmployerHasOptionallyCoveredIndividuals = true;
                                    }
        
                                    ECVMap ecvMap = CreateECVRecord(employeeMonthsForThisYear, theEmployeeIsApplicant, canReceiveElectronic, payorCode);
                                    string ecvRecord = assembler.GenerateRecordFile(Assembler.eRecordType.ECV, ecvMap);
                                    aufFile.WriteAufRecord(ecvRecord);

                                    ecvMap = null; // kill it.

                                    //write the ECI
                                    if (employeeCoveredIndivdual != null)
                                    {
                                        // The employee's own ECI carries their name from the
                                        // employ table. The other household members' ECIs get
                                        // empty name parts.
                                        ECIMap eciForEmployeeMap = CreateECIRecord(employeeCoveredIndivdual, empFirst, empMI, empLast);
                                        string eci1Record = assembler.GenerateRecordFile(Assembler.eRecordType.ECI, eciForEmployeeMap);
                                        aufFile.WriteAufRecord(eci1Record);
                                        eciForEmployeeMap = null;

                                        // now we need to see if there are any other Household Members
                                        var otherHouseHoldQuery = from covInd in ACAhouseHold
                                                                  where covInd.RecordId == employee && covInd.RelationIndex > 0
                                                                  select covInd;

                                        // if we stil have more indiviuals
                                        if (otherHouseHoldQuery != null)
                                        {
                                            foreach (ACACoveredIndividual coveredIndividual in otherHouseHoldQuery)
                                            {
                                                // generate the ECI for the rest of the household.
                                                ECIMap eciOtherHouseholdMap = CreateECIRecord(coveredIndividual, string.Empty, string.Empty, string.Empty);
                                                string eci2Record = assembler.GenerateRecordFile(Assembler.eRecordType.ECI, eciOtherHouseholdMap);
                                                aufFile.WriteAufRecord(eci2Record);
                                                eciOtherHouseholdMap = null;
                                            }
                                        }
                                    }
                                }		
                                else
                                {
                                    // see if the company doesn't match, we need to make an empty ECV for lat and long
                                    ECVMap ecvMap = CreateECVRecord(null, false, canReceiveElectronic, payorCode);
                                    string ecvRecord = assembler.GenerateRecordFile(Assembler.eRecordType.ECV, ecvMap);
                                    aufFile.WriteAufRecord(ecvRecord);

                                    ecvMap = null; // kill it.

                                }                      		 	
                            }

                            //write the ALE
                            ALEMap aleMap = CreateALERecord(altEmployerHasOptionallyCoveredIndividuals, totalFTEmployeesPerMonth, totalEmployeesPerMonth);
                            string aleRecord = assembler.GenerateRecordFile(Assembler.eRecordType.ALE, aleMap);
                            aufFile.WriteAufRecord(aleRecord);
                            aleMap = null;
                        }

                    } // end of countEmployees > 0    

                    aufFile.CloseAufFile();
                    aufFile = null;
                    assembler = null;
                }
            }
        }

        /// <summary>
        /// Runs the query to create the blank form.
        /// </summary>
        public void RunBlankForm()
        {
            BratalinUniversalFile aufFile = new BratalinUniversalFile(this._outputPath, this.Key, this.IncludeReadableOutput);
            Assembler assembler = new Assembler();

            // write the header
            aufFile.WriteAufHeader(this._VER, this._DAT);

            // create the CMP
            CMPMap cmpMap = CreateCMPRecord(0);
            string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
            aufFile.WriteAufRecord(record);
            cmpMap = null;
         
            aufFile.CloseAufFile();
            aufFile = null;
            assembler = null;

            this.HasRecords = true;
        }

        /// <summary>
        /// Runs the query for the Employee Electronic Consent report.
        /// </summary>
        /// <param name="employees">List of employee recnums</param>
        public void RunEmployeeElectronicConsentReport(List<decimal> employees)
        {
            // Set before anything is written, so an empty employee list still counts as having
            // records.
            this.HasRecords = true;

            BratalinUniversalFile aufFile = new BratalinUniversalFile(this._outputPath, this.Key, this.IncludeReadableOutput);
            Assembler assembler = new Assembler();

            // write the header
            aufFile.WriteAufHeader(this._VER, this._DAT);

            // write the cmpany header record.
            CMPMap cmpMap = CreateCMPRecord(employees.Count);
            string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
            aufFile.WriteAufRecord(record);
            cmpMap = null;

            // loop through our records
            int countIterations = 0;
            using (ProgressIndicator progress = new ProgressIndicator())
            {
                progress.TotalRecordCount = employees.Count;
                progress.RefreshProgress(countIterations, 0, string.Empty);
                progress.Show();
                foreach (decimal employee in employees)
                {
                    System.Windows.Forms.Application.DoEvents();

                    // check if the user hit cancel
                    if (progress.CancelReport)
                    {
                        this.IsCancelled = true;
                        progress.Close();
                        break;
                    }

                    // Only the full first name is read, and only to show in the progress window.
                    string empInfo = CBFunctions.Dbs_Get_Fld( this._dataPath, "employ", "fulfst", employee.ToString(), "recnum");
                    countIterations += 1;
                    progress.RefreshProgress(countIterations, employee, empInfo);

                    // write the EMP
                    EMPMap empMap = CreateEMPRecord(employee);
                    string empRecord = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, empMap);
                    aufFile.WriteAufRecord(empRecord);
                }
            }
             aufFile.CloseAufFile();
            aufFile = null;
            assembler = null;
        }

        /// <summary>
        /// Runs the querty for the Vendor Consent report.
        /// </summary>
        /// <param name="vendors">List of vendor recnums.</param>
        public void RunVendorElectronicConsentReport(List<decimal> vendors)
        {
            this.HasRecords = true;

            BratalinUniversalFile aufFile = new BratalinUniversalFile(this._outputPath, this.Key, this.IncludeReadableOutput);
            Assembler assembler = new Assembler();

            // write the header
            aufFile.WriteAufHeader(this._VER, this._DAT);

            //write the pyr
            PYRMap pyrMap = CreatePYRRecord();
            string pyrRecord = assembler.GenerateRecordFile(Assembler.eRecordType.PYR, pyrMap);
            aufFile.WriteAufRecord(pyrRecord);
            pyrMap = null;

            // loop through our records
            int countIterations = 0;
            using (ProgressIndicator progress = new ProgressIndicator())
            {
                progress.TotalRecordCount = vendors.Count;
                progress.RefreshProgress(countIterations, 0, string.Empty);
                progress.Show();
                foreach (decimal vendor in vendors)
                {
                    System.Windows.Forms.Application.DoEvents();

                    // check if the user hit cancel
                    if (progress.CancelReport)
                    {
                        this.IsCancelled = true;
                        progress.Close();
                        break;
                    }

                    string vendorInfo = CBFunctions.Dbs_Get_Fld(this._dataPath, "actpay", "vndnme", vendor.ToString(), "recnum");
                    countIterations += 1;
                    progress.RefreshProgress(countIterations, vendor, vendorInfo);

                    // write the RCP
                    RCPMap rcpMap = CreateRCPRecord(vendor);
                    string rcpRecord = assembler.GenerateRecordFile(Assembler.eRecordType.RCP, rcpMap);
                    aufFile.WriteAufRecord(rcpRecord);
                }
            }
            aufFile.CloseAufFile();
            aufFile = null;
            assembler = null;
        }

        /// <summary>
        /// Gets a list of all the employees in the employee table.
        /// Gets Recnum for the sort.
        /// </summary>
        /// <returns>A large list of employees recnums.</returns>
        private List<decimal> GetAllEmployees()
        {
            List<decimal> returnQ = new List<decimal>();
            // Index 1 gets the recnum of the current row after each open or next call.
            string[] fieldValueArray = new string[] { null, null };

            int pp_set_id = 0;

            int[] qry_fn_List = new int[2];
            string[] qry_fd_List = new string[2];
            int qry_Size = 0;

            string fldLst = "recnum";
            // The query sorts by fullst, so the returned recnums keep that order.
            string sql = "Select " + fldLst + " from employ order by fullst";

            int numrecs = CBFunctions.Dbs_Opn_Qry(0, this._dataPath, sql, fieldValueArray, ref fldLst, ref pp_set_id, ref qry_fn_List, ref qry_fd_List, ref qry_Size);

            // Dbs_Opn_Qry and Dbs_Nxt_Qry return zero when there are no more rows. An empty table
            // gives an empty list.
            while (numrecs != 0)
            {
                returnQ.Add(MBString.Str_Num_Val(fieldValueArray[1]));

                numrecs = CBFunctions.Dbs_Nxt_Qry(0, fieldValueArray, fldLst, pp_set_id, qry_fn_List, qry_fd_List);
            }

            // The query handle is closed even when no rows were read.
            numrecs = CBFunctions.Dbs_Cls_Qry(ref pp_set_id, qry_fd_List);

            return returnQ;
        }

        /// <summary>
        /// Gets a list of all the new hires in a given state.
        /// Gets Recnum for the sort.
        /// 
        /// Note that we got rid of the state only version by using a default range (1899-2099)
        /// </summary>
        /// <returns>A large list of new hire employee recnums.</returns>
        private List<decimal> GetNewHires()
        {
            List<decimal> returnQ = new List<decimal>();
            string[] fieldValueArray = new string[] { null, null };

            int pp_set_id = 0;

            int[] qry_fn_List = new int[2];
            string[] qry_fd_List = new string[2];
            int qry_Size = 0;

            string fldLst = "recnum";
            string sql = string.Empty;

            // The state "FE" selects new hires from every state. Any other state also filters on
            // taxste. Single quotes in the state are doubled for the SQL literal.
            if (this._reportingState == "FE")
            {
                // Dates are inserted between # marks, so _startDate and _endDate must already be
                // in a form the database accepts as a date literal.
                sql = "Select " + fldLst + " from employ where dtehre between #" + this._startDate + "# and #" + this._endDate + "#";
            }
            else
            {
                sql = "Select " + fldLst + " from employ where taxste = '" + (this._reportingState ?? string.Empty).Replace("'", "''") + " ' and dtehre between #" + this._startDate + "# and #" + this._endDate + "#";
            }

            int numrecs = CBFunctions.Dbs_Opn_Qry(0, this._dataPath, sql, fieldValueArray, ref fldLst, ref pp_set_id, ref qry_fn_List, ref qry_fd_List, ref qry_Size);

            while (numrecs != 0)
            {
                returnQ.Add(MBString.Str_Num_Val(fieldValueArray[1]));

                numrecs = CBFunctions.Dbs_Nxt_Qry(0, fieldValueArray, fldLst, pp_set_id, qry_fn_List, qry_fd_List);
            }

            numrecs = CBFunctions.Dbs_Cls_Qry(ref pp_set_id, qry_fd_List);

            return returnQ;
        }

        /// <summary>
        /// Builds one PIM record string for each used payroll calc, plus fixed extra PIMs for each
        /// country. Order: calcs in PayrollCalcs order, then the country extras.
        /// </summary>
        private List<String> CreatePIMRecords()
        {
            List<String> retval = new List<string>();

            // Load the accounts into a memory based variable
            foreach (PayCalc calc in this.PayrollCalcs)
            {
                string payName = string.Empty;
                int payId = 0;

                // Yonkers resident get a different name 
                if (calc.BratalinTaxType == 2024)
                {
                    payName = calc.CalcName + " (Resident)";
                    payId = 10001;
                }
                // HIRE Act special cases.  Bratalin ignores the pim_w2_box and calls it our 'Line' with the calc name.
                // Here we'll use the W2 Box ID as our PIM ID and the W2 Box Code as the name
                else if (calc.BratalinTaxType == 3401 && calc.W2BoxCode.Length > 0)
                {
                    payName = calc.W2BoxCode;
                    payId = calc.RecNum;
                }
                else
                {
                    payName = calc.CalcName;
                    payId = calc.RecNum;
                }

                ZalriRix.IxteDex.AUF_Records.PIM impl = new ZalriRix.IxteDex.AUF_Records.PIM(payName, payId);

                // Yonkers resident get a different description
                if (calc.BratalinTaxType == 2024)
                {
                    impl.SetDescription("Yonkers Resident");
                }
                else
                {
                    impl.SetDescription(calc.CalcName);
                }
                impl.SetState(calc.TaxState);

                // A tax type of 0 or less is left unset on the PIM.
                if (calc.BratalinTaxType > 0)
                {
                    impl.SetTaxType(calc.BratalinTaxType);
                }

                // We need to keep these within the locality box in the PIM, since the W2 generator keys off these.
                if ((calc.BratalinTaxType == 2022) || (calc.BratalinTaxType == 2023) || (calc.BratalinTaxType == 2024) || (calc.BratalinTaxType == 2025))
                {
                    impl.SetW2Locality("C");
                }

                impl.SetAccountNumber("" + calc.BratalinAccountNumber);

                // The local city, county, special, Cal SDI, SIT, Fed tax and FICA all work off of their own codes.
				// Custom calcs (zero tax type) should get sent. Reported calcs only get sent
                if (this.ReportingCountry == Country.US && ((calc.TaxType == 0) || (calc.TaxType > 6)) ||
						this.ReportingCountry == Country.Canada && ( calc.TaxType == 0 || calc.TaxType == 6 || calc.TaxType > 7))
                {
                    // if it is used, send it.
                    if (DataFunctions.IsPayrollCalcUsed(this._dataPath, calc.RecNum))
                    {
                        retval.Add(impl.GetRecord());
                    }
                }


                // Yonkers resident get both a resident and non-resident
                if (calc.BratalinTaxType == 2024)
                {
                    ZalriRix.IxteDex.AUF_Records.PIM impl2 = new ZalriRix.IxteDex.AUF_Records.PIM(calc.CalcName + " (Non-Resident)", 10002);

                    impl2.SetDescription("Yonkers Non-Resident");
                    impl2.SetState(calc.TaxState);
                    impl2.SetTaxType(2025);
                    impl2.SetW2Locality("C");
                    retval.Add(impl2.GetRecord());
                    impl2 = null;
                }
            }

            if (this.ReportingCountry == Country.US)
            {
                // Now create the HIRE Act PIM
                ZalriRix.IxteDex.AUF_Records.PIM impl = new ZalriRix.IxteDex.AUF_Records.PIM("HIRE Act Wages", 99999);

                impl.SetDescription("HIRE Act Wages");
                impl.SetState("FE");
                impl.SetTaxType(3325);

                // it is used, send it.
                retval.Add(impl.GetRecord());
                impl = null;
            }
            else if (ReportingCountry == Country.Canada)
            {
                // First do the Canada Federal CPP Employer via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaCppEmployer)
                {
                    CreateSpecialCanadaPIM(retval, "Employers CPP Contributions", kvp.Value, 4057, kvp.Key);
                }

                // First do the Canada Federal EI Employer via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaEIEmployer)
                {
                    CreateSpecialCanadaPIM(retval, "Employers EI Premiums", kvp.Value, 4056, kvp.Key);
                }

                // First do the Canada Federal CPP Earnings via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaCppQppEarnings)
                {
                    CreateSpecialCanadaPIM(retval, "CPP/QPP Pensionable Earnings", kvp.Value, 4016, kvp.Key);
                }

                // First do the Canada Federal CPP Contributions via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaCppContributions)
                {
                    CreateSpecialCanadaPIM(retval, "CPP Contributions", kvp.Value, 4012, kvp.Key);
                }

                // First do the Canada Federal EI Earnings via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaEIEarnings)
                {
                    CreateSpecialCanadaPIM(retval, "EI Insurable Earnings", kvp.Value, 4055, kvp.Key);
                }

                // First do the Canada Federal EI Premiums via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaEIPremiums)
                {
                    CreateSpecialCanadaPIM(retval, "EI Premiums", kvp.Value, 4014, kvp.Key);
                }

                // First do the Canada Federal Employment Income via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaEmploymentIncome)
                {
                    CreateSpecialCanadaPIM(retval, "Employment Income", kvp.Value, 4058, kvp.Key);
                }

                // First do the Canada Federal Income Tax Deducted via Dictionary
                foreach (KeyValuePair<string, int> kvp in this.PimIds_CanadaIncomeTaxDeducted)
                {
                    CreateSpecialCanadaPIM(retval, "Income Tax Deducted", kvp.Value, 4059, kvp.Key);
                }

                // Now create the Canada PQB Insurable Earnings PIM
                CreateSpecialCanadaPIM(retval, "PPIP Insurable Earnings", 99993, 4021, "QC");

                // Now create the Canada Pension Adjustment PIM
                CreateSpecialCanadaPIM(retval, "Pension Adjustment", 99994, 4019, string.Empty);

            }
            return retval;
        }
    }
}
