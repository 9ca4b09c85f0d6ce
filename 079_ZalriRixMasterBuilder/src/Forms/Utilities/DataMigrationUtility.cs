/*
 * Lets a user resolve data problems recorded during a data migration: duplicate records, records
 * missing required field values, and fields holding invalid non-blank entries. On Load,
 * GetFixableErros parses a log file in the data folder into FixableError objects and fills the
 * table combo with table descriptions. On Shown, GetNumberOfErrors re-checks every logged issue
 * against the live database, and tables or errors that no longer apply are dropped. Choosing a
 * table rebuilds the three tab lists from _fixableErrors filtered by _currentTable. The buttons
 * then delete, renumber or update records, and RemoveErrorsFromList takes resolved errors out by
 * GUID, deleting the log once no table is left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    /// <summary>
    /// The fields below are shared across the event handlers. _currentTable is set each time the
    /// table combo changes, and the display routines, query builders and action buttons all read
    /// it, so a table must be selected before any list or button can act.
    /// </summary>
    public class DataMigrationUtility : VbxForm
    {
        #region Declarations

        /// <summary>
        /// Stored as an int in FixableError.ErrorType. GetFixableErros maps the log codes A, B and
        /// C to 1, 2 and 3. A line with any other code keeps ErrorType 0, which matches none of
        /// these values, so that error is never listed on any tab.
        /// </summary>
        private enum FixableErrorType
        {
            DuplicateRecord = 1,
            MissingRequiredField = 2,
            InvalidEntry = 3
        }

        /// <summary>
        /// GetFieldDataType produces only String, Numeric, Date or Memo. A FixableError key type
        /// stays Undefined (0) until it is assigned. BuildWhereClauseForField emits no condition
        /// for Undefined, Memo or Other, so such columns never narrow a query.
        /// </summary>
        private enum ColumDataType
        {
            Undefined = 0,
            String = 1,
            Numeric = 2,
            Date = 3,
            Memo = 4,
            Other = 5
        }

        /// <summary>
        /// Running totals for the session. Only _errorsFixed is written back to txtTotalErrorsFixed
        /// after each action.
        /// </summary>
        private int _duplicatesRemoved;
        private int _missingFieldsAdded;
        private int _errorsFixed;
        /// <summary>
        /// Passed by ref to every FormManager text and key helper for the editing boxes. It is
        /// reset to 0 after a batch of updates, and the drill-down handlers save and restore it
        /// around their re-query.
        /// </summary>
        private int _ChangesMissingField;
        /// <summary>
        /// Master list of outstanding issues. Each display routine filters it by _currentTable and
        /// ErrorType, and entries are removed by ErrorGUID once resolved, so a removed error no
        /// longer appears after the next refresh.
        /// </summary>
        private List<FixableError> _fixableErrors = new List<FixableError>();
        /// <summary>
        /// Rebuilt for each table in DisplayDuplicateRecords, with one entry per table column in
        /// field-list order. OrdinalPosition starts at 0 and equals the duplicate list view's
        /// column index, which is what the sort handler, the removal where clause and the
        /// similarity check rely on.
        /// </summary>
        private List<DuplicateRecordColum> _duplicateRecordColumns = new List<DuplicateRecordColum>();
        /// <summary>
        /// Keyed by the description shown in the combo, with the real table name as the value.
        /// Descriptions must be distinct, because Dictionary.Add throws on a repeated key during
        /// Load.
        /// </summary>
        private Dictionary<string, string> _tableNameDescription = new Dictionary<string, string>();
        private string _currentTable = string.Empty;
        /// <summary>
        /// Taken from KeyFieldName1 of the first duplicate error for the table. Duplicate removal
        /// compares this against each column's qualified name to find which column is the key.
        /// </summary>
        private string _currentTableKeyFieldName = string.Empty;
        private string _currentDuplicateRecord = string.Empty;
        /// <summary>
        /// Text of the first column of the selected duplicate row. The drill-down button hands it
        /// to GlobalConstants.DlgDrl.
        /// </summary>
        private string _currentDuplicateKeyValue = string.Empty;
        /// <summary>
        /// Key value and error GUID of the row selected on the missing-field tab. The drill-down
        /// button uses them to open the record and to write the re-read value back into the
        /// matching row.
        /// </summary>
        private string _currentRequiredKeyValue = string.Empty;
        private string _currentRequiredErrorGUID = string.Empty;
        /// <summary>
        /// Holds label3's designer text, captured in Shown. Each table change restores it before
        /// any table-specific instructions replace it.
        /// </summary>
        private string duplicateRemovalInstructions = string.Empty;
        /// <summary>
        /// Key value and error GUID of the row selected on the invalid-entry tab. Column 5 of that
        /// list holds the GUID.
        /// </summary>
        private string _currentInvalidEntryKeyValue = string.Empty;
        private string _currentInvalidEntryErrorGUID = string.Empty;       
        /// <summary>
        /// Records the combo index after each table change.
        /// </summary>
        private int lastTableSelectedIndex;
        /// <summary>
        /// Set when an inline cell editor starts. The bulk-entry Enter handlers check it to send
        /// focus back to the list instead of starting an edit in the bulk box.
        /// </summary>
        private bool subItemClicked;
        /// <summary>
        /// Set only while the code checks every vndprc row itself. lstDuplicateRecords_ItemCheck
        /// reverts user check changes for that table unless this flag is true.
        /// </summary>
        private bool selectingVendorPriceTable;

        #endregion

        #region Constructors / Destructors

        public DataMigrationUtility()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Reads the migration log and lists one combo entry per distinct table, using the table's
        /// description. If the log yields no errors, it returns before the combo is filled, and
        /// Shown then reports that there is nothing to resolve.
        /// </summary>
        private void DataMigrationUtility_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod(ref _ChangesMissingField, "mscfld", this);
            Cursor.Current = Cursors.WaitCursor;

            _fixableErrors = GetFixableErros();
            if (_fixableErrors.Count == 0)
            {
                return;
            }

            // Distinct is required so each table is described and added only once, even when it
            // has many logged errors.
            IEnumerable<string> distinctTables = _fixableErrors.Select(x => x.TableName).Distinct();
            string tableDescription;
            foreach (string tableName in distinctTables)
            {
                tableDescription = DBFunctions.GetTableDescription(tableName);
                _tableNameDescription.Add(tableDescription, tableName);
            }
            foreach (KeyValuePair<string, string> keyValue in _tableNameDescription)
            {
                cmbErrorInTable.Items.Add(keyValue.Key);
            }

            // The designer defines four columns on this list. This zero-width fifth column (index
            // 4) receives the hidden error GUID that DisplayMissingFields appends to each row.
            lstMissingRequiredFields.Columns.Add("", 0);
            
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs after Load. It re-counts the logged issues against the database, drops tables and
        /// errors that no longer apply, and selects the first remaining table. That selection
        /// raises SelectedIndexChanged, which fills the tabs.
        /// </summary>
        private void DataMigrationUtility_Shown(object sender, EventArgs e)
        {
            bool nothingToFix = false;
            // label3 still shows its designer text here, before any table has been selected, so
            // this saves the generic instructions for later restores.
            duplicateRemovalInstructions = label3.Text;

            List<string> lookFor420Error = new List<string>();
            List<string> fixableErrorsFixed = new List<string>();

            // Exit if there are not any fixable errors
            if (_fixableErrors.Count == 0)
            {
                nothingToFix = true;
            }
            else 
            {
                Cursor.Current = Cursors.WaitCursor;
                // Returns how many logged issues still exist. It also returns, through out
                // parameters, the table names that still have at least one live issue and the
                // GUIDs of issues that are already resolved in the data.
                int numberErrors = GetNumberOfErrors(out lookFor420Error, out fixableErrorsFixed);
                if (numberErrors == 0)
                {
                    nothingToFix = true;
                }
                txtTotalFixableErrors.Text = numberErrors.ToString();
                Cursor.Current = Cursors.Default;
            }

            if (nothingToFix)
            {
                MBMessageBox.mbMsgBox("There are not any migration issues that this utility can handle.");

                // Delete the log file
                DeleteErrorLog();

                Close();
            }
            string tableName;
            string description;
            // Combo items are descriptions, and TryGetValue puts the table name into the local
            // named description. Any table with no live issue is removed from both the combo and
            // the dictionary. For example, with items A, B and C where B has none, B is removed
            // when i is 1, i drops back to 0 and then increments to 1, which now points at C, so
            // no item is skipped.
            for (int i = 0; i < cmbErrorInTable.Items.Count; i++)
            {
                tableName = cmbErrorInTable.Items[i].ToString();

                description = string.Empty;
                if (_tableNameDescription.TryGetValue(tableName, out description))
                {
                    if (!lookFor420Error.Contains(description))
                    {
                        cmbErrorInTable.Items.RemoveAt(i);
                        _tableNameDescription.Remove(tableName);
                        i--;
                    }
                }
            }

            FixableError errorFixed;
            // ErrorGUID values come from Guid.NewGuid, so SingleOrDefault finds at most one match.
            // Removing resolved errors here keeps them off every tab.
            foreach (string fixableGUID in fixableErrorsFixed)
            {
                errorFixed = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == fixableGUID);
                if (errorFixed != null)
                {
                    _fixableErrors.Remove(errorFixed);
                }
            }

            // Intialize total number of errors fixed
            txtTotalErrorsFixed.Text = "0";

            // Select the first error in the list and display the information
            if (cmbErrorInTable.Items.Count > 0) 
            {
                // Setting SelectedIndex raises cmbErrorInTable_SelectedIndexChanged, which
                // resolves _currentTable and fills all three lists.
                cmbErrorInTable.SelectedIndex = 0;
            }
        }

        private void DataMigrationUtility_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        /// <summary>
        /// Clears the duplicate list and restores the default instructions, then resolves the
        /// chosen description to _currentTable and rebuilds all three tab lists. It then picks the
        /// tab to show and sets up the duplicate buttons and instructions for the specific table.
        /// </summary>
        private void cmbErrorInTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstDuplicateRecords.Items.Clear();
            lstDuplicateRecords.Columns.Clear();
            _currentTable = string.Empty;
            _currentTableKeyFieldName = string.Empty;
            label3.Text = duplicateRemovalInstructions;

            if (cmbErrorInTable.Text.Length > 0)
            {
                string description = cmbErrorInTable.Text;
                // If the description is not in the dictionary, TryGetValue writes null to
                // _currentTable. In that case the display filters match no error.
                _tableNameDescription.TryGetValue(description, out _currentTable);

                int numberDuplicates = 0;
                // DisplayDuplicateRecords resolves _currentTable again itself. It reports how many
                // duplicate errors still returned at least one row.
                DisplayDuplicateRecords(out numberDuplicates);
                DisplayMissingFields();
                DisplayInvalidEntries();
                int recordsWithMissingFields = lstMissingRequiredFields.Items.Count;
                int invalidEntries = lstInvalidEntries.Items.Count;

                // When there are both duplicates and missing fields, the duplicates tab opens.
                // With no duplicates, the missing-field tab opens if it has rows, otherwise the
                // invalid-entry tab. When duplicates exist but no missing fields, the choice
                // depends on the invalid-entry count.
                if (numberDuplicates > 0 && recordsWithMissingFields > 0)
                {
                    tabControl1.SelectedIndex = 0;
                }
                else if (numberDuplicates == 0)
                {
                    if (recordsWithMissingFields > 0)
                    {
                        tabControl1.SelectedIndex = 1;
                    }
                    else
                    {
                        tabControl1.SelectedIndex = 2;
                    }
                }
                else if (invalidEntries > 0)
                {
                    tabControl1.SelectedIndex = 4;
                }
                else
                {
                    tabControl1.SelectedIndex = 0;
                }

                btnDuplicateRemoved.Text = "Remove Duplicates";

                // jobcst, pricrd and prichk also offer renumbering of a duplicate. vndprc handles
                // every duplicate at once by renumbering price lines. Every other table offers
                // deletion only.
                switch (_currentTable)
                {
                    case "jobcst":
                    case "pricrd":
                    case "prichk":
                        btnAssignNewRecord.Visible = true;
                        label3.Text = "Select a duplicate record from a pair to remove. Before removing duplicate records, verify the downstream consequences. "
                            + "If both records in the pair are legitmate, then select the record to renumber and click on Assign New Record button.";
                        break;

                    // The "Remove Duplicates" button is used to update the vendor price records to remove the duplicates.
                    case "vndprc":
                        // For vndprc, every duplicate row is checked by code with
                        // selectingVendorPriceTable raised, so ItemCheck accepts the change. After
                        // the flag is cleared, the user cannot change these checks, and the button
                        // always processes the full set.
                        if (numberDuplicates > 0)
                        {
                            btnDuplicateRemoved.Text = "Update Line#";
                            label3.Text = "Click Update Line# to handle all the duplicate records in the Vendor Part Prices table.";
                            selectingVendorPriceTable = true;
                            foreach (ListViewItem item in lstDuplicateRecords.Items)
                            {
                                item.Checked = true;
                            }
                            selectingVendorPriceTable = false;
                            btnDuplicateRemoved.Enabled = true;
                        }
                        btnAssignNewRecord.Visible = false;
                        break;

                    default:
                        label3.Text = "Select a duplicate record from a pair to remove. Before removing duplicate records, verify the downstream consequences. "
                            + "If both records in the pair are legitmate, contact support or your consultant to reassign the record.";
                        btnAssignNewRecord.Visible = false;
                        break;
                }
            }

            // Call ResizeInstructions because label3's text, and therefore its wrapped height, may
            // have changed.
            lastTableSelectedIndex = cmbErrorInTable.SelectedIndex;
            ResizeInstructions();
        }

        /// <summary>
        /// Has two modes. For ordinary tables, each checked row is deleted by a query matching
        /// every column of that exact row. For vndprc, the checked records' price lines are
        /// renumbered in place and nothing is deleted. Resolved error GUIDs are then removed from
        /// the master list.
        /// </summary>
        private void btnDuplicateRemoved_Click(object sender, System.EventArgs e)
        {
            // The similarity check is skipped for vndprc, because rows there are renumbered rather
            // than deleted.
            if (_currentTable != "vndprc" && !IsValidDuplicateRecordRemoval())
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            List<string> fixableErrorsToRemove = new List<string>();
            if (_currentTable != "vndprc")
            {
                // Builds a where clause from every displayed column, so that only the chosen copy
                // of a pair matches. The key value comes from item.Text (column 0), and each other
                // column takes the next sub-item, so the pairing assumes the key is the first
                // field in the table's field list. Memo columns and empty string or date values
                // add no condition.
                foreach (ListViewItem item in lstDuplicateRecords.CheckedItems)
                {
                    string query = "Select " + _currentTableKeyFieldName + " from " + _currentTable + " Where ";
                    string whereClause = string.Empty;
                    int columnIndex = 0;

                    foreach (DuplicateRecordColum duplicateRecord in _duplicateRecordColumns)
                    {
                        string columnValue = string.Empty;
                        if (duplicateRecord.FieldName == _currentTable + "." + _currentTableKeyFieldName)
                        {
                            columnValue = item.Text;
                            whereClause = whereClause + BuildWhereClauseForField(columnValue, duplicateRecord.FieldName, duplicateRecord.FieldType, duplicateRecord.FieldLength, true);
                        }
                        else
                        {
                            columnIndex++;
                            columnValue = item.SubItems[columnIndex].Text;
                            whereClause = whereClause + BuildWhereClauseForField(item.SubItems[columnIndex].Text, duplicateRecord.FieldName, duplicateRecord.FieldType, duplicateRecord.FieldLength, false);
                        }
                    }
                    query = query + whereClause;

                    // The select query identifying the single row is passed along with the table
                    // to the delete helper.
                    DBQueryFunctions.Dbs_Qry_Delete_Record(GlobalConstants.DtaPth, _currentTable, query);

                    _duplicatesRemoved += 1;
                    _errorsFixed += 1;
                    // The last sub-item of every duplicate row is the hidden error GUID appended
                    // by DisplayDuplicateRecords.
                    fixableErrorsToRemove.Add(item.SubItems[item.SubItems.Count - 1].Text);
                }
            }
            else
            {
                // List to hold the unique row number
                List<decimal> uniqueRecordNumbers = new List<decimal>();

                // Collects each distinct record number once, because several checked rows can
                // belong to the same record and GetVendorPriceRecords processes whole records.
                foreach (ListViewItem item in lstDuplicateRecords.CheckedItems)
                {
                    decimal recordNumber = MBString.Str_Num_Val(item.Text);
                    if (!uniqueRecordNumbers.Contains(recordNumber))
                    {
                        uniqueRecordNumbers.Add(recordNumber);
                    }
                    fixableErrorsToRemove.Add(item.SubItems[item.SubItems.Count - 1].Text);
                }
                // Each duplicate is a pair of rows, so the checked count is halved. For example, 6
                // checked rows add 3 to each total, and 5 rows would add 2 because of integer
                // division.
                _duplicatesRemoved += (lstDuplicateRecords.CheckedItems.Count / 2);
                _errorsFixed += (lstDuplicateRecords.CheckedItems.Count / 2);

                // Returns one entry for every price line of the listed records, carrying a new
                // line number and, where needed, a new preference.
                List<VendorPriceFix> priceChanges = GetVendorPriceRecords(uniqueRecordNumbers);

                foreach (VendorPriceFix fix in priceChanges)
                {
                    // Identifies one price line by record number, original preference, vendor and
                    // price. It adds the last-update date as a #-delimited date literal only when
                    // one was read.
                    string query = "Select recnum from vndprc Where recnum = " + fix.RecordNumber.ToString() + " And vndprf = " + fix.OriginalPreference.ToString() +
                        " And vndnum = " + fix.Vendor + " And vndprc = " + fix.Price;
                    if (fix.LastUpdate.Length > 0)
                    {
                        query = query + " And lstupd = #" + fix.LastUpdate + "#";
                    }

                    // When the preference is unchanged, only linnum is written. Otherwise linnum
                    // and vndprf are written together, with the values comma-joined in the same
                    // order as the field names.
                    if (fix.OriginalPreference == fix.NewPreference)
                    {
                        DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, query, "linnum", fix.LineNumber.ToString());
                    }
                    else
                    {
                        DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, query, "linnum,vndprf", fix.LineNumber.ToString() + "," + fix.NewPreference.ToString());
                    }
                }
            }

            foreach (ListViewItem item in lstDuplicateRecords.CheckedItems)
            {
                lstDuplicateRecords.Items.Remove(item);
            }

            // This may remove the table from the combo and reselect another, which refreshes all
            // lists, or it may delete the log once nothing remains.
            RemoveErrorsFromList(fixableErrorsToRemove);

            txtTotalErrorsFixed.Text = _errorsFixed.ToString();

            // The vndprc branch relabels the button, so the default caption is restored here. The
            // buttons stay disabled until rows are checked again.
            btnDuplicateRemoved.Text = "Remove Duplicates";
            btnDuplicateRemoved.Enabled = false;
            btnDuplicateRecordDrill.Enabled = false;
            btnAssignNewRecord.Enabled = false;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Gives each checked duplicate row a new recnum so that both copies can remain.
        /// Dbs_Lst_Rcd is called again for every row, so a later row sees the number assigned to an
        /// earlier one. For example, if 120 is returned, the first row gets 121, and on the next
        /// pass the call can return 121, giving 122.
        /// </summary>
        private void btnAssignNewRecord_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            List<string> fixableErrorsToRemove = new List<string>();
            int lastRecord;
            decimal maximumRecordNumber;
            int index;
            foreach (ListViewItem item in lstDuplicateRecords.CheckedItems)
            {
                lastRecord = 0;
                maximumRecordNumber = DBFunctions.Dbs_Lst_Rcd(GlobalConstants.DtaPth, _currentTable, string.Empty, ref lastRecord);
                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, _currentTable, "recnum", (maximumRecordNumber + 1).ToString(), item.Text, "recnum");

                _duplicatesRemoved += 1;
                _errorsFixed += 1;
                fixableErrorsToRemove.Add(item.SubItems[item.SubItems.Count - 1].Text);
            }

            // Remove items outside the "foreach" statement 
            for (index = 0; index < lstDuplicateRecords.Items.Count; index++)
            {
                if (lstDuplicateRecords.Items[index].Checked)
                {
                    lstDuplicateRecords.Items[index].Remove();
                    index--;
                }
            }

            RemoveErrorsFromList(fixableErrorsToRemove);

            txtTotalErrorsFixed.Text = _errorsFixed.ToString();
            btnDuplicateRemoved.Enabled = false;
            btnDuplicateRecordDrill.Enabled = false;
            btnAssignNewRecord.Enabled = false;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Only a real selection updates the drill key. Clearing the selection leaves the last key
        /// and the enabled drill button as they were.
        /// </summary>
        private void lstDuplicateRecords_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstDuplicateRecords.SelectedItems.Count > 0)
            {
                btnDuplicateRecordDrill.Enabled = true;
                _currentDuplicateKeyValue = lstDuplicateRecords.SelectedItems[0].Text;
            }
        }

        private void lstDuplicateRecords_DoubleClick(System.Object sender, System.EventArgs e)
        {
            btnDuplicateRecordDrill_Click(btnDuplicateRecordDrill, e);
        }

        /// <summary>
        /// Publishes the key through GlobalConstants.DlgDrl, then opens the current table's screen,
        /// which reads it.
        /// </summary>
        private void btnDuplicateRecordDrill_Click(object sender, EventArgs e)
        {
            GlobalConstants.DlgDrl = _currentDuplicateKeyValue;
            FormManager.Frm_Shw_Tbl(_currentTable);
        }

        /// <summary>
        /// For vndprc, any user change is cancelled by restoring the current state, unless the code
        /// itself is checking rows. For other tables, checking enables both action buttons.
        /// ItemCheck fires before the state changes, so while unchecking, CheckedItems still
        /// includes the item. With two rows checked and one being unchecked, the count is 2 and the
        /// buttons stay enabled.
        /// </summary>
        private void lstDuplicateRecords_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (_currentTable == "vndprc" && !selectingVendorPriceTable)
            {
                e.NewValue = e.CurrentValue;
            }
            else
            {
                if (e.NewValue == CheckState.Checked)
                {
                    btnDuplicateRemoved.Enabled = true;
                    btnAssignNewRecord.Enabled = true;
                }
                else
                {
                    btnDuplicateRemoved.Enabled = lstDuplicateRecords.CheckedItems.Count > 1;
                    btnAssignNewRecord.Enabled = btnDuplicateRemoved.Enabled;
                }
            }
        }

        /// <summary>
        /// Sorts by the clicked column, looking up the column's type by ordinal so dates and
        /// numbers compare by value. The hidden GUID column has no metadata entry, so clicking it
        /// leaves the order unchanged.
        /// </summary>
        private void lstDuplicateRecords_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            bool isNumberic = false;
            bool isDate = false;

            DuplicateRecordColum duplicateRecord = _duplicateRecordColumns.SingleOrDefault(x => x.OrdinalPosition == e.Column);

            if (duplicateRecord != null)
            {
                if (duplicateRecord.FieldType == (int)ColumDataType.Date)
                {
                    isDate = true;
                }
                if (duplicateRecord.FieldType == (int)ColumDataType.Numeric)
                {
                    isNumberic = true;
                }
                lstDuplicateRecords.ListViewItemSorter = new ListViewItemComparer(e.Column, isDate, isNumberic);
            }
        }

        /// <summary>
        /// Works in two passes. The first pass validates every checked row and aborts the whole
        /// batch, before any write, if a value is blank or if a new key value already exists. The
        /// second pass writes each value to its record. Only rows whose update succeeded are
        /// removed from the list and from _fixableErrors.
        /// </summary>
        private void btnAddMissingField_Click(object sender, EventArgs e)
        {
            StatusBar1.Items[0].Text = string.Empty;
            string fieldData;
            FixableError reqFixableError;

            // Add missing fields
            foreach (ListViewItem item in lstMissingRequiredFields.CheckedItems)
            {
                // Sub-item 2 is the Added Missing Data cell, filled by the inline editor or by Add
                // to List.
                fieldData = item.SubItems[2].Text;

                if (fieldData.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to add missing field data. The data for Record " + item.Text + " has not been entered.");
                    return;
                }

                // If trying to add a missing description, verify description is unique
                string errorGuid = item.SubItems[4].Text;
                reqFixableError = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == errorGuid);
                if (reqFixableError != null)
                {
                    // When the field being filled is the table's first key field, Dbs_Rcd_Ext is
                    // consulted. A result of -1 is treated as the value already being in use, so
                    // the batch stops.
                    if (reqFixableError.MissingDataOrInvalidEntryFieldName.ToLower() == reqFixableError.KeyFieldName1)
                    {
                        if (CBFunctions.Dbs_Rcd_Ext(GlobalConstants.DtaPth, _currentTable,
                            fieldData, reqFixableError.MissingDataOrInvalidEntryFieldName) == -1)
                        {
                            MBMessageBox.mbMsgBox("Unable to add missing field data. The added data for Record " + fieldData + " already exists.");
                            return;
                        }
                    }
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            List<string> foundQualifiedFieldsToUpdatedGUID = new List<string>();
            bool isPeriodChanged = false;
            DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
            FixableError fixableError;
            string query;
            foreach (ListViewItem item in lstMissingRequiredFields.CheckedItems)
            {
                string errorGuid = item.SubItems[4].Text;
                fixableError = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == errorGuid);

                if (fixableError != null)
                {
                    // The query selects the missing field from the one record matched by the
                    // error's key fields. The update helper writes the entered value into that
                    // field, and a positive result counts as success.
                    query = GetQueryForFixableError(fixableError);
                    if (DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, query,
                        fixableError.MissingDataOrInvalidEntryFieldName, item.SubItems[2].Text) > 0)
                    {
                        // Determine if the account or subaccount has been changed, display for the user to recalculate the balance 
                        // ...on the Period and Fiscal Year Management screen
                        DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.MissingDataOrInvalidEntryFieldName, ref fieldInfo);
                        // If the field is related to a ledger account or subaccount, a reminder
                        // about recalculating balances is shown after the batch finishes.
                        if (fieldInfo.RelFld == "lgract.recnum" || fieldInfo.RelFld == "lgrsub.recnum")
                        {
                            isPeriodChanged = true;
                        }
                        _missingFieldsAdded += 1;
                        _errorsFixed += 1;
                        foundQualifiedFieldsToUpdatedGUID.Add(errorGuid);
                    }
                }

            }

            string itemErrorGUID;

            // Rows whose update did not succeed stay in the list and stay checked, so the user can
            // correct them and try again.
            foreach (ListViewItem item in lstMissingRequiredFields.CheckedItems)
            {
                itemErrorGUID = item.SubItems[4].Text;
                if (foundQualifiedFieldsToUpdatedGUID.Contains(itemErrorGUID))
                {
                    // The missing field was added to the record so remove from the list
                    lstMissingRequiredFields.Items.Remove(item);
                }
            }

            RemoveErrorsFromList(foundQualifiedFieldsToUpdatedGUID);

            txtTotalErrorsFixed.Text = _errorsFixed.ToString();
            
            btnAddMissingField.Enabled = false;
            btnMissingFieldDrill.Enabled = false;
            _ChangesMissingField = 0;

            Cursor.Current = Cursors.Default;

            if (isPeriodChanged)
            {
                MBMessageBox.mbMsgBox("Reminder: Since you have added a related account or subaccount, you may have to Recalculate Balances on screen 1-6 Period and Fiscal Year Management.");
            }
        }

        /// <summary>
        /// Only column 2, the value cell, is editable. It relies on txtMissingField.DataField
        /// having been set by the selection handler. When the field has a related field, a lookup
        /// button is placed flush to the editor's right edge at the editor's height, and the bulk
        /// lookup button is shown too.
        /// </summary>
        private void lstMissingRequiredFields_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (e.SubItem == 2)
            {
                DataFunctions.FldPrp prpInfo = new DataFunctions.FldPrp();
                DBFunctions.Dbs_Get_Prp(txtMissingField.DataField, ref prpInfo);
                bool isLookUpButtonVisible = prpInfo.RelFld.Length > 0;

                subItemClicked = true;
                lstMissingRequiredFields.StartEditing(txtMissingField, e.Item, e.SubItem, btnLookUp, isLookUpButtonVisible);

                if (isLookUpButtonVisible)
                {
                    btnLookUp.Visible = true;
                    btnBulkLookUp.Visible = true;
                    int left = txtMissingField.Left + txtMissingField.Width;
                    int top = txtMissingField.Top;
                    int width = btnLookUp.Width;
                    int height = txtMissingField.Height;
                    btnLookUp.SetBounds(left, top, width, height);
                }
                else
                {
                    btnLookUp.Visible = false;
                    btnBulkLookUp.Visible = false;
                }
            }
            else
            {
                btnLookUp.Visible = false;
            }
        }

        /// <summary>
        /// The Focused test means only user selections run this, not changes made while rows are
        /// being refilled. It points both entry boxes at the selected error's field and shows the
        /// bulk lookup for related fields. It also pushes the record's parent keys into globals so
        /// lookups can filter by them.
        /// </summary>
        private void lstMissingRequiredFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstMissingRequiredFields.Focused && lstMissingRequiredFields.SelectedItems.Count > 0)
            {
                btnMissingFieldDrill.Enabled = true;
                _currentRequiredKeyValue = lstMissingRequiredFields.SelectedItems[0].Text;
                _currentRequiredErrorGUID = lstMissingRequiredFields.SelectedItems[0].SubItems[4].Text;

                FixableError reqFixableError = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == _currentRequiredErrorGUID);

                txtMissingField.DataField = _currentTable + "." + reqFixableError.MissingDataOrInvalidEntryFieldName;
                txtBulkEntry.DataField = txtMissingField.DataField;
                txtBulkEntry.Enabled = true;

                DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
                DBFunctions.Dbs_Get_Prp(txtMissingField.DataField, ref fieldInfo);
                bool isVisibleBulkLookUp = fieldInfo.RelFld.Length > 0;
                btnBulkLookUp.Visible = isVisibleBulkLookUp;

                SetCompoundKeyGlobalConstant(reqFixableError);
            }
            else
            {
                txtBulkEntry.Enabled = false;
                btnBulkLookUp.Visible = false;
            }
        }

        /// <summary>
        /// The add button is enabled only while at least one row is checked.
        /// </summary>
        private void lstMissingRequiredFields_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            btnAddMissingField.Enabled = lstMissingRequiredFields.CheckedItems.Count > 0;
        }

        private void lstMissingRequiredFields_DoubleClick(System.Object sender, System.EventArgs e)
        {
            btnMissingFieldDrill_Click(btnMissingFieldDrill, e);
        }

        /// <summary>
        /// Shows the inline editor and opens the lookup for it through Frm_Wnd_Clk. It then
        /// restarts editing on column 2 of the selected row so the editor is placed again over that
        /// cell.
        /// </summary>
        private void btnLookUp_Click(object sender, EventArgs e)
        {
            string tempAccountLookUp;
            txtMissingField.Visible = true;
            tempAccountLookUp = lstMissingRequiredFields.SelectedItems[0].SubItems[2].Text;
            FormManager.Frm_Wnd_Clk(txtMissingField, ref _ChangesMissingField);
            lstMissingRequiredFields_SubItemClicked(sender, new SubItemEventArgs(lstMissingRequiredFields.SelectedItems[0], 2));
        }

        /// <summary>
        /// The inline editor and lookup button are placed by the column bounds at edit time, so
        /// both are hidden while a column is resized.
        /// </summary>
        private void lstMissingRequiredFields_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            txtMissingField.Visible = false;
            btnLookUp.Visible = false;
        }

        /// <summary>
        /// Opens the record's screen. After Frm_Shw_Tbl returns, it re-reads the missing field, and
        /// if a value is now stored, copies it into the Added Missing Data cell of the matching
        /// row. The change counter is saved before the query and restored afterwards.
        /// </summary>
        private void btnMissingFieldDrill_Click(object sender, EventArgs e)
        {
            GlobalConstants.DlgDrl = _currentRequiredKeyValue;
            FormManager.Frm_Shw_Tbl(_currentTable);

            FixableError reqFixableError = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == _currentRequiredErrorGUID);
            string query = GetQueryForFixableError(reqFixableError);
            string fields = reqFixableError.MissingDataOrInvalidEntryFieldName;
            string[] sqlArray = new string[2];
            int[] iXInd = new int[2];
            string[] sBinds = new string[2];
            int lastRecord = 0;
            int cursorPosition = 0;
            int returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlArray, ref fields, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);
            int changes = _ChangesMissingField;

            // A nonzero return is treated as a row read, with the field value in sqlarray[1].
            // Index 0 of the result array is not used.
            if (returnValue != 0 && sqlArray[1].Length > 0)
            {
                for (int i = 0; i < lstMissingRequiredFields.Items.Count; i++)
                {
                    if (_currentRequiredErrorGUID == lstMissingRequiredFields.Items[i].SubItems[4].Text)
                    {
                        lstMissingRequiredFields.Items[i].SubItems[2].Text = sqlArray[1];
                    }
                }
            }
            returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);
            _ChangesMissingField = changes;
        }

        private void txtMissingField_Enter(object sender, EventArgs e)
        {
            FormManager.Frm_Txt_Gfc(ref _ChangesMissingField, txtMissingField);
        }

        private void txtMissingField_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            // KeyData keeps the modifier flags above bit 15, so dividing by 65536 gives 1 for
            // Shift, 2 for Ctrl and 4 for Alt. For example, Ctrl+A has KeyData 0x20041, giving 2.
            int keyCode = (int)eventArgs.KeyCode;
            int shift = (int)eventArgs.KeyData / 65536;

            FormManager.Frm_Key_Dwn(txtMissingField, keyCode, shift, ref _ChangesMissingField);
        }

        private void txtMissingField_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Frm_Txt_Lng can change the character or set it to 0. Zero marks the key as handled
            // so the textbox ignores it.
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref _ChangesMissingField, ref keyAscii, txtMissingField);

            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        /// <summary>
        /// Leaving the editor checks the selected row when a value was entered and unchecks it when
        /// the editor is empty. SelectedItems[0] requires that a row is selected.
        /// </summary>
        private void txtMissingField_Leave(object sender, EventArgs e)
        {
            FormManager.Frm_Txt_Lfc(txtMissingField);
            if (txtMissingField.Text.Length > 0)
            {
                lstMissingRequiredFields.SelectedItems[0].Checked = true;
            }
            else
            {
                lstMissingRequiredFields.SelectedItems[0].Checked = false;
            }
        }

        /// <summary>
        /// When the bulk box gains focus as a side effect of ending an inline edit, focus returns
        /// to the list and the selection handler is re-run. Otherwise the normal entry setup runs.
        /// </summary>
        private void txtBulkEntry_Enter(object sender, EventArgs e)
        {
            // set focus back to list view when this bulk entry box was made visible by the enter key.
            if (subItemClicked)
            {
                FormManager.Frm_Set_Fcs(lstMissingRequiredFields);
                lstMissingRequiredFields_SelectedIndexChanged(sender, e);
                subItemClicked = false;
            }
            else
            {
                FormManager.Frm_Txt_Gfc(ref _ChangesMissingField, txtBulkEntry);
            }
        }

        private void txtBulkEntry_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            int shift = (int)eventArgs.KeyData / 65536;
            FormManager.Frm_Key_Dwn(txtBulkEntry, keyCode, shift, ref _ChangesMissingField);
        }

        private void txtBulkEntry_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref _ChangesMissingField, ref keyAscii, txtBulkEntry);

            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }
        private void txtBulkEntry_Leave(object sender, EventArgs e)
        {
            FormManager.Frm_Txt_Lfc(txtBulkEntry);
        }

        /// <summary>
        /// Add to List is usable only with text in the bulk box.
        /// </summary>
        private void txtBulkEntry_TextChanged(object sender, EventArgs e)
        {
            btnAddToList.Enabled = txtBulkEntry.Text.Length > 0;
        }
        
        private void btnBulkLookUp_Click(object sender, EventArgs e)
        {
            FormManager.Frm_Wnd_Clk(txtBulkEntry, ref _ChangesMissingField);
        }
       
        /// <summary>
        /// Copies the bulk value into every selected row and checks those rows. It first requires
        /// that all selected rows show the same field description in column 1, and it refuses the
        /// whole selection otherwise.
        /// </summary>
        private void btnAddToList_Click(object sender, EventArgs e)
        {
            string fieldType = string.Empty;
            foreach (ListViewItem item in lstMissingRequiredFields.SelectedItems)
            {
                if (fieldType.Length == 0)
                {
                    fieldType = item.SubItems[1].Text;
                }
                else
                {
                    if (item.SubItems[1].Text != fieldType)
                    {
                         MBMessageBox.mbMsgBox("Unable to add the entries to the list because all the fields must be the same type.");
                         return;
                    }
                }
            }
            // Set missing data and default button 
            foreach (ListViewItem item in lstMissingRequiredFields.SelectedItems)
            {
                item.SubItems[2].Text = txtBulkEntry.Text;
                item.Checked = true;
            }

            // Reset 
            txtBulkEntry.Text = string.Empty;
            btnLookUp.Visible = false;
        }

        /// <summary>
        /// Any status text left from the previous tab is cleared on a tab switch.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            StatusBar1.Items[0].Text = string.Empty;
        }

        private void DataMigrationUtility_Resize(object sender, EventArgs e)
        {
            ResizeInstructions();
        }

        /// <summary>
        /// 955 is the form's minimum width and 870 is the instruction labels' design wrap width, so
        /// the labels widen by as much as the form does. For example, a form 1155 wide lets them
        /// wrap at 1070. Each panel is then sized to its label's height plus 8 pixels.
        /// </summary>
        private void ResizeInstructions()
        {
            int windowWidthDifference = this.Width - 955;
            int instructionWidth = 870 + windowWidthDifference;

            label3.MaximumSize = new Size(instructionWidth, label3.MaximumSize.Height);
            label4.MaximumSize = new Size(instructionWidth, label4.MaximumSize.Height);
            
            panel1.Height = label3.Height + 8;
            panel7.Height = label4.Height + 8;
        }

        /// <summary>
        /// Key 27 is Escape, which closes the form from the list.
        /// </summary>
        private void lstDuplicateRecords_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            if (keyAscii == 27)
            {
                keyAscii = 0;
                this.Close();
            }
        }

        private void lstMissingRequiredFields_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            if (keyAscii == 27)
            {
                keyAscii = 0;
                this.Close();
            }
        }

        /// <summary>
        /// Lists missing-field errors for the current table. Each record is re-queried first, and
        /// errors whose field now holds a value are not shown. Each row holds the key value, the
        /// localized field name, an empty value cell, extra key details and the hidden GUID.
        /// </summary>
        private void DisplayMissingFields()
        {
            // Populate the list view columns
            lstMissingRequiredFields.Items.Clear();
            btnMissingFieldDrill.Enabled = false;
            btnAddMissingField.Enabled = false;

            List<FixableError> recordsWithMissingFields = _fixableErrors.Where(x => x.TableName == _currentTable && x.ErrorType == (int)FixableErrorType.MissingRequiredField).ToList();
            DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
            string query;
            string fields;
            string[] sqlarray = new string[2];
            int[] iXInd = new int[2];
            string[] sBinds = new string[2];
            int lastRecord;
            int cursorPosition;
            int returnValue;
            bool hasNoData;

            foreach (FixableError fixableError in recordsWithMissingFields)
            {
                query = GetQueryForFixableError(fixableError);
                fields = fixableError.MissingDataOrInvalidEntryFieldName;
                sqlarray = new string[2];
                iXInd = new int[2];
                sBinds = new string[2];
                lastRecord = 0;
                cursorPosition = 0;
                returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref fields, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);
               hasNoData = false;
                // A true value here means the record was found and the field now holds data. Such
                // errors are not listed.
                if (returnValue != 0 && sqlarray[1].Length > 0)
                {
                    hasNoData = true;
                }
                returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);

                if (!hasNoData)
                {
                    ListViewItem item = new ListViewItem(fixableError.KeyFieldValue1);
                    DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.MissingDataOrInvalidEntryFieldName, ref fieldInfo);

                    string missingFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                    item.SubItems.Add(missingFieldLocalized);
                    item.SubItems.Add(string.Empty);

                    string keyFieldDelimiter = string.Empty;
                    string additionalRecordDetails = string.Empty;
                    if (!string.IsNullOrEmpty(fixableError.KeyFieldValue2) || !string.IsNullOrEmpty(fixableError.KeyFieldValue3) || !string.IsNullOrEmpty(fixableError.KeyFieldValue4))
                    {
                        if (fixableError.KeyFieldName2.Length > 0)
                        {
                            DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.KeyFieldName2, ref fieldInfo);
                            string keyFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                            if (!string.IsNullOrEmpty(fixableError.KeyFieldValue2))
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + fixableError.KeyFieldValue2;
                            }
                            else
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + MBString.Str_Num_Val(fixableError.KeyFieldValue2).ToString();
                            }

                            keyFieldDelimiter = ", ";
                        }
                        if (fixableError.KeyFieldName3.Length > 0)
                        {
                            DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.KeyFieldName3, ref fieldInfo);
                            string keyFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                            if (!string.IsNullOrEmpty(fixableError.KeyFieldValue3))
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + fixableError.KeyFieldValue3;
                            }
                            else
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + MBString.Str_Num_Val(fixableError.KeyFieldValue3).ToString();
                            }

                            keyFieldDelimiter = ", ";
                        }
                        if (fixableError.KeyFieldName4.Length > 0)
                        {
                            DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.KeyFieldName4, ref fieldInfo);
                            string keyFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                            if (!string.IsNullOrEmpty(fixableError.KeyFieldValue4))
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + fixableError.KeyFieldValue4;
                            }
                            else
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + MBString.Str_Num_Val(fixableError.KeyFieldValue4).ToString();
                            }

                            keyFieldDelimiter = ", ";
                        }
                    }
                    item.SubItems.Add(additionalRecordDetails);
                    item.SubItems.Add(fixableError.ErrorGUID);
                    lstMissingRequiredFields.Items.Add(item);
                }
            }

            // Hides the GUID column again, since it is only used to link rows to errors.
            lstMissingRequiredFields.Columns[4].Width = 0;
            txtBulkEntry.Enabled = false;
        } 

        /// <summary>
        /// Builds column metadata from the table's full field list. If the table has duplicate
        /// errors, it adds a list column per field, sized to its caption, plus a hidden GUID
        /// column. It then loads every row that matches each error's key values, tagging each row
        /// with that error's GUID. numberDuplicates counts the errors that matched at least one
        /// row.
        /// </summary>
        private void DisplayDuplicateRecords(out int numberDuplicates)
        {
            numberDuplicates = 0;
            
            string description = cmbErrorInTable.Text;

            Cursor.Current = Cursors.WaitCursor;

            _tableNameDescription.TryGetValue(description, out _currentTable);

            List<FixableError> duplicateRecords = _fixableErrors.Where(x => x.TableName == _currentTable && x.ErrorType == (int)FixableErrorType.DuplicateRecord).ToList();

            string unusedString = "";
            // Field-list entries are table-qualified names. They are passed straight to
            // Dbs_Get_Prp and compared with table plus "." plus key name elsewhere.
            string column_list = DBFunctions.Dbs_Fld_Lst(GlobalConstants.DtaPth, _currentTable, ref unusedString, ref unusedString);
            string listOfColumns = column_list.ToLower();
            string completeListOfColumns = listOfColumns;

            _duplicateRecordColumns = new List<DuplicateRecordColum>();
            DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
            int columnsOrdinalPosition = -1;
            string fieldName;
            string fieldDisplayNameLocalized;
            int fieldType;

            while (listOfColumns.Length > 0)
            {
                // Str_Nxt_Stx takes the next comma-separated name off the front of listOfColumns.
                // The loop ends once the list is used up.
                fieldName = MBString.Str_Nxt_Stx(ref listOfColumns, ",").Trim();
                DBFunctions.Dbs_Get_Prp(fieldName, ref fieldInfo);
                fieldDisplayNameLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                fieldType = GetFieldDataType(fieldInfo);

                // Starting from -1 makes the first column ordinal 0, matching the list view column
                // index.
                columnsOrdinalPosition = columnsOrdinalPosition + 1;
                DuplicateRecordColum duplicateColumn = new DuplicateRecordColum(columnsOrdinalPosition, fieldName, fieldDisplayNameLocalized, fieldType, fieldInfo.FldLen);
                _duplicateRecordColumns.Add(duplicateColumn);
            }

            if (duplicateRecords.Count > 0)
            {
                _currentTableKeyFieldName = duplicateRecords[0].KeyFieldName1;

                // Create record column
                int columnWidth;
                foreach (DuplicateRecordColum item in _duplicateRecordColumns)
                {
                    // The caption is measured in the list's font, and 25 pixels of padding are
                    // added so headings are not clipped.
                    columnWidth = (int)CreateGraphics().MeasureString(item.DisplayName, lstDuplicateRecords.Font).Width;
                    columnWidth = columnWidth + 25;

                    lstDuplicateRecords.Columns.Add(item.DisplayName, columnWidth, HorizontalAlignment.Left);
                }

                lstDuplicateRecords.Columns.Add(string.Empty, 0, HorizontalAlignment.Left);

                string query;
                string whereClause;
                string[] sqlarray;
                int[] iXInd = new int[2];
                string[] sBinds = new string[2];
                int lastRecord;
                int cursorPosition;
                int returnValue;
                ListViewItem item2;
                int column;

                foreach (FixableError dupRecord in duplicateRecords)
                {
                    query = "Select " + completeListOfColumns + " from " + _currentTable + " Where ";
                    whereClause = GetWhereClause(dupRecord); 
                    query = query + whereClause;

                    string isDuplicateRecord = completeListOfColumns;
                    // One slot per column plus an unused index 0, because results are read from
                    // index 1. For example, 8 columns give a 9-slot array.
                    sqlarray = new string[_duplicateRecordColumns.Count + 1];
                    iXInd = new int[2];
                    sBinds = new string[2];
                    lastRecord = 0;
                    cursorPosition = 0;
                    returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref isDuplicateRecord, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);

                    if (returnValue != 0)
                    {
                        // We queried for the duplicate records and found something
                        numberDuplicates = numberDuplicates + 1;
                    }
                    while (returnValue != 0)
                    {
                        // Column 0 comes from sqlarray[1] and the rest follow in order. The GUID
                        // is appended last, which is why other code reads it from SubItems.Count -
                        // 1.
                        item2 = new ListViewItem(sqlarray[1]);

                        for (column = 2; column < sqlarray.Length; column++)
                        {
                            item2.SubItems.Add(sqlarray[column]);
                        }

                        item2.SubItems.Add(dupRecord.ErrorGUID);
                        lstDuplicateRecords.Items.Add(item2);

                        // Reads the next matching row into the same array. A zero return ends the
                        // loop, and the query is then closed.
                        returnValue = CBFunctions.Dbs_Nxt_Qry(0, sqlarray, isDuplicateRecord, cursorPosition, iXInd, sBinds);
                    }
                    returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Lists invalid-entry errors for the current table whose stored value still fails
        /// IsValidEntry. A blank or missing value is not listed. Each row holds the key, field
        /// name, current value, an empty corrected-value cell, extra key details and the GUID in
        /// column 5.
        /// </summary>
        private void DisplayInvalidEntries()
        {
            lstInvalidEntries.Items.Clear();
            btnInvalidEntryDrill.Enabled = false;
            btnCorrectInvalidEntries.Enabled = false;

            List<FixableError> recordsWithInvalidEntry = _fixableErrors.Where(x => x.TableName == _currentTable && x.ErrorType == (int)FixableErrorType.InvalidEntry).ToList();
            DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
            string query;
            string fields;
            string[] sqlarray;
            int[] iXInd;
            string[] sBinds;
            int lastRecord;
            int cursorPosition;
            int returnValue;
            bool isValidEntry;

            foreach (FixableError fixableError in recordsWithInvalidEntry)
            {
                query = GetQueryForFixableError(fixableError);
                fields = fixableError.MissingDataOrInvalidEntryFieldName;
                sqlarray = new string[2];
                iXInd = new int[2];
                sBinds = new string[2];
                lastRecord = 0;
                cursorPosition = 0;
                returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref fields, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);
                isValidEntry = false;
                // A stored blank counts as valid here, and a record that is not found leaves
                // isValidEntry false.
                if (returnValue != 0)
                {
                    if (sqlarray[1].Length > 0)
                    {
                        isValidEntry = IsValidEntry(_currentTable, fixableError.MissingDataOrInvalidEntryFieldName, sqlarray[1]);
                    }
                    else
                    {
                        isValidEntry = true; 
                    }
                }
                returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);

                if (!isValidEntry)
                {
                    ListViewItem item = new ListViewItem(fixableError.KeyFieldValue1);
                    DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.MissingDataOrInvalidEntryFieldName, ref fieldInfo);

                    string invalidFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                    item.SubItems.Add(invalidFieldLocalized);
                    // The current stored value is shown so the user can see what needs correcting.
                    item.SubItems.Add(sqlarray[1]);
                    item.SubItems.Add(string.Empty);

                    string keyFieldDelimiter = string.Empty;
                    string additionalRecordDetails = string.Empty;
                    if (!string.IsNullOrEmpty(fixableError.KeyFieldValue2) || !string.IsNullOrEmpty(fixableError.KeyFieldValue3) || !string.IsNullOrEmpty(fixableError.KeyFieldValue4))
                    {
                        if (fixableError.KeyFieldName2.Length > 0)
                        {
                            DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.KeyFieldName2, ref fieldInfo);
                            string keyFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                            if (!string.IsNullOrEmpty(fixableError.KeyFieldValue2))
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + fixableError.KeyFieldValue2;
                            }
                            else
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + MBString.Str_Num_Val(fixableError.KeyFieldValue2).ToString();
                            }

                            keyFieldDelimiter = ", ";
                        }
                        if (fixableError.KeyFieldName3.Length > 0)
                        {
                            DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.KeyFieldName3, ref fieldInfo);
                            string keyFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                            if (!string.IsNullOrEmpty(fixableError.KeyFieldValue3))
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + fixableError.KeyFieldValue3;
                            }
                            else
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + MBString.Str_Num_Val(fixableError.KeyFieldValue3).ToString();
                            }

                            keyFieldDelimiter = ", ";
                        }
                        if (fixableError.KeyFieldName4.Length > 0)
                        {
                            DBFunctions.Dbs_Get_Prp(_currentTable + "." + fixableError.KeyFieldName4, ref fieldInfo);
                            string keyFieldLocalized = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldInfo.FldDsc, fieldInfo.UsrDsc, fieldInfo.CanDsc);
                            if (!string.IsNullOrEmpty(fixableError.KeyFieldValue4))
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + fixableError.KeyFieldValue4;
                            }
                            else
                            {
                                additionalRecordDetails = additionalRecordDetails + keyFieldDelimiter + keyFieldLocalized + " " + MBString.Str_Num_Val(fixableError.KeyFieldValue4).ToString();
                            }

                            keyFieldDelimiter = ", ";
                        }
                    }
                    item.SubItems.Add(additionalRecordDetails);
                    item.SubItems.Add(fixableError.ErrorGUID);
                    lstInvalidEntries.Items.Add(item);
                }
            }

            lstInvalidEntries.Columns[5].Width = 0;
            txtInvalidBulkEntry.Enabled = false;
        }

        /// <summary>
        /// Drops the given GUIDs from the master list. If the current table has no errors left, its
        /// combo item is removed and the first remaining table is selected, which reloads the tabs.
        /// When the combo empties, the user is told and the log file is deleted.
        /// </summary>
        private void RemoveErrorsFromList(List<string> fixableErrorsToRemove)
        {
            FixableError errorToRemove;
            foreach (string fixableGUID in fixableErrorsToRemove)
            {
                errorToRemove = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == fixableGUID);
                if (errorToRemove != null)
                {
                    _fixableErrors.Remove(errorToRemove);
                }
            }

            List<FixableError> errorsRemaining = _fixableErrors.Where(x => x.TableName == _currentTable).ToList();
            if (errorsRemaining.Count == 0)
            {
                cmbErrorInTable.Items.Remove(cmbErrorInTable.SelectedItem);
                if (cmbErrorInTable.Items.Count > 0)
                {
                    cmbErrorInTable.SelectedIndex = 0;
                }
            }
            // We removed all the errors
            if (cmbErrorInTable.Items.Count == 0)
            {
                MBMessageBox.mbMsgBox("There are no more migration issues for this utility.");
                DeleteErrorLog();
            }
        }

        private string GetQueryForFixableError(FixableError fixableError)
        {
            return GetQueryForFixableError(fixableError, _currentTable);
        }

        /// <summary>
        /// Produces "Select field from table Where" followed by conditions for the error's key
        /// values, so the query addresses one record's problem field.
        /// </summary>
        private string GetQueryForFixableError(FixableError fixableError, string tableName)
        {
            string query = "Select " + fixableError.MissingDataOrInvalidEntryFieldName + " from " + tableName + " Where ";
            string whereClause = GetWhereClause(fixableError);
            query = query + whereClause;

            return query;
        }

        /// <summary>
        /// Key 1 always comes first without " And ". Key 2 is added when it has a name, and key 3
        /// is always passed in. When KeyFieldName3 is empty, its type is still the constructor's
        /// Undefined, so that call adds nothing. An empty key value is replaced by "0", so a
        /// numeric key compares as "= 0".
        /// </summary>
        private string GetWhereClause(FixableError fixableError)
        {
            string whereClause = string.Empty;

            whereClause = BuildWhereClauseForField(fixableError.KeyFieldValue1, fixableError.KeyFieldName1, fixableError.KeyFieldType1, fixableError.KeyFieldLength1, true);

            if (fixableError.KeyFieldName2.Length > 0)
            {
                if (fixableError.KeyFieldValue2.Length > 0)
                {
                    whereClause = whereClause + BuildWhereClauseForField(fixableError.KeyFieldValue2, fixableError.KeyFieldName2, 
                        fixableError.KeyFieldType2, fixableError.KeyFieldLength2, false);
                }
                else
                {
                    whereClause = whereClause + BuildWhereClauseForField("0", fixableError.KeyFieldName2, fixableError.KeyFieldType2, fixableError.KeyFieldLength2, false);
                }
            }
            if (fixableError.KeyFieldValue3.Length > 0)
            {
                whereClause = whereClause + BuildWhereClauseForField(fixableError.KeyFieldValue3, fixableError.KeyFieldName3, fixableError.KeyFieldType3, fixableError.KeyFieldLength3, false);
            }
            else
            {
                whereClause = whereClause + BuildWhereClauseForField("0", fixableError.KeyFieldName3, fixableError.KeyFieldType3, fixableError.KeyFieldLength3, false);
            }

            // For billing distribution
            if (fixableError.KeyFieldName4.Length > 0 && fixableError.TableName != "tkflin") 
            {
                if (fixableError.KeyFieldValue4.Length > 0)
                {
                    whereClause = whereClause + BuildWhereClauseForField(fixableError.KeyFieldValue4, fixableError.KeyFieldName4, fixableError.KeyFieldType4, fixableError.KeyFieldLength4, false);
                }
                else
                {
                    whereClause = whereClause + BuildWhereClauseForField("0", fixableError.KeyFieldName4, fixableError.KeyFieldType4, fixableError.KeyFieldLength4, false);
                }
            }

            // For subcontrol line detail in subcon
            if (fixableError.KeyFieldName5.Length > 0)
            {
                if (fixableError.KeyFieldValue5.Length > 0)
                {
                    whereClause = whereClause + BuildWhereClauseForField(fixableError.KeyFieldValue5, fixableError.KeyFieldName5, fixableError.KeyFieldType5, fixableError.KeyFieldLength5, false);
                }
                else
                {
                    whereClause = whereClause + BuildWhereClauseForField("0", fixableError.KeyFieldName5, fixableError.KeyFieldType5, fixableError.KeyFieldLength5, false);
                }
            }

            return whereClause;
        }

        /// <summary>
        /// Builds one condition such as " And tbl.fld = 12". A string value is padded to the field
        /// length, apostrophes are doubled (O'Neil becomes O''Neil), the field is wrapped in
        /// UCase$, and the literal ends with a space before its closing quote. A date value is
        /// wrapped in # marks. Empty string or date values, and Memo, Other or Undefined types,
        /// return an empty string.
        /// </summary>
        private string BuildWhereClauseForField(string fieldValue, string fieldName, int fieldType, int fieldLength, bool isFirstKeyField)
        {
            string whereClause = string.Empty;
            string temp = string.Empty;
            string clause = " = ";

            if (isFirstKeyField == false)
            {
                temp = " And ";
            }

            switch ((ColumDataType)fieldType)
            {
                case ColumDataType.String:
                    if (fieldValue.Length > 0)
                    {
                        fieldValue = MBString.Str_Pad_Wrd(fieldValue, fieldLength);
                        whereClause = temp + "UCase$(" + fieldName + ")" + clause + "'" + fieldValue.Replace("'", "''") + " '";
                    }
                    break;
                case ColumDataType.Numeric:
                    whereClause = temp + fieldName + clause + MBString.Str_Num_Val(fieldValue).ToString();
                    break;
                case ColumDataType.Date:
                    if (fieldValue.Length > 0)
                    {
                        whereClause = temp + fieldName + clause + "#" + fieldValue + "#";
                    }
                    break;
                case ColumDataType.Memo:
                    break;
                case ColumDataType.Other:
                    break;
            }

            return whereClause;
        }

        /// <summary>
        /// Guards duplicate deletion in two steps. First, no two checked rows may share an error
        /// GUID, because that would delete both copies. Second, each checked row is compared with
        /// its unchecked partner from column 1 up to, but not including, the GUID column. The
        /// removal is allowed only if at least one column truly differs; otherwise the user is told
        /// the records are too similar.
        /// </summary>
        private bool IsValidDuplicateRecordRemoval()
        {
            bool isValid = true;
            List<string> fixableGUIDs = new List<string>();
            foreach (ListViewItem item in lstDuplicateRecords.CheckedItems)
            {
                if (fixableGUIDs.Contains(item.SubItems[item.SubItems.Count - 1].Text))
                {
                    MBMessageBox.mbMsgBox("Unable to remove selected duplicates. You can only select one " + lstDuplicateRecords.Columns[0].Text + " " + item.Text + " to remove.");
                    return false;
                }

                fixableGUIDs.Add(item.SubItems[item.SubItems.Count - 1].Text);
            }

            string sufficientExplanation = string.Empty;
            string selectedFixableGUID;
            string comparisonFixableGUID;
            string[] selectedColumn;
            string[] comparisonColumn;
            bool containDifferentNonKeyValue;
            bool complextColumn;
            DuplicateRecordColum duplicateRecordColumn;
            foreach (ListViewItem item in lstDuplicateRecords.CheckedItems)
            {
                selectedFixableGUID = item.SubItems[item.SubItems.Count - 1].Text;
                for (int index = 0; index < lstDuplicateRecords.Items.Count; index++)
                {
                    if (!lstDuplicateRecords.Items[index].Checked)
                    {
                        comparisonFixableGUID = lstDuplicateRecords.Items[index].SubItems[lstDuplicateRecords.Items[index].SubItems.Count - 1].Text;

                        if (comparisonFixableGUID == selectedFixableGUID)
                        {
                            selectedColumn = new string[item.SubItems.Count - 1];
                            comparisonColumn = new string[item.SubItems.Count - 1];

                            // Index 0, the key column, is left out of the arrays and never
                            // compared, since both copies share the key by definition.
                            for (int columnIndex = 1; columnIndex < (item.SubItems.Count - 1); columnIndex++)
                            {
                                selectedColumn[columnIndex] = item.SubItems[columnIndex].Text;
                                comparisonColumn[columnIndex] = lstDuplicateRecords.Items[index].SubItems[columnIndex].Text;
                            }

                            containDifferentNonKeyValue = false;
                            for (int columnIndex = 1; columnIndex < selectedColumn.Length; columnIndex++)
                            {
                                if (selectedColumn[columnIndex] != comparisonColumn[columnIndex])
                                {
                                    containDifferentNonKeyValue = true;
                                    break;
                                }
                            }

                            if (containDifferentNonKeyValue)
                            {
                                complextColumn = false;
                                // A column counts as a real difference only when numeric values
                                // differ by value, or when two non-blank, non-memo values differ.
                                // For example, "1.0" and "1" count as equal. A selected row that
                                // is blank where its partner has data adds a hint to choose the
                                // other copy.
                                for (int columnIndex = 1; columnIndex < selectedColumn.Length; columnIndex++)
                                {
                                    duplicateRecordColumn = _duplicateRecordColumns.SingleOrDefault(x => x.OrdinalPosition == columnIndex);
                                    if (duplicateRecordColumn != null)
                                    {
                                        if (duplicateRecordColumn.FieldType == (int)ColumDataType.Numeric)
                                        {
                                            if (MBString.Str_Num_Val(selectedColumn[columnIndex]) != MBString.Str_Num_Val(comparisonColumn[columnIndex]))
                                            {
                                                complextColumn = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (selectedColumn[columnIndex] != comparisonColumn[columnIndex] && duplicateRecordColumn.FieldType != (int)ColumDataType.Memo)
                                            {
                                                // check for missing data compares to data then allow delete.
                                                if (selectedColumn[columnIndex].Length > 0 && comparisonColumn[columnIndex].Length > 0)
                                                {
                                                    if (duplicateRecordColumn.FieldType != (int)ColumDataType.Memo)
                                                    {
                                                        complextColumn = true;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    if (selectedColumn[columnIndex].Length == 0)
                                                    {
                                                        sufficientExplanation = GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Try choosing the other duplicate that has an entry for " + duplicateRecordColumn.DisplayName +
                                                            ". Or contact support to use screen 7-6 Repair Database to remove the selected duplicate.";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // A difference in a compared column tells the two records apart
                                if (complextColumn)
                                {
                                    break;
                                }
                            }

                            // This is reached when no shown column differs, or when every compared
                            // column matched, was blank on one side, or was a memo field. Returning
                            // false here stops the whole removal, so nothing is deleted.
                            MBMessageBox.mbMsgBox("Unable to remove selected duplicates. The selected " + lstDuplicateRecords.Columns[0].Text + " " + item.Text +
                                " cannot be removed because it is too similar to the other duplicate record. The record may be able to be removed by drilling down and deleting the record." + sufficientExplanation);
                            isValid = false;
                            return isValid;
                        }
                    }
                }
            }
            
            return isValid;
        }

        /// <summary>
        /// Copies the record's parent keys into globals so lookups and drill-downs can be scoped by
        /// them. The client key feeds both location and equipment. An empty key leaves the global
        /// as an earlier row set it.
        /// </summary>
        private void SetCompoundKeyGlobalConstant(FixableError fixableError)
        {
            if (!String.IsNullOrEmpty(fixableError.JobKey))
            {
                GlobalConstants.JobAct = fixableError.JobKey;
            }
            if (!String.IsNullOrEmpty(fixableError.ClientKey))
            {
                GlobalConstants.ClnLoc = fixableError.ClientKey;
                GlobalConstants.ClnEqp = fixableError.ClientKey;
            }
            if (!String.IsNullOrEmpty(fixableError.AccountKey))
            {
                GlobalConstants.CtlAct = fixableError.AccountKey;
            }
        }

        /// <summary>
        /// Maps the field type letters N, D and M to Numeric, Date and Memo. Every other letter,
        /// including blank, becomes String.
        /// </summary>
        private int GetFieldDataType(DataFunctions.FldPrp fieldInfo)
        {
            int fieldType = (int) ColumDataType.Undefined;
            switch (fieldInfo.FldTyp)
            {
                case "N":
                    fieldType = (int) ColumDataType.Numeric;
                    break;
                case "D":
                    fieldType = (int) ColumDataType.Date;
                    break;
                case "M":
                    fieldType = (int) ColumDataType.Memo;
                    break;
                default:
                    fieldType = (int) ColumDataType.String;
                    break;
            }

            return fieldType;
        }

        /// <summary>
        /// Re-checks every logged issue against the live data, using each error's own TableName
        /// because no table is selected yet. A duplicate still counts when more than one row
        /// matches its keys. A missing field still counts when it is blank. An invalid entry still
        /// counts when it is non-blank and fails IsValidEntry. Everything else, including records
        /// not found, goes into errorsFixed, and each table name is returned once.
        /// </summary>
        private int GetNumberOfErrors(out List<string> tableNamesWithErrors, out List<string> errorsFixed)
        {
            int numberOfErrors = 0;
            string query;
            string whereClause;
            int recordCount;
            string fields;
            string[] sqlarray;
            int[] iXInd;
            string[] sBinds;
            int lastRecord;
            int cursorPosition;
            int returnValue;

            tableNamesWithErrors = new List<string>();
            errorsFixed = new List<string>();

            foreach (FixableError fixableError in _fixableErrors)
            {
                if (fixableError.ErrorType == (int)FixableErrorType.DuplicateRecord)
                {
                    query = "Select " + fixableError.KeyFieldName1 + " from " + fixableError.TableName + " Where ";
                    whereClause = GetWhereClause(fixableError); 
                    query = query + whereClause; 

                    string keyField = fixableError.KeyFieldName1;
                    recordCount = DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, query);
                    // A count of 0 or 1 means the pair no longer exists, for example because one
                    // copy was removed outside this screen.
                    if (recordCount > 1)
                    {
                        numberOfErrors++;
                        if (!tableNamesWithErrors.Contains(fixableError.TableName))
                        {
                            tableNamesWithErrors.Add(fixableError.TableName);
                        }
                    }
                    else
                    {
                        errorsFixed.Add(fixableError.ErrorGUID);
                    }
                }
                else
                {
                    query = GetQueryForFixableError(fixableError, fixableError.TableName);
                    fields = fixableError.MissingDataOrInvalidEntryFieldName;
                    sqlarray = new string[2];
                    iXInd = new int[2];
                    sBinds = new string[2];
                    lastRecord = 0;
                    cursorPosition = 0;
                    returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref fields, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);
                    if (returnValue != 0)
                    {
                        if (sqlarray[1].Length == 0)
                        {
                            if (fixableError.ErrorType == (int)FixableErrorType.MissingRequiredField)
                            {
                                numberOfErrors++;
                                if (!tableNamesWithErrors.Contains(fixableError.TableName))
                                {
                                    tableNamesWithErrors.Add(fixableError.TableName);
                                }
                            }
                            else if (fixableError.ErrorType == (int)FixableErrorType.InvalidEntry)
                            {
                                errorsFixed.Add(fixableError.ErrorGUID);
                            }
                        }
                        else
                        {
                            if (fixableError.ErrorType == (int)FixableErrorType.InvalidEntry)
                            {
                                if (IsValidEntry(fixableError.TableName, fixableError.MissingDataOrInvalidEntryFieldName, sqlarray[1]))
                                {
                                    errorsFixed.Add(fixableError.ErrorGUID);
                                }
                                else
                                {
                                    numberOfErrors++;
                                    if (!tableNamesWithErrors.Contains(fixableError.TableName))
                                    {
                                        tableNamesWithErrors.Add(fixableError.TableName);
                                    }
                                }
                            }      
                            else
                            {
                                errorsFixed.Add(fixableError.ErrorGUID);
                            }
                        }
                    }
                    else
                    {
                        errorsFixed.Add(fixableError.ErrorGUID);
                    }
                    returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);
                }
            }
            
            return numberOfErrors;
        }

        /// <summary>
        /// Reads the log line by line. Each line holds a type code, the table, the key pairs, the
        /// problem field name and the invalid entry, separated by pipes. Keys take the form
        /// "name,value;name,value". For example, "B|tbl|k1,105;k2,2|fld|" gives a missing-field
        /// error on fld for the record where k1 is 105 and k2 is 2. Missing-field lines can also
        /// produce extra errors for other blank required fields of the same record.
        /// </summary>
        private List<FixableError> GetFixableErros()
        {
            // Read errors from the file created during migration...
            List<FixableError> fixableErrorList = new List<FixableError>();
            string migrationFile = Path.Combine(GlobalConstants.DtaPth, "zzz_FixableMigrationIssues.log");

            if (File.Exists(migrationFile))
            {
                int errorType;
                string tableName;
                string keyFieldName1;
                string keyFieldValue1;
                string keyFieldName2;
                string keyFieldValue2;
                string keyFieldName3;
                string keyFieldValue3;
                string keyFieldName4;
                string keyFieldValue4;
                string keyFieldName5;
                string keyFieldValue5;
                string missingFieldName;
                string invalidEntry;
                FixableError fixableError;

                DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
                // Per-run caches keyed by table name, or by "table.field". Each key field's
                // properties and each table's required-field list are looked up only once, however
                // many log lines mention them.
                Dictionary<string, string> reqFieldsByTable = new Dictionary<string, string>();
                Dictionary<string, int> fieldTypes = new Dictionary<string, int>();
                Dictionary<string, int> fieldLength = new Dictionary<string, int>();
                bool isCanada = GateKeeper.GetProductEdition() == ProductEdition.Canada;

                foreach (string data in File.ReadLines(migrationFile))
                {
                    string dataString = data;

                    errorType = 0;
                    tableName = string.Empty;
                    keyFieldName1 = string.Empty;
                    keyFieldName2 = string.Empty;
                    keyFieldName3 = string.Empty;
                    keyFieldName4 = string.Empty;
                    keyFieldName5 = string.Empty;
                    keyFieldValue1 = string.Empty;
                    keyFieldValue2 = string.Empty;
                    keyFieldValue3 = string.Empty;
                    keyFieldValue4 = string.Empty;
                    keyFieldValue5 = string.Empty;
                    missingFieldName = string.Empty;
                    invalidEntry = string.Empty;

                    string data1 = MBString.Str_Nxt_Stx(ref dataString, "|");
                    if (data1 == "A")
                    {
                        errorType = (int)FixableErrorType.DuplicateRecord;
                    }
                    else if (data1 == "B")
                    {
                        errorType = (int)FixableErrorType.MissingRequiredField;
                    }
                    else if (data1 == "C")
                    {
                        errorType = (int)FixableErrorType.InvalidEntry;
                    }

                    tableName = MBString.Str_Nxt_Stx(ref dataString, "|");
                    
                    string keyData = MBString.Str_Nxt_Stx(ref dataString, "|");
                    int keyCount = 0;
                    // Up to five key pairs are kept in order. A sixth or later pair is parsed but
                    // not stored, since the switch has no case for it.
                    while (keyData.Length > 0)
                    {
                        keyCount++;
                        string fieldvalue = MBString.Str_Nxt_Stx(ref keyData, ";");
                        string fieldName = MBString.Str_Nxt_Stx(ref fieldvalue, ",");
                        string fieldValue = MBString.Str_Nxt_Stx(ref fieldvalue, ",");

                        switch (keyCount)
                        {
                            case 1:
                                keyFieldName1 = fieldName;
                                keyFieldValue1 = fieldValue;
                                break;
                            case 2:
                                keyFieldName2 = fieldName;
                                keyFieldValue2 = fieldValue;
                                break;
                            case 3:
                                keyFieldName3 = fieldName;
                                keyFieldValue3 = fieldValue;
                                break;
                            case 4:
                                keyFieldName4 = fieldName;
                                keyFieldValue4 = fieldValue;
                                break;
                            case 5:
                                keyFieldName5 = fieldName;
                                keyFieldValue5 = fieldValue;
                                break;
                        }
                    }
                    missingFieldName = MBString.Str_Nxt_Stx(ref dataString, "|");
                    invalidEntry = MBString.Str_Nxt_Stx(ref dataString, "|");
                    fixableError = new FixableError(errorType, tableName, keyFieldName1, keyFieldValue1, keyFieldName2, keyFieldValue2,
                            keyFieldName3, keyFieldValue3, keyFieldName4, keyFieldValue4, keyFieldName5, keyFieldValue5, missingFieldName, invalidEntry);

                    // Get field type & length information for field keys
                    int fieldType = (int)ColumDataType.Undefined;
                    int fldLen = 0;
                    // Type and length for key 1 come from the cache when the field was seen
                    // before. Otherwise they are read from the field properties and cached. Keys 2
                    // to 5 follow the same pattern, but only when a name was logged.
                    if (fieldTypes.TryGetValue(tableName + "." + fixableError.KeyFieldName1, out fieldType))
                    {
                        fixableError.KeyFieldType1 = fieldType;
                        if (fieldLength.TryGetValue(tableName + "." + fixableError.KeyFieldName1, out fldLen))
                        {
                            fixableError.KeyFieldLength1 = fldLen;
                        }
                    }
                    else
                    {
                        DBFunctions.Dbs_Get_Prp(tableName + "." + fixableError.KeyFieldName1, ref fieldInfo);
                        fieldType = GetFieldDataType(fieldInfo);
                        fixableError.KeyFieldType1 = fieldType;
                        fieldTypes.Add(tableName + "." + fixableError.KeyFieldName1, fieldType);

                        fixableError.KeyFieldLength1 = fieldInfo.FldLen;
                        fieldLength.Add(tableName + "." + fixableError.KeyFieldName1, fieldInfo.FldLen);
                    }

                    if (fixableError.KeyFieldName2.Length > 0)
                    {
                        if (fieldTypes.TryGetValue(tableName + "." + fixableError.KeyFieldName2, out fieldType))
                        {
                            fixableError.KeyFieldType2 = fieldType;
                            if (fieldLength.TryGetValue(tableName + "." + fixableError.KeyFieldName2, out fldLen))
                            {
                                fixableError.KeyFieldLength2 = fldLen;
                            }
                        }
                        else
                        {
                            DBFunctions.Dbs_Get_Prp(tableName + "." + fixableError.KeyFieldName2, ref fieldInfo);
                            fieldType = GetFieldDataType(fieldInfo);
                            fixableError.KeyFieldType2 = fieldType;
                            fieldTypes.Add(tableName + "." + fixableError.KeyFieldName2, fieldType);

                            fixableError.KeyFieldLength2 = fieldInfo.FldLen;
                            fieldLength.Add(tableName + "." + fixableError.KeyFieldName2, fieldInfo.FldLen);
                        }
                    }

                    if (fixableError.KeyFieldName3.Length > 0)
                    {
                        if (fieldTypes.TryGetValue(tableName + "." + fixableError.KeyFieldName3, out fieldType))
                        {
                            fixableError.KeyFieldType3 = fieldType;
                            if (fieldLength.TryGetValue(tableName + "." + fixableError.KeyFieldName3, out fldLen))
                            {
                                fixableError.KeyFieldLength3 = fldLen;
                            }
                        }
                        else
                        {
                            DBFunctions.Dbs_Get_Prp(tableName + "." + fixableError.KeyFieldName3, ref fieldInfo);
                            fieldType = GetFieldDataType(fieldInfo);
                            fixableError.KeyFieldType3 = fieldType;
                            fieldTypes.Add(tableName + "." + fixableError.KeyFieldName3, fieldType);

                            fixableError.KeyFieldLength3 = fieldInfo.FldLen;
                            fieldLength.Add(tableName + "." + fixableError.KeyFieldName3, fieldInfo.FldLen);
                        }
                    }

                    if (fixableError.KeyFieldName4.Length > 0)
                    {
                        if (fieldTypes.TryGetValue(tableName + "." + fixableError.KeyFieldName4, out fieldType))
                        {
                            fixableError.KeyFieldType4 = fieldType;
                            if (fieldLength.TryGetValue(tableName + "." + fixableError.KeyFieldName4, out fldLen))
                            {
                                fixableError.KeyFieldLength4 = fldLen;
                            }
                        }
                        else
                        {
                            DBFunctions.Dbs_Get_Prp(tableName + "." + fixableError.KeyFieldName4, ref fieldInfo);
                            fieldType = GetFieldDataType(fieldInfo);
                            fixableError.KeyFieldType4 = fieldType;
                            fieldTypes.Add(tableName + "." + fixableError.KeyFieldName4, fieldType);

                            fixableError.KeyFieldLength4 = fieldInfo.FldLen;
                            fieldLength.Add(tableName + "." + fixableError.KeyFieldName4, fieldInfo.FldLen);
                        }
                    }

                    if (fixableError.KeyFieldName5.Length > 0)
                    {
                        if (fieldTypes.TryGetValue(tableName + "." + fixableError.KeyFieldName5, out fieldType))
                        {
                            fixableError.KeyFieldType5 = fieldType;
                            if (fieldLength.TryGetValue(tableName + "." + fixableError.KeyFieldName5, out fldLen))
                            {
                                fixableError.KeyFieldLength5 = fldLen;
                            }
                        }
                        else
                        {
                            DBFunctions.Dbs_Get_Prp(tableName + "." + fixableError.KeyFieldName5, ref fieldInfo);
                            fieldType = GetFieldDataType(fieldInfo);
                            fixableError.KeyFieldType5 = fieldType;
                            fieldTypes.Add(tableName + "." + fixableError.KeyFieldName5, fieldType);

                            fixableError.KeyFieldLength5 = fieldInfo.FldLen;
                            fieldLength.Add(tableName + "." + fixableError.KeyFieldName5, fieldInfo.FldLen);
                        }
                    }

                    // For missing-field and invalid-entry errors, records the parent key (job,
                    // client or account) that lookups on the problem field need.
                    if (fixableError.ErrorType == (int)FixableErrorType.MissingRequiredField || fixableError.ErrorType == (int)FixableErrorType.InvalidEntry)
                    {
                        SetFixableErrorCompoundKey(fieldInfo, tableName, missingFieldName, ref fixableError);

                        if (fixableError.ErrorType == (int)FixableErrorType.MissingRequiredField)
                        {
                            // The required-field list is stored even when empty, so ContainsKey is
                            // true afterwards and the table's field library is not queried again.
                            if (!reqFieldsByTable.ContainsKey(tableName))
                            {
                                GetRequiredFieldNames(tableName, string.Empty, ref reqFieldsByTable, isCanada);
                            }
                            string reqFields = string.Empty;
                            if (reqFieldsByTable.TryGetValue(tableName, out reqFields))
                            {
                                if (reqFields.Length > 0)
                                {
                                    // Need to check if fields to add are part of the key and therefore already exists
                                    string query = "Select " + reqFields + " from " + tableName + " Where ";
                                    string whereClause = GetWhereClause(fixableError);
                                    query = query + whereClause;
                                        
                                    // The field count is the comma count plus one, and the arrays
                                    // have one more slot for 1-based reading. For example, "a,b,c"
                                    // has 2 commas, so 3 fields and arrays of length 4.
                                    int numberOfReqFields = MBString.Str_Ins_Cnt(reqFields, ",") + 1;
                                    string[] sqlarray = new string[numberOfReqFields + 1];
                                    string allReqFields = reqFields;
                                    int tempCounter = 0;
                                    while (allReqFields.Length > 0)
                                    {
                                        tempCounter++;
                                        string orginalString = MBString.Str_Nxt_Stx(ref allReqFields, ",");
                                        sqlarray[tempCounter] = orginalString;
                                    }

                                    string retrievalFlds = reqFields;
                                    string[] forRetrievalOnly = new string[numberOfReqFields + 1];
                                    int[] iXInd = new int[2];
                                    string[] sBinds = new string[2];
                                    int lastRecord = 0;
                                    int cursorPosition = 0;
                                    int returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, forRetrievalOnly, ref retrievalFlds, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);

                                    if (returnValue != 0)
                                    {
                                        for (int tempValue = 1; tempValue < forRetrievalOnly.Length; tempValue++)
                                        {
                                            // Every other required field found blank in the same
                                            // record becomes its own missing-field error. The
                                            // field already named on the log line is skipped, so
                                            // it is not listed twice. For example, with required
                                            // fields a, b and c, a logged field b, a blank and c
                                            // filled, an extra error for a is added.
                                            if (forRetrievalOnly[tempValue].Length == 0 && sqlarray[tempValue] != missingFieldName)
                                            {
                                                // The extra errors copy the key names, values, types
                                                // and lengths from the parent line.
                                                FixableError reqFixableError = new FixableError(errorType, tableName, keyFieldName1, keyFieldValue1, 
                                                    keyFieldName2, keyFieldValue2, keyFieldName3, keyFieldValue3, keyFieldName4, keyFieldValue4, keyFieldName5, keyFieldValue5, sqlarray[tempValue], string.Empty);
                                                SetKeyFieldsDataType(fixableError.KeyFieldType1, fixableError.KeyFieldType2, fixableError.KeyFieldType3, fixableError.KeyFieldType4, ref reqFixableError);
                                                reqFixableError.KeyFieldType5 = fixableError.KeyFieldType5;
                                                reqFixableError.KeyFieldLength1 = fixableError.KeyFieldLength1;
                                                reqFixableError.KeyFieldLength2 = fixableError.KeyFieldLength2;
                                                reqFixableError.KeyFieldLength3 = fixableError.KeyFieldLength3;
                                                reqFixableError.KeyFieldLength4 = fixableError.KeyFieldLength4;
                                                reqFixableError.KeyFieldLength5 = fixableError.KeyFieldLength5;
                                                SetFixableErrorCompoundKey(fieldInfo, tableName, sqlarray[tempValue], ref reqFixableError);

                                                fixableErrorList.Add(reqFixableError);
                                            }
                                        }
                                    }

                                    returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);
                                }
                            }
                        }
                    }

                    // The logged error itself is added after any extra errors it produced.
                    fixableErrorList.Add(fixableError);
                }
            }

            return fixableErrorList;
        }

        /// <summary>
        /// Looks up the problem field's related field. If that relates to a job phase, bid item,
        /// service location or equipment, or ledger subaccount, it scans the table for a field
        /// related to the matching parent key. It reads that field's value from the error's record
        /// and stores it as JobKey, ClientKey or AccountKey, chosen by the first six characters of
        /// the parent key.
        /// </summary>
        private void SetFixableErrorCompoundKey(DataFunctions.FldPrp fieldInfo, string tableName, string missingDataForFieldName, ref FixableError fixableError)
        {
            string relatedField = tableName + "." + missingDataForFieldName;
            DBFunctions.Dbs_Get_Prp(relatedField, ref fieldInfo);

            // Determine if field is part of a compounded key.
            string compoundFieldName = string.Empty;
            switch (fieldInfo.RelFld)
            {
                case "jobphs.phsnum":
                case "biditm.itmnum":
                    compoundFieldName = "actrec.recnum";
                    break;
                case "srvloc.locnum":
                case "srveqp.eqpnum":
                    compoundFieldName = "reccln.recnum";
                    break;
                case "lgrsub.recnum":
                    compoundFieldName = "lgract.recnum";
                    break;
            }

            if (compoundFieldName.Length > 0)
            {
                // Get all the fields in the record
                string unusedString = "";
                string column_list = DBFunctions.Dbs_Fld_Lst(GlobalConstants.DtaPth, tableName, ref unusedString, ref unusedString);
                string listOfColumns = column_list.ToLower();
                string fieldName;
                string query;
                string existingKeyValue;
                string existingKeyField;
                string[] sqlarray;
                int[] iXInd;
                string[] sBinds;
                int lastRecord;
                int cursorPosition;
                int returnValue;

                while (listOfColumns.Length > 0)
                {
                    fieldName = MBString.Str_Nxt_Stx(ref listOfColumns, ",");
                    fieldName = fieldName.Trim();

                    // ok to filter out field with the same key and also known field wouldn't contain a reference, extra validate.
                    if (fieldName != "untlin.bllamt")
                    {
                        DBFunctions.Dbs_Get_Prp(fieldName, ref fieldInfo);
                        if (fieldInfo.RelFld == compoundFieldName)
                        {
                            existingKeyValue = string.Empty;
                            query = "Select " + fieldName + " from " + tableName + " Where ";
                            string whereClause = GetWhereClause(fixableError);
                            query = query + whereClause;
                            existingKeyField = fieldName;
                            sqlarray = new string[2];
                            iXInd = new int[2];
                            sBinds = new string[2];
                            lastRecord = 0;
                            cursorPosition = 0;
                            returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref existingKeyField, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);
                            if (returnValue != 0)
                            {
                                if (sqlarray[1].Length > 0)
                                {
                                    existingKeyValue = sqlarray[1];
                                }
                            }
                            returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);

                            // Substring(0, 6) is safe here because RelFld equals one of the parent
                            // keys matched above, all longer than six characters. If several
                            // fields hold a parent value, the last one read wins.
                            if (existingKeyValue.Length > 0)
                            {
                                switch (fieldInfo.RelFld.Substring(0, 6))
                                {
                                    case "actrec":
                                        fixableError.JobKey = existingKeyValue;
                                        break;
                                    case "reccln":
                                        fixableError.ClientKey = existingKeyValue;
                                        break;
                                    case "lgract":
                                        fixableError.AccountKey = existingKeyValue;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the parent's key types 1 to 4 onto a derived error. The caller copies type 5 and
        /// all lengths separately.
        /// </summary>
        private void SetKeyFieldsDataType(int keyFieldType1, int keyFieldType2, int keyFieldType3, int keyFieldType4, ref FixableError reqFixableError)
        {
            reqFixableError.KeyFieldType1 = keyFieldType1;
            reqFixableError.KeyFieldType2 = keyFieldType2;
            reqFixableError.KeyFieldType3 = keyFieldType3;
            reqFixableError.KeyFieldType4 = keyFieldType4;
        }

        /// <summary>
        /// Reads the table's required fields from FldLib in field-number order and stores them as a
        /// comma-separated list. actper and actprd are always left out, and so is the given field
        /// name, which the caller passes empty. For acpinv, apivln, rccpay and rcccrd, taxcde is
        /// included only for the Canada edition.
        /// </summary>
        private void GetRequiredFieldNames(string tableName, string missingDataForFieldName, ref Dictionary<string, string> requiredFields, bool isCanada)
        {
            int returnValue = 0;
            int lastRecord = 0;
            int cursorPosition = 0;
            string query = string.Empty;
            string fields = string.Empty;
            string[] sqlarray = new string[2];
            int[] iXInd = new int[2];
            string[] sBinds = new string[2];

            fields = "FldNme";
            // The table name is quoted with apostrophes doubled and a space before the closing
            // quote, the same literal shape that BuildWhereClauseForField produces.
            query = "Select " + fields + " From FldLib Where FldReq = 1 And TblNam = '" + tableName.Replace("'", "''") + " ' Order By fldlib.fldnum";

            returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref fields, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord);

            string requiredfield = string.Empty;
            string prefix = string.Empty;
            while (returnValue != 0)
            {
                // Don't add period or fiscal year to list of fields because users maintain that.
                if (missingDataForFieldName != sqlarray[1])
                {
                    switch (sqlarray[1])
                    {
                        case "actper":
                        case "actprd":
                            break;
                        default:
                            bool addField = false;
                            switch (tableName)
                            {
                                case "acpinv":
                                case "apivln":
                                case "rccpay":
                                case "rcccrd":
                                    if (sqlarray[1] == "taxcde")
                                    {
                                        if (isCanada)
                                        {
                                            addField = true;
                                        }
                                    }
                                    else
                                    {
                                        addField = true;
                                    }
                                    break;
                                default:
                                    addField = true;
                                    break;
                            }

                            if (addField)
                            {
                                requiredfield = requiredfield + prefix + sqlarray[1];
                                prefix = ",";
                            }
                            break;
                    }
                }
                returnValue = CBFunctions.Dbs_Nxt_Qry(0, sqlarray, fields, cursorPosition, iXInd, sBinds);
            }
            returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);
            requiredFields.Add(tableName, requiredfield);
        }

        /// <summary>
        /// Any exception during deletion is ignored, so closing or finishing is not interrupted. A
        /// log that could not be deleted is read again on the next open.
        /// </summary>
        private void DeleteErrorLog()
        {
            string migrationFile = Path.Combine(GlobalConstants.DtaPth, "zzz_FixableMigrationIssues.log");
            if (File.Exists(migrationFile))
            {
                try
                {
                    File.Delete(migrationFile);
                }
                catch (Exception)
                {

                }
            }
        
        }

        private List<VendorPriceFix> GetVendorPriceRecords(List<decimal>DuplicateRecords)
        {
            List<VendorPriceFix> fixList = new List<VendorPriceFix>();
            int returnValue = 0;
            int lastRecord = 0;
            int cursorPosition = 0;
            string query = string.Empty;
            string orderByClause = string.Empty;
            // Five selected fields plus an unused index 0 give six slots.
            string[] sqlarray = new string[6];
            int[] iXInd = new int[3];
            string[] sBinds = new string[3];

            orderByClause = "vndprc.recnum,vndprc.vndprf,vndprc.vndnum,vndprc.vndprc,vndprc.lstupd";
            query = "Select " + orderByClause + " From tkfprt,vndprc,tkfprt left join vndprc on tkfprt.recnum = vndprc.recnum Order By vndprc.recnum,vndprc.vndprf";

            returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref orderByClause, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord);

            decimal currentRecord = new decimal(0);
            decimal previousRecord = new decimal(0);
            int count = 0;
            int priceCount = 0;
            int previousPrice = 0;
            while (returnValue != 0)
            {
                currentRecord = MBString.Str_Num_Val(sqlarray[1]);
                priceCount = (int)MBString.Str_Num_Val(sqlarray[2]);

                if (DuplicateRecords.Contains(currentRecord))
                {
                    int fixedPrice = priceCount;
                    if (currentRecord != previousRecord)
                    {
                        count = 1;
                    }
                    else
                    {
                        count++;
                        if (priceCount == previousPrice)
                        {
                            fixedPrice++;
                        }

                    }
                    VendorPriceFix record = new VendorPriceFix(currentRecord, count, priceCount, fixedPrice, MBString.Str_Num_Val(sqlarray[3]), MBString.Str_Num_Val(sqlarray[4]), sqlarray[5]);
                    fixList.Add(record);

                    previousPrice = fixedPrice;
                }

                // previousRecord tracks every row read, not only rows of the given records, so a
                // new record always restarts the line count at 1.
                previousRecord = currentRecord;

                returnValue = CBFunctions.Dbs_Nxt_Qry(0, sqlarray, orderByClause, cursorPosition, iXInd, sBinds);
            }
            returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);
            return fixList;
        }
       
        /// <summary>
        /// The corrected row is checked only when Frm_Txt_Lfc returns -1, and unchecked otherwise.
        /// SelectedItems[0] requires a selected row.
        /// </summary>
        private void txtInvalidField_Leave(object sender, EventArgs e)
        {
            if (FormManager.Frm_Txt_Lfc(txtInvalidField) == -1)
            {
                lstInvalidEntries.SelectedItems[0].Checked = true;
            }
            else
            {
                lstInvalidEntries.SelectedItems[0].Checked = false;
            }
        }

        /// <summary>
        /// The invalid-entry boxes share the same change counter and FormManager key handling as
        /// the missing-field boxes.
        /// </summary>
        private void txtInvalidField_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            int shift = (int)eventArgs.KeyData / 65536;

            FormManager.Frm_Key_Dwn(txtInvalidField, keyCode, shift, ref _ChangesMissingField);
        }

        private void txtInvalidField_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref _ChangesMissingField, ref keyAscii, txtInvalidField);

            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        private void txtInvalidField_Enter(object sender, EventArgs e)
        {
            FormManager.Frm_Txt_Gfc(ref _ChangesMissingField, txtInvalidField);
        }

        /// <summary>
        /// The inline editor is placed by column bounds at edit time, so it is hidden while a
        /// column is resized.
        /// </summary>
        private void lstInvalidEntries_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            txtInvalidField.Visible = false;
            btnInvalidLookUp.Visible = false;
        }

        private void lstInvalidEntries_DoubleClick(System.Object sender, System.EventArgs e)
        {
            btnInvalidEntryDrill_Click(btnInvalidEntryDrill, e);
        }

        private void lstInvalidEntries_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            btnCorrectInvalidEntries.Enabled = lstInvalidEntries.CheckedItems.Count > 0;
        }

        private void lstInvalidEntries_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            if (keyAscii == 27)
            {
                keyAscii = 0;
                this.Close();
            }
        }

        /// <summary>
        /// Same role as the missing-field selection handler, but the GUID is read from column 5.
        /// Only user-focused selections are handled.
        /// </summary>
        private void lstInvalidEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstInvalidEntries.Focused && lstInvalidEntries.SelectedItems.Count > 0)
            {
                btnInvalidEntryDrill.Enabled = true;
                _currentInvalidEntryKeyValue = lstInvalidEntries.SelectedItems[0].Text;
                _currentInvalidEntryErrorGUID = lstInvalidEntries.SelectedItems[0].SubItems[5].Text;

                FixableError reqFixableError = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == _currentInvalidEntryErrorGUID);

                txtInvalidField.DataField = _currentTable + "." + reqFixableError.MissingDataOrInvalidEntryFieldName;
                txtInvalidBulkEntry.DataField = txtInvalidField.DataField;
                txtInvalidBulkEntry.Enabled = true;

                DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
                DBFunctions.Dbs_Get_Prp(txtInvalidField.DataField, ref fieldInfo);
                bool isVisibleBulkLookUp = fieldInfo.RelFld.Length > 0;
                btnInvalidBulkLookUp.Visible = isVisibleBulkLookUp;

                SetCompoundKeyGlobalConstant(reqFixableError);
            }
            else
            {
                txtInvalidBulkEntry.Enabled = false;
                btnInvalidBulkLookUp.Visible = false;
            }
        }

        /// <summary>
        /// Only column 3, Corrected Data, is editable. The lookup button is shown beside the editor
        /// when the field has a related field.
        /// </summary>
        private void lstInvalidEntries_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (e.SubItem == 3)
            {
                DataFunctions.FldPrp prpInfo = new DataFunctions.FldPrp();
                DBFunctions.Dbs_Get_Prp(txtInvalidField.DataField, ref prpInfo);
                bool isLookUpButtonVisible = prpInfo.RelFld.Length > 0;

                subItemClicked = true;
                lstInvalidEntries.StartEditing(txtInvalidField, e.Item, e.SubItem, btnLookUp, isLookUpButtonVisible);

                if (isLookUpButtonVisible)
                {
                    btnInvalidLookUp.Visible = true;
                    btnInvalidBulkLookUp.Visible = true;
                    int left = txtInvalidField.Left + txtInvalidField.Width;
                    int top = txtInvalidField.Top;
                    int width = btnLookUp.Width;
                    int height = txtInvalidField.Height;
                    btnInvalidLookUp.SetBounds(left, top, width, height);
                }
                else
                {
                    btnInvalidLookUp.Visible = false;
                    btnInvalidBulkLookUp.Visible = false;
                }
            }
            else
            {
                btnInvalidLookUp.Visible = false;
            }
        }

        /// <summary>
        /// Opens the lookup for the inline editor, then restarts editing on column 3 of the
        /// selected row so the editor is placed over that cell again.
        /// </summary>
        private void btnInvalidLookUp_Click(object sender, EventArgs e)
        {
            string tempAccountLookUp;
            txtInvalidField.Visible = true;
            tempAccountLookUp = lstInvalidEntries.SelectedItems[0].SubItems[3].Text;
            FormManager.Frm_Wnd_Clk(txtInvalidField, ref _ChangesMissingField);
            lstInvalidEntries_SubItemClicked(sender, new SubItemEventArgs(lstInvalidEntries.SelectedItems[0], 3));
        }

        private void txtInvalidBulkEntry_Enter(object sender, EventArgs e)
        {
            // set focus back to list view when this bulk entry box was made visible by the enter key.
            if (subItemClicked)
            {
                FormManager.Frm_Set_Fcs(lstInvalidEntries);
                lstInvalidEntries_SelectedIndexChanged(sender, e);
                subItemClicked = false;
            }
            else
            {
                FormManager.Frm_Txt_Gfc(ref _ChangesMissingField, txtInvalidBulkEntry);
            }
        }

        private void txtInvalidBulkEntry_TextChanged(object sender, EventArgs e)
        {
            btnAddToInvalidList.Enabled = txtInvalidBulkEntry.Text.Length > 0;
        }

        private void txtInvalidBulkEntry_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref _ChangesMissingField, ref keyAscii, txtInvalidBulkEntry);

            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        private void txtInvalidBulkEntry_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            int shift = (int)eventArgs.KeyData / 65536;
            FormManager.Frm_Key_Dwn(txtInvalidBulkEntry, keyCode, shift, ref _ChangesMissingField);
        }

        private void txtInvalidBulkEntry_Leave(object sender, EventArgs e)
        {
            FormManager.Frm_Txt_Lfc(txtInvalidBulkEntry);
        }

        private void btnInvalidBulkLookUp_Click(object sender, EventArgs e)
        {
            FormManager.Frm_Wnd_Clk(txtInvalidBulkEntry, ref _ChangesMissingField);
        }

        /// <summary>
        /// Opens the record's screen, then re-reads the field. Any non-blank stored value is copied
        /// into the Corrected Data cell of the matching row, and the change counter is restored
        /// afterwards.
        /// </summary>
        private void btnInvalidEntryDrill_Click(object sender, EventArgs e)
        {
            GlobalConstants.DlgDrl = _currentInvalidEntryKeyValue;
            FormManager.Frm_Shw_Tbl(_currentTable);

            FixableError reqFixableError = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == _currentInvalidEntryErrorGUID);
            string query = GetQueryForFixableError(reqFixableError);
            string fields = reqFixableError.MissingDataOrInvalidEntryFieldName;
            string[] sqlarray = new string[2];
            int[] iXInd = new int[2];
            string[] sBinds = new string[2];
            int lastRecord = 0;
            int cursorPosition = 0;
            int returnValue = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, query, sqlarray, ref fields, ref cursorPosition, ref iXInd, ref sBinds, ref lastRecord, true);
            int changes = _ChangesMissingField;

            if (returnValue != 0 && sqlarray[1].Length > 0)
            {
                for (int i = 0; i < lstInvalidEntries.Items.Count; i++)
                {
                    if (_currentInvalidEntryErrorGUID == lstInvalidEntries.Items[i].SubItems[5].Text)
                    {
                        lstInvalidEntries.Items[i].SubItems[3].Text = sqlarray[1];
                    }
                }
            }
            returnValue = CBFunctions.Dbs_Cls_Qry(ref cursorPosition, sBinds);
            _ChangesMissingField = changes;
        }

        /// <summary>
        /// Writes each checked row's Corrected Data value into its record's field, with no
        /// validation pass before the writes. Rows whose update reports success are removed from
        /// the list and from _fixableErrors, and failed rows stay checked.
        /// </summary>
        private void btnCorrectInvalidEntries_Click(object sender, EventArgs e)
        {
            StatusBar1.Items[0].Text = string.Empty;
            FixableError reqFixableError;
            Cursor.Current = Cursors.WaitCursor;
            List<string> foundQualifiedFieldsToUpdatedGUID = new List<string>();

            bool isPeriodChanged = false;
            DataFunctions.FldPrp fieldInfo = new DataFunctions.FldPrp();
            string query;

            foreach (ListViewItem item in lstInvalidEntries.CheckedItems)
            {
                string errorGuid = item.SubItems[5].Text;
                reqFixableError = _fixableErrors.SingleOrDefault(x => x.ErrorGUID == errorGuid);
                
                if (reqFixableError != null)
                {
                    query = GetQueryForFixableError(reqFixableError);
                    if (DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, query,
                        reqFixableError.MissingDataOrInvalidEntryFieldName, item.SubItems[3].Text) > 0)
                    {
                        // Determine if the account or subaccount has been changed, display for the user to recalculate the balance 
                        // ...on the Period and Fiscal Year Management screen
                        DBFunctions.Dbs_Get_Prp(_currentTable + "." + reqFixableError.MissingDataOrInvalidEntryFieldName, ref fieldInfo);
                        if (fieldInfo.RelFld == "lgract.recnum" || fieldInfo.RelFld == "lgrsub.recnum")
                        {
                            isPeriodChanged = true;
                        }
                        _errorsFixed += 1;
                        foundQualifiedFieldsToUpdatedGUID.Add(errorGuid);
                    }
                }
            }

            string itemErrorGUID;
            foreach (ListViewItem item in lstInvalidEntries.CheckedItems)
            {
                itemErrorGUID = item.SubItems[5].Text;
                if (foundQualifiedFieldsToUpdatedGUID.Contains(itemErrorGUID))
                {
                    lstInvalidEntries.Items.Remove(item);
                }
            }  

            // Remove corrected errors from migration list
            RemoveErrorsFromList(foundQualifiedFieldsToUpdatedGUID);

            txtTotalErrorsFixed.Text = _errorsFixed.ToString();

            btnCorrectInvalidEntries.Enabled = false;
            btnInvalidEntryDrill.Enabled = false;
            _ChangesMissingField = 0;

            Cursor.Current = Cursors.Default;

            if (isPeriodChanged)
            {
                MBMessageBox.mbMsgBox("Reminder: Since you have corrected a related account or subaccount, you may have to Recalculate Balances on screen 1-6 Period and Fiscal Year Management.");
            }
        }

        /// <summary>
        /// Copies the bulk value into the Corrected Data cell of every selected row and checks
        /// those rows. All selected rows must show the same field description in column 1, or
        /// nothing is changed.
        /// </summary>
        private void btnAddToInvalidList_Click(object sender, EventArgs e)
        {
            string fieldType = string.Empty;
            foreach (ListViewItem item in lstInvalidEntries.SelectedItems)
            {
                if (fieldType.Length == 0)
                {
                    fieldType = item.SubItems[1].Text;
                }
                else
                {
                    if (item.SubItems[1].Text != fieldType)
                    {
                        MBMessageBox.mbMsgBox("Unable to add the entries to the list because all the fields must be the same type.");
                        return;
                    }
                }
            }
            // Set missing data and default button 
            foreach (ListViewItem item in lstInvalidEntries.SelectedItems)
            {
                item.SubItems[3].Text = txtInvalidBulkEntry.Text;
                item.Checked = true;
            }

            // Reset 
            txtInvalidBulkEntry.Text = string.Empty;
            btnInvalidLookUp.Visible = false;
        }

        private bool IsValidEntry(string table, string field, string entry)
        {
            bool isValid = true;
            string tempString = string.Empty;
            string checkq = string.Empty;
            DataFunctions.FldPrp fieldPrprities = new DataFunctions.FldPrp();
            string fieldName = table + "." + field;
            DBFunctions.Dbs_Get_Prp(fieldName, ref fieldPrprities);

            checkq = entry; 
            tempString = fieldName;
            switch (fieldPrprities.FldTyp)
            {
                // Type F accepts any value.
                case "F":
                    break;
                case "N":
                    if (checkq.Length > 0)
                    {
                        if (ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, checkq.Trim(), "1234567890"))
                        {
                            isValid = false;
                        }
                    }
                    break;
                // Type X is valid exactly when Frm_Vfy_Rou accepts the value.
                case "X":
                    if (checkq.Length > 0)
                    {
                        if (FormManager.Frm_Vfy_Rou(checkq) == false)
                        {
                            isValid = false;
                        }
                    }
                    break;
                // The value is trimmed and cut to the field length. It is then invalid if any word
                // starts with a quote or apostrophe, that is, if a space is followed by one. For
                // example, "Bob 'Jr'" fails.
                case "Y":
                    // allow leading quote mark, but not before spaces.
                    checkq = checkq.Trim().Substring(0, System.Math.Min(checkq.Trim().Length, fieldPrprities.FldLen));
                    // can contain a quote but not a leading quote
                    if (checkq.IndexOf(" \"") >= 0)
                    {
                        return false;
                    }
                    // Can contain an apostrophe but not a leading apostrophe.
                    if (checkq.IndexOf(" '") >= 0)
                    {
                        return false;
                    }
                    break;
                case "D":
                    if (checkq.Length > 0)
                    {
                        tempString = string.Empty;
                        if (ZalriRix.DateUtilities.MBDate.ValidateAndFormat(checkq, out tempString) == false)
                        {
                            isValid = false;
                        }
                    }
                    break;
                // After dashes are removed, the value must be exactly 9 digits. For example,
                // "123-45-6789" becomes "123456789". The Canada edition also requires
                // IsValidCanadianSIN to accept it.
                case "C":
                    if (checkq.Length > 0)
                    {
                        tempString = checkq.Replace("-", "");
                        if (tempString.Length == 9 && MBString.IsNumeric(tempString))
                        {
                            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                checkq = tempString.Substring(0, 3) + "-" + tempString.Substring(3, 2) + "-" + tempString.Substring(5);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada && !MBString.IsValidCanadianSIN(tempString))
                            {
                                isValid = false;
                            }
                        }
                        else
                        {
                            isValid = false;
                        }
                    }
                    break;
                // Unlike N, this test also runs on an empty value.
                case "I":
                    if (ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, checkq, "0123456789"))
                    {
                        isValid = false;
                    }
                    break;
                // Without a related field, the number must lie within LowVal to HghVal; for
                // example, 150 fails a range of 1 to 99. With a related field, the value is
                // resolved to a record in the related table and must have a non-blank description.
                // A value with no spaces that Str_Not_Ins flags against digits and dots is
                // resolved by name through Dbs_Fnd_Nme.
                case "R":
                case "S":
                    string relatedFieldDescription = string.Empty;
                    decimal relatedRecordNumber = new decimal(0);
                    decimal genLedgerType = new decimal(0);
                    string assignFileName = string.Empty;
                    string fieldConvert = string.Empty;

                    if (checkq.Trim().Length > 0)
                    {
                        if (fieldPrprities.RelFld == "")
                        {
                            if (MBString.Str_Num_Val(checkq) < fieldPrprities.LowVal || MBString.Str_Num_Val(checkq) > fieldPrprities.HghVal)
                            {
                                return false;
                            }
                            checkq = MBString.Str_Num_Val(checkq).ToString();
                            if (checkq.Trim() != "0")
                            {
                                decimal newValue = MBString.Str_Num_Val(checkq);
                                checkq = newValue.ToString(fieldConvert).Trim();
                            }
                        }
                        else
                        {
                            assignFileName =
                                fieldPrprities.RelFld.Substring(0, System.Math.Min(fieldPrprities.RelFld.Length, 6));
                            // For a ledger subaccount with a control account set, the account's
                            // ledger type chooses which table the subaccount number belongs to.
                            if (assignFileName.ToUpper() == "LGRSUB" && GlobalConstants.CtlAct.Length > 0)
                            {
                                genLedgerType = MBString.Str_Num_Val(GlobalConstants.CtlAct);
                                if (genLedgerType == GlobalConstants.LgrDed[4]
                                    || genLedgerType == GlobalConstants.LgrDed[5]
                                    || genLedgerType == GlobalConstants.LgrDed[7])
                                {
                                    assignFileName = "eqpmnt";
                                }
                                if (genLedgerType == GlobalConstants.LgrDed[1])
                                {
                                    assignFileName = "actrec";
                                }
                                if (genLedgerType == GlobalConstants.LgrDed[2])
                                {
                                    assignFileName = "reccln";
                                }
                                if (genLedgerType == GlobalConstants.LgrDed[6])
                                {
                                    assignFileName = "actpay";
                                }
                            }
                            if (fieldPrprities.RelFld == "tkfprt.recnum" && checkq.IndexOf(" - ") + 1 == 0 &&
                                ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, checkq, "1234567890"))
                            {
                                return false;
                            }
                            if (checkq.IndexOf(' ') + 1 == 0 &&
                                ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, checkq, "1234567890."))
                            {
                                relatedRecordNumber = DBFunctions.Dbs_Fnd_Nme(GlobalConstants.DtaPth, assignFileName, checkq);
                            }
                            else
                            {
                                relatedRecordNumber = MBString.Str_Num_Val(checkq);
                            }

                            // A subcon value with " - " after its first character and a ";" later
                            // on is accepted without a description check.
                            if (fieldPrprities.RelFld.ToLower() == "subcon.recnum" && checkq.IndexOf(" - ") + 1 > 1 &&
                                checkq.IndexOf(';') + 1 > checkq.IndexOf(" - ") + 1)
                            {
                                // get out of validate block give us the line number of subcon dt to carry forth to invoice
                            }
                            else
                            {
                                if (relatedRecordNumber > new decimal(0))
                                {
                                    relatedFieldDescription = DBFunctions.Dbs_Red_Dsc(GlobalConstants.DtaPth, assignFileName,
                                        relatedRecordNumber.ToString());

                                    // A description of one to six spaces, or an empty one, means
                                    // the related record could not be resolved. An empty
                                    // description is still accepted when the related table is
                                    // sbcnln.
                                    switch (relatedFieldDescription)
                                    {
                                        case (" "):
                                            return false;
                                        case ("  "):
                                            return false;
                                        case ("   "):
                                            return false;
                                        case ("    "):
                                            return false;
                                        case ("     "):
                                            return false;
                                        case ("      "):
                                            return false;
                                    }
                                    if (relatedFieldDescription.Length == 0 && assignFileName.ToLower() != "sbcnln")
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    break;
                // The value may hold only digits and the letters T, H, D, Y, M and O. It must
                // carry TH with a number from 1 to 31, DY with a number up to 360, or MO with a
                // number from 1 to 36. For example, if Str_Num_Val reads 45 and the text has MO,
                // the value fails.
                case "T":
                    // Just to get both case error messages
                    if (checkq.Trim().Length > 0)
                    {
                        string strgPrcAndInd = checkq.ToUpper();
                        decimal decimalPrcAndInd = MBString.Str_Num_Val(strgPrcAndInd);

                        if (ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, strgPrcAndInd, "01234567890THDYMO"))
                        {
                            return false;
                        }
                        if (decimalPrcAndInd >= new decimal(0))
                        {
                            if (strgPrcAndInd.IndexOf("TH") >= 0)
                            {
                                if (decimalPrcAndInd > new decimal(31) || decimalPrcAndInd < new decimal(1))
                                {
                                    return false;
                                }
                            }
                            else if (strgPrcAndInd.IndexOf("DY") >= 0)
                            {
                                if (decimalPrcAndInd > new decimal(360))
                                {
                                    return false;
                                }
                            }
                            else if (strgPrcAndInd.IndexOf("MO") >= 0)
                            {
                                if (decimalPrcAndInd > new decimal(36) || decimalPrcAndInd < new decimal(1))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                // The code is matched with a trailing comma, so only a whole two-letter entry
                // matches. For example, "CA" matches "CA," but "C" is rejected by the length test.
                // A code not in the list fails under the US edition. Under the Canada edition, it
                // passes only as US or ZZ for the tax-state fields, or as ZZ for the province
                // field.
                case "P":
                    checkq = checkq.Trim().ToUpper();
                    if ("AL,AK,AR,AZ,CA,CO,CT,DE,DC,FL,GA,HI,ID,IL,IN,IA,KS,KY,LA,ME,MD,MA,MI,MN,MS,MO,MT,NE,NH,NJ,NM,NV,NY,NC,ND,OH,OK,OR,PA,RI,SC,SD,TN,TX,UT,VT,VA,WA,WV,WI,WY,PR,GU,VI,AB,BC,MB,NB,NL,NS,NT,NU,ON,PE,QC,SK,YT,"
                                .IndexOf(checkq + ",") + 1 == 0 || checkq.Length == 1)
                    {
                        if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                        {
                            return false;
                        }
                        else if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            // if tracking province, only US is allowed.
                            // if tracking zone, only zz is allowed, US not allowed.
                            if (tempString.ToUpper() == "EMPLOY.TAXSTE" || tempString.ToUpper() == "PAYREC.TAXSTE")
                            {
                                if (checkq.ToUpper() != "US" && checkq.ToUpper() != "ZZ")
                                {
                                    return false;
                                }
                            }
                            else if (tempString.ToUpper() == "CA_TAX.PRVABR")
                            {
                                if (checkq.ToUpper() != "ZZ")
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    break;
                case "Z":
                    if (!IsValidTime(checkq))
                    {
                        return false;
                    }
                    break;
                // Any non-empty value must start with Y or N.
                case "B":
                    checkq = checkq.Trim().ToUpper();
                    if (!checkq.StartsWith("Y") && !checkq.StartsWith("N") && checkq.Length > 0)
                    {
                        return false;
                    }
                    break;
            }

            return isValid;
        }

        /// <summary>
        /// Accepts an empty string. Otherwise it removes a trailing AM or PM, then reads hours and
        /// minutes split at "." or ":", or as HHMM when four characters remain, or as hours only.
        /// It requires an hour from 1 to 24 and minutes from 0 to 59. For example, "9:30 PM" gives
        /// 9 and 30 and is valid, while "0000" gives hour 0 and fails.
        /// </summary>
        private  bool IsValidTime(string TimStr)
        {
            string String2 = string.Empty;
            string String3 = string.Empty;
            decimal Float2 = new decimal(0);
            decimal Float3 = new decimal(0);
            int Charsep = 0;
            string AmPmStrg = string.Empty;
            bool IsValidTime = true;

            TimStr = TimStr.Trim().ToUpper();
            if (TimStr.Length > 0)
            {
                if (TimStr.EndsWith("AM") || TimStr.EndsWith("PM"))
                {
                    AmPmStrg = TimStr.Substring(TimStr.Length - System.Math.Min(TimStr.Length, 2));
                    TimStr = TimStr.Substring(0, TimStr.Length - 2).Trim();
                }
                Charsep = MBString.Str_Ins_Tbl(0, TimStr, ".:");
                if (Charsep > 0)
                {
                    Float3 = System.Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, System.Math.Min(TimStr.Length, Charsep))));
                    Float2 = System.Math.Floor(MBString.Str_Num_Val(TimStr.Substring(Charsep + 1)));
                }
                else if (TimStr.Length == 4)
                {
                    Float3 = System.Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, System.Math.Min(TimStr.Length, 2))));
                    Float2 = System.Math.Floor(MBString.Str_Num_Val(TimStr.Substring(TimStr.Length - System.Math.Min(TimStr.Length, 2))));
                }
                else
                {
                    Float3 = System.Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, System.Math.Min(TimStr.Length, 2))));
                    Float2 = new decimal(0);
                }
                if (Float3 > new decimal(24) || Float2 > new decimal(59) || Float3 <= new decimal(0) || Float2 < new decimal(0))
                {
                    IsValidTime = false;
                }
            }
            return IsValidTime;
        }

        #endregion

        #region Dispose

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns lstDuplicateRecords because
            // that list is constructed with it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnAddMissingField;
        private System.Windows.Forms.Button btnMissingFieldDrill;
        private System.Windows.Forms.Label label6;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbErrorInTable;
        private System.Windows.Forms.Label lblFixableErrorCount;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtTotalFixableErrors;
        private System.Windows.Forms.Label label1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtTotalErrorsFixed;
        /// <summary>
        /// Columns are Record, Missing Field, Added Missing Data and Additional Record Details.
        /// Load adds the hidden GUID column at index 4.
        /// </summary>
        private ZalriRix.MasterBuilder.CodePort.Controls.ListViewEx lstMissingRequiredFields;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtMissingField;
        private System.Windows.Forms.ColumnHeader Record;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnAddToList;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtBulkEntry;
        private System.Windows.Forms.Label lblBulkUpdate;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button btnLookUp;
        private System.Windows.Forms.Button btnBulkLookUp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnDuplicateRemoved;
        private System.Windows.Forms.Button btnAssignNewRecord;
        private System.Windows.Forms.Button btnDuplicateRecordDrill;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Its columns are created at runtime, one per table field plus a hidden GUID column.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.MbListView lstDuplicateRecords;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel panel11;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtInvalidField;
        private System.Windows.Forms.Button btnInvalidLookUp;
        /// <summary>
        /// Columns 0 to 5 are Record, Invalid Field, Invalid Data, Corrected Data, Additional
        /// Record Details and the zero-width GUID column.
        /// </summary>
        private ZalriRix.MasterBuilder.CodePort.Controls.ListViewEx lstInvalidEntries;
        private System.Windows.Forms.ColumnHeader columnRecord;
        private System.Windows.Forms.ColumnHeader columnInvalidFieldName;
        private System.Windows.Forms.ColumnHeader columnInvalidEntry;
        private System.Windows.Forms.ColumnHeader columnCorrectedEntry;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Button btnInvalidEntryDrill;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnInvalidBulkLookUp;
        private System.Windows.Forms.Button btnCorrectInvalidEntries;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtInvalidBulkEntry;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ColumnHeader columnRecordDetail;
        private System.Windows.Forms.ColumnHeader columnGUID;
        private System.Windows.Forms.Button btnAddToInvalidList;
        private System.Windows.Forms.Panel panel13;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;

        #endregion

        /// <summary>
        /// Designer layout and event wiring. label3's initial text comes from the form's resources
        /// and is captured in Shown as the default duplicate instructions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataMigrationUtility));
            this.txtTotalErrorsFixed = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTotalFixableErrors = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblFixableErrorCount = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbErrorInTable = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnDuplicateRemoved = new System.Windows.Forms.Button();
            this.btnAssignNewRecord = new System.Windows.Forms.Button();
            this.btnDuplicateRecordDrill = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lstDuplicateRecords = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.txtMissingField = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.btnLookUp = new System.Windows.Forms.Button();
            this.lstMissingRequiredFields = new ZalriRix.MasterBuilder.CodePort.Controls.ListViewEx();
            this.Record = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnMissingFieldDrill = new System.Windows.Forms.Button();
            this.lblBulkUpdate = new System.Windows.Forms.Label();
            this.btnBulkLookUp = new System.Windows.Forms.Button();
            this.btnAddMissingField = new System.Windows.Forms.Button();
            this.txtBulkEntry = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.btnAddToList = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.txtInvalidField = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.btnInvalidLookUp = new System.Windows.Forms.Button();
            this.lstInvalidEntries = new ZalriRix.MasterBuilder.CodePort.Controls.ListViewEx();
            this.columnRecord = new System.Windows.Forms.ColumnHeader();
            this.columnInvalidFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnInvalidEntry = new System.Windows.Forms.ColumnHeader();
            this.columnCorrectedEntry = new System.Windows.Forms.ColumnHeader();
            this.columnRecordDetail = new System.Windows.Forms.ColumnHeader();
            this.columnGUID = new System.Windows.Forms.ColumnHeader();
            this.panel10 = new System.Windows.Forms.Panel();
            this.btnAddToInvalidList = new System.Windows.Forms.Button();
            this.btnInvalidEntryDrill = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnInvalidBulkLookUp = new System.Windows.Forms.Button();
            this.btnCorrectInvalidEntries = new System.Windows.Forms.Button();
            this.txtInvalidBulkEntry = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel9.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtTotalErrorsFixed
            // 
            this.txtTotalErrorsFixed.BackColor = System.Drawing.SystemColors.Control;
            this.txtTotalErrorsFixed.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtTotalErrorsFixed.DataChanged = true;
            this.txtTotalErrorsFixed.DataField = "";
            this.txtTotalErrorsFixed.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTotalErrorsFixed.HideCaret = false;
            this.txtTotalErrorsFixed.KillF7Default = false;
            this.txtTotalErrorsFixed.Location = new System.Drawing.Point(255, 43);
            this.txtTotalErrorsFixed.MaximumSize = new System.Drawing.Size(175, 23);
            this.txtTotalErrorsFixed.MinimumSize = new System.Drawing.Size(58, 23);
            this.txtTotalErrorsFixed.Name = "txtTotalErrorsFixed";
            this.txtTotalErrorsFixed.ReadOnly = true;
            this.txtTotalErrorsFixed.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtTotalErrorsFixed.SelectTextOnEnter = true;
            this.txtTotalErrorsFixed.Size = new System.Drawing.Size(175, 23);
            this.txtTotalErrorsFixed.SuppressMessages = false;
            this.txtTotalErrorsFixed.SuppressSelectOnFocus = false;
            this.txtTotalErrorsFixed.TabIndex = 55;
            this.txtTotalErrorsFixed.TabStop = false;
            this.txtTotalErrorsFixed.Tag = "";
            this.txtTotalErrorsFixed.Text = "0";
            this.txtTotalErrorsFixed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(66, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(187, 17);
            this.label1.TabIndex = 54;
            this.label1.Text = "Total issues fixed:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtTotalFixableErrors
            // 
            this.txtTotalFixableErrors.BackColor = System.Drawing.SystemColors.Control;
            this.txtTotalFixableErrors.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtTotalFixableErrors.DataChanged = true;
            this.txtTotalFixableErrors.DataField = "";
            this.txtTotalFixableErrors.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTotalFixableErrors.HideCaret = false;
            this.txtTotalFixableErrors.KillF7Default = false;
            this.txtTotalFixableErrors.Location = new System.Drawing.Point(255, 14);
            this.txtTotalFixableErrors.MaximumSize = new System.Drawing.Size(175, 23);
            this.txtTotalFixableErrors.MinimumSize = new System.Drawing.Size(58, 23);
            this.txtTotalFixableErrors.Name = "txtTotalFixableErrors";
            this.txtTotalFixableErrors.ReadOnly = true;
            this.txtTotalFixableErrors.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtTotalFixableErrors.SelectTextOnEnter = true;
            this.txtTotalFixableErrors.Size = new System.Drawing.Size(175, 23);
            this.txtTotalFixableErrors.SuppressMessages = false;
            this.txtTotalFixableErrors.SuppressSelectOnFocus = false;
            this.txtTotalFixableErrors.TabIndex = 53;
            this.txtTotalFixableErrors.TabStop = false;
            this.txtTotalFixableErrors.Tag = "";
            this.txtTotalFixableErrors.Text = "0";
            this.txtTotalFixableErrors.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblFixableErrorCount
            // 
            this.lblFixableErrorCount.Location = new System.Drawing.Point(14, 21);
            this.lblFixableErrorCount.Name = "lblFixableErrorCount";
            this.lblFixableErrorCount.Size = new System.Drawing.Size(239, 17);
            this.lblFixableErrorCount.TabIndex = 36;
            this.lblFixableErrorCount.Text = "Total issues from migration:";
            this.lblFixableErrorCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(66, 76);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(187, 17);
            this.label6.TabIndex = 35;
            this.label6.Text = "Display issues in table";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbErrorInTable
            // 
            this.cmbErrorInTable.DataChanged = false;
            this.cmbErrorInTable.DataField = "";
            this.cmbErrorInTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbErrorInTable.FormattingEnabled = true;
            this.cmbErrorInTable.Location = new System.Drawing.Point(255, 72);
            this.cmbErrorInTable.Name = "cmbErrorInTable";
            this.cmbErrorInTable.Size = new System.Drawing.Size(175, 23);
            this.cmbErrorInTable.TabIndex = 34;
            this.cmbErrorInTable.Tag = "";
            this.cmbErrorInTable.SelectedIndexChanged += new System.EventHandler(this.cmbErrorInTable_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.ItemSize = new System.Drawing.Size(80, 22);
            this.tabControl1.Location = new System.Drawing.Point(14, 111);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(909, 323);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(901, 293);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Duplicate Records";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(901, 293);
            this.panel2.TabIndex = 13;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnDuplicateRemoved);
            this.panel5.Controls.Add(this.btnAssignNewRecord);
            this.panel5.Controls.Add(this.btnDuplicateRecordDrill);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 244);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(901, 49);
            this.panel5.TabIndex = 60;
            // 
            // btnDuplicateRemoved
            // 
            this.btnDuplicateRemoved.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnDuplicateRemoved.BackColor = System.Drawing.SystemColors.Control;
            this.btnDuplicateRemoved.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDuplicateRemoved.Enabled = false;
            this.btnDuplicateRemoved.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDuplicateRemoved.Location = new System.Drawing.Point(720, 12);
            this.btnDuplicateRemoved.Name = "btnDuplicateRemoved";
            this.btnDuplicateRemoved.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDuplicateRemoved.Size = new System.Drawing.Size(163, 29);
            this.btnDuplicateRemoved.TabIndex = 12;
            this.btnDuplicateRemoved.Text = "Remove Duplicates";
            this.btnDuplicateRemoved.UseVisualStyleBackColor = true;
            this.btnDuplicateRemoved.Click += new System.EventHandler(this.btnDuplicateRemoved_Click);
            // 
            // btnAssignNewRecord
            // 
            this.btnAssignNewRecord.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnAssignNewRecord.BackColor = System.Drawing.SystemColors.Control;
            this.btnAssignNewRecord.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAssignNewRecord.Enabled = false;
            this.btnAssignNewRecord.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAssignNewRecord.Location = new System.Drawing.Point(527, 12);
            this.btnAssignNewRecord.Name = "btnAssignNewRecord";
            this.btnAssignNewRecord.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAssignNewRecord.Size = new System.Drawing.Size(163, 29);
            this.btnAssignNewRecord.TabIndex = 11;
            this.btnAssignNewRecord.Text = "Assign New Record#";
            this.btnAssignNewRecord.UseVisualStyleBackColor = true;
            this.btnAssignNewRecord.Visible = false;
            this.btnAssignNewRecord.Click += new System.EventHandler(this.btnAssignNewRecord_Click);
            // 
            // btnDuplicateRecordDrill
            // 
            this.btnDuplicateRecordDrill.BackColor = System.Drawing.SystemColors.Control;
            this.btnDuplicateRecordDrill.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDuplicateRecordDrill.Enabled = false;
            this.btnDuplicateRecordDrill.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDuplicateRecordDrill.Location = new System.Drawing.Point(12, 12);
            this.btnDuplicateRecordDrill.Name = "btnDuplicateRecordDrill";
            this.btnDuplicateRecordDrill.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDuplicateRecordDrill.Size = new System.Drawing.Size(105, 29);
            this.btnDuplicateRecordDrill.TabIndex = 8;
            this.btnDuplicateRecordDrill.Text = "Drill Down";
            this.btnDuplicateRecordDrill.UseVisualStyleBackColor = true;
            this.btnDuplicateRecordDrill.Click += new System.EventHandler(this.btnDuplicateRecordDrill_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lstDuplicateRecords);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 100);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(901, 193);
            this.panel3.TabIndex = 59;
            // 
            // lstDuplicateRecords
            // 
            this.lstDuplicateRecords.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.lstDuplicateRecords.BackColor = System.Drawing.SystemColors.Window;
            this.lstDuplicateRecords.CheckBoxes = true;
            this.lstDuplicateRecords.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstDuplicateRecords.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstDuplicateRecords.FullRowSelect = true;
            this.lstDuplicateRecords.GridLines = true;
            this.lstDuplicateRecords.HideSelection = false;
            this.lstDuplicateRecords.IsDoubleBuffered = false;
            this.lstDuplicateRecords.Location = new System.Drawing.Point(15, 6);
            this.lstDuplicateRecords.Name = "lstDuplicateRecords";
            this.lstDuplicateRecords.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstDuplicateRecords.Size = new System.Drawing.Size(872, 132);
            this.lstDuplicateRecords.TabIndex = 1;
            this.lstDuplicateRecords.UseCompatibleStateImageBehavior = false;
            this.lstDuplicateRecords.View = System.Windows.Forms.View.Details;
            this.lstDuplicateRecords.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstDuplicateRecords_ColumnClick);
            this.lstDuplicateRecords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstDuplicateRecords_ItemCheck);
            this.lstDuplicateRecords.SelectedIndexChanged += new System.EventHandler(this.lstDuplicateRecords_SelectedIndexChanged);
            this.lstDuplicateRecords.DoubleClick += new System.EventHandler(this.lstDuplicateRecords_DoubleClick);
            this.lstDuplicateRecords.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstDuplicateRecords_KeyPress);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(901, 100);
            this.panel1.TabIndex = 58;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(192)));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(15, 8);
            this.label3.Margin = new System.Windows.Forms.Padding(3);
            this.label3.MaximumSize = new System.Drawing.Size(870, 0);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(6, 5, 3, 4);
            this.label3.Size = new System.Drawing.Size(869, 56);
            this.label3.TabIndex = 58;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.panel4);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(901, 293);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Records Missing Required Fields";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.panel8);
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(901, 293);
            this.panel4.TabIndex = 5;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.txtMissingField);
            this.panel8.Controls.Add(this.btnLookUp);
            this.panel8.Controls.Add(this.lstMissingRequiredFields);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 66);
            this.panel8.Margin = new System.Windows.Forms.Padding(0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(901, 180);
            this.panel8.TabIndex = 73;
            // 
            // txtMissingField
            // 
            this.txtMissingField.AcceptsReturn = true;
            this.txtMissingField.BackColor = System.Drawing.SystemColors.Window;
            this.txtMissingField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMissingField.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtMissingField.DataChanged = true;
            this.txtMissingField.DataField = "";
            this.txtMissingField.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMissingField.HideCaret = false;
            this.txtMissingField.KillF7Default = false;
            this.txtMissingField.Location = new System.Drawing.Point(366, 69);
            this.txtMissingField.MaxLength = 0;
            this.txtMissingField.Name = "txtMissingField";
            this.txtMissingField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtMissingField.SelectTextOnEnter = true;
            this.txtMissingField.Size = new System.Drawing.Size(252, 16);
            this.txtMissingField.SuppressMessages = false;
            this.txtMissingField.SuppressSelectOnFocus = false;
            this.txtMissingField.TabIndex = 63;
            this.txtMissingField.Text = "txtMissingField";
            this.txtMissingField.Visible = false;
            this.txtMissingField.Enter += new System.EventHandler(this.txtMissingField_Enter);
            this.txtMissingField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMissingField_KeyDown);
            this.txtMissingField.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMissingField_KeyPress);
            this.txtMissingField.Leave += new System.EventHandler(this.txtMissingField_Leave);
            // 
            // btnLookUp
            // 
            this.btnLookUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnLookUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnLookUp.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnLookUp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnLookUp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnLookUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLookUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnLookUp.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.btnLookUp.Location = new System.Drawing.Point(643, 69);
            this.btnLookUp.Name = "btnLookUp";
            this.btnLookUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnLookUp.Size = new System.Drawing.Size(17, 20);
            this.btnLookUp.TabIndex = 68;
            this.btnLookUp.TabStop = false;
            this.btnLookUp.UseVisualStyleBackColor = false;
            this.btnLookUp.Visible = false;
            this.btnLookUp.Click += new System.EventHandler(this.btnLookUp_Click);
            // 
            // lstMissingRequiredFields
            // 
            this.lstMissingRequiredFields.AllowColumnReorder = true;
            this.lstMissingRequiredFields.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.lstMissingRequiredFields.CheckBoxes = true;
            this.lstMissingRequiredFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Record,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lstMissingRequiredFields.DoubleClickActivation = false;
            this.lstMissingRequiredFields.FullRowSelect = true;
            this.lstMissingRequiredFields.GridLines = true;
            this.lstMissingRequiredFields.HideSelection = false;
            this.lstMissingRequiredFields.Location = new System.Drawing.Point(15, 11);
            this.lstMissingRequiredFields.Name = "lstMissingRequiredFields";
            this.lstMissingRequiredFields.Size = new System.Drawing.Size(871, 163);
            this.lstMissingRequiredFields.TabIndex = 11;
            this.lstMissingRequiredFields.UseCompatibleStateImageBehavior = false;
            this.lstMissingRequiredFields.View = System.Windows.Forms.View.Details;
            this.lstMissingRequiredFields.SubItemClicked += new ZalriRix.MasterBuilder.CodePort.Controls.SubItemEventHandler(this.lstMissingRequiredFields_SubItemClicked);
            this.lstMissingRequiredFields.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstMissingRequiredFields_ColumnWidthChanging);
            this.lstMissingRequiredFields.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstMissingRequiredFields_ItemChecked);
            this.lstMissingRequiredFields.SelectedIndexChanged += new System.EventHandler(this.lstMissingRequiredFields_SelectedIndexChanged);
            this.lstMissingRequiredFields.DoubleClick += new System.EventHandler(this.lstMissingRequiredFields_DoubleClick);
            this.lstMissingRequiredFields.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstMissingRequiredFields_KeyPress);
            // 
            // Record
            // 
            this.Record.Text = "Record";
            this.Record.Width = 100;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Missing Field";
            this.columnHeader1.Width = 175;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Added Missing Data";
            this.columnHeader2.Width = 240;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Additional Record Details";
            this.columnHeader3.Width = 200;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.label4);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(901, 66);
            this.panel7.TabIndex = 72;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(192)));
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point(15, 10);
            this.label4.MaximumSize = new System.Drawing.Size(870, 0);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(6, 5, 3, 4);
            this.label4.Size = new System.Drawing.Size(756, 26);
            this.label4.TabIndex = 70;
            this.label4.Text = "Warning: Adding missing required fields, may require a recalculation of the recor" +
                "d, or in some cases, the record should be voided or deleted.";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnMissingFieldDrill);
            this.panel6.Controls.Add(this.lblBulkUpdate);
            this.panel6.Controls.Add(this.btnBulkLookUp);
            this.panel6.Controls.Add(this.btnAddMissingField);
            this.panel6.Controls.Add(this.txtBulkEntry);
            this.panel6.Controls.Add(this.btnAddToList);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 246);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(901, 47);
            this.panel6.TabIndex = 71;
            // 
            // btnMissingFieldDrill
            // 
            this.btnMissingFieldDrill.BackColor = System.Drawing.SystemColors.Control;
            this.btnMissingFieldDrill.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMissingFieldDrill.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMissingFieldDrill.Location = new System.Drawing.Point(13, 9);
            this.btnMissingFieldDrill.Name = "btnMissingFieldDrill";
            this.btnMissingFieldDrill.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnMissingFieldDrill.Size = new System.Drawing.Size(105, 29);
            this.btnMissingFieldDrill.TabIndex = 8;
            this.btnMissingFieldDrill.Text = "Drill Down";
            this.btnMissingFieldDrill.UseVisualStyleBackColor = true;
            this.btnMissingFieldDrill.Click += new System.EventHandler(this.btnMissingFieldDrill_Click);
            // 
            // lblBulkUpdate
            // 
            this.lblBulkUpdate.Location = new System.Drawing.Point(124, 13);
            this.lblBulkUpdate.Name = "lblBulkUpdate";
            this.lblBulkUpdate.Size = new System.Drawing.Size(187, 17);
            this.lblBulkUpdate.TabIndex = 64;
            this.lblBulkUpdate.Text = "Missing Data Bulk Entry";
            this.lblBulkUpdate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnBulkLookUp
            // 
            this.btnBulkLookUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnBulkLookUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnBulkLookUp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnBulkLookUp.FlatAppearance.BorderSize = 0;
            this.btnBulkLookUp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnBulkLookUp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnBulkLookUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBulkLookUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBulkLookUp.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.btnBulkLookUp.Location = new System.Drawing.Point(538, 11);
            this.btnBulkLookUp.Name = "btnBulkLookUp";
            this.btnBulkLookUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnBulkLookUp.Size = new System.Drawing.Size(20, 23);
            this.btnBulkLookUp.TabIndex = 69;
            this.btnBulkLookUp.TabStop = false;
            this.btnBulkLookUp.UseVisualStyleBackColor = false;
            this.btnBulkLookUp.Visible = false;
            this.btnBulkLookUp.Click += new System.EventHandler(this.btnBulkLookUp_Click);
            // 
            // btnAddMissingField
            // 
            this.btnAddMissingField.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnAddMissingField.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddMissingField.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAddMissingField.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddMissingField.Location = new System.Drawing.Point(720, 7);
            this.btnAddMissingField.Name = "btnAddMissingField";
            this.btnAddMissingField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAddMissingField.Size = new System.Drawing.Size(163, 29);
            this.btnAddMissingField.TabIndex = 10;
            this.btnAddMissingField.Text = "Add Missing Fields";
            this.btnAddMissingField.UseVisualStyleBackColor = true;
            this.btnAddMissingField.Click += new System.EventHandler(this.btnAddMissingField_Click);
            // 
            // txtBulkEntry
            // 
            this.txtBulkEntry.AcceptsReturn = true;
            this.txtBulkEntry.BackColor = System.Drawing.SystemColors.Window;
            this.txtBulkEntry.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtBulkEntry.DataChanged = true;
            this.txtBulkEntry.DataField = "";
            this.txtBulkEntry.Enabled = false;
            this.txtBulkEntry.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtBulkEntry.HideCaret = false;
            this.txtBulkEntry.KillF7Default = true;
            this.txtBulkEntry.Location = new System.Drawing.Point(313, 10);
            this.txtBulkEntry.MaxLength = 0;
            this.txtBulkEntry.Name = "txtBulkEntry";
            this.txtBulkEntry.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtBulkEntry.SelectTextOnEnter = true;
            this.txtBulkEntry.Size = new System.Drawing.Size(224, 23);
            this.txtBulkEntry.SuppressMessages = false;
            this.txtBulkEntry.SuppressSelectOnFocus = false;
            this.txtBulkEntry.TabIndex = 65;
            this.txtBulkEntry.TextChanged += new System.EventHandler(this.txtBulkEntry_TextChanged);
            this.txtBulkEntry.Enter += new System.EventHandler(this.txtBulkEntry_Enter);
            this.txtBulkEntry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBulkEntry_KeyDown);
            this.txtBulkEntry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBulkEntry_KeyPress);
            this.txtBulkEntry.Leave += new System.EventHandler(this.txtBulkEntry_Leave);
            // 
            // btnAddToList
            // 
            this.btnAddToList.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddToList.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAddToList.Enabled = false;
            this.btnAddToList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddToList.Location = new System.Drawing.Point(574, 7);
            this.btnAddToList.Name = "btnAddToList";
            this.btnAddToList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAddToList.Size = new System.Drawing.Size(98, 29);
            this.btnAddToList.TabIndex = 66;
            this.btnAddToList.Text = "Add to List";
            this.btnAddToList.UseVisualStyleBackColor = true;
            this.btnAddToList.Click += new System.EventHandler(this.btnAddToList_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel13);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(901, 293);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Records with Invalid Non-Blank Entries ";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.panel11);
            this.panel13.Controls.Add(this.panel10);
            this.panel13.Controls.Add(this.panel9);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(901, 293);
            this.panel13.TabIndex = 77;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.SystemColors.Control;
            this.panel11.Controls.Add(this.txtInvalidField);
            this.panel11.Controls.Add(this.btnInvalidLookUp);
            this.panel11.Controls.Add(this.lstInvalidEntries);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 53);
            this.panel11.Margin = new System.Windows.Forms.Padding(0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(901, 187);
            this.panel11.TabIndex = 75;
            // 
            // txtInvalidField
            // 
            this.txtInvalidField.AcceptsReturn = true;
            this.txtInvalidField.BackColor = System.Drawing.SystemColors.Window;
            this.txtInvalidField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInvalidField.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtInvalidField.DataChanged = true;
            this.txtInvalidField.DataField = "";
            this.txtInvalidField.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtInvalidField.HideCaret = false;
            this.txtInvalidField.KillF7Default = false;
            this.txtInvalidField.Location = new System.Drawing.Point(340, 78);
            this.txtInvalidField.MaxLength = 0;
            this.txtInvalidField.Name = "txtInvalidField";
            this.txtInvalidField.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtInvalidField.SelectTextOnEnter = true;
            this.txtInvalidField.Size = new System.Drawing.Size(252, 16);
            this.txtInvalidField.SuppressMessages = false;
            this.txtInvalidField.SuppressSelectOnFocus = false;
            this.txtInvalidField.TabIndex = 63;
            this.txtInvalidField.Text = "txtInvalidField";
            this.txtInvalidField.Visible = false;
            this.txtInvalidField.Enter += new System.EventHandler(this.txtInvalidField_Enter);
            this.txtInvalidField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInvalidField_KeyDown);
            this.txtInvalidField.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInvalidField_KeyPress);
            this.txtInvalidField.Leave += new System.EventHandler(this.txtInvalidField_Leave);
            // 
            // btnInvalidLookUp
            // 
            this.btnInvalidLookUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnInvalidLookUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnInvalidLookUp.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnInvalidLookUp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnInvalidLookUp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnInvalidLookUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInvalidLookUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnInvalidLookUp.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.btnInvalidLookUp.Location = new System.Drawing.Point(643, 78);
            this.btnInvalidLookUp.Name = "btnInvalidLookUp";
            this.btnInvalidLookUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnInvalidLookUp.Size = new System.Drawing.Size(17, 20);
            this.btnInvalidLookUp.TabIndex = 68;
            this.btnInvalidLookUp.TabStop = false;
            this.btnInvalidLookUp.UseVisualStyleBackColor = false;
            this.btnInvalidLookUp.Visible = false;
            this.btnInvalidLookUp.Click += new System.EventHandler(this.btnInvalidLookUp_Click);
            // 
            // lstInvalidEntries
            // 
            this.lstInvalidEntries.AllowColumnReorder = true;
            this.lstInvalidEntries.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.lstInvalidEntries.CheckBoxes = true;
            this.lstInvalidEntries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnRecord,
            this.columnInvalidFieldName,
            this.columnInvalidEntry,
            this.columnCorrectedEntry,
            this.columnRecordDetail,
            this.columnGUID});
            this.lstInvalidEntries.DoubleClickActivation = false;
            this.lstInvalidEntries.FullRowSelect = true;
            this.lstInvalidEntries.GridLines = true;
            this.lstInvalidEntries.HideSelection = false;
            this.lstInvalidEntries.Location = new System.Drawing.Point(13, 18);
            this.lstInvalidEntries.Name = "lstInvalidEntries";
            this.lstInvalidEntries.Size = new System.Drawing.Size(871, 152);
            this.lstInvalidEntries.TabIndex = 11;
            this.lstInvalidEntries.UseCompatibleStateImageBehavior = false;
            this.lstInvalidEntries.View = System.Windows.Forms.View.Details;
            this.lstInvalidEntries.SubItemClicked += new ZalriRix.MasterBuilder.CodePort.Controls.SubItemEventHandler(this.lstInvalidEntries_SubItemClicked);
            this.lstInvalidEntries.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstInvalidEntries_ColumnWidthChanging);
            this.lstInvalidEntries.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstInvalidEntries_ItemChecked);
            this.lstInvalidEntries.SelectedIndexChanged += new System.EventHandler(this.lstInvalidEntries_SelectedIndexChanged);
            this.lstInvalidEntries.DoubleClick += new System.EventHandler(this.lstInvalidEntries_DoubleClick);
            this.lstInvalidEntries.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstInvalidEntries_KeyPress);
            // 
            // columnRecord
            // 
            this.columnRecord.Text = "Record";
            this.columnRecord.Width = 100;
            // 
            // columnInvalidFieldName
            // 
            this.columnInvalidFieldName.Text = "Invalid Field";
            this.columnInvalidFieldName.Width = 175;
            // 
            // columnInvalidEntry
            // 
            this.columnInvalidEntry.Text = "Invalid Data";
            this.columnInvalidEntry.Width = 175;
            // 
            // columnCorrectedEntry
            // 
            this.columnCorrectedEntry.Text = "Corrected Data";
            this.columnCorrectedEntry.Width = 175;
            // 
            // columnRecordDetail
            // 
            this.columnRecordDetail.Text = "Additional Record Details";
            this.columnRecordDetail.Width = 225;
            // 
            // columnGUID
            // 
            this.columnGUID.Width = 0;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.Control;
            this.panel10.Controls.Add(this.btnAddToInvalidList);
            this.panel10.Controls.Add(this.btnInvalidEntryDrill);
            this.panel10.Controls.Add(this.label7);
            this.panel10.Controls.Add(this.btnInvalidBulkLookUp);
            this.panel10.Controls.Add(this.btnCorrectInvalidEntries);
            this.panel10.Controls.Add(this.txtInvalidBulkEntry);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel10.Location = new System.Drawing.Point(0, 240);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(901, 53);
            this.panel10.TabIndex = 74;
            // 
            // btnAddToInvalidList
            // 
            this.btnAddToInvalidList.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddToInvalidList.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAddToInvalidList.Enabled = false;
            this.btnAddToInvalidList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddToInvalidList.Location = new System.Drawing.Point(564, 8);
            this.btnAddToInvalidList.Name = "btnAddToInvalidList";
            this.btnAddToInvalidList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAddToInvalidList.Size = new System.Drawing.Size(98, 29);
            this.btnAddToInvalidList.TabIndex = 70;
            this.btnAddToInvalidList.Text = "Add to List";
            this.btnAddToInvalidList.UseVisualStyleBackColor = true;
            this.btnAddToInvalidList.Click += new System.EventHandler(this.btnAddToInvalidList_Click);
            // 
            // btnInvalidEntryDrill
            // 
            this.btnInvalidEntryDrill.BackColor = System.Drawing.SystemColors.Control;
            this.btnInvalidEntryDrill.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnInvalidEntryDrill.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnInvalidEntryDrill.Location = new System.Drawing.Point(13, 9);
            this.btnInvalidEntryDrill.Name = "btnInvalidEntryDrill";
            this.btnInvalidEntryDrill.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnInvalidEntryDrill.Size = new System.Drawing.Size(105, 29);
            this.btnInvalidEntryDrill.TabIndex = 8;
            this.btnInvalidEntryDrill.Text = "Drill Down";
            this.btnInvalidEntryDrill.UseVisualStyleBackColor = true;
            this.btnInvalidEntryDrill.Click += new System.EventHandler(this.btnInvalidEntryDrill_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(124, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(187, 17);
            this.label7.TabIndex = 64;
            this.label7.Text = "Correcting Invalid Data Bulk Entry";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnInvalidBulkLookUp
            // 
            this.btnInvalidBulkLookUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnInvalidBulkLookUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnInvalidBulkLookUp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnInvalidBulkLookUp.FlatAppearance.BorderSize = 0;
            this.btnInvalidBulkLookUp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnInvalidBulkLookUp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnInvalidBulkLookUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInvalidBulkLookUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnInvalidBulkLookUp.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.btnInvalidBulkLookUp.Location = new System.Drawing.Point(538, 11);
            this.btnInvalidBulkLookUp.Name = "btnInvalidBulkLookUp";
            this.btnInvalidBulkLookUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnInvalidBulkLookUp.Size = new System.Drawing.Size(20, 23);
            this.btnInvalidBulkLookUp.TabIndex = 69;
            this.btnInvalidBulkLookUp.TabStop = false;
            this.btnInvalidBulkLookUp.UseVisualStyleBackColor = false;
            this.btnInvalidBulkLookUp.Visible = false;
            this.btnInvalidBulkLookUp.Click += new System.EventHandler(this.btnInvalidBulkLookUp_Click);
            // 
            // btnCorrectInvalidEntries
            // 
            this.btnCorrectInvalidEntries.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnCorrectInvalidEntries.BackColor = System.Drawing.SystemColors.Control;
            this.btnCorrectInvalidEntries.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCorrectInvalidEntries.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCorrectInvalidEntries.Location = new System.Drawing.Point(720, 7);
            this.btnCorrectInvalidEntries.Name = "btnCorrectInvalidEntries";
            this.btnCorrectInvalidEntries.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCorrectInvalidEntries.Size = new System.Drawing.Size(163, 29);
            this.btnCorrectInvalidEntries.TabIndex = 10;
            this.btnCorrectInvalidEntries.Text = "Correct Invalid Entries";
            this.btnCorrectInvalidEntries.UseVisualStyleBackColor = true;
            this.btnCorrectInvalidEntries.Click += new System.EventHandler(this.btnCorrectInvalidEntries_Click);
            // 
            // txtInvalidBulkEntry
            // 
            this.txtInvalidBulkEntry.AcceptsReturn = true;
            this.txtInvalidBulkEntry.BackColor = System.Drawing.SystemColors.Window;
            this.txtInvalidBulkEntry.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtInvalidBulkEntry.DataChanged = true;
            this.txtInvalidBulkEntry.DataField = "";
            this.txtInvalidBulkEntry.Enabled = false;
            this.txtInvalidBulkEntry.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtInvalidBulkEntry.HideCaret = false;
            this.txtInvalidBulkEntry.KillF7Default = true;
            this.txtInvalidBulkEntry.Location = new System.Drawing.Point(313, 10);
            this.txtInvalidBulkEntry.MaxLength = 0;
            this.txtInvalidBulkEntry.Name = "txtInvalidBulkEntry";
            this.txtInvalidBulkEntry.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtInvalidBulkEntry.SelectTextOnEnter = true;
            this.txtInvalidBulkEntry.Size = new System.Drawing.Size(224, 23);
            this.txtInvalidBulkEntry.SuppressMessages = false;
            this.txtInvalidBulkEntry.SuppressSelectOnFocus = false;
            this.txtInvalidBulkEntry.TabIndex = 65;
            this.txtInvalidBulkEntry.TextChanged += new System.EventHandler(this.txtInvalidBulkEntry_TextChanged);
            this.txtInvalidBulkEntry.Enter += new System.EventHandler(this.txtInvalidBulkEntry_Enter);
            this.txtInvalidBulkEntry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInvalidBulkEntry_KeyDown);
            this.txtInvalidBulkEntry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInvalidBulkEntry_KeyPress);
            this.txtInvalidBulkEntry.Leave += new System.EventHandler(this.txtInvalidBulkEntry_Leave);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.SystemColors.Control;
            this.panel9.Controls.Add(this.label5);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Margin = new System.Windows.Forms.Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(901, 53);
            this.panel9.TabIndex = 73;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(192)));
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Location = new System.Drawing.Point(15, 10);
            this.label5.MaximumSize = new System.Drawing.Size(870, 0);
            this.label5.Name = "label5";
            this.label5.Padding = new System.Windows.Forms.Padding(6, 5, 3, 4);
            this.label5.Size = new System.Drawing.Size(785, 26);
            this.label5.TabIndex = 70;
            this.label5.Text = "Warning: Correcting invalid non-blank entries, may require a recalculation of the" +
                " record, or in some cases, the record should be voided or deleted.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(192)));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(456, 14);
            this.label2.MaximumSize = new System.Drawing.Size(500, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(6, 5, 3, 4);
            this.label2.Size = new System.Drawing.Size(425, 26);
            this.label2.TabIndex = 56;
            this.label2.Text = "WARNING: You must have a backup of this company data before continuing.";
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 445);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(939, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 68;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(118, 17);
            this.StatuBar1.Text = "toolStripStatusLabel1";
            // 
            // DataMigrationUtility
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(939, 467);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtTotalErrorsFixed);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTotalFixableErrors);
            this.Controls.Add(this.lblFixableErrorCount);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbErrorInTable);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(955, 375);
            this.Name = "DataMigrationUtility";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Data Migration Utility";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DataMigrationUtility_FormClosed);
            this.Load += new System.EventHandler(this.DataMigrationUtility_Load);
            this.Shown += new System.EventHandler(this.DataMigrationUtility_Shown);
            this.Resize += new System.EventHandler(this.DataMigrationUtility_Resize);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Nested Types

        /// <summary>
        /// One entry per column of the current table. It carries the qualified field name, the
        /// localized caption, the type from GetFieldDataType and the field length used when padding
        /// string values in where clauses.
        /// </summary>
        private sealed class DuplicateRecordColum
        {
            public int OrdinalPosition { get; set; }
            public string FieldName { get; set; }
            public string DisplayName { get; set; }
            public int FieldType { get; set; }
            public int FieldLength { get; set; }

            public DuplicateRecordColum(int ordinalPosition, string fieldName, string displayName, int fieldType, int fieldLength)
            {
                OrdinalPosition = ordinalPosition;
                FieldName = fieldName;
                DisplayName = displayName;
                FieldType = fieldType;
                FieldLength = fieldLength;
            }
        }

        /// <summary>
        /// Carries one displayed cell of a duplicate row: the owning error's GUID, whether the row
        /// is checked, the column ordinal, the field name and the value.
        /// </summary>
        private sealed class DuplicateRecordDisplayedColumnInfo
        {
            public string FixableErrorGUID { get; set; }
            public bool IsChecked { get; set; }
            public int OrdinalPosition { get; set; }
            public string FieldName { get; set; }
            public string FieldValue { get; set; }

            public DuplicateRecordDisplayedColumnInfo(string fixableErrorGUID, bool isChecked, int ordinalPosition, string fieldName, string fieldValue)
            {
                FixableErrorGUID = fixableErrorGUID;
                IsChecked = isChecked;
                OrdinalPosition = ordinalPosition;
                FieldName = fieldName;
                FieldValue = fieldValue;
            }
        }

        /// <summary>
        /// One logged or derived issue in one record, identified by up to five key name and value
        /// pairs. The constructor leaves every key type as Undefined and every length as 0, so
        /// callers must fill them from field properties before building queries. JobKey, ClientKey
        /// and AccountKey stay empty until SetFixableErrorCompoundKey finds a parent value.
        /// </summary>
        private sealed class FixableError
        {
            public int ErrorType { get; set; }
            public string TableName { get; set; }
            public string KeyFieldName1 { get; set; }
            public string KeyFieldValue1 { get; set; }
            public int KeyFieldType1 { get; set; }
            public int KeyFieldLength1 { get; set; }
            public string KeyFieldName2 { get; set; }
            public string KeyFieldValue2 { get; set; }
            public int KeyFieldType2 { get; set; }
            public int KeyFieldLength2 { get; set; }
            public string KeyFieldName3 { get; set; }
            public string KeyFieldValue3 { get; set; }
            public int KeyFieldType3 { get; set; }
            public int KeyFieldLength3 { get; set; }
            public string KeyFieldName4 { get; set; }
            public string KeyFieldValue4 { get; set; }
            public int KeyFieldType4 { get; set; }
            public int KeyFieldLength4 { get; set; }
            public string KeyFieldName5 { get; set; }
            public string KeyFieldValue5 { get; set; }
            public int KeyFieldType5 { get; set; }
            public int KeyFieldLength5 { get; set; }
            public string MissingDataOrInvalidEntryFieldName { get; set; }
            public string InvalidEntry { get; set; }
            public string ErrorGUID { get; set; }
            public string JobKey { get; set; }
            public string ClientKey { get; set; }
            public string AccountKey { get; set; }

            public FixableError(int errorType, string tableName, string keyFieldName1, string keyFieldValue1, string keyFieldName2, string keyFieldValue2,
                string keyFieldName3, string keyFieldValue3, string keyFieldName4, string keyFieldValue4, string keyFieldName5, string keyFieldValue5,
                string missingDataOrInvalidEntryFieldName, string invalidEntry)
            {
                ErrorType = errorType;
                TableName = tableName;
                KeyFieldName1 = keyFieldName1;
                KeyFieldValue1 = keyFieldValue1;
                KeyFieldType1 = 0;
                KeyFieldLength1 = 0;
                KeyFieldName2 = keyFieldName2;
                KeyFieldValue2 = keyFieldValue2;
                KeyFieldType2 = 0;
                KeyFieldLength2 = 0;
                KeyFieldName3 = keyFieldName3;
                KeyFieldValue3 = keyFieldValue3;
                KeyFieldType3 = 0;
                KeyFieldLength3 = 0;
                KeyFieldName4 = keyFieldName4;
                KeyFieldValue4 = keyFieldValue4;
                KeyFieldType4 = 0;
                KeyFieldLength4 = 0;
                KeyFieldName5 = keyFieldName5;
                KeyFieldValue5 = keyFieldValue5;
                KeyFieldType5 = 0;
                KeyFieldLength5 = 0;
                MissingDataOrInvalidEntryFieldName = missingDataOrInvalidEntryFieldName;
                InvalidEntry = invalidEntry;
                // A new GUID is made for every instance and is not written to the log, so GUIDs
                // differ on each load. They link list rows to errors only within one session.
                ErrorGUID = Guid.NewGuid().ToString();
                JobKey = string.Empty;
                ClientKey = string.Empty;
                AccountKey = string.Empty;
            }
        }

        /// <summary>
        /// One price line to rewrite. It holds the record number and the new line number, and the
        /// original preference, vendor, price and last-update text that locate the line, plus the
        /// preference to store.
        /// </summary>
        private sealed class VendorPriceFix
        {
            public decimal RecordNumber { get; set; }
            public int LineNumber { get; set; }
            public int OriginalPreference { get; set; }
            public int NewPreference { get; set; }
            public decimal Vendor { get; set; }
            public decimal Price { get; set; }
            public string LastUpdate { get; set; }

            public VendorPriceFix(decimal recordNumber, int lineNumber, int originalPreference, int newPrefernce, decimal vendor, decimal price, string lastUpdate)
            {
                RecordNumber = recordNumber;
                LineNumber = lineNumber;
                OriginalPreference = originalPreference;
                NewPreference = newPrefernce;
                Vendor = vendor;
                Price = price;
                LastUpdate = lastUpdate;
            }
        }

        #endregion
    }
}
