/*
 * Audits payroll data against stored employee balances, or rebuilds those balances, and writes
 * each finding to a temporary log file. The main Payroll_Audit overload first checks that the
 * Social Security/Medicare calculations (United States) or the CPP/EI calculations (Canada) exist.
 * It then logs uncomputed and unposted pay records and walks each employee's pay records to build
 * quarter wage totals and per-calculation quarter totals. In audit mode these totals are compared
 * with the EMPLOY and EMPQTD balances and with the expected tax amounts. When
 * GlobalConstants.UsrSpr is nonzero they are written back instead. The private helpers format log
 * lines, build the ID lists, choose the payroll year and size the CPP basic exemption.
 */
#region Imports

using System;
using ProductEdition = ZalriRix.BusinessLogic.ProductEdition;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.PayrollTax;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
#endregion

namespace ZalriRix.MasterBuilder.Posting
{
    internal class PayrollProcessor
    {
        /// <summary>
        /// Audits a single employee, or every employee when employee is 0, with message boxes and
        /// the print prompt both enabled. The log path and error text are discarded, so a caller
        /// that needs them must use the full overload.
        /// </summary>
        public static Dictionary<ErrorType, int> Payroll_Audit(ref ProgressBar ProgressBar1, ref Label Label1, ref Label Label2, decimal employee)
        {
            // These locals only receive the out values from the full overload, which discards
            // them.
            string errorLog = string.Empty;
            string errorMessage = string.Empty;

            return Payroll_Audit(ref ProgressBar1, ref Label1, ref Label2, false, false, out errorLog, out errorMessage, employee);
        }

        /// <summary>
        /// Audits every employee by passing 0 as the employee number. Callers choose whether
        /// messages and the print prompt are suppressed, and get the log path and error text back.
        /// </summary>
        public static Dictionary<ErrorType, int> Payroll_Audit(ref ProgressBar ProgressBar1, ref Label Label1, ref Label Label2, bool skipMessages, bool skipOptionToPrintReport, out string errorLog, out string errorMessage)
        {
            return Payroll_Audit(ref ProgressBar1, ref Label1, ref Label2, skipMessages, skipOptionToPrintReport, out errorLog, out errorMessage, 0);
        }

        /// <summary>
        /// Returns null when the audit is halted, cannot start, or runs in rebuild mode. It returns
        /// an empty dictionary when nothing was found, and the four error counts otherwise. Any
        /// exception is rethrown as PayrollAuditInternalException after the UI is reset and the log
        /// is deleted. The errorLog out value is the temp log path, which is deleted unless
        /// skipOptionToPrintReport is true and findings exist.
        /// </summary>
        public static Dictionary<ErrorType, int> Payroll_Audit(ref ProgressBar ProgressBar1, ref Label Label1, ref Label Label2, bool skipMessages, bool skipOptionToPrintReport, out string errorLog, out string errorMessage, decimal employee)
        {
            string line = string.Empty;
            StringBuilder dlgDta = new StringBuilder();
            dlgDta.Append(string.Empty);
            string calcNumberPadded = string.Empty;
            string calcNumberText = string.Empty;
            string calcName = string.Empty;
            int calcNumber = 0;
            string updateQuery = string.Empty;
            int filePosition = 0;
            int recordCount = 0;
            string queryFile = string.Empty;
            string qtdFieldList = string.Empty;
            string description = string.Empty;
            string employTotals = string.Empty;
            string employFieldList = string.Empty;
            string fieldValues = string.Empty;
            string fieldNames = string.Empty;

            decimal amount = 0;
            int medicareTaxable = 0;
            int socialSecurityTaxable = 0;
            int calcType = 0;
            int taxType = 0;
            string calcFields = string.Empty;
            int tmcCalcNumber = 0;
            int quarterDateErrors = 0;
            int quarterMismatch = 0;
            int payType = 0;
            decimal grossPay = 0;
            string checkDate = string.Empty;
            int quarter = 0;
            int recordStatus = 0;
            string payrecFields = string.Empty;
            decimal payRecordNumber = 0;
            string payRecords = string.Empty;
            string quarterMessage = string.Empty;

            int auditErrors = 0;
            string lastName = string.Empty;
            string firstName = string.Empty;
            string employeeFields = string.Empty;
            string birthDate = string.Empty;
            int ficaExempt = 0;
            int employeeIndex = 0;
            decimal employeeNumber = 0;
            string employeeList = string.Empty;
            int employeeCount = 0;
            int unpostedRecords = 0;
            int uncomputedRecords = 0;
            int queryStatus = 0;
            int queryError = 0;
            int queryHandle = 0;
            string fieldList = string.Empty;
            string query = string.Empty;
            string gLogfile = string.Empty;
            decimal thirdPartyPay = 0;
            int payPeriod = 0;
            decimal taxAmount = 0;
            decimal recordFicaWages = 0;
            decimal wagesToDate = 0;
            // Year picked by GetPayrollYear; it chooses which Additional Medicare threshold and
            // rate and which CPP annual exemption are used.
            int payrollYear = 0;

            // US Social Security / Medicare
            int employerMedicareCalc = 0;
            int employerFicaCalc = 0;
            int employeeMedicareCalc = 0;
            int employeeFicaCalc = 0;
            decimal ficaMax = 0;
            decimal ficaRate = 0;
            decimal medicareRate = 0;
            decimal employerFicaRate = 0;
            decimal employerMedicareRate = 0;
            decimal ficaCalcMax = 0;
            decimal employerFicaCalcMax = 0;
            decimal empFicaRate = 0;
            decimal empFicaMax = 0;
            decimal empMedicareRate = 0;
            decimal empEmployerFicaRate = 0;
            decimal empEmployerFicaMax = 0;
            bool hasEmployerFicaInfo = true;
            bool hireAct = false;
            bool employerFicaDisabled = false;
            decimal employeeFicaBalance = 0;
            decimal employerFicaBalance = 0;
            decimal employeeMedicareBalance = 0;
            decimal employerMedicareBalance = 0;
            decimal additionalMedicare = 0;
            decimal medicareWages = 0;
            decimal medicareTax = 0;
            decimal excessWages = 0;

            // Canada Pension Plan / Employment Insurance
            int employeeCppCalc = 0;
            int employerCppCalc = 0;
            int employeeEiCalc = 0;
            int employerEiCalc = 0;
            decimal cppMax = 0;
            decimal eiMax = 0;
            decimal cppRate = 0;
            decimal employerCppRate = 0;
            decimal cppCalcMax = 0;
            decimal employerCppCalcMax = 0;
            decimal eiRate = 0;
            decimal employerEiRate = 0;
            decimal eiCalcMax = 0;
            decimal employerEiCalcMax = 0;
            decimal empCppRate = 0;
            decimal empEmployerCppRate = 0;
            decimal empCppMax = 0;
            decimal empEmployerCppMax = 0;
            decimal empEiRate = 0;
            decimal empEmployerEiRate = 0;
            decimal empEiMax = 0;
            decimal empEmployerEiMax = 0;
            decimal savedCppWages = 0;
            decimal annualBasicExemption = 0;
            decimal startupCppExemption = 0;
            int paychecksSubjectToExemption = 0;
            bool wagesExcluded = false;
            decimal cppExemption = 0;
            decimal expectedEmployeeCpp = 0;
            decimal expectedEmployerCpp = 0;
            decimal employeeCppBalance = 0;
            decimal employerCppBalance = 0;
            decimal employeeEiBalance = 0;
            decimal employerEiBalance = 0;

            // All of these arrays are used from index 1 upward, and index 0 is left unused.
            // wageLabels[1..3] name the rows of quarterTotals. newRecord[1..18] holds the EMPQTD
            // fields, and queryValues[n] holds the n-th selected column.
            string[] wageLabels = new string[4];
            string[] newRecord = new string[19];
            string[] queryValues = new string[2];
            int[] queryInfo = new int[3];
            string[] queryTypes = new string[3];

            // quarterTotals[row, quarter] holds the audit totals: row 1 is gross wages, row 2 is
            // Social Security/CPP wages and row 3 is Medicare/EI wages. Columns 1 to 4 are
            // quarters. quarterBalances uses the same layout for the values stored on the employee
            // record.
            decimal[,] quarterTotals = new decimal[4, 5];
            // Indexed by calculation number and quarter. A calculation number of 10000 or more
            // throws IndexOutOfRangeException, which the outer catch turns into
            // PayrollAuditInternalException.
            decimal[,] calcTotals = new decimal[10000, 5];
            decimal[,] calcBalances = new decimal[10000, 5];
            decimal[,] quarterBalances = new decimal[4, 5];

            // Out parameters must be assigned before any return. errorLog is overwritten with the
            // log path once the file is created.
            errorLog = string.Empty;
            errorMessage = string.Empty;

            PayrollTaxes payrollTaxes = new PayrollTaxes();
            PayrollTaxes_Canada payrollTaxesCanada = new PayrollTaxes_Canada();

            Dictionary<ErrorType, int> wkErrorCounts = new Dictionary<ErrorType, int>();

            // DoEvents lets the label repaint before the long database work starts on the UI
            // thread.
            Label1.Text = "Reading payroll records...";
            Label2.Text = "";
            Application.DoEvents();

            GenWriter logWriter = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Each run writes to a fresh temp file with an .audpay extension. Every exit path
                // below disposes the writer and deletes this file, except the exit where findings
                // are kept for the caller.
                gLogfile = FileIO.CreateUniqueFileNameInTempfile(".audpay");
                logWriter = new GenWriter(gLogfile);
                errorLog = gLogfile;

                // Clears the halt flag. Another handler is expected to set StpAud to -1 while the
                // DoEvents calls pump messages, and the checks below poll for that value.
                GlobalConstants.StpAud = 0;

                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {
                    // Fic_Max returns the employee Social Security wage maximum and fills in the
                    // two rates and the two calculation record numbers. A zero maximum aborts the
                    // audit in both modes, but an error text is stored only when skipMessages is
                    // set.
                    ficaMax = DBPayrollFunctions.Fic_Max(ref ficaRate, ref medicareRate, ref employeeFicaCalc, ref employeeMedicareCalc, skipMessages);
                    if (ficaMax == 0)
                    {
                        if (skipMessages)
                        {
                            errorMessage = "Unable to audit payroll: No maximum found on Employee Social Security calculation.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }

                    // Reads the employer side. Both calculation maximums are then read from the
                    // dftmax field of the payded row whose recnum is the calculation number, so
                    // they can later be compared with each employee's own maximums.
                    DBPayrollFunctions.Fic_Emr(out employerFicaRate, ref employerMedicareRate, out employerFicaCalc, out employerMedicareCalc);
                    ficaCalcMax = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "dftmax", employeeFicaCalc.ToString(), "recnum"));
                    employerFicaCalcMax = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "dftmax", employerFicaCalc.ToString(), "recnum"));

