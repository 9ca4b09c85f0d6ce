/*
 * Runs the form's one-time load and handles closing, resizing and the events of the line-item grid
 * Grid1. MyOnLoad can be reached from BackgroundLoad or the Load event, but the OnLoadRan flag
 * lets its body run only once. It fills the two ConTyp lists, shows the US or Canada totals footer
 * and sizes the grid above it, reads the stored manufacturing-details setting, loads the two child
 * forms, and in the Canada edition shows the tax and holdback columns. For the grid, EntDta holds
 * a cell's text from entry so that leaving the cell can detect an edit and recalculate through
 * Clc_Grd, while row or column changes fill default values per column.
 */
using System;
using System.Collections.Generic;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_11
		: VbxForm
	{
		/// <summary>
		/// Lets a caller run the load logic before the form is shown; the later Load event then
		/// returns at once because OnLoadRan is already set.
		/// </summary>
		public void BackgroundLoad()
		{
			MyOnLoad();
		}

		/// <summary>
		/// The connection is created before the OnLoadRan check, so the using block disposes it on
		/// the early-return path too.
		/// </summary>
		void MyOnLoad()
		{
			Connection Db = DatabaseConnection.singleton.Database.CreateConnection();
			using (Db)
			{
				// A second call returns here, which stops combo items, menu handlers and
				// child-form loads from being added twice.
				if (OnLoadRan) { return; }
				OnLoadRan = true;

				string DftCst = "";
				string DftTax = "";

				// Painting stays off during setup and is turned back on just before Changes is
				// cleared at the end.
				Grid1.Redraw = false;

				ConTyp[0].Items.Add("1 - Contract");
				ConTyp[0].Items.Add("2 - Memo");
				ConTyp[1].Items.Add("1 - Open");
				ConTyp[1].Items.Add("2 - Review");
				ConTyp[1].Items.Add("3 - Dispute");
				ThsFle = "rccrec";
				formBasicCaption = Text;
				ConfigureToolBar();

				// Other editions match neither case and leave both totals frames as the designer
				// set them.
				switch (GateKeeper.GetProductEdition())
				{
					case ProductEdition.UnitedStates:
						Frame_Total_Canada.Visible = false;
						Frame_Total.Visible = true;
						Frame_Total_Canada.SendToBack();
						break;

					case ProductEdition.Canada:
						Frame_Total.Visible = false;
						Frame_Total_Canada.Visible = true;
						Frame_Total_Canada.BringToFront();
						break;
				}

				// Frm_Frm_Lod receives Changes by reference; Changes is set to 0 further down so
				// edits made during load do not count as unsaved work.
				FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

				// keep these here, because it depends on doing these two things last:
				// 1. Show the footers and move them into their proper place.
				// 2. Change the height of the grid to be the proper height so that it does not cover the footer.
				if (Frame_Total.Visible)
				{
					// Example: pnlFooter.Top 600 and a footer height of 120 put the footer at 480;
					// with Grid1.Top 100 the grid gets height 374, which leaves a 6-pixel gap
					// above the footer.
					Frame_Total.Top = pnlFooter.Top - Frame_Total.Height;
					Grid1.Height = Frame_Total.Top - Grid1.Top - 6;
				}
				else if (Frame_Total_Canada.Visible)
				{
					Frame_Total_Canada.Top = pnlFooter.Top - Frame_Total_Canada.Height;
					Grid1.Height = Frame_Total_Canada.Top - Grid1.Top - 6;
				}

				ImportantNotes.SetFonts();

				FrmSave = GlobalConstants.PmSave;
				mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
				FrmPrd = GlobalConstants.PmPrd;

				mbToolBar1.SetCommandButtonEnablement("btnCut", false);
				Mnu_Delete.Enabled = false;
				Mnu_ThisInv.Enabled = false;

				// Supervisors keep the View menu but start with its two history items disabled;
				// everyone else loses the whole View menu.
				if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_ViewRecordHistory.Enabled = false;
					Mnu_ViewFieldHistory.Enabled = false;
				}
				else
				{
					MainMenu1.Items.RemoveByKey("Mnu_View");
				}

				DftTax = "M3M11Manufact";
				// The lookup key is padded to 150 characters and upper-cased before it is matched
				// against MscTbl.
				DftTax = MBString.Str_Pad_Wrd(DftTax, 150).ToUpper();
				DftCst = MiddleMan.GetField(Db, "MscTbl", "DtaLin", DftTax, "dtanme");
				// A missing setting is treated as false.
				if (DftCst.Length == 0)
				{
					DftCst = "False";
				}
				// "true" and "false" are compared case-insensitively; any other text is parsed as
				// a number and is checked when nonzero, so "-1" checks the item and "0" does not.
				// Text that is not a number makes double.Parse throw a FormatException.
				Mnu_ManfactDetails.Checked = (DftCst.ToLower().Equals("true") || (!DftCst.ToLower().Equals("false")
					&& Convert.ToBoolean(double.Parse(DftCst))));

				// Each child form receives the parent handle and name before its BackgroundLoad
				// runs; its caption is set after loading.
				RcArJb.mlngParentHandle = this.Handle.ToInt32();
				RcArJb.mstrParentName = this.Name;
				RcArJb.BackgroundLoad();
				RcArJb.Text = "Recurring Receivable Invoices Job Costs";

				RcArEq.mlngParentHandle = this.Handle.ToInt32();
				RcArEq.mstrParentName = this.Name;
				RcArEq.BackgroundLoad();
				RcArEq.Text = "Recurring Receivable Invoices Equipment Costs";

				// In the Canada edition, all three tax column groups are shown. Columns 15, 13 and
				// 17 are then hidden by setting their width to zero, and each change is recorded
				// in UserTag1 through Grd_View_Upd.
				if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					SetGstTaxColumnsVisible(true);
					SetPstTaxColumnsVisible(true);
					SetHstTaxColumnsVisible(true);

					Grid1.set_ColWidth(15, 0);
					Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 15.ToString(),(-1).ToString());

					Grid1.set_ColWidth(13, 0);
					Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 13.ToString(), (-1).ToString());

					Grid1.set_ColWidth(17, 0);
					Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 17.ToString(), (-1).ToString());

					SetHoldbackColumnsVisible(true, false);
				}

				//Fill menu items recursively
				foreach (ToolStripMenuItem mnu in MainMenu1.Items)
				{
					// Handlers added here are removed again per top-level item in Frm3_11_Closed.
					AddMenuItemHandlers(mnu);
				}

				// Uses the same open connection, and runs before painting resumes.
				SetPeriodFromDate(Db);

				Grid1.Redraw = true;
				Changes = 0;
				// Clears the status panel that otherwise shows the sum of the selected cells.
				StatusBar1.Items[1].Text = string.Empty;

				FormManager.GetDefaultWindowState(this);
			}
		}

		/// <summary>
		/// Does nothing if BackgroundLoad has already run the load.
		/// </summary>
		private void Frm3_11_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			MyOnLoad();
		}

		/// <summary>
		/// Only Windows shutdown, user closing and Task Manager closing prompt about unsaved work;
		/// other close reasons proceed with no prompt. Cancel keeps the form open, and Yes saves.
		/// If Changes is still nonzero after saving, the close is cancelled so the user can act on
		/// the failed save. Any other answer lets the form close.
		/// </summary>
		private void Frm3_11_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			switch (eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					switch (FormManager.Frm_Ext_Msg(Changes))
					{
						case ZalriRix.MasterBuilder.GlobalConstants.vbCancel:
							eventArgs.Cancel = true;
							break;
						case ZalriRix.MasterBuilder.GlobalConstants.vbYes:
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (Changes != 0)
							{
								eventArgs.Cancel = true;
							}
							break;
					}
					break;
			}
		}

		private void Frm3_11_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Resize can fire while InitializeComponent is still creating the controls, before
			// they can be laid out.
			if (isInitializingComponent) { return; }

			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;

			CompressTheForm();

			// Update the title bar:
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// dynamicWidth is the design width minus the current width. Header fields shrink by a
		/// third of it and footer fields by a quarter, and a wider form gives a negative value,
		/// which grows them. Example: design width 1000 and Width 880 give 120, so division is 40
		/// and division2 is 30, and a 200-wide header box becomes 160. Integer division drops
		/// remainders.
		/// </summary>
		void CompressTheForm()
		{
			#region Header Resizing
			int dynamicWidth = formDesignWidth - Width;

			int divisorTextBox = 3;
			int divisorSmallTextBox = 4;
			int division = dynamicWidth / divisorTextBox;
			int division2 = dynamicWidth / divisorSmallTextBox;

			//resize middle column textboxes and combo boxes
			Text1[7].Width = textBoxDesignWidth - division;//title
			Text1[3].Width = textBoxDesignWidth - division;//alpha
			Text1[8].Width = textBoxDesignWidth - division;//picnum
			Text1[9].Width = textBoxDesignWidth - division;//picdsc

			Text1[2].Width = mediumTextBoxDesignWidth - division;//ponum
			Text1[5].Width = mediumTextBoxDesignWidth - division;//phsnum
			Text1[11].Width = mediumTextBoxDesignWidth - division;//cntnum
			Text1[12].Width = mediumTextBoxDesignWidth - division;//cngord

			ConTyp[1].Width = comboBoxDesignWidth - division;//cnttyp
			ConTyp[0].Width = comboBoxDesignWidth - division;//cntsts

			Text1[17].Width = textBoxDesignWidth - division;//orgnum
			Text1[18].Width = textBoxDesignWidth - division;//bilnum

			//assign new x-values to middle column
			int colTwoStart = Text1[9].Left + Text1[9].Width + spaceBeforeColumnTwo;
			// Column two starts at the right edge of Text1[9] plus a gap, so it moves left as
			// column one narrows; column three is chained the same way from Text1[2].
			Text1[2].Left = colTwoStart;//ponum
			Text1[5].Left = colTwoStart;//phsnum
			Text1[11].Left = colTwoStart;//cntnum
			Text1[12].Left = colTwoStart;//cngord

			Check1[3].Left = colTwoStart + 1;

			int colThreeStart = Text1[2].Left + Text1[2].Width + spaceBeforeColumnThree;
			ConTyp[1].Left = colThreeStart;//cnttyp
			ConTyp[0].Left = colThreeStart;//cntsts
			Text1[17].Left = colThreeStart;//orgnum
			Text1[18].Left = colThreeStart;//bilnum
			#endregion

			#region Footer Resizing
			//resize footer textboxes
			Text1[28].Width = smallTextBoxDesignWidth - division2; //tot_rv
			// Footer boxes use the quarter share, so they shrink more slowly than the header
			// fields.
			Text1[40].Width = smallTextBoxDesignWidth - division2; //rtntax
			Text1[41].Width = smallTextBoxDesignWidth - division2; //rettot
			Text1[20].Width = smallTextBoxDesignWidth - division2; //taxrte
			Text1[30].Width = smallTextBoxDesignWidth - division2; //tot_sv
			Text1[44].Width = smallTextBoxDesignWidth - division2; //pstbal
			Text1[47].Width = smallTextBoxDesignWidth - division2; //balret
			Text1[19].Width = smallTextBoxDesignWidth - division2; //msctot
			Text1[24].Width = smallTextBoxDesignWidth - division2; //invtot
			Text1[21].Width = smallTextBoxDesignWidth - division2; //tx_tot
			Text1[42].Width = smallTextBoxDesignWidth - division2; //labchg
			Text1[46].Width = smallTextBoxDesignWidth - division2; //chgtot
			Text1[26].Width = smallTextBoxDesignWidth - division2; //hldtot
			Text1[25].Width = smallTextBoxDesignWidth - division2; //bldtot
			Text1[45].Width = smallTextBoxDesignWidth - division2; //taxdue
			Text1[48].Width = smallTextBoxDesignWidth - division2; //blntot

			//assign new x-values to textboxes
			int startCol2 = Text1[28].Left + Text1[28].Width + spaceBetweenFooterColumns;
			// Each footer column starts after the previous column's right edge, and its label is
			// placed 4 pixels left of the new position.
			Text1[20].Left = startCol2;
			Text1[30].Left = startCol2;
			Text1[44].Left = startCol2;
			Text1[47].Left = startCol2;

			//reassign x-value to the labels that accompany them
			label2.Left = startCol2 - label2.Width - 4;

			int startCol3 = Text1[30].Left + Text1[30].Width + spaceBetweenFooterColumns;
			Text1[19].Left = startCol3;
			Text1[24].Left = startCol3;
			Text1[21].Left = startCol3;
			Text1[42].Left = startCol3;
			Text1[46].Left = startCol3;

			//reassign x-value to the labels that accompany them
			label1.Left = startCol3 - label1.Width - 4;

			int startCol4 = Text1[19].Left + Text1[19].Width + spaceBetweenFooterColumns + 4;
			// Column four must end at least 12 DPI-scaled pixels inside the grid's right edge; at
			// a dpiFactor of 1.5 that margin is 18 pixels. If column four would pass that point,
			// it is moved left so that Text1[26] ends exactly there. The other three boxes in the
			// column share the same left edge.
			if (startCol4 + Text1[26].Width > Grid1.Right - (int)(12.0 * GlobalConstants.dpiFactor))
			{
				startCol4 = Grid1.Right - (int)(12.0 * GlobalConstants.dpiFactor) - Text1[26].Width;
			}
			Text1[26].Left = startCol4;
			Text1[25].Left = startCol4;
			Text1[45].Left = startCol4;
			Text1[48].Left = startCol4;

			//reassign x-value to the labels that accompany them
			label3.Left = startCol4 - label3.Width - 4;
			#endregion
		}

		private void Frm3_11_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Undoes the load in reverse: menu handlers, popup and _dropMan, global form tracking,
			// the child forms, the shared window globals, and finally the child references.
			foreach (ToolStripMenuItem mnu in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(mnu);
			}
			popup.Dispose(); 
			_dropMan.Dispose();
			FormManager.Frm_Unl_Glb(this);

			RcArJb.Close();
			RcArEq.Close();

			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			RcArJb = null;
			RcArEq = null;
		}

		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
		
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			// After sorting, the multi-selection is cleared and the current cells are repainted.
			GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}
		
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}
		
		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Holds the cell's text on entry; Grid1_LeaveCellSpecial compares against it to detect
			// an edit.
			EntDta = Grid1.CtlText;
		}
		
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The shared WndSql value is cleared whenever the grid takes focus.
			GlobalConstants.WndSql = "";
			GridManager.Grd_Gfc(Grid1);
		}
		
		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			
			// F12 shows the change history for the current cell. Entries match on the row ID in
			// the last column and on the column's data field. The key is marked handled even when
			// no entries match.
			if (KeyCode == (int)Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				int rowIdColumn = Grid1.Cols - 1;
				int realCol = Grid1.Col;
				string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, realCol);
				List<FieldChange> changes = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
				if (changes.Count > 0)
				{
					RecordHistory.ShowFieldHistory(changes, changes[0].DataField, "Row", Grid1.Row.ToString(),this);
				}
				eventArgs.Handled = true;
				return;
			}

			// Every key other than the F12 history case goes through Grd_Dwn_Spc first. F8 with a
			// single cell selected opens the pick list; otherwise Grd_Dwn handles the key.
			GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
			if (KeyCode == (int)Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (Connection Db = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(Db);
				}
			}
			else
			{
				int ThsOpt = 0;
				GridManager.Grd_Dwn(ref ThsOpt, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this, Text2));
				if (IsShowingSecurity) { FormManager.UpdateSecurityIndicator(Grid1); }
			}
			
			// Delete or Ctrl+X triggers a recalculation; in the Canada edition, clearing only
			// column 9 also resets holdbackRate to 0.
			if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
			{
				if (GateKeeper.GetProductEdition() == ProductEdition.Canada &&
				    Grid1.Col == 9 && Grid1.ColSel == 9)
				{
					holdbackRate = 0;
				}
				Clc_Grd();
			}
		}
		
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// KeyChar is widened to int and passed by reference through the array element.
			int[] KeyAscii = { eventArgs.KeyChar };
			GridManager.Grd_Prs(ref KeyAscii[0], Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}
		
		private void Grid1_LeaveCellSpecial(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal lvlcde = new decimal();
			int w = 0;
			int x = 0;
			int y = 0;
			int r = 0;
			int n = 0;
			string ScdAct = String.Empty;
			int MfgDet = 0;
			string itemCol = String.Empty;
			
			// Runs only while painting is on and the cell's text differs from EntDta, so bulk
			// updates made with Redraw off do not trigger it.
			if (Grid1.Redraw && EntDta != Convert.ToString(Grid1.CtlText))
			{
				if (Grid1.Col == 1)
				{
					using (Connection Db = DatabaseConnection.singleton.Database.CreateConnection())
					{
						// Builds a list that pairs grid column numbers with field names: 2 with
						// prtnme, 3 with alpnum, 4 with prtunt, 6 with price, 8 with taxble and 20
						// with cstcde.
						itemCol = 2 + ",prtnme," + 3 + ",alpnum,";
						itemCol = itemCol + 4 + ",prtunt," + 6 + ",price,";
						itemCol = itemCol + 8 + ",taxble," + 20 + ",cstcde";

						// MfgDet is -1 when manufacturing details is checked and 0 otherwise.
						// ScdAct is the numeric value of Text1[9] as text, and the remaining
						// numeric arguments are passed as zero.
						MfgDet = Mnu_ManfactDetails.Checked ? (-1) : 0;
						ScdAct = MBString.Str_Num_Val(Text1[9].Text).ToString();
						GridManager.Grd_Imp(Db, n, DftAcct, DftAcct, DftSubAcct, DftSubAcct, ScdAct, r, y, x, 1, Grid1, itemCol, w, lvlcde, MfgDet);
					}
				}

				switch (GateKeeper.GetProductEdition())
				{
					case ProductEdition.Canada:
						// An edit to column 9 sets holdbackRate unless a holdback amount was
						// entered by hand. A column 10 amount that fails validation is put back to
						// EntDta, and the method returns before recalculating.
						if (Grid1.Col == 9 && Grid1.ColSel == 9 && !blnHoldbackManuallyEntered)
						{
							holdbackRate = MBString.Str_Num_Val(Grid1.CtlText);
						}
						if (Grid1.Col == 10 && Grid1.ColSel == 10 && !ValidateManuallyEnteredHoldbackAmount())
						{
							Grid1.CtlText = EntDta;
							return;
						}
						break;
				}
				// EntDta is updated after recalculation, so the next leave compares against the
				// accepted value.
				Clc_Grd();

				// Update the entered data ...
				EntDta = Grid1.CtlText;
			}
		}
		
		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}
		
		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}
		
		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, String.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y),ref popup);
		}
		
		private void Grid1_MultiCellSelectionChanged(System.Object Sender, System.EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			String cstcde = String.Empty;
			String CrsRfr = String.Empty;

			// Grd_Chg runs on every change; column defaults are supplied only while painting is
			// on.
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

				using (Connection Db = DatabaseConnection.singleton.Database.CreateConnection())
				{

					switch (Grid1.Col)
					{
						case 2 :
							// Column 2 on the first row takes the Text1[7] text when column 1 is
							// empty.
							if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 1).Length == 0 && Text1[7].Text.Length > 0)
							{
								CrsRfr = Text1[7].Text;
								GridManager.Grd_Dft(2, Text2, Grid1, CrsRfr);
							}
							break;
						case 5 :
							GridManager.Grd_Dft(2, Text2, Grid1, "1.0000");
							break;
						case 8 :

							switch (GateKeeper.GetProductEdition())
							{
								case ProductEdition.UnitedStates:
									// US edition: column 8 defaults to Yes when Text1[9] has text,
									// otherwise No.
									if (Text1[9].Text.Length > 0)
									{
										CrsRfr = "Yes";
									}
									else
									{
										CrsRfr = "No";
									}
									GridManager.Grd_Dft(2, Text2, Grid1, CrsRfr);
									break;
							}

							break;

						case 9:

							switch (GateKeeper.GetProductEdition())
							{
								case ProductEdition.Canada:
									// Canada edition: an empty column 9 defaults to the current
									// holdbackRate.
									if (Grid1.get_TextMatrix(Grid1.Row, 9).Length == 0)
									{
										GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(holdbackRate));
									}
									break;
							}

							break;

						case 10:

							switch (GateKeeper.GetProductEdition())
							{
								case ProductEdition.Canada:
									// Fills an empty column 10 only when a rate exists in column
									// 9: holdback = column 7 × rate / 100, so 2,000 at 10 gives
									// 200.00.
									if (Grid1.get_TextMatrix(Grid1.Row, 10).Length == 0 && Grid1.get_TextMatrix(Grid1.Row, 9).Length > 0)
									{
										int pricingCol = 7;
										int rateCol = 9;
										var pricing = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, pricingCol));
										var rate = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, rateCol));
										var holdback = (pricing * rate) / 100;
										GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(holdback));
									}
									break;
							}

							break;

					   case 11: // Base Less Holdback

							switch (GateKeeper.GetProductEdition())
							{
								case ProductEdition.Canada:
									// Column 11 is offered column 7 minus column 10 whether or not
									// it is empty; 2,000 less 200 gives 1,800.00.
									var pricing = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7));
									var holdback = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
									var baseLessHoldback =  pricing - holdback;
									GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(baseLessHoldback));
									break;
						   }
						   break;

						case 12:

							switch (GateKeeper.GetProductEdition())
							{
								case ProductEdition.Canada:
									// Columns 12, 14 and 16 default to Yes when the GST, PST or
									// HST rate respectively is above zero, and only when the cell
									// is empty.
									if (Grid1.get_TextMatrix(Grid1.Row, 12).Length == 0)
									{
										if (gstRate > 0)
										{
											CrsRfr = "Yes";
										}
										else
										{
											CrsRfr = "No";
										}
										GridManager.Grd_Dft(2, Text2, Grid1, CrsRfr);
									}
									break;
							}

							break;
						case 14:

							switch (GateKeeper.GetProductEdition())
							{
								case ProductEdition.Canada:
									if (Grid1.get_TextMatrix(Grid1.Row, 14).Length == 0)
									{
										if (pstRate > 0)
										{
											CrsRfr = "Yes";
										}
										else
										{
											CrsRfr = "No";
										}
										GridManager.Grd_Dft(2, Text2, Grid1, CrsRfr);
									}
									break;
							}

							break;
						case 16:

							switch (GateKeeper.GetProductEdition())
							{
								case ProductEdition.Canada:
									if (Grid1.get_TextMatrix(Grid1.Row, 16).Length == 0)
									{
										if (hstRate > 0)
										{
											CrsRfr = "Yes";
										}
										else
										{
											CrsRfr = "No";
										}
										GridManager.Grd_Dft(2, Text2, Grid1, CrsRfr);
									}
									break;
							}

							break;

						
						case 18 :
							// Column 18 defaults to DftAcct; column 19 takes DftSubAcct only when
							// column 18 holds that same account number.
							GridManager.Grd_Dft(2, Text2, Grid1, DftAcct);
							break;
						case 19 :
							if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 18)) == MBString.Str_Num_Val(DftAcct))
							{
								GridManager.Grd_Dft(2, Text2, Grid1, DftSubAcct);
							}
							break;
						case 20 :
							// Column 20 is looked up from tkfprt, using column 1 as recnum, only
							// when column 1 is positive and column 20 is empty.
							CrsRfr = Grid1.get_TextMatrix(Grid1.Row, 1);
							if (MBString.Str_Num_Val(CrsRfr) > 0 && Grid1.get_TextMatrix(Grid1.Row, 20).Length == 0)
							{
								cstcde = MiddleMan.GetField(Db, "tkfprt", "cstcde", CrsRfr, "recnum");
								GridManager.Grd_Dft(2, Text2, Grid1, cstcde);
							}
							break;
					}


				}

			}
		}

		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			// In field-history mode, every key is suppressed, and F12 on a check box with history
			// opens the header history keyed by Text1[0]. Otherwise the sender is located in
			// Check1 and passed on.
			if (IsShowingFieldHistory)
			{
				if (((VbxCheckBox) eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxCheckBox currentInputField = (VbxCheckBox) eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, currentInputField.DataField, "Recurring Receivable", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
			}
			else
			{
				FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
				if (IsShowingSecurity) { FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]); }
			}
		}

		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			// Makes the same Grd_Scrl call that Resize makes, keeping Text2 and Btn_Gtx[1] in step
			// with the grid.
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

	}
}
