using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
public partial class PayableReports
{

#region Remittance Advice Report Canada

/// <summary>
///  This is a subroutine converted from RENBEREN code (20401 - RPT0403.0721CAN) to MB expression
/// </summary>
/// <param name="vendorNumberToEmail">Used to optionally only email setup reports for a given vendor or all vendors.</param>
/// <param name="vendorsExcludePrint">Used to optionally exclude certain vendors from being printed.</param>
    public static void Rpt04030721CAN(string[] RptLns, decimal vendorNumberToEmail = 0, List<decimal> vendorsExcludePrint = null)
    {
        // The connection is disposed when the method returns, including on the early returns for a
        // failed field check, no rows, or a failed email.
        using (Connection Cn = DatabaseConnection.singleton.Database.CreateConnection())
        {//MB_CHANGE_VALIDATE_CN_CONNECTION_REMOVED
            decimal CotrIb = 0, TxblAt = 0, TotlAt = 0;//PR.5,NO.1,NO.2,NO.3
            string RptDta = string.Empty;//PR.6
            string RptFld = string.Empty;//PR.1
            string RptGst = string.Empty;//PR.3
            decimal NbrIvs = 0;//PR.7
            decimal VndNum = 0;//vendor break
            string RetnAt = string.Empty, DscnAt = string.Empty, AmntPd = string.Empty;//PR.8,PR.9,PR.10
            int FldCnt = 0, RptCnt = 0;//PR.2,PR.11
            string RptStr = string.Empty; //PR.12
            string FntLst = string.Empty;
            string RsvStr = string.Empty;//temp save
            int LinWth = 0, OutWth = 0;//PR.13,PR.14
            string TmpHld = string.Empty;//PR.16
            string RsvHdr = string.Empty, RptWhr = string.Empty, RptClc = string.Empty;//PR.16
            string[] OutArr = new string[11];//output line values

            //MB_C_BEGIN Rpt_Fld_Rqd
            RptFld = GlobalValues.AllFld;
            RptClc = StandardReports.Rpt_Fld_Clc();
            RptWhr = StandardReports.Rpt_Whr_Fld();
            RptFld += RptClc + RptWhr;
            // A result of -1 from the field check aborts the run. The stop light is set red so the
            // caller treats the report as cancelled.
            if (StandardReports.Rpt_Chk_Scr(ref RptFld) == -1) { PrintingStopLight.IsRed = true; return; }
            //MB_C_END

            TmpHld = GlobalValues.RptHdr;//save rpt header
            RptStr = GlobalValues.RptHdr;
            string StrBuf = string.Empty;
            // Each header line gives up its third tab-separated field as a column width, then the
            // rest of the line up to the line break. For example, lines with widths 10 and 20 give
            // OutWth 30.
            while (RptStr.Length > 0)
            {
                OutWth += (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptStr, "\t")));
                StrBuf = MBString.Str_Nxt_Str(2, ref RptStr, GlobalConstants.CrtLnf);
            }
            // The full width and the header are kept so they can be restored after each vendor's
            // advice is written.
            LinWth = OutWth;//long width line
            RsvStr = TmpHld;//rpt header
            RsvHdr = RsvStr;

            RptDta = GlobalValues.RptSql;//PR.9 where clause

            //MB_C_BEGIN Rpt_Med_Fld
            //select order: vendor/date   vnd/inv
            if (vendorNumberToEmail > 0)
            {
                // The vendor filter has to be appended before the Order By, because the Order By
                // must end the statement.
                RptDta += " And acpinv.vndnum = " + vendorNumberToEmail.ToString();
            }
            // Both orderings keep each vendor's rows next to each other, with the newest invoice
            // first. The vendor break below depends on that adjacency.
            if (GlobalValues.RptCk1 == 1 /*ON*/ ) { RptDta += " Order By actpay.vndnme, acpinv.invdte DESC"; } else { RptDta += " Order by acpinv.vndnum, acpinv.invdte DESC"; }
            var RtnDta = Cn.ReadData(RptDta, false, out RptFld, false, false);
            List<string> InvDta = RtnDta.GetFieldData();
            RptCnt = InvDta.Count;
            // The field list is exposed globally for the first data fill only.
            GlobalValues.GlbFld = RptFld;//used only for first data fill
            FldCnt = MBString.Str_Ins_Cnt(RptFld, ",") + 1;
            string[] FldArr = new string[FldCnt + 1];
            //MB_C_END


