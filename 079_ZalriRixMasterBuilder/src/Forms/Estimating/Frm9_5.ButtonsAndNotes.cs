using System;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: the shortcut and window buttons beside the header boxes and the notes editor
	// (notes in Text1[3]), as on the other entry screens.
	internal partial class Frm9_5 : VbxForm
	{
		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}
			public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
		{
			// The note is captured before editing so DisplayImportantNote can compare it with the
			// edited text.
			string priorNote = Text1[3].Text;
			FormManager.Frm_Edt_Nte(Text1[3], ref Changes);

			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(priorNote);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}
	}
}
