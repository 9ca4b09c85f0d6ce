/*
 * Shows the records of one job that are ready to export as a checklist, with the date of any
 * earlier export. It then turns the checked rows into subcontracts, purchase orders, change orders
 * or RFPs and records each run in the export history table. MyOnLoad runs once, from
 * BackgroundLoad or Load, and takes the record list and an extra flag from GlobalConstants.DlgTxt
 * and DlgRtn, then clears both. On the first Shown, Add_To_Lst reads the history and may ask the
 * user to confirm. It then builds the columns and rows through Build_List or Build_CO, AddRow and
 * SortAndDisplay. cmd_Export_Click checks the employee entry, picks an Exp_* method from TypTtl,
 * and each of those methods ends in Sav_Exp_Lst, which uses the type and filter that Add_To_Lst
 * remembered.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using System.Text;
using ZalriRix.MasterBuilder.SharedBetweenClientAndServer.EntityClasses;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Takeoffs;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.RunTime;
using ZalriRix.MasterBuilder.CodePort.Controls;

using MB6 = ZalriRix.MasterBuilder;
using System.Windows.Forms;
using System.Linq;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Forms.Estimating;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	/// <summary>
	/// The export dialog. TypTtl and JobNum must be set, and the global dialog fields filled,
	/// before the form loads.
	/// </summary>
	internal class Export : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		/// <summary>
		/// The export kind. Add_To_Lst and cmd_Export_Click switch on its exact text, and a value
		/// that matches no case leaves the list empty and exports nothing. Export_Load only checks
		/// its prefix ("RFP" or "Purchase Orders") to decide which controls to show.
		/// </summary>
		public string TypTtl = string.Empty;
		/// <summary>
		/// Job record number as text. It is converted with Str_Num_Val wherever it goes into SQL,
		/// and it is used as-is as the "recnum" filter for descriptions.
		/// </summary>
		public string JobNum = string.Empty;
		private string DftTyp = string.Empty;
		private string DftDsc = string.Empty;
		/// <summary>
		/// Copied from GlobalConstants.DlgRtn in MyOnLoad and passed unchanged to the ExportRFP and
		/// ExportPO constructors.
		/// </summary>
		private string IncSub = string.Empty;
		private string FldStr = string.Empty;
		/// <summary>
		/// Tab-delimited record list copied from GlobalConstants.DlgTxt. Build_List and Build_CO
		/// consume it entry by entry, so it is empty once the list has been built, and
		/// Export_Closing clears it again.
		/// </summary>
		private string RecLst = string.Empty;
		private string FndLst = string.Empty;
		/// <summary>
		/// Set to -1 while the lookup button has focus or the mouse, so that Text1_Leave skips its
		/// leave handling once. It is 0 otherwise.
		/// </summary>
		int LstFcs = 0;
		public bool IsCanada = false;

		/// <summary>
		/// 0 while the export is still pending, and -1 after a completed export or a user cancel in
		/// Add_To_Lst. Export_Closing prompts whenever ~Finished is non-zero, which holds for every
		/// value except -1.
		/// </summary>
		int Finished = 0;
		/// <summary>
		/// Tab-delimited keys, read one per RecLst entry by Build_CO when building by phase, so
		/// both lists must have the same number of entries in the same order.
		/// </summary>
		public string strCObyPhaseList = string.Empty;
		/// <summary>
		/// Change counter passed by reference to the FormManager key handlers.
		/// </summary>
		int Changes = 0;
		/// <summary>
		/// When set, rows are built without amounts and the Amount column is held at width zero.
		/// </summary>
		public bool pblnHideCosts = false;
		public bool pblnIncludeNotes = false;

		/// <summary>
		/// Add_To_Lst checks this after its switch and closes the form with DlgRtn set to "cancel"
		/// when it is true.
		/// </summary>
		private bool isUserCancel = false; // to determine if the userselects cancel to remove current transactions for this export
		/// <summary>
		/// History rows for this job and type under the other filters. The purchase-order cases
		/// fill it from three filters by appending.
		/// </summary>
		private List<ExportHistory> otherExports = new List<ExportHistory>();
		/// <summary>
		/// History rows for the filter that is being built now. It is searched before otherExports.
		/// </summary>
		private List<ExportHistory> pastExports = new List<ExportHistory>();
		/// <summary>
		/// Rows collected by AddRow before they are sorted into the list view.
		/// </summary>
		private List<ExportItem> currentExports = new List<ExportItem>();
		/// <summary>
		/// Recorded by BuildPastExportsList and written into the new history row by Sav_Exp_Lst, so
		/// an export depends on Add_To_Lst having reached a populate step.
		/// </summary>
		private string exportType = string.Empty;
		private string exportFilter = string.Empty;
		/// <summary>
		/// Lets MyOnLoad run only once, whether BackgroundLoad or Load calls it first.
		/// </summary>
		private bool OnLoadRan = false;

		/// <summary>
		/// Re-entrancy guard for mbListView1_ColumnWidthChanged, which changes a column width
		/// itself.
		/// </summary>
		private bool isColWidthOverride = false;

		/// <summary>
		/// Shared default instance handed out by DefInstance. m_InitializingDefInstance tells the
		/// constructor that DefInstance is creating it.
		/// </summary>
		private static Export m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private string formBasicCaption = string.Empty;

		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chkNotes;
		public System.Windows.Forms.Button Btn_Wnd;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text1;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.Panel pnlEmployee;
		public System.Windows.Forms.Button cmd_Cancel;
		public System.Windows.Forms.Button cmd_Export;

		/// <summary>
		/// Creates a new default instance only when none exists or the current one has been
		/// disposed.
		/// </summary>
		public static Export DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Export();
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
		/// Registers itself as the default instance only when none exists yet and either
		/// DefInstance is creating it or the entry point of the executing assembly is declared on
		/// this form type. Any exception from that reflection check is swallowed.
		/// </summary>
		public Export()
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
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception)
					{

					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();


		}

		#region Windows Form Designer generated code 
		[System.Diagnostics.DebuggerNonUserCode()]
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
		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.ToolTip ToolTip1;
		private ZalriRix.MasterBuilder.CodePort.Controls.MbListView mbListView1 = default(CodePort.Controls.MbListView);
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private Panel pnlButtons;
		private Button btnUncheck;
		public VbxCheckBox vbxCheckSort;

        //NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
			this.Btn_Wnd = new System.Windows.Forms.Button();
			this.chkNotes = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.pnlEmployee = new System.Windows.Forms.Panel();
			this.Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.cmd_Cancel = new System.Windows.Forms.Button();
			this.cmd_Export = new System.Windows.Forms.Button();
			this.mbListView1 = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnUncheck = new System.Windows.Forms.Button();
			this.vbxCheckSort = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.pnlEmployee.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// Btn_Wnd
			// 
			this.Btn_Wnd.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Wnd.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd.FlatAppearance.BorderSize = 0;
			this.Btn_Wnd.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Wnd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Wnd.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this.Btn_Wnd.Location = new System.Drawing.Point(406, 1);
			this.Btn_Wnd.Name = "Btn_Wnd";
			this.Btn_Wnd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Wnd.Size = new System.Drawing.Size(20, 23);
			this.Btn_Wnd.TabIndex = 2;
			this.Btn_Wnd.TabStop = false;
			this.ToolTip1.SetToolTip(this.Btn_Wnd, "Display lookup window");
			this.Btn_Wnd.UseVisualStyleBackColor = false;
            this.Btn_Wnd.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this.Btn_Wnd.Enter += new System.EventHandler(this.Btn_Wnd_Enter);
            this.Btn_Wnd.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this.Btn_Wnd.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// chkNotes
			// 
			this.chkNotes.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.chkNotes.AutoSize = true;
            this.chkNotes.BackColor = System.Drawing.SystemColors.Control;
			this.chkNotes.Checked = true;
			this.chkNotes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkNotes.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkNotes.DataChanged = true;
			this.chkNotes.DataField = "";
			this.chkNotes.ForeColor = System.Drawing.SystemColors.WindowText;
			this.chkNotes.HasChangeHistory = false;
			this.chkNotes.HasSecurity = false;
			this.chkNotes.Location = new System.Drawing.Point(18, 456);
			this.chkNotes.Name = "chkNotes";
			this.chkNotes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkNotes.Size = new System.Drawing.Size(136, 19);
			this.chkNotes.TabIndex = 1;
			this.chkNotes.Tag = "";
			this.chkNotes.Text = "Include Export Notes";
			this.chkNotes.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.chkNotes.UseVisualStyleBackColor = false;
			// 
			// pnlEmployee
			// 
			this.pnlEmployee.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.pnlEmployee.BackColor = System.Drawing.SystemColors.Control;
			this.pnlEmployee.Controls.Add(this.Btn_Wnd);
			this.pnlEmployee.Controls.Add(this.Text1);
			this.pnlEmployee.Controls.Add(this.Label2);
			this.pnlEmployee.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlEmployee.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlEmployee.Location = new System.Drawing.Point(0, 487);
			this.pnlEmployee.Name = "pnlEmployee";
			this.pnlEmployee.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pnlEmployee.Size = new System.Drawing.Size(509, 47);
			this.pnlEmployee.TabIndex = 3;
			// 
			// Text1
			// 
			this.Text1.AcceptsReturn = true;
            this.Text1.BackColor = System.Drawing.SystemColors.Window;
			this.Text1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text1.DataChanged = true;
			this.Text1.DataField = "pchord.odrdby";
			this.Text1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text1.HasChangeHistory = false;
			this.Text1.HasSecurity = false;
			this.Text1.HideCaret = false;
			this.Text1.IsGridTextBox = false;
			this.Text1.KillF7Default = false;
			this.Text1.Location = new System.Drawing.Point(76, 1);
			this.Text1.MaxLength = 0;
			this.Text1.Name = "Text1";
			this.Text1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text1.SelectTextOnEnter = true;
			this.Text1.Size = new System.Drawing.Size(329, 23);
			this.Text1.SuppressMessages = false;
			this.Text1.SuppressSelectOnFocus = false;
			this.Text1.TabIndex = 1;
			this.Text1.UnderlineColor = System.Drawing.Color.Red;
            this.Text1.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this.Text1.Enter += new System.EventHandler(this.Text1_Enter);
			this.Text1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this.Text1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this.Text1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Label2
			// 
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label2.Location = new System.Drawing.Point(0, 4);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(74, 15);
			this.Label2.TabIndex = 0;
			this.Label2.Text = "Employee";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmd_Cancel
			// 
			this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Cancel.Location = new System.Drawing.Point(84, 0);
			this.cmd_Cancel.Name = "cmd_Cancel";
			this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
			this.cmd_Cancel.TabIndex = 1;
			this.cmd_Cancel.Text = "Cancel";
			this.cmd_Cancel.UseVisualStyleBackColor = true;
			this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
			// 
			// cmd_Export
			// 
			this.cmd_Export.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Export.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Export.Enabled = false;
			this.cmd_Export.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Export.Location = new System.Drawing.Point(0, 0);
			this.cmd_Export.Name = "cmd_Export";
			this.cmd_Export.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Export.Size = new System.Drawing.Size(80, 25);
			this.cmd_Export.TabIndex = 0;
			this.cmd_Export.Text = "Export";
			this.cmd_Export.UseVisualStyleBackColor = true;
			this.cmd_Export.Click += new System.EventHandler(this.cmd_Export_Click);
			// 
			// mbListView1
			// 
			this.mbListView1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.mbListView1.CheckBoxes = true;
			this.mbListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1, this.columnHeader2, this.columnHeader3});
			this.mbListView1.FullRowSelect = true;
			this.mbListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.mbListView1.HideSelection = false;
			this.mbListView1.IsDoubleBuffered = false;
			this.mbListView1.Location = new System.Drawing.Point(17, 50);
			this.mbListView1.Name = "mbListView1";
			this.mbListView1.Size = new System.Drawing.Size(475, 392);

			this.mbListView1.TabIndex = 0;
			this.mbListView1.UseCompatibleStateImageBehavior = false;
			this.mbListView1.View = System.Windows.Forms.View.Details;
            this.mbListView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.mbListView1_ColumnWidthChanged);
            this.mbListView1.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.mbListView1_ColumnWidthChanging);
            this.mbListView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.mbListView1_ItemChecked);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 116;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Width = 125;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Width = 111;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.pnlButtons.Controls.Add(this.cmd_Export);
			this.pnlButtons.Controls.Add(this.cmd_Cancel);
			this.pnlButtons.Location = new System.Drawing.Point(329, 534);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(180, 37);
			this.pnlButtons.TabIndex = 4;
			// 
			// btnUncheck
			// 
			this.btnUncheck.Location = new System.Drawing.Point(16, 19);
			this.btnUncheck.Name = "btnUncheck";
			this.btnUncheck.Size = new System.Drawing.Size(80, 25);
			this.btnUncheck.TabIndex = 5;
			this.btnUncheck.Text = "Clear All";
			this.btnUncheck.UseVisualStyleBackColor = true;
			this.btnUncheck.Click += new System.EventHandler(this.btnUncheck_Click);
			// 
			// vbxCheckSort
			// 
			this.vbxCheckSort.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.vbxCheckSort.AutoSize = true;
			this.vbxCheckSort.Tag = "";
            this.vbxCheckSort.BackColor = System.Drawing.SystemColors.Control;
            this.vbxCheckSort.Cursor = System.Windows.Forms.Cursors.Default;
			this.vbxCheckSort.DataChanged = true;
			this.vbxCheckSort.DataField = "";
			this.vbxCheckSort.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vbxCheckSort.HasChangeHistory = false;
			this.vbxCheckSort.HasSecurity = false;
			this.vbxCheckSort.Location = new System.Drawing.Point(196, 456);
			this.vbxCheckSort.Name = "vbxCheckSort";
            this.vbxCheckSort.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.vbxCheckSort.Size = new System.Drawing.Size(232, 19);
			this.vbxCheckSort.TabIndex = 2;
			this.vbxCheckSort.Text = "Do not sort by number when exporting";
			this.vbxCheckSort.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.vbxCheckSort.UseVisualStyleBackColor = false;
			// 
			// Export
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(509, 571);
			this.Controls.Add(this.vbxCheckSort);
			this.Controls.Add(this.btnUncheck);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.mbListView1);
			this.Controls.Add(this.chkNotes);
			this.Controls.Add(this.pnlEmployee);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.KeyPreview = false;
			this.Location = new System.Drawing.Point(11, 30);
			this.MinimumSize = new System.Drawing.Size(456, 308);
			this.Name = "Export";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Export";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Export_Closing);
            this.Load += new System.EventHandler(this.Export_Load);
			this.Shown += new System.EventHandler(this.Export_Shown);
            this.Resize += new System.EventHandler(this.Export_Resize);
			this.pnlEmployee.ResumeLayout(false);
			this.pnlEmployee.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

		/// <summary>
		/// Sets up ExportRFP with the job, the by-phase flag, IncSub, the notes flag, the current
		/// user, the default period, today's date and the employee number from Text1. It feeds each
		/// checked row and its amount to SavedRFP, then saves the list that ExportRFP gathered.
		/// </summary>
		private void Exp_RFP(Connection connection, bool blnByPhase, bool noSorting)
		{

			string strRFPLst = string.Empty;
			int By_Phs = 0;
			string Get_List_Data = string.Empty; // Holds individual string from list
			ZalriRix.MasterBuilder.Takeoffs.ExportRFP clsExportRFP = new ZalriRix.MasterBuilder.Takeoffs.ExportRFP();

			// Gives 1 when exporting by phase and 0 otherwise. Only the comparison with zero
			// matters.
			By_Phs = System.Math.Abs(blnByPhase ? -1 : 0);

			clsExportRFP.Construct(connection, JobNum, By_Phs != 0, IncSub, pblnIncludeNotes, GlobalConstants.CurUsr, LedgerProps.DefaultPeriod, MBDate.CurDte(), MBString.Str_Num_Val(Text1.Text).ToString());

			string amount = string.Empty;

			foreach (ListViewItem checkedItem in mbListView1.CheckedItems)
			{
				Get_List_Data = PopulateListData(checkedItem, ref amount);

				// Rows after the first one that is not saved are not tried, but the export list
				// gathered so far is still recorded.
				if (!clsExportRFP.SavedRFP(connection, Get_List_Data, amount, noSorting))
				{
					break;
				}

			}

			strRFPLst = clsExportRFP.strExportList;
			clsExportRFP = null;
			Sav_Exp_Lst(connection, ref strRFPLst, "RFP");
		}

		/// <summary>
		/// Rebuilds one row as text: the first cell, then "; " before each later cell, except the
		/// date, which is appended in parentheses. For cells "3 - Framing", "1001 - 7" and
		/// "$1,250.00" the result is "3 - Framing;  1001 - 7;  $1,250.00", and amount becomes
		/// "1,250.00", with the dollar sign dropped and the commas kept.
		/// </summary>
		private string PopulateListData(ListViewItem checkedItem, ref string amount)
		{
			StringBuilder sb = new StringBuilder(checkedItem.Text.Trim());
			for (int subItemPosition = 1; subItemPosition < checkedItem.SubItems.Count; subItemPosition++)
			{
				if (mbListView1.Columns[subItemPosition].Name == "exportDate")
				{
					sb.Append("  (" + checkedItem.SubItems[subItemPosition].Text.Trim() + ")");
				}
				else
				{
					sb.Append(";  " + checkedItem.SubItems[subItemPosition].Text.Trim());
					if (mbListView1.Columns[subItemPosition].Name == "amount")
					{
						amount = checkedItem.SubItems[subItemPosition].Text.Trim();
						if (amount.StartsWith("$"))
							amount = amount.Substring(1);
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Opens the lookup window for Text1.
		/// </summary>
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int SetEntFlg = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1, ref SetEntFlg);
		}

		/// <summary>
		/// Marks that focus left Text1 for the lookup button, so its leave handling is skipped.
		/// </summary>
		private void Btn_Wnd_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}
        private void Btn_Wnd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }
        /// <summary>
        /// Restores normal leave handling once the mouse is no longer over the lookup button.
        /// </summary>
        private void Btn_Wnd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }
		private void cmd_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}

		/// <summary>
		/// Validates the employee entry, asks for confirmation, reads the notes checkbox and then
		/// runs the exporter for TypTtl, all on one connection.
		/// </summary>
		private void cmd_Export_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// An employee number of zero or below is accepted as no employee, and a positive
				// number must exist in the employ table.
				if (!IsValidEmployee(connection, MBString.Str_Num_Val(Text1.Text
					)))
				{
					return;
				}
				if (MBMessageBox.mbMsgBox("Reminder: You have selected to export only the selected items.\n\nDo you want to continue?", MBMessageBox.MsgBoxStyle.YesNo) == MBMessageBox.eRtnMsg.MB_No)
				{
					return;
				}
				this.UseWaitCursor = true;

				pblnIncludeNotes = chkNotes.CheckState == CheckState.Checked;

				Application.DoEvents(); //allow form to update
				// The purchase-order modes passed are 0 for job, 1 for phase, 2 for change and 3
				// for task. The subcontract flag -1 is only compared with zero.
				switch (TypTtl)
				{
					case "Subcontracts" : 
						Exp_Sub_Con(connection, 0); 
						break;
					case "Subcontracts by Job/Phase" : 
						Exp_Sub_Con(connection, -1); 
						break;
					case "Purchase Orders" : 
						Exp_Pch_Ord(connection, 0); 
						break;
					case "Purchase Orders by Job/Phase" : 
						Exp_Pch_Ord(connection, 1); 
						break;
					case "Purchase Orders by Change" : 
						Exp_Pch_Ord(connection, 2); 
						break;
					case "Purchase Orders by Task":
						Exp_Pch_Ord(connection, 3);
						break;
					case "Change Orders" : 
						Exp_Chg_Ord(connection, false); 
						break;
					case "Change Orders by Phase" : 
						Exp_Chg_Ord(connection, true); 
						break;
					case "RFP" : 
						Exp_RFP(connection, false, vbxCheckSort.Checked); 
						break;
					case "RFP by Job/Phase" : 
						Exp_RFP(connection, true, vbxCheckSort.Checked); 
						break;
				}

				this.UseWaitCursor = false;

                // Setting Finished before Close keeps Export_Closing from showing its cancel
                // prompt.
                Finished = -1; // Closing without cancelling
				Close();
			}
		}

		/// <summary>
		/// Returns false after showing a message and focusing Text1 when a positive number has no
		/// description in the employ table. In every other case it returns true.
		/// </summary>
		private bool IsValidEmployee(Connection connection, decimal employeeNumber)
		{
			if (employeeNumber > 0)
			{
				if (DBFunctions.Dbs_Red_Dsc(connection, "employ", employeeNumber.ToString()) == "")
				{
					MBMessageBox.mbMsgBox(employeeNumber.ToString() + " is not a valid employee number.\r\nEnter a valid number or clear the entry and try again.");
					Text1.Focus();
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// Stacks the layout from the bottom up. With dpiFactor 1, the button panel at 534 and the
		/// employee panel height of 47, the panel goes to 487 and the 19-pixel checkboxes go to 487
		/// - 19 - 12 = 456. The list, starting at top 50 and left 17, becomes 456 - 50 - 17 = 389
		/// tall.
		/// </summary>
		private void Export_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            MyOnLoad();

            vbxCheckSort.Visible = TypTtl.StartsWith("RFP");
			pnlEmployee.Visible = TypTtl.StartsWith("RFP") || TypTtl.StartsWith("Purchase Orders");

			if (pnlEmployee.Visible)
			{
				pnlEmployee.Top = pnlButtons.Top - pnlEmployee.Height;
			}
			else
			{
				// When the employee panel is hidden it shares the button row, so the checkboxes
				// sit just above the buttons instead.
				pnlEmployee.Top = pnlButtons.Top;
				foreach (Control ctrl in pnlEmployee.Controls)
				{
					ctrl.Visible = false;
				}
			}

			chkNotes.Top = pnlEmployee.Top - chkNotes.Height - (int)(12 * GlobalConstants.dpiFactor);
            vbxCheckSort.Top = chkNotes.Top;
			mbListView1.Height = (chkNotes.Top - mbListView1.Top - mbListView1.Left);
            mbListView1.Width = (this.ClientRectangle.Width - (mbListView1.Left * 2));
		}

        /// <summary>
        /// Lets a caller run the one-time setup before the form is shown. The later Load call then
        /// returns early.
        /// </summary>
        public void BackgroundLoad()
		{
            MyOnLoad();
        }
        /// <summary>
        /// Must run before the list is built, because it moves the global dialog values into IncSub
        /// and RecLst and clears them.
        /// </summary>
        private void MyOnLoad()
        {
            if (OnLoadRan)
            {
                return;
            }

            OnLoadRan = true;

            Finished = 0;
            this.pnlEmployee.BackColor = this.BackColor;
            formBasicCaption = this.Text + " " + TypTtl;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);
            FormManager.Frm_Set_MinimumFormSize(this);

            // The caption set here is replaced in Shown and Resize by a title derived from
            // formBasicCaption.
            Export.DefInstance.Text = "Export " + TypTtl;
            IncSub = GlobalConstants.DlgRtn;
            RecLst = GlobalConstants.DlgTxt;
            GlobalConstants.DlgRtn = "";
            GlobalConstants.DlgTxt = "";
        }

		/// <summary>
		/// For each kind it loads the history under the other filters and asks the user to confirm
		/// if there is any. It then loads the history under its own filter and builds the rows.
		/// When the user answers No, the switch breaks before any rows are built, and the form
		/// closes with DlgRtn set to "cancel" and with Finished at -1, so the closing prompt is
		/// skipped.
		/// </summary>
		private void Add_To_Lst()
		{
			mbListView1.Columns.Clear();
			switch (TypTtl)
			{
				case "Subcontracts": 
					BuildOtherExportsList("SUB", "PHASE", false);
					if (otherExports.Count != 0 && !UserVarifiesContinue("phase"))
						break;
					BuildPastExportsList("SUB", "JOB");
					PopulateSubContracts("JOB");
					break;
				case "Subcontracts by Job/Phase": 
					BuildOtherExportsList("SUB", "JOB", false);
					if (otherExports.Count != 0 && !UserVarifiesContinue("job"))
						break;
					BuildPastExportsList("SUB", "PHASE");
					PopulateSubContracts("PHASE");
					break;
				case "Purchase Orders": 
					BuildOtherExportsList("PO", "PHASE", false);
					BuildOtherExportsList("PO", "CO", true);
					BuildOtherExportsList("PO", "TASK", true);
					if (otherExports.Count != 0 && !UserVarifiesContinue("phase, change order or task"))
						break;
					BuildPastExportsList("PO", "JOB");
					PopulatePOs("JOB");
					break;
				case "Purchase Orders by Job/Phase": 
					BuildOtherExportsList("PO", "JOB", false);
					BuildOtherExportsList("PO", "CO", true);
					BuildOtherExportsList("PO", "TASK", true);
					if (otherExports.Count != 0 && !UserVarifiesContinue("job, change order or task"))
						break;
					BuildPastExportsList("PO", "PHASE");
					PopulatePOs("PHASE");
					break;
				// The change view uses the history filter "CO" but asks the populate step for
				// "CHANGE" columns.
				case "Purchase Orders by Change":
					BuildOtherExportsList("PO", "PHASE", false);
					BuildOtherExportsList("PO", "JOB", true);
					BuildOtherExportsList("PO", "TASK", true);
					if (otherExports.Count != 0 && !UserVarifiesContinue("phase, job or task"))
						break;
					BuildPastExportsList("PO", "CO");
					PopulatePOs("CHANGE");
					break;
				case "Purchase Orders by Task":
					BuildOtherExportsList("PO", "PHASE", false);
					BuildOtherExportsList("PO", "JOB", true);
					BuildOtherExportsList("PO", "CO", true);
					if (otherExports.Count != 0 && !UserVarifiesContinue("phase, change order or job"))
						break;
					BuildPastExportsList("PO", "TASK");
					PopulatePOs("TASK");
					break;
				case "Change Orders": 
					BuildOtherExportsList("CO", "PHASE", false);
					if (otherExports.Count != 0 && !UserVarifiesContinue("bid items", "phase"))
						break;
					BuildPastExportsList("CO", "JOB");
					PopulateCOs("JOB");
					break;
				case "Change Orders by Phase":
                    BuildOtherExportsList("CO", "JOB", false);
					if (otherExports.Count != 0 && !UserVarifiesContinue("bid items", "job"))
						break;
					BuildPastExportsList("CO", "PHASE");
					PopulateCOs("PHASE");
					break;
				case "RFP":
					BuildOtherExportsList("RFP", "PHASE", false);
					if (otherExports.Count != 0 && !UserVarifiesContinue("phase"))
						break;
					BuildPastExportsList("RFP", "JOB");
					PopulateRFPs("JOB");
					break;
				case "RFP by Job/Phase":
					BuildOtherExportsList("RFP", "JOB", false);
					if (otherExports.Count != 0 && !UserVarifiesContinue("job"))
						break;
					BuildPastExportsList("RFP", "PHASE");
					PopulateRFPs("PHASE");
					break;
			}

			if (isUserCancel)
			{
				Finished = -1; // Closing without cancelling
				GlobalConstants.DlgRtn = "cancel";
				Close();
			}
		}

		/// <summary>
		/// Starts a fresh otherExports list unless append is set, so the first call in each case
		/// clears any earlier results.
		/// </summary>
		private void BuildOtherExportsList(string type, string filter, bool append)
		{
			if (!append)
				otherExports = new List<ExportHistory>();
			PopulateExportList(ref otherExports, type, filter);
		}

		/// <summary>
		/// Also records the type and filter that Sav_Exp_Lst will store with the new export.
		/// </summary>
		private void BuildPastExportsList(string type, string filter)
		{
			exportType = type;
			exportFilter = filter;
			pastExports = new List<ExportHistory>();
			PopulateExportList(ref pastExports, type, filter);
		}

		/// <summary>
		/// Reads every export row for this job, type and filter, oldest first, into the list passed
		/// in. The fields recnum, expdte and vndlst are taken from positions 1 to 3 of the
		/// converted array.
		/// </summary>
		private void PopulateExportList(ref List<ExportHistory> otherExports, string type, string filter)
		{
			string fields = "recnum,expdte,vndlst";
			string sql = "select " + fields + " from export where jobnum = " + MBString.Str_Num_Val(JobNum).ToString() + " and exptyp = '" + type + " ' and filter = '" + filter + " ' order by expdte";
			string[] arrFields = new string[4];
			RowData prevExports = DatabaseConnection.singleton.Database.ReadData(sql);
			List<string> lstdata = prevExports.GetFieldData();

			foreach (var strData in lstdata)
			{
				arrFields = MBString.ConvertToStringArray(strData);
				otherExports.Add(new ExportHistory(arrFields[1], arrFields[2], arrFields[3]));
			}
		}

		private bool UserVarifiesContinue(string filter)
		{
			return UserVarifiesContinue("", filter);
		}

		/// <summary>
		/// Allow the user to decide if they want to continue the export, even if the vendors match up.
		/// </summary>
		/// <param name="expType">Empty for vendors, otherwise the previous exports are listed as bid items</param>
		/// <param name="filter">Name of other filter</param>
		/// <returns>Returns if they want to continue exporting or not.</returns>
		private bool UserVarifiesContinue(string expType, string filter)
		{
			// Gathers unique keys from every row in otherExports, sorts them numerically and asks
			// Yes or No. Yes clears isUserCancel and returns true, and No sets it and returns
			// false.
			string vendorsList = string.Empty;
			string mainList = string.Empty;

			foreach (var exp in otherExports)
			{
				vendorsList = GetVendors(exp.Vendors, vendorsList);
			}

			vendorsList = MBString.SortNumberString(vendorsList, ",");  //sort comma delimited list to avoid 1,10,11,2,etc

			if (expType == "")
				mainList = "The following is a list of vendors that were previously exported ";
			else
				mainList = "The following is a list of bid items that were previously exported ";

			// The "job" filter gets its own wording, and other filters read "by <filter>".
			if (filter == "job")
				mainList += "for this job without any phase designated: ";
			else
				mainList += "by " + filter + " for this job: ";

			mainList += "\r\r" + vendorsList + "\n\nDo you want to continue?";

			if (MBMessageBox.mbMsgBox(mainList, MBMessageBox.MsgBoxStyle.YesNo) == MBMessageBox.eRtnMsg.MB_Yes)
			{
				isUserCancel = false;
				return true;
			}

			isUserCancel = true;
			return false;  //If no, then stop processing
		}


		/// <summary>
		/// Adds each key found in a comma-delimited history list to vendors, once, each followed by
		/// a comma. When the list contains "/", only the part before the slash is kept, so
		/// "1001/3,1002/0" added to "" gives "1001,1002,". Empty entries are never added, because
		/// every string contains "".
		/// </summary>
		private string GetVendors(string prevExport, string vendors)
		{
			string vendor = string.Empty;

			if (prevExport.Contains("/"))
			{
				while (prevExport.Length > 0)
				{
					string vendorPhase = MBString.Str_Nxt_Stx(ref prevExport, ",");
					if (vendorPhase.Length > 0)
					{
						vendor = vendorPhase.Substring(0, vendorPhase.IndexOf("/"));
						if (!vendors.Contains(vendor))
							vendors += vendor + ",";
					}
				}
			}
			else
			{
				//Just a vendor...no phases
				while (prevExport.Length > 0)
				{
					vendor = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref prevExport, ",");
					if (!vendors.Contains(vendor))
						vendors += vendor + ",";
				}
			}

			return vendors;
		}

		/// <summary>
		/// Job subcontracts list by vendor only. Phase subcontracts read a phase key for each
		/// record from DlgTtl.
		/// </summary>
		private void PopulateSubContracts(string filter)
		{
			CreateColumnHeaders(filter, false);
			if (filter == "PHASE")
				Build_List("Sub", true, true);
			else
				Build_List("Sub", false);
		}

		/// <summary>
		/// Change-order rows come from Build_CO instead of Build_List.
		/// </summary>
		private void PopulateCOs(string filter)
		{
			CreateColumnHeaders(filter, true);
			if (filter == "PHASE")
				Build_CO(true);
			else
				Build_CO(false);
		}

		/// <summary>
		/// Phase, change and task views all read a key for each record from DlgTtl. The job view
		/// reads none.
		/// </summary>
		private void PopulatePOs(string filter)
		{
			CreateColumnHeaders(filter, false);
			if (filter == "PHASE")
				Build_List("PO", true, true);
			else if (filter == "CHANGE" || filter == "TASK")
				Build_List("PO", true);
			else
				Build_List("PO", false);
		}

		private void PopulateRFPs(string filter)
		{
			CreateColumnHeaders(filter, false);

			if (filter == "PHASE")
				Build_List("RFP", true, true);
			else
				Build_List("RFP", false);
		}

		/// <summary>
		/// The first column's name later decides where Build_List looks up descriptions. Change
		/// orders get Bid Item (and Phase) but no Vendor column, and always hide Amount. Other
		/// kinds get an optional key column and then Vendor. With dpiFactor 1, a purchase order by
		/// phase gets the widths 200, 250, 100 and 100.
		/// </summary>
		private void CreateColumnHeaders(string filter, bool isCO)
		{
			bool isCost = pblnHideCosts;

			if (isCO)
			{
				isCost = true;
				mbListView1.Columns.Add("bidItem", "Bid Item", (int)(200 * GlobalConstants.dpiFactor));
				if (filter == "PHASE")
				{
					mbListView1.Columns.Add("phase", "Phase", (int)(200 * GlobalConstants.dpiFactor));
				}
			}
			else
			{
				if (filter == "PHASE")
					mbListView1.Columns.Add("phase", "Phase", (int)(200 * GlobalConstants.dpiFactor));
				else if (filter == "CHANGE")
					mbListView1.Columns.Add("change", "Change", (int)(200 * GlobalConstants.dpiFactor));
				else if (filter == "CO")
					mbListView1.Columns.Add("bidItem", "Bid Item", (int)(200 * GlobalConstants.dpiFactor));
				else if (filter == "TASK")
					mbListView1.Columns.Add("task", "Task", (int)(200 * GlobalConstants.dpiFactor));

				mbListView1.Columns.Add("vendor", "Vendor", (int)(250 * GlobalConstants.dpiFactor));
			}

			mbListView1.Columns.Add("amount", "Amount", (int)(100 * GlobalConstants.dpiFactor), HorizontalAlignment.Right, null);
			// A hidden Amount column keeps its place at width zero, so the column indexes used by
			// PopulateListData still line up.
			if (isCost)
				mbListView1.Columns[mbListView1.Columns.Count - 1].Width = 0;

			mbListView1.Columns.Add("exportDate", "Last Exported", (int)(100 * GlobalConstants.dpiFactor));
		}

		private void Build_List(string DocTyp, bool IncNum)
		{
			Build_List(DocTyp, IncNum, false);
		}

		/// <summary>
		/// Walks RecLst, and for each positive record number reads the vendor name, description and
		/// type from actpay. The amount, and the key when IncNum is set, come from
		/// GlobalConstants.DlgTtl in the same order, so DlgTtl must hold one amount per RecLst
		/// entry, plus one key per entry when IncNum is set.
		/// </summary>
		private void Build_List(string DocTyp, bool IncNum, bool blnByPhase)
		{

			string ReqFld = string.Empty;
			string RecNum = string.Empty;
			string Phs_Num = string.Empty;
			string Fld_Lst = string.Empty;
			string Vnd_Num = string.Empty;
			string Num_Dsc = string.Empty;
			string Ord_Dsc = string.Empty;
			string Ord_Typ = string.Empty;
			string Amnt = string.Empty;

			string SchDta = string.Empty;
			string AddItm = string.Empty;

			StringBuilder FldLst = new System.Text.StringBuilder();
			FldLst.Append(string.Empty);
			switch (DocTyp)
			{
				case "Sub": 
					ReqFld = "vndnme,condsc,contyp"; 
					break;
				case "PO": 
					ReqFld = "vndnme,orddsc,ordtyp"; 
					break;
				case "CO": 
					ReqFld = "vndnme,orddsc,ordtyp"; 
					break;
				case "RFP":
					ReqFld = "vndnme,condsc,contyp";
					break;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				while (RecLst.Length > 0)
				{
					string Get_Dsc = string.Empty;
					RecNum = MBString.Str_Nxt_Str(1, ref RecLst, "\t");
					if (MBString.Str_Num_Val(RecNum) > 0)
					{
						AddItm = MiddleMan.GetField(connection, "actpay", ReqFld, RecNum, "recnum");

						Vnd_Num = MBString.Str_Nxt_Str(1, ref AddItm, "\t");
						Num_Dsc = MBString.Str_Nxt_Str(1, ref AddItm, "\t");
						Ord_Typ = MBString.Str_Nxt_Str(1, ref AddItm, "\t");
						Amnt = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgTtl, "\t"); //using dlgttl temporarily to get item amount
						if (IncNum == false)
						{
							Phs_Num = "";
							SchDta = RecNum;
							Ord_Dsc = "";
						}
						else
						{
							Phs_Num = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgTtl, "\t"); //separate iphs/schtsk returned along with DlgTtl variable below

							Dictionary<string, string> filterMatch = new Dictionary<string, string>();

							filterMatch.Add("recnum", JobNum);

							// A key of 0 is shown as "None". Phase keys are looked up in jobphs,
							// bid-item and change keys in biditm, both matched on this job, and
							// task keys in schtsk by record number.
							switch (mbListView1.Columns[0].Name)
							{
								case "phase": 
									filterMatch.Add("phsnum", Phs_Num);
									if (MBString.Str_Num_Val(Phs_Num) == 0)
									{
										Get_Dsc = "None"; // for nothing 0 
										break;
									}
									Get_Dsc = MiddleMan.GetField(connection, "jobphs", "phsnme", filterMatch); break;
								case "bidItem": 
								case "change":
									filterMatch.Add("itmnum", Phs_Num);
									if (MBString.Str_Num_Val(Phs_Num) == 0)
									{
										Get_Dsc = "None"; // for nothing 0 
										break;
									}
									Get_Dsc = MiddleMan.GetField(connection, "biditm", "itmnme", filterMatch); break;
								case "task":
									Get_Dsc = MiddleMan.GetField(connection, "schtsk", "tsknme", Phs_Num, "recnum"); break;
								default: 
									break;
							}

							// Puts the key in the ",record/key," form that history lists store, so
							// it can be matched. Without a key the bare record number is used.
							SchDta = "," + RecNum + "/" + Phs_Num + ",";
							Ord_Dsc = ";  ";
						}

						// Builds ";"-separated text that AddRow splits into columns. For example,
						// key 3, "Framing", record 1001, vendor "V" and amount 1250 give "3 -
						// Framing;  1001 - V;  $1,250.00". The format turns zero into "$.00". With
						// costs hidden, the text ends in ";", so the last part is empty.
						if (pblnHideCosts)
						{
							if (Get_Dsc.Length > 0)
								Phs_Num = Phs_Num + " - " + Get_Dsc + Ord_Dsc + RecNum + " - " + Vnd_Num + ";";
							else
								Phs_Num = RecNum + " - " + Vnd_Num + ";";

						}
						else
						{
							if (Get_Dsc.Length > 0)
								Phs_Num = Phs_Num + " - " + Get_Dsc + Ord_Dsc + RecNum + " - " + Vnd_Num + ";  $" + MBString.Str_Num_Val(Amnt).ToString("###,###,###,###.00");
							else
								Phs_Num = RecNum + " - " + Vnd_Num + ";  $" + MBString.Str_Num_Val(Amnt).ToString("###,###,###,###.00");
						}

						// A row with no earlier export gets an empty date, and SortAndDisplay
						// leaves such rows checked.
						if (pastExports.Count > 0 || otherExports.Count > 0)
						{
							ExportHistory previousExport = FindPreviousExport(SchDta);

							if (previousExport != null)
								AddRow(Phs_Num, previousExport.Date);
							else
								AddRow(Phs_Num, "");
						}
						else
						{
							AddRow(Phs_Num, "");
						}
					}
					else
					{
						//slip past the item number
						string dummyField = (MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgTtl, "\t"));
						//split past the iphs/stsk if included.
						if (IncNum)
							dummyField = (MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgTtl, "\t"));
					}
				} //end While
			}//end using connection
			// Called once after the loop, so every row is sorted together before the list view is
			// filled.
			SortAndDisplay(currentExports);
			
		}

		/// <summary>
		/// Sorts with ExportItemComparer and then adds the rows. Rows that were never exported
		/// start checked, and rows with a date start unchecked and show that date.
		/// </summary>
		private void SortAndDisplay(List<ExportItem> currentExports)
		{
			//Sort
			currentExports.Sort(new ExportItemComparer());

			foreach (ExportItem current in currentExports)
			{
				ListViewItem item;
				if (!string.IsNullOrEmpty(current.phaseName))
				{
					item = new ListViewItem(current.phaseName);
					item.SubItems.Add(current.vendorName);
				}
				else
				{
					item = new ListViewItem(current.vendorName);
				}

				item.SubItems.Add(current.Amount);
				if (string.IsNullOrEmpty(current.Date))
					item.Checked = true;
				else
					item.SubItems.Add(current.Date);

				mbListView1.Items.Add(item);
			}
		}

		/// <summary>
		/// Looks in the history for the current filter first and falls back to the other filters
		/// only when nothing matches there.
		/// </summary>
		private ExportHistory FindPreviousExport(string SchDta)
		{
			//SEARCH THROUGH A LIST OF PREVIOUS EXPORTS
			//First, search through individual exports
			ExportHistory match = SearchPreviousExports(SchDta, pastExports);
			if (match == null)
			{
				//Oops. didn't find it. search through cumulative exports
				match = SearchPreviousExports(SchDta, otherExports);
			}

			return match;
		}

		/// <summary>
		/// Scans from the end of the list, and since history is read oldest first, the most recent
		/// match wins. It returns a new copy of the match, or null.
		/// </summary>
		private ExportHistory SearchPreviousExports(string SchDta, List<ExportHistory> prevExports)
		{
			//This method will look to see if SchDta is in the list.
			//Usually, SchDta is in the form of "RecNum/Phase" for most cases, eg ", 1001/1,", because the past export was for a specific bid item.
			//a "," before and after marks the end of a previous export
			//We need to look at each export's vendor list, and see if our current SchDta is in there.
			//Sounds easy, but a vendor name is delimited by a "," in the export list

			if (string.IsNullOrEmpty(SchDta))
				return null;

			ExportHistory match = null;
			string prevExport = string.Empty;

			// Reduces any run of leading or trailing commas to one and then makes sure there is
			// one at each end. Both ",,1001/3" and "1001/3" become ",1001/3,".
			while (SchDta.StartsWith(",,"))
				SchDta = SchDta.Substring(1);
			while (SchDta.EndsWith(",,"))
				SchDta = SchDta.Substring(0, SchDta.Length - 1);

			if (!SchDta.StartsWith(","))
				SchDta = "," + SchDta;
			if (!SchDta.EndsWith(","))
				SchDta += ",";

			for (int i = prevExports.Count - 1; i >= 0; i--)
			{
				// Wrapping the stored list in commas lets the first and last entries match too.
				// ",1001/3," is found in ",1000/2,1001/3," but not in ",11001/3,".
				prevExport = "," + prevExports[i].Vendors + ",";
				if (prevExport.Contains(SchDta))
				{
					match = new ExportHistory(prevExports[i].Record, prevExports[i].Date, prevExports[i].Vendors);
					break;
				}
			}

			return match;
		}

		/// <summary>
		/// Splits the row text on ";" and then puts back any ";" that Build_CO hid as CHR164. One,
		/// two or three parts select the matching ExportItem constructor, and parts after the third
		/// are dropped.
		/// </summary>
		private void AddRow(string AddItm, string date)
		{
			string[] arr = AddItm.Split(';');

			//replace chr164
			for (int i = 0; i < arr.Length; i++)
				arr[i] = arr[i].Replace(MBString.CHR164, ";");

			if (arr.Length == 1)
			{
				currentExports.Add(new ExportItem((arr[0]), date));
			}
			else if (arr.Length == 2)
			{
				currentExports.Add(new ExportItem((arr[0]), (arr[1]), date));
			}
			else
			{
				currentExports.Add(new ExportItem((arr[0]), (arr[1]), (arr[2]), date));
			}
		}


		/// <summary>
		/// Builds change-order rows straight from RecLst text. A ";" inside an entry is hidden as
		/// CHR164 so that AddRow does not split on it. By phase, CHR165 becomes the ";" column
		/// separator and the key comes from strCObyPhaseList. Otherwise the text before the first "
		/// -" is the key, and the row text is rebuilt as key, " - " and the rest.
		/// </summary>
		private void Build_CO(bool isByPhase)
		{

			string cElem = string.Empty;

			while (RecLst.Length > 0)
			{
				cElem = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref RecLst, "\t");
				cElem = cElem.Replace(";", MBString.CHR164); // replacing with another char to get the correct format

				string vendor = string.Empty; //holds out chosen sort item so we don't sort by number
				string phase = string.Empty; //holds our chosen sort item so we don't sort by number

				if (isByPhase)
				{
					vendor = cElem.Replace(MBString.CHR165, ";");

					phase = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strCObyPhaseList, "\t");
				}
				else
				{
					phase = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref cElem, " -");
					vendor = phase + " - " + cElem;
				}

				// The key is matched as a bare number wrapped in commas against the stored history
				// lists.
				ExportHistory previousExport = FindPreviousExport(phase);
				if (isByPhase)
					vendor += ";0"; //0 for every vendor...will get translated to ;; for cleaner displaying

				if (previousExport != null)
					AddRow(vendor, previousExport.Date);
				else
					AddRow(vendor, "");
			}

			SortAndDisplay(currentExports);
		}

		/// <summary>
		/// Unless Finished is -1, the user must confirm losing the export. No cancels the close,
		/// and Yes sets DlgRtn to "cancel". The record list and DlgTtl are cleared on every close.
		/// </summary>
		private void Export_Closing(System.Object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
		{
			if (~Finished != 0) //Still have some exporting to do
			{
				if (MBMessageBox.mbMsgBox("If you cancel now, no items will be exported.\n\nDo you want to cancel?", MBMessageBox.MsgBoxStyle.YesNo) == MBMessageBox.eRtnMsg.MB_No)
				{
					eventArgs.Cancel = true;
					return;
				}

                // Add break if user closes instead of cancelling
				GlobalConstants.DlgRtn = "cancel";
			}

			RecLst = "";
			GlobalConstants.DlgTtl = "";
		}

		/// <summary>
		/// Takes the same path as the Cancel button.
		/// </summary>
		private void Mnu_Exit_Click()
		{
            cmd_Cancel_Click(cmd_Cancel, new EventArgs());
		}

		/// <summary>
		/// For each checked row, reads the vendor (and phase), adds a subcontract header, and
		/// copies the matching takeoff lines into sbcnln in one transaction. It then sets the tax
		/// totals on the header and commits. An SQL error shows a message and stops the remaining
		/// rows, and the list that is saved covers only the rows committed before it.
		/// </summary>
		private void Exp_Sub_Con(Connection connection, int By_Phs)
		{

			string ExpLst = string.Empty;
			string PltPhs = string.Empty;
			string VndCde = string.Empty;
			string NumCmt = string.Empty;
			string CstItm = string.Empty;
			int Ent_Seq = 0;
			string SubNum = string.Empty;
			string Ord_Dsc = string.Empty;
			string strList = string.Empty;

            decimal canadaTaxRate = 0.0m;
            decimal canadaPstRate = 0.0m;
            decimal canadaEFTAmt = 0.0m;
            bool isCanadaTaxSubject = false; 

			string Get_List_Data = string.Empty; // Holds individual string from list

			foreach (ListViewItem checkedItem in mbListView1.CheckedItems)
			{
				decimal gstAmount = 0.0m;
				decimal pstAmount = 0.0m;
				decimal hstAmount = 0.0m;

				Get_List_Data = PopulateListData(checkedItem, ref strList);

				if (By_Phs != 0)
				{
					// In a by-phase row the text before the first ";" is the phase column, reduced
					// to its numeric value.
					PltPhs = (MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Get_List_Data, ";")).ToString());
				}

				// After the phase part has been removed, the text before " - " is the vendor
				// record number.
				VndCde = MBString.Str_Nxt_Str(1, ref Get_List_Data, " - "); //holds vendor number selected in export

				List<RecordDataInfo> fieldValPair = new List<RecordDataInfo>();

				fieldValPair.Add(new RecordDataInfo("ctcnum", MiddleMan.GetNextField(connection, "subcon.ctcnum")));
				fieldValPair.Add(new RecordDataInfo("vndnum", VndCde));
				fieldValPair.Add(new RecordDataInfo("jobnum", JobNum));
				fieldValPair.Add(new RecordDataInfo("phsnum", PltPhs));

				// An empty description from actpay falls back to "Subcontract". Whatever remains
				// after the description is taken as the contract type.
				NumCmt = MiddleMan.GetField(connection, "actpay", "condsc,contyp", VndCde, "recnum");
				Ord_Dsc = MBString.Str_Nxt_Str(1, ref NumCmt, "\t");
				if (Ord_Dsc.Length == 0)
					fieldValPair.Add(new RecordDataInfo("dscrpt", "Subcontract"));
				else
					fieldValPair.Add(new RecordDataInfo("dscrpt", Ord_Dsc));

				fieldValPair.Add(new RecordDataInfo("status", "1")); //0-new,1-buyout,2-openPO,3-closedPO
				fieldValPair.Add(new RecordDataInfo("contyp", NumCmt));

				fieldValPair.Add(new RecordDataInfo("condte", MBDate.CurDte()));
				fieldValPair.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
				fieldValPair.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
				fieldValPair.Add(new RecordDataInfo("cntttl", strList));
				fieldValPair.Add(new RecordDataInfo("invttl", strList));
				fieldValPair.Add(new RecordDataInfo("balttl", strList));

				// Each row gets its own connection and transaction, so rows committed earlier stay
				// in place when a later row fails.
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (Transaction transaction = conn.BeginTransaction())
						{
							string idRef = string.Empty;
							SubNum = MiddleMan.AddNewParentRecord(transaction, "subcon", fieldValPair, out idRef).ToString(); //SubNum variable holds new key value from subcontract table

							CstItm = "prtdsc,cstcde,csttyp,extttl,usrdf1,expnte";

							// For Canada the query also returns pstsbj and slstax, and the
							// vendor's rates are read inside this transaction.
							if (IsCanada)
							{
								CstItm += ",pstsbj,slstax";
								CanadaSalesTax.GetVendorCanadaSalesTaxRates(transaction, MBString.Str_Num_Val(VndCde), out canadaTaxRate, out canadaPstRate, out canadaEFTAmt, out isCanadaTaxSubject);
							}

							// Only takeoff lines for this job and vendor are read, with asmnum 0
							// and csttyp 4, and with the phase too when exporting by phase. The
							// converted array then holds prtdsc in position 1 through expnte in
							// position 6, and for Canada pstsbj in 7 and slstax in 8.
							string strSQL = "Select " + CstItm + " From TkfLin Where RecNum = " + MBString.Str_Num_Val(JobNum).ToString() + " And asmnum = 0 And prmvnd = " + MBString.Str_Num_Val(VndCde) + " And csttyp = 4"; //sets selection played from list

							if (By_Phs != 0)
							{
								strSQL = strSQL + " and phsnum = " + MBString.Str_Num_Val(PltPhs); //used as lookup number of the key field into subcon from actpay
							}

							RowData subConLines = MiddleMan.ReadData(transaction, strSQL);
							List<string> lstdata = subConLines.GetFieldData();

							Ent_Seq = 0;

							string getLine, strEFTAmt; 
							string[] dob = new string[9];
							List<string> skippedCosts = new List<string>();

							foreach (var strData in lstdata)
							{
								dob = MBString.ConvertToStringArray(strData);

								string divNum = MiddleMan.GetField(connection, "cstcde", "divnum", dob[2], "recnum");

								// Collects the distinct division numbers of the lines. The header
								// gets a division only if there is exactly one.
								if (!(skippedCosts.Contains(divNum)))
								{
									skippedCosts.Add(divNum);
								}

								Ent_Seq += 1; //increments after every loop thru field&table, adds a new item to the corresponding subcon
								List<RecordDataInfo> fieldValPair2 = new List<RecordDataInfo>();

								fieldValPair2.Add(new RecordDataInfo("_idref", idRef));
								fieldValPair2.Add(new RecordDataInfo("recnum", SubNum));
								fieldValPair2.Add(new RecordDataInfo("linnum", Ent_Seq.ToString()));

								fieldValPair2.Add(new RecordDataInfo("dscrpt", dob[1]));
								fieldValPair2.Add(new RecordDataInfo("cstcde", dob[2]));
								fieldValPair2.Add(new RecordDataInfo("csttyp", dob[3]));
								fieldValPair2.Add(new RecordDataInfo("amount", dob[4]));
								fieldValPair2.Add(new RecordDataInfo("cntrct", dob[4]));

								if(IsCanada){
									decimal amt = MBString.Str_Num_Val(dob[4]);
									if(canadaTaxRate > 0){
										fieldValPair2.Add(new RecordDataInfo("gstsbj", "Y"));
										// The rate is a percentage: an amount of 1000 at 5 adds
										// 50. HST uses canadaEFTAmt the same way, while PST adds
										// the slstax column as it stands.
										gstAmount += amt * canadaTaxRate / 100 ; // Add GST Amount to Subcontract
									}
									fieldValPair2.Add(new RecordDataInfo("pstsbj", dob[7]));  // dob[7] = PstSBJ Boolean value returned from Query "Select"
									pstAmount += MBString.Str_Num_Val(dob[8]);  // dob[8] = Taxable Amount returned from Query "Select"
									if (canadaEFTAmt > 0){
										fieldValPair2.Add(new RecordDataInfo("hstsbj", "Y"));
										hstAmount += amt * canadaEFTAmt / 100;  // Add HST Amount to Subcontract
									}

								}
								fieldValPair2.Add(new RecordDataInfo("remain", dob[4]));
								fieldValPair2.Add(new RecordDataInfo("usrdf1", dob[5]));

								if (pblnIncludeNotes == true)
								{
									fieldValPair2.Add(new RecordDataInfo("ntetxt", dob[6]));
								}

								//Insert new record into SBCNLN
								string linRef = Guid.NewGuid().ToString(); 
								// Gives each line a 32-character upper-case hex reference.
								linRef = linRef.Replace("-", "").ToUpper();
								fieldValPair2.Add(new RecordDataInfo("linref", linRef));

								MiddleMan.AddNewChildRecord(transaction, "sbcnln", fieldValPair2);

							}

							// Tab-delimited field names and values for a single header update.
							// With no lines, all three totals are 0 and no division is written.
							strEFTAmt = String.Format("{0}\t{1}\t{2}\t", gstAmount, pstAmount, hstAmount);
							getLine = "gstamt\tpstamt\thstamt\t";
							if (skippedCosts.Count == 1)
							{
								strEFTAmt = strEFTAmt + skippedCosts[0] + "\t";
								getLine = getLine + "divnum\t";
							}

							MiddleMan.IsUpdatedField(transaction, "subcon", getLine, strEFTAmt, SubNum, "recnum", false);
							transaction.Commit();

							// Builds "vendor," or "vendor,phase," entries, which FormatExportList
							// later pairs as "vendor/phase".
							ExpLst = ExpLst + VndCde.Trim() + ",";  //holds subcontract number selected in export
							if (By_Phs != 0)
							{
								ExpLst = ExpLst + PltPhs.Trim() + ",";
							}
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException ex)
					{
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						break;
					}
				} // using conection

			}

			Sav_Exp_Lst(connection, ref ExpLst, "SUB");
		}

		/// <summary>
		/// Same pattern as Exp_RFP, using ExportPO with the export mode and the Canada flag.
		/// </summary>
		private void Exp_Pch_Ord(Connection connection, int intExportMode)
		{

			string ExpLst = string.Empty;
			ExportPO clsExportPO = new ExportPO();

			string Get_List_Data; // Holds individual string from list
			clsExportPO.Construct(connection, JobNum, intExportMode, IncSub, pblnIncludeNotes, GlobalConstants.CurUsr, LedgerProps.DefaultPeriod, MBDate.CurDte(), MBString.Str_Num_Val(Text1.Text).ToString(), IsCanada);

			string strAmount = string.Empty;

			foreach (ListViewItem checkedItem in mbListView1.CheckedItems)
			{
				Get_List_Data = PopulateListData(checkedItem, ref strAmount);

				if (!clsExportPO.SavedPO(connection, Get_List_Data.ToString(), strAmount))
					break;
			}

			ExpLst = clsExportPO.strExportList;
			clsExportPO = null;

			Sav_Exp_Lst(connection, ref ExpLst, "PCH");

		}

		/// <summary>
		/// Each checked row is joined with tabs, with the date in parentheses, and passed to both
		/// change-order helpers. Their results go to Frm6_4_1 through globals, and whatever DlgRtn
		/// holds afterwards is saved as the export list if it is not empty.
		/// </summary>
		private void Exp_Chg_Ord(Connection connection, bool blnByPhase)
		{
            ExportCOPrime exportCOPrime = new ExportCOPrime();
            ExportCOBudget exportCOBudget = new ExportCOBudget();
            
            int index = 0;

            string[] arrCOPrimeResults = new string[2];
            string[] arrCOBudgetResults = new string[2];

            foreach (ListViewItem checkedItem in mbListView1.CheckedItems)
            {
                // The arrays start with two slots and grow to index + 1 from the third row on, so
                // three rows give length 3. A single row leaves the second slot null.
                if (index > 1)
                {
                    Array.Resize(ref arrCOPrimeResults, index + 1);
                    Array.Resize(ref arrCOBudgetResults, index + 1);
                }

                StringBuilder sb = new StringBuilder(checkedItem.Text.Trim());
                for (int subItemPosition = 1; subItemPosition < checkedItem.SubItems.Count; subItemPosition++)
                {
                    if (mbListView1.Columns[subItemPosition].Name == "exportDate")
                    {
                        sb.Append(" (" + checkedItem.SubItems[subItemPosition].Text.Trim() + ")");
                    }
                    else
                    {
                        sb.Append("\t" + checkedItem.SubItems[subItemPosition].Text.Trim());
                    }
                }



                arrCOPrimeResults[index] = exportCOPrime.GetGridData(JobNum, sb.ToString(), blnByPhase);
                arrCOBudgetResults[index] = exportCOBudget.GetGridData(JobNum, sb.ToString(), blnByPhase, pblnIncludeNotes);


                index++;
            }
			   
			
		    GlobalConstants.DlgExp = exportCOPrime.strSelectedList;

			exportCOPrime = null;
			exportCOBudget = null;

			string ExpLst;

			// The globals are set before BackgroundLoad so that the form can see the results when
			// it loads.
			using (Frm6_4_1 frmTakeoffChangeOrder = new Frm6_4_1())
			{
				GlobalConstants.astrCO_Prime = arrCOPrimeResults;
				GlobalConstants.astrCO_Budget = arrCOBudgetResults;

				frmTakeoffChangeOrder.BackgroundLoad();
				frmTakeoffChangeOrder.ImpJob = JobNum;
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(frmTakeoffChangeOrder, 1);
			}

			ExpLst = GlobalConstants.DlgRtn;
			GlobalConstants.DlgRtn = "";

			if (ExpLst.Length > 0)
			{

				Sav_Exp_Lst(connection, ref ExpLst, "CHG");
			}
			
		}

		/// <summary>
		/// Adds one history row linked to the job's actrec _idnum, with today's date and the
		/// remembered type and filter. Job lists are stored as-is and other lists go through
		/// FormatExportList. An SQL error is shown, not thrown.
		/// </summary>
		private void Sav_Exp_Lst(Connection connection, ref string ExpLst, string ExpTyp)
		{

			List<RecordDataInfo> fieldValPair = new List<RecordDataInfo>();
			string idref = MiddleMan.GetField(connection, "actrec", "_idnum", JobNum, "recnum");

			fieldValPair.Add(new RecordDataInfo("_idref", idref));
			fieldValPair.Add(new RecordDataInfo("jobnum", JobNum));
			fieldValPair.Add(new RecordDataInfo("expdte", MBDate.CurDte()));
			fieldValPair.Add(new RecordDataInfo("exptyp", exportType));
			fieldValPair.Add(new RecordDataInfo("filter", exportFilter));

			//If this was a job Job Export Then, the vendor list is already formatted correctly, all prior
			//export items have been removed
			if (exportFilter == "JOB")
				fieldValPair.Add(new RecordDataInfo("vndlst", ExpLst));
			else
				fieldValPair.Add(new RecordDataInfo("vndlst", FormatExportList(ExpLst)));

			// Add the line item
			try
			{
				using (Transaction transaction = connection.BeginTransaction())
				{
					MiddleMan.AddNewParentRecord(transaction, "export", fieldValPair, out idref);
					transaction.Commit();
				}
			}
			catch( NorveTor.SQL.Exceptions.SQLException ex )
            {
                MessageStrings.ShowSQLErrorMessage(ex.Message);
            }

		}

		/// <summary>
		/// A list that already contains "/" is returned unchanged. Otherwise it drops a leading
		/// comma, collapses doubled commas, and joins consecutive entries in pairs, so
		/// "1001,3,1002,0," becomes "1001/3,1002/0,".
		/// </summary>
		private string FormatExportList(string ExpLst)
		{
			if (ExpLst.Contains("/"))
				return ExpLst;

			string exportList = string.Empty;
			string phase = string.Empty;
			string vendor = string.Empty;
			
			if (ExpLst.StartsWith(","))
				ExpLst = ExpLst.Substring(1);

			ExpLst = ExpLst.Replace(",,", ",");

			while (ExpLst.Length > 0)
			{
				phase = MBString.Str_Nxt_Stx(ref ExpLst, ",");
				vendor = MBString.Str_Nxt_Stx(ref ExpLst, ",");
				exportList = exportList + phase + "/" + vendor + ",";
			}

			return exportList;
		}

		private void Text1_DoubleClick(Object eventSender, EventArgs eventArgs)
		{
			// Double-clicking sends F5 to the focused control.
			SendKeys.Send("{F5}");
		}

		private void Text1_Enter(System.Object sender, System.EventArgs e)
		{
			LstFcs = 0;
		}

		private void Text1_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// KeyData divided by 0x10000 moves the modifier bits down: Shift gives 1, Control 2
			// and Alt 4, so Ctrl+Shift gives 3.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1, KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1);
			// A KeyAscii of 0 returned by FormManager swallows the key. Otherwise the possibly
			// changed character is written back.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char)KeyAscii;
		}

		private void Text1_Leave(System.Object sender, System.EventArgs e)
		{
			// A move to the lookup button skips the leave handling once and resets the flag.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			else if (LstFcs == 0)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1);
			}
		}

		private void Export_Shown(object sender, EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            // The list is built only on the first show, while it is still empty.
            if (mbListView1.Items.Count == 0)
                Add_To_Lst();

            //size the form to fit the columns after load
            int totWidth = 0;
            foreach (ColumnHeader ch in mbListView1.Columns)
            {
                totWidth += ch.Width;
            }

            // Widens the form so that every column fits. For a purchase order by phase at
            // dpiFactor 1: 650 of columns, plus the scroll-bar width, plus 34 of margins and 4,
            // plus the window frame.
            this.Width = (this.Width - this.ClientSize.Width) + totWidth + SystemInformation.VerticalScrollBarWidth + mbListView1.Left * 2 + (int)(4 * GlobalConstants.dpiFactor);
		}

		private void mbListView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Export stays enabled only while at least one row is checked.
			if (mbListView1.CheckedItems.Count > 0)
			{
				cmd_Export.Enabled = true;
			}
			else
			{
				cmd_Export.Enabled = false;
			}
		}

		private void mbListView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			//keep the ammount collumn from getting wider when the header is being double clicked
			if (mbListView1.Columns[e.ColumnIndex].Name == "amount" && pblnHideCosts)
				e.Cancel = true;
		}

		private void btnUncheck_Click(object sender, EventArgs e)
		{
			// Each uncheck raises ItemChecked, which disables Export once no rows are checked.
			foreach (ListViewItem item in mbListView1.Items)
			{
				item.Checked = false;
			}
		}

		private void mbListView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Setting the width below raises this event again, and the flag makes that nested call
			// return at once.
			if (isColWidthOverride)
				return;

			//keep the Amount column closed
			if (mbListView1.Columns[e.ColumnIndex].Name == "amount" && pblnHideCosts)
			{
				isColWidthOverride = true;
				mbListView1.Columns[e.ColumnIndex].Width = 0;
				isColWidthOverride = false;
			}
		}

        private void Export_Resize(object sender, EventArgs e)
        {
            // Rebuilds the title so that it fits the new width.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
    }
}