            if (RptCnt == 0) { MBMessageBox.mbMsgBox("No matching records found!"); PrintingStopLight.IsRed = true; return; }

            //Added for email only, bypass trying to print blank reports for multiple vendors
            if (vendorNumberToEmail == 0 && vendorsExcludePrint != null && vendorsExcludePrint.Count == RptCnt)
            {
                // This ends the run without printing when the exclude list has as many entries as
                // there are rows.
                PrintingStopLight.IsRed = true;
                return;
            }

            int I = 0;
            while (I < InvDta.Count)
            {
                FldArr = MBString.ConvertToStringArray(InvDta[I]);
                // Fields are 1-based, so index 0 of the global row copy is left unset.
                GlobalValues.GlbDta = new string[FldArr.GetUpperBound(0) + 1];
                for (int J = 1; J <= FldArr.GetUpperBound(0); J++)
                {
                    GlobalValues.GlbDta[J] = FldArr[J];
                }
                // Pumping messages lets a cancel set the stop light between rows.
                Application.DoEvents();
                if (PrintingStopLight.IsRed) { break; }

                //MB_C_BEGIN Rpt_Brk_IF "sendor,svndnm,sinvnum"
                VndNum = MBString.Str_Num_Val(FldArr[1]);
                // Starting the break value equal to the current vendor makes the inner loop run at
                // least once for this row.
                NbrIvs = VndNum;//always create first header depending on if one vendor was emailed

                //Skip the vendor if we are printing all reports and they are part of the exclude vendor list
                if (vendorNumberToEmail == 0 && vendorsExcludePrint != null && vendorsExcludePrint.Contains(MBString.Str_Num_Val(FldArr[1])))
                {
                    // An excluded vendor is passed over one row at a time. Each of its remaining
                    // rows comes back here and is skipped too.
                    OutWth = LinWth;
                    FldArr = new string[FldArr.GetUpperBound(0) + 1];
                    I++;
                    continue;
                }

                //MB_C_END


                //MB_C_BEGIN Rpt_Usg_Str "2  sendor/svndnm"
                TmpHld = FldArr[13];
                // The vendor header line is written from the full row before any invoice lines.
                ReportUtilities.Rpt_Usg_Str(Cn, RptFld, RptLns[1], FldArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr, PageObject.eRowType.Body2);
                //char remove and process
                //MB_C_END



                while (VndNum == NbrIvs)
                {
                    //MB_C_BEGIN Inv_Ttl
                    TotlAt += MBString.Str_Num_Val(FldArr[7]) + MBString.Str_Num_Val(FldArr[8]) + MBString.Str_Num_Val(FldArr[9]);//(9)
                    TxblAt += MBString.Str_Num_Val(FldArr[8]);
                    CotrIb += MBString.Str_Num_Val(FldArr[9]);
                    //MB_C_END

                    //MB_C_BEGIN Rpt_Usg_Str 2
                    OutArr[1] = FldArr[5];
                    OutArr[2] = FldArr[6];
                    // When a job number is present, the line shows that number followed by the job
                    // name looked up from actrec. Otherwise field 12 is shown.
                    if (FldArr[11].Length > 0)
                    {OutArr[3] = FldArr[11] + "   " + MiddleMan.GetField(Cn, "actrec", "jobnme", MBString.Str_Num_Val(FldArr[11]).ToString(), "recnum");}
                    else
                    {OutArr[3] = FldArr[12];}
                    ReportUtilities.Rpt_Usg_Str(Cn, "acpinv.invnum,acpinv.invdte,acpinv*jobnam", RptLns[2], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);
                    //MB_C_END

                    //MB_C_BEGIN Rpt_Usg_Str 3
                    OutArr[1] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(FldArr[7]) + MBString.Str_Num_Val(FldArr[8]) + MBString.Str_Num_Val(FldArr[9]));//(9)
                    OutArr[2] = FldArr[8];
                    OutArr[3] = FldArr[9];
                    ReportUtilities.Rpt_Usg_Str(Cn, "acpinv.invbal,acppmt.dsctkn,acppmt.amount", RptLns[3], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);
                    //MB_C_END

                    //MB_C_BEGIN Rpt_Fil_Arr
                    FldArr = new string[FldArr.GetUpperBound(0) + 1];
                    I++;
                    // Past the last row, 0 is used to end the inner loop. The next row's vendor
                    // number is what signals a vendor break.
                    if (I == InvDta.Count) { NbrIvs = 0; }//force last to vendor move
                    else
                    {
                        FldArr = MBString.ConvertToStringArray(InvDta[I]);
                        NbrIvs = MBString.Str_Num_Val(FldArr[1]);
                    }//Vendor count is used for breaks
                     //MB_C_END
                }//while same vendor

