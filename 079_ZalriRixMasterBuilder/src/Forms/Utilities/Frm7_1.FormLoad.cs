/*
 * Fills the company settings form from a single company record and handles its notes, help, exit
 * and close actions. Load opens one database connection, fetches a fixed list of columns as one
 * tab-separated string, and consumes that string field by field into Text1, Check1, combo boxes
 * and radio buttons. Every read advances the same string, so the read order must match the column
 * order in sqlFields exactly. The Changes counter is shared by load, notes, exit and closing: load
 * resets it to zero at the end, and the exit paths pass it to Frm_Ext_Msg before deciding whether
 * to save, cancel or close. Menu tooltip handlers are attached in Load and detached in Closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.CSharp;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.Drawing;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using System.IO;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_1: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        private void Frm7_1_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The wait cursor is switched on before the database work, and DoEvents lets the
            // cursor change appear before the reads begin. It is switched off again only after the
            // connection block has ended.
            Application.UseWaitCursor = true;
            Application.DoEvents();
            // All database reads on this form use this one connection. The using block disposes it
            // before the cursor and tooltip setup below.
            using (NorveTor.SQL.Connection DbsCon = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string CmpRec = "";
                string CmpStr = "";
                // "cmpany" is the same table that the column query below reads from. It is passed
                // to Frm_Frm_Lod together with Changes by ref.
                ThsFle = "cmpany";
                formBasicCaption = this.Text;
                this.ConfigureToolBar();

                // The NonPayroll edition changes the caption of the query button and its matching
                // menu item. The width is scaled by dpiFactor and the int cast truncates; for
                // example, a factor of 1.5 gives 246 pixels.
                if (GateKeeper.GetProductEdition() == ProductEdition.NonPayroll)
                {
                    this._Qry_Btn_1.Width = (int)(164 * GlobalConstants.dpiFactor);
                    this._Qry_Btn_1.Text = "CRA Program Accounts";
                    this.ToolTip1.SetToolTip(this._Qry_Btn_1, "Display CRA program accounts");
                    this.Mnu_StateId.Text = _Qry_Btn_1.Text;
                }

                FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
                FrmSave = GlobalConstants.PmSave;
                // The order of these columns is the contract for the whole parse below. Adding,
                // removing or moving a column means moving the matching Str_Nxt_Str or Str_Nxt_Stx
                // call to the same position, or every later control gets the wrong value.
                string sqlFields = "cmpnme,cmpad1,cmpad2,ctynme,state_,zipcde,licnum,fedtax,stetax,rslnum,phnnum,faxnum,usrdf1,usrdf2,archiv,e_mail,rccgrp,";
                    sqlFields += "bnkact,rtnmbr,acttyp,ntetxt,hrdrtn,cmpdbt,filbch,emlsvr,svrprt,dilout,reqaut,orgbnk,dstbnk,optrtg,idcode,orgnme,dstnme,orgrtg,dstrtg,usessl,";
                    sqlFields += "rtnvnd,bnkvnd,actvnd,orgvnd,dstvnd,optvnd,idcvnd,dbtvnd,hrdvnd,filvnd,ornmvn,dsnmvn,orrtvn,dsrtvn,depact,";
                    sqlFields += "vndoid,vndctr,vndirt,vndrrt,vndart,vndist,vndsrt,vndast,vndtrc,vndhrd,vndeft,";
                    sqlFields += "pyroid,pyrctr,pyrirt,pyrrrt,pyrart,pyrist,pyrsrt,pyrast,pyrhrd,pyrtrc,";
                    sqlFields += "ccdmid,ccdmky,ccdact,usevlt,";
                    sqlFields += "pyrrbc,vndrbc,";
                    sqlFields += "acapoc,";
                    sqlFields += "cmpclr,";
                    sqlFields += "eeonum,eeocde,";
                    sqlFields += "lgofle,";
                    sqlFields += "cmp_id,cmpvnd,";
                    sqlFields += "twlsid,twlkey,twlnme,twleml,";
                    sqlFields += "clscde,";
                    sqlFields += "twlbcc,";
                    sqlFields += "cusorg,orgprf,cusorv,orgprv,";
                    sqlFields += "disdta,disdtv";
                string sqlCondition = "";
                // With an empty condition, the company row comes back as one tab-separated string.
                // An empty result skips the whole parse below, so the controls keep their designer
                // defaults apart from the lists filled next.
                string tmpFields = MiddleMan.GetField(DbsCon, "cmpany", sqlFields, sqlCondition, "");

                // The list items are added before the record is parsed, because the parse selects
                // entries in Combo1, ActTyp, ActTypVnd and cmbPolicyOriginCode. Inserting "None"
                // at index 0 gives Combo1 a fallback entry.
                FileIO.Lst_Red_Dir(Combo1, false, false);
                Combo1.Items.Insert(0, "None");
                this.Combo1.SelectedIndex = 0;
                ActTyp.Items.Add("1 - Checking");
                ActTyp.Items.Add("2 - Savings");
                ActTypVnd.Items.Add("1 - Checking");
                ActTypVnd.Items.Add("2 - Savings");

                cmbPolicyOriginCode.Items.Add("Unassigned");
                cmbPolicyOriginCode.Items.Add("A. Small Business Options Program");
                cmbPolicyOriginCode.Items.Add("B. Employer-sponsored coverage");
                cmbPolicyOriginCode.Items.Add("C. Government-sponsored program");
                cmbPolicyOriginCode.Items.Add("D. Individual market insurance");
                cmbPolicyOriginCode.Items.Add("E. Multiemployer plan");
                cmbPolicyOriginCode.Items.Add("F. Other min. essential coverage");
                cmbPolicyOriginCode.Items.Add("G. Health Reimbursement Arrangement");
                // The policy origin combo has eight items, so the acapoc value read later must be
                // between 0 and 7 to be a valid SelectedIndex.
                cmbPolicyOriginCode.SelectedIndex = 0;

                if (tmpFields.Length > 0)
                {
                    // Each Str_Nxt_Str call removes the leading field from tmpFields through ref
                    // and returns it. The targets follow the column order (cmpnme, cmpad1, cmpad2,
                    // ctynme, state_, zipcde and so on), not the Text1 index order.
                    Text1[7].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[1].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[3].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[2].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[10].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[4].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[39].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");  //License number
                    Text1[38].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");  //Fed tax
                    // The stetax value is still consumed so that rslnum lands in Text1[18].
                    MBString.Str_Nxt_Str(1, ref tmpFields, "\t");  //Go past stetax as the information is duplicated for some reason
                    Text1[18].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[8].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[6].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[15].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[27].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The archiv value is held in CmpRec until after rccgrp has been read, and is
                    // then used to select an entry in Combo1.
                    CmpRec = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[5].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");  //Email
                    Text1[9].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // A non-empty rccgrp code is shown as "code - description", using the grplst
                    // lookup. For example, code A1 becomes "A1 - " followed by its description.
                    if (Text1[9].Text != "")
                    {
                        CmpStr = Text1[9].Text;
                        Text1[9].Text = CmpStr + " - " + DBFunctions.Dbs_Red_Dsc(DbsCon, "grplst", CmpStr);
                    }

                    // Lst_Dft_Cmb is called here with mode 2 and the archiv value. If no entry
                    // ends up selected and Combo1.Text is empty, the "None" entry at index 0 is
                    // selected instead.
                    ListBoxManager.Lst_Dft_Cmb(2, Combo1, CmpRec);
                    if (Combo1.Text == "")
                    {
                        Combo1.SelectedIndex = 0;
                    }



                    // The bnkact value is shown only when its numeric value is above zero. An
                    // empty or zero value leaves Text1[11] as it was.
                    CmpStr = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    if (MBString.Str_Num_Val(CmpStr) > 0)
                    {
                        Text1[11].Text = CmpStr;
                    }

                    Text1[12].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The acttyp column is turned into a number and back into text before it is
                    // matched against the "1 - Checking" and "2 - Savings" items, using mode 1.
                    ListBoxManager.Lst_Dft_Cmb(1, this.ActTyp, MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")).ToString());
                    Text1[37].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    if (Text1[37].Text != "")
                    {
                        // Non-empty notes switch the toolbar's notes image on.
                        mbToolBar1.SetNotesImage(true);
                    }
                    // The hrdrtn, cmpdbt and filbch columns fill Check1[1] to Check1[3] in order.
                    // Each number is cast straight to CheckState: 0 is Unchecked, 1 is Checked and
                    // 2 is Indeterminate.
                    for (int i = 1; i <= 3; i++)
                    {
                        Check1[i].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    }

                    Text1[13].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[14].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[16].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Check1[4].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    // The svrprt column defaults to "25" whenever Str_Num_Val gives 0 for it, for
                    // example when the stored value is empty.
                    if (MBString.Str_Num_Val(Text1[14].Text) == 0)
                    {
                        Text1[14].Text = "25";  //SMTP port 25 (0)
                    }
                    Text1[23].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[21].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[22].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The designator is only read from the record when the company ID code
                    // (Text1[7]) is filled in; otherwise index 1 is forced. Either way the
                    // designator column must still be consumed, so the else branch reads and
                    // discards it.
                    if (Text1[7].Text.Length > 0)
                    {
                        this.cmbIdCodeDesignator.SelectedIndex = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    }
                    else
                    {
                        MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                        this.cmbIdCodeDesignator.SelectedIndex = 1; //company id code does not exist, so don't care what was type
                    }
                    // Convert.ToBoolean maps any non-zero int to true. The orgrtg value stays an
                    // int because it picks one of four radio buttons.
                    bool OgnNam = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")));
                    bool DstNam = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")));
                    int OgnRtg = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    bool DstRtg = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")));
                    if (OgnNam)
                    {
                        this.radioOriginName2.Checked = true;
                    }
                    else
                    {
                        this.radioOriginName1.Checked = true;
                    }
                    if (DstNam)
                    {
                        this.radioDestinationName2.Checked = true;
                    }
                    else
                    {
                        this.radioDestinationName1.Checked = true;
                    }
                    // Values outside 0 to 3 match no case, so none of the origin routing radios is
                    // set from the record.
                    switch (OgnRtg)
                    {
                        case 0:
                            this.radioOriginRouting1.Checked = true;
                            break;

                        case 1:
                            this.radioOriginRouting2.Checked = true;
                            break;

                        case 2:
                            this.radioOriginRouting3.Checked = true;
                            break;

                        case 3:
                            this.radioOriginRouting4.Checked = true;
                            break;

                    }
                    if (DstRtg)
                    {
                        this.radioDestinationRouting2.Checked = true;
                    }
                    else
                    {
                        this.radioDestinationRouting1.Checked = true;
                    }
                    // The usessl column is read here, which is also the last of the company-side
                    // payment columns.
                    Check1[5].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));

                    // The vendor columns from rtnvnd onward mirror the company block above, in the
                    // same read pattern, but fill vendor controls.
                    Text1[24].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    CmpStr = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    if (MBString.Str_Num_Val(CmpStr) > 0)
                    {
                        Text1[25].Text = CmpStr;
                    }

                    ListBoxManager.Lst_Dft_Cmb(1, this.ActTypVnd, MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")).ToString());
                    Text1[26].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[28].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[29].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    if (Text1[7].Text.Length > 0)
                    {
                        // The designator index is only taken from the record when Text1[7] has
                        // text, matching the company side. The idcvnd column is consumed in both
                        // branches.
                        this.cmbIdCodeDesignatorVendor.SelectedIndex = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    }
                    else
                    {
                        MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                        cmbIdCodeDesignatorVendor.SelectedIndex = 1; //company id code does not exist, so don't care what was type

                    }
                    // The dbtvnd, hrdvnd and filvnd columns fill Check1[6] to Check1[8] in order.
                    for (int x = 6; x <= 8; x++)
                    {
                        Check1[x].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    }

                    bool OgnNamVnd = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")));
                    bool DstNamVnd = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")));
                    int OgnRtgVnd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    bool DstRtgVnd = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")));
                    if (OgnNamVnd)
                    {
                        this.radioOriginNameVendor2.Checked = true;
                    }
                    else
                    {
                        this.radioOriginNameVendor1.Checked = true;
                    }
                    if (DstNamVnd)
                    {
                        this.radioDestinationNameVendor2.Checked = true;
                    }
                    else
                    {
                        this.radioDestinationNameVendor1.Checked = true;
                    }
                    switch (OgnRtgVnd)
                    {
                        case 0:
                            this.radioOriginRoutingVendor1.Checked = true;
                            break;

                        case 1:
                            this.radioOriginRoutingVendor2.Checked = true;
                            break;

                        case 2:
                            this.radioOriginRoutingVendor3.Checked = true;
                            break;

                        case 3:
                            this.radioOriginRoutingVendor4.Checked = true;
                            break;

                    }
                    if (DstRtgVnd)
                    {
                        this.radioDestinationRoutingVendor2.Checked = true;
                    }
                    else
                    {
                        this.radioDestinationRoutingVendor1.Checked = true;
                    }
                    // The depact column is a numeric record number. A positive value is shown as
                    // "number - shtnme", using the lgract lookup by recnum; for example, 1200
                    // becomes "1200 - " followed by its short name. Zero or less clears the field.
                    decimal PrLgrAct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    if (PrLgrAct > 0)
                    {
                        Text1[30].Text = PrLgrAct.ToString() + " - " + MiddleMan.GetField(DbsCon, "lgract", "shtnme", PrLgrAct.ToString(), "recnum");
                    }
                    else
                    {
                        Text1[30].Text = "";
                    }
                    Text1[40].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[41].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[42].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[43].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[44].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[45].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[46].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[47].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The vndtrc column goes to Check1[10] and vndhrd goes to Check1[9], because
                    // controls are paired by column order and not by index.
                    Check1[10].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    Check1[9].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    // The same lgract lookup is repeated for vndeft into Text1[48], and for ccdact
                    // into Text1[61] further down.
                    PrLgrAct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    if (PrLgrAct > 0)
                    {
                        Text1[48].Text = PrLgrAct.ToString() + " - " + MiddleMan.GetField(DbsCon, "lgract", "shtnme", PrLgrAct.ToString(), "recnum");
                    }
                    else
                    {
                        Text1[48].Text = "";
                    }
                    Text1[50].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[51].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[52].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[53].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[54].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[55].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[56].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[57].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The pyrhrd column fills Check1[11] and pyrtrc fills Check1[12]. This is the
                    // reverse of the vendor pairing above.
                    Check1[11].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    Check1[12].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    Text1[58].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The merchant ID and key are also stored in fields as they were loaded,
                    // separately from the editable text boxes.
                    _MerchantIDLoaded = Text1[58].Text;
                    Text1[59].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    _MerchantKeyLoaded = Text1[59].Text;
                    PrLgrAct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    if (PrLgrAct > 0)
                    {
                        Text1[61].Text = PrLgrAct.ToString() + " - " + MiddleMan.GetField(DbsCon, "lgract", "shtnme", PrLgrAct.ToString(), "recnum");
                    }
                    else
                    {
                        Text1[61].Text = "";
                    }
                    Check1[13].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    Text1[62].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    Text1[63].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The acapoc value becomes the SelectedIndex of the eight-item policy origin
                    // list directly.
                    cmbPolicyOriginCode.SelectedIndex = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));

                    // CompanyColor is kept in a field because Closed passes it to the main menu.
                    // Text1[64] only shows its printable name.
                    CompanyColor = DrawingHelpers.GetCompanyColorFromDBString(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    Text1[64].Text = DrawingHelpers.GetKnownColorPrettyPrint(CompanyColor);

                    Text1[65].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");

                    Text1[66].Text = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    // The lgofle column holds a file name relative to CompanyDataFolderUNC.
                    // Text1[67] receives the full combined path only if the value is non-empty and
                    // that file exists; otherwise Text1[67] is left unchanged.
                    CmpStr = MBString.Str_Nxt_Str(1, ref tmpFields, "\t");
                    if (CmpStr.Length > 0 && File.Exists(Path.Combine(PathHelper.CompanyDataFolderUNC, CmpStr)))
                    {
                        this.Text1[67].Text = Path.Combine(PathHelper.CompanyDataFolderUNC, CmpStr);
                    }

                    // From here on the reads use Str_Nxt_Stx, which advances the same tmpFields
                    // string.
                    Text1[68].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                    Text1[69].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");

                    // Before changing which fields are not hidden by twilio, use TwilioServerSetupExists() to check if the same fields should be hidden on the
                    // server side. 
                    if (TwilioServerSetupExists())
                    {
                        // When the server-side setup exists, the twlsid and twlkey boxes are
                        // hidden and their dynamic labels are cleared. A bold notice label takes
                        // their place, aligned with Text1[73] and placed 12 scaled pixels below
                        // the top of Text1[70].
                        Text1[70].Visible = false;
                        Text1[71].Visible = false;
                        Text1[70].UpdateDynamicLabel("", Text1[70].ForeColor);
                        Text1[71].UpdateDynamicLabel("", Text1[71].ForeColor);
                        lblTwilioOnServer.Left = Text1[73].Left;
                        lblTwilioOnServer.Top = Text1[70].Top + (int)(12 * GlobalConstants.dpiFactor);
                        lblTwilioOnServer.Font = new Font(lblTwilioOnServer.Font, FontStyle.Bold);
                        lblTwilioOnServer.Visible = true;

                        //Twilio SID and Key aren't visible but values need to advance in the tmpfields string
                        MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                        MBString.Str_Nxt_Stx(ref tmpFields, "\t");

                        Text1[72].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                        Text1[73].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                        
                    }
                    else
                    {
                        // Without the server-side setup, all four twl columns are shown in
                        // Text1[70] to Text1[73] in column order.
                        Text1[70].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                        Text1[71].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                        Text1[72].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                        Text1[73].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                    }
                    

                    // A non-zero clscde value selects the second standard entry class radio
                    // button; zero selects the first.
                    bool YisDeft = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t")));
                    if (YisDeft)
                    {
                        this.radioStandardEntryClassCode2.Checked = true;
                    }
                    else
                    {
                        this.radioStandardEntryClassCode1.Checked = true;
                    }
                    Check1[14].CheckState = (System.Windows.Forms.CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFields, "\t"));
                    // The six remaining columns, cusorg through disdtv, fill Text1[74] to
                    // Text1[79] in order and complete the column list.
                    Text1[74].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                    Text1[75].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                    Text1[76].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                    Text1[77].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                    Text1[78].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");
                    Text1[79].Text = MBString.Str_Nxt_Stx(ref tmpFields, "\t");

                    // This check runs after usevlt has been read into Check1[13], so an empty
                    // merchant ID and key always override the stored value and leave the box
                    // checked.
                    if ((Text1[58].Text.Length == 0) && (Text1[59].Text.Length == 0))
                    {
                        Check1[13].Checked = true;
                    }

                    if (GateKeeper.GetProductEdition() == ProductEdition.NonPayroll)
                    {
                        this.Check1[13].Text = "Allow client credit card information to be \n";
                        this.Check1[13].Text += "securely stored in the Paya Exchange Vault.\n\n";
                    }

                    // Selecting tab 1 and then tab 0 ends the load on the first tab after
                    // switching pages once.
                    this.SSTab1.SelectedIndex = 1;
                    this.SSTab1.SelectedIndex = 0;
                    // Btn_Sht[9] is disabled for non-supervisors only when a company record was
                    // loaded, because this check sits inside the parse block.
                    if (!Security.IsCurrentUserSupervisor)
                    {

                        this.Btn_Sht[9].Enabled = false;
                    }
                    // A second query reads usdate and isarch from dbprps, in that order, into the
                    // two menu items' check states.
                    string DbsRec = MiddleMan.GetField(DbsCon, "dbprps", "usdate,isarch", "", "");
                    this.Mnu_UseAlternateDateFormat.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DbsRec, "\t"));
                    this.mnuSetAsCompanyArchive.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DbsRec, "\t"));
                }

                // The View menu is removed for non-supervisors whether or not a company record was
                // found.
                if (!Security.IsUserSupervisor((GlobalConstants.CurUsr)))
                {
                    this.MainMenu1.Items.RemoveByKey("Mnu_View");
                }
                this.SetEncryptionMenu(MiddleMan.GetEncryption());
                // The state and zip code boxes are adjusted after their values have been loaded.
                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[10], Text1[4]);
                ImportantNotes.SetFonts();
                DisplayImportantNote("");
                // Setting the controls above may have counted as edits. Resetting Changes to zero
                // means Frm_Ext_Msg treats a freshly loaded form as unchanged.
                this.Changes = 0;
            }

            Application.UseWaitCursor = false;
            Application.DoEvents();

            // The null checks allow gaps in the Btn_Wnd and Btn_Sht arrays. Each button that
            // exists gets the default cursor back once loading ends.
            foreach (Button WndBtn in Btn_Wnd)
            {
                if (WndBtn != null)
                {
                    WndBtn.Cursor = Cursors.Default;
                }

            }

            foreach (Button ToolbarBtn in Btn_Sht)
            {
                if (ToolbarBtn != null)
                {
                    ToolbarBtn.Cursor = Cursors.Default;
                }
            }

            // Don't show tooltips on disabled controls. Use events to update the visibility of the tooltip based on the menu/control's state
            foreach (ToolStripMenuItem MainMenuItem in MainMenu1.Items)
            {
                // These handlers are removed again in Frm7_1_Closed.
                AddMenuItemHandlers(MainMenuItem);
            }

        }
        /// <summary>
        /// Only Windows shutdown, a user close and a Task Manager close reach the save prompt;
        /// other close reasons close without asking. Cancel stops the close. Yes saves and still
        /// cancels the close if Changes is not zero after the save. Any other answer lets the close
        /// go ahead.
        /// </summary>
        private void Frm7_1_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            CloseReason Cancel = eventArgs.CloseReason;
            if (Cancel == CloseReason.WindowsShutDown || Cancel == CloseReason.UserClosing || Cancel == CloseReason.TaskManagerClosing)
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case MsgBoxResult.Cancel:
                        eventArgs.Cancel = true;
                        return;
                    case MsgBoxResult.Yes:
                        this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            eventArgs.Cancel = true;
                            return;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// The menu handlers attached in Load are detached here. The main menu then receives the
        /// company color as loaded, or as changed in the form, before Frm_Unl_Glb runs.
        /// </summary>
        private void Frm7_1_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Clean up all menu event handlers
            foreach (ToolStripMenuItem MainMenuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(MainMenuItem);
            }
            MBMainMenu.DefInstance.SetCompanyDesktopColor(CompanyColor);
            FormManager.Frm_Unl_Glb(this);
        }

        public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The help manager is created for each request and disposed as soon as the topic for
            // HelpContextID has been shown.
            using (ZalriRix.HelpViewer.HelpManager Hlp = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                Hlp.ShowHelp(this.HelpContextID);
            }
        }

        /// <summary>
        /// This follows the same prompt logic as FormClosing: Cancel or a save that leaves Changes
        /// non-zero returns without closing. Otherwise Close is called, which raises FormClosing in
        /// turn.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {

                case MsgBoxResult.Cancel:
                    return;

                case MsgBoxResult.Yes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            this.Close();
        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The notes text from before the edit is captured so that DisplayImportantNote
            // receives it after Frm_Edt_Nte has edited Text1[37] and updated Changes by ref.
            string originalNotesText = Text1[37].Text;
            FormManager.Frm_Edt_Nte(Text1[37], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(originalNotesText);
            }
            else
            {
                // When the pop-up is turned off by the global setting, the important-notes display
                // is hidden instead of being refreshed.
                ImportantNotes.Visible = false;
            }

        }
    }                                                                                              
}
