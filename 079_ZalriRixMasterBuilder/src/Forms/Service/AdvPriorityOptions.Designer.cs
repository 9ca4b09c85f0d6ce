namespace ZalriRix.MasterBuilder.Forms.Service
{
    partial class AdvPriorityOptions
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnInsert6 = new System.Windows.Forms.Button();
            this.btnInsert5 = new System.Windows.Forms.Button();
            this.btnInsert4 = new System.Windows.Forms.Button();
            this.btnInsert3 = new System.Windows.Forms.Button();
            this.btnInsert2 = new System.Windows.Forms.Button();
            this.btnInsert1 = new System.Windows.Forms.Button();
            this.btnInsert0 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.section1 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.section8 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.section2 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.section7 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.section3 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.section6 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.section4 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.section5 = new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(219, 343);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 16;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.LemonChiffon;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(18, 18);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(278, 55);
            this.label1.TabIndex = 179;
            this.label1.Text = "WARNING:  Actions taken here are immediate\r\nand non-reversible.  We recommend backing \r\nup your data before making any changes.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnInsert6
            // 
            this.btnInsert6.Location = new System.Drawing.Point(219, 266);
            this.btnInsert6.Name = "btnInsert6";
            this.btnInsert6.Size = new System.Drawing.Size(80, 25);
            this.btnInsert6.TabIndex = 13;
            this.btnInsert6.Tag = "7";
            this.btnInsert6.Text = "Insert";
            this.toolTip1.SetToolTip(this.btnInsert6, "Insert a new item above this one");
            this.btnInsert6.UseVisualStyleBackColor = true;
            this.btnInsert6.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // btnInsert5
            // 
            this.btnInsert5.Location = new System.Drawing.Point(219, 237);
            this.btnInsert5.Name = "btnInsert5";
            this.btnInsert5.Size = new System.Drawing.Size(80, 25);
            this.btnInsert5.TabIndex = 11;
            this.btnInsert5.Tag = "6";
            this.btnInsert5.Text = "Insert";
            this.toolTip1.SetToolTip(this.btnInsert5, "Insert a new item above this one");
            this.btnInsert5.UseVisualStyleBackColor = true;
            this.btnInsert5.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // btnInsert4
            // 
            this.btnInsert4.Location = new System.Drawing.Point(219, 208);
            this.btnInsert4.Name = "btnInsert4";
            this.btnInsert4.Size = new System.Drawing.Size(80, 25);
            this.btnInsert4.TabIndex = 9;
            this.btnInsert4.Tag = "5";
            this.btnInsert4.Text = "Insert";
            this.toolTip1.SetToolTip(this.btnInsert4, "Insert a new item above this one");
            this.btnInsert4.UseVisualStyleBackColor = true;
            this.btnInsert4.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // btnInsert3
            // 
            this.btnInsert3.Location = new System.Drawing.Point(219, 179);
            this.btnInsert3.Name = "btnInsert3";
            this.btnInsert3.Size = new System.Drawing.Size(80, 25);
            this.btnInsert3.TabIndex = 7;
            this.btnInsert3.Tag = "4";
            this.btnInsert3.Text = "Insert";
            this.toolTip1.SetToolTip(this.btnInsert3, "Insert a new item above this one");
            this.btnInsert3.UseVisualStyleBackColor = true;
            this.btnInsert3.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // btnInsert2
            // 
            this.btnInsert2.Location = new System.Drawing.Point(219, 150);
            this.btnInsert2.Name = "btnInsert2";
            this.btnInsert2.Size = new System.Drawing.Size(80, 25);
            this.btnInsert2.TabIndex = 5;
            this.btnInsert2.Tag = "3";
            this.btnInsert2.Text = "Insert";
            this.toolTip1.SetToolTip(this.btnInsert2, "Insert a new item above this one");
            this.btnInsert2.UseVisualStyleBackColor = true;
            this.btnInsert2.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // btnInsert1
            // 
            this.btnInsert1.Location = new System.Drawing.Point(219, 121);
            this.btnInsert1.Name = "btnInsert1";
            this.btnInsert1.Size = new System.Drawing.Size(80, 25);
            this.btnInsert1.TabIndex = 3;
            this.btnInsert1.Tag = "2";
            this.btnInsert1.Text = "Insert";
            this.toolTip1.SetToolTip(this.btnInsert1, "Insert a new item above this one");
            this.btnInsert1.UseVisualStyleBackColor = true;
            this.btnInsert1.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // btnInsert0
            // 
            this.btnInsert0.Location = new System.Drawing.Point(219, 92);
            this.btnInsert0.Name = "btnInsert0";
            this.btnInsert0.Size = new System.Drawing.Size(80, 25);
            this.btnInsert0.TabIndex = 1;
            this.btnInsert0.Tag = "1";
            this.btnInsert0.Text = "Insert";
            this.toolTip1.SetToolTip(this.btnInsert0, "Insert a new item above this one");
            this.btnInsert0.UseVisualStyleBackColor = true;
            this.btnInsert0.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // section1
            // 
            this.section1.Changes = false;
            this.section1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section1.ID = null;
            this.section1.IsColorVisible = false;
            this.section1.IsDeleteVisible = true;
            this.section1.Location = new System.Drawing.Point(11, 93);
            this.section1.Name = "section1";
            this.section1.Number = 1;
            this.section1.Size = new System.Drawing.Size(204, 25);
            this.section1.TabIndex = 0;
            this.section1.Tag = "advanced";
            this.section1.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // section8
            // 
            this.section8.Changes = false;
            this.section8.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section8.ID = null;
            this.section8.IsColorVisible = false;
            this.section8.IsDeleteVisible = true;
            this.section8.Location = new System.Drawing.Point(11, 296);
            this.section8.Name = "section8";
            this.section8.Number = 8;
            this.section8.Size = new System.Drawing.Size(204, 25);
            this.section8.TabIndex = 15;
            this.section8.Tag = "advanced";
            this.section8.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // section2
            // 
            this.section2.Changes = false;
            this.section2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section2.ID = null;
            this.section2.IsColorVisible = false;
            this.section2.IsDeleteVisible = true;
            this.section2.Location = new System.Drawing.Point(11, 122);
            this.section2.Name = "section2";
            this.section2.Number = 2;
            this.section2.Size = new System.Drawing.Size(204, 25);
            this.section2.TabIndex = 2;
            this.section2.Tag = "advanced";
            this.section2.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // section7
            // 
            this.section7.Changes = false;
            this.section7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section7.ID = null;
            this.section7.IsColorVisible = false;
            this.section7.IsDeleteVisible = true;
            this.section7.Location = new System.Drawing.Point(11, 267);
            this.section7.Name = "section7";
            this.section7.Number = 7;
            this.section7.Size = new System.Drawing.Size(204, 25);
            this.section7.TabIndex = 12;
            this.section7.Tag = "advanced";
            this.section7.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // section3
            // 
            this.section3.Changes = false;
            this.section3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section3.ID = null;
            this.section3.IsColorVisible = false;
            this.section3.IsDeleteVisible = true;
            this.section3.Location = new System.Drawing.Point(11, 151);
            this.section3.Name = "section3";
            this.section3.Number = 3;
            this.section3.Size = new System.Drawing.Size(204, 25);
            this.section3.TabIndex = 4;
            this.section3.Tag = "advanced";
            this.section3.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // section6
            // 
            this.section6.Changes = false;
            this.section6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section6.ID = null;
            this.section6.IsColorVisible = false;
            this.section6.IsDeleteVisible = true;
            this.section6.Location = new System.Drawing.Point(11, 238);
            this.section6.Name = "section6";
            this.section6.Number = 6;
            this.section6.Size = new System.Drawing.Size(204, 25);
            this.section6.TabIndex = 10;
            this.section6.Tag = "advanced";
            this.section6.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // section4
            // 
            this.section4.Changes = false;
            this.section4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section4.ID = null;
            this.section4.IsColorVisible = false;
            this.section4.IsDeleteVisible = true;
            this.section4.Location = new System.Drawing.Point(11, 180);
            this.section4.Name = "section4";
            this.section4.Number = 4;
            this.section4.Size = new System.Drawing.Size(204, 25);
            this.section4.TabIndex = 6;
            this.section4.Tag = "advanced";
            this.section4.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // section5
            // 
            this.section5.Changes = false;
            this.section5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.section5.ID = null;
            this.section5.IsColorVisible = false;
            this.section5.IsDeleteVisible = true;
            this.section5.Location = new System.Drawing.Point(11, 209);
            this.section5.Name = "section5";
            this.section5.Number = 5;
            this.section5.Size = new System.Drawing.Size(204, 25);
            this.section5.TabIndex = 8;
            this.section5.Tag = "advanced";
            this.section5.OnCanDelete += new ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection.CanDeleteEventHandler(this.OnCanDelete);
            // 
            // AdvPriorityOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(316, 380);
            this.Controls.Add(this.btnInsert6);
            this.Controls.Add(this.btnInsert5);
            this.Controls.Add(this.btnInsert4);
            this.Controls.Add(this.btnInsert3);
            this.Controls.Add(this.btnInsert2);
            this.Controls.Add(this.btnInsert1);
            this.Controls.Add(this.btnInsert0);
            this.Controls.Add(this.section1);
            this.Controls.Add(this.section8);
            this.Controls.Add(this.section2);
            this.Controls.Add(this.section7);
            this.Controls.Add(this.section3);
            this.Controls.Add(this.section6);
            this.Controls.Add(this.section4);
            this.Controls.Add(this.section5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvPriorityOptions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = " Advanced Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvPriorityOptions_FormClosing);
            this.Load += new System.EventHandler(this.AdvPriorityOptions_Load);
            this.Shown += new System.EventHandler(this.AdvPriorityOptions_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AdvPriorityOptions_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnInsert6;
        private System.Windows.Forms.Button btnInsert5;
        private System.Windows.Forms.Button btnInsert4;
        private System.Windows.Forms.Button btnInsert3;
        private System.Windows.Forms.Button btnInsert2;
        private System.Windows.Forms.Button btnInsert1;
        private System.Windows.Forms.Button btnInsert0;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section1;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section8;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section2;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section7;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section3;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section6;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section4;
        private ZalriRix.MasterBuilder.CodePort.Controls.PrioritySection section5;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
