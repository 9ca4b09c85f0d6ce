using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_7_3 : VbxForm
	{
		public enum GridColumn
		{
			Part = 1,
			Description,
			AlphaPart,
			Unit,
			Quantity,
			Price,
			Total,
			HoldbackAmount,
			InvoiceAmount,
			TaxCode,
			GSTAmount,
			PSTAmount,
			HSTAmount,
			Account,
			Subaccount,
			Location,
			PartSerialNumber,
			UserDef,
			IsSubjectToGST,
			GSTAmountOverridden,
			IsSubjectToPST,
			PSTAmountOverridden,
			IsSubjectToHST,
			HSTAmountOverridden,
			HoldbackAmountOverridden,
			SubcontractLineRefNumber,
			RelatedInvoiceRecordNumber
		}

		private ToolStripMenuItem _Mnu_Pop_0;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_33;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_8;
		private Button _Btn_Sht_0;
		private Button _Btn_Wnd_0;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_1;
		private VbxTextBox _Text1_5;
		private Button _Btn_Gtx_1;
		private VbxTextBox _Text1_3;
		public VbxTextBox _Text1_42;
		public VbxTextBox _Text1_43;
		public VbxTextBox _Text1_41;
		public VbxTextBox _Text1_40;
		public VbxTextBox _Text1_44;
		public VbxTextBox _Text1_45;
		private VbxTextBox _Text1_46;
		private VbxTextBox _Text1_47;
		private VbxTextBox _Text1_63;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_9;
		private VbxTextBox _Text1_4;

		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[1] = _Btn_Gtx_1;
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
			Text1[4] = _Text1_4;
			Text1[9] = _Text1_9;
			Text1[15] = _Text1_15;
			Text1[33] = _Text1_33;
			Text1[25] = _Text1_25;
			Text1[6] = _Text1_6;
			Text1[5] = _Text1_5;
			Text1[18] = _Text1_18;
			Text1[17] = _Text1_17;
			Text1[7] = _Text1_7;
			Text1[8] = _Text1_8;
			Text1[10] = _Text1_10;
			Text1[2] = _Text1_2;
			Text1[1] = _Text1_1;
			Text1[3] = _Text1_3;
			Text1[40] = _Text1_40;
			Text1[41] = _Text1_41;
			Text1[42] = _Text1_42;
			Text1[43] = _Text1_43;
			Text1[44] = _Text1_44;
			Text1[45] = _Text1_45;
			Text1[46] = _Text1_46;
			Text1[47] = _Text1_47;
			Text1[63] = _Text1_63;
		}
	}
}
