namespace ZalriRix.DatabaseAdministration
{
    partial class EnableApplications
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button OK_Button;
        private System.Windows.Forms.Button Cancel_Button;
        private System.Windows.Forms.CheckedListBox Applications_CheckedListBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel XML_LinkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label Discovering;
        private System.Windows.Forms.ProgressBar progressBar1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnableApplications));
            this.OK_Button = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.Applications_CheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.XML_LinkLabel = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Discovering = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // OK_Button
            // 
            this.OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OK_Button.Location = new System.Drawing.Point(277, 465);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new System.Drawing.Size(87, 30);
            this.OK_Button.TabIndex = 1;
            this.OK_Button.Text = "OK";
            this.OK_Button.UseVisualStyleBackColor = true;
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(370, 465);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(87, 30);
            this.Cancel_Button.TabIndex = 2;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // Applications_CheckedListBox
            // 
            this.Applications_CheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Applications_CheckedListBox.CheckOnClick = true;
            this.Applications_CheckedListBox.FormattingEnabled = true;
            this.Applications_CheckedListBox.IntegralHeight = false;
            this.Applications_CheckedListBox.Location = new System.Drawing.Point(27, 80);
            this.Applications_CheckedListBox.Name = "Applications_CheckedListBox";
            this.Applications_CheckedListBox.Size = new System.Drawing.Size(429, 316);
            this.Applications_CheckedListBox.Sorted = true;
            this.Applications_CheckedListBox.TabIndex = 0;
            this.Applications_CheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.Applications_CheckedListBox_ItemCheck);
            this.Applications_CheckedListBox.SelectedIndexChanged += new System.EventHandler(this.Applications_CheckedListBox_SelectedIndexChanged);
            this.Applications_CheckedListBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Applications_CheckedListBox_KeyUp);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(24, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(438, 40);
            this.label1.TabIndex = 3;
            this.label1.Text = "Select applications that are allowed to connect to databases within this SQL Server instance.";
            // 
            // XML_LinkLabel
            // 
            this.XML_LinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.XML_LinkLabel.AutoSize = true;
            this.XML_LinkLabel.Location = new System.Drawing.Point(24, 472);
            this.XML_LinkLabel.Name = "XML_LinkLabel";
            this.XML_LinkLabel.Size = new System.Drawing.Size(158, 17);
            this.XML_LinkLabel.TabIndex = 4;
            this.XML_LinkLabel.TabStop = true;
            this.XML_LinkLabel.Text = "Edit advanced restrictions";
            this.toolTip1.SetToolTip(this.XML_LinkLabel, "Click to edit the XML file that controls restricted applications");
            this.XML_LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.XML_LinkLabel_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 399);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "* Additional restrictions enforced";
            // 
            // Discovering
            // 
            this.Discovering.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Discovering.AutoSize = true;
            this.Discovering.BackColor = System.Drawing.SystemColors.Control;
            this.Discovering.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Discovering.Location = new System.Drawing.Point(24, 427);
            this.Discovering.Name = "Discovering";
            this.Discovering.Size = new System.Drawing.Size(203, 17);
            this.Discovering.TabIndex = 6;
            this.Discovering.Text = "Discovering denied applications...";
            this.Discovering.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(233, 427);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(223, 17);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 7;
            // 
            // EnableApplications
            // 
            this.AcceptButton = this.OK_Button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new System.Drawing.Size(484, 517);
            this.Controls.Add(this.Discovering);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.XML_LinkLabel);
            this.Controls.Add(this.Applications_CheckedListBox);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnableApplications";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enable Access from Other Applications";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.EnableApplications_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnableApplications_FormClosing);
            this.Load += new System.EventHandler(this.EnableApplications_Load);
            this.Shown += new System.EventHandler(this.EnableApplications_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
