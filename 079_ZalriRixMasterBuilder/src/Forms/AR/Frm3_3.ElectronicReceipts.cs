using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SpsWrapper.Payment;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.SPS;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// 3-3-2 Electronic Receipts: the screen's set-up and Process and Post, which charges the
	/// deposit through Paya Exchange (SPS ReceiptsResponseHandler) and posts the receipt as Post
	/// Only (Mnu_PostManualEntry_Click) does with the values the payment returned.
	/// </summary>
	internal partial class Frm3_3
	{
		/// <summary>
		/// Electronic receipts post to the company's card deposit account (cmpany.ccdact); Process
		/// and Post is offered only when the company has Paya Exchange credentials.
		/// </summary>
		private void ConfigureFormForElectronicReceipts(Connection connection)
		{
			ElectronicReceiptsPostingAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "cmpany", "ccdact", new Dictionary<string, string>()));
			Text1[15].Text = ElectronicReceiptsPostingAccount > 0 ? ElectronicReceiptsPostingAccount.ToString() : string.Empty;
			Text1[15].Enabled = false;

			string merchantID, merchantKey;
			DBFunctions.GetMerchantIDAndKey(connection, out merchantID, out merchantKey);
			bool canProcess = merchantID.Length > 0 && merchantKey.Length > 0;
			mbToolBar1.SetCommandButtonEnablement("btnProcessReceipt", canProcess);
			ToolStripMenuItem processItem = GetMenuItem("mscfld.33200b");
			if (processItem != null)
			{
				processItem.Enabled = canProcess;
			}
		}

		public void Mnu_ProcessCreditCard_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Ttl();
				decimal amount = MBString.Str_Num_Val(lbl_Deposit.Text);
				if (amount <= 0M)
				{
					// A credit goes back against the card of an earlier receipt, which Post Only records.
					MBMessageBox.mbMsgBox(amount == 0M ? "Unable to continue. There is no deposit amount." : "Unable to process a credit here. Use Post Only to record it.");
					return;
				}
				if (!IsCreditCardPostingAccountSelected(ElectronicReceiptsPostingAccount))
				{
					return;
				}
				decimal client = MBString.Str_Num_Val(Text1[5].Text);
				if (client == 0)
				{
					MBMessageBox.mbMsgBox("You need to first select a client.");
					return;
				}

				string merchantID, merchantKey;
				DBFunctions.GetMerchantIDAndKey(connection, out merchantID, out merchantKey);
				ReceiptsRequestor requestor = new ReceiptsRequestor(merchantID, merchantKey);
				ReceiptsResponseHandler handler = new ReceiptsResponseHandler();

				// The client's stored payment method is used when the screen says so; otherwise
				// the billing address goes with the payment request.
				string firstName = string.Empty, middleInitial = string.Empty, lastName = string.Empty, country = string.Empty, email = string.Empty;
				string address1, address2, city, state, zipCode;
				string vaultId = MiddleMan.GetField(connection, "reccln", "valtid", client.ToString(), "recnum").Trim();
				bool useVault = chkUseVaultInfo.Enabled && chkUseVaultInfo.Checked && vaultId.Length > 0;
				if (useVault)
				{
					GetClientVaultInfo(connection, client, out firstName, out middleInitial, out lastName, out address1, out address2, out city, out state, out zipCode, out country, out email);
				}
				else
				{
					GetClientDefaultAddress(connection, client, out address1, out address2, out city, out state, out zipCode);
				}

				PaymentResponseObject response;
				if (!handler.IsAcceptedElectronicPayment(GlobalConstants.CurUsr, requestor, amount, chkAllowSPSVault.Enabled && chkAllowSPSVault.Checked,
						useVault ? vaultId : string.Empty, firstName, middleInitial, lastName, address1, address2, city, state, zipCode, country, email, out response))
				{
					return;
				}

				// The receipt is dated and numbered as the payment came back.
				Text1[15].Text = ElectronicReceiptsPostingAccount.ToString();
				Text1[4].Text = "1";
				Text1[1].Text = MBDate.MbIsDate(response.TransactionDate) ? MBDate.FormatDate(MBDate.GetDateTime(response.TransactionDate)) : MBDate.CurDte();
				Text1[7].Text = "Description";

				List<InvoicePaidByElectronicReceipt> invoices;
				int period, year;
				if (!CreateInvoiceObjectsForElectronicReceipts(connection, out invoices, out period, out year))
				{
					return;
				}
				if (!LedgerProcessor.PostElectronicReceipt(connection, client, false, invoices, LedgerProcessor.ElectronicTransactionType.Sale,
						amount, MBString.Str_Num_Val(lbl_Discount.Text), ElectronicReceiptsPostingAccount, Text1[1].Text, response.TransactionID, response.VANReference,
						period, year, Text1[33].Text, LedgerProcessor.GetElectronicPayorName(response), response.PaymentDescription, response.Last4, response.TransactionDate))
				{
					return;
				}
				Changes = 0;
				New_Rcd(connection);
				Dsp_Ttl();
			}
		}
	}
}
