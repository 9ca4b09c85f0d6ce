/*
 * Fills the form's indexed control groups by putting each separately declared control into the
 * slot of its group whose index matches the number in its name. Other code of the form can then
 * reach these controls by group and index. Each method handles one group.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_11_2
: VbxForm
    {
        private void InitializeCmb_Lst()
        {
            // Only index 5 gets a control here, and no lower index is set.
            Cmb_Lst[5] = _Cmb_Lst_5;
        }

        private void InitializeLabel2()
        {
            Label2[1] = _Label2_1;
            Label2[0] = _Label2_0;
        }

        private void InitializeBtn_Find()
        {
            Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_View()
        {
            Btn_View[2] = _Btn_View_2;
        }

        private void InitializeBtn_Sht()
        {
            Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializeCheck1()
        {
            // Indices 0 through 6 are all set, so this group has no gap in that range.
            Check1[6] = _Check1_6;
            Check1[5] = _Check1_5;
            Check1[3] = _Check1_3;
            Check1[4] = _Check1_4;
            Check1[2] = _Check1_2;
            Check1[1] = _Check1_1;
            Check1[0] = _Check1_0;
        }

        private void InitializeBtn_Wnd()
        {
            Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeTextNote()
        {
            TextNote[2] = _TextNote_2;
            TextNote[1] = _TextNote_1;
        }

        private void InitializeText1()
        {
            // The indices are sparse and unordered: 1, 2 and 26 to 32 are never set, and each line
            // writes a different index.
            Text1[23] = _Text1_23;
            Text1[21] = _Text1_21;
            Text1[14] = _Text1_14;
            Text1[13] = _Text1_13;
            Text1[12] = _Text1_12;
            Text1[6] = _Text1_6;
            Text1[5] = _Text1_5;
            Text1[20] = _Text1_20;
            Text1[11] = _Text1_11;
            Text1[10] = _Text1_10;
            Text1[19] = _Text1_19;
            Text1[25] = _Text1_25;
            Text1[9] = _Text1_9;
            Text1[22] = _Text1_22;
            Text1[16] = _Text1_16;
            Text1[15] = _Text1_15;
            Text1[4] = _Text1_4;
            Text1[33] = _Text1_33;
            Text1[0] = _Text1_0;
            Text1[18] = _Text1_18;
            Text1[17] = _Text1_17;
            Text1[7] = _Text1_7;
            Text1[8] = _Text1_8;
            Text1[3] = _Text1_3;
            Text1[24] = _Text1_24;
        }
    }
}
