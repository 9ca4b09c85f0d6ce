/*
 * Adjusts the layout of a two-tab form and handles events for its two editable grids: Grid1,
 * paired with the Text2 editor and Btn_Gtx[1], and Grid2, paired with Text3 and Btn_Gtx[2]. Most
 * grid events are passed to GridManager with the grid's own editor and button. PrmDta and SubDta
 * hold each grid's cell text on entry, and the LeaveCell handlers compare against them to decide
 * whether to recompute totals with Clc_Ttl. Changes is shared and passed by reference, and
 * mblnSkipCalc stops Grid2 from recalculating during some key operations. Incr_Chg sorts existing
 * change identifiers and suggests the next one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement;

internal partial class Frm6_4_1 : VbxForm
{
	/// <summary>
	/// Shrinks controls by how much narrower the form is than its design width: the upper columns
	/// each lose a third of that amount and the footer columns a quarter, with integer division.
	/// For example, a form 300 narrower gives upper boxes 100 less and footer boxes 75 less. A
	/// wider form gives a negative difference, so the boxes grow.
	/// </summary>
	private void CompressTheForm()
	{
		int num = formDesignWidth - base.Width;
		int num2 = 3;
		int num3 = 4;
		int num4 = num / num2;
		int num5 = num / num3;
		Text1[3].Width = textBoxDesignWidth - num4;
		Text1[8].Width = textBoxDesignWidth - num4;
		Text1[7].Width = textBoxDesignWidth - num4;
		Text1[1].Width = textBoxDesignWidth - num4;
		Text1[21].Width = textBoxDesignWidth - num4;
		Text1[17].Width = textBoxDesignWidth - num4;
		Text1[18].Width = textBoxDesignWidth - num4;
		Text1[2].Width = smallTextBoxDesignWidth - num4;
		Text1[12].Width = smallTextBoxDesignWidth - num4;
		Text1[4].Width = smallTextBoxDesignWidth - num4;
		Text1[5].Width = smallTextBoxDesignWidth - num4;
		Text1[6].Width = smallTextBoxDesignWidth - num4;
		Text1[22].Width = smallTextBoxDesignWidth - num4;
		ChgComb[1].Width = mediumTextBoxDesignWidth - num4;
		ChgComb[0].Width = mediumTextBoxDesignWidth - num4;
		Text1[11].Width = mediumTextBoxDesignWidth - num4;
		Text1[25].Width = mediumTextBoxDesignWidth - num4;
		Text1[23].Width = mediumTextBoxDesignWidth - num4;
		// Column positions are taken from the new widths, so the widths must be set before any
		// Left is recomputed.
		int num6 = Text1[3].Left + Text1[3].Width + spaceBeforeColumnTwo;
		Text1[2].Left = num6;
		Text1[12].Left = num6;
		Text1[4].Left = num6;
		Text1[5].Left = num6;
		Text1[6].Left = num6;
		Text1[22].Left = num6;
		Check1[3].Left = num6 + 1;
		// Column three is placed relative to column two's new position, so it is computed only
		// after column two has moved.
		int num7 = Text1[2].Left + Text1[2].Width + spaceBeforeColumnThree;
		ChgComb[1].Left = num7;
		ChgComb[0].Left = num7;
		Text1[11].Left = num7;
		Text1[25].Left = num7;
		Text1[23].Left = num7;
		Check1[1].Left = num7 + 1;
		Check1[2].Left = num7 + 1;
		// Keeps the Cmb_Lst[1] button right next to its combo after that combo moves.
		Cmb_Lst[1].Left = ChgComb[0].Right + 1;
		Text1[29].Width = smallTextBoxDesignWidth - num5;
		Text1[13].Width = smallTextBoxDesignWidth - num5;
		Text1[15].Width = smallTextBoxDesignWidth - num5;
		Text1[28].Width = smallTextBoxDesignWidth - num5;
		Text1[19].Width = smallTextBoxDesignWidth - num5;
		Text1[16].Width = smallTextBoxDesignWidth - num5;
		Text1[20].Width = smallTextBoxDesignWidth - num5;
		Text1[14].Width = smallTextBoxDesignWidth - num5;
		Text1[32].Width = smallTextBoxDesignWidth - num5;
		Text1[9].Width = smallTextBoxDesignWidth - num5;
		Text1[10].Width = smallTextBoxDesignWidth - num5;
		Text1[27].Width = smallTextBoxDesignWidth - num5;
		// The footer columns are chained the same way, each starting after the previous column
		// plus its own gap.
		int num8 = Text1[29].Left + Text1[29].Width + spaceBeforeSecondFooterColumn;
		Text1[28].Left = num8;
		Text1[19].Left = num8;
		Text1[16].Left = num8;
		int num9 = Text1[28].Left + Text1[28].Width + spaceBeforeThirdFooterColumn;
		Text1[20].Left = num9;
		Text1[14].Left = num9;
		Text1[32].Left = num9;
		int num10 = Text1[20].Left + Text1[20].Width + spaceBeforeLastFooterColumn;
		// Clamps the last footer column to end 2 inside the tab's right edge. If Text1[9] would
		// end at 510 and SSTab1.Right is 500, its Left is pulled back by 12.
		if (num10 + Text1[9].Width > SSTab1.Right - 2)
		{
			num10 = SSTab1.Right - 2 - Text1[9].Width;
		}
		Text1[9].Left = num10;
		Text1[10].Left = num10;
		Text1[27].Left = num10;
	}

	/// <summary>
	/// Detaches menu handlers, releases the popup and drop manager, resets the global window
	/// fields, unregisters the form, and closes the custom-fields window if one was created.
	/// </summary>
	private void Frm6_4_1_Closed(object eventSender, EventArgs eventArgs)
	{
		foreach (ToolStripMenuItem item in MainMenu1.Items)
		{
			RemoveMenuItemHandlers(item);
		}
		popup.Dispose();
		_dropMan.Dispose();
		GlobalConstants.WndSql = "";
		GlobalConstants.WndSrc = 0;
		FormManager.Frm_Unl_Glb(this);
		if (customFields != null)
		{
			customFields.Close();
			customFields.Dispose();
		}
	}

	/// <summary>
	/// Runs the leave handler of the grid on the selected tab: tab 0 means Grid1, any other tab
	/// means Grid2.
	/// </summary>
	private void Frm6_4_1_Deactivate(object sender, EventArgs e)
	{
		if (SSTab1.SelectedIndex == 0)
		{
			Grid1_Leave(sender, e);
		}
		else
		{
			Grid2_Leave(sender, e);
		}
	}

	/// <summary>
	/// Keeps the visible custom-fields window docked to this form's right edge. It does nothing
	/// during initialization or before the form has loaded.
	/// </summary>
	private void Frm6_4_1_LocationChanged(object eventSender, EventArgs eventArgs)
	{
		if (!isInitializingComponent && HasLoaded && _udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
		{
			customFields.Left = base.Left + base.Width;
			customFields.Top = base.Top;
		}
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

	private void Grid1_EnterCell(object eventSender, EventArgs eventArgs)
	{
		// Remembers the cell text on entry so Grid1_LeaveCell can tell whether the cell was
		// edited.
		PrmDta = Grid1.CtlText;
	}

	private void Grid1_ColResize(object eventSender, EventArgs eventArgs)
	{
		GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
	}

	private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
	{
		GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
	}

	private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
	{
		// Status bar panel 1 shows the sum of the selected cells.
		StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
	}

	private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
	{
		GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
	}

	/// <summary>
	/// Clears the global SQL context and, while the grid is redrawing, selects tab 0 so the focused
	/// grid is on the visible tab.
	/// </summary>
	private void Grid1_Enter(object eventSender, EventArgs eventArgs)
	{
		GlobalConstants.WndSql = "";
		GridManager.Grd_Gfc(Grid1);
		if (Grid1.Redraw && SSTab1.SelectedIndex != 0)
		{
			SSTab1.SelectedIndex = 0;
		}
	}

	/// <summary>
	/// F12 on a cell with change history opens its history. Other keys go to GridManager's editing
	/// handling.
	/// </summary>
	private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
	{
		if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
		{
			// The last column holds the record ID. History entries must match both it and the
			// current column's data field.
			int rowIdColumn = Grid1.Cols - 1;
			string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
			List<FieldChange> list = primeChangeGridHistories.FindAll((FieldChange x) => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
			if (list.Count > 0)
			{
				RecordHistory.ShowFieldHistory(list, list[0].DataField, "Row", Grid1.Row.ToString(), this);
			}
			// Marked handled so F12 goes no further once the history check has run, even when no
			// entries matched.
			eventArgs.Handled = true;
		}
		else
		{
			int Rfs_Cll = 0;
			// Grd_Dwn_Spc runs before Grd_Dwn and can update PrmDta by reference.
			GridManager.Grd_Dwn_Spc(ref PrmDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
			GridManager.Grd_Dwn(ref Rfs_Cll, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this, Text2));
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Grid1);
			}
			// Delete and Ctrl+X change cell contents without a cell change, so totals are
			// recomputed at once.
			if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
			{
				Clc_Ttl();
			}
		}
	}

	private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
	{
		int KeyAsc = eventArgs.KeyChar;
		GridManager.Grd_Prs(ref KeyAsc, Grid1, Text2, ref Changes, Btn_Gtx[1]);
	}

	/// <summary>
	/// Recomputes totals only when the cell text differs from its text on entry, then takes the
	/// current text as the new baseline.
	/// </summary>
	private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
	{
		GridManager.Grd_Lvc(Grid1);
		if (Grid1.Redraw)
		{
			if (PrmDta != Convert.ToString(Grid1.CtlText))
			{
				Clc_Ttl();
			}
			PrmDta = Grid1.CtlText;
		}
	}

	private void Grid1_Leave(object eventSender, EventArgs eventArgs)
	{
		GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
	}

	/// <summary>
	/// While redrawing is on, this refreshes the editor and the status sum, may fill a default in
	/// column 5 or 6, and recomputes column 5 from column 2 and the percentages in columns 3 and 4.
	/// </summary>
	private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
	{
		string text = string.Empty;
		string text2 = string.Empty;
		decimal num = default(decimal);
		// With redraw off, as during bulk updates, nothing is recalculated.
		if (!Grid1.Redraw)
		{
			return;
		}
		GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
		StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		switch (Grid1.Col)
		{
		case 5:
			// Column 5 gets a default from column 2 only when columns 3, 4 and 5 are all empty.
			// Column 6 gets a default from column 5 when 6 is empty and 5 is not.
			if (Grid1.get_TextMatrix(Grid1.Row, 5) == "" && Grid1.get_TextMatrix(Grid1.Row, 3) == "" && Grid1.get_TextMatrix(Grid1.Row, 4) == "")
			{
				GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 2));
			}
			break;
		case 6:
			if (Grid1.get_TextMatrix(Grid1.Row, 6) == "" && Grid1.get_TextMatrix(Grid1.Row, 5) != "")
			{
				GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 5));
			}
			break;
		}
		// Without a value in column 2, column 5 is left alone.
		if (!(Grid1.get_TextMatrix(Grid1.Row, 2) != ""))
		{
			return;
		}
		num = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2));
		text2 = Grid1.get_TextMatrix(Grid1.Row, 3);
		text = Grid1.get_TextMatrix(Grid1.Row, 4);
		// With only one percentage filled, column 5 = base × (1 + p/100). With neither filled,
		// column 5 is unchanged.
		if (!(text2 != "") || !(text != ""))
		{
			if (text2 == "" && text != "")
			{
				Grid1.set_TextMatrix(Grid1.Row, 5, MBString.Str_Fmt_Num(num + num * (MBString.Str_Num_Val(text) / 100m), 0));
			}
			else if (text2 != "" && text == "")
			{
				Grid1.set_TextMatrix(Grid1.Row, 5, MBString.Str_Fmt_Num(num + num * (MBString.Str_Num_Val(text2) / 100m), 0));
			}
		}
		else
		{
			// Both percentages compound. Base 1000 with 10 in column 3 and 5 in column 4 gives
			// 1100, then 1100 + 55 = 1155.
			Grid1.set_TextMatrix(Grid1.Row, 5, MBString.Str_Fmt_Num(num + num * (MBString.Str_Num_Val(text2) / 100m) + (num + num * (MBString.Str_Num_Val(text2) / 100m)) * (MBString.Str_Num_Val(text) / 100m), 0));
		}
	}

	/// <summary>
	/// Sorts the change identifiers by their padded keys, keeping OrigChg in step, then writes the
	/// next identifier into TextX and sets Changes to -1. When Grd is -1, it also clears column 9
	/// of Grid2's current row.
	/// </summary>
	public void Incr_Chg(string[] OrigChg, string[] PadOrigChg, Control TextX, int Grd)
	{
		decimal num = default(decimal);
		string text = string.Empty;
		long num2 = 0L;
		int num3 = 0;
		string text2 = string.Empty;
		int num4 = 2;
		// A gnome sort starting at index 2. After a swap it steps back, but never below 2, so
		// index 0 is never compared and elements from index 1 up are ordered.
		while (num4 < PadOrigChg.GetUpperBound(0) + 1)
		{
			if (PadOrigChg[num4].CompareTo(PadOrigChg[num4 - 1]) < 0)
			{
				MBString.Str_Swp_Str(ref PadOrigChg[num4], ref PadOrigChg[num4 - 1]);
				MBString.Str_Swp_Str(ref OrigChg[num4], ref OrigChg[num4 - 1]);
				if (num4 > 2)
				{
					num4--;
				}
			}
			else
			{
				num4++;
			}
		}
		// After sorting, the last element holds the highest identifier.
		text2 = OrigChg[OrigChg.GetUpperBound(0)];
		if (MBString.Str_Not_Ins(0, text2, "1234567890,."))
		{
			// For a value with a hyphen, the number after the last hyphen is incremented: "CO-7"
			// becomes "CO-8". If Str_Not_Ins flags the value and it has no hyphen, nothing is
			// written and Changes is not touched.
			if (text2.IndexOf('-') >= 0)
			{
				num3 = text2.LastIndexOf("-") + 1;
				num2 = (long)MBString.Str_Num_Val(text2.Substring(num3)) + 1;
				text = text2.Substring(0, num3) + num2.ToString();
				TextX.Text = text;
				if (Grd == -1)
				{
					Grid2.set_TextMatrix(Grid2.Row, 9, "");
				}
				Changes = -1;
			}
		}
		else
		{
			// A value that is purely numeric is incremented by one: "12" becomes "13".
			num = MBString.Str_Num_Val(text2);
			TextX.Text = (num + decimal.One).ToString();
			if (Grd == -1)
			{
				Grid2.set_TextMatrix(Grid2.Row, 9, "");
			}
			Changes = -1;
		}
	}

	private void Grid2_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
	{
		GridManager.Grd_Srt(Grid2, false, ref sortedEditableGridWithLineNum);
		Grid2.ClearMultiSelect();
		Grid2.RepaintCurrentRowAndColumnHeaderCells();
	}

	private void Grid2_DblClick(object eventSender, EventArgs eventArgs)
	{
		GridManager.Grd_Dbc(Grid2, Text3);
	}

	private void Grid2_EnterCell(object eventSender, EventArgs eventArgs)
	{
		SubDta = Grid2.CtlText;
	}

	private void Grid2_ColResize(object eventSender, EventArgs eventArgs)
	{
		GridManager.Grd_Col_Sze(Btn_Gtx[2], Grid2, Text3);
	}

	private void Grid2_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
	{
		GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[2], Grid2, Text3, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
	}

	private void Grid2_MultiCellSelectionChanged(object Sender, EventArgs e)
	{
		StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
	}

	private void Grid2_Enter(object eventSender, EventArgs eventArgs)
	{
		GlobalConstants.WndSql = "";
		GridManager.Grd_Gfc(Grid2);
		if (Grid2.Redraw && SSTab1.SelectedIndex != 1)
		{
			SSTab1.SelectedIndex = 1;
		}
	}

	/// <summary>
	/// Same F12 history lookup as Grid1, using the subcontract histories. Other keys are classed as
	/// insert/paste (including Enter over a multi-row selection) or delete/cut, and those are
	/// followed by a single total recalculation.
	/// </summary>
	private void Grid2_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
	{
		if (eventArgs.KeyCode == Keys.F12 && Grid2.CurrentCellHasChangeHistory)
		{
			int rowIdColumn = Grid2.Cols - 1;
			string columnDataField = GridManager.GetFieldOfColumnNumber(Grid2, Grid2.Col);
			List<FieldChange> list = subcontractChangeGridHistories.FindAll((FieldChange x) => x.RecordID == Grid2.get_TextMatrix(Grid2.Row, rowIdColumn) && x.DataField == columnDataField);
			if (list.Count > 0)
			{
				RecordHistory.ShowFieldHistory(list, list[0].DataField, "Row", Grid2.Row.ToString(), this);
			}
			eventArgs.Handled = true;
			return;
		}
		int Rfs_Cll = 0;
		bool flag = false;
		bool flag2 = false;
		if (eventArgs.KeyCode == Keys.Insert || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V))
		{
			flag = true;
		}
		else if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
		{
			flag2 = true;
		}
		else if (eventArgs.KeyCode == Keys.Return && Grid2.RowSel != Grid2.Row)
		{
			flag = true;
		}
		if (flag)
		{
			// Set only around the GridManager calls so Grid2_LeaveCell, if it is raised meanwhile,
			// skips its own recalculation. It is cleared right afterward.
			mblnSkipCalc = true;
		}
		GridManager.Grd_Dwn_Spc(ref SubDta, Grid2, eventArgs.KeyCode, eventArgs.Modifiers);
		GridManager.Grd_Dwn(ref Rfs_Cll, 0, ref Changes, Grid2, Text3, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[2], FormManager.FindJobAndPhase(this, Text3));
		if (IsShowingSecurity)
		{
			FormManager.UpdateSecurityIndicator(Grid2);
		}
		mblnSkipCalc = false;
		if (flag | flag2)
		{
			// Refreshes the grid and processes pending messages before recomputing, so Clc_Ttl
			// reads the grid after the insert or delete.
			Grid2.Refresh();
			Application.DoEvents();
			Clc_Ttl();
		}
	}

	private void Grid2_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
	{
		// Enter on an empty column-7 cell first copies the editor's text into the cell.
		if (eventArgs.KeyChar == '\r' && Grid2.Col == 7 && Grid2.get_TextMatrix(Grid2.Row, 7) == "" && Text3.Text != "")
		{
			Grid2.set_TextMatrix(Grid2.Row, 7, Text3.Text);
		}
		int KeyAsc = eventArgs.KeyChar;
		GridManager.Grd_Prs(ref KeyAsc, Grid2, Text3, ref Changes, Btn_Gtx[2]);
	}

	private void Grid2_LeaveCell(object eventSender, EventArgs eventArgs)
	{
		int num = 0;
		string text = string.Empty;
		int sta_Sts = 0;
		GridManager.Grd_Lvc(Grid2);
		if (Grid2.Redraw)
		{
			// The change check is skipped while mblnSkipCalc is set, so recalculation waits for
			// Grid2_KeyDownEvent.
			if (SubDta != Grid2.CtlText && !mblnSkipCalc)
			{
				Grid2.Refresh();
				Clc_Ttl();
			}
			SubDta = Grid2.CtlText;
			// A status code in column 10 is replaced by its label on every row from Row to RowSel
			// inclusive, in either direction. A code outside 1–6 leaves the label empty, so those
			// cells are cleared.
			if (Grid2.Col == 10)
			{
				Text3.Tag = "";
				sta_Sts = (int)MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 10));
				switch (sta_Sts)
				{
				case 1:
					text = "1 - Approved";
					break;
				case 2:
					text = "2 - Open";
					break;
				case 3:
					text = "3 - Review";
					break;
				case 4:
					text = "4 - Disputed";
					break;
				case 5:
					text = "5 - Void";
					break;
				case 6:
					text = "6 - Rejected";
					break;
				}
				if (Grid2.RowSel >= Grid2.Row)
				{
					num = Grid2.Row;
					while (num <= Grid2.RowSel)
					{
						Grid2.set_TextMatrix(num, 10, text);
						num++;
					}
				}
				else
				{
					num = Grid2.RowSel;
					while (num <= Grid2.Row)
					{
						Grid2.set_TextMatrix(num, 10, text);
						num++;
					}
				}
			}
		}
	}

	private void Grid2_Leave(object eventSender, EventArgs eventArgs)
	{
		GridManager.Grd_Lfc(Grid2, Text3, Btn_Gtx[2]);
	}
}
