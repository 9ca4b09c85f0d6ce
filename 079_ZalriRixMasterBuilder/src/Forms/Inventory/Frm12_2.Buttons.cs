/*
 * Drives an allocation entry form whose header record lives in the "invalc" table and whose part
 * lines sit in Grid1. MyOnLoad runs once, whether it is reached through the Load event or
 * BackgroundLoad, because OnLoadRan guards it; it fills the status list, builds the toolbar, reads
 * two MscTbl settings and resets Changes. Toolbar and button handlers send clicks to the Mnu_*
 * handlers and to record navigation, and they prompt about unsaved edits through Frm_Ext_Msg.
 * Vld_Prt_Grd checks every grid line before a save, and
 * UpdateLedgerTransactionNumberAttachmentsUDFs writes the ledger row, attachments and custom
 * fields afterwards on the caller's transaction. Resize, move and close handlers keep field
 * widths, the docked custom-fields window and the sub-forms InvCst and InvEqp in step with the
 * form.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	using GL = ZalriRix.BusinessLogic.GL;
	#pragma warning disable CS0108
	internal partial class Frm12_2 : VbxForm
	{
		/// <summary>
		/// this method creates or updates the Ledger Transaction (LGRTRN) record pertaining to this allocation
		/// and saves its attachments and user-defined fields, unless the allocation is void
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="lastStatus"></param>
		private void UpdateLedgerTransactionNumberAttachmentsUDFs(Transaction transaction, int lastStatus, string oldTicket, string parentID)
		{
			// Status 5 is the "Void" entry in DocSts, so a voided allocation writes no ledger row,
			// attachments or custom fields.
			if (lastStatus != 5)
			{
				// Text1[31] holds the value that Btn_View looks up as lgrrec in lgrtrn, and
				// Text1[0] is the record number shown in the toolbar's data control.
				GL.Lgr_Upd_Trn(transaction, MBString.Str_Num_Val(Text1[31].Text), MBString.Str_Num_Val(Text1[0].Text), 23, Text1[1].Text, Text1[1].DataField, oldTicket);

				// Both arguments are the same record number taken from Text1[0].
				_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text));
				// The attachment and custom-field saves use the same transaction object as the
				// ledger update.
				_dropMan.Save(transaction);

				_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
				_udfMan.Save(transaction, parentID);
			}
		}

		#pragma warning restore CS0108

		/// <summary>
		/// this method performs validations on the properties needed, as in Account
		/// </summary>
		/// <returns>-1 if a line is not valid, otherwise 0</returns>
		public int Vld_Prt_Grd(Connection connection)
		{
			// validate the table
			// exists the part and is stock
			double lngCn = 0;
			// Gets the tab-separated avgcst, stkitm and serinv values for each part row.
			string tmpJrn = "";

			// Checks rows 1 through the last row Fnd_Lst reports and stops at the first failing
			// row with -1. Only the account check below moves the grid cursor to the bad cell.
			for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
			{
				// trap ledger dedicated account
				if (MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 10)) == LedgerProps.LgrDed[3])
				{
					MBMessageBox.mbMsgBox("The account you entered is not valid. Posting to the dedicated Inventory ledger account is not allowed in this grid.");
					Grid1.Row = i;
					Grid1.Col = 10;
					Grid1.MakeCellVisible();
					return -1;
				}

				// The dedicated-account check above runs on every row, but the part and column
				// checks below run only on rows whose column 1 holds a number above zero.
				if (MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 1)) > 0)
				{
					tmpJrn = MiddleMan.GetField(connection, "tkfprt", "avgcst,stkitm,serinv", Grid1.get_TextMatrix(i, 1).Trim(), "recnum");
					// When only tabs or nothing comes back, the part was not found or all three of
					// its fields are blank.
					if (tmpJrn.Replace("\t", "").Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Part " + Grid1.get_TextMatrix(i, 1).Trim() + " is not a valid stock item. (See line# " + Convert.ToString(i) + ")");
						return -1;
					}

					// tmpJrn is passed by ref, and each call reads field 1 from it, so the three
					// calls read avgcst, stkitm and serinv in turn.
					lngCn = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpJrn, "\t"));
					int stockItem = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpJrn, "\t"));
					// Serial is a form field that each valid row overwrites, so after the loop it
					// holds the value from the last checked part.
					Serial = MBString.Str_Nxt_Str(1, ref tmpJrn, "\t");
					if (stockItem == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Part " + Grid1.get_TextMatrix(i, 1).Trim() + " is not a valid stock item. (See line# " + Convert.ToString(i) + ")");
						return -1;
					}

					// If column 9 is a positive number, column 6 is overwritten with the part's
					// average cost. For example, 1234567.1 becomes "1,234,567.100000".
					if (MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 9)) > 0 && (Decimal)lngCn != MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 6)))
					{
						Grid1.set_TextMatrix(i, 6, lngCn.ToString("###,###,##0.000000"));
					}

					// Exactly two of columns 9, 10 and 12 must be filled. With column 9 blank,
					// both 10 and 12 are needed; with column 9 filled, exactly one of 10 or 12 is
					// allowed. For example, 9="3", 10="1200", 12="" passes.
					if (this.Grid1.get_TextMatrix(i, 9).Trim().Length == 0)
					{
						if (this.Grid1.get_TextMatrix(i, 10).Trim().Length == 0 && this.Grid1.get_TextMatrix(i, 12).Trim().Length > 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing 'Source' or 'Account' entry on line# " + Convert.ToString(i).Trim());
							return -1;
						}
						else if (this.Grid1.get_TextMatrix(i, 10).Trim().Length > 0 && this.Grid1.get_TextMatrix(i, 12).Trim().Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing 'Source' or 'Destination' entry on line# " + Convert.ToString(i).Trim());
							return -1;
						}
						else if (this.Grid1.get_TextMatrix(i, 10).Trim().Length == 0 && this.Grid1.get_TextMatrix(i, 12).Trim().Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing entries in 'Source', 'Account' and/or 'Destination' on line# " + Convert.ToString(i).Trim() + ". Two of these three columns need to have entry.");
							return -1;
						}
					}
					else
					{
						if (this.Grid1.get_TextMatrix(i, 10).Trim().Length == 0 && this.Grid1.get_TextMatrix(i, 12).Trim().Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing 'Account' or 'Destination' entry on line# " + Convert.ToString(i).Trim());
							return -1;
						}
						else if (this.Grid1.get_TextMatrix(i, 10).Trim().Length > 0 && this.Grid1.get_TextMatrix(i, 12).Trim().Length > 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. There is an extra entry in 'Source', 'Account' or 'Destination' on line# " + Convert.ToString(i).Trim() + ". Only two of these three columns can have entry.");
							return -1;
						}
					}
				}
			}

			return 0;
		}

		private void ConfigureToolBar()
		{
			//Configures the toolbar control created at runtime

			Text1[0].TabIndex = 0;
			// Makes Text1[0] the record field that the toolbar's navigation control works with.
			mbToolBar1.ShowDataControl(Text1[0]);

			//add command buttons
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
			// Period and UserDefinedFields are placed before btnAttachments, and SaveAutoCost is
			// placed after btnSave.
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAutoCost, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			// Data-control buttons (first, previous, lookup, next, last) go to Btn_Dta_Click,
			// while command buttons are wired below.
			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Dta_Click;
				}
			}

			//This code connects the toolbar buttons to their click handlers and also connects Mouse Enter and Leave events
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
					// Enter and leave set LstFcs to -1 while the pointer is over a command button
					// and back to 0 when it leaves.
					item.MouseEnter += Btn_Cmd_MouseEnter;
					item.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}

			// The connection is opened only to read the current fiscal year for the period button.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
			}
		}
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Moves focus on to the next tab stop before the click is handled, even when
			// skipBtnCmd blocks the action.
			FormManager.Frm_Nxt_Tab(this);

			// On a bolted custom-field entry screen, the first handled click sets skipBtnCmd, and
			// later clicks do nothing beyond the tab move until it is set back to false.
			if (!skipBtnCmd)
			{
				// Dispatch goes by button Name, and any name not listed is ignored. btnNew calls
				// New_Rcd directly, and btnCut runs the delete handler.
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnSave":
						Mnu_Save_Click(this.Mnu_Save, eventArgs);
						break;
					case "btnNew":
						this.New_Rcd();
						break;
					case "btnRecall":
						Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
						break;
					case "btnFind":
						Mnu_Find_Click(this.Mnu_Find, eventArgs);
						break;
					case "btnAttachments":
						Mnu_Attachments_Click(this.Mnu_Attachments, eventArgs);
						break;
					case "btnCut":
						Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
						break;
					case "btnCopy":
						this.Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
						break;
					case "btnPaste":
						this.Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
						break;
					case "btnPeriod":
						this.Mnu_Period_Click(this.Mnu_Period, eventArgs);
						break;
					case "btnUserDefinedFields":
						Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
						break;
					case "btnNotes":
						this.Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
						break;
					case "btnPrint":
						this.Mnu_Print_Click(this.Mnu_Print, eventArgs);
						break;
					case "btnSaveAutoCost":
						Mnu_AuotCost_Click(this.Mnu_AuotCost, eventArgs);
						break;
				}

				if (_udfMan.IsBoltedEntryScreen)
				{
					skipBtnCmd = true;
				}
			}
		}
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.LstFcs = -1;
		}
		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.LstFcs = 0;
		}
		private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal lngRcd = new decimal();

				// Result 2 leaves the current record as it is. Result 6 saves and goes no further
				// if changes still remain. Result 7 drops pending edits, including custom-field
				// changes, through Mnu_New_Click. Any other result goes straight to navigation.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2: //cancel
						return;

					case 6:
						Mnu_Save_Click(this.Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0) { return; }
						break;

					case 7:
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(this.Mnu_New, eventArgs);
						break;
				}

				// The navigation buttons stay disabled while the record is fetched and shown, and
				// they are enabled again after the connection is disposed.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						lngRcd = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;

					case "btnPrevious":
						// Previous and Next step from LstRcd, while Lookup works from the Text1[0]
						// box rather than the connection.
						lngRcd = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;

					case "btnLookup":
						lngRcd = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;

					case "btnNext":
						lngRcd = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;

					case "btnLast":
						lngRcd = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				// A result of zero, such as from no record or an unhandled button name, leaves the
				// displayed record unchanged.
				if (lngRcd > 0)
				{
					// Field-history view is switched off so the newly displayed record is not
					// shown in that mode.
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;

					Dsp_Rcd(connection, lngRcd);
				}
			}
			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
			// Focus is moved on only when the important-notes panel is hidden.
			if (!ImportantNotes.Visible)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}
		private void Btn_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Each Btn_Find button works on the Text1 box with the same array index.
			if (Text1[Array.IndexOf(Btn_Find, eventSender)].Enabled)
			{
				// Only date fields ("D") shorter than 10 characters are reformatted. Text of 10 or
				// more characters is passed on as typed.
				if (Text1[Array.IndexOf(Btn_Find, eventSender)].Text.Trim().Length < 10 && MiddleMan.Dbs_Get_Prp_New(Text1[Array.IndexOf(Btn_Find, eventSender)].DataField).FldTyp.ToUpper().Equals("D"))
				{
					if (Text1[Array.IndexOf(Btn_Find, eventSender)].Text.Length > 0)
					{
						string txtTmp = MBDate.FormatDate(Text1[Array.IndexOf(Btn_Find, eventSender)].Text);
						// An empty result from FormatDate means the text could not be read as a
						// date, so focus goes back to the box and no lookup is sent.
						if (((txtTmp).Equals(string.Empty)))
						{
							MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
							FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Btn_Find, eventSender)]);
							return;
						}
						Text1[Array.IndexOf(Btn_Find, eventSender)].Text = txtTmp;
					}
				}

				FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Btn_Find, eventSender)]);
				// The lookup itself is started by sending F9 to the box that was just focused.
				SendKeys.Send("{F9}");
			}
		}
		private void Btn_Find_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			this.LstFcs = -1;
		}
		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.WndSql = "";
			// Only index 1 opens the grid window over Text2. Other indexes just clear WndSql.
			switch (Array.IndexOf(Btn_Gtx, eventSender))
			{
				case 1:
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;

			}
		}
		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Passes the phase and job column names built from ThsFle, for example "invalc.phsnum"
			// and "invalc.jobnum".
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}
		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.LstFcs = -1;
		}
		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.LstFcs = 0;
		}
		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Do activity restriction check if a security tag is set on the button
			if (((Control)eventSender).Tag != null)
			{
				//Check to see if activity restriction is forbidding us to click the button we're clicking
				if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString())) { return; }
			}

			string strTmp = string.Empty;
			switch (Array.IndexOf(Btn_View, eventSender))
			{
				// Index 1 opens the ledger transaction. It needs a saved record (Text1[0] above
				// zero) and a non-empty Text1[31], whose lgrtrn RecNum is passed through DlgDrl.
				case 1:
					if (MBString.Str_Num_Val(Text1[0].Text) > 0)
					{
						if (Text1[31].Text.Length > 0)
						{
							using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
							{
								strTmp = MiddleMan.GetField(connection, "lgrtrn", "RecNum", Text1[31].Text, "lgrrec");
								GlobalConstants.DlgDrl = strTmp;
								FormManager.Frm_Shw_Tbl("lgrtrn");
							}
						}
						else
						{
							MBMessageBox.mbMsgBox("No transaction record found for this Inventory Allocation.");
						}
					}
					else
					{
						MBMessageBox.mbMsgBox("You need to first select an existing record!");
					}
					break;
				case 2:
					// Index 2 opens the part table at the part number in column 1 of the current
					// grid row.
					GlobalConstants.DlgDrl = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString();
					FormManager.Frm_Shw_Tbl("tkfprt");
					break;
				case 3:
					// Index 3 shows per-location quantities for the current row's part in a
					// read-only GridForm, then returns focus to the grid.
					GlobalConstants.DlgTxt = "Select invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.lststk,invqty.lstpck From invqty where prtnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString() + " order by invqty.locnum Group By invqty.prtnum";
					GlobalConstants.DlgTtl = "Inventory For Part# " + Grid1.get_TextMatrix(Grid1.Row, 1).Trim();
					GlobalConstants.AllowGridSortOnGroupedGrid = true;
					GlobalConstants.DlgEdt = 0;
					FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					FormManager.Frm_Set_Fcs(Grid1);
					break;
			}
			Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;

			Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
		}
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}
		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.LstFcs = -1;
		}
		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.LstFcs = 0;
		}
		public void BackgroundLoad()
		{
			// Lets the form's setup run without the Load event. MyOnLoad's OnLoadRan check keeps
			// the setup from running twice.
			MyOnLoad();
		}
		private void MyOnLoad()
		{
			string strTmp = string.Empty;
			string strDrl = string.Empty;
			string strTlb = string.Empty;

			if (OnLoadRan)
			{
				return;
			}
			OnLoadRan = true;

			// Grid redraw stays off until setup finishes further down.
			Grid1.Redraw = false;
			DocSts[1] = "Open";
			DocSts[2] = "Review";
			DocSts[3] = "Hold Stock";
			DocSts[4] = "Shipped";
			DocSts[5] = "Void";
			// The status list offers only codes 1 through 4, so "5 - Void" cannot be picked here.
			InvStatus[0].Items.Add("1 - " + DocSts[1]);
			InvStatus[0].Items.Add("2 - " + DocSts[2]);
			InvStatus[0].Items.Add("3 - " + DocSts[3]);
			InvStatus[0].Items.Add("4 - " + DocSts[4]);
			ThsFle = "invalc";

			//implement the load form method, frm_frm_lod
			formBasicCaption = Text;

			// The toolbar is built before Frm_Frm_Lod, which receives ThsFle set just above.
			ConfigureToolBar();
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

			ImportantNotes.SetFonts();
			_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));

			FormManager.SetUDFDefaults(_udfMan);

			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			// Each sub-form gets the parent's handle and name before its own BackgroundLoad runs.
			InvCst.mlngParentHandle = Handle.ToInt32();
			InvCst.mstrParentName = this.Name;
			InvCst.BackgroundLoad();
			InvCst.Text = "Inventory Allocations Job Costs";

			InvEqp.mlngParentHandle = Handle.ToInt32();
			InvEqp.mstrParentName = this.Name;
			InvEqp.BackgroundLoad();
			InvEqp.Text = "Inventory Allocations Equipment Costs";

			// Delete, go-to-transaction and the ledger view button start disabled.
			this.Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			this.Mnu_GoToTrans.Enabled = false;
			this.Btn_View[1].Enabled = false;

			FrmSave = GlobalConstants.PmSave;
			FrmVoid = GlobalConstants.PmVoid;
			FrmPrd = GlobalConstants.PmPrd;

			//set mfg allocations parameter
			strTlb = "M12M2Manufact";
			// The MscTbl key is padded to 150 characters and upper-cased before the lookup.
			strTlb = MBString.Str_Pad_Wrd(strTlb, 150, false).ToUpper();
			//pad to 150 characters
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				strTmp = MiddleMan.GetField(connection, "MscTbl", "DtaLin", strTlb, "dtanme");
				// A missing value counts as "False". Otherwise the setting is on for "true" in any
				// case, or, for any other text except "false", when it parses as a non-zero
				// number: "1" or "-1" turn it on and "0" turns it off.
				if (strTmp.Length == 0) { strTmp = "False"; }
				Mnu_Manufact.Checked = strTmp.ToLower().Equals("true") ||
					(!strTmp.ToLower().Equals("false")) && Convert.ToBoolean(double.Parse(strTmp));
				//get verify stock parameter
				strTlb = "VfyAlcStk";
				strTlb = MBString.Str_Pad_Wrd(strTlb, 150, false).ToUpper();
				//pad to 150 characters
				strTmp = MiddleMan.GetField(connection, "MscTbl", "DtaLin", strTlb, "dtanme");
				if (strTmp.Length == 0) { strTmp = "False"; }
				Mnu_VerifyStock.Checked = strTmp.ToLower().Equals("true") ||
					(!strTmp.ToLower().Equals("false")) && Convert.ToBoolean(double.Parse(strTmp));
			}
			//disable verify stock if user or workstation is not supervisor
			if (Security.IsCurrentUserSupervisor == false)
			{
				Mnu_VerifyStock.Enabled = false;
			}
			// Supervisors keep the View menu with its two history items disabled. For everyone
			// else, the whole View menu is removed.
			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			Grid1.Redraw = true;
			// Posting-period fields are cleared, then filled from the date when the status is 4.
			ClearPostingPeriodFields();

			if (MBString.Str_Num_Val(InvStatus[0].Text) == 4)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					SetPeriodFromDate(connection);
				}
			}

			if (GlobalConstants.gblnQAShowHiddenPostingFields)
			{
				this.Text1[29].Visible = true;
				this.Text1[27].Visible = true;
			}

			// These handlers are removed again in Frm12_2_Closed.
			foreach (ToolStripMenuItem toolStripItem in MainMenu1.Items)
			{
				AddMenuItemHandlers(toolStripItem);
			}

			//M: CA-Deployment
			if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
			{
				// The zip box's design width shrinks here, before CompressTheForm uses it.
				// isZipCodeRequired is read there when the label is resized.
				zipTextBoxDesignWidth = zipTextBoxDesignWidth - FormManager.PostalCodeTextBoxSizeReductionForCanada;
				FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[15], Text1[6]);
				isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[6]);
			}

			// Changes is reset after all setup so that nothing done while loading counts as an
			// unsaved edit.
			Changes = 0;
			_udfMan.Changes = false;
			//Making Label Required at RunTime
			if (GlobalConstants.UserSubjectToJobLevelSecurity)
			{
				FormManager.MakeFieldLabelRequiredAtRuntime(Text1[2]);
			}

			//clear temp part cost balance
			StatusBar1.Items[1].Text = string.Empty;

			this.WindowState = FormManager.GetDefaultWindowState(this);
		}
		private void Frm12_2_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			MyOnLoad();
		}
		private void Frm12_2_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;
			// Only user, Windows-shutdown and Task Manager closes prompt about unsaved work. Other
			// close reasons skip the prompt.
			if (Cancel == CloseReason.WindowsShutDown || Cancel == CloseReason.UserClosing || Cancel == CloseReason.TaskManagerClosing)
			{

				// Result 2 cancels the close. Result 6 saves and keeps the form open if changes
				// remain. Any other result closes without saving.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2: //cancel
						eventArgs.Cancel = true;
						return;

					case 6:
						Mnu_Save_Click(this.Mnu_Save, eventArgs);

						if (IsRecordChanged() != 0) { eventArgs.Cancel = true; }
						return;
				}
			}
		}
		private void Frm12_2_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Redraw is switched off while the grid's overlay editor and button are moved into
			// place.
			Grid1.Redraw = false;

			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);

			Grid1.Redraw = true;

			CompressTheForm();

			// On a bolted entry screen, maximizing closes the docked custom-fields window and
			// records it as undocked. Otherwise the window is kept against the form's right edge
			// and no taller than the form.
			_udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized ? true : false;

			if (_udfMan.IsBoltedEntryScreen)
			{
				if (WindowState == FormWindowState.Maximized)
				{
					if (customFields != null)
					{
						customFields.Close();
						customFields = null;

						_udfMan.SaveDocking(false);
					}
				}
				else
				{
					//No need to nullify customFields after using it since no chance it's used where it's null
					if (customFields != null)
					{
						customFields.Left = Left + Width;
						customFields.Top = Top;

						if (customFields.Height > Height)
						{
							customFields.Height = Height;
						}
					}
				}
			}

			// The title is rebuilt from the caption saved in MyOnLoad so that it fits the new
			// width.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}
		private void CompressTheForm()
		{
			// Every width changes by a third of the gap between design width and current width,
			// using integer division. For example, 900 - 780 = 120 makes each box 40 narrower, and
			// a form 60 wider than design makes each box 20 wider.
			int shrinkage = formDesignWidth - Width;
			int shrinkLimit = 3;
			int ratio = shrinkage / shrinkLimit;
			// Widths are set before the column positions below, because those positions are
			// computed from Text1[1] and Text1[11] after they are resized.
			Text1[1].Width = textBoxDesignWidth - ratio;
			Text1[2].Width = textBoxDesignWidth - ratio;
			Text1[3].Width = textBoxDesignWidth - ratio;
			Text1[8].Width = textBoxDesignWidth - ratio;
			Text1[7].Width = textBoxDesignWidth - ratio;
			Text1[9].Width = textBoxDesignWidth - ratio;
			Text1[6].Width = zipTextBoxDesignWidth - ratio;
			Text1[11].Width = mediumTextBoxDesignWidth - ratio;
			Text1[12].Width = mediumTextBoxDesignWidth - ratio;
			Text1[5].Width = mediumTextBoxDesignWidth - ratio;
			Text1[4].Width = mediumTextBoxDesignWidth - ratio;
			Text1[10].Width = mediumTextBoxDesignWidth - ratio;
			InvStatus[0].Width = textBoxDesignWidth - ratio;
			Text1[14].Width = textBoxDesignWidth - ratio;
			Text1[13].Width = textBoxDesignWidth - ratio;
			Text1[17].Width = textBoxDesignWidth - ratio;
			Text1[18].Width = textBoxDesignWidth - ratio;

			//since zipcode textbox may have been shrank in width, we need to adjust its left so that it fits the space
			//it belongs to (on right-most the column containing Notes and zipcode)
			Text1[6].Left = Text1[9].Right - Text1[6].Width;

			//M: CA-Deployment
			FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[15], Text1[6], isZipCodeRequired);

			// Column two starts spaceBeforeColumnTwo past the right edge of Text1[1], and column
			// three starts spaceBeforeColumnThree past the right edge of Text1[11].
			int columnTwoX = (Text1[1].Left + Text1[1].Width) + spaceBeforeColumnTwo;
			Text1[11].Left = columnTwoX;
			Text1[12].Left = columnTwoX;
			Text1[5].Left = columnTwoX;
			Text1[4].Left = columnTwoX;
			Text1[10].Left = columnTwoX;

			int columnThreeX = (Text1[11].Left + Text1[11].Width) + spaceBeforeColumnThree;
			InvStatus[0].Left = columnThreeX;
			Text1[14].Left = columnThreeX;
			Text1[13].Left = columnThreeX;
			Text1[17].Left = columnThreeX;
			Text1[18].Left = columnThreeX;
		}
		private void Frm12_2_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A SkipActivate of -1 is used up by a single activation, which then does nothing
			// else.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
			}
			else if (WindowState != FormWindowState.Maximized)
			{
				// When the form is not maximized, custom fields with data are shown again once,
				// and the flag is cleared first.
				if (_udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
				{
					_udfMan.RedisplayCustomFieldEntry = false;
					ShowCustomFieldsScreen(false, true);
				}
			}
		}
		private void Frm12_2_Closed(Object eventSender, EventArgs eventArgs)
		{
			// Undoes the menu handler wiring made in MyOnLoad.
			foreach (ToolStripMenuItem toolStripItem in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(toolStripItem);
			}

			popup.Dispose();
			_dropMan.Dispose();


			FormManager.Frm_Unl_Glb(this);
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			// The sub-forms are closed and then released. The docked custom-fields window, if
			// present, is closed and disposed.
			InvCst.Close();
			InvEqp.Close();
			InvCst = null;
			InvEqp = null;

			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}
		}
		private void Frm12_2_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Moves made before the form has finished loading are ignored.
			if (!HasLoaded)
			{
				return;
			}

			if (_udfMan.IsBoltedEntryScreen)
			{
				// Keeps a visible docked custom-fields window against the form's right edge, as
				// Frm12_2_Resize does.
				if (customFields != null
					&& customFields.Visible)
				{
					customFields.Left = Left + Width;
					customFields.Top = Top;
				}
			}
		}
		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Resizing or scrolling columns realigns the edit box Text2 and its grid button with
			// the grid.
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool sorted = false;
			// After the sort, multi-select is cleared and the current row and headers are
			// repainted.
			GridManager.Grd_Srt(Grid1, false, ref sorted);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}
		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Saves the cell's text on entry in EntDta.
			EntDta = Grid1.CtlText;
		}
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// WndSql is cleared so a lookup from the grid does not reuse a query left by another
			// field.
			GlobalConstants.WndSql = string.Empty;
			GridManager.Grd_Gfc(Grid1);
		}
	}
}
