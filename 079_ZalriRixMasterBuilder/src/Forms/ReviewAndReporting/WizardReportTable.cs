/*
 * A single wizard step where the user picks the primary table for a report or alert, working
 * against the shared WizardManager state. Load reads the wizard's current table, list-all flag and
 * saved window size for the current step, fills the TablePicker from a short-lived database
 * connection and preselects any earlier table. TablePicker events keep _primaryTable and the Next
 * button's enabled state in step, and Return or double click in the picker is routed through
 * Command1_Click as if Next were pressed. Next writes the choice back to the wizard, clearing
 * dependent field, grouping, sort and criteria selections when the user confirms a table change.
 * Next, Back, and Cancel once confirmed set StepResult and close the form, and FormClosing saves
 * the size under the current step key.
 */
using Microsoft.VisualBasic;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    internal class WizardReportTable : VbxForm
    {
        #region Private Constants
        /// <summary>
        /// Indexes into Command1; they must match the slot order set in InitializeCommand1 (0 Next,
        /// 1 Back, 2 Cancel).
        /// </summary>
        private const int btnNext = 0;

        private const int btnBack = 1;

        private const int btnCancel = 2;
        #endregion

        #region Default Instance
        private static WizardReportTable m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is constructing a form, so the constructor knows
        /// to register itself as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        public static WizardReportTable DefInstance
        {
            get
            {
                // A disposed default instance is replaced rather than returned, so callers get a
                // usable form after an earlier one was closed.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new WizardReportTable();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Reports false when no default instance exists; otherwise returns that instance's
        /// HasDefInstance value.
        /// </summary>
        public static bool HasInstance()
        {
            if (m_vb6FormDefInstance == null)
            {
                return false;
            }
            return m_vb6FormDefInstance.HasDefInstance;
        }
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button _Command1_0;
        private System.Windows.Forms.Button _Command1_1;
        private System.Windows.Forms.Button _Command1_2;
        public System.Windows.Forms.Label Label1;
        private TablePicker tablePicker1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[4];
        public VbxTextBox[] Text1 = new VbxTextBox[2];
        #endregion

        #region Private Variables
        /// <summary>
        /// Captured once at construction; every step of the wizard reads and writes this same
        /// shared manager.
        /// </summary>
        private WizardManager wizard = WizardManager.DefInstance;
        /// <summary>
        /// The table currently chosen on this screen; it is only copied into the wizard when Next
        /// is pressed.
        /// </summary>
        private string _primaryTable = string.Empty;
        /// <summary>
        /// The table the wizard already held when this form loaded; empty means this is the first
        /// choice, so no change warning is needed.
        /// </summary>
        private string _previousPrimaryTable = string.Empty;
        #endregion

        #region Constructor
        public WizardReportTable()
        {
            if (m_vb6FormDefInstance == null)
            {
                // Reached through the DefInstance getter, which assigns the result to the default
                // instance itself as well.
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Exception(ex, "", "");
                    }
                }
            }
            // InitializeCommand1 must run after InitializeComponent, because the buttons it stores
            // in Command1 are created there.
            this.InitializeComponent();
            this.InitializeCommand1();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(Disposing);
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Handles event related to various buttons on form.
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Command1_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // All three buttons share this handler; a sender not found in Command1 gives -1, which
            // matches no case, so nothing happens.
            int Index = Array.IndexOf(this.Command1, eventSender);

            switch (Index)
            {

                // Trace: previous table A, new choice B, wizard already holds display fields: the
                // user is asked, No keeps A, Yes commits B and clears the selections. With no
                // previous table, or the same table, B is committed without asking.
                case btnNext:
                    // Continue forward in the wizard.

                    if (this._previousPrimaryTable.Length > 0)
                    {
                        // The user has changed the primary table.
                        if (this._primaryTable != this._previousPrimaryTable)
                        {
                            // The user already had fields selected, warn that the selected fields will be removed and ask them
                            //   if they want to change the primary table.
                            if (this.wizard.DisplayFields.Count > 0 || this.wizard.SelectFields.Count > 0)
                            {
                                // Reads the description of the first fieldProps entry whose table
                                // name matches, only to show readable table names in the prompt.
                                string selectedBefore = ZalriRix.DataAccess.MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == _previousPrimaryTable).Select(tableFields => new { tblDsc = tableFields.Value.TblDsc }).FirstOrDefault().tblDsc;

                                string selectedNow = ZalriRix.DataAccess.MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == _primaryTable).Select(tableFields => new { tblDsc = tableFields.Value.TblDsc }).FirstOrDefault().tblDsc;

                                // DefaultButton2 makes No the default answer, so pressing Enter
                                // does not discard the user's field selections.
                                long mbReturn = MBMessageBox.mbMsgBox("Warning: Changing the Primary Table will delete the existing fields in the report." +
                                                           "\n\nDo you want to change from the previously selected " + selectedBefore + " table to the newly selected " + selectedNow + " table?",
                                                           (long)(MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2));
                                // On No the wizard keeps the old table, yet the code below still
                                // moves on to the next step.
                                if (mbReturn == (long)MsgBoxResult.No)
                                {
                                    // The user does not want to change the primary table, so reset it to the current table.
                                    this.wizard.PrimaryTable = this._previousPrimaryTable;
                                }
                                else
                                {
                                    // User begins the selection fresh.
                                    this.wizard.PrimaryTable = this._primaryTable;
                                    // Every selection tied to the old table's fields is reset so
                                    // later steps do not show fields from a table no longer in
                                    // use.
                                    this.wizard.DisplayFields.Clear();
                                    this.wizard.Group1Field = string.Empty;
                                    this.wizard.Group2Field = string.Empty;
                                    this.wizard.Group3Field = string.Empty;
                                    this.wizard.SortFields.Clear();
                                    this.wizard.SelectFields.Clear();
                                    this.wizard.CriteriaByIndex.Clear();
                                    this.wizard.ShowAndOrCriteria = false;
                                }
                            }
                            else
                            {
                                // The user has not selected any fields, no reason to warn them.
                                this.wizard.PrimaryTable = this._primaryTable;
                            }
                        }
                        else
                        {
                            this.wizard.PrimaryTable = this._primaryTable;
                        }
                    }
                    else
                    {
                        this.wizard.PrimaryTable = this._primaryTable;
                    }

                    // Stored so the list-all checkbox is restored when this step is loaded again.
                    this.wizard.ListAllTables = this.tablePicker1.IsCheckedListAllTables;
                    wizard.StepResult = WizardManager.WizardStepResult.ShowNextStep;
                    this.Close();
                    break;

                // Back does not commit _primaryTable; the wizard keeps whatever table it held
                // before.
                case btnBack:
                    // Go back to the prevoius step.
                    wizard.StepResult = WizardManager.WizardStepResult.ShowPreviousStep;
                    this.Close();
                    break;

                case btnCancel:
                    // Allow the user to cancel out of the wizard.
                    if (MBMessageBox.mbMsgBox("Do you want to cancel out of the wizard?", (long)MsgBoxStyle.YesNo) == (long)MsgBoxResult.Yes)
                    {
                        wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
                        this.Close();
                    }
                    break;
            }

        }
        #endregion

        #region tablePicker1 Events
        /// <summary>
        /// Enable the next button when the user has selected a valid table.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tablePicker1_TableSelected(System.Object sender, TableSelectedEventArgs e)
        {
            // An invalid selection is ignored here; disabling Next is left to the
            // InvalidTableSelected handler.
            if (this.tablePicker1.IsValidSelection)
            {
                this.Command1[btnNext].Enabled = true;
                // When the event carries no table name, the name is resolved from the displayed
                // description text.
                if (e.TableName.Length == 0)
                {
                    this._primaryTable = DBFunctions.Dbs_GetTableNameFromDescription(e.TableText);
                }
                else
                {
                    this._primaryTable = e.TableName;
                }
            }
        }

        /// <summary>
        /// Disable the next button if the user has selected something that's not a table.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tablePicker1_InvalidTableSelected(System.Object sender, InvalidTableSelectedEventArgs e)
        {
            // _primaryTable keeps its last valid value; only the ability to move on is removed.
            this.Command1[btnNext].Enabled = false;
        }

        /// <summary>
        /// The user has clicked the 'List all tables' checkbox.
        /// </summary>
        private void tablePicker1_ListAllCheckChanged(System.Object sender, ListAllCheckChangedEventArgs e)
        {
            // After toggling list-all the picker's list changes, so the current table is selected
            // again when one has been chosen.
            if (this._primaryTable.Length > 0)
            {
                this.tablePicker1.SetDefaultTable(this._primaryTable);
            }
        }
        #endregion

        #region Form Load Function
        /// <summary>
        /// Performs various initialization duties for the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WizardReportTable_Load(System.Object sender, System.EventArgs e)
        {
            DatabaseConnection databaseConnection = DatabaseConnection.singleton;
            // The connection lives only for this load and is used to fill the table list; it is
            // disposed when the block ends.
            using (Connection conn = databaseConnection.Database.CreateConnection())
            {
                FormManager.Frm_Frm_Lod_Lite(this, false, false);
                // Keeps the form's font family but forces the instruction label to 9.75 points.
                this.Label1.Font = new Font(this.Font.FontFamily, 9.75f);

                // Change the title if the wizard is making an alert, default should be report wizard.
                //   If they are doing a report, default value, change the title to be a report wizard
                if (this.wizard.Type == WizardManager.WizardType.Report)
                {
                    this.Text = "Report Wizard Step 3 of 5: Choose the Primary Table";
                }
                // Change the title if the wizard is making an alert.
                else if (this.wizard.Type == WizardManager.WizardType.Alert)
                {
                    this.Text = "Alert Wizard Step 2 of 5: Choose the Primary Table";
                }

                // Stretches panel2 down to panel1, leaving a gap equal to panel2's left offset;
                // with designer values 388 - 154 - 14 = 220.
                this.panel2.Height = this.panel1.Top - this.panel2.Top - this.panel2.Left;
                // The tree fills the picker below its top with a 2 pixel margin, and the list is
                // given the same height.
                tablePicker1.treeTables.Height = this.tablePicker1.Height - tablePicker1.treeTables.Top - 2;
                tablePicker1.lstTables.Height = tablePicker1.treeTables.Height;

                // Filled before the list-all check and default selection below, so those calls act
                // on a populated list.
                this.tablePicker1.PopulateTableList(conn);
                if (this.wizard.ListAllTables)
                {
                    this.tablePicker1.CheckListAllTables();
                }
                // A table already in the wizard means the user has been here before; it is
                // preselected and recorded as the previous table for the change warning.
                if (this.wizard.PrimaryTable.Length > 0)
                {
                    this.Command1[btnNext].Enabled = true;
                    _primaryTable = this.wizard.PrimaryTable;

                    // Log the table as the users old primary table.  If the user goes forward
                    //   this will stay the same.  If they already had an old table from the backwards
                    //   this will be replaced with that old table. (i.e. Primary Table A -> Primary Table B -> (Back) -> Primary Table C).
                    _previousPrimaryTable = this.wizard.PrimaryTable;
                    this.tablePicker1.SetDefaultTable(this.wizard.PrimaryTable);
                }
                else
                {
                    this.Command1[btnNext].Enabled = false;
                }

                string formSizes = string.Empty;

                // Sizes are stored as "width,height" under the current step's text key, as written
                // by FormClosing. The part before the comma becomes the width and the remainder
                // left in formSizes the height; "500,420" gives 500 by 420.
                if (this.wizard.WizardScreenSizes.TryGetValue(this.wizard.CurrentStep.ToString(), out formSizes))
                {
                    this.Width = Convert.ToInt32(MBString.Str_Nxt_Stx(ref formSizes, ","));
                    this.Height = Convert.ToInt32(formSizes);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Keyboard return key moves from the TablePicker to the "Next".
        /// </summary>
        /// <param name="sender">TablePicker</param>
        /// <param name="eventArgs">ReturnKeyKeyDownEventArgs</param>
        private void tablePicker1_ReturnKeyKeyDown(System.Object sender, ReturnKeyKeyDownEventArgs eventArgs)
        {

            // Only forwards when Next is enabled, so Return cannot advance without a valid table;
            // passing the Next button as sender lets IndexOf resolve it to btnNext.
            if (Command1[btnNext].Enabled)
            {
                this.Command1_Click(Command1[btnNext], eventArgs);
            }
        }

        /// <summary>
        /// Mouse double click moves from the TablePicker to the "Next".
        /// </summary>
        /// <param name="sender">TablePicker</param>
        /// <param name="eventArgs">DoubleClickListEventArgs</param>
        private void tablePicker1_DoubleClickList(System.Object sender, DoubleClickListEventArgs eventArgs)
        {

            // Same guard and sender trick as the Return key handler, so a double click on an
            // invalid entry does nothing.
            if (Command1[btnNext].Enabled)
            {
                this.Command1_Click(Command1[btnNext], eventArgs);
            }
        }

        /// <summary>
        /// Save the size of the screen when it's closed so its size can be restored next time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WizardReportTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only needed as the out argument; the check below cares whether a size is already
            // stored, not what it is.
            string screenSize = string.Empty;

            // Same "width,height" format that Load splits when the step is shown again.
            string currentScreenSize = this.Width.ToString() + "," + this.Height.ToString();

            // Runs on every close, including Back and Cancel, updating the entry when present and
            // adding it otherwise so Add never meets an existing key.
            if (this.wizard.WizardScreenSizes.TryGetValue(this.wizard.CurrentStep.ToString(), out screenSize))
            {
                this.wizard.WizardScreenSizes[this.wizard.CurrentStep.ToString()] = currentScreenSize;
            }
            else
            {
                this.wizard.WizardScreenSizes.Add(this.wizard.CurrentStep.ToString(), currentScreenSize);
            }
        }
        #endregion

        /// <summary>
        /// The size of the form may have changed, so we're going to recalculate where to put the checkbox under the treeview and listview controls
        /// to ensure it's visible regardless of how the form has been resized since it got loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WizardReportTable_Shown(object sender, EventArgs e)
        {
            // Shown follows Load, so the checkbox is placed against the final size after Load's
            // layout changes and any restored dimensions.
            this.tablePicker1.SetCheckBoxPosition();
        }

        #region Designer Code
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardReportTable));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Command1_0 = new System.Windows.Forms.Button();
            this._Command1_1 = new System.Windows.Forms.Button();
            this._Command1_2 = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.tablePicker1 = new TablePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            //
            // _Command1_0
            //
            this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_0.Location = new System.Drawing.Point(184, 0);
            this._Command1_0.Name = "_Command1_0";
            this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_0.Size = new System.Drawing.Size(80, 25);
            this._Command1_0.TabIndex = 0;
            this._Command1_0.Text = "Next";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Command1_1
            //
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(100, 0);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(80, 25);
            this._Command1_1.TabIndex = 1;
            this._Command1_1.Text = "Back";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Command1_2
            //
            this._Command1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_2.Location = new System.Drawing.Point(268, 0);
            this._Command1_2.Name = "_Command1_2";
            this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_2.Size = new System.Drawing.Size(80, 25);
            this._Command1_2.TabIndex = 2;
            this._Command1_2.Text = "Cancel";
            this._Command1_2.UseVisualStyleBackColor = true;
            this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
            //
            // Label1
            //
            this.Label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Label1.BackColor = System.Drawing.Color.LemonChiffon;
            this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label1.ForeColor = System.Drawing.Color.Black;
            this.Label1.Location = new System.Drawing.Point(17, 17);
            this.Label1.Name = "Label1";
            this.Label1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(352, 131);
            this.Label1.TabIndex = 4;
            this.Label1.Text = resources.GetString("Label1.Text");
            //
            // tablePicker1
            //
            this.tablePicker1.BackColor = System.Drawing.SystemColors.Control;
            this.tablePicker1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePicker1.IsUsedForInsert = false;
            this.tablePicker1.Location = new System.Drawing.Point(0, 0);
            this.tablePicker1.Margin = new System.Windows.Forms.Padding(0);
            this.tablePicker1.Name = "tablePicker1";
            this.tablePicker1.Padding = new System.Windows.Forms.Padding(3);
            this.tablePicker1.Size = new System.Drawing.Size(356, 221);
            this.tablePicker1.TabIndex = 5;
            this.tablePicker1.TableSelected += new TableSelectedEventHandler(this.tablePicker1_TableSelected);
            this.tablePicker1.InvalidTableSelected += new InvalidTableSelectedEventHandler(this.tablePicker1_InvalidTableSelected);
            this.tablePicker1.ListAllCheckChanged += new ListAllCheckChangedEventHandler(this.tablePicker1_ListAllCheckChanged);
            this.tablePicker1.ReturnKeyKeyDown += new ReturnKeyKeyDownEventHandler(this.tablePicker1_ReturnKeyKeyDown);
            this.tablePicker1.DoubleClickList += new DoubleClickListEventHandler(this.tablePicker1_DoubleClickList);
            //
            // panel1
            //
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Controls.Add(this._Command1_1);
            this.panel1.Controls.Add(this._Command1_0);
            this.panel1.Controls.Add(this._Command1_2);
            this.panel1.Location = new System.Drawing.Point(20, 388);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(364, 40);
            this.panel1.TabIndex = 6;
            //
            // panel2
            //
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel2.Controls.Add(this.tablePicker1);
            this.panel2.Location = new System.Drawing.Point(14, 154);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(356, 221);
            this.panel2.TabIndex = 7;
            //
            // panel3
            //
            this.panel3.Controls.Add(this.Label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(386, 151);
            this.panel3.TabIndex = 8;
            //
            // WizardReportTable
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(386, 428);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = Resources.ProductIcon;
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(4, 23);
            this.MinimumSize = new System.Drawing.Size(402, 300);
            this.Name = "WizardReportTable";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Wizard Step 3 of 5: Choose the Primary Table";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardReportTable_FormClosing);
            this.Load += new System.EventHandler(this.WizardReportTable_Load);
            this.Shown += new System.EventHandler(this.WizardReportTable_Shown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Maps the designer buttons into the array that the btnNext, btnBack and btnCancel
        /// constants index.
        /// </summary>
        private void InitializeCommand1()
        {
            this.Command1[0] = this._Command1_0;
            this.Command1[1] = this._Command1_1;
            this.Command1[2] = this._Command1_2;
        }
        #endregion
    }
}
