/*
 * Shows one custom field as a row in a setup form: a sample checkbox or text box, a description
 * label, and buttons to edit, delete and move the field. The constructor stores the field's
 * table-dot-field identifier, then ConfigureRow reads the field's properties to choose which
 * sample control to show. Each button hands the row to the hosting UserDefinedFieldsSetup form,
 * which does the actual work. Before that, the delete path counts how many current and snapshot
 * records hold values in the column, asks for confirmation, and records in DeletedFieldHasData
 * whether data will be lost. SetMyButtons uses the public rowNumber to enable the move buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class UserDefinedFieldRow : UserControl
    {
        #region "VARIABLES"

        /// <summary>
        /// Width of the sample text box, captured after the form-level setup call in the
        /// constructor.
        /// </summary>
        private int standardWidth;

        /// <summary>
        /// One-based position of the row; SetMyButtons treats 1 as the first row and numRows as the
        /// last.
        /// </summary>
        public int rowNumber;

        #endregion

        #region "DESIGNER-GENERATED VARIABLES"

        private IContainer? components;
        private ToolTip toolTip1;
        public VbxTextBox txtSample;

        public Button btnDelete;

        public Button btnMoveUp;

        public Button btnMoveDown;
        public Label lblFieldDescription;
        public Button btnEditProperties;

        private VbxCheckBox chkSample;

        #endregion

        #region "CONSTRUCTORS"

        public UserDefinedFieldRow(string fieldDefinition, bool showButtons)
        {
            InitializeComponent();
            // Must be set before ConfigureRow, which looks the field up by this identifier.
            TableDotField = fieldDefinition;
            FormManager.Frm_Frm_Lod_Lite(this);
            standardWidth = txtSample.Width;
            ConfigureRow(showButtons);
        }

        #endregion

        #region "PROPERTIES"

        /// <summary>
        /// Table name, a dot, then the column name. btnDelete_Click takes the first six characters
        /// as the table and everything from index 7 as the column, so a value shorter than seven
        /// characters makes Substring throw.
        /// </summary>
        public string TableDotField
        {
            get;
            set;
        }

        /// <summary>
        /// Set by btnDelete_Click just before the hosting form's delete runs: true when the column
        /// holds values in current or snapshot records, false otherwise.
        /// </summary>
        public bool DeletedFieldHasData
        {
            get;
            set;
        }

        #endregion

        #region "METHODS"

        private void ConfigureRow(bool showButtons)
        {
            FldPrp currentField = default;
            MiddleMan.Dbs_Get_Prp_New(TableDotField, ref currentField);
            // Type "X" fields get the checkbox sample, which carries the user description, while
            // the label shows the raw identifier; every other type shows the description in the
            // label and the identifier in the text box.
            if (currentField.FldTyp == "X")
            {
                // checkbox
                txtSample.Visible = false;
                chkSample.Visible = true;
                chkSample.Text = currentField.UsrDsc;
                lblFieldDescription.Text = TableDotField;
            }
            else
            {
                lblFieldDescription.Text = currentField.UsrDsc;
                txtSample.Text = TableDotField;
            }

            // All four action buttons share one visibility flag.
            btnEditProperties.Visible = showButtons;
            btnDelete.Visible = showButtons;
            btnMoveDown.Visible = showButtons;
            btnMoveUp.Visible = showButtons;
        }

        /// <summary>
        /// Checks only the form's direct child controls and returns the first StatusStrip found; a
        /// strip nested inside a container is not seen, and the out value stays null when the
        /// method returns false.
        /// </summary>
        private bool FormHasStatusBar(out StatusStrip statusStripControl)
        {
            statusStripControl = null;
            Control.ControlCollection formControlCollection = FindForm().Controls;
            foreach (Control control in formControlCollection)
            {
                if (control is StatusStrip)
                {
                    statusStripControl = (StatusStrip)control;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// These helpers cast the containing form to UserDefinedFieldsSetup, so the row must sit on
        /// that form type or the cast throws.
        /// </summary>
        private void DeleteMe()
        {
            ((UserDefinedFieldsSetup)FindForm()).DeleteUserDefinedField(this);
        }

        private void MoveMeUp()
        {
            ((UserDefinedFieldsSetup)FindForm()).MoveRowUp(this);
        }

        private void MoveMeDown()
        {
            ((UserDefinedFieldsSetup)FindForm()).MoveRowDown(this);
        }

        private void EditProperties()
        {
            ((UserDefinedFieldsSetup)FindForm()).EditUserDefinedFieldProperties(this);
        }

        #endregion

        #region "EVENT HANDLERS"

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Stays empty when the field has no recorded author, so the messages leave out the
            // "created by" part.
            string authorText = string.Empty;
            FldPrp currentField = default;
            MiddleMan.Dbs_Get_Prp(TableDotField.ToLower(), ref currentField);
            var authorFromFieldInfo = currentField.Author;
            if (!string.IsNullOrEmpty(authorFromFieldInfo))
            {
                authorText = " created by " + authorFromFieldInfo;
            }

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // For example, "abcdef.mycol" gives table "abcdef" and column "mycol".
                string tableName = TableDotField.Substring(0, 6);
                string parentTableName = MiddleMan.GetUDFParentTableName(tableName);
                string columnName = TableDotField.Substring(7);
                string description = MiddleMan.GetFieldDescription(TableDotField,
                    GateKeeper.GetProductEdition() == ProductEdition.Premium);
                // Counts populated values in the live schema; the snapshot count stays 0 unless a
                // snapshot table exists.
                int defineFieldCount =
                    connection.GetUDFColumnPopulatedCount("dbo", parentTableName, tableName, columnName);
                int snapshotCount = 0;
                // The transaction serves only to ask whether a snapshot table exists, and it is
                // committed before either count is used.
                using (var transaction = connection.BeginNoopTransaction("", false))
                {
                    if (transaction.HasSnapshotTable(tableName))
                    {
                        snapshotCount = connection.GetUDFColumnPopulatedCount("dbo_SnapShot", parentTableName, tableName,
                            columnName);
                    }

                    transaction.Commit();
                }

                if (defineFieldCount > 0 || snapshotCount > 0)
                {
                    // The reserved-name check runs only when data exists; a reserved field with no
                    // data goes to the no-data branch instead.
                    if (MiddleMan.IsReservedCustomFieldName(tableName, columnName))
                    {
                        MBMessageBox.mbMsgBox("Unable to delete this custom field. This field is reserved for special use by " + GateKeeper.FullProdName + ".");
                        return;
                    }

                    // use standard sentence
                    // "The custom field "MyCustomField" is currently used in 999 current year records and 999 prior year records"
                    // singular cases
                    string singularityRecords = " record";
                    // The singular form is used only for exactly one record. For example, counts 3
                    // and 1 give "used in 3 current year records and 1 prior year record."
                    if (defineFieldCount > 1)
                    {
                        singularityRecords = " records";
                    }

                    string singularityPriorRecords = " prior year record";
                    if (snapshotCount > 1)
                    {
                        singularityPriorRecords = " prior year records";
                    }

                    string warning = "Warning: The custom field " + description + authorText + " is currently used in ";
                    // Only nonzero counts are mentioned; this branch is entered only when at least
                    // one count is positive.
                    if (defineFieldCount > 0 && snapshotCount > 0)
                    {
                        warning = warning + defineFieldCount.ToString() + " current year" + singularityRecords + " and " + snapshotCount.ToString() + singularityPriorRecords + ".";
                    }
                    else if (defineFieldCount > 0)
                    {
                        warning = warning + defineFieldCount.ToString() + singularityRecords + ".";
                    }
                    else
                    {
                        warning = warning + snapshotCount.ToString() + singularityPriorRecords + ".";
                    }
                    

                    // Style 4 asks a yes/no question; only a No answer aborts, and any other
                    // result goes on to the delete.
                    if (MBMessageBox.mbMsgBox(warning +
                                              " This data will be permanently deleted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 4) == MBMessageBox.mbNo)
                    {
                        return;
                    }

                    DeletedFieldHasData = true;
                }
                else
                {
                    // no u_fields with added custom field found
                    if (!string.IsNullOrEmpty(authorFromFieldInfo))
                    {
                        // added by user- allow prompt to prevent accidental deletes
                        if (MBMessageBox.mbMsgBox("Warning: The custom field " + description + authorText + " will be permanently deleted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 4) == MBMessageBox.mbNo)
                        {
                            return;
                        }
                    }

                    // A field with no data and no author reaches this point without any prompt.
                    DeletedFieldHasData = false;
                }
            }

            // Reached only after every prompt above is accepted; the hosting form removes the row
            // and can read DeletedFieldHasData.
            DeleteMe();
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            MoveMeUp();
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveMeDown();
        }

        private void btnEditProperties_Click(object sender, EventArgs e)
        {
            EditProperties();
        }

        #endregion

        /// <summary>
        /// For example, with numRows 3: row 1 disables Up, row 3 disables Down, and row 2 enables
        /// both; when there is only one row, both are disabled.
        /// </summary>
        public void SetMyButtons(int numRows)
        {
            btnMoveUp.Enabled = rowNumber > 1;
            btnMoveDown.Enabled = rowNumber < numRows;
        }

        #region "DESIGNED GENERATED CODE"

        //UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components is not null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDefinedFieldRow));
            lblFieldDescription = new Label();
            btnDelete = new Button();
            btnMoveUp = new Button();
            btnMoveDown = new Button();
            toolTip1 = new ToolTip(components);
            btnEditProperties = new Button();
            chkSample = new VbxCheckBox();
            txtSample = new VbxTextBox();
            SuspendLayout();
            // 
            // lblFieldDescription
            // 
            lblFieldDescription.BackColor = SystemColors.Control;
            lblFieldDescription.Cursor = Cursors.Default;
            lblFieldDescription.ForeColor = SystemColors.ControlText;
            lblFieldDescription.Location = new Point(99, 3);
            lblFieldDescription.Name = "lblFieldDescription";
            lblFieldDescription.RightToLeft = RightToLeft.No;
            lblFieldDescription.Size = new Size(197, 18);
            lblFieldDescription.TabIndex = 55;
            lblFieldDescription.Text = "Label1";
            lblFieldDescription.TextAlign = ContentAlignment.TopRight;
            // 
            // btnDelete
            // 
            btnDelete.FlatAppearance.BorderColor = SystemColors.Control;
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.FlatAppearance.MouseDownBackColor = SystemColors.GradientInactiveCaption;
            btnDelete.FlatAppearance.MouseOverBackColor = SystemColors.GradientInactiveCaption;
            btnDelete.FlatStyle = FlatStyle.Flat;
            btnDelete.Image = (Image)resources.GetObject("btnDelete.Image");
            btnDelete.Location = new Point(26, 0);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(24, 24);
            btnDelete.TabIndex = 7;
            btnDelete.TabStop = false;
            btnDelete.TextAlign = ContentAlignment.BottomLeft;
            toolTip1.SetToolTip(btnDelete, "Remove this field from the database");
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += btnDelete_Click;
            // 
            // btnMoveUp
            // 
            btnMoveUp.FlatAppearance.BorderColor = SystemColors.Control;
            btnMoveUp.FlatAppearance.BorderSize = 0;
            btnMoveUp.FlatAppearance.MouseDownBackColor = SystemColors.GradientInactiveCaption;
            btnMoveUp.FlatAppearance.MouseOverBackColor = SystemColors.GradientInactiveCaption;
            btnMoveUp.FlatStyle = FlatStyle.Flat;
            btnMoveUp.Image = (Image)resources.GetObject("btnMoveUp.Image");
            btnMoveUp.Location = new Point(71, 0);
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.Size = new Size(22, 24);
            btnMoveUp.TabIndex = 9;
            btnMoveUp.TabStop = false;
            toolTip1.SetToolTip(btnMoveUp, "Move this field up one position in the entry screen");
            btnMoveUp.UseVisualStyleBackColor = true;
            btnMoveUp.Click += btnMoveUp_Click;
            // 
            // btnMoveDown
            // 
            btnMoveDown.FlatAppearance.BorderColor = SystemColors.Control;
            btnMoveDown.FlatAppearance.BorderSize = 0;
            btnMoveDown.FlatAppearance.MouseDownBackColor = SystemColors.GradientInactiveCaption;
            btnMoveDown.FlatAppearance.MouseOverBackColor = SystemColors.GradientInactiveCaption;
            btnMoveDown.FlatStyle = FlatStyle.Flat;
            btnMoveDown.Image = (Image)resources.GetObject("btnMoveDown.Image");
            btnMoveDown.Location = new Point(50, 0);
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.Size = new Size(22, 24);
            btnMoveDown.TabIndex = 8;
            btnMoveDown.TabStop = false;
            toolTip1.SetToolTip(btnMoveDown, "Move this field down one position in the entry screen");
            btnMoveDown.UseVisualStyleBackColor = true;
            btnMoveDown.Click += btnMoveDown_Click;
            // 
            // btnEditProperties
            // 
            btnEditProperties.FlatAppearance.BorderColor = SystemColors.Control;
            btnEditProperties.FlatAppearance.BorderSize = 0;
            btnEditProperties.FlatAppearance.MouseDownBackColor = SystemColors.GradientInactiveCaption;
            btnEditProperties.FlatAppearance.MouseOverBackColor = SystemColors.GradientInactiveCaption;
            btnEditProperties.FlatStyle = FlatStyle.Flat;
            btnEditProperties.Image = Resources.Properties;
            btnEditProperties.Location = new Point(0, 0);
            btnEditProperties.Name = "btnEditProperties";
            btnEditProperties.Size = new Size(24, 24);
            btnEditProperties.TabIndex = 56;
            btnEditProperties.TabStop = false;
            btnEditProperties.TextAlign = ContentAlignment.BottomLeft;
            toolTip1.SetToolTip(btnEditProperties, "Edit properties for this field");
            btnEditProperties.UseVisualStyleBackColor = true;
            btnEditProperties.Click += btnEditProperties_Click;
            // 
            // chkSample
            // 
            chkSample.DataChanged = false;
            chkSample.DataField = "";
            chkSample.Enabled = false;
            chkSample.HasChangeHistory = false;
            chkSample.Location = new Point(300, 2);
            chkSample.Name = "chkSample";
            chkSample.Size = new Size(183, 19);
            chkSample.TabIndex = 57;
            chkSample.Tag = "";
            chkSample.UseVisualStyleBackColor = true;
            chkSample.Visible = false;
            // 
            // txtSample
            // 
            txtSample.AcceptsReturn = true;
            txtSample.BackColor = SystemColors.Window;
            txtSample.Cursor = Cursors.IBeam;
            txtSample.DataChanged = false;
            txtSample.DataField = "";
            txtSample.Enabled = false;
            txtSample.ForeColor = SystemColors.WindowText;
            txtSample.HasChangeHistory = false;
            txtSample.HideCaret = false;
            txtSample.IsGridTextBox = false;
            txtSample.KillF7Default = false;
            txtSample.Location = new Point(299, 0);
            txtSample.MaxLength = 0;
            txtSample.Name = "txtSample";
            txtSample.RightToLeft = RightToLeft.No;
            txtSample.SelectTextOnEnter = true;
            txtSample.Size = new Size(184, 23);
            txtSample.SuppressMessages = false;
            txtSample.SuppressSelectOnFocus = false;
            txtSample.TabIndex = 3;
            txtSample.UnderlineColor = System.Drawing.Color.Red;
            // 
            // UserDefinedFieldRow
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(chkSample);
            Controls.Add(btnEditProperties);
            Controls.Add(btnMoveDown);
            Controls.Add(btnMoveUp);
            Controls.Add(btnDelete);
            Controls.Add(txtSample);
            Controls.Add(lblFieldDescription);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "UserDefinedFieldRow";
            Size = new Size(487, 27);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
