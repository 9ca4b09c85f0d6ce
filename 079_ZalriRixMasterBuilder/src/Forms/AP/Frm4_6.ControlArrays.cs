/*
 * Maps Frm4_6's individually named designer controls into index-addressed control arrays and
 * numbers the columns of a grid. Each Initialize method copies fields into fixed slots so event
 * handlers can find a control by its index. These methods only give useful results once the fields
 * have been created. Text1 is filled sparsely, with indexes 0 to 52 and gaps in between.
 */
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.ClientApplicationFramework;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Module1;
using ZalriRix.MasterBuilder.DomainModel.AP;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Paths;
using ZalriRix.ReportManager;
using ZalriRix.SageUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.SQLDatabase;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_6
    {
        private void InitializeMnu_Pop()
        {
            // Only slot 0 of Mnu_Pop is filled here.
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializePayInvCmb()
        {
            // The two slots are independent, so filling index 1 before index 0 has no effect on
            // the result.
            this.PayInvCmb[1] = _PayInvCmb_1;
            this.PayInvCmb[0] = _PayInvCmb_0;
        }

        private void InitializeBtn_Gtx()
        {
            // Only slot 1 of Btn_Gtx is assigned; any other slot keeps its previous value.
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeCheck1()
        {
            // Only slot 3 of Check1 is filled, so lower indexes are not set by this method.
            this.Check1[3] = _Check1_3;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeText1()
        {
            // The 34 assignments cover 0–2, 5–8, 10–12, 16–21, 25, 28, 30, 32, 33 and 40–52, so
            // Text1 needs at least 53 slots, and the skipped indexes get no control here.
            this.Text1[2] = _Text1_2;
            this.Text1[10] = _Text1_10;
            this.Text1[33] = _Text1_33;
            this.Text1[16] = _Text1_16;
            this.Text1[30] = _Text1_30;
            this.Text1[28] = _Text1_28;
            this.Text1[32] = _Text1_32;
            this.Text1[25] = _Text1_25;
            this.Text1[21] = _Text1_21;
            this.Text1[20] = _Text1_20;
            this.Text1[19] = _Text1_19;
            this.Text1[6] = _Text1_6;
            this.Text1[5] = _Text1_5;
            this.Text1[0] = _Text1_0;
            this.Text1[18] = _Text1_18;
            this.Text1[17] = _Text1_17;
            this.Text1[12] = _Text1_12;
            this.Text1[11] = _Text1_11;
            this.Text1[7] = _Text1_7;
            this.Text1[8] = _Text1_8;
            this.Text1[1] = _Text1_1;
            this.Text1[40] = _Text1_40;
            this.Text1[41] = _Text1_41;
            this.Text1[42] = _Text1_42;
            this.Text1[43] = _Text1_43;
            this.Text1[44] = _Text1_44;
            this.Text1[45] = _Text1_45;
            this.Text1[46] = _Text1_46;
            this.Text1[47] = _Text1_47;
            this.Text1[48] = _Text1_48;
            this.Text1[49] = _Text1_49;
            this.Text1[50] = _Text1_50;
            this.Text1[51] = _Text1_51;
            this.Text1[52] = _Text1_52;
        }

        /// <summary>
        /// The numbering starts at 1, so column 0 has no name here; the values run without gaps
        /// from 1 to 15.
        /// </summary>
        public enum GridColumn
        {
            Part = 1,
            Description = 2,
            AlphaPart = 3,
            Unit = 4,
            Quantity = 5,
            Price = 6,
            Total = 7,
            HoldbackAmount = 8,
            InvoiceAmount = 9,
            GSTAmount = 10,           //Canada
            PSTAmount = 11,           //Canada
            HSTAmount = 12,           //Canada
            /// <summary>
            /// Account and Subaccount come right after the three tax amounts, and UserDef is the
            /// last column.
            /// </summary>
            Account = 13,
            Subaccount = 14,
            UserDef = 15
        }
    }
}
