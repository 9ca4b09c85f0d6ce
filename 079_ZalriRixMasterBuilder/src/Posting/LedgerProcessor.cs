/*
 * Posts accounts-payable payments to the general ledger and checks inventory and tax rules used
 * during posting. The credit card and direct deposit methods build a tab-delimited ledger header
 * and create the ledger record. They then write balanced ledger lines and walk parallel
 * tab-delimited invoice and amount lists, adding a payment child record and updating each invoice,
 * all inside the caller's transaction. The part quantity validation reads a grid through its
 * field-name array and totals stock-part quantity changes, including lines from an invoice being
 * voided, before asking the inventory logic whether totals would be exceeded. Another routine nets
 * each account's debit against its credit before appending ledger grid rows.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.TransactionProcessor;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SpsWrapper;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Posting
{
    /// <summary>
    /// Summary description for LedgerProcessor.
    /// </summary>
	internal partial class LedgerProcessor
	{
		/// <summary>
		/// These fields are static, so their values belong to the class rather than to any one call
		/// and are shared by every caller in the process.
		/// </summary>
		private static bool BufferOn;
		private static int DistCnt;
		private static int EntCnt;
		private static string[,] CachedDistricts;
		private static string[,] CachedEntities;

        /// <summary>
        /// Is the given equipment purchase taxable?
        /// </summary>
        /// <param name="transaction">The transaction to use</param>
        /// <param name="curJobNum">The job number we're checking for</param>
        /// <returns>True if the equipment purchase should be taxed</returns>
        public static bool Is_Equip_Taxable(Transaction transaction, decimal curJobNum)
        {
            // Starts false, so any edition other than the two tested below reports the purchase as
            // not taxable.
            bool blnEquipTaxable = false;
            string strTemp = string.Empty;
            string strEquipTaxable = string.Empty;

            if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
            {
                // The job record comes back as one tab-separated string holding the sales tax
                // district number followed by the cost type flag.
                string strJobRecord = MiddleMan.GetField(transaction, "actrec", "slstax,csttye", curJobNum.ToString(), "recnum");

                // Str_Nxt_Str takes the string by ref and consumes the first field, so after this
                // line strJobRecord holds only the remaining flag that the switch tests.
                decimal curSlsTaxDistNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strJobRecord, "\t"));

                // A job-level Y or N overrides the district; any other value defers to the
                // district's equipment tax setting.
                switch (strJobRecord.ToUpper())
                {
                    case "Y":
                        {
                            strEquipTaxable = "Y";
                        }
                        break;
                    // An explicit N leaves strEquipTaxable unset, so the result stays false
                    // without consulting the district.
                    case "N":
                        {
                            //looks like we do nothing if this stuff is set.
                            //there's no otherwise so we don't default to Y.
                        }
                        break;
                    default:
                        {
                            // Only a positive district number is looked up. With no district, an
                            // unset job flag means not taxable. For example, with district 5 and a
                            // blank flag, the eqptax field of district 5 decides.
                            if (curSlsTaxDistNum > GlobalConstants.curZero)
                            {
                                strTemp = MiddleMan.GetField(transaction, "taxdst", "eqptax", curSlsTaxDistNum.ToString(), "recnum");

                                // Upper-casing lets a stored lowercase y count as taxable in the
                                // comparison below.
                                strEquipTaxable = strTemp.ToUpper();
                            }
                        } break;
                }

                if (strEquipTaxable == "Y")
                {
                    blnEquipTaxable = true;
                }
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.LiteContractor)
            {
                //always true...
                blnEquipTaxable = true;
            }

            return (blnEquipTaxable);
        }

        /// <summary>
        /// Convenience overload that supplies the current fiscal year as the posting year and
        /// forwards every other argument unchanged.
        /// </summary>
        public static decimal Lgr_Pst_Vnd_CreditCard(Transaction transaction, string transactionDate, string transactionNumber, decimal vendor, decimal vendorTotalAmount, decimal vendorTotalDiscountAmount, string invoiceList, string invoiceToPayAmountList, decimal creditCardAccount, decimal creditCardSubAct, int prdSet)
        {
            return Lgr_Pst_Vnd_CreditCard(transaction, transactionDate, transactionNumber, vendor, vendorTotalAmount, vendorTotalDiscountAmount, invoiceList, invoiceToPayAmountList, creditCardAccount, creditCardSubAct, PeriodHelper.GetCurrentFiscalYear(transaction), prdSet);
        }

        /// <summary>
        /// Create a general ledger journal entry and apply the provided invoices for a credit card payment
        /// </summary>
        /// <param name="transaction">The transaction to use</param>
        /// <param name="transactionDate">The transaction date</param>
        /// <param name="transactionNumber">A unique identifier for this payment (Sage didn't call it a reference # before)</param>
        /// <param name="vendor">The vendor recnum</param>
        /// <param name="vendorTotalAmount">How much we are paying this vendor</param>
        /// <param name="vendorTotalDiscountAmount">How much we are discounting for this vendor</param>
        /// <param name="invoiceList">The list of invoice identifiers we are paying</param>
        /// <param name="invoiceToPayAmountList">The list of amounts to pay against those invocies</param>
        /// <param name="creditCardAccount">The company credit card account recnum</param>
        /// <param name="creditCardSubAct">The sub account to use with the company cc account (Job if job related, or overhead)</param>
        /// <returns>The recnum of the record posted</returns>
        public static decimal Lgr_Pst_Vnd_CreditCard(Transaction transaction, string transactionDate, string transactionNumber, decimal vendor, decimal vendorTotalAmount, decimal vendorTotalDiscountAmount, string invoiceList, string invoiceToPayAmountList, decimal creditCardAccount, decimal creditCardSubAct, int postingYear, int prdSet)
        {
            decimal curPayInv = 0;
            string strLgrGrd = string.Empty;
            decimal curLgrRcd = 0;
            decimal curLgrRnm = 0;
            string strLedger = string.Empty;
            string strExpirationDateTemp = string.Empty;
            string strVendorInfoTemp = string.Empty;
            string strVendorName = string.Empty;
            string strAddress1 = string.Empty;
            string strAddress2 = string.Empty;
            string strCity = string.Empty;
            string strState = string.Empty;
            string strZip = string.Empty;

            //get vendor info
            strVendorInfoTemp = MiddleMan.GetField(transaction, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", vendor.ToString(), "recnum");
            // Each call removes the next tab-separated field from strVendorInfoTemp, so these
            // lines must stay in the same order as the field list requested above.
            strVendorName = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strAddress1 = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strAddress2 = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strCity = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strState = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strZip = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);

            // The ledger header is built as alternating field-name and value pairs, each followed
            // by a tab, and GL.Dbs_Lgr_Rcd consumes it in that form.
            strLedger = "trnnum" + "\t" + transactionNumber + "\t";
            strLedger += "trndte" + "\t" + transactionDate + "\t";
            // The certificate lookup matches on both the vendor recnum and job number 0, so only
            // the vendor's non-job certificate is checked.
            Dictionary<string, string> findValues = new Dictionary<string, string>();
            findValues.Add("recnum", vendor.ToString());
            findValues.Add("jobnum", "0");
            strExpirationDateTemp = MiddleMan.GetField(transaction, "vndcrt", "expdte", findValues);

            // An empty expiration date means no certificate date is stored, and it is not flagged.
            // A date earlier than today tags the purchase order field with compexp.
            if (strExpirationDateTemp != string.Empty && MBDate.Date2Num(strExpirationDateTemp) < MBDate.Date2Num(MBDate.CurDte()))
            {
                strLedger += "pchord" + "\t" + "compexp" + "\t";
            }
            strLedger += "dscrpt" + "\t" + "A/P Credit Card" + "\t";

            // Status 1 is used when either the payment or the discount is nonzero. A payment where
            // both are zero is posted with status 3.
            if (Math.Abs(vendorTotalAmount) > GlobalConstants.curZero || Math.Abs(vendorTotalDiscountAmount) > GlobalConstants.curZero)
            {
                strLedger += "status" + "\t" + "1" + "\t";
            }
            else
            {
                strLedger += "status" + "\t" + "3" + "\t";
            }

            // Source number 25 identifies credit card postings, and the direct deposit method uses
            // 29 instead.
            strLedger += "srcnum" + "\t" + "25" + "\t";
            strLedger += "actprd" + "\t" + prdSet.ToString() + "\t";
            strLedger += "postyr" + "\t" + postingYear.ToString() + "\t";
            strLedger += "entdte" + "\t" + MBDate.CurDte() + "\t";
            strLedger += "payee1" + "\t" + strVendorName + "\t";
            strLedger += "payee2" + "\t" + "" + "\t";
            strLedger += "addrs1" + "\t" + strAddress1 + "\t";
            strLedger += "addrs2" + "\t" + strAddress2 + "\t";
            strLedger += "ctynme" + "\t" + strCity + "\t";
            strLedger += "state_" + "\t" + strState + "\t";
            strLedger += "zipcde" + "\t" + strZip + "\t";
            strLedger += "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";
            strLedger += "vndnum" + "\t" + vendor.ToString() + "\t";

            string AP_LgrLst = string.Empty;
            // Creates the ledger header record. The return value is the record number passed to
            // the grid posting below, curLgrRcd is filled by ref and later linked from each
            // payment row, and AP_LgrLst carries data from this call into Dbs_Lgr_Grd.
            curLgrRnm = GL.Dbs_Lgr_Rcd(transaction, strLedger, ref curLgrRcd, out AP_LgrLst);

            // Each grid row is description, account, sub-account, debit and credit, ending with a
            // carriage return. The first row debits LedgerProps.LgrDed[6] with the vendor as
            // sub-account, and the second credits the card account, so the pair balances.
            strLgrGrd = "Credit Card" + "\t" + LedgerProps.LgrDed[6] + "\t" + vendor.ToString() + "\t" + vendorTotalAmount.ToString() + "\t" + "0" + "\r";
            strLgrGrd += "Credit Card" + "\t" + creditCardAccount.ToString() + "\t" + creditCardSubAct.ToString() + "\t" + "0" + "\t" + vendorTotalAmount.ToString() + "\r";

            // The discount gets its own balanced pair, a debit to LgrDed[6] for the vendor and a
            // credit to LgrDed[11]. For a 500 payment with a 10 discount, four rows are posted,
            // totalling 510 in debits and 510 in credits.
            if (Math.Abs(vendorTotalDiscountAmount) > GlobalConstants.curZero)
            {
                strLgrGrd += "Discount" + "\t" + LedgerProps.LgrDed[6] + "\t" + vendor.ToString() + "\t" + vendorTotalDiscountAmount.ToString() + "\t" + "0" + "\r";
                strLgrGrd += "Discount" + "\t" + LedgerProps.LgrDed[11] + "\t" + "0" + "\t" + "0" + "\t" + vendorTotalDiscountAmount.ToString() + "\r";
            }

            // Writes the detail rows against the header record created above, using the same
            // period and posting year.
            GL.Dbs_Lgr_Grd(transaction, AP_LgrLst, strLgrGrd, curLgrRnm, prdSet, postingYear, LedgerProps.LgrDed);

            // Only the LiteContractor edition updates the ledger record through Dbs_Upd_199 here,
            // while the direct deposit method makes this call for every edition.
            if (GateKeeper.GetProductEdition() == ProductEdition.LiteContractor)
            {
                DBFunctions.Dbs_Upd_199(transaction, curLgrRcd, vendorTotalAmount);
            }

            // invoiceList and invoiceToPayAmountList are parallel tab-separated lists, and both
            // shrink by one field per pass. The loop stops when the invoice list is empty, so
            // extra amounts are ignored.
            while (invoiceList.Length > 0)
            {
                curPayInv = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoiceList, "\t"));
                decimal curInvToPayAmount = 0;
                // The amount is consumed even when the invoice number below is skipped, which
                // keeps the two lists aligned by position.
                curInvToPayAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoiceToPayAmountList, "\t"));

                // Invoice numbers of zero or less, including unparsable text, are skipped, but
                // their paired amount has already been consumed.
                if (curPayInv > decimal.Zero)
                {
                    // Reads the invoice's identifier and its available discount. The whole
                    // available discount is recorded as taken on this payment, regardless of the
                    // amount being paid.
                    string acappm = MiddleMan.GetField(transaction, "acpinv", "_idnum,dscavl", curPayInv.ToString(), "recnum");
                    string strInvoiceIdNumber = MBString.Str_Nxt_Stx(ref acappm, GlobalConstants.cTab);
                    decimal curInvDscForPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref acappm, GlobalConstants.cTab));

                    List<RecordDataInfo> childFields = new List<RecordDataInfo>();
                    childFields.Add(new RecordDataInfo("_idref", strInvoiceIdNumber));
                    childFields.Add(new RecordDataInfo("recnum", curPayInv.ToString()));
                    childFields.Add(new RecordDataInfo("dscrpt", "Credit Card"));
                    childFields.Add(new RecordDataInfo("chknum", transactionNumber));
                    childFields.Add(new RecordDataInfo("chkdte", transactionDate));
                    childFields.Add(new RecordDataInfo("actper", prdSet.ToString()));
                    childFields.Add(new RecordDataInfo("amount", curInvToPayAmount.ToString()));
                    childFields.Add(new RecordDataInfo("dsctkn", curInvDscForPay.ToString()));
                    // lgrrec ties this payment row to the ledger header record created earlier in
                    // the same call.
                    childFields.Add(new RecordDataInfo("lgrrec", curLgrRcd.ToString()));
                    childFields.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                    MiddleMan.AddNewChildRecord(transaction, "acppmt", childFields);

                    // Applies the paid amount and discount to the invoice after its payment row
                    // has been added.
                    DBFunctions.Dbs_Upd_Inv(transaction, curPayInv, curInvToPayAmount, curInvDscForPay, string.Empty);
                }   // End while the current payment is greater than zero
            }   // End while there are payments to process

            // Returns the record number filled in by Dbs_Lgr_Rcd, not the value that method
            // returned.
            return (curLgrRcd);
        }

        /// <summary>
        /// Reports whether any recurring credit card charge is due. It opens its own connection
        /// instead of using a caller's transaction, and the using block disposes that connection
        /// before returning.
        /// </summary>
        public static bool PostingDueRecurringCreditCard()
        {
            int intNumOfCreditCardCharge = 0;
            string t;

            t = "recnum";
            // The date is wrapped in # delimiters as a date literal, comparing each recurring
            // charge's next date with today, so charges due today count as due.
            string strSelectStatement = "Select " + t + " from rcccrd where rcccrd.nxtdte <= #" + MBDate.CurDte() + "#";

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                intNumOfCreditCardCharge = MiddleMan.Dbs_Qry_Cnt(connection, strSelectStatement);
            }

            // Only the count matters, and one due charge is enough to return true.
            return (intNumOfCreditCardCharge > 0);
        }

        /// <summary>
        /// Create a gl journal with invoice entries and mark the journal as direct deposit for a given vendor
        /// </summary>
        public static decimal Lgr_Pst_Vnd_DirectDeposit(Transaction transaction, string transactionDate, string transactionNumber, decimal vendor, decimal vendorTotalAmount, decimal vendorTotalDiscountAmount, string invoiceList, string invoiceToPayAmountList, 
            decimal directDepositAccount, int postingYear, int prdSet, string batchNumber, string depositDate)
        {
            decimal curPayInv = 0;
            string strLgrGrd = string.Empty;
            decimal curLgrRcd = 0;
            decimal curLgrRnm = 0;
            string strLedger = string.Empty;
            string strExpirationDateTemp = string.Empty;
            string strVendorInfoTemp = string.Empty;
            string strVendorName = string.Empty;
            string strAddress1 = string.Empty;
            string strAddress2 = string.Empty;
            string strCity = string.Empty;
            string strState = string.Empty;
            string strZip = string.Empty;
            // The LiteContractor edition labels these payments EFT, and every other edition labels
            // them ACH, both in the header description and in the ledger and payment rows below.
            bool blnProEdition = GateKeeper.GetProductEdition() == ProductEdition.LiteContractor;
            string strAccountDescription = string.Empty;

            //get vendor info
            strVendorInfoTemp = MiddleMan.GetField(transaction, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", vendor.ToString(), "recnum");
            // As in the credit card posting, each call consumes the next field, so the order must
            // match the requested field list.
            strVendorName = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strAddress1 = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strAddress2 = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strCity = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strState = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);
            strZip = MBString.Str_Nxt_Str(1, ref strVendorInfoTemp, GlobalConstants.cTab);

            strLedger = "trnnum" + "\t" + transactionNumber + "\t";
            strLedger += "trndte" + "\t" + transactionDate + "\t";
            Dictionary<string, string> findValues = new Dictionary<string, string>();
            findValues.Add("recnum", vendor.ToString());
            findValues.Add("jobnum", "0");
            strExpirationDateTemp = MiddleMan.GetField(transaction, "vndcrt", "expdte", findValues);

            // Expired non-job vendor certificates tag the purchase order field with compexp,
            // matching the credit card posting.
            if (strExpirationDateTemp != string.Empty && MBDate.Date2Num(strExpirationDateTemp) < MBDate.Date2Num(MBDate.CurDte()))
            {
                strLedger += "pchord" + "\t" + "compexp" + "\t";
            }
            
            if (blnProEdition)
            {
                strLedger += "dscrpt" + "\t" + "A/P EFT Payment" + "\t";
            }
            else
            {
                strLedger += "dscrpt" + "\t" + "A/P ACH Payment" + "\t";
            }
            
            if (Math.Abs(vendorTotalAmount) > GlobalConstants.curZero || Math.Abs(vendorTotalDiscountAmount) > GlobalConstants.curZero)
            {
                strLedger += "status" + "\t" + "1" + "\t";
            }
            else
            {
                strLedger += "status" + "\t" + "3" + "\t";
            }
            
            // Source number 29 marks these as direct deposit postings.
            strLedger += "srcnum" + "\t" + "29" + "\t";
            strLedger += "actprd" + "\t" + prdSet.ToString() + "\t";
            strLedger += "postyr" + "\t" + postingYear.ToString() + "\t";
            strLedger += "entdte" + "\t" + MBDate.CurDte() + "\t";
            strLedger += "payee1" + "\t" + strVendorName + "\t";
            strLedger += "payee2" + "\t" + "" + "\t";
            strLedger += "addrs1" + "\t" + strAddress1 + "\t";
            strLedger += "addrs2" + "\t" + strAddress2 + "\t";
            strLedger += "ctynme" + "\t" + strCity + "\t";
            strLedger += "state_" + "\t" + strState + "\t";
            strLedger += "zipcde" + "\t" + strZip + "\t";
            strLedger += "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";
            strLedger += "vndnum" + "\t" + vendor.ToString() + "\t";

            string AP_LgrLst = string.Empty;
            // Creates the header record. curLgrRcd is set by ref, and AP_LgrLst passes data into
            // the grid posting.
            curLgrRnm = GL.Dbs_Lgr_Rcd(transaction, strLedger, ref curLgrRcd, out AP_LgrLst);

            if (blnProEdition)
            {
                strAccountDescription = "EFT Payment";
            }
            else
            {
                strAccountDescription = "ACH Payment";
            }

            strLgrGrd = strAccountDescription + "\t" + LedgerProps.LgrDed[6] + "\t" + vendor.ToString() + "\t" + vendorTotalAmount.ToString() + "\t" + "0" + "\r";
            // The credit row uses the direct deposit account with an empty sub-account, while the
            // credit card posting supplies a sub-account here.
            strLgrGrd += strAccountDescription + "\t" + directDepositAccount.ToString() + "\t" + "" + "\t" + "0" + "\t" + vendorTotalAmount.ToString() + "\r";

            // The discount adds a balanced pair, a debit to LgrDed[6] for the vendor and a credit
            // to LgrDed[11].
            if (Math.Abs(vendorTotalDiscountAmount) > GlobalConstants.curZero)
            {
                strLgrGrd += "Discount" + "\t" + LedgerProps.LgrDed[6] + "\t" + vendor.ToString() + "\t" + vendorTotalDiscountAmount.ToString() + "\t" + "0" + "\r";
                strLgrGrd += "Discount" + "\t" + LedgerProps.LgrDed[11] + "\t" + "0" + "\t" + "0" + "\t" + vendorTotalDiscountAmount.ToString() + "\r";
            }
            
            GL.Dbs_Lgr_Grd(transaction, AP_LgrLst, strLgrGrd, curLgrRnm, prdSet, postingYear, LedgerProps.LgrDed);

            // Called for every edition here, using the ledger record number and the vendor total.
            DBFunctions.Dbs_Upd_199(transaction, curLgrRcd, vendorTotalAmount);

            // Consumes the parallel invoice and amount lists one field at a time, as the credit
            // card posting does.
            while (invoiceList.Length > 0)
            {
                curPayInv = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoiceList, GlobalConstants.cTab));
                decimal curInvToPayAmount = 0;
                // Taking the amount before the invoice check keeps the two lists paired by
                // position when an invoice number is skipped.
                curInvToPayAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoiceToPayAmountList, GlobalConstants.cTab));

                if (curPayInv > decimal.Zero)
                {
                    // The full available discount is stored as taken, independent of the amount
                    // paid.
                    string acappm = MiddleMan.GetField(transaction, "acpinv", "_idnum,dscavl", curPayInv.ToString(), "recnum");
                    string strInvoiceIdNumber = MBString.Str_Nxt_Stx(ref acappm, GlobalConstants.cTab);
                    decimal curInvDscForPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref acappm, GlobalConstants.cTab));

                    List<RecordDataInfo> childFields = new List<RecordDataInfo>();
                    childFields.Add(new RecordDataInfo("_idref", strInvoiceIdNumber));
                    childFields.Add(new RecordDataInfo("recnum", curPayInv.ToString()));
                    // The payment description follows the EFT or ACH wording chosen above.
                    childFields.Add(new RecordDataInfo("dscrpt", strAccountDescription));
                    childFields.Add(new RecordDataInfo("chknum", transactionNumber));
                    childFields.Add(new RecordDataInfo("chkdte", transactionDate));
                    childFields.Add(new RecordDataInfo("actper", prdSet.ToString()));
                    childFields.Add(new RecordDataInfo("amount", curInvToPayAmount.ToString()));
                    childFields.Add(new RecordDataInfo("dsctkn", curInvDscForPay.ToString()));
                    childFields.Add(new RecordDataInfo("lgrrec", curLgrRcd.ToString()));
                    // The batch number and deposit date are stored on each payment row, and the
                    // credit card posting has no such fields.
                    childFields.Add(new RecordDataInfo("achbch", batchNumber));
                    childFields.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                    childFields.Add(new RecordDataInfo("depdte", depositDate));
                    MiddleMan.AddNewChildRecord(transaction, "acppmt", childFields);

                    DBFunctions.Dbs_Upd_Inv(transaction, curPayInv, curInvToPayAmount, curInvDscForPay, string.Empty);
                }   // End while the current payment is greater than zero
            }   // End while there are payments to process

            // Returns the ledger record number that links to every payment row added above.
            return (curLgrRcd);
        }
        
        /// <summary>
        /// Validate the quantities of parts to be sold don't exceed their Total Quantities
        /// </summary>
        /// <param name="connection">The connection to use</param>
        /// <param name="intSrcNum">What term we're operating on</param>
        /// <param name="GridX">The grid with our data</param>
        /// <param name="blnPstArc">are we Out of Balance or not</param>
        /// <param name="FldNme">The list of fields we're using</param>
        /// <param name="intInvMethod">The current Inventory Method</param>
        /// <returns>True if the quantities are OK</returns>
        private static bool Lgr_Part_Qty_Validation(Connection connection, int intSrcNum, MBGrid GridX, bool blnPstArc, 
            string[] FldNme, int intInvMethod, PayableInvoice payableInvoiceToVoid, ZalriRix.BusinessObjects.Service.ServiceInvoice serviceInvoiceToVoid)
        {
            // The method returns true when quantities are acceptable and switches to false only
            // when the inventory check reports a problem.
            bool blnLgrPartQtyValidation = false;
            decimal curLgr = 0;
            decimal curIvlLoc = 0;
            double dblInvQty = 0;
            decimal curPrtNum = 0;
            decimal curActDef = 0;
            bool blnPrtUpd = false;

            // Part starts with one element. The loops below read from index 1, so index 0 is never
            // used as a part total.
            BusinessLogic.InventoryProcessor.InvPartQtyTotal[] Part = new BusinessLogic.InventoryProcessor.InvPartQtyTotal[1];

            blnLgrPartQtyValidation = true;

            // An inventory method of 0 skips validation entirely and reports success.
            if (intInvMethod == 0)
            {
                return(blnLgrPartQtyValidation);
            }

            // Only these five source numbers are validated, and any other source returns true at
            // once. Source 26 passes this gate but has no branch in the accumulation switch below,
            // so its grid rows never add part quantities.
            switch (intSrcNum)
            {
                case 11:	//Pay in AP
                    break;
                case 13:	//A/P Processor
                    break;
                case 22:	//Material Slip
                    break;
                case 23:	//Material Return
                    break;
                case 26:	//Equipment Charge
                    break;
                default:
                    return(blnLgrPartQtyValidation);
            }

            // Row 0 and column 0 are skipped, so data is read from index 1 onward. FldNme must be
            // indexed the same way as the grid columns.
            for (int intRow = 1; intRow <= GridX.Rows - 1; intRow++)
            {
                curActDef = 0;
                curPrtNum = 0;
                dblInvQty = 0;
                curLgr = 0;
                curIvlLoc = 0;

                // Every per-row value is reset above, so a column the grid does not have leaves
                // its value at zero for that row.
                for (int intCol = 1; intCol <= GridX.Cols - 1; intCol++)
                {
                    switch (FldNme[intCol])
                    {
                        case "lgract":
                        case "actnum":
                        case "dbtact":
                            curActDef = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                            break;
                        case "prtnum":
                        case "tkfprt":
                            curPrtNum = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                            break;
                        case "invloc":
                            // The meaning of invloc depends on the sign of the quantity already
                            // read in this row. The quantity column must come before invloc, or
                            // the quantity is still 0 and the non-negative branch is taken.
                            switch (intSrcNum)
                            {
                                case 22:
                                    // On a material slip, a negative quantity treats invloc as the
                                    // inventory location, and otherwise as the ledger-side
                                    // location.
                                    if (dblInvQty < 0)
                                    {
                                        curIvlLoc = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                                    }
                                    else
                                    {
                                        curLgr = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                                    }
                                    break;
                                case 23:
                                    curLgr = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                                    break;
                                case 11:
                                case 13:
                                    // For payables the roles are reversed from the material slip,
                                    // and a negative quantity puts invloc into curLgr.
                                    if (dblInvQty < 0)
                                    {
                                        curLgr = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                                    }
                                    else
                                    {
                                        curIvlLoc = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                                    }
                                    break;
                            }
                            break;
                        // dstloc always fills curIvlLoc and can overwrite a value set from invloc,
                        // depending on column order.
                        case "dstloc":
                            curIvlLoc = MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                            break;
                        // Any of the three quantity columns sets the quantity, and the last one in
                        // column order wins.
                        case "invqty":
                        case "linqty":
                        case "extqty":
                            dblInvQty = (double)MBString.Str_Num_Val(GridX.get_TextMatrix(intRow, intCol));
                            break;
                        default:
                            break;
                    }
                }

                // Rows with zero quantity are ignored, as are parts whose stkitm field is not 1.
                if (dblInvQty != 0)
                {
                    if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "tkfprt", "stkitm", curPrtNum.ToString(), "recnum")) == GlobalConstants.curOne)
                    {
                        switch (intSrcNum)
                        {
                            case 11:	//Pay in AP
                            case 13:	//A/P Processor
                                // Payable lines count only when posted to the LgrDed[3] account.
                                // Their quantity is negated before consolidation, so a purchase of
                                // 4 adds -4 to the part's total.
                                if (curActDef == LedgerProps.LgrDed[3])
                                {
                                    InventoryProcessor.Consolidate_Part_Qty(curPrtNum, dblInvQty * -1, ref blnPrtUpd, ref Part);
                                }
                                break;
                            case 22:	//Material Slip
                                // A material slip counts its quantity as entered when either
                                // location is positive.
                                if ((curLgr > decimal.Zero) || (curIvlLoc > decimal.Zero))
                                {
                                    InventoryProcessor.Consolidate_Part_Qty(curPrtNum, dblInvQty, ref blnPrtUpd, ref Part);
                                }
                                break;
                            case 23:	//Material Return
                                // A material return counts only when at least one location is
                                // zero. With invloc 4, no dstloc and quantity 3, curLgr is 4 and
                                // +3 is added. With both locations zero, -3 is added.
                                if (curLgr == decimal.Zero || curIvlLoc == decimal.Zero)
                                {
                                    if (curLgr > decimal.Zero)
                                    {
                                        InventoryProcessor.Consolidate_Part_Qty(curPrtNum, dblInvQty, ref blnPrtUpd, ref Part);
                                    }
                                    else
                                    {
                                        InventoryProcessor.Consolidate_Part_Qty(curPrtNum, dblInvQty * -1, ref blnPrtUpd, ref Part);
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            // When a payable invoice is being voided, its matching stock lines are added back at
            // their positive quantity, offsetting the negation applied to payable lines above.
            if (payableInvoiceToVoid != null && payableInvoiceToVoid.RecordNumber > 0)
            {
                // Only part numbers already gathered from grid rows are revisited, because the
                // loop walks the existing Part entries.
                for (int intCnt = 1; intCnt <= Part.GetUpperBound(0); intCnt++)
                {
                    //void product lines
                    var inventoryLinesToVoid = payableInvoiceToVoid.InvoiceLines
                                            .Where(invoiceLine => invoiceLine.Account == LedgerProps.LgrDed[3]
                                                                && invoiceLine.PartNumber == Part[intCnt].curPartNum
                                                                && invoiceLine.Quantity != decimal.Zero);

                    foreach (PayableInvoice.InvoiceLine line in inventoryLinesToVoid)
                    {
                        InventoryProcessor.Consolidate_Part_Qty(Part[intCnt].curPartNum, (double)line.Quantity, ref blnPrtUpd, ref Part);
                    }
                }
            }

            // For a service invoice being voided, lines whose extended quantity is nonzero
            // contribute the negative of their quantity to the matching part total.
            if (serviceInvoiceToVoid != null && serviceInvoiceToVoid.RecordNumber > 0)
            {
                for (int intCnt = 1; intCnt <= Part.GetUpperBound(0); intCnt++)
                {
                    //void product lines
                    var inventoryLinesToVoid = serviceInvoiceToVoid.InvoiceLines
                                            .Where(invoiceLine => invoiceLine.PartNumber == Part[intCnt].curPartNum
                                                                && invoiceLine.ExtendedQuantity != decimal.Zero);

                    foreach (ZalriRix.BusinessObjects.Service.ServiceInvoice.InvoiceLine line in inventoryLinesToVoid)
                    {
                        InventoryProcessor.Consolidate_Part_Qty(Part[intCnt].curPartNum, (double)line.Quantity * -1, ref blnPrtUpd, ref Part);
                    }
                }
            }

            // blnPrtUpd is set through Consolidate_Part_Qty. If no part total was touched, no
            // check is run and the result stays true.
            if (blnPrtUpd)
            {
                bool blnPstArcBln = false;
                if (blnPstArc)
                {
                    blnPstArcBln = true;
                }

                // A true result from Vfy_Total_Qty fails the validation, so that method returns
                // true when a total is not acceptable.
                if (BusinessLogic.InventoryProcessor.Vfy_Total_Qty(connection, blnPstArcBln, Part))
                {
                    blnLgrPartQtyValidation = false;
                }
            }

            return (blnLgrPartQtyValidation);
        }
		
		/// <summary>
		/// Nets each account's debit against its credit and appends one row per account with a
		/// positive balance to LgrGrd. The arrays are read and rewritten in place from index 1, and
		/// LgrGrd is extended rather than cleared.
		/// </summary>
		public static void Lgr_Con_Act(string[] LinDsc, decimal[] LgrAct, decimal[] LgrSub, decimal[] LgrDbt, decimal[] LgrCrd, ref string LgrGrd)
		{
			string strTemp = string.Empty;

			// Equal debit and credit cancel out completely, so that account produces no row.
			for (int intCntTo = 1; intCntTo <= LgrAct.GetUpperBound(0); intCntTo++)
			{
				if (LgrDbt[intCntTo] == LgrCrd[intCntTo])
				{
					LgrDbt[intCntTo] = 0;
					LgrCrd[intCntTo] = 0;
				}
			}

			// Whichever side is larger keeps the difference, and the other side becomes zero.
			// Debit 100 with credit 40 leaves a debit of 60, and debit -10 with credit 5 leaves a
			// credit of 15.
			for (int intCntTo = 1; intCntTo <= LgrAct.GetUpperBound(0); intCntTo++)
			{
				if (LgrDbt[intCntTo] >= LgrCrd[intCntTo])
				{
					LgrDbt[intCntTo] = LgrDbt[intCntTo] - LgrCrd[intCntTo];
					LgrCrd[intCntTo] = 0;
					if (LgrDbt[intCntTo] < GlobalConstants.curZero)
					{
						LgrCrd[intCntTo] = Math.Abs(LgrDbt[intCntTo]);
						LgrDbt[intCntTo] = 0;
					}
				}

				// Runs after the debit test. If that test already cleared the credit, this
				// condition holds only when the debit is also zero.
				if (LgrCrd[intCntTo] >= LgrDbt[intCntTo])
				{
					LgrCrd[intCntTo] = LgrCrd[intCntTo] - LgrDbt[intCntTo];
					LgrDbt[intCntTo] = 0;
					if (LgrCrd[intCntTo] < GlobalConstants.curZero)
					{
						LgrDbt[intCntTo] = Math.Abs(LgrCrd[intCntTo]);
						LgrCrd[intCntTo] = 0;
					}
				}
			}

			// All debit rows are appended before any credit rows, and accounts with a zero or
			// negative balance on a side add nothing for it.
			for (int intCntTo = 1; intCntTo <= LgrAct.GetUpperBound(0); intCntTo++)
			{
				if (LgrDbt[intCntTo] > GlobalConstants.curZero)
				{
					// A debit row leaves the credit field empty between its two tabs and ends with
					// a trailing field and a carriage return, matching the row layout used by the
					// posting methods.
					LgrGrd = LgrGrd + LinDsc[intCntTo] + GlobalConstants.cTab + LgrAct[intCntTo].ToString() + GlobalConstants.cTab + LgrSub[intCntTo].ToString() + GlobalConstants.cTab + LgrDbt[intCntTo].ToString() + GlobalConstants.cTab + GlobalConstants.cTab + strTemp + "\r";
				}
			}

			// Credit rows have an empty debit field and the credit amount in the fifth position.
			for (int intCntTo = 1; intCntTo <= LgrAct.GetUpperBound(0); intCntTo++)
			{
				if (LgrCrd[intCntTo] > GlobalConstants.curZero)
				{
					LgrGrd = LgrGrd + LinDsc[intCntTo] + GlobalConstants.cTab + LgrAct[intCntTo].ToString() + GlobalConstants.cTab + LgrSub[intCntTo].ToString() + GlobalConstants.cTab + GlobalConstants.cTab + LgrCrd[intCntTo].ToString() + GlobalConstants.cTab + strTemp + "\r";
				}
			}
		}

        /// <summary>
        /// Forwards to the full overload with its final flag set to false and every other argument
        /// unchanged.
        /// </summary>
        public static string Lgr_Cst_Pch(Connection connection, MBGrid GridX, Form PayCst, string PhsNum, string PchDsc, string PchOrd, string JobNum, decimal CstFre, decimal CstVar, int LgrCol, int AmtCol, int PstPaidCol)
        {
            return Lgr_Cst_Pch(connection, GridX, PayCst, PhsNum, PchDsc, PchOrd, JobNum, CstFre, CstVar, LgrCol, AmtCol, PstPaidCol, false);
        }
    }
}
