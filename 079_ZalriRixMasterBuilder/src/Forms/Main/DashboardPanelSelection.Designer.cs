namespace ZalriRix.MasterBuilder.Forms.Main
{
    using global::System;
    using global::System.Windows.Forms;
    using global::System.Collections.Generic;

    using global::ZalriRix.MasterBuilder.CodePort.Controls;
    using global::ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels;
    using global::ZalriRix.MasterBuilder.CodePort;
    using global::ZalriRix.MasterBuilder.UIManagement;

public partial class DashboardPanelSelection :
VbxForm
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardPanelSelection));
        this.tabControl1 = new System.Windows.Forms.TabControl();
        this.GL = new System.Windows.Forms.TabPage();
        this.topExpensesPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL.TopExpensesPreview();
        this.deptBudgetActualExpensePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL.DeptBudgetActualExpensePreview();
        this.deptBudgetActualIncomePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL.DeptBudgetActualIncomePreview();
        this.budgetActualExpensePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL.BudgetActualExpensePreview();
        this.budgetActualIncomePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL.BudgetActualIncomePreview();
        this.expenseComparisonPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL.ExpenseComparisonPreview();
        this.incomeComparisonPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL.IncomeComparisonPreview();
        this.departmentIncomeExpense1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.DepartmentIncomeExpense();
        this.incomeExpenseGraphPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.IncomeExpenseGraphPreview();
        this.incomeFromOperationsPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.IncomeFromOperationsPreview();
        this.cashPositionPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.CashPositionPreview();
        this.glPanel = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
        this.lblGLSecurity = new System.Windows.Forms.LinkLabel();
        this.cashAccountsPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.CashAccountsPreview();
        this.Payables = new System.Windows.Forms.TabPage();
        this.discountsAvailablePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AP.DiscountsAvailablePreview();
        this.topVendorsPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AP.TopVendorsPreview();
        this.creditCardAccountsPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AP.CreditCardAccountsPreview();
        this.payPanel = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
        this.lblPayableSecurity = new System.Windows.Forms.LinkLabel();
        this.payablesPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.PayablesPreview();
        this.Receivables = new System.Windows.Forms.TabPage();
        this.jobReceivablesAgingPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR.JobReceivablesAgingPreview();
        this.topCustomersByContractPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR.TopCustomersByContractPreview();
        this.topCustomersByMoneyOwedPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR.TopCustomersByMoneyOwedPreview();
        this.topServiceCustomersPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR.TopServiceCustomersPreview();
        this.topCustomersPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR.TopCustomersPreview();
        this.receivablesServicePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR.ReceivablesServicePreview();
        this.recPanel = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
        this.lblReceivableSecurity = new System.Windows.Forms.LinkLabel();
        this.receivablesPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.ReceivablesPreview();
        this.Projects = new System.Windows.Forms.TabPage();
        this.jobHoursOverBudgetPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobHoursOverBudgetPreview();
        this.jobsRetentionFromReceivablesPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobsRetentionFromReceivablesPreview();
        this.jobRetentionFromPayablesPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobRetentionFromPayablesPreview();
        this.jobTasksTomorrowPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobTasksTomorrowPreview();
        this.jobTasksTodayPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobTasksTodayPreview();
        this.jobCommittedCostsPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobCommittedCostsPreview();
        this.jobCashFlowToDatePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobCashFlowToDatePreview();
        this.jobContractBudgetCostToDatePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs.JobContractBudgetCostToDatePreview();
        this.jobCostsByCostTypePreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.JobCostsByCostTypePreview();
        this.outstandingChangeOrdersPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.OutstandingChangeOrdersPreview();
        this.underBilledJobsPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.UnderBilledJobsPreview();
        this.doubleBufferPanel1 = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
        this.lblJobsSecurity = new System.Windows.Forms.LinkLabel();
        this.Alerts = new System.Windows.Forms.TabPage();
        this.myAlertsPreview1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Alerts.MyAlertsPreview();
        this.doubleBufferPanel2 = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
        this.MainMenu1 = new System.Windows.Forms.MenuStrip();
        this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
        this.tabControl1.SuspendLayout();
        this.GL.SuspendLayout();
        this.glPanel.SuspendLayout();
        this.Payables.SuspendLayout();
        this.payPanel.SuspendLayout();
        this.Receivables.SuspendLayout();
        this.recPanel.SuspendLayout();
        this.Projects.SuspendLayout();
        this.doubleBufferPanel1.SuspendLayout();
        this.Alerts.SuspendLayout();
        this.MainMenu1.SuspendLayout();
        this.SuspendLayout();
        //
        //tabControl1
        //
        this.tabControl1.Controls.Add(this.GL);
        this.tabControl1.Controls.Add(this.Payables);
        this.tabControl1.Controls.Add(this.Receivables);
        this.tabControl1.Controls.Add(this.Projects);
        this.tabControl1.Controls.Add(this.Alerts);
        this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl1.ItemSize = new System.Drawing.Size(91, 22);
        this.tabControl1.Location = new System.Drawing.Point(0, 24);
        this.tabControl1.Name = "tabControl1";
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new System.Drawing.Size(969, 828);
        this.tabControl1.TabIndex = 1;
        this.tabControl1.TabStop = false;
        this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
        //
        //GL
        //
        this.GL.AutoScroll = true;
        this.GL.BackColor = System.Drawing.SystemColors.Control;
        this.GL.Controls.Add(this.topExpensesPreview1);
        this.GL.Controls.Add(this.deptBudgetActualExpensePreview1);
        this.GL.Controls.Add(this.deptBudgetActualIncomePreview1);
        this.GL.Controls.Add(this.budgetActualExpensePreview1);
        this.GL.Controls.Add(this.budgetActualIncomePreview1);
        this.GL.Controls.Add(this.expenseComparisonPreview1);
        this.GL.Controls.Add(this.incomeComparisonPreview1);
        this.GL.Controls.Add(this.departmentIncomeExpense1);
        this.GL.Controls.Add(this.incomeExpenseGraphPreview1);
        this.GL.Controls.Add(this.incomeFromOperationsPreview1);
        this.GL.Controls.Add(this.cashPositionPreview1);
        this.GL.Controls.Add(this.glPanel);
        this.GL.Controls.Add(this.cashAccountsPreview1);
        this.GL.Location = new System.Drawing.Point(4, 26);
        this.GL.Name = "GL";
        this.GL.Padding = new System.Windows.Forms.Padding(3);
        this.GL.Size = new System.Drawing.Size(961, 798);
        this.GL.TabIndex = 0;
        this.GL.Text = "General Ledger";
        //
        //topExpensesPreview1
        //
        this.topExpensesPreview1.AllowMultiple = false;
        this.topExpensesPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.topExpensesPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.topExpensesPreview1.Location = new System.Drawing.Point(659, 623);
        this.topExpensesPreview1.Name = "topExpensesPreview1";
        this.topExpensesPreview1.PanelExists = false;
        this.topExpensesPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Top_Budgeted_Expenses;
        this.topExpensesPreview1.PanelType = eDashboardPanelType.TopExpenses;
        this.topExpensesPreview1.Size = new System.Drawing.Size(297, 173);
        this.topExpensesPreview1.TabIndex = 12;
        this.topExpensesPreview1.TitleText = "Budgeted Expenses";
        this.topExpensesPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.topExpensesPreview1_PanelPreviewShowPreviewClicked);
        this.topExpensesPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.topExpensesPreview1_PanelPreviewAddClicked);
        this.topExpensesPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.topExpensesPreview1_PanelPreviewRemoveClicked);
        //
        //deptBudgetActualExpensePreview1
        //
        this.deptBudgetActualExpensePreview1.AllowMultiple = true;
        this.deptBudgetActualExpensePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.deptBudgetActualExpensePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.deptBudgetActualExpensePreview1.Location = new System.Drawing.Point(338, 623);
        this.deptBudgetActualExpensePreview1.Name = "deptBudgetActualExpensePreview1";
        this.deptBudgetActualExpensePreview1.PanelExists = false;
        this.deptBudgetActualExpensePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Dept__Budget_Vs__Actual_Expense;
        this.deptBudgetActualExpensePreview1.PanelType = eDashboardPanelType.DeptBudgetActualExpenseGraph;
        this.deptBudgetActualExpensePreview1.Size = new System.Drawing.Size(297, 173);
        this.deptBudgetActualExpensePreview1.TabIndex = 11;
        this.deptBudgetActualExpensePreview1.TitleText = "Dept. Budget vs. Actual Expense";
        this.deptBudgetActualExpensePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.deptBudgetActualExpensePreview1_PanelPreviewShowPreviewClicked);
        this.deptBudgetActualExpensePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.deptBudgetActualExpensePreview1_PanelPreviewAddClicked);
        this.deptBudgetActualExpensePreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.deptBudgetActualExpensePreview1_PanelPreviewRemoveAllClicked);
        //
        //deptBudgetActualIncomePreview1
        //
        this.deptBudgetActualIncomePreview1.AllowMultiple = true;
        this.deptBudgetActualIncomePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.deptBudgetActualIncomePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.deptBudgetActualIncomePreview1.Location = new System.Drawing.Point(17, 623);
        this.deptBudgetActualIncomePreview1.Name = "deptBudgetActualIncomePreview1";
        this.deptBudgetActualIncomePreview1.PanelExists = false;
        this.deptBudgetActualIncomePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Dept__Budget_Vs__Actual_Income;
        this.deptBudgetActualIncomePreview1.PanelType = eDashboardPanelType.DeptBudgetActualIncomeGraph;
        this.deptBudgetActualIncomePreview1.Size = new System.Drawing.Size(297, 173);
        this.deptBudgetActualIncomePreview1.TabIndex = 10;
        this.deptBudgetActualIncomePreview1.TitleText = "Dept. Budget vs. Actual Income";
        this.deptBudgetActualIncomePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.deptBudgetActualIncomePreview1_PanelPreviewShowPreviewClicked);
        this.deptBudgetActualIncomePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.deptBudgetActualIncomePreview1_PanelPreviewAddClicked);
        this.deptBudgetActualIncomePreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.deptBudgetActualIncomePreview1_PanelPreviewRemoveAllClicked);
        //
        //budgetActualExpensePreview1
        //
        this.budgetActualExpensePreview1.AllowMultiple = false;
        this.budgetActualExpensePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.budgetActualExpensePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.budgetActualExpensePreview1.Location = new System.Drawing.Point(338, 427);
        this.budgetActualExpensePreview1.Name = "budgetActualExpensePreview1";
        this.budgetActualExpensePreview1.PanelExists = false;
        this.budgetActualExpensePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Budget_Vs_Actual_Expense;
        this.budgetActualExpensePreview1.PanelType = eDashboardPanelType.BudgetActualExpenseGraph;
        this.budgetActualExpensePreview1.Size = new System.Drawing.Size(297, 173);
        this.budgetActualExpensePreview1.TabIndex = 8;
        this.budgetActualExpensePreview1.TitleText = "Budget vs. Actual Expense";
        this.budgetActualExpensePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.budgetActualExpensePreview1_PanelPreviewShowPreviewClicked);
        this.budgetActualExpensePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.budgetActualExpensePreview1_PanelPreviewAddClicked);
        this.budgetActualExpensePreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.budgetActualExpensePreview1_PanelPreviewRemoveClicked);
        //
        //budgetActualIncomePreview1
        //
        this.budgetActualIncomePreview1.AllowMultiple = false;
        this.budgetActualIncomePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.budgetActualIncomePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.budgetActualIncomePreview1.Location = new System.Drawing.Point(17, 427);
        this.budgetActualIncomePreview1.Name = "budgetActualIncomePreview1";
        this.budgetActualIncomePreview1.PanelExists = false;
        this.budgetActualIncomePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Budget_Vs_Actual_Income;
        this.budgetActualIncomePreview1.PanelType = eDashboardPanelType.BudgetActualIncomeGraph;
        this.budgetActualIncomePreview1.Size = new System.Drawing.Size(297, 173);
        this.budgetActualIncomePreview1.TabIndex = 7;
        this.budgetActualIncomePreview1.TitleText = "Budget vs. Actual Income";
        this.budgetActualIncomePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.budgetActualIncomePreview1_PanelPreviewShowPreviewClicked);
        this.budgetActualIncomePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.budgetActualIncomePreview1_PanelPreviewAddClicked);
        this.budgetActualIncomePreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.budgetActualIncomePreview1_PanelPreviewRemoveClicked);
        //
        //expenseComparisonPreview1
        //
        this.expenseComparisonPreview1.AllowMultiple = false;
        this.expenseComparisonPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.expenseComparisonPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.expenseComparisonPreview1.Location = new System.Drawing.Point(659, 231);
        this.expenseComparisonPreview1.Name = "expenseComparisonPreview1";
        this.expenseComparisonPreview1.PanelExists = false;
        this.expenseComparisonPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Prev_Year_Expense_Comparison;
        this.expenseComparisonPreview1.PanelType = eDashboardPanelType.ExpenseComparison;
        this.expenseComparisonPreview1.Size = new System.Drawing.Size(297, 173);
        this.expenseComparisonPreview1.TabIndex = 6;
        this.expenseComparisonPreview1.TitleText = "Prev. Year Expense Comparison";
        this.expenseComparisonPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.expenseComparisonPreview1_PanelPreviewShowPreviewClicked);
        this.expenseComparisonPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.expenseComparisonPreview1_PanelPreviewAddClicked);
        this.expenseComparisonPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.expenseComparisonPreview1_PanelPreviewRemoveClicked);
        //
        //incomeComparisonPreview1
        //
        this.incomeComparisonPreview1.AllowMultiple = false;
        this.incomeComparisonPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.incomeComparisonPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.incomeComparisonPreview1.Location = new System.Drawing.Point(338, 231);
        this.incomeComparisonPreview1.Name = "incomeComparisonPreview1";
        this.incomeComparisonPreview1.PanelExists = false;
        this.incomeComparisonPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Prev_Year_Income_Comparison;
        this.incomeComparisonPreview1.PanelType = eDashboardPanelType.IncomeComparison;
        this.incomeComparisonPreview1.Size = new System.Drawing.Size(297, 173);
        this.incomeComparisonPreview1.TabIndex = 5;
        this.incomeComparisonPreview1.TitleText = "Prev. Year Income Comparison";
        this.incomeComparisonPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.incomeComparisonPreview1_PanelPreviewShowPreviewClicked);
        this.incomeComparisonPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.incomeComparisonPreview1_PanelPreviewAddClicked);
        this.incomeComparisonPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.incomeComparisonPreview1_PanelPreviewRemoveClicked);
        //
        //departmentIncomeExpense1
        //
        this.departmentIncomeExpense1.AllowMultiple = true;
        this.departmentIncomeExpense1.BackColor = System.Drawing.SystemColors.Control;
        this.departmentIncomeExpense1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.departmentIncomeExpense1.Location = new System.Drawing.Point(658, 427);
        this.departmentIncomeExpense1.Name = "departmentIncomeExpense1";
        this.departmentIncomeExpense1.PanelExists = false;
        this.departmentIncomeExpense1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Department_Income_and_Expenses;
        this.departmentIncomeExpense1.PanelType = eDashboardPanelType.DeptIncomeExpenseGraph;
        this.departmentIncomeExpense1.Size = new System.Drawing.Size(297, 173);
        this.departmentIncomeExpense1.TabIndex = 9;
        this.departmentIncomeExpense1.TitleText = "Department Income and Expense";
        this.departmentIncomeExpense1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.departmentIncomeExpense1_PanelPreviewShowPreviewClicked);
        this.departmentIncomeExpense1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.departmentIncomeExpense1_PanelPreviewAddClicked);
        this.departmentIncomeExpense1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.departmentIncomeExpense1_PanelPreviewRemoveAllClicked);
        //
        //incomeExpenseGraphPreview1
        //
        this.incomeExpenseGraphPreview1.AllowMultiple = false;
        this.incomeExpenseGraphPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.incomeExpenseGraphPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.incomeExpenseGraphPreview1.Location = new System.Drawing.Point(17, 231);
        this.incomeExpenseGraphPreview1.Name = "incomeExpenseGraphPreview1";
        this.incomeExpenseGraphPreview1.PanelExists = false;
        this.incomeExpenseGraphPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Income_and_Expenses;
        this.incomeExpenseGraphPreview1.PanelType = eDashboardPanelType.IncomeExpenseGraph;
        this.incomeExpenseGraphPreview1.Size = new System.Drawing.Size(297, 173);
        this.incomeExpenseGraphPreview1.TabIndex = 4;
        this.incomeExpenseGraphPreview1.TitleText = "Income and Expenses";
        this.incomeExpenseGraphPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.incomeExpenseGraphPreview1_PanelPreviewShowPreviewClicked);
        this.incomeExpenseGraphPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.incomeExpenseGraphPreview1_PanelPreviewAddClicked);
        this.incomeExpenseGraphPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.incomeExpenseGraphPreview1_PanelPreviewRemoveClicked);
        //
        //incomeFromOperationsPreview1
        //
        this.incomeFromOperationsPreview1.AllowMultiple = false;
        this.incomeFromOperationsPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.incomeFromOperationsPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.incomeFromOperationsPreview1.Location = new System.Drawing.Point(659, 35);
        this.incomeFromOperationsPreview1.Name = "incomeFromOperationsPreview1";
        this.incomeFromOperationsPreview1.PanelExists = false;
        this.incomeFromOperationsPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.IncomeFromOperations;
        this.incomeFromOperationsPreview1.PanelType = eDashboardPanelType.IncomeFromOperations;
        this.incomeFromOperationsPreview1.Size = new System.Drawing.Size(297, 173);
        this.incomeFromOperationsPreview1.TabIndex = 3;
        this.incomeFromOperationsPreview1.TitleText = "Income From Operations";
        this.incomeFromOperationsPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.incomeFromOperationsPreview1_PanelPreviewShowPreviewClicked);
        this.incomeFromOperationsPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.incomeFromOperationsPreview1_PanelPreviewAddClicked);
        this.incomeFromOperationsPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.incomeFromOperationsPreview1_PanelPreviewRemoveClicked);
        //
        //cashPositionPreview1
        //
        this.cashPositionPreview1.AllowMultiple = false;
        this.cashPositionPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.cashPositionPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cashPositionPreview1.Location = new System.Drawing.Point(338, 35);
        this.cashPositionPreview1.Name = "cashPositionPreview1";
        this.cashPositionPreview1.PanelExists = false;
        this.cashPositionPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.CashPosition;
        this.cashPositionPreview1.PanelType = eDashboardPanelType.CashPosition;
        this.cashPositionPreview1.Size = new System.Drawing.Size(297, 173);
        this.cashPositionPreview1.TabIndex = 2;
        this.cashPositionPreview1.TitleText = "Cash Position";
        this.cashPositionPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.cashPositionPreview1_PanelPreviewShowPreviewClicked);
        this.cashPositionPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.cashPositionPreview1_PanelPreviewAddClicked);
        this.cashPositionPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.cashPositionPreview1_PanelPreviewRemoveClicked);
        //
        //glPanel
        //
        this.glPanel.Controls.Add(this.lblGLSecurity);
        this.glPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.glPanel.Location = new System.Drawing.Point(3, 3);
        this.glPanel.Name = "glPanel";
        this.glPanel.Size = new System.Drawing.Size(955, 23);
        this.glPanel.TabIndex = 1;
        //
        //lblGLSecurity
        //
        this.lblGLSecurity.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblGLSecurity.BackColor = System.Drawing.Color.Transparent;
        this.lblGLSecurity.Cursor = System.Windows.Forms.Cursors.Default;
        this.lblGLSecurity.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblGLSecurity.ForeColor = System.Drawing.SystemColors.HotTrack;
        this.lblGLSecurity.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this.lblGLSecurity.LinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblGLSecurity.Location = new System.Drawing.Point(11, 1);
        this.lblGLSecurity.Name = "lblGLSecurity";
        this.lblGLSecurity.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.lblGLSecurity.Size = new System.Drawing.Size(80, 21);
        this.lblGLSecurity.TabIndex = 0;
        this.lblGLSecurity.TabStop = true;
        this.lblGLSecurity.Text = "Security";
        this.lblGLSecurity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblGLSecurity.Visible = false;
        this.lblGLSecurity.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblGLSecurity.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGLSecurity_LinkClicked);
        this.lblGLSecurity.Enter += new System.EventHandler(this.lblGLSecurity_Enter);
        this.lblGLSecurity.MouseEnter += new System.EventHandler(this.lblGLSecurity_MouseEnter);
        this.lblGLSecurity.MouseLeave += new System.EventHandler(this.lblGLSecurity_MouseLeave);
        //
        //cashAccountsPreview1
        //
        this.cashAccountsPreview1.AllowMultiple = false;
        this.cashAccountsPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.cashAccountsPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cashAccountsPreview1.Location = new System.Drawing.Point(17, 35);
        this.cashAccountsPreview1.Name = "cashAccountsPreview1";
        this.cashAccountsPreview1.PanelExists = false;
        this.cashAccountsPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.cash;
        this.cashAccountsPreview1.PanelType = eDashboardPanelType.CashAccounts;
        this.cashAccountsPreview1.Size = new System.Drawing.Size(297, 173);
        this.cashAccountsPreview1.TabIndex = 1;
        this.cashAccountsPreview1.TitleText = "Cash Accounts";
        this.cashAccountsPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.cashAccountsPreview1_PanelPreviewShowPreviewClicked);
        this.cashAccountsPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.cashAccountsPreview1_PanelPreviewAddClicked);
        this.cashAccountsPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.cashAccountsPreview1_PanelPreviewRemoveClicked);
        //
        //Payables
        //
        this.Payables.AutoScroll = true;
        this.Payables.BackColor = System.Drawing.Color.Transparent;
        this.Payables.Controls.Add(this.discountsAvailablePreview1);
        this.Payables.Controls.Add(this.topVendorsPreview1);
        this.Payables.Controls.Add(this.creditCardAccountsPreview1);
        this.Payables.Controls.Add(this.payPanel);
        this.Payables.Controls.Add(this.payablesPreview1);
        this.Payables.Location = new System.Drawing.Point(4, 26);
        this.Payables.Name = "Payables";
        this.Payables.Padding = new System.Windows.Forms.Padding(3);
        this.Payables.Size = new System.Drawing.Size(961, 798);
        this.Payables.TabIndex = 1;
        this.Payables.Text = "Payables";
        this.Payables.UseVisualStyleBackColor = true;
        //
        //discountsAvailablePreview1
        //
        this.discountsAvailablePreview1.AllowMultiple = false;
        this.discountsAvailablePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.discountsAvailablePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.discountsAvailablePreview1.Location = new System.Drawing.Point(659, 35);
        this.discountsAvailablePreview1.Name = "discountsAvailablePreview1";
        this.discountsAvailablePreview1.PanelExists = false;
        this.discountsAvailablePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Discounts_Available;
        this.discountsAvailablePreview1.PanelType = eDashboardPanelType.DiscountsAvailable;
        this.discountsAvailablePreview1.Size = new System.Drawing.Size(297, 173);
        this.discountsAvailablePreview1.TabIndex = 16;
        this.discountsAvailablePreview1.TitleText = "Expiring Vendor Discounts";
        this.discountsAvailablePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.discountsAvailablePreview1_PanelPreviewShowPreviewClicked);
        this.discountsAvailablePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.discountsAvailablePreview1_PanelPreviewAddClicked);
        this.discountsAvailablePreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.discountsAvailablePreview1_PanelPreviewRemoveClicked);
        //
        //topVendorsPreview1
        //
        this.topVendorsPreview1.AllowMultiple = false;
        this.topVendorsPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.topVendorsPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.topVendorsPreview1.Location = new System.Drawing.Point(338, 35);
        this.topVendorsPreview1.Name = "topVendorsPreview1";
        this.topVendorsPreview1.PanelExists = false;
        this.topVendorsPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Top_Vendors;
        this.topVendorsPreview1.PanelType = eDashboardPanelType.TopVendors;
        this.topVendorsPreview1.Size = new System.Drawing.Size(297, 173);
        this.topVendorsPreview1.TabIndex = 15;
        this.topVendorsPreview1.TitleText = "Top Vendors";
        this.topVendorsPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.topVendorsPreview1_PanelPreviewShowPreviewClicked);
        this.topVendorsPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.topVendorsPreview1_PanelPreviewAddClicked);
        this.topVendorsPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.topVendorsPreview1_PanelPreviewRemoveClicked);
        //
        //creditCardAccountsPreview1
        //
        this.creditCardAccountsPreview1.AllowMultiple = false;
        this.creditCardAccountsPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.creditCardAccountsPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.creditCardAccountsPreview1.Location = new System.Drawing.Point(17, 231);
        this.creditCardAccountsPreview1.Name = "creditCardAccountsPreview1";
        this.creditCardAccountsPreview1.PanelExists = false;
        this.creditCardAccountsPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Credit_Card_Accounts;
        this.creditCardAccountsPreview1.PanelType = eDashboardPanelType.CreditCardAccounts;
        this.creditCardAccountsPreview1.Size = new System.Drawing.Size(297, 173);
        this.creditCardAccountsPreview1.TabIndex = 17;
        this.creditCardAccountsPreview1.TitleText = "Credit Card Accounts";
        this.creditCardAccountsPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.creditCardAccountsPreview1_PanelPreviewShowPreviewClicked);
        this.creditCardAccountsPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.creditCardAccountsPreview1_PanelPreviewAddClicked);
        this.creditCardAccountsPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.creditCardAccountsPreview1_PanelPreviewRemoveClicked);
        //
        //payPanel
        //
        this.payPanel.Controls.Add(this.lblPayableSecurity);
        this.payPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.payPanel.Location = new System.Drawing.Point(3, 3);
        this.payPanel.Name = "payPanel";
        this.payPanel.Size = new System.Drawing.Size(955, 23);
        this.payPanel.TabIndex = 2;
        //
        //lblPayableSecurity
        //
        this.lblPayableSecurity.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblPayableSecurity.BackColor = System.Drawing.Color.Transparent;
        this.lblPayableSecurity.Cursor = System.Windows.Forms.Cursors.Default;
        this.lblPayableSecurity.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblPayableSecurity.ForeColor = System.Drawing.SystemColors.HotTrack;
        this.lblPayableSecurity.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this.lblPayableSecurity.LinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblPayableSecurity.Location = new System.Drawing.Point(11, 1);
        this.lblPayableSecurity.Name = "lblPayableSecurity";
        this.lblPayableSecurity.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.lblPayableSecurity.Size = new System.Drawing.Size(80, 21);
        this.lblPayableSecurity.TabIndex = 13;
        this.lblPayableSecurity.TabStop = true;
        this.lblPayableSecurity.Text = "Security";
        this.lblPayableSecurity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblPayableSecurity.Visible = false;
        this.lblPayableSecurity.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblPayableSecurity.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPayableSecurity_LinkClicked);
        this.lblPayableSecurity.Enter += new System.EventHandler(this.lblPayableSecurity_Enter);
        this.lblPayableSecurity.MouseEnter += new System.EventHandler(this.lblPayableSecurity_MouseEnter);
        this.lblPayableSecurity.MouseLeave += new System.EventHandler(this.lblPayableSecurity_MouseLeave);
        //
        //payablesPreview1
        //
        this.payablesPreview1.AllowMultiple = false;
        this.payablesPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.payablesPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.payablesPreview1.Location = new System.Drawing.Point(17, 35);
        this.payablesPreview1.Name = "payablesPreview1";
        this.payablesPreview1.PanelExists = false;
        this.payablesPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.payables;
        this.payablesPreview1.PanelType = eDashboardPanelType.PayableAging;
        this.payablesPreview1.Size = new System.Drawing.Size(297, 173);
        this.payablesPreview1.TabIndex = 14;
        this.payablesPreview1.TitleText = "Payables Aging";
        this.payablesPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.payablesPreview1_PanelPreviewShowPreviewClicked);
        this.payablesPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.payablesPreview1_PanelPreviewAddClicked);
        this.payablesPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.payablesPreview1_PanelPreviewRemoveClicked);
        //
        //Receivables
        //
        this.Receivables.AutoScroll = true;
        this.Receivables.BackColor = System.Drawing.Color.Transparent;
        this.Receivables.Controls.Add(this.jobReceivablesAgingPreview1);
        this.Receivables.Controls.Add(this.topCustomersByContractPreview1);
        this.Receivables.Controls.Add(this.topCustomersByMoneyOwedPreview1);
        this.Receivables.Controls.Add(this.topServiceCustomersPreview1);
        this.Receivables.Controls.Add(this.topCustomersPreview1);
        this.Receivables.Controls.Add(this.receivablesServicePreview1);
        this.Receivables.Controls.Add(this.recPanel);
        this.Receivables.Controls.Add(this.receivablesPreview1);
        this.Receivables.Location = new System.Drawing.Point(4, 26);
        this.Receivables.Name = "Receivables";
        this.Receivables.Padding = new System.Windows.Forms.Padding(3);
        this.Receivables.Size = new System.Drawing.Size(961, 798);
        this.Receivables.TabIndex = 2;
        this.Receivables.Text = "Receivables";
        this.Receivables.UseVisualStyleBackColor = true;
        //
        //jobReceivablesAgingPreview1
        //
        this.jobReceivablesAgingPreview1.AllowMultiple = false;
        this.jobReceivablesAgingPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobReceivablesAgingPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobReceivablesAgingPreview1.Location = new System.Drawing.Point(659, 35);
        this.jobReceivablesAgingPreview1.Name = "jobReceivablesAgingPreview1";
        this.jobReceivablesAgingPreview1.PanelExists = false;
        this.jobReceivablesAgingPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Job_Receivables_Aging;
        this.jobReceivablesAgingPreview1.PanelType = eDashboardPanelType.JobReceivablesAging;
        this.jobReceivablesAgingPreview1.Size = new System.Drawing.Size(297, 173);
        this.jobReceivablesAgingPreview1.TabIndex = 21;
        this.jobReceivablesAgingPreview1.TitleText = "Job Receivables Aging";
        this.jobReceivablesAgingPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobReceivablesAgingPreview1_PanelPreviewShowPreviewClicked);
        this.jobReceivablesAgingPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobReceivablesAgingPreview1_PanelPreviewAddClicked);
        this.jobReceivablesAgingPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.jobReceivablesAgingPreview1_PanelPreviewRemoveClicked);
        //
        //topCustomersByContractPreview1
        //
        this.topCustomersByContractPreview1.AllowMultiple = false;
        this.topCustomersByContractPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.topCustomersByContractPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.topCustomersByContractPreview1.Location = new System.Drawing.Point(17, 427);
        this.topCustomersByContractPreview1.Name = "topCustomersByContractPreview1";
        this.topCustomersByContractPreview1.PanelExists = false;
        this.topCustomersByContractPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Top_Customers_By_Contract;
        this.topCustomersByContractPreview1.PanelType = eDashboardPanelType.TopCustomersByContract;
        this.topCustomersByContractPreview1.Size = new System.Drawing.Size(297, 173);
        this.topCustomersByContractPreview1.TabIndex = 25;
        this.topCustomersByContractPreview1.TitleText = "Top Customers by Contract";
        this.topCustomersByContractPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.topCustomersByContractPreview1_PanelPreviewShowPreviewClicked);
        this.topCustomersByContractPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.topCustomersByContractPreview1_PanelPreviewAddClicked);
        this.topCustomersByContractPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.topCustomersByContractPreview1_PanelPreviewRemoveClicked);
        //
        //topCustomersByMoneyOwedPreview1
        //
        this.topCustomersByMoneyOwedPreview1.AllowMultiple = false;
        this.topCustomersByMoneyOwedPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.topCustomersByMoneyOwedPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.topCustomersByMoneyOwedPreview1.Location = new System.Drawing.Point(659, 231);
        this.topCustomersByMoneyOwedPreview1.Name = "topCustomersByMoneyOwedPreview1";
        this.topCustomersByMoneyOwedPreview1.PanelExists = false;
        this.topCustomersByMoneyOwedPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Top_Customers_By_Money_Owed;
        this.topCustomersByMoneyOwedPreview1.PanelType = eDashboardPanelType.TopCustomersByMoneyOwed;
        this.topCustomersByMoneyOwedPreview1.Size = new System.Drawing.Size(297, 173);
        this.topCustomersByMoneyOwedPreview1.TabIndex = 24;
        this.topCustomersByMoneyOwedPreview1.TitleText = "Top Customers by $ Owed";
        this.topCustomersByMoneyOwedPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.topCustomersByMoneyOwedPreview1_PanelPreviewShowPreviewClicked);
        this.topCustomersByMoneyOwedPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.topCustomersByMoneyOwedPreview1_PanelPreviewAddClicked);
        this.topCustomersByMoneyOwedPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.topCustomersByMoneyOwedPreview1_PanelPreviewRemoveClicked);
        //
        //topServiceCustomersPreview1
        //
        this.topServiceCustomersPreview1.AllowMultiple = false;
        this.topServiceCustomersPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.topServiceCustomersPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.topServiceCustomersPreview1.Location = new System.Drawing.Point(338, 231);
        this.topServiceCustomersPreview1.Name = "topServiceCustomersPreview1";
        this.topServiceCustomersPreview1.PanelExists = false;
        this.topServiceCustomersPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Top_Service_Customers;
        this.topServiceCustomersPreview1.PanelType = eDashboardPanelType.TopServiceCustomers;
        this.topServiceCustomersPreview1.Size = new System.Drawing.Size(297, 173);
        this.topServiceCustomersPreview1.TabIndex = 23;
        this.topServiceCustomersPreview1.TitleText = "Top Service Customers";
        this.topServiceCustomersPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.topServiceCustomersPreview1_PanelPreviewShowPreviewClicked);
        this.topServiceCustomersPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.topServiceCustomersPreview1_PanelPreviewAddClicked);
        this.topServiceCustomersPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.topServiceCustomersPreview1_PanelPreviewRemoveClicked);
        //
        //topCustomersPreview1
        //
        this.topCustomersPreview1.AllowMultiple = false;
        this.topCustomersPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.topCustomersPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.topCustomersPreview1.Location = new System.Drawing.Point(17, 231);
        this.topCustomersPreview1.Name = "topCustomersPreview1";
        this.topCustomersPreview1.PanelExists = false;
        this.topCustomersPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Top_Customers;
        this.topCustomersPreview1.PanelType = eDashboardPanelType.TopCustomers;
        this.topCustomersPreview1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.topCustomersPreview1.Size = new System.Drawing.Size(297, 173);
        this.topCustomersPreview1.TabIndex = 22;
        this.topCustomersPreview1.TitleText = "Top Customers by Billing";
        this.topCustomersPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.topCustomersPreview1_PanelPreviewShowPreviewClicked);
        this.topCustomersPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.topCustomersPreview1_PanelPreviewAddClicked);
        this.topCustomersPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.topCustomersPreview1_PanelPreviewRemoveClicked);
        //
        //receivablesServicePreview1
        //
        this.receivablesServicePreview1.AllowMultiple = false;
        this.receivablesServicePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.receivablesServicePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.receivablesServicePreview1.Location = new System.Drawing.Point(338, 35);
        this.receivablesServicePreview1.Name = "receivablesServicePreview1";
        this.receivablesServicePreview1.PanelExists = false;
        this.receivablesServicePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Receivables_Service_Only;
        this.receivablesServicePreview1.PanelType = eDashboardPanelType.ReceivableServiceAging;
        this.receivablesServicePreview1.Size = new System.Drawing.Size(297, 173);
        this.receivablesServicePreview1.TabIndex = 20;
        this.receivablesServicePreview1.TitleText = "Service Receivables Aging";
        this.receivablesServicePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.receivablesServicePreview1_PanelPreviewShowPreviewClicked);
        this.receivablesServicePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.receivablesServicePreview1_PanelPreviewAddClicked);
        this.receivablesServicePreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.receivablesServicePreview1_PanelPreviewRemoveClicked);
        //
        //recPanel
        //
        this.recPanel.Controls.Add(this.lblReceivableSecurity);
        this.recPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.recPanel.Location = new System.Drawing.Point(3, 3);
        this.recPanel.Name = "recPanel";
        this.recPanel.Size = new System.Drawing.Size(955, 23);
        this.recPanel.TabIndex = 2;
        //
        //lblReceivableSecurity
        //
        this.lblReceivableSecurity.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblReceivableSecurity.BackColor = System.Drawing.Color.Transparent;
        this.lblReceivableSecurity.Cursor = System.Windows.Forms.Cursors.Default;
        this.lblReceivableSecurity.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblReceivableSecurity.ForeColor = System.Drawing.SystemColors.HotTrack;
        this.lblReceivableSecurity.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this.lblReceivableSecurity.LinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblReceivableSecurity.Location = new System.Drawing.Point(11, 1);
        this.lblReceivableSecurity.Name = "lblReceivableSecurity";
        this.lblReceivableSecurity.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.lblReceivableSecurity.Size = new System.Drawing.Size(80, 21);
        this.lblReceivableSecurity.TabIndex = 18;
        this.lblReceivableSecurity.TabStop = true;
        this.lblReceivableSecurity.Text = "Security";
        this.lblReceivableSecurity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblReceivableSecurity.Visible = false;
        this.lblReceivableSecurity.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblReceivableSecurity.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblReceivableSecurity_LinkClicked);
        this.lblReceivableSecurity.Enter += new System.EventHandler(this.lblReceivableSecurity_Enter);
        this.lblReceivableSecurity.MouseEnter += new System.EventHandler(this.lblReceivableSecurity_MouseEnter);
        this.lblReceivableSecurity.MouseLeave += new System.EventHandler(this.lblReceivableSecurity_MouseLeave);
        //
        //receivablesPreview1
        //
        this.receivablesPreview1.AllowMultiple = false;
        this.receivablesPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.receivablesPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.receivablesPreview1.Location = new System.Drawing.Point(17, 35);
        this.receivablesPreview1.Name = "receivablesPreview1";
        this.receivablesPreview1.PanelExists = false;
        this.receivablesPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.receivables;
        this.receivablesPreview1.PanelType = eDashboardPanelType.ReceivableAging;
        this.receivablesPreview1.Size = new System.Drawing.Size(297, 173);
        this.receivablesPreview1.TabIndex = 19;
        this.receivablesPreview1.TitleText = "Receivables Aging";
        this.receivablesPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.receivablesPreview1_PanelPreviewShowPreviewClicked);
        this.receivablesPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.receivablesPreview1_PanelPreviewAddClicked);
        this.receivablesPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.receivablesPreview1_PanelPreviewRemoveClicked);
        //
        //Projects
        //
        this.Projects.AutoScroll = true;
        this.Projects.BackColor = System.Drawing.Color.Transparent;
        this.Projects.Controls.Add(this.jobHoursOverBudgetPreview1);
        this.Projects.Controls.Add(this.jobsRetentionFromReceivablesPreview1);
        this.Projects.Controls.Add(this.jobRetentionFromPayablesPreview1);
        this.Projects.Controls.Add(this.jobTasksTomorrowPreview1);
        this.Projects.Controls.Add(this.jobTasksTodayPreview1);
        this.Projects.Controls.Add(this.jobCommittedCostsPreview1);
        this.Projects.Controls.Add(this.jobCashFlowToDatePreview1);
        this.Projects.Controls.Add(this.jobContractBudgetCostToDatePreview1);
        this.Projects.Controls.Add(this.jobCostsByCostTypePreview1);
        this.Projects.Controls.Add(this.outstandingChangeOrdersPreview1);
        this.Projects.Controls.Add(this.underBilledJobsPreview1);
        this.Projects.Controls.Add(this.doubleBufferPanel1);
        this.Projects.Location = new System.Drawing.Point(4, 26);
        this.Projects.Name = "Projects";
        this.Projects.Padding = new System.Windows.Forms.Padding(3);
        this.Projects.Size = new System.Drawing.Size(961, 798);
        this.Projects.TabIndex = 3;
        this.Projects.Text = "Projects";
        this.Projects.UseVisualStyleBackColor = true;
        //
        //jobHoursOverBudgetPreview1
        //
        this.jobHoursOverBudgetPreview1.AllowMultiple = true;
        this.jobHoursOverBudgetPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobHoursOverBudgetPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobHoursOverBudgetPreview1.Location = new System.Drawing.Point(338, 623);
        this.jobHoursOverBudgetPreview1.Name = "jobHoursOverBudgetPreview1";
        this.jobHoursOverBudgetPreview1.PanelExists = false;
        this.jobHoursOverBudgetPreview1.PanelPreviewImage = ((System.Drawing.Image)(resources.GetObject("jobHoursOverBudgetPreview1.PanelPreviewImage")));
        this.jobHoursOverBudgetPreview1.PanelType = eDashboardPanelType.JobHoursOverBudget;
        this.jobHoursOverBudgetPreview1.Size = new System.Drawing.Size(297, 173);
        this.jobHoursOverBudgetPreview1.TabIndex = 37;
        this.jobHoursOverBudgetPreview1.TitleText = "Job Hours Over Budget";
        this.jobHoursOverBudgetPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobHoursOverBudgetPreview1_PanelPreviewShowPreviewClicked);
        this.jobHoursOverBudgetPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobHoursOverBudgetPreview1_PanelPreviewAddClicked);
        this.jobHoursOverBudgetPreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobHoursOverBudgetPreview1_PanelPreviewRemoveAllClicked);
        //
        //jobsRetentionFromReceivablesPreview1
        //
        this.jobsRetentionFromReceivablesPreview1.AllowMultiple = true;
        this.jobsRetentionFromReceivablesPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobsRetentionFromReceivablesPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobsRetentionFromReceivablesPreview1.Location = new System.Drawing.Point(17, 623);
        this.jobsRetentionFromReceivablesPreview1.Name = "jobsRetentionFromReceivablesPreview1";
        this.jobsRetentionFromReceivablesPreview1.PanelExists = false;
        this.jobsRetentionFromReceivablesPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Jobs_Retention_From_Receivables;
        this.jobsRetentionFromReceivablesPreview1.PanelType = eDashboardPanelType.JobsRetentionFromReceivables;
        this.jobsRetentionFromReceivablesPreview1.Size = new System.Drawing.Size(297, 173);
        this.jobsRetentionFromReceivablesPreview1.TabIndex = 36;
        this.jobsRetentionFromReceivablesPreview1.TitleText = "Receivable Retention ";
        this.jobsRetentionFromReceivablesPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobsRetentionFromReceivablesPreview1_PanelPreviewShowPreviewClicked);
        this.jobsRetentionFromReceivablesPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobsRetentionFromReceivablesPreview1_PanelPreviewAddClicked);
        this.jobsRetentionFromReceivablesPreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobsRetentionFromReceivablesPreview1_PanelPreviewRemoveAllClicked);
        //
        //jobRetentionFromPayablesPreview1
        //
        this.jobRetentionFromPayablesPreview1.AllowMultiple = true;
        this.jobRetentionFromPayablesPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobRetentionFromPayablesPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobRetentionFromPayablesPreview1.Location = new System.Drawing.Point(659, 427);
        this.jobRetentionFromPayablesPreview1.Name = "jobRetentionFromPayablesPreview1";
        this.jobRetentionFromPayablesPreview1.PanelExists = false;
        this.jobRetentionFromPayablesPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Jobs_Retention_From_Payables;
        this.jobRetentionFromPayablesPreview1.PanelType = eDashboardPanelType.JobsRetentionFromPayables;
        this.jobRetentionFromPayablesPreview1.Size = new System.Drawing.Size(297, 173);
        this.jobRetentionFromPayablesPreview1.TabIndex = 35;
        this.jobRetentionFromPayablesPreview1.TitleText = "Payable Retention by Job";
        this.jobRetentionFromPayablesPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobRetentionFromPayablesPreview1_PanelPreviewShowPreviewClicked);
        this.jobRetentionFromPayablesPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobRetentionFromPayablesPreview1_PanelPreviewAddClicked);
        this.jobRetentionFromPayablesPreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobRetentionFromPayablesPreview1_PanelPreviewRemoveAllClicked);
        //
        //jobTasksTomorrowPreview1
        //
        this.jobTasksTomorrowPreview1.AllowMultiple = true;
        this.jobTasksTomorrowPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobTasksTomorrowPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobTasksTomorrowPreview1.Location = new System.Drawing.Point(338, 427);
        this.jobTasksTomorrowPreview1.Name = "jobTasksTomorrowPreview1";
        this.jobTasksTomorrowPreview1.PanelExists = false;
        this.jobTasksTomorrowPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Tomorrows_Job_Tasks;
        this.jobTasksTomorrowPreview1.PanelType = eDashboardPanelType.JobTasksTomorrow;
        this.jobTasksTomorrowPreview1.Size = new System.Drawing.Size(297, 173);
        this.jobTasksTomorrowPreview1.TabIndex = 34;
        this.jobTasksTomorrowPreview1.TitleText = "Tomorrow's Job Tasks";
        this.jobTasksTomorrowPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobTasksTomorrowPreview1_PanelPreviewShowPreviewClicked);
        this.jobTasksTomorrowPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobTasksTomorrowPreview1_PanelPreviewAddClicked);
        this.jobTasksTomorrowPreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobTasksTomorrowPreview1_PanelPreviewRemoveAllClicked);
        //
        //jobTasksTodayPreview1
        //
        this.jobTasksTodayPreview1.AllowMultiple = true;
        this.jobTasksTodayPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobTasksTodayPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobTasksTodayPreview1.Location = new System.Drawing.Point(17, 427);
        this.jobTasksTodayPreview1.Name = "jobTasksTodayPreview1";
        this.jobTasksTodayPreview1.PanelExists = false;
        this.jobTasksTodayPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Todays_Job_Tasks;
        this.jobTasksTodayPreview1.PanelType = eDashboardPanelType.JobTasksToday;
        this.jobTasksTodayPreview1.Size = new System.Drawing.Size(297, 173);
        this.jobTasksTodayPreview1.TabIndex = 33;
        this.jobTasksTodayPreview1.TitleText = "Today's Job Tasks";
        this.jobTasksTodayPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobTasksTodayPreview1_PanelPreviewShowPreviewClicked);
        this.jobTasksTodayPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobTasksTodayPreview1_PanelPreviewAddClicked);
        this.jobTasksTodayPreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobTasksTodayPreview1_PanelPreviewRemoveAllClicked);
        //
        //jobCommittedCostsPreview1
        //
        this.jobCommittedCostsPreview1.AllowMultiple = true;
        this.jobCommittedCostsPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobCommittedCostsPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobCommittedCostsPreview1.Location = new System.Drawing.Point(659, 231);
        this.jobCommittedCostsPreview1.Name = "jobCommittedCostsPreview1";
        this.jobCommittedCostsPreview1.PanelExists = false;
        this.jobCommittedCostsPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Job_Committed_Costs;
        this.jobCommittedCostsPreview1.PanelType = eDashboardPanelType.JobCommittedCosts;
        this.jobCommittedCostsPreview1.Size = new System.Drawing.Size(297, 173);
        this.jobCommittedCostsPreview1.TabIndex = 32;
        this.jobCommittedCostsPreview1.TitleText = "Job Uncommitted Budget";
        this.jobCommittedCostsPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobCommittedCostsPreview1_PanelPreviewShowPreviewClicked);
        this.jobCommittedCostsPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobCommittedCostsPreview1_PanelPreviewAddClicked);
        this.jobCommittedCostsPreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobCommittedCostsPreview1_PanelPreviewRemoveAllClicked);
        //
        //jobCashFlowToDatePreview1
        //
        this.jobCashFlowToDatePreview1.AllowMultiple = true;
        this.jobCashFlowToDatePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobCashFlowToDatePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobCashFlowToDatePreview1.Location = new System.Drawing.Point(338, 231);
        this.jobCashFlowToDatePreview1.Name = "jobCashFlowToDatePreview1";
        this.jobCashFlowToDatePreview1.PanelExists = false;
        this.jobCashFlowToDatePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Job_Cash_Flow_To_Date;
        this.jobCashFlowToDatePreview1.PanelType = eDashboardPanelType.JobCashFlowToDate;
        this.jobCashFlowToDatePreview1.Size = new System.Drawing.Size(297, 173);
        this.jobCashFlowToDatePreview1.TabIndex = 31;
        this.jobCashFlowToDatePreview1.TitleText = "Job Cash Flow to Date";
        this.jobCashFlowToDatePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobCashFlowToDatePreview1_PanelPreviewShowPreviewClicked);
        this.jobCashFlowToDatePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobCashFlowToDatePreview1_PanelPreviewAddClicked);
        this.jobCashFlowToDatePreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobCashFlowToDatePreview1_PanelPreviewRemoveAllClicked);
        //
        //jobContractBudgetCostToDatePreview1
        //
        this.jobContractBudgetCostToDatePreview1.AllowMultiple = true;
        this.jobContractBudgetCostToDatePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobContractBudgetCostToDatePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobContractBudgetCostToDatePreview1.Location = new System.Drawing.Point(17, 231);
        this.jobContractBudgetCostToDatePreview1.Name = "jobContractBudgetCostToDatePreview1";
        this.jobContractBudgetCostToDatePreview1.PanelExists = false;
        this.jobContractBudgetCostToDatePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Job_Contract_Budget_Costs_To_Date;
        this.jobContractBudgetCostToDatePreview1.PanelType = eDashboardPanelType.JobContractBudgetCostToDate;
        this.jobContractBudgetCostToDatePreview1.Size = new System.Drawing.Size(297, 173);
        this.jobContractBudgetCostToDatePreview1.TabIndex = 30;
        this.jobContractBudgetCostToDatePreview1.TitleText = "Job Contract, Budget and Cost to Date";
        this.jobContractBudgetCostToDatePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobContractBudgetCostToDatePreview1_PanelPreviewShowPreviewClicked);
        this.jobContractBudgetCostToDatePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobContractBudgetCostToDatePreview1_PanelPreviewAddClicked);
        this.jobContractBudgetCostToDatePreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobContractBudgetCostToDatePreview1_PanelPreviewRemoveAllClicked);
        //
        //jobCostsByCostTypePreview1
        //
        this.jobCostsByCostTypePreview1.AllowMultiple = true;
        this.jobCostsByCostTypePreview1.BackColor = System.Drawing.SystemColors.Control;
        this.jobCostsByCostTypePreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.jobCostsByCostTypePreview1.Location = new System.Drawing.Point(659, 35);
        this.jobCostsByCostTypePreview1.Name = "jobCostsByCostTypePreview1";
        this.jobCostsByCostTypePreview1.PanelExists = false;
        this.jobCostsByCostTypePreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.Job_Costs_By_Cost_Type;
        this.jobCostsByCostTypePreview1.PanelType = eDashboardPanelType.JobCostsByCostType;
        this.jobCostsByCostTypePreview1.Size = new System.Drawing.Size(297, 173);
        this.jobCostsByCostTypePreview1.TabIndex = 29;
        this.jobCostsByCostTypePreview1.TitleText = "Job Costs by Cost Type";
        this.jobCostsByCostTypePreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.jobCostsByCostTypePreview1_PanelPreviewShowPreviewClicked);
        this.jobCostsByCostTypePreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.jobCostsByCostTypePreview1_PanelPreviewAddClicked);
        this.jobCostsByCostTypePreview1.PanelPreviewRemoveAllClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveAllClickEventHandler(this.jobCostsByCostTypePreview1_PanelPreviewRemoveAllClicked);
        //
        //outstandingChangeOrdersPreview1
        //
        this.outstandingChangeOrdersPreview1.AllowMultiple = false;
        this.outstandingChangeOrdersPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.outstandingChangeOrdersPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.outstandingChangeOrdersPreview1.Location = new System.Drawing.Point(338, 35);
        this.outstandingChangeOrdersPreview1.Name = "outstandingChangeOrdersPreview1";
        this.outstandingChangeOrdersPreview1.PanelExists = false;
        this.outstandingChangeOrdersPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.OutstandingChangeOrders;
        this.outstandingChangeOrdersPreview1.PanelType = eDashboardPanelType.OutstandingChangeOrders;
        this.outstandingChangeOrdersPreview1.Size = new System.Drawing.Size(297, 173);
        this.outstandingChangeOrdersPreview1.TabIndex = 28;
        this.outstandingChangeOrdersPreview1.TitleText = "Outstanding Change Orders";
        this.outstandingChangeOrdersPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.outstandingChangeOrdersPreview1_PanelPreviewShowPreviewClicked);
        this.outstandingChangeOrdersPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.outstandingChangeOrdersPreview1_PanelPreviewAddClicked);
        this.outstandingChangeOrdersPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.outstandingChangeOrdersPreview1_PanelPreviewRemoveClicked);
        //
        //underBilledJobsPreview1
        //
        this.underBilledJobsPreview1.AllowMultiple = false;
        this.underBilledJobsPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.underBilledJobsPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.underBilledJobsPreview1.Location = new System.Drawing.Point(17, 35);
        this.underBilledJobsPreview1.Name = "underBilledJobsPreview1";
        this.underBilledJobsPreview1.PanelExists = false;
        this.underBilledJobsPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.UnderBilledJobs;
        this.underBilledJobsPreview1.PanelType = eDashboardPanelType.UnderBilledJobs;
        this.underBilledJobsPreview1.Size = new System.Drawing.Size(297, 173);
        this.underBilledJobsPreview1.TabIndex = 27;
        this.underBilledJobsPreview1.TitleText = "Under-Billed Jobs";
        this.underBilledJobsPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.underBilledJobsPreview1_PanelPreviewShowPreviewClicked);
        this.underBilledJobsPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.underBilledJobsPreview1_PanelPreviewAddClicked);
        this.underBilledJobsPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.underBilledJobsPreview1_PanelPreviewRemoveClicked);
        //
        //doubleBufferPanel1
        //
        this.doubleBufferPanel1.Controls.Add(this.lblJobsSecurity);
        this.doubleBufferPanel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.doubleBufferPanel1.Location = new System.Drawing.Point(3, 3);
        this.doubleBufferPanel1.Name = "doubleBufferPanel1";
        this.doubleBufferPanel1.Size = new System.Drawing.Size(955, 23);
        this.doubleBufferPanel1.TabIndex = 3;
        //
        //lblJobsSecurity
        //
        this.lblJobsSecurity.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblJobsSecurity.BackColor = System.Drawing.Color.Transparent;
        this.lblJobsSecurity.Cursor = System.Windows.Forms.Cursors.Default;
        this.lblJobsSecurity.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblJobsSecurity.ForeColor = System.Drawing.SystemColors.HotTrack;
        this.lblJobsSecurity.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this.lblJobsSecurity.LinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblJobsSecurity.Location = new System.Drawing.Point(11, 1);
        this.lblJobsSecurity.Name = "lblJobsSecurity";
        this.lblJobsSecurity.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.lblJobsSecurity.Size = new System.Drawing.Size(80, 21);
        this.lblJobsSecurity.TabIndex = 26;
        this.lblJobsSecurity.TabStop = true;
        this.lblJobsSecurity.Text = "Security";
        this.lblJobsSecurity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblJobsSecurity.Visible = false;
        this.lblJobsSecurity.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
        this.lblJobsSecurity.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblJobsSecurity_LinkClicked);
        this.lblJobsSecurity.MouseEnter += new System.EventHandler(this.lblJobsSecurity_MouseEnter);
        this.lblJobsSecurity.MouseLeave += new System.EventHandler(this.lblJobsSecurity_MouseLeave);
        //
        //Alerts
        //
        this.Alerts.BackColor = System.Drawing.Color.Transparent;
        this.Alerts.Controls.Add(this.myAlertsPreview1);
        this.Alerts.Controls.Add(this.doubleBufferPanel2);
        this.Alerts.Location = new System.Drawing.Point(4, 26);
        this.Alerts.Name = "Alerts";
        this.Alerts.Padding = new System.Windows.Forms.Padding(3);
        this.Alerts.Size = new System.Drawing.Size(961, 798);
        this.Alerts.TabIndex = 4;
        this.Alerts.Text = "Alerts";
        this.Alerts.UseVisualStyleBackColor = true;
        //
        //myAlertsPreview1
        //
        this.myAlertsPreview1.AllowMultiple = false;
        this.myAlertsPreview1.BackColor = System.Drawing.SystemColors.Control;
        this.myAlertsPreview1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.myAlertsPreview1.Location = new System.Drawing.Point(17, 35);
        this.myAlertsPreview1.Name = "myAlertsPreview1";
        this.myAlertsPreview1.PanelExists = false;
        this.myAlertsPreview1.PanelPreviewImage = ZalriRix.MasterBuilder.Properties.Resources.My_Alerts;
        this.myAlertsPreview1.PanelType = eDashboardPanelType.MyAlerts;
        this.myAlertsPreview1.Size = new System.Drawing.Size(297, 173);
        this.myAlertsPreview1.TabIndex = 38;
        this.myAlertsPreview1.TitleText = "My Alerts";
        this.myAlertsPreview1.PanelPreviewShowPreviewClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelPreviewClickEventHandler(this.myAlertsPreview1_PanelPreviewShowPreviewClicked);
        this.myAlertsPreview1.PanelPreviewAddClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelAddClickEventHandler(this.myAlertsPreview1_PanelPreviewAddClicked);
        this.myAlertsPreview1.PanelPreviewRemoveClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanelRemoveClickEventHandler(this.myAlertsPreview1_PanelPreviewRemoveClicked);
        //
        //doubleBufferPanel2
        //
        this.doubleBufferPanel2.Dock = System.Windows.Forms.DockStyle.Top;
        this.doubleBufferPanel2.Location = new System.Drawing.Point(3, 3);
        this.doubleBufferPanel2.Name = "doubleBufferPanel2";
        this.doubleBufferPanel2.Size = new System.Drawing.Size(955, 23);
        this.doubleBufferPanel2.TabIndex = 2;
        //
        //MainMenu1
        //
        this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
        this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Help});
        this.MainMenu1.Location = new System.Drawing.Point(0, 0);
        this.MainMenu1.Name = "MainMenu1";
        this.MainMenu1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
        this.MainMenu1.Size = new System.Drawing.Size(969, 24);
        this.MainMenu1.TabIndex = 148;
        //
        //Mnu_File
        //
        this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
        this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Exit});
        this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
        this.Mnu_File.Name = "Mnu_File";
        this.Mnu_File.Size = new System.Drawing.Size(37, 20);
        this.Mnu_File.Text = "&File";
        //
        //Mnu_Exit
        //
        this.Mnu_Exit.Name = "Mnu_Exit";
        this.Mnu_Exit.Size = new System.Drawing.Size(92, 22);
        this.Mnu_Exit.Text = "E&xit";
        this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
        //
        //Mnu_Help
        //
        this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
        this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
        this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
        this.Mnu_Help.Name = "Mnu_Help";
        this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
        this.Mnu_Help.Text = "Help";
        //
        //Mnu_Context
        //
        this.Mnu_Context.Name = "Mnu_Context";
        this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
        this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
        this.Mnu_Context.Text = "&About this Window";
        this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
        //
        //DashboardPanelSelection
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(969, 852);
        this.Controls.Add(this.tabControl1);
        this.Controls.Add(this.MainMenu1);
        this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.HelpContextID = 2643;
        this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
        this.Name = "DashboardPanelSelection";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Text = "Add/Remove Dashboard Content";
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DashboardPanelSelection_FormClosed);
        this.Load += new System.EventHandler(this.DashboardPanelSelection_Load);
        this.Shown += new System.EventHandler(this.DashboardPanelSelection_Shown);
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DashboardPanelSelection_KeyPress);
        this.Resize += new System.EventHandler(this.DashboardPanelSelection_Resize);
        this.tabControl1.ResumeLayout(false);
        this.GL.ResumeLayout(false);
        this.glPanel.ResumeLayout(false);
        this.Payables.ResumeLayout(false);
        this.payPanel.ResumeLayout(false);
        this.Receivables.ResumeLayout(false);
        this.recPanel.ResumeLayout(false);
        this.Projects.ResumeLayout(false);
        this.doubleBufferPanel1.ResumeLayout(false);
        this.Alerts.ResumeLayout(false);
        this.MainMenu1.ResumeLayout(false);
        this.MainMenu1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
}
