/*
 * Fills indexed control arrays from separately declared control fields, with one initializer per
 * array. Each null field is skipped, so its slot keeps whatever value it already held.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;


using System.Windows.Forms;
using PelraRo.Resources;
using System.Resources;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	partial class Frm6_2
	{
		private void InitializeMnu_Pop()
		{
			if( _Mnu_Pop_0 != null) this.Mnu_Pop[0] = _Mnu_Pop_0;
		}
		private void InitializeText1()
		{
			if( _Text1_0 != null) this.Text1[0] = _Text1_0;
			// The indexes are sparse and out of order, so Text1 must already accept index 33 when
			// this runs.
			if( _Text1_33 != null) this.Text1[33] = _Text1_33;
			if( _Text1_30 != null) this.Text1[30] = _Text1_30;
			if( _Text1_28 != null) this.Text1[28] = _Text1_28;
		}
		private void InitializeBtn_Gtx()
		{
			if( _Btn_Gtx_1 != null) this.Btn_Gtx[1] = _Btn_Gtx_1;
		}
		private void InitializeBtn_View()
		{
			if( _Btn_View_1 != null) this.Btn_View[1] = _Btn_View_1;
		}
	}
}
