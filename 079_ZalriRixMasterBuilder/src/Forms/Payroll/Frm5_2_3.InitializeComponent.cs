/*
 * Lays out the payroll compute dialog and attaches its control event handlers.
 */
#pragma warning disable IDE1006 // Naming Styles

namespace ZalriRix.MasterBuilder.Forms.Payroll;

partial class Frm5_2_3
{
    /// <summary>
    /// The debugger steps over this method rather than into it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_2_3));
        ToolTip1 = new System.Windows.Forms.ToolTip(components);
        Btn_Wnd2 = new System.Windows.Forms.Button();
        _Btn_Wnd_0 = new System.Windows.Forms.Button();
        Btn_Wnd3 = new System.Windows.Forms.Button();
        Btn_Cmd2 = new System.Windows.Forms.Button();
        Btn_Cmd1 = new System.Windows.Forms.Button();
        Cancel = new System.Windows.Forms.Button();
        OK = new System.Windows.Forms.Button();
        _Text1_7 = new CodePort.Controls.VbxTextBox();
        _Text1_6 = new CodePort.Controls.VbxTextBox();
        _Text1_5 = new CodePort.Controls.VbxTextBox();
        _Text1_4 = new CodePort.Controls.VbxTextBox();
        _Text1_3 = new CodePort.Controls.VbxTextBox();
        _Text1_2 = new CodePort.Controls.VbxTextBox();
        _Trial_2 = new System.Windows.Forms.RadioButton();
        _Trial_1 = new System.Windows.Forms.RadioButton();
        _Text1_1 = new CodePort.Controls.VbxTextBox();
        ProgressBar1 = new System.Windows.Forms.ProgressBar();
        _Label1_4 = new System.Windows.Forms.Label();
        _Label1_3 = new System.Windows.Forms.Label();
        _Label1_2 = new System.Windows.Forms.Label();
        _Label1_1 = new System.Windows.Forms.Label();
        _Label1_0 = new System.Windows.Forms.Label();
        StatusBar1 = new System.Windows.Forms.StatusStrip();
        StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
        MainMenu1 = new System.Windows.Forms.MenuStrip();
        Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
        Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
        Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
        Mnu_ReciprocalStateIncomeTaxWithholding = new System.Windows.Forms.ToolStripMenuItem();
        Mnu_OutOfStateWithholding = new System.Windows.Forms.ToolStripMenuItem();
        Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
        Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
        rdoUndoFinalCompute = new System.Windows.Forms.RadioButton();
        btnUncompute = new System.Windows.Forms.Button();
        StatusBar1.SuspendLayout();
        MainMenu1.SuspendLayout();
        SuspendLayout();
        // 
        // Btn_Wnd2
        // 
        Btn_Wnd2.BackColor = System.Drawing.SystemColors.Control;
        Btn_Wnd2.Cursor = System.Windows.Forms.Cursors.Default;
        Btn_Wnd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
        Btn_Wnd2.FlatAppearance.BorderSize = 0;
        Btn_Wnd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Wnd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Wnd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        Btn_Wnd2.ForeColor = System.Drawing.SystemColors.ControlText;
        Btn_Wnd2.Image = (System.Drawing.Image)resources.GetObject("Btn_Wnd2.Image");
        Btn_Wnd2.Location = new System.Drawing.Point(238, 222);
        Btn_Wnd2.Name = "Btn_Wnd2";
        Btn_Wnd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Btn_Wnd2.Size = new System.Drawing.Size(20, 23);
        Btn_Wnd2.TabIndex = 22;
        Btn_Wnd2.TabStop = false;
        ToolTip1.SetToolTip(Btn_Wnd2, "Display lookup window");
        Btn_Wnd2.UseVisualStyleBackColor = false;

        Btn_Wnd2.Click += new System.EventHandler(Btn_Wnd2_Click);
        Btn_Wnd2.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
        Btn_Wnd2.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
        // 
        // _Btn_Wnd_0
        // 
        _Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
        _Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
        _Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
        _Btn_Wnd_0.FlatAppearance.BorderSize = 0;
        _Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
        _Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
        _Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        _Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
        _Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
        _Btn_Wnd_0.Location = new System.Drawing.Point(12, 42);
        _Btn_Wnd_0.Name = "_Btn_Wnd_0";
        _Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
        _Btn_Wnd_0.TabIndex = 21;
        _Btn_Wnd_0.TabStop = false;
        ToolTip1.SetToolTip(_Btn_Wnd_0, "Display lookup window");
        _Btn_Wnd_0.UseVisualStyleBackColor = false;
        _Btn_Wnd_0.Visible = false;

