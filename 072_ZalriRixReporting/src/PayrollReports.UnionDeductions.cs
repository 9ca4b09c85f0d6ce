/*
 * Builds a payroll report that groups employees by union and, for each union, lists their hours
 * and gross pay and then the union's deductions with amounts. A first query collects every
 * deduction record number into the Ext table. The selected unions are then written to a file and
 * read back one record at a time. For each union, pay records are read in employee-name order and
 * grouped into one line per employee, while the amounts from each pay record's detail rows are
 * added into Ext. Each deduction line is then either computed from the union's hour totals times
 * the deduction rate or taken from the amounts in Ext.
 */
using System;
using System.Text;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
        public partial class PayrollReports
	{

        //Original VBScript Code: Sub Rpt05010721(RptLns As Variant)
        public static void Rpt05010721(string[] RptLns)
        {
            // Every field array is read from index 1, so each is sized one more than the number of
            // fields its query returns, and index 0 stays unused.
            var PayFldVal = new int[11];
            var DedFldScr = new string[3];
            var PayTblVar = new string[11];
            var PayFldScr = new string[11];
            decimal[] DedArray;
            // DedArray starts empty and grows by one element for each deduction row read below, so
            // its entries run from index 1 to its upper bound.
            DedArray = new decimal[0];
            string RecFlds = String.Empty;
            string FldObjs = String.Empty;
            string ClcObjs = String.Empty;
            string RtnBuf = String.Empty;
            int LneLen = 0;
            string RtnCmp = String.Empty;
            int RecLen = 0;
            string FilNam = String.Empty;
            int RecCnt = 0;
            string TblNam = String.Empty;
            int FilHnd = 0;
            int Cnt1 = 0;
            int Cnt2 = 0;
            string Sel = String.Empty;
            string Whr = String.Empty;
            int Cnt = 0;
            int ErrCnt = 0;
            string EarDed = String.Empty;
            decimal UniNum = 0;
            System.Text.StringBuilder UniNme = new System.Text.StringBuilder();
            UniNme.Append(String.Empty);
            decimal FstTot = 0;
            decimal SecTot = 0;
            decimal TrdTot = 0;
            decimal EmpNum = 0;
            decimal SecGrp = 0;
            decimal TrdGrp = 0;
            decimal ArrTot = 0;
            decimal PrmTot = 0;
            decimal GrsTot = 0;
            string EmpRec = String.Empty;
            string LstNme = String.Empty;
            string FstNme = String.Empty;
            string MidIni = String.Empty;
            string SocSec = String.Empty;
            string EmpNme = String.Empty;
            decimal NxtEmp = 0;
            decimal RegHrs = 0;
            decimal OvtHrs = 0;
            decimal PrmHrs = 0;
            decimal GrsPay = 0;
            decimal PayNum = 0;
            string DedFlds = String.Empty;
            string DedSel = String.Empty;
            int DedCnt = 0;
            int DedSts = 0;
            decimal PrvClc = 0;
            decimal ClcNum = 0;
            int DedPtr = 0;
            decimal ClcRte = 0;
            int ClcMth = 0;
            try
            {
                //'payrec.status for checks printed, checks with status < 4
                FldObjs = "payded.recnum";
                Sel = "Select " + FldObjs + " from payded";
                int[] PayFldPos = new int[11];
                // Two slots because this query returns one field, payded.recnum, which is read
                // from index 1.
                string[] PayFldArray = new string[2];
                string[] PayTblVrb = new string[11];
                // Dbs_Opn_Qry fills PayFldArray with the first row and returns nonzero while a row
                // is loaded; Dbs_Nxt_Qry advances the same cursor, so the loop reads every payded
                // record.
                int rtnStatus = CBFunctions.Dbs_Opn_Qry(ErrCnt, DataFunctions.GetDataPath(), Sel, PayFldArray, ref FldObjs, ref Cnt, ref PayFldPos, ref PayTblVrb, ref Cnt1);
                while (rtnStatus != 0)
                {
                    Cnt2 = Cnt2 + 1;
                    // Growing to Cnt2 + 1 keeps index 0 empty, so with three deduction records
                    // DedArray ends at length 4 with entries at 1 to 3.
                    System.Array.Resize<decimal>(ref DedArray, Cnt2 + 1);
                    DedArray[Cnt2] = MBString.Str_Num_Val(PayFldArray[1]);
                    rtnStatus = CBFunctions.Dbs_Nxt_Qry(ErrCnt, PayFldArray, FldObjs, Cnt, PayFldPos, PayTblVrb);
                }
                // Ext has one row per deduction, again from index 1: column 0 holds the deduction
                // record number and column 1 the amount added up for the current union. With three
                // deductions Ext is 4 by 2.
                decimal[,] Ext = new decimal[Cnt2 + 1, 2];
                for (int ExtPos = 1; ExtPos <= DedArray.GetUpperBound(0); ExtPos++)
                {
                    Ext[ExtPos, 0] = DedArray[ExtPos];
                }
                // The query is closed here because Cnt and PayTblVrb are reused by the union-level
                // queries below.
                rtnStatus = CBFunctions.Dbs_Cls_Qry(ref Cnt, PayTblVrb);
                RtnBuf = GlobalValues.RptHdr;
                RtnCmp = GlobalValues.RptHdr;
                while (RtnCmp.Length > 0)
                {
                    // For each header line, the third tab-separated field is added to LneLen and
                    // the rest of the line up to CrtLnf is consumed. The loop ends once RtnCmp is
                    // empty, which leaves LneLen as the header's summed value.
                    LneLen = (int)(LneLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RtnCmp, "\t")));
                    MBString.Str_Nxt_Str(2, ref RtnCmp, GlobalValues.CrtLnf);
                }
                // RecCnt keeps this header value so that LneLen can be reset to it at the start of
                // every union.
                RecCnt = LneLen;
            // 'Att elopper selection criteria by calling common control
                GlobalValues.RptSql = "Select payuni.recnum From PayUni";
                // Rpt_Whr_Rpt puts the user's selection for payuni.recnum into Whr; an empty Whr
                // means every union is selected.
                ReportUtilities.Rpt_Whr_Rpt("payuni.recnum", ref Whr);
                if (Whr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + Whr;
                }
            // 'Att the order by clause
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By payuni.recnum";
            // 'Test the selection criteria by generating a test file
                EarDed = "payded.recnum,payuni.recnum,payuni.uninme,payrec.recnum,payrec.empnum,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,employ.uninum,payrec.regpay,payrec.ovtpay,payrec.prmpay";
                // These are all the field names the report uses; Rpt_Chk_Scr checks them below
                // together with the fields returned by the two StandardReports calls.
                EarDed = EarDed + ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec";
                EarDed = EarDed + ",tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clctyp,payded.recnum,payded.clcnme,payded.clcmth,payded.dftrte";
                FldObjs = StandardReports.Rpt_Fld_Clc();
                ClcObjs = StandardReports.Rpt_Whr_Fld();
                EarDed = EarDed + FldObjs + ClcObjs;
                // A result of -1 stops the report by raising PrintingStopLight and returning
                // without output.
                if (StandardReports.Rpt_Chk_Scr(ref EarDed) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                TblNam = "payuni";
                // Dbs_Qry_Fil runs RptSql and writes its rows to a file; a handle of 0 is treated
                // below as no union found.
                FilHnd = CBFunctions.Dbs_Qry_Fil("T", ErrCnt, DataFunctions.GetDataPath(), ref TblNam, ref GlobalValues.RptSql, ref FilNam, ref RecFlds);
                RecLen = Convert.ToInt32(MBString.Str_Ins_Cnt(FilNam, ",")) + 1;
                // RecArray gets one slot more than RecLen so that fields are read from index 1;
                // RecArray[1] is the union number.
                string[] RecArray = new string[RecLen + 1];
                if (FilHnd == 0)
                {
                    // The RecFlds file is deleted before the exception is thrown. The
                    // NoRecordsFoundException passes through the matching catch below unchanged.
                    MBFile.Fil_Kil_Fle(RecFlds);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
            //'Open up a file with the selection sorted and selected correctly
                long sqlFilCnt = DataFunctions.Dbs_Fst_Fil(RecFlds, out FilHnd, RecArray);

                while (sqlFilCnt != 0)
                {
                    // DoEvents lets the window process input between unions. If PrintingStopLight
                    // has been raised, the method returns and only the unions written so far
                    // remain in the output.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // Column 1 of Ext is cleared for each union so that deduction amounts never
                    // carry over from one union to the next.
                    for (int ExtPos = 1; ExtPos <= DedArray.GetUpperBound(0); ExtPos++)
                    {
                        Ext[ExtPos, 1] = 0;
                    }
                    // Each union starts a new buffer from the header, with LneLen reset to the
                    // header value kept in RecCnt.
                    RtnBuf = GlobalValues.RptHdr;
                    LneLen = RecCnt;
                    UniNum = MBString.Str_Num_Val(RecArray[1]);
                    UniNme = new System.Text.StringBuilder(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payuni", "uninme", UniNum.ToString(), "recnum") + " ");
                    ReportUtilities.Rpt_Whr_Rpt("payuni.recnum,employ.paypst,payrec.payprd,payrec.chkdte", ref Whr);
                    UniNme.Append(GlobalValues.RepSel);
                    FldObjs = "payrec.recnum,payrec.empnum,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec.regpay,payrec.ovtpay,payrec.prmpay";
            //  For a specific uninum, cycle through all employees
                    Sel = "Select " + FldObjs + " From payrec,employ,payrec Inner Join employ On payrec.empnum = employ.recnum Where (PayRec.Status < 4) And Employ.UniNum =" + UniNum.ToString();
                    ReportUtilities.Rpt_Whr_Rpt("employ.paypst,payrec.payprd,payrec.chkdte", ref Whr);//  'Att the selection criteria by calling common control
                    GlobalValues.RepSel = UniNme.ToString();
                    if (Whr != "")
                    {
                        Sel = Sel + " And " + Whr;
                    }
                    Sel = Sel + " Order By Employ.LstNme, Employ.FstNme, Employ.MidIni";
                    // Nine slots hold the eight pay fields at indexes 1 to 8: record number,
                    // employee number, three hour fields and three pay fields.
                    PayFldArray = new string[9];
                    PayFldPos = new int[11];
                    PayTblVrb = new string[11];
                    rtnStatus = CBFunctions.Dbs_Opn_Qry(ErrCnt, DataFunctions.GetDataPath(), Sel, PayFldArray, ref FldObjs, ref Cnt, ref PayFldPos, ref PayTblVrb, ref Cnt1);
                    // All hour, pay and deduction totals are per union and restart at zero here.
                    FstTot = 0;
                    SecTot = 0;
                    TrdTot = 0;
                    SecGrp = 0;
                    TrdGrp = 0;
                    ArrTot = 0;
                    PrmTot = 0;
                    GrsTot = 0;
                    String HrsClc;
                    while (rtnStatus != 0)
                    {
                        // The employee number is in field 2. The employee's name and social
                        // security number come back tab-separated in the order lstnme, fstnme,
                        // midini, socsec, and are split off in that order.
                        EmpNum = MBString.Str_Num_Val(PayFldArray[2]);
                        EmpRec = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "lstnme,fstnme,midini,socsec", EmpNum.ToString(), "recnum");
                        LstNme = MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                        FstNme = MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                        MidIni = MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                        SocSec = MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                        // Only the last name is trimmed, so last name "Doe", first name "Jane" and
                        // initial "Q" give "Doe, Jane Q".
                        EmpNme = String.Concat(new string[] {
                LstNme.Trim(),
                ", ",
                FstNme,
                " ",
                MidIni
            });
                        // NxtEmp starts equal to EmpNum so that the inner loop runs at least once,
                        // for the row already loaded.
                        NxtEmp = EmpNum;
                        RegHrs = 0;
                        OvtHrs = 0;
                        PrmHrs = 0;
                        GrsPay = 0;
                        // Each pass handles one pay record of the same employee and sums its hours
                        // and pay. The loop stops when the next row belongs to another employee,
                        // and that row stays loaded for the outer loop.
                        while (NxtEmp == EmpNum)
                        {
                            PayNum = MBString.Str_Num_Val(PayFldArray[1]);
                            DedFlds = "tmcddd.clcnum,tmcddd.amount";
                            // The detail rows for a deduction are keyed by the pay record number
                            // in field 1.
                            DedSel = "Select " + DedFlds + " from tmcddd Where recnum = " + PayNum.ToString();
                            PayFldVal = new int[11];
                            DedFldScr = new string[3];
                            PayTblVar = new string[11];
                            DedSts = CBFunctions.Dbs_Opn_Qry(ErrCnt, DataFunctions.GetDataPath(), DedSel, DedFldScr, ref DedFlds, ref DedCnt, ref PayFldVal, ref PayTblVar, ref Cnt1);
                            // PrvClc is reset for each pay record. Consecutive detail rows with
                            // the same calculation number then reuse the DedPtr found for the
                            // first of them instead of calling SchDed again.
                            PrvClc = 0;
                            while (DedSts != 0)
                            {
                                ClcNum = MBString.Str_Num_Val(DedFldScr[1]);
                                if (ClcNum != PrvClc)
                                {
                                    SchDed(ref DedPtr, Ext, ClcNum);
                                }
                                // DedPtr is set by SchDed and is used as an Ext row only when it
                                // is above zero. Otherwise the amount is not added to any
                                // deduction.
                                if (DedPtr > 0)
                                {
                                    Ext[DedPtr, 1] = Ext[DedPtr, 1] + MBString.Str_Num_Val(DedFldScr[2]);
                                }
                                PrvClc = ClcNum;
                                DedSts = CBFunctions.Dbs_Nxt_Qry(ErrCnt, DedFldScr, DedFlds, DedCnt, PayFldVal, PayTblVar);
                            }
                            // The detail query is closed for each pay record, because PayFldVal
                            // and PayTblVar are created fresh for the next one.
                            DedSts = CBFunctions.Dbs_Cls_Qry(ref DedCnt, PayTblVar);
                            RegHrs = Convert.ToDecimal(RegHrs + MBString.Str_Num_Val(PayFldArray[3]));
                            OvtHrs = Convert.ToDecimal(OvtHrs + MBString.Str_Num_Val(PayFldArray[4]));
                            PrmHrs = Convert.ToDecimal(PrmHrs + MBString.Str_Num_Val(PayFldArray[5]));
                            // Gross pay is regular pay plus overtime pay plus premium pay from
                            // fields 6 to 8, summed over all of the employee's pay records.
                            GrsPay = GrsPay + Convert.ToDecimal(MBString.Str_Num_Val(PayFldArray[6]) + MBString.Str_Num_Val(PayFldArray[7]) + MBString.Str_Num_Val(PayFldArray[8]));
                            // Advancing here loads the next employee's first row. That is why the
                            // outer loop reads EmpNum without calling Dbs_Nxt_Qry itself.
                            rtnStatus = CBFunctions.Dbs_Nxt_Qry(ErrCnt, PayFldArray, FldObjs, Cnt, PayFldPos, PayTblVrb);
                            if (rtnStatus == 0)
                            {
                                // At the end of the rows, -1 ends the inner loop, and rtnStatus of
                                // 0 then ends the employee loop too.
                                NxtEmp = -1;
                            }
                            else
                            {
                                NxtEmp = MBString.Str_Num_Val(PayFldArray[2]);
                            }
                        }
 
                        // Employees with no regular, overtime or premium hours get no line and add
                        // nothing to the totals. Their deduction amounts have already been added
                        // into Ext above.
                        if (RegHrs > 0 || OvtHrs > 0 || PrmHrs > 0)
                        {
                            PayFldScr[1] = EmpNme;
                            // With RptCk1 set to 1, a number longer than three characters is
                            // masked. The Canadian form keeps the last three characters and the
                            // other form the last four, so "123456789" becomes "XXX-XX-6789".
                            if (GlobalValues.RptCk1 == 1 && SocSec.Length > 3)
                            {
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    SocSec = "XXX-XXX-" + SocSec.Substring(SocSec.Length - 3);
                                }
                                else
                                {
                                    SocSec = "XXX-XX-" + SocSec.Substring(SocSec.Length - 4);
                                }
                            }
                            PayFldScr[2] = SocSec;
                            PayFldScr[3] = MBString.Str_Fmt_Num(RegHrs);
                            PayFldScr[4] = MBString.Str_Fmt_Num(OvtHrs);
                            PayFldScr[5] = MBString.Str_Fmt_Num(PrmHrs);
                            // Column 6 is the employee's total hours, for example 40 regular plus
                            // 5 overtime plus 0 premium gives 45.
                            PayFldScr[6] = MBString.Str_Fmt_Num(RegHrs + OvtHrs + PrmHrs);
                            PayFldScr[7] = MBString.Str_Fmt_Num(GrsPay);
                            // HrsClc gives Rpt_Usg_Str the totals column as the sum of the three
                            // hour columns, with its parts separated by the CHR164 and CHR167
                            // characters.
                            HrsClc = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec.reghrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec.ovthrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec.prmhrs" + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str("employ*empnme,employ.socsec,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals,payrec*grspay", RptLns[1], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr, "payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", HrsClc);
                            // The union's hour totals and gross total add up only the employees
                            // printed above.
                            FstTot = FstTot + RegHrs;
                            SecTot = SecTot + OvtHrs;
                            TrdTot = TrdTot + PrmHrs;
                            GrsTot = GrsTot + GrsPay;
                        }
                    }
                    rtnStatus = CBFunctions.Dbs_Cls_Qry(ref Cnt, PayTblVrb);
                    ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref RtnBuf, ref LneLen);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr);
                    // Slots 1 to 5 are reused for the union totals line: regular, overtime and
                    // premium hours, total hours and gross pay.
                    PayFldScr[1] = MBString.Str_Fmt_Num(FstTot);
                    PayFldScr[2] = MBString.Str_Fmt_Num(SecTot);
                    PayFldScr[3] = MBString.Str_Fmt_Num(TrdTot);
                    PayFldScr[4] = MBString.Str_Fmt_Num(FstTot + SecTot + TrdTot);
                    PayFldScr[5] = MBString.Str_Fmt_Num(GrsTot);
                    ReportUtilities.Rpt_Usg_Str("payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs,payrec*grspay", RptLns[3], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr, PageObject.eRowType.Fat);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[4], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Wid_Orp("5,6,7", RptLns, GlobalValues.RptHdr, ref RtnBuf, ref LneLen);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr, PageObject.eRowType.Fat2);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[6], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr);
                    FldObjs = "payded.recnum,payded.clcnme,payded.clcmth,payded.dftrte";
                    // Only the deductions whose UniNum matches the current union are listed, in
                    // record-number order. Field 2 is the name, field 3 the method and field 4 the
                    // default rate.
                    Sel = "Select " + FldObjs + " From PayDed Where UniNum = " + UniNum.ToString() + " Order By RecNum";
                    PayFldArray = new string[5];
                    PayFldPos = new int[11];
                    PayTblVrb = new string[11];
                    rtnStatus = CBFunctions.Dbs_Opn_Qry(ErrCnt, DataFunctions.GetDataPath(), Sel, PayFldArray, ref FldObjs, ref Cnt, ref PayFldPos, ref PayTblVrb, ref Cnt1);
                    while (rtnStatus != 0)
                    {
                        PayFldScr[1] = PayFldArray[2];
                        ClcNum = MBString.Str_Num_Val(PayFldArray[1]);
                        ClcRte = MBString.Str_Num_Val(PayFldArray[4]);
                        ClcMth = (int)MBString.Str_Num_Val(PayFldArray[3]);
                        // clcs makes the totals column the sum of the regular, overtime and
                        // premium amount columns. It is used by the methods that compute those
                        // columns from hours.
                        String clcs = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec*regamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*ovtamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*prmamt" + GlobalValues.CHR167;
                        // nspc stays empty for methods whose amount is taken from Ext rather than
                        // computed from hours.
                        String nspc = string.Empty;
                        switch (ClcMth)
                        {
                            // These methods show "%" with the rate. Their amount is the union's
                            // total for this deduction as gathered from the detail rows, or blank
                            // when SchDed finds no Ext row.
                            case 1:
                            case 2:
                            case 4:
                            case 5:
                            case 6:
                            case 7:     //'Amount
                                PayFldScr[2] = "%";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = "";
                                PayFldScr[5] = "";
                                PayFldScr[6] = "";
                                SchDed(ref DedPtr, Ext, ClcNum);
                                if (DedPtr > 0)
                                {
                                    PayFldScr[7] = MBString.Str_Fmt_Num(Ext[DedPtr, 1]);
                                }
                                else
                                {
                                    PayFldScr[7] = "";
                                }
                                break;
                            // Method 3 fills the row exactly as the percent group above does.
                            case 3:     //'Net
                                PayFldScr[2] = "%";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = "";
                                PayFldScr[5] = "";
                                PayFldScr[6] = "";
                                SchDed(ref DedPtr, Ext, ClcNum);
                                if (DedPtr > 0)
                                {
                                    PayFldScr[7] = MBString.Str_Fmt_Num(Ext[DedPtr, 1]);
                                }
                                else
                                {
                                    PayFldScr[7] = "";
                                }
                                break;
                            // Each hour total is multiplied by the rate and rounded to two places.
                            // With 40 regular hours, 5 overtime hours, 0 premium hours and a rate
                            // of 1.25, the columns are 50.00, 6.25 and 0.00.
                            case 8:     //'Rate
                                PayFldScr[2] = "Hour";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(FstTot * ClcRte, 2));
                                PayFldScr[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(SecTot * ClcRte, 2));
                                PayFldScr[6] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(TrdTot * ClcRte, 2));
                                // The total is the sum of the three columns after formatting and
                                // parsing them back, so it adds the rounded amounts: 56.25 in the
                                // example above.
                                PayFldScr[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PayFldScr[4]) + MBString.Str_Num_Val(PayFldScr[5]) + MBString.Str_Num_Val(PayFldScr[6]));
                                nspc = clcs;
                                break;
                            case 9:     //'Rate
                                // Only regular hours are charged here. The totals column equals
                                // the regular amount, and its formula refers to regamt alone.
                                PayFldScr[2] = "RegHr";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(FstTot * ClcRte, 2));
                                PayFldScr[5] = "";
                                PayFldScr[6] = "";
                                PayFldScr[7] = PayFldScr[4];
                                nspc = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec*regamt" + GlobalValues.CHR167;
                                break;
                            // Method 10 shows no type text, only the rate, and its amount is taken
                            // from Ext.
                            case 10:    //'Amount
                                PayFldScr[2] = "";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = "";
                                PayFldScr[5] = "";
                                PayFldScr[6] = "";
                                SchDed(ref DedPtr, Ext, ClcNum);
                                if (DedPtr > 0)
                                {
                                    PayFldScr[7] = MBString.Str_Fmt_Num(Ext[DedPtr, 1]);
                                }
                                else
                                {
                                    PayFldScr[7] = "";
                                }
                                break;
                            // Method 11 shows "Prd" with the rate, and its amount is taken from
                            // Ext.
                            case 11:    //'Amount
                                PayFldScr[2] = "Prd";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = "";
                                PayFldScr[5] = "";
                                PayFldScr[6] = "";
                                SchDed(ref DedPtr, Ext, ClcNum);
                                if (DedPtr > 0)
                                {
                                    PayFldScr[7] = MBString.Str_Fmt_Num(Ext[DedPtr, 1]);
                                }
                                else
                                {
                                    PayFldScr[7] = "";
                                }
                                break;
                            // The regular column is the literal "0", so only overtime and premium
                            // hours are charged, each at the plain rate.
                            case 12:
                                PayFldScr[2] = "Hour";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = "0";
                                PayFldScr[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(SecTot * ClcRte, 2));
                                PayFldScr[6] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(TrdTot * ClcRte, 2));
                                PayFldScr[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PayFldScr[4]) + MBString.Str_Num_Val(PayFldScr[5]) + MBString.Str_Num_Val(PayFldScr[6]));
                                nspc = clcs;
                                break;
                            // Overtime hours are charged at 1.5 times the rate and premium hours
                            // at 2 times. With 5 overtime hours, 2 premium hours and a rate of
                            // 1.00, this gives 7.50 and 4.00, for a total of 11.50.
                            case 13:
                                PayFldScr[2] = "Hour";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = "0";
                                PayFldScr[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(1.5m * SecTot * ClcRte, 2));
                                PayFldScr[6] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(2 * TrdTot * ClcRte, 2));
                                PayFldScr[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PayFldScr[4]) + MBString.Str_Num_Val(PayFldScr[5]) + MBString.Str_Num_Val(PayFldScr[6]));
                                nspc = clcs;
                                break;
                            // Regular hours are charged at the rate, while overtime and premium
                            // hours are both charged at 1.5 times the rate.
                            case 14:    //'Tbl2
                                PayFldScr[2] = "Hour";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(FstTot * ClcRte, 2));
                                PayFldScr[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(1.5m * SecTot * ClcRte, 2));
                                PayFldScr[6] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(1.5m * TrdTot * ClcRte, 2));
                                PayFldScr[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PayFldScr[4]) + MBString.Str_Num_Val(PayFldScr[5]) + MBString.Str_Num_Val(PayFldScr[6]));
                                nspc = clcs;
                                break;
                            // Regular, overtime and premium hours are charged at 1, 1.5 and 2
                            // times the rate.
                            case 15:    //'CmpHrs*CmpRte
                                PayFldScr[2] = "Hour";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(FstTot * ClcRte, 2));
                                PayFldScr[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(1.5m * SecTot * ClcRte, 2));
                                PayFldScr[6] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(2 * TrdTot * ClcRte, 2));
                                PayFldScr[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PayFldScr[4]) + MBString.Str_Num_Val(PayFldScr[5]) + MBString.Str_Num_Val(PayFldScr[6]));
                                nspc = clcs;
                                break;
                            // Regular hours are charged at the rate, while overtime and premium
                            // hours are charged at twice the rate.
                            case 16:    //'CmpOvt*CmpRte
                                PayFldScr[2] = "Hour";
                                PayFldScr[3] = PayFldArray[4];
                                PayFldScr[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(FstTot * ClcRte, 2));
                                PayFldScr[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(2 * SecTot * ClcRte, 2));
                                PayFldScr[6] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(2 * TrdTot * ClcRte, 2));
                                PayFldScr[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PayFldScr[4]) + MBString.Str_Num_Val(PayFldScr[5]) + MBString.Str_Num_Val(PayFldScr[6]));
                                nspc = clcs;
                                break;
                            // Method 17 shows "Table" and no rate, and its amount is taken from
                            // Ext.
                            case 17:    //'TblAmt
                                PayFldScr[2] = "Table";
                                PayFldScr[3] = "";
                                PayFldScr[4] = "";
                                PayFldScr[5] = "";
                                PayFldScr[6] = "";
                                SchDed(ref DedPtr, Ext, ClcNum);
                                if (DedPtr > 0)
                                {
                                    PayFldScr[7] = MBString.Str_Fmt_Num(Ext[DedPtr, 1]);
                                }
                                else
                                {
                                    PayFldScr[7] = "";
                                }
                                break;
                            // Method 18 shows "None" and no rate, and its amount is taken from
                            // Ext.
                            case 18:
                                PayFldScr[2] = "None";
                                PayFldScr[3] = "";
                                PayFldScr[4] = "";
                                PayFldScr[5] = "";
                                PayFldScr[6] = "";
                                SchDed(ref DedPtr, Ext, ClcNum);
                                if (DedPtr > 0)
                                {
                                    PayFldScr[7] = MBString.Str_Fmt_Num(Ext[DedPtr, 1]);
                                }
                                else
                                {
                                    PayFldScr[7] = "";
                                }
                                break;
                        }
                        SecGrp = SecGrp + MBString.Str_Num_Val(PayFldScr[4]);
                        TrdGrp = TrdGrp + MBString.Str_Num_Val(PayFldScr[5]);
                        ArrTot = ArrTot + MBString.Str_Num_Val(PayFldScr[6]);
                        PrmTot = PrmTot + MBString.Str_Num_Val(PayFldScr[7]);
                        // The method's formula string goes in as nspc, so Rpt_Usg_Str gets a
                        // formula only for rows that are computed from hours.
                        ReportUtilities.Rpt_Usg_Str("payrec*clcnme,payrec*clctyp,payrec*payrte,payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", RptLns[7], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr, "payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", nspc);
                        rtnStatus = CBFunctions.Dbs_Nxt_Qry(ErrCnt, PayFldArray, FldObjs, Cnt, PayFldPos, PayTblVrb);
                    }
                    rtnStatus = CBFunctions.Dbs_Cls_Qry(ref Cnt, PayTblVrb);
                    ReportUtilities.Rpt_Wid_Orp("8,9", RptLns, GlobalValues.RptHdr, ref RtnBuf, ref LneLen);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[8], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr);
                    PayFldScr[1] = MBString.Str_Fmt_Num(SecGrp);
                    PayFldScr[2] = MBString.Str_Fmt_Num(TrdGrp);
                    PayFldScr[3] = MBString.Str_Fmt_Num(ArrTot);
                    PayFldScr[4] = MBString.Str_Fmt_Num(PrmTot);
                    ReportUtilities.Rpt_Usg_Str("payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlamt", RptLns[9], PayFldScr, ref RtnBuf, ref LneLen, ref GlobalValues.RptHdr, PageObject.eRowType.Fat1);
                    // Rpt_End_Rpt closes this union's output in RtnBuf before the next union
                    // starts again from the header.
                    ReportUtilities.Rpt_End_Rpt(ref RtnBuf);
                    // RecArray is created again with the same bounds, so no field from this union
                    // carries into the next record read.
                    RecArray = new string[RecArray.GetUpperBound(0) + 1];
                    sqlFilCnt = DataFunctions.Dbs_Nxt_Fil(RecFlds, FilHnd, ref RecArray);
                }

            }
            catch (CustomErrorException ex)
            {
                // Errors already of these two types are passed on without being wrapped.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is reported as a CustomErrorException whose message names this
                // report method.
                throw new CustomErrorException("Error in Rpt05010721. " + ex.Message);
            }
        }
                
    }
}
