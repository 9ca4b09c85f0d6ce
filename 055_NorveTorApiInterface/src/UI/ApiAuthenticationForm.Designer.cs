namespace NorveTor.ApiInterface.UI
{
  partial class ApiAuthenticationForm
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Label companyLabel;
    private System.Windows.Forms.ListBox companyListBox;
    private System.Windows.Forms.ComboBox serversComboBox;
    private System.Windows.Forms.Label selectedServerNameLabel;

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
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.companyLabel = new System.Windows.Forms.Label();
      this.companyListBox = new System.Windows.Forms.ListBox();
      this.serversComboBox = new System.Windows.Forms.ComboBox();
      this.selectedServerNameLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(258, 209);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 7;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
      // 
      // okButton
      // 
      this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Location = new System.Drawing.Point(177, 209);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(75, 23);
      this.okButton.TabIndex = 6;
      this.okButton.Text = "OK";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.OkButtonClick);
      // 
      // companyLabel
      // 
      this.companyLabel.AutoSize = true;
      this.companyLabel.Location = new System.Drawing.Point(12, 43);
      this.companyLabel.Name = "companyLabel";
      this.companyLabel.Size = new System.Drawing.Size(154, 13);
      this.companyLabel.TabIndex = 0;
      this.companyLabel.Text = "Sage 100 Contractor company:";
      // 
      // companyListBox
      // 
      this.companyListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.companyListBox.FormattingEnabled = true;
      this.companyListBox.Location = new System.Drawing.Point(15, 59);
      this.companyListBox.Name = "companyListBox";
      this.companyListBox.Size = new System.Drawing.Size(318, 134);
      this.companyListBox.TabIndex = 9;
      this.companyListBox.DoubleClick += new System.EventHandler(this.CompanyListBoxDoubleClick);
      // 
      // serversComboBox
      // 
      this.serversComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.serversComboBox.FormattingEnabled = true;
      this.serversComboBox.Location = new System.Drawing.Point(158, 9);
      this.serversComboBox.Name = "serversComboBox";
      this.serversComboBox.Size = new System.Drawing.Size(176, 21);
      this.serversComboBox.TabIndex = 10;
      this.serversComboBox.SelectedIndexChanged += new System.EventHandler(this.ServersComboBoxSelectedIndexChanged);
      // 
      // selectedServerNameLabel
      // 
      this.selectedServerNameLabel.AutoSize = true;
      this.selectedServerNameLabel.Location = new System.Drawing.Point(12, 12);
      this.selectedServerNameLabel.Name = "selectedServerNameLabel";
      this.selectedServerNameLabel.Size = new System.Drawing.Size(141, 13);
      this.selectedServerNameLabel.TabIndex = 11;
      this.selectedServerNameLabel.Text = "Selected SQL Server Name:";
      // 
      // ApiAuthenticationForm
      // 
      this.AcceptButton = this.okButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(349, 241);
      this.Controls.Add(this.selectedServerNameLabel);
      this.Controls.Add(this.serversComboBox);
      this.Controls.Add(this.companyListBox);
      this.Controls.Add(this.companyLabel);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cancelButton);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(365, 261);
      this.Name = "ApiAuthenticationForm";
      this.ShowIcon = false;
      this.Text = "Sage 100 Contractor - Enter Authentication Information";
      this.Load += new System.EventHandler(this.ApiAuthenticationForm_Load);
      this.Shown += new System.EventHandler(this.ApiAuthenticationForm_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
