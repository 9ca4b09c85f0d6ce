using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: the grids. Grid1 holds the project values (glbvar), Grid6 shows one bid item
	// and phase of the takeoff (Grid_Data holds all of it, Grid6 column N in Grid_Data column
	// N + 2), Grid2 the grid and takeoff totals and Grid3 the recaps. The handlers follow 9-3's
	// Grid1_*/Grid2_* and Text2_*/Text4_* for its two grids.
	internal partial class Frm9_5 : VbxForm
	{
		/// <summary>
		/// Grid6 columns filled from the parts database when a part or assembly is entered:
		/// arrow, description, unit, cost, cost code, cost type and task.
		/// </summary>
		private const string TakeoffImportFields = "2,grdarw,4,prtnme,5,prtunt,8,prtcst,21,cstcde,22,csttyp,23,prttsk";

		#region Grid1 (project values)

		private void Grid1_ColResize(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}

		private void Grid1_Enter(object eventSender, EventArgs eventArgs)
		{
			if (Grid1.Redraw && SSTab1.SelectedIndex != 0)
			{
				SSTab1.SelectedIndex = 0;
			}
			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				int nameColumn = GridManager.GetColumnNumberOfField(Grid1, "glbvar.abvnme");
				string dataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				List<FieldChange> changes = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, nameColumn) && x.DataField == dataField);
				if (changes.Count > 0)
				{
					RecordHistory.ShowFieldHistory(changes, changes[0].DataField, "Project Value", Grid1.get_TextMatrix(Grid1.Row, nameColumn), string.Empty, this);
				}
				eventArgs.Handled = true;
				return;
			}
			int vKstate = 0;
			GridManager.Grd_Dwn(ref vKstate, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
		}

		private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
		{
			int keyAscii = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref keyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}

		private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}

		private void Grid1_Leave(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, !Text1[0].Enabled || IsTemplate);
		}

		private void Text2_TextChanged(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			GridManager.Grt_Dwn(Grid1, Text2, (int)eventArgs.KeyCode, ref Changes);
		}

		private void Text2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text2_Leave(object eventSender, EventArgs eventArgs)
		{
			if (Form.ActiveForm != null && Form.ActiveForm == this)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(object eventSender, MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		#endregion

		#region Grid6 (takeoff lines)

		private void Grid6_ColResize(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[2], Grid6, Text6);
		}

		private void Grid6_DblClick(object eventSender, EventArgs eventArgs)
		{
			if (IsEditLocked)
			{
				return;
			}
			GridManager.Grd_Dbc(Grid6, Text6);
		}

		private void Grid6_Enter(object eventSender, EventArgs eventArgs)
		{
			if (Grid6.Redraw && SSTab1.SelectedIndex != 1)
			{
				SSTab1.SelectedIndex = 1;
			}
			GridManager.Grd_Gfc(Grid6);
		}

		private void Grid6_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
		{
			if (IsEditLocked && (eventArgs.KeyCode == Keys.Delete || (eventArgs.Control && (eventArgs.KeyCode == Keys.V || eventArgs.KeyCode == Keys.X))))
			{
				eventArgs.Handled = true;
				return;
			}
			if (eventArgs.KeyCode == Keys.F3)
			{
				ShowSearcher();
				eventArgs.Handled = true;
				return;
			}
			int rowsBefore = GridManager.Fnd_Lst(Grid6);
			int vKstate = 0;
			GridManager.Grd_Dwn(ref vKstate, 0, ref Changes, Grid6, Text6, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[2]);
			if (eventArgs.KeyCode == Keys.Delete || eventArgs.KeyCode == Keys.Insert || eventArgs.Control)
			{
				GridManager.Grd_Arw(Grid6, ArwCol, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked, 0, true);
				int moved = GridManager.Fnd_Lst(Grid6) - rowsBefore;
				if (moved != 0)
				{
					UpdateRowTagsAfterGridMod(Grid6.Row, moved, moved > 0);
				}
				Dsp_Ttl();
			}
		}

		private void Grid6_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
		{
			if (IsEditLocked)
			{
				eventArgs.Handled = true;
				return;
			}
			int keyAscii = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref keyAscii, Grid6, Text6, ref Changes, Btn_Gtx[2]);
			if (eventArgs.KeyChar == ' ' && Grid6.Col == ArwCol)
			{
				// The arrow column cycles an entry between assembly part, related part and plain
				// line, as in 9-3.
				int first = Math.Min(Grid6.Row, Grid6.RowSel);
				int last = Math.Max(Grid6.Row, Grid6.RowSel);
				for (int row = first; row <= last; row++)
				{
					if (Grid6.get_TextMatrix(row, 4).Trim().Length == 0)
					{
						Grid6.set_TextMatrix(row, ArwCol, string.Empty);
						continue;
					}
					switch (Grid6.get_TextMatrix(row, ArwCol))
					{
						case " ":
							Grid6.set_TextMatrix(row, ArwCol, "  ");
							break;
						case "  ":
							Grid6.set_TextMatrix(row, ArwCol, string.Empty);
							break;
						default:
							Grid6.set_TextMatrix(row, ArwCol, " ");
							break;
					}
				}
				GridManager.Grd_Arw(Grid6, ArwCol, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked, 0, true);
				Changes = -1;
			}
		}

		private void Grid6_Leave(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid6, Text6, Btn_Gtx[2]);
		}

		private void Grid6_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[2], Grid6, Text6, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid6_EnterCell(object eventSender, EventArgs eventArgs)
		{
			EntDta = Grid6.CtlText;
			Grid6.FillRepeat = Grid6.Col != ArwCol;
		}

		private void Grid6_LeaveCell(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid6);
		}

		/// <summary>
		/// A part number (column 3) or an assembly number (column 1) typed into the takeoff grid
		/// fills the line from the parts or assemblies database, with the takeoff's price option
		/// and the bid item's overhead and profit.
		/// </summary>
		private void Grid6_LeaveCellSpecial(object eventSender, EventArgs eventArgs)
		{
			if (!Grid6.Redraw || IsEditLocked)
			{
				EntDta = string.Empty;
				return;
			}
			int col = Grid6.Col;
			string entry = Grid6.get_TextMatrix(Grid6.Row, col);
			if ((col != 1 && col != 3) || entry.Length == 0 || entry == EntDta)
			{
				EntDta = string.Empty;
				return;
			}
			decimal overhead = 0;
			decimal profit = 0;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dictionary<string, string> bidKey = new Dictionary<string, string>();
				bidKey.Add("recnum", MBString.Str_Num_Val(Text1[0].Text).ToString());
				bidKey.Add("itmnum", LstItm.ToString());
				string rates = MiddleMan.GetField(connection, "biditm", "ovrhed,profit", bidKey);
				overhead = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rates, "\t"));
				profit = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rates, "\t"));
				string taxAct = string.Empty;
				string ntxAct = string.Empty;
				string taxSub = string.Empty;
				string ntxSub = string.Empty;
				int includeNotes = Mnu_Prt_Nte.Checked ? -1 : 0;
				int hideLabor = Mnu_HideLaborParts.Checked ? -1 : 0;
				Grid6.Redraw = false;
				if (col == 1)
				{
					GridManager.Grd_Ima(connection, PrcOpt, taxAct, ntxAct, taxSub, ntxSub, TaxDst, 1, Mnu_HideAssembly.Checked ? -1 : 0,
						string.Empty, false, mnu_Asm_Nte.Checked ? -1 : 0, -1, hideLabor, Grid6, TakeoffImportFields, 0, decimal.Zero, MManufact.Checked ? -1 : 0, overhead, profit);
				}
				else
				{
					int laborFound = 0;
					GridManager.Grd_Imp(connection, PrcOpt, taxAct, ntxAct, taxSub, ntxSub, TaxDst, includeNotes, -1, hideLabor, 3, Grid6,
						TakeoffImportFields, 0, decimal.Zero, MManufact.Checked ? -1 : 0, overhead, profit, decimal.Zero, ref laborFound);
				}
				GridManager.Grd_Lvc(Grid6);
				GridManager.Grd_Arw(Grid6, ArwCol, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked, 0, true);
				Grid6.Redraw = true;
			}
			Changes = -1;
			EntDta = string.Empty;
			Dsp_Ttl();
		}

		private void Grid6_RowColChange(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[2], Text6, Grid6, !IsEditLocked && (!Text1[0].Enabled || IsTemplate));
			StatusBar1.Items[0].Text = Grid6.GetTextForSumOfSelectedCells(true);
		}

		private void Grid6_Scroll(object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid6, Btn_Gtx[2], Text6);
		}

		private void Grid6_MultiCellSelectionChanged(object sender, EventArgs e)
		{
			StatusBar1.Items[0].Text = Grid6.GetTextForSumOfSelectedCells(true);
		}

		private void Grid6_RowRemoved(object sender, EventArgs e)
		{
			if (!mblnLoadingTakeoff && FrmLod == 0)
			{
				Changes = -1;
			}
		}

		private void Grid6_RowAdded(object sender, EventArgs e)
		{
			Grid6_RowRemoved(sender, e);
		}

		private void Text6_TextChanged(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid6, Text6);
		}

		private void Text6_Enter(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid6, Text6);
		}

		private void Text6_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			GridManager.Grt_Dwn(Grid6, Text6, (int)eventArgs.KeyCode, ref Changes);
		}

		private void Text6_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(connection, Grid6, Text6, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text6_Leave(object eventSender, EventArgs eventArgs)
		{
			if (Form.ActiveForm != null && Form.ActiveForm == this)
			{
				Grid6_LeaveCellSpecial(Grid6, eventArgs);
				Grid6_LeaveCell(Grid6, eventArgs);
			}
			GridManager.Grt_Lfc(Text6, Grid6, Btn_Gtx[2]);
			Text6.Visible = false;
		}

		private void Text6_MouseDown(object eventSender, MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text6, Grid6, this, string.Empty, ref TextPop);
		}

		public void Mnu_Pop_Click(object eventSender, EventArgs eventArgs)
		{
			if (ActiveControl == Text6 || ActiveControl == Grid6)
			{
				GridManager.Grd_Btn(Grid6, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text6, Btn_Gtx[2]);
				GridManager.Grd_Pop_Fcs(TextPop, Text6, Grid6);
			}
			else
			{
				GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
				GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
			}
		}

		#endregion

		#region Grid3 (recaps)

		private void Grid3_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			// The recap is read only; Enter on a recap line opens its part of the takeoff.
			if (eventArgs.KeyCode == Keys.Return)
			{
				Grid3_MouseUpEvent(Grid3, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
				eventArgs.Handled = true;
			}
		}

		private void Grid3_Enter(object eventSender, EventArgs eventArgs)
		{
			if (SSTab1.SelectedIndex != 2)
			{
				SSTab1.SelectedIndex = 2;
			}
			GridManager.Grd_Gfc(Grid3);
		}

		/// <summary>
		/// A double click on a bid item or phase recap line shows that bid item or phase in the
		/// takeoff grid.
		/// </summary>
		private void Grid3_MouseUpEvent(object eventSender, MouseEventArgs eventArgs)
		{
			if (eventArgs.Clicks < 2 || Grid3.Row < 1)
			{
				return;
			}
			decimal code = MBString.Str_Num_Val(Grid3.get_TextMatrix(Grid3.Row, 0));
			if (currentRecap == "Bid Items")
			{
				Itm_Phs_Lin((int)code, (int)LstPhs, 1);
			}
			else if (currentRecap == "Phases")
			{
				Itm_Phs_Lin((int)LstItm, (int)code, 1);
			}
		}

		private void Grid3_Scroll(object eventSender, ScrollEventArgs eventArgs)
		{
			Grid3.Refresh();
		}

		#endregion

		#region Takeoff data

		/// <summary>
		/// Writes Grid6 back into Grid_Data as the lines of the given bid item and phase, in
		/// place of those held; the other lines stay grouped by bid item, then phase. Returns -1,
		/// or 0 when there is no bid item to keep the lines under.
		/// </summary>
		internal int Sav_Grd(string item, string phase, bool quiet = false)
		{
			// A cell still being edited is taken into the grid first.
			if (Text6.Visible)
			{
				GridManager.Grt_Lfc(Text6, Grid6, Btn_Gtx[2]);
				Text6.Visible = false;
			}
			if (Grid6.Rows < 1 || (ptotkfcomb[1].Items.Count == 0 && !IsTemplate))
			{
				if (!quiet)
				{
					MBMessageBox.mbMsgBox("There is no bid item to keep the takeoff lines under.");
				}
				return 0;
			}
			decimal itemNum = MBString.Str_Num_Val(item);
			decimal phaseNum = MBString.Str_Num_Val(phase);

			// The lines held for this grid go; their place is where the new ones go.
			int insertAt = -1;
			for (int row = Grid_Data.Rows - 1; row >= 1; row--)
			{
				if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == itemNum && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == phaseNum)
				{
					Grid_Data.RemoveItem(row);
					insertAt = row;
				}
			}
			if (insertAt < 0)
			{
				insertAt = Grid_Data.Rows;
				for (int row = 1; row < Grid_Data.Rows; row++)
				{
					decimal rowItem = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1));
					decimal rowPhase = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2));
					if (rowItem > itemNum || (rowItem == itemNum && rowPhase > phaseNum))
					{
						insertAt = row;
						break;
					}
				}
			}

			int lastRow = GridManager.Fnd_Lst(Grid6);
			bool contractor = AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Contractor;
			int columns = Grid_Data.Cols;
			for (int row = 1; row <= lastRow; row++)
			{
				string[] cells = new string[columns];
				cells[1] = itemNum.ToString();
				cells[2] = phaseNum.ToString();
				for (int col = 1; col < Grid6.Cols && col + 2 < columns; col++)
				{
					string text = Grid6.get_TextMatrix(row, col);
					if (col == 13 && contractor && text.Length == 0 && Grid6.get_TextMatrix(row, 4).Length > 0)
					{
						// Red_Grd shows a "No" in this column as blank.
						text = "No";
					}
					cells[col + 2] = text ?? string.Empty;
				}
				for (int col = 0; col < columns; col++)
				{
					cells[col] = (cells[col] ?? string.Empty).Replace("\t", " ");
				}
				if (insertAt >= Grid_Data.Rows)
				{
					Grid_Data.Rows = Grid_Data.Rows;
					Grid_Data.Row = Grid_Data.Rows - 1;
					Grid_Data.AddRow(cells);
				}
				else
				{
					Grid_Data.AddItem(string.Join("\t", cells), insertAt);
				}
				insertAt++;
			}
			return -1;
		}

		/// <summary>
		/// Shows Grid_Data again in Grid6 after lines were changed outside the grid: recalculated
		/// (quantities or prices changed) or, with recalculate off, as they are (codes replaced).
		/// </summary>
		private void RefreshDetails(bool recalculate = true)
		{
			if (!recalculate || !Clc_Tkf(false))
			{
				Red_Grd(GetBidItemPointer(ptotkfcomb[1].SelectedIndex), true);
				Grd_Gtl();
			}
			UpdateGridRowTagIndicators();
			Grid6.Redraw = true;
			Changes = -1;
		}

		/// <summary>
		/// The line number, within its bid item and phase, of a Grid_Data row: the row it shows on
		/// in Grid6.
		/// </summary>
		private int Get_Grid_Row(int dataRow)
		{
			if (dataRow < 1 || dataRow >= Grid_Data.Rows)
			{
				return 1;
			}
			return (int)Grid_Data.GenerateRowKey(dataRow).Item3;
		}

		/// <summary>
		/// The first Grid_Data row of the bid item at the given position of the bid item combo;
		/// the end of Grid_Data when it has no lines.
		/// </summary>
		private int GetBidItemPointer(int comboIndex)
		{
			if (comboIndex < 0 || comboIndex >= ptotkfcomb[1].Items.Count)
			{
				return Grid_Data.Rows;
			}
			decimal item = MBString.Str_Num_Val(ptotkfcomb[1].Items[comboIndex].ToString());
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == item)
				{
					return row;
				}
			}
			return Grid_Data.Rows;
		}

		/// <summary>
		/// The first Grid_Data row of a bid item and phase, or -1.
		/// </summary>
		private int GetDataGridStartingRow(decimal item, decimal phase)
		{
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == item && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == phase)
				{
					return row;
				}
			}
			return -1;
		}

		/// <summary>
		/// Orders Grid_Data by bid item, then phase, keeping the line order within each, so each
		/// bid item's lines follow one another as Red_Grd and GetBidItemPointer expect.
		/// </summary>
		private void UpdateGridPointers()
		{
			Dictionary<int, string[]> rows = Grid_Data.GetAllRows();
			List<KeyValuePair<int, string[]>> lines = new List<KeyValuePair<int, string[]>>();
			foreach (KeyValuePair<int, string[]> row in rows)
			{
				if (row.Key > 0)
				{
					lines.Add(new KeyValuePair<int, string[]>(row.Key, (string[])row.Value.Clone()));
				}
			}
			lines.Sort((a, b) =>
			{
				int byItem = MBString.Str_Num_Val(a.Value[1]).CompareTo(MBString.Str_Num_Val(b.Value[1]));
				if (byItem != 0)
				{
					return byItem;
				}
				int byPhase = MBString.Str_Num_Val(a.Value[2]).CompareTo(MBString.Str_Num_Val(b.Value[2]));
				return byPhase != 0 ? byPhase : a.Key.CompareTo(b.Key);
			});
			Grid_Data.ClearAll();
			foreach (KeyValuePair<int, string[]> line in lines)
			{
				Grid_Data.AddTemplateRow(line.Value);
			}
		}

		/// <summary>
		/// Shows the given bid item and phase in the takeoff grid with the line selected.
		/// </summary>
		private void Itm_Phs_Lin(int item, int phase, int line)
		{
			if (SSTab1.SelectedIndex != 1)
			{
				SSTab1.SelectedIndex = 1;
			}
			if (item != LstItm || phase != LstPhs)
			{
				Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			}
			FrmLod = -1;
			ListBoxManager.Lst_Dft_Cmb(1, ptotkfcomb[1], item.ToString());
			ListBoxManager.Lst_Dft_Cmb(1, ptotkfcomb[5], phase.ToString());
			LstItm = MBString.Str_Num_Val(ptotkfcomb[1].Text);
			LstPhs = MBString.Str_Num_Val(ptotkfcomb[5].Text);
			FrmLod = 0;
			Red_Grd(GetBidItemPointer(ptotkfcomb[1].SelectedIndex));
			UpdateGridRowTagIndicators();
			while (line >= Grid6.Rows)
			{
				Grid6.Rows++;
			}
			Grid6.Row = Math.Max(1, line);
			Grid6.Col = 3;
			Grid6.Redraw = true;
			Grid6.MakeCellVisible();
		}

		/// <summary>
		/// Cost (with tax), overhead, profit, extended price and gross margin of some lines.
		/// </summary>
		private static void AddLineTotals(decimal[] totals, decimal cost, decimal tax, decimal overhead, decimal profit, decimal price)
		{
			totals[1] += cost + tax;
			totals[2] += overhead;
			totals[3] += profit;
			totals[4] += price;
		}

		private void PutTotals(int gridRow, string caption, decimal[] totals)
		{
			Grid2.set_TextMatrix(gridRow, 0, caption);
			for (int col = 1; col <= 4; col++)
			{
				Grid2.set_TextMatrix(gridRow, col, MBString.Str_Fmt_Cur(totals[col]));
			}
			Grid2.set_TextMatrix(gridRow, 5, totals[4] != 0 ? MBString.Str_Fmt_Cur((totals[4] - totals[1]) / totals[4] * 100m) + " %" : "0.00 %");
		}

		/// <summary>
		/// Totals of the lines shown in Grid6, in the first row of Grid2.
		/// </summary>
		private void Dsp_Ttl()
		{
			decimal[] totals = new decimal[5];
			int lastRow = GridManager.Fnd_Lst(Grid6);
			for (int row = 1; row <= lastRow; row++)
			{
				AddLineTotals(totals, MBString.Str_Num_Val(Grid6.get_TextMatrix(row, 12)), MBString.Str_Num_Val(Grid6.get_TextMatrix(row, 14)),
					MBString.Str_Num_Val(Grid6.get_TextMatrix(row, 16)), MBString.Str_Num_Val(Grid6.get_TextMatrix(row, 18)), MBString.Str_Num_Val(Grid6.get_TextMatrix(row, 19)));
			}
			PutTotals(1, "Grid Totals", totals);
		}

		/// <summary>
		/// Totals of the whole takeoff, in the second row of Grid2; the labor and subcontract
		/// costs go to the insurance subjects.
		/// </summary>
		private void Grd_Gtl()
		{
			decimal[] totals = new decimal[5];
			SmyLab = 0;
			SmySub = 0;
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				decimal cost = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 14));
				AddLineTotals(totals, cost, MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 16)),
					MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 18)), MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 20)), MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 21)));
				decimal taskType = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 24));
				if (taskType == 2)
				{
					SmyLab += cost;
				}
				else if (taskType == 4)
				{
					SmySub += cost;
				}
			}
			PutTotals(2, "Takeoff Totals", totals);
			Dsp_Ttl();
		}

		/// <summary>
		/// Insurance, use tax and bonding from their subjects and rates (rates are percents;
		/// bonding is charged by bracket on the bid), then the bid summary.
		/// </summary>
		private void Clc_Smry()
		{
			decimal bidTotal = MBString.Str_Num_Val(Grid2.get_TextMatrix(2, 4));
			decimal[] subjects = new decimal[14];
			for (int i = 0; i <= 13; i++)
			{
				subjects[i] = MBString.Str_Num_Val(Text3[i].Text);
			}
			// Subjects left at zero take the takeoff's own figures: payroll the labor cost,
			// subcontracts the subcontract cost, the bid the takeoff's extended price.
			if (subjects[0] == 0)
			{
				subjects[0] = SmyLab;
			}
			if (subjects[1] == 0)
			{
				subjects[1] = SmySub;
			}
			if (subjects[2] == 0)
			{
				subjects[2] = bidTotal;
			}
			decimal payroll = MBNumber.Rnd_Num(subjects[0] * subjects[7] / 100m, 2);
			decimal subcontract = MBNumber.Rnd_Num(subjects[1] * subjects[8] / 100m, 2);
			decimal bid = MBNumber.Rnd_Num(subjects[2] * subjects[9] / 100m, 2);
			decimal useTax = MBNumber.Rnd_Num(subjects[3] * subjects[10] / 100m, 2);

			decimal limit1 = subjects[4];
			decimal limit2 = Math.Max(subjects[5], limit1);
			decimal bond1 = MBNumber.Rnd_Num(Math.Min(bidTotal, limit1) * subjects[11] / 100m, 2);
			decimal bond2 = MBNumber.Rnd_Num(Math.Max(0, Math.Min(bidTotal, limit2) - limit1) * subjects[12] / 100m, 2);
			decimal bond3 = MBNumber.Rnd_Num(Math.Max(0, bidTotal - limit2) * subjects[13] / 100m, 2);

			decimal[] amounts = { payroll, subcontract, bid, useTax, bond1, bond2, bond3 };
			for (int i = 0; i < amounts.Length; i++)
			{
				Text3[14 + i].Text = MBString.Str_Fmt_Cur(amounts[i]);
			}

			decimal insurance = payroll + subcontract + bid;
			decimal bonding = bond1 + bond2 + bond3;
			decimal markupRate = MBString.Str_Num_Val(Text7[8].Text) / 100m;
			decimal markupDollars = MBString.Str_Num_Val(Text7[9].Text);
			decimal marginRate = MBString.Str_Num_Val(Text7[10].Text) / 100m;
			decimal gridCost = MBString.Str_Num_Val(Grid2.get_TextMatrix(2, 1));

			decimal calcBid = bidTotal + insurance + useTax + bonding;
			if (optMarginOrMarkup[2].Checked)
			{
				calcBid += MBNumber.Rnd_Num(bidTotal * markupRate + markupDollars, 2);
			}
			else if (optMarginOrMarkup[1].Checked && marginRate > 0 && marginRate < 1)
			{
				decimal includedCost = gridCost + (chk_Include[1].Checked ? insurance : 0) + (chk_Include[2].Checked ? useTax : 0) + (chk_Include[3].Checked ? bonding : 0);
				calcBid = MBNumber.Rnd_Num(includedCost / (1 - marginRate), 2);
			}
			Calc_Bid_Summary(insurance, useTax, bonding, insurance, useTax, bonding, markupRate, markupDollars, marginRate, calcBid, calcBid);
		}

		#endregion
	}
}
