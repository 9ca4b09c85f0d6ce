using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.GL
{
    internal partial class Frm1_3 : VbxForm
    {
        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = this._Mnu_Pop_0;
        }

        private void InitializeLabel2()
        {
            this.Label2[1] = this._Label2_1;
            this.Label2[0] = this._Label2_0;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = this._Btn_Find_0;
        }

        private void InitializeBtn_View()
        {
            this.Btn_View[1] = this._Btn_View_1;
        }

        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = this._Btn_Gtx_1;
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
            this.Text1[15] = this._Text1_15;
            this.Text1[13] = this._Text1_13;
            this.Text1[12] = this._Text1_12;
            this.Text1[10] = this._Text1_10;
            this.Text1[8] = this._Text1_8;
            this.Text1[9] = this._Text1_9;
            this.Text1[11] = this._Text1_11;
            this.Text1[25] = this._Text1_25;
            this.Text1[27] = this._Text1_27;
            this.Text1[29] = this._Text1_29;
            this.Text1[28] = this._Text1_28;
            this.Text1[30] = this._Text1_30;
            this.Text1[31] = this._Text1_31;
            this.Text1[33] = this._Text1_33;
            this.Text1[14] = this._Text1_14;
            this.Text1[6] = this._Text1_6;
            this.Text1[5] = this._Text1_5;
            this.Text1[4] = this._Text1_4;
            this.Text1[0] = this._Text1_0;
            this.Text1[18] = this._Text1_18;
            this.Text1[17] = this._Text1_17;
            this.Text1[16] = this._Text1_16;
            this.Text1[7] = this._Text1_7;
            this.Text1[3] = this._Text1_3;
            this.Text1[2] = this._Text1_2;
            this.Text1[1] = this._Text1_1;
            this.Text1[34] = this._Text1_34;
            this.Text1[22] = this._Text1_22;
        }
    }
}
