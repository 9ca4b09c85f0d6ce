/*
 * Sets up the payable invoice entry form when it loads, posts freight and variance amounts to the
 * general ledger, and checks an invoice against its purchase order. The load handler places the
 * edition-specific totals frame, hides grid columns, trims menus by user rights, reads three saved
 * option flags and fetches the next batch number, all over one shared connection. Pst_Fvc runs
 * inside a caller's transaction and adds debit and credit line pairs to the invoice's ledger
 * transaction, then updates ledger, subaccount and vendor balances. Vfy_Pch compares the grid, or
 * the invoice being edited, with the purchase order lines and asks the user to confirm each
 * mismatch. The load handler gives Text1[24] and Text1[26] the form's back color, and Pst_Fvc
 * reads only fields whose color is SystemColors.Window, so the two methods share that color as a
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.Messaging;
using NorveTor.SQL;
using ZalriRix.UserManagement.BO;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    /// <summary>
    /// AP Invoice Entry
    /// </summary>
    internal partial class Frm4_2 : VbxForm
    {
        #region Events

        #region Constructors
        #endregion
        #region Properties
        #endregion
        #region Methods

        /// <summary>
        /// Runs the load steps in order. Redraw goes off first and comes back on near the end, the
        /// toolbar is configured before the shared form loader runs, and Changes is reset last so
        /// that none of these setup steps counts as a user edit.
        /// </summary>
        private void Frm4_2_Load(Object eventSender, EventArgs eventArgs)
        {

            string UsrOpt = String.Empty;
            string Fld = String.Empty;
            string FvrRef = String.Empty;
            Grid1.Redraw = false;
            // The combo items carry their own numeric prefix, so "3 - Dispute" is the third entry
            // in PayInvCmb[1].
            PayInvCmb[2].Items.Add("1 - Contract");
            PayInvCmb[2].Items.Add("2 - Memo");
            PayInvCmb[1].Items.Add("1 - Open");
            PayInvCmb[1].Items.Add("2 - Review");
            PayInvCmb[1].Items.Add("3 - Dispute");
            PayInvCmb[1].Items.Add("4 - Paid");

            // This part is for special Canadian code
            switch (MasterBuilder.AppInit.GateKeeper.GetProductEdition())
            {
                // Exactly one of the two totals frames stays visible, and the grid sizing below
                // depends on which one it is. An edition other than these two leaves both frames
                // in their designer state.
                case BusinessLogic.ProductEdition.UnitedStates:
                    Frame_Total.Visible = true;

                    Frame_Total_Canada.Visible = false; Frame_Total_Canada.SendToBack();
                    break;
                case BusinessLogic.ProductEdition.Canada:
                    Frame_Total.Visible = false;

                    Frame_Total_Canada.Visible = true; Frame_Total_Canada.BringToFront();
                    // These moves form a chain and must stay in this order. Each statement reads a
                    // location before the next statement overwrites it, so Text1[60] takes the old
                    // place of Text1[17], Text1[17] takes that of Text1[18], and Text1[18] takes
                    // that of Text1[15].
                    Text1[60].Location = Text1[17].Location;
                    Text1[17].Location = Text1[18].Location;
                    Text1[18].Location = Text1[15].Location;
                    // Comp is placed just right of Text1[14], with a 4-unit gap scaled by
                    // dpiFactor. At a factor of 1.5 the gap is 6 pixels.
                    Comp.Left = Text1[14].Left + Text1[14].Width + (int)(4 * GlobalConstants.dpiFactor);
                    Text1[61].Left = Text1[62].Left;
                    break;
            }

            ThsFle = "acpinv";
            this.formBasicCaption = Text;
            ConfigureToolBar();
            // Changes is passed by ref, so the shared loader can alter the change counter before
            // it is cleared at the end of the handler.
            UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            ImportantNotes.SetFonts();

            // The custom field manager is keyed by table name and the number parsed from Text1[0].
            // An empty field passes whatever Str_Num_Val returns for blank text.
            _udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
            MasterBuilder.UIManagement.FormManager.SetUDFDefaults(_udfMan);
            _udfMan.IsBoltedEntryScreen = MasterBuilder.UIManagement.FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            // The grid is stretched down to the top of whichever totals frame reports itself
            // visible. The frame sits on the footer panel, and a 6-pixel gap is left above it.
            if (Frame_Total.Visible)
            {
                Frame_Total.Top = pnlFooter.Top - Frame_Total.Height;
                Grid1.Height = Frame_Total.Top - Grid1.Top - 6;
            }
            else if (Frame_Total_Canada.Visible)
            {
                Frame_Total_Canada.Top = pnlFooter.Top - Frame_Total_Canada.Height;
                Grid1.Height = Frame_Total_Canada.Top - Grid1.Top - 6;
            }

            // Unless the QA flag is set, grid columns 19 through 27 are hidden by giving them zero
            // width. After each column, UserTag1 is replaced with the view string that
            // Grd_View_Upd returns for that column and "-1", so each call builds on the tag left
            // by the call before it.
            if (!GlobalConstants.gblnQAShowHiddenColumns)
            {
                Grid1.set_ColWidth(19, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "19", "-1");
                Grid1.set_ColWidth(20, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "20", "-1");
                Grid1.set_ColWidth(21, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "21", "-1");
                Grid1.set_ColWidth(22, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "22", "-1");
                Grid1.set_ColWidth(23, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "23", "-1");
                Grid1.set_ColWidth(24, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "24", "-1");
                Grid1.set_ColWidth(25, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "25", "-1");
                Grid1.set_ColWidth(26, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "26", "-1");
                Grid1.set_ColWidth(27, 0);
                Grid1.UserTag1 = MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "27", "-1");
            }

            // The global permission values are copied into form fields, where later checks on this
            // form read them.
            FrmSave = GlobalConstants.PmSave;
            FrmVoid = GlobalConstants.PmVoid;
            FrmPrd = GlobalConstants.PmPrd;
            Btn_View[2].Enabled = false;
            Btn_View[3].Enabled = false;

            // Cut, Delete, History and Go To start disabled, since no saved record is loaded yet.
            this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
            Mnu_History.Enabled = false;
            Mnu_GoToTrans.Enabled = false;

            // A non-supervisor cannot toggle the freight variance option and loses both over-PO
            // and over-subcontract warning items. Removing the items takes them out of the Options
            // menu entirely, not just greys them out.
            if (!BusinessLogic.Security.IsCurrentUserSupervisor)
            {
                Mnu_AllowFreightVar.Enabled = false;
                this.Mnu_OptionS.DropDownItems.Remove(Mnu_SetOverPOWarning);
                this.Mnu_OptionS.DropDownItems.Remove(Mnu_SetOverSubcontractWarning);
            }
            // Supervisors keep the View menu, with both history items starting disabled, while
            // everyone else loses the whole View menu. This removal happens before the handler
            // loop near the end, so a removed menu never gets handlers.
            if (BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            //Get system option settings

            Fld = "M4M2AllowFrght";
            // Each option key is padded to 150 characters by Str_Pad_Wrd and upper-cased before it
            // is used to look up the DtaLin value in MscTbl.
            Fld = MBString.Str_Pad_Wrd(Fld, 150, false).ToUpper();
            FvrRef = "dtanme";
            // A single connection serves every lookup below and is disposed when the using block
            // ends, after the last step of the handler.
            using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                UsrOpt = MiddleMan.GetField(connection, "MscTbl", "DtaLin", Fld, FvrRef);
                // A missing setting becomes an explicit default. Freight variance and
                // manufacturing details default to off, and PO sales tax (below) defaults to on.
                if ((UsrOpt == ""))
                {
                    UsrOpt = "False";
                }
                // The test ignores case. "True" gives true and "FALSE" gives false. Any other text
                // goes to double.Parse, so "1" gives true, "0" gives false, and text that is not a
                // number throws from the parse.
                Mnu_AllowFreightVar.Checked = UsrOpt.ToLower().Equals("true") || !UsrOpt.ToLower().Equals("false") && System.Convert.ToBoolean(double.Parse(UsrOpt)); //accept either True/False or 0/1

                Fld = "M4M2Manufact";
                Fld = MBString.Str_Pad_Wrd(Fld, 150, false).ToUpper();
                UsrOpt = MiddleMan.GetField(connection, "MscTbl", "DtaLin", Fld, FvrRef);
                if ((UsrOpt == ""))
                {
                    UsrOpt = "False";
                }
                Mnu_ManfactDetails.Checked = UsrOpt.ToLower().Equals("true") || !UsrOpt.ToLower().Equals("false") && System.Convert.ToBoolean(double.Parse(UsrOpt)); //accept either True/False or 0/1

                Fld = "M4M2POSalesTax";
                Fld = MBString.Str_Pad_Wrd(Fld, 150, false).ToUpper();
                UsrOpt = MiddleMan.GetField(connection, "MscTbl", "DtaLin", Fld, FvrRef);
                if ((UsrOpt == ""))
                {
                    UsrOpt = "True";
                }
                Mnu_POSalesTax.Checked = UsrOpt.ToLower().Equals("true") || !UsrOpt.ToLower().Equals("false") && System.Convert.ToBoolean(double.Parse(UsrOpt)); //accept either True/False or 0/1

                // Both cost sub-forms are given this form's window handle and name before
                // BackgroundLoad runs, and their captions are set afterwards.
                PayCst.mlngParentHandle = Handle.ToInt32();
                PayCst.mstrParentName = Name;
                PayCst.BackgroundLoad();
                PayCst.Text = "Payable Invoices Job Costs";
                PayEqp.mlngParentHandle = Handle.ToInt32();
                PayEqp.mstrParentName = Name;
                PayEqp.BackgroundLoad();
                PayEqp.Text = "Payable Invoices Equipment Costs";
                // The next batch number for acpinv.btcnum is read as a number and shown in
                // Text1[16]. BtcNum keeps the same value for later use.
                BtcNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetNextField(connection, "acpinv.btcnum"));
                Text1[16].Text = BtcNum.ToString();
                // These fields take the form's back color, which is not SystemColors.Window.
                // Because of this, Pst_Fvc skips the discount and amount fields in Text1[26] and
                // Text1[24] until some other code sets their color back to Window.
                Text1[24].BackColor = this.BackColor;
                Text1[49].BackColor = this.BackColor;
                Text1[26].BackColor = this.BackColor;
                Text1[50].BackColor = this.BackColor;
                Text1[60].BackColor = this.BackColor;


                // The ledger accounts are loaded on the shared connection before the Canadian tax
                // setup, which uses the same connection.
                GetLgrActs(connection);
                // Without posted-transaction editing, the related-records menu and the Text1[34]
                // field and its label are hidden.
                if (!GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    this.Mnu_ViewRelatedRecords.Visible = false;
                    this.Label34.Visible = false;
                    this.Text1[34].Visible = false;
                }
                // For Canadian editions, the PST/GST and HST amount columns are shown, RITC is
                // hidden, and the QST setup follows.
                if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    this.SetPSTGSTAmountColumnsVisible(true);
                    this.SetHSTAmountColumnVisible(true);
                    this.HideRITC(connection);

                    //If new Canada, set up for QST and REV
                    this.SetupForQST();
                }

                // Every top-level item is cast to ToolStripMenuItem, and AddMenuItemHandlers is
                // called on each one that remains after the removals above.
                foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
                {
                    AddMenuItemHandlers(menuItem);
                }

                Grid1.Redraw = true;
                Changes = 0;

                // Users under job-level security must fill in the job field Text1[6], so its label
                // is marked required while the form runs.
                if (GlobalConstants.UserSubjectToJobLevelSecurity)
                {
                    MasterBuilder.UIManagement.FormManager.MakeFieldLabelRequiredAtRuntime(this.Text1[6]);
                }

                if (GlobalConstants.gblnQAShowHiddenPostingFields)
                {
                    this.Text1[29].Visible = true;
                    this.Text1[37].Visible = true;
                }

                this.StatusBar1.Items[1].Text = string.Empty;

                // The accounting period is set from the date before the window state is applied,
                // as the last steps of the load.
                this.SetPeriodFromDate(connection);

                this.WindowState = MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
            }
        }
        /// <summary>
        /// Posts the freight amount (AprDsc) and the variance amount (AprAmt) for invoice record
        /// ApiRec. Each amount becomes a debit line and a credit line on the invoice's existing
        /// ledger transaction, and every write uses the caller's transaction. If both amounts are
        /// zero, nothing is written.
        /// </summary>
        public void Pst_Fvc(Transaction transaction, decimal ApiRec)
        {
            int DscLin = 0;
            decimal LgtRec = 0;
            decimal LgrRec = 0;
            decimal SubAct = 0;
            int Hcd = 0;
            decimal AprAmt = 0;
            decimal AprDsc = 0;
            string FldDta = string.Empty;
            string[] pctRcd = new string[4];

            string SrcIdn = string.Empty;
            int Cyr = 0;
            int Ppd = 0;

            decimal Lgr = 0;
            string[] LineFeeds = new string[2];
            // The invoice counts as being edited when it replaces an existing invoice that has a
            // positive record number.
            bool IseditMode = _payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0 && true;

            /* Update Job Cost */
            if ((Text1[26].BackColor == System.Drawing.SystemColors.Window))
            {
                AprDsc = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[26].Text);
            }
            if ((Text1[24].BackColor == System.Drawing.SystemColors.Window))
            {
                AprAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[24].Text);
            }
            // Example: amount 0 and discount 0 gives a sum of 0, so the method returns before any
            // read or write.
            if ((System.Math.Abs(AprAmt) + System.Math.Abs(AprDsc) == 0))
            {
                return;
            }
            // The three selected columns come back as one tab-separated string. Each Str_Nxt_Stx
            // call takes the next value off the front, so Lgr, Cyr and Ppd receive the columns in
            // select order.
            FldDta = MiddleMan.GetField(transaction, "acpinv", "lgrrec,actper,postyr", ApiRec.ToString(), "Recnum");
            Lgr = MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref FldDta, "\t"));
            Cyr = (int)(MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref FldDta, "\t")));
            Ppd = (int)(MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref FldDta, "\t")));
            // Both sides of the | are always evaluated. The job cost step runs when there is an
            // invoice number or the invoice is being edited; otherwise the whole posting is
            // skipped and only the warning at the end is shown.
            if (Text1[0].Text != "" | IseditMode)
            {
                if (AprDsc != 0 || AprAmt != 0)
                {
                    // The job cost entry is found through the invoice's ledger record. Only the
                    // first row read is changed.
                    FldDta  = ("Select cstamt,blgamt,recnum From jobcst Where lgrrec = " + Lgr.ToString());
                    pctRcd = new string[4];
                    RowData pctRcdRow = MiddleMan.ReadData(transaction, FldDta);
                    List<string> rowsRead=pctRcdRow.GetFieldData();
                    if (rowsRead.Count > 0)
                    {
                        // The converted row is used from index 1, so pctRcd[1] is cstamt,
                        // pctRcd[2] is blgamt and pctRcd[3] is recnum. Only the freight amount is
                        // added to both totals; for example, cost 100 and billing 120 with freight
                        // 15 become 115 and 135.
                        pctRcd = MBString.ConvertToStringArray(rowsRead[0]);
                        string fields = "cstamt\tblgamt";
                        string newValues = (MBString.Str_Num_Val(pctRcd[1]) + AprDsc).ToString() + "\t" + (MBString.Str_Num_Val(pctRcd[2]) + AprDsc).ToString();
                        MiddleMan.IsUpdatedField(transaction, "jobcst", fields, newValues, pctRcd[3], "recnum", false);
                        // DscLin marks that a job cost entry was updated. The freight debit then
                        // goes to the direct account instead of the overhead account.
                        DscLin = -1;
                    }
                }
            }

           
            // The ledger transaction header for Lgr supplies LgtRec, which every new line is keyed
            // to, and SrcIdn, which each new line stores in _idref.
            FldDta = MiddleMan.GetField(transaction, "lgrtrn", "recnum,_idnum", Lgr.ToString(), "lgrrec");
            LgtRec = MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref FldDta, "\t"));
            SrcIdn = MBString.Str_Nxt_Stx(ref FldDta, "\t");
            // The number in Text1[5] serves both as the subaccount on each credit line and as the
            // vendor passed to Upd_Vnd_Act.
            SubAct = MBString.Str_Num_Val(Text1[5].Text);
            FldDta = "Select linnum From lgtnln Where recnum = " + LgtRec.ToString();

            LineFeeds = new string[2];
            RowData rows = MiddleMan.ReadData(transaction, FldDta);
            List<string> rowsData = rows.GetFieldData();
            // If the ledger transaction has no lines yet, nothing is posted and no message is
            // shown.
            if (rowsData.Count > 0)
            {
                // Hcd ends as the highest linnum read. Each new line takes the next
                // number. Example: highest line 3 gives freight 4 and 5, then variance 6 and 7.
                foreach(string row in rowsData)
                {
                   pctRcd = MBString.ConvertToStringArray(row);
                  Hcd = System.Math.Max(Hcd, (int)(MBString.Str_Num_Val(pctRcd[1])));
                }
                if ((AprDsc != 0))
                {
                    Hcd = Hcd + 1;
                    List<RecordDataInfo> recordInfoList = new List<RecordDataInfo>();
                    recordInfoList.Add(new RecordDataInfo("_idref", SrcIdn));
                    recordInfoList.Add( new RecordDataInfo("recnum", LgtRec.ToString()));
                    recordInfoList.Add(new RecordDataInfo("linnum", Hcd.ToString()));
                    recordInfoList.Add(new RecordDataInfo("dscrpt", "Freight"));

                    // The freight debit account is chosen in three ways. If a job is entered and
                    // its actrec.pstwip is 1, the WIP account is used, with the job number as
                    // subaccount when that account has subaccounts. Otherwise the direct account
                    // is used when a job cost entry was updated, and the overhead account when
                    // none was.
                    decimal Act = 0;
                    decimal lgrSub = 0;
                    if (Text1[6].Text != "")
                    {
                        if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "pstwip", MBString.Str_Num_Val(Text1[6].Text).ToString(), "recnum")) == 1)
                        {
                            recordInfoList.Add(new RecordDataInfo("lgract", WipAct.ToString()));
                            Act = WipAct;
                            if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact", WipAct.ToString(), "recnum")) > 0)
                            {
                                lgrSub = MBString.Str_Num_Val(Text1[6].Text);
                                recordInfoList.Add(new RecordDataInfo("subact", lgrSub.ToString()));
                            }
                        }
                        else
                        {
                            if ((DscLin != 0))
                            {
                                Act = DirAct;
                                lgrSub = DirSub;
                                recordInfoList.Add(new RecordDataInfo("lgract", DirAct.ToString()));
                                recordInfoList.Add(new RecordDataInfo("subact", DirSub.ToString()));
                            }
                            else
                            {
                                Act = OvrAct;
                                lgrSub = OvrSub;
                                recordInfoList.Add(new RecordDataInfo("lgract", OvrAct.ToString()));
                                recordInfoList.Add(new RecordDataInfo("subact", OvrSub.ToString()));
                            }
                        }
                    }
                    else
                    {
                        if ((DscLin != 0))
                        {
                            Act = DirAct;
                            lgrSub = DirSub;
                            recordInfoList.Add(new RecordDataInfo("lgract", DirAct.ToString()));
                            recordInfoList.Add(new RecordDataInfo("subact", DirSub.ToString()));
                        }
                        else
                        {
                            Act = OvrAct;
                            lgrSub = OvrSub;
                            recordInfoList.Add(new RecordDataInfo("lgract", OvrAct.ToString()));
                            recordInfoList.Add(new RecordDataInfo("subact", OvrSub.ToString()));
                        }
                    }
                    // The debit line carries dbtamt only. Its credit partner below carries crdamt
                    // only.
                    recordInfoList.Add(new RecordDataInfo("dbtamt", AprDsc.ToString()));

                    MiddleMan.AddNewChildRecord(transaction, "lgtnln", recordInfoList);

                    // The ledger balance is updated right after each line is added. The subaccount
                    // balance changes only when the debit line has a positive subaccount.
                    BusinessLogic.GL.Dbs_Lgr_Upd(transaction, BusinessLogic.LedgerProps.LgrDed, Act, AprDsc, Cyr, Ppd);

                    if ((lgrSub > 0))
                    {
                        BusinessLogic.GL.Dbs_Upd_Sub(transaction, BusinessLogic.LedgerProps.LgrDed, Act, lgrSub, AprDsc, Cyr, Ppd);
                    }

                 
                    // The credit side always goes to account LgrDed[6] with the Text1[5]
                    // subaccount, and its subaccount update is not conditional. A freight of 25
                    // therefore yields one 25 debit line and one 25 credit line.
                    Hcd = Hcd + 1;

                    recordInfoList = new List<RecordDataInfo>();
                    recordInfoList.Add(new RecordDataInfo("_idref", SrcIdn));
                    recordInfoList.Add(new RecordDataInfo("recnum", LgtRec.ToString()));
                    recordInfoList.Add(new RecordDataInfo("linnum", Hcd.ToString()));
                    recordInfoList.Add(new RecordDataInfo("dscrpt", "Freight"));
                    recordInfoList.Add(new RecordDataInfo("lgract", BusinessLogic.LedgerProps.LgrDed[6].ToString()));
                    recordInfoList.Add(new RecordDataInfo("subact", SubAct.ToString()));
                    recordInfoList.Add(new RecordDataInfo("crdamt", AprDsc.ToString()));

                    MiddleMan.AddNewChildRecord(transaction, "lgtnln", recordInfoList);

                    BusinessLogic.GL.Dbs_Lgr_Upd(transaction, BusinessLogic.LedgerProps.LgrDed, BusinessLogic.LedgerProps.LgrDed[6], AprDsc, Cyr, Ppd);
                    BusinessLogic.GL.Dbs_Upd_Sub(transaction, BusinessLogic.LedgerProps.LgrDed, BusinessLogic.LedgerProps.LgrDed[6], SubAct, AprDsc, Cyr, Ppd);

                    // The vendor account is updated only when the invoice has a number. An edited
                    // invoice with an empty Text1[0] still gets its ledger lines.
                    if ((Text1[0].Text != ""))
                    {
                        BusinessLogic.GL.Upd_Vnd_Act(transaction, MBString.Str_Num_Val(Text1[5].Text), AprDsc, Ppd);
                    }
                }


                if ((AprAmt != 0))
                {
                    Hcd = Hcd + 1;
                    List<RecordDataInfo> recordInfoList = new List<RecordDataInfo>();
                    recordInfoList.Add(new RecordDataInfo("_idref", SrcIdn));
                    recordInfoList.Add(new RecordDataInfo("recnum", LgtRec.ToString()));
                    recordInfoList.Add(new RecordDataInfo("linnum", Hcd.ToString()));
                    recordInfoList.Add(new RecordDataInfo("dscrpt", "Variance"));
                    recordInfoList.Add(new RecordDataInfo("lgract", OvrAct.ToString()));
                    recordInfoList.Add(new RecordDataInfo("subact", OvrSub.ToString()));
                    recordInfoList.Add(new RecordDataInfo("dbtamt", AprAmt.ToString()));

                    MiddleMan.AddNewChildRecord(transaction, "lgtnln", recordInfoList);

                    BusinessLogic.GL.Dbs_Lgr_Upd(transaction, BusinessLogic.LedgerProps.LgrDed, OvrAct, AprAmt, Cyr, Ppd);

                    // As with freight, the overhead subaccount is updated only when it is
                    // positive.
                    if ((OvrSub > 0))
                    {
                        BusinessLogic.GL.Dbs_Upd_Sub(transaction, BusinessLogic.LedgerProps.LgrDed, OvrAct, OvrSub, AprAmt, Cyr, Ppd);
                    }

                    Hcd = Hcd + 1;

                    recordInfoList = new List<RecordDataInfo>();
                    recordInfoList.Add(new RecordDataInfo("_idref", SrcIdn));
                    recordInfoList.Add(new RecordDataInfo("recnum", LgtRec.ToString()));
                    recordInfoList.Add(new RecordDataInfo("linnum", Hcd.ToString()));
                    recordInfoList.Add(new RecordDataInfo("dscrpt", "Variance"));
                    recordInfoList.Add(new RecordDataInfo("lgract", BusinessLogic.LedgerProps.LgrDed[6].ToString()));
                    recordInfoList.Add(new RecordDataInfo("subact", SubAct.ToString()));
                    recordInfoList.Add(new RecordDataInfo("crdamt", AprAmt.ToString()));

                    MiddleMan.AddNewChildRecord(transaction, "lgtnln", recordInfoList);

                    BusinessLogic.GL.Dbs_Lgr_Upd(transaction, BusinessLogic.LedgerProps.LgrDed, BusinessLogic.LedgerProps.LgrDed[6], AprAmt, Cyr, Ppd);
                    BusinessLogic.GL.Dbs_Upd_Sub(transaction, BusinessLogic.LedgerProps.LgrDed, BusinessLogic.LedgerProps.LgrDed[6], SubAct, AprAmt, Cyr, Ppd);

                    if ((Text1[0].Text != ""))
                    {
                        BusinessLogic.GL.Upd_Vnd_Act(transaction, MBString.Str_Num_Val(Text1[5].Text), AprAmt, Ppd);
                    }
                }
            }
            else
            {
                // This is reached only when Text1[0] is empty and the invoice is not being edited.
                // The job cost entry and ledger are then left unchanged.
                MBMessageBox.mbMsgBox("Warning! An error occurred trying to update General Ledger Lines!");
            }
        }
        #endregion
        /// <summary>
        /// Checks the invoice against its purchase order. It returns 0 to let the save go on, or -1
        /// as soon as the user answers anything but Yes to a prompt. Pof is set to -1 whenever a
        /// part mismatch is found and is never reset here, so the caller must clear it. Fct -1
        /// selects edit mode when an invoice is being replaced, and Fct 1 turns on the quantity
        /// check.
        /// </summary>
        public int Vfy_Pch(RENBEREN.SQL.Connection connection, int Fct, ref int Pof)
        {
            int Vfy_Pch = 0;
            decimal Bln = 0;
            int Lin = 0;
            string[] FldDta = new string[7];

            string Fle = string.Empty;
            string FvrRef = string.Empty;
            decimal Rec = 0;
            bool IseditMode = _payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0 && Fct == -1;

            // In edit mode the purchase order comes from the invoice being replaced. Otherwise
            // Fnd_Ord finds it, and the result is also stored in PORec.
            if (IseditMode)
            {
                Rec = _payableInvoiceToVoid.PurchaseOrderRecordNumber;
            }
            else
            {
                Rec = Fnd_Ord(connection, 5);
                PORec = Rec;
            }
            // When no purchase order is found, nothing is checked and 0 is returned.
            if ((Rec > 0))
            {

                

                // The converted rows are used from index 1: [1] linnum, [2] prtnum, [3] prtdsc,
                // [4] linqty, [5] rcvdte, [6] cancel.
                FvrRef = "Select linnum,prtnum,prtdsc,linqty,rcvdte,cancel From pcorln Where RecNum = " + Rec.ToString() + " Order By pcorln.linnum";
                RowData rows = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, FvrRef);
                List<string> rowsData = rows.GetFieldData();
                foreach (string row in rowsData)
                {
                    FldDta = MBString.ConvertToStringArray(row);
                    Lin = (int)MBString.Str_Num_Val(FldDta[1]);

                    if (IseditMode)
                    {
                        // The count guard keeps the lookup within the number of original lines. A
                        // PO line whose number is above that count is not checked.
                        if (Lin <= _payableInvoiceToVoid.InvoiceLines.Count)
                        {
                            PayableInvoice.InvoiceLine originalLine = _payableInvoiceToVoid.GetLineByLineNumber(_payableInvoiceToVoid.InvoiceLines, Lin);
                            if ((originalLine.RecordNumber > 0) &&
                                ((originalLine.PartNumber != ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[2])) || (originalLine.PartDescription != FldDta[3].Trim())))
                            {
                                Pof = -1;
                                if (!_payableInvoiceToVoid.DisplayedWarningMessages.Contains((Lin + "," + originalLine.PartNumber + "," + originalLine.PartDescription)))
                                {
                                    if (MBMessageBox.mbMsgBox("Reminder: Purchase order doesn't match the original invoice on line# " + Lin + ". Do you want to save anyway? (Purchase order will NOT be updated.)", ((int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question), "") != (int)(DialogResult.Yes))
                                    {
                                        Vfy_Pch = -1;
                                        return Vfy_Pch;
                                    }
                                    _payableInvoiceToVoid.DisplayedWarningMessages.Add((Lin + "," + originalLine.PartNumber + "," + originalLine.PartDescription));
                                }
                            }
                        }
                    }
                    else if (Lin <= (Grid1.Rows - 1))
                    {
                        if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Lin, 1)) != MBString.Str_Num_Val(FldDta[2]) || Grid1.get_TextMatrix(Lin, 2).Trim() != FldDta[3].Trim())
                        {
                            Pof = -1;
                            bool doNotShowWarning = false;
                            // The prompt is skipped when the user already accepted this exact
                            // mismatch in edit mode and the grid row still matches the original
                            // invoice line.
                            if (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0 && Lin <= _payableInvoiceToVoid.InvoiceLines.Count)
                            {
                                PayableInvoice.InvoiceLine originalLine = _payableInvoiceToVoid.GetLineByLineNumber(_payableInvoiceToVoid.InvoiceLines, Lin);
                                if (originalLine.RecordNumber > 0 && _payableInvoiceToVoid.DisplayedWarningMessages.Contains((Lin + "," + originalLine.PartNumber + "," + originalLine.PartDescription))
                                    && MBString.Str_Num_Val(Grid1.get_TextMatrix(Lin, 1)) == originalLine.PartNumber && Grid1.get_TextMatrix(Lin, 2).Trim() == originalLine.PartDescription)
                                {
                                    doNotShowWarning = true;
                                }
                            }
                            // The two values are added together to give the combined button and
                            // icon style. Every answer other than Yes stops the check with -1.
                            if (doNotShowWarning || MBMessageBox.mbMsgBox("Reminder: Purchase order doesn't match invoice on line# " + Lin + ". Do you want to save anyway? (Purchase order will NOT be updated.)", ((int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question), "") == (int)(DialogResult.Yes))
                            {
                            }
                            else
                            {
                                Vfy_Pch = -1;
                                return Vfy_Pch;
                            }
                        }
                        else
                        {
                            // The quantity check runs only when Fct is 1 and the part matches. It
                            // uses grid column 5.
                            if ((Fct == 1))
                            {
                                decimal balance = 0;
                                decimal Qty = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Lin, 5));
                                // When an existing invoice is being replaced, only the increase
                                // over its original quantity is checked. Original 10 and grid 14
                                // give 4, while grid 8 gives 0 and skips the check. If several
                                // original lines share the number, the quantity of the last one is
                                // used.
                                if (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0)
                                {
                                    decimal originalQty = 0;
                                    IEnumerable <PayableInvoice.InvoiceLine> originalLines = _payableInvoiceToVoid.InvoiceLines.Where(invoiceLine => invoiceLine.LineNumber == MBString.Str_Num_Val(FldDta[1]));
                                    foreach(PayableInvoice.InvoiceLine a in originalLines) { originalQty = a.Quantity; }
                                    if (originalQty > 0 && Qty > 0 && Qty > originalQty)
                                    {
                                        Qty -= originalQty;
                                    }
                                    else
                                    {
                                        Qty = 0;
                                    }
                                }
                                if ((Qty != 0))
                                {
                                    // The balance is the PO line quantity minus columns 5 and 6.
                                    // For example, 100 - 60 - 0 = 40, so a quantity of 50 triggers
                                    // the prompt.
                                    balance = MBString.Str_Num_Val(FldDta[4]) - MBString.Str_Num_Val(FldDta[5]) - MBString.Str_Num_Val(FldDta[6]);
                                    if ((balance < Qty))
                                    {
                                        if (MBMessageBox.mbMsgBox("Reminder: Line# " + Lin + " quantity exceeds PO balance." + "\n\nDo you want to save anyway?", ((int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question), "") != (int)(DialogResult.Yes))
                                        {
                                            Vfy_Pch = -1;
                                            return Vfy_Pch;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            return Vfy_Pch;
        }
        #endregion
    }
}
