/*
 * Builds the Time & Materials invoice distribution window: a checkable invoice list with visible
 * columns and zero-width hidden columns, print and email buttons, email options and a printer
 * picker, each wired to its handler. The constructor first decides whether this object becomes the
 * shared default instance, then builds the controls, then fills the Btn_Cmd and optPriority arrays
 * from the separately named designer controls. DefInstance hands out that shared form, building a
 * new one when none exists or the last one was disposed.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.BankFeeds;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.PrintingUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;


namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class EmailTimeAndMaterialsDocuments 
	{
        public static EmailTimeAndMaterialsDocuments DefInstance
        {
            get
            {
                // A disposed form cannot be shown again, so a closed default instance is replaced
                // rather than reused.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag is raised around the constructor call so the constructor registers
                    // the new object as the default instance itself.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new EmailTimeAndMaterialsDocuments();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            // Assigning null here makes the next read of DefInstance build a fresh form.
            set
            {
                m_vb6FormDefInstance = value;
            }
        }
        private string formBasicCaption = string.Empty;
        private List<SelectedTimeAndMaterialsDocumentData> SelectedTimeAndMaterialsDocuments = new List<SelectedTimeAndMaterialsDocumentData>();
        public List<TimeAndMaterialsDocumentData> AvailableTimeAndMaterialsDocumentsData = new List<TimeAndMaterialsDocumentData>();
        public string OwnerTableName = string.Empty;
        public string ParentTableName = string.Empty;
        private string OriginalQuery = string.Empty;
        public EmailHandler.EmailMethod EmailMethod;
        public bool IsEmailingWithOutlook;
        List<string> messageTables = new List<string>();

        public string[] ReportDocumentLines = new string[0];

        public ZalriRix.MasterBuilder.Reporting.ReportInitializer reportIntializer;
        private ListViewColumnSorter listViewColumnSorter;
        private bool isLoading = false;
        private bool isLockedDownForBadPrinter = false;

        private string thisDefaultSubject = string.Empty;
        private string thisDefaultMessage = string.Empty;
        private string thisDefaultReportName = string.Empty;


        #region Get Member Controls 
        /// <summary>
        /// Sized 6 so the slots can keep the 1 to 5 numbering of the _Btn_Cmd_ controls; slot 0
        /// stays null.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[6];

        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[8];

        /// <summary>
        /// Slots 1, 2 and 3 hold High, Normal and Low; slot 0 stays null.
        /// </summary>
        public System.Windows.Forms.RadioButton[] optPriority = new System.Windows.Forms.RadioButton[4];

        #endregion 
        #region Constructor 
        public EmailTimeAndMaterialsDocuments()
        {
            // Make sure that this is the default instance.
            if (m_vb6FormDefInstance == null)
            {
                // Set only while the DefInstance getter is building this form.
                if (m_InitializingDefInstance)
                    m_vb6FormDefInstance = this;
                else
                {
                    // EntryPoint is null for an assembly without an entry point, so the
                    // DeclaringType read can throw; the exception is logged and construction
                    // continues without making this the default.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                            m_vb6FormDefInstance = this;
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex, "", "");
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //This call is required by Code Port

            InitializeBtn_Cmd();
            // Both array fills must follow InitializeComponent, because until it runs the
            // underscore-named controls are still null.
            InitializeoptPriority();
        }

        #endregion 
        #region Dispose 
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // components owns the tooltip and the list view, so disposing it releases them along
            // with the form.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
        #endregion 
        #region Designer 
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            cmd_ChangeEmail = new System.Windows.Forms.Button();
            btnSelectAllEmail = new System.Windows.Forms.Button();
            btnClearAll = new System.Windows.Forms.Button();
            btnRefresh = new System.Windows.Forms.Button();
            cmdDrillDown = new System.Windows.Forms.Button();
            _Btn_Cmd_1 = new System.Windows.Forms.Button();
            _Btn_Cmd_2 = new System.Windows.Forms.Button();
            _Btn_Cmd_4 = new System.Windows.Forms.Button();
            _Btn_Cmd_3 = new System.Windows.Forms.Button();
            _Btn_Cmd_5 = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            chk_SaveAsAttachment = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            pnlRecipients = new System.Windows.Forms.Panel();
            btnPreview = new System.Windows.Forms.Button();
            lstEmailRecipients = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(components);
            jobName = new System.Windows.Forms.ColumnHeader();
            clientName = new System.Windows.Forms.ColumnHeader();
            invoiceDate = new System.Windows.Forms.ColumnHeader();
            invoiceNumber = new System.Windows.Forms.ColumnHeader();
            amount = new System.Windows.Forms.ColumnHeader();
            emailTo = new System.Windows.Forms.ColumnHeader();
            emailCC = new System.Windows.Forms.ColumnHeader();
            emailBCC = new System.Windows.Forms.ColumnHeader();
            emailSubject = new System.Windows.Forms.ColumnHeader();
            emailMessage = new System.Windows.Forms.ColumnHeader();
            reportAttachmentName = new System.Windows.Forms.ColumnHeader();
            additionalAttachments = new System.Windows.Forms.ColumnHeader();
            printDate = new System.Windows.Forms.ColumnHeader();
            sentDate = new System.Windows.Forms.ColumnHeader();
            sentFrom = new System.Windows.Forms.ColumnHeader();
            sentTo = new System.Windows.Forms.ColumnHeader();
            attachementRecords = new System.Windows.Forms.ColumnHeader();
            jobRecord = new System.Windows.Forms.ColumnHeader();
            clientRecord = new System.Windows.Forms.ColumnHeader();
            emailDefault = new System.Windows.Forms.ColumnHeader();
            defaultSubject = new System.Windows.Forms.ColumnHeader();
            defaultMessage = new System.Windows.Forms.ColumnHeader();
            defaultFileName = new System.Windows.Forms.ColumnHeader();
            pnl_EmailOptions = new System.Windows.Forms.Panel();
            pnlOptions = new System.Windows.Forms.Panel();
            lblEmailOptions = new System.Windows.Forms.Label();
            Label3 = new System.Windows.Forms.Label();
            _optPriority_3 = new System.Windows.Forms.RadioButton();
            chk_Receipt = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _optPriority_2 = new System.Windows.Forms.RadioButton();
            chk_SendCopy = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _optPriority_1 = new System.Windows.Forms.RadioButton();
            panel2 = new System.Windows.Forms.Panel();
            txtEmailAddress = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            label9 = new System.Windows.Forms.Label();
            pnlSaveAsAttachment = new System.Windows.Forms.Panel();
            label8 = new System.Windows.Forms.Label();
            PrinterList = new ZalriRix.MasterBuilder.CodePort.Controls.MBPrinterCombo();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditSelectedLine = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditRecipients = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditDetail = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditAttachments = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            panel1.SuspendLayout();
            pnlRecipients.SuspendLayout();
            pnl_EmailOptions.SuspendLayout();
            pnlOptions.SuspendLayout();
            panel2.SuspendLayout();
            pnlSaveAsAttachment.SuspendLayout();
            MainMenu1.SuspendLayout();
            SuspendLayout();
            // 
            // cmd_ChangeEmail
            // 
            cmd_ChangeEmail.BackColor = System.Drawing.SystemColors.Control;
            cmd_ChangeEmail.Cursor = System.Windows.Forms.Cursors.Default;
            cmd_ChangeEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            cmd_ChangeEmail.Location = new System.Drawing.Point(335, 2);
            cmd_ChangeEmail.Name = "cmd_ChangeEmail";
            cmd_ChangeEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmd_ChangeEmail.Size = new System.Drawing.Size(100, 25);
            cmd_ChangeEmail.TabIndex = 2;
            cmd_ChangeEmail.Text = "Email Settings";
            ToolTip1.SetToolTip(cmd_ChangeEmail, "View or change the email settings used for emailing reports");
            cmd_ChangeEmail.UseVisualStyleBackColor = true;
            cmd_ChangeEmail.Click += new System.EventHandler(cmd_ChangeEmail_Click);
            // 
            // btnSelectAllEmail
            // 
            btnSelectAllEmail.BackColor = System.Drawing.SystemColors.Control;
            btnSelectAllEmail.Cursor = System.Windows.Forms.Cursors.Default;
            btnSelectAllEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            btnSelectAllEmail.Location = new System.Drawing.Point(13, 10);
            btnSelectAllEmail.Name = "btnSelectAllEmail";
            btnSelectAllEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnSelectAllEmail.Size = new System.Drawing.Size(84, 25);
            btnSelectAllEmail.TabIndex = 1;
            btnSelectAllEmail.Text = "Select All";
            ToolTip1.SetToolTip(btnSelectAllEmail, "Select all documents");
            btnSelectAllEmail.UseVisualStyleBackColor = true;
            btnSelectAllEmail.Click += new System.EventHandler(btnSelectAll_Click);
            // 
            // btnClearAll
            // 
            btnClearAll.BackColor = System.Drawing.SystemColors.Control;
            btnClearAll.Cursor = System.Windows.Forms.Cursors.Default;
            btnClearAll.ForeColor = System.Drawing.SystemColors.ControlText;
            btnClearAll.Location = new System.Drawing.Point(100, 10);
            btnClearAll.Name = "btnClearAll";
            btnClearAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnClearAll.Size = new System.Drawing.Size(80, 25);
            btnClearAll.TabIndex = 2;
            btnClearAll.Text = "Clear All";
            ToolTip1.SetToolTip(btnClearAll, "Clear selection of documents in the current view");
            btnClearAll.UseVisualStyleBackColor = true;
            btnClearAll.Click += new System.EventHandler(btnClearAll_Click);
            // 
            // btnRefresh
            // 
            btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnRefresh.BackColor = System.Drawing.SystemColors.Control;
            btnRefresh.Cursor = System.Windows.Forms.Cursors.Default;
            btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            btnRefresh.Image = Properties.Resources.Refresh_Blue;
            btnRefresh.Location = new System.Drawing.Point(521, 10);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnRefresh.Size = new System.Drawing.Size(37, 25);
            btnRefresh.TabIndex = 3;
            ToolTip1.SetToolTip(btnRefresh, "Refresh document list");
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += new System.EventHandler(btnRefresh_Click);
            // 
            // cmdDrillDown
            // 
            cmdDrillDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            cmdDrillDown.BackColor = System.Drawing.SystemColors.Control;
            cmdDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
            cmdDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdDrillDown.Location = new System.Drawing.Point(562, 10);
            cmdDrillDown.Name = "cmdDrillDown";
            cmdDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdDrillDown.Size = new System.Drawing.Size(90, 25);
            cmdDrillDown.TabIndex = 4;
            cmdDrillDown.Text = "Drill Down";
            ToolTip1.SetToolTip(cmdDrillDown, "Display client/job");
            cmdDrillDown.UseVisualStyleBackColor = true;
            cmdDrillDown.Click += new System.EventHandler(cmdDrillDown_Click);
            // 
            // _Btn_Cmd_1
            // 
            _Btn_Cmd_1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Cmd_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Cmd_1.Location = new System.Drawing.Point(690, 2);
            _Btn_Cmd_1.Name = "_Btn_Cmd_1";
            _Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Cmd_1.Size = new System.Drawing.Size(80, 25);
            _Btn_Cmd_1.TabIndex = 4;
            _Btn_Cmd_1.Text = "Close";
            ToolTip1.SetToolTip(_Btn_Cmd_1, "Close this screen");
            _Btn_Cmd_1.UseVisualStyleBackColor = true;
            _Btn_Cmd_1.Click += new System.EventHandler(Btn_Cmd_Click);
            // 
            // _Btn_Cmd_2
            // 
            _Btn_Cmd_2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Cmd_2.Enabled = false;
            _Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Cmd_2.Location = new System.Drawing.Point(607, 2);
            _Btn_Cmd_2.Name = "_Btn_Cmd_2";
            _Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Cmd_2.Size = new System.Drawing.Size(80, 25);
            _Btn_Cmd_2.TabIndex = 3;
            _Btn_Cmd_2.Text = "Email";
            ToolTip1.SetToolTip(_Btn_Cmd_2, "Email this report to selected recipients with an Email To address ");
            _Btn_Cmd_2.UseVisualStyleBackColor = true;
            _Btn_Cmd_2.Click += new System.EventHandler(Btn_Cmd_Click);
            // 
            // _Btn_Cmd_4
            // 
            _Btn_Cmd_4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _Btn_Cmd_4.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Cmd_4.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Cmd_4.Enabled = false;
            _Btn_Cmd_4.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Cmd_4.Location = new System.Drawing.Point(259, 2);
            _Btn_Cmd_4.Name = "_Btn_Cmd_4";
            _Btn_Cmd_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Cmd_4.Size = new System.Drawing.Size(208, 25);
            _Btn_Cmd_4.TabIndex = 1;
            _Btn_Cmd_4.Text = "Email and Print Non-Email Only";
            ToolTip1.SetToolTip(_Btn_Cmd_4, "Email this report to selected recipients with an Email To address and print those" +
        " without");
            _Btn_Cmd_4.UseVisualStyleBackColor = true;
            _Btn_Cmd_4.Click += new System.EventHandler(Btn_Cmd_Click);
            // 
            // _Btn_Cmd_3
            // 
            _Btn_Cmd_3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _Btn_Cmd_3.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Cmd_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Cmd_3.Enabled = false;
            _Btn_Cmd_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Cmd_3.Location = new System.Drawing.Point(471, 2);
            _Btn_Cmd_3.Name = "_Btn_Cmd_3";
            _Btn_Cmd_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Cmd_3.Size = new System.Drawing.Size(132, 25);
            _Btn_Cmd_3.TabIndex = 2;
            _Btn_Cmd_3.Text = "Email and Print All ";
            ToolTip1.SetToolTip(_Btn_Cmd_3, "Email this report to selected recipients with an Email To address and print all s" +
        "elected");
            _Btn_Cmd_3.UseVisualStyleBackColor = true;
            _Btn_Cmd_3.Click += new System.EventHandler(Btn_Cmd_Click);
            // 
            // _Btn_Cmd_5
            // 
            _Btn_Cmd_5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _Btn_Cmd_5.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Cmd_5.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Cmd_5.Enabled = false;
            _Btn_Cmd_5.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Cmd_5.Location = new System.Drawing.Point(176, 2);
            _Btn_Cmd_5.Name = "_Btn_Cmd_5";
            _Btn_Cmd_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Cmd_5.Size = new System.Drawing.Size(80, 25);
            _Btn_Cmd_5.TabIndex = 0;
            _Btn_Cmd_5.Text = "Print";
            ToolTip1.SetToolTip(_Btn_Cmd_5, "Send report to the selected printer");
            _Btn_Cmd_5.UseVisualStyleBackColor = true;
            _Btn_Cmd_5.Click += new System.EventHandler(Btn_Cmd_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(_Btn_Cmd_4);
            panel1.Controls.Add(_Btn_Cmd_3);
            panel1.Controls.Add(_Btn_Cmd_5);
            panel1.Controls.Add(_Btn_Cmd_2);
            panel1.Controls.Add(_Btn_Cmd_1);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 408);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(784, 40);
            panel1.TabIndex = 3;
            // 
            // chk_SaveAsAttachment
            // 
            chk_SaveAsAttachment.AutoSize = true;
            chk_SaveAsAttachment.Checked = true;
            chk_SaveAsAttachment.CheckState = System.Windows.Forms.CheckState.Checked;
            chk_SaveAsAttachment.DataChanged = true;
            chk_SaveAsAttachment.DataField = "";
            chk_SaveAsAttachment.Enabled = false;
            chk_SaveAsAttachment.HasChangeHistory = false;
            chk_SaveAsAttachment.HasSecurity = false;
            chk_SaveAsAttachment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            chk_SaveAsAttachment.Location = new System.Drawing.Point(18, 16);
            chk_SaveAsAttachment.Name = "chk_SaveAsAttachment";
            chk_SaveAsAttachment.Size = new System.Drawing.Size(318, 19);
            chk_SaveAsAttachment.TabIndex = 0;
            chk_SaveAsAttachment.Tag = "";
            chk_SaveAsAttachment.Text = "Save sent document as an attachment to the job record";
            chk_SaveAsAttachment.UseVisualStyleBackColor = true;
            // 
            // pnlRecipients
            // 
            pnlRecipients.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            pnlRecipients.Controls.Add(btnRefresh);
            pnlRecipients.Controls.Add(cmdDrillDown);
            pnlRecipients.Controls.Add(btnClearAll);
            pnlRecipients.Controls.Add(btnSelectAllEmail);
            pnlRecipients.Controls.Add(btnPreview);
            pnlRecipients.Controls.Add(lstEmailRecipients);
            pnlRecipients.Location = new System.Drawing.Point(0, 31);
            pnlRecipients.Name = "pnlRecipients";
            pnlRecipients.Size = new System.Drawing.Size(784, 205);
            pnlRecipients.TabIndex = 0;
            // 
            // btnPreview
            // 
            btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnPreview.BackColor = System.Drawing.SystemColors.Control;
            btnPreview.Cursor = System.Windows.Forms.Cursors.Default;
            btnPreview.ForeColor = System.Drawing.SystemColors.ControlText;
            btnPreview.Location = new System.Drawing.Point(656, 10);
            btnPreview.Name = "btnPreview";
            btnPreview.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnPreview.Size = new System.Drawing.Size(114, 25);
            btnPreview.TabIndex = 5;
            btnPreview.Text = "Preview Report";
            btnPreview.UseVisualStyleBackColor = true;
            btnPreview.Click += new System.EventHandler(btnPreview_Click);
            // 
            // lstEmailRecipients
            // 
            lstEmailRecipients.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            lstEmailRecipients.CheckBoxes = true;
            lstEmailRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { jobName, clientName, invoiceDate, invoiceNumber, amount, emailTo, emailCC, emailBCC, emailSubject, emailMessage, reportAttachmentName, additionalAttachments, printDate, sentDate, sentFrom, sentTo, attachementRecords, jobRecord, clientRecord, emailDefault, defaultSubject, defaultMessage, defaultFileName });
            lstEmailRecipients.FullRowSelect = true;
            lstEmailRecipients.GridLines = true;
            lstEmailRecipients.HideSelection = false;
            lstEmailRecipients.IsDoubleBuffered = false;
            lstEmailRecipients.Location = new System.Drawing.Point(14, 41);
            lstEmailRecipients.MultiSelect = false;
            lstEmailRecipients.Name = "lstEmailRecipients";
            lstEmailRecipients.ShowGroups = false;
            lstEmailRecipients.Size = new System.Drawing.Size(754, 157);
            lstEmailRecipients.TabIndex = 0;
            lstEmailRecipients.UseCompatibleStateImageBehavior = false;
            lstEmailRecipients.View = System.Windows.Forms.View.Details;
            lstEmailRecipients.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(lstEmailRecipients_ColumnClick);
            lstEmailRecipients.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(lstEmailRecipients_ItemChecked);
            lstEmailRecipients.MouseDown += new System.Windows.Forms.MouseEventHandler(lstEmailRecipients_MouseUp);
            // 
            // jobName
            // 
            jobName.Text = "Job";
            jobName.Width = 100;
            // 
            // clientName
            // 
            clientName.Text = "Client";
            clientName.Width = 100;
            // 
            // invoiceDate
            // 
            invoiceDate.Text = "Invoice Date";
            invoiceDate.Width = 80;
            // 
            // invoiceNumber
            // 
            invoiceNumber.Text = "Invoice#";
            // 
            // amount
            // 
            amount.Text = "Invoice Total";
            amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            amount.Width = 80;
            // 
            // emailTo
            // 
            emailTo.Text = "Email To";
            emailTo.Width = 175;
            // 
            // emailCC
            // 
            emailCC.Text = "Email CC";
            emailCC.Width = 150;
            // 
            // emailBCC
            // 
            emailBCC.Text = "Email BCC";
            emailBCC.Width = 150;
            // 
            // emailSubject
            // 
            emailSubject.Text = "Email Subject";
            emailSubject.Width = 125;
            // 
            // emailMessage
            // 
            emailMessage.Text = "Email Message";
            emailMessage.Width = 175;
            // 
            // reportAttachmentName
            // 
            reportAttachmentName.Text = "Report Attachment Name";
            reportAttachmentName.Width = 160;
            // 
            // additionalAttachments
            // 
            additionalAttachments.Text = "More Attachments";
            additionalAttachments.Width = 125;
            // 
            // printDate
            // 
            printDate.Text = "Last Printed Date";
            printDate.Width = 125;
            // 
            // sentDate
            // 
            sentDate.Text = "Last Emailed Date";
            sentDate.Width = 125;
            // 
            // sentFrom
            // 
            sentFrom.Text = "Sent From";
            sentFrom.Width = 100;
            // 
            // sentTo
            // 
            sentTo.Text = "Sent To";
            sentTo.Width = 100;
            // 
            // attachementRecords
            // 
            attachementRecords.Text = "Attachement Records";
            attachementRecords.Width = 0;
            // 
            // jobRecord
            // 
            jobRecord.Text = "Job";
            jobRecord.Width = 0;
            // 
            // clientRecord
            // 
            clientRecord.Text = "Client";
            clientRecord.Width = 0;
            // 
            // emailDefault
            // 
            emailDefault.Text = "Email Default";
            emailDefault.Width = 0;
            // 
            // defaultSubject
            // 
            defaultSubject.Text = "defaultSubject";
            defaultSubject.Width = 0;
            // 
            // defaultMessage
            // 
            defaultMessage.Text = "Deafult Message";
            defaultMessage.Width = 0;
            // 
            // defaultFileName
            // 
            defaultFileName.Text = "Default File Name";
            defaultFileName.Width = 0;
            // 
            // pnl_EmailOptions
            // 
            pnl_EmailOptions.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            pnl_EmailOptions.Controls.Add(pnlOptions);
            pnl_EmailOptions.Controls.Add(panel2);
            pnl_EmailOptions.Location = new System.Drawing.Point(0, 287);
            pnl_EmailOptions.Name = "pnl_EmailOptions";
            pnl_EmailOptions.Size = new System.Drawing.Size(784, 120);
            pnl_EmailOptions.TabIndex = 2;
            // 
            // pnlOptions
            // 
            pnlOptions.Controls.Add(lblEmailOptions);
            pnlOptions.Controls.Add(Label3);
            pnlOptions.Controls.Add(_optPriority_3);
            pnlOptions.Controls.Add(chk_Receipt);
            pnlOptions.Controls.Add(_optPriority_2);
            pnlOptions.Controls.Add(chk_SendCopy);
            pnlOptions.Controls.Add(_optPriority_1);
            pnlOptions.Location = new System.Drawing.Point(0, 0);
            pnlOptions.Name = "pnlOptions";
            pnlOptions.Size = new System.Drawing.Size(329, 120);
            pnlOptions.TabIndex = 1;
            // 
            // lblEmailOptions
            // 
            lblEmailOptions.AutoSize = true;
            lblEmailOptions.Location = new System.Drawing.Point(15, 6);
            lblEmailOptions.Name = "lblEmailOptions";
            lblEmailOptions.Size = new System.Drawing.Size(84, 15);
            lblEmailOptions.TabIndex = 191;
            lblEmailOptions.Text = "Email Options:";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.BackColor = System.Drawing.SystemColors.Control;
            Label3.Cursor = System.Windows.Forms.Cursors.Default;
            Label3.ForeColor = System.Drawing.SystemColors.WindowText;
            Label3.Location = new System.Drawing.Point(43, 84);
            Label3.Name = "Label3";
            Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Label3.Size = new System.Drawing.Size(71, 15);
            Label3.TabIndex = 2;
            Label3.Text = "Importance:";
            // 
            // _optPriority_3
            // 
            _optPriority_3.AutoSize = true;
            _optPriority_3.BackColor = System.Drawing.SystemColors.Control;
            _optPriority_3.Cursor = System.Windows.Forms.Cursors.Default;
            _optPriority_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _optPriority_3.Location = new System.Drawing.Point(124, 82);
            _optPriority_3.Name = "_optPriority_3";
            _optPriority_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _optPriority_3.Size = new System.Drawing.Size(47, 19);
            _optPriority_3.TabIndex = 3;
            _optPriority_3.TabStop = true;
            _optPriority_3.Text = "Low";
            _optPriority_3.UseVisualStyleBackColor = false;
            // 
            // chk_Receipt
            // 
            chk_Receipt.AutoSize = true;
            chk_Receipt.BackColor = System.Drawing.SystemColors.Control;
            chk_Receipt.Cursor = System.Windows.Forms.Cursors.Default;
            chk_Receipt.DataChanged = false;
            chk_Receipt.DataField = "";
            chk_Receipt.ForeColor = System.Drawing.SystemColors.WindowText;
            chk_Receipt.HasChangeHistory = false;
            chk_Receipt.HasSecurity = false;
            chk_Receipt.Location = new System.Drawing.Point(46, 58);
            chk_Receipt.Name = "chk_Receipt";
            chk_Receipt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_Receipt.Size = new System.Drawing.Size(231, 19);
            chk_Receipt.TabIndex = 1;
            chk_Receipt.Tag = "";
            chk_Receipt.Text = "Request a read receipt for this message";
            chk_Receipt.UseVisualStyleBackColor = false;
            // 
            // _optPriority_2
            // 
            _optPriority_2.AutoSize = true;
            _optPriority_2.BackColor = System.Drawing.SystemColors.Control;
            _optPriority_2.Checked = true;
            _optPriority_2.Cursor = System.Windows.Forms.Cursors.Default;
            _optPriority_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _optPriority_2.Location = new System.Drawing.Point(182, 82);
            _optPriority_2.Name = "_optPriority_2";
            _optPriority_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _optPriority_2.Size = new System.Drawing.Size(65, 19);
            _optPriority_2.TabIndex = 4;
            _optPriority_2.TabStop = true;
            _optPriority_2.Text = "Normal";
            _optPriority_2.UseVisualStyleBackColor = false;
            // 
            // chk_SendCopy
            // 
            chk_SendCopy.AutoSize = true;
            chk_SendCopy.BackColor = System.Drawing.SystemColors.Control;
            chk_SendCopy.Cursor = System.Windows.Forms.Cursors.Default;
            chk_SendCopy.DataChanged = false;
            chk_SendCopy.DataField = "";
            chk_SendCopy.ForeColor = System.Drawing.SystemColors.WindowText;
            chk_SendCopy.HasChangeHistory = false;
            chk_SendCopy.HasSecurity = false;
            chk_SendCopy.Location = new System.Drawing.Point(46, 34);
            chk_SendCopy.Name = "chk_SendCopy";
            chk_SendCopy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_SendCopy.Size = new System.Drawing.Size(231, 19);
            chk_SendCopy.TabIndex = 0;
            chk_SendCopy.Tag = "";
            chk_SendCopy.Text = "Send a BCC to the 'Email from' address";
            chk_SendCopy.UseVisualStyleBackColor = false;
            // 
            // _optPriority_1
            // 
            _optPriority_1.AutoSize = true;
            _optPriority_1.BackColor = System.Drawing.SystemColors.Control;
            _optPriority_1.Cursor = System.Windows.Forms.Cursors.Default;
            _optPriority_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _optPriority_1.Location = new System.Drawing.Point(257, 82);
            _optPriority_1.Name = "_optPriority_1";
            _optPriority_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _optPriority_1.Size = new System.Drawing.Size(51, 19);
            _optPriority_1.TabIndex = 5;
            _optPriority_1.TabStop = true;
            _optPriority_1.Text = "High";
            _optPriority_1.UseVisualStyleBackColor = false;
            // 
            // panel2
            // 
            panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            panel2.Controls.Add(txtEmailAddress);
            panel2.Controls.Add(cmd_ChangeEmail);
            panel2.Controls.Add(label9);
            panel2.Location = new System.Drawing.Point(335, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(448, 53);
            panel2.TabIndex = 0;
            // 
            // txtEmailAddress
            // 
            txtEmailAddress.AcceptsReturn = true;
            txtEmailAddress.BackColor = System.Drawing.SystemColors.Window;
            txtEmailAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtEmailAddress.DataChanged = false;
            txtEmailAddress.DataField = "";
            txtEmailAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            txtEmailAddress.HasChangeHistory = false;
            txtEmailAddress.HasSecurity = false;
            txtEmailAddress.HideCaret = false;
            txtEmailAddress.IsGridTextBox = false;
            txtEmailAddress.KillF7Default = false;
            txtEmailAddress.Location = new System.Drawing.Point(101, 3);
            txtEmailAddress.MaxLength = 0;
            txtEmailAddress.Name = "txtEmailAddress";
            txtEmailAddress.ReadOnly = true;
            txtEmailAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtEmailAddress.SelectTextOnEnter = true;
            txtEmailAddress.Size = new System.Drawing.Size(230, 23);
            txtEmailAddress.SuppressMessages = false;
            txtEmailAddress.SuppressSelectOnFocus = false;
            txtEmailAddress.TabIndex = 1;
            txtEmailAddress.UnderlineColor = System.Drawing.Color.Red;
            // 
            // label9
            // 
            label9.ForeColor = System.Drawing.SystemColors.WindowText;
            label9.Location = new System.Drawing.Point(15, 6);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(82, 15);
            label9.TabIndex = 0;
            label9.Text = "Email from";
            label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlSaveAsAttachment
            // 
            pnlSaveAsAttachment.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            pnlSaveAsAttachment.Controls.Add(label8);
            pnlSaveAsAttachment.Controls.Add(PrinterList);
            pnlSaveAsAttachment.Controls.Add(chk_SaveAsAttachment);
            pnlSaveAsAttachment.Location = new System.Drawing.Point(0, 238);
            pnlSaveAsAttachment.Name = "pnlSaveAsAttachment";
            pnlSaveAsAttachment.Size = new System.Drawing.Size(783, 48);
            pnlSaveAsAttachment.TabIndex = 1;
            // 
            // label8
            // 
            label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label8.BackColor = System.Drawing.SystemColors.Control;
            label8.Cursor = System.Windows.Forms.Cursors.Default;
            label8.ForeColor = System.Drawing.SystemColors.WindowText;
            label8.Location = new System.Drawing.Point(371, 17);
            label8.Name = "label8";
            label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label8.Size = new System.Drawing.Size(60, 15);
            label8.TabIndex = 1;
            label8.Text = "Printer";
            label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PrinterList
            // 
            PrinterList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PrinterList.BackColor = System.Drawing.SystemColors.Window;
            PrinterList.DataChanged = true;
            PrinterList.DataField = "";
            PrinterList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            PrinterList.DropDownStyleIsDropDown = false;
            PrinterList.ForeColor = System.Drawing.SystemColors.WindowText;
            PrinterList.FormattingEnabled = true;
            PrinterList.HasChangeHistory = false;
            PrinterList.HasSecurity = false;
            PrinterList.IsExport = false;
            PrinterList.Location = new System.Drawing.Point(437, 13);
            PrinterList.MaximumSize = new System.Drawing.Size(400, 0);
            PrinterList.MinimumSize = new System.Drawing.Size(220, 0);
            PrinterList.Name = "PrinterList";
            PrinterList.Size = new System.Drawing.Size(332, 23);
            PrinterList.TabIndex = 2;
            PrinterList.Tag = "";
            PrinterList.SelectedIndexChanged += new System.EventHandler(PrinterList_SelectedIndexChanged);
            // 
            // MainMenu1
            // 
            MainMenu1.AutoSize = false;
            MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
            MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Options, Mnu_Help });
            MainMenu1.Location = new System.Drawing.Point(3, 1);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new System.Drawing.Size(177, 27);
            MainMenu1.TabIndex = 66;
            // 
            // Mnu_File
            // 
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Exit });
            Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new System.Drawing.Size(37, 23);
            Mnu_File.Text = "&File";
            // 
            // Mnu_Exit
            // 
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new System.Drawing.Size(180, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            // 
            // Mnu_Options
            // 
            Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_EditSelectedLine });
            Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Options.Name = "Mnu_Options";
            Mnu_Options.Size = new System.Drawing.Size(61, 23);
            Mnu_Options.Text = "&Options";
            // 
            // Mnu_EditSelectedLine
            // 
            Mnu_EditSelectedLine.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_EditRecipients, Mnu_EditDetail, Mnu_EditAttachments });
            Mnu_EditSelectedLine.Name = "Mnu_EditSelectedLine";
            Mnu_EditSelectedLine.Size = new System.Drawing.Size(169, 22);
            Mnu_EditSelectedLine.Text = "&Edit Selected Line ";
            // 
            // Mnu_EditRecipients
            // 
            Mnu_EditRecipients.Name = "Mnu_EditRecipients";
            Mnu_EditRecipients.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1);
            Mnu_EditRecipients.Size = new System.Drawing.Size(211, 22);
            Mnu_EditRecipients.Text = "Edit &Recipients";
            Mnu_EditRecipients.Click += new System.EventHandler(Mnu_EditRecipients_Click);
            // 
            // Mnu_EditDetail
            // 
            Mnu_EditDetail.Name = "Mnu_EditDetail";
            Mnu_EditDetail.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2);
            Mnu_EditDetail.Size = new System.Drawing.Size(211, 22);
            Mnu_EditDetail.Text = "Edit &Detail";
            Mnu_EditDetail.Click += new System.EventHandler(Mnu_EditDetail_Click);
            // 
            // Mnu_EditAttachments
            // 
            Mnu_EditAttachments.Name = "Mnu_EditAttachments";
            Mnu_EditAttachments.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3);
            Mnu_EditAttachments.Size = new System.Drawing.Size(211, 22);
            Mnu_EditAttachments.Text = "Edit &Attachments";
            Mnu_EditAttachments.Click += new System.EventHandler(Mnu_EditAttachments_Click);
            // 
            // Mnu_Help
            // 
            Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Context });
            Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Help.Name = "Mnu_Help";
            Mnu_Help.Size = new System.Drawing.Size(44, 23);
            Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            Mnu_Context.Name = "Mnu_Context";
            Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            Mnu_Context.Size = new System.Drawing.Size(195, 22);
            Mnu_Context.Text = "&About this Window";
            Mnu_Context.Click += new System.EventHandler(mnu_Context_Click);
            // 
            // EmailTimeAndMaterialsDocuments
            // 
            AcceptButton = _Btn_Cmd_2;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(784, 448);
            Controls.Add(MainMenu1);
            Controls.Add(pnl_EmailOptions);
            Controls.Add(pnlSaveAsAttachment);
            Controls.Add(pnlRecipients);
            Controls.Add(panel1);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            HelpContextID = 6630;
            Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            Location = new System.Drawing.Point(3, 22);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(788, 440);
            Name = "EmailTimeAndMaterialsDocuments";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Tag = "ND";
            Text = "Time & Materials Invoice Distribution";
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(ReminderDocument_FormClosed);
            Load += new System.EventHandler(TimeAndMaterialsDocument_Load);
            Shown += new System.EventHandler(TimeAndMaterialsDocument_Shown);
            panel1.ResumeLayout(false);
            pnlRecipients.ResumeLayout(false);
            pnl_EmailOptions.ResumeLayout(false);
            pnlOptions.ResumeLayout(false);
            pnlOptions.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            pnlSaveAsAttachment.ResumeLayout(false);
            pnlSaveAsAttachment.PerformLayout();
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
        
        /// <summary>
        /// Maps each numbered button into Btn_Cmd by the digit in its name, e.g. _Btn_Cmd_2, the
        /// Email button, lands in Btn_Cmd[2].
        /// </summary>
        private void InitializeBtn_Cmd()
        {
            this.Btn_Cmd[1] = this._Btn_Cmd_1;
            this.Btn_Cmd[2] = this._Btn_Cmd_2;
            this.Btn_Cmd[3] = this._Btn_Cmd_3;
            this.Btn_Cmd[4] = this._Btn_Cmd_4;
            this.Btn_Cmd[5] = this._Btn_Cmd_5;
        }

        /// <summary>
        /// By the designer text, index 1 is High, 2 is Normal (checked at start) and 3 is Low.
        /// </summary>
        private void InitializeoptPriority()
        {
            this.optPriority[3] = this._optPriority_3;
            this.optPriority[2] = this._optPriority_2;
            this.optPriority[1] = this._optPriority_1;
        }
	}
}
