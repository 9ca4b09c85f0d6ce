/*
 * Runs the progress billing distribution window. It lists the documents supplied in
 * AvailableProgressBillingDocumentsData and lets the user tick rows and edit each row's
 * recipients, subject, message, report file name and extra attachments, then email, print or both.
 * Hidden list columns carry record numbers and unexpanded subject, message and file-name
 * templates, which the Update and Replace helpers expand by resolving <<table.field>> tokens
 * against those numbers. The command buttons funnel into Btn_Cmd_Click, which splits the report
 * query once and hands the parts to EmailDocuments, DoPrintingProcess or both. Each of these
 * rewrites ReportManager.GlobalValues.RptSql for one document at a time, adds history rows for
 * what was sent or printed, and restores OriginalQuery afterwards.
 */
#define TRACE
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using ZalriRix.MasterBuilder;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Sage.Diagnostics;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Reporting;

using static ZalriRix.MasterBuilder.Forms.BankFeeds.ListViewExtensions;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class EmailProgressBillingDocuments : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Fields
		// Implements Singleton - VB6's concept instance invalidation.
		private static EmailProgressBillingDocuments? m_vb6FormDefInstance;
		/// <summary>
		/// Raised only while DefInstance is constructing a new form, so the constructor can tell
		/// that it is being built as the default instance and register itself.
		/// </summary>
		private static bool m_InitializingDefInstance = false;

		//Default instance
		public static EmailProgressBillingDocuments DefInstance
		{
			// Builds a fresh form whenever the stored one is null or already disposed, so a closed
			// window is replaced rather than reused; mHasDefInstance is set only after
			// construction finishes.
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new EmailProgressBillingDocuments();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				// Assigning null here makes the next get build a new form.
				m_vb6FormDefInstance = value;
			}
		}
		#endregion
		#region Data Members
		private System.ComponentModel.IContainer? components;
		public ToolTip ToolTip1;
		private Button _Btn_Cmd_1;
		private Button _Btn_Cmd_2;
		private Panel panel1;
		private Panel pnlRecipients;
		private Panel pnl_EmailOptions;
		private RadioButton _optPriority_3;
		private RadioButton _optPriority_2;
		private RadioButton _optPriority_1;
		public VbxCheckBox chk_Receipt;
		public Label Label3;
		private MbListView lstEmailRecipients;
		private ColumnHeader jobName;
		private ColumnHeader amount;
		private ColumnHeader emailTo;
		private ColumnHeader emailCC;
		private ColumnHeader emailBCC;
		private VbxCheckBox chk_SaveAsAttachment;
		private Panel panel2;
		public VbxTextBox txtEmailAddress;
		public Button cmd_ChangeEmail;
		private Label label9;
		private ColumnHeader reportAttachmentName;
		private ColumnHeader jobRecord;
		private ColumnHeader clientRecord;
		public VbxCheckBox chk_SendCopy;
		private Button btnPreview;
		private ColumnHeader emailDefault;
		private ColumnHeader emailMessage;
		private ColumnHeader emailSubject;
		/// <summary>
		/// Control arrays indexed from 1 to match the _Btn_Cmd_n and _optPriority_n suffixes, so
		/// slot 0 stays empty; InitializeBtn_Cmd and InitializeoptPriority fill them after
		/// InitializeComponent has created the controls.
		/// </summary>
		public Button[] Btn_Cmd = new Button[6];
		public VbxTextBox[] Text1 = new VbxTextBox[8];
		/// <summary>
		/// Index 1 is High, 2 Normal and 3 Low; EmailDocuments copies the checked index straight
		/// into EmailPriority.
		/// </summary>
		public RadioButton[] optPriority = new RadioButton[4];
		private Panel pnlOptions;
		private Panel pnlSaveAsAttachment;
		private ColumnHeader sentDate;
		private ColumnHeader sentFrom;
		private ColumnHeader sentTo;
		public MenuStrip MainMenu1;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Exit;
		public ToolStripMenuItem Mnu_Options;
		private ToolStripMenuItem Mnu_EditSelectedLine;
		private ToolStripMenuItem Mnu_EditRecipients;
		private ToolStripMenuItem Mnu_EditDetail;
		private ToolStripMenuItem Mnu_EditAttachments;
		public ToolStripMenuItem Mnu_Help;
		public ToolStripMenuItem Mnu_Context;
        private ColumnHeader defaultSubject;
        private ColumnHeader defaultMessage;
        private ColumnHeader defaultFileName;
        private Button btnSelectAllEmail;
        public Button btnClearAll;
        private Button _Btn_Cmd_5;
        private Label lblEmailOptions;
        private ColumnHeader printDate;
        private Button _Btn_Cmd_3;
        private Button _Btn_Cmd_4;
        public Label label8;
        internal MBPrinterCombo PrinterList;
        public Button btnRefresh;
        public Button cmdDrillDown;
        private ColumnHeader billingDate;
        private ColumnHeader applicationNumber;
        private ColumnHeader clientName;
        private ColumnHeader referenceRecord;
        private ColumnHeader additionalAttachments;
        private ColumnHeader attachmentRecords;
        private ColumnHeader phaseName;
        private ColumnHeader phaseRecord;
        /// <summary>
        /// Each value is both the sub-item index and the column index of a field in
        /// lstEmailRecipients. Numbering starts at 1 because index 0 is the item's own Text, the
        /// job name. The order must match the Columns.AddRange order in InitializeComponent and the
        /// SubItems.Add order in Load and btnRefresh_Click, or every lookup reads the wrong cell.
        /// </summary>
        private enum SubItems
        {
            PhaseName = 1,
            ClientName,
            ApplicationNumber,
            BillingDate,
            CurrentPaymentDue,
            EmailTo,
            EmailCC,
            EmailBCC,
            EmailSubject,
            EmailMessage,
            /// <summary>
            /// Holds the resolved file name for the emailed report; MissingEmailRequiredFields
            /// rejects a row where this is empty.
            /// </summary>
            ReportAttachmentName,
            /// <summary>
            /// Shows only a count of extra attachments; the record numbers themselves live in
            /// AttachmentRecords.
            /// </summary>
            AdditionalAttachments,
            PrintDate,
            EmailSentDate,
            SentFrom,
            SentTo,
            /// <summary>
            /// From here down the columns have zero width, so these cells act as per-row storage
            /// rather than visible data.
            /// </summary>
            ReferenceRecord,
            /// <summary>
            /// Tab-separated attachment record numbers, for example "12\t40" for two attachments,
            /// written by EditAttachments and parsed by EmailDocuments and GetExistingItem.
            /// </summary>
            AttachmentRecords,
            JobRecord,
            PhaseRecord,
            /// <summary>
            /// Zero when the document has no client; Load and btnRefresh_Click then fall back to
            /// the job's email table.
            /// </summary>
            ClientRecord,
            EmailDefault,
            /// <summary>
            /// The three Default columns keep the unexpanded templates with their
            /// &lt;&lt;table.field&gt;&gt; tokens, so a row can be re-expanded after edits or a
            /// refresh.
            /// </summary>
            DefaultSubject,
            DefaultMessage,
            DefaultFileName
        }
        #endregion

        #region Properties
        /// <summary>
        /// Captured at the start of Load, before anything else changes the caption, so the Shown
        /// handler builds the dynamic title from the plain caption.
        /// </summary>
        private string formBasicCaption = string.Empty;
        #endregion
        #region Methods

        /// <summary>
        /// Rebuilt from the checked rows at the start of each email or save-as-attachment pass; the
        /// clear at the start of a pass keeps an earlier pass from leaking into the next.
        /// </summary>
        private List<SelectedProgressBillingDocumentData> SelectedProgressBillingDocuments = new List<SelectedProgressBillingDocumentData>();
        /// <summary>
        /// Supplied by the caller before the form loads and replaced by btnRefresh_Click only when
        /// a requery returns rows; EmailDocuments also searches it for a job's client name.
        /// </summary>
        public List<ProgressBillingDocumentData> AvailableProgressBillingDocumentsData = new List<ProgressBillingDocumentData>();
        private ListViewColumnSorter listViewColumnSorter;
        public String OwnerTableName = String.Empty;
        public String ParentTableName = string.Empty;
        /// <summary>
        /// Overwritten in Load by Get_Connection_Info from the current user's settings, and again
        /// whenever the Email Settings dialog changes it.
        /// </summary>
        public ZalriRix.ReportManager.EmailHandler.EmailMethod EmailMethod;
        /// <summary>
        /// The report query as it stood at load time; each email, print or preview pass replaces
        /// RptSql with a single-document query and then puts this text back.
        /// </summary>
        private String OriginalQuery = string.Empty;
        /// <summary>
        /// Table prefixes that tokens may name, filled in Load. Each is six letters long, which the
        /// fixed offset of 9 used to find the field name relies on.
        /// </summary>
        private List<String> messageTables = new List<string>();
        public String[] ReportDocumentLines = new string[0];
        /// <summary>
        /// Default templates chosen in Load, reused by btnRefresh_Click when it rebuilds the rows.
        /// </summary>
        private String thisDefaultSubject = string.Empty;
        private String thisDefaultMessage = string.Empty;
        private String thisDefaultReportName = string.Empty;
        /// <summary>
        /// When true, ConfigureEmailOptionsPanel leaves the panel layout alone whatever the email
        /// method.
        /// </summary>
        public Boolean IsEmailingWithOutlook = false;
        /// <summary>
        /// True for the whole of Load, so the PrinterList change handler and LockDownForBadPrinter
        /// do nothing while the printer list is being filled.
        /// </summary>
        private Boolean isLoading = false;
        /// <summary>
        /// Set by LockDownForBadPrinter, so lstEmailRecipients_ItemChecked keeps the three
        /// print-related buttons disabled even after rows are ticked.
        /// </summary>
        private Boolean isLockedDownForBadPrinter = false;

        /// <summary>
        /// Nothing in this form assigns it. It must be set before the user emails, prints,
        /// previews, refreshes or changes printer, because those paths read its
        /// DocumentSettingForEmail, its _isEmailOrFax flag or its document query.
        /// </summary>
        public ReportInitializer reportIntializer;

        /// <summary>
        /// When no default instance exists yet, the form registers itself if DefInstance is
        /// building it or if its own type declares the assembly entry point. A failure in that
        /// reflection check is only logged.
        /// </summary>
        public EmailProgressBillingDocuments() : base()
        {
            if (m_vb6FormDefInstance is null)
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
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.Exception(exc,"","");
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // The arrays must be filled after InitializeComponent, since they point at controls it
            // creates.
            InitializeBtn_Cmd();
            InitializeoptPriority();
        }

        /// <summary>
        /// Disposes the designer component container, which owns the tooltip and list view, before
        /// the base form cleans up.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components is not null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        //Required by the Windows Form Designer

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Cmd_1 = new System.Windows.Forms.Button();
			this._Btn_Cmd_2 = new System.Windows.Forms.Button();
			this._Btn_Cmd_4 = new System.Windows.Forms.Button();
			this._Btn_Cmd_3 = new System.Windows.Forms.Button();
			this._Btn_Cmd_5 = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlRecipients = new System.Windows.Forms.Panel();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.cmdDrillDown = new System.Windows.Forms.Button();
			this.btnClearAll = new System.Windows.Forms.Button();
			this.btnSelectAllEmail = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.Button();
			this.lstEmailRecipients = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
			this.jobName = new System.Windows.Forms.ColumnHeader();
			this.phaseName = new System.Windows.Forms.ColumnHeader();
			this.clientName = new System.Windows.Forms.ColumnHeader();
			this.applicationNumber = new System.Windows.Forms.ColumnHeader();
			this.billingDate = new System.Windows.Forms.ColumnHeader();
			this.amount = new System.Windows.Forms.ColumnHeader();
			this.emailTo = new System.Windows.Forms.ColumnHeader();
			this.emailCC = new System.Windows.Forms.ColumnHeader();
			this.emailBCC = new System.Windows.Forms.ColumnHeader();
			this.emailSubject = new System.Windows.Forms.ColumnHeader();
			this.emailMessage = new System.Windows.Forms.ColumnHeader();
			this.reportAttachmentName = new System.Windows.Forms.ColumnHeader();
			this.additionalAttachments = new System.Windows.Forms.ColumnHeader();
			this.printDate = new System.Windows.Forms.ColumnHeader();
			this.sentDate = new System.Windows.Forms.ColumnHeader();
			this.sentFrom = new System.Windows.Forms.ColumnHeader();
			this.sentTo = new System.Windows.Forms.ColumnHeader();
			this.referenceRecord = new System.Windows.Forms.ColumnHeader();
			this.attachmentRecords = new System.Windows.Forms.ColumnHeader();
			this.jobRecord = new System.Windows.Forms.ColumnHeader();
			this.phaseRecord = new System.Windows.Forms.ColumnHeader();
			this.clientRecord = new System.Windows.Forms.ColumnHeader();
			this.emailDefault = new System.Windows.Forms.ColumnHeader();
			this.defaultSubject = new System.Windows.Forms.ColumnHeader();
			this.defaultMessage = new System.Windows.Forms.ColumnHeader();
			this.defaultFileName = new System.Windows.Forms.ColumnHeader();
			this.pnl_EmailOptions = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cmd_ChangeEmail = new System.Windows.Forms.Button();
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
			this.chk_SaveAsAttachment = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSelectedLine = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditRecipients = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditDetail = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditAttachments = new System.Windows.Forms.ToolStripMenuItem();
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
			// _Btn_Cmd_1
			// 
			this._Btn_Cmd_1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_1.Location = new System.Drawing.Point(722, 2);
			this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
			this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_1.Size = new System.Drawing.Size(80, 25);
			this._Btn_Cmd_1.TabIndex = 4;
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
			this._Btn_Cmd_2.Location = new System.Drawing.Point(639, 2);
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
			this._Btn_Cmd_4.Location = new System.Drawing.Point(291, 2);
			this._Btn_Cmd_4.Name = "_Btn_Cmd_4";
			this._Btn_Cmd_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_4.Size = new System.Drawing.Size(208, 25);
			this._Btn_Cmd_4.TabIndex = 1;
			this._Btn_Cmd_4.Text = "Email and Print Non-Email Only";
			this.ToolTip1.SetToolTip(this._Btn_Cmd_4, "Email this report to selected recipients with an Email To address and print those" +
        " without");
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
			this._Btn_Cmd_3.Location = new System.Drawing.Point(503, 2);
			this._Btn_Cmd_3.Name = "_Btn_Cmd_3";
			this._Btn_Cmd_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_3.Size = new System.Drawing.Size(132, 25);
			this._Btn_Cmd_3.TabIndex = 2;
			this._Btn_Cmd_3.Text = "Email and Print All ";
			this.ToolTip1.SetToolTip(this._Btn_Cmd_3, "Email this report to selected recipients with an Email To address and print all s" +
        "elected");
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
			this._Btn_Cmd_5.Location = new System.Drawing.Point(208, 2);
			this._Btn_Cmd_5.Name = "_Btn_Cmd_5";
			this._Btn_Cmd_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_5.Size = new System.Drawing.Size(80, 25);
			this._Btn_Cmd_5.TabIndex = 0;
			this._Btn_Cmd_5.Text = "Print";
			this.ToolTip1.SetToolTip(this._Btn_Cmd_5, "Send report to the selected printer");
			this._Btn_Cmd_5.UseVisualStyleBackColor = true;
			this._Btn_Cmd_5.Click += new System.EventHandler(this.Btn_Cmd_Click);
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
			this.panel1.Size = new System.Drawing.Size(816, 40);
			this.panel1.TabIndex = 3;
			// 
			// pnlRecipients
			// 
			this.pnlRecipients.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.pnlRecipients.Controls.Add(this.btnRefresh);
			this.pnlRecipients.Controls.Add(this.cmdDrillDown);
			this.pnlRecipients.Controls.Add(this.btnClearAll);
			this.pnlRecipients.Controls.Add(this.btnSelectAllEmail);
			this.pnlRecipients.Controls.Add(this.btnPreview);
			this.pnlRecipients.Controls.Add(this.lstEmailRecipients);
			this.pnlRecipients.Location = new System.Drawing.Point(0, 31);
			this.pnlRecipients.Name = "pnlRecipients";
			this.pnlRecipients.Size = new System.Drawing.Size(815, 205);
			this.pnlRecipients.TabIndex = 0;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
			this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRefresh.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Refresh_Blue;
			this.btnRefresh.Location = new System.Drawing.Point(552, 10);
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
			this.cmdDrillDown.Location = new System.Drawing.Point(593, 10);
			this.cmdDrillDown.Name = "cmdDrillDown";
			this.cmdDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdDrillDown.Size = new System.Drawing.Size(90, 25);
			this.cmdDrillDown.TabIndex = 4;
			this.cmdDrillDown.Text = "Drill Down";
			this.ToolTip1.SetToolTip(this.cmdDrillDown, "Display client/job");
			this.cmdDrillDown.UseVisualStyleBackColor = true;
			this.cmdDrillDown.Click += new System.EventHandler(this.cmdDrillDown_Click);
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
			// btnPreview
			// 
			this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnPreview.BackColor = System.Drawing.SystemColors.Control;
			this.btnPreview.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnPreview.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPreview.Location = new System.Drawing.Point(687, 10);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnPreview.Size = new System.Drawing.Size(114, 25);
			this.btnPreview.TabIndex = 5;
			this.btnPreview.Text = "Preview Report";
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// lstEmailRecipients
			// 
			this.lstEmailRecipients.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.lstEmailRecipients.CheckBoxes = true;
            this.lstEmailRecipients.Columns.AddRange(new ColumnHeader[] {
            this.jobName,
            this.phaseName,
            this.clientName,
            this.applicationNumber,
            this.billingDate,
            this.amount,
            this.emailTo,
            this.emailCC,
            this.emailBCC,
            this.emailSubject,
            this.emailMessage,
            this.reportAttachmentName,
            this.additionalAttachments,
            this.printDate,
            this.sentDate,
            this.sentFrom,
            this.sentTo,
            this.referenceRecord,
            this.attachmentRecords,
            this.jobRecord,
            this.phaseRecord,
            this.clientRecord,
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
			this.lstEmailRecipients.Size = new System.Drawing.Size(786, 157);
			this.lstEmailRecipients.TabIndex = 0;
			this.lstEmailRecipients.UseCompatibleStateImageBehavior = false;
			this.lstEmailRecipients.View = System.Windows.Forms.View.Details;
			this.lstEmailRecipients.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstEmailRecipients_ColumnClick);
			this.lstEmailRecipients.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstEmailRecipients_ItemChecked);
			this.lstEmailRecipients.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstEmailRecipients_MouseUp);
			// 
			// jobName
			// 
			this.jobName.Text = "Job";
			this.jobName.Width = 125;
			// 
			// phaseName
			// 
			this.phaseName.Text = "Phase";
			this.phaseName.Width = 100;
			// 
			// clientName
			// 
			this.clientName.Text = "Client";
			this.clientName.Width = 125;
			// 
			// applicationNumber
			// 
			this.applicationNumber.Text = "Application#";
			this.applicationNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.applicationNumber.Width = 85;
			// 
			// billingDate
			// 
			this.billingDate.Text = "Billing Date";
			this.billingDate.Width = 80;
			// 
			// amount
			// 
			this.amount.Text = "Current Payment Due";
			this.amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.amount.Width = 130;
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
			// additionalAttachments
			// 
			this.additionalAttachments.DisplayIndex = 24;
			this.additionalAttachments.Text = "More Attachments";
			this.additionalAttachments.Width = 125;
			// 
			// printDate
			// 
			this.printDate.DisplayIndex = 12;
			this.printDate.Text = "Last Printed Date";
			this.printDate.Width = 125;
			// 
			// sentDate
			// 
			this.sentDate.DisplayIndex = 13;
			this.sentDate.Text = "Last Emailed Date";
			this.sentDate.Width = 125;
			// 
			// sentFrom
			// 
			this.sentFrom.DisplayIndex = 14;
			this.sentFrom.Text = "Sent From";
			this.sentFrom.Width = 100;
			// 
			// sentTo
			// 
			this.sentTo.DisplayIndex = 15;
			this.sentTo.Text = "Sent To";
			this.sentTo.Width = 100;
			// 
			// referenceRecord
			// 
			this.referenceRecord.DisplayIndex = 16;
			this.referenceRecord.Text = "Reference Record";
			this.referenceRecord.Width = 0;
			// 
			// attachmentRecords
			// 
			this.attachmentRecords.DisplayIndex = 17;
			this.attachmentRecords.Text = "Attachment Records";
			this.attachmentRecords.Width = 0;
			// 
			// jobRecord
			// 
			this.jobRecord.DisplayIndex = 18;
			this.jobRecord.Text = "Job";
			this.jobRecord.Width = 0;
			// 
			// phaseRecord
			// 
			this.phaseRecord.DisplayIndex = 25;
			this.phaseRecord.Text = "Phase";
			this.phaseRecord.Width = 0;
			// 
			// clientRecord
			// 
			this.clientRecord.DisplayIndex = 19;
			this.clientRecord.Text = "Client";
			this.clientRecord.Width = 0;
			// 
			// emailDefault
			// 
			this.emailDefault.DisplayIndex = 20;
			this.emailDefault.Text = "Email Default";
			this.emailDefault.Width = 0;
			// 
			// defaultSubject
			// 
			this.defaultSubject.DisplayIndex = 21;
			this.defaultSubject.Text = "defaultSubject";
			this.defaultSubject.Width = 0;
			// 
			// defaultMessage
			// 
			this.defaultMessage.DisplayIndex = 22;
			this.defaultMessage.Text = "Deafult Message";
			this.defaultMessage.Width = 0;
			// 
			// defaultFileName
			// 
			this.defaultFileName.DisplayIndex = 23;
			this.defaultFileName.Text = "Default File Name";
			this.defaultFileName.Width = 0;

            // 
            // pnl_EmailOptions
            // 
            this.pnl_EmailOptions.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnl_EmailOptions.Controls.Add(this.panel2);
            this.pnl_EmailOptions.Controls.Add(this.pnlOptions);
            this.pnl_EmailOptions.Location = new System.Drawing.Point(0, 287);
            this.pnl_EmailOptions.Name = "pnl_EmailOptions";
            this.pnl_EmailOptions.Size = new System.Drawing.Size(816, 120);
            this.pnl_EmailOptions.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.panel2.Controls.Add(this.txtEmailAddress);
            this.panel2.Controls.Add(this.cmd_ChangeEmail);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Location = new System.Drawing.Point(367, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(448, 53);
            this.panel2.TabIndex = 0;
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
            this.chk_SendCopy.Text = "Send a BCC to the \'Email from\' address";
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
            this.pnlSaveAsAttachment.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlSaveAsAttachment.Controls.Add(this.label8);
            this.pnlSaveAsAttachment.Controls.Add(this.PrinterList);
            this.pnlSaveAsAttachment.Controls.Add(this.chk_SaveAsAttachment);
            this.pnlSaveAsAttachment.Location = new System.Drawing.Point(0, 238);
            this.pnlSaveAsAttachment.Name = "pnlSaveAsAttachment";
            this.pnlSaveAsAttachment.Size = new System.Drawing.Size(815, 48);
            this.pnlSaveAsAttachment.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label8.Location = new System.Drawing.Point(403, 17);
            this.label8.Name = "label8";
            this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label8.Size = new System.Drawing.Size(60, 15);
            this.label8.TabIndex = 1;
            this.label8.Text = "Printer";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PrinterList
            // 
            this.PrinterList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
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
            this.PrinterList.Location = new System.Drawing.Point(469, 13);
            this.PrinterList.MaximumSize = new System.Drawing.Size(400, 0);
            this.PrinterList.MinimumSize = new System.Drawing.Size(220, 0);
            this.PrinterList.Name = "PrinterList";
            this.PrinterList.Size = new System.Drawing.Size(332, 23);
            this.PrinterList.TabIndex = 2;
            this.PrinterList.Tag = "";
            this.PrinterList.SelectedIndexChanged += new System.EventHandler(this.PrinterList_SelectedIndexChanged);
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
            this.chk_SaveAsAttachment.Size = new System.Drawing.Size(382, 19);
            this.chk_SaveAsAttachment.TabIndex = 0;
            this.chk_SaveAsAttachment.Tag = "";
            this.chk_SaveAsAttachment.Text = "Save sent document as an attachment to the progress billing record";
            this.chk_SaveAsAttachment.UseVisualStyleBackColor = true;
            this.chk_SaveAsAttachment.Click += new System.EventHandler(this.chk_SaveAsAttachment_Click);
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
            this.MainMenu1.Size = new System.Drawing.Size(199, 27);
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
            this.Mnu_EditDetail,
            this.Mnu_EditAttachments});
            this.Mnu_EditSelectedLine.Name = "Mnu_EditSelectedLine";
            this.Mnu_EditSelectedLine.Size = new System.Drawing.Size(169, 22);
            this.Mnu_EditSelectedLine.Text = "&Edit Selected Line ";
            // 
            // Mnu_EditRecipients
            // 
            this.Mnu_EditRecipients.Name = "Mnu_EditRecipients";
            this.Mnu_EditRecipients.ShortcutKeys = (System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control);
            this.Mnu_EditRecipients.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditRecipients.Text = "Edit &Recipients";
            this.Mnu_EditRecipients.Click += new System.EventHandler(this.Mnu_EditRecipients_Click);
            // 
            // Mnu_EditDetail
            // 
            this.Mnu_EditDetail.Name = "Mnu_EditDetail";
            this.Mnu_EditDetail.ShortcutKeys = (System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control);
            this.Mnu_EditDetail.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditDetail.Text = "Edit &Detail";
            this.Mnu_EditDetail.Click += new System.EventHandler(this.Mnu_EditDetail_Click);
            // 
            // Mnu_EditAttachments
            // 
            this.Mnu_EditAttachments.Name = "Mnu_EditAttachments";
            this.Mnu_EditAttachments.ShortcutKeys = (System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control);
            this.Mnu_EditAttachments.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditAttachments.Text = "Edit &Attachments";
            this.Mnu_EditAttachments.Click += new System.EventHandler(this.Mnu_EditAttachments_Click);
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
            // EmailProgressBillingDocuments
            // 
            this.AcceptButton = this._Btn_Cmd_2;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(816, 448);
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
            this.MinimumSize = new System.Drawing.Size(832, 440);
            this.Name = "EmailProgressBillingDocuments";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ND";
            this.Text = "Progress Billing Distribution";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReminderDocument_FormClosed);
            this.Load += new System.EventHandler(this.ProgressBillingDocument_Load);
            this.Shown += new System.EventHandler(this.TimeAndMaterialsDocument_Shown);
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

		/// <summary>
		/// Btn_Cmd_Click finds the pressed button with Array.IndexOf on this array, so each button
		/// must sit at the index its switch case expects: 1 Close, 2 Email, 3 Email and Print All,
		/// 4 Email and Print Non-Email Only, 5 Print.
		/// </summary>
		private void InitializeBtn_Cmd()
		{
			Btn_Cmd[1] = _Btn_Cmd_1;
			Btn_Cmd[2] = _Btn_Cmd_2;
			Btn_Cmd[3] = _Btn_Cmd_3;
			Btn_Cmd[4] = _Btn_Cmd_4;
			Btn_Cmd[5] = _Btn_Cmd_5;
		}



		/// <summary>
		/// EmailDocuments loops i from 1 to 3 over this array, so the slots must line up with the
		/// priority meanings.
		/// </summary>
		private void InitializeoptPriority()
		{
			optPriority[3] = _optPriority_3;
			optPriority[2] = _optPriority_2;
			optPriority[1] = _optPriority_1;
		}

		/// <summary>
		/// Lays out the panels, loads printers and the user's email settings, chooses default
		/// templates, builds one list row per supplied document, fills recipients, then expands the
		/// templates. It assumes AvailableProgressBillingDocumentsData holds at least one document,
		/// because the first row is selected without a check.
		/// </summary>
		private void ProgressBillingDocument_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			formBasicCaption = this.Text;
			isLoading = true;
			int noOfRecs = 0;
			FormManager.Frm_Frm_Lod(ref noOfRecs, "mscfld", this, false);
			// Stacks the panels upward from the bottom button bar: the options panel sits above
			// panel1, the attachment row above that, and the recipients panel stretches to fill
			// the space below the menu.
			pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
			pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;
			pnlRecipients.Top = this.Mnu_File.Height;
			pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;
			// Leaves a margin of 4 pixels, scaled by dpiFactor, under the list, and lines the
			// list's right edge up with the Preview button.
			lstEmailRecipients.Height = pnlRecipients.Height - lstEmailRecipients.Top - (int)(4d * GlobalConstants.dpiFactor);
			lstEmailRecipients.Width = btnPreview.Right - lstEmailRecipients.Left - 1;
			listViewColumnSorter = new ListViewColumnSorter();
			this.lstEmailRecipients.ListViewItemSorter = this.listViewColumnSorter;
			PrinterList.Populate(PrinterSetup.PrinterName);
			// Starts from the printer already chosen on the report printing screen; isLoading
			// keeps this change from rebuilding the report settings.
			PrinterList.Text = ReportPrinting.DefInstance.PrinterList.Text;
			// Saved before any pass can rewrite RptSql, so every later pass can restore it.
			OriginalQuery = ReportManager.GlobalValues.RptSql;
			// Lays the buttons out right to left from Close with a scaled 4-pixel gap. With
			// dpiFactor 1 and Close at 722: Email = 722-80-4 = 638, Email and Print All =
			// 638-132-4 = 502, Non-Email = 502-208-4 = 290, and Print = 290-80-4 = 206.
			Btn_Cmd[2].Left = Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int)(4d * GlobalConstants.dpiFactor);
			Btn_Cmd[3].Left = Btn_Cmd[2].Left - Btn_Cmd[3].Width - (int)(4d * GlobalConstants.dpiFactor);
			Btn_Cmd[4].Left = Btn_Cmd[3].Left - Btn_Cmd[4].Width - (int)(4d * GlobalConstants.dpiFactor);
			Btn_Cmd[5].Left = Btn_Cmd[4].Left - Btn_Cmd[5].Width - (int)(4d * GlobalConstants.dpiFactor);
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Must run before ConfigureEmailOptionsPanel, which decides visibility from the
                // EmailMethod loaded here.
                Get_Connection_Info(connection);
                ConfigureEmailOptionsPanel();
                // Looks for defaults in three places: settings stored for this report file name,
                // then the last progress billing settings, then defaults built from the company
                // name.
                string tableName = "DocumentEmailSettings" + ReportManager.GlobalValues.RptFnm.ToUpper();
                string whereClause = MBString.Str_Pad_Wrd(tableName, 150, false).ToUpper();
                string dtaLin = MiddleMan.GetField(connection, "MscTbl", "DtaLin", whereClause, "dtanme");
                if (dtaLin.Length > 0)
                {
                    // Str_Nxt_Stx takes dtaLin by ref and removes each piece it returns, so the
                    // three calls read the subject, message and file name in that order, split on
                    // CHR165.
                    thisDefaultSubject = Str_Nxt_Stx(ref dtaLin, ReportManager.GlobalValues.CHR165);
                    thisDefaultMessage = Str_Nxt_Stx(ref dtaLin, ReportManager.GlobalValues.CHR165);
                    thisDefaultReportName = Str_Nxt_Stx(ref dtaLin, ReportManager.GlobalValues.CHR165);
                }
                else
                {
                    // This fallback key is used as the where value as it stands, without the
                    // Str_Pad_Wrd padding applied to the report-specific key.
                    tableName = "LastProgressBillingEmailSettings";
                    dtaLin = MiddleMan.GetField(connection, "MscTbl", "DtaLin", tableName, "dtanme");
                    if (dtaLin.Length > 0)
                    {
                        thisDefaultSubject = Str_Nxt_Stx(ref dtaLin, ReportManager.GlobalValues.CHR165);
                        thisDefaultMessage = Str_Nxt_Stx(ref dtaLin, ReportManager.GlobalValues.CHR165);
                        thisDefaultReportName = Str_Nxt_Stx(ref dtaLin, ReportManager.GlobalValues.CHR165);
                    }
                    else
                    {
                        // With a company name X, the subject and the report file name both become
                        // "X Progress Billing".
                        string companyName = MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");
                        thisDefaultSubject = companyName + " Progress Billing";
                        thisDefaultReportName = thisDefaultSubject;
                        thisDefaultMessage = "See attached Progress Billing";

                    }
                }
                // Each template goes into both its visible column and its hidden Default column,
                // so UpdateAll* can expand the visible copy while the raw template stays
                // available.
                foreach (var availableDoc in AvailableProgressBillingDocumentsData)
                {
                    var newItem = new ListViewItem();
                    newItem.Text = availableDoc.JobName;
                    newItem.SubItems.Add(availableDoc.PhaseName);
                    newItem.SubItems.Add(availableDoc.ClientName);
                    newItem.SubItems.Add(availableDoc.ApplicationNumber.ToString());
                    newItem.SubItems.Add(availableDoc.BillingDate);
                    newItem.SubItems.Add(MBString.Str_Fmt_Num(availableDoc.CurrentPaymentDue));
                    newItem.SubItems.Add(availableDoc.Email); // 6
                    newItem.SubItems.Add(""); // 7
                    newItem.SubItems.Add(""); // 8
                    newItem.SubItems.Add(thisDefaultSubject); // 9
                    newItem.SubItems.Add(thisDefaultMessage); // 10
                    newItem.SubItems.Add(thisDefaultReportName); // 11
                    newItem.SubItems.Add(""); // 12
                    newItem.SubItems.Add(availableDoc.PrintDate);
                    newItem.SubItems.Add(availableDoc.EmailDate);
                    newItem.SubItems.Add(availableDoc.EmailFrom);
                    newItem.SubItems.Add(availableDoc.EmailTo);
                    newItem.SubItems.Add(availableDoc.ReferenceRecord.ToString()); // 17
                    newItem.SubItems.Add(""); // 18
                    newItem.SubItems.Add(availableDoc.JobNumber.ToString());
                    newItem.SubItems.Add(availableDoc.PhaseNumber.ToString());
                    newItem.SubItems.Add(availableDoc.ClientNumber.ToString());
                    newItem.SubItems.Add(availableDoc.Email); // Mail to can just be copied over
                    newItem.SubItems.Add(thisDefaultSubject);
                    newItem.SubItems.Add(thisDefaultMessage);
                    newItem.SubItems.Add(thisDefaultReportName);
                    lstEmailRecipients.Items.Add(newItem);
                }
                // Replaces the document's email address with recipients stored for the client, or
                // for the job when the client record is 0; when no row is found the address from
                // the document data stays.
                foreach (ListViewItem listItem in lstEmailRecipients.Items)
                {
                    string emailTable = "clneml";
                    var recordNumber = Str_Num_Val(listItem.SubItems[(int)SubItems.ClientRecord].Text);
                    if (recordNumber == 0)
                    {
                        emailTable = "jobeml";
                        recordNumber = Str_Num_Val(listItem.SubItems[(int)SubItems.JobRecord].Text);
                    }
                    // The three requested fields come back tab-separated, which is why the next
                    // lines peel them off with "\t".
                    var toccbcc = MiddleMan.GetField(connection, emailTable, "sentto,sentcc,sntbcc", recordNumber.ToString(), "recnum");
                    if (toccbcc.Length > 0)
                    {
                        listItem.SubItems[(int)SubItems.EmailTo].Text = Str_Nxt_Stx(ref toccbcc, "\t");
                        listItem.SubItems[(int)SubItems.EmailCC].Text = Str_Nxt_Stx(ref toccbcc, "\t");
                        listItem.SubItems[(int)SubItems.EmailBCC].Text = Str_Nxt_Stx(ref toccbcc, "\t");
                    }
                }
                // Gives the Edit menu, Preview and Drill Down a row to act on as soon as the
                // window opens.
                lstEmailRecipients.Items[0].Selected = true;
                
                // The token tables must be listed before the UpdateAll calls below, which only
                // expand tokens for tables in this list.
                messageTables.Add("aiafrm");
                messageTables.Add("actrec");
                messageTables.Add("reccln");
                UpdateAllSubjects(connection, thisDefaultSubject);
                UpdateAllMessages(connection, thisDefaultMessage);
                UpdateAllFileNames(connection, thisDefaultReportName);
                // The saved default for the attachment checkbox is read back here;
                // chk_SaveAsAttachment_Click writes it as the text of a bool, hence the "TRUE"
                // comparison.
                tableName = "DocumentEmailAttachmentSetting" + ReportManager.GlobalValues.RptFnm.ToUpper();
                whereClause = MBString.Str_Pad_Wrd(tableName, 150, false).ToUpper();
                dtaLin = MiddleMan.GetField(connection, "MscTbl", "DtaLin", whereClause, "dtanme");
                if (dtaLin.Length > 0)
                {
                    chk_SaveAsAttachment.Checked = dtaLin.ToUpper() == "TRUE";
                }
            }
            isLoading = false;
            this.WindowState = FormManager.GetDefaultWindowState(this);
		}

		/// <summary>
		/// Writes the expanded message template into the EmailMessage column of every row,
		/// resolving each token against that row's own record numbers. A non-empty template is also
		/// stored in the hidden DefaultMessage column, so EditDetails and btnRefresh_Click can
		/// re-expand it later.
		/// </summary>
		void UpdateAllMessages(NorveTor.SQL.Connection connection, string defaultMessage)
		{
			foreach (ListViewItem listItem in lstEmailRecipients.Items)
			{
				string tempText = string.Empty;
				if (string.IsNullOrEmpty(defaultMessage))
				{
					tempText = listItem.SubItems[(int)SubItems.DefaultMessage].Text;
				}
				tempText = defaultMessage;
				if (tempText.Contains("<<"))
				{
					// For "Job <<actrec.recnum>>" the token starts at index 4, so the field name
					// is read from 4+9 = 13 for 6 characters, giving "recnum". The value is looked
					// up in actrec by the row's JobRecord, and the whole "<<actrec.recnum>>" is
					// replaced.
					foreach (var messageTable in messageTables)
					{
						// Each pass resolves one field name, and Replace removes every identical
						// copy of it. Breaking when nothing changed stops a malformed token, such
						// as one missing its closing ">>", from looping forever.
						while (tempText.Contains("<<" + messageTable))
						{
							// Requires 15 characters after the token start, that is "<<", six
							// table letters, ".", a six-letter field and at least the first ">"; a
							// shorter tail is left as typed.
							if (tempText.Length > tempText.IndexOf("<<" + messageTable) + 15)
							{
								var fieldName = tempText.Substring(tempText.IndexOf("<<" + messageTable) + 9, Math.Min(tempText.Length, 6));
								string value = string.Empty;
								// The table decides which hidden record number is used: aiafrm
								// uses the document's ReferenceRecord, actrec the JobRecord and
								// reccln the ClientRecord.
								switch(messageTable)
								{
									case "aiafrm":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
										break;
									case "actrec":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									case "reccln":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;
									default:
										value = string.Empty;
										break;
								}
								string replacedText = tempText.Replace("<<" + messageTable + "." + fieldName + ">>", value);
								if (replacedText == tempText)
								{
									break;
								}
								tempText = replacedText;
							}
							else
							{
								break;
							}
						}
					} 
				}
				listItem.SubItems[(int)SubItems.EmailMessage].Text = tempText;
				if (!string.IsNullOrEmpty(defaultMessage))
				{
					listItem.SubItems[(int)SubItems.DefaultMessage].Text = defaultMessage;
				}
			}
		}

		/// <summary>
		/// Same token expansion as UpdateAllMessages, applied to the subject. The subject is
		/// written to EmailSubject, and a non-empty template is kept in DefaultSubject.
		/// </summary>
		void UpdateAllSubjects(NorveTor.SQL.Connection connection, string defaultSubject)
		{
			foreach (ListViewItem listItem in lstEmailRecipients.Items)
			{
				string tempText = defaultSubject;
				if (string.IsNullOrEmpty(defaultSubject))
				{
					tempText = listItem.SubItems[(int)SubItems.DefaultSubject].Text;
				}
				tempText = defaultSubject;
				if (tempText.Contains("<<"))
				{
					foreach (var messageTable in messageTables)
					{
						while (tempText.Contains("<<" + messageTable))
						{
							// Taking the snapshot before the length check means a token too close
							// to the end also leaves the text unchanged and ends the loop.
							string previousTempText = tempText;
							if (tempText.Length > tempText.IndexOf("<<" + messageTable) + 15)
							{
								var fieldName = tempText.Substring(tempText.IndexOf("<<" + messageTable) + 9, Math.Min(tempText.Length, 6));
								string value = string.Empty;
								switch (messageTable)
								{
									case "aiafrm":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
										break;
									case "actrec":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									case "reccln":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;
									default:
										value = "";
										break;
								}
								tempText = tempText.Replace("<<" + messageTable + "." + fieldName + ">>", value);
							}
							if (tempText == previousTempText)
							{
								break;
							}
						}
					}
				}
				listItem.SubItems[(int)SubItems.EmailSubject].Text = tempText;
				if (!string.IsNullOrEmpty(defaultSubject))
				{
					listItem.SubItems[(int)SubItems.DefaultSubject].Text = defaultSubject;
				}
			}
		}

		/// <summary>
		/// Expands the report file name template into ReportAttachmentName for every row. An empty
		/// template falls back to the row's own stored DefaultFileName, and only a non-empty
		/// template overwrites that stored value.
		/// </summary>
		void UpdateAllFileNames(NorveTor.SQL.Connection connection, string defaultAttachementFileName)
		{
			foreach (ListViewItem listItem in lstEmailRecipients.Items)
			{
				string tempText = defaultAttachementFileName;
				if (string.IsNullOrEmpty(defaultAttachementFileName))
				{
					tempText = listItem.SubItems[(int)SubItems.DefaultFileName].Text;
				}
				else
				{
					tempText = defaultAttachementFileName;
				}
				if (tempText.Contains("<<"))
				{
					foreach (var messageTable in messageTables)
					{
						while (tempText.Contains("<<" + messageTable))
						{
							string previousTempText = tempText;
							if (tempText.Length > tempText.IndexOf("<<" + messageTable) + 15)
							{
								var fieldName = tempText.Substring(tempText.IndexOf("<<" + messageTable) + 9, Math.Min(tempText.Length, 6));
								string value = string.Empty;
								switch (messageTable)
								{
									case "aiafrm":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
										break;
									case "actrec":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									case "reccln":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(listItem.SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;
									default:
										value = "";
										break;
								}
								tempText = tempText.Replace("<<" + messageTable + "." + fieldName + ">>", value);
							}
							if (tempText == previousTempText)
							{
								break;
							}
						}
					}
				}
				listItem.SubItems[(int)SubItems.ReportAttachmentName].Text = tempText;
				if (!string.IsNullOrEmpty(defaultAttachementFileName))
				{
					listItem.SubItems[(int)SubItems.DefaultFileName].Text = defaultAttachementFileName;

				}
			}
		}

		/// <summary>
		/// Dispatches all five bottom buttons by their index in Btn_Cmd. The email paths validate
		/// settings and fields first, and the combined buttons email before they print.
		/// </summary>
		private void Btn_Cmd_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Restores the load-time query first, so the split below works on the unfiltered query
			// even if an earlier pass or preview left a single-document filter in RptSql.
			ReportManager.GlobalValues.RptSql = OriginalQuery;
			string wrkOwn = string.Empty;
			string childHistoryTable;
			// aiafrm is the table whose recnum filters each document query, and jobdoc receives
			// the send and print history rows.
			wrkOwn = "aiafrm";
			childHistoryTable = "jobdoc";
			string queryFields = string.Empty;
			string queryTables = string.Empty;
			string whereClause = string.Empty;
			string orderBy = string.Empty;
			int index = Array.IndexOf(Btn_Cmd, eventSender);
			// Close needs no query parts, so only the other buttons split the query.
			if (index != 1)
			{
				JobSecurity.GetSQLParts(ReportManager.GlobalValues.RptSql, out queryFields, out queryTables, out whereClause, out orderBy);
			}
			switch (index)
			{
				case 1:
					Close();
					break;
				case 2:
					{
						if (IsInvalidEmailSettings())
						{
							return;
						}

						// Email only: every checked row must have an Email To address as well as a
						// subject and file name.
						if (MissingEmailRequiredFields(true))
						{
							return;
						}
						EmailDocuments(wrkOwn, whereClause, queryFields, queryTables, orderBy, childHistoryTable);
						break;
					}
				case 3:
					{
						if (IsInvalidEmailSettings())
						{
							return;
						}

						// For the combined buttons, rows without Email To are simply printed, so
						// only rows that have an address are checked.
						if (MissingEmailRequiredFields(false))
						{
							return;
						}
						EmailDocuments(wrkOwn, whereClause, queryFields, queryTables, orderBy, childHistoryTable);
						// Prints every checked row, including those just emailed.
						DoPrintingProcess(false,false, wrkOwn, whereClause, queryFields, queryTables, orderBy, childHistoryTable);
						break;
					}
				case 4:
					{
						if (IsInvalidEmailSettings())
						{
							return;
						}

						if (MissingEmailRequiredFields(false))
						{
							return;
						}
						EmailDocuments(wrkOwn, whereClause, queryFields, queryTables, orderBy, childHistoryTable);
						// Prints only the checked rows that have no Email To address.
						DoPrintingProcess(false, true, wrkOwn, whereClause, queryFields, queryTables, orderBy, childHistoryTable);
						break;
					}
				case 5:
					{
						DoPrintingProcess(true, false, wrkOwn, whereClause, queryFields, queryTables, orderBy, childHistoryTable);
						break;
					}
			}

		}

        /// <summary>
        /// Runs once the window is shown and sized, so the title can be fitted to the final width
        /// and font.
        /// </summary>
        private void TimeAndMaterialsDocument_Shown(object? sender, EventArgs? e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// Returns true when the user's email method reports invalid settings. Before returning it
        /// tells the user and opens the Email Settings dialog through cmd_ChangeEmail, so they can
        /// fix the problem straight away.
        /// </summary>
        private bool IsInvalidEmailSettings()
		{
			string invalidReason = string.Empty;
			EmailHandler.IsValidResult isValidResult;
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				isValidResult = EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, EmailMethod);
			}
			if (isValidResult == EmailHandler.IsValidResult.InvalidSettings)
			{
				invalidReason = "Your email settings are either missing or are not valid.";
			}
			if (invalidReason.Length > 0)
			{
				MBMessageBox.mbMsgBox("Unable to send email. " + invalidReason);
				cmd_ChangeEmail.PerformClick();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks the checked rows in list order and stops at the first one missing a required
		/// field, naming that row's job in the message. Returns false when nothing is checked.
		/// </summary>
		private bool MissingEmailRequiredFields(bool isEmailOnly)
		{
			foreach (ListViewItem listItem in lstEmailRecipients.CheckedItems)
			{
				bool emailValue = false;
				bool subjectValue = false;
				bool attachmentValue = false;
				bool shouldCheck = false;

				if (isEmailOnly)
				{
					shouldCheck = true;
					if (listItem.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
					{
						emailValue = true;
					}
				}
				else
				{
					if (listItem.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
					{
						shouldCheck = true;
					}
				}
				if (shouldCheck)
				{
					if (listItem.SubItems[(int)SubItems.EmailSubject].Text.Length == 0)
					{
						subjectValue = true;
					}
					if (listItem.SubItems[(int)SubItems.ReportAttachmentName].Text.Length == 0)
					{
						attachmentValue = true;
					}
				}
				if (emailValue || subjectValue || attachmentValue)
				{
					string fieldNames = string.Empty;
					string middleString = string.Empty;
					if (emailValue)
					{
						fieldNames = " Email To";
						middleString = " and";
					}

					// With all three fields missing the list reads " Email To, Email Subject and
					// Report Attachement Name"; with only Email To and the file name missing it
					// reads " Email To and Report Attachement Name".
					if (subjectValue)
					{
						if (emailValue && attachmentValue)
						{
							middleString = ",";
						}
						fieldNames = fieldNames + middleString + " Email Subject";
						middleString = " and";
					}
					if (attachmentValue)
					{
						fieldNames = fieldNames + middleString + " Report Attachement Name";
					}

					MBMessageBox.mbMsgBox("Unable to email to " + listItem.Text + ". Missing required" + fieldNames + ".");
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Email Documents
		/// </summary>
		private void EmailDocuments(string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
		{
			// Builds one SelectedProgressBillingDocumentData per checked row that has an Email To
			// address, then produces each report as a PDF through the export printer and hands it
			// to DocumentEmailer. A history row is added for each send, and the row's sent columns
			// are updated.
			ReportManager.GlobalValues.IsEmailOutput = true;
			reportIntializer._isEmailOrFax = true;
			// Controls stay disabled for the whole send; ResetReport re-enables them, as does the
			// branch for a missing PDF printer.
			EnableControls(false);
			SelectedProgressBillingDocuments.Clear();
			foreach (ListViewItem listItem in lstEmailRecipients.CheckedItems)
			{
				if (listItem.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
				{
					SelectedProgressBillingDocumentData docData = new SelectedProgressBillingDocumentData();
					docData.ReferenceRecord = Str_Num_Val(listItem.SubItems[(int)SubItems.ReferenceRecord].Text);
					docData.JobNumber = Str_Num_Val(listItem.SubItems[(int)SubItems.JobRecord].Text);
					docData.PhaseNumber = Str_Num_Val(listItem.SubItems[(int)SubItems.PhaseRecord].Text);
					docData.ClientNumber = Str_Num_Val(listItem.SubItems[(int)SubItems.ClientRecord].Text);
					docData.AppicationNumber = (int)Str_Num_Val(listItem.SubItems[(int)SubItems.ApplicationNumber].Text);
					docData.PrintDate = listItem.SubItems[(int)SubItems.PrintDate].Text;
					docData.EmailSentDate = listItem.SubItems[(int)SubItems.EmailSentDate].Text;
					docData.EmailTo = listItem.SubItems[(int)SubItems.EmailTo].Text;
					docData.EmailCC = listItem.SubItems[(int)SubItems.EmailCC].Text;
					docData.EmailBCC = listItem.SubItems[(int)SubItems.EmailBCC].Text;
					docData.EmailSubject = listItem.SubItems[(int)SubItems.EmailSubject].Text;
					docData.EmailMessage = listItem.SubItems[(int)SubItems.EmailMessage].Text;
					// The From address is added as an extra BCC: a BCC of "B" with From "F"
					// becomes "B; F", and an empty BCC becomes just "F".
					if (chk_SendCopy.Checked)
					{
						if (docData.EmailBCC.Length > 0)
						{
							docData.EmailBCC = docData.EmailBCC + "; " + txtEmailAddress.Text;
						}
						else
						{
							docData.EmailBCC = docData.EmailBCC + txtEmailAddress.Text;
						}
					}
					docData.ReportName = listItem.SubItems[(int)SubItems.ReportAttachmentName].Text;
					List<decimal> attachmentRecordNumbers = new List<decimal>();
					string attachmentRecords = listItem.SubItems[(int)SubItems.AttachmentRecords].Text;
					if (attachmentRecords.Length > 0)
					{
						// Str_Nxt_Stx consumes the tab-separated list, so the loop ends once every
						// record number has been read.
						while (attachmentRecords.Length > 0)
						{
							attachmentRecordNumbers.Add(Str_Num_Val(Str_Nxt_Stx(ref attachmentRecords, "\t")));
						}
					}
					docData.AttachmentRecordNumbers = attachmentRecordNumbers;
					docData.ParentRecord = docData.JobNumber;
					SelectedProgressBillingDocuments.Add(docData);
				}
			}
			// These options apply to every document in this pass, so they are set once on the
			// shared settings object rather than per document.
			reportIntializer.DocumentSettingForEmail.SendReadReceipt = chk_Receipt.Checked;
			
			reportIntializer.DocumentSettingForEmail.ParentTable = ParentTableName;
			reportIntializer.DocumentSettingForEmail.OwnerTable = OwnerTableName;
			reportIntializer.DocumentSettingForEmail.SaveReportAsAttachment = chk_SaveAsAttachment.Checked;
			for (int i = 1; i <= 3; i++)
			{
				if (optPriority[i].Checked)
				{
					reportIntializer.DocumentSettingForEmail.EmailPriority = i;
				}
			}
			
			// When no checked row has an address there is nothing to send, and the report state is
			// left as it is.
			if (SelectedProgressBillingDocuments != null && SelectedProgressBillingDocuments.Count > 0)
			{
				// Email attachments are produced through the PDF export printer, so the pass stops
				// before sending anything if that printer is missing.
				if (PrinterSetup.IsPDFPrinterAvailable())
				{
					PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
					PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
					reportIntializer._isEmailOrFax = true;
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
					EnableControls(true);
					return;
				}
				foreach (SelectedProgressBillingDocumentData docData in SelectedProgressBillingDocuments)
				{

					// The report file is reset for each document, so each email carries only that
					// document's output.
					ReportUtilities.ResetReportFile();
					string wrkWhrI2 = whereClause;
					if (wrkWhrI2.Length > 0)
					{
						wrkWhrI2 = wrkWhrI2 + " And ";
					}
					decimal jobRecord = 0;
					jobRecord = docData.JobNumber;

					// With an original where clause W and reference 123, the filter becomes "W And
					// aiafrm.recnum = 123"; with no where clause it is just " aiafrm.recnum =
					// 123".
					wrkWhrI2 = wrkWhrI2 + " " + table + ".recnum = " + docData.ReferenceRecord;
					ReportManager.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
					ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + wrkWhrI2;
					if (orderBy.Length > 0)
					{
						ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + orderBy;
					}
					ReportManager.StandardReports.Rpt00020000(ReportDocumentLines);

					// Greets by client name when the job has one, otherwise by job name.
					string clientName = AvailableProgressBillingDocumentsData.Where(x => x.JobNumber == docData.JobNumber).Select(x => x.ClientName).FirstOrDefault();
					if (clientName == null || clientName.Length == 0)
					{
						clientName = AvailableProgressBillingDocumentsData.Where(x => x.JobNumber == docData.JobNumber).Select(x => x.JobName).FirstOrDefault();
					}
					// A failed send stops the whole pass, so later documents are neither sent nor
					// recorded.
					if (!DocumentEmailer.SentProgressBillingDocument(docData, clientName, jobRecord, reportIntializer.DocumentSettingForEmail))
					{
						ResetReport();
						return;
					}
					try
					{
						using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
                            // The history row links to the job through its _idnum. It records the
                            // phase, application number, today's date and the addresses actually
                            // used, including the extended BCC. Errors here are only logged, so
                            // sending continues.
                            string parentID = MiddleMan.GetField(connection, "actrec", "_idnum", docData.JobNumber.ToString(), "recnum");
							using (var transaction = connection.BeginTransaction())
							{
								List<RecordDataInfo> recList = new List<RecordDataInfo>();
								recList.Add(new RecordDataInfo("_idref", parentID));
								recList.Add(new RecordDataInfo("recnum", docData.JobNumber.ToString()));
								recList.Add(new RecordDataInfo("phsnum", docData.PhaseNumber.ToString()));
								recList.Add(new RecordDataInfo("invapp", docData.AppicationNumber.ToString()));
								recList.Add(new RecordDataInfo("doctyp", "5"));
								recList.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
								recList.Add(new RecordDataInfo("method", "1"));
								recList.Add(new RecordDataInfo("sntfrm", txtEmailAddress.Text));
								recList.Add(new RecordDataInfo("sentto", docData.EmailTo));
								recList.Add(new RecordDataInfo("sentcc", docData.EmailCC));
								recList.Add(new RecordDataInfo("sntbcc", docData.EmailBCC));

								MiddleMan.AddNewChildRecord(transaction, childHistoryTable, recList);
								transaction.Commit();
							}
						}
						// Only the first row whose job record matches is updated with the sent
						// date and addresses.
						for (int i = 0; i < lstEmailRecipients.Items.Count; i++)
						{
							if (Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.JobRecord].Text) == docData.JobNumber)
							{
								lstEmailRecipients.Items[i].SubItems[(int)SubItems.EmailSentDate].Text = MBDate.CurDte();
								lstEmailRecipients.Items[i].SubItems[(int)SubItems.SentTo].Text = docData.EmailTo;
								lstEmailRecipients.Items[i].SubItems[(int)SubItems.SentFrom].Text = txtEmailAddress.Text;
								break;
							}
						}
					}
					catch (Exception exc)
					{
						Log.Exception(exc,"","");
					}
					// A red stop light set during report generation ends the pass after the
					// current document.
					if (PrintingStopLight.IsRed)
					{
						break;
					}
				}
				ResetReport();
			}
		}

		/// <summary>
		/// Undoes the per-document state: clears the stop light and the report file, restores the
		/// original query, turns off email mode and re-enables the controls.
		/// </summary>
		void ResetReport()
		{
			PrintingStopLight.IsRed = false;
			ReportUtilities.ResetReportFile();
			ReportManager.GlobalValues.RptSql = OriginalQuery;
			reportIntializer._isEmailOrFax = false;
			EnableControls(true);
		}

		/// <summary>
		/// Passes the current method to the Email Settings dialog through GlobalConstants.DlgTxt
		/// and reads the choice back from the same field. A changed, non-empty choice is saved for
		/// the user, and the address and panel layout are refreshed in every case.
		/// </summary>
		private void cmd_ChangeEmail_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(EmailMethod);
				FormManager.Frm_Shw_Frm(EmailSettings.DefInstance);
				if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(EmailMethod))
				{
					EmailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
					EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Email, EmailMethod);
				}
				// Cleared so the shared dialog text is not mistaken for a fresh choice by the next
				// caller.
				GlobalConstants.DlgTxt = string.Empty;
				Get_Connection_Info(connection);
				ConfigureEmailOptionsPanel();
			}
		}

		/// <summary>
		/// Hides the read-receipt, BCC and importance options when the method is Outlook. The email
		/// panel's height changes only when that visibility flips, and the panels above it are then
		/// restacked from the bottom button bar.
		/// </summary>
		private void ConfigureEmailOptionsPanel()
		{
			if (IsEmailingWithOutlook == false)
			{
				var originallyVisible = pnlOptions.Visible;
				pnlOptions.Visible = EmailMethod != EmailHandler.EmailMethod.Outlook;
				if (originallyVisible)
				{
					if (pnlOptions.Visible == false)
					{
						// With the options hidden, only the From address strip, panel2, needs
						// room.
						pnl_EmailOptions.Height = panel2.Height;
					}
				}
				else
				{
					if (pnlOptions.Visible)
					{
						pnl_EmailOptions.Height = pnlOptions.Height;
					}
				}
				pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
				pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;
				pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;
			}
		}

		/// <summary>
		/// Prints the checked rows, or only those without an address when printNonEmailOnly is
		/// true. When at least one document printed, it then saves PDF copies of the print-path
		/// documents if the attachment option is checked.
		/// </summary>
		private void DoPrintingProcess(bool isPrintOnly, bool printNonEmailOnly, string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
		{
			ReportUtilities.ResetReportFile();
			ReportManager.GlobalValues.RptSql = OriginalQuery;
			reportIntializer._isEmailOrFax = false;
			ReportManager.GlobalValues.IsEmailOutput = false;
			EnableControls(false);
			List<decimal> recordsToPrint = GetRecordsToPrint(printNonEmailOnly);
			if (PrintedDocuments(table, recordsToPrint, whereClause, queryFields, queryTables, orderBy, childHistoryTable))
			{
				SavePrintedRecordAsAttachement(isPrintOnly, table, whereClause, queryFields, queryTables, orderBy);
			}
		}

		/// <summary>
		/// Regenerates each selected report through the PDF export printer and stores it as an
		/// attachment record. It runs only when the checkbox is ticked and the PDF printer exists.
		/// </summary>
		private void SavePrintedRecordAsAttachement(bool isPrintOnly, string table, string whereClause, string queryFields, string queryTables, string orderBy)
		{
			if (chk_SaveAsAttachment.Checked)
			{
				if (PrinterSetup.IsPDFPrinterAvailable())
				{
					PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
					reportIntializer._isEmailOrFax = true;
					ReportUtilities.ResetReportFile();
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
					EnableControls(true);
					return;
				}
				SelectedProgressBillingDocuments.Clear();
				foreach (ListViewItem listItem in lstEmailRecipients.CheckedItems)
				{
					// Print-only includes every checked row. After an email, only rows without an
					// address are included, since emailed documents are handed to DocumentEmailer
					// with SaveReportAsAttachment in their settings.
					if (isPrintOnly || listItem.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
					{
						SelectedProgressBillingDocumentData docData = new SelectedProgressBillingDocumentData();
						docData.ReportName = listItem.SubItems[(int)SubItems.ReportAttachmentName].Text;
						docData.ParentRecord = Str_Num_Val(listItem.SubItems[(int)SubItems.JobRecord].Text);
						docData.JobNumber = docData.ParentRecord;
						docData.ReferenceRecord = Str_Num_Val(listItem.SubItems[(int)SubItems.ReferenceRecord].Text);
						SelectedProgressBillingDocuments.Add(docData);
					}
				}
				foreach (SelectedProgressBillingDocumentData docData in SelectedProgressBillingDocuments)
				{
					ReportUtilities.ResetReportFile();
					string wrkWhrI2 = whereClause;
					if (wrkWhrI2.Length > 0)
					{
						wrkWhrI2 = wrkWhrI2 + " And ";
					}
					decimal jobRecord = 0;
					jobRecord = docData.JobNumber;

					// Builds the same single-document filter as EmailDocuments, so the regenerated
					// report matches what was printed.
					wrkWhrI2 = wrkWhrI2 + " " + table + ".recnum = " + docData.ReferenceRecord;
					ReportManager.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
					ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + wrkWhrI2;
					if (orderBy.Length > 0)
					{
						ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + orderBy;
					}
					ReportManager.StandardReports.Rpt00020000(ReportDocumentLines);

					SaveReportAsAttachement(docData, jobRecord, OwnerTableName, ParentTableName);
				}
				ReportManager.GlobalValues.RptSql = OriginalQuery;
			}
		} 

		/// <summary>
		/// Returns the reference record numbers of the checked rows. With rows A (has an address)
		/// and B (no address) both checked, it returns [B] for non-email-only and [A, B] otherwise.
		/// </summary>
		private List<decimal> GetRecordsToPrint(bool printNonEmailOnly)
		{

			List<decimal> recordsToPrint = new List<decimal>();
			foreach (ListViewItem listItem in lstEmailRecipients.CheckedItems)
			{
				if (printNonEmailOnly == false || (printNonEmailOnly == true && listItem.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
				{
					recordsToPrint.Add(Str_Num_Val(listItem.SubItems[(int)SubItems.ReferenceRecord].Text));
				}
			}
			return recordsToPrint;
		}

		/// <summary>
		/// Prints each reference on the printer chosen in PrinterList, adding a history row and
		/// updating Last Printed Date for its list row. Returns true when at least one document
		/// printed without the stop light turning red; a red light skips that document's history,
		/// and the loop moves on to the next record.
		/// </summary>
		private bool PrintedDocuments(string table, List<decimal> recordsToPrint, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
		{
			bool result = false;
			// wrkWhrI grows by one filter per document and is reset to the original where clause
			// at the end of each pass, so filters never pile up.
			string wrkWhrI = whereClause;
			foreach (decimal referenceRecord in recordsToPrint)
			{
				ReportUtilities.ResetReportFile();
				ReportManager.GlobalValues.RptSql = OriginalQuery;
				reportIntializer._isEmailOrFax = false;
				ReportManager.GlobalValues.IsEmailOutput = false;
				PrinterSetup.SetPrinter(PrinterList.Text);
				// The export printers named here also need the PDF export printer set, or their
				// output would not be produced.
				if (PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" || PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
				{
					PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
				}
				if (whereClause.Length > 0)
				{
					wrkWhrI = wrkWhrI + " And ";
				}
				wrkWhrI = wrkWhrI + " aiafrm.recnum = " + referenceRecord;
				ReportManager.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
				ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + wrkWhrI;
				if (orderBy.Length > 0)
				{
					ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + orderBy;
				}
				// A new initializer prints each document using the report settings, printer
				// included, that SetupSelectedPrinter keeps in DocumentSettingForEmail.ReportData.
				MasterBuilder.Reporting.ReportInitializer report = new MasterBuilder.Reporting.ReportInitializer();
				ReportManager.GlobalValues.strUserID = GlobalConstants.CurUsr;
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					report.Init_Report(connection, this.reportIntializer.DocumentSettingForEmail.ReportData);
				}
                if (!PrintingStopLight.IsRed)
                {
                 result = true;
                for (int i = 0; i < lstEmailRecipients.Items.Count; i++)
                {
                    decimal wrkRecord = Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.ReferenceRecord].Text);
                    decimal jobRecord = Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.JobRecord].Text);
					decimal phaseRecord = Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.PhaseRecord].Text);
					int appNumber = (int)Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.ApplicationNumber].Text);
                    if (wrkRecord == referenceRecord)
					{
						bool insertDone = true;
						try
						{
							using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
							{
								string parentID = MiddleMan.GetField(connection, "actrec", "_idnum", jobRecord.ToString(), "recnum");
								using (var transaction = connection.BeginTransaction())
								{
									List<RecordDataInfo> recList = new List<RecordDataInfo>();
									recList.Add(new RecordDataInfo("_idref", parentID));
									recList.Add(new RecordDataInfo("recnum", jobRecord.ToString()));
									recList.Add(new RecordDataInfo("phsnum", phaseRecord.ToString()));
									recList.Add(new RecordDataInfo("invapp", appNumber.ToString()));
									recList.Add(new RecordDataInfo("doctyp", "5"));
									recList.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
									// Print history uses method "2" with blank sender and
									// recipient fields, where the email path writes "1" and the
									// addresses.
									recList.Add(new RecordDataInfo("method", "2"));
									recList.Add(new RecordDataInfo("sntfrm", String.Empty));
									recList.Add(new RecordDataInfo("sentto", String.Empty));
									recList.Add(new RecordDataInfo("sentcc", string.Empty));
									recList.Add(new RecordDataInfo("sntbcc", string.Empty));

									MiddleMan.AddNewChildRecord(transaction, childHistoryTable, recList);
									transaction.Commit();
								}
							}
						}
						catch (Exception exc)
						{
							insertDone = false;
							Log.Exception(exc,"","");
						}
						// When the history insert fails, the row's Last Printed Date is left
						// unchanged.
						if (insertDone == false)
						{
							break;
						}
						lstEmailRecipients.Items[i].SubItems[(int)SubItems.PrintDate].Text = MBDate.CurDte();
						break;
					}
				}
				}
				wrkWhrI = whereClause;
			}
			// The stop light and the query are reset once, after all records, so the next action
			// starts clean.
			PrintingStopLight.IsRed = false;
			ReportManager.GlobalValues.RptSql = OriginalQuery;
			EnableControls(true);
			return result;
		}

		/// <summary>
		/// Switches every nested control on or off. When enabling, the four action buttons follow
		/// whether any row is checked, so an empty selection leaves them disabled.
		/// </summary>
		private void EnableControls(bool enable)
		{
			List<Control> childControls = new List<Control>();
			ControlArrays.GetNestedChildControls(this, childControls);
			foreach (Control control in childControls)
			{
				control.Enabled = enable;
			}
			if (enable)
			{
				for (int i = 2; i < 6; i++)
				{
					this.Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
				}
			}
		}

		/// <summary>
		/// Prints the current report into a temporary PDF and stores it as an attachment. It adds
		/// an atchmt parent row for the owner and parent records and copies the file into the
		/// attachment store as read-only, with a detail row holding its path, description, user and
		/// date. The temporary file is then deleted.
		/// </summary>
		private bool SaveReportAsAttachement(SelectedProgressBillingDocumentData documentData, decimal parentRecord, string OwnerTable, string ParentTable)
		{
			bool result = false;
			System.Drawing.Printing.PrintDocument oPrinter = PrinterSetup.GetDocument();
			// StandardPrintController prints without the page-progress dialog that the default
			// controller shows.
			oPrinter.PrintController = new System.Drawing.Printing.StandardPrintController();
			oPrinter.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";
			oPrinter.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
			ReportManager.GlobalValues.IsPrinterOutput = true;
			ReportManager.GlobalValues.RptPgn = 0;
			string file1 = string.Empty;
			// The temporary file is named from the row's resolved report attachment name.
			file1 = DocumentEmailer.BuildTempPDFFile(documentData.ReportName);
			PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
			PrinterSetup.AmyuniDriversInitialize("PDF", ReportManager.GlobalValues.RptFnm, ReportManager.GlobalValues.RepTtl, file1);
			oPrinter.Print();
			try
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					using (var transaction = connection.BeginTransaction())
					{
						List<RecordDataInfo> recList = new List<RecordDataInfo>();
						recList.Add(new RecordDataInfo("tblnme", OwnerTable));
						recList.Add(new RecordDataInfo("tblrec", documentData.ReferenceRecord.ToString()));
						recList.Add(new RecordDataInfo("prntbl", ParentTable));
						recList.Add(new RecordDataInfo("prnrec", documentData.ParentRecord.ToString()));
						string parentID = string.Empty;
						// The returned record number and parent ID link the detail row added below
						// to this attachment.
						decimal recNum = MiddleMan.AddNewParentRecord(transaction, "atchmt", recList, out parentID);
						string targetPath = string.Empty;
						// The owner's display description comes from the cached table metadata and
						// is used in the folder path that BuildTargetPath builds.
						string ownerName = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
						string releativePath;
						targetPath = FileIO.BuildTargetPath(Path.GetFileName(file1), ParentTable, ownerName, true, out releativePath);
						File.Copy(file1, targetPath);
						// The stored copy is made read-only once copied.
						File.SetAttributes(targetPath, FileAttributes.ReadOnly);
						List<RecordDataInfo> recList2 = new List<RecordDataInfo>();
						recList2.Add(new RecordDataInfo("_idref", parentID));
						recList2.Add(new RecordDataInfo("recnum", recNum.ToString()));
						recList2.Add(new RecordDataInfo("target", targetPath));
						recList2.Add(new RecordDataInfo("dscrpt", documentData.ReportName));
						recList2.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
						recList2.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                        MiddleMan.AddNewChildRecord(transaction, "attdtl", recList2);
						transaction.Commit();
					}
				}
			}
			catch (Exception exc)
			{
				// Database or file errors are only logged, and the temporary file is still deleted
				// below.
				Log.Exception(exc,"","");
			}
			result = true;
			FileIO.Fil_Kil_Fle(file1);
			return result;
		}

		/// <summary>
		/// Reads the user's email method and its From address; the read-only address box then
		/// supplies the From address and the extra BCC used by EmailDocuments.
		/// </summary>
		private void Get_Connection_Info(NorveTor.SQL.Connection connection)
		{
			EmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Email);
			txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, EmailMethod);
		}

		/// <summary>
		/// Any checked row enables the four action buttons. While a bad printer is locked out,
		/// buttons 3 to 5, which all print, stay disabled, but Email-only stays usable because it
		/// prints through the PDF export printer.
		/// </summary>
		private void lstEmailRecipients_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			for (int i = 2; i < 6; i++)
			{
				this.Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
			}
			if (isLockedDownForBadPrinter)
			{
				for (int i = 3; i < 6; i++)
				{
					Btn_Cmd[i].Enabled = false;
				}
			}
		}

		private void txtMessage_Leave(object sender, EventArgs e)
		{
			string entryText = string.Empty;
			if (entryText.Contains("<<") && entryText.Contains(">>"))
			{
				foreach (var messageTable in messageTables)
				{
					while (entryText.Contains("<<" + messageTable))
					{
						string previousEntryText = entryText;
						if (entryText.Length > entryText.IndexOf("<<" + messageTable) + 15)
						{
							var fieldName = entryText.Substring(entryText.IndexOf("<<" + messageTable) + 9, Math.Min(entryText.Length, 6));
							string value = string.Empty;
							using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
							{
								switch (messageTable)
								{
									case "aiafrm":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
										break;
									case "actrec":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									case "reccln":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;
									default:
										value = "";
										break;
								}
							}
							entryText = entryText.Replace("<<" + messageTable + "." + fieldName + ">>", value);
						}
						if (entryText == previousEntryText)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Expands tokens against the selected row's record numbers, opening a connection for each
		/// lookup. Callers must make sure a row is selected, because SelectedItems[0] is read.
		/// </summary>
		private string ReplaceFieldInText(string entryText)
		{
			string tempText = entryText;
			if (tempText.Contains("<<") && tempText.Contains(">>"))
			{
				foreach (var messageTable in messageTables)
				{
					while (tempText.Contains("<<" + messageTable))
					{
						string previousTempText = tempText;
						if (tempText.Length > tempText.IndexOf("<<" + messageTable) + 15)
						{
							var fieldName = tempText.Substring(tempText.IndexOf("<<" + messageTable) + 9, Math.Min(tempText.Length, 6));
							string value = string.Empty;
							using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
							{
								switch (messageTable)
								{
									case "aiafrm":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
										break;
									case "actrec":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									case "reccln":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;
									default:
										value = "";
										break;
								}
							}
							tempText = tempText.Replace("<<" + messageTable + "." + fieldName + ">>", value);
						}
						if (tempText == previousTempText)
						{
							break;
						}
					}
				}
			}
			return tempText;
		}

		/// <summary>
		/// Same expansion as ReplaceFieldInText, but against the row at itemIndex, so
		/// btnRefresh_Click can re-expand every row without changing the selection.
		/// </summary>
		private string ReplaceFieldInItemText(int itemIndex, string entryText)
		{
			string tempText = entryText;
			if (tempText.Contains("<<") && tempText.Contains(">>"))
			{
				foreach (var messageTable in messageTables)
				{
					while (tempText.Contains("<<" + messageTable))
					{
						string previousTempText = tempText;
						if (tempText.Length > tempText.IndexOf("<<" + messageTable) + 15)
						{
							var fieldName = tempText.Substring(tempText.IndexOf("<<" + messageTable) + 9, Math.Min(tempText.Length, 6));
							string value = string.Empty;
							using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
							{
								switch (messageTable)
								{
									case "aiafrm":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
										break;
									case "actrec":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									case "reccln":
										value = MiddleMan.GetField(connection, messageTable, fieldName, Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;
									default:
										value = "";
										break;
								}
							}
							tempText = tempText.Replace("<<" + messageTable + "." + fieldName + ">>", value);
						}
						if (tempText == previousTempText)
						{
							break;
						}
					}
				}
			}
			return tempText;
		}

		/// <summary>
		/// Opens the matching editor when a cell is clicked: the recipient columns open
		/// EditRecipients, the subject, message and file name open EditDetails, and More
		/// Attachments opens EditAttachments. The clicked row is selected first, because each
		/// editor works on SelectedItems[0].
		/// </summary>
		private void lstEmailRecipients_MouseUp(object sender, MouseEventArgs e)
		{
			// The position is taken from the screen cursor and converted to list coordinates, then
			// hit-tested to find both the row and the cell.
			System.Drawing.Point localPoint = lstEmailRecipients.PointToClient(Control.MousePosition);
			ListViewHitTestInfo info = lstEmailRecipients.HitTest(localPoint);
			if (info.Item != null)
			{
				int subItemNumber = info.Item.SubItems.IndexOf(info.SubItem);
				// column 0 is item column, column 1 is 1st subitem column
				// user clicked on a valid column, not an empty cell

				if (subItemNumber > -1)
				{
					if (lstEmailRecipients.SelectedItems == null || lstEmailRecipients.SelectedItems.Count == 0 || info.Item.Index != lstEmailRecipients.SelectedItems[0].Index)
					{
						lstEmailRecipients.Items[info.Item.Index].Selected = true;
					}
					switch (subItemNumber)
					{
						case (int)SubItems.EmailTo:
						case (int)SubItems.EmailCC:
						case (int)SubItems.EmailBCC:
							EditRecipients();
							break;
						case (int)SubItems.EmailSubject:
						case (int)SubItems.EmailMessage:
						case (int)SubItems.ReportAttachmentName:
							EditDetails();
							break;
						case (int)SubItems.AdditionalAttachments:
							EditAttachments();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Opens the recipients dialog with the row's current addresses and its client and job
		/// records. The edited addresses are written back only when the dialog returns OK.
		/// </summary>
		private void EditRecipients()
		{
			using (EmailClientDocumentRecipients form = new EmailClientDocumentRecipients())
			{
				form.EmailTo = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text;
				form.EmailCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text;
				form.EmailBCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text;
				form.OwnerTableName = OwnerTableName;
				form.ClientRecord = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text);
				form.JobRecord = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);
				form.ShowDialog(this);
				if (form.DialogResult == DialogResult.OK)
				{
					lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text = form.EmailTo;
					lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text = form.EmailCC;
					lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text = form.EmailBCC;
				}
			}
		}

		/// <summary>
		/// Opens the settings dialog with the raw templates rather than the expanded text, so
		/// tokens survive editing. On OK, UpdateAll rewrites every row; otherwise only the selected
		/// row is expanded and its templates stored.
		/// </summary>
		private void EditDetails()
		{
			using (EmailClientDocumentSettings form = new EmailClientDocumentSettings())
			{
				form.DefaultSubject = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text;
				form.DefaultMessage = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text;
				form.DefaultReportFileAttachement = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text;
				form.ReferenceRecord = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text);
				form.OwnerTableName = OwnerTableName;
				form.ClientRecord = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text);
				form.JobRecord = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);
				form.IsProgressBilling = true;
				form.ShowDialog(this);
				if (form.DialogResult == DialogResult.OK)
				{
					using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						if (form.UpdateAll)
						{
							UpdateAllSubjects(connection, form.DefaultSubject);
							UpdateAllMessages(connection, form.DefaultMessage);
							UpdateAllFileNames(connection, form.DefaultReportFileAttachement);
						}
						else
						{
							string tempText = ReplaceFieldInText(form.DefaultReportFileAttachement);
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReportAttachmentName].Text = tempText;
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text = (form.DefaultReportFileAttachement);
							tempText = ReplaceFieldInText(form.DefaultSubject);
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailSubject].Text = tempText;
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text = (form.DefaultSubject);
							tempText = ReplaceFieldInText(form.DefaultMessage);
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailMessage].Text = tempText;
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text = (form.DefaultMessage);
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the attachments form for the selected document, with the job in actrec as parent,
		/// then records which attachments were ticked for email. If 12 and 40 are ticked,
		/// AttachmentRecords becomes "12\t40" and More Attachments shows "2"; with none ticked both
		/// become empty.
		/// </summary>
		private void EditAttachments()
		{
			DropManager dropManager = new DropManager();
			dropManager.OwnerTable = OwnerTableName;
			dropManager.OwnerRecord = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text);
			dropManager.ParentTable = "actrec";
			dropManager.ParentRecord = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);

			string ownerName = string.Empty;
			// Gives the form the owner table's display description from the cached table metadata.
			ownerName = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTableName).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
			dropManager.CommonNameOfOwnerTable = ownerName;
			dropManager.OwnerRecordTransNumber = string.Empty;
			dropManager.IsEmailFormAttachmentSelection = true;
			Forms.Common.Attachments.DefInstance.SetDropManager(dropManager);
			FormManager.Frm_Shw_Frm(Forms.Common.Attachments.DefInstance);
			int recordCount = dropManager.AttachedRecords.Count(x => x.IsSelectedForEmailForm == true);
			string recordNumbers = string.Empty;
			string separator = string.Empty;
			foreach (var attachment in dropManager.AttachedRecords.Where(x => x.IsSelectedForEmailForm == true))
			{
				recordNumbers = recordNumbers + separator + attachment.RecordNumber.ToString();
				separator = "\t";
			}
			string additionalAttachments = string.Empty;
			if (recordCount > 0)
			{
				additionalAttachments = recordCount.ToString();
			}
			lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AdditionalAttachments].Text = additionalAttachments;
			lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AttachmentRecords].Text = recordNumbers;
			// The index is taken before the attachment list is handed on and the manager disposed,
			// so the same row can be selected again afterwards.
			int selectedItem = lstEmailRecipients.SelectedIndices[0];
			DistributionListManager.SetAttachmentList(dropManager.AttachedRecords);
			dropManager.Dispose();
			lstEmailRecipients.Items[selectedItem].Selected = true;
		}

		/// <summary>
		/// Lets FormManager release its global hold on this form once the window has closed.
		/// </summary>
		private void ReminderDocument_FormClosed(object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Sorts the list by the clicked column. Date and numeric columns set the matching sorter
		/// flag, and clicking the same column again flips the direction while a new column starts
		/// ascending.
		/// </summary>
		private void lstEmailRecipients_ColumnClick(Object sender, ColumnClickEventArgs e)
		{
			if (e.Column == (int)SubItems.BillingDate || e.Column == (int)SubItems.EmailSentDate || e.Column == (int)SubItems.PrintDate)
			{
				listViewColumnSorter.IsDateColumn = true;
			}
			else if (e.Column == (int)SubItems.CurrentPaymentDue || e.Column == (int)SubItems.ApplicationNumber)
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
				// Reverse the current sort direction for this column.
				if (listViewColumnSorter.OrderOfSort == System.Windows.Forms.SortOrder.Ascending)
				{
					listViewColumnSorter.OrderOfSort = System.Windows.Forms.SortOrder.Descending;
				}
				else
				{
					listViewColumnSorter.OrderOfSort = System.Windows.Forms.SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				listViewColumnSorter.SortColumn = e.Column;
				listViewColumnSorter.OrderOfSort = System.Windows.Forms.SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			this.lstEmailRecipients.Sort();
			this.lstEmailRecipients.SetSortIcon(listViewColumnSorter.SortColumn, listViewColumnSorter.OrderOfSort);
		}

		/// <summary>
		/// The three Edit menu handlers check for a selection first, because each editor reads
		/// SelectedItems[0].
		/// </summary>
		private void Mnu_EditRecipients_Click(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedItems.Count > 0)
			{
				EditRecipients();
			}
		}

		private void Mnu_EditDetail_Click(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedItems.Count > 0)
			{
				EditDetails();
			}

		}

		private void Mnu_EditAttachments_Click(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedItems.Count > 0)
			{
				EditAttachments();
			}
		}

		private void Mnu_Exit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Opens help at this form's HelpContextID, which is set in InitializeComponent.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Each Checked change raises ItemChecked, which updates the action buttons, so no extra
        /// enabling is done here.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                item.Checked = true;
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                item.Checked = false;
            }
        }

        private void btnSelectAllPrint_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                if (item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                {
                    item.Checked = true;
                }
            }
        }

        /// <summary>
        /// Previews only the selected document. It filters the load-time query to that row's aiafrm
        /// record and shows it in a previewer with drill-down, whose Premiere option depends on the
        /// product edition, then restores the query and the stop light.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {

            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                string wrkSel = string.Empty;
                string wrkTbl = string.Empty;
                string wrkWhr = string.Empty;
                string wrkWhrI = string.Empty;
                string wrkOrd = string.Empty;
                JobSecurity.GetSQLParts(OriginalQuery, out wrkSel, out wrkTbl, out wrkWhr, out wrkOrd);
                ReportUtilities.ResetReportFile();
                wrkWhrI = wrkWhr;
                if (wrkWhr.Length > 0)
                {
                    // This adds no trailing space; the filter text that follows starts with one.
                    wrkWhrI = wrkWhrI + " And";
                }
                wrkWhrI = wrkWhrI + " aiafrm.recnum = " + Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString();
                ReportManager.GlobalValues.RptSql = "Select " + wrkSel + " from " + wrkTbl;
                ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + wrkWhrI;
                if (wrkOrd.Length > 0)
                {
                    ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + wrkOrd;
                }

                EnableControls(false);
                ZalriRix.MasterBuilder.Reporting.ReportInitializer report = new ZalriRix.MasterBuilder.Reporting.ReportInitializer();
                ReportManager.GlobalValues.strUserID = GlobalConstants.CurUsr;
                DrillDown.Controller d = null;
                d = new DrillDown.Controller(DatabaseConnection.singleton.Database);
                d.Init(GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Premiere);
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    report.Init_Report(connection, reportIntializer.DocumentSettingForEmail.ReportData, d, new ReportPreviewer());
                }
                EnableControls(true);

                PrintingStopLight.IsRed = false;
                ReportManager.GlobalValues.RptSql = OriginalQuery;
            }
        }

        /// <summary>
        /// Opens the selected row's aiafrm record: QryGrd is cleared and DlgDrl set to its
        /// reference record before the table window is shown.
        /// </summary>
        private void cmdDrillDown_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.QryGrd = 0;
                GlobalConstants.DlgDrl = Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString();
                FormManager.Frm_Shw_Tbl("aiafrm");
            }
        }

        /// <summary>
        /// Requeries the documents and rebuilds the list, keeping each row's checked state, edits,
        /// templates and still-existing attachments. Rows are matched on ReferenceRecord after the
        /// rebuild. When the query returns no rows the list stays empty and the earlier document
        /// data is kept.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Every row is snapshotted before the list is cleared, since the cleared list items
            // are the only place the edits are kept.
            List<(bool Checked, decimal RecNo, string Email, string Cc, string Bcc, string Subject, string Message, string AttachmentName, List<decimal> AttachmentRecordNumbers, string Default, string DefaultSubject, string DefaultMessage, string DefaultFileName)> selectedItems = new List<(bool Checked, decimal RecNo, string Email, string Cc, string Bcc, string Subject, string Message, string AttachmentName, List<decimal> AttachmentRecordNumbers, string Default, string DefaultSubject, string DefaultMessage, string DefaultFileName)>();
            foreach (ListViewItem listItem in lstEmailRecipients.Items)
            {
                selectedItems.Add(GetExistingItem(listItem));
            }
            lstEmailRecipients.Items.Clear();

            string queryFields = string.Empty;
            string queryTables = string.Empty;
            string whereClause = string.Empty;
            string orderBy = string.Empty;
            JobSecurity.GetSQLParts(ReportManager.GlobalValues.RptSql, out queryFields, out queryTables, out whereClause, out orderBy);
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // New rows are sorted by job name, then by application number from highest to
                // lowest.
                List<ProgressBillingDocumentData>? refreshList = reportIntializer.GetProgressBillingDocumentsData(connection, queryTables, whereClause)
                    .OrderBy(x => x.JobName)
                    .ThenByDescending(x => x.ApplicationNumber)
                    .ToList();
                if (refreshList != null && refreshList.Count > 0)
                {
                    AvailableProgressBillingDocumentsData = refreshList;

                    foreach (var availableDoc in AvailableProgressBillingDocumentsData)
                    {
                        var newItem = new ListViewItem();
                        newItem.Text = availableDoc.JobName;
                        newItem.SubItems.Add(availableDoc.PhaseName.ToString());
						newItem.SubItems.Add(availableDoc.ClientName);
                        newItem.SubItems.Add(availableDoc.ApplicationNumber.ToString());
                        newItem.SubItems.Add(availableDoc.BillingDate);
                        newItem.SubItems.Add(MBString.Str_Fmt_Num(availableDoc.CurrentPaymentDue));
                        newItem.SubItems.Add(availableDoc.Email); // 6
                        newItem.SubItems.Add(""); // 7
                        newItem.SubItems.Add(""); // 8
                        newItem.SubItems.Add(thisDefaultSubject); // 9
                        newItem.SubItems.Add(thisDefaultMessage); // 10
                        newItem.SubItems.Add(thisDefaultReportName); // 11
                        newItem.SubItems.Add(""); // 12
                        newItem.SubItems.Add(availableDoc.PrintDate);
                        newItem.SubItems.Add(availableDoc.EmailDate);
                        newItem.SubItems.Add(availableDoc.EmailFrom);
                        newItem.SubItems.Add(availableDoc.EmailTo);
                        newItem.SubItems.Add(availableDoc.ReferenceRecord.ToString()); // 17
                        newItem.SubItems.Add(""); // 18
                        newItem.SubItems.Add(availableDoc.JobNumber.ToString());
						newItem.SubItems.Add(availableDoc.PhaseNumber.ToString());
						newItem.SubItems.Add(availableDoc.ClientNumber.ToString());
						newItem.SubItems.Add(availableDoc.Email); // Mail to can just be copied over
                        newItem.SubItems.Add(thisDefaultSubject);
                        newItem.SubItems.Add(thisDefaultMessage);
                        newItem.SubItems.Add(thisDefaultReportName);
                        lstEmailRecipients.Items.Add(newItem);
                    }
                    foreach (ListViewItem listItem in lstEmailRecipients.Items)
                    {
                        string emailTable = "clneml";
                        var recordNumber = Str_Num_Val(listItem.SubItems[(int)SubItems.ClientRecord].Text);
                        if (recordNumber == 0)
                        {
                            emailTable = "jobeml";
                            recordNumber = Str_Num_Val(listItem.SubItems[(int)SubItems.JobRecord].Text);
                        }
                        // Takes only the most recent recipients row by insdte, unlike Load, which
                        // reads whichever row GetField returns.
                        var query = "Select sentto,sentcc,sntbcc From " + emailTable + " where recnum  = " + recordNumber.ToString() + " ORDER BY insdte desc";
                        var toccbcc = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, query, true, out string currentData, " top 1 ").GetFieldData();
                        var fields = new string[4];
                        if (toccbcc.Count > 0)
                        {
                            // The converted array is read from element 1, with elements 1 to 3
                            // holding To, CC and BCC.
                            fields = MBString.ConvertToStringArray(toccbcc[0]);
                            listItem.SubItems[(int)SubItems.EmailTo].Text = fields[1];
                            listItem.SubItems[(int)SubItems.EmailCC].Text = fields[2];
                            listItem.SubItems[(int)SubItems.EmailBCC].Text = fields[3];
                        }
                    }
                    lstEmailRecipients.Items[0].Selected = true;
                    UpdateAllSubjects(connection, thisDefaultSubject);
                    UpdateAllMessages(connection, thisDefaultMessage);
                    UpdateAllFileNames(connection, thisDefaultReportName);
                }

                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    // Find returns a default tuple with RecNo 0 when no snapshot matches, so the
                    // equality test below filters out rows that are new in this refresh.
                    var previousItem = selectedItems.Find(x => x.RecNo == Str_Num_Val(item.SubItems[(int)SubItems.ReferenceRecord].Text));
                    if (previousItem.RecNo == Str_Num_Val(item.SubItems[(int)SubItems.ReferenceRecord].Text))
                    {
                        item.Checked = previousItem.Checked;
                        // A blank earlier address does not wipe out the address just reloaded from
                        // the database.
                        if (previousItem.Email.Length > 0)
                        {
                            item.SubItems[(int)SubItems.EmailTo].Text = previousItem.Email;
                        }
                        item.SubItems[(int)SubItems.EmailDefault].Text = previousItem.Default;
                        item.SubItems[(int)SubItems.EmailCC].Text = previousItem.Cc;
                        item.SubItems[(int)SubItems.EmailBCC].Text = previousItem.Bcc;
                        item.SubItems[(int)SubItems.EmailSubject].Text = previousItem.Subject;
                        item.SubItems[(int)SubItems.EmailMessage].Text = previousItem.Message;
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = previousItem.AttachmentName;
                        string attachmentRecords = string.Empty;
                        string attachmentRecordSeparator = string.Empty;
                        int recordCount = 0;
                        foreach (decimal attachmentRecordNumber in previousItem.AttachmentRecordNumbers)
                        {
                            Dictionary<string, string> whereStuff = new Dictionary<string, string>();
                            whereStuff.Add("tblnme", OwnerTableName);
                            whereStuff.Add("recnum", attachmentRecordNumber.ToString());
                            // Attachments deleted since the snapshot are dropped, and the count in
                            // More Attachments is rebuilt from the ones that remain.
                            if (MiddleMan.RecordExists(connection, "atchmt", whereStuff))
                            {
                                attachmentRecords = (attachmentRecords + attachmentRecordSeparator) + attachmentRecordNumber.ToString();
                                attachmentRecordSeparator = "\t";
                                recordCount++;
                            }
                        }
                        item.SubItems[(int)SubItems.AttachmentRecords].Text = attachmentRecords;
                        if (recordCount > 0)
                        {
                            item.SubItems[(int)SubItems.AdditionalAttachments].Text = recordCount.ToString();
                        }
                        item.SubItems[(int)SubItems.DefaultSubject].Text = previousItem.DefaultSubject;
                        item.SubItems[(int)SubItems.DefaultMessage].Text = previousItem.DefaultMessage;
                        item.SubItems[(int)SubItems.DefaultFileName].Text = previousItem.DefaultFileName;
                        // The restored templates are expanded again, so values that changed in the
                        // database appear in the subject, message and file name.
                        string tempText = ReplaceFieldInItemText(item.Index, previousItem.DefaultSubject);
                        item.SubItems[(int)SubItems.EmailSubject].Text = tempText;
                        tempText = ReplaceFieldInItemText(item.Index, previousItem.DefaultMessage);
                        item.SubItems[(int)SubItems.EmailMessage].Text = tempText;
                        tempText = ReplaceFieldInItemText(item.Index, previousItem.DefaultFileName);
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = tempText;
                    }
                }
                if (lstEmailRecipients.Items.Count > 0)
                {
                    lstEmailRecipients.Items[0].Selected = true;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies one row's editable state into a tuple for btnRefresh_Click, parsing the
        /// tab-separated attachment list into numbers and skipping empty pieces.
        /// </summary>
        private static (bool Checked, decimal RecNo, string Email, string Cc, string Bcc, string Subject, string Message, string AttachmentName, List<decimal> AttachmentRecordNumbers, string Default, string DefaultSubject, string DefaultMessage, string DefaultFileName) GetExistingItem(ListViewItem item)
        {
            bool isChecked = false;
            decimal recNo = 0;
            string email = string.Empty;
            string cc = string.Empty;
            string bcc = string.Empty;
            string subject = string.Empty;
            string message = string.Empty;
            string attachmentName = string.Empty;
            List<decimal> attachmentRecordNumbers = new List<decimal>();
            string attachmentRecords = string.Empty;
            string defaultAddress = string.Empty;
            string defaultSubject = string.Empty;
            string defaultMessage = string.Empty;
            string defaultFile = string.Empty;
            isChecked = item.Checked;
            recNo = Str_Num_Val(item.SubItems[(int)SubItems.ReferenceRecord].Text);
            email = item.SubItems[(int)SubItems.EmailTo].Text;
            cc = item.SubItems[(int)SubItems.EmailCC].Text;
            bcc = item.SubItems[(int)SubItems.EmailBCC].Text;
            subject = item.SubItems[(int)SubItems.EmailSubject].Text;
            message = item.SubItems[(int)SubItems.EmailMessage].Text;
            attachmentName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
            attachmentRecords = item.SubItems[(int)SubItems.AttachmentRecords].Text;
            while (attachmentRecords.Length > 0)
            {
                string singleAttachment = Str_Nxt_Stx(ref attachmentRecords, "\t");
                if (singleAttachment.Length > 0)
                {
                    attachmentRecordNumbers.Add(Str_Num_Val(singleAttachment));
                }
            }
            defaultAddress = item.SubItems[(int)SubItems.EmailDefault].Text;
            defaultSubject = item.SubItems[(int)SubItems.DefaultSubject].Text;
            defaultMessage = item.SubItems[(int)SubItems.DefaultMessage].Text;
            defaultFile = item.SubItems[(int)SubItems.DefaultFileName].Text;
            return (isChecked,recNo,email,cc,bcc,subject,message,attachmentName,attachmentRecordNumbers,defaultAddress,defaultSubject,defaultMessage,defaultFile);
        }

		private void PrinterList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetupSelectedPrinter(PrinterList.Text);
		}

		/// <summary>
		/// Rebuilds DocumentSettingForEmail.ReportData for the chosen printer. It keeps the first
		/// three tab fields of the leading section and the tail left after Str_Nxt_Str with 5 and
		/// CHR165, and writes a new printer section between them with the name, orientation,
		/// copies, tray, resolution and paper size. It does nothing while loading.
		/// </summary>
		private void SetupSelectedPrinter(string printerName)
		{
			if (isLoading == false)
			{
				string reportSettings = this.reportIntializer.DocumentSettingForEmail.ReportData;
				string repData = reportSettings.Substring(0, reportSettings.IndexOf(ReportManager.GlobalValues.CHR165));
				string firStx = Str_Nxt_Stx(ref repData, "\t");
				string secStx = Str_Nxt_Stx(ref repData, "\t");
				string thrStx = Str_Nxt_Stx(ref repData, "\t");
				repData = firStx + "\t" + secStx + "\t" + thrStx + "\t";
				string tmp = reportSettings;
				Str_Nxt_Str(5, ref tmp, ReportManager.GlobalValues.CHR165);
				PrinterProps printerProps = ReportPrinting.DefInstance.repDefMan.GetPrinterProperties(printerName);
				// When the printer's properties cannot be read, the print buttons are locked and
				// the stored settings are left unchanged.
				if (printerProps == null)
				{
					LockDownForBadPrinter();
					return;
				}
				repData = repData + PrinterList.Text + ReportManager.GlobalValues.CHR165;
				if (ReportPrinting.DefInstance._isPortrait)
				{
					repData = repData + "P,,";
				}
				else
				{
					repData = repData + "L,,";
				}
				repData = repData + "1,";
				repData = repData + printerProps.defaultTray + ",";
				if (printerProps.PaperSizes.Count > 0)
				{
					// A printer reporting CUSTOM resolution writes its custom value instead of the
					// word.
					if (printerProps.defaultResolution.ToUpper() == "CUSTOM")
					{
						repData = repData + printerProps.customResolution + ",";
					}
					else
					{
						repData = repData + printerProps.defaultResolution + ",";
					}
					// Readable paper sizes lift any earlier lockdown. When there are none, the
					// buttons are locked, but the settings are still written without a resolution.
					RestoreButtonEnablements();
				}
				else
				{
					LockDownForBadPrinter();
				}
				repData = repData + printerProps.defaultSize + ReportManager.GlobalValues.CHR165;
				repData = repData + "1" + ReportManager.GlobalValues.CHR165;
				repData = repData + ReportManager.GlobalValues.CHR165 + ReportManager.GlobalValues.CHR165;
				this.reportIntializer.DocumentSettingForEmail.ReportData = repData + tmp;
			}

		}

		/// <summary>
		/// Ignored while loading, so filling PrinterList raises no warnings. Otherwise it warns and
		/// disables the three buttons that print, and the flag keeps them disabled as rows are
		/// ticked.
		/// </summary>
		private void LockDownForBadPrinter()
		{
			if (isLoading == true)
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
		/// Clears the lockdown and lets the print buttons follow the checked rows again.
		/// </summary>
		private void RestoreButtonEnablements()
		{
			this.isLockedDownForBadPrinter = false;
			for (int i = 3; i < 6; i++)
			{
				Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
			}
		}

		/// <summary>
		/// Offers to store the checkbox's current state as this report's default. It is written as
		/// the text of a bool under the same padded key that Load reads, and SQL errors are logged
		/// and shown.
		/// </summary>
		private void chk_SaveAsAttachment_Click(object sender, EventArgs e)
		{
			string promptText = "Do you want to save this selection as a default for this report?";
			if (MBMessageBox.mbMsgBox(promptText, (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
			{
				string tblNme = "DocumentEmailAttachmentSetting" + ReportManager.GlobalValues.RptFnm.ToUpper();
				string whrKee = MBString.Str_Pad_Wrd(tblNme, 150, false).ToUpper();
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (var transaction = connection.BeginTransaction())
						{
							string fldDta = chk_SaveAsAttachment.Checked.ToString();
							MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", fldDta, whrKee, "dtanme");
							transaction.Commit();
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException exc)
					{
						Log.Exception(exc,"","");
						UserMessages.MessageStrings.ShowSQLErrorMessage(exc.Message);
					}
				}
			}
		}
		#endregion
	}
}
