/*
 * Handles the subcontract side of an accounts-payable invoice form. It routes the Text2 cell
 * editor's events into GridManager for Grid1, opens a part picklist, and prepares the form when it
 * is first shown. It also handles attachment drag and drop, updates subcontract line billed and
 * remaining amounts when saving or voiding, copies qualifying subcontract lines into the PayCst
 * job-cost grid, and shows the user-defined field and posted-invoice unlock prompts. Grid1 rows
 * start at 1, and these columns carry meaning: 5 is quantity, 7 is amount, 12 is tax, 14 is the
 * ledger account record and 26 is the subcontract line reference. Setting Changes to -1 marks the
 * form as changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using Microsoft.VisualBasic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_2 : VbxForm
    {
        #region Check for Expired Vendor Certificates
        /// <summary>
        /// Builds a certificate warning for the vendor in Text1[5], passing the Text1[6] value as
        /// the year argument, and shows a message box only when the returned message is not empty.
        /// </summary>
        private void CheckForExpiredVendorCertificates(Connection connection, bool getJobOnlyCerts)
        {
            decimal vendorNumber;
            decimal invoicePostingYear;
            string certificatesAboutToExpire;

            vendorNumber = MBString.Str_Num_Val(Text1[5].Text);
            invoicePostingYear = MBString.Str_Num_Val(Text1[6].Text);

            certificatesAboutToExpire = ZalriRix.BusinessLogic.VendorCertificates.GetMessageForExpiredVendorCertificates(
                connection, vendorNumber, invoicePostingYear, getJobOnlyCerts, true, false, GlobalConstants.FormFont);

            // An empty string means no certificate needs attention, so no box appears.
            if (certificatesAboutToExpire.Length > 0)
            {
                MBMessageBox.mbMsgBox(certificatesAboutToExpire);
            }
        }
        #endregion


        #region Text2 Events
        /// <summary>
        /// Passes every edit in the Text2 editor through to GridManager.Grd_Tbc so Grid1 and the
        /// editor stay in step.
        /// </summary>
        private void Text2_TextChanged(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        /// <summary>
        /// F8 opens the picklist only when the grid selection is a single cell, meaning Col equals
        /// ColSel and Row equals RowSel. Any other key, or F8 over a range of cells, goes to
        /// Grt_Dwn, which can set Changes through its ref argument.
        /// </summary>
        private void Text2_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (KeyCode == (int)Keys.F8 && (Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel))
            {
                // The connection exists only for the picklist call and is disposed right after it.
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
            }
            else
            {
                GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
            }
        }

        private void Text2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                // Grd_Prt can rewrite KeyAscii through its ref argument; a result of 0 means the
                // keystroke must be swallowed.
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                // Writing KeyChar back applies any replacement character chosen by Grd_Prt. When
                // the key was swallowed this becomes the null character.
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        private void Text2_Leave(object eventSender, EventArgs eventArgs)
        {
            // The leave-cell handlers run only while this form is the active form, checked by
            // comparing captions. If another window has taken activation, they are skipped.
            // LeaveCellSpecial runs before LeaveCell.
            if (Form.ActiveForm != null && Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCellSpecial(Grid1, eventArgs);
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            // Hands the editor's state back to the grid before the editor is hidden.
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(object eventSender, MouseEventArgs eventArgs)
        {
            // WinForms button values are multiples of 0x100000 (Left 0x100000, Right 0x200000,
            // Middle 0x400000), so dividing gives 1, 2 or 4 for the handler.
            int Button = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }
        #endregion

        #region Subcon Controls
        /// <summary>
        /// Does nothing unless Grid1 is in picklist mode. Otherwise it sets the lookup globals,
        /// shows the Lookup dialog modally, and then hands the selected text in
        /// GlobalConstants.DlgTxt to GridManager.Pck_Prt to fill the row.
        /// </summary>
        private void Pck_Lst(NorveTor.SQL.Connection connection)
        {
            decimal LinCnt;
            LinCnt = (decimal)0.0;

            int Chk_Num = 0;
            int Chk_Wgt = 0;
            int Chk_Qty = 0;
            int Chk_Prt = 0;
            string Ret_Str = string.Empty;
            int Chk_Grp2 = 0;
            int Chk_Grp = 0;
            string Fld_Num = string.Empty;
            int Col_Num = 0;
            {
                if (Grid1.Picklist)
                {
                    // These globals are assigned before the dialog opens: an empty SQL string, the
                    // table name "tkfprt" and a PckLst value of -1.
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndTbl = "tkfprt";
                    GlobalConstants.PckLst = -1;
                    using (Lookup lookup = new Lookup()) {
                        lookup.ShowDialog(this);
                    }
                    Col_Num = 1;
                    // Produces "2,prtnme,3,alpnum,4,prtunt", a comma-separated list of alternating
                    // numbers and field names passed to Pck_Prt.
                    Fld_Num = (2).ToString() + ",prtnme," + (3).ToString() + ",alpnum," + (4).ToString() + ",prtunt";
                    // -1 when the manufacturing details menu item is checked, otherwise 0; every
                    // other flag passed below stays at 0.
                    Chk_Wgt = Mnu_ManfactDetails.Checked ? -1 : 0;
                    GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, Fld_Num, Chk_Grp2, DftAcct, DftAcct, DftSubAcct, DftSubAcct, Ret_Str, Chk_Grp, Chk_Prt, Chk_Qty, Col_Num, Chk_Num, LinCnt, Chk_Wgt, ref Changes);
                    // Moves the editor and button to the grid's new position after the row is
                    // filled.
                    GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
                }
            }
        }
        #endregion


        /// <summary>
        /// Runs once the form is visible. It compresses the layout, builds the title from the
        /// caption and current width, and opens the bolted user-defined fields screen without
        /// taking focus when data is already loaded.
        /// </summary>
        private void Frm4_2_Shown(object eventSender, EventArgs eventArgs)
        {
            CompressTheForm();
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);

            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Applies the "M4M2" menu template before any record is loaded.
                FormManager.Frm_Tmp_Mnu(this, "M4M2");
                // A positive number in DlgDrl asks for that record to be displayed. DlgDrl is
                // cleared afterwards so the request is handled only once.
                if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > decimal.Zero)
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                    GlobalConstants.DlgDrl = "";
                }
                // The flag is cleared before New_Rcd runs. If DlgDrl was also set, the new record
                // follows the displayed one.
                if (GlobalConstants.GblnDlgDrlNew)
                {
                    GlobalConstants.GblnDlgDrlNew = false;
                    New_Rcd(connection);
                }


                // Loads attachments for this invoice, keyed by vendor number (Text1[5]), record
                // number (Text1[0]) and the trimmed Text1[1], under the "AP Invoices" label.
                _dropMan.Populate("actpay", MBString.Str_Num_Val(Text1[5].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim(), "AP Invoices");

            }
        }

        /// <summary>
        /// LstFcs is -1 while the mouse is over a command button and goes back to 0 when it leaves.
        /// </summary>
        private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

    //Support Attachment Drag/Drop
        #region Attachments
        private void Frm4_2_DragEnter(object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Frm4_2_DragDrop(object sender, DragEventArgs e)
        {
            // Only a successful store shows the attachment button and marks the form as changed.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        /// <summary>
        /// Opens the attachments window for the current vendor and record, then reconciles the form
        /// state once Frm_Shw_Frm returns.
        /// </summary>
        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool mustDisplayAttachmentButton = false;

            // Refreshes the owner keys first so the window works with the record currently shown,
            // not the one loaded at Shown.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[5].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance);

            if (_dropMan.Changes)
            {
                Changes = -1;
            }
            // The attachment button is displayed only while at least one undeleted item remains;
            // otherwise false is passed and it is hidden.
            if (_dropMan.HasUndeletedItems())
            {
                mustDisplayAttachmentButton = true;
            }

            FormManager.Frm_Load_Attachment_Button(mustDisplayAttachmentButton, this);
        }
        #endregion
        /// <summary>
        /// Updates the billed and remain amounts of each referenced subcontract line inside the
        /// caller's transaction, then rewrites the subcontract header totals. intFunction scales
        /// every amount. For example, with contract 10000, billed 4000 and a line of 1500,
        /// intFunction 1 gives billed 5500 and remain 4500, while -1 gives billed 2500 and remain
        /// 7500.
        /// </summary>
        private void SaveSubconLines(NorveTor.SQL.Transaction transaction, int intFunction)
        {
            int Grd_Lst = 0;
            int Ln_Idx = 0;
            string LinDrn = string.Empty;
            string Lin_Ref = string.Empty;
            decimal Ctc_Num;
            {
                Ctc_Num = (decimal)0.0;
                decimal Rce_Idx;
                {
                    Rce_Idx = (decimal)0.0;
                    decimal Old_Vle;
                    {
                        Old_Vle = (decimal)0.0;
                        decimal Tmp_Inv;
                        {
                            Tmp_Inv = (decimal)0.0;
                            decimal Rce_Stp;
                            {
                                Rce_Stp = (decimal)0.0;
                                decimal New_Vle;
                                {
                                    New_Vle = (decimal)0.0;
                                    decimal Tmp_Ttl;
                                    {
                                        Tmp_Ttl = (decimal)0.0;
                                        decimal Tmp_Bln;
                                        {
                                            Tmp_Bln = (decimal)0.0;


                                            string Fld_Nme = string.Empty;
                                            string Fld_Val = string.Empty;
                                            string Sql_Cmd = string.Empty;
                                            string[] Bln_Srt = new string[3];
                                            string Cmd_Str = string.Empty;

                                            // When voiding (intFunction -1 with an invoice to
                                            // void), the contract number comes from that invoice;
                                            // otherwise it comes from Text1[4]. In both cases it
                                            // is cut to 20 characters and uppercased.
                                            if (_payableInvoiceToVoid != null && intFunction == -1)
                                            {
                                                Cmd_Str = _payableInvoiceToVoid.ContractNumber.Substring(0, Math.Min(_payableInvoiceToVoid.ContractNumber.Length, 20)).ToUpper();
                                            }
                                            else
                                            {
                                                Cmd_Str = Text1[4].Text.Trim().Substring(0, Math.Min(Text1[4].Text.Trim().Length, 20)).ToUpper();
                                            }

                                            // Pads the key to 20 characters so it matches the
                                            // stored ctcnum format.
                                            Cmd_Str = MBString.Str_Pad_Wrd(Cmd_Str, 20, false);

                                            // Gets the subcontract's recnum whose ctcnum matches
                                            // the padded contract number.
                                            Ctc_Num = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "subcon", "recnum", Cmd_Str, "ctcnum"));
                                            // Line and header updates run only when that record
                                            // number is greater than the ctcrec value read from
                                            // dbprps.
                                            if (Ctc_Num > MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "ctcrec", "", "")))
                                            {
                                                if (_payableInvoiceToVoid != null && intFunction == -1)
                                                {
                                                    if (_payableInvoiceToVoid.RecordNumber > 0)
                                                    {
                                                        // Lines without a reference, and the "USETAX" marker
                                                        // line, have no subcontract line to update.
                                                        foreach (PayableInvoice.InvoiceLine invoiceLine in _payableInvoiceToVoid.InvoiceLines.Where(invoiceLine => invoiceLine.LineReferenceGUID.Length > 0 && (invoiceLine.LineReferenceGUID != "USETAX")))
                                                        {
                                                            // Returns cntrct, billed and remain as one
                                                            // tab-separated string. Each Str_Nxt_Str call takes
                                                            // the first field and removes it through the ref
                                                            // argument, so the three calls read the fields in
                                                            // order.
                                                            LinDrn = MiddleMan.GetField(transaction, "sbcnln", "cntrct,billed,remain", invoiceLine.LineReferenceGUID, "linref");
                                                            Old_Vle = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LinDrn, "\t"));
                                                            Rce_Idx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LinDrn, "\t"));
                                                            Rce_Stp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LinDrn, "\t"));
                                                            New_Vle = Rce_Idx + (invoiceLine.ExtendedTotal * intFunction);
                                                            // The new remaining amount is contract minus the new
                                                            // billed amount.
                                                            Tmp_Inv = Old_Vle - New_Vle;
                                                            Fld_Nme = "billed\tremain";
                                                            Fld_Val = New_Vle + "\t" + Tmp_Inv;
                                                            MiddleMan.IsUpdatedField(transaction, "sbcnln", Fld_Nme, Fld_Val, invoiceLine.LineReferenceGUID, "linref");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Non-void path: takes each grid row's reference
                                                    // from column 26 and its amount from column 7, in
                                                    // place of the voided invoice's line data.
                                                    Grd_Lst = GridManager.Fnd_Lst(Grid1);
                                                    Ln_Idx = 1;
                                                    for (; Ln_Idx <= Grd_Lst; Ln_Idx++)
                                                    {
                                                        Lin_Ref = Grid1.get_TextMatrix(Ln_Idx, 26);
                                                        if (Lin_Ref.Length > 0 && Lin_Ref != "USETAX")
                                                        {
                                                            LinDrn = MiddleMan.GetField(transaction, "sbcnln", "cntrct,billed,remain", Lin_Ref, "linref");
                                                            Old_Vle = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LinDrn, "\t"));
                                                            Rce_Idx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LinDrn, "\t"));
                                                            Rce_Stp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LinDrn, "\t"));
                                                            New_Vle = Rce_Idx + MBString.Str_Num_Val(Grid1.get_TextMatrix(Ln_Idx, 7)) * intFunction;
                                                            Tmp_Inv = Old_Vle - New_Vle;
                                                            Fld_Nme = "billed\tremain";
                                                            Fld_Val = New_Vle + "\t" + Tmp_Inv;
                                                            MiddleMan.IsUpdatedField(transaction, "sbcnln", Fld_Nme, Fld_Val, Lin_Ref, "linref");
                                                        }
                                                    }
                                                }

                                                Sql_Cmd = "billed,remain";

                                                // Runs after every line update in the same
                                                // transaction, so the sums below include the new
                                                // values.
                                                Cmd_Str = "Select " + Sql_Cmd + " from sbcnln where recnum = " + Ctc_Num;
                                                RowData dataBlob = MiddleMan.ReadData(transaction, Cmd_Str); 
                                                List<string> dataList = dataBlob.GetFieldData();
                                                foreach (string row in dataList)
                                                {
                                                    Bln_Srt = row.ConvertToStringArray();
                                                    // Array positions 1 and 2 of each row are summed.
                                                    // Both totals start at zero, so if no rows come
                                                    // back, zeros are written.
                                                    Tmp_Ttl += MBString.Str_Num_Val(Bln_Srt[1]);
                                                    Tmp_Bln += MBString.Str_Num_Val(Bln_Srt[2]);
                                                }

                                                Fld_Nme = "invttl\tbalttl";
                                                Fld_Val = Tmp_Ttl + "\t" + Tmp_Bln;
                                                // Stores the sums in the subcontract header's invttl
                                                // and balttl, keyed by the record number found
                                                // above.
                                                MiddleMan.IsUpdatedField(transaction, "subcon", Fld_Nme, Fld_Val, Convert.ToString(Ctc_Num), "recnum");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the PayCst job-cost grid from Grid1. Only rows with a nonzero cost whose
        /// account type is 3 or 13 count toward the ledger total. Of those, only rows linked to a
        /// subcontract line (column 26, not "USETAX") become cost rows and count toward the cost
        /// total.
        /// </summary>
        private void AutoCost_Subcontract()
        {
            //This routine puts subcontract lines into the job cost part of the AP screen

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Ln_Idx = 0;
                int Grd_Lst = 0;
                decimal celCmt;
                {
                    celCmt = (decimal)0.0;
                    decimal celExt;
                    {
                        celExt = (decimal)0.0;
                        int celLct = 0;
                        int celAct = 0;
                        {
                            string Es_Rce = string.Empty;
                            string Ds_Rce = string.Empty;
                            decimal Cs_Rce;
                            {
                                Cs_Rce = (decimal)0.0;
                                string LnmGdm = string.Empty;
                                decimal Msm_Ttl;
                                {
                                    Msm_Ttl = (decimal)0.0;
                                    decimal Ost_Ttl;
                                    {
                                        Ost_Ttl = (decimal)0.0;
                                        string sCct_Cde = string.Empty;
                                        string sChs_Num = string.Empty;
                                        string sCst_Cde = string.Empty;
                                        string sCst_Typ = string.Empty;
                                        string sDcn_Rce = string.Empty;
                                        string sPo_Num = string.Empty;
                                        string sJob_Num = string.Empty;


                                        // Without a job in Text1[6], the user is warned, focus
                                        // moves to that box, and PayCst is left untouched.
                                        if (Text1[6].Text.Length == 0)
                                        {
                                            MBMessageBox.mbMsgBox("Unable to automatically job cost invoice. Job not found.");
                                            FormManager.Frm_Set_Fcs(Text1[6]);
                                            return;
                                        }
                                        sJob_Num = Text1[6].Text;
                                        sPo_Num = Text1[8].Text;
                                        Grd_Lst = GridManager.Fnd_Lst(Grid1);
                                        Ln_Idx = 1;
                                        for (; Ln_Idx <= Grd_Lst; Ln_Idx++)
                                        {
                                            //Calculate extended cost of the postable lines for this invoice.
                                            if (GateKeeper.GetProductEdition() == ProductEdition.Commercial)
                                            {
                                                // Commercial edition: the cost is the column 7
                                                // amount alone.
                                                celCmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ln_Idx, 7));
                                            }
                                            else if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                                            {
                                                //If codtyp has a QST paid account, we want the extended cost without tax (it is a real cost) else if it is a expense or job, you should include the tax as part of the cost (we do not claim the ITC on this.)
                                                var hasQstPaidAccount = CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, (int)MBString.Str_Num_Val(Text1[60].Text));
                                                if (hasQstPaidAccount == true)
                                                {
                                                    celCmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ln_Idx, 7));
                                                }
                                                else
                                                {
                                                    // The tax in column 12 is added to the cost, so 100
                                                    // with 15 tax costs 115.
                                                    celCmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ln_Idx, 7)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(Ln_Idx, 12));
                                                }
                                            }

                                            if (celCmt != decimal.Zero)
                                            {
                                                // Column 14 holds the ledger account's record
                                                // number, and it is used as the key into lgract.
                                                celExt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ln_Idx, 14));
                                                if (celExt > decimal.Zero)
                                                {
                                                    celAct = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", celExt.ToString(), "recnum"));
                                                    if (celAct == 3 || celAct == 13)
                                                    {
                                                        Es_Rce = Grid1.get_TextMatrix(Ln_Idx, 26);
                                                        if (Es_Rce.Length > 0 && Es_Rce != "USETAX")
                                                        {
                                                            Ds_Rce = MiddleMan.GetField(connection, "sbcnln", "dscrpt,cstcde,csttyp", Es_Rce, "linref");
                                                            sDcn_Rce = MBString.Str_Nxt_Str(1, ref Ds_Rce, "\t");
                                                            Cs_Rce = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Ds_Rce, "\t"));
                                                            celLct = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Ds_Rce, "\t"));
                                                            // Joins each number with its looked-up name, for
                                                            // example cost code 120 named Framing becomes "120 -
                                                            // Framing".
                                                            sCst_Cde = Cs_Rce + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", Cs_Rce.ToString(), "recnum");
                                                            sCst_Typ = celLct + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", celLct.ToString(), "recnum");
                                                            sCct_Cde = MBString.Str_Fmt_Cur(celCmt);
                                                            // Each cost row is tab-separated and ends with "\r".
                                                            // The first field is sChs_Num, which stays empty
                                                            // here.
                                                            LnmGdm = LnmGdm + sChs_Num + "\t" + sJob_Num + "\t" + sDcn_Rce + "\t" + sPo_Num + "\t" + sCst_Cde + "\t" + sCst_Typ + "\t" + sCct_Cde + "\r";
                                                            Ost_Ttl += celCmt;
                                                        }
                                                        Msm_Ttl += celCmt;
                                                    }
                                                }
                                            }
                                        }
                                        // Loads all accumulated rows into PayCst.Grid1 in a single
                                        // Grd_Put call.
                                        GridManager.Grd_Put(PayCst.Grid1, 1, 0, 2, 0, LnmGdm);
                                        PayCst.lbl_LgrTotal.Text = MBString.Str_Fmt_Cur(Msm_Ttl);
                                        PayCst.lbl_CostTotal.Text = MBString.Str_Fmt_Cur(Ost_Ttl);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any row whose quantity magnitude is above 1 is forced to exactly 1. The sign follows the
        /// linked subcontract line's remaining amount: quantity 3 with remain -200 becomes
        /// "-1.0000", and quantity 3 with remain 50 becomes "1.0000". Rows with a quantity between
        /// -1 and 1 are left as they are.
        /// </summary>
        private void ResetInvalidSubcontractQuantities(NorveTor.SQL.Connection connection)
        {
            string searchForThisKey = string.Empty;

            int totalRowEntries = GridManager.Fnd_Lst(Grid1);
            for (int rowIndex = 1; rowIndex <= totalRowEntries; rowIndex++)
            {
                decimal quantity = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowIndex, 5));
                if (Math.Abs(quantity) > decimal.One)
                {
                    searchForThisKey = Grid1.get_TextMatrix(rowIndex, 26);
                    decimal dblCsRemains = MBString.Str_Num_Val(MiddleMan.GetField(connection, "sbcnln", "remain", searchForThisKey, "linref"));
                    if (dblCsRemains < decimal.Zero)
                    {
                        Grid1.set_TextMatrix(rowIndex, 5, "-1.0000");
                    }
                    else
                    {
                        Grid1.set_TextMatrix(rowIndex, 5, "1.0000");
                    }
                }
            }

            // Totals are recalculated because the quantities may have changed.
            Dsp_Ttl(connection);
        }

        /// <summary>
        /// Re-imports the grid from the purchase order by calling Imp_Pch with true.
        /// </summary>
        private void RefreshGridFromPO_Click_1(System.Object sender, System.EventArgs e)
        {
            Imp_Pch(true);
        }
       
        #region User-Defined Fields

        private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
        {
            // Show User-Defined Field requires we open the winodw even if its empty to start the capability of the Cntl+E for supervisors to add into a blank window.
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// Loads user-defined fields if none are cached yet. When there are still none, a
        /// supervisor gets the property editor to create a field and anyone else gets the blocked
        /// message. Otherwise it shows the fields either in a form owned by this one (bolted) or in
        /// the shared DefInstance window.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0)     // Add this line specifically for this window.
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));

            if (_udfMan.UDFData.Count == 0)
            {
                // This is a blank window.
                if (BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance);
                    // Resets the manager's change flag after the property editor closes.
                    _udfMan.Changes = false;        // For this case, the supervisor does NOT want to add a new UDF set because they just want to add the field.
                    return;     // Nothing to show
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                    return;     // Nothing to show normally
                }
            }

            // Copies the form's history, security and modal settings to the manager before any
            // screen is shown.
            _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
            _udfMan.IsShowingSecurity = IsShowingSecurity;
            _udfMan.IsParentModal = Modal;

            if (_udfMan.IsBoltedEntryScreen)
            {
                // With forceRedisplay false and the screen already visible, the existing screen is
                // refreshed. Both callers here pass true, so they always close and recreate it.
                if (customFields != null && customFields.Visible && !forceRedisplay)        // Add second AND operator for this window because of its behavior.
                {
                    customFields.PopulateEntries();     // The screen is already open - refresh entries now.
                }
                else
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                    }
                    customFields = null;
                    customFields = new UserDefinedFields();
                    customFields.SetUDFManager(_udfMan);
                    // Shown with this form as owner so it stays tied to the invoice window.
                    customFields.Show(this);
                }
                // Returns focus to the invoice form after the bolted screen opens or refreshes.
                Focus();
            }
            else
            {
                UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance);
            }
        }

        #endregion

        #region VOID / INVOICE UNLOCK
        /// <summary>
        /// Decides whether a posted invoice may be unlocked. It refuses when the period is locked
        /// or when job costs were billed on posted T&amp;M invoices. Otherwise it asks the user and
        /// unlocks on Yes. _isMessagingToUnlock is true for the whole check and set back to false
        /// on each of the four return paths; on Yes it is reset only after UnlockPostedTransaction
        /// returns.
        /// </summary>
        private bool MessagedAndUnlockedForEdit(NorveTor.SQL.Connection connection)
        {
            _isMessagingToUnlock = true;
            // message checking here
            // A posted invoice in a closed period cannot be edited.
            if (PeriodHelper.Is_Period_Locked(connection, _payableInvoiceDisplayed.Period, _payableInvoiceDisplayed.PostingYear))
            {
                MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction, but the accounting period has "
                                    + "been closed for the transaction.");
                _isMessagingToUnlock = false;
                return false;   // no further action needed when nothing can be done            
            }

            if (_payableInvoiceDisplayed.InvoiceHasJobCostsFromTimeAndMaterialsBilling)
            {
                MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction, but this record has job costs " +
                                      "on posted T&M invoices and cannot be voided.");
                _isMessagingToUnlock = false;
                return false;   // no further action needed when nothing can be done                
            }

            char bullet_point = Convert.ToChar(8226);     // Bullet character.
            // CrtLnf breaks the message into paragraphs and the product name comes from
            // GateKeeper. The user's answer decides the outcome.
            string beforeUnlockedMessage = "You are attempting to edit a posted transaction." + GlobalConstants.CrtLnf +
                                             GlobalConstants.CrtLnf +
                                             "In other windows, saving an unlocked transaction voids the current " +
                                             "entry and creates a new transaction." + GlobalConstants.CrtLnf +
                                             GlobalConstants.CrtLnf +
                                             "In this window, the invoice will not be voided and recreated when " +
                                             "you save it. However, " +
                                             GateKeeper.FullProdName +
                                             " will void the associated transaction and job costs " +
                                             "and create new ones for the edited invoice, preserving the audit trail. " +
                                             "Also:" + GlobalConstants.CrtLnf + "   " + bullet_point +
                                             " Unless you change the posting period, the new transaction will be posted " +
                                             "to the original period." + GlobalConstants.CrtLnf + "   " +
                                             bullet_point +
                                             " Sales taxes and inventory valuations are recalculated at current rates if " +
                                             "applicable." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                             "Do you want to unlock the transaction fields for editing?";

            if (MBMessageBox.mbMsgBox(beforeUnlockedMessage, (int)MsgBoxStyle.YesNo) == (int)MsgBoxResult.Yes)
            {
                // The two false arguments are passed unchanged to UnlockPostedTransaction, and
                // true is returned so the caller can go on editing.
                UnlockPostedTransaction(connection, false, false);
                _isMessagingToUnlock = false;
                return true;
            }
            else
            {
                _isMessagingToUnlock = false;
                return false;
            }
        }
        #endregion
    }
}
