/*
 * A payroll dialog that moves already posted payroll ledger transactions to another accounting
 * period, another checking account, or both. The user picks either a summary posting batch or
 * payroll selection criteria, and GetPayrollRecordsToChange turns that choice into a list of
 * ledger record numbers plus flags for summary-batch, cleared and active banking status. Preview
 * shows those rows in a grid and saves a snapshot of the criteria. Change Records is refused
 * unless the current criteria still match that snapshot. It then runs the query again, checks
 * locked periods and banking status, and updates lgrtrn, jobcst, eqpcst and lgtnln rows inside one
 * transaction before recalculating the audit balances.
 */
using System;
using static ZalriRix.MasterBuilder.UIManagement.FormManager;
using static ZalriRix.MasterBuilder.AppInit.GateKeeper;
using static ZalriRix.MasterBuilder.Data.DBFunctions;
using static ZalriRix.BusinessLogic.Ledger;
using static ZalriRix.DataAccess.DatabaseConnection;
using static ZalriRix.DataAccess.MiddleMan;
using static ZalriRix.DataAccess.MiddleMan_Extensions;
using static ZalriRix.ReportManager.ReportUtilities;
using static ZalriRix.StringUtilities.MBString;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.RefreshManager;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;



/// <summary>
///Description    : Allows a user to modify the posting period or cheque/check account for previously posted payroll transactions.
///                 Payroll transactions may have been posted individually or in summary (as part of a summary posting batch).
///                 Payroll transaction - cheque/check summary posting period can be changed only through summary posting batch.
///                 Preview functionality ensures no changes are made until reviewed and validated by user.
/// </summary>
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// A form with one default instance, reached through DefInstance. Preview state lives in the
	/// fields below, and every criteria edit resets it.
	/// </summary>
	internal class ChangePostedPeriod : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Passed by ref to the shared Frm_* helpers, which read and write it as the form's change
		/// counter.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Set to -1 while the mouse is over a lookup button so that the next Leave of a text box
		/// skips its validation once; 0 means normal handling.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// True only after a successful preview with unchanged criteria since then. The period and
		/// account combos enable Change Records only while it is true.
		/// </summary>
		private bool hasPreviewedRecords;
		/// <summary>
		/// Snapshot of the criteria at the last successful preview. btnPost_Click compares it field
		/// by field with the current values.
		/// </summary>
		private string lastPreviewCheckDate = string.Empty;
		private string lastPreviewEndingDate = string.Empty;
		private string lastPreviewRecordStart = string.Empty;
		private string lastPreviewRecordEnd = string.Empty;
		private string lastPreviewRecordPick = string.Empty;
		private string lastSummaryBatch = string.Empty;

		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[5];

		/// <summary>
		/// Control array indexed like the designer names: 1 is pay period ending, 3 is check date,
		/// 5 and 6 are the starting and ending record, and 7 is the record pick list. Slots 0, 2
		/// and 4 are never filled.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[8];
		public RadioButton[] Trial = new RadioButton[3];

		private static ChangePostedPeriod m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Creates a new instance on first use or after the previous one was disposed. While it
		/// constructs, it sets m_InitializingDefInstance so the constructor knows to register
		/// itself as the default.
		/// </summary>
		public static ChangePostedPeriod DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new ChangePostedPeriod();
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

		#region "Windows Form Designer generated code "

		public ChangePostedPeriod()
			: base()
		{
			// Only the first instance can become the default. An instance built outside
			// DefInstance claims that role only when this form type declares the assembly's entry
			// point.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// Assembly.EntryPoint is null for an assembly without an entry point, so
					// dereferencing it can throw. The exception is logged and the instance is
					// simply not made the default.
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

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// These run after InitializeComponent because they copy the controls it creates into
			// the indexed arrays that the event handlers use.
			InitializeLabel1();
			InitializeText1();
			InitializeBtn_Wnd();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button Btn_Cmd2;
		public System.Windows.Forms.Button Btn_Wnd2;
		public System.Windows.Forms.Button Btn_Wnd3;
		public System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		public System.Windows.Forms.Label label4;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbBatchList;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label _Label1_4;


		private VbxTextBox _Text1_7;
		private System.Windows.Forms.Label label3;
		private VbxTextBox _Text1_3;
		private System.Windows.Forms.Label _Label1_0;
		private VbxTextBox _Text1_1;
		private System.Windows.Forms.Label _Label1_3;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_6;
		private System.Windows.Forms.Label label2;
		private ZalriRix.MasterBuilder.CodePort.Controls.PeriodCombo cmbPeriod;
		public System.Windows.Forms.StatusStrip StatusBar1;
		public System.Windows.Forms.Button btnPost;
		private System.Windows.Forms.Panel pnlSelectionCriteria;
		private System.Windows.Forms.Panel pnlSummaryBatch;
		private System.Windows.Forms.RadioButton rdoSelectionCriteria;
		private System.Windows.Forms.RadioButton rdoSummaryBatch;
		private System.Windows.Forms.Label lblPayrollRecordSelectionCriteria;
		private System.Windows.Forms.Label label5;
		private ZalriRix.MasterBuilder.CodePort.Controls.PeriodCombo cmbCheckingAccount;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePostedPeriod));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			Btn_Cmd2 = new System.Windows.Forms.Button();
			Btn_Wnd2 = new System.Windows.Forms.Button();
			Btn_Wnd3 = new System.Windows.Forms.Button();
			btnPreview = new System.Windows.Forms.Button();
			_Btn_Wnd_0 = new System.Windows.Forms.Button();
			label4 = new System.Windows.Forms.Label();
			cmbBatchList = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			label8 = new System.Windows.Forms.Label();
			_Label1_4 = new System.Windows.Forms.Label();
			_Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			label3 = new System.Windows.Forms.Label();
			_Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			_Label1_0 = new System.Windows.Forms.Label();
			_Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			_Label1_3 = new System.Windows.Forms.Label();
			_Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			_Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			label2 = new System.Windows.Forms.Label();
			cmbPeriod = new ZalriRix.MasterBuilder.CodePort.Controls.PeriodCombo();
			StatusBar1 = new System.Windows.Forms.StatusStrip();
			btnPost = new System.Windows.Forms.Button();
			pnlSelectionCriteria = new System.Windows.Forms.Panel();
			pnlSummaryBatch = new System.Windows.Forms.Panel();
			rdoSelectionCriteria = new System.Windows.Forms.RadioButton();
			rdoSummaryBatch = new System.Windows.Forms.RadioButton();
			lblPayrollRecordSelectionCriteria = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			cmbCheckingAccount = new ZalriRix.MasterBuilder.CodePort.Controls.PeriodCombo();
			this.pnlSelectionCriteria.SuspendLayout();
			this.pnlSummaryBatch.SuspendLayout();
			this.SuspendLayout();
			// 
			// Btn_Cmd2
			// 
			this.Btn_Cmd2.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Cmd2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Cmd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Cmd2.FlatAppearance.BorderSize = 0;
			this.Btn_Cmd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Cmd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Cmd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Cmd2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Cmd2.Image = (System.Drawing.Image)resources.GetObject("Btn_Cmd2.Image");
			this.Btn_Cmd2.Location = new System.Drawing.Point(498, 86);
			this.Btn_Cmd2.Name = "Btn_Cmd2";
			this.Btn_Cmd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Cmd2.Size = new System.Drawing.Size(20, 23);
			this.Btn_Cmd2.TabIndex = 175;
			this.Btn_Cmd2.TabStop = false;
			this.ToolTip1.SetToolTip(this.Btn_Cmd2, "Display pick list window");
			this.Btn_Cmd2.UseVisualStyleBackColor = false;
			this.Btn_Cmd2.Click += this.Btn_Cmd2_Click;
			// 
			// Btn_Wnd2
			// 
			this.Btn_Wnd2.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Wnd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd2.FlatAppearance.BorderSize = 0;
			this.Btn_Wnd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Wnd2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Wnd2.Image = (System.Drawing.Image)resources.GetObject("Btn_Wnd2.Image");
			this.Btn_Wnd2.Location = new System.Drawing.Point(332, 60);
			this.Btn_Wnd2.Name = "Btn_Wnd2";
			this.Btn_Wnd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Wnd2.Size = new System.Drawing.Size(20, 23);
			this.Btn_Wnd2.TabIndex = 22;
			this.Btn_Wnd2.TabStop = false;
			this.ToolTip1.SetToolTip(this.Btn_Wnd2, "Display lookup window");
			this.Btn_Wnd2.UseVisualStyleBackColor = false;
			this.Btn_Wnd2.Click += this.Btn_Wnd2_Click;
			this.Btn_Wnd2.MouseEnter += this.Btn_Wnd_MouseEnter;
			this.Btn_Wnd2.MouseLeave += this.Btn_Wnd_MouseLeave;
			// 
			// Btn_Wnd3
			// 
			this.Btn_Wnd3.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Wnd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd3.FlatAppearance.BorderSize = 0;
			this.Btn_Wnd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Wnd3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Wnd3.Image = (System.Drawing.Image)resources.GetObject("Btn_Wnd3.Image");
			this.Btn_Wnd3.Location = new System.Drawing.Point(498, 60);
			this.Btn_Wnd3.Name = "Btn_Wnd3";
			this.Btn_Wnd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Wnd3.Size = new System.Drawing.Size(20, 23);
			this.Btn_Wnd3.TabIndex = 20;
			this.Btn_Wnd3.TabStop = false;
			this.ToolTip1.SetToolTip(this.Btn_Wnd3, "Display lookup window");
			this.Btn_Wnd3.UseVisualStyleBackColor = false;
			this.Btn_Wnd3.Click += this.Btn_Wnd3_Click;
			this.Btn_Wnd3.MouseEnter += this.Btn_Wnd_MouseEnter;
			this.Btn_Wnd3.MouseLeave += this.Btn_Wnd_MouseLeave;
			// 
			// btnPreview
			// 
			this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnPreview.BackColor = System.Drawing.SystemColors.Control;
			this.btnPreview.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnPreview.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPreview.Location = new System.Drawing.Point(254, 366);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnPreview.Size = new System.Drawing.Size(118, 25);
			this.btnPreview.TabIndex = 10;
			this.btnPreview.Text = "Preview Records";
			this.ToolTip1.SetToolTip(this.btnPreview, "Preview records to be changed");
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += this.btnPreview_Click;
			// 
			// _Btn_Wnd_0
			// 
			this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
			this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
			this._Btn_Wnd_0.Location = new System.Drawing.Point(3, 2);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 21;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += this.Btn_Wnd_Click;
			this._Btn_Wnd_0.MouseEnter += this.Btn_Wnd_MouseEnter;
			this._Btn_Wnd_0.MouseLeave += this.Btn_Wnd_MouseLeave;
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label4.BackColor = System.Drawing.SystemColors.MenuBar;
			this.label4.Location = new System.Drawing.Point(3, 406);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(471, 17);
			this.label4.TabIndex = 57;
			this.label4.Text = "label4";
			this.label4.Visible = false;
			// 
			// cmbBatchList
			// 
			this.cmbBatchList.BackColor = System.Drawing.SystemColors.Window;
			this.cmbBatchList.DataChanged = false;
			this.cmbBatchList.DataField = "";
			this.cmbBatchList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBatchList.DropDownStyleIsDropDown = true;
			this.cmbBatchList.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbBatchList.FormattingEnabled = true;
			this.cmbBatchList.HasChangeHistory = false;
			this.cmbBatchList.HasSecurity = false;
			this.cmbBatchList.Location = new System.Drawing.Point(191, 8);
			this.cmbBatchList.Name = "cmbBatchList";
			this.cmbBatchList.Size = new System.Drawing.Size(140, 23);
			this.cmbBatchList.TabIndex = 1;
			this.cmbBatchList.Tag = "";
			this.cmbBatchList.SelectedIndexChanged += this.cmbBatchList_SelectedIndexChanged;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.SystemColors.Control;
			this.label8.Cursor = System.Windows.Forms.Cursors.Default;
			this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label8.Location = new System.Drawing.Point(46, 11);
			this.label8.Name = "label8";
			this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label8.Size = new System.Drawing.Size(141, 18);
			this.label8.TabIndex = 177;
			this.label8.Text = "Summary Posting Batch";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_4
			// 
			this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_4.Location = new System.Drawing.Point(75, 89);
			this._Label1_4.Name = "_Label1_4";
			this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_4.Size = new System.Drawing.Size(112, 18);
			this._Label1_4.TabIndex = 174;
			this._Label1_4.Text = "Record Pick List";
			this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = false;
			this._Text1_7.DataField = "mscfld.reclst";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(191, 86);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(306, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 7;
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.TextChanged += this.Text1_TextChanged;
			this._Text1_7.Enter += this.Text1_Enter;
			this._Text1_7.KeyDown += this.Text1_KeyDown;
			this._Text1_7.KeyPress += this.Text1_KeyPress;
			this._Text1_7.Leave += this.Text1_Leave;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.SystemColors.Control;
			this.label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label3.Location = new System.Drawing.Point(75, 11);
			this.label3.Name = "label3";
			this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label3.Size = new System.Drawing.Size(112, 18);
			this.label3.TabIndex = 172;
			this.label3.Text = "Check Date";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = false;
			this._Text1_3.DataField = "mscfld.crddte";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(191, 8);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(140, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 3;
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.TextChanged += this.Text1_TextChanged;
			this._Text1_3.Enter += this.Text1_Enter;
			this._Text1_3.KeyDown += this.Text1_KeyDown;
			this._Text1_3.KeyPress += this.Text1_KeyPress;
			this._Text1_3.Leave += this.Text1_Leave;
			// 
			// _Label1_0
			// 
			this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_0.Location = new System.Drawing.Point(75, 37);
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new System.Drawing.Size(112, 18);
			this._Label1_0.TabIndex = 11;
			this._Label1_0.Text = "Pay Period Ending";
			this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "mscfld.perdte";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(191, 34);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(140, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 4;
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.TextChanged += this.Text1_TextChanged;
			this._Text1_1.Enter += this.Text1_Enter;
			this._Text1_1.KeyDown += this.Text1_KeyDown;
			this._Text1_1.KeyPress += this.Text1_KeyPress;
			this._Text1_1.Leave += this.Text1_Leave;
			// 
			// _Label1_3
			// 
			this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_3.Location = new System.Drawing.Point(75, 63);
			this._Label1_3.Name = "_Label1_3";
			this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_3.Size = new System.Drawing.Size(112, 18);
			this._Label1_3.TabIndex = 14;
			this._Label1_3.Text = "Record#";
			this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = false;
			this._Text1_5.DataField = "payrec.recnum";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(191, 60);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(140, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 5;
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.TextChanged += this.Text1_TextChanged;
			this._Text1_5.Enter += this.Text1_Enter;
			this._Text1_5.KeyDown += this.Text1_KeyDown;
			this._Text1_5.KeyPress += this.Text1_KeyPress;
			this._Text1_5.Leave += this.Text1_Leave;
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = false;
			this._Text1_6.DataField = "payrec.recnum";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(357, 60);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(140, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 6;
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.TextChanged += this.Text1_TextChanged;
			this._Text1_6.Enter += this.Text1_Enter;
			this._Text1_6.KeyDown += this.Text1_KeyDown;
			this._Text1_6.KeyPress += this.Text1_KeyPress;
			this._Text1_6.Leave += this.Text1_Leave;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label2.Location = new System.Drawing.Point(12, 291);
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label2.Size = new System.Drawing.Size(175, 18);
			this.label2.TabIndex = 56;
			this.label2.Text = "Change Accounting Period to";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbPeriod
			// 
			this.cmbPeriod.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmbPeriod.DataChanged = false;
			this.cmbPeriod.DataField = "";
			this.cmbPeriod.DropDownHeight = 199;
			this.cmbPeriod.FormattingEnabled = true;
			this.cmbPeriod.IntegralHeight = false;
			this.cmbPeriod.Location = new System.Drawing.Point(191, 288);
			this.cmbPeriod.Name = "cmbPeriod";
			this.cmbPeriod.Size = new System.Drawing.Size(306, 23);
			this.cmbPeriod.TabIndex = 8;
			this.cmbPeriod.Tag = "";
			this.cmbPeriod.SelectedIndexChanged += this.cmbPeriod_SelectedIndexChanged;
			this.cmbPeriod.KeyPress += this.cmbPeriod_KeyPress;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Location = new System.Drawing.Point(0, 404);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(540, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// btnPost
			// 
			this.btnPost.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnPost.BackColor = System.Drawing.SystemColors.Control;
			this.btnPost.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnPost.Enabled = false;
			this.btnPost.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPost.Location = new System.Drawing.Point(376, 366);
			this.btnPost.Name = "btnPost";
			this.btnPost.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnPost.Size = new System.Drawing.Size(122, 25);
			this.btnPost.TabIndex = 11;
			this.btnPost.Text = "Change Records";
			this.btnPost.UseVisualStyleBackColor = true;
			this.btnPost.Click += this.btnPost_Click;
			// 
			// pnlSelectionCriteria
			// 
			this.pnlSelectionCriteria.Controls.Add(this._Text1_3);
			this.pnlSelectionCriteria.Controls.Add(this._Text1_6);
			this.pnlSelectionCriteria.Controls.Add(this.Btn_Cmd2);
			this.pnlSelectionCriteria.Controls.Add(this.Btn_Wnd3);
			this.pnlSelectionCriteria.Controls.Add(this.Btn_Wnd2);
			this.pnlSelectionCriteria.Controls.Add(this._Label1_4);
			this.pnlSelectionCriteria.Controls.Add(this._Text1_5);
			this.pnlSelectionCriteria.Controls.Add(this._Label1_3);
			this.pnlSelectionCriteria.Controls.Add(this._Text1_7);
			this.pnlSelectionCriteria.Controls.Add(this._Text1_1);
			this.pnlSelectionCriteria.Controls.Add(this.label3);
			this.pnlSelectionCriteria.Controls.Add(this._Label1_0);
			this.pnlSelectionCriteria.Location = new System.Drawing.Point(0, 134);
			this.pnlSelectionCriteria.Name = "pnlSelectionCriteria";
			this.pnlSelectionCriteria.Size = new System.Drawing.Size(540, 122);
			this.pnlSelectionCriteria.TabIndex = 3;
			// 
			// pnlSummaryBatch
			// 
			this.pnlSummaryBatch.Controls.Add(this.cmbBatchList);
			this.pnlSummaryBatch.Controls.Add(this.label8);
			this.pnlSummaryBatch.Location = new System.Drawing.Point(0, 50);
			this.pnlSummaryBatch.Name = "pnlSummaryBatch";
			this.pnlSummaryBatch.Size = new System.Drawing.Size(540, 39);
			this.pnlSummaryBatch.TabIndex = 1;
			// 
			// rdoSelectionCriteria
			// 
			this.rdoSelectionCriteria.AutoSize = true;
			this.rdoSelectionCriteria.Location = new System.Drawing.Point(24, 112);
			this.rdoSelectionCriteria.Name = "rdoSelectionCriteria";
			this.rdoSelectionCriteria.Size = new System.Drawing.Size(327, 19);
			this.rdoSelectionCriteria.TabIndex = 2;
			this.rdoSelectionCriteria.TabStop = true;
			this.rdoSelectionCriteria.Text = "For records posted individually, select the payroll records:";
			this.rdoSelectionCriteria.UseVisualStyleBackColor = true;
			this.rdoSelectionCriteria.CheckedChanged += this.rdoOption_CheckedChanged;
			// 
			// rdoSummaryBatch
			// 
			this.rdoSummaryBatch.AutoSize = true;
			this.rdoSummaryBatch.Location = new System.Drawing.Point(24, 28);
			this.rdoSummaryBatch.Name = "rdoSummaryBatch";
			this.rdoSummaryBatch.Size = new System.Drawing.Size(352, 19);
			this.rdoSummaryBatch.TabIndex = 0;
			this.rdoSummaryBatch.TabStop = true;
			this.rdoSummaryBatch.Text = "For records posted in summary, select a payroll posting batch:";
			this.rdoSummaryBatch.UseVisualStyleBackColor = true;
			this.rdoSummaryBatch.CheckedChanged += this.rdoOption_CheckedChanged;
			// 
			// lblPayrollRecordSelectionCriteria
			// 
			this.lblPayrollRecordSelectionCriteria.AutoSize = true;
			this.lblPayrollRecordSelectionCriteria.Location = new System.Drawing.Point(21, 19);
			this.lblPayrollRecordSelectionCriteria.Name = "lblPayrollRecordSelectionCriteria";
			this.lblPayrollRecordSelectionCriteria.Size = new System.Drawing.Size(172, 15);
			this.lblPayrollRecordSelectionCriteria.TabIndex = 185;
			this.lblPayrollRecordSelectionCriteria.Text = "Payroll record selection criteria:";
			// 
			// label5
			// 
			this.label5.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label5.BackColor = System.Drawing.SystemColors.Control;
			this.label5.Cursor = System.Windows.Forms.Cursors.Default;
			this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label5.Location = new System.Drawing.Point(6, 318);
			this.label5.Name = "label5";
			this.label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label5.Size = new System.Drawing.Size(181, 18);
			this.label5.TabIndex = 187;
			this.label5.Text = "Change Checking Account to";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbCheckingAccount
			// 
			this.cmbCheckingAccount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmbCheckingAccount.DataChanged = false;
			this.cmbCheckingAccount.DataField = "";
			this.cmbCheckingAccount.DropDownHeight = 199;
			this.cmbCheckingAccount.FormattingEnabled = true;
			this.cmbCheckingAccount.IntegralHeight = false;
			this.cmbCheckingAccount.Location = new System.Drawing.Point(191, 315);
			this.cmbCheckingAccount.Name = "cmbCheckingAccount";
			this.cmbCheckingAccount.Size = new System.Drawing.Size(306, 23);
			this.cmbCheckingAccount.TabIndex = 9;
			this.cmbCheckingAccount.Tag = "";
			this.cmbCheckingAccount.SelectedIndexChanged += this.cmbCheckingAccount_SelectedIndexChanged;
			// 
			// ChangePostedPeriod
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(540, 426);
			this.Controls.Add(this.cmbCheckingAccount);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.rdoSummaryBatch);
			this.Controls.Add(this.rdoSelectionCriteria);
			this.Controls.Add(this.pnlSummaryBatch);
			this.Controls.Add(this.pnlSelectionCriteria);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbPeriod);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.btnPost);
			this.Controls.Add(this.lblPayrollRecordSelectionCriteria);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpContextID = 5579;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(183, 158);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangePostedPeriod";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "";
			this.Text = "Modify Transactions for Posted Payroll";
			this.Closed += this.ChangePostedPeriod_Closed;
			this.Load += this.ChangePostedPeriod_Load;
			this.Shown += ChangePostedPeriod_Shown;
			this.pnlSelectionCriteria.ResumeLayout(false);
			this.pnlSelectionCriteria.PerformLayout();
			this.pnlSummaryBatch.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Only slots 0 and 3 are filled. The other labels are reached through their own fields.
		/// </summary>
		private void InitializeLabel1()
		{
			this.Label1[3] = _Label1_3;
			this.Label1[0] = _Label1_0;
		}
		private void InitializeText1()
		{
			this.Text1[7] = _Text1_7;
			this.Text1[6] = _Text1_6;
			this.Text1[5] = _Text1_5;
			this.Text1[3] = _Text1_3;
			this.Text1[1] = _Text1_1;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		#endregion
		/// <summary>
		/// These mirror Btn_Wnd_MouseEnter/Leave, so focus leaving a text box for a command button
		/// skips its Leave validation.
		/// </summary>
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// The pick-list text box's KeyDown handler forwards the key to Frm_Key_Dwn, which is where
		/// the F5 is acted on.
		/// </summary>
		private void Btn_Cmd2_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Sets focus to the pick list text box
			Frm_Set_Fcs(Text1[7]);
			//Sends the key press that opens the pick list
			System.Windows.Forms.SendKeys.Send("{F5}");
		}

		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Open Find Box and Pass relative information
			Frm_Wnd_Clk(Text1[System.Array.IndexOf(this.Btn_Wnd, eventSender)], ref Changes);
		}

		/// <summary>
		/// Entering with -1 makes Text1_Leave skip Frm_Txt_Lfc when a lookup button is clicked, so
		/// the lookup window can open without validating the field the user is leaving.
		/// </summary>
		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		/// <summary>
		/// Opens the lookup for the starting record number (Text1[5]); Btn_Wnd3 does the same for
		/// the ending record number (Text1[6]).
		/// </summary>
		private void Btn_Wnd2_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Open Find Box and Pass relative information
			Frm_Wnd_Clk(Text1[5], ref Changes);
		}

		private void Btn_Wnd3_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Open Find Box and Pass relative information
			Frm_Wnd_Clk(Text1[6], ref Changes);
		}

		private void ChangePostedPeriod_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{

			//Clears out the current Form instance
			Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Runs the guards in order and stops at the first that fails: criteria present, a target
		/// chosen, preview still current, checking account usable, summary-batch rule, locked
		/// period, banking status, and finally user confirmation. Only then does it update.
		/// </summary>
		private void btnPost_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Text1[6] is left out because an ending record has no effect in the query without a
			// starting record.
			if (Text1[1].Text.Length == 0 && Text1[3].Text.Length == 0 && Text1[5].Text.Length == 0 && Text1[7].Text.Length == 0 && cmbBatchList.Text.Length == 0)
			{
				if (cmbBatchList.Visible)
				{
					MBMessageBox.mbMsgBox("Unable to update records. You need to select a summary batch or enter selection criteria.");
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to update records. You need to enter selection criteria.");
				}
				return;
			}
			if (cmbPeriod.Text.Length == 0 && cmbCheckingAccount.Text.Length == 0)
			{
				if (GetProductEdition() == ProductEdition.Canada)
				{
					MBMessageBox.mbMsgBox("Unable to update records. You need to select a new period or a new chequing account (or both) to assign to the selected records.");
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to update records. You need to select a new period or a new checking account (or both) to assign to the selected records.");
				}
				Frm_Set_Fcs(cmbPeriod);
				return;
			}
			// Any difference from the last preview snapshot blocks the update, including Text1[6].
			// For example, changing the ending record from 130 to 140 after previewing forces a
			// new preview.
			if (lastPreviewCheckDate != Text1[3].Text || lastPreviewEndingDate != Text1[1].Text || lastPreviewRecordStart != Text1[5].Text || lastPreviewRecordEnd != Text1[6].Text || lastPreviewRecordPick != Text1[7].Text || lastSummaryBatch != cmbBatchList.Text)
			{
				MBMessageBox.mbMsgBox("Unable to update records. You need to preview the records that will change before proceeding.");
				return;
			}

			// Account entries are built as "recnum - shtnme", so the numeric value read from the
			// combo text is the account record number. A blank or non-numeric value skips this
			// check.
			if (Str_Num_Val(cmbCheckingAccount.Text) > 0M)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					var dbsError = false;
					// this is used to return error value.
					var str = Dbs_Red_Dsc(connection, "lgract", Str_Num_Val(cmbCheckingAccount.Text).ToString(), out dbsError) ?? "";
					var checkingAccountTypeString = "Checking Account";
					if (GetProductEdition() == ProductEdition.Canada)
					{
						checkingAccountTypeString = checkingAccountTypeString.Replace("Checking", "Chequing");
					}
					if (str.Length > 0)
					{
						if (dbsError)
						{
							MBMessageBox.mbMsgBox("Unable to update records. " + checkingAccountTypeString + " " + Str_Num_Val(cmbCheckingAccount.Text).ToString() + ", " + str + ", is inactive and cannot be used.");
							Frm_Set_Fcs(cmbCheckingAccount);
							return;
						}
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to update records. " + checkingAccountTypeString + " " + Str_Num_Val(cmbCheckingAccount.Text).ToString() + " does not exist.");
						Frm_Set_Fcs(cmbCheckingAccount);
						return;
					}
				}
			}
			// The query runs again here instead of reusing the preview, so the update acts on the
			// rows as they are now.
			GetPayrollRecordsToChange(out var ledgerRecordsToChange, out var payrollRecordsIncludeBatchRecord, out var hasTransactionsWithActiveBankingStatus, out var hasTransactionsWithClearedBankingStatus);
			if (ledgerRecordsToChange.Count > 0)
			{
				// In selection-criteria mode the flag is raised by any row with a nonzero paybch.
				// Summary-posted transactions can only be moved as a whole batch.
				if (rdoSelectionCriteria.Checked & payrollRecordsIncludeBatchRecord)
				{
					MBMessageBox.mbMsgBox("Unable to update records as selected. Your selection criteria includes a record or records that were part of a summary posting. All records in a summary posting need to be changed together in a single process by using the " + label8.Text + " selector.");
					return;
				}
				// Both stay 0 when no new period is chosen. In that case jobCostValueList still
				// gets built from them, but it is only used when a period is chosen.
				var postingPeriod = 0;
				var postingYear = 0;
				if (cmbPeriod.Text.Length > 0)
				{
					GetPeriodAndYearFromCriteria(cmbPeriod.Text, out postingPeriod, out postingYear);
					// A locked period is only a warning here; answering anything but Yes cancels.
					// The 36 passed to mbMsgBox is the same style used for the final confirmation
					// below.
					if (IsLockedPeriod(postingPeriod, postingYear))
					{
						if (MBMessageBox.mbMsgBox("Warning: Posting period " + postingPeriod.ToString() + " of fiscal year " + postingYear.ToString() + " is locked." + "\r\n\r\n" + "Do you want to change the records to this period?", 36, "") != MBMessageBox.mbYes)
						{
							return;
						}
					}
				}
				if (cmbCheckingAccount.Text.Length > 0)
				{
					// Cleared reconciliation rows block an account change outright, while active
					// ones only ask for confirmation. A period-only change skips both checks.
					if (hasTransactionsWithClearedBankingStatus)
					{
						MBMessageBox.mbMsgBox("Unable to update records as selected. Your selection criteria includes a record or records that are 'cleared' on a bank reconciliation.");
						return;
					}
					if (hasTransactionsWithActiveBankingStatus)
					{
						if (MBMessageBox.mbMsgBox("Warning: Your selection criteria includes a record or records that are 'active' on a bank reconciliation." + "\r\n\r\n" + "Do you want to continue?", 4, "") != MBMessageBox.mbYes)
						{
							return;
						}
					}
				}

				//Sets new label to reflect what is happening
				Control recalculatingLabel = label4;
				//for object parameter; is not expected to be used; used to be VbSystemError constant
				Control systemError = new Control();
				var message = string.Empty;
				if (cmbPeriod.Text.Length > 0 && cmbCheckingAccount.Text.Length > 0)
				{
					message = "This update will change the period for the selected posted payroll transactions to period " + postingPeriod.ToString() + " of fiscal year " + postingYear.ToString() + ", and the checking account to " + cmbCheckingAccount.Text + ".";
				}
				else if (cmbPeriod.Text.Length > 0)
				{
					message = "This update will change the period for the selected posted payroll transactions to period " + postingPeriod.ToString() + " of fiscal year " + postingYear.ToString() + ".";
				}
				else if (cmbCheckingAccount.Text.Length > 0)
				{
					message = "This update will change the checking account for the selected posted payroll transactions to " + cmbCheckingAccount.Text + ".";
				}
				if (GetProductEdition() == ProductEdition.Canada)
				{
					message = message.Replace("checking", "chequing");
				}
				if (MBMessageBox.mbMsgBox(message + "\r\n\r\n" + "Ledger balances will be recalculated." + "\r\n\r\n" + "Do you want to change the ledger posting for the selected records?", 36, "") != MBMessageBox.mbYes)
				{
					return;
				}
				// All ledger, job cost and equipment cost updates and the audit recalculation
				// share one transaction. Commit is reached only after all of them succeed, and an
				// SQLException jumps past it to the error message.
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (var transaction = connection.BeginTransaction())
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
							System.Windows.Forms.Application.DoEvents();

							var sqlStatement = string.Empty;
							var columnList = string.Empty;
							var valueList = string.Empty;
							// Column and value lists are tab-separated and paired by position. For
							// period 3 with a new account, the columns are actprd, postyr and
							// active, and the values are 3, the year, and 0. active is set to 0
							// whenever the checking account changes.
							if (cmbPeriod.Text.Length > 0 && cmbCheckingAccount.Text.Length > 0)
							{
								columnList = "actprd\tpostyr\tactive";
								valueList = postingPeriod.ToString() + "\t" + postingYear.ToString() + "\t" + "0";
							}
							else if (cmbPeriod.Text.Length > 0)
							{
								columnList = "actprd\tpostyr";
								valueList = postingPeriod.ToString() + "\t" + postingYear.ToString();
							}
							else if (cmbCheckingAccount.Text.Length > 0)
							{
								columnList = "active";
								valueList = "0";
							}

							var jobCostPeriodList = "actprd\tpostyr";
							var jobCostValueList = postingPeriod.ToString() + "\t" + postingYear.ToString();
							var checkingAccountColumn = "lgract";
							var checkingAccountID = Str_Num_Val(cmbCheckingAccount.Text).ToString();
							//Show banner
							label4.Visible = true;
							//Shows new label
							label4.Text = "Updating ledger transactions...";
							// For each ledger record, lgrtrn is updated by lgrrec, the jobcst and
							// eqpcst rows linked to it get the new period, and the Net Pay or
							// Advance lines on checking-type accounts (acttyp 1) get the new
							// lgract. Dbs_Upd_Qry receives a select of the target rows together
							// with the column and value lists.
							foreach (var ledgerRecord in ledgerRecordsToChange)
							{
								if (columnList.Length > 0 && valueList.Length > 0)
								{
									IsUpdatedField(transaction, "lgrtrn", columnList, valueList, ledgerRecord.ToString(), "lgrrec", false);
								}

								if (cmbPeriod.Text.Length > 0)
								{
									sqlStatement = "Select recnum from jobcst Where lgrrec = " + ledgerRecord.ToString();
									Dbs_Upd_Qry(transaction, sqlStatement, jobCostPeriodList, jobCostValueList);
									sqlStatement = "Select recnum from eqpcst Where lgrrec = " + ledgerRecord.ToString();
									Dbs_Upd_Qry(transaction, sqlStatement, jobCostPeriodList, jobCostValueList);
								}

								if (cmbCheckingAccount.Text.Length > 0)
								{
									sqlStatement = "Select _idnum from lgtnln,lgrtrn,lgract,lgtnln inner join lgrtrn on lgrtrn.recnum = lgtnln.recnum,lgtnln inner join lgract on lgract.recnum = lgtnln.lgract where lgrtrn.lgrrec = " + ledgerRecord.ToString() + " and (lgtnln.dscrpt = 'Net Pay ' OR lgtnln.dscrpt = 'Advance ') And lgract.acttyp = 1";
									Dbs_Upd_Qry(transaction, sqlStatement, checkingAccountColumn, checkingAccountID);
								}
							}
							//Recalculates the audit banks
							Lgr_Aud_Bks(transaction, ref recalculatingLabel, ref systemError, true);
							label4.Visible = false;
							transaction.Commit();
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MBMessageBox.mbMsgBox("Transactions have been updated and accounting balances recalculated.");
							// Clearing the criteria fires Text1_TextChanged, which clears the
							// preview flag and disables Change Records.
							Text1[1].Text = string.Empty;
							Text1[3].Text = string.Empty;
							Text1[5].Text = string.Empty;
							Text1[6].Text = string.Empty;
							Text1[7].Text = string.Empty;
						}
					}
					catch (SQLException ex)
					{
						Log.Exception(ex, "", "");
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						MessageStrings.ShowSQLErrorMessage(ex.Message);
					}
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("No ledger transactions were found that match the criteria.");
			}
			// Reached after a success, after "none found", and after a caught SQL error. The early
			// returns above skip it and keep the preview state.
			hasPreviewedRecords = false;
			btnPost.Enabled = false;

		}

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// On entering the ending record field, the starting record is copied in when the
			// ending field is empty or lower. For example, start 120 with end 100 becomes end 120.
			var Index = Array.IndexOf(this.Text1, eventSender);
			if (Index == 6 && Text1[5].Text != "")
			{
				if (Text1[6].Text == "" || Str_Num_Val(Text1[6].Text) < Str_Num_Val(Text1[5].Text))
				{
					Text1[6].Text = Text1[5].Text;
				}
			}
			LstFcs = 0;
			Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(this.Text1, eventSender)]);
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;
			// Modifier bits sit above the low 16 bits of KeyData, so dividing by 0x10000 gives 1
			// for Shift, 2 for Ctrl and 4 for Alt. For example, Shift+A (0x10041) gives 1.
			var Shift = (int)eventArgs.KeyData / 0x10000;
			LstFcs = 0;
			Frm_Key_Dwn(Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(this.Text1, eventSender)]);
			// The helper sets KeyAscii to 0 to reject a character. Marking the event handled stops
			// it from reaching the box.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			var Cancel = false;
			// A -1 set by hovering a lookup button is consumed here, so validation is skipped for
			// exactly one Leave.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				Cancel = Frm_Txt_Lfc(Text1[Array.IndexOf(this.Text1, eventSender)]) != 0;
			}
		}

		private void ChangePostedPeriod_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Frm_Frm_Lod sets the form up against the payrec table.
			var TableName = "payrec";
			// The caption is saved before it is shortened, so ChangePostedPeriod_Shown can rebuild
			// the title from the full text at the final width.
			formBasicCaption = this.Text;
			Frm_Frm_Lod(ref Changes, TableName, this);

			// The + 3 offsets line each label's text up with the input beside it.
			label8.Top = cmbBatchList.Top + 3;
			label3.Top = Text1[3].Top + 3;
			_Label1_0.Top = Text1[1].Top + 3;
			_Label1_3.Top = Text1[5].Top + 3;
			_Label1_4.Top = Text1[7].Top + 3;

			// The period combo is placed one combo height plus a 6-pixel gap (scaled by dpiFactor)
			// above the account combo. At designer sizes that is 315 - 23 - 6 = 286.
			cmbPeriod.Top = cmbCheckingAccount.Top - cmbPeriod.Height - (int)(6d * GlobalConstants.dpiFactor);
			label2.Top = cmbPeriod.Top + 3;
			label5.Top = cmbCheckingAccount.Top + 3;

			// Preview and Change Records both start disabled. Typing criteria enables Preview, and
			// a successful preview enables Change Records.
			hasPreviewedRecords = false;
			btnPreview.Enabled = false;
			btnPost.Enabled = false;

			if (GetProductEdition() == ProductEdition.Canada)
			{
				label3.Text = "Cheque Date";
				label5.Text = "Change Chequing Account to";
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				cmbPeriod.PopulateCombo(connection, false, true);
				LoadCheckingAccountCombo(connection);
			}

			// A leading blank item lets the user clear the batch choice. Checking rdoSummaryBatch
			// fires rdoOption_CheckedChanged, which disables the criteria panel.
			var summaryPostingBatches = GetSummaryPostingBatches();
			if (summaryPostingBatches.Count > 0)
			{
				cmbBatchList.Items.Add("");
				foreach (var batch in summaryPostingBatches)
				{
					cmbBatchList.Items.Add(batch.Key.ToString() + " - " + batch.Value);
				}
				cmbBatchList.SelectedIndex = 0;

				rdoSummaryBatch.Checked = true;
				lblPayrollRecordSelectionCriteria.Visible = false;
			}
			else
			{
				//no summary posting batches - adjust layout
				lblPayrollRecordSelectionCriteria.Top = rdoSummaryBatch.Top + 2;
				lblPayrollRecordSelectionCriteria.Visible = true;
				rdoSelectionCriteria.Checked = true;
				rdoSelectionCriteria.Visible = false;
				rdoSummaryBatch.Visible = false;
				pnlSummaryBatch.Visible = false;

				//move selection criteria up to summary batch location
				pnlSelectionCriteria.Top = pnlSummaryBatch.Top;

				//adjust height of form
				var heightDifference = rdoSelectionCriteria.Top - rdoSummaryBatch.Top;
				Height -= heightDifference;

				//shrink the form until the period selector sits just below the selection criteria
				while (cmbPeriod.Top > pnlSelectionCriteria.Bottom + (int)(32d * GlobalConstants.dpiFactor))
				{
					Height -= 1;
				}
			}
		}

		private void ChangePostedPeriod_Shown(System.Object sender, System.EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void LoadCheckingAccountCombo(Connection connection)
		{
			// The blank first item and the -1 selection leave the combo text empty by default.
			// Empty text means "do not change the checking account".
			cmbCheckingAccount.Items.Add("");
			var glAccount = new string[3];
			var error = string.Empty;
			//get all checking accounts
			RowData accountList = connection.ReadData("Select recnum,shtnme from lgract where acttyp = 1 and inactv = 0 order by recnum", false, out error, false, false);
			var data = accountList.GetFieldData();
			foreach (var account in data)
			{
				glAccount = ConvertToStringArray(account);
				cmbCheckingAccount.Items.Add(glAccount[1] + " - " + glAccount[2]);
			}
			cmbCheckingAccount.SelectedIndex = -1;
		}

		private Dictionary<int, string> GetSummaryPostingBatches()
		{
			var summaryPostingBatches = new Dictionary<int, string>();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				var error = string.Empty;
				//Gets all Summary Batch Codes
				RowData summaryList = connection.ReadData("Select paybch,entdte from lgrtrn where paybch > 0 order by paybch", false, out error, "Distinct ", false);
				var data = summaryList.GetFieldData();
				foreach (var batch in data)
				{
					var batchList = ConvertToStringArray(batch);
					var batchCode = (int)Str_Num_Val(batchList[1]);
					var batchDate = batchList[2];
					summaryPostingBatches.Add(batchCode, batchDate);
				}
			}
			return summaryPostingBatches;
		}

		/// <summary>
		/// Shows the rows an update would touch in GridForm. On success it saves the criteria
		/// snapshot that btnPost_Click requires.
		/// </summary>
		private void btnPreview_Click(System.Object sender, System.EventArgs e)
		{
			if (Text1[1].Text.Length == 0 && Text1[3].Text.Length == 0 && Text1[5].Text.Length == 0 && Text1[7].Text.Length == 0 && cmbBatchList.Text.Length == 0)
			{
				if (cmbBatchList.Visible)
				{
					MBMessageBox.mbMsgBox("Unable to preview records. You need to select a summary batch or enter selection criteria.");
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to preview records. You need to enter selection criteria.");
				}
				return;
			}
			//get list of payroll records to change and other relevant information
			var payrollRecordsToChange = this.GetPayrollRecordsToChange(out var ledgerRecordsToChange, out var payrollRecordsIncludeBatchRecord, out var hasTransactionsWithActiveBankingStatus, out var hasTransactionsWithClearedBankingStatus);

			// Only selection-criteria mode fills the payroll dictionary. Batch mode returns only
			// ledger record numbers, so it falls through to the ledger grid branch.
			if (payrollRecordsToChange.Count > 0)
			{
				if (payrollRecordsIncludeBatchRecord)
				{
					MBMessageBox.mbMsgBox("Unable to update records as selected. Your selection criteria includes a record or records that were part of a summary posting. All records in a summary posting need to be changed together in a single process by using the " + label8.Text + " selector.");
					return;
				}

				var payrollRecordsList = new StringBuilder();
				foreach (var record in payrollRecordsToChange)
				{
					payrollRecordsList.Append(record.Value + "\r");
				}
				// The Dlg* globals hand the data to GridForm. Rows are separated by carriage
				// returns and columns by tabs. DlgTag lists the columns in the same order as
				// DlgFmt's headers after the Row column.
				GlobalConstants.DlgDta = payrollRecordsList.ToString();
				GlobalConstants.DlgTtl = "Payroll Records to be Updated";
				GlobalConstants.DlgTag = "payrec.recnum,payrec.payprd,payrec.chknum,payrec.chkdte,payrec.empnum,lgtnln.lgract,lgrtrn.status,lgrtrn.actprd,lgrtrn.postyr";
				if (GetProductEdition() == ProductEdition.Canada)
				{
					GlobalConstants.DlgFmt = "Row   |> Payroll Record#|<Pay Period Ending|<Cheque#|<Cheque Date|<Employee|<Chequing Account|<Banking Status|>Posted Period|>Fiscal Year";
				}
				else
				{
					GlobalConstants.DlgFmt = "Row   |> Payroll Record#|<Pay Period Ending|<Check#|<Check Date|<Employee|<Checking Account|<Banking Status|>Posted Period|>Fiscal Year";
				}
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.DlgSav = 0;
				GlobalConstants.QGrdDrill = 0x1;
				Frm_Shw_Frm(null, 1, "GridForm");
			}
			else if (ledgerRecordsToChange.Count > 0)
			{
				var ledgerRecordsList = new StringBuilder();
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					var productLedgerTransaction = new string[12];
					var fields = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.dscrpt,lgtnln.lgract,lgract.shtnme,lgrtrn.status,lgrtrn.active,lgrtrn.actprd,lgrtrn.postyr";
					var sqlStatement = "Select " + fields + " from lgrtrn,lgtnln,lgract,";
					sqlStatement += "lgrtrn inner join lgtnln on lgrtrn.recnum = lgtnln.recnum,";
					sqlStatement += "lgtnln inner join lgract on lgtnln.lgract = lgract.recnum ";
					// The batch number comes from the combo entry built as "code - date" in Load.
					// Only the Net Pay or Advance lines on checking-type accounts are shown,
					// matching what the update changes.
					sqlStatement += "where lgrtrn.paybch = " + Str_Num_Val(cmbBatchList.Text).ToString() + " And (lgtnln.dscrpt = 'Net Pay ' OR lgtnln.dscrpt = 'Advance ') And lgract.acttyp = 1";
					RowData productLedgerList = connection.ReadData(sqlStatement, true, false);
					var data = productLedgerList.GetFieldData();
					foreach (var ledgerRecord in data)
					{
						productLedgerTransaction = ConvertToStringArray(ledgerRecord);
						var bankLabel = productLedgerTransaction[6] + " - " + productLedgerTransaction[7];
						// Active takes precedence over Cleared. For example, status 2 with active
						// 1 shows "Active".
						var statusLabel = "Open";
						if (Str_Num_Val(productLedgerTransaction[8]) == 2M)
						{
							statusLabel = "Cleared";
						}
						if (Str_Num_Val(productLedgerTransaction[9]) == 1M)
						{
							statusLabel = "Active";
						}
						ledgerRecordsList.Append(productLedgerTransaction[1] + "\t" + productLedgerTransaction[2] + "\t" + productLedgerTransaction[3] + "\t" + productLedgerTransaction[4] + "\t" + productLedgerTransaction[5] + "\t" + bankLabel + "\t" + statusLabel + "\t" + productLedgerTransaction[10] + "\t" + productLedgerTransaction[11] + "\r");
					}
				}
				GlobalConstants.DlgDta = ledgerRecordsList.ToString();
				GlobalConstants.DlgTtl = "Ledger Transactions to be Updated";
				GlobalConstants.DlgTag = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.dscrpt,lgtnln.lgract,lgrtrn.status,lgrtrn.actprd,lgrtrn.postyr";
				if (GetProductEdition() == ProductEdition.Canada)
				{
					GlobalConstants.DlgFmt = "Row   |> Ledger Record#|<Cheque#|<Cheque Date|<Payee|<Description|<Chequing Account|<Banking Status|>Posted Period|>Fiscal Year";
				}
				else
				{
					GlobalConstants.DlgFmt = "Row   |> Ledger Record#|<Check#|<Check Date|<Payee|<Description|<Checking Account|<Banking Status|>Posted Period|>Fiscal Year";
				}
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.DlgSav = 0;
				GlobalConstants.QGrdDrill = 0x1;
				Frm_Shw_Frm(null, 1, "GridForm");
			}
			else
			{
				MBMessageBox.mbMsgBox("No payroll records match your selection criteria.");
				return;
			}

			//save last preview
			lastPreviewCheckDate = Text1[3].Text;
			lastPreviewEndingDate = Text1[1].Text;
			lastPreviewRecordStart = Text1[5].Text;
			lastPreviewRecordEnd = Text1[6].Text;
			lastPreviewRecordPick = Text1[7].Text;
			lastSummaryBatch = cmbBatchList.Text;
			hasPreviewedRecords = true;
			// Change Records is enabled only if a new period or account is already chosen.
			// Otherwise the combo handlers enable it later.
			btnPost.Enabled = cmbPeriod.Text.Length > 0 || cmbCheckingAccount.Text.Length > 0;
		}

		//this is only to get rid of the beeping
		private void cmbPeriod_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int keyAscii = eventArgs.KeyChar;
			FormManager.PeriodComboKeyDown(cmbPeriod, ref keyAscii);
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}


		private void cmbPeriod_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (this.hasPreviewedRecords)
			{
				// Choosing a target after a preview enables Change Records without a new preview,
				// because the target combos are not part of the snapshot.
				this.btnPost.Enabled = cmbPeriod.Text.Length > 0 || cmbCheckingAccount.Text.Length > 0;
			}
		}

		/// <summary>
		/// Returns the payroll rows keyed by payroll record number, with the display text for the
		/// preview grid. The out parameters carry the distinct ledger record numbers and the
		/// summary-batch, active and cleared flags used by both Preview and Change Records.
		/// </summary>
		private Dictionary<decimal, string> GetPayrollRecordsToChange(out List<decimal> ledgerRecordToChange, out bool payrollRecordsIncludeBatchRecord, out bool hasTransactionsWithActiveBankingStatus, out bool hasTransactionsWithClearedBankingStatus)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			var payrollRecordsToUpdate = new Dictionary<decimal, string>();
			ledgerRecordToChange = new List<decimal>();
			payrollRecordsIncludeBatchRecord = false;
			hasTransactionsWithActiveBankingStatus = false;
			hasTransactionsWithClearedBankingStatus = false;

			// A batch choice takes priority over any typed criteria. Switching to batch mode
			// clears the criteria, and switching to criteria mode resets the batch to the blank
			// item.
			if (Str_Num_Val(cmbBatchList.Text) > 0M)
			{
				//Batch selection criteria
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					//find all payroll transactions associated with this batch
					var ledgerRecordSet = new string[4];
					// Batch mode fills only the ledger list and the banking flags. The payroll
					// dictionary stays empty, and payrollRecordsIncludeBatchRecord stays false.
					RowData result = connection.ReadData("Select lgrrec,status,active from lgrtrn where paybch = " + Str_Num_Val(cmbBatchList.Text).ToString());
					var data = result.GetFieldData();
					foreach (var ledgerRecord in data)
					{
						ledgerRecordSet = ConvertToStringArray(ledgerRecord);
						ledgerRecordToChange.Add(Str_Num_Val(ledgerRecordSet[1]));
						// status "2" marks a cleared reconciliation and active "1" marks an active
						// one. These are compared as text here but as numbers in the criteria
						// branch.
						if (ledgerRecordSet[2] == "2")
						{
							hasTransactionsWithClearedBankingStatus = true;
						}
						if (ledgerRecordSet[3] == "1")
						{
							hasTransactionsWithActiveBankingStatus = true;
						}
					}
				}
			}
			else
			{
				//User-defined selection criteria
				var startingPayPeriodOrPeriod = Text1[1].Text; //pay period ending date
				var payDate = Text1[3].Text; //check date
				var startingRecord = Str_Num_Val(Text1[5].Text); //starting payroll record (overrides pick list)
				var endingRecord = Str_Num_Val(Text1[6].Text); //ending payroll record

				//dates that cannot be read as dates match no payroll records
				if (!IsDateText(startingPayPeriodOrPeriod) || !IsDateText(payDate))
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					return payrollRecordsToUpdate;
				}

				//always include posting batch info so we can prevent update of transactions posted in summary
				var fields = "payrec.recnum,payrec.payprd,payrec.empnum,payrec.chknum,payrec.chkdte,employ.fulfst,payrec.lgrrec,lgrtrn.actprd,lgrtrn.postyr,lgrtrn.paybch,lgtnln.lgract,lgract.shtnme,lgrtrn.status,lgrtrn.active";
				var sqlStatement = "Select " + fields + " from payrec,employ,lgrtrn,lgtnln,lgract,";
				sqlStatement += "payrec inner join employ on payrec.empnum = employ.recnum,";
				sqlStatement += "payrec inner join lgrtrn on payrec.lgrrec = lgrtrn.lgrrec,";
				sqlStatement += "lgrtrn inner join lgtnln on lgrtrn.recnum = lgtnln.recnum,";
				sqlStatement += "lgtnln inner join lgract on lgtnln.lgract = lgract.recnum ";
				sqlStatement += "Where payrec.lgrrec > 0 And (lgtnln.dscrpt = 'Net Pay ' OR lgtnln.dscrpt = 'Advance ') And lgract.acttyp = 1";
				if (startingPayPeriodOrPeriod.Length > 0)
				{
					// Any # the user typed is removed before the date is wrapped in #…#. For
					// example, "#x#" becomes "#x#" and not "##x##".
					sqlStatement += " And payrec.payprd = #" + startingPayPeriodOrPeriod.Replace("#", "") + "#";
				}
				if (payDate.Length > 0)
				{
					sqlStatement += " And payrec.chkdte = #" + payDate.Replace("#", "") + "#";
				}
				if (startingRecord > 0M)
				{
					// With start 120 and end 0 or 120, the filter is recnum = 120. With start 120
					// and end 130, it is the range 120 to 130.
					if (startingRecord == endingRecord || endingRecord == 0M)
					{
						sqlStatement += " And payrec.recnum = " + startingRecord.ToString();
					}
					else
					{
						sqlStatement += " And (payrec.recnum >= " + startingRecord.ToString() + " And payrec.recnum <= " + endingRecord.ToString() + ")";
					}
				}
				else if (Text1[7].Text.Length > 0)
				{
					var recordIDs = Text1[7].Text;
					Str_Pck_Txt("PayRec.RecNum", ref recordIDs);
					sqlStatement += " And " + recordIDs;
				}
				sqlStatement += " Order By payrec.recnum";

				var payrollRecordSet = new string[15];
				var lastLedgerRecord = default(decimal);
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					RowData result = connection.ReadData(sqlStatement);
					var data = result.GetFieldData();
					foreach (var payrollRecord in data)
					{

						payrollRecordSet = ConvertToStringArray(payrollRecord);

						// Values are 1-based in field order: [7] is lgrrec, [10] paybch, [13]
						// status and [14] active.
						lastLedgerRecord = Str_Num_Val(payrollRecordSet[7]);
						if (Str_Num_Val(payrollRecordSet[10]) != 0M)
						{
							payrollRecordsIncludeBatchRecord = true; //this transaction part of a summary batch
						}
						if (Str_Num_Val(payrollRecordSet[14]) > 0M)
						{
							hasTransactionsWithActiveBankingStatus = true;
						}
						if (Str_Num_Val(payrollRecordSet[13]) == 2M)
						{
							hasTransactionsWithClearedBankingStatus = true;
						}


						var statusLabel = "Open";
						if (Str_Num_Val(payrollRecordSet[13]) == 2M)
						{
							statusLabel = "Cleared";
						}
						if (Str_Num_Val(payrollRecordSet[14]) == 1M)
						{
							statusLabel = "Active";
						}
						// The columns follow the DlgTag order used by Preview: record, pay period,
						// check number, check date, "employee - name", "account - short name",
						// banking status, period and year.
						var payrollRecordData = payrollRecordSet[1] + "\t" + payrollRecordSet[2] + "\t" + payrollRecordSet[4] + "\t" + payrollRecordSet[5] + "\t" + payrollRecordSet[3] + " - " + payrollRecordSet[6] + "\t" + payrollRecordSet[11] + " - " + payrollRecordSet[12] + "\t" + statusLabel + "\t" + payrollRecordSet[8] + "\t" + payrollRecordSet[9];


						//Adds the record entry to the payroll record list
						payrollRecordsToUpdate.Add(Str_Num_Val(payrollRecordSet[1]), payrollRecordData);
						//adds the record information to the array
						if (!ledgerRecordToChange.Contains(lastLedgerRecord))
						{
							ledgerRecordToChange.Add(lastLedgerRecord);
						}
					}
				}
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return payrollRecordsToUpdate;
		}

		private static bool IsDateText(string text)
		{
			// An empty string counts as a date, so blank fields pass.
			return text.Length == 0 || DateTime.TryParse(text.Replace("#", ""), out _);
		}

		/// <summary>
		/// Returns true if any prdsts row for the period and year has a Locked posting status. It
		/// returns false when no row exists.
		/// </summary>
		private bool IsLockedPeriod(int postingPeriod, int postingYear)
		{
			var lockedPeriod = false;
			//Creates the sql string
			var sqlStatement = "Select status from prdsts where actprd = " + postingPeriod.ToString() + " And postyr = " + postingYear.ToString();
			//Creates the return variable
			var periodData = new string[3];
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				RowData result = connection.ReadData(sqlStatement);
				var data = result.GetFieldData();
				foreach (var currentData in data)
				{

					//Sets it up to where we can access it
					periodData = ConvertToStringArray(currentData);
					//Checks for post level
					if (PeriodHelper.GetPostingStatus((int)Str_Num_Val(periodData[1])) == PeriodHelper.PeriodPostingStatus.Locked)
					{
						lockedPeriod = true;
					}
				}
			}
			return lockedPeriod;
		}

		/// <summary>
		/// Fires for both radio buttons, once for the one being unchecked and once for the one
		/// being checked. It clears the inactive mode's inputs so that only one kind of criteria
		/// reaches GetPayrollRecordsToChange.
		/// </summary>
		private void rdoOption_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rdoSelectionCriteria.Checked)
			{
				this.pnlSelectionCriteria.Enabled = true;
				this.pnlSummaryBatch.Enabled = false;
				if (this.cmbBatchList.Items.Count > 0)
				{
					this.cmbBatchList.SelectedIndex = 0;
				}
			}
			else
			{
				this.pnlSummaryBatch.Enabled = true;
				this.pnlSelectionCriteria.Enabled = false;
				Text1[3].Text = string.Empty;
				Text1[1].Text = string.Empty;
				Text1[5].Text = string.Empty;
				Text1[6].Text = string.Empty;
				Text1[7].Text = string.Empty;
			}
			// This runs after the clears above, whose own change handlers may have re-enabled
			// Preview. After a mode switch, Preview therefore stays off until the next edit.
			this.btnPreview.Enabled = false;
		}

		private void Text1_TextChanged(object sender, EventArgs e)
		{
			// Any criteria edit invalidates the preview, so Change Records stays off until Preview
			// is run again. Text1[6] alone does not enable Preview.
			this.hasPreviewedRecords = false;
			this.btnPreview.Enabled = Text1[1].Text.Length > 0 || Text1[3].Text.Length > 0 || Text1[5].Text.Length > 0 || Text1[7].Text.Length > 0 || this.cmbBatchList.Text.Length > 0;
			this.btnPost.Enabled = false;
		}

		private void cmbBatchList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.hasPreviewedRecords = false;
			this.btnPreview.Enabled = Text1[1].Text.Length > 0 || Text1[3].Text.Length > 0 || Text1[5].Text.Length > 0 || Text1[7].Text.Length > 0 || this.cmbBatchList.Text.Length > 0;
			this.btnPost.Enabled = false;
		}

		private void cmbCheckingAccount_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Before a preview, the account choice alone cannot enable Change Records.
			if (this.hasPreviewedRecords)
			{
				this.btnPost.Enabled = cmbPeriod.Text.Length > 0 || cmbCheckingAccount.Text.Length > 0;
			}
		}
	}
}
