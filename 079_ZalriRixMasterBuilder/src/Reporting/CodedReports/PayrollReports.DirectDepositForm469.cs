/*
 * Prints one form page per selected payroll record, either as a check or as a direct-deposit stub
 * with masked amounts. When an employee number is given, that employee's form is instead rendered
 * to a PDF and emailed. For each record it totals the year's time-card hours and wages by pay
 * group and pay type, gathers deductions with year totals, fills the shared report arrays in
 * rptControls.GlobalValues, and passes lines to ReportUtilities for layout. State is shared
 * through GlobalValues, GlobalConstants.ChkAsg, PrintingStopLight (set red to halt) and the
 * class-level _directDepositChecks dictionary, which maps a payroll record number to the check
 * number it was given. In print mode Rpt_End_Rpt closes the report after the loop; in email mode
 * it is called per record before printing to PDF.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using rptControls = ZalriRix.ReportManager;
using EmailData = ZalriRix.MasterBuilder.Forms.Payroll.EmailData;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        public static void Rpt05020432(string[] RptLns, decimal employeeNumberToEmail, string checkNumber, string checkDate, List<decimal> employeesExcludePrint, string formattedCheckDate)
        {
            // The single connection serves every query in this method and is disposed when the
            // using block ends, including on each early return.
            using (Connection conPtr = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // RptCk1 equal to 1 selects direct-deposit mode. That mode takes records whose
                // chknum is not '0000 ', reads each check number and date from the record, and
                // masks the amounts. Otherwise records with chknum '0000 ' are printed as checks.
                bool IsDirectDeposit = rptControls.GlobalValues.RptCk1 == 1;

                decimal varAmt;
                string strError;
                string wkf;
                bool AltPrn;
                decimal varNum;
                int sqlCnt;
                string fnd_Fld;
                int hdp_Nbr;
                string varSql;
                int lstPge0;
                int varCnt;
                int varCPr;
                decimal varOut;
                int varPrv;
                int varPrc;
                int varDed;
                string drfchksql;
                string psDbWithPTO;
                string varFnd;
                int pdeyer;
                int pge_Hgt;
                int obj_Ptr;
                int tmc_Grp;
                decimal tmc_Grp_Snm;
                decimal temp;
                // defTypeAbbs has four slots so that indexes 1 to 3 match the systyp values the
                // time-card query allows. Slot 0 stays null, and it is what empty group rows look
                // up at the Tmc_Dta[3] step.
                string[] defTypeAbbs = new string[4];

                for (int i = 1; i < 4; i++)
                    defTypeAbbs[i] = Payroll.GetDefaultPayTypeAbbreviation(conPtr, i);

                // Slots 1 to 13 of VarDta are filled below: 1 check number, 2 date, 3 amount, 4
                // and 8 starred amounts, 5 and 6 wrapped number and amount, 7 the non-negotiable
                // text, 9 the display date, 10 to 13 masked account numbers. Starting them all as
                // empty strings keeps the Cancel and blank checks from meeting null.
                rptControls.GlobalValues.VarDta = new string[14];
                for (int i = 0; i < rptControls.GlobalValues.VarDta.Length; i++)
                    rptControls.GlobalValues.VarDta[i] = string.Empty;

                string[] Tmc_Dta = new string[21];
                string[] otherDeductionsData = new string[10];
                // VarLst names thirteen variables in the same order as the VarDta slots 1 to 13
                // that this method fills.
                rptControls.GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],SplAmt[*],Check21Amt[*],ChqFmt[*],";
                rptControls.GlobalValues.VarLst += "DirectDepositAccountNumber1[*],DirectDepositAccountNumber2[*],DirectDepositAccountNumber3[*],DirectDepositAccountNumber4[*]";

                strError = string.Empty;
                lstPge0 = 0;
                wkf = string.Empty;
                AltPrn = false;
                varPrv = 0;
                varPrc = 0;
                // hdp_Nbr is the printer height minus the printable height. For example, 1100 and
                // 1050 give 50, which is then taken off the detail object's height-minus-top to
                // give pge_Hgt.
                hdp_Nbr = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
                sqlCnt = rptControls.ReportUtilities.Rpt_Fnd_Det(1, rptControls.GlobalValues.ObjDta);
                obj_Ptr = rptControls.GlobalValues.ObjDta[sqlCnt].Height - rptControls.GlobalValues.ObjDta[sqlCnt].Top;
                pge_Hgt = obj_Ptr - hdp_Nbr;

                // Only the wording of user messages changes with the edition: Chequewriter says
                // "cheque", all others say "check".
                string wocheque = "check";
                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Chequewriter)
                {
                    wocheque = "cheque";
                }

                // ChkAsg is cleared so that the end-of-list branch further down can tell whether
                // any next number was assigned during this run.
                GlobalConstants.ChkAsg = 0;
                // Screen output of checks asks the user for a starting number and date through
                // CheckPrintingVariables. Direct-deposit mode needs no prompt because each record
                // carries its own number and date. Printer output takes the caller's values
                // instead.
                if (rptControls.GlobalValues.IsPrinterOutput == false)
                {
                    if (!IsDirectDeposit)
                    {
                        GlobalConstants.ShwPayAct = 0;
                        Forms.Common.CheckPrintingVariables.DefInstance.IsDirectDepsit = true;
                        FormManager.Frm_Shw_Frm(Forms.Common.CheckPrintingVariables.DefInstance, 1);
                        // The form reports a cancel by putting "Cancel" in slot 1. The slot is
                        // cleared so the text is not later read as a check number.
                        if (rptControls.GlobalValues.VarDta[1] == "Cancel")
                        {
                            rptControls.GlobalValues.VarDta[1] = "";
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        else if (rptControls.GlobalValues.VarDta[1] == "" || rptControls.GlobalValues.VarDta[2] == "")
                        {
                            MBMessageBox.mbMsgBox("Starting " + wocheque + " number and " + wocheque + " date are required!");
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                }
                else
                {
                    rptControls.GlobalValues.VarDta[1] = checkNumber;
                    rptControls.GlobalValues.VarDta[2] = checkDate;
                    rptControls.GlobalValues.VarDta[9] = formattedCheckDate;
                }

                // Normalizes the starting number. Str_Num_Val makes it numeric and the all-#
                // format drops leading zeros and decimals, so "00123" becomes "123". A zero
                // formats to an empty string, because # digits print nothing for zero.
                temp = MBString.Str_Num_Val(rptControls.GlobalValues.VarDta[1]);
                rptControls.GlobalValues.VarDta[1] = temp.ToString("###############");

                // RptSql is extended with " And ..." clauses, so it must already contain a Where
                // clause for the result to be valid SQL.
                varSql = rptControls.GlobalValues.RptSql;

                if (employeeNumberToEmail > 0)
                {
                    varSql = varSql + " And payrec.empnum = " + employeeNumberToEmail;
                }

                // The '0000 ' literal, trailing space included, is the chknum value that separates
                // printable checks from direct-deposit records.
                if (IsDirectDeposit)
                {
                    varSql = varSql + " And payrec.chknum != '0000 ' ";
                }
                else
                {
                    varSql = varSql + " And payrec.chknum = '0000 ' ";
                }
                // RptOpt 1 to 3 picks the row order, with recnum as the last key in each case. Any
                // other value leaves the query without an order by.
                switch (rptControls.GlobalValues.RptOpt)
                {
                    case 1:
                        varSql += " order by payrec.recnum";
                        break;
                    case 2://Employee Name
                        varSql += " order by employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                    case 3://Employee Pay Station
                        varSql += " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                }

                string fieldList;
                // Each row comes back as one string and is split later. fieldList is comma
                // separated, so "a,b,c" gives 2 commas plus 1, that is 3 fields. recordData gets
                // one extra slot because its fields are read from index 1.
                List<string> TotalRecords = conPtr.ReadData(varSql, false, out fieldList, false, false).GetFieldData();
                int TotalRecordsCount = TotalRecords.Count;
                int fieldCount = MBString.Str_Ins_Cnt(fieldList, ",") + 1;
                string[] recordData = new string[fieldCount + 1];
                string[] message;
                int index = 0;
                int employeeIndex = 0;
                int checkIndex = 0;
                int checkNumberIndex = 0;
                int checkDateIndex = 0;

                // Vfy_Pyr_Chk finds the positions in fieldList of the record number, employee,
                // check amount, check number and check date. A result of -1 stops printing.
                int status = Vfy_Pyr_Chk(fieldList, ref index, ref employeeIndex, ref checkIndex, ref checkNumberIndex, ref checkDateIndex);
                if (status == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // This runs after the field check, so a field-list problem halts the run even when
                // no rows match.
                if (TotalRecordsCount == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Only a full check run, not emailing and not direct deposit, asks for
                // confirmation. For example, 10 matching records with 2 excluded numbers reports 8
                // copies. On screen output the message adds the first number and a reminder that
                // numbers will not be updated. Cancel halts.
                if (employeeNumberToEmail == 0 && !IsDirectDeposit)
                {
                    string additionalInformation = string.Empty;
                    if (rptControls.GlobalValues.IsPrinterOutput == false)
                    {
                        wkf = "Reminder: Printing to screen will not update " + wocheque + " numbers!";
                        additionalInformation = GlobalConstants.CrtLnf + "First " + wocheque + " form: " + rptControls.GlobalValues.VarDta[1];
                    }

                    if (MBMessageBox.mbMsgBox("Reminder: " + (TotalRecordsCount - employeesExcludePrint.Count).ToString() + " " + wocheque + " copies will be printed." + GlobalConstants.CrtLnf + additionalInformation + GlobalConstants.CrtLnf + "Date on " + wocheque + "(s): " + rptControls.GlobalValues.VarDta[9] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + wkf, 65) == MBMessageBox.mbCancel)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }

                // pay_hst and nam_sno are indexed by varPrc, which starts at 1, hence the extra
                // slot. Together they pair each processed record number with the check number
                // printed for it, for the pool update below.
                decimal[] pay_hst = new decimal[TotalRecordsCount + 1];
                string[] nam_sno = new string[TotalRecordsCount + 1];

                rptControls.GlobalValues.GlbFld = fieldList;

                bool isChequeWriter = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Chequewriter;
                // Check years earlier than this dbprps.pryear value have their deduction totals
                // read from the snapshot tables instead of the live ones.
                int SnapShotDateYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(conPtr, "dbprps", "pryear", "", ""));

                int recordPointer = 0;
                while (recordPointer < TotalRecords.Count)
                {
                    recordData = MBString.ConvertToStringArray(TotalRecords[recordPointer]);
                    // DoEvents lets the UI run, so a stop request that sets
                    // PrintingStopLight.IsRed can end the loop. Returning here also skips
                    // Rpt_End_Rpt.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // prevNum is only set when a record reuses a number from the pool, so that the
                    // next check continues from the last printed number rather than from the
                    // reused one.
                    string prevNum = string.Empty;
                    // skip employees that are excluded from printing
                    if (employeeNumberToEmail == 0)
                    {
                        // An excluded employee's record is passed over without printing and
                        // without using a check number. recordData is cleared to its same size for
                        // the next pass.
                        if (employeesExcludePrint.Contains(MBString.Str_Num_Val(recordData[employeeIndex])))
                        {
                            lstPge0 = 0;
                            recordData = new string[recordData.GetUpperBound(0) + 1];
                            recordPointer++;
                            continue;
                        }

                        // In check mode, a record already in _directDepositChecks is printed with
                        // its stored number. prevNum keeps GetLastPrintedCheckNumber so the
                        // sequence resumes after it.
                        if (!IsDirectDeposit)
                        {
                            string chkNum = string.Empty;

                            // if the record currently processing is in the pool of dd checks
                            _directDepositChecks.TryGetValue(MBString.Str_Num_Val(recordData[index]), out chkNum);
                            if (!string.IsNullOrEmpty(chkNum))
                            {
                                prevNum = GetLastPrintedCheckNumber();

                                rptControls.GlobalValues.VarDta[1] = chkNum;
                            }
                        }
                    }
                    else
                    {
                        // if the record currently processing is in the pool of dd checks
                        if (_directDepositChecks.ContainsKey(MBString.Str_Num_Val(recordData[index])))
                        {
                            // In email mode, a record already in the pool is not emailed again.
                            // ResetReportFile is called before moving on so the skipped record
                            // leaves nothing in the report file.
                            lstPge0 = 0;
                            recordData = new string[recordData.GetUpperBound(0) + 1];
                            recordPointer++;
                            rptControls.ReportUtilities.ResetReportFile();
                            continue;
                        }
                    }

                    // Direct-deposit forms take number and date from the record itself. Slot 9
                    // keeps the date as stored before a Chequewriter run rewrites slot 2 as
                    // dd/MM/yyyy, and that reformat happens only when MbIsDate accepts the text.
                    if (IsDirectDeposit)
                    {
                        rptControls.GlobalValues.VarDta[1] = recordData[checkNumberIndex];
                        rptControls.GlobalValues.VarDta[2] = recordData[checkDateIndex];
                        rptControls.GlobalValues.VarDta[9] = rptControls.GlobalValues.VarDta[2];

                        if (isChequeWriter && MBDate.MbIsDate(rptControls.GlobalValues.VarDta[2]))
                        {
                            DateTime chqDate = MBDate.Parse(rptControls.GlobalValues.VarDta[2]);
                            rptControls.GlobalValues.VarDta[2] = chqDate.ToString("dd/MM/yyyy");
                        }
                    }

                    varPrc = varPrc + 1;
                    // Unlike Str_Num_Val, decimal.Parse throws a FormatException if the
                    // record-number field is not numeric.
                    pay_hst[varPrc] = decimal.Parse(recordData[index]);
                    nam_sno[varPrc] = rptControls.GlobalValues.VarDta[1];

                    // GlbDta is filled from index 1, matching recordData's layout, and slot 0 is
                    // left null.
                    rptControls.GlobalValues.GlbDta = new string[recordData.GetUpperBound(0) + 1];
                    for (int i = 1; i <= recordData.GetUpperBound(0); i++)
                    {
                        rptControls.GlobalValues.GlbDta[i] = recordData[i];
                    }
                    varSql = "payrec.netpay";
                    varSql = "Select " + varSql + " From PayRec Where EmpNum = " + MBString.Str_Num_Val(recordData[employeeIndex]) + " And RecNum < " + (MBString.Str_Num_Val(recordData[index]) + 1) + " And Payrec.Status Between 2 and 3";
                    message = new string[1 + 1];

                    List<string> varRst = conPtr.ReadData(varSql).GetFieldData();
                    varCPr = varRst.Count;
                    varNum = 0;
                    if (varCPr > 0)
                    {
                        foreach (string varItem in varRst)
                        {
                            message = MBString.ConvertToStringArray(varItem);
                            varNum = varNum + MBString.Str_Num_Val(message[1]);
                        }
                    }

                    // The check date's year bounds the time-card query to its 1 January through 31
                    // December and decides between snapshot and live deduction data.
                    pdeyer = MBDate.GetYearValue(recordData[checkDateIndex]);

                    varSql = "tmcdln.paygrp,paytyp.systyp,payrec.recnum,tmcdln.hrswrk,tmcdln.payrte";

                    // Reads this employee's time-card lines up to and including the current
                    // record, that is recnum below current plus 1, within the year, for status 2
                    // to 3 and systyp 1 to 3. Fields come back as 1 paygrp, 2 systyp, 3 recnum, 4
                    // hrswrk, 5 payrte. Ordering by paygrp and then systyp puts equal pairs next
                    // to each other, which the grouping loop depends on.
                    varSql = "Select " + varSql + " From tmcdln,payrec,paytyp,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum, tmcdln Inner Join paytyp on tmcdln.paytyp = paytyp.recnum Where payrec.empnum = " + MBString.Str_Num_Val(recordData[employeeIndex]) + " And tmcdln.recnum < " + (MBString.Str_Num_Val(recordData[index]) + 1) + " And payrec.chkdte >= #" + MBDate.FormatDate(MBDate.CreateNewDateString(pdeyer, 1, 1, false)) + "#  And payrec.chkdte <= #" + MBDate.FormatDate(MBDate.CreateNewDateString(pdeyer, 12, 31, false)) + "# And payrec.status Between 2 and 3 And paytyp.systyp Between 1 And 3 Order By tmcdln.paygrp, paytyp.systyp";

                    message = new string[5 + 1];

                    List<string> tmcdln_RST = conPtr.ReadData(varSql).GetFieldData();
                    varCPr = tmcdln_RST.Count;

                    int[] tmc_Grp_Ptr;
                    string[] tmc_Grp_Nme;
                    decimal[] tmc_Grp_Reg_Sum;
                    decimal[] tmc_Grp_OT_Sum;
                    decimal[] tmc_Grp_Reg_Tot;
                    decimal[] tmc_Grp_OT_Tot;
                    string[] tmc_Ded_Nme;
                    decimal[] tmc_Ded_Amt;
                    decimal[] tmc_Ded_Tot;
                    int[] tmc_Ded_Ptr;

                    // These are parallel arrays using slots 1 to 40. Slot i holds one pay
                    // group/type run and, separately, the i-th deduction, and both are printed on
                    // the same row. They grow with Array.Resize when there are more runs than
                    // slots.
                    tmc_Grp_Ptr = new int[41];
                    tmc_Grp_Nme = new string[41];
                    tmc_Grp_Reg_Sum = new decimal[41];
                    tmc_Grp_OT_Sum = new decimal[41];
                    tmc_Grp_Reg_Tot = new decimal[41];
                    tmc_Grp_OT_Tot = new decimal[41];
                    tmc_Ded_Nme = new string[41];
                    tmc_Ded_Amt = new decimal[41];
                    tmc_Ded_Tot = new decimal[41];
                    tmc_Ded_Ptr = new int[41];
                    varCnt = 0;

                    if (varCPr > 0)
                    {
                        int iter = 0;
                        // Each outer pass opens a new slot, and the inner loop takes rows while
                        // paygrp and systyp stay the same. At the end of the rows both keys are
                        // set to -1 to stop it. For example, rows (5,1),(5,1),(5,2),(7,1) fill
                        // three slots.
                        while (iter < tmcdln_RST.Count)
                        {
                            message = MBString.ConvertToStringArray(tmcdln_RST[iter]);
                            varCnt = varCnt + 1;
                            if (varCnt > tmc_Grp_Ptr.GetUpperBound(0))
                            {
                                Array.Resize(ref tmc_Grp_Ptr, varCnt + 1);
                                Array.Resize(ref tmc_Grp_Nme, varCnt + 1);
                                Array.Resize(ref tmc_Grp_Reg_Sum, varCnt + 1);
                                Array.Resize(ref tmc_Grp_OT_Sum, varCnt + 1);
                                Array.Resize(ref tmc_Grp_Reg_Tot, varCnt + 1);
                                Array.Resize(ref tmc_Grp_OT_Tot, varCnt + 1);
                                Array.Resize(ref tmc_Ded_Nme, varCnt + 1);
                                Array.Resize(ref tmc_Ded_Amt, varCnt + 1);
                                Array.Resize(ref tmc_Ded_Tot, varCnt + 1);
                                Array.Resize(ref tmc_Ded_Ptr, varCnt + 1);
                            }
                            tmc_Grp_Snm = MBString.Str_Num_Val(message[1]);
                            // One name lookup is run per run, not per row, using the group number
                            // as recnum in paygrp.
                            tmc_Grp_Nme[varCnt] = MiddleMan.GetField(conPtr, "paygrp", "grpnme", tmc_Grp_Snm.ToString(), "recnum");
                            varOut = tmc_Grp_Snm;
                            tmc_Grp = (int)MBString.Str_Num_Val(message[2]);
                            varPrv = tmc_Grp;
                            tmc_Grp_Ptr[varCnt] = tmc_Grp;
                            while (varOut == tmc_Grp_Snm && varPrv == tmc_Grp)
                            {
                                // Rows from earlier records add only to the OT_Sum/OT_Tot pair,
                                // while rows of the current record add to both pairs. Reg
                                // therefore holds this check's figures and OT the year-to-date
                                // ones. For example, 8 hours earlier and 10 hours now, both at 20,
                                // give Reg 10 and 200, OT 18 and 360.
                                if (MBString.Str_Num_Val(message[3]) < MBString.Str_Num_Val(recordData[index]))
                                {
                                    tmc_Grp_OT_Sum[varCnt] = tmc_Grp_OT_Sum[varCnt] + MBString.Str_Num_Val(message[4]);
                                    tmc_Grp_OT_Tot[varCnt] = tmc_Grp_OT_Tot[varCnt] + (MBString.Str_Num_Val(message[4]) * MBString.Str_Num_Val(message[5]));
                                }
                                else
                                {
                                    tmc_Grp_Reg_Sum[varCnt] = tmc_Grp_Reg_Sum[varCnt] + MBString.Str_Num_Val(message[4]);
                                    tmc_Grp_Reg_Tot[varCnt] = tmc_Grp_Reg_Tot[varCnt] + (MBString.Str_Num_Val(message[4]) * MBString.Str_Num_Val(message[5]));
                                    tmc_Grp_OT_Sum[varCnt] = tmc_Grp_OT_Sum[varCnt] + MBString.Str_Num_Val(message[4]);
                                    tmc_Grp_OT_Tot[varCnt] = tmc_Grp_OT_Tot[varCnt] + (MBString.Str_Num_Val(message[4]) * MBString.Str_Num_Val(message[5]));
                                }

                                iter = iter + 1;
                                if (iter == tmcdln_RST.Count)
                                {
                                    varOut = -1;
                                    varPrv = -1;
                                }
                                else
                                {
                                    message = MBString.ConvertToStringArray(tmcdln_RST[iter]);
                                    varOut = MBString.Str_Num_Val(message[1]);
                                    varPrv = (int)MBString.Str_Num_Val(message[2]);
                                }
                            }
                        }
                    }

                    varDed = 0;
                    // Four quarter-to-date totals and the deduction number are read for each
                    // deduction that has dspchk set to 1.
                    psDbWithPTO = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum";

                    RowData chkRsts = new RowData();
                    // Earlier years read the snapshot copy filtered by payrollyear, with Distinct.
                    // The current year reads the live empqtd, which this query does not filter by
                    // year.
                    if (pdeyer < SnapShotDateYear)
                    {
                        drfchksql = "Select Distinct " + psDbWithPTO + " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [payded].[dspchk] = 1 And [empqtd].[recnum] = " + MBString.Str_Num_Val(recordData[employeeIndex]) + " And [empqtd].[payrollyear] = " + pdeyer + " Order By [empqtd].[clcnum]";

                        chkRsts = MiddleMan.ReadData_FromSnapShot_NoSecurity(conPtr, drfchksql, psDbWithPTO);
                    }
                    else
                    {
                        drfchksql = "Select " + psDbWithPTO + " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 And empqtd.recnum = " + MBString.Str_Num_Val(recordData[employeeIndex]) + " order by empqtd.clcnum";
                        chkRsts = conPtr.ReadData(drfchksql);
                    }

                    string[] qtdData = new string[5 + 1];
                    List<string> results = chkRsts.GetFieldData();
                    varCPr = results.Count;
                    if (varCPr > 0)
                    {
                        foreach (string result in results)
                        {
                            qtdData = MBString.ConvertToStringArray(result);
                            // Deductions beyond the arrays' upper bound, 40 unless the group loop
                            // grew them, are not recorded.
                            if (varDed <= tmc_Ded_Amt.GetUpperBound(0))
                            {
                                // varAmt is the sum of the four quarters, for example 10 + 20 + 0
                                // + 5 = 35, and serves as the year total when tmcddd gives none.
                                varAmt = 0;
                                varAmt = MBString.Str_Num_Val(qtdData[1]);
                                varAmt = varAmt + MBString.Str_Num_Val(qtdData[2]);
                                varAmt = varAmt + MBString.Str_Num_Val(qtdData[3]);
                                varAmt = varAmt + MBString.Str_Num_Val(qtdData[4]);

                                fnd_Fld = "tmcddd.clcnum," + "tmcddd.amount," + "tmcddd.ytdamt";

                                // Looks up this deduction's line on the current record, keeping
                                // only rows with a non-zero amount or year-to-date amount.
                                varFnd = "Select " + fnd_Fld + " From tmcddd Where tmcddd.clcnum = " + MBString.Str_Num_Val(qtdData[5]) + " And tmcddd.recnum = " + MBString.Str_Num_Val(recordData[index]) + " And (tmcddd.amount <> 0 Or tmcddd.ytdamt <> 0) Order By tmcddd.clcnum";

                                message = new string[3 + 1];
                                bool out_ytd_Flg = true;
                                List<string> varRts = conPtr.ReadData(varFnd, false, out_ytd_Flg).GetFieldData();
                                varCPr = varRts.Count;
                                if (varCPr > 0)
                                {
                                    foreach (string varRt in varRts)
                                    {
                                        message = MBString.ConvertToStringArray(varRt);
                                        // A row is kept if the quarter sum, the current amount or
                                        // the year-to-date amount is non-zero. The total prefers
                                        // tmcddd's ytdamt and otherwise uses the quarter sum. For
                                        // example, an amount of 12.50, ytdamt 0 and quarters of
                                        // 150 give 12.50 and 150.
                                        if (varAmt != 0 || MBString.Str_Num_Val(message[2]) != 0 || MBString.Str_Num_Val(message[3]) != 0)
                                        {
                                            varDed = varDed + 1;
                                            if (varDed <= tmc_Ded_Amt.GetUpperBound(0))
                                            {
                                                varOut = MBString.Str_Num_Val(message[1]);
                                                tmc_Ded_Nme[varDed] = MiddleMan.GetField(conPtr, "payded", "clcnme", varOut.ToString(), "recnum");
                                                tmc_Ded_Amt[varDed] = MBString.Str_Num_Val(message[2]);
                                                if (MBString.Str_Num_Val(message[3]) != 0)
                                                {
                                                    tmc_Ded_Tot[varDed] = MBString.Str_Num_Val(message[3]);
                                                }
                                                else
                                                {
                                                    tmc_Ded_Tot[varDed] = varAmt;
                                                }
                                            }
                                        }
                                    }
                                    // Once tmcddd rows exist, the fallback below is skipped. The
                                    // fallback adds a line with a current amount of 0 and the
                                    // quarter sum as total only when no tmcddd row was found and
                                    // the quarters are non-zero.
                                    continue;
                                }
                                if (varAmt != 0)
                                {
                                    varDed = varDed + 1;
                                    if (varDed <= tmc_Ded_Amt.GetUpperBound(0))
                                    {
                                        varOut = MBString.Str_Num_Val(qtdData[5]);
                                        tmc_Ded_Nme[varDed] = MiddleMan.GetField(conPtr, "payded", "clcnme", varOut.ToString(), "recnum");
                                        tmc_Ded_Amt[varDed] = 0;
                                        tmc_Ded_Tot[varDed] = varAmt;
                                    }
                                }
                            }
                        }
                    }

                    rptControls.ReportUtilities.Rpt_Usg_Str(conPtr, fieldList, RptLns[1], recordData, ref strError, ref lstPge0, ref rptControls.GlobalValues.RptHdr);
                    rptControls.ReportUtilities.Rpt_Usg_Str(conPtr, fieldList, RptLns[2], recordData, ref strError, ref lstPge0, ref rptControls.GlobalValues.RptHdr);

                    // Each row pairs group slot i with deduction slot i. A row is printed if any
                    // figure other than Reg_Sum is non-zero, so empty slots and hours-only slots
                    // are left out.
                    for (int i = 1; i <= tmc_Grp_Ptr.GetUpperBound(0); i++)
                    {
                        Tmc_Dta[1] = tmc_Grp_Nme[i];
                        Tmc_Dta[2] = MBString.Str_Fmt_Num(tmc_Grp_Reg_Sum[i], 0);
                        Tmc_Dta[3] = defTypeAbbs[tmc_Grp_Ptr[i]];
                        Tmc_Dta[4] = MBString.Str_Fmt_Num(tmc_Grp_OT_Sum[i], 0);
                        Tmc_Dta[5] = MBString.Str_Fmt_Num(tmc_Grp_Reg_Tot[i], 0);
                        Tmc_Dta[6] = MBString.Str_Fmt_Num(tmc_Grp_OT_Tot[i], 0);
                        Tmc_Dta[7] = tmc_Ded_Nme[i];
                        Tmc_Dta[8] = MBString.Str_Fmt_Cur(tmc_Ded_Amt[i]);
                        Tmc_Dta[9] = MBString.Str_Fmt_Num(tmc_Ded_Tot[i], 0);
                        if (Math.Abs(Convert.ToDouble(tmc_Grp_OT_Sum[i])) > 0 || Math.Abs(Convert.ToDouble(tmc_Grp_Reg_Tot[i])) > 0 || Math.Abs(Convert.ToDouble(tmc_Grp_OT_Tot[i])) > 0 || Math.Abs(Convert.ToDouble(tmc_Ded_Amt[i])) > 0 || Math.Abs(Convert.ToDouble(tmc_Ded_Tot[i])) > 0)
                        {
                            // AltPrn goes in as true. If Rpt_Usg_Str hands it back false while
                            // more than one slot remains after i, a single "** other deductions"
                            // line is printed and no further rows are laid out.
                            AltPrn = true;
                            rptControls.ReportUtilities.Rpt_Usg_Str(conPtr, "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*ytdhrs,paygrp*chkwge,paygrp*ytdwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], Tmc_Dta, ref strError, ref lstPge0, ref rptControls.GlobalValues.RptHdr, ref AltPrn);
                            if (!AltPrn && tmc_Grp_Ptr.GetUpperBound(0) - i > 1)
                            {
                                otherDeductionsData[7] = "** other deductions";
                                bool altp = true;
                                rptControls.ReportUtilities.Rpt_Usg_Str(conPtr, "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*ytdhrs,paygrp*chkwge,paygrp*ytdwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], otherDeductionsData, ref strError, ref lstPge0, ref rptControls.GlobalValues.RptHdr, ref altp);
                                break;
                            }
                        }
                    }

                    // Slot 5 is the check number padded to six digits between C marks, so "123"
                    // becomes "C000123C". Seven or more characters are wrapped unpadded, and an
                    // empty number gives six zeros.
                    if (rptControls.GlobalValues.VarDta[1].Length < 7)
                    {
                        rptControls.GlobalValues.VarDta[5] = "C" + new string('0', (6 - rptControls.GlobalValues.VarDta[1].Length)) + rptControls.GlobalValues.VarDta[1] + "C";
                    }
                    else
                    {
                        rptControls.GlobalValues.VarDta[5] = "C" + rptControls.GlobalValues.VarDta[1] + "C";
                    }

                    // Slot 6 is the check amount padded to ten characters between B marks, so 250
                    // becomes "B0000000250B". Text longer than ten characters gives a negative
                    // count, which makes the string constructor throw.
                    rptControls.GlobalValues.VarDta[6] = "B" + new string('0', (10 - MBString.Str_Num_Val(recordData[checkIndex]).ToString().Trim().Length)) + MBString.Str_Num_Val(recordData[checkIndex]).ToString().Trim() + "B";

                    // In direct-deposit mode the amount fields are filled with stars so that no
                    // amount is shown on the form.
                    if (IsDirectDeposit)
                    { // masks the check amount fields for a direct deposit printing operation
                        rptControls.GlobalValues.VarDta[3] = new string('*', 12);
                        rptControls.GlobalValues.VarDta[4] = new string('*', 12);
                        rptControls.GlobalValues.VarDta[8] = new string('*', 12);
                        rptControls.GlobalValues.VarDta[7] = "Non-negotiable";
                    }
                    else
                    {
                        // A zero check amount prints 0 with **VOID** in the starred fields.
                        // Otherwise slot 3 takes the currency-formatted amount from Str_Fmt_Cur.
                        if (MBString.Str_Num_Val(recordData[checkIndex]) == 0)
                        {
                            rptControls.GlobalValues.VarDta[3] = "0";
                            rptControls.GlobalValues.VarDta[4] = "**VOID**";
                            rptControls.GlobalValues.VarDta[8] = "**VOID**";
                        }
                        else
                        {
                            string nper = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(recordData[checkIndex]));
                            rptControls.GlobalValues.VarDta[3] = nper;
                            rptControls.GlobalValues.VarDta[4] = new string('*', 12 - (nper.Length - 3)) + "$" + nper;
                            rptControls.GlobalValues.VarDta[8] = "*" + nper;
                        }
                        rptControls.GlobalValues.VarDta[4] = new string('*', 12);
                        rptControls.GlobalValues.VarDta[8] = new string('*', 12);
                        rptControls.GlobalValues.VarDta[7] = "Non-negotiable";
                    }

                    // Slots 10 to 13 take the masked account numbers from ddpnet rows idxnum 1 to
                    // 4 for this record. Chequewriter reads the eftact column and all other
                    // editions read actnum.
                    for (int i = 1; i <= 4; i++)
                    {
                        var findVariables = new Dictionary<string, string>();
                        findVariables.Add("recnum", MBString.Str_Num_Val(recordData[index]).ToString());
                        findVariables.Add("idxnum", i.ToString());
                        string SQLDDPNET_ACCOUNT_FIELD = "actnum";
                        if (isChequeWriter)
                        {
                            SQLDDPNET_ACCOUNT_FIELD = "eftact";
                        }
                        rptControls.GlobalValues.VarDta[9 + i] = MBString.GetMaskedAccountNumber(MiddleMan.GetField(conPtr, "ddpnet", SQLDDPNET_ACCOUNT_FIELD, findVariables));
                    }
                    // Emits the completed page using the record's fields and the VarDta values set
                    // above.
                    rptControls.ReportUtilities.Rpt_New_Pge(conPtr, ref strError, true, rptControls.GlobalValues.PagNbr, ref rptControls.GlobalValues.DspPgn);

                    // The page state and recordData are reset so nothing carries into the next
                    // record.
                    lstPge0 = 0;
                    recordData = new string[recordData.GetUpperBound(0) + 1];

                    recordPointer++;

                    // Works out the next check number. After a reused number it continues from
                    // prevNum + 1; otherwise it adds 1 to the current number, so "1005" gives
                    // 1006. After the last record, ChkAsg stays as it is if already set, or else
                    // takes the last number printed.
                    if (employeeNumberToEmail == 0)
                    {
                        if (recordPointer < TotalRecords.Count)
                        {
                            recordData = MBString.ConvertToStringArray(TotalRecords[recordPointer]);
                            if (prevNum.Length > 0)
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(prevNum) + 1;
                                rptControls.GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString().Trim();
                            }
                            else
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(rptControls.GlobalValues.VarDta[1]) + 1;
                                rptControls.GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                            }
                        }
                        else if (GlobalConstants.ChkAsg == 0)
                        {
                            GlobalConstants.ChkAsg = MBString.Str_Num_Val(rptControls.GlobalValues.VarDta[1]);
                        }

                        // Only printer output adds the record to the pool, so screen previews do
                        // not reserve numbers. The ContainsKey check comes first because
                        // Dictionary.Add throws on a duplicate key.
                        if (rptControls.GlobalValues.IsPrinterOutput)
                        {
                            if (!_directDepositChecks.ContainsKey(pay_hst[varPrc]))
                            {
                                _directDepositChecks.Add(pay_hst[varPrc], nam_sno[varPrc]);
                            }
                        }
                    }
                    else
                    {
                        // Email mode ends the report for this single record and then prints it to
                        // a PDF instead of the screen or printer.
                        rptControls.ReportUtilities.Rpt_End_Rpt(conPtr, ref strError);

                        PrintDocument prt_Do = PrinterSetup.GetDocument();
                        // StandardPrintController prints without the progress dialog that
                        // PrintDocument shows by default.
                        prt_Do.PrintController = new StandardPrintController();
                        prt_Do.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";

                        string socialSecurityNumber = MiddleMan.GetField(conPtr, "employ", "socsec", employeeNumberToEmail.ToString(), "recnum");

                        // Dashes are removed and then only the tail is kept: from index 5 for
                        // Contractor and from index 6 for Chequewriter, so "123-45-6789" gives
                        // "6789" or "789". Other editions keep the whole value. Fewer characters
                        // than the start index would make Substring throw.
                        if (socialSecurityNumber.Length > 0)
                        {
                            socialSecurityNumber = socialSecurityNumber.Replace(@"-", "");

                            // keep only the trailing characters of the number
                            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                            {
                                socialSecurityNumber = socialSecurityNumber.Substring(5);
                            }
                            else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Chequewriter)
                            {
                                socialSecurityNumber = socialSecurityNumber.Substring(6);
                            }

                        }

                        prt_Do.PrintPage += new PrintPageEventHandler(rptControls.ReportUtilities.PrintAllPages);
                        // PrintAllPages reads IsPrinterOutput, so it is set before printing, and
                        // it stays true after this method returns.
                        rptControls.GlobalValues.IsPrinterOutput = true;//need for call to the print all pages process
                        rptControls.GlobalValues.RptPgn = 0;

                        string tempPDFPath = string.Empty;
                        string employeeFirstName = MiddleMan.GetField(conPtr, "employ", "fulfst", employeeNumberToEmail.ToString(), "recnum");
                        string employeeCompanyName = MiddleMan.GetField(conPtr, "cmpany", "cmpnme", "", "");
                        // The temporary PDF path is built from the display date in slot 9, the
                        // employee's first name and the company name.
                        tempPDFPath = BuildTempPDFFile(rptControls.GlobalValues.VarDta[9], employeeFirstName, employeeCompanyName);

                        PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                        PrinterSetup.AmyuniDriversInitialize("PDF", rptControls.GlobalValues.RptFnm, rptControls.GlobalValues.RepTtl, tempPDFPath, socialSecurityNumber);
                        prt_Do.Print();

                        // The path is kept in the class-level list
                        // _directDepositEmailStubFilePaths.
                        _directDepositEmailStubFilePaths.Add(tempPDFPath);

                        // get info needed for email
                        string serviceAccount;
                        bool usesCredentials;
                        // The service account and whether credentials are used both come from
                        // GetDirectDepositEmailMessage, and both are passed unchanged into the
                        // single email built below.
                        serviceAccount = GetDirectDepositEmailMessage(conPtr, out usesCredentials);

                        List<EmailData> emailsToSend = new List<EmailData>();
                        emailsToSend.Add(CreateEmail(rptControls.GlobalValues.VarDta[9], employeeFirstName, employeeCompanyName, tempPDFPath, GetDirectDepositEmail(conPtr, employeeNumberToEmail), serviceAccount, usesCredentials));

                        // send email, or halt
                        if (!SentEmail(emailsToSend))
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }

                        // assign the record to the pool of dd checks
                        if (!_directDepositChecks.ContainsKey(pay_hst[varPrc]))
                        {
                            _directDepositChecks.Add(pay_hst[varPrc], nam_sno[varPrc]);
                            return;
                        }
                    }
                }

                // Only print mode closes the report here, since email mode already called
                // Rpt_End_Rpt for its record.
                if (employeeNumberToEmail == 0)
                {
                    // finish the report
                    rptControls.ReportUtilities.Rpt_End_Rpt(conPtr, ref strError);
                }
            }
        }

    }
}
