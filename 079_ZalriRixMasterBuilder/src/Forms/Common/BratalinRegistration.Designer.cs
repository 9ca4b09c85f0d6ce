namespace ZalriRix.MasterBuilder.Forms.Common
{
    partial class BratalinRegistration
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtEIN = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.txtRegisteredName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.txtCompanyId = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnQAUnregister = new System.Windows.Forms.Button();
            this.dateTimePickerQA = new System.Windows.Forms.DateTimePicker();
            this.btnHelp = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(4, 143);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(247, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "* Contoso Customer ID#";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(4, 170);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(247, 18);
            this.label2.TabIndex = 4;
            this.label2.Text = "* Company name registered with Contoso";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(4, 197);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(247, 18);
            this.label3.TabIndex = 5;
            this.label3.Text = "* Federal Employer ID#";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(387, 240);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(80, 25);
            this.btnRegister.TabIndex = 6;
            this.btnRegister.Text = "Register";
            this.toolTip1.SetToolTip(this.btnRegister, "Register the Bratalin software on this computer");
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(471, 240);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(35, 25);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(6, 5, 3, 0);
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label4.Size = new System.Drawing.Size(514, 88);
            this.label4.TabIndex = 8;
            // 
            // txtEIN
            // 
            this.txtEIN.DataChanged = true;
            this.txtEIN.DataField = "";
            this.txtEIN.HideCaret = false;
            this.txtEIN.KillF7Default = false;
            this.txtEIN.Location = new System.Drawing.Point(253, 194);
            this.txtEIN.MaxLength = 11;
            this.txtEIN.Name = "txtEIN";
            this.txtEIN.SelectTextOnEnter = true;
            this.txtEIN.Size = new System.Drawing.Size(297, 23);
            this.txtEIN.SuppressMessages = false;
            this.txtEIN.SuppressSelectOnFocus = false;
            this.txtEIN.TabIndex = 2;
            this.txtEIN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // txtRegisteredName
            // 
            this.txtRegisteredName.DataChanged = true;
            this.txtRegisteredName.DataField = "";
            this.txtRegisteredName.HideCaret = false;
            this.txtRegisteredName.KillF7Default = false;
            this.txtRegisteredName.Location = new System.Drawing.Point(253, 167);
            this.txtRegisteredName.Name = "txtRegisteredName";
            this.txtRegisteredName.ReadOnly = true;
            this.txtRegisteredName.SelectTextOnEnter = true;
            this.txtRegisteredName.Size = new System.Drawing.Size(297, 23);
            this.txtRegisteredName.SuppressMessages = false;
            this.txtRegisteredName.SuppressSelectOnFocus = false;
            this.txtRegisteredName.TabIndex = 1;
            this.txtRegisteredName.TabStop = false;
            this.txtRegisteredName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // txtCompanyId
            // 
            this.txtCompanyId.DataChanged = true;
            this.txtCompanyId.DataField = "";
            this.txtCompanyId.HideCaret = false;
            this.txtCompanyId.KillF7Default = false;
            this.txtCompanyId.Location = new System.Drawing.Point(253, 140);
            this.txtCompanyId.MaxLength = 12;
            this.txtCompanyId.Name = "txtCompanyId";
            this.txtCompanyId.ReadOnly = true;
            this.txtCompanyId.SelectTextOnEnter = true;
            this.txtCompanyId.Size = new System.Drawing.Size(297, 23);
            this.txtCompanyId.SuppressMessages = false;
            this.txtCompanyId.SuppressSelectOnFocus = false;
            this.txtCompanyId.TabIndex = 0;
            this.txtCompanyId.TabStop = false;
            this.txtCompanyId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 278);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(584, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 9;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Black;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(569, 17);
            this.toolStripStatusLabel1.Spring = true;
            // 
            // btnQAUnregister
            // 
            this.btnQAUnregister.Location = new System.Drawing.Point(135, 240);
            this.btnQAUnregister.Name = "btnQAUnregister";
            this.btnQAUnregister.Size = new System.Drawing.Size(97, 25);
            this.btnQAUnregister.TabIndex = 10;
            this.btnQAUnregister.TabStop = false;
            this.btnQAUnregister.Text = "Unregister";
            this.btnQAUnregister.UseVisualStyleBackColor = true;
            this.btnQAUnregister.Visible = false;
            this.btnQAUnregister.Click += new System.EventHandler(this.btnQAUnregister_Click);
            // 
            // dateTimePickerQA
            // 
            this.dateTimePickerQA.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerQA.Location = new System.Drawing.Point(237, 242);
            this.dateTimePickerQA.Name = "dateTimePickerQA";
            this.dateTimePickerQA.Size = new System.Drawing.Size(110, 23);
            this.dateTimePickerQA.TabIndex = 13;
            this.dateTimePickerQA.TabStop = false;
            this.dateTimePickerQA.Visible = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(33, 240);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(80, 25);
            this.btnHelp.TabIndex = 14;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BratalinRegistration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 300);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.dateTimePickerQA);
            this.Controls.Add(this.btnQAUnregister);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.txtEIN);
            this.Controls.Add(this.txtRegisteredName);
            this.Controls.Add(this.txtCompanyId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 5658;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BratalinRegistration";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Bratalin® Software Registration";
            this.Load += new System.EventHandler(this.BratalinRegistration_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BratalinRegistration_KeyDown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtCompanyId;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtRegisteredName;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtEIN;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button btnQAUnregister;
        private System.Windows.Forms.DateTimePicker dateTimePickerQA;
        private System.Windows.Forms.Button btnHelp;
    }
}
