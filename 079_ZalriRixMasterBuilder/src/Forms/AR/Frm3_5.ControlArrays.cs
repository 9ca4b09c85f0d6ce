/*
 * Links controls that are declared one by one on Frm3_5 to indexed collections, so the form's code
 * can reach them by number. It also declares two plain data classes. Each Initialize method fills
 * one collection by storing the field _Name_N at index N, and nothing is computed. Within a method
 * the order of the lines makes no difference, because each index is written only once. The data
 * classes hold only auto-properties, with no validation and no defaults beyond those the language
 * gives.
 */
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Timers;
using System;
using ZalriRix.MasterBuilder.BO;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_5 : VbxForm
	{
		#region Upgrade Support
		/// <summary>
		/// Fills only indices 1 and 2. This method never assigns index 0, so look up a combo by its
		/// own number rather than by a zero-based position.
		/// </summary>
		private void InitializeJob_Cmb()
		{
			this.Job_Cmb[2] = _Job_Cmb_2;
			this.Job_Cmb[1] = _Job_Cmb_1;
		}
		
		
		
		
		/// <summary>
		/// Uses the same 1 and 2 numbering as Job_Cmb, and index 0 is left unassigned here too.
		/// </summary>
		private void InitializeCmb_Lst()
		{
			this.Cmb_Lst[1] = _Cmb_Lst_1;
			this.Cmb_Lst[2] = _Cmb_Lst_2;
		}
		
		private void InitializeBtn_Find()
		{
			this.Btn_Find[0] = _Btn_Find_0;
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Fills indices 1 through 12 in order and never sets index 0, so button number N is found
		/// at Btn_View[N].
		/// </summary>
		private void InitializeBtn_View()
		{
			this.Btn_View[1] = _Btn_View_1;
			this.Btn_View[2] = _Btn_View_2;
			this.Btn_View[3] = _Btn_View_3;
			this.Btn_View[4] = _Btn_View_4;
			this.Btn_View[5] = _Btn_View_5;
			this.Btn_View[6] = _Btn_View_6;
			this.Btn_View[7] = _Btn_View_7;
			this.Btn_View[8] = _Btn_View_8;
			this.Btn_View[9] = _Btn_View_9;
			this.Btn_View[10] = _Btn_View_10;
			this.Btn_View[11] = _Btn_View_11;
			this.Btn_View[12] = _Btn_View_12;
		}
		
		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		
		/// <summary>
		/// Assigns the slots from 7 down to 1. Because each slot is set once, reordering these
		/// lines gives the same result.
		/// </summary>
		private void InitializeCheck1()
		{
			this.Check1[7] = _Check1_7;
			this.Check1[6] = _Check1_6;
			this.Check1[5] = _Check1_5;
			this.Check1[4] = _Check1_4;
			this.Check1[3] = _Check1_3;
			this.Check1[2] = _Check1_2;
			this.Check1[1] = _Check1_1;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeFrame1()
		{
			this.Frame1[0] = _Frame1_0;
		}
		
		
		
		/// <summary>
		/// Sets only index 1. The other collections that hold one control (Btn_Find, Btn_Sht,
		/// Btn_Wnd, Frame1 and Mnu_Pop) use index 0 instead.
		/// </summary>
		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}
		
		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}
		/// <summary>
		/// Covers indices 0 through 90 except 4, 9 and 10, which this method never assigns. A new
		/// _Text1_N field needs a matching line here before Text1[N] can find it.
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[51] = _Text1_51;
			this.Text1[50] = _Text1_50;
			this.Text1[49] = _Text1_49;
			this.Text1[40] = _Text1_40;
			this.Text1[48] = _Text1_48;
			this.Text1[47] = _Text1_47;
			this.Text1[46] = _Text1_46;
			this.Text1[45] = _Text1_45;
			this.Text1[44] = _Text1_44;
			this.Text1[43] = _Text1_43;
			this.Text1[42] = _Text1_42;
			this.Text1[41] = _Text1_41;
			this.Text1[1] = _Text1_1;
			this.Text1[14] = _Text1_14;
			this.Text1[15] = _Text1_15;
			this.Text1[39] = _Text1_39;
			this.Text1[19] = _Text1_19;
			this.Text1[29] = _Text1_29;
			this.Text1[25] = _Text1_25;
			this.Text1[28] = _Text1_28;
			this.Text1[24] = _Text1_24;
			this.Text1[8] = _Text1_8;
			this.Text1[27] = _Text1_27;
			this.Text1[23] = _Text1_23;
			this.Text1[26] = _Text1_26;
			this.Text1[22] = _Text1_22;
			this.Text1[21] = _Text1_21;
			this.Text1[20] = _Text1_20;
			this.Text1[18] = _Text1_18;
			this.Text1[17] = _Text1_17;
			this.Text1[16] = _Text1_16;
			this.Text1[13] = _Text1_13;
			this.Text1[12] = _Text1_12;
			this.Text1[11] = _Text1_11;
			this.Text1[3] = _Text1_3;
			this.Text1[5] = _Text1_5;
			this.Text1[6] = _Text1_6;
			this.Text1[7] = _Text1_7;
			this.Text1[0] = _Text1_0;
			this.Text1[2] = _Text1_2;
			this.Text1[38] = _Text1_38;
			this.Text1[37] = _Text1_37;
			this.Text1[36] = _Text1_36;
			this.Text1[35] = _Text1_35;
			this.Text1[34] = _Text1_34;
			this.Text1[33] = _Text1_33;
			this.Text1[32] = _Text1_32;
			this.Text1[31] = _Text1_31;
			this.Text1[30] = _Text1_30;
			this.Text1[61] = _Text1_61;
			this.Text1[58] = _Text1_58;
			this.Text1[57] = _Text1_57;
			this.Text1[56] = _Text1_56;
			this.Text1[55] = _Text1_55;
			this.Text1[54] = _Text1_54;
			this.Text1[53] = _Text1_53;
			this.Text1[59] = _Text1_59;
			this.Text1[60] = _Text1_60;
			this.Text1[52] = _Text1_52;
			this.Text1[62] = _Text1_62;
			this.Text1[63] = _Text1_63;
			this.Text1[64] = _Text1_64;
			this.Text1[65] = _Text1_65;
			this.Text1[66] = _Text1_66;
			this.Text1[67] = _Text1_67;
			this.Text1[68] = _Text1_68;
			this.Text1[69] = _Text1_69;
			this.Text1[70] = _Text1_70;
			this.Text1[71] = _Text1_71;
			this.Text1[72] = _Text1_72;
			this.Text1[73] = _Text1_73;
			this.Text1[74] = _Text1_74;
			this.Text1[75] = _Text1_75;
			this.Text1[76] = _Text1_76;
			this.Text1[77] = _Text1_77;
			this.Text1[78] = _Text1_78;
			this.Text1[79] = _Text1_79;
			this.Text1[80] = _Text1_80;
			this.Text1[81] = _Text1_81;
			this.Text1[82] = _Text1_82;
			this.Text1[83] = _Text1_83;
			this.Text1[84] = _Text1_84;
			this.Text1[85] = _Text1_85;
			this.Text1[86] = _Text1_86;
			this.Text1[87] = _Text1_87;
			this.Text1[88] = _Text1_88;
			this.Text1[89] = _Text1_89;
			this.Text1[90] = _Text1_90;

		}
		#endregion
	}



	/// <summary>
	/// Holds one budget row keyed by a numeric Phase and CostCode, each with a name string. The
	/// Hours, Material, Labor, Equipment, Subcontract and Other amounts, and UserDefType6 through
	/// UserDefType9, each have a matching ...Changed value, and Quantity has QuantityChanged.
	/// UnitCost has no paired value. Every amount is decimal, so totals taken over rows avoid
	/// binary floating-point rounding.
	/// </summary>
	public class BudgetWithChanges
    {
        public decimal Phase { get; set; }
        public string PhaseName { get; set; }
        public decimal CostCode { get; set; }
        public string CostCodeName { get; set; }
        public decimal Hours { get; set; }
        public decimal HoursChanged { get; set; }
        public decimal Material { get; set; }
        public decimal MaterialChanged { get; set; }
        public decimal Labor { get; set; }
        public decimal LaborChanged { get; set; }
        public decimal Equipment { get; set; }
        public decimal EquipmentChanged { get; set; }
        public decimal Subcontract { get; set; }
        public decimal SubcontractChanged { get; set; }
        public decimal Other { get; set; }
        public decimal OtherChanged { get; set; }
        public decimal UserDefType6 { get; set; }
        public decimal UserDefType6Changed { get; set; }
        public decimal UserDefType7 { get; set; }
        public decimal UserDefType7Changed { get; set; }
        public decimal UserDefType8 { get; set; }
        public decimal UserDefType8Changed { get; set; }
        public decimal UserDefType9 { get; set; }
        public decimal UserDefType9Changed { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitCost { get; set; }
        public decimal QuantityChanged { get; set; }
        /// <summary>
        /// Notes is the only free-text field and stays null until it is set.
        /// </summary>
        public string Notes { get; set; }
    }


	/// <summary>
	/// Holds one document distribution entry. Phase, StatementDate and InvoiceAndApplicationNumber
	/// are strings, while BudgetWithChanges keeps Phase as a decimal, so matching the two types by
	/// phase needs a conversion.
	/// </summary>
	public class JobDocumentDistribution
    {
        public string DocumentType { get; set; }
        public string InvoiceRecord { get; set; }
        public string Phase { get; set; }
        public string InvoiceAndApplicationNumber { get; set; }
        public string StatementDate { get; set; }
        /// <summary>
        /// ProcessedDate is the only DateTime here, and it is DateTime.MinValue until it is
        /// assigned, whereas StatementDate stays a string.
        /// </summary>
        public DateTime ProcessedDate { get; set; }
        public string DistributionMethod { get; set; }
        public string Vendor { get; set; }
        public string EmailFrom { get; set; }
        /// <summary>
        /// EmailTo, EmailCC and EmailBCC are single strings, so any splitting into separate
        /// addresses happens wherever they are read.
        /// </summary>
        public string EmailTo { get; set; }
        public string EmailCC { get; set; }
        public string EmailBCC { get; set; }
        public string InvoiceStatus { get; set; }
    }
}
