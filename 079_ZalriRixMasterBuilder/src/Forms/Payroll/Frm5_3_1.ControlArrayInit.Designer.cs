using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_3_1 : VbxForm
	{
		private void InitializeCombo1()
		{
			Combo1[8] = _Combo1_8;
			Combo1[7] = _Combo1_7;
			Combo1[5] = _Combo1_5;
			Combo1[4] = _Combo1_4;
			Combo1[3] = _Combo1_3;
			Combo1[2] = _Combo1_2;
			Combo1[1] = _Combo1_1;
		}

		private void InitializeLabel1()
		{
			Label1[3] = _Label1_3;
		}

		private void InitializeText1()
		{
			Text1[14] = _Text1_14;
			Text1[13] = _Text1_13;
			Text1[12] = _Text1_12;
			Text1[7] = _Text1_7;
			Text1[9] = _Text1_9;
			Text1[8] = _Text1_8;
			Text1[6] = _Text1_6;
			Text1[5] = _Text1_5;
			Text1[4] = _Text1_4;
			Text1[2] = _Text1_2;
			Text1[3] = _Text1_3;
			Text1[11] = _Text1_11;
			Text1[32] = _Text1_32;
			Text1[10] = _Text1_10;
			Text1[1] = _Text1_1;
			Text1[0] = _Text1_0;
			Text1[16] = _Text1_16;
			Text1[17] = _Text1_17;
			Text1[18] = _Text1_18;
			Text1[19] = _Text1_19;
			Text1[21] = _Text1_21;
			Text1[22] = _Text1_22;
			Text1[23] = _Text1_23;
		}

		private void InitializeBtn_Find()
		{
			Btn_Find[0] = _Btn_Find_0;
		}

		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}

		private void InitializeCheck1()
		{
			Check1[17] = _Check1_17;
			Check1[16] = _Check1_16;
			Check1[15] = _Check1_15;
			Check1[14] = _Check1_14;
			Check1[13] = _Check1_13;
			Check1[12] = _Check1_12;
			Check1[11] = _Check1_11;
			Check1[10] = _Check1_10;
			Check1[9] = _Check1_9;
			Check1[8] = _Check1_8;
			Check1[7] = _Check1_7;
			Check1[6] = _Check1_6;
			Check1[5] = _Check1_5;
			Check1[4] = _Check1_4;
			Check1[3] = _Check1_3;
			Check1[2] = _Check1_2;
			Check1[1] = _Check1_1;
			Check1[0] = _Check1_0;
		}

		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}
	}
}