        _Btn_Wnd_0.Click += new System.EventHandler(Btn_Wnd_Click);
        _Btn_Wnd_0.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
        _Btn_Wnd_0.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
        // 
        // Btn_Wnd3
        // 
        Btn_Wnd3.BackColor = System.Drawing.SystemColors.Control;
        Btn_Wnd3.Cursor = System.Windows.Forms.Cursors.Default;
        Btn_Wnd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
        Btn_Wnd3.FlatAppearance.BorderSize = 0;
        Btn_Wnd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Wnd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Wnd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        Btn_Wnd3.ForeColor = System.Drawing.SystemColors.ControlText;
        Btn_Wnd3.Image = (System.Drawing.Image)resources.GetObject("Btn_Wnd3.Image");
        Btn_Wnd3.Location = new System.Drawing.Point(368, 222);
        Btn_Wnd3.Name = "Btn_Wnd3";
        Btn_Wnd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Btn_Wnd3.Size = new System.Drawing.Size(20, 23);
        Btn_Wnd3.TabIndex = 20;
        Btn_Wnd3.TabStop = false;
        ToolTip1.SetToolTip(Btn_Wnd3, "Display lookup window");
        Btn_Wnd3.UseVisualStyleBackColor = false;

        Btn_Wnd3.Click += new System.EventHandler(Btn_Wnd3_Click);
        Btn_Wnd3.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
        Btn_Wnd3.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
        // 
        // Btn_Cmd2
        // 
        Btn_Cmd2.BackColor = System.Drawing.SystemColors.Control;
        Btn_Cmd2.Cursor = System.Windows.Forms.Cursors.Default;
        Btn_Cmd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
        Btn_Cmd2.FlatAppearance.BorderSize = 0;
        Btn_Cmd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Cmd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Cmd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        Btn_Cmd2.ForeColor = System.Drawing.SystemColors.ControlText;
        Btn_Cmd2.Image = (System.Drawing.Image)resources.GetObject("Btn_Cmd2.Image");
        Btn_Cmd2.Location = new System.Drawing.Point(368, 249);
        Btn_Cmd2.Name = "Btn_Cmd2";
        Btn_Cmd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Btn_Cmd2.Size = new System.Drawing.Size(20, 23);
        Btn_Cmd2.TabIndex = 19;
        Btn_Cmd2.TabStop = false;
        ToolTip1.SetToolTip(Btn_Cmd2, "Display pick list window");
        Btn_Cmd2.UseVisualStyleBackColor = false;

        Btn_Cmd2.Click += new System.EventHandler(Btn_Cmd2_Click);
        Btn_Cmd2.MouseEnter += new System.EventHandler(Btn_Cmd_MouseEnter);
        Btn_Cmd2.MouseLeave += new System.EventHandler(Btn_Cmd_MouseLeave);
        // 
        // Btn_Cmd1
        // 
        Btn_Cmd1.BackColor = System.Drawing.SystemColors.Control;
        Btn_Cmd1.Cursor = System.Windows.Forms.Cursors.Default;
        Btn_Cmd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
        Btn_Cmd1.FlatAppearance.BorderSize = 0;
        Btn_Cmd1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Cmd1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
        Btn_Cmd1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        Btn_Cmd1.ForeColor = System.Drawing.SystemColors.ControlText;
        Btn_Cmd1.Image = (System.Drawing.Image)resources.GetObject("Btn_Cmd1.Image");
        Btn_Cmd1.Location = new System.Drawing.Point(368, 195);
        Btn_Cmd1.Name = "Btn_Cmd1";
        Btn_Cmd1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Btn_Cmd1.Size = new System.Drawing.Size(20, 23);
        Btn_Cmd1.TabIndex = 18;
        Btn_Cmd1.TabStop = false;
        ToolTip1.SetToolTip(Btn_Cmd1, "Display pick list window");
        Btn_Cmd1.UseVisualStyleBackColor = false;

