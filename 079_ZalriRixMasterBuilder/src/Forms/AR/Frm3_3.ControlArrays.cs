/*
 * Fills the form's indexed control collections by storing each separately declared control in the
 * slot matching the number at the end of its name, and declares a private card-type enumeration.
 */
using System.Data.SqlClient;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.ADO;
namespace ZalriRix.MasterBuilder.Forms.AR
{
	partial class Frm3_3 : VbxForm
	{
		private void InitializeLabel1()
		{
			this.Label1[2] = _Label1_2;
			this.Label1[0] = _Label1_0;
			this.Label1[1] = _Label1_1;
			this.Label1[3] = _Label1_3;
			this.Label1[4] = _Label1_4;
			this.Label1[5] = _Label1_5;
			this.Label1[6] = _Label1_6;
			this.Label1[7] = _Label1_7;
			this.Label1[8] = _Label1_8;
		}
		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}
		private void InitializeText1()
		{
			// Indices are sparse: only 1, 2, 4, 5, 6, 7, 15 and 33 are filled here, so any other
			// slot gets nothing from this method.
			this.Text1[2] = _Text1_2;
			this.Text1[1] = _Text1_1;
			this.Text1[33] = _Text1_33;
			this.Text1[6] = _Text1_6;
			this.Text1[5] = _Text1_5;
			this.Text1[4] = _Text1_4;
			this.Text1[7] = _Text1_7;
			this.Text1[15] = _Text1_15;
		}
		private void InitializeBtn_View()
		{
			this.Btn_View[1] = _Btn_View_1;
		}
		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[2] = _Btn_Gtx_2;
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
		private void InitializeOpt_Dsply()
		{
			this.Opt_Dsply[2] = _Opt_Dsply_2;
			this.Opt_Dsply[0] = _Opt_Dsply_0;
			this.Opt_Dsply[1] = _Opt_Dsply_1;
		}
		/// <summary>
		/// Each member has an explicit integer value, 0 through 4, so the number behind each card
		/// type is fixed.
		/// </summary>
		private enum CardType : int
		{
			Visa = 0,
			MasterCard = 1,
			AmericanExpress = 2,
			Discover = 3,
			ACH = 4
		}
	} //end of root class
} //end of namespace ZalriRix.MasterBuilder.Forms.AR
