/*
 * Handles the balances and budgets part of the ledger account form. When the account box loses
 * focus, the record is displayed. If Text1[1] is still empty afterwards, the account number is
 * tested against the ledger ranges in lgrset to preset two type fields and some controls. Period
 * balances for a chosen year and the year before it are read straight from lgrbal into fixed text
 * boxes. Budgets come from the periodBudgets cache, which LoadBudgetAmountsForAllYears fills and
 * SaveBudgetAmounts writes back through a transaction. ClearPeriodInfoFields empties every box the
 * display methods write, and Shown and Resize keep the title and the scrolling panel in step with
 * the form size.
 */
using System;
using System.Collections.Generic;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{

    internal partial class Frm1_7 : CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Classifies the number in Text1[0] against seventeen low/high ranges read from lgrset. It
        /// writes a category code from 1 to 17 into Text1[44] and a 1 or 2 into Text1[45], then
        /// moves focus to Text1[2]. The tests run in a fixed order and the first range holding the
        /// number wins, so overlapping ranges resolve to the earlier category. Both bounds are
        /// inclusive: with lowcsh 1000 and hghcsh 1999, account 1999 matches the first test.
        /// </summary>
        public void Fnd_Acn_Inf(RENBEREN.SQL.Connection connection)
        {
            string recordString = "";
            decimal l_Acn_No = 0;
            decimal l_Low_Cs = 0;
            decimal l_Hig_Cs = 0;
            decimal l_Low_As = 0;
            decimal l_Hig_As = 0;
            decimal l_Low_Wp = 0;
            decimal l_Hig_Wp = 0;
            decimal l_Low_Oa = 0;
            decimal l_Hig_Oa = 0;
            decimal l_Low_Fa = 0;
            decimal l_Hig_Fa = 0;
            decimal l_Low_Dp = 0;
            decimal l_Hig_Dp = 0;
            decimal l_Low_Cl = 0;
            decimal l_Hig_Cl = 0;
            decimal l_Low_Ll = 0;
            decimal l_Hig_Ll = 0;
            decimal l_Low_Eq = 0;
            decimal l_Hig_Eq = 0;
            decimal l_Low_Ow = 0;
            decimal l_Hig_Ow = 0;
            decimal l_Low_Op = 0;
            decimal l_Hig_Op = 0;
            decimal l_Low_In = 0;
            decimal l_Hig_In = 0;
            decimal l_Low_Do = 0;
            decimal l_Hig_Do = 0;
            decimal l_Low_Ep = 0;
            decimal l_Hig_Ep = 0;
            decimal l_Low_Oh = 0;
            decimal l_Hig_Oh = 0;
            decimal l_Low_Ae = 0;
            decimal l_Hig_Ae = 0;
            decimal l_Low_Tx = 0;
            decimal l_Hig_Tx = 0;
            string lgrset = "";
            // The 34 names form 17 low/high pairs. The first two pieces end with a comma, so the
            // joined list stays one comma-separated string. This order must match the order of the
            // reads below.
            string whfldsLst = "lowcsh,hghcsh,lowast,hghast,lowwip,hghwip,lowoth,hghoth,lowfix,hghfix,";
            whfldsLst = whfldsLst + "lowdpr,hghdpr,lowcur,hghcur,lowlng,hghlng,loweqt,hgheqt,lowown,hghown,lowopr,";
            whfldsLst = whfldsLst + "hghopr,lowinc,hghinc,lowdir,hghdir,loweqp,hgheqp,lowovh,hghovh,lowadm,hghadm,lowtax,hghtax";

            // The code reads the result as one tab-separated string of bounds in the order of
            // whfldsLst.
            lgrset = DataAccess.MiddleMan.GetField(connection, "lgrset", whfldsLst, "", "");
            // If nothing comes back, all classification is skipped and no message is shown.
            if (lgrset.Length > 0)
            {
                // Each call takes the next tab-separated value off the front of lgrset, so the
                // reads must stay in the order of whfldsLst. Adding or dropping one read shifts
                // every later bound onto the wrong variable.
                l_Low_Cs = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Cs = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_As = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_As = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Wp = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Wp = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Oa = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Oa = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Fa = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Fa = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Dp = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Dp = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Cl = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Cl = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Ll = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Ll = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Eq = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Eq = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Ow = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Ow = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Op = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Op = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_In = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_In = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Do = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Do = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Ep = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Ep = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Oh = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Oh = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Ae = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Ae = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Low_Tx = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));
                l_Hig_Tx = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrset, "\t"));

                // The account is parsed once and compared with each pair in turn; a value outside
                // every range falls through to the message at the end.
                l_Acn_No = MBString.Str_Num_Val(this.Text1[0].Text);
                if (l_Acn_No >= l_Low_Cs && l_Acn_No <= l_Hig_Cs)
                {
                    // The first category disables Combo1[1], Combo1[2] and Cmb_Lst[2]. Later
                    // branches only re-enable Combo1[2] and Cmb_Lst[2], and nothing in this method
                    // re-enables Combo1[1].
                    this.Combo1[1].Enabled = false;
                    this.Combo1[2].Enabled = false;
                    this.Cmb_Lst[2].Enabled = false;
                    this.Text1[44].Text = "1";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_As && l_Acn_No <= l_Hig_As)
                {
                    this.Text1[44].Text = "2";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                // Categories 3, 13 and 14 turn Combo1[2] and Cmb_Lst[2] back on; every other
                // branch leaves those two controls as they were.
                if (l_Acn_No >= l_Low_Wp && l_Acn_No <= l_Hig_Wp)
                {
                    this.Combo1[2].Enabled = true;
                    this.Cmb_Lst[2].Enabled = true;
                    this.Text1[44].Text = "3";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Oa && l_Acn_No <= l_Hig_Oa)
                {
                    this.Text1[44].Text = "4";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Fa && l_Acn_No <= l_Hig_Fa)
                {
                    this.Text1[44].Text = "5";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                // Text1[45] gets 2 for categories 6, 7, 8, 9, 11 and 12, and 1 for every other
                // category.
                if (l_Acn_No >= l_Low_Dp && l_Acn_No <= l_Hig_Dp)
                {
                    this.Text1[44].Text = "6";
                    this.Text1[45].Text = "2";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Cl && l_Acn_No <= l_Hig_Cl)
                {
                    this.Text1[44].Text = "7";
                    this.Text1[45].Text = "2";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Ll && l_Acn_No <= l_Hig_Ll)
                {
                    this.Text1[44].Text = "8";
                    this.Text1[45].Text = "2";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Eq && l_Acn_No <= l_Hig_Eq)
                {
                    this.Text1[44].Text = "9";
                    this.Text1[45].Text = "2";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Ow && l_Acn_No <= l_Hig_Ow)
                {
                    this.Text1[44].Text = "10";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Op && l_Acn_No <= l_Hig_Op)
                {
                    this.Text1[44].Text = "11";
                    this.Text1[45].Text = "2";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_In && l_Acn_No <= l_Hig_In)
                {
                    this.Text1[44].Text = "12";
                    this.Text1[45].Text = "2";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Do && l_Acn_No <= l_Hig_Do)
                {
                    this.Combo1[2].Enabled = true;
                    this.Cmb_Lst[2].Enabled = true;
                    this.Text1[44].Text = "13";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Ep && l_Acn_No <= l_Hig_Ep)
                {
                    this.Combo1[2].Enabled = true;
                    this.Cmb_Lst[2].Enabled = true;
                    this.Text1[44].Text = "14";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Oh && l_Acn_No <= l_Hig_Oh)
                {
                    this.Text1[44].Text = "15";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Ae && l_Acn_No <= l_Hig_Ae)
                {
                    this.Text1[44].Text = "16";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                if (l_Acn_No >= l_Low_Tx && l_Acn_No <= l_Hig_Tx)
                {
                    this.Text1[44].Text = "17";
                    this.Text1[45].Text = "1";
                    UIManagement.FormManager.Frm_Set_Fcs(this.Text1[2]);
                    return;
                }
                // Reached only when no range holds the account. After the message, the new-record
                // menu handler is run as if Mnu_New had been clicked.
                recordString = "Account# is not valid.";
                Messaging.MBMessageBox.mbMsgBox(recordString, 64, "");
                this.Mnu_New_Click(this.Mnu_New, new System.EventArgs());

            }

        }

        /// <summary>
        /// Shared Leave handler for the Text1 array. For the account box holding a positive value
        /// while enabled, it displays the record, classifies it when Text1[1] is still blank, and
        /// sets the sub-account controls from Combo1[1]. For any other box, or an account of zero
        /// or less, it only deals with the LstFcs flag and focus placement.
        /// </summary>
        private void Text1_Leave(Object eventSender, System.EventArgs eventArgs)
        {
            int Fcs = 0;
            decimal l_Acn_No = 0;
            if (eventSender == this.Text1[0] && MBString.Str_Num_Val(this.Text1[0].Text) > 0 && this.Text1[0].Enabled == true)
            {
                // The lookup runs only when the form owning the box has the same caption as the
                // active form, so leaving the box because another window took focus does not start
                // it. A null ActiveForm also skips it.
                if (System.Windows.Forms.Form.ActiveForm != null && this.Text1[System.Array.IndexOf<object>(this.Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                {
                    // The connection is disposed at the end of this block and is shared by Dsp_Rcd
                    // and Fnd_Acn_Inf.
                    using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        l_Acn_No = MBString.Str_Num_Val(this.Text1[0].Text);

                        this.Dsp_Rcd(connection, l_Acn_No);
                        // Dsp_Rcd runs first, so classification happens only when Text1[1] is
                        // still empty after the record has been displayed.
                        if (this.Text1[1].Text == "" && MBString.Str_Num_Val(this.Text1[0].Text) > 0)
                        {
                            this.Fnd_Acn_Inf(connection);
                        }
                        // The cast truncates the parsed value. A value of 0 turns the query
                        // button, the sub-account menu and Check1 off. A value of 1 turns all
                        // three on and keeps Check1's state. A value of 2 turns the button and
                        // menu on but unchecks and disables Check1, and any other value leaves
                        // them untouched.
                        switch (((int)(MBString.Str_Num_Val(this.Combo1[1].Text))))
                        {
                            case 0:
                                this.Qry_Btn[1].Enabled = false;
                                this.Mnu_SubAccnts.Enabled = false;
                                this.Check1.CheckState = System.Windows.Forms.CheckState.Unchecked;
                                this.Check1.Enabled = false;
                                break;
                            case 1:
                                this.Qry_Btn[1].Enabled = true;
                                this.Mnu_SubAccnts.Enabled = true;
                                this.Check1.Enabled = true;
                                break;
                            case 2:
                                this.Qry_Btn[1].Enabled = true;
                                this.Mnu_SubAccnts.Enabled = true;
                                this.Check1.CheckState = System.Windows.Forms.CheckState.Unchecked;
                                this.Check1.Enabled = false;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // A LstFcs of -1 is a one-shot flag: it is reset to 0 and this leave event is
                // otherwise ignored.
                if (this.LstFcs == -1)
                {
                    this.LstFcs = 0;
                    return;
                }
                // Obtain focus placement.
                if (this.LstFcs == 0)
                {
                    Fcs = UIManagement.FormManager.Frm_Txt_Lfc(this.Text1[System.Array.IndexOf<object>(this.Text1, eventSender)]);
                }
            }
        }

        /// <summary>
        /// After the form appears, the title is fitted to the width and focus goes to the account
        /// box. A record number pending in the global DlgDrl is then displayed. A positive DlgDrl
        /// is shown once, then cleared so it is not applied again, and OnlFrm becomes -1. A DlgDrl
        /// of "-2" is negative, so it fails the first test and only sets OnlFrm to -1. The panel
        /// layout is set before the check that warns when cmbFiscalYears was left disabled.
        /// </summary>
        private void Frm1_7_Shown(object sender, System.EventArgs e)
        {
            this.Text = UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            UIManagement.FormManager.Frm_Set_Fcs(this.Text1[0]);
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    this.Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
                this.OnlFrm = -1;
            }
            else if (GlobalConstants.DlgDrl == "-2")
            {
                this.OnlFrm = -1;
            }

            SetScrollingPanelProperties();

            if (!this.cmbFiscalYears.Enabled)
            {
                Messaging.MBMessageBox.mbMsgBox("Unable to display period information because the company's accounting period definitions are missing or invalid.");
            }
        }

        /// <summary>
        /// Resize can fire while the designer code is still running, so the handler returns while
        /// isInitializingComponent is set. Afterwards it relays the panel and refits the title to
        /// the new width.
        /// </summary>
        private void Frm1_7_Resize(object sender, System.EventArgs e)
        {
            if (this.isInitializingComponent)
            {
                return;
            }
            SetScrollingPanelProperties();
            this.Text = UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// Places the scrolling panel just under Label3[1] and stretches it down to the top of
        /// pnlOptionButtons. When a vertical scrollbar shows, the panel sits one pixel further left
        /// and higher and gets a single border. Example: with Label3[1] at top 100 and height 20
        /// and the buttons at 400, the panel gets top 123 and height 277 with the scrollbar, or 124
        /// and 276 without.
        /// </summary>
        private void SetScrollingPanelProperties()
        {
            if (this.pnlScrollingPanel.VerticalScroll.Visible)
            {
                this.pnlScrollingPanel.Left = -2;
                this.pnlScrollingPanel.Top = this.Label3[1].Top + this.Label3[1].Height + 3;
                this.pnlScrollingPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
            else
            {
                this.pnlScrollingPanel.Left = -1;
                this.pnlScrollingPanel.Top = this.Label3[1].Top + this.Label3[1].Height + 4;
                this.pnlScrollingPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            // Height is computed after Top has been set, because it depends on the new Top.
            this.pnlScrollingPanel.Height = this.pnlOptionButtons.Top - this.pnlScrollingPanel.Top;
        }

        /// <summary>
        /// Fills the balance boxes for the given year and the year before it from lgrbal, then
        /// fills the budget boxes from the cache. Nothing happens unless both the account number
        /// and the year are positive. isDisplayingBalances stays true while the boxes are rewritten
        /// and is set back to false after the budgets are shown.
        /// </summary>
        private void DisplayPeriodBalances(int year)
        {
            if (MBString.Str_Num_Val(this.Text1[0].Text) > 0 && year > 0)
            {
                this.isDisplayingBalances = true;
                // Clearing first makes a period with no row show blank rather than the previous
                // account's or year's value.
                this.ClearPeriodInfoFields();

                string rowData = "";
                string myFields = "";

                myFields = "recnum,actprd,postyr,balnce";
                // One query covers both years and is ordered by period only. For year 10, rows
                // with postyr 10 and 9 come back, and if two rows share a period and year, the
                // later one overwrites the box.
                rowData = "Select " + myFields + " From lgrbal Where lgract = " + MBString.Str_Num_Val(this.Text1[0].Text).ToString() + " And (postyr = " + year.ToString() + " Or postyr = " + (year - 1).ToString() + ") Order By lgrbal.actprd";

                string[] rowDataP = new string[5];
                // This read goes through the shared database singleton rather than a connection
                // passed in by a caller.
                List<string> fieldList = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, rowData).GetFieldData();

                foreach (string record in fieldList)
                {
                    // Elements 2, 3 and 4 are taken as period, posting year and amount. The amount
                    // goes into its box as returned, without currency formatting.
                    rowDataP = MBString.ConvertToStringArray(record);
                    int period = (int)MBString.Str_Num_Val(rowDataP[2]);
                    int fiscalYear = (int)MBString.Str_Num_Val(rowDataP[3]);
                    // Periods outside 1 to 12 match no case and are dropped. Current-year periods
                    // 1 to 3 go to boxes 5, 8 and 11, and periods 4 to 12 go to boxes 35 to 43.
                    // Prior-year periods 1 to 3 go to 6, 9 and 12, periods 4 to 11 go to 25 to 32,
                    // and period 12 goes to 34. For year 10, a period 4 row with postyr 9 lands in
                    // Text1[25].
                    switch (period)
                    {
                        case 1:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[6].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[5].Text = rowDataP[4];
                            }
                            break;
                        case 2:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[9].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[8].Text = rowDataP[4];
                            }
                            break;
                        case 3:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[12].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[11].Text = rowDataP[4];
                            }
                            break;
                        case 4:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[25].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[35].Text = rowDataP[4];
                            }
                            break;
                        case 5:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[26].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[36].Text = rowDataP[4];
                            }
                            break;
                        case 6:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[27].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[37].Text = rowDataP[4];
                            }
                            break;
                        case 7:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[28].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[38].Text = rowDataP[4];
                            }
                            break;
                        case 8:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[29].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[39].Text = rowDataP[4];
                            }
                            break;
                        case 9:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[30].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[40].Text = rowDataP[4];
                            }
                            break;
                        case 10:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[31].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[41].Text = rowDataP[4];
                            }
                            break;
                        case 11:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[32].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[42].Text = rowDataP[4];
                            }
                            break;
                        case 12:
                            if (fiscalYear == year - 1)
                            {
                                this.Text1[34].Text = rowDataP[4];
                            }
                            else
                            {
                                this.Text1[43].Text = rowDataP[4];
                            }
                            break;
                    }
                }

                // Budgets are filled before the flag is cleared, so they belong to the same
                // display pass as the balances.
                this.DisplayBudgetAmounts(year);
                this.isDisplayingBalances = false;
            }
        }

        /// <summary>
        /// Shows the budget for each of the twelve periods of the given year, taken from the
        /// periodBudgets cache rather than the database, so the cache must already hold the current
        /// account's entries. Periods 1 to 3 go to boxes 7, 10 and 13, periods 4 to 6 to 14 to 16,
        /// and periods 7 to 12 to 19 to 24. A period with no cached entry leaves its box untouched,
        /// which means blank when DisplayPeriodBalances has just cleared it.
        /// </summary>
        private void DisplayBudgetAmounts(int year)
        {
            decimal ledgerAccount = MBString.Str_Num_Val(this.Text1[0].Text);
            // Find returns the first match. The account number is parsed again from Text1[0], so
            // it must still hold the account the cache was loaded for.
            PeriodBudget matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 1);
            if (matchingPeriodBudget != null)
            {
                // Budgets, unlike balances, are formatted as currency before display.
                this.Text1[7].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 2);
            if (matchingPeriodBudget != null)
            {
                this.Text1[10].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 3);
            if (matchingPeriodBudget != null)
            {
                this.Text1[13].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 4);
            if (matchingPeriodBudget != null)
            {
                this.Text1[14].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 5);
            if (matchingPeriodBudget != null)
            {
                this.Text1[15].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 6);
            if (matchingPeriodBudget != null)
            {
                this.Text1[16].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 7);
            if (matchingPeriodBudget != null)
            {
                this.Text1[19].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 8);
            if (matchingPeriodBudget != null)
            {
                this.Text1[20].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 9);
            if (matchingPeriodBudget != null)
            {
                this.Text1[21].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 10);
            if (matchingPeriodBudget != null)
            {
                this.Text1[22].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 11);
            if (matchingPeriodBudget != null)
            {
                this.Text1[23].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
            matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == 12);
            if (matchingPeriodBudget != null)
            {
                this.Text1[24].Text = MBString.Str_Fmt_Cur(matchingPeriodBudget.Budget);
            }
        }

        /// <remarks>
        /// Loads budget values for all fiscal years for the selected ledger account, rather
        /// than just the selected year.  Displaying the budgets uses this saved data.
        /// </remarks>
        private void LoadBudgetAmountsForAllYears()
        {
            // Clearing first means that after this method the cache holds only this account's
            // entries.
            this.periodBudgets.Clear();

            decimal ledgerAccount = MBString.Str_Num_Val(this.Text1[0].Text);
            string conditions = "";
            string myFields = "";

            myFields = "recnum,actprd,postyr,budget";
            // Only non-zero budgets are read, across every posting year of the account, so a
            // period whose budget is zero gets no cache entry.
            conditions = "Select " + myFields + " From lgrbal Where lgract = " + ledgerAccount.ToString() + " and budget <> 0";

            string[] rowDataP = new string[5];
            List<string> fieldList = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, conditions).GetFieldData();

            foreach (string record in fieldList)
            {
                rowDataP = MBString.ConvertToStringArray(record);
                int period = (int)MBString.Str_Num_Val(rowDataP[2]);
                int year = (int)MBString.Str_Num_Val(rowDataP[3]);
                decimal budget = MBString.Str_Num_Val(rowDataP[4]);

                // If a year and period repeat, the existing entry is overwritten, so the last row
                // read wins and each key has a single entry.
                PeriodBudget matchingPeriodBudget = this.periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == period);
                if (matchingPeriodBudget != null)
                {
                    matchingPeriodBudget.Budget = budget;
                }
                else
                {
                    this.periodBudgets.Add(new PeriodBudget(ledgerAccount, year, period, budget));
                }
            }
        }

        /// <remarks>
        /// Clears the period balance and budget fields.
        /// </remarks>
        private void ClearPeriodInfoFields()
        {
            // Boxes 5 to 16, 19 to 32 and 34 to 43 are emptied. These cover every box the balance
            // and budget display writes, while boxes 17, 18, 33 and 44 keep their text.
            for (int index = 5; index < 17; index++)
            {
                this.Text1[index].Text = string.Empty;
            }
            for (int index = 19; index < 33; index++)
            {
                this.Text1[index].Text = string.Empty;
            }
            for (int index = 34; index < 44; index++)
            {
                this.Text1[index].Text = string.Empty;
            }
        }

        /// <remarks>
        /// Controls the enablement of TextBoxes for budget amounts.
        /// </remarks>
        /// <param name="isEnabled">True to enable budget TextBoxes, false to disable them</param>
        private void SetBudgetTextBoxesEnablement(bool isEnabled)
        {
            // These are the same twelve boxes DisplayBudgetAmounts fills: 7, 10, 13, 14, 15 and 16
            // here, and 19 to 24 in the loop.
            this.Text1[7].Enabled = isEnabled;
            this.Text1[10].Enabled = isEnabled;
            this.Text1[13].Enabled = isEnabled;
            this.Text1[14].Enabled = isEnabled;
            this.Text1[15].Enabled = isEnabled;
            this.Text1[16].Enabled = isEnabled;
            for (int index = 19; index < 25; index++)
            {
                this.Text1[index].Enabled = isEnabled;
            }
        }

        /// <summary>
        /// Writes each cached budget of the account in Text1[0] to lgrbal through the given
        /// transaction, one row per year and period, and skips entries for any other account. An
        /// existing row has only its budget column updated, even when the budget is now zero. When
        /// no row exists, one is added only for a non-zero budget, with a balance of 0.
        /// </summary>
        private void SaveBudgetAmounts(RENBEREN.SQL.Transaction transaction)
        {
            decimal ledgerAccount = MBString.Str_Num_Val(this.Text1[0].Text);
            foreach (PeriodBudget periodBudget in this.periodBudgets)
            {
                if (periodBudget.LedgerAccount == ledgerAccount)
                {
                    decimal recnum;
                    // recnum comes back through the out parameter; a value above zero is taken to
                    // mean that a row already exists for this account, period and year.
                    Posting.LedgerProcessor.GetAccountPeriodBudget(transaction, out recnum, ledgerAccount, periodBudget.Period, periodBudget.FiscalYear);
                    if (recnum > 0)
                    {
                        DataAccess.MiddleMan.IsUpdatedField(transaction, "lgrbal", "budget", periodBudget.Budget.ToString(), recnum.ToString(), "recnum", false);
                    }
                    else if (periodBudget.Budget != 0)
                    {
                        // The new row's _idref is the _idnum read from lgract for this account
                        // inside the same transaction.
                        string idnum = DataAccess.MiddleMan.GetField(transaction, "lgract", "_idnum", ledgerAccount.ToString(), "recnum");
                        List<DataAccess.RecordDataInfo> fieldList = new List<DataAccess.RecordDataInfo>();
                        fieldList.Add(new DataAccess.RecordDataInfo("_idref", idnum));
                        fieldList.Add(new DataAccess.RecordDataInfo("lgract", ledgerAccount.ToString()));
                        fieldList.Add(new DataAccess.RecordDataInfo("postyr", periodBudget.FiscalYear.ToString()));
                        fieldList.Add(new DataAccess.RecordDataInfo("actprd", periodBudget.Period.ToString()));
                        fieldList.Add(new DataAccess.RecordDataInfo("balnce", "0"));
                        fieldList.Add(new DataAccess.RecordDataInfo("budget", periodBudget.Budget.ToString()));
                        DataAccess.MiddleMan.AddNewChildRecord(transaction, "lgrbal", fieldList);
                    }
                }
            }
        }

        private void cmbFiscalYears_Enter(Object eventSender, System.EventArgs eventArgs)
        {
            // Puts a hint in the first status bar panel while the fiscal year combo has focus.
            this.StatusBar1.Items[(0)].Text = "Select the fiscal year for which to display period balances and budgets";
        }

        /// <summary>
        /// Passes each key through Frm_Cmb_Prs, which can change the code by reference. A result of
        /// 0 marks the key as handled so the combo ignores it, and the possibly changed code is
        /// written back as the key character.
        /// </summary>
        private void cmbFiscalYears_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = 0;
            KeyAscii = eventArgs.KeyChar;
            UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
        }
    }
}
