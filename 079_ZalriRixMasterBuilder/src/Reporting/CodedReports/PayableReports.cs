/*
 * Posts one payable voucher inside the given transaction. It parses a tab-delimited voucher
 * string, looks up the vendor's name and address in actpay, and writes a ledger record through
 * GL.Dbs_Lgr_Rcd. The values that call returns feed the ledger detail lines written by
 * GL.Dbs_Lgr_Grd, the optional 1099 update, and an acppmt payment row for each invoice entry
 * listed after the fifth field. An alert is then sent if DateFunctions reports a mismatch between
 * period, year and transaction date. Every database call uses the same transaction passed in.
 */
using System;
using System.Collections.Generic;

using NorveTor.ReportManager.Filtering;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using NorveTor.ReportManager.CommonEnums;
using SourceType = NorveTor.DB.Constants.GL.Enums.LedgerEntries;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayableReports
    {

        /// <summary>
        /// VarDta[2] supplies the transaction date used for trndte, chkdte and the alert. Only
        /// index 2 is read. APPrd and postingYear are written as text into the ledger record and
        /// the payment rows.
        /// </summary>
        private static void PostVoucher(Transaction transaction, string strVoucherData, string[] VarDta, int postingYear, int APPrd,
                                        decimal VchAct, int Upd1099Bal)
        {
            string InnerData;
            decimal VenInv,  DscAmt, InnAmt, DueAmt, Amt, Dsc, VenNum;
            string ChkNum;
            string Nme, Adr1, Adr2, City, StateByName, Zip, Adr3, Tmp, Ven, VGL;

            VenNum = 0;
            ChkNum = string.Empty;
            string strPostingYear = postingYear.ToString();
            string strAPPRD = APPrd.ToString();

            Dsc = Amt = DscAmt = DueAmt = InnAmt = VenInv = 0;
            InnerData = Tmp = string.Empty;

            InnerData = strVoucherData;

            // The leading fields, in order, are check number, vendor record number, amount,
            // discount and payee2 text. Each call takes the next tab-separated field off
            // InnerData. Whatever remains afterwards is kept in Tmp as the list of invoice
            // entries.
            ChkNum = MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR09);
            VenNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR09));
            Amt = MBString.Str_Num_Val(MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR09));
            Dsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR09));
            Adr3 = MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR09);
            Tmp = InnerData;

            // Reads the six vendor columns for the vendor record number as one tab-separated
            // string, which is split below in the same column order.
            Ven = MiddleMan.GetField(transaction, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde",
                                     VenNum.ToString(), "recnum");
            Nme = MBString.Str_Nxt_Str((1), ref Ven, MBString.CHR09);
            Adr1 = MBString.Str_Nxt_Str((1), ref Ven, MBString.CHR09);
            Adr2 = MBString.Str_Nxt_Str((1), ref Ven, MBString.CHR09);
            City = MBString.Str_Nxt_Str((1), ref Ven, MBString.CHR09);
            StateByName = MBString.Str_Nxt_Str((1), ref Ven, MBString.CHR09);
            Zip = MBString.Str_Nxt_Str((1), ref Ven, MBString.CHR09);
            // Builds the ledger record as alternating tab-separated field-name and value pairs.
            strVoucherData = "trnnum" + MBString.CHR09 + ChkNum + MBString.CHR09;
            strVoucherData = strVoucherData + "trndte" + MBString.CHR09 + VarDta[2] + MBString.CHR09;
            strVoucherData = strVoucherData + "dscrpt" + MBString.CHR09 + "Voucher" + MBString.CHR09;
            // Status is 1 when either the amount or the discount is nonzero. A voucher with Amt 0
            // and Dsc 0 gets status 3.
            if ((System.Math.Abs(Amt) > 0) || (System.Math.Abs(Dsc) > 0))
            {
                strVoucherData = strVoucherData + "status" + MBString.CHR09 + "1" + MBString.CHR09;
            }
            else
            {
                strVoucherData = strVoucherData + "status" + MBString.CHR09 + "3" + MBString.CHR09;
            }
            strVoucherData = strVoucherData + "srcnum" + MBString.CHR09 + "15" + MBString.CHR09;
            strVoucherData = strVoucherData + "actprd" + MBString.CHR09 + strAPPRD + MBString.CHR09;
            strVoucherData = strVoucherData + "postyr" + MBString.CHR09 + strPostingYear + MBString.CHR09;
            // entdte is the current date from MBDate.CurDte, while trndte comes from VarDta[2].
            strVoucherData = strVoucherData + "entdte" + MBString.CHR09 + MBDate.CurDte() + MBString.CHR09;
            strVoucherData = strVoucherData + "payee1" + MBString.CHR09 + Nme + MBString.CHR09;
            strVoucherData = strVoucherData + "payee2" + MBString.CHR09 + Adr3 + MBString.CHR09;
            strVoucherData = strVoucherData + "addrs1" + MBString.CHR09 + Adr1 + MBString.CHR09;
            strVoucherData = strVoucherData + "addrs2" + MBString.CHR09 + Adr2 + MBString.CHR09;
            strVoucherData = strVoucherData + "ctynme" + MBString.CHR09 + City + MBString.CHR09;
            strVoucherData = strVoucherData + "state_" + MBString.CHR09 + StateByName + MBString.CHR09;
            strVoucherData = strVoucherData + "zipcde" + MBString.CHR09 + Zip + MBString.CHR09;
            strVoucherData = strVoucherData + "usrnme" + MBString.CHR09 + GlobalConstants.CurUsr + MBString.CHR09;
            strVoucherData = strVoucherData + "vndnum" + MBString.CHR09 + VenNum.ToString() + MBString.CHR09;
            string dblgrs = string.Empty;
            // DueAmt receives the value returned by Dbs_Lgr_Rcd, and VenInv is filled through ref.
            // Both are reused by the ledger detail, 1099, payment and alert steps below, so this
            // call must come first.
            DueAmt = GL.Dbs_Lgr_Rcd(transaction, strVoucherData, ref VenInv, out dblgrs);

            // Detail lines are separated by carriage returns and their fields by tabs. The vendor
            // line puts Amt in the fourth field, while the VchAct line puts it in the fifth.
            VGL = ChkNum + MBString.CHR09 + LedgerProps.LgrDed[6] + MBString.CHR09 + VenNum + MBString.CHR09 + Amt + "\t" + "\r";
            VGL = VGL + ChkNum + MBString.CHR09 + VchAct + "\t\t\t" + Amt + "\r";
            // A nonzero discount adds two more lines: Dsc goes in the fourth field against
            // LgrDed[6] and in the fifth field against LgrDed[11].
            if (System.Math.Abs(Dsc) > 0)
            {
                VGL = VGL + "Discount" + MBString.CHR09 + LedgerProps.LgrDed[6] + MBString.CHR09 + VenNum + MBString.CHR09 + Dsc + MBString.CHR09 + "\r";
                VGL = VGL + "Discount" + MBString.CHR09 + LedgerProps.LgrDed[11] + MBString.CHR09 + MBString.CHR09 + MBString.CHR09 + Dsc + "\r";
            }

            GL.Dbs_Lgr_Grd(transaction, dblgrs, VGL, DueAmt, APPrd, postingYear, LedgerProps.LgrDed);

            // The 1099 balance is updated only when Upd1099Bal is exactly -1; any other value
            // skips it.
            if (Upd1099Bal == -1)
                DBFunctions.Dbs_Upd_199(transaction, VenInv, Amt);

            // Each remaining tab-separated entry holds three CHR165-separated values: the acpinv
            // record number, the discount taken and the amount paid. The loop ends once Tmp has
            // been fully consumed.
            while (Tmp.Length > 0)
            {
                InnerData = MBString.Str_Nxt_Str((1), ref Tmp, MBString.CHR09);
                InnAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR165));
                DscAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR165));
                Amt = MBString.Str_Num_Val(MBString.Str_Nxt_Str((1), ref InnerData, MBString.CHR165));
                // Entries whose record number is zero or negative are skipped.
                if (InnAmt > 0)
                {
                    string[] APPMT_array = new string[12];
                    // Fetches the invoice's _idnum so the payment row can reference its parent
                    // invoice through _idref.
                    string InvVenNum = MiddleMan.GetField(transaction, "acpinv", "_idnum", InnAmt.ToString(), "recnum");
                    List<RecordDataInfo> APPMTArray = new List<RecordDataInfo>();
                    APPMTArray.Add(new RecordDataInfo("_idref", InvVenNum));
                    APPMTArray.Add(new RecordDataInfo("recnum", InnAmt.ToString()));
                    APPMTArray.Add(new RecordDataInfo("dscrpt", "Voucher"));
                    APPMTArray.Add(new RecordDataInfo("chknum", ChkNum));
                    APPMTArray.Add(new RecordDataInfo("chkdte", VarDta[2].ToString()));
                    APPMTArray.Add(new RecordDataInfo("actper", APPrd.ToString()));
                    APPMTArray.Add(new RecordDataInfo("amount", Amt.ToString()));
                    APPMTArray.Add(new RecordDataInfo("dsctkn", DscAmt.ToString()));
                    // lgrrec ties each payment row to the ledger record through the VenInv value
                    // filled by Dbs_Lgr_Rcd.
                    APPMTArray.Add(new RecordDataInfo("lgrrec", VenInv.ToString()));
                    APPMTArray.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                    MiddleMan.AddNewChildRecord(transaction, "acppmt", APPMTArray);
                    // After the payment row is added, the invoice is updated with the amount paid,
                    // the discount and the payee2 text.
                    DBFunctions.Dbs_Upd_Inv(transaction, InnAmt, Amt, DscAmt, Adr3);
                }
            }

            // The alert is sent only when this check flags a mismatch. It reuses DueAmt as the
            // drill-down record number in lgrtrn.
            bool dateMismatch = DateFunctions.AlertPostDateMismatch(transaction, APPrd, APPostingYear, VarDta[2]);
            if (dateMismatch)
            {
                ProgramAlertManager.ProgramAlert alert = ProgramAlertManager.InitializeAlert();
                alert.RecordNumber = DueAmt;
                alert.DrillTable = "lgrtrn";
                alert.TransactionSource = (int)SourceType.AccountsPayable;
                alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                alert.PostDateMismatch = dateMismatch;
                alert.PostingYear = APPostingYear;
                alert.Period = APPrd;
                alert.TransactionDate = VarDta[2];
                ProgramAlertManager.SendProgamAlerts(transaction, alert);
            }
        }
    }
}
