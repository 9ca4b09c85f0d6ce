using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    partial class DirectDepositsEmailSettings
    {
        private IContainer components = null;

        private Label lblEmailFrom;
        private TextBox txtEmailAddress;
        public Button btnEmailSettings;
        public Button btnClose;
        private Panel pnlButtons;
        private Panel pnlEmailSettings;
        private Panel pnlEmailMessage;
        private WpfTextBox txtEmailMessage;
        private Label _Label2_0;
        private Label label1;
        public Button btnSave;
        private VbxCheckBox chkDelayedSending;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectDepositsEmailSettings));
            this.lblEmailFrom = new System.Windows.Forms.Label();
            this.txtEmailAddress = new System.Windows.Forms.TextBox();
            this.btnEmailSettings = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlEmailSettings = new System.Windows.Forms.Panel();
            this.pnlEmailMessage = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._Label2_0 = new System.Windows.Forms.Label();
            this.txtEmailMessage = new WpfTextBox();
            this.chkDelayedSending = new VbxCheckBox();
            this.pnlButtons.SuspendLayout();
            this.pnlEmailSettings.SuspendLayout();
            this.pnlEmailMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEmailFrom
            // 
            this.lblEmailFrom.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblEmailFrom.Location = new System.Drawing.Point(8, 26);
            this.lblEmailFrom.Name = "lblEmailFrom";
            this.lblEmailFrom.Size = new System.Drawing.Size(80, 15);
            this.lblEmailFrom.TabIndex = 29;
            this.lblEmailFrom.Text = "Email from";
            this.lblEmailFrom.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.BackColor = System.Drawing.SystemColors.Control;
            this.txtEmailAddress.Location = new System.Drawing.Point(89, 23);
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.ReadOnly = true;
            this.txtEmailAddress.Size = new System.Drawing.Size(326, 23);
            this.txtEmailAddress.TabIndex = 0;
            this.txtEmailAddress.TabStop = false;
            // 
            // btnEmailSettings
            // 
            this.btnEmailSettings.BackColor = System.Drawing.SystemColors.Control;
            this.btnEmailSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnEmailSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnEmailSettings.Location = new System.Drawing.Point(419, 22);
            this.btnEmailSettings.Name = "btnEmailSettings";
            this.btnEmailSettings.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnEmailSettings.Size = new System.Drawing.Size(100, 25);
            this.btnEmailSettings.TabIndex = 1;
            this.btnEmailSettings.Text = "Email Settings";
            this.btnEmailSettings.UseVisualStyleBackColor = true;
            this.btnEmailSettings.Click += new System.EventHandler(this.btnEmailSettings_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(439, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnSave);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 328);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(548, 45);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSave.Location = new System.Drawing.Point(356, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSave.Size = new System.Drawing.Size(80, 25);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlEmailSettings
            // 
            this.pnlEmailSettings.Controls.Add(this.btnEmailSettings);
            this.pnlEmailSettings.Controls.Add(this.txtEmailAddress);
            this.pnlEmailSettings.Controls.Add(this.lblEmailFrom);
            this.pnlEmailSettings.Location = new System.Drawing.Point(0, 4);
            this.pnlEmailSettings.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.pnlEmailSettings.Name = "pnlEmailSettings";
            this.pnlEmailSettings.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pnlEmailSettings.Size = new System.Drawing.Size(548, 48);
            this.pnlEmailSettings.TabIndex = 0;
            // 
            // pnlEmailMessage
            // 
            this.pnlEmailMessage.Anchor = ((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlEmailMessage.Controls.Add(this.label1);
            this.pnlEmailMessage.Controls.Add(this.txtEmailMessage);
            this.pnlEmailMessage.Controls.Add(this._Label2_0);
            this.pnlEmailMessage.Controls.Add(this.chkDelayedSending);
            this.pnlEmailMessage.Location = new System.Drawing.Point(0, 52);
            this.pnlEmailMessage.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pnlEmailMessage.Name = "pnlEmailMessage";
            this.pnlEmailMessage.Size = new System.Drawing.Size(548, 276);
            this.pnlEmailMessage.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(8, 17);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(77, 43);
            this.label1.TabIndex = 62;
            this.label1.Text = "Email Message";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label2_0
            // 
            this._Label2_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_0.Location = new System.Drawing.Point(-148, 91);
            this._Label2_0.Name = "_Label2_0";
            this._Label2_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_0.Size = new System.Drawing.Size(92, 43);
            this._Label2_0.TabIndex = 61;
            this._Label2_0.Text = "Information\r\nRequested";
            this._Label2_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtEmailMessage
            // 
            this.txtEmailMessage.Anchor = ((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmailMessage.BackColor = System.Drawing.SystemColors.Window;
            this.txtEmailMessage.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEmailMessage.DataChanged = true;
            this.txtEmailMessage.DataField = "";
            this.txtEmailMessage.FontSize = 9D;
            this.txtEmailMessage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEmailMessage.HasChangeHistory = false;
            this.txtEmailMessage.HasSecurity = false;
            this.txtEmailMessage.KillF7Default = false;
            this.txtEmailMessage.Location = new System.Drawing.Point(89, 15);
            this.txtEmailMessage.MinimumSize = new System.Drawing.Size(0, 115);
            this.txtEmailMessage.Multiline = true;
            this.txtEmailMessage.Name = "txtEmailMessage";
            this.txtEmailMessage.ReadOnly = false;
            this.txtEmailMessage.SelectedText = "";
            this.txtEmailMessage.SelectionLength = 0;
            this.txtEmailMessage.SelectionStart = 0;
            this.txtEmailMessage.Size = new System.Drawing.Size(429, 140);
            this.txtEmailMessage.SpellCheck = true;
            this.txtEmailMessage.TabIndex = 0;
            this.txtEmailMessage.Tag = "ND";
            this.txtEmailMessage.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            this.txtEmailMessage.WordWrap = true;
            this.txtEmailMessage.PassBackKeyDownEvent += new WpfTextBox.PassBackKeyDownDelegate(txtEmailMessage_PassBackKeyDownEvent);
            this.txtEmailMessage.PassBackKeyPressEvent += new WpfTextBox.PassBackKeyPressDelegate(txtEmailMessage_PassBackKeyPressEvent);
            this.txtEmailMessage.PassBackTextChangedEvent += new WpfTextBox.PassBackTextChangedDelegate(txtEmailMessage_PassBackTextChangedEvent);
            this.txtEmailMessage.Enter += new System.EventHandler(this.EmailMessage_Enter);
            this.txtEmailMessage.Leave += new System.EventHandler(this.EmailMessage_Leave);
            this.txtEmailMessage.Child = new System.Windows.Controls.TextBox();
            // 
            // chkDelayedSending
            // 
            this.chkDelayedSending.Anchor = ((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right)));
            this.chkDelayedSending.AutoSize = true;
            this.chkDelayedSending.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkDelayedSending.DataChanged = false;
            this.chkDelayedSending.DataField = "";
            this.chkDelayedSending.HasChangeHistory = false;
            this.chkDelayedSending.HasSecurity = false;
            this.chkDelayedSending.Location = new System.Drawing.Point(89, 167);
            this.chkDelayedSending.Name = "chkDelayedSending";
            this.chkDelayedSending.Size = new System.Drawing.Size(434, 94);
            this.chkDelayedSending.TabIndex = 63;
            this.chkDelayedSending.Tag = "";
            this.chkDelayedSending.Text = resources.GetString("chkDelayedSending.Text");
            this.chkDelayedSending.UseVisualStyleBackColor = true;
            // 
            // Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(548, 373);
            this.Controls.Add(this.pnlEmailMessage);
            this.Controls.Add(this.pnlEmailSettings);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DirectDepositsEmailSettings";
            this.Text = "Direct Deposit Email Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DirectDepositsEmailSettings_FormClosing);
            this.Load += new System.EventHandler(this.DirectDepositsEmailSettings_Load);
            this.Shown += new System.EventHandler(this.DirectDepositsEmailSettings_Shown);
            this.pnlButtons.ResumeLayout(false);
            this.pnlEmailSettings.ResumeLayout(false);
            this.pnlEmailSettings.PerformLayout();
            this.pnlEmailMessage.ResumeLayout(false);
            this.pnlEmailMessage.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
