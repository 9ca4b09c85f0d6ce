/*
 * Posts a credit card payment to a vendor. It reads the vendor's name and address, builds a
 * tab-separated header of field/value pairs and writes it through GL.Dbs_Lgr_Rcd. It then hands a
 * set of tab- and carriage-return-separated distribution lines to GL.Dbs_Lgr_Grd. Finally, for
 * each listed invoice it adds an acppmt child row and updates the invoice. The shorter overload
 * only fills in the posting year from PeriodHelper.GetCurrentFiscalYear. The status from
 * Dbs_Lgr_Rcd is passed to the grid posting and returned.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.StringUtilities;


namespace ZalriRix.MasterBuilder.Posting
{
	//Core Method - Apply PA-A Vendor Detail
	public static class Core_Extensions
	{
		public static decimal Lgr_Pst_Vnd_CreditCard(this Transaction transaction, 
														string transactionDate, 
														string transactionNumber, 
														decimal vendor, 
														decimal vendorTotalAmount, 
														decimal vendorTotalDiscountAmount, 
														string invoiceList, 
														string invoiceToPayAmountList, 
														decimal creditCardAccount, 
														decimal creditCardSubAct, 
														int prdSet)
		{
			// Takes the current fiscal year from the transaction as postingYear; every other
			// argument is passed through unchanged.
			return transaction.Lgr_Pst_Vnd_CreditCard(transactionDate, 
													  transactionNumber, 
													  vendor, 
													  vendorTotalAmount, 
													  vendorTotalDiscountAmount, 
													  invoiceList, 
													  invoiceToPayAmountList, 
													  creditCardAccount, 
													  creditCardSubAct, 
													  PeriodHelper.GetCurrentFiscalYear(transaction), 
													  prdSet);
		}

		public static decimal Lgr_Pst_Vnd_CreditCard(this Transaction transaction,
												string transactionDate, 
												string transactionNumber, 
												decimal vendor, 
												decimal vendorTotalAmount, 
												decimal vendorTotalDiscountAmount, 
												string invoiceList, 
												string invoiceToPayAmountList, 
												decimal creditCardAccount, 
												decimal creditCardSubAct, 
												int postingYear, 
												int prdSet)
		{
			decimal invoice = 0;
			string ledger = string.Empty;
			decimal transactionFunctionStatus = 0;
			decimal transactionNumber1 = 0;
			string transactionFields = string.Empty;
			string expirationDate = string.Empty;
			string vendorAdd;
			string payee = string.Empty;
			string address1 = string.Empty;
			string address2 = string.Empty;
			string cityName = string.Empty;
			string state = string.Empty;
			string zipCode = string.Empty;

			// The six fields are requested in one tab-separated string, and the six Str_Nxt_Str
			// calls below consume it by ref in the same order, so the field list and the call
			// order must stay aligned.
			vendorAdd = MiddleMan.GetField(transaction, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", vendor.ToString(), "recnum");
			payee = MBString.Str_Nxt_Str(1, ref vendorAdd, "\t");
			address1 = MBString.Str_Nxt_Str(1, ref vendorAdd, "\t");
			address2 = MBString.Str_Nxt_Str(1, ref vendorAdd, "\t");
			cityName = MBString.Str_Nxt_Str(1, ref vendorAdd, "\t");
			state = MBString.Str_Nxt_Str(1, ref vendorAdd, "\t");
			zipCode = MBString.Str_Nxt_Str(1, ref vendorAdd, "\t");
			// The header is a flat run of name, tab, value, tab; each appended pair must keep that
			// shape.
			transactionFields = "trnnum" + '\t' + transactionNumber + '\t';
			transactionFields = transactionFields + "trndte" + '\t' + transactionDate + '\t';
			Dictionary<string, string> key = new Dictionary<string, string>();
			key.Add("recnum", vendor.ToString());
			key.Add("jobnum", "0");
			// The lookup uses a two-part key: the vendor's recnum and a jobnum of "0".
			expirationDate = MiddleMan.GetField(transaction, "vndcrt", "expdte", key);
			// Dates are compared through Date2Num rather than as strings. An empty expiration date
			// adds nothing, and "compexp" is written to pchord only when the date is earlier than
			// today.
			if ((expirationDate != string.Empty) && (MBDate.Date2Num(expirationDate) < MBDate.Date2Num(MBDate.CurDte())))
			{
				transactionFields += "pchord" + '\t' + "compexp" + '\t';
			}
			transactionFields += "dscrpt" + '\t' + "A/P Credit Card" + '\t';
			// Math.Abs makes negative totals count too. Status is "1" when either total is nonzero
			// and "3" only when both are zero.
			if ((Math.Abs(vendorTotalAmount) > 0) || (Math.Abs(vendorTotalDiscountAmount) > 0))
			{
				transactionFields += "status" + '\t' + "1" + '\t';
			}
			else
			{
				transactionFields += "status" + '\t' + "3" + '\t';
			}
			transactionFields += "srcnum" + '\t' + "25" + '\t';
			transactionFields = transactionFields + "actprd" + '\t' + prdSet.ToString() + '\t';
			transactionFields = transactionFields + "postyr" + '\t' + postingYear.ToString() + '\t';
			transactionFields = transactionFields + "entdte" + '\t' + MBDate.CurDte() + '\t';
			transactionFields = transactionFields + "payee1" + '\t' + payee + '\t';
			// payee2 is always written with an empty value.
			transactionFields += "payee2" + '\t' + '\t';
			transactionFields = transactionFields + "addrs1" + '\t' + address1 + '\t';
			transactionFields = transactionFields + "addrs2" + '\t' + address2 + '\t';
			transactionFields = transactionFields + "ctynme" + '\t' + cityName + '\t';
			transactionFields = transactionFields + "state_" + '\t' + state + '\t';
			transactionFields = transactionFields + "zipcde" + '\t' + zipCode + '\t';
			transactionFields = transactionFields + "usrnme" + '\t' + GlobalConstants.CurUsr + '\t';
			transactionFields = transactionFields + "vndnum" + '\t' + vendor.ToString() + '\t';
			string distributionRecords = string.Empty;
			// transactionNumber1 comes back through ref and is reused later as lgrrec on each
			// payment row and in Dbs_Upd_199; distributionRecords feeds Dbs_Lgr_Grd.
			transactionFunctionStatus = GL.Dbs_Lgr_Rcd(transaction, transactionFields, ref transactionNumber1, out distributionRecords);
			// Each line is description, account, subaccount, then two amount columns, ended by
			// '\r'. For a total of 100, the vendor line has "100" then "0", and the card account
			// line has "0" then "100", so the pair mirrors the same amount.
			ledger = "Credit Card" + '\t' + LedgerProps.LgrDed[6].ToString() + '\t' + vendor.ToString() + '\t' + vendorTotalAmount.ToString() + '\t' + "0" + '\r';
			ledger = ledger + "Credit Card" + '\t' + creditCardAccount.ToString() + '\t' + creditCardSubAct.ToString() + '\t' + "0" + '\t' + (vendorTotalAmount).ToString() + '\r';
			//- discounts
			if (Math.Abs(vendorTotalDiscountAmount) > 0)
			{
				// The discount pair is added only for a nonzero discount. It mirrors the same
				// amount between LgrDed[6] for the vendor and LgrDed[11] with subaccount "0".
				ledger = ledger + "Discount" + '\t' + LedgerProps.LgrDed[6].ToString() + '\t' + vendor.ToString() + '\t' + vendorTotalDiscountAmount.ToString() + '\t' + "0" + '\r';
				ledger = ledger + "Discount" + '\t' + LedgerProps.LgrDed[11].ToString() + '\t' + "0" + '\t' + "0" + '\t' + (vendorTotalDiscountAmount).ToString() + '\r';
			}
			GL.Dbs_Lgr_Grd(transaction, distributionRecords, ledger, transactionFunctionStatus, prdSet, postingYear, LedgerProps.LgrDed);
			// Dbs_Upd_199 runs only in the Grading edition.
			if (GateKeeper.GetProductEdition() == ProductEdition.Grading)
			{
				DBFunctions.Dbs_Upd_199(transaction, transactionNumber1, vendorTotalAmount);
			}
			// invoiceList and invoiceToPayAmountList are read in step, one tab-separated entry
			// each per pass, and the loop stops when invoiceList is empty. An entry with an
			// invoice of 0 or less is skipped, but its amount is still consumed, so the two lists
			// stay paired.
			while (invoiceList.Length > 0)
			{
				invoice = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoiceList, "\t"));
				decimal invoiceAmount = 0;
				invoiceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoiceToPayAmountList, "\t"));
				if (invoice > 0)
				{
					string invoiceData = string.Empty;
					string porec = string.Empty;
					// _idnum becomes the payment's _idref, and dscavl becomes the discount taken.
					// This is the invoice's own available discount, not vendorTotalDiscountAmount.
					invoiceData = MiddleMan.GetField(transaction, "acpinv", "_idnum,dscavl", invoice.ToString(), "recnum");
					porec = MBString.Str_Nxt_Stx(ref invoiceData, "\t");
					decimal disco = 0;
					disco = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref invoiceData, "\t"));
					List<RecordDataInfo> rdi = new List<RecordDataInfo>();
					rdi.Add(new RecordDataInfo("_idref", porec));   //- purchase order item
					rdi.Add(new RecordDataInfo("recnum", invoice.ToString()));//- Invoice Record Number
					rdi.Add(new RecordDataInfo("dscrpt", "Credit Card"));
					rdi.Add(new RecordDataInfo("chknum", transactionNumber));
					rdi.Add(new RecordDataInfo("chkdte", transactionDate));
					rdi.Add(new RecordDataInfo("actper", prdSet.ToString()));  //- Fiscal Period
					rdi.Add(new RecordDataInfo("amount", invoiceAmount.ToString()));  //- Invoice amount
					rdi.Add(new RecordDataInfo("dsctkn", disco.ToString()));  //- discount taken
					rdi.Add(new RecordDataInfo("lgrrec", transactionNumber1.ToString()));
					rdi.Add(new RecordDataInfo("postyr", postingYear.ToString()));
					// The payment row is added first, and then the invoice is updated with the
					// same amount and discount.
					MiddleMan.AddNewChildRecord(transaction, "acppmt", rdi);
					DBFunctions.Dbs_Upd_Inv(transaction, invoice, invoiceAmount, disco, string.Empty);
				}
			}
			// Returns the header status.
			return transactionFunctionStatus;			
		}
	}
}
