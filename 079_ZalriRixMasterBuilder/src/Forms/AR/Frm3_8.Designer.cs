using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    partial class Frm3_8
    {
        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }
        private void InitializeCheck1()
        {
            this.Check1[1] = _Check1_1;
            this.Check1[3] = _Check1_3;
        }
        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }
        private void InitializeText1()
        {
            this.Text1[8] = _Text1_8;
            this.Text1[10] = _Text1_10;
            this.Text1[9] = _Text1_9;
            this.Text1[1] = _Text1_1;
            this.Text1[30] = _Text1_30;
            this.Text1[6] = _Text1_6;
            this.Text1[19] = _Text1_19;
            this.Text1[20] = _Text1_20;
            this.Text1[21] = _Text1_21;
            this.Text1[22] = _Text1_22;
            this.Text1[24] = _Text1_24;
            this.Text1[25] = _Text1_25;
            this.Text1[26] = _Text1_26;
            this.Text1[33] = _Text1_33;
            this.Text1[5] = _Text1_5;
            this.Text1[4] = _Text1_4;
            this.Text1[0] = _Text1_0;
            this.Text1[18] = _Text1_18;
            this.Text1[17] = _Text1_17;
            this.Text1[11] = _Text1_11;
            this.Text1[7] = _Text1_7;
            this.Text1[3] = _Text1_3;
        }
        private void InitializeBtn_View()
        {
            this.Btn_View[2] = _Btn_View_2;
            this.Btn_View[1] = _Btn_View_1;
        }
        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }
        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }
        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }
    }
}
