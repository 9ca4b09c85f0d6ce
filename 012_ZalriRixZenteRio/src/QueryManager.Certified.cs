// Certified payroll reports, moved from QueryManager.cs: they need 033 Reporting (PayrollReports, EmployeeFringeBenefitHours) and QueryManager.FederalCertified, .StateCertified and .IllinoisCertified.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.IxteDex;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.Reporting;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        // Begin Bratalin Federal Certified Payroll Report Functions
        public void RunFederalCertifiedReport(Connection connection)
        {
            Dictionary<decimal, int> scatterJobNums = new Dictionary<decimal, int>();

            // Create the Certified Payroll Universal File
            BratalinUniversalFile aufFile = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            ZalriRix.IxteDex.Assembler aufAssembler = new ZalriRix.IxteDex.Assembler();

            GetPayrollCalcs(connection);
            
            int certifiedJobCount = 0;
            SortedDictionary<decimal, string> certifiedJobsWithEmployees = GetCertifiedJobsWithEmployees(connection, _endDate, out certifiedJobCount);

            // Write the AUF File Header
            aufFile.WriteAufHeader(_VER, _DAT);

            // Create CMP Record for the AUF File
            ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(connection, certifiedJobCount);

            // Write the AUF CMP Record
            string recordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.CMP, cmpMap);
            aufFile.WriteAufRecord(recordResult);
            cmpMap = null;

            // True when every certified job has an empty employee list, and also when there are no
            // jobs at all.
            IsOnlyCertifiedJobsWithNoWork = FindEmployeesForCertifiedJobs(certifiedJobsWithEmployees);

            // The header and CMP record are written even when there are no certified jobs, so the
            // file is always closed with at least those.
            if (certifiedJobsWithEmployees.Count > 0)
            {
                HasRecords = true;

                int recCount = 0;
                PayrollReports.ClcAry[] deductionRecords = null;
                PayrollReports.Crt_Red_Ded(connection, ref deductionRecords, ref recCount);

                Dictionary<int, string> FringeBenefits = GetCompanyFringeBenefits(deductionRecords);

                List<int> fringeBenefitsAssigned = new List<int>();

                int curJobNum = 0;

                using (ProgressIndicator pi = new ProgressIndicator())
                {

                    int totalCertifiedEmployees = GetTotalCertifiedEmployees(certifiedJobsWithEmployees);
                    pi.TotalRecordCount = totalCertifiedEmployees;
                    pi.RefreshProgress(curJobNum, 0, string.Empty);
                    pi.Show();

                    foreach (KeyValuePair<decimal, string> jobWithEmployees in certifiedJobsWithEmployees)
                    {
                        // Lets the progress window handle its Cancel button between jobs, since
                        // this loop runs on the UI thread.
                        Application.DoEvents();

                        if (pi.CancelReport)
                        {
                            IsCancelled = true;
                            pi.Close();
                            break;
                        }

                        // Create CJI Map for each Job
                        ZalriRix.IxteDex.Assemblers.CJIMap cjiMap = CreateCJIRecord(connection, jobWithEmployees.Key, certifiedJobsWithEmployees, ref scatterJobNums, _endDate);

                        // Write the AUF CJI Record
                        string recordResultCjiMap = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.CJI, cjiMap);
                        aufFile.WriteAufRecord(recordResultCjiMap);
                        cjiMap = null;

                        string idValue = jobWithEmployees.Value.ToString();
                        // The employee list is a tab-separated string of record numbers;
                        // Str_Nxt_Stx takes one token off the front each pass, so the loop ends
                        // once the string is empty.
                        while (idValue.Length > 0)
                        {
                            decimal recNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref idValue, "\t"));
                            
                            // Zero or unparsable tokens are skipped without a name lookup or a
                            // progress tick, so the progress count can end below
                            // totalCertifiedEmployees.
                            if (recNumber > 0)
                            {
                                string firstName = MiddleMan.GetField(connection, "employ", "fulfst", recNumber.ToString(), "recnum");

                                curJobNum++;
                                pi.RefreshProgress(curJobNum, recNumber, firstName);

                                List<EmployeeFringeBenefitHours> employeeFringeBenefits = new List<EmployeeFringeBenefitHours>();

                                bool wasCanceled = false;
                                List<string> employeeCertifiedJob = GetFederalCertifiedEmployeeInfoOnJob(connection, jobWithEmployees.Key, _endDate, recNumber, deductionRecords, ref employeeFringeBenefits, scatterJobNums, out wasCanceled);

                                if (wasCanceled)
                                {
                                    IsCancelled = true;
                                    pi.Close();
                                    // This break leaves only the employee loop; the outer job loop
                                    // goes on to the next job, where Application.DoEvents and the
                                    // CancelReport check end the run.
                                    break;
                                }
                                else
                                {
                                    ZalriRix.IxteDex.Assemblers.EJWMap ejwMap;
                                    ZalriRix.IxteDex.Assemblers.EMPMap empMap;
                                    ZalriRix.IxteDex.Assemblers.EFBMap efbMap;

                                    foreach (string recordInfo in employeeCertifiedJob)
                                    {
                                        // recordInfoForState keeps the whole line, fields
                                        // included; the state report reads field 55 from it for
                                        // the Illinois check.
                                        string recordInfoForState = recordInfo;
                                        string recordInfoCopy = recordInfo;
                                        // Each record line starts with payGroup and then
                                        // scatterSub; taking both off recordInfoCopy leaves only
                                        // the rest of the line for the EJW map.
                                        decimal payGroup = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));
                                        // scatterSub is read here only to strip it from
                                        // recordInfoCopy; the federal report writes EMP, EFB and
                                        // EJW for every line whatever its value.
                                        int scatterSub = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));

                                        // Create EMP Map
                                        // Use the 'Record Number' of the Employee
                                        empMap = CreateEMPRecord(connection, recNumber);

                                        // Write the EMP record
                                        string recordResultJobEmployee = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.EMP, empMap);
                                        aufFile.WriteAufRecord(recordResultJobEmployee);

                                        // Get the Fringe Benefits for this Employee
                                        var groupedFringeBenefitsForEmployee = employeeFringeBenefits.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);
                                        foreach (var groupedFringeBenefitForEmployee in groupedFringeBenefitsForEmployee)
                                        {
                                            decimal benefitAmount = 0;
                                            decimal employeeHours = 0;
                                            int deductionRecord = 0;
                                            string paymentMethod = string.Empty;
                                            
                                            foreach (EmployeeFringeBenefitHours efbInfo in groupedFringeBenefitForEmployee)
                                            {
                                                deductionRecord = efbInfo.DeductionRecord;
                                                benefitAmount += efbInfo.BenefitAmount;
                                                // Hours are assigned, not summed, because each entry
                                                // carries the employee's total hours; the last entry
                                                // in the group sets the divisor.
                                                employeeHours = efbInfo.AllHours;
                                                paymentMethod = efbInfo.PaymentMethod;
                                            }
                                            // A group with zero hours writes no EFB record, which
                                            // also keeps the rate division below from dividing by
                                            // zero.
                                            if (employeeHours > 0)
                                            {
                                                int scatterJobNum = 0;
                                                // Jobs whose numbers exceed the service's limit get
                                                // a substitute number from CreateCJIRecord through
                                                // scatterJobNums; other jobs use their own number
                                                // cut to int.
                                                if (!scatterJobNums.TryGetValue(jobWithEmployees.Key, out scatterJobNum))
                                                {
                                                    scatterJobNum = (int)jobWithEmployees.Key;
                                                }

                                                // Rate per hour from the summed benefit, e.g. 120.00
                                                // over 40 hours gives 3.00.
                                                decimal wageRateForFringeBenefit = benefitAmount / employeeHours;

                                                // Create EFB Map
                                                efbMap = CreateEFBRecord(deductionRecord, wageRateForFringeBenefit, paymentMethod, scatterJobNum);

                                                // Write the EFB Record
                                                string efbRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.EFB, efbMap);
                                                aufFile.WriteAufRecord(efbRecordResult);

                                                // Collects the distinct deductions actually used, so
                                                // that only those get a company-level CFB record
                                                // after all jobs are written.
                                                if (!fringeBenefitsAssigned.Contains(deductionRecord))
                                                {
                                                    fringeBenefitsAssigned.Add(deductionRecord);
                                                }
                                            }
                                        }

                                        // Create EJW Map
                                        ejwMap = CreateEJWFederalRecord(recordInfoCopy);

                                        // Write the EJW Record
                                        string ejwRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.EJW, ejwMap);
                                        aufFile.WriteAufRecord(ejwRecordResult);
                                    }
                                    ejwMap = null;
                                    empMap = null;
                                }
                            }
                        }
                    }

                    // Create CFB Map for each each unique in the fringeBenefitsAssigned
                    foreach (KeyValuePair<int, string> fringeBenefit in FringeBenefits)
                    {
                        // CFB records are written after every job's records, and only for benefits
                        // some employee used; on cancel this still runs for the benefits gathered
                        // so far.
                        if (fringeBenefitsAssigned.Contains(fringeBenefit.Key))
                        {
                            ZalriRix.IxteDex.Assemblers.CFBMap cfbMap = CreateCFBRecord(fringeBenefit.Key, fringeBenefit.Value);

                            // Write the AUF CFB Record
                            string recordResultCFB = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.CFB, cfbMap);
                            aufFile.WriteAufRecord(recordResultCFB);
                            cfbMap = null;
                        }
                    }
                    pi.Close();
                }
                // scatterJobNums is filled by CreateCJIRecord, so this message shows only when
                // some job number had to be replaced.
                if (scatterJobNums.Count > 0)
                {
                    MBMessageBox.mbMsgBox("The certified payroll data contains a job or jobs with job numbers greater than the maximum value allowed by Bratalin.\n\nThese jobs will appear in the Project List with the first few digits modified to create a unique number, and an asterisk added to the beginning of the Project Name.");
                }
            }
            // Closed on every path, including cancel and an empty job list.
            aufFile.CloseAufFile();
            aufFile = null;
            aufAssembler = null;
        }

        private bool FindEmployeesForCertifiedJobs(SortedDictionary<decimal, string> certifiedJobsWithEmployees)
        {
            // Starts true so an empty dictionary reports no work; any job with a non-empty
            // employee string makes it false.
            bool jobWithNoEmployees = true;

            foreach (KeyValuePair<decimal, string> jobWithEmployees in certifiedJobsWithEmployees)
            {
                if (!string.IsNullOrEmpty(jobWithEmployees.Value))
                {
                    jobWithNoEmployees = false;
                    break;
                }
            }

            return jobWithNoEmployees;
        }
        // End Bratalin Federal Certified Payroll Report Functions

        // Begin Bratalin State Certified Payroll Report Functions
        public void RunStateCertifiedReport(Connection connection, string reportingState)
        {
            Dictionary<decimal, int> scatterJobNums = new Dictionary<decimal, int>();

            // Flags the shared helpers that this run is a state certified report.
            isStateCertifiedReport = true;
            _reportingState = reportingState;

            bool reportCaliforniaCertifiedPayrollFringeBenefitsAsTotalAmounts = Sage.Settings.Application.IsSet("ReportCaliforniaCertifiedPayrollFringeBenefitsAsTotalAmounts");

            // Create the Certified Payroll Universal File
            BratalinUniversalFile aufFile = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            ZalriRix.IxteDex.Assembler aufAssembler = new ZalriRix.IxteDex.Assembler();

            GetPayrollCalcs(connection);
            
            int certifiedJobCount = 0;
            SortedDictionary<decimal, string> certifiedJobsWithEmployees = GetCertifiedJobsWithEmployees(connection, _endDate, out certifiedJobCount);
            
            // Write the AUF File Header
            aufFile.WriteAufHeader(_VER, _DAT);

            // Create CMP Record for the AUF File
            ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(connection, certifiedJobCount);

            // Write the AUF CMP Record
            string recordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.CMP, cmpMap);
            aufFile.WriteAufRecord(recordResult);
            cmpMap = null;

            IsOnlyCertifiedJobsWithNoWork = FindEmployeesForCertifiedJobs(certifiedJobsWithEmployees);

            if (certifiedJobsWithEmployees.Count > 0)
            {
                HasRecords = true;

                int recCount = 0;
                PayrollReports.ClcAry[] deductionRecords = null;
                PayrollReports.Crt_Red_Ded(connection, ref deductionRecords, ref recCount);

                Dictionary<int, string> FringeBenefits = GetCompanyFringeBenefits(deductionRecords);

                List<int> fringeBenefitsAssigned = new List<int>();

                int curJobNum = 0;

                using (ProgressIndicator pi = new ProgressIndicator())
                {
                    int totalCertifiedEmployees = GetTotalCertifiedEmployees(certifiedJobsWithEmployees);
                    pi.TotalRecordCount = totalCertifiedEmployees;
                    pi.RefreshProgress(curJobNum, 0, string.Empty);
                    pi.Show();

                    foreach (KeyValuePair<decimal, string> jobWithEmployees in certifiedJobsWithEmployees)
                    {
                        // Lets the progress window handle its Cancel button between jobs, since
                        // this loop runs on the UI thread.
                        Application.DoEvents();

                        if (pi.CancelReport)
                        {
                            IsCancelled = true;
                            pi.Close();
                            break;
                        }

                        // Create CJI Map for each Job
                        ZalriRix.IxteDex.Assemblers.CJIMap cjiMap = CreateCJIRecord(connection, jobWithEmployees.Key, certifiedJobsWithEmployees, ref scatterJobNums, _endDate);

                        // Write the AUF CJI Record
                        string recordResultCjiMap = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.CJI, cjiMap);
                        aufFile.WriteAufRecord(recordResultCjiMap);
                        cjiMap = null;

                        string idValue = jobWithEmployees.Value.ToString();
                        // The employee list is a tab-separated string of record numbers;
                        // Str_Nxt_Stx takes one token off the front each pass, so the loop ends
                        // once the string is empty.
                        while (idValue.Length > 0)
                        {
                            decimal recNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref idValue, "\t"));
                            // Unlike the federal report, the name lookup and progress tick happen
                            // before the recNumber check, so a zero or unparsable id still
                            // advances the progress count.
                            string firstName = MiddleMan.GetField(connection, "employ", "fulfst", recNumber.ToString(), "recnum");
                            curJobNum++;
                            pi.RefreshProgress(curJobNum, recNumber, firstName);

                            if (recNumber > 0)
                            {
                                List<EmployeeFringeBenefitHours> employeeFringeBenefits = new List<EmployeeFringeBenefitHours>();

                                bool wasCanceled = false;
                                List<string> employeeCertifiedJob = new List<string>();

                                if (reportingState == "IL")
                                {
                                    employeeCertifiedJob = GetStateCertifiedEmployeeInfoForIllinois(connection, jobWithEmployees.Key, _endDate, recNumber, deductionRecords, ref employeeFringeBenefits, scatterJobNums, out wasCanceled);
                                }
                                else
                                {
                                    employeeCertifiedJob = GetStateCertifiedEmployeeInfoOnJob(connection, reportingState, jobWithEmployees.Key, _endDate, recNumber, deductionRecords, ref employeeFringeBenefits, scatterJobNums, out wasCanceled);
                                }

                                if (wasCanceled)
                                {
                                    IsCancelled = true;
                                    pi.Close();
                                    // This break leaves only the employee loop; the outer job loop
                                    // goes on to the next job, where Application.DoEvents and the
                                    // CancelReport check end the run.
                                    break;
                                }
                                else
                                {
                                    ZalriRix.IxteDex.Assemblers.EJWMap ejwMap;
                                    ZalriRix.IxteDex.Assemblers.EMPMap empMap;
                                    ZalriRix.IxteDex.Assemblers.EFBMap efbMap;

                                    foreach (string recordInfo in employeeCertifiedJob)
                                    {
                                        // recordInfoForState keeps the whole line because
                                        // recordInfoCopy has payGroup and scatterSub taken off;
                                        // the Illinois check reads field 55 from the full line.
                                        string recordInfoForState = recordInfo;
                                        string recordInfoCopy = recordInfo;
                                        // Each record line starts with payGroup and then
                                        // scatterSub; taking both off recordInfoCopy leaves only
                                        // the rest of the line for the EJW map.
                                        decimal payGroup = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));
                                        int scatterSub = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));

                                        // Only lines with scatterSub 0 get an EMP record and EFB
                                        // records; lines with any other scatterSub still get an
                                        // EJW record, so one EMP/EFB set stays ahead of all its
                                        // EJW lines.
                                        if (scatterSub == 0)
                                        {
                                            // Skips the EMP record only for an Illinois payGroup 0
                                            // line whose tab-separated field at index 55 is "X";
                                            // every other line writes an EMP record before its
                                            // fringe benefits and EJW record.
                                            if (!(reportingState == "IL" && reportingState == "IL" && payGroup == 0 && MBString.Str_Nxt_Str(55, ref recordInfoForState, "\t") == "X"))
                                            {
                                                // Create EMP Map
                                                // Use the 'Record Number' of the Employee
                                                empMap = CreateEMPRecord(connection, recNumber);

                                                // Write the EMP record
                                                string recordResultJobEmployee = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.EMP, empMap);
                                                aufFile.WriteAufRecord(recordResultJobEmployee);
                                                empMap = null;
                                            }

                                            // Get the Fringe Benefits for this Employee
                                            var groupedFringeBenefitsForEmployee = employeeFringeBenefits.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);
                                            foreach (var groupedFringeBenefitForEmployee in groupedFringeBenefitsForEmployee)
                                            {
                                                decimal benefitAmount = 0;
                                                decimal employeeHours = 0;
                                                int deductionRecord = 0;
                                                string paymentMethod = string.Empty;

                                                foreach (EmployeeFringeBenefitHours efbInfo in groupedFringeBenefitForEmployee)
                                                {
                                                    deductionRecord = efbInfo.DeductionRecord;
                                                    benefitAmount += efbInfo.BenefitAmount;
                                                    // Hours are assigned, not summed, because each entry
                                                    // carries the employee's total hours; the last entry
                                                    // in the group sets the divisor.
                                                    employeeHours = efbInfo.AllHours;
                                                    paymentMethod = efbInfo.PaymentMethod;
                                                }
                                                if (employeeHours > 0)
                                                {
                                                    int scatterJobNum = 0;
                                                    // Jobs whose numbers exceed the service's limit get
                                                    // a substitute number from CreateCJIRecord through
                                                    // scatterJobNums; other jobs use their own number
                                                    // cut to int.
                                                    if (!scatterJobNums.TryGetValue(jobWithEmployees.Key, out scatterJobNum))
                                                    {
                                                        scatterJobNum = (int)jobWithEmployees.Key;
                                                    }

                                                    // When this application setting is on, California
                                                    // gets the summed benefit amount instead of a
                                                    // per-hour rate.
                                                    if (reportingState == "CA" && reportCaliforniaCertifiedPayrollFringeBenefitsAsTotalAmounts)
                                                    {
                                                        efbMap = CreateEFBRecord(deductionRecord, benefitAmount, paymentMethod, scatterJobNum);
                                                    }
                                                    else
                                                    {
                                                        // Rate per hour from the summed benefit, e.g. 120.00
                                                        // over 40 hours gives 3.00.
                                                        decimal wageRateForFringeBenefit = benefitAmount / employeeHours;

                                                        // Create EFB Map
                                                        efbMap = CreateEFBRecord(deductionRecord, wageRateForFringeBenefit, paymentMethod, scatterJobNum);
                                                    }

                                                    // Write the EFB Record
                                                    string efbRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.EFB, efbMap);
                                                    aufFile.WriteAufRecord(efbRecordResult);

                                                    // Collects the distinct deductions actually used, so
                                                    // that only those get a company-level CFB record
                                                    // after all jobs are written.
                                                    if (!fringeBenefitsAssigned.Contains(deductionRecord))
                                                    {
                                                        fringeBenefitsAssigned.Add(deductionRecord);
                                                    }
                                                }
                                                efbMap = null;
                                            }
                                        }

                                        // Create EJW Map
                                        ejwMap = CreateEJWStateRecord(recordInfoCopy);

                                        // Write the EJW Record
                                        string ejwRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.EJW, ejwMap);
                                        aufFile.WriteAufRecord(ejwRecordResult);
                                    }
                                    ejwMap = null;
                                }
                            }
                        }
                    }

                    foreach (KeyValuePair<int, string> fringeBenefit in FringeBenefits)
                    {
                        // CFB records are written after every job's records, and only for benefits
                        // some employee used; on cancel this still runs for the benefits gathered
                        // so far.
                        if (fringeBenefitsAssigned.Contains(fringeBenefit.Key))
                        {
                            ZalriRix.IxteDex.Assemblers.CFBMap cfbMap = CreateCFBRecord(fringeBenefit.Key, fringeBenefit.Value);

                            // Write the AUF CFB Record
                            string recordResultCFB = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.CFB, cfbMap);
                            aufFile.WriteAufRecord(recordResultCFB);
                            cfbMap = null;
                        }
                    }
                    pi.Close();
                }
                if (scatterJobNums.Count > 0)
                {
                    MBMessageBox.mbMsgBox("The certified payroll data contains a job or jobs with job numbers greater than the maximum value allowed by Bratalin.\n\nThese jobs will appear in the Project List with the first few digits modified to create a unique number, and an asterisk added to the beginning of the Project Name.");
                }
            }
            aufFile.CloseAufFile();
            aufFile = null;
            aufAssembler = null;
        }
        // End Bratalin State Payroll Report Functions
    }
}
