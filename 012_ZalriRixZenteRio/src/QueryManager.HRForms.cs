/*
 * Builds HR report output files. Each public run method opens a BratalinUniversalFile at
 * _outputPath, writes a header from _VER and _DAT, writes one leading record (CMP, or PYR for
 * vendors), then writes an EMP or RCP record per selected ID, and closes the file. Employee IDs
 * come either from the caller or from GetAllEmployees or GetNewHires, which read recnum values
 * from the employ table. RunNewHireReport stores the state in _reportingState before GetNewHires
 * reads it, and GetNewHires also reads _startDate and _endDate. Every run that writes a file sets
 * HasRecords, and the consent reports set IsCancelled when the user cancels.
 */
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
        /// GetPayrollCalcs runs before any record is built. A file is written only when at least
        /// one employee exists, so with an empty table no file is created and HasRecords keeps its
        /// prior value.
        /// </summary>
        public void RunHRForms(RENBEREN.SQL.Connection connection)
        {
            GetPayrollCalcs(connection);
            List<decimal> empList = GetAllEmployees(connection);

            if (empList.Count > 0)
            {
                BratalinUniversalFile file = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
                Assembler assembler = new Assembler();
                file.WriteAufHeader(_VER, _DAT);

                // The CMP record receives the employee count, so it matches the number of EMP
                // records written after it.
                IxteDex.Assemblers.CMPMap cmp = CreateCMPRecord(connection, empList.Count);
                string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmp);
                file.WriteAufRecord(record);
                cmp = null;

                // EMP records are collected in memory and written in one call after the loop. The
                // file therefore holds the header, then CMP, then the EMP records in empList
                // order, which is fullst order from GetAllEmployees.
                List<string> employeeRecords = new List<string>();
                HasRecords = true;

                foreach (var employee in empList)
                {
                    IxteDex.Assemblers.EMPMap emp = CreateEMPRecord(connection, employee);
                    employeeRecords.Add(assembler.GenerateRecordFile(Assembler.eRecordType.EMP, emp));
                    emp = null;
                }

                file.WriteAufRecord(employeeRecords);
                file.CloseAufFile();
                employeeRecords = null;
                file = null;
                assembler = null;
            }
        }

        public void RunNewHireReport(RENBEREN.SQL.Connection connection, string reportingState)
        {
            // This must be assigned before GetNewHires, because that method reads it to choose its
            // SQL filter.
            _reportingState = reportingState;
            GetPayrollCalcs(connection);
            List<decimal> empList = GetNewHires(connection);

            // As in RunHRForms, no file is created and HasRecords is left alone when no new hires
            // fall in the date range.
            if (empList.Count > 0)
            {
                BratalinUniversalFile file = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
                Assembler assembler = new Assembler();
                file.WriteAufHeader(_VER, _DAT);

                IxteDex.Assemblers.CMPMap cmp = CreateCMPRecord(connection, empList.Count);
                string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmp);
                file.WriteAufRecord(record);
                cmp = null;

                List<string> employeeRecords = new List<string>();
                HasRecords = true;

                foreach (var employee in empList)
                {
                    // The decimal-to-int cast truncates any fraction toward zero, so 12.7 becomes
                    // 12. A value outside the int range throws OverflowException.
                    int thisEmployee = (int)employee;
                    IxteDex.Assemblers.EMPMap emp = CreateEMPRecord(connection, thisEmployee);
                    employeeRecords.Add(assembler.GenerateRecordFile(Assembler.eRecordType.EMP, emp));
                    emp = null;
                }

                file.WriteAufRecord(employeeRecords);
                file.CloseAufFile();
                employeeRecords = null;
                file = null;
                assembler = null;
            }
        }

        public void RunCanadaROE(RENBEREN.SQL.Connection connection, List<decimal> employees, string finalPayPeriodEnding, string payrollArchiveName, out bool hasFailureToDetermineSemiMonthlyPaySchedule, out decimal employeeWithFailure)
        {
            // Both out values come straight from ROEDataManager. HasRecords is then set to true
            // whatever they report.
            ROEDataManager(connection, employees, finalPayPeriodEnding, payrollArchiveName, out hasFailureToDetermineSemiMonthlyPaySchedule, out employeeWithFailure); 
            HasRecords = true;
        }


        /// <summary>
        /// Unlike the HR form runs, this method writes a file even for an empty employee list. It
        /// sets HasRecords first, and each EMP record is written as soon as it is built rather than
        /// collected.
        /// </summary>
        public void RunEmployeeElectronicConsentReport(RENBEREN.SQL.Connection connection, List<decimal> employees)
        {
            HasRecords = true;

            BratalinUniversalFile file = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            Assembler assembler = new Assembler();
            file.WriteAufHeader(_VER, _DAT);

            IxteDex.Assemblers.CMPMap cmp = CreateCMPRecord(connection, employees.Count);
            string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmp);
            file.WriteAufRecord(record);
            cmp = null;

            // Counts processed employees for the progress display. It starts at 0 so the first
            // refresh shows nothing done.
            int currentEmployee = 0;
            using (ProgressIndicator progress = new ProgressIndicator())
            {
                progress.TotalRecordCount = employees.Count;
                progress.RefreshProgress(currentEmployee, 0, string.Empty);
                progress.Show();

                foreach (decimal employee in employees)
                {
                    // The loop runs on the UI thread, so DoEvents is what lets the progress window
                    // repaint and register a Cancel click between records.
                    System.Windows.Forms.Application.DoEvents();
                    // On cancel the loop stops, and the records already written stay in the file.
                    // The file is still closed after the using block.
                    if (progress.CancelReport)
                    {
                        IsCancelled = true;
                        progress.Close();
                        break;
                    }

                    // The fulfst value fetched by recnum is used only as the progress label; the
                    // record itself is built by CreateEMPRecord.
                    string aDBuffer = MiddleMan.GetField(connection, "employ", "fulfst", employee.ToString(), "recnum");

                    currentEmployee++;
                    progress.RefreshProgress(currentEmployee, employee, aDBuffer);

                    IxteDex.Assemblers.EMPMap emp = CreateEMPRecord(connection, employee);
                    string empRecord = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, emp);
                    file.WriteAufRecord(empRecord);
                }
            }

            file.CloseAufFile();
            file = null;
            assembler = null;
        }

        /// <summary>
        /// Mirrors the employee consent report. Here the leading record is PYR, which takes no
        /// count, and each vendor yields one RCP record, with the vendor name from actpay shown in
        /// the progress window.
        /// </summary>
        public void RunVendorElectronicConsentReport(RENBEREN.SQL.Connection connection, List<decimal> vendors)
        {
            HasRecords = true;

            BratalinUniversalFile file = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            Assembler assembler = new Assembler();
            file.WriteAufHeader(_VER, _DAT);

            IxteDex.Assemblers.PYRMap pyr = CreatePYRRecord(connection);
            string record = assembler.GenerateRecordFile(Assembler.eRecordType.PYR, pyr);
            file.WriteAufRecord(record);
            pyr = null;

            int currentEmployee = 0;
            using (ProgressIndicator progress = new ProgressIndicator())
            {
                progress.TotalRecordCount = vendors.Count;
                progress.RefreshProgress(currentEmployee, 0, string.Empty);
                progress.Show();

                foreach (decimal vendor in vendors)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (progress.CancelReport)
                    {
                        IsCancelled = true;
                        progress.Close();
                        break;
                    }

                    string aDBuffer = MiddleMan.GetField(connection, "actpay", "vndnme", vendor.ToString(), "recnum");

                    currentEmployee++;
                    progress.RefreshProgress(currentEmployee, vendor, aDBuffer);

                    IxteDex.Assemblers.RCPMap rcp = CreateRCPRecord(connection, vendor);
                    string rcpRecord = assembler.GenerateRecordFile(Assembler.eRecordType.RCP, rcp);
                    file.WriteAufRecord(rcpRecord);
                }
            }

            file.CloseAufFile();
            file = null;
            assembler = null;
        }

        /// <summary>
        /// Produces a header plus a single CMP record built with a count of 0 and no employee
        /// records. HasRecords is set only after the file is closed.
        /// </summary>
        public void RunBlankForm(RENBEREN.SQL.Connection connection)
        {
            BratalinUniversalFile file = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            Assembler assembler = new Assembler();
            file.WriteAufHeader(_VER, _DAT);

            IxteDex.Assemblers.CMPMap cmp = CreateCMPRecord(connection, 0);
            string record = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmp);
            file.WriteAufRecord(record);
            cmp = null;

            file.CloseAufFile();
            file = null;
            assembler = null;

            HasRecords = true;
        }

        #region private methods
        /// <summary>
        /// Reads every employee recnum ordered by fullst. Each row string is converted to a string
        /// array, and element 1 is parsed as the number; the initial two-element array is replaced
        /// on each row.
        /// </summary>
        private List<decimal> GetAllEmployees(RENBEREN.SQL.Connection connection)
        {
            List<decimal> empList = new List<decimal>();
            string[] location = new string[2];

            string fieldList = "recnum";
            string sql = "Select " + fieldList + " from employ order by fullst";

            RowData rows = connection.ReadData(sql);
            List<string> results = rows.GetFieldData();

            foreach (string fieldResults in results)
            {
                location = MBString.ConvertToStringArray(fieldResults);
                empList.Add(MBString.Str_Num_Val(location[1]));
            }

            return empList;
        }

        private List<decimal> GetNewHires(RENBEREN.SQL.Connection connection)
        {
            List<decimal> empList = new List<decimal>();
            string[] location = new string[2];

            string fieldList = "recnum";
            string sql = string.Empty;

            // The value "FE" selects every hire in the date range with no state filter. Any other
            // value, including null, filters on taxste.
            if(_reportingState == "FE")
            {
                // _startDate and _endDate are enclosed in # characters as date literals, and
                // "between" includes both end dates.
                sql = "Select " + fieldList + " from employ where dtehre between #" + _startDate + "# and #" + _endDate + "#";
            }
            else
            {
                // A null state becomes empty, and each single quote is doubled so that the value
                // stays inside the quoted SQL literal.
                string reportingState = (_reportingState ?? string.Empty).Replace("'", "''");
                sql = "Select " + fieldList + " from employ where taxste = '" + reportingState + " ' and dtehre between #" + _startDate + "# and #" + _endDate + "#";
            }

            RowData rows = connection.ReadData(sql);
            List<string> results = rows.GetFieldData();

            foreach (string fieldResults in results)
            {
                location = MBString.ConvertToStringArray(fieldResults);
                // Results are returned in whatever order the query yields, since this query has no
                // order by clause.
                empList.Add(MBString.Str_Num_Val(location[1]));
            }

            return empList;
        }
        #endregion
    }
}
