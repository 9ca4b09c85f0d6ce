/*
 * Fills the form's indexed control collections, placing each separately declared control field
 * into the slot of its collection whose index matches the number in the field's name. Each
 * Initialize method handles one collection and only writes slots. A lookup by index finds a
 * control only after the method for that collection has run. Index sets differ between
 * collections, so code that loops over a collection must allow for slots this file never fills.
 */
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.Utilities.WinFormHelpers;
using ZalriRix.MasterBuilder.MainCollection;
using ZalriRix.MasterBuilder.SQLInterface;
using PelraRo.Database;
using PelraRo.HostingFramework;
using PelraRo.HostingFramework.HostingHelpers;
using Outlook = Microsoft.Office.Interop.Outlook;

#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_4 : VbxForm
	{
		/// <summary>
		/// Fills Combo1 slots 1 to 10. Slot 0 is not set here. The order of the lines does not
		/// matter, because each line writes a different slot.
		/// </summary>
		private void InitializeCombo1() {
			this.Combo1[3] = this._Combo1_3;
			this.Combo1[2] = this._Combo1_2;
			this.Combo1[1] = this._Combo1_1;
			this.Combo1[6] = this._Combo1_6;
			this.Combo1[5] = this._Combo1_5;
			this.Combo1[4] = this._Combo1_4;
			this.Combo1[7] = this._Combo1_7;
			this.Combo1[8] = this._Combo1_8;
			this.Combo1[9] = this._Combo1_9;
			this.Combo1[10] = this._Combo1_10;
		}
		/// <summary>
		/// Writes 47 slots of Text1, from 0 to 54, with gaps. Indices 3, 13, 14, 16, 17, 20, 30 and
		/// 31 are skipped, so a lookup such as Text1[3] finds no control from this method.
		/// </summary>
		private void InitializeText1() {
			this.Text1[32] = this._Text1_32;
			this.Text1[36] = this._Text1_36;
			this.Text1[26] = this._Text1_26;
			this.Text1[25] = this._Text1_25;
			this.Text1[1] = this._Text1_1;
			this.Text1[33] = this._Text1_33;
			this.Text1[34] = this._Text1_34;
			this.Text1[12] = this._Text1_12;
			this.Text1[11] = this._Text1_11;
			this.Text1[10] = this._Text1_10;
			this.Text1[9] = this._Text1_9;
			this.Text1[35] = this._Text1_35;
			this.Text1[19] = this._Text1_19;
			this.Text1[18] = this._Text1_18;
			this.Text1[7] = this._Text1_7;
			this.Text1[8] = this._Text1_8;
			this.Text1[2] = this._Text1_2;
			this.Text1[4] = this._Text1_4;
			this.Text1[5] = this._Text1_5;
			this.Text1[6] = this._Text1_6;
			this.Text1[0] = this._Text1_0;
			this.Text1[38] = this._Text1_38;
			this.Text1[22] = this._Text1_22;
			this.Text1[21] = this._Text1_21;
			this.Text1[37] = this._Text1_37;
			this.Text1[29] = this._Text1_29;
			this.Text1[27] = this._Text1_27;
			this.Text1[28] = this._Text1_28;
			this.Text1[24] = this._Text1_24;
			this.Text1[23] = this._Text1_23;
			this.Text1[15] = this._Text1_15;
			this.Text1[39] = this._Text1_39;
			this.Text1[40] = this._Text1_40;
			this.Text1[41] = this._Text1_41;
			this.Text1[42] = this._Text1_42;
			this.Text1[43] = this._Text1_43;
			this.Text1[44] = this._Text1_44;
			this.Text1[45] = this._Text1_45;
			this.Text1[46] = this._Text1_46;
			this.Text1[47] = this._Text1_47;
			this.Text1[48] = this._Text1_48;
			this.Text1[49] = this._Text1_49;
			this.Text1[50] = this._Text1_50;
			this.Text1[51] = this._Text1_51;
			this.Text1[52] = this._Text1_52;
			this.Text1[53] = this._Text1_53;
			this.Text1[54] = this._Text1_54;
		}
		/// <summary>
		/// Fills Cmb_Lst slots 1 to 5. Slot 0 is left unset, as in Combo1.
		/// </summary>
		private void InitializeCmb_Lst() {
			this.Cmb_Lst[1] = this._Cmb_Lst_1;
			this.Cmb_Lst[5] = this._Cmb_Lst_5;
			this.Cmb_Lst[3] = this._Cmb_Lst_3;
			this.Cmb_Lst[2] = this._Cmb_Lst_2;
			this.Cmb_Lst[4] = this._Cmb_Lst_4;
		}
		private void InitializeBtn_Find() {
			this.Btn_Find[0] = this._Btn_Find_0;
		}
		/// <summary>
		/// Fills Btn_View slots 2 to 10. Slots 0 and 1 are left unset, so any numbering of these
		/// buttons starts at 2.
		/// </summary>
		private void InitializeBtn_View() {
			this.Btn_View[8] = this._Btn_View_8;
			this.Btn_View[7] = this._Btn_View_7;
			this.Btn_View[6] = this._Btn_View_6;
			this.Btn_View[4] = this._Btn_View_4;
			this.Btn_View[5] = this._Btn_View_5;
			this.Btn_View[2] = this._Btn_View_2;
			this.Btn_View[3] = this._Btn_View_3;
			this.Btn_View[9] = this._Btn_View_9;
			this.Btn_View[10] = this._Btn_View_10;
		}
		/// <summary>
		/// The only Btn_Gtx slot filled here is 1, not 0.
		/// </summary>
		private void InitializeBtn_Gtx() {
			this.Btn_Gtx[1] = this._Btn_Gtx_1;
		}
		private void InitializeMnu_Pop() {
			this.Mnu_Pop[0] = this._Mnu_Pop_0;
		}
		private void InitializeBtn_Sht() {
			this.Btn_Sht[0] = this._Btn_Sht_0;
		}
		/// <summary>
		/// Fills Check1 slots 0 to 6 with no gaps.
		/// </summary>
		private void InitializeCheck1() {
			this.Check1[1] = this._Check1_1;
			this.Check1[0] = this._Check1_0;
			this.Check1[2] = this._Check1_2;
			this.Check1[3] = this._Check1_3;
			this.Check1[4] = this._Check1_4;
			this.Check1[5] = this._Check1_5;
			this.Check1[6] = this._Check1_6;
		}
		private void InitializeBtn_Wnd() {
			this.Btn_Wnd[0] = this._Btn_Wnd_0;
		}
		/// <summary>
		/// Frame1 gets a single control, at slot 0, as do Btn_Find, Mnu_Pop, Btn_Sht and Btn_Wnd.
		/// </summary>
		private void InitializeFrame1() {
			this.Frame1[0] = this._Frame1_0;
		}
	}
}
#pragma warning restore 1591
