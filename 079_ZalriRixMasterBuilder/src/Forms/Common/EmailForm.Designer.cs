using System;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    partial class EmailForm
    {

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Button cmd_ChangeEmail;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem mnu_Exit;
        public System.Windows.Forms.ToolStripMenuItem mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem mnu_SpellCheck;
        public System.Windows.Forms.ToolStripMenuItem mnu_Help;
        public System.Windows.Forms.ToolStripMenuItem mnu_Context;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Panel pnl_EmailOptions;
        public System.Windows.Forms.GroupBox fram_Options;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_SendCopy;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtExtraAddresses;
        private System.Windows.Forms.RadioButton _optPriority_3;
        private System.Windows.Forms.RadioButton _optPriority_2;
        private System.Windows.Forms.RadioButton _optPriority_1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_Receipt;
        public System.Windows.Forms.Label lblExtras;
        public System.Windows.Forms.Label Label3;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel fram_Attachments;
        public System.Windows.Forms.LinkLabel lblSelectAttachments;
        private System.Windows.Forms.GroupBox grp_Attachments;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtReportAttachmentName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblAttachmentCount;
        private System.Windows.Forms.Panel pnlEmailSettings;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtEmailAddress;
        private System.Windows.Forms.Label label4;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlOtherContacts;
        private System.Windows.Forms.Panel pnl_AdditionalContact;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel fram_Addresses;
        private System.Windows.Forms.Panel pnlSendToLabel;
        public System.Windows.Forms.Label lblListLabel;
        private System.Windows.Forms.Panel pnlSendToList;
        public System.Windows.Forms.TreeView treContacts;
        public System.Windows.Forms.ImageList imgTreePics;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel fram_Message;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtMessage;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtSubject;
        public System.Windows.Forms.Label lblMessage;
        public System.Windows.Forms.Label lblSubject;
        public System.Windows.Forms.Button cmdOK;
        public System.Windows.Forms.Button cmdCancel;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel fram_CommandButtons;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat fram_Attachments_TextWidthStringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat fram_Addresses_TextWidthStringFormat2 = new System.Drawing.StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailForm));
            System.Drawing.StringFormat fram_Message_TextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat fram_CommandButtons_TextWidthStringFormat4 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat pnlOtherContacts_TextWidthStringFormat = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmd_ChangeEmail = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SpellCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.pnl_EmailOptions = new System.Windows.Forms.Panel();
            this.fram_Options = new System.Windows.Forms.GroupBox();
            this.chk_SendCopy = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._optPriority_3 = new System.Windows.Forms.RadioButton();
            this._optPriority_2 = new System.Windows.Forms.RadioButton();
            this._optPriority_1 = new System.Windows.Forms.RadioButton();
            this.chk_Receipt = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.fram_Attachments = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.grp_Attachments = new System.Windows.Forms.GroupBox();
            this.lblAttachmentCount = new System.Windows.Forms.Label();
            this.txtReportAttachmentName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblSelectAttachments = new System.Windows.Forms.LinkLabel();
            this.pnlEmailSettings = new System.Windows.Forms.Panel();
            this.txtEmailAddress = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtExtraAddresses = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblExtras = new System.Windows.Forms.Label();
            this.fram_Addresses = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.pnlSendToLabel = new System.Windows.Forms.Panel();
            this.lblListLabel = new System.Windows.Forms.Label();
            this.pnlSendToList = new System.Windows.Forms.Panel();
            this.treContacts = new System.Windows.Forms.TreeView();
            this.imgTreePics = new System.Windows.Forms.ImageList(this.components);
            this.fram_Message = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.txtMessage = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.txtSubject = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblSubject = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.fram_CommandButtons = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.pnlOtherContacts = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.pnl_AdditionalContact = new System.Windows.Forms.Panel();
            this.MainMenu1.SuspendLayout();
            this.pnl_EmailOptions.SuspendLayout();
            this.fram_Options.SuspendLayout();
            this.fram_Attachments.SuspendLayout();
            this.grp_Attachments.SuspendLayout();
            this.pnlEmailSettings.SuspendLayout();
            this.fram_Addresses.SuspendLayout();
            this.pnlSendToLabel.SuspendLayout();
            this.pnlSendToList.SuspendLayout();
            this.fram_Message.SuspendLayout();
            this.fram_CommandButtons.SuspendLayout();
            this.pnlOtherContacts.SuspendLayout();
            this.pnl_AdditionalContact.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmd_ChangeEmail
            // 
            this.cmd_ChangeEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cmd_ChangeEmail.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_ChangeEmail.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_ChangeEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_ChangeEmail.Location = new System.Drawing.Point(308, 10);
            this.cmd_ChangeEmail.Name = "cmd_ChangeEmail";
            this.cmd_ChangeEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_ChangeEmail.Size = new System.Drawing.Size(106, 25);
            this.cmd_ChangeEmail.TabIndex = 25;
            this.cmd_ChangeEmail.TabStop = false;
            this.cmd_ChangeEmail.Text = "Email Settings";
            this.ToolTip1.SetToolTip(this.cmd_ChangeEmail, "View or change the email settings used for emailing reports");
            this.cmd_ChangeEmail.UseVisualStyleBackColor = true;
            this.cmd_ChangeEmail.Click += new System.EventHandler(this.cmd_ChangeEmail_Click);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.mnu_Options,
            this.mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(434, 24);
            this.MainMenu1.TabIndex = 29;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // mnu_Exit
            // 
            this.mnu_Exit.Name = "mnu_Exit";
            this.mnu_Exit.Size = new System.Drawing.Size(92, 22);
            this.mnu_Exit.Text = "E&xit";
            this.mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // mnu_Options
            // 
            this.mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_SpellCheck});
            this.mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mnu_Options.Name = "mnu_Options";
            this.mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.mnu_Options.Text = "&Options";
            // 
            // mnu_SpellCheck
            // 
            this.mnu_SpellCheck.Name = "mnu_SpellCheck";
            this.mnu_SpellCheck.Size = new System.Drawing.Size(135, 22);
            this.mnu_SpellCheck.Text = "&Spell Check";
            this.mnu_SpellCheck.Click += new System.EventHandler(this.mnu_SpellCheck_Click);
            // 
            // mnu_Help
            // 
            this.mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Context});
            this.mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mnu_Help.Name = "mnu_Help";
            this.mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.mnu_Help.Text = "&Help";
            // 
            // mnu_Context
            // 
            this.mnu_Context.Name = "mnu_Context";
            this.mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.mnu_Context.Text = "&About this Window";
            this.mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // pnl_EmailOptions
            // 
            this.pnl_EmailOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_EmailOptions.Controls.Add(this.fram_Options);
            this.pnl_EmailOptions.Location = new System.Drawing.Point(2, 335);
            this.pnl_EmailOptions.Name = "pnl_EmailOptions";
            this.pnl_EmailOptions.Size = new System.Drawing.Size(430, 116);
            this.pnl_EmailOptions.TabIndex = 5;
            // 
            // fram_Options
            // 
            this.fram_Options.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fram_Options.BackColor = System.Drawing.SystemColors.Control;
            this.fram_Options.Controls.Add(this.chk_SendCopy);
            this.fram_Options.Controls.Add(this._optPriority_3);
            this.fram_Options.Controls.Add(this._optPriority_2);
            this.fram_Options.Controls.Add(this._optPriority_1);
            this.fram_Options.Controls.Add(this.chk_Receipt);
            this.fram_Options.Controls.Add(this.Label3);
            this.fram_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fram_Options.Location = new System.Drawing.Point(18, 5);
            this.fram_Options.Name = "fram_Options";
            this.fram_Options.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fram_Options.Size = new System.Drawing.Size(395, 106);
            this.fram_Options.TabIndex = 5;
            this.fram_Options.TabStop = false;
            this.fram_Options.Text = "Email Options";
            // 
            // chk_SendCopy
            // 
            this.chk_SendCopy.AutoSize = true;
            this.chk_SendCopy.BackColor = System.Drawing.SystemColors.Control;
            this.chk_SendCopy.Cursor = System.Windows.Forms.Cursors.Default;
            this.chk_SendCopy.DataChanged = false;
            this.chk_SendCopy.DataField = "";
            this.chk_SendCopy.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chk_SendCopy.HasChangeHistory = false;
            this.chk_SendCopy.Location = new System.Drawing.Point(20, 26);
            this.chk_SendCopy.Name = "chk_SendCopy";
            this.chk_SendCopy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chk_SendCopy.Size = new System.Drawing.Size(297, 19);
            this.chk_SendCopy.TabIndex = 14;
            this.chk_SendCopy.Tag = "";
            this.chk_SendCopy.Text = "Send a copy to my inbox (includes list of recipients)";
            this.chk_SendCopy.UseVisualStyleBackColor = false;
            // 
            // _optPriority_3
            // 
            this._optPriority_3.AutoSize = true;
            this._optPriority_3.BackColor = System.Drawing.SystemColors.Control;
            this._optPriority_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._optPriority_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._optPriority_3.Location = new System.Drawing.Point(96, 74);
            this._optPriority_3.Name = "_optPriority_3";
            this._optPriority_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optPriority_3.Size = new System.Drawing.Size(47, 19);
            this._optPriority_3.TabIndex = 16;
            this._optPriority_3.TabStop = true;
            this._optPriority_3.Text = "Low";
            this._optPriority_3.UseVisualStyleBackColor = false;
            // 
            // _optPriority_2
            // 
            this._optPriority_2.AutoSize = true;
            this._optPriority_2.BackColor = System.Drawing.SystemColors.Control;
            this._optPriority_2.Checked = true;
            this._optPriority_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._optPriority_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._optPriority_2.Location = new System.Drawing.Point(155, 74);
            this._optPriority_2.Name = "_optPriority_2";
            this._optPriority_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optPriority_2.Size = new System.Drawing.Size(65, 19);
            this._optPriority_2.TabIndex = 17;
            this._optPriority_2.TabStop = true;
            this._optPriority_2.Text = "Normal";
            this._optPriority_2.UseVisualStyleBackColor = false;
            // 
            // _optPriority_1
            // 
            this._optPriority_1.AutoSize = true;
            this._optPriority_1.BackColor = System.Drawing.SystemColors.Control;
            this._optPriority_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._optPriority_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._optPriority_1.Location = new System.Drawing.Point(232, 74);
            this._optPriority_1.Name = "_optPriority_1";
            this._optPriority_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optPriority_1.Size = new System.Drawing.Size(51, 19);
            this._optPriority_1.TabIndex = 18;
            this._optPriority_1.TabStop = true;
            this._optPriority_1.Text = "High";
            this._optPriority_1.UseVisualStyleBackColor = false;
            // 
            // chk_Receipt
            // 
            this.chk_Receipt.AutoSize = true;
            this.chk_Receipt.BackColor = System.Drawing.SystemColors.Control;
            this.chk_Receipt.Cursor = System.Windows.Forms.Cursors.Default;
            this.chk_Receipt.DataChanged = false;
            this.chk_Receipt.DataField = "";
            this.chk_Receipt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chk_Receipt.HasChangeHistory = false;
            this.chk_Receipt.Location = new System.Drawing.Point(20, 50);
            this.chk_Receipt.Name = "chk_Receipt";
            this.chk_Receipt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chk_Receipt.Size = new System.Drawing.Size(231, 19);
            this.chk_Receipt.TabIndex = 15;
            this.chk_Receipt.Tag = "";
            this.chk_Receipt.Text = "Request a read receipt for this message";
            this.chk_Receipt.UseVisualStyleBackColor = false;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label3.Location = new System.Drawing.Point(17, 75);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(71, 15);
            this.Label3.TabIndex = 30;
            this.Label3.Text = "Importance:";
            // 
            // fram_Attachments
            // 
            this.fram_Attachments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fram_Attachments.BackColor = System.Drawing.SystemColors.Control;
            this.fram_Attachments.Controls.Add(this.grp_Attachments);
            this.fram_Attachments.CurrentX = 0;
            this.fram_Attachments.CurrentY = 0;
            this.fram_Attachments.Cursor = System.Windows.Forms.Cursors.Default;
            this.fram_Attachments.DataField = "";
            this.fram_Attachments.DrawMode = 0;
            this.fram_Attachments.DrawStyle = 0;
            this.fram_Attachments.DrawWidth = 1;
            this.fram_Attachments.FillColor = System.Drawing.SystemColors.ControlText;
            this.fram_Attachments.FillStyle = 0;
            fram_Attachments_TextWidthStringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            fram_Attachments_TextWidthStringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            fram_Attachments_TextWidthStringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            fram_Attachments_TextWidthStringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            fram_Attachments_TextWidthStringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.fram_Attachments.TextWidthStringFormat = fram_Attachments_TextWidthStringFormat1;
            this.fram_Attachments.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fram_Attachments.Location = new System.Drawing.Point(2, 451);
            this.fram_Attachments.MouseIcon = null;
            this.fram_Attachments.Name = "fram_Attachments";
            this.fram_Attachments.PaintBackground = true;
            this.fram_Attachments.Redraw = true;
            this.fram_Attachments.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fram_Attachments.Size = new System.Drawing.Size(430, 94);
            this.fram_Attachments.TabIndex = 6;
            this.fram_Attachments.Text = "Frame1";
            // 
            // grp_Attachments
            // 
            this.grp_Attachments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grp_Attachments.Controls.Add(this.lblAttachmentCount);
            this.grp_Attachments.Controls.Add(this.txtReportAttachmentName);
            this.grp_Attachments.Controls.Add(this.label5);
            this.grp_Attachments.Controls.Add(this.lblSelectAttachments);
            this.grp_Attachments.Location = new System.Drawing.Point(18, 6);
            this.grp_Attachments.Name = "grp_Attachments";
            this.grp_Attachments.Size = new System.Drawing.Size(395, 84);
            this.grp_Attachments.TabIndex = 9;
            this.grp_Attachments.TabStop = false;
            this.grp_Attachments.Text = "Attachments";
            // 
            // lblAttachmentCount
            // 
            this.lblAttachmentCount.AutoSize = true;
            this.lblAttachmentCount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblAttachmentCount.Location = new System.Drawing.Point(233, 54);
            this.lblAttachmentCount.Name = "lblAttachmentCount";
            this.lblAttachmentCount.Size = new System.Drawing.Size(147, 15);
            this.lblAttachmentCount.TabIndex = 174;
            this.lblAttachmentCount.Text = "(no attachments included)";
            // 
            // txtReportAttachmentName
            // 
            this.txtReportAttachmentName.AcceptsReturn = true;
            this.txtReportAttachmentName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReportAttachmentName.BackColor = System.Drawing.SystemColors.Window;
            this.txtReportAttachmentName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtReportAttachmentName.DataChanged = false;
            this.txtReportAttachmentName.DataField = "";
            this.txtReportAttachmentName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtReportAttachmentName.HasChangeHistory = false;
            this.txtReportAttachmentName.HideCaret = false;
            this.txtReportAttachmentName.IsGridTextBox = false;
            this.txtReportAttachmentName.KillF7Default = false;
            this.txtReportAttachmentName.Location = new System.Drawing.Point(167, 23);
            this.txtReportAttachmentName.MaxLength = 200;
            this.txtReportAttachmentName.Name = "txtReportAttachmentName";
            this.txtReportAttachmentName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtReportAttachmentName.SelectTextOnEnter = true;
            this.txtReportAttachmentName.Size = new System.Drawing.Size(209, 23);
            this.txtReportAttachmentName.SuppressMessages = false;
            this.txtReportAttachmentName.SuppressSelectOnFocus = false;
            this.txtReportAttachmentName.TabIndex = 19;
            this.txtReportAttachmentName.UnderlineColor = System.Drawing.Color.Red;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label5.Location = new System.Drawing.Point(17, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(147, 15);
            this.label5.TabIndex = 172;
            this.label5.Text = "* Report attachment name";
            // 
            // lblSelectAttachments
            // 
            this.lblSelectAttachments.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSelectAttachments.AutoSize = true;
            this.lblSelectAttachments.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectAttachments.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSelectAttachments.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSelectAttachments.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblSelectAttachments.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblSelectAttachments.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSelectAttachments.Location = new System.Drawing.Point(17, 54);
            this.lblSelectAttachments.Name = "lblSelectAttachments";
            this.lblSelectAttachments.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSelectAttachments.Size = new System.Drawing.Size(194, 15);
            this.lblSelectAttachments.TabIndex = 20;
            this.lblSelectAttachments.TabStop = true;
            this.lblSelectAttachments.Text = "Select more attachments to include";
            this.lblSelectAttachments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSelectAttachments.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSelectAttachments.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSelectAttachments_LinkClicked);
            this.lblSelectAttachments.MouseEnter += new System.EventHandler(this.lblSelectAttachments_MouseEnter);
            this.lblSelectAttachments.MouseLeave += new System.EventHandler(this.lblSelectAttachments_MouseLeave);
            // 
            // pnlEmailSettings
            // 
            this.pnlEmailSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlEmailSettings.Controls.Add(this.txtEmailAddress);
            this.pnlEmailSettings.Controls.Add(this.cmd_ChangeEmail);
            this.pnlEmailSettings.Controls.Add(this.label4);
            this.pnlEmailSettings.Location = new System.Drawing.Point(2, 545);
            this.pnlEmailSettings.Name = "pnlEmailSettings";
            this.pnlEmailSettings.Size = new System.Drawing.Size(430, 40);
            this.pnlEmailSettings.TabIndex = 7;
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.AcceptsReturn = true;
            this.txtEmailAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmailAddress.BackColor = System.Drawing.SystemColors.Window;
            this.txtEmailAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEmailAddress.DataChanged = false;
            this.txtEmailAddress.DataField = "";
            this.txtEmailAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEmailAddress.HasChangeHistory = false;
            this.txtEmailAddress.HideCaret = false;
            this.txtEmailAddress.IsGridTextBox = false;
            this.txtEmailAddress.KillF7Default = false;
            this.txtEmailAddress.Location = new System.Drawing.Point(85, 11);
            this.txtEmailAddress.MaxLength = 0;
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.ReadOnly = true;
            this.txtEmailAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEmailAddress.SelectTextOnEnter = true;
            this.txtEmailAddress.Size = new System.Drawing.Size(216, 23);
            this.txtEmailAddress.SuppressMessages = false;
            this.txtEmailAddress.SuppressSelectOnFocus = false;
            this.txtEmailAddress.TabIndex = 21;
            this.txtEmailAddress.UnderlineColor = System.Drawing.Color.Red;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(17, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 15);
            this.label4.TabIndex = 26;
            this.label4.Text = "Email from";
            // 
            // txtExtraAddresses
            // 
            this.txtExtraAddresses.AcceptsReturn = true;
            this.txtExtraAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExtraAddresses.BackColor = System.Drawing.SystemColors.Window;
            this.txtExtraAddresses.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtExtraAddresses.DataChanged = false;
            this.txtExtraAddresses.DataField = "";
            this.txtExtraAddresses.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtExtraAddresses.HasChangeHistory = false;
            this.txtExtraAddresses.HideCaret = false;
            this.txtExtraAddresses.IsGridTextBox = false;
            this.txtExtraAddresses.KillF7Default = false;
            this.txtExtraAddresses.Location = new System.Drawing.Point(19, 28);
            this.txtExtraAddresses.MaxLength = 0;
            this.txtExtraAddresses.Multiline = true;
            this.txtExtraAddresses.Name = "txtExtraAddresses";
            this.txtExtraAddresses.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtExtraAddresses.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtExtraAddresses.SelectTextOnEnter = true;
            this.txtExtraAddresses.Size = new System.Drawing.Size(394, 36);
            this.txtExtraAddresses.SuppressMessages = false;
            this.txtExtraAddresses.SuppressSelectOnFocus = false;
            this.txtExtraAddresses.TabIndex = 13;
            this.txtExtraAddresses.UnderlineColor = System.Drawing.Color.Red;
            this.txtExtraAddresses.TextChanged += new System.EventHandler(this.txt_ExtraAddresses_TextChanged);
            this.txtExtraAddresses.Enter += new System.EventHandler(this.txt_ExtraAddresses_Enter);
            this.txtExtraAddresses.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_ExtraAddresses_KeyPress);
            // 
            // lblExtras
            // 
            this.lblExtras.AutoSize = true;
            this.lblExtras.BackColor = System.Drawing.SystemColors.Control;
            this.lblExtras.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblExtras.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblExtras.Location = new System.Drawing.Point(18, 8);
            this.lblExtras.Name = "lblExtras";
            this.lblExtras.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblExtras.Size = new System.Drawing.Size(217, 15);
            this.lblExtras.TabIndex = 36;
            this.lblExtras.Text = "Send email to these additional contacts:";
            // 
            // fram_Addresses
            // 
            this.fram_Addresses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fram_Addresses.BackColor = System.Drawing.SystemColors.Control;
            this.fram_Addresses.Controls.Add(this.pnlSendToLabel);
            this.fram_Addresses.Controls.Add(this.pnlSendToList);
            this.fram_Addresses.CurrentX = 0;
            this.fram_Addresses.CurrentY = 0;
            this.fram_Addresses.Cursor = System.Windows.Forms.Cursors.Default;
            this.fram_Addresses.DataField = "";
            this.fram_Addresses.DrawMode = 0;
            this.fram_Addresses.DrawStyle = 0;
            this.fram_Addresses.DrawWidth = 1;
            this.fram_Addresses.FillColor = System.Drawing.SystemColors.ControlText;
            this.fram_Addresses.FillStyle = 0;
            fram_Addresses_TextWidthStringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            fram_Addresses_TextWidthStringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            fram_Addresses_TextWidthStringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            fram_Addresses_TextWidthStringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            fram_Addresses_TextWidthStringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.fram_Addresses.TextWidthStringFormat = fram_Addresses_TextWidthStringFormat2;
            this.fram_Addresses.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fram_Addresses.Location = new System.Drawing.Point(2, 169);
            this.fram_Addresses.MouseIcon = null;
            this.fram_Addresses.Name = "fram_Addresses";
            this.fram_Addresses.PaintBackground = true;
            this.fram_Addresses.Redraw = true;
            this.fram_Addresses.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fram_Addresses.Size = new System.Drawing.Size(430, 95);
            this.fram_Addresses.TabIndex = 1;
            // 
            // pnlSendToLabel
            // 
            this.pnlSendToLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSendToLabel.Controls.Add(this.lblListLabel);
            this.pnlSendToLabel.Location = new System.Drawing.Point(0, 0);
            this.pnlSendToLabel.Name = "pnlSendToLabel";
            this.pnlSendToLabel.Size = new System.Drawing.Size(430, 26);
            this.pnlSendToLabel.TabIndex = 24;
            // 
            // lblListLabel
            // 
            this.lblListLabel.BackColor = System.Drawing.SystemColors.Control;
            this.lblListLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblListLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblListLabel.Location = new System.Drawing.Point(17, 8);
            this.lblListLabel.Name = "lblListLabel";
            this.lblListLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblListLabel.Size = new System.Drawing.Size(356, 15);
            this.lblListLabel.TabIndex = 23;
            this.lblListLabel.Text = "The contacts below have been setup for web distribution:";
            // 
            // pnlSendToList
            // 
            this.pnlSendToList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSendToList.Controls.Add(this.treContacts);
            this.pnlSendToList.Location = new System.Drawing.Point(0, 25);
            this.pnlSendToList.Name = "pnlSendToList";
            this.pnlSendToList.Size = new System.Drawing.Size(430, 70);
            this.pnlSendToList.TabIndex = 3;
            // 
            // treContacts
            // 
            this.treContacts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treContacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treContacts.FullRowSelect = true;
            this.treContacts.ImageIndex = 0;
            this.treContacts.ImageList = this.imgTreePics;
            this.treContacts.Indent = 20;
            this.treContacts.Location = new System.Drawing.Point(19, 3);
            this.treContacts.Name = "treContacts";
            this.treContacts.SelectedImageIndex = 0;
            this.treContacts.Size = new System.Drawing.Size(394, 60);
            this.treContacts.TabIndex = 12;
            this.treContacts.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treContacts_AfterCollapse);
            this.treContacts.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treContacts_AfterExpand);
            this.treContacts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treContacts_AfterSelect);
            this.treContacts.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treContacts_NodeMouseClick);
            this.treContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treContacts_KeyPress);
            this.treContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treContacts_MouseDown);
            // 
            // imgTreePics
            // 
            this.imgTreePics.Images.AddStrip((System.Drawing.Image)resources.GetObject("imgTreePics.ImageStream"));
            this.imgTreePics.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.imgTreePics.Images.SetKeyName(0, "Closed");
            this.imgTreePics.Images.SetKeyName(1, "Opened");
            this.imgTreePics.Images.SetKeyName(2, "checkmark");
            this.imgTreePics.Images.SetKeyName(3, "blank");
            // 
            // fram_Message
            // 
            this.fram_Message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fram_Message.BackColor = System.Drawing.SystemColors.Control;
            this.fram_Message.Controls.Add(this.txtMessage);
            this.fram_Message.Controls.Add(this.txtSubject);
            this.fram_Message.Controls.Add(this.lblMessage);
            this.fram_Message.Controls.Add(this.lblSubject);
            this.fram_Message.CurrentX = 0;
            this.fram_Message.CurrentY = 0;
            this.fram_Message.Cursor = System.Windows.Forms.Cursors.Default;
            this.fram_Message.DataField = "";
            this.fram_Message.DrawMode = 0;
            this.fram_Message.DrawStyle = 0;
            this.fram_Message.DrawWidth = 1;
            this.fram_Message.FillColor = System.Drawing.SystemColors.ControlText;
            this.fram_Message.FillStyle = 0;
            fram_Message_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            fram_Message_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            fram_Message_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            fram_Message_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            fram_Message_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.fram_Message.TextWidthStringFormat = fram_Message_TextWidthStringFormat;
            this.fram_Message.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fram_Message.Location = new System.Drawing.Point(2, 29);
            this.fram_Message.MouseIcon = null;
            this.fram_Message.Name = "fram_Message";
            this.fram_Message.PaintBackground = true;
            this.fram_Message.Redraw = true;
            this.fram_Message.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fram_Message.Size = new System.Drawing.Size(430, 142);
            this.fram_Message.TabIndex = 0;
            // 
            // txtMessage
            // 
            this.txtMessage.AcceptsReturn = true;
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.BackColor = System.Drawing.SystemColors.Window;
            this.txtMessage.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtMessage.DataChanged = false;
            this.txtMessage.DataField = "";
            this.txtMessage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMessage.HasChangeHistory = false;
            this.txtMessage.HideCaret = false;
            this.txtMessage.IsGridTextBox = false;
            this.txtMessage.KillF7Default = false;
            this.txtMessage.Location = new System.Drawing.Point(19, 83);
            this.txtMessage.MaxLength = 0;
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.SelectTextOnEnter = true;
            this.txtMessage.Size = new System.Drawing.Size(394, 52);
            this.txtMessage.SuppressMessages = false;
            this.txtMessage.SuppressSelectOnFocus = false;
            this.txtMessage.TabIndex = 11;
            this.txtMessage.UnderlineColor = System.Drawing.Color.Red;
            // 
            // txtSubject
            // 
            this.txtSubject.AcceptsReturn = true;
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.BackColor = System.Drawing.SystemColors.Window;
            this.txtSubject.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSubject.DataChanged = false;
            this.txtSubject.DataField = "";
            this.txtSubject.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSubject.HasChangeHistory = false;
            this.txtSubject.HideCaret = false;
            this.txtSubject.IsGridTextBox = false;
            this.txtSubject.KillF7Default = false;
            this.txtSubject.Location = new System.Drawing.Point(19, 29);
            this.txtSubject.MaxLength = 0;
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSubject.SelectTextOnEnter = true;
            this.txtSubject.Size = new System.Drawing.Size(394, 23);
            this.txtSubject.SuppressMessages = false;
            this.txtSubject.SuppressSelectOnFocus = false;
            this.txtSubject.TabIndex = 10;
            this.txtSubject.UnderlineColor = System.Drawing.Color.Red;
            this.txtSubject.Enter += new System.EventHandler(this.txtSubject_Enter);
            this.txtSubject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSubject_KeyPress);
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.SystemColors.Control;
            this.lblMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMessage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblMessage.Location = new System.Drawing.Point(18, 64);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMessage.Size = new System.Drawing.Size(356, 15);
            this.lblMessage.TabIndex = 24;
            this.lblMessage.Text = "Message:";
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.BackColor = System.Drawing.SystemColors.Control;
            this.lblSubject.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSubject.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblSubject.Location = new System.Drawing.Point(18, 10);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSubject.Size = new System.Drawing.Size(57, 15);
            this.lblSubject.TabIndex = 20;
            this.lblSubject.Text = "* Subject:";
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Enabled = false;
            this.cmdOK.Location = new System.Drawing.Point(252, 11);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(80, 25);
            this.cmdOK.TabIndex = 28;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(336, 11);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(80, 25);
            this.cmdCancel.TabIndex = 29;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // fram_CommandButtons
            // 
            this.fram_CommandButtons.Controls.Add(this.cmdOK);
            this.fram_CommandButtons.Controls.Add(this.cmdCancel);
            this.fram_CommandButtons.CurrentX = 0;
            this.fram_CommandButtons.CurrentY = 0;
            this.fram_CommandButtons.DataField = "";
            this.fram_CommandButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fram_CommandButtons.DrawMode = 0;
            this.fram_CommandButtons.DrawStyle = 0;
            this.fram_CommandButtons.DrawWidth = 1;
            this.fram_CommandButtons.FillColor = System.Drawing.SystemColors.ControlText;
            this.fram_CommandButtons.FillStyle = 0;
            fram_CommandButtons_TextWidthStringFormat4.Alignment = System.Drawing.StringAlignment.Near;
            fram_CommandButtons_TextWidthStringFormat4.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            fram_CommandButtons_TextWidthStringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            fram_CommandButtons_TextWidthStringFormat4.LineAlignment = System.Drawing.StringAlignment.Near;
            fram_CommandButtons_TextWidthStringFormat4.Trimming = System.Drawing.StringTrimming.None;
            this.fram_CommandButtons.TextWidthStringFormat = fram_CommandButtons_TextWidthStringFormat4;
            this.fram_CommandButtons.Location = new System.Drawing.Point(0, 586);
            this.fram_CommandButtons.MouseIcon = null;
            this.fram_CommandButtons.Name = "fram_CommandButtons";
            this.fram_CommandButtons.PaintBackground = true;
            this.fram_CommandButtons.Redraw = true;
            this.fram_CommandButtons.Size = new System.Drawing.Size(434, 48);
            this.fram_CommandButtons.TabIndex = 8;
            // 
            // pnlOtherContacts
            // 
            this.pnlOtherContacts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOtherContacts.Controls.Add(this.pnl_AdditionalContact);
            this.pnlOtherContacts.Controls.Add(this.txtExtraAddresses);
            this.pnlOtherContacts.CurrentX = 0;
            this.pnlOtherContacts.CurrentY = 0;
            this.pnlOtherContacts.DataField = "";
            this.pnlOtherContacts.DrawMode = 0;
            this.pnlOtherContacts.DrawStyle = 0;
            this.pnlOtherContacts.DrawWidth = 1;
            this.pnlOtherContacts.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlOtherContacts.FillStyle = 0;
            this.pnlOtherContacts.Location = new System.Drawing.Point(2, 264);
            this.pnlOtherContacts.MouseIcon = null;
            this.pnlOtherContacts.Name = "pnlOtherContacts";
            this.pnlOtherContacts.PaintBackground = true;
            this.pnlOtherContacts.Redraw = true;
            this.pnlOtherContacts.Size = new System.Drawing.Size(430, 71);
            this.pnlOtherContacts.TabIndex = 4;
            pnlOtherContacts_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            pnlOtherContacts_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            pnlOtherContacts_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            pnlOtherContacts_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            pnlOtherContacts_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.pnlOtherContacts.TextWidthStringFormat = pnlOtherContacts_TextWidthStringFormat;
            // 
            // pnl_AdditionalContact
            // 
            this.pnl_AdditionalContact.Controls.Add(this.lblExtras);
            this.pnl_AdditionalContact.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_AdditionalContact.Location = new System.Drawing.Point(0, 0);
            this.pnl_AdditionalContact.Name = "pnl_AdditionalContact";
            this.pnl_AdditionalContact.Size = new System.Drawing.Size(430, 26);
            this.pnl_AdditionalContact.TabIndex = 37;
            // 
            // EmailForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(434, 634);
            this.Controls.Add(this.pnlEmailSettings);
            this.Controls.Add(this.fram_Attachments);
            this.Controls.Add(this.pnl_EmailOptions);
            this.Controls.Add(this.pnlOtherContacts);
            this.Controls.Add(this.fram_CommandButtons);
            this.Controls.Add(this.fram_Message);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.fram_Addresses);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 660;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(11, 49);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 672);
            this.Name = "EmailForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Email Form";
            this.Closed += new System.EventHandler(this.EmailForm_Closed);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EmailForm_FormClosed);
            this.Load += new System.EventHandler(this.EmailForm_Load);
            this.Shown += new System.EventHandler(this.EmailForm_Shown);
            this.Resize += new System.EventHandler(this.EmailForm_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.pnl_EmailOptions.ResumeLayout(false);
            this.fram_Options.ResumeLayout(false);
            this.fram_Options.PerformLayout();
            this.fram_Attachments.ResumeLayout(false);
            this.grp_Attachments.ResumeLayout(false);
            this.grp_Attachments.PerformLayout();
            this.pnlEmailSettings.ResumeLayout(false);
            this.pnlEmailSettings.PerformLayout();
            this.fram_Addresses.ResumeLayout(false);
            this.pnlSendToLabel.ResumeLayout(false);
            this.pnlSendToList.ResumeLayout(false);
            this.fram_Message.ResumeLayout(false);
            this.fram_Message.PerformLayout();
            this.fram_CommandButtons.ResumeLayout(false);
            this.pnlOtherContacts.ResumeLayout(false);
            this.pnlOtherContacts.PerformLayout();
            this.pnl_AdditionalContact.ResumeLayout(false);
            this.pnl_AdditionalContact.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
