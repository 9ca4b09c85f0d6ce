/*
 * Prints pay stubs for the payroll records selected by GlobalValues.RptSql. It runs either as a
 * batch sent to printer or screen, or, when employeeNumberToEmail is set, as a PDF emailed to that
 * one employee. The check number and date come from the CheckPrintingVariables form, from the
 * parameters when printing, or from each row when GlobalValues.RptCk1 is 1. Each row fills the
 * shared VarDta and GlbDta arrays and emits RptLns lines in turn: the stub body, a two-column
 * deduction section built from quarter totals, the labor lines, then a page break. The
 * _directDepositChecks dictionary, keyed by payroll record number, carries check numbers between
 * calls: printed batches add to it, screen batches reuse its numbers, and the email path skips
 * records already in it before adding the one it sends.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        public static void Rpt05020443(string[] RptLns, decimal employeeNumberToEmail, string checkNumber, string checkDate, List<decimal> employeesExcludePrint, string formattedCheckDate)
        {
            // One connection serves every query below and is disposed on every return path,
            // including the early exits.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // When PyrRpt is true (RptCk1 equal to 1), the query takes records that already
                // carry a check number and prints masked, non-negotiable copies. Otherwise it
                // takes only records whose chknum is '0000 ' and numbers them here.
                bool PyrRpt = GlobalValues.RptCk1 == 1;
                string TxtAmt = "";
                bool StubFirstOccurent = false;
                string StbDed = "";
                string StbTyp = "";
                int TypIdx = 0;
                string StbYtd = "";
                string StbCd1 = "";
                decimal TstAmt = 0;
                decimal YtdAmt = 0;
                int RecCnt = 0;
                string[] XDta = null;
                int GrsPay = 0;
                int QtdPyr = 0;
                int PytCrn = 0;
                string SqLrun = "";
                string TemDta = "";
                string TxtSql = "";
                string TxtSel = "";
                int PayPer = 0;
                int DedCde = 0;
                int DedTyp = 0;
                int ChkCnt = 0;

                // VarDta is rebuilt with 14 empty slots. Slot 0 is unused, and slots 1 to 13 line
                // up in order with the 13 names in VarLst: slot 1 is ChkNum, slot 9 is ChqFmt, and
                // slots 10 to 13 are the four direct deposit account numbers.
                GlobalValues.VarDta = new string[14];
                for (int i = 0; i < GlobalValues.VarDta.Length; i++)
                {
                    GlobalValues.VarDta[i] = string.Empty;
                }
                RowData LstRun;

                string[] ChkLns = new string[9];
                string[] TmpLns;
                string[] KeyDta;
                decimal[] EftChk;
                string[] ChkNbr;
                int PryRcn = 0;

                GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],SplAmt[*],Check21Amt[*],ChqFmt[*],";
                GlobalValues.VarLst += "DirectDepositAccountNumber1[*],DirectDepositAccountNumber2[*],DirectDepositAccountNumber3[*],DirectDepositAccountNumber4[*]";

                int ReminderDistnaceFromPrintableArea = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
                int RecPos = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                int FreSpc = GlobalValues.ObjDta[RecPos].Height - GlobalValues.ObjDta[RecPos].Top - ReminderDistnaceFromPrintableArea;

                // Only the wording of messages changes with the edition.
                string Chekwrd = "check";
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    Chekwrd = "cheque";
                }

                // ChkAsg starts at 0 so that the last-row test further down can tell whether a
                // number was already assigned during this run.
                GlobalConstants.ChkAsg = 0;
                // For screen output outside PyrRpt, the starting number and date are read back
                // from VarDta[1] and VarDta[2] after the form is shown. "Cancel" or a blank number
                // or date turns PrintingStopLight red and stops. For printer output the caller
                // supplies all three values, with VarDta[9] used later in the confirmation text
                // and the PDF name.
                if (!GlobalValues.IsPrinterOutput)
                {
                    if (!PyrRpt)
                    {
                        GlobalConstants.ShwPayAct = 0;
                        CheckPrintingVariables.DefInstance.IsDirectDepsit = true;
                        FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);
                        if (GlobalValues.VarDta[1] == "Cancel")
                        {
                            GlobalValues.VarDta[1] = "";
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "")
                        {
                            MBMessageBox.mbMsgBox("Starting " + Chekwrd + " number and " + Chekwrd + " date are required!");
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

                // Formatting with '#' placeholders keeps only the whole number, so "00125" becomes
                // "125". A zero value formats to an empty string.
                decimal TmpNum = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                GlobalValues.VarDta[1] = TmpNum.ToString("###############");

                TxtSql = GlobalValues.RptSql;

                // Email mode narrows the query to the one employee number.
                if (employeeNumberToEmail > 0)
                {
                    TxtSql += " And payrec.empnum = " + employeeNumberToEmail.ToString();
                }

                // chknum is compared with the literal '0000 ', trailing space included, to
                // separate numbered from unnumbered records.
                if (PyrRpt)
                {
                    TxtSql += " " + "And payrec.chknum != '0000 '" + " ";
                }
                else
                {
                    TxtSql += " " + "And payrec.chknum = '0000 '" + " ";
                }

                // RptOpt picks the sort: 1 by record number, 2 by last then first name, 3 by
                // paypst then name. Any other value adds no order clause.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        TxtSql += " " + "order by payrec.recnum" + "";
                        break;
                    case 2:
                        TxtSql += " " + "order by employ.lstnme,employ.fstnme,payrec.recnum" + "";
                        break;
                    case 3:
                        TxtSql += " " + "order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum" + "";
                        break;
                }

                // ReadData also returns TxtSel, the comma-separated list of selected fields, which
                // is passed along with every row to the report calls.
                RowData PyrRun = MiddleMan_Extensions.ReadData(connection, TxtSql, false, out TxtSel, false, false);
                List<string> PyrDta = PyrRun.GetFieldData();
                RecCnt = PyrDta.Count;
                // Fields are counted as commas plus one, so "a,b,c" gives 3. TmpLns gets one extra
                // slot because rows are indexed from 1.
                int FldCnt = MBString.Str_Ins_Cnt(TxtSel, ",") + 1;
                TmpLns = new string[FldCnt + 1];
                int DedPos = 0;
                int StrPos = 0;
                int NetPos = 0;
                // Vfy_Pyr_Chk fills the five column positions used below from TxtSel, and a result
                // of -1 stops printing; this check runs even when no rows came back. The DedPos
                // column is matched against employeesExcludePrint and empqtd.recnum. The NetPos
                // column keys tmcddd, ddpnet, tmcdln and the dictionary.
                if (Vfy_Pyr_Chk(TxtSel, ref NetPos, ref DedPos, ref GrsPay, ref StrPos, ref PayPer) == -1)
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
                // The confirmation appears only for unnumbered batches. Its count leaves out
                // excluded employees, so 12 rows with 2 excluded announce 10 copies. Screen output
                // adds the first number and a warning line, and cancelling stops printing.
                if (employeeNumberToEmail == 0
                    && !PyrRpt)
                {
                    string tempStringVar1 = "";
                    string tempStringVar2 = "";
                    if (!GlobalValues.IsPrinterOutput)
                    {
                        tempStringVar1 = "Reminder: Printing to screen will not update " + Chekwrd + " numbers!";
                        tempStringVar2 = GlobalConstants.CrtLnf + "First " + Chekwrd + " form: " + GlobalValues.VarDta[1];
                    }
                    if (MBMessageBox.mbMsgBox("Reminder: " + (RecCnt - employeesExcludePrint.Count).ToString() + " " + Chekwrd + " copies will be printed." + GlobalConstants.CrtLnf +
                        tempStringVar2 + GlobalConstants.CrtLnf + "Date on " + Chekwrd + "(s): " + GlobalValues.VarDta[9] + GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf + tempStringVar1, 65) == MBMessageBox.mbCancel)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }
                // EftChk and ChkNbr are 1-based with room for every row, but they are filled only
                // for printed stubs, in ChkCnt order.
                EftChk = new decimal[RecCnt + 1];
                ChkNbr = new string[RecCnt + 1];
                GlobalValues.GlbFld = TxtSel;
                bool IsCanada = GateKeeper.GetProductEdition() == ProductEdition.Canada;
                // pryear from dbprps decides, per stub, whether quarter totals come from the live
                // tables or from the snapshot schema.
                int Canyr = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));

                int PyrIdx = 0;
                while (PyrIdx < PyrDta.Count)
                {
                    TmpLns = MBString.ConvertToStringArray(PyrDta[PyrIdx]);
                    // DoEvents lets pending UI messages run between stubs, so a stop that turns
                    // PrintingStopLight red ends the loop. That return skips Rpt_End_Rpt.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    string NewChk = "";
                    if (employeeNumberToEmail == 0)
                    {
                        // An excluded employee gets the same resets as a printed stub but never
                        // reaches the numbering step, so no check number is used up.
                        if (employeesExcludePrint.Contains(MBString.Str_Num_Val(TmpLns[DedPos]))) // checks if this employee should be excluded from printing or not.
                        {
                            DedCde = 0;
                            TmpLns = new string[(TmpLns.GetUpperBound(0) + 1)];
                            PyrIdx++;
                            continue;
                        }
                        // In an unnumbered batch, a record already in _directDepositChecks reuses
                        // its stored number. NewChk keeps the last printed number so that
                        // numbering resumes after it.
                        if (!PyrRpt)
                        {
                            string empDirectRecCheckNumber = string.Empty;
                            // TryGetValue leaves the out value null for a missing key, which is
                            // why the null test comes before the length test.
                            _directDepositChecks.TryGetValue(MBString.Str_Num_Val(TmpLns[NetPos]), out empDirectRecCheckNumber);
                            if (empDirectRecCheckNumber != null && empDirectRecCheckNumber.Length > 0)
                            {
                                NewChk = GetLastPrintedCheckNumber();
                                GlobalValues.VarDta[1] = empDirectRecCheckNumber;
                            }
                        }
                    }
                    else if (_directDepositChecks.ContainsKey(MBString.Str_Num_Val(TmpLns[NetPos])))
                    {
                        DedCde = 0;
                        TmpLns = new string[(TmpLns.GetUpperBound(0) + 1)];
                        PyrIdx++;
                        ReportUtilities.ResetReportFile();
                        continue;
                    }

                    // PyrRpt takes the number and date from the row itself. VarDta[9] keeps the
                    // raw date, and the Canadian edition rewrites slot 2 as dd/MM/yyyy when it
                    // parses as a date.
                    if (PyrRpt)
                    {
                        GlobalValues.VarDta[1] = TmpLns[StrPos];
                        GlobalValues.VarDta[2] = TmpLns[PayPer];
                        GlobalValues.VarDta[9] = GlobalValues.VarDta[2];
                        if (IsCanada && MBDate.MbIsDate(GlobalValues.VarDta[2]))
                        {
                            DateTime x = MBDate.Parse(GlobalValues.VarDta[2]);
                            GlobalValues.VarDta[2] = x.ToString("dd/MM/yyyy");
                        }
                    }
                    // ChkCnt counts printed stubs. This stub's payroll record number and check
                    // number are stored under it for the dictionary update at the end of the
                    // iteration.
                    ChkCnt++;
                    EftChk[ChkCnt] = decimal.Parse(TmpLns[NetPos]);
                    ChkNbr[ChkCnt] = GlobalValues.VarDta[1];

                    // GlbDta copies the row from index 1 and leaves slot 0 null, matching the
                    // 1-based row layout.
                    GlobalValues.GlbDta = new string[TmpLns.GetUpperBound(0) + 1];
                    for (int i = 1; i <= TmpLns.GetUpperBound(0); i++)
                    {
                        GlobalValues.GlbDta[i] = TmpLns[i];
                    }

                    // Slot 5 is the number padded to six digits between "C" markers, so "125"
                    // gives "C000125C". Numbers of seven or more digits are used unpadded.
                    if (GlobalValues.VarDta[1].Length < 7)
                    {
                        GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
                    }
                    else
                    {
                        GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
                    }
                    // Slot 6 pads the text of the GrsPay amount to ten characters between "B"
                    // markers; an amount whose text has 7 characters gets three leading zeros.
                    GlobalValues.VarDta[6] = "B" + new string('0', 10 - MBString.Str_Num_Val(TmpLns[GrsPay]).ToString().Trim().Length) + MBString.Str_Num_Val(TmpLns[GrsPay]).ToString().Trim() + "B";

                    // PyrRpt masks slots 3, 4 and 8. Otherwise slot 3 holds the formatted amount,
                    // or "0" when the amount is zero.
                    if (PyrRpt)
                    {
                        GlobalValues.VarDta[3] = new string('*', 12);
                        GlobalValues.VarDta[4] = new string('*', 12);
                        GlobalValues.VarDta[8] = new string('*', 12);
                        GlobalValues.VarDta[7] = "Non-negotiable";
                    }
                    else
                    {
                        if (MBString.Str_Num_Val(TmpLns[GrsPay]) == 0)
                        {
                            GlobalValues.VarDta[3] = "0";
                            GlobalValues.VarDta[4] = "**VOID**";
                            GlobalValues.VarDta[8] = "**VOID**";
                        }
                        else
                        {
                            TxtAmt = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(TmpLns[GrsPay]));
                            GlobalValues.VarDta[3] = TxtAmt;
                            GlobalValues.VarDta[4] = new string('*', 12 - (TxtAmt.Length - 3)) + "$" + TxtAmt;
                            GlobalValues.VarDta[8] = "*" + TxtAmt;
                        }
                        // These two lines overwrite the slot 4 and slot 8 values set just above,
                        // so both modes end with twelve asterisks there and "Non-negotiable" in
                        // slot 7.
                        GlobalValues.VarDta[4] = new string('*', 12);
                        GlobalValues.VarDta[8] = new string('*', 12);
                        GlobalValues.VarDta[7] = "Non-negotiable";
                    }

                    // Slots 10 to 13 receive masked account numbers from ddpnet, looked up by this
                    // payroll record and index 1 to 4. The Canadian edition reads eftact instead
                    // of actnum.
                    for (int i = 1; i <= 4; i++)
                    {
                        Dictionary<string, string> whereClause = new Dictionary<string, string>();
                        whereClause.Add("recnum", MBString.Str_Num_Val(TmpLns[NetPos]).ToString());
                        whereClause.Add("idxnum", i.ToString());
                        string eftActFieldName = "actnum"; // Default for payroll version
                        if (IsCanada)
                        {
                            eftActFieldName = "eftact";
                        }
                        GlobalValues.VarDta[9 + i] = MBString.GetMaskedAccountNumber(MiddleMan.GetField(connection, "ddpnet", eftActFieldName, whereClause));
                    }

                    // Page counters restart at 1 for each stub.
                    GlobalValues.DspPgn = 1;
                    GlobalValues.PagNbr = 1;
                    GlobalValues.PagRpc = 1;

                    // RptLns[1] prints the stub body from this row. TemDta and DedCde pass by
                    // reference through every report call for the stub.
                    ReportUtilities.Rpt_Usg_Str(connection, TxtSel, RptLns[1], TmpLns, ref TemDta, ref DedCde, ref GlobalValues.RptHdr);
                    // TxtSql is reused here as the quarter field list, and its six fields land in
                    // KeyDta[1] to KeyDta[6].
                    TxtSql = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum,payded.clctyp";
                    KeyDta = new string[7];
                    LstRun = new RowData();
                    PryRcn = MBDate.GetYearValue(TmpLns[PayPer]);
                    string QtdSql;
                    // A pay period year below pryear reads the snapshot tables filtered by
                    // payrollyear; for example, a pay date one year before pryear reads the
                    // snapshot. Otherwise the live tables are read. Both paths keep only
                    // calculations with dspchk = 1 for the DedPos value.
                    if (PryRcn < Canyr)
                    {
                        QtdSql = "Select " + TxtSql + " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] " +
                            "Where [payded].[dspchk] = 1 And [empqtd].[recnum] = " + MBString.Str_Num_Val(TmpLns[DedPos]).ToString() + " And [empqtd].[payrollyear] = " + PryRcn.ToString() +
                            " Order By [empqtd].[clcnum]";
                        LstRun = MiddleMan.ReadData_FromSnapShot_NoSecurity(connection, QtdSql, TxtSql);
                    }
                    else
                    {
                        QtdSql = "Select " + TxtSql + " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 " +
                            "And empqtd.recnum = " + MBString.Str_Num_Val(TmpLns[DedPos]).ToString() + " order by empqtd.clcnum";
                        LstRun = MiddleMan_Extensions.ReadData(connection, QtdSql);
                    }
                    List<string> LstCtl = LstRun.GetFieldData();
                    QtdPyr = LstCtl.Count;
                    TstAmt = 0;
                    YtdAmt = 0;
                    TypIdx = 0;
                    // The deduction section and its RptLns[2] header appear only when quarter rows
                    // exist. TstAmt, YtdAmt and TypIdx restart for each stub.
                    if (QtdPyr > 0)
                    {
                        ReportUtilities.Rpt_Usg_Str(connection, TxtSel, RptLns[2], TmpLns, ref TemDta, ref DedCde, ref GlobalValues.RptHdr);
                        string[] StbLin = new string[QtdPyr + 1];
                        foreach (string LstHld in LstCtl)
                        {
                            KeyDta = MBString.ConvertToStringArray(LstHld);
                            // TstAmt, the sum of the four quarter columns, becomes the YTD figure
                            // whenever tmcddd gives no non-zero ytdamt.
                            TstAmt = MBString.Str_Num_Val(KeyDta[1]) + MBString.Str_Num_Val(KeyDta[2]) + MBString.Str_Num_Val(KeyDta[3]) + MBString.Str_Num_Val(KeyDta[4]);
                            string StbFld = "payded.recnum,payded.clctyp,tmcddd.amount,tmcddd.ytdamt";
                            // This reads the tmcddd rows for this calculation on this payroll
                            // record, limited to non-zero amount or ytdamt.
                            SqLrun = "Select " + StbFld + " from tmcddd,payded,tmcddd inner join payded on tmcddd.clcnum = payded.recnum where payded.recnum = " +
                                MBString.Str_Num_Val(KeyDta[5]).ToString() + " And tmcddd.recnum = " + MBString.Str_Num_Val(TmpLns[NetPos]).ToString() + " And (tmcddd.amount <> 0 Or tmcddd.ytdamt <> 0)";
                            string[] StbTmp = new string[5];
                            RowData StbRun = MiddleMan_Extensions.ReadData(connection, SqLrun);
                            List<string> StbHld = StbRun.GetFieldData();
                            PytCrn = StbHld.Count;
                            if (PytCrn > 0)
                            {
                                foreach (string StbDat in StbHld)
                                {
                                    StbTmp = MBString.ConvertToStringArray(StbDat);
                                    YtdAmt = MBString.Str_Num_Val(StbTmp[4]);
                                    if (MBString.Str_Num_Val(StbTmp[3]) != 0 || YtdAmt != 0 || TstAmt != 0)
                                    {
                                        // Lines fill StbLin from index 1 in TypIdx order as name,
                                        // type label, current amount and YTD, separated by tabs.
                                        TypIdx++;
                                        if (YtdAmt != 0)
                                        {
                                            StbYtd = MBString.Str_Fmt_Cur(YtdAmt);
                                        }
                                        else
                                        {
                                            StbYtd = MBString.Str_Fmt_Cur(TstAmt);
                                        }
                                        StbDed = MiddleMan.GetField(connection, "payded", "clcnme", StbTmp[1], "recnum");
                                        DedTyp = (int)MBString.Str_Num_Val(StbTmp[2]);
                                        // clctyp values 1 to 5 map to labels. Any other value
                                        // keeps the label left from the previous line.
                                        switch (DedTyp)
                                        {
                                            case 1: { StbTyp = "Ded"; break; }
                                            case 2: { StbTyp = "Add"; break; }
                                            case 3: { StbTyp = "Acc"; break; }
                                            case 4: { StbTyp = "A/D"; break; }
                                            case 5: { StbTyp = "Hrs"; break; }
                                        }
                                        StbLin[TypIdx] = StbDed + "\t" + StbTyp + "\t" + StbTmp[3] + "\t" + StbYtd;
                                    }
                                }
                            }
                            else
                            {
                                // With no current row, a non-zero quarter sum still yields a line:
                                // the current amount shows as 0.00 and the type comes from the
                                // quarter row.
                                if (TstAmt != 0)
                                {
                                    TypIdx++;
                                    StbYtd = MBString.Str_Fmt_Cur(TstAmt);
                                    StbDed = MiddleMan.GetField(connection, "payded", "clcnme", KeyDta[5], "recnum");
                                    DedTyp = (int)MBString.Str_Num_Val(KeyDta[6]);
                                    switch (DedTyp)
                                    {
                                        case 1: { StbTyp = "Ded"; break; }
                                        case 2: { StbTyp = "Add"; break; }
                                        case 3: { StbTyp = "Acc"; break; }
                                        case 4: { StbTyp = "A/D"; break; }
                                        case 5: { StbTyp = "Hrs"; break; }
                                    }
                                    StbLin[TypIdx] = StbDed + "\t" + StbTyp + "\t0.00\t" + StbYtd;
                                }
                            }
                        }
                        if (TypIdx % 2 != 0)  // Pad an odd count so the lines split evenly into two columns
                        {
                            TypIdx++;
                            // With QtdPyr 3 and three lines, StbLin has length 4. The pad goes to
                            // index 4, so the array first grows to length 5.
                            if (StbLin.Length <= TypIdx + 1)
                            {
                                Array.Resize(ref StbLin, TypIdx + 1);
                            }
                            StbLin[TypIdx] = "\t\t\t\t";
                        }
                        // The first four names describe the left column (name, type, amount, YTD)
                        // and the last four the right column.
                        StbCd1 = "tmcddd*clcnme,payded*clctyp,tmcddd*amount,empqtd*ytd,tmcddd*clcnm2,payded*clcty2,tmcddd*amoun2,empqtd*yrttl";
                        int ActLst = 0;
                        // Trailing slots that are empty or hold a lone tab are cut off, so the
                        // upper bound becomes the last filled line. With no lines, ActLst stays 0
                        // and no row is printed.
                        for (int i = StbLin.GetUpperBound(0); i >= 1; i--)
                        {
                            if (!string.IsNullOrEmpty(StbLin[i]) && StbLin[i] != "\t")
                            {
                                ActLst = i;
                                break;
                            }
                        }
                        Array.Resize(ref StbLin, ActLst + 1);
                        // Row k pairs line k with line U/2+k, where U is the upper bound. Four
                        // lines give rows (1,3) and (2,4), so the first half forms the left column
                        // and the second half the right.
                        string[] recs = new string[StbLin.GetUpperBound(0) / 2 + 1];
                        for (int k = 1; k <= recs.GetUpperBound(0); k++)
                        {
                            if (StbLin.GetUpperBound(0) / 2 + k > StbLin.GetUpperBound(0))
                            {
                                recs[k] = StbLin[k];
                            }
                            else
                            {
                                recs[k] = StbLin[k] + "\t" + StbLin[StbLin.GetUpperBound(0) / 2 + k];
                            }
                        }
                        // Each row is split on tabs into WrkTmp[1] to WrkTmp[8] in StbCd1's order;
                        // Str_Nxt_Str consumes recs[picCount] by reference. RptLns[3] prints the
                        // row, with RptLns[2] passed as header text to Rpt_Wid_Orp.
                        for (int picCount = 1; picCount <= recs.GetUpperBound(0); picCount++)
                        {
                            string[] WrkTmp = new string[9];
                            for (int i = 1; i <= 8; i++)
                            {
                                WrkTmp[i] = MBString.Str_Nxt_Str(1, ref recs[picCount], "\t");
                            }
                            string WrkHdr = RptLns[2] + GlobalValues.CrtLnf;
                            ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, WrkHdr, ref TemDta, ref DedCde);
                            ReportUtilities.Rpt_Usg_Str(connection, StbCd1, RptLns[3], WrkTmp, ref TemDta, ref DedCde, ref GlobalValues.RptHdr, ref StubFirstOccurent);
                        }
                    }

                    // Labor lines come from tmcdln for this payroll record, joined to job,
                    // equipment, cost code and pay type names, in linnum order. The thirteen
                    // fields land in XDta[1] to XDta[13].
                    string LbrFld = "tmcdln.dtewrk,tmcdln.jobnum,actrec.jobnme,tmcdln.eqpnum,eqpmnt.eqpnme,tmcdln.cstcde,cstcde.cdenme,paytyp.typnme,tmcdln.payrte" +
                    ",tmcdln.pcerte,tmcdln.hrswrk,tmcdln.pieces,paytyp.systyp";
                    string LbrSql = "Select " + LbrFld + " from tmcdln,actrec,eqpmnt,cstcde,payrec,paytyp,systyp,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum" +
                    ",tmcdln inner join actrec on tmcdln.jobnum = actrec.recnum,tmcdln inner join eqpmnt on tmcdln.eqpnum = eqpmnt.recnum" +
                    ",tmcdln inner join cstcde on tmcdln.cstcde = cstcde.recnum,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum";
                    LbrSql = LbrSql + " Where tmcdln.recnum = " + EftChk[ChkCnt].ToString() + " Order By tmcdln.linnum";
                    RowData LbrRun = MiddleMan.ReadData(connection, LbrSql);
                    List<string> LbrLst = LbrRun.GetFieldData();
                    XDta = new string[14];
                    // The labor headers RptLns[4] to RptLns[6] print once, and only when labor
                    // lines exist.
                    if (LbrLst.Count > 0)
                    {
                        ReportUtilities.Rpt_Usg_Str(connection, TxtSel, RptLns[4], TmpLns, ref TemDta, ref DedCde, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, TxtSel, RptLns[5], TmpLns, ref TemDta, ref DedCde, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, TxtSel, RptLns[6], TmpLns, ref TemDta, ref DedCde, ref GlobalValues.RptHdr);
                    }
                    foreach (string ConLbr in LbrLst)
                    {
                        XDta = MBString.ConvertToStringArray(ConLbr);
                        // By the field list, TypHrs holds the job number (field 2), PriHrs the
                        // equipment number (4), EquHrs the cost code (6), HldHrs the pay rate (9)
                        // and PieCnt the hours worked (11).
                        decimal TypHrs = MBString.Str_Num_Val(XDta[2]);
                        decimal PriHrs = MBString.Str_Num_Val(XDta[4]);
                        decimal EquHrs = MBString.Str_Num_Val(XDta[6]);
                        decimal HldHrs = MBString.Str_Num_Val(XDta[9]);
                        decimal PieCnt = MBString.Str_Num_Val(XDta[11]);
                        ChkLns = new string[8];
                        ChkLns[1] = XDta[1];
                        // Column 2 shows "number - name" for the job, or for the equipment when
                        // the job number is not positive. Column 3 shows the cost code the same
                        // way.
                        if (TypHrs > 0)
                        {
                            ChkLns[2] = TypHrs.ToString() + " - " + XDta[3];
                        }
                        else
                        {
                            if (PriHrs > 0)
                            {
                                ChkLns[2] = PriHrs.ToString() + " - " + XDta[5];
                            }
                        }
                        if (EquHrs > 0)
                        {
                            ChkLns[3] = EquHrs.ToString() + " - " + XDta[7];
                        }
                        string PayCde = "";
                        decimal TypCde = MBString.Str_Num_Val(XDta[13]);

                        // systyp values 1 to 9 give a code in parentheses after the pay type name.
                        // Other values leave the parentheses empty, as in "Name ()".
                        if (TypCde == 1) { PayCde = "Reg"; }
                        else if (TypCde == 2) { PayCde = "Ovt"; }
                        else if (TypCde == 3) { PayCde = "Prm"; }
                        else if (TypCde == 4) { PayCde = "Sck"; }
                        else if (TypCde == 5) { PayCde = "Vac"; }
                        else if (TypCde == 6) { PayCde = "Hol"; }
                        else if (TypCde == 7) { PayCde = "Pce"; }
                        else if (TypCde == 8) { PayCde = "PDm"; }
                        else if (TypCde == 9) { PayCde = "Msc"; }

                        ChkLns[4] = XDta[8] + " (" + PayCde + ")";
                        // Column 5 is the formatted pay rate when positive, else pcerte as read.
                        // Column 6 is the formatted hours when non-zero, else the pieces value.
                        if (HldHrs > 0)
                        {
                            ChkLns[5] = MBString.Str_Fmt_Num(HldHrs);
                        }
                        else
                        {
                            ChkLns[5] = XDta[10];
                        }

                        if (PieCnt != 0)
                        {
                            ChkLns[6] = MBString.Str_Fmt_Num(PieCnt);
                        }
                        else
                        {
                            ChkLns[6] = XDta[12];
                        }
                        // RptLns[5] and RptLns[6] go in as header text, and RptLns[7] prints the
                        // six ChkLns values under the tmcdln* names.
                        string WrkHdr = RptLns[5] + GlobalValues.CrtLnf + RptLns[6] + GlobalValues.CrtLnf;
                        ReportUtilities.Rpt_Wid_Orp(connection, "5,6,7", RptLns, WrkHdr, ref TemDta, ref DedCde);
                        ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paydte,tmcdln*jobeqp,tmcdln*cstcde,tmcdln*paytyp,tmcdln*payrte,tmcdln*hrspcs", RptLns[7], ChkLns, ref TemDta, ref DedCde, ref GlobalValues.RptHdr);
                    }

                    // Each stub ends with its own page break.
                    ReportUtilities.Rpt_New_Pge(connection, ref TemDta, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    DedCde = 0;
                    TmpLns = new string[(TmpLns.GetUpperBound(0) + 1)];
                    PyrIdx++;

                    // Batch mode sets the number for the next row: after "1005" comes "1006", or
                    // the number after NewChk when this stub reused a stored number. In PyrRpt the
                    // next row's own number replaces it.
                    if (employeeNumberToEmail == 0)
                    {
                        if (PyrIdx < PyrDta.Count)
                        {
                            TmpLns = MBString.ConvertToStringArray(PyrDta[PyrIdx]);
                            if (NewChk.Length > 0)
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(NewChk) + 1;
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
                            GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                        }
                        // Printer output records this payroll record with its check number. Later
                        // screen batches reuse that number and the email path skips the record.
                        if (GlobalValues.IsPrinterOutput && !_directDepositChecks.ContainsKey(EftChk[ChkCnt]))
                        {
                            _directDepositChecks.Add(EftChk[ChkCnt], ChkNbr[ChkCnt]);
                        }
                    }
                    else
                    {
                        // The email path ends the report for this one stub here, prints it to a
                        // PDF file and mails it. The method returns after this stub whether the
                        // send succeeds or fails.
                        ReportUtilities.Rpt_End_Rpt(connection, ref TemDta);

                        PrintDocument objprintdocument = PrinterSetup.GetDocument();
                        // StandardPrintController prints without the Windows Forms progress
                        // dialog. Landscape applies when PrinterSetup.Orientation is "L".
                        objprintdocument.PrintController = new StandardPrintController();
                        objprintdocument.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";

                        // The socsec value, with hyphens removed, is cut to its trailing digits
                        // from index 5 for the Payroll edition or index 6 for Canada. Nine digits
                        // therefore keep four or three. The result goes to the PDF driver setup.
                        string empStubFilePath = MiddleMan.GetField(connection, "employ", "socsec", employeeNumberToEmail.ToString(), "recnum");
                        if (empStubFilePath.Length > 0)
                        {
                            empStubFilePath = empStubFilePath.Replace("-", "");
                            if (GateKeeper.GetProductEdition() == ProductEdition.Payroll)
                            {
                                empStubFilePath = empStubFilePath.Substring(5);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                empStubFilePath = empStubFilePath.Substring(6);
                            }
                        }

                        objprintdocument.PrintPage += new PrintPageEventHandler(ReportUtilities.PrintAllPages);
                        // IsPrinterOutput is switched on here and this method leaves it on. RptPgn
                        // restarts at 0 for the PDF print.
                        GlobalValues.IsPrinterOutput = true;
                        GlobalValues.RptPgn = 0;
                        string tempFilePath = string.Empty;
                        string empFirstName = MiddleMan.GetField(connection, "employ", "fulfst", employeeNumberToEmail.ToString(), "recnum");
                        string companyName = MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");
                        // The temp PDF name is built from date slot 9, the employee's first name
                        // and the company name.
                        tempFilePath = BuildTempPDFFile(GlobalValues.VarDta[9], empFirstName, companyName);

                        PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                        PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, tempFilePath, empStubFilePath);
                        objprintdocument.Print();

                        // Each emailed PDF path is kept in _directDepositEmailStubFilePaths.
                        _directDepositEmailStubFilePaths.Add(tempFilePath);

                        string bodyEmailMessage;
                        bool isHtml;
                        bodyEmailMessage = GetDirectDepositEmailMessage(connection, out isHtml);

                        List<EmailData> eData = new List<EmailData>();
                        eData.Add(CreateEmail(GlobalValues.VarDta[9], empFirstName, companyName, tempFilePath, GetDirectDepositEmail(connection, employeeNumberToEmail), bodyEmailMessage, isHtml));
                        // A failed send stops printing before the record is added, so a later call
                        // will find it absent and try again.
                        if (!SentEmail(eData))
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }

                        if (!_directDepositChecks.ContainsKey(EftChk[ChkCnt]))
                        {
                            _directDepositChecks.Add(EftChk[ChkCnt], ChkNbr[ChkCnt]);
                            return;
                        }
                    }
                }
                // Batch mode ends the report once after all rows. The email path ends its report
                // inside the loop, and the early returns skip this call.
                if (employeeNumberToEmail == 0)
                {
                    ReportUtilities.Rpt_End_Rpt(connection, ref TemDta);
                }
            }
        }
    }
}
