using System;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: the shortcut and window buttons beside the header boxes, as on the other
	// entry screens.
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
	}
}
