/*
 * Handles the menu commands of a billing application form that keeps its header in the numbered
 * Text1 boxes and its line items in Grid1. Import builds grid rows from a job's proposal lines.
 * Next Application closes a posted record and saves a rolled-forward copy in one transaction.
 * Other commands post, print, recall, edit notes, release retention and round amounts. The
 * handlers share the Changes flag (-1 means unsaved edits, 0 means clean), LstRcd and the UDF
 * managers. Print and Recall first resolve unsaved edits through Frm_Ext_Msg, and Post refuses to
 * run until edits are saved.
 */
using System;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Controls.Extensions;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data.ReportingManagement;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.EB;
using ZalriRix.MasterBuilder.Forms.JC;
using ZalriRix.MasterBuilder.HelpManagement;
using ZalriRix.PrintingUtilities;
using ZalriRix.MasterBuilder.Properties;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.Integration.Domain.Extensions;
using ZalriRix.BusinessLogic.InProductMessaging;
using ZalriRix.MasterBuilder.Core.Diagnostics;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_7 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Fills the grid from the proposal lines of the job whose record number is in Text1[7].
        /// Nonzero amounts are totalled per distinct cost code and description pair. The result
        /// becomes one row per pair or one row per cost division, depending on Option1[0]. The grid
        /// text is then replaced, totals are recalculated and the form is marked changed.
        /// </summary>
        public void Mnu_ImpPrpCst_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A Tag on the menu item names a secured action, and a restricted user gets no import
            // at all; an item with no Tag skips this check.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()) == true)
            {
                return;
            }

            // This connection is only read from here, with no transaction, so nothing is written
            // to the database until the user saves.
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string cstcde_Definition = string.Empty;
                decimal Cst_Cde = 0M;
                string CstCde = string.Empty;
                int CdeSch = 0;
                string CdeDta = string.Empty;
                int Cnt = 0;
                string Rcd_Txt = string.Empty;
                decimal Prg_Num = 0M;
                string[] Fls_Lst = new string[0];
                string Num_Fmt = string.Empty;
                decimal PhsNum = 0M;
                decimal RecTyp = 0M;
                // Fun_Lst, Prc_Lst, Fls_Lst and cdedld_Lst are parallel arrays used from index 1,
                // with slot 0 never filled, and CdeSch counts how many entries they hold.
                decimal[] Fun_Lst = new decimal[0];
                decimal[] Prc_Lst = new decimal[0];
                string[] cdedld_Lst = new string[0];
                string sorter = string.Empty;
                string[] CdeLst = new string[0];

                // Holds the result of Str_Sch_Lst; the code treats any value above zero as the
                // position of a match.
                int Lst_Pos = 0;

                // A job value that reads as zero skips the whole import and ends with the "Job#
                // needs to be entered first" message.
                RecTyp = MBString.Str_Num_Val(Text1[7].Text);
                PhsNum = MBString.Str_Num_Val(Text1[30].Text);
                // Used for every amount written into the grid, so for example 1234.5 becomes
                // "1,234.50".
                Num_Fmt = "###,###,##0.00";
                if (RecTyp > 0M)
                {
                    // Prg_Num first holds the column 1 grid total, used only to decide whether to
                    // warn that existing progress billing will be replaced; later it holds each
                    // proposal line's amount.
                    Prg_Num = GridManager.Grd_Ttl(Grid1, 1);
                    if (Prg_Num > 0M)
                    {
                        if (MBMessageBox.mbMsgBox("Reminder: Importing will delete existing progress billing.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
                        {
                            return;
                        }
                    }

                    // If the proposal row is found and its value at index 1 reads as zero, the
                    // proposal is bid-item based and the import stops; if no row is found, the
                    // import goes on.
                    string sql = "Select colshw From propsl Where RecNum = " + RecTyp.ToString();
                    string[] colshw = new string[2];

                    RowData row = db.ReadData(sql);
                    List<string> data = row.GetFieldData();
                    if (data.Count > 0)
                    {
                        colshw = MBString.ConvertToStringArray(data[0]);
                        if (MBString.Str_Num_Val(colshw[1]) == 0M)
                        {
                            MBMessageBox.mbMsgBox("Unable to import. This proposal is based on bid items. Use bid items based import option.");
                            return;
                        }
                    }

                    // With Check1[1] unchecked, only lines of the phase in Text1[30] are read;
                    // with it checked, lines of every phase are read, still in line number order.
                    if (Check1[1].CheckState == CheckState.Unchecked)
                    {
                        // get each proposal line with a nonzero total
                        sql = "Select cstcde,dscrpt,ttlprp From PrpLin Where RecNum = " + RecTyp.ToString() + " and phsnum = " + PhsNum.ToString() + " and ttlprp <> 0" + " Order By prplin.linnum";
                    }
                    else
                    {
                        // get each proposal line with a nonzero total
                        sql = "Select cstcde,dscrpt,ttlprp From PrpLin Where RecNum = " + RecTyp.ToString() + " and ttlprp <> 0" + " Order By prplin.linnum";
                    }

                    // The code reads the converted fields at indexes 1 to 3 as cstcde, dscrpt and
                    // ttlprp.
                    colshw = new string[4];
                    // loop through the proposal lines
                    row = db.ReadData(sql);
                    data = row.GetFieldData();
                    if (data.Count > 0)
                    {
                        foreach (string field in data)
                        {
                            colshw = MBString.ConvertToStringArray(field);
                            Prg_Num = MBString.Str_Num_Val(colshw[3]);
                            if (System.Math.Abs(Prg_Num) > 0M)
                            {
                                // The match key is the cost code text followed by the description,
                                // so "12" and "Framing" give "12Framing".
                                sorter = colshw[1] + colshw[2];
                                // On the first line the list is still empty, so the search is
                                // skipped and Lst_Pos is still 0 from its declaration.
                                if (CdeSch > 0)
                                {
                                    Lst_Pos = MBString.Str_Sch_Lst(Fls_Lst, sorter);
                                }

                                if (Lst_Pos > 0)
                                {
                                    // A repeated code and description pair is merged, so lines of
                                    // 400 and 600 for "12Framing" leave a single entry of 1,000.
                                    Prc_Lst[Lst_Pos] += Prg_Num;
                                }
                                else
                                {
                                    // A new pair grows all four arrays together to CdeSch + 1, so
                                    // index CdeSch is valid in each of them.
                                    CdeSch++;
                                    System.Array.Resize(ref Fun_Lst, CdeSch + 1);
                                    System.Array.Resize(ref Prc_Lst, CdeSch + 1);
                                    System.Array.Resize(ref Fls_Lst, CdeSch + 1);
                                    System.Array.Resize(ref cdedld_Lst, CdeSch + 1);

                                    // The cost code is kept as a number for the later name and
                                    // division lookups.
                                    Fun_Lst[CdeSch] = MBString.Str_Num_Val(colshw[1]);
                                    Prc_Lst[CdeSch] = Prg_Num;
                                    Fls_Lst[CdeSch] = sorter;
                                    cdedld_Lst[CdeSch] = colshw[2];
                                }
                            }
                        }

                        // Per-line mode writes one grid row for each entry in the order first
                        // seen.
                        if (Option1[0].Checked == true)
                        {
                            // each line on each progress bill lines up with each proposal line for this job
                            for (int I = 1; I <= CdeSch; I++)
                            {
                                if (Fun_Lst[I] == 0M)
                                {
                                    // Rows are tab-separated cells ended by "\r", and the amount
                                    // is written into two cells. A code of zero leaves the code
                                    // cell blank and puts the description in the next cell.
                                    Rcd_Txt = Rcd_Txt + "\t\t" + cdedld_Lst[I] + "\t\t" + Prc_Lst[I].ToString(Num_Fmt) + "\t\t" + Prc_Lst[I].ToString(Num_Fmt) + "\r";
                                }
                                else
                                {
                                    // Looks up cdenme in cstcde where recnum equals the entry's
                                    // cost code, to show as "code - name".
                                    cstcde_Definition = MiddleMan.GetField(db, "cstcde", "cdenme", Fun_Lst[I].ToString(), "recnum");
                                    Rcd_Txt = Rcd_Txt + "\t" + Fun_Lst[I].ToString() + " - " + cstcde_Definition + "\t" + cdedld_Lst[I] + "\t\t" + Prc_Lst[I].ToString(Num_Fmt) + "\t\t" + Prc_Lst[I].ToString(Num_Fmt) + "\r";
                                }
                            }
                        }
                        else
                        {
                            // Division mode writes one row per cost division, holding the sum of
                            // all entries whose cost code belongs to it.
                            for (int J = 1; J <= CdeSch; J++)
                            {
                                CstCde = MiddleMan.GetField(db, "cstcde", "divnum", Fun_Lst[J].ToString(), "recnum");
                                Cnt++;
                                // CdeLst grows before the search but its new slot is filled only
                                // after it. The first entry of a division is therefore not found
                                // and writes a row, and later entries of the same division are
                                // found and skipped.
                                System.Array.Resize(ref CdeLst, Cnt + 1);
                                CdeDta = CstCde;
                                Cst_Cde = 0M;
                                Lst_Pos = MBString.Str_Sch_Lst(CdeLst, CstCde);
                                if (Lst_Pos == 0)
                                {
                                    // Re-reads every entry's division and adds the amounts that
                                    // match. For example, codes in divisions 1, 1 and 2 with 500,
                                    // 300 and 200 give 800 for division 1 at J = 1 and 200 for
                                    // division 2 at J = 3.
                                    for (int K = 1; K <= Fun_Lst.GetUpperBound(0); K++)
                                    {
                                        CdeDta = MiddleMan.GetField(db, "cstcde", "divnum", Fun_Lst[K].ToString(), "recnum");
                                        if (CdeDta == CstCde)
                                        {
                                            Cst_Cde = Cst_Cde + Prc_Lst[K];
                                        }
                                    }

                                    // A division whose amounts net to zero gets no row.
                                    if (System.Math.Abs(Cst_Cde) > 0M)
                                    {
                                        // The division name comes from cstdiv.divnme where recnum
                                        // equals the division number.
                                        CdeDta = MiddleMan.GetField(db, "cstdiv", "divnme", CstCde, "recnum");
                                        Rcd_Txt = Rcd_Txt + CstCde + " - " + CdeDta + "\t\t\t\t" + Cst_Cde.ToString(Num_Fmt) + "\t\t" + Cst_Cde.ToString(Num_Fmt) + "\r";
                                    }
                                }
                                CdeLst[Cnt] = CstCde;
                            }
                        }

                        // Writes the whole built text into the grid starting at row 1, column 0.
                        GridManager.Grd_Put(Grid1, 1, 0, 1, 0, Rcd_Txt);
                        Clc_Ttl(db);
                        // The import is not saved; setting Changes to -1 leaves the record flagged
                        // as changed until the user saves it.
                        Changes = -1;
                    }
                    else
                    {
                        // Reached when the query returns no rows, for example when the phase
                        // filter excludes every line.
                        MBMessageBox.mbMsgBox("No proposal detail found for this job/phase!");
                    }
                }
                else
                {
                    MBMessageBox.mbMsgBox("Job# needs to be entered first.");
                }
            }
        }

        /// <summary>
        /// The Invoice menu runs exactly what the sixth View button (index 5) runs.
        /// </summary>
        public void Mnu_Invoice_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[5], eventArgs);
        }

        /// <summary>
        /// Moves focus to the toolbar New button before running its handler, so the same path runs
        /// as a toolbar click.
        /// </summary>
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Set_Fcs((ToolStripButton)this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        /// <summary>
        /// Closes the current posted application and creates the next one. The current record is
        /// saved as Closed, New_Rcd and Frm_Pst_Txt carry its text and custom field values onto a
        /// new record, and the amounts are rolled forward. The new record is then saved in the same
        /// transaction and redisplayed once the transaction commits.
        /// </summary>
        public void Mnu_Next_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return ;
                }
            }
            
            int Atr_Flg = 0;
            decimal NxtRcd = 0M;
            string RcdLst = string.Empty;
            string Rcd_Srt = string.Empty;
             decimal arnum = default(decimal);
          string CurGrdCmp = string.Empty;
            bool saved = false;


            // Sec_Msg returning true means the user may not save on this form, so nothing happens.
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;

            //validate the status needs to be "Posted"
            if (MBString.Str_Num_Val(Text1[35].Text) != 3M)
            {
                MBMessageBox.mbMsgBox("Unable to create next application. Status needs to be Posted!");
                return;
            }
            // GrdCmp holds a snapshot of the grid text taken elsewhere. Any difference means
            // unsaved grid edits, which would roll forward amounts that were never posted.
            CurGrdCmp = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
            //make sure that the grid has not been changed. This will cause the next rev to not calculate correctly
            if (CurGrdCmp != GrdCmp)
            {
                MBMessageBox.mbMsgBox("Unable to create next application. Changes have been made to the grid!");
                return;
            }

            if (MBMessageBox.mbMsgBox("Reminder: A new record will be created and this one will become Closed.\n\nDo you want to continue?", 36, "") == MBMessageBox.mbYes)
            {
                // The form text is copied while the status still reads Posted, before it is set to
                // Closed, and is pasted onto the new record later.
                CpyTxt = FormManager.Frm_Cpy_Txt(this);

                //save a current list of the UDFs
                _copyUDMan = new UDFManager();
                // Custom field values are copied into new UDFObject instances in _copyUDMan. After
                // New_Rcd they are restored by matching TableDotField.
                foreach (UDFObject udf in _udfMan.UDFData)
                {
                    UDFObject dataItem = new UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox);
                    _copyUDMan.UDFData.Add(dataItem);
                }

                arnum = MBString.Str_Num_Val(Text1[0].Text); //get the file recnum

                // Work goes on only when Frm_Vfy_Txt returns nonzero and Dbs_Grd_Vld returns zero;
                // otherwise nothing is saved and the cursor has not yet been changed.
                if (FormManager.Frm_Vfy_Txt(this, arnum) != 0 && DBFunctions.Dbs_Grd_Vld(Grid1, 0) == 0)
                {
                    //validate the required fields before saving

                    string missingRequiredFieldName;  //out parameter value from FormManager.HasRequiredUDFFields

                    // Custom field data is loaded for the current record when none is held yet, so
                    // the checks below have something to test.
                    if (_udfMan.UDFData.Count == 0)
                        _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));

                    if (_udfMan.UDFData.Count > 0)
                    {
                        // When the custom fields screen is open, its own verification is used and
                        // a zero result stops the command; otherwise the entries are checked
                        // without the screen and the screen is shown on failure.
                        if (customFields != null && customFields.Visible == true)
                        {
                            customFields.Focus();
                            if (FormManager.Frm_Vfy_Txt(customFields, MBString.Str_Num_Val(Text1[0].Text)) == 0)
                                return;
                            else
                                this.Focus();
                        }
                        else
                        {
                            if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                            {
                                UserDefinedFields.DefInstance.HasInvalidEntry = true; //mark the cf instance as having invalid entries to display bold "Invalid Entries"
                                ShowCustomFieldsScreen(false, true); //show the Custom Fields screen
                                return;
                            }
                        }
                    }

                    // A missing required custom field stops the command before anything is saved.
                    // Focus goes to that field, either on the open bolted screen or on the Custom
                    // Fields screen.
                    if (!FormManager.HasUDFRequiredFields(_udfMan, arnum, out missingRequiredFieldName))
                    {
                        if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible == true)
                        {
                            customFields.MissingTableDotField = missingRequiredFieldName;
                            customFields.Focus();
                            customFields.SetFocusToMissingRequiredField();
                        }
                        else
                        {
                            UserDefinedFields.DefInstance.MissingTableDotField = missingRequiredFieldName; //set the value for the missing field (if there is one)
                            ShowCustomFieldsScreen(false, true); //show the Custom Fields screen
                        }
                        return;
                    }


                    //Now change the status to "Closed"
                    Text1[35].Text = "4";

                    // The wait cursor and grid redraw are reset at the end of the method on every
                    // path that gets this far.
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    Grid1.Redraw = false;
                    using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            // Closing the current record and creating the next one are both done
                            // in this transaction, and Commit is reached only after both saves and
                            // the bill type update.
                            using (Transaction dbTransaction = db.BeginTransaction())
                            {
                                string idref = string.Empty;
                                // Dbs_Sav_Frm returns the saved record number, or zero when the
                                // save did not happen, and passes back the idref used to link the
                                // grid lines.
                                NxtRcd = DBFunctions.Dbs_Sav_Frm(dbTransaction, ref LstRcd, ThsFle, this, Rcd_Srt, out idref);
                                if (NxtRcd != 0M)
                                {
                                    LstRcd = NxtRcd.ToString();
                                    RcdLst = NxtRcd.ToString();

                                    Dictionary<string, string> fields = new Dictionary<string, string>();
                                    fields.Add("_idref", idref);
                                    fields.Add("recnum", NxtRcd.ToString());

                                    // Grid lines go to the aialin table, stamped with the parent's
                                    // _idref and recnum.
                                    DBFunctions.SaveGrid(dbTransaction, "aialin", this.Grid1, fields);

                                    Changes = 0;

                                    _udfMan.Changes = false; // UDF button will return to black

                                    // New_Rcd must come before Frm_Pst_Txt: it starts a blank
                                    // record inside the same transaction, and the copied text is
                                    // then pasted onto it.
                                    New_Rcd(dbTransaction);
                                    FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

                                    //restore the UDFs
                                    foreach (UDFObject udfColumn in _copyUDMan.UDFData)
                                    {
                                        //find in the dictionary that was just added above in New_Rcd
                                        UDFObject dataItem = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                                        // Copied values whose TableDotField has no match in the
                                        // new record's custom fields are dropped.
                                        if (dataItem != null)
                                        {
                                            dataItem.Value = udfColumn.Value;
                                        }
                                    }

                                    //UpdateParentRecord It is important to do this after pasting the UDFs
                                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));


                                    // The new record starts at status 1, and Text1[4] goes up by
                                    // one, so 3 becomes 4.
                                    Text1[35].Text = "1";
                                    Text1[4].Text = (MBString.Str_Num_Val(Text1[4].Text) + 1).ToString();
                                    // Text1[11] is recomputed by Dte_New_Trm from its old value
                                    // and Text1[10].
                                    Text1[11].Text = MBDate.Dte_New_Trm(Text1[11].Text, Text1[10].Text);
                                    Text1[12].Text = "";
                                    Text1[13].Text = "";
                                    Text1[29].Text = "";
                                    Text1[38].Text = "";
                                    Text1[69].Text = "";
                                    Text1[50].Text = "";
                                    Text1[53].Text = "";
                                    Text1[54].Text = "";
                                    Text1[58].Text = "";
                                    Text1[59].Text = "";
                                    Text1[63].Text = "";
                                    Text1[64].Text = "";

                                    //original contract amount, current rev, current rev based on...
                                    Text1[71].Text = string.Empty;
                                    Text1[72].Text = string.Empty;
                                    Text1[73].Text = string.Empty;
                                    Text1[74].Text = string.Empty;

                                    for (int I = 1; I <= GridManager.Fnd_Lst(Grid1); I++)
                                    {
                                        // Rolls this period's amounts into the previous total: a
                                        // column 8 of 1,000.00 with a column 9 of 250.00 becomes
                                        // 1,250.00, and column 9 is cleared.
                                        Grid1.set_TextMatrix(I, 8, (MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 8)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 9))).ToString("###,###,##0.00"));
                                        Grid1.set_TextMatrix(I, 9, "");
                                        // Columns 12 and 13 roll forward the same way, with column
                                        // 13's amount added into column 12 and then cleared.
                                        Grid1.set_TextMatrix(I, 12, (MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 12)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 13))).ToString("###,###,##0.00"));
                                        Grid1.set_TextMatrix(I, 13, "");
                                        //Accrued Cost needs to be Cost to Date from the previous contract
                                        Grid1.set_TextMatrix(I, 20, MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 19)).ToString("###,###,##0.00"));
                                    }

                                    // Totals are calculated, two header fields are copied from
                                    // other totals (43 into 39 and 36 into 40), and the totals are
                                    // calculated again so they include the copied values.
                                    Clc_Ttl(db);
                                    Text1[39].Text = (MBString.Str_Num_Val(Text1[43].Text)).ToString();
                                    Text1[40].Text = (MBString.Str_Num_Val(Text1[36].Text)).ToString();
                                    Clc_Ttl(db);


                                    arnum = MBString.Str_Num_Val(Text1[0].Text); //get the file recnum
                                    idref = string.Empty;
                                    // The second save stores the rolled-forward record and returns
                                    // its new record number, which the grid lines, custom fields
                                    // and bill type below are attached to.
                                    NxtRcd = DBFunctions.Dbs_Sav_Frm(dbTransaction, ref LstRcd, ThsFle, this, Rcd_Srt, out idref);
                                    RcdLst = NxtRcd.ToString();

                                    fields = new Dictionary<string, string>();
                                    fields.Add("_idref", idref);
                                    fields.Add("recnum", NxtRcd.ToString());

                                    DBFunctions.SaveGrid(dbTransaction, "aialin", this.Grid1, fields);
                                    // The custom fields are pointed at the new record number, and
                                    // Changes is set to true before Save is called for them.
                                    _udfMan.UpdateParentRecord(NxtRcd);
                                    _udfMan.Changes = true;
                                    _udfMan.Save(dbTransaction, idref);


                                    //save the billtype to aiafrm
                                    if (Option1[0].Checked == true)
                                    {
                                        // The bill type is stored in aiafrm.bllbas: 1 when
                                        // per-line billing (Option1[0]) is selected, 0 when
                                        // billing by division.
                                        Atr_Flg = 1;
                                    }
                                    else
                                    {
                                        Atr_Flg = 0;
                                    }

                                    MiddleMan.IsUpdatedField(dbTransaction, "aiafrm", "bllbas", Atr_Flg.ToString(), RcdLst, "recnum", false);

                                    // If the second save returned zero, Commit is never called and
                                    // saved stays false, so the follow-up step below is skipped.
                                    if (NxtRcd != 0M)
                                    {
                                        dbTransaction.Commit();
                                        saved = true;
                                    }
                                }
                            }

                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            // SQL errors are logged and shown, and saved stays false; exceptions
                            // of other types are not caught here.
                            Log.Exception(ex);
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            //if we have a SQL Error, consider the Save not completed successfully
                        }
                    }

                    //once we get here, we consider the Save completed successfully, so let's do any "clean up" we need to before moving on
                    if (saved)
                    {
                        // When AssNew is -1, the user is shown the new record number.
                        if (GlobalConstants.AssNew == -1)
                        {
                            DBFunctions.Dbs_Sav_Frm_AssNewMsg(NxtRcd);
                        }

                        Changes = 0;

                        _udfMan.Changes = false;

                        // Recall redisplays the last saved record from LstRcd, so the form shows
                        // what was actually stored.
                        Mnu_Recall_Click(Mnu_Recall, eventArgs);
                    }
                }
            }

            // Also reached when the user declines the prompt or validation fails at the first
            // check.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            Grid1.Redraw = true;
        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The notes text from before editing is passed to DisplayImportantNote.
            string originalNotes = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
                DisplayImportantNote(originalNotes);
            else
                ImportantNotes.Visible = false;
        }

        public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The form's period is put in the global PmPrd before the period screen opens.
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
        }

        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();

            // WndSql is cleared before any of the actions run.
            GlobalConstants.WndSql = "";
            // The chosen action is the sender's position in the Mnu_Pop array; an item not found
            // gives -1 and falls to the default case.
            int tagInt = System.Array.IndexOf<object>(Mnu_Pop, eventSender);

            switch (tagInt)
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;

                case 2:
                    using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Pck_Lst(db);
                    }
                    // After a pick, EntDta takes the grid's current cell text.
                    this.EntDta = Grid1.CtlText;
                    break;

                case 4:
                    // Overridden grid cells are set before the shared button handler runs; unlike
                    // the default case, this call passes no sort list.
                    SetOverriddenGridCells(true);
                    GridManager.Grd_Btn(Grid1, System.Array.IndexOf<object>(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    break;

                // All other Mnu_Pop_Click events
                default:
                    GridManager.Grd_Btn(Grid1, System.Array.IndexOf<object>(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                    this.EntDta = Grid1.CtlText;
                    break;
            }
            // Every choice ends by returning focus through Grd_Pop_Fcs.
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Post_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }
            
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Posting is refused while the record has unsaved changes, so only stored data is
                // posted.
                if (IsRecordChanged() != 0)
                {
                    MBMessageBox.mbMsgBox("Reminder: Your changes need to be saved before invoicing!");
                    return;
                }

                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                    return;
                Post(db);
            }
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A Frm_Ext_Msg result of 2 cancels the command. A result of 6 saves first and stops
            // if the record is still changed afterwards. Any other result prints the stored record
            // without saving.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            // The report is told which record to print, for example "aiafrm.recnum,125", and
            // RptMn1 to RptMn3 select the report menu entry before the print screen opens.
            GlobalConstants.PrtRecNum = "aiafrm.recnum," + Text1[0].Text;
            GlobalConstants.RptMn1 = 3;
            GlobalConstants.RptMn2 = 7;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Uses the same unsaved-changes handling as Print before another record is loaded.
            int Frm_Sts = FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch (Frm_Sts)
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Lst_Rcd works out which record to show from LstRcd, which it can also
                // update.
                Dsp_Rcd(db, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }

            FormManager.Frm_Nxt_Tab(this);
        }

        public void Mnu_ReleaseRet_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string retentionOrHoldback = "retention";

            // Only the wording of the prompt depends on the product edition; the fields cleared
            // are the same.
            if (GateKeeper.GetProductEdition() == ProductEdition.Construction)
                retentionOrHoldback = "holdback";

            if (MBMessageBox.mbMsgBox("This will set all " + retentionOrHoldback + " rates to zero and recalculate the application.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
            {
                return;
            }

            Text1[2].Text=""; //Overall Ret Precentage
            Text1[8].Text=""; //Material Pay Application Ret Percentage
            Text1[41].Text="";//Materials on Site Ret Percentage

            // Retention rates are cleared on every grid row up to the last one Fnd_Lst reports,
            // and the recalculation below reapplies them as zero.
            for(int r=1;r<=GridManager.Fnd_Lst(Grid1);r++)
            {
                Grid1.set_TextMatrix(r, 10, "");  //clear the I column: Retention Percentage
            }

            // Recalculation runs through the Calculate menu handler, so it updates the same values
            // as a manual recalculation.
            Mnu_Calculate_Click(Mnu_Calculate, eventArgs); //recalulate the grid

        }

        public void Mnu_Round_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int RndOne = 0;
            decimal CurFld = 0M;
            string TmpTxt = string.Empty;

            for (int I = 1; I <= GridManager.Fnd_Lst(Grid1); I++)
            {
                TmpTxt = Grid1.get_TextMatrix(I, 9);
                CurFld = MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 9));
                // Column 9 is rounded to a whole number, so 1,234.56 becomes 1235 and is written
                // as "1,235.00"; a result of zero leaves the cell untouched.
                RndOne = (int)MBNumber.Rnd_Num(CurFld, 0);
                if (RndOne != 0)
                {
                    Grid1.set_TextMatrix(I, 9, RndOne.ToString("###,###,##0.00"));
                }
                // The form is marked changed only when the cell text actually differs, so a cell
                // already reading "1,235.00" does not set Changes.
                if (Grid1.get_TextMatrix(I, 9) != TmpTxt)
                {
                    Changes = -1;
                }
            }

            // Lines are recalculated with mode 2, and LstClc records that mode as the last
            // calculation run.
            Clc_Lin(2);
            LstClc = 2;
        }
    }
}
