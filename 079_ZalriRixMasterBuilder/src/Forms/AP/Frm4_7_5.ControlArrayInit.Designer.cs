namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_7_5
	{
		#region Windows Form Designer generated code

		private void InitializeText1()
		{
			Text1[4] = _Text1_4;
			Text1[2] = _Text1_2;
		}
		private void InitializeBtn_Grd()
		{
			Btn_Grd[13] = _Btn_Grd_13;
			Btn_Grd[12] = _Btn_Grd_12;
		}
		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}
		private void InitializeLabel5()
		{
			Label5[1] = _Label5_1;
			Label5[0] = _Label5_0;
		}
		private void InitializeBtn_View()
		{
			Btn_View[1] = _Btn_View_1;
			Btn_View[2] = _Btn_View_2;
		}
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[1] = _Btn_Gtx_1;
		}
		private void InitializeLabel3()
		{
			Label3[0] = _Label3_0;
		}
		private void InitializeLabel4()
		{
			Label4[0] = _Label4_0;
		}
		#endregion
	}
}
