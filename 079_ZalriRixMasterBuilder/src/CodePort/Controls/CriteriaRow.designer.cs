namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class CriteriaRow
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CriteriaRow));
            this.components = new System.ComponentModel.Container();
            this.lblFieldDescription = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.txtDateOffsetForAlerts = new VbxTextBox();
            this.cmbDateOffsetForAlerts = new VbxComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmbOpenParens = new VbxComboBox();
            this.cmbAndOr = new VbxComboBox();
            this.cmbCloseParens = new VbxComboBox();
            this.txtColumnTwo = new VbxTextBox();
            this.cmbComparison = new VbxComboBox();
            this.txtColumnOne = new VbxTextBox();
            this.periodComboColumn1 = new PeriodCombo(); 
            this.periodComboColumn2 = new PeriodCombo(); 
            this.SuspendLayout();
            // 
            // lblFieldDescription
            // 
            this.lblFieldDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblFieldDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblFieldDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblFieldDescription.Location = new System.Drawing.Point(175, 4);
            this.lblFieldDescription.Name = "lblFieldDescription";
            this.lblFieldDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFieldDescription.Size = new System.Drawing.Size(146, 18);
            this.lblFieldDescription.TabIndex = 55;
            this.lblFieldDescription.Text = "Label1";
            this.lblFieldDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnDelete
            // 
            this.btnDelete.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(2, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(24, 24);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.TabStop = false;
            this.btnDelete.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.toolTip1.SetToolTip(this.btnDelete, "Remove this field from the selection criteria");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnMoveUp.FlatAppearance.BorderSize = 0;
            this.btnMoveUp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnMoveUp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.Image")));
            this.btnMoveUp.Location = new System.Drawing.Point(47, 0);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(22, 24);
            this.btnMoveUp.TabIndex = 9;
            this.btnMoveUp.TabStop = false;
            this.toolTip1.SetToolTip(this.btnMoveUp, "Move this field up one position in the selection criteria");
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnMoveDown.FlatAppearance.BorderSize = 0;
            this.btnMoveDown.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnMoveDown.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.Image")));
            this.btnMoveDown.Location = new System.Drawing.Point(26, 0);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(22, 24);
            this.btnMoveDown.TabIndex = 8;
            this.btnMoveDown.TabStop = false;
            this.toolTip1.SetToolTip(this.btnMoveDown, "Move this field down one position in the selection");
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // txtDateOffsetForAlerts
            //
            this.txtDateOffsetForAlerts.AcceptsReturn = true;
            this.txtDateOffsetForAlerts.BackColor = System.Drawing.SystemColors.Window;
            this.txtDateOffsetForAlerts.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDateOffsetForAlerts.DataChanged = false;
            this.txtDateOffsetForAlerts.DataField = "";
            this.txtDateOffsetForAlerts.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDateOffsetForAlerts.HasChangeHistory = false;
            this.txtDateOffsetForAlerts.HideCaret = false;
            this.txtDateOffsetForAlerts.IsGridTextBox = false;
            this.txtDateOffsetForAlerts.KillF7Default = false;
            this.txtDateOffsetForAlerts.Location = new System.Drawing.Point(587, 0);
            this.txtDateOffsetForAlerts.MaxLength = 3;
            this.txtDateOffsetForAlerts.Name = "txtDateOffsetForAlerts";
            this.txtDateOffsetForAlerts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDateOffsetForAlerts.SelectTextOnEnter = true;
            this.txtDateOffsetForAlerts.Size = new System.Drawing.Size(37, 23);
            this.txtDateOffsetForAlerts.SuppressMessages = false;
            this.txtDateOffsetForAlerts.SuppressSelectOnFocus = false;
            this.txtDateOffsetForAlerts.TabIndex = 5;
            this.txtDateOffsetForAlerts.UnderlineColor = System.Drawing.Color.Red;
            this.txtDateOffsetForAlerts.Visible = false;  // Start as invisible, will be revealed when needed
            this.txtDateOffsetForAlerts.Enter += new System.EventHandler(this.txtOffsetForAlerts_Enter);
			this.txtDateOffsetForAlerts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDateOffsetForAlerts_KeyDown);
            this.txtDateOffsetForAlerts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtDateOffsetForAlerts.Leave += new System.EventHandler(this.txtDateOffsetForAlerts_Leave);
            // 
            // cmbDateOffsetForAlerts
            // 
            this.cmbDateOffsetForAlerts.BackColor = System.Drawing.SystemColors.Window;
            this.cmbDateOffsetForAlerts.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbDateOffsetForAlerts.DataChanged = false;
            this.cmbDateOffsetForAlerts.DataField = "";
            this.cmbDateOffsetForAlerts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDateOffsetForAlerts.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbDateOffsetForAlerts.HasChangeHistory = false;
            this.cmbDateOffsetForAlerts.Location = new System.Drawing.Point(439, 0);
            this.cmbDateOffsetForAlerts.Name = "cmbDateOffsetForAlerts";
            this.cmbDateOffsetForAlerts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbDateOffsetForAlerts.Size = new System.Drawing.Size(143, 23);
            this.cmbDateOffsetForAlerts.TabIndex = 4;
            this.cmbDateOffsetForAlerts.Tag = "";
            this.cmbDateOffsetForAlerts.Visible = false;
            this.cmbDateOffsetForAlerts.SelectedIndexChanged += new System.EventHandler(this.cmbDateOffsetForAlerts_SelectedIndexChanged);
            this.cmbDateOffsetForAlerts.Click += new System.EventHandler(this.cmbDateOffsetForAlerts_Click);
            this.cmbDateOffsetForAlerts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
            // 
            // cmbOpenParens
            // 
            this.cmbOpenParens.BackColor = System.Drawing.SystemColors.Window;
            this.cmbOpenParens.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbOpenParens.DataChanged = false;
            this.cmbOpenParens.DataField = "";
            this.cmbOpenParens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOpenParens.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbOpenParens.HasChangeHistory = false;
            this.cmbOpenParens.Items.AddRange(new object[] {
            "",
            "(",
            "((",
            "(((",
            "(((("});
            this.cmbOpenParens.Location = new System.Drawing.Point(127, 0);
            this.cmbOpenParens.Name = "cmbOpenParens";
            this.cmbOpenParens.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbOpenParens.Size = new System.Drawing.Size(45, 23);
            this.cmbOpenParens.TabIndex = 1;
            this.cmbOpenParens.Tag = "";
            // 
            // cmbAndOr
            // 
            this.cmbAndOr.BackColor = System.Drawing.SystemColors.Window;
            this.cmbAndOr.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbAndOr.DataChanged = false;
            this.cmbAndOr.DataField = "";
            this.cmbAndOr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAndOr.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbAndOr.HasChangeHistory = false;
            this.cmbAndOr.Items.AddRange(new object[] {
            "And",
            "Or"});
            this.cmbAndOr.Location = new System.Drawing.Point(71, 0);
            this.cmbAndOr.Name = "cmbAndOr";
            this.cmbAndOr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbAndOr.Size = new System.Drawing.Size(52, 23);
            this.cmbAndOr.TabIndex = 0;
            this.cmbAndOr.Tag = "";
            this.cmbAndOr.Visible = false;
            // 
            // cmbCloseParens
            // 
            this.cmbCloseParens.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCloseParens.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbCloseParens.DataChanged = false;
            this.cmbCloseParens.DataField = "";
            this.cmbCloseParens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCloseParens.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCloseParens.HasChangeHistory = false;
            this.cmbCloseParens.Items.AddRange(new object[] {
            "",
            ")",
            "))",
            ")))",
            "))))"});
            this.cmbCloseParens.Location = new System.Drawing.Point(736, 0);
            this.cmbCloseParens.Name = "cmbCloseParens";
            this.cmbCloseParens.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCloseParens.Size = new System.Drawing.Size(42, 23);
            this.cmbCloseParens.TabIndex = 9;
            this.cmbCloseParens.Tag = "";
            // 
            // txtColumnTwo
            // 
            this.txtColumnTwo.AcceptsReturn = true;
            this.txtColumnTwo.BackColor = System.Drawing.SystemColors.Window;
            this.txtColumnTwo.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtColumnTwo.DataChanged = false;
            this.txtColumnTwo.DataField = "";
            this.txtColumnTwo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtColumnTwo.HasChangeHistory = false;
            this.txtColumnTwo.HideCaret = false;
            this.txtColumnTwo.IsGridTextBox = false;
            this.txtColumnTwo.KillF7Default = false;
            this.txtColumnTwo.Location = new System.Drawing.Point(587, 0);
            this.txtColumnTwo.MaxLength = 0;
            this.txtColumnTwo.Name = "txtColumnTwo";
            this.txtColumnTwo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtColumnTwo.SelectTextOnEnter = true;
            this.txtColumnTwo.Size = new System.Drawing.Size(145, 23);
            this.txtColumnTwo.SuppressMessages = false;
            this.txtColumnTwo.SuppressSelectOnFocus = false;
            this.txtColumnTwo.TabIndex = 6;
            this.txtColumnTwo.UnderlineColor = System.Drawing.Color.Red;
            this.txtColumnTwo.Enter += new System.EventHandler(this.txtColumnTwo_Enter);
            this.txtColumnTwo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtColumnTwo_KeyDown);
            this.txtColumnTwo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtColumnTwo.Leave += new System.EventHandler(this.txtColumnTwo_Leave);
            // 
            // cmbComparison
            // 
            this.cmbComparison.BackColor = System.Drawing.SystemColors.Window;
            this.cmbComparison.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbComparison.DataChanged = false;
            this.cmbComparison.DataField = "";
            this.cmbComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComparison.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbComparison.HasChangeHistory = false;
            this.cmbComparison.Location = new System.Drawing.Point(323, 0);
            this.cmbComparison.Name = "cmbComparison";
            this.cmbComparison.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbComparison.Size = new System.Drawing.Size(110, 23);
            this.cmbComparison.TabIndex = 2;
            this.cmbComparison.Tag = "";
            this.cmbComparison.SelectedIndexChanged += new System.EventHandler(this.cmbComparison_SelectedIndexChanged);
            this.cmbComparison.Click += new System.EventHandler(this.cmbComparison_Click);
            this.cmbComparison.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
            // 
            // txtColumnOne
            // 
            this.txtColumnOne.AcceptsReturn = true;
            this.txtColumnOne.BackColor = System.Drawing.SystemColors.Window;
            this.txtColumnOne.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtColumnOne.DataChanged = false;
            this.txtColumnOne.DataField = "";
            this.txtColumnOne.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtColumnOne.HasChangeHistory = false;
            this.txtColumnOne.HideCaret = false;
            this.txtColumnOne.IsGridTextBox = false;
            this.txtColumnOne.KillF7Default = false;
            this.txtColumnOne.Location = new System.Drawing.Point(437, 0);
            this.txtColumnOne.MaxLength = 0;
            this.txtColumnOne.Name = "txtColumnOne";
            this.txtColumnOne.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtColumnOne.SelectTextOnEnter = true;
            this.txtColumnOne.Size = new System.Drawing.Size(145, 23);
            this.txtColumnOne.SuppressMessages = false;
            this.txtColumnOne.SuppressSelectOnFocus = false;
            this.txtColumnOne.TabIndex = 3;
            this.txtColumnOne.UnderlineColor = System.Drawing.Color.Red;
            this.txtColumnOne.Enter += new System.EventHandler(this.txtColumnOne_Enter);
            this.txtColumnOne.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtColumnOne_KeyDown);
            this.txtColumnOne.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtColumnOne.Leave += new System.EventHandler(this.txtColumnOne_Leave);
            // 
            // periodComboColumn1
            // 
            this.periodComboColumn1.DataChanged = false;
            this.periodComboColumn1.DataField = "";
            this.periodComboColumn1.DropDownHeight = 199;
            this.periodComboColumn1.FormattingEnabled = true;
            this.periodComboColumn1.IntegralHeight = false;
            this.periodComboColumn1.Location = new System.Drawing.Point(437, 0);
            this.periodComboColumn1.Name = "periodComboColumn1";
            this.periodComboColumn1.Size = new System.Drawing.Size(145, 23);
            this.periodComboColumn1.TabIndex = 3;
            this.periodComboColumn1.Tag = "";
            this.periodComboColumn1.Visible = false;
            this.periodComboColumn1.Enter += new System.EventHandler(this.PeriodComboColumn1_Enter);
            this.periodComboColumn1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PeriodComboColumn1_KeyPress);
            this.periodComboColumn1.Leave += new System.EventHandler(this.PeriodComboColumn2_Leave);
            // 
            // periodComboColumn2
            // 
            this.periodComboColumn2.DataChanged = false;
            this.periodComboColumn2.DataField = "";
            this.periodComboColumn2.DropDownHeight = 199;
            this.periodComboColumn2.FormattingEnabled = true;
            this.periodComboColumn2.IntegralHeight = false;
            this.periodComboColumn2.Location = new System.Drawing.Point(587, 0);
            this.periodComboColumn2.Name = "periodComboColumn2";
            this.periodComboColumn2.Size = new System.Drawing.Size(145, 23);
            this.periodComboColumn2.TabIndex = 8;
            this.periodComboColumn2.Tag = "";
            this.periodComboColumn2.Visible = false;
            this.periodComboColumn2.Enter += new System.EventHandler(this.PeriodComboColumn2_Enter);
            this.periodComboColumn2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PeriodComboColumn2_KeyPress);
            this.periodComboColumn2.Leave += new System.EventHandler(this.PeriodComboColumn2_Leave);
            // 
            // CriteriaRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDateOffsetForAlerts);
            this.Controls.Add(this.cmbDateOffsetForAlerts);
            this.Controls.Add(this.cmbOpenParens);
            this.Controls.Add(this.cmbAndOr);
            this.Controls.Add(this.cmbCloseParens);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.cmbComparison);
            this.Controls.Add(this.txtColumnOne);
            this.Controls.Add(this.lblFieldDescription);
            this.Controls.Add(this.periodComboColumn1);
            this.Controls.Add(this.periodComboColumn2);
            this.Controls.Add(this.txtColumnTwo);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CriteriaRow";
            this.Size = new System.Drawing.Size(782, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public VbxTextBox txtColumnTwo;
        public VbxComboBox cmbComparison;
        public VbxTextBox txtColumnOne;
        public System.Windows.Forms.Label lblFieldDescription;
        public VbxComboBox cmbCloseParens;
        public VbxComboBox cmbOpenParens;
        public VbxComboBox cmbAndOr;
        public System.Windows.Forms.Button btnDelete;
        public System.Windows.Forms.Button btnMoveUp;
        public System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.ToolTip toolTip1;
        public VbxComboBox cmbDateOffsetForAlerts;
        public VbxTextBox txtDateOffsetForAlerts;
        public PeriodCombo periodComboColumn1;
        public PeriodCombo periodComboColumn2;
    }
}
