using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.RegistryManagement;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    partial class ArchiveCompanyWarning : VbxForm
    {
        #region Designer generated code

        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        private Button _Btn_Cmd_2;
        private VbxCheckBox chkDontShowAgain;
        public Label lblMessage;
        public LinkLabel lblArchiveLink;
        private PictureBox pictureBox1;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveCompanyWarning));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Cmd_2 = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.chkDontShowAgain = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.lblArchiveLink = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _Btn_Cmd_2
            // 
            this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_2.Location = new System.Drawing.Point(354, 127);
            this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
            this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_2.Size = new System.Drawing.Size(80, 25);
            this._Btn_Cmd_2.TabIndex = 2;
            this._Btn_Cmd_2.Text = "OK";
            this._Btn_Cmd_2.UseVisualStyleBackColor = true;
            this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_2_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblMessage.Location = new System.Drawing.Point(67, 21);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(351, 32);
            this.lblMessage.TabIndex = 4;
            this.lblMessage.Text = "Reminder: You are in a company archive, not an active company.";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkDontShowAgain
            // 
            this.chkDontShowAgain.AutoSize = true;
            this.chkDontShowAgain.DataChanged = false;
            this.chkDontShowAgain.DataField = "";
            this.chkDontShowAgain.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkDontShowAgain.HasChangeHistory = false;
            this.chkDontShowAgain.Location = new System.Drawing.Point(70, 90);
            this.chkDontShowAgain.Name = "chkDontShowAgain";
            this.chkDontShowAgain.Size = new System.Drawing.Size(344, 19);
            this.chkDontShowAgain.TabIndex = 5;
            this.chkDontShowAgain.Tag = "";
            this.chkDontShowAgain.Text = "Turn off this reminder while I\'m still logged into this archive.";
            this.chkDontShowAgain.UseVisualStyleBackColor = true;
            // 
            // lblArchiveLink
            // 
            this.lblArchiveLink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblArchiveLink.AutoSize = true;
            this.lblArchiveLink.BackColor = System.Drawing.Color.Transparent;
            this.lblArchiveLink.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblArchiveLink.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblArchiveLink.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblArchiveLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblArchiveLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblArchiveLink.Location = new System.Drawing.Point(67, 59);
            this.lblArchiveLink.Name = "lblArchiveLink";
            this.lblArchiveLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblArchiveLink.Size = new System.Drawing.Size(135, 15);
            this.lblArchiveLink.TabIndex = 172;
            this.lblArchiveLink.TabStop = true;
            this.lblArchiveLink.Text = "Working with an archive";
            this.lblArchiveLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblArchiveLink.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblArchiveLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblArchiveLink_LinkClicked);
            this.lblArchiveLink.MouseEnter += new System.EventHandler(this.lblArchiveLink_MouseEnter);
            this.lblArchiveLink.MouseLeave += new System.EventHandler(this.lblArchiveLink_MouseLeave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(28, 20);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 34);
            this.pictureBox1.TabIndex = 173;
            this.pictureBox1.TabStop = false;
            // 
            // ArchiveCompanyWarning
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(446, 164);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblArchiveLink);
            this.Controls.Add(this.chkDontShowAgain);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this._Btn_Cmd_2);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArchiveCompanyWarning";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ND";
            this.Text = "Sage 100 Contractor";
            this.Load += new System.EventHandler(this.ArchiveCompanyWarning_Load);
            this.Shown += new System.EventHandler(this.ArchiveCompanyWarning_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ArchiveCompanyWarning_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void InitializeBtn_Cmd()
        {
            Btn_Cmd[2] = _Btn_Cmd_2;
        }
        #endregion
    }
}
