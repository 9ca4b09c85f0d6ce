/*
 * Handles cell navigation and menu commands for a purchase order form. The row/column handler
 * fills an empty grid cell with a suggested value, taken from form fields, tax rates or database
 * lookups keyed by the part number in column 1. The menu handlers cover help, copy, count, delete,
 * exit, find, issuing orders, part cost updates, option toggles, notes and creating a new order
 * from a master order. They share the form's Text1 fields, Grid1, the Text2 cell editor and the
 * change state that IsRecordChanged reports. Several commands refuse to run while changes are
 * unsaved, and some end by calling Mnu_New_Click to reset the form.
 */
using Microsoft.VisualBasic;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.SageIDInterop;
using ZalriRix.StringUtilities;
using ZalriRix.SWAIntegration;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_6_1 : VbxForm
    {
        /// <summary>
        /// Runs each time the current grid cell moves. It first syncs the cell editor. Then, only
        /// while the grid is redrawing, it shows the sum of the selected cells and, if the new cell
        /// is empty, offers a default through Grd_Dft with mode 2 and Text2. Columns without a case
        /// get no default.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {

            decimal jbc = 0M;
            string cde = string.Empty,
                descr = string.Empty,
                loc = string.Empty;
            decimal stk = 0M;

            string jbd = string.Empty;
            string jcn = string.Empty;

            string aux = "";

            // Runs before the Redraw check, so the editor follows the cell even when Redraw is
            // off; only the status text and defaults below are skipped then.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            string Pct = string.Empty;
            if (Grid1.Redraw)
            {
                // Status bar slot 1 shows the numeric sum of the selected cells, which is
                // refreshed on every cell move.
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

                switch (Grid1.Col)
                {
                    case 2:
                        // Column 2 gets a default only on the first row, only when columns 1 and 2
                        // are both blank, and only when Text1[7] holds text, which is then offered
                        // as the value.
                        if (Grid1.Row == 1 && Grid1.GetTextMatrix(Grid1.Row, 2) == "" && Grid1.GetTextMatrix(Grid1.Row, 1) == "" && Text1[7].Text != "")
                        {
                            string str = Text1[7].Text;

                            GridManager.Grd_Dft(2, Text2, Grid1, str);
                        }
                        break;
                    // These columns move without any default; the explicit cases only make the
                    // skip visible.
                    case 3: // Part
                    case 4:
                    case 5:
                        break;
                    case 6:
                        // The default unit cost is the part's prtcst in tkfprt, found by recnum
                        // equal to the column 1 text. Whitespace-only part text skips the lookup.
                        if (Grid1.GetTextMatrix(Grid1.Row, 6) == "" && Grid1.GetTextMatrix(Grid1.Row, 1).Trim() != "")
                        {
                            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, MiddleMan.GetField(cn, "tkfprt", "prtcst", Grid1.GetTextMatrix(Grid1.Row, 1), "recnum"));
                            }
                        }
                        break;
                    case 7:
                    case 8:
                    case 9:
                        break;
                    case 11:
                        // Columns 11 to 13 default to "Yes" or "No" from gstRate, pstRate and
                        // hstRate, and only in the Advanced edition. A rate of 0.05 gives "Yes";
                        // zero or a negative rate gives "No".
                        if (Grid1.GetTextMatrix(Grid1.Row, 11) == "" && GateKeeper.GetProductEdition() == ProductEdition.Advanced /* NEW-8/26/2013.  PERS-444.  Adv only.*/ )
                        {
                            string str;

                            if (gstRate > 0M)
                            {
                                str = "Yes";
                            }
                            else
                            {
                                str = "No";
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, str);
                        }
                        break;
                    case 12:
                        if (Grid1.GetTextMatrix(Grid1.Row, 12) == "" && GateKeeper.GetProductEdition() == ProductEdition.Advanced /* NEW-8/26/2013.  PERS-444.  Adv only.*/ )
                        {
                            string str;

                            if (pstRate > 0M)
                            {
                                str = "Yes";
                            }
                            else
                            {
                                str = "No";
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, str);
                        }
                        break;
                    case 13:
                        if (Grid1.GetTextMatrix(Grid1.Row, 13) == "" && GateKeeper.GetProductEdition() == ProductEdition.Advanced /* NEW-8/26/2013.  PERS-444.  Adv only.*/ )
                        {
                            string str;

                            if (hstRate > 0M)
                            {
                                str = "Yes";
                            }
                            else
                            {
                                str = "No";
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, str);
                        }
                        break;
                    case 14:
                        if (Grid1.GetTextMatrix(Grid1.Row, 14) == "")
                        {
                            if (Grid1.GetTextMatrix(Grid1.Row, 1) != "")
                            {
                                //  Check if item is a stock item.  If so, grab default cost code.
                                //  If not, show cost code associated with the job from which this record is being created from.
                                if (Grid1.GetTextMatrix(Grid1.Row, 1) == cde)
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, CostCd);
                                }
                                else
                                {
                                    using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // Reads the part's cost code from tkfprt and, when it is
                                        // present, shows it as "code - name" using cstcde.cdenme.
                                        // An empty result leaves the editor untouched.
                                        loc = MiddleMan.GetField(cn, "tkfprt", "cstcde", Grid1.GetTextMatrix(Grid1.Row, 1), "recnum");
                                        if (loc != "")
                                        {
                                            GridManager.Grd_Dft(2, Text2, Grid1, loc + " - " + MiddleMan.GetField(cn, "cstcde", "cdenme", loc, "recnum"));
                                        }
                                    }
                                }
                                // If no part-based value reached the editor, the vendor's default
                                // cost code is used instead.
                                if (Text2.Text == "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, VndDftCde);
                                }
                            }
                            else
                            {
                                // With no part number on the row, the vendor default is the only
                                // source.
                                GridManager.Grd_Dft(2, Text2, Grid1, VndDftCde);
                            }
                        }
                        break;
                    case 15:
                        if (Grid1.GetTextMatrix(Grid1.Row, 15) == "")
                        {
                            if (Grid1.GetTextMatrix(Grid1.Row, 1) != "")
                            {
                                //  Check if item is a stock item.  If so, grab default cost type.
                                //  If not, show cost type associated with the job from which this record is being created from.
                                if (Grid1.GetTextMatrix(Grid1.Row, 1) == cde)
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, CostTy);
                                }
                                else
                                {
                                    using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // Same lookup as the cost code column, but for csttyp,
                                        // with its name taken from csttyp.typnme.
                                        descr = MiddleMan.GetField(cn, "tkfprt", "csttyp", Grid1.GetTextMatrix(Grid1.Row, 1), "recnum");
                                        if (descr != "")
                                        {
                                            GridManager.Grd_Dft(2, Text2, Grid1, descr + " - " + MiddleMan.GetField(cn, "csttyp", "typnme", descr, "recnum"));
                                        }
                                    }
                                }
                                if (Text2.Text == "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, VndDftTyp);
                                }
                            }
                            else
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, VndDftTyp);
                            }
                        }
                        break;
                    case 16:
                        if (Grid1.GetTextMatrix(Grid1.Row, 16) == "" && GateKeeper.GetProductEdition() == ProductEdition.Essentials /* NEW-8/26/2013.  PERS-444.  Ess only.*/ )
                        {
                            // Essentials only. GetTaxableRowDefault decides the value, and a null
                            // or empty result means the cell is left blank.
                            string val = GetTaxableRowDefault(Grid1.Row);
                            if (!(val == null || val.Length == 0))
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, val);
                            }
                        }
                        break;
                    case 17: //  Stock No...if stk no chgd (and default warehse loc )
                        if (Grid1.GetTextMatrix(Grid1.Row, 17) == "" && Grid1.GetTextMatrix(Grid1.Row, 1) != "")
                        {
                            // The part text is parsed to a number and turned back into a string so
                            // that the lookup key is numeric text rather than the raw cell text.
                            stk = MBString.Str_Num_Val(Grid1.GetTextMatrix(Grid1.Row, 1));
                            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Asking for two fields returns them tab-separated in the same
                                // order. Each Str_Nxt_Str call takes the next piece and consumes
                                // it from aux through ref, so the first call yields stkitm and the
                                // second dftloc.
                                aux = MiddleMan.GetField(cn, "tkfprt", "stkitm,dftloc", stk.ToString(), "recnum");
                                cde = MBString.Str_Nxt_Str(1, ref aux, "\t");
                                loc = MBString.Str_Nxt_Str(1, ref aux, "\t");
                                // A default warehouse location is shown only when both the stock
                                // flag and the default location came back non-empty.
                                if (cde != "" && loc != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, loc + " - " + MiddleMan.GetField(cn, "invloc", "locnme", loc, "recnum"));
                                }
                            }
                        }
                        break;
                    case 18:
                        if (Grid1.GetTextMatrix(Grid1.Row, 18) == "")
                        {
                            // When a stock location is set in column 17, the cost code and cost
                            // type cells (14, 15) are blanked and the ledger account defaults to
                            // LedgerProps.LgrDed[3] with its short name. Without a location, the
                            // vendor default account is used when one exists.
                            if (Grid1.GetTextMatrix(Grid1.Row, 17) != "")
                            {
                                Grid1.SetTextMatrix(Grid1.Row, 14, "");
                                Grid1.SetTextMatrix(Grid1.Row, 15, "");
                                jbc = LedgerProps.LgrDed[3];
                                using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    // jbc is a decimal, so the account number is shown in the text
                                    // that decimal formatting gives it, followed by the lgract
                                    // short name.
                                    GridManager.Grd_Dft(2, Text2, Grid1, jbc + " - " + MiddleMan.GetField(cn, "lgract", "shtnme", jbc.ToString(), "recnum"));
                                }
                            }
                            else if (VndDftAct != "")
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, VndDftAct);
                            }
                        }
                        break;
                    case 19:
                        // The department default needs three things: a job default department, an
                        // empty department cell and an account already entered in column 18.
                        if (DftJobDept.Length > 0 && Grid1.GetTextMatrix(Grid1.Row, 19) == "" && Grid1.GetTextMatrix(Grid1.Row, 18).Length > 0)
                        {
                            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                decimal lgrAct = MBString.Str_Num_Val(Grid1.GetTextMatrix(Grid1.Row, 18));
                                int subAct = (int)MBString.Str_Num_Val(MiddleMan.GetField(cn, "lgract", "subact", lgrAct.ToString(), "recnum"));
                                // Only accounts whose lgract.subact reads 2 receive a department
                                // default.
                                if (subAct == 2)
                                {
                                    // The lgrsub lookup must match both keys, the default
                                    // department as recnum and the row's account as ctract, so a
                                    // department not set up under that account gives an empty
                                    // name.
                                    Dictionary<string, string> whereFieldEqualsValue = new Dictionary<string, string>();
                                    whereFieldEqualsValue.Add("recnum", DftJobDept);
                                    whereFieldEqualsValue.Add("ctract", lgrAct.ToString());
                                    String deptName = MiddleMan.GetField(cn, "lgrsub", "lngnme", whereFieldEqualsValue);

                                    // An empty name leaves the cell blank instead of showing a
                                    // bare department number.
                                    if (deptName.Length > 0)
                                    {
                                        GridManager.Grd_Dft(2, Text2, Grid1, (DftJobDept + " - " + deptName).Trim());
                                    }
                                }
                            }
                        }
                        break;
                }
            }

        }
        #region Event Handlers
        /// <summary>
        /// Opens help at this form's HelpContextID for the current product edition. The using block
        /// disposes the help manager once ShowHelp returns.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager myHelpProvider = new ZalriRix.HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                myHelpProvider.ShowHelp(HelpContextID);
            }
        }
        /// <summary>
        /// Captures the form's field text into CpyTxt and builds a separate UDFManager. Each
        /// user-defined field gets a new UDFObject, so the copy list does not share object
        /// instances with _udfMan.
        /// </summary>
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            _copyUDMan = new UDFManager();
            foreach (UDFObject udfObject in _udfMan.UDFData)
            {
                UDFObject udfObject2 = new UDFObject(udfObject.TableDotField, udfObject.DisplayOrder, udfObject.Value, udfObject.IsCheckbox);
                _copyUDMan.UDFData.Add(udfObject2);
            }
        }
        /// <summary>
        /// Shows the total row count of the form's table ThsFle in a message box.
        /// </summary>
        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int num = 0;
                num = DBFunctions.Dbs_Rcd_Cnt(cn, ThsFle);
                MBMessageBox.mbMsgBox(num.ToString() + " records found.");
            }
        }
        /// <summary>
        /// Deletes the current order and its dependents in one transaction. Order lines in pcorln
        /// come first, then attachments, then the header row. The commit happens only when
        /// Dbs_Del_Rcd reports success; otherwise the transaction ends without a commit.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int num = 0;
            string qry = string.Empty;
            string col = string.Empty;
            string sRcd = string.Empty;

            //   Security
            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
                return;

            // The record's text is captured into CpyTxt before anything is deleted.
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            // The record number is normalised through a numeric parse before it is placed into the
            // query text and the delete call.
            sRcd = MBString.Str_Num_Val(Text1[0].Text).ToString();
            if (DBFunctions.Dbs_Cnf_Del())
            {
                using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction dbsTransaction = cn.BeginTransaction())
                        {
                            qry = "Select recnum from pcorln Where recnum = " + sRcd;
                            MiddleMan.DeleteRecords(dbsTransaction, qry);

                            //  Delete any attachments, if there are any.
                            _dropMan.DeleteAttachments(dbsTransaction);

                            if (DBFunctions.Dbs_Del_Rcd(dbsTransaction, ThsFle, sRcd, "recnum", num))
                            {
                                dbsTransaction.Commit();
                                // After a committed delete the form is cleared through the same
                                // path as the New command.
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Asks whether to save before closing, passing in the current change state. Cancel keeps
        /// the form open. Yes saves and then closes only if nothing is still marked changed. Any
        /// other answer closes without saving.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch ((DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case DialogResult.Cancel:
                    return;
                case DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    // A nonzero change state after Mnu_Save_Click means the save did not clear the
                    // changes, so the form stays open.
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            Close();
        }
        /// <summary>
        /// Global flags tell the shared query form which table to search and how to drill down.
        /// FndQry is set to -1 only while that form is shown and is reset to 0 after Frm_Shw_Frm
        /// returns.
        /// </summary>
        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }
        public void Mnu_Invoices_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Delegates to view button index 3 as if it had been clicked.
            Btn_View_Click(Btn_View[3], eventArgs);
        }
        /// <summary>
        /// Issues the current purchase order by stamping today's date and the next issue batch
        /// number on it. The checks run in this order: menu-tag security, unsaved changes, save
        /// rights, then Open status. Each one exits before any database work.
        /// </summary>
        public void mnu_IssuePO_Click(object eventSender, EventArgs eventArgs)
        {
            //   Security
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                return;


            if (IsRecordChanged() != 0)
            {
                MBMessageBox.mbMsgBox("Reminder: Your changes need to be saved before you can issue this purchase order.");
                return;
            }

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                return;

            // Per the message, SelectedIndex 0 is status 1 - Open, and any later index blocks
            // issuing.
            if (PchComb[1].SelectedIndex > 0)
            {
                MBMessageBox.mbMsgBox("Unable to continue. To issue a purchase order, it needs to have a status of 1 - Open.");
                return;
            }

            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The batch number is fetched before the confirmation, so the prompt can show the
                // exact value that will be written.
                string issueBatch = MiddleMan.GetNextField(cn, "pchord.issbch");

                if (MBMessageBox.mbMsgBox("This purchase order will be assigned today's date and " + issueBatch + " as the batch number.\n\nDo you want to continue?", 4) == (int)MsgBoxResult.Yes)
                {
                    try
                    {
                        using (Transaction dbsTransaction = cn.BeginTransaction())
                        {
                            // The field list and value list are parallel and tab-separated: issdat
                            // receives CurDte and issbch the batch, on the pchord row whose recnum
                            // is Text1[0].
                            MiddleMan.IsUpdatedField(dbsTransaction, "pchord", "issdat\tissbch", MBDate.CurDte() + "\t" + issueBatch, Text1[0].Text, "recnum");
                            dbsTransaction.Commit();
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        // On a database error the method returns before the reset, so the form
                        // keeps showing the order.
                        return;
                    }

                    // Only a successful issue clears the form for a new entry.
                    Mnu_New_Click(Mnu_New, eventArgs);
                }
            }
        }
        /// <summary>
        /// Opens the batch issue form for purchase orders. Unsaved changes block it.
        /// </summary>
        public void mnu_IssuePOBatch_Click(object eventSender, EventArgs eventArgs)
        {

            //   Security
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                return;


            if (IsRecordChanged() != 0)
            {
                MBMessageBox.mbMsgBox("Reminder: Your changes need to be saved before you can issue purchase orders.");
                return;
            }

            // Passes this form's save right to the batch form through the global PmSave.
            GlobalConstants.PmSave = FrmSave;

            IssuePurchaseOrders.DefInstance.Text = "Purchase Order Issue Batch";
            FormManager.Frm_Shw_Frm(IssuePurchaseOrders.DefInstance, 1);
        }
        /// <summary>
        /// Copies each grid line's unit cost (column 6) into its part's prtcst in tkfprt and stamps
        /// lstupd with today's date. Each row is written on its own connection and transaction, so
        /// rows committed before a failure stay committed.
        /// </summary>
        public void Mnu_LastCostUpd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            //   Security
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                return;




            string tag = string.Empty;
            string who = string.Empty;
            int upd = 0;
            double cst = 0;
            decimal stk = 0M;
            int i = 0;

            // Fnd_Lst gives the last used grid row, and the loop covers rows 1 through that row. A
            // result of zero or less means no lines.
            i = GridManager.Fnd_Lst(Grid1);
            if (i > 0)
            {
                if (MBMessageBox.mbMsgBox("You have chosen to update the Default Cost for parts. Lines without part prices will not be updated.\n\nDo you want to continue?", 36, "") == (int)MsgBoxResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    for (int h = 1; h <= i; h++)
                    {
                        stk = MBString.Str_Num_Val(Grid1.GetTextMatrix(h, 1));
                        cst = (double)MBString.Str_Num_Val(Grid1.GetTextMatrix(h, 6));
                        // A row is skipped when either the part number or the cost parses to zero.
                        // For example, part 105 with cost 12.5 is updated, while a row with a
                        // blank cost is not.
                        if (stk != 0M && cst != 0.0)
                        {
                            // upd turns -1 once any row is written, which selects the completion
                            // message instead of "No parts found".
                            upd = -1;
                            who = "prtcst\tlstupd";
                            tag = cst.ToString() + "\t" + MBDate.CurDte();
                            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                try
                                {
                                    using (Transaction dbsTransaction = cn.BeginTransaction())
                                    {
                                        MiddleMan.IsUpdatedField(dbsTransaction, "tkfprt", who, tag, stk.ToString(), "recnum");
                                        dbsTransaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    // The wait cursor is restored before the early return, since
                                    // the normal reset further down is skipped.
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                            }
                        }
                    }
                    this.Cursor = Cursors.Default;
                    if (upd == 0)
                    {
                        MBMessageBox.mbMsgBox("No parts found to update.");
                        return;
                    }
                    MBMessageBox.mbMsgBox("Update complete.");
                    return;
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("No parts to update.");
            }
        }
        /// <summary>
        /// Flips the menu check and stores its new state as the text "True" or "False" in the
        /// MscTbl row whose dtanme matches the key.
        /// </summary>
        public void Mnu_ManfDetails_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string find = string.Empty;

            Mnu_ManfDetails.Checked = !Mnu_ManfDetails.Checked;
            find = "M6M6M1Manufact";
            // The key is padded to 150 characters, and this padded form is what is matched against
            // dtanme.
            find = MBString.Str_Pad_Wrd(find, 150, false);

            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction dbsTransaction = cn.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(dbsTransaction, "MscTbl", "dtalin", Mnu_ManfDetails.Checked.ToString(), find, "dtanme");
                        dbsTransaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
            }
        }
        /// <summary>
        /// Focuses the toolbar New button and runs Btn_Cmd_Click with it as the sender, the same
        /// path as clicking that button.
        /// </summary>
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Set_Fcs(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"] as ToolStripButton);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }
        /// <summary>
        /// Builds a new purchase order from a saved Master PO (status 6). Every line with a billed
        /// quantity becomes a new line for that quantity. The user may first roll each line's
        /// billed amount into the master's 'To Date' column and save the master. The form is then
        /// turned into an unsaved new order that refers back to the master.
        /// </summary>
        public void Mnu_NewOrder_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            //   Security
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                return;



            string cChk = string.Empty,
                Rcd = string.Empty,
                XSt = string.Empty,
                Upd = string.Empty,
                who = string.Empty,
                tag = string.Empty;
            decimal chk = 0M;
            decimal qbl = 0M;
            int i = 0;
            string GdOut = string.Empty;
            string line = string.Empty;
            string[] arr = null;

            //   Only create a new PO from a Master PO
            if (MBString.Str_Num_Val(PchComb[1].Text) != 6 || MBString.Str_Num_Val(Text1[0].Text) == 0M)
            {
                line = "New purchase orders can only be created from Master POs. (Existing purchase orders with a Status of 6.)";
                Messaging.MBMessageBox.mbMsgBox(line, (int)MsgBoxStyle.Information, "");
                return;
            }

            if (IsRecordChanged() != 0)
            {
                if (MBMessageBox.mbMsgBox("The changes need to first be saved on this Master PO.\n\nDo you want the program to save the changes now and continue with this process?", 4) == (int)MsgBoxResult.Yes)
                {
                    // OnlFrm is held, set to 0 for the duration of the save and restored
                    // afterwards, whatever the save's outcome.
                    int hold = OnlFrm;
                    OnlFrm = 0;
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    OnlFrm = hold;
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }

                    // After a successful save the master is recalled before its grid is read.
                    Mnu_Recall_Click(Mnu_Recall, eventArgs);
                }
                else
                {
                    return;
                }
            }

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                return;

            Cursor.Current = Cursors.WaitCursor;
            // Grd_Get returns all grid rows as text ending in GrdStp. Each Grd_Lin call splits the
            // next row into arr, advancing i and consuming Upd. A new array is made for every row
            // so that no cell value carries over from the previous row.
            Upd = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
            while (MBString.Str_Not_Ins(0, Upd, GlobalConstants.GrdStp))
            {
                arr = new string[Grid1.Cols];
                GridManager.Grd_Lin(ref i, ref Upd, arr);
                qbl = MBString.Str_Num_Val(arr[9]);   //Qty Bill
                chk = MBString.Str_Num_Val(arr[8]) + MBString.Str_Num_Val(arr[9]);    //Total
                if (qbl > 0)
                {
                    // The new line's column 5 takes the quantity billed on the master line.
                    arr[5] = arr[9];
                    arr[8] = "";    //reset Qty To Email
                    arr[9] = "";    //reset Qty Billed
                    arr[10] = "";   //reset Units
                    // Columns 1 to Cols-1 are joined with tabs and each row ends with a carriage
                    // return; column 0 is not copied.
                    for (int cl = 1; cl <= Grid1.Cols - 1; cl++)
                    {
                        GdOut += arr[cl];
                        if (cl < Grid1.Cols - 1)
                        {
                            GdOut += '\t';
                        }
                        else
                        {
                            GdOut += (char)13;
                        }
                    }
                }
                // Every master row adds one entry to line, blank when the total is zero, so the
                // entries stay aligned with the grid rows. A total of 1234.5 is written as
                // "1,234.5000".
                if (System.Math.Abs(chk) > 0)
                {
                    line = line + chk.ToString("#,###,##0.0000") + "\t\r";
                }
                else
                {
                    line += "\t\r";
                }
            }
            Cursor.Current = Cursors.Default;
            // If no row had a billed quantity, GdOut stays empty and the form is left unchanged.
            if (GdOut.Length > 0)
            {
                if (MBMessageBox.mbMsgBox("Update 'To Date' amounts on Master PO?", 36, "") == (int)MsgBoxResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Writes line into columns 8 to 9, which puts each total in column 8 and
                    // clears column 9. For example, 10 to date plus 4 billed leaves column 8 at
                    // "14.0000". Clc_Ttl then recomputes the totals that Text1[9], [10] and [19]
                    // are read from.
                    GridManager.Grd_Put(Grid1, 1, 0, 8, 9, line);
                    Clc_Ttl();
                    var what = MBString.Str_Num_Val(Text1[0].Text).ToString();
                    using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The master's _idnum is saved as _idref on each grid line, along with its
                        // recnum.
                        string _id = MiddleMan.GetField(cn, "pchord", "_idnum", what, "recnum");
                        try
                        {
                            using (Transaction dbsTransaction = cn.BeginTransaction())
                            {
                                var dict = new Dictionary<string, string>();
                                dict.Add("_idref", _id);
                                dict.Add("recnum", what);
                                DBFunctions.SaveGrid(dbsTransaction, "pcorln", Grid1, dict);
                                decimal rcv = MBString.Str_Num_Val(Text1[9].Text);
                                decimal cur = MBString.Str_Num_Val(Text1[10].Text);
                                decimal bal = MBString.Str_Num_Val(Text1[19].Text);
                                string who1 = "rcvdte\tcurrnt\tpchbal";
                                string tag1 = rcv.ToString() + "\t" + cur.ToString() + "\t" + bal.ToString();
                                MiddleMan.IsUpdatedField(dbsTransaction, "pchord", who1, tag1, what, "recnum");
                                dbsTransaction.Commit();
                            }
                        }
                        catch (SQLException ex)
                        {
                            Log.Exception(ex, "", "");
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                }
                // The new order is built whether or not the master was updated.
                Cursor.Current = Cursors.WaitCursor;
                // Marks the form as changed, so the new order must be saved before leaving.
                Changes = -1;
                // Replaces the master's lines with the new lines built in GdOut.
                GridManager.Grd_Put(Grid1, 1, 0, 1, 0, GdOut);

                ClearLineGuids();


                Text1[0].BackColor = SystemColors.Window;
                // A blank record number makes the next save a new record. Text1[31] takes the
                // master's number from Text1[1] before that field is cleared, so the order of
                // these steps matters.
                Text1[0].Text = "";
                Text1[31].Text = Text1[1].Text;
                Text1[35].Text = "1";   //essentials uses this to create a critical path task
                Text1[1].Text = "";
                Text1[1].BackColor = (Text1[1].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                FormManager.Frm_Set_Fcs(Text1[1]);
                Text1[2].Text = "";
                Text1[30].Text = "";   // department
                // Status returns to index 0 and the entry date and user are reset to today and the
                // current user.
                PchComb[1].SelectedIndex = 0;
                Text1[15].Text = MBDate.CurDte();
                Text1[16].Text = GlobalConstants.CurUsr;

                Grid1.Col = 6; // Used to show new line.
                Grid1.Col = 1; // Used to show new line.
                Clc_Ttl();
                // OnNewOrder is set to -1 as the last step, once the new order's fields and grid
                // are in place.
                OnNewOrder = -1;
                Cursor.Current = Cursors.Default;
            }
            else
            {
                MBMessageBox.mbMsgBox("No current amounts found!");
            }
        }
        /// <summary>
        /// Keeps the note text as it was before editing, then opens the note editor, which updates
        /// Changes by ref. The kept text is passed to DisplayImportantNote unless the
        /// important-notes popup is turned off globally, in which case the panel is hidden.
        /// </summary>
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string impNoteText = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
                DisplayImportantNote(impNoteText);
            else
                ImportantNotes.Visible = false;
        }
        /// <summary>
        /// Same toggle as Mnu_ManfDetails_Click, but stored under the OpenSchedule key, with the
        /// same 150-character padding.
        /// </summary>
        public void Mnu_OpenSchedule_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string find = string.Empty;

            Mnu_OpenSchedule.Checked = !Mnu_OpenSchedule.Checked;
            find = "M6M6M1OpenSchedule";
            find = MBString.Str_Pad_Wrd(find, 150, false);

            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction dbsTransaction = cn.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(dbsTransaction, "MscTbl", "dtalin", Mnu_OpenSchedule.Checked.ToString(), find, "dtanme");
                        dbsTransaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
            }
        }
        #endregion
    }
}
