/*
 * Groups individually declared controls into indexed arrays so that other code can reach a control
 * by number rather than by field name. Each Initialize method copies a designer field into the
 * slot whose index matches the number at the end of that field's name. Because these are plain
 * reference copies, the methods must run after the fields hold their controls, or the slots
 * receive null.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.Forms.PublicProcedures;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	internal partial class Frm7_1 : VbxForm
	{
		#region "Windows Form Designer generated code "
        /// <summary>
        /// Both arrays have two slots, but these methods fill only slot 0 of Btn_Sht and only slot
        /// 1 of Qry_Btn, leaving the other slot of each unassigned.
        /// </summary>
        public Button[] Btn_Sht = new Button[2];
        public Button[] Qry_Btn = new Button[2];
		private void InitializeQry_Btn()
		{
			Qry_Btn[1] = _Qry_Btn_1;
		}
		private void InitializeCheck1()
		{
			// Fills slots 1 through 14, with slot 0 left unassigned; the order does not matter
			// because each slot is written exactly once.
			Check1[4] = _Check1_4;
			Check1[1] = _Check1_1;
			Check1[2] = _Check1_2;
			Check1[3] = _Check1_3;
			Check1[5] = _Check1_5;
			Check1[6] = _Check1_6;
			Check1[7] = _Check1_7;
			Check1[8] = _Check1_8;
			Check1[9] = _Check1_9;
			Check1[10] = _Check1_10;
			Check1[11] = _Check1_11;
			Check1[12] = _Check1_12;
			Check1[13] = _Check1_13;
			Check1[14] = _Check1_14;
		}
		private void InitializeText1()
		{
			// The indexes are sparse: 17, 19, 20, 31 to 36, 49 and 60 are never assigned by this
			// method, so a lookup there finds no control from here.
			Text1[16] = _Text1_16;
			Text1[14] = _Text1_14;
			Text1[13] = _Text1_13;
			Text1[12] = _Text1_12;
			Text1[11] = _Text1_11;
			Text1[9] = _Text1_9;
			Text1[0] = _Text1_0;
			Text1[10] = _Text1_10;
			Text1[8] = _Text1_8;
			Text1[6] = _Text1_6;
			Text1[5] = _Text1_5;
			Text1[18] = _Text1_18;
			Text1[7] = _Text1_7;
			Text1[39] = _Text1_39;
			Text1[38] = _Text1_38;
			Text1[37] = _Text1_37;
			Text1[27] = _Text1_27;
			Text1[15] = _Text1_15;
			Text1[2] = _Text1_2;
			Text1[3] = _Text1_3;
			Text1[1] = _Text1_1;
			Text1[4] = _Text1_4;
			Text1[21] = _Text1_21;
			Text1[22] = _Text1_22;
			Text1[23] = _Text1_23;
			Text1[24] = _Text1_24;
			Text1[25] = _Text1_25;
			Text1[26] = _Text1_26;
			Text1[28] = _Text1_28;
			Text1[29] = _Text1_29;
			Text1[30] = _Text1_30;
			Text1[40] = _Text1_40;
			Text1[41] = _Text1_41;
			Text1[42] = _Text1_42;
			Text1[43] = _Text1_43;
			Text1[44] = _Text1_44;
			Text1[45] = _Text1_45;
			Text1[46] = _Text1_46;
			Text1[47] = _Text1_47;
			Text1[48] = _Text1_48;
			Text1[50] = _Text1_50;
			Text1[51] = _Text1_51;
			Text1[52] = _Text1_52;
			Text1[53] = _Text1_53;
			Text1[54] = _Text1_54;
			Text1[55] = _Text1_55;
			Text1[56] = _Text1_56;
			Text1[57] = _Text1_57;
			Text1[58] = _Text1_58;
			Text1[59] = _Text1_59;
			Text1[61] = _Text1_61;
			Text1[62] = _Text1_62;
			Text1[63] = _Text1_63;
			Text1[64] = _Text1_64;
			Text1[65] = _Text1_65;
			Text1[66] = _Text1_66;
			Text1[67] = _Text1_67;
			Text1[68] = _Text1_68;
			Text1[69] = _Text1_69;
			Text1[70] = _Text1_70;
			Text1[71] = _Text1_71;
			Text1[72] = _Text1_72;
			Text1[73] = _Text1_73;
			Text1[74] = _Text1_74;
			Text1[75] = _Text1_75;
			Text1[76] = _Text1_76;
			Text1[77] = _Text1_77;
			Text1[78] = _Text1_78;
			Text1[79] = _Text1_79;
		}
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}
		#endregion
	}
}
