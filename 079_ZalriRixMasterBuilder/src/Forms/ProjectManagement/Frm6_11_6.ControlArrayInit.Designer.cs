using System.Windows.Forms;
using System.Resources;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_11_6 : VbxForm
    {

        private void InitializeMnu_Pop()
        {
            Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Find()
        {
            Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_Sht()
        {
            Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializeBtn_Gtx()
        {
            Btn_Gtx[4] = _Btn_Gtx_4;
            Btn_Gtx[3] = _Btn_Gtx_3;
            Btn_Gtx[2] = _Btn_Gtx_2;
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeCheck1()
        {
            Check1[2] = _Check1_2;
            Check1[1] = _Check1_1;
        }

        private void InitializeBtn_Wnd()
        {
            Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeCommand1()
        {
            Command1[3] = _Command1_3;
            Command1[1] = _Command1_1;
            Command1[2] = _Command1_2;
        }

        private void InitializeText1()
        {
            Text1[5] = _Text1_5;
            Text1[4] = _Text1_4;
            Text1[2] = _Text1_2;
            Text1[1] = _Text1_1;
            Text1[14] = _Text1_14;
            Text1[16] = _Text1_16;
            Text1[15] = _Text1_15;
            Text1[0] = _Text1_0;
            Text1[18] = _Text1_18;
            Text1[17] = _Text1_17;
            Text1[7] = _Text1_7;
            Text1[8] = _Text1_8;
            Text1[3] = _Text1_3;
        }
    }
}
