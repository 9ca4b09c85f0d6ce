namespace ZalriRix.MasterBuilder.Forms.Service
{
	partial class Frm11_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponentPart3()
		{
			System.Drawing.StringFormat f = new System.Drawing.StringFormat();
			//
			//_Text1_7
			//
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "srvinv.pchord";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(366, 43);
			this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.MinimumSize = new System.Drawing.Size(140, 23);
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(200, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 50;
			this._Text1_7.Tag = " ";
			this._Text1_7.Text = "Customer Order#";
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//Frame2
			//
			this.Frame2.BackColor = System.Drawing.SystemColors.Control;
			this.Frame2.Controls.Add(this._Text1_30);
			this.Frame2.Controls.Add(this.CycleCmb);
			this.Frame2.Controls.Add(this._Text1_55);
			this.Frame2.Controls.Add(this._Text1_29);
			this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.Location = new System.Drawing.Point(17, 153);
			this.Frame2.Name = "Frame2";
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(597, 92);
			this.Frame2.TabIndex = 58;
			this.Frame2.TabStop = false;
			this.Frame2.Text = "Routes and Contracts";
			//
			//_Text1_30
			//
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "srvinv.conend";
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(163, 53);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(125, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 59;
			this._Text1_30.Tag = "";
			this._Text1_30.Text = "Contract End ";
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//CycleCmb
			//
			this.CycleCmb.BackColor = System.Drawing.SystemColors.Window;
			this.CycleCmb.Cursor = System.Windows.Forms.Cursors.Default;
			this.CycleCmb.DataChanged = false;
			this.CycleCmb.DataField = "srvinv.bilcyc";
			this.CycleCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CycleCmb.DropDownStyleIsDropDown = false;
			this.CycleCmb.ForeColor = System.Drawing.SystemColors.WindowText;
			this.CycleCmb.HasChangeHistory = false;
			this.CycleCmb.HasSecurity = false;
			this.CycleCmb.Location = new System.Drawing.Point(424, 53);
			this.CycleCmb.Name = "CycleCmb";
			this.CycleCmb.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.CycleCmb.Size = new System.Drawing.Size(125, 23);
			this.CycleCmb.TabIndex = 61;
			this.CycleCmb.Tag = "";
			this.CycleCmb.SelectedIndexChanged += new System.EventHandler(this.CycleCmb_SelectedIndexChanged);
			this.CycleCmb.Click += new System.EventHandler(this.CycleCmb_Click);
			this.CycleCmb.Enter += new System.EventHandler(this.CycleCmb_Enter);
			this.CycleCmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CycleCmb_KeyDown);
			this.CycleCmb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CycleCmb_KeyPress);
			//
			//_Text1_55
			//
			this._Text1_55.AcceptsReturn = true;
			this._Text1_55.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_55.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_55.DataChanged = true;
			this._Text1_55.DataField = "srvinv.bildte";
			this._Text1_55.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_55.HasChangeHistory = false;
			this._Text1_55.HasSecurity = false;
			this._Text1_55.HideCaret = false;
			this._Text1_55.IsGridTextBox = false;
			this._Text1_55.KillF7Default = false;
			this._Text1_55.Location = new System.Drawing.Point(424, 26);
			this._Text1_55.MaxLength = 0;
			this._Text1_55.Name = "_Text1_55";
			this._Text1_55.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_55.SelectTextOnEnter = true;
			this._Text1_55.Size = new System.Drawing.Size(125, 23);
			this._Text1_55.SuppressMessages = false;
			this._Text1_55.SuppressSelectOnFocus = false;
			this._Text1_55.TabIndex = 60;
			this._Text1_55.Tag = "";
			this._Text1_55.Text = "Bill Date";
			this._Text1_55.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_55.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_55.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_55.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_55.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_55.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_29
			//
			this._Text1_29.AcceptsReturn = true;
			this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_29.DataChanged = true;
			this._Text1_29.DataField = "srvinv.constd";
			this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_29.HasChangeHistory = false;
			this._Text1_29.HasSecurity = false;
			this._Text1_29.HideCaret = false;
			this._Text1_29.IsGridTextBox = false;
			this._Text1_29.KillF7Default = false;
			this._Text1_29.Location = new System.Drawing.Point(163, 26);
			this._Text1_29.MaxLength = 0;
			this._Text1_29.Name = "_Text1_29";
			this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_29.SelectTextOnEnter = true;
			this._Text1_29.Size = new System.Drawing.Size(125, 23);
			this._Text1_29.SuppressMessages = false;
			this._Text1_29.SuppressSelectOnFocus = false;
			this._Text1_29.TabIndex = 58;
			this._Text1_29.Tag = "";
			this._Text1_29.Text = "Contract Start";
			this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_29.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_29.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_29.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_36
			//
			this._Text1_36.AcceptsReturn = true;
			this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_36.DataChanged = true;
			this._Text1_36.DataField = "srvinv.refnum";
			this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_36.HasChangeHistory = false;
			this._Text1_36.HasSecurity = false;
			this._Text1_36.HideCaret = false;
			this._Text1_36.IsGridTextBox = false;
			this._Text1_36.KillF7Default = false;
			this._Text1_36.Location = new System.Drawing.Point(100, 97);
			this._Text1_36.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_36.MaxLength = 0;
			this._Text1_36.MinimumSize = new System.Drawing.Size(90, 23);
			this._Text1_36.Name = "_Text1_36";
			this._Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_36.SelectTextOnEnter = true;
			this._Text1_36.Size = new System.Drawing.Size(150, 23);
			this._Text1_36.SuppressMessages = false;
			this._Text1_36.SuppressSelectOnFocus = false;
			this._Text1_36.TabIndex = 48;
			this._Text1_36.Tag = " ";
			this._Text1_36.Text = "Reference#";
			this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_36.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_36.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_36.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_74
			//
			this._Text1_74.AcceptsReturn = true;
			this._Text1_74.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_74.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_74.DataChanged = true;
			this._Text1_74.DataField = "srvinv.taxdst";
			this._Text1_74.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_74.HasChangeHistory = false;
			this._Text1_74.HasSecurity = false;
			this._Text1_74.HideCaret = false;
			this._Text1_74.IsGridTextBox = false;
			this._Text1_74.KillF7Default = false;
			this._Text1_74.Location = new System.Drawing.Point(366, 124);
			this._Text1_74.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_74.MaxLength = 0;
			this._Text1_74.MinimumSize = new System.Drawing.Size(140, 23);
			this._Text1_74.Name = "_Text1_74";
			this._Text1_74.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_74.SelectTextOnEnter = true;
			this._Text1_74.Size = new System.Drawing.Size(200, 23);
			this._Text1_74.SuppressMessages = false;
			this._Text1_74.SuppressSelectOnFocus = false;
			this._Text1_74.TabIndex = 53;
			this._Text1_74.Tag = " ";
			this._Text1_74.Text = "Tax District";
			this._Text1_74.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_74.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_74.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_74.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_74.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_74.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_ServInvComb_3
			//
			this._ServInvComb_3.BackColor = System.Drawing.SystemColors.Window;
			this._ServInvComb_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._ServInvComb_3.DataChanged = false;
			this._ServInvComb_3.DataField = "srvinv.invsrc";
			this._ServInvComb_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ServInvComb_3.DropDownStyleIsDropDown = false;
			this._ServInvComb_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._ServInvComb_3.HasChangeHistory = false;
			this._ServInvComb_3.HasSecurity = false;
			this._ServInvComb_3.Location = new System.Drawing.Point(366, 15);
			this._ServInvComb_3.MaximumSize = new System.Drawing.Size(250, 0);
			this._ServInvComb_3.MinimumSize = new System.Drawing.Size(140, 0);
			this._ServInvComb_3.Name = "_ServInvComb_3";
			this._ServInvComb_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._ServInvComb_3.Size = new System.Drawing.Size(200, 23);
			this._ServInvComb_3.TabIndex = 49;
			this._ServInvComb_3.Tag = "";
			this._ServInvComb_3.SelectedIndexChanged += new System.EventHandler(this.ServInvComb_SelectedIndexChanged);
			this._ServInvComb_3.Click += new System.EventHandler(this.ServInvComb_Click);
			this._ServInvComb_3.Enter += new System.EventHandler(this.ServInvComb_Enter);
			this._ServInvComb_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServInvComb_KeyDown);
			this._ServInvComb_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ServInvComb_KeyPress);
			//
			//_Text1_77
			//
			this._Text1_77.AcceptsReturn = true;
			this._Text1_77.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_77.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_77.DataChanged = true;
			this._Text1_77.DataField = "srvinv.exmnum";
			this._Text1_77.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_77.HasChangeHistory = false;
			this._Text1_77.HasSecurity = false;
			this._Text1_77.HideCaret = false;
			this._Text1_77.IsGridTextBox = false;
			this._Text1_77.KillF7Default = false;
			this._Text1_77.Location = new System.Drawing.Point(366, 70);
			this._Text1_77.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_77.MaxLength = 0;
			this._Text1_77.MinimumSize = new System.Drawing.Size(140, 23);
			this._Text1_77.Name = "_Text1_77";
			this._Text1_77.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_77.SelectTextOnEnter = true;
			this._Text1_77.Size = new System.Drawing.Size(200, 23);
			this._Text1_77.SuppressMessages = false;
			this._Text1_77.SuppressSelectOnFocus = false;
			this._Text1_77.TabIndex = 51;
			this._Text1_77.Tag = " ";
			this._Text1_77.Text = "Tax Exempt#";
			this._Text1_77.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_77.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_77.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_77.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_77.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_77.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_12
			//
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_12.DataChanged = true;
			this._Text1_12.DataField = "srvinv.dscdte";
			this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HasSecurity = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point(100, 70);
			this._Text1_12.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_12.MaxLength = 0;
			this._Text1_12.MinimumSize = new System.Drawing.Size(90, 23);
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size(150, 23);
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 47;
			this._Text1_12.Tag = " ";
			this._Text1_12.Text = "Dsc Date";
			this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_12.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_11
			//
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "srvinv.duedte";
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(100, 43);
			this._Text1_11.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.MinimumSize = new System.Drawing.Size(90, 23);
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(150, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 46;
			this._Text1_11.Tag = " ";
			this._Text1_11.Text = "Due Date";
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_76
			//
			this._Text1_76.AcceptsReturn = true;
			this._Text1_76.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_76.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_76.DataChanged = true;
			this._Text1_76.DataField = "srvinv.invdte";
			this._Text1_76.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_76.HasChangeHistory = false;
			this._Text1_76.HasSecurity = false;
			this._Text1_76.HideCaret = false;
			this._Text1_76.IsGridTextBox = false;
			this._Text1_76.KillF7Default = false;
			this._Text1_76.Location = new System.Drawing.Point(100, 16);
			this._Text1_76.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_76.MaxLength = 0;
			this._Text1_76.MinimumSize = new System.Drawing.Size(90, 23);
			this._Text1_76.Name = "_Text1_76";
			this._Text1_76.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_76.SelectTextOnEnter = true;
			this._Text1_76.Size = new System.Drawing.Size(150, 23);
			this._Text1_76.SuppressMessages = false;
			this._Text1_76.SuppressSelectOnFocus = false;
			this._Text1_76.TabIndex = 45;
			this._Text1_76.Tag = " ";
			this._Text1_76.Text = "Invoice Date";
			this._Text1_76.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_76.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_76.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_76.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_76.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_76.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_37
			//
			this._Text1_37.AcceptsReturn = true;
			this._Text1_37.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_37.DataChanged = true;
			this._Text1_37.DataField = "srvinv.expdte";
			this._Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_37.HasChangeHistory = false;
			this._Text1_37.HasSecurity = false;
			this._Text1_37.HideCaret = false;
			this._Text1_37.IsGridTextBox = false;
			this._Text1_37.KillF7Default = false;
			this._Text1_37.Location = new System.Drawing.Point(694, 97);
			this._Text1_37.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_37.MaxLength = 0;
			this._Text1_37.MinimumSize = new System.Drawing.Size(140, 23);
			this._Text1_37.Name = "_Text1_37";
			this._Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_37.SelectTextOnEnter = true;
			this._Text1_37.Size = new System.Drawing.Size(200, 23);
			this._Text1_37.SuppressMessages = false;
			this._Text1_37.SuppressSelectOnFocus = false;
			this._Text1_37.TabIndex = 57;
			this._Text1_37.Tag = " ";
			this._Text1_37.Text = "Expiration";
			this._Text1_37.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_37.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_37.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_37.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_16
			//
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "srvinv.crdnme";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(694, 70);
			this._Text1_16.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.MinimumSize = new System.Drawing.Size(140, 23);
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(200, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 56;
			this._Text1_16.Tag = " ";
			this._Text1_16.Text = "Card Holder";
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_38
			//
			this._Text1_38.AcceptsReturn = true;
			this._Text1_38.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_38.DataChanged = true;
			this._Text1_38.DataField = "srvinv.crdnum";
			this._Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_38.HasChangeHistory = false;
			this._Text1_38.HasSecurity = false;
			this._Text1_38.HideCaret = false;
			this._Text1_38.IsGridTextBox = false;
			this._Text1_38.KillF7Default = false;
			this._Text1_38.Location = new System.Drawing.Point(694, 43);
			this._Text1_38.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_38.MaxLength = 0;
			this._Text1_38.MinimumSize = new System.Drawing.Size(140, 23);
			this._Text1_38.Name = "_Text1_38";
			this._Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_38.SelectTextOnEnter = true;
			this._Text1_38.Size = new System.Drawing.Size(200, 23);
			this._Text1_38.SuppressMessages = false;
			this._Text1_38.SuppressSelectOnFocus = false;
			this._Text1_38.TabIndex = 55;
			this._Text1_38.Tag = " ";
			this._Text1_38.Text = "Card#";
			this._Text1_38.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_38.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_38.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_38.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_ServInvComb_5
			//
			this._ServInvComb_5.BackColor = System.Drawing.SystemColors.Window;
			this._ServInvComb_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._ServInvComb_5.DataChanged = false;
			this._ServInvComb_5.DataField = "srvinv.pmttyp";
			this._ServInvComb_5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ServInvComb_5.DropDownStyleIsDropDown = false;
			this._ServInvComb_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._ServInvComb_5.HasChangeHistory = false;
			this._ServInvComb_5.HasSecurity = false;
			this._ServInvComb_5.Location = new System.Drawing.Point(694, 15);
			this._ServInvComb_5.MaximumSize = new System.Drawing.Size(250, 0);
			this._ServInvComb_5.MinimumSize = new System.Drawing.Size(140, 0);
			this._ServInvComb_5.Name = "_ServInvComb_5";
			this._ServInvComb_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._ServInvComb_5.Size = new System.Drawing.Size(200, 23);
			this._ServInvComb_5.TabIndex = 54;
			this._ServInvComb_5.Tag = "";
			this._ServInvComb_5.SelectedIndexChanged += new System.EventHandler(this.ServInvComb_SelectedIndexChanged);
			this._ServInvComb_5.Click += new System.EventHandler(this.ServInvComb_Click);
			this._ServInvComb_5.Enter += new System.EventHandler(this.ServInvComb_Enter);
			this._ServInvComb_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServInvComb_KeyDown);
			this._ServInvComb_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ServInvComb_KeyPress);
			//
			//_Text1_14
			//
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "srvinv.slspsn";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(366, 97);
			this._Text1_14.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.MinimumSize = new System.Drawing.Size(140, 23);
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(200, 23);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 52;
			this._Text1_14.Tag = " ";
			this._Text1_14.Text = "SalesPerson";
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//tabPage3
			//
			this.tabPage3.Controls.Add(this.panel2);
			this.tabPage3.Location = new System.Drawing.Point(4, 26);
			this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(924, 342);
			this.tabPage3.TabIndex = 4;
			this.tabPage3.Text = "Invoice Details";
			this.tabPage3.UseVisualStyleBackColor = true;
			//
			//panel2
			//
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.pnlMarkupsOverides);
			this.panel2.Controls.Add(this.Text3);
			this.panel2.Controls.Add(this._Btn_Gtx_2);
			this.panel2.Controls.Add(this.Grid2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(924, 342);
			this.panel2.TabIndex = 70;
			//
			//pnlMarkupsOverides
			//
			this.pnlMarkupsOverides.Controls.Add(this._Text1_86);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_92);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_87);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_82);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_81);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_89);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_4);
			this.pnlMarkupsOverides.Controls.Add(this.chkOverride_NonTax);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_2);
			this.pnlMarkupsOverides.Controls.Add(this.img_LockIcon);
			this.pnlMarkupsOverides.Controls.Add(this.chkOverride_Taxable);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_84);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_80);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_33);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_29);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_90);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_26);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_83);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_88);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_6);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_14);
			this.pnlMarkupsOverides.Controls.Add(this._Text1_85);
			this.pnlMarkupsOverides.Controls.Add(this._Label1_11);
			this.pnlMarkupsOverides.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlMarkupsOverides.Location = new System.Drawing.Point(0, 262);
			this.pnlMarkupsOverides.Name = "pnlMarkupsOverides";
			this.pnlMarkupsOverides.Size = new System.Drawing.Size(924, 80);
			this.pnlMarkupsOverides.TabIndex = 176;
			//
			//_Text1_86
			//
			this._Text1_86.AcceptsReturn = true;
			this._Text1_86.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_86.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_86.DataChanged = true;
			this._Text1_86.DataField = "srvinv.taxovr";
			this._Text1_86.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_86.HasChangeHistory = false;
			this._Text1_86.HasSecurity = false;
			this._Text1_86.HideCaret = false;
			this._Text1_86.IsGridTextBox = false;
			this._Text1_86.KillF7Default = false;
			this._Text1_86.Location = new System.Drawing.Point(770, 22);
			this._Text1_86.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_86.MaxLength = 0;
			this._Text1_86.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_86.Name = "_Text1_86";
			this._Text1_86.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_86.SelectTextOnEnter = true;
			this._Text1_86.Size = new System.Drawing.Size(120, 23);
			this._Text1_86.SuppressMessages = false;
			this._Text1_86.SuppressSelectOnFocus = false;
			this._Text1_86.TabIndex = 76;
			this._Text1_86.TabStop = false;
			this._Text1_86.Tag = "ND";
			this._Text1_86.Text = "Tax Manual Ttl";
			this._Text1_86.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_86.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_86.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_86.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_86.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_86.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_86.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_92
			//
			this._Text1_92.AcceptsReturn = true;
			this._Text1_92.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_92.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_92.DataChanged = true;
			this._Text1_92.DataField = "srvinv.taxext";
			this._Text1_92.Enabled = false;
			this._Text1_92.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_92.HasChangeHistory = false;
			this._Text1_92.HasSecurity = false;
			this._Text1_92.HideCaret = false;
			this._Text1_92.IsGridTextBox = false;
			this._Text1_92.KillF7Default = false;
			this._Text1_92.Location = new System.Drawing.Point(626, 22);
			this._Text1_92.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_92.MaxLength = 0;
			this._Text1_92.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_92.Name = "_Text1_92";
			this._Text1_92.ReadOnly = true;
			this._Text1_92.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_92.SelectTextOnEnter = true;
			this._Text1_92.Size = new System.Drawing.Size(120, 23);
			this._Text1_92.SuppressMessages = false;
			this._Text1_92.SuppressSelectOnFocus = false;
			this._Text1_92.TabIndex = 75;
			this._Text1_92.TabStop = false;
			this._Text1_92.Tag = "ND";
			this._Text1_92.Text = "Tax Markup";
			this._Text1_92.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_92.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_92.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_92.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_92.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_92.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_92.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_87
			//
			this._Text1_87.AcceptsReturn = true;
			this._Text1_87.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_87.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_87.DataChanged = true;
			this._Text1_87.DataField = "srvinv.txmktl";
			this._Text1_87.Enabled = false;
			this._Text1_87.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_87.HasChangeHistory = false;
			this._Text1_87.HasSecurity = false;
			this._Text1_87.HideCaret = false;
			this._Text1_87.IsGridTextBox = false;
			this._Text1_87.KillF7Default = false;
			this._Text1_87.Location = new System.Drawing.Point(482, 22);
			this._Text1_87.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_87.MaxLength = 0;
			this._Text1_87.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_87.Name = "_Text1_87";
			this._Text1_87.ReadOnly = true;
			this._Text1_87.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_87.SelectTextOnEnter = true;
			this._Text1_87.Size = new System.Drawing.Size(120, 23);
			this._Text1_87.SuppressMessages = false;
			this._Text1_87.SuppressSelectOnFocus = false;
			this._Text1_87.TabIndex = 74;
			this._Text1_87.TabStop = false;
			this._Text1_87.Tag = "ND";
			this._Text1_87.Text = "Tax Markup";
			this._Text1_87.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_87.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_87.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_87.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_87.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_87.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_87.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_82
			//
			this._Text1_82.AcceptsReturn = true;
			this._Text1_82.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_82.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_82.DataChanged = true;
			this._Text1_82.DataField = "srvinv.txadmk";
			this._Text1_82.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_82.HasChangeHistory = false;
			this._Text1_82.HasSecurity = false;
			this._Text1_82.HideCaret = false;
			this._Text1_82.IsGridTextBox = false;
			this._Text1_82.KillF7Default = false;
			this._Text1_82.Location = new System.Drawing.Point(358, 22);
			this._Text1_82.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_82.MaxLength = 0;
			this._Text1_82.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_82.Name = "_Text1_82";
			this._Text1_82.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_82.SelectTextOnEnter = true;
			this._Text1_82.Size = new System.Drawing.Size(120, 23);
			this._Text1_82.SuppressMessages = false;
			this._Text1_82.SuppressSelectOnFocus = false;
			this._Text1_82.TabIndex = 73;
			this._Text1_82.Tag = "ND";
			this._Text1_82.Text = "Tax Markup$";
			this._Text1_82.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_82.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_82.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_82.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_82.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_82.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_82.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_81
			//
			this._Text1_81.AcceptsReturn = true;
			this._Text1_81.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_81.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_81.DataChanged = true;
			this._Text1_81.DataField = "srvinv.taxmrt";
			this._Text1_81.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_81.HasChangeHistory = false;
			this._Text1_81.HasSecurity = false;
			this._Text1_81.HideCaret = false;
			this._Text1_81.IsGridTextBox = false;
			this._Text1_81.KillF7Default = false;
			this._Text1_81.Location = new System.Drawing.Point(234, 22);
			this._Text1_81.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_81.MaxLength = 0;
			this._Text1_81.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_81.Name = "_Text1_81";
			this._Text1_81.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_81.SelectTextOnEnter = true;
			this._Text1_81.Size = new System.Drawing.Size(120, 23);
			this._Text1_81.SuppressMessages = false;
			this._Text1_81.SuppressSelectOnFocus = false;
			this._Text1_81.TabIndex = 72;
			this._Text1_81.Tag = "ND";
			this._Text1_81.Text = "Tax MRte";
			this._Text1_81.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_81.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_81.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_81.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_81.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_81.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_81.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_89
			//
			this._Text1_89.AcceptsReturn = true;
			this._Text1_89.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_89.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_89.DataChanged = true;
			this._Text1_89.DataField = "srvinv.ntxovr";
			this._Text1_89.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_89.HasChangeHistory = false;
			this._Text1_89.HasSecurity = false;
			this._Text1_89.HideCaret = false;
			this._Text1_89.IsGridTextBox = false;
			this._Text1_89.KillF7Default = false;
			this._Text1_89.Location = new System.Drawing.Point(770, 49);
			this._Text1_89.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_89.MaxLength = 0;
			this._Text1_89.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_89.Name = "_Text1_89";
			this._Text1_89.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_89.SelectTextOnEnter = true;
			this._Text1_89.Size = new System.Drawing.Size(120, 23);
			this._Text1_89.SuppressMessages = false;
			this._Text1_89.SuppressSelectOnFocus = false;
			this._Text1_89.TabIndex = 86;
			this._Text1_89.TabStop = false;
			this._Text1_89.Tag = "ND";
			this._Text1_89.Text = "NTx Manual Ttl";
			this._Text1_89.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_89.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_89.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_89.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_89.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_89.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_89.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Label1_4
			//
			this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_4.Location = new System.Drawing.Point(3, 52);
			this._Label1_4.Name = "_Label1_4";
			this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_4.Size = new System.Drawing.Size(85, 15);
			this._Label1_4.TabIndex = 167;
			this._Label1_4.Text = "Non-Taxable";
			this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//chkOverride_NonTax
			//
			this.chkOverride_NonTax.BackColor = System.Drawing.SystemColors.Control;
			this.chkOverride_NonTax.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkOverride_NonTax.DataChanged = false;
			this.chkOverride_NonTax.DataField = "srvinv.ntxlck";
			this.chkOverride_NonTax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkOverride_NonTax.HasChangeHistory = false;
			this.chkOverride_NonTax.HasSecurity = false;
			this.chkOverride_NonTax.Location = new System.Drawing.Point(895, 52);
			this.chkOverride_NonTax.Name = "chkOverride_NonTax";
			this.chkOverride_NonTax.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkOverride_NonTax.Size = new System.Drawing.Size(15, 17);
			this.chkOverride_NonTax.TabIndex = 87;
			this.chkOverride_NonTax.TabStop = false;
			this.chkOverride_NonTax.Tag = "ND";
			this.chkOverride_NonTax.UseVisualStyleBackColor = false;
			this.chkOverride_NonTax.CheckStateChanged += new System.EventHandler(this.chkOverride_NonTax_CheckStateChanged);
			this.chkOverride_NonTax.Click += new System.EventHandler(this.chkOverride_NonTax_Click);
			this.chkOverride_NonTax.Enter += new System.EventHandler(this.chkOverride_NonTax_Enter);
			this.chkOverride_NonTax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkOverride_NonTax_KeyDown);
			this.chkOverride_NonTax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkOverride_NonTax_KeyPress);
			//
			//_Label1_2
			//
			this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_2.Location = new System.Drawing.Point(3, 25);
			this._Label1_2.Name = "_Label1_2";
			this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_2.Size = new System.Drawing.Size(85, 15);
			this._Label1_2.TabIndex = 166;
			this._Label1_2.Text = "Taxable";
			this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//img_LockIcon
			//
			this.img_LockIcon.CurrentX = 0;
			this.img_LockIcon.CurrentY = 0;
			this.img_LockIcon.Cursor = System.Windows.Forms.Cursors.Default;
			this.img_LockIcon.DataField = "";
			this.img_LockIcon.DragIcon = null;
			this.img_LockIcon.DrawMode = 0;
			this.img_LockIcon.DrawStyle = 0;
			this.img_LockIcon.DrawWidth = 1;
			this.img_LockIcon.FillColor = System.Drawing.Color.Empty;
			this.img_LockIcon.FillStyle = 0;
			this.img_LockIcon.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lock;
			this.img_LockIcon.Location = new System.Drawing.Point(894, 3);
			this.img_LockIcon.MouseIcon = null;
			this.img_LockIcon.Name = "img_LockIcon";
			this.img_LockIcon.Redraw = true;
			this.img_LockIcon.Size = new System.Drawing.Size(16, 16);
			this.img_LockIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.img_LockIcon.TabIndex = 175;
			this.img_LockIcon.TabStop = false;
			f.Alignment = System.Drawing.StringAlignment.Near;
			f.FormatFlags = (System.Drawing.StringFormatFlags)(System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip);
			f.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			f.LineAlignment = System.Drawing.StringAlignment.Near;
			f.Trimming = System.Drawing.StringTrimming.None;
			this.img_LockIcon.TextWidthStringFormat = f;
			//
			//chkOverride_Taxable
			//
			this.chkOverride_Taxable.BackColor = System.Drawing.SystemColors.Control;
			this.chkOverride_Taxable.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkOverride_Taxable.DataChanged = false;
			this.chkOverride_Taxable.DataField = "srvinv.taxlck";
			this.chkOverride_Taxable.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkOverride_Taxable.HasChangeHistory = false;
			this.chkOverride_Taxable.HasSecurity = false;
			this.chkOverride_Taxable.Location = new System.Drawing.Point(895, 25);
			this.chkOverride_Taxable.Name = "chkOverride_Taxable";
			this.chkOverride_Taxable.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkOverride_Taxable.Size = new System.Drawing.Size(15, 17);
			this.chkOverride_Taxable.TabIndex = 77;
			this.chkOverride_Taxable.TabStop = false;
			this.chkOverride_Taxable.Tag = "ND";
			this.chkOverride_Taxable.UseVisualStyleBackColor = false;
			this.chkOverride_Taxable.CheckStateChanged += new System.EventHandler(this.chkOverride_Taxable_CheckStateChanged);
			this.chkOverride_Taxable.Click += new System.EventHandler(this.chkOverride_Taxable_Click);
			this.chkOverride_Taxable.Enter += new System.EventHandler(this.chkOverride_Taxable_Enter);
			this.chkOverride_Taxable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkOverride_Taxable_KeyDown);
			this.chkOverride_Taxable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkOverride_Taxable_KeyPress);
			//
			//_Text1_84
			//
			this._Text1_84.AcceptsReturn = true;
			this._Text1_84.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_84.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_84.DataChanged = true;
			this._Text1_84.DataField = "srvinv.ntxlin";
			this._Text1_84.Enabled = false;
			this._Text1_84.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_84.HasChangeHistory = false;
			this._Text1_84.HasSecurity = false;
			this._Text1_84.HideCaret = false;
			this._Text1_84.IsGridTextBox = false;
			this._Text1_84.KillF7Default = false;
			this._Text1_84.Location = new System.Drawing.Point(90, 49);
			this._Text1_84.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_84.MaxLength = 0;
			this._Text1_84.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_84.Name = "_Text1_84";
			this._Text1_84.ReadOnly = true;
			this._Text1_84.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_84.SelectTextOnEnter = true;
			this._Text1_84.Size = new System.Drawing.Size(120, 23);
			this._Text1_84.SuppressMessages = false;
			this._Text1_84.SuppressSelectOnFocus = false;
			this._Text1_84.TabIndex = 81;
			this._Text1_84.TabStop = false;
			this._Text1_84.Tag = "ND";
			this._Text1_84.Text = "NTax Grid Total";
			this._Text1_84.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_84.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_84.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_84.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_84.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_84.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_84.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_80
			//
			this._Text1_80.AcceptsReturn = true;
			this._Text1_80.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_80.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_80.DataChanged = true;
			this._Text1_80.DataField = "srvinv.taxlin";
			this._Text1_80.Enabled = false;
			this._Text1_80.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_80.HasChangeHistory = false;
			this._Text1_80.HasSecurity = false;
			this._Text1_80.HideCaret = false;
			this._Text1_80.IsGridTextBox = false;
			this._Text1_80.KillF7Default = false;
			this._Text1_80.Location = new System.Drawing.Point(90, 22);
			this._Text1_80.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_80.MaxLength = 0;
			this._Text1_80.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_80.Name = "_Text1_80";
			this._Text1_80.ReadOnly = true;
			this._Text1_80.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_80.SelectTextOnEnter = true;
			this._Text1_80.Size = new System.Drawing.Size(120, 23);
			this._Text1_80.SuppressMessages = false;
			this._Text1_80.SuppressSelectOnFocus = false;
			this._Text1_80.TabIndex = 71;
			this._Text1_80.TabStop = false;
			this._Text1_80.Tag = "ND";
			this._Text1_80.Text = "Tax Grid Total";
			this._Text1_80.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_80.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_80.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_80.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_80.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_80.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_80.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Label1_33
			//
			this._Label1_33.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_33.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_33.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_33.Location = new System.Drawing.Point(794, 4);
			this._Label1_33.Name = "_Label1_33";
			this._Label1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_33.Size = new System.Drawing.Size(100, 15);
			this._Label1_33.TabIndex = 157;
			this._Label1_33.Text = "Billing Amount";
			this._Label1_33.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Label1_29
			//
			this._Label1_29.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_29.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_29.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_29.Location = new System.Drawing.Point(114, 4);
			this._Label1_29.Name = "_Label1_29";
			this._Label1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_29.Size = new System.Drawing.Size(100, 15);
			this._Label1_29.TabIndex = 170;
			this._Label1_29.Text = "Grid Total";
			this._Label1_29.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Text1_90
			//
			this._Text1_90.AcceptsReturn = true;
			this._Text1_90.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_90.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_90.DataChanged = true;
			this._Text1_90.DataField = "srvinv.ntxext";
			this._Text1_90.Enabled = false;
			this._Text1_90.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_90.HasChangeHistory = false;
			this._Text1_90.HasSecurity = false;
			this._Text1_90.HideCaret = false;
			this._Text1_90.IsGridTextBox = false;
			this._Text1_90.KillF7Default = false;
			this._Text1_90.Location = new System.Drawing.Point(626, 49);
			this._Text1_90.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_90.MaxLength = 0;
			this._Text1_90.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_90.Name = "_Text1_90";
			this._Text1_90.ReadOnly = true;
			this._Text1_90.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_90.SelectTextOnEnter = true;
			this._Text1_90.Size = new System.Drawing.Size(120, 23);
			this._Text1_90.SuppressMessages = false;
			this._Text1_90.SuppressSelectOnFocus = false;
			this._Text1_90.TabIndex = 85;
			this._Text1_90.TabStop = false;
			this._Text1_90.Tag = "ND";
			this._Text1_90.Text = "Calc. Total";
			this._Text1_90.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_90.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_90.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_90.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_90.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_90.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_90.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Label1_26
			//
			this._Label1_26.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_26.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_26.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_26.Location = new System.Drawing.Point(650, 4);
			this._Label1_26.Name = "_Label1_26";
			this._Label1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_26.Size = new System.Drawing.Size(100, 15);
			this._Label1_26.TabIndex = 158;
			this._Label1_26.Text = "Extended Total";
			this._Label1_26.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Text1_83
			//
			this._Text1_83.AcceptsReturn = true;
			this._Text1_83.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_83.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_83.DataChanged = true;
			this._Text1_83.DataField = "srvinv.ntxmrt";
			this._Text1_83.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_83.HasChangeHistory = false;
			this._Text1_83.HasSecurity = false;
			this._Text1_83.HideCaret = false;
			this._Text1_83.IsGridTextBox = false;
			this._Text1_83.KillF7Default = false;
			this._Text1_83.Location = new System.Drawing.Point(234, 49);
			this._Text1_83.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_83.MaxLength = 0;
			this._Text1_83.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_83.Name = "_Text1_83";
			this._Text1_83.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_83.SelectTextOnEnter = true;
			this._Text1_83.Size = new System.Drawing.Size(120, 23);
			this._Text1_83.SuppressMessages = false;
			this._Text1_83.SuppressSelectOnFocus = false;
			this._Text1_83.TabIndex = 82;
			this._Text1_83.Tag = "ND";
			this._Text1_83.Text = "NTax MRte";
			this._Text1_83.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_83.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_83.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_83.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_83.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_83.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_83.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//_Text1_88
			//
			this._Text1_88.AcceptsReturn = true;
			this._Text1_88.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_88.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_88.DataChanged = true;
			this._Text1_88.DataField = "srvinv.ntmktl";
			this._Text1_88.Enabled = false;
			this._Text1_88.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_88.HasChangeHistory = false;
			this._Text1_88.HasSecurity = false;
			this._Text1_88.HideCaret = false;
			this._Text1_88.IsGridTextBox = false;
			this._Text1_88.KillF7Default = false;
			this._Text1_88.Location = new System.Drawing.Point(482, 49);
			this._Text1_88.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_88.MaxLength = 0;
			this._Text1_88.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_88.Name = "_Text1_88";
			this._Text1_88.ReadOnly = true;
			this._Text1_88.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_88.SelectTextOnEnter = true;
			this._Text1_88.Size = new System.Drawing.Size(120, 23);
			this._Text1_88.SuppressMessages = false;
			this._Text1_88.SuppressSelectOnFocus = false;
			this._Text1_88.TabIndex = 84;
			this._Text1_88.TabStop = false;
			this._Text1_88.Tag = "ND";
			this._Text1_88.Text = "NTax Markup";
			this._Text1_88.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_88.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_88.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_88.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_88.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_88.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_88.Leave += new System.EventHandler(this.Text1_Leave);
		}
	} // End Class Frm11_2
} // End namespace
