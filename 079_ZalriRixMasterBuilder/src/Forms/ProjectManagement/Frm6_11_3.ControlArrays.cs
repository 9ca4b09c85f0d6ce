/*
 * Fills the form's indexed control groups by storing each separately declared control in the slot
 * that matches the number in its field name, with one initializer per group.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement;

internal partial class Frm6_11_3 : VbxForm
{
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
	
	private void InitializeBtn_View()
	{
		Btn_View[1] = _Btn_View_1;
	}
	
	private void InitializeBtn_Gtx()
	{
		Btn_Gtx[1] = _Btn_Gtx_1;
	}
	
	/// <summary>
	/// Only slots 1 and 2 are filled here, and this method leaves slot 0 unassigned.
	/// </summary>
	private void InitializeCheck1()
	{
		Check1[1] = _Check1_1;
		Check1[2] = _Check1_2;
	}
	
	private void InitializeBtn_Wnd()
	{
		Btn_Wnd[0] = _Btn_Wnd_0;
	}
	
	private void InitializeBtn_Sht()
	{
		Btn_Sht[0] = _Btn_Sht_0;
	}
	
	private void InitializeText1()
	{
		// Assigns each slot from 0 through 21 exactly once, 22 in all, in non-numeric order; since
		// no index repeats, the order does not affect which control lands in which slot.
		Text1[21] = _Text1_21;
		Text1[20] = _Text1_20;
		Text1[14] = _Text1_14;
		Text1[6] = _Text1_6;
		Text1[5] = _Text1_5;
		Text1[13] = _Text1_13;
		Text1[12] = _Text1_12;
		Text1[11] = _Text1_11;
		Text1[4] = _Text1_4;
		Text1[2] = _Text1_2;
		Text1[1] = _Text1_1;
		Text1[19] = _Text1_19;
		Text1[10] = _Text1_10;
		Text1[9] = _Text1_9;
		Text1[16] = _Text1_16;
		Text1[15] = _Text1_15;
		Text1[0] = _Text1_0;
		Text1[18] = _Text1_18;
		Text1[17] = _Text1_17;
		Text1[7] = _Text1_7;
		Text1[8] = _Text1_8;
		Text1[3] = _Text1_3;
	}
}