        Btn_Cmd1.Click += new System.EventHandler(Btn_Cmd1_Click);
        Btn_Cmd1.MouseEnter += new System.EventHandler(Btn_Cmd_MouseEnter);
        Btn_Cmd1.MouseLeave += new System.EventHandler(Btn_Cmd_MouseLeave);
        // 
        // Cancel
        // 
        Cancel.BackColor = System.Drawing.SystemColors.Control;
        Cancel.Cursor = System.Windows.Forms.Cursors.Default;
        Cancel.Enabled = false;
        Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
        Cancel.Location = new System.Drawing.Point(289, 334);
        Cancel.Name = "Cancel";
        Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Cancel.Size = new System.Drawing.Size(80, 25);
        Cancel.TabIndex = 11;
        Cancel.Text = "Cancel";
        Cancel.UseVisualStyleBackColor = true;

        Cancel.Click += new System.EventHandler(Cancel_Click);
        // 
        // OK
        // 
        OK.BackColor = System.Drawing.SystemColors.Control;
        OK.Cursor = System.Windows.Forms.Cursors.Default;
        OK.ForeColor = System.Drawing.SystemColors.ControlText;
        OK.Location = new System.Drawing.Point(205, 334);
        OK.Name = "OK";
        OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
        OK.Size = new System.Drawing.Size(80, 25);
        OK.TabIndex = 10;
        OK.Text = "Compute";
        OK.UseVisualStyleBackColor = true;

        OK.Click += new System.EventHandler(OK_Click);
        // 
        // _Text1_7
        // 
        _Text1_7.AcceptsReturn = true;
        _Text1_7.BackColor = System.Drawing.SystemColors.Window;
        _Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
        _Text1_7.DataChanged = false;
        _Text1_7.DataField = "mscfld.reclst";
        _Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
        _Text1_7.HasChangeHistory = false;
        _Text1_7.HasSecurity = false;
        _Text1_7.HideCaret = false;
        _Text1_7.IsGridTextBox = false;
        _Text1_7.KillF7Default = false;
        _Text1_7.Location = new System.Drawing.Point(138, 249);
        _Text1_7.MaxLength = 0;
        _Text1_7.Name = "_Text1_7";
        _Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Text1_7.SelectTextOnEnter = true;
        _Text1_7.Size = new System.Drawing.Size(230, 23);
        _Text1_7.SuppressMessages = false;
        _Text1_7.SuppressSelectOnFocus = false;
        _Text1_7.TabIndex = 9;
        _Text1_7.UnderlineColor = System.Drawing.Color.Red;

        _Text1_7.Enter += new System.EventHandler(Text1_Enter);
        _Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
        _Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
        _Text1_7.Leave += new System.EventHandler(Text1_Leave);
        // 
        // _Text1_6
        // 
        _Text1_6.AcceptsReturn = true;
        _Text1_6.BackColor = System.Drawing.SystemColors.Window;
        _Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
        _Text1_6.DataChanged = false;
        _Text1_6.DataField = "payrec.recnum";
        _Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
        _Text1_6.HasChangeHistory = false;
        _Text1_6.HasSecurity = false;
        _Text1_6.HideCaret = false;
        _Text1_6.IsGridTextBox = false;
        _Text1_6.KillF7Default = false;
        _Text1_6.Location = new System.Drawing.Point(268, 222);
        _Text1_6.MaxLength = 0;
        _Text1_6.Name = "_Text1_6";
        _Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Text1_6.SelectTextOnEnter = true;
        _Text1_6.Size = new System.Drawing.Size(100, 23);
        _Text1_6.SuppressMessages = false;
        _Text1_6.SuppressSelectOnFocus = false;
        _Text1_6.TabIndex = 8;
        _Text1_6.UnderlineColor = System.Drawing.Color.Red;

