namespace ZalriRix.MasterBuilder.Forms.Main
{
    using global::System;
    using global::System.Drawing;
    using global::System.Windows.Forms;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.Properties;

	partial class AboutVELNENIX : VbxForm
	{
		#region "Windows Form Designer generated code "
		public AboutVELNENIX() : base()
		{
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
						//For the start-up form, the first instance created is the default instance.
						if (global::System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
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
			InitializeMod_Check();
			InitializeLbl_Mod();
		}
		//Form overrides dispose to clean up the component list.
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
        public System.Windows.Forms.Button Command1;
        private VbxCheckBox _Mod_Check_7;
        private VbxCheckBox _Mod_Check_6;
        private VbxCheckBox _Mod_Check_5;
        private VbxCheckBox _Mod_Check_4;
        private VbxCheckBox _Mod_Check_3;

        private VbxCheckBox _Mod_Check_2;
        private VbxCheckBox _Mod_Check_1;
        public VbxPictureBox picAboutBanner;
        public System.Windows.Forms.Label Label3;

        private Label _Lbl_Mod_7;
        private Label _Lbl_Mod_6;
        private Label _Lbl_Mod_5;
        private Label _Lbl_Mod_4;
        private Label _Lbl_Mod_3;
        private Label _Lbl_Mod_2;
        private Label _Lbl_Mod_1;
        public System.Windows.Forms.GroupBox Frame1;
        public LinkLabel lblEULALink;
        public Label lblCopyrightWarning;
        public Label Line1;
        public Label Label4;
        public Label Label1;
        public Label lblHiddenEXEVersion;
        public Label label5;
        public Label label6;
        public Label label7;
        public Label label8;
        public Label Line2;
        public LinkLabel lblSystemInfoLink;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutVELNENIX));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Command1 = new System.Windows.Forms.Button();
            this.picAboutBanner = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this._Mod_Check_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Lbl_Mod_7 = new System.Windows.Forms.Label();
            this._Lbl_Mod_6 = new System.Windows.Forms.Label();
            this._Mod_Check_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Lbl_Mod_5 = new System.Windows.Forms.Label();
            this._Mod_Check_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Mod_Check_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Mod_Check_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Mod_Check_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Mod_Check_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Lbl_Mod_4 = new System.Windows.Forms.Label();
            this._Lbl_Mod_3 = new System.Windows.Forms.Label();
            this._Lbl_Mod_2 = new System.Windows.Forms.Label();
            this._Lbl_Mod_1 = new System.Windows.Forms.Label();
            this.lblEULALink = new System.Windows.Forms.LinkLabel();
            this.lblCopyrightWarning = new System.Windows.Forms.Label();
            this.Line1 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.lblHiddenEXEVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.Line2 = new System.Windows.Forms.Label();
            this.lblSystemInfoLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picAboutBanner)).BeginInit();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            //
            //Command1
            //
            this.Command1.BackColor = System.Drawing.SystemColors.Control;
            this.Command1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Command1.Location = new System.Drawing.Point(349, 464);
            this.Command1.Name = "Command1";
            this.Command1.Size = new System.Drawing.Size(80, 25);
            this.Command1.TabIndex = 0;
            this.Command1.Text = "Close";
            this.ToolTip1.SetToolTip(this.Command1, "Close this window");
            this.Command1.UseVisualStyleBackColor = true;
            this.Command1.Click += new System.EventHandler(this.Command1_Click);
            //
            //picAboutBanner
            //
            this.picAboutBanner.BackColor = System.Drawing.SystemColors.Window;
            this.picAboutBanner.CurrentX = 0;
            this.picAboutBanner.CurrentY = 0;
            this.picAboutBanner.Cursor = System.Windows.Forms.Cursors.Default;
            this.picAboutBanner.DataField = "";

            this.picAboutBanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.picAboutBanner.DragIcon = null;
            this.picAboutBanner.DrawMode = 0;
            this.picAboutBanner.DrawStyle = 0;
            this.picAboutBanner.DrawWidth = 1;
            this.picAboutBanner.ErrorImage = null;
            this.picAboutBanner.FillColor = Color.Empty;
            this.picAboutBanner.FillStyle = 0;

            this.picAboutBanner.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.picAboutBanner.ForeColor = System.Drawing.SystemColors.WindowText;
            this.picAboutBanner.Image = ((System.Drawing.Image)(resources.GetObject("picAboutBanner.Image")));
            this.picAboutBanner.Location = new System.Drawing.Point(0, 0);
            this.picAboutBanner.MouseIcon = null;
            this.picAboutBanner.Name = "picAboutBanner";
            this.picAboutBanner.Redraw = true;
            this.picAboutBanner.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.picAboutBanner.Size = new System.Drawing.Size(450, 74);
            this.picAboutBanner.SizeMode = PictureBoxSizeMode.Zoom;
            this.picAboutBanner.TabIndex = 17;
            this.picAboutBanner.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.picAboutBanner.TextWidthStringFormat = stringFormat1;
            this.picAboutBanner.DoubleClick += new System.EventHandler(this.picAboutBanner_DoubleClick);
            //
            //Label3
            //
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label3.Location = new System.Drawing.Point(21, 420);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(89, 15);
            this.Label3.TabIndex = 15;
            this.Label3.Text = "\"License use ...\"";
            //
            //Frame1
            //
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this._Mod_Check_7);
            this.Frame1.Controls.Add(this._Lbl_Mod_7);
            this.Frame1.Controls.Add(this._Lbl_Mod_6);
            this.Frame1.Controls.Add(this._Mod_Check_6);
            this.Frame1.Controls.Add(this._Lbl_Mod_5);
            this.Frame1.Controls.Add(this._Mod_Check_5);
            this.Frame1.Controls.Add(this._Mod_Check_4);
            this.Frame1.Controls.Add(this._Mod_Check_3);
            this.Frame1.Controls.Add(this._Mod_Check_2);
            this.Frame1.Controls.Add(this._Mod_Check_1);
            this.Frame1.Controls.Add(this._Lbl_Mod_4);
            this.Frame1.Controls.Add(this._Lbl_Mod_3);
            this.Frame1.Controls.Add(this._Lbl_Mod_2);
            this.Frame1.Controls.Add(this._Lbl_Mod_1);
            this.Frame1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Frame1.Location = new System.Drawing.Point(19, 274);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(409, 132);
            this.Frame1.TabIndex = 5;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Authorized Modules";
            //
            //_Mod_Check_7
            //
            this._Mod_Check_7.BackColor = System.Drawing.SystemColors.Control;
            this._Mod_Check_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Mod_Check_7.DataChanged = false;
            this._Mod_Check_7.DataField = "";
            this._Mod_Check_7.Enabled = false;
            this._Mod_Check_7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Mod_Check_7.HasChangeHistory = false;
            this._Mod_Check_7.HasSecurity = false;
            this._Mod_Check_7.Location = new System.Drawing.Point(37, 103);
            this._Mod_Check_7.Name = "_Mod_Check_7";
            this._Mod_Check_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Mod_Check_7.Size = new System.Drawing.Size(15, 17);
            this._Mod_Check_7.TabIndex = 19;
            this._Mod_Check_7.Tag = "";
            this._Mod_Check_7.UseVisualStyleBackColor = false;
            //
            //_Lbl_Mod_7
            //
            this._Lbl_Mod_7.AutoSize = true;
            this._Lbl_Mod_7.BackColor = System.Drawing.SystemColors.Control;
            this._Lbl_Mod_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Lbl_Mod_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Lbl_Mod_7.Location = new System.Drawing.Point(52, 103);
            this._Lbl_Mod_7.Name = "_Lbl_Mod_7";
            this._Lbl_Mod_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Lbl_Mod_7.Size = new System.Drawing.Size(127, 15);
            this._Lbl_Mod_7.TabIndex = 18;
            this._Lbl_Mod_7.Text = "Mobile Tools and Apps";
            //
            //_Lbl_Mod_6
            //
            this._Lbl_Mod_6.AutoSize = true;
            this._Lbl_Mod_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Lbl_Mod_6.Location = new System.Drawing.Point(260, 78);
            this._Lbl_Mod_6.Name = "_Lbl_Mod_6";
            this._Lbl_Mod_6.Size = new System.Drawing.Size(92, 15);
            this._Lbl_Mod_6.TabIndex = 17;
            this._Lbl_Mod_6.Text = "Plug-in for ACT!";
            //
            //_Mod_Check_6
            //
            this._Mod_Check_6.DataChanged = false;
            this._Mod_Check_6.DataField = "";
            this._Mod_Check_6.Enabled = false;
            this._Mod_Check_6.HasChangeHistory = false;
            this._Mod_Check_6.HasSecurity = false;
            this._Mod_Check_6.Location = new System.Drawing.Point(245, 78);
            this._Mod_Check_6.Name = "_Mod_Check_6";
            this._Mod_Check_6.Size = new System.Drawing.Size(15, 17);
            this._Mod_Check_6.TabIndex = 16;
            this._Mod_Check_6.Tag = "";
            this._Mod_Check_6.UseVisualStyleBackColor = true;
            //
            //_Lbl_Mod_5
            //
            this._Lbl_Mod_5.AutoSize = true;
            this._Lbl_Mod_5.BackColor = System.Drawing.SystemColors.Control;
            this._Lbl_Mod_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Lbl_Mod_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Lbl_Mod_5.Location = new System.Drawing.Point(52, 78);
            this._Lbl_Mod_5.Name = "_Lbl_Mod_5";
            this._Lbl_Mod_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Lbl_Mod_5.Size = new System.Drawing.Size(139, 15);
            this._Lbl_Mod_5.TabIndex = 15;
            this._Lbl_Mod_5.Text = "Equipment Management";
            //
            //_Mod_Check_5
            //
            this._Mod_Check_5.BackColor = System.Drawing.SystemColors.Control;
            this._Mod_Check_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Mod_Check_5.DataChanged = false;
            this._Mod_Check_5.DataField = "";
            this._Mod_Check_5.Enabled = false;
            this._Mod_Check_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Mod_Check_5.HasChangeHistory = false;
            this._Mod_Check_5.HasSecurity = false;
            this._Mod_Check_5.Location = new System.Drawing.Point(37, 78);
            this._Mod_Check_5.Name = "_Mod_Check_5";
            this._Mod_Check_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Mod_Check_5.Size = new System.Drawing.Size(15, 17);
            this._Mod_Check_5.TabIndex = 14;
            this._Mod_Check_5.Tag = "";
            this._Mod_Check_5.UseVisualStyleBackColor = false;
            //
            //_Mod_Check_4
            //
            this._Mod_Check_4.BackColor = System.Drawing.SystemColors.Control;
            this._Mod_Check_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Mod_Check_4.DataChanged = false;
            this._Mod_Check_4.DataField = "";
            this._Mod_Check_4.Enabled = false;
            this._Mod_Check_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Mod_Check_4.HasChangeHistory = false;
            this._Mod_Check_4.HasSecurity = false;
            this._Mod_Check_4.Location = new System.Drawing.Point(37, 28);
            this._Mod_Check_4.Name = "_Mod_Check_4";
            this._Mod_Check_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Mod_Check_4.Size = new System.Drawing.Size(15, 15);
            this._Mod_Check_4.TabIndex = 9;
            this._Mod_Check_4.Tag = "";
            this._Mod_Check_4.UseVisualStyleBackColor = false;
            //
            //_Mod_Check_3
            //
            this._Mod_Check_3.BackColor = System.Drawing.SystemColors.Control;
            this._Mod_Check_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Mod_Check_3.DataChanged = false;
            this._Mod_Check_3.DataField = "";
            this._Mod_Check_3.Enabled = false;
            this._Mod_Check_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Mod_Check_3.HasChangeHistory = false;
            this._Mod_Check_3.HasSecurity = false;
            this._Mod_Check_3.Location = new System.Drawing.Point(245, 53);
            this._Mod_Check_3.Name = "_Mod_Check_3";
            this._Mod_Check_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Mod_Check_3.Size = new System.Drawing.Size(15, 17);
            this._Mod_Check_3.TabIndex = 8;
            this._Mod_Check_3.Tag = "";
            this._Mod_Check_3.UseVisualStyleBackColor = false;
            //
            //_Mod_Check_2
            //
            this._Mod_Check_2.BackColor = System.Drawing.SystemColors.Control;
            this._Mod_Check_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Mod_Check_2.DataChanged = false;
            this._Mod_Check_2.DataField = "";
            this._Mod_Check_2.Enabled = false;
            this._Mod_Check_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Mod_Check_2.HasChangeHistory = false;
            this._Mod_Check_2.HasSecurity = false;
            this._Mod_Check_2.Location = new System.Drawing.Point(37, 53);
            this._Mod_Check_2.Name = "_Mod_Check_2";
            this._Mod_Check_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Mod_Check_2.Size = new System.Drawing.Size(15, 17);
            this._Mod_Check_2.TabIndex = 7;
            this._Mod_Check_2.TabStop = false;
            this._Mod_Check_2.Tag = "";
            this._Mod_Check_2.UseVisualStyleBackColor = false;
            //
            //_Mod_Check_1
            //
            this._Mod_Check_1.BackColor = System.Drawing.SystemColors.Control;
            this._Mod_Check_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Mod_Check_1.DataChanged = false;
            this._Mod_Check_1.DataField = "";
            this._Mod_Check_1.Enabled = false;
            this._Mod_Check_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Mod_Check_1.HasChangeHistory = false;
            this._Mod_Check_1.HasSecurity = false;
            this._Mod_Check_1.Location = new System.Drawing.Point(245, 28);
            this._Mod_Check_1.Name = "_Mod_Check_1";
            this._Mod_Check_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Mod_Check_1.Size = new System.Drawing.Size(15, 17);
            this._Mod_Check_1.TabIndex = 6;
            this._Mod_Check_1.Tag = "";
            this._Mod_Check_1.UseVisualStyleBackColor = false;
            //
            //_Lbl_Mod_4
            //
            this._Lbl_Mod_4.AutoSize = true;
            this._Lbl_Mod_4.BackColor = System.Drawing.SystemColors.Control;
            this._Lbl_Mod_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Lbl_Mod_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Lbl_Mod_4.Location = new System.Drawing.Point(52, 28);
            this._Lbl_Mod_4.Name = "_Lbl_Mod_4";
            this._Lbl_Mod_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Lbl_Mod_4.Size = new System.Drawing.Size(106, 15);
            this._Lbl_Mod_4.TabIndex = 13;
            this._Lbl_Mod_4.Text = "Document Control";
            //
            //_Lbl_Mod_3
            //
            this._Lbl_Mod_3.AutoSize = true;
            this._Lbl_Mod_3.BackColor = System.Drawing.SystemColors.Control;
            this._Lbl_Mod_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Lbl_Mod_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Lbl_Mod_3.Location = new System.Drawing.Point(261, 53);
            this._Lbl_Mod_3.Name = "_Lbl_Mod_3";
            this._Lbl_Mod_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Lbl_Mod_3.Size = new System.Drawing.Size(57, 15);
            this._Lbl_Mod_3.TabIndex = 12;
            this._Lbl_Mod_3.Text = "Inventory";
            //
            //_Lbl_Mod_2
            //
            this._Lbl_Mod_2.AutoSize = true;
            this._Lbl_Mod_2.BackColor = System.Drawing.SystemColors.Control;
            this._Lbl_Mod_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Lbl_Mod_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Lbl_Mod_2.Location = new System.Drawing.Point(52, 53);
            this._Lbl_Mod_2.Name = "_Lbl_Mod_2";
            this._Lbl_Mod_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Lbl_Mod_2.Size = new System.Drawing.Size(108, 15);
            this._Lbl_Mod_2.TabIndex = 11;
            this._Lbl_Mod_2.Text = "Service Receivables";
            //
            //_Lbl_Mod_1
            //
            this._Lbl_Mod_1.AutoSize = true;
            this._Lbl_Mod_1.BackColor = System.Drawing.SystemColors.Control;
            this._Lbl_Mod_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Lbl_Mod_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Lbl_Mod_1.Location = new System.Drawing.Point(261, 28);
            this._Lbl_Mod_1.Name = "_Lbl_Mod_1";
            this._Lbl_Mod_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Lbl_Mod_1.Size = new System.Drawing.Size(66, 15);
            this._Lbl_Mod_1.TabIndex = 10;
            this._Lbl_Mod_1.Text = "Estimating ";
            //
            //lblEULALink
            //
            this.lblEULALink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblEULALink.AutoSize = true;
            this.lblEULALink.BackColor = System.Drawing.Color.Transparent;
            this.lblEULALink.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblEULALink.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.lblEULALink.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblEULALink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblEULALink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblEULALink.Location = new System.Drawing.Point(21, 469);
            this.lblEULALink.Name = "lblEULALink";
            this.lblEULALink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblEULALink.Size = new System.Drawing.Size(157, 15);
            this.lblEULALink.TabIndex = 19;
            this.lblEULALink.TabStop = true;
            this.lblEULALink.Text = "End User License Agreement";
            this.lblEULALink.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblEULALink.Click += new System.EventHandler(this.lblEULALink_Click);
            //
            //lblCopyrightWarning
            //
            this.lblCopyrightWarning.BackColor = System.Drawing.SystemColors.Control;
            this.lblCopyrightWarning.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCopyrightWarning.Font = new System.Drawing.Font("Tahoma", 6.75f);
            this.lblCopyrightWarning.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCopyrightWarning.Location = new System.Drawing.Point(20, 516);
            this.lblCopyrightWarning.Name = "lblCopyrightWarning";
            this.lblCopyrightWarning.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCopyrightWarning.Size = new System.Drawing.Size(411, 39);
            this.lblCopyrightWarning.TabIndex = 18;
            this.lblCopyrightWarning.Text = resources.GetString("lblCopyrightWarning.Text");
            //
            //Line1
            //
            this.Line1.BackColor = System.Drawing.SystemColors.WindowText;
            this.Line1.Location = new System.Drawing.Point(21, 502);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(408, 1);
            this.Line1.TabIndex = 20;
            //
            //Label4
            //
            this.Label4.AutoSize = true;
            this.Label4.BackColor = System.Drawing.SystemColors.Control;
            this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label4.Location = new System.Drawing.Point(21, 441);
            this.Label4.Name = "Label4";
            this.Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label4.Size = new System.Drawing.Size(107, 15);
            this.Label4.TabIndex = 3;
            this.Label4.Text = "\"Hosted edition ...\"";
            //
            //Label1
            //
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(21, 89);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(405, 80);
            this.Label1.TabIndex = 2;
            this.Label1.Text = "\"Sage 100 Contractor ...\"";
            //
            //lblHiddenEXEVersion
            //
            this.lblHiddenEXEVersion.BackColor = System.Drawing.SystemColors.Control;
            this.lblHiddenEXEVersion.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblHiddenEXEVersion.Font = new System.Drawing.Font("Arial", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.lblHiddenEXEVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHiddenEXEVersion.Location = new System.Drawing.Point(41, 369);
            this.lblHiddenEXEVersion.Name = "lblHiddenEXEVersion";
            this.lblHiddenEXEVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblHiddenEXEVersion.Size = new System.Drawing.Size(49, 35);
            this.lblHiddenEXEVersion.TabIndex = 20;
            this.lblHiddenEXEVersion.Visible = false;
            //
            //label5
            //
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.SystemColors.Control;
            this.label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label5.Location = new System.Drawing.Point(47, 200);
            this.label5.Name = "label5";
            this.label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label5.Size = new System.Drawing.Size(109, 15);
            this.label5.TabIndex = 22;
            this.label5.Text = "registration name...";
            //
            //label6
            //
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.SystemColors.Control;
            this.label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.label6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label6.Location = new System.Drawing.Point(21, 179);
            this.label6.Name = "label6";
            this.label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label6.Size = new System.Drawing.Size(156, 15);
            this.label6.TabIndex = 23;
            this.label6.Text = "This product is registered to:";
            //
            //label7
            //
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.SystemColors.Control;
            this.label7.Cursor = System.Windows.Forms.Cursors.Default;
            this.label7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label7.Location = new System.Drawing.Point(47, 219);
            this.label7.Name = "label7";
            this.label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label7.Size = new System.Drawing.Size(106, 15);
            this.label7.TabIndex = 24;
            this.label7.Text = "sage customer id...";
            //
            //label8
            //
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label8.Location = new System.Drawing.Point(47, 238);
            this.label8.Name = "label8";
            this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label8.Size = new System.Drawing.Size(134, 15);
            this.label8.TabIndex = 25;
            this.label8.Text = "service plan expiration...";
            //
            //Line2
            //
            this.Line2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.Line2.BackColor = System.Drawing.SystemColors.WindowText;
            this.Line2.Location = new System.Drawing.Point(-8, 73);
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(468, 1);
            this.Line2.TabIndex = 26;
            //
            //lblSystemInfoLink
            //
            this.lblSystemInfoLink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSystemInfoLink.AutoSize = true;
            this.lblSystemInfoLink.BackColor = System.Drawing.Color.Transparent;
            this.lblSystemInfoLink.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSystemInfoLink.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.lblSystemInfoLink.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblSystemInfoLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblSystemInfoLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSystemInfoLink.Location = new System.Drawing.Point(228, 469);
            this.lblSystemInfoLink.Name = "lblSystemInfoLink";
            this.lblSystemInfoLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSystemInfoLink.Size = new System.Drawing.Size(69, 15);
            this.lblSystemInfoLink.TabIndex = 20;
            this.lblSystemInfoLink.TabStop = true;
            this.lblSystemInfoLink.Text = "System Info";
            this.lblSystemInfoLink.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblSystemInfoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSystemInfoLink_LinkClicked);
            //
            //AboutVELNENIX
            //
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(450, 561);
            this.Controls.Add(this.lblSystemInfoLink);
            this.Controls.Add(this.Line2);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.picAboutBanner);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.Command1);
            this.Controls.Add(this.lblEULALink);
            this.Controls.Add(this.lblCopyrightWarning);
            this.Controls.Add(this.Line1);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.lblHiddenEXEVersion);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 23);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutVELNENIX";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About Sage 100 Contractor";
            this.Load += new System.EventHandler(this.AboutVELNENIX_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AboutVELNENIX_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.picAboutBanner)).EndInit();
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void InitializeMod_Check()
        {
            this.Mod_Check[7] = this._Mod_Check_7;
            this.Mod_Check[6] = this._Mod_Check_6;
            this.Mod_Check[5] = this._Mod_Check_5;
            this.Mod_Check[4] = this._Mod_Check_4;
            this.Mod_Check[3] = this._Mod_Check_3;
            this.Mod_Check[2] = this._Mod_Check_2;
            this.Mod_Check[1] = this._Mod_Check_1;
        }
        private void InitializeLbl_Mod()
        {
            this.Lbl_Mod[7] = this._Lbl_Mod_7;
            this.Lbl_Mod[6] = this._Lbl_Mod_6;
            this.Lbl_Mod[5] = this._Lbl_Mod_5;
            this.Lbl_Mod[4] = this._Lbl_Mod_4;
            this.Lbl_Mod[3] = this._Lbl_Mod_3;
            this.Lbl_Mod[2] = this._Lbl_Mod_2;
            this.Lbl_Mod[1] = this._Lbl_Mod_1;
        }
        #endregion
    }
}
