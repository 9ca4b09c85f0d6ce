/*
 * Prints direct deposit advices, one non-negotiable check-style form for each selected payroll
 * record, either as a batch or as a single employee's PDF stub that is then emailed. The method
 * builds the record query from the report SQL, then walks the rows. For each row it fills the
 * shared GlobalValues.VarDta slots and prints the header and detail lines through ReportUtilities.
 * The detail lines are a two-column list of deductions with current and yearly amounts, followed
 * by masked deposit account numbers. Check numbers already assigned are kept in
 * _directDepositChecks, keyed by payroll record number, so later runs reuse them, and emailed stub
 * paths are collected for later printing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.ORM;

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.MetaData;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.CompanyOptions;
using ZalriRix.MasterBuilder.Forms.InventoryStrings;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.SetUpSecurity;
using ZalriRix.MasterBuilder.Forms.SystemAdministration.Import;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.ORM.DataBaseParsing;
using ZalriRix.PayrollTax;
using ZalriRix.PayrollTax.Core;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.SageIID;
using ZalriRix.StringUtilities;
using ZalriRix.Tune_MB_For_Execution;
using ZalriRix.DateUtilities;
using Sage.Sage100c.FileUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class PayrollReports
	{
        /// <summary>
        /// Gives a batch run when employeeNumberToEmail is 0 and a single-employee email run when
        /// it is above 0. The checkNumber, checkDate and formattedCheckDate arguments are used only
        /// when output goes to the printer; screen output asks the user for the number and date
        /// instead. RptLns[1] to RptLns[3] are the header, detail-heading and detail-line
        /// templates, and employees in employeesExcludePrint are skipped in batch runs.
        /// </summary>
        public static void Rpt05020422(string[] RptLns, decimal employeeNumberToEmail, string checkNumber,
            string checkDate, List<decimal> employeesExcludePrint, string formattedCheckDate)
        {
            // Passed by reference to every ReportUtilities call below, so all of them share one
            // value through the whole run.
            string OldConnStr = string.Empty;


            // All record, detail and field lookups run on this one connection, which is disposed
            // when the method leaves, including on each early return.
            using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // In this mode the query picks records that already carry a check number, and each
                // advice takes its number and date from its own record rather than from the user.
                bool isVoid = GlobalValues.RptCk1 == 1;
                bool bFirst = false;
                string sSql = string.Empty;
                int RecVct = 0;
                int bHoursDeductionCount = 0;
                string sDedAmt = string.Empty;
                string sDedNme = string.Empty;
                int RecCtl = 0;
                string checkFieldList = string.Empty;
                string sDetSql = string.Empty;
                string sDetAmtSql = string.Empty;
                int DtlVct = 0;
                int DetailAmtCount = 0;
                int iRecNum = 0;
                int iEmpNum = 0;
                int iChkAmt = 0;
                int iChkNum = 0;
                int iChkDte = 0;
                int iChkCnt = 0;
                int iCalcTyp = 0;
                string sCalcTyp = string.Empty;
                string sClcDedFieldList = string.Empty;
                string sTmcdddFilelist = string.Empty;
                string sClcDedFilelist = string.Empty;
                decimal FITIncome = 0;
                string ValueToBeLost = string.Empty;
                int DetailLineCount = 0;
                string checkDetailFieldList = string.Empty;

                // Slots are used from index 1; index 0 stays empty. Index 1 holds the check
                // number, 2 the check date and 9 the formatted date, and the rest are filled per
                // record further down.
                GlobalValues.VarDta = new string[14];
                for (int varIndex = 0; varIndex < GlobalValues.VarDta.Length; varIndex++)
                {
                    GlobalValues.VarDta[varIndex] = string.Empty;
                }
                // Holds the single "** other deductions" line; only index 1 is ever set.
                string[] Ray = new string[9];

                // The 13 names line up with VarDta slots 1 to 13 as filled below: number, date,
                // total, asterisk total, the two coded strings, slot 7, slot 8, formatted date,
                // then the four account numbers.
                GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],SplAmt[*],Check21Amt[*],ChqFmt[*],";

                GlobalValues.VarLst += "DirectDepositAccountNumber1[*],DirectDepositAccountNumber2[*],DirectDepositAccountNumber3[*],DirectDepositAccountNumber4[*]";

                // get the size of the top and bottom non-printable areas to determine the remaining printable area at the bottom of the page
                int iTopNonPrintable = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());


                // get the Check Nbr data field, so we can determine available printable space
                int iCHeckNbrIndex = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                int iPrintableBottomCheckNbrRelative = GlobalValues.ObjDta[iCHeckNbrIndex].Height - GlobalValues.ObjDta[iCHeckNbrIndex].Top - iTopNonPrintable;

                // Used only in the wording of user messages.
                string lowerCaseCheck = "check";
                if (GateKeeper.GetProductEdition() == ProductEdition.CAB)
                {
                    lowerCaseCheck = "cheque";
                }

                // Cleared here and then set to the next check number to hand out as rows are
                // printed.
                GlobalConstants.ChkAsg = 0;

                // For screen output in the normal mode, the user enters the starting number and
                // date on the check printing form. The form writes them into VarDta[1] and
                // VarDta[2], or writes "Cancel" into VarDta[1] if the user backs out.
                if (!GlobalValues.IsPrinterOutput)
                {
                    if (!isVoid)
                    {
                        GlobalConstants.ShwPayAct = 0;
                        Forms.Common.CheckPrintingVariables.DefInstance.IsDirectDepsit = true;
                        FormManager.Frm_Shw_Frm((Forms.Common.CheckPrintingVariables.DefInstance), 1);

                        if (GlobalValues.VarDta[1] == "Cancel")
                        {
                            GlobalValues.VarDta[1] = "";
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        // Both values are required, because the number seeds the sequence and the
                        // date appears on every advice.
                        if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "")
                        {
                            MBMessageBox.mbMsgBox("Starting " + lowerCaseCheck + " number and " + lowerCaseCheck + " date are required!");
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Printer runs take their values from the caller and skip the form.
                    GlobalValues.VarDta[1] = checkNumber;
                    GlobalValues.VarDta[2] = checkDate;
                    GlobalValues.VarDta[9] = formattedCheckDate;
                }

                // Normalises the entered number. For example, "00123" becomes 123 and then "123".
                // A value of 0 formats to an empty string, because the "#" pattern prints no
                // digits for zero.
                decimal iStart = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                GlobalValues.VarDta[1] = iStart.ToString("###############");

                sSql = GlobalValues.RptSql;

                // In an email run the query is narrowed to that one employee.
                if (employeeNumberToEmail > 0)
                {
                    sSql += " And payrec.empnum = " + employeeNumberToEmail.ToString();
                }

                // The stored check number '0000 ' marks a record that has not been given a number
                // yet. The normal mode prints only those records, and the other mode prints only
                // records that already have a number.
                if (isVoid)
                {
                    sSql += " And payrec.chknum != '0000 ' ";
                }
                else
                {
                    sSql += " And payrec.chknum = '0000 ' ";
                }
                // Sort choice: 1 is record order, 2 is last and first name, and 3 is the paypst
                // column then name. Any other value adds no ORDER BY.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        sSql = sSql + " order by payrec.recnum";
                        break;
                    case 2:
                        sSql = sSql + " order by employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                    case 3:
                        sSql = sSql + " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                }

                // Also returns the comma-separated column list of the query in checkFieldList,
                // which is used to find column positions in each row.
                RowData data = MiddleMan_Extensions.ReadData(cn, sSql, false, out checkFieldList, false, false);
                var fieldList = data.GetFieldData();

                RecVct = fieldList.Count;

                // Counts the columns as commas plus one; the array gets one more slot because row
                // data is read from index 1.
                RecCtl = MBString.Str_Ins_Cnt(checkFieldList, ",") + 1;
                string[] CheckData = new string[RecCtl + 1];

                // Finds the positions of the record number, employee, amount, check number and
                // date columns in the list. It stops before anything is printed if one cannot be
                // resolved.
                if (Vfy_Pyr_Chk(checkFieldList, ref iRecNum, ref iEmpNum, ref iChkAmt, ref iChkNum, ref iChkDte) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // The column check comes first, so a bad column list is reported even when no rows
                // match.
                if (RecVct == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // Only batch runs in the normal mode ask for confirmation. The count shown leaves
                // out excluded employees; for example, 12 rows with 2 excluded shows 10. On screen
                // output the message also gives the first number and warns that numbers are not
                // updated.
                if (employeeNumberToEmail == 0 && !isVoid)
                {
                    string act = string.Empty;
                    if (!GlobalValues.IsPrinterOutput)
                    {
                        ValueToBeLost = "Reminder: Printing to screen will not update " + lowerCaseCheck + " numbers!";
                        act = GlobalConstants.CrtLnf + "First " + lowerCaseCheck + " form: " + GlobalValues.VarDta[1];
                    }
                    // Warn them about how many checks they will print
                    if (MBMessageBox.mbMsgBox("Reminder: " + (RecVct - employeesExcludePrint.Count).ToString() + " " + lowerCaseCheck + " copies will be printed."
                        + GlobalConstants.CrtLnf + act + GlobalConstants.CrtLnf + "Date on " + lowerCaseCheck + "(s): " + GlobalValues.VarDta[9]
                        + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + ValueToBeLost, 65) == MBMessageBox.mbCancel)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }

                // Both arrays are filled from index 1 in step with iChkCnt. EmpArray holds each
                // row's payroll record number, not the employee number, and CheckArray holds the
                // check number printed for it.
                decimal[] EmpArray = new decimal[RecVct + 1];
                string[] CheckArray = new string[RecVct + 1];

                GlobalValues.GlbFld = checkFieldList;
                bool isFl = GateKeeper.GetProductEdition() == ProductEdition.CAB;
                // The current payroll year, compared below with each check's year to pick live or
                // snapshot detail tables.
                var payYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(cn, "dbprps", "pryear", "", ""));

                for (int row = 0; row < fieldList.Count; row++)
                {
                    CheckData = MBString.ConvertToStringArray(fieldList[row]);
                    // Lets the UI process events so a stop request can turn the stop light red
                    // between advices. The method then returns at once, without ending the report.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    string usedCheckNumber = string.Empty;
                  
                    // Batch run: skip excluded employees, and reuse any number already assigned to
                    // this record.
                    if (employeeNumberToEmail == 0)
                    {
                        // Skip printing for any employees not marked for printing
                        if (employeesExcludePrint.Contains(MBString.Str_Num_Val(CheckData[iEmpNum])))
                        {
                            // Counters and row data are reset the same way as after a printed
                            // advice, so the next row starts clean.
                            bHoursDeductionCount = 0;
                            CheckData = new string[CheckData.GetUpperBound(0) + 1];
                            continue;
                        }

                        // Reuse the check number already assigned to a direct deposit
                        if (!isVoid)
                        {
                            // If this record was given a number in an earlier printer run, that
                            // number is printed again. usedCheckNumber keeps the last printed
                            // number so that the next new record continues after it rather than
                            // after the reused one.
                            string checkNumber_Dict = string.Empty;
                            _directDepositChecks.TryGetValue(MBString.Str_Num_Val(CheckData[iRecNum]), out checkNumber_Dict);
                            if (checkNumber_Dict != null && checkNumber_Dict.Length > 0)
                            {
                                usedCheckNumber = GetLastPrintedCheckNumber();
                                GlobalValues.VarDta[1] = checkNumber_Dict;

                            }
                        }
                    }
                    else
                    {
                        // skip if the direct deposit has already been handled
                        if (_directDepositChecks.ContainsKey(MBString.Str_Num_Val(CheckData[iRecNum])))
                        {
                            // Email run: a record already in the dictionary has been handled, so
                            // the report file is reset and nothing is produced for it.
                            bHoursDeductionCount = 0;
                            CheckData = new string[CheckData.GetUpperBound(0) + 1];
                            ReportUtilities.ResetReportFile();
                            continue;
                        }
                    }

                    // Retrieve values for printing into extra data fields
                    if (isVoid)
                    {
                        // Takes the number and date stored on the record. For the CAB edition, a
                        // date that parses is rewritten as dd/MM/yyyy, while slot 9 keeps the text
                        // as stored.
                        GlobalValues.VarDta[1] = CheckData[iChkNum];
                        GlobalValues.VarDta[2] = CheckData[iChkDte];
                        GlobalValues.VarDta[9] = GlobalValues.VarDta[2];

                        if (isFl && MBDate.MbIsDate(GlobalValues.VarDta[2]))
                        {
                            DateTime parseDate = MBDate.Parse(GlobalValues.VarDta[2]);
                            GlobalValues.VarDta[2] = parseDate.ToString("dd/MM/yyyy");
                        }
                    }

                    // Pre-incremented, so the first printed row lands in index 1 of both arrays.
                    // decimal.Parse needs the record number column to hold a number.
                    iChkCnt++;
                    EmpArray[iChkCnt] = decimal.Parse(CheckData[iRecNum]);
                    CheckArray[iChkCnt] = GlobalValues.VarDta[1];

                    // Gives the report code a copy of this row from index 1 up, matching the
                    // layout of CheckData.
                    GlobalValues.GlbDta = new string[CheckData.GetUpperBound(0) + 1];
                    for (int col = 1; col <= (CheckData.GetUpperBound(0)); col++)
                    {
                        GlobalValues.GlbDta[col] = CheckData[col];
                    }
                    // Prints the header part of the advice from template 1, using this row's
                    // fields.
                    ReportUtilities.Rpt_Usg_Str(cn, checkFieldList, RptLns[1], CheckData, ref OldConnStr, ref bHoursDeductionCount, ref GlobalValues.RptHdr);
                    checkDetailFieldList = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum,payded.clctyp";
                    RowData dataDetail = new ZalriRix.DataAccess.RowData();
                    // Checks from an earlier payroll year read quarter totals from the snapshot
                    // schema for that year. Current-year checks read the live empqtd and payded
                    // tables. In both cases only calculations with dspchk = 1 are included.
                    var currentPayYear = MBDate.GetYearValue(CheckData[iChkDte]);
                    if (currentPayYear < payYear )
                    {
                        // The detail row fields, in order, are quarters 1 to 4 in indexes 1 to 4,
                        // the calculation number in 5 and its type in 6.
                        sDetSql = "Select Distinct " + checkDetailFieldList + " from [dbo_SnapShot].[empqtd] " +
                       "join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [payded].[dspchk] = 1 And [empqtd].[recnum] = " + MBString.Str_Num_Val(CheckData[iEmpNum]).ToString() +
                       " And [empqtd].[payrollyear] = " + currentPayYear.ToString() + " Order By [empqtd].[clcnum]";

                            dataDetail = MiddleMan.ReadData_FromSnapShot_NoSecurity(cn, sDetSql, checkDetailFieldList);


                    }
                    else
                    {
                        sDetSql = "Select " + checkDetailFieldList + " from empqtd,payded," +
                           "empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 And empqtd.recnum = " + MBString.Str_Num_Val(CheckData[iEmpNum]).ToString() + " order by empqtd.clcnum";

                         dataDetail = MiddleMan_Extensions.ReadData(cn, sDetSql);

                    }

                    // Reset for each check so that lines from the previous employee do not carry
                    // over.
                    string[] DetailData = new string[7];
                    var detailFieldList = dataDetail.GetFieldData();
                    DtlVct = detailFieldList.Count;
                    FITIncome = 0;
                    DetailLineCount = 0;
                    // The detail heading from template 2 is printed only when the employee has at
                    // least one calculation to show.
                    if (DtlVct > 0)
                    {
                        ReportUtilities.Rpt_Usg_Str(cn, checkFieldList, RptLns[2], CheckData, ref OldConnStr, ref bHoursDeductionCount, ref GlobalValues.RptHdr);
                        // One slot per calculation, from index 1, with room for a padding entry
                        // added below.
                        string[] DetailArray = new string[DtlVct + 1];

                        foreach (var cField in detailFieldList)
                        {
                            DetailData = MBString.ConvertToStringArray(cField);
                            // The four quarter values add up to the yearly figure for this
                            // calculation. It is used when the check has no year-to-date amount of
                            // its own.
                            FITIncome = MBString.Str_Num_Val(DetailData[1]) + MBString.Str_Num_Val(DetailData[2]) + MBString.Str_Num_Val(DetailData[3]) +
                                MBString.Str_Num_Val(DetailData[4]);

                            sClcDedFieldList = "payded.recnum,payded.clctyp,tmcddd.amount,tmcddd.ytdamt";
                            // Reads this check's amount and year-to-date amount for the
                            // calculation, only when either one is non-zero. The result fields are
                            // record number, type, amount and ytdamt in indexes 1 to 4.
                            sDetAmtSql = "Select " + sClcDedFieldList + " from tmcddd,payded," +
                                "tmcddd inner join payded on tmcddd.clcnum = payded.recnum where payded.recnum = " + MBString.Str_Num_Val(DetailData[5]).ToString() +
                                " And tmcddd.recnum = " + MBString.Str_Num_Val(CheckData[iRecNum]).ToString() + " And (tmcddd.amount <> 0 Or tmcddd.ytdamt <> 0)";

                            string[] DetailAmtData = new string[5];
                            sTmcdddFilelist = "tmcddd";
                            decimal DetailYrlAmount = 0;

                            // retrieve the detail data for each Pay Check
                            RowData dataDetailAmt = MiddleMan_Extensions.ReadData(cn, sDetAmtSql);

                            var fieldData = dataDetailAmt.GetFieldData();
                            DetailAmtCount = fieldData.Count;

                            if (DetailAmtCount > 0)
                            {
                                foreach (var item in fieldData)
                                {
                                    DetailAmtData = MBString.ConvertToStringArray(item);
                                    DetailYrlAmount = MBString.Str_Num_Val(DetailAmtData[4]);
                                    // A line is shown when the current amount, the check's
                                    // year-to-date amount or the quarter sum is non-zero. The year
                                    // column prefers ytdamt and falls back to the quarter sum.
                                    if (MBString.Str_Num_Val(DetailAmtData[3]) != 0 || DetailYrlAmount != 0 || FITIncome != 0)
                                    {
                                        DetailLineCount++;
                                        if (DetailYrlAmount != 0)
                                        {
                                            sDedAmt = MBString.Str_Fmt_Cur(DetailYrlAmount);
                                        }
                                        else
                                        {
                                            sDedAmt = MBString.Str_Fmt_Cur(FITIncome);
                                        }

                                        sDedNme = MiddleMan.GetField(cn, "payded", "clcnme", DetailAmtData[1], "recnum");
                                        iCalcTyp = (int)MBString.Str_Num_Val(DetailAmtData[2]);
                                        // Calculation type codes 1 to 5 become the short labels
                                        // shown on the advice.
                                        switch (iCalcTyp)
                                        {
                                            case 1:
                                                sCalcTyp = "Ded";
                                                break;
                                            case 2:
                                                sCalcTyp = "Add";
                                                break;
                                            case 3:
                                                sCalcTyp = "Acc";
                                                break;
                                            case 4:
                                                sCalcTyp = "A/D";
                                                break;
                                            case 5:
                                                sCalcTyp = "Hrs";
                                                break;
                                        }
                                        // Each entry has four tab-separated fields: name, type
                                        // label, current amount and year amount.
                                        DetailArray[DetailLineCount] = sDedNme + "\t" + sCalcTyp + "\t" + DetailAmtData[3] + "\t" + sDedAmt;
                                    }
                                }
                            }
                            else if (FITIncome != 0)
                            {
                                // The calculation has no amounts on this check but does have a
                                // year total, so it is shown with a current amount of 0.00.
                                DetailLineCount++;
                                sDedAmt = MBString.Str_Fmt_Cur(FITIncome);
                                sDedNme = MiddleMan.GetField(cn, "payded", "clcnme", DetailData[5], "recnum");
                                iCalcTyp = (int)MBString.Str_Num_Val(DetailData[6]);
                                switch (iCalcTyp)
                                {
                                    case 1:
                                        sCalcTyp = "Ded";
                                        break;
                                    case 2:
                                        sCalcTyp = "Add";
                                        break;
                                    case 3:
                                        sCalcTyp = "Acc";
                                        break;
                                    case 4:
                                        sCalcTyp = "A/D";
                                        break;
                                    case 5:
                                        sCalcTyp = "Hrs";
                                        break;
                                }
                                DetailArray[DetailLineCount] = sDedNme + "\t" + sCalcTyp + "\t0.00\t" + sDedAmt;
                            }
                        }
                        // Pads an odd number of lines to an even count with an empty four-field
                        // entry, so the two-column split below pairs every line. For example, with
                        // 3 calculations and 3 lines, the array of 4 slots grows to 5 and slot 4
                        // gets the blank entry.
                        if (DetailLineCount % 2 != 0)
                        {
                            DetailLineCount++;
                            if (DetailArray.Length <= DetailLineCount + 1)
                            {
                                Array.Resize(ref DetailArray, DetailLineCount + 1);
                            }
                            DetailArray[DetailLineCount] = "\t\t\t\t";
                        }

                        sClcDedFilelist = "tmcddd*clcnme,payded*clctyp,tmcddd*amount,empqtd*ytd,tmcddd*clcnm2,payded*clcty2,tmcddd*amoun2,empqtd*yrttl";

                        // Finds the last non-empty entry and trims unused trailing slots, so the
                        // upper bound equals the number of lines. If there are no lines, the array
                        // keeps only slot 0.
                        int LastDetailIndex = 0;
                        for (int i = DetailArray.GetUpperBound(0); i >= 1; i--)
                        {
                            if (!string.IsNullOrEmpty(DetailArray[i]) && DetailArray[i] != "\t")
                            {
                                LastDetailIndex = i;
                                break;
                            }
                        }
                        if (DetailArray.Length > LastDetailIndex)
                        {
                            Array.Resize(ref DetailArray, LastDetailIndex + 1);
                        }

                        string[] DisplayArray = new string[DetailArray.GetUpperBound(0) / 2 + 1];
                        for (int i = 1; i <= DisplayArray.GetUpperBound(0); i++)
                        {
                            if (DetailArray.GetUpperBound(0) / 2 + i > DetailArray.GetUpperBound(0))
                            {
                                DisplayArray[i] = DetailArray[i];
                            }
                            else
                            {
                                DisplayArray[i] = DetailArray[i] + "\t" + DetailArray[DetailArray.GetUpperBound(0) / 2 + i];
                            }

                        }

                        // Each display row is cut into the eight fields named in sClcDedFilelist:
                        // name, type, amount and year for the left column, then the same for the
                        // right.
                        for (int i = 1; i <= DisplayArray.GetUpperBound(0); i++)
                        {
                            string[] DetailDataTemp = new string[9];
                            for (int m = 1; m <= 8; m++)
                            {
                                DetailDataTemp[m] = MBString.Str_Nxt_Str(1, ref DisplayArray[i], "\t");
                            }
                            // bFirst is set before each call and passed by reference. If the call
                            // comes back with it cleared while more than one row remains after
                            // this one, a single "** other deductions" line is printed and the
                            // remaining rows are dropped.
                            bFirst = true;
                            ReportUtilities.Rpt_Usg_Str(cn, sClcDedFilelist, RptLns[3], DetailDataTemp, ref OldConnStr, ref bHoursDeductionCount, ref GlobalValues.RptHdr, ref bFirst);

                            // write other ded and stop
                            if (!bFirst && (DisplayArray.GetUpperBound(0) - i) > 1)
                            {
                                Ray[1] = "** other deductions";
                                bool YesFlag = true;
                                ReportUtilities.Rpt_Usg_Str(cn, sClcDedFilelist, RptLns[3], Ray, ref OldConnStr, ref bHoursDeductionCount, ref GlobalValues.RptHdr, ref YesFlag);
                                break;
                            }
                        }
                    }

                    // Builds a coded check number string. Numbers shorter than 7 characters are
                    // zero-padded to 6; for example, "1234" becomes "C001234C".
                    if ((GlobalValues.VarDta[1]).Length < 7)
                    {
                        GlobalValues.VarDta[5] = "C" + new string('0', (6 - (GlobalValues.VarDta[1]).Length)) + GlobalValues.VarDta[1] + "C";
                    }
                    else
                    {
                        GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
                    }
                    // Builds a coded amount string, zero-padded to 10 characters; for example, an
                    // amount whose text is 1234.56 becomes "B0001234.56B".
                    GlobalValues.VarDta[6] = "B" + new string('0', 10 - MBString.Str_Num_Val(CheckData[iChkAmt]).ToString().Trim().Length) + MBString.Str_Num_Val(CheckData[iChkAmt]).ToString().Trim() + "B";
                    string FormReportTotal = string.Empty;
                    // Both modes end with twelve asterisks in slots 4 and 8 and "Non-negotiable"
                    // in slot 7, so the amount appears only in slot 3. In the reprint mode, slot 3
                    // is asterisks too.
                    if (isVoid)
                    {
                        GlobalValues.VarDta[3] = new string('*', 12);
                        GlobalValues.VarDta[4] = new string('*', 12);
                        GlobalValues.VarDta[8] = new string('*', 12);
                        GlobalValues.VarDta[7] = "Non-negotiable";
                    }
                    else
                    {
                        // A zero net amount puts "0" in slot 3.
                        if (MBString.Str_Num_Val(CheckData[iChkAmt]) == 0)
                        {
                            GlobalValues.VarDta[3] = "0";
                            GlobalValues.VarDta[4] = "**VOID**";
                            GlobalValues.VarDta[8] = "**VOID**";
                        }
                        else
                        {
                            FormReportTotal = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(CheckData[iChkAmt]));
                            GlobalValues.VarDta[3] = FormReportTotal;
                            GlobalValues.VarDta[4] = new string('*', 12 - (FormReportTotal.Length - 3)) + "$" + FormReportTotal;
                            GlobalValues.VarDta[8] = "*" + FormReportTotal;
                        }
                        GlobalValues.VarDta[4] = new string('*', 12);
                        GlobalValues.VarDta[8] = new string('*', 12);
                        GlobalValues.VarDta[7] = "Non-negotiable";
                    }
                    // Reads up to four deposit accounts for this payroll record by index 1 to 4
                    // and stores them masked in slots 10 to 13. The CAB edition reads the eftact
                    // column instead of actnum.
                    for (int i = 1; i <= 4; i++)
                    {
                        Dictionary<string, string> sAccountArr = new Dictionary<string, string>();
                        sAccountArr.Add("recnum", MBString.Str_Num_Val(CheckData[iRecNum]).ToString());
                        sAccountArr.Add("idxnum", i.ToString());

                        string sActField = "actnum";
                        if (isFl)
                        {
                            sActField = "eftact";
                        }

                        GlobalValues.VarDta[9 + i] = MBString.GetMaskedAccountNumber(MiddleMan.GetField(cn, "ddpnet", sActField, sAccountArr));
                    }

                    // Closes this advice's page with the values now in VarDta, so every slot must
                    // be filled before this call.
                    ReportUtilities.Rpt_New_Pge(cn, ref OldConnStr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    bHoursDeductionCount = 0;
                    CheckData = new string[CheckData.GetUpperBound(0) + 1];

                    if (employeeNumberToEmail == 0)
                    {
                        // When another row follows, the next new number is one past the current
                        // one. For example, "1001" leads to 1002. After a reused number, it is one
                        // past the last printed number instead.
                        if (row + 1 < fieldList.Count)
                        {
                            CheckData = MBString.ConvertToStringArray(fieldList[row + 1]);
                            if (usedCheckNumber.Length > 0)
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(usedCheckNumber) + 1;
                                GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString().Trim();
                            }
                            else
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
                                GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                            }
                        }
                        else if (GlobalConstants.ChkAsg == 0)
                        {
                            // On the last row, ChkAsg is set only if no earlier row set it, as
                            // happens when there is just one row.
                            GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                        }

                        // Numbers are recorded only for printer output, so a screen preview does
                        // not tie records to numbers.
                        if (GlobalValues.IsPrinterOutput && !_directDepositChecks.ContainsKey(EmpArray[iChkCnt]))
                        {
                            _directDepositChecks.Add(EmpArray[iChkCnt], CheckArray[iChkCnt]);
                        }
                    }
                    else
                    {
                        // Email run: ends the report and prints it at once to a PDF file for this
                        // one employee.
                        ReportUtilities.Rpt_End_Rpt(cn, ref OldConnStr);
                        System.Drawing.Printing.PrintDocument printDoc = PrinterSetup.GetDocument();

                        // StandardPrintController prints without the status dialog that WinForms
                        // shows by default.
                        printDoc.PrintController = new StandardPrintController();

                        //set the orientation to landscape ot portait
                        printDoc.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";

                        // Builds the identifier passed to the PDF driver from the employee's
                        // socsec value with dashes removed. CAA keeps the characters from index 5
                        // on, so "123456789" gives "6789"; CAB keeps those from index 6 on; other
                        // editions keep all of them.
                        string employeeId = MiddleMan.GetField(cn, "employ", "socsec", employeeNumberToEmail.ToString(),"recnum");
                        string filteredEmployeeId = string.Empty;
                        if (employeeId.Length > 0)
                        {
                            employeeId = employeeId.Replace("-", "");
                            if (GateKeeper.GetProductEdition() == ProductEdition.CAA)
                                filteredEmployeeId = employeeId.Substring(5);
                            else if (GateKeeper.GetProductEdition() == ProductEdition.CAB)
                                filteredEmployeeId = employeeId.Substring(6);
                            else
                                filteredEmployeeId = employeeId;
                        }

                        printDoc.PrintPage += new PrintPageEventHandler(ZalriRix.ReportManager.ReportUtilities.PrintAllPages);
                        // needed for printing stubs
                        GlobalValues.IsPrinterOutput = true;
                        // The page counter is reset so the stub starts at its first page.
                        GlobalValues.RptPgn = 0;

                        string currentFile = string.Empty;
                        string lastName = MiddleMan.GetField(cn, "employ", "fulfst", employeeNumberToEmail.ToString(), "recnum");
                        string companyName = MiddleMan.GetField(cn, "cmpany", "cmpnme", "", "");

                        // The temporary file name is built from the formatted date, the employee
                        // name and the company name.
                        currentFile = BuildTempPDFFile(GlobalValues.VarDta[9], lastName, companyName);

                        PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

                        // Sends the print output to the PDF printer, writing currentFile with the
                        // report name, title and trimmed identifier.
                        PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, currentFile,filteredEmployeeId);
                        
                        printDoc.Print();

                        // save pdf path for printing later
                        _directDepositEmailStubFilePaths.Add(currentFile);

                        // Emails the stub to the employee's direct deposit address with the
                        // configured message, as HTML when allowed.
                        var emailMessage = GetDirectDepositEmailMessage(cn, out bool allowHtmlEmail);
                        var email = new List<EmailData>() { CreateEmail(GlobalValues.VarDta[9], lastName, companyName, currentFile, GetDirectDepositEmail(cn, employeeNumberToEmail), emailMessage, allowHtmlEmail) };
                        // If sending fails, the record is not added to the dictionary, so a later
                        // run treats it as not yet handled.
                        if (!SentEmail(email))
                        {
                            PrintingStopLight.IsRed = true;
                            return; //do not add the employee to the list printed for direct deposit
                        }
                        // Records the number for this record and ends the email run after this
                        // single employee.
                        if (!_directDepositChecks.ContainsKey(EmpArray[iChkCnt]))
                        {
                            _directDepositChecks.Add(EmpArray[iChkCnt], CheckArray[iChkCnt]);
                            return;
                        }
                    }
                }

                // Batch runs end the report once, after all rows; email runs have already ended it
                // for their record.
                if (employeeNumberToEmail == 0)
                {
                    ReportUtilities.Rpt_End_Rpt(cn, ref OldConnStr);
                }
            }
		}
	}
}