        _Text1_6.Enter += new System.EventHandler(Text1_Enter);
        _Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
        _Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
        _Text1_6.Leave += new System.EventHandler(Text1_Leave);
        // 
        // _Text1_5
        // 
        _Text1_5.AcceptsReturn = true;
        _Text1_5.BackColor = System.Drawing.SystemColors.Window;
        _Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
        _Text1_5.DataChanged = false;
        _Text1_5.DataField = "payrec.recnum";
        _Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
        _Text1_5.HasChangeHistory = false;
        _Text1_5.HasSecurity = false;
        _Text1_5.HideCaret = false;
        _Text1_5.IsGridTextBox = false;
        _Text1_5.KillF7Default = false;
        _Text1_5.Location = new System.Drawing.Point(138, 222);
        _Text1_5.MaxLength = 0;
        _Text1_5.Name = "_Text1_5";
        _Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Text1_5.SelectTextOnEnter = true;
        _Text1_5.Size = new System.Drawing.Size(100, 23);
        _Text1_5.SuppressMessages = false;
        _Text1_5.SuppressSelectOnFocus = false;
        _Text1_5.TabIndex = 7;
        _Text1_5.UnderlineColor = System.Drawing.Color.Red;

        _Text1_5.Enter += new System.EventHandler(Text1_Enter);
        _Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
        _Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
        _Text1_5.Leave += new System.EventHandler(Text1_Leave);
        // 
        // _Text1_4
        // 
        _Text1_4.AcceptsReturn = true;
        _Text1_4.BackColor = System.Drawing.SystemColors.Window;
        _Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
        _Text1_4.DataChanged = false;
        _Text1_4.DataField = "mscfld.emplst";
        _Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
        _Text1_4.HasChangeHistory = false;
        _Text1_4.HasSecurity = false;
        _Text1_4.HideCaret = false;
        _Text1_4.IsGridTextBox = false;
        _Text1_4.KillF7Default = false;
        _Text1_4.Location = new System.Drawing.Point(138, 195);
        _Text1_4.MaxLength = 0;
        _Text1_4.Name = "_Text1_4";
        _Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Text1_4.SelectTextOnEnter = true;
        _Text1_4.Size = new System.Drawing.Size(230, 23);
        _Text1_4.SuppressMessages = false;
        _Text1_4.SuppressSelectOnFocus = false;
        _Text1_4.TabIndex = 6;
        _Text1_4.UnderlineColor = System.Drawing.Color.Red;

        _Text1_4.Enter += new System.EventHandler(Text1_Enter);
        _Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
        _Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
        _Text1_4.Leave += new System.EventHandler(Text1_Leave);
        // 
        // _Text1_3
        // 
        _Text1_3.AcceptsReturn = true;
        _Text1_3.BackColor = System.Drawing.SystemColors.Window;
        _Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
        _Text1_3.DataChanged = false;
        _Text1_3.DataField = "mscfld.emprgl";
        _Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
        _Text1_3.HasChangeHistory = false;
        _Text1_3.HasSecurity = false;
        _Text1_3.HideCaret = false;
        _Text1_3.IsGridTextBox = false;
        _Text1_3.KillF7Default = false;
        _Text1_3.Location = new System.Drawing.Point(268, 168);
        _Text1_3.MaxLength = 0;
        _Text1_3.Name = "_Text1_3";
        _Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Text1_3.SelectTextOnEnter = true;
        _Text1_3.Size = new System.Drawing.Size(100, 23);
        _Text1_3.SuppressMessages = false;
        _Text1_3.SuppressSelectOnFocus = false;
        _Text1_3.TabIndex = 5;
        _Text1_3.UnderlineColor = System.Drawing.Color.Red;

        _Text1_3.Enter += new System.EventHandler(Text1_Enter);
        _Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
        _Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
        _Text1_3.Leave += new System.EventHandler(Text1_Leave);
        // 
        // _Text1_2
        // 
        _Text1_2.AcceptsReturn = true;
        _Text1_2.BackColor = System.Drawing.SystemColors.Window;
        _Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
        _Text1_2.DataChanged = false;
        _Text1_2.DataField = "mscfld.emprgf";
        _Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
        _Text1_2.HasChangeHistory = false;
        _Text1_2.HasSecurity = false;
        _Text1_2.HideCaret = false;
        _Text1_2.IsGridTextBox = false;
        _Text1_2.KillF7Default = false;
        _Text1_2.Location = new System.Drawing.Point(138, 168);
        _Text1_2.MaxLength = 0;
        _Text1_2.Name = "_Text1_2";
        _Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Text1_2.SelectTextOnEnter = true;
        _Text1_2.Size = new System.Drawing.Size(100, 23);
        _Text1_2.SuppressMessages = false;
        _Text1_2.SuppressSelectOnFocus = false;
        _Text1_2.TabIndex = 4;
        _Text1_2.UnderlineColor = System.Drawing.Color.Red;

