/*
 * Loads the Text1, ConTyp, Check1 and button arrays with the controls the layout creates, each
 * control going to the slot given by its name's suffix, so that shared handlers can reach the
 * fields by number. These methods must run after InitializeComponent, because before it the
 * _Text1_ and button fields are still null and would be stored as such.
 */
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_2 : VbxForm
	{
		private void InitializeText1()
		{
			// Text1 is filled by index, so the indexes are not contiguous: 4, 5, 15, 16, 36 to 38
			// and 40 are never assigned here, and those slots keep whatever they held before this
			// runs.
			Text1[0] = _Text1_0;
			Text1[1] = _Text1_1;
			Text1[2] = _Text1_2;
			Text1[3] = _Text1_3;
			Text1[6] = _Text1_6;
			Text1[7] = _Text1_7;
			Text1[8] = _Text1_8;
			Text1[9] = _Text1_9;
			Text1[10] = _Text1_10;
			Text1[11] = _Text1_11;
			Text1[12] = _Text1_12;
			Text1[13] = _Text1_13;
			Text1[14] = _Text1_14;
			Text1[17] = _Text1_17;
			Text1[18] = _Text1_18;
			Text1[19] = _Text1_19;
			Text1[20] = _Text1_20;
			Text1[21] = _Text1_21;
			Text1[22] = _Text1_22;
			Text1[23] = _Text1_23;
			Text1[24] = _Text1_24;
			Text1[25] = _Text1_25;
			Text1[26] = _Text1_26;
			Text1[27] = _Text1_27;
			Text1[28] = _Text1_28;
			Text1[29] = _Text1_29;
			Text1[30] = _Text1_30;
			Text1[31] = _Text1_31;
			Text1[32] = _Text1_32;
			Text1[33] = _Text1_33;
			Text1[34] = _Text1_34;
			Text1[35] = _Text1_35;
			Text1[39] = _Text1_39;
			// Slots 41 to 58 hold the Frame_Total_Canada boxes, several of which bind the same
			// acrinv fields as earlier slots, such as 23 and 58 for amtpad or 25 and 55 for
			// invttl.
			Text1[41] = _Text1_41;
			Text1[42] = _Text1_42;
			Text1[43] = _Text1_43;
			Text1[44] = _Text1_44;
			Text1[45] = _Text1_45;
			Text1[46] = _Text1_46;
			Text1[47] = _Text1_47;
			Text1[48] = _Text1_48;
			Text1[49] = _Text1_49;
			Text1[50] = _Text1_50;
			Text1[51] = _Text1_51;
			Text1[52] = _Text1_52;
			Text1[53] = _Text1_53;
			Text1[54] = _Text1_54;
			Text1[55] = _Text1_55;
			Text1[56] = _Text1_56;
			Text1[57] = _Text1_57;
			Text1[58] = _Text1_58;
		}

		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeConTyp()
		{
			ConTyp[0] = _ConTyp_0;
			ConTyp[1] = _ConTyp_1;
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
			// Btn_Gtx, Check1 and Btn_View start at nonzero indexes, so index 0 is not set by
			// these methods.
			Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeCheck1()
		{
			Check1[3] = _Check1_3;
		}

		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeBtn_View()
		{
			// All four view buttons share Btn_View_Click in the layout; their slots here are 1 to
			// 4.
			Btn_View[1] = _Btn_View_1;
			Btn_View[2] = _Btn_View_2;
			Btn_View[3] = _Btn_View_3;
			Btn_View[4] = _Btn_View_4;
		}
	}
}
