/*
 * Lets the user edit the subject, message and report attachment name used when a document is
 * emailed, and shows beside each a disabled preview with its placeholders filled from the
 * database. Before showing the form, the caller sets the public fields (owner table, record
 * numbers, document-type flags and the Default texts). Load builds messageTables from those
 * fields, fills the editable boxes and then the previews. Field tokens of the form <<table.field>>
 * come from the ImportField dialog and are inserted at the caret position remembered by the Leave
 * handlers. The update buttons check the input, store the last-used settings in MscTbl, copy the
 * texts back into the Default fields and close with OK so the caller can read them.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Core;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal class EmailClientDocumentSettings : VbxForm
	{

		/// <summary>
		/// Caption as designed, kept at Load so Shown can build the window title from it.
		/// </summary>
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Drives which tables Load puts in messageTables and which key SaveLastUsedSettings writes
		/// under.
		/// </summary>
		public string OwnerTableName = string.Empty;
		/// <summary>
		/// Tables whose &lt;&lt;table tokens ReplaceFieldInText resolves, in this order; it is also
		/// handed to ImportField. It must be filled before any preview is built.
		/// </summary>
		List<string> messageTables = new List<string>();
		/// <summary>
		/// Passed by reference to every FormManager focus and key handler here, so they all share
		/// this one value.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Caller-supplied texts, read back after an OK close; DefaultMessage stores line breaks as
		/// "|".
		/// </summary>
		public string DefaultSubject = string.Empty;
		public string DefaultMessage = string.Empty;
		public string DefaultReportFileAttachement = string.Empty;
		public string RecipientSubject = string.Empty;
		public string RecipientMessage = string.Empty;
		public string RecipientReportFileAttachement = string.Empty;
		/// <summary>
		/// Created on first use by InsertField and reused for later inserts, so the same
		/// ImportField dialog is shown each time.
		/// </summary>
		ImportField importer;
		/// <summary>
		/// Each position is the caret saved when its box lost focus, and its flag tells a saved 0
		/// (caret really at the start) from "nothing saved".
		/// </summary>
		int subjectPosition = 0;
		bool lastControlIsSubject = false;
		int messagePosition = 0;
		bool lastControlIsMessage = false;
		int fileNamePosition = 0;
		bool lastControlIsFileName = false;


		/// <summary>
		/// Record numbers used as the recnum key when placeholders are looked up; which one applies
		/// depends on the table, as traced in ReplaceFieldInText.
		/// </summary>
		public decimal ReferenceRecord = 0m;
		public decimal JobRecord = 0m;
		public decimal ClientRecord = 0m;
		public decimal VendorRecord = 0m;
		/// <summary>
		/// Set to true only by the Update All Recipients button.
		/// </summary>
		public bool UpdateAll = false;
		/// <summary>
		/// Document-type flags; they pick the MscTbl key in SaveLastUsedSettings, and IsStatement
		/// also picks the key for the report default.
		/// </summary>
		public bool IsStatement = false;
		public bool IsReminder = false;
		public bool IsLienWaiver = false;
		public bool IsProgressBilling = false;
		public bool IsTimeAndMaterials = false;
		public bool IsPurchaseOrder = false;
		public bool IsSubcontract = false;
		/// <summary>
		/// Slot 1 is Cancel, 2 is Update This Recipient and 3 is Update All Recipients; slot 0
		/// stays null, so Array.IndexOf matches the button numbers.
		/// </summary>
		void InitializeBtn_Cmd()
		{
			Btn_Cmd[1] = _Btn_Cmd_1;
			Btn_Cmd[2] = _Btn_Cmd_2;
			Btn_Cmd[3] = _Btn_Cmd_3;
		}

		// MAPPED COMPONENTS


		void InitializeText1()
		{
			// Slots 6, 5 and TextWpf 1 hold the editable subject, attachment name and message;
			// slots 1, 3 and 2 hold their disabled previews.
			Text1[1] = _Text1_1;
			Text1[2] = _Text1_2;
			Text1[3] = _Text1_3;

			Text1[5] = _Text1_5;
			Text1[6] = _Text1_6;
		}

		// MAPPED COMPONENTS

		void InitializeTextWpf()
		{
			this.TextWpf[1] = _TextWpf_1;

		}

		// MAPPED COMPONENTS
		public Button[] Btn_Cmd = new Button[4];
		public VbxTextBox[] Text1 = new VbxTextBox[8];
		public WpfTextBox[] TextWpf = new WpfTextBox[2];
		public RadioButton[] optPriority = new RadioButton[4];
		// 'unmapped controls

		private static EmailClientDocumentSettings m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter runs the constructor, so the new form registers
		/// itself as the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;
		public static EmailClientDocumentSettings DefInstance
		{
			get
			{
				// A disposed default instance is replaced by a new one rather than being returned.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new EmailClientDocumentSettings();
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

		public EmailClientDocumentSettings()
		{
			// Outside the DefInstance getter, a form becomes the default instance only when none
			// exists yet and this form's type declares the program's entry point.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// EntryPoint is null when the executing assembly has no entry point; the
					// resulting exception is logged and the form simply does not become the
					// default.
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception excep)
					{
						Log.Exception(excep); // assume something wrong with this
					}
				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// 'fill the arrays ...
			InitializeBtn_Cmd();

			// These fills must follow InitializeComponent, because the slots copy references to
			// controls that it creates.
			InitializeText1();
			InitializeTextWpf();
		}


		// 'Form overrides dispose to clean up the component list.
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
		private System.Windows.Forms.Button _Btn_Cmd_1;
		private System.Windows.Forms.Button _Btn_Cmd_2;
		private System.Windows.Forms.Panel panel1;

		public VbxPanel pnlSubject;

		public VbxTextBox _Text1_6;

		public System.Windows.Forms.Label lblSubject;
		private System.Windows.Forms.Button _Btn_Cmd_3;
		public System.Windows.Forms.Button btnSaveReportEmailSettings;
		public VbxPanel pnlMessage;
		public VbxPanel pnlFileName;

		public VbxTextBox _Text1_5;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.Label label2;
		public VbxTextBox _Text1_1;
		public VbxTextBox _Text1_2;
		public VbxTextBox _Text1_3;
		private System.Windows.Forms.Button btnInsertSubjectField;
		private System.Windows.Forms.Button btnInsertMessageField;
		private System.Windows.Forms.Button btnInsertReportNameField;
		private WpfTextBox _TextWpf_1;
		private System.Windows.Forms.Button btnSpellCheck;

		// 'NOTE: The following procedure is required by the Windows Form Designer
		// 'It can be modified using the Windows Form Designer.  
		// 'Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat StringFormat3 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnSaveReportEmailSettings = new System.Windows.Forms.Button();
			this._Btn_Cmd_1 = new System.Windows.Forms.Button();
			this._Btn_Cmd_2 = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this._Btn_Cmd_3 = new System.Windows.Forms.Button();
			this.pnlSubject = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lblSubject = new System.Windows.Forms.Label();
			this.btnInsertSubjectField = new System.Windows.Forms.Button();
			this.btnInsertMessageField = new System.Windows.Forms.Button();
			this.pnlMessage = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.btnSpellCheck = new System.Windows.Forms.Button();
			this._TextWpf_1 = new ZalriRix.MasterBuilder.CodePort.Controls.WpfTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.pnlFileName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.btnInsertReportNameField = new System.Windows.Forms.Button();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.pnlSubject.SuspendLayout();
			this.pnlMessage.SuspendLayout();
			this.pnlFileName.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSaveReportEmailSettings
			// 
			this.btnSaveReportEmailSettings.BackColor = System.Drawing.SystemColors.Control;
			this.btnSaveReportEmailSettings.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSaveReportEmailSettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSaveReportEmailSettings.Location = new System.Drawing.Point(16, 7);
			this.btnSaveReportEmailSettings.Name = "btnSaveReportEmailSettings";
			this.btnSaveReportEmailSettings.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSaveReportEmailSettings.Size = new System.Drawing.Size(158, 25);
			this.btnSaveReportEmailSettings.TabIndex = 3;
			this.btnSaveReportEmailSettings.TabStop = false;
			this.btnSaveReportEmailSettings.Text = "Save as Report Default";
			this.ToolTip1.SetToolTip(this.btnSaveReportEmailSettings, "View or change the email settings used for emailing reports");
			this.btnSaveReportEmailSettings.UseVisualStyleBackColor = true;
			this.btnSaveReportEmailSettings.Click += new System.EventHandler(this.btnSaveReportEmailSettings_Click);
			// 
			// _Btn_Cmd_1
			// 
			this._Btn_Cmd_1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_1.Location = new System.Drawing.Point(723, 6);
			this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
			this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_1.Size = new System.Drawing.Size(80, 25);
			this._Btn_Cmd_1.TabIndex = 2;
			this._Btn_Cmd_1.Text = "Cancel";
			this._Btn_Cmd_1.UseVisualStyleBackColor = true;
			this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
			// 
			// _Btn_Cmd_2
			// 
			this._Btn_Cmd_2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_2.Location = new System.Drawing.Point(563, 6);
			this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
			this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_2.Size = new System.Drawing.Size(157, 25);
			this._Btn_Cmd_2.TabIndex = 1;
			this._Btn_Cmd_2.Text = "Update This Recipient";
			this._Btn_Cmd_2.UseVisualStyleBackColor = true;
			this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnSaveReportEmailSettings);
			this.panel1.Controls.Add(this._Btn_Cmd_2);
			this.panel1.Controls.Add(this._Btn_Cmd_1);
			this.panel1.Controls.Add(this._Btn_Cmd_3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 349);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(821, 48);
			this.panel1.TabIndex = 3;
			this.panel1.Click += new System.EventHandler(this.Btn_Cmd_Click);
			// 
			// _Btn_Cmd_3
			// 
			this._Btn_Cmd_3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._Btn_Cmd_3.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_3.Location = new System.Drawing.Point(408, 6);
			this._Btn_Cmd_3.Name = "_Btn_Cmd_3";
			this._Btn_Cmd_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_3.Size = new System.Drawing.Size(151, 25);
			this._Btn_Cmd_3.TabIndex = 0;
			this._Btn_Cmd_3.Text = "Update All Recipients";
			this._Btn_Cmd_3.UseVisualStyleBackColor = true;
			this._Btn_Cmd_3.Click += new System.EventHandler(this.Btn_Cmd_Click);
			// 
			// pnlSubject
			// 
			this.pnlSubject.BackColor = System.Drawing.SystemColors.Control;
			this.pnlSubject.Controls.Add(this._Text1_1);
			this.pnlSubject.Controls.Add(this._Text1_6);
			this.pnlSubject.Controls.Add(this.lblSubject);
			this.pnlSubject.Controls.Add(this.btnInsertSubjectField);
			this.pnlSubject.CurrentX = 0;
			this.pnlSubject.CurrentY = 0;
			this.pnlSubject.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlSubject.DataField = "";
			this.pnlSubject.Dock = DockStyle.Top;
			this.pnlSubject.DrawMode = 0;
			this.pnlSubject.DrawStyle = 0;
			this.pnlSubject.DrawWidth = 1;
			this.pnlSubject.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlSubject.FillStyle = 0;
			this.pnlSubject.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlSubject.Location = new System.Drawing.Point(0, 0);
			this.pnlSubject.MouseIcon = null;
			this.pnlSubject.Name = "pnlSubject";
			this.pnlSubject.PaintBackground = true;
			this.pnlSubject.Redraw = true;
			this.pnlSubject.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pnlSubject.Size = new System.Drawing.Size(821, 102);
			this.pnlSubject.TabIndex = 0;
			StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat1.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this.pnlSubject.TextWidthStringFormat = StringFormat1;
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "";
			this._Text1_1.Enabled = false;
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(175, 50);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(521, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 0;
			this._Text1_1.TabStop = false;
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = false;
			this._Text1_6.DataField = "";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(175, 26);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(521, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 0;
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new EventHandler(this.Text1_Leave);
			// 
			// lblSubject
			// 
			this.lblSubject.BackColor = System.Drawing.SystemColors.Control;
			this.lblSubject.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSubject.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblSubject.Location = new System.Drawing.Point(12, 29);
			this.lblSubject.Name = "lblSubject";
			this.lblSubject.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSubject.Size = new System.Drawing.Size(159, 15);
			this.lblSubject.TabIndex = 20;
			this.lblSubject.Text = "* Subject";
			this.lblSubject.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnInsertSubjectField
			// 
			this.btnInsertSubjectField.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnInsertSubjectField.BackColor = System.Drawing.SystemColors.Control;
			this.btnInsertSubjectField.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnInsertSubjectField.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnInsertSubjectField.Location = new System.Drawing.Point(702, 24);
			this.btnInsertSubjectField.Name = "btnInsertSubjectField";
			this.btnInsertSubjectField.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnInsertSubjectField.Size = new System.Drawing.Size(100, 25);
			this.btnInsertSubjectField.TabIndex = 1;
			this.btnInsertSubjectField.Text = "Insert a Field";
			this.btnInsertSubjectField.UseVisualStyleBackColor = true;
			this.btnInsertSubjectField.Click += new System.EventHandler(this.btnInsertSubjectField_Click);
			// 
			// btnInsertMessageField
			// 
			this.btnInsertMessageField.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnInsertMessageField.BackColor = System.Drawing.SystemColors.Control;
			this.btnInsertMessageField.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnInsertMessageField.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnInsertMessageField.Location = new System.Drawing.Point(702, -1);
			this.btnInsertMessageField.Name = "btnInsertMessageField";
			this.btnInsertMessageField.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnInsertMessageField.Size = new System.Drawing.Size(100, 25);
			this.btnInsertMessageField.TabIndex = 1;
			this.btnInsertMessageField.Text = "Insert a Field";
			this.btnInsertMessageField.UseVisualStyleBackColor = true;
			this.btnInsertMessageField.Click += new System.EventHandler(this.btnInsertMessageField_Click);
			// 
			// pnlMessage
			// 
			this.pnlMessage.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
			this.pnlMessage.BackColor = System.Drawing.SystemColors.Control;
			this.pnlMessage.Controls.Add(this.btnSpellCheck);
			this.pnlMessage.Controls.Add(this._TextWpf_1);
			this.pnlMessage.Controls.Add(this.btnInsertMessageField);
			this.pnlMessage.Controls.Add(this.label2);
			this.pnlMessage.Controls.Add(this._Text1_2);
			this.pnlMessage.CurrentX = 0;
			this.pnlMessage.CurrentY = 0;
			this.pnlMessage.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlMessage.DataField = "";
			this.pnlMessage.DrawMode = 0;
			this.pnlMessage.DrawStyle = 0;
			this.pnlMessage.DrawWidth = 1;
			this.pnlMessage.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlMessage.FillStyle = 0;
			this.pnlMessage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlMessage.Location = new System.Drawing.Point(0, 101);
			this.pnlMessage.MouseIcon = null;
			this.pnlMessage.Name = "pnlMessage";
			this.pnlMessage.PaintBackground = true;
			this.pnlMessage.Redraw = true;
			this.pnlMessage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pnlMessage.Size = new System.Drawing.Size(821, 147);
			this.pnlMessage.TabIndex = 1;
			StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat2.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.pnlMessage.TextWidthStringFormat = StringFormat2;
			// 
			// btnSpellCheck
			// 
			this.btnSpellCheck.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSpellCheck.BackColor = System.Drawing.SystemColors.Control;
			this.btnSpellCheck.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSpellCheck.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSpellCheck.Location = new System.Drawing.Point(702, 28);
			this.btnSpellCheck.Name = "btnSpellCheck";
			this.btnSpellCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSpellCheck.Size = new System.Drawing.Size(100, 25);
			this.btnSpellCheck.TabIndex = 2;
			this.btnSpellCheck.Text = "Check Spelling";
			this.btnSpellCheck.UseVisualStyleBackColor = true;
			this.btnSpellCheck.Click += new System.EventHandler(this.btnSpellCheck_Click);
			// 
			// _TextWpf_1
			// 
			this._TextWpf_1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
			this._TextWpf_1.BackColor = System.Drawing.SystemColors.Window;
			this._TextWpf_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._TextWpf_1.DataChanged = true;
			this._TextWpf_1.DataField = "";
			this._TextWpf_1.FontSize = 9;
			this._TextWpf_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._TextWpf_1.HasChangeHistory = false;
			this._TextWpf_1.HasSecurity = false;
			this._TextWpf_1.KillF7Default = false;
			this._TextWpf_1.Location = new System.Drawing.Point(175, 0);
			this._TextWpf_1.Multiline = true;
			this._TextWpf_1.Name = "_TextWpf_1";
			this._TextWpf_1.ReadOnly = false;
			this._TextWpf_1.SelectedText = "";
			this._TextWpf_1.SelectionLength = 0;
			this._TextWpf_1.SelectionStart = 0;
			this._TextWpf_1.Size = new System.Drawing.Size(521, 72);
			this._TextWpf_1.SpellCheck = false;
			this._TextWpf_1.TabIndex = 0;
			this._TextWpf_1.Tag = "ND";
			this._TextWpf_1.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
			this._TextWpf_1.WordWrap = true;
			this._TextWpf_1.PassBackKeyDownEvent += new WpfTextBox.PassBackKeyDownDelegate(this.TextWpf_KeyDown);
			this._TextWpf_1.PassBackKeyPressEvent += new WpfTextBox.PassBackKeyPressDelegate(this.TextWpf_KeyPress);
			this._TextWpf_1.Enter += new EventHandler(this.TextWpf_Enter);
			this._TextWpf_1.Leave += new EventHandler(this.TextWpf_Leave);
			this._TextWpf_1.Child = new System.Windows.Controls.TextBox();
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label2.Location = new System.Drawing.Point(13, 2);
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label2.Size = new System.Drawing.Size(158, 15);
			this.label2.TabIndex = 24;
			this.label2.Text = "Message:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "";
			this._Text1_2.Enabled = false;
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(175, 75);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Multiline = true;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(521, 72);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 1;
			this._Text1_2.TabStop = false;
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new EventHandler(this.Text1_Leave);
			// 
			// pnlFileName
			// 
			this.pnlFileName.BackColor = System.Drawing.SystemColors.Control;
			this.pnlFileName.Controls.Add(this._Text1_3);
			this.pnlFileName.Controls.Add(this.btnInsertReportNameField);
			this.pnlFileName.Controls.Add(this._Text1_5);
			this.pnlFileName.Controls.Add(this.label4);
			this.pnlFileName.CurrentX = 0;
			this.pnlFileName.CurrentY = 0;
			this.pnlFileName.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlFileName.DataField = "";
			this.pnlFileName.Dock = DockStyle.Bottom;
			this.pnlFileName.DrawMode = 0;
			this.pnlFileName.DrawStyle = 0;
			this.pnlFileName.DrawWidth = 1;
			this.pnlFileName.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlFileName.FillStyle = 0;
			this.pnlFileName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlFileName.Location = new System.Drawing.Point(0, 247);
			this.pnlFileName.MouseIcon = null;
			this.pnlFileName.Name = "pnlFileName";
			this.pnlFileName.PaintBackground = true;
			this.pnlFileName.Redraw = true;
			this.pnlFileName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pnlFileName.Size = new System.Drawing.Size(821, 102);
			this.pnlFileName.TabIndex = 2;
			StringFormat3.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat3.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			StringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat3.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat3.Trimming = System.Drawing.StringTrimming.None;
			this.pnlFileName.TextWidthStringFormat = StringFormat3;
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = false;
			this._Text1_3.DataField = "";
			this._Text1_3.Enabled = false;
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(175, 52);
			this._Text1_3.MaxLength = 200;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(521, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 2;
			this._Text1_3.TabStop = false;
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new EventHandler(this.Text1_Leave);
			// 
			// btnInsertReportNameField
			// 
			this.btnInsertReportNameField.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnInsertReportNameField.BackColor = System.Drawing.SystemColors.Control;
			this.btnInsertReportNameField.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnInsertReportNameField.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnInsertReportNameField.Location = new System.Drawing.Point(702, 26);
			this.btnInsertReportNameField.Name = "btnInsertReportNameField";
			this.btnInsertReportNameField.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnInsertReportNameField.Size = new System.Drawing.Size(100, 25);
			this.btnInsertReportNameField.TabIndex = 1;
			this.btnInsertReportNameField.Text = "Insert a Field";
			this.btnInsertReportNameField.UseVisualStyleBackColor = true;
			this.btnInsertReportNameField.Click += new System.EventHandler(this.btnInsertReportNameField_Click);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.AppStarting;
			this._Text1_5.DataChanged = false;
			this._Text1_5.DataField = "";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(175, 28);
			this._Text1_5.MaxLength = 200;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(521, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 0;
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new EventHandler(this.Text1_Leave);
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label4.Location = new System.Drawing.Point(3, 31);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(168, 15);
			this.label4.TabIndex = 187;
			this.label4.Text = "* Report Attachment Name";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// EmailClientDocumentSettings
			// 
			this.AcceptButton = this._Btn_Cmd_2;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(821, 397);
			this.Controls.Add(this.pnlFileName);
			this.Controls.Add(this.pnlMessage);
			this.Controls.Add(this.pnlSubject);
			this.Controls.Add(this.panel1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 22);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(700, 400);
			this.Name = "EmailClientDocumentSettings";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "ND";
			this.Text = "Document Email Settings";
			this.FormClosed += new FormClosedEventHandler(this.EmailClientDocumentSettings_FormClosed);
			this.Load += new EventHandler(this.EmailClientDocumentSettings_Load);
			this.Shown += new EventHandler(this.InvoiceEmailSettings_Shown);
			this.Resize += new EventHandler(this.EmailClientDocumentSettings_Resize);
			this.panel1.ResumeLayout(false);
			this.pnlSubject.ResumeLayout(false);
			this.pnlSubject.PerformLayout();
			this.pnlMessage.ResumeLayout(false);
			this.pnlMessage.PerformLayout();
			this.pnlFileName.ResumeLayout(false);
			this.pnlFileName.PerformLayout();
			this.ResumeLayout(false);

		}

		void EmailClientDocumentSettings_Load(System.Object eventSender, System.EventArgs eventArgs)
		{			
			// Saved before FormManager.Frm_Frm_Lod runs, so Shown can build its title from the
			// designed caption.
			formBasicCaption = this.Text;
			int args = 0;
			FormManager.Frm_Frm_Lod(ref args, "mscfld", this, false);
            // initialize panel sizes so it is proportional to the form size
			this.pnlMessage.Top = this.pnlSubject.Bottom;
            // The message panel fills the gap between the subject and file-name panels.
            pnlMessage.Height = pnlFileName.Top - pnlMessage.Top;
            // The message box takes half the panel, minus 1, and its preview fills the rest. For
            // example, a height of 147 gives a box of 72, a preview top of 73 and a preview height
            // of 74; Resize repeats this split.
            TextWpf[1].Height = (pnlMessage.Height / 2) - 1;
            Text1[2].Top = TextWpf[1].Bottom + 1;
            Text1[2].Height = pnlMessage.Height - Text1[2].Top;
			Text1[2].BackColor = this.BackColor;

            // Every text box ends 4 DPI-scaled pixels short of the Insert a Field buttons.
            int widthToUse = btnInsertSubjectField.Left - Text1[6].Left - (int)(4 * GlobalConstants.dpiFactor);
			Text1[6].Width = widthToUse;
			Text1[1].Width = widthToUse;
            TextWpf[1].Width = widthToUse;
			Text1[5].Width = widthToUse;
			Text1[3].Width = widthToUse;
			// Only supervisors can save these texts as the report default.
			if(!Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				btnSaveReportEmailSettings.Visible = false;
			}
			Text1[6].Text = DefaultSubject;
			// Stored messages use "|" for line breaks; this turns them back into real breaks, and
			// Btn_Cmd_Click reverses the conversion.
			TextWpf[1].Text = DefaultMessage.Replace("|", "\r\n");
			Text1[5].Text = DefaultReportFileAttachement;

			// Named owner tables are tested before IsLienWaiver, so the lien-waiver list applies
			// only when the owner is none of srvinv, pchord, subcon, acrinv or aiafrm. Any owner
			// not listed gets actrec and reccln.
			if(OwnerTableName == "srvinv")
			{
				messageTables.Add("srvinv");
				messageTables.Add("reccln");
            }
			else if(OwnerTableName == "pchord")
			{
				messageTables.Add("pchord");
				messageTables.Add("actpay");
				messageTables.Add("actrec");
            }
			else if(OwnerTableName == "subcon")
			{
				messageTables.Add("subcon");
				messageTables.Add("actpay");
				messageTables.Add("actrec");
			}
			else if(OwnerTableName == "acrinv")
			{
				messageTables.Add("actrec");
				messageTables.Add("reccln");
				messageTables.Add("acrinv");
				messageTables.Add("jobphs");
			}
            else if (OwnerTableName == "aiafrm")
            {
                messageTables.Add("aiafrm");
                messageTables.Add("actrec");
            }
            else if (IsLienWaiver)
            {
				messageTables.Add("actrec");
				messageTables.Add("actpay");
			}
			else if(OwnerTableName == "reccln")
			{
				messageTables.Add("reccln");
			}
			else
			{
				messageTables.Add("actrec");
				messageTables.Add("reccln");
			}
			// The previews are built only after messageTables is filled, because
			// ReplaceFieldInText resolves tokens only for the tables in that list.
			this.Text1[3].Text = ReplaceFieldInText(Text1[5].Text);
			this.Text1[1].Text = ReplaceFieldInText(Text1[6].Text);

			this.Text1[2].Text = ReplaceFieldInText(TextWpf[1].Text);

            WindowState = FormManager.GetDefaultWindowState(this);
		}

		/// <summary>
		/// Btn_Cmd indexes: 1 is Cancel, 2 updates this recipient, 3 updates all recipients. A
		/// sender that is not in the array, such as the button bar itself, is ignored.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// panel1's Click is also wired here; the panel is not in the array, so IndexOf returns
			// -1 and the click is ignored.
			object[] tmpArray = this.Btn_Cmd;
			if (Array.IndexOf(tmpArray, eventSender) == -1)
			{
				return;
			}
			// Cancel wants to not update and close
            if (Array.IndexOf(tmpArray, eventSender) != 1)
            {
                // Both update buttons require a non-blank subject and attachment name. A failed
                // check shows a message, puts focus on the box and leaves the form open.
                if (Text1[6].Text.Trim().Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to update. Missing required email Subject.");
                    FormManager.Frm_Set_Fcs(Text1[6]);
                    return;
                }

                if (Text1[5].Text.Trim().Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to update. Missing required Report Attachment Name.");
                    FormManager.Frm_Set_Fcs(Text1[5]);
                    return;
                }

                if (Array.IndexOf(tmpArray, eventSender) == 3)
                {
                    this.UpdateAll = true;
                }
				// Line breaks become "|" so the message fits the same format that Load reads back.
				string TextBoxContents = TextWpf[1].Text.Replace("\r\n", "|");
                SaveLastUsedSettings(TextBoxContents);
                DefaultSubject = Text1[6].Text;
				DefaultMessage = TextBoxContents;
				DefaultReportFileAttachement = Text1[5].Text;
				// Cancel skips this block and closes with the Cancel result set on its button in
				// the designer.
				this.DialogResult = DialogResult.OK;
            }
			Close();
		}

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] tmpArray = this.Text1;
			FormManager.Frm_Txt_Gfc(ref Changes, tmpArray[Array.IndexOf(tmpArray, eventSender)]);
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Integer division by 0x10000 moves the modifier bits down. Shift, Control and Alt
			// become 1, 2 and 4, so Ctrl+Shift+A (KeyData 0x30041) gives 3.
			int Shift = ((int) eventArgs.KeyData / 0x10000);
            VbxTextBox[] tmpArray = this.Text1;
            FormManager.Frm_Key_Dwn(tmpArray[Array.IndexOf(tmpArray, eventSender)], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// ESC key ...
			if (KeyAscii == 27)
			{
				// cancel ...
				KeyAscii = 0;
				// Escape acts as the Cancel button and closes the form without saving.
				Btn_Cmd_Click(Btn_Cmd[1], eventArgs);
			}
			if (KeyAscii == 13)
			{
				// RETURN key
				object[] tmpArray = Text1;
				if (Array.IndexOf(tmpArray, eventSender) != 7)
				{
					KeyAscii = 0;
					// Return sends a Tab keystroke, so focus moves to the next control.
					SendKeys.Send("{TAB}");
				}
			}
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            VbxTextBox[] tmpArray = this.Text1;
            FormManager.Frm_Txt_Lfc(tmpArray[Array.IndexOf(tmpArray, eventSender)]);
			// The saved caret and the preview refresh run only when this box's form has the same
			// caption as the active form. Losing focus to another window, such as the ImportField
			// dialog, leaves the saved state alone.
			if(Form.ActiveForm != null)
			{
				tmpArray = this.Text1;
                if (tmpArray[Array.IndexOf(tmpArray, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                {
                    // All three flags are cleared first, so only the box left most recently counts
                    // as "last"; this also drops a flag saved earlier for the message box.
                    lastControlIsSubject = false;
                    lastControlIsMessage = false;
                    lastControlIsFileName = false;
                    tmpArray = Text1;
                    if (Array.IndexOf(tmpArray, eventSender) == 6)
                    {
                        lastControlIsSubject = true;
                        // The caret is saved here because pressing an Insert a Field button moves
                        // focus away from the box.
                        subjectPosition = Text1[6].SelectionStart;
                        Text1[1].Text = ReplaceFieldInText(Text1[6].Text);
                    }
                    tmpArray = Text1;
                    if (Array.IndexOf(tmpArray, eventSender) == 5)
                    {
                        lastControlIsFileName = true;
                        fileNamePosition = Text1[5].SelectionStart;
                        Text1[3].Text = ReplaceFieldInText(Text1[5].Text);
                    }

                }
            }
		}

		private void TextWpf_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			WpfTextBox[] tmpArray = this.TextWpf;
			FormManager.Frm_Txt_Gfc_SpellChecker(ref Changes, tmpArray[Array.IndexOf(tmpArray, eventSender)]);
		}

		private void TextWpf_KeyDown(System.Object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
		{
            WpfTextBox[] tmpArray = this.TextWpf;
			FormManager.Frm_Key_Dwn_SpellChecker(tmpArray[Array.IndexOf(tmpArray, eventSender)], eventArgs.Key, ref Changes);
		}

        private void TextWpf_KeyPress(System.Object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
		{
            if(eventArgs.Key == System.Windows.Input.Key.Escape)
            {
                // Escape in the message box sends Alt+F4 to close the active window.
                SendKeys.Send("%{F4}");
            }
		}

		private void TextWpf_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int args = 0;
			WpfTextBox[] tmpArray = this.TextWpf;
			args = FormManager.Frm_Txt_Lfc(tmpArray[Array.IndexOf(tmpArray, eventSender)]);
			tmpArray = this.TextWpf;
			// Unlike Text1_Leave, this sets only the message flag and does not check which form is
			// active.
			if(Array.IndexOf(tmpArray, eventSender) == 1)
			{
				lastControlIsMessage = true;
                messagePosition = TextWpf[1].SelectionStart;
				Text1[2].Text = ReplaceFieldInText(TextWpf[1].Text);
			}
		}

		private void InvoiceEmailSettings_Shown(object sender, EventArgs e)
		{
			// The title is recomputed after the form is shown, when its width is known.
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}


		
		/// <summary>
		/// Shows the field picker modally and returns the chosen field wrapped as
		/// &lt;&lt;...&gt;&gt;. It returns an empty string when nothing was picked or the picked
		/// value is not 13 characters long.
		/// </summary>
		internal string InsertField()
		{
			string retVal = string.Empty;

			List<ZalriRix.MasterBuilder.Reporting.CalcField> calcFields = new List<ZalriRix.MasterBuilder.Reporting.CalcField>();

			if(importer == null)
			{
				importer = new ImportField(this.OwnerTableName, calcFields, messageTables);
			}

			importer.ShowDialog(this);

			// DlgRtn is cleared after it is read, so a value left from an earlier pick cannot be
			// inserted again.
			string temp = GlobalConstants.DlgRtn;
            GlobalConstants.DlgRtn = string.Empty;
			if (temp.Length > 0)
			{
				// Keeps the second tab-separated part of the picker's result.
				temp = MBString.Str_Nxt_Str(2, ref temp, "\t");
				// If it is not a special (13 character) field, it cannot be processed. Ignore the field.
				if (temp.Length == 13)
				{
					// A 13-character value has the table.field shape ReplaceFieldInText expects
					// (six letters, a dot, six letters), for example <<srvinv.invnum>>.
					retVal = "<<" + temp + ">>";
				}

			}
			return retVal;
		}

		/// <summary>
		/// Inserts a picked field into the message and puts the caret just after the inserted
		/// token.
		/// </summary>
		private void mnuInsertFieldMessage_Click(object sender, EventArgs e)
		{
			string tempText = InsertField();
			if (tempText.Length > 0)
			{
				int cursorX = 0;
				InsertMessageText(ref cursorX, tempText);
				//Decide where the cursor should go to when all is said and done
				cursorX += tempText.Length;
				// cursorX starts as the old caret and then adds the token length. With the leading
				// space, this lands on the token's last ">". For example, a caret of 7 and a
				// 17-character token give 24, which is ">", so the caret moves to 25. A token
				// placed at the very start loses its leading space to Trim and needs no step.
				if(TextWpf[1].Text.Length >= cursorX + 1)
				{
					if(TextWpf[1].Text.Substring(cursorX, 1) == ">")
					{
						cursorX++;
					}
				}
				TextWpf[1].SelectionStart = cursorX;
			}
		}

		/// <summary>
		/// Same steps as mnuInsertFieldMessage_Click, applied to the subject box.
		/// </summary>
		private void mnuInsertFieldSubject_Click(object sender, EventArgs e)
		{
			string tempText = InsertField();
			if (tempText.Length > 0)
			{
				int cursorX = 0;
				InsertSubjectText(ref cursorX, tempText);
				//Decide where the cursor should go to when all is said and done
				cursorX += tempText.Length;
				if(Text1[6].Text.Length >= cursorX + 1)
				{
					if(Text1[6].Text.Substring(cursorX, 1) == ">")
					{
						cursorX++;
					}
				}
				Text1[6].SelectionStart = cursorX;
			}
		}

		/// <summary>
		/// Same steps as mnuInsertFieldMessage_Click, applied to the attachment-name box.
		/// </summary>
		private void mnuInsertFieldFileName_Click(object sender, EventArgs e)
		{
			string tempText = InsertField();
			if (tempText.Length > 0)
			{
				int cursorX = 0;
				InsertFileNameText(ref cursorX, tempText);
				//Decide where the cursor should go to when all is said and done
				cursorX += tempText.Length;
				if(Text1[5].Text.Length >= cursorX + 1)
				{
					if(Text1[5].Text.Substring(cursorX, 1) == ">")
					{
						cursorX++;
					}
				}
				Text1[5].SelectionStart = cursorX;
			}
		}

		/// <summary>
		/// Returns the old caret through cursorX. With no selection, the token is padded with a
		/// space on each side; the text from the caret onward, including any selected text, is kept
		/// after the token.
		/// </summary>
		private void InsertMessageText(ref int cursorX, string tempText)
		{
			string tempFront = string.Empty;
			cursorX = TextWpf[1].SelectionStart;
			if(TextWpf[1].SelectionLength == 0)
			{
				tempFront = " ";
			}
			this.TextWpf[1].Text = TextWpf[1].Text.Substring(0, System.Math.Min(TextWpf[1].Text.Length, TextWpf[1].SelectionStart)) + tempFront + tempText + tempFront + TextWpf[1].Text.Substring(TextWpf[1].SelectionStart);
			// Collapses the double spaces that padding creates and trims the ends. For example,
			// "Invoice" + " " + token + " " + " due" becomes "Invoice <<srvinv.invnum>> due".
			this.TextWpf[1].Text = TextWpf[1].Text.Replace("  ", " ").Trim();
		}

		/// <summary>
		/// Same steps as InsertMessageText, applied to the subject box.
		/// </summary>
		private void InsertSubjectText(ref int cursorX, string tempText)
		{
			string tempFront = string.Empty;
			cursorX = Text1[6].SelectionStart;
			if(Text1[6].SelectionLength == 0)
			{
				tempFront = " ";
			}
			this.Text1[6].Text = Text1[6].Text.Substring(0, System.Math.Min(Text1[6].Text.Length, Text1[6].SelectionStart)) + tempFront + tempText + tempFront + Text1[6].Text.Substring(Text1[6].SelectionStart);
			this.Text1[6].Text = Text1[6].Text.Replace("  ", " ").Trim();
		}

		/// <summary>
		/// Same steps as InsertMessageText, applied to the attachment-name box.
		/// </summary>
		private void InsertFileNameText(ref int cursorX, string tempText)
		{
			string tempFront = string.Empty;
			cursorX = Text1[5].SelectionStart;
			if(Text1[5].SelectionLength == 0)
			{
				tempFront = " ";
			}
			this.Text1[5].Text = Text1[5].Text.Substring(0, System.Math.Min(Text1[5].Text.Length, Text1[5].SelectionStart)) + tempFront + tempText + tempFront + Text1[5].Text.Substring(Text1[5].SelectionStart);
			this.Text1[5].Text = Text1[5].Text.Replace("  ", " ").Trim();
		}

		/// <summary>
		/// Returns the text with each &lt;&lt;table.field&gt;&gt; token whose table is in
		/// messageTables replaced by that field's value. Tokens for other tables are left as they
		/// are, and a table with no lookup case below is replaced by an empty string.
		/// </summary>
		private string ReplaceFieldInText(string entryText)
		{
			string pastedText = entryText;

			if (pastedText.Contains("<<") && pastedText.Contains(">>"))
			{
				foreach(string dbTable in messageTables)
				{
					while (pastedText.Contains("<<" + dbTable))
					{
						// The text must reach at least the first ">" of a 17-character token that
						// starts at the match.
						if(pastedText.Length > (pastedText.IndexOf("<<" + dbTable) + 15))
						{

							// Offset 9 skips "<<" (2), a six-letter table name (6) and "." (1).
							// For "Inv <<srvinv.invnum>>", the match is at 4 and the field is the
							// six characters from 13, "invnum".
							string fieldName = pastedText.Substring(pastedText.IndexOf("<<" + dbTable) + 9, System.Math.Min(pastedText.Length, 6));
							string newText = string.Empty;
							// A new connection is opened for each token that is resolved.
							using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
							{
								// The record-number field used as recnum depends on the table. The
								// document tables and actpay use ReferenceRecord, actrec uses
								// JobRecord and reccln uses ClientRecord.
								switch (dbTable)
								{
									case "srvinv":
									case "acrinv":
									case "pchord":
									case "subcon":
										newText = MiddleMan.GetField(connection, dbTable, fieldName, ReferenceRecord.ToString(), "recnum");										
										break;
									case "actrec":
										newText = MiddleMan.GetField(connection, dbTable, fieldName, JobRecord.ToString(), "recnum");										
										break;
									case "actpay":
										newText = MiddleMan.GetField(connection, dbTable, fieldName, ReferenceRecord.ToString(), "recnum");										
										break;
									case "reccln":
										newText = MiddleMan.GetField(connection, dbTable, fieldName, ClientRecord.ToString(), "recnum");										
										break;
									// The phase number is read from the acrinv row for
									// ReferenceRecord and combined with JobRecord to find the
									// jobphs row.
									case "jobphs":
										string phaseNumber = MiddleMan.GetField(connection, "acrinv", "phsnum", ReferenceRecord.ToString(), "recnum");
										Dictionary<string, string> whereClause = new Dictionary<string, string>();
										whereClause.Add("recnum", JobRecord.ToString().ToString());
										whereClause.Add("phsnum", phaseNumber);
										newText = MiddleMan.GetField(connection, dbTable, fieldName, whereClause);
										break;
								}
							}

							// Replace changes every occurrence of the same token at once, so each
							// distinct field is looked up only once.
							string replacedText = pastedText.Replace("<<" + dbTable + "." + fieldName + ">>", newText);
							// If no full token matched, such as "<<srvinv" not followed by
							// ".field>>", the text is unchanged; breaking here stops the while
							// loop from repeating forever.
							if (replacedText == pastedText)
							{
								break;
							}
							pastedText = replacedText;
						}
						else
						{
							break;
						}
					}
				}
			}
			return pastedText;
		}

        private void btnSaveReportEmailSettings_Click(object sender, EventArgs e)
        {
			string dtNameKey = string.Empty;

			if(this.IsStatement)
			{
				// The key is the prefix plus the uppercased report file name, padded to 150
				// characters by Str_Pad_Wrd and uppercased again.
				dtNameKey = MBString.Str_Pad_Wrd("StatementEmailSettings" + GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper();			
			}
			else
			{
				dtNameKey = MBString.Str_Pad_Wrd("DocumentEmailSettings" + GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper();
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
				    {
						// The three texts are joined with CHR165; unlike SaveLastUsedSettings, the
						// message keeps its line breaks as typed.
						string dtaLin = this.Text1[6].Text + GlobalValues.CHR165 + this.TextWpf[1].Text + GlobalValues.CHR165 + this.Text1[5].Text;

						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", dtaLin, dtNameKey, "dtanme");

                        transaction.Commit();
                    }
                }
                catch (SQLException sqlExp)
                {
					// On a SQLException, Commit is not reached; the error is logged and shown to
					// the user.
					Log.Exception(sqlExp);
                    MessageStrings.ShowSQLErrorMessage(sqlExp.Message);
                }
            }
        }

        /// <summary>
        /// Picks the MscTbl key for the last-used settings; a later check overrides an earlier one.
        /// The order of precedence, highest first, is Subcontract, PurchaseOrder, TimeAndMaterials,
        /// ProgressBilling, LienWaiver, Reminder, Statement, then the srvinv owner. For example,
        /// IsStatement and IsPurchaseOrder together give LastPOEmailSettings.
        /// </summary>
        private void SaveLastUsedSettings(string message)
		{
            string dtNameKey = "LastARDocumentEmailSettings";

			if(OwnerTableName == "srvinv")
			{
                dtNameKey = "LastSRDocumentEmailSettings";
			}

			if(this.IsStatement)
			{
				if(OwnerTableName.ToLower() == "actrec")
				{
					dtNameKey = "LastARStatementEmailSettings";
				}
				else
				{
                    dtNameKey = "LastStatementEmailSettings";
				}
			}

			if(this.IsReminder)
			{
				dtNameKey = "LastReminderEmailSettings";

				if(OwnerTableName == "reccln")
				{
					dtNameKey = "LastServiceReminderEmailSettings";
				}
			}

            if (this.IsLienWaiver)
			{
                dtNameKey = "LastLienWaiverEmailSettings";
			}

			if(this.IsProgressBilling)
			{
				dtNameKey = "LastProgressBillingEmailSettings";
			}

			if(this.IsTimeAndMaterials)
			{
				dtNameKey = "LastTimeAndMaterialsEmailSettings";
			}

			if(this.IsPurchaseOrder)
			{
				dtNameKey = "LastPOEmailSettings";
			}

			if(this.IsSubcontract)
			{
				dtNameKey = "LastSubcontractEmailSettings";
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
				    {
						// The stored value is subject, message and attachment name joined with
						// CHR165, with the message already in its "|" form.
						string dtaLin = this.Text1[6].Text + GlobalValues.CHR165 + message + GlobalValues.CHR165 + this.Text1[5].Text;

						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", dtaLin, dtNameKey, "dtanme");

                        transaction.Commit();
                    }
                }
                catch (SQLException sqlExp)
                {
					Log.Exception(sqlExp);
                    MessageStrings.ShowSQLErrorMessage(sqlExp.Message);
                }
            }
        }

		private void btnInsertSubjectField_Click(object sender, EventArgs e)
		{
			FormManager.Frm_Set_Fcs(Text1[6]);
			// A saved position of 0 counts only if the subject was the last box left; otherwise
			// the field goes at the end of the text.
			if (subjectPosition == 0 && !lastControlIsSubject)
            {                
                subjectPosition = Text1[6].Text.Length;
            }
            Text1[6].SelectionStart = subjectPosition;
			mnuInsertFieldSubject_Click(sender, e);
			// The saved position is used once and then reset, so the next insert falls back to the
			// end unless the box is left again.
			subjectPosition = 0;
			lastControlIsSubject = false;
		}

		private void btnInsertMessageField_Click(object sender, EventArgs e)
		{
			// Same steps as btnInsertSubjectField_Click, using the message box and its saved
			// caret.
			FormManager.Frm_Set_Fcs(TextWpf[1]);

			if (messagePosition == 0 && !lastControlIsMessage)
			{				
				messagePosition = TextWpf[1].Text.Length;
			}
			TextWpf[1].SelectionStart = messagePosition;
			mnuInsertFieldMessage_Click(sender, e);
            messagePosition = 0;
            lastControlIsMessage = false;
		}

		private void btnInsertReportNameField_Click(object sender, EventArgs e)
		{
			// Same steps as btnInsertSubjectField_Click, using the attachment-name box and its
			// saved caret.
			FormManager.Frm_Set_Fcs(Text1[5]);
            if (fileNamePosition == 0 && !lastControlIsFileName)
            {
                fileNamePosition = Text1[5].Text.Length;                
            }
			
            Text1[5].SelectionStart = fileNamePosition;
			mnuInsertFieldFileName_Click(sender, e);
            fileNamePosition = 0;
            lastControlIsFileName = false;
		}

        private void EmailClientDocumentSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs FormManager.Frm_Unl_Glb for this form when it closes.
            FormManager.Frm_Unl_Glb(this);
        }

        private void EmailClientDocumentSettings_Resize(object sender, EventArgs e)
        {
            // Repeats the half-and-half split from Load, keeping the message box and its preview
            // proportional as the panel grows or shrinks.
            this.TextWpf[1].Height = (pnlMessage.Height / 2) - 1;
            Text1[2].Top = TextWpf[1].Bottom + 1;
            Text1[2].Height = pnlMessage.Height - Text1[2].Top;
        }

        private void btnSpellCheck_Click(object sender, EventArgs e)
        {
            // Spell checking is turned on only when the button is pressed; the first error, if
            // any, is then scrolled into view.
            TextWpf[1].SpellCheck = true;
            if (TextWpf[1].HasSpellingError)
            {
                TextWpf[1].MakeFirstSpellingErrorVisible();
            }
        }
    }
}
