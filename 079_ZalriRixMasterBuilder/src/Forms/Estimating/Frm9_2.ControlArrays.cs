/*
 * Stores each separately declared control in its numbered slot of the matching indexed collection,
 * one initializer per collection, so the controls can be reached by index.
 */
namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	partial class Frm9_2
	{
		private void InitializeCostTyp()
		{
			CostTyp[1] = _CostTyp_1;
		}
		private void InitializeBtn_Find()
		{
			Btn_Find[0] = _Btn_Find_0;
		}
		private void InitializeBtn_View()
		{
			// Each line writes its own slot, so the descending order has no effect; slot 0 is not
			// set here.
			Btn_View[4] = _Btn_View_4;
			Btn_View[3] = _Btn_View_3;
			Btn_View[2] = _Btn_View_2;
			Btn_View[1] = _Btn_View_1;
		}
		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}
		private void InitializeCheck1()
		{
			Check1[0] = _Check1_0;
			Check1[1] = _Check1_1;
			// Slot 2 of Check1 is skipped.
			Check1[3] = _Check1_3;
		}
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeText1()
		{
			// Text1 must already exist and take index 40; slots 18, 19, 21 to 23 and 36 to 38 are
			// left unassigned here.
			Text1[0] = _Text1_0;
			Text1[29] = _Text1_29;
			Text1[30] = _Text1_30;
			Text1[31] = _Text1_31;
			Text1[32] = _Text1_32;
			Text1[28] = _Text1_28;
			Text1[2] = _Text1_2;
			Text1[25] = _Text1_25;
			Text1[12] = _Text1_12;
			Text1[13] = _Text1_13;
			Text1[24] = _Text1_24;
			Text1[14] = _Text1_14;
			Text1[15] = _Text1_15;
			Text1[34] = _Text1_34;
			Text1[16] = _Text1_16;
			Text1[20] = _Text1_20;
			Text1[33] = _Text1_33;
			Text1[6] = _Text1_6;
			Text1[27] = _Text1_27;
			Text1[17] = _Text1_17;
			Text1[7] = _Text1_7;
			Text1[26] = _Text1_26;
			Text1[39] = _Text1_39;
			Text1[11] = _Text1_11;
			Text1[10] = _Text1_10;
			Text1[9] = _Text1_9;
			Text1[8] = _Text1_8;
			Text1[3] = _Text1_3;
			Text1[1] = _Text1_1;
			Text1[4] = _Text1_4;
			Text1[5] = _Text1_5;
			Text1[35] = _Text1_35;
			Text1[40] = _Text1_40;
		}
	}
}
