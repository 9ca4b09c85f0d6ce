/*
 * Loads a vendor's default posting values onto this payable invoice form and routes the form's
 * save entry points to one shared save routine. GetVndDft reads the vendor number from Text1[5]
 * and fills the form's default fields from the vendor record. It then shows the names of the
 * linked ledger account, cost code and cost type. In the Canadian sales tax edition it can also
 * set the invoice tax code and rates and refresh the grid's tax codes. The three public save
 * methods differ only in the flag they pass to Save4_2(bool).
 */
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_2 : VbxForm
	{
		/// <summary>
		/// All reads in this method go through the given connection. When no vendor is entered,
		/// every default field is reset. VndCdeDft and VndTypDft are only written when a cost code
		/// or cost type is present, so otherwise they keep their previous text.
		/// </summary>
		public void GetVndDft(NorveTor.SQL.Connection connection)
		{
			string costTypeName = string.Empty;
			string costCodeName = string.Empty;
			string accountName = string.Empty;
			string accountRecord = string.Empty;
			int hotList = 0;
			decimal lstRte = 0m;
			string vendorRecord = string.Empty;
			string ledgerAccount = string.Empty;
			decimal vendorNumber = 0m;
			string state = string.Empty;
			int taxCode = 0;
			// A blank or non-numeric entry in Text1[5] is treated like vendor zero and takes the
			// reset branch.
			vendorNumber = MBString.Str_Num_Val(Text1[5].Text);
			if (vendorNumber == decimal.Zero)
			{
				this.DftAcct = "";
				this.DueTerm = "";
				this.DscTerm = "";
				this.DftStat = 0;
				this.DftCde = decimal.Zero;
				this.DftTyp = 0;
				this.DscRte = decimal.Zero;
				this.Internal = 0;
				this.VendorAllowDuplicateInvoice = 0;
				this.VendorDuplicateInvoiceWarned = string.Empty;
				this.gstRate = decimal.Zero;
				this.pstRate = decimal.Zero;
				this.hstRate = decimal.Zero;
				this.ritcRate = decimal.Zero;
				this.isPstCompounded = false;
				this.lastTaxCode = 0;
			}
			else
			{
				// The invoice counts as a void replacement only when an invoice to void is
				// attached and its record number is positive.
				bool isVoidReplacement = (this._payableInvoiceToVoid == null ? false : this._payableInvoiceToVoid.RecordNumber > decimal.Zero);
				// The vendor row comes back as one tab-separated string. Each call with the ref
				// string takes the next field, so the reads below must stay in the same order as
				// this column list.
				vendorRecord = MiddleMan.GetField(connection, "actpay", "lgrdft,duedte,dscdte,stsdft,cdedft,typdft,dscrte,utxrte,intrnl,hotlst,state_,taxcde,dupchk", vendorNumber.ToString(), "recnum");
				ledgerAccount = MBString.Str_Nxt_Str(1, ref vendorRecord, "\t");
				this.DueTerm = MBString.Str_Nxt_Str(1, ref vendorRecord, "\t");
				this.DscTerm = MBString.Str_Nxt_Str(1, ref vendorRecord, "\t");
				this.DftStat = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				this.DftCde = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				this.DftTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				this.DscRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				lstRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				this.Internal = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				hotList = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				state = MBString.Str_Nxt_Str(1, ref vendorRecord, "\t");
				taxCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				this.VendorAllowDuplicateInvoice = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorRecord, "\t"));
				// The display text is the account number, " - ", then the account's short name,
				// for example "1200 - Cash".
				if (ledgerAccount != "")
				{
					accountRecord = MiddleMan.GetField(connection, "lgract", "shtnme", ledgerAccount, "recnum");
					accountName = MBString.Str_Nxt_Str(1, ref accountRecord, "\t");
					this.DftAcct = string.Concat(ledgerAccount.ToString(), " - ", accountName);
				}
				else
				{
					this.DftAcct = "";
				}
				if (this.DftCde > decimal.Zero)
				{
					costCodeName = MiddleMan.GetField(connection, "cstcde", "cdenme", this.DftCde.ToString(), "recnum");
					this.VndCdeDft = string.Concat(this.DftCde.ToString(), " - ", costCodeName);
				}
				if (this.DftTyp > 0)
				{
					costTypeName = MiddleMan.GetField(connection, "csttyp", "typnme", this.DftTyp.ToString(), "recnum");
					this.VndTypDft = string.Concat(this.DftTyp.ToString(), " - ", costTypeName);
				}
				// The status default is only pushed into the combo when that combo is enabled.
				if (this.DftStat > 0 && this.PayInvCmb[1].Enabled)
				{
					ListBoxManager.Lst_Dft_Cmb(1, this.PayInvCmb[1], this.DftStat.ToString());
				}
				// This can only check the box. A value other than 1 leaves the box's current state
				// alone.
				if (hotList == 1)
				{
					this.Check1[3].CheckState = CheckState.Checked;
				}
				// Tax codes are filled only for a new invoice (Text1[0] empty) or a void
				// replacement, and never for a holdback bill or when skipTaxCodePopulate is set.
				if (GateKeeper.GetProductEdition() == ProductEdition.CanadaSalesTax && (this.Text1[0].Text.Length == 0 | isVoidReplacement) && !this.IsRecordHoldbackBill && !this.skipTaxCodePopulate)
				{
					if (taxCode == 0)
					{
						// A vendor with no tax code of its own falls back to the primary tax code
						// for its province or state.
						taxCode = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, state);
					}
					int currentTaxCode = (int)MBString.Str_Num_Val(Text1[60].Text);
					bool changeTaxCode = true;
					// The user is only asked on a void replacement whose code differs. Answering
					// No keeps the invoice's current tax code and skips the grid update.
					if (isVoidReplacement && taxCode != currentTaxCode && MBMessageBox.mbMsgBox("The vendor's normal tax code is different than the currently assigned Tax Code on this invoice.\n\nDo you want to change the Tax Code on this invoice to the vendor's normal tax code?", MsgBoxStyle.YesNo) == MsgBoxResult.No)
					{
						changeTaxCode = false;
					}
					if (changeTaxCode)
					{
						this.Text1[60].BackColor = (this.Text1[60].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
						if (taxCode <= 0)
						{
							this.isPstCompounded = false;
							this.pstRate = decimal.Zero;
							this.gstRate = decimal.Zero;
							this.hstRate = decimal.Zero;
							this.ritcRate = decimal.Zero;
							this.Text1[60].Text = string.Empty;
						}
						else
						{
							string taxDescription = MiddleMan.GetField(connection, "ca_tax", "dscrpt", taxCode.ToString(), "recnum");
							// A tax code with no description row is handled like no tax code: the
							// rates are zeroed and the field is cleared.
							if (taxDescription.Length <= 0)
							{
								this.isPstCompounded = false;
								this.pstRate = decimal.Zero;
								this.gstRate = decimal.Zero;
								this.hstRate = decimal.Zero;
								this.ritcRate = decimal.Zero;
								this.Text1[60].Text = string.Empty;
							}
							else
							{
								// lastTaxCode is set only when a valid code is applied.
								this.lastTaxCode = taxCode;
								CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxCode, out this.gstRate, out this.pstRate, out this.hstRate, out this.ritcRate, out this.isPstCompounded);
								this.Text1[60].Text = string.Concat(taxCode.ToString(), " - ", taxDescription);
							}
						}
						// Passes the old code and the newly shown code so that grid lines can
						// follow the change.
						this.UpdateGridTaxCodesOnChange(connection, currentTaxCode, (int)MBString.Str_Num_Val(this.Text1[60].Text));
					}
				}
			}
			// This runs for every vendor, including vendor zero, so column visibility is kept in
			// step with the edition.
			if (GateKeeper.GetProductEdition() == ProductEdition.CanadaSalesTax)
			{
				this.SetTaxAmountColumnsVisible(connection);
			}
		}

		public void Save4_2()
		{
			// A direct save passes false. Both the equipment cost and job cost callers pass true.
			this.Save4_2(false);
		}

		public void Save4_2FromEquipmentCost()
		{
			this.Save4_2(true);
		}

		public void Save4_2FromJobCost()
		{
			this.Save4_2(true);
		}
	}
}
