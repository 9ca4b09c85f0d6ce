/*
 * Handles a payroll entry form's grid rate defaults, cost-record check number updates, toolbar and
 * button dispatch, deduction-code picking, and the form's load, activate and close events. Load
 * reads site and user preferences into menu check states, builds the toolbar and resets Changes to
 * 0; toolbar, lookup and view buttons then route to menu handlers or FormManager and GridManager
 * helpers. Record navigation and closing both ask about unsaved changes through Frm_Ext_Msg and
 * IsRecordChanged before going on. Shared fields such as Changes, LstFcs, LstGrp and GrpRt1 to
 * GrpRt3, and GlobalConstants lookup settings, carry state between these handlers.
 */
using System;

using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.DataInterface;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;

using PelraRo.HostingFramework;
using ZalriRix.MasterBuilder.Reporting.POReport;
using PelraRo.Licensing.Exceptions;
using PelraRo.Licensing.Interfaces.V3;


namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Defaults the rate for the current Grid1 row from its pay group (column 12) or from the
		/// employee rate boxes, by systemPayType. Group rates are cached in GrpRt1 to GrpRt3 and
		/// only re-read when column 12 holds a group other than LstGrp, so repeated calls on rows
		/// of the same group skip the query.
		/// </summary>
		private void Set_Pay_Rte(Connection connection, int systemPayType)
		{
			int ResetPayRte = 0;
			string RteChg = String.Empty;

			// An empty column 12 leaves the cache alone but sets ResetPayRte, which skips both
			// group-rate branches below and forces the rate from Text1.
			if ((MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 12)) != LstGrp) && (Grid1.get_TextMatrix(Grid1.Row, 12) != "")) {
				LstGrp = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 12));
				if (LstGrp > 0) {
					// GetField returns the three rates tab-separated; each Str_Nxt_Str call takes
					// the next piece off RteChg, so the three reads must stay in this order.
					RteChg = MiddleMan.GetField(connection, "paygrp", "payrt1,payrt2,payrt3", LstGrp.ToString(), "recnum");
					GrpRt1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteChg, "\t"));
					GrpRt2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteChg, "\t"));
					GrpRt3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteChg, "\t"));
				}
			} else if (Grid1.get_TextMatrix(Grid1.Row, 12) == "") {
				ResetPayRte = -1;
			}

			// Types 1, 4, 5 and 6 pair GrpRt1 with Text1[7], type 2 pairs GrpRt2 with Text1[9],
			// and type 3 pairs GrpRt3 with Text1[10]; any other type changes nothing.
			switch (systemPayType) {
				case 1:       // //Check if it is an hourly rate
				case 4:       // //Check if it is another rate
				case 5:       // //Check if it is Deduct
				case 6:       // //Check if it is Direct Deposit
					// Without Mnu_UseHighRate any positive group rate wins. With it, the group
					// rate wins only if it beats the employee rate: GrpRt1 15 against Text1[7] of
					// 18 falls through to 18.
					if ((ResetPayRte == 0) && (GrpRt1 > 0) && (!Mnu_UseHighRate.Checked)) {
						// In column 13 the rate goes into the Text2 editor and, unless
						// Mnu_AutofilPay is checked, Grd_Dft is also called with it. In column 14
						// it is written straight into column 13 of the row. Other columns are left
						// unchanged.
						if (Grid1.Col == 13) {
							// The format gives four decimals with thousands separators, so 1234.5
							// shows as "1,234.5000".
							Text2.Text = GrpRt1.ToString("###,###,##0.0000");
							if (!Mnu_AutofilPay.Checked) {
								ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, GrpRt1.ToString("###,###,##0.0000"));
							}
						} else if (Grid1.Col == 14) {
							Grid1.set_TextMatrix(Grid1.Row, 13, GrpRt1.ToString("###,###,##0.0000"));
						}
					} else if ((ResetPayRte == 0) && (GrpRt1 > ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[7].Text)) && (Mnu_UseHighRate.Checked)) {
						if (Grid1.Col == 13) {
							Text2.Text = GrpRt1.ToString("###,###,##0.0000");
							if (!Mnu_AutofilPay.Checked) {
								ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, GrpRt1.ToString("###,###,##0.0000"));
							}
						} else if (Grid1.Col == 14) {
							Grid1.set_TextMatrix(Grid1.Row, 13, GrpRt1.ToString("###,###,##0.0000"));
						}
					} else if (Grid1.Col == 13) {
						Text2.Text = Text1[7].Text;
						if (!Mnu_AutofilPay.Checked) {
							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2,
							Text2, Grid1, Text1[7].Text);
						}
					} else if (Grid1.Col == 14) {
						Grid1.set_TextMatrix(Grid1.Row, 13, Text1[7].Text);
					}
					break;
				case 2:       // //Check if it is a job bonus
					if ((ResetPayRte == 0) && (GrpRt2 > 0) && (!Mnu_UseHighRate.Checked)) {
						if (Grid1.Col == 13) {
							Text2.Text = GrpRt2.ToString("###,###,##0.0000");
							if (!Mnu_AutofilPay.Checked) {
								ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, GrpRt2.ToString("###,###,##0.0000"));
							}
						} else if (Grid1.Col == 14) {
							Grid1.set_TextMatrix(Grid1.Row, 13, GrpRt2.ToString("###,###,##0.0000"));
						}
					} else if ((ResetPayRte == 0) && (GrpRt2 > ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text)) && (Mnu_UseHighRate.Checked)) {
						if (Grid1.Col == 13) {
							Text2.Text = GrpRt2.ToString("###,###,##0.0000");
							if (!Mnu_AutofilPay.Checked) {
								ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, GrpRt2.ToString("###,###,##0.0000"));
							}
						} else if (Grid1.Col == 14) {
							Grid1.set_TextMatrix(Grid1.Row, 13, GrpRt2.ToString("###,###,##0.0000"));
						}
					} else if (Grid1.Col == 13) {
						Text2.Text = Text1[9].Text;
						if (!Mnu_AutofilPay.Checked) {
							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2,
							Text2, Grid1, Text1[9].Text);
						}
					} else if (Grid1.Col == 14) {
						Grid1.set_TextMatrix(Grid1.Row, 13, Text1[9].Text);
					}
					break;
				case 3:       // //Check if it is an equipment bonus
					if ((ResetPayRte == 0) && (GrpRt3 > 0) && (!Mnu_UseHighRate.Checked)) {
						if (Grid1.Col == 13) {
							Text2.Text = GrpRt3.ToString("###,###,##0.0000");
							if (!Mnu_AutofilPay.Checked) {
								ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, GrpRt3.ToString("###,###,##0.0000"));
							}
						} else if (Grid1.Col == 14) {
							Grid1.set_TextMatrix(Grid1.Row, 13, GrpRt3.ToString("###,###,##0.0000"));
						}
					} else if ((ResetPayRte == 0) && (GrpRt3 > ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[10].Text)) && (Mnu_UseHighRate.Checked)) {
						if (Grid1.Col == 13) {
							Text2.Text = GrpRt3.ToString("###,###,##0.0000");
							if (!Mnu_AutofilPay.Checked) {
								ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, GrpRt3.ToString("###,###,##0.0000"));
							}
						} else if (Grid1.Col == 14) {
							Grid1.set_TextMatrix(Grid1.Row, 13, GrpRt3.ToString("###,###,##0.0000"));
						}
					} else if (Grid1.Col == 13) {
						Text2.Text = Text1[10].Text;
						if (!Mnu_AutofilPay.Checked) {
							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2,
							Text2, Grid1, Text1[10].Text);
						}
					} else if (Grid1.Col == 14) {
						Grid1.set_TextMatrix(Grid1.Row, 13, Text1[10].Text);
					}
					break;
			}
		}


		/// <summary>
		/// When the number in Text1[4] differs from LstChk, stamps it as trnnum on the jobcst and
		/// eqpcst rows whose payrec is RcdNbr, all inside the caller's transaction.
		/// </summary>
		private void UpdateCostRecordsCheckNum(Transaction transaction, string LstChk, decimal RcdNbr, int Sts)
		{
			int ResetCstChk = 0;
			string UpdtChk = string.Empty;
			string SqlStg = string.Empty;

			var t = transaction;

			UpdtChk = Text1[4].Text;

			if (UpdtChk != LstChk) {
				SqlStg = "Select recnum from jobcst where payrec = " + RcdNbr.ToString();
				ResetCstChk = MiddleMan.Dbs_Upd_Qry(t, SqlStg, "trnnum", UpdtChk);

				UpdtChk = Text1[4].Text;

				SqlStg = "Select recnum from eqpcst where payrec = " + RcdNbr.ToString();
				ResetCstChk = MiddleMan.Dbs_Upd_Qry(t, SqlStg, "trnnum", UpdtChk);

				UpdtChk = Text1[4].Text;
				// The matching lgrtrn row, keyed by the numeric value of Text1[31], is only
				// updated when Sts is above 2, Text1[31] is not empty and the number is not
				// "0000".
				if ((Sts > 2) && (Text1[31].Text.Length > 0) && (UpdtChk != "0000")) {
					MiddleMan.IsUpdatedField(t, "lgrtrn", "trnnum", UpdtChk, MBString.Str_Num_Val(Text1[31].Text).ToString(), "lgrrec", false);
				}
			}
		}


		/// <summary>
		/// Runs once from the Load handler; a second call would attach every button handler again,
		/// so each click would fire twice.
		/// </summary>
		void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);// // (TFS: 373603)
			// The user-defined fields button is placed ahead of btnAttachments before the loops
			// below, so it gets Btn_Cmd_Click like every other command button.
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore);
			foreach (ToolStripItem tsitem in mbToolBar1.toolStrip_DataControl.Items) {
				if (tsitem is ToolStripButton) {
					tsitem.Click += this.Btn_Dta_Click;
				}
			}

			foreach (ToolStripItem tsitem in mbToolBar1.toolStrip_CommandButtons.Items) {
				if (tsitem is ToolStripButton) {
					tsitem.Click += this.Btn_Cmd_Click;
					tsitem.MouseEnter += this.Btn_Cmd_MouseEnter;
					tsitem.MouseLeave += this.Btn_Cmd_MouseLeave;
				}
			}
		}

		/// <summary>
		/// Moves focus on with Frm_Nxt_Tab, then routes the button by its Name to the matching menu
		/// handler; btnNew calls New_Rcd directly and unknown names do nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			if (!skipBtnCmd) {
				switch (((ToolStripButton)eventSender).Name) {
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
					case "btnPrint":
						this.Mnu_Print_Click(Mnu_Print, eventArgs);
						break;

				}
				// On a bolted custom-field entry screen skipBtnCmd is set after the first command,
				// so later clicks are ignored while it stays true.
				if (_udfMan.IsBoltedEntryScreen) {
					skipBtnCmd = true;
				}
			}
		}
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// LstFcs is -1 while the pointer is over a command button and back to 0 when it
			// leaves; the Btn_Wnd and Btn_Sht mouse handlers below follow the same rule.
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		/// <summary>
		/// Moves to the first, previous, next or last payrec record, or one picked from a lookup
		/// window, after settling any unsaved changes.
		/// </summary>
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
				decimal RcdNbr = 0;

				// Result 2 abandons the move; 6 saves and abandons if changes remain; 7 clears
				// Changes and the custom-field flag before Mnu_New_Click so no second prompt
				// appears.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged())) {
					case 2:
						return;
					case 6:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0) {
							return;
						}
						break;
					case 7:
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}

				// The data buttons are disabled while the move runs and re-enabled after the
				// connection is disposed; the early returns above happen before they are disabled.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

				switch (((ToolStripButton)eventSender).Name) {
					case "btnFirst":
						RcdNbr = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						// Previous and next move relative to LstRcd, the record currently shown.
						RcdNbr = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						RcdNbr = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNbr = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNbr = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				// A zero result, from no record or an unmatched button name, leaves the current
				// record displayed; otherwise field-history mode is turned off before Dsp_Rcd
				// shows the new record.
				if (RcdNbr > 0) {
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, RcdNbr);
				}
			}

			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
			if (!ImportantNotes.Visible) {
				FormManager.Frm_Nxt_Tab(this);
			}
		}
		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The button's position in Btn_Gtx picks the grid: 1 opens a lookup for the current
			// Grid1 cell, 2 for Grid2.
			int Index = Array.IndexOf<System.Object>(Btn_Gtx, eventSender);
			switch (Index) {
				case 1:
					// The GlobalConstants window settings must be set before Grd_Wnd, which opens
					// the lookup with them.
					switch (Grid1.Col) {
						case 4:
							// // Cost Code Window - Cannot have blanks
							GlobalConstants.WndSql = "";
							GlobalConstants.WndTbl = "srvinv";
							GlobalConstants.WndSrc = 1;
							break;
						case 9:
							// // Cost Category Window - Cannot have Blanks
							GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
							GlobalConstants.WndSrc = 1;
							break;
						default:
							GlobalConstants.WndSql = "";
							GlobalConstants.WndSrc = 0;
							break;
					}
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 2:
					// // Timecard Deduction Codes
					GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
					break;
			}
		}
		/// <summary>
		/// Only acts on tab 1 when Grid2 is in picklist mode; shows the Lookup over payded with
		/// pick-all allowed and writes every chosen deduction code into Grid2 from the current row
		/// down.
		/// </summary>
		private void Pck_Lst()
		{
			int WrkTyp = 0;
			string DedClc = string.Empty;
			string ChkAtt = string.Empty;

			if ((SSTab1.SelectedIndex == 1) && (Grid2.Picklist)) {
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
					GlobalConstants.WndSql = "";
					GlobalConstants.WndTbl = "payded";
					GlobalConstants.PckLst = -1;

					using (Lookup lookup = new Lookup()) {
						lookup.Mnu_PickAll.Visible = true;
						lookup.ShowDialog(this);
					}

					// DlgTxt holds the picked codes comma-separated; each pass removes one through
					// the ref argument, so "3,7" fills one row for 3 and the next for 7, and the
					// loop ends when it is empty.
					while (GlobalConstants.DlgTxt.Length > 0) {
						// // Insert the Ded Cde in place
						DedClc = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgTxt, ",").Trim();

						ChkAtt = MiddleMan.GetField(connection, "payded", "clcnme", DedClc, "recnum");
						Grid2.set_TextMatrix(Grid2.Row, 1, DedClc + " - " + ChkAtt);
						WrkTyp = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "clctyp", DedClc, "recnum"));
						// Calculation types 1 to 5 get a text label in column 2; any other type
						// leaves column 2 as it was.
						switch (WrkTyp) {
							case 1:
								// // Deduct Fr Emp
								Grid2.set_TextMatrix(Grid2.Row, 2, "1 - Deduct from Employee");
								break;
							case 2:
								Grid2.set_TextMatrix(Grid2.Row, 2, "2 - Add to Gross");
								break;
							case 3:
								Grid2.set_TextMatrix(Grid2.Row, 2, "3 - Employer Cost");
								break;
							case 4:
								Grid2.set_TextMatrix(Grid2.Row, 2, "4 - Add/Deduct");
								break;
							case 5:
								Grid2.set_TextMatrix(Grid2.Row, 2, "5 - Accrue Hours");
								break;
						}
						Grid2.set_TextMatrix(Grid2.Row, 4, "Yes");
						// A row is added when the last row is filled, so the Row++ that follows
						// always lands on an existing row.
						if (Grid2.Row == Grid2.Rows - 1) {
							Grid2.Rows++;
						}
						Grid2.Row++;
					}

					GridManager.Grd_Ren(Grid2, 1);
					GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3);
				}
			}
		}

		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] _vbxArray_Text1 = Text1;
			System.Object[] _vbxArray_Btn_Sht = Btn_Sht;
			// The clicked button's position in Btn_Sht picks the Text1 box at the same index.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(_vbxArray_Text1[Array.IndexOf<System.Object>(_vbxArray_Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Leaving a Btn_Sht button sets LstFcs to -1, not 0 as the MouseLeave handlers do.
			LstFcs = -1;
		}
		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Positions 1 to 5 in Btn_View map to the view menu handlers; the clicked button is
			// then disabled and re-enabled.
			int Index = Array.IndexOf<System.Object>(Btn_View, eventSender);

			switch (Index) {
				case 1:
					Mnu_GoToTrans_Click(Mnu_GoToTrans, eventArgs);
					break;
				case 2:
					Mnu_TaxDetail_Click(Mnu_TaxDetail, eventArgs);
					break;
				case 3:
					Mnu_PaygroupDetails_Click(Mnu_PaygroupDetails, eventArgs);
					break;
				case 4:
					Mnu_WorkCompDetails_Click(Mnu_WorkCompDetails, eventArgs);
					break;
				case 5:
					Mnu_StateSickHoursSummary_Click(Mnu_StateSickHoursSummary, eventArgs);
					break;
			}

			Btn_View[Array.IndexOf<System.Object>(Btn_View, eventSender)].Enabled = false;
			Btn_View[Array.IndexOf<System.Object>(Btn_View, eventSender)].Enabled = true;
		}

		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			System.Object[] _vbxArray_Btn_Wnd = Btn_Wnd;
			// Button 1 sets EmpWnd before the lookup; every button then opens the lookup for the
			// Text1 box at its own index.
			if (Array.IndexOf<System.Object>(_vbxArray_Btn_Wnd, eventSender) == 1) {
				EmpWnd = -1;
			}

			VbxTextBox[] _vbxArray_Text1 = Text1;
			_vbxArray_Btn_Wnd = Btn_Wnd;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(_vbxArray_Text1[Array.IndexOf<System.Object>(_vbxArray_Btn_Wnd, eventSender)], ref Changes);
		}
		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}
		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}
		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		private void DirDepos_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Any click on the direct deposit box marks the record as changed.
			Changes = -1;
		}

		private void DirDepos_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(DirDepos);
		}

		private void DirDepos_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// In field-history mode F12 on a box with history opens its history, and every key is
			// swallowed so the value cannot be edited.
			if (IsShowingFieldHistory) {
				if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12) {
					VbxCheckBox textBox = ((VbxCheckBox)eventSender);
					RecordHistory.ShowFieldHistory(headerHistories, textBox.DataField, "Payroll Record", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Chk_Dwn(DirDepos, KeyCode);

			if (IsShowingSecurity) {
				FormManager.UpdateSecurityIndicator(DirDepos);
			}
		}

		private void DirDepos_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Cmb_Prs may change the key or set it to 0; 0 marks the key handled, and KeyChar
			// is set back from whatever value it returns.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Frm5_2_2_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// SkipActivate set to -1 makes the next activation do nothing but clear the flag.
			if (GlobalConstants.SkipActivate == -1) {
				GlobalConstants.SkipActivate = 0;
			} else {
				Frm5_2_2 currentFrm1 = this;
				{
					Control activeControl = this.ActiveControl;
					if (activeControl is MBGrid) {
						// // (TFS: 424605)
						GridManager.Grd_Gfc(activeControl as MBGrid);
					}
					// The custom-field screen is shown again once, only when the form is not
					// maximized and has custom-field data.
					if (currentFrm1.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry) {
						_udfMan.RedisplayCustomFieldEntry = false;
						ShowCustomFieldsScreen(false, true);
					}
				}
			}
		}

		private void Frm5_2_2_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			string PrgChk = string.Empty;
			string PrgCde = string.Empty;

			// Redraw stays off during setup and is turned back on near the end of Load.
			Grid1.Redraw = false;          // // Turn off the Redraw

			PayRecCmb[0].Items.Add("1 - Regular");
			PayRecCmb[0].Items.Add("2 - Bonus");
			PayRecCmb[0].Items.Add("3 - Hand Computed");
			PayRecCmb[0].Items.Add("4 - Startup");
			PayRecCmb[0].Items.Add("5 - Advance");
			PayRecCmb[0].Items.Add("6 - Third Party");
			// Type 7 is offered only in the Premium edition.
			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Premium) {
				PayRecCmb[0].Items.Add("7 - Retiring Allowance");
			}

			Grid2.Tag = "tmcddd.clcnum,mscfld.clctyp,tmcddd.amount,tmcddd.ovrrid,tmcddd.ytdamt";

			// ThsFle must be set before ConfigureToolBar, Frm_Frm_Lod and _udfMan.Populate.
			ThsFle = "payrec";
			formBasicCaption = this.Text;

			ConfigureToolBar();
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);
			this._udfMan.IsBoltedEntryScreen = ZalriRix.MasterBuilder.UIManagement.FormManager.IsDockingCustomFieldEntryScreen(this._udfMan.UDFTable);//(TFS: 353535)

			panel1.Height = Frame_Total[0].Top;
			panel2.Height = Frame_Total[1].Top;
			this.ImportantNotes.SetFonts();

			FrmSave = GlobalConstants.PmSave;
			FrmVoid = GlobalConstants.PmVoid;

			// Supervisors keep the View menu with both history items disabled; for every other
			// user the whole View menu is removed.
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr)) {
				this.Mnu_ViewRecordHistory.Enabled = false;
				this.Mnu_ViewFieldHistory.Enabled = false;
			} else {
				this.MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			Text1[11].BackColor = Text1[11].FindForm().BackColor;
			Text1[11].ReadOnly = true;

			// // Disable the Delete Button
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);

			// // Disable the view buttons
			Btn_View[1].Enabled = false;
			Btn_View[2].Enabled = false;
			Btn_View[3].Enabled = false;
			Btn_View[4].Enabled = false;

			// // Disable the View Menus
			Mnu_GoToTrans.Enabled = false;
			Mnu_TaxDetail.Enabled = false;
			Mnu_PaygroupDetails.Enabled = false;
			Mnu_WorkCompDetails.Enabled = false;

			Mnu_Delete.Enabled = false;
			Mnu_EquipCosts.Enabled = false;
			Mnu_JobCosts.Enabled = false;

			PrgChk = "VerifyCostCodes";
			// Preference keys are padded to 150 characters and matched on dtanme in MscTbl; this
			// key and the next two are also uppercased.
			PrgChk = MBString.Str_Pad_Wrd(PrgChk, 150, false).ToUpper();

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
				PrgCde = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", PrgChk, "dtanme");
				if (PrgCde == "") {
					PrgCde = "False";
				}
				// An empty value reads as "False". "true" and "false" match in any case; any other
				// text is parsed as a number, so "-1" is true and "0" false, and non-numeric text
				// makes double.Parse throw.
				Mnu_VerifyCostCode.Checked = (PrgCde.ToLower().Equals("true") ? true : (!PrgCde.ToLower().Equals("false") ? Convert.ToBoolean(double.Parse(PrgCde)) : false));
				if (!Security.IsCurrentUserSupervisor) {
					Mnu_VerifyCostCode.Enabled = false;
				}

				PrgChk = "AutofilPay";
				PrgChk = MBString.Str_Pad_Wrd(PrgChk, 150, false).ToUpper();
				PrgCde = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", PrgChk, "dtanme");
				if (PrgCde == "") {
					PrgCde = "False";
				}
				Mnu_AutofilPay.Checked = (PrgCde.ToLower().Equals("true") ? true : (!PrgCde.ToLower().Equals("false") ? Convert.ToBoolean(double.Parse(PrgCde)) : false));
				// Supervisors get the autofill menu enabled; for others its Enabled state is left
				// as it was.
				if (Security.IsCurrentUserSupervisor) {
					Mnu_AutofilPay.Enabled = true;
				}

				PrgChk = "M5M2M2UseHigh";
				PrgChk = MBString.Str_Pad_Wrd(PrgChk, 150, false).ToUpper();
				PrgCde = MiddleMan.GetField(connection, "MscTbl", "DtaLin", PrgChk, "dtanme");
				if (PrgCde == "") {
					PrgCde = "False";
				}
				Mnu_UseHighRate.Checked = (PrgCde.ToLower().Equals("true") ? true : (!PrgCde.ToLower().Equals("false") ? Convert.ToBoolean(double.Parse(PrgCde)) : false));

				PrgChk = "M5M2M2EmpLocaleDefault";
				PrgChk = MBString.Str_Pad_Wrd(PrgChk, 150, false).ToUpper();
				PrgCde = MiddleMan.GetField(connection, "MscTbl", "DtaLin", PrgChk, "dtanme");

				// Only the exact text "ResidenceLocale" sets useEmpResLocale; anything else,
				// including empty, leaves it unchanged.
				if (PrgCde == "ResidenceLocale") {
					useEmpResLocale = true;
				}

				// This preference is per user, with the user number in the key, and is read from
				// MscDta instead of MscTbl.
				PrgChk = "SkipSalaryInNextRec" + System.Convert.ToString(GlobalConstants.CurUsr);
				PrgChk = MBString.Str_Pad_Wrd(PrgChk, 150, false);
				PrgCde = MiddleMan.GetField(connection, "MscDta", "DtaLin", PrgChk, "dtanme");
				if (PrgCde == "") {
					PrgCde = "False";
				}

				Mnu_SkipSalariedInNextRecordDefault.Checked = (PrgCde.ToLower().Equals("true") ? true : (!PrgCde.ToLower().Equals("false") ? Convert.ToBoolean(double.Parse(PrgCde)) : false));

				// //default Hour Cost site preferences
				PrgChk = MBString.Str_Pad_Wrd("DefaultOvertime", 150, false);
				PrgCde = MiddleMan.GetField(connection, "MscTbl", "DtaLin", PrgChk, "dtanme");
				if (PrgCde == "") {
					PrgCde = "False";
				}
				Mnu_DefaultOvertime.Checked = (PrgCde.ToLower().Equals("true") ? true : (!PrgCde.ToLower().Equals("false") ? Convert.ToBoolean(double.Parse(PrgCde)) : false));

				CurrentPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
				ShowPayTypeTotalLabels(connection);
			}


			SSTab1.SelectedIndex = 0;

			Btn_Gtx[1].Visible = false;          // // Only shows in Payroll Preferences Cost Tab
			Grid1.Redraw = true;
			Grid2.Redraw = true;

			lblVacationBalance.Text = String.Empty;
			lblVacationBalance.Visible = false;

			Grid1.set_ColAlignment(11, 0);//Align_Lft
			// Columns are only resized if wider than 40, and widths are scaled for DPI: 85 at a
			// factor of 1.5 gives 127.
			if (Grid1.get_ColWidth(11) > 40) {
				Grid1.set_ColWidth(11, (int) (85 * GlobalConstants.dpiFactor));
			}
			if (Grid1.get_ColWidth(2) > 40) {
				Grid1.set_ColWidth(2, (int) (80 * GlobalConstants.dpiFactor));
			}

			// The starting width of Grid2 column 4 is saved in OvrRidWdth.
			OvrRidWdth = Grid2.get_ColWidth(4);

			foreach (ToolStripMenuItem tsmItem in MainMenu1.Items) {
				this.AddMenuItemHandlers(tsmItem);
			}

			// Reset last so that setting up controls during load does not count as an unsaved
			// edit.
			Changes = 0;
			StatusBar1.Items[1].Text = string.Empty;

			this.WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
		}

		private void Frm5_2_2_FormClosing(System.Object eventSender, FormClosingEventArgs eventArgs)
		{
			// Only user, Task Manager and Windows shutdown closes ask about changes; other close
			// reasons skip the prompt.
			switch (eventArgs.CloseReason) {
				case CloseReason.WindowsShutDown:
				case CloseReason.TaskManagerClosing:
				case CloseReason.UserClosing:
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged())) {
						case 2:
							eventArgs.Cancel = true;
							break;
						// A save that leaves changes in place cancels the close; result 7 falls
						// through and the form closes without saving.
						case 6:
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (IsRecordChanged() != 0) {
								eventArgs.Cancel = true;
							}
							break;
					}
					break;
			}
		}
	}
}
