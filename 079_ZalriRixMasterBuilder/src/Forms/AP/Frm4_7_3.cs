/*
 * Windows Forms screen code that clears the form for a new record, picks the first header field to
 * focus, and loads a vendor's stored values from the actpay table into private fields. New_Rcd
 * clears the controls and grid, then calls Reset_Variables to zero the per-record fields, then
 * sets the period from the date or the company setting. GetVndDft fills those same fields from the
 * vendor named in Text1[5]. For the Canada edition it also loads the sales tax rates and tax code
 * that the grid's tax columns depend on. The Save4_7_3From* methods give callers a fixed entry
 * point into Save4_7_3(true).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.GL;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_3
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		#region Variables

		private int LstFcs;
		/// <summary>
		/// Passed by reference to Frm_Clr_Frm, checked by Frm_Ext_Msg before a new record is
		/// started, and set back to zero at the end of New_Rcd.
		/// </summary>
		private int Changes;
		/// <summary>
		/// StsMsg, CstMsg and EqpMsg are zeroed by Reset_Variables for each new record.
		/// </summary>
		private int StsMsg;
		private int CstMsg;
		private int EqpMsg;
		/// <summary>
		/// DftTyp, DftStat, Internal and DftCde are read from the typdft, stsdft, intrnl and cdedft
		/// columns of the vendor's actpay row in GetVndDft. They are zeroed when no vendor is
		/// entered.
		/// </summary>
		private int DftTyp;
		private int DftStat;
		private int Internal;
		private decimal DftCde;
		private int FrmVoid;
		private int FrmSave;
		private int FrmPrd;
		/// <summary>
		/// Read from the dupchk column of the vendor row, and zeroed both when no vendor is entered
		/// and when a new record is started.
		/// </summary>
		private int VendorAllowDuplicateInvoice;
		private bool TextPop;
		private bool focusOnImportantNotes;
		private bool modblnPostingDateWarningDisplayed;
		private decimal mEntDtaVendorNum;
		private int mIncludeManufacturerDetails;

		/// <summary>
		/// The _AddTran values are all reset to zero or empty by New_Rcd, so nothing from them
		/// carries into the next record.
		/// </summary>
		public decimal _AddTranIssuerAccount;
		public decimal _AddTranCardAccount;
		public decimal _AddTranManualCardAmount;
		public bool IsManualImportCreditCardReceipt;

		public BankFeedsTransaction bankFeedsTransaction;
		public List<CreditCardReconciliationTransaction> cCReconciliationTransactionsLocal;
		public CreditCardReconciliationTransaction ccReconciliationTransaction;

		/// <summary>
		/// Set together by GetCanadaSalesTaxRatesForTaxCode in GetVndDft, and zeroed together
		/// whenever no usable tax code is found.
		/// </summary>
		private decimal gstRate;
		private decimal pstRate;
		private decimal hstRate;
		private decimal ritcRate;
		private bool isPstCompounded;
		/// <summary>
		/// Holds the vendor or province tax code only when its ca_tax description lookup returns
		/// text; otherwise it is 0.
		/// </summary>
		private int defaultTaxCode;
		private bool supressRecalcTaxMessage;
		private int lastTaxCode;

        private decimal POBal;
        private decimal PORec;
        private decimal TaxDist;

        private bool taxSetupHasQSTPaidAccount;

        /// <summary>
        /// These totals are set back to 0 by Reset_Variables for each new record.
        /// </summary>
        private decimal invoiceTotalAtLastPOWarningMessageIgrnored;
        private decimal invoiceTotalAtLastSubcontractWarningMessageIgrnored;
		private decimal invoiceTotalAtLastUseTaxWarningMessageIgrnored;

        private bool isAutoCostingPO;

		private bool blnSkipSalesTax;

        private bool isInitializingComponent;

		private static Frm4_7_3 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripSeparator Mnu_FileSep1;
		public ToolStripMenuItem Mnu_SaveTmpl;
		public ToolStripMenuItem Mnu_Template;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Period;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_JobCost;
		public ToolStripMenuItem Mnu_Costs;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		public Button Calculate;
		private ToolStripMenuItem Mnu_Attachments;
		private Button _Cmb_Lst_5;
		private Button _Cmb_Lst_3;
		private ToolStripMenuItem Mnu_AutoCost;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_Options;
		public AlertNotes ImportantNotes;
		private ToolStripMenuItem Mnu_SetOverSubcontractWarning;
		private ToolStripMenuItem Mnu_SetOverPOWarning;
		private ToolStripMenuItem Mnu_POSalesTax;
		private ToolStripSeparator toolStripSeparator2;

		private void Get_Job_Defaults(NorveTor.SQL.Connection connection)
		{
			// This only tests that Text1[6] is not empty; the Double conversion of the length does
			// not change the result.
			if (System.Convert.ToDouble(this.Text1[6].Text.Length) > 0)
			{
                // Looks up the dptmnt field of the actrec row whose recnum is the numeric value of
                // Text1[6]. Only the part before the first tab is kept in DptNum.
                string __tmpStr = SMB.DataAccess.MiddleMan.GetField(connection, "actrec", "dptmnt", SMB.StringUtilities.MBString.Str_Num_Val(this.Text1[6].Text).ToString(), "recnum");
				DptNum = SMB.StringUtilities.MBString.Str_Nxt_Stx(ref __tmpStr, "\t");
			}
			else
			{
				DptNum = "";
			}
		}

		/// <summary>
		/// Clears the per-record working values, warning totals and tax rates so that nothing from
		/// the previous vendor or invoice carries over. New_Rcd calls this after the controls are
		/// cleared and before the period is set.
		/// </summary>
		private void Reset_Variables()
		{
			TmpPthDta = "";
			POBal = 0;
			PORec = 0;

			VndCdeDft = "";
			StsMsg = 0;
			CstMsg = 0;
			EqpMsg = 0;
			invoiceTotalAtLastPOWarningMessageIgrnored = 0;
			invoiceTotalAtLastUseTaxWarningMessageIgrnored = 0;
            DftStat = 0;
			DftAcct = "";
			DftCde = 0;
			DftTyp = 0;
			Internal = 0;
			VendorAllowDuplicateInvoice = 0;
			Part = "";
			Stock = "";
			PartLoc = "";
			EntDta = "";
			invoiceTotalAtLastSubcontractWarningMessageIgrnored = 0;
            TaxDist = 0;
			blnSkipSalesTax = false;
			mEntDtaOrder = string.Empty;
			mEntDtaContract = string.Empty;
			this.mEntDtaVendorNum = 0;

			gstRate = 0;
			pstRate = 0;
			hstRate = 0;
			isPstCompounded = false;
			defaultTaxCode = 0;
			lastTaxCode = 0;
		}

		private void New_Rcd(NorveTor.SQL.Connection connection)
		{
			// A result of 2 abandons the new record. A result of 6 runs the save first and
			// abandons the new record if Changes is still nonzero afterwards. Any other result
			// goes on without saving.
			switch (SMB.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
			{ //Ask user if we should continue
				case 2:
					return;
				case 6:
					Mnu_Save_Click(this.Mnu_Save, new System.EventArgs());
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			// Redraw is turned off while the grid is cleared and turned back on afterwards, so the
			// grid does not repaint at each step.
			Grid1.Redraw = false;
			SMB.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this,ref Changes);
			ImportantNotes.Visible = false;
			_dropManAP.ClearAll();
			_dropManGL.ClearAll();
			SMB.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			taxablePOLines.Clear();
			Grid1.Redraw = true;
			// The cost forms may not exist yet, so each one is cleared and hidden only when it is
			// not null. Resetting hasRetrievedDefaults lets them load defaults again for the next
			// record.
			if (CrdCst != null)
			{
				CrdCst.Tag = "";
				SMB.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(CrdCst,ref Changes);
				CrdCst.Visible = false;
				CrdCst.hasRetrievedDefaults = false;
                CrdCst.SubcontractNumber = string.Empty;
                CrdCst.PurchaseOrderNumber = string.Empty;
			}
			if (CrdEqp != null)
			{
				CrdEqp.Tag = "";
				SMB.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(CrdEqp,ref Changes);
				CrdEqp.Visible = false;
				CrdEqp.hasRetrievedDefaults = false;
			}
            this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            this.Mnu_Period.Enabled = true;
			this.Mnu_Template.Enabled = true;
			this.Calculate.Enabled = true;
            this.Mnu_AutoCost.Enabled = true;
			this.Reset_Variables();

			// For the Canada edition, the grid cell override and the tax amount column visibility
			// are reset for the empty record.
			if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == SMB.BusinessLogic.ProductEdition.Canada)
			{
				this.DisplayGridCellOverride(true);
				this.SetTaxAmountColumnsVisible(connection);
			}

			// If a date is still present after clearing, the period is derived from it; otherwise
			// the company default period is used.
			if (Text1[2].Text.Length > 0)
			{
				SetPeriodFromDate(connection);
			}
			else
			{
				SetPeriodToCompanyDefault(connection);
			}

            // Changes is zeroed after the clearing and period steps, so that those steps leave the
            // new record marked as unchanged.
            Changes = 0;
			this.modblnPostingDateWarningDisplayed = false;
			this.defaultTaxCode = 0;
			this.VendorAllowDuplicateInvoice = 0;
            this.isAutoCostingPO = false;
			this.IsManualImportCreditCardReceipt = false;
			this._AddTranIssuerAccount = 0;
			this._AddTranCardAccount = 0;
			this._AddTranManualCardAmount = 0;
			this._AddTranManualPostedDate = string.Empty;
			this._AddTranDescription = string.Empty;
			this._AddTranPayee = string.Empty;
			this._AddTranTransactionNumber = string.Empty;
			this._AddTranNotes = string.Empty;
			this._AddTranJob = string.Empty;
			this._AddTranPhase = string.Empty;
			this._AddTranGLAccount = string.Empty;
			this._AddTranSubAccount = string.Empty;
			this._AddTranTaxCode = string.Empty;
			this._AddTranWorkOrder = string.Empty;
			this._AddTranJobCostCode = string.Empty;
			this._AddTranJobCostType = string.Empty;
			this._AddTranEquipment = string.Empty;
			this._AddTranEqpCostCode = string.Empty;
			this._AddTranEqpCostType = string.Empty;
			this._AddTranTransactionHash = string.Empty;
		}

		#endregion Variables

		#region Utilities

		/// <summary>
		/// Sets the appropriate control in the header section for the first focus
		/// when the header is in entry mode based on if certain fields are blank or have defaults.
		/// </summary>
		public void SetFirstFocus()
		{
			// Checks are made in a fixed order: card issuer, credit card, vendor field, then tax
			// code field. Focus goes to the first one that still needs input, and Text1[3] is the
			// fallback.
			if (this.cmbCardIssuer.SelectedIndex == -1)
			{
				SMB.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmbCardIssuer);
				return;
			}
			if (this.cmbCreditCard.SelectedIndex == -1)
            {
				SMB.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmbCreditCard);
				return;
			}
			string dataField = Text1[5].DataField;
			// A field is focused only when its UsrSkp property is 0.
			if (SMB.DataAccess.MiddleMan.Dbs_Get_Prp_New(dataField).UsrSkp == 0)
			{
				SMB.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[5]);
				return;
			}
			// Text1[45] is considered only while it is visible; when it is hidden, focus falls
			// through to Text1[3].
			dataField = Text1[45].DataField;
			SMB.DataAccess.MiddleMan.FldPrp fieldProperties = SMB.DataAccess.MiddleMan.Dbs_Get_Prp_New(dataField);
            if (Text1[45].Visible)
            {
				if (fieldProperties.UsrSkp == 0)
                {
					SMB.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[45]);
					return;
				}
			}
			SMB.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);
		}

		public void GetVndDft(NorveTor.SQL.Connection connection)
		{
			string costTypeName = string.Empty;
			string costCodeName = string.Empty;
			string ledgerName = string.Empty;
			string ledgerField = string.Empty;
			string ledgerDefault = string.Empty;
			string _DftIdn = string.Empty;
			// A vendor value of zero, including an empty field, takes the else branch, which
			// clears the vendor values.
			decimal VndIdn_double = SMB.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);

            int vendorTaxCode = 0;
			string stateCode = string.Empty;

			if (VndIdn_double != decimal.Zero)
			{ // if NOT no entry record

                // The ten columns come back as a single tab-separated string. Each Str_Nxt_Str
                // call below takes the next piece by reference, so the order of the calls must
                // match this column list.
                _DftIdn = SMB.DataAccess.MiddleMan.GetField(connection, "actpay", "lgrdft,stsdft,cdedft,typdft,utxrte,intrnl,hotlst,state_,taxcde,dupchk", VndIdn_double.ToString(), "recnum");

				//Split Dft_Idn at TAB.
				ledgerDefault = SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t");
				DftStat = (int) SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t"));
				DftCde = SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t"));
				DftTyp = (int) SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t"));
				//utxrte is not used here
				SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t");
				Internal = (int) SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t"));
				//hotlst is not used here
				SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t");
				stateCode = SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t");
				vendorTaxCode = (int) SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t"));
				VendorAllowDuplicateInvoice = (int) SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref _DftIdn, "\t"));

				//Main Default Account Field
				if (ledgerDefault != "")
				{
					// For example, a ledger of "1000" with a short name of "Cash" gives DftAcct
					// "1000 - Cash".
					ledgerField = SMB.DataAccess.MiddleMan.GetField(connection, "lgract", "shtnme", ledgerDefault, "recnum");
					ledgerName = SMB.StringUtilities.MBString.Str_Nxt_Str(1, ref ledgerField, "\t");
					DftAcct = ledgerDefault.Trim() + " - " + ledgerName;
				}
				else
				{
					DftAcct = "";
				}

				//Default Job Cost Fields
				if (DftCde > decimal.Zero)
				{
					costCodeName = SMB.DataAccess.MiddleMan.GetField(connection, "cstcde", "cdenme", DftCde.ToString(), "recnum");
					VndCdeDft = DftCde.ToString().Trim() + " - " + costCodeName;
				}
				if (DftTyp > 0)
				{
					costTypeName = SMB.DataAccess.MiddleMan.GetField(connection, "csttyp", "typnme", DftTyp.ToString(), "recnum");
					VndTypDft = DftTyp.ToString().Trim() + " - " + costTypeName;
				}

				if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == SMB.BusinessLogic.ProductEdition.Canada)
				{
					// When the vendor has no tax code, the primary tax code for the vendor's state
					// or province column is used instead.
					if (vendorTaxCode == 0)
					{
						vendorTaxCode = SMB.BusinessLogic.CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, stateCode);
					}
					if (vendorTaxCode > 0)
					{
						string taxCodeDesc = SMB.DataAccess.MiddleMan.GetField(connection, "ca_tax", "dscrpt", vendorTaxCode.ToString(), "recnum");
						// A tax code is accepted only when its ca_tax description is not empty.
						// Otherwise the code and all rates are cleared, as if there were none.
						if (taxCodeDesc.Length > 0)
						{
							SMB.BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, vendorTaxCode, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded);
							Text1[45].Text = vendorTaxCode.ToString() + " - " + taxCodeDesc;
							this.defaultTaxCode = vendorTaxCode;
						}
						else
						{
							vendorTaxCode = 0;
							this.pstRate = 0;
							this.gstRate = 0;
							this.hstRate = 0;
							this.ritcRate = 0;
							this.isPstCompounded = false;
							this.defaultTaxCode = 0;
							Text1[45].Text = string.Empty;
						}
					}
					else
					{
						this.pstRate = 0;
						this.gstRate = 0;
						this.hstRate = 0;
						this.ritcRate = 0;
						this.isPstCompounded = false;
						this.defaultTaxCode = 0;
						Text1[45].Text = string.Empty;
					}
					// The third argument is read from Text1[45] after it was rewritten above, so
					// it reflects the code just chosen or an empty field.
					UpdateGridTaxCodesOnChange(connection, vendorTaxCode, (int) SMB.StringUtilities.MBString.Str_Num_Val(Text1[45].Text));
					SetTaxAmountColumnsVisible(connection);
				}
			}
			else
			{
				// When there is no vendor, the vendor values are cleared and the duplicate invoice
				// warning text is reset.
				DftAcct = "";
				DftStat = 0;
				DftCde = 0;
				DftTyp = 0;
				Internal = 0;
				VendorAllowDuplicateInvoice = 0;
				VendorDuplicateInvoiceWarned = string.Empty;

				// The tax rates are cleared only when Text1[45] has no numeric code, so a tax code
				// that is already entered keeps its rates.
				if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[45].Text) == decimal.Zero)
				{
					this.pstRate = 0;
					this.gstRate = 0;
					this.hstRate = 0;
					this.ritcRate = 0;
					this.isPstCompounded = false;
					this.defaultTaxCode = 0;
					Text1[45].Text = string.Empty;
				}
			}

            if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == SMB.BusinessLogic.ProductEdition.Canada)
            {
				SetTaxAmountColumnsVisible(connection);
			}
		}

        /// <summary>
        /// Both this method and Save4_7_3FromEquipmentCost call Save4_7_3 with true.
        /// </summary>
        public void Save4_7_3FromJobCost()
        {
            Save4_7_3(true);
        }

        public void Save4_7_3FromEquipmentCost()
        {
            Save4_7_3(true);
        }

		#endregion Utilities

	}
}
