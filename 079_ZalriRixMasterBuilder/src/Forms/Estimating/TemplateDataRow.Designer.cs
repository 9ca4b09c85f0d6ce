using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    partial class TemplateDataRow
    {
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateDataRow));
            lblType = new System.Windows.Forms.Label();
            btnLookup = new System.Windows.Forms.Button();
            btnShortcut = new System.Windows.Forms.Button();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            cmbAction = new VbxComboBox();
            txtNew = new VbxTextBox();
            txtOld = new VbxTextBox();
            this.SuspendLayout();
            // lblType
            //
            lblType.Location = new System.Drawing.Point(5, 8);
            lblType.Name = "lblType";
            lblType.Size = new System.Drawing.Size(147, 20);
            lblType.TabIndex = 3;
            lblType.Text = "label for type";
            lblType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //btnLookup
            //
            btnLookup.BackColor = System.Drawing.SystemColors.Control;
            btnLookup.Cursor = System.Windows.Forms.Cursors.Default;
            btnLookup.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            btnLookup.FlatAppearance.BorderSize = 0;
            btnLookup.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            btnLookup.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            btnLookup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnLookup.ForeColor = System.Drawing.SystemColors.ControlText;
            btnLookup.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            btnLookup.Location = new System.Drawing.Point(647, 3);
            btnLookup.Name = "btnLookup";
            btnLookup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnLookup.Size = new System.Drawing.Size(23, 27);
            btnLookup.TabIndex = 53;
            btnLookup.TabStop = false;
            toolTip1.SetToolTip(btnLookup, "Display lookup window");
            btnLookup.UseVisualStyleBackColor = false;
            btnLookup.Visible = false;
            btnLookup.Click += new System.EventHandler(btnLookup_Click);
            btnLookup.MouseEnter += new System.EventHandler(button_MouseEnter);
            btnLookup.MouseLeave += new System.EventHandler(button_MouseLeave);
            //btnShortcut
            //
            btnShortcut.BackColor = System.Drawing.SystemColors.Control;
            btnShortcut.Cursor = System.Windows.Forms.Cursors.Default;
            btnShortcut.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            btnShortcut.FlatAppearance.BorderSize = 0;
            btnShortcut.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            btnShortcut.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            btnShortcut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
            btnShortcut.Image = (System.Drawing.Image)resources.GetObject("btnShortcut.Image");
            btnShortcut.Location = new System.Drawing.Point(667, 3);
            btnShortcut.Name = "btnShortcut";
            btnShortcut.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnShortcut.Size = new System.Drawing.Size(23, 27);
            btnShortcut.TabIndex = 73;
            btnShortcut.TabStop = false;
            toolTip1.SetToolTip(btnShortcut, "View/Add records");
            btnShortcut.UseVisualStyleBackColor = false;
            btnShortcut.Visible = false;
            btnShortcut.Click += new System.EventHandler(btnShortcut_Click);
            btnShortcut.MouseEnter += new System.EventHandler(button_MouseEnter);
            btnShortcut.MouseLeave += new System.EventHandler(button_MouseLeave);
            //cmbAction
            //
            cmbAction.BackColor = System.Drawing.SystemColors.Window;
            cmbAction.DataChanged = false;
            cmbAction.DataField = "";
            cmbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbAction.DropDownStyleIsDropDown = false;
            cmbAction.ForeColor = System.Drawing.SystemColors.WindowText;
            cmbAction.FormattingEnabled = true;
            cmbAction.HasChangeHistory = false;
            cmbAction.HasSecurity = false;
            cmbAction.Items.AddRange(new object[] {
            "Replace with",
            "Ignore",
            "Remove"});
            cmbAction.Location = new System.Drawing.Point(285, 5);
            cmbAction.Name = "cmbAction";
            cmbAction.Size = new System.Drawing.Size(100, 23);
            cmbAction.TabIndex = 1;
            cmbAction.Tag = "";
            cmbAction.SelectedIndexChanged += new System.EventHandler(cmbAction_SelectedIndexChanged);
            cmbAction.KeyPress += new System.Windows.Forms.KeyPressEventHandler(cmbAction_KeyPress);
            cmbAction.MouseEnter += new System.EventHandler(cmbAction_MouseEnter);
            cmbAction.MouseLeave += new System.EventHandler(cmbAction_MouseLeave);
            //txtNew
            //
            txtNew.BackColor = System.Drawing.SystemColors.Window;
            txtNew.DataChanged = true;
            txtNew.DataField = "";
            txtNew.ForeColor = System.Drawing.SystemColors.WindowText;
            txtNew.HasChangeHistory = false;
            txtNew.HasSecurity = false;
            txtNew.HideCaret = false;
            txtNew.IsGridTextBox = false;
            txtNew.KillF7Default = false;
            txtNew.Location = new System.Drawing.Point(390, 5);
            txtNew.Name = "txtNew";
            txtNew.SelectTextOnEnter = true;
            txtNew.Size = new System.Drawing.Size(256, 23);
            txtNew.SuppressMessages = false;
            txtNew.SuppressSelectOnFocus = false;
            txtNew.TabIndex = 2;
            txtNew.UnderlineColor = System.Drawing.Color.Red;
            txtNew.Visible = false;
            txtNew.Enter += new System.EventHandler(txtNew_Enter);
            txtNew.KeyDown += new System.Windows.Forms.KeyEventHandler(txtNew_KeyDown);
            txtNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtNew_KeyPress);
            txtNew.Leave += new System.EventHandler(txtNew_Leave);
            //txtOld
            //
            txtOld.BackColor = System.Drawing.SystemColors.Window;
            txtOld.DataChanged = true;
            txtOld.DataField = "";
            txtOld.ForeColor = System.Drawing.SystemColors.WindowText;
            txtOld.HasChangeHistory = false;
            txtOld.HasSecurity = false;
            txtOld.HideCaret = false;
            txtOld.IsGridTextBox = false;
            txtOld.KillF7Default = false;
            txtOld.Location = new System.Drawing.Point(156, 5);
            txtOld.Name = "txtOld";
            txtOld.ReadOnly = true;
            txtOld.SelectTextOnEnter = false;
            txtOld.ShortcutsEnabled = false;
            txtOld.Size = new System.Drawing.Size(124, 23);
            txtOld.SuppressMessages = false;
            txtOld.SuppressSelectOnFocus = false;
            txtOld.TabIndex = 0;
            txtOld.UnderlineColor = System.Drawing.Color.Red;
            txtOld.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtOld_KeyPress);
            //TemplateDataRow
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnShortcut);
            this.Controls.Add(this.btnLookup);
            this.Controls.Add(this.cmbAction);
            this.Controls.Add(this.txtNew);
            this.Controls.Add(this.txtOld);
            this.Controls.Add(this.lblType);
            this.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TemplateDataRow";
            this.Size = new System.Drawing.Size(720, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private VbxComboBox cmbAction;
        private VbxTextBox txtNew;
        private VbxTextBox txtOld;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Button btnLookup;
        private System.Windows.Forms.Button btnShortcut;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
