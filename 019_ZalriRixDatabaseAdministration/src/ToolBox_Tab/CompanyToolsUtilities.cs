/*
 * Reads audited data changes and schema changes through two stored procedures and shows them in
 * modal grid windows built entirely in code. GetRogueDataEdits merges "before" and "after" audit
 * rows into one RogueDataEdit per insert, modify or delete. GetRogueSchemaEdits maps one row to
 * each RogueSchemaEdit. The display methods take these lists wrapped in SortableBindingList. Their
 * windows share one load handler, which reads each grid's Tag (DATA, SCHEMA or DATA_DETAILS) to
 * choose column widths, sorting and row numbering. The data window keeps the full list in the
 * form's Tag so its filter combo boxes can rebuild the grid, and a row click or Enter opens a
 * details window for that edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.InProductMessaging.Common;
using ZalriRix.StringUtilities;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// Holds no fields. Each window keeps its state in control names, Tag values and the form's
    /// Tag, so every handler works out which window it serves by starting from the sender.
    /// </summary>
    internal static class CompanyToolsUtilities
    {
        #region Public Methods and Properties
        /// <summary>
        /// Runs FindRogueEdits and turns its audit rows into edit entries. Rows whose action is AI,
        /// BU or BD each create an entry. An AU row creates nothing: it only supplies the
        /// after-values for an earlier Modify entry, so the procedure must return a BU row before
        /// its AU partner.
        /// </summary>
        internal static List<RogueDataEdit> GetRogueDataEdits(Database database)
        {
            var rogueEdits = new List<RogueDataEdit>();

            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            using (Reader reader = command.ExecuteStoredProcedure_NonSequentialAccess("[dbo].[FindRogueEdits]"))
            {
                // Walks every result set the procedure returns, because rows for different tables
                // can arrive in separate sets with different columns.
                do
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var action = string.Empty;
                            var beforeAction = new Dictionary<string, string>();
                            var afterAction = new Dictionary<string, string>();
                            var tableName = reader.GetString(0);
                            // The GUID is stored as upper-case text, and the AU matching below
                            // compares against exactly this text.
                            var recordID = reader.GetGuid(1).ToString().ToUpper();
                            var auditId = reader.GetInt64(reader.GetOrdinal("_Id"));
                            var auditAction = reader.GetString(reader.GetOrdinal("_Action"));
                            // Any other action code leaves action empty, and the check at the end
                            // of the row then skips the row.
                            if (auditAction == "AI") action = "Insert";
                            else if (auditAction == "BU" || auditAction == "AU") action = "Modify";
                            else if (auditAction == "BD") action = "Delete";

                            // "Before" rows start at ordinal 2, which leaves out the table-name
                            // and record-ID columns as well as the listed audit metadata columns.
                            if (auditAction.StartsWith("B"))
                            {
                                for (var ordinal = 2; ordinal < reader.FieldCount; ordinal++)
                                {
                                    var colName = reader.ColumnName(ordinal);
                                    if (colName != "_Id" && colName != "_Action" && colName != "_User" && colName != "_Date" && colName != "_App" && colName != "_Host")
                                    {
                                        // Dictionary.Add throws if the same column name appears
                                        // twice in one row.
                                        beforeAction.Add(colName, reader.GetValueAsString(ordinal));
                                    }
                                }
                            }
                            else if (auditAction.StartsWith("A"))
                            {
                                // "After" rows start at ordinal 1, so the record-ID column is kept
                                // among the after-values while the table-name column is left out.
                                for (var ordinal = 1; ordinal < reader.FieldCount; ordinal++)
                                {
                                    var colName = reader.ColumnName(ordinal);
                                    if (colName != "_Id" && colName != "_Action" && colName != "_User" && colName != "_Date" && colName != "_App" && colName != "_Host")
                                    {
                                        afterAction.Add(reader.ColumnName(ordinal), reader.GetValueAsString(ordinal));
                                    }
                                }
                            }
                            if (action.Length > 0)
                            {
                                // The preferred partner is the entry on the same table and record
                                // whose audit ID is exactly one lower. For example, AU with _Id 42
                                // attaches to the BU entry with _Id 41.
                                if (auditAction == "AU")
                                {
                                    RogueDataEdit rogueEdit = null;
                                    rogueEdit = rogueEdits.Find(x => x.Table == tableName && x.RecordID == recordID && x.AuditID == auditId - 1);
                                    // If there is no adjacent partner, the fallback is the first
                                    // Modify entry for the same record that still has no
                                    // after-values, whatever its table.
                                    if (rogueEdit == null) rogueEdit = rogueEdits.Find(x => x.RecordID == recordID && x.Action == "Modify" && x.AfterAction.Count == 0);
                                    // When neither search finds a match, the AU row's values are
                                    // dropped.
                                    if (rogueEdit != null) rogueEdit.AfterAction = afterAction;
                                }
                                else
                                {
                                    // The metadata columns are read only for rows that create an
                                    // entry.
                                    var user = reader.GetString(reader.GetOrdinal("_User"));
                                    // Converted to local time for display. ToLocalTime treats a
                                    // value of unspecified kind as UTC.
                                    var modified = reader.GetDateTime(reader.GetOrdinal("_Date")).ToLocalTime();
                                    var app = reader.GetString(reader.GetOrdinal("_App"));
                                    var host = reader.GetString(reader.GetOrdinal("_Host"));
                                    var rogueEdit = new RogueDataEdit();
                                    rogueEdit.Table = tableName;
                                    rogueEdit.RecordID = recordID;
                                    rogueEdit.Action = action;
                                    rogueEdit.AuditID = auditId;
                                    rogueEdit.User = user;
                                    rogueEdit.Modified = modified;
                                    rogueEdit.Application = app;
                                    rogueEdit.ClientMachine = host;
                                    rogueEdit.BeforeAction = beforeAction;
                                    rogueEdit.AfterAction = afterAction;
                                    // Entries keep the order in which the rows were read, across
                                    // all result sets.
                                    rogueEdits.Add(rogueEdit);
                                }
                            }
                        }
                    }
                }
                while (reader.NextResult());
            }
            return rogueEdits;
        }
        /// <summary>
        /// Runs FindRogueSchemaEdits and maps each row to one entry using fixed column positions.
        /// </summary>
        internal static List<RogueSchemaEdit> GetRogueSchemaEdits(Database database)
        {
            var rogueEdits = new List<RogueSchemaEdit>();

            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            using (Reader reader = command.ExecuteStoredProcedure_NonSequentialAccess("[dbo].[FindRogueSchemaEdits]"))
            {
                // Only the first result set is read.
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        var rogueEdit = new RogueSchemaEdit();
                        // Ordinals 1 to 5 are not read. The mapping depends on the procedure
                        // keeping this exact column order.
                        rogueEdit.ID = reader.GetInt64(0);
                        rogueEdit.User = reader.GetString(6);
                        rogueEdit.ObjectType = reader.GetString(7);
                        rogueEdit.SchemaName = reader.GetString(8);
                        rogueEdit.ObjectName = reader.GetString(9);
                        rogueEdit.Action = reader.GetString(10);
                        rogueEdit.ClientMachine = reader.GetString(11);
                        rogueEdit.Application = reader.GetString(12);
                        rogueEdit.Statement = reader.GetString(13);
                        // The date column must be non-null here, because .Value on an empty
                        // nullable throws.
                        rogueEdit.Modified = reader.GetDateTime_Nullable(14).Value.ToLocalTime();
                        rogueEdits.Add(rogueEdit);
                    }
                }
            }
            return rogueEdits;
        }
        /// <summary>
        /// Shows schema edits read-only in a modal window the same size as the owner. The shared
        /// load handler runs on Shown and picks the SCHEMA widths from the grid's Tag.
        /// </summary>
        internal static void DisplayRogueSchemaEdits(SortableBindingList<RogueSchemaEdit> rogueEdits, string windowTitle, Form owningForm)
        {
            using (var form = new Form())
            {
                var grid = new DataGridView();
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.AllowUserToResizeRows = false;
                // Only renumbers row headers after a header click. This grid has no cell-click
                // handler, so schema rows open no details window.
                grid.ColumnHeaderMouseClick += DisplayRogueEdits_HeaderColumnClicked;
                // Makes the header one and a half times the grid's default header height, and
                // sizing is then locked so the user cannot change it.
                grid.ColumnHeadersHeight = (int)(grid.ColumnHeadersHeight * 1.5M);
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                grid.DataSource = rogueEdits;
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.ShowEditingIcon = false;
                grid.Tag = "SCHEMA";
                form.Controls.Add(grid);
                form.Icon = owningForm.Icon;
                form.Font = new System.Drawing.Font(owningForm.Font.FontFamily, 9F);
                form.MinimizeBox = false;
                // The minimum size scales with DPI. For example, a factor of 1.5 gives 1200 by
                // 600.
                form.MinimumSize = new System.Drawing.Size((int)(800 * Common.UIManagement.DpiFactor), (int)(400 * Common.UIManagement.DpiFactor));
                form.Shown += DisplayRogueEdits_FormLoad;
                form.Size = owningForm.Size;
                form.Text = windowTitle;
                // ShowDialog blocks until the window closes, and the using block then disposes it.
                form.ShowDialog(owningForm);
            }
        }
        /// <summary>
        /// Shows data edits with table, user and application filters above the grid. A click or
        /// Enter on a row opens its before/after details. The full list is kept in form.Tag so
        /// every filter change starts again from the complete data.
        /// </summary>
        internal static void DisplayRogueDataEdits(SortableBindingList<RogueDataEdit> rogueEdits, string windowTitle, Form owningForm)
        {
            // Each filter list is sorted first and then deduplicated. Distinct keeps the order of
            // first occurrence, so the result stays sorted.
            var tables = rogueEdits.OrderBy(x => x.Table).Select(x => x.Table).Distinct().ToArray();
            var users = rogueEdits.OrderBy(x => x.User).Select(x => x.User).Distinct().ToArray();
            var apps = rogueEdits.OrderBy(x => x.Application).Select(x => x.Application).Distinct().ToArray();
            using (var form = new Form())
            {
                var lbl = new Label();
                lbl.AutoSize = true;
                lbl.Text = "Filters:";
                lbl.Location = new System.Drawing.Point((int)(4 * Common.UIManagement.DpiFactor), (int)(10 * Common.UIManagement.DpiFactor));
                var cbxTables = new ComboBox();
                cbxTables.DropDownStyle = ComboBoxStyle.DropDownList;
                // Index 0 means "no filter". The filter handler compares against this exact text.
                cbxTables.Items.Add("All Tables");
                cbxTables.Items.AddRange(tables);
                cbxTables.Location = new System.Drawing.Point((int)(80 * Common.UIManagement.DpiFactor), (int)(6 * Common.UIManagement.DpiFactor));
                // The filter handler and the alignment routine find the combo box by this name.
                cbxTables.Name = "tableFilter";
                cbxTables.Size = new System.Drawing.Size((int)(82 * Common.UIManagement.DpiFactor), cbxTables.PreferredHeight);
                cbxTables.SelectedIndex = 0;
                cbxTables.SelectedIndexChanged += Filter_SelectedIndexChanged;
                var cbxUsers = new ComboBox();
                cbxUsers.DropDownStyle = ComboBoxStyle.DropDownList;
                cbxUsers.Items.Add("All Users");
                cbxUsers.Items.AddRange(users);
                // Each combo box is placed relative to the right edge of the one before it. The
                // alignment routine later moves all three over their grid columns.
                cbxUsers.Location = new System.Drawing.Point(cbxTables.Right + (int)(16 * Common.UIManagement.DpiFactor), (int)(6 * Common.UIManagement.DpiFactor));
                cbxUsers.Name = "userFilter";
                cbxUsers.Size = new System.Drawing.Size((int)(180 * Common.UIManagement.DpiFactor), cbxUsers.PreferredHeight);
                cbxUsers.SelectedIndex = 0;
                cbxUsers.SelectedIndexChanged += Filter_SelectedIndexChanged;
                var cbxApps = new ComboBox();
                cbxApps.DropDownStyle = ComboBoxStyle.DropDownList;
                cbxApps.Items.Add("All Applications");
                cbxApps.Items.AddRange(apps);
                cbxApps.Location = new System.Drawing.Point(cbxUsers.Right + (int)(16 * Common.UIManagement.DpiFactor), (int)(6 * Common.UIManagement.DpiFactor));
                cbxApps.Name = "appFilter";
                cbxApps.Size = new System.Drawing.Size((int)(400 * Common.UIManagement.DpiFactor), cbxApps.PreferredHeight);
                cbxApps.SelectedIndex = 0;
                cbxApps.SelectedIndexChanged += Filter_SelectedIndexChanged;
                var header = new Panel();
                header.Controls.Add(lbl);
                header.Controls.Add(cbxTables);
                header.Controls.Add(cbxUsers);
                header.Controls.Add(cbxApps);
                header.Dock = DockStyle.Top;
                header.Height = (int)(36 * Common.UIManagement.DpiFactor);
                header.Name = "filtersPanel";
                var grid = new DataGridView();
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.AllowUserToResizeRows = false;
                grid.CellClick += DisplayRogueEdits_CellClicked;
                grid.ColumnHeaderMouseClick += DisplayRogueEdits_HeaderColumnClicked;
                grid.ColumnHeadersHeight = (int)(grid.ColumnHeadersHeight * 1.5M);
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                grid.ColumnWidthChanged += DisplayRogueEdits_ColumnWidthChanged;
                grid.DataSource = rogueEdits;
                grid.Dock = DockStyle.Fill;
                grid.KeyDown += DisplayRogueEdits_Grid_KeyDown;
                grid.ReadOnly = true;
                grid.RowHeadersWidthChanged += DisplayRogueEdits_RowHeaderWidthChanged;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.ShowEditingIcon = false;
                // The shared load handler reads this Tag to apply the data-grid column widths and
                // hide the dictionary columns.
                grid.Tag = "DATA";
                // The grid is added before the header. The Top-docked panel is laid out first and
                // takes its strip, and the Fill grid gets the rest.
                form.Controls.Add(grid);
                form.Controls.Add(header);
                form.Font = new System.Drawing.Font(owningForm.Font.FontFamily, 9F);
                form.Icon = owningForm.Icon;
                form.KeyDown += DisplayEdits_KeyDown;
                // KeyPreview sends Escape to the form's handler even while the grid has focus.
                form.KeyPreview = true;
                form.MinimizeBox = false;
                // Minimum width is the right edge of the last filter plus a margin plus the frame
                // width. At a factor of 1, that is 374 + 400 + 20 = 794 plus the border.
                form.MinimumSize = new System.Drawing.Size(cbxApps.Right + (int)(20 * Common.UIManagement.DpiFactor) + form.Width - form.ClientSize.Width, (int)(400 * Common.UIManagement.DpiFactor));
                form.Load += DisplayRogueEdits_FormLoad;
                form.Size = owningForm.Size;
                form.Text = windowTitle;
                // Filter_SelectedIndexChanged reads this unfiltered list back whenever a filter
                // changes.
                form.Tag = rogueEdits;
                form.ShowDialog(owningForm);
            }
        }
        /// <summary>
        /// Opens a modal field-by-field view of one edit. An empty beforeChange gives an insert
        /// view, an empty afterChange gives a delete view, and anything else gives a before/after
        /// comparison.
        /// </summary>
        internal static void DisplayDataEditDetails(Dictionary<string, string> beforeChange, Dictionary<string, string> afterChange, string tableName, Form owningForm)
        {
            using (var form = new Form())
            {
                var grid = new DataGridView();
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.AllowUserToResizeRows = false;
                grid.ColumnHeadersHeight = (int)(grid.ColumnHeadersHeight * 1.5M);
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.ShowEditingIcon = false;
                grid.Tag = "DATA_DETAILS";
                grid.Columns.Add("FieldNumber", "Field#");
                grid.Columns.Add("DataField", "Field Name");
                var count = 0;
                int windowWidth;
                // Only after-values means an inserted record, so a single value column is enough.
                if (afterChange.Count > 0 && beforeChange.Count == 0)
                {
                    grid.Columns.Add("AfterInsert", "Value After Insert");
                    foreach (var change in afterChange)
                    {
                        count++;
                        var row = new DataGridViewRow();
                        row.CreateCells(grid);
                        // The values follow the column order: running field number, field name,
                        // value.
                        row.SetValues(count, change.Key, change.Value);
                        grid.Rows.Add(row);
                    }
                    form.Text = "Inserted Record Details (Table " + tableName.ToUpper() + ")";
                }
                else if (beforeChange.Count > 0 && afterChange.Count == 0)
                {
                    grid.Columns.Add("BeforeDelete", "Value Before Delete");
                    foreach (var change in beforeChange)
                    {
                        count++;
                        var row = new DataGridViewRow();
                        row.CreateCells(grid);
                        row.SetValues(count, change.Key, change.Value);
                        grid.Rows.Add(row);
                    }
                    form.Text = "Deleted Record Details (Table " + tableName.ToUpper() + ")";
                }
                else
                {
                    // In the comparison layout, rows come from beforeChange only. Each of its keys
                    // must also be in afterChange, or the indexer throws KeyNotFoundException.
                    // Keys found only in afterChange are not shown.
                    grid.Columns.Add("BeforeMod", "Value Before Edit");
                    grid.Columns.Add("AfterMod", "Value After Edit");
                    var boldCellStyle = new DataGridViewCellStyle(grid.DefaultCellStyle);
                    boldCellStyle.Font = new System.Drawing.Font(grid.DefaultCellStyle.Font.FontFamily, grid.DefaultCellStyle.Font.Size, System.Drawing.FontStyle.Bold);
                    foreach (var change in beforeChange)
                    {
                        var row = new DataGridViewRow();
                        // Rows whose value changed are shown in bold. Each row gets its own style
                        // copy, so the shared styles are not changed.
                        if (change.Value != afterChange[change.Key]) row.DefaultCellStyle = new DataGridViewCellStyle(boldCellStyle);
                        else row.DefaultCellStyle = new DataGridViewCellStyle(grid.DefaultCellStyle);
                        count++;
                        row.CreateCells(grid);
                        row.SetValues(count, change.Key, change.Value, afterChange[change.Key]);
                        grid.Rows.Add(row);
                    }
                    form.Text = "Modified Record Changes (Table " + tableName.ToUpper() + ")";
                }
                // Allows 240 per value column plus 228 for the two fixed columns. At a factor of
                // 1, the insert and delete views get 468 and the comparison view gets 708.
                windowWidth = ((grid.ColumnCount - 2) * (int)(240 * Common.UIManagement.DpiFactor)) + (int)(228 * Common.UIManagement.DpiFactor);
                form.Controls.Add(grid);
                form.Font = new System.Drawing.Font(owningForm.Font.FontFamily, 9F);
                form.KeyDown += DisplayEdits_KeyDown;
                form.KeyPreview = true;
                form.Icon = owningForm.Icon;
                form.MinimizeBox = false;
                form.MinimumSize = new System.Drawing.Size(windowWidth, (int)(400 * Common.UIManagement.DpiFactor));
                form.Owner = owningForm;
                form.Load += DisplayRogueEdits_FormLoad;
                form.Size = new System.Drawing.Size(windowWidth, owningForm.Height);
                // Opens centred on the list window that owns it.
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(owningForm);
            }
        }
        /// <summary>
        /// Shared load handler for all three windows. The grid's Tag decides the header text,
        /// column widths and sorting, and the form is then widened to fit its visible columns.
        /// </summary>
        private static void DisplayRogueEdits_FormLoad(object sender, EventArgs e)
        {
            var form = (Form)sender;
            form.Cursor = Cursors.WaitCursor;
            foreach (var control in form.Controls)
            {
                if (control is DataGridView)
                {
                    var grid = (DataGridView)control;
                    var temp = 0;
                    // The list grids must have a column named Modified. Its header gets the local
                    // time-zone abbreviation because times were converted to local time when read.
                    if (grid.Tag.ToString() != "DATA_DETAILS")
                    {
                        grid.TopLeftHeaderCell.Value = "Row#";
                        var timezone = MBString.GetLocalTimeZoneAbbreviation();
                        grid.Columns["Modified"].HeaderText = "Modified (" + timezone + ")";
                    }
                    if (grid.Tag.ToString() == "DATA_DETAILS")
                    {
                        foreach (DataGridViewColumn col in grid.Columns)
                        {
                            grid.AutoResizeColumn(col.Index);
                            // Value columns are auto-sized, then padded by 10 and capped at 260.
                            // For example, 300 becomes 260 and 100 becomes 110 at a factor of 1.
                            if (col.Index > 1) col.Width = Math.Min(col.Width + (int)(10 * Common.UIManagement.DpiFactor), (int)(260 * Common.UIManagement.DpiFactor));
                        }
                    }
                    else if (grid.Tag.ToString() == "DATA")
                    {
                        grid.RowHeadersWidth = (int)(80 * Common.UIManagement.DpiFactor);
                        grid.Columns["Table"].Width = (int)(80 * Common.UIManagement.DpiFactor);
                        grid.Columns["AuditID"].Width = (int)(80 * Common.UIManagement.DpiFactor);
                        grid.Columns["RecordID"].Width = (int)(260 * Common.UIManagement.DpiFactor);
                        grid.Columns["Action"].Width = (int)(80 * Common.UIManagement.DpiFactor);
                        grid.Columns["User"].Width = (int)(120 * Common.UIManagement.DpiFactor);
                        grid.Columns["ClientMachine"].Width = (int)(120 * Common.UIManagement.DpiFactor);
                        grid.Columns["Application"].Width = (int)(260 * Common.UIManagement.DpiFactor);
                        grid.Columns["Modified"].Width = (int)(120 * Common.UIManagement.DpiFactor);
                        // The before/after dictionaries are shown only in the details window, so
                        // their bound columns are hidden here.
                        grid.Columns["BeforeAction"].Visible = false;
                        grid.Columns["AfterAction"].Visible = false;
                    }
                    else if (grid.Tag.ToString() == "SCHEMA")
                    {
                        grid.Columns["ID"].Width = (int)(80 * Common.UIManagement.DpiFactor);
                        grid.Columns["Modified"].Width = (int)(120 * Common.UIManagement.DpiFactor);
                        grid.Columns["User"].Width = (int)(120 * Common.UIManagement.DpiFactor);
                        grid.Columns["ClientMachine"].Width = (int)(120 * Common.UIManagement.DpiFactor);
                        grid.Columns["Application"].Width = (int)(260 * Common.UIManagement.DpiFactor);
                        grid.Columns["SchemaName"].Width = (int)(100 * Common.UIManagement.DpiFactor);
                        grid.Columns["ObjectType"].Width = (int)(120 * Common.UIManagement.DpiFactor);
                        grid.Columns["ObjectName"].Width = (int)(180 * Common.UIManagement.DpiFactor);
                        grid.Columns["Action"].Width = (int)(140 * Common.UIManagement.DpiFactor);
                        grid.Columns["Statement"].Width = (int)(180 * Common.UIManagement.DpiFactor);
                    }
                    if (grid.Tag.ToString() != "DATA_DETAILS")
                    {
                        // The list is sorted on its first column, then row headers are numbered 1
                        // to n in the order shown.
                        grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            row.HeaderCell.Value = (row.Index + 1).ToString();
                        }
                    }
                    // Clears the current cell so no row starts out highlighted.
                    grid.CurrentCell = null;
                    // Width is frame plus 32 plus row headers plus visible columns. With only the
                    // listed DATA columns visible at a factor of 1, that is 32 + 80 + 1120 = 1232
                    // plus the frame.
                    temp = form.Width - form.ClientRectangle.Width + (int)(32 * Common.UIManagement.DpiFactor);
                    temp += grid.RowHeadersWidth;
                    for (var index = 0; index < grid.Columns.Count; index++)
                    {
                        if (grid.Columns[index].Visible) temp += grid.Columns[index].Width;
                    }
                    form.Width = temp;
                }
            }
            // This does nothing on windows without the filters panel, because the placeholder
            // combo boxes keep empty names.
            AlignFilterControlsToGridColumns(form);
            form.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Renumbers the row headers by row position, so the numbers follow the current display
        /// order after a header click re-sorts the grid.
        /// </summary>
        private static void DisplayRogueEdits_HeaderColumnClicked(object sender, DataGridViewCellMouseEventArgs e)
        {
            var grid = (DataGridView)sender;
            foreach (DataGridViewRow row in grid.Rows)
            {
                row.HeaderCell.Value = (row.Index + 1).ToString();
            }
        }
        /// <summary>
        /// Any column resize, including the width changes made by the load handler, moves the
        /// filters to stay over their columns.
        /// </summary>
        private static void DisplayRogueEdits_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            AlignFilterControlsToGridColumns(((Control)sender).FindForm());
        }
        private static void DisplayRogueEdits_RowHeaderWidthChanged(object sender, EventArgs e)
        {
            AlignFilterControlsToGridColumns(((Control)sender).FindForm());
        }
        /// <summary>
        /// Places each filter combo box over the column it filters: Table, User or Application.
        /// Each offset is the row-header width plus the widths of the visible columns before that
        /// column.
        /// </summary>
        private static void AlignFilterControlsToGridColumns(Form form)
        {
            // These placeholders have empty names. They stand in for any combo box the form does
            // not have, so the name check below skips alignment on the schema and details windows.
            var cbxTable = new ComboBox();
            var cbxUser = new ComboBox();
            var cbxApp = new ComboBox();
            var grid = new DataGridView();
            foreach (Control control in form.Controls)
            {
                if (control is DataGridView) grid = (DataGridView)control;
                else if (control is Panel && control.Name == "filtersPanel")
                {
                    foreach (Control subControl in ((Panel)control).Controls)
                    {
                        if (subControl is ComboBox)
                        {
                            if (subControl.Name == "tableFilter") cbxTable = (ComboBox)subControl;
                            else if (subControl.Name == "userFilter") cbxUser = (ComboBox)subControl;
                            else if (subControl.Name == "appFilter") cbxApp = (ComboBox)subControl;
                        }
                    }
                }
            }
            if (cbxTable.Name.Length > 0 && cbxUser.Name.Length > 0 && cbxApp.Name.Length > 0)
            {
                // The table filter is placed directly after the row headers, at the left edge of
                // the first column.
                var tableOffset = grid.RowHeadersWidth;
                var userOffset = grid.RowHeadersWidth;
                int appOffset;
                int index;
                // This sums columns by Index, not DisplayIndex, and skips hidden ones. For
                // example, with visible columns of 80 and 260 before User and row headers of 80,
                // userOffset is 420.
                for (index = 0; index < grid.Columns["User"].Index; index++)
                {
                    if (grid.Columns[index].Visible) userOffset += grid.Columns[index].Width;
                }
                appOffset = grid.RowHeadersWidth;
                for (index = 0; index < grid.Columns["Application"].Index; index++)
                {
                    if (grid.Columns[index].Visible) appOffset += grid.Columns[index].Width;
                }
                cbxTable.Left = tableOffset;
                // Each width is two pixels wider than its column.
                cbxTable.Width = grid.Columns["Table"].Width + 2;
                cbxUser.Left = userOffset;
                cbxUser.Width = grid.Columns["User"].Width + 2;
                cbxApp.Left = appOffset;
                cbxApp.Width = grid.Columns["Application"].Width + 2;
            }
        }
        /// <summary>
        /// Opens the details window for the clicked row. The side that does not apply gets an empty
        /// dictionary, which makes DisplayDataEditDetails choose the insert or delete layout.
        /// </summary>
        private static void DisplayRogueEdits_CellClicked(object sender, DataGridViewCellEventArgs e)
        {
            // A header-row click comes with row index -1 and is ignored.
            if (e.RowIndex >= 0)
            {
                var grid = (DataGridView)sender;
                // Reads the bound entry rather than the cell text, so this works whatever the
                // current sort or filter.
                var record = (RogueDataEdit)grid.Rows[e.RowIndex].DataBoundItem;
                if (record.Action == "Insert") DisplayDataEditDetails(new Dictionary<string, string>(), record.AfterAction, record.Table, grid.FindForm());
                else if (record.Action == "Delete") DisplayDataEditDetails(record.BeforeAction, new Dictionary<string, string>(), record.Table, grid.FindForm());
                else if (record.Action == "Modify") DisplayDataEditDetails(record.BeforeAction, record.AfterAction, record.Table, grid.FindForm());
            }
        }
        /// <summary>
        /// Rebuilds the grid from the full list in form.Tag using whichever of the three filters
        /// are set. All filters apply together and start again from the complete data, not from the
        /// previous result.
        /// </summary>
        private static void Filter_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridView grid = null;
            var filterOnTable = false;
            var filterOnUser = false;
            var filterOnApp = false;
            var tableFilter = string.Empty;
            var userFilter = string.Empty;
            var appFilter = string.Empty;
            // Every filter's current text is read on each change, not just that of the combo box
            // that raised the event.
            var form = ((Control)sender).FindForm();
            foreach (Control control in form.Controls)
            {
                if (control is DataGridView) grid = (DataGridView)control;
                else if (control is Panel)
                {
                    foreach (Control subControl in ((Panel)control).Controls)
                    {
                        // A DropDownList combo box's Text is its selected item. The "All ..."
                        // entries leave their filter turned off.
                        if (subControl.Name == "tableFilter" && subControl.Text != "All Tables")
                        {
                            filterOnTable = true;
                            tableFilter = subControl.Text;
                        }
                        else if (subControl.Name == "userFilter" && subControl.Text != "All Users")
                        {
                            filterOnUser = true;
                            userFilter = subControl.Text;
                        }
                        else if (subControl.Name == "appFilter" && subControl.Text != "All Applications")
                        {
                            filterOnApp = true;
                            appFilter = subControl.Text;
                        }
                    }
                }
            }
            if (grid != null)
            {
                form.Cursor = Cursors.WaitCursor;
                var dataReference = (SortableBindingList<RogueDataEdit>)grid.FindForm().Tag;
                // The eight branches cover every on/off combination of the three filters. Each
                // filtered result is a new list, so form.Tag stays unchanged.
                if (!filterOnTable && !filterOnUser && !filterOnApp)
                {
                    grid.DataSource = dataReference;
                }
                else if (filterOnTable && !filterOnUser && !filterOnApp)
                {
                    grid.DataSource = new SortableBindingList<RogueDataEdit>(dataReference.Where(x => x.Table == tableFilter).ToList());
                }
                else if (!filterOnTable && filterOnUser && !filterOnApp)
                {
                    grid.DataSource = new SortableBindingList<RogueDataEdit>(dataReference.Where(x => x.User == userFilter).ToList());
                }
                else if (!filterOnTable && !filterOnUser && filterOnApp)
                {
                    grid.DataSource = new SortableBindingList<RogueDataEdit>(dataReference.Where(x => x.Application == appFilter).ToList());
                }
                else if (filterOnTable && filterOnUser && !filterOnApp)
                {
                    grid.DataSource = new SortableBindingList<RogueDataEdit>(dataReference.Where(x => x.Table == tableFilter && x.User == userFilter).ToList());
                }
                else if (filterOnTable && !filterOnUser && filterOnApp)
                {
                    grid.DataSource = new SortableBindingList<RogueDataEdit>(dataReference.Where(x => x.Table == tableFilter && x.Application == appFilter).ToList());
                }
                else if (!filterOnTable && filterOnUser && filterOnApp)
                {
                    grid.DataSource = new SortableBindingList<RogueDataEdit>(dataReference.Where(x => x.User == userFilter && x.Application == appFilter).ToList());
                }
                else if (filterOnTable && filterOnUser && filterOnApp)
                {
                    grid.DataSource = new SortableBindingList<RogueDataEdit>(dataReference.Where(x => x.Table == tableFilter && x.User == userFilter && x.Application == appFilter).ToList());
                }
                // Row numbers restart at 1 for the new data source.
                foreach (DataGridViewRow row in grid.Rows)
                {
                    row.HeaderCell.Value = (row.Index + 1).ToString();
                }
                form.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Shared by the list and details windows. With KeyPreview on, Escape closes the window
        /// from any control.
        /// </summary>
        private static void DisplayEdits_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) ((Form)sender).Close();
        }
        /// <summary>
        /// Enter opens details for the selected row, the same as a click.
        /// </summary>
        private static void DisplayRogueEdits_Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                var grid = (DataGridView)sender;
                // Full-row selection means one selected row corresponds to one edit. No selection,
                // or more than one, does nothing.
                if (grid.SelectedRows.Count == 1)
                {
                    var index = grid.SelectedRows[0].Index;
                    // Column -1 is passed because the click handler only uses the row index.
                    DisplayRogueEdits_CellClicked(grid, new DataGridViewCellEventArgs(-1, index));
                }
            }
        }
        #endregion
    }
}
