/*
 * Prints direct-deposit stubs, one page per pay record, either as a batch to the printer or
 * screen, or as a single PDF that is mailed to one employee. It extends GlobalValues.RptSql with
 * filters for the employee, for whether the record already carries a check number, and for the
 * chosen sort order. For each record it then collects grouped hours, deduction totals and masked
 * account numbers into GlobalValues and the report lines before starting a new page. Check numbers
 * are assigned in sequence and stored per record in _directDepositChecks, which batch runs read to
 * reuse numbers and email runs read to skip records already sent. Every early exit sets
 * PrintingStopLight.IsRed so the caller stops.
 */
using CheckDD;
using Microsoft.Office.Interop.Excel;
using PelraRo.Licensing.Helper;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.Payroll.BenefitManager;
using ZalriRix.MasterBuilder.Forms.Payroll.TimeCards;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.SnapShotManager;
using ZalriRix.StringUtilities;
using ZalriRix.TimeoutUtilities;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        public static void Rpt05020437(string[] RptLns, decimal employeeNumberToEmail, String checkNumber, String checkDate, List<decimal> employeesExcludePrint, string formattedCheckDate)
        {
            using (NorveTor.SQL.Connection lcnn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // RptCk1 == 1 selects the void reprint mode. In that mode only records that
                // already have a check number are read, and each stub shows that record's own
                // number and date instead of a new sequence.
                Boolean IsVoidChecks = (GlobalValues.RptCk1 == 1);
                string sqlStr;
                int i;
                string CrtPfx = "";
                string CrtSfx = "";
                string CheckTotalWritten = "";
                bool gotDetail = false;
                int pageY = 0;
                string deductionTotal;
                string txtPyr;
                int txtSta;
                int CntPgn = 0;

                // TmpHdr is indexed 1 to 3 by system pay type, matching the "systyp Between 1 And
                // 3" filter in the hours query; slot 0 stays null. TgtHdr carries one detail row's
                // eight display fields in slots 1 to 8.
                string[] TgtHdr = new string[21];
                string[] TmpHdr = new string[5];
                for (i = 1; i < 4; i++)
                {
                    TmpHdr[i] = Payroll.GetDefaultPayTypeAbbreviation(lcnn, i);
                }

                // VarDta has one slot for each name in VarLst plus slot 0, which is never filled
                // here. Slots 1 and 2 hold the check number and date, slots 3 to 8 the amount and
                // MICR-style strings, 9 the display date, and 10 to 13 the four account numbers.
                GlobalValues.VarDta = new string[14];
                for (int ind = 0; ind < GlobalValues.VarDta.Length; ind++)
                {
                    GlobalValues.VarDta[ind] = string.Empty;
                }
                string[] OthHdr = new string[10];
                GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],SplAmt[*],Check21Amt[*],ChqFmt[*]," +
                                        "DirectDepositAccountNumber1[*],DirectDepositAccountNumber2[*],DirectDepositAccountNumber3[*],DirectDepositAccountNumber4[*]";
                int TotWrn = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
                int LndFld = ReportManager.ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                int SavHgt = GlobalValues.ObjDta[LndFld].Height - GlobalValues.ObjDta[LndFld].Top - TotWrn;
                var ChkChqInf = (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada) ? "cheque" : "check";

                // Screen output asks for the starting number and date through the
                // CheckPrintingVariables form, which is expected to fill VarDta[1] and VarDta[2].
                // Printer output takes them from the arguments instead. Void reprints skip the
                // prompt because every record supplies its own values.
                if (!GlobalValues.IsPrinterOutput)
                {
                    if (!IsVoidChecks)
                    {
                        GlobalConstants.ChkAsg = 0;
                        GlobalConstants.ShwPayAct = 0;
                        CheckPrintingVariables.DefInstance.IsDirectDepsit = true;
                        FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);
                        // The form signals a cancel by leaving the literal "Cancel" in slot 1.
                        // Slot 1 is cleared so the marker does not leak into the next run.
                        if (GlobalValues.VarDta[1] == "Cancel")
                        {
                            GlobalValues.VarDta[1] = "";
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "")
                        {
                            MBMessageBox.mbMsgBox("Starting " + ChkChqInf + " number and " + ChkChqInf + " date are required!");
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                }
                else
                {
                    GlobalValues.VarDta[1] = checkNumber;
                    GlobalValues.VarDta[2] = checkDate;
                    GlobalValues.VarDta[9] = formattedCheckDate;
                }
                decimal d;
                // Normalises the entered check number to digits only. The "#" custom format rounds
                // away any fraction and renders zero as an empty string, so an entry of 0 leaves
                // slot 1 empty.
                d = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                GlobalValues.VarDta[1] = d.ToString("###############");

                sqlStr = GlobalValues.RptSql;
                // A positive employee number switches the method into single-employee email mode.
                // In that mode only that employee's records are read.
                if (employeeNumberToEmail > 0)
                {
                    sqlStr = sqlStr + " And payrec.empnum = " + employeeNumberToEmail;
                }

                // The stored check number '0000 ' marks a record that has not yet had a check
                // assigned. Normal runs take only those records; void reprints take every other
                // record.
                if (IsVoidChecks)
                {
                    sqlStr += " And payrec.chknum != '0000 ' ";
                }
                else
                {
                    sqlStr += " And payrec.chknum = '0000 ' ";
                }

                // RptOpt 1 sorts by record number, 2 by employee name, and 3 by the paypst column
                // and then the name. Any other value leaves the rows unordered.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        {
                            sqlStr += " order by payrec.recnum";
                            break;
                        }
                    case 2:
                        {
                            sqlStr += " order by employ.lstnme,employ.fstnme,payrec.recnum";
                            break;
                        }
                    case 3:
                        {
                            sqlStr += " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
                            break;
                        }
                }
                RowData Rs;
                Rs = DataAccess.MiddleMan_Extensions.ReadData(lcnn, sqlStr, false, out string GlbFld, false);
                List<string> msRs = Rs.GetFieldData();
                int RecCnt = msRs.Count;
                // Counts the fields in the comma-separated GlbFld list, and GlbDta is sized so the
                // fields can be addressed from index 1. For example, "a,b,c" gives nFlds 3 and an
                // array of length 4.
                int nFlds = MBString.Str_Ins_Cnt(GlbFld, ",") + 1;
                string[] GlbDta = new string[nFlds + 1];
                int dedtyp = 0, hrstyp = 0, pertyp = 0, chknum = 0, chkdte = 0;
                // Vfy_Pyr_Chk resolves the positions of the needed columns inside GlbFld into
                // dedtyp, hrstyp, pertyp, chknum and chkdte, and returns -1 to abort. Later code
                // reads GlbDta[hrstyp] as the employee number and GlbDta[dedtyp] as the pay record
                // number in its queries.
                if (Vfy_Pyr_Chk(GlbFld, ref dedtyp, ref hrstyp, ref pertyp, ref chknum, ref chkdte) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                if (RecCnt == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Reminder message with the number of copies and the check date
                if (employeeNumberToEmail == 0 && !IsVoidChecks)
                {
                    string addtnlToUpdatedChkInfoPrntdrReminderMsg = string.Empty;
                    string addtnlChkDteInfoPrntdrReminderMsg = string.Empty;

                    if (!GlobalValues.IsPrinterOutput)
                    {
                        addtnlToUpdatedChkInfoPrntdrReminderMsg = "Reminder: Printing to screen will not update " + ChkChqInf + " numbers!";
                        addtnlChkDteInfoPrntdrReminderMsg = GlobalConstants.CrtLnf + "First " + ChkChqInf + " form: " + GlobalValues.VarDta[1];
                    }

                    // The copy count subtracts the excluded employees from the record count, so 20
                    // records with 3 exclusions announce 17 copies. The dialog is shown with style
                    // 65, and choosing Cancel stops the print before any page is produced.
                    if (MBMessageBox.mbMsgBox("Reminder: " + (RecCnt - employeesExcludePrint.Count) + " " + ChkChqInf + " copies will be printed." +
                    GlobalConstants.CrtLnf + addtnlChkDteInfoPrntdrReminderMsg +
                    GlobalConstants.CrtLnf + "Date on " + ChkChqInf + "(s): " +
                        GlobalValues.VarDta[9] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + addtnlToUpdatedChkInfoPrntdrReminderMsg, 65) ==
                         MBMessageBox.mbCancel)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }
                // Bid and directDepositData are indexed from 1 by CntPgn, the count of stubs
                // actually produced. They pair each record number with the check number printed
                // for it, and are sized for the case where no record is skipped.
                decimal[] Bid = new decimal[RecCnt + 1];
                string[] directDepositData = new string[RecCnt + 1];
                GlobalValues.GlbFld = GlbFld;
                Boolean isCanadianProduct = (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada);
                // The pryear value from dbprps decides later whether quarter totals are read from
                // the live tables or from the snapshot schema. Checks dated in an earlier year use
                // the snapshot.
                int prevpryear = (int)MBString.Str_Num_Val(MiddleMan.GetField(lcnn, "dbprps", "pryear", "", ""));
                i = 0;
                while (i < msRs.Count)
                {
                    GlbDta = MBString.ConvertToStringArray(msRs[i]);
                    // DoEvents lets the UI process a stop request between records. The stop light
                    // is tested right after, so a cancel takes effect before the next stub starts.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    string lastPrintedCheckNumber = string.Empty;
                    if (employeeNumberToEmail == 0)
                    {
                        // In batch mode, employees listed in employeesExcludePrint are passed over
                        // without producing a page or consuming a check number.
                        if (employeesExcludePrint.Contains(MBString.Str_Num_Val(GlbDta[hrstyp])))
                        {
                            pageY = 0;
                            GlbDta = new string[GlbDta.GetUpperBound(0) + 1];
                            i++;
                            continue;
                        }
                        if (!IsVoidChecks)
                        {
                            // reuse the check number of employees already in the DirectDepositChecks dictionary
                            string checkNumberForEmployee = string.Empty;
                            // When this pay record already has a stored check number, the stub
                            // reprints with that number. GetLastPrintedCheckNumber is saved so
                            // that the next record can continue the sequence from there instead of
                            // from the reused number.
                            _directDepositChecks.TryGetValue(MBString.Str_Num_Val(GlbDta[dedtyp]), out checkNumberForEmployee);
                            if (checkNumberForEmployee != null && checkNumberForEmployee.Length > 0)
                            {
                                lastPrintedCheckNumber = GetLastPrintedCheckNumber();
                                GlobalValues.VarDta[1] = checkNumberForEmployee;
                            }
                        }
                    }
                    else
                    {
                        // skip employees already in the DirectDepositChecks dictionary
                        if (_directDepositChecks.ContainsKey(MBString.Str_Num_Val(GlbDta[dedtyp])))
                        {
                            pageY = 0;
                            GlbDta = new string[GlbDta.GetUpperBound(0) + 1];
                            i++;
                            ReportUtilities.ResetReportFile();
                            continue;
                        }
                    }

                    if (IsVoidChecks)
                    {
                        GlobalValues.VarDta[1] = GlbDta[chknum];
                        GlobalValues.VarDta[2] = GlbDta[chkdte];
                        GlobalValues.VarDta[9] = GlobalValues.VarDta[2];

                        // For the Canadian edition the check date is reformatted as
                        // day/month/year. VarDta[9] keeps the stored form because it is copied
                        // before the reformatting.
                        if (isCanadianProduct && MBDate.MbIsDate(GlobalValues.VarDta[2]))
                        {
                            DateTime dt = MBDate.Parse(GlobalValues.VarDta[2]);
                            GlobalValues.VarDta[2] = dt.ToString("dd/MM/yyyy");
                        }
                    }

                    CntPgn++;
                    // decimal.Parse is used on the record-number column, so that column must hold
                    // a plain number for the stub to be produced.
                    Bid[CntPgn] = decimal.Parse(GlbDta[dedtyp]);
                    directDepositData[CntPgn] = GlobalValues.VarDta[1];
                    GlobalValues.GlbDta = new string[GlbDta.GetUpperBound(0) + 1];

                    // The copy into GlobalValues.GlbDta starts at index 1, matching the one-based
                    // field layout used throughout, so slot 0 stays null.
                    for (int z = 1; z <= GlbDta.GetUpperBound(0); z++)
                    {
                        GlobalValues.GlbDta[z] = GlbDta[z];
                    }

                    sqlStr = "payrec.netpay";
                    // Sums the net pay of this employee's earlier records with status 2 or 3, up
                    // to and including the current record number (RecNum < current + 1).
                    string pastSQL = "Select " + sqlStr +
                                     " From PayRec Where EmpNum = " +
                                     MBString.Str_Num_Val(GlbDta[hrstyp]) + " And RecNum < " +
                                     (MBString.Str_Num_Val(GlbDta[dedtyp]) + 1) +
                                     " And Payrec.Status Between 2 and 3";
                    string[] pastRs = new string[3];
                    RowData pastData;
                    pastData = DataAccess.MiddleMan_Extensions.ReadData(lcnn, pastSQL);
                    List<string> pastMsRs = pastData.GetFieldData();
                    int pastRecCnt = pastMsRs.Count;
                    decimal YTDbase = decimal.Parse("0");
                    if (pastRecCnt > 0)
                    {
                        foreach (string pastMsRecord in pastMsRs)
                        {
                            pastRs = MBString.ConvertToStringArray(pastMsRecord);
                            YTDbase = YTDbase + MBString.Str_Num_Val(pastRs[1]);
                        }
                    }
                    sqlStr = "tmcdln.paygrp,paytyp.systyp,payrec.recnum,tmcdln.hrswrk,tmcdln.payrte";
                    // Selects the time-card lines for this record that have a system pay type from
                    // 1 to 3. Rpt_Whr_Rpt may add a pay-period condition through CrtSfx. The
                    // ordering by pay group, rate and type is what lets the loop below merge
                    // consecutive lines.
                    string hrsSQL = "Select " + sqlStr +
                                    " From tmcdln,payrec,paytyp,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum, " +
                                    "tmcdln Inner Join paytyp On tmcdln.paytyp = paytyp.recnum Where payrec.empnum = " +
                                    MBString.Str_Num_Val(GlbDta[hrstyp]) + " And tmcdln.recnum = " +
                                    MBString.Str_Num_Val(GlbDta[dedtyp]) +
                                    " And payrec.status Between 2 and 3 And paytyp.systyp Between 1 And 3";
                    ReportManager.ReportUtilities.Rpt_Whr_Rpt(lcnn, "payrec.payprd", ref CrtSfx);
                    if (CrtSfx != "")
                    {
                        hrsSQL = hrsSQL + " And " + CrtSfx;
                    }
                    hrsSQL = hrsSQL + " Order By tmcdln.paygrp, tmcdln.payrte, paytyp.systyp";

                    string[] hoursRs = new string[6];
                    RowData hoursData;
                    hoursData = DataAccess.MiddleMan_Extensions.ReadData(lcnn, hrsSQL);
                    List<string> hrsmsRs = hoursData.GetFieldData();
                    int hoursRecCnt = hrsmsRs.Count;

                    // The hour and deduction arrays are filled from index 1 and start with 40
                    // usable slots. The hours loop grows them when needed; the deduction loop does
                    // not.
                    int[] hrSta = new int[41];
                    string[] hrPce = new string[41];
                    decimal[] hrHrs = new decimal[41];
                    decimal[] hrAmt = new decimal[41];
                    decimal[] hrYTD = new decimal[41];
                    string[] hrInc = new string[41];
                    decimal[] hrCht = new decimal[41];
                    decimal[] hrCyr = new decimal[41];
                    txtSta = 0;
                    decimal payGroup;
                    decimal nextPayGroup;
                    int sysType;
                    int nextSysType;
                    decimal payRate;
                    decimal nextPayRate;
                    // Consecutive lines with the same pay group, rate and system type are merged
                    // into one slot. Hours are summed, the amount adds hours times rate, and the
                    // rate itself is kept in hrYTD. For example, lines of 8 and 4 hours at rate 20
                    // in one group give one slot with 12 hours and an amount of 240.
                    if (hoursRecCnt > 0)
                    {
                        int hrindex = 0;
                        while (hrindex < hrsmsRs.Count)
                        {
                            hoursRs = MBString.ConvertToStringArray(hrsmsRs[hrindex]);
                            txtSta = txtSta + 1;
                            if (txtSta > hrSta.GetUpperBound(0))
                            {
                                Array.Resize(ref hrSta, txtSta + 1);
                                Array.Resize(ref hrPce, txtSta + 1);
                                Array.Resize(ref hrHrs, txtSta + 1);
                                Array.Resize(ref hrAmt, txtSta + 1);
                                Array.Resize(ref hrYTD, txtSta + 1);
                                Array.Resize(ref hrInc, txtSta + 1);
                                Array.Resize(ref hrCht, txtSta + 1);
                                Array.Resize(ref hrCyr, txtSta + 1);
                            }
                            payGroup = MBString.Str_Num_Val(hoursRs[1]);
                            hrPce[txtSta] = MiddleMan.GetField(lcnn, "paygrp", "grpnme", payGroup.ToString(), "recnum");
                            nextPayGroup = payGroup;
                            sysType = (int)MBString.Str_Num_Val(hoursRs[2]);
                            payRate = MBString.Str_Num_Val(hoursRs[5]);
                            nextPayRate = payRate;
                            nextSysType = sysType;
                            hrSta[txtSta] = sysType;
                            hrYTD[txtSta] = payRate;
                            while (nextPayGroup == payGroup && (nextPayRate == payRate && nextSysType == sysType))
                            {
                                hrHrs[txtSta] += MBString.Str_Num_Val(hoursRs[4]);
                                hrAmt[txtSta] += MBString.Str_Num_Val(hoursRs[4]) * MBString.Str_Num_Val(hoursRs[5]);
                                hrindex++;
                                // Once the last line has been consumed, the next group, type and
                                // rate are set to -1 so the inner loop ends. The outer loop then
                                // sees hrindex equal to the count and stops as well.
                                if (hrindex == hrsmsRs.Count)
                                {
                                    nextPayGroup = -1;
                                    nextSysType = -1;
                                    nextPayRate = -1;
                                }
                                else
                                {
                                    hoursRs = MBString.ConvertToStringArray(hrsmsRs[hrindex]);
                                    nextPayGroup = MBString.Str_Num_Val(hoursRs[1]);
                                    nextSysType = (int)MBString.Str_Num_Val(hoursRs[2]);
                                    nextPayRate = MBString.Str_Num_Val(hoursRs[5]);
                                }
                            }
                        }
                    }

                    // Deduction slots restart at index 1 and share row numbers with the hour
                    // slots. Each printed detail row can therefore pair one earnings entry with
                    // one deduction entry.
                    txtSta = 0;
                    txtPyr = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum";
                    RowData fdhRs = new RowData();
                    int currentPayrollYear = MBDate.GetYearValue(GlbDta[chkdte]);
                    // When the check's year is earlier than the company payroll year, the quarter
                    // totals come from the snapshot copy of empqtd for that year. Otherwise they
                    // come from the live empqtd. In both cases only deductions with dspchk = 1 are
                    // included.
                    if (currentPayrollYear < prevpryear)
                    {
                        sqlStr = "Select Distinct " + txtPyr +
                            " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [payded].[dspchk] = 1 And [empqtd].[recnum] = " +
                            MBString.Str_Num_Val(GlbDta[hrstyp]) + " And [empqtd].[payrollyear] = " + currentPayrollYear + " Order By [empqtd].[clcnum]";
                        fdhRs = DataAccess.MiddleMan.ReadData_FromSnapShot_NoSecurity(lcnn, sqlStr, txtPyr);
                    }
                    else
                    {
                        sqlStr = "Select " + txtPyr +
                            " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 And empqtd.recnum = " + MBString.Str_Num_Val(GlbDta[hrstyp]) + " order by empqtd.clcnum";
                        fdhRs = DataAccess.MiddleMan_Extensions.ReadData(lcnn, sqlStr);
                    }

                    string[] fdhArr = new string[6];
                    List<string> fdhmsRs = fdhRs.GetFieldData();
                    int filteredDataRecCnt = fdhmsRs.Count;

                    if (filteredDataRecCnt > 0)
                    {
                        foreach (string filteredDataRecord in fdhmsRs)
                        {
                            fdhArr = MBString.ConvertToStringArray(filteredDataRecord);
                            // Once txtSta passes the last slot, further deductions are still
                            // queried but no longer stored, so at most as many deductions as there
                            // are slots appear on the stub.
                            if (txtSta <= hrCyr.GetUpperBound(0))
                            {
                                decimal dedAmtYtd;
                                decimal deductionNumber;
                                dedAmtYtd = 0;
                                // The year-to-date amount is the sum of the four quarter columns.
                                // The current record's own tmcddd amount is looked up separately.
                                dedAmtYtd = MBString.Str_Num_Val(fdhArr[1]);
                                dedAmtYtd = dedAmtYtd + MBString.Str_Num_Val(fdhArr[2]);
                                dedAmtYtd = dedAmtYtd + MBString.Str_Num_Val(fdhArr[3]);
                                dedAmtYtd = dedAmtYtd + MBString.Str_Num_Val(fdhArr[4]);
                                deductionTotal = "tmcddd.clcnum,tmcddd.amount,tmcddd.ytdamt";
                                string deductionSQL = "Select " + deductionTotal +
                                                      " From tmcddd Where tmcddd.clcnum = " +
                                                      MBString.Str_Num_Val(fdhArr[5]) +
                                                      " And tmcddd.recnum = " +
                                                      MBString.Str_Num_Val(GlbDta[dedtyp]) +
                                                      " And (tmcddd.amount <> 0 Or tmcddd.ytdamt <> 0)";
                                string[] tmcddRs = new string[4];

                                bool useApostropheIfNecessary = true;
                                RowData tmcdData = DataAccess.MiddleMan_Extensions.ReadData(lcnn, deductionSQL, false, useApostropheIfNecessary);
                                List<string> tmcdmsRs = tmcdData.GetFieldData();
                                int tmcdRecCnt = tmcdmsRs.Count;
                                if (tmcdRecCnt > 0)
                                {
                                    foreach (string tmcdRecord in tmcdmsRs)
                                    {
                                        tmcddRs = MBString.ConvertToStringArray(tmcdRecord);
                                        // A deduction line gets a slot if any of the quarter sum,
                                        // the current amount or the stored year-to-date amount is
                                        // non-zero. Its year-to-date column prefers tmcddd.ytdamt
                                        // and falls back to the quarter sum when that is zero.
                                        if (dedAmtYtd != 0 || MBString.Str_Num_Val(tmcddRs[2]) != 0 || MBString.Str_Num_Val(tmcddRs[3]) != 0)
                                        {
                                            txtSta = txtSta + 1;
                                            if (txtSta <= hrCyr.GetUpperBound(0))
                                            {
                                                deductionNumber = MBString.Str_Num_Val(tmcddRs[1]);
                                                hrInc[txtSta] = MiddleMan.GetField(lcnn, "payded", "clcnme", deductionNumber.ToString(), "recnum");
                                                hrCht[txtSta] = MBString.Str_Num_Val(tmcddRs[2]);
                                                if (MBString.Str_Num_Val(tmcddRs[3]) != 0)
                                                {
                                                    hrCyr[txtSta] = MBString.Str_Num_Val(tmcddRs[3]);
                                                }
                                                else
                                                {
                                                    hrCyr[txtSta] = dedAmtYtd;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With no tmcddd line for this record, the deduction is still
                                    // listed with a zero current amount when the quarter sum is
                                    // non-zero. Its name is taken from the calculation number in
                                    // the quarter row.
                                    if (dedAmtYtd != 0)
                                    {
                                        txtSta = txtSta + 1;
                                        if (txtSta <= hrCyr.GetUpperBound(0))
                                        {
                                            deductionNumber = MBString.Str_Num_Val(fdhArr[5]);
                                            hrInc[txtSta] = MiddleMan.GetField(lcnn, "payded", "clcnme", deductionNumber.ToString(), "recnum");
                                            hrCht[txtSta] = default;
                                            hrCyr[txtSta] = dedAmtYtd;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // RptLns[1] and RptLns[2] are emitted with the record's fields before the
                    // detail rows. RptLns[3] is the template for each detail row.
                    ReportManager.ReportUtilities.Rpt_Usg_Str(lcnn, GlbFld, RptLns[1], GlbDta, ref CrtPfx, ref pageY, ref GlobalValues.RptHdr);
                    ReportManager.ReportUtilities.Rpt_Usg_Str(lcnn, GlbFld, RptLns[2], GlbDta, ref CrtPfx, ref pageY, ref GlobalValues.RptHdr);

                    bool hourRangeAreVisible = false;
                    for (int row = 1; row <= hrSta.GetUpperBound(0); row++)
                    {
                        TgtHdr[1] = hrPce[row];
                        TgtHdr[2] = MBString.Str_Fmt_Num(hrHrs[row], 0);
                        // hrSta holds the system type 1 to 3 for earnings slots. A row that holds
                        // only a deduction has 0 there and picks up the empty TmpHdr[0].
                        TgtHdr[3] = TmpHdr[hrSta[row]];
                        TgtHdr[4] = MBString.Str_Fmt_Num(hrYTD[row], 0);
                        TgtHdr[5] = MBString.Str_Fmt_Num(hrAmt[row], 0);
                        TgtHdr[6] = hrInc[row];
                        TgtHdr[7] = MBString.Str_Fmt_Cur(hrCht[row]);
                        TgtHdr[8] = MBString.Str_Fmt_Num(hrCyr[row], 0);
                        // A row is printed only when its earnings amount, current deduction or
                        // year-to-date deduction is non-zero, so slots that were never filled are
                        // passed over.
                        if (Math.Abs((double)hrAmt[row]) > 0 || Math.Abs((double)hrCht[row]) > 0 || Math.Abs((double)hrCyr[row]) > 0)
                        {
                            gotDetail = true;
                            ReportManager.ReportUtilities.Rpt_Usg_Str(lcnn,
                                "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*payrte,paygrp*chkwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], TgtHdr, ref CrtPfx, ref pageY,
                                ref GlobalValues.RptHdr, ref gotDetail);
                            // Rpt_Usg_Str hands back gotDetail through its ref argument. When it
                            // comes back false and more than one row is still left, a single "**
                            // other deductions" line is printed in place of the remaining rows and
                            // the loop ends.
                            if (!gotDetail && hrSta.GetUpperBound(0) - row > 1)
                            {
                                OthHdr[6] = "** other deductions";
                                hourRangeAreVisible = true;
                                ReportManager.ReportUtilities.Rpt_Usg_Str(lcnn,
                                   "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*payrte,paygrp*chkwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], OthHdr, ref CrtPfx, ref pageY,
                                    ref GlobalValues.RptHdr, ref hourRangeAreVisible);
                                break;
                            }
                        }
                    }

                    // Builds the check-number string wrapped in "C" characters, zero-padded to six
                    // digits when shorter than seven. For example, "123" becomes "C000123C" and
                    // "1234567" becomes "C1234567C".
                    if (GlobalValues.VarDta[1].Length < 7)
                    {
                        GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
                    }
                    else
                    {
                        GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
                    }

                    // Wraps the value in the pertyp column in "B" characters, left-padded with
                    // zeros to ten characters.
                    GlobalValues.VarDta[6] = "B" + new string('0', 10 - MBString.Str_Num_Val(GlbDta[pertyp]).ToString().Trim().Length) + MBString.Str_Num_Val(GlbDta[pertyp]).ToString().Trim() + "B";
                    if (IsVoidChecks)
                    {
                        // Void reprints mask the amount fields with twelve asterisks and mark the
                        // stub Non-negotiable.
                        GlobalValues.VarDta[3] = new string('*', 12);
                        GlobalValues.VarDta[4] = new string('*', 12);
                        GlobalValues.VarDta[8] = new string('*', 12);
                        GlobalValues.VarDta[7] = "Non-negotiable";
                    }
                    else
                    {
                        // A zero amount in the pertyp column shows "0" and "**VOID**". Otherwise
                        // the formatted currency goes into slot 3, with asterisk-padded and
                        // asterisk-prefixed forms in slots 4 and 8.
                        if (MBString.Str_Num_Val(GlbDta[pertyp]) == 0)
                        {
                            GlobalValues.VarDta[3] = "0";
                            GlobalValues.VarDta[4] = "**VOID**";
                            GlobalValues.VarDta[8] = "**VOID**";
                        }
                        else
                        {
                            CheckTotalWritten = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(GlbDta[pertyp]));
                            GlobalValues.VarDta[3] = CheckTotalWritten;
                            GlobalValues.VarDta[4] = new string('*', 12 - (CheckTotalWritten.Length - 3)) + "$" + CheckTotalWritten;
                            GlobalValues.VarDta[8] = "*" + CheckTotalWritten;
                        }
                        // These assignments replace slots 4 and 8 set just above, so every
                        // non-void stub also shows twelve asterisks there and is marked
                        // Non-negotiable, while slot 3 keeps the amount.
                        GlobalValues.VarDta[4] = new string('*', 12);
                        GlobalValues.VarDta[8] = new string('*', 12);
                        GlobalValues.VarDta[7] = "Non-negotiable";
                    }

                    // Looks up the four direct-deposit accounts in ddpnet by record number and
                    // index 1 to 4, reading eftact for the Canadian edition and actnum otherwise.
                    // Each result is masked before it goes into slots 10 to 13.
                    for (int idx = 1; idx <= 4; idx++)
                    {
                        Dictionary<string, string> searchParameters = new Dictionary<string, string>();
                        searchParameters.Add("recnum", MBString.Str_Num_Val(GlbDta[dedtyp]).ToString());
                        searchParameters.Add("idxnum", idx.ToString());
                        string actnumfld = "actnum";
                        if (isCanadianProduct)
                        {
                            actnumfld = "eftact";
                        }
                        GlobalValues.VarDta[9 + idx] = MBString.GetMaskedAccountNumber(MiddleMan.GetField(lcnn, "ddpnet", actnumfld, searchParameters));
                    }

                    // Closes this record's page. pageY and GlbDta are then reset so the next
                    // record starts from an empty layout.
                    ReportUtilities.Rpt_New_Pge(lcnn, ref CrtPfx, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    pageY = 0;
                    GlbDta = new string[GlbDta.GetUpperBound(0) + 1];
                    i++;
                    if (employeeNumberToEmail == 0)
                    {
                        if (i < msRs.Count)
                        {
                            GlbDta = MBString.ConvertToStringArray(msRs[i]);

                            // Prepares the next check number. After a reused number, the next
                            // record continues from the last printed number plus one; otherwise it
                            // is the current number plus one. For example, stub 1005 is followed
                            // by 1006.
                            if (lastPrintedCheckNumber.Length > 0)
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(lastPrintedCheckNumber) + 1;
                                GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString().Trim();
                            }
                            else
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
                                GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                            }
                        }
                        else
                        {
                            // After the final record, ChkAsg is set to the last number used unless
                            // the sequence already advanced it, so the stored value reflects where
                            // numbering ended.
                            if (GlobalConstants.ChkAsg == 0)
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                            }
                        }
                        // Only printer runs record the number printed for this record. Screen
                        // previews therefore never cause later runs to reuse or skip a record.
                        if (GlobalValues.IsPrinterOutput && !_directDepositChecks.ContainsKey(Bid[CntPgn]))
                        {
                            _directDepositChecks.Add(Bid[CntPgn], directDepositData[CntPgn]);
                        }
                    }
                    else
                    {
                        // Email mode finishes the report for this one record and prints it through
                        // the PDF export printer rather than to the screen.
                        ReportManager.ReportUtilities.Rpt_End_Rpt(lcnn, ref CrtPfx);

                        PrintDocument myPrintDocument;
                        myPrintDocument = PrinterSetup.GetDocument();
                        myPrintDocument.PrintController = new StandardPrintController(); // prevents printer status dialog display on screen.
                        myPrintDocument.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";

                        // last digits of the employee's social security number for the pdf
                        string socialSecurityDigits = MiddleMan.GetField(lcnn, "employ", "socsec", employeeNumberToEmail.ToString(), "recnum");
                        // Dashes are removed, and the edition decides how many leading characters
                        // are dropped: five for the United States and six for Canada. A nine-digit
                        // value therefore keeps its last four or last three digits. The result is
                        // passed to the PDF driver together with the file name.
                        if (socialSecurityDigits.Length > 0)
                        {
                            socialSecurityDigits = socialSecurityDigits.Replace("-", "");
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                socialSecurityDigits = socialSecurityDigits.Substring(5);
                            }
                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                socialSecurityDigits = socialSecurityDigits.Substring(6);
                            }
                        }
                        myPrintDocument.PrintPage += ReportUtilities.PrintAllPages;
                        // Output is switched to printer mode and the page counter reset before
                        // printing. PrintAllPages handles each page of the generated report.
                        GlobalValues.IsPrinterOutput = true;
                        GlobalValues.RptPgn = 0;

                        // get employeeName and companyName for file name.
                        string employeeName = MiddleMan.GetField(lcnn, "employ", "fulfst", employeeNumberToEmail.ToString(), "recnum");
                        string companyName = MiddleMan.GetField(lcnn, "cmpany", "cmpnme", "", "");

                        string fileName = BuildTempPDFFile(GlobalValues.VarDta[9], employeeName, companyName);
                        PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                        PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, fileName, socialSecurityDigits);
                        myPrintDocument.Print();

                        // The PDF path is added to _directDepositEmailStubFilePaths, and the mail
                        // is built from the check date, employee and company names, and the
                        // employee's direct-deposit address.
                        _directDepositEmailStubFilePaths.Add(fileName);

                        bool emailReplyTo;
                        string emailSubject = GetDirectDepositEmailMessage(lcnn, out emailReplyTo);
                        var emailData = new List<EmailData>
                        {
                           PayrollReports.CreateEmail(GlobalValues.VarDta[9], employeeName, companyName, fileName, GetDirectDepositEmail(lcnn, employeeNumberToEmail), emailSubject, emailReplyTo)
                        };

                        // The pdf is printed so send the email
                        if (!SentEmail(emailData))
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        // After a successful send the record is stored and the method returns, so
                        // each email-mode call mails at most one stub.
                        if (!_directDepositChecks.ContainsKey(Bid[CntPgn]))
                        {
                            _directDepositChecks.Add(Bid[CntPgn], directDepositData[CntPgn]);
                            return;
                        }
                    }
                }
                // Batch runs close the report once after the last record; email mode has already
                // closed it for the single stub.
                if (employeeNumberToEmail == 0)
                {
                    ReportManager.ReportUtilities.Rpt_End_Rpt(lcnn, ref CrtPfx);
                }
            }
        }
    }
}
