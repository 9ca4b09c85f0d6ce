/*
 * Bills service records and contracts from the form. Pst_Ctc picks status-10 service contracts
 * whose bill date falls in an entered range. It writes each chosen record number and a multiplier
 * of 1 as a tab-separated line in a temp file, then passes that file to Pst_Rcd. Pst_Rcd loads
 * each record into the form, stamps it with new numbers, period and dates, saves it through
 * Sav_Inv, and then calls UpdateContractInfo to move the source record's bill date forward and
 * mark due schedule lines billed. Trm_Sch, Set_Lgr_Act, Sav_Pmt and Srv_Cst are helpers that work
 * on the form's grids and text fields, which all these methods share.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    internal partial class Frm11_2 : VbxForm
    {
        /// <summary>
        /// Posts the NumRcd lines of file FilNme, each read as record number, tab, price
        /// multiplier. Each line is replayed through the form and saved. The method shows its own
        /// prompts and progress dialog and restores the cursor on every exit. It deletes FilNme
        /// only when the whole file has been processed.
        /// </summary>
        public void Pst_Rcd(NorveTor.SQL.Connection connection, int NumRcd, string FilNme, string OprDsc, string LstDte)
        {
            decimal TstCde;
            decimal SrvPrc;
            string SvrTmp = string.Empty;
            int SvrCst;
            decimal NumBil;
            string StrSql = string.Empty;
            string SvrRec = string.Empty;
            int SavRcd = 0;
            int NumPst = 0;
            bool DoPost = false;
            string confirmationMessage = "";

            if (NumRcd > 0)
            {
                // When periods come from invoice dates, a three-way prompt is shown. Yes keeps
                // per-record periods, No forces the current ledger period, and Cancel aborts.
                // postMultipleToCurrentPeriod is reset to false first, so only an explicit No sets
                // it.
                if (GlobalConstants.UsePeriodSetFromDate)
                {
                    postMultipleToCurrentPeriod = false;
                    confirmationMessage = "Reminder: " + NumRcd + (NumRcd > 1 ? " records" : " record") + " will be posted." + GlobalConstants.CrtLnf;
                    confirmationMessage += "Due to your company settings, the program will set the posting period using the invoice date" + (NumRcd > 1 ? " from each record." : ".") + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                    confirmationMessage += "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                    confirmationMessage += "Click No to post to the current period " + LedgerProps.DefaultPeriod.ToString() + ".";

                    switch ((int)MBMessageBox.mbMsgBox(confirmationMessage, MBMessageBox.mbYesNoCancel))
                    {
                        case MBMessageBox.mbCancel:
                            // Cancel
                            Cursor.Current = Cursors.Default;
                            return;

                        case MBMessageBox.mbNo:
                            // Post all to current period
                            postMultipleToCurrentPeriod = true;
                            DoPost = true;
                            break;

                        case MBMessageBox.mbYes:
                            DoPost = true;
                            break;
                    }

                }
                else
                {
                    if (MBMessageBox.mbMsgBox("Reminder: " + NumRcd + (NumRcd > 1 ? " records" : " record") + " will be posted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", MBMessageBox.mbYesNo | MBMessageBox.mbQuestion) == MBMessageBox.mbYes)
                    {
                        DoPost = true;
                    }
                }

                // DoPost stays false when the user answered No to the two-button prompt, so
                // nothing is posted.
                if (!DoPost)
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

            }
            else
            {
                MBMessageBox.mbMsgBox("No records were found to post!");
                Cursor.Current = Cursors.Default;
                return;
            }

            // The form is disabled while the cancel dialog is up. DoEvents lets the dialog paint
            // before the loop starts.
            CancelDialog.DefInstance.Text = "Post Service Records";
            CancelDialog.DefInstance.Lbl_Dlg.Text = "Posting Service " + OprDsc + "." + GlobalConstants.CrtLnf + "Press Cancel to quit.";
            CancelDialog.DefInstance.Visible = true;
            Application.DoEvents();
            Enabled = false;

            GenReader FleIn = new GenReader(FilNme);

            while ((StrSql = FleIn.ReadLine()) != null)
            {
                // Pumping messages on each line lets a Cancel press take effect. A nonzero
                // GlobalConstants.StpPrt stops the run between records and leaves the temp file in
                // place.
                System.Windows.Forms.Application.DoEvents();
                if ((GlobalConstants.StpPrt != 0))
                {
                    FleIn.Dispose();
                    Enabled = true;
                    CancelDialog.DefInstance.Visible = false;
                    MBMessageBox.mbMsgBox("Posting halted! " + NumPst + " records were posted.");
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // The first tab field is the record number. StrSql is passed by ref and then read
                // as the multiplier, so the rest of the line is expected to hold it. For a line
                // "1042\t1", the record is 1042 and SrvPrc is 1.
                SvrRec = MBString.Str_Nxt_Str(1, ref StrSql, "\t");
                TstCde = MBString.Str_Num_Val(SvrRec);
                SrvPrc = MBString.Str_Num_Val(StrSql);
                // ignorePriorityChange is set before Dsp_Rcd loads the source record into the form
                // controls.
                ignorePriorityChange = true;
                Dsp_Rcd(connection, TstCde);
                // Only route posting trims the schedule grid to rows due by LstDte and then
                // re-renders Grid1 with redraw suspended.
                if (OprDsc.Trim() == "Routes")
                {
                    Grid1.Redraw = false;
                    Trm_Sch(LstDte);
                    GridManager.Grd_Ren(Grid1, 1);
                    GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
                    Grid1.Redraw = true;
                }
                // The status is read from the combo after the record is displayed. The value 9
                // enables price scaling below and the schedule update in UpdateContractInfo.
                SvrCst = (int)MBString.Str_Num_Val(ServInvComb[1].Text);
                // Text1[0] and the line GUIDs are blanked, and fields 1 and 79 get the next values
                // from GetNextField. The copy therefore carries fresh identifiers rather than
                // those of the loaded record.
                Text1[0].Text = "";
                ClearLineGuids();
                // Text1[55] is moved out and cleared. Its value is written into fields 76 and 2
                // once the dates are set.
                SvrTmp = Text1[55].Text;
                Text1[55].Text = "";
                Text1[79].Text = MiddleMan.GetNextField(connection, Text1[79].DataField);
                Text1[1].Text = MiddleMan.GetNextField(connection, Text1[1].DataField);

                // Set period, year and dates on the new record
                int Period;
                int Year;
                // The period and year come from the toolbar button. Fields 99 and 111 get the
                // calendar month and year for that period, and fields 51 and 103 get today's date.
                mbToolBar1.GetPeriodAndYearFromButton(out Period, out Year);
                Text1[47].Text = Period.ToString();
                Text1[95].Text = Year.ToString();
                Text1[99].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, Year, Period, true);
                Text1[111].Text = Text1[99].Text;
                Text1[51].Text = MBDate.CurDte();
                Text1[103].Text = Text1[51].Text;

                Text1[76].Text = SvrTmp;
                Text1[2].Text = SvrTmp;
                Set_Dte(3);
                // Scaling only happens for a positive multiplier on a status-9 record. For
                // example, a Grid2 quantity of 3 with SrvPrc 2 becomes 6, formatted as currency.
                // With the multiplier 1 written by Pst_Ctc, values stay numerically the same.
                if ((SrvPrc > decimal.Zero) & SvrCst == 9)
                {
                    for (int Inx = 1; Inx <= GridManager.Fnd_Lst(Grid2); Inx++)
                    {
                        // Only grid rows whose column 2 is empty are scaled, and a zero in column
                        // 7 is left as it is.
                        if (string.IsNullOrEmpty(Grid2.get_TextMatrix(Inx, 2)))
                        {
                            NumBil = MBString.Str_Num_Val(Grid2.get_TextMatrix(Inx, 7));
                            if (NumBil != decimal.Zero)
                                Grid2.set_TextMatrix(Inx, 7, MBString.Str_Fmt_Cur(NumBil * SrvPrc));
                        }
                    }
                    // Fields 86 and 89 are scaled only when an override box is checked. Fields 82
                    // and 85 are always scaled. All four are formatted with 0 decimals.
                    if ((chkOverride_Taxable.CheckState == CheckState.Checked) | (chkOverride_NonTax.CheckState == CheckState.Checked))
                    {
                        Text1[86].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[86].Text) * SrvPrc, 0);
                        Text1[89].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[89].Text) * SrvPrc, 0);
                    }
                    Text1[82].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[82].Text) * SrvPrc, 0);
                    Text1[85].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[85].Text) * SrvPrc, 0);
                    // Recalculating after scaling keeps the totals consistent with the changed
                    // lines before the save.
                    Mnu_Calculate_Click(Mnu_Calculate, new EventArgs());
                }
                // NumPst is counted before Sav_Inv runs, so the halt and completion messages
                // include a record whose save was attempted.
                NumPst++;
                // Any Sav_Inv result other than -1 ends the whole run. It stores the record
                // number, status and date in the mstr fields, re-enables the form, closes the
                // dialog and resets to a new record. It returns without deleting the file or
                // showing the completion message.
                if (Sav_Inv(1, 0, ref SavRcd, SvrCst, true, false) != -1)
                {
                    mstrRecNum = SvrRec;
                    mintLstStat = SvrCst;
                    mstrLstDte = LstDte;
                    Enabled = true;
                    FleIn.Dispose();
                    CancelDialog.DefInstance.Close();
                    Changes = 0;
                    _udfMan.Changes = false;
                    Mnu_New_Click(Mnu_New, new EventArgs());
                    return;
                }

                // This runs only after Sav_Inv returned -1, and it updates the source record's
                // billing dates.
                UpdateContractInfo(connection, SvrRec, SvrCst, LstDte);
            }
            FleIn.Dispose();
            Enabled = true;
            // A failure to delete the temp file is logged and does not stop completion.
            try
            {
                FileIO.Delete(FilNme);
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
            }
            // Changes and the UDF change flag are cleared before Mnu_New, so the reset does not
            // trigger an unsaved-changes prompt.
            Changes = 0;
            _udfMan.Changes = false;
            Mnu_New_Click(Mnu_New, new EventArgs());
            CancelDialog.DefInstance.Close();
            Cursor.Current = Cursors.Default;
            MBMessageBox.mbMsgBox("Posting complete! " + NumPst + " records posted.");

        }

        /// <summary>
        /// Updates a source service record after it has been posted. Inside one transaction it
        /// advances srvinv.bildte by the record's bill cycle, and for status 9 it dates schedule
        /// lines that have come due. A SQL error rolls back both and only reports the failure,
        /// because the invoice is already saved.
        /// </summary>
        public void UpdateContractInfo(NorveTor.SQL.Connection connection, string RcdNmb, int InvSts, string LstDte)
        {
            string qry;
            string fldNme;
            string strCurDte = string.Empty;
            decimal RcrBil;
            decimal NumRec;
            string Flds = string.Empty;
            string invFlds;
            int RcrPrd;
            string curVal;
            string rtnSts = string.Empty;
            decimal SchRcd;

            // invFlds holds bildte and bilcyc joined by a tab. It is empty when no srvinv row has
            // that record number, and the bill date update is then skipped.
            invFlds = MiddleMan.GetField(connection, "srvinv", "bildte,bilcyc", RcdNmb, "recnum");

            // Now that we have the original dates, we can post the new dates.
            try
            {
                // The transaction is committed only after both steps. If an exception is thrown,
                // the using block disposes it without a commit.
                using (var transaction = connection.BeginTransaction())
                {
                    if (invFlds.Length > 0)
                    {
                        curVal = MBString.Str_Nxt_Str(1, ref invFlds, "\t");
                        RcrPrd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invFlds, "\t"));
                        // Cycle codes map to 1 week, 2 weeks, 1, 2, 3 or 6 months, or 1 year. For
                        // example, a bill date and cycle 3 give the same day one month later. For
                        // any other code strCurDte stays empty, and that empty value is what gets
                        // written.
                        switch (RcrPrd)
                        {
                            case 1:
                                {
                                    strCurDte = DateFunctions.Dte_Nxt_Dte(curVal, DateAdvance.Week, 1);
                                    break;
                                }
                            case 2:
                                {
                                    strCurDte = DateFunctions.Dte_Nxt_Dte(curVal, DateAdvance.Week, 2);
                                    break;
                                }
                            case 3:
                                {
                                    strCurDte = DateFunctions.Dte_Nxt_Dte(curVal, DateAdvance.Month, 1);
                                    break;
                                }
                            case 4:
                                {
                                    strCurDte = DateFunctions.Dte_Nxt_Dte(curVal, DateAdvance.Month, 2);
                                    break;
                                }
                            case 5:
                                {
                                    strCurDte = DateFunctions.Dte_Nxt_Dte(curVal, DateAdvance.Month, 3);
                                    break;
                                }
                            case 6:
                                {
                                    strCurDte = DateFunctions.Dte_Nxt_Dte(curVal, DateAdvance.Month, 6);
                                    break;
                                }
                            case 7:
                                {
                                    strCurDte = DateFunctions.Dte_Nxt_Dte(curVal, DateAdvance.Year, 1);
                                    break;
                                }
                        }
                        MiddleMan.IsUpdatedField(transaction, "srvinv", "bildte", strCurDte, RcdNmb, "recnum", false);
                    }

                    // NumRec is the numeric form of the record number and is placed directly in
                    // the schedule queries.
                    NumRec = MBString.Str_Num_Val(RcdNmb);
                    if (InvSts == 9)
                    {
                        Flds = "findte,bildte,schdte,linnum";
                        qry = "Select " + Flds + " from srvsch where recnum = " + NumRec;

                        string[] invSch = new string[5];

                        // Readdata
                        RowData rowDataRet = MiddleMan.ReadData(transaction, qry);
                        List<string> lstData = rowDataRet.GetFieldData();

                        if (lstData.Count > 0)
                        {
                            foreach (string lstItems in lstData)
                            {
                                // As the fields are used here, index 1 holds findte, 2 bildte, 3
                                // schdte and 4 linnum, in the order they were selected.
                                invSch = MBString.ConvertToStringArray(lstItems);
                                // When VfyComp is -1, findte is the due date. When VfyComp is 0,
                                // schdte is the due date, as the two branches' comments state. Any
                                // other value leaves the schedule untouched.
                                if (VfyComp == -1)
                                {
                                    //Invoice from Schedule if comp by Schedule Date
                                    RcrBil = MBString.Str_Num_Val(invSch[1]);
                                    SchRcd = MBString.Str_Num_Val(invSch[2]);
                                    // A line is billed only if its bildte reads as zero, its due
                                    // date is set, and that due date is on or before LstDte.
                                    if (SchRcd == decimal.Zero && RcrBil > decimal.Zero && MBDate.Date2Num(invSch[1]) <= MBDate.Date2Num(LstDte))
                                    {
                                        fldNme = "bildte";
                                        qry = "Select recnum from srvsch where linnum = " + invSch[4] + " and recnum = " + NumRec;
                                        strCurDte = MBDate.CurDte();
                                        // Dbs_Upd_Qry writes today's date into bildte for the
                                        // schedule row selected by linnum and record number.
                                        MiddleMan.Dbs_Upd_Qry(transaction, qry, fldNme, strCurDte);
                                    }
                                }
                                else if (VfyComp == 0)
                                {
                                    //Invoice from Schedule if comp by Last Occurance
                                    RcrBil = MBString.Str_Num_Val(invSch[3]);
                                    // This branch mirrors the one above but tests schdte instead
                                    // of findte.
                                    SchRcd = MBString.Str_Num_Val(invSch[2]);
                                    if (SchRcd == decimal.Zero && RcrBil > decimal.Zero && MBDate.Date2Num(invSch[3]) <= MBDate.Date2Num(LstDte))
                                    {
                                        fldNme = "bildte";
                                        qry = "Select recnum from srvsch where linnum = " + invSch[4] + " and recnum = " + NumRec;
                                        strCurDte = MBDate.CurDte();
                                        MiddleMan.Dbs_Upd_Qry(transaction, qry, fldNme, strCurDte);
                                    }
                                }
                            }
                        }
                    }

                    transaction.Commit();
                }
            }
            catch (NorveTor.SQL.Exceptions.SQLException ex)
            {
                // The error is logged and shown. The message makes clear that the invoice was
                // posted even though its billing dates were not advanced.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MessageStrings.ShowSQLErrorMessage(ex.Message);
                MBMessageBox.mbMsgBox("Posting occurred, but Record# " + RcdNmb + " failed to be updated with the billing information.");
                return;
            }
        }

        /// <summary>
        /// Adds a cash payment row to srvpmt for service record Rcd, linked through _idref to that
        /// record's _idnum. A zero amount adds nothing. A negative amount is still recorded,
        /// because only the absolute value is tested.
        /// </summary>
        public void Sav_Pmt(NorveTor.SQL.Transaction transaction, decimal Rcd, int postingYear, int ActPrd, decimal CshAmt, decimal LgrRef)
        {
            if (Math.Abs(CshAmt) > decimal.Zero)
            {
                string _idnumVal = MiddleMan.GetField(transaction, "srvinv", "_idnum", Rcd.ToString(), "recnum");

                List<RecordDataInfo> recDataList = new List<RecordDataInfo>();
                recDataList.Add(new RecordDataInfo("_idref", _idnumVal));
                recDataList.Add(new RecordDataInfo("recnum", Rcd.ToString()));
                recDataList.Add(new RecordDataInfo("dscrpt", "Cash"));
                recDataList.Add(new RecordDataInfo("chkdte", MBDate.CurDte()));
                recDataList.Add(new RecordDataInfo("actper", ActPrd.ToString()));
                recDataList.Add(new RecordDataInfo("amount", CshAmt.ToString()));
                recDataList.Add(new RecordDataInfo("lgrrec", LgrRef.ToString()));
                recDataList.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                MiddleMan.AddNewChildRecord(transaction, "srvpmt", recDataList);
            }
        }

        /// <summary>
        /// Fills in ledger accounts on Grid2 lines that have a positive amount (column 10) and no
        /// ledger reference yet (column 22). Taxable lines, where column 15 is "Yes", get SrvTax
        /// and all others get SrvNtx. The method returns 0, or -1 at the first line whose
        /// subaccount cannot be resolved.
        /// </summary>
        public int Set_Lgr_Act(NorveTor.SQL.Connection connection, decimal SrvTax, decimal SrvDpt, decimal SrvNtx)
        {
            string fldNme;
            string StrSql = string.Empty;
            int SubAct;
            string SubOut;
            int rowNum;
            decimal LgrRef;
            decimal Amt;
            // Row 0 is the header, so data rows run from 1 to Rows-1.
            for (rowNum = 1; rowNum <= Grid2.Rows - 1; rowNum++)
            {
                Amt = MBString.Str_Num_Val(Grid2.get_TextMatrix(rowNum, 10));
                LgrRef = MBString.Str_Num_Val(Grid2.get_TextMatrix(rowNum, 22));
                fldNme = Grid2.get_TextMatrix(rowNum, 15);
                if (Amt > decimal.Zero && LgrRef == decimal.Zero)
                {
                    if (fldNme == "Yes")
                    {
                        // Column 22 gets "account - short name", for example "4010 - " followed by
                        // the lgract shtnme.
                        Grid2.set_TextMatrix(rowNum, 22, SrvTax.ToString().Trim() + " - " + MiddleMan.GetField(connection, "lgract", "shtnme", SrvTax.ToString(), "recnum"));
                        SubAct = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", SrvTax.ToString(), "recnum"));
                        // A nonzero subact marks an account that needs a subaccount. In that case
                        // SrvDpt must be positive and an lgrsub row must match both department and
                        // account.
                        if (SubAct != 0)
                        {
                            if (SrvDpt > decimal.Zero)
                            {
                                Dictionary<string, string> fldData = new Dictionary<string, string>();
                                fldData.Add("recnum", SrvDpt.ToString());
                                fldData.Add("ctract", SrvTax.ToString());
                                SubOut = MiddleMan.GetField(connection, "lgrsub", "shtnme", fldData);
                                if (SubOut.Length > 0)
                                {
                                    Grid2.set_TextMatrix(rowNum, 23, SrvDpt.ToString().Trim() + " - " + SubOut);
                                }
                                else
                                {
                                    // The method stops at the first unresolved line. Earlier rows
                                    // keep the accounts already written into the grid.
                                    MBMessageBox.mbMsgBox("Unable to post. Subaccount on line# " + rowNum.ToString() + " not found");
                                    return -1;
                                }
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to post. Missing subaccount on line# " + rowNum.ToString());
                                return -1;
                            }
                        }
                    }
                    else
                    {
                        // Non-taxable lines follow the same account and subaccount rules, using
                        // SrvNtx.
                        Grid2.set_TextMatrix(rowNum, 22, SrvNtx.ToString().Trim() + " - " + MiddleMan.GetField(connection, "lgract", "shtnme", SrvNtx.ToString(), "recnum"));
                        SubAct = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", SrvNtx.ToString(), "recnum"));
                        if (SubAct != 0)
                        {
                            if (SrvDpt > decimal.Zero)
                            {
                                Dictionary<string, string> fldData = new Dictionary<string, string>();
                                fldData.Add("recnum", SrvDpt.ToString());
                                fldData.Add("ctract", SrvNtx.ToString());
                                SubOut = MiddleMan.GetField(connection, "lgrsub", "shtnme", fldData);
                                if (SubOut.Length > 0)
                                {
                                    Grid2.set_TextMatrix(rowNum, 23, SrvDpt.ToString().Trim() + " - " + SubOut);
                                }
                                else
                                {
                                    MBMessageBox.mbMsgBox("Unable to post. Subaccount on line# " + rowNum.ToString() + " not found");
                                    return -1;
                                }
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to post. Missing subaccount on line# " + rowNum.ToString());
                                return -1;
                            }
                        }
                    }
                }

            }

            return 0;
        }

        /// <summary>
        /// Builds one job cost line in JbCst for amount Cst. It returns -1 with JbCst empty when
        /// the invoice type lacks a cost code or cost type, or when the work order has no job.
        /// </summary>
        private int Srv_Cst(ref string JbCst, decimal Cst)
        {
            JbCst = "";

            if (SrvCde == decimal.Zero | SrvCsTyp == decimal.Zero)
            {
                MBMessageBox.mbMsgBox("Unable to post record. Missing 'Cost Code' or 'Cost Type' on invoice Type.\n\nSolution: Enter 'Cost Code' and 'Cost Type' on invoice type screen from invoice type detail button!", MBMessageBox.mbCritical);
                return -1;
            }
            if (Text1[42].Text.Length == 0) // Job Number
            {
                MBMessageBox.mbMsgBox("Unable to post record. This record requires the posting of job costs, but no Job has been designated on the work order!", MBMessageBox.mbCritical);
                return -1;
            }

            // The line has 14 tab-separated fields ending in "\r" instead of a tab. The field
            // order is vendor, job, invoice, description, reference, date, quantity, multiplier,
            // unit, cost code, cost type, cost, balance due and operator.
            JbCst = JbCst + Text1[79].Text + "\t"; //vendor
            JbCst = JbCst + Text1[42].Text + "\t"; //job
            JbCst = JbCst + Text1[1].Text + "\t"; // invoice
            JbCst = JbCst + "Service Invoice" + "\t"; // Description
            JbCst = JbCst + Text1[76].Text + "\t"; // reference
            JbCst = JbCst + MBDate.CurDte() + "\t"; // Date
            JbCst = JbCst + "22" + "\t"; //Quantity
            JbCst = JbCst + "1" + "\t"; //Multiplier
            JbCst = JbCst + "1" + "\t"; //Unit
            JbCst = JbCst + SrvCde.ToString() + "\t"; // cost code
            JbCst = JbCst + SrvCsTyp.ToString() + "\t"; // cost type
            // Cst is written twice, as the cost amount and as the invoice balance due.
            JbCst = JbCst + Cst.ToString() + "\t"; // cost amount
            JbCst = JbCst + Cst.ToString() + "\t"; // invoice balance due
            JbCst = JbCst + GlobalConstants.CurUsr + "\r"; //operator

            return 0;
        }

        /// <summary>
        /// Keeps only the Grid1 schedule rows that are unpaid and due by LstDte, and stamps their
        /// paid column 14 with LstDte. Every other row is removed. When VfyComp is neither -1 nor
        /// 0, the grid is walked but left unchanged.
        /// </summary>
        public void Trm_Sch(string LstDte)
        {
            string strCurVal;
            string PymVal;
            string strData;
            int Inx = 0;

            // After a RemoveItem, Inx is stepped back so that the row which moved up into that
            // slot is checked next.
            while (Inx < Grid1.Rows - 1)
            {
                Inx++;
                Grid1.Row = Inx;
                if (VfyComp == -1)
                {
                    //If comp by Schedule Date
                    strData = Grid1.get_TextMatrix(Grid1.Row, 10); //Column for Schedule Date
                    PymVal = Grid1.get_TextMatrix(Grid1.Row, 14); //Column of Paid in Full
                    // A row qualifies only when column 14 reads as zero and its date column is
                    // set. For example, with LstDte 03/31, an unpaid row dated 03/15 is stamped
                    // 03/31 and a row dated 04/10 is removed.
                    if (MBString.Str_Num_Val(PymVal) == decimal.Zero && MBString.Str_Num_Val(strData) > decimal.Zero)
                    {
                        if (MBDate.Date2Num(strData) <= MBDate.Date2Num(LstDte))
                        {
                            Grid1.set_TextMatrix(Grid1.Row, 14, LstDte);
                        }
                        else
                        {
                            // The grid is never shrunk below one data row. If the only remaining
                            // row must go, its cells from column 1 on are blanked and the scan
                            // ends.
                            if ((Inx == Grid1.Rows - 1) & (Inx == 1))
                            {
                                for (int Inz = 1; Inz <= Grid1.Cols - 1; Inz++)
                                    Grid1.set_TextMatrix(1, Inz, "");
                                return;
                            }
                            Grid1.RemoveItem(Inx);
                            Inx--;
                        }
                    }
                    else
                    {
                        // Rows that are already paid, or have no date, are dropped with the same
                        // one-row rule.
                        if ((Inx == Grid1.Rows - 1) & (Inx == 1))
                        {
                            for (int Inz = 1; Inz <= Grid1.Cols - 1; Inz++)
                                Grid1.set_TextMatrix(1, Inz, "");
                            return;
                        }
                        Grid1.RemoveItem(Inx);
                        Inx--;
                    }
                }
                else if (VfyComp == 0)
                {
                    //If comp by Last Occurance
                    strCurVal = Grid1.get_TextMatrix(Grid1.Row, 5); //Column for Last Occurance
                    PymVal = Grid1.get_TextMatrix(Grid1.Row, 14); //Column of Paid in Full
                    // Last-occurrence mode reads the date from column 5 instead of column 10. The
                    // keep, stamp and remove rules are the same.
                    if (MBString.Str_Num_Val(PymVal) == decimal.Zero && MBString.Str_Num_Val(strCurVal) > decimal.Zero)
                    {
                        if (MBDate.Date2Num(strCurVal) <= MBDate.Date2Num(LstDte))
                        {
                            Grid1.set_TextMatrix(Grid1.Row, 14, LstDte);
                        }
                        else
                        {
                            if ((Inx == Grid1.Rows - 1) & (Inx == 1))
                            {
                                for (int Inz = 1; Inz <= Grid1.Cols - 1; Inz++)
                                    Grid1.set_TextMatrix(1, Inz, "");
                                return;
                            }
                            Grid1.RemoveItem(Inx);
                            Inx--;
                        }
                    }
                    else
                    {
                        if ((Inx == Grid1.Rows - 1) & (Inx == 1))
                        {
                            for (int Inz = 1; Inz <= Grid1.Cols - 1; Inz++)
                                Grid1.set_TextMatrix(1, Inz, "");
                            return;
                        }
                        Grid1.RemoveItem(Inx);
                        Inx--;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the service contracts to bill into a temp file and posts them through Pst_Rcd.
        /// It first settles unsaved changes, validates the date range from the globals and applies
        /// the user's expired-contract setting.
        /// </summary>
        public void Pst_Ctc(NorveTor.SQL.Connection connection)
        {
            string LstDte = string.Empty;
            int NumRcd = 0;
            string StrSql = string.Empty;
            string FilNme = string.Empty;
            string LwrLmt = string.Empty;
            string UprLmt = string.Empty;
            string searchData = string.Empty;

            // Result 2 cancels. Result 6 saves and continues only if nothing is still marked
            // changed. Any other result continues without saving.
            int SaveResult = FormManager.Frm_Ext_Msg(IsRecordChanged());
            switch (SaveResult)
            {
                case 2: // Cancel
                    return;
                case 6: // Yes
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    var changed = IsRecordChanged();
                    if (changed != 0)
                    {
                        return;
                    }
                    break;
            }

            // Retrieve date range info entered in the Init Trigger
            UprLmt = GlobalConstants.CnPstFdt;
            // UprLmt is the start of the range and LwrLmt the end, as used in the query. Both
            // globals are cleared here, so a later call without a fresh entry sees empty dates.
            LwrLmt = GlobalConstants.CnPstLdt;
            GlobalConstants.CnPstFdt = ""; // Reset in config variables so global is not holding a value unless needed.
            GlobalConstants.CnPstLdt = ""; // Reset in config variables so global is not holding a value unless needed.

            // Check Dates entered into the textboxes for posting contracts
            if (!MBDate.MbIsDate(UprLmt) | !MBDate.MbIsDate(LwrLmt))
            {
                MBMessageBox.mbMsgBox("Unable to post. The date range you entered is not valid.");
                return;
            }
            // This check follows the MbIsDate test and stops on an empty date.
            if (UprLmt.Length == 0 | LwrLmt.Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to post. Date ranges are required in order to process Service Contract billings.");
                return;
            }

            if (MBMessageBox.mbMsgBox("Reminder: All Service Contracts with a Bill date between " + UprLmt + " and " + LwrLmt + " will be posted.", MBMessageBox.mbOKCancel | MBMessageBox.mbExclamation) == MBMessageBox.mbCancel)
            {
                return;
            }

            bool warningAccepted = false;

            // The setting key is the fixed prefix plus the current user, padded to 150 characters
            // and upper-cased to match MscTbl.dtanme.
            var recordInfoByTrackingIDExpiredContractsSetting = "M11M2ExCnt" + GlobalConstants.CurUsr;
            recordInfoByTrackingIDExpiredContractsSetting = MBString.Str_Pad_Wrd(recordInfoByTrackingIDExpiredContractsSetting, 150, false).ToUpper();

            var expiredContractPostingVal = (ExpiredContractPosting)MBString.Str_Num_Val(MiddleMan.GetField(connection, "MscTbl", "DtaLin", recordInfoByTrackingIDExpiredContractsSetting, "dtanme"));

            // IsValidContractDates can end the run, and it reports through warningAccepted whether
            // the user agreed to bill expired contracts.
            if (!IsValidContractDates(expiredContractPostingVal, UprLmt, LwrLmt, out warningAccepted))
            {
                return;
            }


            // Create temporary file
            FilNme = FileIO.CreateUniqueFileNameInTempfile();

            // A wait cursor is shown while contracts are read; Pst_Rcd resets it on every exit.
            GenWriter FleOut = new GenWriter(FilNme);
            Cursor.Current = Cursors.WaitCursor;
            // Only status 10 records are selected, with dates wrapped in # delimiters. Both ends
            // of the range are inclusive.
            StrSql = "Select recnum,conend,bildte from srvinv where srvinv.status = 10 And bildte >= #" + UprLmt + "# And bildte <= #" + LwrLmt + "#";

            string[] stmp = new string[4];
            // Readdata
            RowData executeQuery1 = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, StrSql);
            List<string> lstData = executeQuery1.GetFieldData();

            foreach (string lstItems in lstData)
            {
                // stmp[1] holds recnum, stmp[2] conend and stmp[3] bildte.
                stmp = MBString.ConvertToStringArray(lstItems);

                bool postThisRecord = false;

                if (stmp[2].Length > 0 && stmp[3].Length > 0)
                {
                    // These are newer contracts which have ending dates
                    if (MBDate.Date2Num(stmp[3]) <= MBDate.Date2Num(stmp[2])) // The bill date is on or before the contract end date.
                    {
                        // Overrides all settings and always invoices the contract.
                        postThisRecord = true;
                    }
                    else
                    {
                        // A setting value outside the three handled cases leaves postThisRecord
                        // false, so the contract is skipped.
                        switch (expiredContractPostingVal)
                        {
                            case ExpiredContractPosting.ePreventPosting: // Prevents expired contracts from being invoiced.
                                continue;

                            case ExpiredContractPosting.eAllowPosting: // Allows Expired Quotes and Expired Agreements to be invoiced or converted.
                                postThisRecord = true;
                                break;

                            case ExpiredContractPosting.eWarnPosting: // Displays a warning message asking the user if they want to continue to invoice or convert expired contracts.
                                if (!warningAccepted)
                                {
                                    continue;
                                }

                                postThisRecord = true;
                                break;

                        }
                    }
                }
                else
                {
                    // These are legacy contracts which lack the contract ending date
                    // which are always invoiced.
                    postThisRecord = true;
                }

                if (postThisRecord)
                {
                    NumRcd++;
                    // The multiplier 1 makes Pst_Rcd leave contract amounts numerically unchanged
                    // when it scales them.
                    FleOut.WriteLine(stmp[1] + "\t" + "1");
                }

            }
            FleOut.Dispose();
            // LstDte is still empty here. "Contracts" keeps Pst_Rcd from trimming the route
            // schedule. With zero records, Pst_Rcd reports that none were found.
            Pst_Rcd(connection, NumRcd, FilNme, "Contracts", LstDte);
        }

    }
}
