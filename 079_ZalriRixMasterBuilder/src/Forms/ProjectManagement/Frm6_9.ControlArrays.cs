/*
 * Stores each separately declared control in a slot of its form-level control array, so other code
 * can reach the control by index; slots not listed here are left untouched.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_9
		: VbxForm
	{
		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = this._Mnu_Pop_0;
		}
		private void InitializeBtn_View()
		{
			this.Btn_View[1] = this._Btn_View_1;
		}
		private void InitializeHotlist()
		{
			this.Hotlist[3] = this._Hotlist_3;
		}
		private void InitializeMnu_Round()
		{
			this.Mnu_Round[0] = this._Mnu_Round_0;
			this.Mnu_Round[1] = this._Mnu_Round_1;
			this.Mnu_Round[2] = this._Mnu_Round_2;
		}
		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = this._Btn_Gtx_1;
		}
		private void InitializeOption1()
		{
			this.Option1[1] = this._Option1_1;
			this.Option1[0] = this._Option1_0;
		}
		private void InitializeText1()
		{
			this.Text1[0] = this._Text1_0;
			// Text1 indices are sparse: only slots 0, 28, 30 and 33 are set, so Text1 must accept
			// index 33.
			this.Text1[33] = this._Text1_33;
			this.Text1[28] = this._Text1_28;
			this.Text1[30] = this._Text1_30;
		}
	}
}