                    // A calculation number of 0 means that calculation was not found. Each of the
                    // four checks stops the audit, either with a warning box (style 48) or with
                    // errorMessage when messages are suppressed.
                    if (employeeFicaCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employee Social Security calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employee Social Security calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }
                    if (employeeMedicareCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employee Medicare calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employee Medicare calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }
                    if (employerFicaCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employer Social Security calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employer Social Security calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }

                    if (employerMedicareCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employer Medicare calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employer Medicare calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }

                    // Row labels used in the wage-total mismatch lines, so their order must match
                    // the quarterTotals rows.
                    wageLabels[1] = "Gross Wages";
                    wageLabels[2] = "Fica Wages";
                    wageLabels[3] = "Medicare Wages";
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    // The Canadian overload returns the CPP and EI rates, maximums and employee
                    // calculation numbers through ref parameters.
                    DBPayrollFunctions.Fic_Max(ref cppRate, ref eiRate, ref cppMax, ref eiMax, ref employeeCppCalc, ref employeeEiCalc, skipMessages);
                    // A zero CPP or EI maximum aborts the audit only when skipMessages is true;
                    // with messages enabled the audit continues, and later caps use the zero
                    // value.
                    if (cppMax == 0)
                    {
                        if (skipMessages)
                        {
                            errorMessage = "Unable to audit payroll: No maximum found on Employee Canada Pension Plan calculation.";
                            ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                            return null;
                        }
                    }
                    if (eiMax == 0)
                    {
                        if (skipMessages)
                        {
                            errorMessage = "Unable to audit payroll: No maximum found on Employee Employment Insurance calculation.";
                            ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                            return null;
                        }
                    }
                    // The employer CPP and EI values come back through the same helper that
                    // returns the employer Social Security values in the United States branch. All
                    // four dftmax maximums are then read for the employee-versus-calculation
                    // comparisons.
                    DBPayrollFunctions.Fic_Emr(out employerCppRate, ref employerEiRate, out employerCppCalc, out employerEiCalc);
                    cppCalcMax = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "dftmax", employeeCppCalc.ToString(), "recnum"));
                    employerCppCalcMax = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "dftmax", employerCppCalc.ToString(), "recnum"));
                    eiCalcMax = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "dftmax", employeeEiCalc.ToString(), "recnum"));
                    employerEiCalcMax = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "dftmax", employerEiCalc.ToString(), "recnum"));

                    if (employeeCppCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employee Canada Pension Plan calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employee Canada Pension Plan calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }
                    if (employeeEiCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employee Employment Insurance calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employee Employment Insurance calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }
                    if (employerCppCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employer Canada Pension Plan calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employer Canada Pension Plan calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }

                    if (employerEiCalc == 0)
                    {
                        if (!skipMessages)
                        {
                            MBMessageBox.mbMsgBox("Unable to audit: Employer Employment Insurance calculation not found!", 48);
                        }
                        else
                        {
                            errorMessage = "Unable to audit payroll: Employer Employment Insurance calculation not found.";
                        }
                        ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }

                    wageLabels[1] = "Gross Wages";
                    wageLabels[2] = "CPP Wages";
                    wageLabels[3] = "EI Wages";
                }

                // First of the halt checkpoints; each checkpoint cleans up through HaltAudit and
                // returns null.
                if (GlobalConstants.StpAud == -1)
                {
                    HaltAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                    return null;
                }

                /* 
                 * Check for uncomputed payroll records
                 *
                 */

                query = "Select recnum From payrec Where status = 1";
                if (employee > 0)
                {
                    // When a single employee is audited, the uncomputed and unposted scans are
                    // limited to that employee as well.
                    query = query + " And empnum = " + employee.ToString();
                }
                queryValues = new string[2];
                queryInfo = new int[3];
                queryTypes = new string[3];
                // The query helpers return nonzero while a row is available and put the first
                // selected column in queryValues[1]. Each opened query is closed before the next
                // one reuses queryHandle.
                queryStatus = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, queryValues, ref fieldList, ref queryHandle, ref queryInfo, ref queryTypes, ref queryError);
                while (queryStatus != 0)
                {
                    uncomputedRecords++;
                    logWriter.WriteLine("Uncomputed record# " + queryValues[1]);
                    queryStatus = CBFunctions.Dbs_Nxt_Qry(0, queryValues, fieldList, queryHandle, queryInfo, queryTypes);
                }
                queryStatus = CBFunctions.Dbs_Cls_Qry(ref queryHandle, queryTypes);

                if (GlobalConstants.StpAud == -1)
                {
                    HaltAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                    return null;
                }

                // Records with status 2 or 4 are counted as unposted, except pay type 4 records.
                query = "Select recnum From payrec Where (status = 2 or status = 4) and paytyp <> 4";
                if (employee > 0)
                {
                    query = query + " And empnum = " + employee.ToString();
                }
                queryValues = new string[2];
                queryInfo = new int[3];
                queryTypes = new string[3];
                queryStatus = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, queryValues, ref fieldList, ref queryHandle, ref queryInfo, ref queryTypes, ref queryError);
                while (queryStatus != 0)
                {
                    unpostedRecords++;
                    logWriter.WriteLine("Unposted record# " + queryValues[1]);
                    queryStatus = CBFunctions.Dbs_Nxt_Qry(0, queryValues, fieldList, queryHandle, queryInfo, queryTypes);
                }
                queryStatus = CBFunctions.Dbs_Cls_Qry(ref queryHandle, queryTypes);
                // A blank line separates these record lists from the per-employee findings that
                // follow.
                if ((uncomputedRecords + unpostedRecords) > 0)
                {
                    logWriter.WriteLine("");
                }

                if (GlobalConstants.StpAud == -1)
                {
                    HaltAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                    return null;
                }

                // The year is computed once for all employees, from the check dates of every
                // status 2 and 3 pay record.
                payrollYear = GetPayrollYear();

                if (employee > 0)
                {
                    employeeList = employee.ToString();
                    employeeCount = 1;
                }
                else
                {
                    // The list comes back as tab-terminated record numbers, and employeeCount is
                    // set through the ref parameter for the progress bar. Str_Nxt_Str removes one
                    // entry from the front of employeeList on each pass, so the loop ends when the
                    // list is empty.
                    employeeList = GetEmployeeList(ref employeeCount);
                }

                while (employeeList != "")
                {
                    if (GlobalConstants.StpAud == -1)
                    {
                        HaltAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                        return null;
                    }

                    employeeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employeeList, "\t"));
                    employeeIndex++;
                    // Integer percentage: for example, the 3rd of 7 employees gives 300 / 7 = 42.
                    // The loop never runs when the list is empty, so employeeCount is never 0
                    // here.
                    ProgressBar1.Value = 100 * employeeIndex / employeeCount;
                    Application.DoEvents();

                    // Every accumulator is reset for each employee, so totals never carry from one
                    // employee to the next.
                    quarterTotals = new decimal[4, 5];
                    calcTotals = new decimal[10000, 5];
                    calcBalances = new decimal[10000, 5];
                    paychecksSubjectToExemption = 0;
                    startupCppExemption = 0;
                    employerFicaDisabled = false;

                    // A nonzero result zeroes this employee's Social Security and Medicare wage
                    // rows in the United States branch below.
                    ficaExempt = DBPayrollFunctions.Pay_Emp_Fic(employeeNumber);

                    // The fields come back tab-separated in the order requested, and are consumed
                    // in exactly that order: first name, last name, hiract flag, pay period code,
                    // birth date.
                    employeeFields = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "employ", "fstnme,lstnme,hiract,payprd,dtebth", employeeNumber.ToString(), "recnum");
                    firstName = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                    lastName = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                    hireAct = MBString.Str_Nxt_Str(1, ref employeeFields, "\t") == "1";
                    payPeriod = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employeeFields, "\t"));
                    birthDate = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                    // A UsrSpr value of -1 marks rebuild mode, which only changes the label here.
                    // The write-or-compare branches below test for any nonzero value.
                    if (GlobalConstants.UsrSpr == -1)
                    {
                        Label1.Text = "Rebuilding employee totals...";
                    }
                    else
                    {
                        if (employee > 0)
                        {
                            Label1.Text = "Auditing employee...";
                        }
                        else
                        {
                            Label1.Text = "Auditing employees...";
                        }
                    }
                    Label2.Text = employeeNumber.ToString().Trim() + " - " + firstName + " " + lastName;

                    if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        // When both conditions hold, the employer Social Security total check is
                        // skipped for this employee.
                        if (hireAct && DBPayrollFunctions.IsEmployerFicaDisabled(employeeNumber))
                        {
                            //ignore employer FICA calculation
                            employerFicaDisabled = true;
                        }
                        // The rates and maximums stored on the employee record must equal the
                        // values on the calculations. Each difference adds one log line and one
                        // audit error.
                        empFicaRate = DBPayrollFunctions.Emp_Fica_Rate(employeeNumber);
                        empFicaMax = DBPayrollFunctions.Emp_Fica_Max(employeeNumber);
                        empMedicareRate = DBPayrollFunctions.Emp_Medicare_Rate(employeeNumber);
                        DBPayrollFunctions.Get_Emr_Fica_Info_From_Employee(employeeNumber, out empEmployerFicaRate, out empEmployerFicaMax, out hasEmployerFicaInfo);

                        if (empFicaRate != ficaRate)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee FICA rate does not match calculation rate");
                        }
                        if (empFicaMax != ficaCalcMax)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee FICA maximum does not match calculation maximum");
                        }
                        if (empMedicareRate != medicareRate)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee Medicare rate does not match calculation rate");
                        }
                        // The employer-side comparison runs only when the employee record supplies
                        // employer Social Security values.
                        if (hasEmployerFicaInfo)
                        {
                            if (empEmployerFicaRate != employerFicaRate)
                            {
                                WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employer FICA rate does not match calculation rate");
                            }
                            if (empEmployerFicaMax != employerFicaCalcMax)
                            {
                                WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employer FICA maximum does not match calculation maximum");
                            }
                        }
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        // In the Canadian edition the same employee-level getters supply the CPP
                        // values (from the FICA getters) and the EI values (from the Medicare
                        // getters).
                        empCppRate = DBPayrollFunctions.Emp_Fica_Rate(employeeNumber);
                        empCppMax = DBPayrollFunctions.Emp_Fica_Max(employeeNumber);
                        empEiRate = DBPayrollFunctions.Emp_Medicare_Rate(employeeNumber);
                        empEiMax = DBPayrollFunctions.Emp_Medicare_Max(employeeNumber);
                        DBPayrollFunctions.Get_Emr_Fica_Info_From_Employee(employeeNumber, out empEmployerCppRate, out empEmployerCppMax, out hasEmployerFicaInfo);
                        DBPayrollFunctions.Get_Emr_Medicare_Info_From_Employee(employeeNumber, out empEmployerEiRate, out empEmployerEiMax);

                        if (empCppRate != cppRate)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee CPP rate does not match calculation rate");
                        }
                        if (empCppMax != cppCalcMax)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee CPP maximum does not match calculation maximum");
                        }
                        if (empEiRate != eiRate)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee EI rate does not match calculation rate");
                        }
                        if (empEiMax != eiCalcMax)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee EI maximum does not match calculation maximum");
                        }

                        // Unlike the United States branch, the employer comparisons here run
                        // whatever hasEmployerFicaInfo returns.
                        if (empEmployerCppRate != employerCppRate)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employer CPP rate does not match calculation rate");
                        }
                        if (empEmployerCppMax != employerCppCalcMax)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employer CPP maximum does not match calculation maximum");
                        }

                        if (empEmployerEiRate != employerEiRate)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employer EI rate does not match calculation rate");
                        }
                        if (empEmployerEiMax != employerEiCalcMax)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employer EI maximum does not match calculation maximum");
                        }
                    }

                    // Fetches every pay record for the employee whatever its status, as
                    // tab-terminated IDs in recnum order. The status switch below decides which
                    // records count.
                    payRecords = GetEmployeeRecords(employeeNumber);
                    // Third-party pay is totalled per employee; after the totals, it is checked
                    // against the employee's sckchk flag.
                    thirdPartyPay = 0;
                    while (payRecords != "")
                    {
                        payRecordNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payRecords, "\t"));
                        // These are reset per record: savedCppWages is restored when wages are
                        // excluded from CPP, and recordFicaWages is this record's share of the
                        // Social Security/CPP wages.
                        savedCppWages = 0;
                        recordFicaWages = 0;
                        payrecFields = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payrec", "status,qtrnum,chkdte,grspay,paytyp", payRecordNumber.ToString(), "recnum");
                        recordStatus = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrecFields, "\t"));
                        quarter = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrecFields, "\t"));
                        checkDate = MBString.Str_Nxt_Str(1, ref payrecFields, "\t");
                        grossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrecFields, "\t"));
                        payType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payrecFields, "\t"));
                        // Only status 2 and 3 records add to the totals, and records of any other
                        // status are ignored. Within them, pay type 5 records skip the wage and
                        // deduction totals.
                        switch (recordStatus)
                        {
                            case 2:
                            case 3:
                                if (payType != 5)
                                {
                                    if (payType == 6)
                                    {
                                        thirdPartyPay = thirdPartyPay + grossPay;
                                    }
                                    quarterMismatch = 0;
                                    // Maps the check-date month to its expected quarter, so a
                                    // March check must carry quarter 1. A month outside 1 to 12
                                    // matches no case and is never flagged.
                                    switch (MBDate.GetMonthValue(checkDate))
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                            if (quarter != 1)
                                            {
                                                quarterMismatch = -1;
                                            }
                                            break;
                                        case 4:
                                        case 5:
                                        case 6:
                                            if (quarter != 2)
                                            {
                                                quarterMismatch = -1;
                                            }
                                            break;
                                        case 7:
                                        case 8:
                                        case 9:
                                            if (quarter != 3)
                                            {
                                                quarterMismatch = -1;
                                            }
                                            break;
                                        case 10:
                                        case 11:
                                        case 12:
                                            if (quarter != 4)
                                            {
                                                quarterMismatch = -1;
                                            }
                                            break;
                                    }
                                    if (quarterMismatch != 0)
                                    {
                                        quarterDateErrors++;
                                        quarterMessage = "Quarter# does not match Check Date on record# " + payRecordNumber.ToString();
                                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                        {
                                            // Only the word in the log text changes; the Canadian
                                            // message says Cheque.
                                            quarterMessage = quarterMessage.Replace("Check", "Cheque");
                                        }
                                        logWriter.WriteLine(quarterMessage + "        ");
                                    }
                                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                    {
                                        wagesExcluded = ZalriRix.DB.DataFunctions.AreWagesExcludedFromCPPEarnings(birthDate, checkDate);
                                        // Snapshot of the quarter's CPP wages before this record
                                        // is added, so the whole record can be removed again if
                                        // its wages are excluded from CPP earnings.
                                        savedCppWages = quarterTotals[2, quarter];
                                    }
                                    // The quarter number is the column index. A quarter of 0 lands
                                    // in the unused column and is never reported; a quarter above
                                    // 4 throws and ends the audit through the catch.
                                    quarterTotals[1, quarter] = quarterTotals[1, quarter] + grossPay;
                                    quarterTotals[2, quarter] = quarterTotals[2, quarter] + grossPay;
                                    quarterTotals[3, quarter] = quarterTotals[3, quarter] + grossPay;
                                    // Gross pay starts in all three rows, and the deduction lines
                                    // below adjust the Social Security/CPP and Medicare/EI rows.
                                    recordFicaWages = grossPay;
                                    taxAmount = 0;
                                    fieldList = "tmcddd.amount,tmcddd.clcnum";
                                    // Reads every deduction or tax line of this pay record: the
                                    // amount in queryValues[1] and the calculation number in
                                    // queryValues[2], which is why the arrays are sized for two
                                    // fields.
                                    query = "Select " + fieldList + " From tmcddd Where recnum = " + payRecordNumber.ToString();
                                    queryValues = new string[3];
                                    queryInfo = new int[4];
                                    queryTypes = new string[4];
                                    queryStatus = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, queryValues, ref fieldList, ref queryHandle, ref queryInfo, ref queryTypes, ref queryError);
                                    while (queryStatus != 0)
                                    {
                                        tmcCalcNumber = (int)MBString.Str_Num_Val(queryValues[2]);
                                        // Every line adds to the per-calculation quarter total,
                                        // whatever its tax or calculation type. These totals are
                                        // later written to EMPQTD or compared with it.
                                        calcTotals[tmcCalcNumber, quarter] = calcTotals[tmcCalcNumber, quarter] + MBString.Str_Num_Val(queryValues[1]);
                                        // The taxtyp, clctyp, ssctax and medcre flags of the
                                        // calculation decide how the amount changes the wage rows.
                                        calcFields = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "taxtyp,clctyp,ssctax,medcre", queryValues[2], "recnum");
                                        taxType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcFields, "\t"));
                                        calcType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcFields, "\t"));
                                        socialSecurityTaxable = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcFields, "\t"));
                                        medicareTaxable = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcFields, "\t"));
                                        amount = MBString.Str_Num_Val(queryValues[1]);
                                        // If several lines have tax type 1, only the last one read
                                        // is kept. That value is used for the Canadian startup
                                        // exemption below.
                                        if (taxType == 1)
                                        {
                                            taxAmount = MBString.Str_Num_Val(queryValues[1]);
                                        }
                                        // Type 1 removes the amount from a wage row when its flag
                                        // is 0, and types 2 to 4 add it when the flag is nonzero.
                                        // Example: gross 1000 and a type 1 line of 100 with ssctax
                                        // 0 and medcre 1 give Social Security wages 900 and
                                        // Medicare wages 1000.
                                        switch (calcType)
                                        {
                                            case 1:
                                                if (socialSecurityTaxable == 0)
                                                {
                                                    quarterTotals[2, quarter] = quarterTotals[2, quarter] - amount;
                                                    recordFicaWages = recordFicaWages - amount;
                                                }
                                                if (medicareTaxable == 0)
                                                {
                                                    quarterTotals[3, quarter] = quarterTotals[3, quarter] - amount;
                                                }
                                                break;
                                            case 2:
                                            case 3:
                                            case 4:
                                                if (socialSecurityTaxable != 0)
                                                {
                                                    quarterTotals[2, quarter] = quarterTotals[2, quarter] + amount;
                                                    recordFicaWages = recordFicaWages + amount;
                                                }
                                                if (medicareTaxable != 0)
                                                {
                                                    quarterTotals[3, quarter] = quarterTotals[3, quarter] + amount;
                                                }
                                                break;
                                        }
                                        queryStatus = CBFunctions.Dbs_Nxt_Qry(0, queryValues, fieldList, queryHandle, queryInfo, queryTypes);
                                    }
                                    // The query is closed inside the pay-record loop because
                                    // queryHandle is reused for the next record.
                                    queryStatus = CBFunctions.Dbs_Cls_Qry(ref queryHandle, queryTypes);
                                }
                                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                {
                                    if (wagesExcluded)
                                    {
                                        // For excluded wages, the CPP row goes back to its value
                                        // before this record, so the record contributes nothing to
                                        // CPP wages.
                                        quarterTotals[2, quarter] = savedCppWages;
                                    }
                                    else
                                    {
                                        if (payType == 1)
                                        {
                                            // Each counted pay type 1 record later receives one
                                            // per-paycheck share of the CPP basic exemption.
                                            paychecksSubjectToExemption++;
                                        }
                                        if ((payType == 4) && (empCppRate > 0))
                                        {
                                            // Pay type 4 records back out an exemption from the
                                            // CPP already taken: wages minus tax divided by the
                                            // rate. Example: wages 5000, tax 247.50 and rate 5.95
                                            // give 247.50 / 0.0595 = 4159.66, so 840.34 is added.
                                            // The rate check avoids dividing by zero.
                                            startupCppExemption = startupCppExemption + (recordFicaWages - Math.Round(taxAmount / (empCppRate / 100), 2));
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        // Exempt employees keep gross wages but have zero Social Security and
                        // Medicare wages, so their expected tax is zero as well.
                        if (ficaExempt != 0)
                        {
                            for (quarter = 1; quarter <= 4; quarter++)
                            {
                                quarterTotals[2, quarter] = 0;
                                quarterTotals[3, quarter] = 0;
                            }
                        }
                        //cap reached, cannot be over max!
                        wagesToDate = 0;
                        // Caps the cumulative Social Security wages at ficaMax by trimming the
                        // quarter that crosses it. Example: a max of 100000 and 40000 per quarter
                        // gives 40000, 40000, 20000 and 0. Medicare wages are not capped.
                        for (quarter = 1; quarter <= 4; quarter++)
                        {
                            if (wagesToDate + quarterTotals[2, quarter] > ficaMax)
                            {
                                quarterTotals[2, quarter] = ficaMax - wagesToDate;
                                wagesToDate = ficaMax;
                            }
                            else
                            {
                                wagesToDate = wagesToDate + quarterTotals[2, quarter];
                            }
                        }
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        // Applies the same cumulative cap to CPP wages using cppMax, then to EI
                        // wages (row 3) using eiMax.
                        wagesToDate = 0;
                        for (quarter = 1; quarter <= 4; quarter++)
                        {
                            if (wagesToDate + quarterTotals[2, quarter] > cppMax)
                            {
                                quarterTotals[2, quarter] = cppMax - wagesToDate;
                                wagesToDate = cppMax;
                            }
                            else
                            {
                                wagesToDate = wagesToDate + quarterTotals[2, quarter];
                            }
                        }
                        wagesToDate = 0;
                        for (quarter = 1; quarter <= 4; quarter++)
                        {
                            if (wagesToDate + quarterTotals[3, quarter] > eiMax)
                            {
                                quarterTotals[3, quarter] = eiMax - wagesToDate;
                                wagesToDate = eiMax;
                            }
                            else
                            {
                                wagesToDate = wagesToDate + quarterTotals[3, quarter];
                            }
                        }
                    }


                    /* 
                     * We've finished adding up qtrly audit numbers, now check these totals vs employee master bal file.
                     *
                     */

                    quarterBalances = new decimal[4, 5];
                    // With UsrSpr nonzero the computed totals replace the employee balances.
                    // Otherwise the stored balances are read and compared with them.
                    if (GlobalConstants.UsrSpr != 0)
                    {
                        // The transaction opened here covers the EMPLOY update and all EMPQTD
                        // updates and inserts for this employee, and is committed after the new
                        // EMPQTD records are added.
                        DBFunctions.Dbs_BeginTran("EMPLOY,EMPQTD");
                        //write audit totals
                        fieldNames = "qt1grs" + "\t" + "qt2grs" + "\t" + "qt3grs" + "\t" + "qt4grs" + "\t";
                        fieldNames = fieldNames + "qt1fic" + "\t" + "qt2fic" + "\t" + "qt3fic" + "\t" + "qt4fic" + "\t";
                        fieldNames = fieldNames + "qt1med" + "\t" + "qt2med" + "\t" + "qt3med" + "\t" + "qt4med" + "\t";
                        fieldValues = "";
                        // Values are appended row by row and quarter by quarter, matching the
                        // fieldNames order (gross, then fic, then med), each followed by a tab.
                        for (int row = 1; row <= 3; row++)
                        {
                            for (quarter = 1; quarter <= 4; quarter++)
                            {
                                fieldValues = fieldValues + quarterTotals[row, quarter].ToString() + "\t";
                            }
                        }
                        //write fields to EMPLOY table
                        DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "employ", fieldNames, fieldValues, employeeNumber.ToString(), "recnum");
                    }
                    else
                    {
                        //get employee quarter balances
                        employFieldList = "qt1grs,qt2grs,qt3grs,qt4grs,qt1fic,qt2fic,qt3fic,qt4fic,qt1med,qt2med,qt3med,qt4med";
                        // The twelve balances come back in the order of employFieldList and fill
                        // quarterBalances with the same row and quarter layout as quarterTotals.
                        employTotals = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "employ", employFieldList, employeeNumber.ToString(), "recnum");
                        quarterBalances[1, 1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[1, 2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[1, 3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[1, 4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[2, 1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[2, 2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[2, 3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[2, 4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[3, 1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[3, 2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[3, 3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        quarterBalances[3, 4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employTotals, "\t"));
                        //check quarter totals against audit totals
                        for (int row = 1; row <= 3; row++)
                        {
                            for (quarter = 1; quarter <= 4; quarter++)
                            {
                                // A difference counts only above 0.004, so anything under half a
                                // cent is treated as rounding.
                                if (Math.Abs(quarterBalances[row, quarter] - quarterTotals[row, quarter]) > 0.004M)
                                {
                                    // Builds a fixed-width label: seven spaces, then the wage
                                    // label, padded to 24 characters, then the quarter.
                                    description = "       " + wageLabels[row].Substring(0, Math.Min(wageLabels[row].Length, 24));
                                    description = description + new string(' ', 24 - description.Length) + " Qtr " + quarter.ToString();
                                    WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, description, quarterBalances[row, quarter], quarterTotals[row, quarter]);
                                }
                            }
                        }
                    }

                    /* 
                     * Build EMPQTD totals by calculation
                     *
                     */
                    qtdFieldList = "clcnum,fstqtr,scdqtr,thdqtr,fthqtr";
                    query = "Select " + qtdFieldList + " From empqtd Where recnum = " + employeeNumber.ToString();
                    queryValues = new string[6];
                    // Copies this employee's EMPQTD rows into a query file. Rows are then read
                    // with Dbs_Fst_Fil and Dbs_Nxt_Fil while the status is -1; queryValues[1] is
                    // clcnum and [2] to [5] are the four quarters.
                    recordCount = DBQueryFunctions.Dbs_Qry_Fil("T", 0, GlobalConstants.DtaPth, "empqtd", query, ref qtdFieldList, ref queryFile);
                    if (recordCount > 0)
                    {
                        queryStatus = DBFunctions.Dbs_Fst_Fil(queryFile, ref filePosition, queryValues);
                        while (queryStatus == -1)
                        {
                            calcNumber = (int)MBString.Str_Num_Val(queryValues[1]);
                            if (GlobalConstants.UsrSpr != 0)
                            {
                                updateQuery = "Select recnum from empqtd where recnum = " + employeeNumber.ToString() + " and clcnum = " + calcNumber.ToString();
                                if (calcNumber == 0)
                                {
                                    // An EMPQTD row with calculation number 0 is passed to
                                    // Pay_DeleteInvalidQtdRecords instead of being updated.
                                    DBPayrollFunctions.Pay_DeleteInvalidQtdRecords(employeeNumber);
                                }
                                else
                                {
                                    fieldNames = "fstqtr,scdqtr,thdqtr,fthqtr";
                                    fieldValues = "";
                                    for (quarter = 1; quarter <= 4; quarter++)
                                    {
                                        // Quarter values are comma-separated here, unlike the
                                        // tab-separated EMPLOY update above.
                                        fieldValues = fieldValues + calcTotals[calcNumber, quarter].ToString() + ",";
                                    }
                                    DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, updateQuery, fieldNames, fieldValues);
                                    // Zeroing the totals marks this calculation as written, so the
                                    // insert loop below does not add it again as a new record.
                                    calcTotals[calcNumber, 1] = 0;
                                    calcTotals[calcNumber, 2] = 0;
                                    calcTotals[calcNumber, 3] = 0;
                                    calcTotals[calcNumber, 4] = 0;
                                }
                            }
                            else
                            {
                                // In audit mode the stored quarter amounts are kept by calculation
                                // number for comparison. In rebuild mode calcBalances stays all
                                // zero.
                                calcBalances[calcNumber, 1] = MBString.Str_Num_Val(queryValues[2]);
                                calcBalances[calcNumber, 2] = MBString.Str_Num_Val(queryValues[3]);
                                calcBalances[calcNumber, 3] = MBString.Str_Num_Val(queryValues[4]);
                                calcBalances[calcNumber, 4] = MBString.Str_Num_Val(queryValues[5]);
                            }
                            queryStatus = DBFunctions.Dbs_Nxt_Fil(queryFile, filePosition, ref queryValues);
                        }
                    }
                    if (GlobalConstants.UsrSpr != 0)
                    {
                        // Any calculation with a nonzero total left after the updates has no
                        // EMPQTD row yet, so a new one is added. Only calculation numbers 1 to
                        // 1000 are scanned here.
                        for (calcNumber = 1; calcNumber <= 1000; calcNumber++)
                        {
                            if ((Math.Abs(calcTotals[calcNumber, 1]) + Math.Abs(calcTotals[calcNumber, 2]) + Math.Abs(calcTotals[calcNumber, 3]) +
                                Math.Abs(calcTotals[calcNumber, 4])) > 0)
                            {
                                // The new record holds the employee and calculation numbers, a Y
                                // flag, zeros in fields 4 to 14, and the four quarter totals in
                                // fields 15 to 18.
                                newRecord[1] = employeeNumber.ToString();
                                newRecord[2] = calcNumber.ToString();
                                newRecord[3] = "Y";
                                newRecord[4] = "0";
                                newRecord[5] = "0";
                                newRecord[6] = "0";
                                newRecord[7] = "0";
                                newRecord[8] = "0";
                                newRecord[9] = "0";
                                newRecord[10] = "0";
                                newRecord[11] = "0";
                                newRecord[12] = "0";
                                newRecord[13] = "0";
                                newRecord[14] = "0";
                                newRecord[15] = calcTotals[calcNumber, 1].ToString();
                                newRecord[16] = calcTotals[calcNumber, 2].ToString();
                                newRecord[17] = calcTotals[calcNumber, 3].ToString();
                                newRecord[18] = calcTotals[calcNumber, 4].ToString();
                                CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "empqtd", newRecord);
                            }
                        }
                        DBFunctions.Dbs_CommitTran();
                    }
                    else
                    {
                        // Compares every quarter of calculations 1 to 1000. A calculation missing
                        // from EMPQTD has a balance of 0, so any audit total for it is reported.
                        for (calcNumber = 1; calcNumber <= 1000; calcNumber++)
                        {
                            for (quarter = 1; quarter <= 4; quarter++)
                            {
                                if (Math.Abs(calcTotals[calcNumber, quarter] - calcBalances[calcNumber, quarter]) > 0.004M)
                                {
                                    calcName = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "payded", "clcnme", calcNumber.ToString(), "recnum");
                                    calcNumberText = calcNumber.ToString().Trim();
                                    // Keeps at most the last four digits and right-aligns them, so
                                    // calculation 7 shows as three spaces then 7, followed by the
                                    // name, trimmed and padded to 24 characters.
                                    calcNumberText = calcNumberText.Substring(calcNumberText.Length - Math.Min(calcNumberText.Length, 4));
                                    calcNumberPadded = new string(' ', 4 - calcNumberText.Length) + calcNumberText;
                                    description = (calcNumberPadded + " - " + calcName).Substring(0, Math.Min((calcNumberPadded + " - " + calcName).Length, 24));
                                    description = description + new string(' ', 24 - description.Length) + " Qtr " + quarter.ToString();
                                    WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, description, calcBalances[calcNumber, quarter], calcTotals[calcNumber, quarter]);
                                }
                            }
                        }
                    }

                    // These checks also run in rebuild mode, where calcBalances is all zero. Any
                    // lines they log are deleted with the log before the early return below.
                    if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        //check fica computations
                        employeeFicaBalance = calcBalances[employeeFicaCalc, 1] + calcBalances[employeeFicaCalc, 2] + calcBalances[employeeFicaCalc, 3] + calcBalances[employeeFicaCalc, 4];
                        // The expected tax is the rate percent of the capped yearly wages, with a
                        // tolerance of 0.50. Example: 6.2 on 50000 gives 3100, so a balance of
                        // 3100.40 passes and 3100.60 is logged.
                        if (Math.Abs(ficaRate * (quarterTotals[2, 1] + quarterTotals[2, 2] + quarterTotals[2, 3] + quarterTotals[2, 4]) / 100 - employeeFicaBalance) > 0.5M)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employee Social Security", employeeFicaBalance,
                                ficaRate * (quarterTotals[2, 1] + quarterTotals[2, 2] + quarterTotals[2, 3] + quarterTotals[2, 4]) / 100);
                        }
                        if (!employerFicaDisabled)
                        {
                            employerFicaBalance = calcBalances[employerFicaCalc, 1] + calcBalances[employerFicaCalc, 2] + calcBalances[employerFicaCalc, 3] + calcBalances[employerFicaCalc, 4];
                            if (Math.Abs(employerFicaRate * (quarterTotals[2, 1] + quarterTotals[2, 2] + quarterTotals[2, 3] + quarterTotals[2, 4]) / 100 - employerFicaBalance) > 0.5M)
                            {
                                WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employer Social Security", employerFicaBalance,
                                    employerFicaRate * (quarterTotals[2, 1] + quarterTotals[2, 2] + quarterTotals[2, 3] + quarterTotals[2, 4]) / 100);
                            }
                        }
                        //check medicare computations
                        employeeMedicareBalance = calcBalances[employeeMedicareCalc, 1] + calcBalances[employeeMedicareCalc, 2] + calcBalances[employeeMedicareCalc, 3] + calcBalances[employeeMedicareCalc, 4];
                        additionalMedicare = 0;
                        medicareWages = quarterTotals[3, 1] + quarterTotals[3, 2] + quarterTotals[3, 3] + quarterTotals[3, 4];
                        // Adds the Additional Medicare tax on wages above the year's threshold.
                        // Example: rate 1.45 on 250000 with a threshold of 200000 and a 0.9
                        // additional rate gives 3625 + 450 = 4075.
                        medicareTax = medicareRate * medicareWages / 100;
                        excessWages = medicareWages - payrollTaxes.AdditionalMedicareTaxThreshold(payrollYear);
                        if (excessWages > 0)
                        {
                            additionalMedicare = payrollTaxes.AdditionalMedicareTaxRate(payrollYear) * excessWages / 100;
                        }
                        if (Math.Abs(medicareTax + additionalMedicare - employeeMedicareBalance) > 0.5M)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employee Medicare       ", employeeMedicareBalance, medicareTax + additionalMedicare);
                        }
                        employerMedicareBalance = calcBalances[employerMedicareCalc, 1] + calcBalances[employerMedicareCalc, 2] + calcBalances[employerMedicareCalc, 3] + calcBalances[employerMedicareCalc, 4];
                        // The employer Medicare check uses the employer rate only; the Additional
                        // Medicare amount is not included.
                        if (Math.Abs(employerMedicareRate * (quarterTotals[3, 1] + quarterTotals[3, 2] + quarterTotals[3, 3] + quarterTotals[3, 4]) / 100 - employerMedicareBalance) > 0.5M)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employer Medicare       ", employerMedicareBalance,
                                employerMedicareRate * (quarterTotals[3, 1] + quarterTotals[3, 2] + quarterTotals[3, 3] + quarterTotals[3, 4]) / 100);
                        }
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        annualBasicExemption = payrollTaxesCanada.CppAnnualBasicExemption(payrollYear);
                        // The exemption comes from the pay period, the count of exempt paychecks
                        // and the startup amounts, and is capped at the annual exemption.
                        cppExemption = GetTotalCppBasicExemptionForEmployee(payPeriod, paychecksSubjectToExemption, startupCppExemption, annualBasicExemption);
                        employeeCppBalance = calcBalances[employeeCppCalc, 1] + calcBalances[employeeCppCalc, 2] + calcBalances[employeeCppCalc, 3] + calcBalances[employeeCppCalc, 4];
                        // Expected CPP is the rate on capped CPP wages less the exemption, then
                        // clamped between 0 and the rate on (calculation maximum minus annual
                        // exemption).
                        expectedEmployeeCpp = cppRate * (quarterTotals[2, 1] + quarterTotals[2, 2] + quarterTotals[2, 3] + quarterTotals[2, 4] - cppExemption) / 100;
                        if (expectedEmployeeCpp < 0)
                        {
                            expectedEmployeeCpp = 0;
                        }
                        if (expectedEmployeeCpp > cppRate * (cppCalcMax - annualBasicExemption) / 100)
                        {
                            expectedEmployeeCpp = cppRate * (cppCalcMax - annualBasicExemption) / 100;
                        }
                        if (Math.Abs(expectedEmployeeCpp - employeeCppBalance) > 0.5M)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employee CPP            ", employeeCppBalance, expectedEmployeeCpp);
                        }
                        employerCppBalance = calcBalances[employerCppCalc, 1] + calcBalances[employerCppCalc, 2] + calcBalances[employerCppCalc, 3] + calcBalances[employerCppCalc, 4];
                        // The employer side follows the same formula using the employer rate and
                        // the employer calculation maximum.
                        expectedEmployerCpp = employerCppRate * (quarterTotals[2, 1] + quarterTotals[2, 2] + quarterTotals[2, 3] + quarterTotals[2, 4] - cppExemption) / 100;
                        if (expectedEmployerCpp < 0)
                        {
                            expectedEmployerCpp = 0;
                        }
                        if (expectedEmployerCpp > employerCppRate * (employerCppCalcMax - annualBasicExemption) / 100)
                        {
                            expectedEmployerCpp = employerCppRate * (employerCppCalcMax - annualBasicExemption) / 100;
                        }
                        if (Math.Abs(expectedEmployerCpp - employerCppBalance) > 0.5M)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employer CPP            ", employerCppBalance, expectedEmployerCpp);
                        }
                        employeeEiBalance = calcBalances[employeeEiCalc, 1] + calcBalances[employeeEiCalc, 2] + calcBalances[employeeEiCalc, 3] + calcBalances[employeeEiCalc, 4];
                        // The EI checks apply the employee and employer rates to the capped EI
                        // wages, with the same 0.50 tolerance and no exemption.
                        if (Math.Abs(eiRate * (quarterTotals[3, 1] + quarterTotals[3, 2] + quarterTotals[3, 3] + quarterTotals[3, 4]) / 100 - employeeEiBalance) > 0.5M)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employee EI             ", employeeEiBalance,
                                eiRate * (quarterTotals[3, 1] + quarterTotals[3, 2] + quarterTotals[3, 3] + quarterTotals[3, 4]) / 100);
                        }
                        employerEiBalance = calcBalances[employerEiCalc, 1] + calcBalances[employerEiCalc, 2] + calcBalances[employerEiCalc, 3] + calcBalances[employerEiCalc, 4];
                        if (Math.Abs(employerEiRate * (quarterTotals[3, 1] + quarterTotals[3, 2] + quarterTotals[3, 3] + quarterTotals[3, 4]) / 100 - employerEiBalance) > 0.5M)
                        {
                            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Total Employer EI             ", employerEiBalance,
                                employerEiRate * (quarterTotals[3, 1] + quarterTotals[3, 2] + quarterTotals[3, 3] + quarterTotals[3, 4]) / 100);
                        }
                    }
                    // The two checks flag a mismatch either way: third-party pay with sckchk 0, or
                    // no third-party pay with sckchk 1. Pay type 6 records feed thirdPartyPay.
                    if (thirdPartyPay > 0 && MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "employ", "sckchk", employeeNumber.ToString(), "recnum")) == 0)
                    {
                        WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee has Third-Party Pay but employee record Third-Party Sick Pay is not checked for the W-2");
                    }
                    if (thirdPartyPay == 0 && MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "employ", "sckchk", employeeNumber.ToString(), "recnum")) == 1)
                    {
                        WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, "Employee does not have Third-Party Pay but employee record Third-Party Sick Pay is checked for the W-2");
                    }
                }

                /* 
                 * End of employee loop
                 *
                 */

                if (GlobalConstants.UsrSpr == -1)
                {
                    // Rebuild mode ends here: the log is discarded, UsrSpr is cleared and null is
                    // returned even after a successful rebuild.
                    try
                    {
                        logWriter.Dispose();
                        FileIO.Delete(gLogfile);
                    }
                    catch
                    {
                    }
                    GlobalConstants.UsrSpr = 0;
                    return null;
                }

                Label1.Text = "Audit Completed!";
                ProgressBar1.Value = 0;
                Cursor.Current = Cursors.Default;
                // The writer must be closed before the log is deleted or read back below.
                logWriter.Dispose();

                if (auditErrors == 0 && uncomputedRecords == 0 && unpostedRecords == 0 && quarterDateErrors == 0)
                {
                    // With nothing to report the log is deleted, and the method returns an empty
                    // dictionary rather than null.
                    Label2.Text = "            No items to report!";
                    Console.Beep();
                    FileIO.Delete(gLogfile);
                    Application.DoEvents();
                }
                else
                {
                    wkErrorCounts.Add(ErrorType.AuditErrors, auditErrors);
                    wkErrorCounts.Add(ErrorType.UncomputedRecords, uncomputedRecords);
                    wkErrorCounts.Add(ErrorType.UnpostedRecords, unpostedRecords);
                    wkErrorCounts.Add(ErrorType.QuarterCheckDates, quarterDateErrors);

                    Label2.Text = "";
                    Application.DoEvents();
                    // When the caller suppresses the print prompt, the log is kept and the
                    // errorLog path stays valid for the caller to use.
                    if (!skipOptionToPrintReport)
                    {
                        string s = BuildMessageForAuditErrors(auditErrors, uncomputedRecords, unpostedRecords, quarterDateErrors);
                        // Style 36 asks a yes/no question. Only a yes answer loads the log into
                        // the report dialog.
                        if (MBMessageBox.mbMsgBox(s, 36, "") == MBMessageBox.mbYes)
                        {
                            GlobalConstants.DlgTtl = "Payroll Audit";
                            if (employee > 0)
                            {
                                GlobalConstants.DlgTtl = GlobalConstants.DlgTtl + "~Employee Record# " + employee.ToString();
                            }
                            dlgDta = new StringBuilder("");
                            logWriter.Dispose();
                            // Each log line is joined with a carriage return into DlgDta, which
                            // together with the DlgTtl, DlgFmt and QGrdLog settings feeds the grid
                            // used for printing.
                            using (GenReader genReader = new GenReader(gLogfile))
                            {
                                while ((line = genReader.ReadLine()) != null)
                                {
                                    dlgDta.Append(line + "\r");
                                }
                            }

                            GlobalConstants.DlgDta = dlgDta.ToString();
                            GlobalConstants.DlgTxt = "";
                            GlobalConstants.QGrdLog = -1;
                            GlobalConstants.DlgFmt = " |<    ";
                            // The grid form is loaded so its grid can set up GridData for the
                            // report form, then closed after the report form returns. QGrdLog is
                            // then set back to 0.
                            GridForm g1 = new GridForm();
                            g1.MyOnLoad(null);
                            GridPrintIntializer grid1 = new GridPrintIntializer();
                            grid1.Init_GridPrinting(g1.Grid1);
                            GlobalConstants.GridData = grid1.GridData;
                            GlobalConstants.RptMn1 = 0;
                            GlobalConstants.RptMn2 = 1;
                            GlobalConstants.RptMn3 = 0;
                            GlobalConstants.CodeRpt = -1;
                            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
                            g1.Close();
                            GlobalConstants.QGrdLog = 0;
                        }
                        logWriter.Dispose();
                        // Once the report choice is made the log is no longer needed and is
                        // deleted, whatever the user answered.
                        FileIO.Delete(gLogfile);
                    }
                }
                GlobalConstants.UsrSpr = 0;
            }
            catch (Exception xE1)
            {
                // Records the message, cleans up the UI and log, and throws a business exception
                // so callers handle one exception type.
                errorMessage = xE1.Message;
                PortTroubleshooting.Report_OnErrorResumeNext_Error("PayrollProcessor", "Payroll_Audit", xE1.Message);
                ResetAfterFailedAudit(ProgressBar1, Label1, Label2, logWriter, gLogfile);
                throw new ZalriRix.BusinessLogic.PayrollAuditInternalException(errorMessage);
            }

            GlobalConstants.UsrSpr = 0;
            return wkErrorCounts;
        }

        /// <summary>
        /// Cleanup for a user halt: it clears the progress display, beeps, and disposes and deletes
        /// the log. StpAud is left at -1; the next run resets it at start.
        /// </summary>
        private static void HaltAudit(ProgressBar progressBar, Label label1, Label label2, GenWriter logWriter, string logFile)
        {
            Cursor.Current = Cursors.Default;
            progressBar.Value = 0;
            label1.Text = "PROCESS HALTED BY USER!";
            label2.Text = "";
            Console.Beep();
            Application.DoEvents();
            logWriter.Dispose();
            FileIO.Delete(logFile);
        }

        /// <summary>
        /// Cleanup for a failed start or an exception: it clears the UI and resets StpAud and
        /// UsrSpr to 0, so a stale halt or rebuild setting does not affect the next run.
        /// </summary>
        private static void ResetAfterFailedAudit(ProgressBar progressBar, Label label1, Label label2, GenWriter logWriter, string logFile)
        {
            progressBar.Value = 0;
            Cursor.Current = Cursors.Default;
            label1.Text = "";
            label2.Text = "";
            Application.DoEvents();
            GlobalConstants.StpAud = 0;
            GlobalConstants.UsrSpr = 0;
            logWriter.Dispose();
            FileIO.Delete(logFile);
        }

        /// <summary>
        /// Every call counts as one audit error, including rate and maximum mismatches. The column
        /// header goes into the log only before the first error, and the name is trimmed or padded
        /// to 18 characters so descriptions line up.
        /// </summary>
        private static void WriteAuditLine(GenWriter logWriter, ref int auditErrors, decimal employeeNumber, string firstName, string lastName, string description)
        {
            auditErrors++;
            string numberFormat = "##########";
            string employeeText = ReportUtilities.FUsing(employeeNumber.ToString(), ref numberFormat);
            string employeeName = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18));
            employeeName = employeeName + new string(' ', 18 - employeeName.Length);
            if (auditErrors == 1)
            {
                logWriter.WriteLine("             Employee                                                  Balance          Audit");
                logWriter.WriteLine("");
            }
            logWriter.WriteLine(employeeText + " - " + employeeName + "  " + description);
        }

        /// <summary>
        /// Adds the stored balance and the audit value, each in the fixed amount format, after the
        /// description.
        /// </summary>
        private static void WriteAuditLine(GenWriter logWriter, ref int auditErrors, decimal employeeNumber, string firstName, string lastName, string description, decimal balance, decimal audit)
        {
            WriteAuditLine(logWriter, ref auditErrors, employeeNumber, firstName, lastName, description + "  " + FormatAmount(balance) + "  " + FormatAmount(audit));
        }

        /// <summary>
        /// Formats with two decimals and thousands separators using the ##,###,##0.00 picture.
        /// </summary>
        private static string FormatAmount(decimal amount)
        {
            string amountFormat = "##,###,##0.00";
            return ReportUtilities.FUsing(amount.ToString(), ref amountFormat);
        }

        /// <summary>
        /// Get list of employee id's.
        /// </summary>
        /// <returns></returns>
        private static string GetEmployeeList(ref int employeeCount)
        {
            // Builds a tab-terminated list of all employee record numbers in ascending order and
            // counts them through the ref parameter.
            StringBuilder empList = new StringBuilder();
            empList.Append(string.Empty);
            int retVal = 0;
            int handle = 0;
            int status = 0;
            string fieldList = string.Empty;
            string query = string.Empty;
            employeeCount = 0;

            fieldList = "employ.recnum";
            query = "Select " + fieldList + " From employ order by employ.recnum";
            string[] fieldValueArray = new string[2];
            int[] returnedInfo = new int[4];
            string[] fieldTypeArray = new string[4];
            retVal = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, fieldValueArray, ref fieldList, ref handle, ref returnedInfo, ref fieldTypeArray, ref status);
            while (retVal != 0)
            {
                empList.Append(fieldValueArray[1] + "\t");
                employeeCount = employeeCount + 1;
                retVal = CBFunctions.Dbs_Nxt_Qry(0, fieldValueArray, fieldList, handle, returnedInfo, fieldTypeArray);
            }
            retVal = CBFunctions.Dbs_Cls_Qry(ref handle, fieldTypeArray);

            return empList.ToString();
        }

        /// <summary>
        /// Get list of pay records issued for an employee.
        /// </summary>
        /// <param name="employeeNumber">Employee number</param>
        /// <returns></returns>
        private static string GetEmployeeRecords(decimal employeeNumber)
        {
            // Builds a tab-terminated list of the employee's pay record numbers in recnum order,
            // with no status filter.
            StringBuilder recList = new StringBuilder();
            recList.Append(string.Empty);
            int retVal = 0;
            int handle = 0;
            int status = 0;
            string fieldList = string.Empty;
            string query = string.Empty;

            query = "Select recnum From payrec Where empnum = " + employeeNumber.ToString() + " Order By payrec.recnum";
            string[] fieldValueArray = new string[2];
            int[] returnedInfo = new int[4];
            string[] fieldTypeArray = new string[4];
            retVal = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, fieldValueArray, ref fieldList, ref handle, ref returnedInfo, ref fieldTypeArray, ref status);
            while (retVal != 0)
            {
                recList.Append(fieldValueArray[1] + "\t");
                retVal = CBFunctions.Dbs_Nxt_Qry(0, fieldValueArray, fieldList, handle, returnedInfo, fieldTypeArray);
            }
            retVal = CBFunctions.Dbs_Cls_Qry(ref handle, fieldTypeArray);

            return recList.ToString();
        }

        /// <summary>
        /// Get payroll year based on activity.
        /// </summary>
        /// <returns></returns>
        private static int GetPayrollYear()
        {
            int payrollYear = 0;

            List<int> dates = new List<int>();
            int retVal = 0;
            int handle = 0;
            int status = 0;
            string[] fieldValueArray = new string[2];
            int[] returnedInfo = new int[2];
            string[] fieldTypeArray = new string[2];

            string fieldName = "chkdte";
            // Reads the check-date year of every status 2 and 3 record in recnum order. Only the
            // first and last years in that order take part in the choice.
            string query = "Select " + fieldName + " From payrec Where status = 2 or status = 3 Order By payrec.recnum";
            retVal = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, fieldValueArray, ref fieldName, ref handle, ref returnedInfo, ref fieldTypeArray, ref status);
            while (retVal != 0)
            {
                dates.Add(MBDate.GetYearValue(fieldValueArray[1]));
                retVal = CBFunctions.Dbs_Nxt_Qry(0, fieldValueArray, fieldName, handle, returnedInfo, fieldTypeArray);
            }
            retVal = CBFunctions.Dbs_Cls_Qry(ref handle, fieldTypeArray);

            // With no records the year stays 0.
            if (dates.Count > 0)
            {
                int first = dates[0];
                int last = dates[dates.Count - 1];
                // If the first and last years differ, the one seen more often wins, and a tie goes
                // to the last. Example: 2022, 2023, 2023, 2023 gives 2023. Years between first and
                // last are not counted.
                if (first == last)
                {
                    payrollYear = first;
                }
                else
                {
                    int firstcount = 0;
                    int lastcount = 0;
                    foreach (int dateValue in dates)
                    {
                        if (dateValue == first)
                        {
                            firstcount++;
                        }
                        else if (dateValue == last)
                        {
                            lastcount++;
                        }
                    }
                    if (firstcount > lastcount)
                    {
                        payrollYear = first;
                    }
                    else
                    {
                        payrollYear = last;
                    }
                }
            }

            return payrollYear;
        }

        private static decimal GetTotalCppBasicExemptionForEmployee(int empPayPeriod, int numberOfPaychecksSubjectToCppBasicExemption, decimal cppExemptionTotalFromStartupRecords, decimal annualExemptionAmount)
        {
            decimal basicExemptionPerPaycheck = 0;

            // Pay period codes 1 to 7 split the annual exemption by 52, 26, 24, 12, 4, 2 and 1
            // paychecks. Any other code gives a per-paycheck exemption of 0.
            switch (empPayPeriod)
            {
                case 1:
                    basicExemptionPerPaycheck = annualExemptionAmount / 52;
                    break;
                case 2:
                    basicExemptionPerPaycheck = annualExemptionAmount / 26;
                    break;
                case 3:
                    basicExemptionPerPaycheck = annualExemptionAmount / 24;
                    break;
                case 4:
                    basicExemptionPerPaycheck = annualExemptionAmount / 12;
                    break;
                case 5:
                    basicExemptionPerPaycheck = annualExemptionAmount / 4;
                    break;
                case 6:
                    basicExemptionPerPaycheck = annualExemptionAmount / 2;
                    break;
                case 7:
                    basicExemptionPerPaycheck = annualExemptionAmount;
                    break;
            }

            // Example: an annual exemption of 3500 with code 2 gives 134.615, rounded to 134.62.
            // 20 paychecks give 2692.40 plus startup amounts; 30 paychecks give 4038.60, which is
            // capped at 3500.
            basicExemptionPerPaycheck = Math.Round(basicExemptionPerPaycheck, 2, MidpointRounding.AwayFromZero);
            decimal totalExemption = (basicExemptionPerPaycheck * numberOfPaychecksSubjectToCppBasicExemption) + cppExemptionTotalFromStartupRecords;

            return Math.Min(totalExemption, annualExemptionAmount);
        }

        /// <summary>
        /// Builds the summary for the print prompt: one line per count with 0, 1 or plural wording,
        /// then a blank line and the question. It is public so callers that suppress the prompt can
        /// build the same text from the returned counts.
        /// </summary>
        public static string BuildMessageForAuditErrors(int numberAuditErrors, int numberUncomputedRecords, int numberUnpostedRecords, int numberQuarterCheckDateErrors)
        {
            string auditErrorsMessage = string.Empty;
            string uncomputedRecordsMessage = string.Empty;
            string unpostedRecordsMessage = string.Empty;
            string quarterCheckDateMessage = string.Empty;

            switch (numberAuditErrors)
            {
                case 0:
                    auditErrorsMessage = "No audit errors found.";
                    break;
                case 1:
                    auditErrorsMessage = "1 audit error found.";
                    break;
                default:
                    auditErrorsMessage = numberAuditErrors.ToString() + " audit errors found.";
                    break;
            }

            switch (numberUncomputedRecords)
            {
                case 0:
                    uncomputedRecordsMessage = "No uncomputed records found.";
                    break;
                case 1:
                    uncomputedRecordsMessage = "1 uncomputed record found.";
                    break;
                default:
                    uncomputedRecordsMessage = numberUncomputedRecords.ToString() + " uncomputed records found.";
                    break;
            }

            switch (numberUnpostedRecords)
            {
                case 0:
                    unpostedRecordsMessage = "No unposted records found.";
                    break;
                case 1:
                    unpostedRecordsMessage = "1 unposted record found.";
                    break;
                default:
                    unpostedRecordsMessage = numberUnpostedRecords.ToString() + " unposted records found.";
                    break;
            }
            switch (numberQuarterCheckDateErrors)
            {
                case 0:
                    quarterCheckDateMessage = "No quarter number/check date mismatches found.";
                    break;
                case 1:
                    quarterCheckDateMessage = "1 quarter number/check date mismatch found.";
                    break;
                default:
                    quarterCheckDateMessage = numberQuarterCheckDateErrors.ToString() + " quarter number/check date mismatches found.";
                    break;
            }

            return auditErrorsMessage + GlobalConstants.CrtLnf + uncomputedRecordsMessage + GlobalConstants.CrtLnf + unpostedRecordsMessage + GlobalConstants.CrtLnf + quarterCheckDateMessage + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to print an audit report?";
        }

        /// <summary>
        /// Keys of the dictionary returned by Payroll_Audit; each is added once with its count when
        /// any finding exists.
        /// </summary>
        public enum ErrorType
        {
            AuditErrors,
            UncomputedRecords,
            UnpostedRecords,
            QuarterCheckDates,
        }
    }
}
