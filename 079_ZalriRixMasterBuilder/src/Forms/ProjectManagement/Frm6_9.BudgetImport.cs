/*
 * Adds two menu actions to the proposal form. The first builds proposal lines from a job's stored
 * budget lines: it reads every budget line for the job number typed in the first text box and asks
 * for markup and margin percentages through the CostTypeOverheadProfit dialog. It then saves the
 * proposal header and one priced line per budget line in a single transaction, and reloads the
 * form. The second reads a grid template file whose first line must match the proposal's cost code
 * or bid item mode, and pastes each later line into successive grid rows. Both handlers first
 * honour the menu item's security tag, and both refresh totals through Dsp_Ttl.
 */
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.PathUtilities;
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_9
        : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Imports the job's budget as proposal lines. Control runs through four stages: a security
        /// check, the budget query, the percentage dialog, and a transactional save followed by a
        /// reload of the form.
        /// </summary>
        public void Mnu_ImpBudget_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // An untagged menu item skips the security check; a tagged one is checked, and a
            // restricted result ends the handler before anything is read or written.
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

            // Only ever holds the value 1, which is written to colshw once every line has been
            // saved.
            int a = 0;

            // Stays empty and is passed as the key argument when the form is saved below.
            string bdgNumKey = String.Empty;

            // Running total for one proposal line; it is reset for each budget row and stored as
            // ttlprp.
            decimal l_Tot = (decimal)0.0;
            decimal marginMarkup = (decimal)0.0;
            decimal marginMarkupAmt = (decimal)0.0;
            decimal marginExtAmt = (decimal)0.0;
            // These percentages stay at zero unless the dialog returns values. A cost column whose
            // markup and second-stage percentage are both zero copies its budget figure unchanged.
            decimal matMarkup = (decimal)0.0;
            decimal labMarkup = (decimal)0.0;
            decimal eqpMarkup = (decimal)0.0;
            decimal subMarkup = (decimal)0.0;
            decimal othMarkup = (decimal)0.0;
            decimal usrMarkup = (decimal)0.0;
            decimal usrMarkup2 = (decimal)0.0;
            decimal usrMarkup3 = (decimal)0.0;
            decimal usrMarkup4 = (decimal)0.0;
            decimal usrMarkup5 = (decimal)0.0;

            decimal matMarginMup = (decimal)0.0;

            decimal labMarginMup = (decimal)0.0;

            decimal eqpMarginMup = (decimal)0.0;

            decimal subMarginMup = (decimal)0.0;

            decimal othMarginMup = (decimal)0.0;

            decimal usrPrfMup = (decimal)0.0;
            decimal usrMarginMup = (decimal)0.0;

            decimal usrMargin = (decimal)0.0;
            decimal extAmt = (decimal)0.0;

            string workFileBuff = string.Empty;
            string tempStr = string.Empty;
            string sqlTxt = string.Empty;

            decimal lngProp = 0;

            // The job number comes from the first text box. Only a value above zero proceeds; zero
            // or less goes to the invalid job message at the end.
            lngProp = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text);

            if (lngProp > 0)
            {
                // Sec_Msg gets the current user and FrmSave; a true result stops the import before
                // the database is queried.
                if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave))
                {
                    return;
                }

                // The select order fixes the array positions used below. din[1] is phsnum, and
                // din[2] to din[6] are matbdg, labbdg, eqpbdg, subbdg and othbdg. din[7] to
                // din[10] are usrcs6 to usrcs9, followed by din[11] ntetxt, din[12] cstcde and
                // din[13] linnum. Rows are sorted by phase, then cost code, and that order decides
                // the new line numbers.
                sqlTxt = "Select phsnum,matbdg,labbdg,eqpbdg,subbdg,othbdg,usrcs6,usrcs7,usrcs8,usrcs9,ntetxt,cstcde,linnum "
                       + "From BdgLin Where RecNum = " + lngProp.ToString() +
                         " Order By bdglin.phsnum,bdglin.cstcde";

                // Sized 14 so that index 13 is valid; it is replaced by the converted row on every
                // pass.
                string[] din = new string[14];

                ZalriRix.DataAccess.RowData dataFromQuery = DatabaseConnection.singleton.Database.ReadData(sqlTxt);
                System.Collections.Generic.List<string> rows = dataFromQuery.GetFieldData();

                // With no budget lines the dialog is never shown, and the else branch reports that
                // nothing was found.
                if (rows.Count > 0)
                {
                    // The shared dialog instance is reshaped for this use, so two labels and text
                    // boxes 28 and 29 are hidden.
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Label1[9].Visible = false;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Label1[10].Visible = false;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Text1[28].Visible = false;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Text1[29].Visible = false;

                    // OK and Cancel2 replace Update and Cancel and take over their horizontal
                    // positions, so the dialog offers just a confirm and a cancel.
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_Update.Visible = false;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_OK.Visible = true;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_OK.Left = ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_Update.Left;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_Cancel.Visible = false;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_Cancel2.Visible = true;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_Cancel2.Left = ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_Cancel.Left;

                    // The OK button sits one button height below text box 9, and Cancel2 is
                    // aligned with it.
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_OK.Top = ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Text1[9].Bottom + ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_OK.Height;
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_Cancel2.Top = ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_OK.Top;

                    // The dialog height is the OK button's bottom, plus one more button height,
                    // the status bar and 15 units scaled by dpiFactor. For example, a bottom of
                    // 300, a button of 25 and a status bar of 22 at factor 1.0 give 362.
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Height = ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_OK.Bottom + ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Btn_OK.Height + ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.StatusBar1.Height +
                        (int)(15 * GlobalConstants.dpiFactor);
                    ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance.Text = "Import Budget";

                    // The user's choice comes back through the shared GlobalConstants.DlgRtn
                    // string rather than a return value.
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.CostTypeOverheadProfit.DefInstance, 1);

                    // DlgRtn is cleared on both paths, so the shared value starts empty for
                    // whatever reads it next.
                    if (GlobalConstants.DlgRtn == "CANCEL")
                    {
                        GlobalConstants.DlgRtn = "";
                        return;
                    }

                    workFileBuff = GlobalConstants.DlgRtn;
                    GlobalConstants.DlgRtn = "";

                    // An empty return leaves every percentage at zero, so every non-empty budget
                    // figure is copied across unchanged.
                    if (workFileBuff.Length > 0)
                    {
                        // Each call passes field 1 and the buffer by reference, so these lines
                        // must stay in the same order as the tab-separated fields the dialog
                        // returns. The first five fields are the markups for matbdg, labbdg,
                        // eqpbdg, subbdg and othbdg.
                        matMarkup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        labMarkup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        eqpMarkup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        subMarkup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        othMarkup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));

                        // The next four fields land in usrMarkup5 down to usrMarkup2, which later
                        // serve as the first-stage markups for usrcs6, usrcs7, usrcs8 and usrcs9
                        // respectively.
                        usrMarkup5 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        usrMarkup4 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        usrMarkup3 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        usrMarkup2 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));

                        // These five are the second-stage percentages, applied to the marked-up
                        // amounts of the same five columns.
                        matMarginMup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        labMarginMup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        eqpMarginMup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        subMarginMup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        othMarginMup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));

                        // The last four fields become the second-stage percentages for usrcs6,
                        // usrcs7, usrcs8 and usrcs9 in that order.
                        usrMarginMup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        usrMargin = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        usrMarkup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                        usrPrfMup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref workFileBuff, "\t"));
                    }

                    // The current date, the current user and the two cleared check boxes are set
                    // on the form before it is passed to Dbs_Sav_Frm.
                    this.Text1[28].Text = MBDate.CurDte();
                    this.Text1[30].Text = GlobalConstants.CurUsr;
                    this.Hotlist[3].CheckState = System.Windows.Forms.CheckState.Unchecked;
                    this.Check1.CheckState = System.Windows.Forms.CheckState.Unchecked;

                    // The connection stays open after the transaction, because Dsp_Ttl reuses it
                    // when the form reloads.
                    using (var db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (var tr = db.BeginTransaction())
                            {
                                string idRef = string.Empty;
                                // The header is saved first; the idRef it returns is stamped on
                                // every line as _idref, linking the lines to this save.
                                DBFunctions.Dbs_Sav_Frm(tr, ref LstRcd, "propsl", this, bdgNumKey, out idRef);
                                // Lines are renumbered from 1 in query order rather than copying
                                // the budget's linnum.
                                var linNum = 0;
                                foreach (string c in rows)
                                {

                                    // Each row's fields are taken as strings; an empty string
                                    // marks a budget column with no figure.
                                    din = ZalriRix.StringUtilities.MBString.ConvertToStringArray(c);
                                    l_Tot = (decimal)0.0;
                                    linNum++;

                                    var record = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
                                    // Every line carries the link, the job number, the phase as a
                                    // number, the new line number and the cost code, whatever its
                                    // figures are.
                                    record.Add(new RecordDataInfo("_idref", idRef));
                                    record.Add(new RecordDataInfo("recnum", lngProp.ToString()));
                                    record.Add(new RecordDataInfo("phsnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(din[1]).ToString()));
                                    record.Add(new RecordDataInfo("linnum", linNum.ToString()));
                                    record.Add(new RecordDataInfo("cstcde", din[12]));

                                    tempStr = tempStr + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[1]).ToString() + "\t" + din[13] + "\t\t" + din[12] + "\t\t";

                                    // An empty column adds no matprp field and nothing to the
                                    // total. The same skip applies to each cost column below.
                                    if (din[2] != "")
                                    {
                                        // With either percentage above zero, the price is built in
                                        // two rounded stages: the markup on the base, then the
                                        // second percentage on the marked-up amount.
                                        if (matMarkup > (decimal)0.0 || matMarginMup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[2]);
                                            // For example, base 1000.00 at 10 percent gives a
                                            // markup of 100.00 and an amount of 1100.00. At 5
                                            // percent the second stage adds 55.00, so matprp is
                                            // 1155.00.
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * matMarkup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * matMarginMup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("matprp", extAmt.ToString()));
                                            // A plain assignment works here because the material
                                            // column is the first one added after the reset.
                                            l_Tot = extAmt;
                                        }
                                        else
                                        {
                                            tempStr = tempStr + din[2] + "\t";
                                            // Without percentages, the budget text is stored
                                            // exactly as read and only its numeric value joins the
                                            // total.
                                            record.Add(new RecordDataInfo("matprp", din[2]));
                                            l_Tot = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[2]);
                                        }
                                    }

                                    if (din[3] != "")
                                    {
                                        // Labour follows the same two-stage rule, using labMarkup,
                                        // then labMarginMup, and adds its result to the line
                                        // total.
                                        if (labMarkup > (decimal)0.0 || labMarginMup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[3]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * labMarkup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * labMarginMup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("labprp", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("labprp", din[3]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[3]);
                                        }
                                    }

                                    if (din[4] != "")
                                    {
                                        // Equipment uses eqpMarkup, then eqpMarginMup.
                                        if (eqpMarkup > (decimal)0.0 || eqpMarginMup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[4]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * eqpMarkup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * eqpMarginMup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("eqpprp", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("eqpprp", din[4]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[4]);
                                        }
                                    }

                                    if (din[5] != "")
                                    {
                                        // Subcontract uses subMarkup, then subMarginMup.
                                        if (subMarkup > (decimal)0.0 || subMarginMup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[5]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * subMarkup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * subMarginMup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("subprp", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("subprp", din[5]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[5]);
                                        }
                                    }

                                    if (din[6] != "")
                                    {
                                        // The other cost column uses othMarkup, then othMarginMup.
                                        if (othMarkup > (decimal)0.0 || othMarginMup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[6]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * othMarkup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * othMarginMup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("othprp", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("othprp", din[6]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[6]);
                                        }
                                    }

                                    if (din[7] != "")
                                    {
                                        // usrcs6 is priced with usrMarkup5 first, then
                                        // usrMarginMup.
                                        if (usrMarkup5 > (decimal)0.0 || usrMarginMup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[7]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * usrMarkup5) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * usrMarginMup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("usrcs6", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("usrcs6", din[7]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[7]);
                                        }
                                    }

                                    if (din[8] != "")
                                    {
                                        // usrcs7 is priced with usrMarkup4 first, then usrMargin.
                                        if (usrMarkup4 > (decimal)0.0 || usrMargin > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[8]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * usrMarkup4) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * usrMargin) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("usrcs7", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("usrcs7", din[8]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[8]);
                                        }
                                    }

                                    if (din[9] != "")
                                    {
                                        // usrcs8 is priced with usrMarkup3 first, then usrMarkup
                                        // as its second stage.
                                        if (usrMarkup3 > (decimal)0.0 || usrMarkup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[9]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * usrMarkup3) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * usrMarkup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("usrcs8", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("usrcs8", din[9]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[9]);
                                        }
                                    }

                                    if (din[10] != "")
                                    {
                                        // usrcs9 is priced with usrMarkup2 first, then usrPrfMup.
                                        if (usrMarkup2 > (decimal)0.0 || usrPrfMup > (decimal)0.0)
                                        {
                                            marginExtAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(din[10]);
                                            marginMarkupAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((marginExtAmt * usrMarkup2) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt;
                                            marginMarkup = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((extAmt * usrPrfMup) / (decimal)100.0, 2);
                                            extAmt = marginExtAmt + marginMarkupAmt + marginMarkup;
                                            record.Add(new RecordDataInfo("usrcs9", extAmt.ToString()));
                                            l_Tot = l_Tot + extAmt;
                                        }
                                        else
                                        {
                                            record.Add(new RecordDataInfo("usrcs9", din[10]));
                                            l_Tot = l_Tot + ZalriRix.StringUtilities.MBString.Str_Num_Val(din[10]);
                                        }
                                    }

                                    // The line total is the sum of every non-empty column as
                                    // stored. For example, matprp 1155.00 plus labprp 500 copied
                                    // unchanged gives ttlprp 1655.00.
                                    record.Add(new RecordDataInfo("ttlprp", l_Tot.ToString()));
                                    record.Add(new RecordDataInfo("ntetxt", din[11]));
                                    // Each line is added inside the same transaction as the
                                    // header, so the header and lines are committed together.
                                    MiddleMan.AddNewChildRecord(tr, "prplin", record);
                                }

                                a = 1;
                                // Inside the transaction, the value 1 for colshw is passed against
                                // the propsl row whose recnum equals the job number.
                                ZalriRix.DataAccess.MiddleMan.IsUpdatedField(tr, "propsl", "colshw", a.ToString(), lngProp.ToString(), "recnum", false);
                                // Commit is reached only after every line has been added; an
                                // exception on an earlier step leaves this transaction
                                // uncommitted.
                                tr.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            // Only this SQL exception type is caught here. It is logged and shown,
                            // and the handler returns without the reset and reload below; other
                            // exception types leave the handler uncaught.
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                            return;
                        }
                        // After a successful commit, the job number box is cleared and both change
                        // flags are reset, so the reload is not treated as unsaved edits.
                        Text1[0].Text = string.Empty;
                        Changes = 0;
                        _udfMan.Changes = false;

                        // The saved proposal is recalled first, then totals are recomputed and the
                        // budget combo is refreshed, each step working on the newly loaded record.
                        Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
                        Dsp_Ttl(db);
                        BdgtCombo_Click(this.BdgtCombo, eventArgs);

                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
                    }
                }
                else
                {
                    // Reached when the job has no budget lines; no dialog was shown and nothing
                    // was saved.
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("No budget detail found for this job!");
                    return;
                }
            }
            else
            {
                // Reached when the job number is zero or less.
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Job number is not valid.");
            }
        }

        /// <summary>
        /// Fills the proposal grid from a template file chosen by the user. The file's first line
        /// is a mode flag; every later line is pasted into one grid row, starting at row 1.
        /// </summary>
        public void Mnu_ImpGrd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // An untagged menu item skips the security check; a tagged one is checked and may end
            // the handler.
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

            // a counts the data lines read and doubles as the target grid row. orgCol keeps the
            // user's column so it can be restored afterwards.
            string workFileName = String.Empty;
            string workFileBuff = string.Empty;

            int a = 0;
            int orgCol = 0;

            decimal l_tot = (decimal)0.0;

            // Only a grid total above zero from Grd_Ttl triggers the overwrite prompt, so a grid
            // totalling zero imports without asking.
            l_tot = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 1);

            if (l_tot > (decimal)0.0)
            {
                // The import continues only when the user answers Yes.
                if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Importing a template will overwrite an existing proposal.\n\n" +
                "Do you want to continue?", 36, "") != (int)System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }

            try
            {
                using (var db = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The dialog opens in the company data folder and filters on the Proposal_Grid
                    // extension; an empty name means nothing was chosen and nothing changes.
                    workFileName = ZalriRix.MasterBuilder.IO.FileIO.Fil_Fle_Nme_OpenFileDialog("*.Proposal_Grid", " Proposal Grid (*.Proposal_Grid)|*.Proposal_Grid", PathHelper.CompanyDataFolderUNC, "Import Template Proposal Grid File ", "");
                    // Pending window messages are processed after the dialog closes, before the
                    // import begins.
                    Application.DoEvents();

                    if (workFileName.Length > 0)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // Column 1 is made current because each pasted selection starts there.
                        orgCol = Grid1.Col;
                        Grid1.Col = 1;
                        ZalriRix.MasterBuilder.IO.GenReader reader = new ZalriRix.MasterBuilder.IO.GenReader(workFileName);
                        // The first line is a mode flag and is not pasted into the grid.
                        workFileBuff = reader.ReadLine();
                        // "True" requires Option1[0] to be checked. "False", checked below,
                        // requires it to be unchecked. Any other first line passes both checks.
                        if (workFileBuff == "True" && !Option1[0].Checked)
                        {
                            Cursor.Current = Cursors.Default;
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The proposal needs to be based on cost codes to import this template!");
                            reader.Dispose();
                            return;
                        }
                        if (workFileBuff == "False" && Option1[0].Checked)
                        {
                            Cursor.Current = Cursors.Default;
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The proposal needs to be based on bid items to import this template!");
                            reader.Dispose();
                            return;
                        }
                        // Redraw stays off during the paste and is switched back on after the
                        // totals are refreshed.
                        Grid1.Redraw = false;
                        // Each remaining line fills the next row, starting at row 1, so row 0 is
                        // never written.
                        while ((workFileBuff = reader.ReadLine()) != null)
                        {
                            a++;
                            // Rows are added only when the file runs past the grid. For example, a
                            // grid with 3 rows holds data rows 1 and 2, so the third data line
                            // adds row 3. Rows beyond the file's last line keep their old
                            // contents.
                            if (Grid1.Rows - 1 < a)
                            {
                                Grid1.AddItem("", a);
                            }
                            Grid1.Row = a;
                            Grid1.RowSel = a;
                            // With Col at 1, setting ColSel to 15 selects columns 1 to 15 of the
                            // current row, and Clip fills that selection from the line's text.
                            Grid1.ColSel = 15;
                            Grid1.Clip = workFileBuff;
                        }
                        reader.Dispose();
                        // Focus returns to row 1 and the user's original column once the paste is
                        // finished.
                        Grid1.Row = 1;
                        Grid1.Col = (short)orgCol;
                        Cursor.Current = Cursors.Default;
                        // Grd_Ren runs on the grid before totals are recomputed through the open
                        // connection.
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ren(Grid1, 1);
                        Dsp_Ttl(db);
                        Grid1.Redraw = true;
                        // Changes is set to -1 so the imported grid counts as unsaved.
                        Changes = -1;
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Grid template import complete!");

                        // When the form reports changes, the budget combo is disabled, so the user
                        // cannot switch away while the import is unsaved.
                        if (IsRecordChanged() != 0)
                        {
                            BdgtCombo.Enabled = false;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is logged, the cursor is restored and the message is shown. The
                // grid may already hold some pasted rows at that point.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                Cursor.Current = Cursors.Default;
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to import proposal grid. " +
                    "Error information: " + ex.Message);
            }
        }
    }
}
