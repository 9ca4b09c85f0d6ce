/*
 * Event handlers for a grid form whose rows can be marked "Include" in column 3. Load builds the
 * grid from the field list in Grid1.Tag, places the controls and resets Changes. Key, mouse and
 * menu handlers pass edits to the shared GridManager routines, then fix up the column 3 marks. Row
 * and column changes enable buttons and reset or prefill cells using account data looked up by the
 * number in column 11. Changes is set to -1 on edits and back to 0 on load, new or save, and both
 * the close and exit paths use it to decide whether to prompt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.BusinessLogicForTheUI;
using ZalriRix.MasterBuilder.BusinessLogicForTheUI.Controls;
using ZalriRix.MasterBuilder.BusinessLogicForTheUI.Controls.General;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using System.Reflection;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_7
		: CodePort.Controls.VbxForm
	{
		#region Event Handlers

		#region Form

		#region Load
		private void Frm4_7_7_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Redraw stays off until ConfigureForm has run, so the grid is not repainted for each
			// setup step.
			Grid1.Redraw = false;
			// The tag is one comma-separated list of 22 table.field entries. The trailing commas
			// on the first two pieces keep the joined string a single list.
			Grid1.Tag = "mscfld.ccdisu,mscfld.crdsub,mscfld.ccdinc,mscfld.ccdtrn,mscfld.ccddsc,mscfld.payee_,mscfld.ccdchg,";
			Grid1.Tag += "mscfld.ccdcrd,mscfld.pstdte,mscfld.ccdnte,mscfld.ccdact,mscfld.ccdsub,mscfld.ccdtxc,mscfld.ccdjob,mscfld.ccdphs,mscfld.ccdwrk,mscfld.ccjcde,";
			Grid1.Tag += "mscfld.ccjtyp,mscfld.ccdeqp,mscfld.ccecde,mscfld.ccetyp,lgrtrn.trnhsh";
			FrmSave = GlobalConstants.PmSave;
			ThsFle = "mscfld";
			formBasicCaption = Text;
			ConfigureToolBar();
			otherGridControls = new List<Control>() { Btn_Grd[12], Btn_Grd[13] };


			// Frm_Frm_Lod takes Changes by reference and is passed ThsFle, so both must be
			// assigned before this call.
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			// Move this button to the far right edge of the form.

			Btn_Grd[13].Left = Grid1.Width - Btn_Grd[13].Width - (int)(12 * GlobalConstants.dpiFactor) + 1;
			// Btn_Grd[13]'s right edge sits 12*dpiFactor-1 pixels inside the grid's right edge,
			// and Btn_Grd[12] goes 4*dpiFactor further left. For example, with dpiFactor 1.5, grid
			// width 800 and 80-pixel buttons: 800-80-18+1 = 703, then 703-80-6 = 617.
			Btn_Grd[12].Left = Btn_Grd[13].Left - Btn_Grd[12].Width - (int)(4 * GlobalConstants.dpiFactor);
			// The checkbox is left-aligned with Btn_Grd[12], so it follows that button's
			// DPI-scaled position.
			chk_PeriodFromPostedDate.Left = Btn_Grd[12].Left;


			if (GlobalConstants.UsePeriodSetFromDate)
			{
				chk_PeriodFromPostedDate.Checked = true;
			}

			// Only allow supervisors to change the grid of fields that appears on this form.
			if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				// Removing the menu by key means it is absent for non-supervisors, rather than
				// merely disabled.
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			FrmSave = GlobalConstants.PmSave;
			FrmVoid = GlobalConstants.PmVoid;
			FrmPrd = GlobalConstants.PmPrd;
			ConfigureForm();
			Grid1.Redraw = true;
			FormManager.PopulateCardIssuerCombo(cmbCardIssuer);
			// Changes is reset after the combo is filled, so population done during load is not
			// treated as an unsaved edit.
			Changes = 0;
			StatusBar1.Items[1].Text = string.Empty;
			WindowState = FormManager.GetDefaultWindowState(this);
		}
		#endregion // Load

		private void Frm4_7_7_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			// Cancel is kept as an int so the switch below can set it, and it is written back to
			// eventArgs only at the end.
			int Cancel = eventArgs.Cancel ? 1 : 0;
			CloseReason UnloadMode = eventArgs.CloseReason;

			switch (UnloadMode)
			{
				// Only these three close reasons can show the prompt; any other reason closes
				// without asking.
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					// A prompt appears only when there are unsaved edits (Changes == -1) and
					// HasIncludedRows also returns true.
					if (Changes == -1 && HasIncludedRows())
					{
						switch (FormManager.Frm_Ext_Msg(Changes))
						{
							// A result of 2 cancels the close. A result of 6 saves first, and the
							// close is still cancelled if Changes is not back to 0 afterwards,
							// which means the save did not complete. Any other result closes
							// without saving.
							case 2:
								Cancel = 1;
								break;
							case 6:
								Mnu_Save_Click(Mnu_Save, eventArgs);
								if (Changes != 0)
								{
									Cancel = 1;
								}
								break;
						}
					}
					break;
			}
			eventArgs.Cancel = Cancel != 0;
		}
		#endregion // Form

		#region Control

		private void Frm4_7_7_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Resize can fire while the designer code is still creating controls, before the grid
			// and its helpers exist.
			if (isInitializingComponent)
			{
				return;
			}
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;
			CompressTheForm();
		}

		private void CompressTheForm()
		{
			// The width lost from the design width is shared equally among three columns of
			// controls, using integer division. For example, 1200 - 1050 = 150 gives 50 per
			// column, while a loss of 100 gives 33. If the form is wider than its design width the
			// value is negative, and the controls grow.
			int widthReduction = formDesignWidth - Width;
			int columnCount = 3;
			int reductionPerColumn = widthReduction / columnCount;
			cmbCardIssuer.Width = comboBoxDesignWidth - reductionPerColumn;
			Btn_AddDetailedReceipt.Width = cmbCardIssuer.Width;
			// The dropdown button is placed flush against the combo's new right edge, so it moves
			// whenever the combo shrinks.
			_Cmb_Lst_3.Left = cmbCardIssuer.Left + cmbCardIssuer.Width;
			Text1[1].Width = textBoxDesignWidth - reductionPerColumn;
			Btn_DisplayItems.Width = Text1[1].Width;
			Btn_Remove.Width = Btn_DisplayItems.Width;
			// Column two starts after the combo, its dropdown button and a fixed gap, so the panel
			// follows the shrunken first column.
			int columnTwoLeft = cmbCardIssuer.Left + cmbCardIssuer.Width + _Cmb_Lst_3.Width + spaceBeforeColumnTwoFrame;
			pnl_BankFeeds.Left = columnTwoLeft;
			pnl_BankFeeds.Width = Text1[1].Width + Text1[1].Left + _Btn_Wnd_0.Width;
		}
		#endregion // Control

		#region Grid

		#region ColResize
		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
		#endregion // ColResize

		#region ColumnHeaderDblClick
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool Sort = false;
			// Grd_Srt is given false, and Sort receives the routine's result, which is not used
			// here. The multi-selection is then cleared and the headers repainted so no stale
			// highlight remains after rows are reordered.
			GridManager.Grd_Srt(Grid1, false, ref Sort);
			Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}
		#endregion Grid ColumnHeaderDblClick

		#region DblClick

		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Column 3 toggles the "Include" mark. Double-clicking any other column is passed to
			// Grd_Dbc.
			if (Grid1.Col == 3)
			{
				if (Grid1.get_TextMatrix(Grid1.Row, 3) == "Include")
				{
					// Clearing a mark is always allowed and does not set Changes.
					Grid1.set_TextMatrix(Grid1.Row, 3, "");
				}
				else
				{
					bool includeStatus = false;
					int numberOfHeaderRows = GridManager.Fnd_Lst(Grid1);
					decimal amountDecimalValue = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
					decimal totalAmountInFeedAmounts = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2));
					// A mark is set only if Fnd_Lst returns above zero and both column 1 and
					// column 2 parse to values above zero. For example, a row whose column 2 is
					// blank or 0 stays unmarked.
					includeStatus = ((numberOfHeaderRows > 0) && (amountDecimalValue > decimal.Zero) && (totalAmountInFeedAmounts > decimal.Zero));
					if (includeStatus)
					{
						Grid1.set_TextMatrix(Grid1.Row, 3, "Include");
                        Changes = -1;
                    }
				}
				// SetGridCheckMark is applied to this single row in either case, so its display
				// matches the new text.
				SetGridCheckMark(3, Grid1.Row, Grid1.Row);
			}
			else
			{
				GridManager.Grd_Dbc(Grid1, Text2);
			}
		}
		#endregion // DblClick

		#region EnterCell
		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// EntDta records the cell text on entry. GridManager's key and popup routines use it
			// as the value before editing.
			EntDta = Grid1.CtlText;
            if (Btn_DisplayItems.Enabled)
            {
                // Btn_Remove is enabled only when column 22 holds a value. It is changed only
                // while Btn_DisplayItems is enabled, and otherwise keeps its current state.
                string variant = Grid1.get_TextMatrix(Grid1.Row, 22);
                Btn_Remove.Enabled = !string.IsNullOrEmpty(variant);
            }
        }
		#endregion // EnterCell

		#region Enter
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.WndSql = "";
			GridManager.Grd_Gfc(Grid1);
		}
		#endregion // Enter

		#region KeyDownEvent
		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// Keys is an int-based enum, so GetHashCode yields the numeric key code. The KeyCode
			// property already has the modifier bits removed.
			int KeyCode = eventArgs.KeyCode. GetHashCode();
			int Shift = CodePort.EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers);
			int Cancel = 0;
			bool checkmarkCopied = false;
			bool blankItemDetailSelected = false;
			int originalRowSelected = 0;
			int originalRow = 0;
			if (Grid1.Col == 15)
			{
				// For these key codes in column 15, the job number in column 14 is published
				// through JobAct and WndSql before GridManager handles the key. A value of zero
				// stops here with a message.
				if (KeyCode == 4 || KeyCode == 5 || KeyCode == 6 || KeyCode == 115 || KeyCode == 116 || KeyCode == 117 || KeyCode == 120)
				{
					GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)).ToString();
					if(GlobalConstants.JobAct == "0")
					{
						MBMessageBox.mbMsgBox("You need to enter a job on this line to display phases.");
						return;
					}
					GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)).ToString();
					GlobalConstants.WndSrc = 1;
				}
			}
			// Added the next three variable declarations to resolve issue ...
			// (1) #ctc-1161# - Fix issue with V, Ctrl+V (VbKeyV) pasting incorrect bank receipt amount onto Bank Feed screen (4.7.7)
			// (2) #ctc-1162# - Fix issue with X, Ctrl+X, Delete removing check marks after setting receipt amounts to zero (4.7.7)
			checkmarkCopied = ((KeyCode == (Int32)Keys.V) && (Shift == 2) && (Grid1.Col == 3 || Grid1.ColSel == 3));
			// Both flags and the original row range are captured before Grd_Dwn runs, because that
			// routine may move the current cell and the selection. Shift == 2 is Ctrl alone in the
			// VB6 modifier scheme used by the translator.
			blankItemDetailSelected = (((KeyCode == (Int32)Keys.Delete) || (KeyCode == (Int32)Keys.X && Shift == 2)) && (Grid1.Col == 2 || Grid1.ColSel == 2));
			originalRowSelected = Grid1.RowSel;
			originalRow = Grid1.Row;
			GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
			GridManager.Grd_Dwn(ref Cancel, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

			if (blankItemDetailSelected)
			{
				// Row and RowSel can be in either order depending on the direction of the
				// selection. Both branches clear the column 3 marks across the same inclusive
				// range.
				if (originalRowSelected >= originalRow)
				{
					for (int removeChecksIndex = originalRow; removeChecksIndex <= originalRowSelected; removeChecksIndex++)
					{
						Grid1.set_TextMatrix(removeChecksIndex, 3, "");
					}
				}
				else
				{
					for (int removeChecksIndex = originalRowSelected; removeChecksIndex <= originalRow; removeChecksIndex++)
					{
						Grid1.set_TextMatrix(removeChecksIndex, 3, "");
					}
				}
            }
			// After a paste into column 3, any row from 1 through Fnd_Lst whose column 2 is zero
			// or blank loses its mark. This keeps the same rule that double-click enforces.
			if (checkmarkCopied)
			{
				originalRow = 1;
				for (; originalRow <= GridManager.Fnd_Lst(Grid1);)
				{
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(originalRow, 2)) == decimal.Zero)
					{
						Grid1.set_TextMatrix(originalRow, 3, "");
					}
					originalRow = originalRow + 1;
				}
			}
			if (checkmarkCopied || blankItemDetailSelected)
			{
				// Check marks are redrawn for rows 1 through Rows-1, because the paste or clear
				// may have touched rows outside the selection.
				SetGridCheckMark(3, 1, Grid1.Rows - 1);
			}
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Grid1);
			}
		}
		#endregion // KeyDownEvent

		#region KeyPressEvent
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			if (Grid1.Col == 3)
			{
				// In column 3, typed keys reach Grd_Prs only when exactly one cell is selected. A
				// key typed with a multi-cell selection there is ignored.
				if (Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
				{
					GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
				}
			}
			else
			{
				GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
			}
		}
		#endregion // KeyPressEvent

		#region LeaveCell
		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}
		#endregion // LeaveCell

		#region Leave
		//VB6 Parameter signatures are not supported for Leave events 
		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// otherGridControls holds the two grid buttons created in Load, so Grd_Lfc can take
			// them into account when focus leaves the grid.
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1], otherGridControls);
		}
		#endregion // Leave

		#region MouseDownEvent
		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MouseUp(Object sender, MouseEventArgs e)
		{
			// ColSel is clamped to 21, so a mouse selection never extends into column 22 or
			// beyond.
			if (Grid1.ColSel >= 22)
			{
				Grid1.ColSel = 21;
			}
		}

		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}
		#endregion // MouseDownEvent

		#region RowColChange
		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
            // While Btn_DisplayItems is disabled, selecting down column 2 or 3 fills any blank
            // column 1 cells in the range with the current card issuer text. Cells that already
            // hold a value are left as they are.
            if (!(Btn_DisplayItems.Enabled))
            {
                if (Grid1.Col == 2 || Grid1.Col == 3)
                {
                    if (Grid1.Col == Grid1.ColSel)
                    {
                        if (Grid1.RowSel >= Grid1.Row)
                        {
                            for (int selectedRow = Grid1.Row; selectedRow <= Grid1.RowSel; selectedRow++)
                            {
                                if (string.IsNullOrEmpty(Grid1.get_TextMatrix(selectedRow, 1)))
                                {
                                    Grid1.set_TextMatrix(selectedRow, 1, cmbCardIssuer.Text);
                                }
                            }
                        }
                        else
                        {
                            for (int selectedRow = Grid1.RowSel; selectedRow <= Grid1.Row; selectedRow++)
                            {
                                if (string.IsNullOrEmpty(Grid1.get_TextMatrix(selectedRow, 1)))
                                {
                                    Grid1.set_TextMatrix(selectedRow, 1, cmbCardIssuer.Text);
                                }
                            }
                        }
                    }
                }
            }
            // The button requires both column 1 and column 2 to be filled. Its caption names the
            // row, for example "Add Detailed Receipt for Row# 5".
            Btn_AddDetailedReceipt.Enabled = !string.IsNullOrEmpty(Grid1.get_TextMatrix(Grid1.Row, 1)) && !string.IsNullOrEmpty(Grid1.get_TextMatrix(Grid1.Row, 2));
            if (Btn_AddDetailedReceipt.Enabled)
            {
                Btn_AddDetailedReceipt.Text = "Add Detailed Receipt for Row# " + Grid1.Row.ToString();
            }
            else
            {
                Btn_AddDetailedReceipt.Text = "Add Detailed Receipt";
            }
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
			// When Redraw is off, as during bulk updates, the status sum, property reset and
			// database lookups are all skipped.
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                if (Btn_DisplayItems.Enabled && string.IsNullOrEmpty(Grid1.get_TextMatrix(Grid1.Row, 22)))
                {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                }
                else
                {
                    // JobAct is updated only when column 14 is non-blank, so a blank row keeps the
                    // previous job.
                    if (!(Grid1.get_TextMatrix(Grid1.Row, 14) == ""))
                    {
                        GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)).ToString();
                    }
                    // One connection serves every lookup in this switch and is disposed when the
                    // block ends.
                    using(Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						decimal lngSubJob = 0;
						switch (Grid1.Col)
						{
							case 7: 
							case 8: 
							case 9: 
								if (Btn_DisplayItems.Enabled)
								{
									GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
								}
								break;
							case 14: 
							case 15: 
							case 16: 
							case 17: 
							case 18: 
								// The number in column 11 is used as the lgract recnum. A value of
								// zero or blank resets the cell properties instead of running a
								// lookup.
								lngSubJob = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
								if (lngSubJob > 0)
								{
									string lsFld = DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp,csttyp", lngSubJob.ToString(), "recnum");
									// The two requested fields come back separated by tabs and are
									// read in the order they were asked for: acttyp, then csttyp.
									int liActTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lsFld, "\t"));
									int liCstTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lsFld, "\t"));

									switch (liActTyp)
									{
										// Only account types 3 and 13 keep these columns editable.
										// For these types a blank column 18 is prefilled with the
										// cost type, for example "4 - " followed by its typnme.
										case 3: 
										case 13: 
											if (Grid1.Col == 18 && liCstTyp > 0 && Grid1.get_TextMatrix(Grid1.Row, 18) == "")
											{
												string defaultTypeComboText = liCstTyp + @" - " + DataAccess.MiddleMan.GetField(connection, "csttyp", "typnme", liCstTyp.ToString(), "recnum");
												GridManager.Grd_Dft(2, Text2, Grid1, defaultTypeComboText);
											}
											break;
										default: 
											GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
											break;
									}
								}
								else
								{
									GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
								}
								break;
							case 19: 
							case 20: 
							case 21: 
								lngSubJob = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
								if (lngSubJob > 0)
								{
									string lsFld = DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp,csttyp", lngSubJob.ToString(), "recnum");
									int liActTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lsFld, "\t"));
									int liCstTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lsFld, "\t"));
									// Any account type other than 14 resets the properties. The
									// column 21 default below is still applied even when that
									// reset has run.
									if (liActTyp != 14)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
									}
									if (Grid1.Col == 21 && liCstTyp > 0 && Grid1.get_TextMatrix(Grid1.Row, 21) == "")
									{
										string defaultTypeComboText = liCstTyp + @" - " + DataAccess.MiddleMan.GetField(connection, "csttyp", "typnme", liCstTyp.ToString(), "recnum");
										GridManager.Grd_Dft(2, Text2, Grid1, defaultTypeComboText);
									}
								}
								else
								{
									GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
								}
								break;
						}
					}
                }
            }
		}
		#endregion // RowColChange

		#region Scroll
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}
		#endregion // Scroll

		#endregion // Grid

		#region MenuItem

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The help manager is disposed right after showing the topic for HelpContextID.
			using (var helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
				helpManager.ShowHelp(HelpContextID);
		}

		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Refresh();
			// The menu index comes from the clicked item's position in the Mnu_Pop array. Index 0
			// goes to Grd_Wnd, and every other index goes to Grd_Btn.
			int Index = System.Array.IndexOf(Mnu_Pop, eventSender);
			GlobalConstants.WndSql = "";
			if (Index == 0)
			{
				GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
			}
			else
			{
				// The selection is saved before Grd_Btn runs, because that routine can move it.
				int seleBgn = Grid1.RowSel;
				int originalRow = Grid1.Row;
				GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
				EntDta = Grid1.CtlText;
				// Item 4 on column 2 clears column 3 marks across the saved range, as Delete and
				// Ctrl+X do in the key handler.
				if (Index == 4)
				{
					if (Grid1.Col == 2 || Grid1.ColSel == 2)
					{
						if (seleBgn >= originalRow)
						{
							for (int removeChecksIndex = originalRow; removeChecksIndex <= seleBgn; removeChecksIndex++)
							{
								Grid1.set_TextMatrix(removeChecksIndex, 3, "");
							}
						}
						else
						{
							for (int removeChecksIndex = seleBgn; removeChecksIndex <= originalRow; removeChecksIndex++)
							{
								Grid1.set_TextMatrix(removeChecksIndex, 3, "");
							}
						}
						SetGridCheckMark(3, 1, Grid1.Rows - 1);
					}
				}
				// Item 6 on column 3 removes marks from rows whose column 2 is zero, as Ctrl+V
				// does in the key handler.
				if (Index == 6)
				{
					if (Grid1.Col == 3 || Grid1.ColSel == 3)
					{
						originalRow = 1;
						for (; originalRow <= GridManager.Fnd_Lst(Grid1);)
						{
							if (MBString.Str_Num_Val(Grid1.get_TextMatrix(originalRow, 2)) == decimal.Zero)
							{
								Grid1.set_TextMatrix(originalRow, 3, "");
							}
							originalRow = originalRow + 1;
						}
						SetGridCheckMark(3, 1, Grid1.Rows - 1);
					}
				}
			}
			// Grd_Pop_Fcs runs after every item, including item 0.
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}

		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The name is compared in upper case, so any casing of "Text2" matches. Any other
			// control receives a Ctrl+Z keystroke through SendKeys.
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			}
			else
			{
				SendKeys.Send("^Z");
			}
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// This follows the same prompt rules as FormClosing, so 2 or a failed save leaves the
			// form open.
			if (Changes == -1 && HasIncludedRows())
			{
				switch (FormManager.Frm_Ext_Msg(Changes))
				{
					case 2:
						return;
					case 6: 
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0)
						{
							return;
						}
						break;
				}
			}
			Close();
		}

		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				New_Rcd(connection);
				// Focus goes to the card issuer combo when no issuer is selected. Otherwise it
				// moves to the next tab stop.
				if (cmbCardIssuer.SelectedIndex == -1)
				{
					FormManager.Frm_Set_Fcs(cmbCardIssuer);
				}
				else
				{
					FormManager.Frm_Nxt_Tab(this);
				}
				// Changes is reset after New_Rcd, so clearing the form does not count as an edit.
				Changes = 0;
			}
		}
		public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The form's period is copied to the global PmPrd before Frm_Act_Prd is called.
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}
		#endregion // MenuItem

		#endregion // Event Handlers
	}
}
