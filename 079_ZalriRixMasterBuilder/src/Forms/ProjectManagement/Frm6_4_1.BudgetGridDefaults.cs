/*
 * Event handlers for a project-management form: one fills in default values as the user moves
 * between cells of the second grid, and the rest answer its menu items. The grid handler branches
 * on the current column and builds each default from header text boxes, the selected row of the
 * first grid, earlier rows of the same grid, or single-field database lookups, then hands the
 * value to GridManager.Grd_Dft. It also clears, and for column 8 sets, the GlobalConstants.Wnd*
 * fields and SubConRecNum that describe a lookup target. The menu handlers show help, copy the
 * form text and user-defined field values, count records, delete the current record and its lines
 * in one transaction, save the description-display toggle, close with a save prompt, and open the
 * shared query dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Controls.FormExtensions;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities.Extensions;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    #region Partial Class: Frm6_4_1
    internal partial class Frm6_4_1 : VbxForm
    {
        /// <summary>
        /// Runs on each row or column change of Grid2; each column case only supplies a default
        /// when its own cell is still empty, so typed values are never replaced here.
        /// </summary>
        void Grid2_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            #region Dim Variables
            decimal TmpDbl = 0;
            string CstCde = string.Empty, Msg1 = string.Empty;
            int Inx = 0;
            string[] TmpAry1 = null;
            string TypDsc = string.Empty, TypCde = string.Empty, XtraStr = string.Empty;
            int FndInx = 0;
            string TmpStr = string.Empty;
            bool bln1 = false;
            string sSubName = string.Empty;
            string sSubContNum = string.Empty;
            string[] ChgAry = null, SrtAry = null;

            #endregion

            // When Grid2.Redraw is false the whole handler is skipped, including the reset of the
            // shared lookup globals below.
            if (true == Grid2.Redraw)
            {
                // The lookup globals are cleared on every move so a target set by column 8 does
                // not stay active after the user leaves that column; only case 8 fills them again.
                GlobalConstants.SubConRecNum = "-1";
                GlobalConstants.WndTbl = string.Empty;
                GlobalConstants.WndSql = string.Empty;
                GlobalConstants.WndSrc = 0;

                GridManager.Grd_Chg(Btn_Gtx[2], Text3, Grid2, Text1[0].Enabled);
                // Status bar item 1 shows the text for the sum of the currently selected cells.
                StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);

              
                switch (Grid2.Col)
                {
                    // Column 6 needs no default; only the shared reset above applies.
                    case 6 : //original line
                        
                        break;
                    //Begin Computation
                    case 4 : //original line
                        //Amt
                        if (Grid2.get_TextMatrix(Grid2.Row, 4) == "")
                        {
                            // Default amount is Text1[29] minus Text1[13], e.g. 1500 and 400 give
                            // 1100 formatted as currency; a zero difference gives an empty default
                            // instead of a zero amount.
                            TmpDbl = MBString.Str_Num_Val(Text1[29].Text) - MBString.Str_Num_Val(Text1[13].Text);
                            if (TmpDbl != 0)
                            {
                                GridManager.Grd_Dft(2, Text3, Grid2, MBString.Str_Fmt_Cur(TmpDbl));

                            }
                            else
                            {
                                GridManager.Grd_Dft(2, Text3, Grid2, string.Empty);

                            }
                        }

                        break;
                    case 5 : //original line
                        //Hrs
                        if (Grid2.get_TextMatrix(Grid2.Row, 5) == "")
                        {

                            // The hours default applies only when the "sbcgln.ovhmrk" field
                            // property has no default of its own; then the value in column 3 of
                            // Grid1's current row is copied, formatted by Str_Fmt_Num with 4.
                            MiddleMan.FldPrp FldRcd = MiddleMan.Dbs_Get_Prp_New("sbcgln.ovhmrk");
                            if (FldRcd.Defalt.Length == 0)
                            {
                                TmpDbl = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3));
                                GridManager.Grd_Dft(2, Text3, Grid2, MBString.Str_Fmt_Num(TmpDbl, 4));

                            }

                        }
                        break;
                    //End Computation
                    //Begin Vendor
                    case 7 : //original line
                        //CST
                        if (Grid2.get_TextMatrix(Grid2.Row, 7) == "" && Grid2.get_TextMatrix(Grid2.Row, 6) == "")
                        {
                            // With neither the subcontract (column 7) nor the vendor (column 6)
                            // filled, the cell properties are reset and no default is offered.
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
                        }
                        else if (Grid2.get_TextMatrix(Grid2.Row, 7) == "" && Grid2.get_TextMatrix(Grid2.Row, 6) != "" && Text1[3].Text != "")
                        {
                            //show Subcont number
                            using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Finds subcontracts for the header job (Text1[3]), phase
                                // (Text1[8]) and the row's vendor (column 6) whose status is 3, 4
                                // or 5, the range kept by "> 2 and < 6".
                                TmpStr = "Select recnum from subcon Where jobnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString() + " And phsnum = " + MBString.Str_Num_Val(Text1[8].Text).ToString() + " and vndnum = " + MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 6)).ToString() + " and status > 2 and status < 6";

                                // Stays unused if the query finds nothing; then no default is set
                                // at all.
                                TmpAry1 = new string[2];
                                RowData foundRows = MiddleMan_Extensions.ReadData(cn, TmpStr);
                                var discoveredData = foundRows.GetFieldData();
                                if (discoveredData.Count > 0)
                                {
                                    // Only the first matching subcontract is used; element 1 of
                                    // the converted row holds its recnum.
                                    TmpAry1 = MBString.ConvertToStringArray(discoveredData[0]);
                                    // GetField returns ctcnum and dscrpt as one tab-separated
                                    // string; each Str_Nxt_Str call takes the next piece off
                                    // CstCde by reference, so the order of the two calls matters.
                                    CstCde = (MiddleMan.GetField(cn, "SubCon", "ctcnum,dscrpt", TmpAry1[1], "RecNum"));
                                    //vndctc
                                    sSubContNum = MBString.Str_Nxt_Str(1, ref CstCde, "\t");
                                    sSubName = MBString.Str_Nxt_Str(1, ref CstCde, "\t");

                                    // With recnum 42, number "SC-7" and description "Framing", the
                                    // default is "42 - SC-7; Framing" when Mnu_DisplayDesc is
                                    // checked and "42 - SC-7" otherwise.
                                    if (Mnu_DisplayDesc.Checked == true)
                                    {
                                        GridManager.Grd_Dft(2, Text3, Grid2, TmpAry1[1] + " - " + sSubContNum + "; " + sSubName);
                                    }
                                    else
                                    {
                                        GridManager.Grd_Dft(2, Text3, Grid2, TmpAry1[1] + " - " + sSubContNum);

                                    }
                                }
                            }

                        }
                        break;
                    case 8 : //original line
                        using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // ItmMX is read from dbprps.ctcrec and compared with the number in
                            // column 7.
                            decimal ItmMX = MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(cn, "dbprps", "ctcrec", "", ""));
                            // An empty column 8 with a column 7 value not above ItmMX resets the
                            // cell; in every other case column 8 gets a lookup target.
                            if (Grid2.get_TextMatrix(Grid2.Row, 8) == "" && MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 7)) <= ItmMX)
                            {
                                GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
                            }
                            else
                            {
                                // Col - 1 is column 7 here, so a column 7 value of "42" yields
                                // WndTbl "sbcnln", WndSql "recnum = 42" and WndSrc 1.
                                GlobalConstants.SubConRecNum = MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, Grid2.Col - 1)).ToString();
                                GlobalConstants.WndTbl = "sbcnln";
                                GlobalConstants.WndSql = "recnum = " + GlobalConstants.SubConRecNum;
                                GlobalConstants.WndSrc = 1;
                            }
                        }
                        break;
                    // Col - 2 in this case refers to column 7, the subcontract number.
                    case 9 : //original line
                        //Lin
                        if (Grid2.get_TextMatrix(Grid2.Row, 9) == "" && Grid2.get_TextMatrix(Grid2.Row, 7) == "")
                        {
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
                        }
                        else if (Grid2.get_TextMatrix(Grid2.Row, 7) != "" && Grid2.get_TextMatrix(Grid2.Row, 6) != "" && Text1[3].Text != "")
                        {
                            // Same subcontract query as column 7 uses; here every returned row is
                            // checked, not just the first.
                            TmpStr = "Select recnum from subcon Where jobnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString() + " And phsnum = " + MBString.Str_Num_Val(Text1[8].Text).ToString() + " and vndnum = " + MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 6)).ToString() + " and status > 2 and status < 6";
                            
                            TmpAry1 = new string[2];

                            RowData foundRows = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, TmpStr);
                            var discoveredData = foundRows.GetFieldData();
                            foreach (String value in discoveredData)
                            {
                                TmpAry1 = MBString.ConvertToStringArray(value);
                                // bln1 becomes true as soon as one open subcontract for this job,
                                // phase and vendor has the recnum typed in column 7.
                                if (MBString.Str_Num_Val(TmpAry1[1]) == MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, Grid2.Col - 2)))
                                {
                                    bln1 = true;
                                    break;
                                }
                            }

                            // When no match is found the focus is moved back to column 7 and the
                            // user is told the subcontract is not usable, so no line default is
                            // computed.
                            if (!bln1)
                            {
                                Grid2.Col = 7;
                                Grid2.ClearMouseDownFlag();
                                MBMessageBox.mbMsgBox("Subcontract has a status of Bid, Refused or Closed or it is not for this Vendor, Job and Phase!");
                            }
                            else if (MiddleMan.Dbs_Get_Prp_New(Text3.DataField).Defalt == "" && Grid2.get_TextMatrix(Grid2.Row, 9) == "")
                            {
                                // Collects column 7 from rows 1 through Row - 1, and Grd_Sch puts
                                // the position of this row's subcontract in that list into FndInx.
                                string col7 = GridManager.Grd_Get(Grid2, 1, Grid2.Row - 1, 7, 7);
                                GridManager.Grd_Sch(2, ref FndInx, col7, Grid2.get_TextMatrix(Grid2.Row, Grid2.Col - 2));
                                // If an earlier row of the grid already uses the same subcontract,
                                // its column 9 value is reused so both rows stay on the same line.
                                if (FndInx > 0 && FndInx < Grid2.Row)
                                {
                                    Msg1 = (Grid2.get_TextMatrix(FndInx, 9));
                                    GridManager.Grd_Dft(2, Text3, Grid2, Msg1);
                                }
                                else
                                {
                                    // Otherwise existing change numbers for the subcontract are
                                    // read from sbcgln in line-number order.
                                    TmpStr = "Select chgnum From sbcgln Where vndctc = " + MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, Grid2.Col - 2)).ToString() + " Order By sbcgln.linnum";
                                    
                                    TmpAry1 = new string[2];
                                    RowData chgRows = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, TmpStr);
                                    var chgData = chgRows.GetFieldData();
                                    // A subcontract with no change lines starts at "1", and
                                    // Changes = -1 marks the form as modified.
                                    if (chgData.Count == 0)
                                    {
                                        GridManager.Grd_Dft(2, Text3, Grid2, "1");
                                        Changes = -1;
                                    }
                                    else
                                    {
                                        foreach (String value in chgData)
                                        {
                                            TmpAry1 = MBString.ConvertToStringArray(value);
                                            // Inx is incremented before use, so ChgAry and SrtAry
                                            // are filled from index 1 and index 0 stays empty;
                                            // both arrays grow by one per row.
                                            Inx++;
                                            Array.Resize(ref ChgAry, Inx + 1);
                                            Array.Resize(ref SrtAry, Inx + 1);
                                            ChgAry[Inx] = TmpAry1[1];
                                            // SrtAry holds each change number padded with "0" to 8
                                            // characters so the values compare as equal-length
                                            // text; ChgAry keeps the raw values at the same index.
                                            SrtAry[Inx] = MBString.Str_Pad_Str(TmpAry1[1], "0", 8);
                                        }

                                        // Incr_Chg receives the raw and padded arrays to derive
                                        // the next change number for Text3.
                                        Incr_Chg(ChgAry, SrtAry, Text3, -1);
                                    }

                                }

                            }
                        }
                        break;
                    case 10 : //original line
                        //ChgNum
                        if (Grid2.get_TextMatrix(Grid2.Row, 10) == "" && Grid2.get_TextMatrix(Grid2.Row, 7) == "")
                        {
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
                        }
                        break;
                    case 11 : //original line
                        //ActNum
                        if (Grid2.get_TextMatrix(Grid2.Row, 11) == "" && Grid2.get_TextMatrix(Grid2.Row, 7) == "")
                        {
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
                        }
                        break;
                    case 12 : //original line
                        //CdeNum
                        if (Grid2.get_TextMatrix(Grid2.Row, 16) != "")
                        {
                            //Do Not Experiment (Detail Link)
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
                        }
                        else if (Grid2.get_TextMatrix(Grid2.Row, 12) == "")
                        {
                            if (Grid2.get_TextMatrix(Grid2.Row, 6) != "")
                            {
                                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    // The vendor's default cost code is read from actpay.cdedft by
                                    // the vendor recnum in column 6; a code of "100" named "Labor"
                                    // becomes "100 - Labor".
                                    CstCde = MiddleMan.GetField(cn, "actpay", "cdedft", MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 6)).ToString(), "recnum");
                                    if (CstCde != "")
                                    {
                                        GridManager.Grd_Dft(2, Text3, Grid2, CstCde + " - " + MiddleMan.GetField(cn, "cstcde", "cdenme", CstCde, "recnum"));
                                    }
                                    else
                                    {
                                        // A vendor without a default code clears the default.
                                        GridManager.Grd_Dft(2, Text3, Grid2, string.Empty);
                                    }
                                }
                            }
                        }
                        break;
                    case 13 : //original line
                        //TypNum
                        if (Grid2.get_TextMatrix(Grid2.Row, 16) != "")
                        {
                            //Do Not Experiment (Detail Link)
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
                        }
                        else if (Grid2.get_TextMatrix(Grid2.Row, 13) == "")
                        {
                            if (Grid2.get_TextMatrix(Grid2.Row, 6) != "")
                            {
                                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    // The vendor's default cost type from actpay.typdft is shown
                                    // with its csttyp.typnme name, in the same "code - name" form
                                    // as column 12.
                                    TypCde = MiddleMan.GetField(cn, "actpay", "typdft", MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 6)).ToString(), "recnum");
                                    if (TypCde != "")
                                    {
                                        GridManager.Grd_Dft(2, Text3, Grid2, TypCde + " - " + MiddleMan.GetField(cn, "csttyp", "typnme", TypCde, "recnum"));
                                    }
                                    else
                                    {
                                        GridManager.Grd_Dft(2, Text3, Grid2, string.Empty);
                                    }
                                }

                            }
                        }
                        break;
                } //end of switch
            }
        }

        /// <summary>
        /// Opens help at this form's HelpContextID for the current product edition; the HelpManager
        /// is disposed when the call returns.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager helpmgr = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpmgr.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Stores the form text in CpyTxt and replaces _copyUDMan with a new manager holding newly
        /// built UDFObject instances, so later edits to _udfMan entries do not change the copy.
        /// </summary>
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            CpyTxt = FormManager.Frm_Cpy_Txt(this);

            //create a copy of the data in the UDF collection to copy to another record 
            _copyUDMan = new UIManagement.UDFManager();

            foreach (var item in _udfMan.UDFData)
            {
                // Each copy carries table and field name, display order, value and checkbox flag.
                UIManagement.UDFObject myUDField = new UIManagement.UDFObject(item.TableDotField, item.DisplayOrder, item.Value, item.IsCheckbox);
                _copyUDMan.UDFData.Add(myUDField);
            }


        }

        /// <summary>
        /// Shows how many records the ThsFle table holds, counted through a short-lived connection.
        /// </summary>
        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            #region Dim Variables
            int RecCnt = 0;
            #endregion

            using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                RecCnt = DBFunctions.Dbs_Rcd_Cnt(cn, ThsFle);
                MBMessageBox.mbMsgBox(RecCnt.ToString() + " records found.");
            }
        }

        /// <summary>
        /// Deletes the current record, its line rows and dependent data inside one transaction,
        /// committing only when every step succeeds.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            #region Dim Variables
            string Hash1 = string.Empty;
            int hFile = 0;
            string CCpy = string.Empty, Cpy = string.Empty, Cmd = string.Empty, TmpStr = string.Empty, sRecNum = string.Empty;
            bool bRoutingTasksFailed = false;
            #endregion

            // The handler stops here whenever the no-delete-rights message is displayed for the
            // current user.
            if (UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }

            // The form text is captured into CpyTxt before anything is removed.
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            // The record number is passed through Str_Num_Val so the SQL below receives a plain
            // number.
            sRecNum = MBString.Str_Num_Val(Text1[0].Text).ToString();

            //confirm delete
            if (DBFunctions.Dbs_Cnf_Del())
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {

                        using (NorveTor.SQL.Transaction transaction = cn.BeginTransaction())
                        {
                            // Rows in pmcgln and sbcgln with the same recnum are removed before
                            // the main record.
                            TmpStr = "Select recnum from pmcgln Where recnum = " + sRecNum;
                            MiddleMan.DeleteRecords(transaction, TmpStr);

                            TmpStr = "Select recnum from sbcgln Where recnum = " + sRecNum;
                            MiddleMan.DeleteRecords(transaction, TmpStr);

                            // Filled by UpdateDeletedLinesToRelatedSubcontract with the phase
                            // numbers it touched, so tax is recalculated once per listed phase.
                            List<decimal> PhsNums = new List<decimal>();

                            //Update the TtlBil in SubCon where NetDue = 0
                            UpdateDeletedLinesToRelatedSubcontract(transaction, ref PhsNums);

                            //Update the Total Tax in SubCon and PonPhs if Tax On Hand
                            if (PhsNums.Count > 0 && AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.GroupPlus)
                            {
                                // Sales tax is recalculated only in the GroupPlus edition and only
                                // when at least one phase was collected.
                                foreach (decimal item in PhsNums)
                                {
                                    UpdateSalesTax(transaction, item);
                                }
                            }

                            //Delete the Audit Links, Messages, and Attachment Header/Detail records
                            _dropMan.DeleteAttachments(transaction);

                            //delete routing tasks
                            bRoutingTasksFailed = DBFunctions.DeleteRoutingFailed(transaction, MBString.Str_Num_Val(sRecNum), ThsFle, hFile);

                            // The transaction is committed only if routing-task deletion did not
                            // fail and the main record delete returned true; otherwise it is
                            // disposed uncommitted and the form is left as it was.
                            if (bRoutingTasksFailed == false && DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, sRecNum, "recnum", hFile))
                            {
                                transaction.Commit();
                                // After a successful commit the New menu handler runs.
                                Mnu_New_Click(Mnu_New, eventArgs);

                            }
                        } // Using
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
                    {
                        // Only SQL exceptions are caught; they are logged and shown to the user,
                        // and other exception types leave this handler.
                        Log.Exception(sqlEx, "", "");
                        UserMessages.MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
                        return;
                    }
                } //Connection
            }
        }

        /// <summary>
        /// Toggles whether subcontract defaults include the description and saves the new state.
        /// </summary>
        public void Mnu_DisplayDesc_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            #region Dim Variables
            string CpyStr = string.Empty;
            #endregion

            // The menu check changes before saving, so it stays toggled even if the save below
            // fails.
            Mnu_DisplayDesc.Checked = !Mnu_DisplayDesc.Checked;

            //Save it
            CpyStr = "M6M4M1DisplayDesc";
            // The key name is padded to 150 characters with Str_Pad_Wrd before being used as the
            // dtanme value.
            CpyStr = MBString.Str_Pad_Wrd(CpyStr, 150, false);

            using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {

                    using (NorveTor.SQL.Transaction transaction = cn.BeginTransaction())
                    {
                        // Writes the checked state as "True" or "False" into MscTbl.dtalin for the
                        // row whose dtanme matches the padded key.
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_DisplayDesc.Checked.ToString(), CpyStr, "dtanme");

                        transaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
                {
                    Log.Exception(sqlEx, "", "");
                    UserMessages.MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
                }
            }
        }

        /// <summary>
        /// Closes the form after resolving unsaved changes through the exit prompt.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                // Any result other than 2 or 6 falls through to Close without saving.
                case 2: // Cancel
                    return;
                case 6: // Yes
                    // If the record still reports changes after the save attempt, the form stays
                    // open so the edits are not lost.
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            Close();
        }

        /// <summary>
        /// Opens the shared query dialog to search the ThsFle table with grid drill-down enabled.
        /// </summary>
        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // FndQry is -1 while the dialog is shown and reset to 0 once Frm_Shw_Frm returns.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Forms.Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }
    }

    #endregion
}
