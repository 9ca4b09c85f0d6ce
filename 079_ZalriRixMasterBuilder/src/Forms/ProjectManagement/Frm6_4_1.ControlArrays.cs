/*
 * Gathers the form's individually declared controls into indexed control-array collections and
 * defines numbered grid columns. Each Initialize method stores a control in the slot whose number
 * matches its field's suffix, so code can reach them by index.
 */
using System.ComponentModel;
using System.Windows.Forms;

using MasterBuilder2;


using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;



namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_4_1
		: VbxForm
	{

		/// <summary>
		/// Members run from 1 to 16 with no gaps; no member has value 0, so default(Grid2Column)
		/// has no name.
		/// </summary>
		public enum Grid2Column
			: int
		{
			Description = 1,
			BudgetHours = 2,
			BudgetUnits = 3,
			BudgetAmount = 4,
			OverheadRate = 5,
			Vendor = 6,
			Subcontract = 7,
			SubcontractLine = 8,
			ChangeNumber = 9,
			Status = 10,
			Date = 11,
			CostCode = 12,
			CostType = 13,
			UserDefined = 14,
			Notes = 15,
			SubcontractLineRef = 16,
		}

		/// <summary>
		/// Each line writes a distinct index, so the order of assignments does not change the
		/// result.
		/// </summary>
		private void InitializeChgComb()
		{
			ChgComb[1] = _ChgComb_1;
			ChgComb[0] = _ChgComb_0;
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

		/// <summary>
		/// Only slots 1, 2 and 4 are filled here; slots 0 and 3 are not assigned by this method.
		/// </summary>
		private void InitializeBtn_View()
		{
			Btn_View[2] = _Btn_View_2;
			Btn_View[1] = _Btn_View_1;
			Btn_View[4] = _Btn_View_4;
		}

		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[2] = _Btn_Gtx_2;
			Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeCheck1()
		{
			Check1[3] = _Check1_3;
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

		/// <summary>
		/// Slots 0 through 33 are filled except 30, which this method leaves unassigned.
		/// </summary>
		private void InitializeText1()
		{
			Text1[25] = _Text1_25;
			Text1[23] = _Text1_23;
			Text1[24] = _Text1_24;
			Text1[22] = _Text1_22;
			Text1[21] = _Text1_21;
			Text1[29] = _Text1_29;
			Text1[28] = _Text1_28;
			Text1[14] = _Text1_14;
			Text1[27] = _Text1_27;
			Text1[32] = _Text1_32;
			Text1[31] = _Text1_31;
			Text1[26] = _Text1_26;
			Text1[20] = _Text1_20;
			Text1[19] = _Text1_19;
			Text1[16] = _Text1_16;
			Text1[15] = _Text1_15;
			Text1[13] = _Text1_13;
			Text1[10] = _Text1_10;
			Text1[9] = _Text1_9;
			Text1[6] = _Text1_6;
			Text1[5] = _Text1_5;
			Text1[4] = _Text1_4;
			Text1[33] = _Text1_33;
			Text1[0] = _Text1_0;
			Text1[18] = _Text1_18;
			Text1[17] = _Text1_17;
			Text1[12] = _Text1_12;
			Text1[11] = _Text1_11;
			Text1[7] = _Text1_7;
			Text1[8] = _Text1_8;
			Text1[3] = _Text1_3;
			Text1[2] = _Text1_2;
			Text1[1] = _Text1_1;
		}
	}
}