                //MB_C_BEGIN Rpt_Usg_Str 4    total line
                OutArr[1] = MBString.Str_Fmt_Num(TotlAt, 0);//(0) NO.1 vendor total amount
                OutArr[2] = MBString.Str_Fmt_Num(TxblAt, 0);//(0) NO.2 vendor taxable
                OutArr[3] = MBString.Str_Fmt_Num(CotrIb, 0);//(0) NO.3 vendor tax total
                // Lines 4 and 5 are passed together before either is written.
                ReportUtilities.Rpt_Wid_Orp(Cn, "4,5", RptLns, GlobalValues.RptHdr, ref RsvHdr, ref OutWth);
                // Line 4 is the vendor total line. It is written from the three summed amounts,
                // each formatted with no decimals.
                ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[4], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);
                //MB_C_END

                //MB_C_BEGIN Rpt_Usg_Str 5    vendor totals
                ReportUtilities.Rpt_Usg_Str(Cn, "acpinv.invbal,acppmt.dsctkn,acppmt.amount", RptLns[5], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                //MB_C_END

                //MB_C_BEGIN Rpt_End_Rpt
                ReportUtilities.Rpt_End_Rpt(Cn, ref RsvHdr);
                // After each vendor's advice ends, the width and header are reset so the next
                // vendor starts from the saved report header.
                OutWth = LinWth; RsvHdr = RsvStr;
                //MB_C_END

                //Email if specified
                if (vendorNumberToEmail > 0)
                {
                    PrintDocument Rtn_Pnt = PrinterSetup.GetDocument();
                    // StandardPrintController prints without showing a progress dialog for each
                    // emailed advice.
                    Rtn_Pnt.PrintController = new StandardPrintController();
                    Rtn_Pnt.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L" ? true : false;
                    Rtn_Pnt.PrintPage += ReportUtilities.PrintAllPages;                //caught every 'printpage' event
                    GlobalValues.IsPrinterOutput = true;                               //TRUE till finished with write obj rpt
                    // Page numbering restarts for the exported file.
                    GlobalValues.RptPgn = 0;
                    string pdfReceipt = string.Empty;
                    string vendorName = MiddleMan.GetField(Cn, "actpay", "vndnme", vendorNumberToEmail.ToString(), "recnum");
                    string companyName = MiddleMan.GetField(Cn, "cmpany", "cmpnme", "", "");

                    // The PDF path is built from the header value saved from this vendor's row.
                    pdfReceipt = BuildTempPDFFile(TmpHld, vendorName, companyName);

                    // The export printer has to be selected and initialized with the PDF path
                    // before Print, so the pages go to that file.
                    PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                    PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, pdfReceipt);
                    Rtn_Pnt.Print();

                    // The path is recorded in the shared receipt list.
                    _directDepositEmailReceiptFilePaths.Add(pdfReceipt);
                    var emailData = new List<EmailData>();
                    // Field 9's running total is passed with the email.
                    emailData.Add(CreateEmail(TmpHld, vendorName, companyName, pdfReceipt, GetDirectDepositEmail(Cn, vendorNumberToEmail), CotrIb));
                    // A failed send stops the whole run and returns without resetting the totals.
                    if (!SentEmail(emailData))
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }

                // This runs only when no email failed.
                TotlAt = 0;//must reset to calc subsequent vendor totals for rest of vendors
                TxblAt = 0;
                CotrIb = 0;
            }//wend while data line by line
        }//End Using
    }//MB_CHANGE_IGNORE_DISPOSE //MB_CHANGE_VALIDATE_CN_CONNECTION_REMOVED
