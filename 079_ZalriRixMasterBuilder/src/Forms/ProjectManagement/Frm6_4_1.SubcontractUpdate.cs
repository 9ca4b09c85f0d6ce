/*
 * Handles editing of the subcontract-link columns of the lines grid (Grid2) and pushes approved
 * change amounts out to the linked subcontract lines and subcontract headers. The overlay editor
 * Text3 passes keys, mouse clicks and focus loss to GridManager. On Enter in column 7 it also
 * appends the subcontract's code and description. Two row-indexed snapshot arrays (mstrSubConRec,
 * mstrSubConLin) hold the last seen values of columns 7 and 8, so
 * Update_Grid_With_Subcontract_Line_Changes can tell which rows the user changed. On save,
 * UpdateRelatedSubcontractRecord consumes the previously approved refs and amounts
 * (mstrApprovedLineRef, mcurApprovedLineAmt) row by row and then calls
 * UpdateDeletedLinesToRelatedSubcontract, which backs out whatever entries are still unmatched.
 * Every subcontract touched then has its sales tax totals recomputed inside the same transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    // -----------------------------------  6.4.1 Subcontract Orders/Bids and Approved Amounts   -----------------------------------
    internal partial class Frm6_4_1
        : CodePort.Controls.VbxForm
    {
        private void Text3_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int Keycode = Convert.ToInt32(eventArgs.KeyCode);
            string CodDsc = String.Empty;
            string ofDsc = String.Empty;
            string tmpLin = String.Empty;

            // Only Enter in column 7 triggers the lookup, and only while the text has no " - "
            // yet; this stops the code and description from being appended a second time when
            // Enter is pressed again on an already expanded value.
            if (Grid2.Col == 7 && Keycode == (int)System.Windows.Forms.Keys.Return && !Text3.Text.Contains(" - "))
            {
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Looks up the typed value as a subcontract record number and gets the ctcnum
                    // and dscrpt fields back as one tab-separated string; the next two calls read
                    // its first and second values in turn.
                    tmpLin = MiddleMan.GetField(conn, "SubCon", "ctcnum,dscrpt", Text3.Text, "RecNum");
                    CodDsc = MBString.Str_Nxt_Str(1, ref tmpLin, "\t");
                    ofDsc = MBString.Str_Nxt_Str(1, ref tmpLin, "\t");

                    // With the display-description menu option checked the cell becomes "number -
                    // code; description", otherwise just "number - code".
                    if (Mnu_DisplayDesc.Checked)
                    {
                        Text3.Text = Text3.Text + " - " + CodDsc + "; " + ofDsc;
                        Grid2.TextMatrix((short)Grid2.Row, 7, Text3.Text);
                    }
                    else
                    {
                        Text3.Text = Text3.Text + " - " + CodDsc;
                        Grid2.TextMatrix((short)Grid2.Row, 7, Text3.Text);
                    }

                }

            }

            // Runs for every key, whether or not the lookup above happened, so normal grid
            // navigation still works after the cell has been expanded.
            GridManager.Grt_Dwn(Grid2, Text3, Keycode, ref Changes);
        }

        private void Text3_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
                string tmpDsc = String.Empty;
                string CodDsc = String.Empty;
                string ofDsc = String.Empty;


                // Grd_Prt may rewrite KeyAscii; a result of 0 means the keystroke is rejected.
                GridManager.Grd_Prt(connection, Grid2, Text3, ref Changes, ref KeyAscii);

                if (KeyAscii == 0)
                {
                    // Marking the event handled keeps the rejected character out of the editor.
                    eventArgs.Handled = true;
                }

                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        private void Text3_Leave(Object eventSender, EventArgs eventArgs)
        {
            // The grid's leave-cell logic only runs when this form is the active one, judged by
            // comparing window titles, so losing focus to another window does not commit the cell.
            if (System.Windows.Forms.Form.ActiveForm != null && Text == System.Windows.Forms.Form.ActiveForm.Text)
            {
                Grid2_LeaveCell(Grid2, eventArgs);
            }

            // Hides the overlay editor only after the cell value has been handled above.
            GridManager.Grt_Lfc(Text3, Grid2, Btn_Gtx[2]);
            Text3.Visible = false;
        }
        private void Text2_MouseDown(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // MouseButtons.Left is 0x100000, so this gives 1 for the left button, 2 for the right
            // and 4 for the middle button, the numbering Grt_Mse_Dwn expects.
            int Button = (int)eventArgs.Button / 0x100000;

            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, String.Empty, ref TextPop);
        }

        private void Text3_MouseDown(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            int Button = (int)eventArgs.Button / 0x100000;

            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text3, Grid2, this, String.Empty, ref TextPop);
        }

        private void Frm6_4_1_Shown(object sender, EventArgs e)
        {
            // Startup on first display: sizing and title come first, then import or drill-down
            // data is loaded, and the attachment manager is keyed to the record last.
            CompressTheForm();

            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);

            _udfMan.IsParentMaximized = (WindowState == System.Windows.Forms.FormWindowState.Maximized);

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                this.ShowCustomFieldsScreen(true, true);
            }

            FormManager.Frm_Tmp_Mnu(this, "M6M4M1");
            // A non-empty DlgExp starts an import with the record counter reset; otherwise an
            // empty import list switches import mode off.
            if (GlobalConstants.DlgExp != String.Empty)
            {
                RcdCnt = 0;
                Import_CO();
            }
            else if (ImpLst.Length == 0)
            {
                Import = 0;
            }

            // A positive DlgDrl carries a record number to open directly; it is cleared afterwards
            // so the next opening of the form does not load the same record again.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                // code to retrieve selected record
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }

            // The flag is reset before New_Rcd runs so a new blank record is requested only once.
            if (GlobalConstants.GblnDlgDrlNew)
            {
                GlobalConstants.GblnDlgDrlNew = false;
                New_Rcd();
            }

            // Attachments are keyed by the values in Text1[3], Text1[0] and Text1[1], the same
            // three keys Mnu_Attachments_Click passes to UpdateParentOwner.
            _dropMan.Populate("actrec",
                MBString.Str_Num_Val(Text1[3].Text),
                ThsFle,
                MBString.Str_Num_Val(Text1[0].Text),
                Text1[1].Text.Trim(),
                "");
        }

        private void Grid2_Scroll(Object sender, ScrollEventArgs e)
        {
            // Keeps the overlay editor and its button lined up with the cell while the grid
            // scrolls.
            GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
        }

        private void Frm6_4_1_DragDrop(object sender, DragEventArgs e)
        {
            // Storing dropped files counts as an edit, so Changes is set to -1 to mark the record
            // as changed.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Frm6_4_1_DragEnter(object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Mnu_Attachments_Click(object sender, EventArgs eventArgs)
        {
            bool attachments = false;

            // The owner keys are refreshed before the attachments form is shown, because the
            // record may have been renumbered or changed since the form was shown.
            _dropMan.UpdateParentOwner(
                MBString.Str_Num_Val(Text1[3].Text),
                MBString.Str_Num_Val(Text1[0].Text),
                Text1[1].Text.Trim());

            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

            // Attachment edits made in that form mark this record as changed, and the attachment
            // button reflects whether any undeleted attachments remain.
            if (_dropMan.Changes)
            {
                Changes = -1;
            }

            if (_dropMan.HasUndeletedItems())
            {
                attachments = true;
            }

            FormManager.Frm_Load_Attachment_Button(attachments, this);
        }
        /// <summary>
        /// The arrays are indexed by grid row starting at 1; a length of 1 leaves only the unused
        /// slot 0.
        /// </summary>
        private void Initialize_Subcontract_Record_Arrays()
        {
            Array.Resize(ref mstrApprovedLineRef, 1);
            Array.Resize(ref mcurApprovedLineAmt, 1);
            Array.Resize(ref mstrSubConRec, 1);
            Array.Resize(ref mstrSubConLin, 1);
        }
        private void Set_Subcontract_Record_Arrays()
        {
            // this updates the array for use elsewhere
            // gets the number of lines in the change orders (LineCount)
            int i;
            // LineCount is the last used grid row; the snapshot arrays are sized LineCount + 1 so
            // row n maps to index n.
            int LineCount = GridManager.Fnd_Lst(Grid2);

            Array.Resize(ref mstrSubConRec, LineCount + 1);
            Array.Resize(ref mstrSubConLin, LineCount + 1);
            for (i = 1; i <= LineCount; i++)
            {
                // Snapshot of column 7 (subcontract record) and column 8 (subcontract line) for
                // each row, which is the baseline Update_Grid_With_Subcontract_Line_Changes
                // compares against next time.
                mstrSubConRec[i] = Grid2.TextMatrix((short)i, 7);
                mstrSubConLin[i] = Grid2.TextMatrix((short)i, 8);
            }
        }
        private void Update_Grid_With_Subcontract_Line_Changes()
        {
            // Runs through the grid and updates it with the appropriate
            // Subcontract description, and detail (represantative code and trade type)
            int RowNum = 0;
            int LineCount = 0;
            string tmpRcd = String.Empty;
            string tmpLin = String.Empty;

            // this updates the array for use elsewhere
            // gets the number of lines in the change orders (LineCount)
            LineCount = GridManager.Fnd_Lst(Grid2);
            // Resizing first keeps existing snapshot values and gives new rows empty slots, so
            // rows added since the last snapshot count as changed.
            Array.Resize(ref mstrSubConRec, LineCount + 1);
            Array.Resize(ref mstrSubConLin, LineCount + 1);

            for (RowNum = 1; RowNum <= LineCount; RowNum++)
            {
                tmpRcd = Grid2.TextMatrix((short)RowNum, 7);
                tmpLin = Grid2.TextMatrix((short)RowNum, 8);

                //If there is no subcontract entry in the 7 slot, then clear the 8 slot also
                if (tmpRcd != mstrSubConRec[RowNum])
                {
                    if (MBString.Str_Num_Val(tmpRcd) == 0 || tmpLin == mstrSubConLin[RowNum])
                    {
                        Grid2.TextMatrix((short)RowNum, 8, String.Empty);
                        mstrSubConLin[RowNum] = String.Empty;
                        // Clearing tmpLin and the snapshot together makes the check below see no
                        // change, so no lookup is tried for the cleared line.
                        tmpLin = String.Empty;

                        if (Grid2.TextMatrix((short)RowNum, 16).Length > 0)
                        {
                            Grid2.TextMatrix((short)RowNum, 12, String.Empty);
                            Grid2.TextMatrix((short)RowNum, 13, String.Empty);
                            Grid2.TextMatrix((short)RowNum, 16, String.Empty);
                        }
                    }
                }

                // Only a changed line column triggers a lookup or a clear, so untouched rows keep
                // their cost columns as they are.
                if (tmpLin != mstrSubConLin[RowNum])
                {
                    //Put the corresponding subcontract line label in for this line
                    if (MBString.Str_Num_Val(tmpRcd) > 0 && MBString.Str_Num_Val(tmpLin) > 0)
                    {
                        // Both values pass through Str_Num_Val, so only numbers end up in the
                        // query text.
                        string tmpSql = "Select dscrpt,cstcde,csttyp,linref from sbcnln " +
                            "Where recnum = " + MBString.Str_Num_Val(tmpRcd).ToString() + " and linnum = " + MBString.Str_Num_Val(tmpLin).ToString();
                        string tmpSubLin = String.Empty;
                        string[] tmpArry = new string[5];

                        RowData rd = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, tmpSql);
                        List<string> fields = rd.GetFieldData();

                        if (fields.Count > 0)
                        {
                            // The converted row is read from index 1: 1 is dscrpt, 2 cstcde, 3
                            // csttyp and 4 linref, matching the select list order.
                            tmpArry = MBString.ConvertToStringArray(fields[0]);
                            Grid2.TextMatrix((short)RowNum, 8, MBString.Str_Num_Val(tmpLin) + " - " + tmpArry[1]);

                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Cost code and cost type are shown as "code - name", with the
                                // names looked up in the cstcde and csttyp tables.
                                Grid2.TextMatrix((short)RowNum, 12, tmpArry[2] + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", tmpArry[2], "recnum"));
                                Grid2.TextMatrix((short)RowNum, 13, tmpArry[3] + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", tmpArry[3], "recnum"));
                            }

                            // Column 16 holds the subcontract line's linref, the key
                            // UpdateRelatedSubcontractRecord later uses to find and update that
                            // line.
                            Grid2.TextMatrix((short)RowNum, 16, tmpArry[4]);
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("The Subcontract Line was not found.");
                            Grid2.TextMatrix((short)RowNum, 8, String.Empty);
                            Grid2.TextMatrix((short)RowNum, 12, String.Empty);
                            Grid2.TextMatrix((short)RowNum, 13, String.Empty);
                            Grid2.TextMatrix((short)RowNum, 16, String.Empty);
                            // Moves the grid cursor to the line column of the failing row so the
                            // user can correct it.
                            Grid2.Col = 8;
                            Grid2.Row = RowNum;
                        }
                    }
                    else
                    {
                        Grid2.TextMatrix((short)RowNum, 8, String.Empty);
                        Grid2.TextMatrix((short)RowNum, 12, String.Empty);
                        Grid2.TextMatrix((short)RowNum, 13, String.Empty);
                        Grid2.TextMatrix((short)RowNum, 16, String.Empty);
                    }
                }
            }

            // this updates the array for use elsewhere
            // gets the number of lines in the change orders (LineCount)
            Set_Subcontract_Record_Arrays();
        }        

        private void UpdateRelatedSubcontractRecord(NorveTor.SQL.Transaction transaction, decimal RcdNbr)
        {
            // Update Subcontract for lines that are associated with Subcontract Line Number Subcontract

            string CpyFld = String.Empty;
            string Qry = String.Empty;
            string vlu = String.Empty;
            decimal CANRcd, oLinNum, natChgAmt;
            oLinNum = natChgAmt = 0;
            int i;
            long j = 0;
            string CurLin = String.Empty;
            decimal jChange, ippChange, jRemain;
            decimal ChgOrdAmt, BillAmt, HeadChangeAmt, HeadApprAmt, HeadBalAmt, NewChangeAmt, NewApprAmt, NewBalAmt;
            string lRef = String.Empty;
            List<decimal> subcontractsUpdated = new List<decimal>();

            // Line updates and new-line inserts only run when the list value in ChgComb[1] is
            // below 5; the deleted-line pass and tax update below still run either way.
            if (ListBoxManager.Lst_Cmb_Val(ChgComb[1]) < 5)
            {
                for (i = 1; i <= GridManager.Fnd_Lst(Grid2); ++i)
                {
                    CANRcd = MBString.Str_Num_Val(Grid2.TextMatrix((short)i, 7));
                    // Column 16 is the linked subcontract line reference; a non-empty value means
                    // the row already points at an existing subcontract line.
                    CurLin = Grid2.TextMatrix((short)i, 16);
                    if(CurLin.Length > 0)
                    {                      
                        // Only rows with a value of 1 in column 10 take part in the update.
                        if (MBString.Str_Num_Val(Grid2.TextMatrix((short)i, 10)) == 1)
                        {
                            // find out how much the line is in the original and what line of the job is getting the change

                            natChgAmt = MBString.Str_Num_Val(Grid2.TextMatrix((short)i, 4));
                            // The difference is the new grid amount minus the amount recorded for
                            // this line ref at the last load. For example, 300 now against 250
                            // before gives 50 to add.
                            j = MBString.Str_Sch_Lst(mstrApprovedLineRef, CurLin);
                            oLinNum = natChgAmt - mcurApprovedLineAmt[j];
                            
                            // No matter what, return the global arrays to reset
                            mstrApprovedLineRef[j] = string.Empty;
                            mcurApprovedLineAmt[j] = 0;
                            if (oLinNum != 0)
                            {
                                // The fields come back in the order amount, change, billed, so
                                // natChgAmt gets amount, BillAmt gets change and ChgOrdAmt gets
                                // billed despite their names.
                                Qry = MiddleMan.GetField(transaction, "sbcnln", "amount,change,billed", CurLin, "linref");
                                natChgAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                                BillAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                                ChgOrdAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));

                                // New change = old change + difference; cntrct = amount + new
                                // change; remain = cntrct - billed. For example, amount 1000,
                                // change 200, billed 300 and difference 50 give change 250, cntrct
                                // 1250 and remain 950.
                                jChange = BillAmt + oLinNum;
                                ippChange = (natChgAmt + jChange);
                                jRemain = ippChange - ChgOrdAmt;

                                CpyFld = "change\tcntrct\tremain";
                                vlu = (jChange).ToString() + "\t" + (ippChange).ToString() + "\t" + (jRemain).ToString();
                                MiddleMan.IsUpdatedField(transaction, "sbcnln", CpyFld, vlu, CurLin, "linref", false);

                                Qry = MiddleMan.GetField(transaction, "subcon", "chgttl,ctcttl,balttl", CANRcd.ToString(), "recnum");
                                HeadChangeAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                                HeadApprAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                                HeadBalAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));

                                // The same difference is added to the header's change, contract
                                // and balance totals.
                                NewChangeAmt = HeadChangeAmt + oLinNum;
                                NewApprAmt = HeadApprAmt + oLinNum;
                                NewBalAmt = HeadBalAmt + oLinNum;

                                CpyFld = "chgttl\tctcttl\tbalttl";
                                vlu = (NewChangeAmt).ToString() + "\t" + (NewApprAmt).ToString() + "\t" + (NewBalAmt).ToString();
                                MiddleMan.IsUpdatedField(transaction, "subcon", CpyFld, vlu, CANRcd.ToString(), "recnum", false);

                                // Each subcontract is listed once so its sales tax is recomputed
                                // only once at the end.
                                if (!subcontractsUpdated.Contains(CANRcd))
                                {
                                    subcontractsUpdated.Add(CANRcd);
                                }
                            }
                        }
                    }

                    else
                    {
                        // This branch is for rows without a line reference. A new subcontract line
                        // is only created when the row's record number in column 7 is greater than
                        // the ctcrec value read from dbprps and column 10 is 1.
                        decimal maxSubSubLineRecord = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "ctcrec", "", ""));
                        if ((CANRcd > maxSubSubLineRecord) && (MBString.Str_Num_Val(Grid2.TextMatrix((short)i, 10)) == 1))
                        {
                            // Add One Subcontract Line                

                            Qry = "Select linnum from sbcnln Where recnum = " + CANRcd.ToString() + " Order By linnum";
                            string[] st = new string[2];
                            decimal newLinNum = 0;

                            RowData rd = MiddleMan.ReadData(transaction, Qry);
                            List<string> fields = rd.GetFieldData();

                            // Rows come back ordered by linnum, so after the loop newLinNum holds
                            // the highest existing line number, read from index 1 of the converted
                            // row; with no lines it stays 0.
                            foreach (string _value in fields)
                            {
                                st = MBString.ConvertToStringArray(_value);

                                newLinNum = MBString.Str_Num_Val(st[1]);
                            }

                            newLinNum += 1; //1st available line number

                            // The new line's reference is a GUID with its dashes removed and
                            // upper-cased, giving 32 hex characters.
                            lRef = System.Guid.NewGuid().ToString();
                            lRef = lRef.Replace("-", "").ToUpper();

                            string gstSubject = string.Empty, pstSubject = string.Empty, hstSubject = string.Empty;
                            // The new line's GST, PST and HST flags default from the vendor's tax
                            // rates.
                            GetCanadaSalesTaxDefaults(transaction, CANRcd, out gstSubject, out pstSubject, out hstSubject);

                            String strIDRef = MiddleMan.GetField(transaction, "subcon", "_idnum", CANRcd.ToString(), "recnum");

                            // Save subcontract line
                            var recordDataList = new List<RecordDataInfo>();

                            recordDataList.Add(new RecordDataInfo("_idref", strIDRef));
                            recordDataList.Add(new RecordDataInfo("recnum", CANRcd.ToString()));
                            recordDataList.Add(new RecordDataInfo("linnum", newLinNum.ToString()));
                            recordDataList.Add(new RecordDataInfo("dscrpt", Grid2.TextMatrix((short)i, 1)));
                            recordDataList.Add(new RecordDataInfo("cstcde", Grid2.TextMatrix((short)i, 12)));
                            recordDataList.Add(new RecordDataInfo("csttyp", Grid2.TextMatrix((short)i, 13)));
                            // A new line starts with amount and billed at 0, and with change,
                            // cntrct and remain all equal to this row's grid amount.
                            recordDataList.Add(new RecordDataInfo("amount", "0"));
                            recordDataList.Add(new RecordDataInfo("change", Grid2.TextMatrix((short)i, 4)));
                            recordDataList.Add(new RecordDataInfo("cntrct", Grid2.TextMatrix((short)i, 4)));
                            recordDataList.Add(new RecordDataInfo("gstsbj", gstSubject));
                            recordDataList.Add(new RecordDataInfo("pstsbj", pstSubject));
                            recordDataList.Add(new RecordDataInfo("hstsbj", hstSubject));
                            recordDataList.Add(new RecordDataInfo("billed", "0"));
                            recordDataList.Add(new RecordDataInfo("remain", Grid2.TextMatrix((short)i, 4)));
                            recordDataList.Add(new RecordDataInfo("linref", lRef));

                            MiddleMan.AddNewChildRecord(transaction, "sbcnln", recordDataList);

                            // Links this order's own line back to the new subcontract line. It
                            // matches sbcgln on linnum equal to the grid row index and recnum
                            // equal to RcdNbr, and this call takes comma-separated field and value
                            // lists instead of tabs.
                            CpyFld = "ctclin,linref";
                            vlu = newLinNum.ToString() + "," + lRef;
                            Qry = "Select recnum from sbcgln where linnum = " + i.ToString() + " and recnum = " + RcdNbr.ToString();

                            MiddleMan.Dbs_Upd_Qry(transaction, Qry, CpyFld, vlu);

                            Qry = MiddleMan.GetField(transaction, "subcon", "chgttl,ctcttl,balttl", CANRcd.ToString(), "recnum");
                            HeadChangeAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                            HeadApprAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                            HeadBalAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));

                            // The whole grid amount of the new line is added to the subcontract
                            // header totals, since nothing was on that line before.
                            natChgAmt = MBString.Str_Num_Val(Grid2.TextMatrix((short)i, 4));
                            NewChangeAmt = HeadChangeAmt + natChgAmt;
                            NewApprAmt = HeadApprAmt + natChgAmt;
                            NewBalAmt = HeadBalAmt + natChgAmt;

                            CpyFld = "chgttl\tctcttl\tbalttl";
                            vlu = NewChangeAmt.ToString() + "\t" + NewApprAmt.ToString() + "\t" + NewBalAmt.ToString();
                            MiddleMan.IsUpdatedField(transaction, "subcon", CpyFld, vlu, CANRcd.ToString(), "recnum", false);

                            if (!subcontractsUpdated.Contains(CANRcd))
                            {
                                subcontractsUpdated.Add(CANRcd);
                            }

                        }
                    }
                }
            }

            // for Subcontract line numbers that have been removed from this Subcontract record, adjust their contract amounts
            // for subcontract line numbers that are not defined on this Subcontract record, insert new Subcontract Lines
            //
            // We need to check ContractLinesDeleted and mstrApprovedLineRef to see if there are any Subcontract lines that are no longer being used
            // we also need to see if there are any Subcontract line numbers that were just added that we need to create new Subcontract lines from
            UpdateDeletedLinesToRelatedSubcontract(transaction, ref subcontractsUpdated);

            // Tax totals are only recomputed in the Premium edition and only when at least one
            // subcontract was changed.
            if (subcontractsUpdated.Count > 0 && GateKeeper.GetProductEdition() == ProductEdition.Premium)
            {
                // for every Subcontract record updated, updated the Subcontract taxes
                foreach (decimal id in subcontractsUpdated)
                {
                    UpdateSalesTax(transaction, id);
                }
            }
        }

        private void UpdateDeletedLinesToRelatedSubcontract(NorveTor.SQL.Transaction transaction, ref List<decimal> subcontractRecordsUpdated)
        {
            // Check overall line changes for Subcontract lines that need to be backed out

            string CpyFld = String.Empty;
            string Qry = String.Empty;

            decimal removeLineAmount, originalLineAmount;
            originalLineAmount = 0;

            // Runs through lines that have been deleted that had an Subcontract line
            // to make sure we remove from the Subcontract the amount of the Subcontract line
            for (int e = 1; e < mstrApprovedLineRef.Length; e++)
            {
                string tmpItem = mstrApprovedLineRef[e];
                if (tmpItem.Length > 0)
                {
                    // originalLineAmount stays 0, so the amount removed is the negative of the
                    // previously approved amount. For example, 50 before gives -50.
                    removeLineAmount = originalLineAmount - mcurApprovedLineAmt[e];

                    // No matter what, return the global arrays to reset
                    mstrApprovedLineRef[e] = string.Empty;
                    mcurApprovedLineAmt[e] = 0;

                    if (removeLineAmount != 0)
                    {
                        // As in UpdateRelatedSubcontractRecord, the fields come back as recnum,
                        // amount, change, billed, and the same formulas apply. For example, change
                        // 250 with -50 becomes 200, and cntrct and remain drop by 50.
                        Qry = MiddleMan.GetField(transaction, "sbcnln", "recnum,amount,change,billed", tmpItem, "linref");
                        decimal CANRcd = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                        decimal natChgAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                        decimal BillAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                        decimal ChgOrdAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));

                        decimal jChange = BillAmt + removeLineAmount;
                        decimal ippChange = (natChgAmt + jChange);
                        decimal jRemain = ippChange - ChgOrdAmt;

                        CpyFld = "change\tcntrct\tremain";
                        string vlu = (jChange).ToString() + "\t" + (ippChange).ToString() + "\t" + (jRemain).ToString();
                        MiddleMan.IsUpdatedField(transaction, "sbcnln", CpyFld, vlu, tmpItem, "linref", false);

                        Qry = MiddleMan.GetField(transaction, "subcon", "chgttl,ctcttl,balttl", CANRcd.ToString(), "recnum");
                        decimal HeadChangeAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                        decimal HeadApprAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));
                        decimal HeadBalAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry, "\t"));

                        decimal NewChangeAmt = HeadChangeAmt + removeLineAmount;
                        decimal NewApprAmt = HeadApprAmt + removeLineAmount;
                        decimal NewBalAmt = HeadBalAmt + removeLineAmount;

                        CpyFld = "chgttl\tctcttl\tbalttl";
                        vlu = NewChangeAmt.ToString() + "\t" + NewApprAmt.ToString() + "\t" + NewBalAmt.ToString();
                        MiddleMan.IsUpdatedField(transaction, "subcon", CpyFld, vlu, CANRcd.ToString(), "recnum", false);

                        // The subcontract is added to the caller's list through the ref parameter
                        // so its taxes are recomputed too.
                        if (!subcontractRecordsUpdated.Contains(CANRcd))
                        {
                            subcontractRecordsUpdated.Add(CANRcd);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Checks the approved date against the approved period and asks the user whether to save
        /// anyway on a mismatch. It returns 0 when no check applies or the date matches, 1 when the
        /// user agrees to save, and -1 when the user declines.
        /// </summary>
        private static int Dte_Vfy_Pst(Connection connection, int period, int year, string approvedDate, bool dateWasBlank)
        {
            int ReturnValue = 0;
            int ApprovedDatemonth = 0;
            int ApprovedDateYear = 0;

            // No check is made for an empty approved date or when period verification is not set
            // to 1.
            if (approvedDate != "" && LedgerProps.VerifyPeriod == 1)
            {
                string message = string.Empty;

                // The wording tells the user when the date was filled in automatically with
                // today's date.
                if (dateWasBlank == true)
                {
                    message = $@"The Approved Date, which was set to today's date, does not correspond to the Approved Period.{GlobalConstants.CrtLnf}{GlobalConstants.CrtLnf}Do you want to save anyway?";
                }
                else
                {
                    message = $@"The Approved Date does not correspond to the Approved Period.{GlobalConstants.CrtLnf}{GlobalConstants.CrtLnf}Do you want to save anyway?";
                }

                // Period 0 compares against a fiscal year end date. That date takes its year from
                // the first entry of the available fiscal years and its month and day from
                // LedgerProps.FiscalYearEnd. Only a date after it raises the question, and no
                // check is made if no fiscal years are returned.
                if (period == 0)
                {
                    List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(connection, true);
                    if (fiscalYears.Count > 0)
                    {
                        int fiscalYearEnd = fiscalYears[0];
                        DateTime fydate = MBDate.Parse(LedgerProps.FiscalYearEnd);
                        DateTime tmpDate = new DateTime(fiscalYearEnd, fydate.Month, fydate.Day);
                        if (MBDate.Parse(approvedDate) > tmpDate)
                        {
                            if (MBMessageBox.mbMsgBox(message, 292, "") != MBMessageBox.mbYes)
                            {
                                ReturnValue = -1;
                            }
                            else
                            {
                                ReturnValue = 1;
                            }
                        }
                    }
                }
                else
                {
                    // A non-zero period is matched on calendar month and year only, so any day
                    // within the period's month passes.
                    ApprovedDatemonth = MBDate.GetMonthValue(approvedDate);
                    ApprovedDateYear = MBDate.GetYearValue(approvedDate);
                    DateTime tmpDate = PeriodHelper.GetCalendarDateForPeriod(connection, year, period);
                    if (tmpDate.Month != ApprovedDatemonth || tmpDate.Year != ApprovedDateYear)
                    {
                        if (MBMessageBox.mbMsgBox(message, 292, "") != MBMessageBox.mbYes)
                        {
                            ReturnValue = -1;
                        }
                        else
                        {
                            ReturnValue = 1;
                        }
                    }

                }
            }

            return ReturnValue;
        }

        /// <summary>
        /// All three flags stay empty when the subcontract has no vendor. Otherwise each is "Y"
        /// when the vendor's rate for that tax is above zero and "N" when it is zero or negative.
        /// </summary>
        private void GetCanadaSalesTaxDefaults(Transaction transaction, decimal ContractRecNum, out string gstSubject, out string pstSubject, out string hstSubject)
        {
            gstSubject = string.Empty;
            pstSubject = string.Empty;
            hstSubject = string.Empty;

            decimal vendorRecord = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "subcon", "vndnum", ContractRecNum.ToString(), "recnum"));
            if (vendorRecord > 0)
            {
                decimal GSTRate;
                decimal PSTRate;
                decimal HSTRate;
                bool useHSTSurcharge;
                CanadaSalesTax.GetVendorCanadaSalesTaxRates(transaction, vendorRecord, out GSTRate, out PSTRate, out HSTRate, out useHSTSurcharge);

                if (GSTRate > 0)
                {
                    gstSubject = "Y";
                }
                else
                {
                    gstSubject = "N";
                }

                if (PSTRate > 0)
                {
                    pstSubject = "Y";
                }
                else
                {
                    pstSubject = "N";
                }

                if (HSTRate > 0)
                {
                    hstSubject = "Y";
                }
                else
                {
                    hstSubject = "N";
                }
            }
        }

        /// <summary>
        /// Rebuilds the subcontract header's GST, PST and HST totals from the cntrct amount and tax
        /// flags of each of its lines; nothing is written when the subcontract has no vendor.
        /// </summary>
        private void UpdateSalesTax(Transaction transaction, decimal subcontractRecord)
        {

            decimal vendorRecord = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "subcon", "vndnum", subcontractRecord.ToString(), "recnum"));
            if (vendorRecord > 0)
            {
                bool useHSTSurcharge = false;
                decimal GSTRate;
                decimal PSTRate;
                decimal HSTRate;
                CanadaSalesTax.GetVendorCanadaSalesTaxRates(transaction, vendorRecord, out GSTRate, out PSTRate, out HSTRate, out useHSTSurcharge);

                string batchFields = "sbcnln.cntrct,sbcnln.gstsbj,sbcnln.pstsbj,sbcnln.hstsbj";
                string Qry = "Select " + batchFields + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum Where subcon.recnum = " + subcontractRecord.ToString();
                string[] tmpArry = new string[5];

                RowData rd = MiddleMan.ReadData(transaction, Qry);
                List<string> fields = rd.GetFieldData();

                decimal GSTAmt = 0;
                decimal PSTAmt = 0;
                decimal HSTAmt = 0;
                foreach (string _value in fields)
                {
                    // Values are read from index 1: cntrct, then the GST, PST and HST flags, which
                    // are compared case-insensitively against "Y".
                    tmpArry = MBString.ConvertToStringArray(_value);
                    decimal contractAmt = MBString.Str_Num_Val(tmpArry[1]);
                    bool gstAble = tmpArry[2].ToUpper() == "Y";
                    bool pstAble = tmpArry[3].ToUpper() == "Y";
                    bool hstAble = tmpArry[4].ToUpper() == "Y";
                    decimal lineGSTAmt = 0;

                    if (gstAble)
                    {
                        // Each line's tax is rounded to 2 decimals away from zero before it is
                        // summed, so the total can differ slightly from rounding the summed
                        // amount.
                        lineGSTAmt = Math.Round(contractAmt * GSTRate / 100, 2, MidpointRounding.AwayFromZero);
                        GSTAmt = GSTAmt + lineGSTAmt;
                    }

                    if (pstAble)
                    {
                        // With the surcharge setting PST is charged on the amount plus that line's
                        // GST. For example, 1000 at 5% GST and 7% PST gives GST 50 and PST 73.50,
                        // against 70.00 without it; a line not subject to GST adds 0 here.
                        if (useHSTSurcharge)
                        {
                            PSTAmt = PSTAmt + Math.Round((contractAmt + lineGSTAmt) * PSTRate / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            PSTAmt = PSTAmt + Math.Round(contractAmt * PSTRate / 100, 2, MidpointRounding.AwayFromZero);
                        }
                    }

                    if (hstAble)
                    {
                        HSTAmt = HSTAmt + Math.Round(contractAmt * HSTRate / 100, 2, MidpointRounding.AwayFromZero);
                    }
                }

                string CpyFld = "gstamt\tpstamt\thstamt";
                // Totals are written tab-separated in the same order as the three header field
                // names.
                string vlu = GSTAmt + "\t" + PSTAmt + "\t" + HSTAmt;
                MiddleMan.IsUpdatedField(transaction, "subcon", CpyFld, vlu, subcontractRecord.ToString(), "recnum", false);

            }
        }

        private void Frm6_4_1_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // Space is checked by BlockKeyEntry first; keys it marks handled never reach the
            // hot-key processor.
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (UInt16)eventArgs.KeyCode, false);
            }

            if (!eventArgs.Handled)
            {
                // All other keys go to the shared hot-key handler for the toolbar, which can
                // change isDisplayingRecord through the ref argument.
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        private void Mnu_UserDefinedFields_Click(Object sender, EventArgs e)
        {
            // Opens the custom fields screen from the menu with false as its first argument, where
            // Frm6_4_1_Shown passes true.
            this.ShowCustomFieldsScreen(false, true);
        }
    }
}
