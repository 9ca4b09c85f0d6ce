/*
 * Runs a statement distribution window that lists one row per statement from
 * AvailableStatementData, lets the user check rows, edit recipients and templated subject, message
 * and attachment name, and then email, print or do both. Each row keeps its data in list-view
 * subitems indexed by the SubItems enum, and those columns are the state that every handler reads
 * and writes. Emailing builds SelectedEmailStatements and calls one ReceivableReports statement
 * method per row through the PDF export printer. Printing narrows GlobalValues.RptSql to the
 * checked record numbers and runs the same method once. Because GlobalValues.RptSql is global,
 * each run starts from OriginalQuery, captured on Load, and restores it at the end. Finance
 * charges are tracked through excludeFinanceCharge: preview and cancel add to it, the report calls
 * receive it by ref, and MoveFinanceChargeToAmountDue reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Extensions.GenericExtensions;
using ZalriRix.MasterBuilder.Forms.BankFeeds;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using static ZalriRix.MasterBuilder.Reporting.CodedReports.ReceivableReports;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using static ZalriRix.ReportManager.EmailHandler;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Load and the send handlers read the public fields below (statement data, statementReport,
	/// statementSettings, reportIntializer, the finance charge flags) without checking them, so
	/// they must be set before the form is shown.
	/// </summary>
	internal class EmailStatements : VbxForm
	{
		/// <summary>
		/// Input rows, one per statement. Load turns each one into a list row in the same order,
		/// and the refresh button replaces this list with data read again from the database.
		/// </summary>
		public List<StatementDocumentData> AvailableStatementData = new List<StatementDocumentData>();
		/// <summary>
		/// Static, so every instance shares it. EmailDocuments rebuilds it from the checked rows
		/// and passes the whole list to each statement report call, and the attachment pass in
		/// DoPrintingProcess clears and refills it.
		/// </summary>
		public static List<SelectedEmailStatement> SelectedEmailStatements = new List<SelectedEmailStatement>();		
		public bool GetNameOnStatement;
		private string formBasicCaption = string.Empty;

		/// <summary>
		/// The user's delivery method, loaded by Get_Connection_Info and changed through the email
		/// settings dialog. It decides whether the options panel with priority and read receipt is
		/// shown.
		/// </summary>
		public EmailMethod EmailMethod;
		/// <summary>
		/// When true, ConfigureEmailOptionsPanel returns at once and leaves the panel layout as
		/// designed.
		/// </summary>
		public bool IsEmailingWithOutlook;
		/// <summary>
		/// Snapshot of GlobalValues.RptSql taken on Load. Every send, print and preview rewrites
		/// the global query and then restores it from here, so record filters do not pile up across
		/// runs.
		/// </summary>
		private string OriginalQuery = string.Empty;
		/// <summary>
		/// Table names that template tokens may name. Load fills it with actrec and reccln, and
		/// each substitution routine tries the tables in that order.
		/// </summary>
		private List<string> messageTables = new List<string>();

		/// <summary>
		/// Passed unchanged to every ReceivableReports statement call.
		/// </summary>
		public string[] ReportDocumentLines = new string[0];

		public StatementReport statementReport;
		public ReportInitializer reportIntializer;
		public StatementSettings statementSettings;
		public bool ShowFinanceCharge;
		/// <summary>
		/// Record numbers, job records for Report21 and client records otherwise, whose finance
		/// charge is cancelled or already folded into the amount. The report calls take this list
		/// by ref, so they can change it too.
		/// </summary>
		private List<decimal> excludeFinanceCharge = new List<decimal>();
		
		/// <summary>
		/// Template text used for new rows and again on refresh. It may hold
		/// &lt;&lt;table.field&gt;&gt; tokens, which are resolved for each row separately.
		/// </summary>
		private string thisDefaultSubject = string.Empty;
		private string thisDefaultMessage = string.Empty;
		private string thisDefaultReportName = string.Empty;
		private ListViewColumnSorter listViewColumnSorter;
		public bool PostFinanceCharge;
		/// <summary>
		/// True while Load runs, so the printer combo's change event neither rebuilds the report
		/// settings nor shows the bad-printer message during setup.
		/// </summary>
		private bool isLoading = false;
		/// <summary>
		/// Set when the chosen printer's properties cannot be read. While it is set, the
		/// print-related buttons 3 to 5 stay disabled even when rows are checked.
		/// </summary>
		private bool isLockedDownForBadPrinter = false;

		/// <summary>
		/// Subitem positions in each list row. Load adds subitems in exactly this order after the
		/// job name in subitem 0, so adding or moving a column means changing Load, refresh and
		/// every literal index used below. Subitems 15 to 21 sit in zero-width columns and hold the
		/// record numbers, the untouched templates and the cancelled flag.
		/// </summary>
		private enum SubItems : int
		{
			ClientName = 1,
			Amount = 2,
			FinanceCharge = 3,
			EmailTo = 4,
			EmailCC = 5,
			EmailBCC = 6,
			EmailSubject = 7,
			EmailMessage = 8,
			ReportAttachmentName = 9,
			LastStatementDate = 10,
			LastPrintedDate = 11,
			LastEmailedDate = 12,
			SentFrom = 13,
			SentTo = 14,
			JobRecord = 15,
			ClientRecord = 16,
			EmailDefault = 17,
			DefaultSubject = 18,
			DefaultMessage = 19,
			DefaultFileName = 20,
			FinanceChargeCancelled = 21,
		}

		#region "Upgrade Support "
		private static EmailStatements m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Creates the default instance on first use, or creates a new one after the old one was
		/// disposed. The flag raised around construction makes the constructor register itself as
		/// this instance.
		/// </summary>
		public static EmailStatements DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new EmailStatements();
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

		#region Event Handlers

		#region Designer generated code

		/// <summary>
		/// All five command buttons share Btn_Cmd_Click, which tells them apart by their slot in
		/// Btn_Cmd. The list's MouseDown event is wired to lstEmailRecipients_MouseUp.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Cmd_4 = new System.Windows.Forms.Button();
			this._Btn_Cmd_5 = new System.Windows.Forms.Button();
			this._Btn_Cmd_3 = new System.Windows.Forms.Button();
			this._Btn_Cmd_2 = new System.Windows.Forms.Button();
			this._Btn_Cmd_1 = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlRecipients = new System.Windows.Forms.Panel();
			System.Windows.Forms.Button btnSelectAll = new System.Windows.Forms.Button();
			this.btnClearAll = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.cmdJobDrillDown = new System.Windows.Forms.Button();
			this.cmdClientDrillDown = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.Button();
			this.lstEmailRecipients = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
			this.jobName = new System.Windows.Forms.ColumnHeader();
			this.client = new System.Windows.Forms.ColumnHeader();
			this.amount = new System.Windows.Forms.ColumnHeader();
			this.financeCharge = new System.Windows.Forms.ColumnHeader();
			this.emailTo = new System.Windows.Forms.ColumnHeader();
			this.emailCC = new System.Windows.Forms.ColumnHeader();
			this.emailBCC = new System.Windows.Forms.ColumnHeader();
			this.emailSubject = new System.Windows.Forms.ColumnHeader();
			this.emailMessage = new System.Windows.Forms.ColumnHeader();
			this.reportAttachmentName = new System.Windows.Forms.ColumnHeader();
			this.lastStatementDate = new System.Windows.Forms.ColumnHeader();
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
			this.financeChargeCancelled = new System.Windows.Forms.ColumnHeader();
			this.pnl_EmailOptions = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cmd_ChangeEmail = new System.Windows.Forms.Button();
			this.txtEmailAddress = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.btnCancelFinanceCharge = new System.Windows.Forms.Button();
			this.pnlOptions = new System.Windows.Forms.Panel();
			this.lblEmailOptions = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this._optPriority_3 = new System.Windows.Forms.RadioButton();
			this.chk_Receipt = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._optPriority_2 = new System.Windows.Forms.RadioButton();
			this.chk_SendCopy = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._optPriority_1 = new System.Windows.Forms.RadioButton();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();			
			this.Mnu_EditSelectedLine = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditRecipients = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditDetail = new System.Windows.Forms.ToolStripMenuItem();						
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlSaveAsAttachment = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.PrinterList = new ZalriRix.MasterBuilder.CodePort.Controls.MBPrinterCombo();
			this.chk_SaveAsAttachment = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.panel1.SuspendLayout();
			this.pnlRecipients.SuspendLayout();
			this.pnl_EmailOptions.SuspendLayout();
			this.panel2.SuspendLayout();
			this.pnlOptions.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.pnlSaveAsAttachment.SuspendLayout();
			this.SuspendLayout();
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
			this.ToolTip1.SetToolTip(this._Btn_Cmd_4, "Email this report to selected recipients with an Email To address and print those" +
        " without");
			this._Btn_Cmd_4.UseVisualStyleBackColor = true;
			this._Btn_Cmd_4.Click += new System.EventHandler(this.Btn_Cmd_Click);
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
			this.ToolTip1.SetToolTip(this._Btn_Cmd_3, "Email this report to selected recipients with an Email To address and print all " +
        "selected");
			this._Btn_Cmd_3.UseVisualStyleBackColor = true;
			this._Btn_Cmd_3.Click += new System.EventHandler(this.Btn_Cmd_Click);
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
			this.ToolTip1.SetToolTip(this._Btn_Cmd_2, "Email this report to selected recipients with an Email To address");
			this._Btn_Cmd_2.UseVisualStyleBackColor = true;
			this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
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
			this._Btn_Cmd_1.TabIndex = 4;
			this._Btn_Cmd_1.Text = "Close";
			this.ToolTip1.SetToolTip(this._Btn_Cmd_1, "Close this screen");
			this._Btn_Cmd_1.UseVisualStyleBackColor = true;
			this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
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
			// panel1
			// 
			this.panel1.Controls.Add(this._Btn_Cmd_4);
			this.panel1.Controls.Add(this._Btn_Cmd_5);
			this.panel1.Controls.Add(this._Btn_Cmd_3);
			this.panel1.Controls.Add(this._Btn_Cmd_2);
			this.panel1.Controls.Add(this._Btn_Cmd_1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 421);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(784, 40);
			this.panel1.TabIndex = 3;
			// 
			// pnlRecipients
			// 
			this.pnlRecipients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlRecipients.Controls.Add(this.cmdClientDrillDown);
			this.pnlRecipients.Controls.Add(this.btnRefresh);
			this.pnlRecipients.Controls.Add(this.cmdJobDrillDown);
			this.pnlRecipients.Controls.Add(this.btnCancelFinanceCharge);
			this.pnlRecipients.Controls.Add(this.btnClearAll);
			this.pnlRecipients.Controls.Add(btnSelectAll);
			this.pnlRecipients.Controls.Add(this.btnPreview);
			this.pnlRecipients.Controls.Add(this.lstEmailRecipients);
			this.pnlRecipients.Location = new System.Drawing.Point(0, 31);
			this.pnlRecipients.Name = "pnlRecipients";
			this.pnlRecipients.Size = new System.Drawing.Size(784, 205);
			this.pnlRecipients.TabIndex = 0;
			// 
			// btnSelectAll
			// 
			btnSelectAll.BackColor = System.Drawing.SystemColors.Control;
			btnSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
			btnSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			btnSelectAll.Location = new System.Drawing.Point(13, 10);
			btnSelectAll.Name = "btnSelectAll";
			btnSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			btnSelectAll.Size = new System.Drawing.Size(84, 25);
			btnSelectAll.TabIndex = 1;
			btnSelectAll.Text = "Select All";
			this.ToolTip1.SetToolTip(btnSelectAll, "Select all statements");
			btnSelectAll.UseVisualStyleBackColor = true;
			btnSelectAll.Click += new System.EventHandler(this.btnSelectAllEmail_Click);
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
			this.btnRefresh.Location = new System.Drawing.Point(219, 10);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRefresh.Size = new System.Drawing.Size(37, 25);
			this.btnRefresh.TabIndex = 3;
			this.ToolTip1.SetToolTip(this.btnRefresh, "Refresh document list");
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// cmdJobDrillDown
			// 
			this.cmdJobDrillDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdJobDrillDown.BackColor = System.Drawing.SystemColors.Control;
			this.cmdJobDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdJobDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdJobDrillDown.Location = new System.Drawing.Point(384, 10);
			this.cmdJobDrillDown.Name = "cmdJobDrillDown";
			this.cmdJobDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdJobDrillDown.Size = new System.Drawing.Size(112, 25);
			this.cmdJobDrillDown.TabIndex = 5;
			this.cmdJobDrillDown.Text = "Job Drill Down";
			this.ToolTip1.SetToolTip(this.cmdJobDrillDown, "Display job");
			this.cmdJobDrillDown.UseVisualStyleBackColor = true;
			this.cmdJobDrillDown.Click += new System.EventHandler(this.cmdJobDrillDown_Click);
			// 
			// cmdClientDrillDown
			// 
			this.cmdClientDrillDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdClientDrillDown.BackColor = System.Drawing.SystemColors.Control;
			this.cmdClientDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdClientDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdClientDrillDown.Location = new System.Drawing.Point(260, 10);
			this.cmdClientDrillDown.Name = "cmdClientDrillDown";
			this.cmdClientDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdClientDrillDown.Size = new System.Drawing.Size(120, 25);
			this.cmdClientDrillDown.TabIndex = 4;
			this.cmdClientDrillDown.Text = "Client Drill Down";
			this.ToolTip1.SetToolTip(this.cmdClientDrillDown, "Display job");
			this.cmdClientDrillDown.UseVisualStyleBackColor = true;
			this.cmdClientDrillDown.Click += new System.EventHandler(this.cmdClientDrillDown_Click);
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
			this.btnPreview.TabIndex = 7;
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
			this.lstEmailRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.jobName,
            this.client,
            this.amount,
            this.financeCharge,
            this.emailTo,
            this.emailCC,
            this.emailBCC,
            this.emailSubject,
            this.emailMessage,
            this.reportAttachmentName,
            this.lastStatementDate,
            this.printDate,
            this.sentDate,
            this.sentFrom,
            this.sentTo,
            this.jobRecord,
            this.clientRecord,
            this.emailDefault,
            this.defaultSubject,
            this.defaultMessage,
            this.defaultFileName,
            this.financeChargeCancelled});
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
			this.lstEmailRecipients.SelectedIndexChanged += new System.EventHandler(this.lstEmailRecipients_SelectedIndexChanged);
			this.lstEmailRecipients.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstEmailRecipients_MouseUp);
			// 
			// jobName
			// 
			this.jobName.Text = "Job";
			this.jobName.Width = 100;
			// 
			// client
			// 
			this.client.Text = "Client";
			this.client.Width = 100;
			// 
			// amount
			// 
			this.amount.Text = "Amount";
			this.amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.amount.Width = 80;
			// 
			// financeCharge
			// 
			this.financeCharge.Text = "Finance Charge";
			this.financeCharge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.financeCharge.Width = 100;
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
			// lastStatementDate
			// 
			this.lastStatementDate.Text = "Last Statement Date";
			this.lastStatementDate.Width = 100;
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
			// financeChargeCancelled
			// 
			this.financeChargeCancelled.Width = 0;
			// 
			// pnl_EmailOptions
			// 
			this.pnl_EmailOptions.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.pnl_EmailOptions.Controls.Add(this.panel2);
			this.pnl_EmailOptions.Controls.Add(this.pnlOptions);
			this.pnl_EmailOptions.Location = new System.Drawing.Point(0, 287);
			this.pnl_EmailOptions.Name = "pnl_EmailOptions";
			this.pnl_EmailOptions.Size = new System.Drawing.Size(784, 120);
			this.pnl_EmailOptions.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.panel2.Controls.Add(this.txtEmailAddress);
			this.panel2.Controls.Add(this.cmd_ChangeEmail);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Location = new System.Drawing.Point(335, 0);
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
			// btnCancelFinanceCharge
			// 
			this.btnCancelFinanceCharge.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancelFinanceCharge.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancelFinanceCharge.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancelFinanceCharge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancelFinanceCharge.Location = new System.Drawing.Point(500, 10);
			this.btnCancelFinanceCharge.Name = "btnCancelFinanceCharge";
			this.btnCancelFinanceCharge.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancelFinanceCharge.Size = new System.Drawing.Size(152, 25);
			this.btnCancelFinanceCharge.TabIndex = 6;
			this.btnCancelFinanceCharge.Text = "Cancel Finance Charge";
			this.btnCancelFinanceCharge.UseVisualStyleBackColor = true;
			this.btnCancelFinanceCharge.Visible = false;
			this.btnCancelFinanceCharge.Click += new System.EventHandler(this.btnCancelFinanceCharge_Click);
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
			// MainMenu1
			// 
			this.MainMenu1.AutoSize = false;
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Options,
            this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(4, 2);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(189, 27);
			this.MainMenu1.TabIndex = 185;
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
			this.Mnu_EditRecipients.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1);
			this.Mnu_EditRecipients.Size = new System.Drawing.Size(197, 22);
			this.Mnu_EditRecipients.Text = "Edit &Recipients";
			this.Mnu_EditRecipients.Click += new System.EventHandler(this.Mnu_EditRecipients_Click);
			// 
			// Mnu_EditDetail
			// 
			this.Mnu_EditDetail.Name = "Mnu_EditDetail";
			this.Mnu_EditDetail.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2);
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
			// pnlSaveAsAttachment
			// 
			this.pnlSaveAsAttachment.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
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
			this.chk_SaveAsAttachment.Text = "Save sent document as an attachment to the Client/Job";
			this.chk_SaveAsAttachment.UseVisualStyleBackColor = true;
			this.chk_SaveAsAttachment.Click += new System.EventHandler(this.chk_SaveAsAttachment_Click);
			// 
			// EmailStatements
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(784, 461);
			this.Controls.Add(this.pnlSaveAsAttachment);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this.pnl_EmailOptions);
			this.Controls.Add(this.pnlRecipients);
			this.Controls.Add(this.panel1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 6630;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 22);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(788, 440);
			this.Name = "EmailStatements";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "ND";
			this.Text = "Statement Distribution";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EmailClientDocumentBulk_FormClosed);
			this.Load += new System.EventHandler(this.StatementDocument_Load);
			this.Shown += new System.EventHandler(this.InvoiceEmailSettings_Shown);
			this.panel1.ResumeLayout(false);
			this.pnlRecipients.ResumeLayout(false);
			this.pnl_EmailOptions.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.pnlOptions.ResumeLayout(false);
			this.pnlOptions.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.pnlSaveAsAttachment.ResumeLayout(false);
			this.pnlSaveAsAttachment.PerformLayout();
			this.ResumeLayout(false);
		}
		public ToolTip ToolTip1;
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
		private ColumnHeader defaultSubject;
		private ColumnHeader defaultMessage;
		private ColumnHeader defaultFileName;
		private Panel pnlOptions;
		public MenuStrip MainMenu1;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Exit;
		public ToolStripMenuItem Mnu_Options;
		private ToolStripMenuItem Mnu_EditSelectedLine;
		private ToolStripMenuItem Mnu_EditRecipients;
		private ToolStripMenuItem Mnu_EditDetail;
		public ToolStripMenuItem Mnu_Help;
		public ToolStripMenuItem Mnu_Context;
		public Button btnClearAll;
		private Label lblEmailOptions;
		private Button btnCancelFinanceCharge;
		private ColumnHeader sentDate;
		private ColumnHeader printDate;
		private ColumnHeader sentFrom;
		private ColumnHeader sentTo;
		private ColumnHeader lastStatementDate;
		private Panel pnlSaveAsAttachment;
		private VbxCheckBox chk_SaveAsAttachment;
		public Label label8;
		internal MBPrinterCombo PrinterList;
		private Button _Btn_Cmd_4;
		private Button _Btn_Cmd_5;
		private Button _Btn_Cmd_3;
		private Button _Btn_Cmd_2;
		private Button _Btn_Cmd_1;
		public Button btnRefresh;
		public Button cmdJobDrillDown;
		public Button cmdClientDrillDown;
		private ColumnHeader financeChargeCancelled;
		private ColumnHeader client;
		private ColumnHeader financeCharge;
		/// <summary>
		/// Slots 1 to 5 hold Close, Email, Email and Print All, Email and Print Non-Email Only, and
		/// Print. Slot 0 stays empty so the slot numbers match the cases in Btn_Cmd_Click.
		/// </summary>
		public Button[] Btn_Cmd = new Button[6];

		public VbxTextBox[] Text1 = new VbxTextBox[8];
		#endregion

		/// <summary>
		/// Slots 1, 2 and 3 hold High, Normal and Low. EmailDocuments sends the checked slot number
		/// as the priority, so Normal gives 2.
		/// </summary>
		public RadioButton[] optPriority = new RadioButton[4];

		private void InitializeBtn_Cmd()
		{
			this.Btn_Cmd[1] = this._Btn_Cmd_1;
			this.Btn_Cmd[2] = this._Btn_Cmd_2;
			this.Btn_Cmd[3] = this._Btn_Cmd_3;
			this.Btn_Cmd[4] = this._Btn_Cmd_4;
			this.Btn_Cmd[5] = this._Btn_Cmd_5;
		}

		private void InitializeoptPriority()
		{
			this.optPriority[3] = this._optPriority_3;
			this.optPriority[2] = this._optPriority_2;
			this.optPriority[1] = this._optPriority_1;
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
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
		/// When no default instance exists yet, this instance takes that place if DefInstance is
		/// building it, or if this form's type declares the assembly's entry point. Any error in
		/// that check is logged and ignored.
		/// </summary>
		public EmailStatements()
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
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception e)
					{
						Sage.Diagnostics.Log.Exception(e, "", "");
					}
				}
			}

			//This call is required by the Windows Form Designer.
			this.InitializeComponent();

			// Both array fills copy controls that InitializeComponent has just created, so they
			// must run after it.
			this.InitializeBtn_Cmd();
			this.InitializeoptPriority();
		}
		#endregion

		#region "Windows Form Designer generated code "
		private System.ComponentModel.IContainer components;

		#endregion

		/// <summary>
		/// Sets up the layout, printer list, default templates, list rows, last used recipients and
		/// saved attachment choice. All of this runs with isLoading raised, so the printer change
		/// handler stays quiet.
		/// </summary>
		private void StatementDocument_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			formBasicCaption = this.Text;
			GlobalValues.IsStatementDocumentDistribution = false;

			isLoading = true;
			var refParam = 0;
			FormManager.Frm_Frm_Lod(ref refParam, "mscfld", this, false);
			
			// Panels are stacked upward from the bottom button panel: the email options sit
			// directly above it and the attachment panel above that. The recipients panel takes
			// the height left below the menu.
			pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
			pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;

			pnlRecipients.Top = Mnu_File.Height;
			pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;
			// Leaves a gap of four pixels, scaled by dpiFactor, under the list.
			lstEmailRecipients.Height = pnlRecipients.Height - lstEmailRecipients.Top - (int)(4 * GlobalConstants.dpiFactor);
			lstEmailRecipients.Width = btnPreview.Right - lstEmailRecipients.Left - 1;

			// Attached once here. lstEmailRecipients_ColumnClick only changes the sorter's column,
			// type and order and then calls Sort.
			listViewColumnSorter = new ListViewColumnSorter();
			lstEmailRecipients.ListViewItemSorter = listViewColumnSorter;

			// Populate and the Text assignment can raise SelectedIndexChanged; isLoading makes
			// SetupSelectedPrinter ignore those events.
			PrinterList.Populate(PrinterSetup.PrinterName);
			PrinterList.Text = ReportPrinting.DefInstance.PrinterList.Text;
			// Captured before any handler narrows the query.
			OriginalQuery = GlobalValues.RptSql;
			// Buttons are laid out right to left from Close, each one four pixels times dpiFactor
			// left of the previous one. With dpiFactor 1, Close at 690 and an 80-wide Email
			// button, Email lands at 690 - 80 - 4 = 606.
			Btn_Cmd[2].Left = Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int)(4 * GlobalConstants.dpiFactor);
			Btn_Cmd[3].Left = Btn_Cmd[2].Left - Btn_Cmd[3].Width - (int)(4 * GlobalConstants.dpiFactor);
			Btn_Cmd[4].Left = Btn_Cmd[3].Left - Btn_Cmd[4].Width - (int)(4 * GlobalConstants.dpiFactor);
			Btn_Cmd[5].Left = Btn_Cmd[4].Left - Btn_Cmd[5].Width - (int)(4 * GlobalConstants.dpiFactor);

			using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Get_Connection_Info(connect);
				ConfigureEmailOptionsPanel();		

				// If this has been saved for this report then pre-populate the subject/message
				string settingKey = ("StatementEmailSettings" + GlobalValues.RptFnm.ToUpper()).Str_Pad_Wrd(150).ToUpper();
				// The saved value is looked up in MscTbl by a key built from the report file name,
				// padded to 150 characters and uppercased. When it is found, three successive
				// Str_Nxt_Stx calls with the CHR165 separator fill the subject, message and
				// attachment name, in that order.
				string lastSaveInfo = MiddleMan.GetField(connect, "MscTbl", "DtaLin", settingKey, "dtanme");
				if (lastSaveInfo.Length > 0)
				{
					thisDefaultSubject = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
					thisDefaultMessage = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
					thisDefaultReportName = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
				}
				else
				{
					// Without a report-specific entry, a last-used key is tried (Report21 has its
					// own), then the generic padded key. Last come defaults built from the company
					// name, which give a subject and attachment name of the company name followed
					// by " Billing Statement".
					if (statementReport == StatementReport.Report21)
					{
						settingKey = "LastARStatementEmailSettings";
					}
					else
					{
						settingKey = "LastStatementEmailSettings";
					}						

					lastSaveInfo = MiddleMan.GetField(connect, "MscTbl", "DtaLin", settingKey, "dtanme");
					if (lastSaveInfo.Length > 0)
					{
						thisDefaultSubject = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
						thisDefaultMessage = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
						thisDefaultReportName = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
					}
					else
					{
						settingKey = ("StatementEmailSettings").Str_Pad_Wrd(150).ToUpper();
						lastSaveInfo = MiddleMan.GetField(connect, "MscTbl", "DtaLin", settingKey, "dtanme");
						if (lastSaveInfo.Length > 0)
						{
							thisDefaultSubject = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
							thisDefaultMessage = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
							thisDefaultReportName = MBString.Str_Nxt_Stx(ref lastSaveInfo, GlobalValues.CHR165);
						}
						else
						{
							string compName = MiddleMan.GetField(connect, "cmpany", "cmpnme", "", "");
							thisDefaultSubject = compName + " Billing Statement";
							thisDefaultReportName = thisDefaultSubject;
							thisDefaultMessage = "See attached billing statement";
						}
					}
				}

				// Rebuilt in the same order as the rows, so list positions and entry positions
				// match.
				AvailableEmailStatements.Clear();
				
				bool hasJobs = false;
				foreach (StatementDocumentData availableEmailStatement in AvailableStatementData)
				{
					// The cancel button appears when any statement carries a positive finance
					// charge. Whether it is enabled for a given row is set later, on selection.
					if (availableEmailStatement.FinanceCharge > 0)
					{						
						btnCancelFinanceCharge.Visible = true;
					}
					
					ListViewItem newLine = new ListViewItem();
					newLine.Text = availableEmailStatement.JobName;

					// A row with a job name shows that there are job statements. When there are
					// none, the first column is shrunk and left untitled below.
					if (availableEmailStatement.JobName.Length > 0)
					{
						hasJobs = true;
					}

					newLine.SubItems.Add(availableEmailStatement.ClientName);
					newLine.SubItems.Add(availableEmailStatement.AmountDue.Str_Fmt_Num());
					newLine.SubItems.Add(availableEmailStatement.FinanceCharge.Str_Fmt_Num());
					newLine.SubItems.Add(availableEmailStatement.Email);
					// CC and BCC start empty and are filled from the last sent email below.
					newLine.SubItems.Add("");
					newLine.SubItems.Add("");
					// Subitems 7 to 9 receive the template text here. The UpdateAll calls below
					// replace it with text resolved for each row, while subitems 18 to 20 keep the
					// template.
					newLine.SubItems.Add(thisDefaultSubject);
					newLine.SubItems.Add(thisDefaultMessage);
					newLine.SubItems.Add(thisDefaultReportName);
					newLine.SubItems.Add(availableEmailStatement.LastStatementDate);
					newLine.SubItems.Add(availableEmailStatement.PrintDate);
					newLine.SubItems.Add(availableEmailStatement.EmailDate);
					newLine.SubItems.Add(availableEmailStatement.EmailFrom);
					newLine.SubItems.Add(availableEmailStatement.EmailTo);
					newLine.SubItems.Add(availableEmailStatement.JobNumber.ToString());
					newLine.SubItems.Add(availableEmailStatement.ClientNumber.ToString());
					newLine.SubItems.Add(availableEmailStatement.Email);
					newLine.SubItems.Add(thisDefaultSubject);
					newLine.SubItems.Add(thisDefaultMessage);
					newLine.SubItems.Add(thisDefaultReportName);
					newLine.SubItems.Add("");
				
					lstEmailRecipients.Items.Add(newLine);
					AvailableEmailStatements.Add(availableEmailStatement);
				}

				if (!hasJobs)
				{
					lstEmailRecipients.Columns[0].Width = (int)(30 * GlobalConstants.dpiFactor);
					lstEmailRecipients.Columns[0].Text = string.Empty;
				}

				// For each row the latest sent email is read: from clneml by client record or,
				// when the client record is zero, from jobeml by job record. ORDER BY insdte desc
				// with top 1 picks the newest, and fields 1 to 3 of that row become To, CC and
				// BCC.
				foreach (ListViewItem item in lstEmailRecipients.Items)
				{
					string source = "clneml";
					decimal key = MBString.Str_Num_Val(item.SubItems[16].Text);
					if (key == 0)
					{
						source = "jobeml";
						key = MBString.Str_Num_Val(item.SubItems[15].Text);
					}
					string retFlds = "sentto,sentcc,sntbcc";
					string queryString = "Select " + retFlds + " From " + source + " where recnum  = " + key + " ORDER BY insdte desc";
					string[] retData = new string[4];
				    
					RowData returnData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, queryString, true, out retFlds, " top 1 ");
					if ( returnData.GetFieldData().Count > 0 )
					{
						retData = returnData.GetFieldData()[0].ConvertToStringArray();
					        
						item.SubItems[4].Text = retData[1];
						item.SubItems[5].Text = retData[2];
						item.SubItems[6].Text = retData[3];
					}		        
				}
				lstEmailRecipients.Items[0].Selected = true;

				// The finance charge column is hidden with zero width unless ShowFinanceCharge is
				// set.
				if (ShowFinanceCharge)
				{
					lstEmailRecipients.Columns[3].Width = 100;
				}
				else
				{
					lstEmailRecipients.Columns[3].Width = 0;
				}
								
				// The substitution tables must be registered before the UpdateAll calls, or no
				// token would be resolved.
				messageTables.Add("actrec");
				messageTables.Add("reccln");
				
				UpdateAllSubjects(connect, thisDefaultSubject);
				UpdateAllMessages(connect, thisDefaultMessage);
				UpdateAllFileNames(connect, thisDefaultReportName);

				// The top-row buttons are chained leftward from Preview, with Cancel Finance
				// Charge inserted only when it is visible.
				if (btnCancelFinanceCharge.Visible)
				{
					btnCancelFinanceCharge.Left = btnPreview.Left - btnCancelFinanceCharge.Width - (int)(4 * GlobalConstants.dpiFactor);
					cmdJobDrillDown.Left = btnCancelFinanceCharge.Left - cmdJobDrillDown.Width - (int)(4 * GlobalConstants.dpiFactor);
					cmdClientDrillDown.Left = cmdJobDrillDown.Left - cmdClientDrillDown.Width - (int)(4 * GlobalConstants.dpiFactor);
					btnRefresh.Left = cmdClientDrillDown.Left - btnRefresh.Width - (int)(4 * GlobalConstants.dpiFactor);
				}
				else
				{
					cmdJobDrillDown.Left = btnPreview.Left - cmdJobDrillDown.Width - (int)(4 * GlobalConstants.dpiFactor);
					cmdClientDrillDown.Left = cmdJobDrillDown.Left - cmdClientDrillDown.Width - (int)(4 * GlobalConstants.dpiFactor);
					btnRefresh.Left = cmdClientDrillDown.Left - btnRefresh.Width - (int)(4 * GlobalConstants.dpiFactor);
				}

				// see if the saved value is there
				settingKey = ("StatementEmailAttachmentSetting" + GlobalValues.RptFnm.ToUpper()).Str_Pad_Wrd(150).ToUpper();
				// The attachment choice is stored as the text of a bool, so "True" read back in
				// any case checks the box. A missing entry leaves the box as designed.
				lastSaveInfo = MiddleMan.GetField(connect, "MscTbl", "DtaLin", settingKey, "dtanme");
				if (lastSaveInfo.Length > 0)
				{
					chk_SaveAsAttachment.Checked = lastSaveInfo.ToUpper() == "TRUE";
				}
			}

			isLoading = false;

			// The window state is applied last, after the layout and the rows are in place.
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		/// <summary>
		/// An empty defaultMessage means each row reuses its stored template in subitem 19; a
		/// non-empty one is resolved for each row and also becomes that row's template. Tokens for
		/// actrec are looked up by the row's job record, and tokens for reccln by its client
		/// record.
		/// </summary>
		private void UpdateAllMessages(Connection connection, string defaultMessage)
		{
			foreach (var item in lstEmailRecipients.Items)
			{				
				string thisMessage = string.Empty;
				ListViewItem itemAsListViewItem = (ListViewItem)item;

				if (string.IsNullOrEmpty(defaultMessage))
				{
					thisMessage = itemAsListViewItem.SubItems[(int)SubItems.DefaultMessage].Text;
				}
				else
				{
					thisMessage = defaultMessage;
				}

				// Substitution is attempted only when the text holds "<<". Each table in
				// messageTables is then processed in turn.
				if (thisMessage.Contains("<<"))
				{
					foreach (string tableName in messageTables)
					{
						while (thisMessage.Contains("<<" + tableName))
						{
							string previousMessage = thisMessage;
							// This guard needs at least 16 characters from the marker, which is
							// the length of "<<table.field>>" with a six-letter field. If a token
							// is shorter, this test fails and the loop stops for this table.
							if (thisMessage.Length > thisMessage.IndexOf("<<" + tableName) + 15)
							{
								// The field name starts 9 characters after the marker: "<<" (2),
								// plus the six-letter table name (6), plus "." (1). For "Hi
								// <<actrec.abcdef>>" the marker is at 3, so the six characters
								// read from position 12 are "abcdef".
								string fieldName = thisMessage.Substring(thisMessage.IndexOf("<<" + tableName) + 9, Math.Min(thisMessage.Length, 6));
								string fieldValue = string.Empty;

								switch (tableName)
								{
                                    case "actrec":
										fieldValue = MiddleMan.GetField(connection, tableName, fieldName, MBString.Str_Num_Val(((ListViewItem)item).SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									
                                    case "reccln":
										fieldValue = MiddleMan.GetField(connection, tableName, fieldName, MBString.Str_Num_Val(((ListViewItem)item).SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;                                   
								}

								// The token is rebuilt exactly as "<<table.field>>" for the
								// Replace. If the text does not match that exact form, nothing is
								// replaced, the marker stays in the text, and the loop stops for
								// this table.
								thisMessage = thisMessage.Replace("<<" + tableName + "." + fieldName + ">>", fieldValue);
							}

							if (thisMessage == previousMessage)
							{
								break;
							}
						}
					}
				}

				// The resolved text goes to the visible column. The template is stored only when a
				// new one was given, so otherwise each row keeps its own template.
				itemAsListViewItem.SubItems[(int)SubItems.EmailMessage].Text = thisMessage;
				if (!string.IsNullOrEmpty(defaultMessage))
				{
					itemAsListViewItem.SubItems[(int)SubItems.DefaultMessage].Text = defaultMessage;
				}
			}
		}

		/// <summary>
		/// Works like UpdateAllMessages, but for the subject in subitem 7, with its template in
		/// subitem 18.
		/// </summary>
		private void UpdateAllSubjects(Connection connection, string defaultSubject)
		{
			foreach (var item in lstEmailRecipients.Items)
			{				
				string thisSubject = defaultSubject;
				ListViewItem itemAsListViewItem = (ListViewItem)item;

				if (string.IsNullOrEmpty(defaultSubject))
				{
					thisSubject = itemAsListViewItem.SubItems[(int)SubItems.DefaultSubject].Text;
				}
				else
				{
					thisSubject = defaultSubject;
				}

				if (thisSubject.Contains("<<"))
				{
					foreach (string tableName in messageTables)
					{
						while (thisSubject.Contains("<<" + tableName))
						{
							string previousThisSubject = thisSubject;
							if (thisSubject.Length > thisSubject.IndexOf("<<" + tableName) + 15)
							{
								string fieldName = thisSubject.Substring(thisSubject.IndexOf("<<" + tableName) + 9, Math.Min(thisSubject.Length, 6));
								string fieldValue = string.Empty;

								switch (tableName)
								{
                                    case "actrec":
										fieldValue = MiddleMan.GetField(connection, tableName, fieldName, MBString.Str_Num_Val(((ListViewItem)item).SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									
                                    case "reccln":
										fieldValue = MiddleMan.GetField(connection, tableName, fieldName, MBString.Str_Num_Val(((ListViewItem)item).SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;                                  
								}

								thisSubject = thisSubject.Replace("<<" + tableName + "." + fieldName + ">>", fieldValue);
							}
							if (thisSubject == previousThisSubject)
							{
								break;
							}
						}
					}
				}

				itemAsListViewItem.SubItems[(int)SubItems.EmailSubject].Text = thisSubject;
				if (!string.IsNullOrEmpty(defaultSubject))
				{
					itemAsListViewItem.SubItems[(int)SubItems.DefaultSubject].Text = defaultSubject;
				}
			}
		}

	/// <summary>
	/// Works like UpdateAllMessages, but for the attachment name. Literal subitems 15, 16 and 9 are
	/// the job record, client record and attachment name, matching SubItems.
	/// </summary>
	private void UpdateAllFileNames(Connection connection, string defaultAttachementFileName)
	{
		foreach (var item in lstEmailRecipients.Items)
		{				
			string thisValue = defaultAttachementFileName;
			ListViewItem itemAsListViewItem = (ListViewItem)item;

			if (string.IsNullOrEmpty(defaultAttachementFileName))
			{
				thisValue = itemAsListViewItem.SubItems[(int)SubItems.DefaultFileName].Text;
			}
			else
			{
				thisValue = defaultAttachementFileName;
			}

			if (thisValue.Contains("<<"))
			{
				foreach (string tableName in messageTables)
				{
					while (thisValue.Contains("<<" + tableName))
					{
						string previousThisValue = thisValue;
						if (thisValue.Length > thisValue.IndexOf("<<" + tableName) + 15)
						{
							string fieldName = thisValue.Substring(thisValue.IndexOf("<<" + tableName) + 9, Math.Min(thisValue.Length, 6));
							string fieldValue = string.Empty;

							switch (tableName)
							{
                                case "actrec":
									fieldValue = MiddleMan.GetField(connection, tableName, fieldName, MBString.Str_Num_Val(((ListViewItem)item).SubItems[15].Text).ToString(), "recnum");
									break;
								
                                case "reccln":
									fieldValue = MiddleMan.GetField(connection, tableName, fieldName, MBString.Str_Num_Val(((ListViewItem)item).SubItems[16].Text).ToString(), "recnum");
									break;                                  
							}

							thisValue = thisValue.Replace("<<" + tableName + "." + fieldName + ">>", fieldValue);
						}
						if (thisValue == previousThisValue)
						{
							break;
						}
					}
				}
			}

			itemAsListViewItem.SubItems[9].Text = thisValue;
			if (!string.IsNullOrEmpty(defaultAttachementFileName))
			{
				itemAsListViewItem.SubItems[(int)SubItems.DefaultFileName].Text = defaultAttachementFileName;
			}
		}
	}

		/// <summary>
		/// The slot of the sender in Btn_Cmd picks the action. The global query is reset first, so
		/// a filter from a previous run is not carried over.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalValues.RptSql = OriginalQuery;

			string whereClause = string.Empty;
			string queryFields = string.Empty;
			string queryTables = string.Empty;
			string orderBy = string.Empty; 

			// Close needs no query parts, so only the other buttons split the original query into
			// fields, tables, filter and order.
			if (Array.IndexOf(Btn_Cmd, eventSender) != 1)
			{
				JobSecurity.GetSQLParts(GlobalValues.RptSql, out queryFields, out queryTables, out whereClause, out orderBy);
			}

			switch (Array.IndexOf(Btn_Cmd, eventSender))
			{
				case 1:
					ReceivableReports.FinPrd = -1;
					Close();
					break;

				case 2:
					{
						if (IsInvalidEmailSettings())
						{
							return;
						}

						// Email only requires every checked row to have an Email To. The mixed
						// modes pass false, so rows without one are left for printing.
						if (MissingEmailRequiredFields(true))
						{
							return;
						}

						// Email Only
						EmailDocuments();
						// Runs after emailing because the report calls receive
						// excludeFinanceCharge by ref and can add records to it.
						MoveFinanceChargeToAmountDue();
					}
					break;

				case 3:
					{
						if (IsInvalidEmailSettings())
						{
							return;
						}

						if (MissingEmailRequiredFields(false))
						{
							return;
						}

						// Email and Print
						EmailDocuments();
						//Finance Charge needs to be moved to amount due prior to printing again
						MoveFinanceChargeToAmountDue();
						// Passing emailAndPrintAll as true prints every checked row. If
						// attachments are enabled, the attachment pass then covers only the rows
						// with no Email To.
						DoPrintingProcess(true, false, whereClause, queryFields, queryTables, orderBy);
					}
					break;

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

						//Email and Print Non-Email Only
						EmailDocuments();
						//Finance Charge needs to be moved to amount due prior to printing again
						MoveFinanceChargeToAmountDue();
						// Passing printNonEmailOnly as true limits printing to checked rows
						// without an Email To.
						DoPrintingProcess(false, true, whereClause, queryFields, queryTables, orderBy);
					}
					break;

				case 5:
					// Print Only
					DoPrintingProcess(false, false, whereClause, queryFields, queryTables, orderBy);
					break;
			}
		}

		/// <summary>
		/// Sends one statement for each checked row that has an Email To. Controls are disabled for
		/// the run and re-enabled at the end, or earlier when the PDF export printer is missing.
		/// </summary>
		private void EmailDocuments()
		{
			EnableControls(false);

			SelectedEmailStatements.Clear();

			foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
			{
				if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
				{
					SelectedEmailStatement thisStatement = new SelectedEmailStatement();
					thisStatement.Name = item.Text;

					if (thisStatement.Name.Length == 0)
					{
						// statements use the client name
						thisStatement.Name = item.SubItems[(int)SubItems.ClientName].Text; 
					}
					
					thisStatement.Job = MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text);
					thisStatement.Client = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text);
					thisStatement.EmailTo = item.SubItems[(int)SubItems.EmailTo].Text;
					thisStatement.EmailCC = item.SubItems[(int)SubItems.EmailCC].Text;
					thisStatement.EmailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;
					thisStatement.EmailSubject = item.SubItems[(int)SubItems.EmailSubject].Text;
					thisStatement.EmailMessage = item.SubItems[(int)SubItems.EmailMessage].Text;

					if (chk_SendCopy.Checked)
					{
						// With the BCC copy option checked, the from address is appended: an
						// existing BCC gets it after "; ", and an empty one gets it alone.
						if (thisStatement.EmailBCC.Length > 0)
						{
							thisStatement.EmailBCC += "; " + txtEmailAddress.Text;
						}
						else
						{
							thisStatement.EmailBCC += txtEmailAddress.Text;
						}
					}

					// The attachment name comes from subitem 9, the resolved ReportAttachmentName.
					thisStatement.ReportName = item.SubItems[9].Text;
					SelectedEmailStatements.Add(thisStatement);
				}
			}

			//Add for Email
			statementSettings.SendReadReceipt = chk_Receipt.Checked;
			// Parent and owner tables are cleared here and set for each statement in the loop
			// below.
			statementSettings.ParentTable = string.Empty;
			statementSettings.OwnerTable = string.Empty;

			statementSettings.SaveReportAsAttachment = chk_SaveAsAttachment.Checked;

			// The last checked slot wins; since these are radio buttons, only one is checked.
			for (int i = 1; i <= 3; i++)
			{
				if (optPriority[i].Checked)
				{
					statementSettings.EmailPriority = i;
				}
			}

			string originalQuery = GlobalValues.RptSql;
			
			// Emailing renders through the PDF export printer. Without that printer the run stops
			// before any statement is sent.
			if (PrinterSetup.IsPDFPrinterAvailable())
			{
				PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
				PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
			}
			else
			{
				MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
				EnableControls(true);
				return;
			}			

			// Statements are sent sorted: Report21 by job, Report23 by client then job, Report22
			// and Report24 by client. Any other value keeps the order of the checked rows.
			switch (statementReport)
			{
				case StatementReport.Report21:
					SelectedEmailStatements = SelectedEmailStatements.OrderBy(x => x.Job).ToList();
					break;
					
				case StatementReport.Report23:
					SelectedEmailStatements = SelectedEmailStatements.OrderBy(x => x.Client).ThenBy(y => y.Job).ToList();
					break;

				case StatementReport.Report22:
				case StatementReport.Report24:
					SelectedEmailStatements = SelectedEmailStatements.OrderBy(x => x.Client).ToList();
					break;
			}				

			foreach (SelectedEmailStatement statementData in SelectedEmailStatements)
			{
				// Each statement starts from a reset report file and the untouched query, so every
				// report call begins from the same state.
				ReportUtilities.ResetReportFile();
				
				GlobalValues.RptSql = originalQuery;

				statementSettings.ParentTable = "reccln";
				statementSettings.OwnerTable = "reccln";

				// Report21 works on jobs, so it passes the job record and uses actrec as parent
				// and owner. The other reports pass the client record and keep reccln.
				switch (statementReport)
				{
					case StatementReport.Report21:
						statementSettings.ParentTable = "actrec";
						statementSettings.OwnerTable = "actrec";
						ReceivableReports.Rpt03040021(ReportDocumentLines, PostFinanceCharge, statementData.Job, SelectedEmailStatements, new List<StatementData>(), ref excludeFinanceCharge, statementSettings);
						break;
					case StatementReport.Report22:
						ReceivableReports.Rpt03040022(ReportDocumentLines, PostFinanceCharge, statementData.Client, SelectedEmailStatements, new List<StatementData>(), ref excludeFinanceCharge, statementSettings);
						break;
					case StatementReport.Report23:
						ReceivableReports.Rpt03040023(ReportDocumentLines, PostFinanceCharge, statementData.Client, SelectedEmailStatements, new List<StatementData>(), ref excludeFinanceCharge, statementSettings);
						break;
					case StatementReport.Report24:
						ReceivableReports.Rpt03040024(ReportDocumentLines, PostFinanceCharge, statementData.Client, SelectedEmailStatements, new List<StatementData>(), ref excludeFinanceCharge, statementSettings);
						break;
				}

				// A red stop light ends the run. Statements not yet reached are not sent, and
				// their rows are not updated.
				if (PrintingStopLight.IsRed)
				{
					break;
				}

				// The first row whose job record (Report21) or client record (other reports)
				// matches gets the statement date, emailed date, sent-to and sent-from. Later rows
				// with the same record keep their old values.
				for (int index = 0; index < lstEmailRecipients.Items.Count; index++)
				{
					if (statementReport == StatementReport.Report21)
					{
						if (MBString.Str_Num_Val(lstEmailRecipients.Items[index].SubItems[15].Text) == statementData.Job)
						{
                            lstEmailRecipients.Items[index].SubItems[10].Text = ReceivableReports.StmDte;
                            lstEmailRecipients.Items[index].SubItems[12].Text = MBDate.CurDte();
                            lstEmailRecipients.Items[index].SubItems[14].Text = statementData.EmailTo;
                            lstEmailRecipients.Items[index].SubItems[13].Text = txtEmailAddress.Text;
							break;
						}
					}
					else
					{
						if (MBString.Str_Num_Val(lstEmailRecipients.Items[index].SubItems[16].Text) == statementData.Client)
						{
                            lstEmailRecipients.Items[index].SubItems[10].Text = ReceivableReports.StmDte;
                            lstEmailRecipients.Items[index].SubItems[12].Text = MBDate.CurDte();
                            lstEmailRecipients.Items[index].SubItems[14].Text = statementData.EmailTo;
                            lstEmailRecipients.Items[index].SubItems[13].Text = txtEmailAddress.Text;
							break;
						}
					}
				}
			}
			EnableControls(true);			
		}

		/// <summary>
		/// Prints the checked rows in one report run, writes a print entry for each record and
		/// folds finance charges into the amounts. When saving as an attachment is checked, it also
		/// stores one PDF for each qualifying row.
		/// </summary>
		private void DoPrintingProcess(bool emailAndPrintAll, bool printNonEmailOnly, string whereClause, string queryFields, string queryTables, string orderBy)
		{
			ReportUtilities.ResetReportFile();
			GlobalValues.RptSql = OriginalQuery;
			// The email output flags are cleared so the report goes to the printer chosen in the
			// combo.
			reportIntializer._isEmailOrFax = false;
			GlobalValues.IsEmailOutput = false;
			EnableControls(false);
			PrinterSetup.SetPrinter(this.PrinterList.Text);
			List<decimal> selectedRecords = new List<decimal>();
			// Statements default to client records in reccln, with entries in clndoc. Report21
			// switches to job records in actrec and jobdoc.
			string controlFile = "reccln";
			string controlFile2 = "clndoc";
			
			foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
			{
				// The test reduces to this: all checked rows print, except that with
				// printNonEmailOnly only rows with an empty Email To print.
				if (!printNonEmailOnly || (printNonEmailOnly && item.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
				{
					if (statementReport == StatementReport.Report21)
					{
						selectedRecords.Add(MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text));
						controlFile = "actrec";
						controlFile2 = "jobdoc";
					}
					else
					{
						selectedRecords.Add(MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text));
					}
				}
			}

			// The selected records are OR-ed inside one parenthesised group and AND-ed onto the
			// original filter. For example, records 5 and 9 with filter "x=1" give "x=1 And
			// (reccln.recnum = 5 Or reccln.recnum = 9)". If no rows qualify,
			// nothing is printed.
			if (selectedRecords.Count == 0)
			{
				GlobalValues.RptSql = OriginalQuery;
				EnableControls(true);
				return;
			}

			// A null filter is treated as empty, so the record group stands alone.
			string newWhereClause = whereClause ?? string.Empty;
			
			if (newWhereClause.Length > 0)
			{
				newWhereClause += " And (" + controlFile + ".recnum = ";
			}
			else
			{
				newWhereClause = " (" + controlFile + ".recnum = ";
			}
			
			string whereOperator = string.Empty;

			// The separator is empty before the first record only, so no leading Or appears.
			foreach (decimal statementRecord in selectedRecords)
			{
				newWhereClause += whereOperator + statementRecord.ToString();				
				whereOperator = " Or " + controlFile + ".recnum = ";
			}
			
			newWhereClause += ")";

			//This is where the real printing happens.
			GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
			GlobalValues.RptSql += " Where " + newWhereClause;

			if (orderBy.Length > 0)
			{
				GlobalValues.RptSql += " Order By " + orderBy;
			}

			var initializer = new ReportInitializer();
			GlobalValues.strUserID = GlobalConstants.CurUsr;
			GlobalValues.IsEmailOutput = false;
			// These globals tell the report code that this is a statement run and whether to post
			// the finance charge. They are cleared at the end of the method.
			GlobalConstants.IsStatementDocumentPreview = true;
			GlobalConstants.IsStatementPostFinanceCharge = PostFinanceCharge;

			// Record 0 and empty lists run the report once over the whole filtered query, rather
			// than once for a single statement.
			switch (statementReport)
			{
				case StatementReport.Report21:
					ReceivableReports.Rpt03040021(ReportDocumentLines, PostFinanceCharge, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
					break;
				
				case StatementReport.Report22:
					ReceivableReports.Rpt03040022(ReportDocumentLines, PostFinanceCharge, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
					break;
				
				case StatementReport.Report23:
					ReceivableReports.Rpt03040023(ReportDocumentLines, PostFinanceCharge, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
					break;
				
				case StatementReport.Report24:
					ReceivableReports.Rpt03040024(ReportDocumentLines, PostFinanceCharge, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
					break;
			}

			initializer.OutputReport(null, null, GlobalValues.RptFnm);
			
			// Print entries are written only when the run was not stopped.
			if (PrintingStopLight.IsRed == false)
			{
				// update documents with records
				foreach (decimal statementRecord in selectedRecords)
				{
					bool isSecessful = true;

					//mark that the statement record has been printed
					try
					{
						// Each record gets its own connection and transaction, so a failure is
						// logged and skips only that record's row update.
						using (Connection printConnection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							// The parent's _idnum is read first and written as the child's _idref.
							// This links the new clndoc or jobdoc entry to its statement record.
							string statementIdNum = MiddleMan.GetField(printConnection, controlFile, "_idnum", statementRecord.ToString(), "recnum");

							using (Transaction thisTransaction = printConnection.BeginTransaction())
							{
								List<RecordDataInfo> recordData = new List<RecordDataInfo>();
								recordData.Add(new RecordDataInfo("_idref", statementIdNum));
								recordData.Add(new RecordDataInfo("recnum", statementRecord.ToString()));
								recordData.Add(new RecordDataInfo("stmdte", ReceivableReports.StmDte));
								// The doctyp and method values, the statement date and today's
								// date are written as given.
								recordData.Add(new RecordDataInfo("doctyp", "2"));
								recordData.Add(new RecordDataInfo("method", "2"));
								recordData.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
								
								MiddleMan.AddNewChildRecord(thisTransaction, controlFile2, recordData);
								thisTransaction.Commit();
							}
						}
					}
					catch (Exception e)
					{
						isSecessful = false;
						Sage.Diagnostics.Log.Exception(e, "", "");
					}
					
					if (isSecessful)
					{
						// As in EmailDocuments, only the first matching row is updated, here with
						// the statement date and the printed date.
						for (int index = 0; index < lstEmailRecipients.Items.Count; index++)
						{
							if (statementReport == StatementReport.Report21)
							{
								if (MBString.Str_Num_Val(lstEmailRecipients.Items[index].SubItems[15].Text) == statementRecord)
								{
                                    lstEmailRecipients.Items[index].SubItems[10].Text = ReceivableReports.StmDte;
                                    lstEmailRecipients.Items[index].SubItems[11].Text = MBDate.CurDte();
									break;
								}
							}
							else
							{
								if (MBString.Str_Num_Val(lstEmailRecipients.Items[index].SubItems[16].Text) == statementRecord)
								{
                                    lstEmailRecipients.Items[index].SubItems[10].Text = ReceivableReports.StmDte;
                                    lstEmailRecipients.Items[index].SubItems[11].Text = MBDate.CurDte();
									break;
								}
							}
						}
					}
				}

				//Finance Charge needs to be moved to amount due after printing
				MoveFinanceChargeToAmountDue();

				// The attachment pass runs the report again, once per row, through the PDF export
				// printer and files each result.
				if (chk_SaveAsAttachment.Checked)
				{
					// restore the global query
					GlobalValues.RptSql = OriginalQuery;

					if (PrinterSetup.IsPDFPrinterAvailable())
					{
						PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
						reportIntializer._isEmailOrFax = true;
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
						EnableControls(true);
						return;
					}

					SelectedEmailStatements.Clear();

					foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
					{
						// When emailAndPrintAll is true, only rows without an Email To are saved
						// here; otherwise every checked row is saved.
						if (!emailAndPrintAll || (emailAndPrintAll && item.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
						{
							SelectedEmailStatement thisStatement = new SelectedEmailStatement();
							thisStatement.Name = item.Text;
							thisStatement.Job = MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text);
							thisStatement.Client = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text);
							thisStatement.ReportName = item.SubItems[9].Text;
							SelectedEmailStatements.Add(thisStatement);
						}
					}

					foreach (SelectedEmailStatement statementData in SelectedEmailStatements)
					{
						ReportUtilities.ResetReportFile();
						// Each row gets the original filter ANDed with its own record. For client
						// 12 and the filter "x=1", the result is "x=1 And reccln.recnum = 12".
						newWhereClause = whereClause ?? string.Empty;
						
						if (newWhereClause.Length > 0)
						{
							newWhereClause += " And ";
						}

						decimal referenceRecord = 0;
					
						switch (statementReport)
						{
							case StatementReport.Report21:
								newWhereClause += "actrec.recnum = " + statementData.Job.ToString();
								referenceRecord = statementData.Job;
								break;
						
							case StatementReport.Report22:
							case StatementReport.Report23:
							case StatementReport.Report24:
								newWhereClause += "reccln.recnum = " + statementData.Client.ToString();
								referenceRecord = statementData.Client;
								break;
						}
					
						GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
						GlobalValues.RptSql += " Where " + newWhereClause;
						if (orderBy.Length > 0)
						{
							GlobalValues.RptSql += " Order By " + orderBy;
						}

						// This local list hides the field. Each attachment run therefore starts
						// with no excluded records and posting off, and the form's finance charge
						// state is left untouched.
						List<decimal> excludeFinanceCharge = new List<decimal>();

						string OwnerTable = "reccln";
						string ParentTable = "reccln";
						switch (statementReport)
						{
							case StatementReport.Report21:
								ParentTable = "actrec";
								OwnerTable = "actrec";
								ReceivableReports.Rpt03040021(ReportDocumentLines, false, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
								break;
						
							case StatementReport.Report22:
								ReceivableReports.Rpt03040022(ReportDocumentLines, false, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
								break;
						
							case StatementReport.Report23:
								ReceivableReports.Rpt03040023(ReportDocumentLines, false, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
								break;
						
							case StatementReport.Report24:
								ReceivableReports.Rpt03040024(ReportDocumentLines, false, 0, new List<SelectedEmailStatement>(), new List<StatementData>(), ref excludeFinanceCharge);
								break;													
						}

						SaveReportAsAttachement(statementData, referenceRecord, OwnerTable, ParentTable);
					}                    
				}
			}
			
			// The flags and the global query are restored whether or not the run was stopped.
			PrintingStopLight.IsRed = false;
			GlobalConstants.IsStatementDocumentPreview = false;
			GlobalConstants.IsStatementPostFinanceCharge = false;
			
			// restore the global query
			GlobalValues.RptSql = OriginalQuery;
			EnableControls(true);
		}

		/// <summary>
		/// Returns true when the user's settings for the current EmailMethod come back as
		/// InvalidSettings. Before returning, it shows a message and opens the email settings. Any
		/// other result counts as valid here.
		/// </summary>
		private bool IsInvalidEmailSettings()
		{
			string messageString = string.Empty;

			IsValidResult resultCode;
			using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// check for valid values for email
				resultCode = EmailHandler.IsValidEmailMethod(connect, GlobalConstants.CurUsr, EmailMethod);
			}

			if (resultCode == IsValidResult.InvalidSettings)
			{
				messageString = "Your email settings are either missing or are not valid.";
			}

			if (messageString.Length > 0)
			{
				MBMessageBox.mbMsgBox("Unable to send email. " + messageString);
				cmd_ChangeEmail.PerformClick();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks the checked rows in list order and stops at the first one that is missing
		/// something, naming that row in a message. Email To is required only in email-only mode.
		/// Subject and attachment name are required for every row that is going to be emailed.
		/// </summary>
		private bool MissingEmailRequiredFields(bool isEmailOnly)
		{
			bool missingEmailTo;
			bool missingSubject;
			bool missingReportFileName;

			foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
			{
				missingEmailTo = false;
				missingSubject = false;
				missingReportFileName = false;
				bool checkingForMissingInfo = false;

				if (isEmailOnly)
				{
					checkingForMissingInfo = true;
					// info is only required if this is an email
					if (item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
					{
						missingEmailTo = true;
					}
				}
				else
				{
					if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
					{
						checkingForMissingInfo = true;
					}
				}

				if (checkingForMissingInfo)
				{
					if (item.SubItems[(int)SubItems.EmailSubject].Text.Length == 0)
					{
						missingSubject = true;
					}

					if (item.SubItems[(int)SubItems.ReportAttachmentName].Text.Length == 0)
					{
						missingReportFileName = true;
					}
				}
				
				if (missingEmailTo || missingSubject || missingReportFileName)
				{
					string missingLine = string.Empty;
					string ending = string.Empty;

					if (missingEmailTo)
					{
						missingLine = " Email To";
						ending = "and";						
					}

					if (missingSubject)
					{
						if (missingEmailTo && missingReportFileName)
						{
							ending = ",";
						}
						missingLine += ending +" Email Subject";
						ending = "and";
					}

					if (missingReportFileName)
					{
						missingLine += ending +" Report Attachement Name";
					}

					MBMessageBox.mbMsgBox("Unable to email to " + item.Text + ". Missing required" + missingLine + ".");
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Runs only when posting. For each checked row with a non-zero finance charge whose record
		/// is in excludeFinanceCharge, the charge is added to the amount and the charge column is
		/// blanked. For example, an amount of 100.00 and a charge of 1.50 become an amount of
		/// 101.50 and an empty charge.
		/// </summary>
		private void MoveFinanceChargeToAmountDue()
		{
			if (PostFinanceCharge)
			{
				foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
				{
					decimal financeCharge = MBString.Str_Num_Val(item.SubItems[3].Text);

					if (financeCharge != 0)
					{
						bool checkFinanceCharge = false;
						if(statementReport == StatementReport.Report21)
						{
							checkFinanceCharge = excludeFinanceCharge.Contains(MBString.Str_Num_Val(item.SubItems[15].Text));
						}
						else
						{
							checkFinanceCharge = excludeFinanceCharge.Contains(MBString.Str_Num_Val(item.SubItems[16].Text));
						}
						
						if (checkFinanceCharge)
						{
							decimal amountDue = MBString.Str_Num_Val(item.SubItems[2].Text);
							item.SubItems[3].Text = string.Empty; //(Finance Charge just added to the Amount Due column)
							item.SubItems[2].Text = (amountDue + financeCharge).Str_Fmt_Num();
						}
					}
				}
			}
		}
        
        /// <summary>
        /// Prints the current report to a temporary PDF named after the row's attachment name. In
        /// one transaction it then adds an atchmt parent for the owner record, copies the PDF into
        /// the target folder as read-only, and adds an attdtl child pointing at the copy. The
        /// temporary file is removed afterwards.
        /// </summary>
        private bool SaveReportAsAttachement(SelectedEmailStatement statementData, decimal referenceRecord, string OwnerTable, string ParentTable)
		{
			bool reportSaved = false;

			// The page handler prints all pages of the report the caller prepared. The page
			// counter is reset to 0 before printing.
			System.Drawing.Printing.PrintDocument pd = PrinterSetup.GetDocument();

			pd.PrintController = new System.Drawing.Printing.StandardPrintController();
			pd.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
			pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);

			GlobalValues.IsPrinterOutput = true;
			GlobalValues.RptPgn = 0;
			
			string tempFilePath = string.Empty;
			
			tempFilePath = DocumentEmailer.BuildTempPDFFile(statementData.ReportName);

			// The PDF driver is given the report file name, title and temporary path before Print,
			// so the output lands in that file.
			PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
			PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, tempFilePath);

			pd.Print();

			// save the attached report so it will be available in the attachments pane.
			try
			{
				using (Connection printConnection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					using (Transaction thisTransaction = printConnection.BeginTransaction())
					{
						List<RecordDataInfo> parentData = new List<RecordDataInfo>();
						parentData.Add(new RecordDataInfo("tblnme", OwnerTable));
						parentData.Add(new RecordDataInfo("tblrec", referenceRecord.ToString()));
						parentData.Add(new RecordDataInfo("prntbl", ParentTable));
						parentData.Add(new RecordDataInfo("prnrec", referenceRecord.ToString()));
						
						string parentIdNum = string.Empty;
						decimal atchmtRecNum = MiddleMan.AddNewParentRecord(thisTransaction, "atchmt", parentData, out parentIdNum);

						string dirPath = string.Empty;
						string fileName = string.Empty;

						// The folder name comes from the description of the first field entry
						// whose table is OwnerTable.
						var query = from tableFields in MiddleMan.fieldProps
						            where tableFields.Value.TblNme == OwnerTable
						            select new {tableFields.Value.TblDsc};

						fileName = query.FirstOrDefault().TblDsc;

						string actualPath;
						dirPath = FileIO.BuildTargetPath(Path.GetFileName(tempFilePath), ParentTable, fileName, true, out actualPath);

						File.Copy(tempFilePath, dirPath);
						File.SetAttributes(dirPath, System.IO.FileAttributes.ReadOnly);

						List<RecordDataInfo> attachmentData = new List<RecordDataInfo>();
						attachmentData.Add(new RecordDataInfo("_idref", parentIdNum));
						attachmentData.Add(new RecordDataInfo("recnum", atchmtRecNum.ToString()));
						attachmentData.Add(new RecordDataInfo("target", dirPath));
						attachmentData.Add(new RecordDataInfo("dscrpt", statementData.ReportName));
						attachmentData.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
						attachmentData.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
						MiddleMan.AddNewChildRecord(thisTransaction, "attdtl", attachmentData);
						thisTransaction.Commit();	
					}
				}
			}
			catch (Exception x)
			{
				Sage.Diagnostics.Log.Exception(x, "", "");
			}

			reportSaved = true;
			FileIO.Fil_Kil_Fle(tempFilePath);

			return reportSaved;
		}

		#region Form and Control Events		

		/// <summary>
		/// The title is fitted to the shown width, starting from the caption captured in Load.
		/// </summary>
		private void InvoiceEmailSettings_Shown(object sender, EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		#region CommandButton Event Handlers
		/// <summary>
		/// DlgTxt carries the current method into the settings dialog and carries its choice back
		/// out. A non-empty, different value is saved as the user's method for statement
		/// distribution. The from address and the panel layout are reloaded either way.
		/// </summary>
		private void cmd_ChangeEmail_Click(Object eventSender, EventArgs eventArgs)
		{			
			using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
			{								
				GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(EmailMethod);
				FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);

				if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(EmailMethod))
				{
					EmailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
					// Always set Users email setting (global preference)
					EmailHandler.SetUsersEmailMethod(connect, GlobalConstants.CurUsr, EmailHandler.EmailSource.StatementDistribution, EmailMethod);
				}

				// Cleared so the shared dialog text does not carry over to the next dialog.
				GlobalConstants.DlgTxt = string.Empty;

				Get_Connection_Info(connect);
				ConfigureEmailOptionsPanel();				
			}
		}

		#endregion

		/// <summary>
		/// The options panel is shown for every method except the OutlookEmail value. The frame
		/// height changes only when that visibility flips, and then the three panels are restacked
		/// above the buttons as in Load.
		/// </summary>
		private void ConfigureEmailOptionsPanel()
		{
			if (IsEmailingWithOutlook) return;

			bool isSmtpPanelVisible = pnlOptions.Visible;
			pnlOptions.Visible = (EmailMethod != EmailHandler.EmailMethod.OutlookEmail);

			// resize the frame and labels so the frame will fit the panels
			if (isSmtpPanelVisible)
			{
				// resize frame to show panel with outlook panel 
				if (!pnlOptions.Visible)
				{					
					pnl_EmailOptions.Height = panel2.Height;
				}
			}
			else
			{
				// resize frame to show panel with smtp panel visible
				if (pnlOptions.Visible)
				{					
					pnl_EmailOptions.Height = pnlOptions.Height;
				}
			}

			pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
			pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;			
			pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;			
		}		

		/// <summary>
		/// The method must be read before the address, because the address lookup takes the method.
		/// </summary>
		private void Get_Connection_Info(Connection connection)
		{
			EmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.StatementDistribution);
			txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, EmailMethod);
		}

		/// <summary>
		/// Buttons 2 to 5 follow whether any row is checked. A bad-printer lock then turns buttons
		/// 3 to 5 back off, leaving Email usable.
		/// </summary>
		private void lstEmailRecipients_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			for (int index = 2; index < 6; index++)
			{
				Btn_Cmd[index].Enabled = (lstEmailRecipients.CheckedItems.Count > 0);
			}

			if (isLockedDownForBadPrinter)
			{
				for(int index = 3; index < 6; index++)
				{
					Btn_Cmd[index].Enabled = false;
				}
			}
		}

		/// <summary>
		/// Disables or enables every nested control. On enable, the send buttons are set again from
		/// the checked count, since enabling everything would otherwise turn them on with nothing
		/// checked.
		/// </summary>
		private void EnableControls(bool enable)
		{
			List<Control> theControls = new List<Control>();
			ControlArrays.GetNestedChildControls(this, theControls);

			foreach (Control thisControl in theControls)
			{
				thisControl.Enabled = enable;
			}

			if (enable)
			{
				for (int index = 2; index < 6; index++)
				{
					Btn_Cmd[index].Enabled = (lstEmailRecipients.CheckedItems.Count > 0);
				}
			}
		}

		private void txtMessage_Leave(object sender, EventArgs e)
		{
			string message = string.Empty;

			if (message.Contains("<<") && message.Contains(">>"))
			{
				foreach (string tableName in messageTables)
				{
					while (message.Contains("<<" + tableName))
					{
						string previousMessage = message;
						if (message.Length > message.IndexOf("<<" + tableName) + 15)
						{
							string fieldName = message.Substring(message.IndexOf("<<" + tableName) + 9, Math.Min(message.Length, 6));
							string fieldValue = string.Empty;
							using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
							{
								switch (tableName)
								{
                                    case "actrec":
										fieldValue = MiddleMan.GetField(connect, tableName, fieldName, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									
                                    case "reccln":
										fieldValue = MiddleMan.GetField(connect, tableName, fieldName, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;                                   
								}
							}

							message = message.Replace("<<" + tableName + "." + fieldName + ">>", fieldValue);
						}
						if (message == previousMessage)
						{
							break;
						}
					}
				}				
			}
		}

		/// <summary>
		/// Resolves tokens for the selected row, opening a connection for each lookup; a row must
		/// be selected. Text that lacks either "&lt;&lt;" or "&gt;&gt;" is returned as given.
		/// </summary>
		private string ReplaceFieldInText(string entryText)
		{
			string outputText = entryText;
			if (outputText.Contains("<<") && outputText.Contains(">>"))
			{
				foreach (string tableName in messageTables)
				{
					while (outputText.Contains("<<" + tableName))
					{
						string previousOutputText = outputText;
						if (outputText.Length > outputText.IndexOf("<<" + tableName) + 15)
						{
							string fieldName = outputText.Substring(outputText.IndexOf("<<" + tableName) + 9, Math.Min(outputText.Length, 6));
							string fieldValue = string.Empty;

							using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
							{
								switch (tableName)
								{
                                    case "actrec":
										fieldValue = MiddleMan.GetField(connect, tableName, fieldName, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									
                                    case "reccln":
										fieldValue = MiddleMan.GetField(connect, tableName, fieldName, MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;                                    
								}
							}

							outputText = outputText.Replace("<<" + tableName + "." + fieldName + ">>", fieldValue);
						}
						if (outputText == previousOutputText)
						{
							break;
						}
					}
				}				
			}

			return outputText;
		}

		/// <summary>
		/// Works like ReplaceFieldInText, but for the row at itemIndex, so it works before any row
		/// is selected, as during refresh.
		/// </summary>
		private string ReplaceFieldInItemText(int itemIndex, string entryText)
		{
			string outputText = entryText;
			if (outputText.Contains("<<") && outputText.Contains(">>"))
			{
				foreach (string tableName in messageTables)
				{
					while (outputText.Contains("<<" + tableName))
					{
						string previousOutputText = outputText;
						if (outputText.Length > outputText.IndexOf("<<" + tableName) + 15)
						{
							string fieldName = outputText.Substring(outputText.IndexOf("<<" + tableName) + 9, Math.Min(outputText.Length, 6));
							string fieldValue = string.Empty;

							using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
							{
								switch (tableName)
								{
                                    case "actrec":
										fieldValue = MiddleMan.GetField(connect, tableName, fieldName, MBString.Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text).ToString(), "recnum");
										break;
									
                                    case "reccln":
										fieldValue = MiddleMan.GetField(connect, tableName, fieldName, MBString.Str_Num_Val(lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ClientRecord].Text).ToString(), "recnum");
										break;                                   
								}
							}

							outputText = outputText.Replace("<<" + tableName + "." + fieldName + ">>", fieldValue);
						}
						if (outputText == previousOutputText)
						{
							break;
						}
					}
				}
			}

			return outputText;
		}

		/// <summary>
		/// A hit on a row selects it if it is not already selected. A hit on To, CC or BCC opens
		/// the recipient editor, and a hit on subject, message or attachment name opens the detail
		/// editor.
		/// </summary>
		private void lstEmailRecipients_MouseUp(object sender, MouseEventArgs e)
		{
			Point cursorLocation = lstEmailRecipients.PointToClient(Cursor.Position);
			ListViewHitTestInfo hit = lstEmailRecipients.HitTest(cursorLocation);
			if (hit.Item != null)
			{
				// IndexOf gives the clicked subitem's column position, which matches the SubItems
				// values.
				int index = hit.Item.SubItems.IndexOf(hit.SubItem);
				if (index > -1)
				{
					if (lstEmailRecipients.SelectedItems == null || lstEmailRecipients.SelectedItems.Count == 0 || hit.Item.Index != lstEmailRecipients.SelectedItems[0].Index)
					{
						lstEmailRecipients.Items[hit.Item.Index].Selected = true;
					}

					switch (index)
					{
                        case (int)SubItems.EmailTo:
                        case (int)SubItems.EmailCC:
                        case (int)SubItems.EmailBCC:
                            EditRecipients();
                            return;

                        case (int)SubItems.EmailSubject:
                        case (int)SubItems.EmailMessage:
                        case (int)SubItems.ReportAttachmentName:
                            EditDetails();
                            return;
					}
				}
			}
		}

		private void EmailClientDocumentBulk_FormClosed(Object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Amount and finance charge sort as numbers, and the three date columns sort as dates.
		/// Clicking the current sort column flips the order; clicking any other column sorts it
		/// ascending.
		/// </summary>
		private void lstEmailRecipients_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == (int)SubItems.LastStatementDate || e.Column == (int)SubItems.LastEmailedDate || e.Column == (int)SubItems.LastPrintedDate)
			{
				listViewColumnSorter.IsDateColumn = true;
			}
			else if (e.Column == (int)SubItems.Amount || e.Column == (int)SubItems.FinanceCharge)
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

		/// <summary>
		/// Edits To, CC and BCC of the selected row in a dialog; a row must be selected. The values
		/// are written back only on OK.
		/// </summary>
		private void EditRecipients()
		{
			using (EmailClientDocumentRecipients recipientForm = new EmailClientDocumentRecipients())
			{
				recipientForm.EmailTo = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text;
				recipientForm.EmailCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text;
				recipientForm.EmailBCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text;
				recipientForm.OwnerTableName = string.Empty;
				recipientForm.ClientRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text);
				recipientForm.JobRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);

				recipientForm.ShowDialog(this);

				if (recipientForm.DialogResult == DialogResult.OK)
				{
					lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text = recipientForm.EmailTo;
					lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text = recipientForm.EmailCC;
					lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text = recipientForm.EmailBCC;
				}
			}
		}

		/// <summary>
		/// Edits the templates of the selected row. The dialog receives the untouched templates
		/// from subitems 18 to 20, not the resolved text. On OK with UpdateAll, every row gets the
		/// new templates; otherwise only this row stores them together with their resolved text.
		/// </summary>
		private void EditDetails()
		{
			using (EmailClientDocumentSettings emailSettingsForm = new EmailClientDocumentSettings())
			{
				emailSettingsForm.DefaultSubject = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text;
				emailSettingsForm.DefaultMessage = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text;
				emailSettingsForm.DefaultReportFileAttachement = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text;
				
				// The owner table follows the report: actrec for job statements, reccln otherwise.
				if (statementReport == StatementReport.Report21)
				{
					emailSettingsForm.OwnerTableName = "actrec";
				}
				else
				{
					emailSettingsForm.OwnerTableName = "reccln";
				}
				
				emailSettingsForm.ClientRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text);
				emailSettingsForm.JobRecord = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text);
				emailSettingsForm.IsStatement = true;

				emailSettingsForm.ShowDialog(this);

				if (emailSettingsForm.DialogResult == DialogResult.OK)
				{
					using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
					{
						if (emailSettingsForm.UpdateAll)
						{
							UpdateAllSubjects(connect, emailSettingsForm.DefaultSubject);
							UpdateAllMessages(connect, emailSettingsForm.DefaultMessage);
							UpdateAllFileNames(connect, emailSettingsForm.DefaultReportFileAttachement);
						}
						else
						{
							string tempValue = ReplaceFieldInText(emailSettingsForm.DefaultReportFileAttachement);
							lstEmailRecipients.SelectedItems[0].SubItems[9].Text = tempValue;
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text = emailSettingsForm.DefaultReportFileAttachement;
						
							tempValue = ReplaceFieldInText(emailSettingsForm.DefaultSubject);
							lstEmailRecipients.SelectedItems[0].SubItems[7].Text = tempValue;
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text = emailSettingsForm.DefaultSubject;

							tempValue = ReplaceFieldInText(emailSettingsForm.DefaultMessage);
							lstEmailRecipients.SelectedItems[0].SubItems[8].Text = tempValue;
							lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text = emailSettingsForm.DefaultMessage;
						}
					}
				}
			}
		}

		#region Control Menu Click Handlers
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
			Close();
		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{			
			using (HelpManager manager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				manager.ShowHelp(this.HelpContextID);
			}			
		}
		#endregion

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

		private void btnSelectAllEmail_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in lstEmailRecipients.Items)
			{
				item.Checked = true;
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
		/// Previews the selected row's statement on its own. When finance charges are being posted
		/// and the row has one, the user may include it. If they do, the charge is folded into the
		/// amount afterwards and the record is added to excludeFinanceCharge.
		/// </summary>
		private void btnPreview_Click(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedItems.Count > 0)
			{
				string queryFields = string.Empty;
				string queryTables = string.Empty;
				string queryString = string.Empty;
				string orderBy = string.Empty;

				GlobalConstants.IsStatementPostFinanceCharge = false;

				if (PostFinanceCharge && MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[3].Text) > 0)
				{
					var response = MBMessageBox.mbMsgBox("The statement preview on this screen does not include a finance charge.\r\n\r\n Do you want to post the finance charge to include it in the preview?", MessageBoxButtons.YesNo);
					if (response == DialogResult.Yes)
					{
						GlobalConstants.IsStatementPostFinanceCharge = PostFinanceCharge;
					}
				}

				// Built from OriginalQuery, so earlier runs cannot affect the preview filter.
				JobSecurity.GetSQLParts(OriginalQuery, out queryFields, out queryTables, out queryString, out orderBy);

				ReportUtilities.ResetReportFile();

				string newWhereClause = queryString;

				// The record filter is ANDed on. For client 12 with no existing filter, the clause
				// becomes " reccln.recnum = 12".
				if (newWhereClause.Length > 0)
				{
					newWhereClause += " And";
				}

				switch (statementReport)
				{
					case StatementReport.Report21:
						newWhereClause += " actrec.recnum = " + MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[15].Text).ToString();
						break;

					case StatementReport.Report22:
					case StatementReport.Report23:
					case StatementReport.Report24:
						newWhereClause += " reccln.recnum = " + MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[16].Text).ToString();
						break;
				}

				GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
				GlobalValues.RptSql += " Where " + newWhereClause;

				if (orderBy.Length > 0)
				{
					GlobalValues.RptSql += " Order By " + orderBy;
				}

				EnableControls(false);

				var initializer = new ReportInitializer();
				GlobalValues.strUserID = GlobalConstants.CurUsr;
				DrillDown.Controller myDrillDownController = null;
				myDrillDownController = new DrillDown.Controller(DatabaseConnection.singleton.Database);
				myDrillDownController.Init(GateKeeper.GetProductEdition() == ProductEdition.Enhanced);

				GlobalValues.IsEmailOutput = false;
				GlobalConstants.IsStatementDocumentPreview = true;

				using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Uses the report data held by reportIntializer, which SetupSelectedPrinter
					// rewrites whenever the printer changes.
					initializer.Init_Report(connect, reportIntializer.DocumentSettingForEmail.ReportData, myDrillDownController, new ReportPreviewer(), false, true);
				}

				if (GlobalConstants.IsStatementPostFinanceCharge)
				{
					// remove the finance charge
					decimal financeCharge = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[3].Text);
					decimal amountDue = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[2].Text);
					lstEmailRecipients.SelectedItems[0].SubItems[3].Text = string.Empty; //(Finance Charge just added to the Amount Due column)
					lstEmailRecipients.SelectedItems[0].SubItems[2].Text = (amountDue + financeCharge).Str_Fmt_Num();
					if (statementReport == StatementReport.Report21)
					{
						excludeFinanceCharge.Add(MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int) SubItems.JobRecord].Text));
					}
					else
					{
						excludeFinanceCharge.Add(MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text));
					}
				}
				
				PrintingStopLight.IsRed = false;
				EnableControls(true);
				// Email output is left on after the preview.
				GlobalValues.IsEmailOutput = true;
				GlobalConstants.IsStatementDocumentPreview = false;
				GlobalValues.RptSql = OriginalQuery;
			}			
		}

		/// <summary>
		/// Blanks the selected row's charge and marks the row cancelled with "1". It records the
		/// job record (Report21) or client record in excludeFinanceCharge, at most once. Refresh
		/// reads the mark so the cancellation survives a reload.
		/// </summary>
		private void btnCancelFinanceCharge_Click(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedItems.Count > 0)
			{
				//remove the finance charge from the list
				lstEmailRecipients.SelectedItems[0].SubItems[3].Text = string.Empty;
				lstEmailRecipients.SelectedItems[0].SubItems[(int) SubItems.FinanceChargeCancelled].Text = "1";
				if (statementReport == StatementReport.Report21)
				{
					decimal recordNum = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int) SubItems.JobRecord].Text);
					if (!excludeFinanceCharge.Contains(recordNum))
					{
						excludeFinanceCharge.Add(recordNum);
					}
				}
				else
				{
					decimal recordNum = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int) SubItems.ClientRecord].Text);
					if (!excludeFinanceCharge.Contains(recordNum))
					{
						excludeFinanceCharge.Add(recordNum);
					}
				}
			}
		}

		/// <summary>
		/// The buttons follow the selected row: cancel needs a positive charge, and each drill-down
		/// needs a positive record number.
		/// </summary>
		private void lstEmailRecipients_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedIndices.Count > 0)
			{
				if (btnCancelFinanceCharge.Visible)
				{
					btnCancelFinanceCharge.Enabled = (MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int) SubItems.FinanceCharge].Text) > 0);
				}

				cmdJobDrillDown.Enabled = (MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text) > 0);
				cmdClientDrillDown.Enabled = (MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int) SubItems.ClientRecord].Text) > 0);
			}
		}

		/// <summary>
		/// The record number is passed to the table form through the global DlgDrl.
		/// </summary>
		private void cmdJobDrillDown_Click(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedItems.Count > 0)
			{
				GlobalConstants.DlgDrl = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text).ToString();
				FormManager.Frm_Shw_Tbl("actrec");
			}
		}

		private void cmdClientDrillDown_Click(object sender, EventArgs e)
		{
			if (lstEmailRecipients.SelectedItems.Count > 0)
			{
				GlobalConstants.DlgDrl = MBString.Str_Num_Val(lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text).ToString();
				FormManager.Frm_Shw_Tbl("reccln");
			}
		}

		/// <summary>
		/// Reloads the statement data while keeping the user's work. Each row's check, recipients,
		/// templates and cancel mark are captured first and put back on rows with the same client
		/// and job records.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			//First store the current actions
			List<(bool, decimal, decimal, bool, string, string, string, string, string, string, string, string, string, string)> currentItems = new List<(bool, decimal, decimal, bool, string, string, string, string, string, string, string, string, string, string)>();
			// Tuple order is checked, client, job, cancelled, To, CC and BCC, then in Rest:
			// subject, message, attachment name, email default, default subject, default message
			// and default file name.
			foreach (ListViewItem item in lstEmailRecipients.Items)
			{				
				currentItems.Add(GetExistingItem(item));				
			}

			lstEmailRecipients.Items.Clear();
			AvailableEmailStatements.Clear();

			using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
			{
				List<StatementDocumentData> refreshedStatementData = reportIntializer.GetEmailStatementDocumentData(connect, statementReport);

				// When nothing comes back, the list stays empty.
				if (refreshedStatementData != null && refreshedStatementData.Count > 0)
				{
					bool hasJobs = false;
					AvailableStatementData = refreshedStatementData;				

					foreach (StatementDocumentData availableEmailStatement in AvailableStatementData)
					{
						ListViewItem newLine = new ListViewItem();
						newLine.Text = availableEmailStatement.JobName;

						if (availableEmailStatement.JobName.Length > 0)
						{
							hasJobs = true;
						}

						newLine.SubItems.Add(availableEmailStatement.ClientName);
						newLine.SubItems.Add(availableEmailStatement.AmountDue.Str_Fmt_Num());
						newLine.SubItems.Add(availableEmailStatement.FinanceCharge.Str_Fmt_Num());
						newLine.SubItems.Add(availableEmailStatement.Email);
						newLine.SubItems.Add("");
						newLine.SubItems.Add("");
						newLine.SubItems.Add(thisDefaultSubject);
						newLine.SubItems.Add(thisDefaultMessage);
						newLine.SubItems.Add(thisDefaultReportName);
						newLine.SubItems.Add(availableEmailStatement.LastStatementDate);
						newLine.SubItems.Add(availableEmailStatement.PrintDate);
						newLine.SubItems.Add(availableEmailStatement.EmailDate);
						newLine.SubItems.Add(availableEmailStatement.EmailFrom);
						newLine.SubItems.Add(availableEmailStatement.EmailTo);
						newLine.SubItems.Add(availableEmailStatement.JobNumber.ToString());
						newLine.SubItems.Add(availableEmailStatement.ClientNumber.ToString());
						newLine.SubItems.Add(availableEmailStatement.Email);
						newLine.SubItems.Add(thisDefaultSubject);
						newLine.SubItems.Add(thisDefaultMessage);
						newLine.SubItems.Add(thisDefaultReportName);
						newLine.SubItems.Add("");

						lstEmailRecipients.Items.Add(newLine);
						AvailableEmailStatements.Add(availableEmailStatement);
					}

					if (!hasJobs)
					{
						lstEmailRecipients.Columns[0].Width = (int)(30 * GlobalConstants.dpiFactor);
						lstEmailRecipients.Columns[0].Text = string.Empty;
					}
					else
					{
						// Unlike Load, this resets the first column to its titled width when jobs
						// are present.
						lstEmailRecipients.Columns[0].Width = (int)(100 * GlobalConstants.dpiFactor);
						lstEmailRecipients.Columns[0].Text = "Job";
					}

					foreach (ListViewItem item in lstEmailRecipients.Items)
					{
						string source = "clneml";
						decimal key = MBString.Str_Num_Val(item.SubItems[16].Text);
						if (key == 0)
						{
							source = "jobeml";
							key = MBString.Str_Num_Val(item.SubItems[15].Text);
						}
						string retFlds = "sentto,sentcc,sntbcc";
						// Here the last recipients come from one tab-separated field read, which
						// three Str_Nxt_Stx calls split into To, CC and BCC.
						string filterResult = MiddleMan.GetField(connect, source, retFlds, key.ToString(), "recnum");
						if (filterResult.Length > 0)
						{
							item.SubItems[4].Text = MBString.Str_Nxt_Stx(ref filterResult, "\t");
							item.SubItems[5].Text = MBString.Str_Nxt_Stx(ref filterResult, "\t");
							item.SubItems[6].Text = MBString.Str_Nxt_Stx(ref filterResult, "\t");
						}
					}
					lstEmailRecipients.Items[0].Selected = true;										

					UpdateAllSubjects(connect, thisDefaultSubject);
					UpdateAllMessages(connect, thisDefaultMessage);
					UpdateAllFileNames(connect, thisDefaultReportName);

					foreach (ListViewItem item in lstEmailRecipients.Items)
					{
						//See if there's an item in the currentItems
						var existingItemActions = currentItems.Find(x => x.Item2 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text) && x.Item3 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text));
						if (existingItemActions.Item2 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text) && existingItemActions.Item3 == MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text))
						{
							item.Checked = existingItemActions.Item1;

							// A cancelled charge stays cleared after the reload.
							if (existingItemActions.Item4)
							{
								item.SubItems[(int)SubItems.FinanceCharge].Text = string.Empty;
							}

							// An empty saved To does not overwrite the freshly loaded address, but
							// CC and BCC are copied even when they are empty.
							if (existingItemActions.Item5.Length > 0)
							{
								item.SubItems[(int)SubItems.EmailTo].Text = existingItemActions.Item5;
							}

							item.SubItems[(int)SubItems.EmailDefault].Text = existingItemActions.Rest.Item4;
							item.SubItems[(int)SubItems.EmailCC].Text = existingItemActions.Item6;
							item.SubItems[(int)SubItems.EmailBCC].Text = existingItemActions.Item7;
							item.SubItems[(int)SubItems.EmailSubject].Text = existingItemActions.Rest.Item1;
							item.SubItems[(int)SubItems.EmailMessage].Text = existingItemActions.Rest.Item2;
							item.SubItems[(int)SubItems.ReportAttachmentName].Text = existingItemActions.Rest.Item3;
							item.SubItems[(int)SubItems.DefaultSubject].Text = existingItemActions.Rest.Item5;
							item.SubItems[(int)SubItems.DefaultMessage].Text = existingItemActions.Rest.Item6;
							item.SubItems[(int)SubItems.DefaultFileName].Text = existingItemActions.Rest.Item7;

							if (existingItemActions.Item4)
							{
								item.SubItems[(int)SubItems.FinanceChargeCancelled].Text = "1";
							}
							else
							{
								item.SubItems[(int)SubItems.FinanceChargeCancelled].Text = string.Empty;
							}

							// The resolved text is rebuilt from the saved templates against this
							// row, replacing the saved resolved values set just above.
							string tempString = ReplaceFieldInItemText(item.Index, existingItemActions.Rest.Item5);
							item.SubItems[(int)SubItems.EmailSubject].Text = tempString;
							
							tempString = ReplaceFieldInItemText(item.Index, existingItemActions.Rest.Item6);
							item.SubItems[(int)SubItems.EmailMessage].Text = tempString;

							tempString = ReplaceFieldInItemText(item.Index, existingItemActions.Rest.Item7);
							item.SubItems[(int)SubItems.ReportAttachmentName].Text = tempString;
						}
					}

					lstEmailRecipients.Items[0].Selected = true;
				}
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Captures a row's state in the tuple order used by btnRefresh_Click. The cancel mark
		/// counts only when it reads as 1.
		/// </summary>
		private static (bool, decimal, decimal, bool, string, string, string, string, string, string, string, string, string, string) GetExistingItem(ListViewItem item)
		{
			bool itemChecked = false;
			decimal clientRecord = 0;
			decimal jobRecord = 0;
			bool financeChargeCancelled = false;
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
			clientRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text);
			jobRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text);
			financeChargeCancelled = (MBString.Str_Num_Val(item.SubItems[(int)SubItems.FinanceChargeCancelled].Text) == 1);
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
			return (itemChecked, clientRecord, jobRecord, financeChargeCancelled, emailTo, emailCC, emailBCC, emailSubject, emailMessage, reportAttachmentName, emailDefault, defaultSubject, defaultMessage, defaultFileName);
		}

		private void PrinterList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetupSelectedPrinter(PrinterList.Text);
		}

		/// <summary>
		/// Rebuilds the printer part of reportIntializer.DocumentSettingForEmail.ReportData for the
		/// chosen printer. Calls made while loading are ignored.
		/// </summary>
		private void SetupSelectedPrinter(string printerName)
		{
			if (isLoading)
			{
				return;
			}

			string reportSetupSettings = reportIntializer.DocumentSettingForEmail.ReportData;
			// The first three tab-separated values before the first CHR165 are kept, each followed
			// by a tab.
			string firstSegment = reportSetupSettings.Substring(0, reportSetupSettings.IndexOf(GlobalValues.CHR165));
			string item1 = MBString.Str_Nxt_Stx(ref firstSegment, "\t");
			string item2 = MBString.Str_Nxt_Stx(ref firstSegment, "\t");
			string item3 = MBString.Str_Nxt_Stx(ref firstSegment, "\t");

			firstSegment = item1 + "\t" + item2 + "\t" + item3 + "\t";

			string remainder = reportSetupSettings;
			// The remainder is the settings string left after the Str_Nxt_Str call with 5 and
			// CHR165. It is appended unchanged at the end.
			MBString.Str_Nxt_Str(5, ref remainder, GlobalValues.CHR165);
			PrinterProps defaultPrinterProperty = ReportPrinting.DefInstance.repDefMan.GetPrinterProperties(printerName);
			// When the printer's properties cannot be read, the print buttons are locked down and
			// ReportData is left unchanged.
			if (defaultPrinterProperty == null)
			{
				LockDownForBadPrinter();
				return;
			}
			// The new block is the printer name and CHR165, then P or L from ReportPrinting's
			// orientation, ",,1,", the default tray and the resolution. The default size follows,
			// then CHR165, "1" and three more CHR165 separators.
			var reportSetupValue = PrinterList.Text + GlobalValues.CHR165;

			if (ReportPrinting.DefInstance._isPortrait)
			{
				reportSetupValue += "P,,";
			}
			else
			{
				reportSetupValue += "L,,";
			}

			reportSetupValue += "1,";
			reportSetupValue += defaultPrinterProperty.defaultTray + ",";

			// A printer with no paper sizes locks the print buttons, and the block is written
			// without a resolution. A printer with sizes lifts any earlier lock.
			if (defaultPrinterProperty.PaperSizes.Count > 0)
			{
				if ((defaultPrinterProperty.defaultResolution.ToUpper() == "CUSTOM"))
				{
					reportSetupValue += defaultPrinterProperty.customResolution + ",";
				}
				else
				{
					reportSetupValue += defaultPrinterProperty.defaultResolution + ",";
				}
				RestoreButtonEnablements();
			}
			else
			{
				LockDownForBadPrinter();
			}

			reportSetupValue += defaultPrinterProperty.defaultSize + GlobalValues.CHR165;
			reportSetupValue += "1" + GlobalValues.CHR165;
		    reportSetupValue += GlobalValues.CHR165 + GlobalValues.CHR165;

			reportIntializer.DocumentSettingForEmail.ReportData = firstSegment + reportSetupValue + remainder;
		}

		/// <summary>
		/// Ignored while loading. Otherwise it sets the lock flag, warns the user and disables the
		/// three print-related buttons 3 to 5.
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
		/// Clears the lock and sets buttons 3 to 5 from whether any row is checked.
		/// </summary>
		private void RestoreButtonEnablements()
		{
			isLockedDownForBadPrinter = false;
			for (int index = 3; index < 6; index++)
			{
				Btn_Cmd[index].Enabled = (lstEmailRecipients.CheckedItems.Count > 0);
			}
		}
		
		/// <summary>
		/// Only supervisors are asked whether to store the choice as this report's default. The
		/// text "True" or "False" is saved under the same padded key that Load reads, and a
		/// database error is logged and shown.
		/// </summary>
		private void chk_SaveAsAttachment_Click(object sender, EventArgs e)
		{
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				//ask if they would like use this as the defaults
				var prompt = "Do you want to save this selection as a default for this report?";
				var response = MBMessageBox.mbMsgBox(prompt, MessageBoxButtons.YesNo);
				if (response == DialogResult.Yes)
				{
					// Update preferences
					string settingKey = ("StatementEmailAttachmentSetting" + GlobalValues.RptFnm.ToUpper()).Str_Pad_Wrd(150).ToUpper();
	
					using (Connection connect = DatabaseConnection.singleton.Database.CreateConnection())
					{
						try
						{
							using (Transaction thisTransaction = connect.BeginTransaction())
							{
								var saveData = chk_SaveAsAttachment.Checked.ToString();
								MiddleMan.IsUpdatedRecord(thisTransaction, "MscTbl", "dtalin", saveData, settingKey, "dtanme");
								thisTransaction.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException dbException)
						{
							Sage.Diagnostics.Log.Exception(dbException, "", "");
							MessageStrings.ShowSQLErrorMessage(dbException.Message);
						}
					}
				}
			}
		}		

		#endregion
	}
}
