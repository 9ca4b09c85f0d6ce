using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// 3-3 Cash Receipts: the grid column names, the receipt totals, new, the layout for narrow
	/// windows and the electronic receipt lines.
	/// </summary>
	internal partial class Frm3_3
	{
		/// <summary>Contract invoice grid columns, in the order of Grid1's Tag (mscfld fields).</summary>
		internal enum Grd1
		{
			Cshrec = 1,
			Invnum = 2,
			Cshdte = 3,
			Cshdsc = 4,
			/// <summary>The job (cntjob); the checks look its name (shtnme) up by it.</summary>
			Shtnme = 5,
			Invttl = 6,
			Invbal = 7,
			Retain = 8,
			Dscavl = 9,
			Chknum = 10,
			/// <summary>The amount paid on the invoice (amtpad).</summary>
			Payamt = 11,
			Ovrpay = 12,
			Dsctkn = 13
		}

		/// <summary>Service invoice grid columns, in the order of Grid2's Tag (no retention).</summary>
		internal enum Grd2
		{
			Cshrec = 1,
			Srvinv = 2,
			Cshdte = 3,
			Cshdsc = 4,
			/// <summary>The client of the service invoice.</summary>
			Recnum = 5,
			Invttl = 6,
			Invbal = 7,
			Dscavl = 8,
			Chknum = 9,
			Payamt = 10,
			Ovrpay = 11,
			Dsctkn = 12
		}

		/// <summary>
		/// Which stored payment method of the client (reccln.vlttyp) is offered first; any other
		/// value offers the last one used.
		/// </summary>
		private enum VaultTypePriority
		{
			LastUsed = 0,
			CardFirstThenBank = 1,
			BankFirstThenCard = 2
		}

		public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				New_Rcd(connection);
			}
			Dsp_Ttl();
		}

		/// <summary>
		/// Totals the amounts applied on both grids. A payment on an invoice counts as paid and a
		/// negative one as reversed; on a credit (negative invoice total) a negative payment is a
		/// credit used and a positive one a credit reversed. The deposit is what was paid and
		/// reversed plus overpayments; discounts taken are shown apart.
		/// </summary>
		private void Dsp_Ttl()
		{
			decimal invoicesPaid = 0, invoicesReversed = 0, creditsPaid = 0, creditsReversed = 0, discount = 0, overpaid = 0;
			AddGridTotals(Grid1, (int)Grd1.Invttl, (int)Grd1.Payamt, (int)Grd1.Ovrpay, (int)Grd1.Dsctkn,
				ref invoicesPaid, ref invoicesReversed, ref creditsPaid, ref creditsReversed, ref discount, ref overpaid);
			AddGridTotals(Grid2, (int)Grd2.Invttl, (int)Grd2.Payamt, (int)Grd2.Ovrpay, (int)Grd2.Dsctkn,
				ref invoicesPaid, ref invoicesReversed, ref creditsPaid, ref creditsReversed, ref discount, ref overpaid);

			lbl_InvoicesPaid.Text = MBString.Str_Fmt_Cur(invoicesPaid);
			lbl_InvoicesReversed.Text = MBString.Str_Fmt_Cur(invoicesReversed);
			lbl_CreditsPaid.Text = MBString.Str_Fmt_Cur(creditsPaid);
			lbl_CreditsReversed.Text = MBString.Str_Fmt_Cur(creditsReversed);
			lbl_NetPaid.Text = MBString.Str_Fmt_Cur(invoicesPaid + creditsPaid);
			lbl_NetReversed.Text = MBString.Str_Fmt_Cur(invoicesReversed + creditsReversed);
			lbl_Discount.Text = MBString.Str_Fmt_Cur(discount);
			lbl_Ovrpay.Text = MBString.Str_Fmt_Cur(overpaid);
			lbl_Deposit.Text = MBString.Str_Fmt_Cur(invoicesPaid + creditsPaid + invoicesReversed + creditsReversed + overpaid);
		}

		private static void AddGridTotals(MBGrid grid, int totalColumn, int paidColumn, int overpaidColumn, int discountColumn,
			ref decimal invoicesPaid, ref decimal invoicesReversed, ref decimal creditsPaid, ref decimal creditsReversed, ref decimal discount, ref decimal overpaid)
		{
			int lastRow = GridManager.Fnd_Lst(grid);
			for (int row = 1; row <= lastRow; row++)
			{
				decimal paid = MBString.Str_Num_Val(grid.get_TextMatrix(row, paidColumn));
				bool isCredit = MBString.Str_Num_Val(grid.get_TextMatrix(row, totalColumn)) < 0;
				if (isCredit)
				{
					if (paid <= 0) creditsPaid += paid; else creditsReversed += paid;
				}
				else
				{
					if (paid >= 0) invoicesPaid += paid; else invoicesReversed += paid;
				}
				overpaid += MBString.Str_Num_Val(grid.get_TextMatrix(row, overpaidColumn));
				discount += MBString.Str_Num_Val(grid.get_TextMatrix(row, discountColumn));
			}
		}

		/// <summary>
		/// Fits the two header columns and the three footer columns of totals to a window narrower
		/// than designed (the layout fields of Frm3_3.ConstructorAndSecurity): each header box gives up half of the
		/// missing width and each footer label a third; at design width or wider they keep their
		/// design sizes.
		/// </summary>
		private void CompressTheForm()
		{
			int deficit = Math.Max(0, formDesignWidth - Width);
			int headerWidth = textBoxDesignWidth - deficit / 2;
			int labelWidth = labelBoxDesignWidth - deficit / 3;

			foreach (int index in new[] { 15, 4, 1, 7 })
			{
				Text1[index].Width = headerWidth;
			}
			int secondColumnLeft = Text1[15].Left + headerWidth + spaceBeforeColumnTwo;
			foreach (int index in new[] { 2, 5, 6 })
			{
				Text1[index].Left = secondColumnLeft;
				Text1[index].Width = headerWidth;
			}

			Control[] firstFooter = { lbl_InvoicesPaid, lbl_InvoicesReversed, lbl_Ovrpay };
			Control[] secondFooter = { lbl_CreditsPaid, lbl_CreditsReversed, lbl_Deposit };
			Control[] thirdFooter = { lbl_NetPaid, lbl_NetReversed, lbl_Discount };
			int secondFooterLeft = lbl_InvoicesPaid.Left + labelWidth + spaceBeforeFooterColumnTwo - deficit / 3;
			int thirdFooterLeft = secondFooterLeft + labelWidth + spaceBeforeFooterColumnThree - deficit / 3;
			for (int i = 0; i < 3; i++)
			{
				firstFooter[i].Width = labelWidth;
				secondFooter[i].Width = labelWidth;
				secondFooter[i].Left = secondFooterLeft;
				thirdFooter[i].Width = labelWidth;
				thirdFooter[i].Left = thirdFooterLeft;
			}
		}

		/// <summary>
		/// Adds a contract invoice to an electronic receipt. Every invoice on one receipt is the
		/// receipt's client's: with no client yet the invoice's client becomes it, and an invoice of
		/// another client is refused.
		/// </summary>
		private void PopulateContractLineForElectronicReceipt(Connection connection, decimal receiptClient, decimal invoiceClient, decimal invoiceNumber, bool showMessage)
		{
			if (!AcceptClientForElectronicReceipt(receiptClient, invoiceClient, "Invoice# " + invoiceNumber.ToString(), showMessage))
			{
				return;
			}
			int found = 0;
			Inc_Inv(connection, invoiceNumber, ref found, -1);
			Dsp_Ttl();
		}

		/// <summary>As PopulateContractLineForElectronicReceipt, for a service invoice.</summary>
		private void PopulateServiceLineForElectronicReceipt(Connection connection, decimal receiptClient, decimal invoiceClient, decimal invoiceNumber, bool showMessage)
		{
			if (!AcceptClientForElectronicReceipt(receiptClient, invoiceClient, "Service invoice# " + invoiceNumber.ToString(), showMessage))
			{
				return;
			}
			int found = 0;
			Srv_Inv(connection, invoiceNumber, ref found, -1);
			Dsp_Ttl();
		}

		private bool AcceptClientForElectronicReceipt(decimal receiptClient, decimal invoiceClient, string invoiceText, bool showMessage)
		{
			if (receiptClient == 0)
			{
				Text1[5].Text = invoiceClient.ToString();
				return true;
			}
			if (receiptClient != invoiceClient)
			{
				if (showMessage)
				{
					MBMessageBox.mbMsgBox("Unable to add " + invoiceText + ". It belongs to a different client than this electronic receipt.");
				}
				return false;
			}
			return true;
		}
	}
}
