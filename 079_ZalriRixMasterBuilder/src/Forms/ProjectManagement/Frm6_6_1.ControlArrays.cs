/*
 * Groups the form's separately declared controls into indexed collections and declares GridColumn,
 * a set of 21 named integer values. There is one small method per collection, and each stores
 * every control under the index given by its field name's suffix. Nothing here creates controls:
 * each method copies existing field references. Those fields must already hold their controls
 * before these methods run, or the slots receive null.
 */
using System;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_6_1 : VbxForm
	{
		#region Variable Declarations

		/// <summary>
		/// Enum GridColumn
		/// </summary>
		public enum GridColumn
		{
			/// <summary>
			/// Numbering starts at 1 and runs without gaps to 21, so casting 0 or 22 to GridColumn
			/// gives no named member; for example, (int)GridColumn.Quantity is 5.
			/// </summary>
			Part = 1,
			Description = 2,
			AlphaPart = 3,
			Unit = 4,
			Quantity = 5,
			Price = 6,
			Total = 7,
			ToDate = 8,
			Current = 9,
			Canceled = 10,
			IsSubjectToGST=11,
			IsSubjectToPST=12,
			IsSubjectToHST=13,
			CostCode = 14,
			CostType = 15,
			Taxable = 16,
			InventoryLocation = 17,
			Account = 18,
			Subaccount = 19,
			UserDef = 20,
			Notes = 21
		}
		#endregion
		#region Methods

		/// <summary>
		/// Indices 0 through 37 and 40 through 54 are filled, while 38 and 39 get no control in
		/// this method. The statements are not in index order, but each line writes a different
		/// slot.
		/// </summary>
		private void InitializeText1() {
			this.Text1[11] = _Text1_11;
			this.Text1[35] = _Text1_35;
			this.Text1[34] = _Text1_34;
			this.Text1[32] = _Text1_32;
			this.Text1[31] = _Text1_31;
			this.Text1[25] = _Text1_25;
			this.Text1[30] = _Text1_30;
			this.Text1[29] = _Text1_29;
			this.Text1[28] = _Text1_28;
			this.Text1[12] = _Text1_12;
			this.Text1[27] = _Text1_27;
			this.Text1[26] = _Text1_26;
			this.Text1[24] = _Text1_24;
			this.Text1[23] = _Text1_23;
			this.Text1[22] = _Text1_22;
			this.Text1[21] = _Text1_21;
			this.Text1[37] = _Text1_37;
			this.Text1[36] = _Text1_36;
			this.Text1[6] = _Text1_6;
			this.Text1[20] = _Text1_20;
			this.Text1[19] = _Text1_19;
			this.Text1[16] = _Text1_16;
			this.Text1[15] = _Text1_15;
			this.Text1[14] = _Text1_14;
			this.Text1[13] = _Text1_13;
			this.Text1[10] = _Text1_10;
			this.Text1[9] = _Text1_9;
			this.Text1[5] = _Text1_5;
			this.Text1[4] = _Text1_4;
			this.Text1[33] = _Text1_33;
			this.Text1[0] = _Text1_0;
			this.Text1[18] = _Text1_18;
			this.Text1[17] = _Text1_17;
			this.Text1[7] = _Text1_7;
			this.Text1[8] = _Text1_8;
			this.Text1[3] = _Text1_3;
			this.Text1[2] = _Text1_2;
			this.Text1[1] = _Text1_1;
			this.Text1[40] = _Text1_40;
			this.Text1[41] = _Text1_41;
			this.Text1[42] = _Text1_42;
			this.Text1[43] = _Text1_43;
			this.Text1[44] = _Text1_44;
			this.Text1[45] = _Text1_45;
			this.Text1[46] = _Text1_46;
			this.Text1[47] = _Text1_47;
			this.Text1[48] = _Text1_48;
			this.Text1[49] = _Text1_49;
			this.Text1[50] = _Text1_50;
			this.Text1[51] = _Text1_51;
			this.Text1[52] = _Text1_52;
			this.Text1[53] = _Text1_53;
			this.Text1[54] = _Text1_54;
		}
		private void InitializeCmb_Lst() {
			this.Cmb_Lst[1] = _Cmb_Lst_1;
		}
		/// <summary>
		/// Slot numbers follow the field suffixes, so here slots 1 and 2 are set and slot 0 is not.
		/// </summary>
		private void InitializePchComb() {
			this.PchComb[2] = _PchComb_2;
			this.PchComb[1] = _PchComb_1;
		}
		private void InitializeMnu_Pop() {
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}
		private void InitializeBtn_Find() {
			this.Btn_Find[0] = _Btn_Find_0;
		}
		private void InitializeBtn_View() {
			this.Btn_View[2] = _Btn_View_2;
			this.Btn_View[1] = _Btn_View_1;
			this.Btn_View[3] = _Btn_View_3;
		}
		private void InitializeBtn_Gtx() {
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}
		private void InitializeCheck1() {
			this.Check1[2] = _Check1_2;
			this.Check1[1] = _Check1_1;
		}
		private void InitializeBtn_Wnd() {
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeBtn_Sht() {
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		#endregion
	}
}
