/*
 * Drives the bank reconciliation grid's floating edit box and grid-window button by passing each
 * event on to GridManager. The shared Changes flag goes by ref, so the helpers can record edits on
 * the form. It also attaches an F7 handler to each menu dropdown that holds tagged leaf items, and
 * shows or clears security indicators on the main menu when View Security is toggled.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	// 1-5 Bank Reconciliation: the grid's edit box (Text6) and the grid window button, handled as
	// on the other GL grid screens (1-3).
	internal partial class Frm1_5 : VbxForm
	{
		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Wnd(Grid1, Text6, ref Changes);
		}

		private void Btn_Gtx_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			// LstFcs is -1 only while the pointer is over this button, and MouseLeave sets it back
			// to 0.
			LstFcs = -1;
		}

		private void Btn_Gtx_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Text6_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			// When the selection spans columns, it is collapsed back to the current cell and that
			// single cell is highlighted again.
			if (Grid1.ColSel != Grid1.Col)
			{
				// The whole selected range is repainted in the normal colours before ColSel
				// collapses, so no stray columns stay highlighted.
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}
			// Every text change is copied into the current cell at once, not only when the edit is
			// committed.
			Grid1.CtlText = Text6.Text;
		}

		private void Text6_Enter(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text6);
		}

		private void Text6_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			GridManager.Grt_Dwn(Grid1, Text6, KeyCode, ref Changes);
		}

		private void Text6_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			// A connection is opened for each keypress and disposed when the handler ends.
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				// The key is copied first because Grd_Prt may change KeyAscii through ref. Totals
				// are recalculated after an Enter key even if Grd_Prt consumed it.
				int KeyAscii1 = KeyAscii;
				GridManager.Grd_Prt(connection, Grid1, Text6, ref Changes, ref KeyAscii);
				if (KeyAscii1 == 13)
				{
					Dsp_Ttl();
				}
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				// A key consumed by Grd_Prt becomes '\0'; any other value goes back to the box as
				// the possibly rewritten character.
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text6_Leave(Object eventSender, EventArgs eventArgs)
		{
			// The cell is committed only while this form is active.
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			// This step and hiding the box run even when another form is active.
			GridManager.Grt_Lfc(Text6, Grid1, Btn_Gtx[1]);
			Text6.Visible = false;
		}
			private void Frm1_5_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
		}

		#region Security
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			// Recurses into nested menus. A dropdown with three tagged leaves is visited three
			// times, but removing before adding leaves it with one KeyDown subscription.
			for (var i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
					continue;
				if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
				else if (menuItem.DropDownItems[i].Tag != null)
				{
					menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
					menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (var i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
					continue;
				if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
				else if (menuItem.DropDownItems[i].Tag != null)
					menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			// Only F7 changes option security.
			if (e.KeyCode != Keys.F7)
				return;
			// The handler is attached only to menuItem.DropDown, so sender is that dropdown.
			ToolStripDropDownMenu dropdown = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(dropdown);
			if (IsShowingSecurity)
				FormManager.UpdateSecurityIndicatorForMenuItem(this, dropdown);
		}

		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked)
			{
				// IsShowingSecurity mirrors the check so DropDownItem_KeyDown knows whether to
				// refresh a single indicator.
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
			}
		}
		#endregion
	}
}
