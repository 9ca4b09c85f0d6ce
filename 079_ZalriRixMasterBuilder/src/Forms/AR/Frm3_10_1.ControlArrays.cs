/*
 * Fills the indexed collections Label1, Check1, Btn_Wnd, Text1 and Btn_Sht by storing each
 * separately declared field at a numbered slot, so other code can reach these fields by index.
 * Each Initialize method handles one collection and does not depend on the others. In every
 * assignment, the number at the end of the field name matches the index it is stored under.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;

using Sage.CA.SBS.ERP.Sage3.Common.Utilities;
using Sage.CA.SBS.ERP.Sage3.Common.ExceptionHandling;

using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR 
{
	#region Class Frm3_10_1
	internal partial class Frm3_10_1 : VbxForm
	{
		#region Control Array Initialization

		/// <summary>
		/// Fills slots 0 to 8, one field each, in descending order; for example, _Label1_5 is
		/// stored at index 5.
		/// </summary>
		private void InitializeLabel1()
		{
			Label1[8] = _Label1_8;
			Label1[7] = _Label1_7;
			Label1[6] = _Label1_6;
			Label1[5] = _Label1_5;
			Label1[4] = _Label1_4;
			Label1[3] = _Label1_3;
			Label1[2] = _Label1_2;
			Label1[1] = _Label1_1;
			Label1[0] = _Label1_0;
		}

		/// <summary>
		/// Fills slots 0 to 18 in ascending order, nineteen entries in all.
		/// </summary>
		private void InitializeCheck1()
		{
			Check1[0] = _Check1_0;
			Check1[1] = _Check1_1;
			Check1[2] = _Check1_2;
			Check1[3] = _Check1_3;
			Check1[4] = _Check1_4;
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
			Check1[15] = _Check1_15;
			Check1[16] = _Check1_16;
			Check1[17] = _Check1_17;
			Check1[18] = _Check1_18;
		}

		/// <summary>
		/// Sets only slot 0, so this collection has one member.
		/// </summary>
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}

		/// <summary>
		/// The writes are not in numeric order, but each index from 0 to 41 is written exactly
		/// once, forty-two in all.
		/// </summary>
		private void InitializeText1()
		{
			Text1[40] = _Text1_40;
			Text1[41] = _Text1_41;
			Text1[0] = _Text1_0;
			Text1[39] = _Text1_39;
			Text1[38] = _Text1_38;
			Text1[37] = _Text1_37;
			Text1[36] = _Text1_36;
			Text1[35] = _Text1_35;
			Text1[34] = _Text1_34;
			Text1[33] = _Text1_33;
			Text1[32] = _Text1_32;
			Text1[31] = _Text1_31;
			Text1[30] = _Text1_30;
			Text1[29] = _Text1_29;
			Text1[27] = _Text1_27;
			Text1[26] = _Text1_26;
			Text1[25] = _Text1_25;
			Text1[23] = _Text1_23;
			Text1[1] = _Text1_1;
			Text1[28] = _Text1_28;
			Text1[22] = _Text1_22;
			Text1[21] = _Text1_21;
			Text1[20] = _Text1_20;
			Text1[19] = _Text1_19;
			Text1[18] = _Text1_18;
			Text1[17] = _Text1_17;
			Text1[16] = _Text1_16;
			Text1[15] = _Text1_15;
			Text1[14] = _Text1_14;
			Text1[13] = _Text1_13;
			Text1[12] = _Text1_12;
			Text1[11] = _Text1_11;
			Text1[10] = _Text1_10;
			Text1[9] = _Text1_9;
			Text1[8] = _Text1_8;
			Text1[7] = _Text1_7;
			Text1[6] = _Text1_6;
			Text1[5] = _Text1_5;
			Text1[4] = _Text1_4;
			Text1[3] = _Text1_3;
			Text1[24] = _Text1_24;
			Text1[2] = _Text1_2;
		}

		/// <summary>
		/// As with Btn_Wnd, only slot 0 is set.
		/// </summary>
		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}

		#endregion
	} //	End of Class Frm3_10_1
	#endregion
} //	End of Namespace
