namespace ZalriRix.MasterBuilder.Forms.Main
{
    partial class ConnectionProblems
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OK_Button = new System.Windows.Forms.Button();
            this.Database_ListView = new System.Windows.Forms.ListView();
            this.DatabaseName = new System.Windows.Forms.ColumnHeader();
            this.ConnectionStatus = new System.Windows.Forms.ColumnHeader();
            this.ResolutionHelp = new System.Windows.Forms.ColumnHeader();
            this.ConnectionString_Label = new System.Windows.Forms.Label();
            this.ConnectionString_LinkLabel = new System.Windows.Forms.LinkLabel();
            this.ConnectionString_RichTextBox = new System.Windows.Forms.RichTextBox();
            this.ShowDetails_LinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // OK_Button
            // 
            this.OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OK_Button.Location = new System.Drawing.Point(658, 223);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new System.Drawing.Size(80, 28);
            this.OK_Button.TabIndex = 1;
            this.OK_Button.Text = "OK";
            this.OK_Button.UseVisualStyleBackColor = true;
            // 
            // Database_ListView
            // 
            this.Database_ListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Database_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DatabaseName,
            this.ConnectionStatus,
            this.ResolutionHelp});
            this.Database_ListView.HideSelection = false;
            this.Database_ListView.Location = new System.Drawing.Point(12, 12);
            this.Database_ListView.Name = "Database_ListView";
            this.Database_ListView.Size = new System.Drawing.Size(735, 190);
            this.Database_ListView.TabIndex = 0;
            this.Database_ListView.UseCompatibleStateImageBehavior = false;
            this.Database_ListView.View = System.Windows.Forms.View.Details;
            // 
            // DatabaseName
            // 
            this.DatabaseName.Text = "Database Name";
            this.DatabaseName.Width = 160;
            // 
            // ConnectionStatus
            // 
            this.ConnectionStatus.Text = "Status Explanation";
            this.ConnectionStatus.Width = 300;
            // 
            // ResolutionHelp
            // 
            this.ResolutionHelp.Text = "Resolution";
            this.ResolutionHelp.Width = 400;
            // 
            // ConnectionString_Label
            // 
            this.ConnectionString_Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ConnectionString_Label.AutoSize = true;
            this.ConnectionString_Label.Enabled = false;
            this.ConnectionString_Label.Location = new System.Drawing.Point(19, 112);
            this.ConnectionString_Label.Name = "ConnectionString_Label";
            this.ConnectionString_Label.Size = new System.Drawing.Size(106, 15);
            this.ConnectionString_Label.TabIndex = 1;
            this.ConnectionString_Label.Text = "Connection String:";
            this.ConnectionString_Label.Visible = false;
            // 
            // ConnectionString_LinkLabel
            // 
            this.ConnectionString_LinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectionString_LinkLabel.Enabled = false;
            this.ConnectionString_LinkLabel.Location = new System.Drawing.Point(140, 112);
            this.ConnectionString_LinkLabel.Name = "ConnectionString_LinkLabel";
            this.ConnectionString_LinkLabel.Size = new System.Drawing.Size(599, 15);
            this.ConnectionString_LinkLabel.TabIndex = 2;
            this.ConnectionString_LinkLabel.TabStop = true;
            this.ConnectionString_LinkLabel.Text = "linkLabel1";
            this.ConnectionString_LinkLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.ConnectionString_LinkLabel.Visible = false;
            this.ConnectionString_LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ConnectionString_LinkLabel_LinkClicked);
            // 
            // ConnectionString_RichTextBox
            // 
            this.ConnectionString_RichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectionString_RichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.ConnectionString_RichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ConnectionString_RichTextBox.Enabled = false;
            this.ConnectionString_RichTextBox.Location = new System.Drawing.Point(22, 130);
            this.ConnectionString_RichTextBox.Name = "ConnectionString_RichTextBox";
            this.ConnectionString_RichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.ConnectionString_RichTextBox.Size = new System.Drawing.Size(712, 72);
            this.ConnectionString_RichTextBox.TabIndex = 3;
            this.ConnectionString_RichTextBox.TabStop = false;
            this.ConnectionString_RichTextBox.Text = "";
            this.ConnectionString_RichTextBox.Visible = false;
            // 
            // ShowDetails_LinkLabel
            // 
            this.ShowDetails_LinkLabel.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ShowDetails_LinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ShowDetails_LinkLabel.AutoSize = true;
            this.ShowDetails_LinkLabel.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ShowDetails_LinkLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.ShowDetails_LinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ShowDetails_LinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.ShowDetails_LinkLabel.Location = new System.Drawing.Point(44, 236);
            this.ShowDetails_LinkLabel.Name = "ShowDetails_LinkLabel";
            this.ShowDetails_LinkLabel.Size = new System.Drawing.Size(104, 15);
            this.ShowDetails_LinkLabel.TabIndex = 7;
            this.ShowDetails_LinkLabel.TabStop = true;
            this.ShowDetails_LinkLabel.Text = "Show more details";
            this.ShowDetails_LinkLabel.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ShowDetails_LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ShowDetails_LinkLabel_LinkClicked);
            // 
            // ConnectionProblems
            // 
            this.AcceptButton = this.OK_Button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.OK_Button;
            this.ClientSize = new System.Drawing.Size(759, 273);
            this.Controls.Add(this.Database_ListView);
            this.Controls.Add(this.ShowDetails_LinkLabel);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.ConnectionString_Label);
            this.Controls.Add(this.ConnectionString_LinkLabel);
            this.Controls.Add(this.ConnectionString_RichTextBox);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(767, 300);
            this.Name = "ConnectionProblems";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Database Connection Status";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConnectionProblems_FormClosed);
            this.Load += new System.EventHandler(this.ConnectionProblems_Load);
            this.Shown += new System.EventHandler(this.ConnectionProblems_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OK_Button;
        private System.Windows.Forms.ListView Database_ListView;
        private System.Windows.Forms.ColumnHeader DatabaseName;
        private System.Windows.Forms.ColumnHeader ConnectionStatus;
        private System.Windows.Forms.ColumnHeader ResolutionHelp;
        private System.Windows.Forms.Label ConnectionString_Label;
        private System.Windows.Forms.LinkLabel ConnectionString_LinkLabel;
        private System.Windows.Forms.RichTextBox ConnectionString_RichTextBox;
        private System.Windows.Forms.LinkLabel ShowDetails_LinkLabel;
    }
}
