/*
 * Wires the form's individually declared controls into indexed control groups, so code can reach a
 * control by group name and number, and defines the footer-button numbering plus a data class for
 * client document distribution records. Each Initialize method fills one group by writing fields
 * into numbered slots. Numbers are sparse in several groups, so only the numbers assigned here
 * hold one of these controls.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	#region "Frm3_6"
	internal partial class Frm3_6
		: VbxForm
	{
		#region Controls Setup

		/// <summary>
		/// Fills slots 1, 2, 3, 4, 6, 7 and 8, leaving out 0 and 5; Cln_Cmb below uses exactly the
		/// same number set.
		/// </summary>
		private void InitializeCmb_Lst()
		{
			this.Cmb_Lst[2] = this._Cmb_Lst_2;
			this.Cmb_Lst[3] = this._Cmb_Lst_3;
			this.Cmb_Lst[8] = this._Cmb_Lst_8;
			this.Cmb_Lst[7] = this._Cmb_Lst_7;
			this.Cmb_Lst[6] = this._Cmb_Lst_6;
			this.Cmb_Lst[4] = this._Cmb_Lst_4;
			this.Cmb_Lst[1] = this._Cmb_Lst_1;
		}
		/// <summary>
		/// Single-member groups such as this one, Btn_Gtx, Mnu_Pop, Btn_Wnd, Btn_Sht and Frame1
		/// still go through the indexed form, so their one control is reached as slot 0 or slot 1
		/// as assigned.
		/// </summary>
		private void InitializeBtn_Find()
		{
			this.Btn_Find[0] = this._Btn_Find_0;
		}
		/// <summary>
		/// Fills slots 1 through 10 with no gaps, the same range as the FooterButtons values, so
		/// casting a member such as Payments gives 9, which is a filled slot here.
		/// </summary>
		private void InitializeBtn_View()
		{
			this.Btn_View[10] = this._Btn_View_10;
			this.Btn_View[9] = this._Btn_View_9;
			this.Btn_View[8] = this._Btn_View_8;
			this.Btn_View[7] = this._Btn_View_7;
			this.Btn_View[6] = this._Btn_View_6;
			this.Btn_View[5] = this._Btn_View_5;
			this.Btn_View[4] = this._Btn_View_4;
			this.Btn_View[3] = this._Btn_View_3;
			this.Btn_View[2] = this._Btn_View_2;
			this.Btn_View[1] = this._Btn_View_1;
		}
		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = this._Btn_Gtx_1;
		}
		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = this._Mnu_Pop_0;
		}
		/// <summary>
		/// Numbers start at 1, so there is no slot 0 among these options.
		/// </summary>
		private void InitializeOption1()
		{
			this.Option1[1] = this._Option1_1;
			this.Option1[2] = this._Option1_2;
			this.Option1[3] = this._Option1_3;
		}
		/// <summary>
		/// Unlike most groups here, this one runs without gaps from 0 through 6.
		/// </summary>
		private void InitializeCheck1()
		{
			this.Check1[1] = this._Check1_1;
			this.Check1[0] = this._Check1_0;
			this.Check1[2] = this._Check1_2;
			this.Check1[3] = this._Check1_3;
            this.Check1[4] = this._Check1_4;
            this.Check1[5] = this._Check1_5;
			this.Check1[6] = this._Check1_6;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = this._Btn_Wnd_0;
		}
		private void InitializeCln_Cmb()
		{
			this.Cln_Cmb[2] = this._Cln_Cmb_2;
			this.Cln_Cmb[3] = this._Cln_Cmb_3;
			this.Cln_Cmb[8] = this._Cln_Cmb_8;
			this.Cln_Cmb[7] = this._Cln_Cmb_7;
			this.Cln_Cmb[6] = this._Cln_Cmb_6;
			this.Cln_Cmb[4] = this._Cln_Cmb_4;
			this.Cln_Cmb[1] = this._Cln_Cmb_1;
		}
		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = this._Btn_Sht_0;
		}
		private void InitializeFrame1()
		{
			this.Frame1[1] = this._Frame1_1;
		}
		/// <summary>
		/// Fills 58 slots scattered between 0 and 76 in no sorted order; numbers such as 4, 9 to 13
		/// and 29 get none of these fields, so code that loops over a numeric range must not assume
		/// every number is filled.
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[1] = this._Text1_1;
			this.Text1[28] = this._Text1_28;
			this.Text1[2] = this._Text1_2;
			this.Text1[0] = this._Text1_0;
			this.Text1[71] = this._Text1_71;
			this.Text1[58] = this._Text1_58;
			this.Text1[57] = this._Text1_57;
			this.Text1[59] = this._Text1_59;
			this.Text1[60] = this._Text1_60;
			this.Text1[61] = this._Text1_61;
			this.Text1[73] = this._Text1_73;
			this.Text1[72] = this._Text1_72;
			this.Text1[56] = this._Text1_56;
			this.Text1[55] = this._Text1_55;
			this.Text1[7] = this._Text1_7;
			this.Text1[6] = this._Text1_6;
			this.Text1[5] = this._Text1_5;
			this.Text1[8] = this._Text1_8;
			this.Text1[52] = this._Text1_52;
			this.Text1[3] = this._Text1_3;
			this.Text1[49] = this._Text1_49;
			this.Text1[14] = this._Text1_14;
			this.Text1[15] = this._Text1_15;
			this.Text1[16] = this._Text1_16;
			this.Text1[22] = this._Text1_22;
			this.Text1[25] = this._Text1_25;
			this.Text1[23] = this._Text1_23;
			this.Text1[24] = this._Text1_24;
			this.Text1[48] = this._Text1_48;
			this.Text1[27] = this._Text1_27;
			this.Text1[26] = this._Text1_26;
			this.Text1[36] = this._Text1_36;
			this.Text1[17] = this._Text1_17;
			this.Text1[18] = this._Text1_18;
			this.Text1[19] = this._Text1_19;
			this.Text1[20] = this._Text1_20;
			this.Text1[35] = this._Text1_35;
			this.Text1[39] = this._Text1_39;
			this.Text1[40] = this._Text1_40;
			this.Text1[41] = this._Text1_41;
			this.Text1[42] = this._Text1_42;
			this.Text1[43] = this._Text1_43;
			this.Text1[54] = this._Text1_54;
			this.Text1[31] = this._Text1_31;
			this.Text1[32] = this._Text1_32;
			this.Text1[33] = this._Text1_33;
			this.Text1[34] = this._Text1_34;
			this.Text1[53] = this._Text1_53;
			this.Text1[21] = this._Text1_21;
			this.Text1[37] = this._Text1_37;
			this.Text1[30] = this._Text1_30;
			this.Text1[47] = this._Text1_47;
			this.Text1[51] = this._Text1_51;
			this.Text1[74] = this._Text1_74;
			this.Text1[64] = this._Text1_64;
			this.Text1[75] = this._Text1_75;
			this.Text1[76] = this._Text1_76;
		}
		#endregion

		/// <summary>
		/// Values start at 1 and run without gaps to 10.
		/// </summary>
		public enum FooterButtons
		{
			JobList = 1, Equipment = 2, Locations = 3, ReceivableInvoices = 4, ServiceInvoices = 5, ServiceContracts = 6,
			ServiceOrders = 7, ServiceQuotes = 8, Payments = 9, CompletedWorkOrders = 10
		}

	}

	#endregion

	/// <summary>
	/// Plain property bag with no logic or checks. StatementDate is held as text while
	/// ProcessedDate is a DateTime, so any parsing or formatting of the statement date is left to
	/// the code that fills or reads it.
	/// </summary>
	public class ClientDocumentDistribution
	{
		public string DocumentType { get; set; }
		public string InvoiceRecord { get; set; }
		public string StatementDate { get; set; }
		public DateTime ProcessedDate { get;set; }
		public string DistributionMethod { get; set; }
		public string EmailFrom { get; set; }
		public string EmailTo { get; set; }
		public string EmailCC { get; set; }
		public string EmailBCC { get; set; }
		public string InvoiceStatus { get; set; }
	}

}
