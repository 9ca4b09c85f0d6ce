/*
 * Builds a report of each employee's ACA hours for every month of a chosen calendar year. It
 * reconciles these hours against the acaemp monthly work statuses, and the totals reconcile the
 * employee count for forms 1094/1095 C. Rpt05040331 reads the year, loads the acaemp statuses
 * through LoadACAData and loads payroll records from the current company. When the company is an
 * archive company, it also loads payroll records from a second company the user picks. It groups
 * those records by employee and writes one detail row per employee with a drill-down per month
 * built by GetACADrillWhere, then writes monthly count rows. PrintingStopLight.IsRed,
 * GlobalValues.RepSel, GlobalValues.RptHdr and GlobalConstants.CmbMultCmp are shared state read or
 * written along the way.
 */
using System;
using System.Collections.Generic;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessObjects.Payroll;

using ZalriRix.Messaging;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ClosedXML.Excel;
using NorveTor.SQL;
using System.Windows.Forms;
using System.Linq;
using System.Data.SqlClient;
using ZalriRix.MasterBuilder.CodePort.Controls;
using PelraRo.Licensing.Interfaces.Exceptions;
using ZalriRix.NumberUtilities;
using ZalriRix.Reporting;
using ZalriRix.BusinessObjects;
using ZalriRix.SpsWrapper;
using System.Data.SqlTypes;

