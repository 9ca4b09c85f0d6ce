/*
 * Stores individually declared controls into indexed slots of the form's control arrays, so the
 * form's code can reach a control by array name and index, and numbers the columns of the form's
 * grid. Each Initialize method only copies references, so the arrays and the control fields must
 * already exist when it runs.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_11 : VbxForm
    {
        private void InitializeMnu_Pop()
        {
            Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeConTyp()
        {
            ConTyp[0] = _ConTyp_0;
            ConTyp[1] = _ConTyp_1;
        }

        private void InitializeBtn_Find()
        {
            Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_Sht()
        {
            Btn_Sht[0] = _Btn_Sht_0;
        }

        /// <summary>
        /// Only slot 1 is filled here, so every other slot of Btn_Gtx keeps whatever it held
        /// before.
        /// </summary>
        private void InitializeBtn_Gtx()
        {
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        /// <summary>
        /// Only slot 3 is assigned.
        /// </summary>
        private void InitializeCheck1()
        {
            Check1[3] = _Check1_3;
        }

        private void InitializeBtn_Wnd()
        {
            Btn_Wnd[0] = _Btn_Wnd_0;
        }

        /// <summary>
        /// The indices are sparse and not in order. Slots such as 1, 4 and 6 are never assigned, so
        /// a loop over Text1 must allow for entries this method leaves untouched.
        /// </summary>
        private void InitializeText1()
        {
            Text1[5] = _Text1_5;
            Text1[33] = _Text1_33;
            Text1[21] = _Text1_21;
            Text1[30] = _Text1_30;
            Text1[28] = _Text1_28;
            Text1[24] = _Text1_24;
            Text1[26] = _Text1_26;
            Text1[25] = _Text1_25;
            Text1[20] = _Text1_20;
            Text1[19] = _Text1_19;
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
            Text1[40] = _Text1_40;
            Text1[41] = _Text1_41;
            Text1[42] = _Text1_42;
            Text1[44] = _Text1_44;
            Text1[45] = _Text1_45;
            Text1[46] = _Text1_46;
            Text1[47] = _Text1_47;
            Text1[48] = _Text1_48;
        }

        /// <summary>
        /// Values start at 1 and run without gaps to 22. Casting a member gives its column number,
        /// for example (int)GridColumn.Price is 6. Each tax flag column is followed directly by its
        /// amount column.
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
            Taxable = 8,
            HoldbackRate = 9,
            HoldbackAmount = 10,
            InvoiceAmount = 11,
            IsSubjectToGST = 12,
            GSTAmount = 13,
            IsSubjectToPST = 14,
            PSTAmount = 15,
            IsSubjectToHST = 16,
            HSTAmount = 17,
            Account = 18,
            Subaccount = 19,
            CostCode = 20,
            UserDef = 21,
            Notes = 22
        }
    }
}
