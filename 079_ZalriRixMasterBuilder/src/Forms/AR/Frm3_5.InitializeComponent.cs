/*
 * Creates and configures the form's controls, routing same-kind buttons, text boxes and check
 * boxes to shared handlers.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_5 : VbxForm
	{
		/// <summary>
		/// Layout is suspended on every container first, and setup continues in
		/// InitializeComponentPart2 through Part4 at the end.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_5));
            System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Cmb_Lst_1 = new System.Windows.Forms.Button();
            this._Btn_View_10 = new System.Windows.Forms.Button();
            this._Btn_View_11 = new System.Windows.Forms.Button();
            this._Btn_View_6 = new System.Windows.Forms.Button();
            this._Btn_View_7 = new System.Windows.Forms.Button();
            this._Btn_View_8 = new System.Windows.Forms.Button();
            this._Btn_View_9 = new System.Windows.Forms.Button();
            this._Btn_View_2 = new System.Windows.Forms.Button();
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this._Btn_View_3 = new System.Windows.Forms.Button();
            this._Btn_View_5 = new System.Windows.Forms.Button();
            this._Btn_View_4 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_View_12 = new System.Windows.Forms.Button();
            this.btnImportClientContacts = new System.Windows.Forms.Button();
            this._Cmb_Lst_2 = new System.Windows.Forms.Button();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.SSTab1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this._Check1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_43 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this._Text1_66 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_65 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_63 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grpProjectDates = new System.Windows.Forms.GroupBox();
            this._Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.grpSalesInfo = new System.Windows.Forms.GroupBox();
            this._Text1_53 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_60 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_54 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_55 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_61 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_56 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_59 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_57 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_58 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this._Text1_84 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_83 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_90 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_89 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_88 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_87 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_86 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_85 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_81 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_80 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_82 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_79 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_78 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_74 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_77 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_76 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_70 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_75 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_73 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_72 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_71 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_69 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_67 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_68 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._Text1_62 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_51 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_50 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_49 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_48 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_47 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_46 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_45 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_44 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_39 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Frame1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.pnlLeftRight = new System.Windows.Forms.Panel();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this._Job_Cmb_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_52 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Image = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Inactive = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_BidItems = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Phases = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Budget = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PurchaseOrders = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Subcontracts = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Changes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Invoices = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Payments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recap = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Proposal = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_APInvoices = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ServiceInvoices = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_VendorCertificates = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Waivers = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Prelein = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paygroups = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_TaxableCstTyp = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ClientBalance = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_RemoveJobs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewStatementEmailHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Udate = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecalcReten = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Sep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ReleaseReten = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Sep3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Complete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Closed = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Job_Cmb_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.pnlStatusInactive = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.pnlStatus = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlInactive = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_64 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.SSTab1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.grpProjectDates.SuspendLayout();
            this.grpSalesInfo.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel4.SuspendLayout();
            this._Frame1_0.SuspendLayout();
            this.pnlLeftRight.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.pnlStatusInactive.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlInactive.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(330, 250);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 160;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_Find_0
            // 
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this._Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._Btn_Find_0.CurrentX = 0;
            this._Btn_Find_0.CurrentY = 0;
            this._Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Find_0.DataField = "";
            this._Btn_Find_0.DragIcon = null;
            this._Btn_Find_0.DrawMode = 0;
            this._Btn_Find_0.DrawStyle = 0;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = 0;
            this._Btn_Find_0.ForeColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this._Btn_Find_0.Location = new System.Drawing.Point(69, 62);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 98;
            this._Btn_Find_0.TabStop = false;
            StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = StringFormat1;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            // 
            // _Cmb_Lst_1
            // 
            this._Cmb_Lst_1.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_1.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_1.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_1.Image")));
            this._Cmb_Lst_1.Location = new System.Drawing.Point(728, 87);
            this._Cmb_Lst_1.Name = "_Cmb_Lst_1";
            this._Cmb_Lst_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_1.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_1.TabIndex = 85;
            this._Cmb_Lst_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_1, "View/Add records");
            this._Cmb_Lst_1.UseVisualStyleBackColor = false;
            this._Cmb_Lst_1.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Btn_View_10
            // 
            this._Btn_View_10.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_10.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_10.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_10.Location = new System.Drawing.Point(773, 3);
            this._Btn_View_10.Name = "_Btn_View_10";
            this._Btn_View_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_10.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_10.TabIndex = 103;
            this._Btn_View_10.TabStop = false;
            this._Btn_View_10.Tag = "mscfld.35000j";
            this._Btn_View_10.Text = "Proposal";
            this.ToolTip1.SetToolTip(this._Btn_View_10, "Display the job proposal");
            this._Btn_View_10.UseVisualStyleBackColor = true;
            this._Btn_View_10.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_11
            // 
            this._Btn_View_11.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_11.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_11.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_11.Location = new System.Drawing.Point(855, 3);
            this._Btn_View_11.Name = "_Btn_View_11";
            this._Btn_View_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_11.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_11.TabIndex = 102;
            this._Btn_View_11.TabStop = false;
            this._Btn_View_11.Tag = "mscfld.35000k";
            this._Btn_View_11.Text = "A/P Invoices";
            this.ToolTip1.SetToolTip(this._Btn_View_11, "Display the job payable invoices");
            this._Btn_View_11.UseVisualStyleBackColor = true;
            this._Btn_View_11.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_6
            // 
            this._Btn_View_6.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_6.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_6.Location = new System.Drawing.Point(433, 3);
            this._Btn_View_6.Name = "_Btn_View_6";
            this._Btn_View_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_6.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_6.TabIndex = 81;
            this._Btn_View_6.TabStop = false;
            this._Btn_View_6.Tag = "mscfld.35000f";
            this._Btn_View_6.Text = "Change Orders";
            this.ToolTip1.SetToolTip(this._Btn_View_6, "Display the contract change orders");
            this._Btn_View_6.UseVisualStyleBackColor = true;
            this._Btn_View_6.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_7
            // 
            this._Btn_View_7.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_7.Location = new System.Drawing.Point(515, 3);
            this._Btn_View_7.Name = "_Btn_View_7";
            this._Btn_View_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_7.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_7.TabIndex = 82;
            this._Btn_View_7.TabStop = false;
            this._Btn_View_7.Tag = "mscfld.35000g";
            this._Btn_View_7.Text = "A/R Invoices";
            this.ToolTip1.SetToolTip(this._Btn_View_7, "Display the job invoices");
            this._Btn_View_7.UseVisualStyleBackColor = true;
            this._Btn_View_7.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_8
            // 
            this._Btn_View_8.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_8.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_8.Location = new System.Drawing.Point(597, 3);
            this._Btn_View_8.Name = "_Btn_View_8";
            this._Btn_View_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_8.Size = new System.Drawing.Size(84, 40);
            this._Btn_View_8.TabIndex = 75;
            this._Btn_View_8.TabStop = false;
            this._Btn_View_8.Tag = "mscfld.35000h";
            this._Btn_View_8.Text = "Payments";
            this.ToolTip1.SetToolTip(this._Btn_View_8, "Displays the payment history");
            this._Btn_View_8.UseVisualStyleBackColor = true;
            this._Btn_View_8.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_9
            // 
            this._Btn_View_9.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_9.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_9.Location = new System.Drawing.Point(685, 3);
            this._Btn_View_9.Name = "_Btn_View_9";
            this._Btn_View_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_9.Size = new System.Drawing.Size(84, 40);
            this._Btn_View_9.TabIndex = 79;
            this._Btn_View_9.TabStop = false;
            this._Btn_View_9.Tag = "mscfld.35000i";
            this._Btn_View_9.Text = "Contract Summary";
            this.ToolTip1.SetToolTip(this._Btn_View_9, "Display a contract recap");
            this._Btn_View_9.UseVisualStyleBackColor = true;
            this._Btn_View_9.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_2
            // 
            this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_2.Location = new System.Drawing.Point(87, 3);
            this._Btn_View_2.Name = "_Btn_View_2";
            this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_2.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_2.TabIndex = 77;
            this._Btn_View_2.TabStop = false;
            this._Btn_View_2.Tag = "mscfld.35000b";
            this._Btn_View_2.Text = "Phases";
            this.ToolTip1.SetToolTip(this._Btn_View_2, "Edit the job phase list");
            this._Btn_View_2.UseVisualStyleBackColor = true;
            this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_1
            // 
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_1.TabIndex = 76;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Tag = "mscfld.35000a";
            this._Btn_View_1.Text = "Bid Items";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Edit the bid item list");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_3
            // 
            this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_3.Location = new System.Drawing.Point(169, 3);
            this._Btn_View_3.Name = "_Btn_View_3";
            this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_3.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_3.TabIndex = 80;
            this._Btn_View_3.TabStop = false;
            this._Btn_View_3.Tag = "mscfld.35000c";
            this._Btn_View_3.Text = "Budget";
            this.ToolTip1.SetToolTip(this._Btn_View_3, "Display the job budget");
            this._Btn_View_3.UseVisualStyleBackColor = true;
            this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_5
            // 
            this._Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_5.Location = new System.Drawing.Point(333, 3);
            this._Btn_View_5.Name = "_Btn_View_5";
            this._Btn_View_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_5.Size = new System.Drawing.Size(96, 40);
            this._Btn_View_5.TabIndex = 101;
            this._Btn_View_5.TabStop = false;
            this._Btn_View_5.Tag = "mscfld.35000e";
            this._Btn_View_5.Text = "Subcontracts";
            this.ToolTip1.SetToolTip(this._Btn_View_5, "Display the job subcontracts");
            this._Btn_View_5.UseVisualStyleBackColor = true;
            this._Btn_View_5.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_4
            // 
            this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_4.Location = new System.Drawing.Point(251, 3);
            this._Btn_View_4.Name = "_Btn_View_4";
            this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_4.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_4.TabIndex = 86;
            this._Btn_View_4.TabStop = false;
            this._Btn_View_4.Tag = "mscfld.35000d";
            this._Btn_View_4.Text = "Purchase Orders";
            this.ToolTip1.SetToolTip(this._Btn_View_4, "Display the job purchase orders");
            this._Btn_View_4.UseVisualStyleBackColor = true;
            this._Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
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
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(5, 57);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 73;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image")));
            this._Btn_Sht_0.Location = new System.Drawing.Point(31, 59);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 72;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // _Btn_View_12
            // 
            this._Btn_View_12.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_12.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_12.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_12.Location = new System.Drawing.Point(937, 3);
            this._Btn_View_12.Name = "_Btn_View_12";
            this._Btn_View_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_12.Size = new System.Drawing.Size(78, 40);
            this._Btn_View_12.TabIndex = 106;
            this._Btn_View_12.TabStop = false;
            this._Btn_View_12.Tag = "mscfld.35000l";
            this._Btn_View_12.Text = "S/R Invoices";
            this.ToolTip1.SetToolTip(this._Btn_View_12, "Display the job service invoices");
            this._Btn_View_12.UseVisualStyleBackColor = true;
            this._Btn_View_12.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // btnImportClientContacts
            // 
            this.btnImportClientContacts.BackColor = System.Drawing.SystemColors.Control;
            this.btnImportClientContacts.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnImportClientContacts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnImportClientContacts.Location = new System.Drawing.Point(11, 163);
            this.btnImportClientContacts.Name = "btnImportClientContacts";
            this.btnImportClientContacts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnImportClientContacts.Size = new System.Drawing.Size(144, 25);
            this.btnImportClientContacts.TabIndex = 161;
            this.btnImportClientContacts.TabStop = false;
            this.btnImportClientContacts.Tag = "NOTSECURE";
            this.btnImportClientContacts.Text = "Import Client Contacts";
            this.ToolTip1.SetToolTip(this.btnImportClientContacts, "Select client contacts to import to this job");
            this.btnImportClientContacts.UseVisualStyleBackColor = true;
            this.btnImportClientContacts.Click += new System.EventHandler(this.btnImportClientContacts_Click);
            // 
            // _Cmb_Lst_2
            // 
            this._Cmb_Lst_2.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_2.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_2.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_2.Image")));
            this._Cmb_Lst_2.Location = new System.Drawing.Point(728, 61);
            this._Cmb_Lst_2.Name = "_Cmb_Lst_2";
            this._Cmb_Lst_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_2.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_2.TabIndex = 189;
            this._Cmb_Lst_2.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_2, "View/Add records");
            this._Cmb_Lst_2.UseVisualStyleBackColor = false;
            this._Cmb_Lst_2.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(76, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Lookup Window";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // SSTab1
            // 
            this.SSTab1.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.SSTab1.Controls.Add(this.tabPage1);
            this.SSTab1.Controls.Add(this.tabPage2);
            this.SSTab1.Controls.Add(this.tabPage3);
            this.SSTab1.Controls.Add(this.tabPage4);
            this.SSTab1.ItemSize = new System.Drawing.Size(61, 22);
            this.SSTab1.Location = new System.Drawing.Point(12, 126);
            this.SSTab1.Name = "SSTab1";
            this.SSTab1.SelectedIndex = 0;
            this.SSTab1.Size = new System.Drawing.Size(772, 369);
            this.SSTab1.TabIndex = 5;
            this.SSTab1.TabStop = false;
            this.SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(764, 339);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General Information";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this._Check1_5);
            this.panel1.Controls.Add(this._Text1_19);
            this.panel1.Controls.Add(this._Text1_24);
            this.panel1.Controls.Add(this._Text1_18);
            this.panel1.Controls.Add(this._Text1_3);
            this.panel1.Controls.Add(this._Text1_27);
            this.panel1.Controls.Add(this._Check1_1);
            this.panel1.Controls.Add(this._Text1_15);
            this.panel1.Controls.Add(this._Text1_5);
            this.panel1.Controls.Add(this._Text1_26);
            this.panel1.Controls.Add(this._Text1_22);
            this.panel1.Controls.Add(this._Text1_6);
            this.panel1.Controls.Add(this._Text1_14);
            this.panel1.Controls.Add(this._Text1_23);
            this.panel1.Controls.Add(this._Text1_28);
            this.panel1.Controls.Add(this._Text1_7);
            this.panel1.Controls.Add(this._Text1_8);
            this.panel1.Controls.Add(this._Text1_43);
            this.panel1.Controls.Add(this._Text1_25);
            this.panel1.Controls.Add(this._Text1_29);
            this.panel1.Controls.Add(this._Text1_21);
            this.panel1.Controls.Add(this._Text1_20);
            this.panel1.Controls.Add(this._Check1_2);
            this.panel1.Controls.Add(this._Check1_4);
            this.panel1.Controls.Add(this._Check1_3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(764, 339);
            this.panel1.TabIndex = 0;
            // 
            // _Check1_5
            // 
            this._Check1_5.AutoSize = true;
            this._Check1_5.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_5.DataChanged = false;
            this._Check1_5.DataField = "actrec.fedsck";
            this._Check1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_5.HasChangeHistory = false;
            this._Check1_5.HasSecurity = false;
            this._Check1_5.Location = new System.Drawing.Point(112, 284);
            this._Check1_5.Name = "_Check1_5";
            this._Check1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_5.Size = new System.Drawing.Size(204, 19);
            this._Check1_5.TabIndex = 16;
            this._Check1_5.Tag = "ND";
            this._Check1_5.Text = "Requires federal sick leave accrual";
            this._Check1_5.UseVisualStyleBackColor = false;
            this._Check1_5.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_5.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_5.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "actrec.slstax";
            this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new System.Drawing.Point(111, 147);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(232, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 11;
            this._Text1_19.Tag = " ";
            this._Text1_19.Text = "Tax Dist.";
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_24
            // 
            this._Text1_24.AcceptsReturn = true;
            this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_24.DataChanged = true;
            this._Text1_24.DataField = "actrec.dsccnt";
            this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_24.HasChangeHistory = false;
            this._Text1_24.HasSecurity = false;
            this._Text1_24.HideCaret = false;
            this._Text1_24.IsGridTextBox = false;
            this._Text1_24.KillF7Default = false;
            this._Text1_24.Location = new System.Drawing.Point(516, 66);
            this._Text1_24.MaxLength = 0;
            this._Text1_24.Name = "_Text1_24";
            this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_24.SelectTextOnEnter = true;
            this._Text1_24.Size = new System.Drawing.Size(125, 23);
            this._Text1_24.SuppressMessages = false;
            this._Text1_24.SuppressSelectOnFocus = false;
            this._Text1_24.TabIndex = 20;
            this._Text1_24.Tag = " ";
            this._Text1_24.Text = "Disc Rate";
            this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "actrec.lcltax";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(111, 174);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(232, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 12;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "Local Tax Area";
            this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "actrec.clnnum";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(111, 12);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(232, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 5;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Client";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_27
            // 
            this._Text1_27.AcceptsReturn = true;
            this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_27.DataChanged = true;
            this._Text1_27.DataField = "actrec.retain";
            this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_27.HasChangeHistory = false;
            this._Text1_27.HasSecurity = false;
            this._Text1_27.HideCaret = false;
            this._Text1_27.IsGridTextBox = false;
            this._Text1_27.KillF7Default = false;
            this._Text1_27.Location = new System.Drawing.Point(516, 120);
            this._Text1_27.MaxLength = 0;
            this._Text1_27.Name = "_Text1_27";
            this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_27.SelectTextOnEnter = true;
            this._Text1_27.Size = new System.Drawing.Size(125, 23);
            this._Text1_27.SuppressMessages = false;
            this._Text1_27.SuppressSelectOnFocus = false;
            this._Text1_27.TabIndex = 22;
            this._Text1_27.Tag = " ";
            this._Text1_27.Text = "Retain";
            this._Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "actrec.pstwip";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(112, 306);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(212, 19);
            this._Check1_1.TabIndex = 17;
            this._Check1_1.Tag = "ND";
            this._Check1_1.Text = "Post expenses to WIP asset account";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "actrec.pchord";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(516, 174);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(125, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 23;
            this._Text1_15.Tag = " ";
            this._Text1_15.Text = "Puchase Order#";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "actrec.addrs1";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(111, 39);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(232, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 6;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Address";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_26
            // 
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "actrec.finchg";
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HasChangeHistory = false;
            this._Text1_26.HasSecurity = false;
            this._Text1_26.HideCaret = false;
            this._Text1_26.IsGridTextBox = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(516, 93);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(125, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 21;
            this._Text1_26.Tag = " ";
            this._Text1_26.Text = "Finance Rate";
            this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_22
            // 
            this._Text1_22.AcceptsReturn = true;
            this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_22.DataChanged = true;
            this._Text1_22.DataField = "actrec.dscdte";
            this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_22.HasChangeHistory = false;
            this._Text1_22.HasSecurity = false;
            this._Text1_22.HideCaret = false;
            this._Text1_22.IsGridTextBox = false;
            this._Text1_22.KillF7Default = false;
            this._Text1_22.Location = new System.Drawing.Point(516, 39);
            this._Text1_22.MaxLength = 0;
            this._Text1_22.Name = "_Text1_22";
            this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_22.SelectTextOnEnter = true;
            this._Text1_22.Size = new System.Drawing.Size(125, 23);
            this._Text1_22.SuppressMessages = false;
            this._Text1_22.SuppressSelectOnFocus = false;
            this._Text1_22.TabIndex = 19;
            this._Text1_22.Tag = " ";
            this._Text1_22.Text = "Discount Date";
            this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "actrec.addrs2";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(111, 66);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(232, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 7;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Address2";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "actrec.connum";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(516, 201);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(125, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 24;
            this._Text1_14.Tag = " ";
            this._Text1_14.Text = "Contract Number";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
    }
}
