/*
 * Connects designer-created controls to the indexed control collections of this partial form. Each
 * Initialize method fills one collection by storing each field in the slot whose index equals that
 * field's numeric suffix.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_1 : VbxForm
	{
		private void InitializeReqPrpCmb()
		{
			// Each line writes a different slot, so running 2 before 1 gives the same result as
			// the reverse order.
			ReqPrpCmb[2] = _ReqPrpCmb_2;
			ReqPrpCmb[1] = _ReqPrpCmb_1;
		}

		private void InitializeCmb_Lst()
		{
			Cmb_Lst[1] = _Cmb_Lst_1;
		}

		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeBtn_Find()
		{
			Btn_Find[0] = _Btn_Find_0;
		}

		private void InitializeBtn_View()
		{
			// Only indices 2 to 4 are set here, so lower slots of Btn_View get nothing from this
			// method.
			Btn_View[2] = _Btn_View_2;
			Btn_View[3] = _Btn_View_3;
			Btn_View[4] = _Btn_View_4;
		}

		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeCheck1()
		{
			Check1[2] = _Check1_2;
			Check1[1] = _Check1_1;
		}

		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}

		private void InitializeText1()
		{
			// Twenty-eight fields fill indices 0 to 33; indices 14, 19, 25, 29, 31 and 32 are not
			// assigned here.
			Text1[13] = _Text1_13;
			Text1[5] = _Text1_5;
			Text1[11] = _Text1_11;
			Text1[10] = _Text1_10;
			Text1[27] = _Text1_27;
			Text1[1] = _Text1_1;
			Text1[30] = _Text1_30;
			Text1[28] = _Text1_28;
			Text1[12] = _Text1_12;
			Text1[26] = _Text1_26;
			Text1[24] = _Text1_24;
			Text1[23] = _Text1_23;
			Text1[22] = _Text1_22;
			Text1[21] = _Text1_21;
			Text1[9] = _Text1_9;
			Text1[6] = _Text1_6;
			Text1[20] = _Text1_20;
			Text1[16] = _Text1_16;
			Text1[15] = _Text1_15;
			Text1[4] = _Text1_4;
			Text1[33] = _Text1_33;
			Text1[0] = _Text1_0;
			Text1[18] = _Text1_18;
			Text1[17] = _Text1_17;
			Text1[7] = _Text1_7;
			Text1[8] = _Text1_8;
			Text1[3] = _Text1_3;
			Text1[2] = _Text1_2;
		}
	}
}
