/*
 * Keeps saved column views, edit rules, erasing, column search and assembly import for MBGrid
 * controls. Each grid's views are stored in table grdvew under a key built from the form name, the
 * grid name and the current user. Grd_View_Get loads those views into a combo box and a parallel
 * array, and Grd_View_Set applies one by showing or hiding columns from the field list in Tag and
 * the widths in UserTag1. Grd_View_Col, Grd_View_Upd and Grd_View_Del rebuild the widths or the
 * stored list. Grd_Ima and ImportTemplateAssembly copy an assembly record and its asmprt part rows
 * into new grid rows, handing each part on to Grd_Imp or ImportTemplateParts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class GridManager
    {
        /// <summary>
        /// Removes the view selected in ComboX by writing back every other combo item with its data
        /// from VewAry. VewAry must be indexed like the combo items, which is how Grd_View_Get
        /// builds it.
        /// </summary>
        public static void Grd_View_Del(Connection connection, MBGrid GridX, VbxComboBox ComboX, string[] VewAry)
        {
            #region Variables
            string[] viewFields = new string[3];
            int[] recNumSel = new int[3];
            List<RecordDataInfo> dbRecord;
            Dictionary<string, string> dictionary;
            #endregion

            // Each kept item becomes name, CHR163, view data, CHR165. This is the same layout
            // Grd_View_Get splits apart. The "All" entry at index 0 is written too when it is not
            // the one selected; Grd_View_Get skips it on load and adds its own.
            for (int iLclCtr = 0; iLclCtr <= ComboX.Items.Count - 1; iLclCtr++)
            {
                if (iLclCtr != ComboX.SelectedIndex)
                {
                    viewFields[2] = viewFields[2] +
                        ComboX.Items[iLclCtr]?.ToString() + MBString.CHR163 +
                        VewAry[iLclCtr] + MBString.CHR165;
                }
            }

            // The record key is form name + grid name + current user, upper-cased and passed
            // through Str_Pad_Wrd with 150. Grd_View_Get builds the same key, so both must stay in
            // step.
            viewFields[1] = MBString.Str_Pad_Wrd((GridX.FindForm().Name + GridX.Name + GlobalConstants.CurUsr).ToUpper(), 150);
            dbRecord = new List<RecordDataInfo>();
            dbRecord.Add(new RecordDataInfo("vewnme", viewFields[1]));
            dbRecord.Add(new RecordDataInfo("vewdta", viewFields[2]));
            
            // Only vewnme is placed in the dictionary, so the stored row is identified by the
            // padded view key alone.
            dictionary = new Dictionary<string, string>();
            dictionary.Add("vewnme", viewFields[1]);

            try
            {
                // Commit is reached only when IsUpdatedRecord returns without throwing. An SQL
                // exception skips it and is logged and shown to the user instead.
                using (Transaction transaction = connection.BeginTransaction())
                {
                    MiddleMan.IsUpdatedRecord(transaction, "grdvew", dbRecord, dictionary);
                    transaction.Commit();
                }
            }
            catch (NorveTor.SQL.Exceptions.SQLException e)
            {
                Log.Exception(e);

                MessageStrings.ShowSQLErrorMessage(e.Message);
            }
        }
        /// <remarks>
        /// This function returns the column widths for all columns for the user to save as view.
        /// 
        /// [Source: MB 4.60.00 - PSVCASE3-9013/PSRUS 2466]
        /// </remarks>
        private static string Grd_View_Col(MBGrid GridX)
        {
            #region Function Variables
            // Rebuilds UserTag1 so that it holds one width per data column, ready to be saved as
            // part of a view. It always returns an empty string; the result is left in UserTag1.
            int defaultWidth = 0;
            StringBuilder viewWidths = new StringBuilder();
            viewWidths.Append(string.Empty);
            string columnWidths = GridX.UserTag1; //maintain the list of default column widths as UserTag1
            #endregion

            // Column 0 is skipped, so the loop covers columns 1 to Cols-1. One default width is
            // taken from the front of columnWidths on every pass, even for a visible column, which
            // keeps the list aligned with the column number.
            for (int iLclCtr1 = 1; iLclCtr1 <= GridX.Cols - 1; iLclCtr1++)
            {
                defaultWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref columnWidths, ","));

                if (GridX.GetColumnVisible(iLclCtr1))
                {
                    //if a column is visible in the user's view then get the user's view column width...
                    viewWidths.Append((Convert.ToString(GridX.get_ColWidth(iLclCtr1)) + ","));
                }
                else
                {
                    //if a column is not visible in the user's view then use the default hidden column width...
                    //[Source: MB 4.60.00 - PSVCASE3-9013/PSRUS 2466]
                    viewWidths.Append(defaultWidth.ToString() + ",");
                }
            }

            // Example: UserTag1 "100,80,60" on a grid with Cols = 4, where column 2 is hidden and
            // columns 1 and 3 are now 120 and 70 wide, becomes "120,80,70,". A trailing comma is
            // always left.
            GridX.UserTag1 = viewWidths.ToString();
            return string.Empty;
        }
        /// <summary>
        /// Fills ComboX with "All" followed by the user's saved view names, and returns GrdVew so
        /// that GrdVew[i] holds the data for combo item i. Entry 0 is the full field list taken
        /// from GridX.Tag.
        /// </summary>
        public static void Grd_View_Get(Connection connection, MBGrid GridX, VbxComboBox ComboX, ref string[] GrdVew)
        {
            #region Function Variables
            string viewRecord = string.Empty;
            string viewKey = MBString.Str_Pad_Wrd((GridX.FindForm().Name + GridX.Name + GlobalConstants.CurUsr).ToUpper(), 150);
            string storedViews = MiddleMan.GetField(connection, "grdvew", "vewdta", viewKey, "vewnme");

            // When the user has no saved views, the lookup is retried with a key that leaves out
            // the user name, so views saved under that shorter key still load.
            if (storedViews.Length == 0)
            {
                //this is to use the user defined view of the old form all generic forms...
                viewKey = MBString.Str_Pad_Wrd((GridX.FindForm().Name + GridX.Name).ToUpper(), 150);
                storedViews = MiddleMan.GetField(connection, "grdvew", "vewdta", viewKey, "vewnme");
            }

            // Every "|" character is removed from the stored text before it is split.
            storedViews = storedViews.Replace("|", "");
            #endregion

            //load the final view list to the combo box...
            ComboX.Items.Clear();
            ComboX.Items.Add("All");
            // GrdVew is recreated, so any array passed in is discarded. Slot 1 stays null until
            // the first saved view is added.
            GrdVew = new string[2];
            GrdVew[0] = GridX.Tag.ToString();//default view is all columns
            
            if (storedViews.Length > 0)
            {
                // Each pass cuts one CHR165-terminated record off the front of storedViews, so the
                // loop ends once the text is used up.
                while (storedViews.Length > 0)
                {
                    viewRecord = MBString.Str_Nxt_Str(1, ref storedViews, MBString.CHR165);

                    // A stored "All" record is skipped, because "All" was already added as item 0
                    // with the grid's full field list.
                    if (viewRecord.Substring(0, 4) != "All" + MBString.CHR163)
                    {
                        //[Source: MB 4.60.00 - PSVCASE3-9013/PSRUS 2466] - There will no need to have new index value AllIndx.
                        int itemIndex = ComboX.Items.Add(MBString.Str_Nxt_Str(1, ref viewRecord, MBString.CHR163).Trim());

                        // GrdVew has to grow so that its index stays equal to the combo box item
                        // index. Existing entries are copied across and the new slot gets the view
                        // data. The name has already been removed from viewRecord by the
                        // Str_Nxt_Str call above.
                        string[] resizedViews = new string[ComboX.Items.Count];
                        Array.Copy(GrdVew, resizedViews, Math.Min(GrdVew.Length, resizedViews.Length));
                        GrdVew = resizedViews;
                        GrdVew[itemIndex] = viewRecord;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the row-0 caption of every column from 1 to Cols-1, each followed by a tab.
        /// Example: captions "Part" and "Qty" give "Part\tQty\t".
        /// </summary>
        public static string Grd_View_Hdr(MBGrid GridX)
        {
            #region Variables
            string headerText = string.Empty;
            #endregion

            for (int iLclCtr1 = 1; iLclCtr1 <= GridX.Cols - 1; iLclCtr1++)
            {
                headerText = headerText + GridX.get_TextMatrix(0, iLclCtr1) + "\t";
            }

            return headerText;
        }
        /// <summary>
        /// Applies a view by showing the columns whose field name occurs in ViewData and hiding the
        /// rest. When isSettingDefaultGridView is set, a column that is not in the view stays
        /// visible if its field properties mark it as required. Redraw is turned off while the
        /// columns change.
        /// </summary>
        public static void Grd_View_Set(MBGrid GridX, string ViewData, bool isSettingDefaultGridView = false)
        {
            #region Function Variables
            int nextColumn = 0;
            int column = 0;
            int iLclVar4 = 0;
            string fieldName = string.Empty;
            string strLclVar2 = string.Empty;
            int width = 0;
            GridX.Redraw = false;
            string strTag = GridX.Tag.ToString();
            string strUserTag = GridX.UserTag1;
            MiddleMan.FldPrp fp;
            fp = default(MiddleMan.FldPrp);
            #endregion
            // Tag holds comma-separated field names and UserTag1 holds widths in the same order.
            // Both are consumed in parallel, so column is the 1-based column number. If UserTag1
            // runs out first, the width parses as 0 and that column is hidden.
            while (strTag.Length > 0)
            {
                column += 1;
                fieldName = MBString.Str_Nxt_Str(1, ref strTag, ",");
                width = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strUserTag, ","));

                // The ViewData test is a substring search. A column is shown with its stored width
                // only when its name is found and that width is above zero.
                if (ViewData.IndexOf(fieldName) >= 0 && width > 0)
                {
                    GridX.set_ColWidth(column, width);
                    GridX.SetColumnVisible(column, true);
                }
                else if (isSettingDefaultGridView)
                {
                    // A copy is passed because Dbs_Get_Prp_New takes the name by ref. Passing
                    // fieldName directly could let the call change it.
                    string fieldNameCopy = fieldName;

                    //set minimum width only for mandatory columns
                    MiddleMan.Dbs_Get_Prp_New(ref fieldNameCopy, ref fp);
                
                    // A required column is made visible here without a width being set, so it
                    // keeps whatever width it already had.
                    if (fp.FldReq == 1 || fp.UsrReq == 1)
                    {
                        GridX.SetColumnVisible(column, true);
                    }
                    else
                    {
                        GridX.SetColumnVisible(column, false);
                    }
                }
                else
                {
                    GridX.SetColumnVisible(column, false);
                }
            }

            GridX.Redraw = true;

            // If the current column was hidden, the cursor moves to the next column with a width
            // above zero. When none follows, it moves to the first such column, and Fnd_Fst_Col
            // returns 0 when the grid has none.
            if (!GridX.GetColumnVisible(GridX.Col))
            {
                nextColumn = Fnd_Nxt_Col(GridX, GridX.Col);
                if (nextColumn > 0)
                {
                    GridX.Col = nextColumn;
                }
                else
                {
                    GridX.Col = Fnd_Fst_Col(GridX);
                }
            }

            return;
        }
        /// <summary>
        /// Returns a copy of UserTag1 with new widths put in. GridCol holds comma-separated column
        /// numbers and ColWidth holds the widths in the same order. UserTag1 itself is not changed,
        /// so the caller must store the result.
        /// </summary>
        public static string Grd_View_Upd(MBGrid GridX, string GridCol, string ColWidth)
        {
            #region Function Variables
            int column = 0;
            string width = string.Empty;
            string columnWidths = GridX.UserTag1;
            #endregion

            // Each pass takes one column number and one width and passes them to Str_Mid_Rpc, with
            // the column number giving the position in the list. Example: GridCol "2,5" with
            // ColWidth "90,120" makes two passes, first (2, "90") and then (5, "120").
            while (GridCol.Length > 0)
            {
                column = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref GridCol, ","));
                width = MBString.Str_Nxt_Str(1, ref ColWidth, ",");
                columnWidths = MBString.Str_Mid_Rpc(column, columnWidths, width, ",");
            }

            return columnWidths;
        }
        /// <summary>
        /// Handles Ctrl+Z in a grid's edit box by putting back the grid's LastText and returning
        /// focus to the grid. A Shift value of 2 is the Ctrl state, and 90 and 122 are the key
        /// codes tested.
        /// </summary>
        public static void Grd_Ctl(MBGrid GridX, VbxTextBox TextX, int KeyCode, int Shift)
        {
            //'ctrl-z sets the key code to zero so any system calls due to this key combination immediately end

            if (Shift == 2)
            {
                if (KeyCode == 90 || KeyCode == 122) //ctrl-z or ctrl-Z
                {
                    KeyCode = 0;
                    TextX.Text = GridX.LastText;
                    FormManager.Frm_Set_Fcs(GridX);
                }
            }
        }
        /// <summary>Grd_Edt without its message: Grd_Chg asks it on every cell the user enters and shows a
        /// locked cell as read-only (with its unlock hint in the status bar); the edits themselves ask with it.</summary>
        public static bool Grd_Edt(MBGrid GridX)
        {
            return Grd_Edt(GridX, false);
        }

        /// <summary>
        /// Decides whether the current selection may be edited, using an edit list kept in the
        /// top-left header cell. When editing is refused, the selection shrinks to the current
        /// cell, and a message box is shown only when DspMsg is true.
        /// </summary>
        public static bool Grd_Edt(MBGrid GridX, bool DspMsg)
        {
            #region Function Variables
            bool canEdit = true;
            string fieldName = string.Empty;
            string fieldList = string.Empty;
            int column = 0;
            string editableFields = string.Empty;
            // The edit list is the text of cell (0,0) after its first three characters, trimmed
            // and upper-cased. Math.Min keeps Substring in range when the cell is shorter than
            // three characters.
            editableFields = GridX.get_TextMatrix(0, 0).Substring(
                Math.Min(3, GridX.get_TextMatrix(0, 0).Length)).Trim().ToUpper();
            #endregion

            // "NONE" blocks every edit. An empty edit list or an empty Tag leaves canEdit true, so
            // an unrestricted grid can be edited anywhere.
            if (editableFields == "NONE")
            {
                //this grid can not be edited...
                if (DspMsg) { MBMessageBox.mbMsgBox("No editing is allowed on this grid."); }
                canEdit = false;
                GridX.ColSel = GridX.Col;
                GridX.RowSel = GridX.Row;
            }
            else if (editableFields.Length > 0 && GridX.Tag.ToString().Length > 0)
            {
                //check the selected range, only allow editing in designated columns...
                column = GridX.Col;
                // Checks each selected column from Col up to ColSel. The column number picks the
                // matching comma-separated field name from Tag, and that name must occur somewhere
                // in the edit list.
                for (; column <= GridX.ColSel; column++)
                {
                    fieldList = GridX.Tag.ToString();
                    fieldName = MBString.Str_Nxt_Str(column, ref fieldList, ",").ToUpper();

                    if ((editableFields.IndexOf(fieldName) + 1) == 0)
                    {
                        if (DspMsg) { MBMessageBox.mbMsgBox("No editing is allowed in this column."); }
                        GridX.ColSel = GridX.Col;
                        GridX.RowSel = GridX.Row;
                        // The first column that fails stops the check, so at most one message is
                        // shown.
                        canEdit = false; break;
                    }
                }
            }

            return canEdit;
        }
        /// <summary>
        /// Clears the text of a block of cells. An EndRow or EndCol of 0 means the last row or the
        /// last column, and reversed bounds are swapped. Example: (5, 2, 3, 0) clears rows 2 to 5
        /// from column 3 to the last column.
        /// </summary>
        public static void Grd_Ers(MBGrid GridX, int StartRow, int EndRow, int StartCol, int EndCol, bool KillRedraw)
        {
            #region Function Variables
            int iLclCtr1 = 0;
            int iLclCtr2 = 0;
            #endregion
            if (GridX != null)
            {
                if (EndRow == 0)
                {
                    EndRow = GridX.Rows - 1;
                }

                if (EndCol == 0)
                {
                    EndCol = GridX.Cols - 1;
                }

                if (StartRow > EndRow)
                {
                    MBNumber.Swp_Num_Int(ref StartRow, ref EndRow);
                }

                if (StartCol > EndCol)
                {
                    MBNumber.Swp_Num_Int(ref StartCol, ref EndCol);
                }

                GridX.Redraw = false;

                for (iLclCtr1 = StartRow; iLclCtr1 <= EndRow; iLclCtr1++)
                {
                    // Rows past the end of the grid are skipped, so an oversized EndRow does not
                    // fail.
                    if (iLclCtr1 <= GridX.Rows - 1)
                    {
                        for (iLclCtr2 = StartCol; iLclCtr2 <= EndCol; iLclCtr2++)
                        {
                            GridX.set_TextMatrix(iLclCtr1, iLclCtr2, string.Empty);
                        }
                    }
                }

                // With KillRedraw set, Redraw is left off so that the caller can make more changes
                // first and then redraw once.
                if (!KillRedraw) { GridX.Redraw = true; }
            }
        }
        /// <summary>
        /// Clears the block and turns redraw back on afterwards.
        /// </summary>
        public static void Grd_Ers(MBGrid GridX, int StartRow, int EndRow, int StartCol, int EndCol)
        {
            Grd_Ers(GridX, StartRow, EndRow, StartCol, EndCol, false);
        }
        /// <summary>
        /// Returns the rightmost column from 1 upward whose width is above zero, or 0 when there is
        /// none or GridX is null. Column 0 is never returned.
        /// </summary>
        public static int Fnd_Col(MBGrid GridX)
        {
            int Fnd_Col_ = 0;
            if (GridX != null)
            {
                for (int LclCtr = GridX.Cols - 1; LclCtr >= 1; LclCtr--)
                {
                    if (GridX.get_ColWidth(LclCtr) > 0)
                    {
                        Fnd_Col_ = LclCtr; break;
                    }
                }
            }
            return Fnd_Col_;
        }
        /// <summary>
        /// Returns the leftmost column from 1 upward whose width is above zero, or 0 when there is
        /// none or GridX is null.
        /// </summary>
        public static int Fnd_Fst_Col(MBGrid GridX)
        {
            int Fnd_Fst_Col_ = 0;
            if (GridX != null)
            {
                for (int LclCtr = 1; LclCtr <= GridX.Cols - 1; LclCtr++)
                {
                    if (GridX.get_ColWidth(LclCtr) > 0)
                    {
                        Fnd_Fst_Col_ = LclCtr; break;
                    }
                }
            }
            return Fnd_Fst_Col_;
        }
        /// <summary>
        /// Returns the first column to the right of CurrentCol whose width is above zero, or 0 when
        /// none is found. Grd_View_Set uses the 0 result to fall back to Fnd_Fst_Col.
        /// </summary>
        public static int Fnd_Nxt_Col(MBGrid GridX, int CurrentCol)
        {
            int Fnd_Nxt_Col_ = 0;
            if (GridX != null)
            {
                for (int LclCtr = CurrentCol + 1; LclCtr <= GridX.Cols - 1; LclCtr++)
                {
                    if (GridX.get_ColWidth(LclCtr) > 0)
                    {
                        Fnd_Nxt_Col_ = LclCtr; break;
                    }
                }
            }
            return Fnd_Nxt_Col_;
        }
        /// <summary>
        /// Expands the assembly whose number sits in the active row's column 1. It fills that row
        /// from the assemb record and then inserts one row per asmprt part below it. AsmTyp 1 and 2
        /// choose different column layouts. If no assemb record is found, nothing changes, not even
        /// the cursor or Redraw.
        /// </summary>
        public static void Grd_Ima(
            Connection connection,
            int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int AsmTyp, int HidAsp,
            string ClnNum, bool hasCurrentContract, int IncNte, int LbrPrt, int HidLbr, MBGrid GridX, string FldLst, int BilBas,
            decimal ClnDsc, int ManNum, decimal OvrRte, decimal PftRte)
        {
            #region Variables
            int iLclVar1 = 0;
            string strLclVar1 = string.Empty;
            string strLclVar2 = string.Empty;
            double price = 0.0;
            string strLclVar2_1 = string.Empty;
            int assemblyPriced = 0;
            int billingBasis = 0;
            int iLclVar4 = 0;
            string strLclVar3 = string.Empty;
            string strLclVar4 = string.Empty;
            string notes = string.Empty;
            int taxable = 0;
            decimal changeOrderPrice;
            decimal additivePrice;
            decimal permitPrice;
            decimal contractPrice;
            string templateNumber = string.Empty;
            string assemblyFields = string.Empty;
            string assemblyNumber = string.Empty;
            int activeRow = 0;
            #endregion

            activeRow = GridX.Row;

            int PrpCol = 2;     //price column
            int UntCol = 1;     //unit (of measure) column

            if (AsmTyp == 1)
            {
                UntCol = 1;
                PrpCol = 2;     //price columns for contractor assemblies
            }

            assemblyNumber = GridX.get_TextMatrix(activeRow, UntCol);
            // assemblyFields is a tab-separated record. The code cuts it from the front in the
            // order of the select list, so the order of the later Str_Nxt_Str calls must match
            // this field list.
            assemblyFields = MiddleMan.GetField(connection, "assemb", "asmnme,asmunt,cpmsel,prmsel,addsel,cadsel,taxabl,ntetxt,asmfrm", assemblyNumber, "recnum");

            if (assemblyFields.Length > 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                GridX.Redraw = false;
                //format the price field on the grid...
                GridX.CellForeColor = GridX.ForeColor;

                switch (AsmTyp)
                {
                    case 1:
                        // strLclVar1 is still empty here, so an empty value goes to Grd_Put for
                        // the price column before the price is worked out.
                        Grd_Put(GridX, activeRow, activeRow, PrpCol, 0, strLclVar1);//price
                        GridX.set_TextMatrix(activeRow, 4, MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));//description
                        GridX.set_TextMatrix(activeRow, 6, MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));//formula
                        break;
                    case 2:
                        Grd_Put(GridX, activeRow, activeRow, 2, 0, strLclVar1);//price
                        GridX.set_TextMatrix(activeRow, 4, MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));//description
                        GridX.set_TextMatrix(activeRow, 6, MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));//formula
                        break;
                }

                // The next four tab fields are read as the four candidate prices. Any non-zero
                // price marks the assembly as priced further down.
                contractPrice = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));    //current contract price
                permitPrice = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));    //permit price
                additivePrice = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));    //additive price
                changeOrderPrice = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref assemblyFields, "\t"));    //change order, see line 14 of master assembly record for more info
                taxable = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref assemblyFields, "\t")); //taxable
                notes = MBString.Str_Nxt_Str(1, ref assemblyFields, "\t");     //Notes
                templateNumber = MBString.Str_Nxt_Str(1, ref assemblyFields, "\t");     //Template Number

                //Calculate proper pricing...
                switch (AsmTyp)
                {
                    case 1:
                        strLclVar1 = Grd_Get(GridX, 1, 0, 2, 2);    //damage metrics column

                        // The value in column 2 is flipped: if the text read by Grd_Get contains
                        // "P", the row gets "A", and otherwise it gets "P". That letter then
                        // decides which pair of prices is used.
                        if (strLclVar1.IndexOf('P') >= 0)
                        {
                            strLclVar2_1 = "A";
                            GridX.set_TextMatrix(activeRow, 2, "A");
                        }
                        else
                        {
                            strLclVar2_1 = "P";
                            GridX.set_TextMatrix(activeRow, 2, "P");
                        }

                        if ((contractPrice != 0 || permitPrice != 0 || additivePrice != 0 || changeOrderPrice != 0))
                        {
                            // A priced assembly makes every imported part use billing basis 4
                            // instead of BilBas.
                            assemblyPriced = -1;
                        }

                        if (taxable == 1)
                        {
                            GridX.set_TextMatrix(activeRow, 15, "Yes");
                            GridX.set_TextMatrix(activeRow, 22, TaxAct);
                            if (iLclVar4 > 0)
                            {
                                GridX.set_TextMatrix(activeRow, 23, TaxSub);
                            }
                        }
                        else
                        {
                            GridX.set_TextMatrix(activeRow, 15, "No");
                            GridX.set_TextMatrix(activeRow, 22, NtxAct);

                            if (billingBasis > 0)
                            {
                                GridX.set_TextMatrix(activeRow, 23, NtxSub);
                            }
                        }

                        // "P" uses the contract price when there is a current contract and the
                        // permit price when there is none. "A" uses the change order price or the
                        // additive price under the same test.
                        if (strLclVar2_1 == "P")
                        {
                            //calculate price...
                            if (hasCurrentContract)
                            {
                                price = (double)contractPrice;
                            }
                            else
                            {
                                price = (double)permitPrice;
                            }
                        }
                        else
                        {
                            if (hasCurrentContract)
                            {
                                price = (double)changeOrderPrice;
                            }
                            else
                            {
                                price = (double)additivePrice;
                            }
                        }

                        // ClnDsc is a percentage discount. Example: a price of 200 with ClnDsc 10
                        // gives 200 - 20 = 180, shown as "180.000000". A price of 1234.5 shows as
                        // "1,234.500000".
                        price = price - ((price * (double)ClnDsc) / 100.0);

                        // A zero or negative result leaves the price cell empty instead of showing
                        // a number.
                        if (price > 0.0)
                        {
                            GridX.set_TextMatrix(activeRow, 8, price.ToString("###,###,###,###.000000"));
                        }
                        else
                        {
                            GridX.set_TextMatrix(activeRow, 8, string.Empty);
                        }

                        // The tax account is set again here from the Yes/No already written to
                        // column 15, so the result matches the taxable flag read earlier.
                        if (GridX.get_TextMatrix(activeRow, 15) == "Yes")
                        {
                            GridX.set_TextMatrix(activeRow, 22, TaxAct);
                            if (iLclVar4 > 0) { GridX.set_TextMatrix(activeRow, 23, TaxSub); }
                        }
                        else
                        {
                            GridX.set_TextMatrix(activeRow, 22, NtxAct);
                            if (billingBasis > 0) { GridX.set_TextMatrix(activeRow, 23, NtxSub); }
                        }

                        if (IncNte != 0) { GridX.set_TextMatrix(activeRow, 29, notes); }
                        break;
                    case 2:
                        GridX.set_TextMatrix(activeRow, 10, templateNumber);// formerly the assembly number

                        if (IncNte != 0) { GridX.set_TextMatrix(activeRow, 26, notes); }
                        break;
                }

                //Add all part items for the assembly...
                strLclVar2_1 = "prtnum,prtqty,ntetxt,prtchk,prtfrm,prtnme,ntetxt,prtcde,prttsk";
                // The assembly number goes through Str_Num_Val before it is joined into the SQL
                // text, so the query gets a number and not the raw cell text.
                strLclVar1 = "Select " + strLclVar2_1
                    + " From asmprt Where recnum = " + MBString.Str_Num_Val(assemblyNumber).ToString();

                string[] partFields = new string[10];
                int[] LclIdx = new int[3];

                RowData rowData = connection.ReadData(strLclVar1);
                List<string> lines = rowData.GetFieldData();

                foreach (string line in lines)
                {
                    #region Variables

                    partFields = MBString.ConvertToStringArray(line);
                    GridX.Redraw = false;
                    // Each part goes into the row just below the current one. The grid grows when
                    // that row is past the end, and an empty row is inserted when it is not.
                    // Moving Row to the new row makes the next part land beneath it, so parts keep
                    // their query order.
                    activeRow = GridX.Row + 1;
                    //add a new row for holding a new part item...
                    if (activeRow > GridX.Rows - 1)
                    {
                        GridX.Rows = activeRow + 1;
                    }
                    else
                    {
                        GridX.AddItem(string.Empty, activeRow);
                    }

                    GridX.Row = activeRow;
                    #endregion

                    #region Project Assemly Detail
                    if (AsmTyp == 1)
                    {
                        GridX.set_TextMatrix(activeRow, 3, partFields[1]);       //part number
                        GridX.set_TextMatrix(activeRow, 4, partFields[6]);       //part description
                        GridX.set_TextMatrix(activeRow, 7, partFields[2]);       //part quantity
                        GridX.set_TextMatrix(activeRow, 2, partFields[4]);       //part formula
                    }
                    #endregion

                    #region Project Estimation Detail
                    if (AsmTyp == 2)
                    {
                        GridX.set_TextMatrix(activeRow, 3, partFields[1]);       //part number
                        GridX.set_TextMatrix(activeRow, 4, partFields[6]);       //part description
                        GridX.set_TextMatrix(activeRow, 7, partFields[2]);       //part quantity
                        GridX.set_TextMatrix(activeRow, 2, partFields[4]);       //part formula
                        GridX.set_TextMatrix(activeRow, 10, partFields[5]);       //overide rate

                        // Cost center and task cells are written as "code - name", and each name
                        // is looked up separately. An empty code leaves its cell untouched.
                        if (partFields[8].Length > 0) { GridX.set_TextMatrix(activeRow, 21, partFields[8] + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", partFields[8], "recnum")); }       //cost center

                        if (partFields[9].Length > 0) { GridX.set_TextMatrix(activeRow, 23, partFields[9] + " - " + MiddleMan.GetField(connection, "schtsk", "tsknme", partFields[9], "recnum")); }       //cost task
                    }
                    #endregion
                    //[Source: MB 4.60.00 - PSVCASE3-9013/PSRUS 2466] - Generic Bug Fix - Logic is changed to handle when Project/Estimate Has NO Notes Columns (Backward Compatibility) - But User Choose Option to import Notes
                    //This has caused the wrong values(data) to be stored in Metric and Note Column
                    int noteColForPart = 3;
                    if (IncNte != 0)
                    {
                        switch (AsmTyp)
                        {
                            case 1:
                                GridX.set_TextMatrix(activeRow, 29, partFields[7]);    //notes
                                noteColForPart = 3;
                                break;
                            case 2:
                                GridX.set_TextMatrix(activeRow, 26, partFields[7]);    //notes
                                break;
                        }
                    }

                    //Import a part and save it to the database...
                    if (assemblyPriced == -1)
                    {
                        billingBasis = 4;
                    }
                    else
                    {
                        billingBasis = BilBas;
                    }

                    // Grd_Imp is called once per part, after the new row has been filled and made
                    // current.
                    Grd_Imp(
                        connection,
                        PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, IncNte, LbrPrt, HidLbr, noteColForPart,
                        GridX, FldLst, billingBasis,
                        ClnDsc, ManNum, OvrRte, PftRte);
                }

                // Grd_Ren and Grd_Arw run once, after all parts are in. HidAsp and HidLbr become
                // true for any non-zero value. Redraw and the cursor are restored only after this.
                Grd_Ren(GridX, UntCol);//this fills in empty record numbers...
                Grd_Arw(GridX, PrpCol, Convert.ToBoolean(HidAsp), Convert.ToBoolean(HidLbr), 0, true);
                GridX.MakeCellVisible();
                GridX.Redraw = true;
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Same as the full Grd_Ima, with the overhead and profit rates both passed as 0.
        /// </summary>
        public static void Grd_Ima(
            Connection connection,
            int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int AsmTyp, int HidAsp,
            string ClnNum, bool hasCurrentContract, int IncNte, int LbrPrt, int HidLbr, MBGrid GridX, string FldLst,
            int BilBas, decimal ClnDsc, int ManNum)
        {
            Grd_Ima(connection, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, AsmTyp, HidAsp, ClnNum, hasCurrentContract, IncNte, LbrPrt, HidLbr, GridX, FldLst, BilBas, ClnDsc, ManNum, 0.00M, 0.00M);
        }
        /// <summary>
        /// Turns MB assembly in Changeorders and Projects as Part items! 
        /// </summary>
        internal static void ImportTemplateAssembly(Connection connection, string assemNum, int prcOpt, string taxDst, bool incNte,
            ZalriRix.MasterBuilder.Forms.Estimating.TakeoffGrid GridX, bool manNum, string ovrRat, string pftRat, bool isCanada)
        {
            #region Function Variables
            string strLclVar1 = string.Empty;
            string strLclVar2 = string.Empty;
            string strLclVar3 = string.Empty;
            #endregion

            //Retrieve the master assembly record
            string line1 = MiddleMan.GetField(connection, "assemb", "asmnme,asmunt,asmfrm,ntetxt", assemNum, "recnum");

            // The assembly header goes into the current row: its number in column 3, then the
            // first three tab fields of the assemb record in columns 6, 8 and 12. Whatever text is
            // left after those three fields goes into column 28 when notes are included.
            GridX.set_TextMatrix(GridX.Row, 3, assemNum);
            GridX.set_TextMatrix(GridX.Row, 6, MBString.Str_Nxt_Stx(ref line1, "\t"));//assembly desc
            GridX.set_TextMatrix(GridX.Row, 8, MBString.Str_Nxt_Stx(ref line1, "\t"));//assembly unit
            GridX.set_TextMatrix(GridX.Row, 12, MBString.Str_Nxt_Stx(ref line1, "\t"));
            if (incNte) { GridX.set_TextMatrix(GridX.Row, 28, line1); }

            //Retrieve the master assembly part items
            string query = "Select " + 
                "prtchk," +
                "prtnum," +
                "prtnme," +
                "prtqty," +
                "prtfrm," +
                "prtcde," +
                "prttsk," +
                "ntetxt " +
                "From asmprt Where recnum = " + MBString.Str_Num_Val(assemNum).ToString();
            List<string> lines = connection.ReadData(query).GetFieldData();
            // Each part row is added at the end of the grid and made current before its cells are
            // filled. ImportTemplateParts then writes the current row, so it fills this same part
            // row.
            foreach (string line2 in lines)
            {
                string[] elements = MBString.ConvertToStringArray(line2);
                GridX.Rows += 1;
                GridX.Row = (GridX.Rows - 1);
                GridX.set_TextMatrix(GridX.Row, 4, elements[1]);//part number
                GridX.set_TextMatrix(GridX.Row, 5, elements[2]);//part description
                GridX.set_TextMatrix(GridX.Row, 6, elements[3]);//part quantity
                GridX.set_TextMatrix(GridX.Row, 9, elements[4]);//udf
                GridX.set_TextMatrix(GridX.Row, 12, elements[5]);//udf
                GridX.set_TextMatrix(GridX.Row, 17, ovrRat);//overhead rate
                GridX.set_TextMatrix(GridX.Row, 19, pftRat);//profit rate
                // GetDescription gives "code - name", or an empty string when the part has no
                // code, so parts without a cost code or task get blank cells.
                GridX.set_TextMatrix(GridX.Row, 23, GetDescription(connection, "cstcde", "cdenme", elements[6]));//cost code
                GridX.set_TextMatrix(GridX.Row, 25, GetDescription(connection, "schtsk", "tsknme", elements[7]));//cost task
                if (incNte) { GridX.set_TextMatrix(GridX.Row, 27, elements[8]); }//intra-note
                ImportTemplateParts(connection, elements[2], prcOpt, taxDst, incNte, GridX, manNum, ovrRat, pftRat, isCanada);
            }
        }
        /// <summary>
        /// Builds "record - name" from a lookup on recnum. An empty or null record gives an empty
        /// string and skips the database call.
        /// </summary>
        private static string GetDescription(Connection connection, string table, string field, string record)
        {
            if (String.IsNullOrEmpty(record))
                return String.Empty;

            return record + " - " + MiddleMan.GetField(connection, table, field, record, "recnum");
        }
        /// <summary>
        /// Turns MB assembly in Changeorders and Projects as Part items! 
        /// </summary>
        public static void ImportTemplateParts(Connection connection, string partNum, int PrcOpt, string TaxDst, bool includeNotes, TakeoffGrid gridX, bool ManNum, string ovrRte, string pftRte, bool isCanada)
        {
            #region Function Variables
            string columnFields = string.Empty;
            #endregion

            // The tax district is turned into "code - name" first, and it is cleared further down
            // when Grd_Txb does not return "Yes".
            TaxDst = GetDescription(connection, "taxdst", "dstnme", TaxDst);//tax district

            //Fetch part record elements
            string line = MiddleMan.GetField(connection, "tkfprt", "alpnum,prtunt,mannme,mannum,cstcde,prtcst,prtbil,csttyp,labnum,labunt,ntetxt,dftloc,sbjpst", partNum, "recnum");
            string[] elements = new string[14];
            // The 13 tkfprt fields are stored in elements[1] to elements[13] in select-list order,
            // so elements[0] is never used. The order is alpnum, prtunt, mannme, mannum, cstcde,
            // prtcst, prtbil, csttyp, labnum, labunt, ntetxt, dftloc, sbjpst.
            for (int i = 1; i <= 13; i++)
            {
                elements[i] = MBString.Str_Nxt_Stx(ref line, "\t");
            }
            if (!includeNotes) { elements[11] = string.Empty; }
            // With ManNum set, the manufacturer name and number are put in front of the part
            // number, each followed by "; ", and the part number is cut so the total length is 75
            // at most. Example: prefixes "ABC; " (5) and "12; " (4) leave 66 characters for the
            // part number.
            if (ManNum)
            {
                if (elements[3].Length > 0) { elements[3] += "; "; }
                if (elements[4].Length > 0) { elements[4] += "; "; }
                partNum = elements[3] + elements[4] + partNum.Substring(0, Math.Min(partNum.Length, 75 - (elements[3].Length + elements[4].Length)));
            }

            // The cost code, cost type and location codes are replaced by their "code - name"
            // forms before they are written to the grid.
            elements[5] = GetDescription(connection, "cstcde", "cdenme", elements[5]);
            elements[8] = GetDescription(connection, "csttyp", "typnme", elements[8]);

            elements[12] = GetDescription(connection, "invloc", "locnme", elements[12]);

            gridX.set_TextMatrix(gridX.Row, 5, partNum);

            //For setting of tax district tool tip (tax codes)...
            if (Grd_Txb(connection, TaxDst, elements[10]) != "Yes") { TaxDst = string.Empty; }

            // columnFields holds pairs of grid column and field name. isCanada swaps taxdst for
            // sbjpst at column 15. Only names with a case in the switch below write a cell, and
            // the other names leave their column untouched.
            columnFields = "7,alpnum,8,prtunt,10,prtcst,15,taxdst,22,vendor,24,csttyp,26,invloc,28,ntetxt";
            if (isCanada)
            {
                columnFields = "7,alpnum,8,prtunt,10,prtcst,15,sbjpst,22,vendor,24,csttyp,26,invloc,28,ntetxt";
            }

            while (columnFields.Length > 0)
            {
                int column = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref columnFields, ","));
                string fieldName = MBString.Str_Nxt_Str(1, ref columnFields, ",");

                switch (fieldName)
                {
                    case "alpnum":
                        gridX.set_TextMatrix(gridX.Row, column, elements[1]);
                        break;
                    case "prtunt":
                        gridX.set_TextMatrix(gridX.Row, column, elements[2]);
                        break;
                    case "prtcst":
                        gridX.set_TextMatrix(gridX.Row, column, elements[6]);
                        break;
                    case "ntetxt":
                        gridX.set_TextMatrix(gridX.Row, column, elements[11]);
                        break;
                    case "csttyp":
                        gridX.set_TextMatrix(gridX.Row, column, elements[8]);
                        break;
                    case "labunt":
                        gridX.set_TextMatrix(gridX.Row, column, elements[10]);
                        break;
                    case "taxdst":
                        gridX.set_TextMatrix(gridX.Row, column, TaxDst);
                        break;
                }
            }
        }
        /// <summary>
        /// Finds the default accounts for a vendor and job. All four ref outputs are cleared first,
        /// so a vendor number that is not above zero returns them all empty. TaxAct and NtxAct
        /// always end up equal, and so do TaxSub and NtxSub.
        /// </summary>
        public static void Get_Prt_Dft(string VndNum, string JobNum, ref string TaxAct, ref string NtxAct, ref string TaxSub, ref string NtxSub)
        {
            #region Function Variables
            string strLclVar1 = string.Empty;
            Connection connection = null;
            TaxAct = "";
            NtxAct = "";
            TaxSub = "";
            NtxSub = "";
            
            #endregion

            if (MBString.Str_Num_Val(VndNum) > 0)
            {
                //check accounts payable default expense account...
                using (connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    TaxAct = MiddleMan.GetField(connection, "actpay", "lgrdft", VndNum, "recnum");
                    NtxAct = TaxAct;
                    TaxSub = "";
                    NtxSub = "";

                //check for job specified cost codes...
                    if(MBString.Str_Num_Val(TaxAct) > 0 && MBString.Str_Num_Val(JobNum) > 0)
                    {
                        TaxSub = MiddleMan.GetField(connection, "actrec", "dptmnt", JobNum, "recnum");

                        if (MBString.Str_Num_Val(TaxSub) > 0)
                        {
                            // A department above zero becomes "department - name". Any other value
                            // from the lookup is copied to NtxSub as it stands.
                            TaxSub = TaxSub + " - " + MiddleMan.GetField(connection, "dptmnt", "dptnme", TaxSub, "recnum");
                        }
                        NtxSub = TaxSub;
                    }

                    //format the account number for use...
                    if (MBString.Str_Num_Val(TaxAct) > 0)
                    {
                        TaxAct = TaxAct + " - " + MiddleMan.GetField(connection, "lgract", "shtnme", TaxAct, "recnum");
                        NtxAct = TaxAct;
                    }
                }
            }

            return;
        }
    }
}
