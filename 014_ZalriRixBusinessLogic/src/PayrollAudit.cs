/*
 * Audits one payroll year for all listed employees or for a single employee. It rebuilds quarterly
 * gross and taxable wages and per-calculation totals from the paycheck detail rows, then either
 * logs where they differ from the stored employee totals or, in repair mode, writes the rebuilt
 * values back. Payroll_Audit drives the work: it checks that the needed tax calculations exist
 * (United States Social Security/Medicare or Canadian CPP/EI/second CPP), lists paychecks that are
 * uncomputed, unposted or dated past the year, then walks each employee's paychecks and checks
 * rates, maximums and expected tax balances. Findings go to a temporary text log whose path is
 * returned through errorLog, and a dictionary keyed by ErrorType returns the counts. Private
 * helpers build the tab-separated employee and paycheck lists, compute the CPP basic exemption,
 * right-align numbers for the log and tear down the UI and log on early exits.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Media;
using Sage.Diagnostics;
using ZalriRix.PayrollTax;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessObjects;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Static-only class. All working state lives in locals of Payroll_Audit except the StopProcess
    /// flag, so audits running in one process share that single flag.
    /// </summary>
    public class PayrollAudit
    {
        /// <summary>
        /// Halt flag. It is cleared when an audit starts and polled before each listing phase,
        /// before the employee loop and at the top of each employee. When it is true, the audit
        /// resets the progress bar and cursor, shows a halted message, beeps, deletes the log and
        /// returns null at the next check. Because the method yields through Application.DoEvents
        /// while it runs, an event handler on the form can set it mid-audit.
        /// </summary>
        public static Boolean StopProcess;

        /// <summary>
        /// Icon code passed to MBMessageBox.mbMsgBox with each validation message in Payroll_Audit.
        /// </summary>
        private const int ExclamationIcon = 48;

        /// <summary>
        /// Keys of the dictionary that Payroll_Audit returns, each mapped to a count. AuditErrors
        /// counts rate, maximum, total and third-party findings. The others count paychecks
        /// selected as uncomputed, paychecks selected as unposted, paychecks whose stored quarter
        /// disagrees with the check month, and paychecks dated after the audited year.
        /// </summary>
        public enum ErrorType
        {
            AuditErrors, UncomputedRecords, UnpostedRecords, QuarterCheckDates, FutureYearChecks
        }

        /// <summary>
        /// Runs the audit or repair for auditYear, reading live tables when isAuditingCurrentYear
        /// is true and year snapshots otherwise. An employee value above zero limits the work to
        /// that employee number. Returns null on early exits, user halts and repair runs; an empty
        /// dictionary when nothing was found; otherwise all five counts. errorLog receives the log
        /// path, and the file is deleted whenever null or an empty dictionary comes back.
        /// skipMessages sends validation text to errorMessage instead of a message box. The
        /// progress bar moves from progressBarStartingValue by up to progressBarPercentResponsible.
        /// </summary>
        public static Dictionary<ErrorType, int> Payroll_Audit(ProductEdition productEdition, int auditYear, bool isAuditingCurrentYear, decimal employee, Boolean isRepair, ref ProgressBar ProgressBar1, ref Label Label1, ref Label Label2, Boolean skipMessages, out string errorLog, out string errorMessage, int progressBarStartingValue = 0, int progressBarPercentResponsible = 100)
        {
            string calcName = string.Empty; string calcNumberText = string.Empty; string calcNumberPadded = string.Empty;
            int calcNumber = 0;
            string fieldList = string.Empty; string descriptionText = string.Empty; string employeeTotals = string.Empty; string totalFields = string.Empty; string fieldValues = string.Empty; string fieldNames = string.Empty;
            decimal calcAmount = 0; int medicareTaxable = 0; int socialSecurityTaxable = 0; int calcType = 0; int taxType = 0; string calcData = string.Empty;
            int recordCountQuarterMismatch = 0; int quarterCheck = 0; int month = 0; int payType = 0; string taxState = string.Empty;
            decimal grossPay = 0; string checkDate = string.Empty; int quarter = 0; int status = 0; string paycheckData = string.Empty;
            decimal paycheckNumber = 0; string paycheckList = string.Empty; string nameText = string.Empty; string numberFormat = string.Empty;
            int auditErrorCount = 0;
            string firstName = string.Empty; string lastName = string.Empty; string employeeData = string.Empty; string birthDate = string.Empty; Boolean isActive = false;
            int employeeFicaStatus = 0; int employeeCounter = 0; decimal employeeNumber = 0; string employeeList = string.Empty; int employeeCount = 0;
            int recordCountUnComputed = 0; int recordCountUnPosted = 0; int recordCountFutureYear = 0;
            string logFile = string.Empty; string dateRange = string.Empty; string detailFields = string.Empty; string msgCalculation = string.Empty;
            decimal thirdPartyPay = 0; int thirdPartySickPayFlag = 0; int payPeriod = 0; decimal taxTypeAmount = 0; decimal paycheckTaxableWages = 0; decimal ficaWageTotal = 0;
            decimal ficaMaximum = 0; decimal ficaRate = 0; decimal medicareRate = 0; int ficaCalc = 0; int medicareCalc = 0;
            decimal employerFicaRate = 0; decimal employerMedicareRate = 0; int employerFicaCalc = 0; int employerMedicareCalc = 0;
            decimal ficaCalcMaximum = 0; decimal employerFicaCalcMaximum = 0;
            decimal empFicaRate = 0; decimal empFicaMaximum = 0; decimal empMedicareRate = 0; decimal empEmployerFicaRate = 0; decimal empEmployerFicaMaximum = 0;
            // These balances are assigned just before use in each edition's total checks, so they
            // need no initial values.
            decimal employeeFicaBalance, employerFicaBalance, employeeMedicareBalance, employerMedicareBalance;
            // checkEmployerRates starts true but is overwritten for each United States and
            // Canadian employee by the employer info lookup. hireActEmployee and
            // isEmployerFicaDisabled are also refreshed for each employee.
            Boolean checkEmployerRates = true, hireActEmployee = false, isEmployerFicaDisabled = false;
            decimal cppMaximum = 0, eiMaximum = 0, cppRate = 0, employerCppRate = 0, cppCalcMaximum = 0, employerCppCalcMaximum = 0, secondCppMaximum = 0, employerSecondCppMaximum = 0;
            decimal secondCppRate = 0, employerSecondCppRate = 0, eiRate = 0, employerEiRate = 0, eiCalcMaximum = 0, employerEiCalcMaximum = 0;
            int cppCalc = 0, employerCppCalc = 0, eiCalc = 0, employerEiCalc = 0, secondCppCalc = 0, employerSecondCppCalc = 0;
            decimal empCppRate = 0, empSecondCppRate = 0, empEmployerCppRate = 0, empEmployerSecondCppRate = 0, empCppMaximum = 0, empSecondCppMaximum = 0;
            decimal empEmployerCppMaximum = 0, empEmployerSecondCppMaximum = 0, empEiRate = 0, empEmployerEiRate = 0, empEiMaximum = 0, empEmployerEiMaximum = 0;
            decimal cppBalance, employerCppBalance, eiBalance, employerEiBalance;
            decimal cppWagesBefore = 0, eiWagesBefore = 0, cppAnnualExemption = 0, cppBasicExemption = 0, startupCppExemption = 0;
            int paychecksSubjectToExemption = 0;
            Boolean wagesExcludedFromCpp = false, wagesExcludedFromEi = false;
            // Both arrays are used from index 1. wageLabels[1..3] name the gross, first tax and
            // second tax wage rows of auditTotals. location[1..5] hold the employee number, padded
            // name, description, stored value and audited value columns of a log line.
            string[] wageLabels = new string[4]; string[] location = new string[11];
            // Each array is indexed [row, quarter], with quarters 1 to 4 and column 0 unused.
            // auditTotals and storedTotals have rows 1 to 3 for gross, Social Security/CPP and
            // Medicare/EI wages. calcTotals and storedCalcTotals are indexed by calculation
            // number. All four are re-created for each employee inside the loop.
            Decimal[,] auditTotals, calcTotals, storedCalcTotals, storedTotals;
            // These helper objects supply the Additional Medicare threshold and rate and the
            // Canadian annual CPP basic exemption for auditYear.
            PayrollTaxes payrollTaxes = new PayrollTaxes();
            PayrollTaxes_Canada payrollTaxesCanada = new PayrollTaxes_Canada();
            string[] record = new string[2];
            errorLog = string.Empty;
            errorMessage = string.Empty;
            // Filled only when at least one finding exists, so an audit with nothing to report
            // returns it empty rather than null.
            Dictionary<ErrorType, int> MemberCountOfErrors = new Dictionary<ErrorType, int>();
            Label1.Text = "Reading payroll records...";
            Label2.Text = "";
            // Lets the form repaint the label text before the database work starts. The same call
            // after later UI updates keeps the window responsive while everything runs on the UI
            // thread.
            Application.DoEvents();

            // Declared outside the try so the catch block can pass the GenWriter to EndAudit for
            // disposal.
            GenWriter fh = null;
            try
            {
                // Set back to the default cursor by halts, EndAudit and the normal completion
                // path.
                Cursor.Current = Cursors.WaitCursor;
                // The log lives in a uniquely named temp file. Its path goes into errorLog right
                // away so the caller can open it, and each path that ends without findings deletes
                // the file again.
                logFile = MBFile.CreateUniqueFileNameInTempfile(".audpay");
                fh = new GenWriter(logFile);
                errorLog = logFile;
                // The log opens with the audited year and a blank line. Listings and employee
                // findings follow in the order the checks run.
                fh.WriteLine("Audit report for payroll year " + auditYear.ToString());
                fh.WriteLine("");
                // Cleared before any database work so a halt request left from an earlier run does
                // not stop this one.
                StopProcess = false;
                // One connection serves every query of the audit. The repair branch opens a
                // separate transaction on it for each employee.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // A prior-year audit needs three things before any work: payroll records dated
                    // up to that year, an employee snapshot and a calculation snapshot for it. If
                    // any is missing, the audit ends through EndAudit, with a message box or, when
                    // skipMessages is set, with errorMessage filled.
                    if (!isAuditingCurrentYear)
                    {
                        //Make sure payroll is in this year
                        string query = "Select recnum from payrec where chkdte < #" + MBDate.CreateNewDateString(auditYear + 1, 1, 1, false) + "#";
                        // Counts every paycheck dated before January 1 of the following year. A
                        // database whose records all start after auditYear stops here; any earlier
                        // records let the check pass.
                        if (MiddleMan.Dbs_Qry_Cnt(connection, query, true, true) == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Payroll records not found for " + auditYear.ToString() + ".", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Payroll records not found for " + auditYear.ToString() + ".";
                            }

                            // EndAudit resets the UI, disposes the GenWriter, deletes the log and
                            // returns null, which becomes the method's result.
                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        //Make sure we have a payroll snapshot for this year
                        if (MiddleMan.Dbs_Qry_Cnt_FromSnapShot(connection, "employ", string.Empty, auditYear) == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employee records not found for " + auditYear.ToString() + ".", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employee records not found for " + auditYear.ToString() + ".";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (MiddleMan.Dbs_Qry_Cnt_FromSnapShot(connection, "payded", string.Empty, auditYear) == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Payroll calculation records not found for " + auditYear.ToString() + ".", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Payroll calculation records not found for " + auditYear.ToString() + ".";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }
                    }

                    #region UnitedStates
                    // Loads the company-level Social Security and Medicare calculation numbers,
                    // rates and wage maximum that every employee check compares against. Each
                    // later guard ends the audit through EndAudit when a value is missing.
                    if (productEdition == ProductEdition.UnitedStates)
                    {
                        if (isAuditingCurrentYear)
                        {
                            //Get FICA maximum
                            ficaMaximum = Payroll.Fic_Max(connection, ref ficaRate, ref medicareRate, ref ficaCalc, ref medicareCalc);
                        }
                        else
                        {
                            decimal unusedValue1 = 0;
                            decimal unusedValue2 = 0;
                            decimal unusedValue3 = 0;
                            decimal unusedValue4 = 0;
                            int unusedCalc = 0;

                            // The snapshot variant fills extra outputs that the United States
                            // audit ignores. Only the FICA and Medicare rates, the calculation
                            // numbers and the returned maximum are kept.
                            ficaMaximum = Payroll.Fic_Max_FromSnapShot(connection, ref ficaRate, ref medicareRate, ref unusedValue1, ref unusedValue2, ref ficaCalc, ref medicareCalc, ref unusedValue3, ref unusedValue4, ref unusedCalc, auditYear);
                        }

                        // A zero maximum always ends the audit here. errorMessage is set only when
                        // skipMessages is true, and no message box is shown in either case.
                        if (ficaMaximum == 0)
                        {
                            if (skipMessages)
                            {
                                errorMessage = "Unable to audit payroll. No maximum found on Employee Social Security calculation.";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        //Get employer calculations
                        if (isAuditingCurrentYear)
                        {
                            // Fills the employer rates and calculation numbers. The call shape is
                            // shared with the Canadian edition, so the last two outputs land in
                            // the second CPP variables, which the United States path never reads.
                            Payroll.Fic_Emr(connection, out employerFicaRate, ref employerMedicareRate, out employerFicaCalc, out employerMedicareCalc, ref employerSecondCppRate, out employerSecondCppCalc);
                        }
                        else
                        {
                            // The snapshot variant reads employer settings as they were stored for
                            // auditYear.
                            Payroll.Fic_Emr_FromSnapShot(connection, out employerFicaRate, ref employerMedicareRate, out employerFicaCalc, out employerMedicareCalc, ref employerSecondCppRate, out employerSecondCppCalc, auditYear);
                        }

                        if (isAuditingCurrentYear)
                        {
                            // The dftmax field of each calculation record becomes the maximum that
                            // each employee's own Social Security settings are checked against.
                            // Str_Num_Val turns the returned text into a decimal.
                            ficaCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", ficaCalc.ToString(), "recnum"));
                            employerFicaCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", employerFicaCalc.ToString(), "recnum"));
                        }
                        else
                        {
                            ficaCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", ficaCalc.ToString(), "recnum", auditYear));
                            employerFicaCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", employerFicaCalc.ToString(), "recnum", auditYear));
                        }

                        // The calculation numbers are checked only after their maximums were
                        // fetched. A zero number ends the audit, checked in the order employee
                        // FICA, employee Medicare, employer FICA, employer Medicare.
                        if (ficaCalc == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employee Social Security calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employee Social Security calculation not found.";
                            }
                            
                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        // The Medicare, employer FICA and employer Medicare guards follow the same
                        // pattern, each with its own message.
                        if (medicareCalc == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employee Medicare calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employee Medicare calculation not found.";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (employerFicaCalc == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employer Social Security calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employer Social Security calculation not found.";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (employerMedicareCalc == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employer Medicare calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employer Medicare calculation not found.";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        // Index 0 stays unused so the labels line up with the wageType rows of
                        // auditTotals.
                        wageLabels[1] = "Gross Wages"; wageLabels[2] = "Fica Wages"; wageLabels[3] = "Medicare Wages";
                    }
                    #endregion

                    #region Canada
                    else if (productEdition == ProductEdition.Canada)
                    {
                        // Fic_Max fills the CPP and EI rates, maximums and calculation numbers,
                        // plus the second CPP rate, maximum and calculation. Its return value is
                        // not used in this edition.
                        if (isAuditingCurrentYear)
                        {
                            Payroll.Fic_Max(connection, ref cppRate, ref eiRate, ref cppMaximum, ref eiMaximum, ref cppCalc, ref eiCalc, ref secondCppRate, ref secondCppMaximum, ref secondCppCalc);
                        }
                        else
                        {
                            Payroll.Fic_Max_FromSnapShot(connection, ref cppRate, ref eiRate, ref cppMaximum, ref eiMaximum, ref cppCalc, ref eiCalc, ref secondCppRate, ref secondCppMaximum, ref secondCppCalc, auditYear);
                        }

                        // Zero CPP, EI or second CPP maximums end the audit only when skipMessages
                        // is set. In interactive use the audit continues with the zero value. The
                        // later calculation-number guards apply in both modes.
                        if (cppMaximum == 0 && skipMessages)
                        {
                            errorMessage = "Unable to audit payroll. No maximum found on Employee Canada Pension Plan calculation.";
                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (eiMaximum == 0 && skipMessages)
                        {
                            errorMessage = "Unable to audit payroll. No maximum found on Employee Employment Insurance calculation.";
                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (secondCppMaximum == 0 && skipMessages)
                        {
                            errorMessage = "Unable to audit payroll. No maximum found on Employee Second CPP calculation.";
                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (isAuditingCurrentYear)
                        {
                            // Same employer reader as the United States edition. Here its outputs
                            // fill the employer CPP, EI and second CPP variables that the employee
                            // checks compare against.
                            Payroll.Fic_Emr(connection, out employerCppRate, ref employerEiRate, out employerCppCalc, out employerEiCalc, ref employerSecondCppRate, out employerSecondCppCalc);
                        }
                        else
                        {
                            Payroll.Fic_Emr_FromSnapShot(connection, out employerCppRate, ref employerEiRate, out employerCppCalc, out employerEiCalc, ref employerSecondCppRate, out employerSecondCppCalc, auditYear);
                        }

                        if (isAuditingCurrentYear)
                        {
                            // For each of the six calculations, the record's dftmax becomes the
                            // maximum that is compared with employee settings and used for the CPP
                            // earnings caps.
                            cppCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", cppCalc.ToString(), "recnum"));
                            employerCppCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", employerCppCalc.ToString(), "recnum"));
                            eiCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", eiCalc.ToString(), "recnum"));
                            employerEiCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", employerEiCalc.ToString(), "recnum"));
                            // This line and its snapshot twin below replace the second CPP maximum
                            // that Fic_Max returned. From here on, secondCppMaximum is the dftmax
                            // of the employee second CPP calculation record, not the value tested
                            // for zero above.
                            secondCppMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", secondCppCalc.ToString(), "recnum"));
                            employerSecondCppMaximum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", employerSecondCppCalc.ToString(), "recnum"));
                        }
                        else
                        {
                            cppCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", cppCalc.ToString(), "recnum", auditYear));
                            employerCppCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", employerCppCalc.ToString(), "recnum", auditYear));
                            eiCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", eiCalc.ToString(), "recnum", auditYear));
                            employerEiCalcMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", employerEiCalc.ToString(), "recnum", auditYear));
                            secondCppMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", secondCppCalc.ToString(), "recnum", auditYear));
                            employerSecondCppMaximum = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", employerSecondCppCalc.ToString(), "recnum", auditYear));
                        }

                        //Before 2024 the Second CPP maximums are the CPP maximums
                        if (auditYear < 2024)
                        {
                            // With no separate second tier, the cap used by the quarterly CPP wage
                            // loop and by secondCppWages falls back to the first-tier maximum. For
                            // these years that makes secondCppWages zero.
                            secondCppMaximum = cppCalcMaximum;
                            employerSecondCppMaximum = employerCppCalcMaximum;
                        }

                        // These guards run in every year for employee CPP, employee EI, employer
                        // CPP and employer EI, and each ends the audit when its calculation number
                        // is zero.
                        if (cppCalc == 0)
                        {  
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employee Canada Pension Plan calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employee Canada Pension Plan calculation not found.";
                            }
                            
                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (eiCalc == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employee Employment Insurance calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employee Employment Insurance calculation not found.";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (employerCppCalc == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employer Canada Pension Plan calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employer Canada Pension Plan calculation not found.";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        if (employerEiCalc == 0)
                        {
                            if (!skipMessages)
                            {
                                MBMessageBox.mbMsgBox("Unable to audit. Employer Employment Insurance calculation not found!", ExclamationIcon);
                            }
                            else
                            {
                                errorMessage = "Unable to audit payroll. Employer Employment Insurance calculation not found.";
                            }

                            return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                        }

                        // Second CPP calculations are required only from 2024 on, matching the
                        // rate, maximum and balance checks that are also limited to those years.
                        if (auditYear >= 2024)
                        {
                            if (secondCppCalc == 0)
                            {
                                if (!skipMessages)
                                {
                                    MBMessageBox.mbMsgBox("Unable to audit. Employee Second CPP calculation not found!", ExclamationIcon);
                                }
                                else
                                {
                                    errorMessage = "Unable to audit payroll. Employee Second CPP calculation not found.";
                                }

                                return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                            }

                            if (employerSecondCppCalc == 0)
                            {
                                if (!skipMessages)
                                {
                                    MBMessageBox.mbMsgBox("Unable to audit. Employer Second CPP calculation not found!", ExclamationIcon);
                                }
                                else
                                {
                                    errorMessage = "Unable to audit payroll. Employer Second CPP calculation not found.";
                                }

                                return EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                            }
                        }

                        // Same layout as the United States labels, with index 0 unused.
                        wageLabels[1] = "Gross Wages"; wageLabels[2] = "CPP Wages"; wageLabels[3] = "EI Wages";
                    }
                    #endregion

                    // First halt check, made after the tax setup. A halted audit returns null
                    // without calling EndAudit, so Label1 keeps the halted message instead of
                    // being cleared.
                    if (StopProcess)
                    {
                        // The progress bar goes back to its starting value rather than to zero, so
                        // a caller that shares the bar keeps its earlier progress.
                        Cursor.Current = Cursors.Default; ProgressBar1.Value = progressBarStartingValue;
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label2.Text = "";
                        SystemSounds.Beep.Play();
                        Application.DoEvents();
                        fh.Dispose();
                        MBFile.Delete(logFile);
                        return null;
                    }

                    //List uncomputed records
                    dateRange = " and chkdte >= #" + MBDate.CreateNewDateString(auditYear, 1, 1, false) + "# and chkdte <= #" + MBDate.CreateNewDateString(auditYear, 12, 31, false) + "#";

                    // dateRange limits these listings to check dates from January 1 through
                    // December 31 of auditYear. Rows with status 1 are reported as uncomputed, and
                    // an employee number above zero narrows the query to that employee.
                    string getPaychecksQuery = "Select recnum From payrec Where status = 1" + dateRange;
                    if (employee > 0)
                        getPaychecksQuery += " And empnum = " + employee.ToString();

                    record = new string[2];
                    // GetFieldData yields one delimited string per returned row, which
                    // ConvertToStringArray then splits.
                    RowData uncomputedPayrollRecords = MiddleMan_Extensions.ReadData(connection, getPaychecksQuery);
                    List<string> uncomputedPayrollRecordsData = uncomputedPayrollRecords.GetFieldData();
                    foreach (string childRowForUncomputed in uncomputedPayrollRecordsData)
                    {
                        // ConvertToStringArray puts the first selected column at index 1, so
                        // record[1] is the paycheck recnum here and in the other listing loops.
                        record = MBString.ConvertToStringArray(childRowForUncomputed);
                        recordCountUnComputed++;
                        fh.WriteLine("Uncomputed record# " + record[1]);
                    }

                    // Same halt handling, repeated between each listing phase.
                    if (StopProcess)
                    {
                        Cursor.Current = Cursors.Default; ProgressBar1.Value = progressBarStartingValue;
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label2.Text = "";
                        SystemSounds.Beep.Play();
                        Application.DoEvents();
                        fh.Dispose();
                        MBFile.Delete(logFile);
                        return null;
                    }

                    //List unposted records
                    getPaychecksQuery = "Select recnum From payrec Where (status = 2 or status = 4) and paytyp <> 4" + dateRange;
                    if (employee > 0)
                        getPaychecksQuery += " And empnum = " + employee.ToString();

                    // Unposted rows are those with status 2 or 4 in the year, excluding pay type
                    // 4. Their count feeds ErrorType.UnpostedRecords.
                    record = new string[2];
                    RowData unpostedPayrollRecords = MiddleMan_Extensions.ReadData(connection, getPaychecksQuery);
                    List<string> unpostedPayrollRecordsData = unpostedPayrollRecords.GetFieldData();
                    foreach (string childRowForUnpostedPayrollRecords in unpostedPayrollRecordsData)
                    {
                        record = MBString.ConvertToStringArray(childRowForUnpostedPayrollRecords);
                        recordCountUnPosted++;
                        fh.WriteLine("Unposted record# " + record[1]);
                    }

                    if (StopProcess)
                    {
                        Cursor.Current = Cursors.Default; ProgressBar1.Value = progressBarStartingValue;
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label2.Text = "";
                        SystemSounds.Beep.Play();
                        Application.DoEvents();
                        fh.Dispose();
                        MBFile.Delete(logFile);
                        return null;
                    }

                    //List paychecks dated in a future payroll year
                    if (isAuditingCurrentYear)
                    {
                        // Only live-table audits list paychecks dated after December 31 of
                        // auditYear, with no upper date bound. Pay type 4 is excluded here, as in
                        // the unposted listing.
                        getPaychecksQuery = "Select recnum From payrec Where paytyp <> 4 and chkdte > #" + MBDate.CreateNewDateString(auditYear, 12, 31, false) + "#";
                        if (employee > 0)
                            getPaychecksQuery += " And empnum = " + employee.ToString();

                        record = new string[2];
                        RowData futureYearPayrollRecords = MiddleMan_Extensions.ReadData(connection, getPaychecksQuery);
                        List<string> futureYearPayrollRecordsData = futureYearPayrollRecords.GetFieldData();
                        foreach (string childRowForFutureYear in futureYearPayrollRecordsData)
                        {
                            record = MBString.ConvertToStringArray(childRowForFutureYear);
                            recordCountFutureYear++;
                            msgCalculation = "Check date in future payroll year on record# " + record[1];
                            // The Canadian edition writes the same line with the spelling Cheque.
                            if (productEdition == ProductEdition.Canada)
                                msgCalculation = "Cheque date in future payroll year on record# " + record[1];
                            fh.WriteLine(msgCalculation);
                        }
                    }

                    // Adds a blank line between the record listings and the employee findings, but
                    // only when something was listed.
                    if (recordCountUnComputed + recordCountUnPosted + recordCountFutureYear > 0)
                        fh.WriteLine("");

                    //Now check totals against employees' payroll history records
                    if (StopProcess)
                    {
                        Cursor.Current = Cursors.Default; ProgressBar1.Value = progressBarStartingValue;
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label2.Text = "";
                        SystemSounds.Beep.Play();
                        Application.DoEvents();
                        fh.Dispose();
                        MBFile.Delete(logFile);
                        return null;
                    }

                    // A single employee skips the list query. Setting employeeCount to 1 lets the
                    // progress bar reach its full range on that employee.
                    if (employee > 0)
                    {
                        employeeList = employee.ToString(); employeeCount = 1;
                    }
                    else
                    { employeeList = GetEmployeeList(connection, ref employeeCount, isAuditingCurrentYear, auditYear); }

                    // Consumes the tab-terminated list built by GetEmployeeList. Each Str_Nxt_Str
                    // call on the ref string takes the next field off, and the loop ends once the
                    // string is empty. With no employees the loop never runs, so an employeeCount
                    // of zero never reaches the division below.
                    while (employeeList != "")
                    {
                        // Checked once per employee, so a halt takes effect between employees and
                        // never partway through one. Repairs already committed for earlier
                        // employees stay in place.
                        if (StopProcess)
                        {
                            Cursor.Current = Cursors.Default; ProgressBar1.Value = progressBarStartingValue;
                            Label1.Text = "PROCESS HALTED BY USER!";
                            Label2.Text = "";
                            SystemSounds.Beep.Play();
                            Application.DoEvents();
                            fh.Dispose();
                            MBFile.Delete(logFile);
                            return null;
                        }
                        employeeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employeeList, "\t"));
                        employeeCounter++;
                        // Uses integer arithmetic. Starting at 0 with 100 percent and 8 employees,
                        // the third employee gives 0 + 300 / 8 = 37. A caller that owns part of
                        // the bar, say start 50 with 50 percent, ends at 50 + 50 = 100. Math.Min
                        // keeps the value at or below 100.
                        ProgressBar1.Value = Math.Min(100, progressBarStartingValue + (progressBarPercentResponsible * employeeCounter) / employeeCount);
                        Application.DoEvents();
                        // Fresh accumulators for each employee. auditTotals holds the rebuilt
                        // wages; calcTotals and storedCalcTotals hold rebuilt and stored amounts
                        // by calculation number, so calculation numbers must stay below 10000.
                        auditTotals = new Decimal[4, 5];
                        calcTotals = new Decimal[10000, 5];
                        storedCalcTotals = new Decimal[10000, 5];
                        // The CPP exemption counters and the employer FICA flag also restart for
                        // each employee, because the paycheck loop sums or sets them.
                        paychecksSubjectToExemption = 0;
                        startupCppExemption = 0;
                        isEmployerFicaDisabled = false;
                        if (isAuditingCurrentYear)
                        {
                            // A nonzero status later zeroes this employee's Social Security and
                            // Medicare wages in every quarter of the United States audit.
                            employeeFicaStatus = Payroll.Pay_Emp_Fic(connection, employeeNumber);
                            employeeData = MiddleMan.GetField(connection, "employ", "fstnme,lstnme,hiract,payprd,dtebth,inactv", employeeNumber.ToString(), "recnum");
                        }
                        else
                        {
                            // Prior-year audits read the FICA status and employee fields from the
                            // snapshot, while the paycheck rows further down still come from
                            // payrec.
                            employeeFicaStatus = Payroll.Pay_Emp_Fic_FromSnapShot(connection, employeeNumber, auditYear);
                            employeeData = MiddleMan.GetField_FromSnapShot(connection, "employ", "fstnme,lstnme,hiract,payprd,dtebth,inactv", employeeNumber.ToString(), "recnum", auditYear);
                        }

                        // Fields come back tab-separated in the order of the GetField field list,
                        // so these reads must follow fstnme, lstnme, hiract, payprd, dtebth,
                        // inactv exactly.
                        firstName = MBString.Str_Nxt_Str(1, ref employeeData, "\t");
                        lastName = MBString.Str_Nxt_Str(1, ref employeeData, "\t");
                        // Only the exact text 1 counts as set.
                        hireActEmployee = MBString.Str_Nxt_Str(1, ref employeeData, "\t") == "1";
                        // payPeriod later picks the per-paycheck divisor in
                        // GetTotalCppBasicExemptionForEmployee.
                        payPeriod = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employeeData, "\t"));
                        birthDate = MBString.Str_Nxt_Str(1, ref employeeData, "\t");
                        // An inactv value of 0 means active. Any other parsed value marks the
                        // employee inactive.
                        isActive = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employeeData, "\t")) == 0;

                        //Get list of paychecks for Employee
                        paycheckList = GetEmployeeRecords(connection, employeeNumber, auditYear, isAuditingCurrentYear);
                        // Inactive employees with no paychecks in the period are skipped entirely,
                        // with no checks and no repair.
                        if (isActive || paycheckList.Length != 0)
                        {
                            // The label text follows the mode: rebuilding for repair, otherwise
                            // singular or plural auditing.
                            if (isRepair)
                                Label1.Text = "Rebuilding employee totals...";
                            else if (employee > 0)
                                Label1.Text = "Auditing employee...";
                            else
                                Label1.Text = "Auditing employees...";

                            // Shows the employee number and name while this employee's checks run.
                            Label2.Text = employeeNumber.ToString().Trim() + " - " + firstName + " " + lastName;

                            if (productEdition == ProductEdition.UnitedStates)
                            {
                                // Employer FICA counts as disabled only when the employee's hiract
                                // flag is 1 and the Payroll lookup agrees. That flag later skips
                                // only the employer Social Security balance check, not the
                                // employer Medicare check.
                                if (isAuditingCurrentYear)
                                {
                                    // Check if employee is disabled for employer FICA Medicare and SS
                                    if (hireActEmployee && Payroll.IsEmployerFicaDisabled(connection, employeeNumber))
                                    {
                                        isEmployerFicaDisabled = true;
                                    }
                                }
                                else
                                {
                                    // Check if employee is disabled for employer FICA Medicare and SS
                                    if (hireActEmployee && Payroll.IsEmployerFicaDisabled_FromSnapShot(connection, employeeNumber, auditYear))
                                    {
                                        isEmployerFicaDisabled = true;
                                    }
                                }

                                //Check payroll tax settings on the employee
                                if (isAuditingCurrentYear)
                                {
                                    // The employee's own rate and maximum are compared with the
                                    // company calculation values loaded earlier. Any difference is
                                    // a finding; there is no tolerance.
                                    empFicaRate = Payroll.Emp_Fica_Rate(connection, employeeNumber);
                                    empFicaMaximum = Payroll.Emp_Fica_Max(connection, employeeNumber);
                                    empMedicareRate = Payroll.Emp_Medicare_Rate(connection, employeeNumber);
                                }
                                else
                                {
                                    empFicaRate = Payroll.Emp_Fica_Rate_FromSnapShot(connection, employeeNumber, auditYear);
                                    empFicaMaximum = Payroll.Emp_Fica_Max_FromSnapShot(connection, employeeNumber, auditYear);
                                    empMedicareRate = Payroll.Emp_Medicare_Rate_FromSnapShot(connection, employeeNumber, auditYear);
                                }

                                if (isAuditingCurrentYear)
                                {
                                    // checkEmployerRates, returned with the employee's employer
                                    // rate and maximum, decides below whether the employer rate
                                    // and maximum comparisons run at all.
                                    Payroll.Get_Emr_Fica_Info_From_Employee(connection, employeeNumber, out empEmployerFicaRate, out empEmployerFicaMaximum, out checkEmployerRates);
                                }
                                else
                                {
                                    Payroll.Get_Emr_Fica_Info_From_Employee_FromSnapShot(connection, employeeNumber, out empEmployerFicaRate, out empEmployerFicaMaximum, out checkEmployerRates, auditYear);
                                }

                                //Check FICA Employee rate
                                if (empFicaRate != ficaRate)
                                {
                                    // Each finding increments auditErrorCount and writes one line:
                                    // the employee number right-aligned to ten characters by
                                    // FUsing, a name column and the message text. These settings
                                    // lines carry no Balance or Audit amounts.
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    // The full name is cut to 18 characters and padded back to 18
                                    // with spaces. A 25-character name keeps its first 18
                                    // characters; a 10-character name gets 8 trailing spaces.
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employee FICA rate does not match calculation rate";
                                    // The column header is written only before the first finding
                                    // of the whole run. This relies on auditErrorCount never being
                                    // reset between employees.
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                //Check FICA Employee Maximum
                                if (empFicaMaximum != ficaCalcMaximum)
                                {
                                    // Compared with the calculation record's dftmax, not with the
                                    // ficaMaximum returned by Fic_Max.
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employee FICA maximum does not match calculation maximum";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                //Check medicare Employee rate
                                if (empMedicareRate != medicareRate)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employee Medicare rate does not match calculation rate";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                //Check FICA Employer rate
                                if (checkEmployerRates)
                                {
                                    // Runs only when checkEmployerRates came back true. When it is
                                    // false, both employer comparisons are skipped for this
                                    // employee.
                                    if (empEmployerFicaRate != employerFicaRate)
                                    {
                                        auditErrorCount++; numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Employer FICA rate does not match calculation rate";
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                    }

                                    //Check FICA Employer Maximum
                                    if (empEmployerFicaMaximum != employerFicaCalcMaximum)
                                    {
                                        auditErrorCount++; numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Employer FICA maximum does not match calculation maximum";
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                    }
                                }
                            }
                            else if (productEdition == ProductEdition.Canada)
                            {
                                // The Canadian edition reuses the Fica- and Medicare-named Payroll
                                // readers for CPP and EI and adds second CPP readers. The employer
                                // readers also return second CPP values here.
                                if (isAuditingCurrentYear)
                                {
                                    //Check payroll tax settings on the employee
                                    empCppRate = Payroll.Emp_Fica_Rate(connection, employeeNumber);
                                    empCppMaximum = Payroll.Emp_Fica_Max(connection, employeeNumber);
                                    empEiRate = Payroll.Emp_Medicare_Rate(connection, employeeNumber);
                                    empEiMaximum = Payroll.Emp_Medicare_Max(connection, employeeNumber);
                                    empSecondCppRate = Payroll.Emp_SecondCPP_Rate(connection, employeeNumber);
                                    empSecondCppMaximum = Payroll.Emp_SecondCPP_Max(connection, employeeNumber);
                                    Payroll.Get_Emr_Fica_Info_From_Employee(connection, employeeNumber, out empEmployerCppRate, out empEmployerCppMaximum, out empEmployerSecondCppRate, out empEmployerSecondCppMaximum, out checkEmployerRates);
                                    Payroll.Get_Emr_Medicare_Info_From_Employee(connection, employeeNumber, out empEmployerEiRate, out empEmployerEiMaximum);
                                }
                                else
                                {
                                    empCppRate = Payroll.Emp_Fica_Rate_FromSnapShot(connection, employeeNumber, auditYear);
                                    empCppMaximum = Payroll.Emp_Fica_Max_FromSnapShot(connection, employeeNumber, auditYear);
                                    empEiRate = Payroll.Emp_Medicare_Rate_FromSnapShot(connection, employeeNumber, auditYear);
                                    empEiMaximum = Payroll.Emp_Medicare_Max_FromSnapShot(connection, employeeNumber, auditYear);
                                    empSecondCppRate = Payroll.Emp_SecondCPP_Rate_FromSnapShot(connection, employeeNumber, auditYear);
                                    empSecondCppMaximum = Payroll.Emp_SecondCPP_Max_FromSnapShot(connection, employeeNumber, auditYear);
                                    Payroll.Get_Emr_Fica_Info_From_Employee_FromSnapShot(connection, employeeNumber, out empEmployerCppRate, out empEmployerCppMaximum, out empEmployerSecondCppRate, out empEmployerSecondCppMaximum, out checkEmployerRates, auditYear);
                                    Payroll.Get_Emr_Medicare_Info_From_Employee_FromSnapShot(connection, employeeNumber, out empEmployerEiRate, out empEmployerEiMaximum, auditYear);
                                }
                                //Check CPP employee rate
                                if (empCppRate != cppRate)
                                {
                                    // The Canadian setting checks use the same one-line format as
                                    // the United States ones.
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employee CPP rate does not match calculation rate";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                //Check CPP employee Maximum
                                if (empCppMaximum != cppCalcMaximum)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employee CPP maximum does not match calculation maximum";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                //Check EI employee rate
                                if (empEiRate != eiRate)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employee EI rate does not match calculation rate";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                //Check EI employee Maximum
                                if (empEiMaximum != eiCalcMaximum)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employee EI maximum does not match calculation maximum";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                // In this edition the employer CPP and EI comparisons run
                                // regardless of checkEmployerRates, unlike the United States
                                // employer checks.
                                if (empEmployerCppRate != employerCppRate)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employer CPP rate does not match calculation rate";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                if (empEmployerCppMaximum != employerCppCalcMaximum)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employer CPP maximum does not match calculation maximum";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                if (empEmployerEiRate != employerEiRate)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employer EI rate does not match calculation rate";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                if (empEmployerEiMaximum != employerEiCalcMaximum)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Employer EI maximum does not match calculation maximum";
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                }

                                // Second CPP settings are compared only for 2024 and later,
                                // matching the guards that require those calculations.
                                if (auditYear >= 2024)
                                {
                                    //Check Second CPP employee rate
                                    if (empSecondCppRate != secondCppRate)
                                    {
                                        auditErrorCount++; numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Employee Second CPP rate does not match calculation rate";
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                    }

                                    //Check Second CPP employee Maximum
                                    if (empSecondCppMaximum != secondCppMaximum)
                                    {
                                        auditErrorCount++; numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Employee Second CPP maximum does not match calculation maximum";
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                    }

                                    if (empEmployerSecondCppRate != employerSecondCppRate)
                                    {
                                        auditErrorCount++; numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Employer Second CPP rate does not match calculation rate";
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                    }

                                    if (empEmployerSecondCppMaximum != employerSecondCppMaximum)
                                    {
                                        auditErrorCount++; numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Employer Second CPP maximum does not match calculation maximum";
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                                    }
                                }
                            }

                            // Accumulates the gross pay of pay type 6 paychecks for the
                            // third-party check after the paycheck loop. It is reset for each
                            // employee.
                            thirdPartyPay = 0;

                            // Walks the employee's paychecks in recnum order. It rebuilds
                            // quarterly gross and taxable wages in auditTotals and per-calculation
                            // totals in calcTotals.
                            while (paycheckList != "")
                            {
                                paycheckNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref paycheckList, "\t"));
                                // Per-paycheck state. cppWagesBefore and the exclusion flags must
                                // start clean so one paycheck's exclusion cannot carry into the
                                // next.
                                cppWagesBefore = 0; paycheckTaxableWages = 0;
                                wagesExcludedFromCpp = false; wagesExcludedFromEi = false;
                                // Paycheck header fields are read from payrec in both modes. They
                                // are parsed in field-list order: status, quarter, check date,
                                // gross pay, pay type and taxste.
                                paycheckData = MiddleMan.GetField(connection, "payrec", "status,qtrnum,chkdte,grspay,paytyp,taxste", paycheckNumber.ToString(), "recnum");
                                status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref paycheckData, "\t"));
                                quarter = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref paycheckData, "\t"));
                                checkDate = MBString.Str_Nxt_Str(1, ref paycheckData, "\t");
                                grossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref paycheckData, "\t"));
                                payType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref paycheckData, "\t"));
                                taxState = MBString.Str_Nxt_Str(1, ref paycheckData, "\t");
                                // Only status 2 and 3 paychecks count toward the totals. Other
                                // statuses are skipped here, although status 1 and 4 rows were
                                // already listed above.
                                if (status == 2 || status == 3)
                                {
                                    // Pay type 5 paychecks add nothing to wages or calculation
                                    // totals and get no quarter check. The Canadian step after
                                    // this block still runs but has nothing to do for them.
                                    if (payType != 5)
                                    {
                                        // Third-party pay is still added into the wage totals
                                        // below like any other counted paycheck.
                                        if (payType == 6)
                                        {
                                            thirdPartyPay = thirdPartyPay + grossPay;
                                        }

                                        //Check Quarter Number vs Check date
                                        quarterCheck = 0;
                                        // The check date's month must fall in the stored quarter.
                                        // A check dated in May needs quarter 2, so a stored
                                        // quarter of 3 sets quarterCheck to -1. A month outside 1
                                        // to 12 matches no case and passes.
                                        month = MBDate.GetMonthValue(checkDate);
                                        switch (month)
                                        {
                                            case 1:
                                            case 2:
                                            case 3:
                                                if (quarter != 1) { quarterCheck = -1; }
                                                break;
                                            case 4:
                                            case 5:
                                            case 6:
                                                if (quarter != 2) { quarterCheck = -1; }
                                                break;
                                            case 7:
                                            case 8:
                                            case 9:
                                                if (quarter != 3) { quarterCheck = -1; }
                                                break;
                                            case 10:
                                            case 11:
                                            case 12:
                                                if (quarter != 4) { quarterCheck = -1; }
                                                break;
                                        }
                                        if (quarterCheck != 0)
                                        {
                                            // Quarter mismatches are counted in their own tally,
                                            // not in auditErrorCount, and written as plain lines.
                                            // The other location slots are blanked so the
                                            // five-column concatenation prints nothing left from
                                            // an earlier line.
                                            recordCountQuarterMismatch++;
                                            location[1] = "Quarter# does not match Check Date on record# " + paycheckNumber.ToString(); location[2] = ""; location[3] = ""; location[4] = ""; location[5] = "";
                                            if (productEdition == ProductEdition.Canada)
                                                location[1] = location[1].Replace("Check", "Cheque");

                                            fh.WriteLine(location[1] + "  " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                        }

                                        // Before this paycheck's wages are added, the current CPP
                                        // quarter total (and the EI total for pay type 7) is
                                        // saved. That lets the paycheck's whole contribution be
                                        // undone after its calculation rows are applied.
                                        if (productEdition == ProductEdition.Canada)
                                        {
                                            if (payType == 7)
                                            {
                                                wagesExcludedFromCpp = true;
                                                wagesExcludedFromEi = true;
                                                cppWagesBefore = auditTotals[2, quarter];
                                                eiWagesBefore = auditTotals[3, quarter];
                                            }
                                            else
                                            {
                                                // Other pay types may still be excluded from CPP,
                                                // depending on the birth date, the check date and
                                                // whether taxste is QC. EI wages are never excluded
                                                // for these pay types.
                                                wagesExcludedFromCpp = Payroll.AreWagesExcludedFromCPPEarnings(birthDate, checkDate, taxState == "QC");
                                                wagesExcludedFromEi = false;
                                                cppWagesBefore = auditTotals[2, quarter];
                                            }
                                        }

                                        // Gross goes into all three rows first. The calculation
                                        // rows below then subtract non-taxable deductions from,
                                        // and add taxable additions to, the two tax rows only. A
                                        // quarter outside 0 to 4 throws IndexOutOfRangeException,
                                        // and the outer catch ends the audit.
                                        auditTotals[1, quarter] = auditTotals[1, quarter] + grossPay;
                                        auditTotals[2, quarter] = auditTotals[2, quarter] + grossPay;
                                        auditTotals[3, quarter] = auditTotals[3, quarter] + grossPay;
                                        // Tracks this single paycheck's Social Security/CPP
                                        // taxable wages for the startup CPP exemption step.
                                        paycheckTaxableWages = grossPay;
                                        // Stays 0 unless a calculation row with tax type 1 appears
                                        // on this paycheck.
                                        taxTypeAmount = 0;

                                        detailFields = "tmcddd.amount,tmcddd.clcnum";
                                        // Reads every calculation detail row of the paycheck: its
                                        // amount and its calculation number.
                                        string detailQuery = "Select " + detailFields + " From tmcddd Where recnum = " + paycheckNumber.ToString();
                                        record = new string[3];
                                        RowData paycheckCalcRecords = MiddleMan_Extensions.ReadData(connection, detailQuery, false, true);
                                        List<string> paycheckCalcRecordsData = paycheckCalcRecords.GetFieldData();
                                        foreach (string childRowForCalc in paycheckCalcRecordsData)
                                        {
                                            record = MBString.ConvertToStringArray(childRowForCalc);
                                            calcNumber = (int)MBString.Str_Num_Val(record[2]);
                                            // Every row's amount is added under its calculation
                                            // number and quarter, whatever its type. Repair writes
                                            // these totals to empqtd, and the audit compares them
                                            // with the stored quarterly amounts.
                                            calcTotals[calcNumber, quarter] = calcTotals[calcNumber, quarter] + MBString.Str_Num_Val(record[1]);
                                            // For prior years the calculation attributes come from
                                            // the snapshot, while the detail rows themselves were
                                            // read from tmcddd.
                                            if (isAuditingCurrentYear)
                                                calcData = MiddleMan.GetField(connection, "payded", "taxtyp,clctyp,ssctax,medcre", record[2], "recnum");
                                            else
                                                calcData = MiddleMan.GetField_FromSnapShot(connection, "payded", "taxtyp,clctyp,ssctax,medcre", record[2], "recnum", auditYear);

                                            // Parsed in the field-list order taxtyp, clctyp,
                                            // ssctax, medcre.
                                            taxType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcData, "\t"));
                                            calcType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcData, "\t"));
                                            socialSecurityTaxable = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcData, "\t"));
                                            medicareTaxable = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref calcData, "\t"));
                                            calcAmount = MBString.Str_Num_Val(record[1]);
                                            // If several rows have tax type 1, the last one read
                                            // wins.
                                            if (taxType == 1)
                                            {
                                                taxTypeAmount = MBString.Str_Num_Val(record[1]);
                                            }

                                            // A type 1 amount lowers a tax's wages when the
                                            // calculation is not taxable for that tax; a type 2 to
                                            // 4 amount raises them when it is. Example: gross
                                            // 1,000 with a type 1 row of 100, ssctax 0 and medcre
                                            // 1 gives 900 Social Security/CPP wages and 1,000
                                            // Medicare/EI wages. A type 2 row of 50 with ssctax 1
                                            // then lifts the first to 950. Other types leave wages
                                            // unchanged.
                                            switch (calcType)
                                            {
                                                case 1:
                                                    if (socialSecurityTaxable == 0)
                                                    {
                                                        auditTotals[2, quarter] = auditTotals[2, quarter] - calcAmount;
                                                        paycheckTaxableWages = paycheckTaxableWages - calcAmount;
                                                    }
                                                    if (medicareTaxable == 0)
                                                    { auditTotals[3, quarter] = auditTotals[3, quarter] - calcAmount; }
                                                    break;
                                                case 2:
                                                case 3:
                                                case 4:
                                                    if (socialSecurityTaxable != 0)
                                                    {
                                                        auditTotals[2, quarter] = auditTotals[2, quarter] + calcAmount;
                                                        paycheckTaxableWages = paycheckTaxableWages + calcAmount;
                                                    }
                                                    if (medicareTaxable != 0)
                                                    { auditTotals[3, quarter] = auditTotals[3, quarter] + calcAmount; }
                                                    break;
                                            }
                                        }
                                    }

                                    // Runs for every status 2 or 3 paycheck, after the wage
                                    // updates.
                                    if (productEdition == ProductEdition.Canada)
                                    {
                                        // Restoring the saved total removes everything this
                                        // paycheck added to CPP wages, including its calculation
                                        // adjustments.
                                        if (wagesExcludedFromCpp)
                                        { auditTotals[2, quarter] = cppWagesBefore; }
                                        else
                                        {
                                            // Each pay type 1 paycheck that is not excluded earns
                                            // one periodic basic exemption in
                                            // GetTotalCppBasicExemptionForEmployee.
                                            if (payType == 1) { paychecksSubjectToExemption++; }
                                            // For pay type 4, the exemption already granted is
                                            // taxable wages minus the wages implied by the
                                            // tax-type-1 amount at the employee CPP rate. Example:
                                            // taxable 10,000, amount 495 and rate 5.95 give 495 /
                                            // 0.0595 = 8,319.33 after rounding, so 1,680.67 is
                                            // added. The rate test avoids dividing by zero.
                                            if (payType == 4 && empCppRate > 0)
                                            { startupCppExemption = startupCppExemption + paycheckTaxableWages - Math.Round(taxTypeAmount / (empCppRate / 100), 2); }
                                        }
                                        // EI wages are restored only for pay type 7, the only case
                                        // that sets this flag.
                                        if (wagesExcludedFromEi)
                                        { auditTotals[3, quarter] = eiWagesBefore; }
                                    }
                                }
                            }

                            //Apply the wage maximums by quarter
                            if (productEdition == ProductEdition.UnitedStates)
                            {
                                // A nonzero FICA status clears both taxable wage rows, so the
                                // expected Social Security and Medicare taxes below come out zero.
                                if (employeeFicaStatus != 0)
                                {
                                    for (int qtr = 1; qtr <= 4; qtr++)
                                    {
                                        auditTotals[2, qtr] = 0;
                                        auditTotals[3, qtr] = 0;
                                    }
                                }

                                ficaWageTotal = 0;
                                // Caps cumulative Social Security wages at ficaMaximum, taking the
                                // quarters in order. Example with a 100,000 maximum and quarters
                                // of 30,000, 40,000, 50,000 and 10,000: the running total is
                                // 70,000 after quarter 2, quarter 3 is cut to 30,000 and quarter 4
                                // to 0.
                                for (int qtr = 1; qtr <= 4; qtr++)
                                {
                                    if (ficaWageTotal + auditTotals[2, qtr] > ficaMaximum)
                                    {
                                        auditTotals[2, qtr] = ficaMaximum - ficaWageTotal;
                                        ficaWageTotal = ficaMaximum;
                                    }
                                    else
                                    { ficaWageTotal = ficaWageTotal + auditTotals[2, qtr]; }
                                }
                            }
                            else if (productEdition == ProductEdition.Canada)
                            {
                                // CPP wages are capped at secondCppMaximum rather than the
                                // first-tier maximum, so wages above the first tier stay available
                                // for the second CPP check. First-tier contributions get their own
                                // cap later through cppMaximumEarnings.
                                decimal cppWagesToDate = 0;
                                for (int qtr = 1; qtr <= 4; qtr++)
                                {
                                    if (cppWagesToDate + auditTotals[2, qtr] > secondCppMaximum)
                                    {
                                        auditTotals[2, qtr] = secondCppMaximum - cppWagesToDate;
                                        cppWagesToDate = secondCppMaximum;
                                    }
                                    else
                                    { cppWagesToDate = cppWagesToDate + auditTotals[2, qtr]; }
                                }

                                // EI wages use the eiMaximum from Fic_Max, with the same
                                // running-total cap as above.
                                decimal eiWagesToDate = 0;
                                for (int qtr = 1; qtr <= 4; qtr++)
                                {
                                    if (eiWagesToDate + auditTotals[3, qtr] > eiMaximum)
                                    {
                                        auditTotals[3, qtr] = eiMaximum - eiWagesToDate;
                                        eiWagesToDate = eiMaximum;
                                    }
                                    else
                                    { eiWagesToDate = eiWagesToDate + auditTotals[3, qtr]; }
                                }
                            }

                            // Allocated in both branches but filled only by the compare branch.
                            storedTotals = new Decimal[4, 5];
                            // Repair overwrites the employee's stored quarterly wage totals and
                            // per-calculation amounts with the rebuilt ones. This branch writes no
                            // comparison lines.
                            if (isRepair)
                            {
                                try
                                {
                                    // Each employee gets its own transaction, so earlier
                                    // employees' repairs stay committed if a later one fails.
                                    using (Transaction transaction = connection.BeginTransaction())
                                    {
                                        // The twelve names must stay in the same order as the
                                        // values built below: gross for quarters 1 to 4, then
                                        // Social Security/CPP, then Medicare/EI. The trailing tab
                                        // matches the trailing tab on the values.
                                        fieldNames = "qt1grs\tqt2grs\tqt3grs\tqt4grs\tqt1fic\tqt2fic\tqt3fic\tqt4fic\tqt1med\tqt2med\tqt3med\tqt4med\t";
                                        fieldValues = "";
                                        // The outer loop over wage rows and the inner loop over
                                        // quarters produce values in exactly the order of
                                        // fieldNames.
                                        for (int wageType = 1; wageType <= 3; wageType++)
                                        {
                                            for (int qtr = 1; qtr <= 4; qtr++)
                                            {
                                                fieldValues = fieldValues + auditTotals[wageType, qtr].ToString() + "\t";
                                            }
                                        }

                                        // Snapshot years update the snapshot copy of the employee
                                        // row instead of the live one.
                                        if (isAuditingCurrentYear)
                                            MiddleMan.IsUpdatedField(transaction, "employ", fieldNames, fieldValues, employeeNumber.ToString(), "recnum", false);
                                        else
                                            MiddleMan.IsUpdatedField_ForSnapShot(transaction, "employ", fieldNames, fieldValues, employeeNumber.ToString(), "recnum", auditYear);

                                        // The employee's existing quarterly calculation rows are
                                        // read so that each one can be overwritten before any
                                        // missing rows are added.
                                        fieldList = "empqtd.clcnum,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
                                        record = new string[6];
                                        string calcQuery;
                                        RowData employeeCalcRecords;
                                        if (isAuditingCurrentYear)
                                        {
                                            calcQuery = "Select " + fieldList + " From empqtd Where recnum = " + employeeNumber.ToString();
                                            // The read goes through the transaction rather than
                                            // the bare connection, so it runs inside it.
                                            employeeCalcRecords = MiddleMan.ReadData(transaction, calcQuery);
                                        }
                                        else
                                        {
                                            // Snapshot rows are keyed by recnum plus payrollyear.
                                            calcQuery = "Select " + fieldList + " From [dbo_SnapShot].[empqtd] Where [recnum] = " + employeeNumber.ToString() + " and [payrollyear] = " + auditYear.ToString();
                                            employeeCalcRecords = MiddleMan.ReadData_FromSnapShot_NoSecurity(transaction, calcQuery, fieldList);
                                        }

                                        List<string> employeeCalcRecordsData = employeeCalcRecords.GetFieldData();
                                        if (employeeCalcRecordsData.Count > 0)
                                        {
                                            // Each existing row gets the four rebuilt quarter
                                            // amounts, keyed by employee and calculation number. A
                                            // calculation with no detail rows this year is written
                                            // as zeros.
                                            foreach (string childRowForEmployeeCalc in employeeCalcRecordsData)
                                            {
                                                record = MBString.ConvertToStringArray(childRowForEmployeeCalc);
                                                calcNumber = (int)MBString.Str_Num_Val(record[1]);
                                                fieldNames = "fstqtr\tscdqtr\tthdqtr\tfthqtr";
                                                fieldValues = "";
                                                for (int qtr = 1; qtr <= 4; qtr++)
                                                {
                                                    fieldValues = fieldValues + calcTotals[calcNumber, qtr].ToString() + "\t";
                                                }

                                                Dictionary<string, string> keyFields = new Dictionary<string, string>();
                                                keyFields.Add("recnum", employeeNumber.ToString());
                                                keyFields.Add("clcnum", calcNumber.ToString());
                                                if (isAuditingCurrentYear)
                                                    MiddleMan.IsUpdatedField(transaction, "empqtd", fieldNames, fieldValues, keyFields, false);
                                                else
                                                    MiddleMan.IsUpdatedField_ForSnapShot(transaction, "empqtd", fieldNames, fieldValues, keyFields, auditYear);

                                                // Zeroing the written entries marks them as handled,
                                                // so the insert loop below sees only calculations
                                                // that have amounts but no existing row.
                                                calcTotals[calcNumber, 1] = 0;
                                                calcTotals[calcNumber, 2] = 0;
                                                calcTotals[calcNumber, 3] = 0;
                                                calcTotals[calcNumber, 4] = 0;
                                            }
                                        }

                                        //Add quarterly records for calculations the employee does not have yet
                                        for (int calc = 1; calc <= 1000; calc++)
                                        {
                                            // Adds a row only when some quarter is nonzero, and
                                            // considers only calculation numbers 1 to 1000.
                                            // Summing absolute values keeps quarters that cancel
                                            // each other out from hiding a row.
                                            if (Math.Abs(calcTotals[calc, 1]) + Math.Abs(calcTotals[calc, 2]) + Math.Abs(calcTotals[calc, 3]) + Math.Abs(calcTotals[calc, 4]) > 0)
                                            {
                                                // The employee's _idnum is looked up for each
                                                // inserted row and stored as its _idref.
                                                string employeeId = string.Empty;
                                                if (isAuditingCurrentYear)
                                                    employeeId = MiddleMan.GetField(transaction, "employ", "_idnum", employeeNumber.ToString(), "recnum");
                                                else
                                                    employeeId = MiddleMan.GetField_FromSnapShot(transaction, "employ", "_idnum", employeeNumber.ToString(), "recnum", auditYear);

                                                List<RecordDataInfo> newRecord = new List<RecordDataInfo>();
                                                newRecord.Add(new RecordDataInfo("_idref", employeeId));
                                                newRecord.Add(new RecordDataInfo("recnum", employeeNumber.ToString()));
                                                newRecord.Add(new RecordDataInfo("clcnum", calc.ToString()));
                                                // New quarterly rows are marked active with Y.
                                                newRecord.Add(new RecordDataInfo("active", "Y"));
                                                newRecord.Add(new RecordDataInfo("fstqtr", calcTotals[calc, 1].ToString()));
                                                newRecord.Add(new RecordDataInfo("scdqtr", calcTotals[calc, 2].ToString()));
                                                newRecord.Add(new RecordDataInfo("thdqtr", calcTotals[calc, 3].ToString()));
                                                newRecord.Add(new RecordDataInfo("fthqtr", calcTotals[calc, 4].ToString()));
                                                if (isAuditingCurrentYear)
                                                    MiddleMan.AddNewChildRecord(transaction, "empqtd", newRecord);
                                                else
                                                    MiddleMan.AddNewChildRecord_ForSnapShot(transaction, "empqtd", newRecord, auditYear);
                                            }
                                        }

                                        // Commit comes after all updates and inserts, so this
                                        // employee's repair is committed as one unit only when
                                        // every step before it succeeded.
                                        transaction.Commit();
                                    }
                                }
                                catch (SQLException sqlException)
                                {
                                    // The error is logged and a message box is shown even when
                                    // skipMessages is set. The rethrow reaches the outer catch,
                                    // which wraps it in PayrollAuditInternalException.
                                    Log.Exception(sqlException, "", "");
                                    MBMessageBox.mbMsgBox("Unable to complete operation. Failed to repair data for employee# " + employeeNumber.ToString() + ". " + sqlException.Message);
                                    throw;
                                }
                            }
                            else
                            {
                                //Compare quarterly wage totals
                                totalFields = "qt1grs,qt2grs,qt3grs,qt4grs,qt1fic,qt2fic,qt3fic,qt4fic,qt1med,qt2med,qt3med,qt4med";
                                // Stored wage totals are read in the same twelve-field order that
                                // the repair branch writes them.
                                if (isAuditingCurrentYear)
                                    employeeTotals = MiddleMan.GetField(connection, "employ", totalFields, employeeNumber.ToString(), "recnum");
                                else
                                    employeeTotals = MiddleMan.GetField_FromSnapShot(connection, "employ", totalFields, employeeNumber.ToString(), "recnum", auditYear);

                                // Takes employeeTotals apart field by field into
                                // storedTotals[wageType, quarter], following the order of
                                // totalFields.
                                for (int wageType = 1; wageType <= 3; wageType++)
                                {
                                    for (int qtr = 1; qtr <= 4; qtr++)
                                    {
                                        storedTotals[wageType, qtr] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref employeeTotals, "\t"));
                                    }
                                }

                                for (int wageType = 1; wageType <= 3; wageType++)
                                {
                                    for (int qtr = 1; qtr <= 4; qtr++)
                                    {
                                        // Differences above 0.004 are reported, so a mismatch of
                                        // half a cent or more is listed while smaller rounding
                                        // noise is ignored.
                                        if (Math.Abs(storedTotals[wageType, qtr] - auditTotals[wageType, qtr]) > 0.004m)
                                        {
                                            // Wage mismatch lines put the stored total in the
                                            // Balance column and the rebuilt total in the Audit
                                            // column.
                                            auditErrorCount++; numberFormat = "##########";
                                            location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                            nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                            // The description column is seven spaces plus the wage
                                            // label, padded to 30 characters, then the quarter, as
                                            // in seven spaces, Gross Wages, padding and Qtr 2.
                                            descriptionText = "       " + wageLabels[wageType].Substring(0, Math.Min(wageLabels[wageType].Length, 30));
                                            location[3] = descriptionText + new string(' ', 30 - descriptionText.Length) + " Qtr " + qtr.ToString();
                                            // numberFormat is reassigned before every FUsing call
                                            // because FUsing takes it by ref and may rewrite it.
                                            numberFormat = "##,###,##0.00";
                                            location[4] = FUsing(storedTotals[wageType, qtr].ToString(), ref numberFormat);
                                            numberFormat = "##,###,##0.00";
                                            location[5] = FUsing(auditTotals[wageType, qtr].ToString(), ref numberFormat);
                                            if (auditErrorCount == 1)
                                            { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                            fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                        }
                                    }
                                }

                                //Compare quarterly calculation totals
                                fieldList = "empqtd.clcnum,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
                                record = new string[6];
                                string storedCalcQuery;
                                RowData storedCalcRecords;
                                if (isAuditingCurrentYear)
                                {
                                    // Stored per-calculation quarter amounts are loaded into
                                    // storedCalcTotals. Calculations with no stored row stay at
                                    // zero and are still compared with the rebuilt totals.
                                    storedCalcQuery = "Select " + fieldList + " From empqtd Where recnum = " + employeeNumber.ToString();
                                    storedCalcRecords = MiddleMan_Extensions.ReadData(connection, storedCalcQuery);
                                }
                                else
                                {
                                    storedCalcQuery = "Select " + fieldList + " From [dbo_SnapShot].[empqtd] Where [recnum] = " + employeeNumber.ToString() + " and [payrollyear] = " + auditYear.ToString();
                                    storedCalcRecords = MiddleMan_Extensions.ReadData_FromSnapShot(connection, storedCalcQuery, fieldList);
                                }

                                List<string> storedCalcRecordsData = storedCalcRecords.GetFieldData();
                                if (storedCalcRecordsData.Count > 0)
                                {
                                    foreach (string childRowForStoredCalc in storedCalcRecordsData)
                                    {
                                        record = MBString.ConvertToStringArray(childRowForStoredCalc);
                                        calcNumber = (int)MBString.Str_Num_Val(record[1]);
                                        // Columns 2 to 5 of the row are the four quarter amounts.
                                        // A second row for the same calculation would overwrite
                                        // the first.
                                        storedCalcTotals[calcNumber, 1] = MBString.Str_Num_Val(record[2]);
                                        storedCalcTotals[calcNumber, 2] = MBString.Str_Num_Val(record[3]);
                                        storedCalcTotals[calcNumber, 3] = MBString.Str_Num_Val(record[4]);
                                        storedCalcTotals[calcNumber, 4] = MBString.Str_Num_Val(record[5]);
                                    }
                                }

                                // Compares calculations 1 through 1000 quarter by quarter with the
                                // same 0.004 tolerance. A calculation that appears only on
                                // paychecks, or only in storage, shows up as a difference against
                                // zero.
                                for (int calc = 1; calc <= 1000; calc++)
                                {
                                    for (int qtr = 1; qtr <= 4; qtr++)
                                    {
                                        if (Math.Abs(calcTotals[calc, qtr] - storedCalcTotals[calc, qtr]) > 0.004m)
                                        {
                                            auditErrorCount++; numberFormat = "##########";
                                            location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                            nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                            // The calculation name is fetched only for mismatched
                                            // entries.
                                            if (isAuditingCurrentYear)
                                                calcName = MiddleMan.GetField(connection, "payded", "clcnme", calc.ToString(), "recnum");
                                            else
                                                calcName = MiddleMan.GetField_FromSnapShot(connection, "payded", "clcnme", calc.ToString(), "recnum", auditYear);

                                            // Keeps at most the last four digits of the
                                            // calculation number and left-pads to four.
                                            // Calculation 7 becomes three spaces and 7, and 123
                                            // becomes a space and 123, so the description reads as
                                            // the padded number, a dash and the name, cut to 30
                                            // characters.
                                            calcNumberText = calc.ToString().Trim().Substring(calc.ToString().Trim().Length - Math.Min(calc.ToString().Trim().Length, 4));
                                            calcNumberPadded = new string(' ', 4 - calcNumberText.Length) + calcNumberText;
                                            descriptionText = (calcNumberPadded + " - " + calcName).Substring(0, Math.Min((calcNumberPadded + " - " + calcName).Length, 30));
                                            location[3] = descriptionText + new string(' ', 30 - descriptionText.Length) + " Qtr " + qtr.ToString();
                                            numberFormat = "##,###,##0.00";
                                            // As with wages, Balance shows the stored amount and
                                            // Audit shows the rebuilt one.
                                            location[4] = FUsing(storedCalcTotals[calc, qtr].ToString(), ref numberFormat);
                                            numberFormat = "##,###,##0.00";
                                            location[5] = FUsing(calcTotals[calc, qtr].ToString(), ref numberFormat);
                                            if (auditErrorCount == 1)
                                            { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                            fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                        }
                                    }
                                }
                            }

                            if (productEdition == ProductEdition.UnitedStates)
                            {
                                #region US
                                // The taxable wage totals left after the FICA status and maximum
                                // steps feed the expected tax amounts. Rates are percentages,
                                // hence the division by 100.
                                decimal ficaWages = auditTotals[2, 1] + auditTotals[2, 2] + auditTotals[2, 3] + auditTotals[2, 4];
                                decimal medicareWages = auditTotals[3, 1] + auditTotals[3, 2] + auditTotals[3, 3] + auditTotals[3, 4];

                                // Stored balances come from storedCalcTotals, which only the
                                // compare branch fills, so in repair runs these sums are zero.
                                employeeFicaBalance = storedCalcTotals[ficaCalc, 1] + storedCalcTotals[ficaCalc, 2] + storedCalcTotals[ficaCalc, 3] + storedCalcTotals[ficaCalc, 4];
                                // Allows up to 0.50 of difference. Example: a rate of 6.2 on
                                // 50,000 of wages expects 3,100.00, so a stored balance of
                                // 3,100.40 passes and 3,101.00 is reported.
                                if (Math.Abs(ficaRate * ficaWages / 100 - employeeFicaBalance) > 0.5m)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Total Employee Social Security      ";
                                    numberFormat = "##,###,##0.00";
                                    location[4] = FUsing(employeeFicaBalance.ToString(), ref numberFormat);
                                    numberFormat = "##,###,##0.00";
                                    location[5] = FUsing((ficaRate * ficaWages / 100).ToString(), ref numberFormat);
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                }

                                // Skipped for employees flagged as employer FICA disabled. The
                                // employer Medicare check below still runs for them.
                                if (!isEmployerFicaDisabled)
                                {
                                    employerFicaBalance = storedCalcTotals[employerFicaCalc, 1] + storedCalcTotals[employerFicaCalc, 2] + storedCalcTotals[employerFicaCalc, 3] + storedCalcTotals[employerFicaCalc, 4];
                                    if (Math.Abs(employerFicaRate * ficaWages / 100 - employerFicaBalance) > 0.5m)
                                    {
                                        auditErrorCount++; numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Total Employer Social Security      ";
                                        numberFormat = "##,###,##0.00";
                                        location[4] = FUsing(employerFicaBalance.ToString(), ref numberFormat);
                                        numberFormat = "##,###,##0.00";
                                        location[5] = FUsing((employerFicaRate * ficaWages / 100).ToString(), ref numberFormat);
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                    }
                                }

                                employeeMedicareBalance = storedCalcTotals[medicareCalc, 1] + storedCalcTotals[medicareCalc, 2] + storedCalcTotals[medicareCalc, 3] + storedCalcTotals[medicareCalc, 4];
                                decimal additionalMedicareTax = 0;
                                // Additional Medicare applies only to wages above the yearly
                                // threshold from PayrollTaxes. Example: if the threshold were
                                // 200,000, the additional rate 0.9 and the Medicare rate 1.45,
                                // wages of 250,000 would expect 3,625 plus 450, or 4,075.
                                decimal medicareTax = medicareRate * medicareWages / 100;
                                // A zero or negative difference means the wages stay at or under
                                // the threshold, so no additional amount applies.
                                decimal wagesOverThreshold = medicareWages - payrollTaxes.AdditionalMedicareTaxThreshold(auditYear);
                                if (wagesOverThreshold > 0)
                                {
                                    additionalMedicareTax = payrollTaxes.AdditionalMedicareTaxRate(auditYear) * wagesOverThreshold / 100;
                                }

                                if (Math.Abs(medicareTax + additionalMedicareTax - employeeMedicareBalance) > 0.5m)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Total Employee Medicare             ";
                                    numberFormat = "##,###,##0.00";
                                    location[4] = FUsing(employeeMedicareBalance.ToString(), ref numberFormat);
                                    numberFormat = "##,###,##0.00";
                                    location[5] = FUsing((medicareTax + additionalMedicareTax).ToString(), ref numberFormat);
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                }

                                // The employer Medicare expectation uses the plain rate with no
                                // additional amount.
                                employerMedicareBalance = storedCalcTotals[employerMedicareCalc, 1] + storedCalcTotals[employerMedicareCalc, 2] + storedCalcTotals[employerMedicareCalc, 3] + storedCalcTotals[employerMedicareCalc, 4];
                                if (Math.Abs(employerMedicareRate * medicareWages / 100 - employerMedicareBalance) > 0.5m)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Total Employer Medicare             ";
                                    numberFormat = "##,###,##0.00";
                                    location[4] = FUsing(employerMedicareBalance.ToString(), ref numberFormat);
                                    numberFormat = "##,###,##0.00";
                                    location[5] = FUsing((employerMedicareRate * medicareWages / 100).ToString(), ref numberFormat);
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                }
                                #endregion US
                            }
                            else if (productEdition == ProductEdition.Canada)
                            {
                                #region Canada
                                // The basic exemption total combines the per-paycheck exemptions
                                // of counted pay type 1 paychecks with the startup amounts, capped
                                // at the annual exemption.
                                cppAnnualExemption = payrollTaxesCanada.CppAnnualBasicExemption(auditYear);
                                // Uses the pay period and the two counters gathered in the
                                // paycheck loop.
                                cppBasicExemption = GetTotalCppBasicExemptionForEmployee(payPeriod, paychecksSubjectToExemption, startupCppExemption, cppAnnualExemption);
                                // The maximum earnings and the maximum contribution pass through
                                // ApplicableMaximumAmountForCPP with the birth date and year, then
                                // are rounded to cents. The contribution base is the rate applied
                                // to the maximum less the annual exemption.
                                decimal cppMaximumEarnings = MBNumber.Rnd_Num(Payroll.ApplicableMaximumAmountForCPP(cppCalcMaximum, birthDate, auditYear, false), 2);
                                decimal cppMaximumContribution = MBNumber.Rnd_Num(Payroll.ApplicableMaximumAmountForCPP(cppRate * (cppCalcMaximum - cppAnnualExemption) / 100, birthDate, auditYear, false), 2);
                                cppBalance = storedCalcTotals[cppCalc, 1] + storedCalcTotals[cppCalc, 2] + storedCalcTotals[cppCalc, 3] + storedCalcTotals[cppCalc, 4];
                                // Total CPP wages are cut to the first-tier earnings maximum here;
                                // the part above it is left for the second CPP check.
                                decimal cppWages = Math.Min(auditTotals[2, 1] + auditTotals[2, 2] + auditTotals[2, 3] + auditTotals[2, 4], cppMaximumEarnings);
                                // Expected CPP is the rate on wages above the basic exemption,
                                // floored at zero and capped at the maximum contribution. Example:
                                // wages of 40,000, an exemption of 1,346.20 and a rate of 5.95
                                // give about 2,299.90. With a 3,500 annual exemption and a 68,500
                                // maximum, the cap would be 3,867.50.
                                decimal cppAudit = cppRate * (cppWages - cppBasicExemption) / 100;
                                if (cppAudit < 0)
                                {
                                    cppAudit = 0;
                                }

                                if (cppAudit > cppMaximumContribution)
                                {
                                    cppAudit = cppMaximumContribution;
                                }

                                // Same 0.50 tolerance as the other balance checks.
                                if (Math.Abs(cppAudit - cppBalance) > 0.5m)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Total Employee CPP                  ";
                                    numberFormat = "##,###,##0.00";
                                    location[4] = FUsing(cppBalance.ToString(), ref numberFormat);
                                    numberFormat = "##,###,##0.00";
                                    location[5] = FUsing(cppAudit.ToString(), ref numberFormat);
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                }

                                // The employer side repeats the CPP computation with the employer
                                // rate and maximum but reuses the employee's basic exemption.
                                decimal employerCppMaximumEarnings = MBNumber.Rnd_Num(Payroll.ApplicableMaximumAmountForCPP(employerCppCalcMaximum, birthDate, auditYear, false), 2);
                                decimal employerCppMaximumContribution = MBNumber.Rnd_Num(Payroll.ApplicableMaximumAmountForCPP(employerCppRate * (employerCppCalcMaximum - cppAnnualExemption) / 100, birthDate, auditYear, false), 2);
                                employerCppBalance = storedCalcTotals[employerCppCalc, 1] + storedCalcTotals[employerCppCalc, 2] + storedCalcTotals[employerCppCalc, 3] + storedCalcTotals[employerCppCalc, 4];
                                // cppWages is recomputed with the employer maximum, so the
                                // employee and employer caps can differ.
                                cppWages = Math.Min(auditTotals[2, 1] + auditTotals[2, 2] + auditTotals[2, 3] + auditTotals[2, 4], employerCppMaximumEarnings);
                                decimal employerCppAudit = employerCppRate * (cppWages - cppBasicExemption) / 100;
                                if (employerCppAudit < 0)
                                {
                                    employerCppAudit = 0;
                                }

                                if (employerCppAudit > employerCppMaximumContribution)
                                {
                                    employerCppAudit = employerCppMaximumContribution;
                                }

                                if (Math.Abs(employerCppAudit - employerCppBalance) > 0.5m)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Total Employer CPP                  ";
                                    numberFormat = "##,###,##0.00";
                                    location[4] = FUsing(employerCppBalance.ToString(), ref numberFormat);
                                    numberFormat = "##,###,##0.00";
                                    location[5] = FUsing(employerCppAudit.ToString(), ref numberFormat);
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                }

                                // EI expectations have no exemption and no separate contribution
                                // cap; the quarterly loop already limited the wages to eiMaximum.
                                decimal eiWages = auditTotals[3, 1] + auditTotals[3, 2] + auditTotals[3, 3] + auditTotals[3, 4];
                                eiBalance = storedCalcTotals[eiCalc, 1] + storedCalcTotals[eiCalc, 2] + storedCalcTotals[eiCalc, 3] + storedCalcTotals[eiCalc, 4];
                                if (Math.Abs(eiRate * eiWages / 100 - eiBalance) > 0.5m)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Total Employee EI                   ";
                                    numberFormat = "##,###,##0.00";
                                    location[4] = FUsing(eiBalance.ToString(), ref numberFormat);
                                    numberFormat = "##,###,##0.00";
                                    location[5] = FUsing((eiRate * eiWages / 100).ToString(), ref numberFormat);
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                }

                                employerEiBalance = storedCalcTotals[employerEiCalc, 1] + storedCalcTotals[employerEiCalc, 2] + storedCalcTotals[employerEiCalc, 3] + storedCalcTotals[employerEiCalc, 4];
                                if (Math.Abs(employerEiRate * eiWages / 100 - employerEiBalance) > 0.5m)
                                {
                                    auditErrorCount++; numberFormat = "##########";
                                    location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                    nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                    location[3] = "Total Employer EI                   ";
                                    numberFormat = "##,###,##0.00";
                                    location[4] = FUsing(employerEiBalance.ToString(), ref numberFormat);
                                    numberFormat = "##,###,##0.00";
                                    location[5] = FUsing((employerEiRate * eiWages / 100).ToString(), ref numberFormat);
                                    if (auditErrorCount == 1)
                                    { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                    fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                }

                                // Second CPP wages are the part of total CPP wages above the
                                // first-tier earnings maximum, limited to the band between the two
                                // maximums. Example: maxima of 68,500 and 73,200 with 71,000 of
                                // wages give min(2,500, 4,700) = 2,500.
                                decimal totalCppWages = auditTotals[2, 1] + auditTotals[2, 2] + auditTotals[2, 3] + auditTotals[2, 4];
                                decimal secondCppMaximumEarnings = MBNumber.Rnd_Num(Payroll.ApplicableMaximumAmountForCPP(secondCppMaximum, birthDate, auditYear, false), 2);
                                decimal secondCppWages = Math.Min(Math.Max(totalCppWages - cppMaximumEarnings, 0), secondCppMaximumEarnings - cppMaximumEarnings);

                                // Second CPP balances are checked only for 2024 and later.
                                // secondCppWages is computed for every year but used only here.
                                if (auditYear >= 2024)
                                {
                                    decimal secondCppBalance = storedCalcTotals[secondCppCalc, 1] + storedCalcTotals[secondCppCalc, 2] + storedCalcTotals[secondCppCalc, 3] + storedCalcTotals[secondCppCalc, 4];
                                    // Expected second CPP is the plain rate on the band wages;
                                    // with a 4 percent rate, the 2,500 example expects 100.
                                    decimal secondCppAudit = secondCppRate * secondCppWages / 100;

                                    // Floors the expectation at zero.
                                    if (secondCppAudit < 0)
                                    {
                                        secondCppAudit = 0;
                                    }

                                    if (secondCppAudit > secondCppRate * secondCppWages / 100)
                                    {
                                        secondCppAudit = secondCppRate * secondCppWages / 100;
                                    }

                                    if (Math.Abs(secondCppAudit - secondCppBalance) > 0.5m)
                                    {
                                        auditErrorCount++;
                                        numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18));
                                        location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Total Employee Second CPP           ";
                                        numberFormat = "##,###,##0.00";
                                        location[4] = FUsing(secondCppBalance.ToString(), ref numberFormat);
                                        numberFormat = "##,###,##0.00";
                                        location[5] = FUsing(secondCppAudit.ToString(), ref numberFormat);
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                    }

                                    // The employer expectation applies the employer rate to the
                                    // same band wages and caps it at the employer rate times the
                                    // employer second-tier maximum earnings.
                                    decimal employerSecondCppBalance = storedCalcTotals[employerSecondCppCalc, 1] + storedCalcTotals[employerSecondCppCalc, 2] + storedCalcTotals[employerSecondCppCalc, 3] + storedCalcTotals[employerSecondCppCalc, 4];
                                    decimal employerSecondCppAudit = employerSecondCppRate * secondCppWages / 100;
                                    // The earnings maximum for that cap comes from the employer
                                    // second CPP dftmax, passed through
                                    // ApplicableMaximumAmountForCPP and rounded to cents.
                                    decimal employerSecondCppMaximumEarnings = MBNumber.Rnd_Num(Payroll.ApplicableMaximumAmountForCPP(employerSecondCppMaximum, birthDate, auditYear, false), 2);

                                    if (employerSecondCppAudit < 0)
                                    {
                                        employerSecondCppAudit = 0;
                                    }

                                    if (employerSecondCppAudit > employerSecondCppRate * employerSecondCppMaximumEarnings / 100)
                                    {
                                        employerSecondCppAudit = employerSecondCppRate * employerSecondCppMaximumEarnings / 100;
                                    }

                                    if (Math.Abs(employerSecondCppAudit - employerSecondCppBalance) > 0.5m)
                                    {
                                        auditErrorCount++;
                                        numberFormat = "##########";
                                        location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                        nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18));
                                        location[2] = nameText + new string(' ', 18 - nameText.Length);
                                        location[3] = "Total Employer Second CPP           ";
                                        numberFormat = "##,###,##0.00";
                                        location[4] = FUsing(employerSecondCppBalance.ToString(), ref numberFormat);
                                        numberFormat = "##,###,##0.00";
                                        location[5] = FUsing(employerSecondCppAudit.ToString(), ref numberFormat);
                                        if (auditErrorCount == 1)
                                        { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                        fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3] + "  " + location[4] + "  " + location[5]);
                                    }
                                }
                                #endregion Canada
                            }

                            if (isAuditingCurrentYear)
                            {
                                // Reads the employee's sckchk flag. Only the values 0 and 1
                                // trigger the two checks below.
                                thirdPartySickPayFlag = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "sckchk", employeeNumber.ToString(), "recnum"));
                            }
                            else
                            {
                                thirdPartySickPayFlag = (int)MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(connection, "employ", "sckchk", employeeNumber.ToString(), "recnum", auditYear));
                            }

                            // Third-party pay and the flag must agree. Pay without the flag, or
                            // the flag with no pay, each adds one finding.
                            if (thirdPartyPay > 0 && thirdPartySickPayFlag == 0)
                            {
                                auditErrorCount++; numberFormat = "##########";
                                location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                location[3] = "Employee has Third-Party Pay but employee record Third-Party Sick Pay is not checked for the W-2";
                                if (auditErrorCount == 1)
                                { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                            }
                            if (thirdPartyPay == 0 && thirdPartySickPayFlag == 1)
                            {
                                auditErrorCount++; numberFormat = "##########";
                                location[1] = FUsing(employeeNumber.ToString(), ref numberFormat);
                                nameText = (firstName + " " + lastName).Substring(0, Math.Min((firstName + " " + lastName).Length, 18)); location[2] = nameText + new string(' ', 18 - nameText.Length);
                                location[3] = "Employee does not have Third-Party Pay but employee record Third-Party Sick Pay is checked for the W-2";
                                if (auditErrorCount == 1)
                                { fh.WriteLine("             Employee                                                        Balance          Audit"); fh.WriteLine(""); }
                                fh.WriteLine(location[1] + " - " + location[2] + "  " + location[3]);
                            }
                        }
                    }
                    // Repair ends here for all employees: the log, which may hold tax balance
                    // lines, is deleted and null is returned. A failure while deleting is only
                    // logged.
                    if (isRepair)
                    {
                        try
                        {
                            fh.Dispose();
                            MBFile.Delete(logFile);
                        }
                        catch (Exception exception)
                        {
                            Log.Exception(exception, "", "");
                        }
                        return null;
                    }

                    // Final UI state. The GenWriter is disposed before the log file may be
                    // deleted.
                    Label1.Text = "Audit Completed!";
                    ProgressBar1.Value = progressBarStartingValue; Cursor.Current = Cursors.Default; fh.Dispose();
                    // Quarter mismatches count here even though they are not part of
                    // auditErrorCount. With nothing found, the log is deleted and the still-empty
                    // dictionary is returned.
                    if (auditErrorCount == 0 && recordCountUnComputed == 0 && recordCountUnPosted == 0 && recordCountQuarterMismatch == 0 && recordCountFutureYear == 0)
                    {
                        Label2.Text = "            No items to report!";
                        SystemSounds.Beep.Play();
                        MBFile.Delete(logFile);
                        Application.DoEvents();
                    }
                    else
                    {
                        // All five counts are added, including zeros, so callers can read every
                        // key without checking for it.
                        MemberCountOfErrors.Add(ErrorType.AuditErrors, auditErrorCount);
                        MemberCountOfErrors.Add(ErrorType.UncomputedRecords, recordCountUnComputed);
                        MemberCountOfErrors.Add(ErrorType.UnpostedRecords, recordCountUnPosted);
                        MemberCountOfErrors.Add(ErrorType.QuarterCheckDates, recordCountQuarterMismatch);
                        MemberCountOfErrors.Add(ErrorType.FutureYearChecks, recordCountFutureYear);
                        Label2.Text = "";
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including a rethrown repair SQLException, is logged, cleaned up
                // through EndAudit and rethrown as PayrollAuditInternalException carrying only the
                // message text.
                Log.Exception(exception, "", "");
                errorMessage = exception.Message;
                EndAudit(ProgressBar1, Label1, Label2, fh, logFile, progressBarStartingValue);
                throw new PayrollAuditInternalException(errorMessage);
            }
            finally
            {
                // Drops the references to the two tax helper objects on every exit path.
                if (payrollTaxes != null)
                    payrollTaxes = null;
                if (payrollTaxesCanada != null)
                    payrollTaxesCanada = null;
            }

            // Reached after a completed, non-repair audit. The dictionary is either empty or holds
            // all five counts.
            return MemberCountOfErrors;
        }

        /// <summary>
        /// Shared teardown for early exits. It restores the progress bar and cursor, clears both
        /// labels, disposes the GenWriter and deletes the log file. Returning null lets callers
        /// return its result directly.
        /// </summary>
        private static Dictionary<ErrorType, int> EndAudit(ProgressBar progressBar, Label label1, Label label2, GenWriter fh, string logFile, int progressBarStartingValue)
        {
            progressBar.Value = progressBarStartingValue;
            Cursor.Current = Cursors.Default;
            label1.Text = "";
            label2.Text = "";
            Application.DoEvents();
            fh.Dispose();
            MBFile.Delete(logFile);
            return null;
        }

        /// <summary>
        /// Builds a list of employee numbers in recnum order, each followed by a tab, and sets
        /// employeeCount to the number of entries. It reads the live employ table or the
        /// payrollYear snapshot.
        /// </summary>
        private static string GetEmployeeList(Connection connection, ref int employeeCount, bool isAuditingCurrentYear, int payrollYear)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Empty);
            string query = string.Empty;
            // Reset before counting so the ref argument always ends equal to the number of list
            // entries.
            employeeCount = 0;
            string[] record = new string[2];
            List<string> employeeRecords = new List<string>();

            string query2 = "employ.recnum";

            if (isAuditingCurrentYear)
            {
                //Get list of employee records in the year we are auditing
                if (PayrollSecurity.PayrollAdminExists && !PayrollSecurity.UserHasPayrollAdminRights)
                {
                    // When a payroll administrator exists and the current user lacks admin rights,
                    // only employees with admacs equal to 0 are listed, so the others are left out
                    // of the audit.
                    query = "Select " + query2 + " From employ Where admacs = 0 order by employ.recnum";
                }
                else
                {
                    query = "Select " + query2 + " From employ order by employ.recnum";
                }

                RowData employeeData = MiddleMan_Extensions.ReadData(connection, query);
                employeeRecords = employeeData.GetFieldData();
            }
            else
            {
                //Get list of employee records in the year we are auditing
                if (PayrollSecurity.PayrollAdminExists && !PayrollSecurity.UserHasPayrollAdminRights)
                {
                    query = "Select " + query2 + " From [dbo_SnapShot].[employ] where [payrollyear] = " + payrollYear.ToString() + " And admacs = 0 order by [employ].[recnum]";
                }
                else
                {
                    query = "Select " + query2 + " From [dbo_SnapShot].[employ] where [payrollyear] = " + payrollYear.ToString() + " order by [employ].[recnum]";
                }

                // The snapshot reader takes the selected field name as well as the query.
                RowData employeeDataAuditedYear = MiddleMan_Extensions.ReadData_FromSnapShot(connection, query, query2);
                employeeRecords = employeeDataAuditedYear.GetFieldData();
            }

            foreach (string childRowEmployee in employeeRecords)
            {
                record = MBString.ConvertToStringArray(childRowEmployee);
                // record[1] is the employee recnum. Each entry ends with a tab, which the caller's
                // Str_Nxt_Str loop consumes.
                sb.Append(record[1] + "\t");
                employeeCount++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the employee's paycheck recnums in recnum order, each followed by a tab, or an
        /// empty string when there are none. An empty result makes the caller skip inactive
        /// employees.
        /// </summary>
        private static string GetEmployeeRecords(Connection connection, decimal employeeNumber, int payrollYear, bool isAuditingCurrentYear)
        {
            string startOfTheYear = MBDate.CreateNewDateString(payrollYear, 1, 1, false);
            string endOfTheYear = MBDate.CreateNewDateString(payrollYear, 12, 31, false);

            StringBuilder sb = new StringBuilder();
            sb.Append(string.Empty);
            string query = string.Empty;
            if (isAuditingCurrentYear)
            {
                // Live audits take every check dated from January 1 on, with no upper bound.
                query = "Select recnum From payrec Where empnum = " + employeeNumber.ToString() + " And chkdte >= #" + startOfTheYear + "# Order By payrec.recnum";
            }
            else
            {
                // Prior-year audits bound the range at December 31 of that year.
                query = "Select recnum From payrec Where empnum = " + employeeNumber.ToString() + " And chkdte >= #" + startOfTheYear + "# And chkdte <= #" + endOfTheYear + "# Order By payrec.recnum";
            }

            string[] childRecord = new string[2];
            RowData paycheckRecords = MiddleMan_Extensions.ReadData(connection, query);
            List<string> pcRecords = paycheckRecords.GetFieldData();
            foreach (string childRow in pcRecords)
            {
                // childRecord[1] holds the paycheck recnum.
                childRecord = MBString.ConvertToStringArray(childRow);
                sb.Append(childRecord[1] + "\t");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Turns the annual CPP basic exemption into a per-paycheck amount by pay period code,
        /// multiplies it by the number of exemption-bearing paychecks, adds the startup amounts and
        /// caps the result at the annual figure. Codes 1 to 7 divide by 52, 26, 24, 12, 4, 2 and 1.
        /// Any other code gives zero per paycheck, leaving only the startup amount.
        /// </summary>
        private static decimal GetTotalCppBasicExemptionForEmployee(int empPayPeriod, int numberOfPaychecksSubjectToCppBasicExemption, decimal cppExemptionTotalFromStartupRecords, decimal annualExemptionAmount)
        {
            decimal exemptionPerPaycheck = 0;
            switch (empPayPeriod)
            {
                case 1:
                    exemptionPerPaycheck = annualExemptionAmount / 52;
                    break;
                case 2:
                    exemptionPerPaycheck = annualExemptionAmount / 26;
                    break;
                case 3:
                    exemptionPerPaycheck = annualExemptionAmount / 24;
                    break;
                case 4:
                    exemptionPerPaycheck = annualExemptionAmount / 12;
                    break;
                case 5:
                    exemptionPerPaycheck = annualExemptionAmount / 4;
                    break;
                case 6:
                    exemptionPerPaycheck = annualExemptionAmount / 2;
                    break;
                case 7:
                    exemptionPerPaycheck = annualExemptionAmount;
                    break;
            }

            // Rounds the per-paycheck amount to cents first. Example: 3,500 with code 2 gives
            // 134.615…, rounded to 134.62. Ten paychecks give 1,346.20, while 27 give 3,634.74,
            // which is capped at 3,500.
            exemptionPerPaycheck = Math.Round(exemptionPerPaycheck, 2, MidpointRounding.AwayFromZero);
            decimal totalExemption = exemptionPerPaycheck * numberOfPaychecksSubjectToCppBasicExemption + cppExemptionTotalFromStartupRecords;
            // Never exceeds the annual exemption, even with startup amounts included.
            return Math.Min(totalExemption, annualExemptionAmount);
        }

        /// <summary>
        /// Formats a numeric string with a .NET custom format and right-aligns it to the format's
        /// length. Any characters after the first period in FmtStr are replaced by zeros, and the
        /// rewritten format is handed back through the ref parameter.
        /// </summary>
        private static string FUsing(string NumStr, ref string FmtStr)
		{
			string Hold;
			Int32 strPtr;

			Hold = "";
			// strPtr is one past the period, or 0 when there is none. For ##,###,##0.00 the period
			// is at index 10, so the first 11 characters stay and the 2 after them become 00.
			// ########## has no period and is left as is.
			strPtr = FmtStr.IndexOf('.') + 1;
			if (strPtr > 0)
			{
                FmtStr = FmtStr.Substring(0,Math.Min(FmtStr.Length, strPtr)) + new string('0', FmtStr.Length - strPtr);
			}

			// Str_Num_Exp parses the text into a number, which ToString formats. Under comma
			// grouping, 1234.5 becomes 1,234.50.
			Hold = MBString.Str_Num_Exp(NumStr).ToString(FmtStr);
			if (Hold.Length < FmtStr.Length)
			{
				// Left-pads to the format length. 1,234.50 has 8 characters and gains 5 spaces to
				// fill 13; employee number 42 under ########## becomes eight spaces followed by
				// 42.
				Hold = new string(' ', FmtStr.Length - Hold.Length) + Hold;
			}

			return Hold;
		}
	}
}
