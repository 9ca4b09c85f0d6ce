/*
 * Handles the takeoff screen's header controls: job number, summary boxes, cost type and bid
 * item/phase combos, check boxes, margin/markup options and view buttons. Enter handlers bring the
 * control's tab to the front and hand the control to FormManager. KeyDown handlers send keys to
 * the field history viewer while IsShowingFieldHistory is on. Leave handlers finish the field and
 * then may load a takeoff, add a cost code name or rerun Clc_Smry. Edits set Changes to -1. This
 * is skipped while isInitializingComponent or mblnLoadingTakeoff is set, so filling the screen
 * from code does not count as a user change.
 */
using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: the header boxes, combos and check boxes. Text1 (job number, notes) as 9-3's
	// Text1_*; the summary entries Text3/Text7, the cost type combos Combo1, the bid item/phase
	// combos ptotkfcomb and the check boxes as the entry screens' Text/Combo1/Check1 handlers
	// (Frm6_3, Frm6_11_1 Cmb_Lst_Click, 9-2 Btn_View_Click).
	internal partial class Frm9_5 : VbxForm
	{
		private void Text1_Enter(object eventSender, EventArgs eventArgs)
		{
			// Leave handlers skip their work once when LstFcs is -1 and then reset it. Clearing it
			// on entry means the next Leave of this box does its work.
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
		}

		private void Text1_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// The modifier keys sit in KeyData's high bits: Shift is 0x10000, Control 0x20000 and
			// Alt 0x40000. Dividing by 65536 gives a 1/2/4 flag set. For example, Ctrl+Shift+A is
			// 0x30041, which gives 3.
			int Shift = (int)eventArgs.KeyData / 65536;
			// In history mode every key is swallowed so the box cannot be edited. Only F12 on a
			// box with change history opens that field's history, keyed by the job number text.
			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					RecordHistory.ShowFieldHistory(headerHistories, ((VbxTextBox)eventSender).DataField, "Takeoff", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng may replace the character or zero it. A zero marks the key handled, and
			// whatever value comes back is written to KeyChar.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(object eventSender, EventArgs eventArgs)
		{
			// A pending -1 cancels this Leave's work once and is cleared, so the following Leave
			// runs normally.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			int index = Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Lfc(Text1[index]);
			// Leaving the job number with a number in it shows that job's takeoff.
			if (index == 0 && Text1[0].Enabled && MBString.Str_Num_Val(Text1[0].Text) > 0 &&
				Form.ActiveForm != null && Form.ActiveForm == this)
			{
				// This runs only while this form is still the active form, so focus lost by
				// switching to another window does not load a job. The connection is disposed as
				// soon as Dsp_Rcd returns.
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
				}
				// Focus moves to the next tab stop only when Dsp_Rcd has left the job number box
				// disabled.
				if (!Text1[0].Enabled)
				{
					FormManager.Frm_Nxt_Tab(this);
				}
			}
		}

		private void Text3_Enter(object eventSender, EventArgs eventArgs)
		{
			// The summary boxes live on tab 3, so entering one by keyboard shows its page first.
			if (SSTab1.SelectedIndex != 3)
			{
				SSTab1.SelectedIndex = 3;
			}
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text3[Array.IndexOf(Text3, eventSender)]);
		}

		private void Text3_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			HeaderBox_KeyDown((VbxTextBox)eventSender, eventArgs);
		}

		private void Text3_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text3[Array.IndexOf(Text3, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text3_Leave(object eventSender, EventArgs eventArgs)
		{
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			int index = Array.IndexOf(Text3, eventSender);
			FormManager.Frm_Txt_Lfc(Text3[index]);
			// Boxes 21 and up hold cost codes.
			if (index >= 21)
			{
				// A cost code shows its name after it, as Red_Tkf reads it.
				decimal code = MBString.Str_Num_Val(Text3[index].Text);
				// A code such as "4100" becomes "4100 - " followed by the name read from cstcde. A
				// box that already contains " - " is left alone, so leaving it twice never appends
				// the name again. An empty name leaves the bare code.
				if (code > 0 && !Text3[index].Text.Contains(" - "))
				{
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						string name = DBFunctions.Dbs_Red_Dsc(connection, "cstcde", code.ToString());
						if (name.Length > 0)
						{
							Text3[index].Text = code.ToString() + " - " + name;
						}
					}
				}
			}
			else if (index == 5)
			{
				// The third bonding limit is everything over the second.
				Text3[6].Text = Text3[5].Text + "+";
			}
			// Only boxes 0-13 feed the summary; the cost code boxes and 14-20 do not rerun
			// Clc_Smry. The recalculation is skipped while a takeoff is being loaded.
			if (index <= 13 && !mblnLoadingTakeoff)
			{
				Clc_Smry();
			}
		}

		private void Text7_Enter(object eventSender, EventArgs eventArgs)
		{
			// The Text7 boxes are on tab 4.
			if (SSTab1.SelectedIndex != 4)
			{
				SSTab1.SelectedIndex = 4;
			}
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text7[Array.IndexOf(Text7, eventSender)]);
		}

		private void Text7_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			HeaderBox_KeyDown((VbxTextBox)eventSender, eventArgs);
		}

		private void Text7_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text7[Array.IndexOf(Text7, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text7_Leave(object eventSender, EventArgs eventArgs)
		{
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			int index = Array.IndexOf(Text7, eventSender);
			FormManager.Frm_Txt_Lfc(Text7[index]);
			// Every Text7 box reruns Clc_Smry on Leave, unless a takeoff is loading.
			if (!mblnLoadingTakeoff)
			{
				Clc_Smry();
			}
		}

		/// <summary>
		/// Key handling of the summary boxes: F12 shows a field's history while history is on.
		/// </summary>
		private void HeaderBox_KeyDown(VbxTextBox textBox, KeyEventArgs eventArgs)
		{
			if (IsShowingFieldHistory)
			{
				if (textBox.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					RecordHistory.ShowFieldHistory(headerHistories, textBox.DataField, "Takeoff", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			LstFcs = 0;
			// The modifier flags are derived the same way as in Text1_KeyDown.
			FormManager.Frm_Key_Dwn(textBox, (int)eventArgs.KeyCode, (int)eventArgs.KeyData / 65536, ref Changes);
		}

		private void Combo1_Enter(object eventSender, EventArgs eventArgs)
		{
			if (SSTab1.SelectedIndex != 3)
			{
				SSTab1.SelectedIndex = 3;
			}
			// Combo entry does not reset LstFcs, unlike the text boxes.
			FormManager.Frm_Cmb_Gfc((Control)eventSender);
		}

		private void Combo1_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					RecordHistory.ShowFieldHistory(headerHistories, ((VbxComboBox)eventSender).DataField, "Takeoff", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Cmb_Dwn((VbxComboBox)eventSender, ref KeyCode);
		}

		private void Combo1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void combo1_Click(object eventSender, EventArgs eventArgs)
		{
			// Selections made while the form is built, while a takeoff loads, or while FrmLod is
			// nonzero do not mark the record changed.
			if (isInitializingComponent || mblnLoadingTakeoff || FrmLod != 0)
			{
				return;
			}
			Changes = -1;
		}

		private void combo1_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			// Forwarding here means a selection made without a mouse click also marks the record
			// changed.
			combo1_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// The bid item (1) and phase (5) combos choose which part of the takeoff Grid6 shows:
		/// the grid being left is written back to the takeoff first. The others (2-4, 6-8) are
		/// the summary's bid item and phase choices.
		/// </summary>
		private void ptotkfcomb_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			if (isInitializingComponent || FrmLod != 0)
			{
				return;
			}
			int index = Array.IndexOf(ptotkfcomb, eventSender);
			// Combos 2-4 and 6-8 only mark the record changed; they never redraw the grid.
			if (index != 1 && index != 5)
			{
				if (!mblnLoadingTakeoff)
				{
					Changes = -1;
				}
				return;
			}
			// Both the item and the phase must be chosen before the grid can be switched; while
			// the combos are still being filled one may be empty.
			if (ptotkfcomb[1].SelectedItem == null || ptotkfcomb[5].SelectedItem == null)
			{
				return;
			}
			decimal newItem = MBString.Str_Num_Val(ptotkfcomb[1].SelectedItem.ToString());
			decimal newPhase = MBString.Str_Num_Val(ptotkfcomb[5].SelectedItem.ToString());
			// Click and SelectedIndexChanged both reach this method for one selection. This check
			// lets only the first do the save and reread; reselecting the shown pair also does
			// nothing.
			if (newItem == LstItm && newPhase == LstPhs)
			{
				return;
			}
			// The grid is saved only when the job box is disabled or this is a template. LstItm
			// and LstPhs still hold the old pair, so the rows are written under the item and phase
			// they were showing. The save must come before the two assignments below.
			if (!Text1[0].Enabled || IsTemplate)
			{
				Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			}
			LstItm = newItem;
			LstPhs = newPhase;
			// Red_Grd is given the pointer for the selected bid item position; the new phase
			// reaches it only through LstPhs.
			Red_Grd(GetBidItemPointer(ptotkfcomb[1].SelectedIndex));
			UpdateGridRowTagIndicators();
		}

		private void ptotkfcomb_Click(object eventSender, EventArgs eventArgs)
		{
			ptotkfcomb_SelectedIndexChanged(eventSender, eventArgs);
		}

		private void ptotkfcomb_Enter(object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(ptotkfcomb, eventSender);
			// Combos 1 and 5 sit beside the takeoff grid on tab 1; the others are on the summary
			// tab 3.
			int tab = (index == 1 || index == 5) ? 1 : 3;
			if (SSTab1.SelectedIndex != tab)
			{
				SSTab1.SelectedIndex = tab;
			}
			FormManager.Frm_Cmb_Gfc((Control)eventSender);
		}

		private void ptotkfcomb_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			Combo1_KeyDown(eventSender, eventArgs);
		}

		private void ptotkfcomb_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			Combo1_KeyPress(eventSender, eventArgs);
		}

		/// <summary>
		/// The list buttons show the job's bid items (1-4) or phases (5-8) in the lookup grid; the
		/// one picked there is selected in the combo beside the button.
		/// </summary>
		private void Cmb_Lst_Click(object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(Cmb_Lst, eventSender);
			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			// Button 0 does nothing, as do all buttons when there is no positive job number or the
			// takeoff is a template.
			if (index < 1 || job <= 0 || IsTemplate)
			{
				return;
			}
			// Buttons 1-4 list bid items from biditm; buttons 5-8 list phases from jobphs, both
			// filtered by the job number and sorted by number.
			bool isItem = index <= 4;
			GlobalConstants.JobAct = job.ToString();
			GlobalConstants.DlgTxt = isItem
				? "Select biditm.itmnum,biditm.itmnme,biditm.untdsc,biditm.bidqty From biditm Where biditm.recnum = " + job.ToString() + " Order By biditm.itmnum"
				: "Select jobphs.phsnum,jobphs.phsnme,jobphs.untdsc,jobphs.untqty From jobphs Where jobphs.recnum = " + job.ToString() + " Order By jobphs.phsnum";
			GlobalConstants.DlgTtl = isItem ? "Bid Items" : "Job Phases";
			GlobalConstants.DlgEdt = 0;
			// DlgRtn is cleared before the lookup so a value left by an earlier dialog is not
			// taken as a pick. It is cleared again afterwards for the next caller.
			GlobalConstants.DlgRtn = string.Empty;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			string picked = GlobalConstants.DlgRtn;
			GlobalConstants.DlgRtn = string.Empty;
			// An empty or non-positive return means nothing was picked. Otherwise button n selects
			// that number in ptotkfcomb[n], which for 1 and 5 can switch the grid.
			if (MBString.Str_Num_Val(picked) > 0)
			{
				ListBoxManager.Lst_Dft_Cmb(1, ptotkfcomb[index], MBString.Str_Num_Val(picked).ToString());
			}
		}

		private void chk_Include_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			if (isInitializingComponent || mblnLoadingTakeoff)
			{
				return;
			}
			// Changing the check state both marks the record changed and recalculates the summary.
			Changes = -1;
			Clc_Smry();
		}

		private void chk_Include_Click(object eventSender, EventArgs eventArgs)
		{
			// Click only marks the record changed; the recalculation comes from CheckStateChanged.
			if (!isInitializingComponent && !mblnLoadingTakeoff)
			{
				Changes = -1;
			}
		}

		private void chk_Include_Enter(object eventSender, EventArgs eventArgs)
		{
			if (SSTab1.SelectedIndex != 3)
			{
				SSTab1.SelectedIndex = 3;
			}
			LstFcs = 0;
		}

		private void chk_Include_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			if (IsShowingFieldHistory)
			{
				if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					RecordHistory.ShowFieldHistory(headerHistories, ((VbxCheckBox)eventSender).DataField, "Takeoff", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn((VbxCheckBox)eventSender, (int)eventArgs.KeyCode);
		}

		private void chk_Include_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void chkLockBid_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			// The icon and the bid box's enabled state are set before the loading guard, so they
			// follow the check box even while a takeoff is loading.
			img_LockIcon.Visible = chkLockBid.Checked;
			// A locked bid amount is entered by hand; unlocked, it follows the calculation.
			Text7[11].Enabled = chkLockBid.Checked;
			if (isInitializingComponent || mblnLoadingTakeoff)
			{
				return;
			}
			Changes = -1;
			Clc_Smry();
		}

		private void chkLockBid_Click(object eventSender, EventArgs eventArgs)
		{
			chk_Include_Click(eventSender, eventArgs);
		}

		private void chkLockBid_Enter(object eventSender, EventArgs eventArgs)
		{
			if (SSTab1.SelectedIndex != 4)
			{
				SSTab1.SelectedIndex = 4;
			}
			LstFcs = 0;
		}

		private void chkLockBid_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			chk_Include_KeyDown(eventSender, eventArgs);
		}

		private void chkLockBid_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			chk_Include_KeyPress(eventSender, eventArgs);
		}

		/// <summary>
		/// Margin override and markup exclude each other; only the chosen frame is open.
		/// </summary>
		private void optMarginOrMarkup_CheckedChanged(object eventSender, EventArgs eventArgs)
		{
			// CheckedChanged fires for the option turning off as well as the one turning on.
			// Acting only on the checked one makes the frames and recalculation run once per
			// switch.
			if (!((RadioButton)eventSender).Checked)
			{
				return;
			}
			fmeMargin.Enabled = optMarginOrMarkup[1].Checked;
			fmeMarkup.Enabled = optMarginOrMarkup[2].Checked;
			if (isInitializingComponent || mblnLoadingTakeoff)
			{
				return;
			}
			Changes = -1;
			Clc_Smry();
		}

		/// <summary>
		/// Go to Assembly (0), Inventory (3), Row Tags (4) and Go to Part (5).
		/// </summary>
		private void Btn_View_Click(object eventSender, EventArgs eventArgs)
		{
			if (!hasAccess(eventSender))
			{
				return;
			}
			// Each button calls its menu item's handler with that menu item as sender, so the
			// button and the menu share one path. Buttons 1 and 2 have no case.
			switch (Array.IndexOf(Btn_View, eventSender))
			{
				case 0:
					Mnu_GoToAssembly_Click(Mnu_GoToAssembly, eventArgs);
					break;
				case 3:
					Mnu_Inventory_Click(Mnu_Inventory, eventArgs);
					break;
				case 4:
					Mnu_RowTags_Click(Mnu_RowTags, eventArgs);
					break;
				case 5:
					Mnu_GoToPart_Click(Mnu_GoToPart, eventArgs);
					break;
			}
		}

		/// <summary>
		/// The window buttons of the grids: the lookup of the cell being edited.
		/// </summary>
		private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
		{
			// Button 1 opens the lookup for Grid1 and its edit box Text2 on tab 0. Any other
			// button uses Grid6 and Text6 on tab 1.
			if (Array.IndexOf(Btn_Gtx, eventSender) == 1)
			{
				GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
			}
			else
			{
				GridManager.Grd_Wnd(Grid6, Text6, ref Changes);
			}
		}
	}
}
