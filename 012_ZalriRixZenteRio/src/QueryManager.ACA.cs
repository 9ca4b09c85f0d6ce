// Health coverage (ACA) report, moved from QueryManager.HRForms.cs: it needs 033 Reporting (PayrollReports.LoadACAPayrollData).
using ZalriRix.IxteDex;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        /// <summary>
        /// Builds the health coverage file: a header, a company record with the certified employee
        /// count, EMP and ECV records for each included employee, ECI records for covered
        /// individuals, and finally one ALE record with the monthly counts.
        /// </summary>
        public void RunACAReport(RENBEREN.SQL.Connection connection, string combinedCompanyDatabaseName)
        {
            // An employee-month counts as full-time when it has 130 or more ACA hours or a work
            // status index of 1; any other month with hours above zero counts only toward the
            // total-employee tally.
            const int ACA_MINIMUM_HOURS = 130;
            decimal[] aPay_Periods = new decimal[13];
            int[] aMonthStat = new int[13];
            int[] aMonthEmp = new int[13];
            int[] aALEEmp = new int[13];
            int certifiedEmployeeCount = 0;

            List<ACAPayrollInfo> payrollData = new List<ACAPayrollInfo>();
            PayrollReports.LoadACAPayrollData(connection, ref payrollData, true, 0);

            //since ACA Payroll data might be in a different database, pull it the info from there
            if (combinedCompanyDatabaseName.Length > 0)
            {
                // Open ACA database
                using (RENBEREN.SQL.Database aCADatabase = DatabaseConnection.singleton.Database.Server.GetDatabase(combinedCompanyDatabaseName))
                {
                    using (RENBEREN.SQL.Connection aCAConnection = aCADatabase.CreateConnection())
                    {
                        PayrollReports.LoadACAPayrollData(aCAConnection, ref payrollData, false, 0);
                    }
                }
            }

            // Pay records from both databases are grouped per employee number and processed in
            // ascending employee order, so a person's rows from the second database merge into the
            // same group as rows from the first.
            var orderedGroup = payrollData.GroupBy(payRecord => payRecord.EmployeeNumber).OrderBy(newGroup => newGroup.Key);

            List<decimal> employees = GetAllEmployees(connection);
            List<decimal> employeesToInclude = new List<decimal>();
            if (employees.Count > 0)
            {
                List<ACAEmployeeInfo> acaEmployeeInfoRecords = GetACAEmployeeInfo(connection);
                if (acaEmployeeInfoRecords.Count > 0)
                {
                    List<ACACoveredIndividual> acaCoveredIndividualRecords = GetACACoveredIndividuals(connection);

                    BratalinUniversalFile file = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
                    Assembler assembler = new Assembler();
                    file.WriteAufHeader(_VER, _DAT);

                    foreach (IGrouping<decimal, ACAPayrollInfo> payrollInfoForSingleEmployee in orderedGroup)
                    {
                        // The per-month hours and status arrays are reset for each employee, while
                        // aMonthEmp and aALEEmp keep accumulating across employees for the ALE
                        // record. Index 0 is never used; months run from 1 to 12.
                        aPay_Periods = new decimal[13];
                        aMonthStat = new int[13];
                        int payPeriodStartMonth = 0;
                        int payPeriodEndMonth = 0;
                        int payPeriodStartYear = 0;
                        int payPeriodEndYear = 0;
                        string employeeLastName = string.Empty;
                        decimal employeeNumber = 0;
                        bool includeEmployee = false;

                        foreach (ACAPayrollInfo payRecord in payrollInfoForSingleEmployee)
                        {
                            employeeNumber = payRecord.EmployeeNumber;
                            payPeriodStartMonth = MBDate.GetMonthValue(payRecord.PayPeriodStart);
                            payPeriodStartYear = MBDate.GetYearValue(payRecord.PayPeriodStart);
                            payPeriodEndMonth = MBDate.GetMonthValue(payRecord.PayPeriodEnd);
                            payPeriodEndYear = MBDate.GetYearValue(payRecord.PayPeriodEnd);

                            // A pay period counts only when its start or end falls in the
                            // reporting year. A period that spans two calendar months splits its
                            // hours: ACAHours1 goes to the start month and ACAHours2 to the end
                            // month, and each half counts only if its own year matches the
                            // reporting year.
                            if ((payPeriodStartYear == _reportingYear) || (payPeriodEndYear == _reportingYear))
                            {
                                includeEmployee = true;
                                // A period inside a single month adds only ACAHours1. ACAHours2 is
                                // used just for the end month of a period that crosses a month
                                // boundary.
                                if (payPeriodStartMonth == payPeriodEndMonth)
                                {
                                    ACAEmployeeInfo employeeRow = acaEmployeeInfoRecords.Find(x => x.CalendarMonth == payPeriodStartMonth && x.EmployeeNumber == payRecord.EmployeeNumber);
                                    if (employeeRow != null)
                                    {
                                        // When several pay periods share a month, the status from
                                        // the last matching record wins, but the hours add up. For
                                        // example, two periods of 70 hours in March give 140,
                                        // which meets the 130-hour threshold.
                                        aMonthStat[payPeriodStartMonth] = employeeRow.WorkStatusIndex;
                                    }

                                    aPay_Periods[payPeriodStartMonth] += payRecord.ACAHours1;
                                }
                                else
                                {
                                    if (payPeriodStartYear == _reportingYear)
                                    {
                                        ACAEmployeeInfo employeeRow = acaEmployeeInfoRecords.Find(x => x.CalendarMonth == payPeriodStartMonth && x.EmployeeNumber == employeeNumber);
                                        if (employeeRow != null)
                                        {
                                            aMonthStat[payPeriodStartMonth] = employeeRow.WorkStatusIndex;
                                        }

                                        aPay_Periods[payPeriodStartMonth] += payRecord.ACAHours1;
                                    }

                                    if (payPeriodEndYear == _reportingYear)
                                    {
                                        ACAEmployeeInfo employeeRow = acaEmployeeInfoRecords.Find(x => x.CalendarMonth == payPeriodEndMonth && x.EmployeeNumber == employeeNumber);
                                        if (employeeRow != null)
                                        {
                                            aMonthStat[payPeriodEndMonth] = employeeRow.WorkStatusIndex;
                                        }

                                        aPay_Periods[payPeriodEndMonth] += payRecord.ACAHours2;
                                    }
                                }
                            }
                        }

                        if (includeEmployee)
                        {
                            for (int i = 1; i < 13; i++)
                            {
                                // A status of 1 counts the month as full-time regardless of hours.
                                // The continue stops the same month from being counted again by
                                // the hour checks below.
                                if (aMonthStat[i] == 1)
                                {
                                    aMonthEmp[i] += 1;
                                    aALEEmp[i] += 1;
                                    // An employee can qualify in several months but is listed only
                                    // once, so certifiedEmployeeCount is the number of distinct
                                    // qualifying employees, not employee-months.
                                    if (!employeesToInclude.Contains(employeeNumber))
                                    {
                                        employeesToInclude.Add(employeeNumber);
                                    }

                                    continue;
                                }

                                if (aPay_Periods[i] >= ACA_MINIMUM_HOURS)
                                {
                                    aMonthEmp[i] += 1;
                                    aALEEmp[i] += 1;
                                    if (!employeesToInclude.Contains(employeeNumber))
                                    {
                                        employeesToInclude.Add(employeeNumber);
                                    }

                                    continue;
                                }

                                if (aPay_Periods[i] > 0)
                                {
                                    aMonthEmp[i]++;
                                }
                            }
                        }
                    }

                    // The company record is written only after every employee has been scanned,
                    // because it needs the final certified count. If nobody qualifies, the file is
                    // still closed with only its header.
                    certifiedEmployeeCount = employeesToInclude.Count();
                    
                    if (certifiedEmployeeCount > 0)
                    {
                        IxteDex.Assemblers.CMPMap cmp = CreateCMPRecord(connection, certifiedEmployeeCount);
                        string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmp);
                        file.WriteAufRecord(record);
                        cmp = null;

                        int Secure_ACAPOC = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "cmpany", "acapoc", string.Empty, string.Empty));

                        int currentEmployee = 0;
                        using (ProgressIndicator progress = new ProgressIndicator())
                        {
                            progress.TotalRecordCount = certifiedEmployeeCount;
                            progress.RefreshProgress(currentEmployee, 0, string.Empty);
                            progress.Show();

                            bool hasCoverage = false;

                            //Create EMP and ECV/ECI Records
                            foreach (decimal employee in employeesToInclude)
                            {
                                // DoEvents lets the progress window handle a Cancel click during
                                // this long loop on the UI thread. After a cancel, the records
                                // written so far stay in the file, and the ALE record is still
                                // written after the loop.
                                System.Windows.Forms.Application.DoEvents();
                                if (progress.CancelReport)
                                {
                                    IsCancelled = true;
                                    progress.Close();
                                    break;
                                }

                                List<ACAEmployeeInfo> individualEmployeeCoverageInfo = acaEmployeeInfoRecords.Where(thisEmployee => thisEmployee.EmployeeNumber == employee).ToList();
                                // RelationIndex 0 marks the employee's own covered-individual row;
                                // rows with RelationIndex above 0 are written below as dependents.
                                ACACoveredIndividual coveredIndividual = acaCoveredIndividualRecords.Where(thisEmp => thisEmp.RecordId == employee && thisEmp.RelationIndex == 0).FirstOrDefault();

                                HasRecords = true;

                                // The field order in this list must match the order of the
                                // Str_Nxt_Stx calls below, because each call takes the next
                                // tab-separated value from the buffer.
                                string aDBuffer = MiddleMan.GetField(connection, "employ", "fulfst,fstnme,midini,lstnme,acaelc", employee.ToString(), "recnum");
                                string name, first, middle, last;
                                name = MBString.Str_Nxt_Stx(ref aDBuffer, "\t");
                                first = MBString.Str_Nxt_Stx(ref aDBuffer, "\t");
                                middle = MBString.Str_Nxt_Stx(ref aDBuffer, "\t");
                                last = MBString.Str_Nxt_Stx(ref aDBuffer, "\t");
                                bool ecverified = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref aDBuffer, "\t")) == 1;

                                currentEmployee++;
                                progress.RefreshProgress(currentEmployee, employee, name);

                                // EMP Record
                                IxteDex.Assemblers.EMPMap emp = CreateEMPRecord(connection, employee);
                                record = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, emp);
                                file.WriteAufRecord(record);

                                // ECV Record
                                if ((individualEmployeeCoverageInfo != null && individualEmployeeCoverageInfo.Count() > 0) || coveredIndividual != null)
                                {
                                    bool hasCoveredIndividual = coveredIndividual != null;
                                    // hasCoverage becomes true if any included employee has a
                                    // covered-individual row, and it stays true for the rest of
                                    // the run. It is passed to the ALE record once, after the
                                    // loop.
                                    if (hasCoveredIndividual) { hasCoverage = true;  }
                                    IxteDex.Assemblers.ECVMap ecv = CreateECVRecord(individualEmployeeCoverageInfo, hasCoveredIndividual, ecverified, Secure_ACAPOC);
                                    record = assembler.GenerateRecordFile(Assembler.eRecordType.ECV, ecv);
                                    file.WriteAufRecord(record);

                                    // The ECI records must follow the ECV record for the same
                                    // employee. The primary individual uses the employee's name;
                                    // dependents are created with empty name arguments.
                                    if (coveredIndividual != null)
                                    {
                                        // ECI Record (Primary)
                                        IxteDex.Assemblers.ECIMap eci = CreateECIRecord(coveredIndividual, first, middle, last);
                                        record = assembler.GenerateRecordFile(Assembler.eRecordType.ECI, eci);
                                        file.WriteAufRecord(record);

                                        // ECI Records (Dependents)
                                        IEnumerable<ACACoveredIndividual> dependents = acaCoveredIndividualRecords.Where(covInd => covInd.RecordId == employee && covInd.RelationIndex > 0);
                                        if (dependents != null)
                                        {
                                            foreach (ACACoveredIndividual dependent in dependents)
                                            {
                                                eci = CreateECIRecord(dependent, string.Empty, string.Empty, string.Empty);
                                                record = assembler.GenerateRecordFile(Assembler.eRecordType.ECI, eci);
                                                file.WriteAufRecord(record);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // ECV Record
                                    IxteDex.Assemblers.ECVMap ecv = CreateECVRecord(null, false, ecverified, Secure_ACAPOC);
                                    record = assembler.GenerateRecordFile(Assembler.eRecordType.ECV, ecv);
                                    file.WriteAufRecord(record);
                                }
                            }

                            // ALE Record
                            IxteDex.Assemblers.ALEMap ale = CreateALERecord(hasCoverage, aALEEmp, aMonthEmp);
                            record = assembler.GenerateRecordFile(Assembler.eRecordType.ALE, ale);
                            file.WriteAufRecord(record);
                        }
                    }

                    file.CloseAufFile();
                    file = null;
                    assembler = null;
                }
            }
        }
    }
}
