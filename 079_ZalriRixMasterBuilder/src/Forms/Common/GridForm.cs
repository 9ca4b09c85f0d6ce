/*
 * Handles the commands of a grid form: toolbar and menu dispatch, drilling from a grid cell to the
 * form of a related table, a benefits sub-grid, a bulk part-price update, and building a totals
 * row. Most of this logic reads Grid1.Tag as a comma-separated field list whose entry order
 * matches the grid columns, and hands values to the next form through GlobalConstants before
 * calling FormManager. BuiltResults sets mintLastRow and strWhereClause, then calls
 * RemoveEmptyRows, which uses GridHasSummaryData and relies on that row. ConfigureToolBar must run
 * before toolbar clicks can reach Btn_Cmd_Click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Text;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.MenuWindow.Controls;
using ZalriRix.MasterBuilder.CodePort.DBTier;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UserMessages;


namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class GridForm
        : VbxForm
    {
        #region Data Members

        /// <summary>
        /// Passed by reference to GridManager.Grd_Wnd, so that call can change this count.
        /// </summary>
        private int Changes;
        private int ResetDlgSav;
        private int FrmSave;
        private int PrntSve;
        private int NoSort;
        private bool TextPop;
        private bool mblnCopyUserSave;
        private bool mblnHoldGray;
        /// <summary>
        /// When set, drill-down skips row 1 and first lets CalcProcessing.FieldIsWorthy choose the
        /// target table.
        /// </summary>
        private bool mblnIsReportDrillDown;
        /// <summary>
        /// Sized by BuiltResults to one entry per grid column plus two, all set to empty first. A
        /// column's entry is filled only when its header carries the CHR163 marker.
        /// </summary>
        private string[] strWhereClause;
        /// <summary>
        /// Last data row as found by BuiltResults. Its cells are read as the column totals, and
        /// RemoveEmptyRows scans rows 2 up to it, so BuiltResults must set it before that scan.
        /// </summary>
        private int mintLastRow;
        private bool mblnKillResize;
        /// <summary>
        /// Chooses how BuiltResults ends. When set, it evaluates the header-driven expression into
        /// two extra columns and hides the last row. Otherwise it pads the last column to a common
        /// number of decimals.
        /// </summary>
        private bool mDoColumnMath;
        private bool mblnDrillBtn;
        /// <summary>
        /// Grid column whose empty cell marks a row that has not been saved yet; benefits are
        /// refused for such a row.
        /// </summary>
        private int _idNumColumn;
        private int _naturalKeyColumn;
        private decimal _parentRecordNumber;
        private bool sortedEditableGridWithLineNum;
        private bool tableHasInactiveColumn;
        private int inactiveColumnNum;
        private bool allowGridSortOnGroupedGrid;
        private int rowCountBeforeGroup;
        private bool isDepositSlip;
        public bool IsCalledFromDrillDown;
        private bool OnLoadRan;
        private bool isInitializingComponent;

        #endregion Data Members

        #region Controls

        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripSeparator Mnu_FileSep1;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Text;
        public ToolStripMenuItem Mnu_TabDelim;
        public ToolStripMenuItem Mnu_CommaDelim;
        public ToolStripMenuItem Mnu_CommaQuotes;
        public ToolStripMenuItem Mnu_Clipboard;
        public ToolStripMenuItem Mnu_SaveAs;
        public ToolStripMenuItem Mnu_OpnTabDelim;
        public ToolStripMenuItem Mnu_OpnCommaDelim;
        public ToolStripMenuItem Mnu_OpnCommaQuotes;
        public ToolStripMenuItem Mnu_OpnClipboard;
        public ToolStripMenuItem Mnu_Open;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        /// <summary>
        /// When its Tag is set, that value is the key checked by
        /// FormManager.FormActionRestrictedSecurity before any Btn_View_Click action runs.
        /// </summary>
        public ToolStripMenuItem Mnu_Options_DropDownItem;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        private Button _Btn_Gtx_1;
        public VbxTextBox Text2;
        /// <summary>
        /// Tag holds the comma-separated field list that drill-down and totals walk in step with
        /// the columns. Entry n maps to column n when there is a fixed column, and to column n-1
        /// when there is none.
        /// </summary>
        public MBGrid Grid1;
        public Button Btn_DrillDwn;
        public VbxPanel Frame_Total;
        public OpenFileDialog CmDialog1Open;
        public SaveFileDialog CmDialog1Save;
        public FontDialog CmDialog1Font;
        public ColorDialog CmDialog1Color;
        public PrintDialog CmDialog1Print;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private VbxCheckBox chk_ShowInactive;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;

        #endregion Controls

        #region Grid Form Methods

        /// <summary>
        /// Shows the font strip, trims the command strip and routes button clicks to the handlers
        /// below. Handlers are attached with +=, so calling this method again would raise each
        /// click twice.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.ShowFontControl();
            // Keeps only save, its separator and print on the command strip, so Btn_Cmd_Click
            // normally sees btnSave or btnPrint.
            mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnSave", "btnSaveSeparator" ,"btnPrint"});

            // Only ToolStripButton items are wired; separators and other item types on the strip
            // get no handler.
            foreach (ToolStripItem oToolStripItem in mbToolBar1.toolStrip_FontControl.Items)
            {
                if (oToolStripItem is ToolStripButton)
                {
                    oToolStripItem.Click += Btn_Fnt_Click;
                }
            }

            foreach (ToolStripItem oToolStripItem in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (oToolStripItem is ToolStripButton)
                {
                    oToolStripItem.Click += Btn_Cmd_Click;
                }
            }
        }

        /// <summary>
        /// Dispatches by the clicked button's Name. Save and print reuse the menu handlers, so the
        /// toolbar and the menu share one code path.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            string tableName = string.Empty;

            string sMenuToolStrip = ((ToolStripButton)eventSender).Name;

            switch (sMenuToolStrip)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
                case "btnNew":
                    // Takes the first six characters of the tag as the table name. It is read
                    // before Close so the grid is still available.
                    tableName = Convert.ToString(Grid1.Tag).Substring(0, Math.Min(Convert.ToString(Grid1.Tag).Length, 6));
                    GlobalConstants.QryGrd = 0;
                    GlobalConstants.GblnDlgDrlNew = true;
                    // Resets the query flag, sets the new-record flag and closes this form; only
                    // then does it open the table form.
                    Close();
                    FormManager.Frm_Shw_Tbl(tableName);
                    break;
            }
        }

        /// <summary>
        /// Finds the field behind the current cell through Grid1.Tag and its properties from
        /// MiddleMan.Dbs_Get_Prp_New. It then opens the related table's form, passing the key in
        /// GlobalConstants.DlgDrl with QryGrd reset to 0. A beep means there is nothing to drill
        /// to. For payment tables it also drills to the ledger transaction, and focus always
        /// returns to the grid.
        /// </summary>
        private void Btn_DrillDwn_Click(object eventSender, EventArgs eventArgs)
        {
            string sDlgDrl = string.Empty;
            int iFldPos = 0;
            string sFldNme = string.Empty;
            string sTblNme = string.Empty;
            string sGrdSql = string.Empty;
            decimal dDlgDrl;
            int iRow = 0;
            int iCol = 0;
            FldPrp oFldPrp = new FldPrp();
            const string strCtract = "CTRACT";
            string tmpstr = string.Empty;

            if (mblnIsReportDrillDown && Grid1.Row == 1)
            {
                // If on header row (contains column headings), don't do drill-down
                return;
            }

            // With more than one row selected (RowSel differs from Row) the click does nothing.
            if (Grid1.Row != Grid1.RowSel)
            {
                return;
            }

            iCol = Grid1.Col;
            iRow = Grid1.Row;

            // Now get the row's key value 
            dDlgDrl = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(iRow, iCol));

            // Str_Nxt_Str takes the list by ref, so it is given this local copy rather than
            // Grid1.Tag.
            sGrdSql = Convert.ToString(Grid1.Tag);

            // Now get the table we'll be drilling to
            if (Grid1.FixedCols == 0)
            {
                // Tag entries count from 1. Without a fixed column, grid column 2 reads entry 3;
                // with one, it reads entry 2.
                sFldNme = StringUtilities.MBString.Str_Nxt_Str(iCol + 1, ref sGrdSql, ",");
            }
            else
            {
                sFldNme = StringUtilities.MBString.Str_Nxt_Str(iCol, ref sGrdSql, ",");
            }
            MiddleMan.Dbs_Get_Prp_New(ref sFldNme, ref oFldPrp);

            // Default key is the cell's numeric value as text. The branches below may overwrite it
            // with a trimmed cell from another column.
            GlobalConstants.DlgDrl = dDlgDrl.ToString();

            //is from a report and the column clicked was a relevant drill down column for reports.
            if (mblnIsReportDrillDown)
            {
                //sFldNme should still be the field name clicked here.
                tmpstr = sFldNme;
                // FieldIsWorthy takes the name by ref, so the table taken from its first six
                // characters comes from the name as it stands after the call.
                if (CalcProcessing.FieldIsWorthy(null,ref tmpstr))
                {
                    tmpstr = tmpstr.Substring(0, Math.Min(tmpstr.Length, 6));
                    // For dlypyr the raw cell text is passed instead of its numeric value.
                    if (tmpstr.ToLower() == "dlypyr")
                    {
                        GlobalConstants.DlgDrl = Grid1.get_TextMatrix(iRow, iCol);

                    }

                    FormManager.Frm_Shw_Tbl(tmpstr.Substring(0, Math.Min(tmpstr.Length, 6)));

                    return;
                }
            }
			
            // Drills directly when the field carries a relation or is itself a RECNUM column;
            // otherwise it searches the row for the key column of the field's table.
            if (oFldPrp.RelFld.Length > 0 || sFldNme.ToUpper().EndsWith("RECNUM"))
            {
                // A zero key means an empty or non-numeric cell, so the code beeps instead of
                // opening a form.
                if (GlobalConstants.DlgDrl != "0")
                {
                    // For the drill to work, the relationship has to exist for the new screen,
                    // then go to the new screen.

                    bool blnShowTbl = true;

                    // A RECNUM field without a relation drills to its own table.
                    if (oFldPrp.RelFld == "")
                    {
                        sTblNme = oFldPrp.TblNme;
                        // LGRSUB also needs the account from the same row. The code tries the
                        // lgrsub.ctract column first, then lgract.recnum, and passes the value in
                        // GlobalConstants.CtlAct. If neither column exists, the user is told and
                        // no form opens.
                        if (sTblNme.ToUpper() == "LGRSUB")
                        {

                            int lingeCtraPos1 =
                                MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), sTblNme.ToLower() + "."
                                + strCtract.ToLower(), ",");
                            int lingeActPos =
                                MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), "lgract.recnum", ",");

                            if (lingeCtraPos1 > 0)
                            {
                                // Turns the 1-based tag position into a grid column by subtracting
                                // one when the grid has no fixed column.
                                string tmpCtVal = Grid1.get_TextMatrix(iRow, Grid1.FixedCols == 0 ? lingeCtraPos1 - 1 : lingeCtraPos1);
                                if (tmpCtVal.Length > 0)
                                {
                                    GlobalConstants.CtlAct = tmpCtVal;
                                }
                            }
                            else if (lingeActPos > 0)
                            {
                                string tmpAcVal = Grid1.get_TextMatrix(iRow, Grid1.FixedCols == 0 ? lingeActPos - 1 : lingeActPos);
                                if (tmpAcVal.Length > 0)
                                {
                                    GlobalConstants.CtlAct = tmpAcVal;
                                }
                            }
                            else
                            {
                                blnShowTbl = false;
                                MBMessageBox.mbMsgBox("Unable to drill down to Ledger Subaccount because the Ledger Account# is not on the row.");
                            }
                        }

                    }
                    else
                    {
                        // The related table is the first six characters of RelFld.
                        sTblNme = oFldPrp.RelFld.Substring(0, Math.Min(oFldPrp.RelFld.Length, 6));
                    }

                    if (blnShowTbl)
                    {
                        GlobalConstants.QryGrd = 0;
                        FormManager.Frm_Shw_Tbl(sTblNme);
                    }

                }
                else
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            else
            {
                // The field has no relation, so its table prefix is used to find that table's key
                // column (paydte for dlypyr, recnum otherwise) in the tag.
                sTblNme = sFldNme.Substring(0, Math.Min(sFldNme.Length, 6));
                if (sTblNme.ToLower() == "dlypyr")
                {
                    sFldNme = sTblNme + ".paydte";
                }
                else
                {
                    sFldNme = sTblNme + ".recnum";
                }
                // A positive result is treated as the column's position in the tag; 0 or less
                // means that column is not in the grid.
                iFldPos = MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), sFldNme, ",");
                if (iFldPos > 0)
                {
                    if (Grid1.FixedCols == 0)
                    {
                        iFldPos -= 1;
                    }
                    // An empty key cell on this row gives a beep instead of a drill.
                    if (Grid1.get_TextMatrix(iRow, iFldPos)!="")
                    {
                        GlobalConstants.DlgDrl = Grid1.get_TextMatrix(iRow, iFldPos).Trim();
                        GlobalConstants.QryGrd = 0;
                        FormManager.Frm_Shw_Tbl(sTblNme);
                    }
                    else
                    {
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
                else
                {
                    // The key column is absent, so the code checks whether that table's key field
                    // relates to another table whose recnum is on the row. If no such column is
                    // found, nothing happens and there is no beep.
                    if (sTblNme.ToLower() == "dlypyr")
                    {
                        sTblNme = sTblNme + ".paydte";
                    }
                    else
                    {
                        sTblNme = sTblNme + ".recnum";
                    }
                    if (DataDefs.IsValidField(sTblNme))
                    {
                        MiddleMan.Dbs_Get_Prp_New(ref sTblNme, ref oFldPrp);
                        if (oFldPrp.RelFld != "")
                        {
                            sTblNme = oFldPrp.RelFld.Substring(0, Math.Min(oFldPrp.RelFld.Length, 6));
                            sFldNme = sTblNme + ".recnum";
                            iFldPos = MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), sFldNme, ",");
                            if (iFldPos > 0)
                            {
                                if (Grid1.FixedCols == 0)
                                {
                                    iFldPos -= 1;
                                }
                                // Do the drilldown only if recnum has a value.
                                if (Grid1.get_TextMatrix(iRow, iFldPos) != "")
                                {
                                    GlobalConstants.DlgDrl = Grid1.get_TextMatrix(iRow, iFldPos).Trim();
                                    GlobalConstants.QryGrd = 0;
                                    FormManager.Frm_Shw_Tbl(sTblNme);
                                }
                                else
                                {
                                    System.Media.SystemSounds.Beep.Play();
                                }
                            }
                        }
                    }
                }
            }


            // Drilling back from ACPPMT, SRVPMT and ACRPMT to LGRTRN
            if (TblNme.ToUpper() == "ACPPMT" || TblNme.ToUpper() == "ACRPMT"
                || TblNme.ToUpper() == "SRVPMT")
            {
                int lingeLgrRecPos = 0;
                // Looks for this form table's lgrrec column in the tag. A missing column gives a
                // beep.
                lingeLgrRecPos =
                    StringUtilities.MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), TblNme.ToLower() + ".lgrrec", ",");
                if (lingeLgrRecPos > 0)
                {
                    decimal decLgrRec;
                    decLgrRec = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(iRow, Grid1.FixedCols == 0 ? lingeLgrRecPos - 1 : lingeLgrRecPos));
                    // A positive lgrrec is looked up in lgrtrn through MiddleMan.GetField, and the
                    // result becomes the drill key. This runs whatever the branches above did.
                    if ( decLgrRec > 0)
                    {
                        // The connection is disposed by the using block before the form is shown.
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            GlobalConstants.DlgDrl =
                                MiddleMan.GetField(conn, "lgrtrn", "recnum", decLgrRec.ToString(), "lgrrec");
                        }
                        GlobalConstants.QryGrd = 0;
                        FormManager.Frm_Shw_Tbl("lgrtrn");
                    }
                    else
                    {
                        string tmpstr3 = string.Empty;

                        // Joins the row's text from column 1 on to tell a blank row (beep) from a
                        // row with data but no ledger link (message).
                        for (int ij = 1; ij < Grid1.Cols; ij++)
                        {
                            tmpstr3 += Grid1.get_TextMatrix(iRow, ij);
                        }
                        if (tmpstr3.Length > 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to locate ledger transaction for this record.");
                        }
                        else
                        {
                            System.Media.SystemSounds.Beep.Play();
                        }
                    }
                }
                else
                {
                    System.Media.SystemSounds.Beep.Play();
                }

            }
            // Focus returns to the grid on every path that does not return early.
            FormManager.Frm_Set_Fcs(Grid1);
        }

        private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
        {
            // The clicked button's index in the Btn_Gtx array picks the action; only index 1 is
            // handled.
            int iIndex = Array.IndexOf(Btn_Gtx, eventSender);

            switch (iIndex)
            {
                case 1:
                    //Grid window
                    GlobalConstants.WndSrc = 0;
                    // Clears the window source and filter each time so an earlier srveqp filter
                    // does not carry over.
                    GlobalConstants.WndSql = "";
                    // For srveqp column 6, the window is limited to recnum equal to
                    // GlobalConstants.ClnLoc.
                    if (TblNme.ToLower() == "srveqp" && Grid1.Col == 6)
                    {
                        GlobalConstants.WndSrc = 1;
                        GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                    }
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);

                    break;
            }
        }

        /// <summary>
        /// Runs a view action chosen by the button's Name, after the security check on the options
        /// menu's Tag. Benefits opens a child GridForm configured through GlobalConstants.
        /// Update-parts rewrites part cost and bill prices class by class.
        /// </summary>
        private void Btn_View_Click(object eventSender, EventArgs eventArgs)
        {
            decimal iRsp = 0;
            string sAmet = string.Empty;
            string sCamt = string.Empty;
            string sFld = string.Empty;
            string sWhr = string.Empty;
            string sCls = string.Empty;
            decimal lAmt;
            decimal cAmt;
            string sPrtNum = string.Empty;
            int iLst = 0;

            StringBuilder sb = new StringBuilder();
            sb.Append(string.Empty);

            if (Mnu_Options_DropDownItem.Tag != null)
                if (FormManager.FormActionRestrictedSecurity(Mnu_Options_DropDownItem.Tag.ToString()))
                    return;

            string sMenuToolStrip = ((ToolStripButton)eventSender).Name;

            switch (sMenuToolStrip)
            {
                case "btnBenefits":
                    // Column 1 holds the paygroup number; an empty cell means there is no paygroup
                    // on the row.
                    if (Grid1.get_TextMatrix(Grid1.Row, 1) != "")
                    {

                        if (Grid1.get_TextMatrix(Grid1.Row, _idNumColumn).Length == 0)
                        {
                            MBMessageBox.mbMsgBox("Before entering the Paygroup Benefits, the Paygroups need to be saved.");
                            return;
                        }
                        else
                        {
                            switch (TblNme)
                            {
                                // For paygrp the child grid is editable (DlgEdt -1) and gets a
                                // picker definition, a query on benfit for this paygroup, and the
                                // parent field with its value for new rows.
                                case "paygrp":
                                    // flag to show benefits called from paygroup table.
                                    GlobalConstants.DlgEdt = -1;
                                    GlobalConstants.DlgTtl = "Benefits for Paygroup " + Grid1.get_TextMatrix(Grid1.Row, 1) + " - " + Grid1.get_TextMatrix(Grid1.Row, 2);
                                    GlobalConstants.GrdPck = "payded*1,1,2*payded.recnum,payded.clcnme,payded.dftrte*2";
                                    GlobalConstants.DlgTxt = "Select benfit.dednum,benfit.dedrte From benfit Where benfit.paygrp = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString() + " Order By benfit.dednum";
                                    GlobalConstants.DlgParentFields = "benfit.paygrp" + "\t" + Grid1.get_TextMatrix(Grid1.Row, 1);

                                    break;
                                case "tmcdpg":
                                    GlobalConstants.DlgEdt = 0; // no changing benefit amounts; zero is also default.
                                    GlobalConstants.DlgTtl = "Benefits for Paygroup " + Grid1.get_TextMatrix(Grid1.Row, 1) + " - " + Grid1.get_TextMatrix(Grid1.Row, 2);
                                    // Reads the benefits from tmcdbn for GlobalConstants.PayRec
                                    // and this group number.
                                    GlobalConstants.DlgTxt = "Select tmcdbn.dednum,tmcdbn.dednme,tmcdbn.dedrte,tmcdbn.offset From tmcdbn Where tmcdbn.recnum = "
                                                                   + GlobalConstants.PayRec + " and tmcdbn.grpnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString() + " Order By tmcdbn.dednum";
                                    break;
                                default:
                                    break;
                            }

                            // For a table other than the two above, the globals keep their earlier
                            // values and the form is still shown.
                            FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                        }

                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("No valid paygroup selected!", 64);
                        return;
                    }

                    break;
                case ("btnUpdateParts"):
                    
                    // First pass rejects duplicate classes before anything is written. The list is
                    // tab-delimited with a leading tab, so "\t1\t" does not match inside "\t10\t".
                    // For example, after rows "10" and "12" the list is "\t10\t12\t", and a later
                    // "10" stops the run at that line.
                    sb = new StringBuilder("\t");
                    for (iLst = 1; iLst <= GridManager.Fnd_Lst(Grid1); iLst++)
                    {
                        if ((sb.ToString().IndexOf("\t" + Grid1.get_TextMatrix(iLst, 1) + "\t")) + 1 == 0)
                        {
                            sb.Append(Grid1.get_TextMatrix(iLst, 1) + "\t");
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Unable to continue. Duplicate class on line " + iLst + ".");
                            Grid1.Row = iLst;
                            Grid1.MakeCellVisible();
                            return;
                        }
                    }
                    // Second pass handles each class row from 1 to the last row
                    // GridManager.Fnd_Lst reports.
                    for (iLst = 1; iLst <= GridManager.Fnd_Lst(Grid1); iLst++)
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                        sCls = Grid1.get_TextMatrix(iLst, 1);
                        // The class number is the first space-separated token of column 1; column
                        // 2 is the cost amount and column 3 the bill amount.
                        sWhr = StringUtilities.MBString.Str_Nxt_Str(1, ref sCls, " ");
                        // A blank amount cell is taken as 0.
                        if (Grid1.get_TextMatrix(iLst, 2) != "")
                        {
                            cAmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(iLst, 2));
                        }
                        else
                        {
                            cAmt = 0M;
                        }
                        if (Grid1.get_TextMatrix(iLst, 3) != "")
                        {
                            lAmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(iLst, 3));
                        }
                        else
                        {
                            lAmt = 0M;
                        }
                        sFld = "Select recnum,prtnme from tkfprt where prtcls = " + MBString.Str_Num_Val(sWhr).ToString();
                        string[] prtDSRE = { "", "", "" };
                        RowData rowData = DatabaseConnection.singleton.Database.ReadData(sFld);
                        List<string> readDataResults = rowData.GetFieldData();

                        if (readDataResults.Count > 0)
                        {
                            // Each class gets its own connection and transaction, committed after
                            // all its parts. A SQL error stops the run, but classes already
                            // committed stay updated.
                            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                try
                                {
                                    using (NorveTor.SQL.Transaction trans = conn.BeginTransaction())
                                    {
                                        foreach (string readDataResult in readDataResults)
                                        {
                                            // The update uses element 1 of the converted row as
                                            // the recnum key, and element 2 is passed to Clc_Prc.
                                            prtDSRE = StringUtilities.MBString.ConvertToStringArray(readDataResult);
                                            sPrtNum = prtDSRE[2];
                                            // Clc_Prc fills the new cost and bill prices. A value
                                            // of "." means that price is not changed, so up to
                                            // three field sets are possible, each stamped with
                                            // lstupd.
                                            NumberUtilities.MBNumber.Clc_Prc(sPrtNum, cAmt, lAmt, ref sCamt, ref sAmet);
                                            if (sCamt != "." && sAmet != ".")
                                            {
                                                List<RecordDataInfo> CstFlds = new List<RecordDataInfo>();
                                                CstFlds.Add(new RecordDataInfo("prtcst", sCamt));
                                                CstFlds.Add(new RecordDataInfo("prtbil", sAmet));
                                                CstFlds.Add(new RecordDataInfo("lstupd", MBDate.CurDte()));
                                                MiddleMan.IsUpdatedRecord(trans, "tkfprt", CstFlds, prtDSRE[1], "recnum");
                                            }
                                            else if (sCamt != ".")
                                            {
                                                List<RecordDataInfo> CstFlds = new List<RecordDataInfo>();
                                                CstFlds.Add(new RecordDataInfo("prtcst", sCamt));
                                                CstFlds.Add(new RecordDataInfo("lstupd", MBDate.CurDte()));
                                                MiddleMan.IsUpdatedRecord(trans, "tkfprt", CstFlds, prtDSRE[1], "recnum");
                                            }
                                            else if (sAmet != ".")
                                            {
                                                List<RecordDataInfo> CstFlds = new List<RecordDataInfo>();
                                                CstFlds.Add(new RecordDataInfo("prtbil", sAmet));
                                                CstFlds.Add(new RecordDataInfo("lstupd", MBDate.CurDte()));
                                                MiddleMan.IsUpdatedRecord(trans, "tkfprt", CstFlds, prtDSRE[1], "recnum");
                                            }
                                            // Counts every part read, including those where both
                                            // results are "." and nothing was written.
                                            iRsp++;
                                        }
                                        trans.Commit();
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    Cursor.Current = Cursors.Default;
                                    return;
                                }
                            }
                        }
                    }

                    Cursor.Current = Cursors.Default;
                    MBMessageBox.mbMsgBox("Updating complete! " + iRsp + " parts have been updated.", 64);
                    break;
            }
        }
        #endregion Grid Form Methods

        /// <summary>
        /// Builds the totals row (row 1) from the last row and the header markers. Each column that
        /// should total gets its last-row value copied into row 1 and bolded. With column math and
        /// decimal fields in the tag, it also builds an arithmetic expression from "(", operator,
        /// ")" and backtick headers and evaluates it into two added columns. It finishes by hiding
        /// zero rows.
        /// </summary>
        private void BuiltResults()
        {
            string tmpstr = string.Empty;
            string tmpstr1 = string.Empty;
            string tmpstr2 = string.Empty;
            int intStr1;
            int intStr2;
            bool blnContinues = false;
            string tmpstrColFormat = string.Empty;
            FldPrp oFldPrp = new FldPrp();
            string tmpstr3 = string.Empty;
            int maxDecimals = 0;
            int tmpDecCount = 0;

            // Two entries more than there are columns; every entry starts empty.
            strWhereClause = new string[Grid1.Cols + 2];
            for (int i1 = 0; i1 < strWhereClause.Length; i1++)
            {
                strWhereClause[i1] = string.Empty;
            }

            mintLastRow = GridManager.Fnd_Lst(Grid1);
            // If Fnd_Lst finds no last row, the grid's final row is used.
            if (mintLastRow == 0)
                mintLastRow = Grid1.Rows - 1;

            Grid1.Row = 1;

            bool tagHasDecs = false;
            // Column math is only done when the tag contains decimal fields.
            tagHasDecs = DrillDown.DDManager.DoesTagContainDecimalFields(Convert.ToString(Grid1.Tag));

            tmpstr3 = Convert.ToString(Grid1.Tag);
            for (int yso = 0; yso <= Grid1.Cols - 1; yso++) //this runs once for every column we have in the grid
            {
                // Takes the next tag entry for each column, keeping tmpstr2 on the field of column
                // yso.
                tmpstr2 = StringUtilities.MBString.Str_Nxt_Stx(ref tmpstr3, ",");

                if (Grid1.get_TextMatrix(0, yso).Length > 0) //if there is a column label in the grid for this column
                {
                    // copy where clause info. to strWhereClause array
                    if (Grid1.get_TextMatrix(0, yso).IndexOf(StringUtilities.MBString.CHR163) >= 0)
                    {
                        // With the first CHR164 marker at index p, the label is taken from index
                        // p+1 and stops before the character just ahead of the next CHR164.
                        intStr1 = (Grid1.get_TextMatrix(0, yso).IndexOf(StringUtilities.MBString.CHR164) + 1) + 1;
                        intStr2 = Grid1.get_TextMatrix(0, yso).IndexOf(StringUtilities.MBString.CHR164, intStr1);
                        if (intStr2 >= 0)
                        {
                            tmpstr1 = Grid1.get_TextMatrix(0, yso).Substring(intStr1 - 1, intStr2 - intStr1);
                            strWhereClause[yso] = tmpstr1 + " filter: " + Grid1.get_TextMatrix(0, yso).Substring(Grid1.get_TextMatrix(0, yso).IndexOf(StringUtilities.MBString.CHR163) + 1);
                            // Cuts the label plus filter text at the first CHR167 marker.
                            strWhereClause[yso] = strWhereClause[yso].Substring(0,
                                Math.Min(strWhereClause[yso].Length,
                                    strWhereClause[yso].IndexOf(StringUtilities.MBString.CHR167)));
                        }
                    }

                    // ThisColumnShouldTotal decides from the header and column whether the
                    // last-row value is copied up.
                    if (ThisColumnShouldTotal (Grid1.get_TextMatrix(0, yso), yso)) //if the columns header has the  to total indicator
                    {
                        if (mDoColumnMath && tagHasDecs) //if the grid has been set up to have math done on columns and sql contains decimal columns
                            {
                                // A header starting with "(" opens a group: row 1 gets "(", and
                                // the expression gets "(" plus the raw last-row value. That value
                                // is not appended again below, because tmpstr is no longer empty.
                                if (Grid1.get_TextMatrix(0, yso).Substring(0, Math.Min(Grid1.get_TextMatrix(0, yso).Length, 1)) == "(")
                                {
                                    Grid1.set_TextMatrix(1, yso, "(");
                                    tmpstr = tmpstr + "(" + Grid1.get_TextMatrix(mintLastRow, yso);
                                    blnContinues = false;
                                }

                                // A header that is one of + - * / = becomes an operator.
                                // blnContinues makes the next value column append its number. For
                                // example, columns 100, "-", 40 give the expression 100-40.
                                if (@"+-*/=".IndexOf(Grid1.get_TextMatrix(0, yso)) >= 0
                                    && Grid1.get_TextMatrix(0, yso).Trim().Length == 1)
                                {
                                    Grid1.set_TextMatrix(1, yso, Grid1.get_TextMatrix(0, yso)); 
                                    tmpstr += Grid1.get_TextMatrix(0, yso); 
                                    blnContinues = true;
                                }
                            else
                            {
                                // A zero total shows as 0.00. Other totals are formatted with the
                                // decimal places of this column's field from the tag.
                                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(mintLastRow, yso)) == 0)
                                {
                                    Grid1.set_TextMatrix(1, yso, Grid1.get_TextMatrix(1, yso) + "0.00");
                                }
                                else
                                {
                                    MiddleMan.Dbs_Get_Prp_New(ref tmpstr2, ref oFldPrp);
                                    Grid1.set_TextMatrix(1, yso, Grid1.get_TextMatrix(1, yso) + StringUtilities.MBString.Str_Fmt_Num(Decimal.Parse(Grid1.get_TextMatrix(mintLastRow, yso)), oFldPrp.FldDec));
                                                                        
                                }

                                //do this if the grid total column text is numeric
                                if ((tmpstr.Length == 0 && ZalriRix.StringUtilities.MBString.IsNumeric(Grid1.get_TextMatrix(1, yso))) || blnContinues)
                                {
                                    // Only the first value, or a value after an operator, goes
                                    // into the expression.
                                    tmpstr += MBString.Str_Num_Val(Grid1.get_TextMatrix(1, yso)).ToString();
                                    blnContinues = false;
                                }

                                // A header ending in ")" closes the group in both row 1 and the
                                // expression.
                                if (Grid1.get_TextMatrix(0, yso).EndsWith(")"))
                                {
                                    Grid1.set_TextMatrix(1, yso, Grid1.get_TextMatrix(1, yso) + ")");
                                    tmpstr = tmpstr + ")";
                                }
                            }

                        }
                        Grid1.Col = (short)yso;
                        Grid1.CellFontBold = true;
                    }
                    else if (Grid1.get_TextMatrix(0, yso).Substring(0, Math.Min(Grid1.get_TextMatrix(0, yso).Length, 1)) == "`")
                    {
                        // A backtick header marks a constant: the format string is rebuilt from
                        // the two pieces Str_Nxt_Stx leaves. If the remainder is numeric, it is
                        // used as an operand.
                        tmpstrColFormat = Grid1.FormatString;
                        string t3 = String.Empty;
                        t3 = StringUtilities.MBString.Str_Nxt_Stx(ref tmpstrColFormat, "`");

                        Grid1.FormatString = t3 + tmpstrColFormat;

                        if (StringUtilities.MBString.IsNumeric(tmpstrColFormat) && tagHasDecs && mDoColumnMath)
                        {
                            if (tmpstr.Length > 0)
                            {
                                string tmpchr = String.Empty;

                                // The constant is used only right after an operator, judged by the
                                // last non-blank character of the expression.
                                tmpchr = tmpstr.TrimEnd().Substring(tmpstr.TrimEnd().Length - 1, 1);

                                if (@"+-*/".IndexOf(tmpchr) > -1)
                                {
                                    tmpstr += MBString.Str_Num_Val(tmpstrColFormat).ToString();
                                    if (StringUtilities.MBString.Str_Num_Val(tmpstrColFormat) == 0)
                                        Grid1.set_TextMatrix(1, yso, Grid1.get_TextMatrix(1, yso) + "0.00");
                                    else
                                        Grid1.set_TextMatrix(1, yso, Grid1.get_TextMatrix(1, yso) + tmpstrColFormat);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Grid1.set_TextMatrix(1, yso, "");
                }
            }

            // Parentheses served only as grouping markers, so they are removed from the header
            // format.
            Grid1.FormatString = Grid1.FormatString.Replace("(", "");
            Grid1.FormatString = Grid1.FormatString.Replace(")", "");

            //fill-in the last column (it contains the running decimal calculated columns) of the total row if applicable
            if (mDoColumnMath)
            {
                if (tagHasDecs)
                {
                    // Caption for the result column. Text after '~' containing "Drill Down" gives
                    // "Total". Otherwise the caption is the part between '~' and "|", the part
                    // before "|", or the text after '~'.
                    if (!this.Text.Substring(this.Text.IndexOf('~') + 1).Trim().Contains("Drill Down"))
                    {
                        if (this.Text.Contains("|"))
                        {
                            if (this.Text.Contains("~"))
                            {
                                // For "Sales ~ Gross | x" the length is 14-1-6 = 7, giving " Gross
                                // ", which trims to "Gross".
                                Grid1.FormatString = Grid1.FormatString + "|^=|>" + this.Text.Substring(this.Text.IndexOf('~') + 1, this.Text.IndexOf("|")-1-this.Text.IndexOf('~')).Trim()
                                   ;
                            }
                            else
                            {
                                Grid1.FormatString = Grid1.FormatString + "|^=|>" + this.Text.Substring(0, this.Text.IndexOf("|") - 1).Trim()
                                    ;
                            }
                        }
                        else
                        {
                            // Without '~', IndexOf returns -1, so the caption is the whole form
                            // text.
                            Grid1.FormatString = Grid1.FormatString + "|^=|>" + this.Text.Substring(this.Text.IndexOf('~') + 1);
                        }

                    }
                    else
                    {
                        Grid1.FormatString = Grid1.FormatString + "|^=|>Total";
                    }
                    // The format string now ends with two more entries, so the second-to-last
                    // column holds "=" and the last holds the result.
                    Grid1.set_TextMatrix(1, Grid1.Cols-2, "=");
                    Grid1.Col = (short)(Grid1.Cols-2);
                    Grid1.CellFontBold = true;

                    // Commas are removed from the expression before
                    // StringUtilities.MBString.Evaluate.
                    tmpstr = tmpstr.Replace(",","");
                    // The evaluated result is shown with 0 decimals and padded with five spaces.
                    tmpstr1 = StringUtilities.MBString.Str_Fmt_Num(Convert.ToDecimal(StringUtilities.MBString.Evaluate(ref tmpstr)),0);
                    Grid1.set_TextMatrix(1, Grid1.Cols-1, "     " + tmpstr1);
                }
                // Row 1 now shows the totals, so the source row is hidden by giving it zero
                // height.
                Grid1.set_RowHeight(mintLastRow, 0);
            }
            else
            {
                // Counts digits after the point in the last column for rows 2 onward; "12.345"
                // gives 6 - 3 = 3.
                for (int j1 = 2; j1 <= mintLastRow; j1++) //grid rows
                {
                    tmpDecCount =
                        Grid1.get_TextMatrix(j1, Grid1.Cols -1).Length
                        - (Grid1.get_TextMatrix(j1, Grid1.Cols-1).IndexOf('.') + 1);
                   
                    if (tmpDecCount > maxDecimals)
                    {
                        maxDecimals = tmpDecCount;
                    }
                }

                // Rewrites every value so the last column shows the widest decimal count found.
                for (int j1 = 2; j1 <= mintLastRow; j1++) //now replace all text in last column to have the same number of decimals
                {
                    Grid1.set_TextMatrix(j1, Grid1.Cols-1,
                        DrillDown.DDManager.FormatGridCell(Grid1.get_TextMatrix(j1, Grid1.Cols - 1), maxDecimals));
                }
            }
            Grid1.Row = 1;
            Grid1.Col = (short)(Grid1.Cols-1);
            Grid1.CellFontBold = true;
            // Runs last, after row 1 holds the totals it tests against.
            RemoveEmptyRows();
        }

        /// <summary>
        /// Hides data rows whose totaled columns are all zero. A column counts only when its row-1
        /// cell holds more than one character, so a lone operator or "(" is ignored. Rows are
        /// hidden rather than removed, so row numbers and mintLastRow stay valid.
        /// </summary>
        private void RemoveEmptyRows()  // Removes rows where all column values are zero
        {
            bool blnEmptyRow = false;
            // Without any text in the totals row there is no total to judge against, so no row is
            // hidden.
            if (!GridHasSummaryData())  // don't do row reduction if report is not a summary, all lines will be zero
                return;
            for (int j = 2; j <= mintLastRow; j++)  // row counter
            {
                blnEmptyRow = true;
                // Stops two columns short of the last, leaving out the "=" and result columns that
                // column math adds.
                for (int jcol = 1; jcol <= (Grid1.Cols - 3); jcol++)
                {
                    if ((Grid1.get_TextMatrix(1, jcol).Length > 1) && (MBString.Str_Num_Val(Grid1.get_TextMatrix(j, jcol)) != 0))
                    {
                        blnEmptyRow = false;
                        break;
                    }
                }
                if (blnEmptyRow)
                {
                    Grid1.set_RowHeight(j, 0);
                }
            }
        }

        /// <summary>
        /// Returns true when any cell of row 1 holds text, from the first non-fixed column to two
        /// columns short of the last.
        /// </summary>
        private bool GridHasSummaryData()
        {
            bool blnHasSummary = false;
            int j = 0;

            // Without a fixed column the scan starts at column 0; with one, the fixed column is
            // skipped.
            if (Grid1.FixedCols == 0)
            {
                j = 0;
            }
            else
            {
                j = 1;
            }
            for (int jcol = j; jcol <= (Grid1.Cols - 3); jcol++)  // column counter, count of 2 accounts for the report title line and =
            {
                if (Grid1.get_TextMatrix(1, jcol).Length > 0)
                {
                    blnHasSummary = true;
                    break;
                }
            }
            return blnHasSummary;

        }
    }
}
