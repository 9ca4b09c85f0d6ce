/*
 * Sets positions, bound data fields and shared event handlers for address fields, the Dispatch tab
 * and the Billing tab.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // member hides inherited member; missing new keyword
namespace ZalriRix.MasterBuilder.Forms.Service
{
	partial class Frm11_2
	{
		/// <summary>
		/// The debugger steps over this method.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponentPart2()
		{
			System.Drawing.StringFormat _Text1_6_DrawStringFormat = new System.Drawing.StringFormat();
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_6.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_56
			// 
			this._Text1_56.AcceptsReturn = true;
			this._Text1_56.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_56.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_56.DataChanged = true;
			this._Text1_56.DataField = "srvinv.state_";
			this._Text1_56.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_56.HasChangeHistory = false;
			this._Text1_56.HasSecurity = false;
			this._Text1_56.HideCaret = false;
			this._Text1_56.IsGridTextBox = false;
			this._Text1_56.KillF7Default = false;
			this._Text1_56.Location = new System.Drawing.Point(100, 134);
			this._Text1_56.MaxLength = 0;
			this._Text1_56.Name = "_Text1_56";
			this._Text1_56.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_56.SelectTextOnEnter = true;
			this._Text1_56.Size = new System.Drawing.Size(40, 23);
			this._Text1_56.SuppressMessages = false;
			this._Text1_56.SuppressSelectOnFocus = false;
			this._Text1_56.TabIndex = 14;
			this._Text1_56.Tag = " ";
			this._Text1_56.Text = "Ste";
			this._Text1_56.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_56.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_56.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_56.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_56.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_56.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_58
			// 
			this._Text1_58.AcceptsReturn = true;
			this._Text1_58.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_58.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_58.DataChanged = true;
			this._Text1_58.DataField = "srvinv.zipcde";
			this._Text1_58.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_58.HasChangeHistory = false;
			this._Text1_58.HasSecurity = false;
			this._Text1_58.HideCaret = false;
			this._Text1_58.IsGridTextBox = false;
			this._Text1_58.KillF7Default = false;
			this._Text1_58.Location = new System.Drawing.Point(210, 134);
			this._Text1_58.MaximumSize = new System.Drawing.Size(140, 23);
			this._Text1_58.MaxLength = 0;
			this._Text1_58.MinimumSize = new System.Drawing.Size(40, 23);
			this._Text1_58.Name = "_Text1_58";
			this._Text1_58.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_58.SelectTextOnEnter = true;
			this._Text1_58.Size = new System.Drawing.Size(140, 23);
			this._Text1_58.SuppressMessages = false;
			this._Text1_58.SuppressSelectOnFocus = false;
			this._Text1_58.TabIndex = 15;
			this._Text1_58.Tag = " ";
			this._Text1_58.Text = "Zip Code";
			this._Text1_58.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_58.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_58.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_58.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_58.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_58.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_48
			// 
			this._Text1_48.AcceptsReturn = true;
			this._Text1_48.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_48.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_48.DataChanged = true;
			this._Text1_48.DataField = "srvinv.ctynme";
			this._Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_48.HasChangeHistory = false;
			this._Text1_48.HasSecurity = false;
			this._Text1_48.HideCaret = false;
			this._Text1_48.IsGridTextBox = false;
			this._Text1_48.KillF7Default = false;
			this._Text1_48.Location = new System.Drawing.Point(100, 107);
			this._Text1_48.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_48.MaxLength = 0;
			this._Text1_48.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_48.Name = "_Text1_48";
			this._Text1_48.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_48.SelectTextOnEnter = true;
			this._Text1_48.Size = new System.Drawing.Size(250, 23);
			this._Text1_48.SuppressMessages = false;
			this._Text1_48.SuppressSelectOnFocus = false;
			this._Text1_48.TabIndex = 13;
			this._Text1_48.Tag = " ";
			this._Text1_48.Text = "City";
			this._Text1_48.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_48.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_48.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_48.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_48.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_48.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_34
			// 
			this._Text1_34.AcceptsReturn = true;
			this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_34.DataChanged = true;
			this._Text1_34.DataField = "srvinv.addrs2";
			this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_34.HasChangeHistory = false;
			this._Text1_34.HasSecurity = false;
			this._Text1_34.HideCaret = false;
			this._Text1_34.IsGridTextBox = false;
			this._Text1_34.KillF7Default = false;
			this._Text1_34.Location = new System.Drawing.Point(100, 80);
			this._Text1_34.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_34.MaxLength = 0;
			this._Text1_34.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_34.Name = "_Text1_34";
			this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_34.SelectTextOnEnter = true;
			this._Text1_34.Size = new System.Drawing.Size(250, 23);
			this._Text1_34.SuppressMessages = false;
			this._Text1_34.SuppressSelectOnFocus = false;
			this._Text1_34.TabIndex = 12;
			this._Text1_34.Tag = " ";
			this._Text1_34.Text = "Address2";
			this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_34.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_34.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_34.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = true;
			this._Text1_8.DataField = "srvinv.addrs1";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(100, 53);
			this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(250, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 11;
			this._Text1_8.Tag = " ";
			this._Text1_8.Text = "Address";
			this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_8.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_8.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_8.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "srvinv.locnum";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(100, 16);
			this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(250, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 10;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "Location";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_5.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_18.DataChanged = true;
			this._Text1_18.DataField = "srvinv.usrdf2";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(508, 198);
			this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(250, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 23;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "User Defined #2";
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_18.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_18.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_17.DataChanged = true;
			this._Text1_17.DataField = "srvinv.usrdf1";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(508, 171);
			this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(250, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 22;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "User Defined #1";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_17.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_40
			// 
			this._Text1_40.AcceptsReturn = true;
			this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_40.DataChanged = true;
			this._Text1_40.DataField = "srvinv.phnnum";
			this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_40.HasChangeHistory = false;
			this._Text1_40.HasSecurity = false;
			this._Text1_40.HideCaret = false;
			this._Text1_40.IsGridTextBox = false;
			this._Text1_40.KillF7Default = false;
			this._Text1_40.Location = new System.Drawing.Point(100, 198);
			this._Text1_40.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_40.MaxLength = 0;
			this._Text1_40.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_40.Name = "_Text1_40";
			this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_40.SelectTextOnEnter = true;
			this._Text1_40.Size = new System.Drawing.Size(250, 23);
			this._Text1_40.SuppressMessages = false;
			this._Text1_40.SuppressSelectOnFocus = false;
			this._Text1_40.TabIndex = 17;
			this._Text1_40.Tag = " ";
			this._Text1_40.Text = "Phone";
			this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_40.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_40.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_40.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_9
			// 
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_9.DataChanged = true;
			this._Text1_9.DataField = "srvinv.maploc";
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HasSecurity = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(508, 80);
			this._Text1_9.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(250, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 20;
			this._Text1_9.Tag = " ";
			this._Text1_9.Text = "Map";
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_9.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "srvinv.crsstr";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(508, 53);
			this._Text1_10.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(250, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 19;
			this._Text1_10.Tag = " ";
			this._Text1_10.Text = "Cross Street";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_10.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_75
			// 
			this._Text1_75.AcceptsReturn = true;
			this._Text1_75.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_75.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_75.DataChanged = true;
			this._Text1_75.DataField = "srvinv.srvgeo";
			this._Text1_75.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_75.HasChangeHistory = false;
			this._Text1_75.HasSecurity = false;
			this._Text1_75.HideCaret = false;
			this._Text1_75.IsGridTextBox = false;
			this._Text1_75.KillF7Default = false;
			this._Text1_75.Location = new System.Drawing.Point(508, 16);
			this._Text1_75.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_75.MaxLength = 0;
			this._Text1_75.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_75.Name = "_Text1_75";
			this._Text1_75.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_75.SelectTextOnEnter = true;
			this._Text1_75.Size = new System.Drawing.Size(250, 23);
			this._Text1_75.SuppressMessages = false;
			this._Text1_75.SuppressSelectOnFocus = false;
			this._Text1_75.TabIndex = 18;
			this._Text1_75.Tag = " ";
			this._Text1_75.Text = "Service Geo Region";
			this._Text1_75.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_75.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_75.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_75.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_75.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_75.Leave += new System.EventHandler(Text1_Leave);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.panel1);
			this.tabPage1.Location = new System.Drawing.Point(4, 26);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(924, 342);
			this.tabPage1.TabIndex = 3;
			this.tabPage1.Text = "Dispatch";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.btnPriority);
			this.panel1.Controls.Add(this._Label1_3);
			this.panel1.Controls.Add(this._Label1_12);
			this.panel1.Controls.Add(this._Label1_1);
			this.panel1.Controls.Add(this.Text2);
			this.panel1.Controls.Add(this._Label1_0);
			this.panel1.Controls.Add(this._Btn_Gtx_1);
			this.panel1.Controls.Add(this._Text1_13);
			this.panel1.Controls.Add(this._Text1_23);
			this.panel1.Controls.Add(this._Label1_13);
			this.panel1.Controls.Add(this._Text1_22);
			this.panel1.Controls.Add(this._Text1_21);
			this.panel1.Controls.Add(this._Label1_10);
			this.panel1.Controls.Add(this._Text1_20);
			this.panel1.Controls.Add(this._Text1_15);
			this.panel1.Controls.Add(this.Grid1);
			this.panel1.Controls.Add(this._Text1_19);
			this.panel1.Controls.Add(this._Label1_5);
			this.panel1.Controls.Add(this._Text1_24);
			this.panel1.Controls.Add(this.cmbPriority);
			this.panel1.Controls.Add(this._Text1_25);
			this.panel1.Controls.Add(this._Text1_26);
			this.panel1.Controls.Add(this._Text1_27);
			this.panel1.Controls.Add(this._Text1_31);
			this.panel1.Controls.Add(this._Text1_32);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(924, 342);
			this.panel1.TabIndex = 26;
			// 
			// _Label1_3
			// 
			this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_3.Location = new System.Drawing.Point(17, 74);
			this._Label1_3.Name = "_Label1_3";
			this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_3.Size = new System.Drawing.Size(93, 15);
			this._Label1_3.TabIndex = 132;
			this._Label1_3.Text = "* Scheduled";
			this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_12
			// 
			this._Label1_12.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_12.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_12.Location = new System.Drawing.Point(273, 19);
			this._Label1_12.Name = "_Label1_12";
			this._Label1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_12.Size = new System.Drawing.Size(92, 15);
			this._Label1_12.TabIndex = 133;
			this._Label1_12.Text = "Started";
			this._Label1_12.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_1
			// 
			this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_1.Location = new System.Drawing.Point(14, 47);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new System.Drawing.Size(96, 15);
			this._Label1_1.TabIndex = 127;
			this._Label1_1.Text = "Dispatched";
			this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Text2
			// 
			this.Text2.AcceptsReturn = true;
			this.Text2.BackColor = System.Drawing.SystemColors.Window;
			this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text2.DataChanged = true;
			this.Text2.DataField = "";
			this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HasSecurity = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = false;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(108, 205);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(216, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 152;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.Visible = false;
			this.Text2.TextChanged += new System.EventHandler(Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(Text2_Leave);
			this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(Text2_MouseDown);
			// 
			// _Label1_0
			// 
			this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_0.Location = new System.Drawing.Point(14, 20);
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new System.Drawing.Size(96, 15);
			this._Label1_0.TabIndex = 126;
			this._Label1_0.Text = "Call";
			this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "srvinv.schtim";
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(196, 71);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(70, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 31;
			this._Text1_13.Tag = "ND";
			this._Text1_13.Text = "Sch. Time";
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_13.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_13.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_23
			// 
			this._Text1_23.AcceptsReturn = true;
			this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_23.DataChanged = true;
			this._Text1_23.DataField = "srvinv.dsptim";
			this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_23.HasChangeHistory = false;
			this._Text1_23.HasSecurity = false;
			this._Text1_23.HideCaret = false;
			this._Text1_23.IsGridTextBox = false;
			this._Text1_23.KillF7Default = false;
			this._Text1_23.Location = new System.Drawing.Point(196, 44);
			this._Text1_23.MaxLength = 0;
			this._Text1_23.Name = "_Text1_23";
			this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_23.SelectTextOnEnter = true;
			this._Text1_23.Size = new System.Drawing.Size(70, 23);
			this._Text1_23.SuppressMessages = false;
			this._Text1_23.SuppressSelectOnFocus = false;
			this._Text1_23.TabIndex = 29;
			this._Text1_23.Tag = "ND";
			this._Text1_23.Text = "Disp. Time";
			this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_23.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_23.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_23.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Label1_13
			// 
			this._Label1_13.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_13.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_13.Location = new System.Drawing.Point(8, 101);
			this._Label1_13.Name = "_Label1_13";
			this._Label1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_13.Size = new System.Drawing.Size(102, 15);
			this._Label1_13.TabIndex = 131;
			this._Label1_13.Text = "Estimated Hours";
			this._Label1_13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_22
			// 
			this._Text1_22.AcceptsReturn = true;
			this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_22.DataChanged = true;
			this._Text1_22.DataField = "srvinv.clltim";
			this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_22.HasChangeHistory = false;
			this._Text1_22.HasSecurity = false;
			this._Text1_22.HideCaret = false;
			this._Text1_22.IsGridTextBox = false;
			this._Text1_22.KillF7Default = false;
			this._Text1_22.Location = new System.Drawing.Point(196, 17);
			this._Text1_22.MaxLength = 0;
			this._Text1_22.Name = "_Text1_22";
			this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_22.SelectTextOnEnter = true;
			this._Text1_22.Size = new System.Drawing.Size(70, 23);
			this._Text1_22.SuppressMessages = false;
			this._Text1_22.SuppressSelectOnFocus = false;
			this._Text1_22.TabIndex = 27;
			this._Text1_22.Tag = "ND";
			this._Text1_22.Text = "Call Time";
			this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_22.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_22.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_22.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_21
			// 
			this._Text1_21.AcceptsReturn = true;
			this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_21.DataChanged = true;
			this._Text1_21.DataField = "srvinv.schdte";
			this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_21.HasChangeHistory = false;
			this._Text1_21.HasSecurity = false;
			this._Text1_21.HideCaret = false;
			this._Text1_21.IsGridTextBox = false;
			this._Text1_21.KillF7Default = false;
			this._Text1_21.Location = new System.Drawing.Point(112, 71);
			this._Text1_21.MaxLength = 0;
			this._Text1_21.Name = "_Text1_21";
			this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_21.SelectTextOnEnter = true;
			this._Text1_21.Size = new System.Drawing.Size(80, 23);
			this._Text1_21.SuppressMessages = false;
			this._Text1_21.SuppressSelectOnFocus = false;
			this._Text1_21.TabIndex = 30;
			this._Text1_21.Tag = "ND";
			this._Text1_21.Text = "Scheduled Date";
			this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_21.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_21.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_21.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Label1_10
			// 
			this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_10.Location = new System.Drawing.Point(276, 73);
			this._Label1_10.Name = "_Label1_10";
			this._Label1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_10.Size = new System.Drawing.Size(89, 15);
			this._Label1_10.TabIndex = 129;
			this._Label1_10.Text = "Actual Hours";
			this._Label1_10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_20
			// 
			this._Text1_20.AcceptsReturn = true;
			this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_20.DataChanged = true;
			this._Text1_20.DataField = "srvinv.dspdte";
			this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_20.HasChangeHistory = false;
			this._Text1_20.HasSecurity = false;
			this._Text1_20.HideCaret = false;
			this._Text1_20.IsGridTextBox = false;
			this._Text1_20.KillF7Default = false;
			this._Text1_20.Location = new System.Drawing.Point(112, 44);
			this._Text1_20.MaxLength = 0;
			this._Text1_20.Name = "_Text1_20";
			this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_20.SelectTextOnEnter = true;
			this._Text1_20.Size = new System.Drawing.Size(80, 23);
			this._Text1_20.SuppressMessages = false;
			this._Text1_20.SuppressSelectOnFocus = false;
			this._Text1_20.TabIndex = 28;
			this._Text1_20.Tag = "ND";
			this._Text1_20.Text = "Dispatch Date";
			this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_20.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_20.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_20.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = true;
			this._Text1_15.DataField = "srvinv.empnum";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HasSecurity = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point(614, 43);
			this._Text1_15.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_15.MaxLength = 0;
			this._Text1_15.MinimumSize = new System.Drawing.Size(70, 23);
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size(250, 23);
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 39;
			this._Text1_15.Tag = " ";
			this._Text1_15.Text = "Technician";
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_15.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_15.Leave += new System.EventHandler(Text1_Leave);
			// 
			// Grid1
			// 
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.Grid1.BackColor = System.Drawing.SystemColors.Window;
			this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
			this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 1;
			this.Grid1.CellBackColor = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
			this.Grid1.CellFontBold = false;
			this.Grid1.CellFontItalic = false;
			this.Grid1.CellFontName = "Segoe UI";
			this.Grid1.CellFontSize = 9F;
			this.Grid1.CellFontStrikeThrough = false;
			this.Grid1.CellFontUnderline = false;
			this.Grid1.CellFontWidth = 9F;
			this.Grid1.CellForeColor = System.Drawing.Color.White;
			this.Grid1.CellHeaderPicture = null;
			this.Grid1.CellPicture = null;
			this.Grid1.CellPictureAlignment = 0;
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 38;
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
			this.Grid1.FocusRect = false;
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
			this.Grid1.Location = new System.Drawing.Point(-1, 127);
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
			this.Grid1.Redraw = false;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(925, 208);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 42;
			this.Grid1.Tag = "srvsch";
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
			this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
			this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			// 
			// _Text1_19
			// 
			this._Text1_19.AcceptsReturn = true;
			this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_19.DataChanged = true;
			this._Text1_19.DataField = "srvinv.clldte";
			this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_19.HasChangeHistory = false;
			this._Text1_19.HasSecurity = false;
			this._Text1_19.HideCaret = false;
			this._Text1_19.IsGridTextBox = false;
			this._Text1_19.KillF7Default = false;
			this._Text1_19.Location = new System.Drawing.Point(112, 17);
			this._Text1_19.MaxLength = 0;
			this._Text1_19.Name = "_Text1_19";
			this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_19.SelectTextOnEnter = true;
			this._Text1_19.Size = new System.Drawing.Size(80, 23);
			this._Text1_19.SuppressMessages = false;
			this._Text1_19.SuppressSelectOnFocus = false;
			this._Text1_19.TabIndex = 26;
			this._Text1_19.Tag = "ND";
			this._Text1_19.Text = "Call Date";
			this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_19.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_19.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_19.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Label1_5
			// 
			this._Label1_5.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_5.Location = new System.Drawing.Point(270, 46);
			this._Label1_5.Name = "_Label1_5";
			this._Label1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_5.Size = new System.Drawing.Size(95, 15);
			this._Label1_5.TabIndex = 128;
			this._Label1_5.Text = "Completed";
			this._Label1_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_24
			// 
			this._Text1_24.AcceptsReturn = true;
			this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_24.DataChanged = true;
			this._Text1_24.DataField = "srvinv.strdte";
			this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_24.HasChangeHistory = false;
			this._Text1_24.HasSecurity = false;
			this._Text1_24.HideCaret = false;
			this._Text1_24.IsGridTextBox = false;
			this._Text1_24.KillF7Default = false;
			this._Text1_24.Location = new System.Drawing.Point(367, 16);
			this._Text1_24.MaxLength = 0;
			this._Text1_24.Name = "_Text1_24";
			this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_24.SelectTextOnEnter = true;
			this._Text1_24.Size = new System.Drawing.Size(80, 23);
			this._Text1_24.SuppressMessages = false;
			this._Text1_24.SuppressSelectOnFocus = false;
			this._Text1_24.TabIndex = 33;
			this._Text1_24.Tag = "ND";
			this._Text1_24.Text = "Start Date";
			this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_24.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_24.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_24.Leave += new System.EventHandler(Text1_Leave);
			// 
			// cmbPriority
			// 
			this.cmbPriority.BackColor = System.Drawing.SystemColors.Window;
			this.cmbPriority.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbPriority.DataChanged = false;
			this.cmbPriority.DataField = "srvinv.priort";
			this.cmbPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPriority.DropDownStyleIsDropDown = false;
			this.cmbPriority.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbPriority.HasChangeHistory = false;
			this.cmbPriority.HasSecurity = false;
			this.cmbPriority.Location = new System.Drawing.Point(614, 15);
			this.cmbPriority.MaximumSize = new System.Drawing.Size(250, 0);
			this.cmbPriority.MinimumSize = new System.Drawing.Size(80, 0);
			this.cmbPriority.Name = "cmbPriority";
			this.cmbPriority.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbPriority.Size = new System.Drawing.Size(250, 23);
			this.cmbPriority.TabIndex = 38;
			this.cmbPriority.Tag = "";
			this.cmbPriority.SelectedIndexChanged += new System.EventHandler(this.cmbPriority_SelectedIndexChanged);
			this.cmbPriority.Click += new System.EventHandler(this.ServInvComb_Click);
			this.cmbPriority.Enter += new System.EventHandler(this.ServInvComb_Enter);
			this.cmbPriority.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServInvComb_KeyDown);
			this.cmbPriority.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ServInvComb_KeyPress);
			// 
			// _Text1_25
			// 
			this._Text1_25.AcceptsReturn = true;
			this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_25.DataChanged = true;
			this._Text1_25.DataField = "srvinv.findte";
			this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_25.HasChangeHistory = false;
			this._Text1_25.HasSecurity = false;
			this._Text1_25.HideCaret = false;
			this._Text1_25.IsGridTextBox = false;
			this._Text1_25.KillF7Default = false;
			this._Text1_25.Location = new System.Drawing.Point(367, 43);
			this._Text1_25.MaxLength = 0;
			this._Text1_25.Name = "_Text1_25";
			this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_25.SelectTextOnEnter = true;
			this._Text1_25.Size = new System.Drawing.Size(80, 23);
			this._Text1_25.SuppressMessages = false;
			this._Text1_25.SuppressSelectOnFocus = false;
			this._Text1_25.TabIndex = 35;
			this._Text1_25.Tag = "ND";
			this._Text1_25.Text = "Finish Date";
			this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_25.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_25.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_25.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_26
			// 
			this._Text1_26.AcceptsReturn = true;
			this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_26.DataChanged = true;
			this._Text1_26.DataField = "srvinv.strtim";
			this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_26.HasChangeHistory = false;
			this._Text1_26.HasSecurity = false;
			this._Text1_26.HideCaret = false;
			this._Text1_26.IsGridTextBox = false;
			this._Text1_26.KillF7Default = false;
			this._Text1_26.Location = new System.Drawing.Point(451, 16);
			this._Text1_26.MaxLength = 0;
			this._Text1_26.Name = "_Text1_26";
			this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_26.SelectTextOnEnter = true;
			this._Text1_26.Size = new System.Drawing.Size(70, 23);
			this._Text1_26.SuppressMessages = false;
			this._Text1_26.SuppressSelectOnFocus = false;
			this._Text1_26.TabIndex = 34;
			this._Text1_26.Tag = "ND";
			this._Text1_26.Text = "Start Time";
			this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_26.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_26.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_26.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_27
			// 
			this._Text1_27.AcceptsReturn = true;
			this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_27.DataChanged = true;
			this._Text1_27.DataField = "srvinv.fintim";
			this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_27.HasChangeHistory = false;
			this._Text1_27.HasSecurity = false;
			this._Text1_27.HideCaret = false;
			this._Text1_27.IsGridTextBox = false;
			this._Text1_27.KillF7Default = false;
			this._Text1_27.Location = new System.Drawing.Point(451, 43);
			this._Text1_27.MaxLength = 0;
			this._Text1_27.Name = "_Text1_27";
			this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_27.SelectTextOnEnter = true;
			this._Text1_27.Size = new System.Drawing.Size(70, 23);
			this._Text1_27.SuppressMessages = false;
			this._Text1_27.SuppressSelectOnFocus = false;
			this._Text1_27.TabIndex = 36;
			this._Text1_27.Tag = "ND";
			this._Text1_27.Text = "Finish Time";
			this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_27.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_27.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_27.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_31
			// 
			this._Text1_31.AcceptsReturn = true;
			this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_31.DataChanged = true;
			this._Text1_31.DataField = "srvinv.schhrs";
			this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_31.HasChangeHistory = false;
			this._Text1_31.HasSecurity = false;
			this._Text1_31.HideCaret = false;
			this._Text1_31.IsGridTextBox = false;
			this._Text1_31.KillF7Default = false;
			this._Text1_31.Location = new System.Drawing.Point(112, 98);
			this._Text1_31.MaxLength = 0;
			this._Text1_31.Name = "_Text1_31";
			this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_31.SelectTextOnEnter = true;
			this._Text1_31.Size = new System.Drawing.Size(154, 23);
			this._Text1_31.SuppressMessages = false;
			this._Text1_31.SuppressSelectOnFocus = false;
			this._Text1_31.TabIndex = 32;
			this._Text1_31.Tag = "ND";
			this._Text1_31.Text = "Hours";
			this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_31.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_31.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_31.Leave += new System.EventHandler(Text1_Leave);
			// 
			// _Text1_32
			// 
			this._Text1_32.AcceptsReturn = true;
			this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_32.DataChanged = true;
			this._Text1_32.DataField = "srvinv.acthrs";
			this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_32.HasChangeHistory = false;
			this._Text1_32.HasSecurity = false;
			this._Text1_32.HideCaret = false;
			this._Text1_32.IsGridTextBox = false;
			this._Text1_32.KillF7Default = false;
			this._Text1_32.Location = new System.Drawing.Point(367, 70);
			this._Text1_32.MaxLength = 0;
			this._Text1_32.Name = "_Text1_32";
			this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_32.SelectTextOnEnter = true;
			this._Text1_32.Size = new System.Drawing.Size(154, 23);
			this._Text1_32.SuppressMessages = false;
			this._Text1_32.SuppressSelectOnFocus = false;
			this._Text1_32.TabIndex = 37;
			this._Text1_32.Tag = "ND";
			this._Text1_32.Text = "Actual";
			this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_32.DoubleClick += new System.EventHandler(Text1_DoubleClick);
			this._Text1_32.Enter += new System.EventHandler(Text1_Enter);
			this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			this._Text1_32.Leave += new System.EventHandler(Text1_Leave);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.Picture3);
			this.tabPage2.Location = new System.Drawing.Point(4, 26);
			this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(924, 342);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Billing";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// Picture3
			// 
			this.Picture3.BackColor = System.Drawing.SystemColors.Control;
			this.Picture3.Controls.Add(this._Text1_7);
			this.Picture3.Controls.Add(this.Frame2);
			this.Picture3.Controls.Add(this._Text1_36);
			this.Picture3.Controls.Add(this._Text1_74);
			this.Picture3.Controls.Add(this._ServInvComb_3);
			this.Picture3.Controls.Add(this._Cmb_Lst_3);
			this.Picture3.Controls.Add(this._Text1_77);
			this.Picture3.Controls.Add(this._Text1_12);
			this.Picture3.Controls.Add(this._Text1_11);
			this.Picture3.Controls.Add(this._Text1_76);
			this.Picture3.Controls.Add(this._Text1_37);
			this.Picture3.Controls.Add(this._Text1_16);
			this.Picture3.Controls.Add(this._Text1_38);
			this.Picture3.Controls.Add(this._ServInvComb_5);
			this.Picture3.Controls.Add(this._Text1_14);
			this.Picture3.CurrentX = 0;
			this.Picture3.CurrentY = 0;
			this.Picture3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Picture3.DataField = "";
			this.Picture3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Picture3.DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.DrawModeConstants.vbCopyPen;
			this.Picture3.DrawStyle = ZalriRix.MasterBuilder.CodePort.Controls.DrawStyleConstants.vbSolid;
			this.Picture3.DrawWidth = 1;
			this.Picture3.FillColor = System.Drawing.SystemColors.ControlText;
			this.Picture3.FillStyle = ZalriRix.MasterBuilder.CodePort.Controls.FillStyleConstants.vbFSTransparent;
			this.Picture3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Picture3.Location = new System.Drawing.Point(0, 0);
			this.Picture3.Margin = new System.Windows.Forms.Padding(0);
			this.Picture3.MouseIcon = null;
			this.Picture3.Name = "Picture3";
			this.Picture3.PaintBackground = true;
			this.Picture3.Redraw = true;
			this.Picture3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Picture3.Size = new System.Drawing.Size(924, 342);
			this.Picture3.TabIndex = 45;
			this.Picture3.TabStop = true;
			_Text1_6_DrawStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			_Text1_6_DrawStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			_Text1_6_DrawStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_Text1_6_DrawStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			_Text1_6_DrawStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this.Picture3.TextWidthStringFormat = _Text1_6_DrawStringFormat;
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
		}
	}
}
