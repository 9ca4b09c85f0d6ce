/*
 * Maps the grid's numbered columns to names for Frm3_7 and fills the form's indexed control
 * groups. GridColumn values are 1-based column numbers, and several extra names share a value with
 * an existing column so the retention override code can use its own wording. Each Initialize
 * method puts individually declared controls into numbered slots of a group, so other code can
 * reach a control by number. Code that reads a slot by number and expects that control there
 * depends on the matching method having run first.
 */
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_7 : VbxForm
    {
        /// <summary>
        /// Numbering starts at 1, so default(GridColumn), which is 0, matches no named column.
        /// Because some names share a value, a switch cannot list two names for the same number as
        /// separate case labels. ToString on a shared value may also return either name.
        /// </summary>
        public enum GridColumn
        {
            Division = 1,
            CostCode = 2,
            Description = 3,
            Vendor = 4,
            Scheduled = 5,
            Changes = 6,
            Contract = 7,
            PrevComplete = 8,
            CurrentComplete = 9,
            RetentionRate = 10,
            CompleteRetention = 11,
            PrevStored = 12,
            CurrentStored = 13,
            TotalStored = 14,
            StoredRetention = 15,
            TotalComplete = 16,
            PercentComplete = 17,
            Balance = 18,
            TotalRetention = 19,
            PreviousHoldback = 20,
            Taxable = 21,
            IsSubjectToGST = 22,
            GSTAmount = 23,
            IsSubjectToPST = 24,
            PSTAmount = 25,
            IsSubjectToHST = 26,
            HSTAmount = 27,
            UserDef = 28,
            Notes = 29,
            CompleteRetentionOverridden = 30,
            StoredRetentionOverridden = 31,
            // Names the retention override code uses for the same columns.
            CompleteRetentionAmount = CompleteRetention,
            StoredRetentionAmount = StoredRetention,
            CompleteRetentionAmountOverridden = CompleteRetentionOverridden,
            StoredRetentionAmountOverridden = StoredRetentionOverridden,
            /// <summary>
            /// CompleteReductionAmount resolves to 19, the TotalRetention column, so reading or
            /// writing through either name uses the same cell.
            /// </summary>
            CompleteReductionAmount = TotalRetention,
            // The retention checks bound each override by the amount it is taken on: completed
            // retention by the work completed (previous plus this period), stored retention by
            // the total stored material.
            Retained = PrevComplete,
            NonCashRetentionReductions = CurrentComplete,
            /// <summary>
            /// PriorReductionAmount resolves to 14, the same column as TotalStored.
            /// </summary>
            PriorReductionAmount = TotalStored
        }

        private void InitializeMnu_Pop()
        {
            // Single-member groups still go through the indexed slot, so callers use index 0 here
            // the same way they use any other group member.
            this.Mnu_Pop[0] = this._Mnu_Pop_0;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = this._Btn_Find_0;
        }

        private void InitializeBtn_View()
        {
            // Slots 1 through 5 are filled and slot 0 gets no control here. The order of these
            // statements has no effect because each one writes a different index.
            this.Btn_View[5] = this._Btn_View_5;
            this.Btn_View[1] = this._Btn_View_1;
            this.Btn_View[4] = this._Btn_View_4;
            this.Btn_View[2] = this._Btn_View_2;
            this.Btn_View[3] = this._Btn_View_3;
        }

        private void InitializeBtn_Gtx()
        {
            // Only slot 1 gets a control, so index 0 of this group is not filled by this method.
            this.Btn_Gtx[1] = this._Btn_Gtx_1;
        }

        private void InitializeCheck1()
        {
            // Only slots 1 and 3 receive a control, so code indexing 0 or 2 in this group must not
            // expect one from here.
            this.Check1[1] = this._Check1_1;
            this.Check1[3] = this._Check1_3;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = this._Btn_Wnd_0;
        }

        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = this._Btn_Sht_0;
        }

        private void InitializeOption1()
        {
            this.Option1[0] = this._Option1_0;
            this.Option1[1] = this._Option1_1;
        }

        private void InitializeText1()
        {
            // Fills slots 0 through 43 and 50 through 74 in no particular order. Slots 44 to 49
            // get no control here, so code that indexes those numbers must not expect one.
            this.Text1[43] = this._Text1_43;
            this.Text1[42] = this._Text1_42;
            this.Text1[41] = this._Text1_41;
            this.Text1[40] = this._Text1_40;
            this.Text1[10] = this._Text1_10;
            this.Text1[37] = this._Text1_37;
            this.Text1[36] = this._Text1_36;
            this.Text1[35] = this._Text1_35;
            this.Text1[30] = this._Text1_30;
            this.Text1[7] = this._Text1_7;
            this.Text1[13] = this._Text1_13;
            this.Text1[12] = this._Text1_12;
            this.Text1[8] = this._Text1_8;
            this.Text1[38] = this._Text1_38;
            this.Text1[34] = this._Text1_34;
            this.Text1[32] = this._Text1_32;
            this.Text1[31] = this._Text1_31;
            this.Text1[29] = this._Text1_29;
            this.Text1[28] = this._Text1_28;
            this.Text1[27] = this._Text1_27;
            this.Text1[26] = this._Text1_26;
            this.Text1[25] = this._Text1_25;
            this.Text1[24] = this._Text1_24;
            this.Text1[23] = this._Text1_23;
            this.Text1[22] = this._Text1_22;
            this.Text1[21] = this._Text1_21;
            this.Text1[20] = this._Text1_20;
            this.Text1[19] = this._Text1_19;
            this.Text1[6] = this._Text1_6;
            this.Text1[33] = this._Text1_33;
            this.Text1[14] = this._Text1_14;
            this.Text1[5] = this._Text1_5;
            this.Text1[4] = this._Text1_4;
            this.Text1[0] = this._Text1_0;
            this.Text1[18] = this._Text1_18;
            this.Text1[17] = this._Text1_17;
            this.Text1[16] = this._Text1_16;
            this.Text1[11] = this._Text1_11;
            this.Text1[1] = this._Text1_1;
            this.Text1[3] = this._Text1_3;
            this.Text1[9] = this._Text1_9;
            this.Text1[15] = this._Text1_15;
            this.Text1[2] = this._Text1_2;
            this.Text1[39] = this._Text1_39;
            this.Text1[50] = this._Text1_50;
            this.Text1[51] = this._Text1_51;
            this.Text1[52] = this._Text1_52;
            this.Text1[53] = this._Text1_53;
            this.Text1[54] = this._Text1_54;
            this.Text1[55] = this._Text1_55;
            this.Text1[56] = this._Text1_56;
            this.Text1[57] = this._Text1_57;
            this.Text1[58] = this._Text1_58;
            this.Text1[59] = this._Text1_59;
            this.Text1[60] = this._Text1_60;
            this.Text1[61] = this._Text1_61;
            this.Text1[62] = this._Text1_62;
            this.Text1[63] = this._Text1_63;
            this.Text1[64] = this._Text1_64;
            this.Text1[65] = this._Text1_65;
            this.Text1[66] = this._Text1_66;
            this.Text1[67] = this._Text1_67;
            this.Text1[68] = this._Text1_68;
            this.Text1[69] = this._Text1_69;
            this.Text1[70] = this._Text1_70;
            this.Text1[71] = this._Text1_71;
            this.Text1[72] = this._Text1_72;
            this.Text1[73] = this._Text1_73;
            this.Text1[74] = this._Text1_74;
        }
    }
}
