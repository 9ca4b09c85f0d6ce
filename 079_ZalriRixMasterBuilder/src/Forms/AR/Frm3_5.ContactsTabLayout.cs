/*
 * Lays out the form's contacts, dates and account tabs, binding each field to its record column
 * and shared event handlers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_5 : VbxForm
    {
        /// <summary>
        /// The attribute makes the debugger step over this layout code.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponentPart2()
        {
            this._Text1_14.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_23
            // 
            this._Text1_23.AcceptsReturn = true;
            this._Text1_23.BackColor = SystemColors.Window;
            this._Text1_23.Cursor = Cursors.IBeam;
            this._Text1_23.DataChanged = true;
            this._Text1_23.DataField = "actrec.duedte";
            this._Text1_23.ForeColor = SystemColors.WindowText;
            this._Text1_23.HasChangeHistory = false;
            this._Text1_23.HasSecurity = false;
            this._Text1_23.HideCaret = false;
            this._Text1_23.IsGridTextBox = false;
            this._Text1_23.KillF7Default = false;
            this._Text1_23.Location = new Point(516, 12);
            this._Text1_23.MaxLength = 0;
            this._Text1_23.Name = "_Text1_23";
            this._Text1_23.RightToLeft = RightToLeft.No;
            this._Text1_23.SelectTextOnEnter = true;
            this._Text1_23.Size = new Size(125, 23);
            this._Text1_23.SuppressMessages = false;
            this._Text1_23.SuppressSelectOnFocus = false;
            this._Text1_23.TabIndex = 18;
            this._Text1_23.Tag = " ";
            this._Text1_23.Text = "Due Date";
            this._Text1_23.UnderlineColor = Color.Red;
            this._Text1_23.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_23.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_23.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_23.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = SystemColors.Window;
            this._Text1_28.Cursor = Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "actrec.cntrct";
            this._Text1_28.ForeColor = SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new Point(516, 228);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new Size(125, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 25;
            this._Text1_28.Tag = " ";
            this._Text1_28.Text = "Contract";
            this._Text1_28.TextAlign = HorizontalAlignment.Right;
            this._Text1_28.UnderlineColor = Color.Red;
            this._Text1_28.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_28.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_28.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_28.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = SystemColors.Window;
            this._Text1_7.Cursor = Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "actrec.ctynme";
            this._Text1_7.ForeColor = SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new Point(111, 93);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new Size(232, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 8;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "City";
            this._Text1_7.UnderlineColor = Color.Red;
            this._Text1_7.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = SystemColors.Window;
            this._Text1_8.Cursor = Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "actrec.zipcde";
            this._Text1_8.ForeColor = SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new Point(253, 120);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new Size(90, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 10;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Zip";
            this._Text1_8.UnderlineColor = Color.Red;
            this._Text1_8.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_43
            // 
            this._Text1_43.AcceptsReturn = true;
            this._Text1_43.BackColor = SystemColors.Window;
            this._Text1_43.Cursor = Cursors.IBeam;
            this._Text1_43.DataChanged = true;
            this._Text1_43.DataField = "actrec.state_";
            this._Text1_43.ForeColor = SystemColors.WindowText;
            this._Text1_43.HasChangeHistory = false;
            this._Text1_43.HasSecurity = false;
            this._Text1_43.HideCaret = false;
            this._Text1_43.IsGridTextBox = false;
            this._Text1_43.KillF7Default = false;
            this._Text1_43.Location = new Point(111, 120);
            this._Text1_43.MaxLength = 0;
            this._Text1_43.Name = "_Text1_43";
            this._Text1_43.RightToLeft = RightToLeft.No;
            this._Text1_43.SelectTextOnEnter = true;
            this._Text1_43.Size = new Size(40, 23);
            this._Text1_43.SuppressMessages = false;
            this._Text1_43.SuppressSelectOnFocus = false;
            this._Text1_43.TabIndex = 9;
            this._Text1_43.Tag = " ";
            this._Text1_43.Text = "Ste";
            this._Text1_43.UnderlineColor = Color.Red;
            this._Text1_43.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_43.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_43.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_43.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = SystemColors.Window;
            this._Text1_25.Cursor = Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "actrec.begbal";
            this._Text1_25.Enabled = false;
            this._Text1_25.ForeColor = SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new Point(516, 277);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new Size(125, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 26;
            this._Text1_25.TabStop = false;
            this._Text1_25.Tag = " ";
            this._Text1_25.Text = "Begin Balance";
            this._Text1_25.TextAlign = HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = Color.Red;
            this._Text1_25.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_29
            // 
            this._Text1_29.AcceptsReturn = true;
            this._Text1_29.BackColor = SystemColors.Window;
            this._Text1_29.Cursor = Cursors.IBeam;
            this._Text1_29.DataChanged = true;
            this._Text1_29.DataField = "actrec.endbal";
            this._Text1_29.Enabled = false;
            this._Text1_29.ForeColor = SystemColors.WindowText;
            this._Text1_29.HasChangeHistory = false;
            this._Text1_29.HasSecurity = false;
            this._Text1_29.HideCaret = false;
            this._Text1_29.IsGridTextBox = false;
            this._Text1_29.KillF7Default = false;
            this._Text1_29.Location = new Point(516, 304);
            this._Text1_29.MaxLength = 0;
            this._Text1_29.Name = "_Text1_29";
            this._Text1_29.RightToLeft = RightToLeft.No;
            this._Text1_29.SelectTextOnEnter = true;
            this._Text1_29.Size = new Size(125, 23);
            this._Text1_29.SuppressMessages = false;
            this._Text1_29.SuppressSelectOnFocus = false;
            this._Text1_29.TabIndex = 26;
            this._Text1_29.TabStop = false;
            this._Text1_29.Tag = " ";
            this._Text1_29.Text = "Ending";
            this._Text1_29.TextAlign = HorizontalAlignment.Right;
            this._Text1_29.UnderlineColor = Color.Red;
            this._Text1_29.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_29.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_29.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_29.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = SystemColors.Window;
            this._Text1_21.Cursor = Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "actrec.dptmnt";
            this._Text1_21.ForeColor = SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new Point(111, 228);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new Size(232, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 14;
            this._Text1_21.Tag = " ";
            this._Text1_21.Text = "Department";
            this._Text1_21.UnderlineColor = Color.Red;
            this._Text1_21.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_21.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_20
            // 
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = SystemColors.Window;
            this._Text1_20.Cursor = Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "actrec.lgract";
            this._Text1_20.ForeColor = SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new Point(111, 201);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new Size(232, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 13;
            this._Text1_20.Tag = " ";
            this._Text1_20.Text = "Income Account";
            this._Text1_20.UnderlineColor = Color.Red;
            this._Text1_20.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_20.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_20.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_20.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Check1_2
            // 
            this._Check1_2.AutoSize = true;
            this._Check1_2.BackColor = SystemColors.Control;
            this._Check1_2.Cursor = Cursors.Default;
            this._Check1_2.DataChanged = false;
            this._Check1_2.DataField = "actrec.crtfid";
            this._Check1_2.ForeColor = SystemColors.WindowText;
            this._Check1_2.HasChangeHistory = false;
            this._Check1_2.HasSecurity = false;
            this._Check1_2.Location = new Point(112, 262);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = RightToLeft.No;
            this._Check1_2.Size = new Size(208, 19);
            this._Check1_2.TabIndex = 15;
            this._Check1_2.Tag = "ND";
            this._Check1_2.Text = "Requires certified payroll reporting";
            this._Check1_2.UseVisualStyleBackColor = false;
            this._Check1_2.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
            this._Check1_2.Click += new EventHandler(this.Check1_Click);
            this._Check1_2.Enter += new EventHandler(this.Check1_Enter);
            this._Check1_2.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
            this._Check1_2.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_4
            // 
            this._Check1_4.AutoSize = true;
            this._Check1_4.BackColor = SystemColors.Control;
            this._Check1_4.Cursor = Cursors.Default;
            this._Check1_4.DataChanged = false;
            this._Check1_4.DataField = "actrec.pstexm";
            this._Check1_4.ForeColor = SystemColors.WindowText;
            this._Check1_4.HasChangeHistory = false;
            this._Check1_4.HasSecurity = false;
            this._Check1_4.Location = new Point(55, 170);
            this._Check1_4.Name = "_Check1_4";
            this._Check1_4.RightToLeft = RightToLeft.No;
            this._Check1_4.Size = new Size(88, 19);
            this._Check1_4.TabIndex = 11;
            this._Check1_4.Tag = "";
            this._Check1_4.Text = "PST Exempt";
            this._Check1_4.UseVisualStyleBackColor = false;
            this._Check1_4.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
            this._Check1_4.Click += new EventHandler(this.Check1_Click);
            this._Check1_4.Enter += new EventHandler(this.Check1_Enter);
            this._Check1_4.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
            this._Check1_4.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_3
            // 
            this._Check1_3.AutoSize = true;
            this._Check1_3.BackColor = SystemColors.Control;
            this._Check1_3.Cursor = Cursors.Default;
            this._Check1_3.DataChanged = false;
            this._Check1_3.DataField = "actrec.catxex";
            this._Check1_3.ForeColor = SystemColors.WindowText;
            this._Check1_3.HasChangeHistory = false;
            this._Check1_3.HasSecurity = false;
            this._Check1_3.Location = new Point(55, 193);
            this._Check1_3.Name = "_Check1_3";
            this._Check1_3.RightToLeft = RightToLeft.No;
            this._Check1_3.Size = new Size(85, 19);
            this._Check1_3.TabIndex = 12;
            this._Check1_3.Tag = "";
            this._Check1_3.Text = "Tax exempt";
            this._Check1_3.UseVisualStyleBackColor = false;
            this._Check1_3.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
            this._Check1_3.Click += new EventHandler(this.Check1_Click);
            this._Check1_3.Enter += new EventHandler(this.Check1_Enter);
            this._Check1_3.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
            this._Check1_3.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new Point(4, 26);
            this.tabPage2.Margin = new Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(764, 339);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Contacts and Personnel";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = SystemColors.Control;
            this.panel2.Controls.Add(this.btnImportClientContacts);
            this.panel2.Controls.Add(this._Text1_66);
            this.panel2.Controls.Add(this._Check1_6);
            this.panel2.Controls.Add(this._Text1_65);
            this.panel2.Controls.Add(this._Text1_41);
            this.panel2.Controls.Add(this._Text1_42);
            this.panel2.Controls.Add(this._Text1_11);
            this.panel2.Controls.Add(this._Text1_13);
            this.panel2.Controls.Add(this._Text1_17);
            this.panel2.Controls.Add(this._Text1_63);
            this.panel2.Controls.Add(this._Text1_16);
            this.panel2.Controls.Add(this._Btn_Gtx_1);
            this.panel2.Controls.Add(this._Text1_12);
            this.panel2.Controls.Add(this.Text2);
            this.panel2.Controls.Add(this.Grid1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(764, 339);
            this.panel2.TabIndex = 0;
            // 
            // _Text1_66
            // 
            this._Text1_66.AcceptsReturn = true;
            this._Text1_66.BackColor = SystemColors.Window;
            this._Text1_66.Cursor = Cursors.IBeam;
            this._Text1_66.DataChanged = true;
            this._Text1_66.DataField = "actrec.rtervw";
            this._Text1_66.ForeColor = SystemColors.WindowText;
            this._Text1_66.HasChangeHistory = false;
            this._Text1_66.HasSecurity = false;
            this._Text1_66.HideCaret = false;
            this._Text1_66.IsGridTextBox = false;
            this._Text1_66.KillF7Default = false;
            this._Text1_66.Location = new Point(479, 93);
            this._Text1_66.MaxLength = 0;
            this._Text1_66.Name = "_Text1_66";
            this._Text1_66.RightToLeft = RightToLeft.No;
            this._Text1_66.SelectTextOnEnter = true;
            this._Text1_66.Size = new Size(232, 23);
            this._Text1_66.SuppressMessages = false;
            this._Text1_66.SuppressSelectOnFocus = false;
            this._Text1_66.TabIndex = 35;
            this._Text1_66.Tag = " ";
            this._Text1_66.Text = "Mobile Time Reviewer";
            this._Text1_66.UnderlineColor = Color.Red;
            this._Text1_66.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_66.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_66.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_66.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Check1_6
            // 
            this._Check1_6.AutoSize = true;
            this._Check1_6.BackColor = SystemColors.Control;
            this._Check1_6.Cursor = Cursors.Default;
            this._Check1_6.DataChanged = false;
            this._Check1_6.DataField = "actrec.ncrtck";
            this._Check1_6.ForeColor = SystemColors.WindowText;
            this._Check1_6.HasChangeHistory = false;
            this._Check1_6.HasSecurity = false;
            this._Check1_6.Location = new Point(479, 150);
            this._Check1_6.Name = "_Check1_6";
            this._Check1_6.RightToLeft = RightToLeft.No;
            this._Check1_6.Size = new Size(278, 19);
            this._Check1_6.TabIndex = 37;
            this._Check1_6.Tag = "ND";
            this._Check1_6.Text = "Do not check job for missing vendor certificates";
            this._Check1_6.UseVisualStyleBackColor = false;
            this._Check1_6.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
            this._Check1_6.Click += new EventHandler(this.Check1_Click);
            this._Check1_6.Enter += new EventHandler(this.Check1_Enter);
            this._Check1_6.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
            this._Check1_6.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_65
            // 
            this._Text1_65.AcceptsReturn = true;
            this._Text1_65.BackColor = SystemColors.Window;
            this._Text1_65.Cursor = Cursors.IBeam;
            this._Text1_65.DataChanged = true;
            this._Text1_65.DataField = "actrec.stmeml";
            this._Text1_65.ForeColor = SystemColors.WindowText;
            this._Text1_65.HasChangeHistory = false;
            this._Text1_65.HasSecurity = false;
            this._Text1_65.HideCaret = false;
            this._Text1_65.IsGridTextBox = false;
            this._Text1_65.KillF7Default = false;
            this._Text1_65.Location = new Point(111, 120);
            this._Text1_65.MaxLength = 0;
            this._Text1_65.Name = "_Text1_65";
            this._Text1_65.RightToLeft = RightToLeft.No;
            this._Text1_65.SelectTextOnEnter = true;
            this._Text1_65.Size = new Size(232, 23);
            this._Text1_65.SuppressMessages = false;
            this._Text1_65.SuppressSelectOnFocus = false;
            this._Text1_65.TabIndex = 31;
            this._Text1_65.Tag = " ";
            this._Text1_65.Text = "StatementEmail";
            this._Text1_65.UnderlineColor = Color.Red;
            this._Text1_65.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_65.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_65.KeyUp += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_65.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_41
            // 
            this._Text1_41.AcceptsReturn = true;
            this._Text1_41.BackColor = SystemColors.Window;
            this._Text1_41.Cursor = Cursors.IBeam;
            this._Text1_41.DataChanged = true;
            this._Text1_41.DataField = "actrec.estemp";
            this._Text1_41.ForeColor = SystemColors.WindowText;
            this._Text1_41.HasChangeHistory = false;
            this._Text1_41.HasSecurity = false;
            this._Text1_41.HideCaret = false;
            this._Text1_41.IsGridTextBox = false;
            this._Text1_41.KillF7Default = false;
            this._Text1_41.Location = new Point(479, 12);
            this._Text1_41.MaxLength = 0;
            this._Text1_41.Name = "_Text1_41";
            this._Text1_41.RightToLeft = RightToLeft.No;
            this._Text1_41.SelectTextOnEnter = true;
            this._Text1_41.Size = new Size(232, 23);
            this._Text1_41.SuppressMessages = false;
            this._Text1_41.SuppressSelectOnFocus = false;
            this._Text1_41.TabIndex = 32;
            this._Text1_41.Tag = " ";
            this._Text1_41.Text = "Estimator";
            this._Text1_41.UnderlineColor = Color.Red;
            this._Text1_41.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_41.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_41.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_41.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_42
            // 
            this._Text1_42.AcceptsReturn = true;
            this._Text1_42.BackColor = SystemColors.Window;
            this._Text1_42.Cursor = Cursors.IBeam;
            this._Text1_42.DataChanged = true;
            this._Text1_42.DataField = "actrec.slsemp";
            this._Text1_42.ForeColor = SystemColors.WindowText;
            this._Text1_42.HasChangeHistory = false;
            this._Text1_42.HasSecurity = false;
            this._Text1_42.HideCaret = false;
            this._Text1_42.IsGridTextBox = false;
            this._Text1_42.KillF7Default = false;
            this._Text1_42.Location = new Point(479, 39);
            this._Text1_42.MaxLength = 0;
            this._Text1_42.Name = "_Text1_42";
            this._Text1_42.RightToLeft = RightToLeft.No;
            this._Text1_42.SelectTextOnEnter = true;
            this._Text1_42.Size = new Size(232, 23);
            this._Text1_42.SuppressMessages = false;
            this._Text1_42.SuppressSelectOnFocus = false;
            this._Text1_42.TabIndex = 33;
            this._Text1_42.Tag = " ";
            this._Text1_42.Text = "SalesPerson";
            this._Text1_42.UnderlineColor = Color.Red;
            this._Text1_42.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_42.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_42.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_42.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = SystemColors.Window;
            this._Text1_11.Cursor = Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "actrec.achtct";
            this._Text1_11.ForeColor = SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new Point(111, 12);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new Size(232, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 27;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Architect";
            this._Text1_11.UnderlineColor = Color.Red;
            this._Text1_11.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = SystemColors.Window;
            this._Text1_13.Cursor = Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "actrec.sprvsr";
            this._Text1_13.ForeColor = SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new Point(479, 66);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new Size(232, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 34;
            this._Text1_13.Tag = " ";
            this._Text1_13.Text = "Supervisor";
            this._Text1_13.UnderlineColor = Color.Red;
            this._Text1_13.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = SystemColors.Window;
            this._Text1_17.Cursor = Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "actrec.usrdf2";
            this._Text1_17.ForeColor = SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new Point(111, 93);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new Size(232, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 30;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "UserDef2";
            this._Text1_17.UnderlineColor = Color.Red;
            this._Text1_17.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_63
            // 
            this._Text1_63.AcceptsReturn = true;
            this._Text1_63.BackColor = SystemColors.Window;
            this._Text1_63.Cursor = Cursors.IBeam;
            this._Text1_63.DataChanged = true;
            this._Text1_63.DataField = "actrec.usrlst";
            this._Text1_63.ForeColor = SystemColors.WindowText;
            this._Text1_63.HasChangeHistory = false;
            this._Text1_63.HasSecurity = false;
            this._Text1_63.HideCaret = false;
            this._Text1_63.IsGridTextBox = false;
            this._Text1_63.KillF7Default = false;
            this._Text1_63.Location = new Point(479, 120);
            this._Text1_63.MaxLength = 0;
            this._Text1_63.Name = "_Text1_63";
            this._Text1_63.RightToLeft = RightToLeft.No;
            this._Text1_63.SelectTextOnEnter = true;
            this._Text1_63.Size = new Size(232, 23);
            this._Text1_63.SuppressMessages = false;
            this._Text1_63.SuppressSelectOnFocus = false;
            this._Text1_63.TabIndex = 36;
            this._Text1_63.Tag = " ";
            this._Text1_63.Text = "UserAccessList";
            this._Text1_63.UnderlineColor = Color.Red;
            this._Text1_63.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_63.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_63.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_63.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = SystemColors.Window;
            this._Text1_16.Cursor = Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "actrec.usrdf1";
            this._Text1_16.ForeColor = SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new Point(111, 66);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new Size(232, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 29;
            this._Text1_16.Tag = " ";
            this._Text1_16.Text = "UserDef1";
            this._Text1_16.UnderlineColor = Color.Red;
            this._Text1_16.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = SystemColors.Window;
            this._Text1_12.Cursor = Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "actrec.lender";
            this._Text1_12.ForeColor = SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new Point(111, 39);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new Size(232, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 28;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Lender";
            this._Text1_12.UnderlineColor = Color.Red;
            this._Text1_12.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new EventHandler(this.Text1_Leave);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = SystemColors.Window;
            this.Text2.BorderStyle = BorderStyle.None;
            this.Text2.Cursor = Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new Point(102, 254);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 158;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Grid1.BackColor = SystemColors.Window;
            this.Grid1.BackColorBkg = Color.Gray;
            this.Grid1.BackColorFixed = SystemColors.Control;
            this.Grid1.BackColorSel = Color.FromArgb(51, 153, 255);
            this.Grid1.BorderStyle = BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 1;
            this.Grid1.CellBackColor = Color.FromArgb(51, 153, 255);
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9f;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9f;
            this.Grid1.CellForeColor = Color.White;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 30;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = Color.Empty;
            this.Grid1.ColumnHeaderForeColor = SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = false;
            this.Grid1.FontWidth = 9f;
            this.Grid1.ForeColorFixed = SystemColors.ControlText;
            this.Grid1.ForeColorSel = Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = Color.Silver;
            this.Grid1.GridColorFixed = Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new Point(0, 191);
            this.Grid1.Lookup = false;
            this.Grid1.Margin = new Padding(3, 8, 3, 3);
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = false;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new Size(764, 140);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 38;
            this.Grid1.Tag = "jobcnt";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new ScrollEventHandler(this.Grid1_Scroll);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel3);
            this.tabPage3.Location = new Point(4, 26);
            this.tabPage3.Margin = new Padding(0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(764, 339);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Project Dates and Sales Information";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.BackColor = SystemColors.Control;
            this.panel3.Controls.Add(this.grpProjectDates);
            this.panel3.Controls.Add(this.grpSalesInfo);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(764, 339);
            this.panel3.TabIndex = 0;
            // 
            // grpProjectDates
            // 
            this.grpProjectDates.Controls.Add(this._Text1_37);
            this.grpProjectDates.Controls.Add(this._Text1_38);
            this.grpProjectDates.Controls.Add(this._Text1_32);
            this.grpProjectDates.Controls.Add(this._Text1_33);
            this.grpProjectDates.Controls.Add(this._Text1_31);
            this.grpProjectDates.Controls.Add(this._Text1_36);
            this.grpProjectDates.Controls.Add(this._Text1_30);
            this.grpProjectDates.Controls.Add(this._Text1_35);
            this.grpProjectDates.Controls.Add(this._Text1_34);
            this.grpProjectDates.ForeColor = SystemColors.ControlText;
            this.grpProjectDates.Location = new Point(18, 15);
            this.grpProjectDates.Name = "grpProjectDates";
            this.grpProjectDates.Size = new Size(728, 125);
            this.grpProjectDates.TabIndex = 37;
            this.grpProjectDates.TabStop = false;
            this.grpProjectDates.Text = "Project Dates";
            // 
            // _Text1_37
            // 
            this._Text1_37.AcceptsReturn = true;
            this._Text1_37.BackColor = SystemColors.Window;
            this._Text1_37.Cursor = Cursors.IBeam;
            this._Text1_37.DataChanged = true;
            this._Text1_37.DataField = "actrec.lenfld";
            this._Text1_37.ForeColor = SystemColors.WindowText;
            this._Text1_37.HasChangeHistory = false;
            this._Text1_37.HasSecurity = false;
            this._Text1_37.HideCaret = false;
            this._Text1_37.IsGridTextBox = false;
            this._Text1_37.KillF7Default = false;
            this._Text1_37.Location = new Point(594, 57);
            this._Text1_37.MaxLength = 0;
            this._Text1_37.Name = "_Text1_37";
            this._Text1_37.RightToLeft = RightToLeft.No;
            this._Text1_37.SelectTextOnEnter = true;
            this._Text1_37.Size = new Size(100, 23);
            this._Text1_37.SuppressMessages = false;
            this._Text1_37.SuppressSelectOnFocus = false;
            this._Text1_37.TabIndex = 47;
            this._Text1_37.Tag = " ";
            this._Text1_37.Text = "Lien filed";
            this._Text1_37.UnderlineColor = Color.Red;
            this._Text1_37.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_37.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_37.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_37.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_38
            // 
            this._Text1_38.AcceptsReturn = true;
            this._Text1_38.BackColor = SystemColors.Window;
            this._Text1_38.Cursor = Cursors.IBeam;
            this._Text1_38.DataChanged = true;
            this._Text1_38.DataField = "actrec.lenrls";
            this._Text1_38.ForeColor = SystemColors.WindowText;
            this._Text1_38.HasChangeHistory = false;
            this._Text1_38.HasSecurity = false;
            this._Text1_38.HideCaret = false;
            this._Text1_38.IsGridTextBox = false;
            this._Text1_38.KillF7Default = false;
            this._Text1_38.Location = new Point(594, 84);
            this._Text1_38.MaxLength = 0;
            this._Text1_38.Name = "_Text1_38";
            this._Text1_38.RightToLeft = RightToLeft.No;
            this._Text1_38.SelectTextOnEnter = true;
            this._Text1_38.Size = new Size(100, 23);
            this._Text1_38.SuppressMessages = false;
            this._Text1_38.SuppressSelectOnFocus = false;
            this._Text1_38.TabIndex = 48;
            this._Text1_38.Tag = " ";
            this._Text1_38.Text = "Lien Released";
            this._Text1_38.UnderlineColor = Color.Red;
            this._Text1_38.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_38.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_38.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_38.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_32
            // 
            this._Text1_32.AcceptsReturn = true;
            this._Text1_32.BackColor = SystemColors.Window;
            this._Text1_32.Cursor = Cursors.IBeam;
            this._Text1_32.DataChanged = true;
            this._Text1_32.DataField = "actrec.actbid";
            this._Text1_32.ForeColor = SystemColors.WindowText;
            this._Text1_32.HasChangeHistory = false;
            this._Text1_32.HasSecurity = false;
            this._Text1_32.HideCaret = false;
            this._Text1_32.IsGridTextBox = false;
            this._Text1_32.KillF7Default = false;
            this._Text1_32.Location = new Point(123, 57);
            this._Text1_32.MaxLength = 0;
            this._Text1_32.Name = "_Text1_32";
            this._Text1_32.RightToLeft = RightToLeft.No;
            this._Text1_32.SelectTextOnEnter = true;
            this._Text1_32.Size = new Size(100, 23);
            this._Text1_32.SuppressMessages = false;
            this._Text1_32.SuppressSelectOnFocus = false;
            this._Text1_32.TabIndex = 41;
            this._Text1_32.Tag = " ";
            this._Text1_32.Text = "Bid Complete";
            this._Text1_32.UnderlineColor = Color.Red;
            this._Text1_32.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_32.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_32.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_32.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = SystemColors.Window;
            this._Text1_33.Cursor = Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "actrec.ctcdte";
            this._Text1_33.ForeColor = SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new Point(360, 30);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new Size(100, 23);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 43;
            this._Text1_33.Tag = " ";
            this._Text1_33.Text = "Contract Date";
            this._Text1_33.UnderlineColor = Color.Red;
            this._Text1_33.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_31
            // 
            this._Text1_31.AcceptsReturn = true;
            this._Text1_31.BackColor = SystemColors.Window;
            this._Text1_31.Cursor = Cursors.IBeam;
            this._Text1_31.DataChanged = true;
            this._Text1_31.DataField = "actrec.plnrcv";
            this._Text1_31.ForeColor = SystemColors.WindowText;
            this._Text1_31.HasChangeHistory = false;
            this._Text1_31.HasSecurity = false;
            this._Text1_31.HideCaret = false;
            this._Text1_31.IsGridTextBox = false;
            this._Text1_31.KillF7Default = false;
            this._Text1_31.Location = new Point(123, 30);
            this._Text1_31.MaxLength = 0;
            this._Text1_31.Name = "_Text1_31";
            this._Text1_31.RightToLeft = RightToLeft.No;
            this._Text1_31.SelectTextOnEnter = true;
            this._Text1_31.Size = new Size(100, 23);
            this._Text1_31.SuppressMessages = false;
            this._Text1_31.SuppressSelectOnFocus = false;
            this._Text1_31.TabIndex = 40;
            this._Text1_31.Tag = " ";
            this._Text1_31.Text = "Plans Received";
            this._Text1_31.UnderlineColor = Color.Red;
            this._Text1_31.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_31.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_31.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_31.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_36
            // 
            this._Text1_36.AcceptsReturn = true;
            this._Text1_36.BackColor = SystemColors.Window;
            this._Text1_36.Cursor = Cursors.IBeam;
            this._Text1_36.DataChanged = true;
            this._Text1_36.DataField = "actrec.cmpdte";
            this._Text1_36.ForeColor = SystemColors.WindowText;
            this._Text1_36.HasChangeHistory = false;
            this._Text1_36.HasSecurity = false;
            this._Text1_36.HideCaret = false;
            this._Text1_36.IsGridTextBox = false;
            this._Text1_36.KillF7Default = false;
            this._Text1_36.Location = new Point(360, 83);
            this._Text1_36.MaxLength = 0;
            this._Text1_36.Name = "_Text1_36";
            this._Text1_36.RightToLeft = RightToLeft.No;
            this._Text1_36.SelectTextOnEnter = true;
            this._Text1_36.Size = new Size(100, 23);
            this._Text1_36.SuppressMessages = false;
            this._Text1_36.SuppressSelectOnFocus = false;
            this._Text1_36.TabIndex = 45;
            this._Text1_36.Tag = " ";
            this._Text1_36.Text = "Complete Date";
            this._Text1_36.UnderlineColor = Color.Red;
            this._Text1_36.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_36.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_36.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_36.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_30
            // 
            this._Text1_30.AcceptsReturn = true;
            this._Text1_30.BackColor = SystemColors.Window;
            this._Text1_30.Cursor = Cursors.IBeam;
            this._Text1_30.DataChanged = true;
            this._Text1_30.DataField = "actrec.biddte";
            this._Text1_30.ForeColor = SystemColors.WindowText;
            this._Text1_30.HasChangeHistory = false;
            this._Text1_30.HasSecurity = false;
            this._Text1_30.HideCaret = false;
            this._Text1_30.IsGridTextBox = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new Point(123, 83);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new Size(100, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 42;
            this._Text1_30.Tag = " ";
            this._Text1_30.Text = "Bid Opening";
            this._Text1_30.UnderlineColor = Color.Red;
            this._Text1_30.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_30.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_30.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_30.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_35
            // 
            this._Text1_35.AcceptsReturn = true;
            this._Text1_35.BackColor = SystemColors.Window;
            this._Text1_35.Cursor = Cursors.IBeam;
            this._Text1_35.DataChanged = true;
            this._Text1_35.DataField = "actrec.sttdte";
            this._Text1_35.ForeColor = SystemColors.WindowText;
            this._Text1_35.HasChangeHistory = false;
            this._Text1_35.HasSecurity = false;
            this._Text1_35.HideCaret = false;
            this._Text1_35.IsGridTextBox = false;
            this._Text1_35.KillF7Default = false;
            this._Text1_35.Location = new Point(360, 57);
            this._Text1_35.MaxLength = 0;
            this._Text1_35.Name = "_Text1_35";
            this._Text1_35.RightToLeft = RightToLeft.No;
            this._Text1_35.SelectTextOnEnter = true;
            this._Text1_35.Size = new Size(100, 23);
            this._Text1_35.SuppressMessages = false;
            this._Text1_35.SuppressSelectOnFocus = false;
            this._Text1_35.TabIndex = 44;
            this._Text1_35.Tag = " ";
            this._Text1_35.Text = "Start Date";
            this._Text1_35.UnderlineColor = Color.Red;
            this._Text1_35.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_35.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_35.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_35.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_34
            // 
            this._Text1_34.AcceptsReturn = true;
            this._Text1_34.BackColor = SystemColors.Window;
            this._Text1_34.Cursor = Cursors.IBeam;
            this._Text1_34.DataChanged = true;
            this._Text1_34.DataField = "actrec.prelen";
            this._Text1_34.ForeColor = SystemColors.WindowText;
            this._Text1_34.HasChangeHistory = false;
            this._Text1_34.HasSecurity = false;
            this._Text1_34.HideCaret = false;
            this._Text1_34.IsGridTextBox = false;
            this._Text1_34.KillF7Default = false;
            this._Text1_34.Location = new Point(594, 30);
            this._Text1_34.MaxLength = 0;
            this._Text1_34.Name = "_Text1_34";
            this._Text1_34.RightToLeft = RightToLeft.No;
            this._Text1_34.SelectTextOnEnter = true;
            this._Text1_34.Size = new Size(100, 23);
            this._Text1_34.SuppressMessages = false;
            this._Text1_34.SuppressSelectOnFocus = false;
            this._Text1_34.TabIndex = 46;
            this._Text1_34.Tag = " ";
            this._Text1_34.Text = "Pre-Lien Filed";
            this._Text1_34.UnderlineColor = Color.Red;
            this._Text1_34.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_34.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_34.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_34.Leave += new EventHandler(this.Text1_Leave);
            // 
            // grpSalesInfo
            // 
            this.grpSalesInfo.Controls.Add(this._Text1_53);
            this.grpSalesInfo.Controls.Add(this._Text1_60);
            this.grpSalesInfo.Controls.Add(this._Text1_54);
            this.grpSalesInfo.Controls.Add(this._Text1_55);
            this.grpSalesInfo.Controls.Add(this._Text1_61);
            this.grpSalesInfo.Controls.Add(this._Text1_56);
            this.grpSalesInfo.Controls.Add(this._Text1_59);
            this.grpSalesInfo.Controls.Add(this._Text1_57);
            this.grpSalesInfo.Controls.Add(this._Text1_58);
            this.grpSalesInfo.ForeColor = SystemColors.ControlText;
            this.grpSalesInfo.Location = new Point(18, 150);
            this.grpSalesInfo.Name = "grpSalesInfo";
            this.grpSalesInfo.Size = new Size(728, 125);
            this.grpSalesInfo.TabIndex = 46;
        }
    }
}
