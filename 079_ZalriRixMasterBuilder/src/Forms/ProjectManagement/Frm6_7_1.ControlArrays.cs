/*
 * Fills the form's control-array indexers with individually declared controls, one Initialize
 * method per array, so code can reach a control by its numeric index rather than its field name.
 * Each method only stores references into fixed slots and reads no other state. The file also
 * defines GridColumn, which gives names to numeric grid column positions.
 */
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_7_1 : VbxForm
    {
        /// <summary>
        /// Only slot 2 is filled here, so any other index of Cmb_Lst is left unset by this method.
        /// </summary>
        private void InitializeCmb_Lst()
        {
            this.Cmb_Lst[2] = this._Cmb_Lst_2;
        }

        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = this._Mnu_Pop_0;
        }
        
        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = this._Btn_Find_0;
        }
        
        private void InitializeBtn_View()
        {
            // Slots 1 to 3 are assigned and slot 0 is not, so index 0 of Btn_View is not set here.
            this.Btn_View[1] = this._Btn_View_1;
            this.Btn_View[2] = this._Btn_View_2;
            this.Btn_View[3] = this._Btn_View_3;
        }
        private void InitializeSubComb()
        {
            // Each line writes its own slot, so the order of these two assignments does not affect
            // the result.
            this.SubComb[2] = this._SubComb_2;
            this.SubComb[1] = this._SubComb_1;
        }
        
        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = this._Btn_Gtx_1;
        }
        
        private void InitializeCheck1()
        {
            this.Check1[3] = this._Check1_3;
            this.Check1[1] = this._Check1_1;
            this.Check1[2] = this._Check1_2;
        }
        
        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = this._Btn_Wnd_0;
        }
        
        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = this._Btn_Sht_0;
        }
        private void InitializeText1()
        {
            // The indices are sparse: 0 to 24 (except 25 and 26), then 27, 33 and 40 to 49 are
            // filled, and gaps such as 28 to 32 or 34 to 39 are not set by this method.
            this.Text1[11] = this._Text1_11;
            this.Text1[20] = this._Text1_20;
            this.Text1[21] = this._Text1_21;
            this.Text1[24] = this._Text1_24;
            this.Text1[23] = this._Text1_23;
            this.Text1[19] = this._Text1_19;
            this.Text1[13] = this._Text1_13;
            this.Text1[12] = this._Text1_12;
            this.Text1[10] = this._Text1_10;
            this.Text1[9] = this._Text1_9;
            this.Text1[6] = this._Text1_6;
            this.Text1[5] = this._Text1_5;
            this.Text1[1] = this._Text1_1;
            this.Text1[27] = this._Text1_27;
            this.Text1[22] = this._Text1_22;
            this.Text1[16] = this._Text1_16;
            this.Text1[15] = this._Text1_15;
            this.Text1[14] = this._Text1_14;
            this.Text1[4] = this._Text1_4;
            this.Text1[33] = this._Text1_33;
            this.Text1[0] = this._Text1_0;
            this.Text1[18] = this._Text1_18;
            this.Text1[17] = this._Text1_17;
            this.Text1[7] = this._Text1_7;
            this.Text1[8] = this._Text1_8;
            this.Text1[3] = this._Text1_3;
            this.Text1[2] = this._Text1_2;
            // Slots 40 to 49 form one contiguous run, each index matching the numeric suffix of
            // its field.
            this.Text1[40] = this._Text1_40;
            this.Text1[41] = this._Text1_41;
            this.Text1[42] = this._Text1_42;
            this.Text1[43] = this._Text1_43;
            this.Text1[44] = this._Text1_44;
            this.Text1[45] = this._Text1_45;
            this.Text1[46] = this._Text1_46;
            this.Text1[47] = this._Text1_47;
            this.Text1[48] = this._Text1_48;
            this.Text1[49] = this._Text1_49;
        }

        /// <summary>
        /// Members run from 1 to 14 and none is 0, so default(GridColumn) equals no named column.
        /// </summary>
        public enum GridColumn
        {
            Description = 1,
            CostCode = 2,
            CostType = 3,
            OriginalContract = 4,
            Changes = 5,
            NewContract = 6,
            IsSubjectToGST = 7,
            IsSubjectToPST = 8,
            IsSubjectToHST = 9,
            Invoiced = 10,
            Remaining = 11,
            UserDef = 12,
            Notes = 13,
            SubcontractLineReference = 14
        }

    }
}
