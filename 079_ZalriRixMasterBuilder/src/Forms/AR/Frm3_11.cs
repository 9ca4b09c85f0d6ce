/*
 * Edits one receivable record at a time: a header of bound controls, a line grid (Grid1) loaded
 * from rcarln, and two secondary forms (RcArJb, RcArEq) whose grids are loaded from rcarjb and
 * rcareq. Toolbar buttons are wired in ConfigureToolBar and forwarded to menu handlers. Navigation
 * buttons resolve a record number and pass it to Dsp_Rcd, which loads the header, the three grids,
 * the Canada tax rates and the posting period. New_Rcd resets all of that state for a blank
 * record. Both paths first ask about unsaved edits through the shared Changes flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.AppCommon;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using Sage.Foundation.CanadaTax;
using ZalriRix.FileUtilities;
using NorveTor.Database;
using NorveTor.Database.Schema;
using NorveTor.SQL;
namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_11
		: VbxForm
	{
		/// <summary>
		/// Set to -1 by the MouseEnter handlers of the command, shortcut and window buttons, and
		/// back to 0 by their MouseLeave handlers.
		/// </summary>
		int LstFcs;
		/// <summary>
		/// Dirty flag: check-box and combo edits set it to -1, clearing and displaying set it to 0,
		/// and FormManager helpers take it by ref and may change it. Frm_Ext_Msg reads it before
		/// the form leaves a record.
		/// </summary>
		int Changes;
		/// <summary>
		/// Passed by ref to Dbs_Dsp_Rcd, which keeps it up to date across displays.
		/// </summary>
		decimal PrvRcd;
		int FrmSave;
		int FrmPrd;
		bool TextPop;

		public bool mblnLoadedFromJobDesktop = false;
		bool mblnHasFormDeleteRights;

		bool focusOnImportantNotes;

		/// <summary>
		/// Filled from the actrec "retain" field when a record is shown in the Canada edition.
		/// </summary>
		decimal holdbackRate = 0;

		/// <summary>
		/// Filled by GetCanadaSalesTaxRates for the customer's province, zeroed for exempt
		/// customers or a blank province, and reset by New_Rcd.
		/// </summary>
		decimal gstRate = 0, pstRate = 0, hstRate = 0;
		bool isPstCompounded = false;

		bool blnHoldbackManuallyEntered = false;

		/// <summary>
		/// Set back to false by both New_Rcd and Dsp_Rcd.
		/// </summary>
		bool sortedEditableGridWithLineNum = false;
		bool postMultipleToCurrentPeriod = false;
		bool OnLoadRan = false;

		#region Auto Number Feature
		bool isInitializingComponent = false;
		bool isDisplayingRecord = false;
		#endregion
		#region Upgrade Support
		private static Frm3_11 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion

		#region Controls
		IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_Recall;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_Find;
		public ToolStripMenuItem Mnu_Count;
		public ToolStripSeparator Mnu_FileSep2;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripMenuItem Mnu_Copy;
		public ToolStripMenuItem Mnu_Paste;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep2;
		public ToolStripMenuItem Mnu_Period;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_Calculate;
		public ToolStripSeparator Mnu_OptSep;
		public ToolStripMenuItem Mnu_ManfactDetails;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_ThisInv;
		public ToolStripMenuItem Mnu_OtherInv;
		public ToolStripMenuItem Mnu_Post;
		public ToolStripMenuItem Mnu_JobCost;
		public ToolStripMenuItem Mnu_Equipment;
		public ToolStripMenuItem Mnu_Costs;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		public MBGrid Grid1;
		VbxPictureBox _Btn_Find_0;
		VbxCheckBox _Check1_3;
		VbxComboBox _ConTyp_0;
		VbxComboBox _ConTyp_1;
		VbxTextBox _Text1_5;
		VbxTextBox _Text1_33;
		VbxTextBox _Text1_21;
		VbxTextBox _Text1_30;
		VbxTextBox _Text1_28;
		VbxTextBox _Text1_24;
		VbxTextBox _Text1_26;
		VbxTextBox _Text1_25;
		VbxTextBox _Text1_20;
		VbxTextBox _Text1_19;
		public VbxPanel Frame_Total;
		VbxTextBox _Text1_0;
		VbxTextBox _Text1_18;
		VbxTextBox _Text1_17;
		VbxTextBox _Text1_12;
		VbxTextBox _Text1_11;
		VbxTextBox _Text1_7;
		VbxTextBox _Text1_8;
		Button _Btn_Sht_0;
		Button _Btn_Wnd_0;
		VbxTextBox _Text1_3;
		VbxTextBox _Text1_9;
		VbxTextBox _Text1_2;
		public StatusStrip StatusBar1;
		ToolStripStatusLabel StatuBar1;
		ToolStripMenuItem Mnu_Attachments;
		ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		VbxPanel pnlFooter;
		public VbxPanel Frame_Total_Canada;
		VbxTextBox _Text1_40;
		VbxTextBox _Text1_42;
		VbxTextBox _Text1_41;
		VbxTextBox _Text1_44;
		VbxTextBox _Text1_45;
		VbxTextBox _Text1_47;
		VbxTextBox _Text1_46;
		VbxTextBox _Text1_48;
		Label label1;
		Label label3;
		Label label2;
		ToolStripMenuItem Mnu_View;
		ToolStripMenuItem Mnu_ViewRecordHistory;
		ToolStripMenuItem Mnu_ViewFieldHistory;
		ToolStripStatusLabel toolStripStatusLabel_GridSum;
		ToolStripSeparator toolStripSeparator2;
		ToolStripMenuItem Mnu_ViewSecurity;
		public AlertNotes ImportantNotes;
		#endregion

		#region Event Handlers

		/// <summary>
		/// Clears the form for a new record. Frm_Ext_Msg returns 2 for Cancel, which aborts, and 6
		/// for Yes, which saves and aborts if Changes is still nonzero afterwards. Any other
		/// answer, including No, falls through to the clear.
		/// </summary>
		private void New_Rcd()
		{
			int vBtn = 0;
			vBtn = FormManager.Frm_Ext_Msg(Changes);

			switch (vBtn)
			{
				case 2: { return; } //Cancel
				case 6: { Mnu_Save_Click(Mnu_Save, new EventArgs()); if (Changes != 0)  { return; } break;} //Yes
			}

			// Redraw is off so the grid repaints once after clearing, not once per cell.
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();

            ImportantNotes.Visible = false;

			/*with*/ GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;

			// The secondary forms are cleared and hidden, and hasRetrievedDefaults is reset so
			// they fetch their defaults again for the next record.
			if (RcArJb != null)
			{
                    RcArJb.Tag = ""; 
					FormManager.Frm_Clr_Frm(RcArJb, ref Changes);
					RcArJb.Visible = false;
                    RcArJb.hasRetrievedDefaults = false;
			}
			if (RcArEq != null)
			{
                    RcArEq.Tag = ""; 
					FormManager.Frm_Clr_Frm(RcArEq, ref Changes);
					RcArEq.Visible = false;
                    RcArEq.hasRetrievedDefaults = false;
			}

            // When the date box Text1[2] holds text, the posting period is taken from that date;
            // otherwise it is the company default.
            using (Connection vDb = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Text1[2].Text.Length > 0)
                    SetPeriodFromDate(vDb);
                else
                    SetPeriodToCompanyDefault(vDb);
            }

            // Button state for an unsaved record: cut and delete off, paste on. Dsp_Rcd sets the
            // opposite state for a loaded record.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;
            Mnu_Delete.Enabled = false;

            Mnu_ThisInv.Enabled = false;

            headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			sortedEditableGridWithLineNum = false;

			IsShowingFieldHistory = false;

			//clear invoice tax fields
			if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				SetPstTaxColumnsVisible(true);
				SetGstTaxColumnsVisible(true);
				SetHstTaxColumnsVisible(true);
				SetHoldbackColumnsVisible(true, false);

				SetPSTLabelsForQuebec(string.Empty);
			}
            // Clears the defaults inherited from the previous record's job, so nothing carries
            // over into the new one.
            Changes = 0;
			DftTxDst = "";
            DftAcct = "";
            DftSubAcct = "";
            DueTerm = "";
            DscTerm = "";
            EntDta = "";
			gstRate = 0; pstRate = 0; hstRate = 0;
			isPstCompounded = false;

			blnHoldbackManuallyEntered = false;

			// When the project form Frm6_12 is open, its Text1[1] value prefills Text1[3] and job
			// defaults are loaded.
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{   //Project Management
				Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
				Get_Job_Defaults();
			}
			// Zeroed a second time so the prefill above is not counted as a user edit.
			Changes = 0;

		}

		/// <summary>
		/// This procedure manages the population of the picklist as well as the
		/// type of information which it contains for Frm3_11 only.
		/// </summary>
		/// <param name="connection"></param>
		private void Pck_Lst(Connection connection)
		{
			decimal defacct_ = 0;
			if (Grid1.Picklist)
			{
				int exc = 0;
				int z = 0;
				int virqty = 0;
				int svirqty = 0;
				int svcost = 0;
				int scost = 0;
				string qty = string.Empty;
				int @ref = 0;
				string fldlsts = string.Empty;

				//Catch the excludes
				GlobalConstants.WndSql = "";
				//Build the fields to display
				fldlsts = 2.ToString() + ",prtnme," + 3.ToString() + ",alpnum,";
				fldlsts = fldlsts + 4.ToString() + ",prtunt," + 6.ToString() + ",price,";
				fldlsts = fldlsts + 8.ToString() + ",taxble," + 18.ToString() + ",lgract,";
				fldlsts = fldlsts + 19.ToString() + ",subact," + 20.ToString() + ",cstcde";
				// -1 when the manufacturing-details menu item is checked, otherwise 0; it is
				// passed to Pck_Prt.
				exc = Mnu_ManfactDetails.Checked ? -1 : 0;

				// The quantity is the numeric value of Text1[9], turned back into a string for
				// Pck_Prt.
				qty = MBString.Str_Num_Val(Text1[9].Text).ToString();

				GlobalConstants.WndTbl = "tkfprt";
				GlobalConstants.PckLst = -1;
				using (Lookup invlkup = new Lookup())
				{
					invlkup.ShowDialog(this);
				}

				@ref = 1;

                GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1,
                    fldlsts, z, DftAcct, DftAcct, DftSubAcct, DftSubAcct,
                    qty, virqty, svirqty, svcost, @ref, scost, defacct_, exc, ref Changes);

				// Repositions the grid's edit box on the current cell after the rows change.
				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			}
		}

		/// <summary>
		/// Shows record RcdNum. A return of -1 from Dbs_Dsp_Rcd means the header was loaded, and
		/// the grids, tax rates and period follow. 0 means no such record, and any other value
		/// clears the form through New_Rcd, with Changes zeroed first so no save prompt appears.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			string RcdLst = string.Empty;
			decimal ivicum_;
			int Count = 0;

			string ULbl = string.Empty; string CLbl = string.Empty;
			int X = -1;

			int DspRec = MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, RcdLst, ref X);

			if (DspRec == -1)
			{
                //clear all dropmanager records
                _dropMan.ClearAll();

                    // Re-keys the drop manager to the loaded record using the numeric values of
                    // Text1[3] and Text1[0] and the trimmed invoice number.
                    _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), invoiceNumber.Trim());

                // The column list is linnum plus the grid's Tag list. The Replace removes a
                // doubled comma, so a Tag of ",a,b" yields "rcarln.linnum,a,b".
                CLbl = "rcarln.linnum," + Grid1.Tag.ToString();
				CLbl = CLbl.Replace(",,", ",");
				ULbl = "Select " + CLbl + " from rcarln where recnum = " + RcdNum;
				ULbl = ULbl + " order by rcarln.linnum";
				bool showDerivedInvoiceGrid = true;
				Count = ZalriRix.MasterBuilder.Data.DBFunctions.ReadGrid(connection, ULbl, CLbl, Grid1, Text2, showDerivedInvoiceGrid, false);

				CLbl = "rcarjb.recnum,rcarjb.wrkord,rcarjb.jobnum,rcarjb.dscrpt,rcarjb.phsnum,";
				CLbl = CLbl + "rcarjb.cstcde,rcarjb.csttyp,rcarjb.cstamt,rcarjb.ntetxt,rcarjb._idnum";

				ULbl = "Select " + CLbl + " from rcarjb where rcarjb.recnum = " + RcdNum;
				// Loads the job grid and totals its column 8, formatted with no decimals, into the
				// cost label. The equipment grid below uses column 6.
				Count = ZalriRix.MasterBuilder.Data.DBFunctions.ReadGrid(connection, ULbl, CLbl, RcArJb.Grid1, RcArJb.Text2, showDerivedInvoiceGrid, false);
				RcArJb.lbl_CostTotal.Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(RcArJb.Grid1, 8), 0);

				CLbl = "rcareq.recnum,rcareq.eqpnum,rcareq.dscrpt,rcareq.cstcde,";
				CLbl = CLbl + "rcareq.csttyp,rcareq.cstamt,rcareq.ntetxt,rcareq._idnum";
				ULbl = "Select " + CLbl + " from rcareq where rcareq.recnum = " + RcdNum;
				Count = ZalriRix.MasterBuilder.Data.DBFunctions.ReadGrid(connection, ULbl, CLbl, RcArEq.Grid1, RcArEq.Text2);
				RcArEq.lbl_TotalCost.Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(RcArEq.Grid1, 6), 0);

				// Text1[3] holds the value that the actrec query matches against recnum.
				ivicum_ = MBString.Str_Num_Val(Text1[3].Text); //Set to current recurring invoice number
				
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Paste.Enabled = false;
                Mnu_Delete.Enabled = true;
                Mnu_ThisInv.Enabled = true;
                #region Upgrade Support

                if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                {
                    /*with*/
                    SetHoldbackColumnsVisible(true, true);
                    //Added Quebec tax rates
                    string dbRetentionRate = MiddleMan.GetField(connection, "actrec", "retain,state_,catxex,pstexm", ivicum_.ToString(), "recnum");

                    holdbackRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dbRetentionRate, "\t"));

					string stateProv = MBString.Str_Nxt_Stx(ref dbRetentionRate, "\t");
                    bool isCanadaTaxExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dbRetentionRate, "\t")) == 1 ? true :false;
                    bool isPstTaxExempt = MBString.Str_Num_Val(dbRetentionRate) == 1 ? true : false;

                    // Rates are looked up unless the customer is exempt from both taxes. A blank
                    // province still zeroes every rate.
                    if (!isCanadaTaxExempt || !isPstTaxExempt)
                    {
                        if (stateProv.Length == 0)
                        {
                            gstRate = 0;
                            pstRate = 0;
                            hstRate = 0;
                            isPstCompounded = false;
                        }
						else
                        {
                            // After the lookup, each exemption zeroes only its own rates. The
                            // PST-exempt example above keeps GST and HST but sets pstRate to 0.
                            CanadaSalesTax.GetCanadaSalesTaxRates(connection, stateProv, out gstRate, out pstRate, out hstRate, out isPstCompounded);

							//Tax exempt
							if (isPstTaxExempt)
								pstRate = 0;

							if (isCanadaTaxExempt)
							{
								gstRate = 0;
								hstRate = 0;
							}
						}
                    }
                    else
                    {
                        //Tax exempt
                        gstRate = 0;
                        pstRate = 0;
                        hstRate = 0;
                        isPstCompounded = false;
                    }
                    SetCanadaSalesTaxColumnVisibility(connection);
                    SetPSTLabelsForQuebec(stateProv);

					// Recalculates totals with the rates just set.
					Mnu_Calculate.PerformClick();
                }

					// With period-from-date enabled, postMultipleToCurrentPeriod forces the
					// company default. Otherwise the period comes from the date in Text1[2], and
					// the default is used when that can't be resolved.
					if (GlobalConstants.UsePeriodSetFromDate)
					{
						if (postMultipleToCurrentPeriod)
						{
							SetPeriodToCompanyDefault(connection);
						}
						else
						{
							int periodNumber = -1;
							int periodYear = -1;
							bool setDefaultPeriodToDropDownValue = true;
							if (FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text, out periodNumber, out periodYear, setDefaultPeriodToDropDownValue))
							{
								mbToolBar1.SetPostingPeriodOnButton(periodNumber, periodYear);
							}
							else
							{
								SetPeriodToCompanyDefault(connection);
							}
						}
					}
                #endregion Upgrade Support
				// Runs the cell-entry handler so the editor matches the current cell of the newly
				// loaded grid.
				Grid1_EnterCell(Grid1, new EventArgs());

				if (IsShowingFieldHistory)
					SetFieldHistoryIndicators();

				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
				sortedEditableGridWithLineNum = false;

                    DisplayImportantNote("");
			}
			else if (DspRec == 0)
			{ //record does not exist.
				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();
				// A missing record gets fresh history lists and the default period. The header
				// controls are left as they are.
				SetPeriodToCompanyDefault(connection);

				ImportantNotes.Visible = false;
			}
			else
			{
				Changes = 0;
				New_Rcd();
			}
            // Workaround for screen flickering issue on (*some) Windows 8 machines
            System.Windows.Forms.Application.DoEvents();

            // Repositions the grid editor once more after the display, passing true as the last
            // argument.
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
		}

		/// <summary>
		/// Assign the quick bar buttons to the toolstrip items
		/// </summary>
		private void ConfigureToolBar()
		{
			//Turn on the card view toolbar
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);

			// Inserts Period before Attachments and Calculate before Print in the command strip.
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments",
				MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint",
				MBToolBar.InsertRelation.InsertBefore, true);

			//Assign events to any controls added that are not added
            //automatically by the mbToolbar control
			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
				if (item is ToolStripButton)
					item.Click += new EventHandler(Btn_Dta_Click);

			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += new EventHandler(Btn_Cmd_Click);
					item.MouseEnter += new EventHandler(Btn_Cmd_MouseEnter);
					item.MouseLeave += new EventHandler(Btn_Cmd_MouseLeave);
				}
			}

			using (Connection vDb = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The period button starts on the ledger's default period in the current fiscal
				// year.
				mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod,
					PeriodHelper.GetCurrentFiscalYear(vDb));
			}
		}

		/// <summary>
		/// This procedure manages the command buttons.
		/// </summary>
		/// <param name="eventSender"></param>
		/// <param name="eventArgs"></param>
		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			// Frm_Nxt_Tab runs before dispatch. Buttons are matched by Name, btnCut maps to
			// delete, and any name not listed is ignored.
			FormManager.Frm_Nxt_Tab(this);
			switch (((ToolStripButton)eventSender).Name)
			{
				case "btnSave":
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnNew":
					New_Rcd();
					break;
				case "btnRecall":
					Mnu_Recall_Click(Mnu_Recall, eventArgs);
					break;
				case "btnFind":
					Mnu_Find_Click(Mnu_Find, eventArgs);
					break;
				case "btnAttachments":
					Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
					break;
				case "btnCut":
					Mnu_Delete_Click(Mnu_Delete, eventArgs);
					break;
				case "btnCopy":
					Mnu_Copy_Click(Mnu_Copy, eventArgs);
					break;
				case "btnPaste":
					Mnu_Paste_Click(Mnu_Paste, eventArgs);
					break;
				case "btnPeriod":
					Mnu_Period_Click(Mnu_Period, eventArgs);
					break;
				case "btnNotes":
					Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
				case "btnCalculate":
					Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
					break;
				case "btnPrint":
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
			}
		}

		// This was Btn_Cmd_GotFocus but we never see alt-tab caused focus gets
		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		//This was Btn_Cmd_LostFocus but we never see alt-tab caused focus changes
		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// This procedure manages the data control command buttons.
		/// </summary>
		/// <param name="eventSender"></param>
		/// <param name="eventArgs"></param>
		private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
		{
			// Navigation handler: unsaved edits are settled first, then the record number is found
			// by button name and displayed.
			decimal RcdNum = 0;
			int vBtn = 0;

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				vBtn = FormManager.Frm_Ext_Msg(Changes);

				switch (vBtn)
				{
					// Cancel returns before the strip is disabled, so the buttons stay usable.
					case 2: { return; } //Cancel
					case 6: { Mnu_Save_Click(Mnu_Save, eventArgs); if (Changes != 0) { return; } break;} //Yes
					// No discards the edits: Changes is zeroed before the form is cleared, so they
					// are not counted again.
					case 7: { Changes = 0; Mnu_New_Click(Mnu_New, eventArgs); break;} //No
				}
				// The navigation strip is disabled while the record is found and displayed, and
				// re-enabled after the connection closes.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				// RcdNum stays 0 for an unmatched button name, and only a positive number is
				// displayed. Field-history mode is turned off first, so the new record opens in
				// normal view.
				if (RcdNum > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, RcdNum);
				}
			}
			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

            //If this is a double click, the focus is supposed to be on the Important Notes.  The 
            //following if statement is the only reamining way to determine if this is a double click
            if (!ImportantNotes.Visible)
                FormManager.Frm_Nxt_Tab(this);
        }

        private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			/*with*/ GlobalConstants.WndSql = "";

            int i;
		    object[] tmpArray = Btn_Gtx;
		    // Finds which button in the Btn_Gtx array raised the event. Only index 1 opens the
		    // grid window.
		    i = Array.IndexOf(tmpArray, eventSender);

			//Assign to treasurer window if not assigned to a similar window below
			if (i == 1)
			{
				GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
			}
		}

		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
            // The index of the sender in Btn_Sht selects the matching Text1 box. Phase and job
            // columns are qualified with ThsFle, and the lookup type is "job". Btn_Wnd_Click does
            // the same with Btn_Wnd.
            FormManager.Frm_Sht_Clk(Text1[System.Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
            FormManager.Frm_Wnd_Clk(Text1[System.Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Check1_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// Forwards to Check1_Click, so both a click and a state change mark the record dirty.
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(Object eventSender, EventArgs eventArgs)
		{
            FormManager.Frm_Cmb_Gfc(Check1[System.Array.IndexOf(Check1, eventSender)]);
		}

		private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyChr = eventArgs.KeyChar;

            // Frm_Cmb_Prs may rewrite the key or set it to 0. A zero marks the key handled, and
            // the result is written back to KeyChar.
            FormManager.Frm_Cmb_Prs(ref KeyChr);

			if (KeyChr == 0 && !eventArgs.Handled) eventArgs.Handled = true;
			eventArgs.KeyChar = Convert.ToChar(KeyChr);
		}


		private void ConTyp_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void ConTyp_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			ConTyp_Click(eventSender, eventArgs);
		}

		private void ConTyp_Enter(Object eventSender, EventArgs eventArgs)
		{
            FormManager.Frm_Cmb_Gfc(ConTyp[System.Array.IndexOf(ConTyp, eventSender)]);
		}

		private void ConTyp_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = ((int)eventArgs.KeyCode);
			// In field-history mode every key is swallowed, and F12 on a combo that has changes
			// opens that field's history.
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var control = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, control.DataField, "Recurring Receivable", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
                return;
			}

			// In security mode only F7 reaches Frm_Cmb_Dwn, and the combo's security indicator is
			// refreshed afterwards.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
                return;
			}
            FormManager.Frm_Cmb_Dwn(ConTyp[System.Array.IndexOf(ConTyp, eventSender)], ref KeyCode);

			if (IsShowingSecurity) //Keycode F7 was pressed
				FormManager.UpdateSecurityIndicator(((VbxComboBox)eventSender));
		}

		private void ConTyp_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyChr = eventArgs.KeyChar;

            FormManager.Frm_Cmb_Prs(ref KeyChr);

			if (KeyChr == 0 && !eventArgs.Handled) eventArgs.Handled = true;
			eventArgs.KeyChar = Convert.ToChar(KeyChr);
		}

		private void Frm3_11_Activated(Object eventSender, EventArgs eventArgs)
		{
			// A SkipActivate of -1 is reset to 0, so the skip applies to a single activation only.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
			}
		}

        #endregion Event Handlers
	}
}
