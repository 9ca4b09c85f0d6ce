using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Wires the two invoice grids, display filters and totals panel; event handlers live in
        /// the form's code file.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_3));
            System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this.Command1 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Gtx_2 = new System.Windows.Forms.Button();
            this.chkUseVaultInfo = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.chkAllowSPSVault = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.Frame2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Label1_7 = new System.Windows.Forms.Label();
            this._Label1_8 = new System.Windows.Forms.Label();
            this._Label1_6 = new System.Windows.Forms.Label();
            this._Label1_4 = new System.Windows.Forms.Label();
            this._Label1_5 = new System.Windows.Forms.Label();
            this._Label1_3 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this.lbl_Deposit = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_CreditsReversed = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_CreditsPaid = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_Discount = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_NetReversed = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_NetPaid = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_Ovrpay = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_InvoicesReversed = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_InvoicesPaid = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.Frame4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Opt_Dsply_2 = new System.Windows.Forms.RadioButton();
            this._Opt_Dsply_1 = new System.Windows.Forms.RadioButton();
            this._Opt_Dsply_0 = new System.Windows.Forms.RadioButton();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.SSTab1 = new System.Windows.Forms.TabControl();
            this._SSTab1_TabPage0 = new System.Windows.Forms.TabPage();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._SSTab1_TabPage1 = new System.Windows.Forms.TabPage();
            this.Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_DrillDwn = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            this.Frame2.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.Frame4.SuspendLayout();
            this.SSTab1.SuspendLayout();
            this._SSTab1_TabPage0.SuspendLayout();
            this._SSTab1_TabPage1.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_View_1
            // 
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(100, 25);
            this._Btn_View_1.TabIndex = 30;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Text = "Drill Down";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Displays the selected record");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // Command1
            // 
            this.Command1.BackColor = System.Drawing.SystemColors.Control;
            this.Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Command1.Location = new System.Drawing.Point(696, 145);
            this.Command1.Name = "Command1";
            this.Command1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Command1.Size = new System.Drawing.Size(115, 25);
            this.Command1.TabIndex = 7;
            this.Command1.Text = "Display Invoices";
            this.ToolTip1.SetToolTip(this.Command1, "Displays the receivable invoices");
            this.Command1.UseVisualStyleBackColor = true;
            this.Command1.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Sht_0.Image");
            this._Btn_Sht_0.Location = new System.Drawing.Point(46, 98);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 14;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
            this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 98);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 13;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = (System.Drawing.Image)resources.GetObject("_Btn_Gtx_1.Image");
            this._Btn_Gtx_1.Location = new System.Drawing.Point(346, 60);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 34;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_Gtx_2
            // 
            this._Btn_Gtx_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_2.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Gtx_2.Location = new System.Drawing.Point(267, 36);
            this._Btn_Gtx_2.Name = "_Btn_Gtx_2";
            this._Btn_Gtx_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_2.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_2.TabIndex = 36;
            this._Btn_Gtx_2.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_2, "Display lookup window");
            this._Btn_Gtx_2.UseVisualStyleBackColor = false;
            this._Btn_Gtx_2.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // chkUseVaultInfo
            // 
            this.chkUseVaultInfo.AutoSize = true;
            this.chkUseVaultInfo.BackColor = System.Drawing.SystemColors.Control;
            this.chkUseVaultInfo.Checked = true;
            this.chkUseVaultInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseVaultInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkUseVaultInfo.DataChanged = true;
            this.chkUseVaultInfo.DataField = "";
            this.chkUseVaultInfo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkUseVaultInfo.HasChangeHistory = false;
            this.chkUseVaultInfo.HasSecurity = false;
            this.chkUseVaultInfo.Location = new System.Drawing.Point(493, 143);
            this.chkUseVaultInfo.Name = "chkUseVaultInfo";
            this.chkUseVaultInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkUseVaultInfo.Size = new System.Drawing.Size(161, 19);
            this.chkUseVaultInfo.TabIndex = 69;
            this.chkUseVaultInfo.Tag = "ND";
            this.chkUseVaultInfo.Text = "Use last payment method";
            this.chkUseVaultInfo.UseVisualStyleBackColor = false;
            this.chkUseVaultInfo.Visible = false;
            this.chkUseVaultInfo.Enter += new System.EventHandler(this.chkUseVaultInfo_Enter);
            // 
            // chkAllowSPSVault
            // 
            this.chkAllowSPSVault.AutoSize = true;
            this.chkAllowSPSVault.BackColor = System.Drawing.SystemColors.Control;
            this.chkAllowSPSVault.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkAllowSPSVault.DataChanged = false;
            this.chkAllowSPSVault.DataField = "";
            this.chkAllowSPSVault.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkAllowSPSVault.HasChangeHistory = false;
            this.chkAllowSPSVault.HasSecurity = false;
            this.chkAllowSPSVault.Location = new System.Drawing.Point(416, 143);
            this.chkAllowSPSVault.Name = "chkAllowSPSVault";
            this.chkAllowSPSVault.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAllowSPSVault.Size = new System.Drawing.Size(166, 19);
            this.chkAllowSPSVault.TabIndex = 68;
            this.chkAllowSPSVault.Tag = "ND";
            this.chkAllowSPSVault.Text = "Save payment information";
            this.chkAllowSPSVault.UseVisualStyleBackColor = false;
            this.chkAllowSPSVault.Visible = false;
            this.chkAllowSPSVault.CheckStateChanged += new System.EventHandler(this.AllowSPSVault_CheckStateChanged);
            this.chkAllowSPSVault.Click += new System.EventHandler(this.AllowSPSVault_Click);
            this.chkAllowSPSVault.Enter += new System.EventHandler(this.AllowSPSVault_Enter);
            this.chkAllowSPSVault.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllowSPSVault_KeyDown);
            this.chkAllowSPSVault.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AllowSPSVault_KeyPress);
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(824, 27);
            this.mbToolBar1.TabIndex = 67;
            this.mbToolBar1.TabStop = false;
            // 
            // Frame2
            // 
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this._Label1_7);
            this.Frame2.Controls.Add(this._Label1_8);
            this.Frame2.Controls.Add(this._Label1_6);
            this.Frame2.Controls.Add(this._Label1_4);
            this.Frame2.Controls.Add(this._Label1_5);
            this.Frame2.Controls.Add(this._Label1_3);
            this.Frame2.Controls.Add(this._Label1_2);
            this.Frame2.Controls.Add(this._Label1_0);
            this.Frame2.Controls.Add(this._Label1_1);
            this.Frame2.Controls.Add(this.lbl_Deposit);
            this.Frame2.Controls.Add(this.lbl_CreditsReversed);
            this.Frame2.Controls.Add(this.lbl_CreditsPaid);
            this.Frame2.Controls.Add(this.lbl_Discount);
            this.Frame2.Controls.Add(this.lbl_NetReversed);
            this.Frame2.Controls.Add(this.lbl_NetPaid);
            this.Frame2.Controls.Add(this.lbl_Ovrpay);
            this.Frame2.Controls.Add(this.lbl_InvoicesReversed);
            this.Frame2.Controls.Add(this.lbl_InvoicesPaid);
            this.Frame2.CurrentX = 0;
            this.Frame2.CurrentY = 0;
            this.Frame2.DataField = "";
            this.Frame2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame2.DrawMode = 0;
            this.Frame2.DrawStyle = 0;
            this.Frame2.DrawWidth = 1;
            this.Frame2.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.FillStyle = 0;
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(0, 345);
            this.Frame2.MouseIcon = null;
            this.Frame2.Name = "Frame2";
            this.Frame2.PaintBackground = true;
            this.Frame2.Redraw = true;
            this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(824, 81);
            this.Frame2.TabIndex = 17;
            this.Frame2.Text = "Frame2";
            StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.Frame2.TextWidthStringFormat = StringFormat1;
            // 
            // _Label1_7
            // 
            this._Label1_7.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_7.Location = new System.Drawing.Point(280, 31);
            this._Label1_7.Name = "_Label1_7";
            this._Label1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_7.Size = new System.Drawing.Size(167, 15);
            this._Label1_7.TabIndex = 41;
            this._Label1_7.Text = "Credit Payments Reversed";
            this._Label1_7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_8
            // 
            this._Label1_8.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_8.Location = new System.Drawing.Point(552, 31);
            this._Label1_8.Name = "_Label1_8";
            this._Label1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_8.Size = new System.Drawing.Size(155, 15);
            this._Label1_8.TabIndex = 38;
            this._Label1_8.Text = "Net Payments Reversed";
            this._Label1_8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_6
            // 
            this._Label1_6.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_6.Location = new System.Drawing.Point(5, 31);
            this._Label1_6.Name = "_Label1_6";
            this._Label1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_6.Size = new System.Drawing.Size(169, 15);
            this._Label1_6.TabIndex = 37;
            this._Label1_6.Text = "Invoice Payments Reversed";
            this._Label1_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_4
            // 
            this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_4.Location = new System.Drawing.Point(297, 4);
            this._Label1_4.Name = "_Label1_4";
            this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_4.Size = new System.Drawing.Size(150, 15);
            this._Label1_4.TabIndex = 35;
            this._Label1_4.Text = "Credits Paid";
            this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_5
            // 
            this._Label1_5.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_5.Location = new System.Drawing.Point(587, 4);
            this._Label1_5.Name = "_Label1_5";
            this._Label1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_5.Size = new System.Drawing.Size(120, 15);
            this._Label1_5.TabIndex = 32;
            this._Label1_5.Text = "Net Paid";
            this._Label1_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_3
            // 
            this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_3.Location = new System.Drawing.Point(5, 4);
            this._Label1_3.Name = "_Label1_3";
            this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_3.Size = new System.Drawing.Size(169, 15);
            this._Label1_3.TabIndex = 31;
            this._Label1_3.Text = "Invoices Paid";
            this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(5, 58);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(169, 15);
            this._Label1_2.TabIndex = 28;
            this._Label1_2.Text = "Overpayment";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_0.Location = new System.Drawing.Point(587, 58);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(120, 15);
            this._Label1_0.TabIndex = 19;
            this._Label1_0.Text = "Discounts";
            this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_1.Location = new System.Drawing.Point(297, 58);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(150, 15);
            this._Label1_1.TabIndex = 18;
            this._Label1_1.Text = "Deposit Total";
            this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Deposit
            // 
            this.lbl_Deposit.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Deposit.DataChanged = false;
            this.lbl_Deposit.DataField = "";
            this.lbl_Deposit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Deposit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_Deposit.HasChangeHistory = false;
            this.lbl_Deposit.HasSecurity = false;
            this.lbl_Deposit.HideCaret = false;
            this.lbl_Deposit.IsGridTextBox = false;
            this.lbl_Deposit.KillF7Default = false;
            this.lbl_Deposit.Location = new System.Drawing.Point(449, 55);
            this.lbl_Deposit.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_Deposit.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_Deposit.Name = "lbl_Deposit";
            this.lbl_Deposit.ReadOnly = true;
            this.lbl_Deposit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Deposit.SelectTextOnEnter = true;
            this.lbl_Deposit.Size = new System.Drawing.Size(100, 23);
            this.lbl_Deposit.SuppressMessages = false;
            this.lbl_Deposit.SuppressSelectOnFocus = false;
            this.lbl_Deposit.TabIndex = 21;
            this.lbl_Deposit.TabStop = false;
            this.lbl_Deposit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_Deposit.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_CreditsReversed
            // 
            this.lbl_CreditsReversed.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_CreditsReversed.DataChanged = false;
            this.lbl_CreditsReversed.DataField = "";
            this.lbl_CreditsReversed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_CreditsReversed.HasChangeHistory = false;
            this.lbl_CreditsReversed.HasSecurity = false;
            this.lbl_CreditsReversed.HideCaret = false;
            this.lbl_CreditsReversed.IsGridTextBox = false;
            this.lbl_CreditsReversed.KillF7Default = false;
            this.lbl_CreditsReversed.Location = new System.Drawing.Point(449, 28);
            this.lbl_CreditsReversed.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_CreditsReversed.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_CreditsReversed.Name = "lbl_CreditsReversed";
            this.lbl_CreditsReversed.ReadOnly = true;
            this.lbl_CreditsReversed.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_CreditsReversed.SelectTextOnEnter = true;
            this.lbl_CreditsReversed.Size = new System.Drawing.Size(100, 23);
            this.lbl_CreditsReversed.SuppressMessages = false;
            this.lbl_CreditsReversed.SuppressSelectOnFocus = false;
            this.lbl_CreditsReversed.TabIndex = 42;
            this.lbl_CreditsReversed.TabStop = false;
            this.lbl_CreditsReversed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_CreditsReversed.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_CreditsPaid
            // 
            this.lbl_CreditsPaid.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_CreditsPaid.DataChanged = false;
            this.lbl_CreditsPaid.DataField = "";
            this.lbl_CreditsPaid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_CreditsPaid.HasChangeHistory = false;
            this.lbl_CreditsPaid.HasSecurity = false;
            this.lbl_CreditsPaid.HideCaret = false;
            this.lbl_CreditsPaid.IsGridTextBox = false;
            this.lbl_CreditsPaid.KillF7Default = false;
            this.lbl_CreditsPaid.Location = new System.Drawing.Point(449, 1);
            this.lbl_CreditsPaid.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_CreditsPaid.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_CreditsPaid.Name = "lbl_CreditsPaid";
            this.lbl_CreditsPaid.ReadOnly = true;
            this.lbl_CreditsPaid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_CreditsPaid.SelectTextOnEnter = true;
            this.lbl_CreditsPaid.Size = new System.Drawing.Size(100, 23);
            this.lbl_CreditsPaid.SuppressMessages = false;
            this.lbl_CreditsPaid.SuppressSelectOnFocus = false;
            this.lbl_CreditsPaid.TabIndex = 36;
            this.lbl_CreditsPaid.TabStop = false;
            this.lbl_CreditsPaid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_CreditsPaid.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_Discount
            // 
            this.lbl_Discount.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Discount.DataChanged = false;
            this.lbl_Discount.DataField = "";
            this.lbl_Discount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_Discount.HasChangeHistory = false;
            this.lbl_Discount.HasSecurity = false;
            this.lbl_Discount.HideCaret = false;
            this.lbl_Discount.IsGridTextBox = false;
            this.lbl_Discount.KillF7Default = false;
            this.lbl_Discount.Location = new System.Drawing.Point(709, 55);
            this.lbl_Discount.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_Discount.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_Discount.Name = "lbl_Discount";
            this.lbl_Discount.ReadOnly = true;
            this.lbl_Discount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Discount.SelectTextOnEnter = true;
            this.lbl_Discount.Size = new System.Drawing.Size(100, 23);
            this.lbl_Discount.SuppressMessages = false;
            this.lbl_Discount.SuppressSelectOnFocus = false;
            this.lbl_Discount.TabIndex = 20;
            this.lbl_Discount.TabStop = false;
            this.lbl_Discount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_Discount.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_NetReversed
            // 
            this.lbl_NetReversed.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_NetReversed.DataChanged = false;
            this.lbl_NetReversed.DataField = "";
            this.lbl_NetReversed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_NetReversed.HasChangeHistory = false;
            this.lbl_NetReversed.HasSecurity = false;
            this.lbl_NetReversed.HideCaret = false;
            this.lbl_NetReversed.IsGridTextBox = false;
            this.lbl_NetReversed.KillF7Default = false;
            this.lbl_NetReversed.Location = new System.Drawing.Point(709, 28);
            this.lbl_NetReversed.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_NetReversed.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_NetReversed.Name = "lbl_NetReversed";
            this.lbl_NetReversed.ReadOnly = true;
            this.lbl_NetReversed.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_NetReversed.SelectTextOnEnter = true;
            this.lbl_NetReversed.Size = new System.Drawing.Size(100, 23);
            this.lbl_NetReversed.SuppressMessages = false;
            this.lbl_NetReversed.SuppressSelectOnFocus = false;
            this.lbl_NetReversed.TabIndex = 39;
            this.lbl_NetReversed.TabStop = false;
            this.lbl_NetReversed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_NetReversed.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_NetPaid
            // 
            this.lbl_NetPaid.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_NetPaid.DataChanged = false;
            this.lbl_NetPaid.DataField = "";
            this.lbl_NetPaid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_NetPaid.HasChangeHistory = false;
            this.lbl_NetPaid.HasSecurity = false;
            this.lbl_NetPaid.HideCaret = false;
            this.lbl_NetPaid.IsGridTextBox = false;
            this.lbl_NetPaid.KillF7Default = false;
            this.lbl_NetPaid.Location = new System.Drawing.Point(709, 1);
            this.lbl_NetPaid.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_NetPaid.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_NetPaid.Name = "lbl_NetPaid";
            this.lbl_NetPaid.ReadOnly = true;
            this.lbl_NetPaid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_NetPaid.SelectTextOnEnter = true;
            this.lbl_NetPaid.Size = new System.Drawing.Size(100, 23);
            this.lbl_NetPaid.SuppressMessages = false;
            this.lbl_NetPaid.SuppressSelectOnFocus = false;
            this.lbl_NetPaid.TabIndex = 33;
            this.lbl_NetPaid.TabStop = false;
            this.lbl_NetPaid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_NetPaid.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_Ovrpay
            // 
            this.lbl_Ovrpay.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Ovrpay.DataChanged = false;
            this.lbl_Ovrpay.DataField = "";
            this.lbl_Ovrpay.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_Ovrpay.HasChangeHistory = false;
            this.lbl_Ovrpay.HasSecurity = false;
            this.lbl_Ovrpay.HideCaret = false;
            this.lbl_Ovrpay.IsGridTextBox = false;
            this.lbl_Ovrpay.KillF7Default = false;
            this.lbl_Ovrpay.Location = new System.Drawing.Point(176, 55);
            this.lbl_Ovrpay.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_Ovrpay.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_Ovrpay.Name = "lbl_Ovrpay";
            this.lbl_Ovrpay.ReadOnly = true;
            this.lbl_Ovrpay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Ovrpay.SelectTextOnEnter = true;
            this.lbl_Ovrpay.Size = new System.Drawing.Size(100, 23);
            this.lbl_Ovrpay.SuppressMessages = false;
            this.lbl_Ovrpay.SuppressSelectOnFocus = false;
            this.lbl_Ovrpay.TabIndex = 29;
            this.lbl_Ovrpay.TabStop = false;
            this.lbl_Ovrpay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_Ovrpay.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_InvoicesReversed
            // 
            this.lbl_InvoicesReversed.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_InvoicesReversed.DataChanged = false;
            this.lbl_InvoicesReversed.DataField = "";
            this.lbl_InvoicesReversed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_InvoicesReversed.HasChangeHistory = false;
            this.lbl_InvoicesReversed.HasSecurity = false;
            this.lbl_InvoicesReversed.HideCaret = false;
            this.lbl_InvoicesReversed.IsGridTextBox = false;
            this.lbl_InvoicesReversed.KillF7Default = false;
            this.lbl_InvoicesReversed.Location = new System.Drawing.Point(176, 28);
            this.lbl_InvoicesReversed.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_InvoicesReversed.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_InvoicesReversed.Name = "lbl_InvoicesReversed";
            this.lbl_InvoicesReversed.ReadOnly = true;
            this.lbl_InvoicesReversed.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_InvoicesReversed.SelectTextOnEnter = true;
            this.lbl_InvoicesReversed.Size = new System.Drawing.Size(100, 23);
            this.lbl_InvoicesReversed.SuppressMessages = false;
            this.lbl_InvoicesReversed.SuppressSelectOnFocus = false;
            this.lbl_InvoicesReversed.TabIndex = 40;
            this.lbl_InvoicesReversed.TabStop = false;
            this.lbl_InvoicesReversed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_InvoicesReversed.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_InvoicesPaid
            // 
            this.lbl_InvoicesPaid.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_InvoicesPaid.DataChanged = false;
            this.lbl_InvoicesPaid.DataField = "";
            this.lbl_InvoicesPaid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_InvoicesPaid.HasChangeHistory = false;
            this.lbl_InvoicesPaid.HasSecurity = false;
            this.lbl_InvoicesPaid.HideCaret = false;
            this.lbl_InvoicesPaid.IsGridTextBox = false;
            this.lbl_InvoicesPaid.KillF7Default = false;
            this.lbl_InvoicesPaid.Location = new System.Drawing.Point(176, 1);
            this.lbl_InvoicesPaid.MaximumSize = new System.Drawing.Size(150, 23);
            this.lbl_InvoicesPaid.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_InvoicesPaid.Name = "lbl_InvoicesPaid";
            this.lbl_InvoicesPaid.ReadOnly = true;
            this.lbl_InvoicesPaid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_InvoicesPaid.SelectTextOnEnter = true;
            this.lbl_InvoicesPaid.Size = new System.Drawing.Size(100, 23);
            this.lbl_InvoicesPaid.SuppressMessages = false;
            this.lbl_InvoicesPaid.SuppressSelectOnFocus = false;
            this.lbl_InvoicesPaid.TabIndex = 34;
            this.lbl_InvoicesPaid.TabStop = false;
            this.lbl_InvoicesPaid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_InvoicesPaid.UnderlineColor = System.Drawing.Color.Red;
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 426);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(824, 28);
            this.pnlOptionButtons.TabIndex = 66;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 454);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(824, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 65;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(753, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // Frame4
            // 
            this.Frame4.BackColor = System.Drawing.SystemColors.Control;
            this.Frame4.Controls.Add(this._Opt_Dsply_2);
            this.Frame4.Controls.Add(this._Opt_Dsply_1);
            this.Frame4.Controls.Add(this._Opt_Dsply_0);
            this.Frame4.CurrentX = 0;
            this.Frame4.CurrentY = 0;
            this.Frame4.DataField = "";
            this.Frame4.DrawMode = 0;
            this.Frame4.DrawStyle = 0;
            this.Frame4.DrawWidth = 1;
            this.Frame4.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame4.FillStyle = 0;
            this.Frame4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame4.Location = new System.Drawing.Point(696, 60);
            this.Frame4.MouseIcon = null;
            this.Frame4.Name = "Frame4";
            this.Frame4.PaintBackground = true;
            this.Frame4.Redraw = true;
            this.Frame4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame4.Size = new System.Drawing.Size(113, 77);
            this.Frame4.TabIndex = 7;
            this.Frame4.Text = "Frame3";
            StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.Frame4.TextWidthStringFormat = StringFormat2;
            // 
            // _Opt_Dsply_2
            // 
            this._Opt_Dsply_2.AutoSize = true;
            this._Opt_Dsply_2.BackColor = System.Drawing.SystemColors.Control;
            this._Opt_Dsply_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Opt_Dsply_2.Location = new System.Drawing.Point(1, 54);
            this._Opt_Dsply_2.Name = "_Opt_Dsply_2";
            this._Opt_Dsply_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Opt_Dsply_2.Size = new System.Drawing.Size(85, 19);
            this._Opt_Dsply_2.TabIndex = 11;
            this._Opt_Dsply_2.Text = "All invoices";
            this._Opt_Dsply_2.UseVisualStyleBackColor = false;
            // 
            // _Opt_Dsply_1
            // 
            this._Opt_Dsply_1.AutoSize = true;
            this._Opt_Dsply_1.BackColor = System.Drawing.SystemColors.Control;
            this._Opt_Dsply_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Opt_Dsply_1.Location = new System.Drawing.Point(1, 29);
            this._Opt_Dsply_1.Name = "_Opt_Dsply_1";
            this._Opt_Dsply_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Opt_Dsply_1.Size = new System.Drawing.Size(74, 19);
            this._Opt_Dsply_1.TabIndex = 9;
            this._Opt_Dsply_1.Text = "Paid only";
            this._Opt_Dsply_1.UseVisualStyleBackColor = false;
            // 
            // _Opt_Dsply_0
            // 
            this._Opt_Dsply_0.AutoSize = true;
            this._Opt_Dsply_0.BackColor = System.Drawing.SystemColors.Control;
            this._Opt_Dsply_0.Checked = true;
            this._Opt_Dsply_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Opt_Dsply_0.Location = new System.Drawing.Point(1, 4);
            this._Opt_Dsply_0.Name = "_Opt_Dsply_0";
            this._Opt_Dsply_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Opt_Dsply_0.Size = new System.Drawing.Size(80, 19);
            this._Opt_Dsply_0.TabIndex = 8;
            this._Opt_Dsply_0.TabStop = true;
            this._Opt_Dsply_0.Text = "Open only";
            this._Opt_Dsply_0.UseVisualStyleBackColor = false;
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "lgrtrn.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(4, 75);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(58, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 15;
            this._Text1_33.TabStop = false;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // SSTab1
            // 
            this.SSTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SSTab1.Controls.Add(this._SSTab1_TabPage0);
            this.SSTab1.Controls.Add(this._SSTab1_TabPage1);
            this.SSTab1.ItemSize = new System.Drawing.Size(120, 22);
            this.SSTab1.Location = new System.Drawing.Point(12, 172);
            this.SSTab1.Multiline = true;
            this.SSTab1.Name = "SSTab1";
            this.SSTab1.SelectedIndex = 0;
            this.SSTab1.Size = new System.Drawing.Size(800, 168);
            this.SSTab1.TabIndex = 10;
            this.SSTab1.TabStop = false;
            this.SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
            // 
            // _SSTab1_TabPage0
            // 
            this._SSTab1_TabPage0.BackColor = System.Drawing.SystemColors.Control;
            this._SSTab1_TabPage0.Controls.Add(this.Text2);
            this._SSTab1_TabPage0.Controls.Add(this._Btn_Gtx_1);
            this._SSTab1_TabPage0.Controls.Add(this.Grid1);
            this._SSTab1_TabPage0.Location = new System.Drawing.Point(4, 26);
            this._SSTab1_TabPage0.Name = "_SSTab1_TabPage0";
            this._SSTab1_TabPage0.Size = new System.Drawing.Size(792, 138);
            this._SSTab1_TabPage0.TabIndex = 0;
            this._SSTab1_TabPage0.Text = "Contract Invoices";
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = false;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(126, 60);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(185, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 33;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 0;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 20;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = true;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 8);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = true;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(793, 123);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 26;
            this.Grid1.Tag = "mscfld";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // _SSTab1_TabPage1
            // 
            this._SSTab1_TabPage1.BackColor = System.Drawing.SystemColors.Control;
            this._SSTab1_TabPage1.Controls.Add(this._Btn_Gtx_2);
            this._SSTab1_TabPage1.Controls.Add(this.Text3);
            this._SSTab1_TabPage1.Controls.Add(this.Grid2);
            this._SSTab1_TabPage1.Location = new System.Drawing.Point(4, 26);
            this._SSTab1_TabPage1.Name = "_SSTab1_TabPage1";
            this._SSTab1_TabPage1.Size = new System.Drawing.Size(792, 138);
            this._SSTab1_TabPage1.TabIndex = 1;
            this._SSTab1_TabPage1.Text = "Service Invoices";
            // 
            // Text3
            // 
            this.Text3.AcceptsReturn = true;
            this.Text3.BackColor = System.Drawing.SystemColors.Window;
            this.Text3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text3.DataChanged = true;
            this.Text3.DataField = "";
            this.Text3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text3.HasChangeHistory = false;
            this.Text3.HasSecurity = false;
            this.Text3.HideCaret = false;
            this.Text3.IsGridTextBox = false;
            this.Text3.KillF7Default = false;
            this.Text3.Location = new System.Drawing.Point(59, 36);
            this.Text3.MaxLength = 0;
            this.Text3.Name = "Text3";
            this.Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text3.SelectTextOnEnter = true;
            this.Text3.Size = new System.Drawing.Size(185, 16);
            this.Text3.SuppressMessages = false;
            this.Text3.SuppressSelectOnFocus = false;
            this.Text3.TabIndex = 35;
            this.Text3.Text = "Text3";
            this.Text3.UnderlineColor = System.Drawing.Color.Red;
            this.Text3.Visible = false;
            this.Text3.TextChanged += new System.EventHandler(this.Text3_TextChanged);
            this.Text3.Enter += new System.EventHandler(this.Text3_Enter);
            this.Text3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this.Text3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this.Text3.Leave += new System.EventHandler(this.Text3_Leave);
            this.Text3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text3_MouseDown);
            // 
            // Grid2
            // 
            this.Grid2.AllowBigSelection = false;
            this.Grid2.AllowColumnAccessToHiddenRows = false;
            this.Grid2.AllowUserToResizeColumns = true;
            this.Grid2.AllowUserToResizeRows = false;
            this.Grid2.AlternateGridColors = true;
            this.Grid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Grid2.BackColor = System.Drawing.SystemColors.Window;
            this.Grid2.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid2.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid2.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Grid2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid2.Calendar = false;
            this.Grid2.CellAlignment = 0;
            this.Grid2.CellBackColor = System.Drawing.Color.White;
            this.Grid2.CellFontBold = false;
            this.Grid2.CellFontItalic = false;
            this.Grid2.CellFontName = "Segoe UI";
            this.Grid2.CellFontSize = 9F;
            this.Grid2.CellFontStrikeThrough = false;
            this.Grid2.CellFontUnderline = false;
            this.Grid2.CellFontWidth = 9F;
            this.Grid2.CellForeColor = System.Drawing.Color.Black;
            this.Grid2.CellHeaderPicture = null;
            this.Grid2.CellPicture = null;
            this.Grid2.CellPictureAlignment = 0;
            this.Grid2.Clip = "";
            this.Grid2.Col = 1;
            this.Grid2.Cols = 20;
            this.Grid2.ColSel = 1;
            this.Grid2.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid2.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid2.ColumnHeadersVisible = true;
            this.Grid2.ColumnHeaderText = "";
            this.Grid2.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid2.CtlEnabled = true;
            this.Grid2.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid2.CtlText = "";
            this.Grid2.CurrentCellEnabled = true;
            this.Grid2.CurrentCellHasChangeHistory = false;
            this.Grid2.CurrentCellOverridden = false;
            this.Grid2.CursorDirection = 0;
            this.Grid2.FillRepeat = false;
            this.Grid2.FixedCols = 1;
            this.Grid2.FixedRows = 1;
            this.Grid2.FocusRect = true;
            this.Grid2.FontWidth = 9F;
            this.Grid2.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid2.ForeColorSel = System.Drawing.Color.White;
            this.Grid2.FormatString = "";
            this.Grid2.GridColor = System.Drawing.Color.Silver;
            this.Grid2.GridColorFixed = System.Drawing.Color.Black;
            this.Grid2.GridLinesVisible = true;
            this.Grid2.GridLineWidth = 1;
            this.Grid2.HorisontalGridLinesVisibleOnly = true;
            this.Grid2.IsGridWorkingControl = false;
            this.Grid2.IsShowingChangeHistory = false;
            this.Grid2.KeepLineGuidsWithRowContent = false;
            this.Grid2.KillHighlight = false;
            this.Grid2.LeftCol = 1;
            this.Grid2.Location = new System.Drawing.Point(0, 8);
            this.Grid2.Lookup = false;
            this.Grid2.MaxRows = 5000;
            this.Grid2.MouseIcon = null;
            this.Grid2.Name = "Grid2";
            this.Grid2.NoEditFlag = false;
            this.Grid2.Outlook = false;
            this.Grid2.Picklist = false;
            this.Grid2.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid2.PictureType = 0;
            this.Grid2.Quicklist = false;
            this.Grid2.Redraw = true;
            this.Grid2.Row = 1;
            this.Grid2.RowHeadersVisible = true;
            this.Grid2.RowHeightMin = 0;
            this.Grid2.Rows = 21;
            this.Grid2.RowSel = 1;
            this.Grid2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid2.ScrollTrack = false;
            this.Grid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid2.Shortcut = false;
            this.Grid2.Size = new System.Drawing.Size(789, 123);
            this.Grid2.SortColumn = 0;
            this.Grid2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid2.SuppressEnterCell = false;
            this.Grid2.SuppressLeaveCell = false;
            this.Grid2.SupressDefault = false;
            this.Grid2.TabIndex = 27;
            this.Grid2.Tag = "mscfld";
            this.Grid2.TextDefault = "";
            this.Grid2.TextDisplay = true;
            this.Grid2.TextOffset = 0;
            this.Grid2.TopRow = 1;
            this.Grid2.UserTag1 = "";
            this.Grid2.WordWrap = false;
            this.Grid2.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid2_ColResize);
            this.Grid2.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid2_DblClick);
            this.Grid2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid2_KeyDownEvent);
            this.Grid2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid2_KeyPressEvent);
            this.Grid2.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid2_ColumnHeaderDblClick);
            this.Grid2.Leave += new System.EventHandler(this.Grid2_Leave);
            this.Grid2.Enter += new System.EventHandler(this.Grid2_Enter);
            this.Grid2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid2_MouseDownEvent);
            this.Grid2.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid2_EnterCell);
            this.Grid2.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid2_LeaveCell);
            this.Grid2.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid2_RowColChange);
            this.Grid2.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid2_Scroll);
            this.Grid2.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid2_MultiCellSelectionChanged);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(824, 24);
            this.MainMenu1.TabIndex = 33;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_FileSep,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.Mnu_New.Size = new System.Drawing.Size(141, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(138, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.Mnu_Print.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Notes,
            this.Mnu_EditSep,
            this.Mnu_Period,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Receipt &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewSecurity});
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_DrillDwn});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_DrillDwn
            // 
            this.Mnu_DrillDwn.Name = "Mnu_DrillDwn";
            this.Mnu_DrillDwn.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.Mnu_DrillDwn.Size = new System.Drawing.Size(175, 22);
            this.Mnu_DrillDwn.Tag = "NOTSECURE";
            this.Mnu_DrillDwn.Text = "&Drill Down";
            this.Mnu_DrillDwn.Click += new System.EventHandler(this.Mnu_DrillDwn_Click);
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
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(201, 22);
            this._Mnu_Pop_0.Text = "Display Lokkup Window";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "mscfld.dsc3_3";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(100, 141);
            this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 4;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Description";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.dte3_3";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(100, 114);
            this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 3;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Date";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "mscfld.trn3_3";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(100, 87);
            this._Text1_4.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(200, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 2;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Deposit#";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "mscfld.lgr3_3";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(100, 60);
            this._Text1_15.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(200, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 1;
            this._Text1_15.Tag = " ";
            this._Text1_15.Text = "Account";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "mscfld.jobnum";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(416, 114);
            this._Text1_6.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 6;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Job";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "mscfld.clnnum";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(416, 87);
            this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(200, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 5;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Client";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "mscfld.bal3_3";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(416, 60);
            this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 32;
            this._Text1_2.TabStop = false;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Balance";
            this._Text1_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(565, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 189;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm3_3
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(824, 476);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.chkUseVaultInfo);
            this.Controls.Add(this.chkAllowSPSVault);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.Frame2);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Frame4);
            this.Controls.Add(this.Command1);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.SSTab1);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_15);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_2);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 533;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(23, 96);
            this.MinimumSize = new System.Drawing.Size(800, 475);
            this.Name = "Frm3_3";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm3_3";
            this.Text = "3-3-1 Cash Receipts";
            this.Activated += new System.EventHandler(this.Frm3_3_Activated);
            this.Closed += new System.EventHandler(this.Frm3_3_Closed);
            this.Deactivate += new System.EventHandler(this.Frm3_3_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3_3_FormClosing);
            this.Load += new System.EventHandler(this.Frm3_3_Load);
            this.Shown += new System.EventHandler(this.Frm3_3_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_3_KeyPress);
            this.Resize += new System.EventHandler(this.Frm3_3_Resize);
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.Frame4.ResumeLayout(false);
            this.Frame4.PerformLayout();
            this.SSTab1.ResumeLayout(false);
            this._SSTab1_TabPage0.ResumeLayout(false);
            this._SSTab1_TabPage0.PerformLayout();
            this._SSTab1_TabPage1.ResumeLayout(false);
            this._SSTab1_TabPage1.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
