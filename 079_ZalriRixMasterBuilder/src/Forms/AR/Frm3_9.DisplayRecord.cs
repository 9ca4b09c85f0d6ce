/*
 * Loads a record into the form and routes its toolbar, button, checkbox and activation events.
 * Dsp_Rcd reads the record through DBFunctions, fills the lookup text and the untlin line grid,
 * then uses the status level in Text1[35] to set which menus, toolbar commands and grid columns
 * can be used. Data-navigation toolbar clicks first settle any unsaved changes, then get a record
 * number and pass it to Dsp_Rcd. Command and view buttons forward to the menu handler with the
 * matching role. Shared state includes Changes as the dirty flag (-1 when changed, cleared at the
 * end of a display), LstFcs, skipBtnCmd and GlobalConstants fields that pass job and filter values
 * to lookup windows. ConfigureToolBar must run before toolbar clicks reach these handlers, because
 * it attaches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.ExtensionMethods;
using ZalriRix.MasterBuilder.AccountsReceivableForms;
using ZalriRix.MasterBuilder.AccountsReceivableReports;
using ZalriRix.MasterBuilder.AccountsReceivableReports.BusinessLogic;
using ZalriRix.MasterBuilder.AccountsReceivableReports.FinanceChargeAndStatement;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CommunicationServices.SageIDPatterns;
using ZalriRix.MasterBuilder.CustomReports;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.LedgerControls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_9
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		/// <summary>
		/// Shows record RcdNum by asking Dbs_Dsp_Rcd to load it. That call receives PrvRcd, LstRcd
		/// and Changes by reference, and LstRcd is what Btn_Dta_Click later passes to the previous
		/// and next lookups. It returns -1 when the record is found, 0 when there is none, and any
		/// other value otherwise. Only the found path fills derived fields and the grid. Every path
		/// then applies the status-level enablement and leaves Changes at 0.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{

			int Lvl = 0;
			int Idx = 0;
			string DrlTbl = string.Empty;
			int Nmb = 0;
			string Fld = string.Empty;
			string Fld1 = string.Empty;
			string Fld2 = string.Empty;
			string Wnd = string.Empty;
			// Reset first so a missing record keeps no total from the previous one; it is only
			// captured again on the found path below.
			invoiceTotalAtRecordDisplay = 0;

			Int32 iCallResult = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, DrlTbl, ref Idx);

			if (iCallResult == -1)
			{ //Rcd Exists

				// Retention totals start read-only with the form's background colour; only status
				// levels 1 and 2 below make them editable again.
				Text1[27].ReadOnly = true;
				Text1[27].BackColor = this.BackColor;
				Text1[46].ReadOnly = true;
				Text1[46].BackColor = this.BackColor;
				Text1[27].ForeColor = SystemColors.WindowText;
				Text1[46].ForeColor = SystemColors.WindowText;

				// The drop manager is cleared and then pointed at the values now in Text1[6],
				// Text1[0] and trimmed Text1[4], so it follows the record just loaded.
				_dropMan.ClearAll();
				_dropMan.UpdateParentOwner(Text1[6].Text.Str_Num_Val(), Text1[0].Text.Str_Num_Val(), Text1[4].Text.Trim());

				//load the custom field data
				_udfMan.ClearAll();
				// Loads custom field values for this table and record. On a bolted entry screen
				// the custom field screen opens by itself only when at least one value came back.
				_udfMan.Populate(ThsFle, RcdNum);
				//Inform the user defined manager that a valid parent record exists, which can be used to determine whether to load UDF data.
				_udfMan.ParentRecordExists = true;
				if (_udfMan.IsBoltedEntryScreen)
				{
					if (_udfMan.UDFData.Count > 0) ShowCustomFieldsScreen(true);
				}

				// Red text plus a forced 0.00 marks both retention totals as overridden, even when
				// they were blank.
				if (this.chkRetentionTotalOverridden.Checked)
				{
					//change color of only these two header fields if any retention field was overridden
					Text1[27].ForeColor = System.Drawing.Color.Red;
					Text1[46].ForeColor = System.Drawing.Color.Red;

					if (Text1[27].Text.Length == 0)
						Text1[27].Text = "0.00";
					if (Text1[46].Text.Length == 0)
						Text1[46].Text = "0.00";
				}


				// Replaces the bare number in Text1[16] with the number and the lgrsub shtnme,
				// matched on that number and the ctract value from Text1[15]. For example, 12 with
				// short name Main becomes "12 - Main". Skipped when the field is empty.
				if (Text1[16].Text != "")
				{
					Fld = Text1[16].Text.Str_Num_Val().ToString().Trim(); //Trim();
					Dictionary<string, string> tblAndEqualCondition = new Dictionary<string, string>();
					tblAndEqualCondition.Add("recnum", Fld);
					tblAndEqualCondition.Add("ctract", Text1[15].Text.Str_Num_Val().ToString());
					Wnd = MiddleMan.GetField(connection, "lgrsub", "shtnme", tblAndEqualCondition);
					Text1[16].Text = Fld.Trim() + " - " + Wnd;
				}
				// Stored in the shared GlobalConstants.JobAct, which Pck_Lst also sets before
				// opening a list.
				GlobalConstants.JobAct = Text1[6].Text.Str_Num_Val().ToString();
				// The column list is linnum followed by the grid's Tag columns. Collapsing ",,"
				// covers a Tag that begins with a comma: Tag ",untlin.itmnme" gives
				// "untlin.linnum,untlin.itmnme". Lines are read for this record in line-number
				// order.
				Fld2 = "untlin.linnum," + Grid1.Tag.ToString();
				Fld2 = Fld2.Replace(",,", ",");
				Fld1 = "Select " + Fld2 + " from untlin where recnum = " + RcdNum.ToString() + " order by untlin.linnum";
				Nmb = DBFunctions.ReadGrid(connection, Fld1, Fld2, Grid1, Text2);
				DisplayGridCellOverride(false);

				Get_Job_Defaults(connection);

				// update the field History indicators
				if (IsShowingFieldHistory == true)
				{
					// History indicators are applied again after the new record is on screen;
					// custom fields get them only when their panel is visible.
					this.SetFieldHistoryIndicators();
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						//call to display the history indicator for custom fields
						customFields.SetFieldHistoryIndicators();
					}	
				}

				invoiceTotalAtRecordDisplay = Text1[34].Text.Str_Num_Val();//capture the current invoice total at just recordwhen it comes from the database

				//this loads everything else from the record, and then we set the grid options depeding on the record type
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;

				sortedEditableGridWithLineNum = false;

				DisplayImportantNote("");
			}
			else if (iCallResult == 0)
			{ //No Records
				// With no record, both history lists are replaced with empty ones, so F12 in
				// Check1_KeyDown shows nothing left from the previous record.
				headerHistories = new List<UIManagement.FieldChange>();
				gridHistories = new List<UIManagement.FieldChange>();

				//hide the important notes label
				ImportantNotes.Visible = false;

				// Custom fields are told there is no parent record. An open custom field panel on
				// a bolted entry screen is pointed at the number in Text1[0] and redrawn.
				RefreshCustomFields();
				_udfMan.ParentRecordExists = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					_udfMan.UpdateParentRecord(Text1[0].Text.Str_Num_Val());
					ShowCustomFieldsScreen(true);
				}

			}
			else
			{ //Out of Balance
				// Any result other than -1 or 0 starts a blank record. Changes is cleared first so
				// the form counts as unedited when New_Rcd runs.
				Changes = 0;
				New_Rcd();
			}

			// A record number on screen blocks the proposal menu and replays the grid's enter-cell
			// handler; an empty number allows proposals.
			if (Text1[0].Text != "")
			{
				Mnu_Proposal.Enabled = false;
				Grid1_EnterCell(Grid1, new EventArgs());
			}
			else
			{
				Mnu_Proposal.Enabled = true;
			}

			Mnu_Template.Enabled = false;

			EntDta = "";
			// Status level from Text1[35]. A level outside 1 to 5 matches no case and leaves
			// menus, buttons and grid editability as they were.
			Lvl = (int)Text1[35].Text.Str_Num_Val();

			switch (Lvl)
			{
				// Level 1 can be saved and submitted but not posted. Grid lines become editable
				// only when the record number is above 0.
				case 1://see masterbuilders "Rcd_Sts_Edi"

					Btn_View[5].Enabled = false;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = true;
					Btn_View[4].Enabled = false;
					this.mbToolBar1.SetCommandButtonEnablement("btnSave", true);
					this.mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
					this.mbToolBar1.SetCommandButtonEnablement("btnCut", true); //Deletion True
					this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);

					Mnu_Save.Enabled = true;
					this.Mnu_SavePrint.Enabled = true;
					Mnu_Calculate.Enabled = true;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = true;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = false;

					// Levels 1, 3, 4 and 5 reset the period to the company default; level 2 takes
					// it from the record's date instead.
					SetPeriodToCompanyDefault(connection);
					if (Text1[0].Text.Str_Num_Val() > 0)
					{
						UIManagement.GridManager.Grd_Set_Edt(Grid1, "untlin.biditm,untlin.itmcde,untlin.itmnme,untlin.untdsc,untlin.untcst,untlin.chgamt,untlin.curbll,untlin.retrte,untlin.retamt,untlin.taxabl,untlin.gstsbj,untlin.pstsbj,untlin.hstsbj,untlin.usrdf1,untlin.ntetxt");
					}

					this.Mnu_OverrideSalesTaxRates.Enabled = true;

					//Re-enable retention edits on totals fields
					Text1[27].ReadOnly = false;
					Text1[27].BackColor = SystemColors.Window;
					Text1[46].ReadOnly = false;
					Text1[46].BackColor = SystemColors.Window;

					break;
				// Level 2 can be saved and posted but not submitted, and the grid is always
				// editable here.
				case 2://see masterbuilders "Rcd_Sts_Sve"

					Btn_View[5].Enabled = false;
					Btn_View[3].Enabled = true;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = false;
					this.mbToolBar1.SetCommandButtonEnablement("btnSave", true);
					this.mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
					this.mbToolBar1.SetCommandButtonEnablement("btnCut", true); //Deletion True
					this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
					this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);

					Mnu_Save.Enabled = true;
					this.Mnu_SavePrint.Enabled = true;
					Mnu_Calculate.Enabled = true;
					Mnu_Period.Enabled = true;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = true;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = false;

					SetPeriodFromDate(connection);
					GridManager.Grd_Set_Edt(Grid1, "untlin.biditm,untlin.itmcde,untlin.itmnme,untlin.untdsc,untlin.untcst,untlin.chgamt,untlin.curbll,untlin.retrte,untlin.retamt,untlin.taxabl,untlin.gstsbj,untlin.pstsbj,untlin.hstsbj,untlin.usrdf1,untlin.ntetxt");

					this.Mnu_OverrideSalesTaxRates.Enabled = true;

					//Re-enable retention edits on totals fields
					Text1[27].ReadOnly = false;
					Text1[27].BackColor = SystemColors.Window;
					Text1[46].ReadOnly = false;
					Text1[46].BackColor = SystemColors.Window;

					break;
				// Level 3 is read-only with the grid locked ("none"). Only Next, Delete, Invoice
				// and view buttons 4 and 5 stay available.
				case 3://see masterbuilders "Rcd_Sts_Pst"

					Btn_View[5].Enabled = true;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = true;
					this.mbToolBar1.SetCommandButtonEnablement("btnSave", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnCut", true); //Deletion True
					this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);

					Mnu_Save.Enabled = false;
					this.Mnu_SavePrint.Enabled = false;
					Mnu_Calculate.Enabled = false;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = true;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = true;

					SetPeriodToCompanyDefault(connection);
					GridManager.Grd_Set_Edt(Grid1, "none");

					this.Mnu_OverrideSalesTaxRates.Enabled = false;


					break;
				// Level 4 matches level 3 except that Next and view button 4 are disabled.
				case 4://see masterbuilders "Rcd_Sts_Iss"

					Btn_View[5].Enabled = true;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = false;
					this.mbToolBar1.SetCommandButtonEnablement("btnSave", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnCut", true); //Deletion True
					this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);

					Mnu_Save.Enabled = false;
					this.Mnu_SavePrint.Enabled = false;
					Mnu_Calculate.Enabled = false;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = true;

					SetPeriodToCompanyDefault(connection);
					GridManager.Grd_Set_Edt(Grid1, "none");

					this.Mnu_OverrideSalesTaxRates.Enabled = false;


					break;
				// Level 5 is fully locked, with deletion removed from both the toolbar and the
				// menu; only Invoice and view button 5 remain.
				case 5://see masterbuilders "Rcd_Sts_Inv"

					Btn_View[5].Enabled = true;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = false;
					this.mbToolBar1.SetCommandButtonEnablement("btnSave", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);

					Mnu_Save.Enabled = false;
					this.Mnu_SavePrint.Enabled = false;
					Mnu_Calculate.Enabled = false;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = false;
					Mnu_Invoice.Enabled = true;

					SetPeriodToCompanyDefault(connection);
					GridManager.Grd_Set_Edt(Grid1, "none");

					this.Mnu_OverrideSalesTaxRates.Enabled = false;

					break;
			}

			// Lets pending window messages run so the enablement changes are handled before the
			// grid is read below.
			System.Windows.Forms.Application.DoEvents();

			//additional call borrowed from standard grid refresh call from before
			GrdCmp = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);

			// Cleared last so any dirty marks raised while the record was being filled in do not
			// count as user edits.
			Changes = 0;

			//we need to reset the toolbar position after changing enabled/disabled state
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);

		}

		/// <summary>
		/// When Grid1 is in picklist mode, opens a biditm list filtered by WndSql to rows whose
		/// recnum is the job number in Text1[6]. With no job, it warns and moves focus to Text1[6]
		/// instead.
		/// </summary>
		private void Pck_Lst(Connection connection)
		{
			if (Grid1.Picklist)
			{
				// Cleared before the job check, so an early return leaves no filter from an
				// earlier list.
				GlobalConstants.WndSql = "";
				if (Text1[6].Text == "")
				{
					MBMessageBox.mbMsgBox("A job has not been selected!");
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[6]);
					return;
				}
				GlobalConstants.JobAct = Text1[6].Text.Str_Num_Val().ToString();
				//When they select a job, we should only provide the block of entires form that job.
				GlobalConstants.WndSql = "recnum = " + Text1[6].Text.Str_Num_Val().ToString();
				GlobalConstants.WndTbl = "biditm";
				GlobalConstants.WndSrc = 1;
				GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1,2,4", "biditm.itmnum,biditm.itmnme,biditm.itmcde,biditm.untdsc", 0, 5, Text1[6].Text.Str_Num_Val());
			}
		}

		//Configure the toolstrip (the icons on the top of the form connected to the database) to the standard set present in Unilinks.
		private void ConfigureToolBar()
		{

			//move the record number box to 0 in the tabstrip and show it
			this.Text1[0].TabIndex = 0;
			// Buttons are placed relative to existing ones: SaveAndPrint after Save, Calculate
			// before Print, and Period and UserDefinedFields before Attachments.
			this.mbToolBar1.ShowDataControl(this.Text1[0]);

			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			// Copy and Paste are removed before the handlers are attached below, so they never
			// receive one.
			this.mbToolBar1.RemoveCommandButton("btnCopy", false);
			this.mbToolBar1.RemoveCommandButton("btnPaste", false);

			//attach events
			foreach (ToolStripItem obj in this.mbToolBar1.toolStrip_DataControl.Items)
			{
				// Only ToolStripButton items get handlers; separators and other item types are
				// skipped. A button added after these loops would not be wired.
				if (obj is ToolStripButton)
				{
					obj.Click += Btn_Dta_Click;
				}
			}

			foreach (ToolStripItem obj in this.mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (obj is ToolStripButton)
				{
					obj.Click += Btn_Cmd_Click;
					obj.MouseEnter += Btn_Cmd_MouseEnter;
					obj.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}

			// A short-lived connection reads the current fiscal year for the period shown on the
			// button and is disposed right after.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				this.mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
			}
			
		}

		/// <summary>
		/// Sends a command toolbar button, by its name, to the menu handler with the same role;
		/// names with no case are ignored. Frm_Nxt_Tab runs before any action, even when the click
		/// is skipped.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			FormManager.Frm_Nxt_Tab(this);
			if (!skipBtnCmd)
			{
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnSave":
						Mnu_Save_Click(Mnu_Save, eventArgs);
						break;
					case "btnSaveAndPrint":
						Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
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
					case "btnPeriod":
						Mnu_Period_Click(Mnu_Period, eventArgs);
						break;
					case "btnUserDefinedFields":
						Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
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

				// On a bolted entry screen the flag is set after one dispatch, so later clicks are
				// ignored by the guard above until skipBtnCmd is cleared again.
				if (_udfMan.IsBoltedEntryScreen)
				{
					skipBtnCmd = true;
				}
			}

		}

		/// <summary>
		/// LstFcs is -1 while the pointer is over a command button and 0 after it leaves; the Sht
		/// and Wnd buttons follow the same pattern.
		/// </summary>
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		//the group of toolstrip buttons connected to database navigation.
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Settles unsaved changes before moving. Prompt results 2, 6 and 7 match the standard
			// Cancel, Yes and No dialog codes. Cancel stays put. Yes saves and stays if the record
			// is still changed. No discards the changes and starts a new record before navigating.
			// Any other result just navigates.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal RcdNum = 0;

				// Check for changes
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						return;
					case 6:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							return;
						}

						break;
					case 7:
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}

				//Stop events from clicking once the decision to change record has been made, but before the record has changed.
				//this new call is only here because clicking on new/find/recall etc will call this button method.
				ControlEnabled(this.mbToolBar1.toolStrip_DataControl, false);
				// The data toolbar is disabled while the move runs so repeated clicks cannot start
				// another one. The early returns above come before this, so they never leave it
				// disabled.
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						// Lookup works from Text1[0] and takes no connection.
						RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}
				
				// A result of 0 or less leaves the current display as it is. Field history view is
				// switched off before a new record is shown.
				if (RcdNum > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					this.IsShowingFieldHistory = false;

					Dsp_Rcd(connection, RcdNum);

				}
			}
			// Re-enabled after the connection is disposed, whether or not a record was found.
			ControlEnabled(this.mbToolBar1.toolStrip_DataControl, true);
			// Focus moves to the next tab stop only when the important notes label is hidden.
			if (!ImportantNotes.Visible)
				FormManager.Frm_Nxt_Tab(this);
		}

		private void Btn_Grd_Click(int Index)
		{
			// GridManager handles the grid button and may set Changes through the ref argument.
			GridManager.Grd_Btn(Grid1, Index, ref Changes, Text2, Btn_Gtx[1]);
		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// The clicked button's position in Btn_Gtx picks the action. Only index 1 is handled,
			// and it needs a job in Text1[6] before the grid lookup window opens.
			int Index = Array.IndexOf(Btn_Gtx, eventSender);
			switch (Index)
			{
				case 1:
					if (Text1[6].Text == "")
					{
						MBMessageBox.mbMsgBox("A job has not been selected!");
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[6]);
						return;
					}
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
			}

		}

		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Btn_Sht and Text1 are used as parallel arrays: the clicked button's index picks the
			// text box, which is passed with the phsnum and jobnum fields of ThsFle and "job".
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		// Button rollover items
		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string InIssue;
			// A Tag on the button names a secured action, and the click does nothing when
			// FormActionRestrictedSecurity reports it restricted. Buttons without a Tag skip the
			// check.
			if (((Control)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
			{
				return;
			}
			int index = Array.IndexOf(Btn_View, eventSender);
			switch (index)
			{
				case 1:
					Mnu_Setup_Click(Mnu_Setup, eventArgs);
					break;
				case 2:
					Mnu_Submit_Click(Mnu_Submit, eventArgs);
					break;
				case 3:
					Mnu_Post_Click(Mnu_Post, eventArgs);
					break;
				case 4:
					Mnu_Next_Click(Mnu_Next, eventArgs);
					break;
				// Reads the acrinv RecNum for the value in Text1[38], matched through lgrrec, and
				// opens that table with it in GlobalConstants.DlgDrl. An empty Text1[38] shows a
				// message and returns before the step below.
				case 5:
					//View by Invoice
					if (Text1[38].Text != "")
					{
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							InIssue = MiddleMan.GetField(connection, "acrinv", "RecNum", Text1[38].Text, "lgrrec");
							GlobalConstants.DlgDrl = InIssue;
							FormManager.Frm_Shw_Tbl("acrinv"); //ledger
						}

						break;
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to locate matching record in Receivable Invoices table.");
						return;
					}
			}
			// Runs only if the clicked button is still enabled after its action; it is switched
			// off and straight back on, so it ends enabled.
			if (this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled)
			{
				this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = false;
				this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = true;
			}

		}

		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Uses the same index pairing with Text1 as Btn_Sht_Click, but through Frm_Wnd_Clk.
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		// ___________________________________ Check tab

		//checkboxes are flagged as dirty when clicked
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// -1 is the form's dirty value for Changes, so any click marks the record changed.
			Changes = -1;
		}

		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Forwarding here means every check state change, including one made in code, marks
			// the record changed.
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index = Array.IndexOf(Check1, eventSender);
			FormManager.Frm_Cmb_Gfc(Check1[Index]);
		}

		/// <summary>
		/// While field history is shown, every key is swallowed. Only F12 on a box with recorded
		/// history opens its history from headerHistories, and normal key handling and the security
		/// update are skipped.
		/// </summary>
		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int keyCode = Convert.ToInt32(eventArgs.KeyCode);

			//this is a checkbox, so none of the normal behaviors will work when previewing field histories, only the one open combobox field history popup.
			if (IsShowingFieldHistory)
			{
				// field histories are enabled  was F12 key pressed
				if (((ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var activeField = ((ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox)eventSender);
					RecordHistory.ShowFieldHistory(headerHistories, activeField.DataField, "Unitary Billing", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}

			int index = Array.IndexOf(this.Check1, eventSender);
			// Other keys go to Frm_Chk_Dwn as a numeric key code; with security display on, the
			// indicator is refreshed afterwards.
			FormManager.Frm_Chk_Dwn(Check1[index], keyCode);

			//if showing security, update the indicator.
			if (IsShowingSecurity)
				FormManager.UpdateSecurityIndicator(Check1[index]);
		}

		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Frm_Cmb_Prs may rewrite or zero the character. Zero marks the key handled, and the
			// result is written back to KeyChar either way.
			int KeyAscii = eventArgs.KeyChar;
			UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Frm3_9_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A SkipActivate of -1 swallows exactly one activation and resets the flag to 0.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			bool isMaximized = this.WindowState == FormWindowState.Maximized;
			if (!isMaximized)
			{
				// Custom fields are redrawn only when the window is not maximized, UDF data exists
				// and a redisplay was requested. The request flag is cleared first, so each
				// request triggers only one redisplay.
				if (_udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
				{
					_udfMan.RedisplayCustomFieldEntry = false;

					//send in true so the refresh is forced
					ShowCustomFieldsScreen(false, true);

				}
			}
		}

		//Need to make a method named BackgroundLoad, so the BaseFormRefresh method will
		//load the images, toolbars, menu bar, etc. for the master builder form.
		public void BackgroundLoad()
		{
			MyOnLoad();
		}
	}
}
