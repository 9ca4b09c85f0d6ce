/*
 * Fills Frm7_2's indexed control collections, Qry_Btn, Check1, Text1, Btn_Wnd and Btn_Sht, by
 * storing each separately held control under the number its field name ends with. Each control is
 * therefore reached both by its own field and by its index. These methods only link the two, so
 * the collections and the underscore fields must already hold their objects when they run.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DB;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.RunResources;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_2 : VbxForm
    {
        /// <summary>
        /// Qry_Btn gets a single entry at index 1 and nothing at index 0.
        /// </summary>
        private void InitializeQry_Btn()
        {
            this.Qry_Btn[1] = this._Qry_Btn_1;
        }

        /// <summary>
        /// Check1 covers indices 1 through 13, each written once, so index 4 coming first has no
        /// effect; no control is stored at index 0.
        /// </summary>
        private void InitializeCheck1()
        {
            this.Check1[4] = this._Check1_4;
            this.Check1[1] = this._Check1_1;
            this.Check1[2] = this._Check1_2;
            this.Check1[3] = this._Check1_3;
            this.Check1[5] = this._Check1_5;
            this.Check1[6] = this._Check1_6;
            this.Check1[7] = this._Check1_7;
            this.Check1[8] = this._Check1_8;
            this.Check1[9] = this._Check1_9;
            this.Check1[10] = this._Check1_10;
            this.Check1[11] = this._Check1_11;
            this.Check1[12] = this._Check1_12;
            this.Check1[13] = this._Check1_13;
        }

        /// <summary>
        /// Text1 receives 53 controls between indices 0 and 63, with nothing stored here for 17,
        /// 19, 20, 31 to 36, 49 or 60. Code that loops over a range of Text1 indices has to allow
        /// for these gaps.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[16] = this._Text1_16;
            this.Text1[14] = this._Text1_14;
            this.Text1[13] = this._Text1_13;
            this.Text1[12] = this._Text1_12;
            this.Text1[11] = this._Text1_11;
            this.Text1[9] = this._Text1_9;
            this.Text1[0] = this._Text1_0;
            this.Text1[10] = this._Text1_10;
            this.Text1[8] = this._Text1_8;
            this.Text1[6] = this._Text1_6;
            this.Text1[5] = this._Text1_5;
            this.Text1[18] = this._Text1_18;
            this.Text1[7] = this._Text1_7;
            this.Text1[39] = this._Text1_39;
            this.Text1[38] = this._Text1_38;
            this.Text1[37] = this._Text1_37;
            this.Text1[27] = this._Text1_27;
            this.Text1[15] = this._Text1_15;
            this.Text1[2] = this._Text1_2;
            this.Text1[3] = this._Text1_3;
            this.Text1[1] = this._Text1_1;
            this.Text1[4] = this._Text1_4;
            this.Text1[21] = this._Text1_21;
            this.Text1[22] = this._Text1_22;
            this.Text1[23] = this._Text1_23;
            this.Text1[24] = this._Text1_24;
            this.Text1[25] = this._Text1_25;
            this.Text1[26] = this._Text1_26;
            this.Text1[28] = this._Text1_28;
            this.Text1[29] = this._Text1_29;
            this.Text1[30] = this._Text1_30;
            this.Text1[40] = this._Text1_40;
            this.Text1[41] = this._Text1_41;
            this.Text1[42] = this._Text1_42;
            this.Text1[43] = this._Text1_43;
            this.Text1[44] = this._Text1_44;
            this.Text1[45] = this._Text1_45;
            this.Text1[46] = this._Text1_46;
            this.Text1[47] = this._Text1_47;
            this.Text1[48] = this._Text1_48;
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
            this.Text1[61] = this._Text1_61;
            this.Text1[62] = this._Text1_62;
            this.Text1[63] = this._Text1_63;
        }

        /// <summary>
        /// Btn_Wnd holds only one control, at index 0.
        /// </summary>
        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = this._Btn_Wnd_0;
        }

        /// <summary>
        /// Btn_Sht likewise holds only one control, at index 0.
        /// </summary>
        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = this._Btn_Sht_0;
        }
    }
}