#endregion


#region Remittance Advice Report USA

/// <summary>
///  This is a subroutine converted from RENBEREN code (20401 - RPT0403.0821USA) to MB expression
/// </summary>
/// <param name="vendorNumberToEmail">Used to optionally only email setup reports for a given vendor or all vendors.</param>
/// <param name="vendorsExcludePrint">Used to optionally exclude certain vendors from being printed.</param>
/// <remarks>Report number: 0403.0821USA</remarks>
    public static void Rpt04030821USA(string[] RptLns, decimal vendorNumberToEmail = 0, List<decimal> vendorsExcludePrint = null)
    {
        using (Connection Cn = DatabaseConnection.singleton.Database.CreateConnection())
        {//MB_CHANGE_VALIDATE_CN_CONNECTION_REMOVED
            decimal CotrIb = 0, TxblAt = 0, TotlAt = 0;//NO.1,NO.2,NO.3
            decimal RetnTl = 0;//NO.5
            string RptDta; //PR.6
            string RptFld = string.Empty;//PR.1
            string RptGst = string.Empty;//PR.3
            decimal NbrIvs = 0;//PR.7
            decimal VndNum = 0;//vendor break
            string RetnAt = string.Empty, DscnAt = string.Empty, AmntPd = string.Empty;//PR.8,PR.9,PR.10
            int FldCnt = 0, RptCnt = 0;//PR.2,PR.11
            string RptStr, FntLst, RsvStr;//PR.12
            int LinWth = 0, OutWth = 0;//PR.13,PR.14
            string TmpHld;//PR.16
            string RsvHdr, RptWhr, RptClc;//PR.16
            string[] OutArr = new string[11];//output line values

            //MB_C_BEGIN Rpt_Fld_Rqd
            RptFld = GlobalValues.AllFld;
            RptClc = StandardReports.Rpt_Fld_Clc();
            RptWhr = StandardReports.Rpt_Whr_Fld();
            RptFld += RptClc + RptWhr;
            if (StandardReports.Rpt_Chk_Scr(ref RptFld) == -1) { PrintingStopLight.IsRed = true; return; }
            //MB_C_END

            TmpHld = GlobalValues.RptHdr;//save rpt header
            RptStr = GlobalValues.RptHdr;
            string StrBuf = string.Empty;
            while (RptStr.Length > 0)
            {
                OutWth += (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptStr, "\t")));
                StrBuf = MBString.Str_Nxt_Str(2, ref RptStr, GlobalConstants.CrtLnf);
            }
            LinWth = OutWth;//long width line
            RsvStr = TmpHld;//rpt header
            RsvHdr = RsvStr;

            RptDta = GlobalValues.RptSql;//PR.9 where clause

            //MB_C_BEGIN Rpt_Med_Fld
            //select order: vendor/date   vnd/inv
            if (vendorNumberToEmail > 0)
            {
                RptDta += " And acpinv.vndnum = " + vendorNumberToEmail.ToString();
            }
            if (GlobalValues.RptCk1 == 1 /*ON*/ ) { RptDta += " Order By actpay.vndnme, acpinv.invdte DESC"; } else { RptDta += " Order by acpinv.vndnum, acpinv.invdte DESC"; }
            var RtnDta = Cn.ReadData(RptDta, false, out RptFld, false, false);
            List<string> InvDta = RtnDta.GetFieldData();
            RptCnt = InvDta.Count;
            GlobalValues.GlbFld = RptFld;//used only for first data fill
            FldCnt = MBString.Str_Ins_Cnt(RptFld, ",") + 1;
            string[] FldArr = new string[FldCnt + 1];
            //MB_C_END


            if (RptCnt == 0) { MBMessageBox.mbMsgBox("No matching records found!"); PrintingStopLight.IsRed = true; return; }

            //Added for email only, bypass trying to print blank reports for multiple vendors
            if (vendorNumberToEmail == 0 && vendorsExcludePrint != null && vendorsExcludePrint.Count == RptCnt)
            {
                PrintingStopLight.IsRed = true;
                return;
            }

            int I = 0;
            while (I < InvDta.Count)
            {
                FldArr = MBString.ConvertToStringArray(InvDta[I]);
                GlobalValues.GlbDta = new string[FldArr.GetUpperBound(0) + 1];
                for (int J = 1; J <= FldArr.GetUpperBound(0); J++)
                {
                    GlobalValues.GlbDta[J] = FldArr[J];
                }
                Application.DoEvents();
                if (PrintingStopLight.IsRed) { break; }

                //MB_C_BEGIN Rpt_Brk_IF "sendor,svndnm,sinvnum"
                VndNum = MBString.Str_Num_Val(FldArr[1]);
                NbrIvs = VndNum;//always create first header depending on if one vendor was emailed

                //Skip the vendor if we are printing all reports and they are part of the exclude vendor list
                if (vendorNumberToEmail == 0 && vendorsExcludePrint != null && vendorsExcludePrint.Contains(MBString.Str_Num_Val(FldArr[1])))
                {
                    OutWth = LinWth;
                    FldArr = new string[FldArr.GetUpperBound(0) + 1];
                    I++;
                    continue;
                }

                //MB_C_END

                TmpHld = FldArr[14];
                // In this layout the saved header value comes from field 14.
                ReportUtilities.Rpt_Usg_Str(Cn, RptFld, RptLns[1], FldArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr, PageObject.eRowType.Body2);//char remove & process

                while (VndNum == NbrIvs)
                {
                    //MB_C_BEGIN Inv_Ttl
                    TxblAt += MBString.Str_Num_Val(FldArr[7]) + MBString.Str_Num_Val(FldArr[9]) + MBString.Str_Num_Val(FldArr[10]);//(0) nx75 inv_ttl no.1 inv_ttl with removal of retnat, nxxnet & coslbr
                    TotlAt += MBString.Str_Num_Val(FldArr[8]);
                    CotrIb += MBString.Str_Num_Val(FldArr[9]);
                    // Retainage is field 10, accumulated per vendor.
                    RetnTl += MBString.Str_Num_Val(FldArr[10]);
                    //MB_C_END

                    //MB_C_BEGIN Rpt_Usg_Str 2
                    OutArr[1] = FldArr[5];
                    OutArr[2] = FldArr[6];
                    // When field 12 holds a job number, the line shows that number followed by the
                    // job name from actrec. Otherwise field 13 is shown.
                    if (FldArr[12].Length > 0)
                    {OutArr[3] = FldArr[12] + "   " + MiddleMan.GetField(Cn, "actrec", "jobnme", MBString.Str_Num_Val(FldArr[12]).ToString(), "recnum");}
                    else
                    {OutArr[3] = FldArr[13];}
                    ReportUtilities.Rpt_Usg_Str(Cn, "acpinv.invnum,acpinv.invdte,acpinv*jobnam", RptLns[2], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);
                    //MB_C_END

                    //MB_C_BEGIN Rpt_Usg_Str 3
                    OutArr[1] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(FldArr[7]) + MBString.Str_Num_Val(FldArr[9]) + MBString.Str_Num_Val(FldArr[10]));//(1) inv sum minus dsc/cst nx75
                    OutArr[2] = FldArr[8];
                    OutArr[3] = FldArr[9];
                    OutArr[4] = FldArr[10];
                    ReportUtilities.Rpt_Usg_Str(Cn, "acpinv.invbal,acpinv.retain,acppmt.dsctkn,acppmt.amount", RptLns[3], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);
                    //MB_C_END

                    //MB_C_BEGIN Rpt_Fil_Arr
                    FldArr = new string[FldArr.GetUpperBound(0) + 1];
                    I++;
                    // Past the last row, 0 is used to end the inner loop. Otherwise the next row's
                    // vendor number decides whether the vendor breaks.
                    if (I == InvDta.Count) { NbrIvs = 0; }//force last to vendor move
                    else
                    {//MB_FLAGCHANGED
                        FldArr = MBString.ConvertToStringArray(InvDta[I]);
                        NbrIvs = MBString.Str_Num_Val(FldArr[1]);
                    }//Vendor count is used for breaks
                     //MB_C_END
                }//while same vendor

                //MB_C_BEGIN Rpt_Usg_Str 4    total line
                OutArr[1] = MBString.Str_Fmt_Num(TxblAt, 0);//(0) NO.1 vendor total amount no.75
                OutArr[2] = MBString.Str_Fmt_Num(TotlAt, 0);//(0) NO.2 vendor taxable
                OutArr[3] = MBString.Str_Fmt_Num(CotrIb, 0);//(0) NO.3 vendor tax total
                // The retainage total fills a fourth column on the total line.
                OutArr[4] = MBString.Str_Fmt_Num(RetnTl, 0);//(0) vendor with retainage
                ReportUtilities.Rpt_Wid_Orp(Cn, "4,5", RptLns, GlobalValues.RptHdr, ref RsvHdr, ref OutWth);
                ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[4], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);
                //MB_C_END

                //MB_C_BEGIN Rpt_Usg_Str 5    vendor totals
                ReportUtilities.Rpt_Usg_Str(Cn, "acpinv.invbal,acpinv.retain,acppmt.dsctkn,acppmt.amount", RptLns[5], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr, PageObject.eRowType.Total);//vendor totals
                // Lines 6 and 7 reuse the total values already placed in the output array.
                ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[6], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);//Minus DSC

                ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[7], OutArr, ref RsvHdr, ref OutWth, ref GlobalValues.RptHdr);//PAID=WHOLE DOL
                                                                                                        //MB_C_END

                //MB_C_BEGIN Rpt_End_Rpt
                ReportUtilities.Rpt_End_Rpt(Cn, ref RsvHdr);
                // The width and header are restored so the next vendor's advice starts from the
                // saved report header.
                OutWth = LinWth; RsvHdr = RsvStr;
                //MB_C_END

                //Email if specified
                if (vendorNumberToEmail > 0)
                {
                    PrintDocument Rtn_Pnt = PrinterSetup.GetDocument();
                    Rtn_Pnt.PrintController = new StandardPrintController();
                    Rtn_Pnt.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L" ? true : false;
                    // Every page event is handled by the shared page printer.
                    Rtn_Pnt.PrintPage += ReportUtilities.PrintAllPages;                //caught every 'printpage' event
                    GlobalValues.IsPrinterOutput = true;                               //TRUE till finished with write obj rpt
                    GlobalValues.RptPgn = 0;
                    string pdfReceipt = string.Empty;
                    string vendorName = MiddleMan.GetField(Cn, "actpay", "vndnme", vendorNumberToEmail.ToString(), "recnum");
                    string companyName = MiddleMan.GetField(Cn, "cmpany", "cmpnme", "", "");

                    pdfReceipt = BuildTempPDFFile(TmpHld, vendorName, companyName);

                    // The export printer has to be set and initialized with the PDF path before
                    // Print, so the pages go to that file.
                    PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                    PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, pdfReceipt);
                    Rtn_Pnt.Print();

                    _directDepositEmailReceiptFilePaths.Add(pdfReceipt);
                    var emailData = new List<EmailData>();
                    // The retainage total is passed with this email.
                    emailData.Add(CreateEmail(TmpHld, vendorName, companyName, pdfReceipt, GetDirectDepositEmail(Cn, vendorNumberToEmail), RetnTl));
                    // A failed send stops the whole run and returns without resetting the totals.
                    if (!SentEmail(emailData)) {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }

                // The totals are cleared so the next vendor's sums start at zero.
                TxblAt = 0;
                TotlAt = 0;
                CotrIb = 0;
                RetnTl = 0;
            }
        }//End Using
    }//MB_CHANGE_IGNORE_DISPOSE //MB_CHANGE_VALIDATE_CN_CONNECTION_REMOVED
#endregion
}

}
