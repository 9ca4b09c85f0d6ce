/*
 * Prints payroll checks, or cheques in the Canada edition, for the payroll records that the
 * report's SQL selects, one page per record. For a new run, the user first supplies a starting
 * number, date and account, and the method checks the general ledger for a clash. For each record
 * it groups time-card lines into pay-group lines, gathers deductions with year-to-date amounts,
 * and fills the shared GlobalValues.VarDta slots that the layout prints. Report lines come from
 * RptLns through ReportUtilities. After a new run goes to the printer, the PostChecks form sets
 * GlobalConstants.ChkAsg, and one transaction writes check numbers onto the payroll records and
 * the account's next check number.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        public static void Rpt05020436(string[] RptLns)
        {
            // Every read in the method uses this one connection, including the posting transaction
            // at the end, and it is disposed when the method returns.
            using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Reprint mode takes each check's number and date from its stored record, masks
                // the amounts and never posts anything. A new run numbers the checks upward from
                // the starting number the user enters.
                bool reprintChecks = (GlobalValues.RptCk1 == 1);
                string lastCheckNumber = "";
                string amountInWords = "";
                string formattedAmount = "";
                bool lineFits = false;
                int lineNumber = 0;
                string reportText = "";
                decimal deductionNumber = 0;
                string deductionQuery = "", deductionFields = "";
                decimal quarterTotal = 0;
                int quarterRowCount = 0;
                string quarterQuery = "", quarterFields = "";
                int deductionCount = 0;
                int payType = 0, nextPayType = 0;
                decimal payGroup = 0, nextPayGroup = 0, payRate = 0, nextPayRate = 0;
                int groupCount = 0;
                string periodFilter = "";
                decimal netPayToDate = 0;
                int rowCount = 0;
                string payQuery = "", payFields = "";
                int checkIndex = 0;
                string screenReminder = "";
                string existingChecks = "";
                string ledgerQuery = "", ledgerFields = "", paddedCheckNumber = "";
                int recordIndex = 0, employeeIndex = 0, netPayIndex = 0, checkNumberIndex = 0, checkDateIndex = 0;
                int recordCount = 0;
                string fieldList = "";
                decimal startingCheckNumber = 0;
                string accountName = "", accountDescription = "";
                decimal accountNumber = 0;
                int printerOffset = 0, detailIndex = 0, detailHeight = 0;
                // Only slots 1 to 8 are filled, one for each field named in the detail field list
                // passed to Rpt_Usg_Str; slot 0 is not used.
                string[] detailLine = new string[21];
                // Slots 1 to 3 are filled below and are looked up by paytyp.systyp, which the
                // time-card query limits to 1 through 3.
                string[] payTypeAbbreviations = new string[5];
                // Only slot 6 is ever set, so the overflow line prints the "** other deductions"
                // text and leaves its other columns empty.
                string[] overflowLine;
                string checkWord = "", checkWordCapital = "", checkingWordCapital = "", checkingWord = "";
                string[] fields;
                string[] rowFields;
                decimal[] recordNumbers;
                string[] checkNumbers;
                int payrollYear;
                for (int i = 1; i <= 3; i++)
                {
                    payTypeAbbreviations[i] = BusinessLogic.Payroll.GetDefaultPayTypeAbbreviation(connection, i);
                }

                // Slots 1 to 13 carry the per-check values the layout prints: 1 number, 2 date, 3
                // amount, 4 star-padded amount, 5 and 6 the number and amount with marker letters,
                // 7 amount in words, 8 starred amount, 9 date text, and 10 to 13 the masked
                // deposit accounts. Clearing them keeps values from a previous run out of this
                // one.
                GlobalValues.VarDta = new string[14];
                for (int i = 0; i <= GlobalValues.VarDta.Length - 1; i++)
                {
                    GlobalValues.VarDta[i] = "";
                }

                overflowLine = new string[10];
                // The thirteen names here appear in the same order as slots 1 to 13 of VarDta as
                // this method fills them.
                GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],SplAmt[*],Check21Amt[*],ChqFmt[*],";
                GlobalValues.VarLst += "DirectDepositAccountNumber1[*],DirectDepositAccountNumber2[*],DirectDepositAccountNumber3[*],DirectDepositAccountNumber4[*]";
                printerOffset = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
                detailIndex = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                detailHeight = GlobalValues.ObjDta[detailIndex].Height - GlobalValues.ObjDta[detailIndex].Top - printerOffset;
                checkWord = "check";
                checkWordCapital = "Check";
                checkingWordCapital = "Checking";
                checkingWord = "checking";
                // The Canada edition swaps in the cheque and chequing wording for all the prompts
                // and messages below.
                if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    checkWord = "cheque";
                    checkWordCapital = "Cheque";
                    checkingWordCapital = "Chequing";
                    checkingWord = "chequing";
                }
                // ChkAsg starts at zero. The loop moves it to the last number assigned, and it is
                // read again after the PostChecks form to decide how many records to post.
                GlobalConstants.ChkAsg = 0;
                if (reprintChecks == false)
                {
                    GlobalConstants.ShwPayAct = -1;
                    // After this form closes, the code reads the starting number from slot 1, the
                    // date from slots 2 and 9, and the account from GlobalConstants.DlgTxt.
                    FormManager.Frm_Shw_Frm(Forms.Common.CheckPrintingVariables.DefInstance, 1);
                    // The literal "Cancel" in slot 1 marks a cancelled form. The slot is cleared
                    // before returning so the text is not left behind as a check number.
                    if (GlobalValues.VarDta[1] == "Cancel")
                    {
                        GlobalValues.VarDta[1] = "";
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // The starting number, the date and the account are all required, and any
                    // empty one aborts the run.
                    if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "" || GlobalConstants.DlgTxt == "")
                    {
                        MBMessageBox.mbMsgBox(("Starting " + (checkWord + (" number, " + (checkWord + (" date and " + (checkingWord + " account are required!")))))));
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // DlgTxt is cleared once parsed, so a later dialog does not see the stale
                    // account.
                    accountNumber = StringUtilities.MBString.Str_Num_Val(GlobalConstants.DlgTxt);
                    GlobalConstants.DlgTxt = "";
                    accountName = MiddleMan.GetField(connection, "lgract", "shtnme", accountNumber.ToString(), "recnum");
                    // This builds the account label for the confirmation prompt. For example,
                    // account 1010 with short name Operating gives "1010 - Operating".
                    accountDescription = (accountNumber.ToString().Trim() + (" - " + accountName));
                    startingCheckNumber = StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                    // The custom format keeps only the integer digits and drops leading zeros. For
                    // example, an entry that parses to 123 is stored back as "123", and this
                    // normalised text is what later gets padded and incremented.
                    GlobalValues.VarDta[1] = startingCheckNumber.ToString("###############");
                }

                // The conditions below are appended with " And ", so RptSql must already end
                // inside a where clause.
                string query = GlobalValues.RptSql;

                // Reprints select records whose chknum differs from the padded literal, and new
                // runs select only records whose chknum equals it.
                if (reprintChecks)
                {
                    query += " And payrec.chknum != '0000 ' ";
                }
                else
                {
                    query += " And payrec.chknum = '0000 ' ";
                }

                // Option 1 sorts by record number, 2 by employee name, and 3 by pay position then
                // name. Any other value adds no order by, and the database order is used.
                int sortOption = GlobalValues.RptOpt;
                if (sortOption == 1)
                {
                    query += " order by payrec.recnum";
                }
                else if (sortOption == 2)
                {
                    query += " order by employ.lstnme,employ.fstnme,payrec.recnum";
                }
                else if (sortOption == 3)
                {
                    query += " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
                }
                // fieldList receives the comma-separated names of the selected columns. The
                // positions of the columns this method needs are found in that list.
                RowData payrollData = MiddleMan_Extensions.ReadData(connection, query, false, out fieldList, false, false);

                IList<string> payrollRows = payrollData.GetFieldData();
                recordCount = payrollRows.Count;
                // The number of commas plus one gives the column count; for example, "a,b,c" gives
                // 3. Rows are indexed from 1, so the array gets one extra slot.
                int fieldCount = (StringUtilities.MBString.Str_Ins_Cnt(fieldList, ",") + 1);
                fields = new string[fieldCount + 1];
                // Vfy_Pyr_Chk locates the record, employee, net pay, check number and check date
                // columns in fieldList, and its result -1 ends the run. It runs before the empty
                // check, so a selection missing a column stops the run before the no-records
                // message.
                if (Vfy_Pyr_Chk(fieldList, ref recordIndex, ref employeeIndex, ref netPayIndex, ref checkNumberIndex, ref checkDateIndex) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                if (recordCount == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                rowFields = new string[3];
                if (!(reprintChecks))
                {
                    // The starting number is padded to 20 characters, a space is appended, and the
                    // result is compared with the upper-cased transaction number. Only ledger
                    // lines for the chosen account and with status below 3 count.
                    paddedCheckNumber = StringUtilities.MBString.Str_Pad_Wrd(GlobalValues.VarDta[1], 20);
                    ledgerFields = ("lgrtrn.trnnum,lgrtrn.recnum");
                    ledgerQuery = "Select " + ledgerFields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + accountNumber.ToString() + " and lgrtrn.status < 3 And UCase$(lgrtrn.trnnum) = '" + paddedCheckNumber + " '";
                    RowData ledgerData = MiddleMan_Extensions.ReadData(connection, ledgerQuery);

                    IList<string> ledgerRows = ledgerData.GetFieldData();
                    // Only the first matching ledger row is added to the warning text, showing its
                    // transaction number and ledger record number.
                    if (ledgerRows.Count > 0)
                    {
                        rowFields = StringUtilities.MBString.ConvertToStringArray(ledgerRows[0]);
                        existingChecks = (existingChecks + checkWordCapital + "# " + rowFields[1] + "\t\tLedger Record# " + rowFields[2] + GlobalConstants.CrtLnf);
                    }

                    if (existingChecks != "")
                    {
                        // The user can continue despite the clash, and answering No aborts before
                        // anything is printed.
                        if (MBMessageBox.mbMsgBox(("Warning: The starting " + (checkWord + (" number already exists in the General Ledger:" + (GlobalConstants.CrtLnf + (existingChecks + (GlobalConstants.CrtLnf + (GlobalConstants.CrtLnf + "Do you want to continue?"))))))), 260) == MBMessageBox.mbNo)
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }

                    // Output to the screen gets an extra reminder line, because posting below
                    // happens only for printer output.
                    if (!GlobalValues.IsPrinterOutput)
                    {
                        screenReminder = ("Reminder: Printing to screen will not update " + checkWord + " numbers!");
                    }
                    // The summary shows the count, first number, account and date from slot 9, and
                    // Cancel aborts the run.
                    if (MBMessageBox.mbMsgBox("Reminder: " + recordCount.ToString() + " " + checkWord + "(s) will be printed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "First " + checkWord + " form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf + checkingWordCapital + " account " + accountDescription + GlobalConstants.CrtLnf + "Date on " + checkWord + "(s): " + GlobalValues.VarDta[9] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + screenReminder, 65) == MBMessageBox.mbCancel)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }

                // These arrays are 1-based and hold one slot per selected record. They keep each
                // record number and the check number printed on it for the posting step after the
                // report ends.
                recordNumbers = new decimal[recordCount + 1];
                checkNumbers = new string[recordCount + 1];
                GlobalValues.GlbFld = fieldList;
                var IsCanadaEdition = AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada;
                // The current payroll year is compared below with each check date's year, to
                // choose between live and snapshot quarter totals.
                payrollYear = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
                for (int rowIndex = 0; rowIndex <= payrollRows.Count - 1; rowIndex++)
                {
                    fields = StringUtilities.MBString.ConvertToStringArray(payrollRows[rowIndex]);

                    // DoEvents lets the stop control be clicked while checks are built, and the
                    // IsRed test then ends the loop without posting.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    // checkIndex advances before use, so the first record lands in slot 1 to match
                    // the 1-based arrays.
                    checkIndex = (checkIndex + 1);
                    recordNumbers[checkIndex] = decimal.Parse(fields[recordIndex]);
                    if (reprintChecks)
                    {
                        GlobalValues.VarDta[1] = fields[checkNumberIndex];
                        GlobalValues.VarDta[2] = fields[checkDateIndex];
                        GlobalValues.VarDta[9] = GlobalValues.VarDta[2];
                        // In the Canada edition, a valid stored date is rewritten day-first in
                        // slot 2, while slot 9 keeps the stored text as read.
                        if ((IsCanadaEdition) && (DateUtilities.MBDate.MbIsDate(GlobalValues.VarDta[2])))
                        {
                            DateTime checkDate = ZalriRix.DateUtilities.MBDate.Parse(GlobalValues.VarDta[2]);
                            GlobalValues.VarDta[2] = checkDate.ToString("dd/MM/yyyy");
                        }
                    }

                    // In a new run, slot 1 holds the running number, which is advanced at the end
                    // of each pass, so this records the number actually printed on this check.
                    checkNumbers[checkIndex] = GlobalValues.VarDta[1];
                    GlobalValues.GlbDta = new string[fields.GetUpperBound(0) + 1];
                    for (int j = 1; j <= fields.GetUpperBound(0); j++)
                    {
                        GlobalValues.GlbDta[j] = fields[j];
                    }
                    payFields = ("payrec.netpay");
                    payQuery = ("Select " + payFields + " From PayRec Where EmpNum = " + StringUtilities.MBString.Str_Num_Val(fields[employeeIndex]).ToString() + " And RecNum < " + (StringUtilities.MBString.Str_Num_Val(fields[recordIndex]) + 1).ToString() + " And Payrec.Status Between 2 and 3");

                    rowFields = new string[2];
                    RowData netPayData = MiddleMan_Extensions.ReadData(connection, payQuery);

                    IList<string> netPayRows = netPayData.GetFieldData();
                    rowCount = netPayRows.Count;
                    netPayToDate = 0;
                    if (rowCount > 0)
                    {
                        for (int j = 0; j <= netPayRows.Count - 1; j++)
                        {
                            rowFields = StringUtilities.MBString.ConvertToStringArray(netPayRows[j]);
                            netPayToDate = netPayToDate + StringUtilities.MBString.Str_Num_Val(rowFields[1]);
                        }
                    }

                    // This reads the record's time-card lines with system pay types 1 to 3. The
                    // order by groups lines with equal pay group, rate and type next to each
                    // other, which the grouping loop below depends on.
                    payFields = ("tmcdln.paygrp,paytyp.systyp,payrec.recnum,tmcdln.hrswrk,tmcdln.payrte");
                    payQuery = ("Select " + payFields + " From tmcdln,payrec,paytyp,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where payrec.empnum = " + StringUtilities.MBString.Str_Num_Val(fields[employeeIndex]).ToString() + " And tmcdln.recnum = " + StringUtilities.MBString.Str_Num_Val(fields[recordIndex]).ToString() + " And payrec.status Between 2 and 3 And paytyp.systyp Between 1 And 3");

                    // Rpt_Whr_Rpt builds a condition on payrec.payprd from the report's criteria,
                    // and an empty result adds no filter.
                    ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.payprd", ref periodFilter);

                    if (periodFilter != "")
                    {
                        payQuery += " And " + periodFilter;
                    }

                    payQuery += " Order By tmcdln.paygrp, tmcdln.payrte, paytyp.systyp";

                    rowFields = new string[6];
                    RowData payLineData = MiddleMan_Extensions.ReadData(connection, payQuery);

                    IList<string> payLines = payLineData.GetFieldData();
                    rowCount = payLines.Count;
                    // These start with 41 slots and use index 0 not at all. The pay-group arrays
                    // grow when more groups are found, while deductions stay limited to the
                    // existing size.
                    int[] payTypes;
                    payTypes = new int[41];
                    string[] groupNames;
                    groupNames = new string[41];
                    decimal[] hours, rates, wages;
                    hours = new decimal[41];
                    rates = new decimal[41];
                    wages = new decimal[41];
                    string[] deductionNames;
                    deductionNames = new string[41];
                    decimal[] deductionAmounts, deductionYearToDate;
                    deductionAmounts = new decimal[41];
                    deductionYearToDate = new decimal[41];
                    groupCount = 0;
                    if (rowCount > 0)
                    {
                        int lineIndex = 0;
                        // Each pass of the outer loop opens a new group at the current row. The
                        // inner loop then takes in consecutive rows with the same group, rate and
                        // type, summing hours and hours times rate. For example, rows (group 1,
                        // rate 20, type 1, 8 hours), (1, 20, 1, 4) and (1, 30, 2, 2) give two
                        // lines: 12 hours with wages 240, and 2 hours with wages 60.
                        while (lineIndex < payLines.Count)
                        {
                            rowFields = StringUtilities.MBString.ConvertToStringArray(payLines[lineIndex]);
                            groupCount = groupCount + 1;
                            // All eight arrays are resized together so that a slot index stays
                            // valid in every one of them.
                            if (groupCount > payTypes.GetUpperBound(0))
                            {
                                System.Array.Resize(ref payTypes, groupCount + 1);
                                System.Array.Resize(ref groupNames, groupCount + 1);
                                System.Array.Resize(ref hours, groupCount + 1);
                                System.Array.Resize(ref rates, groupCount + 1);
                                System.Array.Resize(ref wages, groupCount + 1);
                                System.Array.Resize(ref deductionNames, groupCount + 1);
                                System.Array.Resize(ref deductionAmounts, groupCount + 1);
                                System.Array.Resize(ref deductionYearToDate, groupCount + 1);
                            }
                            payGroup = StringUtilities.MBString.Str_Num_Val(rowFields[1]);
                            groupNames[groupCount] = MiddleMan.GetField(connection, "paygrp", "grpnme", payGroup.ToString(), "recnum");
                            nextPayGroup = payGroup;
                            payType = (int)StringUtilities.MBString.Str_Num_Val(rowFields[2]);
                            payRate = StringUtilities.MBString.Str_Num_Val(rowFields[5]);
                            nextPayRate = payRate;
                            nextPayType = payType;
                            payTypes[groupCount] = payType;
                            rates[groupCount] = payRate;
                            while ((nextPayGroup == payGroup) && (nextPayRate == payRate) && (nextPayType == payType))
                            {
                                hours[groupCount] = hours[groupCount] + StringUtilities.MBString.Str_Num_Val(rowFields[4]);
                                wages[groupCount] = (wages[groupCount] + (StringUtilities.MBString.Str_Num_Val(rowFields[4]) * StringUtilities.MBString.Str_Num_Val(rowFields[5])));
                                lineIndex = (lineIndex + 1);
                                if (lineIndex == payLines.Count)
                                {
                                    // The -1 values end the inner loop after the last row, and the
                                    // outer loop's test then ends grouping.
                                    nextPayGroup = -1;
                                    nextPayType = -1;
                                    nextPayRate = -1;
                                }
                                else
                                {
                                    rowFields = StringUtilities.MBString.ConvertToStringArray(payLines[lineIndex]);
                                    nextPayGroup = StringUtilities.MBString.Str_Num_Val(rowFields[1]);
                                    nextPayType = (int)StringUtilities.MBString.Str_Num_Val(rowFields[2]);
                                    nextPayRate = StringUtilities.MBString.Str_Num_Val(rowFields[5]);
                                }

                            }

                        }

                    }

                    // Deductions fill the same slot numbers, counted from 1 independently of the
                    // groups, so detail line i prints pay group i beside deduction i.
                    deductionCount = 0;
                    quarterFields = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum";
                    RowData quarterData = new RowData();
                    var lastPaidPayrollYear = DateUtilities.MBDate.GetYearValue(fields[checkDateIndex]);
                    // A check dated in an earlier year than the current payroll year reads that
                    // year's quarter totals from the snapshot tables; otherwise the live empqtd
                    // rows are used. Either way, only deductions flagged dspchk = 1 are included.
                    if (lastPaidPayrollYear < payrollYear)
                    {
                        quarterQuery = "Select Distinct " + quarterFields + " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] " + "On [empqtd].[clcnum] = [payded].[recnum] " + "Where [payded].[dspchk] = 1 " + "And [empqtd].[recnum] = " + StringUtilities.MBString.Str_Num_Val(fields[employeeIndex]).ToString() + " " + "And [empqtd].[payrollyear] = " + lastPaidPayrollYear.ToString() + " " + "Order By [empqtd].[clcnum]";
                        quarterData = MiddleMan.ReadData_FromSnapShot_NoSecurity(connection, quarterQuery, quarterFields);
                    }
                    else
                    {
                        quarterQuery = "Select " + quarterFields + " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 And empqtd.recnum = " + StringUtilities.MBString.Str_Num_Val(fields[employeeIndex]).ToString() + " order by empqtd.clcnum";
                        quarterData = MiddleMan_Extensions.ReadData(connection, quarterQuery);
                    }

                    string[] quarterRow;
                    quarterRow = new string[6];
                    IList<string> quarterRows = quarterData.GetFieldData();
                    quarterRowCount = quarterRows.Count;
                    if (quarterRowCount > 0)
                    {
                        for (int quarterIndex = 0; quarterIndex <= quarterRows.Count - 1; quarterIndex++)
                        {
                            quarterRow = StringUtilities.MBString.ConvertToStringArray(quarterRows[quarterIndex]);
                            // Unlike pay groups, deductions are never resized, so any beyond the
                            // array's last slot are dropped.
                            if (deductionCount <= deductionYearToDate.GetUpperBound(0))
                            {
                                // The sum of the four quarters is the year-to-date fallback for
                                // this deduction. For example, quarters 100, 150, 0 and 0 give
                                // 250.
                                quarterTotal = StringUtilities.MBString.Str_Num_Val(quarterRow[1]) + StringUtilities.MBString.Str_Num_Val(quarterRow[2]) + StringUtilities.MBString.Str_Num_Val(quarterRow[3]) + StringUtilities.MBString.Str_Num_Val(quarterRow[4]);

                                deductionFields = ("tmcddd.clcnum,tmcddd.amount,tmcddd.ytdamt");
                                // This fetches the record's time-card deduction lines for this
                                // deduction that have a non-zero amount or year-to-date value.
                                deductionQuery = ("Select " + deductionFields + " From tmcddd Where tmcddd.clcnum = " + StringUtilities.MBString.Str_Num_Val(quarterRow[5]).ToString() + " And tmcddd.recnum = " + StringUtilities.MBString.Str_Num_Val(fields[recordIndex]).ToString() + " And (tmcddd.amount <> 0 Or tmcddd.ytdamt <> 0)");

                                rowFields = new string[4];
                                bool readOption = true;
                                RowData deductionData = MiddleMan_Extensions.ReadData(connection, deductionQuery, false, readOption);

                                IList<string> deductionRows = deductionData.GetFieldData();
                                rowCount = deductionRows.Count;
                                if (rowCount > 0)
                                {
                                    for (int j = 0; j <= deductionRows.Count - 1; j++)
                                    {
                                        rowFields = StringUtilities.MBString.ConvertToStringArray(deductionRows[j]);
                                        // A line is kept when the quarter total, amount or
                                        // year-to-date value is non-zero. Its year-to-date uses
                                        // ytdamt when that is non-zero, and otherwise the quarter
                                        // total; for example, amount 50 with ytdamt 0 and quarters
                                        // totalling 250 prints 50 and 250.
                                        if ((quarterTotal != 0) || (StringUtilities.MBString.Str_Num_Val(rowFields[2]) != 0) || (StringUtilities.MBString.Str_Num_Val(rowFields[3]) != 0))
                                        {
                                            deductionCount = (deductionCount + 1);
                                            if (deductionCount <= deductionYearToDate.GetUpperBound(0))
                                            {
                                                deductionNumber = StringUtilities.MBString.Str_Num_Val(rowFields[1]);
                                                deductionNames[deductionCount] = MiddleMan.GetField(connection, "payded", "clcnme", deductionNumber.ToString(), "recnum");
                                                deductionAmounts[deductionCount] = StringUtilities.MBString.Str_Num_Val(rowFields[2]);
                                                if (StringUtilities.MBString.Str_Num_Val(rowFields[3]) != 0)
                                                {
                                                    deductionYearToDate[deductionCount] = StringUtilities.MBString.Str_Num_Val(rowFields[3]);
                                                }
                                                else
                                                {
                                                    deductionYearToDate[deductionCount] = quarterTotal;
                                                }

                                            }

                                        }

                                    }

                                }
                                else if (quarterTotal != 0)
                                {
                                    // A deduction with no time-card line on this record still
                                    // prints when it has a quarter total, showing an amount of 0
                                    // and that total as year-to-date.
                                    deductionCount = (deductionCount + 1);
                                    if (deductionCount <= deductionYearToDate.GetUpperBound(0))
                                    {
                                        deductionNumber = StringUtilities.MBString.Str_Num_Val(quarterRow[5]);
                                        deductionNames[deductionCount] = MiddleMan.GetField(connection, "payded", "clcnme", deductionNumber.ToString(), "recnum");
                                        deductionAmounts[deductionCount] = 0;
                                        deductionYearToDate[deductionCount] = quarterTotal;
                                    }

                                }

                            }

                        }

                    }

                    // Both layout lines are rendered with this record's fields. reportText and
                    // lineNumber carry the growing page text and position between calls.
                    ReportUtilities.Rpt_Usg_Str(connection, fieldList, RptLns[1], fields, ref reportText, ref lineNumber, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, fieldList, RptLns[2], fields, ref reportText, ref lineNumber, ref GlobalValues.RptHdr);

                    // This walks every slot of the pay-group arrays, 40 or more, and blank slots
                    // are filtered out by the test below.
                    for (int i = 1; i <= payTypes.GetUpperBound(0); i++)
                    {
                        detailLine[1] = groupNames[i];
                        detailLine[2] = StringUtilities.MBString.Str_Fmt_Num(hours[i], 0);
                        detailLine[3] = payTypeAbbreviations[payTypes[i]];
                        detailLine[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(rates[i], 0);
                        detailLine[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(wages[i], 0);
                        detailLine[6] = deductionNames[i];
                        detailLine[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(deductionAmounts[i]);
                        detailLine[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(deductionYearToDate[i], 0);

                        // Only slots with non-zero wages, deduction amount or year-to-date are
                        // printed.
                        if ((Math.Abs(wages[i]) > 0) || (Math.Abs(deductionAmounts[i]) > 0) || (Math.Abs(deductionYearToDate[i]) > 0))
                        {
                            lineFits = true;

                            // lineFits is set to true before the call and read after it. When it
                            // comes back false and more than one slot remains, a single "** other
                            // deductions" line is printed and the detail lines stop.
                            ReportUtilities.Rpt_Usg_Str(connection, "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*payrte,paygrp*chkwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], detailLine, ref reportText, ref lineNumber, ref GlobalValues.RptHdr, ref lineFits);
                            if (!(lineFits) && (payTypes.GetUpperBound(0) - i) > 1)
                            {
                                overflowLine[6] = "** other deductions";
                                bool overflowFits = true;
                                ReportUtilities.Rpt_Usg_Str(connection, "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*payrte,paygrp*chkwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], overflowLine, ref reportText, ref lineNumber, ref GlobalValues.RptHdr, ref overflowFits);
                                break;
                            }

                        }

                    }

                    // The check number is left-padded with zeros to six digits between C markers.
                    // For example, "1234" becomes "C001234C", while seven or more digits are used
                    // as they are.
                    if (GlobalValues.VarDta[1].Length < 7)
                    {
                        GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
                    }
                    else
                    {
                        GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
                    }
                    // The net pay text is left-padded with zeros to ten characters between B
                    // markers. For example, a value printing as 1234.56 becomes "B0001234.56B".
                    GlobalValues.VarDta[6] = "B" + new string('0', 10 - StringUtilities.MBString.Str_Num_Val(fields[netPayIndex]).ToString().Trim().Length) + StringUtilities.MBString.Str_Num_Val(fields[netPayIndex]).ToString().Trim() + "B";

                    if (reprintChecks)
                    {
                        // Reprints mask all three amount slots with twelve asterisks and put
                        // "Non-negotiable" where the amount in words would go.
                        GlobalValues.VarDta[3] = new string('*', 12);
                        GlobalValues.VarDta[4] = new string('*', 12);
                        GlobalValues.VarDta[8] = new string('*', 12);
                        GlobalValues.VarDta[7] = "Non-negotiable";
                    }
                    else
                    {
                        // Zero net pay prints "0" and VOID markers, but still takes a check
                        // number.
                        if (StringUtilities.MBString.Str_Num_Val(fields[netPayIndex]) == 0)
                        {
                            GlobalValues.VarDta[3] = "0";
                            GlobalValues.VarDta[4] = "**VOID**";
                            GlobalValues.VarDta[8] = "**VOID**";
                        }
                        else
                        {
                            formattedAmount = StringUtilities.MBString.Str_Fmt_Cur(StringUtilities.MBString.Str_Num_Val(fields[netPayIndex]));
                            GlobalValues.VarDta[3] = formattedAmount;
                            // The leading asterisks come to 12 minus the text length plus 3. For
                            // example, an 8-character "1,234.56" gets 7 asterisks, giving
                            // "*******$1,234.56".
                            GlobalValues.VarDta[4] = new string('*', 12 - (formattedAmount.Length - 3)) + "$" + formattedAmount;
                            GlobalValues.VarDta[8] = "*" + formattedAmount;
                        }
                        // Rpt_Num_Str writes the net pay spelled out into amountInWords, which
                        // then fills slot 7.
                        StringUtilities.MBString.Rpt_Num_Str(StringUtilities.MBString.Str_Num_Val(fields[netPayIndex]), ref amountInWords);
                        GlobalValues.VarDta[7] = amountInWords;
                    }
                    // Slots 10 to 13 take the masked direct deposit accounts with idxnum 1 to 4
                    // for this record. The Canada edition reads eftact instead of actnum.
                    for (int i = 1; i < 5; i++)
                    {
                        Dictionary<string, string> accountKeys = new Dictionary<string, string>();
                        accountKeys.Add("recnum", StringUtilities.MBString.Str_Num_Val(fields[recordIndex]).ToString());
                        accountKeys.Add("idxnum", i.ToString());
                        string accountField = "actnum";
                        if (IsCanadaEdition)
                        {
                            accountField = "eftact";
                        }
                        GlobalValues.VarDta[9 + i] = StringUtilities.MBString.GetMaskedAccountNumber(MiddleMan.GetField(connection, "ddpnet", accountField, accountKeys));
                    }

                    // Each record ends its own page, and lineNumber restarts for the next check.
                    ReportUtilities.Rpt_New_Pge(connection, ref reportText, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    lineNumber = 0;
                    fields = new string[(fields.GetUpperBound(0) + 1)];
                    // Every record but the last advances the number by one, both into ChkAsg and
                    // into slot 1 for the next check, while the last keeps the final printed
                    // number. For example, starting at 1001 with three records gives 1001, 1002
                    // and 1003, with ChkAsg ending at 1003. A single record sets ChkAsg to its own
                    // number.
                    if (rowIndex < payrollRows.Count - 1)
                    {
                        fields = StringUtilities.MBString.ConvertToStringArray(payrollRows[rowIndex + 1]);
                        GlobalConstants.ChkAsg = (StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1);
                        GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                    }
                    else if (GlobalConstants.ChkAsg == 0)
                    {
                        GlobalConstants.ChkAsg = StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                    }
                }

                ReportUtilities.Rpt_End_Rpt(connection, ref reportText);
                // Posting happens only for a new run sent to the printer that assigned a positive
                // number.
                if ((reprintChecks == false) && (GlobalValues.IsPrinterOutput) && (GlobalConstants.ChkAsg > 0))
                {
                    ReportInitializer reportInitializer = new ReportInitializer();
                    // The report is output before the PostChecks form is shown, so the form opens
                    // after the checks have been sent.
                    reportInitializer.OutputReport(null, null, GlobalValues.RptFnm);
                    PrintingStopLight.IsRed = true;

                    int auditErrorCount = 0;
                    Forms.Common.PostChecks.DefInstance.TypeOfCheck = Forms.Common.PostChecks.CheckType.PayrollChecks;
                    // After this form closes, ChkAsg decides the posting: zero posts every record,
                    // and a positive value no larger than the last printed number posts only up to
                    // that number.
                    FormManager.Frm_Shw_Frm(Forms.Common.PostChecks.DefInstance, 1);

                    if (GlobalConstants.ChkAsg == 0)
                    {
                        try
                        {
                            // The check numbers on the records and the account's next check number
                            // are written in one transaction and committed together. An SQL error
                            // skips the commit, logs the error, shows a message and stops.
                            using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
                            {
                                for (int j = 1; j <= recordNumbers.GetUpperBound(0); j++)
                                {
                                    // Upd_Trn_Num stores the record's check number with the date
                                    // from slot 9 and adds to auditErrorCount when it finds a
                                    // problem.
                                    Upd_Trn_Num(transaction, recordNumbers[j], checkNumbers[j], GlobalValues.VarDta[9], ref auditErrorCount);
                                    if (checkNumbers[j] != "")
                                    {
                                        lastCheckNumber = checkNumbers[j];
                                    }
                                }
                                // The account's next check number becomes the last non-empty
                                // number posted, provided it is below Int64.MaxValue.
                                if (StringUtilities.MBString.Str_Num_Val(lastCheckNumber) < Int64.MaxValue)
                                {
                                    MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", lastCheckNumber, accountNumber.ToString(), "recnum", false);
                                }
                                transaction.Commit();
                            }
                        }
                        catch (RENBEREN.SQL.Exceptions.SQLException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                    else if ((GlobalConstants.ChkAsg > 0) && (GlobalConstants.ChkAsg <= StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1])))
                    {
                        try
                        {
                            using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
                            {
                                for (int j = 1; j <= recordNumbers.GetUpperBound(0); j++)
                                {
                                    if (StringUtilities.MBString.Str_Num_Val(checkNumbers[j]) > GlobalConstants.ChkAsg)
                                    {
                                        break;
                                    }
                                    Upd_Trn_Num(transaction, recordNumbers[j], checkNumbers[j], GlobalValues.VarDta[9], ref auditErrorCount);
                                }
                                if (GlobalConstants.ChkAsg < Int64.MaxValue)
                                {
                                    MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", GlobalConstants.ChkAsg.ToString(), accountNumber.ToString(), "recnum", false);
                                }
                                transaction.Commit();
                            }
                        }
                        catch (RENBEREN.SQL.Exceptions.SQLException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                    // auditErrorCount sums the counts from every Upd_Trn_Num call in either
                    // posting branch, and any non-zero total brings up a message about a possible
                    // audit error caused by a check date change.
                    if (auditErrorCount > 0)
                    {
                        ShowMessageForPossibleAuditErrorDueToCheckDateChange(connection, auditErrorCount);
                    }
                }
            }
        }
    }
}
