/*
 * Fills the form's indexed control collections from individually declared controls, so that other
 * form code can reach a control by its number. Each Initialize method fills one collection,
 * writing every index it covers exactly once, so the order of lines inside a method has no effect.
 * The indexes are not always contiguous or zero-based, so code that loops over a collection must
 * allow for positions that no method here assigns. The nested struct matches the layout of a
 * Windows WM_COPYDATA message payload. The enum gives fixed numbers to a set of calculation error
 * cases.
 */
using System;
using System.Xml.Serialization;
using System.Data.Common;
using System.Windows.Forms;
using System.Data.SqlClient;
using ZalriRix.MasterBuilder;
using ZalriRix.SDIDataLayer;
using ZalriRix.SDIDataLayer.Sage300;
using ZalriRix.DatabaseUtilities.Database;
using ZalriRix.DatabaseUtilities;
using ZalriRix.ApplicationTrace;
using ZalriRix.EstimatingCommon;
using ZalriRix.EstimatingCommon.Estimating;
using ZalriRix.EstimatingCommon.ResourcePlanning;
using ZalriRix.EstimatingProjectIntegration;
using ZalriRix.EstimatingUtils;
using ZalriRix.ApplicationCommon;
using ZalriRix.AtxCommon;
using ZalriRix.ErrorLogging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.BasicLangFunctions;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MbpCommon;
using ZalriRix.DatabaseManager;
using ZalriRix.SDIDataLayer.Estimating;
using ZalriRix.EstimatingProjectIntegration.Reporting.SmartColumns;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_5
		: VbxForm
	{
		/// <summary>
		/// Only indexes 1 and 2 are filled, so index 0 is never assigned here.
		/// </summary>
		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[2] = _Btn_Gtx_2;
			Btn_Gtx[1] = _Btn_Gtx_1;
		}


		/// <summary>
		/// All 24 indexes from 0 to 23 are assigned. The lines are out of order, but this has no
		/// effect because each index is written only once.
		/// </summary>
		private void InitializeText3()
		{
			Text3[22] = _Text3_22;
			Text3[17] = _Text3_17;
			Text3[10] = _Text3_10;
			Text3[3] = _Text3_3;
			Text3[21] = _Text3_21;
			Text3[16] = _Text3_16;
			Text3[15] = _Text3_15;
			Text3[14] = _Text3_14;
			Text3[7] = _Text3_7;
			Text3[9] = _Text3_9;
			Text3[8] = _Text3_8;
			Text3[2] = _Text3_2;
			Text3[1] = _Text3_1;
			Text3[0] = _Text3_0;
			Text3[23] = _Text3_23;
			Text3[4] = _Text3_4;
			Text3[5] = _Text3_5;
			Text3[6] = _Text3_6;
			Text3[11] = _Text3_11;
			Text3[12] = _Text3_12;
			Text3[13] = _Text3_13;
			Text3[18] = _Text3_18;
			Text3[19] = _Text3_19;
			Text3[20] = _Text3_20;
		}


		/// <summary>
		/// Indexes 1 and 2 are skipped, so Btn_View has gaps between 0 and 3.
		/// </summary>
		private void InitializeBtn_View()
		{
			Btn_View[5] = _Btn_View_5;
			Btn_View[0] = _Btn_View_0;
			Btn_View[3] = _Btn_View_3;
			Btn_View[4] = _Btn_View_4;
		}

		/// <summary>
		/// Assigns every index from 0 to 14, in no particular order.
		/// </summary>
		private void InitializeLabel3()
		{
            Label3[10] = _Label3_10;
            Label3[9] = _Label3_9;
            Label3[5] = _Label3_5;
            Label3[4] = _Label3_4;
            Label3[2] = _Label3_2;
            Label3[7] = _Label3_7;
            Label3[6] = _Label3_6;
            Label3[3] = _Label3_3;
            Label3[1] = _Label3_1;
            Label3[0] = _Label3_0;
            Label3[12] = _Label3_12;
            Label3[11] = _Label3_11;
            Label3[14] = _Label3_14;
            Label3[13] = _Label3_13;
            Label3[8] = _Label3_8;
		}


		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}


		private void Initializemnu_GridView()
		{
			mnu_GridView[0] = _mnu_GridView_0;
			mnu_GridView[1] = _mnu_GridView_1;
			mnu_GridView[2] = _mnu_GridView_2;
			mnu_GridView[3] = _mnu_GridView_3;
		}


		private void InitializeBtn_RCap()
		{
			Btn_RCap[8] = _Btn_RCap_8;
			Btn_RCap[7] = _Btn_RCap_7;
			Btn_RCap[5] = _Btn_RCap_5;
			Btn_RCap[6] = _Btn_RCap_6;
			Btn_RCap[4] = _Btn_RCap_4;
			Btn_RCap[2] = _Btn_RCap_2;
			Btn_RCap[3] = _Btn_RCap_3;
			Btn_RCap[0] = _Btn_RCap_0;
			Btn_RCap[1] = _Btn_RCap_1;
		}


		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}


		private void InitializeMnu_UpdateOpt()
		{
			Mnu_UpdateOpt[1] = _Mnu_UpdateOpt_1;
			Mnu_UpdateOpt[2] = _Mnu_UpdateOpt_2;
		}


		private void Initializechk_Include()
		{
			chk_Include[2] = _chk_Include_2;
			chk_Include[1] = _chk_Include_1;
			chk_Include[3] = _chk_Include_3;
		}


		/// <summary>
		/// Only indexes 0 and 3 are filled. Code that reads Text1[1] or Text1[2] gets nothing
		/// assigned by this method.
		/// </summary>
		private void InitializeText1()
		{
			Text1[0] = _Text1_0;
			Text1[3] = _Text1_3;
		}


		/// <summary>
		/// PriceOption and PriceOptionTkf both use indexes 1 to 8 and leave index 0 unassigned.
		/// Code that pairs these two collections can therefore use the same index for both.
		/// </summary>
		private void InitializePriceOption()
		{
			PriceOption[1] = _PriceOption_1;
			PriceOption[2] = _PriceOption_2;
			PriceOption[3] = _PriceOption_3;
			PriceOption[4] = _PriceOption_4;
			PriceOption[5] = _PriceOption_5;
			PriceOption[6] = _PriceOption_6;
			PriceOption[7] = _PriceOption_7;
			PriceOption[8] = _PriceOption_8;
		}


		private void InitializeLabel1()
		{
			Label1[20] = _Label1_20;
			Label1[17] = _Label1_17;
			Label1[19] = _Label1_19;
			Label1[3] = _Label1_3;
			Label1[4] = _Label1_4;
			Label1[16] = _Label1_16;
			Label1[15] = _Label1_15;
			Label1[13] = _Label1_13;
			Label1[1] = _Label1_1;
			Label1[5] = _Label1_5;
			Label1[7] = _Label1_7;
			Label1[8] = _Label1_8;
			Label1[9] = _Label1_9;
			Label1[10] = _Label1_10;
			Label1[12] = _Label1_12;
			Label1[21] = _Label1_21;
			Label1[14] = _Label1_14;
			Label1[11] = _Label1_11;
			Label1[6] = _Label1_6;
			Label1[2] = _Label1_2;
			Label1[0] = _Label1_0;
		}


		private void InitializelblPercentSign()
		{
			lblPercentSign[3] = _lblPercentSign_3;
			lblPercentSign[4] = _lblPercentSign_4;
		}


		/// <summary>
		/// The indexes start at 8, so positions 0 to 7 are not assigned here.
		/// </summary>
		private void InitializeText7()
		{
			Text7[8] = _Text7_8;
			Text7[9] = _Text7_9;
			Text7[10] = _Text7_10;
			Text7[11] = _Text7_11;
		}


		private void InitializelineSummaryTab()
		{
			lineSummaryTab[0] = _lineSummaryTab_0;
		}


		private void InitializeLabel2()
		{
			Label2[3] = _Label2_3;
			Label2[2] = _Label2_2;
			Label2[1] = _Label2_1;
			Label2[0] = _Label2_0;
			Label2[4] = _Label2_4;
			Label2[5] = _Label2_5;
			Label2[6] = _Label2_6;
		}


		private void InitializeCombo1()
		{
			Combo1[1] = _Combo1_1;
			Combo1[0] = _Combo1_0;
			Combo1[2] = _Combo1_2;
		}


		private void InitializeoptMarginOrMarkup()
		{
			optMarginOrMarkup[2] = _optMarginOrMarkup_2;
			optMarginOrMarkup[1] = _optMarginOrMarkup_1;
		}


		private void InitializePriceOptionTkf()
		{
			PriceOptionTkf[1] = _PriceOptionTkf_1;
			PriceOptionTkf[2] = _PriceOptionTkf_2;
			PriceOptionTkf[3] = _PriceOptionTkf_3;
			PriceOptionTkf[4] = _PriceOptionTkf_4;
			PriceOptionTkf[5] = _PriceOptionTkf_5;
			PriceOptionTkf[6] = _PriceOptionTkf_6;
			PriceOptionTkf[7] = _PriceOptionTkf_7;
			PriceOptionTkf[8] = _PriceOptionTkf_8;
		}


		private void InitializeCmb_Lst()
		{
			Cmb_Lst[7] = _Cmb_Lst_7;
			Cmb_Lst[3] = _Cmb_Lst_3;
			Cmb_Lst[2] = _Cmb_Lst_2;
			Cmb_Lst[6] = _Cmb_Lst_6;
			Cmb_Lst[8] = _Cmb_Lst_8;
			Cmb_Lst[4] = _Cmb_Lst_4;
			Cmb_Lst[1] = _Cmb_Lst_1;
			Cmb_Lst[5] = _Cmb_Lst_5;
		}


		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeLabel10()
		{
			Label10[4] = _Label10_4;
			Label10[1] = _Label10_1;
			Label10[3] = _Label10_3;
			Label10[0] = _Label10_0;
			Label10[5] = _Label10_5;
			Label10[2] = _Label10_2;
		}


		private void InitializeBtn_Find()
		{
			Btn_Find[0] = _Btn_Find_0;
		}

        /// <summary>
        /// Fills the same indexes 1 to 8 as PriceOptionTkf and Cmb_Lst, again in no particular
        /// order.
        /// </summary>
        private void Initializeptotkfcomb()
        {
            ptotkfcomb[3] = _ptotkfcomb_3;
            ptotkfcomb[7] = _ptotkfcomb_7;
            ptotkfcomb[6] = _ptotkfcomb_6;
            ptotkfcomb[2] = _ptotkfcomb_2;
            ptotkfcomb[4] = _ptotkfcomb_4;
            ptotkfcomb[8] = _ptotkfcomb_8;
            ptotkfcomb[5] = _ptotkfcomb_5;
            ptotkfcomb[1] = _ptotkfcomb_1;
        }

        //struct used to recieve WM_COPYDATA messages
        private struct COPYDATASTRUCT
        {
            /// <summary>
            /// Inside Frm9_5, the name COPYDATASTRUCT refers to this nested type and not to the
            /// namespace-level struct with the same name. Keep the fields in this order with these
            /// types, because marshalling the message depends on matching the native layout; on
            /// 64-bit, IntPtr is 8 bytes wide.
            /// </summary>
            public IntPtr dwData;
            /// <summary>
            /// The number of bytes at lpData. When it is zero, the message carries no data block.
            /// </summary>
            public int cbData;
            /// <summary>
            /// Points into memory owned by the sender, which is valid only while the receiving code
            /// handles WM_COPYDATA. Copy the data out before the handler returns.
            /// </summary>
            public IntPtr lpData;
        }

        /// <summary>
        /// Each member has an explicit value, so code that stores or compares the integer form
        /// keeps the same meaning if members are reordered or new ones are added.
        /// </summary>
        private enum CalcError
        {
            AssemQty = 0,
            AssemPrice = 1,
            PartQty = 2,
            PartPrice = 3,
            PriceOverhead = 4,
            PriceProfit = 5,
            PriceQty = 6
        }
    }
}
