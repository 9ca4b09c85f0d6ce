/*
 * Shows one accounts-receivable invoice from the acrinv table on this form and keeps its menus,
 * toolbar buttons and status combo in step with that record. MyOnLoad runs once, sets ThsFle,
 * builds the toolbar and routes its button clicks to Btn_Dta_Click for navigation and
 * Btn_Cmd_Click for commands. Btn_Dta_Click asks about unsaved work, finds the target record
 * number and passes it to Dsp_Rcd. Dsp_Rcd fills the header, the arivln line grid and the custom
 * fields, then enables actions by status, product edition and posting state. The Changes field is
 * shared by every handler: edit events set it to -1, and display and reset paths set it back to 0.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using System.Collections.Generic;
using ZalriRix.BusinessObjects.AR;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Common;
using ZalriRix.Localization;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UserApplication.Common;
using ZalriRix.MasterBuilder.ExceptionHandling;
using ZalriRix.Base64Utilities;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportResource.Common.Enums;
using ZalriRix.StringUtilities;
using ZalriRix.UserApplication.Common;
using ZalriRix.DateUtilities;
using System.Linq;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.WINFORM_DataLibrary.NCRPT;
using ZalriRix.ReportResource.AR;
using ZalriRix.ViewReportProvider.Extensions;
using ZalriRix.MasterBuilder.DataTransfer;
using ZalriRix.Globalization;
using Sage;

namespace ZalriRix.MasterBuilder.Forms.AR
{

	internal partial class Frm3_2 : CodePort.Controls.VbxForm
	{
		#region Methods

		/// <summary>
		/// Dbs_Dsp_Rcd's return value picks one of three paths: -1 loads lines and custom fields, 0
		/// clears histories, and any other value resets the form through New_Rcd. After that, the
		/// status and edition rules run only if Text1[0] holds a record number. Changes is zeroed
		/// at the end so that showing a record never counts as an edit.
		/// </summary>
		private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)

		{
			#region "Save"

			int My_Status = 0;
			string My_Grd_Sel = String.Empty;
			int Status = 0;
			string M_Recnum = String.Empty;
			string grid_fields = String.Empty;

			#endregion

			#region QBG
			// Per-record state is cleared first so nothing from the previous invoice carries over;
			// the invoice snapshot and the edit flag are rebuilt only for an existing record
			// further down.
			_receivableInvoiceDisplayed = null;
			_receivableInvoiceToVoid = null;
			_userCanEditPostedRecord = false;
			_udfMan.EditedRecordToVoid = 0;
			// Only in the Global edition, and only when a row with this recnum exists in ThsFle,
			// is the full list of invoice types loaded.
			if ((AppInit.GateKeeper.GetProductEdition() == ProductEdition.Global) && DataAccess.MiddleMan.RecordExists(connection, ThsFle, RcdNum.ToString(), "recnum"))
			{
                #region MCM

                LoadAllInvoiceTypes();

                #endregion
            }
			#endregion

			int totalPages = -1;
			// Fills the bound controls and updates PrvRcd, LstRcd and Changes by reference. LstRcd
			// is the position that previous and next navigation in Btn_Dta_Click move from.
			int PrevRecNum = Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, M_Recnum, ref totalPages);
			if (PrevRecNum == -1)
			{
                // The drop manager is emptied and then given a new owner from Text1[3], Text1[0]
                // and the trimmed Text1[1], so attachments follow the record now shown.
                _dropMan.ClearAll();

				_dropMan.UpdateParentOwner(StringUtilities.MBString.Str_Num_Val(Text1[3].Text), StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);
                _udfMan.ParentRecordExists = true;

                // The docked custom field screen opens only when this record actually has custom
                // field data.
                if(_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

                // The line number column always comes first. If Grid1.Tag starts with a comma, for
                // example ",arivln.dscrpt", the join gives "arivln.linnum,,arivln.dscrpt", and the
                // next line reduces that to "arivln.linnum,arivln.dscrpt".
                grid_fields = "arivln.linnum," + Grid1.Tag.ToString();
                grid_fields = grid_fields.Replace(",,", ","); // remove double commas.
                // Sorting by linnum makes the grid rows follow the invoice line numbers.
                My_Grd_Sel = "Select " + grid_fields + " from arivln where recnum = " + RcdNum.ToString() + " order by arivln.linnum";
				bool loadHiddenColumns = true;
                Status = Data.DBFunctions.ReadGrid(connection, My_Grd_Sel, grid_fields, Grid1, Text2, loadHiddenColumns);
                // Period comes from Text1[39] and year from Text1[29]. The casts drop any fraction
                // before the calendar month and year text is built into Text1[35].
                int Pd = (int)StringUtilities.MBString.Str_Num_Val(Text1[39].Text);
                int Yr = (int)StringUtilities.MBString.Str_Num_Val(Text1[29].Text);
                Text1[35].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, Pd, Yr, true);
				#region "Tracker 99130"
				// Applies the grid edit setting to the description, usrdf1 and note text columns
				// of arivln.
				GridManager.Grd_Set_Edt(Grid1, "arivln.dscrpt,arivln.usrdf1,arivln.ntetxt");
				#endregion
				Get_Job_Defaults();

                // Indicators are refreshed only if history mode is already on. Btn_Dta_Click turns
                // that mode off before navigating, so this matters for calls made from elsewhere.
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                    if(_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }

                // The history menus are enabled only on this path, that is, when a record was
                // displayed.
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                Mnu_ViewEmailHistory.Enabled = true;

                DisplayImportantNote("");

            }
			else if (PrevRecNum == 0)
			{
                // Empty lists replace the old histories so an F12 lookup in ConTyp_KeyDown cannot
                // show changes from a previous invoice.
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
                ImportantNotes.Visible = false;
                Mnu_ViewEmailHistory.Enabled = false;

                RefreshCustomFields();

				//no records found
				_udfMan.ParentRecordExists = false;
                // If in Docking Custom Field Screen with visible Custom Fields populate parent record and show populated values
                if(_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    _udfMan.UpdateParentRecord(StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);
                }
			}
			else
			{
				// Reset all flags and call default situation
				Changes = 0;
				// Changes is cleared before New_Rcd so the reset is not treated as unsaved work.
				New_Rcd();
			}

			if (Text1[0].Text.Length > 0)
			{
				#region "Set Form Color"
				#region QBG
				// The snapshot is built only when editing posted transactions is on and the record
				// is not a holdback bill. Its origin lookups use the ledger reference, except the
				// time-and-materials creation check, which uses the record number.
				if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill)
				{
					_receivableInvoiceDisplayed = new ReceivableInvoice();
					_receivableInvoiceDisplayed.RecordNumber = RcdNum;
					_receivableInvoiceDisplayed.LedgerReference = StringUtilities.MBString.Str_Num_Val(Text1[31].Text);
					_receivableInvoiceDisplayed.Period = (int)StringUtilities.MBString.Str_Num_Val(Text1[29].Text);
					_receivableInvoiceDisplayed.PostingYear = (int)StringUtilities.MBString.Str_Num_Val(Text1[39].Text);
					_receivableInvoiceDisplayed.UnitaryBillingRecordNumber = InvoiceCreatedFromUnitaryBillingRecordNumber(connection, _receivableInvoiceDisplayed.LedgerReference);
					_receivableInvoiceDisplayed.ProgressBillingRecordNumber = InvoiceCreatedFromProgressBillingRecordNumber(connection, _receivableInvoiceDisplayed.LedgerReference);
					_receivableInvoiceDisplayed.InvoiceCreatedFromTimeAndMaterialsBilling = InvoiceCreatedFromTimeAndMaterialsBilling(connection, _receivableInvoiceDisplayed.RecordNumber);
					_receivableInvoiceDisplayed.InvoiceHasJobCostsFromTimeAndMaterialsBilling = InvoiceHasJobCostsFromTimeAndMaterialsBilling(connection, _receivableInvoiceDisplayed.LedgerReference);
				}
				#endregion
				// Status is read straight from acrinv by RecNum. int.Parse throws FormatException
				// if the field comes back empty or non-numeric.
				My_Status = int.Parse(DataAccess.MiddleMan.GetField(connection, "acrinv", "status", StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(), "RecNum"));
				// Statuses 1 to 3 share a three-item list, and SelectedIndex = status - 1. For
				// example, status 3 selects "3 - Dispute", and status 0 would give -1, which means
				// no selection.
				if (My_Status < 4)
				{
					ConTyp[1].Items.Clear();
					ConTyp[1].Items.Add("1 - Open");
					ConTyp[1].Items.Add("2 - Review");
					ConTyp[1].Items.Add("3 - Dispute");
					ConTyp[1].SelectedIndex = My_Status - 1;

					// With both Text1[13] and Text1[52] empty, payment history is unavailable.
					// Delete is then allowed only if Text1[29] is non-zero or the record is a
					// holdback bill; for example, 0 in Text1[29] on an ordinary invoice disables
					// it.
					if (Text1[13].Text.Length == 0 && Text1[52].Text.Length == 0)
					{
						Btn_View[1].Enabled = false;
						Mnu_PayHistory.Enabled = false;
						if (StringUtilities.MBString.Str_Num_Val(Text1[29].Text) != 0 || IsRecordHoldbackBill)
						{
							// Void Allowed, Enable Delete.
							Mnu_Delete.Enabled = true;
                            this.mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                        }
						else
						{
							// Not Posted, Disable Delete as well..
							Mnu_Delete.Enabled = false;
                            this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                        }
					}
					else
					{
						Mnu_Delete.Enabled = false;
                        this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                        Btn_View[1].Enabled = true;
						Mnu_PayHistory.Enabled = true;
					}
					// This check comes after the branches above, so in the Global edition a
					// non-zero Text1[43] turns delete off even when it was just enabled.
					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Global && StringUtilities.MBString.Str_Num_Val(Text1[43].Text) != 0)
					{
						// Equipment applied disable deletion.
						Mnu_Delete.Enabled = false;
                        this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    }

				}
				// Statuses 4 and 5 each get a single-item list with the combo locked. The back
				// colours of Text1[20], Text1[19] and Text1[49] return to the security colour or
				// the form colour.
				if (My_Status == 4)
				{
					// The invoice is closed (has been paid in full).
					ConTyp[1].Items.Clear();
					ConTyp[1].Items.Add("4 - Paid");
					ConTyp[1].SelectedIndex = 0;
					ConTyp[1].Enabled = false;
					Mnu_Delete.Enabled = false;
                    this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    Btn_View[1].Enabled = true;
					Mnu_PayHistory.Enabled = true;
					Text1[20].BackColor = Text1[20].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
					Text1[19].BackColor = Text1[19].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
					Text1[49].BackColor = Text1[49].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

				}
				if (My_Status == 5)
				{
					// The Invoice is Void - can't do anything
					ConTyp[1].Items.Clear();
					ConTyp[1].Items.Add("5 - Void");
					ConTyp[1].SelectedIndex = 0;
					ConTyp[1].Enabled = false;
					Mnu_Delete.Enabled = false;
                    this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    Btn_View[1].Enabled = false;
					Mnu_PayHistory.Enabled = false;
					Text1[20].BackColor = Text1[20].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
					Text1[19].BackColor = Text1[19].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
					Text1[49].BackColor = Text1[49].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				}
				// Paste, calculate and period are disabled for every displayed record. Period can
				// be turned back on later in the delete block, which reads the Mnu_Delete state
				// the status rules left behind.
				Mnu_Paste.Enabled = false;
                this.mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Calculate.Enabled = false;
                this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
                Mnu_Period.Enabled = false;
                this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
                Mnu_ContractSummry.Enabled = false;
				Btn_View[2].Enabled = false;
				Mnu_Template.Enabled = false;
				// In the Enterprise edition, tax detail is available only when Text1[21] has text.
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Enterprise)
				{
					if (Text1[21].Text.Length == 0)
					{
						Mnu_TaxDtl.Enabled = false;
						Btn_View[3].Enabled = false;
					}
					else
					{
						Mnu_TaxDtl.Enabled = true;
						Btn_View[3].Enabled = true;
					}
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Global)
				{
                    // A Global holdback bill locks ConTyp[0], hides the holdback columns and sets
                    // holdbackRate to 0. Any other invoice reloads the standard types and shows
                    // the holdback columns.
                    Mnu_OverrideSalesTaxRates.Enabled = false;
					allowCanadaSalesTaxEntry = false;
                    Mnu_OverrideSalesTaxAmount.Enabled = false;
                    if (IsRecordHoldbackBill)
                    {
						ConTyp[0].Enabled = false;
						SetHoldbackColumnsVisible(false, false);
						holdbackRate = 0;
						Mnu_SaveTmpl.Enabled = false;
					}
					else
					{
						LoadStandardInvoiceTypes(true);

						SetHoldbackColumnsVisible(true, true);
					}
                }
				// Going to the transaction needs a ledger reference in Text1[31].
				if (Text1[31].Text.Length == 0)
				{
					Mnu_GoTrans.Enabled = false;
					Btn_View[4].Enabled = false;
				}
				else
				{
					Mnu_GoTrans.Enabled = true;
					Btn_View[4].Enabled = true;
				}

				// Called directly with empty EventArgs so any cell-dependent state reflects the
				// grid's current cell after loading.
				Grid1_EnterCell(Grid1, new EventArgs());

				#region "Find Delete Button Functionality"

				// Period is re-enabled only when all of these hold: editing posted transactions is
				// on, the record is not a holdback bill, delete is still enabled, a ledger
				// reference exists, and the user is a supervisor or FrmVoid, FrmSave and FrmPrd
				// are all -1.
				if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill)
				{
					if (Mnu_Delete.Enabled && Text1[31].Text.Length > 0)
					{
						if (Security.IsCurrentUserSupervisor || (FrmVoid == -1 && FrmSave == -1 && FrmPrd == -1))
						{
							Mnu_Period.Enabled = true;
                            this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
                        }
					}
				}

				#endregion

				// Processes pending window messages so the form repaints before the remaining
				// steps.
				System.Windows.Forms.Application.DoEvents();
				#endregion
			}
            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Global)
			{
				// Even with no record shown, the Global edition needs the standard invoice types
				// in the combo.
				LoadStandardInvoiceTypes(true);
			}

			if (Text1[0].Text.Length > 0 && GlobalConstants.UsePeriodSetFromDate)
			{
				// When UsePeriodSetFromDate is set, the period button shows the default period and
				// the current fiscal year.
				mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
			}

			// Turn Redraw on
			Grid1.Redraw = true;
			// This runs after every control update. Check1 and ConTyp change handlers set Changes
			// to -1, so clearing it last keeps the selections made above from looking like user
			// edits.
			Changes = 0;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			#region "QBG"

			if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill)
			{
				// Must come after all delete and period logic, because the editable flag is
				// derived from the final Mnu_Delete state together with Text1[31], FrmSave and
				// FrmVoid.
				_userCanEditPostedRecord = LedgerProcessor.IsEditableRecord(Mnu_Delete.Enabled, Text1[31].Text, FrmSave, FrmVoid);
				Mnu_ViewRelatedRecords.Enabled = Text1[34].Text.Length > 0;
			}
			#endregion
		}

        /// <summary>
        /// Adds the extra command buttons next to existing ones and attaches click and hover
        /// handlers. Each call attaches the handlers again, so it depends on MyOnLoad's OnLoadRan
        /// guard to run only once.
        /// </summary>
        private void ConfigureToolBar()
        {
            #region Configure MBToolBar
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);

            // SaveAndPrint goes after btnSave, Period and UserDefinedFields go before
            // btnAttachments, and Calculate goes before btnPrint.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            // WAM-3107: Retrofitting
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

            // Set up event handlers
            foreach (ToolStripItem tsitem in mbToolBar1.toolStrip_DataControl.Items)
            {
                // Only ToolStripButton items get handlers; separators and other item types in the
                // strip are skipped.
                if (tsitem is ToolStripButton)
                {
                    tsitem.Click += Btn_Dta_Click;
                }
            }

            foreach (ToolStripItem tsitem in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (tsitem is ToolStripButton)
                {
                    tsitem.Click += Btn_Cmd_Click;
                    tsitem.MouseEnter += Btn_Cmd_MouseEnter;
                    tsitem.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }
            // WAM-3107: Retrofitting
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // A short-lived connection is used just to read the current fiscal year for the
                // period button.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
            #endregion
        }

        /// <summary>
        /// Moves focus to the next tab stop, then sends the click to the menu handler that matches
        /// the button's Name, passing the menu item as sender. btnNew calls New_Rcd directly rather
        /// than Mnu_New_Click. Unknown names do nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			if (skipBtnCmd == false)
			{
				#region "Save"
				switch (((ToolStripButton)eventSender).Name)
				{
					case ("btnSave"):
						Mnu_Save_Click(Mnu_Save, eventArgs);
						break;
					case ("btnSaveAndPrint"):
						Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
						break;
					case ("btnNew"):
						New_Rcd();
						break;
					case ("btnRecall"):
						Mnu_Recall_Click(Mnu_Recall, eventArgs);
						break;
					case ("btnFind"):
						Mnu_Find_Click(Mnu_Find, eventArgs);
						break;
					case ("btnAttachments"):
						Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
						break;
					case ("btnCut"):
						Mnu_Delete_Click(Mnu_Delete, eventArgs);
						break;
					case ("btnCopy"):
						Mnu_Copy_Click(Mnu_Copy, eventArgs);
						break;
					case ("btnPaste"):
						Mnu_Paste_Click(Mnu_Paste, eventArgs);
						break;
					case ("btnPeriod"):
						Mnu_Period_Click(Mnu_Period, eventArgs);
						break;
					case ("btnUserDefinedFields"):
						Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
						break;
					case ("btnNotes"):
						Mnu_Notes_Click(Mnu_Notes, eventArgs);
						break;
					case ("btnCalculate"):
						Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
						break;
					case "btnPrint":
						Mnu_Print_Click(Mnu_Print, eventArgs);
						break;
				}
				#endregion
				if (_udfMan.IsBoltedEntryScreen)
				{
					// On the docked custom field screen, skipBtnCmd is set after one dispatch, and
					// later clicks are ignored while it stays true.
					skipBtnCmd = true;
				}
			}
		}

		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			// LstFcs is -1 while the pointer is over a command button and 0 after it leaves; the
			// Sht and Wnd buttons follow the same pattern.
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Frm_Ext_Msg answers 2 (Cancel), 6 (Yes) or 7 (No). Cancel stops here; Yes saves and
		/// stops if changes remain; No discards changes and starts a new record. The navigation
		/// strip is disabled while the target record is found and shown.
		/// </summary>
		private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
		{
			#region "Variables"

			// RcdNum starts at 0, so an unrecognised button or a failed lookup leaves the form
			// unchanged.
			decimal RcdNum = Convert.ToDecimal(0);
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{

				#endregion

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
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false); //disable navigation
																		 // Change record
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						RcdNum = Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						RcdNum = Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						// Lookup opens a search window on Text1[0] and, unlike the other buttons,
						// needs no connection.
						RcdNum = Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNum = Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNum = Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}
				if (RcdNum > 0)
				{
					// History mode is switched off first so Dsp_Rcd does not set history
					// indicators on the new record.
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;

					Dsp_Rcd(connection, RcdNum);
				}
				ControlEnabled(mbToolBar1.toolStrip_DataControl, true); //enable navigation
			}
			// Focus moves on only when the important notes panel is hidden.
			if (!ImportantNotes.Visible)
			{
				FormManager.Frm_Nxt_Tab(this); // Move to the next tab control.
			}

		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			#region "Variable declaration"

			int Index;
			#endregion
			GlobalConstants.WndSql = "";
			// Only button 1 does anything. Grid column 1 sets WndSrc to 0, column 2 sets it to 4,
			// and any other column keeps the previous WndSrc before the grid lookup runs.
			Index = Array.IndexOf(Btn_Gtx, eventSender);
			if (Index == 1)
			{
				if (Grid1.Col == 1)
				{
					GlobalConstants.WndSrc = 0;
				}
				else if (Grid1.Col == 2)
				{
					GlobalConstants.WndSrc = 4;
				}
				GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
			}
		}

		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			// The local Text2 is an alias for Text1, not the form's Text2. The sender's index in
			// Btn_Sht picks the text box at the same index, which is then passed with
			// ThsFle-prefixed phsnum and jobnum column names.
			VbxTextBox[] Text2 = Text1;
			object[] Btn_Sht = this.Btn_Sht;
			FormManager.Frm_Sht_Clk(Text2[Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + "." + "phsnum", ThsFle + "." + "jobnum", "job");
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
			// Same index pairing as Btn_Sht_Click, with Btn_Wnd used as the lookup array.
			VbxTextBox[] Text2 = Text1;
			object[] Btn_Wnd = this.Btn_Wnd;
			FormManager.Frm_Wnd_Clk(Text2[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + "." + "phsnum", ThsFle + "." + "jobnum", "job");
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Any click or check state change marks the record as changed.
			Changes = -1;
		}

		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
		}

		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Frm_Cmb_Prs may rewrite the key. A result of 0 marks the key as handled, and KeyChar
			// is set to whatever value it returned.
			int Keyascii = Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Cmb_Prs(ref Keyascii);
			if (Keyascii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(Keyascii);
		}

		private void ConTyp_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void ConTyp_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			ConTyp_Click(eventSender, eventArgs);
		}

		private void ConTyp_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(ConTyp[Array.IndexOf(ConTyp, eventSender)]);
		}

		private void ConTyp_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// In field history mode every key is swallowed, and F12 on a combo with history opens
			// the "Invoice" history for its DataField. In security mode every key except F7 is
			// swallowed. Only keys that get through reach Frm_Cmb_Dwn and the security indicator
			// update.
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox boundComboBox = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, boundComboBox.DataField, "Invoice", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity && (eventArgs.KeyCode != Keys.F7))
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(ConTyp[Array.IndexOf(ConTyp, eventSender)], ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(ConTyp[Array.IndexOf(ConTyp, eventSender)]);
			}
		}

		private void ConTyp_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int Keyascii = Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Cmb_Prs(ref Keyascii);
			if (Keyascii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(Keyascii);
		}


		private void Frm3_2_Load(Object eventSender, EventArgs eventArgs)
		{
			// The Load event and BackgroundLoad share MyOnLoad, so a form prepared in the
			// background is not set up a second time when shown.
			MyOnLoad();
		}

		public void BackgroundLoad()
		{
			MyOnLoad();
		}

		private void MyOnLoad()
		{
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // OnLoadRan makes every call after the first return at once, although the
                // connection is still opened first.
                if (OnLoadRan)
                {
                    return;
                }
                OnLoadRan = true;

                #region "Variable Declaration"

                string DtaRow = string.Empty;
                string DtaLin = string.Empty;
                string DtaKey = string.Empty;

                #endregion

                this.Grid1.Redraw = false;
                // Initial combo items; Dsp_Rcd later rebuilds ConTyp[1] according to the record's
                // status.
                ConTyp[0].Items.Add("1 - Contract");
                ConTyp[0].Items.Add("2 - Memo");


                ConTyp[1].Items.Add("1 - Open");
                ConTyp[1].Items.Add("2 - Review");
                ConTyp[1].Items.Add("3 - Dispute");
                ConTyp[1].Items.Add("4 - Paid");

                #region "Adding Product Edition Based labels in the bottom Amount-Tax details"

                // Editions other than Enterprise and Global leave both total frames as designed,
                // and the layout block below checks which frame is visible.
                switch (AppInit.GateKeeper.GetProductEdition())
                {
                    case ProductEdition.Enterprise:
                        Frame_Total_Canada.Visible = false;
                        Frame_Total.Visible = true;
                        Frame_Total.BringToFront();
                        break;
                    case ProductEdition.Global:
                        Frame_Total.Visible = false;
                        Frame_Total_Canada.Visible = true;
                        Frame_Total_Canada.BringToFront();
                        break;
                }

                #endregion

                // ThsFle must be set before ConfigureToolBar, Frm_Frm_Lod and the custom field
                // setup, because navigation, display and custom fields all use it.
                ThsFle = "acrinv";
                formBasicCaption = Text;
                ConfigureToolBar();
                FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
                ImportantNotes.SetFonts();

                _udfMan.Populate(ThsFle, StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                FormManager.SetUDFDefaults(_udfMan);
                // The docking flag comes from the custom field table and decides whether Dsp_Rcd
                // and Btn_Cmd_Click treat this as a docked entry screen.
                _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

                #region "Defining Grid cols for Product edition type - GRANDTOTAL Label Moving to Bottom Total"

                if (Frame_Total.Visible == true)
                {
                    // The visible totals frame sits directly above the footer, and the grid
                    // stretches down to 6 pixels above it. For example, footer Top 500 and frame
                    // Height 80 give frame Top 420, so a grid with Top 100 gets Height 314.
                    Frame_Total.Top = pnlFooter.Top - Frame_Total.Height;
                    Grid1.Height = (Frame_Total.Top) - (Grid1.Top) - 6;
                }
                else if (Frame_Total_Canada.Visible == true)
                {
                    Frame_Total_Canada.Top = pnlFooter.Top - Frame_Total_Canada.Height;
                    Grid1.Height = (Frame_Total_Canada.Top) - (Grid1.Top) - 6;
                }

                #endregion

                #region "Hide history columns from user view"
                // hide updated by column
                if (GlobalConstants.gblnQAShowHiddenColumns == false)
                {
                    // Unless the QA flag asks to show hidden columns, column 23 is hidden with
                    // width 0 and the result of Grd_View_Upd is stored in UserTag1.
                    Grid1.set_ColWidth(23, 0);
                    Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 23.ToString(), "-1");
                }
                #endregion

                // Supervisors keep the history menus, disabled until Dsp_Rcd shows a record. Other
                // users lose the whole Mnu_View menu.
                if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
                {
                    //by default history icon is enabled.
                    //diabling history icon for supervisor user. 
                    Mnu_ViewRecordHistory.Enabled = false;
                    Mnu_ViewFieldHistory.Enabled = false;
                }
                else
                {
                    //history meny will be removed for non-supervisor user.
                    MainMenu1.Items.RemoveByKey("Mnu_View");
                }

                #region "Save. Void & Post states."
                // These permission values feed the period rule in Dsp_Rcd and
                // LedgerProcessor.IsEditableRecord.
                FrmSave = GlobalConstants.PmSave;
                FrmVoid = GlobalConstants.PmVoid;
                FrmPrd = GlobalConstants.PmPrd;
                Mnu_GoTrans.Enabled = false;
                Btn_View[4].Enabled = false;
                Mnu_Delete.Enabled = false;
                this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                Btn_View[1].Enabled = false;
                Mnu_PayHistory.Enabled = false;
                Mnu_ViewEmailHistory.Enabled = false;
                #endregion

                #region "Manufacturing Details Button"

                DtaKey = "M3M2Manufact";

                // Set the Key
                DtaKey = MBString.Str_Pad_Wrd(DtaKey, 150, false).ToUpper();

                // Try to find the key
                DtaRow = DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", DtaKey, "dtanme");

                // Check if the record exists
                if (DtaRow.Length == 0)
                {
                    DtaRow = "False";
                }

                // Enable if applicable
                Mnu_ManfactDetails.Checked = DtaRow.ToLower().Equals("true") ||
                                             (!DtaRow.ToLower().Equals("false")
                                             && Convert.ToBoolean(double.Parse(DtaRow)));
                #endregion
                this.Grid1.Redraw = true;

                #region "QBG - Hide (View Related Records) for product edition pefor(am,pa,gl)"
                // When editing posted transactions is off, the related-records menu, Text1[34] and
                // label34 are hidden.
                if (!GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    Mnu_ViewRelatedRecords.Visible = false;
                    Text1[34].Visible = false;
                    label34.Visible = false;
                }
                #endregion

                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Global)
                {
                    SetGstTaxColumnsVisible(true);
                    SetPstTaxColumnsVisible(true);
                    SetHstTaxColumnsVisible(true);
                    SetHoldbackColumnsVisible(true, false);
                    Mnu_OverrideSalesTaxRates.Enabled = false;
                    Mnu_OverrideSalesTaxAmount.Enabled = false;
				}

                foreach (ToolStripMenuItem formMenuItem in MainMenu1.Items)
                {
                    AddMenuItemHandlers(formMenuItem);
                }

                // SetChg set to -1 forces this load to start marked as changed and is reset to 0
                // at once, so it affects only one load.
                Changes = 0;
                if (GlobalConstants.SetChg == -1)
                {
                    Changes = -1;
                    GlobalConstants.SetChg = 0;
                }

                #region "Tracker#:110406399 - ADD UI support for the new “QA” version of Verify"
                // The QA flag shows the posting year and month fields, Text1[29] and Text1[39],
                // which are otherwise hidden.
                if (GlobalConstants.gblnQAShowHiddenPostingFields)
                {
                    Text1[29].Visible = true; //Posting year
                    Text1[39].Visible = true; //Posting month
                }
                #endregion

                // Clear the status bar
                this.StatusBar1.Items[1].Text = string.Empty;
                SetPeriodFromDate(connection);

				this.WindowState = FormManager.GetDefaultWindowState(this);
			}
		}

		private void Frm3_2_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{

			// Only user, Windows shutdown and Task Manager closes prompt about unsaved changes;
			// any other close reason closes without asking.
			switch (eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					#region "Save"

					// Cancel keeps the form open. Yes saves and keeps the form open if changes
					// remain. No, or any other answer, lets it close.
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2: // User select Cancel
							eventArgs.Cancel = true; // Cancel the unload

							break;
						case 6: // User select Yes
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (IsRecordChanged() != 0)
							{
								eventArgs.Cancel = true; // Cancel the unload
							}
							break;
						default:
							// User select No
							break;
					}

					#endregion
					break;
				default:
					break;
			}
		}

		#endregion
	}
}
