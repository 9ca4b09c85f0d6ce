/*
 * Sets the layout, ptotkf field bindings and shared event handlers for the tax, liability
 * insurance and bonding controls.
 */
namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	partial class Frm9_5 : global::ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
        #region Designer generated code

        [System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponentPart4()
		{
            this._Text3_17.TabIndex = 145;
            this._Text3_17.TabStop = false;
            this._Text3_17.Tag = "ND";
            this._Text3_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_17.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_17.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_10
            // 
            this._Text3_10.AcceptsReturn = true;
            this._Text3_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_10.DataChanged = false;
            this._Text3_10.DataField = "ptotkf.taxrte";
            this._Text3_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_10.HasChangeHistory = false;
            this._Text3_10.HasSecurity = false;
            this._Text3_10.HideCaret = false;
            this._Text3_10.IsGridTextBox = false;
            this._Text3_10.KillF7Default = false;
            this._Text3_10.Location = new System.Drawing.Point(174, 65);
            this._Text3_10.MaxLength = 0;
            this._Text3_10.Name = "_Text3_10";
            this._Text3_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_10.SelectTextOnEnter = true;
            this._Text3_10.Size = new System.Drawing.Size(80, 23);
            this._Text3_10.SuppressMessages = false;
            this._Text3_10.SuppressSelectOnFocus = false;
            this._Text3_10.TabIndex = 20;
            this._Text3_10.Tag = "ND";
            this._Text3_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_10.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_10.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_3
            // 
            this._Text3_3.AcceptsReturn = true;
            this._Text3_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_3.DataChanged = false;
            this._Text3_3.DataField = "ptotkf.taxsbj";
            this._Text3_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_3.HasChangeHistory = false;
            this._Text3_3.HasSecurity = false;
            this._Text3_3.HideCaret = false;
            this._Text3_3.IsGridTextBox = false;
            this._Text3_3.KillF7Default = false;
            this._Text3_3.Location = new System.Drawing.Point(90, 65);
            this._Text3_3.MaxLength = 0;
            this._Text3_3.Name = "_Text3_3";
            this._Text3_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_3.SelectTextOnEnter = true;
            this._Text3_3.Size = new System.Drawing.Size(80, 23);
            this._Text3_3.SuppressMessages = false;
            this._Text3_3.SuppressSelectOnFocus = false;
            this._Text3_3.TabIndex = 19;
            this._Text3_3.Tag = "ND";
            this._Text3_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_3.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_3.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Combo1_1
            // 
            this._Combo1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Combo1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Combo1_1.DataChanged = false;
            this._Combo1_1.DataField = "ptotkf.taxtyp";
            this._Combo1_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._Combo1_1.DropDownStyleIsDropDown = false;
            this._Combo1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Combo1_1.HasChangeHistory = false;
            this._Combo1_1.HasSecurity = false;
            this._Combo1_1.Location = new System.Drawing.Point(424, 93);
            this._Combo1_1.MaximumSize = new System.Drawing.Size(350, 0);
            this._Combo1_1.MinimumSize = new System.Drawing.Size(100, 0);
            this._Combo1_1.Name = "_Combo1_1";
            this._Combo1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Combo1_1.Size = new System.Drawing.Size(200, 23);
            this._Combo1_1.TabIndex = 23;
            this._Combo1_1.Tag = "ND";
            this._Combo1_1.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            this._Combo1_1.Click += new System.EventHandler(this.combo1_Click);
            this._Combo1_1.Enter += new System.EventHandler(this.Combo1_Enter);
            this._Combo1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            this._Combo1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text3_22
            // 
            this._Text3_22.AcceptsReturn = true;
            this._Text3_22.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_22.DataChanged = false;
            this._Text3_22.DataField = "ptotkf.taxcde";
            this._Text3_22.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_22.HasChangeHistory = false;
            this._Text3_22.HasSecurity = false;
            this._Text3_22.HideCaret = false;
            this._Text3_22.IsGridTextBox = false;
            this._Text3_22.KillF7Default = false;
            this._Text3_22.Location = new System.Drawing.Point(424, 65);
            this._Text3_22.MaximumSize = new System.Drawing.Size(350, 23);
            this._Text3_22.MaxLength = 0;
            this._Text3_22.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text3_22.Name = "_Text3_22";
            this._Text3_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_22.SelectTextOnEnter = true;
            this._Text3_22.Size = new System.Drawing.Size(200, 23);
            this._Text3_22.SuppressMessages = false;
            this._Text3_22.SuppressSelectOnFocus = false;
            this._Text3_22.TabIndex = 22;
            this._Text3_22.Tag = "ND";
            this._Text3_22.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_22.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_22.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Label3_2
            // 
            this._Label3_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_2.Location = new System.Drawing.Point(263, 47);
            this._Label3_2.Name = "_Label3_2";
            this._Label3_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_2.Size = new System.Drawing.Size(79, 15);
            this._Label3_2.TabIndex = 130;
            this._Label3_2.Text = "Amount";
            this._Label3_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_4
            // 
            this._Label3_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_4.Location = new System.Drawing.Point(202, 47);
            this._Label3_4.Name = "_Label3_4";
            this._Label3_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_4.Size = new System.Drawing.Size(55, 15);
            this._Label3_4.TabIndex = 131;
            this._Label3_4.Text = "Rate";
            this._Label3_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_5
            // 
            this._Label3_5.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_5.Location = new System.Drawing.Point(102, 47);
            this._Label3_5.Name = "_Label3_5";
            this._Label3_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_5.Size = new System.Drawing.Size(66, 15);
            this._Label3_5.TabIndex = 132;
            this._Label3_5.Text = "Subject";
            this._Label3_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Frame4
            // 
            this.Frame4.BackColor = System.Drawing.SystemColors.Control;
            this.Frame4.Controls.Add(this._ptotkfcomb_6);
            this.Frame4.Controls.Add(this._chk_Include_1);
            this.Frame4.Controls.Add(this._ptotkfcomb_2);
            this.Frame4.Controls.Add(this._Label3_7);
            this.Frame4.Controls.Add(this._Label3_6);
            this.Frame4.Controls.Add(this._Label10_3);
            this.Frame4.Controls.Add(this._Label2_2);
            this.Frame4.Controls.Add(this._Label10_0);
            this.Frame4.Controls.Add(this._Label2_1);
            this.Frame4.Controls.Add(this._Label2_0);
            this.Frame4.Controls.Add(this._Text3_16);
            this.Frame4.Controls.Add(this._Text3_9);
            this.Frame4.Controls.Add(this._Text3_2);
            this.Frame4.Controls.Add(this._Text3_15);
            this.Frame4.Controls.Add(this._Text3_8);
            this.Frame4.Controls.Add(this._Text3_1);
            this.Frame4.Controls.Add(this._Text3_14);
            this.Frame4.Controls.Add(this._Text3_7);
            this.Frame4.Controls.Add(this._Text3_0);
            this.Frame4.Controls.Add(this._Combo1_0);
            this.Frame4.Controls.Add(this._Text3_21);
            this.Frame4.Controls.Add(this._Label3_3);
            this.Frame4.Controls.Add(this._Label3_1);
            this.Frame4.Controls.Add(this._Label3_0);
            this.Frame4.Controls.Add(this._Cmb_Lst_2);
            this.Frame4.Controls.Add(this._Cmb_Lst_6);
            this.Frame4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame4.Location = new System.Drawing.Point(13, 12);
            this.Frame4.Name = "Frame4";
            this.Frame4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame4.Size = new System.Drawing.Size(902, 134);
            this.Frame4.TabIndex = 8;
            this.Frame4.TabStop = false;
            this.Frame4.Text = "Liability Insurance";
            // 
            // _ptotkfcomb_6
            // 
            this._ptotkfcomb_6.BackColor = System.Drawing.SystemColors.Window;
            this._ptotkfcomb_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._ptotkfcomb_6.DataChanged = false;
            this._ptotkfcomb_6.DataField = "ptotkf.insphs";
            this._ptotkfcomb_6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ptotkfcomb_6.DropDownStyleIsDropDown = false;
            this._ptotkfcomb_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ptotkfcomb_6.HasChangeHistory = false;
            this._ptotkfcomb_6.HasSecurity = false;
            this._ptotkfcomb_6.Location = new System.Drawing.Point(670, 93);
            this._ptotkfcomb_6.MaximumSize = new System.Drawing.Size(350, 0);
            this._ptotkfcomb_6.MinimumSize = new System.Drawing.Size(100, 0);
            this._ptotkfcomb_6.Name = "_ptotkfcomb_6";
            this._ptotkfcomb_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ptotkfcomb_6.Size = new System.Drawing.Size(200, 23);
            this._ptotkfcomb_6.TabIndex = 18;
            this._ptotkfcomb_6.Tag = "ND";
            this._ptotkfcomb_6.SelectedIndexChanged += new System.EventHandler(this.ptotkfcomb_SelectedIndexChanged);
            this._ptotkfcomb_6.Click += new System.EventHandler(this.ptotkfcomb_Click);
            this._ptotkfcomb_6.Enter += new System.EventHandler(this.ptotkfcomb_Enter);
            this._ptotkfcomb_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ptotkfcomb_KeyDown);
            this._ptotkfcomb_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ptotkfcomb_KeyPress);
            // 
            // _chk_Include_1
            // 
            this._chk_Include_1.AutoSize = true;
            this._chk_Include_1.BackColor = System.Drawing.SystemColors.Control;
            this._chk_Include_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._chk_Include_1.DataChanged = false;
            this._chk_Include_1.DataField = "ptotkf.insinc";
            this._chk_Include_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._chk_Include_1.HasChangeHistory = false;
            this._chk_Include_1.HasSecurity = false;
            this._chk_Include_1.Location = new System.Drawing.Point(424, 41);
            this._chk_Include_1.Name = "_chk_Include_1";
            this._chk_Include_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._chk_Include_1.Size = new System.Drawing.Size(119, 19);
            this._chk_Include_1.TabIndex = 14;
            this._chk_Include_1.Tag = "ND";
            this._chk_Include_1.Text = "Include in Budget";
            this._chk_Include_1.UseVisualStyleBackColor = false;
            this._chk_Include_1.CheckStateChanged += new System.EventHandler(this.chk_Include_CheckStateChanged);
            this._chk_Include_1.Click += new System.EventHandler(this.chk_Include_Click);
            this._chk_Include_1.Enter += new System.EventHandler(this.chk_Include_Enter);
            this._chk_Include_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_Include_KeyDown);
            this._chk_Include_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chk_Include_KeyPress);
            // 
            // _ptotkfcomb_2
            // 
            this._ptotkfcomb_2.BackColor = System.Drawing.SystemColors.Window;
            this._ptotkfcomb_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._ptotkfcomb_2.DataChanged = false;
            this._ptotkfcomb_2.DataField = "ptotkf.insitm";
            this._ptotkfcomb_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ptotkfcomb_2.DropDownStyleIsDropDown = false;
            this._ptotkfcomb_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ptotkfcomb_2.HasChangeHistory = false;
            this._ptotkfcomb_2.HasSecurity = false;
            this._ptotkfcomb_2.Location = new System.Drawing.Point(670, 40);
            this._ptotkfcomb_2.MaximumSize = new System.Drawing.Size(350, 0);
            this._ptotkfcomb_2.MinimumSize = new System.Drawing.Size(100, 0);
            this._ptotkfcomb_2.Name = "_ptotkfcomb_2";
            this._ptotkfcomb_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ptotkfcomb_2.Size = new System.Drawing.Size(200, 23);
            this._ptotkfcomb_2.TabIndex = 17;
            this._ptotkfcomb_2.Tag = "ND";
            this._ptotkfcomb_2.SelectedIndexChanged += new System.EventHandler(this.ptotkfcomb_SelectedIndexChanged);
            this._ptotkfcomb_2.Click += new System.EventHandler(this.ptotkfcomb_Click);
            this._ptotkfcomb_2.Enter += new System.EventHandler(this.ptotkfcomb_Enter);
            this._ptotkfcomb_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ptotkfcomb_KeyDown);
            this._ptotkfcomb_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ptotkfcomb_KeyPress);
            // 
            // _Label3_7
            // 
            this._Label3_7.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_7.Location = new System.Drawing.Point(349, 97);
            this._Label3_7.Name = "_Label3_7";
            this._Label3_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_7.Size = new System.Drawing.Size(73, 15);
            this._Label3_7.TabIndex = WM_COPYDATA;
            this._Label3_7.Text = "Cost Type";
            this._Label3_7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_6
            // 
            this._Label3_6.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_6.Location = new System.Drawing.Point(347, 69);
            this._Label3_6.Name = "_Label3_6";
            this._Label3_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_6.Size = new System.Drawing.Size(75, 15);
            this._Label3_6.TabIndex = 73;
            this._Label3_6.Text = "Cost Code";
            this._Label3_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label10_3
            // 
            this._Label10_3.AutoSize = true;
            this._Label10_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label10_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label10_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label10_3.Location = new System.Drawing.Point(667, WM_COPYDATA);
            this._Label10_3.Name = "_Label10_3";
            this._Label10_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label10_3.Size = new System.Drawing.Size(38, 15);
            this._Label10_3.TabIndex = 107;
            this._Label10_3.Text = "Phase";
            // 
            // _Label2_2
            // 
            this._Label2_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_2.Location = new System.Drawing.Point(6, 96);
            this._Label2_2.Name = "_Label2_2";
            this._Label2_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_2.Size = new System.Drawing.Size(82, 15);
            this._Label2_2.TabIndex = 78;
            this._Label2_2.Text = "Bid Amount";
            this._Label2_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label10_0
            // 
            this._Label10_0.AutoSize = true;
            this._Label10_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label10_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label10_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label10_0.Location = new System.Drawing.Point(667, 21);
            this._Label10_0.Name = "_Label10_0";
            this._Label10_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label10_0.Size = new System.Drawing.Size(51, 15);
            this._Label10_0.TabIndex = 105;
            this._Label10_0.Text = "Bid Item";
            this._Label10_0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _Label2_1
            // 
            this._Label2_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_1.Location = new System.Drawing.Point(6, 69);
            this._Label2_1.Name = "_Label2_1";
            this._Label2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_1.Size = new System.Drawing.Size(82, 15);
            this._Label2_1.TabIndex = 77;
            this._Label2_1.Text = "Subcontracts";
            this._Label2_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label2_0
            // 
            this._Label2_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_0.Location = new System.Drawing.Point(6, 42);
            this._Label2_0.Name = "_Label2_0";
            this._Label2_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_0.Size = new System.Drawing.Size(82, 15);
            this._Label2_0.TabIndex = 76;
            this._Label2_0.Text = "Payroll";
            this._Label2_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text3_16
            // 
            this._Text3_16.AcceptsReturn = true;
            this._Text3_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_16.DataChanged = false;
            this._Text3_16.DataField = "ptotkf.bidamt";
            this._Text3_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_16.HasChangeHistory = false;
            this._Text3_16.HasSecurity = false;
            this._Text3_16.HideCaret = false;
            this._Text3_16.IsGridTextBox = false;
            this._Text3_16.KillF7Default = false;
            this._Text3_16.Location = new System.Drawing.Point(258, 93);
            this._Text3_16.MaxLength = 0;
            this._Text3_16.Name = "_Text3_16";
            this._Text3_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_16.SelectTextOnEnter = true;
            this._Text3_16.Size = new System.Drawing.Size(80, 23);
            this._Text3_16.SuppressMessages = false;
            this._Text3_16.SuppressSelectOnFocus = false;
            this._Text3_16.TabIndex = 144;
            this._Text3_16.TabStop = false;
            this._Text3_16.Tag = "ND";
            this._Text3_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_16.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_16.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_9
            // 
            this._Text3_9.AcceptsReturn = true;
            this._Text3_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_9.DataChanged = false;
            this._Text3_9.DataField = "ptotkf.bidrte";
            this._Text3_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_9.HasChangeHistory = false;
            this._Text3_9.HasSecurity = false;
            this._Text3_9.HideCaret = false;
            this._Text3_9.IsGridTextBox = false;
            this._Text3_9.KillF7Default = false;
            this._Text3_9.Location = new System.Drawing.Point(174, 93);
            this._Text3_9.MaxLength = 0;
            this._Text3_9.Name = "_Text3_9";
            this._Text3_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_9.SelectTextOnEnter = true;
            this._Text3_9.Size = new System.Drawing.Size(80, 23);
            this._Text3_9.SuppressMessages = false;
            this._Text3_9.SuppressSelectOnFocus = false;
            this._Text3_9.TabIndex = 13;
            this._Text3_9.Tag = "ND";
            this._Text3_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_9.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_9.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_2
            // 
            this._Text3_2.AcceptsReturn = true;
            this._Text3_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_2.DataChanged = false;
            this._Text3_2.DataField = "ptotkf.bidsbj";
            this._Text3_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_2.HasChangeHistory = false;
            this._Text3_2.HasSecurity = false;
            this._Text3_2.HideCaret = false;
            this._Text3_2.IsGridTextBox = false;
            this._Text3_2.KillF7Default = false;
            this._Text3_2.Location = new System.Drawing.Point(90, 93);
            this._Text3_2.MaxLength = 0;
            this._Text3_2.Name = "_Text3_2";
            this._Text3_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_2.SelectTextOnEnter = true;
            this._Text3_2.Size = new System.Drawing.Size(80, 23);
            this._Text3_2.SuppressMessages = false;
            this._Text3_2.SuppressSelectOnFocus = false;
            this._Text3_2.TabIndex = 12;
            this._Text3_2.Tag = "ND";
            this._Text3_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_2.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_2.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_15
            // 
            this._Text3_15.AcceptsReturn = true;
            this._Text3_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_15.DataChanged = false;
            this._Text3_15.DataField = "ptotkf.subamt";
            this._Text3_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_15.HasChangeHistory = false;
            this._Text3_15.HasSecurity = false;
            this._Text3_15.HideCaret = false;
            this._Text3_15.IsGridTextBox = false;
            this._Text3_15.KillF7Default = false;
            this._Text3_15.Location = new System.Drawing.Point(258, 66);
            this._Text3_15.MaxLength = 0;
            this._Text3_15.Name = "_Text3_15";
            this._Text3_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_15.SelectTextOnEnter = true;
            this._Text3_15.Size = new System.Drawing.Size(80, 23);
            this._Text3_15.SuppressMessages = false;
            this._Text3_15.SuppressSelectOnFocus = false;
            this._Text3_15.TabIndex = 143;
            this._Text3_15.TabStop = false;
            this._Text3_15.Tag = "ND";
            this._Text3_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_15.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_15.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_8
            // 
            this._Text3_8.AcceptsReturn = true;
            this._Text3_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_8.DataChanged = false;
            this._Text3_8.DataField = "ptotkf.subrte";
            this._Text3_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_8.HasChangeHistory = false;
            this._Text3_8.HasSecurity = false;
            this._Text3_8.HideCaret = false;
            this._Text3_8.IsGridTextBox = false;
            this._Text3_8.KillF7Default = false;
            this._Text3_8.Location = new System.Drawing.Point(174, 66);
            this._Text3_8.MaxLength = 0;
            this._Text3_8.Name = "_Text3_8";
            this._Text3_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_8.SelectTextOnEnter = true;
            this._Text3_8.Size = new System.Drawing.Size(80, 23);
            this._Text3_8.SuppressMessages = false;
            this._Text3_8.SuppressSelectOnFocus = false;
            this._Text3_8.TabIndex = 11;
            this._Text3_8.Tag = "ND";
            this._Text3_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_8.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_8.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_1
            // 
            this._Text3_1.AcceptsReturn = true;
            this._Text3_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_1.DataChanged = false;
            this._Text3_1.DataField = "ptotkf.subsbj";
            this._Text3_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_1.HasChangeHistory = false;
            this._Text3_1.HasSecurity = false;
            this._Text3_1.HideCaret = false;
            this._Text3_1.IsGridTextBox = false;
            this._Text3_1.KillF7Default = false;
            this._Text3_1.Location = new System.Drawing.Point(90, 66);
            this._Text3_1.MaxLength = 0;
            this._Text3_1.Name = "_Text3_1";
            this._Text3_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_1.SelectTextOnEnter = true;
            this._Text3_1.Size = new System.Drawing.Size(80, 23);
            this._Text3_1.SuppressMessages = false;
            this._Text3_1.SuppressSelectOnFocus = false;
            this._Text3_1.TabIndex = SEARCHER_BUFFER;
            this._Text3_1.Tag = "ND";
            this._Text3_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_1.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_1.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_14
            // 
            this._Text3_14.AcceptsReturn = true;
            this._Text3_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_14.DataChanged = false;
            this._Text3_14.DataField = "ptotkf.payamt";
            this._Text3_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_14.HasChangeHistory = false;
            this._Text3_14.HasSecurity = false;
            this._Text3_14.HideCaret = false;
            this._Text3_14.IsGridTextBox = false;
            this._Text3_14.KillF7Default = false;
            this._Text3_14.Location = new System.Drawing.Point(258, 39);
            this._Text3_14.MaxLength = 0;
            this._Text3_14.Name = "_Text3_14";
            this._Text3_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_14.SelectTextOnEnter = true;
            this._Text3_14.Size = new System.Drawing.Size(80, 23);
            this._Text3_14.SuppressMessages = false;
            this._Text3_14.SuppressSelectOnFocus = false;
            this._Text3_14.TabIndex = 142;
            this._Text3_14.TabStop = false;
            this._Text3_14.Tag = "ND";
            this._Text3_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_14.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_14.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_7
            // 
            this._Text3_7.AcceptsReturn = true;
            this._Text3_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_7.DataChanged = false;
            this._Text3_7.DataField = "ptotkf.payrte";
            this._Text3_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_7.HasChangeHistory = false;
            this._Text3_7.HasSecurity = false;
            this._Text3_7.HideCaret = false;
            this._Text3_7.IsGridTextBox = false;
            this._Text3_7.KillF7Default = false;
            this._Text3_7.Location = new System.Drawing.Point(174, 39);
            this._Text3_7.MaxLength = 0;
            this._Text3_7.Name = "_Text3_7";
            this._Text3_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_7.SelectTextOnEnter = true;
            this._Text3_7.Size = new System.Drawing.Size(80, 23);
            this._Text3_7.SuppressMessages = false;
            this._Text3_7.SuppressSelectOnFocus = false;
            this._Text3_7.TabIndex = 9;
            this._Text3_7.Tag = "ND";
            this._Text3_7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_7.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_7.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_0
            // 
            this._Text3_0.AcceptsReturn = true;
            this._Text3_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_0.DataChanged = false;
            this._Text3_0.DataField = "ptotkf.paysbj";
            this._Text3_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_0.HasChangeHistory = false;
            this._Text3_0.HasSecurity = false;
            this._Text3_0.HideCaret = false;
            this._Text3_0.IsGridTextBox = false;
            this._Text3_0.KillF7Default = false;
            this._Text3_0.Location = new System.Drawing.Point(90, 39);
            this._Text3_0.MaxLength = 0;
            this._Text3_0.Name = "_Text3_0";
            this._Text3_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_0.SelectTextOnEnter = true;
            this._Text3_0.Size = new System.Drawing.Size(80, 23);
            this._Text3_0.SuppressMessages = false;
            this._Text3_0.SuppressSelectOnFocus = false;
            this._Text3_0.TabIndex = 8;
            this._Text3_0.Tag = "ND";
            this._Text3_0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_0.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_0.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Combo1_0
            // 
            this._Combo1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Combo1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Combo1_0.DataChanged = false;
            this._Combo1_0.DataField = "ptotkf.instyp";
            this._Combo1_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._Combo1_0.DropDownStyleIsDropDown = false;
            this._Combo1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Combo1_0.HasChangeHistory = false;
            this._Combo1_0.HasSecurity = false;
            this._Combo1_0.Location = new System.Drawing.Point(424, 93);
            this._Combo1_0.MaximumSize = new System.Drawing.Size(350, 0);
            this._Combo1_0.MinimumSize = new System.Drawing.Size(100, 0);
            this._Combo1_0.Name = "_Combo1_0";
            this._Combo1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Combo1_0.Size = new System.Drawing.Size(200, 23);
            this._Combo1_0.TabIndex = 16;
            this._Combo1_0.Tag = "ND";
            this._Combo1_0.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            this._Combo1_0.Click += new System.EventHandler(this.combo1_Click);
            this._Combo1_0.Enter += new System.EventHandler(this.Combo1_Enter);
            this._Combo1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            this._Combo1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text3_21
            // 
            this._Text3_21.AcceptsReturn = true;
            this._Text3_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_21.DataChanged = false;
            this._Text3_21.DataField = "ptotkf.inscde";
            this._Text3_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_21.HasChangeHistory = false;
            this._Text3_21.HasSecurity = false;
            this._Text3_21.HideCaret = false;
            this._Text3_21.IsGridTextBox = false;
            this._Text3_21.KillF7Default = false;
            this._Text3_21.Location = new System.Drawing.Point(424, 66);
            this._Text3_21.MaximumSize = new System.Drawing.Size(350, 23);
            this._Text3_21.MaxLength = 0;
            this._Text3_21.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text3_21.Name = "_Text3_21";
            this._Text3_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_21.SelectTextOnEnter = true;
            this._Text3_21.Size = new System.Drawing.Size(200, 23);
            this._Text3_21.SuppressMessages = false;
            this._Text3_21.SuppressSelectOnFocus = false;
            this._Text3_21.TabIndex = 15;
            this._Text3_21.Tag = "ND";
            this._Text3_21.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_21.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_21.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Label3_3
            // 
            this._Label3_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_3.Location = new System.Drawing.Point(263, 21);
            this._Label3_3.Name = "_Label3_3";
            this._Label3_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_3.Size = new System.Drawing.Size(79, 15);
            this._Label3_3.TabIndex = 72;
            this._Label3_3.Text = "Amount";
            this._Label3_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_1
            // 
            this._Label3_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_1.Location = new System.Drawing.Point(202, 21);
            this._Label3_1.Name = "_Label3_1";
            this._Label3_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_1.Size = new System.Drawing.Size(55, 15);
            this._Label3_1.TabIndex = 71;
            this._Label3_1.Text = "Rate";
            this._Label3_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_0
            // 
            this._Label3_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_0.Location = new System.Drawing.Point(102, 21);
            this._Label3_0.Name = "_Label3_0";
            this._Label3_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_0.Size = new System.Drawing.Size(66, 15);
            this._Label3_0.TabIndex = 70;
            this._Label3_0.Text = "Subject";
            this._Label3_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Frame6
            // 
            this.Frame6.BackColor = System.Drawing.SystemColors.Control;
            this.Frame6.Controls.Add(this._chk_Include_3);
            this.Frame6.Controls.Add(this.label14);
            this.Frame6.Controls.Add(this._ptotkfcomb_4);
            this.Frame6.Controls.Add(this.label13);
            this.Frame6.Controls.Add(this._ptotkfcomb_8);
            this.Frame6.Controls.Add(this._Label10_5);
            this.Frame6.Controls.Add(this._Label2_4);
            this.Frame6.Controls.Add(this._Label10_2);
            this.Frame6.Controls.Add(this._Label3_12);
            this.Frame6.Controls.Add(this._Label3_11);
            this.Frame6.Controls.Add(this._Label2_5);
            this.Frame6.Controls.Add(this._Label2_6);
            this.Frame6.Controls.Add(this._Text3_20);
            this.Frame6.Controls.Add(this._Text3_13);
            this.Frame6.Controls.Add(this._Text3_6);
            this.Frame6.Controls.Add(this._Text3_19);
            this.Frame6.Controls.Add(this._Text3_12);
            this.Frame6.Controls.Add(this._Text3_5);
            this.Frame6.Controls.Add(this._Text3_18);
            this.Frame6.Controls.Add(this._Text3_11);
            this.Frame6.Controls.Add(this._Text3_4);
            this.Frame6.Controls.Add(this._Combo1_2);
            this.Frame6.Controls.Add(this._Text3_23);
            this.Frame6.Controls.Add(this._Label3_13);
            this.Frame6.Controls.Add(this._Label3_14);
            this.Frame6.Controls.Add(this._Label3_8);
            this.Frame6.Controls.Add(this._Cmb_Lst_8);
            this.Frame6.Controls.Add(this._Cmb_Lst_4);
            this.Frame6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame6.Location = new System.Drawing.Point(13, 296);
            this.Frame6.Name = "Frame6";
            this.Frame6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame6.Size = new System.Drawing.Size(902, 134);
            this.Frame6.TabIndex = 26;
            this.Frame6.TabStop = false;
            this.Frame6.Text = "Bonding";
            // 
            // _chk_Include_3
            // 
            this._chk_Include_3.AutoSize = true;
            this._chk_Include_3.BackColor = System.Drawing.SystemColors.Control;
            this._chk_Include_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._chk_Include_3.DataChanged = false;
            this._chk_Include_3.DataField = "ptotkf.bndinc";
            this._chk_Include_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._chk_Include_3.HasChangeHistory = false;
            this._chk_Include_3.HasSecurity = false;
            this._chk_Include_3.Location = new System.Drawing.Point(424, 40);
            this._chk_Include_3.Name = "_chk_Include_3";
            this._chk_Include_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._chk_Include_3.Size = new System.Drawing.Size(119, 19);
            this._chk_Include_3.TabIndex = 32;
            this._chk_Include_3.Tag = "ND";
            this._chk_Include_3.Text = "Include in Budget";
            this._chk_Include_3.UseVisualStyleBackColor = false;
            this._chk_Include_3.CheckStateChanged += new System.EventHandler(this.chk_Include_CheckStateChanged);
            this._chk_Include_3.Click += new System.EventHandler(this.chk_Include_Click);
            this._chk_Include_3.Enter += new System.EventHandler(this.chk_Include_Enter);
            this._chk_Include_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_Include_KeyDown);
            this._chk_Include_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chk_Include_KeyPress);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.SystemColors.Control;
            this.label14.Cursor = System.Windows.Forms.Cursors.Default;
            this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label14.Location = new System.Drawing.Point(339, -146);
            this.label14.Name = "label14";
            this.label14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label14.Size = new System.Drawing.Size(57, 15);
            this.label14.TabIndex = WM_COPYDATA;
            this.label14.Text = "Cost Type";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ptotkfcomb_4
            // 
            this._ptotkfcomb_4.BackColor = System.Drawing.SystemColors.Window;
            this._ptotkfcomb_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._ptotkfcomb_4.DataChanged = false;
            this._ptotkfcomb_4.DataField = "ptotkf.bnditm";
            this._ptotkfcomb_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ptotkfcomb_4.DropDownStyleIsDropDown = false;
            this._ptotkfcomb_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ptotkfcomb_4.HasChangeHistory = false;
            this._ptotkfcomb_4.HasSecurity = false;
            this._ptotkfcomb_4.Location = new System.Drawing.Point(670, 39);
            this._ptotkfcomb_4.MaximumSize = new System.Drawing.Size(350, 0);
            this._ptotkfcomb_4.MinimumSize = new System.Drawing.Size(100, 0);
            this._ptotkfcomb_4.Name = "_ptotkfcomb_4";
            this._ptotkfcomb_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ptotkfcomb_4.Size = new System.Drawing.Size(200, 23);
            this._ptotkfcomb_4.TabIndex = 35;
            this._ptotkfcomb_4.Tag = "ND";
            this._ptotkfcomb_4.SelectedIndexChanged += new System.EventHandler(this.ptotkfcomb_SelectedIndexChanged);
            this._ptotkfcomb_4.Click += new System.EventHandler(this.ptotkfcomb_Click);
            this._ptotkfcomb_4.Enter += new System.EventHandler(this.ptotkfcomb_Enter);
            this._ptotkfcomb_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ptotkfcomb_KeyDown);
            this._ptotkfcomb_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ptotkfcomb_KeyPress);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.SystemColors.Control;
            this.label13.Cursor = System.Windows.Forms.Cursors.Default;
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Location = new System.Drawing.Point(339, -170);
            this.label13.Name = "label13";
            this.label13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label13.Size = new System.Drawing.Size(57, 13);
            this.label13.TabIndex = 73;
            this.label13.Text = "Cost Code";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ptotkfcomb_8
            // 
            this._ptotkfcomb_8.BackColor = System.Drawing.SystemColors.Window;
            this._ptotkfcomb_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._ptotkfcomb_8.DataChanged = false;
            this._ptotkfcomb_8.DataField = "ptotkf.bndphs";
            this._ptotkfcomb_8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ptotkfcomb_8.DropDownStyleIsDropDown = false;
            this._ptotkfcomb_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ptotkfcomb_8.HasChangeHistory = false;
            this._ptotkfcomb_8.HasSecurity = false;
            this._ptotkfcomb_8.Location = new System.Drawing.Point(670, 93);
            this._ptotkfcomb_8.MaximumSize = new System.Drawing.Size(350, 0);
            this._ptotkfcomb_8.MinimumSize = new System.Drawing.Size(100, 0);
            this._ptotkfcomb_8.Name = "_ptotkfcomb_8";
            this._ptotkfcomb_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ptotkfcomb_8.Size = new System.Drawing.Size(200, 23);
            this._ptotkfcomb_8.TabIndex = 36;
            this._ptotkfcomb_8.Tag = "ND";
            this._ptotkfcomb_8.SelectedIndexChanged += new System.EventHandler(this.ptotkfcomb_SelectedIndexChanged);
            this._ptotkfcomb_8.Click += new System.EventHandler(this.ptotkfcomb_Click);
            this._ptotkfcomb_8.Enter += new System.EventHandler(this.ptotkfcomb_Enter);
            this._ptotkfcomb_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ptotkfcomb_KeyDown);
            this._ptotkfcomb_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ptotkfcomb_KeyPress);
            // 
            // _Label10_5
            // 
            this._Label10_5.AutoSize = true;
            this._Label10_5.BackColor = System.Drawing.SystemColors.Control;
            this._Label10_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label10_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label10_5.Location = new System.Drawing.Point(667, WM_COPYDATA);
            this._Label10_5.Name = "_Label10_5";
            this._Label10_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label10_5.Size = new System.Drawing.Size(38, 15);
            this._Label10_5.TabIndex = 108;
            this._Label10_5.Text = "Phase";
            // 
            // _Label2_4
            // 
            this._Label2_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_4.Location = new System.Drawing.Point(20, 41);
            this._Label2_4.Name = "_Label2_4";
            this._Label2_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_4.Size = new System.Drawing.Size(68, 15);
            this._Label2_4.TabIndex = 109;
            this._Label2_4.Text = "Limit 1";
            this._Label2_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label10_2
            // 
            this._Label10_2.AutoSize = true;
            this._Label10_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label10_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label10_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label10_2.Location = new System.Drawing.Point(667, 20);
            this._Label10_2.Name = "_Label10_2";
            this._Label10_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label10_2.Size = new System.Drawing.Size(51, 15);
            this._Label10_2.TabIndex = 106;
            this._Label10_2.Text = "Bid Item";
            // 
            // _Label3_12
            // 
            this._Label3_12.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_12.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_12.Location = new System.Drawing.Point(347, 68);
            this._Label3_12.Name = "_Label3_12";
            this._Label3_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_12.Size = new System.Drawing.Size(75, 15);
            this._Label3_12.TabIndex = 95;
            this._Label3_12.Text = "Cost Code";
            this._Label3_12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_11
            // 
            this._Label3_11.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_11.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_11.Location = new System.Drawing.Point(349, 96);
            this._Label3_11.Name = "_Label3_11";
            this._Label3_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_11.Size = new System.Drawing.Size(73, 15);
            this._Label3_11.TabIndex = 94;
            this._Label3_11.Text = "Cost Type";
            this._Label3_11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label2_5
            // 
            this._Label2_5.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_5.Location = new System.Drawing.Point(20, 68);
            this._Label2_5.Name = "_Label2_5";
            this._Label2_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_5.Size = new System.Drawing.Size(68, 15);
            this._Label2_5.TabIndex = 85;
            this._Label2_5.Text = "Limit 2";
            this._Label2_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label2_6
            // 
            this._Label2_6.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_6.Location = new System.Drawing.Point(20, 95);
            this._Label2_6.Name = "_Label2_6";
            this._Label2_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_6.Size = new System.Drawing.Size(68, 15);
            this._Label2_6.TabIndex = 84;
            this._Label2_6.Text = "Limit 3";
            this._Label2_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text3_20
            // 
            this._Text3_20.AcceptsReturn = true;
            this._Text3_20.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_20.DataChanged = false;
            this._Text3_20.DataField = "ptotkf.lt3amt";
            this._Text3_20.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_20.HasChangeHistory = false;
            this._Text3_20.HasSecurity = false;
            this._Text3_20.HideCaret = false;
            this._Text3_20.IsGridTextBox = false;
            this._Text3_20.KillF7Default = false;
            this._Text3_20.Location = new System.Drawing.Point(258, 92);
            this._Text3_20.MaxLength = 0;
            this._Text3_20.Name = "_Text3_20";
            this._Text3_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_20.SelectTextOnEnter = true;
            this._Text3_20.Size = new System.Drawing.Size(80, 23);
            this._Text3_20.SuppressMessages = false;
            this._Text3_20.SuppressSelectOnFocus = false;
            this._Text3_20.TabIndex = 148;
            this._Text3_20.TabStop = false;
            this._Text3_20.Tag = "ND";
            this._Text3_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_20.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_20.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_20.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_13
            // 
            this._Text3_13.AcceptsReturn = true;
            this._Text3_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_13.DataChanged = false;
            this._Text3_13.DataField = "ptotkf.lt3rte";
            this._Text3_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_13.HasChangeHistory = false;
            this._Text3_13.HasSecurity = false;
            this._Text3_13.HideCaret = false;
            this._Text3_13.IsGridTextBox = false;
            this._Text3_13.KillF7Default = false;
            this._Text3_13.Location = new System.Drawing.Point(174, 92);
            this._Text3_13.MaxLength = 0;
            this._Text3_13.Name = "_Text3_13";
            this._Text3_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_13.SelectTextOnEnter = true;
            this._Text3_13.Size = new System.Drawing.Size(80, 23);
            this._Text3_13.SuppressMessages = false;
            this._Text3_13.SuppressSelectOnFocus = false;
            this._Text3_13.TabIndex = 31;
            this._Text3_13.Tag = "ND";
            this._Text3_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_13.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_13.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_6
            // 
            this._Text3_6.AcceptsReturn = true;
            this._Text3_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_6.DataChanged = false;
            this._Text3_6.DataField = "ptotkf.bndlt3";
            this._Text3_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_6.HasChangeHistory = false;
            this._Text3_6.HasSecurity = false;
            this._Text3_6.HideCaret = false;
            this._Text3_6.IsGridTextBox = false;
            this._Text3_6.KillF7Default = false;
            this._Text3_6.Location = new System.Drawing.Point(90, 92);
            this._Text3_6.MaxLength = 0;
            this._Text3_6.Name = "_Text3_6";
            this._Text3_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_6.SelectTextOnEnter = true;
            this._Text3_6.Size = new System.Drawing.Size(80, 23);
            this._Text3_6.SuppressMessages = false;
            this._Text3_6.SuppressSelectOnFocus = false;
            this._Text3_6.TabIndex = 30;
            this._Text3_6.TabStop = false;
            this._Text3_6.Tag = "ND";
            this._Text3_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_6.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_6.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_19
            // 
            this._Text3_19.AcceptsReturn = true;
            this._Text3_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_19.DataChanged = false;
            this._Text3_19.DataField = "ptotkf.lt2amt";
            this._Text3_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_19.HasChangeHistory = false;
            this._Text3_19.HasSecurity = false;
            this._Text3_19.HideCaret = false;
            this._Text3_19.IsGridTextBox = false;
            this._Text3_19.KillF7Default = false;
            this._Text3_19.Location = new System.Drawing.Point(258, 65);
            this._Text3_19.MaxLength = 0;
            this._Text3_19.Name = "_Text3_19";
            this._Text3_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_19.SelectTextOnEnter = true;
            this._Text3_19.Size = new System.Drawing.Size(80, 23);
            this._Text3_19.SuppressMessages = false;
            this._Text3_19.SuppressSelectOnFocus = false;
            this._Text3_19.TabIndex = 147;
            this._Text3_19.TabStop = false;
            this._Text3_19.Tag = "ND";
            this._Text3_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_19.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_19.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_12
            // 
            this._Text3_12.AcceptsReturn = true;
            this._Text3_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_12.DataChanged = false;
            this._Text3_12.DataField = "ptotkf.lt2rte";
            this._Text3_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3_12.HasChangeHistory = false;
            this._Text3_12.HasSecurity = false;
            this._Text3_12.HideCaret = false;
            this._Text3_12.IsGridTextBox = false;
            this._Text3_12.KillF7Default = false;
            this._Text3_12.Location = new System.Drawing.Point(174, 65);
            this._Text3_12.MaxLength = 0;
            this._Text3_12.Name = "_Text3_12";
            this._Text3_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3_12.SelectTextOnEnter = true;
            this._Text3_12.Size = new System.Drawing.Size(80, 23);
            this._Text3_12.SuppressMessages = false;
            this._Text3_12.SuppressSelectOnFocus = false;
            this._Text3_12.TabIndex = 29;
            this._Text3_12.Tag = "ND";
            this._Text3_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text3_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text3_12.Enter += new System.EventHandler(this.Text3_Enter);
            this._Text3_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this._Text3_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this._Text3_12.Leave += new System.EventHandler(this.Text3_Leave);
            // 
            // _Text3_5
            // 
            this._Text3_5.AcceptsReturn = true;
            this._Text3_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text3_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3_5.DataChanged = false;
        }
        #endregion
	}
}
