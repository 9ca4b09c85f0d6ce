/*
 * Loads job records into the form, builds a contract summary for the current job, and links the
 * toolbar's data and command buttons to the form's handlers. The navigation buttons first settle
 * unsaved changes, then get a record number from the database helpers and pass it to Dsp_Rcd.
 * Dsp_Rcd fills the header, grid and user-defined-field managers and sets menu enablement
 * according to whether the record exists. Dsp_Recap reads amounts for the job number in Text1[0],
 * uses different columns and labels for each product edition, and shows them in the shared
 * ContractSummary instance. ConfigureToolBar attaches these handlers, so toolbar clicks reach them
 * only after it has run.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_5 : VbxForm
	{

		#region Methods

		/// <summary>
		/// Fills and shows ContractSummary. Example for the Progress edition: original 100,000 plus
		/// approved changes 5,000 gives 105,000; invttl 40,000 less slstax 2,000 gives 38,000
		/// invoiced, so the contract balance is 67,000. In an edition that matches neither branch,
		/// the invoice-based amounts stay zero.
		/// </summary>
		private void Dsp_Recap(Connection connection)
		{
			string FrmStr = string.Empty;
			decimal CurAmt = 0M, OpnAmt = 0M, InvBal = 0M, RetBal = 0M, SubBal = 0M, HldBal = 0M;
			decimal RemAmt = 0M, CtcAmt = 0M, InvAmt = 0M, NetAmt = 0M;
			decimal CurCtc = 0M, OpnCtc = 0M, DueAmt = 0M;

			// CtcAmt holds the parsed job number and is the key in every query below; it is not an
			// amount.
			CtcAmt = MBString.Str_Num_Val(Text1[00].Text);              //Job number
			OpnAmt = MBString.Str_Num_Val(Text1[28].Text);          //Original Contract
			string field = "prmchg.appamt";
			string query = "Select appamt from prmchg where jobnum = " + CtcAmt.ToString() + " and status = 1";
			// Dbs_Qry_Val returns text, which Str_Num_Val turns into a decimal; the field name is
			// passed by reference along with the query.
			CurAmt = MBString.Str_Num_Val(MiddleMan.Dbs_Qry_Val(connection, ref field, ref query));     //Approved COs
			string field2 = "prmchg.reqamt";
			query = "Select reqamt from prmchg where jobnum = " + CtcAmt.ToString() + " and status = 2";
			OpnCtc = MBString.Str_Num_Val(MiddleMan.Dbs_Qry_Val(connection, ref field2, ref query));    //Ctc with open CO
			// The new contract value is the original contract plus approved changes; open changes
			// are shown separately and are not added.
			CurCtc = OpnAmt + CurAmt;

			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Progress)
			{
				string field3 = "acrinv.invttl,acrinv.slstax,acrinv.invbal,acrinv.retain";
				query = "Select invttl,slstax,invbal,retain from acrinv where jobnum = " + CtcAmt.ToString() + " and status < 5 and invtyp = 1";
				// Flds comes back tab-separated. The four identical Str_Nxt_Str calls below take
				// invttl, slstax, invbal and retain in select-list order, so the assignments must
				// keep that order.
				string Flds = MiddleMan.Dbs_Qry_Val(connection, ref field3, ref query);
				InvBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Flds, "\t"));
				SubBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Flds, "\t"));
				InvAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Flds, "\t"));
				RetBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Flds, "\t"));
				// Invoiced to date is invttl minus slstax; the balance on contract then subtracts
				// it from the new contract value.
				RemAmt = InvBal - SubBal;
				NetAmt = CurCtc - RemAmt;
				// Net due is invbal less retain, so with invbal 10,000 and retain 1,000 it shows
				// 9,000.
				DueAmt = InvAmt - RetBal;
			}
			else if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.SAC2006)
			{
				string field4 = "acrinv.subttl,acrinv.invbal,acrinv.hldrem";
				query = "Select subttl,invbal,hldrem from acrinv where jobnum = " + CtcAmt.ToString() + " and status < 5 and invtyp = 1";
				string Flds = MiddleMan.Dbs_Qry_Val(connection, ref field4, ref query);
				// In this edition InvBal takes subttl, InvAmt takes invbal and HldBal takes
				// hldrem, in select-list order.
				InvBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Flds, "\t"));
				InvAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Flds, "\t"));
				HldBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Flds, "\t"));
				field4 = "acrinv.invbal";
				query = "Select invbal from acrinv where jobnum = " + CtcAmt.ToString() + " and status < 5 and invtyp = 3";
				// The invtyp 3 balance is added to the invtyp 1 balance, so Balance Due shows the
				// sum of both queries.
				decimal PpdAmt = MBString.Str_Num_Val(MiddleMan.Dbs_Qry_Val(connection, ref field4, ref query));
				InvAmt += PpdAmt;
				RemAmt = InvBal;
				NetAmt = CurCtc - RemAmt;
			}

			// Groups thousands and always shows two decimals, so 1234.5 shows as "1,234.50" and
			// zero as "0.00".
			FrmStr = "###,###,###,###,##0.00";
			ContractSummary.DefInstance.Label1[0].Text = "Original Contract";
			ContractSummary.DefInstance.Label1[1].Text = "Changes to Date";
			ContractSummary.DefInstance.Label1[2].Text = "New Contract";
			ContractSummary.DefInstance.Label1[3].Text = "Invoiced to Date";
			ContractSummary.DefInstance.Label1[4].Text = "Balance on Contract";
			ContractSummary.DefInstance.Label1[5].Text = "Open Changes";
			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Progress)
			{
				ContractSummary.DefInstance.Label1[6].Text = "Balance with Tax";
				ContractSummary.DefInstance.Label1[7].Text = "Retained";
				ContractSummary.DefInstance.Label1[8].Text = "Net Due with Tax";
			}
			else if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.SAC2006)
			{
				ContractSummary.DefInstance.Label1[6].Text = "Balance Due";
				ContractSummary.DefInstance.Label1[7].Text = "Holdback Remaining";
				// This edition has no ninth row, so the label is hidden and sent behind the
				// others.
				ContractSummary.DefInstance.Label1[8].Visible = false; ContractSummary.DefInstance.Label1[8].SendToBack();
			}
			ContractSummary.DefInstance.Text1[0].Text = OpnAmt.ToString(FrmStr);
			ContractSummary.DefInstance.Text1[1].Text = CurAmt.ToString(FrmStr);
			ContractSummary.DefInstance.Text1[2].Text = CurCtc.ToString(FrmStr);
			ContractSummary.DefInstance.Text1[3].Text = RemAmt.ToString(FrmStr);
			ContractSummary.DefInstance.Text1[4].Text = NetAmt.ToString(FrmStr);
			ContractSummary.DefInstance.Text1[5].Text = OpnCtc.ToString(FrmStr);
			ContractSummary.DefInstance.Text1[6].Text = InvAmt.ToString(FrmStr);
			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Progress)
			{
				ContractSummary.DefInstance.Text1[7].Text = RetBal.ToString(FrmStr);
				ContractSummary.DefInstance.Text1[8].Text = DueAmt.ToString(FrmStr);
			}
			else if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.SAC2006)
			{
				ContractSummary.DefInstance.Text1[7].Text = HldBal.ToString(FrmStr);
				// Text1[8] is hidden but moved onto Text1[7]. The Close button placement below
				// reads Text1[8], so the button lands under the last visible box.
				ContractSummary.DefInstance.Text1[8].Visible = false; ContractSummary.DefInstance.Text1[8].Location = ContractSummary.DefInstance.Text1[7].Location;
				ContractSummary.DefInstance.Text1[8].SendToBack();
			}
			// Only the last three boxes are disabled; boxes 0 to 5 keep whatever enablement the
			// summary form already had.
			ContractSummary.DefInstance.Text1[6].Enabled = false;
			ContractSummary.DefInstance.Text1[7].Enabled = false;
			ContractSummary.DefInstance.Text1[8].Enabled = false;

			ContractSummary.DefInstance.PctCtc[1].Visible = false;
			ContractSummary.DefInstance.PctCtc[2].Visible = false;
			ContractSummary.DefInstance.groupBox1.Visible = false;
			ContractSummary.DefInstance.groupBox2.Visible = false;
			ContractSummary.DefInstance.btnCalculate.Visible = false;
			ContractSummary.DefInstance.Command1[1].Visible = false;
			ContractSummary.DefInstance.Command1[2].Text = "Close";
			// Places Close below Text1[8], leaving a gap equal to Text1[0].Top, which is the same
			// space as above the first box.
			ContractSummary.DefInstance.Command1[2].Top = ContractSummary.DefInstance.Text1[8].Top + ContractSummary.DefInstance.Text1[8].Height + ContractSummary.DefInstance.Text1[0].Top;
			// Aligns the right edge of Close with the right edge of Text1[8].
			ContractSummary.DefInstance.Command1[2].Left = ContractSummary.DefInstance.Text1[8].Left + ContractSummary.DefInstance.Text1[8].Width - ContractSummary.DefInstance.Command1[2].Width;
			ContractSummary.DefInstance.Width = ContractSummary.DefInstance.Command1[2].Left + ContractSummary.DefInstance.Command1[2].Width + ContractSummary.DefInstance.formMargin;
			// Height minus ClientRectangle.Height is the border and title size. Adding the bottom
			// of Close plus half its height ends the client area half a button below it: Top 300
			// and Height 24 give a client height of 336.
			ContractSummary.DefInstance.Height = ContractSummary.DefInstance.Height - ContractSummary.DefInstance.ClientRectangle.Height + ContractSummary.DefInstance.Command1[2].Top + ContractSummary.DefInstance.Command1[2].Height + (ContractSummary.DefInstance.Command1[2].Height / 2);
			ContractSummary.DefInstance.btnHelp.Visible = false;
			ContractSummary.DefInstance.HelpContextID = 0;
			FormManager.Frm_Shw_Frm(ContractSummary.DefInstance, 1);
		}

		/// <summary>
		/// Dbs_Dsp_Rcd loads RcdNum into the form and updates PrvRcd, LstRcd and Changes by
		/// reference. Its code picks the branch: -1 shows a record, 0 enters add mode, and any
		/// other code starts a new record.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int RetVal = 0;
			string WrkStr = string.Empty;
			int LinVal = 0;
			int DspCod = Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, LinVal, ThsFle, RcdNum, this, WrkStr, ref RetVal);
			if (DspCod == -1)   //Display the Record
			{
				Text1[66].Text = GetMobileUserDisplayText();
				// Any job number reserved earlier in add mode is released, because an existing
				// record is now on screen.
				if (lastReservation.Length > 0)
				{
					this.jobRecordReservation.Release(lastReservation);
					lastReservation = string.Empty;
				}
				this._dropMan.ClearAll();
				this._dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
				this._udfMan.ClearAll();
				this._udfMan.Populate(ThsFle, RcdNum);
				this._udfMan.ParentRecordExists = true;
				if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true);
				}
				// Puts linnum before the column list in Grid1.Tag and collapses a doubled comma. A
				// Tag of ",jobcnt.a" gives "jobcnt.linnum,jobcnt.a".
				string flds = ("jobcnt.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
				string query = "Select " + flds + " from jobcnt where recnum = " + RcdNum.ToString() + " order by jobcnt.linnum";
				int RowCNT = DBFunctions.ReadGrid(connection, query, flds, Grid1, Text2);
				DisplayImportantNote(string.Empty);

				// A non-empty job number enables the job-dependent buttons and menus and disables
				// paste and template.
				if (Text1[0].Text.Length > 0)
				{
					Mnu_RecalcReten.Enabled = true;
					Mnu_ReleaseReten.Enabled = true;
					Mnu_Paste.Enabled = false;
					mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
					Btn_View[3].Enabled = true;
					Btn_View[6].Enabled = true;
					Btn_View[7].Enabled = true;
					Btn_View[9].Enabled = true;
					Btn_View[8].Enabled = true;
					Btn_View[4].Enabled = true;
					Btn_View[5].Enabled = true;
					Btn_View[10].Enabled = true;
					Btn_View[11].Enabled = true;
					Btn_View[12].Enabled = true;
					Mnu_Waivers.Enabled = true;
					Mnu_Budget.Enabled = true;
					Mnu_Proposal.Enabled = true;
					Mnu_Changes.Enabled = true;
					Mnu_Invoices.Enabled = true;
					Mnu_Recap.Enabled = true;
					Mnu_Payments.Enabled = true;
					Mnu_Template.Enabled = false;
					Mnu_PurchaseOrders.Enabled = true;
					Mnu_Subcontracts.Enabled = true;
					Mnu_APInvoices.Enabled = true;
					Mnu_ServiceInvoices.Enabled = true;
					Mnu_ViewStatementEmailHistory.Enabled = true;
					// Delete is offered only when Text1[25] and Text1[29] are both empty.
					if (Text1[25].Text.Length == 0 && Text1[29].Text.Length == 0)
					{
						Mnu_Delete.Enabled = true;
						mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					}
					else
					{
						Mnu_Delete.Enabled = false;
						mbToolBar1.SetCommandButtonEnablement("btnCut", false);
					}
				}
				else
				{
					Mnu_RecalcReten.Enabled = false;
					Mnu_ReleaseReten.Enabled = false;
					Mnu_Paste.Enabled = true;
					mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
				}

				// OrgWIP keeps the state of Check1[1] as loaded: -1 if checked, 0 otherwise.
				if (Check1[1].CheckState == CheckState.Checked)
				{
					OrgWIP = -1;
				}
				else
				{
					OrgWIP = 0;
				}
				ResetPhoneSearch();
				if (IsShowingFieldHistory)
				{
					SetFieldHistoryIndicators();
					if (this._udfMan.IsBoltedEntryScreen && !(customFields is null) && customFields.Visible)
					{
						customFields.SetFieldHistoryIndicators();
					}
				}
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
				sortedEditableGridWithLineNum = false;
				// Only supervisors get the Inactive menu enabled. For other users it keeps its
				// earlier enablement.
				if (BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_Inactive.Enabled = true;
				}
				// The comparison ignores case, so "Inactive" and "INACTIVE" both check the menu.
				Mnu_Inactive.Checked = Text1[64].Text.ToLower() == "inactive";
			}
			else if (DspCod == 0)   //Show Add Record status
			{
				// Add mode starts with empty header and grid history lists and no parent record
				// for the custom fields.
				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();
				ImportantNotes.Visible = false;
				Mnu_ViewStatementEmailHistory.Enabled = false;
				RefreshCustomFields();
				this._udfMan.ParentRecordExists = false;
				if (this._udfMan.IsBoltedEntryScreen && !(customFields is null) && customFields.Visible)
				{
					this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true);
				}
				Mnu_Inactive.Checked = false;
				Mnu_Inactive.Enabled = false;
				OrgWIP = 0;

				// Reserve the job number if entered.
				if (Text1[0].Text.Length > 0)
				{
					string reservedByUser = string.Empty;
					// Reserve returns false and fills reservedByUser when the number is already
					// held. The entry is then cleared and focus goes back to it so the user can
					// type another number.
					if (!this.jobRecordReservation.Reserve(Text1[0].Text, ref reservedByUser))
					{
						MBMessageBox.mbMsgBox("Job# " + Text1[0].Text + " is currently being created by " + reservedByUser + ". Select a different job number.");
						Text1[0].Enabled = true;
						Text1[0].Text = string.Empty;
						FormManager.Frm_Set_Fcs(Text1[0]);
					}
					else
					{
						// The held number is remembered so that the next record display releases
						// it.
						this.lastReservation = Text1[0].Text;
					}
				}
			}
			else
			{
				// Changes is cleared before Mnu_New_Click, as in the Ignore path of Btn_Dta_Click.
				Changes = 0;
				Mnu_New_Click("Dsp_Rcd", new EventArgs());
			}
			// Runs after every branch. The grid is redrawn and positioned, and Changes ends at
			// zero whatever Dsp_Dsp_Rcd returned.
			Grid1.Redraw = true;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			Changes = 0;
		}

		/// <summary>
		/// Every ToolStripButton in the data strip gets Btn_Dta_Click, and every one in the command
		/// strip gets the click and mouse enter/leave handlers.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);
			mbToolBar1.AddContactsToDataControl(Text1[62]);
			// Adds the user-defined-fields button before the attachments button, so it also
			// receives the command handlers attached below.
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			foreach (ToolStripItem d in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (d is ToolStripButton)
				{
					d.Click += Btn_Dta_Click;
				}
			}

			foreach (ToolStripItem c in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (c is ToolStripButton)
				{
					c.Click += Btn_Cmd_Click;
					c.MouseEnter += Btn_Cmd_MouseEnter;
					c.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}

			// If btnContacts is a ToolStripButton, it already received Btn_Dta_Click in the first
			// loop, so a click on it runs both handlers.
			mbToolBar1.toolStrip_DataControl.Items["btnContacts"].Click += btnContact_Click;
		}

		#endregion

		#region toolStrip Control Event Handlers

		/// <summary>
		/// Dispatches on the button's Name to the matching menu handler; an unknown name runs
		/// nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			if (!skipBtnCmd)
			{
				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
				{
					case "btnSave":
						{
							Mnu_Save_Click(Mnu_Save, eventArgs);
							break;
						}
					case "btnNew":
						{
							Mnu_New_Click(Mnu_New, eventArgs);
							break;
						}
					case "btnRecall":
						{
							Mnu_Recall_Click(Mnu_Recall, eventArgs);
							break;
						}
					case "btnFind":
						{
							Mnu_Find_Click(Mnu_Find, eventArgs);
							break;
						}
					case "btnAttachments":
						{
							Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
							break;
						}
					case "btnCut":
						{
							Mnu_Delete_Click(Mnu_Delete, eventArgs);
							break;
						}
					case "btnCopy":
						{
							Mnu_Copy_Click(Mnu_Copy, eventArgs);
							break;
						}
					case "btnPaste":
						{
							Mnu_Paste_Click(Mnu_Paste, eventArgs);
							break;
						}
					case "btnUserDefinedFields":
						{
							Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
							break;
						}
					case "btnNotes":
						{
							Mnu_Notes_Click(Mnu_Notes, eventArgs);
							break;
						}
					case "btnPrint":
						{
							Mnu_Print_Click(Mnu_Print, eventArgs);
							break;
						}
				}

				// On a bolted entry screen, the first dispatch sets skipBtnCmd, and this handler
				// never clears it, so later clicks only move the tab.
				if (this._udfMan.IsBoltedEntryScreen)
				{
					skipBtnCmd = true;
				}
			}
		}

		/// <summary>
		/// LstFcs is -1 while the pointer is over a command button and 0 once it leaves.
		/// </summary>
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// One connection serves the whole navigation. Pending changes are settled first, then the
		/// chosen button fetches a record number that is passed to Dsp_Rcd.
		/// </summary>
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal CurRec = 0M;
				// Other return codes fall through and navigate without saving.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:         //Cancel
						{
							return;
						}
					case 6:         //Save
						{
							Mnu_Save_Click(Mnu_Save, eventArgs);
							// If the record still reports changes after the save, navigation stops
							// and the current record stays.
							if (IsRecordChanged() != 0)
							{
								return;
							}
							break;
						}
					case 7:         //Ignore
						{
							Changes = 0;
							this._udfMan.Changes = false;
							Mnu_New_Click(Mnu_New, eventArgs);	//Avoid a message popup
							break;
						}
				}
				// The data buttons are disabled during the fetch. The early returns above happen
				// before this, so they need no re-enable.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
				{
					case "btnFirst": CurRec = Data.DBFunctions.Dbs_Fst_Rcd(conn, ThsFle); break;
					case "btnPrevious": CurRec = Data.DBFunctions.Dbs_Prv_Rcd(conn, ThsFle, LstRcd); break;
					// The lookup is driven by Text1[0] and does not use the connection.
					case "btnLookup": CurRec = Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle); break;
					case "btnNext": CurRec = Data.DBFunctions.Dbs_Nxt_Rcd(conn, ThsFle, LstRcd); break;
					case "btnLast": CurRec = Data.DBFunctions.Dbs_Lst_Rcd(conn, ThsFle); break;
				}
				// A result of zero or less leaves the current record on screen.
				if (CurRec > 0M)
				{
					// Field history display is turned off before the new record loads.
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(conn, CurRec);
				}
			}

			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
			if (!ImportantNotes.Visible)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// The index of the clicked button in Btn_Sht selects the action. Index 63 edits the job
		/// user list; any other index calls Frm_Sht_Clk on the Text1 box with the same index, which
		/// relies on the two arrays being paired by position.
		/// </summary>
		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (System.Array.IndexOf(Btn_Sht, eventSender) == 63)
			{
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					ShortCutJobUserList(conn);
				}
			}
			else
			{
				FormManager.Frm_Sht_Clk(Text1[System.Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
			}
		}

		/// <summary>
		/// Besides setting LstFcs, only button 63 gets a tooltip, and it is set each time the
		/// pointer enters.
		/// </summary>
		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
			if (System.Array.IndexOf(Btn_Sht, eventSender) == 63)
			{
				ToolTip1.SetToolTip(Btn_Sht[63], "Edit list of users with security access to job");
			}
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		#endregion
	}
}
