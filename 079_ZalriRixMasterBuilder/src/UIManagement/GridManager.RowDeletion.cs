/*
 * Grid helpers for drilling down from a hot-list row, checking for hidden rows, mapping columns to
 * the field names listed in the grid's comma-separated Tag, finding empty selections, checking
 * database references before rows are deleted, and copying cell text to and from GridColumnValues
 * snapshots. Column numbers come from a field's position in gridX.Tag, and ExcludeLineIDColumn
 * trims trailing key columns (_idnum, linref) so that only user-entered columns are checked for
 * content. Before a delete, GridHasDeleteReferences takes IDs either from the selected rows
 * (through GetLineIDsForDelete) or from table rows missing from the grid. It then asks the
 * database for dependent rows and lists any conflicts in a dialog. Grd_Get and Grd_Put let a
 * caller save a range of cells and write it back later, and IsSameGridColumnValues compares two
 * such snapshots.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Windows.Forms;

using NorveTor.Database;
using NorveTor.ORM.dbo;
using NorveTor.SQL;
using ZalriRix.BaseObjects;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class GridManager
    {
        #region Grid Drilldown Functions
        public static void HotListDrillDown(MBGrid GridX)
        {
            // Only a single-row selection drills down; a multi-row selection returns without
            // acting.
            if (GridX.Row != GridX.RowSel)
                return;

            string DrlTbl = string.Empty;
            decimal DrlIdx;
            DrlIdx = 0;
            int Col = GridX.Col;
            int Row = GridX.Row;

            // In column 5 the clicked cell's own value is the lookup key; in every other column
            // the key is read from column 1 of the same row.
            if (GridX.Col != 5)
            {
                DrlIdx = MBString.Str_Num_Val(GridX.get_TextMatrix(Row, 1));
            }
            else
            {
                DrlIdx = MBString.Str_Num_Val(GridX.get_TextMatrix(Row, Col));
            }

            // The key is passed on through GlobalConstants.DlgDrl, presumably for the form opened
            // below.
            GlobalConstants.DlgDrl = DrlIdx.ToString();

            // Column 6 holds the table name to open, and a drill-down happens only when it is
            // non-blank; otherwise the user hears a beep.
            if (GridX.Col != 5 && GridX.get_TextMatrix(Row, 6).Length > 0)
            {
                if (GlobalConstants.DlgDrl != "0")
                {
                    DrlTbl = GridX.get_TextMatrix(Row, 6);

                    FormManager.Frm_Shw_Tbl(DrlTbl);
                    // Every data column of the drilled row is set to italic, which moves the
                    // grid's current cell, so Col ends on the last column and Row stays on the
                    // drilled row.
                    for (int x = 1; x <= GridX.Cols - 1; x++)
                    {
                        GridX.Row = Row;
                        GridX.Col = x;
                        GridX.CellFontItalic = true;
                    }
                }
                else
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            else if (GridX.Col == 5 && GridX.get_TextMatrix(Row, 6).Length > 0)
            {
                // Column 5 always opens "actrec" rather than the table named in column 6, and only
                // when its value is non-zero.
                if (double.Parse(GlobalConstants.DlgDrl) != 0.0)
                {
                    DrlTbl = "actrec";
                    FormManager.Frm_Shw_Tbl(DrlTbl);
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to locate matching record in Accounts Receivable table.");
                }
            }
            else
            {
                System.Media.SystemSounds.Beep.Play();
            }
        }

        public static void SetCellOneAlignment(MBGrid GridX)
        {
        }
        #endregion
        #region Grid Secure Content Checks
        public static bool GridHasSecureHiddenRows(MBGrid GridX)
        {
            // Hidden rows only count when the grid denies column access to them; a row is treated
            // as hidden when its height is 0, and row 0 is skipped.
            if (GridX.AllowColumnAccessToHiddenRows != true)
            {
                for (int i = 1; i <= GridX.Rows - 1; i++)
                {
                    if (GridX.get_RowHeight(i) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion Grid Secure Content Checks
        #region Grid Data Collect Functions
        /// <summary>
        /// Returns the text of the column whose field in the Tag list matches tableDotField, or an
        /// empty string if the field is not listed or Str_Ins_Col returns 0 or less.
        /// </summary>
        public static string GetGridFieldValueOnRow(string tableDotField, int row, MBGrid gridX)
        {
            string returnValue = string.Empty;

            if (gridX.Tag.ToString().Contains(tableDotField))
            {
                int columnNumber = MBString.Str_Ins_Col(gridX.Tag.ToString(), tableDotField, ",");
                if (columnNumber > 0)
                {
                    returnValue = gridX.get_TextMatrix(row, columnNumber);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns true as soon as any user column of the current row, from column 1 up to the
        /// trimmed ending column, holds non-empty text.
        /// </summary>
        internal static bool CurrentRowHasUserContent(MBGrid gridX)
        {
            int row = gridX.Row;
            int endingColumn = gridX.Cols - 1;
            ExcludeLineIDColumn(gridX, ref endingColumn);

            for (int col = 1; col <= endingColumn; col++)
            {
                if (!string.IsNullOrEmpty(gridX.get_TextMatrix(row, col)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the selection covers the full width of user columns and every cell in the
        /// selected rows is empty, so those rows can be removed without losing data.
        /// </summary>
        internal static bool IsFullRowDeleteOnEmptyRows(MBGrid GridX)
        {
            int endingColumn = GridX.Cols - 1;
            ExcludeLineIDColumn(GridX, ref endingColumn);

            // The selection must start no later than the first visible column and reach at least
            // the last user column; a partial-width selection returns false before any cell is
            // read.
            if (GridX.Col > GridX.FirstVisibleColumn ||
                GridX.ColSel < endingColumn)
                {
                    return false;
                }

            int row = GridX.Row;
            int rowSel = GridX.RowSel;
            // Row and RowSel are put in ascending order so that selections dragged upward are
            // scanned the same way.
            if (rowSel < row)
            {
                MBNumber.Swp_Num_Int(ref row, ref rowSel);
            }

            for (int r = row; r <= rowSel; r++)
            {
                for (int col = 1; col <= endingColumn; col++)
                {
                    if (!string.IsNullOrEmpty(GridX.get_TextMatrix(r, col)))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Lowers endingColumn so that scans stop before the key columns. Example: with linref at
        /// column 7, _idnum at 8 and endingColumn 8, the first check gives 7 and the second gives
        /// 6.
        /// </summary>
        private static void ExcludeLineIDColumn(MBGrid gridX, ref int endingColumn)
        {
            int lineIDColumn = MBString.Str_Ins_Col(gridX.Tag.ToString(), "_idnum", ",");
            // The _idnum column is dropped only when it is exactly the ending column and is not
            // column 1.
            if (lineIDColumn > 1 && endingColumn == lineIDColumn)
            {
                endingColumn = lineIDColumn -1;
            }

            int lineRefColumn = MBString.Str_Ins_Col(gridX.Tag.ToString(), "linref", ",");
            // linref is excluded only when it comes before _idnum and lies inside the current
            // range; everything from linref onward is then cut off.
            if (lineRefColumn > 1 && lineRefColumn < lineIDColumn && endingColumn >= lineRefColumn)
            {
                endingColumn = lineRefColumn - 1;
            }
        }

        /// <summary>
        /// Returns -1 when the Tag does not contain the field at all; otherwise the result comes
        /// from Str_Ins_Col.
        /// </summary>
        public static int GetColumnNumberOfField(MBGrid gridX, string tableDotField)
        {
            int columnNumber = -1;

            if (gridX.Tag.ToString().Contains(tableDotField))
            {
                columnNumber = MBString.Str_Ins_Col(gridX.Tag.ToString(), tableDotField, ",");
            }

            return columnNumber;
        }

        public static string GetFieldOfColumnNumber(MBGrid gridX, int columnNumber)
        {
            string fieldName = string.Empty;

            // Column numbers at or beyond Cols give an empty string; Str_Nxt_Str takes the item at
            // position columnNumber from the comma-separated Tag.
            if (gridX.Cols > columnNumber)
            {
                // The Tag is copied to a local string, so Str_Nxt_Str, which takes the string by
                // ref, changes only the copy and not gridX.Tag.
                string tag = gridX.Tag.ToString();
                fieldName = MBString.Str_Nxt_Str(columnNumber, ref tag, ",");
            }

            return fieldName;
        }
        #endregion
        #region Grid Deletion Functions
        /// <summary>
        /// The overloads below pass empty criteria and/or an empty ID list to the four-argument
        /// version. An empty ID list makes that version work out the deleted IDs from the database.
        /// </summary>
        public static bool GridHasDeleteReferences(MBGrid gridX, string tableName)
        {
            Dictionary<string, string> criteria = new Dictionary<string, string>();
            List<string> deletingIDs = new List<string>();
            return GridHasDeleteReferences(gridX, tableName, criteria, deletingIDs);
        }

        public static bool GridHasDeleteReferences(MBGrid gridX, string tableName, List<string> deletingIDs)
        {
            Dictionary<string, string> criteria = new Dictionary<string, string>();
            return GridHasDeleteReferences(gridX, tableName, criteria, deletingIDs);
        }

        public static bool GridHasDeleteReferences(MBGrid gridX, string tableName, Dictionary<string, string> criteria)
        {
            List<string> deletingIDs = new List<string>();
            return GridHasDeleteReferences(gridX, tableName, criteria, deletingIDs);            
        }
        
        /// <summary>
        /// Returns true when any row being deleted still has dependent rows in other tables,
        /// whether or not the user asks to see them; it returns false when there are none. An empty
        /// deletingIDs is filled in place with the IDs it computes, so the caller sees them.
        /// </summary>
        public static bool GridHasDeleteReferences(MBGrid gridX, string tableName, Dictionary<string, string> criteria, List<string> deletingIDs)
        {
            bool deleteIsAllowed = false;

            tableName = tableName.ToLower();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (deletingIDs.Count == 0)
            {
                List<string> gridGUIDs = gridX.GetGUIDs();

                string prefix = " Where ";
                string and = string.Empty;
                // Each criteria pair with a non-empty value adds a condition joined by " And "; an
                // _idref value is quoted with its single quotes doubled, while any other value is
                // inserted into the SQL as given.
                foreach (KeyValuePair<string, string> row in criteria)
                {
                    if (row.Value.Length > 0)
                    {
                        if (row.Key.ToLower() == "_idref")
                        {
                            prefix = prefix + and + row.Key + " = '" + row.Value.Replace("'", "''") + " '";
                        }
                        else
                        {
                            prefix = prefix + and + row.Key + " = " + row.Value;
                        }
                        and = " And ";
                    }
                }
                // With no usable criteria the query reads _idnum for every row of the table.
                if (prefix == " Where ") prefix = string.Empty;
                string whereNotInClause = "Select _idnum from " + tableName + prefix;

                var myReturn = MiddleMan.ReadData(DatabaseConnection.singleton.Database, whereNotInClause);
                List<string> results = myReturn.GetFieldData();

                string[] gridData = new string[2];
                // Any table ID that is no longer among the grid's GUIDs is treated as a row the
                // user removed from the grid; element 1 of each converted result string is the ID.
                foreach (string result in results)
                {
                    gridData = MBString.ConvertToStringArray(result);

                    if (!gridGUIDs.Contains(gridData[1]))
                    {
                        deletingIDs.Add(gridData[1]);
                    }
                }
            } 

            int deleteConflictCount = 0;
            Dictionary<string, NorveTor.ORM.dbo.DependentRow.PrimaryKeyContainer> deleteConflicts = new Dictionary<string, NorveTor.ORM.dbo.DependentRow.PrimaryKeyContainer>();

            foreach (string id in deletingIDs)
            {
                // Each ID must be in GUID format, since new Guid throws FormatException otherwise.
                NorveTor.ORM.dbo.DependentRow.PrimaryKeyContainer dependentRows = DatabaseConnection.singleton.Database.GetDependentRows(tableName, new Guid(id));

                int count = dependentRows.Count();

                // Only IDs with at least one dependent row are kept; the total across all of them
                // is shown in the conflict message.
                if (count > 0)
                {
                    deleteConflictCount = deleteConflictCount + count;
                    deleteConflicts.Add(id, dependentRows);
                }
            }

            if (deleteConflictCount > 0)
            {
                deleteIsAllowed = true;

                string message = DBFunctions.GetDeletionConflictMessage(true, deleteConflictCount, deleteConflicts);

                // Details are built only if the user answers Yes; any other answer still leaves
                // the method returning true.
                if (MBMessageBox.mbMsgBox(message, enmMessageIcon: MBMessageBox.enmMessageIcon.miQue) == MBMessageBox.enmButtonClick.mbYes)
                {
                    List<DeleteConflict> conflicts = new List<DeleteConflict>();

                    // One connection is shared by all lookups of the deleted row's natural key and
                    // description, and it is disposed before the dialog opens.
                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (KeyValuePair<string, NorveTor.ORM.dbo.DependentRow.PrimaryKeyContainer> deleteConflict in deleteConflicts)
                        {
                            NorveTor.ORM.dbo.DependentRow.PrimaryKeyContainer dependents = deleteConflict.Value;

                            string sourceKeyDescription = string.Empty;

                            string sourceKeyValue = string.Empty;
                            string sourceDescription = DataDefs.GetDisplayedNaturalKeyFieldName(tableName);
                            string sourceFieldDescription = DataDefs.GetDescriptionFieldName(tableName);
                            // The natural key field and the optional description field are
                            // requested together; the result is tab-separated, so the first
                            // Str_Nxt_Stx call takes the key and the second takes the description.
                            if (sourceFieldDescription.Length > 0)
                            {
                                sourceDescription = sourceDescription + "," + sourceFieldDescription;
                            }
                            string sourceKeyAndDescription = MiddleMan.GetField(connection, tableName, sourceDescription, deleteConflict.Key.ToString(), "_idnum");
                            sourceKeyValue = MBString.Str_Nxt_Stx(ref sourceKeyAndDescription, "\t");
                            sourceKeyDescription = MBString.Str_Nxt_Stx(ref sourceKeyAndDescription, "\t");

                            foreach (var dependent in dependents)
                            {
                                ZalriRix.BusinessObjects.Common.DeleteConflict conflict = new ZalriRix.BusinessObjects.Common.DeleteConflict();

                                conflict.DeleteItemTableName = tableName;
                                conflict.DeleteItem = sourceKeyValue;
                                conflict.DeleteItemDescription = sourceKeyDescription;

                                conflict.ConflictTableName = dependent.Value.Table;

                                // The table description from MiddleMan is preferred; DBFunctions
                                // is used only when it returns null.
                                string dependantDescription = ZalriRix.DataAccess.MiddleMan.GetTableDescription(dependent.Value.Table);

                                if (dependantDescription != null)
                                {
                                    conflict.ReadeableConflictTableName = dependantDescription;
                                }
                                else
                                {
                                    conflict.ReadeableConflictTableName = DBFunctions.GetTableDescription(dependent.Value.Table);
                                }

                                conflict.ConflictKeyValue = dependent.Value.ColumnData_1;
                                conflict.ConflictDescription = dependent.Value.Description;
                                // Dependent columns 2 to 4 are handled alike: a column named
                                // linnum fills ConflictLine, and any other column is shown as an
                                // additional name/value pair.
                                if (dependent.Value.ColumnName_2.ToLower() == "linnum")
                                {
                                    conflict.ConflictLine = dependent.Value.ColumnData_2;
                                }
                                else
                                {
                                    conflict.AdditionalDescriptionFieldName2 = dependent.Value.ColumnName_2;
                                    conflict.AdditionalDescriptionFieldValue2 = dependent.Value.ColumnData_2;
                                }

                                if (dependent.Value.ColumnName_3.ToLower() == "linnum")
                                {
                                    conflict.ConflictLine = dependent.Value.ColumnData_3;
                                }
                                else
                                {
                                    conflict.AdditionalDescriptionFieldName3 = dependent.Value.ColumnName_3;
                                    conflict.AdditionalDescriptionFieldValue3 = dependent.Value.ColumnData_3;
                                }

                                if (dependent.Value.ColumnName_4.ToLower() == "linnum")
                                {
                                    conflict.ConflictLine = dependent.Value.ColumnData_4;
                                }
                                else
                                {
                                    conflict.AdditionalDescriptionFieldName4 = dependent.Value.ColumnName_4;
                                    conflict.AdditionalDescriptionFieldValue4 = dependent.Value.ColumnData_4;
                                }

                                conflicts.Add(conflict);
                            }
                        }
                    }

                    using (DeleteRecordConflicts forma = new DeleteRecordConflicts())
                    {
                        // The wait cursor is cleared before the modal dialog opens, so the user
                        // sees a normal pointer while reading the conflicts.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        forma.deleteConflicts = conflicts;
                        forma.ShowDialog();
                    }
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            return deleteIsAllowed;
        }

        
        /// <summary>
        /// True when the selected column span, in either direction, includes the natural key column
        /// and the current row already has a line ID, meaning the key of a saved line is being
        /// edited. Either column number at 0 or below gives false.
        /// </summary>
        public static bool IsEditingExistingLineNaturalKey(MBGrid gridX, int naturalKeyColumn, int lineIDColumn)
        {
            bool editingExistingLineNaturalKey = false;

            if (lineIDColumn > 0 && naturalKeyColumn > 0)
            {
                int col = gridX.Col;
                int colSel = gridX.ColSel;
                if (col > colSel)
                {
                    MBNumber.Swp_Num_Int(ref col, ref colSel);
                }

                bool within = false;
                for (int i = col; i <= colSel; i++)
                {
                    if (i == naturalKeyColumn)
                    {
                        within = true;
                        break;
                    }
                }

                if (within == true && gridX.get_TextMatrix(gridX.Row, lineIDColumn).Length > 0)
                {
                    editingExistingLineNaturalKey = true;
                }
            }

            return editingExistingLineNaturalKey;
        }

        /// <summary>
        /// Checks references only for the selected rows that already have a line ID; rows without
        /// one were never saved, so they need no check, and with none selected the result is false.
        /// </summary>
        public static bool GridLinesDeletingHaveReferences(MBGrid gridX, string tableName, int lineIDColumn)
        {
            bool deleteIsAllowed = false;

            List<string> deletingIDs = GetLineIDsForDelete(gridX, lineIDColumn);

            if (deletingIDs.Count > 0)
            {
                deleteIsAllowed = GridHasDeleteReferences(gridX, tableName, deletingIDs);
            }

            return deleteIsAllowed;
        }
        #endregion
        #region Grid Update Functions

        /// <summary>
        /// A row counts as highlighted when the selection runs from the first visible column to at
        /// least the last one, in either drag direction.
        /// </summary>
        public static bool GridRowIsHighlighted(MBGrid gridX)
        {
            bool isHighlighted = false;

            if (gridX.Col == gridX.FirstVisibleColumn &&
                gridX.ColSel >= gridX.LastVisibleColumn)
            {
                isHighlighted = true;
            }
            else if (gridX.ColSel == gridX.FirstVisibleColumn && 
                     gridX.Col >= gridX.LastVisibleColumn)
            {
                isHighlighted = true;
            }

            return isHighlighted;
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Collects the non-blank line IDs of every row between Row and RowSel, inclusive and in
        /// ascending order; a lineIDColumn of 0 or less gives an empty list.
        /// </summary>
        private static List<string> GetLineIDsForDelete(MBGrid gridX, int lineIDColumn)
        {
            List<string> deletingIDs = new List<string>();

            if (lineIDColumn > 0)
            {
                int row = gridX.Row;
                int rowSel = gridX.RowSel;
                if (rowSel < row)
                {
                    MBNumber.Swp_Num_Int(ref row, ref rowSel);
                }

                for (int r = row; r <= rowSel; r++)
                {
                    string lineID = gridX.get_TextMatrix(r, lineIDColumn);

                    if (lineID.Length > 0)
                    {
                        deletingIDs.Add(lineID);
                    }
                }
            }

            return deletingIDs;
        }
        #endregion
    

        /// <summary>
        /// Writes a snapshot back starting at startRow (0 means 1), leaving out source rows that
        /// have no values. Example: values for rows 3 and 5 with startRow 1 land on grid rows 1 and
        /// 2. The first and last entries set the row range, so GridValues must be in row order.
        /// </summary>
        public static void Grd_Put(MBGrid gridX, int startRow, GridColumnValues gridColumnValues, bool eraseGrid)
        {
            if (gridColumnValues.GridValues.Count == 0)
            {
                return;
            }

            int r = 0;

            if (startRow == 0)
            {
                startRow = 1;
            }

            if (eraseGrid)
            {
                // Erasing clears every data row and column before the write, so old cells beyond
                // the snapshot do not remain.
                Grd_Ers(gridX, 1, gridX.Rows - 1, 1, gridX.Cols - 1, false);
            }

            if (gridX != null && gridColumnValues != null)
            {
                int minRow = gridColumnValues.GridValues[0].Row;
                int maxRow = gridColumnValues.GridValues[gridColumnValues.GridValues.Count - 1].Row;

                r = startRow;

                // Redraw is off while cells are written and is turned back on at the end.
                gridX.Redraw = false;
                for (int row = minRow; row <= maxRow; row++)
                {
                    var columns = gridColumnValues.GridValues.Where(cell => cell.Row == row);
                    int rowCount = columns.Count();

                    if (rowCount > 0)
                    {
                        // The grid gains rows as needed, after which Grd_Ren is called with 1.
                        if (gridX.Rows < r + 1)
                        {
                            gridX.Rows = r + 1;
                            Grd_Ren(gridX, 1);
                        }

                        foreach (GridColumnValues.GridValue cellValue in columns)
                        {
                            gridX.set_TextMatrix(r, cellValue.Column, cellValue.CellText);
                        }
                        r = r + 1;
                    }
                }
                gridX.Redraw = true;
            }
        }

        public static GridColumnValues Grd_Get(MBGrid gridX, int startRow, int endRow)
        {
            List<int> gridColumns = new List<int>();
            for (int i = 1; i < gridX.Cols; i++)    // doesn't include row number column
            {
                gridColumns.Add(i);
            }

            return Grd_Get(gridX, startRow, endRow, gridColumns);
        }

        /// <summary>
        /// Captures every listed column of each row from startRow to endRow. Example: startRow 0
        /// and endRow 0 on a grid with 10 rows captures rows 1 to 9.
        /// </summary>
        public static GridColumnValues Grd_Get(MBGrid gridX, int startRow, int endRow, List<int> gridColumns)
        {
            GridColumnValues gridColumnValues = new GridColumnValues();

            if (gridX != null)
            {
                if (startRow == 0)
                {
                    startRow = 1;
                }

                if (endRow == 0)
                {
                    endRow = gridX.Rows - 1;
                }

                // since we might be specifying rows in either direction, swap endpoints if we need to
                if (startRow > endRow)
                {
                    MBNumber.Swp_Num_Int(ref startRow, ref endRow);
                }

                for (int row = startRow; row <= endRow; row++)
                {
                    foreach (int col in gridColumns)
                    {
                        GridColumnValues.GridValue gridValue = new GridColumnValues.GridValue();
                        gridValue.Row = row;
                        gridValue.Column = col;
                        gridValue.CellText = gridX.get_TextMatrix(row, col);
                        gridColumnValues.GridValues.Add(gridValue);
                    }
                }
            }

            return gridColumnValues;
        }

        /// <summary>
        /// Adds one entry with empty text for each data column of the row, in the same shape
        /// Grd_Get produces.
        /// </summary>
        public static void AddBlankRowToList(MBGrid gridX, int row, ref List<GridColumnValues.GridValue> gridColumnValues)
        {
            for (int col = 1; col < gridX.Cols; col++)
            {
                GridColumnValues.GridValue gridValue = new GridColumnValues.GridValue();
                gridValue.Row = row;
                gridValue.Column = col;
                gridValue.CellText = string.Empty;
                gridColumnValues.Add(gridValue);
            }
        }

        /// <summary>
        /// Changes the text of every entry at that row and column; if none exists, nothing is
        /// added.
        /// </summary>
        public static void SetGridCellText(int row, int column, string cellText, ref List<GridColumnValues.GridValue> gridColumnValues)
        {
            var matches = gridColumnValues.Where(gridData => gridData.Row == row && gridData.Column == column);

            foreach (GridColumnValues.GridValue match in matches)
            {
                match.CellText = cellText;
            }
        }

        /// <summary>
        /// Returns the text of the first entry at that row and column, or an empty string when
        /// there is none.
        /// </summary>
        private static string GetGridCellText(List<GridColumnValues.GridValue> gridColumnValues, int row, int col)
        {
            string foundValue = string.Empty;

            var matches = gridColumnValues.Where(gridData => gridData.Row == row && gridData.Column == col).Select(gridData => gridData.CellText);
            int match = matches.Count();
            if (match > 0)
            {
                foundValue = matches.ElementAt(0);
            }

            return foundValue;
        }

        /// <summary>
        /// Blank or whitespace text counts as numeric, as does anything double.TryParse accepts in
        /// the current culture.
        /// </summary>
        private static bool IsNumericCellText(string text)
        {
            double parsed;
            return string.IsNullOrWhiteSpace(text) ||
                   double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out parsed);
        }

        /// <summary>
        /// Cell texts that differ still count as the same when both are numeric and Str_Num_Val
        /// gives equal values, so "1.50" matches "1.5". A null grid1 returns true. With a null
        /// grid2, each cell is compared with an empty string.
        /// </summary>
        public static bool IsSameGridColumnValues(GridColumnValues grid1, GridColumnValues grid2)
        {
            if (grid1 != null && grid2 != null &&
                grid1.GridValues.Count != grid2.GridValues.Count)
            {
                return false;
            }

            if (grid1 != null)
            {
                foreach (GridColumnValues.GridValue gridValue in grid1.GridValues)
                {
                    string cellText = string.Empty;
                    if (grid2 != null)
                    {
                        cellText = GetGridCellText(grid2.GridValues, gridValue.Row, gridValue.Column);
                    }

                    if (gridValue.CellText != cellText &&
                        (!IsNumericCellText(gridValue.CellText) || !IsNumericCellText(cellText) ||
                         MBString.Str_Num_Val(gridValue.CellText) != MBString.Str_Num_Val(cellText)))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Snapshot of grid cells as a flat list of row, column and text entries, filled by Grd_Get
        /// and AddBlankRowToList and read by Grd_Put and the comparison helpers.
        /// </summary>
        public class GridColumnValues 
        {
            public List<GridValue> GridValues = new List<GridValue>();

            public class GridValue
            {
                public int Row;
                public int Column;
                public string CellText;
            }
        }
    }
}
