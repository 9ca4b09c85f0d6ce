using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using M = ZalriRix.MasterBuilder;
using RE = ZalriRix.ReportManager;

using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.AppForms;
using System.Diagnostics;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.BankFeeds;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.IO;
using static ZalriRix.ReportManager.EmailHandler;
using System.Drawing.Printing;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.PrintingUtilities;
using MS = System.Windows.Forms;
using System.Management;
using ZalriRix.FileUtilities;



namespace ZalriRix.MasterBuilder.Forms.Common
{
#pragma warning disable 108

  class EmailLienWaiverDocuments : VbxForm
  {

        #region "Upgrade Support "
        private static EmailLienWaiverDocuments m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        public static EmailLienWaiverDocuments DefInstance
        {
          get
          {
            if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
            {
              m_InitializingDefInstance = true;
              m_vb6FormDefInstance = new EmailLienWaiverDocuments();
              m_InitializingDefInstance = false;
                m_vb6FormDefInstance.mHasDefInstance = true;
            }
            return m_vb6FormDefInstance;
          }
          set
          {
            m_vb6FormDefInstance = value;
          }
        }

        /// <summary>
        /// Added by the VB.NET to C# Upgrade Assistant to fix the Visual Basic 6.0 'Form.Text Property' behavior.
        /// </summary>
        /// <remarks>
        /// The Visual Basic 6.0 'Form.Text Property' returns always the original string value defined in the property window at design time;
        /// That code line is added after the call to InitializeComponent, and sets the property to the stored string value.
        /// </remarks>
        private string formBasicCaption = string.Empty;

      #endregion

        /// <summary>
        /// This is a sorter for arraying the lstEmailRecipients columns.
        /// </summary>
        private ListViewColumnSorter listViewColumnSorter;

        public bool IsEmailingWithOutlook;
        List<SelectedLienWaiverDocumentData> SelectedLienWaiverDocuments = new List<SelectedLienWaiverDocumentData>();
        public List<LienWaiverDocumentData> AvailableLienWaiverDocumentsData = new List<LienWaiverDocumentData>();

        public EmailMethod EmailMethod;
        public string OwnerTableName = string.Empty;
        public string ParentTableName = string.Empty;
        string OriginalQuery = string.Empty;

        public ReportInitializer reportIntializer;
        private List<string> messageTables = new List<string>();
        public string[] ReportDocumentLines = new string[0];

        string thisDefaultSubject = string.Empty;
        string thisDefaultMessage = string.Empty;
        string thisDefaultReportName = string.Empty;
        private bool isLoading = false;
        private bool isLockedDownForBadPrinter = false;

        private enum SubItems
        {
            Job = 1, WaiverAmount, EmailTo, EmailCC, EmailBCC, EmailSubject, EmailMessage, ReportAttachmentName
            , PrintDate, EmailSentDate, SentFrom, SentTo, JobRecord, VendorRecord, EmailDefault
            , DefaultSubject, DefaultMessage, DefaultFileName
        }

        // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[6];

        // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
        public MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new MasterBuilder.CodePort.Controls.VbxTextBox[8];

        // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
        public RadioButton[] optPriority = new RadioButton[4];
        public EmailLienWaiverDocuments()
        {

            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (System.Exception ex)
                    {
                      Sage.Diagnostics.Log.Exception(ex);
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            //This call and the following for All Controls defined at design-time added by the VB.NET Upgrade Assistant

            // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
            InitializeBtn_Cmd();
            InitializeoptPriority();
        }

        #region "Upgrade Support "

      /// <summary>
      /// Form overrides dispose to clean up the component list.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode()]
      protected override void Dispose(bool Disposing)
      {
        //; : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
        if (Disposing)
        {
          if (this.components != null)
          {
            this.components.Dispose();
          }
        }
        base.Dispose(Disposing);
      }
      /// <summary>
      /// Required by the Windows Form Designer
      /// </summary>
      private System.ComponentModel.IContainer components;
      public System.Windows.Forms.ToolTip ToolTip1;

      //; : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
      private System.Windows.Forms.Button _Btn_Cmd_1;
      private System.Windows.Forms.Button _Btn_Cmd_2;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel pnlRecipients;
      private System.Windows.Forms.Panel pnl_EmailOptions;
      private System.Windows.Forms.RadioButton _optPriority_3;
      private System.Windows.Forms.RadioButton _optPriority_2;
      private System.Windows.Forms.RadioButton _optPriority_1;
      public VbxCheckBox chk_Receipt;
      public System.Windows.Forms.Label Label3;
      private MbListView lstEmailRecipients;
      private System.Windows.Forms.ColumnHeader vendor;
      private System.Windows.Forms.ColumnHeader amount;
      private System.Windows.Forms.ColumnHeader emailTo;
      private System.Windows.Forms.ColumnHeader emailCC;
      private System.Windows.Forms.ColumnHeader emailBCC;
      private VbxCheckBox chk_SaveAsAttachment;
      private System.Windows.Forms.Panel panel2;
      public VbxTextBox txtEmailAddress;
      public System.Windows.Forms.Button cmd_ChangeEmail;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.ColumnHeader reportAttachmentName;
      private System.Windows.Forms.ColumnHeader jobRecord;
      private System.Windows.Forms.ColumnHeader vendorRecord;
      public VbxCheckBox chk_SendCopy;
      private System.Windows.Forms.Button btnPreview;
      private System.Windows.Forms.ColumnHeader emailDefault;
      private System.Windows.Forms.ColumnHeader emailMessage;
      private System.Windows.Forms.ColumnHeader emailSubject;
      private System.Windows.Forms.ColumnHeader defaultSubject;
      private System.Windows.Forms.ColumnHeader defaultMessage;
      private System.Windows.Forms.ColumnHeader defaultFileName;
      private System.Windows.Forms.Panel pnlOptions;
      private System.Windows.Forms.Panel pnlSaveAsAttachment;
      private System.Windows.Forms.ColumnHeader sentDate;
      private System.Windows.Forms.ColumnHeader sentFrom;
      private System.Windows.Forms.ColumnHeader sentTo;



        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditSelectedLine;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditRecipients;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditDetail;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        private System.Windows.Forms.Button btnSelectAllEmail;
        public System.Windows.Forms.Button btnClearAll;

        // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35

        private System.Windows.Forms.Button _Btn_Cmd_5;
        private System.Windows.Forms.Label lblEmailOptions;
        private System.Windows.Forms.ColumnHeader printDate;

        //; : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35

        private System.Windows.Forms.Button _Btn_Cmd_3;
        private System.Windows.Forms.Button _Btn_Cmd_4;
        public System.Windows.Forms.Label label8;
        internal MBPrinterCombo PrinterList;
        public Button btnRefresh;
        public Button cmdDrillDown;
        private ColumnHeader job;
        public Button cmdVendorDrillDown;

      //NOTE: The following procedure is required by the Windows Form Designer
      //It can be modified using the Windows Form Designer.
      //Do not modify it using the code editor.
      [System.Diagnostics.DebuggerStepThrough()]
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
          this.cmd_ChangeEmail = new System.Windows.Forms.Button();
          this.btnSelectAllEmail = new System.Windows.Forms.Button();
          this.btnClearAll = new System.Windows.Forms.Button();
          this.btnRefresh = new System.Windows.Forms.Button();
          this.cmdDrillDown = new System.Windows.Forms.Button();
          this._Btn_Cmd_1 = new System.Windows.Forms.Button();
          this._Btn_Cmd_2 = new System.Windows.Forms.Button();
          this._Btn_Cmd_4 = new System.Windows.Forms.Button();
          this._Btn_Cmd_3 = new System.Windows.Forms.Button();
          this._Btn_Cmd_5 = new System.Windows.Forms.Button();
          this.cmdVendorDrillDown = new System.Windows.Forms.Button();
          this.panel1 = new System.Windows.Forms.Panel();
          this.chk_SaveAsAttachment = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
          this.pnlRecipients = new System.Windows.Forms.Panel();
          this.btnPreview = new System.Windows.Forms.Button();
          this.lstEmailRecipients = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
          this.vendor = new System.Windows.Forms.ColumnHeader();
          this.job = new System.Windows.Forms.ColumnHeader();
          this.amount = new System.Windows.Forms.ColumnHeader();
          this.emailTo = new System.Windows.Forms.ColumnHeader();
          this.emailCC = new System.Windows.Forms.ColumnHeader();
          this.emailBCC = new System.Windows.Forms.ColumnHeader();
          this.emailSubject = new System.Windows.Forms.ColumnHeader();
          this.emailMessage = new System.Windows.Forms.ColumnHeader();
          this.reportAttachmentName = new System.Windows.Forms.ColumnHeader();
          this.printDate = new System.Windows.Forms.ColumnHeader();
          this.sentDate = new System.Windows.Forms.ColumnHeader();
          this.sentFrom = new System.Windows.Forms.ColumnHeader();
          this.sentTo = new System.Windows.Forms.ColumnHeader();
          this.jobRecord = new System.Windows.Forms.ColumnHeader();
          this.vendorRecord = new System.Windows.Forms.ColumnHeader();
          this.emailDefault = new System.Windows.Forms.ColumnHeader();
          this.defaultSubject = new System.Windows.Forms.ColumnHeader();
          this.defaultMessage = new System.Windows.Forms.ColumnHeader();
          this.defaultFileName = new System.Windows.Forms.ColumnHeader();
          this.pnl_EmailOptions = new System.Windows.Forms.Panel();
          this.panel2 = new System.Windows.Forms.Panel();
          this.txtEmailAddress = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
          this.label9 = new System.Windows.Forms.Label();
          this.pnlOptions = new System.Windows.Forms.Panel();
          this.lblEmailOptions = new System.Windows.Forms.Label();
          this.Label3 = new System.Windows.Forms.Label();
          this._optPriority_3 = new System.Windows.Forms.RadioButton();
          this.chk_Receipt = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
          this._optPriority_2 = new System.Windows.Forms.RadioButton();
          this.chk_SendCopy = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
          this._optPriority_1 = new System.Windows.Forms.RadioButton();
          this.pnlSaveAsAttachment = new System.Windows.Forms.Panel();
          this.label8 = new System.Windows.Forms.Label();
          this.PrinterList = new ZalriRix.MasterBuilder.CodePort.Controls.MBPrinterCombo();
          this.MainMenu1 = new System.Windows.Forms.MenuStrip();
          this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
          this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
          this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
          this.Mnu_EditSelectedLine = new System.Windows.Forms.ToolStripMenuItem();
          this.Mnu_EditRecipients = new System.Windows.Forms.ToolStripMenuItem();
          this.Mnu_EditDetail = new System.Windows.Forms.ToolStripMenuItem();
          this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
          this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
          this.panel1.SuspendLayout();
          this.pnlRecipients.SuspendLayout();
          this.pnl_EmailOptions.SuspendLayout();
          this.panel2.SuspendLayout();
          this.pnlOptions.SuspendLayout();
          this.pnlSaveAsAttachment.SuspendLayout();
          this.MainMenu1.SuspendLayout();
          this.SuspendLayout();
          // 
          // cmd_ChangeEmail
          // 
          this.cmd_ChangeEmail.BackColor = System.Drawing.SystemColors.Control;
          this.cmd_ChangeEmail.Cursor = System.Windows.Forms.Cursors.Default;
          this.cmd_ChangeEmail.ForeColor = System.Drawing.SystemColors.ControlText;
          this.cmd_ChangeEmail.Location = new System.Drawing.Point(335, 2);
          this.cmd_ChangeEmail.Name = "cmd_ChangeEmail";
          this.cmd_ChangeEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.cmd_ChangeEmail.Size = new System.Drawing.Size(100, 25);
          this.cmd_ChangeEmail.TabIndex = 2;
          this.cmd_ChangeEmail.Text = "Email Settings";
          this.ToolTip1.SetToolTip(this.cmd_ChangeEmail, "View or change the email settings used for emailing reports");
          this.cmd_ChangeEmail.UseVisualStyleBackColor = true;
          this.cmd_ChangeEmail.Click += new System.EventHandler(this.cmd_ChangeEmail_Click);
          // 
          // btnSelectAllEmail
          // 
          this.btnSelectAllEmail.BackColor = System.Drawing.SystemColors.Control;
          this.btnSelectAllEmail.Cursor = System.Windows.Forms.Cursors.Default;
          this.btnSelectAllEmail.ForeColor = System.Drawing.SystemColors.ControlText;
          this.btnSelectAllEmail.Location = new System.Drawing.Point(13, 10);
          this.btnSelectAllEmail.Name = "btnSelectAllEmail";
          this.btnSelectAllEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.btnSelectAllEmail.Size = new System.Drawing.Size(84, 25);
          this.btnSelectAllEmail.TabIndex = 1;
          this.btnSelectAllEmail.Text = "Select All";
          this.ToolTip1.SetToolTip(this.btnSelectAllEmail, "Select all documents");
          this.btnSelectAllEmail.UseVisualStyleBackColor = true;
          this.btnSelectAllEmail.Click += new System.EventHandler(this.btnSelectAll_Click);
          // 
          // btnClearAll
          // 
          this.btnClearAll.BackColor = System.Drawing.SystemColors.Control;
          this.btnClearAll.Cursor = System.Windows.Forms.Cursors.Default;
          this.btnClearAll.ForeColor = System.Drawing.SystemColors.ControlText;
          this.btnClearAll.Location = new System.Drawing.Point(100, 10);
          this.btnClearAll.Name = "btnClearAll";
          this.btnClearAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.btnClearAll.Size = new System.Drawing.Size(80, 25);
          this.btnClearAll.TabIndex = 2;
          this.btnClearAll.Text = "Clear All";
          this.ToolTip1.SetToolTip(this.btnClearAll, "Clear selection of documents in the current view");
          this.btnClearAll.UseVisualStyleBackColor = true;
          this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
          // 
          // btnRefresh
          // 
          this.btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
          this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Default;
          this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
          this.btnRefresh.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Refresh_Blue;
          this.btnRefresh.Location = new System.Drawing.Point(361, 10);
          this.btnRefresh.Name = "btnRefresh";
          this.btnRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.btnRefresh.Size = new System.Drawing.Size(37, 25);
          this.btnRefresh.TabIndex = 3;
          this.ToolTip1.SetToolTip(this.btnRefresh, "Refresh document list");
          this.btnRefresh.UseVisualStyleBackColor = true;
          this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
          // 
          // cmdDrillDown
          // 
          this.cmdDrillDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this.cmdDrillDown.BackColor = System.Drawing.SystemColors.Control;
          this.cmdDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
          this.cmdDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
          this.cmdDrillDown.Location = new System.Drawing.Point(538, 10);
          this.cmdDrillDown.Name = "cmdDrillDown";
          this.cmdDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.cmdDrillDown.Size = new System.Drawing.Size(114, 25);
          this.cmdDrillDown.TabIndex = 5;
          this.cmdDrillDown.Text = "Job Drill Down";
          this.ToolTip1.SetToolTip(this.cmdDrillDown, "Display job record");
          this.cmdDrillDown.UseVisualStyleBackColor = true;
          this.cmdDrillDown.Click += new System.EventHandler(this.cmdDrillDown_Click);
          // 
          // _Btn_Cmd_1
          // 
          this._Btn_Cmd_1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
          this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
          this._Btn_Cmd_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
          this._Btn_Cmd_1.Location = new System.Drawing.Point(690, 2);
          this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
          this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._Btn_Cmd_1.Size = new System.Drawing.Size(80, 25);
          this._Btn_Cmd_1.TabIndex = 3;
          this._Btn_Cmd_1.Text = "Close";
          this.ToolTip1.SetToolTip(this._Btn_Cmd_1, "Close this screen");
          this._Btn_Cmd_1.UseVisualStyleBackColor = true;
          this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
          // 
          // _Btn_Cmd_2
          // 
          this._Btn_Cmd_2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
          this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
          this._Btn_Cmd_2.Enabled = false;
          this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
          this._Btn_Cmd_2.Location = new System.Drawing.Point(607, 2);
          this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
          this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._Btn_Cmd_2.Size = new System.Drawing.Size(80, 25);
          this._Btn_Cmd_2.TabIndex = 3;
          this._Btn_Cmd_2.Text = "Email";
          this.ToolTip1.SetToolTip(this._Btn_Cmd_2, "Email this report to selected recipients with an Email To address ");
          this._Btn_Cmd_2.UseVisualStyleBackColor = true;
          this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
          // 
          // _Btn_Cmd_4
          // 
          this._Btn_Cmd_4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this._Btn_Cmd_4.BackColor = System.Drawing.SystemColors.Control;
          this._Btn_Cmd_4.Cursor = System.Windows.Forms.Cursors.Default;
          this._Btn_Cmd_4.Enabled = false;
          this._Btn_Cmd_4.ForeColor = System.Drawing.SystemColors.ControlText;
          this._Btn_Cmd_4.Location = new System.Drawing.Point(259, 2);
          this._Btn_Cmd_4.Name = "_Btn_Cmd_4";
          this._Btn_Cmd_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._Btn_Cmd_4.Size = new System.Drawing.Size(208, 25);
          this._Btn_Cmd_4.TabIndex = 1;
          this._Btn_Cmd_4.Text = "Email and Print Non-Email Only";
          this.ToolTip1.SetToolTip(this._Btn_Cmd_4, "Email this report to selected recipients with an Email To address and print those without");
          this._Btn_Cmd_4.UseVisualStyleBackColor = true;
          this._Btn_Cmd_4.Click += new System.EventHandler(this.Btn_Cmd_Click);
          // 
          // _Btn_Cmd_3
          // 
          this._Btn_Cmd_3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this._Btn_Cmd_3.BackColor = System.Drawing.SystemColors.Control;
          this._Btn_Cmd_3.Cursor = System.Windows.Forms.Cursors.Default;
          this._Btn_Cmd_3.Enabled = false;
          this._Btn_Cmd_3.ForeColor = System.Drawing.SystemColors.ControlText;
          this._Btn_Cmd_3.Location = new System.Drawing.Point(471, 2);
          this._Btn_Cmd_3.Name = "_Btn_Cmd_3";
          this._Btn_Cmd_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._Btn_Cmd_3.Size = new System.Drawing.Size(132, 25);
          this._Btn_Cmd_3.TabIndex = 2;
          this._Btn_Cmd_3.Text = "Email and Print All ";
          this.ToolTip1.SetToolTip(this._Btn_Cmd_3, "Email this report to selected recipients with an Email To address and print all selected");
          this._Btn_Cmd_3.UseVisualStyleBackColor = true;
          this._Btn_Cmd_3.Click += new System.EventHandler(this.Btn_Cmd_Click);
          // 
          // _Btn_Cmd_5
          // 
          this._Btn_Cmd_5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this._Btn_Cmd_5.BackColor = System.Drawing.SystemColors.Control;
          this._Btn_Cmd_5.Cursor = System.Windows.Forms.Cursors.Default;
          this._Btn_Cmd_5.Enabled = false;
          this._Btn_Cmd_5.ForeColor = System.Drawing.SystemColors.ControlText;
          this._Btn_Cmd_5.Location = new System.Drawing.Point(176, 2);
          this._Btn_Cmd_5.Name = "_Btn_Cmd_5";
          this._Btn_Cmd_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._Btn_Cmd_5.Size = new System.Drawing.Size(80, 25);
          this._Btn_Cmd_5.TabIndex = 0;
          this._Btn_Cmd_5.Text = "Print";
          this.ToolTip1.SetToolTip(this._Btn_Cmd_5, "Send report to the selected printer");
          this._Btn_Cmd_5.UseVisualStyleBackColor = true;
          this._Btn_Cmd_5.Click += new System.EventHandler(this.Btn_Cmd_Click);
          // 
          // cmdVendorDrillDown
          // 
          this.cmdVendorDrillDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this.cmdVendorDrillDown.BackColor = System.Drawing.SystemColors.Control;
          this.cmdVendorDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
          this.cmdVendorDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
          this.cmdVendorDrillDown.Location = new System.Drawing.Point(402, 10);
          this.cmdVendorDrillDown.Name = "cmdVendorDrillDown";
          this.cmdVendorDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.cmdVendorDrillDown.Size = new System.Drawing.Size(132, 25);
          this.cmdVendorDrillDown.TabIndex = 4;
          this.cmdVendorDrillDown.Text = "Vendor Drill Down";
          this.cmdVendorDrillDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
          this.ToolTip1.SetToolTip(this.cmdVendorDrillDown, "Display vendor record");
          this.cmdVendorDrillDown.UseVisualStyleBackColor = true;
          this.cmdVendorDrillDown.Click += new System.EventHandler(this.cmdVendorDrillDown_Click);
          // 
          // panel1
          // 
          this.panel1.Controls.Add(this._Btn_Cmd_4);
          this.panel1.Controls.Add(this._Btn_Cmd_3);
          this.panel1.Controls.Add(this._Btn_Cmd_5);
          this.panel1.Controls.Add(this._Btn_Cmd_2);
          this.panel1.Controls.Add(this._Btn_Cmd_1);
          this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
          this.panel1.Location = new System.Drawing.Point(0, 408);
          this.panel1.Name = "panel1";
          this.panel1.Size = new System.Drawing.Size(784, 40);
          this.panel1.TabIndex = 3;
          // 
          // chk_SaveAsAttachment
          // 
          this.chk_SaveAsAttachment.AutoSize = true;
          this.chk_SaveAsAttachment.DataChanged = false;
          this.chk_SaveAsAttachment.DataField = "";
          this.chk_SaveAsAttachment.HasChangeHistory = false;
          this.chk_SaveAsAttachment.HasSecurity = false;
          this.chk_SaveAsAttachment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.chk_SaveAsAttachment.Location = new System.Drawing.Point(18, 16);
          this.chk_SaveAsAttachment.Name = "chk_SaveAsAttachment";
          this.chk_SaveAsAttachment.Size = new System.Drawing.Size(318, 19);
          this.chk_SaveAsAttachment.TabIndex = 0;
          this.chk_SaveAsAttachment.Tag = "";
          this.chk_SaveAsAttachment.Text = "Save sent document as an attachment to the job record";
          this.chk_SaveAsAttachment.UseVisualStyleBackColor = true;
          this.chk_SaveAsAttachment.Click += new System.EventHandler(this.chk_SaveAsAttachment_Click);
          // 
          // pnlRecipients
          // 
          this.pnlRecipients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
          this.pnlRecipients.Controls.Add(this.cmdVendorDrillDown);
          this.pnlRecipients.Controls.Add(this.btnRefresh);
          this.pnlRecipients.Controls.Add(this.cmdDrillDown);
          this.pnlRecipients.Controls.Add(this.btnClearAll);
          this.pnlRecipients.Controls.Add(this.btnSelectAllEmail);
          this.pnlRecipients.Controls.Add(this.btnPreview);
          this.pnlRecipients.Controls.Add(this.lstEmailRecipients);
          this.pnlRecipients.Location = new System.Drawing.Point(0, 31);
          this.pnlRecipients.Name = "pnlRecipients";
          this.pnlRecipients.Size = new System.Drawing.Size(784, 205);
          this.pnlRecipients.TabIndex = 0;
          // 
          // btnPreview
          // 
          this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this.btnPreview.BackColor = System.Drawing.SystemColors.Control;
          this.btnPreview.Cursor = System.Windows.Forms.Cursors.Default;
          this.btnPreview.ForeColor = System.Drawing.SystemColors.ControlText;
          this.btnPreview.Location = new System.Drawing.Point(656, 10);
          this.btnPreview.Name = "btnPreview";
          this.btnPreview.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.btnPreview.Size = new System.Drawing.Size(114, 25);
          this.btnPreview.TabIndex = 6;
          this.btnPreview.Text = "Preview Report";
          this.btnPreview.UseVisualStyleBackColor = true;
          this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
          // 
          // lstEmailRecipients
          // 
          this.lstEmailRecipients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
          this.lstEmailRecipients.CheckBoxes = true;
          this.lstEmailRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.vendor,
            this.job,
            this.amount,
            this.emailTo,
            this.emailCC,
            this.emailBCC,
            this.emailSubject,
            this.emailMessage,
            this.reportAttachmentName,
            this.printDate,
            this.sentDate,
            this.sentFrom,
            this.sentTo,
            this.jobRecord,
            this.vendorRecord,
            this.emailDefault,
            this.defaultSubject,
            this.defaultMessage,
            this.defaultFileName});
          this.lstEmailRecipients.FullRowSelect = true;
          this.lstEmailRecipients.GridLines = true;
          this.lstEmailRecipients.HideSelection = false;
          this.lstEmailRecipients.IsDoubleBuffered = false;
          this.lstEmailRecipients.Location = new System.Drawing.Point(14, 41);
          this.lstEmailRecipients.MultiSelect = false;
          this.lstEmailRecipients.Name = "lstEmailRecipients";
          this.lstEmailRecipients.ShowGroups = false;
          this.lstEmailRecipients.Size = new System.Drawing.Size(754, 157);
          this.lstEmailRecipients.TabIndex = 0;
          this.lstEmailRecipients.UseCompatibleStateImageBehavior = false;
          this.lstEmailRecipients.View = System.Windows.Forms.View.Details;
          this.lstEmailRecipients.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstEmailRecipients_ColumnClick);
          this.lstEmailRecipients.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstEmailRecipients_ItemChecked);
          this.lstEmailRecipients.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstEmailRecipients_MouseUp);
          // 
          // vendor
          // 
          this.vendor.Text = "Vendor";
          this.vendor.Width = 175;
          // 
          // job
          // 
          this.job.Text = "Job";
          this.job.Width = 175;
          // 
          // amount
          // 
          this.amount.Text = "Waiver Amount";
          this.amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
          this.amount.Width = 100;
          // 
          // emailTo
          // 
          this.emailTo.Text = "Email To";
          this.emailTo.Width = 175;
          // 
          // emailCC
          // 
          this.emailCC.Text = "Email CC";
          this.emailCC.Width = 150;
          // 
          // emailBCC
          // 
          this.emailBCC.Text = "Email BCC";
          this.emailBCC.Width = 150;
          // 
          // emailSubject
          // 
          this.emailSubject.Text = "Email Subject";
          this.emailSubject.Width = 125;
          // 
          // emailMessage
          // 
          this.emailMessage.Text = "Email Message";
          this.emailMessage.Width = 175;
          // 
          // reportAttachmentName
          // 
          this.reportAttachmentName.Text = "Report Attachment Name";
          this.reportAttachmentName.Width = 160;
          // 
          // printDate
          // 
          this.printDate.Text = "Last Printed Date";
          this.printDate.Width = 125;
          // 
          // sentDate
          // 
          this.sentDate.Text = "Last Emailed Date";
          this.sentDate.Width = 125;
          // 
          // sentFrom
          // 
          this.sentFrom.Text = "Sent From";
          this.sentFrom.Width = 100;
          // 
          // sentTo
          // 
          this.sentTo.Text = "Sent To";
          this.sentTo.Width = 100;
          // 
          // jobRecord
          // 
          this.jobRecord.Text = "Job";
          this.jobRecord.Width = 0;
          // 
          // vendorRecord
          // 
          this.vendorRecord.Text = "Vendor";
          this.vendorRecord.Width = 0;
          // 
          // emailDefault
          // 
          this.emailDefault.Text = "Email Default";
          this.emailDefault.Width = 0;
          // 
          // defaultSubject
          // 
          this.defaultSubject.Text = "defaultSubject";
          this.defaultSubject.Width = 0;
          // 
          // defaultMessage
          // 
          this.defaultMessage.Text = "Deafult Message";
          this.defaultMessage.Width = 0;
          // 
          // defaultFileName
          // 
          this.defaultFileName.Text = "Default File Name";
          this.defaultFileName.Width = 0;
          // 
          // pnl_EmailOptions
          // 
          this.pnl_EmailOptions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
          this.pnl_EmailOptions.Controls.Add(this.panel2);
          this.pnl_EmailOptions.Controls.Add(this.pnlOptions);
          this.pnl_EmailOptions.Location = new System.Drawing.Point(0, 287);
          this.pnl_EmailOptions.Name = "pnl_EmailOptions";
          this.pnl_EmailOptions.Size = new System.Drawing.Size(784, 120);
          this.pnl_EmailOptions.TabIndex = 2;
          // 
          // panel2
          // 
          this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this.panel2.Controls.Add(this.txtEmailAddress);
          this.panel2.Controls.Add(this.cmd_ChangeEmail);
          this.panel2.Controls.Add(this.label9);
          this.panel2.Location = new System.Drawing.Point(335, 0);
          this.panel2.Name = "panel2";
          this.panel2.Size = new System.Drawing.Size(448, 53);
          this.panel2.TabIndex = 0;
          // 
          // txtEmailAddress
          // 
          this.txtEmailAddress.AcceptsReturn = true;
          this.txtEmailAddress.BackColor = System.Drawing.SystemColors.Window;
          this.txtEmailAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
          this.txtEmailAddress.DataChanged = false;
          this.txtEmailAddress.DataField = "";
          this.txtEmailAddress.ForeColor = System.Drawing.SystemColors.WindowText;
          this.txtEmailAddress.HasChangeHistory = false;
          this.txtEmailAddress.HasSecurity = false;
          this.txtEmailAddress.HideCaret = false;
          this.txtEmailAddress.IsGridTextBox = false;
          this.txtEmailAddress.KillF7Default = false;
          this.txtEmailAddress.Location = new System.Drawing.Point(101, 3);
          this.txtEmailAddress.MaxLength = 0;
          this.txtEmailAddress.Name = "txtEmailAddress";
          this.txtEmailAddress.ReadOnly = true;
          this.txtEmailAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.txtEmailAddress.SelectTextOnEnter = true;
          this.txtEmailAddress.Size = new System.Drawing.Size(230, 23);
          this.txtEmailAddress.SuppressMessages = false;
          this.txtEmailAddress.SuppressSelectOnFocus = false;
          this.txtEmailAddress.TabIndex = 1;
          this.txtEmailAddress.UnderlineColor = System.Drawing.Color.Red;
          // 
          // label9
          // 
          this.label9.ForeColor = System.Drawing.SystemColors.WindowText;
          this.label9.Location = new System.Drawing.Point(15, 6);
          this.label9.Name = "label9";
          this.label9.Size = new System.Drawing.Size(82, 15);
          this.label9.TabIndex = 0;
          this.label9.Text = "Email from";
          this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // pnlOptions
          // 
          this.pnlOptions.Controls.Add(this.lblEmailOptions);
          this.pnlOptions.Controls.Add(this.Label3);
          this.pnlOptions.Controls.Add(this._optPriority_3);
          this.pnlOptions.Controls.Add(this.chk_Receipt);
          this.pnlOptions.Controls.Add(this._optPriority_2);
          this.pnlOptions.Controls.Add(this.chk_SendCopy);
          this.pnlOptions.Controls.Add(this._optPriority_1);
          this.pnlOptions.Location = new System.Drawing.Point(0, 0);
          this.pnlOptions.Name = "pnlOptions";
          this.pnlOptions.Size = new System.Drawing.Size(329, 120);
          this.pnlOptions.TabIndex = 1;
          // 
          // lblEmailOptions
          // 
          this.lblEmailOptions.AutoSize = true;
          this.lblEmailOptions.Location = new System.Drawing.Point(15, 6);
          this.lblEmailOptions.Name = "lblEmailOptions";
          this.lblEmailOptions.Size = new System.Drawing.Size(84, 15);
          this.lblEmailOptions.TabIndex = 0;
          this.lblEmailOptions.Text = "Email Options:";
          // 
          // Label3
          // 
          this.Label3.AutoSize = true;
          this.Label3.BackColor = System.Drawing.SystemColors.Control;
          this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
          this.Label3.ForeColor = System.Drawing.SystemColors.WindowText;
          this.Label3.Location = new System.Drawing.Point(43, 84);
          this.Label3.Name = "Label3";
          this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.Label3.Size = new System.Drawing.Size(71, 15);
          this.Label3.TabIndex = 3;
          this.Label3.Text = "Importance:";
          // 
          // _optPriority_3
          // 
          this._optPriority_3.AutoSize = true;
          this._optPriority_3.BackColor = System.Drawing.SystemColors.Control;
          this._optPriority_3.Cursor = System.Windows.Forms.Cursors.Default;
          this._optPriority_3.ForeColor = System.Drawing.SystemColors.WindowText;
          this._optPriority_3.Location = new System.Drawing.Point(124, 82);
          this._optPriority_3.Name = "_optPriority_3";
          this._optPriority_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._optPriority_3.Size = new System.Drawing.Size(47, 19);
          this._optPriority_3.TabIndex = 4;
          this._optPriority_3.TabStop = true;
          this._optPriority_3.Text = "Low";
          this._optPriority_3.UseVisualStyleBackColor = false;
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
          this.chk_Receipt.HasSecurity = false;
          this.chk_Receipt.Location = new System.Drawing.Point(46, 58);
          this.chk_Receipt.Name = "chk_Receipt";
          this.chk_Receipt.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.chk_Receipt.Size = new System.Drawing.Size(231, 19);
          this.chk_Receipt.TabIndex = 2;
          this.chk_Receipt.Tag = "";
          this.chk_Receipt.Text = "Request a read receipt for this message";
          this.chk_Receipt.UseVisualStyleBackColor = false;
          // 
          // _optPriority_2
          // 
          this._optPriority_2.AutoSize = true;
          this._optPriority_2.BackColor = System.Drawing.SystemColors.Control;
          this._optPriority_2.Checked = true;
          this._optPriority_2.Cursor = System.Windows.Forms.Cursors.Default;
          this._optPriority_2.ForeColor = System.Drawing.SystemColors.WindowText;
          this._optPriority_2.Location = new System.Drawing.Point(182, 82);
          this._optPriority_2.Name = "_optPriority_2";
          this._optPriority_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._optPriority_2.Size = new System.Drawing.Size(65, 19);
          this._optPriority_2.TabIndex = 5;
          this._optPriority_2.TabStop = true;
          this._optPriority_2.Text = "Normal";
          this._optPriority_2.UseVisualStyleBackColor = false;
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
          this.chk_SendCopy.HasSecurity = false;
          this.chk_SendCopy.Location = new System.Drawing.Point(46, 34);
          this.chk_SendCopy.Name = "chk_SendCopy";
          this.chk_SendCopy.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.chk_SendCopy.Size = new System.Drawing.Size(231, 19);
          this.chk_SendCopy.TabIndex = 1;
          this.chk_SendCopy.Tag = "";
          this.chk_SendCopy.Text = "Send a BCC to the 'Email from' address";
          this.chk_SendCopy.UseVisualStyleBackColor = false;
          // 
          // _optPriority_1
          // 
          this._optPriority_1.AutoSize = true;
          this._optPriority_1.BackColor = System.Drawing.SystemColors.Control;
          this._optPriority_1.Cursor = System.Windows.Forms.Cursors.Default;
          this._optPriority_1.ForeColor = System.Drawing.SystemColors.WindowText;
          this._optPriority_1.Location = new System.Drawing.Point(257, 82);
          this._optPriority_1.Name = "_optPriority_1";
          this._optPriority_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this._optPriority_1.Size = new System.Drawing.Size(51, 19);
          this._optPriority_1.TabIndex = 6;
          this._optPriority_1.TabStop = true;
          this._optPriority_1.Text = "High";
          this._optPriority_1.UseVisualStyleBackColor = false;
          // 
          // pnlSaveAsAttachment
          // 
          this.pnlSaveAsAttachment.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
          this.pnlSaveAsAttachment.Controls.Add(this.label8);
          this.pnlSaveAsAttachment.Controls.Add(this.PrinterList);
          this.pnlSaveAsAttachment.Controls.Add(this.chk_SaveAsAttachment);
          this.pnlSaveAsAttachment.Location = new System.Drawing.Point(0, 238);
          this.pnlSaveAsAttachment.Name = "pnlSaveAsAttachment";
          this.pnlSaveAsAttachment.Size = new System.Drawing.Size(783, 48);
          this.pnlSaveAsAttachment.TabIndex = 1;
          // 
          // label8
          // 
          this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this.label8.BackColor = System.Drawing.SystemColors.Control;
          this.label8.Cursor = System.Windows.Forms.Cursors.Default;
          this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
          this.label8.Location = new System.Drawing.Point(371, 17);
          this.label8.Name = "label8";
          this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.label8.Size = new System.Drawing.Size(60, 15);
          this.label8.TabIndex = 1;
          this.label8.Text = "Printer";
          this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // PrinterList
          // 
          this.PrinterList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
          this.PrinterList.BackColor = System.Drawing.SystemColors.Window;
          this.PrinterList.DataChanged = true;
          this.PrinterList.DataField = "";
          this.PrinterList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.PrinterList.DropDownStyleIsDropDown = false;
          this.PrinterList.ForeColor = System.Drawing.SystemColors.WindowText;
          this.PrinterList.FormattingEnabled = true;
          this.PrinterList.HasChangeHistory = false;
          this.PrinterList.HasSecurity = false;
          this.PrinterList.IsExport = false;
          this.PrinterList.Location = new System.Drawing.Point(437, 13);
          this.PrinterList.MaximumSize = new System.Drawing.Size(400, 0);
          this.PrinterList.MinimumSize = new System.Drawing.Size(220, 0);
          this.PrinterList.Name = "PrinterList";
          this.PrinterList.Size = new System.Drawing.Size(332, 23);
          this.PrinterList.TabIndex = 2;
          this.PrinterList.Tag = "";
          this.PrinterList.SelectedIndexChanged += new System.EventHandler(this.PrinterList_SelectedIndexChanged);
          // 
          // MainMenu1
          // 
          this.MainMenu1.AutoSize = false;
          this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
          this.MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
          this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Options,
            this.Mnu_Help});
          this.MainMenu1.Location = new System.Drawing.Point(3, 1);
          this.MainMenu1.Name = "MainMenu1";
          this.MainMenu1.Size = new System.Drawing.Size(195, 27);
          this.MainMenu1.TabIndex = 66;
          // 
          // Mnu_File
          // 
          this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
          this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Exit});
          this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
          this.Mnu_File.Name = "Mnu_File";
          this.Mnu_File.Size = new System.Drawing.Size(37, 23);
          this.Mnu_File.Text = "&File";
          // 
          // Mnu_Exit
          // 
          this.Mnu_Exit.Name = "Mnu_Exit";
          this.Mnu_Exit.Size = new System.Drawing.Size(92, 22);
          this.Mnu_Exit.Text = "E&xit";
          this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
          // 
          // Mnu_Options
          // 
          this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
          this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_EditSelectedLine});
          this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
          this.Mnu_Options.Name = "Mnu_Options";
          this.Mnu_Options.Size = new System.Drawing.Size(61, 23);
          this.Mnu_Options.Text = "&Options";
          // 
          // Mnu_EditSelectedLine
          // 
          this.Mnu_EditSelectedLine.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_EditRecipients,
            this.Mnu_EditDetail});
          this.Mnu_EditSelectedLine.Name = "Mnu_EditSelectedLine";
          this.Mnu_EditSelectedLine.Size = new System.Drawing.Size(169, 22);
          this.Mnu_EditSelectedLine.Text = "&Edit Selected Line ";
          // 
          // Mnu_EditRecipients
          // 
          this.Mnu_EditRecipients.Name = "Mnu_EditRecipients";
          this.Mnu_EditRecipients.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
          this.Mnu_EditRecipients.Size = new System.Drawing.Size(197, 22);
          this.Mnu_EditRecipients.Text = "Edit &Recipients";
          this.Mnu_EditRecipients.Click += new System.EventHandler(this.Mnu_EditRecipients_Click);
          // 
          // Mnu_EditDetail
          // 
          this.Mnu_EditDetail.Name = "Mnu_EditDetail";
          this.Mnu_EditDetail.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2;
          this.Mnu_EditDetail.Size = new System.Drawing.Size(197, 22);
          this.Mnu_EditDetail.Text = "Edit &Detail";
          this.Mnu_EditDetail.Click += new System.EventHandler(this.Mnu_EditDetail_Click);
          // 
          // Mnu_Help
          // 
          this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
          this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
          this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
          this.Mnu_Help.Name = "Mnu_Help";
          this.Mnu_Help.Size = new System.Drawing.Size(44, 23);
          this.Mnu_Help.Text = "&Help";
          // 
          // Mnu_Context
          // 
          this.Mnu_Context.Name = "Mnu_Context";
          this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
          this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
          this.Mnu_Context.Text = "&About this Window";
          this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
          // 
          // EmailLienWaiverDocuments
          // 
          this.AcceptButton = this._Btn_Cmd_2;
          this.BackColor = System.Drawing.SystemColors.Control;
          this.ClientSize = new System.Drawing.Size(784, 448);
          this.Controls.Add(this.MainMenu1);
          this.Controls.Add(this.pnl_EmailOptions);
          this.Controls.Add(this.pnlSaveAsAttachment);
          this.Controls.Add(this.pnlRecipients);
          this.Controls.Add(this.panel1);
          this.Cursor = System.Windows.Forms.Cursors.Default;
          this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
          this.HelpContextID = 6630;
          this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
          this.Location = new System.Drawing.Point(3, 22);
          this.MinimizeBox = false;
          this.MinimumSize = new System.Drawing.Size(780, 440);
          this.Name = "EmailLienWaiverDocuments";
          this.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Tag = "ND";
          this.Text = "Lien Waiver Distribution";
          this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReminderDocument_FormClosed);
          this.Load += new System.EventHandler(this.LienWaiverDocument_Load);
          this.Shown += new System.EventHandler(this.ReminderDocument_Shown);
          this.panel1.ResumeLayout(false);
          this.pnlRecipients.ResumeLayout(false);
          this.pnl_EmailOptions.ResumeLayout(false);
          this.panel2.ResumeLayout(false);
          this.panel2.PerformLayout();
          this.pnlOptions.ResumeLayout(false);
          this.pnlOptions.PerformLayout();
          this.pnlSaveAsAttachment.ResumeLayout(false);
          this.pnlSaveAsAttachment.PerformLayout();
          this.MainMenu1.ResumeLayout(false);
          this.MainMenu1.PerformLayout();
          this.ResumeLayout(false);
      }

      // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
      private void InitializeBtn_Cmd()
      {
          this.Btn_Cmd[1] = _Btn_Cmd_1;
          this.Btn_Cmd[2] = _Btn_Cmd_2;
          this.Btn_Cmd[3] = _Btn_Cmd_3;
          this.Btn_Cmd[4] = _Btn_Cmd_4;
          this.Btn_Cmd[5] = _Btn_Cmd_5;
      }

      // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
      private void InitializeoptPriority()
      {
          this.optPriority[3] = _optPriority_3;
          this.optPriority[2] = _optPriority_2;
          this.optPriority[1] = _optPriority_1;
      }
        #endregion

        private void LienWaiverDocument_Load(Object eventSender, EventArgs eventArgs)
        {
            formBasicCaption = this.Text;

            isLoading = true;

            int index = 0;

            FormManager.Frm_Frm_Lod(ref index, "mscfld", this, false);

            this.pnl_EmailOptions.Top = this.panel1.Top - this.pnl_EmailOptions.Height;
            this.pnlSaveAsAttachment.Top = this.pnl_EmailOptions.Top - this.pnlSaveAsAttachment.Height;

            this.pnlRecipients.Top = Mnu_File.Height;
            this.pnlRecipients.Height = this.pnlSaveAsAttachment.Top - this.pnlRecipients.Top;


            this.lstEmailRecipients.Height = this.pnlRecipients.Height - this.lstEmailRecipients.Top - (int)(4 * GlobalConstants.dpiFactor);
            this.lstEmailRecipients.Width = this.btnPreview.Right - this.lstEmailRecipients.Left - 1;

            // create an instance of the ListView column sorter and 
            // assign it to the ListView control.
            listViewColumnSorter = new ListViewColumnSorter();
            this.lstEmailRecipients.ListViewItemSorter = listViewColumnSorter;

            this.PrinterList.Populate(PrinterSetup.PrinterName);
            this.PrinterList.Text = ReportPrinting.DefInstance.PrinterList.Text;

            OriginalQuery = RE.GlobalValues.RptSql;

            Btn_Cmd[2].Left = Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[3].Left = Btn_Cmd[2].Left - Btn_Cmd[3].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[4].Left = Btn_Cmd[3].Left - Btn_Cmd[4].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[5].Left = Btn_Cmd[4].Left - Btn_Cmd[5].Width - (int)(4 * GlobalConstants.dpiFactor);

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Get_Connection_Info(connection);

                this.ConfigureEmailOptionsPanel();

                string lookUpID = ("DocumentEmailSettings" + RE.GlobalValues.RptFnm.ToUpper()).Str_Pad_Wrd(150).ToUpper();
                string dataString = MiddleMan.GetField(connection, "MscTbl", "DtaLin", lookUpID, "dtanme");

                if (dataString.Length > 0)
                {
                    thisDefaultSubject = MBString.Str_Nxt_Stx(ref dataString, RE.GlobalValues.CHR165);
                    thisDefaultMessage = MBString.Str_Nxt_Stx(ref dataString, RE.GlobalValues.CHR165);
                    thisDefaultReportName = MBString.Str_Nxt_Stx(ref dataString, RE.GlobalValues.CHR165);
                }
                else
                {
                    lookUpID = "LastLienWaiverEmailSettings";
                    dataString = MiddleMan.GetField(connection, "MscTbl", "DtaLin", lookUpID, "dtanme");

                    if (dataString.Length > 0)
                    {
                        thisDefaultSubject = MBString.Str_Nxt_Stx(ref dataString, RE.GlobalValues.CHR165);
                        thisDefaultMessage = MBString.Str_Nxt_Stx(ref dataString, RE.GlobalValues.CHR165);
                        thisDefaultReportName = MBString.Str_Nxt_Stx(ref dataString, RE.GlobalValues.CHR165);
                    }
                    else
                    {
                        string company = MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");

                        thisDefaultSubject = company + " Lien Waiver";
                        thisDefaultReportName = thisDefaultSubject;
                        thisDefaultMessage = "See attached lien waiver";
                    }
                }

                Dictionary<decimal, string> jobCodes = new Dictionary<decimal, string>();

                foreach (LienWaiverDocumentData wd in AvailableLienWaiverDocumentsData)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = wd.Name;

                    string jobCode = string.Empty;
                    if (!jobCodes.TryGetValue(wd.JobNumber, out jobCode))
                    {
                        jobCode = MiddleMan.GetField(connection, "actrec", "jobnme", wd.JobNumber.ToString(), "recnum");
                        jobCodes.Add(wd.JobNumber, jobCode);
                    }
                    item.SubItems.Add(jobCode);

                    item.SubItems.Add(wd.WaiverAmount.Str_Fmt_Num());
                    item.SubItems.Add(wd.Email);
                    item.SubItems.Add("");
                    item.SubItems.Add("");

                    item.SubItems.Add(thisDefaultSubject);
                    item.SubItems.Add(thisDefaultMessage);
                    item.SubItems.Add(thisDefaultReportName);

                    item.SubItems.Add(wd.PrintDate);
                    item.SubItems.Add(wd.EmailDate);
                    item.SubItems.Add(wd.EmailFrom);
                    item.SubItems.Add(wd.EmailTo);
                    item.SubItems.Add(wd.JobNumber.ToString());
                    item.SubItems.Add(wd.VendorNumber.ToString());
                    item.SubItems.Add(wd.Email);
                    item.SubItems.Add(thisDefaultSubject);
                    item.SubItems.Add(thisDefaultMessage);
                    item.SubItems.Add(thisDefaultReportName);

                    lstEmailRecipients.Items.Add(item);
                }

                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    string table = "vndeml";
                    decimal vendorCode = item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                    string emailData = MiddleMan.GetField(connection, table, "sentto,sentcc,sntbcc", vendorCode.ToString(), "recnum");
                    if (emailData.Length > 0)
                    {
                        item.SubItems[(int)SubItems.EmailTo].Text = MBString.Str_Nxt_Stx(ref emailData, "\t");
                        item.SubItems[(int)SubItems.EmailCC].Text = MBString.Str_Nxt_Stx(ref emailData, "\t");
                        item.SubItems[(int)SubItems.EmailBCC].Text = MBString.Str_Nxt_Stx(ref emailData, "\t");
                    }
                }

                this.lstEmailRecipients.Items[0].Selected = true;

                messageTables.Add("actrec");
                messageTables.Add("actpay");
                this.UpdateAllSubjects(connection, thisDefaultSubject);
                this.UpdateAllMessages(connection, thisDefaultMessage);
                this.UpdateAllFileNames(connection, thisDefaultReportName);

                lookUpID = ("DocumentEmailAttachmentSetting" + RE.GlobalValues.RptFnm.ToUpper()).Str_Pad_Wrd(150).ToUpper();
                dataString = MiddleMan.GetField(connection, "MscTbl", "DtaLin", lookUpID, "dtanme");
                if (dataString.Length > 0)
                {
                    this.chk_SaveAsAttachment.Checked = dataString.ToUpper() == "TRUE";
                }
            }

            isLoading = false;

            this.WindowState = FormManager.GetDefaultWindowState((Form)this);

        }


        private void UpdateAllMessages(NorveTor.SQL.Connection connection, string defaultMessage)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string message = string.Empty;

                if (string.IsNullOrEmpty(defaultMessage))
                {
                    message = item.SubItems[(int)SubItems.DefaultMessage].Text;
                }
                message = defaultMessage;

                if (message.Contains("<<"))
                {
                    foreach (string theTable in messageTables)
                    {
                        while (message.Contains("<<" + theTable))
                        {
                            if (message.Length > (message.IndexOf("<<" + theTable)) + 15)
                            {
                                string FieldName = message.Substring((message.IndexOf("<<" + theTable)) + 9, System.Math.Min(message.Length, 6));

                                string strFldVal = string.Empty;

                                switch (theTable)
                                {
                                    case "actrec":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }

                                string replaced = message.Replace("<<" + theTable + "." + FieldName + ">>", strFldVal);
                                if (replaced == message)
                                {
                                    break;
                                }
                                message = replaced;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                item.SubItems[(int)SubItems.EmailMessage].Text = message;
                if (!string.IsNullOrEmpty(defaultMessage))
                {
                    item.SubItems[(int)SubItems.DefaultMessage].Text = defaultMessage;
                }
            }
        }


        private void UpdateAllSubjects(NorveTor.SQL.Connection connection, string defaultSubject)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string subject = defaultSubject;

                if (string.IsNullOrEmpty(defaultSubject))
                {
                    subject = item.SubItems[(int)SubItems.DefaultSubject].Text;
                }
                subject = defaultSubject;

                if (subject.Contains("<<"))
                {
                    foreach (string theTable in messageTables)
                    {
                        while (subject.Contains("<<" + theTable))
                        {
                            if (subject.Length > (subject.IndexOf("<<" + theTable)) + 15)
                            {
                                string FieldName = subject.Substring((subject.IndexOf("<<" + theTable)) + 9, System.Math.Min(subject.Length, 6));

                                string strFldVal = String.Empty;

                                switch (theTable)
                                {
                                    case "actrec":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }

                                string replaced = subject.Replace("<<" + theTable + "." + FieldName + ">>", strFldVal);
                                if (replaced == subject)
                                {
                                    break;
                                }
                                subject = replaced;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                item.SubItems[(int)SubItems.EmailSubject].Text = subject;

                if (!string.IsNullOrEmpty(defaultSubject))
                {
                    item.SubItems[(int)SubItems.DefaultSubject].Text = defaultSubject;
                }
            }
        }

        private void UpdateAllFileNames(NorveTor.SQL.Connection connection, string defaultAttachementFileName)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string fileName = defaultAttachementFileName;

                if (string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    fileName = item.SubItems[(int)SubItems.DefaultFileName].Text;
                }
                else
                {
                    fileName = defaultAttachementFileName;
                }

                if (fileName.Contains("<<"))
                {
                    foreach (string theTable in messageTables)
                    {
                        while (fileName.Contains("<<" + theTable))
                        {
                            if (fileName.Length > (fileName.IndexOf("<<" + theTable)) + 15)
                            {
                                string FieldName = fileName.Substring((fileName.IndexOf("<<" + theTable)) + 9, System.Math.Min(fileName.Length, 6));

                                string strFldVal = String.Empty;

                                switch (theTable)
                                {
                                    case "actrec":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }

                                string replaced = fileName.Replace("<<" + theTable + "." + FieldName + ">>", strFldVal);
                                if (replaced == fileName)
                                {
                                    break;
                                }
                                fileName = replaced;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                item.SubItems[(int)SubItems.ReportAttachmentName].Text = fileName;

                if (!string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    item.SubItems[(int)SubItems.DefaultFileName].Text = defaultAttachementFileName;
                }
            }
        }

        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            string sqlFields = String.Empty;
            string sqlTables = String.Empty;
            string sqlWhere = String.Empty;
            string sqlOrderBy = string.Empty;
            RE.GlobalValues.RptSql = OriginalQuery;

            string table = string.Empty;
            string ChildHistoryTable = string.Empty;

            table = "actrec";
            ChildHistoryTable = "jobdoc";

            object[] tmpArray = Btn_Cmd;

            if (System.Array.IndexOf(tmpArray, eventSender) != 1)
            {
                JobSecurity.GetSQLParts(RE.GlobalValues.RptSql, out sqlFields, out sqlTables, out sqlWhere, out sqlOrderBy);
            }

            //; : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
            tmpArray = Btn_Cmd;
            switch (System.Array.IndexOf(tmpArray, eventSender))
            {

                case 1:   // Cancel button
                    Close();
                    break;
                case 2: // Email
                    if (this.IsInvalidEmailSettings())
                    {
                        return;
                    }

                    if (this.MissingEmailRequiredFields(true))
                    {
                        return;
                    }

                    EmailDocuments(table, sqlWhere, sqlFields, sqlTables, sqlOrderBy, ChildHistoryTable);
                    break;
                case 3: // Email and Print
                    if (this.IsInvalidEmailSettings())
                    {
                        return;
                    }

                    if (this.MissingEmailRequiredFields(false))
                    {
                        return;
                    }

                    EmailDocuments(table, sqlWhere, sqlFields, sqlTables, sqlOrderBy, ChildHistoryTable);
                    DoPrintingProcess(false, false, table, sqlWhere, sqlFields, sqlTables, sqlOrderBy, ChildHistoryTable);

                    break;
                case 4:
                    if (this.IsInvalidEmailSettings())
                    {
                        return;
                    }

                    if (this.MissingEmailRequiredFields(false))
                    {
                        return;
                    }

                    EmailDocuments(table, sqlWhere, sqlFields, sqlTables, sqlOrderBy, ChildHistoryTable);
                    DoPrintingProcess(false, true, table, sqlWhere, sqlFields, sqlTables, sqlOrderBy, ChildHistoryTable);
                    break;
                case 5:
                    DoPrintingProcess(true, false, table, sqlWhere, sqlFields, sqlTables, sqlOrderBy, ChildHistoryTable);
                    break;
            }
        }

        private void ReminderDocument_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

        }

        private bool IsInvalidEmailSettings()
        {
            string invalid = string.Empty;
            IsValidResult valid;
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                valid = EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, this.EmailMethod);
            }

            if (valid == IsValidResult.INVALID)
            {
                invalid = "Your email settings are either missing or are not valid.";
            }

            if (invalid.Length > 0)
            {
                MBMessageBox.mbMsgBox("Unable to send email. " + invalid);

                cmd_ChangeEmail.PerformClick();

                return true;
            }

            return false;
        }

        private bool MissingEmailRequiredFields(bool isEmailOnly)
        {
            foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
            {
                bool noAdress = false;
                bool noSubject = false;
                bool noFile = false;

                //'' Check email first
                bool isEmailChecked = false;
                if (isEmailOnly)
                {
                    isEmailChecked = true;
                    if (item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        noAdress = true;
                    }
                }
                else
                {
                    if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                    {
                        isEmailChecked = true;
                    }
                }

                if (isEmailChecked)
                {
                    if (item.SubItems[(int)SubItems.EmailSubject].Text.Length == 0)
                    {
                        noSubject = true;
                    }
                    if (item.SubItems[(int)SubItems.ReportAttachmentName].Text.Length == 0)
                    {
                        noFile = true;
                    }
                }

                if (noAdress || noSubject || noFile)
                {
                    string message = string.Empty;
                    string link = string.Empty;
                    if (noAdress)
                    {
                        message = " Email To";
                        link = " and";
                    }
                    if (noSubject)
                    {
                        if (noAdress && noFile)
                        {
                            link = ",";
                        }
                        message += link + " Email Subject";
                        link = " and";
                    }
                    if (noFile)
                    {
                        message += link + " Report Attachement Name";
                    }

                    MBMessageBox.mbMsgBox("Unable to email to " + item.Text + ". Missing required" + message + ".");
                    return true;
                }
            }

            return false;
        }

        void EmailDocuments(string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {
            RE.GlobalValues.IsEmailOutput = true;
            this.reportIntializer._isEmailOrFax = true;
            EnableControls(false);
            this.SelectedLienWaiverDocuments.Clear();
            foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
            {
                if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                {
                    SelectedLienWaiverDocumentData documentData = new SelectedLienWaiverDocumentData();
                    documentData.JobNumber = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                    documentData.VendorNumber = item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                    documentData.PrintDate = item.SubItems[(int)SubItems.PrintDate].Text;
                    documentData.EmailSentDate = item.SubItems[(int)SubItems.EmailSentDate].Text;
                    documentData.EmailTo = item.SubItems[(int)SubItems.EmailTo].Text;
                    documentData.EmailCC = item.SubItems[(int)SubItems.EmailCC].Text;
                    documentData.EmailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;
                    documentData.EmailSubject = item.SubItems[(int)SubItems.EmailSubject].Text;
                    documentData.EmailMessage = item.SubItems[(int)SubItems.EmailMessage].Text;
                    if (chk_SendCopy.Checked)
                    {
                        if (documentData.EmailBCC.Length > 0)
                        {
                            documentData.EmailBCC += "; " + this.txtEmailAddress.Text;
                        }
                        else
                        {
                            documentData.EmailBCC += this.txtEmailAddress.Text;
                        }
                    }
                    documentData.ReportName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
                    documentData.ParentRecord = documentData.JobNumber;

                    this.SelectedLienWaiverDocuments.Add(documentData);
                }

            }


            reportIntializer.DocumentSettingForEmail.SendReadReceipt = this.chk_Receipt.Checked;
            reportIntializer.DocumentSettingForEmail.ParentTable = ParentTableName;
            reportIntializer.DocumentSettingForEmail.OwnerTable = OwnerTableName;
            reportIntializer.DocumentSettingForEmail.SaveReportAsAttachment = this.chk_SaveAsAttachment.Checked;

            for (int i = 1; i <= 3; i++)
            {
                if (this.optPriority[i].Checked)
                {
                    reportIntializer.DocumentSettingForEmail.EmailPriority = i;
                }
            }


            if (SelectedLienWaiverDocuments != null && SelectedLienWaiverDocuments.Count > 0)
            {
                if (PrinterSetup.IsPDFPrinterAvailable())
                {
                    PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                    PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    this.reportIntializer._isEmailOrFax = true;
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    EnableControls(true);
                    return;
                }

                foreach (var docData in SelectedLienWaiverDocuments)
                {
                    // Reset Report
                    ReportUtilities.ResetReportFile();

                    #region Reset Report SQL

                    string subClass = whereClause;
                    if (subClass.Length > 0)
                    {
                        subClass = subClass + " And ";
                    }
                    decimal jobNumber = docData.JobNumber;
                    jobNumber = docData.JobNumber;


                    subClass = subClass + " acpinv.jobnum = " + docData.JobNumber.ToString() + " and acpinv.vndnum = " + docData.VendorNumber.ToString();


                    RE.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Where " + subClass;

                    //'Insert the order by, if we don't have an order by do without.
                    if (orderBy.Length > 0)
                    {
                        RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Order By " + orderBy;
                    }

                    #endregion

                    RE.StandardReports.Rpt00020000(ReportDocumentLines, null);

                    // need to get the filename(doc type) as it will be added to the email distribution history.
                    string fileName = string.Empty;
                    fileName = AvailableLienWaiverDocumentsData.Where(x => x.VendorNumber == docData.VendorNumber).Select(x => x.Name).FirstOrDefault();

                    if (!DocumentEmailer.SentEmailLienWaiverDocument(docData, fileName, jobNumber, this.reportIntializer.DocumentSettingForEmail))
                    {
                        ResetReport();
                        return;
                    }

                    try
                    {
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            string jobId = MiddleMan.GetField(connection, table, "_idnum", docData.JobNumber.ToString(), "recnum");
                            string vendorId = MiddleMan.GetField(connection, "actpay", "_idnum", docData.VendorNumber.ToString(), "recnum");

                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                List<RecordDataInfo> fieldsAndData = new List<RecordDataInfo>();
                                fieldsAndData.Add(new RecordDataInfo("_idref", jobId));
                                fieldsAndData.Add(new RecordDataInfo("recnum", docData.JobNumber.ToString()));
                                fieldsAndData.Add(new RecordDataInfo("doctyp", "3"));    //"0-Sales,1-Purchase,2-Reminders,3-Waiver, 4-other"
                                fieldsAndData.Add(new RecordDataInfo("vndnum", docData.VendorNumber.ToString()));
                                fieldsAndData.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                fieldsAndData.Add(new RecordDataInfo("method", "1"));    //"0-Print,1-Email,2-Fax,3-Other"
                                fieldsAndData.Add(new RecordDataInfo("sntfrm", this.txtEmailAddress.Text));
                                fieldsAndData.Add(new RecordDataInfo("sentto", docData.EmailTo));
                                fieldsAndData.Add(new RecordDataInfo("sentcc", docData.EmailCC));
                                fieldsAndData.Add(new RecordDataInfo("sntbcc", docData.EmailBCC));

                                MiddleMan.AddNewChildRecord(transaction, childHistoryTable, fieldsAndData);

                                fieldsAndData = new List<RecordDataInfo>();
                                fieldsAndData.Add(new RecordDataInfo("_idref", vendorId));
                                fieldsAndData.Add(new RecordDataInfo("recnum", docData.VendorNumber.ToString()));
                                fieldsAndData.Add(new RecordDataInfo("doctyp", "3"));    //"0-Sales,1-Purchase,2-Reminders,3-Waiver, 4-other"
                                fieldsAndData.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                fieldsAndData.Add(new RecordDataInfo("method", "1"));    //"0-Print,1-Email,2-Fax,3-Other"
                                fieldsAndData.Add(new RecordDataInfo("jobnum", docData.JobNumber.ToString()));

                                fieldsAndData.Add(new RecordDataInfo("sntfrm", this.txtEmailAddress.Text));
                                fieldsAndData.Add(new RecordDataInfo("sentto", docData.EmailTo));
                                fieldsAndData.Add(new RecordDataInfo("sentcc", docData.EmailCC));
                                fieldsAndData.Add(new RecordDataInfo("sntbcc", docData.EmailBCC));

                                MiddleMan.AddNewChildRecord(transaction, "vnddoc", fieldsAndData);

                                transaction.Commit();
                            }
                        }

                        for (int i = 0; i < this.lstEmailRecipients.Items.Count; i++)
                        {
                            if (lstEmailRecipients.Items[i].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val() == docData.VendorNumber
                                && lstEmailRecipients.Items[i].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val() == docData.JobNumber)
                            {
                                lstEmailRecipients.Items[i].SubItems[(int)SubItems.EmailSentDate].Text = MBDate.CurDte();
                                lstEmailRecipients.Items[i].SubItems[(int)SubItems.SentTo].Text = docData.EmailTo;
                                lstEmailRecipients.Items[i].SubItems[(int)SubItems.SentFrom].Text = this.txtEmailAddress.Text;
                                break;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                      Sage.Diagnostics.Log.Exception(ex);
                    }

                    if (PrintingStopLight.IsRed)
                    {
                        break;
                    }
                }

                ResetReport();
            }
        }



        private void ResetReport()
        {
            PrintingStopLight.IsRed = false;

            ReportUtilities.ResetReportFile();

            RE.GlobalValues.RptSql = OriginalQuery;
            this.reportIntializer._isEmailOrFax = false;

            EnableControls(true);
        }

        private void cmd_ChangeEmail_Click(Object eventSender, EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(this.EmailMethod);
                FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);

                if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(this.EmailMethod))
                {
                    this.EmailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
                    EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailSource.MasterBuilder, this.EmailMethod);
                }

                GlobalConstants.DlgTxt = string.Empty;
                this.Get_Connection_Info(connection); //get changes on server/email address
                this.ConfigureEmailOptionsPanel();
            }
        }

        private void ConfigureEmailOptionsPanel()
        {
            if (!this.IsEmailingWithOutlook)
            {
                //Show email options unless On Your Own Email = selected
                bool isEmailOptionsWereVisible = this.pnlOptions.Visible;
                this.pnlOptions.Visible = this.EmailMethod != EmailMethod.OnYourOwn;

                //When showing/hiding email options, adjust panel size
                if (isEmailOptionsWereVisible)
                {
                    //Email options were visible
                    if (!this.pnlOptions.Visible)
                    {
                        this.pnl_EmailOptions.Height = this.panel2.Height;
                    }
                }
                else
                {
                    //Email options were not visible
                    if (this.pnlOptions.Visible)
                    {
                        this.pnl_EmailOptions.Height = this.pnlOptions.Height;
                    }
                }

                this.pnl_EmailOptions.Top = this.panel1.Top - this.pnl_EmailOptions.Height;

                this.pnlSaveAsAttachment.Top = this.pnl_EmailOptions.Top - this.pnlSaveAsAttachment.Height;
                this.pnlRecipients.Height = this.pnlSaveAsAttachment.Top - this.pnlRecipients.Top;
            }
        }

        /// <summary>
        /// Prints the entire document without resorting to intraform data redraw all over again.
        /// </summary>
        void DoPrintingProcess(bool isPrintOnly, bool printNonEmailOnly, string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {
            //fail safe
            ReportUtilities.ResetReportFile();

            RE.GlobalValues.RptSql = OriginalQuery;

            this.reportIntializer._isEmailOrFax = false;
            RE.GlobalValues.IsEmailOutput = false;

            EnableControls(false);

            List<SelectedLienWaivers> recordsToPrint = this.GetRecordsToPrint(printNonEmailOnly);
            if (recordsToPrint.Count == 0)
            {
                EnableControls(true);
                return;
            }
            bool printedDocuments = this.PrintedDocuments(table, recordsToPrint, whereClause, queryFields, queryTables, orderBy, childHistoryTable);
            if (printedDocuments)
            {
                SavePrintedRecordAsAttachement(isPrintOnly, table, whereClause, queryFields, queryTables, orderBy);
            }
        }


        private void SavePrintedRecordAsAttachement(bool isPrintOnly, string table, string whereClause, string queryFields, string queryTables, string orderBy)
        {
            if (this.chk_SaveAsAttachment.Checked)
            {
                if (PrinterSetup.IsPDFPrinterAvailable())
                {
                    PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    this.reportIntializer._isEmailOrFax = true;

                    ReportUtilities.ResetReportFile();

                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    EnableControls(true);
                    return;
                }

                this.SelectedLienWaiverDocuments.Clear();
                foreach(ListViewItem item in lstEmailRecipients.CheckedItems)
                {
                    if (isPrintOnly || item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        SelectedLienWaiverDocumentData docData = new SelectedLienWaiverDocumentData();
                        docData.ReportName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
                        docData.ParentRecord = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                        docData.JobNumber = docData.ParentRecord;
                        docData.VendorNumber = item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                        this.SelectedLienWaiverDocuments.Add(docData);
                    }
                }

                foreach (var docData in SelectedLienWaiverDocuments)
                {
                    // Reset Report
                    ReportUtilities.ResetReportFile();

                    #region Reset Report SQL

                    string subClass = whereClause;
                    if (subClass.Length > 0)
                    {
                        subClass = subClass + " And ";
                    }
                    decimal jobNumber = docData.JobNumber;
                    subClass = subClass + " acpinv.jobnum = " + docData.JobNumber.ToString() + " and acpinv.vndnum = " + docData.VendorNumber.ToString();

                    RE.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Where " + subClass;

                    //'Insert the order by, if we don't have an order by do without.
                    if (orderBy.Length > 0)
                    {
                        RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Order By " + orderBy;
                    }

                    #endregion

                    RE.StandardReports.Rpt00020000(ReportDocumentLines, null);

                    SaveReportAsAttachement(docData, jobNumber, OwnerTableName, this.ParentTableName);
                }

                RE.GlobalValues.RptSql = OriginalQuery;
            }
        }


        private List<SelectedLienWaivers> GetRecordsToPrint(bool printNonEmailOnly)
        {
            List<SelectedLienWaivers> recordsToPrint = new List<SelectedLienWaivers>();

            foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
            {
                if (!printNonEmailOnly || (printNonEmailOnly && item.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
                {
                    SelectedLienWaivers record = new SelectedLienWaivers();
                    record.Vendor = item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                    record.Job = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();

                    recordsToPrint.Add(record);
                }
            }

            return recordsToPrint;

        }

        private bool PrintedDocuments(string table, List<SelectedLienWaivers> recordsToPrint, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {
            bool retVal = false;

            PrinterSetup.SetPrinter(PrinterList.Text);
            
            if (PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" || PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
            {
                PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            }

            string stmtWhere = whereClause;

            if (stmtWhere.Length > 0)
            {
                stmtWhere = stmtWhere + " And ";
            }

            string and = string.Empty;

            stmtWhere = stmtWhere + "(";
            foreach (SelectedLienWaivers record in recordsToPrint)
            {
                stmtWhere = stmtWhere + and + "(acpinv.jobnum = " + record.Job.ToString() + " And " + "acpinv.vndnum = " + record.Vendor.ToString() + ")";
                and = " Or ";
            }
            stmtWhere = stmtWhere + ")";

            //       ' Run the report, based on report type within class, and send it to the printer
            RE.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
            RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Where " + stmtWhere;

            if (orderBy.Length > 0)
            {
                RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Order By " + orderBy;
            }

            ReportInitializer rptInit = new ReportInitializer();
            RE.GlobalValues.strUserID = GlobalConstants.CurUsr;
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                rptInit.Init_Report(connection, reportIntializer.DocumentSettingForEmail.ReportData, null, null, false, true);
            }
            if (!PrintingStopLight.IsRed)
            {
                retVal = true;
                foreach (var subItem in recordsToPrint)
                {
                    for (int i = 0; i < this.lstEmailRecipients.Items.Count; i++)
                    {
                        decimal jobCode = lstEmailRecipients.Items[i].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                        decimal vendorCode = lstEmailRecipients.Items[i].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();

                        if (jobCode == subItem.Job && vendorCode == subItem.Vendor)
                        {
                            bool recorded = true;
                            try
                            {
                                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    string jobId = MiddleMan.GetField(connection, table, "_idnum", jobCode.ToString(), "recnum");
                                    string vendorId = MiddleMan.GetField(connection, "actpay", "_idnum", vendorCode.ToString(), "recnum");

                                    using (Transaction transaction = connection.BeginTransaction())
                                    {
                                        List<RecordDataInfo> fieldsAndData = new List<RecordDataInfo>();
                                        fieldsAndData.Add(new RecordDataInfo("_idref", jobId));
                                        fieldsAndData.Add(new RecordDataInfo("recnum", jobCode.ToString()));
                                        fieldsAndData.Add(new RecordDataInfo("doctyp", "3"));    //"0-Sales,1-Purchase,2-Reminders,3-Waiver, 4-other"
                                        fieldsAndData.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                        fieldsAndData.Add(new RecordDataInfo("method", "2"));    //"0-Print,1-Email,2-Fax,3-Other"
                                        fieldsAndData.Add(new RecordDataInfo("vndnum", subItem.Vendor.ToString()));
                                        fieldsAndData.Add(new RecordDataInfo("sntfrm", string.Empty));
                                        fieldsAndData.Add(new RecordDataInfo("sentto", string.Empty));
                                        fieldsAndData.Add(new RecordDataInfo("sentcc", string.Empty));
                                        fieldsAndData.Add(new RecordDataInfo("sntbcc", string.Empty));

                                        MiddleMan.AddNewChildRecord(transaction, childHistoryTable, fieldsAndData);

                                        fieldsAndData = new List<RecordDataInfo>();
                                        fieldsAndData.Add(new RecordDataInfo("_idref", vendorId));
                                        fieldsAndData.Add(new RecordDataInfo("recnum", vendorCode.ToString()));
                                        fieldsAndData.Add(new RecordDataInfo("doctyp", "3"));    //"0-Sales,1-Purchase,2-Reminders,3-Waiver, 4-other"
                                        fieldsAndData.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                        fieldsAndData.Add(new RecordDataInfo("method", "2"));    //"0-Print,1-Email,2-Fax,3-Other"
                                        fieldsAndData.Add(new RecordDataInfo("jobnum", jobCode.ToString()));

                                        fieldsAndData.Add(new RecordDataInfo("sntfrm", this.txtEmailAddress.Text));
                                        fieldsAndData.Add(new RecordDataInfo("sentto", string.Empty));
                                        fieldsAndData.Add(new RecordDataInfo("sentcc", string.Empty));
                                        fieldsAndData.Add(new RecordDataInfo("sntbcc", string.Empty));

                                        MiddleMan.AddNewChildRecord(transaction, "vnddoc", fieldsAndData);

                                        transaction.Commit();
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                recorded = false;
                              Sage.Diagnostics.Log.Exception(ex);
                            }

                            if (!recorded)
                            {
                                break;
                            }

                            lstEmailRecipients.Items[i].SubItems[(int)SubItems.PrintDate].Text = MBDate.CurDte();
                            break;
                        }
                    }
                }
            }

            PrintingStopLight.IsRed = false;

            //; : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
            RE.GlobalValues.RptSql = OriginalQuery;
            this.EnableControls(true);

            return retVal;
        }

        private void EnableControls(bool enable)
        {
            List<Control> controls = new List<Control>();
            ControlArrays.GetNestedChildControls(this, controls);
            foreach (var control in controls)
            {
                control.Enabled = enable;
            }

            if (enable)
            {
                for (int i = 2; i < 6; i++)
                {
                    Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
                }
            }
        }

        /// <summary>
        /// Saves the report into the appropriate attachments location
        /// </summary>
        bool SaveReportAsAttachement(SelectedLienWaiverDocumentData documentData, decimal parentRecord, string OwnerTable, string ParentTable)
        {
            bool success = false;

            // : CODE_PORT : STM__17:25:00:10/29/2008:Converted by 2.5.35
            PrintDocument Dum = PrinterSetup.GetDocument();
            Dum.PrintController = new StandardPrintController();
            Dum.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";

            Dum.PrintPage += new PrintPageEventHandler(ReportUtilities.PrintAllPages);

            // flags for disabling Ink functionality...  
            // These cumbersome global variable are required for platform indepence, as everything is now rendered offscreen
            // so it is showing explicitly that there is no outside output in this mode
            RE.GlobalValues.IsPrinterOutput = true;
            RE.GlobalValues.RptPgn = 0;
            
            string TmpFil;
            // ' Start by output to the file
            TmpFil = DocumentEmailer.BuildTempPDFFile(documentData.ReportName);
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            PrinterSetup.AmyuniDriversInitialize("PDF", RE.GlobalValues.RptFnm, RE.GlobalValues.RepTtl, TmpFil);
            Dum.Print();

            // Record the changes to the database

            try
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        List<RecordDataInfo> fieldsAndData = new List<RecordDataInfo>();
                        fieldsAndData.Add(new RecordDataInfo("tblnme", OwnerTable));
                        fieldsAndData.Add(new RecordDataInfo("tblrec", parentRecord.ToString()));
                        fieldsAndData.Add(new RecordDataInfo("prntbl", ParentTable));
                        fieldsAndData.Add(new RecordDataInfo("prnrec", documentData.ParentRecord.ToString()));

                        string idRef = string.Empty;
                        decimal _idnum = MiddleMan.AddNewParentRecord(transaction, "atchmt", fieldsAndData, out idRef);


                        string target = string.Empty;
                        string idField = string.Empty;

                        idField = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == "actrec")
                            .Select(tableFields => new
                            {
                                TblDsc = tableFields.Value.TblDsc
                            }).FirstOrDefault().TblDsc;


                        string targetMessage;
                        target = FileIO.BuildTargetPath(Path.GetFileName(TmpFil), ParentTable, idField, true, out targetMessage);

                        //copy the file to the new location.
                        File.Copy(TmpFil, target);

                        // make sure the thing's read-only...so it won't be over-written accidentally!
                        File.SetAttributes(target, System.IO.FileAttributes.ReadOnly);

                        fieldsAndData = new List<RecordDataInfo>();
                        fieldsAndData.Add(new RecordDataInfo("_idref", idRef));
                        fieldsAndData.Add(new RecordDataInfo("recnum", _idnum.ToString()));
                        fieldsAndData.Add(new RecordDataInfo("target", target));
                        fieldsAndData.Add(new RecordDataInfo("dscrpt", documentData.ReportName));
                        fieldsAndData.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                        fieldsAndData.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                        MiddleMan.AddNewChildRecord(transaction, "attdtl", fieldsAndData);

                        transaction.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
              Sage.Diagnostics.Log.Exception(ex);
            }
            //done!
            success = true;

            FileIO.Fil_Kil_Fle(TmpFil);

            return success;
        }

        /// <summary>
        /// Loads email connection information
        /// </summary>
        private void Get_Connection_Info(Connection connection)
        {
            this.EmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailSource.MasterBuilder);
            this.txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, this.EmailMethod);
        }

        private void lstEmailRecipients_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            for (int i = 2; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
            }

            if (this.isLockedDownForBadPrinter)
            {
                for (int i = 3; i < 6; i++)
                {
                    Btn_Cmd[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Replaces tokens in fields to a value for the current selection
        /// </summary>
        /// <param name="entryText"></param>
        /// <returns></returns>
        private string ReplaceFieldInText(string entryText)
        {
            string text = entryText;

            if (text.Contains("<<") && text.Contains(">>"))
            {
                foreach (string theTable in messageTables)
                {
                    while (text.Contains("<<" + theTable))
                    {
                        if (text.Length > (text.IndexOf("<<" + theTable)) + 15)
                        {
                            string FieldName = text.Substring((text.IndexOf("<<" + theTable)) + 9, System.Math.Min(text.Length, 6));

                            string strFldVal = String.Empty;

                            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (theTable)
                                {
                                    case "actrec":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }
                            }

                            string replaced = text.Replace("<<" + theTable + "." + FieldName + ">>", strFldVal);
                            if (replaced == text)
                            {
                                break;
                            }
                            text = replaced;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return text;
        }

        private string ReplaceFieldInItemText(int itemIndex, string entryText)
        {
            string text = entryText;

            if (text.Contains("<<") && text.Contains(">>"))
            {
                foreach (string theTable in messageTables)
                {
                    while (text.Contains("<<" + theTable))
                    {
                        if (text.Length > (text.IndexOf("<<" + theTable)) + 15)
                        {
                            string FieldName = text.Substring((text.IndexOf("<<" + theTable)) + 9, System.Math.Min(text.Length, 6));

                            string strFldVal = String.Empty;

                            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (theTable)
                                {
                                    case "actrec":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, this.lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strFldVal = MiddleMan.GetField(connection, theTable, FieldName, this.lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }
                            }

                            string replaced = text.Replace("<<" + theTable + "." + FieldName + ">>", strFldVal);
                            if (replaced == text)
                            {
                                break;
                            }
                            text = replaced;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return text;
        }

        private void lstEmailRecipients_MouseUp(object sender, MouseEventArgs e)
        {
            System.Drawing.Point p = this.lstEmailRecipients.PointToClient(System.Windows.Forms.Control.MousePosition);
            ListViewHitTestInfo info = lstEmailRecipients.HitTest(p);
            if (info.Item != null)
            {
                int subItemIndex = info.Item.SubItems.IndexOf(info.SubItem);
                if (subItemIndex > -1)
                {
                    if (this.lstEmailRecipients.SelectedItems == null || this.lstEmailRecipients.SelectedItems.Count == 0
                       || (info.Item.Index != this.lstEmailRecipients.SelectedItems[0].Index))
                    {
                        this.lstEmailRecipients.Items[info.Item.Index].Selected = true;
                    }

                    switch ((SubItems)subItemIndex)
                    {
                        case SubItems.EmailTo:
                        case SubItems.EmailCC:
                        case SubItems.EmailBCC:
                            EditRecipients();
                            break;
                        case SubItems.EmailSubject:
                        case SubItems.EmailMessage:
                        case SubItems.ReportAttachmentName:
                            EditDetails();
                            break;
                    }
                }
            }

        }

        private void EditRecipients()
        {
            using (EmailClientDocumentRecipients emailRecipients = new EmailClientDocumentRecipients())
            {
                emailRecipients.EmailTo = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text;
                emailRecipients.EmailCC = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text;
                emailRecipients.EmailBCC = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text;
                emailRecipients.OwnerTableName = OwnerTableName;
                emailRecipients.VendorRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                emailRecipients.JobRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();

                decimal record = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                emailRecipients.ShowDialog(this);

                if (emailRecipients.DialogResult == DialogResult.OK)
                {
                    this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text = emailRecipients.EmailTo;
                    this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text = emailRecipients.EmailCC;
                    this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text = emailRecipients.EmailBCC;



                    int selectedIndex = this.lstEmailRecipients.SelectedItems[0].Index;
                    List<int> indexsToUpdate = new List<int>();
                    foreach (ListViewItem item in this.lstEmailRecipients.Items)
                    {
                        decimal vendorRecord = item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                        if (record == vendorRecord &&  selectedIndex != item.Index)
                        {
                            indexsToUpdate.Add(item.Index);
                        }
                    }

                    if (indexsToUpdate.Count > 0)
                    {
                        if (MBMessageBox.mbMsgBox("Do you want to update the other recipients that have the same vendor?", 4) == MBMessageBox.mbYes)
                        {
                            foreach (ListViewItem item in this.lstEmailRecipients.Items)
                            {
                                if (indexsToUpdate.Contains(item.Index))
                                {
                                    item.SubItems[(int)SubItems.EmailTo].Text = emailRecipients.EmailTo;
                                    item.SubItems[(int)SubItems.EmailCC].Text = emailRecipients.EmailCC;
                                    item.SubItems[(int)SubItems.EmailBCC].Text = emailRecipients.EmailBCC;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void EditDetails()
        {
            using (EmailClientDocumentSettings emailDetails = new EmailClientDocumentSettings())
            {
                emailDetails.DefaultSubject = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text;
                emailDetails.DefaultMessage = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text;
                emailDetails.DefaultReportFileAttachement = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text;
                emailDetails.OwnerTableName = OwnerTableName;
                emailDetails.VendorRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                emailDetails.JobRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                emailDetails.IsLienWaiver = true;
                emailDetails.ShowDialog(this);

                if (emailDetails.DialogResult == DialogResult.OK)
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if ((bool)emailDetails.UpdateAll)
                        {
                            this.UpdateAllSubjects(connection, emailDetails.DefaultSubject);
                            this.UpdateAllMessages(connection, emailDetails.DefaultMessage);
                            this.UpdateAllFileNames(connection, emailDetails.DefaultReportFileAttachement);
                        }
                        else
                        {
                            string fieldValue = this.ReplaceFieldInText(emailDetails.DefaultReportFileAttachement);
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReportAttachmentName].Text = fieldValue;
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text = emailDetails.DefaultReportFileAttachement;

                            fieldValue = this.ReplaceFieldInText(emailDetails.DefaultSubject);
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailSubject].Text = fieldValue;
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text = emailDetails.DefaultSubject;

                            fieldValue = this.ReplaceFieldInText(emailDetails.DefaultMessage);
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailMessage].Text = fieldValue;
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text = emailDetails.DefaultMessage;
                        }
                    }
                }
            }
        }

        private void ReminderDocument_FormClosed(Object sender, FormClosedEventArgs e)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        private void lstEmailRecipients_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == (int)SubItems.EmailSentDate || e.Column == (int)SubItems.PrintDate)
            {
                listViewColumnSorter.IsDateColumn = true;
            }
            else if (e.Column == (int)SubItems.WaiverAmount)
            {
                listViewColumnSorter.IsNumericColumn = true;
            }
            else
            {
                listViewColumnSorter.IsDateColumn = false;
                listViewColumnSorter.IsNumericColumn = false;
            }

            if (e.Column == listViewColumnSorter.SortColumn)
            {
                if (listViewColumnSorter.OrderOfSort == SortOrder.Ascending)
                {
                    listViewColumnSorter.OrderOfSort = SortOrder.Descending;
                }
                else
                {
                    listViewColumnSorter.OrderOfSort = SortOrder.Ascending;
                }
            }
            else
            {
                listViewColumnSorter.SortColumn = e.Column;
                listViewColumnSorter.OrderOfSort = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.lstEmailRecipients.Sort();
            this.lstEmailRecipients.SetSortIcon(listViewColumnSorter.SortColumn, listViewColumnSorter.OrderOfSort);
        }

        private void Mnu_EditRecipients_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditRecipients();
            }
        }

        private void Mnu_EditDetail_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditDetails();
            }
        }

        private void Mnu_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lstEmailRecipients.Items)
            {
                item.Checked = true;
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lstEmailRecipients.Items)
            {
                item.Checked = false;
            }
        }

        private void btnSelectAllPrint_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lstEmailRecipients.Items)
            {
                if (item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                {
                    item.Checked = true;
                }
            }
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                string sqlFields = string.Empty;
                string sqlTables = string.Empty;
                string sqlWhere = string.Empty;
                string sqlOrderBy = string.Empty;

                JobSecurity.GetSQLParts(OriginalQuery, out sqlFields, out sqlTables, out sqlWhere, out sqlOrderBy);

                ReportUtilities.ResetReportFile();

                string subClass = sqlWhere;
                if (subClass.Length > 0)
                {
                    subClass = subClass + " And";
                }

                subClass = subClass + " acpinv.jobnum = " + this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString() + " and acpinv.vndnum = " + this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val().ToString();


                RE.GlobalValues.RptSql = "Select " + sqlFields + " from " + sqlTables;
                RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Where " + subClass;

                //'Insert the order by, if we don't have an order by do without.
                if (sqlOrderBy.Length > 0)
                {
                    RE.GlobalValues.RptSql = RE.GlobalValues.RptSql + " Order By " + sqlOrderBy;
                }

                EnableControls(false);

                ReportInitializer rptInit = new ReportInitializer();
                RE.GlobalValues.strUserID = GlobalConstants.CurUsr;
                ZalriRix.DrillDown.Controller controller = null;

                controller = new ZalriRix.DrillDown.Controller(DatabaseConnection.singleton.Database);
                controller.Init(GateKeeper.GetProductEdition() == ProductEdition.MBP);

                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    rptInit.Init_Report(connection, reportIntializer.DocumentSettingForEmail.ReportData, controller, new ReportPreviewer(), false, true);
                }

                EnableControls(true);

                PrintingStopLight.IsRed = false;

                RE.GlobalValues.RptSql = OriginalQuery;
            }
        }

        private void cmdDrillDown_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.QryGrd = 0;

                GlobalConstants.DlgDrl = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString();
                FormManager.Frm_Shw_Tbl("actrec");
            }
        }

        private void cmdVendorDrillDown_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.QryGrd = 0;

                GlobalConstants.DlgDrl = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val().ToString();
                FormManager.Frm_Shw_Tbl("actpay");
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            var existingItems = new List<(bool Checked, decimal Record, decimal JobRecord, string EmailTo, string EmailCC, string EmailBCC, string EmailSubject,
                string EmailMessage, string ReportAttachmentName, string EmailDefault, string DefaultSubject, string DefaultMessage, string DefaultFileName)>();
            foreach (ListViewItem item in this.lstEmailRecipients.Items)
            {
                existingItems.Add(GetExistingItem(item));
            }

            this.lstEmailRecipients.Items.Clear();

            string sqlFields = string.Empty;
            string sqlTables = string.Empty;
            string sqlWhere = string.Empty;
            string sqlOrderBy = string.Empty;

            JobSecurity.GetSQLParts(RE.GlobalValues.RptSql, out sqlFields, out sqlTables, out sqlWhere, out sqlOrderBy);
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                List<LienWaiverDocumentData> waiversDocumentsData = reportIntializer.GetLienWaiversDocumentsData(connection, sqlTables, sqlWhere);
                if (waiversDocumentsData != null && waiversDocumentsData.Count > 0)
                {
                    this.AvailableLienWaiverDocumentsData = waiversDocumentsData;
                    Dictionary<decimal, string> jobCodes = new Dictionary<decimal, string>();

                    foreach (LienWaiverDocumentData wd in AvailableLienWaiverDocumentsData)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = wd.Name;

                        string jobCode = string.Empty;
                        if (!jobCodes.TryGetValue(wd.JobNumber, out jobCode))
                        {
                            jobCode = MiddleMan.GetField(connection, "actrec", "jobnme", wd.JobNumber.ToString(), "recnum");
                            jobCodes.Add(wd.JobNumber, jobCode);
                        }
                        item.SubItems.Add(jobCode);

                        item.SubItems.Add(wd.WaiverAmount.Str_Fmt_Num());
                        item.SubItems.Add(wd.Email);
                        item.SubItems.Add("");
                        item.SubItems.Add("");

                        item.SubItems.Add(thisDefaultSubject);
                        item.SubItems.Add(thisDefaultMessage);
                        item.SubItems.Add(thisDefaultReportName);

                        item.SubItems.Add(wd.PrintDate);
                        item.SubItems.Add(wd.EmailDate);
                        item.SubItems.Add(wd.EmailFrom);
                        item.SubItems.Add(wd.EmailTo);
                        item.SubItems.Add(wd.JobNumber.ToString());
                        item.SubItems.Add(wd.VendorNumber.ToString());
                        item.SubItems.Add(wd.Email);
                        item.SubItems.Add(thisDefaultSubject);
                        item.SubItems.Add(thisDefaultMessage);
                        item.SubItems.Add(thisDefaultReportName);

                        lstEmailRecipients.Items.Add(item);
                    }

                    foreach (ListViewItem item in lstEmailRecipients.Items)
                    {
                        string table = "vndeml";
                        decimal vendorCode2 = item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
                        string[] fields = "sentto,sentcc,sntbcc".Split(',');

                        string readQuery = "Select " + "sentto,sentcc,sntbcc" + " From " + table + " where recnum  = " + vendorCode2.ToString() + " ORDER BY insdte desc";
                        string[] emailParts = new string[fields.Length];
                        string readAllFields = string.Empty;
                        RowData rowData = DatabaseConnection.singleton.Database.ReadData(readQuery, true, out readAllFields, " top 1 ");
                        List<string> allRowsData = rowData.GetFieldData();
                        if (allRowsData.Count > 0)
                        {
                            emailParts = allRowsData[0].ConvertToStringArray();

                            item.SubItems[(int)SubItems.EmailTo].Text = emailParts[1];
                            item.SubItems[(int)SubItems.EmailCC].Text = emailParts[2];
                            item.SubItems[(int)SubItems.EmailBCC].Text = emailParts[3];
                        }
                    }

                    this.lstEmailRecipients.Items[0].Selected = true;

                    this.UpdateAllSubjects(connection, thisDefaultSubject);
                    this.UpdateAllMessages(connection, thisDefaultMessage);
                    this.UpdateAllFileNames(connection, thisDefaultReportName);
                }

                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    var existingItem = existingItems.Find(x => x.JobRecord == item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val()
                        && x.Record == item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val());

                    if (existingItem.JobRecord == item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val()
                    && existingItem.Record == item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val())
                    {
                        item.Checked = existingItem.Checked;

                        if (existingItem.EmailTo.Length > 0)
                        {
                            item.SubItems[(int)SubItems.EmailTo].Text = existingItem.EmailTo;
                        }
                        item.SubItems[(int)SubItems.EmailDefault].Text = existingItem.EmailDefault;
                        item.SubItems[(int)SubItems.EmailCC].Text = existingItem.EmailCC;
                        item.SubItems[(int)SubItems.EmailBCC].Text = existingItem.EmailBCC;
                        item.SubItems[(int)SubItems.EmailSubject].Text = existingItem.EmailSubject;
                        item.SubItems[(int)SubItems.EmailMessage].Text = existingItem.EmailMessage;
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = existingItem.ReportAttachmentName;
                        item.SubItems[(int)SubItems.DefaultSubject].Text = existingItem.DefaultSubject;
                        item.SubItems[(int)SubItems.DefaultMessage].Text = existingItem.DefaultMessage;
                        item.SubItems[(int)SubItems.DefaultFileName].Text = existingItem.DefaultFileName;

                        string fieldValue = this.ReplaceFieldInItemText(item.Index, existingItem.DefaultSubject);
                        item.SubItems[(int)SubItems.EmailSubject].Text = fieldValue;
                        fieldValue = this.ReplaceFieldInItemText(item.Index, existingItem.DefaultMessage);
                        item.SubItems[(int)SubItems.EmailMessage].Text = fieldValue;
                        fieldValue = this.ReplaceFieldInItemText(item.Index, existingItem.DefaultFileName);
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = fieldValue;
                    }
                }

                if (this.lstEmailRecipients.Items.Count > 0)
                {
                    this.lstEmailRecipients.Items[0].Selected = true;
                }
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;


        }

        static (bool Checked, decimal Record, decimal JobRecord, string EmailTo, string EmailCC, string EmailBCC, string EmailSubject,
            string EmailMessage, string ReportAttachmentName, string EmailDefault, string DefaultSubject, string DefaultMessage, string DefaultFileName) GetExistingItem(ListViewItem item)
        {
            bool itemChecked = false;
            decimal record = 0;
            decimal jobRecord = 0;
            string emailTo = string.Empty;
            string emailCC = string.Empty;
            string emailBCC = string.Empty;
            string emailSubject = string.Empty;
            string emailMessage = string.Empty;
            string reportAttachmentName = string.Empty;
            string emailDefault = string.Empty;
            string defaultSubject = string.Empty;
            string defaultMessage = string.Empty;
            string defaultFileName = string.Empty;

            itemChecked = item.Checked;
            record = item.SubItems[(int)SubItems.VendorRecord].Text.Str_Num_Val();
            jobRecord = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
            emailTo = item.SubItems[(int)SubItems.EmailTo].Text;
            emailCC = item.SubItems[(int)SubItems.EmailCC].Text;
            emailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;
            emailSubject = item.SubItems[(int)SubItems.EmailSubject].Text;
            emailMessage = item.SubItems[(int)SubItems.EmailMessage].Text;
            reportAttachmentName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
            emailDefault = item.SubItems[(int)SubItems.EmailDefault].Text;
            defaultSubject = item.SubItems[(int)SubItems.DefaultSubject].Text;
            defaultMessage = item.SubItems[(int)SubItems.DefaultMessage].Text;
            defaultFileName = item.SubItems[(int)SubItems.DefaultFileName].Text;

            return (itemChecked, record, jobRecord, emailTo, emailCC, emailBCC, emailSubject, emailMessage, reportAttachmentName, emailDefault, defaultSubject, defaultMessage, defaultFileName);
        }

        private void PrinterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetupSelectedPrinter(PrinterList.Text);
        }

        /// <summary>
        /// Requests and retreives the information for a particular printer.
        /// </summary>
        /// <param name="printerName">The selected printer.</param>
        void SetupSelectedPrinter(string printerName)
        {
            if (this.isLoading)
            {
                return;
            }

            string reportData = reportIntializer.DocumentSettingForEmail.ReportData;

            //Extract the first part to remain unchanged
            string firstPart = reportData.Substring(0, reportData.IndexOf(RE.GlobalValues.CHR165));
            string ReportName = MBString.Str_Nxt_Stx(ref firstPart, "\t");
            string ExportName = MBString.Str_Nxt_Stx(ref firstPart, "\t");
            string RptExtFil = MBString.Str_Nxt_Stx(ref firstPart, "\t");
            firstPart = ReportName + "\t" + ExportName + "\t" + RptExtFil + "\t";

            //Extract the second part buffer and junk the 3rd part
            string secondPart = reportData;
            MBString.Str_Nxt_Str(5, ref secondPart, RE.GlobalValues.CHR165);

            //Request report properties and create printer settings entry if this printer has never been used to print a report.
            PrinterProps printerDefaults = ReportPrinting.DefInstance.repDefMan.GetPrinterProperties(printerName);

            if (printerDefaults == null)
            {
                this.LockDownForBadPrinter();
                return;
            }

            string ThirdPart = PrinterList.Text + RE.GlobalValues.CHR165;

            if (ReportPrinting.DefInstance._isPortrait)
            {
                ThirdPart = ThirdPart + "P,,";
            }
            else
            {
                ThirdPart = ThirdPart + "L,,";
            }
            ThirdPart = ThirdPart + "1,";

            ThirdPart = ThirdPart + printerDefaults.defaultTray + ",";
            if (printerDefaults.PaperSizes.Count > 0)
            {
                if (printerDefaults.defaultResolution.ToUpper() == "CUSTOM")
                {
                  ThirdPart = ThirdPart + printerDefaults.customResolution + ",";
                }
                else
                {
                  ThirdPart = ThirdPart + printerDefaults.defaultResolution + ",";
                }
                RestoreButtonEnablements();
            }
            else
            {
                LockDownForBadPrinter();
            }



            ThirdPart = ThirdPart + printerDefaults.defaultSize + RE.GlobalValues.CHR165;

            ThirdPart = ThirdPart + "1" + RE.GlobalValues.CHR165;

            ThirdPart = ThirdPart + "" + RE.GlobalValues.CHR165 + "" + RE.GlobalValues.CHR165;

            reportIntializer.DocumentSettingForEmail.ReportData = firstPart + ThirdPart + secondPart;
        }

        /// <summary>
        /// Notices the user that they have chosen a printer which isn't available, then locks down the interface
        /// </summary>
        void LockDownForBadPrinter()
        {
            if (isLoading)
            {
                return;
            }

            isLockedDownForBadPrinter = true;

            MBMessageBox.mbMsgBox("The system was unable to read the properties of the selected printer. Please select a different printer.");
            for (int i = 3; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = false;
            }
        }

        /// <summary>
        /// Restores button settings from locked dowan status
        /// </summary>
        void RestoreButtonEnablements()
        {
            isLockedDownForBadPrinter = false;
            for (int i = 3; i < 6; i++)
            {
                this.Btn_Cmd[i].Enabled = this.lstEmailRecipients.CheckedItems.Count > 0;
            }
        }

        private void chk_SaveAsAttachment_Click(object sender, EventArgs e)
        {
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                string message = "Do you want to save this selection as a default for this report?";
                if (MBMessageBox.mbMsgBox(message, 4) == MBMessageBox.mbYes)
                {
                    string lookUpID = ("DocumentEmailAttachmentSetting" + RE.GlobalValues.RptFnm.ToUpper()).Str_Pad_Wrd(150).ToUpper();
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                string dtaLin = this.chk_SaveAsAttachment.Checked.ToString();
                                MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", dtaLin, lookUpID, "dtanme");
                                transaction.Commit();
                            }
                        }
                        catch (SQLException ex)
                        {
                          Sage.Diagnostics.Log.Exception(ex);
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                        }
                    }
                }
            }
        }
    }
}
