/*
 * Lets the user pick a printer and its print options for a report schedule, then saves them as one
 * delimited string. On load, the form reads that string from
 * ReportScheduling.DefInstance.mstrPrinterSetup, fills the printer list and restores each field. A
 * printer change fills the tray, quality and size combos, either from the PrinterSet cache or
 * straight from System.Drawing.Printing, depending on GlobalConstants.UsePrinterCaching. OK writes
 * the fields back to the same string in the same order the load reads them. The form is normally
 * reached through the DefInstance singleton.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;

#nullable disable

namespace ZalriRix.MasterBuilder.Forms.Common;

internal class PrinterSelect : VbxForm
{
	/// <summary>
	/// True while PrinterSettings_Load restores saved values; SetupSelectedPrinter reads it when a
	/// printer cannot be read.
	/// </summary>
	private bool mblnFormIsLoading;

	/// <summary>
	/// Settings object built by SetUpReportPrinter for the chosen printer; it is replaced on every
	/// printer change when caching is off.
	/// </summary>
	private System.Drawing.Printing.PrinterSettings _printer;

	private static PrinterSelect m_vb6FormDefInstance;

	/// <summary>
	/// Set only while DefInstance runs the constructor, so the constructor knows it is building the
	/// shared instance.
	/// </summary>
	private static bool m_InitializingDefInstance;

	private IContainer components;

	public ToolTip ToolTip1;

	public Button cmdCancel;

	public Button cmdSaveSettings;

	public ZalriRix.MasterBuilder.CodePort.Controls.MBPrinterCombo PrinterList;

	public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Check3;

	private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text3_1;

	private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text4_1;

	private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text5_1;

	public NumericUpDown UpDown1;

	public System.Windows.Forms.Label Label6;

	public System.Windows.Forms.Label Label5;

	public System.Windows.Forms.Label Label3;

	private System.Windows.Forms.Label _lbl_copy_1;

	public System.Windows.Forms.Label Label11;

	public System.Windows.Forms.Label Label12;

	private ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo cmbQuality;

	private ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo cmbSize;

	private ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo cmbTray;

	public System.Windows.Forms.Label label1;

	/// <summary>
	/// Caption saved at load, before PrinterSelect_Shown replaces Text with a title sized to the
	/// window.
	/// </summary>
	private string formBasicCaption = string.Empty;

	/// <summary>
	/// These arrays mimic control arrays: InitializeText3 and the other Initialize methods fill
	/// index 1 only, and index 0 stays null.
	/// </summary>
	public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[2];

	public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[2];

	public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[2];

	public System.Windows.Forms.Label[] lbl_copy = new System.Windows.Forms.Label[2];

	public static PrinterSelect DefInstance
	{
		get
		{
			// A disposed form cannot be shown again, so a closed instance is replaced with a new
			// one.
			if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
			{
				m_InitializingDefInstance = true;
				m_vb6FormDefInstance = new PrinterSelect();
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

	public PrinterSelect()
	{
		// When DefInstance is already set, a form created with new is a separate instance and does
		// not replace it.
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
					//this is done because Visual Basic is more lenient then C# when it comes to creating singletons.  This allows the 
					//form to be initialized from either the Class we all know, or the singleton instance which would typically cause
					//an infinite loop
					if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
					{
						m_vb6FormDefInstance = this;
					}
				}
				catch
				{
				}
			}
		}

		//This call is required by the Windows Form Designer.
		InitializeComponent();
		// These run after InitializeComponent because the underscore fields they copy into the
		// arrays are created there.
		InitializeText5();
		InitializeText4();
		Initializelbl_copy();
		InitializeText3();
	}

	[DebuggerNonUserCode]
	protected override void Dispose(bool Disposing)
	{
		if (Disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(Disposing);
	}

	[DebuggerStepThrough]
	private void InitializeComponent()
	{
		components = new Container();
		ToolTip1 = new ToolTip(components);
		cmdCancel = new Button();
		cmdSaveSettings = new Button();
		cmbTray = new ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo();
		cmbSize = new ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo();
		cmbQuality = new ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo();
		PrinterList = new ZalriRix.MasterBuilder.CodePort.Controls.MBPrinterCombo();
		Check3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
		_Text3_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
		_Text4_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
		_Text5_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
		UpDown1 = new NumericUpDown();
		Label6 = new System.Windows.Forms.Label();
		Label5 = new System.Windows.Forms.Label();
		Label3 = new System.Windows.Forms.Label();
		_lbl_copy_1 = new System.Windows.Forms.Label();
		Label11 = new System.Windows.Forms.Label();
		Label12 = new System.Windows.Forms.Label();
		label1 = new System.Windows.Forms.Label();
		((ISupportInitialize)UpDown1).BeginInit();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		cmdCancel.BackColor = SystemColors.Control;
		cmdCancel.Cursor = Cursors.Default;
		cmdCancel.ForeColor = SystemColors.ControlText;
		cmdCancel.Location = new Point(409, 171);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.RightToLeft = RightToLeft.No;
		cmdCancel.Size = new Size(80, 25);
		cmdCancel.TabIndex = 9;
		cmdCancel.Text = "Cancel";
		ToolTip1.SetToolTip(cmdCancel, "Discard any changes and close this window");
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		//
		// cmdSaveSettings
		//
		cmdSaveSettings.BackColor = SystemColors.Control;
		cmdSaveSettings.Cursor = Cursors.Default;
		cmdSaveSettings.ForeColor = SystemColors.ControlText;
		cmdSaveSettings.Location = new Point(325, 171);
		cmdSaveSettings.Name = "cmdSaveSettings";
		cmdSaveSettings.RightToLeft = RightToLeft.No;
		cmdSaveSettings.Size = new Size(80, 25);
		cmdSaveSettings.TabIndex = 8;
		cmdSaveSettings.Text = "OK";
		ToolTip1.SetToolTip(cmdSaveSettings, "Use these printer settings for this schedule");
		cmdSaveSettings.UseVisualStyleBackColor = true;
		cmdSaveSettings.Click += new EventHandler(cmdSaveSettings_Click);
		//
		// cmbTray
		//
		cmbTray.AttributeType = PrintAttributeType.ePaperTray;
		cmbTray.DataChanged = false;
		cmbTray.DataField = "";
		cmbTray.FormattingEnabled = true;
		cmbTray.HasChangeHistory = false;
		cmbTray.Location = new Point(69, 109);
		cmbTray.Name = "cmbTray";
		cmbTray.Size = new Size(200, 23);
		cmbTray.TabIndex = 2;
		cmbTray.Tag = "";
		cmbTray.Text = "Paper Tray";
		cmbTray.KeyPress += new KeyPressEventHandler(OnObjectKeyPress);
		//
		// cmbSize
		//
		cmbSize.AttributeType = PrintAttributeType.ePaperSize;
		cmbSize.DataChanged = false;
		cmbSize.DataField = "";
		cmbSize.FormattingEnabled = true;
		cmbSize.HasChangeHistory = false;
		cmbSize.Location = new Point(70, 76);
		cmbSize.Name = "cmbSize";
		cmbSize.Size = new Size(200, 23);
		cmbSize.TabIndex = 1;
		cmbSize.Tag = "";
		cmbSize.Text = "Paper Size";
		cmbSize.KeyPress += new KeyPressEventHandler(OnObjectKeyPress);
		//
		// cmbQuality
		//
		cmbQuality.AttributeType = PrintAttributeType.ePrnitQuality;
		cmbQuality.DataChanged = false;
		cmbQuality.DataField = "";
		cmbQuality.FormattingEnabled = true;
		cmbQuality.HasChangeHistory = false;
		cmbQuality.Location = new Point(350, 42);
		cmbQuality.Name = "cmbQuality";
		cmbQuality.Size = new Size(106, 23);
		cmbQuality.TabIndex = 3;
		cmbQuality.Tag = "";
		cmbQuality.Text = "Quality";
		cmbQuality.KeyPress += new KeyPressEventHandler(OnObjectKeyPress);
		//
		// PrinterList
		//
		PrinterList.BackColor = SystemColors.Window;
		PrinterList.Cursor = Cursors.Default;
		PrinterList.DataChanged = false;
		PrinterList.DataField = "";
		PrinterList.DropDownStyle = ComboBoxStyle.DropDownList;
		PrinterList.ForeColor = SystemColors.WindowText;
		PrinterList.HasChangeHistory = false;
		PrinterList.IsExport = false;
		PrinterList.Location = new Point(70, 42);
		PrinterList.Name = "PrinterList";
		PrinterList.RightToLeft = RightToLeft.No;
		PrinterList.Size = new Size(199, 23);
		PrinterList.TabIndex = 0;
		PrinterList.Tag = "";
		PrinterList.SelectedIndexChanged += new EventHandler(PrinterList_SelectedIndexChanged);
		PrinterList.KeyPress += new KeyPressEventHandler(OnObjectKeyPress);
		//
		// Check3
		//
		Check3.AutoSize = true;
		Check3.BackColor = SystemColors.Control;
		Check3.Cursor = Cursors.Default;
		Check3.DataChanged = false;
		Check3.DataField = "";
		Check3.ForeColor = SystemColors.WindowText;
		Check3.HasChangeHistory = false;
		Check3.Location = new Point(416, 112);
		Check3.Name = "Check3";
		Check3.RightToLeft = RightToLeft.No;
		Check3.Size = new Size(62, 19);
		Check3.TabIndex = 7;
		Check3.Tag = "";
		Check3.Text = "Duplex";
		Check3.UseVisualStyleBackColor = false;
		//
		// _Text3_1
		//
		_Text3_1.AcceptsReturn = true;
		_Text3_1.BackColor = SystemColors.Window;
		_Text3_1.Cursor = Cursors.IBeam;
		_Text3_1.DataChanged = true;
		_Text3_1.DataField = "";
		_Text3_1.ForeColor = SystemColors.WindowText;
		_Text3_1.HasChangeHistory = false;
		_Text3_1.HideCaret = false;
		_Text3_1.IsGridTextBox = false;
		_Text3_1.KillF7Default = false;
		_Text3_1.Location = new Point(350, 110);
		_Text3_1.MaxLength = 0;
		_Text3_1.Name = "_Text3_1";
		_Text3_1.RightToLeft = RightToLeft.No;
		_Text3_1.SelectTextOnEnter = true;
		_Text3_1.Size = new Size(23, 23);
		_Text3_1.SuppressMessages = false;
		_Text3_1.SuppressSelectOnFocus = false;
		_Text3_1.TabIndex = 6;
		_Text3_1.Text = "1";
		_Text3_1.UnderlineColor = Color.Red;
		//
		// _Text4_1
		//
		_Text4_1.AcceptsReturn = true;
		_Text4_1.BackColor = SystemColors.Window;
		_Text4_1.Cursor = Cursors.IBeam;
		_Text4_1.DataChanged = false;
		_Text4_1.DataField = "";
		_Text4_1.ForeColor = SystemColors.WindowText;
		_Text4_1.HasChangeHistory = false;
		_Text4_1.HideCaret = false;
		_Text4_1.IsGridTextBox = false;
		_Text4_1.KillF7Default = false;
		_Text4_1.Location = new Point(350, 77);
		_Text4_1.MaxLength = 0;
		_Text4_1.Name = "_Text4_1";
		_Text4_1.RightToLeft = RightToLeft.No;
		_Text4_1.SelectTextOnEnter = true;
		_Text4_1.Size = new Size(40, 23);
		_Text4_1.SuppressMessages = false;
		_Text4_1.SuppressSelectOnFocus = false;
		_Text4_1.TabIndex = 4;
		_Text4_1.UnderlineColor = Color.Red;
		//
		// _Text5_1
		//
		_Text5_1.AcceptsReturn = true;
		_Text5_1.BackColor = SystemColors.Window;
		_Text5_1.Cursor = Cursors.IBeam;
		_Text5_1.DataChanged = false;
		_Text5_1.DataField = "";
		_Text5_1.ForeColor = SystemColors.WindowText;
		_Text5_1.HasChangeHistory = false;
		_Text5_1.HideCaret = false;
		_Text5_1.IsGridTextBox = false;
		_Text5_1.KillF7Default = false;
		_Text5_1.Location = new Point(416, 77);
		_Text5_1.MaxLength = 0;
		_Text5_1.Name = "_Text5_1";
		_Text5_1.RightToLeft = RightToLeft.No;
		_Text5_1.SelectTextOnEnter = true;
		_Text5_1.Size = new Size(40, 23);
		_Text5_1.SuppressMessages = false;
		_Text5_1.SuppressSelectOnFocus = false;
		_Text5_1.TabIndex = 5;
		_Text5_1.UnderlineColor = Color.Red;
		//
		// UpDown1
		//
		UpDown1.Location = new Point(350, 110);
		UpDown1.Name = "UpDown1";
		UpDown1.Size = new Size(40, 23);
		UpDown1.TabIndex = 11;
		UpDown1.Click += new EventHandler(UpDown1_UpDownClick);
		//
		// Label6
		//
		Label6.BackColor = SystemColors.Control;
		Label6.Cursor = Cursors.Default;
		Label6.ForeColor = SystemColors.WindowText;
		Label6.Location = new Point(8, 79);
		Label6.Name = "Label6";
		Label6.RightToLeft = RightToLeft.No;
		Label6.Size = new Size(60, 15);
		Label6.TabIndex = 17;
		Label6.Text = "Size";
		Label6.TextAlign = ContentAlignment.TopRight;
		//
		// Label5
		//
		Label5.BackColor = SystemColors.Control;
		Label5.Cursor = Cursors.Default;
		Label5.ForeColor = SystemColors.WindowText;
		Label5.Location = new Point(288, 45);
		Label5.Name = "Label5";
		Label5.RightToLeft = RightToLeft.No;
		Label5.Size = new Size(60, 15);
		Label5.TabIndex = 16;
		Label5.Text = "Quality";
		Label5.TextAlign = ContentAlignment.TopRight;
		//
		// Label3
		//
		Label3.BackColor = SystemColors.Control;
		Label3.Cursor = Cursors.Default;
		Label3.ForeColor = SystemColors.WindowText;
		Label3.Location = new Point(8, 112);
		Label3.Name = "Label3";
		Label3.RightToLeft = RightToLeft.No;
		Label3.Size = new Size(60, 15);
		Label3.TabIndex = 15;
		Label3.Text = "Tray";
		Label3.TextAlign = ContentAlignment.TopRight;
		//
		// _lbl_copy_1
		//
		_lbl_copy_1.BackColor = SystemColors.Control;
		_lbl_copy_1.Cursor = Cursors.Default;
		_lbl_copy_1.ForeColor = SystemColors.WindowText;
		_lbl_copy_1.Location = new Point(288, 113);
		_lbl_copy_1.Name = "_lbl_copy_1";
		_lbl_copy_1.RightToLeft = RightToLeft.No;
		_lbl_copy_1.Size = new Size(60, 15);
		_lbl_copy_1.TabIndex = 14;
		_lbl_copy_1.Text = "Copies";
		_lbl_copy_1.TextAlign = ContentAlignment.TopRight;
		//
		// Label11
		//
		Label11.AutoSize = true;
		Label11.BackColor = SystemColors.Control;
		Label11.Cursor = Cursors.Default;
		Label11.ForeColor = SystemColors.WindowText;
		Label11.Location = new Point(394, 80);
		Label11.Name = "Label11";
		Label11.RightToLeft = RightToLeft.No;
		Label11.Size = new Size(18, 15);
		Label11.TabIndex = 13;
		Label11.Text = "to";
		Label11.TextAlign = ContentAlignment.TopCenter;
		//
		// Label12
		//
		Label12.BackColor = SystemColors.Control;
		Label12.Cursor = Cursors.Default;
		Label12.ForeColor = SystemColors.WindowText;
		Label12.Location = new Point(288, 80);
		Label12.Name = "Label12";
		Label12.RightToLeft = RightToLeft.No;
		Label12.Size = new Size(60, 15);
		Label12.TabIndex = 12;
		Label12.Text = "Pages";
		Label12.TextAlign = ContentAlignment.TopRight;
		//
		// label1
		//
		label1.BackColor = SystemColors.Control;
		label1.Cursor = Cursors.Default;
		label1.ForeColor = SystemColors.WindowText;
		label1.Location = new Point(8, 45);
		label1.Name = "label1";
		label1.RightToLeft = RightToLeft.No;
		label1.Size = new Size(60, 15);
		label1.TabIndex = 18;
		label1.Text = "Printer";
		label1.TextAlign = ContentAlignment.TopRight;
		//
		// PrinterSelect
		//
		this.BackColor = SystemColors.Control;
		ClientSize = new Size(511, 208);
		this.Controls.Add(label1);
		this.Controls.Add(cmbTray);
		this.Controls.Add(cmdCancel);
		this.Controls.Add(cmbSize);
		this.Controls.Add(cmdSaveSettings);
		this.Controls.Add(cmbQuality);
		this.Controls.Add(PrinterList);
		this.Controls.Add(Check3);
		this.Controls.Add(Label12);
		this.Controls.Add(_Text3_1);
		this.Controls.Add(Label11);
		this.Controls.Add(_Text4_1);
		this.Controls.Add(_lbl_copy_1);
		this.Controls.Add(_Text5_1);
		this.Controls.Add(Label3);
		this.Controls.Add(UpDown1);
		this.Controls.Add(Label5);
		this.Controls.Add(Label6);
		this.Cursor = Cursors.Default;
		this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
		Location = new Point(3, 22);
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = "PrinterSelect";
		this.RightToLeft = RightToLeft.No;
		this.Text = "Printer Settings";
		Load += new EventHandler(PrinterSettings_Load);
		Shown += new EventHandler(PrinterSelect_Shown);
		((ISupportInitialize)UpDown1).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void InitializeText5()
	{
		Text5[1] = _Text5_1;
	}

	private void InitializeText4()
	{
		Text4[1] = _Text4_1;
	}

	private void Initializelbl_copy()
	{
		lbl_copy[1] = _lbl_copy_1;
	}

	private void InitializeText3()
	{
		Text3[1] = _Text3_1;
	}

	private void cmdCancel_Click(Object eventSender, EventArgs eventArgs)
	{
		Close();
		
	}

	private void cmdSaveSettings_Click(Object eventSender, EventArgs eventArgs)
	{
		// Fields are joined with the CHR165 separator in this order: printer, the literal "P",
		// duplex as an integer (Unchecked 0, Checked 1), tray, quality, size, copies, pages from
		// and pages to. PrinterSettings_Load reads them back in the same order, so the two must
		// change together.
		ReportScheduling.DefInstance.mstrPrinterSetup = PrinterList.Text + ZalriRix.StringUtilities.MBString.CHR165 + "P" + ZalriRix.StringUtilities.MBString.CHR165 + Convert.ToInt32(Check3.CheckState) + ZalriRix.StringUtilities.MBString.CHR165 + cmbTray.Text + ZalriRix.StringUtilities.MBString.CHR165 + cmbQuality.Text + ZalriRix.StringUtilities.MBString.CHR165 + cmbSize.Text + ZalriRix.StringUtilities.MBString.CHR165 + Text3[1].Text + ZalriRix.StringUtilities.MBString.CHR165 + Text4[1].Text + ZalriRix.StringUtilities.MBString.CHR165 + Text5[1].Text;
		Close();
		

	}

	private void PrinterSettings_Load(Object eventSender, EventArgs eventArgs)
	{
		#region PrinterSettings_Load
		string Str = string.Empty;
		mblnFormIsLoading = true;
		string strTemp = string.Empty;
		// Stored before anything else changes Text, because PrinterSelect_Shown builds the window
		// title from this value.
		formBasicCaption = this.Text;
		
		ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);
		
		Str = ReportScheduling.DefInstance.mstrPrinterSetup;
		// If the whole stored string is one of these two export names, nothing is restored. The
		// same names are also left out of the printer list below.
		if (Str.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" || Str.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
			{
				Str = "";
			}

		string strPrinterName = "";
		foreach (string pName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
		{
			strPrinterName = pName.ToUpper();
			if (strPrinterName != "SAGE 100 CONTRACTOR PDF EXPORT" && strPrinterName != "SAGE 100 CONTRACTOR RTF EXPORT")
			{
				PrinterList.Items.Add(pName);
			}
		}
		
		// Within this form, the tray, quality and size combos only get items when a printer change
		// reaches SetupSelectedPrinter or SetUpReportPrinter. The Items.Count checks below
		// therefore depend on this default selection having raised
		// PrinterList_SelectedIndexChanged.
		ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(2, PrinterList, MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165));
		// Each read takes a field from Str through the ref argument. This call skips the "P"
		// field, and the else branches below also read a field, so that copies and pages stay
		// aligned when a combo is disabled.
		MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165); //varaible not used.
		strTemp = MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165); //Duplex Setting
		if (cmbTray.Items.Count > 0)
		{
			ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(2, cmbTray, MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165));
		}
		else
		{
			cmbTray.Enabled = false;
			MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165);
		}
		if (cmbQuality.Items.Count > 0)
		{
			ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(2, cmbQuality, MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165));
		}
		else
		{
			cmbQuality.Enabled = false;
			MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165);
		}
		if (cmbSize.Items.Count > 0)
		{
			ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(2, cmbSize, MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165));
		}
		else
		{
			cmbSize.Enabled = false;
			MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165);
		}
		Text3[1].Text = MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165); //Copies
		Text4[1].Text = MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165); //Pages From
		Text5[1].Text = MBString.Str_Nxt_Str(1, ref Str, ZalriRix.StringUtilities.MBString.CHR165); //Pages To
		// Accepts both the numeric form written by cmdSaveSettings_Click and the word "checked".
		// Any other value leaves Check3 at its designer default.
		if (strTemp.Trim() == "1" || strTemp.Trim().ToLower() == "checked")
		{
			Check3.CheckState = CheckState.Checked;
		}

		mblnFormIsLoading = false;
		#endregion
	}
	
	private void SetupSelectedPrinter(string printerName)
	{
		// A null result means the printer could not be read even after GetPrinterProperties tried
		// to add it to the cache. The user is then warned and OK is disabled.
		PrinterProps p = GetPrinterProperties(printerName);
		if (p == null)
		{
			LockDownForBadPrinter(!mblnFormIsLoading);
			return;
		}
		ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo perPrinterTray = this.cmbTray;
		perPrinterTray.Populate(p);

		// Duplex is cleared when the printer cannot do it, so a saved duplex flag never outlives a
		// switch to a simplex printer.
		Check3.Enabled = p.CanDuplex;
		if (Check3.Enabled == false)
		{
			Check3.Checked = false;
		}
		ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo perPrinterQuality = this.cmbQuality;
		perPrinterQuality.Populate(p);
		ZalriRix.MasterBuilder.CodePort.Controls.MBPrintAttribCombo perPrinterSize = this.cmbSize;
		perPrinterSize.Populate(p);

		// Only the size combo decides whether the printer is usable. If it is empty, OK is
		// disabled even when the tray or quality combos have items.
		if (cmbSize.Items.Count > 0)
		{
			DefaultCombo(2, cmbSize, p.defaultSize, false);
			DefaultCombo(2, cmbTray, p.defaultTray, false);
			// A custom resolution is matched by its separate custom text rather than by the kind
			// name.
			if (p.defaultResolution.ToUpper() == "CUSTOM")
			{
				DefaultCombo(2, cmbQuality, p.customResolution, false);
			}
			else
			{
				DefaultCombo(2, cmbQuality, p.defaultResolution, false);
			}
			ManageOutputOptions(true);
		}
		else
		{
			LockDownForBadPrinter();
		}
	}

	private void SetUpReportPrinter(string printer)
	{
		_printer = new System.Drawing.Printing.PrinterSettings();
		_printer.PrinterName = printer;

		cmbTray.Populate(_printer);
		Check3.Enabled = _printer.CanDuplex;
		if (Check3.Enabled == false)
		{
			Check3.Checked = false;
		}

		cmbQuality.Populate(_printer);
		cmbSize.Populate(_printer);

		if (cmbSize.Items.Count > 0)
		{
			DefaultCombo(2, cmbSize, _printer.DefaultPageSettings.PaperSize.PaperName.ToString(), false);
			DefaultCombo(2, cmbTray, _printer.DefaultPageSettings.PaperSource.SourceName.ToString(), false);

			//get resolution
			string resolution = string.Empty;

			// Kind.ToString gives the enum name, so a custom resolution is matched as "Custom" in
			// any letter case and then rebuilt from its dots. For example, X 600 and Y 300 give
			// "600x300".
			resolution = _printer.DefaultPageSettings.PrinterResolution.Kind.ToString();

			if (resolution.ToUpper() == "CUSTOM")
			{
				string resX = _printer.DefaultPageSettings.PrinterResolution.X.ToString(); ;
				string resY = _printer.DefaultPageSettings.PrinterResolution.Y.ToString();

				string customResolution = resX + "x" + resY;
				DefaultCombo(2, cmbQuality, customResolution, false);
			}
			else
			{
				DefaultCombo(2, cmbQuality, resolution, false);
			}
			ManageOutputOptions(true);
		}
		else
		{
			LockDownForBadPrinter();
		}
	}

	private ZalriRix.MasterBuilder.CodePort.Controls.PrinterProps GetPrinterProperties(string printerName)
	{
		// A cache miss triggers AddPrinter and then a second lookup. The wait cursor covers that
		// possibly slow query, and it is reset on both outcomes.
		ZalriRix.MasterBuilder.CodePort.Controls.PrinterProps p = ZalriRix.MasterBuilder.CodePort.Controls.PrinterSet.GetInst().GetProperties(printerName);
		if (p == null)
		{
			Cursor = Cursors.WaitCursor;
			if (ZalriRix.MasterBuilder.CodePort.Controls.PrinterSet.GetInst().AddPrinter(printerName))
			{
				p = ZalriRix.MasterBuilder.CodePort.Controls.PrinterSet.GetInst().GetProperties(printerName);
			}
			else
			{
				p = null;
			}
			Cursor = Cursors.Default;
		}
		return p;
	}

	private void OnObjectKeyPress(System.Object sender, KeyPressEventArgs e)
	{
		int keyascii = e.KeyChar;
		// Frm_Cmb_Prs may rewrite the key code. Any non-zero result replaces the typed character.
		ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref keyascii);
		if (keyascii == 0) e.Handled = true; //if they key didn't make sense then don't pass it along.
		e.KeyChar = Convert.ToChar(keyascii);
	}

	private void LockDownForBadPrinter()
	{
		LockDownForBadPrinter(false);
	}
	private void LockDownForBadPrinter(bool overRideKillSwitch)
	{
		ZalriRix.Messaging.MBMessageBox.mbMsgBox("The system was unable to read the properties of the selected printer. Please select a different printer.");

		ManageOutputOptions(false);
	}
	private void ManageOutputOptions(bool isEnabled)
	{
		this.cmdSaveSettings.Enabled = isEnabled;
	}

	/// <summary>
	/// Selects the entry in ComboX that matches Dft and returns true, or false only when
	/// isSettingPrinter is true and nothing matched. Opr 1 compares Str_Num_Val of each item's text
	/// up to and including its first space (the whole text if there is none) against
	/// Str_Num_Val(Dft). Opr 2 compares the whole text, ignoring case. Any other Opr returns true
	/// without changing the selection.
	/// </summary>
	private static bool DefaultCombo(int Opr, ComboBox ComboX, string Dft, bool isSettingPrinter)
	{
		#region Comboboxes
		int Stp = 0; int Pos = 0;
		string Fld = string.Empty; decimal DftVal = 0;
		bool returnValue = true;

		if (Convert.ToDouble(ComboX.Items.Count) > 0)
		{
			DftVal = MBString.Str_Num_Val(Dft);
			switch (Opr)
			{
				case 1:
					//--- Get value
					for (Stp = 0; Stp <= Convert.ToDouble(ComboX.Items.Count) - 1; Stp++)
					{
						Fld = Convert.ToString(ComboX.Items[Stp]).Trim();
						Pos = Fld.IndexOf(" ") + 1;
						if (Pos > 0)
						{
							if (MBString.Str_Num_Val(Fld.Substring(0, Math.Min(Fld.Length, Pos))) == DftVal)
							{
								ComboX.SelectedIndex = Stp;
								// -1 marks a match. A loop that runs to the end leaves Stp equal
								// to Items.Count, which triggers the no-match branch.
								Stp = -1;
								break;
							}
						}
						else
						{
							if (MBString.Str_Num_Val(Fld) == DftVal)
							{
								ComboX.SelectedIndex = Stp;
								Stp = -1;
								break;
							}
						}
					}
					break;
				case 2:
					//--- Find Text
					for (Stp = 0; Stp <= Convert.ToDouble(ComboX.Items.Count) - 1; Stp++)
					{
						if (Convert.ToString(ComboX.Items[Stp]).ToUpper() == Dft.ToUpper())
						{
							ComboX.SelectedIndex = Stp;
							Stp = -1;
							break;
						}
					}
					break;
				default:
					return returnValue;
			}

			if (Stp != -1)
			{
				//--- No Match Found, default to first entry
				if (isSettingPrinter == false)
				{
					// When isSettingPrinter is false, no match falls back to the first entry. So
					// every combo set up in this form ends with an entry selected whenever it has
					// items.
					ComboX.SelectedIndex = 0;
				}
				else
				{
					returnValue = false;
				}
			}
			//--- Found position, or no default so exit
			return returnValue;
		}

		//--- Empty list
		if (isSettingPrinter == false)
		{
			// Clears the selection of an empty list instead of leaving a stale index.
			ComboX.SelectedIndex = -1;
		}
		else
		{
			returnValue = false;
		}
		return returnValue;
		#endregion
	}
	private void PrinterList_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
	{
		#region PrinterList_SelectedIndexChanged
		// Both paths fill the same three combos and the duplex box. They differ only in where the
		// printer properties come from: the PrinterSet cache or a new PrinterSettings object.
		if (GlobalConstants.UsePrinterCaching == true)
		{
			SetupSelectedPrinter(PrinterList.Text);
		}
		else
		{
			SetUpReportPrinter(PrinterList.Text);
		}
		#endregion
	}
	private void UpDown1_UpDownClick(System.Object eventSender, System.EventArgs eventArgs)
	{
		#region UpDown1_UpDownClick

		// Copies are copied from the spinner only when the copies box's background differs from
		// the form's.
		if (!Text3[1].BackColor.Equals(Text3[1].FindForm().BackColor))
		{
			Text3[1].Text = UpDown1.Value.ToString();
		}
		#endregion
	}

    void PrinterSelect_Shown(object sender, EventArgs e)
    {
        // The title is recomputed here rather than at load, once the final width, font and caption
        // buttons are known.
        this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
    }
} // class PrinterSelect
