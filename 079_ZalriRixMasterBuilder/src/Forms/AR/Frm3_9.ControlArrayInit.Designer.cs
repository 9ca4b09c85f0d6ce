using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    partial class Frm3_9 : VbxForm
    {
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
            Btn_View[5] = _Btn_View_5;
            Btn_View[1] = _Btn_View_1;
            Btn_View[4] = _Btn_View_4;
            Btn_View[3] = _Btn_View_3;
            Btn_View[2] = _Btn_View_2;
        }

        private void InitializeBtn_Gtx()
        {
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeCheck1()
        {
            Check1[1] = _Check1_1;
            Check1[0] = _Check1_0;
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
            Text1[10] = _Text1_10;
            Text1[40] = _Text1_40;
            Text1[36] = _Text1_36;
            Text1[35] = _Text1_35;
            Text1[30] = _Text1_30;
            Text1[13] = _Text1_13;
            Text1[12] = _Text1_12;
            Text1[38] = _Text1_38;
            Text1[34] = _Text1_34;
            Text1[32] = _Text1_32;
            Text1[31] = _Text1_31;
            Text1[29] = _Text1_29;
            Text1[8] = _Text1_8;
            Text1[19] = _Text1_19;
            Text1[20] = _Text1_20;
            Text1[21] = _Text1_21;
            Text1[22] = _Text1_22;
            Text1[24] = _Text1_24;
            Text1[25] = _Text1_25;
            Text1[27] = _Text1_27;
            Text1[28] = _Text1_28;
            Text1[33] = _Text1_33;
            Text1[14] = _Text1_14;
            Text1[6] = _Text1_6;
            Text1[5] = _Text1_5;
            Text1[4] = _Text1_4;
            Text1[0] = _Text1_0;
            Text1[18] = _Text1_18;
            Text1[17] = _Text1_17;
            Text1[16] = _Text1_16;
            Text1[11] = _Text1_11;
            Text1[7] = _Text1_7;
            Text1[3] = _Text1_3;
            Text1[15] = _Text1_15;
            Text1[2] = _Text1_2;
            Text1[1] = _Text1_1;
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
            Text1[62] = _Text1_62;
            Text1[63] = _Text1_63;
            Text1[64] = _Text1_64;
            Text1[65] = _Text1_65;
            Text1[66] = _Text1_66;
            Text1[67] = _Text1_67;
            Text1[68] = _Text1_68;
        }

        public enum GridColumn
        {
            BidItem = 1,
            ItemCode,
            Description,
            Unit,
            UnitPrice,
            SchedQuantity,
            SchedAmount,
            ChangeQuantity,
            ChangeAmount,
            ContractQuantity,
            ContractAmount,
            PrevQuantity,
            PrevAmount,
            CurrentQuantity,
            CurrentAmount,
            TotalQuantity,
            TotalAmount,
            BalanceQuantity,
            BalanceAmount,
            RetentionRate,
            Retention,
            PreviousHoldback,
            Taxable,
            IsSubjectToGST,
            GSTAmount,
            IsSubjectToPST,
            PSTAmount,
            IsSubjectToHST,
            HSTAmount,
            UserDef,
            Notes,
            RetentionOverridden,
            // Names the retention code uses for the same columns.
            RetentionPercentage = RetentionRate,
            RetentionAmount = Retention,
            IsRetainageAmountOverridden = RetentionOverridden
        }

    }
}
