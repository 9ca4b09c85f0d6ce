using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	partial class Frm7_7 : VbxForm
	{
		public Frm7_7()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Makes the window's controls and connects its handlers. The sources keep no designer data
		/// for this window, so the controls the code uses are laid out plainly: the criteria
		/// (user, date range, sections with activity only, Display) on top, the report sections
		/// in the scrolling panel, the View/New Report/Close buttons at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new ToolTip(this.components);
			this.panel2 = new Panel();
			this.label1 = new Label();
			this.cmbUser = new VbxComboBox();
			this.label2 = new Label();
			this.txtStartDate = new VbxTextBox();
			this.Btn_Wnd1 = new Button();
			this.txtEndDate = new VbxTextBox();
			this.Btn_Wnd2 = new Button();
			this.chkShowOnlySectionsWithActivity = new VbxCheckBox();
			this.btnDisplay = new Button();
			this.panel1 = new PanelNoScrollOnFocus();
			this.pnlTopMargin = new Panel();
			this.pnlLeftMargin = new Panel();
			this.pnlRightMargin = new Panel();
			this.pnlBottomMargin = new Panel();
			this.btnViewRecord = new Button();
			this.btnViewChange = new Button();
			this.btnNewReport = new Button();
			this.btnHelp = new Button();
			this.btnClose = new Button();
			this.panel2.SuspendLayout();
			this.pnlBottomMargin.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2: the report criteria
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.cmbUser);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txtStartDate);
			this.panel2.Controls.Add(this.Btn_Wnd1);
			this.panel2.Controls.Add(this.txtEndDate);
			this.panel2.Controls.Add(this.Btn_Wnd2);
			this.panel2.Controls.Add(this.chkShowOnlySectionsWithActivity);
			this.panel2.Controls.Add(this.btnDisplay);
			this.panel2.Dock = DockStyle.Top;
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(884, 64);
			this.panel2.TabIndex = 0;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 11);
			this.label1.Name = "label1";
			this.label1.Text = "User";
			this.cmbUser.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbUser.Location = new Point(90, 8);
			this.cmbUser.Name = "cmbUser";
			this.cmbUser.Size = new Size(200, 21);
			this.cmbUser.TabIndex = 1;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 38);
			this.label2.Name = "label2";
			this.label2.Text = "Date Range";
			this.txtStartDate.Location = new Point(90, 35);
			this.txtStartDate.Name = "txtStartDate";
			this.txtStartDate.Size = new Size(80, 20);
			this.txtStartDate.TabIndex = 2;
			this.Btn_Wnd1.Location = new Point(171, 35);
			this.Btn_Wnd1.Name = "Btn_Wnd1";
			this.Btn_Wnd1.Size = new Size(20, 20);
			this.Btn_Wnd1.TabStop = false;
			this.txtEndDate.Location = new Point(200, 35);
			this.txtEndDate.Name = "txtEndDate";
			this.txtEndDate.Size = new Size(80, 20);
			this.txtEndDate.TabIndex = 3;
			this.Btn_Wnd2.Location = new Point(281, 35);
			this.Btn_Wnd2.Name = "Btn_Wnd2";
			this.Btn_Wnd2.Size = new Size(20, 20);
			this.Btn_Wnd2.TabStop = false;
			this.chkShowOnlySectionsWithActivity.AutoSize = true;
			this.chkShowOnlySectionsWithActivity.Location = new Point(320, 37);
			this.chkShowOnlySectionsWithActivity.Name = "chkShowOnlySectionsWithActivity";
			this.chkShowOnlySectionsWithActivity.TabIndex = 4;
			this.chkShowOnlySectionsWithActivity.Text = "Show only sections with activity";
			this.btnDisplay.Location = new Point(560, 33);
			this.btnDisplay.Name = "btnDisplay";
			this.btnDisplay.Size = new Size(75, 23);
			this.btnDisplay.TabIndex = 5;
			this.btnDisplay.Text = "Display";
			this.btnDisplay.UseVisualStyleBackColor = true;
			this.btnDisplay.Click += new System.EventHandler(this.btnDisplay_Click);
			// 
			// panel1: the report sections, scrolled
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.TabIndex = 1;
			this.pnlTopMargin.Dock = DockStyle.Top;
			this.pnlTopMargin.Name = "pnlTopMargin";
			this.pnlTopMargin.Size = new Size(884, 4);
			this.pnlLeftMargin.Dock = DockStyle.Left;
			this.pnlLeftMargin.Name = "pnlLeftMargin";
			this.pnlLeftMargin.Size = new Size(8, 400);
			this.pnlRightMargin.Dock = DockStyle.Right;
			this.pnlRightMargin.Name = "pnlRightMargin";
			this.pnlRightMargin.Size = new Size(8, 400);
			// 
			// pnlBottomMargin: the buttons
			// 
			this.pnlBottomMargin.Controls.Add(this.btnViewRecord);
			this.pnlBottomMargin.Controls.Add(this.btnViewChange);
			this.pnlBottomMargin.Controls.Add(this.btnNewReport);
			this.pnlBottomMargin.Controls.Add(this.btnHelp);
			this.pnlBottomMargin.Controls.Add(this.btnClose);
			this.pnlBottomMargin.Dock = DockStyle.Bottom;
			this.pnlBottomMargin.Name = "pnlBottomMargin";
			this.pnlBottomMargin.Size = new Size(884, 40);
			this.btnViewRecord.Location = new Point(12, 8);
			this.btnViewRecord.Name = "btnViewRecord";
			this.btnViewRecord.Size = new Size(90, 23);
			this.btnViewRecord.TabIndex = 6;
			this.btnViewRecord.Text = "View Record";
			this.btnViewRecord.UseVisualStyleBackColor = true;
			this.btnViewRecord.Click += new System.EventHandler(this.btnViewRecord_Click);
			this.btnViewChange.Location = new Point(108, 8);
			this.btnViewChange.Name = "btnViewChange";
			this.btnViewChange.Size = new Size(90, 23);
			this.btnViewChange.TabIndex = 7;
			this.btnViewChange.Text = "View Change";
			this.btnViewChange.UseVisualStyleBackColor = true;
			this.btnViewChange.Click += new System.EventHandler(this.btnViewChange_Click);
			this.btnNewReport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnNewReport.Location = new Point(632, 8);
			this.btnNewReport.Name = "btnNewReport";
			this.btnNewReport.Size = new Size(90, 23);
			this.btnNewReport.TabIndex = 8;
			this.btnNewReport.Text = "New Report";
			this.btnNewReport.UseVisualStyleBackColor = true;
			this.btnNewReport.Click += new System.EventHandler(this.btnNewReport_Click);
			this.btnHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnHelp.Location = new Point(726, 8);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new Size(70, 23);
			this.btnHelp.TabIndex = 9;
			this.btnHelp.Text = "Help";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnClose.Location = new Point(802, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(70, 23);
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// Frm7_7
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(884, 561);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pnlLeftMargin);
			this.Controls.Add(this.pnlRightMargin);
			this.Controls.Add(this.pnlTopMargin);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.pnlBottomMargin);
			this.KeyPreview = true;
			this.Name = "Frm7_7";
			this.Text = "7-7 User Activity Report";
			this.Load += new System.EventHandler(this.Frm7_7_Load);
			this.Shown += new System.EventHandler(this.Frm7_7_Shown);
			this.FormClosed += new FormClosedEventHandler(this.Frm7_7_FormClosed);
			this.KeyDown += new KeyEventHandler(this.Frm7_7_KeyDown);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.pnlBottomMargin.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
