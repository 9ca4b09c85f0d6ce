using System;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Extensions;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal class Frm4_7_1
		: VbxForm
	{
		private int Changes;
		private int FrmSave;
        private string formBasicCaption = string.Empty;
        private System.ComponentModel.IContainer components;

        public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_AddCreditCard;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		public MenuStrip MainMenu1;	
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
        private MbListView listView1;
        private ColumnHeader columnHeader1;
        private ToolStripMenuItem Mnu_EditCreditCard;
        private ImageList imageList1;
        private Button btnEditIssuer;
        private Button btnAddIssuer;
        public ToolStripMenuItem Mnu_Exit;
        private Panel pnlButton;
        public VbxTextBox[] Text1 = new VbxTextBox[3];
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private static Frm4_7_1 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
                                             
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}

        private void Build_List(NorveTor.SQL.Connection connection)
        {

            btnEditIssuer.Enabled = false;
            Mnu_EditCreditCard.Enabled = false;
            this.listView1.Items.Clear();
            string fieldSelectList = "recnum," + "lngnme";
            string selectSql = "Select " + fieldSelectList + " From lgract where iscrcd = 1 And inactv = 0 ORDER BY recnum";
            string[] rsList = new string[3];
            RowData rsInfo = connection.ReadData(selectSql);

            System.Collections.Generic.List<string> dataList = rsInfo.GetFieldData();

            foreach (string delimitData in dataList)
            {
                rsList = MBString.ConvertToStringArray(delimitData);
                System.Windows.Forms.ListViewItem ListItem;
                ListItem = new System.Windows.Forms.ListViewItem(rsList[1] + " - " + rsList[2]);
                this.listView1.Items.Add(ListItem);
            }

        }
        private void Frm4_7_1_Shown(object sender, EventArgs e)
        {
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                FrmSave = GlobalConstants.PmSave;
                Build_List(connection);
                Changes = 0;
            }
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }
        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

		}

        private void btnAddIssuer_Click(object eventSender, EventArgs eventArgs)
        {
            this.Mnu_AddCreditCard_Click(this.Mnu_AddCreditCard, eventArgs);
            FormManager.Frm_Set_Fcs(listView1);
        }

        private void btnEditIssuer_Click(object eventSender, EventArgs eventArgs)
        {
            this.Mnu_EditCreditCard_Click(this.Mnu_EditCreditCard, eventArgs);
            FormManager.Frm_Set_Fcs(listView1);
        }

        private void Frm4_7_1_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (ToolStripMenuItem mnuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(mnuItem);
            }
            FormManager.Frm_Unl_Glb(this);
        }

        private void listView1_DoubleClick(object sender, System.EventArgs eventArgs)
        {
            this.Mnu_EditCreditCard_Click(this.Mnu_EditCreditCard, eventArgs);
        }

        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {            
            if (listView1.SelectedItems.Count > 0)
            {
                btnEditIssuer.Enabled = true;
                Mnu_EditCreditCard.Enabled = true;
            }
            else
            {
                btnEditIssuer.Enabled = false;
                Mnu_EditCreditCard.Enabled = false;
            }

        }
        private void Mnu_AddCreditCard_Click(System.Object sender, System.EventArgs eventArgs)
		{
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                return;

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GlobalConstants.PmSave = FrmSave;
                CreditCardIssuers.DefInstance._CreditCardIssuerRecord = 0;
                FormManager.Frm_Shw_Frm(CreditCardIssuers.DefInstance, 1);
                Build_List(connection);
            }
        }
		private void Mnu_EditCreditCard_Click(System.Object sender, System.EventArgs e)
		{
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                return;

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GlobalConstants.PmSave = FrmSave;

                decimal recnum = 0;
                foreach (ListViewItem item in this.listView1.SelectedItems)
                {
                    recnum = MBString.Str_Num_Val(item.Text);
                    break;
                }

                CreditCardIssuers.DefInstance._CreditCardIssuerRecord = recnum;
                FormManager.Frm_Shw_Frm(CreditCardIssuers.DefInstance, 1);

                Build_List(connection);

                FormManager.Frm_Set_Fcs(listView1);
                btnEditIssuer.Enabled = false;
                Mnu_EditCreditCard.Enabled = false;
            }
        }	

		private void Frm4_7_1_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            formBasicCaption = Text;
			FormManager.Frm_Frm_Lod(ref Changes, "mscfld", this);
            listView1.Height = pnlButton.Top - listView1.Top;

            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            foreach (ToolStripMenuItem mnuItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(mnuItem);
            }
            WindowState = FormManager.GetDefaultWindowState(this);
        }
		
		private void Frm4_7_1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			if (eventArgs.KeyChar == (char)Keys.Escape) Mnu_File.PerformClick();
		}

        private void listView1_ScrollEvent(object sender, System.EventArgs e)
        {
            listView1.Refresh();
        }

        private void Frm4_7_1_Resize(object sender, EventArgs e)
        {
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((System.Windows.Forms.ToolStripDropDownItem)(menuItem.DropDownItems[i])).DropDownItems.Count > 0)
                    {
                        this.AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((System.Windows.Forms.ToolStripDropDownItem)(menuItem.DropDownItems[i])).DropDownItems.Count > 0)
                    {
                        this.RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode != Keys.F7)
                return;

            ToolStripDropDownMenu dd = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dd);
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dd);
        }

        private void Mnu_ViewSecurity_Click(System.Object sender, System.EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);
            }
        }

        public static Frm4_7_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm4_7_1();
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
        public Frm4_7_1()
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
						if(System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						Log.Exception(ex);
					}
				}
			}
			
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnEditIssuer = new System.Windows.Forms.Button();
            this.btnAddIssuer = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AddCreditCard = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditCreditCard = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.listView1 = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlButton = new System.Windows.Forms.Panel();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnEditIssuer
            // 
            this.btnEditIssuer.BackColor = System.Drawing.SystemColors.Control;
            this.btnEditIssuer.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnEditIssuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnEditIssuer.Location = new System.Drawing.Point(155, 10);
            this.btnEditIssuer.Name = "btnEditIssuer";
            this.btnEditIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnEditIssuer.Size = new System.Drawing.Size(115, 25);
            this.btnEditIssuer.TabIndex = 2;
            this.btnEditIssuer.Tag = "mscfld.47100b";
            this.btnEditIssuer.Text = "Edit Card Issuer";
            this.ToolTip1.SetToolTip(this.btnEditIssuer, "Edits the selected Card Issuer Account");
            this.btnEditIssuer.UseVisualStyleBackColor = true;
            this.btnEditIssuer.Click += new System.EventHandler(this.btnEditIssuer_Click);
            // 
            // btnAddIssuer
            // 
            this.btnAddIssuer.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddIssuer.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAddIssuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddIssuer.Location = new System.Drawing.Point(36, 10);
            this.btnAddIssuer.Name = "btnAddIssuer";
            this.btnAddIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAddIssuer.Size = new System.Drawing.Size(115, 25);
            this.btnAddIssuer.TabIndex = 1;
            this.btnAddIssuer.Tag = "mscfld.47100a";
            this.btnAddIssuer.Text = "Add Card Issuer";
            this.ToolTip1.SetToolTip(this.btnAddIssuer, "Adds a Card Issuer Account");
            this.btnAddIssuer.UseVisualStyleBackColor = true;
            this.btnAddIssuer.Click += new System.EventHandler(this.btnAddIssuer_Click);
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
            this.MainMenu1.Size = new System.Drawing.Size(371, 24);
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
            this.Mnu_EditCreditCard});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_AddCreditCard
            // 
            this.Mnu_AddCreditCard.Name = "Mnu_AddCreditCard";
            this.Mnu_AddCreditCard.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.Mnu_AddCreditCard.Size = new System.Drawing.Size(203, 22);
            this.Mnu_AddCreditCard.Tag = "mscfld.47100a";
            this.Mnu_AddCreditCard.Text = "&Add Card Issuer";
            this.Mnu_AddCreditCard.Click += new System.EventHandler(this.Mnu_AddCreditCard_Click);
            // 
            // Mnu_EditCreditCard
            // 
            this.Mnu_EditCreditCard.Name = "Mnu_EditCreditCard";
            this.Mnu_EditCreditCard.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.Mnu_EditCreditCard.Size = new System.Drawing.Size(203, 22);
            this.Mnu_EditCreditCard.Tag = "mscfld.47100b";
            this.Mnu_EditCreditCard.Text = "&Edit Card Issuer";
            this.Mnu_EditCreditCard.Click += new System.EventHandler(this.Mnu_EditCreditCard_Click);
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
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 276);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(371, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 85;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(356, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.IsDoubleBuffered = false;
            this.listView1.LabelEdit = true;
            this.listView1.Location = new System.Drawing.Point(37, 50);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(297, 166);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ScrollEvent += new System.EventHandler(this.listView1_ScrollEvent);
            this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Card Issuers";
            this.columnHeader1.Width = 292;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.btnAddIssuer);
            this.pnlButton.Controls.Add(this.btnEditIssuer);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 216);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(371, 60);
            this.pnlButton.TabIndex = 86;
            // 
            // Frm4_7_1
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(371, 298);
            this.Controls.Add(this.pnlButton);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 18001;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(243, 141);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(337, 230);
            this.Name = "Frm4_7_1";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "4-7-1 Card Issuer Accounts";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm4_7_1_FormClosed);
            this.Load += new System.EventHandler(this.Frm4_7_1_Load);
            this.Shown += new System.EventHandler(this.Frm4_7_1_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm4_7_1_KeyPress);
            this.Resize += new System.EventHandler(this.Frm4_7_1_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
