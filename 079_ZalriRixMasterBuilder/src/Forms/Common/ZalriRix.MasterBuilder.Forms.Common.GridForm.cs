using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class GridForm : VbxForm
    {
        /// <summary>
        /// The rules are checked in order: a header starting with `, then a left-aligned column,
        /// then a header containing "COST CODE" (in any case). Any column that passes all three is
        /// totalled, including one with an empty header.
        /// </summary>
        private bool ThisColumnShouldTotal(string strHeader, int column)
        {
            bool totalThis = false;

            //In the majority of cases, we sum up the values in the columns
            totalThis = true;

            //Check for cases on where we DO NOT sum the totals of the column.
            if (strHeader.Substring(0, Math.Min(strHeader.Length, 1)) == "`")
            {
                //Do not sum values with a header starting with a ` character
                totalThis = false;
            }
            else
                if (IsColumnLeftAlign(column))
                {
                    //Don't total any data that is left aligned
                    totalThis = false;
                }
            else
                    if (strHeader.ToUpper().IndexOf("COST CODE") >= 0)
                    {
                        //Any column with a header containing the term COST CODE will not be totaled.
                        totalThis = false;
                    }
            return totalThis;
        }

        private bool IsColumnLeftAlign(int column)
        {
            // FormatString is passed by ref to Str_Nxt_Str, so a local copy is used to keep the
            // grid's own format string unchanged.
            string str = Grid1.FormatString;
            // Column n is read as field n + 2 of the pipe-separated format string.
            string columnFormat = MBString.Str_Nxt_Str(column + 2, ref str, "|");

            // A format field that starts with '<' counts as left aligned; an empty field counts as
            // not left aligned.
            return columnFormat.Substring(0, Math.Min(columnFormat.Length, 1)) == "<";
        }

        private void CleanFormatString()
        {
            string strFormatStr = string.Empty;
            // Record-number headers are added before the markers are stripped, so the stripping
            // also covers the added headers.
            string strNewFormatStr = DDManager.AddRecNumHeaders(Grid1.FormatString);

            //Remove the formatted detail that appears after the |range (|RIGHT),
            //               and a &when    (|WHEN),
            strNewFormatStr = RemoveWhereClauseText((MBString.CHR165), strNewFormatStr);
            strNewFormatStr = RemoveWhereClauseText((MBString.CHR163), strNewFormatStr);

            // Math operators are removed next; the CHR164 characters are only cleared after that,
            // by the Replace below.
            Grid1.FormatString = RemoveMathOperators(strNewFormatStr);

            //Clean up the format string by removing the hat character (^)
            Grid1.FormatString = Grid1.FormatString.Replace(MBString.CHR164, "");

            //Just for good measure, re-size the columns so they don't take up too much" space.
            GridManager.Grd_Sze(Grid1, 0, Grid1.Cols - 1);

            //Make sure the row headers are NOT visible. This takes up space on the left edge of the form".
            Grid1.RowHeadersVisible = false;
            //If there are Duplicate Columns, make sure we hide them.
            for (int col = 1; col <= Grid1.Cols - 2; col++)
            {
                // A header equal to the next column's header marks a duplicate; the loop stops at
                // Cols - 2 so col + 1 stays in range, and only the first of each equal pair is
                // hidden.
                if (Grid1.get_TextMatrix(0, Convert.ToInt32(col)) == Grid1.get_TextMatrix(0, (int)(Convert.ToDouble(col) + 1)))
                {
                    //They have the same text, causing a dupilicate.
                    //Resize the width of the column to 0;
                    Grid1.set_ColWidth(col, 0);
                }
            }
        }

        private string RemoveWhereClauseText(string @char, string oldFormat)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            result.Append(String.Empty);

            // IndexOf returns -1 when the marker is absent, so intPipeLoc is 0 and the loop ends;
            // otherwise it is the 1-based position of the marker.
            for (int intPipeLoc = oldFormat.IndexOf(@char) + 1; intPipeLoc > 0; intPipeLoc = oldFormat.IndexOf(@char) + 1)
            {
                // Keeps everything before the marker and replaces the marker itself with a pipe.
                // For "a" + marker + "x|b" the output so far is "a|".
                result.Append(oldFormat.Substring(0, Math.Min(oldFormat.Length, intPipeLoc - 1)) + "|");

                //Chop off the front of the formatSting through the first | character.
                oldFormat = oldFormat.Substring(intPipeLoc);

                //Advance the pipe by 1
                MBString.Str_Nxt_Str(1, ref oldFormat, "|");

            }

            // Text after the last marker is appended unchanged; with no marker the input comes
            // back as it was.
            return result.ToString() + oldFormat;
        }

        private string RemoveMathOperators(string oldFormat)
        {

            //Clean up the math operators on the grid.
            for (int mathLoc = oldFormat.IndexOf('^') + 1; mathLoc > 0; mathLoc = oldFormat.IndexOf("^", mathLoc + 1) + 1)
            {
                //check to see if the next character is a pipe, we will remove the math operator if so.
                if (mathLoc + 1 < oldFormat.Length && oldFormat[mathLoc + 1].ToString() == "|")
                {
                    //CHR164 is the char we embedded in the column name.
                    oldFormat = oldFormat.Substring(0, Math.Min(oldFormat.Length, mathLoc)) + "  " + oldFormat.Substring(mathLoc + 1);
                }
            }

            return oldFormat;
        }

        private void Btn_Fnt_Click(System.Object eventSender, EventArgs eventArgs)
        {
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnBold":
                    // Each button acts as a toggle on the selected cells, based on the current
                    // cell's state. GrdBld is set to -1 only when a style is turned on and is
                    // never reset here; GridForm_Closed sets it back to 0.
                    if (Grid1.CellFontBold)
                    {
                        Grid1.SetSelectedCellsFontBold(false);
                    }
                    else
                    {
                        Grid1.SetSelectedCellsFontBold(true);
                        GlobalConstants.GrdBld = -1;
                    }

                    break;
                case "btnItalic":
                    if (Grid1.CellFontItalic)
                    {
                        Grid1.SetSelectedCellsFontItalic(false);
                    }
                    else
                    {
                        Grid1.SetSelectedCellsFontItalic(true);
                        GlobalConstants.GrdBld = -1;
                    }

                    break;
                case "btnUnderline":
                    if (Grid1.CellFontUnderline)
                    {
                        Grid1.SetSelectedCellsFontUnderline(false);
                    }
                    else
                    {
                        Grid1.SetSelectedCellsFontUnderline(true);
                        GlobalConstants.GrdBld = -1;
                    }

                    break;
            }

            // Puts focus back on the grid after a toolbar click.
            FormManager.Frm_Set_Fcs(Grid1);
        }

        private void GridForm_Activated(System.Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate of -1 skips a single activation and is then cleared.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        private void GridForm_Load(System.Object eventSender, EventArgs eventArgs)
        {
            MyOnLoad(eventArgs);
        }

        /// <summary>
        /// Reads and then clears many one-shot GlobalConstants values set by whoever opened the
        /// form. The order matters: later steps depend on TblNme, FldStr and Grid1.Tag, which are
        /// filled in by Dbs_Get_Fds.
        /// </summary>
        public void MyOnLoad(EventArgs eventArgs)
        {
            using (Connection cnxn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The OnLoadRan guard stops a second call from loading the grid twice; the
                // connection has already been opened by then and is disposed on return.
                if (this.OnLoadRan) return;
                this.OnLoadRan = true;

                //Clear out the status bar
                StatuBar1.Text = String.Empty;

                int e = 0;
                int Column = 0;
                int c = 0;
                string Query = String.Empty;

                int b = 0;
                string FieldsArray = String.Empty;

                int Row = 0;
                string FormatString = String.Empty;

                int Col = 0;
                string Txt = String.Empty;

                int Rec = 0;

                int d = 0;

                //prevents resize catch after gridForm_Load
                ZalriRix.DataAccess.MiddleMan.FldPrp FldPrp = new ZalriRix.DataAccess.MiddleMan.FldPrp();
                // Redraw stays off for the whole load and is turned back on only near the end. An
                // exception before that point leaves it off.
                Grid1.Redraw = false;

                // Global values that belong to a single launch are copied into fields and then
                // reset, so the next grid opened does not pick them up.
                GrdPckLst = GlobalConstants.GrdPck;
                ChkRef = GlobalConstants.ClnRef;
                FrmSave = GlobalConstants.PmSave;
                Grid1.MaxRows = 5000;
                GlobalConstants.GrdPck = "";
                Grid1.CursorDirection = 0;
                allowGridSortOnGroupedGrid = GlobalConstants.AllowGridSortOnGroupedGrid;
                GlobalConstants.AllowGridSortOnGroupedGrid = false;

                rowCountBeforeGroup = GlobalConstants.RowCountBeforeGroup;
                GlobalConstants.RowCountBeforeGroup = 0;

                isDepositSlip = GlobalConstants.DlgGridDepositSlip;
                GlobalConstants.DlgGridDepositSlip = false;

                _parentFields.Clear();
                // DlgParentFields holds tab-separated text: a field name, then its value. Only the
                // first pair is consumed, and the value is also read as the parent record number.
                if (GlobalConstants.DlgParentFields.Length > 0)
                {
                    //get the parent field name
                    string newKey = MBString.Str_Nxt_Stx(ref GlobalConstants.DlgParentFields, "\t");

                    //get the parent field value
                    string newValue = MBString.Str_Nxt_Stx(ref GlobalConstants.DlgParentFields, "\t");
                    _parentFields.Add(newKey, newValue);

                    decimal parentRecordNumber = MBString.Str_Num_Val(newValue); //parent record number is assumed to always be the second element in the redirect args (used for checking permissions on the form).
                    _parentRecordNumber = parentRecordNumber;
                    GlobalConstants.DlgParentFields = string.Empty;
                    
                    // When tied to a job, and you click cancel on the grid window (button labled job on the service call window).  You get refreshed to the jobs grid view.
                    // GlobalConstants.ClnLoc is left over from the original form launch of the grid, but the grid form is coming in with a equiptype parent key/value.
                    // It gets confused because the grid being opened is srvloc, but the parent key/value is for a equiptype.
                    // This if statement is basically handling the situation on a cancel and getting refereshed back to the displayed child grid window.
                    // We need to explicitly pass the GlobalConstants.ClnLoc on cancel into GlobalConstants.DlgParentFields.
                    if (TblNme.ToLower() == "srvloc")
                    {
                        // For srvloc, the parent pair is replaced with the service location value
                        // kept in ClnLoc.
                        _parentFields.Clear();
                        _parentFields.Add("srvloc.recnum", GlobalConstants.ClnLoc);
                    }
                } else {
                    // It seems being sent precisely via the ParentRecordNumber is preferred in some cases, but also we still use DlgParentFields in others.
                    _parentRecordNumber = GlobalConstants.ParentRecordNumberForGridForm; //this is needed when launching a Grid from a HistoryForm which has sent DlgId and DlgParentFields blank.
                    // A parent record number passed directly is used only when no parent fields
                    // were given, and it is cleared once read.
                    GlobalConstants.ParentRecordNumberForGridForm = default(decimal);
                }

                ConfigureToolBar();

                FormManager.Frm_Frm_Lod_Lite(this, true);

                //Check for an optional "Pop-up Menu into the menu options to make the process obvious. Client request 6/2/2005
                if (GlobalConstants.OptionsMenu_DropDownItem > 0)
                {
                    switch (GlobalConstants.OptionsMenu_DropDownItem)
                    {
                        case 1:
                            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_Benefits, "btnSave", MBToolBar.InsertRelation.InsertBefore, true);
                            // The new buttons and the menu item all go through the shared view and
                            // command handlers; the Tag values are passed on as lookup keys.
                            mbToolBar1.toolStrip_CommandButtons.Items["btnBenefits"].Click += new EventHandler(Btn_View_Click);
                            Mnu_Options_DropDownItem.Tag = "mscfld.53400a";
                            Mnu_Options_DropDownItem.Text = "Benefits";
                            break;
                        case 2:
                            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_UpdateParts, "btnSave", MBToolBar.InsertRelation.InsertBefore, true);
                            mbToolBar1.toolStrip_CommandButtons.Items["btnUpdateParts"].Click += new EventHandler(Btn_View_Click);
                            Mnu_Options_DropDownItem.Tag = "mscfld.98000a";
                            Mnu_Options_DropDownItem.Text = "Update Parts";
                            break;
                        case 3:
                            Mnu_Options_DropDownItem.Click += new EventHandler(Mnu_SubAccnts_Click);
                            Mnu_Options_DropDownItem.Tag = "mscfld.19000a";
                            Mnu_Options_DropDownItem.Text = "Update Accounts";
                            break;
                    }
                    AddMenuItemHandlers(Mnu_Options);
                    Mnu_Options.Visible = true;
                    Mnu_Options_DropDownItem.Visible = true;
                    GlobalConstants.OptionsMenu_DropDownItem = 0;
                }

                if (GlobalConstants.QGrdDrill == 1)
                {
                    //show the drilldown button and the frame
                    Frame_Total.Visible = true;
                    Btn_DrillDwn.Visible = true;
                    GlobalConstants.QGrdDrill = 0;
                    mblnDrillBtn = true;
                }

                // DlgEdt == -1 opens the grid in edit mode; any other value makes it read-only.
                // The flag is cleared either way.
                if (GlobalConstants.DlgEdt == -1)
                {
                    GlobalConstants.DlgEdt = 0;
                    Grid1.NoEditFlag = false;

                    Mnu_File.DropDownItems.RemoveByKey("Mnu_New");
                    Mnu_File.DropDownItems.RemoveByKey("Mnu_FileSep1");

                    if (!ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr) || GlobalConstants.HideAuditHistory)
                    {
                        MainMenu1.Items.RemoveByKey("Mnu_View");
                        GlobalConstants.HideAuditHistory = false;
                    }

                    //handle the "deposit slip" grid specially
                    if (this.isDepositSlip)
                    {
                        Mnu_File.DropDownItems.RemoveByKey("Mnu_Save");
                        mbToolBar1.RemoveCommandButton("btnSave", true);
                        // These removals repeat ones done just above. RemoveByKey on a missing key
                        // does nothing, so repeating them is harmless.
                        Mnu_File.DropDownItems.RemoveByKey("Mnu_New");
                        Mnu_File.DropDownItems.RemoveByKey("Mnu_FileSep1");
                        MainMenu1.Items.RemoveByKey("Mnu_View");
                        
                    }
                }
                else
                {
                    //This grid is read only
                    Grid1.NoEditFlag = true;
                    Btn_Gtx[1].Enabled = false;
                    Grid1.Lookup = false;
                    Grid1.Shortcut = false;
                    Grid1.Picklist = false;
                    Grid1.Quicklist = false;
                    Mnu_File.DropDownItems.RemoveByKey("Mnu_Save");
                    mbToolBar1.RemoveCommandButton("btnSave", true);
                    Text2.Enabled = false;

                    if (GlobalConstants.gblnQGrdNewBtnOn == true)
                    {
                        GlobalConstants.gblnQGrdNewBtnOn = false;
                        mbToolBar1.AddCommandButton(MBToolBar.CommandButton.New, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
                        mbToolBar1.toolStrip_CommandButtons.Items["btnNew"].Click += new EventHandler(Btn_Cmd_Click);
                    }
                    else
                    {
                        Mnu_File.DropDownItems.RemoveByKey("Mnu_New");
                        Mnu_File.DropDownItems.RemoveByKey("Mnu_FileSep1");
                    }

                    MainMenu1.Items.RemoveByKey("Mnu_View");
                }

                //If desired, sort the grid by the values of all keys to a line item. This will keep objects related. Client request
                Grid1.KeepLineGuidsWithRowContent = GlobalConstants.DlgGridSortSpecial;
                GlobalConstants.DlgGridSortSpecial = false;

                // Ensure that the grid title is set
                formBasicCaption = GlobalConstants.DlgTtl;

                // Get (select) the query first.
                QryStr = GlobalConstants.DlgTxt;

                Query = GlobalConstants.DlgTxt;

                NoSort = 0; // any value other than -1 means OK to sort the grid (can be user sorted)
                // Query may have a GROUP BY clause.
                // If so, the count will be incorrect.
                // We need to get the count once the grouping is done.
                //
                if (Query != "")
                {
                    if (GlobalConstants.DlgTag == "" && GlobalConstants.SavGrdStr == 0)
                        GlobalConstants.DlgRtn = "";
                    // b is the 1-based position of "Group By", matched case-sensitively. The GROUP
                    // BY text is split off into GrpQry and applied later through Grd_Grp.
                    b = Query.IndexOf("Group By") + 1;
                    if (b > 0)
                    {
                        GrpQry = Query.Substring(b - 1);
                        Query = Query.Substring(0, Math.Min(Query.Length, b - 1));

                        if (allowGridSortOnGroupedGrid == false)
                            NoSort = -1; // allow no user sorting
                    }

                    // build the grid...

                    //there's really nothing that doesn't need this flag set here.
                    Grid1.Redraw = false;

                    //Column Headers
                    FieldsArray = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Get_Fds(ref Query, ref FldStr, ref TblNme, Grid1, Mnu_Save.Enabled);
                    Grid1.FormatString = FieldsArray;

                    Row = 0; // start building at the column headers
                    FormatString = FldStr;
                    FormManager.Frm_Grd_Scr(Grid1, FldPrp, FormatString);
                    // The database is read only when there is no returned selection and no saved
                    // grid string; otherwise DlgRtn is put straight into row 1.
                    if (GlobalConstants.DlgRtn == "" && GlobalConstants.SavGrdStr == 0)
                    {
                        if (TblNme.ToUpper() == "PAYPST" && ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Equipment_Available())
                        {
                            //Client request 06/02/2005
                            Grid1.Row = 0;
                            Grid1.Col = 5;
                            // The "* " prefix added here is stripped again further down when the
                            // grid is read-only.
                            Grid1.set_TextMatrix(0, 5, "* " + Grid1.get_TextMatrix(0, 5));
                        }

                        //Result set rows
                        bool orderByRecnum = false;
                        if (TblNme.ToUpper() == "VNDCRT" && GlobalConstants.SavGrdStr == 0)
                        {
                            orderByRecnum = true; //request to sort by record # in program on DBUpdGrd in 2005. 
                        }
                        Rec = DBFunctions.ReadGrid(cnxn, Query, FldStr, Grid1, this.Text2, orderByRecnum, false);

                        if (TblNme.ToUpper() == "TAXDST") { UpdateAllTaxDistrictsTotalTaxRate(); }

                        if (TblNme.ToUpper() == "DDPNET") { FormatDirectDepositNetPay(); }

                        if (TblNme.ToUpper() == "EMPPAY" || TblNme.ToUpper() == "EMPHRE")
                        {
                            Grid1.set_ColAlignment(2, 0);
                            // Only widths above 40 are changed, so a column hidden at width 0
                            // stays hidden.
                            if (Grid1.get_ColWidth(2) > 40) Grid1.set_ColWidth(2, (int)(85 * GlobalConstants.dpiFactor));
                            if (TblNme.ToUpper() == "EMPPAY")
                            {
                                FormatEmployeePayHistory();
                            }
                            else
                            {
                                Grid1.set_ColAlignment(3, 0);
                                if (Grid1.get_ColWidth(3) > 40) Grid1.set_ColWidth(3, (int)(85 * GlobalConstants.dpiFactor));
                                FormatEmployeeHiringHistory();
                            }

                            Mnu_View.DropDownItems.RemoveByKey("Mnu_ViewRecordHistory");
                            Mnu_View.DropDownItems.RemoveByKey("Mnu_ViewFieldHistory");
                            Mnu_View.DropDownItems.RemoveByKey("toolStripSeparator2");

                        }

                        FormatDocumentHistory();

                        // Rows are counted before and after grouping. The pre-group count is kept
                        // only when sorting is allowed on a grouped grid.
                        int recordsInQuery = GridManager.Fnd_Lst(Grid1); //count results before grouping, if any.
                        GridManager.Grd_Grp(Grid1, GrpQry);
                        int recordsInGroup = GridManager.Fnd_Lst(Grid1);
                        if (allowGridSortOnGroupedGrid) rowCountBeforeGroup = recordsInQuery;
                    }
                    else
                    {
                        //if something was selected (because nothing was selected before) fill the grid with it
                        Txt = GlobalConstants.DlgRtn;
                        GridManager.Grd_Put(Grid1, 1, 0, 1, 0, Txt);
                        GridManager.Grd_Ren(Grid1, 1);
                    }
                }

                GlobalConstants.SavGrdStr = 0; // force off by default

                if (GlobalConstants.QGrdLog == -1) // set the general listing print format
                {
                    this.Font = new System.Drawing.Font("Courier New", 9);
                    Grid1.Font = new System.Drawing.Font("Courier New", 9);
                }

                if (GlobalConstants.DlgFmt != "") // set the format string
                {
                    Grid1.FormatString = GlobalConstants.DlgFmt;
                    GlobalConstants.DlgFmt = "";
                    if (GlobalConstants.DlgDta == "") // redraw grid with new format if no data present
                        GridManager.Grd_Ren(Grid1, 1);
                }

                if (GlobalConstants.DlgTag != "" && Convert.ToString(Grid1.Tag) == "") // see if an index has been specified
                    Grid1.Tag = GlobalConstants.DlgTag;

                GlobalConstants.DlgTag = "";

                if (GlobalConstants.DlgDta != "")
                {
                    if (IsCalledFromDrillDown)
                    {
                        //This request has been called by the drilldown manager
                        //Client Request 02/28/2005
                        mblnIsReportDrillDown = true;

                        mblnDrillBtn = true;

                        //Client request 3/30/2005
                        //if our string ends in a special symbol, do scripting function on the columns to be displayed
                        try
                        {
                            // A CHR165 at the end of DlgDta switches on column math; it is
                            // stripped off and the data is put in with mode 2 instead of 1. An
                            // empty DlgDta never gets this far because of the check above.
                            if (GlobalConstants.DlgDta.Substring(GlobalConstants.DlgDta.Length - 1) == MBString.CHR165)
                            {
                                mDoColumnMath = true;
                                GlobalConstants.DlgDta = GlobalConstants.DlgDta.Substring(0, GlobalConstants.DlgDta.Length - 1);
                                GridManager.Grd_Put(Grid1, 2, Col, 1, Column, GlobalConstants.DlgDta);
                            }
                            else
                            {
                                GridManager.Grd_Put(Grid1, 1, Col, 1, Column, GlobalConstants.DlgDta);
                            }
                        }
                        catch (Exception ex)
                        {
                            MBMessageBox.mbMsgBox("Unable to display drill down detail. Error detail: " + ex.Message);
                        }
                    }
                    else
                    {
                        GridManager.Grd_Put(Grid1, 1, Col, 1, Column, GlobalConstants.DlgDta);
                        GridManager.Grd_Ren(Grid1, 1);

                        if (!isDepositSlip)
                        {
                            //Hide the bottom row of controls
                            StatuBar1.Visible = false;
                        }

                        if (GlobalConstants.gblnQGrdDisableSort)
                        {
                            GlobalConstants.gblnQGrdDisableSort = false;
                            NoSort = -1;
                        }
                    }

                    GlobalConstants.DlgDta = ""; // clear the constant
                }

                if (GlobalConstants.IsACAView)
                {
                    // Columns 3 to 5 hold numeric codes that are replaced with their text. Column
                    // 3 uses GetWorkStatus and column 4 uses GetOfferOfCoverageCode, which is the
                    // reverse of the labels given in the comments.
                    for (int i = 1; i <= Grid1.Rows - 1; i++)
                    {
                        //OFFER_OF_COVERAGE
                        if (Grid1.get_TextMatrix(i, 3) != string.Empty)
                        {
                            int offerOfCoverageCode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 3));
                            Grid1.set_TextMatrix(i, 3, GetWorkStatus(offerOfCoverageCode));
                        }
                        //WORK STATUS
                        if (Grid1.get_TextMatrix(i, 4) != string.Empty)
                        {
                            int workStatusCode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 4));
                            Grid1.set_TextMatrix(i, 4, ZalriRix.StringUtilities.MBString.GetOfferOfCoverageCode(workStatusCode));
                        }
                        //SAFE_HARBOR
                        if (Grid1.get_TextMatrix(i, 5) != string.Empty)
                        {
                            int safeHarborCode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5));
                            Grid1.set_TextMatrix(i, 5, ZalriRix.StringUtilities.MBString.GetSafeHarborCode(safeHarborCode));
                        }
                    }
                    GlobalConstants.IsACAView = false;
                }

                //Check to see if any of the Rows is bigger than 0
                for (Col = 1; Col <= Grid1.Cols - 1; Col++)
                {
                    // Row 1 is checked for any text, which means the grid must have at least two
                    // rows.
                    if (Grid1.get_TextMatrix(1, Col) != string.Empty)
                    {
                        GridManager.Grd_Sze(Grid1, 0, 0); //Just resize the columns to optimize the grid size
                        break;
                    }
                }

                if (TblNme.ToUpper() == "ACPPMT" || TblNme.ToUpper() == "ACRPMT" || TblNme.ToUpper() == "SRVPMT")
                {
                    // Str_Ins_Col returns the 1-based position of the field in the comma list in
                    // Grid1.Tag, or 0 if it is not there. That position is used as the grid column
                    // index, so column 0 can never be hidden this way.
                    c = MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), TblNme.ToLower() + ".lgrrec", ",");
                    if (c > 0)
                    {
                        //NOTE - 3/28/2006 - All new add fields MUST BE AFTER the location , idnum.
                        Grid1.set_ColWidth(c, 0);
                        Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, c.ToString(), "-1");
                    }
                }

                if (TblNme.ToUpper() == "CSTCDE")
                {
                    int cstCdeCol = MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), "cstcde.rtecde", ",");
                    if (cstCdeCol > 0)
                    {
                        //NOTE - 3/28/2006 - All new add fields MUST BE AFTER the location , idnum.
                        Grid1.set_ColWidth(cstCdeCol, 0);
                        Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, cstCdeCol.ToString(), "-1");
                    }
                }

                //Hide the _idnum column
                d = MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag), TblNme.ToLower() + "._idnum", ",");
                // _idnum is hidden unless showing hidden columns is turned on. Grd_View_Upd
                // records the column as hidden in UserTag1.
                if (d > 0 && !GlobalConstants.gblnQAShowHiddenColumns)
                {
                    //NOTE - 3/28/2006 - All new add fields MUST BE AFTER the location , idnum.
                    Grid1.set_ColWidth(d, 0);
                    Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, d.ToString(), "-1");
                }

                if (mblnIsReportDrillDown)
                {
                    //Clean up the format string, removing the line-breaks and &when text
                    Grid1.FixedCols = 0;
                    BuiltResults();
                    CleanFormatString();
                    StatusBar1.Visible = true;
                }

                tableHasInactiveColumn = MiddleMan.TableHasInactiveColumn(TblNme.ToLower());

                // The inactive filter applies only to editable grids whose table has an inactive
                // column; it reuses Frame_Total and hides the drill-down button.
                if (!Grid1.NoEditFlag && tableHasInactiveColumn)
                {
                    Btn_DrillDwn.Visible = false;
                    Frame_Total.Visible = true;
                    chk_ShowInactive.Left = (int)(12 * GlobalConstants.dpiFactor);
                    inactiveColumnNum = MBString.Str_Ins_Col(Grid1.Tag.ToString().ToLower(), TblNme.ToLower() + ".inactv", ",");
                    HideShowInactive();
                }

                if (GlobalConstants.DoubleHeightHeaderRow)
                {
                    GlobalConstants.DoubleHeightHeaderRow = false;
                    // Header height is doubled or tripled once per launch; if both flags are set
                    // the result is six times the height.
                    Grid1.set_RowHeight(0, Grid1.get_RowHeight(0) * 2);
                }

                if (GlobalConstants.TripleHeightHeaderRow)
                {
                    GlobalConstants.TripleHeightHeaderRow = false;
                    Grid1.set_RowHeight(0, Grid1.get_RowHeight(0) * 3);
                }

                ResizeFormToGrid();


                //clean up formatting applied by CE.
                //this is a kludgy workaround for MSC-87443
                if (Grid1.NoEditFlag)
                {
                    for (int i = 0; i < Grid1.Cols; i++)
                    {
                        string cellContents = Grid1.get_TextMatrix(0, i);
                        if (cellContents.StartsWith("* "))
                        {
                            Grid1.set_TextMatrix(0, i, cellContents.Substring(2));
                        }
                    }
                }

                switch (TblNme.ToUpper())
                {
                    case "INVQTY":
                        if (!Grid1.NoEditFlag)
                        {
                            //This isn't ideal, but it is consistent with what server grid forms do.
                            //We must identify which cells are enabled and which are disabled
                            GridManager.Grd_Set_Edt(Grid1, "invqty.lstinv,invqty.mstcnt,invqty.minstk,invqty.maxstk");
                        }
                        break;

                    case "CALNTE": //Calling Times
                        for (int r = 1; r < Grid1.Rows; r++)
                        {
                            for (int col = 1; col <= 2; col++)
                            {
                                if (Grid1.get_TextMatrix(r, col).Contains("."))
                                {
                                    // decimal.Parse uses the current culture and throws on text it
                                    // cannot parse; only cells that contain "." are converted.
                                    Grid1.set_TextMatrix(r, col, ZalriRix.StringUtilities.MBString.ConvertTo12Hour(decimal.Parse(Grid1.get_TextMatrix(r, col))));
                                }
                                //Removes the 0 off the hour for single-digit hours i.e. 07.5 to 7.5
                                if (Grid1.get_TextMatrix(r, col).StartsWith("0"))
                                    Grid1.set_TextMatrix(r, col, Grid1.get_TextMatrix(r, col).Substring(1));
                            }
                        }
                        break;

                    case "CA_TAX":
                        //Moved all this code here as required functionality was lost during
                        //migration of GridForm form to class
                        int LstIdx = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);
                        c = 1;
                        // Runs through LstIdx, so the row that Fnd_Lst returns is processed
                        // here, as in the VNDCRT loop below.
                        for (; c <= LstIdx; c++)
                        {
                            if (Grid1.get_TextMatrix(c, 1).Length > 0)
                            {
                                int criteriaRecNum = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1));
                                decimal enteredYourEmployerContribution = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 5));
                                decimal estimatedContributionFromPastTaxationOfSEInc = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 6));
                                decimal estimatedContributionsFromPastTaxationOfEIInc = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 8));
                                CanadaSalesTaxSetup SST = new CanadaSalesTaxSetup(criteriaRecNum, c, string.Empty, false,
                                    enteredYourEmployerContribution,
                                    estimatedContributionFromPastTaxationOfSEInc,
                                    estimatedContributionsFromPastTaxationOfEIInc,
                                    decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);
                                canadaSalesTaxSetupValidationListDisplayed.Add(SST);
                            }
                        }
                        break;

                    case "VNDCRT":
                        // Row filtering happens only for users under job-level security and when
                        // DlgSav is 0. Rows are hidden by setting their height to 0, not removed.
                        if (!GlobalConstants.UserSubjectToJobLevelSecurity || GlobalConstants.DlgSav != 0)
                            break;
                        //Job-level security for Job Certificates. Some Job level user can view other Certificates:(DetailLocked="true").
                        //Hide Certificates with no security access to their respective Job record
                        int maxRowIdx = GridManager.Fnd_Lst(Grid1);
                        for (int row = 1; row <= maxRowIdx; row++)
                        {
                            decimal jobRecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 2));  //JOB column
                            if (!ZalriRix.DataAccess.JobSecurity.HasAccessToJobRecord(jobRecNum))
                            {
                                //we need to hide this row
                                Grid1.set_RowHeight(row, 0);
                            }
                        }
                        break;
                }

                ZalriRix.MasterBuilder.UIManagement.GridManager.SetCellOneAlignment(Grid1);
                
                if (!Grid1.NoEditFlag)
                {
                    // Columns that hold the ID and the natural key are found for the history menu.
                    // A value of 0 means the column was not found.
                    _idNumColumn = MBString.Str_Ins_Col(Grid1.Tag.ToString(), "_idnum", ",");
                    string naturalKeyFieldName = DataDefs.GetDisplayedNaturalKeyFieldName(TblNme.ToLower());
                    if (naturalKeyFieldName.Length > 0)
                        _naturalKeyColumn = MBString.Str_Ins_Col(Grid1.Tag.ToString(), naturalKeyFieldName, ",");
                    //add menu text
                    if (MainMenu1.Items.ContainsKey("Mnu_View") && Mnu_View.DropDownItems.ContainsKey("Mnu_ViewRecordHistory"))
                    {
                        if (this._naturalKeyColumn > 0)
                        { //there is at least one row available for viewing history data
                            Mnu_View.DropDownItems["Mnu_ViewRecordHistory"].Text = "&Row History";
                        }
                        //setting parent field for history launch if the history has to be parented by something
                        //found in some grids, for instance SRVDSC.
                        else if (_parentRecordNumber > 0)
                        {
                            Mnu_View.DropDownItems["Mnu_ViewRecordHistory"].Text = "&Record History";
                        }
                        else
                        {
                            //if no row chosen and nothing is attached to this form, hide view history na key option
                            Mnu_View.DropDownItems.RemoveByKey("Mnu_ViewRecordHistory");
                        }
                    }

                    int lastIndex = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);
                    for (int i = 1; i <= lastIndex; i++)
                    {
                        // Row tags are cleared for every row up to the last data row.
                        Grid1.GetRow(i).Tag = null;
                    }
                }
                //Needed to re-enable redrawing since we're done with it. 
                Grid1.Redraw = true;

                //Set any existing help topic
                if (formBasicCaption.StartsWith("Audit History"))
                {
                    // TblNme is switched to a help-topic key only for the lookup and then
                    // restored. Audit History is restored as empty, not as its earlier value.
                    TblNme = "AuditHistory";
                }
                else if (TblNme == "vndcrt" && formBasicCaption.StartsWith("Vendor Certificates"))
                {
                    TblNme = "JobCertificates";
                }
                ZalriRix.MasterBuilder.AppInit.Initialization.Get_Hlp_ID(TblNme, ref e);
                HelpContextID = e;
                if (TblNme == "AuditHistory")
                {
                    TblNme = String.Empty;
                }
                else if (TblNme == "JobCertificates")
                {
                    TblNme = "vndcrt";
                }

                // Call grid row change once to establish state of buttons and paths for current instantiated state of the grid.
                if (eventArgs != null)
                {
                    Grid1_RowColChange(Grid1, eventArgs);
                }

                StatusBar1.Items[1].Text = String.Empty;
            }
        }

        private void GridForm_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            //Ask the user if they want to save the changes
            if (!Grid1.NoEditFlag && !isDepositSlip)
            {
                //Check where the interruption is coming from:
                switch (eventArgs.CloseReason)
                {
                    case CloseReason.WindowsShutDown:
                    case CloseReason.UserClosing:
                    case CloseReason.TaskManagerClosing:
                        // The return values follow the message-box codes: 2 cancels the close, 6
                        // saves first and keeps the form open if changes remain. Any other result
                        // closes without saving.
                        switch (FormManager.Frm_Ext_Msg(Changes))
                        {
                            case 2:
                                eventArgs.Cancel = true;
                                break;
                            case 6:
                                Mnu_Save_Click(Mnu_Save, eventArgs);
                                if (Changes != 0)
                                    eventArgs.Cancel = true;
                                break;
                        }

                        break;
                }
            }
        }

        private void GridForm_Resize(System.Object eventSender, EventArgs eventArgs)
        {
            // Resize events raised during InitializeComponent are ignored.
            if (isInitializingComponent) return;

            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

            //Set Grid Redraw to False
            Grid1.Redraw = false;

            // When mblnKillResize is set, only the title is updated; Redraw is turned back on
            // before returning.
            if (mblnKillResize)
            {
                Grid1.Redraw = true;
                return;
            }

            //Modifications here should also be made in the GridForm_Grid1_CellChanged event.
            if (Frame_Total.Visible)
            {
                Frame_Total.Top = this.ClientRectangle.Height - StatusBar1.Height - Frame_Total.Height;
                // The 8-pixel gap is scaled by dpiFactor, in the same way as the other pixel sizes
                // on this form.
                Grid1.Height = Frame_Total.Top - Grid1.Top - (int)(8 * GlobalConstants.dpiFactor);
            }
            else
            {
                Grid1.Height = this.ClientRectangle.Height - Grid1.Top - StatusBar1.Height - (int)(8 * GlobalConstants.dpiFactor);
            }

            //Resize the grid
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);

            //Set Grid Redraw to True
            Grid1.Redraw = true;
        }

        private void GridForm_Closed(System.Object eventSender, EventArgs eventArgs)
        {
            // Handlers are removed from each top-level menu. The cast assumes every item in
            // MainMenu1 is a ToolStripMenuItem.
            foreach (ToolStripMenuItem menu in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menu);
            }

            popup.Dispose();

            // Clears the shared query and drill-down globals so the next grid does not reuse them.
            GlobalConstants.DlgTxt = "";
            GlobalConstants.DlgDrl = "";
            GlobalConstants.WndSql = "";
            GlobalConstants.GrdBld = 0;
        }

        private void Grid1_ColResize(System.Object eventSender, EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

    }
}
