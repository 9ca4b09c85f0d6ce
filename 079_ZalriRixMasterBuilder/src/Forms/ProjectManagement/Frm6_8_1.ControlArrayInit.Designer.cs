namespace ZalriRix.MasterBuilder.Forms.ProjectManagement;

internal partial class Frm6_8_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
{

	private void InitializeLabel1()
	{
		Label1[11] = _Label1_11;
		Label1[10] = _Label1_10;
		Label1[9] = _Label1_9;
		Label1[8] = _Label1_8;
		Label1[7] = _Label1_7;
		Label1[0] = _Label1_0;
		Label1[1] = _Label1_1;
		Label1[2] = _Label1_2;
		Label1[3] = _Label1_3;
		Label1[4] = _Label1_4;
		Label1[6] = _Label1_6;
	}
	private void InitializeMnu_Pop()
	{
		Mnu_Pop[0] = _Mnu_Pop_0;
	}
	private void InitializeBtn_Find()
	{
		Btn_Find[0] = _Btn_Find_0;
	}
	private void InitializeBtn_Gtx()
	{
		Btn_Gtx[1] = _Btn_Gtx_1;
	}
	private void InitializeBtn_Wnd()
	{
		Btn_Wnd[0] = _Btn_Wnd_0;
	}
	private void InitializeText1()
	{
		Text1[33] = _Text1_33;
		Text1[0] = _Text1_0;
		Text1[1] = _Text1_1;
		Text1[30] = _Text1_30;
		Text1[28] = _Text1_28;
	}
	private void InitializeCheck1()
	{
		Check1[1] = _Check1_1;
		Check1[2] = _Check1_2;
		Check1[3] = _Check1_3;
	}

	public enum GridColumn
	{
		CostCode = 1,
		Budget = 2,
		CostToDate = 3,
		PercentComplete = 4,
		PercentActual = 5,
		CostToComplete = 6,
		OverUnder = 7,
		CommittedContracts = 8,
		PurchaseOrders = 9,
		AccruedLabor = 10,
		Userdefined = 11,
		Notes = 12
	}
}