        _Text1_2.Enter += new System.EventHandler(Text1_Enter);
        _Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
        _Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
        _Text1_2.Leave += new System.EventHandler(Text1_Leave);
        // 
        // _Trial_2
        // 
        _Trial_2.AutoSize = true;
        _Trial_2.BackColor = System.Drawing.SystemColors.Control;
        _Trial_2.Cursor = System.Windows.Forms.Cursors.Default;
        _Trial_2.ForeColor = System.Drawing.SystemColors.WindowText;
        _Trial_2.Location = new System.Drawing.Point(138, 78);
        _Trial_2.Name = "_Trial_2";
        _Trial_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Trial_2.Size = new System.Drawing.Size(124, 19);
        _Trial_2.TabIndex = 1;
        _Trial_2.TabStop = true;
        _Trial_2.Text = "Final Computation";
        _Trial_2.UseVisualStyleBackColor = false;

        _Trial_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Trial_KeyPress);
        // 
        // _Trial_1
        // 
        _Trial_1.AutoSize = true;
        _Trial_1.BackColor = System.Drawing.SystemColors.Control;
        _Trial_1.Checked = true;
        _Trial_1.Cursor = System.Windows.Forms.Cursors.Default;
        _Trial_1.ForeColor = System.Drawing.SystemColors.WindowText;
        _Trial_1.Location = new System.Drawing.Point(138, 55);
        _Trial_1.Name = "_Trial_1";
        _Trial_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Trial_1.Size = new System.Drawing.Size(120, 19);
        _Trial_1.TabIndex = 0;
        _Trial_1.TabStop = true;
        _Trial_1.Text = "Trial Computation";
        _Trial_1.UseVisualStyleBackColor = false;

        _Trial_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Trial_KeyPress);
        // 
        // _Text1_1
        // 
        _Text1_1.AcceptsReturn = true;
        _Text1_1.BackColor = System.Drawing.SystemColors.Window;
        _Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
        _Text1_1.DataChanged = false;
        _Text1_1.DataField = "mscfld.perdte";
        _Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
        _Text1_1.HasChangeHistory = false;
        _Text1_1.HasSecurity = false;
        _Text1_1.HideCaret = false;
        _Text1_1.IsGridTextBox = false;
        _Text1_1.KillF7Default = false;
        _Text1_1.Location = new System.Drawing.Point(138, 141);
        _Text1_1.MaxLength = 0;
        _Text1_1.Name = "_Text1_1";
        _Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Text1_1.SelectTextOnEnter = true;
        _Text1_1.Size = new System.Drawing.Size(230, 23);
        _Text1_1.SuppressMessages = false;
        _Text1_1.SuppressSelectOnFocus = false;
        _Text1_1.TabIndex = 3;
        _Text1_1.UnderlineColor = System.Drawing.Color.Red;

        _Text1_1.Enter += new System.EventHandler(Text1_Enter);
        _Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
        _Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
        _Text1_1.Leave += new System.EventHandler(Text1_Leave);
        // 
        // ProgressBar1
        // 
        ProgressBar1.Location = new System.Drawing.Point(138, 292);
        ProgressBar1.Name = "ProgressBar1";
        ProgressBar1.Size = new System.Drawing.Size(230, 22);
        ProgressBar1.TabIndex = 17;
        // 
        // _Label1_4
        // 
        _Label1_4.BackColor = System.Drawing.SystemColors.Control;
        _Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
        _Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
        _Label1_4.Location = new System.Drawing.Point(3, 252);
        _Label1_4.Name = "_Label1_4";
        _Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Label1_4.Size = new System.Drawing.Size(133, 15);
        _Label1_4.TabIndex = 15;
        _Label1_4.Text = "Record Pick List";
        _Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _Label1_3
        // 
        _Label1_3.BackColor = System.Drawing.SystemColors.Control;
        _Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
        _Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
        _Label1_3.Location = new System.Drawing.Point(3, 225);
        _Label1_3.Name = "_Label1_3";
        _Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Label1_3.Size = new System.Drawing.Size(133, 15);
        _Label1_3.TabIndex = 14;
        _Label1_3.Text = "Record#";
        _Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _Label1_2
        // 
        _Label1_2.BackColor = System.Drawing.SystemColors.Control;
        _Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
        _Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
        _Label1_2.Location = new System.Drawing.Point(3, 199);
        _Label1_2.Name = "_Label1_2";
        _Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Label1_2.Size = new System.Drawing.Size(133, 15);
        _Label1_2.TabIndex = 13;
        _Label1_2.Text = "Employee Pick List";
        _Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _Label1_1
        // 
        _Label1_1.BackColor = System.Drawing.SystemColors.Control;
        _Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
        _Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
        _Label1_1.Location = new System.Drawing.Point(3, 171);
        _Label1_1.Name = "_Label1_1";
        _Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Label1_1.Size = new System.Drawing.Size(133, 15);
        _Label1_1.TabIndex = 12;
        _Label1_1.Text = "Employee#";
        _Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _Label1_0
        // 
        _Label1_0.BackColor = System.Drawing.SystemColors.Control;
        _Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
        _Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
        _Label1_0.Location = new System.Drawing.Point(3, 144);
        _Label1_0.Name = "_Label1_0";
        _Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
        _Label1_0.Size = new System.Drawing.Size(133, 15);
        _Label1_0.TabIndex = 11;
        _Label1_0.Text = "Pay Period Ending";
        _Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // StatusBar1
        // 
        StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
        StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StatuBar1 });
        StatusBar1.Location = new System.Drawing.Point(0, 371);
        StatusBar1.Name = "StatusBar1";
        StatusBar1.Size = new System.Drawing.Size(421, 22);
        StatusBar1.SizingGrip = false;
        StatusBar1.TabIndex = 54;
        // 
        // StatuBar1
        // 
        StatuBar1.Name = "StatuBar1";
        StatuBar1.Size = new System.Drawing.Size(406, 17);
        StatuBar1.Spring = true;
        StatuBar1.Text = "toolStripStatusLabel1";
        StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // MainMenu1
        // 
        MainMenu1.AutoSize = false;
        MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
        MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
        MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Options, Mnu_Help });
        MainMenu1.Location = new System.Drawing.Point(0, 0);
        MainMenu1.Name = "MainMenu1";
        MainMenu1.Size = new System.Drawing.Size(209, 27);
        MainMenu1.TabIndex = 95;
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
        Mnu_Exit.Size = new System.Drawing.Size(93, 22);
        Mnu_Exit.Text = "E&xit";

        Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
        // 
        // Mnu_Options
        // 
        Mnu_Options.CheckOnClick = true;
        Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_ReciprocalStateIncomeTaxWithholding, Mnu_OutOfStateWithholding });
        Mnu_Options.Name = "Mnu_Options";
        Mnu_Options.Size = new System.Drawing.Size(61, 23);
        Mnu_Options.Text = "&Options";
        // 
        // Mnu_ReciprocalStateIncomeTaxWithholding
        // 
        Mnu_ReciprocalStateIncomeTaxWithholding.Name = "Mnu_ReciprocalStateIncomeTaxWithholding";
        Mnu_ReciprocalStateIncomeTaxWithholding.Size = new System.Drawing.Size(343, 22);
        Mnu_ReciprocalStateIncomeTaxWithholding.Text = "Use &Reciprocal State Income Tax Withholding Rules";

        Mnu_ReciprocalStateIncomeTaxWithholding.Click += new System.EventHandler(Mnu_ReciprocalStateIncomeTaxWithholding_Click);
        // 
        // Mnu_OutOfStateWithholding
        // 
        Mnu_OutOfStateWithholding.Name = "Mnu_OutOfStateWithholding";
        Mnu_OutOfStateWithholding.Size = new System.Drawing.Size(343, 22);
        Mnu_OutOfStateWithholding.Text = "Use &Out-of-State Income Tax Withholding Rules";

        Mnu_OutOfStateWithholding.Click += new System.EventHandler(Mnu_OutOfStateWithholding_Click);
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

        Mnu_Context.Click += new System.EventHandler(Mnu_Context_Click);
        // 
        // rdoUndoFinalCompute
        // 
        rdoUndoFinalCompute.AutoSize = true;
        rdoUndoFinalCompute.BackColor = System.Drawing.SystemColors.Control;
        rdoUndoFinalCompute.Cursor = System.Windows.Forms.Cursors.Default;
        rdoUndoFinalCompute.ForeColor = System.Drawing.SystemColors.WindowText;
        rdoUndoFinalCompute.Location = new System.Drawing.Point(138, 101);
        rdoUndoFinalCompute.Name = "rdoUndoFinalCompute";
        rdoUndoFinalCompute.RightToLeft = System.Windows.Forms.RightToLeft.No;
        rdoUndoFinalCompute.Size = new System.Drawing.Size(156, 19);
        rdoUndoFinalCompute.TabIndex = 2;
        rdoUndoFinalCompute.TabStop = true;
        rdoUndoFinalCompute.Text = "Undo Final Computation";
        rdoUndoFinalCompute.UseVisualStyleBackColor = false;
        rdoUndoFinalCompute.CheckedChanged += new System.EventHandler(rdoUndoFinalCompute_CheckedChanged);
        // 
        // btnUncompute
        // 
        btnUncompute.BackColor = System.Drawing.SystemColors.Control;
        btnUncompute.Cursor = System.Windows.Forms.Cursors.Default;
        btnUncompute.ForeColor = System.Drawing.SystemColors.ControlText;
        btnUncompute.Location = new System.Drawing.Point(39, 334);
        btnUncompute.Name = "btnUncompute";
        btnUncompute.RightToLeft = System.Windows.Forms.RightToLeft.No;
        btnUncompute.Size = new System.Drawing.Size(162, 25);
        btnUncompute.TabIndex = 96;
        btnUncompute.Text = "Undo Final Computation";
        btnUncompute.UseVisualStyleBackColor = true;

        btnUncompute.Click += new System.EventHandler(btnUncompute_Click);
        // 
        // Frm5_2_3
        // 
        BackColor = System.Drawing.SystemColors.Control;
        ClientSize = new System.Drawing.Size(421, 393);
        Controls.Add(btnUncompute);
        Controls.Add(rdoUndoFinalCompute);
        Controls.Add(MainMenu1);
        Controls.Add(StatusBar1);
        Controls.Add(Btn_Wnd2);
        Controls.Add(_Btn_Wnd_0);
        Controls.Add(Btn_Wnd3);
        Controls.Add(Btn_Cmd2);
        Controls.Add(Btn_Cmd1);
        Controls.Add(Cancel);
        Controls.Add(OK);
        Controls.Add(_Trial_2);
        Controls.Add(_Trial_1);
        Controls.Add(ProgressBar1);
        Controls.Add(_Label1_4);
        Controls.Add(_Label1_3);
        Controls.Add(_Label1_2);
        Controls.Add(_Label1_1);
        Controls.Add(_Label1_0);
        Controls.Add(_Text1_7);
        Controls.Add(_Text1_5);
        Controls.Add(_Text1_6);
        Controls.Add(_Text1_4);
        Controls.Add(_Text1_3);
        Controls.Add(_Text1_2);
        Controls.Add(_Text1_1);
        Cursor = System.Windows.Forms.Cursors.Default;
        Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        HelpContextID = 5579;
        Icon = Properties.Resources.ProductIcon;
        Location = new System.Drawing.Point(183, 158);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "Frm5_2_3";
        RightToLeft = System.Windows.Forms.RightToLeft.No;
        SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        Tag = "Frm5_2_3";
        Text = "5-2-3 Compute Payroll";

        Closed += new System.EventHandler(Frm5_2_3_Closed);
        Load += new System.EventHandler(Frm5_2_3_Load);
        Shown += new System.EventHandler(Frm5_2_3_Shown);
        StatusBar1.ResumeLayout(false);
        StatusBar1.PerformLayout();
        MainMenu1.ResumeLayout(false);
        MainMenu1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
