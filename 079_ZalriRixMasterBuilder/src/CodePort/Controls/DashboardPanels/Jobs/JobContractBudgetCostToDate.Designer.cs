using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
	partial class JobContractBudgetCostToDate : ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanel
	{
		/// <summary>	
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			JobsBudgetCostTodatePanel = new DoubleBufferPanel(components);
			_lblContract_6 = new DashboardLabel(components);
			_lblContract_5 = new DashboardLabel(components);
			_lblContract_4 = new DashboardLabel(components);
			_lblContract_3 = new DashboardLabel(components);
			_lblContract_2 = new DashboardLabel(components);
			_lblContract_1 = new DashboardLabel(components);
			lblContractHead = new System.Windows.Forms.Label();
			lblCostHead = new System.Windows.Forms.Label();
			lblBudgetHead = new System.Windows.Forms.Label();
			_lblCost_6 = new DashboardLabel(components);
			_lblBudget_6 = new DashboardLabel(components);
			_lblJobName_6 = new DashboardLabel(components);
			_lblJobName_5 = new DashboardLabel(components);
			_lblJobName_4 = new DashboardLabel(components);
			_lblJobName_3 = new DashboardLabel(components);
			_lblJobName_2 = new DashboardLabel(components);
			_lblJobName_1 = new DashboardLabel(components);
			_lblCost_5 = new DashboardLabel(components);
			_lblBudget_5 = new DashboardLabel(components);
			_lblCost_4 = new DashboardLabel(components);
			_lblBudget_4 = new DashboardLabel(components);
			_lblCost_3 = new DashboardLabel(components);
			_lblBudget_3 = new DashboardLabel(components);
			_lblCost_2 = new DashboardLabel(components);
			_lblBudget_2 = new DashboardLabel(components);
			_lblCost_1 = new DashboardLabel(components);
			_lblBudget_1 = new DashboardLabel(components);
			lblNoJobsFound = new System.Windows.Forms.Label();
			JobsBudgetCostTodatePanel.SuspendLayout();
			SuspendLayout();
			// 
			// JobsBudgetCostTodatePanel
			// 
			JobsBudgetCostTodatePanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			            | AnchorStyles.Right)));
			JobsBudgetCostTodatePanel.Controls.Add(_lblContract_6);
			JobsBudgetCostTodatePanel.Controls.Add(_lblContract_5);
			JobsBudgetCostTodatePanel.Controls.Add(_lblContract_4);
			JobsBudgetCostTodatePanel.Controls.Add(_lblContract_3);
			JobsBudgetCostTodatePanel.Controls.Add(_lblContract_2);
			JobsBudgetCostTodatePanel.Controls.Add(_lblContract_1);
			JobsBudgetCostTodatePanel.Controls.Add(lblContractHead);
			JobsBudgetCostTodatePanel.Controls.Add(lblCostHead);
			JobsBudgetCostTodatePanel.Controls.Add(lblBudgetHead);
			JobsBudgetCostTodatePanel.Controls.Add(_lblCost_6);
			JobsBudgetCostTodatePanel.Controls.Add(_lblBudget_6);
			JobsBudgetCostTodatePanel.Controls.Add(_lblJobName_6);
			JobsBudgetCostTodatePanel.Controls.Add(_lblJobName_5);
			JobsBudgetCostTodatePanel.Controls.Add(_lblJobName_4);
			JobsBudgetCostTodatePanel.Controls.Add(_lblJobName_3);
			JobsBudgetCostTodatePanel.Controls.Add(_lblJobName_2);
			JobsBudgetCostTodatePanel.Controls.Add(_lblJobName_1);
			JobsBudgetCostTodatePanel.Controls.Add(_lblCost_5);
			JobsBudgetCostTodatePanel.Controls.Add(_lblBudget_5);
			JobsBudgetCostTodatePanel.Controls.Add(_lblCost_4);
			JobsBudgetCostTodatePanel.Controls.Add(_lblBudget_4);
			JobsBudgetCostTodatePanel.Controls.Add(_lblCost_3);
			JobsBudgetCostTodatePanel.Controls.Add(_lblBudget_3);
			JobsBudgetCostTodatePanel.Controls.Add(_lblCost_2);
			JobsBudgetCostTodatePanel.Controls.Add(_lblBudget_2);
			JobsBudgetCostTodatePanel.Controls.Add(_lblCost_1);
			JobsBudgetCostTodatePanel.Controls.Add(_lblBudget_1);
			JobsBudgetCostTodatePanel.Controls.Add(lblNoJobsFound);
			JobsBudgetCostTodatePanel.Location = new global::System.Drawing.Point(3, 26);
			JobsBudgetCostTodatePanel.Margin = new global::System.Windows.Forms.Padding(3, 3, 3, 0);
			JobsBudgetCostTodatePanel.Name = "JobsBudgetCostTodatePanel";
			JobsBudgetCostTodatePanel.Size = new global::System.Drawing.Size(427, 162);
			JobsBudgetCostTodatePanel.TabIndex = 4;
			JobsBudgetCostTodatePanel.Click += new System.EventHandler(this.JobsBudgetCostTodatePanel_Click);
			JobsBudgetCostTodatePanel.Paint += new PaintEventHandler(this.JobsBudgetCostTodatePanel_Paint);
			JobsBudgetCostTodatePanel.Leave += new System.EventHandler(this.JobsBudgetCostTodatePanel_Leave);
			JobsBudgetCostTodatePanel.MouseLeave += new System.EventHandler(this.JobsBudgetCostTodatePanel_MouseLeave);
			JobsBudgetCostTodatePanel.MouseMove += new MouseEventHandler(this.JobsBudgetCostTodatePanel_MouseMove);
			// 
			// _lblContract_6
			// 
			_lblContract_6.BackColor = global::System.Drawing.Color.White;
			_lblContract_6.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblContract_6.Enabled = false;
			_lblContract_6.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblContract_6.ForeColor = global::System.Drawing.Color.Black;
			_lblContract_6.Location = new global::System.Drawing.Point(133, 140);
			_lblContract_6.Name = "_lblContract_6";
			_lblContract_6.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblContract_6.Size = new global::System.Drawing.Size(90, 13);
			_lblContract_6.TabIndex = 194;
			_lblContract_6.Text = "Contract6";
			_lblContract_6.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblContract_5
			// 
			_lblContract_5.BackColor = global::System.Drawing.Color.White;
			_lblContract_5.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblContract_5.Enabled = false;
			_lblContract_5.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblContract_5.ForeColor = global::System.Drawing.Color.Black;
			_lblContract_5.Location = new global::System.Drawing.Point(133, 120);
			_lblContract_5.Name = "_lblContract_5";
			_lblContract_5.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblContract_5.Size = new global::System.Drawing.Size(90, 13);
			_lblContract_5.TabIndex = 193;
			_lblContract_5.Text = "Contract5";
			_lblContract_5.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblContract_4
			// 
			_lblContract_4.BackColor = global::System.Drawing.Color.White;
			_lblContract_4.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblContract_4.Enabled = false;
			_lblContract_4.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblContract_4.ForeColor = global::System.Drawing.Color.Black;
			_lblContract_4.Location = new global::System.Drawing.Point(133, 100);
			_lblContract_4.Name = "_lblContract_4";
			_lblContract_4.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblContract_4.Size = new global::System.Drawing.Size(90, 13);
			_lblContract_4.TabIndex = 192;
			_lblContract_4.Text = "Contract4";
			_lblContract_4.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblContract_3
			// 
			_lblContract_3.BackColor = global::System.Drawing.Color.White;
			_lblContract_3.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblContract_3.Enabled = false;
			_lblContract_3.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblContract_3.ForeColor = global::System.Drawing.Color.Black;
			_lblContract_3.Location = new global::System.Drawing.Point(133, 80);
			_lblContract_3.Name = "_lblContract_3";
			_lblContract_3.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblContract_3.Size = new global::System.Drawing.Size(90, 13);
			_lblContract_3.TabIndex = 191;
			_lblContract_3.Text = "Contract3";
			_lblContract_3.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblContract_2
			// 
			_lblContract_2.BackColor = global::System.Drawing.Color.White;
			_lblContract_2.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblContract_2.Enabled = false;
			_lblContract_2.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblContract_2.ForeColor = global::System.Drawing.Color.Black;
			_lblContract_2.Location = new global::System.Drawing.Point(133, 60);
			_lblContract_2.Name = "_lblContract_2";
			_lblContract_2.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblContract_2.Size = new global::System.Drawing.Size(90, 13);
			_lblContract_2.TabIndex = 190;
			_lblContract_2.Text = "Contract2";
			_lblContract_2.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblContract_1
			// 
			_lblContract_1.BackColor = global::System.Drawing.Color.White;
			_lblContract_1.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblContract_1.Enabled = false;
			_lblContract_1.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblContract_1.ForeColor = global::System.Drawing.Color.Black;
			_lblContract_1.Location = new global::System.Drawing.Point(133, 40);
			_lblContract_1.Name = "_lblContract_1";
			_lblContract_1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblContract_1.Size = new global::System.Drawing.Size(90, 13);
			_lblContract_1.TabIndex = 189;
			_lblContract_1.Text = "Contract1";
			_lblContract_1.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// lblContractHead
			// 
			lblContractHead.BackColor = global::System.Drawing.Color.White;
			lblContractHead.Cursor = global::System.Windows.Forms.Cursors.Default;
			lblContractHead.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblContractHead.ForeColor = global::System.Drawing.Color.Black;
			lblContractHead.Location = new global::System.Drawing.Point(137, 22);
			lblContractHead.Name = "lblContractHead";
			lblContractHead.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			lblContractHead.Size = new global::System.Drawing.Size(87, 13);
			lblContractHead.TabIndex = 188;
			lblContractHead.Text = "Contract";
			lblContractHead.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			lblContractHead.Visible = false;
			// 
			// lblCostHead
			// 
			lblCostHead.BackColor = global::System.Drawing.Color.White;
			lblCostHead.Cursor = global::System.Windows.Forms.Cursors.Default;
			lblCostHead.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblCostHead.ForeColor = global::System.Drawing.Color.Black;
			lblCostHead.Location = new global::System.Drawing.Point(337, 22);
			lblCostHead.Name = "lblCostHead";
			lblCostHead.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			lblCostHead.Size = new global::System.Drawing.Size(87, 13);
			lblCostHead.TabIndex = 187;
			lblCostHead.Text = "Cost To Date";
			lblCostHead.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			lblCostHead.Visible = false;
			// 
			// lblBudgetHead
			// 
			lblBudgetHead.BackColor = global::System.Drawing.Color.White;
			lblBudgetHead.Cursor = global::System.Windows.Forms.Cursors.Default;
			lblBudgetHead.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblBudgetHead.ForeColor = global::System.Drawing.Color.Black;
			lblBudgetHead.Location = new global::System.Drawing.Point(235, 22);
			lblBudgetHead.Name = "lblBudgetHead";
			lblBudgetHead.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			lblBudgetHead.Size = new global::System.Drawing.Size(87, 13);
			lblBudgetHead.TabIndex = 186;
			lblBudgetHead.Text = "Budget";
			lblBudgetHead.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			lblBudgetHead.Visible = false;
			// 
			// _lblCost_6
			// 
			_lblCost_6.BackColor = global::System.Drawing.Color.White;
			_lblCost_6.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblCost_6.Enabled = false;
			_lblCost_6.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblCost_6.ForeColor = global::System.Drawing.Color.Black;
			_lblCost_6.Location = new global::System.Drawing.Point(327, 140);
			_lblCost_6.Name = "_lblCost_6";
			_lblCost_6.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblCost_6.Size = new global::System.Drawing.Size(95, 13);
			_lblCost_6.TabIndex = 185;
			_lblCost_6.Text = "Cost6";
			_lblCost_6.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblBudget_6
			// 
			_lblBudget_6.BackColor = global::System.Drawing.Color.White;
			_lblBudget_6.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblBudget_6.Enabled = false;
			_lblBudget_6.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblBudget_6.ForeColor = global::System.Drawing.Color.Black;
			_lblBudget_6.Location = new global::System.Drawing.Point(231, 140);
			_lblBudget_6.Name = "_lblBudget_6";
			_lblBudget_6.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblBudget_6.Size = new global::System.Drawing.Size(90, 13);
			_lblBudget_6.TabIndex = 184;
			_lblBudget_6.Text = "Budget6";
			_lblBudget_6.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblJobName_6
			// 
			_lblJobName_6.BackColor = global::System.Drawing.Color.White;
			_lblJobName_6.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblJobName_6.Enabled = false;
			_lblJobName_6.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblJobName_6.ForeColor = global::System.Drawing.Color.Black;
			_lblJobName_6.Location = new global::System.Drawing.Point(7, 140);
			_lblJobName_6.Name = "_lblJobName_6";
			_lblJobName_6.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblJobName_6.Size = new global::System.Drawing.Size(119, 13);
			_lblJobName_6.TabIndex = 183;
			_lblJobName_6.Text = "Job6";
			_lblJobName_6.UseMnemonic = false;
			// 
			// _lblJobName_5
			// 
			_lblJobName_5.BackColor = global::System.Drawing.Color.White;
			_lblJobName_5.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblJobName_5.Enabled = false;
			_lblJobName_5.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblJobName_5.ForeColor = global::System.Drawing.Color.Black;
			_lblJobName_5.Location = new global::System.Drawing.Point(7, 120);
			_lblJobName_5.Name = "_lblJobName_5";
			_lblJobName_5.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblJobName_5.Size = new global::System.Drawing.Size(119, 13);
			_lblJobName_5.TabIndex = 166;
			_lblJobName_5.Text = "Job5";
			_lblJobName_5.UseMnemonic = false;
			// 
			// _lblJobName_4
			// 
			_lblJobName_4.BackColor = global::System.Drawing.Color.White;
			_lblJobName_4.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblJobName_4.Enabled = false;
			_lblJobName_4.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblJobName_4.ForeColor = global::System.Drawing.Color.Black;
			_lblJobName_4.Location = new global::System.Drawing.Point(7, 100);
			_lblJobName_4.Name = "_lblJobName_4";
			_lblJobName_4.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblJobName_4.Size = new global::System.Drawing.Size(119, 13);
			_lblJobName_4.TabIndex = 167;
			_lblJobName_4.Text = "Job4";
			_lblJobName_4.UseMnemonic = false;
			// 
			// _lblJobName_3
			// 
			_lblJobName_3.BackColor = global::System.Drawing.Color.White;
			_lblJobName_3.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblJobName_3.Enabled = false;
			_lblJobName_3.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblJobName_3.ForeColor = global::System.Drawing.Color.Black;
			_lblJobName_3.Location = new global::System.Drawing.Point(7, 80);
			_lblJobName_3.Name = "_lblJobName_3";
			_lblJobName_3.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblJobName_3.Size = new global::System.Drawing.Size(119, 13);
			_lblJobName_3.TabIndex = 168;
			_lblJobName_3.Text = "Job3";
			_lblJobName_3.UseMnemonic = false;
			// 
			// _lblJobName_2
			// 
			_lblJobName_2.BackColor = global::System.Drawing.Color.White;
			_lblJobName_2.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblJobName_2.Enabled = false;
			_lblJobName_2.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblJobName_2.ForeColor = global::System.Drawing.Color.Black;
			_lblJobName_2.Location = new global::System.Drawing.Point(7, 60);
			_lblJobName_2.Name = "_lblJobName_2";
			_lblJobName_2.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblJobName_2.Size = new global::System.Drawing.Size(119, 13);
			_lblJobName_2.TabIndex = 169;
			_lblJobName_2.Text = "Job2";
			_lblJobName_2.UseMnemonic = false;
			// 
			// _lblJobName_1
			// 
			_lblJobName_1.BackColor = global::System.Drawing.Color.White;
			_lblJobName_1.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblJobName_1.Enabled = false;
			_lblJobName_1.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblJobName_1.ForeColor = global::System.Drawing.Color.Black;
			_lblJobName_1.Location = new global::System.Drawing.Point(7, 40);
			_lblJobName_1.Name = "_lblJobName_1";
			_lblJobName_1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblJobName_1.Size = new global::System.Drawing.Size(119, 13);
			_lblJobName_1.TabIndex = 170;
			_lblJobName_1.Text = "Job1";
			_lblJobName_1.UseMnemonic = false;
			// 
			// _lblCost_5
			// 
			_lblCost_5.BackColor = global::System.Drawing.Color.White;
			_lblCost_5.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblCost_5.Enabled = false;
			_lblCost_5.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblCost_5.ForeColor = global::System.Drawing.Color.Black;
			_lblCost_5.Location = new global::System.Drawing.Point(327, 120);
			_lblCost_5.Name = "_lblCost_5";
			_lblCost_5.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblCost_5.Size = new global::System.Drawing.Size(95, 13);
			_lblCost_5.TabIndex = 175;
			_lblCost_5.Text = "Cost5";
			_lblCost_5.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblBudget_5
			// 
			_lblBudget_5.BackColor = global::System.Drawing.Color.White;
			_lblBudget_5.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblBudget_5.Enabled = false;
			_lblBudget_5.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblBudget_5.ForeColor = global::System.Drawing.Color.Black;
			_lblBudget_5.Location = new global::System.Drawing.Point(231, 120);
			_lblBudget_5.Name = "_lblBudget_5";
			_lblBudget_5.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblBudget_5.Size = new global::System.Drawing.Size(90, 13);
			_lblBudget_5.TabIndex = 161;
			_lblBudget_5.Text = "Budget5";
			_lblBudget_5.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblCost_4
			// 
			_lblCost_4.BackColor = global::System.Drawing.Color.White;
			_lblCost_4.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblCost_4.Enabled = false;
			_lblCost_4.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblCost_4.ForeColor = global::System.Drawing.Color.Black;
			_lblCost_4.Location = new global::System.Drawing.Point(327, 100);
			_lblCost_4.Name = "_lblCost_4";
			_lblCost_4.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblCost_4.Size = new global::System.Drawing.Size(95, 13);
			_lblCost_4.TabIndex = 174;
			_lblCost_4.Text = "Cost4";
			_lblCost_4.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblBudget_4
			// 
			_lblBudget_4.BackColor = global::System.Drawing.Color.White;
			_lblBudget_4.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblBudget_4.Enabled = false;
			_lblBudget_4.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblBudget_4.ForeColor = global::System.Drawing.Color.Black;
			_lblBudget_4.Location = new global::System.Drawing.Point(231, 100);
			_lblBudget_4.Name = "_lblBudget_4";
			_lblBudget_4.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblBudget_4.Size = new global::System.Drawing.Size(90, 13);
			_lblBudget_4.TabIndex = 162;
			_lblBudget_4.Text = "Budget4";
			_lblBudget_4.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblCost_3
			// 
			_lblCost_3.BackColor = global::System.Drawing.Color.White;
			_lblCost_3.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblCost_3.Enabled = false;
			_lblCost_3.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblCost_3.ForeColor = global::System.Drawing.Color.Black;
			_lblCost_3.Location = new global::System.Drawing.Point(327, 80);
			_lblCost_3.Name = "_lblCost_3";
			_lblCost_3.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblCost_3.Size = new global::System.Drawing.Size(95, 13);
			_lblCost_3.TabIndex = 173;
			_lblCost_3.Text = "Cost3";
			_lblCost_3.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblBudget_3
			// 
			_lblBudget_3.BackColor = global::System.Drawing.Color.White;
			_lblBudget_3.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblBudget_3.Enabled = false;
			_lblBudget_3.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblBudget_3.ForeColor = global::System.Drawing.Color.Black;
			_lblBudget_3.Location = new global::System.Drawing.Point(231, 80);
			_lblBudget_3.Name = "_lblBudget_3";
			_lblBudget_3.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblBudget_3.Size = new global::System.Drawing.Size(90, 13);
			_lblBudget_3.TabIndex = 163;
			_lblBudget_3.Text = "Budget3";
			_lblBudget_3.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblCost_2
			// 
			_lblCost_2.BackColor = global::System.Drawing.Color.White;
			_lblCost_2.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblCost_2.Enabled = false;
			_lblCost_2.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblCost_2.ForeColor = global::System.Drawing.Color.Black;
			_lblCost_2.Location = new global::System.Drawing.Point(327, 60);
			_lblCost_2.Name = "_lblCost_2";
			_lblCost_2.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblCost_2.Size = new global::System.Drawing.Size(95, 13);
			_lblCost_2.TabIndex = 172;
			_lblCost_2.Text = "Cost2";
			_lblCost_2.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblBudget_2
			// 
			_lblBudget_2.BackColor = global::System.Drawing.Color.White;
			_lblBudget_2.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblBudget_2.Enabled = false;
			_lblBudget_2.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblBudget_2.ForeColor = global::System.Drawing.Color.Black;
			_lblBudget_2.Location = new global::System.Drawing.Point(231, 60);
			_lblBudget_2.Name = "_lblBudget_2";
			_lblBudget_2.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblBudget_2.Size = new global::System.Drawing.Size(90, 13);
			_lblBudget_2.TabIndex = 164;
			_lblBudget_2.Text = "Budget2";
			_lblBudget_2.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblCost_1
			// 
			_lblCost_1.BackColor = global::System.Drawing.Color.White;
			_lblCost_1.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblCost_1.Enabled = false;
			_lblCost_1.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblCost_1.ForeColor = global::System.Drawing.Color.Black;
			_lblCost_1.Location = new global::System.Drawing.Point(327, 40);
			_lblCost_1.Name = "_lblCost_1";
			_lblCost_1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblCost_1.Size = new global::System.Drawing.Size(95, 13);
			_lblCost_1.TabIndex = 171;
			_lblCost_1.Text = "Cost1";
			_lblCost_1.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblBudget_1
			// 
			_lblBudget_1.BackColor = global::System.Drawing.Color.White;
			_lblBudget_1.Cursor = global::System.Windows.Forms.Cursors.Default;
			_lblBudget_1.Enabled = false;
			_lblBudget_1.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_lblBudget_1.ForeColor = global::System.Drawing.Color.Black;
			_lblBudget_1.Location = new global::System.Drawing.Point(231, 40);
			_lblBudget_1.Name = "_lblBudget_1";
			_lblBudget_1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			_lblBudget_1.Size = new global::System.Drawing.Size(90, 13);
			_lblBudget_1.TabIndex = 165;
			_lblBudget_1.Text = "Budget1";
			_lblBudget_1.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// lblNoJobsFound
			// 
			lblNoJobsFound.BackColor = global::System.Drawing.Color.White;
			lblNoJobsFound.Cursor = global::System.Windows.Forms.Cursors.Default;
			lblNoJobsFound.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblNoJobsFound.ForeColor = global::System.Drawing.Color.Black;
			lblNoJobsFound.Location = new global::System.Drawing.Point(7, 7);
			lblNoJobsFound.Name = "lblNoJobsFound";
			lblNoJobsFound.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			lblNoJobsFound.Size = new global::System.Drawing.Size(417, 15);
			lblNoJobsFound.TabIndex = 195;
			lblNoJobsFound.Tag = "ND";
			lblNoJobsFound.Text = "No jobs found ";
			lblNoJobsFound.Visible = false;
			// 
			// JobContractBudgetCostToDate
			// 
			AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(JobsBudgetCostTodatePanel);
			Name = "JobContractBudgetCostToDate";
			PanelType = global::ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.JobContractBudgetCostToDate;
			ShowEdit = true;
			ShowHelp = true;
			Size = new global::System.Drawing.Size(433, 189);
			TitleText = "Job Contract, Budget and Cost to Date";
			PanelEditClicked += new global::ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelEditClickEventHandler(this.JobBudgetCostToDate_PanelEditClicked);
			PanelHelpClicked += new global::ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelHelpClickEventHandler(this.JobContractBudgetCostToDate_PanelHelpClicked);
			TitleMouseDown += new global::ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelTitleMouseDownEventHandler(this.JobBudgetCostToDate_TitleMouseDown);
			Leave += new System.EventHandler(this.JobBudgetCostToDate_Leave);
			MouseLeave += new System.EventHandler(this.JobBudgetCostToDate_MouseLeave);
			Controls.SetChildIndex(JobsBudgetCostTodatePanel, 0);
			JobsBudgetCostTodatePanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		#region privates void initialize

		private void InitializelblBudget()
		{
			lblBudget[1] = _lblBudget_1;
			lblBudget[2] = _lblBudget_2;
			lblBudget[3] = _lblBudget_3;
			lblBudget[4] = _lblBudget_4;
			lblBudget[5] = _lblBudget_5;
			lblBudget[6] = _lblBudget_6;
		}

		private void InitializelblJobName()
		{
			lblJobName[1] = _lblJobName_1;
			lblJobName[2] = _lblJobName_2;
			lblJobName[3] = _lblJobName_3;
			lblJobName[4] = _lblJobName_4;
			lblJobName[5] = _lblJobName_5;
			lblJobName[6] = _lblJobName_6;
		}

		private void InitializelblCost()
		{
			lblCost[5] = _lblCost_5;
			lblCost[1] = _lblCost_1;
			lblCost[2] = _lblCost_2;
			lblCost[3] = _lblCost_3;
			lblCost[4] = _lblCost_4;
			lblCost[6] = _lblCost_6;
		}

		private void InitializelblContract()
		{
			lblContract[1] = _lblContract_1;
			lblContract[2] = _lblContract_2;
			lblContract[3] = _lblContract_3;
			lblContract[4] = _lblContract_4;
			lblContract[5] = _lblContract_5;
			lblContract[6] = _lblContract_6;
		}

		#endregion privates void initialize

		private DoubleBufferPanel JobsBudgetCostTodatePanel;
		private DashboardLabel _lblCost_5;
		private DashboardLabel _lblBudget_5;
		private DashboardLabel _lblJobName_5;
		private DashboardLabel _lblCost_4;
		private DashboardLabel _lblBudget_4;
		private DashboardLabel _lblJobName_4;
		private DashboardLabel _lblCost_3;
		private DashboardLabel _lblBudget_3;
		private DashboardLabel _lblJobName_3;
		private DashboardLabel _lblCost_2;
		private DashboardLabel _lblBudget_2;
		private DashboardLabel _lblJobName_2;
		private DashboardLabel _lblCost_1;
		private DashboardLabel _lblBudget_1;
		private DashboardLabel _lblJobName_1;

		public DashboardLabel[] lblJobName = new DashboardLabel[7];
		public System.Windows.Forms.Label lblCostLabel;
		public DashboardLabel[] lblCost = new DashboardLabel[7];
		public System.Windows.Forms.Label lblBudgetLabel;
		public DashboardLabel[] lblBudget = new DashboardLabel[7];
		public DashboardLabel[] lblContract = new DashboardLabel[7];
        private DashboardLabel _lblBudget_6;
        private DashboardLabel _lblJobName_6;
		private DashboardLabel _lblCost_6;
		public System.Windows.Forms.Label lblBudgetHead;
		public System.Windows.Forms.Label lblCostHead;
		private DashboardLabel _lblContract_1;
		public System.Windows.Forms.Label lblContractHead;
		private DashboardLabel _lblContract_3;
		private DashboardLabel _lblContract_2;
		private DashboardLabel _lblContract_6;
		private DashboardLabel _lblContract_5;
		private DashboardLabel _lblContract_4;
		public System.Windows.Forms.Label lblNoJobsFound;
    }
}
#endregion
