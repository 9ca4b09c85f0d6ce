/*
 * A dialog that shows one row for each user-defined field of a table, lets the user delete and
 * reorder those rows, and writes the result to the database when Save is clicked. SetUDFManager
 * must run before the form loads, because Load and every later handler read _udfMan. Row actions
 * only change in-memory state: they renumber and reposition the rows, queue deletions, set changes
 * to -1 and enable Save. Save then runs one transaction that deletes or flags definitions,
 * rewrites changed positions and drops columns, and afterwards refreshes the caches. DefInstance
 * gives callers a shared instance of the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using System.Reflection;
using System.Linq;

using ZalriRix.DataAccess;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using NorveTor.Database;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal class UserDefinedFieldsSetup : VbxForm
    {
        /// <summary>
        /// This is to set the UDF Manager. There is no real need to see this accessor anywhere else so it is internal.
        /// </summary>
        internal void SetUDFManager(UDFManager udfMan)
        {
            // Stores the manager whose ParentTable, UDFTable and UDFData drive every other method
            // here.
            _udfMan = udfMan;
        }

        private void UserDefinedFieldsSetup_Load(object eventSender, EventArgs eventArgs)
        {
            // The caption uses the parent table's description in singular form and is kept in
            // formBasicCaption so Shown can rebuild the title.
            formBasicCaption = "Modify " + MBString.GetSingularTableDescription(DBFunctions.GetTableDescription(_udfMan.ParentTable))  + " Custom Fields";
            Text = formBasicCaption;

            // The same key is passed again to Frm_Frm_Dft_Lite below and to Frm_Unl_Glb when the
            // form closes.
            nameForFormDefaults = _udfMan.UDFTable.ToUpper() + " FIELD SETUP";
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            
            // Rows are added in ascending DisplayOrder, so the field with the lowest order gets
            // rowNumber 1.
            foreach (UDFObject udfField in _udfMan.UDFData.OrderBy(o => o.DisplayOrder).ToList())
            {
                AddUserDefinedFieldRow(udfField.TableDotField);
            }

            FormManager.Frm_Frm_Dft_Lite(this, nameForFormDefaults);

            // At least one row must exist, because the last row is read by index. The height is
            // the last row's Top plus 142 DPI-scaled pixels for the button frame.
            Height = (userDefinedFieldRows[userDefinedFieldRows.Count - 1].Top + (int)(142 * GlobalConstants.dpiFactor));

            // The width is the border width (Width minus ClientSize.Width) plus one row and three
            // left margins. For example, a border of 16, a row of 480 and a margin of 20 give 16 +
            // 480 + 60 = 556.
            Width = (Width - ClientSize.Width) + userDefinedFieldRows[0].Width + userDefinedFieldRowLeftPos * 3; 
            // The smallest allowed height shows one row plus the same 142 scaled pixels and the
            // border.
            int minimumHeight = (Height - ClientSize.Height) + userDefinedFieldRows[0].Height + (int)(142 * GlobalConstants.dpiFactor);
            MinimumSize = new Size(Width, minimumHeight);
            // Setting the maximum to the current size lets the user shrink the form but not
            // stretch it past the full row list.
            MaximumSize = new Size(Width, Height);
            // The two buttons together span the width of the first row's sample box plus 2.
            int buttonsWidth = userDefinedFieldRows[0].txtSample.Width + 2;

            btnSave.Left = userDefinedFieldRows[0].txtSample.Left + userDefinedFieldRowLeftPos - 1;
            // Each button gets half of the span after a 4-pixel gap. At a DPI factor of 1 and a
            // span of 202, btnSave is (202 - 4) / 2 = 99 wide.
            btnSave.Width = (buttonsWidth - (int)(4 * GlobalConstants.dpiFactor)) / 2;
            cmdCancel.Left = btnSave.Right + (int)(4 * GlobalConstants.dpiFactor);
            // Cancel stretches to the sample box's right edge, so rounding in the halving never
            // leaves a gap on the right.
            cmdCancel.Width = userDefinedFieldRows[0].txtSample.Right + userDefinedFieldRowLeftPos - cmdCancel.Left + 1;

            // If the form runs off the screen, it is shortened one row height at a time until it
            // fits. The panel is AutoScroll, so the hidden rows can still be reached by scrolling.
            if (!FormManager.IsHeightFullyVisible(this))
            {
                foreach (UserDefinedFieldRow row in userDefinedFieldRows)
                {
                    Height -= row.Height;
                    if (FormManager.IsHeightFullyVisible(this))
                    {
                        break; // We can stop reducing Form height if it's fully visible
                    }
                }
            }

            // Resets changes after the load steps, so a freshly opened form counts as unchanged
            // when it is closed.
            changes = 0;
        }
        /// <summary>
        /// Add a new row to our form
        /// </summary>
        /// <param name="tableDotField"></param>
        private void AddUserDefinedFieldRow(string tableDotField)
        {
            UserDefinedFieldRow userRow = new UserDefinedFieldRow(tableDotField, true);

            userDefinedFieldRows.Add(userRow);
            // rowNumber is 1-based and equals the row's position at the time it is added.
            userRow.rowNumber = userDefinedFieldRows.Count;
            userRow.Parent = this.pnlUserDefinedFieldRows;
            userRow.Left = userDefinedFieldRowLeftPos;
            // Places the row at the first-row offset plus (n - 1) row heights. With a DPI factor
            // of 1 and rows 30 high, the third row sits at 40 + 60 = 100.
            userRow.Top = userDefinedFieldRowFirstRowTopPos + (userDefinedFieldRows.Count - 1) * userRow.Height;
            userRow.Show();
            
            // Each existing row is given the new total count, because adding a row changes the
            // count that every row works from.
            foreach (UserDefinedFieldRow row in userDefinedFieldRows)
            {
                row.SetMyButtons(userDefinedFieldRows.Count);
            }
        }

        /// <summary>
        /// Opens the properties form for the field of the given row.
        /// </summary>
        /// <param name="editRow"></param>
        public void EditUserDefinedFieldProperties(UserDefinedFieldRow editRow)
        {
            // Passes the manager and this row's field to the shared properties form before it is
            // shown.
            UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, editRow.TableDotField);
            FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance);
        }

        private void UserDefinedFieldsSetup_Shown(object sender, EventArgs e)
        {
            // The title is rebuilt once the form is shown, when its final Width is known.
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Deletion is only queued: nothing reaches the database until Save. A field whose row
        /// reports DeletedFieldHasData is also listed in UDFsToRemoveKeptInHistory, so that Save
        /// flags its definition instead of deleting it.
        /// </summary>
        public void DeleteUserDefinedField(UserDefinedFieldRow deleteRow)
        {
            btnSave.Enabled = true;

            int nextRowNumber = deleteRow.rowNumber;
            UDFsToRemove.Add(deleteRow.TableDotField);
            
            if (deleteRow.DeletedFieldHasData)
                UDFsToRemoveKeptInHistory.Add(deleteRow.TableDotField);
            
            // Any nonzero value marks unsaved work for FormClosing. -1 is used by every edit.
            changes = -1;

            deleteRow.Visible = false;
            deleteRow.Dispose();
            userDefinedFieldRows.Remove(deleteRow);
            // Rows below the deleted one move up one number and one row height. For example,
            // deleting row 2 of 4 renumbers rows 3 and 4 to 2 and 3. AutoScrollPosition.Y is zero
            // or negative when the panel is scrolled, so adding it turns the logical slot into a
            // panel coordinate.
            foreach (UserDefinedFieldRow upRow in userDefinedFieldRows)
            {
                if (upRow.rowNumber > nextRowNumber)
                {
                    upRow.rowNumber--;
                    upRow.Top = pnlUserDefinedFieldRows.AutoScrollPosition.Y + userDefinedFieldRowFirstRowTopPos + (upRow.rowNumber - 1) * upRow.Height;
                }
            }
            foreach (UserDefinedFieldRow row in userDefinedFieldRows)
            {
                row.SetMyButtons(userDefinedFieldRows.Count);
            }
        }

        /// <summary>
        /// Swaps the row with the one above it: the moved row takes the lower number, and the row
        /// that now shares that number is bumped down. Moving row 3 up makes it 2, and the old row
        /// 2 becomes 3. Tab order follows the new numbers.
        /// </summary>
        public void MoveRowUp(UserDefinedFieldRow moveRow)
        {
            btnSave.Enabled = true;
            moveRow.rowNumber = moveRow.rowNumber - 1;
            changes = -1;
            foreach (UserDefinedFieldRow row in userDefinedFieldRows)
            {
                if (row.rowNumber == moveRow.rowNumber && row != moveRow)
                {
                    row.rowNumber++;
                    moveRow.Top = pnlUserDefinedFieldRows.AutoScrollPosition.Y + userDefinedFieldRowFirstRowTopPos + (moveRow.rowNumber - 1) * moveRow.Height;
                    row.Top = pnlUserDefinedFieldRows.AutoScrollPosition.Y + userDefinedFieldRowFirstRowTopPos + (row.rowNumber - 1) * row.Height;
                    moveRow.TabIndex = moveRow.rowNumber;
                    row.TabIndex = row.rowNumber;
                    break;
                }
            }
            foreach (UserDefinedFieldRow row in userDefinedFieldRows)
            {
                row.SetMyButtons(userDefinedFieldRows.Count);
            }
        }

        /// <summary>
        /// Mirror of MoveRowUp: the moved row takes the next number, and the row that held that
        /// number moves up one.
        /// </summary>
        public void MoveRowDown(UserDefinedFieldRow moveRow)
        {
            btnSave.Enabled = true;
            moveRow.rowNumber = moveRow.rowNumber + 1;
            changes = -1;

            foreach (UserDefinedFieldRow row in userDefinedFieldRows)
            {
                if (row.rowNumber == moveRow.rowNumber && row != moveRow)
                {
                    row.rowNumber--;
                    moveRow.Top = pnlUserDefinedFieldRows.AutoScrollPosition.Y + userDefinedFieldRowFirstRowTopPos + (moveRow.rowNumber - 1) * (moveRow.Height);
                    row.Top = pnlUserDefinedFieldRows.AutoScrollPosition.Y + userDefinedFieldRowFirstRowTopPos + (row.rowNumber - 1) * row.Height;
                    moveRow.TabIndex = moveRow.rowNumber;
                    row.TabIndex = row.rowNumber;
                    break;
                }
            }
            foreach (UserDefinedFieldRow row in userDefinedFieldRows)
            {
                row.SetMyButtons(userDefinedFieldRows.Count);
            }
        }

        private void btnSave_Click(Object sender, EventArgs e)
        {
            // A single properties holder is refilled for each row through the ref call below.
            MiddleMan.FldPrp fieldPropertiesManager = new MiddleMan.FldPrp();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try 
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        foreach (string tableDotFieldRemove in UDFsToRemove)
                        {
                            // Drops the first seven characters of table.field to get the bare
                            // field name. For example, "abcdef.color" gives "color".
                            string nameOfFieldRemove = tableDotFieldRemove.Substring(7);
                            Dictionary<string, string> fieldValuesRemove = new Dictionary<string, string>();
                            fieldValuesRemove.Add("tblnam", _udfMan.UDFTable);
                            fieldValuesRemove.Add("fldnme", nameOfFieldRemove);

                            // Fields without data lose their udfdef row. Fields with data keep it,
                            // with delfld set to "1". The usrfld row is deleted in both cases.
                            if (!UDFsToRemoveKeptInHistory.Contains(tableDotFieldRemove))
                                MiddleMan.DeleteRecord(transaction, "udfdef", fieldValuesRemove);
                            else
                                MiddleMan.IsUpdatedField(transaction, "udfdef", "delfld", "1", fieldValuesRemove);

                            MiddleMan.DeleteRecord(transaction, "usrfld", fieldValuesRemove);

                            _udfMan.AddItemToUDFRemoveList(nameOfFieldRemove);
                        }
                        
                        // Since we don't have an order() as in VB6, we must do so here
                        var rowsToUpdate = userDefinedFieldRows.OrderBy(rows => rows.rowNumber).ToList();
                        foreach (UserDefinedFieldRow row in rowsToUpdate)
                        {
                            // The stored name is lowercased but row.TableDotField is not, so a
                            // match needs the row's name to already be lowercase.
                            UDFObject getUDFObj = _udfMan.UDFData.Where(tableFields => tableFields.TableDotField.ToLower() == row.TableDotField).FirstOrDefault();
                            if (getUDFObj != null)
                            {
                                MiddleMan.Dbs_Get_Prp_New(row.TableDotField, ref fieldPropertiesManager);
                                // FldNum is zero-based and rowNumber is 1-based. Only fields whose
                                // stored position differs are written. A row numbered 3 with
                                // FldNum 2 is skipped; with FldNum 4 it is rewritten as 2.
                                if (fieldPropertiesManager.FldNum != (row.rowNumber - 1))
                                {
                                    Dictionary<string, string> fieldValuesUpdate = new Dictionary<string, string>();
                                    string nameOfFieldRemove = row.TableDotField.Substring(7);
                                    fieldValuesUpdate.Add("tblnam", _udfMan.UDFTable);
                                    fieldValuesUpdate.Add("fldnme", nameOfFieldRemove);

                                    MiddleMan.IsUpdatedRecord(transaction, "udfdef", "fldnum", (row.rowNumber - 1).ToString(), fieldValuesUpdate);

                                    var updatedSingleItem = _udfMan.UDFData.Where(tableFields => tableFields.TableDotField.ToLower() == row.TableDotField).FirstOrDefault();
                                    if (updatedSingleItem != null)
                                    {
                                        // Marks the reorder so the cache refresh after commit runs
                                        // even when nothing was removed.
                                        _udfMan.ChangedDisplayOrder = true;
                                        updatedSingleItem.DisplayOrder = (row.rowNumber - 1); // Update in the master list as well.
                                    }
                                }
                            }
                        }
                        // The columns are dropped in the same transaction after the definition
                        // rows are changed, in dbo and also in the snapshot schema when that table
                        // exists. Any SQLException before Commit skips the commit and all later
                        // steps.
                        foreach (string tableDotFieldRemove in UDFsToRemove)
                        {
                            string nameOfFieldRemove = tableDotFieldRemove.Substring(7);
                            transaction.DropUDFColumn("dbo", _udfMan.ParentTable, _udfMan.UDFTable, nameOfFieldRemove);
                            if (transaction.HasSnapshotTable(_udfMan.UDFTable))
                                transaction.DropUDFColumn("dbo_SnapShot", _udfMan.ParentTable, _udfMan.UDFTable, nameOfFieldRemove);
                        }
                        transaction.Commit();

                        // Removals trigger a full refresh of the stored column cache and the field
                        // library. A reorder alone clears only this UDF table's entry. Both paths
                        // then reload the static field properties.
                        if (UDFsToRemove.Count > 0 || _udfMan.ChangedDisplayOrder)
                        {
                            if (UDFsToRemove.Count > 0)
                            {
                                // Each name in RemovedUDFColumns is turned back into table.field
                                // and its entry is taken out of UDFData.
                                foreach (var removedField in _udfMan.RemovedUDFColumns)
                                {
                                    var tableNameField = _udfMan.UDFTable + "." + removedField;
                                    var folded = _udfMan.UDFData.SingleOrDefault(x => x.TableDotField == tableNameField);
                                    if (folded != null)
                                        _udfMan.UDFData.Remove(folded);
                                }

                                // Once no user-defined fields remain, the manager's
                                // IsBoltedEntryScreen is switched off.
                                if (_udfMan.UDFData != null && _udfMan.UDFData.Count == 0)
                                    _udfMan.IsBoltedEntryScreen = false; 
                                DatabaseConnection.singleton.Database.ExecuteNonQuery("EXEC [Common].[Refresh_LoadStaticColumnPropertiesCache_dbo]");
                                MiddleMan.ClearFieldLibraryCache(true);
                                MiddleMan.LoadStaticColumnProperties(DatabaseConnection.singleton.Database);
                            }
                            else
                            {
                                MiddleMan.ClearFieldLibraryCache(_udfMan.UDFTable, false);
                            }
                            MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);
                        }

                        // Clearing changes after a successful save lets the Close below, and
                        // FormClosing's save branch, finish without asking again.
                        changes = 0;
                    }
                }
                catch (SQLException error)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    // Empties the manager's removed-column list after a failed save. changes stays
                    // nonzero, so closing will still consult Frm_Ext_Msg.
                    _udfMan.RemovedUDFColumns.Clear();
                    MessageStrings.ShowSQLErrorMessage(error.Message);
                }

            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            // Close runs whether the save succeeded or not.
            Close();
        }

        private void cmdCancel_Click(Object sender, EventArgs e)
        {
            Close();
        }


        private void UserDefinedFieldsSetup_FormClosing(Object sender, FormClosingEventArgs eventArgs)
        {
            CloseReason UnloadMode = eventArgs.CloseReason;
            // Only user, shutdown and task-manager closes ask about unsaved work, and Frm_Ext_Msg
            // gets the current changes value. A result of 2 keeps the form open. A result of 6
            // runs Save, and the close is cancelled if changes is still nonzero, meaning the save
            // did not complete.
            if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing || UnloadMode == CloseReason.TaskManagerClosing)
            {
                int OptionButton = FormManager.Frm_Ext_Msg(changes);
                if (OptionButton == 2)
                {
                    eventArgs.Cancel = true;
                }
                else if (OptionButton == 6)
                {
                    btnSave.PerformClick();
                    if (changes != 0)
                        eventArgs.Cancel = true;
                }
            }
        }

        private void UserDefinedFieldsSetup_FormClosed(Object sender, FormClosedEventArgs e)
        {
            // Uses the same key that Load used for Frm_Frm_Dft_Lite and Frm_Frm_Dft_Lite's
            // defaults.
            FormManager.Frm_Unl_Glb(this, nameForFormDefaults);
        }

        private static UserDefinedFieldsSetup m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Creates the shared instance on first use, and again after it has been disposed. The
        /// initializing flag tells the constructor that the getter is creating it.
        /// </summary>
        public static UserDefinedFieldsSetup DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new UserDefinedFieldsSetup();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return UserDefinedFieldsSetup.m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Returns false until an instance exists; after that it returns the form's own
        /// HasDefInstance.
        /// </summary>
        public static bool HasInstance()
        {
            if (m_vb6FormDefInstance == null)
            {
                return false;
            }
            return m_vb6FormDefInstance.HasDefInstance;
        }

        UDFManager _udfMan;

        /// <summary>
        /// Rows in the order they were added. Display order is held in each row's rowNumber, not in
        /// this list's order.
        /// </summary>
        List<UserDefinedFieldRow> userDefinedFieldRows = new List<UserDefinedFieldRow>();
        int userDefinedFieldRowLeftPos = (int)(20 * GlobalConstants.dpiFactor);
        int userDefinedFieldRowFirstRowTopPos = (int)(40 * GlobalConstants.dpiFactor);
        /// <summary>
        /// Field names queued for removal by DeleteUserDefinedField and processed by btnSave_Click.
        /// </summary>
        List<string> UDFsToRemove = new List<string>();
        List<string> UDFsToRemoveKeptInHistory = new List<string>();
        /// <summary>
        /// 0 means no unsaved edits. Row actions set it to -1.
        /// </summary>
        int changes;
        string formBasicCaption = string.Empty;
        string nameForFormDefaults = string.Empty;
        /// <summary>
        /// A directly constructed form registers itself as the shared instance only when none
        /// exists, and only if the getter is creating it or this class declares the program's entry
        /// point. Failures of the reflection check are ignored.
        /// </summary>
        public UserDefinedFieldsSetup()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch { }
                }
            }
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private IContainer components;
        public ToolTip ToolTip1;
        private System.Windows.Forms.Button cmdCancel;
        public VbxPanel Frame1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlUserDefinedFieldRows;
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// The row panel fills the form and the button frame docks at the bottom. Save starts
        /// disabled until a delete or move enables it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat Frame1_textStringFormat = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlUserDefinedFieldRows = new System.Windows.Forms.Panel();
            this.Frame1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUserDefinedFieldRows
            // 
            this.pnlUserDefinedFieldRows.AutoScroll = true;
            this.pnlUserDefinedFieldRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUserDefinedFieldRows.Location = new System.Drawing.Point(0, 0);
            this.pnlUserDefinedFieldRows.Name = "pnlUserDefinedFieldRows";
            this.pnlUserDefinedFieldRows.Size = new System.Drawing.Size(521, 162);
            this.pnlUserDefinedFieldRows.TabIndex = 55;
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.cmdCancel);
            this.Frame1.Controls.Add(this.btnSave);
            this.Frame1.CurrentX = 0;
            this.Frame1.CurrentY = 0;
            this.Frame1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame1.DataField = "";
            this.Frame1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame1.DrawMode = 0;
            this.Frame1.DrawStyle = 0;
            this.Frame1.DrawWidth = 1;
            this.Frame1.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.FillStyle = 0;
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(0, 162);
            this.Frame1.MouseIcon = null;
            this.Frame1.Name = "Frame1";
            this.Frame1.PaintBackground = true;
            this.Frame1.Redraw = true;
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(521, 76);
            this.Frame1.TabIndex = 50;
            this.Frame1.Text = "Frame1";
            Frame1_textStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            Frame1_textStringFormat.FormatFlags = (System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip;
            Frame1_textStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            Frame1_textStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            Frame1_textStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame1.TextWidthStringFormat = Frame1_textStringFormat;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(399, 29);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(80, 25);
            this.cmdCancel.TabIndex = 14;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSave.Enabled = false;
            this.btnSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSave.Location = new System.Drawing.Point(315, 29);
            this.btnSave.Name = "btnSave";
            this.btnSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSave.Size = new System.Drawing.Size(80, 25);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // UserDefinedFieldsSetup
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(521, 238);
            this.Controls.Add(this.pnlUserDefinedFieldRows);
            this.Controls.Add(this.Frame1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(63, 68);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDefinedFieldsSetup";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Custom Field Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserDefinedFieldsSetup_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UserDefinedFieldsSetup_FormClosed);
            this.Load += new System.EventHandler(this.UserDefinedFieldsSetup_Load);
            this.Shown += new System.EventHandler(this.UserDefinedFieldsSetup_Shown);
            this.Frame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
