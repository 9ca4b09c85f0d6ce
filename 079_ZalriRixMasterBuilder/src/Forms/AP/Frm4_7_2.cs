/*
 * Shows the credit cards held under a card issuer account chosen in a combo box, and opens the
 * card editor and charge or payment grids for them. Choosing an issuer refills the list from
 * active lgrsub rows, and each list item's text begins with the card's record number, which the
 * add, edit, charges and payments handlers read back with Str_Num_Val. Buttons forward to the
 * matching Options menu handlers with the menu item as sender, so every action passes the same
 * Tag-based security check. Charges and payments are built into tab-separated text with per-record
 * and grand totals, then handed to a shared grid form through GlobalConstants fields.
 */
#pragma warning disable 0108
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal class Frm4_7_2 : VbxForm
	{
		#region Form Data

		/// <summary>
		/// Edit counter passed by reference to Frm_Frm_Lod and Frm_Wnd_Clk; Shown sets it back to 0
		/// once its setup is done.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Copy of GlobalConstants.PmSave taken in Shown; the add and edit handlers write it back
		/// to PmSave before opening CreditCardAccounts, so that form sees the value as it was when
		/// this form was shown.
		/// </summary>
		private int FrmSave;

		/// <summary>
		/// Issuer account to preselect. It is read only in Shown, and only used when it is above 0
		/// and the combo has items.
		/// </summary>
		public decimal _AddCardIssuerAccount;

		#endregion

		#region Data Members

		/// <summary>
		/// Title text captured in Load before any change; Shown and Resize rebuild the window title
		/// from it rather than from the current text.
		/// </summary>
		private string formBasicCaption = string.Empty;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_AddCreditCard;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private MbListView listView1;
		private System.Windows.Forms.Button btnAddCard;
		private System.Windows.Forms.Button btnEditCard;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_EditCreditCard;
		/// <summary>
		/// Shared default instance handed out by DefInstance.
		/// </summary>
		private static Frm4_7_2 m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter runs the constructor, which tells the constructor
		/// to register itself as the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Shortcut buttons by index; only index 1 is filled, by InitializeBtn_Sht.
		/// </summary>
		public Button[] Btn_Sht = new Button[2];
		private Button _Btn_Sht_1;
		private VbxComboBox cmbCardIssuer;
		private System.Windows.Forms.ImageList imageList1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public VbxTextBox[] Text1 = new VbxTextBox[3];

		/// <summary>
		/// Returns the shared form, creating a new one when none exists or the last one was
		/// disposed, so a closed form is replaced on the next access; the setter replaces it
		/// directly.
		/// </summary>
		public static Frm4_7_2 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag makes the constructor store itself as the default instance; the
					// getter then assigns the same object again and marks it with mHasDefInstance.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm4_7_2();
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

		private System.Windows.Forms.Panel pnlButton;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		private System.Windows.Forms.Button btnPayments;
		private System.Windows.Forms.Button btnCharges;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Charges;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Payments;
		#endregion

		#region Construction and Designer

		/// <summary>
		/// Registers this object as the default instance only when none exists yet, either because
		/// DefInstance is constructing it or because this type declares the program's entry point;
		/// any other instance stays separate from DefInstance.
		/// </summary>
		public Frm4_7_2()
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
						// The start-up form becomes its own default instance
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						// A failure in the entry point check is logged, and construction still
						// goes on to build the controls.
						Sage.Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}

			InitializeComponent();
			// Btn_Sht can only be filled after InitializeComponent has created _Btn_Sht_1.
			InitializeBtn_Sht();
		}

		/// <summary>
		/// Disposes the designer container, with the tooltip and image list registered in it, then
		/// the base form.
		/// </summary>
		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Designer layout. Each Options menu item carries the same Tag as its matching button, and
		/// the menu Tag is the key the handlers pass to FormActionRestrictedSecurity. Charges and
		/// Payments start disabled until a card is selected, and the one-pixel-wide image list
		/// gives list rows a 16-pixel image height without visible icons.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnAddCard = new System.Windows.Forms.Button();
			this.btnEditCard = new System.Windows.Forms.Button();
			this._Btn_Sht_1 = new System.Windows.Forms.Button();
			this.btnCharges = new System.Windows.Forms.Button();
			this.btnPayments = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AddCreditCard = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditCreditCard = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Charges = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Payments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.listView1 = new MbListView(this.components);
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cmbCardIssuer = new VbxComboBox();
			this.pnlButton = new System.Windows.Forms.Panel();
			this.MainMenu1.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.pnlButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnAddCard
			// 
			this.btnAddCard.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnAddCard.BackColor = System.Drawing.SystemColors.Control;
			this.btnAddCard.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnAddCard.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnAddCard.Location = new System.Drawing.Point(56, 10);
			this.btnAddCard.Name = "btnAddCard";
			this.btnAddCard.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnAddCard.Size = new System.Drawing.Size(90, 25);
			this.btnAddCard.TabIndex = 2;
			this.btnAddCard.Tag = "mscfld.47200a";
			this.btnAddCard.Text = "Add Card";
			this.ToolTip1.SetToolTip(this.btnAddCard, "Adds a Credit Card to the Card Issuer Account");
			this.btnAddCard.UseVisualStyleBackColor = true;
			this.btnAddCard.Click += new System.EventHandler(this.btnAddCard_Click);
			// 
			// btnEditCard
			// 
			this.btnEditCard.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnEditCard.BackColor = System.Drawing.SystemColors.Control;
			this.btnEditCard.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnEditCard.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnEditCard.Location = new System.Drawing.Point(150, 10);
			this.btnEditCard.Name = "btnEditCard";
			this.btnEditCard.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnEditCard.Size = new System.Drawing.Size(90, 25);
			this.btnEditCard.TabIndex = 3;
			this.btnEditCard.Tag = "mscfld.47200b";
			this.btnEditCard.Text = "Edit Card";
			this.ToolTip1.SetToolTip(this.btnEditCard, "Edits the selected Credit Card");
			this.btnEditCard.UseVisualStyleBackColor = true;
			this.btnEditCard.Click += new System.EventHandler(this.btnEditCard_Click);
			// 
			// _Btn_Sht_1
			// 
			this._Btn_Sht_1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._Btn_Sht_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Sht_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Sht_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Sht_1.FlatAppearance.BorderSize = 0;
			this._Btn_Sht_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Sht_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Sht_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Sht_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Sht_1.Image = Properties.Resources.Shortcut;
			this._Btn_Sht_1.Location = new System.Drawing.Point(425, 50);
			this._Btn_Sht_1.Name = "_Btn_Sht_1";
			this._Btn_Sht_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_1.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_1.TabIndex = 93;
			this._Btn_Sht_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Sht_1, "View/Add records");
			this._Btn_Sht_1.UseVisualStyleBackColor = false;
			this._Btn_Sht_1.Click += new System.EventHandler(this.Btn_Sht_Click);
			// 
			// btnCharges
			// 
			this.btnCharges.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnCharges.BackColor = System.Drawing.SystemColors.Control;
			this.btnCharges.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCharges.Enabled = false;
			this.btnCharges.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCharges.Location = new System.Drawing.Point(244, 10);
			this.btnCharges.Name = "btnCharges";
			this.btnCharges.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCharges.Size = new System.Drawing.Size(90, 25);
			this.btnCharges.TabIndex = 4;
			this.btnCharges.Tag = "mscfld.47200c";
			this.btnCharges.Text = "Charges";
			this.ToolTip1.SetToolTip(this.btnCharges, "View charges for the selected Credit Card");
			this.btnCharges.UseVisualStyleBackColor = true;
			this.btnCharges.Click += new System.EventHandler(this.btnCharges_Click);
			// 
			// btnPayments
			// 
			this.btnPayments.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnPayments.BackColor = System.Drawing.SystemColors.Control;
			this.btnPayments.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnPayments.Enabled = false;
			this.btnPayments.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPayments.Location = new System.Drawing.Point(338, 10);
			this.btnPayments.Name = "btnPayments";
			this.btnPayments.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnPayments.Size = new System.Drawing.Size(90, 25);
			this.btnPayments.TabIndex = 5;
			this.btnPayments.Tag = "mscfld.47200d";
			this.btnPayments.Text = "Payments";
			this.ToolTip1.SetToolTip(this.btnPayments, "View payments for the selected Credit Card");
			this.btnPayments.UseVisualStyleBackColor = true;
			this.btnPayments.Click += new System.EventHandler(this.btnPayments_Click);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_File,
			this.Mnu_View,
			this.Mnu_Options,
			this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(489, 24);
			this.MainMenu1.TabIndex = 8;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(93, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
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
			this.Mnu_AddCreditCard,
			this.Mnu_EditCreditCard,
			this.Mnu_Charges,
			this.Mnu_Payments});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_AddCreditCard
			// 
			this.Mnu_AddCreditCard.Name = "Mnu_AddCreditCard";
			this.Mnu_AddCreditCard.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
			this.Mnu_AddCreditCard.Size = new System.Drawing.Size(205, 22);
			this.Mnu_AddCreditCard.Tag = "mscfld.47200a";
			this.Mnu_AddCreditCard.Text = "&Add Credit Card";
			this.Mnu_AddCreditCard.Click += new System.EventHandler(this.Mnu_AddCreditCard_Click);
			// 
			// Mnu_EditCreditCard
			// 
			this.Mnu_EditCreditCard.Name = "Mnu_EditCreditCard";
			this.Mnu_EditCreditCard.Size = new System.Drawing.Size(205, 22);
			this.Mnu_EditCreditCard.Tag = "mscfld.47200b";
			this.Mnu_EditCreditCard.Text = "&Edit Credit Card";
			this.Mnu_EditCreditCard.Click += new System.EventHandler(this.Mnu_EditCreditCard_Click);
			// 
			// Mnu_Charges
			// 
			this.Mnu_Charges.Enabled = false;
			this.Mnu_Charges.Name = "Mnu_Charges";
			this.Mnu_Charges.Size = new System.Drawing.Size(205, 22);
			this.Mnu_Charges.Tag = "mscfld.47200c";
			this.Mnu_Charges.Text = "&Charges";
			this.Mnu_Charges.Click += new System.EventHandler(this.Mnu_Charges_Click);
			// 
			// Mnu_Payments
			// 
			this.Mnu_Payments.Enabled = false;
			this.Mnu_Payments.Name = "Mnu_Payments";
			this.Mnu_Payments.Size = new System.Drawing.Size(205, 22);
			this.Mnu_Payments.Tag = "mscfld.47200d";
			this.Mnu_Payments.Text = "&Payments";
			this.Mnu_Payments.Click += new System.EventHandler(this.Mnu_Payments_Click);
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
			this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 305);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(489, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 85;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(474, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listView1
			// 
			this.listView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.IsDoubleBuffered = false;
			this.listView1.LabelEdit = true;
			this.listView1.Location = new System.Drawing.Point(57, 84);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.ShowGroups = false;
			this.listView1.Size = new System.Drawing.Size(370, 162);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ScrollEvent += new System.EventHandler(this.listView1_ScrollEvent);
			this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listView1.Enter += new System.EventHandler(this.listView1_Enter);
			this.listView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView1_KeyPress);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Credit Cards";
			this.columnHeader1.Width = 366;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cmbCardIssuer
			// 
			this.cmbCardIssuer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmbCardIssuer.BackColor = System.Drawing.SystemColors.Window;
			this.cmbCardIssuer.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbCardIssuer.DataChanged = false;
			this.cmbCardIssuer.DataField = "mscfld.lgrcrd";
			this.cmbCardIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCardIssuer.DropDownStyleIsDropDown = false;
			this.cmbCardIssuer.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbCardIssuer.HasChangeHistory = false;
			this.cmbCardIssuer.HasSecurity = false;
			this.cmbCardIssuer.IntegralHeight = false;
			this.cmbCardIssuer.Location = new System.Drawing.Point(230, 50);
			this.cmbCardIssuer.Name = "cmbCardIssuer";
			this.cmbCardIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbCardIssuer.Size = new System.Drawing.Size(196, 23);
			this.cmbCardIssuer.TabIndex = 0;
			this.cmbCardIssuer.Tag = "";
			this.cmbCardIssuer.SelectedIndexChanged += new System.EventHandler(this.cmbCardIssuer_SelectedIndexChanged);
			this.cmbCardIssuer.Enter += new System.EventHandler(this.cmbCardIssuer_Enter);
			this.cmbCardIssuer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCardIssuer_KeyDown);
			this.cmbCardIssuer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCardIssuer_KeyPress);
			// 
			// pnlButton
			// 
			this.pnlButton.Controls.Add(this.btnPayments);
			this.pnlButton.Controls.Add(this.btnCharges);
			this.pnlButton.Controls.Add(this.btnEditCard);
			this.pnlButton.Controls.Add(this.btnAddCard);
			this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButton.Location = new System.Drawing.Point(0, 245);
			this.pnlButton.Name = "pnlButton";
			this.pnlButton.Size = new System.Drawing.Size(489, 60);
			this.pnlButton.TabIndex = 94;
			// 
			// Frm4_7_2
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(489, 327);
			this.Controls.Add(this.pnlButton);
			this.Controls.Add(this.cmbCardIssuer);
			this.Controls.Add(this._Btn_Sht_1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 18002;
			this.Icon = Properties.Resources.ProductIcon;
			this.KeyPreview = false;
			this.Location = new System.Drawing.Point(243, 141);
			this.MinimumSize = new System.Drawing.Size(505, 269);
			this.Name = "Frm4_7_2";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "4-7-2 Credit Cards";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm4_7_2_FormClosed);
			this.Load += new System.EventHandler(this.Frm4_7_2_Load);
			this.Shown += new System.EventHandler(this.Frm4_7_2_Shown);
			this.Resize += new System.EventHandler(this.Frm4_7_2_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlButton.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[1] = _Btn_Sht_1;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Closing raises FormClosed, which unregisters the form through Frm_Unl_Glb.
		/// </summary>
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		/// <summary>
		/// Disables editing until a card is selected again, then refills the issuer combo.
		/// </summary>
		void Build_List()
		{
			btnEditCard.Enabled = false;

			UIManagement.FormManager.PopulateCardIssuerCombo(cmbCardIssuer);
		}

		/// <summary>
		/// Each new issuer choice opens a connection just for the reload and disposes it
		/// afterwards.
		/// </summary>
		void cmbCardIssuer_SelectedIndexChanged(object sender, EventArgs e)
		{
			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				this.PopulateCardList(connection);
		}

		/// <summary>
		/// Clears the card list and, when the issuer value read from the combo text is above 0,
		/// fills it with that issuer's lgrsub rows that are not inactive, in record order. Zero, or
		/// text without a number, leaves the list empty.
		/// </summary>
		void PopulateCardList(RENBEREN.SQL.Connection connection)
		{
			listView1.Items.Clear();

			decimal ctract = StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text);

			if (ctract > 0)
			{
				string fields = "recnum,lngnme";
				string query = "Select " + fields + " From lgrsub where lgrsub.ctract = " + ctract.ToString() + " And lgrsub.inactv = 0 ORDER BY lgrsub.recnum";
				string[] lvwData = new string[4];

				DataAccess.RowData rowData = connection.ReadData(query);

				var fieldDataResult = rowData.GetFieldData();

				foreach (var fieldData in fieldDataResult)
				{
					lvwData = StringUtilities.MBString.ConvertToStringArray(fieldData);

					// Item text is the record number, a dash and the long name, for example 12 -
					// Travel; the other handlers read 12 back from this text.
					var item = new System.Windows.Forms.ListViewItem(lvwData[1] + " - " + lvwData[2]);
					listView1.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Runs the setup that needs the loaded form: title, saved PmSave, the issuer list and the
		/// optional default issuer.
		/// </summary>
		private void Frm4_7_2_Shown(object sender, EventArgs e)
		{
			// Title with dynamic title and version
			this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
						
			FrmSave = GlobalConstants.PmSave;			

			Build_List();

			// The preselect is skipped when no issuers were loaded or no account above 0 was
			// supplied.
			if ((cmbCardIssuer.Items.Count > 0) && _AddCardIssuerAccount > 0)
			{
				ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer, _AddCardIssuerAccount.ToString());
			}

			// Reset last, so anything counted while the list was built and the default issuer
			// chosen is not kept as a change.
			Changes = 0;
		}

		/// <summary>
		/// Opens help at this form's HelpContextID; the help manager is disposed as soon as
		/// ShowHelp returns.
		/// </summary>
		public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			using (var helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}

		public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
		{

		}

		/// <summary>
		/// Passes the menu item, not the button, as sender, so the handler's cast and Tag security
		/// check work; focus then returns to the list.
		/// </summary>
		private void btnAddCard_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            Mnu_AddCreditCard_Click(Mnu_AddCreditCard, eventArgs);
			UIManagement.FormManager.Frm_Set_Fcs(listView1);
		}			

		/// <summary>
		/// Same forwarding as Add, with the Edit menu item as sender.
		/// </summary>
		private void btnEditCard_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            Mnu_EditCreditCard_Click(Mnu_EditCreditCard, eventArgs);
			UIManagement.FormManager.Frm_Set_Fcs(listView1);
		}

		private void Frm4_7_2_FormClosed(object sender, FormClosedEventArgs e)
		{
			UIManagement.FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Double-clicking a row edits it through the same path as the Edit menu, security check
		/// included.
		/// </summary>
		private void listView1_DoubleClick(Object sender, EventArgs eventArgs)
		{
            Mnu_EditCreditCard_Click(Mnu_EditCreditCard, eventArgs);
		}

		/// <summary>
		/// Edit, Charges and Payments are enabled in button and menu pairs only while a row is
		/// selected; with MultiSelect off there is at most one.
		/// </summary>
		private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				btnEditCard.Enabled = true;
                Mnu_EditCreditCard.Enabled = true;
				btnCharges.Enabled = true;
				Mnu_Charges.Enabled = true;
				btnPayments.Enabled = true;
				Mnu_Payments.Enabled = true;
			}
			else
			{
				btnEditCard.Enabled = false;
				Mnu_EditCreditCard.Enabled = false;
				btnCharges.Enabled = false;
				Mnu_Charges.Enabled = false;
				btnPayments.Enabled = false;
				Mnu_Payments.Enabled = false;
			}
		}

		/// <summary>
		/// Needs a menu item as sender: its Tag goes to FormActionRestrictedSecurity, and a
		/// restricted result ends the handler. Then an issuer must be chosen; without one a message
		/// is shown and focus moves to the combo.
		/// </summary>
		private void Mnu_AddCreditCard_Click(System.Object sender, System.EventArgs eventArgs)
		{
            bool isTempRestricted = false;
            if (((System.Windows.Forms.ToolStripMenuItem)sender).Tag != null)
            {
                isTempRestricted = UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString());

                if (isTempRestricted)
                    return;
            }

			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text) == 0)
				{
					Messaging.MBMessageBox.mbMsgBox("You need to select a Card Issuer Account before adding credit cards.");
					UIManagement.FormManager.Frm_Set_Fcs(cmbCardIssuer);
					return;
				}

				GlobalConstants.PmSave = FrmSave;

				// Record 0 marks no existing card; the issuer account comes from the combo.
				CreditCardAccounts.DefInstance._CreditCardRecord = 0;

				CreditCardAccounts.DefInstance._CCIssuerAcount = StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text);

				UIManagement.FormManager.Frm_Shw_Frm(CreditCardAccounts.DefInstance, 1);

				// The list is reloaded after Frm_Shw_Frm returns, so it reflects what the editor
				// saved.
				PopulateCardList(connection);
			}
		}

        /// <summary>
        /// Same security gate as Add, then opens CreditCardAccounts for the selected card. The
        /// record number comes from the first selected item's text; with no selection it stays 0,
        /// the same value Add passes. No issuer check is made here.
        /// </summary>
        private void Mnu_EditCreditCard_Click(System.Object sender, System.EventArgs e)
        {
            bool isTempRestricted = false;
            if (((System.Windows.Forms.ToolStripMenuItem)sender).Tag != null)
            {
                isTempRestricted = UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString());

                if (isTempRestricted)
                    return;
            }

			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				GlobalConstants.PmSave = FrmSave;
				decimal CreditCardRecord = default(decimal);

				foreach (ListViewItem item in listView1.SelectedItems)
				{
					CreditCardRecord = StringUtilities.MBString.Str_Num_Val(item.Text);
					break;
				}

				CreditCardAccounts.DefInstance._CreditCardRecord = CreditCardRecord;

				CreditCardAccounts.DefInstance._CCIssuerAcount = StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text);

				UIManagement.FormManager.Frm_Shw_Frm(CreditCardAccounts.DefInstance, 1);

				PopulateCardList(connection);

				UIManagement.FormManager.Frm_Set_Fcs(listView1);

				// The reload cleared the selection, so the actions stay disabled until the user
				// picks a row again.
				btnEditCard.Enabled = false;
				Mnu_EditCreditCard.Enabled = false;
				btnCharges.Enabled = false;
				Mnu_Charges.Enabled = false;
				btnPayments.Enabled = false;
				Mnu_Payments.Enabled = false;
			}
		}

		void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			UIManagement.FormManager.Frm_Wnd_Clk(Text1[1], ref Changes);
		}

		/// <summary>
		/// Opens Frm4_7_1 only when Dbs_Vfy_Grp with 4, 7 and 1 returns non-zero, disposing it once
		/// Frm_Shw_Frm returns. Either way the combo is then refilled.
		/// </summary>
		void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Frm4_7_1 ViewX = null;
				if (Data.DBFunctions.Dbs_Vfy_Grp(connection, 4, 7, 1) != 0)
				{
					using (ViewX = new Frm4_7_1())
					{
						UIManagement.FormManager.Frm_Shw_Frm(ViewX, 1);
					}
				}

				// Read before the refill so the previous choice can be selected again afterwards,
				// when it was above 0.
				decimal CurCtrlAct = StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text);

				UIManagement.FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

				if (CurCtrlAct > 0)
				{
					UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer, CurCtrlAct.ToString());
				}
			}
		}

		#region Standard Form Events
		private void Frm4_7_2_Load(object sender, System.EventArgs e)
		{
			// Store original window title
			formBasicCaption = this.Text;

			// Frm_Frm_Lod receives the change counter and the mscfld prefix that the control Tags
			// and the combo's DataField share.
			UIManagement.FormManager.Frm_Frm_Lod(ref Changes, "mscfld", this);
			// Make sure the list view occupies the entire space that's available
			// This needs to happen here because the form doesn't resize until it's loaded.
			listView1.Height = pnlButton.Top - listView1.Top;

            //Position the shortcut button for the combo box
            _Btn_Sht_1.Left = cmbCardIssuer.Left + cmbCardIssuer.Width;

            //Remove view menu option for non supervisors
            if (!(ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr)))
                MainMenu1.Items.RemoveByKey("Mnu_View");

            //Initialize security events
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                // A View menu removed above is no longer in Items and is not hooked; only
                // dropdowns holding tagged leaf items receive the key handler.
                AddMenuItemHandlers(menuItem);
            }

			// Set Form's windows state
			this.WindowState = UIManagement.FormManager.GetDefaultWindowState(this);
		}

		private void cmbCardIssuer_Enter(object sender, System.EventArgs eventArgs)
		{
			UIManagement.FormManager.Frm_Cmb_Gfc(cmbCardIssuer);
		}

		/// <summary>
		/// The key code goes to Frm_Cmb_Dwn by reference as an int.
		/// </summary>
		private void cmbCardIssuer_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			UIManagement.FormManager.Frm_Cmb_Dwn(cmbCardIssuer, ref KeyCode);
		}

		/// <summary>
		/// Frm_Cmb_Prs may rewrite the character; a result of 0 marks the key handled so it is
		/// discarded, and the resulting character is written back in both cases.
		/// </summary>
		private void cmbCardIssuer_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);

			//handle empty key press, wrong characters key operations
			if (KeyAscii == (int)Keys.None)
				eventArgs.Handled = true;

			eventArgs.KeyChar = (Char)KeyAscii;
		}

		/// <summary>
		/// Entering the list clears the status bar label text.
		/// </summary>
		private void listView1_Enter(object sender, EventArgs e)
		{
			this.StatusBar1.Items[0].Text = string.Empty;
		}

		/// <summary>
		/// Escape in the list is turned into a click on the File menu item.
		/// </summary>
		private void listView1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
				this.Mnu_File.PerformClick();
		}

		/// <summary>
		/// The list view's own scroll event triggers a full repaint.
		/// </summary>
		private void listView1_ScrollEvent(object sender, EventArgs e)
		{
			listView1.Refresh();
		}

		/// <summary>
		/// The title is fitted to the new width from formBasicCaption each time.
		/// </summary>
		private void Frm4_7_2_Resize(object sender, EventArgs e)
		{
			// Update title on resize
			this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		//Security methods
		private void AddMenuItemHandlers(System.Windows.Forms.ToolStripMenuItem menuItem)
		{
			// Walks the dropdown items, recursing into items with their own dropdowns and skipping
			// separators; a tagged leaf makes its parent dropdown get the F7 handler. In the
			// designer menus only the Options items carry Tags, so only the Options dropdown is
			// hooked.
			for (int menuItemCounter = 0; menuItemCounter < menuItem.DropDownItems.Count; menuItemCounter++)
			{
				if (!(menuItem.DropDownItems[menuItemCounter] is System.Windows.Forms.ToolStripSeparator) &&
						menuItem.DropDownItems[menuItemCounter] is System.Windows.Forms.ToolStripMenuItem)
				{
					if (((System.Windows.Forms.ToolStripDropDownItem)menuItem.DropDownItems[menuItemCounter]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((System.Windows.Forms.ToolStripMenuItem)menuItem.DropDownItems[menuItemCounter]);
					}
					else
					{
						if (menuItem.DropDownItems[menuItemCounter].Tag != null)
						{
							// The handler goes on the parent dropdown once, however many tagged
							// leaves it holds.
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
							menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirror of AddMenuItemHandlers that unhooks the same dropdowns; removing a handler that
		/// is not attached has no effect.
		/// </summary>
		private void RemoveMenuItemHandlers(System.Windows.Forms.ToolStripMenuItem menuItem)
		{
			for (int menuItemCounter = 0; menuItemCounter < menuItem.DropDownItems.Count; menuItemCounter++)
			{
				if (!(menuItem.DropDownItems[menuItemCounter] is System.Windows.Forms.ToolStripSeparator) &&
						menuItem.DropDownItems[menuItemCounter] is System.Windows.Forms.ToolStripMenuItem)
				{
					if (((System.Windows.Forms.ToolStripDropDownItem)menuItem.DropDownItems[menuItemCounter]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((System.Windows.Forms.ToolStripMenuItem)menuItem.DropDownItems[menuItemCounter]);
					}
					else
					{
						if (menuItem.DropDownItems[menuItemCounter].Tag != null)
						{
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		/// <summary>
		/// The handler sits on a dropdown, so the sender is that dropdown menu. F7 applies option
		/// security to it and refreshes its indicators only while security display is on.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F7)
			{
				ToolStripDropDownMenu toolStripMenu = ((ToolStripDropDownMenu)sender);

				UIManagement.FormManager.SetOptionSecurity(toolStripMenu);

				if (IsShowingSecurity)
					UIManagement.FormManager.UpdateSecurityIndicatorForMenuItem(this, toolStripMenu);
			}
		}

		/// <summary>
		/// CheckOnClick flips Checked before Click is raised, so Checked already holds the new
		/// state: checked shows the indicators across the main menu, unchecked clears them.
		/// IsShowingSecurity also decides whether F7 refreshes indicators.
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked == true)
			{
				IsShowingSecurity = true;
				UIManagement.FormManager.SetSecurityIndicators(this, this.MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				UIManagement.FormManager.ClearSecurityIndicators(this, this.MainMenu1);
			}
		}

        /// <summary>
        /// Same Tag gate as the other actions, then fills the GlobalConstants dialog fields with
        /// the title, column tags, format and the charge lines from GetCreditCardCharges, and opens
        /// GridForm. With nothing selected the card number is 0 and the title carries no card text.
        /// </summary>
        private void Mnu_Charges_Click(System.Object eventSender, System.EventArgs e)
        {
            bool isTempRestricted = false;
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null)
            {
                isTempRestricted = UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString());

                if (isTempRestricted)
                    return;
            }

			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The wait cursor covers only the query; it is set back before the grid is opened.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				decimal ctrlAccount = StringUtilities.MBString.Str_Num_Val(this.cmbCardIssuer.Text);
				decimal selectedCreditCard = default(decimal);
				string strFullCardNum = string.Empty;
				foreach (ListViewItem item in listView1.SelectedItems)
				{
					selectedCreditCard = StringUtilities.MBString.Str_Num_Val(item.Text);
					strFullCardNum = item.Text;
					break;
				}


				GlobalConstants.DlgDta = GetCreditCardCharges(ctrlAccount, selectedCreditCard);

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				GlobalConstants.DlgTtl = "Credit Card Charges " + strFullCardNum;
				GlobalConstants.DlgTag = "lgrtrn.recnum,lgrtrn.payee1,lgrtrn.trndte,lgrtrn.dscrpt,";
				GlobalConstants.DlgFmt = "Row   |>Ledger Record#|<Payee          |<Date  |<Description   |>Amount   ";
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.QGrdDrill = 1;
				// For RowCountBeforeGroup below: each record line and the total line end in \r, so
				// two records plus a total give 3 and a result of 2; when the total is 0 and
				// omitted, it comes out one less than the record lines.
				GlobalConstants.AllowGridSortOnGroupedGrid = true;

				// Determine # of rows before the group row (subtotal).
				GlobalConstants.RowCountBeforeGroup = StringUtilities.MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;
				// Opened only after every Dlg field and RowCountBeforeGroup are set, since the
				// grid is given nothing else here.
				UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}

        /// <summary>
        /// Same flow as Charges with the payment lines, a shorter column set and no payee or
        /// description.
        /// </summary>
        private void Mnu_Payments_Click(System.Object eventSender, System.EventArgs e)
        {
            bool isTempRestricted = false;
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null)
            {
                isTempRestricted = UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString());

                if (isTempRestricted)
                    return;
            }

			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				decimal ctrlAccount = StringUtilities.MBString.Str_Num_Val(this.cmbCardIssuer.Text);
				decimal selectedCreditCard = default(decimal);
				string strFullCardNum = string.Empty; ;
				foreach (ListViewItem item in listView1.SelectedItems)
				{
					selectedCreditCard = StringUtilities.MBString.Str_Num_Val(item.Text);
					strFullCardNum = item.Text;
					break;
				}

				GlobalConstants.DlgDta = this.GetCreditCardPayments(ctrlAccount, selectedCreditCard);

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				GlobalConstants.DlgTtl = "Credit Card Payments " + strFullCardNum;

				GlobalConstants.DlgTag = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,";
				GlobalConstants.DlgFmt = "Row   |>Ledger Record#|<Transaction#          |<Date  |>Amount   ";
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.QGrdDrill = 1;
				GlobalConstants.AllowGridSortOnGroupedGrid = true;

				// Determine # of rows before the group row (subtotal).
				GlobalConstants.RowCountBeforeGroup = StringUtilities.MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;

				UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}

		/// <summary>
		/// Clicks the menu item so the Tag security check runs with the menu as sender.
		/// </summary>
		private void btnCharges_Click(Object sender, EventArgs e)
		{
            this.Mnu_Charges.PerformClick();
		}

        /// <summary>
        /// Clicks the menu item so the Tag security check runs with the menu as sender.
        /// </summary>
        private void btnPayments_Click(Object sender, EventArgs e)
        {
            this.Mnu_Payments.PerformClick();
        }
        #endregion

        /// <summary>
        /// Builds one tab-separated line per ledger record for the card: record number, payee,
        /// date, description and the record's net amount, each ended by \r, in newest-date-first
        /// order. A final line holds the grand total under the amount column when it is not zero.
        /// </summary>
        private string GetCreditCardCharges(decimal ctrlAccount, decimal selectedCreditCard)
        {
            //Add in the fields we want to retrieve
            StringBuilder strSwap = new StringBuilder();
            string strFields = "lgrtrn.recnum,lgrtrn.payee1,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
            // Selects lines on the issuer account and the card's sub-account with status below 3,
            // from source numbers 25, 26 or 27.
            string strQry = "Select " + strFields + " from lgrtrn,lgtnln,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgtnln.lgract = " + ctrlAccount.ToString() + " And lgtnln.subact = " + selectedCreditCard.ToString() + " And lgrtrn.status < 3";
            strQry += " And (lgrtrn.srcnum = 25 or lgrtrn.srcnum = 26 Or lgrtrn.srcnum = 27)";
            strQry += " Order By lgrtrn.trndte desc";

            string[] lvwData = new string[7];
			using(RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				DataAccess.RowData rowData = connection.ReadData(strQry, false, out strFields, false, false);

				var fieldDataResult = rowData.GetFieldData();

				int USB = StringUtilities.MBString.Str_Ins_Cnt(strFields, ",") + 1;
				lvwData = new string[USB + 1];

				decimal grandTotal = 0.0M;

				int i = 0;
				// i walks the rows and the inner loop advances it, so a new group starts at each
				// row whose record number differs from the row before; lines of one record are
				// grouped only while they are adjacent.
				while (i < fieldDataResult.Count)
				{
					lvwData = StringUtilities.MBString.ConvertToStringArray(fieldDataResult[i]);

					decimal ctrFirstLGRWrittenCheck = StringUtilities.MBString.Str_Num_Val(lvwData[1]);
					decimal nextRecnum = ctrFirstLGRWrittenCheck;

					decimal Amount = 0.0M;
					object[] lvwData2 = new string[6];

					// Each pass takes one ledger record and carries its first four values forward;
					// the shown Amount adds up the record's lines, as grandTotal adds up every
					// line read.
					while (ctrFirstLGRWrittenCheck == nextRecnum)
					{
						lvwData2[1] = lvwData[1]; // PNVALUE
						lvwData2[2] = lvwData[2]; // PDVALUE
						lvwData2[3] = lvwData[3]; // VVVALUE
						lvwData2[4] = lvwData[4]; // NRVALUE
						decimal dbtAmt = StringUtilities.MBString.Str_Num_Val(lvwData[5]); // NUVALUE
						decimal crdAmt = StringUtilities.MBString.Str_Num_Val(lvwData[6]); // NUVALUE
						// Charges count credits as positive: record 10 with lines debit 50 and
						// credit 20 gives Amount -30, and a following record 11 with credit 5
						// brings grandTotal to -25.
						Amount += -dbtAmt + crdAmt;
						grandTotal = grandTotal - dbtAmt + crdAmt;

						lvwData = new string[lvwData.GetUpperBound(0) + 1];

						i++;
						if (i < fieldDataResult.Count)
						{
							lvwData = StringUtilities.MBString.ConvertToStringArray(fieldDataResult[i]);
							nextRecnum = StringUtilities.MBString.Str_Num_Val(lvwData[1]);
						}
						else
						{
							// -1 ends the group after the last row, so the outer loop then stops
							// too.
							nextRecnum = -1.0M;
						}
					}

					lvwData2[5] = StringUtilities.MBString.Str_Fmt_Num(Amount); // NWVALUE
                    // A group whose record number value is null writes no line, though its amounts
                    // are already in grandTotal.
                    if(lvwData2[1] != null) {
                      strSwap.Append(lvwData2[1] + "\t" + lvwData2[2] + "\t" + lvwData2[3] + "\t" + lvwData2[4] + "\t" + lvwData2[5] + "\r");
                    }
				}

				// Four tabs put the total under the fifth column, the amount, and it is formatted
				// as currency.
				if (grandTotal != 0)
                strSwap.Append("\t\t\t\t" + StringUtilities.MBString.Str_Fmt_Cur(grandTotal) + "\r");

			}
            
            return strSwap.ToString();
        }

		/// <summary>
		/// Same grouping as GetCreditCardCharges over source numbers 1 and 28, with record number,
		/// transaction number, date and amount. Here debits count as positive, so debit 50 and
		/// credit 20 give 30.
		/// </summary>
		private string GetCreditCardPayments(decimal ctrlAccount, decimal selectedCreditCard)
		{
			//Add in the fields we want to retrieve
            StringBuilder strSwap = new StringBuilder();
			string strFields = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt";
			string strQry = "Select " + strFields + " from lgrtrn,lgtnln,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgtnln.lgract = " + ctrlAccount.ToString() + " And lgtnln.subact = " + selectedCreditCard.ToString() + " And lgrtrn.status < 3";
			strQry += " And (lgrtrn.srcnum = 1 Or lgrtrn.srcnum = 28)";
			strQry += " Order By lgrtrn.trndte desc";

			string[] lvwData = new string[5 + 1];

			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{

				DataAccess.RowData rowData = connection.ReadData(strQry, false, out strFields, false, false);

				var fieldDataResult = rowData.GetFieldData();

				int USB = StringUtilities.MBString.Str_Ins_Cnt(strFields, ",") + 1;
				lvwData = new string[USB + 1];

				decimal grandTotal = 0.0M;

				int i = 0;
				while (i < fieldDataResult.Count)
				{

					lvwData = StringUtilities.MBString.ConvertToStringArray(fieldDataResult[i]);

					decimal ctrFirstLGRWrittenCheck = StringUtilities.MBString.Str_Num_Val(lvwData[1]);
					decimal nextRecnum = ctrFirstLGRWrittenCheck;

					decimal Amount = 0.0M;
					object[] lvwData2 = new string[5];

					while (ctrFirstLGRWrittenCheck == nextRecnum)
					{
						lvwData2[1] = lvwData[1]; // PNVALUE
						lvwData2[2] = lvwData[2]; // PDVALUE
						lvwData2[3] = lvwData[3]; // VVVALUE
						decimal dbtAmt = StringUtilities.MBString.Str_Num_Val(lvwData[4]); // NUVALUE
						decimal crdAmt = StringUtilities.MBString.Str_Num_Val(lvwData[5]); // NUVALUE
						Amount += dbtAmt - crdAmt;
						grandTotal = grandTotal + dbtAmt - crdAmt;

						lvwData = new string[lvwData.GetUpperBound(0) + 1];

						i++;
						if (i < fieldDataResult.Count)
						{
							lvwData = StringUtilities.MBString.ConvertToStringArray(fieldDataResult[i]);
							nextRecnum = StringUtilities.MBString.Str_Num_Val(lvwData[1]);
						}
						else
						{
							nextRecnum = -1.0M;
						}
					}

					lvwData2[4] = StringUtilities.MBString.Str_Fmt_Num(Amount); // NWVALUE
                    // A group whose record number value is null writes no line, though its amounts
                    // are already in grandTotal.
                    if (lvwData2[1] != null) {
                        strSwap.Append(lvwData2[1] + "\t" + lvwData2[2] + "\t" + lvwData2[3] + "\t" + lvwData2[4] + "\r");
                    }
				}

				// Three tabs place the total under the fourth column, the amount.
				if (grandTotal != 0)
                    strSwap.Append( "\t\t\t" + StringUtilities.MBString.Str_Fmt_Cur(grandTotal) + "\r");
			}

			return strSwap.ToString();
		}
		#endregion
	}
}
