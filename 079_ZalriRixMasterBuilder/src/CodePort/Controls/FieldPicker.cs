/*
 * Shows a table tree on the left and the chosen table's fields on the right, and raises
 * FieldSelected with a field's name and its third-column value when a row is double-clicked or
 * Enter is pressed. Picking a table in tablePicker1 reloads the list from
 * DBFunctions.Dbs_Load_ListView, or from the list given to SetCalcFields for the "Calculated
 * Fields" entry. Callers must set the calculated fields and call PopulateTableList before any
 * table can be picked. The sort checkbox moves under the Fields label when the list gets too
 * narrow. Resizing, moving the splitter and picking a table all re-check that position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class FieldPicker : UserControl
    {
        /// <summary>
        /// Set by the Load handler; until then SetCheckBoxPosition does nothing, so resize events
        /// raised during construction move no controls.
        /// </summary>
        private bool hasControlLoaded = false;
        private string _primaryTable = string.Empty;
        private string _tableDescription = string.Empty;
        /// <summary>
        /// Rows shown when the "Calculated Fields" entry is picked; SetCalcFields replaces the
        /// whole list.
        /// </summary>
        private List<CalcField> _calcFields = new List<CalcField>();
        /// <summary>
        /// Display text of the last table loaded, kept so that unchecking the sort box can reload
        /// the list in its original order.
        /// </summary>
        private string lastTableSelected = string.Empty;
        /// <summary>
        /// Starts true to match the designer layout; SetCheckBoxPosition flips it so the list is
        /// shifted only once for each move of the checkbox.
        /// </summary>
        private bool isCheckBoxIsOnRight = true;

        public event FieldSelectedEventHandler FieldSelected;     // action fired when you select a field

        public bool IsUsedForInsert { get; set; }
        public bool ShowRunTimeCalcFields { get; set; }
        public bool IsUsedForReportFinder { get; set; }
        
        public FieldPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps each selected row's third column to its first; Dictionary.Add throws if two
        /// selected rows share the same third-column text.
        /// </summary>
        public Dictionary<string, string> SelectedFieldsDescription
        {
            get
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (ListViewItem item in lstFields.SelectedItems)
                {
                    fields.Add(item.SubItems[2].Text, item.SubItems[0].Text);
                }
                return fields;          
            }
        }

        public string SelectedFieldDescription
        {
            // Reads only the first selected row and throws if no row is selected.
            get { return lstFields.SelectedItems[0].SubItems[0].Text; }
        }
        
        public string SelectedTableDotField
        {
            get { return lstFields.SelectedItems[0].SubItems[2].Text; }
        }

        public string PrimaryTable
        {
            get { return _primaryTable; }
        }

        public string TableDescription
        {
            get { return _tableDescription; }
        }  

        private void FieldPicker_Load(object sender, EventArgs e)
        {
            lblFields.SendToBack();
            // At the designer width of 404 these minimums are 153 and 226 pixels, which leaves 25
            // pixels of slack for the 5-pixel splitter.
            splitContainer1.Panel1MinSize = (int)(splitContainer1.Width * 0.38);
            splitContainer1.Panel2MinSize = (int)(splitContainer1.Width * 0.56);
            hasControlLoaded = true;         
        }

        /// <summary>
        /// Set CalcFields list, should be set before populating tables
        /// </summary>
        /// <param name="calcFields"></param>
        public void SetCalcFields(List<Reporting.CalcField> calcFields)
        {
            // Keeps the caller's list rather than a copy, and it is only read the next time the
            // calculated-fields entry is loaded.
            _calcFields = calcFields;
        }

        private void PopulateFieldList(string tableText, string tableName)
        {
            int columnWidth = 0;

            // Saves the Name column's width so that it keeps this width after the reload below.
            if (lstFields.Columns.Count > 0)
            {
                columnWidth = lstFields.Columns[0].Width;
            }

            // Matches the entry's text after trimming, so padded tree text still selects the
            // calculated-field rows.
            if (tableText.Trim() == "Calculated Fields")
            {
                lblFields.Text = "Calculated Fields";
                AddCalcFieldsToListView();
            }
            else
            {
                // An empty name means the picker gave only a description, so the table name is
                // looked up from that text.
                if (tableName == string.Empty)
                {
                    tableName = DBFunctions.Dbs_GetTableNameFromDescription(tableText);
                }

                lblFields.Text = "Fields in " + tableText + " table";
                DBFunctions.Dbs_Load_ListView(tableName, lstFields, ShowRunTimeCalcFields);
            }

            if (lstFields.Columns.Count > 0)
            {
                lstFields.Columns[0].Width = columnWidth;
            }
            
            // Stores the text, not the name, because the next call passes it back in as tableText.
            lastTableSelected = tableText;
        }

        /// <summary>
        /// Add the calculated fields to the list view
        /// </summary>        
        private void AddCalcFieldsToListView()
        {
            lstFields.Items.Clear();
            foreach (CalcField field in _calcFields)
            {
                ListViewItem item = new ListViewItem(field.Name);
                item.SubItems.Add(field.Description);
                // The code goes in the third column, which is the value FieldSelected and
                // SelectedTableDotField report.
                item.SubItems.Add(field.Code);

                lstFields.Items.Add(item);
            }
        }

        private void lstFields_DoubleClick(object sender, EventArgs e)
        {
            // Nothing happens unless someone subscribes to FieldSelected and at least one row is
            // selected.
            if ((FieldSelected != null) && (lstFields.SelectedItems != null) && (lstFields.SelectedItems.Count > 0))
            {
                FieldSelected(sender, new FieldSelectedEventArgs(lstFields.SelectedItems[0].SubItems[0].Text, lstFields.SelectedItems[0].SubItems[2].Text));

                // Moves the selection to the next row so that repeated Enter presses add fields in
                // order; for example, with 10 rows, index 3 moves to 4, and index 9, the last row,
                // stays put.
                int index = lstFields.SelectedIndices[0];

                if (index < lstFields.Items.Count - 1)
                {
                    lstFields.Items[index].Selected = false;
                    index++;
                    lstFields.Items[index].Selected = true;
                    lstFields.Items[index].EnsureVisible();
                }
            }
        }

        private void tablePicker1_TableSelected(object sender, TableSelectedEventArgs e)
        {
            // The event's own name and text are passed in, so the list loads before the stored
            // primary table changes.
            PopulateFieldList(e.TableText, e.TableName);
            _primaryTable = e.TableName;
            _tableDescription = e.TableText;
            SetCheckBoxPosition();
        }

        /// <summary>
        /// Populate the table list with tables joined to the primary table
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="primaryTable"></param>
        public void PopulateTableList(Connection connection, string primaryTable, bool getFirstLevelOnly = false, List<string> emailMessageTableList = null)
        {
            // Passes everything straight to the tree; the optional arguments keep the tree's
            // defaults.
            this.tablePicker1.PopulateTableList(connection, primaryTable, getFirstLevelOnly, emailMessageTableList);
        }

        private void lstFields_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            if (keyCode == (int)Keys.Return)
            {
                // Enter adds the field rather than triggering a build
                lstFields_DoubleClick(lstFields, eventArgs);
            }
        }

        private void tablePicker1_InvalidTableSelected(object sender, InvalidTableSelectedEventArgs e)
        {
            // Each column's ListView is lstFields itself, so every pass clears the same rows, and
            // with no columns nothing is cleared.
            for (int i = 0; i < lstFields.Columns.Count; i++)
            {
                lstFields.Columns[i].ListView.Items.Clear();
            }
            lblFields.Text = "Fields";
        }

        private void tablePicker1_ListAllCheckChanged(object sender, ListAllCheckChangedEventArgs e)
        {
            // Picks the stored primary table again after the tree's list-all option changes, but
            // only once a table has been picked.
            if (_primaryTable.Length > 0)
            {
                this.tablePicker1.SetDefaultTable(_primaryTable);
            }
        }

        public void ResetLayoutAfterFrmFrmLodEvent()
        {
            // Puts the tree's top edge one pixel above the list and makes it fill to the bottom;
            // for example, list top 24 and height 281 give tree top 23 and height 256, and the
            // list gets the same height.
            this.tablePicker1.treeTables.Top = this.lstFields.Top - 1;
            this.tablePicker1.treeTables.Width = this.tablePicker1.Width;
            this.tablePicker1.treeTables.Height = this.Height - this.tablePicker1.treeTables.Top - 2;

            this.lstFields.Height = this.tablePicker1.treeTables.Height;
            
        }

        /// <summary>
        /// To check if the checkbox is on the right or under the Fields label
        /// 
        /// if under the Fields label, we make sure the checkbox is under the Fields label and align 
        /// to the left of the listview 
        /// 
        /// if on the right, we make sure the checkbox is under the header and also align to the right
        /// </summary>
        public void SetCheckBoxPosition()
        {
            // Skips everything until this control's Load has run and the parent form's HasLoaded
            // is true; the parent must be a VbxForm or the cast throws.
            if (hasControlLoaded)
            {
                if (!((VbxForm)ParentForm).HasLoaded)
                    return;

            // With the designer sizes (label left -1, label width 34, checkbox width 117) the
            // threshold is 160, so a list narrower than that gets the checkbox moved below the
            // label.
            if (lstFields.Width < lblFields.Left + lblFields.Width + chkFieldsByName.Width + 10)
            {
                if (isCheckBoxIsOnRight)
                {
                    chkFieldsByName.Top = lblFields.Top + chkFieldsByName.Height;
                    chkFieldsByName.Left = lstFields.Left;
                    chkFieldsByName.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                    // Moves the list down by the checkbox height plus 2 (19 pixels for a 17-pixel
                    // box) and shortens it by the same amount, so its bottom edge stays where it
                    // was.
                    lstFields.Top = lstFields.Top + chkFieldsByName.Height + 2;
                    lstFields.Height = lstFields.Height - chkFieldsByName.Height - 2; ;

                    isCheckBoxIsOnRight = false;
                }
            }
            else
            {
                if (!isCheckBoxIsOnRight)
                {
                    chkFieldsByName.Top = lblFields.Top -1;
                    chkFieldsByName.Left = lstFields.Right - chkFieldsByName.Width + 6;
                    chkFieldsByName.Anchor = AnchorStyles.Top | AnchorStyles.Right;

                    // Gives back the same 19 pixels taken when the checkbox moved down.
                    lstFields.Top = lstFields.Top - chkFieldsByName.Height - 2;
                    lstFields.Height = lstFields.Height + chkFieldsByName.Height + 2;

                    isCheckBoxIsOnRight = true;
                }

            }

            // Runs only while both load checks pass, so the tree lays out its own checkbox in step
            // with this one.
            tablePicker1.SetCheckBoxPosition();
            }
        }

        private void chkFieldsByName_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFieldsByName.Checked)
            {
                lstFields.Sorting = SortOrder.Ascending;
                lstFields.Sort();
            }
            else
            {
                // Setting Sorting to None leaves the rows in sorted order, so the last table is
                // reloaded to get back its original order.
                lstFields.Sorting = SortOrder.None;
                PopulateFieldList(lastTableSelected, _primaryTable);
            }
            // Runs in both cases, after the rows change.
            FormManager.Frm_Set_Fcs(lstFields);
        }

        private void FieldPicker_Resize(object sender, EventArgs e)
        {
            // A resize changes the list's width, so the threshold in SetCheckBoxPosition is
            // checked again.
            SetCheckBoxPosition();
        }

        public void CheckListFieldsByName()
        {
            // Raises CheckedChanged and sorts the list only if the box was unchecked; if it is
            // already checked, nothing happens.
            chkFieldsByName.Checked = true;
        }

        public bool IsListFieldsByNameChecked()
        {
            return chkFieldsByName.Checked;
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Moving the splitter changes Panel2's width and therefore the list's width.
            SetCheckBoxPosition();
        }
    }
}
