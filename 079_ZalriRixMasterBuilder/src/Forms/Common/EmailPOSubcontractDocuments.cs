/*
 * Lets the user pick purchase order or subcontract documents from a checked list, then email each
 * one as its own PDF attachment, print all of them in one report run, or do both, writing a send
 * or print history row for each document. Rows are built on Load, and again on Refresh, from
 * AvailablePOSubcontractDocumentsData. Load also reads IsSubcontract, OwnerTableName,
 * ParentTableName, reportIntializer and ReportDocumentLines, so all of these public fields must be
 * set before the form loads. Each row stores its email settings and record numbers in list
 * sub-items addressed through the SubItems enum. Subject, message and file-name templates may hold
 * <<table.field>> tokens, which are resolved per row from the database. Every report action
 * rewrites the shared GlobalValues.RptSql with a per-record filter, puts OriginalQuery back
 * afterwards, and uses EnableControls to lock the form while it runs.
 */
using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.CodePortCustomization;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VB_Library;
using ZalriRix.MasterBuilder.DropFactory;
using ZalriRix.MasterBuilder.Forms.BankFeeds;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.MB_Admin;
using ZalriRix.MasterBuilder.MB_Stndrd_2;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.VB_Library;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.SwdMbTw.SwdLib;
using ZalriRix.SwdMbTw.SwdLib.SrvRes;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Form lifetime is bracketed by FormManager calls: Frm_Frm_Lod in the Load handler and
	/// Frm_Unl_Glb in FormClosed. The form keeps its per-document state in the list view instead of
	/// separate collections, so any change to the column layout must be made in the SubItems enum,
	/// the designer column list and both row builders together.
	/// </summary>
	internal class EmailPOSubcontractDocuments : VbxForm
    {
        /// <summary>
        /// Email method of the current user. Get_Connection_Info loads it, cmd_ChangeEmail_Click
        /// can replace and persist it, IsInvalidEmailSettings validates it before any send, and
        /// ConfigureEmailOptionsPanel uses it to decide whether the priority and receipt options
        /// are shown.
        /// </summary>
        public EmailHandler.EmailMethod EmailMethod;
        /// <summary>
        /// When true, ConfigureEmailOptionsPanel leaves every option panel at its designed size and
        /// position and skips all resizing and restacking.
        /// </summary>
        public bool IsEmailingWithOutlook;
        /// <summary>
        /// Supplied from outside. Its DocumentSettingForEmail carries the report layout string
        /// (ReportData) that SetupSelectedPrinter rewrites and that printing and preview pass to
        /// Init_Report, plus the email options EmailDocuments fills in. Its _isEmailOrFax flag is
        /// raised for email and attachment runs and cleared by ResetReport and DoPrintingProcess.
        /// </summary>
        public ReportInitializer reportIntializer;

        /// <summary>
        /// Caption captured in Load after the subcontract rename. POSubcontractDocument_Shown
        /// rebuilds the window title from it, so the title is not shortened twice.
        /// </summary>
        string formBasicCaption = string.Empty;
        /// <summary>
        /// Work list rebuilt from the checked rows at the start of each email run and each
        /// attachment run. Both paths call Clear first, so documents from an earlier run are never
        /// processed again.
        /// </summary>
        List<SelectedPOSubcontractDocumentData> SelectedPOSubcontractDocuments = new List<SelectedPOSubcontractDocumentData>();
        /// <summary>
        /// Source rows for the list. Load builds one list row per entry. btnRefresh_Click replaces
        /// this list only when its query returns at least one row. EmailDocuments looks up the
        /// vendor display name here by VendorNumber.
        /// </summary>
        public List<POSubcontractDocumentData> AvailablePOSubcontractDocumentsData = new List<POSubcontractDocumentData>();
        /// <summary>
        /// Sorter attached to the list in Load. lstEmailRecipients_ColumnClick changes its column,
        /// direction and date or numeric mode.
        /// </summary>
        ListViewColumnSorter listViewColumnSorter;
        /// <summary>
        /// Table whose recnum is stored in the ReferenceRecord column. It is used for the preview
        /// filter, the document drill down, the attachment owner and the TblDsc lookups.
        /// </summary>
        public string OwnerTableName = string.Empty;
        /// <summary>
        /// Parent table written with saved PDF attachments (prntbl) and used as the folder key for
        /// their target path.
        /// </summary>
        public string ParentTableName = string.Empty;
        /// <summary>
        /// Snapshot of GlobalValues.RptSql taken in Load. Every action builds its own filtered
        /// query from the parts of this query and then restores it, so the next action does not
        /// inherit a single-record filter.
        /// </summary>
        private string OriginalQuery = string.Empty;
        /// <summary>
        /// Tables allowed in &lt;&lt;table.field&gt;&gt; tokens, filled in Load as the document
        /// table (pchord or subcon), then actrec, then actpay. Until Load fills it, token
        /// replacement changes nothing.
        /// </summary>
        private List<string> messageTables = new List<string>();
        /// <summary>
        /// Lines passed to StandardReports.Rpt00020000 each time a single document is rendered for
        /// email or attachment.
        /// </summary>
        public string[] ReportDocumentLines = new string[0];
        /// <summary>
        /// True only while Load runs. SetupSelectedPrinter and LockDownForBadPrinter check it, so
        /// populating PrinterList does not rebuild ReportData or show the bad-printer message.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Subject template chosen in Load. btnRefresh_Click reuses it for rebuilt rows before it
        /// restores each row's own settings.
        /// </summary>
        private string thisDefaultSubject = string.Empty;
        private string thisDefaultMessage = string.Empty;
        private string thisDefaultReportName = string.Empty;
        /// <summary>
        /// Set by LockDownForBadPrinter and cleared by RestoreButtonEnablements. While it is set,
        /// lstEmailRecipients_ItemChecked keeps buttons 3 to 5, the ones that print, disabled even
        /// when rows are checked.
        /// </summary>
        private bool isLockedDownForBadPrinter = false;
        /// <summary>
        /// Read by Load for the caption, column header and stored-settings key, and by every
        /// history write to choose doctyp. It therefore has to be set before the form is shown.
        /// </summary>
        public bool IsSubcontract = false;

        /// <summary>
        /// Sub-item index of each list column. Vendor is the item text at index 0, so Job starts at
        /// 1. The order must match the designer's Columns.AddRange list and the SubItems.Add
        /// sequence in Load and btnRefresh_Click. From ReferenceRecord onward the columns have
        /// width 0 and act as hidden per-row storage.
        /// </summary>
        enum SubItems
        {
            Job = 1,
            POSubcontractNumber,
            Amount,
            EmailTo,
            EmailCC,
            EmailBCC,
            EmailSubject,
            EmailMessage,
            ReportAttachmentName,
            AdditionalAttachments,
            PrintDate,
            EmailSentDate,
            SentFrom,
            SentTo,
            /// <summary>
            /// recnum of the document in the order table (pchord or subcon). It is used in every
            /// report filter and for pchord or subcon token lookups.
            /// </summary>
            ReferenceRecord,
            /// <summary>
            /// Tab-separated attachment record numbers picked in EditAttachments, for example
            /// "12\t15". AdditionalAttachments shows how many there are.
            /// </summary>
            AttachmentRecords,
            /// <summary>
            /// Job recnum (actrec). It is used for actrec tokens and as the attachment parent
            /// record. A value of 0 means no job history row is written.
            /// </summary>
            JobRecord,
            VendorRecord,
            /// <summary>
            /// Copy of the row's original Email value. btnRefresh_Click carries it across a
            /// refresh.
            /// </summary>
            EmailDefault,
            /// <summary>
            /// Unresolved subject template, possibly holding tokens. EmailSubject holds the
            /// resolved text. DefaultMessage and DefaultFileName pair with EmailMessage and
            /// ReportAttachmentName in the same way.
            /// </summary>
            DefaultSubject,
            DefaultMessage,
            DefaultFileName
        }

        // --------------------------------------------------------------------
        // Treat Each instance of the MBForm as a default instance (the VB style).
        // Simply override the default instance of the MBForm class.
        // --------------------------------------------------------------------
        #region "Upgrade Support "
        private static EmailPOSubcontractDocuments m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is constructing, so the constructor knows to
        /// register itself as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// VB-style shared instance, created lazily whenever none exists or the last one was
        /// disposed. An instance made this way is flagged with mHasDefInstance.
        /// </summary>
        public static EmailPOSubcontractDocuments DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new EmailPOSubcontractDocuments();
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

        /// <summary>
        /// A new form becomes the default instance only when no default exists and it is being
        /// built by DefInstance or is the start-up type. Other instances are ordinary forms.
        /// </summary>
        public EmailPOSubcontractDocuments()
            : base()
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
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception e)
                    {
                        Sage.Diagnostics.Log.Exception(e);
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // The array setup must follow InitializeComponent, because the _Btn_Cmd_n and
            // _optPriority_n fields are null until the designer code creates them.
            InitializeBtn_Cmd();
            InitializeoptPriority();
        }

        #region "Windows Form Designer generated code "
        /// <summary>
        /// Releases the designer container, which owns the tooltip and the list view, before the
        /// base form disposes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Container that owns the components created with it, here ToolTip1 and
        /// lstEmailRecipients.
        /// </summary>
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
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditAttachments;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        private System.Windows.Forms.Button btnSelectAllEmail;
        public System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Button _Btn_Cmd_5;
        private System.Windows.Forms.Label lblEmailOptions;
        private System.Windows.Forms.ColumnHeader printDate;
        private System.Windows.Forms.Button _Btn_Cmd_3;
        private System.Windows.Forms.Button _Btn_Cmd_4;
        public System.Windows.Forms.Label label8;
        internal MBPrinterCombo PrinterList;
        public System.Windows.Forms.Button btnRefresh;
        public System.Windows.Forms.Button cmdDrillDown;
        private System.Windows.Forms.ColumnHeader job;
        private System.Windows.Forms.ColumnHeader number;
        private System.Windows.Forms.ColumnHeader additionalAttachments;
        private System.Windows.Forms.ColumnHeader referenceRecord;
        private System.Windows.Forms.ColumnHeader attachmentRecords;
        public System.Windows.Forms.Button cmdVendorDrillDown;

        /// <summary>
        /// The list columns are added in SubItems order. The list's MouseDown event is wired to
        /// lstEmailRecipients_MouseUp. The Email button is the AcceptButton, and the four action
        /// buttons start disabled until a row is checked.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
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
            this.chk_SaveAsAttachment = new VbxCheckBox();
            this.pnlRecipients = new System.Windows.Forms.Panel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lstEmailRecipients = new MbListView(this.components);
            this.vendor = new System.Windows.Forms.ColumnHeader();
            this.job = new System.Windows.Forms.ColumnHeader();
            this.number = new System.Windows.Forms.ColumnHeader();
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
            this.vendorRecord = new System.Windows.Forms.ColumnHeader();
            this.emailDefault = new System.Windows.Forms.ColumnHeader();
            this.defaultSubject = new System.Windows.Forms.ColumnHeader();
            this.defaultMessage = new System.Windows.Forms.ColumnHeader();
            this.defaultFileName = new System.Windows.Forms.ColumnHeader();
            this.pnl_EmailOptions = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtEmailAddress = new VbxTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.lblEmailOptions = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this._optPriority_3 = new System.Windows.Forms.RadioButton();
            this.chk_Receipt = new VbxCheckBox();
            this._optPriority_2 = new System.Windows.Forms.RadioButton();
            this.chk_SendCopy = new VbxCheckBox();
            this._optPriority_1 = new System.Windows.Forms.RadioButton();
            this.pnlSaveAsAttachment = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.PrinterList = new MBPrinterCombo();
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
            this.btnRefresh.Image = ZalriRix.MasterBuilder.Properties.Resources.Refresh_Blue;
            this.btnRefresh.Location = new System.Drawing.Point(413, 10);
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
            this.cmdDrillDown.Location = new System.Drawing.Point(590, 10);
            this.cmdDrillDown.Name = "cmdDrillDown";
            this.cmdDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDrillDown.Size = new System.Drawing.Size(90, 25);
            this.cmdDrillDown.TabIndex = 5;
            this.cmdDrillDown.Text = "Drill Down";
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
            this._Btn_Cmd_1.Location = new System.Drawing.Point(718, 2);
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
            this._Btn_Cmd_2.Location = new System.Drawing.Point(635, 2);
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
            this._Btn_Cmd_4.Location = new System.Drawing.Point(287, 2);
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
            this._Btn_Cmd_3.Location = new System.Drawing.Point(499, 2);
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
            this._Btn_Cmd_5.Location = new System.Drawing.Point(204, 2);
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
            this.cmdVendorDrillDown.Location = new System.Drawing.Point(454, 10);
            this.cmdVendorDrillDown.Name = "cmdVendorDrillDown";
            this.cmdVendorDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdVendorDrillDown.Size = new System.Drawing.Size(132, 25);
            this.cmdVendorDrillDown.TabIndex = 4;
            this.cmdVendorDrillDown.Text = "Vendor Drill Down";
            this.cmdVendorDrillDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTip1.SetToolTip(this.cmdVendorDrillDown, "Display vendor record");
            this.cmdVendorDrillDown.UseVisualStyleBackColor = true;
            this.cmdVendorDrillDown.Click += new System.EventHandler(this.cmdVendorDrillDown_Click_1);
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
            this.panel1.Size = new System.Drawing.Size(812, 40);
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
            this.chk_SaveAsAttachment.Size = new System.Drawing.Size(380, 19);
            this.chk_SaveAsAttachment.TabIndex = 0;
            this.chk_SaveAsAttachment.Tag = "";
            this.chk_SaveAsAttachment.Text = "Save sent document as an attachment to the purchase order record";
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
            this.pnlRecipients.Size = new System.Drawing.Size(812, 205);
            this.pnlRecipients.TabIndex = 0;
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnPreview.BackColor = System.Drawing.SystemColors.Control;
            this.btnPreview.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnPreview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPreview.Location = new System.Drawing.Point(684, 10);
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
                this.number,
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
            this.lstEmailRecipients.Size = new System.Drawing.Size(782, 157);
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
            // number
            // 
            this.number.Text = "Order Number";
            this.number.Width = 125;
            // 
            // amount
            // 
            this.amount.Text = "Amount";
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
            // additionalAttachments
            // 
            this.additionalAttachments.Text = "More Attachments";
            this.additionalAttachments.Width = 125;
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
            // referenceRecord
            // 
            this.referenceRecord.Text = "Reference Record";
            this.referenceRecord.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.referenceRecord.Width = 0;
            // 
            // attachmentRecords
            // 
            this.attachmentRecords.Text = "Attachment Records";
            this.attachmentRecords.Width = 0;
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
            this.pnl_EmailOptions.Size = new System.Drawing.Size(812, 120);
            this.pnl_EmailOptions.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel2.Controls.Add(this.txtEmailAddress);
            this.panel2.Controls.Add(this.cmd_ChangeEmail);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Location = new System.Drawing.Point(363, 0);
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
            this.pnlSaveAsAttachment.Size = new System.Drawing.Size(811, 48);
            this.pnlSaveAsAttachment.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label8.Location = new System.Drawing.Point(399, 17);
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
            this.PrinterList.Location = new System.Drawing.Point(465, 13);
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
            this.MainMenu1.Size = new System.Drawing.Size(116, 27);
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
            this.Mnu_EditRecipients.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
            this.Mnu_EditRecipients.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditRecipients.Text = "Edit &Recipients";
            this.Mnu_EditRecipients.Click += new System.EventHandler(this.Mnu_EditRecipients_Click);
            // 
            // Mnu_EditDetail
            // 
            this.Mnu_EditDetail.Name = "Mnu_EditDetail";
            this.Mnu_EditDetail.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2;
            this.Mnu_EditDetail.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditDetail.Text = "Edit &Detail";
            this.Mnu_EditDetail.Click += new System.EventHandler(this.Mnu_EditDetail_Click);
            // 
            // Mnu_EditAttachments
            // 
            this.Mnu_EditAttachments.Name = "Mnu_EditAttachments";
            this.Mnu_EditAttachments.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3;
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
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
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
            // EmailPOSubcontractDocuments
            // 
            this.AcceptButton = this._Btn_Cmd_2;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(812, 448);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.pnl_EmailOptions);
            this.Controls.Add(this.pnlSaveAsAttachment);
            this.Controls.Add(this.pnlRecipients);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 6630;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 22);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(828, 440);
            this.Name = "EmailPOSubcontractDocuments";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ND";
            this.Text = "Purchase Order Distribution";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.POSubcontractDocument_FormClosed);
            this.Load += new System.EventHandler(this.POSubcontractDocument_Load);
            this.Shown += new System.EventHandler(this.POSubcontractDocument_Shown);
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
        /// Builds the VB-style button array that Btn_Cmd_Click dispatches on: 1 Close, 2 Email, 3
        /// Email and Print All, 4 Email and Print Non-Email Only, 5 Print. Index 0 stays empty.
        /// </summary>
        private void InitializeBtn_Cmd()
        {
            this.Btn_Cmd[1] = _Btn_Cmd_1;
            this.Btn_Cmd[2] = _Btn_Cmd_2;
            this.Btn_Cmd[3] = _Btn_Cmd_3;
            this.Btn_Cmd[4] = _Btn_Cmd_4;
            this.Btn_Cmd[5] = _Btn_Cmd_5;
        }

        /// <summary>
        /// Index equals importance as the designer labels it: 1 High, 2 Normal, 3 Low.
        /// EmailDocuments stores the index of the checked button as EmailPriority, so reordering
        /// the buttons changes the value sent.
        /// </summary>
        private void InitializeoptPriority()
        {
            this.optPriority[3] = _optPriority_3;
            this.optPriority[2] = _optPriority_2;
            this.optPriority[1] = _optPriority_1;
        }
        #endregion

        /// <summary>
        /// Builds the whole screen. It renames it for subcontracts, lays out the panels, loads
        /// printer and email settings, picks default subject, message and file-name templates,
        /// fills one row per document, overlays saved vendor addresses, and resolves tokens per
        /// row. All of this happens on one database connection while isLoading suppresses the
        /// printer handlers.
        /// </summary>
        private void POSubcontractDocument_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The caption must change before formBasicCaption is captured, or the Shown handler
            // would restore the purchase-order title.
            if (this.IsSubcontract)
            {
                this.Text = "Subcontract Distribution";
            }

            formBasicCaption = this.Text;
            isLoading = true;
            int HstFrm = 0;
            FormManager.Frm_Frm_Lod(ref HstFrm, "mscfld", this, false);

            // Panels are stacked from the bottom up. Email options sit directly above the button
            // bar, save-as-attachment above those, and the recipients panel stretches from below
            // the menu down to the save panel.
            pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
            pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;
            pnlRecipients.Top = Mnu_File.Height;
            pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;

            // Fits the list inside its panel with a bottom margin of 4 pixels scaled by dpiFactor.
            // The list's right edge is aligned with the Preview button.
            lstEmailRecipients.Height = pnlRecipients.Height - lstEmailRecipients.Top - (int)(4 * GlobalConstants.dpiFactor);
            lstEmailRecipients.Width = btnPreview.Right - lstEmailRecipients.Left - 1;

            if (this.IsSubcontract)
            {
                // Column 2 is the POSubcontractNumber column, whose designer header reads Order
                // Number.
                lstEmailRecipients.Columns[2].Text = "Subcontract Number";
                chk_SaveAsAttachment.Text = "Save sent document as an attachment to the subcontract record";
            }

            listViewColumnSorter = new ListViewColumnSorter();
            lstEmailRecipients.ListViewItemSorter = listViewColumnSorter;

            // PrinterList fires SelectedIndexChanged while it is populated. Because isLoading is
            // still true, SetupSelectedPrinter ignores those events and ReportData is left
            // untouched.
            PrinterList.Populate(PrinterSetup.PrinterName);

            // Starts with the same printer chosen on the shared report printing form.
            PrinterList.Text = ReportPrinting.DefInstance.PrinterList.Text;

            // Every later query is built from this snapshot, so it must be taken before any button
            // rewrites GlobalValues.RptSql.
            OriginalQuery = GlobalValues.RptSql;

            // Lays the buttons out right to left from Close with a gap of 4 pixels times
            // dpiFactor. With a factor of 1, Close at 718 and Email 80 wide, Email goes to 718 -
            // 80 - 4 = 634, and each next button is placed left of the previous one.
            Btn_Cmd[2].Left = Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int)(4.0 * GlobalConstants.dpiFactor);
            Btn_Cmd[3].Left = Btn_Cmd[2].Left - Btn_Cmd[3].Width - (int)(4.0 * GlobalConstants.dpiFactor);
            Btn_Cmd[4].Left = Btn_Cmd[3].Left - Btn_Cmd[4].Width - (int)(4.0 * GlobalConstants.dpiFactor);
            Btn_Cmd[5].Left = Btn_Cmd[4].Left - Btn_Cmd[5].Width - (int)(4.0 * GlobalConstants.dpiFactor);

            using (NorveTor.SQL.Connection Snc_Sql_Con = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Must run before ConfigureEmailOptionsPanel, which decides visibility from the
                // EmailMethod this call loads.
                Get_Connection_Info(Snc_Sql_Con);

                ConfigureEmailOptionsPanel();

                //Default email information using report format
                string sKey = "DocumentEmailSettings" + GlobalValues.RptFnm.ToUpper();
                sKey = MBString.Str_Pad_Wrd(sKey, 150, false).ToUpper();
                string strField = DataAccess.MiddleMan.GetField(Snc_Sql_Con, "MscTbl", "DtaLin", sKey, "dtanme");
                if (strField.Length > 0)
                {
                    // The stored value holds three CHR165-separated parts, always read in the
                    // order subject, message, file name.
                    thisDefaultSubject = MBString.Str_Nxt_Stx(ref strField, GlobalValues.CHR165); // default subject
                    thisDefaultMessage = MBString.Str_Nxt_Stx(ref strField, GlobalValues.CHR165); // default message
                    thisDefaultReportName = MBString.Str_Nxt_Stx(ref strField, GlobalValues.CHR165); // default file name
                }
                else
                {
                    //Last email info
                    sKey = "LastPOEmailSettings";
                    if(this.IsSubcontract)
                    {
                        sKey = "LastSubcontractEmailSettings";
                    }
                    strField = DataAccess.MiddleMan.GetField(Snc_Sql_Con, "MscTbl", "DtaLin", sKey, "dtanme");
                    if (strField.Length > 0)
                    {
                        thisDefaultSubject = MBString.Str_Nxt_Stx(ref strField, GlobalValues.CHR165);
                        thisDefaultMessage = MBString.Str_Nxt_Stx(ref strField, GlobalValues.CHR165);
                        thisDefaultReportName = MBString.Str_Nxt_Stx(ref strField, GlobalValues.CHR165);
                    }
                    else
                    {
                        string po = " Purchase Order";
                        string poLower = " purchase order";
                        if(this.IsSubcontract)
                        {
                            po = " Subcontract";
                            poLower = " subcontract";
                        }

                        // Built-in defaults from the company name. If cmpnme holds X, the subject
                        // and file name become "X Purchase Order" (or "X Subcontract") and the
                        // message becomes "See attached purchase order".
                        string companyName = DataAccess.MiddleMan.GetField(Snc_Sql_Con, "cmpany", "cmpnme", "", "");
                        thisDefaultSubject = companyName + po;
                        thisDefaultReportName = thisDefaultSubject;
                        thisDefaultMessage = "See attached" + poLower;
                    }
                }

                // Caches job names by job number, so many documents on the same job cost one
                // actrec lookup.
                Dictionary<decimal, string> cachedJobName = new Dictionary<decimal, string>();
                foreach (POSubcontractDocumentData row in AvailablePOSubcontractDocumentsData)
                {
                    // The Add calls below must follow the SubItems enum order exactly. Templates
                    // go into both the visible columns and the hidden Default columns, and
                    // UpdateAll* later replaces the visible copies with resolved text.
                    ListViewItem li = new ListViewItem();
                    li.Text = row.Name;

                    string jobName = string.Empty;
                    if(!cachedJobName.TryGetValue(row.JobNumber, out jobName))
                    {
                        jobName = DataAccess.MiddleMan.GetField(Snc_Sql_Con, "actrec", "jobnme", row.JobNumber.ToString(), "recnum");
                        cachedJobName.Add(row.JobNumber, jobName);
                    }

                    li.SubItems.Add(jobName);
                    li.SubItems.Add(row.POSubContractNumber);
                    li.SubItems.Add(MBString.Str_Fmt_Num(row.Amount));
                    li.SubItems.Add(row.Email);
                    li.SubItems.Add(string.Empty);
                    li.SubItems.Add(string.Empty);
                    li.SubItems.Add(thisDefaultSubject);
                    li.SubItems.Add(thisDefaultMessage);
                    li.SubItems.Add(thisDefaultReportName);
                    li.SubItems.Add(string.Empty);
                    li.SubItems.Add(row.PrintDate);
                    li.SubItems.Add(row.EmailDate);
                    li.SubItems.Add(row.EmailFrom);
                    li.SubItems.Add(row.EmailTo);
                    li.SubItems.Add(row.ReferenceRecord.ToString());
                    li.SubItems.Add(string.Empty);
                    li.SubItems.Add(row.JobNumber.ToString());
                    li.SubItems.Add(row.VendorNumber.ToString());
                    li.SubItems.Add(row.Email);

                    li.SubItems.Add(thisDefaultSubject);
                    li.SubItems.Add(thisDefaultMessage);
                    li.SubItems.Add(thisDefaultReportName);

                    lstEmailRecipients.Items.Add(li);
                }

                // Overrides To, CC and BCC with the tab-separated sentto, sentcc and sntbcc values
                // saved for the vendor in vndeml, when a row exists there.
                foreach (ListViewItem li in lstEmailRecipients.Items)
                {
                    string lookupTable = "vndeml";
                    decimal lookupRecord = MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text);
                    string lookupFields = "sentto,sentcc,sntbcc";
                    string strData = DataAccess.MiddleMan.GetField(Snc_Sql_Con, lookupTable, lookupFields, lookupRecord.ToString(), "recnum");
                    if (strData.Length > 0)
                    {
                        li.SubItems[(int)SubItems.EmailTo].Text = MBString.Str_Nxt_Stx(ref strData, "\t");
                        li.SubItems[(int)SubItems.EmailCC].Text = MBString.Str_Nxt_Stx(ref strData, "\t");
                        li.SubItems[(int)SubItems.EmailBCC].Text = MBString.Str_Nxt_Stx(ref strData, "\t");
                    }
                }

                // Selects the first row so that the Edit menu items, Preview and Drill Down have a
                // current row from the start.
                lstEmailRecipients.Items[0].Selected = true;

                // Fixes which tables tokens may reference, and the order they are resolved in. It
                // must be filled before the UpdateAll* calls below, or no token would be replaced.
                if(this.IsSubcontract)
                {
                    messageTables.Add("subcon");
                }
                else
                {
                    messageTables.Add("pchord");
                }
                messageTables.Add("actrec");
                messageTables.Add("actpay");

                // Resolves the chosen templates against each row's own records, so one template
                // such as "<<actrec.jobnme>> order" produces a different subject per job.
                UpdateAllSubjects(Snc_Sql_Con, thisDefaultSubject);
                UpdateAllMessages(Snc_Sql_Con, thisDefaultMessage);
                UpdateAllFileNames(Snc_Sql_Con, thisDefaultReportName);

                // Default for the save-as-attachment box. chk_SaveAsAttachment_Click stores it as
                // "True" or "False", and the comparison upper-cases it first.
                sKey = "DocumentEmailAttachmentSetting" + GlobalValues.RptFnm.ToUpper();
                sKey = MBString.Str_Pad_Wrd(sKey, 150, false).ToUpper();
                strField = DataAccess.MiddleMan.GetField(Snc_Sql_Con, "MscTbl", "DtaLin", sKey, "dtanme");
                if (strField.Length > 0)
                {
                    chk_SaveAsAttachment.Checked = (strField.ToUpper() == "TRUE");
                }
            }

            // From here on, a printer change rebuilds ReportData and can lock the print buttons.
            isLoading = false;

            WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Resolves a message template for every row. An empty argument means each row re-resolves
        /// its own stored DefaultMessage. A non-empty one is applied to all rows and saved as their
        /// new DefaultMessage. The resolved text goes to EmailMessage.
        /// </summary>
        private void UpdateAllMessages(NorveTor.SQL.Connection connection, string defaultMessage)
        {
            foreach (ListViewItem li in lstEmailRecipients.Items)
            {
                string thisMessage = string.Empty;
                if (string.IsNullOrEmpty(defaultMessage))
                {
                    thisMessage = li.SubItems[(int)SubItems.DefaultMessage].Text;
                }
                else
                {
                    thisMessage = defaultMessage;
                }

                if (thisMessage.Contains("<<"))
                {
                    foreach (string table in messageTables)
                    {
                        // Loops while tokens for this table remain, because Replace only swaps
                        // tokens that have exactly the same field name.
                        while (thisMessage.Contains("<<" + table))
                        {
                            // A token needs at least 16 characters from its start. "<<actrec" is 8
                            // characters, then the dot, then a 6-character field. Shorter
                            // leftovers end the loop.
                            if(thisMessage.Length > thisMessage.IndexOf("<<" + table) + 15)
                            {
                                // Field names are taken as exactly 6 characters after the dot. In
                                // "<<actrec.jobnme>>" starting at 0, Substring(9, 6) gives
                                // "jobnme".
                                string strField = thisMessage.Substring(thisMessage.IndexOf("<<" + table) + 9, Math.Min(thisMessage.Length, 6));

                                string strData = string.Empty;
                                // Each table is looked up by the record number of its own hidden
                                // column: the document reference, the job, or the vendor.
                                switch (table)
                                {
                                    case "subcon":
                                    case "pchord":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text).ToString(), "recnum");
                                        break;
                                }

                                // Without this check a token whose text did not match exactly
                                // would loop forever. An unchanged string therefore ends
                                // processing for that table.
                                string updatedMessage = thisMessage.Replace("<<" + table + "." + strField + ">>", strData);
                                if (updatedMessage == thisMessage)
                                {
                                    break;
                                }
                                thisMessage = updatedMessage;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                li.SubItems[(int)SubItems.EmailMessage].Text = thisMessage;

                // Saving only non-empty defaults lets a later call with an empty argument
                // re-resolve each row's own template.
                if (!string.IsNullOrEmpty(defaultMessage))
                {
                    li.SubItems[(int)SubItems.DefaultMessage].Text = defaultMessage;
                }
            }
        }

        /// <summary>
        /// Same resolution as UpdateAllMessages, applied to the subject. Templates come from the
        /// argument or, when that is empty, from each row's DefaultSubject. The result goes to
        /// EmailSubject.
        /// </summary>
        private void UpdateAllSubjects(NorveTor.SQL.Connection connection, string defaultSubject)
        {
            foreach (ListViewItem li in lstEmailRecipients.Items)
            {
                string thisSubject = defaultSubject;
                if (string.IsNullOrEmpty(defaultSubject))
                {
                    thisSubject = li.SubItems[(int)SubItems.DefaultSubject].Text;
                }
                else
                {
                    thisSubject = defaultSubject;
                }

                if (thisSubject.Contains("<<"))
                {
                    foreach (string table in messageTables)
                    {
                        while (thisSubject.Contains("<<" + table))
                        {
                            if (thisSubject.Length > thisSubject.IndexOf("<<" + table) + 15)
                            {
                                string strField = thisSubject.Substring(thisSubject.IndexOf("<<" + table) + 9, Math.Min(thisSubject.Length, 6));

                                string strData = string.Empty;
                                switch (table)
                                {
                                    case "subcon":
                                    case "pchord":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text).ToString(), "recnum");
                                        break;
                                }

                                string updatedSubject = thisSubject.Replace("<<" + table + "." + strField + ">>", strData);
                                if (updatedSubject == thisSubject)
                                {
                                    break;
                                }
                                thisSubject = updatedSubject;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                li.SubItems[(int)SubItems.EmailSubject].Text = thisSubject;

                if (!string.IsNullOrEmpty(defaultSubject))
                {
                    li.SubItems[(int)SubItems.DefaultSubject].Text = defaultSubject;
                }
            }
        }

        /// <summary>
        /// Same resolution as UpdateAllMessages, for the attachment file name. The result goes to
        /// ReportAttachmentName, and DefaultFileName keeps the template.
        /// </summary>
        private void UpdateAllFileNames(NorveTor.SQL.Connection connection, string defaultAttachementFileName)
        {
            foreach (ListViewItem li in lstEmailRecipients.Items)
            {
                string thisFileName = defaultAttachementFileName;

                if (string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    thisFileName = li.SubItems[(int)SubItems.DefaultFileName].Text;
                }
                else
                {
                    thisFileName = defaultAttachementFileName;
                }

                if (thisFileName.Contains("<<"))
                {
                    foreach (string table in messageTables)
                    {
                        while (thisFileName.Contains("<<" + table))
                        {
                            if (thisFileName.Length > thisFileName.IndexOf("<<" + table) + 15)
                            {
                                string strField = thisFileName.Substring(thisFileName.IndexOf("<<" + table) + 9, Math.Min(thisFileName.Length, 6));

                                string strData = string.Empty;
                                switch (table)
                                {
                                    case "subcon":
                                    case "pchord":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text).ToString(), "recnum");
                                        break;
                                }

                                string updatedFileName = thisFileName.Replace("<<" + table + "." + strField + ">>", strData);
                                if (updatedFileName == thisFileName)
                                {
                                    break;
                                }
                                thisFileName = updatedFileName;
                            }
                            else
                            {
                                break;
                            }
                        }

                    }
                }

                li.SubItems[(int)SubItems.ReportAttachmentName].Text = thisFileName;

                if (!string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    li.SubItems[(int)SubItems.DefaultFileName].Text = defaultAttachementFileName;
                }
            }
        }

        /// <summary>
        /// Sized 6 so indexes 1 to 5 match the VB-style button numbers used by Btn_Cmd_Click,
        /// EnableControls and the lockdown loops.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[6];

        public VbxTextBox[] Text1 = new VbxTextBox[8];
        /// <summary>
        /// Sized 4 so indexes 1 to 3 match the priority values written by EmailDocuments.
        /// </summary>
        public System.Windows.Forms.RadioButton[] optPriority = new System.Windows.Forms.RadioButton[4];
        /// <summary>
        /// Shared click handler for all five bottom buttons, dispatched by each button's index in
        /// Btn_Cmd. Every email action validates the settings and rows first. The combined actions
        /// email first, then print.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string cFlds = string.Empty;
            string cTbls = string.Empty;
            string Whr = string.Empty;
            string cOrdByFlds = string.Empty;
            string cTbl = string.Empty;
            string childHistoryTable = string.Empty;

            // Starts from the unfiltered query, so the SQL parts are never taken from a filter
            // left by an earlier run.
            GlobalValues.RptSql = OriginalQuery;

            cTbl = "pchord";
            if(this.IsSubcontract)
            {
                cTbl = "subcon";
            }

            childHistoryTable = "vnddoc";

            // Close does not need the SQL parts, so splitting the query is skipped for it.
            if (Array.IndexOf(Btn_Cmd, eventSender) != 1)
            {
                // Setting filters for all buttons except "close" button

                // Get Table and field references from the printableQuery
                JobSecurity.GetSQLParts(GlobalValues.RptSql, out cFlds, out cTbls, out Whr, out cOrdByFlds);
            }

            switch (Array.IndexOf(Btn_Cmd, eventSender))
            {
                case 1: //close form
                    {
                        Close();
                        break;
                    }
                //Email
                case 2:
                    {
                        // Plain Email passes true, so every checked row must have an Email To
                        // address, and each one is also checked for subject and file name.
                        if(IsInvalidEmailSettings())
                        {
                            return;
                        }

                        if (MissingEmailRequiredFields(true))
                        {
                            return;
                        }

                        //Send email
                        EmailDocuments(cTbl, Whr, cFlds, cTbls, cOrdByFlds, childHistoryTable);
                        break;
                    }
                //Email and Print All
                case 3:
                    {
                        if (IsInvalidEmailSettings())
                        {
                            return;
                        }

                        // In the combined modes, rows without Email To are allowed, since they are
                        // printed instead. Only rows with an address are checked for subject and
                        // file name.
                        if (MissingEmailRequiredFields(false))
                        {
                            return;
                        }

                        //Send email
                        EmailDocuments(cTbl, Whr, cFlds, cTbls, cOrdByFlds, childHistoryTable);

                        // Prints every checked row, including the rows just emailed.
                        DoPrintingProcess(false, false, cTbl, Whr, cFlds, cTbls, cOrdByFlds, childHistoryTable);

                        break;
                    }
                //Email And Print Non-Email Only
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

                        //Send email
                        EmailDocuments(cTbl, Whr, cFlds, cTbls, cOrdByFlds, childHistoryTable);

                        // Prints only the checked rows that have no Email To address.
                        DoPrintingProcess(false, true, cTbl, Whr, cFlds, cTbls, cOrdByFlds, childHistoryTable);

                        break;
                    }
                //Print Only
                case 5:
                    {
                        DoPrintingProcess(true, false, cTbl, Whr, cFlds, cTbls, cOrdByFlds, childHistoryTable);

                        break;
                    }
            }
        }
        /// <summary>
        /// Sets the title once the form has its real width, starting from the base caption captured
        /// in Load.
        /// </summary>
        private void POSubcontractDocument_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
        /// <summary>
        /// Returns true and opens the email settings dialog when the user's method is reported
        /// INVALID. Any other result lets sending go ahead.
        /// </summary>
        private bool IsInvalidEmailSettings()
        {
            string error = string.Empty;
            EmailHandler.IsValidResult isValid;
            using (NorveTor.SQL.Connection sqlConn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                isValid = ZalriRix.ReportManager.EmailHandler.IsValidEmailMethod(sqlConn, GlobalConstants.CurUsr, this.EmailMethod);
            }

            if (isValid == EmailHandler.IsValidResult.INVALID)
            {
                error = "Your email settings are either missing or are not valid.";
            }

            if (error.Length > 0)
            {
                MBMessageBox.mbMsgBox("Unable to send email. " + error);
                // Clicks the Email Settings button from code, so the user can repair the settings
                // straight away.
                cmd_ChangeEmail.PerformClick();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports only the first checked row with missing data and returns true, which stops the
        /// whole action. When isEmailOnly is false, rows without Email To are not checked.
        /// </summary>
        private bool MissingEmailRequiredFields(bool isEmailOnly)
        {
            foreach (ListViewItem li in lstEmailRecipients.CheckedItems)
            {
                bool missingEmailTo = false;
                bool missingEmailSubject = false;
                bool missingReportAttachmentName = false;
                bool haveMessage = false;
                if (isEmailOnly)
                {
                    haveMessage = true;
                    if (li.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        missingEmailTo = true;
                    }
                }
                else
                {
                    if (li.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                    {
                        haveMessage = true;
                    }
                }

                if (haveMessage)
                {
                    if (li.SubItems[(int)SubItems.EmailSubject].Text.Length == 0)
                    {
                        missingEmailSubject = true;
                    }

                    if (li.SubItems[(int)SubItems.ReportAttachmentName].Text.Length == 0)
                    {
                        missingReportAttachmentName = true;
                    }
                }

                // Builds the list of missing parts. If all three are missing: " Email To, Email
                // Subject and Report Attachement Name". If only the subject is missing: " Email
                // Subject". If To and file name are missing: " Email To and Report Attachement
                // Name".
                if (missingEmailTo || missingEmailSubject || missingReportAttachmentName)
                {
                    string missingInfo = string.Empty;
                    string conj = string.Empty;
                    if (missingEmailTo)
                    {
                        missingInfo = " Email To";
                        conj = "and";
                    }

                    if (missingEmailSubject)
                    {
                        if (missingEmailTo && missingReportAttachmentName)
                        {
                            conj = ",";
                        }

                        missingInfo = missingInfo + conj + " Email Subject";
                        conj = "and";
                    }

                    if (missingReportAttachmentName)
                    {
                        missingInfo = missingInfo + conj + " Report Attachement Name";
                    }

                    MBMessageBox.mbMsgBox("Unable to email to " + li.Text + ". Missing required" + missingInfo + ".");

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sends one email per checked row that has an Email To address. For each one it renders
        /// the document alone to PDF, sends it through DocumentEmailer, writes history rows and
        /// marks the list row as sent. The first failed send stops the run. A failed history write
        /// is only logged.
        /// </summary>
        private void EmailDocuments(string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {
            // Marks the output as email for the shared report code before anything is rendered.
            GlobalValues.IsEmailOutput = true;
            reportIntializer._isEmailOrFax = true;

            EnableControls(false);

            SelectedPOSubcontractDocuments.Clear();
            // Rows without Email To are skipped here. In the combined modes DoPrintingProcess
            // handles them afterwards.
            foreach (ListViewItem li in lstEmailRecipients.CheckedItems)
            {
                if (li.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                {
                    SelectedPOSubcontractDocumentData docData = new SelectedPOSubcontractDocumentData();
                    docData.ReferenceRecord = MBString.Str_Num_Val(li.SubItems[(int)SubItems.ReferenceRecord].Text);
                    docData.JobNumber = MBString.Str_Num_Val(li.SubItems[(int)SubItems.JobRecord].Text);
                    docData.VendorNumber = MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text);
                    docData.POSubcontractNumber = li.SubItems[(int)SubItems.POSubcontractNumber].Text;
                    docData.PrintDate = li.SubItems[(int)SubItems.PrintDate].Text;
                    docData.EmailSentDate = li.SubItems[(int)SubItems.EmailSentDate].Text;
                    docData.EmailTo = li.SubItems[(int)SubItems.EmailTo].Text;
                    docData.EmailCC = li.SubItems[(int)SubItems.EmailCC].Text;
                    docData.EmailBCC = li.SubItems[(int)SubItems.EmailBCC].Text;
                    docData.EmailSubject = li.SubItems[(int)SubItems.EmailSubject].Text;
                    docData.EmailMessage = li.SubItems[(int)SubItems.EmailMessage].Text;
                    // Adds the sender as BCC when requested. With BCC "a@x" and sender "me@x" the
                    // result is "a@x; me@x". An empty BCC becomes just "me@x".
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
                    docData.ReportName = li.SubItems[(int)SubItems.ReportAttachmentName].Text;

                    // Splits the tab-separated hidden column, for example "12\t15", into record
                    // numbers 12 and 15 to attach besides the report.
                    List<decimal> attachmentRecords = new List<decimal>();
                    string summationOfRecordsToAttach = li.SubItems[(int)SubItems.AttachmentRecords].Text;
                    if (summationOfRecordsToAttach.Length > 0)
                    {
                        while (summationOfRecordsToAttach.Length > 0)
                        {
                            attachmentRecords.Add(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref summationOfRecordsToAttach, "\t")));
                        }
                    }

                    docData.AttachmentRecordNumbers = attachmentRecords;

                    //Set up parent record for saving report as attachment on the email form
                    docData.ParentRecord = docData.JobNumber;

                    SelectedPOSubcontractDocuments.Add(docData);
                }
            }

            //Set up docMgrConfig
            reportIntializer.DocumentSettingForEmail.SendReadReceipt = this.chk_Receipt.Checked;
            // These options are shared by every document in this run, so they are set once before
            // the loop.
            reportIntializer.DocumentSettingForEmail.ParentTable = this.ParentTableName;
            reportIntializer.DocumentSettingForEmail.OwnerTable = this.OwnerTableName;
            reportIntializer.DocumentSettingForEmail.SaveReportAsAttachment = this.chk_SaveAsAttachment.Checked;
            reportIntializer.DocumentSettingForEmail.ForSubcontractDocument = this.IsSubcontract;

            // If Normal (index 2) is checked, EmailPriority becomes 2.
            for (int i = 1; i <= 3; i++)
            {
                if (optPriority[i].Checked)
                {
                    reportIntializer.DocumentSettingForEmail.EmailPriority = i;
                }
            }

            if (SelectedPOSubcontractDocuments != null && SelectedPOSubcontractDocuments.Count > 0)
            {
                // Email attachments are produced through the PDF export printer. If it is missing,
                // nothing is sent and the controls are unlocked again.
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

                foreach (SelectedPOSubcontractDocumentData docData in SelectedPOSubcontractDocuments)
                {
                    //Will return a PDF of each message
                    ReportUtilities.ResetReportFile();

                    // Narrows the report to one document. With whereClause "W" and record 42 this
                    // gives "W And  pchord.recnum = 42". With no where clause it gives "
                    // pchord.recnum = 42".
                    string thisWhere = whereClause;
                    if (thisWhere.Length > 0)
                    {
                        thisWhere = thisWhere + " And ";
                    }

                    decimal refRecord = docData.ReferenceRecord;
                    thisWhere = thisWhere + " " + table + ".recnum = " + docData.ReferenceRecord.ToString();

                    GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + thisWhere;
                    if (orderBy.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderBy;
                    }

                    // Renders the single-document report into the report file that was just reset.
                    ZalriRix.ReportManager.StandardReports.Rpt00020000(ReportDocumentLines, null);

                    string vendorName = string.Empty;
                    // Takes the name of the first available document with this vendor number.
                    vendorName = AvailablePOSubcontractDocumentsData.Where(x => x.VendorNumber == docData.VendorNumber).Select(x => x.Name).FirstOrDefault();

                    // A failed send resets the report state and abandons the remaining documents.
                    // Documents already sent keep their history.
                    if (!ZalriRix.MasterBuilder.Reporting.DocumentEmailer.SentEmailPOSubcontractDocument(docData, vendorName, refRecord, this.reportIntializer.DocumentSettingForEmail))
                    {
                        ResetReport();
                        return;
                    }

                    try
                    {
                        using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            string strField_New;
                            strField_New = DataAccess.MiddleMan.GetField(connection, "actpay", "_idnum", docData.VendorNumber.ToString(), "recnum");
                            // With a job, a jobdoc row and a vnddoc row are added in one
                            // transaction, so either both are committed or neither. Without a job,
                            // only vnddoc is written. The email path writes method 1 and the
                            // addresses used.
                            if (docData.JobNumber > 0)
                            {
                                //Get Job Record ID
                                string jobIdNumber = DataAccess.MiddleMan.GetField(connection, "actrec", "_idnum", docData.JobNumber.ToString(), "recnum");
                                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                {
                                    List<ZalriRix.DataAccess.RecordDataInfo> recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", jobIdNumber));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", docData.JobNumber.ToString()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("invapp", docData.POSubcontractNumber));
                                    if(this.IsSubcontract)
                                    {
                                        recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "7"));
                                    }
                                    else
                                    {
                                        recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "6"));
                                    }

                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("vndnum", docData.VendorNumber.ToString()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lstdte", DateUtilities.MBDate.CurDte()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("method", "1"));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntfrm", txtEmailAddress.Text));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentto", docData.EmailTo));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentcc", docData.EmailCC));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntbcc", docData.EmailBCC));

                                    DataAccess.MiddleMan.AddNewChildRecord(transaction, "jobdoc", recordData);

                                    recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", strField_New));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", docData.VendorNumber.ToString()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("rec_id", docData.POSubcontractNumber));
                                    if (this.IsSubcontract)
                                    {
                                        recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "2"));  // * SUBCONTRACT
                                    }
                                    else
                                    {
                                        recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "1"));  // * PURCHASE ORDER
                                    }
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lstdte", DateUtilities.MBDate.CurDte()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("method", "1"));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("jobnum", docData.JobNumber.ToString()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntfrm", txtEmailAddress.Text));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentto", docData.EmailTo));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentcc", docData.EmailCC));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntbcc", docData.EmailBCC));

                                    DataAccess.MiddleMan.AddNewChildRecord(transaction, "vnddoc", recordData);

                                    transaction.Commit();
                                }
                            }
                            else
                            {
                                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                {
                                    List<ZalriRix.DataAccess.RecordDataInfo> recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", strField_New));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", docData.VendorNumber.ToString()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("rec_id", docData.POSubcontractNumber));
                                    if (this.IsSubcontract)
                                    {
                                        recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "2"));  //* SUBCONTRACT
                                    }
                                    else
                                    {
                                        recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "1"));  //* PURCHASE ORDER
                                    }
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lstdte", DateUtilities.MBDate.CurDte()));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("method", "1"));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntfrm", txtEmailAddress.Text));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentto", docData.EmailTo));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentcc", docData.EmailCC));
                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntbcc", docData.EmailBCC));

                                    DataAccess.MiddleMan.AddNewChildRecord(transaction, "vnddoc", recordData);

                                    transaction.Commit();

                                }
                            }

                            // Marks the first list row with the same vendor and job as emailed
                            // now, showing the recipient and the sender address.
                            for (int j = 0; j < lstEmailRecipients.Items.Count; j++)
                            {
                                if (MBString.Str_Num_Val(lstEmailRecipients.Items[j].SubItems[(int)SubItems.VendorRecord].Text) == docData.VendorNumber && MBString.Str_Num_Val(lstEmailRecipients.Items[j].SubItems[(int)SubItems.JobRecord].Text) == docData.JobNumber)
                                {
                                    lstEmailRecipients.Items[j].SubItems[(int)SubItems.EmailSentDate].Text = DateUtilities.MBDate.CurDte();
                                    lstEmailRecipients.Items[j].SubItems[(int)SubItems.SentTo].Text = docData.EmailTo;
                                    lstEmailRecipients.Items[j].SubItems[(int)SubItems.SentFrom].Text = txtEmailAddress.Text;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A history failure is logged and the loop carries on, so one database
                        // error does not block the remaining emails.
                        Sage.Diagnostics.Log.Exception(ex);
                    }

                    // Stops after the current document when printing has been halted through the
                    // shared stop light.
                    if (PrintingStopLight.IsRed)
                    {
                        break;
                    }
                }

                ResetReport();
            }
        }
        /// <summary>
        /// Returns the shared report state to idle: stop light cleared, report file reset, original
        /// query back, email flag off, controls enabled.
        /// </summary>
        private void ResetReport()
        {
            PrintingStopLight.IsRed = false;
            ReportUtilities.ResetReportFile();
            GlobalValues.RptSql = OriginalQuery;
            reportIntializer._isEmailOrFax = false;
            EnableControls(true);
        }
        /// <summary>
        /// Hands the current method to the modal EmailSettings form through GlobalConstants.DlgTxt.
        /// A different non-empty answer is saved as the user's report email method. Afterwards the
        /// sender address and the option panel are reloaded.
        /// </summary>
        private void cmd_ChangeEmail_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection sqlConn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(EmailMethod);

                FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, (int)VbxForm.FormShowConstants.Modal);

                if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(EmailMethod))
                {
                    EmailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
                    EmailHandler.SetUsersEmailMethod(sqlConn, GlobalConstants.CurUsr, EmailHandler.EmailSource.Report, EmailMethod);
                }

                // DlgTxt is a shared channel, so it is cleared so that no other dialog reads this
                // value.
                GlobalConstants.DlgTxt = string.Empty;

                Get_Connection_Info(sqlConn);

                ConfigureEmailOptionsPanel();
            }

        }

        /// <summary>
        /// Shows the priority and receipt panel only for methods other than
        /// EmailHandler.EmailMethod.Outlook. The container height changes only when visibility
        /// changes, and the panels above the button bar are then restacked.
        /// </summary>
        private void ConfigureEmailOptionsPanel()
        {
            if (!IsEmailingWithOutlook)
            {
                bool hasOptions = pnlOptions.Visible;
                pnlOptions.Visible = (EmailMethod != EmailHandler.EmailMethod.Outlook);

                if (hasOptions)
                {
                    if (!pnlOptions.Visible)
                    {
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
        /// Prints the chosen rows in one report run. If printing completes, it may also store each
        /// printed document as a PDF attachment. The report state is reset first, because an email
        /// run may have just left the email flags raised.
        /// </summary>
        private void DoPrintingProcess(bool isPrintOnly, bool printNonEmailOnly, string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {
            ReportUtilities.ResetReportFile();
            GlobalValues.RptSql = OriginalQuery;
            reportIntializer._isEmailOrFax = false;
            GlobalValues.IsEmailOutput = false;

            EnableControls(false);

            // Print Only and Email and Print All send every checked row. Non-Email Only sends only
            // the rows without Email To.
            List<decimal> recsToPrint = GetRecordsToPrint(printNonEmailOnly);

            if (PrintedDocuments(table, recsToPrint, whereClause, queryFields, queryTables, orderBy, childHistoryTable))
            {
                SavePrintedRecordAsAttachement(isPrintOnly, table, whereClause, queryFields, queryTables, orderBy);
            }
        }
        /// <summary>
        /// When save-as-attachment is checked, renders each printed row again as a single-document
        /// PDF and stores it as an attachment. In the combined modes, rows with Email To are left
        /// out here; the email path receives SaveReportAsAttachment through DocumentSettingForEmail
        /// instead.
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

                SelectedPOSubcontractDocuments.Clear();

                foreach (ListViewItem li in lstEmailRecipients.CheckedItems)
                {
                    if (isPrintOnly || li.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        SelectedPOSubcontractDocumentData docData = new SelectedPOSubcontractDocumentData();
                        docData.ReportName = li.SubItems[(int)SubItems.ReportAttachmentName].Text;
                        docData.JobNumber = MBString.Str_Num_Val(li.SubItems[(int)SubItems.JobRecord].Text);
                        docData.ReferenceRecord = MBString.Str_Num_Val(li.SubItems[(int)SubItems.ReferenceRecord].Text);
                        SelectedPOSubcontractDocuments.Add(docData);
                    }
                }

                foreach (SelectedPOSubcontractDocumentData docData in SelectedPOSubcontractDocuments)
                {
                    //Will return a PDF of each message
                    ReportUtilities.ResetReportFile();

                    string thisWhere = whereClause;
                    if (thisWhere.Length > 0)
                    {
                        thisWhere = thisWhere + " And ";
                    }

                    // The job number is the parent record, matching ParentRecord on the email
                    // path.
                    decimal parentRecord = docData.JobNumber;
                    thisWhere = thisWhere + " " + table + ".recnum = " + docData.ReferenceRecord.ToString();

                    GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + thisWhere;
                    if (orderBy.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderBy;
                    }

                    ZalriRix.ReportManager.StandardReports.Rpt00020000(ReportDocumentLines, null);

                    SaveReportAsAttachement(docData, parentRecord, OwnerTableName, ParentTableName);
                }

                GlobalValues.RptSql = OriginalQuery;
            }
        }

        /// <summary>
        /// Returns the ReferenceRecord of each checked row, or only those with an empty Email To
        /// when printNonEmailOnly is set. Checked rows 5 (no address) and 9 (addressed) give [5,
        /// 9], or [5] in non-email mode.
        /// </summary>
        private List<decimal> GetRecordsToPrint(bool printNonEmailOnly)
        {
            List<decimal> recsToPrint = new List<decimal>();
            foreach (ListViewItem li in lstEmailRecipients.CheckedItems)
            {
                if (!printNonEmailOnly || (printNonEmailOnly && li.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
                {
                    recsToPrint.Add(MBString.Str_Num_Val(li.SubItems[(int)SubItems.ReferenceRecord].Text));
                }
            }

            return recsToPrint;
        }

        /// <summary>
        /// All chosen records are printed in a single report run, using a filter of the form
        /// "(t.recnum = 5 Or t.recnum = 9)". This returns false if printing was stopped. An empty
        /// record list prints nothing and returns false.
        /// </summary>
        private bool PrintedDocuments(string table, List<decimal> recordsToPrint, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {
            bool flag = false;

            if (recordsToPrint.Count == 0)
            {
                GlobalValues.RptSql = OriginalQuery;
                EnableControls(true);
                return flag;
            }

            // The printer picked on this form is used for the print run.
            PrinterSetup.SetPrinter(PrinterList.Text);

            // Either export printer also needs the export printer setting, done by name so both
            // cases share one call.
            if (PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" ||
                PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
            {
                PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            }

            // With whereClause "W" and records 5 and 9 the filter becomes "W And (pchord.recnum =
            // 5 Or pchord.recnum = 9)". The parentheses keep the Or list from breaking the And.
            string thisWhere = whereClause;
            if (thisWhere.Length > 0)
            {
                thisWhere = thisWhere + " And (" + table + ".recnum = ";
            }
            else
            {
                thisWhere = " (" + table + ".recnum = ";
            }

            string seperator = string.Empty;
            foreach (decimal recID in recordsToPrint)
            {
                thisWhere = thisWhere + seperator + recID.ToString();
                seperator = " Or " + table + ".recnum = ";
            }

            thisWhere = thisWhere + ")";
            GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
            GlobalValues.RptSql = GlobalValues.RptSql + " Where " + thisWhere;
            if (orderBy.Length > 0)
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderBy;
            }

            // ReportData carries the printer layout that SetupSelectedPrinter built.
            ReportInitializer initializer = new ReportInitializer();
            GlobalValues.strUserID = GlobalConstants.CurUsr;

            using (NorveTor.SQL.Connection sqlConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                initializer.Init_Report(sqlConnection, reportIntializer.DocumentSettingForEmail.ReportData, null,
                    null, false, true);
            }

            // History is written only when the run was not stopped. The outer loop covers every
            // printed record, and the inner loop stops at the first list row with that reference.
            if (!PrintingStopLight.IsRed)
            {
                flag = true;
                foreach (decimal recordToPrint in recordsToPrint)
                {
                    for (int i = 0; i < lstEmailRecipients.Items.Count; i++)
                    {
                        decimal this_RecNum = MBString.Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.ReferenceRecord].Text);
                        decimal this_VendorNum = MBString.Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.VendorRecord].Text);
                        decimal this_JobNum = MBString.Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.JobRecord].Text);
                        string thisDoc = lstEmailRecipients.Items[i].SubItems[(int)SubItems.POSubcontractNumber].Text;
                        if (this_RecNum == recordToPrint)
                        {
                            bool docSaved = true;
                            try
                            {
                                using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    string strField_New;
                                    strField_New = DataAccess.MiddleMan.GetField(connection, "actpay", "_idnum", this_VendorNum.ToString(), "recnum");
                                    // Same jobdoc and vnddoc split as the email path, but with
                                    // method 2 and empty address fields.
                                    if (this_JobNum > 0)
                                    {
                                        //Get Job Record ID
                                        string jobIdNumber = DataAccess.MiddleMan.GetField(connection, "actrec", "_idnum", this_JobNum.ToString(), "recnum");
                                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                        {
                                            List<ZalriRix.DataAccess.RecordDataInfo> recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", jobIdNumber));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", this_JobNum.ToString()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("invapp", thisDoc));

                                            if (this.IsSubcontract)
                                            {
                                                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "7"));
                                            }
                                            else
                                            {
                                                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "6"));
                                            }
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lstdte", DateUtilities.MBDate.CurDte()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("method", "2"));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("vndnum", this_VendorNum.ToString()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntfrm", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentto", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentcc", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntbcc", string.Empty));

                                            DataAccess.MiddleMan.AddNewChildRecord(transaction, "jobdoc", recordData);

                                            recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", strField_New));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", this_VendorNum.ToString()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("rec_id", thisDoc));

                                            if (this.IsSubcontract)
                                            {
                                                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "2"));    //* SUBCONTRACT
                                            }
                                            else
                                            {
                                                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "1"));    //* PURCHASE ORDER
                                            }
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lstdte", DateUtilities.MBDate.CurDte()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("method", "2"));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("jobnum", this_JobNum.ToString()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntfrm", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentto", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentcc", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntbcc", string.Empty));

                                            DataAccess.MiddleMan.AddNewChildRecord(transaction, "vnddoc", recordData);

                                            transaction.Commit();
                                        }
                                    }
                                    else
                                    {
                                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                        {
                                            List<ZalriRix.DataAccess.RecordDataInfo> recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                            recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", strField_New));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", this_VendorNum.ToString()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("rec_id", thisDoc));

                                            if (this.IsSubcontract)
                                            {
                                                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "2"));    //* SUBCONTRACT
                                            }
                                            else
                                            {
                                                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "1"));    //* PURCHASE ORDER
                                            }
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lstdte", DateUtilities.MBDate.CurDte()));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("method", "2"));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntfrm", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentto", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentcc", string.Empty));
                                            recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntbcc", string.Empty));

                                            DataAccess.MiddleMan.AddNewChildRecord(transaction, "vnddoc", recordData);

                                            transaction.Commit();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Logs the failure. The print date is not set for this row, and
                                // the search moves on to the next printed record.
                                docSaved = false;
                                Sage.Diagnostics.Log.Exception(ex);
                            }
                            if (!docSaved)
                            {
                                break;
                            }
                            else
                            {
                                lstEmailRecipients.Items[i].SubItems[(int)SubItems.PrintDate].Text = DateUtilities.MBDate.CurDte();
                            }
                            break;
                        }
                    }
                }
            }

            // Clears a stop request so it does not halt the next action, then restores the query
            // and unlocks the form.
            PrintingStopLight.IsRed = false;
            GlobalValues.RptSql = OriginalQuery;
            EnableControls(true);

            return flag;
        }
        /// <summary>
        /// Enables or disables every nested control. On enable, buttons 2 to 5 follow whether any
        /// row is checked. The bad-printer lockdown is not reapplied here.
        /// </summary>
        private void EnableControls(bool enable)
        {
            List<Control> bottomControls = new List<Control>();

            //Disable all buttons, so gets all children
            ControlArrays.GetNestedChildControls(this, bottomControls);

            foreach (Control ctrl in bottomControls)
            {
                ctrl.Enabled = enable;
            }

            if (enable)
            {
                for(int i=2; i<6; i++)
                {
                    Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
                }
            }
        }
        /// <summary>
        /// Prints the current report to a temporary PDF named after the row's report name. It then
        /// records an atchmt parent row and an attdtl child row in one transaction, copies the PDF
        /// read-only into the attachment folder, and deletes the temporary file.
        /// </summary>
        private bool SaveReportAsAttachement(SelectedPOSubcontractDocumentData documentData, decimal parentRecord, string OwnerTable, string ParentTable)
        {
            bool saveStatus = false;

            System.Drawing.Printing.PrintDocument thisDocument = PrinterSetup.GetDocument();
            // StandardPrintController prints without the progress dialog.
            thisDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
            // The page orientation follows the printer setup: "L" means landscape, anything else
            // portrait.
            thisDocument.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            thisDocument.PrintPage += ZalriRix.ReportManager.ReportUtilities.PrintAllPages;
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string FileToConvert = string.Empty;
            //Generate PDF for Attachment
            FileToConvert = DocumentEmailer.BuildTempPDFFile(documentData.ReportName);

            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            // Points the PDF driver at the temporary file before Print, so the printed pages are
            // written to that file.
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, FileToConvert);
            thisDocument.Print();

            try
            {
                using (NorveTor.SQL.Connection sqlConn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    using (NorveTor.SQL.Transaction transaction = sqlConn.BeginTransaction())
                    {
                        List<DataAccess.RecordDataInfo> recordData = new List<DataAccess.RecordDataInfo>();
                        recordData.Add(new DataAccess.RecordDataInfo("tblnme", OwnerTable));
                        recordData.Add(new DataAccess.RecordDataInfo("tblrec", documentData.ReferenceRecord.ToString()));
                        recordData.Add(new DataAccess.RecordDataInfo("prntbl", ParentTable));
                        recordData.Add(new DataAccess.RecordDataInfo("prnrec", parentRecord.ToString()));

                        string parentUID;
                        // The attachment header links the owner record (tblnme and tblrec) with
                        // its parent (prntbl and prnrec) and returns the new record number and UID
                        // for the child row.
                        decimal parentRecNum = DataAccess.MiddleMan.AddNewParentRecord(transaction, "atchmt", recordData,
                            out parentUID);

                        string uniqueTableName = string.Empty;
                        string attachmentFilePath = string.Empty;
                        // The owner table's description, TblDsc, from the field metadata is used
                        // as a folder part of the target path.
                        uniqueTableName = DataAccess.MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;

                        string unused;
                        attachmentFilePath = ZalriRix.MasterBuilder.IO.FileIO.BuildTargetPath(Path.GetFileName(FileToConvert), ParentTable, uniqueTableName, true, out unused);
                        File.Copy(FileToConvert, attachmentFilePath);
                        // The copy is marked read-only, so the stored attachment is not edited in
                        // place.
                        File.SetAttributes(attachmentFilePath, FileAttributes.ReadOnly);

                        recordData = new List<DataAccess.RecordDataInfo>();
                        recordData.Add(new DataAccess.RecordDataInfo("_idref", parentUID));
                        recordData.Add(new DataAccess.RecordDataInfo("recnum", parentRecNum.ToString()));
                        recordData.Add(new DataAccess.RecordDataInfo("target", attachmentFilePath));
                        recordData.Add(new DataAccess.RecordDataInfo("dscrpt", documentData.ReportName));
                        recordData.Add(new DataAccess.RecordDataInfo("attusr", GlobalConstants.CurUsr));
                        recordData.Add(new DataAccess.RecordDataInfo("attdte", DateUtilities.MBDate.CurDte()));

                        DataAccess.MiddleMan.AddNewChildRecord(transaction, "attdtl", recordData);

                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }



            saveStatus = true;

            // The temporary PDF is deleted once the copy has been made.
            FileIO.Fil_Kil_Fle(FileToConvert);

            return saveStatus;
        }

        /// <summary>
        /// Loads the user's report email method and its sender address into txtEmailAddress. It
        /// must run before ConfigureEmailOptionsPanel and before any send.
        /// </summary>
        private void Get_Connection_Info(NorveTor.SQL.Connection connection)
        {
            string strError = string.Empty;
            string strMessage = string.Empty;

            EmailMethod = ZalriRix.ReportManager.EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Report);
            txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, this.EmailMethod);
        }


        /// <summary>
        /// Buttons 2 to 5 need at least one checked row. While a bad printer is selected, the
        /// buttons that print (3 to 5) stay off.
        /// </summary>
        private void lstEmailRecipients_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            for(int i=2; i<6; i++)
            {
                Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
            }

            if(isLockedDownForBadPrinter)
            {
                for (int i = 3; i < 6; i++)
                {
                    Btn_Cmd[i].Enabled = false;
                }
            }
        }
        private void txtMessage_Leave(object sender, EventArgs e)
        {
            string msg = string.Empty;
            if(msg.Contains("<<") && msg.Contains(">>"))
            {
                foreach (string table in messageTables)
                {
                    while(msg.Contains("<<" + table))
                    {
                        if (msg.Length > msg.IndexOf("<<" + table) + 15)
                        {
                            string strField = msg.Substring(msg.IndexOf("<<" + table) + 9, Math.Min(msg.Length, 6));
                            string strData = string.Empty;

                            using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (table)
                                {
                                    case "subcon":
                                    case "pchord":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text).ToString(), "recnum");
                                        break;
                                }
                            }

                            msg = msg.Replace("<<" + table + "." + strField + ">>", strData);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves tokens in one text against the currently selected row. Unlike UpdateAll*, text
        /// without "&gt;&gt;" is returned unchanged, and a new connection is opened for each token.
        /// </summary>
        private string ReplaceFieldInText(string entryText)
        {
            string msg = entryText;
            if (msg.Contains("<<") && msg.Contains(">>"))
            {
                foreach (string table in messageTables)
                {
                    while (msg.Contains("<<" + table))
                    {
                        if (msg.Length > msg.IndexOf("<<" + table) + 15)
                        {
                            string strField = msg.Substring(msg.IndexOf("<<" + table) + 9, Math.Min(msg.Length, 6));
                            string strData = string.Empty;

                            using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (table)
                                {
                                    case "subcon":
                                    case "pchord":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text).ToString(), "recnum");
                                        break;
                                }
                            }

                            string updatedMsg = msg.Replace("<<" + table + "." + strField + ">>", strData);
                            if (updatedMsg == msg)
                            {
                                break;
                            }
                            msg = updatedMsg;

                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return msg;
        }

        /// <summary>
        /// Same as ReplaceFieldInText, but against the row at itemIndex. btnRefresh_Click uses it
        /// because it restores rows that may not be selected.
        /// </summary>
        private string ReplaceFieldInItemText(int itemIndex, string entryText)
        {
            string msg = entryText;
            if (msg.Contains("<<") && msg.Contains(">>"))
            {
                foreach (string table in messageTables)
                {
                    while (msg.Contains("<<" + table))
                    {
                        if (msg.Length > msg.IndexOf("<<" + table) + 15)
                        {
                            string strField = msg.Substring(msg.IndexOf("<<" + table) + 9, Math.Min(msg.Length, 6));
                            string strData = string.Empty;

                            using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (table)
                                {
                                    case "subcon":
                                    case "pchord":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ReferenceRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
                                        break;
                                    case "actpay":
                                        strData = DataAccess.MiddleMan.GetField(connection, table, strField, MBString.Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.VendorRecord].Text).ToString(), "recnum");
                                        break;
                                }
                            }

                            string updatedMsg = msg.Replace("<<" + table + "." + strField + ">>", strData);
                            if (updatedMsg == msg)
                            {
                                break;
                            }
                            msg = updatedMsg;

                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return msg;
        }

        //*Select Cell to edit  ie Email To, Email CC, Email BCC, Email Subject, Email Message
        private void lstEmailRecipients_MouseUp(object sender, MouseEventArgs e)
        {
            Point p = lstEmailRecipients.PointToClient(Control.MousePosition);

            ListViewHitTestInfo info = lstEmailRecipients.HitTest(p);

            if (info.Item != null)
            {
                int clickColumn = info.Item.SubItems.IndexOf(info.SubItem);
                if (clickColumn > -1)
                {
                    // The editors read SelectedItems[0], so the clicked row must become selected
                    // before they open.
                    if (lstEmailRecipients.SelectedItems == null || lstEmailRecipients.SelectedItems.Count == 0 || info.Item.Index != lstEmailRecipients.SelectedItems[0].Index)
                    {
                        lstEmailRecipients.Items[info.Item.Index].Selected = true;
                    }
                }

                switch (clickColumn)
                {
                    //Email To
                    case (int)SubItems.EmailTo: //use Email Recipient Form
                    case (int)SubItems.EmailCC:
                    case (int)SubItems.EmailBCC:
                        {
                            EditRecipients();

                            break;
                        }
                    //Email Subject: use Email Document Form
                    case (int)SubItems.EmailSubject:
                    case (int)SubItems.EmailMessage:
                    case (int)SubItems.ReportAttachmentName:
                        {
                            EditDetails();
                            break;
                        }
                    case (int)SubItems.AdditionalAttachments:
                        {
                            EditAttachments();
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Opens the recipients dialog for the selected row. On OK it writes To, CC and BCC back,
        /// then offers to copy them to the other rows with the same vendor.
        /// </summary>
        private void EditRecipients()
        {
            using (EmailClientDocumentRecipients emailRcpts = new EmailClientDocumentRecipients())
            {
                emailRcpts.EmailTo = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text;
                emailRcpts.EmailCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text;
                emailRcpts.EmailBCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text;
                emailRcpts.OwnerTableName = OwnerTableName;
                emailRcpts.VendorRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text);
                emailRcpts.JobRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);

                // The vendor is captured before the dialog, so the rows compared afterwards are
                // for the vendor that was being edited.
                decimal vendorRec = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text);

                emailRcpts.ShowDialog(this);

                if (emailRcpts.DialogResult == DialogResult.OK)
                {
                    lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text = emailRcpts.EmailTo;
                    lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text = emailRcpts.EmailCC;
                    lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text = emailRcpts.EmailBCC;

                    int idx = lstEmailRecipients.SelectedItems[0].Index;
                    List<int> otherDocForThisVendor = new List<int>();
                    for (int i = 0; i < lstEmailRecipients.Items.Count; i++)
                    {
                        decimal lineVendor = MBString.Str_Num_Val(lstEmailRecipients.Items[i].SubItems[(int)SubItems.VendorRecord].Text);
                        if (vendorRec == lineVendor && idx != i)
                        {
                            otherDocForThisVendor.Add(lstEmailRecipients.Items[i].Index);
                        }
                    }

                    if (otherDocForThisVendor.Count > 0)
                    {
                        if (MBMessageBox.mbMsgBox("Do you want to update the other recipients that have the same vendor?", (int)MsgBoxStyle.YesNo) == (int)MsgBoxResult.Yes)
                        {
                            for (int x = 0; x < lstEmailRecipients.Items.Count; x++)
                            {
                                if (otherDocForThisVendor.Contains(lstEmailRecipients.Items[x].Index))
                                {
                                    lstEmailRecipients.Items[x].SubItems[(int)SubItems.EmailTo].Text = emailRcpts.EmailTo;
                                    lstEmailRecipients.Items[x].SubItems[(int)SubItems.EmailCC].Text = emailRcpts.EmailCC;
                                    lstEmailRecipients.Items[x].SubItems[(int)SubItems.EmailBCC].Text = emailRcpts.EmailBCC;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the subject, message and file-name dialog preloaded with the row's templates. On
        /// OK, UpdateAll applies the templates to every row. Otherwise only the selected row is
        /// resolved and updated.
        /// </summary>
        private void EditDetails()
        {
            using (EmailClientDocumentSettings emailDocSettings = new EmailClientDocumentSettings())
            {
                emailDocSettings.DefaultSubject = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text;
                emailDocSettings.DefaultMessage = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text;
                emailDocSettings.DefaultReportFileAttachement = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text;
                emailDocSettings.ReferenceRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text);

                emailDocSettings.OwnerTableName = OwnerTableName;
                emailDocSettings.VendorRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text);
                emailDocSettings.JobRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);
                if (this.IsSubcontract)
                {
                    emailDocSettings.IsSubcontract = true;
                }
                else
                {
                    emailDocSettings.IsPurchaseOrder = true;
                }

                emailDocSettings.ShowDialog(this);

                if (emailDocSettings.DialogResult == DialogResult.OK)
                {
                    using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (emailDocSettings.UpdateAll)
                        {
                            UpdateAllSubjects(connection, emailDocSettings.DefaultSubject);
                            UpdateAllMessages(connection, emailDocSettings.DefaultMessage);
                            UpdateAllFileNames(connection, emailDocSettings.DefaultReportFileAttachement);
                        }
                        else
                        {
                            string tempMsg = ReplaceFieldInText(emailDocSettings.DefaultReportFileAttachement);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReportAttachmentName].Text = tempMsg;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text = emailDocSettings.DefaultReportFileAttachement;

                            tempMsg = ReplaceFieldInText(emailDocSettings.DefaultSubject);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailSubject].Text = tempMsg;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text = emailDocSettings.DefaultSubject;

                            tempMsg = ReplaceFieldInText(emailDocSettings.DefaultMessage);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailMessage].Text = tempMsg;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text = emailDocSettings.DefaultMessage;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the attachment picker for the selected document, owned by OwnerTableName and
        /// parented by its job in actrec. It stores the chosen record numbers tab-separated, with a
        /// count shown in the visible column.
        /// </summary>
        private void EditAttachments()
        {
            DropManager attachments = new DropManager();
            attachments.OwnerTable = OwnerTableName;
            attachments.OwnerRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text);
            attachments.ParentTable = "actrec";
            attachments.ParentRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);

            string uniqueTableName = string.Empty;
            uniqueTableName = DataAccess.MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTableName).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;

            attachments.CommonNameOfOwnerTable = uniqueTableName;
            attachments.OwnerRecordTransNumber = string.Empty;
            attachments.IsEmailFormAttachmentSelection = true;

            Attachments.DefInstance.SetDropManager(attachments);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, (int)VbxForm.FormShowConstants.Modal);

            // If records 12 and 15 are picked, the count column shows "2" and the hidden column
            // holds "12\t15". If none are picked, both are left empty.
            int selectedForEmail = attachments.AttachedRecords.Where(x => x.IsSelectedForEmailForm).Count();

            string attachmentRecords = string.Empty;
            string sep = string.Empty;
            foreach (AttachmentFile file in attachments.AttachedRecords.Where(x => x.IsSelectedForEmailForm))
            {
                attachmentRecords = attachmentRecords + sep + file.RecordNumber.ToString();
                sep = "\t";
            }

            string countOfRecordsToAttach = string.Empty;
            if (selectedForEmail > 0)
            {
                countOfRecordsToAttach = selectedForEmail.ToString();
            }

            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AdditionalAttachments].Text = countOfRecordsToAttach;
            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AttachmentRecords].Text = attachmentRecords;

            int idx = lstEmailRecipients.SelectedIndices[0];
            DistributionListManager.SetAttachmentList(attachments.AttachedRecords);

            // The drop manager is disposed after its list has been handed on, and the same row is
            // then selected again.
            attachments.Dispose();
            lstEmailRecipients.Items[idx].Selected = true;
        }

        /// <summary>
        /// Releases the form's global registration in FormManager.
        /// </summary>
        private void POSubcontractDocument_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        /// <summary>
        /// Picks date or numeric comparison for the clicked column. Clicking the current sort
        /// column again flips the direction; a new column starts ascending. The header icon is then
        /// updated.
        /// </summary>
        private void lstEmailRecipients_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == (int)SubItems.PrintDate || e.Column == (int)SubItems.EmailSentDate)
            {
                listViewColumnSorter.IsDateColumn = true;
            }
            else if (e.Column == (int)SubItems.Amount)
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
            lstEmailRecipients.Sort();
            lstEmailRecipients.SetSortIcon(listViewColumnSorter.SortColumn, listViewColumnSorter.OrderOfSort);
        }

        #region MenuItem Events
        /// <summary>
        /// The menu editors need a selected row, so they do nothing when none is selected.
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

        private void Mnu_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the help topic for this form's HelpContextID.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(
                ZalriRix.HelpViewer.HelpSystem.RalviZo,
                GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(this.HelpContextID);
            }
        }
        #endregion

        private void Mnu_EditAttachments_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditAttachments();
            }
        }

        /// <summary>
        /// Each change of Checked raises ItemChecked, which enables the action buttons.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in lstEmailRecipients.Items)
            {
                li.Checked = true;
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in lstEmailRecipients.Items)
            {
                li.Checked = false;
            }
        }

        /// <summary>
        /// Checks only the rows without an Email To address and leaves the others as they are.
        /// </summary>
        private void btnSelectAllPrint_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in lstEmailRecipients.Items)
            {
                if (li.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                {
                    li.Checked = true;
                }
            }
        }

        /// <summary>
        /// Previews the selected document alone. The filter is built on OwnerTableName.recnum from
        /// the original query parts, and drill down is enabled through a controller. The original
        /// query is restored afterwards.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                string cFlds = string.Empty;
                string cTbls = string.Empty;
                string cOrdByFlds = string.Empty;
                string Whr = string.Empty;
                // Split from OriginalQuery, not from RptSql, so the preview never stacks on
                // another filter.
                JobSecurity.GetSQLParts(OriginalQuery, out cFlds, out cTbls, out Whr, out cOrdByFlds);


                ReportUtilities.ResetReportFile();
                string thisWhere = Whr;
                if (thisWhere.Length > 0)
                {
                    thisWhere = thisWhere + " And";
                }
                thisWhere = thisWhere + " " + OwnerTableName + ".recnum = " + MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString();

                GlobalValues.RptSql = "Select " + cFlds + " from " + cTbls;
                GlobalValues.RptSql = GlobalValues.RptSql + " Where " + thisWhere;
                if (cOrdByFlds.Length > 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + cOrdByFlds;
                }

                EnableControls(false);


                ReportInitializer initializer = new ReportInitializer();
                GlobalValues.strUserID = GlobalConstants.CurUsr;

                DrillDown.Controller ddl = null;
                ddl = new DrillDown.Controller(DataAccess.DatabaseConnection.singleton.Database);
                // Drill down is initialised with whether the product edition is Enterprise.
                ddl.Init(GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise);

                using (NorveTor.SQL.Connection sqlConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    initializer.Init_Report(sqlConnection, reportIntializer.DocumentSettingForEmail.ReportData, ddl,
                        new ReportPreviewer(), false, true);
                }


                EnableControls(true);
                PrintingStopLight.IsRed = false;
                GlobalValues.RptSql = OriginalQuery;
            }
        }

        /// <summary>
        /// Opens the owner table's record for the selected row, handing its reference through
        /// GlobalConstants.DlgDrl.
        /// </summary>
        private void cmdDrillDown_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.QryGrd = 0;
                GlobalConstants.DlgDrl = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text).ToString();
                FormManager.Frm_Shw_Tbl(OwnerTableName);
            }
        }

        /// <summary>
        /// Rebuilds the list from a fresh document query while keeping the user's work. It
        /// snapshots every row first and, after reloading, restores check state, addresses,
        /// templates and still-existing attachments to the rows with the same job, vendor and
        /// document number.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            List<(bool isChecked, decimal vendorRecord, decimal jobRecord, string POSubcontractNumber, string emailTo, string emailCC, string emailBCC, string emailSubject, string emailMessage, string finalReportFileName, List<decimal> attachmentRecords, string defaultDefault, string defaultSubject, string defaultMessage, string defaultReportFilename)> existingItems = new List<(bool, decimal, decimal, string, string, string, string, string, string, string, List<decimal>, string, string, string, string)>();

            foreach (ListViewItem li in lstEmailRecipients.Items)
            {
                existingItems.Add(GetExistingItem(li));
            }

            lstEmailRecipients.Items.Clear();

            string strSQLFldList = string.Empty;
            string strSQLTblList = string.Empty;
            string strSQLWhere = string.Empty;
            string strSQLOrderBy = string.Empty;

            //Get Table and field references from the printableQuery
            JobSecurity.GetSQLParts(GlobalValues.RptSql, out strSQLFldList, out strSQLTblList, out strSQLWhere, out strSQLOrderBy);

            using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                //Get Available Records
                List<POSubcontractDocumentData> docRecords = reportIntializer.GetPOSubcontractDocumentsData(connection, this.IsSubcontract, strSQLTblList, strSQLWhere);

                // If the query returns no rows, the list stays empty and
                // AvailablePOSubcontractDocumentsData keeps its earlier rows.
                if (docRecords != null && docRecords.Count > 0)
                {
                    AvailablePOSubcontractDocumentsData = docRecords;

                    Dictionary<decimal, string> cachedJobName = new Dictionary<decimal, string>();
                    foreach (POSubcontractDocumentData row in AvailablePOSubcontractDocumentsData)
                    {
                        ListViewItem li = new ListViewItem();
                        li.Text = row.Name;

                        string jobName = string.Empty;
                        if (!cachedJobName.TryGetValue(row.JobNumber, out jobName))
                        {
                            jobName = DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", row.JobNumber.ToString(), "recnum");
                            cachedJobName.Add(row.JobNumber, jobName);
                        }

                        li.SubItems.Add(jobName);
                        //Add Doc Number
                        li.SubItems.Add(row.POSubContractNumber);
                        li.SubItems.Add(MBString.Str_Fmt_Num(row.Amount));
                        li.SubItems.Add(row.Email);
                        li.SubItems.Add(string.Empty);
                        li.SubItems.Add(string.Empty);
                        li.SubItems.Add(thisDefaultSubject);
                        li.SubItems.Add(thisDefaultMessage);
                        li.SubItems.Add(thisDefaultReportName);
                        li.SubItems.Add(string.Empty);
                        li.SubItems.Add(row.PrintDate);
                        li.SubItems.Add(row.EmailDate);
                        li.SubItems.Add(row.EmailFrom);
                        li.SubItems.Add(row.EmailTo);
                        li.SubItems.Add(row.ReferenceRecord.ToString());
                        li.SubItems.Add(string.Empty);
                        li.SubItems.Add(row.JobNumber.ToString());
                        li.SubItems.Add(row.VendorNumber.ToString());
                        li.SubItems.Add(row.Email);

                        li.SubItems.Add(thisDefaultSubject);
                        li.SubItems.Add(thisDefaultMessage);
                        li.SubItems.Add(thisDefaultReportName);

                        lstEmailRecipients.Items.Add(li);
                    }

                    //Set any last saved addresses
                    foreach (ListViewItem li in lstEmailRecipients.Items)
                    {
                        string lookupTable = "vndeml";
                        decimal lookupRecord = MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text);
                        string lookupFields = "sentto,sentcc,sntbcc";
                        string[] recentEmailSettings = new string[4];
                        // Unlike Load, this takes the newest vndeml row for the vendor, ordered by
                        // insdte descending with top 1.
                        DataAccess.RowData rowData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, $"Select {lookupFields} From {lookupTable} where recnum  = {lookupRecord} ORDER BY insdte desc", true, out lookupFields, " top 1 ");
                        List<string> fieldData = rowData.GetFieldData();

                        if (fieldData.Count > 0)
                        {
                            // Positions 1 to 3 of the converted row hold To, CC and BCC.
                            recentEmailSettings = MBString.ConvertToStringArray(fieldData[0]);
                            li.SubItems[(int)SubItems.EmailTo].Text = recentEmailSettings[1];
                            li.SubItems[(int)SubItems.EmailCC].Text = recentEmailSettings[2];
                            li.SubItems[(int)SubItems.EmailBCC].Text = recentEmailSettings[3];
                        }

                    }

                    lstEmailRecipients.Items[0].Selected = true;

                    UpdateAllSubjects(connection, thisDefaultSubject);
                    UpdateAllMessages(connection, thisDefaultMessage);
                    UpdateAllFileNames(connection, thisDefaultReportName);
                }

                foreach (ListViewItem li in lstEmailRecipients.Items)
                {
                    (bool isChecked, decimal vendorRecord, decimal jobRecord, string POSubcontractNumber, string emailTo, string emailCC, string emailBCC, string emailSubject, string emailMessage, string finalReportFileName, List<decimal> attachmentRecords, string defaultDefault, string defaultSubject, string defaultMessage, string defaultReportFilename) existingItem = existingItems.Find(x => x.jobRecord == MBString.Str_Num_Val(li.SubItems[(int)SubItems.JobRecord].Text) &&
                                        x.vendorRecord == MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text) &&
                                        x.POSubcontractNumber == li.SubItems[(int)SubItems.POSubcontractNumber].Text);

                    // Find returns a default tuple when nothing matches. Its null document number
                    // never equals the row text, so this check lets only real matches through.
                    if (existingItem.jobRecord == MBString.Str_Num_Val(li.SubItems[(int)SubItems.JobRecord].Text) &&
                                        existingItem.vendorRecord == MBString.Str_Num_Val(li.SubItems[(int)SubItems.VendorRecord].Text) &&
                                        existingItem.POSubcontractNumber == li.SubItems[(int)SubItems.POSubcontractNumber].Text)
                    {
                        li.Checked = existingItem.isChecked;
                        // An empty saved address does not wipe out the address just loaded from
                        // vndeml.
                        if (existingItem.emailTo.Length > 0)
                        {
                            li.SubItems[(int)SubItems.EmailTo].Text = existingItem.emailTo;
                        }
                        li.SubItems[(int)SubItems.EmailDefault].Text = existingItem.defaultDefault;
                        li.SubItems[(int)SubItems.EmailCC].Text = existingItem.emailCC;
                        li.SubItems[(int)SubItems.EmailBCC].Text = existingItem.emailBCC;
                        li.SubItems[(int)SubItems.EmailSubject].Text = existingItem.emailSubject;
                        li.SubItems[(int)SubItems.EmailMessage].Text = existingItem.emailMessage;
                        li.SubItems[(int)SubItems.ReportAttachmentName].Text = existingItem.finalReportFileName;
                        string attachmentRecords = string.Empty;
                        string sep = string.Empty;
                        int count = 0;
                        // Keeps only the attachments whose atchmt record still exists for this
                        // owner table, and recounts them. Deleted attachments are dropped
                        // silently.
                        foreach (decimal attachmentID in existingItem.attachmentRecords)
                        {
                            Dictionary<string, string> where = new Dictionary<string, string>();
                            where.Add("tblnme", OwnerTableName);
                            where.Add("recnum", attachmentID.ToString());
                            if (DataAccess.MiddleMan.RecordExists(connection, "atchmt", where))
                            {
                                attachmentRecords = attachmentRecords + sep + attachmentID.ToString();
                                sep = "\t";
                                count++;
                            }
                        }
                        li.SubItems[(int)SubItems.AttachmentRecords].Text = attachmentRecords;

                        if (count > 0)
                        {
                            li.SubItems[(int)SubItems.AdditionalAttachments].Text = count.ToString();
                        }
                        li.SubItems[(int)SubItems.DefaultSubject].Text = existingItem.defaultSubject;
                        li.SubItems[(int)SubItems.DefaultMessage].Text = existingItem.defaultMessage;
                        li.SubItems[(int)SubItems.DefaultFileName].Text = existingItem.defaultReportFilename;
                        // The templates are resolved against this row's own records, not the
                        // selected row's.
                        string tempMsg = ReplaceFieldInItemText(li.Index, existingItem.defaultSubject);
                        li.SubItems[(int)SubItems.EmailSubject].Text = tempMsg;
                        tempMsg = ReplaceFieldInItemText(li.Index, existingItem.defaultMessage);
                        li.SubItems[(int)SubItems.EmailMessage].Text = tempMsg;
                        tempMsg = ReplaceFieldInItemText(li.Index, existingItem.defaultReportFilename);
                        li.SubItems[(int)SubItems.ReportAttachmentName].Text = tempMsg;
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
        /// Takes a snapshot of one row's editable state and keys (vendor, job, document number) for
        /// btnRefresh_Click. The hidden attachment list is parsed into numbers, and empty pieces
        /// are skipped.
        /// </summary>
        private static (bool isChecked, decimal vendorRecord, decimal jobRecord, string POSubcontractNumber, string emailTo, string emailCC, string emailBCC, string emailSubject, string emailMessage, string finalReportFileName, List<decimal> attachmentRecords, string defaultDefault, string defaultSubject, string defaultMessage, string defaultReportFilename) GetExistingItem(ListViewItem item)
        {
            bool isChecked = false;
            decimal vendorRecord = 0;
            decimal jobRecord = 0;
            string POSubcontractNumber = string.Empty;
            string emailTo = string.Empty;
            string emailCC = string.Empty;
            string emailBCC = string.Empty;
            string emailSubject = string.Empty;
            string emailMessage = string.Empty;
            string finalReportFileName = string.Empty;
            List<decimal> attachmentRecords = new List<decimal>();
            string defaultDefault = string.Empty;
            string defaultSubject = string.Empty;
            string defaultMessage = string.Empty;
            string defaultReportFilename = string.Empty;

            isChecked = item.Checked;
            vendorRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.VendorRecord].Text);
            jobRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text);
            POSubcontractNumber = item.SubItems[(int)SubItems.POSubcontractNumber].Text;
            emailTo = item.SubItems[(int)SubItems.EmailTo].Text;
            emailCC = item.SubItems[(int)SubItems.EmailCC].Text;
            emailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;
            emailSubject = item.SubItems[(int)SubItems.EmailSubject].Text;
            emailMessage = item.SubItems[(int)SubItems.EmailMessage].Text;
            finalReportFileName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
            string attachments = item.SubItems[(int)SubItems.AttachmentRecords].Text;
            while (attachments.Length > 0)
            {
                string attachment = MBString.Str_Nxt_Stx(ref attachments, "\t");
                if (attachment.Length > 0)
                {
                    attachmentRecords.Add(MBString.Str_Num_Val(attachment));
                }
            }
            defaultDefault = item.SubItems[(int)SubItems.EmailDefault].Text;
            defaultSubject = item.SubItems[(int)SubItems.DefaultSubject].Text;
            defaultMessage = item.SubItems[(int)SubItems.DefaultMessage].Text;
            defaultReportFilename = item.SubItems[(int)SubItems.DefaultFileName].Text;

            return (isChecked, vendorRecord, jobRecord, POSubcontractNumber, emailTo, emailCC, emailBCC, emailSubject, emailMessage, finalReportFileName, attachmentRecords, defaultDefault, defaultSubject, defaultMessage, defaultReportFilename);
        }

        /// <summary>
        /// Each printer change rebuilds the printer part of ReportData (except during Load).
        /// </summary>
        private void PrinterList_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            SetupSelectedPrinter(PrinterList.Text);
        }

        
        /// <summary>
        /// Rebuilds reportIntializer's ReportData for the chosen printer. It keeps the first three
        /// tab fields before the first CHR165, inserts a new printer block, and appends what
        /// remains of the original string after Str_Nxt_Str with count 5. Missing printer
        /// properties or paper sizes lock out the print buttons.
        /// </summary>
        private void SetupSelectedPrinter(string printerName)
        {
            if (!isLoading)
            {
                string reportInfo = reportIntializer.DocumentSettingForEmail.ReportData;
                string firstPart = reportInfo.Substring(0, reportInfo.IndexOf(GlobalValues.CHR165));
                string tempClr = MBString.Str_Nxt_Stx(ref firstPart, "\t");
                string tempPat = MBString.Str_Nxt_Stx(ref firstPart, "\t");
                string tempFlt = MBString.Str_Nxt_Stx(ref firstPart, "\t");
                firstPart = tempClr + "\t" + tempPat + "\t" + tempFlt + "\t";

                string PreparePrinterInfo = reportInfo;
                MBString.Str_Nxt_Str(5, ref PreparePrinterInfo, GlobalValues.CHR165);
                PrinterProps pInfo = ReportPrinting.DefInstance.repDefMan.GetPrinterProperties(printerName);

                // Without printer properties the string cannot be built, so the form locks the
                // print buttons and leaves ReportData unchanged.
                if (pInfo == null)
                {
                    LockDownForBadPrinter();
                    return;
                }

                // For printer "P1", portrait, tray 7, resolution 600 and size 9 the block reads
                // "P1" CHR165 "P,,1,7,600,9" CHR165 "1" CHR165 CHR165 CHR165.
                string PrinterInfo = PrinterList.Text + GlobalValues.CHR165;
                if (ReportPrinting.DefInstance._isPortrait)
                {
                    PrinterInfo = PrinterInfo + "P,,";
                }
                else
                {
                    PrinterInfo = PrinterInfo + "L,,";
                }
                PrinterInfo = PrinterInfo + "1,";
                PrinterInfo = PrinterInfo + pInfo.defaultTray + ",";

                // A printer that reports no paper sizes gets no resolution field and is locked
                // out. Otherwise any earlier lockdown is lifted.
                if (pInfo.PaperSizes.Count > 0)
                {
                    if (pInfo.defaultResolution.ToUpper() == "CUSTOM")
                    {
                        PrinterInfo = PrinterInfo + pInfo.customResolution + ",";
                    }
                    else
                    {
                        PrinterInfo = PrinterInfo + pInfo.defaultResolution + ",";
                    }
                    RestoreButtonEnablements();
                }
                else
                {
                    LockDownForBadPrinter();
                }

                PrinterInfo = PrinterInfo + pInfo.defaultSize + GlobalValues.CHR165;
                PrinterInfo = PrinterInfo + "1" + GlobalValues.CHR165;
                PrinterInfo = PrinterInfo + GlobalValues.CHR165 + GlobalValues.CHR165;

                reportIntializer.DocumentSettingForEmail.ReportData = firstPart + PrinterInfo + PreparePrinterInfo;
            }

        }

        /// <summary>
        /// Warns the user and disables the three buttons that print (3 to 5), leaving Email and
        /// Close usable. Skipped while loading.
        /// </summary>
        private void LockDownForBadPrinter()
        {
            if (isLoading)
            {
                return;
            }
            isLockedDownForBadPrinter = true;
            MBMessageBox.mbMsgBox("The system was unable to read the properties of the selected printer. Please select a different printer.");
            for (int index = 3; index < 6; index++)
            {
                Btn_Cmd[index].Enabled = false;
            }
        }

        /// <summary>
        /// Clears the lockdown and turns buttons 3 to 5 back on when at least one row is checked.
        /// </summary>
        private void RestoreButtonEnablements()
        {
            isLockedDownForBadPrinter = false;
            for (int index = 3; index < 6; index++)
            {
                Btn_Cmd[index].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
            }
        }

        /// <summary>
        /// Opens the vendor's actpay record for the selected row.
        /// </summary>
        private void cmdVendorDrillDown_Click_1(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.QryGrd = 0;
                GlobalConstants.DlgDrl = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.VendorRecord].Text).ToString();
                FormManager.Frm_Shw_Tbl("actpay");
            }
        }
        /// <summary>
        /// Only supervisors are asked whether to save the box state as this report's default. It is
        /// stored as "True" or "False" under the same padded key that Load reads. Other users
        /// change only the current run.
        /// </summary>
        private void chk_SaveAsAttachment_Click(object sender, EventArgs e)
        {
            if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                string strMsg = "Do you want to save this selection as a default for this report?";
                int answer = ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, (int)MsgBoxStyle.YesNo);
                if (answer == (int)MsgBoxResult.Yes)
                {
                    string sKey = "DocumentEmailAttachmentSetting" + GlobalValues.RptFnm.ToUpper();
                    sKey = MBString.Str_Pad_Wrd(sKey, 150, false).ToUpper();
                    using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                            {
                                string data = chk_SaveAsAttachment.Checked.ToString();
                                DataAccess.MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", data, sKey, "dtanme");
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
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