using System.Globalization;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Only the first member has an explicit value, so the rest count up from it: Report32 is
        /// 2, Report37 is 3 and Report43 is 4.
        /// </summary>
        public enum DirectDepositStubReport
        {
            Report22 = 1,
            Report32,
            Report37,
            Report43
        }

        /// <summary>
        /// Static and created once, so any entries placed here stay visible to later calls and to
        /// every caller of this class until removed.
        /// </summary>
        public static Dictionary<decimal ,string> _directDepositChecks  = new Dictionary<decimal, string>();
        public static List<string> _directDepositEmailStubFilePaths = new List<string>();

        /// <summary>
        /// Prints the ACA employee monthly hours report used to reconcile the employee count for forms 1094/1095 C
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="Controller"></param>
        public static void Rpt05040331(string[] RptLns, ZalriRix.DrillDown.Controller Controller)
        {
            // This connection is disposed when the block ends, and it serves both the
            // current-company payroll load and every report output call below.
            using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //locals
                int[] retCnt = new int[3];
                string[] RetVal = new string[3];
                string[] RptFlds = new string[21];
                string RwhClose = string.Empty;
                string RptFldLst = string.Empty;
                string RptFldClc = string.Empty;
                string RptFldWhr = string.Empty;
                string RptFldLnk = string.Empty;
                string ReportTable = string.Empty;
                int InpRcdCnt = 0;
                string SqlStr = string.Empty;

                string SlcFlds = string.Empty;
                string SlcWhr = string.Empty;
                string SlcSrt = string.Empty;
                string SlcErr = string.Empty;
                // Holds the selection text from before the ACA note is appended below. It is put
                // back only when the report reaches the end of the try block normally.
                string RepSelString = GlobalValues.RepSel;

                string RecLst = string.Empty;
                string RcdFld = string.Empty;

                string PayEmpStr = string.Empty;
                string PayEmpWhr = string.Empty;
                string EmpFld = string.Empty;

                try
                {
                    string DWhr = string.Empty;
                    int BtmDteFlg = 0;

                    // Index 1 to 12 is the calendar month and index 0 is not used; this one
                    // counts, per month, employees marked FT or with hours above zero.
                    decimal[] InaDetPrt = new decimal[13];
                    // Counts, per month, the employees marked FT or with at least the threshold of
                    // hours; these are the counts printed in the first totals row.
                    int[] EmpCtrUse = new int[13];

                    GlobalValues.RepSel += "Use report to reconcile employee count for ACA form 1094/1095 C";

                    // A parsed value of 0 is treated as a missing year and stops the report with
                    // an error.
                    int RptCalYear = (int)MBString.Str_Num_Val(ReportObjects.Selection1[1]);
                    if (RptCalYear == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Missing required entry for Calendar Year.");
                    }

                    // The comparison below is >=, so an employee with 130 hours in a month is
                    // counted and one with 129.5 is not.
                    int EmpCtrCou = 130;//monthly hours threshold for counting an employee as full time

                    PayEmpStr = GlobalValues.AllFld;
                    PayEmpStr += ",payrec.empnum,payrec.strprd,payrec.payprd,payrec.acahr1,payrec,acahr2,payrec.ttlhrs,acaemp.calmnt,acaemp.wrksts";
                    PayEmpWhr = StandardReports.Rpt_Fld_Clc();
                    EmpFld = StandardReports.Rpt_Whr_Fld();

                    PayEmpStr += PayEmpWhr + EmpFld; //straightforward addtl fields, addtl whr

                    // A -1 result ends the report quietly with the stop light red and no
                    // exception.
                    if (StandardReports.Rpt_Chk_Scr(ref PayEmpStr) == -1) // no need to increment errcnt since check screen prints msg
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Loads statuses for every employee of the year, since employee 0 means no
                    // filter. They are loaded before the payroll loop so each record can look up
                    // its month's status.
                    List<ACAEmployeeInfo> acaEmployees = LoadACAData(RptCalYear);

                    bool IsAnyARecordsFound = false;
                    int CNT = 0;

                    SqlStr = GlobalValues.RptHdr;
                    SlcFlds = GlobalValues.RptHdr;
                    ReportTable = GlobalValues.RptHdr;
                    // Str_Nxt_Str takes SlcFlds by reference, and the loop depends on it consuming
                    // text until the length reaches zero. Each pass adds the third tab-separated
                    // value to InpRcdCnt, and CNT and RecLst keep only the last pass's values.
                    while (SlcFlds.Length > 0)
                    {
                        InpRcdCnt = (int)(InpRcdCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref SlcFlds, "\t")));//pick select field count, then pick out the recs to report
                        CNT = InpRcdCnt;
                        RecLst = MBString.Str_Nxt_Str(2, ref SlcFlds, GlobalValues.CrtLnf);
                    }

                    //grab payroll records of the current company
                    List<ACAPayrollInfo> payRecords = new List<ACAPayrollInfo>();
                    // The same list is passed by reference again for the selected company, and the
                    // empty check further down looks at whatever the list holds after both loads.
                    ZalriRix.Reporting.PayrollReports.LoadACAPayrollData(cn, ref payRecords, true, 0);

                    string selectedCompanyDatabaseName = string.Empty;

                    //earlier payments for the year may have occurred in another company, so its payroll data can be pulled in as well
                    if (GlobalConstants.IsArchiveCompany)
                    {
                        // Kept to compare with the selected company's name before its payroll is
                        // merged.
                        var currentCompanyName = MiddleMan.GetField(cn, "cmpany", "cmpnme", "");
                        // The form reports its result through CmbMultCmp: "CANCEL", an empty
                        // string, or tab-separated text whose first field is the database name. It
                        // is cleared first so an old value cannot be mistaken for this run's
                        // answer.
                        GlobalConstants.CmbMultCmp = "";
                        CombineCompanies.DefInstance.IsACAReport = true;
                        // For report year Y the form asks for the payroll company of year Y + 1.
                        CombineCompanies.DefInstance.Text = (RptCalYear + 1).ToString() + " Payroll Company for ACA Reporting";
                        CombineCompanies.DefInstance.Label1.Text = "Select the " + (RptCalYear + 1).ToString() + " current payroll company to compile the ACA information for " + RptCalYear.ToString();
                                              
                        FormManager.Frm_Shw_Frm(CombineCompanies.DefInstance, 1);
                        System.Windows.Forms.Application.DoEvents();
                        if (GlobalConstants.CmbMultCmp == "CANCEL")
                        {
                            GlobalConstants.CmbMultCmp = string.Empty;
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        // An empty result skips the extra load and leaves
                        // selectedCompanyDatabaseName empty, so the drill-down filters get no
                        // company suffix.
                        if (GlobalConstants.CmbMultCmp.Length > 0)
                        {
                            string RptLnAlt = GlobalConstants.CmbMultCmp;
                            selectedCompanyDatabaseName = MBString.Str_Nxt_Str(1, ref RptLnAlt, "\t").Trim();

                            // Both the database object and its connection are disposed once the
                            // extra payroll load is finished.
                            using (NorveTor.SQL.Database priorCompanyDatabase = DatabaseConnection.singleton.Database.Server.GetDatabase(selectedCompanyDatabaseName))
                            {
                                using (NorveTor.SQL.Connection priorCompanyConnection = priorCompanyDatabase.CreateConnection())
                                {
                                    string selectedCompanyName = MiddleMan.GetField(priorCompanyConnection, "cmpany", "cmpnme", "");
                                    // If the names differ and the user answers anything other than
                                    // yes, the report continues with only the current company's
                                    // records.
                                    if (selectedCompanyName != currentCompanyName)
                                    {
                                        if (MBMessageBox.mbMsgBox("The company name " + selectedCompanyName + " to compile ACA information with doesn't match the current company " + currentCompanyName + ".\n\nDo you want to continue anyway?", 4) == MBMessageBox.mbYes)
                                        {
                                            ZalriRix.Reporting.PayrollReports.LoadACAPayrollData(priorCompanyConnection, ref payRecords, false, 0);     
                                        }
                                    }
                                    else
                                    {
                                        ZalriRix.Reporting.PayrollReports.LoadACAPayrollData(priorCompanyConnection, ref payRecords, false, 0);
                                    }
                                }
                            }
                        }
                    }

                    // Zero records after both loads ends the report with NoRecordsFoundException,
                    // which the catch below logs and throws again.
                    if (payRecords.Count == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // Groups are ordered by ascending employee number, and each group becomes at
                    // most one detail row.
                    var empGroups = (from payRecord in payRecords
                                     group payRecord by payRecord.EmployeeNumber
                          into newGroup
                                     orderby newGroup.Key
                                     select newGroup);

                    foreach (var group in empGroups)
                    {
                        // DoEvents lets the UI set IsRed while the report runs. Returning here
                        // stops it with no totals written and RepSel not restored.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // Size 13 lets months 1 to 12 index the arrays directly; all four arrays
                        // start fresh for each employee.
                        decimal[] calendarMonthTime = new decimal[13]; 
                        int[] EmpInd = new int[13]; bool[] hoursMismatch = new bool[13]; bool[] zeroHoursPaid = new bool[13];
                        string prtRow4 = string.Empty;
                        bool prtRow4a = false;
                        // After the loop this holds the group's employee number, which the
                        // drill-down filter below uses.
                        decimal currEmp = 0;
                        foreach (var payRecord in group)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }
                            currEmp = payRecord.EmployeeNumber;
                            // The label is rebuilt from every record, so the last record's names
                            // are the ones printed.
                            prtRow4 = payRecord.EmployeeNumber.ToString() + " - " + payRecord.EmployeeFirstName + " " + payRecord.EmployeeLastName;
                            
                            int payPeriodStartMonth = ZalriRix.DateUtilities.MBDate.GetMonthValue(payRecord.PayPeriodStart);
                            int payPeriodStartYear = ZalriRix.DateUtilities.MBDate.GetYearValue(payRecord.PayPeriodStart);
                            int payPeriodEndMonth = ZalriRix.DateUtilities.MBDate.GetMonthValue(payRecord.PayPeriodEnd);
                            int payPeriodEndYear = ZalriRix.DateUtilities.MBDate.GetYearValue(payRecord.PayPeriodEnd);


                            // A record counts if either end of its pay period falls in the report
                            // year. A period running from December of the prior year into January
                            // adds only its ACAHours2 to January.
                            if (payPeriodStartYear == RptCalYear || payPeriodEndYear == RptCalYear)
                            {
                                prtRow4a = true;
                                if (payPeriodStartMonth == payPeriodEndMonth)
                                {
                                    // If no status row exists for that month, EmpInd keeps
                                    // whatever it already held, 0 at first.
                                    ACAEmployeeInfo emp = acaEmployees.Find(x => x.CalendarMonth == payPeriodStartMonth && x.EmployeeNumber == payRecord.EmployeeNumber);
                                    if (emp != null)
                                    {
                                        EmpInd[payPeriodStartMonth] = emp.WorkStatusIndex;
                                    }

                                    // For a period inside one month only ACAHours1 is added;
                                    // ACAHours2 is not read on this path.
                                    calendarMonthTime[payPeriodStartMonth] = calendarMonthTime[payPeriodStartMonth] + payRecord.ACAHours1;


                                    // The else branch below runs only when ACAHours1 equals
                                    // TotalHours. A zero TotalHours there means zero ACA hours
                                    // too, with gross pay still above or below zero.
                                    if (payRecord.ACAHours1 != payRecord.TotalHours)
                                    {
                                        hoursMismatch[payPeriodStartMonth] = true;
                                    }

                                    else if (payRecord.TotalHours == 0 && payRecord.GrossPay != 0 && payRecord.PayType != 2 && EmpInd[payPeriodStartMonth] != 1)//wages paid without hours for an employee not flagged as full time
                                    {
                                        // zeroHoursPaid marks the month as paid without hours,
                                        // which later prints the amount with currency formatting
                                        // rather than as a plain number.
                                        hoursMismatch[payPeriodStartMonth] = true;
                                        zeroHoursPaid[payPeriodStartMonth] = true;
                                    }
                                }

                                else
                                {
                                    //pay period spans two months: split the ACA hours between them and flag months whose hours don't add up to the period total
                                    if (payPeriodStartYear == RptCalYear)
                                    {
                                        // currEmp was set from this same record above, so this
                                        // lookup matches the one used for single-month periods.
                                        ACAEmployeeInfo emp = acaEmployees.Find(x => x.CalendarMonth == payPeriodStartMonth && x.EmployeeNumber == currEmp);
                                        if (emp != null)
                                        {
                                            EmpInd[payPeriodStartMonth] = emp.WorkStatusIndex;
                                        }
                                        // Example: a period running from the 25th to the 7th with
                                        // ACAHours1 48 and ACAHours2 32 adds 48 to the start month
                                        // and 32 to the end month.
                                        calendarMonthTime[payPeriodStartMonth] = calendarMonthTime[payPeriodStartMonth] + payRecord.ACAHours1;
                                    }
                                    if (payPeriodEndYear == RptCalYear)
                                    {
                                        // The status is looked up after the hours are added;
                                        // neither step depends on the other.
                                        calendarMonthTime[payPeriodEndMonth] = calendarMonthTime[payPeriodEndMonth] + payRecord.ACAHours2;
                                        ACAEmployeeInfo emp = acaEmployees.Find(x => x.CalendarMonth == payPeriodEndMonth && x.EmployeeNumber == currEmp);
                                        if (emp != null)
                                        {
                                            EmpInd[payPeriodEndMonth] = emp.WorkStatusIndex;
                                        }
                                    }
                                    decimal xTmp = payRecord.TotalHours;
                                    // Example: with ACAHours1 48 and ACAHours2 32, a TotalHours of
                                    // 80 raises no flag, but 88 flags both months that fall in the
                                    // report year.
                                    if (xTmp != 0)
                                    {
                                        if ((payRecord.ACAHours1 + payRecord.ACAHours2) != xTmp)
                                        {
                                            if (payPeriodStartYear == RptCalYear) { hoursMismatch[payPeriodStartMonth] = true; }
                                            if (payPeriodEndYear == RptCalYear) { hoursMismatch[payPeriodEndMonth] = true; }
                                        }
                                    }
                                    else
                                    {
                                        // This branch handles a period with zero hours but gross
                                        // pay above or below zero, apart from pay type 2.
                                        if (payRecord.GrossPay != 0 && payRecord.PayType != 2)
                                        {
                                            // Only the start month's status is tested, yet both
                                            // months in the report year are flagged when it is not
                                            // 1 or 4. The end month's own status has no effect on
                                            // this decision.
                                            bool isContOrSeasInact = ((EmpInd[payPeriodStartMonth] == 1) || EmpInd[payPeriodStartMonth] == 4) ? true : false;
                                            if (!isContOrSeasInact)
                                            {
                                                if (payPeriodStartYear == RptCalYear) { hoursMismatch[payPeriodStartMonth] = true; zeroHoursPaid[payPeriodStartMonth] = true; }
                                                if (payPeriodEndYear == RptCalYear) { hoursMismatch[payPeriodEndMonth] = true; zeroHoursPaid[payPeriodEndMonth] = true; }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Employees whose records all fall outside the report year get no row and
                        // add nothing to the monthly counts.
                        if (prtRow4a)
                        {
                            // A fresh array per row keeps one employee's values from leaking into
                            // the next. Index 1 holds the label and month i goes in index i + 1,
                            // so March goes in RptFlds[4].
                            RptFlds = new string[21];
                            RptFlds[1] = prtRow4;
                            for (int i = 1; i < 13; i++)
                            {
                                // Status 1 prints "FT" whatever the hours are and counts in both
                                // monthly tallies, even for a month with zero hours or a mismatch.
                                if (EmpInd[i] == 1)
                                {//full time ACA reportables
                                    RptFlds[i + 1] = "FT";
                                    EmpCtrUse[i] = EmpCtrUse[i] + 1;
                                    InaDetPrt[i] = InaDetPrt[i] + 1;
                                }
                                else
                                {
                                    if (hoursMismatch[i])
                                    {//hours don't add up, or wages were paid without hours: the month is marked with an asterisk as inadequate data
                                        // A paid-without-hours month below the threshold is
                                        // starred and formatted as currency. Setting
                                        // IsAnyARecordsFound makes the footnote line print at the
                                        // end.
                                        if (zeroHoursPaid[i] && calendarMonthTime[i] < EmpCtrCou)
                                        {
                                            IsAnyARecordsFound = true;
                                            RptFlds[i + 1] = "* " + MBString.Str_Fmt_Cur(calendarMonthTime[i]);

                                        }
                                        else if (calendarMonthTime[i] >= EmpCtrCou)
                                        {
                                            // A mismatched month that still reaches the threshold
                                            // is counted and printed without a star; for example,
                                            // 140 flagged hours counts.
                                            EmpCtrUse[i] = EmpCtrUse[i] + 1;
                                            RptFlds[i + 1] = MBString.Str_Fmt_Num(calendarMonthTime[i]);

                                        }
                                        else
                                        {
                                            // Any other mismatched month under the threshold is
                                            // starred with normal number formatting.
                                            IsAnyARecordsFound = true;
                                            RptFlds[i + 1] = "* " + MBString.Str_Fmt_Num(calendarMonthTime[i]);

                                        }
                                    }
                                    else
                                    {
                                        // An unflagged month counts toward the employee total only
                                        // at 130 hours or more.
                                        if (calendarMonthTime[i] >= EmpCtrCou)
                                        {
                                            EmpCtrUse[i] = EmpCtrUse[i] + 1;
                                        }

                                        RptFlds[i + 1] = MBString.Str_Fmt_Num(calendarMonthTime[i]);

                                    }
                                    // The second tally counts every non-FT month with hours above
                                    // zero, whether or not the month reaches the threshold.
                                    if (calendarMonthTime[i] > 0) { InaDetPrt[i] = InaDetPrt[i] + 1; }
                                }
                            }

                            // Thirteen field names line up with the label in RptFlds[1] and the
                            // twelve months in RptFlds[2] to RptFlds[13].
                            ReportUtilities.Rpt_Usg_Str(cn, "payrec*empnum,payrec*acajan,payrec*acafeb,payrec*acamar,payrec*acaapr,payrec*acamay,payrec*acajun,payrec*acajul,payrec*acaaug,payrec*acasep,payrec*acaoct,payrec*acanov,payrec*acadec", RptLns[1], RptFlds, ref ReportTable, ref InpRcdCnt, ref GlobalValues.RptHdr);
                            // BtmDteFlg is passed by reference through this call and the
                            // drill-down calls after it, so they share its value.
                            string BottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, ReportTable, ref BtmDteFlg);
                            // The first call links the employee column to employ.recnum; the
                            // twelve calls below each link one month column to a filter for that
                            // month.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "employ.recnum", "payrec*empnum", "", "", true);
                            /*******************************************************************************************/
                            DWhr = "payrec.empnum = " + currEmp.ToString() + " And acaemp.calyer = " + RptCalYear.ToString();
                            // Example: for employee 15 and month 1 with no selected company, the
                            // filter becomes DWhr followed by " And acaemp.calmnt = 1".
                            string CWhr = GetACADrillWhere(DWhr, 1, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acajan", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 2, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acafeb", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 3, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acamar", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 4, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acaapr", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 5, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acamay", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 6, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acajun", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 7, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acajul", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 8, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acaaug", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 9, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acasep", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 10, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acaoct", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 11, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acanov", "70000152.RPF", CWhr, true);
                            CWhr = GetACADrillWhere(DWhr, 12, selectedCompanyDatabaseName);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, Controller, ref BtmDteFlg, "", "payrec*acadec", "70000152.RPF", CWhr, true);
                            /*******************************************************************************************/
                        }
                    }
                    
                    // monthly totals
                    ReportUtilities.Rpt_Usg_Str(cn, RwhClose, RptLns[2], RptFlds, ref ReportTable, ref InpRcdCnt, ref GlobalValues.RptHdr);
                    // RptFlds still holds the last detail row. Here month i goes in RptFlds[i],
                    // not i + 1 as in detail rows, to match the twelve-field list below.
                    for (int GruCnt = 1; GruCnt < 13; GruCnt++)
                    {
                        RptFlds[GruCnt] = MBString.Str_Fmt_Num(EmpCtrUse[GruCnt]);
                    }

                    // First totals row: per month, the employees marked FT or at the hours
                    // threshold.
                    ReportUtilities.Rpt_Usg_Str(cn, "payrec*acajan,payrec*acafeb,payrec*acamar,payrec*acaapr,payrec*acamay,payrec*acajun,payrec*acajul,payrec*acaaug,payrec*acasep,payrec*acaoct,payrec*acanov,payrec*acadec", RptLns[3], RptFlds, ref ReportTable, ref InpRcdCnt, ref GlobalValues.RptHdr);
                    for (int GruCnt = 1; GruCnt < 13; GruCnt++)
                    {
                        // The same array is reused and overwritten with the second tally before
                        // the next row is written.
                        RptFlds[GruCnt] = MBString.Str_Fmt_Num(InaDetPrt[GruCnt]);
                    }
                    ReportUtilities.Rpt_Usg_Str(cn, "payrec*acajan,payrec*acafeb,payrec*acamar,payrec*acaapr,payrec*acamay,payrec*acajun,payrec*acajul,payrec*acaaug,payrec*acasep,payrec*acaoct,payrec*acanov,payrec*acadec", RptLns[4], RptFlds, ref ReportTable, ref InpRcdCnt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(cn, RwhClose, RptLns[5], RptFlds, ref ReportTable, ref InpRcdCnt, ref GlobalValues.RptHdr);

                    // RptLns[7] is always written. RptLns[6] follows only when at least one month
                    // was starred.
                    ReportUtilities.Rpt_Usg_Str(cn, RwhClose, RptLns[7], RptFlds, ref ReportTable, ref InpRcdCnt, ref GlobalValues.RptHdr);
                    if (IsAnyARecordsFound)
                    {
                        ReportUtilities.Rpt_Usg_Str(cn, RwhClose, RptLns[6], RptFlds, ref ReportTable, ref InpRcdCnt, ref GlobalValues.RptHdr);
                    }
                    // Ends the report output on the same connection used for every earlier line.
                    ReportUtilities.Rpt_End_Rpt(cn, ref ReportTable);

                    GlobalValues.RepSel = RepSelString;
                    return;
                }
                catch (CustomErrorException cce)
                {
                    // A custom error is logged and thrown again with its type unchanged, so the
                    // caller still sees the original message.
                    Sage.Diagnostics.Log.Exception(cce, "", "");
                    throw cce;
                }
                catch (NoRecordsFoundException nre)
                {
                    // The no-records case is also logged and keeps its type for the caller.
                    Sage.Diagnostics.Log.Exception(nre, "", "");
                    throw nre;
                }
                catch (Exception ex)
                {
                    // Any other exception is logged, then replaced by a CustomErrorException whose
                    // message starts with "Error in Rpt05040331. ".
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    throw new CustomErrorException("Error in Rpt05040331. " + ex.Message);
                }
            }
        }



        /// <summary>
        /// Adds the month to the employee and year filter and, when a database name is given,
        /// appends "COMBINEDCOMPANY=" and the name directly. For example, month 3 with database
        /// name D ends in "acaemp.calmnt = 3COMBINEDCOMPANY=D".
        /// </summary>
        private static string GetACADrillWhere(string drillDownWhereClause, int month, string combinedCompanyDatabaseName)
        {
            string WhrCls = drillDownWhereClause + " And acaemp.calmnt = " + month.ToString();
            if (combinedCompanyDatabaseName.Length > 0)
            {
                WhrCls = WhrCls + "COMBINEDCOMPANY=" + combinedCompanyDatabaseName;
            }
            return WhrCls;
        }

        /// <summary>
        /// Loads the employee data needed for reconciling ACA 1094c/1095c Part III report
        /// </summary>
        /// <param name="calendarYear"> year being reported</param>
        /// <returns></returns>
        public static List<ACAEmployeeInfo> LoadACAData(int calendarYear)
        {
            // Passing 0 as the employee loads statuses for all employees of the year.
            return LoadACAData(calendarYear, 0);
        }

        /// <param name="calendarYear"> year being reported</param>
        /// <param name="employee">The employee record number (or ‘Payroll ID’ in the UI). 0 loads all employees, any
        ///other value will filter only for the employee with the provided record number</param>
        public static List<ACAEmployeeInfo> LoadACAData(int calendarYear, decimal employee)
        {
            string FldStr = string.Empty;
            string PrpSql = string.Empty;

            string[] RetArr;

            List<ACAEmployeeInfo> empRecords = new List<ACAEmployeeInfo>();
            RetArr = new string[9];

            FldStr = "recnum,calmnt,wrksts";
            PrpSql = "Select " + FldStr + " from acaemp where calyer = " + calendarYear.ToString();
            // Only values above zero add the filter, so 0 or a negative number loads every
            // employee.
            if (employee > 0)
            {
                PrpSql += " And recnum = " + employee.ToString();

            }
            // Rows are sorted by month only, so employees interleave. Callers match on both month
            // and employee, so the order does not affect those lookups.
            PrpSql += " Order By calmnt";
            // The query runs through the shared database object, not through a connection passed
            // in by the caller.
            RowData recfetcht = DatabaseConnection.singleton.Database.ReadData(PrpSql);
            List<string> data1 = recfetcht.GetFieldData();
            // No rows leaves the list empty. The report then shows no FT months, and every status
            // lookup returns null.
            if (data1.Count > 0)
            {
                foreach (string recordt in data1)
                {
                    // Indices 1 to 3 are read for recnum, calmnt and wrksts, in the order of the
                    // select list; index 0 is not read.
                    RetArr = recordt.ConvertToStringArray();
                    var empRecord = new ACAEmployeeInfo();
                    empRecord.EmployeeNumber = RetArr[1].Str_Num_Val();
                    // The casts to int drop any fraction, so month and status must be whole
                    // numbers to match the report's comparisons.
                    empRecord.CalendarMonth = (int)RetArr[2].Str_Num_Val();
                    empRecord.WorkStatusIndex = (int)(RetArr[3]).Str_Num_Val();
                    empRecords.Add(empRecord);

                }

            }

            return empRecords;
        }
    }
}
