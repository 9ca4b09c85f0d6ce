using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class GridForm
	{
		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void GridForm_Shown(object sender, EventArgs e)
		{
			// The caption is fitted to the window width, as the window's resize does.
			if (formBasicCaption.Length > 0)
			{
				this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
			}
		}

		private void GridForm_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			// Escape leaves the window, as on the other dialogs; the grid's own editing box takes
			// Escape first while a cell is being edited.
			if (eventArgs.KeyChar == (char)Keys.Escape && !Text2.Focused)
			{
				eventArgs.Handled = true;
				Close();
			}
		}

		// The height of a shown data row, taken before any row is hidden here, and the rows this
		// hid (only those are shown again, so rows hidden for job security stay hidden).
		private int _dataRowHeight;
		private readonly HashSet<int> _hiddenInactiveRows = new HashSet<int>();

		private void chk_ShowInactive_CheckedChanged(object sender, EventArgs e)
		{
			HideShowInactive();
		}

		/// <summary>
		/// Rows marked inactive are hidden unless Show Inactive is ticked; hidden rows keep their
		/// place, so row numbers stay valid.
		/// </summary>
		private void HideShowInactive()
		{
			if (inactiveColumnNum <= 0)
			{
				return;
			}
			int lastRow = GridManager.Fnd_Lst(Grid1);
			if (_dataRowHeight <= 0)
			{
				_dataRowHeight = lastRow >= 1 && Grid1.get_RowHeight(1) > 0 ? Grid1.get_RowHeight(1) : Grid1.get_RowHeight(0);
			}
			Grid1.Redraw = false;
			for (int row = 1; row <= lastRow; row++)
			{
				string inactive = Grid1.get_TextMatrix(row, inactiveColumnNum).Trim().ToUpper();
				bool isInactive = MBString.Str_Num_Val(inactive) != 0 || inactive == "YES" || inactive == "TRUE" || inactive == "Y";
				if (!isInactive) continue;
				if (!chk_ShowInactive.Checked)
				{
					if (Grid1.get_RowHeight(row) > 0 && _hiddenInactiveRows.Add(row)) Grid1.set_RowHeight(row, 0);
				}
				else if (_hiddenInactiveRows.Remove(row))
				{
					Grid1.set_RowHeight(row, _dataRowHeight);
				}
			}
			Grid1.Redraw = true;
		}

		/// <summary>
		/// Widens or narrows the window to the grid's columns, within the screen and no narrower
		/// than the window's minimum.
		/// </summary>
		private void ResizeFormToGrid()
		{
			int columnsWidth = 0;
			for (int column = 0; column < Grid1.Cols; column++)
			{
				columnsWidth += Grid1.get_ColWidth(column);
			}
			int chrome = this.Width - this.ClientSize.Width;
			int wanted = Grid1.Left * 2 + columnsWidth + SystemInformation.VerticalScrollBarWidth + chrome + (int)(8 * GlobalConstants.dpiFactor);
			int maximum = Screen.FromControl(this).WorkingArea.Width;
			this.Width = Math.Max(this.MinimumSize.Width, Math.Min(wanted, maximum));
			if (this.Right > Screen.FromControl(this).WorkingArea.Right)
			{
				this.Left = Math.Max(Screen.FromControl(this).WorkingArea.Left, Screen.FromControl(this).WorkingArea.Right - this.Width);
			}
		}

		/// <summary>
		/// Shows the complete history of the record on the current row of the grid.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			int recordColumn = MBString.Str_Ins_Col(Grid1.Tag.ToString().ToLower(), TblNme.ToLower() + ".recnum", ",");
			if (recordColumn <= 0 || Grid1.Row < 1)
			{
				return;
			}
			decimal recordNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, recordColumn));
			if (recordNumber == 0)
			{
				return;
			}
			List<AuditRecord> history = RecordHistory.GetCompleteHistoryForRecord(TblNme, recordNumber);
			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(history), "History for Record " + recordNumber.ToString(), this);
		}

		/// <summary>
		/// Shows the changes made to the field of the current cell in the record on the current
		/// row.
		/// </summary>
		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
		{
			// The menu item only starts the view; it does not stay checked.
			Mnu_ViewFieldHistory.Checked = false;
			int recordColumn = MBString.Str_Ins_Col(Grid1.Tag.ToString().ToLower(), TblNme.ToLower() + ".recnum", ",");
			if (recordColumn <= 0 || Grid1.Row < 1 || Grid1.Col < 1)
			{
				return;
			}
			decimal recordNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, recordColumn));
			string fields = Grid1.Tag.ToString();
			string dataField = MBString.Str_Nxt_Str(Grid1.Col, ref fields, ",");
			if (recordNumber == 0 || dataField.Length == 0)
			{
				return;
			}
			DateTime recordCreationTime;
			List<FieldChange> changes = RecordHistory.GetFieldChangesForRecord(TblNme, recordNumber, out recordCreationTime);
			RecordHistory.ShowFieldHistory(changes, dataField, ZalriRix.DataAccess.MiddleMan.GetTableDescription(TblNme), recordNumber.ToString(), this);
		}

		/// <summary>
		/// Shows or hides the security of the window's fields and menus. Unsaved grid changes are
		/// saved first, as the record windows ask.
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs e)
		{
			if (Mnu_ViewSecurity.Checked)
			{
				if (Changes != 0)
				{
					if (MBMessageBox.mbMsgBox("This grid contains unsaved changes. Do you want to save these changes before viewing security?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes)
					{
						Mnu_ViewSecurity.Checked = false;
						return;
					}
					Mnu_Save_Click(Mnu_ViewSecurity, e);
					if (Changes != 0)
					{
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
			}
		}
	}
}
