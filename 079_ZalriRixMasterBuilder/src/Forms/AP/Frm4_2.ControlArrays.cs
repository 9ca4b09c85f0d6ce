/*
 * Fills indexed control collections on the form from individually declared controls, so other code
 * can reach a control by number, and declares two enums: grid column numbers and a two-way
 * direction. Each Initialize method stores a control at the index given by its name suffix, so
 * Btn_View[3] holds _Btn_View_3. These methods only assign, so each collection must already exist
 * and accept the indices used, or the assignment throws.
 */
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Only slot 0 is set here, so any other index of Mnu_Pop keeps whatever value it already
        /// had.
        /// </summary>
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
            // Indices here start at 1 rather than 0 and are written out of order; each assignment
            // is independent, so their order has no effect.
            Btn_View[3] = _Btn_View_3;
            Btn_View[4] = _Btn_View_4;
            Btn_View[1] = _Btn_View_1;
            Btn_View[2] = _Btn_View_2;
        }

        private void InitializePayInvCmb()
        {
            // Slots 1 and 2 are set, so index 0 of PayInvCmb is left as it was.
            PayInvCmb[1] = _PayInvCmb_1;
            PayInvCmb[2] = _PayInvCmb_2;
        }

        private void InitializeBtn_Gtx()
        {
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeCheck1()
        {
            // Check1 receives a single control, at index 3; this method sets none of the lower
            // slots.
            Check1[3] = _Check1_3;
        }

        private void InitializeBtn_Wnd()
        {
            Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeBtn_Sht()
        {
            Btn_Sht[0] = _Btn_Sht_0;
        }

        /// <summary>
        /// Sets indices 0 through 37 and 41 through 63; no element at 38, 39 or 40 is assigned by
        /// this method.
        /// </summary>
        private void InitializeText1()
        {
            Text1[34] = _Text1_34;
            Text1[15] = _Text1_15;
            Text1[14] = _Text1_14;
            Text1[10] = _Text1_10;
            Text1[33] = _Text1_33;
            Text1[16] = _Text1_16;
            Text1[13] = _Text1_13;
            Text1[31] = _Text1_31;
            Text1[30] = _Text1_30;
            Text1[28] = _Text1_28;
            Text1[27] = _Text1_27;
            Text1[32] = _Text1_32;
            Text1[24] = _Text1_24;
            Text1[29] = _Text1_29;
            Text1[35] = _Text1_35;
            Text1[37] = _Text1_37;
            Text1[26] = _Text1_26;
            Text1[23] = _Text1_23;
            Text1[22] = _Text1_22;
            Text1[25] = _Text1_25;
            Text1[21] = _Text1_21;
            Text1[20] = _Text1_20;
            Text1[19] = _Text1_19;
            Text1[6] = _Text1_6;
            Text1[5] = _Text1_5;
            Text1[4] = _Text1_4;
            Text1[0] = _Text1_0;
            Text1[18] = _Text1_18;
            Text1[17] = _Text1_17;
            Text1[12] = _Text1_12;
            Text1[11] = _Text1_11;
            Text1[7] = _Text1_7;
            Text1[8] = _Text1_8;
            Text1[3] = _Text1_3;
            Text1[9] = _Text1_9;
            Text1[2] = _Text1_2;
            Text1[1] = _Text1_1;
            Text1[41] = _Text1_41;
            Text1[42] = _Text1_42;
            Text1[43] = _Text1_43;
            Text1[44] = _Text1_44;
            Text1[45] = _Text1_45;
            Text1[46] = _Text1_46;
            Text1[47] = _Text1_47;
            Text1[48] = _Text1_48;
            Text1[49] = _Text1_49;
            Text1[50] = _Text1_50;
            Text1[51] = _Text1_51;
            Text1[52] = _Text1_52;
            Text1[53] = _Text1_53;
            Text1[54] = _Text1_54;
            Text1[55] = _Text1_55;
            Text1[56] = _Text1_56;
            Text1[57] = _Text1_57;
            Text1[58] = _Text1_58;
            Text1[59] = _Text1_59;
            Text1[60] = _Text1_60;
            Text1[61] = _Text1_61;
            Text1[62] = _Text1_62;
            Text1[63] = _Text1_63;
        }

        // --- GridColumn enum ---

        public enum GridColumn
        {
            /// <summary>
            /// Numbering starts at 1 and runs without gaps to 27, so casting a member gives its
            /// column number; for example, (int)GridColumn.Total is 7.
            /// </summary>
            Part = 1,
            Description = 2,
            AlphaPart = 3,
            Unit = 4,
            Quantity = 5,
            Price = 6,
            Total = 7,
            HoldbackAmount = 8,
            InvoiceAmount = 9,
            TaxCode = 10,
            GSTAmount = 11,
            PSTAmount = 12,
            HSTAmount = 13,
            Account = 14,
            Subaccount = 15,
            Location = 16,
            PartSerialNumber = 17,
            UserDef = 18,
            IsSubjectToGST = 19,
            GSTAmountOverridden = 20,
            IsSubjectToPST = 21,
            PSTAmountOverridden = 22,
            IsSubjectToHST = 23,
            HSTAmountOverridden = 24,
            HoldbackAmountOverridden = 25,
            SubcontractLineRefNumber = 26,
            RelatedInvoiceRecordNumber = 27
        }

        /// <summary>
        /// With no explicit values, UsaToCanada is 0 and CanadaToUsa is 1; being private, the enum
        /// is visible only inside this class.
        /// </summary>
        private enum SyncDirection
        {
            UsaToCanada,
            CanadaToUsa
        }
    }
}
