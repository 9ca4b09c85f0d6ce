/*
 * Handles the menu commands, field events, drag-and-drop and attachments for a subcontract entry
 * form whose header fields sit in the Text1 control array and whose combo boxes sit in SubComb.
 * Text1[0] holds the record number and is blank for a new record; Text1[3] holds the job,
 * Text1[22] the vendor and Text1[23] the contract number, and these keys are read across the
 * handlers below. The handlers share the form's Changes flag, set to -1 to mark unsaved edits, and
 * the LstFcs flag, which the focus handlers set and Text1_Leave reads. Settings pass between
 * screens through GlobalConstants values such as TmpltFrm, DlgTxt and DlgDrl. The same record keys
 * are also passed to _dropMan, which manages attachments.
 */
using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    partial class Frm6_7_1 : VbxForm
    {
        #region Methods

        /// <summary>
        /// Builds the subcontract summary for the open record and shows it on the shared
        /// ContractSummary instance. It adds up change-line budget prices and accounts-payable
        /// invoice amounts for the contract, fills the summary fields, then relabels, hides and
        /// repositions controls. The layout and size depend on the product edition and on whether
        /// any workers compensation was found.
        /// </summary>
        public void Mnu_Summary_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // if it's restricted, just exit
            if ((eventSender as ToolStripMenuItem).Tag != null && FormManager.FormActionRestrictedSecurity((eventSender as ToolStripMenuItem).Tag.ToString()))
            {
                return;
            }
            
            decimal Gran_Val = 0;
            decimal RtnAmt = 0;
            decimal StrAmt = 0;
            decimal StdAmt = 0;
            decimal StdCap = 0;
            decimal StrChg = 0;
            decimal StdChg = 0;
            string StdSql = string.Empty;
            string AcpSql = string.Empty;
            decimal StrCap = 0;
            string CtcNum = string.Empty;
            string Fmt = string.Empty;
            // Shows thousands separators and always two decimals, so 1234567.5 is shown as
            // "1,234,567.50" and zero as "0.00".
            Fmt = "###,###,###,###,##0.00";

            Gran_Val = MBString.Str_Num_Val(Text1[0].Text); // must be opened record

            if (Gran_Val > 0)
            {
                StdAmt = MBString.Str_Num_Val(Text1[11].Text);

                // Adds up bdgprc for change lines of this subcontract with chgsts 1 whose change
                // record status is below 5. Each row's text is split by ConvertToStringArray, and
                // element 1 is the single selected field.
                StdSql = "Select sbcgln.bdgprc From sbcgln,prmchg," + "sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum " + "Where sbcgln.vndctc = " + Gran_Val.ToString() + " And " + "sbcgln.chgsts = 1 And prmchg.status < 5";
                string[] VarAry = new string[2];
                RowData Rlt_Set2 = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, StdSql);
                foreach (string TmpTxt in Rlt_Set2.GetFieldData())
                {
                    VarAry = MBString.ConvertToStringArray(TmpTxt);
                    StdChg = StdChg + MBString.Str_Num_Val(VarAry[1]);
                }

                // Runs the same query for chgsts 2 through 4. That sum goes to StrChg, which is
                // shown under the label "Open Changes", while the status 1 sum is added to the
                // contract amount.
                StdSql = "Select sbcgln.bdgprc From sbcgln,prmchg," + "sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum " + "Where sbcgln.vndctc = " + Gran_Val.ToString() + " And " + "sbcgln.chgsts Between 2 and 4 And prmchg.status < 5";
                VarAry = new string[2];
                Rlt_Set2 = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, StdSql);
                foreach (string TmpTxt in Rlt_Set2.GetFieldData())
                {
                    VarAry = MBString.ConvertToStringArray(TmpTxt);
                    StrChg = StrChg + MBString.Str_Num_Val(VarAry[1]);
                }

                // Upper-cases the contract number and passes it through Str_Pad_Wrd with width 20
                // so it can be compared with UCase$(CtcNum) in the invoice query.
                CtcNum = MBString.Str_Pad_Wrd(Text1[23].Text.ToUpper(), 20, false);
                // If the edition is neither Enterprise nor Small, listOfFields stays empty.
                string listOfFields = "";
                // Note: for accounts payable invoice, the status of 5 signifies ready to be posted.
                // this makes sense since the total retention is undetermined until everything ties out.
                if (GateKeeper.GetProductEdition() == ProductEdition.Enterprise)
                {
                    // Enterprise reads the invoice total from InvTtl and also reads CmpAmt; Small
                    // reads subttl and never uses a fifth field.
                    listOfFields = "InvTtl,Retain,AmtPad,DscTkn,CmpAmt";
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Small)
                {
                    listOfFields = "subttl,Retain,AmtPad,DscTkn,CmpAmt";
                }
                // Single quotes in the contract number are doubled so they stay inside the SQL
                // literal. Only invoices with invtyp 1 are read.
                AcpSql = "Select " + listOfFields + " From AcpInv Where UCase$(CtcNum) = '" + CtcNum.Replace("'", "''") + " ' And Status < 5 and invtyp = 1";
                VarAry = new string[6];
                // Holds the CmpAmt total, which is only gathered for Enterprise. It is added to
                // the invoiced amount after the loop, and when it is nonzero it also triggers the
                // asterisk note further down.
                decimal added_workerscomp = 0;
                RowData Rlt_Set3 = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, AcpSql);
                foreach (string TmpTxt in Rlt_Set3.GetFieldData())
                {
                    // Element indexes 1 to 5 follow the order of listOfFields: 1 is the invoice
                    // total, 2 Retain, 3 AmtPad, 4 DscTkn and 5 CmpAmt.
                    VarAry = MBString.ConvertToStringArray(TmpTxt);
                    if (GateKeeper.GetProductEdition() == ProductEdition.Enterprise)
                    {
                        added_workerscomp += MBString.Str_Num_Val(VarAry[5]);
                    }
                    StrAmt = StrAmt + MBString.Str_Num_Val(VarAry[1]);
                    StrCap = StrCap + MBString.Str_Num_Val(VarAry[2]);
                    // The unpaid part of one invoice is the total minus the amount paid minus the
                    // discount taken. For example, 1000 - 600 - 20 adds 380 to StdCap, which is
                    // shown as "Balance Due".
                    RtnAmt = MBString.Str_Num_Val(VarAry[1]) - MBString.Str_Num_Val(VarAry[3]) - MBString.Str_Num_Val(VarAry[4]);
                    StdCap = StdCap + RtnAmt;
                }
                // Folding workers compensation in here means the invoiced figure, the percent and
                // the remaining amount below all include it.
                StrAmt += added_workerscomp;


                // Every property set from here on is written to the shared DefInstance, so this
                // method sets each relabelled or hidden control itself.
                ContractSummary.DefInstance.Text = "Subcontract Summary";

                // Text1[0] through [5] hold the original amount, approved changes, revised amount,
                // invoiced amount, percent invoiced and amount remaining.
                ContractSummary.DefInstance.Text1[0].Text = StdAmt.ToString(Fmt);
                ContractSummary.DefInstance.Text1[1].Text = StdChg.ToString(Fmt);
                ContractSummary.DefInstance.Text1[2].Text = (StdChg + StdAmt).ToString(Fmt);
                ContractSummary.DefInstance.Text1[3].Text = StrAmt.ToString(Fmt);
                // Guards against dividing by zero. For example, 10000 original plus 2000 changes
                // with 3000 invoiced shows 25.00 percent and 9000.00 remaining.
                if (StdChg + StdAmt != 0)
                {
                    ContractSummary.DefInstance.Text1[4].Text = ((StrAmt / (StdChg + StdAmt)) * 100).ToString(Fmt);
                }
                else
                {
                    ContractSummary.DefInstance.Text1[4].Text = MBString.Str_Num_Val("0").ToString(Fmt);
                }
                ContractSummary.DefInstance.Text1[5].Text = (StdAmt + StdChg - StrAmt).ToString(Fmt);

                ContractSummary.DefInstance.Text1[6].Text = StrChg.ToString(Fmt);
                ContractSummary.DefInstance.Text1[7].Text = StdCap.ToString(Fmt);
                ContractSummary.DefInstance.Text1[8].Text = StrCap.ToString(Fmt);

                // The summary form is reused for this view, so rows 6 to 8 get subcontract
                // captions and are made read-only.
                ContractSummary.DefInstance.Label1[6].Text = "Open Changes";
                ContractSummary.DefInstance.Label1[7].Text = "Balance Due";
                ContractSummary.DefInstance.Label1[8].Text = "Retention";

                // Hides the PctCtc entries, group boxes, calculate button and Command1[1], which
                // this view does not use.
                ContractSummary.DefInstance.PctCtc[1].Visible = false;
                ContractSummary.DefInstance.PctCtc[2].Visible = false;
                ContractSummary.DefInstance.Text1[6].Enabled = false;
                ContractSummary.DefInstance.Text1[7].Enabled = false;
                ContractSummary.DefInstance.Text1[8].Enabled = false;

                ContractSummary.DefInstance.groupBox1.Visible = false;
                ContractSummary.DefInstance.groupBox2.Visible = false;
                ContractSummary.DefInstance.btnCalculate.Visible = false;

                ContractSummary.DefInstance.Command1[1].Visible = false;
                ContractSummary.DefInstance.Command1[2].Text = "Close";

                // For Small, the balance and retention rows are hidden. The close button goes
                // below Text1[6], using Text1[0].Top as the gap, and its right edge lines up with
                // that box plus one pixel.
                if (GateKeeper.GetProductEdition() == ProductEdition.Small)
                {
                    // Get rid of retainage information for Small Business users.
                    ContractSummary.DefInstance.Label1[8].Visible = false;
                    ContractSummary.DefInstance.Text1[8].Visible = false;

                    ContractSummary.DefInstance.Text1[7].Visible = false;
                    ContractSummary.DefInstance.Label1[7].Visible = false;

                    // Move the close button up to where the retention information would have been.
                    ContractSummary.DefInstance.Command1[2].Top = ContractSummary.DefInstance.Text1[6].Top + ContractSummary.DefInstance.Text1[6].Height +
                                                                    ContractSummary.DefInstance.Text1[0].Top;

                    // Set the left edge of the close button to the same position as the one on the screen.
                    ContractSummary.DefInstance.Command1[2].Left = ContractSummary.DefInstance.Text1[6].Left + ContractSummary.DefInstance.Text1[6].Width -
                                                                    ContractSummary.DefInstance.Command1[2].Width + 1;
                }
                else
                {
                    // For other editions, the close button goes below the retention box Text1[8],
                    // with the same gap and right-edge alignment.
                    ContractSummary.DefInstance.Command1[2].Top = ContractSummary.DefInstance.Text1[8].Top +
                                                                  ContractSummary.DefInstance.Text1[8].Height +
                                                                  ContractSummary.DefInstance.Text1[0].Top;
                    ContractSummary.DefInstance.Command1[2].Left = ContractSummary.DefInstance.Text1[8].Left +
                                                                    ContractSummary.DefInstance.Text1[8].Width -
                                                                    ContractSummary.DefInstance.Command1[2].Width + 1;
                }
                //If workers compensation is > 0.  Show the "Net summary includes workers compensation label.
                if (added_workerscomp != 0)
                {
                    ContractSummary.DefInstance.Label1[3].Text = ContractSummary.DefInstance.Label1[3].Text + " *";
                    ContractSummary.DefInstance.lblInvoiceTotalIncludesWorkComp.Left = ContractSummary.DefInstance.btnHelp.Left;
                    // Centres the note label vertically on the close button. For example, a
                    // 23-pixel button and a 13-pixel label put the label 5 pixels below the
                    // button's top.
                    ContractSummary.DefInstance.lblInvoiceTotalIncludesWorkComp.Top = ContractSummary.DefInstance.Command1[2].Top +
                                                                                      (ContractSummary.DefInstance.Command1[2].Height -
                                                                                       ContractSummary.DefInstance.lblInvoiceTotalIncludesWorkComp
                                                                                           .Height) / 2;
                    ContractSummary.DefInstance.lblInvoiceTotalIncludesWorkComp.Visible = true;
                }
                //Resize the screen with the end values in place.
                ContractSummary.DefInstance.Width = ContractSummary.DefInstance.Command1[2].Left + ContractSummary.DefInstance.Command1[2].Width +
                                                    ContractSummary.DefInstance.formMargin;
                // The height is the non-client border (Height minus client height), plus the
                // bottom of the close button, plus half a button height as bottom margin.
                ContractSummary.DefInstance.Height = (ContractSummary.DefInstance.Height - ContractSummary.DefInstance.ClientRectangle.Height) +
                                                        (ContractSummary.DefInstance.Command1[2].Top + ContractSummary.DefInstance.Command1[2].Height) +
                                                        (ContractSummary.DefInstance.Command1[2].Height / 2);

                // Clears the help button and help context on the shared instance before it is
                // shown.
                ContractSummary.DefInstance.btnHelp.Visible = false;
                ContractSummary.DefInstance.HelpContextID = 0;

                FormManager.Frm_Shw_Frm(ContractSummary.DefInstance, 1);
            }
            else
            {
                // Reached when Text1[0] parses to zero or less, such as for a blank or unsaved
                // record.
                MBMessageBox.mbMsgBox("No contract record found!");
            }
        }



        /// <summary>
        /// Shows the template picker for this form's code "M6M7M1". A non-empty DlgTxt read right
        /// after the dialog call is treated as the chosen template. That template is loaded into
        /// the form, then vendor defaults, totals, vendor certificate warnings and the attachment
        /// owner are refreshed using one connection.
        /// </summary>
        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GlobalConstants.TmpltFrm = "M6M7M1";
                FormManager.Frm_Shw_Frm(Common.Templates.DefInstance, 1);		// no menus

                if (GlobalConstants.DlgTxt != "")
                {
                    // Changes is passed by reference so loading the template can mark the record
                    // as edited.
                    FormManager.Frm_Lod_Tmp(this, "M6M7M1", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                    DisplayImportantNote("");
                    if (_udfMan.IsBoltedEntryScreen
                        && _udfMan.UDFData.Count > 0)
                    {
                        ShowCustomFieldsScreen(true, false);
                    }
                    Get_Vnd_Dft(conn);
                    Clc_Ttl();
                    // Text1[22] is the vendor key and Text1[3] the job key, the same pair that
                    // Text1_Leave uses for this warning.
                    var outstandingFootnoteText = VendorCertificates.GetMessageForExpiredVendorCertificates(conn, MBString.Str_Num_Val(Text1[22].Text), MBString.Str_Num_Val(Text1[3].Text),
                        false, true, false, GlobalConstants.FormFont);
                    if (outstandingFootnoteText.Length > 0)
                    {
                        MBMessageBox.mbMsgBox(outstandingFootnoteText);
                    }

                    // Points the attachment manager at the job, record number and contract number
                    // now on the form.
                    _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[23].Text.Trim());
                }

                // Disables the template menu when NumTmpl reports no templates.
                if (GlobalConstants.NumTmpl == 0)
                {
                    Mnu_Template.Enabled = false;
                }
            }
        }

        /// <summary>
        /// When the grid cell editor Text2 has focus, the undo is handed to GridManager. Otherwise
        /// Ctrl+Z is sent to the active control.
        /// </summary>
        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);

				return;
			}
			SendKeys.Send("^Z");
		}

        #endregion

        #region Events

        private void SubComb_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // -1 is the value this form stores in Changes to mark the record as edited.
            Changes = -1;
        }

        private void SubComb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Treats a change of selection the same as a click, so either one marks the record as
            // changed.
            SubComb_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// In field-history mode, F12 on a combo that has history opens that history, and every key
        /// is swallowed. In security mode, only F7 (the popup menu) passes. Otherwise the key goes
        /// to Frm_Cmb_Dwn, and in security mode the indicator is then refreshed.
        /// </summary>
        private void SubComb_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var triggerField = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, triggerField.DataField, "Subcontract", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity)
            {
                // If IsShowingSecurity is true then only some commands should be permitted:
                // F7 - popup menu command
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }

            // Finds which element of the SubComb control array raised the event.
            var iIndex = Array.IndexOf(SubComb, eventSender);
            FormManager.Frm_Cmb_Dwn(SubComb[iIndex], ref KeyCode);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(SubComb[iIndex]);
            }
        }

        private void SubComb_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAsc = eventArgs.KeyChar;

            // Frm_Cmb_Prs may rewrite the key code. A result of 0 marks the key as handled, and
            // the rewritten value is written back as the character.
            FormManager.Frm_Cmb_Prs(ref KeyAsc);
            if (KeyAsc == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = System.Convert.ToChar(KeyAsc);
        }

        private void SubComb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(SubComb[Array.IndexOf(SubComb, eventSender)]);
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            int iIndex = 0;

            // Runs only on an editable field (Window back colour) of a new record, which has a
            // blank Text1[0].
            if ((Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(System.Drawing.SystemColors.Window)) && Text1[0].Text.Trim() == "")
            {

                iIndex = Array.IndexOf(Text1, eventSender);

                // Entering field 20 while it is blank and a job is set fills it with slstax from
                // the actrec row whose recnum is the job. A non-blank result marks the record as
                // changed.
                if (iIndex == 20 && Text1[20].Text == "" && Text1[3].Text != "")
                {
                    using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Text1[20].Text = MiddleMan.GetField(conn, "actrec", "slstax", MBString.Str_Num_Val(Text1[3].Text).ToString(), "recnum");

                        if (Text1[20].Text.Trim() != "")
                        {
                            Changes = -1;
                        }
                    }
                }

            }

            // Resets LstFcs to 0 so the next Leave runs its checks, because Text1_Leave skips one
            // pass when LstFcs is -1.
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData divided by 65536 moves the modifier bits down, giving 1 for Shift, 2 for
            // Control and 4 for Alt. For example, Ctrl+A gives 0x20041 / 65536 = 2.
            var Shift = (int)eventArgs.KeyData / 65536;
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var triggerField = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, triggerField.DataField, "Subcontract", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity)
            {
                // If IsShowingSecurity is true then only some commands should be permitted:
                // F7 - popup menu command
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }

            LstFcs = 0;
            // Passes ThsFle-prefixed phsnum and jobnum field names, along with "job", to
            // Frm_Key_Dwn; Changes may be updated by reference.
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }


        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAsc = eventArgs.KeyChar;

            // A key code of 0 returned from Frm_Txt_Lng suppresses the keystroke.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAsc, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAsc == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = System.Convert.ToChar(KeyAsc);
        }

        /// <summary>
        /// Leaving the record-number field with a positive number loads that record. Other fields
        /// skip one pass when LstFcs is -1. Otherwise the field's leave handling runs, and on a new
        /// record, leaving the job or vendor field triggers the reminders and defaults below.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Chk_Dpd = String.Empty;
                string Vnd_Dft = String.Empty;
                string Sql_Stm = String.Empty;
                var sbSql = new System.Text.StringBuilder("");
                string TmpTxt = String.Empty;
                string Frm_Nme = String.Empty;
                int iIndex = 0;
                decimal Gran_Val = 0;

                if (Array.IndexOf(Text1, eventSender) == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0)
                {
                    Gran_Val = MBString.Str_Num_Val(Text1[0].Text);
                    Dsp_Rcd(conn, Gran_Val);
                }
                else
                {
                    if (LstFcs == -1)
                    {
                        LstFcs = 0;
                    }
                    else if (LstFcs == 0)
                    {
                        // Compares window captions, so when focus has moved to another window,
                        // this step and the later job and vendor checks are skipped.
                        if (Form.ActiveForm != null && Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                        {
                            if (Array.IndexOf(Text1, eventSender) == 8)
                            {
                                // MRU job
                                GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
                            }
                        }

                        // The returned index is not read afterwards.
                        iIndex = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                        decimal jobKey = MBString.Str_Num_Val(Text1[3].Text);
                        decimal vendorKey = MBString.Str_Num_Val(Text1[22].Text);

                        if (Form.ActiveForm != null && Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                        {
                            if (Array.IndexOf(Text1, eventSender) == 3 && jobKey > 0 && Text1[0].Text.Trim().Length == 0)
                            {
                                int jobSystemStatus = JobWarnings.GetJobSystemStatus(conn, MBString.Str_Num_Val(Text1[3].Text));

                                if (jobSystemStatus == (int)JobStatus.Complete || jobSystemStatus == (int)JobStatus.Closed)
                                {
                                    MBMessageBox.mbMsgBox("Reminder: This job has a completed or closed system status.");
                                    // Records that the closed-job reminder has already been shown.
                                    mblnDisplayedClosedJobReminder = true;
                                }
                            }
                            else if (Array.IndexOf(Text1, eventSender) == 22 && vendorKey > 0 && Text1[0].Text.Trim() == "")
                            {
                                string outstandingFootnoteText = VendorCertificates.GetMessageForExpiredVendorCertificates(conn, vendorKey, jobKey,
                                    false, true, false, GlobalConstants.FormFont);
                                if (outstandingFootnoteText.Length > 0)
                                {
                                    MBMessageBox.mbMsgBox(outstandingFootnoteText);
                                }

                                // Vendor defaults fill SubComb[2] and Text1[7] only when the
                                // record is new and the target is still blank, so values the user
                                // typed are kept.
                                Get_Vnd_Dft(conn, out Chk_Dpd, out Vnd_Dft);
                                if (Chk_Dpd != "" && Text1[0].Text == "")
                                {
                                    ListBoxManager.Lst_Dft_Cmb(1, SubComb[2], Chk_Dpd);
                                }
                                if (Vnd_Dft != "" && Text1[7].Text == "")
                                {
                                    Text1[7].Text = Vnd_Dft;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text2 is the floating cell editor for Grid1, and each of its events is handed to
        /// GridManager.
        /// </summary>
        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            var Shift = (int)eventArgs.KeyData / 65536;
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(conn, Grid1, Text2, ref Changes, ref KeyAscii);

                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
            }
        }

        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Commits the cell through Grid1_LeaveCell only while this form is the active window.
            // The editor is then hidden in every case.
            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // Dividing by 1048576 maps MouseButtons.Left, Right and Middle to 1, 2 and 4.
            int Button = (int)eventArgs.Button / 1048576;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
        }

        /// <summary>
        /// On first show, compacts the layout and sets the title. If a drill-down record number is
        /// waiting in DlgDrl, it loads that record and clears DlgDrl so it is not loaded again. If
        /// GblnDlgDrlNew is set, it clears the flag and starts a new record. It then fills the
        /// attachment manager for the current keys.
        /// </summary>
        private void Frm6_7_1_Shown(Object sender, System.EventArgs e)
        {
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                CompressTheForm();
                this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
                _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;
                if (_udfMan.IsBoltedEntryScreen
                    && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, true);
                }
				// Builds the template menu for this form's code.
				FormManager.Frm_Tmp_Mnu(this, "M6M7M1");
                if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
                {
                    Dsp_Rcd(conn, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                    GlobalConstants.DlgDrl = "";
                    OnlFrm = -1;
                }

                if (GlobalConstants.GblnDlgDrlNew)
                {
                    GlobalConstants.GblnDlgDrlNew = false;
                    New_Rcd(conn);
                }

                _dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[3].Text),
                                  ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[23].Text.Trim(), "");
            }
        }

    #endregion

        #region Drag Drop events
        private void Frm6_7_1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {

            // Only a successful store of the dropped files updates the attachment button and marks
            // the record as changed.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }
        
        private void Frm6_7_1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }
        #endregion

        /// <summary>
        /// Points the attachment manager at the current record before showing the attachments
        /// dialog. Afterwards, changes made there mark the record as changed, and the button shows
        /// attachments only when undeleted items remain.
        /// </summary>
        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool hasAttach = false;            
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[23].Text.Trim());
            Common.Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);
            
            if (_dropMan.Changes == true)
            {
                Changes = -1;
            }

            if (_dropMan.HasUndeletedItems())
            {
                hasAttach = true;
            }
            FormManager.Frm_Load_Attachment_Button(hasAttach, this);
        }
    }
}
