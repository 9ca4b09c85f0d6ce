/*
 * Shows a checklist of overdue-reminder documents, one row per job or, when IsService is set, one
 * row per client. It emails each checked row, prints it, or both. Load reads the stored default
 * subject, message and attachment-name templates and fills the list from
 * AvailableReminderDocumentsData. It then overlays recipients from the latest email history and
 * resolves <<table.column>> placeholders for each row. Btn_Cmd_Click splits the report query kept
 * in OriginalQuery, and EmailDocuments, PrintedDocuments, SavePrintedRecordAsAttachement and
 * btnPreview_Click narrow it to one record or a list of records in the shared global RptSql before
 * running the report, then set it back. Each send or print writes a history row and stamps the
 * list's date columns, while reportIntializer carries the email and printer settings from step to
 * step.
 */
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.Reporting;
using NorveTor.SQL;
using ZalriRix.PrintingUtilities;
using ZalriRix.MasterBuilder.Forms.Main;
using System.IO;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UserMessages;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// Most of the form's working state lives in the list rows. The zero-width columns from
    /// JobRecord onward hold record numbers and unresolved templates, so every send, print, refresh
    /// and edit reads its inputs back from lstEmailRecipients instead of from separate collections.
    /// </summary>
    internal class EmailReminderDocuments : VbxForm
    {
        

        /// <summary>
        /// Email transport for the current user. Get_Connection_Info loads it and
        /// cmd_ChangeEmail_Click replaces it. IsInvalidEmailSettings validates it, and
        /// ConfigureEmailOptionsPanel uses it to decide whether the left options panel is shown.
        /// </summary>
        public ZalriRix.ReportManager.EmailHandler.EmailMethod EmailMethod;
        /// <summary>
        /// When true, ConfigureEmailOptionsPanel leaves the panel layout untouched, whatever
        /// EmailMethod holds.
        /// </summary>
        public bool IsEmailingWithOutlook;
        /// <summary>
        /// Window title as designed. Load takes it before anything changes Text, so that Shown can
        /// build the dynamic title from the original caption.
        /// </summary>
        private String formBasicCaption = string.Empty;
        /// <summary>
        /// Rows chosen for the current send or attachment pass. It is cleared and rebuilt at the
        /// start of EmailDocuments and of SavePrintedRecordAsAttachement, so it never carries rows
        /// over from an earlier run.
        /// </summary>
        private List<ZalriRix.MasterBuilder.Reporting.SelectedReminderDocumentData> SelectedReminderDocuments = new List<SelectedReminderDocumentData>();
        /// <summary>
        /// Source entries for the list. Load builds rows from whatever it holds, so it must be
        /// filled before the form loads. btnRefresh_Click replaces it only when the new query
        /// returns rows, and EmailDocuments looks up each email's title here by job or client
        /// number.
        /// </summary>
        public List<ZalriRix.MasterBuilder.Reporting.ReminderDocumentData> AvailableReminderDocumentsData = new List<ZalriRix.MasterBuilder.Reporting.ReminderDocumentData>();
        /// <summary>
        /// Table name stored as tblnme on attachment master rows. It is also handed to both edit
        /// dialogs and decides the attachment folder name in SaveReportAsAttachement.
        /// </summary>
        public String OwnerTableName = string.Empty;
        /// <summary>
        /// Table name stored as prntbl on attachment master rows. FileIO.BuildTargetPath also uses
        /// it to place the copied PDF.
        /// </summary>
        public String ParentTableName = string.Empty;
        /// <summary>
        /// Report SQL as it stood when the form loaded. Every path that rewrites the global RptSql
        /// for one or several records sets it back to this text when it finishes.
        /// </summary>
        private string OriginalQuery = string.Empty;
        /// <summary>
        /// Tables whose &lt;&lt;table.column&gt;&gt; placeholders get resolved, filled in Load. A
        /// placeholder naming any other table is left as typed.
        /// </summary>
        private List<string> messageTables = new List<string>();
        /// <summary>
        /// Document lines handed unchanged to Rpt00020000 each time a report is generated.
        /// </summary>
        public String[] ReportDocumentLines = new String[0];
        /// <summary>
        /// Report settings shared with the caller. This form never creates the object, so it must
        /// be set before Load or any send, print or preview, all of which dereference it.
        /// SetupSelectedPrinter rewrites its DocumentSettingForEmail.ReportData when the printer
        /// changes.
        /// </summary>
        public Reporting.ReportInitializer reportIntializer;
        /// <summary>
        /// Attached to the list in Load. ColumnClick changes its column, order and type flags
        /// before each sort.
        /// </summary>
        private ListViewColumnSorter listViewColumnSorter;
        /// <summary>
        /// Switches between client mode and job mode. Client mode uses reccln records, clndoc
        /// history and the ClientRecord column. Job mode uses actrec records, jobdoc history and
        /// the JobRecord column.
        /// </summary>
        public bool IsService = false;
        /// <summary>
        /// True only while Load runs. It stops the printer-list events raised while PrinterList is
        /// populated from rewriting ReportData or showing the bad-printer message.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Subject, message and attachment-name templates. They seed every new row in Load and
        /// again in btnRefresh_Click.
        /// </summary>
        private string thisDefaultSubject = string.Empty;
        private string thisDefaultMessage = string.Empty;
        private string thisDefaultReportName = string.Empty;
        /// <summary>
        /// Set while the selected printer's properties cannot be read. While set, buttons 3 to 5,
        /// the ones that print, stay disabled as rows are checked or unchecked.
        /// </summary>
        bool isLockedDownForBadPrinter = false;

        #region "Upgrade Support "
        /// <summary>
        /// Shared instance returned by DefInstance. The constructor also sets it for the first
        /// instance created through DefInstance, or for the form that is the program's entry form.
        /// </summary>
        private static EmailReminderDocuments m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter runs the constructor. It tells the constructor to
        /// register itself as the shared instance.
        /// </summary>
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Creates the shared form on first use and again after the previous one is disposed, so
        /// callers never get a closed form back. The setter replaces it outright; setting null
        /// forces a fresh instance on the next read.
        /// </summary>
        public static EmailReminderDocuments DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new EmailReminderDocuments();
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

        #endregion

        #region "Windows Form Designer generated code"

        /// <summary>
        /// Registers itself as the shared instance only when none exists and either DefInstance is
        /// constructing it or this type declares the program entry point. Any failure in that check
        /// is logged and ignored. The Btn_Cmd and optPriority arrays are filled after
        /// InitializeComponent because they copy references to the controls it creates.
        /// </summary>
        public EmailReminderDocuments() : base()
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
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            InitializeComponent();
            InitializeBtn_Cmd();
            InitializeoptPriority();

        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // Managed components such as the tooltip are released only on explicit disposal, not
            // from a finalizer. The base call then disposes the child controls.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button _Btn_Cmd_1;
        private System.Windows.Forms.Button _Btn_Cmd_2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlRecipients;
        private System.Windows.Forms.Panel pnl_EmailOptions;
        private System.Windows.Forms.RadioButton _optPriority_3;
        private System.Windows.Forms.RadioButton _optPriority_2;
        private System.Windows.Forms.RadioButton _optPriority_1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_Receipt;
        public System.Windows.Forms.Label Label3;
        private ZalriRix.MasterBuilder.CodePort.Controls.MbListView lstEmailRecipients;
        private System.Windows.Forms.ColumnHeader jobName;
        private System.Windows.Forms.ColumnHeader amount;
        private System.Windows.Forms.ColumnHeader emailTo;
        private System.Windows.Forms.ColumnHeader emailCC;
        private System.Windows.Forms.ColumnHeader emailBCC;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_SaveAsAttachment;
        private System.Windows.Forms.Panel panel2;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtEmailAddress;
        public System.Windows.Forms.Button cmd_ChangeEmail;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ColumnHeader reportAttachmentName;
        private System.Windows.Forms.ColumnHeader jobRecord;
        private System.Windows.Forms.ColumnHeader clientRecord;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_SendCopy;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.ColumnHeader emailDefault;
        private System.Windows.Forms.ColumnHeader emailMessage;
        private System.Windows.Forms.ColumnHeader emailSubject;
        private System.Windows.Forms.ColumnHeader defaultSubject;
        private System.Windows.Forms.ColumnHeader defaultMessage;
        private System.Windows.Forms.ColumnHeader defaultFileName;
        /// <summary>
        /// Subitem index of each list column. Index 0 is the item's own Text, the job name, so the
        /// enum starts at 1. The order matches the columns added in InitializeComponent and the
        /// SubItems.Add order in Load and btnRefresh_Click, so all three must change together.
        /// </summary>
        private enum SubItems
        {
            ClientName = 1,
            Amount = 2,
            EmailTo = 3,
            EmailCC = 4,
            EmailBCC = 5,
            EmailSubject = 6,
            EmailMessage = 7,
            ReportAttachmentName = 8,
            PrintDate = 9,
            EmailSentDate = 10,
            SentFrom = 11,
            SentTo = 12,
            /// <summary>
            /// From here on the columns have zero width. They hold the record numbers and the
            /// unresolved templates, which the user never sees.
            /// </summary>
            JobRecord = 13,
            ClientRecord = 14,
            EmailDefault = 15,
            DefaultSubject = 16,
            DefaultMessage = 17,
            DefaultFileName = 18
        }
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
        private System.Windows.Forms.Button _Btn_Cmd_5;
        private System.Windows.Forms.Label lblEmailOptions;
        private System.Windows.Forms.ColumnHeader printDate;
        private System.Windows.Forms.Button _Btn_Cmd_3;
        private System.Windows.Forms.Button _Btn_Cmd_4;
        public Label label8;
        internal MBPrinterCombo PrinterList;
        public Button btnRefresh;
        public Button cmdDrillDown;
        private ColumnHeader clientName;
        /// <summary>
        /// Indexed 1 to 5 to match the cases in Btn_Cmd_Click. Slot 0 stays null, so every loop
        /// over the array starts at index 1 or higher.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[6];
        public VbxTextBox[] Text1 = new VbxTextBox[8];
        /// <summary>
        /// Indexed 1 High, 2 Normal, 3 Low, with slot 0 unused. EmailDocuments copies the index of
        /// the checked button into EmailPriority.
        /// </summary>
        public RadioButton[] optPriority = new System.Windows.Forms.RadioButton[4];
        /// <summary>
        /// Builds the layout and wires the handlers. All five command buttons route to
        /// Btn_Cmd_Click, and the Email button is the AcceptButton. The four action buttons start
        /// disabled until a row is checked. The list's MouseDown event is wired to
        /// lstEmailRecipients_MouseUp, and Normal importance starts checked.
        /// </summary>
        [DebuggerStepThrough()]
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.chk_SaveAsAttachment = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.pnlRecipients = new System.Windows.Forms.Panel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lstEmailRecipients = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
            this.jobName = new System.Windows.Forms.ColumnHeader();
            this.clientName = new System.Windows.Forms.ColumnHeader();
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
            this.clientRecord = new System.Windows.Forms.ColumnHeader();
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
            this.btnRefresh.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefresh.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Refresh_Blue;
            this.btnRefresh.Location = new System.Drawing.Point(521, 10);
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
            this.cmdDrillDown.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.cmdDrillDown.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDrillDown.Location = new System.Drawing.Point(562, 10);
            this.cmdDrillDown.Name = "cmdDrillDown";
            this.cmdDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDrillDown.Size = new System.Drawing.Size(90, 25);
            this.cmdDrillDown.TabIndex = 4;
            this.cmdDrillDown.Text = "Drill Down";
            this.ToolTip1.SetToolTip(this.cmdDrillDown, "Display client/job");
            this.cmdDrillDown.UseVisualStyleBackColor = true;
            this.cmdDrillDown.Click += new System.EventHandler(this.cmdDrillDown_Click);
            // 
            // _Btn_Cmd_1
            // 
            this._Btn_Cmd_1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_1.Location = new System.Drawing.Point(690, 2);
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
            this._Btn_Cmd_2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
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
            this._Btn_Cmd_4.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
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
            this.ToolTip1.SetToolTip(this._Btn_Cmd_4, "Email this report to selected recipients with an Email To address and print thos" +
        "e without");
            this._Btn_Cmd_4.UseVisualStyleBackColor = true;
            this._Btn_Cmd_4.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_3
            // 
            this._Btn_Cmd_3.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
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
            this.ToolTip1.SetToolTip(this._Btn_Cmd_3, "Email this report to selected recipients with an Email To address and print all " +
        "selected");
            this._Btn_Cmd_3.UseVisualStyleBackColor = true;
            this._Btn_Cmd_3.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_5
            // 
            this._Btn_Cmd_5.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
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
            this.pnlRecipients.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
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
            this.btnPreview.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnPreview.BackColor = System.Drawing.SystemColors.Control;
            this.btnPreview.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnPreview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPreview.Location = new System.Drawing.Point(656, 10);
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
            this.lstEmailRecipients.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.lstEmailRecipients.CheckBoxes = true;
            this.lstEmailRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.jobName,
            this.clientName,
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
            this.lstEmailRecipients.Size = new System.Drawing.Size(754, 157);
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
            this.jobName.Width = 100;
            // 
            // clientName
            // 
            this.clientName.Text = "Client";
            this.clientName.Width = 100;
            // 
            // amount
            // 
            this.amount.Text = "Amount Due";
            this.amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.amount.Width = 80;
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
            // clientRecord
            // 
            this.clientRecord.Text = "Client";
            this.clientRecord.Width = 0;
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
            this.pnl_EmailOptions.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.pnl_EmailOptions.Controls.Add(this.panel2);
            this.pnl_EmailOptions.Controls.Add(this.pnlOptions);
            this.pnl_EmailOptions.Location = new System.Drawing.Point(0, 287);
            this.pnl_EmailOptions.Name = "pnl_EmailOptions";
            this.pnl_EmailOptions.Size = new System.Drawing.Size(784, 120);
            this.pnl_EmailOptions.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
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
            this.pnlSaveAsAttachment.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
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
            this.label8.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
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
            this.PrinterList.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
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
            this.MainMenu1.Size = new System.Drawing.Size(206, 27);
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
            this.Mnu_EditRecipients.ShortcutKeys = (System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control);
            this.Mnu_EditRecipients.Size = new System.Drawing.Size(197, 22);
            this.Mnu_EditRecipients.Text = "Edit &Recipients";
            this.Mnu_EditRecipients.Click += new System.EventHandler(this.Mnu_EditRecipients_Click);
            // 
            // Mnu_EditDetail
            // 
            this.Mnu_EditDetail.Name = "Mnu_EditDetail";
            this.Mnu_EditDetail.ShortcutKeys = (System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control);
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
            // EmailReminderDocuments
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
            this.MinimumSize = new System.Drawing.Size(788, 440);
            this.Name = "EmailReminderDocuments";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ND";
            this.Text = "Overdue Reminder Distribution";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReminderDocument_FormClosed);
            this.Load += new System.EventHandler(this.ReminderDocument_Load);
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
        /// <summary>
        /// Places each button at the index that Btn_Cmd_Click treats as its action: 1 Close, 2
        /// Email, 3 Email and Print All, 4 Email and Print Non-Email Only, 5 Print.
        /// </summary>
        void InitializeBtn_Cmd()
        {
            this.Btn_Cmd[1] = _Btn_Cmd_1;
            this.Btn_Cmd[2] = _Btn_Cmd_2;
            this.Btn_Cmd[3] = _Btn_Cmd_3;
            this.Btn_Cmd[4] = _Btn_Cmd_4;
            this.Btn_Cmd[5] = _Btn_Cmd_5;
        }
        /// <summary>
        /// Fills optPriority by the number in each radio button's name, which puts High at 1,
        /// Normal at 2 and Low at 3.
        /// </summary>
        void InitializeoptPriority()
        {
            this.optPriority[3] = _optPriority_3;
            this.optPriority[2] = _optPriority_2;
            this.optPriority[1] = _optPriority_1;
        }
        #endregion
        /// <summary>
        /// Lays out the panels, loads the printer and default text settings, builds one list row
        /// per entry in AvailableReminderDocumentsData, overlays recipients from email history and
        /// resolves the templates. All database reads share one connection, which is disposed
        /// before the window state is applied.
        /// </summary>
        private void ReminderDocument_Load(Object eventSender, EventArgs eventArgs)
        {
            // Taken before anything changes Text, for use by ReminderDocument_Shown.
            formBasicCaption = Text;

            // Suppresses printer-change handling while PrinterList is populated below; it is
            // cleared near the end of Load.
            isLoading = true;
            int argiConTyp = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref argiConTyp, "mscfld", this, false);

            // Stacks the bottom panels upward from the button bar. With the designer sizes at a
            // dpi factor of 1, the button bar top is 408, so the options panel lands at 288 and
            // the save-as-attachment panel at 240. The recipients panel then fills from the menu
            // height down to 240.
            pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
            //
            //Save to as an attachment
            pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;

            //Documents
            pnlRecipients.Top = Mnu_File.Height;
            pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;
            // Leaves a 4-pixel gap, scaled by dpiFactor, below the list, and stops the list's
            // right edge one pixel inside the Preview button's right edge.
            lstEmailRecipients.Height = pnlRecipients.Height - lstEmailRecipients.Top - (int)(4 * GlobalConstants.dpiFactor);
            lstEmailRecipients.Width = btnPreview.Right - lstEmailRecipients.Left - 1;
            // The sorter is attached here so that every later Sort call in ColumnClick orders rows
            // through it.
            listViewColumnSorter = new ListViewColumnSorter();
            this.lstEmailRecipients.ListViewItemSorter = this.listViewColumnSorter;
            // Populating and setting Text can raise SelectedIndexChanged, and isLoading keeps
            // SetupSelectedPrinter from acting on it. The initial choice follows the printer shown
            // on the shared report-printing form.
            PrinterList.Populate(PrinterSetup.PrinterName);
            PrinterList.Text = ReportPrinting.DefInstance.PrinterList.Text;
            // Captured once. Every later query rewrite starts from this text and is restored to
            // it.
            OriginalQuery = ReportManager.GlobalValues.RptSql; // The original query
            //Export to the left of the close
            Btn_Cmd[2].Left = Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int)(4 * GlobalConstants.dpiFactor);
            // The Email button goes just left of Close, and each further button goes left of the
            // previous one with a 4-pixel gap scaled by dpiFactor. At factor 1 with Close at 690:
            // Email 690-80-4 = 606, Email and Print All 606-132-4 = 470, Email and Print Non-Email
            // Only 470-208-4 = 258, Print 258-80-4 = 174.
            Btn_Cmd[3].Left = Btn_Cmd[2].Left - Btn_Cmd[3].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[4].Left = Btn_Cmd[3].Left - Btn_Cmd[4].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[5].Left = Btn_Cmd[4].Left - Btn_Cmd[5].Width - (int)(4 * GlobalConstants.dpiFactor);

            // In client mode the first column becomes a narrow unlabelled one of 30 scaled pixels,
            // and the attachment checkbox text names the client record.
            if (IsService)
            {
                lstEmailRecipients.Columns[0].Width = (int)(30 * GlobalConstants.dpiFactor);
                lstEmailRecipients.Columns[0].Text = string.Empty;

                chk_SaveAsAttachment.Text = "Save sent document as an attachment to the client record";
            }

            // One connection serves every lookup in Load and is disposed before the window state
            // is applied.
            using (Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Must run before ConfigureEmailOptionsPanel, which decides the panel's visibility
                // from the EmailMethod loaded here.
                this.Get_Connection_Info(connection);


                ConfigureEmailOptionsPanel();


                //
                // Default message data
                //
                string columName = MBString.Str_Pad_Wrd("DocumentEmailSettings" + ReportManager.GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper(); //Replicate the report name in the data base to 
                // Looks up the per-report text settings under a key built from the report file
                // name, passed through Str_Pad_Wrd with 150 and uppercased. The stored value holds
                // subject, message and attachment name in that order, separated by CHR165.
                string selectStatement = DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", columName, "dtanme");
                if (selectStatement.Length > 0)
                {

                    // Each Str_Nxt_Stx call takes the text up to the next separator and removes it
                    // from selectStatement, so the three calls must stay in this order.
                    thisDefaultSubject = MBString.Str_Nxt_Stx(ref selectStatement, GlobalValues.CHR165);
                    thisDefaultMessage = MBString.Str_Nxt_Stx(ref selectStatement, GlobalValues.CHR165);
                    thisDefaultReportName = MBString.Str_Nxt_Stx(ref selectStatement, GlobalValues.CHR165);
                }
                else
                {
                    // With no per-report setting, falls back to the last settings saved for
                    // reminders. Client mode uses a separate key.
                    columName = "LastReminderEmailSettings";
                    if (IsService)
                    {
                        columName = "LastServiceReminderEmailSettings";
                    }
                    selectStatement = DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", columName, "dtanme");
                    if (selectStatement.Length > 0)
                    {

                        thisDefaultSubject = MBString.Str_Nxt_Stx(ref selectStatement, GlobalValues.CHR165);
                        thisDefaultMessage = MBString.Str_Nxt_Stx(ref selectStatement, GlobalValues.CHR165);
                        thisDefaultReportName = MBString.Str_Nxt_Stx(ref selectStatement, GlobalValues.CHR165);
                    }
                    else
                    {
                        // The last fallback builds defaults from the company name. A name of X
                        // gives the subject and attachment name "X Overdue Reminder" and a fixed
                        // message.
                        String cmpanyName = DataAccess.MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");
                        thisDefaultSubject = cmpanyName + " Overdue Reminder";
                        thisDefaultReportName = thisDefaultSubject;
                        thisDefaultMessage = "See attached overdue reminder";
                    }
                }


                // Builds one row per source entry: the item text plus 18 subitems in SubItems
                // order. EmailDefault and the template columns repeat the visible values so later
                // edits can re-resolve them. CC and BCC start empty.
                foreach (Reporting.ReminderDocumentData documentData in AvailableReminderDocumentsData)
                {
                    ListViewItem thisItem = new ListViewItem();
                    thisItem.Text = documentData.JobName; //text
                    thisItem.SubItems.Add(documentData.ClientName); //1,  ClientName,
                    thisItem.SubItems.Add(MBString.Str_Fmt_Num(documentData.AmountDue)); //2,  Amount Due,
                    thisItem.SubItems.Add(documentData.Email); //3,  Email To,
                    thisItem.SubItems.Add(""); //4,  Email CC,
                    thisItem.SubItems.Add(""); //5,  Email BCC,
                    thisItem.SubItems.Add(thisDefaultSubject); //6,  Email Subject,
                    thisItem.SubItems.Add(thisDefaultMessage);//7,  Email Message,
                    thisItem.SubItems.Add(thisDefaultReportName); //8,  Report Name,
                    thisItem.SubItems.Add(documentData.PrintDate); //9,  Print Date,
                    thisItem.SubItems.Add(documentData.EmailDate); //10, last emailed date
                    thisItem.SubItems.Add(documentData.EmailFrom); //11, from
                    thisItem.SubItems.Add(documentData.EmailTo); //12, to 
                    thisItem.SubItems.Add(documentData.JobNumber.ToString()); //13, job
                    thisItem.SubItems.Add(documentData.ClientNumber.ToString()); //14, client
                    thisItem.SubItems.Add(documentData.Email); //15, Deafult Email To,
                    thisItem.SubItems.Add(thisDefaultSubject); //16,  Deafult Email Subject,
                    thisItem.SubItems.Add(thisDefaultMessage);//17,  Default Message,
                    thisItem.SubItems.Add(thisDefaultReportName); //18,  Default Report Name
                    lstEmailRecipients.Items.Add(thisItem);

                }



                // Replaces To, CC and BCC with the stored email history where a history row
                // exists. Client history is used when the row's client record is non-zero;
                // otherwise job history by job record. The history value is tab-separated in
                // sentto, sentcc, sntbcc order.
                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    string historyTable = "clneml";
                    // Indexes 14 and 13 are the ClientRecord and JobRecord columns.
                    Decimal recordNuimber = MBString.Str_Num_Val(item.SubItems[14].Text);
                    if (recordNuimber == 0)
                    {
                        historyTable = "jobeml";
                        recordNuimber = MBString.Str_Num_Val(item.SubItems[13].Text);
                    }
                    String historyLine = DataAccess.MiddleMan.GetField(connection, historyTable, "sentto,sentcc,sntbcc", recordNuimber.ToString(), "recnum");
                    if (historyLine.Length > 0)
                    {

                        item.SubItems[(int)SubItems.EmailTo].Text = MBString.Str_Nxt_Stx(ref historyLine, "\t");
                        item.SubItems[(int)SubItems.EmailCC].Text = MBString.Str_Nxt_Stx(ref historyLine, "\t");
                        item.SubItems[(int)SubItems.EmailBCC].Text = MBString.Str_Nxt_Stx(ref historyLine, "\t");
                    }
                }

                // Selects the first row so that the menu edits, preview and drill-down have a
                // target from the start.
                lstEmailRecipients.Items[0].Selected = true;

                // Client mode resolves only client placeholders. Job mode resolves job
                // placeholders first and then client ones. This list must be filled before the
                // UpdateAll calls below, which resolve nothing while it is empty.
                if (IsService)
                {
                    messageTables.Add("reccln"); //Client
                }
                else
                {
                    messageTables.Add("actrec"); //Job
                    messageTables.Add("reccln"); //Client
                }
                // Resolves the loaded templates for every row and stores them back as each row's
                // template columns.
                UpdateAllSubjects(connection, thisDefaultSubject);
                UpdateAllMessages(connection, thisDefaultMessage);
                UpdateAllFileNames(connection, thisDefaultReportName);

                // The attachment checkbox default is stored per report as the text of a bool,
                // written by chk_SaveAsAttachment_Click. A stored value other than TRUE, in any
                // case, unchecks the box; no stored value leaves the designer state.
                columName = MBString.Str_Pad_Wrd("DocumentEmailAttachmentSetting" + ReportManager.GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper(); //Replicate the report name in the data base
                selectStatement = DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", columName, "dtanme");
                if (selectStatement.Length > 0)
                {
                    chk_SaveAsAttachment.Checked = (selectStatement.ToUpper() == "TRUE");
                }
            }

            // Printer changes are handled normally from here on.
            isLoading = false;

            WindowState = UIManagement.FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Writes the resolved message into every row's EmailMessage column. Each
        /// &lt;&lt;table.column&gt;&gt; placeholder is replaced with the value read for the row's
        /// job or client record, and a non-empty template is stored in DefaultMessage. The caller's
        /// connection is reused for every lookup in the pass.
        /// </summary>
        private void UpdateAllMessages(Connection connection, String defaultMessage)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string message = String.Empty;
                if(String.IsNullOrEmpty(defaultMessage))
                {
                    message =  item.SubItems[(int)SubItems.DefaultMessage].Text;
                }
                message = defaultMessage;
                // Placeholders are matched by fixed offsets: "<<", a 6-letter table, ".", a
                // 6-letter column, ">>". For "<<reccln.abcdef>>" at index 0, the column starts at
                // 9 and is 6 long. So abcdef is read from reccln for the row's client record, and
                // the whole 17-character token is replaced.
                if (message.Contains("<<"))
                {
                    foreach (string tableName in messageTables)
                    {
                        while (message.Contains("<<" + tableName))
                        {
                            string previousMessage = message;
                            // Needs more than 15 characters from the token start, that is, at
                            // least one character after the column name. A shorter tail is not
                            // looked up, and the loop then exits because the text did not change.
                            if (message.Length > message.IndexOf("<<" + tableName) + 15)
                            {
                                // The length test above guarantees the text is longer than 15
                                // characters, so the Min always yields 6.
                                string column = message.Substring(message.IndexOf("<<" + tableName) + 9, Math.Min(message.Length, 6));

                                string fieldvalue = String.Empty;
                                switch (tableName)
                                {
                                    case "actrec":
                                        fieldvalue = DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(item.SubItems[(int)ZalriRix.MasterBuilder.Forms.Common.EmailReminderDocuments.SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        fieldvalue = DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(item.SubItems[(int)ZalriRix.MasterBuilder.Forms.Common.EmailReminderDocuments.SubItems.ClientRecord].Text).ToString(), "recnum");
                                        break;
                                }

                                // Replace removes every occurrence of the same token at once. If
                                // the exact token text is absent, for example when ">>" does not
                                // follow the column, nothing changes.
                                message = message.Replace("<<" + tableName + "." + column + ">>", fieldvalue);
                            }


                            // Ends the while loop when a pass changed nothing. Otherwise a token
                            // that cannot be resolved would keep Contains true forever.
                            if (message == previousMessage)
                            {
                                break;
                            }
                        }
                    }
                }
                item.SubItems[(int)SubItems.EmailMessage].Text = message;
                // An empty template leaves the row's stored default message as it was.
                if(!String.IsNullOrEmpty(defaultMessage))
                {
                    item.SubItems[(int)SubItems.DefaultMessage].Text = defaultMessage;
                }

            }
        }
        /// <summary>
        /// Resolves the subject placeholders for every row by the same fixed-offset rule as
        /// UpdateAllMessages, writing EmailSubject, and stores a non-empty template in
        /// DefaultSubject.
        /// </summary>
        private void UpdateAllSubjects(Connection connection, String defaultSubject)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                String subject = defaultSubject;
                if (String.IsNullOrEmpty(defaultSubject))
                {
                    subject = item.SubItems[(int)SubItems.DefaultSubject].Text;
                }
                subject = defaultSubject;
                // Tables are tried in messageTables order, so in job mode actrec placeholders are
                // replaced before reccln ones.
                if (subject.Contains("<<"))
                {
                    foreach (string tableName in messageTables)
                    {
                        while (subject.Contains("<<" + tableName))
                        {
                            string previousSubject = subject;
                            if (subject.Length > subject.IndexOf("<<" + tableName) + 15)
                            {
                                string column = subject.Substring(subject.IndexOf("<<" + tableName) + 9, Math.Min(subject.Length, 6));

                                string fieldvalue = String.Empty;
                                switch (tableName)
                                {
                                    case "actrec":
                                        fieldvalue = DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(item.SubItems[(int)ZalriRix.MasterBuilder.Forms.Common.EmailReminderDocuments.SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        fieldvalue = DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(item.SubItems[(int)ZalriRix.MasterBuilder.Forms.Common.EmailReminderDocuments.SubItems.ClientRecord].Text).ToString(), "recnum");
                                        break;
                                }

                                subject = subject.Replace("<<" + tableName + "." + column + ">>", fieldvalue);
                            }


                            if (subject == previousSubject)
                            {
                                break;
                            }
                        }
                    }
                }
                item.SubItems[(int)SubItems.EmailSubject].Text = subject;
                if (!String.IsNullOrEmpty(defaultSubject))
                {
                    item.SubItems[(int)SubItems.DefaultSubject].Text = defaultSubject;
                }
                

            }
        }

        /// <summary>
        /// Resolves attachment-name templates into ReportAttachmentName. An empty argument
        /// re-resolves each row's own DefaultFileName template, so edits made to single rows
        /// survive. A non-empty argument replaces every row's template.
        /// </summary>
        private void UpdateAllFileNames(Connection connection, String defaultAttachementFileName)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                String attachementFileName = defaultAttachementFileName;
                if (String.IsNullOrEmpty(defaultAttachementFileName))
                {
                    attachementFileName = item.SubItems[(int)SubItems.DefaultFileName].Text;
                }
                else
                {
                    attachementFileName = defaultAttachementFileName;
                }
                if (attachementFileName.Contains("<<"))
                {
                    foreach (string tableName in messageTables)
                    {
                        while (attachementFileName.Contains("<<" + tableName))
                        {
                            string previousAttachementFileName = attachementFileName;
                            // Same fixed-offset token rule as in UpdateAllMessages; a token that
                            // cannot be resolved stays as typed in the file name.
                            if (attachementFileName.Length > attachementFileName.IndexOf("<<" + tableName) + 15)
                            {
                                string column = attachementFileName.Substring(attachementFileName.IndexOf("<<" + tableName) + 9, Math.Min(attachementFileName.Length, 6));

                                string fieldvalue = String.Empty;
                                switch (tableName)
                                {
                                    case "actrec":
                                        fieldvalue = DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(item.SubItems[(int)ZalriRix.MasterBuilder.Forms.Common.EmailReminderDocuments.SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        fieldvalue = DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(item.SubItems[(int)ZalriRix.MasterBuilder.Forms.Common.EmailReminderDocuments.SubItems.ClientRecord].Text).ToString(), "recnum");
                                        break;
                                }

                                attachementFileName = attachementFileName.Replace("<<" + tableName + "." + column + ">>", fieldvalue);
                            }


                            if (attachementFileName == previousAttachementFileName)
                            {
                                break;
                            }
                        }
                    }
                }
                // Only the resolved name is used when sending or saving. The template stays in
                // DefaultFileName for later edits and refreshes.
                item.SubItems[(int)SubItems.ReportAttachmentName].Text = attachementFileName;
                if(!String.IsNullOrEmpty(defaultAttachementFileName))
                {
                    item.SubItems[(int)SubItems.DefaultFileName].Text = defaultAttachementFileName;
                }
                

            }
        }


        /// <summary>
        /// Dispatches all five command buttons by their index in Btn_Cmd. The email cases validate
        /// settings and required fields first and return before anything is sent when something is
        /// missing; the print cases run after the email pass. The query is reset to OriginalQuery
        /// first, so the split below always starts from the loaded report query, not from one
        /// narrowed by an earlier run.
        /// </summary>
        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            String queryFields = String.Empty;
            String queryFromTable = String.Empty;
            ReportManager.GlobalValues.RptSql = OriginalQuery;

            String table = string.Empty;
            String childHistoryTable = string.Empty;
            // History rows go to clndoc for clients and jobdoc for jobs, and record filters are
            // placed on reccln or actrec.
            if (IsService)
            {
                table = "reccln";
                childHistoryTable = "clndoc";
            }
            else
            {
                table = "actrec";
                childHistoryTable = "jobdoc";
            }

            string queryWhereClause = string.Empty; //Where clause of the original query
            string queryOrderBy = string.Empty; //Order by clause of the original querry
            string queryTables = string.Empty;
            string reportFieldsClause = string.Empty; // fields in the original query 

            // Close needs no query parts, so the split is skipped for index 1.
            if (System.Array.IndexOf(Btn_Cmd, eventSender) != 1)
            {
                JobSecurity.GetSQLParts(ReportManager.GlobalValues.RptSql, out reportFieldsClause, out queryTables, out queryWhereClause, out queryOrderBy);
            }

            switch (System.Array.IndexOf(Btn_Cmd, eventSender))
            {
                case 1: //close
                    Close();
                    break;
                case 2: //email all
                    // Email only: every checked row must have an Email To address, as well as a
                    // subject and an attachment name.
                    if (IsInvalidEmailSettings()) return;
                    if (MissingEmailRequiredFields(true))
                    {
                        return;
                    }

                    EmailDocuments(table, queryWhereClause, reportFieldsClause, queryTables, queryOrderBy, childHistoryTable);
                    break;
                case 3: //email and print all
                    // The mixed modes check only rows that have an Email To, since rows without
                    // one are printed rather than emailed.
                    if (IsInvalidEmailSettings()) return;
                    if (MissingEmailRequiredFields(false))
                    {
                        return;
                    }
                    EmailDocuments(table, queryWhereClause, reportFieldsClause, queryTables, queryOrderBy, childHistoryTable);
                    // Prints every checked row, whether or not it was emailed.
                    DoPrintingProcess( false, false, table, queryWhereClause, reportFieldsClause, queryTables, queryOrderBy, childHistoryTable);
                    break;
                case 4://email and print only those not eamailed
                    if (IsInvalidEmailSettings()) return;
                    if (MissingEmailRequiredFields(false))
                    {
                        return;
                    }
                    EmailDocuments(table, queryWhereClause, reportFieldsClause, queryTables, queryOrderBy, childHistoryTable);
                    // Prints only checked rows whose Email To is empty.
                    DoPrintingProcess( false, true, table, queryWhereClause, reportFieldsClause, queryTables, queryOrderBy, childHistoryTable);
                    break;
                case 5: //print only
                    // Print only. With the attachment option on, every checked row is also saved
                    // as an attachment.
                    DoPrintingProcess( true, false, table, queryWhereClause, reportFieldsClause, queryTables, queryOrderBy, childHistoryTable);    
                    break;
            }
        }

        /// <summary>
        /// The title is recomputed on Shown, when the final width is known.
        /// </summary>
        private void ReminderDocument_Shown(object sender, EventArgs e)
        {
            Text = UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption,Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Returns true when the current user's email method fails validation, after telling the
        /// user and opening the email settings dialog. Any other validation result counts as valid.
        /// </summary>
        private bool IsInvalidEmailSettings()
        {
            string errMsg = string.Empty;
            ZalriRix.ReportManager.EmailHandler.IsValidResult result;
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                result = ZalriRix.ReportManager.EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, EmailMethod);
            }
            if (result == ZalriRix.ReportManager.EmailHandler.IsValidResult.Invalid)
            {
                errMsg = "Your email settings are either missing or are not valid.";
            }

            if (errMsg.Length > 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to send email. " + errMsg);
                // PerformClick runs cmd_ChangeEmail_Click, which reloads the address and the panel
                // layout after the dialog closes.
                cmd_ChangeEmail.PerformClick();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stops at the first checked row that fails and reports only that row. With isEmailOnly,
        /// every checked row must have Email To; without it, rows lacking Email To are skipped
        /// entirely. Every included row must also have a subject and an attachment name.
        /// </summary>
        private bool MissingEmailRequiredFields(bool isEmailOnly)
        {
            // Return True when a checked row that will be emailed is missing required email settings
            foreach (ListViewItem checkedItem in lstEmailRecipients.CheckedItems)
            {
                bool missingToAddress = false;
                bool missingSubject = false;
                bool missingReportFileName = false;

                bool include = false;
                if (isEmailOnly)
                {
                    include = true;
                    if ((checkedItem.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
                    {
                        missingToAddress = true;
                    }
                }
                else
                {
                    if ((checkedItem.SubItems[(int)SubItems.EmailTo].Text.Length > 0))
                    {
                        include = true;
                    }
                }

                if (include)
                {
                    if ((checkedItem.SubItems[(int)SubItems.EmailSubject].Text.Length == 0))
                    {
                        missingSubject = true;
                    }
                    if ((checkedItem.SubItems[(int)SubItems.ReportAttachmentName].Text.Length == 0))
                    {
                        missingReportFileName = true;
                    }
                }
                // Builds the list of missing names for the message. For a row missing only its
                // subject, the message for a job named J reads "Unable to send email for J job.
                // Missing required Email Subject."
                if ((missingToAddress || missingSubject || missingReportFileName))
                {
                    string missingFields = string.Empty;
                    string and = string.Empty;
                    if ((missingToAddress))
                    {
                        missingFields = " Email To";
                        and = "and";

                    }
                    if ((missingSubject))
                    {
                        if ((missingToAddress && missingReportFileName))
                        {
                            and = ",";
                        }
                        missingFields = missingFields + and + " Email Subject";
                        and = "and";
                    }
                    if ((missingReportFileName))
                    {
                        missingFields = missingFields + and + " Report Attachement Name";
                    }
                    // Client mode names the row as a recipient, job mode as a job.
                    String line = " to " + checkedItem.Text;
                    if (!IsService)
                    {
                        line = " for " + checkedItem.Text + " job";
                    }
                    MBMessageBox.mbMsgBox("Unable to send email" + line + ". Missing required" + missingFields + ".");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends one email per checked row that has an Email To. Each row's report is generated by
        /// narrowing the query to that one record, rendered through the PDF export printer and sent
        /// by DocumentEmailer. A successful send writes a history row and stamps the list row. A
        /// failed send ends the run at once through ResetReport, and later rows are not sent.
        /// </summary>
        private void EmailDocuments(String table, String whereClause, String queryFields, String queryTables, String orderBy, String childHistoryTable)
        {
            // Flags the shared report state for email output before anything is generated.
            // DoPrintingProcess clears the flag again.
            ReportManager.GlobalValues.IsEmailOutput = true;
            reportIntializer._isEmailOrFax = true;
            // Controls stay disabled during the send. ResetReport and the missing-printer branch
            // re-enable them.
            EnableControls(false);
            SelectedReminderDocuments.Clear();
            foreach (ListViewItem checkedItem in lstEmailRecipients.CheckedItems)
            {
                if (checkedItem.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                {
                    SelectedReminderDocumentData selectedDocument = new SelectedReminderDocumentData();
                    selectedDocument.JobNumber = MBString.Str_Num_Val(checkedItem.SubItems[(int)SubItems.JobRecord].Text);
                    selectedDocument.ClientNumber = MBString.Str_Num_Val(checkedItem.SubItems[(int)SubItems.ClientRecord].Text);
                    selectedDocument.PrintDate = checkedItem.SubItems[(int)SubItems.PrintDate].Text;
                    selectedDocument.EmailSentDate = checkedItem.SubItems[(int)SubItems.EmailSentDate].Text;
                    selectedDocument.EmailTo = checkedItem.SubItems[(int)SubItems.EmailTo].Text;
                    selectedDocument.EmailCC = checkedItem.SubItems[(int)SubItems.EmailCC].Text;
                    selectedDocument.EmailBCC = checkedItem.SubItems[(int)SubItems.EmailBCC].Text;
                    selectedDocument.EmailSubject = checkedItem.SubItems[(int)SubItems.EmailSubject].Text;
                    selectedDocument.EmailMessage = checkedItem.SubItems[(int)SubItems.EmailMessage].Text;
                    // With the copy option, the sender's address is added to BCC, joined by "; "
                    // when BCC already has an address: "a@x" becomes "a@x; me@y".
                    if (chk_SendCopy.Checked)
                    {
                        if (selectedDocument.EmailBCC.Length > 0)
                        {
                            selectedDocument.EmailBCC = selectedDocument.EmailBCC + "; " + txtEmailAddress.Text;
                        }
                        else
                        {
                            selectedDocument.EmailBCC = selectedDocument.EmailBCC + txtEmailAddress.Text; 
                        }
                        
                    }
                    selectedDocument.ReportName = checkedItem.SubItems[(int)SubItems.ReportAttachmentName].Text;
                    // The parent record is the client number in client mode and the job number
                    // otherwise. It travels with the row to DocumentEmailer.
                    if (IsService)
                    {
                        selectedDocument.ParentRecord = selectedDocument.ClientNumber;
                    }
                    else
                    {
                        selectedDocument.ParentRecord = selectedDocument.JobNumber;
                    }
                    SelectedReminderDocuments.Add(selectedDocument);

                }

            }
            reportIntializer.DocumentSettingForEmail.SendReadReceipt = chk_Receipt.Checked;
            reportIntializer.DocumentSettingForEmail.ParentTable = ParentTableName;
            reportIntializer.DocumentSettingForEmail.OwnerTable = OwnerTableName;
            reportIntializer.DocumentSettingForEmail.SaveReportAsAttachment = chk_SaveAsAttachment.Checked;
            // The radio buttons share one container, so at most one is checked. The priority
            // becomes its index: 1 High, 2 Normal or 3 Low.
            for (int indx = 1; indx <= 3; indx++)
            {
                if (optPriority[indx].Checked)
                {
                    reportIntializer.DocumentSettingForEmail.EmailPriority = indx;
                }
            }


            // Nothing is generated when no checked row has an Email To.
            if (SelectedReminderDocuments != null && SelectedReminderDocuments.Count > 0)
            {

                // Emailing needs the PDF export printer whatever printer is chosen in PrinterList.
                // Without it the run stops before anything is sent.
                if (PrinterSetup.IsPDFPrinterAvailable())
                {
                    PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                    PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    reportIntializer._isEmailOrFax = true;

                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The \'Sage 100 Contractor PDF Export\' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    EnableControls(true);
                    return; //cannot continue without acorrect printer
                }
                foreach (var docData in SelectedReminderDocuments)
                {
                    // Clears the previous record's generated report before building the next one.
                    ReportManager.ReportUtilities.ResetReportFile();

                    // Narrows the saved filter to one record. With filter W and job 42 this gives
                    // "W And  actrec.recnum = 42"; with no filter, " actrec.recnum = 42".
                    string internalWhereClause = whereClause;
                    if (internalWhereClause.Length > 0)
                    {
                        internalWhereClause = internalWhereClause + " And ";
                    }
                    decimal parentRecordNum;
                    parentRecordNum = 0;
                    if (table == "actrec")
                    {
                        parentRecordNum = docData.JobNumber;
                        internalWhereClause = internalWhereClause + " " + table + ".recnum = " + docData.JobNumber;
                    }
                    else
                    {
                        parentRecordNum = docData.ClientNumber;
                        internalWhereClause = internalWhereClause + " " + table + ".recnum = " + docData.ClientNumber;
                    }
                    // Rpt00020000 reads the global RptSql, so the narrowed query must be in place
                    // before the call.
                    ReportManager.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + internalWhereClause;
                    if (orderBy.Length > 0)
                    {
                        
                        ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + orderBy;
                    }
                    
                    ReportManager.StandardReports.Rpt00020000(ReportDocumentLines, null);

                    string report = string.Empty;
                    // Title passed with the email. In client mode it is the job name of the
                    // matching client. In job mode it is the client name, or the job name when the
                    // client name is empty.
                    if(IsService)
                    {
                        report = AvailableReminderDocumentsData.Where(x => x.ClientNumber == docData.ClientNumber).Select(x => x.JobName).FirstOrDefault();
                    }
                    else
                    {
                        report = AvailableReminderDocumentsData.Where(x => x.JobNumber == docData.JobNumber).Select(x => x.ClientName).FirstOrDefault();
                        if (report == null || report.Length == 0)
                        {
                            report = AvailableReminderDocumentsData.Where(x => x.JobNumber == docData.JobNumber).Select(x => x.JobName).FirstOrDefault();
                        }
                    }
                    
                    // A false return stops the whole run. ResetReport restores the query and
                    // re-enables the controls.
                    if (!ZalriRix.MasterBuilder.Reporting.DocumentEmailer.SentEmailReminderDocument(docData, report, parentRecordNum, reportIntializer.DocumentSettingForEmail))
                    {
                        ResetReport();
                        return;
                    }

                    
                    // Bookkeeping after a successful send. Any exception here is logged and the
                    // loop moves on to the next document.
                    try
                    {
                        using (NorveTor.SQL.Connection myConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            string initialRecord = string.Empty;
                            if (IsService)
                            {
                                // The parent row's _idnum becomes the history row's _idref,
                                // linking the child to its parent.
                                initialRecord = ZalriRix.DataAccess.MiddleMan.GetField(myConnection, table, "_idnum", docData.ClientNumber.ToString(), "recnum");
                            }
                            else
                            {
                                initialRecord = ZalriRix.DataAccess.MiddleMan.GetField(myConnection, table, "_idnum", docData.JobNumber.ToString(), "recnum");
                            }

                            // The variable named connection is the transaction. Each document's
                            // history row is committed on its own.
                            using (NorveTor.SQL.Transaction connection = myConnection.BeginTransaction())
                            {
                                List<RecordDataInfo> childValues = new List<RecordDataInfo>();
                                childValues.Add(new RecordDataInfo("_idref", initialRecord));

                                if (IsService)
                                {
                                    childValues.Add(new RecordDataInfo("recnum", docData.ClientNumber.ToString()));
                                }
                                else
                                {
                                    childValues.Add(new RecordDataInfo("recnum", docData.JobNumber.ToString()));
                                }

                                // method is 1 here in the email path; PrintedDocuments writes 2 in
                                // its print path.
                                childValues.Add(new RecordDataInfo("doctyp", "1"));
                                childValues.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                childValues.Add(new RecordDataInfo("method", "1"));
                                childValues.Add(new RecordDataInfo("sntfrm", txtEmailAddress.Text));
                                childValues.Add(new RecordDataInfo("sentto", docData.EmailTo));
                                childValues.Add(new RecordDataInfo("sentcc", docData.EmailCC));
                                childValues.Add(new RecordDataInfo("sntbcc", docData.EmailBCC));
                                MiddleMan.AddNewChildRecord(connection, childHistoryTable, childValues);
                                connection.Commit();
                            }
                        }

                        // Stamps the first list row with the matching record number. The break
                        // means that when the same record number appears twice, only the first row
                        // is updated.
                        for (int indx = 0; indx < lstEmailRecipients.Items.Count; indx++)
                        {
                            if (IsService)
                            {
                                if (MBString.Str_Num_Val(lstEmailRecipients.Items[indx].SubItems[(int)SubItems.ClientRecord].Text) == docData.ClientNumber)
                                {
                                    lstEmailRecipients.Items[indx].SubItems[(int)SubItems.EmailSentDate].Text = MBDate.CurDte();
                                    lstEmailRecipients.Items[indx].SubItems[(int)SubItems.SentTo].Text = docData.EmailTo;
                                    lstEmailRecipients.Items[indx].SubItems[(int)SubItems.SentFrom].Text = txtEmailAddress.Text;
                                    break;
                                }
                            }
                            else
                            {
                                if (MBString.Str_Num_Val(lstEmailRecipients.Items[indx].SubItems[(int)SubItems.JobRecord].Text) == docData.JobNumber)
                                {
                                    lstEmailRecipients.Items[indx].SubItems[(int)SubItems.EmailSentDate].Text = MBDate.CurDte();
                                    lstEmailRecipients.Items[indx].SubItems[(int)SubItems.SentTo].Text = docData.EmailTo;
                                    lstEmailRecipients.Items[indx].SubItems[(int)SubItems.SentFrom].Text = txtEmailAddress.Text;
                                    break;
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                    // A stop signal raised during generation ends the loop after the current
                    // document. ResetReport then clears it.
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        break;
                    }
                }
                ResetReport();
            }

        }
        /// <summary>
        /// Returns the shared report state to idle after an email run. It clears the stop signal
        /// and the generated report file, restores OriginalQuery and turns off the email flag.
        /// Re-enabling the controls also re-derives buttons 2 to 5 from the checked rows.
        /// </summary>
        void ResetReport()
        {
            PrintingStopLight.IsRed = false;
            ReportManager.ReportUtilities.ResetReportFile();
            ReportManager.GlobalValues.RptSql = OriginalQuery; //reset original query
            reportIntializer._isEmailOrFax = false;
            EnableControls(true);
        }

        /// <summary>
        /// Passes the current method to the settings dialog through the global DlgTxt and reads the
        /// choice back from it once the modal dialog closes. A changed, non-empty choice becomes
        /// EmailMethod and is saved as the user's method for reports. DlgTxt is then cleared, and
        /// the address and panel layout are reloaded because either may have changed.
        /// </summary>
        private void cmd_ChangeEmail_Click(Object eventSender, EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                GlobalConstants.DlgTxt = ZalriRix.ReportManager.EmailHandler.ServerOptionToString(EmailMethod);
                UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.EmailSettings.DefInstance, 1);
                if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != ZalriRix.ReportManager.EmailHandler.ServerOptionToString(EmailMethod))
                {
                    EmailMethod = ZalriRix.ReportManager.EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);

                    ZalriRix.ReportManager.EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, ZalriRix.ReportManager.EmailHandler.EmailSource.Reports, EmailMethod);

                }
                GlobalConstants.DlgTxt = String.Empty;
                Get_Connection_Info(connection);
                ConfigureEmailOptionsPanel();
            }
        }

        /// <summary>
        /// Shows or hides the left options panel (BCC copy, read receipt, importance) according to
        /// the one email method compared here. It then resizes the options strip and re-stacks the
        /// panels above the button bar. Height changes only when visibility changes: hiding takes
        /// it from 120 to panel2's 53 at designer sizes, so the save-as panel moves down and the
        /// list grows by 67 pixels.
        /// </summary>
        private void ConfigureEmailOptionsPanel()
        {
            if (!IsEmailingWithOutlook)
            {
                bool orgVisible = pnlOptions.Visible;
                pnlOptions.Visible = !(EmailMethod == ReportManager.EmailHandler.EmailMethod.Outlook);
                if (orgVisible)
                {
                    if (!pnlOptions.Visible)
                    {
                        pnl_EmailOptions.Height = panel2.Height;
                    }

                }
                else if (pnlOptions.Visible)
                {
                    pnl_EmailOptions.Height = pnlOptions.Height;
                }
                pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
                pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;
                pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;
            }

        }


        /// <summary>
        /// Prints the chosen checked rows in one report run and, if that run was not stopped, saves
        /// attachments. It first clears the email state left by EmailDocuments, so printing goes to
        /// the chosen printer. With nothing to print, it re-enables the controls and returns.
        /// </summary>
        private void DoPrintingProcess(bool isPrintOnly, bool printNonEmailOnly, String table, String whereClause, String queryFields, String queryTables, String orderBy, String childHistoryTable)
        {
            ReportManager.ReportUtilities.ResetReportFile();
            ReportManager.GlobalValues.RptSql = OriginalQuery; //reset original query
            reportIntializer._isEmailOrFax = false;
            ReportManager.GlobalValues.IsEmailOutput = false;
            EnableControls(false);

            List<decimal> recordsToPrint = GetRecordsToPrint(printNonEmailOnly);
            if (recordsToPrint.Count == 0)
            {
                EnableControls(true);
                return;
            }

            if (PrintedDocuments(table, recordsToPrint, whereClause, queryFields, queryTables, orderBy, childHistoryTable))
            {
                SavePrintedRecordAsAttachement(isPrintOnly, table, whereClause, queryFields, queryTables, orderBy);
            }

        }

        /// <summary>
        /// Runs only when the attachment option is checked. It regenerates each row's report one
        /// record at a time through the PDF export printer and files it with
        /// SaveReportAsAttachement. After an email-and-print run only checked rows without Email To
        /// are saved here; in print-only mode every checked row is.
        /// </summary>
        private void SavePrintedRecordAsAttachement(bool isPrintOnly, String table, String whereClause, String queryFields, String queryTables, String orderBy)
        {


            if (chk_SaveAsAttachment.Checked)
            {
                if (PrinterSetup.IsPDFPrinterAvailable())
                {
                    PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    reportIntializer._isEmailOrFax = true;
                    ReportManager.ReportUtilities.ResetReportFile();
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The \'Sage 100 Contractor PDF Export\' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    EnableControls(true);
                    return; //cannot continue without acorrect printer
                }

                // Rebuilt for the attachment pass, replacing any rows left from the email pass.
                SelectedReminderDocuments.Clear();
                foreach (ListViewItem checkedItem in lstEmailRecipients.CheckedItems)
                {
                    if (isPrintOnly || (checkedItem.SubItems[(int)SubItems.EmailTo].Text.Length == 0))//Save the restult as an attachment to the printed documents
                    {
                        SelectedReminderDocumentData selectedDocument = new SelectedReminderDocumentData();
                        selectedDocument.ReportName = checkedItem.SubItems[(int)SubItems.ReportAttachmentName].Text;
                        if (IsService)
                        {
                            selectedDocument.ParentRecord = MBString.Str_Num_Val(checkedItem.SubItems[(int)SubItems.ClientRecord].Text);
                            selectedDocument.ClientNumber = selectedDocument.ParentRecord;
                        }
                        else
                        {
                            selectedDocument.ParentRecord = MBString.Str_Num_Val(checkedItem.SubItems[(int)SubItems.JobRecord].Text);
                            selectedDocument.JobNumber = selectedDocument.ParentRecord;
                        }
                       
                        SelectedReminderDocuments.Add(selectedDocument);
                    }

                }

                // Same single-record narrowing as in EmailDocuments, with the filter on reccln in
                // client mode and actrec otherwise, since table was chosen by IsService.
                foreach (var docData in SelectedReminderDocuments)
                {
                    ReportManager.ReportUtilities.ResetReportFile();
                    string internalWhereClause = whereClause;
                    if (internalWhereClause.Length > 0)
                    {
                        internalWhereClause = internalWhereClause + " And ";
                    }
                    decimal parentRecordNum;
                    parentRecordNum = 0;
                    if (IsService)
                    {
                        parentRecordNum = docData.ClientNumber;
                        internalWhereClause = internalWhereClause + " " + table + ".recnum = " + docData.ClientNumber;
                    }
                    else
                    {
                        parentRecordNum = docData.JobNumber;
                        internalWhereClause = internalWhereClause + " " + table + ".recnum = " + docData.JobNumber;
                    }
                    ReportManager.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + internalWhereClause;
                    if (orderBy.Length > 0)
                    {

                        ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + orderBy;
                    }

                    ReportManager.StandardReports.Rpt00020000(ReportDocumentLines, null);

                    // The record number serves both as the attachment's tblrec and, through
                    // ParentRecord, as its prnrec.
                    SaveReportAsAttachement(docData, parentRecordNum, OwnerTableName, ParentTableName);
                }

                // Restores the query once every attachment has been generated.
                ReportManager.GlobalValues.RptSql = OriginalQuery; //reset original query
            }
        }
        /// <summary>
        /// Collects the record numbers of checked rows to print: all of them, or with
        /// printNonEmailOnly only those whose Email To is empty. The values are client records in
        /// client mode and job records otherwise, in list order.
        /// </summary>
        private List<decimal> GetRecordsToPrint(bool printNonEmailOnly)
        {
            List<decimal> nonEmailedToPrint = new List<decimal>();
            foreach (ListViewItem checkedItem in lstEmailRecipients.CheckedItems)
            {
                if (!printNonEmailOnly || (printNonEmailOnly && (checkedItem.SubItems[(int)SubItems.EmailTo].Text.Length == 0))) //print all, or only those not attached to Emails
                {
                    if (IsService)
                    {
                        nonEmailedToPrint.Add(MBString.Str_Num_Val(checkedItem.SubItems[(int)SubItems.ClientRecord].Text));
                    }
                    else
                    {
                        nonEmailedToPrint.Add(MBString.Str_Num_Val(checkedItem.SubItems[(int)SubItems.JobRecord].Text));
                    }

                }
            }
            return nonEmailedToPrint;
        }

        /// <summary>
        /// Prints all chosen records in a single report run on the printer selected in PrinterList.
        /// Unless printing was stopped, it then writes a print history row and stamps the print
        /// date for each record. Returns whether the run finished without a stop signal; history
        /// failures do not change the result.
        /// </summary>
        private bool PrintedDocuments(string table, List<decimal> recordsToPrint, String whereClause, String queryFields, String queryTables, String orderBy, String childHistoryTable)
        {
            bool isSuccessfulPrint = false;
            PrinterSetup.SetPrinter(PrinterList.Text);
            // The two export printer names also need the PDF export setup; the comparison ignores
            // case.
            if (PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" || PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
            {
                PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            }

            // Builds an OR list over the record numbers. With filter W and records 5 and 9 in job
            // mode: "W And (actrec.recnum = 5 Or actrec.recnum = 9)". With no filter the clause
            // starts at " (".
            string internalWhereClause = whereClause;
            if (internalWhereClause.Length > 0)
            {
                internalWhereClause = internalWhereClause + " And (" + table + ".recnum = ";
            }
            else
            {
                internalWhereClause = " (" + table + ".recnum = ";
            }

            string and = String.Empty;
            foreach (var item in recordsToPrint)
            {
                internalWhereClause = internalWhereClause + and + item;
                and = " Or " + table + ".recnum = ";
            }
            internalWhereClause = internalWhereClause + ")";


            ReportManager.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
            ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + internalWhereClause;

            if (orderBy.Length > 0)
            {
                ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + orderBy;
            }

            Reporting.ReportInitializer printInitializer = new Reporting.ReportInitializer();
            // Sets the global user ID before Init_Report runs. ReportData may carry the printer
            // segment written by SetupSelectedPrinter.
            ReportManager.GlobalValues.strUserID = GlobalConstants.CurUsr; //Always print records by User
            using (Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                printInitializer.Init_Report(connection, reportIntializer.DocumentSettingForEmail.ReportData, null, null, false, true);
            }

            if (!PrintingStopLight.IsRed)
            {
                isSuccessfulPrint = true;

                // For each printed record, finds the first list row with that number. A failed
                // history insert is logged and skips that row's date stamp, but the other records
                // are still processed.
                foreach (decimal item in recordsToPrint)
                {
                    for (int indx = 0; indx < lstEmailRecipients.Items.Count; indx++)
                    {
                        decimal recNum = 0;

                        if (IsService)
                        {

                            recNum = MBString.Str_Num_Val(lstEmailRecipients.Items[indx].SubItems[(int)SubItems.ClientRecord].Text);
                        }
                        else
                        {
                            recNum = MBString.Str_Num_Val(lstEmailRecipients.Items[indx].SubItems[(int)SubItems.JobRecord].Text);
                        }

                        if (recNum == item)
                        {
                            bool apprndOK = true;

                            try
                            {
                                using (Connection myConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    string initialRecord = ZalriRix.DataAccess.MiddleMan.GetField(myConnection, table, "_idnum", item.ToString(), "recnum");
                                    using (NorveTor.SQL.Transaction connection = myConnection.BeginTransaction())
                                    {

                                        List<RecordDataInfo> childValues = new List<RecordDataInfo>();
                                        childValues.Add(new RecordDataInfo("_idref", initialRecord));
                                        childValues.Add(new RecordDataInfo("recnum", item.ToString()));
                                        childValues.Add(new RecordDataInfo("doctyp", "1"));
                                        childValues.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                        // method is 2 in this print path, and the address fields
                                        // are written empty.
                                        childValues.Add(new RecordDataInfo("method", "2"));
                                        childValues.Add(new RecordDataInfo("sntfrm", string.Empty));                                    
                                        childValues.Add(new RecordDataInfo("sentto", string.Empty));
                                        childValues.Add(new RecordDataInfo("sentcc", string.Empty));
                                        childValues.Add(new RecordDataInfo("sntbcc", string.Empty));
                                        MiddleMan.AddNewChildRecord(connection, childHistoryTable, childValues);
                                        connection.Commit();
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                apprndOK = false;
                                Sage.Diagnostics.Log.Exception(ex, "", "");
                            }
                            if (!apprndOK)
                            {
                                break;
                            }
                            lstEmailRecipients.Items[indx].SubItems[(int)SubItems.PrintDate].Text = MBDate.CurDte();
                            break;
                        }
                    }
                }

            }

            // Clears the stop signal, restores the query and re-enables the controls whether or
            // not the print finished.
            PrintingStopLight.IsRed = false;
            ReportManager.GlobalValues.RptSql = OriginalQuery; //reset original query
            EnableControls(true);
            return isSuccessfulPrint;
        }

        /// <summary>
        /// Sets Enabled on every nested control of the form. On enable, buttons 2 to 5 are then
        /// reset to follow whether any row is checked, because enabling everything would otherwise
        /// switch them on with no rows checked.
        /// </summary>
        private void EnableControls(bool enable)
        {
            List<Control> contrlins = new List<Control>();
            ControlArrays.GetNestedChildControls(this, contrlins);
            foreach (Control ctl in contrlins)
            {
                ctl.Enabled = enable;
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
        /// Renders the already generated report to a temporary PDF and copies it, read-only, into
        /// the attachment folder. It records the file as an attachment master row plus a detail row
        /// in one transaction. Database and copy errors are only logged, the temporary PDF is
        /// deleted either way, and the return is true on both paths.
        /// </summary>
        private bool SaveReportAsAttachement(SelectedReminderDocumentData documentData, decimal parentRecord, string OwnerTable, string ParentTable)
        {
            bool wasSaved = false;
            var doc = PrinterSetup.GetDocument();
            // StandardPrintController prints without showing the print progress dialog.
            doc.PrintController = new System.Drawing.Printing.StandardPrintController();
            doc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            // PrintAllPages draws every page, and the page counter is zeroed so output starts from
            // the first page.
            doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(ReportManager.ReportUtilities.PrintAllPages);
            ReportManager.GlobalValues.IsPrinterOutput = true;
            ReportManager.GlobalValues.RptPgn = 0;

            string pdfFileName = string.Empty;
                                           
            pdfFileName = ZalriRix.MasterBuilder.Reporting.DocumentEmailer.BuildTempPDFFile(documentData.ReportName);

            //Prepare for build RTF and PDF File.
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            // Points the PDF driver at the temporary file before Print, so the output lands in
            // pdfFileName.
            PrinterSetup.AmyuniDriversInitialize("PDF", ReportManager.GlobalValues.RptFnm, ReportManager.GlobalValues.RepTtl, pdfFileName);

            //Build RTF and PDF , Printer File event handler will print it on demand
            doc.Print();


            try
            {
                using (NorveTor.SQL.Connection myConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    using (NorveTor.SQL.Transaction connection = myConnection.BeginTransaction())
                    {

                        List<RecordDataInfo> childValues = new List<RecordDataInfo>();
                        childValues.Add(new RecordDataInfo("tblnme", OwnerTable));
                        childValues.Add(new RecordDataInfo("tblrec", parentRecord.ToString()));
                        childValues.Add(new RecordDataInfo("prntbl", ParentTable));
                        childValues.Add(new RecordDataInfo("prnrec", documentData.ParentRecord.ToString()));                                      
                        string initialRecord = string.Empty;
                        // Adds the atchmt master row and returns its record number. Its identifier
                        // comes back in initialRecord for the detail row's _idref.
                        decimal attachmentMaster = ZalriRix.DataAccess.MiddleMan.AddNewParentRecord(connection, "atchmt", childValues, out initialRecord);

                        string targetFile = string.Empty;
                        string folderName = string.Empty;
                        // Folder names are fixed for three owner tables. Any other table uses its
                        // description from the field properties.
                        if (OwnerTable == "acrinv")
                        {
                            folderName = "AR Invoice";
                        }
                        else if (OwnerTable == "reqprp")
                        {
                            folderName = "Request for Proposal";
                        }
                        else if (OwnerTable == "reqinf")
                        {
                            folderName = "Request for Information";
                        }
                        if (folderName.Length == 0) //Cannot find a defined folder name
                        {
                            var selectedFields = from tableFields in ZalriRix.DataAccess.MiddleMan.fieldProps
                                                 where tableFields.Value.TblNme == OwnerTable
                                                 select new { tableFields.Value.TblDsc };

                            folderName = selectedFields.FirstOrDefault().TblDsc;
                        }
                        string folderPath = String.Empty;
                        // BuildTargetPath chooses the destination from the file name, parent table
                        // and folder name, and reports the folder through folderPath.
                        targetFile = FileIO.BuildTargetPath(Path.GetFileName(pdfFileName), ParentTable, folderName, true, out folderPath);
                        File.Copy(pdfFileName, targetFile);//copy the file to new location
                        // The copy is marked read-only once it is in place.
                        File.SetAttributes(targetFile, FileAttributes.ReadOnly);

                        List<RecordDataInfo> grandchildValues = new List<RecordDataInfo>();
                        grandchildValues.Add(new RecordDataInfo("_idref", initialRecord));
                        grandchildValues.Add(new RecordDataInfo("recnum", attachmentMaster.ToString()));
                        grandchildValues.Add(new RecordDataInfo("target", targetFile)); 
                        grandchildValues.Add(new RecordDataInfo("dscrpt", documentData.ReportName)); //Description 
                        grandchildValues.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                        grandchildValues.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                        MiddleMan.AddNewChildRecord(connection, "attdtl", grandchildValues);
                        connection.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
            wasSaved = true;
            FileIO.Fil_Kil_Fle(pdfFileName);//delete temp file
            return wasSaved;
        }


        /// <summary>
        /// Loads the current user's email method for reports, then the sender address that goes
        /// with it, into txtEmailAddress. The address depends on the method, so the order matters.
        /// </summary>
        private void Get_Connection_Info(Connection connection)
        {
            //Inititalize the default server and email address information
            string errMsg = string.Empty;
            string usrIfo = string.Empty;

            EmailMethod = ZalriRix.ReportManager.EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr,ZalriRix.ReportManager.EmailHandler.EmailSource.Reports);
            txtEmailAddress.Text = ZalriRix.ReportManager.EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, EmailMethod);
        }
        /// <summary>
        /// Keeps the action buttons in step with the check boxes. Buttons 2 to 5 are enabled when
        /// at least one row is checked. While the printer lock is on, buttons 3 to 5, which print,
        /// stay disabled, leaving only Email usable.
        /// </summary>
        private void lstEmailRecipients_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            for (int i = 2; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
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
            string sech = string.Empty;
            if (sech.Contains("<<") && sech.Contains(">>"))
            {
                foreach (string tableName in messageTables)
                {
                    while ((sech.Contains("<<" + tableName)))
                    {
                        string previousSech = sech;
                        if (sech.Length > sech.IndexOf("<<" + tableName) + 15)
                        {
                            string column = sech.Substring(sech.IndexOf("<<" + tableName) + 9, Math.Min(sech.Length, 6));

                            string fieldvalue = String.Empty;
                            switch (tableName)
                            {
                                case "actrec":
                                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        fieldvalue = ZalriRix.DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                    }
                                    break;
                                case "reccln":
                                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        fieldvalue = ZalriRix.DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
                                    }

                                    break;
                            }

                            sech = sech.Replace("<<" + tableName + "." + column + ">>", fieldvalue);
                        }


                        if (sech == previousSech)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves placeholders for the currently selected row, opening a new connection for each
        /// lookup. Unlike the UpdateAll methods, it needs "&gt;&gt;" somewhere in the text before
        /// it tries. A selected row must exist whenever the text contains a placeholder.
        /// </summary>
        private String ReplaceFieldInText(String entryText)
        {
            string sech = entryText;
            if (sech.Contains("<<") && sech.Contains(">>"))
            {
                foreach (string tableName in messageTables)
                {
                    while ((sech.Contains("<<" + tableName)))
                    {
                        string previousSech = sech;
                        if (sech.Length > sech.IndexOf("<<" + tableName) + 15)
                        {
                            string column = sech.Substring(sech.IndexOf("<<" + tableName) + 9, Math.Min(sech.Length, 6));

                            string fieldvalue = String.Empty;
                            switch (tableName)
                            {
                                case "actrec":
                                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        fieldvalue = ZalriRix.DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                    }
                                    break;
                                case "reccln":
                                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        fieldvalue = ZalriRix.DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
                                    }

                                    break;
                            }

                            sech = sech.Replace("<<" + tableName + "." + column + ">>", fieldvalue);
                        }


                        if (sech == previousSech)
                        {
                            break;
                        }
                    }
                }
            }
            return sech;
        }
        /// <summary>
        /// Same as ReplaceFieldInText, but for the row at itemIndex. btnRefresh_Click uses it
        /// because the row being restored need not be the selected one.
        /// </summary>
        private String ReplaceFieldInItemText(int itemIndex, String entryText)
        {
            string sech = entryText;
            if (sech.Contains("<<") && sech.Contains(">>"))
            {
                foreach (string tableName in messageTables)
                {
                    while ((sech.Contains("<<" + tableName)))
                    {
                        string previousSech = sech;
                        if (sech.Length > sech.IndexOf("<<" + tableName) + 15)
                        {
                            string column = sech.Substring(sech.IndexOf("<<" + tableName) + 9, Math.Min(sech.Length, 6));

                            string fieldvalue = String.Empty;
                            switch (tableName)
                            {
                                case "actrec":
                                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        fieldvalue = ZalriRix.DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                    }
                                    break;
                                case "reccln":
                                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        fieldvalue = ZalriRix.DataAccess.MiddleMan.GetField(connection, tableName, column, MBString.Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
                                    }

                                    break;
                            }

                            sech = sech.Replace("<<" + tableName + "." + column + ">>", fieldvalue);
                        }


                        if (sech == previousSech)
                        {
                            break;
                        }
                    }
                }
            }
            return sech;
        }
        /// <summary>
        /// Wired to MouseDown, so it acts on the press. It selects the row under the pointer if
        /// that row is not already selected. A press on the To, CC or BCC column opens the
        /// recipient editor, and one on the subject, message or attachment column opens the detail
        /// editor; any other column only selects.
        /// </summary>
        private void lstEmailRecipients_MouseUp(object sender, MouseEventArgs e)
        {
            Point mousePosition = lstEmailRecipients.PointToClient(Control.MousePosition);
            ListViewHitTestInfo locationDetails = lstEmailRecipients.HitTest(mousePosition);
            //Using column collection's indexOf method to get the subitem index in the subitem collection
            if (locationDetails.Item != null)
            {
                // SubItems index 0 is the item text, so this index lines up with the SubItems enum
                // values.
                int columnIndex = locationDetails.Item.SubItems.IndexOf(locationDetails.SubItem);
                //Will be -1 when no item at that location
                if (columnIndex > -1)
                {
                    if (lstEmailRecipients.SelectedItems == null  || lstEmailRecipients.SelectedItems.Count == 0 || locationDetails.Item.Index != lstEmailRecipients.SelectedItems[0].Index)
                    {
                        lstEmailRecipients.Items[locationDetails.Item.Index].Selected = true;
                    }
                    
                    switch ((SubItems)columnIndex)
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
                        default:
                            break;
                    }

                }



            }

        }

        /// <summary>
        /// Opens the recipient editor modally for the selected row and writes To, CC and BCC back
        /// only on OK. A selected row is required: the menu handler checks for one, and the mouse
        /// handler selects one first.
        /// </summary>
        private void EditRecipients()
        {
            using (EmailClientDocumentRecipients form = new EmailClientDocumentRecipients())
            {
                form.EmailTo = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text;
                form.EmailCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text;
                form.EmailBCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text;
                form.OwnerTableName = OwnerTableName;
                form.ClientRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text); ;
                form.JobRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);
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
        /// Edits the selected row's templates rather than its resolved text. On OK with UpdateAll,
        /// the templates go to every row through the UpdateAll methods. Otherwise only the selected
        /// row is resolved, and both its resolved and template columns are updated.
        /// </summary>
        private void EditDetails()
        {
            using (EmailClientDocumentSettings form = new EmailClientDocumentSettings())
            {
                form.DefaultSubject = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text;
                form.DefaultMessage = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text;
                form.DefaultReportFileAttachement = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text;
                form.OwnerTableName = OwnerTableName;
                form.ClientRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text); ;
                form.JobRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);
                form.IsReminder = true;
                form.ShowDialog(this);
                if (form.DialogResult == DialogResult.OK)
                {
                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (form.UpdateAll)
                        {

                            
                            UpdateAllSubjects(connection, form.DefaultSubject);
                            UpdateAllMessages(connection, form.DefaultMessage);
                            UpdateAllFileNames(connection, form.DefaultReportFileAttachement);

                        }
                        else
                        {
                            string replacedString = ReplaceFieldInText(form.DefaultReportFileAttachement);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReportAttachmentName].Text = replacedString;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text = form.DefaultReportFileAttachement;

                            replacedString = ReplaceFieldInText(form.DefaultSubject);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailSubject].Text = replacedString;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text = form.DefaultSubject;

                            replacedString = ReplaceFieldInText(form.DefaultMessage);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailMessage].Text = replacedString;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text = form.DefaultMessage;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Unregisters the form from the global form manager when it closes.
        /// </summary>
        private void ReminderDocument_FormClosed(object sender, FormClosedEventArgs e)
        {
            UIManagement.FormManager.Frm_Unl_Glb(this);
        }


        /// <summary>
        /// Sorts by the clicked column. Clicking the current sort column toggles the direction; a
        /// new column starts ascending, so clicking Amount twice gives ascending then descending.
        /// The date columns and Amount set the sorter's type flags, any other column clears both,
        /// and the sort icon is updated to match.
        /// </summary>
        private void lstEmailRecipients_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if ((SubItems)e.Column == SubItems.EmailSentDate || (SubItems)e.Column == SubItems.PrintDate)
            {
                listViewColumnSorter.IsDateColumn = true;
            }
            else if ((SubItems)e.Column == SubItems.Amount)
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
                //Toggle sort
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
            this.lstEmailRecipients.Sort();
            BankFeeds.ListViewExtensions.SetSortIcon(lstEmailRecipients, listViewColumnSorter.SortColumn, listViewColumnSorter.OrderOfSort);
        }

        private void Mnu_EditRecipients_Click(object sender, EventArgs e)
        {
            // Ignored when no row is selected, since the editor reads SelectedItems[0].
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditRecipients();
            }
        }

        private void Mnu_EditDetail_Click(object sender, EventArgs e)
        {
            // Ignored when no row is selected, since the editor reads SelectedItems[0].
            if (lstEmailRecipients.SelectedItems.Count > 0)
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
            // Opens help at HelpContextID, which the designer sets to 6630. The viewer is disposed
            // after ShowHelp returns.
            using (ZalriRix.HelpViewer.HelpManager viewer = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                viewer.ShowHelp(HelpContextID);
            }

        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Checking each item raises ItemChecked, which re-evaluates the button states for each
            // item.
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                item.Checked = true;
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // Unchecking every row through ItemChecked leaves buttons 2 to 5 disabled.
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Checks only rows without an Email To and leaves the others as they are.
        /// </summary>
        private void btnSelectAllPrint_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                if ((item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)) //but without and email address
                {
                    item.Checked = true;
                }
            }
        }

        /// <summary>
        /// Previews the selected row's report. It narrows OriginalQuery to that row's record, runs
        /// the report with a previewer and a drill-down controller, then restores the query. Does
        /// nothing when no row is selected.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                String queryFields = String.Empty;
                String queryTables = String.Empty;
                String whereClause = String.Empty;
                String orderBy = String.Empty;
                string constOriginalQuery = OriginalQuery;
                JobSecurity.GetSQLParts(OriginalQuery, out queryFields, out queryTables, out whereClause, out orderBy);
                ReportManager.ReportUtilities.ResetReportFile();

                String originalWhereClause = whereClause;
                if (originalWhereClause.Length > 0)
                {
                    // With filter W and client 12 in client mode, the clause becomes "W And
                    // reccln.recnum = 12".
                    originalWhereClause = originalWhereClause + " And";
                }
                if (IsService)
                {
                    originalWhereClause = originalWhereClause + " reccln.recnum = " + MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString();
                }
                else
                {
                    originalWhereClause = originalWhereClause + " actrec.recnum = " + MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString();
                }
                ReportManager.GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + originalWhereClause;
                if (orderBy.Length > 0)
                {

                    ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Order By " + orderBy;
                }

                EnableControls(false);
                ZalriRix.MasterBuilder.Reporting.ReportInitializer previewInitializer = new ZalriRix.MasterBuilder.Reporting.ReportInitializer();
                ReportManager.GlobalValues.strUserID = GlobalConstants.CurUsr; //Always print records by User

                ZalriRix.DrillDown.Controller controller = null;
                controller = new ZalriRix.DrillDown.Controller(ZalriRix.DataAccess.DatabaseConnection.singleton.Database);
                // The controller is told whether the product edition is the SmallBusiness one.
                controller.Init(GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.SmallBusiness);
                using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    previewInitializer.Init_Report(connection, reportIntializer.DocumentSettingForEmail.ReportData, controller, new ReportPreviewer(), false, true);
                }
                EnableControls(true);

                PrintingStopLight.IsRed = false;
                ReportManager.GlobalValues.RptSql = constOriginalQuery; //reset original query
            }
        }

        /// <summary>
        /// Passes the record number through the global DlgDrl, resets QryGrd to 0, and opens the
        /// client or job table form.
        /// </summary>
        private void cmdDrillDown_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.QryGrd = 0;
                if (IsService)
                {
                    GlobalConstants.DlgDrl = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString();

                    UIManagement.FormManager.Frm_Shw_Tbl("reccln");

                }
                else
                {

                    GlobalConstants.DlgDrl = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString();
                    UIManagement.FormManager.Frm_Shw_Tbl("actrec");
                }
            }
        }

        /// <summary>
        /// Re-reads the reminder rows for the current query while keeping the user's work. Each
        /// row's check state, recipients and templates are captured first. They are restored onto
        /// any new row with the same record number, with subject, message and attachment
        /// re-resolved from the saved templates.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Tuple layout, matching GetExistingItem: Item1 checked, Item2 client record, Item3
            // job record, Item4 To, Item5 CC, Item6 BCC, Item7 subject. Rest holds message,
            // attachment, EmailDefault, default subject, default message and default attachment as
            // Item1 to Item6.
            List<ValueTuple<bool, decimal, decimal, string, string, string, string, ValueTuple<string, string, string, string, string,string>>> existingItems = new List<ValueTuple<bool, decimal, decimal, string, string, string, string, ValueTuple<string, string, string, string, string, string>>>();

            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                //bool checked, clientRecord, jobRecord, emailTo, emailCC, emailBCC, subject, message, attachementName
                existingItems.Add(GetExistingItem(item));
            }

            // Cleared before the query runs. If the query returns no rows, the list stays empty
            // and AvailableReminderDocumentsData keeps its old entries.
            lstEmailRecipients.Items.Clear();

            string table = string.Empty;
            string childHistoryTable = string.Empty;
            if (IsService)
            {
                table = "srvinv";
                childHistoryTable = "srvhst"; 
            }
            else
            {
                table = "acrinv";
                childHistoryTable = "acrhst";
            }

            string reportFieldsClause = string.Empty; // fields in the original query 
            string queryTables = string.Empty; //Table in the original query
            string queryWhereClause = string.Empty; //Where clause of the original query
            string queryOrderBy = string.Empty; //Order by clause of the original querry
            // Splits the global RptSql as it stands at click time, not OriginalQuery.
            JobSecurity.GetSQLParts(ReportManager.GlobalValues.RptSql, out reportFieldsClause, out queryTables, out queryWhereClause, out queryOrderBy);

            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // New data replaces AvailableReminderDocumentsData only when rows come back.
                List<Reporting.ReminderDocumentData> documentDatas = reportIntializer.GetReminderDocumentsData(connection, IsService, queryTables, queryWhereClause);
                if (documentDatas != null && documentDatas.Count > 0)
                {
                    AvailableReminderDocumentsData = documentDatas;
                    foreach (var documentData in AvailableReminderDocumentsData)
                    {
                        ListViewItem thisItem = new ListViewItem();
                        thisItem.Text = documentData.JobName; //text
                        thisItem.SubItems.Add(documentData.ClientName); //1,  ClientName,
                        thisItem.SubItems.Add(MBString.Str_Fmt_Num(documentData.AmountDue)); //2,  Amount Due,
                        thisItem.SubItems.Add(documentData.Email); //3,  Email To,
                        thisItem.SubItems.Add(""); //4,  Email CC,
                        thisItem.SubItems.Add(""); //5,  Email BCC,
                        thisItem.SubItems.Add(thisDefaultSubject); //6,  Email Subject,
                        thisItem.SubItems.Add(thisDefaultMessage);//7,  Email Message,
                        thisItem.SubItems.Add(thisDefaultReportName); //8,  Report Name,
                        thisItem.SubItems.Add(documentData.PrintDate); //9,  Print Date,
                        thisItem.SubItems.Add(documentData.EmailDate); //10, last emailed date
                        thisItem.SubItems.Add(documentData.EmailFrom); //11, from
                        thisItem.SubItems.Add(documentData.EmailTo); //12, to 
                        thisItem.SubItems.Add(documentData.JobNumber.ToString()); //13, job
                        thisItem.SubItems.Add(documentData.ClientNumber.ToString()); //14, client
                        thisItem.SubItems.Add(documentData.Email); //15, Deafult Email To,
                        thisItem.SubItems.Add(thisDefaultSubject); //16,  Deafult Email Subject,
                        thisItem.SubItems.Add(thisDefaultMessage);//17,  Default Message,
                        thisItem.SubItems.Add(thisDefaultReportName); //18,  Default Report Name
                        lstEmailRecipients.Items.Add(thisItem);

                    }



                    foreach (ListViewItem item in lstEmailRecipients.Items)
                    {
                        string historyTable = "clneml";
                        Decimal recordNuimber = MBString.Str_Num_Val(item.SubItems[14].Text);
                        if (recordNuimber == 0)
                        {
                            historyTable = "jobeml";
                            recordNuimber = MBString.Str_Num_Val(item.SubItems[13].Text);
                        }

                        string fields = "sentto,sentcc,sntbcc";
                        // Takes the newest history row for the record, ordered by insdte
                        // descending and limited by the " top 1 " argument.
                        string query = "Select " + fields + " From " + historyTable + " where recnum  = " + recordNuimber.ToString() + " ORDER BY insdte desc";
                        string[] values = new string[4];
                        ZalriRix.DataAccess.RowData result = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, query, true, out fields, " top 1 ");
                        var resultData = result.GetFieldData();
                        if (resultData.Count > 0)
                        {
                            // Values 1 to 3 of the converted row go to To, CC and BCC.
                            values = MBString.ConvertToStringArray(resultData[0]);
                            item.SubItems[(int)SubItems.EmailTo].Text = values[1];
                            item.SubItems[(int)SubItems.EmailCC].Text = values[2];
                            item.SubItems[(int)SubItems.EmailBCC].Text = values[3];
                        }

                    }

                    lstEmailRecipients.Items[0].Selected = true;



                    // Resolves the stored templates for all new rows before the captured values
                    // are laid over them.
                    UpdateAllSubjects(connection, thisDefaultSubject);
                    UpdateAllMessages(connection, thisDefaultMessage);
                    UpdateAllFileNames(connection, thisDefaultReportName);
                }

                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    if (IsService)
                    {
                        // Find returns the default tuple when nothing matches. Comparing the
                        // record number again is what tells a real match from that default.
                        var existingItem = existingItems.Find(x => x.Item2 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text));
                        if (existingItem.Item2 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text))//ClientRecord
                        {
                            item.Checked = existingItem.Item1;
                            item.SubItems[(int)SubItems.EmailTo].Text = existingItem.Item4;
                            item.SubItems[(int)SubItems.EmailDefault].Text = existingItem.Rest.Item3;
                            item.SubItems[(int)SubItems.EmailCC].Text = existingItem.Item5;
                            item.SubItems[(int)SubItems.EmailBCC].Text = existingItem.Item6;
                            item.SubItems[(int)SubItems.EmailSubject].Text = existingItem.Item7;
                            item.SubItems[(int)SubItems.EmailMessage].Text = existingItem.Rest.Item1;
                            item.SubItems[(int)SubItems.ReportAttachmentName].Text = existingItem.Rest.Item2;
                            item.SubItems[(int)SubItems.DefaultSubject].Text = existingItem.Rest.Item4;
                            item.SubItems[(int)SubItems.DefaultMessage].Text = existingItem.Rest.Item5;
                            item.SubItems[(int)SubItems.DefaultFileName].Text = existingItem.Rest.Item6;
                            // Subject, message and attachment are rebuilt from the saved
                            // templates, so placeholder values reflect the re-read data.
                            string replacedString = ReplaceFieldInItemText(item.Index, existingItem.Rest.Item4);
                            item.SubItems[(int)SubItems.EmailSubject].Text = replacedString;
                            replacedString = ReplaceFieldInItemText(item.Index, existingItem.Rest.Item5);
                            item.SubItems[(int)SubItems.EmailMessage].Text = replacedString;
                            replacedString = ReplaceFieldInItemText(item.Index, existingItem.Rest.Item6);
                            item.SubItems[(int)SubItems.ReportAttachmentName].Text = replacedString;

                        }
                    }
                    else
                    {
                        // Job mode matches on the job record number, Item3.
                        var existingItem = existingItems.Find(x => x.Item3 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text));
                        if (existingItem.Item3 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text))
                        {
                            item.Checked = existingItem.Item1;
                            item.SubItems[(int)SubItems.EmailTo].Text = existingItem.Item4;
                            item.SubItems[(int)SubItems.EmailDefault].Text = existingItem.Rest.Item3;
                            item.SubItems[(int)SubItems.EmailCC].Text = existingItem.Item5;
                            item.SubItems[(int)SubItems.EmailBCC].Text = existingItem.Item6;
                            item.SubItems[(int)SubItems.EmailSubject].Text = existingItem.Item7;
                            item.SubItems[(int)SubItems.EmailMessage].Text = existingItem.Rest.Item1;
                            item.SubItems[(int)SubItems.ReportAttachmentName].Text = existingItem.Rest.Item2;
                            item.SubItems[(int)SubItems.DefaultSubject].Text = existingItem.Rest.Item4;
                            item.SubItems[(int)SubItems.DefaultMessage].Text = existingItem.Rest.Item5;
                            item.SubItems[(int)SubItems.DefaultFileName].Text = existingItem.Rest.Item6;
                            string replacedString = ReplaceFieldInItemText(item.Index, existingItem.Rest.Item4);
                            item.SubItems[(int)SubItems.EmailSubject].Text = replacedString;
                            replacedString = ReplaceFieldInItemText(item.Index, existingItem.Rest.Item5);
                            item.SubItems[(int)SubItems.EmailMessage].Text = replacedString;
                            replacedString = ReplaceFieldInItemText(item.Index, existingItem.Rest.Item6);
                            item.SubItems[(int)SubItems.ReportAttachmentName].Text = replacedString;
                        }
                        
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
        /// Copies a row's check state, record numbers, resolved text and template columns into a
        /// 13-element named tuple for btnRefresh_Click. Record numbers are parsed with Str_Num_Val.
        /// </summary>
        private static (bool Checked, decimal ClientRecord, decimal JobRecord, string EmailTo, string EmailCC, string EmailBCC, string Subject, string Message, string Attachment, string EmailDefault, string DefaultSubject, string DefaultMessage, string DefaultAttachment) GetExistingItem(ListViewItem item)
        {
            bool checkItem = false;
            decimal clientRecord = 0;
            decimal jobRecord = 0;
            string emailTo = String.Empty;
            string emailCC = String.Empty;
            string emailBCC = String.Empty;
            string subject = String.Empty;
            string message = String.Empty;
            string attachementName = String.Empty;
            string emailDefault = String.Empty;
            string defaultSubject = String.Empty;
            string defaultMessage = String.Empty;
            string defaultAttachementName = String.Empty;
            checkItem = item.Checked;
            clientRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text);
            jobRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text);
            emailTo = item.SubItems[(int)SubItems.EmailTo].Text;
            emailCC = item.SubItems[(int)SubItems.EmailCC].Text;
            emailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;
            subject = item.SubItems[(int)SubItems.EmailSubject].Text;
            message = item.SubItems[(int)SubItems.EmailMessage].Text;
            attachementName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
            emailDefault = item.SubItems[(int)SubItems.EmailDefault].Text;
            defaultSubject = item.SubItems[(int)SubItems.DefaultSubject].Text;
            defaultMessage = item.SubItems[(int)SubItems.DefaultMessage].Text;
            defaultAttachementName = item.SubItems[(int)SubItems.DefaultFileName].Text;
            return (checkItem, clientRecord, jobRecord, emailTo, emailCC, emailBCC, subject, message, attachementName, emailDefault, defaultSubject, defaultMessage, defaultAttachementName);
        }

        /// <summary>
        /// Fires for both user and programmatic changes; SetupSelectedPrinter ignores those raised
        /// during Load.
        /// </summary>
        private void PrinterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupSelectedPrinter(PrinterList.Text);
        }
        /// <summary>
        /// Rewrites the printer part of DocumentSettingForEmail.ReportData for the chosen printer.
        /// It keeps the first three tab-separated fields before the first CHR165, adds a new
        /// printer segment, then the tail that Str_Nxt_Str leaves when called with 5. When the
        /// printer's properties cannot be read, the print buttons are locked and ReportData is left
        /// unchanged.
        /// </summary>
        private void SetupSelectedPrinter(String printerName)
        {
            if (!isLoading)
            {
                string rdoFieldCrystalSpecs1 = reportIntializer.DocumentSettingForEmail.ReportData;
                
                    
                string cheker1 = rdoFieldCrystalSpecs1.Substring(0, rdoFieldCrystalSpecs1.IndexOf(GlobalValues.CHR165));
                string kCont = MBString.Str_Nxt_Stx(ref cheker1, "\t");
                string chekerHeader = MBString.Str_Nxt_Stx(ref cheker1, "\t");
                string kCont3 = MBString.Str_Nxt_Stx(ref cheker1, "\t");
                // Only the first three tab-separated fields are kept, each followed by a tab.
                cheker1 = kCont + "\t" + chekerHeader + "\t" + kCont3 + "\t";
                string Frmtable = rdoFieldCrystalSpecs1;
                MBString.Str_Nxt_Str(5, ref Frmtable, GlobalValues.CHR165);
                ZalriRix.MasterBuilder.CodePort.Controls.PrinterProps myprinterProps = ReportPrinting.DefInstance.repDefMan.GetPrinterProperties(printerName);
                if (myprinterProps == null)
                {
                    LockDownForBadPrinter();
                    return;
                }
                // Example segment for printer P, portrait, tray 7, resolution 600, size 1: "P",
                // CHR165, "P,,1,7,600,1", CHR165, "1", CHR165, CHR165, CHR165. The copy count is
                // always 1, and a CUSTOM default resolution writes the custom value instead.
                string printerDocSettings = PrinterList.Text + GlobalValues.CHR165;
                if (ReportPrinting.DefInstance._isPortrait == true)
                {
                    printerDocSettings = printerDocSettings + "P,,"; //Orientation
                }
                else
                {
                    printerDocSettings = printerDocSettings + "L,,"; //Orientation
                }


                printerDocSettings = printerDocSettings + "1,"; //CopyCount, always 1
                printerDocSettings = printerDocSettings + myprinterProps.defaultTray + ",";
                // With no paper sizes the print buttons are locked and the segment is built
                // without a resolution.
                if (myprinterProps.PaperSizes.Count > 0)
                {
                    if (myprinterProps.defaultResolution.ToUpper() == "CUSTOM")
                    {
                        printerDocSettings = printerDocSettings + myprinterProps.customResolution + ",";

                    }
                    else
                    {
                        printerDocSettings = printerDocSettings + myprinterProps.defaultResolution + ",";
                    }
                    // A readable printer lifts any earlier lock.
                    RestoreButtonEnablements();
                }
                else
                {
                    LockDownForBadPrinter();
                }
                printerDocSettings = printerDocSettings + myprinterProps.defaultSize + GlobalValues.CHR165;

                printerDocSettings = printerDocSettings + 1 + GlobalValues.CHR165;
                printerDocSettings = printerDocSettings + GlobalValues.CHR165 + GlobalValues.CHR165;
                reportIntializer.DocumentSettingForEmail.ReportData = cheker1 + printerDocSettings + Frmtable;
            }
        }
        /// <summary>
        /// Ignored during Load. Otherwise it sets the lock flag, tells the user, and disables the
        /// three print-capable buttons; Email stays usable because emailing goes through the PDF
        /// export printer.
        /// </summary>
        void LockDownForBadPrinter()
        {
             if (isLoading)
            {
                return;
            }
            isLockedDownForBadPrinter = true;
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The system was unable to read the properties of the selected printer. Please select a different printer.");
            for (int i = 3; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = false;
            }


        }
        /// <summary>
        /// Clears the lock and re-enables buttons 3 to 5 when any row is checked.
        /// </summary>
        void RestoreButtonEnablements()
        {
            isLockedDownForBadPrinter = false;
            for (int i = 3; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
            }
        }

        /// <summary>
        /// Lets a supervisor save the checkbox state as this report's default, under the same key
        /// Load reads. The stored text comes from bool.ToString, "True" or "False", which Load
        /// compares in upper case. SQL errors are logged and shown to the user, and the checkbox
        /// change stands either way.
        /// </summary>
        private void chk_SaveAsAttachment_Click(object sender, EventArgs e)
        {
            if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr)) //Only allow the user who is Supervisor to save the setting
            {
                String resourceString = "Do you want to save this selection as a default for this report?";

                if (MBMessageBox.mbMsgBox(resourceString,
                        MsgBoxStyle.YesNo) == DialogResult.Yes)
                {
                    string columName = MBString.Str_Pad_Wrd("DocumentEmailAttachmentSetting" + ReportManager.GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper();
                    using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                            {
                                string selectStatement = chk_SaveAsAttachment.Checked.ToString();
                                ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", selectStatement, columName, "dtanme");
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                        }
                    }
                }
            }
        }
    }
}
