/*
 * Fills the form's indexed control groups by storing each separately declared control under its
 * numeric index, so other code can reach a control through its group and number.
 */
namespace ZalriRix.MasterBuilder.Forms.GL
{
	partial class Frm1_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{











		private void InitializeText1()
		{
			// Indexes need not start at zero or be contiguous: this group gets 4, 1 and 2, with
			// nothing written for 0 or 3.
			this.Text1[4] = _Text1_4;
			this.Text1[1] = _Text1_1;
			this.Text1[2] = _Text1_2;
		}
		private void InitializeBtn_Grd()
		{
			// Only slots 13 and 12 are filled here.
			this.Btn_Grd[13] = _Btn_Grd_13;
			this.Btn_Grd[12] = _Btn_Grd_12;
		}
		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}
		private void InitializeLabel5()
		{
			this.Label5[1] = _Label5_1;
			this.Label5[0] = _Label5_0;
		}
		private void InitializeBtn_View()
		{
			this.Btn_View[1] = _Btn_View_1;
			this.Btn_View[2] = _Btn_View_2;
			this.Btn_View[3] = _Btn_View_3;
		}
		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		private void InitializeLabel3()
		{
			this.Label3[1] = _Label3_1;
			this.Label3[0] = _Label3_0;
		}
		private void InitializeLabel4()
		{
			this.Label4[1] = _Label4_1;
			this.Label4[0] = _Label4_0;
		}
	} //end of root class
} //end of namespace ZalriRix.MasterBuilder.Forms.GL
