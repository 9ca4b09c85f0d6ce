/*
 * Edits grid cells through a separate text box laid over the current cell, and provides small grid
 * helpers for totals, searches, row renumbering, redisplay and column hiding. Grd_Prs handles key
 * presses on the grid, Grt_Dwn handles navigation and function keys pressed in the text box, and
 * Grd_Prt handles characters typed in the text box. Grt_Lfc validates and commits the edit on
 * leaving the text box, using a tab-delimited record in the text box's Tag. Grd_Cnl reverts to the
 * grid when validation fails. Behaviour is chosen per cell from the field properties returned by
 * Dbs_Get_Prp_New for TextX.DataField, chiefly FldTyp.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;
using static ZalriRix.DataAccess.MiddleMan;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.UIManagement
{
	internal partial class GridManager
	{
		/// <summary>
		/// Handles a key pressed while the grid has focus: '?' (63) opens a lookup, printable keys
		/// start or change an edit according to the field type, Enter (13) commits the text box
		/// into the cell, and Escape (27) closes the form. KeyAscii is passed by ref so zeroing it
		/// swallows the key, and Changes is set to -1 to mark the grid as modified.
		/// </summary>
		public static void Grd_Prs(ref int KeyAscii, MBGrid GridX, CodePort.Controls.VbxTextBox TextX, ref int Changes, Button WndBtn)
		{
			int Colx = default(int);
			int Countx = default(int);
			decimal tmpVal = 0m;
			string tmpFile = string.Empty;
			string tmpStr = string.Empty;
			int Rowx = default(int);
			int FldStart = default(int);
			string RetStr = string.Empty;
			MiddleMan.FldPrp FldPrp = default(MiddleMan.FldPrp);
			// The text box must be positioned over the current cell before any branch below shows
			// or fills it.
			if (!TextX.Visible)
			{
				Grt_Mve_Pos(WndBtn, GridX, TextX);
			}
			// A text box painted in the form's own background colour is treated as read-only, so
			// the colour alone decides whether typing can edit the cell.
			if (TextX.BackColor == TextX.FindForm().BackColor)
			{
				TextX.ReadOnly = true;
			}
			else
			{
				TextX.ReadOnly = false;
			}
			if (KeyAscii == 63)
			{
				if (!Grd_Edt(GridX, true))
				{
					return ;
				}
				Dbs_Get_Prp_New(TextX.DataField, ref FldPrp);
				// Type M cells still reach the note handler when read-only; all other types stop
				// here.
				if (TextX.ReadOnly && !(FldPrp.FldTyp == "M"))
				{
					return ;
				}
				string FldTyp = FldPrp.FldTyp.ToUpper();
				if (FldTyp == "M")
				{
					Grd_Prs_Nte(KeyAscii, GridX, TextX);
				}
				else
				{
					Grd_Shft_Qst(GridX, TextX);
				}
				return ;
			}
			if (KeyAscii >= 32 && KeyAscii <= 126)
			{
				if (!Grd_Edt(GridX, true))
				{
					return ;
				}
				// Set before the read-only test, so a printable key marks the grid changed even
				// when the edit is then refused.
				Changes = -1;
				Dbs_Get_Prp_New(TextX.DataField, ref FldPrp);
				if (TextX.ReadOnly && !(FldPrp.FldTyp == "M"))
				{
					return ;
				}
				TextX.Visible = true;
				string FldTyp = FldPrp.FldTyp;
				switch (FldTyp)
				{
					case "D":
						// For D cells, '+' (43) and '-' (45) move the date by one day through
						// MBDate.AddDays instead of being typed; any other key opens the text box
						// seeded with that character.
						switch (KeyAscii)
						{
							case 43:
								if (Convert.ToString(GridX.TextDefault).Trim().Length > 0)
								{
									TextX.Visible = true;
									FormManager.Frm_Set_Fcs(TextX);
									System.Windows.Forms.Application.DoEvents();
								}
								KeyAscii = 0;
								// The grid value wins when it reads as a positive number, and the
								// result is written to both grid and text box; otherwise only the
								// text box date is shifted.
								if (Str_Num_Val(GridX.Text) > decimal.Zero)
								{
									KeyAscii = 0;
									RetStr = MBDate.AddDays(Convert.ToString(GridX.Text).Trim(), 1);
									GridX.Text = RetStr;
									TextX.Text = RetStr;
								}
								else if (Str_Num_Val(TextX.Text) > decimal.Zero)
								{
									TextX.Text = MBDate.AddDays(Convert.ToString(TextX.Text).Trim(), 1);
								}
								break;
							case 45:
								if (Convert.ToString(GridX.TextDefault).Trim().Length > 0)
								{
									TextX.Visible = true;
									FormManager.Frm_Set_Fcs(TextX);
									System.Windows.Forms.Application.DoEvents();
								}
								KeyAscii = 0;
								if (Str_Num_Val(GridX.Text) > decimal.Zero)
								{
									RetStr = MBDate.AddDays(Convert.ToString(GridX.Text).Trim(), -1);
									GridX.Text = RetStr;
									TextX.Text = RetStr;
								}
								else if (Str_Num_Val(TextX.Text) > decimal.Zero)
								{
									TextX.Text = MBDate.AddDays(Convert.ToString(TextX.Text).Trim(), -1);
								}
								break;
							default:
								TextX.Visible = true;
								FormManager.Frm_Set_Fcs(TextX);
								System.Windows.Forms.Application.DoEvents();
								// The typed character replaces the whole text box content and the
								// caret goes after it, so typing starts a fresh value.
								TextX.Text = Convert.ToChar(KeyAscii).ToString();
								TextX.SelectionStart = TextX.Text.Length;
								break;
						}
						return ;
					case "O":
						// Space cycles every selected row in the current column through three
						// values: " " becomes "  ", "  " becomes empty, and anything else becomes
						// " ".
						if (KeyAscii == 32)
						{
							Rowx = GridX.Row;
							FldStart = Rowx;
							Rowx = FldStart;
							while (!(Rowx > GridX.RowSel))
							{
								if (GridX.get_TextMatrix(Rowx, GridX.Col) == " ")
								{
									GridX.set_TextMatrix(Rowx, GridX.Col, "  ");
								}
								else if (GridX.get_TextMatrix(Rowx, GridX.Col) == "  ")
								{
									GridX.set_TextMatrix(Rowx, GridX.Col, string.Empty);
								}
								else
								{
									GridX.set_TextMatrix(Rowx, GridX.Col, " ");
								}
								Rowx++;
							}
						}
						return ;
					case "L":
						// Space toggles each selected row between " " and empty, then Grd_Lck is
						// applied to the column.
						if (KeyAscii == 32)
						{
							Rowx = GridX.Row;
							FldStart = Rowx;
							Rowx = FldStart;
							while (!(Rowx > GridX.RowSel))
							{
								if (GridX.get_TextMatrix(Rowx, GridX.Col) == " ")
								{
									GridX.set_TextMatrix(Rowx, GridX.Col, string.Empty);
								}
								else
								{
									GridX.set_TextMatrix(Rowx, GridX.Col, " ");
								}
								Rowx++;
							}
							Grd_Lck(GridX, GridX.Col);
						}
						return ;
					case "M":
						Grd_Prs_Nte(KeyAscii, GridX, TextX);
						return ;
					// Replaces the cell with the result of FileIO.Fil_Fnd_Fle and, unlike the
					// other cases, falls through to Grd_Csr to move the cursor on.
					case "F":
						tmpStr = GridX.Text;
						tmpFile = TextX.DataField;
						GridX.Text = FileIO.Fil_Fnd_Fle(tmpStr, tmpFile);
						break;
					default:
						// Type " " cells ignore typing; other types open the text box seeded with
						// the key, and only on the last row is the cell scrolled into view.
						if (FldPrp.FldTyp != " ")
						{
							TextX.Text = string.Empty;
							TextX.Visible = true;
							FormManager.Frm_Set_Fcs(TextX);
							TextX.Text = Convert.ToChar(KeyAscii).ToString();
							TextX.SelectionStart = TextX.Text.Length;
							if (GridX.Row != GridX.Rows - 1)
							{
								return ;
							}
							GridX.MakeCellVisible();
						}
						return ;
				}
				Grd_Csr(GridX, TextX);
			}
			else if (KeyAscii == 13)
			{
				if (!Grd_Edt(GridX, false))
				{
					Grd_Csr(GridX, TextX);
					return ;
				}
				if (TextX.ReadOnly)
				{
					Grd_Csr(GridX, TextX);
					return ;
				}
				// An empty cell with text typed: the selection is collapsed to one column so the
				// commit affects only the current column.
				if (GridX.Text.Length == 0 && TextX.Text.Length > 0)
				{
					if (GridX.ColSel != GridX.Col)
					{
						GridX.CellForeColor = GridX.ForeColor;
						GridX.ColSel = GridX.Col;
					}
					// For fields ending in lgract, actnum or dbtact, an extra Enter is sent, and a
					// second one when the typed number has no nonzero recnum in lgract.subact, is
					// not LgrDed[4], [5] or [7], the next column is visible and CursorDirection is
					// 0.
					if (TextX.DataField.EndsWith("lgract") || TextX.DataField.EndsWith("actnum") || TextX.DataField.EndsWith("dbtact"))
					{
						FormManager.Frm_Set_Fcs(TextX);
						System.Windows.Forms.SendKeys.Send("{ENTER}");
						using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
						{
							tmpVal = Str_Num_Val(TextX.Text);
							Countx = (int)Str_Num_Val(MiddleMan.GetField(connect, "lgract", "subact", tmpVal.ToString(), "recnum"));
							if (Countx == 0 && tmpVal != LedgerProps.LgrDed[4] && tmpVal != LedgerProps.LgrDed[5] && tmpVal != LedgerProps.LgrDed[7])
							{
								Colx = Str_Ins_Col(GridX.Tag.ToString(), TextX.DataField, ",");
								if (GridX.get_ColWidth(Colx + 1) > 0 && GridX.CursorDirection == 0)
								{
									TextX.Visible = true;
									TextX.SuppressSelectOnFocus = true;
									// The text box is shifted 2 pixels and restored around the
									// focus call with redraw off and select-on-focus suppressed,
									// so focusing it does not select its text or repaint the grid.
									GridX.Redraw = false;
									TextX.Left += 2;
									TextX.Width -= 2;
									FormManager.Frm_Set_Fcs(TextX);
									TextX.Left -= 2;
									TextX.Width += 2;
									GridX.Redraw = true;
									TextX.SuppressSelectOnFocus = false;
									System.Windows.Forms.SendKeys.Send("{ENTER}");
								}
							}
						}
					}
					// The text is written to the cell only when Frm_Txt_Lfc returns nonzero, and
					// Changes is set only if the value actually differs.
					if (FormManager.Frm_Txt_Lfc(TextX) != 0)
					{
						if (GridX.Text != TextX.Text)
						{
							Changes = -1;
						}
						GridX.Text = TextX.Text;
					}
				}
				else if (TextX.Text.Length > 0)
				{
					if (GridX.ColSel != GridX.Col)
					{
						GridX.CellForeColor = GridX.ForeColor;
						GridX.ColSel = GridX.Col;
					}
					GridX.Text = TextX.Text;
				}
				else
				{
					// With an empty text box the cell's value moves into the text box and the cell
					// is cleared.
					TextX.Text = GridX.Text;
					GridX.Text = "";
				}
				// With several rows selected in a single column, Enter is resent through the text
				// box so the edit continues down the selection; otherwise the cursor just
				// advances.
				if (GridX.Text.Length != 0 || TextX.Text.Trim().Length <= 0)
				{
					if (GridX.Row != GridX.RowSel && GridX.Col == GridX.ColSel)
					{
						GridX.Row = GridX.Row;
						TextX.Visible = true;
						FormManager.Frm_Set_Fcs(TextX);
						System.Windows.Forms.SendKeys.Send("{ENTER}");
					}
					else
					{
						Grd_Csr(GridX, TextX);
					}
				}
			}
			else if (KeyAscii == 27)
			{
				// Escape sends Alt+F4 to the active window and is swallowed.
				System.Windows.Forms.SendKeys.Send("%{F4}");
				KeyAscii = 0;
			}
		}

		/// <summary>
		/// Overload for callers without a window button: a zero-size, hidden, disabled Button is
		/// passed as WndBtn to the full handler.
		/// </summary>
		public static void Grd_Prs(ref int KeyAscii, MBGrid GridX, CodePort.Controls.VbxTextBox TextX, ref int Changes)
		{
			Button dummyWndBtn = new Button();
			dummyWndBtn.Height = 0;
			dummyWndBtn.Width = 0;
			dummyWndBtn.Visible = false;
			dummyWndBtn.Enabled = false;
			Grd_Prs(ref KeyAscii, GridX, TextX, ref Changes, dummyWndBtn);
		}

		/// <summary>
		/// Handles a character typed into the text box: Enter validates and commits through
		/// Grt_Lfc, '?' triggers F5, operator keys on numeric fields run inline calculations, '+'
		/// and '-' shift dates, and any key that would exceed FldLen is rejected with a beep.
		/// </summary>
		public static void Grd_Prt(Connection connection, MBGrid GridX, CodePort.Controls.VbxTextBox TextX, ref int Changes, ref int KeyAscii)
		{
			string tmpMsg = string.Empty;
			string tmpField = string.Empty;
			decimal tmpVal = 0m;
			int Colx = default(int);
			int Countx = 0;
			decimal tmpReal = 0m;
			int OK = default(int);
			string ThisFld = string.Empty;
			string TmpStr = string.Empty;
			string strNewDate = string.Empty;
			MiddleMan.FldPrp FldPrp = default(MiddleMan.FldPrp);
			// Changes is set to -1 for every key, including ones later swallowed.
			Changes = -1;
			if (KeyAscii == 13)
			{
				KeyAscii = 0;
				Dbs_Get_Prp_New(TextX.DataField, ref FldPrp);
				string FldTyp = FldPrp.FldTyp;
				// Types " ", M and F have no validation here; Enter only moves the cursor.
				if (FldTyp == " " || FldTyp == "M" || FldTyp == "F")
				{
					Grd_Csr(GridX, TextX);
					return ;
				}
				GridX.Text = TextX.Text;
				TmpStr = TextX.Tag.ToString();
				ThisFld = Str_Nxt_Str(1, ref TmpStr, "\t");
				// The first tab field of the Tag holds the cell's previous value; when it and the
				// text are both empty there is nothing to validate.
				if (ThisFld.Length == 0 && TextX.Text.Length == 0)
				{
					Grd_Csr(GridX, TextX);
					return ;
				}
				// Grt_Lfc returns 0 when the value is unchanged or rejected; in the unchanged case
				// the grid takes focus and the text box is hidden.
				OK = Grt_Lfc(TextX, GridX);
				if (OK != 0)
				{
					TextX.Tag = string.Empty;
					GridX.Text = TextX.Text;
					// Same lgract.subact check as in Grd_Prs: an unmatched account number that is
					// not LgrDed[4], [5] or [7] sends another Enter when the next column is
					// visible and CursorDirection is 0.
					if (TextX.DataField.EndsWith("lgract") || TextX.DataField.EndsWith("actnum") || TextX.DataField.EndsWith("dbtact"))
					{
						tmpReal = Str_Num_Val(TextX.Text);
						Countx = (int)Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", tmpReal.ToString(), "recnum"));
						if (Countx == 0 && tmpReal != LedgerProps.LgrDed[4] && tmpReal != LedgerProps.LgrDed[5] && tmpReal != LedgerProps.LgrDed[7])
						{
							Colx = Str_Ins_Col(GridX.Tag.ToString(), TextX.DataField, ",");
							if (GridX.get_ColWidth(Colx + 1) > 0 && GridX.CursorDirection == 0)
							{
								System.Windows.Forms.SendKeys.Send("{ENTER}");
							}
						}
					}
					// For numeric fields with SepDsc 1 and a RelFld, the description read by
					// Dbs_Red_Dsc is written into the next column, except for tkflin.asmnum and
					// srvlin.asmnum.
					if (FldPrp.SepDsc == 1 && FldPrp.FldTyp == "N" && FldPrp.RelFld.Length > 0)
					{
						tmpReal = Str_Num_Val(TextX.Text);
						// Only the first six characters of RelFld, or fewer if it is shorter, name
						// the table passed to Dbs_Red_Dsc.
						TmpStr = FldPrp.RelFld.Substring(0, Math.Min(FldPrp.RelFld.Length, 6));
						if (tmpReal > decimal.Zero && TmpStr.Length > 0 && TextX.DataField != "tkflin.asmnum" && TextX.DataField != "srvlin.asmnum")
						{
							tmpMsg = DBFunctions.Dbs_Red_Dsc(connection, TmpStr, tmpReal.ToString().Trim());
							GridX.set_TextMatrix(GridX.Row, GridX.Col + 1, tmpMsg);
						}
					}
					Grd_Csr(GridX, TextX);
				}
				else
				{
					FormManager.Frm_Set_Fcs(GridX);
					TextX.Visible = false;
				}
				return ;
			}
			// Backspace returns at once, skipping the length check so it can always shrink the
			// text.
			if (KeyAscii == 8)
			{
				return ;
			}
			// For C fields F5 is sent only when QwkLst is set and the whole text is selected,
			// otherwise '?' is typed; for every other type '?' always becomes F5.
			if (KeyAscii == 63)
			{
				Dbs_Get_Prp_New(TextX.DataField, ref FldPrp);
				string FldTyp = FldPrp.FldTyp;
				if (FldTyp == "C")
				{
					if (FldPrp.QwkLst != 0 && TextX.SelectionLength == TextX.TextLength)
					{
						KeyAscii = 0;
						System.Windows.Forms.SendKeys.Send("{F5}");
					}
				}
				else
				{
					KeyAscii = 0;
					System.Windows.Forms.SendKeys.Send("{F5}");
				}
				return ;
			}
			Dbs_Get_Prp_New(TextX.DataField, ref FldPrp);
			switch (FldPrp.FldTyp)
			{
				case "N":
					// Applies only to numeric fields with decimals and no RelFld, for the keys ) +
					// / always, and * and - only when some text is already present, so a leading
					// '-' can still be typed.
					if (FldPrp.FldDec > 0 && FldPrp.RelFld.Length == 0 && (KeyAscii == 41 || (KeyAscii == 42 && TextX.Text.Length > 0) || KeyAscii == 43 || KeyAscii == 47 || (KeyAscii == 45 && TextX.Text.Length > 0)))
					{
						// On forms other than Frm9_5 and Frm9_3, an operator already in the text
						// triggers IsValidInLineCalculation; the result replaces the text with the
						// new operator appended, and the key is consumed even if the calculation
						// fails.
						if (GridX.FindForm().Name != "Frm9_5" && GridX.FindForm().Name != "Frm9_3")
						{
							TmpStr = TextX.Text.Trim();
							if (Str_Ins_Tbl(1, TmpStr, "+-*/") > -1)
							{
								if (FormManager.IsValidInLineCalculation(TmpStr, ref TmpStr, FldPrp))
								{
									TextX.Text = TmpStr + Convert.ToChar(KeyAscii).ToString();
									TextX.SelectionStart = TextX.Text.Length;
								}
								KeyAscii = 0;
							}
						}
						else if (TextX.SelectionStart == TextX.TextLength)
						{
							// On Frm9_5 and Frm9_3, with the caret at the end, the text plus the
							// key is passed to the Calculator form through ClcTxt, and a non-empty
							// ClcPst result is pasted back and committed with Enter.
							GlobalConstants.ClcTxt = TextX.Text + Convert.ToChar(KeyAscii).ToString();
							KeyAscii = 0;
							FormManager.Frm_Shw_Frm(Forms.Common.Calculator.DefInstance, 1);
							if (GlobalConstants.ClcPst.Length > 0 && TextX.Enabled)
							{
								TextX.Visible = true;
								FormManager.Frm_Set_Fcs(TextX);
								TextX.Text = GlobalConstants.ClcPst;
								System.Windows.Forms.SendKeys.Send("{ENTER}");
								System.Windows.Forms.Application.DoEvents();
							}
						}
					}
					break;
				case "D":
					strNewDate = string.Empty;
					// '+' and '-' shift a valid date by one day; an invalid date lets the key be
					// typed normally.
					if (MBDate.MbIsDate(TextX.Text))
					{
						if (KeyAscii == 43)
						{
							KeyAscii = 0;
							strNewDate = MBDate.AddDays(TextX.Text, 1);
						}
						else if (KeyAscii == 45)
						{
							KeyAscii = 0;
							strNewDate = MBDate.AddDays(TextX.Text, -1);
						}
					}
					if (strNewDate != string.Empty)
					{
						TextX.Text = strNewDate;
					}
					break;
			}
			// Resulting length is current length minus selected text plus one character, e.g.
			// FldLen 8 with "12345678" and nothing selected gives 9 and beeps, unless a numeric
			// field (decimals other than 3, no RelFld) would then contain an operator.
			if (TextX.TextLength - TextX.SelectionLength + Convert.ToChar(KeyAscii).ToString().Length > FldPrp.FldLen)
			{
				bool  checkVar =  false;
				if (FldPrp.FldTyp == "N" && FldPrp.RelFld.Length == 0 && FldPrp.FldDec > 0 && FldPrp.FldDec != 3)
				{
					if (Str_Ins_Tbl(1, TextX.Text + Convert.ToChar(KeyAscii).ToString(), "+-*/") > -1)
					{
						checkVar = true;
					}
				}
				if (!checkVar)
				{
					System.Media.SystemSounds.Beep.Play();
					KeyAscii = 0;
				}
			}
		}

		/// <summary>
		/// Renumbers row headers from StartRow; a null grid is ignored.
		/// </summary>
		public static void Grd_Ren(MBGrid mbGrid, int StartRow)
		{
			if (!(mbGrid == null))
			{
				mbGrid.RenumberRowHeaders(StartRow);
			}
		}

		/// <summary>
		/// Returns true when any data row (row 0 is skipped) holds SearchStr in column Col,
		/// comparing both sides trimmed; a null grid gives false.
		/// </summary>
		public static bool Grd_Inc(MBGrid mbGrid, int Col, string SearchStr)
		{
			bool functionReturnValue = false;
			if (!(mbGrid == null))
			{
				for (int I = 1; I <= mbGrid.Rows - 1; I++)
				{
					if (mbGrid.get_TextMatrix(I, Col).Trim() == SearchStr.Trim())
					{
						functionReturnValue = true;
						break;
					}
				}
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Searches the carriage-return separated list Clp for SchFld in a way chosen by Drc and
		/// reports the result in fnd, which starts at 0 (not found); any other Drc leaves it 0.
		/// </summary>
		public static void Grd_Sch(int Drc, ref int fnd, string Clp, string SchFld)
		{
			string tmpStr = string.Empty;
			int I = 0;
			string TmpClp = string.Empty;
			fnd = 0;
			switch (Drc)
			{
				// Whole-entry text match of trimmed SchFld, giving -1 when found; the entry needs
				// a trailing "\r", e.g. Clp "A\rB\r" finds "B" but Clp "A\rB" does not.
				case 1:
					if (("\r" + Clp).IndexOf("\r" + SchFld.Trim() + "\r") >= 0)
					{
						fnd = -1;
					}
					break;
				// Numeric comparison; the loop does not stop at a hit, so fnd ends as the 1-based
				// position of the last match, e.g. "5\r7\r5\r" with "5" gives 3.
				case 2:
					TmpClp = Clp;
					while (TmpClp.Length > 0)
					{
						I++;
						tmpStr = Str_Nxt_Str(1, ref TmpClp, "\r");
						if (Str_Num_Val(tmpStr) == Str_Num_Val(SchFld))
						{
							fnd = I;
						}
					}
					break;
				// Case-insensitive text comparison, again returning the 1-based position of the
				// last match.
				case 3:
					TmpClp = Clp;
					while (TmpClp.Length > 0)
					{
						I++;
						tmpStr = Str_Nxt_Str(1, ref TmpClp, "\r");
						if (tmpStr.ToUpper() == SchFld.ToUpper())
						{
							fnd = I;
						}
					}
					break;
				// Numeric comparison like Drc 2 but returning only -1 on a match; all cases rely
				// on Str_Nxt_Str consuming TmpClp to end the loop.
				case 4:
					TmpClp = Clp;
					while (TmpClp.Length > 0)
					{
						I++;
						tmpStr = Str_Nxt_Str(1, ref TmpClp, "\r");
						if (Str_Num_Val(tmpStr) == Str_Num_Val(SchFld))
						{
							fnd = -1;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Redisplays the grid: reapplies the format string, restores the top-left header text that
		/// doing so overwrites, and gives collapsed rows a visible height before handing the grid's
		/// Tag to Frm_Grd_Scr.
		/// </summary>
		public static void Grd_Shw(MBGrid GridX)
		{
			string C_Fmt = string.Empty;
			string Fmt0 = string.Empty;
			MiddleMan.FldPrp FldPrp = default(MiddleMan.FldPrp);
			Fmt0 = GridX.get_TextMatrix(0, 0);
			GridX.FormatString = GridX.FormatString;
			GridX.set_TextMatrix(0, 0, Fmt0);
			for (int row = 1; row <= GridX.Rows - 1; row++)
			{
				// Rows under 10 high are reset to 20 scaled by dpiFactor, so at a factor of 1.5
				// they become 30.
				if (GridX.get_RowHeight(row) < 10)
				{
					GridX.set_RowHeight(row, (int)(20d * GlobalConstants.dpiFactor));
				}
			}
			C_Fmt = GridX.Tag.ToString();
			FormManager.Frm_Grd_Scr(GridX, FldPrp, C_Fmt);
			FormManager.Frm_Set_Fcs(GridX);
			GridX.Refresh();
		}

		/// <summary>
		/// Sums Str_Num_Val of every data row in column Col (row 0 skipped); a null grid totals 0.
		/// </summary>
		public static decimal Grd_Ttl(MBGrid mbGrid, int Col)
		{
			decimal functionReturnValue = 0;
			functionReturnValue = 0;
			if (!(mbGrid == null))
			{
				for (int I = 1; I <= mbGrid.Rows - 1; I++)
				{
					functionReturnValue += Str_Num_Val(mbGrid.get_TextMatrix(I, Col));
				}
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Handles key-down in the text box: arrow keys commit and move the grid cursor, F1 to F7
		/// go to Frm_Key_Dwn, Shift and 191 are ignored, and every other key resets the font to
		/// regular.
		/// </summary>
		public static void Grt_Dwn(MBGrid GridX, CodePort.Controls.VbxTextBox TextX, int KeyCode, ref int Change)
		{
			int Shift = 0;
			switch (KeyCode)
			{
				// Right arrow leaves the text box only with the caret at the end and a successful
				// Frm_Txt_Lfc; the Tag is cleared and the arrow resent to the grid so the grid
				// moves.
				case 39:
					if (TextX.SelectionStart == TextX.TextLength && FormManager.Frm_Txt_Lfc(TextX) != 0)
					{
						TextX.Tag = string.Empty;
						FormManager.Frm_Set_Fcs(GridX);
						System.Windows.Forms.SendKeys.Send("{RIGHT}");
					}
					break;
				case 37:
					if (TextX.SelectionStart == 0 && TextX.SelectionLength == 0 && FormManager.Frm_Txt_Lfc(TextX) != 0)
					{
						TextX.Tag = string.Empty;
						FormManager.Frm_Set_Fcs(GridX);
						System.Windows.Forms.SendKeys.Send("{LEFT}");
					}
					break;
				case 40:
					if (FormManager.Frm_Txt_Lfc(TextX) != 0)
					{
						TextX.Tag = string.Empty;
						FormManager.Frm_Set_Fcs(GridX);
						System.Windows.Forms.SendKeys.Send("{DOWN}");
					}
					break;
				case 38:
					if (FormManager.Frm_Txt_Lfc(TextX) != 0)
					{
						TextX.Tag = string.Empty;
						FormManager.Frm_Set_Fcs(GridX);
						System.Windows.Forms.SendKeys.Send("{UP}");
					}
					break;
				case 112:
				case 114:
				case 115:
				case 116:
				case 117:
				case 118:
				case 113:
					// F7 sets InGrid to -1 first; F2 runs Frm_Key_Dwn before the grid takes focus,
					// and other function keys focus the text box first.
					if (KeyCode == 118)
					{
						GlobalConstants.InGrid = -1;
					}
					if (KeyCode == 113)
					{
						FormManager.Frm_Key_Dwn(TextX, KeyCode, Shift, ref Change);
						FormManager.Frm_Set_Fcs(GridX);
					}
					else
					{
						FormManager.Frm_Set_Fcs(TextX);
						FormManager.Frm_Key_Dwn(TextX, KeyCode, Shift, ref Change);
					}
					break;
				default:
					TextX.Font = new System.Drawing.Font(TextX.Font, System.Drawing.FontStyle.Regular);
					break;
				case 16:
				case 191:
					break;
			}
		}

		/// <summary>
		/// Hides the selected columns by setting their widths to 0, only when the selection spans
		/// all data rows, then moves the current column beside the hidden block.
		/// </summary>
		private static void Grd_Hid(MBGrid GridX)
		{
			int HiddenCol = 0;
			int I = 0;
			int Cl1 = 0;
			int Cl2 = 0;
			if (GridX.Row == 1 && GridX.RowSel == GridX.Rows - 1)
			{
				Cl1 = GridX.Col;
				Cl2 = GridX.ColSel;
				if (Cl2 < Cl1)
				{
					MBNumber.Swp_Num_Int(ref Cl1, ref Cl2);
				}
				for (I = 1; I <= GridX.Cols - 1; I++)
				{
					if (GridX.get_ColWidth(I) == 0)
					{
						HiddenCol++;
					}
				}
				// Already hidden columns plus the selected width must leave at least one data
				// column, e.g. Cols 6 with 2 hidden and columns 2 to 4 selected gives 5, which is
				// refused.
				HiddenCol = HiddenCol + Cl2 - Cl1 + 1;
				if (HiddenCol >= GridX.Cols - 1)
				{
					GridX.Redraw = true;
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to hide all grid columns.");
					return ;
				}
				GridX.CellForeColor = GridX.ForeColor;
				for (int col = Cl1; col <= Cl2; col++)
				{
					GridX.set_ColWidth(col, 0);
				}
				GridX.Redraw = true;
				// The current column moves right of the hidden block, or left of it when the block
				// reaches the last column.
				if (GridX.ColSel >= GridX.Col)
				{
					if (GridX.ColSel < GridX.Cols - 1)
					{
						GridX.Col = GridX.ColSel + 1;
						GridX.ColSel = GridX.Col;
					}
					else
					{
						GridX.Col = GridX.Col - 1;
					}
				}
				else if (GridX.Col < GridX.Cols - 1)
				{
					GridX.Col = GridX.Col + 1;
					GridX.ColSel = GridX.Col;
				}
				else
				{
					GridX.Col = GridX.ColSel - 1;
				}
			}
			GridX.Redraw = true;
			FormManager.Frm_Set_Fcs(GridX);
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Overload that passes a new Button as WndBtn.
		/// </summary>
		public static int Grt_Lfc(CodePort.Controls.VbxTextBox TextX, MBGrid GridX)
		{
			return Grt_Lfc(TextX, GridX, new Button());
		}

		/// <summary>
		/// Validates and commits the text box edit when leaving it; returns 0 when the value is
		/// unchanged or rejected, and -1 when committed or when the text box's form is not the
		/// active one.
		/// </summary>
		public static int Grt_Lfc(CodePort.Controls.VbxTextBox TextX, MBGrid GridX, Button WndBtn)
		{
			string ErrMsg = string.Empty;
			string ThisFld = string.Empty;
			string OldVal = string.Empty;
			int Colx = 0;
			int Start = 0;
			int Stop = 0;
			string TmpStr = string.Empty;
			string strTmp = string.Empty;
			MiddleMan.FldPrp FldPrp = default(MiddleMan.FldPrp);
			// Only the form whose caption matches the active form's caption is processed;
			// otherwise nothing is checked and -1 is returned.
			if (System.Windows.Forms.Form.ActiveForm != null && TextX.FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				FldPrp = default(MiddleMan.FldPrp);
				if (TextX.Tag.ToString().Length > 0)
				{
					GridX.DispText();
					strTmp = TextX.Tag.ToString();
					TmpStr = Str_Nxt_Str(1, ref strTmp, "\t");
					Start = (int)Str_Num_Val(Str_Nxt_Str(1, ref strTmp, "\t"));
					Colx = (int)Str_Num_Val(Str_Nxt_Str(1, ref strTmp, "\t"));
					Stop = (int)Str_Num_Val(Str_Nxt_Str(1, ref strTmp, "\t"));
					// Tag holds tab-separated fields: previous value, start row, column, stop row,
					// field name; an unchanged cell skips validation.
					OldVal = GridX.get_TextMatrix(Start, Colx);
					if (OldVal == TmpStr)
					{
						Grd_Lfc(GridX, TextX, WndBtn);
						return 0;
					}
					ThisFld = Str_Nxt_Str(1, ref strTmp, "\t");
					Dbs_Get_Prp_New(ref ThisFld, ref FldPrp);
					// FormatPostalCode receives true only in the Premium product edition.
					bool temp_bRedOnSysVen = true;
					if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() != ProductEdition.Premium)
					{
						temp_bRedOnSysVen = false;
					}
					string FldTyp = FldPrp.FldTyp;
					switch (FldTyp)
					{
						case "A":
							if (FormManager.Frm_Vld_Bnk(ref OldVal) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "B":
							if (FormManager.Frm_Vld_Drt(OldVal) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "C":
							if (FormManager.Frm_Vld_Chr(ref OldVal, FldPrp, ThisFld) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "D":
							if (FormManager.Frm_Vld_Dte(ref OldVal) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "F":
							if (OldVal.Trim().Length > 0 && !FileIO.Exist(OldVal))
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("The file name is not valid.");
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "G":
							if (FormManager.Frm_Vld_Soc(ref OldVal) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "I":
							if (Str_Not_Ins(0, OldVal, "0123456789"))
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to enter numbers only.");
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "N":
							// For N fields the validator's TmpStr goes into the next column when
							// SepDsc is 1, except for the two asmnum fields.
							if (FormManager.Frm_Vld_Num(ref OldVal, TextX, FldPrp, ref TmpStr) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							else if (FldPrp.SepDsc == 1)
							{
								if (ThisFld != "tkflin.asmnum" && ThisFld != "srvlin.asmnum")
								{
									GridX.set_TextMatrix(Start, Colx + 1, TmpStr);
								}
							}
							else
							{
								GridX.set_TextMatrix(Start, Colx, OldVal);
							}
							break;
						case "P":
							OldVal = FormManager.Frm_Fmt_Phn(ref OldVal);
							break;
						case "R":
							if (DateFunctions.Dte_Chk_Trm(TextX) == 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							OldVal = OldVal.ToUpper();
							break;
						case "S":
							if (FormManager.Frm_Vld_Ste(ref OldVal, ref FldPrp, ThisFld) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "T":
							if (FormManager.Frm_Vld_Tim(ref OldVal) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "Y":
							if (FormManager.Frm_Vld_Yes(ref OldVal) != 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
						case "Z":
							OldVal = FormatPostalCode(OldVal, temp_bRedOnSysVen);
							if (FormManager.Frm_Txt_Qlt(ThisFld, FldPrp, ref OldVal) == 0)
							{
								Grd_Cnl(Start, Colx, GridX, TextX);
								return 0;
							}
							break;
					}
					// The committed value is copied to every row from Start to Stop, so one edit
					// can fill a multi-row selection.
					for (int Row = Start; Row <= Stop; Row++)
					{
						GridX.set_TextMatrix(Row, Colx, OldVal);
					}
					if (!TextX.Font.Bold)
					{
						TextX.Text = GridX.Text;
					}
				}
				Grd_Lfc(GridX, TextX, WndBtn);
			}
			return -1;
		}

		/// <summary>
		/// Reverts after a failed validation: reselects the edited cell, clears and hides the text
		/// box, and returns focus to the grid.
		/// </summary>
		public static void Grd_Cnl(int Row, int Col, MBGrid GridX, CodePort.Controls.VbxTextBox TextX)
		{
			GridX.CellForeColor = GridX.ForeColor;
			GridX.Row = Row;
			GridX.Col = Col;
			TextX.Text = string.Empty;
			FormManager.Frm_Set_Fcs(GridX);
			TextX.Visible = false;
			GridX.DispText();
		}
	}
}
