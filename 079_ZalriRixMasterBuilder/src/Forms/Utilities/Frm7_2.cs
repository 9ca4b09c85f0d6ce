/*
 * Loads one company record from the "cmpany" table into the form when it opens, and handles
 * closing, exit, help and notes afterwards. Load requests the fields named in QryFlds as a single
 * tab-delimited string and reads them back one by one, in that exact order, into text boxes, check
 * boxes, combo boxes, radio buttons and menu items. The Changes counter is shared by every
 * handler: FormManager receives it by ref, and closing or exiting asks Frm_Ext_Msg whether to
 * save. A save that leaves Changes nonzero keeps the form open.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.PathUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_2 :  VbxForm
    {

        /// <summary>
        /// Fills the static choice lists first and then the record values, so that Lst_Dft_Cmb and
        /// the SelectedIndex assignments have items to match against. Changes is cleared only after
        /// a record has loaded.
        /// </summary>
        private void Frm7_2_Load(System.Object eventSender, System.EventArgs eventArgs)
        {

            string StrVal = string.Empty;
            string Tmp_StrLst = string.Empty;
            string StrFlt = string.Empty;
            string Tmp_Dta = string.Empty;
            string QryFlds = string.Empty;

            // ThsFle names the table, and Frm_Frm_Lod below receives it together with this form.
            ThsFle = "cmpany";

            ConfigureToolBar();

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // The width is scaled by the DPI factor so the longer Canada caption fits; at a
                // factor of 1.5, for example, 164 becomes 246 pixels.
                _Qry_Btn_1.Width = (int)(164 * GlobalConstants.dpiFactor);
                _Qry_Btn_1.Text = "CRA Program Accounts";
                // The menu item copies the button's new caption so the two always read the same.
                Mnu_StateId.Text = _Qry_Btn_1.Text;
            }
            FormManager.Frm_Frm_Lod(ref Changes, this.ThsFle, this);
            FrmSave = GlobalConstants.PmSave;

            // The reads further down pair one-to-one, in order, with these comma-separated names.
            // Adding, removing or moving a name means moving the matching read too, or every later
            // control gets the wrong value.
            QryFlds = "cmpnme,cmpad1,cmpad2,ctynme,state_,zipcde,licnum,fedtax,stetax,rslnum,phnnum,faxnum,usrdf1,usrdf2,archiv,e_mail,rccgrp,";
            QryFlds = QryFlds + "bnkact,rtnmbr,acttyp,ntetxt,hrdrtn,cmpdbt,filbch,emlsvr,svrprt,dilout,reqaut,orgbnk,dstbnk,optrtg,idcode,orgnme,dstnme,orgrtg,dstrtg,isarch,usessl,";
            QryFlds = QryFlds + "rtnvnd,bnkvnd,actvnd,orgvnd,dstvnd,optvnd,idcvnd,dbtvnd,hrdvnd,filvnd,ornmvn,dsnmvn,orrtvn,dsrtvn,depact,";
            QryFlds = QryFlds + "vndoid,vndctr,vndirt,vndrrt,vndart,vndist,vndsrt,vndast,vndtrc,vndhrd,vndeft,";
            QryFlds = QryFlds + "pyroid,pyrctr,pyrirt,pyrrrt,pyrart,pyrist,pyrsrt,pyrast,pyrhrd,pyrtrc,";
            QryFlds = QryFlds + "ccdmid,ccdmky,ccdact,usevlt,";
            //V8 Canada
            QryFlds = QryFlds + "usdate,pyrrbc,vndrbc,";
            //Euro      
            QryFlds = QryFlds + "acapoc";

            // StrFlt is still empty here, so no filter value is passed. The returned text is
            // consumed piece by piece below.
            Tmp_Dta = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "cmpany", QryFlds, StrFlt, string.Empty);

            StrVal = ZalriRix.PathUtilities.PathHelper.DataRoot;


            // Combo1 lists the directories found under DataRoot. "None" is then inserted at index
            // 0 and selected, so a fallback choice exists even if the listing is empty.
            FileIO.Lst_Red_Dir(Combo1, StrVal, false);
            Combo1.Items.Insert(0, "None");
            Combo1.SelectedIndex = 0;

            // loading stuff for banking info
            ActTyp.Items.Add("1 - Checking");
            // Only two account types are listed. The stored numeric code is matched against these
            // items further down.
            ActTyp.Items.Add("2 - Savings");

            ActTypVnd.Items.Add("1 - Checking");
            ActTypVnd.Items.Add("2 - Savings");

            cmbPolicyOriginCode.Items.Add("Unassigned");
            cmbPolicyOriginCode.Items.Add("A - Small Business Options Program");
            cmbPolicyOriginCode.Items.Add("B - Employer-sponsored coverage");
            cmbPolicyOriginCode.Items.Add("C - Government-sponsored program");
            cmbPolicyOriginCode.Items.Add("D - Individual market insurance");
            cmbPolicyOriginCode.Items.Add("E - Multiemployer plan");
            // The order matters: index 0 is "Unassigned" and indexes 1 to 6 are A to F, because
            // the stored acapoc value is used directly as SelectedIndex.
            cmbPolicyOriginCode.Items.Add("F - Misc. min. essential coverage");

            // When the query returns nothing, every control keeps its designer or list default,
            // and Changes is not reset by this method.
            if (Tmp_Dta.Length > 0)
            {
                // Text1[7] receives cmpnme. Its emptiness later decides how both ID-code combos
                // are set.
                Text1[7].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[1].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[3].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[2].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[10].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[4].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[39].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[38].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                StrVal = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[18].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[8].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[6].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[15].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[27].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                // The archiv value is held in Tmp_StrLst until Combo1 can be matched against it.
                Tmp_StrLst = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[5].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[9].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");

                // When rccgrp is not blank, it is displayed as the code followed by its
                // description from grplst; for example, a code G1 would show as "G1 - " plus that
                // description.
                if (Text1[9].Text != "")
                {
                    StrFlt = Text1[9].Text;
                    Text1[9].Text = StrFlt + " - " + DBFunctions.Dbs_Red_Dsc(GlobalConstants.DtaPth, "grplst", StrFlt);
                }

                // If matching leaves Combo1 with no text, the block below falls back to "None" at
                // index 0.
                ListBoxManager.Lst_Dft_Cmb(2, Combo1, Tmp_StrLst);

                if (Combo1.Text == "")
                {
                    Combo1.SelectedIndex = 0;
                }

                // bank related information
                StrVal = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");

                // bnkact is shown only when its numeric value is above zero. Zero or non-numeric
                // text leaves Text1[11] unchanged.
                if (MBString.Str_Num_Val(StrVal) > 0)
                {
                    Text1[11].Text = StrVal;
                }

                Text1[12].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");

                // account type is coded as a number in the db
                ListBoxManager.Lst_Dft_Cmb(1, ActTyp, MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")).ToString());
                Text1[37].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                // load the tool bar image, on or off
                if (Text1[37].Text != "")
                {
                    // A non-empty note turns the toolbar's notes image on. Nothing in this method
                    // turns it off.
                    mbToolBar1.SetNotesImage(true);
                }

                // Each stored number is cast straight to CheckState, so 0 is Unchecked, 1 is
                // Checked and 2 is Indeterminate.
                Check1[1].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                Check1[2].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                Check1[3].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));

                Text1[13].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[14].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[16].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Check1[4].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                // A zero or blank svrprt is replaced with "25" on display only. The stored value
                // is changed only if the form is saved.
                if ((MBString.Str_Num_Val(Text1[14].Text) == 0))
                {
                    Text1[14].Text = "25";
                }
                // added RCC Regional Control Center Numbers
                Text1[23].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[21].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[22].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");

                // With a company name, the stored idcode becomes the selected index. Without one,
                // the field is still read so the later fields stay aligned, and index 1 is
                // selected.
                if (Text1[7].Text.Length > 0)
                    cmbIdCodeDesignator.SelectedIndex = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                else
                {
                    MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                    cmbIdCodeDesignator.SelectedIndex = 1;
                }

                // here is the EFT specific stuff
                bool origName, desName, origRtg, destRtg;
                // Convert.ToBoolean on an int is true for any nonzero value, so "1" selects the
                // second radio button of the pair and "0" the first.
                origName = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                desName = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                origRtg = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                destRtg = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                if (origName)
                {
                    radioOriginName2.Checked = true;
                }
                else
                {
                    radioOriginName1.Checked = true;
                }
                if (desName)
                {
                    radioDestinationName2.Checked = true;
                }
                else
                {
                    radioDestinationName1.Checked = true;
                }
                if (origRtg)
                {
                    radioOriginRouting2.Checked = true;
                }
                else
                {
                    radioOriginRouting1.Checked = true;
                }
                if (destRtg)
                {
                    radioDestinationRouting2.Checked = true;
                }
                else
                {
                    radioDestinationRouting1.Checked = true;
                }

                // isarch sets the check state of the archive menu item directly.
                mnuSetAsCompanyArchive.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));


                Check1[5].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));

                Text1[24].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                StrVal = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                // bnkvnd follows the same rule as bnkact: only a value above zero is shown.
                if (MBString.Str_Num_Val(StrVal) > 0)
                {
                    Text1[25].Text = StrVal;
                }

                // account type is coded as a number in the db
                ListBoxManager.Lst_Dft_Cmb(1, ActTypVnd, MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")).ToString());
                Text1[26].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[28].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[29].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");

                // This mirrors the company-side ID-code logic, using the same cmpnme test and the
                // same default of index 1.
                if (Text1[7].Text.Length > 0)
                    cmbIdCodeDesignatorVendor.SelectedIndex = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                else
                {
                    MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                    cmbIdCodeDesignatorVendor.SelectedIndex = 1;
                }

                // load the check box for sage dbt
                Check1[6].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                Check1[7].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                Check1[8].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));

                // here is the EFT specific stuff
                bool origNameVendor, desNameVendor, origRtgVendor, destRtgVendor;
                // The vendor radio pairs follow the same mapping as the company pairs: nonzero
                // selects the second button of each pair.
                origNameVendor = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                desNameVendor = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                origRtgVendor = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                destRtgVendor = Convert.ToBoolean((int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t")));
                if (origNameVendor)
                {
                    radioOriginNameVendor2.Checked = true;
                }
                else
                {
                    radioOriginNameVendor1.Checked = true;
                }
                if (desNameVendor)
                {
                    radioDestinationNameVendor2.Checked = true;
                }
                else
                {
                    radioDestinationNameVendor1.Checked = true;
                }
                if (origRtgVendor)
                {
                    radioOriginRoutingVendor2.Checked = true;
                }
                else
                {
                    radioOriginRoutingVendor1.Checked = true;
                }
                if (destRtgVendor)
                {
                    radioDestinationRoutingVendor2.Checked = true;
                }
                else
                {
                    radioDestinationRoutingVendor1.Checked = true;
                }

                // depact is shown as the number followed by the shtnme of the lgract record whose
                // recnum matches it; for example, 1010 becomes "1010 - " plus that name. Zero or
                // less clears the box.
                decimal gdepactno = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                // munge this for the name on the econo button
                if (gdepactno > 0)
                {
                    Text1[30].Text = gdepactno.ToString() + " - " + CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgract", "shtnme", gdepactno.ToString(), "recnum");
                }
                else
                {
                    Text1[30].Text = String.Empty;
                }



                // EFTC
                Text1[40].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[41].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[42].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[43].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[44].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[45].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[46].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[47].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                // vndtrc is read before vndhrd, matching the QryFlds order, which is why
                // Check1[10] is set before Check1[9].
                Check1[10].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));


                // legacy HRD EFT account number
                Check1[9].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                // vndeft is shown in Text1[48] with the same number-and-name rule as depact.
                decimal gdepactnoHrd = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                // munge this for the name on the econo button
                if (gdepactnoHrd > 0)
                {
                    Text1[48].Text = gdepactnoHrd.ToString() + " - " + CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgract", "shtnme", gdepactnoHrd.ToString(), "recnum");
                }
                else
                {
                    Text1[48].Text = String.Empty;
                }

                Text1[50].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[51].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[52].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[53].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[54].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[55].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[56].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[57].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Check1[11].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                Check1[12].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));

                // Merchant Id
                Text1[58].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                // The loaded merchant ID and key are kept in these fields, apart from whatever the
                // user later types into Text1[58] and Text1[59].
                _MerchantIDLoaded = Text1[58].Text;
                Text1[59].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                _MerchantKeyLoaded = Text1[59].Text;

                // ccdact is shown in Text1[61] with the same number-and-name rule as depact.
                decimal canadaEFTBankAcct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                // munge this for the name on the econo button
                if (canadaEFTBankAcct > 0)
                {
                    Text1[61].Text = canadaEFTBankAcct.ToString() + " - " + CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgract", "shtnme", canadaEFTBankAcct.ToString(), "recnum");
                }
                else
                {
                    Text1[61].Text = String.Empty;
                }

                Check1[13].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));
                // usdate sets the alternate-date-format menu item's check state.
                Mnu_UseAlternateDateFormat.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));


                // Euro - Policy Origin Code
                Text1[62].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");
                Text1[63].Text = MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t");

                // acapoc is used as the index into the list built above. For example, 3 selects "C
                // - Government-sponsored program". The stored value must lie between 0 and 6.
                cmbPolicyOriginCode.SelectedIndex = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_Dta, "\t"));

                // If the merchant Id and key are blank then let's force them to opt-in
                // Users keep complaining they inadvertently opt-out and then complain that can't access the vault
                // Check1[13] (opt-in to vault) is disabled if there is a merchant ID and key so can't accidentally un-check
                // If user can opt-out then they need to remove the merchant Id and key which will relax the disabling of Check1[13]
                if (Text1[58].Text.Length == 0 && Text1[59].Text.Length == 0)
                {
                    // The box is forced on only when both values are empty. A record with just one
                    // of them keeps its stored usevlt state.
                    Check1[13].Checked = true;
                }
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    // The Canada edition replaces the check box caption after its state has been
                    // set, so the stored value is unaffected.
                    Check1[13].Text = ("Allow client credit card information to be \n");
                    Check1[13].Text += ("securely stored in the Sage Exchange Vault.\n\n");
                }

                // force the glable to redraw
                SSTab1.SelectedIndex = 1;
                SSTab1.SelectedIndex = 0;

                // The user name comparison ignores case. Any user other than SUPERVISOR gets
                // Btn_Sht[9] disabled.
                if (GlobalConstants.CurUsr.ToUpper() != "SUPERVISOR")
                {
                    Btn_Sht[9].Enabled = false;
                }

                // file loaded okay, reset the save flags
                Changes = 0;
            }
        }

        /// <summary>
        /// Only shutdown, user and Task Manager closes prompt to save. Other close reasons close
        /// without asking.
        /// </summary>
        private void Frm7_2_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            switch (eventArgs.CloseReason)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        // Frm_Ext_Msg returns an int that is compared with DialogResult values.
                        // Cancel keeps the form open.
                        case (int)DialogResult.Cancel:
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                        case (int)DialogResult.Yes:
                            {
                                // The save handler is called directly. If it leaves Changes
                                // nonzero, the save did not complete and the close is cancelled.
                                // Any other answer, such as No, lets the close go ahead.
                                Mnu_Save_Click(Mnu_Save, eventArgs);
                                if (Changes != 0)
                                {
                                    eventArgs.Cancel = true;
                                }
                            }
                            break;
                    }
                    break;
            }

            return;
        }

        private void Frm7_2_Closed(Object eventSender, EventArgs eventArgs)
        {

            // Runs after the form has closed. The form itself is handed to FormManager.
            FormManager.Frm_Unl_Glb(this);

        }

        public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // Opens help for this form's HelpContextID.
            ZalriRix.MasterBuilder.ProductHelp.ShowHelp(this.HelpContextID);

        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // Uses the same prompt as FormClosing. Cancel, or a Yes whose save leaves Changes
            // nonzero, returns without closing.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)DialogResult.Cancel:
                    {
                        return;
                    }
                case (int)DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0) { return; }
                    }
                    break;
            }
            // Close raises FormClosing, which applies its own prompt rules before the form closes.
            this.Close();

        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The notes text lives in Text1[37], which Load filled from ntetxt. Changes is passed
            // by ref so the note editor can update it.
            FormManager.Frm_Edt_Nte(Text1[37], ref Changes);
        }

    }

}
