/*
 * These methods fill Frm11_2's control arrays by storing each separately declared control at its
 * index in the matching array. Each array must already be allocated past its highest index before
 * these methods run, or the assignment throws IndexOutOfRangeException. The indexes are sparse, so
 * unassigned slots stay null, and any loop over an array has to skip them.
 */
namespace ZalriRix.MasterBuilder.Forms.Service;

internal partial class Frm11_2
{
    /// <summary>
    /// Label1 uses indexes 0–6, 10–14, 26, 29 and 33, so it needs at least 34 elements; slots 7–9,
    /// 15–25 and the others in between stay null.
    /// </summary>
    private void InitializeLabel1()
    {
        Label1[0] = _Label1_0;
        Label1[1] = _Label1_1;
        Label1[2] = _Label1_2;
        Label1[3] = _Label1_3;
        Label1[4] = _Label1_4;
        Label1[5] = _Label1_5;
        Label1[6] = _Label1_6;
        Label1[10] = _Label1_10;
        Label1[11] = _Label1_11;
        Label1[12] = _Label1_12;
        Label1[13] = _Label1_13;
        Label1[14] = _Label1_14;
        Label1[26] = _Label1_26;
        Label1[29] = _Label1_29;
        Label1[33] = _Label1_33;
    }

    /// <summary>
    /// Mnu_Pop holds only element 0.
    /// </summary>
    private void InitializeMnu_Pop()
    {
        Mnu_Pop[0] = _Mnu_Pop_0;
    }

    /// <summary>
    /// Slots 2 and 4 stay null. cmbPriority is wired to the ServInvComb event handlers in the
    /// layout but is not stored here, so code that indexes ServInvComb never reaches it.
    /// </summary>
    private void InitializeServInvComb()
    {
        ServInvComb[0] = _ServInvComb_0;
        ServInvComb[1] = _ServInvComb_1;
        ServInvComb[3] = _ServInvComb_3;
        ServInvComb[5] = _ServInvComb_5;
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
    /// Btn_Gtx starts at 1, and element 0 stays null.
    /// </summary>
    private void InitializeBtn_Gtx()
    {
        Btn_Gtx[1] = _Btn_Gtx_1;
        Btn_Gtx[2] = _Btn_Gtx_2;
    }

    /// <summary>
    /// Cmb_Lst uses only indexes 0 and 3, and slots 1 and 2 stay null.
    /// </summary>
    private void InitializeCmb_Lst()
    {
        Cmb_Lst[0] = _Cmb_Lst_0;
        Cmb_Lst[3] = _Cmb_Lst_3;
    }

    private void InitializeBtn_Wnd()
    {
        Btn_Wnd[0] = _Btn_Wnd_0;
    }

    /// <summary>
    /// Text1 is filled for 0–90 without gaps, then 92, 93, 95 and 99–123. It needs at least 124
    /// elements, and 91, 94 and 96–98 stay null. Text2 is a separate field and is not part of this
    /// array.
    /// </summary>
    private void InitializeText1()
    {
        Text1[0] = _Text1_0;
        Text1[1] = _Text1_1;
        Text1[2] = _Text1_2;
        Text1[3] = _Text1_3;
        Text1[4] = _Text1_4;
        Text1[5] = _Text1_5;
        Text1[6] = _Text1_6;
        Text1[7] = _Text1_7;
        Text1[8] = _Text1_8;
        Text1[9] = _Text1_9;
        Text1[10] = _Text1_10;
        Text1[11] = _Text1_11;
        Text1[12] = _Text1_12;
        Text1[13] = _Text1_13;
        Text1[14] = _Text1_14;
        Text1[15] = _Text1_15;
        Text1[16] = _Text1_16;
        Text1[17] = _Text1_17;
        Text1[18] = _Text1_18;
        Text1[19] = _Text1_19;
        Text1[20] = _Text1_20;
        Text1[21] = _Text1_21;
        Text1[22] = _Text1_22;
        Text1[23] = _Text1_23;
        Text1[24] = _Text1_24;
        Text1[25] = _Text1_25;
        Text1[26] = _Text1_26;
        Text1[27] = _Text1_27;
        Text1[28] = _Text1_28;
        Text1[29] = _Text1_29;
        Text1[30] = _Text1_30;
        Text1[31] = _Text1_31;
        Text1[32] = _Text1_32;
        Text1[33] = _Text1_33;
        Text1[34] = _Text1_34;
        Text1[35] = _Text1_35;
        Text1[36] = _Text1_36;
        Text1[37] = _Text1_37;
        Text1[38] = _Text1_38;
        Text1[39] = _Text1_39;
        Text1[40] = _Text1_40;
        Text1[41] = _Text1_41;
        Text1[42] = _Text1_42;
        Text1[43] = _Text1_43;
        Text1[44] = _Text1_44;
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
        Text1[61] = _Text1_61;
        Text1[62] = _Text1_62;
        Text1[63] = _Text1_63;
        Text1[64] = _Text1_64;
        Text1[65] = _Text1_65;
        Text1[66] = _Text1_66;
        Text1[67] = _Text1_67;
        Text1[68] = _Text1_68;
        Text1[69] = _Text1_69;
        Text1[70] = _Text1_70;
        Text1[71] = _Text1_71;
        Text1[72] = _Text1_72;
        Text1[73] = _Text1_73;
        Text1[74] = _Text1_74;
        Text1[75] = _Text1_75;
        Text1[76] = _Text1_76;
        Text1[77] = _Text1_77;
        Text1[78] = _Text1_78;
        Text1[79] = _Text1_79;
        Text1[80] = _Text1_80;
        Text1[81] = _Text1_81;
        Text1[82] = _Text1_82;
        Text1[83] = _Text1_83;
        Text1[84] = _Text1_84;
        Text1[85] = _Text1_85;
        Text1[86] = _Text1_86;
        Text1[87] = _Text1_87;
        Text1[88] = _Text1_88;
        Text1[89] = _Text1_89;
        Text1[90] = _Text1_90;
        Text1[92] = _Text1_92;
        Text1[93] = _Text1_93;
        Text1[95] = _Text1_95;
        Text1[99] = _Text1_99;
        Text1[100] = _Text1_100;
        Text1[101] = _Text1_101;
        Text1[102] = _Text1_102;
        Text1[103] = _Text1_103;
        Text1[104] = _Text1_104;
        Text1[105] = _Text1_105;
        Text1[106] = _Text1_106;
        Text1[107] = _Text1_107;
        Text1[108] = _Text1_108;
        Text1[109] = _Text1_109;
        Text1[110] = _Text1_110;
        Text1[111] = _Text1_111;
        Text1[112] = _Text1_112;
        Text1[113] = _Text1_113;
        Text1[114] = _Text1_114;
        Text1[115] = _Text1_115;
        Text1[116] = _Text1_116;
        Text1[117] = _Text1_117;
        Text1[118] = _Text1_118;
        Text1[119] = _Text1_119;
        Text1[120] = _Text1_120;
        Text1[121] = _Text1_121;
        Text1[122] = _Text1_122;
        Text1[123] = _Text1_123;
    }
}
