/*
 * Manages a recurring payable invoice form: it fills vendor defaults, routes toolbar and lookup
 * buttons to the form's menu handlers, moves between records and sets up the form on load.
 * Frm4_6_Load sets ThsFle to "rccpay" before ConfigureToolBar and Frm_Frm_Lod run, and the record
 * navigation in Btn_Dta_Click reads that table name together with LstRcd. Most handlers share the
 * Changes field: setting it to -1 marks unsaved edits, and navigation checks it before leaving a
 * record. LstFcs is set to -1 while the pointer is over a toolbar or lookup button and back to 0
 * when it leaves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VBConversions;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_6 : VbxForm
	{
        /// <summary>
        /// Loads the vendor chosen in Text1[5] and copies its defaults into form fields: ledger
        /// account, terms, status, cost code, cost type and discount rate. In the Canada edition it
        /// also loads the tax code and its rates, but only while Text1[0] is empty. If Text1[5]
        /// parses to zero, no query runs, so stsdat stays empty and every default below becomes
        /// empty or zero.
        /// </summary>
        public void GetVndDft(Connection connection)
		{
			string stcdat = String.Empty;
			string stcdat1 = String.Empty;
			string temp = String.Empty;
			string lgrdat = String.Empty;
			string lgrdat1 = String.Empty;
			decimal ShtNbr = 0m;

            int taxCode = 0;
            string vendState = "";

			string stsdat = String.Empty;

			// Str_Num_Val turns the vendor text into a number, and zero means there is no vendor
			// to look up.
			ShtNbr = MBString.Str_Num_Val(Text1[5].Text);
			if (ShtNbr != 0m)
			{
				// The nine columns come back tab-separated, and the parsing below depends on this
				// column order.
				stsdat = MiddleMan.GetField(connection, "actpay", "lgrdft,duedte,dscdte,stsdft,cdedft,typdft,dscrte,state_,taxcde", ShtNbr.ToString(), "recnum");
			}

			// Each call passes the same ref string, so successive calls read the fields in the
			// order of the column list above.
			lgrdat1 = MBString.Str_Nxt_Str(1, ref stsdat, "\t");
			DueTerm = MBString.Str_Nxt_Str(1, ref stsdat, "\t");
			DscTerm = MBString.Str_Nxt_Str(1, ref stsdat, "\t");
			// Status and cost type are stored as ints, while the cost code stays a decimal.
			DftStat = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref stsdat, "\t"));
			DftCde = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref stsdat, "\t"));
			DftTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref stsdat, "\t"));
			DscRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref stsdat, "\t"));

            // Vendor state and tax code are used only by the Canada tax block below.
            vendState = MBString.Str_Nxt_Str(1, ref stsdat, "\t");
            taxCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref stsdat, "\t"));

			// The account is displayed as "number - short name", and the number is trimmed before
			// the separator is added.
			if (lgrdat1 != "")
			{
				lgrdat = MiddleMan.GetField(connection, "lgract", "shtnme", lgrdat1, "recnum");
				temp = MBString.Str_Nxt_Str(1, ref lgrdat, "\t");
				DftAcct = lgrdat1.ToString().Trim() + " - " + temp;
			}
			else
			{
				DftAcct = "";
			}
			// Cost code and cost type follow the same rule: a positive value gives "value - name",
			// for example 12 and "Labor" give "12 - Labor", while zero or less gives an empty
			// string.
			if (DftCde > 0m)
			{
				stcdat = MiddleMan.GetField(connection, "cstcde", "cdenme", DftCde.ToString(), "recnum");
				VndCdeDft = DftCde.ToString().Trim() + " - " + stcdat;
			}
			else
			{
				VndCdeDft = "";
			}
			if (DftTyp > 0)
			{
				stcdat1 = MiddleMan.GetField(connection, "csttyp", "typnme", DftTyp.ToString(), "recnum");
				VndTypDft = DftTyp.ToString().Trim() + " - " + stcdat1;
			}
			else
			{
				VndTypDft = "";
			}
			// A status of zero or less leaves the status combo as it was rather than clearing it.
			if (DftStat > 0)
			{
				ListBoxManager.Lst_Dft_Cmb(1, PayInvCmb[1], DftStat.ToString().Trim());
			}

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Text1[0].Text.Length == 0)
            {
                // Resets the tax code box colour from the form colour set at load, using the
                // security colour when the control has security.
                Text1[52].BackColor = Text1[52].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;

                // If the vendor has no tax code, the primary code for the vendor's province is
                // used instead.
                if (taxCode == 0)
                {
                    taxCode = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, vendState);
                }

                if (taxCode > 0)
                {
                    // A code that fails validation clears the stored code, all three rates, the
                    // PST compounding flag and the displayed text, so no rates from an earlier
                    // vendor remain.
                    if (!this.ValidTaxCode(connection, taxCode, true))
                    {
                        taxCode = 0;
                        defaultTaxCode = 0;
                        this.isPstCompounded = false;
                        this.pstRate = 0;
                        this.gstRate = 0;
                        this.hstRate = 0;
                        Text1[52].Text = string.Empty;
                    }
                    else
                    {
                        string description = MiddleMan.GetField(
                            connection,
                            "ca_tax",
                            "dscrpt",
                            taxCode.ToString(),
                            "recnum");

                        // An empty description is handled the same way as an invalid code, with
                        // the same full reset.
                        if (description.Length > 0)
                        {
                            // The out parameters write the GST, PST and HST rates and the
                            // compounding flag straight into the form's fields.
                            CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxCode, out gstRate, out pstRate, out hstRate, out isPstCompounded);
                            Text1[52].Text = taxCode.ToString() + " - " + description;
                            defaultTaxCode = taxCode;
                        }
                        else
                        {
                            taxCode = 0;
                            defaultTaxCode = 0;
                            this.isPstCompounded = false;
                            this.pstRate = 0;
                            this.gstRate = 0;
                            this.hstRate = 0;
                            Text1[52].Text = string.Empty;
                        }
                    }
                }
                else
                {
                    // Reached when neither the vendor nor the province fallback gives a positive
                    // code.
                    defaultTaxCode = 0;
                    this.isPstCompounded = false;
                    this.pstRate = 0;
                    this.gstRate = 0;
                    this.hstRate = 0;
                    Text1[52].Text = string.Empty;
                }
            }

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // Runs in the Canada edition even when Text1[0] is not empty. It passes the
                // numeric value of Text1[52], which holds "code - description" or is empty.
                SetPSTLabelsForQuebec(connection, (int)MBString.Str_Num_Val(Text1[52].Text));
            }
		}

        /// <summary>
        /// Configure the buttons on the toolbar to fire the same functions as the document menu items
        /// </summary>
        private void ConfigureToolBar()
        {
            // Makes Text1[0] the first tab stop and shows it in the toolbar's data-control strip.
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);
            // Adds the attachments button just before the Period button, so it gets the command
            // handlers wired below.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
            
            // Only ToolStripButton items get handlers, so separators and other strip items are
            // skipped.
            foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (item is System.Windows.Forms.ToolStripButton)
                {
                    item.Click += new System.EventHandler(this.Btn_Dta_Click);
                }
            }

            // Command buttons also get the hover handlers that set LstFcs.
            foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is System.Windows.Forms.ToolStripButton)
                {
                    item.Click += new System.EventHandler(this.Btn_Cmd_Click);
                    item.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
                    item.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }

            // A short-lived connection is used only to find the current fiscal year for the
            // posting period label.
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(conn));
            }
        }

        /// <summary>
        /// This function fires according to what command button was clicked.  It needs to blindly call the
        /// same code that the menu item would call
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            // The dispatch uses the button's Name, so a renamed or unknown button does nothing.
            // Most cases call the matching menu handler with that menu item as the sender.
            // "btnNew" calls New_Rcd directly with this connection, and "btnCut" runs the delete
            // handler.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {                
                // Advances the focus before the command runs.
                FormManager.Frm_Nxt_Tab(this);               
                switch (((ToolStripButton)eventSender).Name)
                {
                    #region Command buttons
                    case "btnSave":
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;
                    case "btnNew":
                        this.New_Rcd(connection);
                        break;
                    case "btnRecall":
                        Mnu_Recall_Click(Mnu_Recall, eventArgs);
                        break;
                    case "btnFind":
                        Mnu_Find_Click(Mnu_Find, eventArgs);
                        break;
                    case "btnAttachments":
                        Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                        break;
                    case "btnCut":
                        Mnu_Delete_Click(Mnu_Delete, eventArgs);
                        break;
                    case "btnCopy":
                        Mnu_Copy_Click(Mnu_Copy, eventArgs);
                        break;
                    case "btnPaste":
                        Mnu_Paste_Click(Mnu_Paste, eventArgs);
                        break;
                    case "btnPeriod":
                        Mnu_Period_Click(Mnu_Period, eventArgs);
                        break;
                    case "btnNotes":
                        Mnu_Notes_Click(Mnu_Notes, eventArgs);
                        break;
                    case "btnPrint":
                        Mnu_Print_Click(Mnu_Print, eventArgs);
                        break;
                    #endregion
                }
            }
        } // Cmd_Click

        /// <summary>
        /// Marks that the pointer is over a command button on the toolbar
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
			// While LstFcs is -1 the form knows the pointer is on the toolbar, and leaving resets
			// it to 0.
			LstFcs = -1;
        }

        /// <summary>
        /// Marks that the pointer has left a command button on the toolbar
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
			LstFcs = 0;
        }


        /// <summary>
        /// Data buttons handler for each form.  Based on the button passed in, move to a given record in the database table
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
        {
            // Before moving records, Frm_Ext_Msg is asked about any unsaved Changes. Result 2
            // stops here. Result 6 saves first and stops if Changes is still nonzero afterwards.
            // Result 7 drops the edits by clearing Changes and running the New handler.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {                
                decimal Rcd = 0m;
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case 2 :
                        return;
                    case 6 :
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                    case 7 :
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }                
                // The data buttons are disabled during the lookup so they cannot be clicked again.
                // The early returns above happen before this line, so the strip is never left
                // disabled.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    #region Data control buttons
                    case "btnFirst" :
                        Rcd = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious" :
                        // Previous and Next step from LstRcd, the record last shown in the ThsFle
                        // table.
                        Rcd = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup" :
                        // Lookup opens a search window based on Text1[0] and does not use the
                        // connection.
                        Rcd = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext" :
                        Rcd = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast" :
                        Rcd = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                    #endregion
                }
                // A result of 0 means no record was found or chosen, so the current display stays.
                // Field history view is switched off before a new record is shown.
                if (Rcd > 0m)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    this.Dsp_Rcd(connection, Rcd);
                }
            }

            // Re-enabled outside the using block, so it also runs when no record was loaded.
            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
            // Focus moves on only when the important-notes panel is not covering the form.
            if (!ImportantNotes.Visible)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			int Index = 0;
			// WndSql is cleared first so a filter left by an earlier lookup does not apply. Only
			// button index 1 has an action, which opens the grid lookup for Grid1.
			GlobalConstants.WndSql = "";
			switch (Index = Array.IndexOf(this.Btn_Gtx, eventSender))
			{
				case 1 :
                    GridManager.Grd_Wnd(Grid1, Text2, ref this.Changes);
                    break;
			}
		}


		/// <summary>
		/// Runs only when Grid1 is in picklist mode. It opens the Lookup dialog on the "tkfprt"
		/// table and then copies the chosen item into the grid through Pck_Prt using
		/// GlobalConstants.DlgTxt.
		/// </summary>
		private void Pck_Lst(Connection connection)
		{

			decimal PrtRte = 0m;
            int UseJobTax = 0;
			string SubAct = String.Empty;
			string LgrAcc = String.Empty;
			string PrtLvl = String.Empty;
			int EndLvl = 0;
			int HurCde = 0;
			int OthLvl = 0;
			int FncPrt = 0;
            int ValRsd = 0;
			int ManFlg = 0;

			if (Grid1.Picklist == true)
			{
				GlobalConstants.WndSql = "";
				GlobalConstants.WndTbl = "tkfprt";
				GlobalConstants.PckLst = -1;
				using (Lookup frmLook = new Lookup())
				{
					frmLook.ShowDialog(this);
				}
				ValRsd = 1;
				// Builds "2,prtnme,3,alpnum,4,prtunt,13,lgract,14,subact", a list that pairs each
				// number with a field name for Pck_Prt.
				PrtLvl = 2.ToString() + ",prtnme," + 3.ToString() + ",alpnum," + 4.ToString() + ",prtunt," + 13.ToString() + ",lgract," + 14.ToString() + ",subact";

                // A checked manufactured-items option is passed as -1, and an unchecked one as 0.
                ManFlg = Mnu_ManfactDetails.Checked ? -1 : 0;
			    // The vendor default account DftAcct is passed in two places, and the other
			    // options keep their zero or empty starting values.
			    GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, PrtLvl, UseJobTax, DftAcct, DftAcct, LgrAcc, LgrAcc, SubAct, FncPrt, OthLvl, HurCde, ValRsd, EndLvl, PrtRte, ManFlg, ref Changes);
				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			}
		}
		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			// Button 8 opens the phase list, which needs a job in Text1[6]. Without one, a message
			// is shown, focus moves to Text1[8] and nothing opens.
			int Index = Array.IndexOf(this.Btn_Sht, eventSender);

			if (Index == 8 && Text1[6].Text == "")
			{
				MBMessageBox.mbMsgBox("Before accessing the phase list, you need to first select a job.");
				FormManager.Frm_Set_Fcs(this.Text1[8]);
				return;
			}
			// Each button works on the Text1 box with the same index.
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(this.Btn_Sht, eventSender)], ref Changes);
		}
		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		} //Frm4_6.Btn_Sht_MouseEnter
		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		} // Frm4_6.Btn_Sht_MouseLeave
		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			// For button 8 with a job present, the lookup is filtered to that job's recnum before
			// the window opens. The window is still opened for every button.
			if (Array.IndexOf(this.Btn_Wnd, eventSender) == 8)
			{
				//If no job selected then warn and move focus
				if (Text1[6].Text == "")
				{
					MBMessageBox.mbMsgBox("Before accessing the phase list, you need to first select a job!");
					FormManager.Frm_Set_Fcs(this.Text1[8]);
				}
                    // The job is matched on recnum, since the job number is not unique in the job table.
				else
				{
					// For example, job text "105" gives the filter "recnum = 105".
					GlobalConstants.WndSql = "recnum = " + (MBString.Str_Num_Val(Text1[6].Text)).ToString();
					GlobalConstants.WndSrc = 1;
				}
			}
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(this.Btn_Wnd, eventSender)], ref Changes);
		}
		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}
		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		private void Check1_Click(Object eventSender, EventArgs eventArgs)
		{
			// Any checkbox click marks the record as having unsaved changes.
			Changes = -1;
		}



		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// A state change is handled as a click, so keyboard and code changes also set Changes.
			Check1_Click(eventSender, eventArgs);
		}

        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Frm_Cmb_Prs may change the key code. A result of 0 marks the key as handled, and
            // KeyChar is set to whatever value comes back.
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Frm4_6_Load(Object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string JobsActivatedString = String.Empty;
                string ManfactLbl = String.Empty;

                // Grid drawing is paused until setup ends, where it is turned back on.
                Grid1.Redraw = false;

                // The combo entries are "number - name" text, and the status default set in
                // GetVndDft selects from PayInvCmb[1].
                PayInvCmb[0].Items.Add("1 - Contract");
                PayInvCmb[0].Items.Add("2 - Memo");
                PayInvCmb[1].Items.Add("1 - Open");
                PayInvCmb[1].Items.Add("2 - Review");
                PayInvCmb[1].Items.Add("3 - Dispute");

                ProductEdition productEdition = GateKeeper.GetProductEdition();
                switch (productEdition)
                {
                    case ProductEdition.Standard:
                        Frame_Total.Visible = true;
                        Frame_Total_Canada.Visible = false;
                        Frame_Total_Canada.SendToBack();
                        // The grid is sized to end 6 pixels above the totals frame that is visible
                        // for this edition.
                        Grid1.Height = Frame_Total.Top - Grid1.Top - 6;
                        break;
                    case ProductEdition.Canada:
                        Frame_Total.Visible = false;
                        Frame_Total_Canada.Visible = true;
                        Frame_Total_Canada.BringToFront();
                        Grid1.Height = Frame_Total_Canada.Top - Grid1.Top - 6;

                        //move the Tax Code
                        Text1[52].Location = Text1[17].Location;

                        //move the GST textbox up one line (for Retention Rate)
                        Text1[17].Location = Text1[18].Location;

                        //move the PST (or QST) textbox up one line (for Freight amount)
                        Text1[18].Location = new Point(Text1[17].Left, Text1[7].Top);

                        //put the PST Compounded control next to Hold checkbox
                        Check1[3].Location = new Point(Text1[12].Left + 1, Text1[7].Top + 2);
                        // Puts the PST compounded checkbox into the tab order at position 10.
                        Check1[3].TabIndex = 10;

                        break;
                }                
                
                // ThsFle must be set before ConfigureToolBar and Frm_Frm_Lod, because toolbar
                // navigation and form loading use this table.
                ThsFle = "rccpay";
                //Store the form caption
                formBasicCaption = this.Text;
                this.ConfigureToolBar();
                FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
                ImportantNotes.SetFonts();
                //Set form permissions
                FrmSave = GlobalConstants.PmSave;
                // Information regarding user permission to delete needs to be stored in this variable, 
                // so that user is denied from pressing F9 (that is the shortcut to call the save method) and bypassing the delete
                // check while the form is opened.
                mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
                FrmPrd = GlobalConstants.PmPrd;
                // Initialize "Includes Manufactured Items" option.
                JobsActivatedString = "M4M6Manufact";
                // The setting key is padded to 150 characters and upper-cased to match the stored
                // dtanme value.
                JobsActivatedString = MBString.Str_Pad_Wrd(JobsActivatedString, 150, false).ToUpper(); // Convert to uppercase prior to file lookup.
                ManfactLbl = MiddleMan.GetField(connection, "MscTbl", "DtaLin", JobsActivatedString, "dtanme");
                // A missing setting counts as false.
                if (ManfactLbl == "")
                    ManfactLbl = "False";
                // The text "true" or "false" is accepted in any case, and any other value is
                // parsed as a number where nonzero means true. For example, "-1" gives checked and
                // "0" gives unchecked.
                Mnu_ManfactDetails.Checked = ManfactLbl.ToLower().Equals("true") || (!ManfactLbl.ToLower().Equals("false") && Convert.ToBoolean(System.Double.Parse(ManfactLbl)));
                // Each child cost form is given this form's handle and name before it is loaded in
                // the background, and is then given its caption.
                RcApJb.mlngParentHandle = this.Handle.ToInt32();
                RcApJb.mstrParentName = this.Name;
                // Force the form itself to load for historical reasons
                RcApJb.BackgroundLoad();
                RcApJb.Text = "Recurring Payable Invoices Job Costs";
                RcApEq.mlngParentHandle = this.Handle.ToInt32();
                RcApEq.mstrParentName = this.Name;
                // Force the form to load for historical reasons
                RcApEq.BackgroundLoad();
                RcApEq.Text = "Recurring Payable Invoices Equipment Costs";

                // If supervisor then show field and record mods
                if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
                {
                    this.Mnu_ViewRecordHistory.Enabled = false;
                    this.Mnu_ViewFieldHistory.Enabled = false;
                }
                else
                {
                    this.MainMenu1.Items.RemoveByKey("Mnu_View");
                }

                // Delete starts disabled on both the toolbar and the menu, as does the
                // this-invoice menu item.
                mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                Mnu_Delete.Enabled = false;
                Mnu_ThisInv.Enabled = false;
                // Handlers are attached starting from each top-level menu item.
                foreach (ToolStripMenuItem item in MainMenu1.Items)
                {
                    this.AddMenuItemHandlers(item);
                }

                this.SetPeriodFromDate(connection);

                Grid1.Redraw = true;
                // Gives the tax code box the form's background colour, and GetVndDft changes this
                // colour later.
                Text1[52].BackColor = this.BackColor;
                // The load steps above can mark changes, so Changes is reset to show an unedited
                // form.
                this.Changes = 0;

                // If the user is subject to Job Level security then
                // show user that the job needs to be entered.
                if (GlobalConstants.UserSubjectToJobLevelSecurity == true)
                {
                    // Users under job-level security see the job field marked as required.
                    FormManager.MakeFieldLabelRequiredAtRuntime(Text1[6]);
                }

                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    //Determine whether PST (Quebec Sales Tax) exists so that
                    //the title on the Tax frame can be changed accordingly
                    if (CanadaSalesTax.TaxSetupHasQSTPaidAccount(DatabaseConnection.singleton.Database))
                    {
                        Text1[50].UpdateDynamicLabel("GST/QST/HST", Text1[50].ForeColor);
                    }
                }

                this.StatusBar1.Items[1].Text = String.Empty;
                // The window state comes from the form's saved default.
                this.WindowState = FormManager.GetDefaultWindowState(this);
            }
        }
    } //END CLASS DEFINITION Frm4_6
} //END NAMESPACE
