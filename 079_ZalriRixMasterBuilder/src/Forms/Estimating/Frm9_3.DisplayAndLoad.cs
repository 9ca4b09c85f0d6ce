/*
 * Shows and edits assembly records on the estimating form. It fills the header, the parts grid
 * (Grid1) and the cost, markup and sell grid (Grid2), holds a reservation on a new assembly
 * number, and sends toolbar clicks to the menu handlers. The data buttons get a record number from
 * DBFunctions and pass it to Dsp_Rcd. Dsp_Rcd uses the display status to choose between loading an
 * existing record, starting a new one or resetting. The handlers share Changes (the unsaved-edit
 * flag, -1 when dirty), lastReservation, _udfMan and IsShowingFieldHistory, and Frm9_3_Load must
 * wire the toolbar before any button can act.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorveTor.SQL;
using ZalriRix.ApplicationDiagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.InitializeOptions;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.SpeedGridWrapper;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_3 : VbxForm
	{
		/// <summary>
		/// Replaces each abbreviation in Frm with its amount, using slots 1..MaxAbv of Abv, AbvOtl
		/// and AbvAmt (slot 0 is never read). An abbreviation applies only when its AbvOtl equals
		/// Otl or is -1. For example, with Abv[1]="A"=2 and Abv[2]="AB"=5, "AB+A" becomes "5+A" and
		/// then "5+2".
		/// </summary>
		public void Rpl_Frm(ref string Frm, int Otl, int MaxAbv, string[] Abv, int[] AbvOtl, double[] AbvAmt)
		{
			int loc = 0;
			// Longer names are replaced first, so a name that is part of another name does not split it.
			int[] ord = new int[MaxAbv];
			for (int i = 0; i < MaxAbv; i++) { ord[i] = i + 1; }
			// Sorts by length, longest first. Array.Sort is not stable, so names of equal length
			// come out in no set order.
			Array.Sort(ord, (a, b) => (Abv[b] ?? "").Length.CompareTo((Abv[a] ?? "").Length));
			foreach (int idx in ord)
			{
				if (Abv[idx] != null)
				{
					if (Abv[idx].Length > 0)
					{
						if (Otl != AbvOtl[idx] && AbvOtl[idx] != -1)
						{
							continue;
						}
						while (Frm.IndexOf(Abv[idx]) >= 0)
						{
							// loc is a 1-based match position. For "X+AB" with "AB", loc=3, the
							// prefix is Substring(0,2)="X+" and the suffix starts at 3+2-1=4,
							// giving "X+" plus the amount.
							loc = Frm.IndexOf(Abv[idx]) + 1;
							Frm = Frm.Substring(0, Math.Min(Frm.Length, loc - 1)) + AbvAmt[idx].ToString() + Frm.Substring(loc + Abv[idx].Length - 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows record RcdNum. Status -1 loads an existing record into every control, status 0
		/// prepares a new number and reserves it, and any other status clears the form through
		/// New_Rcd.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			string Fld = string.Empty, TmpFld = string.Empty;
			int SeqNum = 0;

			int Sts = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, 0, ThsFle, RcdNum, this, "", ref SeqNum);
			if (Sts == -1)
			{
				// An existing record is now shown, so the hold on a number taken earlier for a new
				// record is let go.
				if (this.lastReservation.Length > 0)
				{
					this.assemblyRecordReservation.Release(this.lastReservation);
					this.lastReservation = string.Empty;
				}
				
				_dropMan.ClearAll();
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
				_udfMan.ClearAll();
				_udfMan.Populate(ThsFle, RcdNum);

				_udfMan.ParentRecordExists = true;
				if (_udfMan.IsBoltedEntryScreen & _udfMan.UDFData.Count > 0)
				{
					this.ShowCustomFieldsScreen(true, false);
				}

				Fld = Convert.ToString(Grid1.Tag);
				// Loads the parts lines in line-number order, using the column list stored in
				// Grid1.Tag.
				TmpFld = "Select " + Fld + " from asmprt where recnum = " + RcdNum.ToString() + " order by linnum";
				DBFunctions.ReadGrid(connection, TmpFld, Fld, Grid1, Text2);
				mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);

				this.DisplayImportantNote(""); //clear this out before opening a new assembly record.

				// Each Str_Nxt_Str call here is used as taking the leading tab-separated value off
				// TmpFld, so the fifth value is whatever is left. The order of the field list must
				// match the rows written below.
				Fld = "tvltim,tchtim,asttim,prmtim,addtim";
				TmpFld = MiddleMan.GetField(connection, "assemb", Fld, RcdNum.ToString(), "recnum");
				Grid2.set_TextMatrix(10, 1, MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				Grid2.set_TextMatrix(11, 1, MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				Grid2.set_TextMatrix(12, 1, MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				Grid2.set_TextMatrix(15, 1, MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				Grid2.set_TextMatrix(16, 1, TmpFld);
				// Rows 17 and 18 (Contract Prime and Contract Add) copy the Primary and Add On
				// rows (15 and 16).
				Grid2.set_TextMatrix(17, 1, Grid2.get_TextMatrix(15, 1));
				Grid2.set_TextMatrix(18, 1, Grid2.get_TextMatrix(16, 1));

				// The sixteen cost fields go down column 2, rows 1..16, in list order. Rows 1..9
				// are the cost-type rows labelled in Frm9_3_Load.
				Fld = "matcst,labcst,eqpcst,subcst,othcst,tp6cst,tp7cst,tp8cst,tp9cst,tvlcst,tchcst,astcst,msccst,ovhcst,prmcst,addcst";
				TmpFld = MiddleMan.GetField(connection, "assemb", Fld, RcdNum.ToString(), "recnum");
				for (int Idx = 1; Idx <= 16; Idx++)
				{
					Grid2.set_TextMatrix(Idx, 2, MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				}
				Grid2.set_TextMatrix(17, 2, Grid2.get_TextMatrix(15, 2));
				Grid2.set_TextMatrix(18, 2, Grid2.get_TextMatrix(16, 2));

				// Markup exists only for rows 1..14, so column 3 of rows 15..18 is left as it was.
				Fld = "matmrk,labmrk,eqpmrk,submrk,othmrk,tp6mrk,tp7mrk,tp8mrk,tp9mrk,tvlmrk,tchmrk,astmrk,mscmrk,ovhmrk";
				TmpFld = MiddleMan.GetField(connection, "assemb", Fld, RcdNum.ToString(), "recnum");
				for (int Idx = 1; Idx <= 14; Idx++)
				{
					Grid2.set_TextMatrix(Idx, 3, MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				}

				// Sell values fill all eighteen rows of column 4.
				Fld = "matsel,labsel,eqpsel,subsel,othsel,tp6sel,tp7sel,tp8sel,tp9sel,tvlsel,tchsel,astsel,mscsel,ovhsel,prmsel,addsel,cpmsel,cadsel";
				TmpFld = MiddleMan.GetField(connection, "assemb", Fld, RcdNum.ToString(), "recnum");
				for (int Idx = 1; Idx <= 18; Idx++)
				{
					Grid2.set_TextMatrix(Idx, 4, MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				}

				Text1[27].Text = MiddleMan.GetField(connection, "assemb", "condsc", RcdNum.ToString(), "recnum");

				Fld = "pntbok,pntprt,taxabl";
				TmpFld = MiddleMan.GetField(connection, "assemb", Fld, RcdNum.ToString(), "recnum");
				// The stored number becomes a CheckState (0 unchecked, 1 checked, 2
				// indeterminate). Setting it fires CheckStateChanged, which marks the record as
				// changed.
				Check1.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				Check2.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));
				Check3.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpFld, "\t"));

				// Totals are worked out before profit.
				Clc_Ttl(connection);
				Clc_Pft();

				if (!MarkingUp)
				{
					GridManager.Grd_Arw(Grid1, 1, false, false);
				}
				// Changes is reset only after everything is filled, so the CheckStateChanged
				// events above do not leave the loaded record looking edited.
				EntDta = Grid1.CtlText;
				Changes = 0;

				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
				GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text4, true);

				//Enable all the stuff that should be active when a record is displayed...
				if (this.IsShowingFieldHistory)
				{
					SetFieldHistoryIndicators();
					if (_udfMan.IsBoltedEntryScreen)
					{
						if (customFields != null && customFields.Visible)
						{
							customFields.SetFieldHistoryIndicators();
						}
					}
				}
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
				if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_Inactive.Enabled = true;
				}
				// The inactive state comes from Text1[40]. When the panel shows, the status panel
				// shrinks to end where it begins.
				Mnu_Inactive.Checked = Text1[40].Text.ToLower() == "inactive";
				pnlInactive.Visible = Mnu_Inactive.Checked;
				pnlStatus.Width = (pnlInactive.Visible ? pnlInactive.Left : pnlStatusInactive.Width);
			}
			else if (Sts == 0)
			{
				// A new record has no history, so both history lists start empty.
				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();

				ImportantNotes.Visible = false;

				RefreshCustomFields();

				_udfMan.ParentRecordExists = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);
				}

				Mnu_Inactive.Checked = false;
				Mnu_Inactive.Enabled = false;

				//see if someone else is creating this record at the same time. Reserve this new record if otherwise.
				if (Text1[0].Text.Length > 0)
				{
					string whoReserved = string.Empty;
					bool success = assemblyRecordReservation.Reserve(Text1[0].Text, ref whoReserved);

					if (! success)
					{
						MBMessageBox.mbMsgBox("Assembly# " + Text1[0].Text + " is currently being created by " + whoReserved + ". Select a different assembly number.");

						Text1[0].Enabled = true;
						Text1[0].Text = string.Empty;
						FormManager.Frm_Set_Fcs(Text1[0]);

						return;
					} else {
						this.lastReservation = Text1[0].Text;
					}
				}

			}
			else
			{
				Changes = 0;
				New_Rcd();
			}

		}

		/// <summary>
		/// Must run before the button handlers are used, and only once, because every call adds
		/// another Click handler to each button.
		/// </summary>
		private void ConfigureToolBar()
		{
			// move focus to number and add toolbar controls
			Text1[0].TabIndex = 0; // new focus would be the first control in the same tab order as the text box so we want the focus on the text box
		    this.mbToolBar1.ShowDataControl(Text1[0]);
		    // The Calculate and custom-field buttons are added before the wiring loops below, so
		    // they get handlers too.
		    this.mbToolBar1.AddCommandButton(ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.Calculate, "btnPrint", ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, true);
		    this.mbToolBar1.AddCommandButton(ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, false);

			// wire up buttons
			foreach (ToolStripItem tsi in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (tsi is ToolStripButton)
				{
					tsi.Click += new EventHandler(this.Btn_Dta_Click);
				}
			}
			foreach (ToolStripItem tsi in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (tsi is ToolStripButton)
				{
					tsi.Click += new EventHandler(this.Btn_Cmd_Click);
				}
			}
		}

		/// <summary>
		/// Sends a command button to its menu handler by button name. Names not listed do nothing.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			ToolStripButton cmdButton = (ToolStripButton)eventSender;

			FormManager.Frm_Nxt_Tab(this);

			// After one command on a bolted custom-field screen, skipBtnCmd stays set, and later
			// clicks stop here until something clears it.
			if (skipBtnCmd)
			{
				return;
			}

			switch (cmdButton.Name)
			{
				case "btnSave":
					this.Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnNew":
					this.New_Rcd();
					break;
				case "btnRecall":
					this.Mnu_Recall_Click(Mnu_Recall, eventArgs);
					break;
				case "btnFind":
					this.Mnu_Find_Click(Mnu_Find, eventArgs);
					break;
				case "btnAttachments":
					this.Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
					break;
				case "btnCut":
					this.Mnu_Delete_Click(Mnu_Delete, eventArgs);
					break;
				case "btnCopy":
					this.Mnu_Copy_Click(Mnu_Copy, eventArgs);
					break;
				case "btnPaste":
					this.Mnu_Paste_Click(Mnu_Paste, eventArgs);
					break;
				case "btnUserDefinedFields":
					this.Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
					break;
				case "btnNotes":
					this.Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
				case "btnCalculate":
					this.Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
					break;
				case "btnPrint":
					this.Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
			}
			if (_udfMan.IsBoltedEntryScreen)
			{
				skipBtnCmd = true;
			}

		}

		/// <summary>
		/// Moves to the first, previous, looked-up, next or last record, first dealing with unsaved
		/// edits.
		/// </summary>
		private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
		{
			ToolStripButton dataButton = (ToolStripButton)eventSender;

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal rcdNum = 0;

				// The exit prompt returns 2 for cancel, 6 for yes and 7 for no. Any other value
				// goes straight on to navigation.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						//cancel
						return;
					case 6:
						//yes - save
						Mnu_Save_Click(Mnu_Save, eventArgs);
						// If the record still counts as changed after saving, the save did not go
						// through, so the move is dropped.
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
					case 7:
						//no - don't save
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}

				// The data buttons stay disabled while a record is fetched so repeat clicks can't
				// start a second move. The early returns above exit before this line, so they
				// never leave the buttons disabled.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

				switch (dataButton.Name)
				{
					case "btnFirst":
						rcdNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						rcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						rcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						rcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						rcdNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				// A result of 0 or less means no record, and the current display is kept.
				// Field-history mode is turned off before a new record is shown.
				if (rcdNum > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, rcdNum);
				}
			}

			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

			GridManager.Grd_Arw(Grid1, 1, false, false);
			if (!ImportantNotes.Visible)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}


		private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.WndSql = "";
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}

		private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
		{
			// The button's place in Btn_Sht picks the Text1 box with the same index, so the two
			// arrays must stay paired by index. Btn_Wnd works the same way.
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Check1_Click(object eventSender, EventArgs eventArgs)
		{
			// Any click on a check box marks the record as changed.
			Changes = -1;
		}

		private void Check1_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(object eventSender, EventArgs eventArgs)
		{
			// Selects tab 1 when entering the check box while the tab page's parent is visible.
			if (_SSTab1_TabPage1.Parent.Visible)
			{
				if (SSTab1.SelectedIndex != 1)
				{
					SSTab1.SelectedIndex = 1;
				}
			}
		}

		private void Check1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyChar = eventArgs.KeyChar;
			// Frm_Cmb_Prs may set the key to 0, which marks the key press as handled.
			FormManager.Frm_Cmb_Prs(ref KeyChar);
			if (KeyChar == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyChar);
		}

		private void Check1_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// In field-history mode every key is swallowed. F12 on a check box that has change
			// history opens that field's history.
			if (this.IsShowingFieldHistory)
			{
				if (((VbxCheckBox)eventSender).HasChangeHistory)
				{
					if (eventArgs.KeyCode == Keys.F12)
					{
						VbxCheckBox currentControl = (VbxCheckBox)eventSender;

						RecordHistory.ShowFieldHistory(this.headerHistories, currentControl.DataField, "Assembly", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn(Check1, KeyCode);
		}

		private void Check2_Click(object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Check2_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			Check2_Click(eventSender, eventArgs);
		}

		private void Check2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyChar = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyChar);
			if (KeyChar == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyChar);
		}

		private void Check2_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (this.IsShowingFieldHistory)
			{
				if (((VbxCheckBox)eventSender).HasChangeHistory)
				{
					if (eventArgs.KeyCode == Keys.F12)
					{
						VbxCheckBox currentControl = (VbxCheckBox)eventSender;

						RecordHistory.ShowFieldHistory(this.headerHistories, currentControl.DataField, "Assembly", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Chk_Dwn(Check2, KeyCode);
		}

		private void Check3_Click(object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Check3_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			Check3_Click(eventSender, eventArgs);
		}

		private void Check3_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyChar = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyChar);
			if (KeyChar == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyChar);
		}

		private void Check3_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (this.IsShowingFieldHistory)
			{
				if (((VbxCheckBox)eventSender).HasChangeHistory)
				{
					if (eventArgs.KeyCode == Keys.F12)
					{
						VbxCheckBox currentControl = (VbxCheckBox)eventSender;

						RecordHistory.ShowFieldHistory(this.headerHistories, currentControl.DataField, "Assembly", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn(Check3, KeyCode);
		}

		private void btnCalcFlatRate_Click(object eventSender, EventArgs eventArgs)
		{
			// The button's Tag, when set, names a security action. If the user is restricted from
			// it, no flat rate is worked out.
			if (((Control)eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
				{
					return;
				}
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Clc_Rte(connection);
			}
		}

		private void Frm9_3_Activated(object eventSender, EventArgs eventArgs)
		{
			// SkipActivate of -1 skips this one activation and is reset, so the next activation
			// runs normally.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			if (this.WindowState != FormWindowState.Maximized)
			{
				// The custom-field entry window is shown again only when the form is not maximized
				// and there are custom fields.
				if ((_udfMan.UDFData.Count > 0) && _udfMan.RedisplayCustomFieldEntry)
				{
					_udfMan.RedisplayCustomFieldEntry = false;
					ShowCustomFieldsScreen(false, true);
				}
			}

			//for the grid focus bug
			object ob = this.ActiveControl;
			if (ob is MBGrid)
			{
				GridManager.Grd_Gfc((MBGrid)ob);
			}
		}

		private void Frm9_3_Load(object eventSender, EventArgs eventArgs)
		{

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{

				// The abbreviation arrays start with one slot, and the Mrk, Cst and Sel field
				// arrays are sized here.
				Abv = new string[1];
				AbvAmt = new double[1];
				AbvOtl = new int[1];
				MrkFld = new string[16];
				CstFld = new string[15];
				SelFld = new string[15];
				
				Grid1.set_ColWidth(9, (int)(200 * GlobalConstants.dpiFactor));

				ThsFle = "assemb";
				this.formBasicCaption = this.Text;
				this.ConfigureToolBar();

				FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

				ImportantNotes.SetFonts();
				
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
				FormManager.SetUDFDefaults(_udfMan);
				
				_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);
				
				Grid2.Tag = "mscfld.flttim,mscfld.fltcst,mscfld.fltmrk,mscfld.fltsel,mscfld.fltpft,mscfld.fltmrg";

				// The menu-defaults value is split at CHR165. If the first part is "false",
				// formulas are not included. If the rest is "true", note printing is turned on.
				string MscRcd = MiddleMan.GetField(connection, "MscTbl", "DtaLin", MBString.Str_Pad_Wrd("M9M3MNUDEF", 150, false).ToUpper(), "dtanme");
				string TmpStr = MBString.Str_Nxt_Str(1, ref MscRcd, MBString.CHR165);
				if (TmpStr.ToLower() == "false")
				{
					mnu_IncFormula.Checked = false;
				}

				if (MscRcd.ToLower() == "true")
				{
					Mnu_Prt_Nte.Checked = true;
				}

				FrmSave = GlobalConstants.PmSave;
				mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

				mbToolBar1.SetCommandButtonEnablement("btnCut", false);

				Mnu_CalcFlatRate.Enabled = false;

				//Labels
				for (int Idx = 1; Idx <= 9; Idx++)
				{
					Label2[Idx].Text = MiddleMan.GetField(connection, "csttyp", "typnme", Idx.ToString(), "recnum");
					Grid2.set_TextMatrix(Idx, 0, Label2[Idx].Text);
				}

				// The per-user defaults can only turn note printing on. They never clear a global
				// setting.
				MscRcd = MiddleMan.GetField(connection, "MscTbl", "DtaLin", MBString.Str_Pad_Wrd("M9M3MNUDEF" + GlobalConstants.CurUsr, 150, false).ToUpper(), "dtanme");
				if (MscRcd.ToLower() == "true")
				{
					Mnu_Prt_Nte.Checked = true;
				}

				Grid1.Redraw = true;

				GridManager.Grd_Arw(Grid1, 1, false, false);

				// When the service module is available, Grid2 gets its extra rows. Column 1 of
				// rows 1..9, 13 and 14 is marked unused, which matches Dsp_Rcd writing times only
				// to rows 10, 11, 12, 15 and 16.
				if (GateKeeper.Is_Service_Available())
				{
					Grid2.Redraw = false;
					Grid2.set_TextMatrix(0, 0, "Row");
					Grid2.set_ColWidth(0, (int)(95 * GlobalConstants.dpiFactor));
					Grid2.set_TextMatrix(10, 0, "Travel");
					Grid2.set_TextMatrix(11, 0, "Technician");
					Grid2.set_TextMatrix(12, 0, "Assistant");
					Grid2.set_TextMatrix(13, 0, "Misc");
					Grid2.set_TextMatrix(14, 0, "Overhead");
					Grid2.set_TextMatrix(15, 0, "Primary");
					Grid2.set_TextMatrix(16, 0, "Add On");
					Grid2.set_TextMatrix(17, 0, "Contract Prime");
					Grid2.set_TextMatrix(18, 0, "Contract Add");

					Grid2.Col = 1;

					for (int Idx = 1; Idx <= 9; Idx++)
					{
						Grid2.Row = Idx;
						Grid2.SetCellUnused(0, Idx - 1, true);
					}
					Grid2.Row = 13;
					Grid2.SetCellUnused(0, 12, true);
					Grid2.Row = 14;
					Grid2.SetCellUnused(0, 13, true);

					Grid2.Row = 1;
					Grid2.Col = 2;

					Grid2.Redraw = true;
				}
				else
				{
					// Without the service module, Grid1 moves onto the form and fills the tab
					// area, the tab control is hidden and the flat-rate update menu items are
					// removed.
					Grid1.Parent = this;
					Grid1.Top = SSTab1.Top;
					Grid1.Height = SSTab1.Height;
					Grid1.Width = (this.Width - (this.Width - ClientSize.Width));

					Text2.Parent = this;
					Btn_Gtx[1].Parent = this;
					Text2.BringToFront();
					Btn_Gtx[1].BringToFront();
					SSTab1.Visible = false;
					Mnu_Options.DropDownItems.RemoveByKey("mnu_UpdateFlatRates");
					Mnu_Options.DropDownItems.RemoveByKey("toolStripSeparator1");
				}

				SSTab1.SelectedIndex = 0;
				Btn_Gtx[1].Visible = false;

				// Supervisors keep the View menu but it starts disabled until Dsp_Rcd shows a
				// record. For other users the View menu is removed.
				if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_ViewRecordHistory.Enabled = false;
					Mnu_ViewFieldHistory.Enabled = false;
				}
				else
				{
					MainMenu1.Items.RemoveByKey("Mnu_View");
				}

				Mnu_Inactive.Enabled = false;

				foreach (ToolStripMenuItem item in MainMenu1.Items)
				{
					this.AddMenuItemHandlers(item);
				}

				// Setup above may have set the change flag, so it is cleared to start the form
				// unchanged.
				Changes = 0;
				StatusBar1.Items[1].Text = string.Empty;

				this.WindowState = FormManager.GetDefaultWindowState(this);
			}
		}

		private void Frm9_3_Deactivate(object sender, System.EventArgs e)
		{
			// Runs the leave handler of the grid on the selected tab so any pending cell edit is
			// handled before focus leaves the form.
			if (SSTab1.SelectedIndex == 0)
			{
				Grid1_Leave(sender, e);
			}
			else
			{
				Grid2_Leave(sender, e);
			}
		}

		private void Frm9_3_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
		{
			CloseReason UnloadMode = eventArgs.CloseReason;
			// Only closes by the user, by Windows shutdown or by Task Manager ask about unsaved
			// edits. Other close reasons go ahead without asking.
			if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing || UnloadMode == CloseReason.TaskManagerClosing)
			{
				// 2 (cancel) keeps the form open. 6 (yes) saves and keeps the form open if the
				// record still counts as changed. 7 (no) falls through and the form closes without
				// saving.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						eventArgs.Cancel = true;
						break;
					case 6:
						this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							eventArgs.Cancel = true;
						}
						break;
				}
			}
		}

		private void Frm9_3_Resize(object eventSender, EventArgs eventArgs)
		{
			// Resizing during component setup is ignored because the controls are not ready yet.
			if (this.isInitializingComponent)
			{
				return;
			}

			// Redraw is off while the visible grid's scroll buttons are repositioned. Errors there
			// are swallowed so that redraw is always turned back on.
			Grid1.Redraw = false;
			Grid2.Redraw = false;
			try
			{
				if (SSTab1.SelectedIndex == 0)
				{
					GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
				}
				else
				{
					GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text4);
				}
			}
			catch
			{
			}

			Grid1.Redraw = true;
			Grid2.Redraw = true;

			this.CompressTheForm();

			this._udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);
			if (this._udfMan.IsBoltedEntryScreen)
			{
				// A maximized form closes the docked custom-field window and saves docking as off.
				// Otherwise the window is placed against the form's right edge and kept no taller
				// than the form.
				if (this.WindowState == FormWindowState.Maximized)
				{
					if (customFields != null)
					{
						customFields.Close();
						customFields = null;
						this._udfMan.SaveDocking(false);
					}
				}
				else
				{
					if (customFields != null)
					{
						this.customFields.Left = this.Left + this.Width;
						this.customFields.Top = this.Top;
						if (customFields.Height > this.Height)
						{
							this.customFields.Height = this.Height;
						}
					}
				}
			}

			// The title is rebuilt from the stored base caption so it fits the new width.
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}
	}

}
