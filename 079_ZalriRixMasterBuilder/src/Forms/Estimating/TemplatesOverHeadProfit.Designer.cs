namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	/// <summary>
	/// Summary description for TemplatesOverHeadProfit.
	/// </summary>
	public partial class TemplatesOverHeadProfit
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private VbxTextBox txtProfit9;
		private VbxTextBox txtProfit8;
		private VbxTextBox txtProfit7;
		private VbxTextBox txtProfit6;
		private VbxTextBox txtOver9;
		private VbxTextBox txtOver8;
		private VbxTextBox txtOver7;
		private VbxTextBox txtOver6;
		private VbxTextBox txtProfit5;
		private VbxTextBox txtProfit4;
		private VbxTextBox txtProfit3;
		private VbxTextBox txtProfit2;
		private VbxTextBox txtProfit1;
		private VbxTextBox txtOver5;
		private VbxTextBox txtOver4;
		private VbxTextBox txtOver3;
		private VbxTextBox txtOver2;
		private VbxTextBox txtOver1;
		private Label lblType9;
		private Label lblType8;
		private Label lblType7;
		private Label lblType6;
		private Label lblType5;
		private Label lblType4;
		private Label lblType3;
		private Label lblType2;
		private Label lblType1;
		private Label _Label2_1;
		private Label _Label2_0;

		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;

		public System.Windows.Forms.Button Btn_Update;
		public System.Windows.Forms.Button Btn_Cancel;

		private Panel pnlOverhead;
		private Panel pnlProfit;
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplatesOverHeadProfit));
			this.txtProfit9 = new VbxTextBox();
			this.txtProfit8 = new VbxTextBox();
			this.txtProfit7 = new VbxTextBox();
			this.txtProfit6 = new VbxTextBox();
			this.txtOver9 = new VbxTextBox();
			this.txtOver8 = new VbxTextBox();
			this.txtOver7 = new VbxTextBox();
			this.txtOver6 = new VbxTextBox();
			this.txtProfit5 = new VbxTextBox();
			this.txtProfit4 = new VbxTextBox();
			this.txtProfit3 = new VbxTextBox();
			this.txtProfit2 = new VbxTextBox();
			this.txtProfit1 = new VbxTextBox();
			this.txtOver5 = new VbxTextBox();
			this.txtOver4 = new VbxTextBox();
			this.txtOver3 = new VbxTextBox();
			this.txtOver2 = new VbxTextBox();
			this.txtOver1 = new VbxTextBox();
			this.lblType9 = new System.Windows.Forms.Label();
			this.lblType8 = new System.Windows.Forms.Label();
			this.lblType7 = new System.Windows.Forms.Label();
			this.lblType6 = new System.Windows.Forms.Label();
			this.lblType5 = new System.Windows.Forms.Label();
			this.lblType4 = new System.Windows.Forms.Label();
			this.lblType3 = new System.Windows.Forms.Label();
			this.lblType2 = new System.Windows.Forms.Label();
			this.lblType1 = new System.Windows.Forms.Label();
			this._Label2_1 = new System.Windows.Forms.Label();
			this._Label2_0 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.Btn_Update = new System.Windows.Forms.Button();
			this.Btn_Cancel = new System.Windows.Forms.Button();
			this.pnlOverhead = new System.Windows.Forms.Panel();
			this.pnlProfit = new System.Windows.Forms.Panel();
			this.StatusBar1.SuspendLayout();
			this.pnlOverhead.SuspendLayout();
			this.pnlProfit.SuspendLayout();
			this.SuspendLayout();
			//
			// txtProfit9
			//
			this.txtProfit9.AcceptsReturn = true;
			this.txtProfit9.BackColor = SystemColors.Window;
			this.txtProfit9.Cursor = Cursors.IBeam;
			this.txtProfit9.DataChanged = true;
			this.txtProfit9.DataField = "ptotkf.cs9pft";
			this.txtProfit9.ForeColor = SystemColors.WindowText;
			this.txtProfit9.HasChangeHistory = false;
			this.txtProfit9.HasSecurity = false;
			this.txtProfit9.HideCaret = false;
			this.txtProfit9.IsGridTextBox = false;
			this.txtProfit9.KillF7Default = false;
			this.txtProfit9.Location = new Point(2, 217);
			this.txtProfit9.MaxLength = 0;
			this.txtProfit9.Name = "txtProfit9";
			this.txtProfit9.RightToLeft = RightToLeft.No;
			this.txtProfit9.SelectTextOnEnter = true;
			this.txtProfit9.Size = new Size(90, 23);
			this.txtProfit9.SuppressMessages = false;
			this.txtProfit9.SuppressSelectOnFocus = false;
			this.txtProfit9.TabIndex = 18;
			this.txtProfit9.Tag = "9";
			this.txtProfit9.TextAlign = HorizontalAlignment.Right;
			this.txtProfit9.UnderlineColor = Color.Red;
			this.txtProfit9.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit9.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit8
			//
			this.txtProfit8.AcceptsReturn = true;
			this.txtProfit8.BackColor = SystemColors.Window;
			this.txtProfit8.Cursor = Cursors.IBeam;
			this.txtProfit8.DataChanged = true;
			this.txtProfit8.DataField = "ptotkf.cs8pft";
			this.txtProfit8.ForeColor = SystemColors.WindowText;
			this.txtProfit8.HasChangeHistory = false;
			this.txtProfit8.HasSecurity = false;
			this.txtProfit8.HideCaret = false;
			this.txtProfit8.IsGridTextBox = false;
			this.txtProfit8.KillF7Default = false;
			this.txtProfit8.Location = new Point(2, 190);
			this.txtProfit8.MaxLength = 0;
			this.txtProfit8.Name = "txtProfit8";
			this.txtProfit8.RightToLeft = RightToLeft.No;
			this.txtProfit8.SelectTextOnEnter = true;
			this.txtProfit8.Size = new Size(90, 23);
			this.txtProfit8.SuppressMessages = false;
			this.txtProfit8.SuppressSelectOnFocus = false;
			this.txtProfit8.TabIndex = 17;
			this.txtProfit8.Tag = "8";
			this.txtProfit8.TextAlign = HorizontalAlignment.Right;
			this.txtProfit8.UnderlineColor = Color.Red;
			this.txtProfit8.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit8.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit7
			//
			this.txtProfit7.AcceptsReturn = true;
			this.txtProfit7.BackColor = SystemColors.Window;
			this.txtProfit7.Cursor = Cursors.IBeam;
			this.txtProfit7.DataChanged = true;
			this.txtProfit7.DataField = "ptotkf.cs7pft";
			this.txtProfit7.ForeColor = SystemColors.WindowText;
			this.txtProfit7.HasChangeHistory = false;
			this.txtProfit7.HasSecurity = false;
			this.txtProfit7.HideCaret = false;
			this.txtProfit7.IsGridTextBox = false;
			this.txtProfit7.KillF7Default = false;
			this.txtProfit7.Location = new Point(2, 163);
			this.txtProfit7.MaxLength = 0;
			this.txtProfit7.Name = "txtProfit7";
			this.txtProfit7.RightToLeft = RightToLeft.No;
			this.txtProfit7.SelectTextOnEnter = true;
			this.txtProfit7.Size = new Size(90, 23);
			this.txtProfit7.SuppressMessages = false;
			this.txtProfit7.SuppressSelectOnFocus = false;
			this.txtProfit7.TabIndex = 16;
			this.txtProfit7.Tag = "7";
			this.txtProfit7.TextAlign = HorizontalAlignment.Right;
			this.txtProfit7.UnderlineColor = Color.Red;
			this.txtProfit7.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit7.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit6
			//
			this.txtProfit6.AcceptsReturn = true;
			this.txtProfit6.BackColor = SystemColors.Window;
			this.txtProfit6.Cursor = Cursors.IBeam;
			this.txtProfit6.DataChanged = true;
			this.txtProfit6.DataField = "ptotkf.cs6pft";
			this.txtProfit6.ForeColor = SystemColors.WindowText;
			this.txtProfit6.HasChangeHistory = false;
			this.txtProfit6.HasSecurity = false;
			this.txtProfit6.HideCaret = false;
			this.txtProfit6.IsGridTextBox = false;
			this.txtProfit6.KillF7Default = false;
			this.txtProfit6.Location = new Point(2, 136);
			this.txtProfit6.MaxLength = 0;
			this.txtProfit6.Name = "txtProfit6";
			this.txtProfit6.RightToLeft = RightToLeft.No;
			this.txtProfit6.SelectTextOnEnter = true;
			this.txtProfit6.Size = new Size(90, 23);
			this.txtProfit6.SuppressMessages = false;
			this.txtProfit6.SuppressSelectOnFocus = false;
			this.txtProfit6.TabIndex = 15;
			this.txtProfit6.Tag = "6";
			this.txtProfit6.TextAlign = HorizontalAlignment.Right;
			this.txtProfit6.UnderlineColor = Color.Red;
			this.txtProfit6.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit6.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver9
			//
			this.txtOver9.AcceptsReturn = true;
			this.txtOver9.BackColor = SystemColors.Window;
			this.txtOver9.Cursor = Cursors.IBeam;
			this.txtOver9.DataChanged = true;
			this.txtOver9.DataField = "ptotkf.cs9ovh";
			this.txtOver9.ForeColor = SystemColors.WindowText;
			this.txtOver9.HasChangeHistory = false;
			this.txtOver9.HasSecurity = false;
			this.txtOver9.HideCaret = false;
			this.txtOver9.IsGridTextBox = false;
			this.txtOver9.KillF7Default = false;
			this.txtOver9.Location = new Point(2, 217);
			this.txtOver9.MaxLength = 0;
			this.txtOver9.Name = "txtOver9";
			this.txtOver9.RightToLeft = RightToLeft.No;
			this.txtOver9.SelectTextOnEnter = true;
			this.txtOver9.Size = new Size(90, 23);
			this.txtOver9.SuppressMessages = false;
			this.txtOver9.SuppressSelectOnFocus = false;
			this.txtOver9.TabIndex = 9;
			this.txtOver9.Tag = "9";
			this.txtOver9.TextAlign = HorizontalAlignment.Right;
			this.txtOver9.UnderlineColor = Color.Red;
			this.txtOver9.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver9.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver8
			//
			this.txtOver8.AcceptsReturn = true;
			this.txtOver8.BackColor = SystemColors.Window;
			this.txtOver8.Cursor = Cursors.IBeam;
			this.txtOver8.DataChanged = true;
			this.txtOver8.DataField = "ptotkf.cs8ovh";
			this.txtOver8.ForeColor = SystemColors.WindowText;
			this.txtOver8.HasChangeHistory = false;
			this.txtOver8.HasSecurity = false;
			this.txtOver8.HideCaret = false;
			this.txtOver8.IsGridTextBox = false;
			this.txtOver8.KillF7Default = false;
			this.txtOver8.Location = new Point(2, 190);
			this.txtOver8.MaxLength = 0;
			this.txtOver8.Name = "txtOver8";
			this.txtOver8.RightToLeft = RightToLeft.No;
			this.txtOver8.SelectTextOnEnter = true;
			this.txtOver8.Size = new Size(90, 23);
			this.txtOver8.SuppressMessages = false;
			this.txtOver8.SuppressSelectOnFocus = false;
			this.txtOver8.TabIndex = 8;
			this.txtOver8.Tag = "8";
			this.txtOver8.TextAlign = HorizontalAlignment.Right;
			this.txtOver8.UnderlineColor = Color.Red;
			this.txtOver8.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver8.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver7
			//
			this.txtOver7.AcceptsReturn = true;
			this.txtOver7.BackColor = SystemColors.Window;
			this.txtOver7.Cursor = Cursors.IBeam;
			this.txtOver7.DataChanged = true;
			this.txtOver7.DataField = "ptotkf.cs7ovh";
			this.txtOver7.ForeColor = SystemColors.WindowText;
			this.txtOver7.HasChangeHistory = false;
			this.txtOver7.HasSecurity = false;
			this.txtOver7.HideCaret = false;
			this.txtOver7.IsGridTextBox = false;
			this.txtOver7.KillF7Default = false;
			this.txtOver7.Location = new Point(2, 163);
			this.txtOver7.MaxLength = 0;
			this.txtOver7.Name = "txtOver7";
			this.txtOver7.RightToLeft = RightToLeft.No;
			this.txtOver7.SelectTextOnEnter = true;
			this.txtOver7.Size = new Size(90, 23);
			this.txtOver7.SuppressMessages = false;
			this.txtOver7.SuppressSelectOnFocus = false;
			this.txtOver7.TabIndex = 7;
			this.txtOver7.Tag = "7";
			this.txtOver7.TextAlign = HorizontalAlignment.Right;
			this.txtOver7.UnderlineColor = Color.Red;
			this.txtOver7.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver7.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver6
			//
			this.txtOver6.AcceptsReturn = true;
			this.txtOver6.BackColor = SystemColors.Window;
			this.txtOver6.Cursor = Cursors.IBeam;
			this.txtOver6.DataChanged = true;
			this.txtOver6.DataField = "ptotkf.cs6ovh";
			this.txtOver6.ForeColor = SystemColors.WindowText;
			this.txtOver6.HasChangeHistory = false;
			this.txtOver6.HasSecurity = false;
			this.txtOver6.HideCaret = false;
			this.txtOver6.IsGridTextBox = false;
			this.txtOver6.KillF7Default = false;
			this.txtOver6.Location = new Point(2, 136);
			this.txtOver6.MaxLength = 0;
			this.txtOver6.Name = "txtOver6";
			this.txtOver6.RightToLeft = RightToLeft.No;
			this.txtOver6.SelectTextOnEnter = true;
			this.txtOver6.Size = new Size(90, 23);
			this.txtOver6.SuppressMessages = false;
			this.txtOver6.SuppressSelectOnFocus = false;
			this.txtOver6.TabIndex = 6;
			this.txtOver6.Tag = "6";
			this.txtOver6.TextAlign = HorizontalAlignment.Right;
			this.txtOver6.UnderlineColor = Color.Red;
			this.txtOver6.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver6.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit5
			//
			this.txtProfit5.AcceptsReturn = true;
			this.txtProfit5.BackColor = SystemColors.Window;
			this.txtProfit5.Cursor = Cursors.IBeam;
			this.txtProfit5.DataChanged = true;
			this.txtProfit5.DataField = "ptotkf.otrpft";
			this.txtProfit5.ForeColor = SystemColors.WindowText;
			this.txtProfit5.HasChangeHistory = false;
			this.txtProfit5.HasSecurity = false;
			this.txtProfit5.HideCaret = false;
			this.txtProfit5.IsGridTextBox = false;
			this.txtProfit5.KillF7Default = false;
			this.txtProfit5.Location = new Point(2, 109);
			this.txtProfit5.MaxLength = 0;
			this.txtProfit5.Name = "txtProfit5";
			this.txtProfit5.RightToLeft = RightToLeft.No;
			this.txtProfit5.SelectTextOnEnter = true;
			this.txtProfit5.Size = new Size(90, 23);
			this.txtProfit5.SuppressMessages = false;
			this.txtProfit5.SuppressSelectOnFocus = false;
			this.txtProfit5.TabIndex = 14;
			this.txtProfit5.Tag = "5";
			this.txtProfit5.TextAlign = HorizontalAlignment.Right;
			this.txtProfit5.UnderlineColor = Color.Red;
			this.txtProfit5.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit5.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit4
			//
			this.txtProfit4.AcceptsReturn = true;
			this.txtProfit4.BackColor = SystemColors.Window;
			this.txtProfit4.Cursor = Cursors.IBeam;
			this.txtProfit4.DataChanged = true;
			this.txtProfit4.DataField = "ptotkf.subpft";
			this.txtProfit4.ForeColor = SystemColors.WindowText;
			this.txtProfit4.HasChangeHistory = false;
			this.txtProfit4.HasSecurity = false;
			this.txtProfit4.HideCaret = false;
			this.txtProfit4.IsGridTextBox = false;
			this.txtProfit4.KillF7Default = false;
			this.txtProfit4.Location = new Point(2, 82);
			this.txtProfit4.MaxLength = 0;
			this.txtProfit4.Name = "txtProfit4";
			this.txtProfit4.RightToLeft = RightToLeft.No;
			this.txtProfit4.SelectTextOnEnter = true;
			this.txtProfit4.Size = new Size(90, 23);
			this.txtProfit4.SuppressMessages = false;
			this.txtProfit4.SuppressSelectOnFocus = false;
			this.txtProfit4.TabIndex = 13;
			this.txtProfit4.Tag = "4";
			this.txtProfit4.TextAlign = HorizontalAlignment.Right;
			this.txtProfit4.UnderlineColor = Color.Red;
			this.txtProfit4.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit4.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit3
			//
			this.txtProfit3.AcceptsReturn = true;
			this.txtProfit3.BackColor = SystemColors.Window;
			this.txtProfit3.Cursor = Cursors.IBeam;
			this.txtProfit3.DataChanged = true;
			this.txtProfit3.DataField = "ptotkf.eqppft";
			this.txtProfit3.ForeColor = SystemColors.WindowText;
			this.txtProfit3.HasChangeHistory = false;
			this.txtProfit3.HasSecurity = false;
			this.txtProfit3.HideCaret = false;
			this.txtProfit3.IsGridTextBox = false;
			this.txtProfit3.KillF7Default = false;
			this.txtProfit3.Location = new Point(2, 55);
			this.txtProfit3.MaxLength = 0;
			this.txtProfit3.Name = "txtProfit3";
			this.txtProfit3.RightToLeft = RightToLeft.No;
			this.txtProfit3.SelectTextOnEnter = true;
			this.txtProfit3.Size = new Size(90, 23);
			this.txtProfit3.SuppressMessages = false;
			this.txtProfit3.SuppressSelectOnFocus = false;
			this.txtProfit3.TabIndex = 12;
			this.txtProfit3.Tag = "3";
			this.txtProfit3.TextAlign = HorizontalAlignment.Right;
			this.txtProfit3.UnderlineColor = Color.Red;
			this.txtProfit3.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit3.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit2
			//
			this.txtProfit2.AcceptsReturn = true;
			this.txtProfit2.BackColor = SystemColors.Window;
			this.txtProfit2.Cursor = Cursors.IBeam;
			this.txtProfit2.DataChanged = true;
			this.txtProfit2.DataField = "ptotkf.labpft";
			this.txtProfit2.ForeColor = SystemColors.WindowText;
			this.txtProfit2.HasChangeHistory = false;
			this.txtProfit2.HasSecurity = false;
			this.txtProfit2.HideCaret = false;
			this.txtProfit2.IsGridTextBox = false;
			this.txtProfit2.KillF7Default = false;
			this.txtProfit2.Location = new Point(2, 28);
			this.txtProfit2.MaxLength = 0;
			this.txtProfit2.Name = "txtProfit2";
			this.txtProfit2.RightToLeft = RightToLeft.No;
			this.txtProfit2.SelectTextOnEnter = true;
			this.txtProfit2.Size = new Size(90, 23);
			this.txtProfit2.SuppressMessages = false;
			this.txtProfit2.SuppressSelectOnFocus = false;
			this.txtProfit2.TabIndex = 11;
			this.txtProfit2.Tag = "2";
			this.txtProfit2.TextAlign = HorizontalAlignment.Right;
			this.txtProfit2.UnderlineColor = Color.Red;
			this.txtProfit2.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit2.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtProfit1
			//
			this.txtProfit1.AcceptsReturn = true;
			this.txtProfit1.BackColor = SystemColors.Window;
			this.txtProfit1.Cursor = Cursors.IBeam;
			this.txtProfit1.DataChanged = true;
			this.txtProfit1.DataField = "ptotkf.matpft";
			this.txtProfit1.ForeColor = SystemColors.WindowText;
			this.txtProfit1.HasChangeHistory = false;
			this.txtProfit1.HasSecurity = false;
			this.txtProfit1.HideCaret = false;
			this.txtProfit1.IsGridTextBox = false;
			this.txtProfit1.KillF7Default = false;
			this.txtProfit1.Location = new Point(2, 1);
			this.txtProfit1.MaxLength = 0;
			this.txtProfit1.Name = "txtProfit1";
			this.txtProfit1.RightToLeft = RightToLeft.No;
			this.txtProfit1.SelectTextOnEnter = true;
			this.txtProfit1.Size = new Size(90, 23);
			this.txtProfit1.SuppressMessages = false;
			this.txtProfit1.SuppressSelectOnFocus = false;
			this.txtProfit1.TabIndex = 10;
			this.txtProfit1.Tag = "1";
			this.txtProfit1.TextAlign = HorizontalAlignment.Right;
			this.txtProfit1.UnderlineColor = Color.Red;
			this.txtProfit1.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtProfit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtProfit1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtProfit1.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver5
			//
			this.txtOver5.AcceptsReturn = true;
			this.txtOver5.BackColor = SystemColors.Window;
			this.txtOver5.Cursor = Cursors.IBeam;
			this.txtOver5.DataChanged = true;
			this.txtOver5.DataField = "ptotkf.otrovh";
			this.txtOver5.ForeColor = SystemColors.WindowText;
			this.txtOver5.HasChangeHistory = false;
			this.txtOver5.HasSecurity = false;
			this.txtOver5.HideCaret = false;
			this.txtOver5.IsGridTextBox = false;
			this.txtOver5.KillF7Default = false;
			this.txtOver5.Location = new Point(2, 109);
			this.txtOver5.MaxLength = 0;
			this.txtOver5.Name = "txtOver5";
			this.txtOver5.RightToLeft = RightToLeft.No;
			this.txtOver5.SelectTextOnEnter = true;
			this.txtOver5.Size = new Size(90, 23);
			this.txtOver5.SuppressMessages = false;
			this.txtOver5.SuppressSelectOnFocus = false;
			this.txtOver5.TabIndex = 5;
			this.txtOver5.Tag = "5";
			this.txtOver5.TextAlign = HorizontalAlignment.Right;
			this.txtOver5.UnderlineColor = Color.Red;
			this.txtOver5.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver5.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver4
			//
			this.txtOver4.AcceptsReturn = true;
			this.txtOver4.BackColor = SystemColors.Window;
			this.txtOver4.Cursor = Cursors.IBeam;
			this.txtOver4.DataChanged = true;
			this.txtOver4.DataField = "ptotkf.subovh";
			this.txtOver4.ForeColor = SystemColors.WindowText;
			this.txtOver4.HasChangeHistory = false;
			this.txtOver4.HasSecurity = false;
			this.txtOver4.HideCaret = false;
			this.txtOver4.IsGridTextBox = false;
			this.txtOver4.KillF7Default = false;
			this.txtOver4.Location = new Point(2, 82);
			this.txtOver4.MaxLength = 0;
			this.txtOver4.Name = "txtOver4";
			this.txtOver4.RightToLeft = RightToLeft.No;
			this.txtOver4.SelectTextOnEnter = true;
			this.txtOver4.Size = new Size(90, 23);
			this.txtOver4.SuppressMessages = false;
			this.txtOver4.SuppressSelectOnFocus = false;
			this.txtOver4.TabIndex = 4;
			this.txtOver4.Tag = "4";
			this.txtOver4.TextAlign = HorizontalAlignment.Right;
			this.txtOver4.UnderlineColor = Color.Red;
			this.txtOver4.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver4.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver3
			//
			this.txtOver3.AcceptsReturn = true;
			this.txtOver3.BackColor = SystemColors.Window;
			this.txtOver3.Cursor = Cursors.IBeam;
			this.txtOver3.DataChanged = true;
			this.txtOver3.DataField = "ptotkf.eqpovh";
			this.txtOver3.ForeColor = SystemColors.WindowText;
			this.txtOver3.HasChangeHistory = false;
			this.txtOver3.HasSecurity = false;
			this.txtOver3.HideCaret = false;
			this.txtOver3.IsGridTextBox = false;
			this.txtOver3.KillF7Default = false;
			this.txtOver3.Location = new Point(2, 55);
			this.txtOver3.MaxLength = 0;
			this.txtOver3.Name = "txtOver3";
			this.txtOver3.RightToLeft = RightToLeft.No;
			this.txtOver3.SelectTextOnEnter = true;
			this.txtOver3.Size = new Size(90, 23);
			this.txtOver3.SuppressMessages = false;
			this.txtOver3.SuppressSelectOnFocus = false;
			this.txtOver3.TabIndex = 3;
			this.txtOver3.Tag = "3";
			this.txtOver3.TextAlign = HorizontalAlignment.Right;
			this.txtOver3.UnderlineColor = Color.Red;
			this.txtOver3.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver3.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver2
			//
			this.txtOver2.AcceptsReturn = true;
			this.txtOver2.BackColor = SystemColors.Window;
			this.txtOver2.Cursor = Cursors.IBeam;
			this.txtOver2.DataChanged = true;
			this.txtOver2.DataField = "ptotkf.labovh";
			this.txtOver2.ForeColor = SystemColors.WindowText;
			this.txtOver2.HasChangeHistory = false;
			this.txtOver2.HasSecurity = false;
			this.txtOver2.HideCaret = false;
			this.txtOver2.IsGridTextBox = false;
			this.txtOver2.KillF7Default = false;
			this.txtOver2.Location = new Point(2, 28);
			this.txtOver2.MaxLength = 0;
			this.txtOver2.Name = "txtOver2";
			this.txtOver2.RightToLeft = RightToLeft.No;
			this.txtOver2.SelectTextOnEnter = true;
			this.txtOver2.Size = new Size(90, 23);
			this.txtOver2.SuppressMessages = false;
			this.txtOver2.SuppressSelectOnFocus = false;
			this.txtOver2.TabIndex = 2;
			this.txtOver2.Tag = "2";
			this.txtOver2.TextAlign = HorizontalAlignment.Right;
			this.txtOver2.UnderlineColor = Color.Red;
			this.txtOver2.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver2.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// txtOver1
			//
			this.txtOver1.AcceptsReturn = true;
			this.txtOver1.BackColor = SystemColors.Window;
			this.txtOver1.Cursor = Cursors.IBeam;
			this.txtOver1.DataChanged = true;
			this.txtOver1.DataField = "ptotkf.matovh";
			this.txtOver1.ForeColor = SystemColors.WindowText;
			this.txtOver1.HasChangeHistory = false;
			this.txtOver1.HasSecurity = false;
			this.txtOver1.HideCaret = false;
			this.txtOver1.IsGridTextBox = false;
			this.txtOver1.KillF7Default = false;
			this.txtOver1.Location = new Point(2, 1);
			this.txtOver1.MaxLength = 0;
			this.txtOver1.Name = "txtOver1";
			this.txtOver1.RightToLeft = RightToLeft.No;
			this.txtOver1.SelectTextOnEnter = true;
			this.txtOver1.Size = new Size(90, 23);
			this.txtOver1.SuppressMessages = false;
			this.txtOver1.SuppressSelectOnFocus = false;
			this.txtOver1.TabIndex = 1;
			this.txtOver1.Tag = "1";
			this.txtOver1.TextAlign = HorizontalAlignment.Right;
			this.txtOver1.UnderlineColor = Color.Red;
			this.txtOver1.Enter += new System.EventHandler(this.onTextbox_Enter);
			this.txtOver1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onText_KeyDown);
			this.txtOver1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onText_KeyPress);
			this.txtOver1.Leave += new System.EventHandler(this.onTextbox_Leave);
			//
			// lblType9
			//
			this.lblType9.BackColor = SystemColors.Control;
			this.lblType9.Cursor = Cursors.Default;
			this.lblType9.ForeColor = SystemColors.WindowText;
			this.lblType9.Location = new Point(1, 268);
			this.lblType9.Name = "lblType9";
			this.lblType9.Size = new Size(135, 17);
			this.lblType9.TabIndex = 13;
			this.lblType9.Text = "User Def Type 9";
			this.lblType9.TextAlign = ContentAlignment.TopRight;
			//
			// lblType8
			//
			this.lblType8.BackColor = SystemColors.Control;
			this.lblType8.Cursor = Cursors.Default;
			this.lblType8.ForeColor = SystemColors.WindowText;
			this.lblType8.Location = new Point(1, 241);
			this.lblType8.Name = "lblType8";
			this.lblType8.Size = new Size(135, 17);
			this.lblType8.TabIndex = 12;
			this.lblType8.Text = "User Def Type 8";
			this.lblType8.TextAlign = ContentAlignment.TopRight;
			//
			// lblType7
			//
			this.lblType7.BackColor = SystemColors.Control;
			this.lblType7.Cursor = Cursors.Default;
			this.lblType7.ForeColor = SystemColors.WindowText;
			this.lblType7.Location = new Point(1, 214);
			this.lblType7.Name = "lblType7";
			this.lblType7.Size = new Size(135, 17);
			this.lblType7.TabIndex = 11;
			this.lblType7.Text = "User Def Type 7";
			this.lblType7.TextAlign = ContentAlignment.TopRight;
			//
			// lblType6
			//
			this.lblType6.BackColor = SystemColors.Control;
			this.lblType6.Cursor = Cursors.Default;
			this.lblType6.ForeColor = SystemColors.WindowText;
			this.lblType6.Location = new Point(1, 187);
			this.lblType6.Name = "lblType6";
			this.lblType6.Size = new Size(135, 17);
			this.lblType6.TabIndex = 10;
			this.lblType6.Text = "User Def Type 6";
			this.lblType6.TextAlign = ContentAlignment.TopRight;
			//
			// lblType5
			//
			this.lblType5.BackColor = SystemColors.Control;
			this.lblType5.Cursor = Cursors.Default;
			this.lblType5.ForeColor = SystemColors.WindowText;
			this.lblType5.Location = new Point(1, 160);
			this.lblType5.Name = "lblType5";
			this.lblType5.Size = new Size(135, 17);
			this.lblType5.TabIndex = 9;
			this.lblType5.Text = "Other";
			this.lblType5.TextAlign = ContentAlignment.TopRight;
			//
			// lblType4
			//
			this.lblType4.BackColor = SystemColors.Control;
			this.lblType4.Cursor = Cursors.Default;
			this.lblType4.ForeColor = SystemColors.WindowText;
			this.lblType4.Location = new Point(1, 133);
			this.lblType4.Name = "lblType4";
			this.lblType4.Size = new Size(135, 17);
			this.lblType4.TabIndex = 8;
			this.lblType4.Text = "Subcontract";
			this.lblType4.TextAlign = ContentAlignment.TopRight;
			//
			// lblType3
			//
			this.lblType3.BackColor = SystemColors.Control;
			this.lblType3.Cursor = Cursors.Default;
			this.lblType3.ForeColor = SystemColors.WindowText;
			this.lblType3.Location = new Point(1, 106);
			this.lblType3.Name = "lblType3";
			this.lblType3.Size = new Size(135, 17);
			this.lblType3.TabIndex = 7;
			this.lblType3.Text = "Equipment";
			this.lblType3.TextAlign = ContentAlignment.TopRight;
			//
			// lblType2
			//
			this.lblType2.BackColor = SystemColors.Control;
			this.lblType2.Cursor = Cursors.Default;
			this.lblType2.ForeColor = SystemColors.WindowText;
			this.lblType2.Location = new Point(1, 79);
			this.lblType2.Name = "lblType2";
			this.lblType2.Size = new Size(135, 17);
			this.lblType2.TabIndex = 6;
			this.lblType2.Text = "Labor";
			this.lblType2.TextAlign = ContentAlignment.TopRight;
			//
			// lblType1
			//
			this.lblType1.BackColor = SystemColors.Control;
			this.lblType1.Cursor = Cursors.Default;
			this.lblType1.ForeColor = SystemColors.WindowText;
			this.lblType1.Location = new Point(1, 52);
			this.lblType1.Name = "lblType1";
			this.lblType1.Size = new Size(135, 17);
			this.lblType1.TabIndex = 5;
			this.lblType1.Text = "Material";
			this.lblType1.TextAlign = ContentAlignment.TopRight;
			//
			// _Label2_1
			//
			this._Label2_1.AutoSize = true;
			this._Label2_1.BackColor = SystemColors.Control;
			this._Label2_1.Cursor = Cursors.Default;
			this._Label2_1.ForeColor = SystemColors.WindowText;
			this._Label2_1.Location = new Point(281, 30);
			this._Label2_1.Name = "_Label2_1";
			this._Label2_1.RightToLeft = RightToLeft.No;
			this._Label2_1.Size = new Size(49, 15);
			this._Label2_1.TabIndex = 15;
			this._Label2_1.Text = "Profit %";
			this._Label2_1.TextAlign = ContentAlignment.TopRight;
			//
			// _Label2_0
			//
			this._Label2_0.AutoSize = true;
			this._Label2_0.BackColor = SystemColors.Control;
			this._Label2_0.Cursor = Cursors.Default;
			this._Label2_0.ForeColor = SystemColors.WindowText;
			this._Label2_0.Location = new Point(161, 30);
			this._Label2_0.Name = "_Label2_0";
			this._Label2_0.RightToLeft = RightToLeft.No;
			this._Label2_0.Size = new Size(71, 15);
			this._Label2_0.TabIndex = 14;
			this._Label2_0.Text = "Overhead %";
			//
			// StatusBar1
			//
			this.StatusBar1.BackColor = SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
			this.StatusBar1.Location = new Point(0, 354);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
			this.StatusBar1.Size = new Size(360, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 4;
			//
			// StatuBar1
			//
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new Size(118, 17);
			this.StatuBar1.Text = "toolStripStatusLabel1";
			//
			// Btn_Update
			//
			this.Btn_Update.BackColor = SystemColors.Control;
			this.Btn_Update.Cursor = Cursors.Default;
			this.Btn_Update.ForeColor = SystemColors.ControlText;
			this.Btn_Update.Location = new Point(140, 314);
			this.Btn_Update.Name = "Btn_Update";
			this.Btn_Update.RightToLeft = RightToLeft.No;
			this.Btn_Update.Size = new Size(92, 25);
			this.Btn_Update.TabIndex = 2;
			this.Btn_Update.Text = "Update";
			this.Btn_Update.UseVisualStyleBackColor = true;
			this.Btn_Update.Click += new System.EventHandler(this.Btn_Update_Click);
			//
			// Btn_Cancel
			//
			this.Btn_Cancel.BackColor = SystemColors.Control;
			this.Btn_Cancel.Cursor = Cursors.Default;
			this.Btn_Cancel.DialogResult = DialogResult.Cancel;
			this.Btn_Cancel.ForeColor = SystemColors.ControlText;
			this.Btn_Cancel.Location = new Point(237, 314);
			this.Btn_Cancel.Name = "Btn_Cancel";
			this.Btn_Cancel.RightToLeft = RightToLeft.No;
			this.Btn_Cancel.Size = new Size(92, 25);
			this.Btn_Cancel.TabIndex = 3;
			this.Btn_Cancel.Text = "Cancel";
			this.Btn_Cancel.UseVisualStyleBackColor = true;
			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			//
			// pnlOverhead
			//
			this.pnlOverhead.Controls.Add(this.txtOver1);
			this.pnlOverhead.Controls.Add(this.txtOver2);
			this.pnlOverhead.Controls.Add(this.txtOver3);
			this.pnlOverhead.Controls.Add(this.txtOver4);
			this.pnlOverhead.Controls.Add(this.txtOver5);
			this.pnlOverhead.Controls.Add(this.txtOver6);
			this.pnlOverhead.Controls.Add(this.txtOver7);
			this.pnlOverhead.Controls.Add(this.txtOver8);
			this.pnlOverhead.Controls.Add(this.txtOver9);
			this.pnlOverhead.Location = new Point(139, 48);
			this.pnlOverhead.Name = "pnlOverhead";
			this.pnlOverhead.Size = new Size(94, 243);
			this.pnlOverhead.TabIndex = 0;
			//
			// pnlProfit
			//
			this.pnlProfit.Controls.Add(this.txtProfit1);
			this.pnlProfit.Controls.Add(this.txtProfit2);
			this.pnlProfit.Controls.Add(this.txtProfit3);
			this.pnlProfit.Controls.Add(this.txtProfit4);
			this.pnlProfit.Controls.Add(this.txtProfit5);
			this.pnlProfit.Controls.Add(this.txtProfit9);
			this.pnlProfit.Controls.Add(this.txtProfit6);
			this.pnlProfit.Controls.Add(this.txtProfit8);
			this.pnlProfit.Controls.Add(this.txtProfit7);
			this.pnlProfit.Location = new Point(236, 48);
			this.pnlProfit.Name = "pnlProfit";
			this.pnlProfit.Size = new Size(94, 243);
			this.pnlProfit.TabIndex = 1;
			//
			// TemplatesOverHeadProfit
			//
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.Btn_Cancel;
			this.ClientSize = new Size(360, 376);
			this.Controls.Add(this.pnlProfit);
			this.Controls.Add(this.pnlOverhead);
			this.Controls.Add(this.Btn_Update);
			this.Controls.Add(this.Btn_Cancel);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.lblType9);
			this.Controls.Add(this.lblType8);
			this.Controls.Add(this.lblType7);
			this.Controls.Add(this.lblType6);
			this.Controls.Add(this.lblType5);
			this.Controls.Add(this.lblType4);
			this.Controls.Add(this.lblType3);
			this.Controls.Add(this.lblType2);
			this.Controls.Add(this.lblType1);
			this.Controls.Add(this._Label2_1);
			this.Controls.Add(this._Label2_0);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TemplatesOverHeadProfit";
			this.Text = "Update Overhead/Profit by Cost Type";
			this.Load += new System.EventHandler(this.TemplatesOverHeadProfit_Load);
			this.Shown += new System.EventHandler(this.TemplatesOverHeadProfit_Shown);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlOverhead.ResumeLayout(false);
			this.pnlOverhead.PerformLayout();
			this.pnlProfit.ResumeLayout(false);
			this.pnlProfit.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
