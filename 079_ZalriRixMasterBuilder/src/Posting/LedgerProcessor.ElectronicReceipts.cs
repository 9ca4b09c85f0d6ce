/*
 * Posts an electronic receipt into the ledger and applies it to the invoices it pays, all inside
 * one database transaction. PostElectronicReceipt sums the incoming InvoicePaidByElectronicReceipt
 * rows, takes the next number from a stored deposit counter and builds a tab-separated ledger
 * header. It then updates each matching acrinv (type 1) or srvinv (type 2) invoice, collecting
 * ledger detail rows and packed payment entries as it goes. After the ledger entry is written it
 * adds one elcrcp record and one acrpmt or srvpmt row per updated invoice, sends an alert on a
 * posting-date mismatch and commits. GetElectronicPayorName turns a payment response into a
 * display name, and the remaining members are small helpers and value holders.
 */
using NorveTor.SpsWrapper.Payment;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Posting
{
    internal partial class LedgerProcessor
    {
        /// <summary>
        /// Posts an ELectronic Receipt to the book
        /// </summary>
        /// <returns>
        /// <br>    Exceptions:</br>
        /// <br>	 <see cref="NorveTor.SQL.Exceptions"/></br>
        /// </returns>
        public static bool PostElectronicReceipt(NorveTor.SQL.Connection connection, decimal client, bool isManualReceipt, List<InvoicePaidByElectronicReceipt> invoicesPaidByElectronicReceipt, LedgerProcessor.ElectronicTransactionType electronicTransactionType,
            decimal totalDeposit, decimal totalDiscountTaken, decimal postingAccount, string transactionDate, string transactionID, string vanReference, int period, int postingYear, string notes, string electronicReceiptName, 
            string cardType, string last4, string returnedTransactionDateTime)
        {
            // paymentTotal and discountTotal only decide whether anything is posted at all; the
            // amounts written to the ledger header rows come from totalDeposit and
            // totalDiscountTaken as passed in. result stays true unless a SQLException is caught,
            // so a receipt with nothing to post also returns true.
            decimal paymentTotal = 0;
            decimal discountTotal = 0;
            bool result = true;

            // Every row is summed here whatever its InvoiceType, though only types 1 and 2 are
            // handled by the posting loops below.
            foreach (InvoicePaidByElectronicReceipt invRecord in invoicesPaidByElectronicReceipt)
            {
                paymentTotal += invRecord.PaymentAmount;
                discountTotal += invRecord.DiscountTakenAmount;
            }

            /*If paymentTotal or discountTotal aren't 0, then post receipt.*/
            if (Math.Abs(paymentTotal) > 0.004m || Math.Abs(discountTotal) > 0.004m)
            {
                //Find Deposit Number
                string mszFld;
                string mszIndex;
                decimal mlTemp;
                // The deposit counter is stored in mscdta under this dtanme key. Its value is read
                // here, outside the transaction, and written back as the first step inside it.
                mszFld = "LAST ELECTRONIC DEPOSIT NUMBER";
                mlTemp = MBString.Str_Num_Val(MiddleMan.GetField(connection, "mscdta", "DtaLin", mszFld, "dtanme"));
                // Wraps the counter: a stored value above ten digits restarts at 0, so the next
                // number becomes 1.
                if (mlTemp > 9999999999)
                {
                    mlTemp = 0;
                }
                mlTemp++;
                //add leading zeros
                string stringTransactionNumber = string.Empty;
                // Numbers below 1000 are zero-padded to four digits, so 7 becomes "0007" and the
                // transaction number "ER0007". From 1000 on the plain value is used, so 1234 gives
                // "ER1234".
                if (mlTemp < 1000)
                {
                    stringTransactionNumber = mlTemp.ToString("0000");
                }
                else
                {
                    stringTransactionNumber = mlTemp.ToString();
                }
                // mszIndex is a run of field name, tab, value, tab pairs for the ledger header
                // record. A tab inside a value such as notes would shift every later pair.
                mszIndex = "trnnum" + "\t" + "ER" + stringTransactionNumber + "\t";
                mszIndex += "trndte\t" + transactionDate + "\t";
                string descriptionType = "Paya Exchange receipt";
                if (isManualReceipt)
                {
                    descriptionType = "Manual electronic receipt";
                }
                mszIndex += "dscrpt\t" + descriptionType + "\t";
                mszIndex += "status\t" + (1).ToString() + "\t";
                // Source 30 here matches the TransactionSource given to the date-mismatch alert
                // further down.
                mszIndex += "srcnum\t30\t";
                mszIndex += "actprd\t" + (period).ToString() + "\t";
                mszIndex += "postyr\t" + (postingYear).ToString() + "\t";
                mszIndex += "entdte\t" + MBDate.CurDte() + "\t";
                mszIndex += "ntetxt\t" + notes + "\t";
                mszIndex += "usrnme\t" + GlobalConstants.CurUsr + "\t";
                // The payee name is cut to its first 30 characters; shorter names pass unchanged.
                mszIndex += "payee1\t" + electronicReceiptName.Substring(0, Math.Min(electronicReceiptName.Length, 30)) + "\t";

                #region Post electronic receipt
                try
                {
                    // Every write from here to Commit uses this transaction. If a SQLException is
                    // thrown, Commit is not reached and the catch below reports the failure.
                    using (NorveTor.SQL.Transaction con = connection.BeginTransaction())
                    {
                        // Stores the incremented deposit number so the next receipt continues from
                        // it.
                        MiddleMan.IsUpdatedRecord(con, "mscdta", "dtalin", mlTemp.ToString(), mszFld, "dtanme");

                        // arrayNumber counts invoice records found in the current loop and doubles
                        // as the slot index in that loop's paid array.
                        int arrayNumber = 0;
                        string detailDescription = string.Empty;
                        //Set the array sizes to 1 instead of 0 because 1st item of array is flag for Array.Copy
                        string[] ActualInvoicePaid = new string[1];
                        string[] ServiceInvoicePaid = new string[1];

                        //Post details for Actual invoices
                        IEnumerable<InvoicePaidByElectronicReceipt> actualInvoicesPaidByBank = invoicesPaidByElectronicReceipt.Where(invRecord => invRecord.InvoiceType == 1);
                        // Type 1 rows are looked up in acrinv by record number; a row whose record
                        // is not found adds nothing to the posting.
                        foreach (InvoicePaidByElectronicReceipt actualInvoice in actualInvoicesPaidByBank)
                        {
                            /*Check to ensure invoice record exists*/
                            string queryString = MiddleMan.GetField(con, "acrinv", "jobnum,invttl,amtpad,dsctkn,retain,invnum", actualInvoice.InvoiceRecordNumber.ToString(), "recnum");
                            // An empty result means no such invoice, so it is skipped without
                            // being counted.
                            if (queryString.Length > 0)
                            {
                                arrayNumber++;
                                //Convert query string to corresponding variables
                                decimal jobRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));
                                decimal totalPreviousPayment = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));
                                decimal previousPayment = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));
                                decimal previousDiscountTaken = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));
                                decimal retainage = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));
                                string invoiceNumber = MBString.Str_Nxt_Stx(ref queryString, "\t");

                                // Each detail row is description, ledger account, sub-account (the
                                // job here), an empty column and the amount, ending in a carriage
                                // return. Payment and overpayment share one row, and the discount
                                // gets a row of its own.
                                if (Math.Abs(actualInvoice.PaymentAmount) > 0.004m || Math.Abs(actualInvoice.OverPaymentAmount) > 0.004m)
                                {
                                    detailDescription += "Inv# " + invoiceNumber + "; Elec. Rcpt. " + vanReference + "\t" + LedgerProps.LgrDed[1].ToString() + "\t" +
                                        jobRecord.ToString() + "\t\t" + (actualInvoice.PaymentAmount + actualInvoice.OverPaymentAmount).ToString().Trim() + "\t\r";
                                }
                                if (Math.Abs(actualInvoice.DiscountTakenAmount) > 0.004m)
                                {
                                    detailDescription += "Inv# " + invoiceNumber + "; Dsc# " + vanReference + "\t" + LedgerProps.LgrDed[1].ToString() + "\t" +
                                        jobRecord.ToString() + "\t\t" + actualInvoice.DiscountTakenAmount.ToString().Trim() + "\t\r";
                                }
                                // This test compares against 0 rather than the 0.004 tolerance
                                // used for the detail rows.
                                if (Math.Abs(actualInvoice.PaymentAmount) > 0 || Math.Abs(actualInvoice.DiscountTakenAmount) > 0)
                                {
                                    // New cumulative figures, for example: invttl 1000, amtpad
                                    // 400, dsctkn 0, a payment of 580 and a discount of 20 give
                                    // netPayment 980, netDiscount 20, ttlpad 1000 and invbal 0.
                                    decimal netPayment = previousPayment + actualInvoice.PaymentAmount + actualInvoice.OverPaymentAmount;
                                    decimal netDiscount = previousDiscountTaken + actualInvoice.DiscountTakenAmount;
                                    decimal invoiceAmountDue = totalPreviousPayment;

                                    /*Update the Invoice received amounts*/
                                    queryString = netPayment + "\t" + netDiscount + "\t" + (netDiscount + netPayment) + "\t0\t" + ((double)invoiceAmountDue - (double)(netPayment + netDiscount)) + "\t";
                                    // These five names pair by position with the five values
                                    // above; dscavl is set to 0 on every update.
                                    string query = "amtpad\tdsctkn\tttlpad\tdscavl\tinvbal\t";
                                    MiddleMan.IsUpdatedField(con, "acrinv", query, queryString, actualInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                    // A remaining balance under 0.004 sets status 4. In the
                                    // example above it is 0, so status becomes 4; a payment of 500
                                    // instead would leave 100 due.
                                    if (Math.Abs(invoiceAmountDue - (netPayment + netDiscount)) < 0.004m)
                                    {
                                        MiddleMan.IsUpdatedField(con, "acrinv", "status", "4", actualInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                    }// If the invoices big difference between invttl and amtpad, then make sure the status is not 4.
                                    else
                                    {
                                        // With a balance still due, an invoice already at status 4
                                        // is moved back to 1; any other status is left as it is.
                                        int status = (int)MBString.Str_Num_Val(MiddleMan.GetField(con, "acrinv", "status", actualInvoice.InvoiceRecordNumber.ToString(), "recnum"));
                                        if (status == 4)
                                        {
                                            MiddleMan.IsUpdatedField(con, "acrinv", "status", "1", actualInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                        }
                                    }

                                    // The retainage and net columns written next depend on the
                                    // product edition reported at run time.
                                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.preProduct)
                                    {
                                        // For a positive invoice, retainage is held between 0 and
                                        // what is still due. For example, invttl 1000 with 950
                                        // paid and retain 100 leaves 50 remaining, so retain
                                        // becomes 50 and invnet 0.
                                        if (invoiceAmountDue > 0)
                                        {
                                            if (retainage > (invoiceAmountDue - (netPayment + netDiscount)))
                                            {
                                                retainage = invoiceAmountDue - (netPayment + netDiscount);
                                            }
                                            if (retainage < 0)
                                            {
                                                retainage = 0;
                                            }
                                        }
                                        else//Invoice Due is negative and payment is negative.//tough to tell how retainage was paid.
                                        {
                                            // For a zero or negative invoice the bounds flip:
                                            // retainage is held between the remaining balance and
                                            // 0. With invttl -200 and -150 paid, 50 remains
                                            // negative (-50), so a retain of 30 becomes 0 and a
                                            // retain of -80 becomes -50.
                                            if (retainage > 0)
                                            {
                                                retainage = 0;
                                            }
                                            if (retainage < (invoiceAmountDue - (netPayment + netDiscount)))
                                            {
                                                retainage = invoiceAmountDue - (netPayment + netDiscount);
                                            }
                                        }

                                        // invnet is what remains after payments, discounts and
                                        // retainage.
                                        queryString = retainage + "\t" + (invoiceAmountDue - (netPayment + netDiscount + retainage)) + "\t";
                                        query = "retain\tinvnet\t";
                                    }
                                    else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Preferred)
                                    {
                                        // This branch writes no retainage, so invnet is simply the
                                        // remaining balance.
                                        queryString = (invoiceAmountDue - (netPayment + netDiscount)) + "\t";
                                        query = "invnet\t";
                                    }

                                    // For an edition matching neither branch, query and
                                    // queryString still hold the five received-amount pairs, so
                                    // this call writes those same values again.
                                    MiddleMan.IsUpdatedField(con, "acrinv", query, queryString, actualInvoice.InvoiceRecordNumber.ToString(), "recnum");

                                    /*Set Array For Invoices*/
                                    string[] TempArr = new string[arrayNumber + 1];
                                    Array.Copy(ActualInvoicePaid, TempArr, Math.Min(ActualInvoicePaid.Length, TempArr.Length)); //Array.Copy (Sourcearray, Destinationarray, length);
                                    ActualInvoicePaid = TempArr;
                                    string idNumber = MiddleMan.GetField(con, "acrinv", "_idnum", actualInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                    // Each entry packs _idnum, record number, payment plus
                                    // overpayment, and discount, tab-separated, in the order the
                                    // acrpmt loop reads them back.
                                    ActualInvoicePaid[arrayNumber] = idNumber + "\t" + actualInvoice.InvoiceRecordNumber.ToString() + "\t" +
                                        (actualInvoice.PaymentAmount + actualInvoice.OverPaymentAmount).ToString() + "\t" + actualInvoice.DiscountTakenAmount.ToString();
                                }
                            }
                        }

                        // Restarts the count so service invoices fill their own array from slot 1.
                        arrayNumber = 0;

                        //Post details for Service invoices
                        IEnumerable<InvoicePaidByElectronicReceipt> serviceInvoicesPaidByBank = invoicesPaidByElectronicReceipt.Where(invRecord => invRecord.InvoiceType == 2);
                        // Type 2 rows follow the same steps against srvinv, without retainage and
                        // with the client as sub-account.
                        foreach (InvoicePaidByElectronicReceipt serviceInvoice in serviceInvoicesPaidByBank)
                        {
                            /*Check to ensure invoice record exists*/
                            string queryString = MiddleMan.GetField(con, "srvinv", "invnum,invttl,amtpad,dsctkn", serviceInvoice.InvoiceRecordNumber.ToString(), "recnum");
                            if (queryString.Length > 0)
                            {
                                arrayNumber++;
                                //Convert query string to corresponding variables
                                string invoiceNumber = MBString.Str_Nxt_Stx(ref queryString, "\t");
                                decimal totalPreviousPayment = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));
                                decimal previousPayment = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));
                                decimal previousDiscountTaken = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref queryString, "\t"));

                                if (Math.Abs(serviceInvoice.PaymentAmount) > 0.004m || Math.Abs(serviceInvoice.OverPaymentAmount) > 0.004m)
                                {
                                    // Service rows use ledger account LgrDed[2] and the client
                                    // number, where actual invoices use LgrDed[1] and the job
                                    // record.
                                    detailDescription += "Inv# " + invoiceNumber + "; Elec. Rcpt. " + vanReference + "\t" + LedgerProps.LgrDed[2].ToString() + "\t" +
                                        client.ToString() + "\t\t" + (serviceInvoice.PaymentAmount + serviceInvoice.OverPaymentAmount).ToString().Trim() + "\t\r";
                                }
                                if (Math.Abs(serviceInvoice.DiscountTakenAmount) > 0.004m)
                                {
                                    detailDescription += "Inv# " + invoiceNumber + "; Dsc# " + vanReference + "\t" + LedgerProps.LgrDed[2].ToString() + "\t" +
                                        client.ToString() + "\t\t" + serviceInvoice.DiscountTakenAmount.ToString().Trim() + "\t\r";
                                }
                                if (Math.Abs(serviceInvoice.PaymentAmount) > 0 || Math.Abs(serviceInvoice.DiscountTakenAmount) > 0)
                                {
                                    decimal netPayment = previousPayment + serviceInvoice.PaymentAmount + serviceInvoice.OverPaymentAmount;
                                    decimal netDiscount = previousDiscountTaken + serviceInvoice.DiscountTakenAmount;
                                    decimal invoiceAmountDue = totalPreviousPayment;

                                    /*Update the Invoice received amounts*/
                                    queryString = netPayment + "\t" + netDiscount + "\t" + (netDiscount + netPayment) + "\t0\t" + ((double)invoiceAmountDue - (double)(netPayment + netDiscount)) + "\t";
                                    string query = "amtpad\tdsctkn\tttlpad\tdscavl\tinvbal\t";
                                    MiddleMan.IsUpdatedField(con, "srvinv", query, queryString, serviceInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                    // Same status rule as for actual invoices: status 4 when
                                    // nothing remains due, otherwise a status of 4 goes back to 1.
                                    if (Math.Abs(invoiceAmountDue - (netPayment + netDiscount)) < 0.004m)
                                    {
                                        MiddleMan.IsUpdatedField(con, "srvinv", "status", "4", serviceInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                    }// If the invoices big difference between invttl and amtpad, then make sure the status is not 4.
                                    else
                                    {
                                        int status = (int)MBString.Str_Num_Val(MiddleMan.GetField(con, "srvinv", "status", serviceInvoice.InvoiceRecordNumber.ToString(), "recnum"));
                                        if (status == 4)
                                        {
                                            MiddleMan.IsUpdatedField(con, "srvinv", "status", "1", serviceInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                        }
                                    }

                                    // Service invoices set invnet to the remaining balance
                                    // whatever the edition.
                                    queryString = (invoiceAmountDue - (netPayment + netDiscount)) + "\t";
                                    query = "invnet\t";
                                    MiddleMan.IsUpdatedField(con, "srvinv", query, queryString, serviceInvoice.InvoiceRecordNumber.ToString(), "recnum");

                                    /*Set Array For Invoices*/
                                    string[] TempArr = new string[arrayNumber + 1];
                                    Array.Copy(ServiceInvoicePaid, TempArr, Math.Min(ServiceInvoicePaid.Length, TempArr.Length)); //Array.Copy (Sourcearray, Destinationarray, length);
                                    ServiceInvoicePaid = TempArr;
                                    string idnumber = MiddleMan.GetField(con, "srvinv", "_idnum", serviceInvoice.InvoiceRecordNumber.ToString(), "recnum");
                                    ServiceInvoicePaid[arrayNumber] = idnumber + "\t" + serviceInvoice.InvoiceRecordNumber.ToString() + "\t" +
                                        (serviceInvoice.PaymentAmount + serviceInvoice.OverPaymentAmount).ToString() + "\t" + serviceInvoice.DiscountTakenAmount.ToString();
                                }
                            }
                        }

                        // Prepending builds the final order: the deposit row, then the discount
                        // row, then the invoice rows. These two rows carry the amount one column
                        // earlier than the invoice rows, and each is left out when its total is
                        // zero.
                        if (totalDiscountTaken != 0)
                        {
                            detailDescription = "Discounts \t" + LedgerProps.LgrDed[12].ToString() + "\t\t" +
                                totalDiscountTaken.ToString().Trim() + "\t\t\r" + detailDescription;
                        }

                        if (totalDeposit != 0)
                        {
                            // Uses the caller's posting account and deposit total, not the sums
                            // computed at the top.
                            detailDescription = "Electronic Receipts \t" + postingAccount.ToString().Trim() + "\t\t" +
                                totalDeposit.ToString().Trim() + "\t\t\r" + detailDescription;
                        }

                        decimal masterRecord = 0;
                        string masterID = string.Empty;
                        // The header string goes in. masterRecord and masterID come back and tie
                        // the elcrcp and payment rows below to this entry, and the returned value
                        // becomes the alert's record number.
                        decimal checkControlRecord = GL.Dbs_Lgr_Rcd(con, mszIndex, ref masterRecord, out masterID);
                        // The detail rows are passed with the same period, year and LgrDed list
                        // that were used when building them.
                        GL.Dbs_Lgr_Grd(con, masterID, detailDescription, checkControlRecord, period, postingYear, LedgerProps.LgrDed);

                        // One elcrcp row records the transaction references, payor and card
                        // details for this receipt, linked to the ledger entry through _idref set
                        // to masterID.
                        List<RecordDataInfo> ELCRCPKeyValueList = new List<RecordDataInfo>();
                        ELCRCPKeyValueList.Add(new RecordDataInfo("_idref", masterID));
                        ELCRCPKeyValueList.Add(new RecordDataInfo("lgrrec", masterRecord.ToString()));
                        ELCRCPKeyValueList.Add(new RecordDataInfo("trngid", transactionID));
                        ELCRCPKeyValueList.Add(new RecordDataInfo("vanref", vanReference));
                        ELCRCPKeyValueList.Add(new RecordDataInfo("payor_", electronicReceiptName));
                        ELCRCPKeyValueList.Add(new RecordDataInfo("paytyp", cardType));
                        // Keeps only the last four characters: "123456" gives start 2 and length
                        // 4, so "3456"; "12" gives start 0 and length 2, so "12".
                        int lengthStart = Math.Max(last4.Length - 4, 0);
                        int lengthEnd = Math.Min(last4.Length, 4);
                        ELCRCPKeyValueList.Add(new RecordDataInfo("last4_", last4.Substring(lengthStart, lengthEnd)));
                        ELCRCPKeyValueList.Add(new RecordDataInfo("paymnt", totalDeposit.ToString()));
                        ELCRCPKeyValueList.Add(new RecordDataInfo("dtetim", returnedTransactionDateTime));
                        // The enum's numeric value is stored, so renumbering
                        // ElectronicTransactionType changes the meaning of rows already written.
                        ELCRCPKeyValueList.Add(new RecordDataInfo("trntyp", ((int)electronicTransactionType).ToString()));
                        MiddleMan.AddNewChildRecord(con, "elcrcp", ELCRCPKeyValueList);

                        //Go through Actual list
                        for (int x = 1; x <= ActualInvoicePaid.GetUpperBound(0); x++)
                        {
                            // Null slots left by invoices that were found but not updated are
                            // skipped here.
                            if (!string.IsNullOrEmpty(ActualInvoicePaid[x]))
                            {
                                string queryString = ActualInvoicePaid[x];
                                List<RecordDataInfo> ACRPMTKeyValueList = new List<RecordDataInfo>();
                                // Each Str_Nxt_Str call takes the next tab-separated field from
                                // queryString, so the four calls must stay in packing order: id,
                                // record number, amount, discount.
                                ACRPMTKeyValueList.Add(new RecordDataInfo("_idref", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("recnum", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("dscrpt", "Electr. Rcpt"));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("chknum", vanReference));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("chkdte", transactionDate));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("actper", period.ToString()));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("amount", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("dsctkn", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                // Every payment row carries the same ledger record number and uses
                                // vanReference as its check number.
                                ACRPMTKeyValueList.Add(new RecordDataInfo("lgrrec", masterRecord.ToString()));
                                ACRPMTKeyValueList.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                                MiddleMan.AddNewChildRecord(con, "acrpmt", ACRPMTKeyValueList);
                            }
                        }

                        //Go through Service list
                        for (int x = 1; x <= ServiceInvoicePaid.GetUpperBound(0); x++)
                        {
                            // Same unpacking as the actual list, written to srvpmt instead of
                            // acrpmt.
                            if (!string.IsNullOrEmpty(ServiceInvoicePaid[x]))
                            {
                                string queryString = ServiceInvoicePaid[x];
                                List<RecordDataInfo> SRVPMTKeyValueList = new List<RecordDataInfo>();
                                SRVPMTKeyValueList.Add(new RecordDataInfo("_idref", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("recnum", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("dscrpt", "Electr. Rcpt"));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("chknum", vanReference));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("chkdte", transactionDate));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("actper", period.ToString()));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("amount", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("dsctkn", MBString.Str_Nxt_Str(1, ref queryString, "\t")));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("lgrrec", masterRecord.ToString()));
                                SRVPMTKeyValueList.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                                MiddleMan.AddNewChildRecord(con, "srvpmt", SRVPMTKeyValueList);
                            }
                        }

                        // The alert is built only when AlertPostDateMismatch reports a mismatch
                        // for this period, year and transaction date.
                        bool dateIssue = DateFunctions.AlertPostDateMismatch(con, period, postingYear, transactionDate);
                        if (dateIssue)
                        {
                            //Set the program alerts fields needed to either save to the database, to the server Queue and or AlertUI
                            var posting = ProgramAlertManager.InitializeAlert();
                            // The alert points at the record returned by the ledger header call,
                            // in lgrtrn, with the same source 30 as the header.
                            posting.RecordNumber = checkControlRecord;
                            posting.DrillTable = "lgrtrn";
                            posting.TransactionSource = 30;
                            posting.TransactionEnteredBy = GlobalConstants.CurUsr;
                            posting.PostDateMismatch = dateIssue;

                            //Posting details
                            posting.PostingYear = postingYear;
                            posting.Period = period;
                            posting.TransactionDate = transactionDate;
                            // The alert goes through the same transaction, before the commit.
                            ProgramAlertManager.SendProgamAlerts(con, posting);
                        }

                        // Commit comes only after every invoice, ledger, receipt, payment and
                        // alert write has run without a SQLException.
                        con.Commit();

                        // Messages gathered on the transaction are shown together in one
                        // scrollable box after the commit.
                        if (con.HasMessages())
                        {
                            using (ScrollableMessage showScrollableMessage = new ScrollableMessage(MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                showScrollableMessage.Show(con.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
                            }
                        }
                    }
                }
                catch (SQLException ex)
                {
                    // Logs and shows the SQL error, then sets the false result; other exception
                    // types are not caught here.
                    Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                    MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    result = false;
                }
                #endregion Post Electronic receipt
            }

            // True when nothing needed posting or when the commit went through.
            return result;
        }

        /// <summary>
        /// This method builds the criteria required to index on the subaccounts table
        /// </summary>
        /// <param name="subAccountRecord">record number of refrenced sub account</param>
        /// <returns>A dictionary holding "recnum" = subAccountRecord and "ctract" = controllingAccount</returns>
        public static Dictionary<string, string> GetSubaacountCriteria(decimal subAccountRecord, decimal controllingAccount)
        {
            // Both keys are always present and hold the decimals' default string form; for
            // example, 12 and 1100 give "12" and "1100".
            Dictionary<string, string> requestedDictionary = new Dictionary<string, string>();
            requestedDictionary.Add("recnum", subAccountRecord.ToString());
            requestedDictionary.Add("ctract", controllingAccount.ToString());
            return requestedDictionary;
        }

        /// <summary>
        /// This method is a helper method whereby it builds the electronic payor name
        /// </summary>
        /// <param name="paymentResponseReturned">The PaymentResponseObject that was returned from an ELectronicReceipt API call</param>
        /// <returns>The payor name</returns>
        public static string GetElectronicPayorName(PaymentResponseObject paymentResponseReturned)
        {
            // A payment type of "C" gets the full name, with the middle initial only when it is
            // non-null and non-empty: "Ann", "B", "Lee" gives "Ann B Lee", and "Ann Lee" without
            // the initial. Any other type uses FirstName alone.
            string ElectronicReceiptName = string.Empty;
            // Name requires different fields based upon payment type
            if (paymentResponseReturned.PaymentTypeID == "C")
            {
                if (paymentResponseReturned.MiddleInitial != null && paymentResponseReturned.MiddleInitial.Length > 0)
                {
                    ElectronicReceiptName = paymentResponseReturned.FirstName + " " + paymentResponseReturned.MiddleInitial + " " + paymentResponseReturned.LastName;
                }
                else
                {
                    ElectronicReceiptName = paymentResponseReturned.FirstName + " " + paymentResponseReturned.LastName;
                }
            }
            else
            {
                ElectronicReceiptName = paymentResponseReturned.FirstName;
            }
            return ElectronicReceiptName;
        }

        /// <summary>
        /// PostElectronicReceipt stores the integer value of this enum in elcrcp.trntyp.
        /// </summary>
        public enum ElectronicTransactionType
        {
            Unknown = 0,
            Sale = 1,
            Credit = 2,
            Void = 3,
        }
    }

    /// <summary>
    /// One invoice's share of a receipt. The constructor sets every property, and InvoiceType
    /// decides which invoice table, if any, the row is posted to.
    /// </summary>
    public class InvoicePaidByElectronicReceipt
    {
        public decimal InvoiceRecordNumber { get; set; }
        public decimal PaymentAmount { get; set; }
        /// <summary>
        /// Added to PaymentAmount in the detail rows, in amtpad and in the payment rows.
        /// </summary>
        public decimal OverPaymentAmount { get; set; }
        public decimal DiscountTakenAmount { get; set; }

        /// <summary>
        /// 1 = Actual invoice
        /// 2 = Service invoice
        /// </summary>
        public int InvoiceType { get; set; }

        public InvoicePaidByElectronicReceipt(decimal invoiceRecordNumber, decimal paymentAmount, decimal overPaymentAmount,
            decimal discountTakenAmount, int invoiceType)
        {
            this.InvoiceRecordNumber = invoiceRecordNumber;
            this.PaymentAmount = paymentAmount;
            this.OverPaymentAmount = overPaymentAmount;
            this.DiscountTakenAmount = discountTakenAmount;
            this.InvoiceType = invoiceType;
        }
    }

    /// <summary>
    /// A plain holder whose constructor fills all eight properties in parameter order; every
    /// property stays publicly settable afterwards.
    /// </summary>
    public class JobCostDefault
    {
        public int IDNum { get; set; }
        public string WorkOrder { get; set; }
        public string Job { get; set; }
        public string Description { get; set; }
        public string Phase { get; set; }
        public string CostCode { get; set; }
        public string CostType { get; set; }
        public decimal CostAmount { get; set; }
        public JobCostDefault(int iDNum, string workOrder, string job, string description, string phase, string costCode, string costType, decimal costAmount)
        {
            this.IDNum = iDNum;
            this.WorkOrder = workOrder;
            this.Job = job;
            this.Description = description;
            this.Phase = phase;
            this.CostCode = costCode;
            this.CostType = costType;
            this.CostAmount = costAmount;
        }
    }
}
