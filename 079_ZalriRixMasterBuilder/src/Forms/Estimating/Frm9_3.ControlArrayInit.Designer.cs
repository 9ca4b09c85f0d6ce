namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	partial class Frm9_3
	{
        void InitializeBtn_Find()
        {
            this.Btn_Find[0] = this._Btn_Find_0;
        }
        void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = this._Btn_Gtx_1;
            this.Btn_Gtx[2] = this._Btn_Gtx_2;
        }
        void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = this._Btn_Sht_0;
        }
        void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = this._Btn_Wnd_0;
        }
        void InitializeLabel1()
        {
            this.Label1[23] = this._Label1_23;
        }
        void InitializeLabel2()
        {
            this.Label2[9] = this._Label2_9;
            this.Label2[8] = this._Label2_8;
            this.Label2[7] = this._Label2_7;
            this.Label2[6] = this._Label2_6;
            this.Label2[5] = this._Label2_5;
            this.Label2[3] = this._Label2_3;
            this.Label2[4] = this._Label2_4;
            this.Label2[2] = this._Label2_2;
            this.Label2[1] = this._Label2_1;
        }
        void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = this._Mnu_Pop_0;
        }
        void InitializeText1()
        {
            this.Text1[0] = this._Text1_0;
            this.Text1[5] = this._Text1_5;
            this.Text1[56] = this._Text1_56;
            this.Text1[57] = this._Text1_57;
            this.Text1[58] = this._Text1_58;
            this.Text1[59] = this._Text1_59;
            this.Text1[55] = this._Text1_55;
            this.Text1[31] = this._Text1_31;
            this.Text1[30] = this._Text1_30;
            this.Text1[28] = this._Text1_28;
            this.Text1[54] = this._Text1_54;
            this.Text1[53] = this._Text1_53;
            this.Text1[52] = this._Text1_52;
            this.Text1[51] = this._Text1_51;
            this.Text1[27] = this._Text1_27;
            this.Text1[33] = this._Text1_33;
            this.Text1[6] = this._Text1_6;
            this.Text1[3] = this._Text1_3;
            this.Text1[2] = this._Text1_2;
            this.Text1[1] = this._Text1_1;
            this.Text1[40] = this._Text1_40;
        }
    }
}
