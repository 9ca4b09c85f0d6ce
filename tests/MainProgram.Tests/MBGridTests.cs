/*
 * Tests MBGrid, a grid whose cells are read and written through get_/set_TextMatrix, with row 0
 * holding headers and data starting at row 1. The tests cover inserting and removing rows, how
 * moving Row collapses a Row–RowSel, Col–ColSel range and which cell events fire, reading and
 * writing the selection through Clip, the sum text and cell colours, sorting a row range by the
 * current column, parsing FormatString, row GUIDs taken from the column named in Tag, printing the
 * grid, and pasting copied text. The selection set through Row, Col, RowSel and ColSel is what
 * Clip, Sort, the sum and CellBackColor act on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalriRix.MasterBuilder.UIManagement;

namespace MainProgram.Tests
{
    public class MBGridTests
    {
        private static MBGrid NewGrid(int rows, int cols)
        {
            MBGrid grid = new MBGrid();
            grid.Cols = cols;
            grid.Rows = rows;
            return grid;
        }

        /// <summary>
        /// Writes the values down one column, starting at row 1 so the header row is left
        /// untouched.
        /// </summary>
        private static void Fill(MBGrid grid, int col, params string[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                grid.set_TextMatrix(i + 1, col, values[i]);
            }
        }

        [Fact]
        public void Rows_And_Items_Keep_Cell_Text_In_Place()
        {
            using (MBGrid grid = NewGrid(3, 4))
            {
                grid.set_TextMatrix(1, 1, "a");
                grid.set_TextMatrix(2, 3, "b");

                // Inserts a tab-separated row at index 1. The leading tab leaves column 0 empty,
                // so x, y and z land in columns 1 to 3, and the old rows 1 and 2 move down to 2
                // and 3. Raising Rows by one then adds an empty row 4.
                grid.AddItem("\tx\ty\tz", 1);
                grid.Rows = grid.Rows + 1;

                Assert.Equal(5, grid.Rows);
                Assert.Equal("x", grid.get_TextMatrix(1, 1));
                Assert.Equal("z", grid.get_TextMatrix(1, 3));
                Assert.Equal("a", grid.get_TextMatrix(2, 1));
                Assert.Equal("b", grid.get_TextMatrix(3, 3));
                Assert.Equal("", grid.get_TextMatrix(4, 1));

                // Removing row 1 shifts "a" and "b" back up. Cutting Rows to 3 drops the rest, so
                // row 3 is out of range and reading it throws.
                grid.RemoveItem(1);
                grid.Rows = 3;
                Assert.Equal("a", grid.get_TextMatrix(1, 1));
                Assert.Equal("b", grid.get_TextMatrix(2, 3));
                Assert.Throws<ArgumentOutOfRangeException>(() => grid.get_TextMatrix(3, 1));
            }
        }

        [Fact]
        public void Moving_The_Current_Cell_Collapses_The_Selection_And_Raises_Leave_Change_Enter()
        {
            using (MBGrid grid = NewGrid(5, 4))
            {
                List<string> events = new List<string>();
                grid.LeaveCell += (s, e) => events.Add("leave " + grid.Row);
                grid.RowColChange += (s, e) => events.Add("change " + grid.Row);
                grid.EnterCell += (s, e) => events.Add("enter " + grid.Row);

                // Row 1, Col 1 through RowSel 3, ColSel 2 spans three rows and two columns, which
                // HasMultiSelect reports.
                grid.Row = 1;
                grid.Col = 1;
                grid.RowSel = 3;
                grid.ColSel = 2;
                Assert.True(grid.HasMultiSelect);

                events.Clear();
                // LeaveCell fires while the old row is still current, then RowColChange and
                // EnterCell fire with the new one. RowSel and ColSel collapse onto the new current
                // cell (2, 1).
                grid.Row = 2;
                Assert.Equal(new[] { "leave 1", "change 2", "enter 2" }, events);
                Assert.Equal(2, grid.RowSel);
                Assert.Equal(1, grid.ColSel);

                events.Clear();
                // Setting Row to its current value raises nothing, since the only event recorded
                // afterwards is the move to 3. With both suppress flags on, that move raises
                // RowColChange alone.
                grid.Row = 2;
                grid.SuppressEnterCell = true;
                grid.SuppressLeaveCell = true;
                grid.Row = 3;
                Assert.Equal(new[] { "change 3" }, events);
            }
        }

        [Fact]
        public void Selection_Is_Read_And_Written_Through_Clip_And_Cell_Colours()
        {
            using (MBGrid grid = NewGrid(4, 4))
            {
                grid.Row = 1;
                grid.Col = 1;
                grid.RowSel = 2;
                grid.ColSel = 2;
                // Clip splits rows on carriage returns and cells on tabs, filling the 2 by 2
                // selection from (1, 1). The third row, "5\t6", lies outside the selection and is
                // dropped, so row 3 stays empty.
                grid.Clip = "1\t2\r3\t4\r5\t6";

                Assert.Equal("1", grid.get_TextMatrix(1, 1));
                Assert.Equal("4", grid.get_TextMatrix(2, 2));
                Assert.Equal("", grid.get_TextMatrix(3, 1));
                Assert.Equal("1\t2\r3\t4", grid.Clip);
                // The selected cells add up to 1 + 2 + 3 + 4 = 10, shown with two decimals.
                Assert.Equal("Sum: 10.00", grid.GetTextForSumOfSelectedCells());

                // The colour applies to the whole selection, so (2, 2) reads red once it is
                // current, while row 3 lies outside the selection and does not.
                grid.CellBackColor = Color.Red;
                Assert.Equal(Color.Red, grid.CellBackColor);
                grid.Row = 2;
                grid.Col = 2;
                Assert.Equal(Color.Red, grid.CellBackColor);
                grid.Row = 3;
                Assert.NotEqual(Color.Red, grid.CellBackColor);
            }
        }

        [Fact]
        public void Sort_Orders_The_Selected_Rows_By_The_Current_Column_And_Reverses_On_Repeat()
        {
            using (MBGrid grid = NewGrid(6, 3))
            {
                // Column 1 holds numbers as text. Column 2 labels each row so the test can see
                // that whole rows move together.
                Fill(grid, 1, "10", "9", "100", "9", "1");
                Fill(grid, 2, "a", "b", "c", "d", "last");

                grid.Col = 1;
                grid.Row = 1;
                grid.RowSel = 4;
                // Sorts only rows 1 to 4, numerically ascending by column 1, to 9, 9, 10, 100. Row
                // 5 stays put, and the tied rows keep their original order, b before d.
                grid.Sort = 2;
                Assert.Equal(new[] { "9", "9", "10", "100", "1" }, Column(grid, 1));
                Assert.Equal(new[] { "b", "d", "a", "c", "last" }, Column(grid, 2));
                Assert.Equal(SortOrder.Ascending, grid.SortOrder);

                grid.Row = 1;
                grid.RowSel = 4;
                // Repeating the same sort on the same column flips it to descending.
                grid.Sort = 2;
                Assert.Equal(new[] { "100", "10", "9", "9", "1" }, Column(grid, 1));
                Assert.Equal(SortOrder.Descending, grid.SortOrder);

                grid.SortColumn = -1;
                grid.Row = 1;
                grid.RowSel = 4;
                grid.Sort = 1;
                // With SortColumn reset to -1, Sort = 1 sorts ascending by comparing text, so "10"
                // and "100" come before "9".
                Assert.Equal(new[] { "10", "100", "9", "9", "1" }, Column(grid, 1));
            }
        }

        /// <summary>
        /// Reads the data rows of one column, skipping header row 0.
        /// </summary>
        private static string[] Column(MBGrid grid, int col)
        {
            string[] values = new string[grid.Rows - 1];
            for (int r = 1; r < grid.Rows; r++)
            {
                values[r - 1] = grid.get_TextMatrix(r, col);
            }
            return values;
        }

        [Fact]
        public void FormatString_Sets_Columns_Headers_And_Alignment()
        {
            using (MBGrid grid = NewGrid(3, 2))
            {
                // Each entry separated by | becomes a column headed by its text. A leading <, ^ or
                // > sets left, centre or right alignment, and three entries raise Cols from 2 to
                // 3.
                grid.FormatString = "<Job|^Phase|>Amount";

                Assert.Equal(3, grid.Cols);
                Assert.Equal("Phase", grid.get_TextMatrix(0, 1));
                Assert.Equal(AlignmentSettingsConstants.flexAlignLeftCenter, grid.get_ColAlignment(0));
                Assert.Equal(AlignmentSettingsConstants.flexAlignCenterCenter, grid.get_ColAlignment(1));
                Assert.Equal(AlignmentSettingsConstants.flexAlignRightCenter, grid.get_ColAlignment(2));
                Assert.True(grid.get_ColWidth(2) > 0);
            }
        }

        [Fact]
        public void Row_Guids_Come_From_The_Idnum_Column_Named_In_The_Tag()
        {
            using (MBGrid grid = NewGrid(4, 4))
            {
                // The Tag lists one field per data column starting at column 1, so the _idnum
                // field maps to column 3, where the GUIDs are written.
                grid.Tag = "jobphs.phsnum,jobphs.phsnme,jobphs._idnum";
                Fill(grid, 3, "g1", "", "g3");

                // The dictionary is keyed by row and leaves out rows with an empty GUID. GetGUIDs
                // returns one entry per row, including the empty header row 0 and the empty row 2.
                Dictionary<int, string> ids = grid.GetRowGUIDs();
                Assert.Equal(2, ids.Count);
                Assert.Equal("g1", ids[1]);
                Assert.Equal("g3", ids[3]);
                Assert.Equal(new List<string> { "", "g1", "", "g3" }, grid.GetGUIDs());
            }
        }

        [Fact]
        public void Printing_A_Wide_Grid_Lists_Its_Rows_When_Column_Zero_Shows()
        {
            using (Form form = new Form())
            using (MBGrid grid = NewGrid(3, 4))
            {
                form.Controls.Add(grid);
                // Row headers are hidden and all four columns are 400 wide, which makes the grid
                // wide. Only rows 1 and 2 are data rows, and both are expected in GridData.
                grid.RowHeadersVisible = false;
                grid.Tag = "";
                for (int c = 0; c < 4; c++) grid.set_ColWidth(c, 400);
                Fill(grid, 1, "a", "b");

                var printer = new ZalriRix.MasterBuilder.Reporting.GridPrintIntializer();
                printer.Init_GridPrinting(grid);
                Assert.Equal(2, printer.GridData.Count);
            }
        }

        [Fact]
        public void Pasting_More_Values_Than_Columns_Drops_The_Rest()
        {
            using (MBGrid grid = NewGrid(3, 4))
            {
                // The paste target runs from row 1, column 1 to row 1, column 3. The text holds
                // four values, so "c" lands in column 3 and "d", which has no column, is dropped.
                GridManager.Grd_Put_From_External_Copy(grid, 1, 1, 1, 3, "a\tb\tc\td\r");
                Assert.Equal("c", grid.get_TextMatrix(1, 3));
            }
        }
    }
}
