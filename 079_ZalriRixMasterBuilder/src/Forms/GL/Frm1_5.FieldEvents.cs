using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	// 1-5 Bank Reconciliation: the handlers its designer hooks on the menus, labels, the grid
	// button frame and the total boxes. As with the lookup buttons (Btn_Sht, Btn_Wnd, Btn_Gtx), a
	// click on a menu, label or the frame sets LstFcs to -1 so the account box's Leave skips its
	// check for that move, and leaving them sets it back to 0.
	internal partial class Frm1_5 : VbxForm
	{
		private void MenuItem_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void MenuItem_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Label_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Label_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Frame_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Frame_Leave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// A new statement cutoff date (Text1[2]) makes the next Display work out the balance as of
		/// that date again (Dsp_Ttl reads AdjTtlRec), as Btn_Display_Click does for a changed date.
		/// </summary>
		private void Text1_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			if (Array.IndexOf(Text1, eventSender) == 2 && Text1[2].Text.Length > 0 && !Text1[2].ReadOnly)
			{
				AdjTtlRec = -1;
			}
		}

		// The statement balances (Text11, Text12) and the displayed/cleared counts and totals
		// (Text2 to Text5, Text7 to Text10) are read-only figures that Dsp_Ttl writes. Entering one
		// selects its figure for copying; no key changes it.
		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, (Control)eventSender);
		}

		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			// While security indicators are shown every key but F7 is swallowed, as in Text1_KeyDown.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
			}
		}

		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true) || ((TextBoxBase)eventSender).ReadOnly;
		}

		private void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			((TextBoxBase)eventSender).SelectionLength = 0;
		}

		private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			// A figure written by Dsp_Ttl starts unselected.
			((TextBoxBase)eventSender).SelectionLength = 0;
		}

		private void Text8_Enter(Object eventSender, EventArgs eventArgs)
		{
			Text2_Enter(eventSender, eventArgs);
		}

		private void Text8_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			Text2_KeyDown(eventSender, eventArgs);
		}

		private void Text8_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			Text2_KeyPress(eventSender, eventArgs);
		}

		private void Text8_Leave(Object eventSender, EventArgs eventArgs)
		{
			Text2_Leave(eventSender, eventArgs);
		}

		private void Text8_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			Text2_TextChanged(eventSender, eventArgs);
		}
	}
}
