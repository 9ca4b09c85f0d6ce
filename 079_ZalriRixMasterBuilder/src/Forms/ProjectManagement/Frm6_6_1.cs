/*
 * A purchase-order entry form with a line-item grid, totals panels and tax fields. New_Rcd prompts
 * to save pending edits, then resets the controls, grid, history, custom fields and the per-record
 * tax state to a blank record, prefilling job data when the Frm6_12 form is open. Clc_Ttl reads
 * the grid's cost, quantity and per-unit columns, writes each line's extension back to the grid,
 * and fills the totals text boxes. Tax is worked out per line for the Canada edition and once on
 * the totals for the Australia edition. The rate fields are shared: they are zeroed by New_Rcd and
 * read by Clc_Ttl, so rates must be loaded before totals are recalculated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.ProjectManagement;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_6_1 : VbxForm
	{
		private bool TextPop;
		private int OnlFrm;

		// Temporary variables
		private int LstFcs;
		/// <summary>
		/// Count of unsaved edits; New_Rcd passes it by reference to Frm_Clr_Frm and uses
		/// IsRecordChanged to decide whether to prompt.
		/// </summary>
		private int Changes;
		private decimal PrvRcd;
		private int LckEdt;
		private int OnNewOrder;
		private int FrmSave;
		private bool mblnHasFormDeleteRights;
		private bool mblnDisplayedClosedJobReminder;
		private bool focusOnImportantNotes;
		private bool isZipCodeRequired;

		// Data
		private PurchaseOrder _poDisplayed;
		private bool _verifyOverBudget;
		private bool isDisplaying;
		/// <summary>
		/// Percent rates; Clc_Ttl divides them by 100, and a positive rate makes blank line flags
		/// default to "Yes".
		/// </summary>
		private decimal gstRate;
		private decimal pstRate;
		private decimal hstRate;
		/// <summary>
		/// When set, Clc_Ttl charges PST on the line amount plus that line's GST instead of on the
		/// line amount alone.
		/// </summary>
		private bool isPstCompounded;
		/// <summary>
		/// Chooses whether PST is counted in the tax total Text1[52] or added to the amount in
		/// Text1[54].
		/// </summary>
		private bool taxCodeHasQSTPaid;

		private bool sortedEditableGridWithLineNum;

		private int canadaTaxCode;
		private decimal lastNewRecordNumber;
		private bool displayedVendorChangedMessage;
		private bool OnLoadRan;
		private bool isDisplayingRecord;

		/// <summary>
		/// P/Invoke into user32's mouse_event, which synthesizes mouse button and motion input.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern void mouse_event(uint dwFlags,
			uint dx, uint dy, uint cButtons, uint dwExtraInfo);

		/// <summary>
		/// Button flag values for mouse_event's dwFlags; the two WM_ values below are Windows
		/// message identifiers.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 0x02;
		private const int MOUSEEVENTF_LEFTUP = 0x04;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;
		private const int WM_PARENTNOTIFY = 0x210;
		private const int WM_LBUTTONDOWN = 0x201;

		private bool skipBtnCmd;

		private static Frm6_6_1 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		// Required for Windows Form Designer support
		private System.ComponentModel.IContainer components = null;
		public ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_NewOrder;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Source;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Invoices;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_AutoClose;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ManfDetails;
		public System.Windows.Forms.ToolStripMenuItem Mnu_OpenSchedule;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_LastCostUpd;
		public System.Windows.Forms.ToolStripMenuItem Mnu_VendorPriceUpd;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UpdBoth;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UpdatePrice;
		public System.Windows.Forms.ToolStripSeparator mnu_IssLine;
		public System.Windows.Forms.ToolStripMenuItem mnu_IssuePO;
		public System.Windows.Forms.ToolStripMenuItem mnu_RetractPO;
        public System.Windows.Forms.ToolStripSeparator mnu_IssLine2;
        public System.Windows.Forms.ToolStripMenuItem mnu_IssuePOBatch;
		public System.Windows.Forms.ToolStripMenuItem mnu_RetractPOBatch;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		
		
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_35;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_34;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_32;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_31;
		private Button _Cmb_Lst_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_29;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _PchComb_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_27;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_26;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_24;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_23;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_22;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_21;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_37;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_36;
		private Button _Btn_View_2;
		private Button _Btn_View_1;
		private Button _Btn_View_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _PchComb_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		public StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		private Button _Btn_Wnd_0;
		private Button _Btn_Sht_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
        private Panel pnlOptionButtons;
        private ToolStripMenuItem Mnu_SetOverBudgetWarning;
        public VbxPanel Frame_Total_Canada;
        public VbxTextBox _Text1_45;
        public VbxTextBox _Text1_41;
        public VbxTextBox _Text1_42;
        public VbxTextBox _Text1_40;
        public VbxTextBox _Text1_46;
        public VbxTextBox _Text1_43;
        public VbxTextBox _Text1_49;
        public VbxTextBox _Text1_47;
        public VbxTextBox _Text1_53;
        public VbxTextBox _Text1_54;
        public VbxTextBox _Text1_51;
        public VbxTextBox _Text1_48;
        public VbxTextBox _Text1_50;
        public VbxTextBox _Text1_44;
        public VbxTextBox _Text1_52;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_RemovePurchaseOrders;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripMenuItem Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero;
        private ToolStripMenuItem Mnu_AutoCloseWhenAllQuantitiesEqualZero;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripMenuItem mnuSetPOEditingRules;
        private ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;

		/// <summary>
		/// Starts a blank record. Any prompt result other than the two handled cases falls through
		/// and discards the pending edits.
		/// </summary>
		private void New_Rcd(Connection connection)
		{
			switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2: 
					return;
				// Saves first; if the record is still marked changed after the save, it stops so
				// the edits are not wiped.
				case 6: 
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					if (IsRecordChanged() != 0)
					{ return; }
						break;
			}
			// Repainting is suspended while fields and grid are cleared and restored right after,
			// so the grid is not redrawn cell by cell.
			Grid1.Redraw = false;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;

		    // A new record has no history yet, so the list is replaced and the history menu items
		    // are unchecked and disabled.
		    headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            this.IsShowingFieldHistory = false;

            sortedEditableGridWithLineNum = false;

            this.ImportantNotes.Visible = false;

            // Custom field values are cleared before defaults are applied, so defaults are not
            // overwritten by the previous record's data.
            _udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);

			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

            // Actions that need a saved record are disabled, while paste and template stay
            // available for filling the blank record.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Btn_View[3].Enabled = false;
			Btn_View[1].Enabled = false;
			Btn_View[2].Enabled = false;
			Mnu_Source.Enabled = false;
			Mnu_Delete.Enabled = false;
			Mnu_Paste.Enabled = true;
			Mnu_NewOrder.Enabled = false;
			Mnu_Invoices.Enabled = false;
			Mnu_Template.Enabled = true;
			mnu_IssuePO.Enabled = false;
			mnu_RetractPO.Enabled = false;

			// Cost and vendor defaults from the previous record are blanked so they do not carry
			// into the new one.
			CostCd = "";
			CostTy = "";
			VndDftCde = "";
			VndDftTyp = "";
			VndDftAct = "";
			LckEdt = 0;
			EntDta = "";
			OrgSchd = "";
			mblnDisplayedClosedJobReminder = false;

            // Fresh ten-slot taxability arrays, so entries from the prior record are not reused.
            TaxDistrictCostTypeTaxable = new string[10];
            JobCostTypeTaxable = new string[10];
			// With Frm6_12 open, its Text1[1] value is copied into Text1[3] and job defaults are
			// loaded. The taxability lookup runs only if those defaults leave Text1[27] non-empty.
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{
				Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
				Get_Job_Dft(connection);
				if (Text1[27].Text.Length > 0)
                {
					GetTaxDistrictCostTypeTaxability(connection);
				}
			}

			// Tax state goes back to zero, so a Clc_Ttl on the blank record computes no Canadian
			// tax and leaves blank flags blank until rates are loaded.
			_poDisplayed = null;
			gstRate = 0;
			pstRate = 0;
			hstRate = 0;
			isPstCompounded = false;
			taxCodeHasQSTPaid = false;
			canadaTaxCode = 0;
			lastNewRecordNumber = 0;
			displayedVendorChangedMessage = false;

			var gateKeeperProductEdition = AppInit.GateKeeper.GetProductEdition();

            // Quebec PST labels are set with a zero code, matching the canadaTaxCode reset above.
            if (gateKeeperProductEdition == ProductEdition.Canada)
            {
                SetPSTLabelsForQuebec(connection, 0);
			}

			// Reset last, because Frm_Clr_Frm takes Changes by reference and the steps above set
			// field text; the blank record then starts as unchanged.
			Changes = 0;
			_udfMan.Changes = false;
        }

		/// <summary>
		/// Grid columns used: 5 unit cost, 6 quantity, 7 extension (written), 8 materials per unit,
		/// 9 vndfr per unit, 10 discount per unit, 11 to 13 GST/PST/HST flags, 16 Australian tax
		/// flag.
		/// </summary>
		public void Clc_Ttl()
		{
			decimal salesTax = 0;
			decimal Subtotal = 0;
			decimal Non_Taxable = 0;
			decimal discount = 0;
			decimal Vndfr = 0;
			decimal Materials = 0;
			string Prv = String.Empty;
			string Cst = String.Empty;
			decimal taxRate = 0;
			decimal totalTaxRate = 0;
			decimal gsTax = 0;
			decimal psTax = 0;
			decimal hsTax = 0;

			// Look for the last record
			int Rcd = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);
			// Disable repainting to speed up execution
			Grid1.Redraw = false;

			decimal taxableAmount = 0;
			decimal nonPSTTaxedAmount = 0;

			// Rows 1 through Rcd are processed; if Fnd_Lst returns 0 the loop is skipped and every
			// total comes out zero.
			for (int i = 1; i <= Rcd; i++)
			{
				decimal unitCost = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5));
				decimal quantity = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 6));
				decimal unitMaterials = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 8));
				decimal unitVndfr = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 9));
				decimal unitDiscount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 10));

				// Each line product is rounded to cents before it is summed. Example: unit cost
				// 10, materials 3, discount 1, qty 2 gives materials 6, discount 2 and non-taxable
				// (10-3-1)*2 = 12.
				Materials += ZalriRix.NumberUtilities.MBNumber.Rnd_Num(quantity * unitMaterials, 2);
				Vndfr += ZalriRix.NumberUtilities.MBNumber.Rnd_Num(quantity * unitVndfr, 2);
				discount += ZalriRix.NumberUtilities.MBNumber.Rnd_Num(quantity * unitDiscount, 2);
				Non_Taxable += ZalriRix.NumberUtilities.MBNumber.Rnd_Num((unitCost - unitMaterials - unitDiscount) * quantity, 2);

				// Assigned, not accumulated: this is the unrounded extension of the current line
				// only.
				Subtotal = unitCost * quantity;

				// Extensions under half a cent are treated as zero. Such lines get a blank
				// extension and no tax, though their materials, vndfr and discount were already
				// added above.
				if ((System.Math.Abs(Subtotal) > 0.004M))
				{
					//If rounded sub-total is not zero
					Grid1.set_TextMatrix(i, 7, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Subtotal));

					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						// A blank flag defaults to "Yes" when the matching rate is positive,
						// otherwise it stays blank. A flag that is already set is never
						// overwritten, so a user's choice is kept.
						if (Grid1.get_TextMatrix(i, 11).Length == 0)
						{
							Grid1.set_TextMatrix(i, 11, (this.gstRate > 0 ? "Yes" : ""));
						}

						if (Grid1.get_TextMatrix(i, 12).Length == 0)
						{
							Grid1.set_TextMatrix(i, 12, (this.pstRate > 0 ? "Yes" : ""));
						}

						if (Grid1.get_TextMatrix(i, 13).Length == 0)
						{
							Grid1.set_TextMatrix(i, 13, (this.hstRate > 0 ? "Yes" : ""));
						}

						// Any value beginning with "Y" counts as taxed.
						bool gstFlag = (Grid1.get_TextMatrix(i, 11).StartsWith("Y"));
						bool pstFlag = (Grid1.get_TextMatrix(i, 12).StartsWith("Y"));
						bool hstFlag = (Grid1.get_TextMatrix(i, 13).StartsWith("Y"));

						decimal gstAmount = 0;
						decimal itemDiscount = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((quantity * unitDiscount), 2);
						// Tax applies to the extension minus this line's rounded discount.
						// Example: 100 less 10 at GST 5 gives 90*5/100 = 4.50, rounded per line
						// away from zero.
						decimal taxableTotal = Subtotal - itemDiscount;

						if (gstFlag)
						{
							gstAmount = System.Math.Round(taxableTotal * this.gstRate / 100, 2, System.MidpointRounding.AwayFromZero);
							gsTax += gstAmount;
						}
						if (pstFlag)
						{
							// Compounded example: 90 plus GST 4.50 at PST 9.975 gives
							// 94.50*9.975/100 = 9.426375, rounded to 9.43. Without compounding it
							// is 90*9.975/100 = 8.9775, rounded to 8.98.
							if (this.isPstCompounded)
							{
								psTax += System.Math.Round((taxableTotal + gstAmount) * this.pstRate / 100, 2, System.MidpointRounding.AwayFromZero);
							}
							else
							{
								psTax += System.Math.Round(taxableTotal * this.pstRate / 100, 2, System.MidpointRounding.AwayFromZero);
							}
						}

						if (hstFlag)
						{
							hsTax += System.Math.Round(taxableTotal * this.hstRate / 100, 2, System.MidpointRounding.AwayFromZero);
						}
					}

					else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia
						&& Grid1.get_TextMatrix(i, 16).StartsWith("Y")
						&& ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[27].Text) > 0)
					{
						decimal itemDiscount = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((quantity * unitDiscount), 2);
						nonPSTTaxedAmount += itemDiscount;
						taxableAmount += Subtotal;
					}
				}
				else
				{
					Grid1.set_TextMatrix(i, 7, "");
					// Else clear line
				}
			}

			Grid1.Redraw = true;

			// Each total is also copied into a second field, so both totals panels show the same
			// figures.
			Text1[9].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Materials);
			Text1[40].Text = Text1[9].Text;

			Text1[10].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Vndfr);
			Text1[43].Text = Text1[10].Text;

			Text1[13].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(discount);
			Text1[47].Text = Text1[13].Text;

			Text1[19].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Non_Taxable);
			// A negative non-taxable total is shown as 0.00, and the mirror field below copies the
			// clamped text.
			if (Non_Taxable < 0)
			{
				Text1[19].Text = "0.00";
			}

			Text1[49].Text = Text1[19].Text;

			// Net amount is the sum of the extension column less the total of the rounded line
			// discounts.
			Text1[6].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 7) - discount);
			Text1[51].Text = Text1[6].Text;

			if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia)
			{
				if ((Text1[27].Text != ""))
				{

					using (Connection dxPrc = DatabaseConnection.singleton.Database.CreateConnection())
					{
						// Reads the district's entity list as tab-separated text. Str_Nxt_Str
						// takes each entry off Prv by reference, so the loop ends when the list is
						// used up, and each entity's taxrt1 is added to the total.
						Prv = MiddleMan.GetField(dxPrc,"taxdst", "entty1,entty2,entty3,entty4,entty5", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[27].Text).ToString(), "recnum");
						totalTaxRate = 0;
						while (Prv.Length > 0)
						{
							Cst = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Prv, "\t");
							taxRate = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(dxPrc,"taxent", "taxrt1", Cst, "recnum"));
							totalTaxRate = totalTaxRate + taxRate;
						}
					}

					// Example: entity rates 6 and 4 give 10. Flagged extensions 1000 less
					// discounts 50 then give 950*10/100 = 95.00. The amount is formatted, not
					// rounded first.
					salesTax = (taxableAmount - nonPSTTaxedAmount) * totalTaxRate / 100;
					Text1[14].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(salesTax);
				}
				else
				{
					// With no district the tax field is blank; salesTax stays 0, so the grand
					// total below equals the net amount.
					Text1[14].Text = "";
				}
				Text1[52].Text = Text1[14].Text;
				Text1[20].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(salesTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text));
				Text1[53].Text = Text1[20].Text;
			}

			else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				//now set the data
				Text1[44].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gsTax);
				Text1[48].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(psTax);
				Text1[50].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(hsTax);

				// In either case the grand total Text1[53] includes all three taxes. Only the
				// split changes: PST is counted in the tax total or added to the amount in
				// Text1[54].
				if (this.taxCodeHasQSTPaid)
				{
					Text1[52].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gsTax + hsTax + psTax);
					Text1[54].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[51].Text));
				}
				else
				{
					Text1[52].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gsTax + hsTax);
					Text1[54].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(psTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[51].Text));
				}
				// Tax and grand total are copied back into the fields shared with the other totals
				// panel.
				Text1[14].Text = Text1[52].Text;
				Text1[53].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gsTax + psTax + hsTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[51].Text));
				Text1[20].Text = Text1[53].Text;
			}
		}
	}
}
