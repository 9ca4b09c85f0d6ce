/*
 * Lists the jobs that have computed T&M invoices (timmat rows with clcsts = 1) in a checked list,
 * then posts the checked ones or removes them. Load first clears computed rows that no longer have
 * billable job cost. It then fills the list and two parallel arrays, TMJobs and TMFlds, which the
 * post handler searches by job number to recover each job's stored amounts and tax fields. Posting
 * checks the income and tax accounts for each job, then writes a ledger entry, an acrinv header
 * with arivln lines and artxdt tax rows, marks the jobcst rows and clears the timmat fields, using
 * one transaction per job. Remove deactivates the job's jobcst rows, clears the same timmat fields
 * and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;

using ZalriRix.MasterBuilder.CodePort.Controls;

using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;

using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.NumberUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	using GL = ZalriRix.BusinessLogic.GL;
	internal class Frm3_10_4 : VbxForm
	{
		#region "Windows Form Designer generated code "
		/// <summary>
		/// Backing field for DefInstance. It stays null until the getter, or the constructor of the
		/// start-up form, assigns it.
		/// </summary>
		private static Frm3_10_4 m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter runs the constructor, so the constructor knows it
		/// should register itself as the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Returns the shared form and creates a new one when none exists or the previous one was
		/// disposed. A closed form is therefore replaced on the next access instead of being
		/// reused. The setter lets callers replace or clear the shared form.
		/// </summary>
		public static Frm3_10_4 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag is raised around construction so the constructor's own check
					// assigns m_vb6FormDefInstance. The getter then assigns the same object again
					// and marks it as the default instance.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm3_10_4();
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

		/// <summary>
		/// When no default instance exists, a form built by the DefInstance getter claims the slot.
		/// Any other first instance claims it only if this form type declares the assembly's entry
		/// point. Assembly.EntryPoint is null for an assembly without one, so reading DeclaringType
		/// then throws; the exception is only logged and the slot stays empty.
		/// </summary>
		public Frm3_10_4()
		{
			//This call is required by the Windows Form Designer.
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
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception exc)
					{
                        Log.Exception(exc);
					}
				}
			}
            //ConfigureToolBar is executed in the load event.
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// Designer components are released only on an explicit Dispose. The finalizer path
			// passes false and goes straight to the base class.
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
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_AboutWnd;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		/// <summary>
		/// Each row is "job text&lt;TAB&gt;invoice date&lt;TAB&gt;amount", built by
		/// PopulatedComputedList. The checked rows are the input to both Post and Remove, and
		/// CheckOnClick lets one click toggle a row.
		/// </summary>
		public System.Windows.Forms.CheckedListBox List1;
		public System.Windows.Forms.Label Label5;
		public System.Windows.Forms.Label Label4;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.Button cmd_Cancel;
		/// <summary>
		/// Runs cmd_Post_Click, which always closes the form once its posting loop ends.
		/// </summary>
		public System.Windows.Forms.Button cmd_Post;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		/// <summary>
		/// Shows the only command button kept by ConfigureToolBar, the posting period button.
		/// cmd_Post_Click reads the period and year from that button.
		/// </summary>
		public MBToolBar mbToolBar1;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.    
        private Panel buttonPanel;
        private ToolStripMenuItem Mnu_Options;
        /// <summary>
        /// Its checked state is loaded from mscdta in Load and saved by its own click handler.
        /// While it is checked, each job's invoice date is verified against its posting period
        /// before the job is posted.
        /// </summary>
        private ToolStripMenuItem Mnu_VerifyInvoiceDate;
        private Panel panel1;
        /// <summary>
        /// Hidden unless GlobalConstants.UsePeriodSetFromDate is set. When it is visible and
        /// checked, every job is posted to the toolbar period instead of a period derived from its
        /// invoice date.
        /// </summary>
        public VbxCheckBox chkPostToPeriod;
        /// <summary>
        /// Runs cmd_Uncompute_Click, which reverts the checked computed invoices and keeps the form
        /// open unless a database error occurs.
        /// </summary>
        public Button cmd_Uncompute;
        private Panel panel2;

		/// <summary>
		/// Builds the controls. chkPostToPeriod and its panel2 are created hidden, and
		/// Mnu_VerifyInvoiceDate carries a Tag, which makes AddMenuItemHandlers attach the F7 key
		/// handler to the Options drop-down. Label1's designer text is replaced in Load.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmd_Uncompute = new System.Windows.Forms.Button();
			this.chkPostToPeriod = new VbxCheckBox();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.cmd_Post = new System.Windows.Forms.Button();
			this.cmd_Cancel = new System.Windows.Forms.Button();
			this.List1 = new System.Windows.Forms.CheckedListBox();
			this.Label5 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_VerifyInvoiceDate = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AboutWnd = new System.Windows.Forms.ToolStripMenuItem();
			this.mbToolBar1 = new MBToolBar();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.panel1.Controls.Add(this.cmd_Uncompute);
			this.panel1.Location = new System.Drawing.Point(0, 356);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 41);
			this.panel1.TabIndex = 1;
			// 
			// cmd_Uncompute
			// 
			this.cmd_Uncompute.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Uncompute.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Uncompute.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Uncompute.Location = new System.Drawing.Point(17, 5);
			this.cmd_Uncompute.Name = "cmd_Uncompute";
			this.cmd_Uncompute.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Uncompute.Size = new System.Drawing.Size(80, 25);
			this.cmd_Uncompute.TabIndex = 2;
			this.cmd_Uncompute.Text = "Remove ";
			this.cmd_Uncompute.UseVisualStyleBackColor = true;
			this.cmd_Uncompute.Click += new System.EventHandler(this.cmd_Uncompute_Click);
			// 
			// chkPostToPeriod
			// 
			this.chkPostToPeriod.AutoSize = true;
			this.chkPostToPeriod.BackColor = System.Drawing.SystemColors.Control;
			this.chkPostToPeriod.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkPostToPeriod.DataChanged = false;
			this.chkPostToPeriod.DataField = "mscfld.3104ck";
			this.chkPostToPeriod.ForeColor = System.Drawing.SystemColors.WindowText;
			this.chkPostToPeriod.HasChangeHistory = false;
			this.chkPostToPeriod.HasSecurity = false;
			this.chkPostToPeriod.Location = new System.Drawing.Point(3, 6);
			this.chkPostToPeriod.Name = "chkPostToPeriod";
			this.chkPostToPeriod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkPostToPeriod.Size = new System.Drawing.Size(146, 19);
			this.chkPostToPeriod.TabIndex = 0;
			this.chkPostToPeriod.Tag = "";
			this.chkPostToPeriod.Text = "Post to selected period";
			this.chkPostToPeriod.UseVisualStyleBackColor = false;
			this.chkPostToPeriod.Visible = false;
			this.chkPostToPeriod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkPostToPeriod_KeyDown);
			this.chkPostToPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkPostToPeriod_KeyPress);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonPanel.Controls.Add(this.cmd_Post);
			this.buttonPanel.Controls.Add(this.cmd_Cancel);
			this.buttonPanel.Location = new System.Drawing.Point(273, 356);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(211, 41);
			this.buttonPanel.TabIndex = 15;
			// 
			// cmd_Post
			// 
			this.cmd_Post.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Post.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Post.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Post.Location = new System.Drawing.Point(9, 5);
			this.cmd_Post.Name = "cmd_Post";
			this.cmd_Post.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Post.Size = new System.Drawing.Size(102, 25);
			this.cmd_Post.TabIndex = 0;
			this.cmd_Post.Text = "Post Invoices";
			this.cmd_Post.UseVisualStyleBackColor = true;
			this.cmd_Post.Click += new System.EventHandler(this.cmd_Post_Click);
			// 
			// cmd_Cancel
			// 
			this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Cancel.Location = new System.Drawing.Point(115, 5);
			this.cmd_Cancel.Name = "cmd_Cancel";
			this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
			this.cmd_Cancel.TabIndex = 1;
			this.cmd_Cancel.Text = "Cancel";
			this.cmd_Cancel.UseVisualStyleBackColor = true;
			this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
			// 
			// List1
			// 
			this.List1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.List1.BackColor = System.Drawing.SystemColors.Window;
			this.List1.CheckOnClick = true;
			this.List1.Cursor = System.Windows.Forms.Cursors.Default;
			this.List1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.List1.IntegralHeight = false;
			this.List1.Location = new System.Drawing.Point(17, 159);
			this.List1.Name = "List1";
			this.List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.List1.Size = new System.Drawing.Size(449, 166);
			this.List1.TabIndex = 0;
			// 
			// Label5
			// 
			this.Label5.AutoSize = true;
			this.Label5.BackColor = System.Drawing.Color.LemonChiffon;
			this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label5.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.Label5.ForeColor = System.Drawing.Color.Black;
			this.Label5.Location = new System.Drawing.Point(24, 78);
			this.Label5.Name = "Label5";
			this.Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label5.Size = new System.Drawing.Size(76, 17);
			this.Label5.TabIndex = 9;
			this.Label5.Text = "Reminder: ";
			// 
			// Label4
			// 
			this.Label4.BackColor = System.Drawing.Color.LemonChiffon;
			this.Label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label4.ForeColor = System.Drawing.Color.Black;
			this.Label4.Location = new System.Drawing.Point(17, 71);
			this.Label4.Name = "Label4";
			this.Label4.Padding = new System.Windows.Forms.Padding(7, 10, 0, 0);
			this.Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label4.Size = new System.Drawing.Size(438, 48);
			this.Label4.TabIndex = 8;
			this.Label4.Text = "\r\nMake sure you print and review invoices before posting them.";
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label1.Location = new System.Drawing.Point(35, 139);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(399, 15);
			this.Label1.TabIndex = 4;
			this.Label1.Text = "Job                                                                    / Invoice Date               / Amount";
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_Options,
            this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(484, 24);
			this.MainMenu1.TabIndex = 11;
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
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Period});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Period
			// 
			this.Mnu_Period.Name = "Mnu_Period";
			this.Mnu_Period.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M);
			this.Mnu_Period.Size = new System.Drawing.Size(153, 22);
			this.Mnu_Period.Text = "&Period";
			this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
			// 
			// Mnu_Options
			// 
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_VerifyInvoiceDate});
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_VerifyInvoiceDate
			// 
			this.Mnu_VerifyInvoiceDate.Name = "Mnu_VerifyInvoiceDate";
			this.Mnu_VerifyInvoiceDate.Size = new System.Drawing.Size(300, 22);
			this.Mnu_VerifyInvoiceDate.Tag = "ADMINONLY";
			this.Mnu_VerifyInvoiceDate.Text = "Verify &Invoice Date Is Within Posting Period";
			this.Mnu_VerifyInvoiceDate.Click += new System.EventHandler(this.Mnu_VerifyInvoiceDate_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_AboutWnd});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_AboutWnd
			// 
			this.Mnu_AboutWnd.Name = "Mnu_AboutWnd";
			this.Mnu_AboutWnd.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_AboutWnd.Size = new System.Drawing.Size(195, 22);
			this.Mnu_AboutWnd.Text = "&About this Window";
			this.Mnu_AboutWnd.Click += new System.EventHandler(this.Mnu_AboutWnd_Click);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(484, 27);
			this.mbToolBar1.TabIndex = 14;
			this.mbToolBar1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.panel2.Controls.Add(this.chkPostToPeriod);
			this.panel2.Location = new System.Drawing.Point(263, 325);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(221, 30);
			this.panel2.TabIndex = 16;
			// 
			// Frm3_10_4
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(484, 398);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.List1);
			this.Controls.Add(this.Label5);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 619;
			this.Icon = Resources.ProductIcon;
			this.Location = new System.Drawing.Point(124, 95);
			this.MaximumSize = new System.Drawing.Size(500, 800);
			this.MinimumSize = new System.Drawing.Size(500, 350);
			this.Name = "Frm3_10_4";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "3-10-4 Post T&M Invoices";
			this.Activated += new System.EventHandler(this.Frm3_10_4_Activated);
			this.Closed += new System.EventHandler(this.Frm3_10_4_Closed);
			this.Load += new System.EventHandler(this.Frm3_10_4_Load);
			this.Shown += new System.EventHandler(this.Frm3_10_4_Shown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_10_4_KeyPress);
			this.Resize += new System.EventHandler(this.Frm3_10_4_Resize);
			this.panel1.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion

		/// <summary>
		/// Style value passed to mbMsgBox for the yes/no reminders in cmd_Post_Click. Each caller
		/// compares the result against (int)DialogResult.Yes.
		/// </summary>
		private const int YesNoQuestionStyle = 36;
		/// <summary>
		/// Style value for the Remove confirmation in cmd_Uncompute_Click. A returned value of 2
		/// aborts the removal there.
		/// </summary>
		private const int OkCancelStyle = 1;

		/// <summary>
		/// Pixel width that the job column of each list row is padded or trimmed to in
		/// PopulatedComputedList. Load sets it before filling the list and uses larger values at a
		/// 1.25 dpi factor.
		/// </summary>
		private int jobColumnWidth;
		/// <summary>
		/// Minimum pixel width that each amount is left-padded to with spaces, so the amounts line
		/// up on the right.
		/// </summary>
		private int amountColumnWidth;
		/// <summary>
		/// Copy of GlobalConstants.PmPrd taken in Load. Mnu_Period_Click writes it back before
		/// opening the period dialog, so the dialog starts from the value the global held when this
		/// form loaded.
		/// </summary>
		private int FrmPrd;
		/// <summary>
		/// Job numbers of the computed rows, stored from index 1 in list order.
		/// PopulatedComputedList resizes the array to one more than the row count and leaves index
		/// 0 empty.
		/// </summary>
		private string[] TMJobs = new string[] {};
		/// <summary>
		/// At each TMJobs index, holds that job's stored timmat values as one tab-separated string:
		/// invdte, invttl, subjct, slstax, jobphs, taxdtl, incact, incsub, then pstsbj through
		/// ntxhld. cmd_Post_Click reads them back in exactly this order.
		/// </summary>
		private string[] TMFlds = new string[] {};
		/// <summary>
		/// Caption saved in Load before any resize. The Resize and Shown handlers pass it to
		/// GetDynamicWindowTitle to fit the title to the window width.
		/// </summary>
		private string formBasicCaption = string.Empty;

        /// <summary>
        /// ConfigureToolBar wires this to every ToolStripButton left on the toolbar, so clicking
        /// the period button acts like Edit &gt; Period.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			Mnu_Period_Click(Mnu_Period, eventArgs);
		}


        /// <summary>
        /// Cancel, File &gt; Exit, the end of cmd_Post_Click and a failed Remove all close the form
        /// through this handler.
        /// </summary>
        private void cmd_Cancel_Click(Object eventSender, EventArgs eventArgs)
		{
			Close();
		}
		/// <summary>
		/// Collects the checked rows, decides each job's period and asks for confirmation. It then
		/// loops over the jobs, checking accounts before opening a separate transaction for each
		/// one. A failed check, a SQL error or a declined continue stops the loop, but jobs already
		/// committed stay posted. The form closes after the loop whether posting finished or
		/// stopped; the early returns before the loop leave it open.
		/// </summary>
		private void cmd_Post_Click(Object eventSender, EventArgs eventArgs)
		{
            // A single connection serves every lookup and every per-job transaction in the run.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal JobNbr;
                string sqlStatement = string.Empty;
                string where = string.Empty;
                string tableFields = string.Empty;
                string acrinvRecNum = string.Empty;
                decimal lgractRecNr;
                decimal prdNbr = 0;
                decimal acrinvRecNr;
                string header = string.Empty;
                int subActType;
                string taxDistrictName = string.Empty;
                string lpsRecord = string.Empty;
                string ledgerDetail = string.Empty;
                string dscdte = string.Empty;
                string duedte = string.Empty;
                string invoiceDate = string.Empty;

                JobNbr = 0;
                int Cnt = 0;
                int verifyCnt = 0;
                string sign = string.Empty;
                int cnt = 0;
                string pInc = string.Empty, pSub = string.Empty, s = string.Empty, f2 = string.Empty;
                string fVal = string.Empty;
                string jobNbrStr = string.Empty;
                int i = 0;
                decimal tmpRate = 0;
                bool doPost;
                string fld = string.Empty;
                int x;

                // When Sec_Msg returns true for the current user and PmSave, the handler returns
                // before reading any selection.
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)) { return; }

                cnt = 0;
                int Pst;
                int Yr;
                // Pst and Yr start as the toolbar's period and year. selectedPeriod and
                // selectedYear keep those values because Pst and Yr are overwritten for each job
                // when ChangePeriod is true.
                mbToolBar1.GetPeriodAndYearFromButton(out Pst, out Yr);
                int selectedPeriod = Pst;
                int selectedYear = Yr;
                // True only when the company setting is on and the check box is cleared. The check
                // box is hidden while the setting is off, so its state cannot matter then. For
                // example, with the setting on and the box cleared, each job's period comes from
                // its invoice date.
                bool ChangePeriod = !this.chkPostToPeriod.Checked && GlobalConstants.UsePeriodSetFromDate; 
             
                // Collects the job text of every checked row, each followed by a tab. The posting
                // loop consumes it one entry at a time, so jobs post in list order, which is
                // invoice-date order.
                s = "";
                List<TMJobInvoice> tmInvs = new List<TMJobInvoice>();

                for (x = 0; x <= List1.Items.Count - 1; x++)
                {
                    if (List1.GetItemChecked(x))
                    {
                        // Str_Nxt_Str takes fields off jobNbrStr in turn: first the job text
                        // ("number - name", padded), then the invoice date. The trailing amount
                        // column is not used.
                        jobNbrStr = List1.Items[x].ToString();
                        pInc = MBString.Str_Nxt_Str(1, ref jobNbrStr, "\t").Trim();
                        s = s + pInc + "\t";
                        pSub = MBString.Str_Nxt_Str(1, ref jobNbrStr, "\t").Trim();
                        // Counts checked rows. After the empty-selection check it is the total
                        // that verifyCnt is compared against.
                        i++;

                        // With periods set from invoice dates, each checked job gets a
                        // TMJobInvoice holding its own period. The posting loop looks that period
                        // up by JobNumber.
                        if (ChangePeriod)
                        {
                            TMJobInvoice tmInv = new TMJobInvoice();
                            tmInv.Job = pInc; 
                            tmInv.JobNumber = MBString.Str_Num_Val(pInc);
                            tmInv.InvoiceDate = pSub; 
                            int PdIfDef = -1; 
                            int PNum = -1;

                            bool skipDateRestriction = true;
                            bool isLockedPeriod = false;
                            bool periodNotInBooks = false;

                            // On success the job uses the period and year returned from its
                            // invoice date. Otherwise it keeps the toolbar period and is flagged,
                            // together with the locked and not-in-books reasons, so the check
                            // below can refuse the whole run.
                            if (FormManager.CanSetPostingPeriodFromDate(connection, Pst, Yr, pSub, out PdIfDef, out PNum, skipDateRestriction, out isLockedPeriod, out periodNotInBooks)) 
                            {
                                tmInv.Period = PdIfDef;
                                tmInv.Year = PNum; 
                            }
                            else
                            {
                                tmInv.Period = Pst;
                                tmInv.Year = Yr; 
                                tmInv.CantSetPeriodFromDate = true; 
                                tmInv.IsLockedPeriod = isLockedPeriod;
                                tmInv.PeriodNotInBooks = periodNotInBooks;
                            }
                            tmInvs.Add(tmInv);
                        }
                    }                        
                }

                // Nothing is checked, so the form stays open and no period prompt appears.
                if (i == 0)
                {
                    MBMessageBox.mbMsgBox("No jobs have been selected to post.");
                    return;
                }

                // Current fiscal year, used only to decide whether the fixed-period reminder needs
                // to name the year.
                int Yr1 = PeriodHelper.GetCurrentFiscalYear(connection);
                // Period 0 brings up the archive warning, and a true result from it ends the
                // handler without posting.
                if (Pst == 0 && LedgerProcessor.Lgr_Archive_Warning())
                {
                    return;
                }

                if (ChangePeriod)
                {
                    // If any job's period could not be set from its date, nothing is posted. The
                    // jobs are listed sorted by JobNumber with their invoice dates. When both
                    // reasons are set, the not-in-books text replaces the locked-period text.
                    List<TMJobInvoice> jobsCantSetPD = tmInvs.Where(y => y.CantSetPeriodFromDate == true).OrderBy(j => j.JobNumber).ToList();
                    if (jobsCantSetPD.Count > 0)
                    {
                        string word = "job";
                        if (jobsCantSetPD.Count > 1) { word = "jobs"; }

                        StringBuilder msg = new StringBuilder();
                        msg.Append("Unable to post. The program cannot set the period using the invoice date for the " + word
                            + " listed below:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
                        foreach (TMJobInvoice taskInv in jobsCantSetPD)
                        {
                            msg.Append(taskInv.Job + GlobalConstants.CrtLnf);
                            string isLocked = string.Empty;
                            if (taskInv.IsLockedPeriod) { isLocked = ", is in a locked posting period."; }
                            if (taskInv.PeriodNotInBooks) { isLocked = ", is not in the books."; }
                            msg.Append("    Invoice Date " + taskInv.InvoiceDate + isLocked + GlobalConstants.CrtLnf);
                        }
                        
                        // The return inside the using block still disposes the message box. The
                        // form stays open so the user can adjust the selection or the check box.
                        using (ScrollableMessage box = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                        {
                            box.Show(msg.ToString(), ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.OKOnly, ScrollableMessage.MsgBoxDefaultButton.Button1, true);                            
                            return;
                        }
                    }

                    // Every job's period could be set, so the user confirms once for the whole run
                    // before anything is written.
                    string msg2 = "Reminder: Due to your company settings, the posting period will be set using the " +
                        "invoice date.\n\nDo you want to continue?";
                    int resultDP1 = MBMessageBox.mbMsgBox(msg2, YesNoQuestionStyle, "");
                    if (resultDP1 != (int)DialogResult.Yes) { return; }
                }

                else
                {
                    // No reminder appears for the default period of the current fiscal year. For
                    // example, toolbar period 5 in the current year with default 3 asks about
                    // "period 5", and period 5 of another year also names that fiscal year.
                    if (!(Pst == LedgerProps.DefaultPeriod && Yr == Yr1))
                    {
                        if (Yr == Yr1)
                        {
                            string msg = "Reminder: Invoices will be posted to period " +
                               Pst.ToString() + ".\n\nDo you want to continue?";
                            int result = MBMessageBox.mbMsgBox(msg, YesNoQuestionStyle, "");
                            if (result != (int)DialogResult.Yes) { return; }
                        }
                        else
                        {
                            string msg = "Reminder: Invoices will be posted to period " + Pst.ToString() +
                                " of fiscal year " + Yr.ToString() + ".\n\nDo you want to continue?";
                            int result = MBMessageBox.mbMsgBox(msg, YesNoQuestionStyle, "");
                            if (result != (int)DialogResult.Yes) { return; }
                        }
                    }
                }
               
                // The wait cursor stays until the loop ends; it is reset to Default after the
                // loop.
                Cursor.Current = Cursors.WaitCursor;

                // Set by every path that leaves the loop early, so the completion count is not
                // shown after a partial run.
                bool postingStopped = false;

                while (s.Length > 0)
                {
                    // Each pass removes one entry from s. DoEvents lets the window repaint between
                    // jobs during a long run.
                    JobNbr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref s, "\t"));
                    Application.DoEvents();

                    // cnt becomes -1 only when the user declines to go on after a failed
                    // invoice-date check. The halt is reported at the top of the next pass, so the
                    // job that failed the check is skipped and no later job is touched.
                    if (cnt != 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Posting halted!");
                        postingStopped = true;
                        break;
                    }

                    jobNbrStr = JobNbr.ToString();
                    // Finds the job's index in TMJobs by the text of its number. The same index is
                    // then used in TMFlds.
                    int listIndex = MBString.Str_Sch_Lst(TMJobs, jobNbrStr);
                 
                    if (ChangePeriod)
                    {
                        // Each job is posted to the period derived from its own invoice date. A
                        // job without an entry falls back to the toolbar's period and year.
                        TMJobInvoice currentInv = tmInvs.Find(inv => inv.JobNumber == JobNbr);
                        if (currentInv != null)
                        {
                            Pst = currentInv.Period;
                            Yr = currentInv.Year; 
                        }
                        else
                        {
                            Pst = selectedPeriod;
                            Yr = selectedYear;  
                        }
                    }

                    // f2 is consumed field by field in the order PopulatedComputedList wrote
                    // TMFlds; the inline comments name each stored field.
                    f2 = TMFlds[listIndex];
                    invoiceDate = MBString.Str_Nxt_Str(1, ref f2, "\t");
                    decimal invoiceTotal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t"));
                    decimal subjectAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); //subject amount
                    // Non-taxable part of the invoice. For example, invttl 1000 and subjct 600
                    // give 400; the two parts later become separate invoice lines.
                    decimal nontaxAmount = invoiceTotal - subjectAmount;
                    decimal salesTaxAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); //slstax
                    decimal jobPhase = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); //jobphs
                    // The taxdtl field is read into GlobalConstants.TaxDtl; the detail used
                    // later comes from there.
                    GlobalConstants.TaxDtl = MBString.Str_Nxt_Str(1, ref f2, "\t"); //taxdtl
                    decimal incomeAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); //incact
                    decimal incomeSubaccount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); //incsub
                    // The stored tax detail uses marker characters in place of tabs and line
                    // breaks. Turning them back lets the allocation loop split rows on \r and
                    // fields on \t.
                    GlobalConstants.TaxDtl = GlobalConstants.TaxDtl.Replace(MBString.CHR165, "\t"); //chr(165)
                    GlobalConstants.TaxDtl = GlobalConstants.TaxDtl.Replace(MBString.CHR163, "\r");
                    decimal pstSubjectAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); // pstsbj
                    decimal pstAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); // pstamt
                    decimal gstSubjectAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); //gstsbj
                    decimal gstAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); // gstamt
                    decimal hstSubjectAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); // hstsbj
                    decimal hstAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); // hstamt
                    decimal taxHoldbackAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); // taxhld
                    decimal nontaxHoldbackAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref f2, "\t")); // ntxhld
                    // Total holdback, used only by the Corporate branches. For example, 60 taxable
                    // plus 40 non-taxable gives 100.
                    decimal holdbackAmount = taxHoldbackAmount + nontaxHoldbackAmount;
                                        
                    // In Premium, sales tax is added, so 1000 + 80 gives 1080; other editions keep
                    // 1000. AccTtl sets the header status and feeds the invoice totals.
                    decimal AccTtl = invoiceTotal;

                    if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                    {
                        AccTtl = AccTtl + salesTaxAmount;
                    }
                    decimal ledgerAccount = 0;
                    decimal taxDistrict = 0;
                    decimal pDpt = 0;

                    // The job's actrec row supplies the ledger account, tax district, discount and
                    // due terms, and retainage percent. They are read from the tab-separated
                    // result in the requested order.
                    sqlStatement = "";
                    where = JobNbr.ToString();
                    tableFields = "lgract,slstax,dscdte,duedte,retain";
                    sqlStatement = MiddleMan.GetField(connection, "actrec", tableFields, where, "recnum");
                    ledgerAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sqlStatement, "\t"));
                    taxDistrict = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sqlStatement, "\t"));
                    dscdte = MBString.Str_Nxt_Str(1, ref sqlStatement, "\t");
                    duedte = MBString.Str_Nxt_Str(1, ref sqlStatement, "\t");
                    tmpRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sqlStatement, "\t")); //Retainage percent

                    // Without an income account override, the job's own ledger account is used and
                    // must exist. Its subact value decides the rest: 1 stops posting, and 2
                    // requires the job's department to exist as a subaccount of it. Any other
                    // value posts with pDpt 0.
                    if (incomeAccount == 0)
                    {
                        if (!MiddleMan.RecordExists(connection, "lgract", ledgerAccount.ToString(), "recnum"))
                        {
                            MBMessageBox.mbMsgBox("Unable to post to GL. Missing income account on job# " + JobNbr.ToString() + ".");
                            postingStopped = true;
                            break;
                        }        
                        subActType = (int)(MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", ledgerAccount.ToString(), "recnum")));

                        if (subActType == 1)
                        {
                            MBMessageBox.mbMsgBox("Unable to post to GL. Missing Subaccount on T&M Setup for Job " + JobNbr.ToString() + ". Enter Subaccount on screen 3-10-1 T&M Billing Setup.");
                            postingStopped = true;
                            break;
                        }
                        else if (subActType == 2)
                        {
                            //Missing or invalid department.
                            pDpt = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "dptmnt", JobNbr.ToString(), "recnum"));
                            Dictionary<string, string> whereclause = new Dictionary<string, string>();
                            whereclause.Add("recnum", pDpt.ToString());
                            whereclause.Add("ctract", ledgerAccount.ToString());
                            if (!MiddleMan.RecordExists(connection, "lgrsub", whereclause))
                            {
                                MBMessageBox.mbMsgBox("Unable to post to GL. Missing department on job# " + JobNbr.ToString() +
                                    ". Enter Department on screen 3-10-1 T&M Billing Setup.");
                                postingStopped = true;
                                break;
                            }  
                        }                       
                    }
                    else
                    {
                        //ledger subaccount override
                        ledgerAccount = incomeAccount;
                        // Starts from the override's subaccount. The checks below may drop it or
                        // stop posting.
                        pDpt = incomeSubaccount;

                        if (!MiddleMan.RecordExists(connection, "lgract", incomeAccount.ToString(), "recnum"))
                        {
                            MBMessageBox.mbMsgBox("Unable to post to GL. T&M Setup for Job " + JobNbr.ToString() + " uses Income Account " + incomeAccount.ToString() + " that was not found in the chart of accounts.");
                            postingStopped = true;
                            break;
                        }

                        subActType = (int)(MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", incomeAccount.ToString(), "recnum")));

                        // With a subaccount given, it is dropped when the account takes no
                        // subaccounts (subact 0); otherwise it must exist under that account.
                        // Without a subaccount, any positive subact stops posting.
                        if (incomeSubaccount > 0)
                        {
                            if (subActType == 0)
                            {
                                pDpt = 0;                
                            }
                            else
                            {
                                //Checking to see if the subaccount is valid.
                                Dictionary<string, string> whereclause = new Dictionary<string, string>();
                                whereclause.Add("recnum", incomeSubaccount.ToString());
                                whereclause.Add("ctract", incomeAccount.ToString());
                                if (!MiddleMan.RecordExists(connection, "lgrsub", whereclause))
                                {
                                    MBMessageBox.mbMsgBox("Unable to post to GL. T&M Setup for Job " + JobNbr.ToString() + " uses Subaccount " +
                                        incomeSubaccount.ToString() + " for Income Account " + incomeAccount.ToString() + " but the Subaccount was not found in the chart of accounts.");
                                    postingStopped = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (subActType > 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to post to GL. T&M Setup for Job " + JobNbr.ToString() + " does not have a Subaccount specified, which is required for Income Account " + incomeAccount.ToString() + ".");
                                postingStopped = true;
                                break;
                            }
                        }
                    }
                   
                    // A job that fails the date check is skipped: nothing is written for it and
                    // Cnt is not incremented.
                    doPost = true;
                    if (Mnu_VerifyInvoiceDate.Checked)
                    {
                        verifyCnt++;

                        if (VerifyInvoiceDate(connection, Pst, Yr, invoiceDate, JobNbr.ToString()) == VerifyPost.DoNotPost)
                        {
                            doPost = false;

                            // The continue question appears only while more checked jobs remain.
                            // For example, with 3 jobs checked, a failure on the third gives no
                            // question.
                            if (verifyCnt < i)
                            {
                                if (MessageBox.Show("Do you want to continue posting other records?", Application.ProductName,
                                    MessageBoxButtons.YesNo) == DialogResult.No)
                                {
                                    cnt = -1;
                                }
                            }
                        }
                    }

                    if (doPost)
                    {
                        // The invoice number stored on the job's timmat row is used as both the
                        // ledger transaction number and acrinv.invnum.
                        string invoiceNbr = MiddleMan.GetField(connection, "timmat", "invnum", JobNbr.ToString(), "recnum");
                        // The header is a string of tab-separated name/value pairs for
                        // GL.Dbs_Lgr_Rcd. actprd and postyr are this job's Pst and Yr, so with
                        // ChangePeriod each job can land in a different period.
                        header = "trnnum" + "\t" + invoiceNbr + "\t";
                        header = header + "trndte" + "\t" + invoiceDate + "\t";
                        header += "dscrpt" + "\t" + "T&M Billing" + "\t";

                        // The header status depends only on whether AccTtl is zero. The acrinv
                        // status below uses the same test.
                        if (AccTtl == 0)
                        {
                            header += "status" + "\t" + "3" + "\t";
                        }
                        else
                        {
                            header += "status" + "\t" + "1" + "\t";
                        }

                        header += "srcnum" + "\t" + "9" + "\t";
                        header = header + "actprd" + "\t" + Pst.ToString() + "\t";
                        header = header + "postyr" + "\t" + Yr.ToString() + "\t";
                        header = header + "entdte" + "\t" + MBDate.CurDte() + "\t";
                        header = header + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";
                        ledgerDetail = "";
                        lpsRecord = "";

                        // Income line: the ledger account, subaccount pDpt (0 when there is none),
                        // an empty field and the invoice total without tax.
                        string incomeSubInfo = "T&M Billing" + "\t" + ledgerAccount + "\t" + pDpt + "\t\t" + invoiceTotal + "\r";

                        if (GateKeeper.GetProductEdition() == ProductEdition.Corporate)
                        {
                            //HOLDBACK - Debit goes into matching Holdback Due posting account, credit goes into lpsrec as an a/r entry

                            if (holdbackAmount != 0) //if there's non-zero holdback
                            {
                                // Holdback goes to the account stored in lgrset.ar_hld.
                                // GL.VerifyPostingAccount must accept it before the line is built;
                                // otherwise the run stops.
                                decimal hldbkRecNr = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ar_hld", "", ""));

                                if (!GL.VerifyPostingAccount(connection, hldbkRecNr, 0, "Holdback Due", "holdback amount"))
                                {
                                    postingStopped = true;
                                    break;
                                }

                                lpsRecord = "Holdback" + "\t" + hldbkRecNr + "\t\t" + holdbackAmount + "\t\r";
                            }

                            // The first Corporate line carries the invoice total plus tax minus
                            // holdback. For example, 1000 + 80 - 100 gives 980.
                            ledgerDetail = "T&M Billing" + "\t" + LedgerProps.LgrDed[1] + "\t" + JobNbr.ToString() +
                            "\t" + (invoiceTotal + salesTaxAmount - holdbackAmount) + "\t\r";
                        }
                        else if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                        {
                            // Premium's first line is the total plus tax, for example 1080. In
                            // other editions ledgerDetail stays empty here, so only the income
                            // line follows.
                            ledgerDetail = "T&M Billing" + "\t" + LedgerProps.LgrDed[1] + "\t" + JobNbr.ToString() + "\t" + (invoiceTotal + salesTaxAmount) + "\t\r";
                        }

                        // Line order is the first line, then the holdback line if there is one,
                        // then the income line. Tax lines are appended after them.
                        ledgerDetail = ledgerDetail + lpsRecord + incomeSubInfo;

                        //LEDGER SETUP W/ HOLDBACK SUPPORT. SALESTAX AND SUBJECT AMOUNT TAX VS NON-TAX
                        if (System.Math.Abs(salesTaxAmount) > 0)
                        {
                            if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                            {
                                // Premium posts sales tax to the account LgrDed[8], which must
                                // exist in the chart of accounts.
                                if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[8].ToString(), "recnum"))
                                {
                                    MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[8].ToString() + " is designated in Ledger Setup but not found in the chart of accounts!");
                                    postingStopped = true;
                                    break;
                                }

                                subActType = (int)(MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", LedgerProps.LgrDed[8].ToString(), "recnum")));

                                // When that account uses subaccounts, the job's tax district is
                                // the subaccount. A missing one is created through
                                // AddTaxDistrictSubaccount, and if that fails the run stops with
                                // no further message here.
                                if (subActType != 0)
                                {
                                    //Checking to see if the Tax District has a linked subaccount that exists in the lgrsub table, if not we
                                    //need to try to add it as we do with the AR Invoices and sales order invoice lines.
                                    Dictionary<string, string> whereclause = new Dictionary<string, string>();
                                    whereclause.Add("recnum", taxDistrict.ToString());
                                    whereclause.Add("ctract", LedgerProps.LgrDed[8].ToString());
                                    if (!MiddleMan.RecordExists(connection, "lgrsub", whereclause))
                                    {
                                        //Find the tax district record's name.
                                        taxDistrictName = MiddleMan.GetField(connection, "taxdst", "dstnme", taxDistrict.ToString(), "recnum");
                                        
                                        //Attempt to auto create the subaccount.
                                        if (!LedgerProcessor.AddTaxDistrictSubaccount(taxDistrict.ToString(), taxDistrictName, LedgerProps.LgrDed[8].ToString()))
                                        {
                                            //If that fails, cancel posting.
                                            postingStopped = true;
                                            break;
                                        }
                                    }
                                    ledgerDetail = ledgerDetail + "Sales Tax" + "\t" + LedgerProps.LgrDed[8] + "\t" + taxDistrict + "\t\t" + salesTaxAmount + "\r";
                                }
                                else
                                {
                                    ledgerDetail = ledgerDetail + "Sales Tax" + "\t" + LedgerProps.LgrDed[8] + "\t\t\t" + salesTaxAmount + "\r";
                                }
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Corporate)
                            {
                                // In Corporate, tax lines are added only when the job's state is a
                                // Canadian address. For other jobs no tax line is built in this
                                // edition.
                                string shipAddrState = MiddleMan.GetField(connection, "actrec", "state_", JobNbr.ToString(), "recnum");

                                if (MBString.IsCanadaAddress(shipAddrState))
                                {
                                    decimal taxccRecord = 0;
                                    decimal gstCode = 0;

                                    int primaryTaxCodeId = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, shipAddrState);

                                    // The ca_tax row of the province's primary tax code gives the
                                    // PST account first and then the GST account. When no row
                                    // comes back, both stay 0 and are passed to the checks as 0.
                                    string taxccLine = MiddleMan.GetField(connection, "ca_tax", "ptclac,gtclac", primaryTaxCodeId.ToString(), "recnum");

                                    if (taxccLine.Length > 0)
                                    {
                                        taxccRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxccLine, "\t"));
                                        gstCode = MBString.Str_Num_Val(taxccLine);
                                    }

                                    // GST and HST share one line. For example, GST 50 and HST 0
                                    // give 50.
                                    decimal stxGstHst = gstAmount + hstAmount;

                                    // Each account is verified only when the amount it would
                                    // receive is nonzero.
                                    if (pstAmount != 0)
                                    {
                                        if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, shipAddrState, taxccRecord, GL.CanadaSalesTaxPostingAccountType.PSTCollected))
                                        {
                                            postingStopped = true;
                                            break;
                                        }
                                    }

                                    if (stxGstHst != 0)
                                    {
                                        if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, shipAddrState, gstCode, GL.CanadaSalesTaxPostingAccountType.GSTCollected))
                                        {
                                            postingStopped = true;
                                            break;
                                        }
                                    }

                                    if (pstAmount != 0) { ledgerDetail = ledgerDetail + "PST Collected" + "\t" + taxccRecord + "\t\t\t" +  pstAmount +  "\r"; }
                                    if (stxGstHst != 0) { ledgerDetail = ledgerDetail + "GST/HST Collected" + "\t" + gstCode + "\t\t\t" + stxGstHst + "\r"; }
                                }
                            }
                        }

                        try
                        {
                            // Everything written for this job happens inside this transaction, so
                            // each job commits or fails on its own.
                            using (Transaction trans = connection.BeginTransaction())
                            {
                                string PrdF1 = string.Empty;
                                
                                // Writes the ledger header and returns its record number, and also
                                // sets prdNbr and PrdF1. Dbs_Lgr_Grd needs PrdF1, and
                                // acrinv.lgrrec needs prdNbr, so this call must come first.
                                lgractRecNr = GL.Dbs_Lgr_Rcd(trans, header, ref prdNbr, out PrdF1);
                                GL.Dbs_Lgr_Grd(trans, PrdF1, ledgerDetail, lgractRecNr, Pst, Yr, LedgerProps.LgrDed);

                                // Retainage is rounded to 2 places: 1000 × 5 / 100 gives 50.00.
                                // Only Premium stores it, where invnet becomes 1080 - 50 = 1030.
                                decimal retnAmount = MBNumber.Rnd_Num(invoiceTotal * tmpRate / 100, 2);

                                //acr header
                                List<RecordDataInfo> x1 = new List<RecordDataInfo>();

                                x1.Add(new RecordDataInfo("invnum", invoiceNbr));
                                x1.Add(new RecordDataInfo("invdte", invoiceDate));
                                x1.Add(new RecordDataInfo("jobnum", JobNbr.ToString()));
                                x1.Add(new RecordDataInfo("phsnum", jobPhase.ToString()));
                                x1.Add(new RecordDataInfo("dscrpt", "T&M Billing"));
                                x1.Add(new RecordDataInfo("taxdst", taxDistrict.ToString()));
                                // Due and discount dates are derived by Dte_New_Trm from the
                                // invoice date and the job's actrec terms.
                                x1.Add(new RecordDataInfo("duedte", MBDate.Dte_New_Trm(invoiceDate, duedte)));
                                x1.Add(new RecordDataInfo("dscdte", MBDate.Dte_New_Trm(invoiceDate, dscdte)));
                                x1.Add(new RecordDataInfo("invtyp", "1"));

                                if (AccTtl == 0)
                                {
                                    x1.Add(new RecordDataInfo("status","5"));
                                }
                                else
                                {
                                    x1.Add(new RecordDataInfo("status", "1"));
                                }

                                // Premium stores the tax-inclusive AccTtl as both the total and
                                // the balance, and the taxable/non-taxable split from the stored
                                // amounts.
                                if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                                {
                                    x1.Add(new RecordDataInfo("retain",retnAmount.ToString()));
                                    x1.Add(new RecordDataInfo("slstax",salesTaxAmount.ToString()));
                                    x1.Add(new RecordDataInfo("invttl", AccTtl.ToString()));
                                    x1.Add(new RecordDataInfo("invbal",AccTtl.ToString()));
                                    x1.Add(new RecordDataInfo("invnet",(AccTtl - retnAmount).ToString()));
                                    x1.Add(new RecordDataInfo("taxabl",subjectAmount.ToString()));
                                    x1.Add(new RecordDataInfo("nontax",nontaxAmount.ToString()));
                                }
                                else if (GateKeeper.GetProductEdition() == ProductEdition.Corporate)
                                {
                                    // Corporate stores the same amount as total, balance and net:
                                    // AccTtl - holdback + tax, for example 1000 - 100 + 80 = 980.
                                    x1.Add(new RecordDataInfo("slstax", salesTaxAmount.ToString())); //Invoice Line Total
                                    x1.Add(new RecordDataInfo("invttl", (AccTtl - holdbackAmount + salesTaxAmount).ToString())); //Invoice Total
                                    x1.Add(new RecordDataInfo("invbal", (AccTtl - holdbackAmount + salesTaxAmount).ToString()));
                                    x1.Add(new RecordDataInfo("invnet", (AccTtl - holdbackAmount + salesTaxAmount).ToString()));
                                }

                                x1.Add(new RecordDataInfo("actper", Pst.ToString()));
                                // Links the invoice to the ledger record number that Dbs_Lgr_Rcd
                                // set.
                                x1.Add(new RecordDataInfo("lgrrec", prdNbr.ToString()));
                                x1.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                x1.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
               
                                //Canada New Support For AR Header
                                if (GateKeeper.GetProductEdition() == ProductEdition.Corporate)
                                {                                    
                                    // For example, subttl is 1000 and invamt is 1000 - 100 = 900.
                                    // Holdback remaining starts equal to the full holdback.
                                    x1.Add(new RecordDataInfo("subttl", AccTtl.ToString()));
                                    x1.Add(new RecordDataInfo("hldamt", holdbackAmount.ToString()));
                                    x1.Add(new RecordDataInfo("hldrem", holdbackAmount.ToString()));
                                    x1.Add(new RecordDataInfo("pstsbj", pstSubjectAmount.ToString()));  
                                    x1.Add(new RecordDataInfo("pstamt", pstAmount.ToString()));   
                                    x1.Add(new RecordDataInfo("gstsbj", gstSubjectAmount.ToString()));
                                    x1.Add(new RecordDataInfo("gstamt", gstAmount.ToString()));
                                    x1.Add(new RecordDataInfo("hstsbj", hstSubjectAmount.ToString()));
                                    x1.Add(new RecordDataInfo("hstamt", hstAmount.ToString()));
                                    x1.Add(new RecordDataInfo("invamt", (AccTtl - holdbackAmount).ToString())); 
                                }

                                x1.Add(new RecordDataInfo("postyr", Yr.ToString()));

                                string _idref = string.Empty;

                                // Inserts the header and returns its recnum and _idref. Every
                                // child row below carries both values to link back to it.
                                acrinvRecNr = MiddleMan.AddNewParentRecord(trans, "acrinv", x1, out _idref);

                                acrinvRecNum = acrinvRecNr.ToString();

                                //INCOME ACCOUNT BREAKOUT
                                int linNbr = 0;

                                if (subjectAmount != 0)
                                {
                                    List<RecordDataInfo> x2 = new List<RecordDataInfo>();

                                    linNbr++;

                                    // The sign is carried as the quantity with a positive price.
                                    // For example, -250 gives linqty -1, linprc 250 and extprc
                                    // -250.
                                    if (subjectAmount > 0) { sign = "1"; } else { sign = "-1"; }

                                    x2.Add(new RecordDataInfo("_idref", _idref));
                                    x2.Add(new RecordDataInfo("recnum", acrinvRecNum));
                                    x2.Add(new RecordDataInfo("linnum", linNbr.ToString()));
                                    x2.Add(new RecordDataInfo("dscrpt","T&M Billing"));
                                    x2.Add(new RecordDataInfo("linqty",sign));
                                    x2.Add(new RecordDataInfo("linprc",Math.Abs(subjectAmount).ToString()));
                                    x2.Add(new RecordDataInfo("extprc",subjectAmount.ToString()));

                                    if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                                    {                        
                                        x2.Add(new RecordDataInfo("taxabl", "Y"));
                                    }
                                    else if (GateKeeper.GetProductEdition() == ProductEdition.Corporate)
                                    {                        
                                        // Holdback rate as a percent: 60 / 600 × 100 gives 10.00.
                                        // subjectAmount is nonzero inside this branch, so the
                                        // divisor is never zero.
                                        x2.Add(new RecordDataInfo("hldrte", Math.Round((taxHoldbackAmount / subjectAmount) * 100, 2).ToString()));
                                        x2.Add(new RecordDataInfo("hldamt", taxHoldbackAmount.ToString()));
                                        x2.Add(new RecordDataInfo("bllamt", (subjectAmount - taxHoldbackAmount).ToString()));

                                        // The whole invoice's GST, PST and HST amounts go on the
                                        // taxable line. Each flag is set to Y only when its amount
                                        // is nonzero.
                                        if (gstAmount != 0) { x2.Add(new RecordDataInfo("gstsbj", "Y")); }
                                        x2.Add(new RecordDataInfo("gstamt", gstAmount.ToString())); 

                                        if (pstAmount != 0)
                                        {
                                            x2.Add(new RecordDataInfo("pstsbj", "Y"));
                                        }                                        
                                        x2.Add(new RecordDataInfo("pstamt", pstAmount.ToString()));

                                        if (hstAmount != 0)
                                        {
                                            x2.Add(new RecordDataInfo("hstsbj", "Y"));
                                        }
                                        x2.Add(new RecordDataInfo("hstamt", hstAmount.ToString())); 
                                    }

                                    x2.Add(new RecordDataInfo("lgract", ledgerAccount.ToString()));
                                    x2.Add(new RecordDataInfo("subact", pDpt.ToString()));
                                    MiddleMan.AddNewChildRecord(trans, "arivln", x2);
                                }

                                if (nontaxAmount != 0)
                                {
                                    List<RecordDataInfo> x2 = new List<RecordDataInfo>();

                                    linNbr++;

                                    if (nontaxAmount > 0) { sign = "1"; } else { sign = "-1"; }

                                    x2.Add(new RecordDataInfo("_idref", _idref));
                                    x2.Add(new RecordDataInfo("recnum", acrinvRecNum));
                                    x2.Add(new RecordDataInfo("linnum", linNbr.ToString()));
                                    x2.Add(new RecordDataInfo("dscrpt", "T&M Billing"));
                                    x2.Add(new RecordDataInfo("linqty", sign));
                                    x2.Add(new RecordDataInfo("linprc", Math.Abs(nontaxAmount).ToString()));
                                    x2.Add(new RecordDataInfo("extprc", nontaxAmount.ToString()));
                                    
                                    if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                                    {
                                        x2.Add(new RecordDataInfo("taxabl", "N"));
                                    }
                                    else if (GateKeeper.GetProductEdition() == ProductEdition.Corporate)
                                    {
                                        // The non-taxable line gets its own rate: 40 / 400 × 100
                                        // gives 10.00. The divisor is nonzero inside this branch.
                                        x2.Add(new RecordDataInfo("hldrte", Math.Round((nontaxHoldbackAmount / nontaxAmount) * 100, 2).ToString()));
                                        x2.Add(new RecordDataInfo("hldamt", nontaxHoldbackAmount.ToString()));
                                        x2.Add(new RecordDataInfo("bllamt", (nontaxAmount - nontaxHoldbackAmount).ToString()));                                   
                                    }

                                    x2.Add(new RecordDataInfo("lgract", ledgerAccount.ToString()));
                                    x2.Add(new RecordDataInfo("subact", pDpt.ToString()));                                   
                                    MiddleMan.AddNewChildRecord(trans, "arivln", x2);
                                }

                                //CLAIM TAX DETAIL ALLOCATION
                                if (GlobalConstants.TaxDtl.Length > 0)
                                {
                                    // Each \r-separated line becomes one artxdt row. Its tab
                                    // fields are read in the order taxent, sbjtax, taxrte, taxamt.
                                    string taxDetails = GlobalConstants.TaxDtl;
                                    while (taxDetails.Length > 0)
                                    {
                                        List<RecordDataInfo> x4 = new List<RecordDataInfo>();

                                        x4.Add(new RecordDataInfo("_idref",_idref));
                                        x4.Add(new RecordDataInfo("recnum", acrinvRecNum.ToString()));

                                        string taxDetail3 = MBString.Str_Nxt_Stx(ref taxDetails, "\r");
                                        decimal taxent = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxDetail3, "\t"));
                                        decimal sbjtax = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxDetail3, "\t"));
                                        decimal taxrte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxDetail3, "\t"));
                                        decimal taxamt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxDetail3, "\t"));

                                        x4.Add(new RecordDataInfo("taxent", taxent.ToString()));
                                        x4.Add(new RecordDataInfo("sbjtax", sbjtax.ToString()));
                                        x4.Add(new RecordDataInfo("taxrte", taxrte.ToString()));
                                        x4.Add(new RecordDataInfo("taxamt", taxamt.ToString()));

                                        MiddleMan.AddNewChildRecord(trans, "artxdt", x4);
                                    }
                                }

                                //acrive is complete, mark jobcst records updated
                                fld = "active,acrinv,bllsts";
                                // fVal is comma-separated with a trailing comma, one value per
                                // name in fld. Rows with bllsts 1 become inactive, linked to the
                                // invoice and set to bllsts 3; rows with bllsts 2 become inactive
                                // and linked, and keep their status.
                                fVal = "0," + acrinvRecNum + ",3,";
                                sqlStatement = "Select recnum from jobcst where jobnum = " + JobNbr.ToString() + " and active = 1 and bllsts = 1";
                                MiddleMan.Dbs_Upd_Qry(trans, sqlStatement, fld, fVal);

                                fld = "active,acrinv";
                                fVal = "0," + acrinvRecNum + ",";
                                sqlStatement = "Select recnum from jobcst where jobnum = " + JobNbr.ToString() + " and active = 1 and bllsts = 2";
                                MiddleMan.Dbs_Upd_Qry(trans, sqlStatement, fld, fVal);


                                //Clear all data related to job posted.
                                {
                                    // Clears 16 timmat fields, including clcsts, so the job no
                                    // longer matches the clcsts = 1 queries. There are 16
                                    // tab-ended names and 16 empty values.
                                    fld = "clcsts\tinvdte\tinvttl\tsubjct\tslstax\ttaxdtl\tjobphs\tinvnum\t";
                                    fld += "pstsbj\tpstamt\tgstsbj\tgstamt\thstsbj\thstamt\ttaxhld\tntxhld\t";
 
                                    fVal = "\t\t\t\t\t\t\t\t";
                                    fVal += "\t\t\t\t\t\t\t\t";
                                }

                                MiddleMan.IsUpdatedField(trans, "timmat", fld, fVal, JobNbr.ToString(), "recnum", false);

                                // Messages gathered by the transaction are shown only after the
                                // commit.
                                trans.Commit();

                                if (trans.HasMessages())
                                {
                                    using (ScrollableMessage box = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                    {
                                        box.Show(trans.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
                                    }
                                }
                            }
                        }
                        catch (SQLException dsqlexc)
                        {
                            // A SQL error stops the run after being logged and shown. Jobs
                            // committed earlier in the loop stay posted.
                            Log.Exception(dsqlexc);
                            MessageStrings.ShowSQLErrorMessage(dsqlexc.Message);
                            postingStopped = true;
                            break;
                        }
                        
                        // Counts only jobs whose transaction committed.
                        Cnt++;
                    }
                }

                Cursor.Current = Cursors.Default;

                if (!postingStopped)
                {
                    // The singular message is used only for exactly one invoice. For example, if
                    // every job was skipped by the date check, it reads "0 invoices have been
                    // posted."
                    if (Cnt == 1) 
                    {
                        MBMessageBox.mbMsgBox("Posting complete. One invoice has been posted.");
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Posting complete. " + Cnt.ToString() + " invoices have been posted.");
                    }
                }
            
                Cursor.Current = Cursors.Default;

                // The form closes after every run that reached the loop, including stopped runs.
                cmd_Cancel_Click(cmd_Cancel, eventArgs);
            }  
        }      

        private void Frm3_10_4_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate value of -1 is consumed here by resetting it to 0. No other
            // activation work is done.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        /// <summary>
        /// Keeps only the Period command button, routes its click to the Edit &gt; Period menu, and
        /// shows the default period of the current fiscal year on it.
        /// </summary>
        private void ConfigureToolBar(Connection connection, int postingPeriod)
        {
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnSave", MBToolBar.InsertRelation.InsertBefore, false);
            mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnPeriod" });

            foreach (ToolStripItem btn in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (btn is ToolStripButton)
                    btn.Click += Btn_Cmd_Click;
            }

            // cmd_Post_Click reads this period and year back from the button. Until the user
            // changes it, posting targets the default period.
            mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
        }

        
        /// <summary>
        /// Order matters here. The toolbar and the stored verify option are set up first, then
        /// stale computed rows are cleared, column widths are fixed and only then is the list
        /// filled. With an empty list the Post and period controls are disabled and the method
        /// returns before setting the window state.
        /// </summary>
        void Frm3_10_4_Load(Object eventSender, EventArgs eventArgs)
        {
    
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string j;
                string s2;
                string value;
                int setValue = 0;
                string prgid = "mscfld";

                formBasicCaption = this.Text;
                
                ConfigureToolBar(connection, LedgerProps.DefaultPeriod);   

                FormManager.Frm_Frm_Lod(ref setValue, prgid, this);

                //Allows users to ignore the invoice date to period check
                j = "VerifyTMInvoiceDateToPeriod";
                // The stored option name is padded to 150 characters and upper-cased before being
                // looked up by dtanme.
                j = MBString.Str_Pad_Wrd(j, 150).ToUpper();
                value = string.Empty;
                value = MiddleMan.GetField(connection, "mscdta", "DtaLin", j, "dtanme");
                if (value == "")
                {
                    value = "False";
                }
                // Missing or empty data counts as "False". "true" and "false" match in any case;
                // other text goes through double.Parse, so "-1" checks the item and "0" clears it.
                // Text that is neither parses with an exception.
                Mnu_VerifyInvoiceDate.Checked = (value.ToLower().Equals("true") || (!value.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(value))));


                // resize controls
                List1.Width = buttonPanel.Left + cmd_Cancel.Right - List1.Left - 1;
                // Widens the list and the reminder label to end at the Cancel button's right edge.
                Label4.Width = buttonPanel.Left + cmd_Cancel.Right - List1.Left - 1;
                Label5.Font = new System.Drawing.Font(Label5.Font.FontFamily, Label5.Font.Size, System.Drawing.FontStyle.Bold);
                // Snapshot of the global period, restored by Mnu_Period_Click.
                FrmPrd = GlobalConstants.PmPrd;

                // Must run before PopulatedComputedList, so jobs without billable cost never
                // appear in the list.
                RemoveTMRecordsWithoutBillableCost(connection);

                // The check box is shown only when the company setting is on. Its label is
                // refreshed after this, because UpdateCheckboxLabelWithPeriod acts only on a
                // visible check box.
                chkPostToPeriod.Visible = GlobalConstants.UsePeriodSetFromDate;
                if (!chkPostToPeriod.Visible)
                {
                    panel2.Visible = false;
                    // With the check box hidden, the list takes half of panel2's 30-pixel height,
                    // which is 15 pixels.
                    List1.Height += (panel2.Height / 2);
                }
                UpdateCheckboxLabelWithPeriod();

                // Default pixel widths. The Tahoma-at-dpi-1 and 1.25-dpi cases override them, and
                // both branches also fix the form's width limits. These values must be set before
                // PopulatedComputedList pads the rows.
                jobColumnWidth = 240;
                amountColumnWidth = 68;
                int label1Width = 280;
                int amountHeadingWidth = 96;

                if (this.Font.FontFamily.Name == "Tahoma" && GlobalConstants.dpiFactor == 1)
                {
                    jobColumnWidth = 220;
                    amountColumnWidth = 90;
                    label1Width = 240;
                    amountHeadingWidth = 102;
                    this.MinimumSize = new System.Drawing.Size(505, 308);
                    this.MaximumSize = new System.Drawing.Size(505, 800);
                    
                }

                if (GlobalConstants.dpiFactor == 1.25)
                {
                    jobColumnWidth = 320;
                    amountColumnWidth = 88;
                    if (this.Font.FontFamily.Name == "Tahoma")
                    {
                        label1Width = 338;
                        amountHeadingWidth = 110;
                    }
                    else
                    {
                        label1Width = 350;
                        amountHeadingWidth = 134;
                    }

                    this.MinimumSize = new System.Drawing.Size(640, 384);
                    this.MaximumSize = new System.Drawing.Size(640, 1000);
                }           

                // Recomputed because new size limits can widen the form and move the anchored
                // buttonPanel.
                List1.Width = buttonPanel.Left + cmd_Cancel.Right - List1.Left - 1;
                Label4.Width = List1.Width - 1;

                PopulatedComputedList(connection);

                // Attaches the F7 handler to each drop-down that holds a tagged item; Closed
                // removes it again.
                foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
                {
                    AddMenuItemHandlers(menuItem);
                }
                              

                // With nothing to post, the Post button and the period button are disabled, and
                // the heading is blanked because there are no columns to show.
                if (List1.Items.Count == 0)
                {                    
                    MBMessageBox.mbMsgBox("There are no calculated invoices ready to post!");
                    cmd_Post.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
                    Label1.Text = string.Empty;
                    return;
                }
                
                //format label
                Label1.Text = "Job                                             0";
                // The trailing "0" keeps the padding measurable, because MeasureString ignores
                // trailing spaces by default. Spaces are inserted after "Job" until the text
                // reaches label1Width.
                while (Label1.CreateGraphics().MeasureString(Label1.Text, this.Font).Width < label1Width)
                {
                    Label1.Text = Label1.Text.Insert(5, " ");
                }
                
                s2 = "Amount";
                // "Amount" is left-padded until it is at least amountHeadingWidth wide, so it
                // lines up over the right-aligned amounts.
                while(List1.CreateGraphics().MeasureString(s2, this.Font).Width < amountHeadingWidth)
                {
                    s2 = " " + s2;
                }

                // Drops the "0", then appends the invoice date and amount headings as
                // tab-separated columns to match the list rows.
                Label1.Text = Label1.Text.Substring(0, Label1.Text.Length - 1) + "\tInvoice Date\t" + s2;
                List1.SelectedIndex = 0;
                WindowState = FormManager.GetDefaultWindowState(this);
            }
        }

        /// <summary>
        /// Removes the menu key handlers that Load attached before handing the form to Frm_Unl_Glb.
        /// </summary>
        void Frm3_10_4_Closed(Object eventSender, EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }

            FormManager.Frm_Unl_Glb(this);
        }

        /// <summary>
        /// Opens help at this form's HelpContextID, which is 619 in the designer.
        /// </summary>
        public void Mnu_AboutWnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager hp = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
                hp.ShowHelp(HelpContextID);
        }
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            cmd_Cancel_Click(cmd_Cancel, eventArgs);
        }
        /// <summary>
        /// Restores the global period from this form's snapshot before the period dialog runs, then
        /// refreshes the check box label with the new period.
        /// </summary>
        public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
            UpdateCheckboxLabelWithPeriod();
        }
        private void Frm3_10_4_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Escape (27) is turned into Alt+F4 through SendKeys, which closes the form through
            // its normal closing path.
            if (KeyAscii == 27)
            {
                SendKeys.Send("%{F4}");
                eventArgs.Handled = true;
            }
        }
        /// <summary>
        /// Finds computed timmat rows whose job has no remaining billable cost and clears their
        /// computed fields, so they drop out of the list.
        /// </summary>
        private void RemoveTMRecordsWithoutBillableCost(Connection connection)
        {
            List<decimal> jobsToClear = new List<decimal>();

            //Find list of jobs to be cleared if there are no job costs with a billable cost.
            string timmatFlds = "timmat.recnum,timmat.jobphs";
            string sqlQuery = "Select " + timmatFlds + " From timmat Where timmat.clcsts = 1";
            string[] timmatValues = new string[3];

            RowData dataRetriever = connection.ReadData(sqlQuery);
            List<string> rsResult = dataRetriever.GetFieldData();
            foreach (string timmatData in rsResult)
            {
                // Index 1 holds timmat.recnum, used as the job number, and index 2 holds
                // timmat.jobphs.
                timmatValues = MBString.ConvertToStringArray(timmatData);

                decimal jobNbr = MBString.Str_Num_Val(timmatValues[1]);
                decimal jobPhase = MBString.Str_Num_Val(timmatValues[2]);

                string jobCstFields = "jobcst.recnum";
                // A billable cost is a jobcst row for the job with bllsts = 1, status = 1 and
                // blgunt other than 7.
                string jobCstChkCstSQLQuery = "SELECT " + jobCstFields + " FROM jobcst Where jobcst.jobnum = " + jobNbr.ToString()
                    + " And jobcst.bllsts = 1 And jobcst.status = 1 And jobcst.blgunt <> 7";

                // A positive phase limits the count to that phase; phase 0 counts every phase of
                // the job.
                if (jobPhase > 0)
                {
                    jobCstChkCstSQLQuery = jobCstChkCstSQLQuery + " And jobcst.phsnum = " + jobPhase.ToString();
                }

                int cnt = MiddleMan.Dbs_Qry_Cnt(connection, jobCstChkCstSQLQuery);
                if (cnt == 0)
                {
                    // A count of zero means nothing is left to bill, so the job's computed invoice
                    // is cleared.
                    jobsToClear.Add(jobNbr);
                }
            }

            //Clear all data related to the jobs found.
            try
            {
                {
                    string fldd = "clcsts\tinvdte\tinvttl\tsubjct\tslstax\ttaxdtl\tjobphs\tinvnum\t";
                    fldd += "pstsbj\tpstamt\tgstsbj\tgstamt\thstsbj\thstamt\ttaxhld\tntxhld\t";

                    string fVall = "\t\t\t\t\t\t\t\t";
                    fVall += "\t\t\t\t\t\t\t\t";

                    // Each job is cleared in its own transaction. A SQL error is only logged, and
                    // because the exception leaves the loop, any later jobs stay computed.
                    foreach (decimal jobNbrFromList in jobsToClear)
                    {
                        using (Transaction trans = connection.BeginTransaction())
                        {                            
                            // Uses the same 16 fields and empty values as the post and remove
                            // paths, including clcsts.
                            MiddleMan.IsUpdatedField(trans, "timmat", fldd, fVall, jobNbrFromList.ToString(), "recnum", false);

                            trans.Commit();
                        }
                    }
                }
            }
            catch (SQLException dsqlexc)
            {
                Log.Exception(dsqlexc);
            }
        }

        private void Frm3_10_4_Resize(object sender, EventArgs e)
        {
            // Refits the saved caption to the current width on every resize.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        private void Frm3_10_4_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
        /// <summary>
        /// Wraps Dte_Vfy_Pst with a question naming the job and invoice date. The VerifyPost result
        /// decides in cmd_Post_Click whether the job is skipped.
        /// </summary>
        private VerifyPost VerifyInvoiceDate(Connection connection, int Pst, int postingYear, string invoiceDate, string record)
        {
            string msg = "The invoice date " + invoiceDate + " for Job# " + record + " does not correspond to the posting period." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to post this record anyway?";
            return DateFunctions.Dte_Vfy_Pst(connection, Pst, postingYear, invoiceDate, msg);
        }

        private void Mnu_VerifyInvoiceDate_Click(object sender, EventArgs e)
        {
            // Only supervisors can change the option; everyone else gets an access-denied message
            // and the check state is left as it was.
            if (Security.IsCurrentUserSupervisor)
            {
                string prgid = string.Empty;
                // The check is toggled before saving. If the save fails, the menu keeps the
                // toggled state although it was not stored.
                this.Mnu_VerifyInvoiceDate.Checked = !this.Mnu_VerifyInvoiceDate.Checked;
                prgid = "VerifyTMInvoiceDateToPeriod";
                prgid = MBString.Str_Pad_Wrd(prgid, 150);

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction trans = connection.BeginTransaction())
                        {
                            // Writes "True" or "False", which Load's case-insensitive test reads
                            // back.
                            MiddleMan.IsUpdatedRecord(trans, "mscdta", "dtalin", this.Mnu_VerifyInvoiceDate.Checked.ToString(), prgid, "dtanme");
                            trans.Commit();
                        }
                        return;
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                }
            }
            else
                MBMessageBox.mbMsgBox("Access Denied: Company administrator rights are required to set this option.");
        }

        /// <summary>
        /// Walks the menu tree recursively. Any drop-down whose leaf items include a tagged one
        /// gets the F7 KeyDown handler.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int itemCounter = 0; itemCounter < menuItem.DropDownItems.Count; itemCounter++)
            {
                if (!(menuItem.DropDownItems[itemCounter] is ToolStripSeparator) && menuItem.DropDownItems[itemCounter] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)(menuItem.DropDownItems[itemCounter])).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers(((ToolStripMenuItem)(menuItem.DropDownItems[itemCounter])));
                    }
                    else if (menuItem.DropDownItems[itemCounter].Tag != null)
                    {
                        // The handler is attached once, however many tagged leaf items the menu
                        // holds; the removal below mirrors this walk.
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the same tree as AddMenuItemHandlers and detaches the handler from the same
        /// drop-downs.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int itemCounter = 0; itemCounter < menuItem.DropDownItems.Count; itemCounter++)
            {
                if (!(menuItem.DropDownItems[itemCounter] is ToolStripSeparator) && menuItem.DropDownItems[itemCounter] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)(menuItem.DropDownItems[itemCounter])).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers(((ToolStripMenuItem)(menuItem.DropDownItems[itemCounter])));
                    }
                    else if (menuItem.DropDownItems[itemCounter].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Only F7 acts: it passes the drop-down that raised the event to SetOptionSecurity. All
        /// other keys are ignored.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }

            ToolStripDropDownMenu dropDownMenu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dropDownMenu);
        }

        private void chkPostToPeriod_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int Keycode = (int)eventArgs.KeyCode;
            // Key handling for the check box is left to Frm_Chk_Dwn.
            FormManager.Frm_Chk_Dwn(this.chkPostToPeriod, Keycode);
        }

        private void chkPostToPeriod_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Cmb_Prs may rewrite the key code. A result of 0 marks the key handled, and the
            // possibly changed value is written back as the character.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void UpdateCheckboxLabelWithPeriod()
        {
            // Opens its own connection only when the check box is visible, and shows the toolbar's
            // month and year in the label.
            if (chkPostToPeriod.Visible)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    chkPostToPeriod.Text = "Post to selected period (" + mbToolBar1.GetPostingMonthAndYearFromButton(connection) + ")";
                }
            }
        }

        /// <summary>
        /// Rebuilds the list, TMJobs and TMFlds together from timmat rows with clcsts = 1, ordered
        /// by invoice date. Keeping all three in step is what lets cmd_Post_Click map a checked row
        /// to its stored fields.
        /// </summary>
        private void PopulatedComputedList(Connection connection)
        {
            int i = 0;

            List1.Items.Clear();

            // The arrays are reset with the list, so a refresh after Remove cannot leave stale
            // entries.
            TMJobs = new string[] { };
            TMFlds = new string[] { };

            string sTaskFlds = "timmat.recnum,timmat.invdte,timmat.invttl,timmat.subjct,timmat.slstax,timmat.jobphs,timmat.taxdtl,timmat.incact,timmat.incsub";
 
            sTaskFlds += ",timmat.pstsbj,timmat.pstamt,timmat.gstsbj,timmat.gstamt,timmat.hstsbj,timmat.hstamt,timmat.taxhld,timmat.ntxhld";
            string sTaskStr = "Select " + sTaskFlds + " From timmat Where timmat.clcsts = 1 Order by timmat.invdte";
            string[] tmpor = new string[18];

            var timmatRows = connection.ReadData(sTaskStr);
            List<string> tmpResults = timmatRows.GetFieldData();

            foreach (string tmpList in tmpResults)
            {
                // The converted array starts at index 1: [1] recnum, [2] invdte, [3] invttl, [4]
                // subjct, [5] slstax, through [16] taxhld and [17] ntxhld.
                tmpor = MBString.ConvertToStringArray(tmpList);

                // One extra actrec lookup per row fetches the job name.
                string pJbnm = MiddleMan.GetField(connection, "actrec", "jobnme", tmpor[1], "recnum");

                string s = tmpor[1] + " - " + pJbnm;
                string s2 = s.Substring(0, Math.Min(s.Length, 50));
                // "number - name" is cut to 50 characters, padded to exactly 50, and followed by a
                // "0" so trailing spaces count when measured.
                string s3 = s2 + new string(' ', 50 - s2.Length) + "0";

                // If the text is too wide, the character just before the "0" is removed
                // repeatedly, eating padding and then the name. Otherwise spaces are inserted at
                // index 50, just before the "0", until jobColumnWidth is reached.
                if (List1.CreateGraphics().MeasureString(s3, this.Font).Width > jobColumnWidth)
                {
                    while (List1.CreateGraphics().MeasureString(s3, this.Font).Width > jobColumnWidth)
                    {
                        s3 = s3.Remove(s3.Length - 2, 1);
                    }
                }
                else
                {
                    while (List1.CreateGraphics().MeasureString(s3, this.Font).Width < jobColumnWidth)
                    {
                        s3 = s3.Insert(50, " ");
                    }
                }

                // Replaces the "0" with two spaces, which separate the job column from the tab
                // that follows.
                s3 = s3.Remove(s3.Length - 1, 1) + "  ";

                string s2a = tmpor[2];

                // The displayed amount is invttl plus slstax, minus both holdbacks in Corporate.
                // For example, 1000 + 80 shows $1,080.00, or $980.00 in Corporate with 100 of
                // holdback.
                decimal holdback = MBString.Str_Num_Val(tmpor[3]) + MBString.Str_Num_Val(tmpor[5]);

                if (GateKeeper.GetProductEdition() == ProductEdition.Corporate)
                {
                    holdback = holdback - (MBString.Str_Num_Val(tmpor[16]) + MBString.Str_Num_Val(tmpor[17]));
                }


                string s4 = MBString.FormatStringNumber(holdback.ToString(), "$###,###,##0.00");

                // Left-pads the amount so the amounts line up on the right.
                while (List1.CreateGraphics().MeasureString(s4, this.Font).Width < amountColumnWidth)
                {
                    s4 = " " + s4;
                }

                string tmp = s3 + "\t" + s2a + "\t" + s4;
                List1.Items.Add(tmp);
                i++;

                // Both arrays grow to i + 1 and the row is written at index i, so the first row
                // goes to index 1 and index 0 stays empty.
                Array.Resize(ref TMJobs, i + 1);
                Array.Resize(ref TMFlds, i + 1);
                TMJobs[i] = tmpor[1];
                // Writes the fields in the exact order cmd_Post_Click reads them back, invoice
                // date first.
                TMFlds[i] = tmpor[2] + "\t" + tmpor[3] + "\t" + tmpor[4] + "\t" + tmpor[5] + "\t"
                                    + tmpor[6] + "\t" + tmpor[7] + "\t" + tmpor[8] + "\t" + tmpor[9];
                TMFlds[i] += "\t" + tmpor[10] + "\t" + tmpor[11] + "\t" + tmpor[12] + "\t" + tmpor[13]
                                    + "\t" + tmpor[14] + "\t" + tmpor[15] + "\t" + tmpor[16] + "\t" + tmpor[17];
            }
        }

        /// <summary>
        /// Reverts the checked computed invoices: each job's active jobcst rows are set inactive
        /// and its computed timmat fields are cleared, one transaction per job. On success the list
        /// is rebuilt and the count reported; on a SQL error the loop stops and the form closes.
        /// </summary>
        private void cmd_Uncompute_Click(object sender, EventArgs eventArgs)
        {

            string jobstring = "";
            decimal numSelectedItems;
            numSelectedItems = 0;

            for (int index = 0; index <= List1.Items.Count - 1; index++)
            {
                if (List1.GetItemChecked(index))
                {
                    string jobAndDateStr = List1.Items[index].ToString();

                    // Keeps the first tab field of the row, the job text; Str_Num_Val later turns
                    // it into the job number.
                    string jobstr = MBString.Str_Nxt_Str(1, ref jobAndDateStr, "\t").Trim();

                    jobstring = jobstring + jobstr + "\t";

                    numSelectedItems++;
                }
            }


            // Nothing is checked, so no prompt appears and nothing changes.
            if (numSelectedItems == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to select a computed invoice.");
                return;
            }

            string msg = "Reminder: " + System.Windows.Forms.Application.ProductName + " will remove the selected invoices. Affected records will revert to the " +
            "values they had before you computed the invoices.\n\nTo generate new invoices for the jobs, you need to compute the records in the " +
            "3-10-2 Compute T&M Invoices window.\n\nClick OK to continue.";
            // Any result other than 2 goes ahead with the removal.
            int dpResult = MBMessageBox.mbMsgBox(msg, OkCancelStyle);
            if (dpResult == 2)
            {
                return;
            }

            bool removeFailed = false;

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
               
                Cursor.Current = Cursors.WaitCursor;

                int clrJobCnt = 0;
                while (jobstring.Length > 0)
                {
                    decimal jobnum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref jobstring, "\t"));

                    // Each job gets its own transaction, so jobs removed before a failure stay
                    // removed.
                    using (Transaction trans = connection.BeginTransaction())
                    {
                        try
                        {
                            {
                                string fld = "active";
                                string fVal = "0,";

                                // Every active jobcst row of the job is set to active 0, whatever
                                // its bllsts.
                                string sqlStatement = "Select recnum from jobcst where jobnum = " + jobnum.ToString() + " And jobcst.active = 1";
                                MiddleMan.Dbs_Upd_Qry(trans, sqlStatement, fld, fVal);
                            }

                            //Clear all data related to job posted.
                            {
                                string fld = "clcsts\tinvdte\tinvttl\tsubjct\tslstax\ttaxdtl\tjobphs\tinvnum\t";
                                fld += "pstsbj\tpstamt\tgstsbj\tgstamt\thstsbj\thstamt\ttaxhld\tntxhld\t";
 
                                string fVal = "\t\t\t\t\t\t\t\t";
                                fVal += "\t\t\t\t\t\t\t\t";

                                // Clears the same 16 fields as posting, including clcsts, so the
                                // job leaves the computed list.
                                MiddleMan.IsUpdatedField(trans, "timmat", fld, fVal, jobnum.ToString(), "recnum", false);
                            }

                            trans.Commit();

                            // Messages gathered by the transaction are shown after the commit, as
                            // in posting.
                            if (trans.HasMessages())
                            {
                                using (ScrollableMessage box = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                {
                                    box.Show(trans.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
                                }
                            }
                        }
                        catch (SQLException dsqlexc)
                        {
                            // A SQL error is logged and shown, and the loop stops. The form then
                            // closes instead of refreshing the list.
                            Log.Exception(dsqlexc);
                            MessageStrings.ShowSQLErrorMessage(dsqlexc.Message);
                            removeFailed = true;
                            break;
                        }
                        // Counts only jobs whose transaction committed; with at least one job
                        // checked, a full run counts at least 1.
                        clrJobCnt++;
                    }
                }

                if (!removeFailed)
                {
                    Cursor.Current = Cursors.Default;
                    // Rebuilds the list and both arrays, so removed jobs disappear and
                    // cmd_Post_Click works only with the remaining rows.
                    PopulatedComputedList(connection);

                    string result;
                    // The plural wording is used for more than one invoice. For example, 1 gives
                    // "1 computed invoice was removed."
                    if (clrJobCnt > 1)
                    {
                        result = "invoices were removed.";
                    }
                    else
                    {
                        result = "invoice was removed.";
                    }

                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Remove is complete.\n\n" + clrJobCnt.ToString() + " computed " + result);
                }
            }

            if (removeFailed)
            {
                Cursor.Current = Cursors.Default;

                // After a failure the form closes through the Cancel handler.
                cmd_Cancel_Click(cmd_Cancel, eventArgs);
            }
        }
    }
}
