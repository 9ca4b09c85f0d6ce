/*
 * Fills the form's indexed control collections by storing each separately declared control at its
 * number, so other code can reach them as Label1[0], Text1[28] and so on.
 */
using System.Windows.Forms;

using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Labed;
using ZalriRix.MasterBuilder.CodePort.Majic;
using static ZalriRix.MasterBuilder.GlobalConstants;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary> Form used to display text and optionally print reports</summary>
	internal partial class Frm6_10 : VbxForm
	{
		#region System supplied code
		private void InitializeLabel1()
		{
			Label1[0] = _Label1_0;
		}

		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeBtn_View()
		{
			// Only index 1 is set, not 0.
			Btn_View[1] = _Btn_View_1;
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

		private void InitializeText1()
		{
			// Text1 slots are sparse: only 0, 1, 2, 28, 30 and 33 are set here.
			Text1[33] = _Text1_33;
			Text1[2] = _Text1_2;
			Text1[1] = _Text1_1;
			Text1[30] = _Text1_30;
			Text1[28] = _Text1_28;
			Text1[0] = _Text1_0;
		}
		#endregion		
	}
}
