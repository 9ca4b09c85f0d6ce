using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	partial class Frm1_4 : VbxForm
	{
		#region VBX Member Definition
		#region Initialize Components
		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeLabel2()
		{
			Label2[1] = _Label2_1;
			Label2[0] = _Label2_0;
		}

		private void InitializeBtn_Find()
		{
			Btn_Find[0] = _Btn_Find_0;
		}

		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}

		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeText1()
		{
			Text1[10] = _Text1_10;
			Text1[9] = _Text1_9;
			Text1[11] = _Text1_11;
			Text1[14] = _Text1_14;
			Text1[8] = _Text1_8;
			Text1[28] = _Text1_28;
			Text1[30] = _Text1_30;
			Text1[33] = _Text1_33;
			Text1[6] = _Text1_6;
			Text1[5] = _Text1_5;
			Text1[4] = _Text1_4;
			Text1[0] = _Text1_0;
			Text1[18] = _Text1_18;
			Text1[17] = _Text1_17;
			Text1[7] = _Text1_7;
			Text1[3] = _Text1_3;
			Text1[2] = _Text1_2;
			Text1[1] = _Text1_1;
		}
		#endregion
		#endregion
	}
}
