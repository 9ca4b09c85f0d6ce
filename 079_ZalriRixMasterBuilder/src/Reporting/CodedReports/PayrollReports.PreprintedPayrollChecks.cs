/*
 * Prints preprinted payroll checks (cheques in the Canadian edition) for the pay records returned
 * by the report query, one page per record, and can then post the printed numbers to the ledger.
 * Rpt05020431 runs in one of two modes, picked by GlobalValues.RptCk1: a reprint mode that takes
 * each record's stored number and date and stars out the amounts, or a new-check mode that asks
 * for a starting number, date and bank account, numbers the checks one after another and writes
 * the amount in words. For each record it gathers pay-group hours and wages and deduction amounts
 * into parallel slot arrays and renders them through the RptLns templates. The check values reach
 * the templates through GlobalValues.VarDta, and GlobalConstants.ChkAsg carries the last assigned
 * number. After printer output, the value of ChkAsg left by the PostChecks dialog decides whether
 * all, some or none of the numbers are written back inside a transaction.
 */
using System;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using System.Collections.Generic;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns holds the line templates: entries 1 and 2 are rendered once per record with that
        /// record's row, and entry 3 once for each pay-group or deduction slot on the stub.
        /// </summary>
        public static void Rpt05020431(string[] RptLns)
        {

            // A single connection serves every lookup in the loop and the posting transactions at
            // the end.
            using (var con = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // True selects reprint mode, which works on records that already carry a check
                // number; false prints new checks.
                var rptShw = GlobalValues.RptCk1 == 1;

                int I = 0;
                
                string ChkSeq = "", Mgr = "", AmtWrd = "";
                bool ChkFlg = false;
                int MpLen = 0;
                string OutStr = "";
                decimal ClcRcn;
                string Sql = "", Sql1 = "", Fld = "";
                decimal QtrTot;
                int TotQtd = 0;
                string Sql3 = "";
                int UsgCnt = 0;
                string Sql4 = "", Sql5 = "";
                decimal GrpRcn;
                decimal GrpWrk;
                int GrpCnt = 0;
                int SplWrk = 0;
                int SubWrk = 0;
                int SubNum = 0;
                string Str1 = "", Str2 = "";
                int RecFld = 0, EmpFld = 0, AmtFld = 0, ChkFld = 0, DteFld = 0;
                decimal actNum = 0;
                string accountDesc = "";

                // Slots 1 to 3 hold the default pay type abbreviation for system pay types 1 to 3,
                // and ITMP values index into them later. Slot 0 stays null, so a stub slot whose
                // ITMP is still 0 gets a null abbreviation.
                string[] tpt = new string[5];
                for (int i = 1; i < 4; i++)
                {
                    tpt[i] = ZalriRix.BusinessLogic.Payroll.GetDefaultPayTypeAbbreviation(con, i);
                }
                // Every slot is reset to "" so nothing from an earlier run is carried over. Slots
                // 1 to 13 are filled below in the same order as the names in VarLst: number, date,
                // total, asterisk total, the C-wrapped number, the B-wrapped amount, the words
                // line, the starred amount, the date again, and four deposit accounts.
                GlobalValues.VarDta = new string[14];
                for (int i = 0; i < GlobalValues.VarDta.Length; i++) GlobalValues.VarDta[i] = "";
                // Only WrkDta[7] is ever set, for the "other deductions" line; UsgTmp uses slots 1
                // to 9 as the stub columns.
                string[] WrkDta = new string[10];
                string[] UsgTmp = new string[21];

                GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],SplAmt[*],Check21Amt[*],ChqFmt[*],";
                GlobalValues.VarLst += "DirectDepositAccountNumber1[*],DirectDepositAccountNumber2[*],DirectDepositAccountNumber3[*],DirectDepositAccountNumber4[*]";

                int BtmMgn = 0;
                // The difference between the full page height and the printable height gives the
                // part of the page at the bottom that cannot be printed.
                BtmMgn = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());

                int WrtOut = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                int InrHgt = GlobalValues.ObjDta[WrtOut].Height - GlobalValues.ObjDta[WrtOut].Top - BtmMgn;

                string formName = "check";
                string formNameCapitalized = "Check";
                string accountType = "Checking";
                string formNameChecking = "checking";

                // The edition check only changes the wording used in messages, for example
                // "cheque" and "Chequing" instead of "check" and "Checking".
                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    formName = "cheque";
                    formNameCapitalized = "Cheque";
                    accountType = "Chequing";
                    formNameChecking = "chequing";
                }

                // ChkAsg starts at 0. The loop later sets it to the last assigned number, and the
                // PostChecks dialog can change it before posting.
                GlobalConstants.ChkAsg = 0;
                // In new-check mode, the CheckPrintingVariables dialog supplies VarDta[1]
                // (starting number), VarDta[2] (date) and DlgTxt (ledger account). If any of the
                // three is empty, printing stops.
                if (!rptShw)
                {
                    GlobalConstants.ShwPayAct = -1;
                    FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);
                    if (GlobalValues.VarDta[1] == "Cancel")
                    {
                        GlobalValues.VarDta[1] = "";
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "" || GlobalConstants.DlgTxt == "")
                    {
                        MBMessageBox.mbMsgBox(string.Concat("Starting ", formName, " number, ", formName, " date and ", formNameChecking, " account are required!"));
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // The account number is read from DlgTxt, and DlgTxt is then cleared.
                    actNum = MBString.Str_Num_Val(GlobalConstants.DlgTxt);
                    GlobalConstants.DlgTxt = "";
                    string actShtNme;
                    // The short name is used only in the confirmation text, which takes the form
                    // "<account number> - <short name>".
                    actShtNme = MiddleMan.GetField(con, "lgract", "shtnme", actNum.ToString(), "recnum");
                    accountDesc = actNum.ToString().Trim() + " - " + actShtNme;
                    decimal chkNum;
                    // Parsing the number and formatting it with "#" placeholders normalises it, so
                    // "00125" becomes "125" before it is printed and incremented.
                    chkNum = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                    GlobalValues.VarDta[1] = chkNum.ToString("###############");
                }
                // The placeholder chknum '0000 ' marks a record that has no check number yet.
                // Reprint mode selects records without it, and new-check mode selects records with
                // it.
                Sql = GlobalValues.RptSql;
                
                if (rptShw)
                {
                    Sql = Sql + " And payrec.chknum != '0000 ' ";
                }
                else
                {
                    Sql = Sql + " And payrec.chknum = '0000 ' ";
                }
                
                // RptOpt sorts by pay record (1), by employee name (2) or by pay position and then
                // name (3). Any other value adds no ORDER BY.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        Sql = Sql + " order by payrec.recnum";
                        break;
                    case 2:
                        Sql = Sql + " order by employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                    case 3:
                        Sql = Sql + " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                }

                // Returns a List of fields/values
                RowData data = MiddleMan_Extensions.ReadData(con, Sql, false, out Fld, false, false);
                // Each entry of fld is one result row as a delimited string, and CntTot is the
                // number of checks to print.
                List<string> fld = data.GetFieldData();

                int CntTot = 0;
                CntTot = fld.Count;

                int Fld_Cnt = 0;
                // There is one more column than there are commas, so "a,b,c" gives 3. Rows in this
                // code are indexed from 1, which is why RowDta has one extra slot.
                Fld_Cnt = MBString.Str_Ins_Cnt(Fld, ",") + 1;
                
                string[] RowDta = new string[Fld_Cnt + 1];

                // A -1 result stops printing. Otherwise the five ref indexes give the positions of
                // the record, employee, amount, check number and date columns in each row.
                if (Vfy_Pyr_Chk(Fld, ref RecFld, ref EmpFld, ref AmtFld, ref ChkFld, ref DteFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                else
                {
                    if (CntTot == 0)
                    {
                        MBMessageBox.mbMsgBox("No matching records found!");
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    string[] line1 = new string[3];

                    // Before printing new checks, this looks for ledger transactions on the chosen
                    // account with status below 3 whose number matches the starting number padded
                    // to 20 characters. Only the first match is listed in the warning.
                    if (!rptShw)
                    {
                        var StgNum = MBString.Str_Pad_Wrd(GlobalValues.VarDta[1], 20, false);
                        string fields1 = "lgrtrn.trnnum,lgrtrn.recnum";
                        string sql1 = "Select " + fields1 + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum " +
                                       "where lgtnln.lgract = " + actNum.ToString() + " and lgrtrn.status < 3 And UCase$(lgrtrn.trnnum) = '" + StgNum + " '";
                        RowData rowData = MiddleMan_Extensions.ReadData(con, sql1);
                        List<string> rd = rowData.GetFieldData();

                        if (rd.Count > 0)
                        {
                            line1 = MBString.ConvertToStringArray(rd[0]);
                            Str1 = Str1 + formNameCapitalized + "# " + line1[1] + "\t\tLedger Record# " + line1[2] + GlobalConstants.CrtLnf;
                        }
                        if (Str1 != "")
                        {
                            if (MBMessageBox.mbMsgBox("Warning: The starting " + formName + " number already exists in the General Ledger:" + GlobalConstants.CrtLnf + Str1 + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 260) == MBMessageBox.mbNo)
                            {
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                        }
                        // When output goes to the screen, a reminder line is added to the
                        // confirmation, because numbers are posted only for printer output.
                        if (!GlobalValues.IsPrinterOutput)
                        {
                            Str2 = "Reminder: Printing to screen will not update " + formName + " numbers!";
                        }
                        // Cancel in this confirmation ends the run before anything is printed. The
                        // date shown comes from VarDta[9], as set by the dialog.
                        if (MBMessageBox.mbMsgBox("Reminder: " + CntTot.ToString() + " " + formName + "(s) will be printed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf
                             + "First " + formName + " form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf
                             + accountType + " account " + accountDesc + GlobalConstants.CrtLnf + "Date on " + formName + "(s): " + GlobalValues.VarDta[9] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + Str2
                             , 65) == MBMessageBox.mbCancel)
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                    // Both arrays are indexed from 1 by page. ArrChkAmt stores each row's pay
                    // record number from the RecFld column, and ArrChkNum stores the number
                    // printed on that page. The two are passed as a pair to Upd_Trn_Num when
                    // posting.
                    decimal[] ArrChkAmt = new decimal[CntTot + 1];
                    string[] ArrChkNum = new string[CntTot + 1];

                    GlobalValues.GlbFld = Fld;
                    bool isECanada = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada;
                    // The payroll year from dbprps decides, further down, whether deduction
                    // quarter totals come from snapshot tables or live tables.
                    int currentFiscalYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(con, "dbprps", "pryear", "", ""));
                    int j = 0;
                    while (j < fld.Count)
                    {
                        RowDta = MBString.ConvertToStringArray(fld[j]);
                        // DoEvents lets the interface set the stop light during a long run. A red
                        // light returns before anything is posted.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) return;
                        I++;
                        // decimal.Parse throws if the record column is not a plain number.
                        ArrChkAmt[I] = decimal.Parse(RowDta[RecFld]);

                        // In reprint mode the number and date come from the record itself. The
                        // Canadian edition rewrites VarDta[2] as dd/MM/yyyy, while VarDta[9] keeps
                        // the date as stored.
                        if (rptShw)
                        {
                            GlobalValues.VarDta[1] = RowDta[ChkFld];
                            GlobalValues.VarDta[2] = RowDta[DteFld];
                            GlobalValues.VarDta[9] = GlobalValues.VarDta[2];
                            if (isECanada && MBDate.MbIsDate(GlobalValues.VarDta[2]))
                            {
                                DateTime parsed = MBDate.Parse(GlobalValues.VarDta[2]);
                                GlobalValues.VarDta[2] = parsed.ToString("dd/MM/yyyy");
                            }
                        }
                        ArrChkNum[I] = GlobalValues.VarDta[1];
                        // GlbDta is a copy of the row for the templates, with slot 0 left null.
                        GlobalValues.GlbDta = new string[RowDta.GetUpperBound(0) + 1];
                        for (int X = 1; X <= RowDta.GetUpperBound(0); X++)
                        {
                            GlobalValues.GlbDta[X] = RowDta[X];
                        }
                        Sql = "payrec.netpay";
                        // "RecNum < recnum + 1" includes the current record, so record 57 adds up
                        // net pay from records up to and including 57 that have status 2 or 3.
                        Sql1 = "Select " + Sql + " From PayRec Where EmpNum = " + MBString.Str_Num_Val(RowDta[EmpFld]).ToString()
                        + " And RecNum < " + (MBString.Str_Num_Val(RowDta[RecFld]) + 1).ToString()
                        + " And Payrec.Status Between 2 and 3";

                        line1 = new String[2];
                        RowData rowData2 = MiddleMan_Extensions.ReadData(con, Sql1);
                        List<string> rd2 = rowData2.GetFieldData();
                        UsgCnt = rd2.Count;
                        decimal TotPtd;
                        TotPtd = 0;

                        if (UsgCnt > 0)
                        {
                            foreach (string lg in rd2)
                            {
                                line1 = MBString.ConvertToStringArray(lg);
                                TotPtd += MBString.Str_Num_Val(line1[1]);
                            }
                        }
                        int wAYr;
                        // The year of the check date limits the time card query to 1 January
                        // through 31 December of that year.
                        wAYr = MBDate.GetYearValue(RowDta[DteFld]);

                        // Time card lines for pay types 1 to 3 are sorted by pay group and then
                        // system type, so lines with the same pair arrive next to each other and
                        // the grouping loop below can merge them.
                        Sql = "tmcdln.paygrp,paytyp.systyp,payrec.recnum,tmcdln.hrswrk,tmcdln.payrte";
                        Sql1 = "Select " + Sql + " From tmcdln,payrec,paytyp,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum"
                            + " Where payrec.empnum = " + MBString.Str_Num_Val(RowDta[EmpFld]).ToString()
                            + " And tmcdln.recnum < " + (MBString.Str_Num_Val(RowDta[RecFld]) + 1).ToString()
                            + " And payrec.chkdte >= #" + MBDate.FormatDate(MBDate.CreateNewDateString(wAYr, 1, 1, false)) + "# "
                            + " And payrec.chkdte <= #" + MBDate.FormatDate(MBDate.CreateNewDateString(wAYr, 12, 31, false)) + "# And payrec.status Between 2 and 3 And" 
                            + " paytyp.systyp Between 1 And 3 Order By tmcdln.paygrp, paytyp.systyp";
                        line1 = new String[6];
                        RowData rowData1 = MiddleMan_Extensions.ReadData(con, Sql1);
                        List<string> rd1 = rowData1.GetFieldData();
                        UsgCnt = rd1.Count;
                        // These parallel arrays form the stub slots, indexed from 1. ITMP is the
                        // system type, ATMP the group name, CTMP/DTMP current and year-to-date
                        // hours, and ETMP/FTMP current and year-to-date wages. GTMP, HTMP and
                        // ITMP1 are filled separately with deduction name, current amount and
                        // year-to-date amount.
                        int[] ITMP = new int[41];
                        string[] ATMP = new string[41];
                        decimal[] CTMP = new decimal[41];
                        decimal[] DTMP = new decimal[41];
                        decimal[] ETMP = new decimal[41];
                        decimal[] FTMP = new decimal[41];
                        string[] GTMP = new string[41];
                        decimal[] HTMP = new decimal[41];
                        decimal[] ITMP1 = new decimal[41];
                        int[] IJUNK = new int[41];
                        GrpCnt = 0;

                        if (UsgCnt > 0)
                        {
                            int YY = 0;
                            while (YY < rd1.Count)
                            {
                                line1 = MBString.ConvertToStringArray(rd1[YY]);
                                GrpCnt++;
                                // Past the first 40 slots, every array grows by one so all arrays
                                // keep the same length.
                                if (GrpCnt > ITMP.GetUpperBound(0))
                                {
                                    Array.Resize(ref ITMP, GrpCnt + 1);
                                    Array.Resize(ref ATMP, GrpCnt + 1);
                                    Array.Resize(ref CTMP, GrpCnt + 1);
                                    Array.Resize(ref DTMP, GrpCnt + 1);
                                    Array.Resize(ref ETMP, GrpCnt + 1);
                                    Array.Resize(ref FTMP, GrpCnt + 1);
                                    Array.Resize(ref GTMP, GrpCnt + 1);
                                    Array.Resize(ref HTMP, GrpCnt + 1);
                                    Array.Resize(ref ITMP1, GrpCnt + 1);
                                    Array.Resize(ref IJUNK, GrpCnt + 1);
                                }
                                // A new slot opens for each new (pay group, system type) pair and
                                // stores the group name and type.
                                GrpRcn = MBString.Str_Num_Val(line1[1]);
                                ATMP[GrpCnt] = MiddleMan.GetField(con, "paygrp", "grpnme", GrpRcn.ToString(), "recnum");
                                GrpWrk = GrpRcn;
                                SubNum = (int)MBString.Str_Num_Val(line1[2]);
                                SubWrk = SubNum;
                                ITMP[GrpCnt] = SubNum;
                                SubNum = (int)MBString.Str_Num_Val(line1[2]);
                                // The inner loop takes in every following line with the same pair.
                                // When the lines run out, setting GrpWrk and SubWrk to -1 ends it,
                                // and the outer loop then starts on the row that broke the match.
                                while (GrpWrk == GrpRcn && SubWrk == SubNum)
                                {
                                    // Every line adds to the year-to-date totals, and lines from
                                    // the current pay record also add to the current totals. For
                                    // example, 8 hours at rate 20 from an earlier record adds 8 to
                                    // DTMP and 160 to FTMP only.
                                    if (MBString.Str_Num_Val(line1[3]) < MBString.Str_Num_Val(RowDta[RecFld]))
                                    {
                                        DTMP[GrpCnt] = DTMP[GrpCnt] + MBString.Str_Num_Val(line1[4]);
                                        FTMP[GrpCnt] = FTMP[GrpCnt] + MBString.Str_Num_Val(line1[4]) * MBString.Str_Num_Val(line1[5]);
                                    }
                                    else
                                    {
                                        CTMP[GrpCnt] = CTMP[GrpCnt] + MBString.Str_Num_Val(line1[4]);
                                        ETMP[GrpCnt] = ETMP[GrpCnt] + MBString.Str_Num_Val(line1[4]) * MBString.Str_Num_Val(line1[5]);
                                        DTMP[GrpCnt] = DTMP[GrpCnt] + MBString.Str_Num_Val(line1[4]);
                                        FTMP[GrpCnt] = FTMP[GrpCnt] + MBString.Str_Num_Val(line1[4]) * MBString.Str_Num_Val(line1[5]);
                                    }
                                    YY = YY + 1;
                                    if (YY == rd1.Count)
                                    {
                                        GrpWrk = -1;
                                        SubWrk = -1;
                                    }
                                    else
                                    {
                                        line1 = MBString.ConvertToStringArray(rd1[YY]);
                                        GrpWrk = MBString.Str_Num_Val(line1[1]);
                                        SubWrk = (int)MBString.Str_Num_Val(line1[2]);
                                    }
                                }
                            }
                        }

                        // Deductions fill GTMP, HTMP and ITMP1 starting again from slot 1. As a
                        // result, stub row X shows pay group X and deduction X side by side.
                        SplWrk = 0;
                        Sql3 = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum";
                        RowData rowData3 = new RowData();
                        // Earlier payroll years read snapshot tables filtered by payrollyear, and
                        // the current year reads the live empqtd table. Both keep only deductions
                        // where dspchk is 1.
                        if (wAYr < currentFiscalYear)
                        {
                            Sql1 = "Select Distinct " + Sql3 + " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] " +
                                    "On [empqtd].[clcnum] = [payded].[recnum] Where [payded].[dspchk] = 1 " +
                                    "And [empqtd].[recnum] = " + MBString.Str_Num_Val(RowDta[EmpFld]).ToString() + " " +
                                    "And [empqtd].[payrollyear] = " + wAYr.ToString() + " Order By [empqtd].[clcnum]";
                            rowData3 = MiddleMan.ReadData_FromSnapShot_NoSecurity(con, Sql1, Sql3);
                        }
                        else
                        {
                            Sql1 = "Select " + Sql3 + " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum " +
                                    "where payded.dspchk = 1 " +
                                    "And empqtd.recnum = " + MBString.Str_Num_Val(RowDta[EmpFld]).ToString() + " " +
                                    "order by empqtd.clcnum";
                            rowData3 = MiddleMan_Extensions.ReadData(con, Sql1);
                        }
                        string[] QtdDta = new String[6];
                        List<string> rd3 = rowData3.GetFieldData();
                        TotQtd = rd3.Count;

                        if (TotQtd > 0)
                        {
                            foreach (string lg in rd3)
                            {
                                QtdDta = MBString.ConvertToStringArray(lg);
                                // Deductions beyond the size of the slot arrays are dropped,
                                // because the array size is not increased here.
                                if (SplWrk <= ITMP1.GetUpperBound(0))
                                {
                                    QtrTot = 0;
                                    // The four quarter columns are added together, so 10, 20, 0
                                    // and 5 give a QtrTot of 35.
                                    QtrTot = MBString.Str_Num_Val(QtdDta[1]) + MBString.Str_Num_Val(QtdDta[2]) + MBString.Str_Num_Val(QtdDta[3]) + MBString.Str_Num_Val(QtdDta[4]);

                                    Sql4 = "tmcddd.clcnum,tmcddd.amount,tmcddd.ytdamt";
                                    Sql5 = "Select " + Sql4 + " From tmcddd Where tmcddd.clcnum = " + MBString.Str_Num_Val(QtdDta[5]).ToString() +
                                    " And tmcddd.recnum = " + MBString.Str_Num_Val(RowDta[RecFld]).ToString() +
                                    " And (tmcddd.amount <> 0 Or tmcddd.ytdamt <> 0) Order By tmcddd.clcnum";
                                    line1 = new String[4];
                                    bool suppressMessage = true;
                                    RowData rowData4 = MiddleMan_Extensions.ReadData(con, Sql5, false, suppressMessage);
                                    List<string> rd4 = rowData4.GetFieldData();
                                    UsgCnt = rd4.Count;
                                    if (UsgCnt > 0)
                                    {
                                        foreach (string lg2 in rd4)
                                        {
                                            line1 = MBString.ConvertToStringArray(lg2);
                                            // A deduction line is kept if it has any nonzero
                                            // quarter, current or year-to-date value. Its
                                            // year-to-date amount is tmcddd.ytdamt, or QtrTot when
                                            // that is 0; for example, ytdamt 0 with quarters
                                            // totalling 35 shows 35.
                                            if ((QtrTot != 0 || MBString.Str_Num_Val(line1[2]) != 0 || MBString.Str_Num_Val(line1[3]) != 0))
                                            {
                                                SplWrk = SplWrk + 1;
                                                if (SplWrk <= ITMP1.GetUpperBound(0))
                                                {
                                                    ClcRcn = MBString.Str_Num_Val(line1[1]);
                                                    GTMP[SplWrk] = MiddleMan.GetField(con, "payded", "clcnme", ClcRcn.ToString(), "recnum");
                                                    HTMP[SplWrk] = MBString.Str_Num_Val(line1[2]);
                                                    if (MBString.Str_Num_Val(line1[3]) != 0)
                                                    {
                                                        ITMP1[SplWrk] = MBString.Str_Num_Val(line1[3]);
                                                    }
                                                    else
                                                    {
                                                        ITMP1[SplWrk] = QtrTot;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (QtrTot != 0)
                                    {
                                        SplWrk = SplWrk + 1;
                                        if (SplWrk <= ITMP1.GetUpperBound(0))
                                        {
                                            ClcRcn = MBString.Str_Num_Val(QtdDta[5]);
                                            GTMP[SplWrk] = MiddleMan.GetField(con, "payded", "clcnme", ClcRcn.ToString(), "recnum");
                                            HTMP[SplWrk] = 0;
                                            ITMP1[SplWrk] = QtrTot;
                                        }
                                    }
                                }
                            }
                        }
                        // The two header templates are rendered with the current row, using the
                        // column names in Fld.
                        ReportUtilities.Rpt_Usg_Str(con, Fld, RptLns[1], RowDta, ref OutStr, ref MpLen, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(con, Fld, RptLns[2], RowDta, ref OutStr, ref MpLen, ref GlobalValues.RptHdr);
                        // Each slot becomes a stub line in template 3, with nine columns in the
                        // order of the field list passed below. Slots where DTMP, ETMP, FTMP, HTMP
                        // and ITMP1 are all zero are skipped.
                        for (int X = 1; X <= ITMP.GetUpperBound(0); X++)
                        {
                            UsgTmp[1] = ATMP[X];
                            UsgTmp[2] = MBString.Str_Fmt_Num(CTMP[X], 0);
                            UsgTmp[3] = tpt[ITMP[X]];
                            UsgTmp[4] = MBString.Str_Fmt_Num(DTMP[X], 0);
                            UsgTmp[5] = MBString.Str_Fmt_Num(ETMP[X], 0);
                            UsgTmp[6] = MBString.Str_Fmt_Num(FTMP[X], 0);
                            UsgTmp[7] = GTMP[X];
                            UsgTmp[8] = MBString.Str_Fmt_Cur(HTMP[X]);
                            UsgTmp[9] = MBString.Str_Fmt_Num(ITMP1[X], 0);
                            if (Math.Abs((double)DTMP[X]) > 0 || Math.Abs((double)ETMP[X]) > 0 || Math.Abs((double)FTMP[X]) > 0 || Math.Abs((double)HTMP[X]) > 0 || Math.Abs((double)ITMP1[X]) > 0)
                            {
                                // ChkFlg is set to true before each call, and Rpt_Usg_Str can
                                // return it as false. When it does and more than one slot remains
                                // after X, a single "** other deductions" line is printed and no
                                // further slots are listed.
                                ChkFlg = true;
                                ReportUtilities.Rpt_Usg_Str(con, "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*ytdhrs,paygrp*chkwge,paygrp*ytdwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], UsgTmp, ref OutStr, ref MpLen, ref GlobalValues.RptHdr, ref ChkFlg);
                                if (!ChkFlg && ITMP.GetUpperBound(0) - X > 1)
                                {
                                    WrkDta[7] = "** other deductions";
                                    bool othFlg = true;
                                    ReportUtilities.Rpt_Usg_Str(con, "paygrp*grpnme,paygrp*grphrs,paygrp*clctyp,paygrp*ytdhrs,paygrp*chkwge,paygrp*ytdwge,payded*dednme,payded*chkded,payded*ytdded", RptLns[3], WrkDta, ref OutStr, ref MpLen, ref GlobalValues.RptHdr, ref othFlg);
                                    break;
                                }
                            }
                        }

                        // Numbers shorter than 7 characters are zero-padded to 6 digits and
                        // wrapped in 'C', so "125" becomes "C000125C". Longer numbers are wrapped
                        // without padding.
                        if (GlobalValues.VarDta[1].Length < 7)
                        {
                            GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
                        }
                        else
                        {
                            GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
                        }
                        // The numeric amount is zero-padded to 10 characters and wrapped in 'B';
                        // for example, 1234.56 becomes "B0001234.56B".
                        GlobalValues.VarDta[6] = "B" + new string('0', 10 - MBString.Str_Num_Val(RowDta[AmtFld]).ToString().Trim().Length) + MBString.Str_Num_Val(RowDta[AmtFld]).ToString().Trim() + "B";
                        // Reprints show only asterisks in place of amounts and "Non-negotiable" in
                        // place of the amount in words.
                        if (rptShw)
                        {
                            GlobalValues.VarDta[3] = new string('*', 12);
                            GlobalValues.VarDta[4] = new string('*', 12);
                            GlobalValues.VarDta[8] = new string('*', 12);
                            GlobalValues.VarDta[7] = "Non-negotiable";
                        }
                        else
                        {
                            // A zero amount prints "**VOID**" in both amount fields.
                            if (MBString.Str_Num_Val(RowDta[AmtFld]) == 0)
                            {
                                GlobalValues.VarDta[3] = "0";
                                GlobalValues.VarDta[4] = "**VOID**";
                                GlobalValues.VarDta[8] = "**VOID**";
                            }
                            else
                            {
                                // The asterisk field is padded to a fixed width. A formatted
                                // amount of "1,234.56" (length 8) gets 12 - 5 = 7 stars, giving
                                // "*******$1,234.56".
                                Mgr = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(RowDta[AmtFld]));
                                GlobalValues.VarDta[3] = Mgr;
                                GlobalValues.VarDta[4] = new string('*', 12 - (Mgr.Length - 3)) + "$" + Mgr;
                                GlobalValues.VarDta[8] = "*" + Mgr;
                            }
                            // Four direct deposit accounts are looked up by idxnum 1 to 4 for this
                            // record and stored masked in VarDta[10] to VarDta[13]. The Canadian
                            // edition reads the eftact column instead.
                            for (int X = 1; X <= 4; X++)
                            {
                                Dictionary<string, string> parametrer = new Dictionary<string, string>();
                                parametrer.Add("recnum", MBString.Str_Num_Val(RowDta[RecFld]).ToString());
                                parametrer.Add("idxnum", X.ToString());
                                var acctnum = "actnum";
                                if (isECanada) acctnum = "eftact"; //eFT account for Canadian payroll
                                GlobalValues.VarDta[9 + X] = MBString.GetMaskedAccountNumber(MiddleMan.GetField(con, "ddpnet", acctnum, parametrer));
                            }
                            MBString.Rpt_Num_Str(MBString.Str_Num_Val(RowDta[AmtFld]), ref AmtWrd);
                            GlobalValues.VarDta[7] = AmtWrd;
                        }
                        // The finished page is emitted and the map length is reset for the next
                        // record.
                        ReportUtilities.Rpt_New_Pge(con, ref OutStr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                        MpLen = 0;
                        RowDta = new string[RowDta.GetUpperBound(0) + 1];
                        j++;
                        // Each next row gets the current number plus one, for example 125 then
                        // 126, and ChkAsg keeps that value. With only one row, ChkAsg is set to
                        // its number, so after the loop ChkAsg holds the last number printed.
                        if (j < fld.Count)
                        {
                            RowDta = MBString.ConvertToStringArray(fld[j]);
                            GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
                            GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                        }
                        else if (GlobalConstants.ChkAsg == 0)
                        {
                            GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                        }
                    }

                    // The report is closed before any posting, so output is complete even if the
                    // user posts nothing.
                    ReportUtilities.Rpt_End_Rpt(con, ref OutStr);

                    // Posting happens only for new checks sent to the printer, and only when the
                    // loop assigned at least one number.
                    if (!rptShw)
                    {
                        if (GlobalValues.IsPrinterOutput)
                        {
                            if (GlobalConstants.ChkAsg > 0)
                            {
                                var initializer = new ReportInitializer();
                                initializer.OutputReport(null, null, GlobalValues.RptFnm);

                                PrintingStopLight.IsRed = true;

                                int wUnposted = 0;
                                PostChecks.DefInstance.TypeOfCheck = PostChecks.CheckType.PayrollChecks;
                                // The PostChecks dialog decides what is posted through ChkAsg: 0
                                // posts every page, and a number from the first to the last
                                // printed number posts pages up to and including it.
                                FormManager.Frm_Shw_Frm(PostChecks.DefInstance, 1);

                                // Posting every page calls Upd_Trn_Num for each page with its
                                // record, its number and the VarDta[9] date, and counts unposted
                                // items in wUnposted. ChkSeq ends as the last non-empty number,
                                // which is stored in the account's nxtchk field.
                                if (GlobalConstants.ChkAsg == 0)
                                {
                                    try
                                    {
                                        using (var trn = con.BeginTransaction())
                                        {
                                            for (int k = 1; k <= ArrChkAmt.GetUpperBound(0); k++)
                                            {
                                                Upd_Trn_Num(trn, ArrChkAmt[k], ArrChkNum[k], GlobalValues.VarDta[9], ref wUnposted);
                                                if (ArrChkNum[k] != "")
                                                {
                                                    ChkSeq = ArrChkNum[k];
                                                }
                                            }

                                            if (MBString.Str_Num_Val(ChkSeq) < long.MaxValue)
                                            {
                                                MiddleMan.IsUpdatedField(trn, "lgract", "nxtchk", ChkSeq, actNum.ToString(), "recnum", false);
                                            }

                                            trn.Commit();
                                        }
                                    }
                                    catch (NorveTor.SQL.Exceptions.SQLException e)
                                    {
                                        Sage.Diagnostics.Log.Exception(e, "", "");
                                        UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                                        PrintingStopLight.IsRed = true;
                                        return;
                                    }
                                }

                                // Partial posting stops at the first page whose number is above
                                // ChkAsg. For example, if 125 to 127 were printed and ChkAsg is
                                // 126, pages 125 and 126 are posted and nxtchk is set to 126.
                                if (GlobalConstants.ChkAsg > 0 && GlobalConstants.ChkAsg <= MBString.Str_Num_Val(GlobalValues.VarDta[1]))
                                {
                                    try
                                    {
                                        using (var trn = con.BeginTransaction())
                                        {
                                            for (int k = 1; k <= ArrChkAmt.GetUpperBound(0); k++)
                                            {
                                                if (MBString.Str_Num_Val(ArrChkNum[k]) > GlobalConstants.ChkAsg)
                                                    break;
                                                Upd_Trn_Num(trn, ArrChkAmt[k], ArrChkNum[k], GlobalValues.VarDta[9], ref wUnposted);
                                            }

                                            if (GlobalConstants.ChkAsg < long.MaxValue)
                                            {
                                                MiddleMan.IsUpdatedField(trn, "lgract", "nxtchk", GlobalConstants.ChkAsg.ToString(), actNum.ToString(), "recnum", false);
                                            }

                                            trn.Commit();
                                        }
                                    }
                                    catch (NorveTor.SQL.Exceptions.SQLException e)
                                    {
                                        Sage.Diagnostics.Log.Exception(e, "", "");
                                        UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                                        PrintingStopLight.IsRed = true;
                                        return;
                                    }
                                }

                                // A nonzero count of unposted items brings up a warning about
                                // possible audit differences caused by a changed check date.
                                if (wUnposted > 0)
                                {
                                    ShowMessageForPossibleAuditErrorDueToCheckDateChange(con, wUnposted);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
