/*
 * Puts the form's separately declared controls into indexed collections, so other code can reach a
 * control by number, such as Text1[24] for the field _Text1_24. Each Initialize method fills one
 * collection. It stores every control at the index matching the numeric suffix of the field's
 * name. The methods share no state and do not depend on each other.
 */
using System.Data.OleDb;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.ExpressionEvaluator;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.Plugins.Integration.BusinessObjects;
using ZalriRix.MasterBuilder.Plugins.Integration.Data;
using ZalriRix.MasterBuilder.Plugins.Integration.ReportUtils;
using ZalriRix.MasterBuilder.ReportsPort;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
	internal partial class Frm8_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Label1 gets one entry, at index 1; index 0 is not filled by this method.
		/// </summary>
		private void InitializeLabel1()
		{
			this.Label1[1] = _Label1_1;
		}
		/// <summary>
		/// Stores 72 controls in Text1, listed out of numeric order. Indices 0 through 75 are
		/// covered except 63, 69, 70 and 73, which receive nothing here.
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[24] = _Text1_24;
			this.Text1[33] = _Text1_33;
			this.Text1[1] = _Text1_1;
			this.Text1[37] = _Text1_37;
			this.Text1[7] = _Text1_7;
			this.Text1[0] = _Text1_0;
			this.Text1[32] = _Text1_32;
			this.Text1[26] = _Text1_26;
			this.Text1[40] = _Text1_40;
			this.Text1[35] = _Text1_35;
			this.Text1[6] = _Text1_6;
			this.Text1[5] = _Text1_5;
			this.Text1[11] = _Text1_11;
			this.Text1[12] = _Text1_12;
			this.Text1[13] = _Text1_13;
			this.Text1[8] = _Text1_8;
			this.Text1[16] = _Text1_16;
			this.Text1[36] = _Text1_36;
			this.Text1[17] = _Text1_17;
			this.Text1[18] = _Text1_18;
			this.Text1[19] = _Text1_19;
			this.Text1[21] = _Text1_21;
			this.Text1[23] = _Text1_23;
			this.Text1[25] = _Text1_25;
			this.Text1[4] = _Text1_4;
			this.Text1[3] = _Text1_3;
			this.Text1[2] = _Text1_2;
			this.Text1[14] = _Text1_14;
			this.Text1[15] = _Text1_15;
			this.Text1[27] = _Text1_27;
			this.Text1[28] = _Text1_28;
			this.Text1[38] = _Text1_38;
			this.Text1[39] = _Text1_39;
			this.Text1[9] = _Text1_9;
			this.Text1[22] = _Text1_22;
			this.Text1[10] = _Text1_10;
			this.Text1[20] = _Text1_20;
			this.Text1[42] = _Text1_42;
			this.Text1[47] = _Text1_47;
			this.Text1[50] = _Text1_50;
			this.Text1[44] = _Text1_44;
			this.Text1[46] = _Text1_46;
			this.Text1[49] = _Text1_49;
			this.Text1[43] = _Text1_43;
			this.Text1[45] = _Text1_45;
			this.Text1[48] = _Text1_48;
			this.Text1[31] = _Text1_31;
			this.Text1[30] = _Text1_30;
			this.Text1[29] = _Text1_29;
			this.Text1[68] = _Text1_68;
			this.Text1[74] = _Text1_74;
			this.Text1[66] = _Text1_66;
			this.Text1[67] = _Text1_67;
			this.Text1[72] = _Text1_72;
			this.Text1[71] = _Text1_71;
			this.Text1[65] = _Text1_65;
			this.Text1[64] = _Text1_64;
			this.Text1[62] = _Text1_62;
			this.Text1[61] = _Text1_61;
			this.Text1[60] = _Text1_60;
			this.Text1[59] = _Text1_59;
			this.Text1[58] = _Text1_58;
			this.Text1[57] = _Text1_57;
			this.Text1[56] = _Text1_56;
			this.Text1[55] = _Text1_55;
			this.Text1[54] = _Text1_54;
			this.Text1[53] = _Text1_53;
			this.Text1[52] = _Text1_52;
			this.Text1[51] = _Text1_51;
			this.Text1[34] = _Text1_34;
			this.Text1[41] = _Text1_41;
			this.Text1[75] = _Text1_75;
		}
		/// <summary>
		/// Btn_Find holds a single control at index 0, as do Btn_Sht and Btn_Wnd below.
		/// </summary>
		private void InitializeBtn_Find()
		{
			this.Btn_Find[0] = _Btn_Find_0;
		}
		/// <summary>
		/// Only indices 2, 3 and 4 are filled, so Btn_View[0] and Btn_View[1] are not set by this
		/// method.
		/// </summary>
		private void InitializeBtn_View()
		{
			this.Btn_View[4] = _Btn_View_4;
			this.Btn_View[3] = _Btn_View_3;
			this.Btn_View[2] = _Btn_View_2;
		}
		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		/// <summary>
		/// As with Label1, the single entry sits at index 1 rather than 0.
		/// </summary>
		private void InitializeCmb_Lst()
		{
			this.Cmb_Lst[1] = _Cmb_Lst_1;
		}
	}
}
